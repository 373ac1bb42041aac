/*
 * Shows up to four ingredient slots for the selected menu and tracks which slot is selected.
 * OnChangeCurMenu reads the current menu's recipe and turns each of its four material entries into
 * the variant matching the menu's grade. Variants that do not exist or are not sold in the
 * foodstuff shop are skipped. Selecting a slot updates its owned count, the detail layer and the
 * bottom buy strip in that order. mCurMaterial is -1 until a slot is chosen, and the buy button
 * stays disabled while nothing is selected.
 */
using UnityEngine;
using System.Collections.Generic;


public class ShopFoodMaterialLayer : MonoBehaviour
{
    public static ShopFoodMaterialLayer ins;

    #region Member_Variable
    // 내부 변수
    private GameObject m_pNoItemMark;
    private GameObject mMaterialsObj;
    private UILabel mListNameLabel;
    /// <summary>
    /// Fixed pool of four slots built once in Init from children "_1".."_4"; slots are filled from
    /// index 0 upward.
    /// </summary>
    private List<MaterialElem> mMaterials = new List<MaterialElem>();
    private int mCurMaterial = -1; // -1 이면 선택한 게 없는 것
    #endregion

    #region Subdef
    public class MaterialElem
    {
        public GameObject m_pContainer;
        public UISprite m_pIcon;
        public UILabel m_pName;
        public UILabel m_pCost;
        public UILabel mHaveCountLabel;
        public GameObject m_pFocus;
        /// <summary>
        /// Grade backgrounds, where index k is shown for grade (eItemGrade)k.
        /// </summary>
        public List<GameObject> m_tBackground = new List<GameObject>();

        public int m_iItemCode = -1;
    }
    #endregion

    public void Init()
    {
        // 처음 할 것
        ins = this;

        // 리소스를 읽어서 저장해둬야 할 변수
        // 구매 목록 엘레멘트 테이블 초기화
        m_pNoItemMark    = Find.FindChildObject(gameObject, "NoItemMark");
        mMaterialsObj    = Find.FindChildObject(gameObject, "Materials");
        mListNameLabel   = Find.FindChildComponentLabel(gameObject, "ListNameLabel");
        for (int i = 1; i <= 4; ++i)
        {
            GameObject pMaterial = Find.FindChildObject(mMaterialsObj, "_" + i);

            MaterialElem elem = new MaterialElem();
            elem.m_pContainer     = pMaterial;
            elem.m_pCost          = Find.FindChildComponentLabel(pMaterial, "Coast");
            elem.mHaveCountLabel  = Find.FindChildComponentLabel(pMaterial, "HaveCountLabel");
            elem.m_pName          = Find.FindChildComponentLabel(pMaterial, "Name");
            elem.m_pIcon          = Find.FindChildComponentSprite(pMaterial, "Icon");
            GameObject pBackgroundLayer = Find.FindChildObject(pMaterial, "BackgroundLayer");
            // Collects "e_1", "e_2", … until a lookup returns null, so the number of grade
            // backgrounds follows the prefab.
            for (int j = 1; ; ++j)
            {
                GameObject pBackground = Find.FindChildObject(pBackgroundLayer, "e_" + j);
                if (null == pBackground)
                    break;
                elem.m_tBackground.Add(pBackground);
            }
            elem.m_pFocus = Find.FindChildObject(pMaterial, "Forcus");

            mMaterials.Add(elem);
        }
    }

    public void OnChangeCurMenu(bool bSelectCurMaterial = false)
    {
        #region init
        // Hides all slots first; the ones that pass the filters are switched back on below.
        for (int i = 0; i < mMaterials.Count; ++i)
            mMaterials[i].m_pContainer.SetActive(false);

        ShopFoodMenuLayer.MenuElem pMenu = ShopFoodMenuLayer.ins.GetCurMenuElem();
        CookRecipeTable.Profile pRecipePf = pMenu.m_pf;
        ItemTable cItemTable = Framework.ins.GetSave(define.eSave.ITEM) as ItemTable;
        ItemTable.Profile pMenuItemPf = cItemTable.GetProfile(pMenu.m_iItemCode);

        mListNameLabel.text = pMenuItemPf.name + " 식재료 목록";

        CookItemTable cCookItemTable = Framework.ins.GetSave(define.eSave.COOK_ITEM) as CookItemTable;
        ShopFoodStuffItemTable cShopFoodStuffItemTable = Framework.ins.GetSave(define.eSave.SHOP_FOODSTUFF_ITEM) as ShopFoodStuffItemTable;


        #endregion

        int tSetElemCount = 0;

        for (int j = 0; j < 4; ++j)
        {
            int cookitem = pRecipePf.GetMaterial(j);
            if (-1 == cookitem)
                continue;
            CookItemTable.Profile cCookPf = cCookItemTable.GetProfile(cookitem);

            // Looks up the variant of this ingredient for the menu item's grade; -1 means the
            // ingredient has no item of that grade.
            int curGradeItem = cCookPf.GetItemFrom(pMenuItemPf.grade);  // 선택된 상품의 등급에 해당되는 식자재가 있는 지 체크한다
            if (-1 == curGradeItem)
                continue;

            bool isExistItemInShoppingList = cShopFoodStuffItemTable.IsExistFrom(curGradeItem);

            // 등급이 같은 애가 없다고 나오는 현상
            if(!isExistItemInShoppingList)
                continue;


            ItemTable.Profile cItemPf = cItemTable.GetProfile(curGradeItem);

            // Never more than four slots are filled, even if more entries pass the filters.
            if (tSetElemCount < mMaterials.Count)
            {
                MaterialElem elem = mMaterials[tSetElemCount++];

                elem.m_pContainer.SetActive(true);
                elem.m_iItemCode = curGradeItem;
                elem.m_pCost.text = Func.GetCommaNumber(cItemPf.purchase);

                User pMy = Framework.ins.GetMy();
                if (pMy.IsExistItemFromInven(curGradeItem))
                    elem.mHaveCountLabel.text = pMy.GetItemFromInven(curGradeItem).m_sCount.ToString();
                else
                    elem.mHaveCountLabel.text = "0";

                elem.m_pFocus.SetActive(false);
                Framework.ins.ChangeItemIcon(elem.m_pIcon, cItemPf.icon);
                elem.m_pName.text = cItemPf.name;
                for (int k = 0; k < elem.m_tBackground.Count; ++k)
                {
                    // Turns on only the background whose index equals the item's grade.
                    define.eItemGrade sile = (define.eItemGrade)k;
                    if (cItemPf.grade == sile)
                        elem.m_tBackground[k].SetActive(true);
                    else
                        elem.m_tBackground[k].SetActive(false);
                }
            }
            else
            {
                break;
            }
        }

        // The "no item" mark appears only when no ingredient passed the filters.
        m_pNoItemMark.SetActive(0 == tSetElemCount);
        for (int k = tSetElemCount; k < mMaterials.Count; ++k)
        {
            mMaterials[k].m_pContainer.SetActive(false);
        }

        // Passing true keeps the previous selection, as after a purchase response; the default
        // deselects, which disables buying and hides the quantity row.
        SelectMaterial(bSelectCurMaterial ? mCurMaterial : -1);
    }

    public void OnClickMaterial(GameObject pClcikObj)
    {
        // An object that matches no slot leaves -1, which deselects through SelectMaterial.
        int selectIndex = -1;
        for (int i = 0; i < mMaterials.Count; ++i)
        {
            if (mMaterials[i].m_pContainer == pClcikObj)
            {
                selectIndex = i;
                break;
            }
        }
        SelectMaterial(selectIndex);
    }

    #region Get
    public int GetCurMaterial() { return mCurMaterial; }
    /// <summary>
    /// Indexes with mCurMaterial directly, so callers must only use this after a slot has been
    /// selected.
    /// </summary>
    public MaterialElem GetCurMaterialElem() { return mMaterials[mCurMaterial]; }
    public MaterialElem GetMaterialElem(int nIndex) { return mMaterials[nIndex]; }
    #endregion

    /// <summary>
    /// With -1, the buy button and quantity row are hidden and mCurMaterial is left unchanged. With
    /// a valid index, the left panel switches to the cook layer and the focus moves to that slot.
    /// mCurMaterial is set before the buy info is refreshed because RefreshBuyInfo reads it through
    /// GetCurMaterialElem.
    /// </summary>
    private void SelectMaterial(int nIndex)
    {
        ShopFoodDownLayer.ins.EnableBuyButton(-1 != nIndex);
        ShopFoodDownLayer.ins.ShowBuyLayer(-1 != nIndex);
        if (-1 == nIndex)
            return;

        // 음식 선택 완료하면 수량 1로 다시 되도록 처리함
        if (mCurMaterial != nIndex)
            ShopFoodDownLayer.ins.SetBuyCount(1);


        ShopFoodGraphLayer.ins.ShowLeftLayer(false);
        for (int i = 0; i < mMaterials.Count; ++i)
        {
            if (i == nIndex)
            {
                mMaterials[i].m_pFocus.SetActive(true);
            }
            else
            {
                mMaterials[i].m_pFocus.SetActive(false);
            }
        }
        mCurMaterial = nIndex;

        // 인벤토리에 해당 재료 개수가 몇개인지 정보를 갱신한다.
        int itemCode = mMaterials[mCurMaterial].m_iItemCode;

        User pUser = Framework.ins.GetMy();
        if (pUser.IsExistItemFromInven(itemCode))
            mMaterials[mCurMaterial].mHaveCountLabel.text = pUser.GetItemFromInven(itemCode).m_sCount.ToString();
        else
            mMaterials[mCurMaterial].mHaveCountLabel.text = "0";

   
        

        ShopFoodDetailLayer.ins.Refresh(itemCode, false);


        ShopFoodDownLayer.ins.RefreshBuyInfo();
    }
}
