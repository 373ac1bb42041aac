/*
 * Builds the scrolling list of menu items the shop offers, one element per recipe and grade
 * variant, and keeps one of them focused. UpdateContents walks the recipe table with the bottom
 * strip's grade filter and fills pooled elements through SetElem. The pool grows by cloning a
 * hidden template, and any elements left unused are hidden. Selecting an element resets the
 * purchase quantity and shows a level-check popup. It then refreshes the material, graph and
 * detail layers in that order. The scroll view's starting position and clip offset are saved in
 * Init and restored on every rebuild.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class ShopFoodMenuLayer : MonoBehaviour
{
    public static ShopFoodMenuLayer ins;

    public class MenuElem
    {
        public GameObject m_pContainer;
        public UISprite mIconSpr;
        public GameObject mFocusObj;
        public UILabel mHaveCountLabel;

        public CookRecipeTable.Profile m_pf;

        public int m_iItemCode = -1;
    }

    ///////////////////////////////////////////////////////////////////////////////////
    #region Member_Variable
    // 내부 변수
    private int mCurMenu;
    private UITable m_pMenuTable;
    private GameObject m_pElemSrc;
    /// <summary>
    /// Number of pooled elements filled in the current rebuild; it is also the index of the next
    /// element SetElem writes.
    /// </summary>
    private int mSetElemIndex;
    
    /// <summary>
    /// Element pool; it only grows, and elements past mSetElemIndex are hidden rather than
    /// destroyed.
    /// </summary>
    private List<MenuElem> mMenuElems = new List<MenuElem>();

    private Vector3 m_OriginalScrollViewLPos = Vector3.zero;
    private Vector2 m_fScrollViewPanelOffset = Vector2.zero;
    #endregion

    public void Init()
    {
        // 처음 할 것
        ins = this;

        // 리소스를 읽어서 저장해둬야 할 변수
        m_OriginalScrollViewLPos    = transform.localPosition;
        m_fScrollViewPanelOffset = GetComponent<UIPanel>().clipOffset;

        m_pMenuTable = Find.FindChildComponentTable(gameObject, "Table");
        m_pElemSrc = Find.FindChildObject(m_pMenuTable.gameObject, "Elem");
        // The template is kept inactive so it never shows in the list; CreateElem activates it
        // briefly to clone it.
        m_pElemSrc.SetActive(false);
    }

    public void ResetContents()
    {
        mCurMenu = 0;

        RefreshOriginalScrollViewPos();
    }

    /// <summary>
    /// Returns false without using an element when the recipe has no item for the grade. Otherwise
    /// it takes the next pooled element, creating one named "e_&lt;index&gt;" if the pool is full,
    /// and fills it with the item code, recipe, owned count and icon.
    /// </summary>
    private  bool SetElem(int iItemCode, ItemTable pItemTable, CookRecipeTable.Profile pRecipePf)
    {
        #region sanity
        if (-1 == iItemCode)
            return false;
        ItemTable.Profile pf = pItemTable.GetProfile(iItemCode); // -1 exception
        #endregion
        #region elem 생성
        if (mSetElemIndex >= mMenuElems.Count)
        {
            mMenuElems.Add(CreateElem(m_pMenuTable.gameObject, "e_" + mSetElemIndex));
        }
            
        MenuElem elem = mMenuElems[mSetElemIndex++];
        elem.m_iItemCode = iItemCode;
        elem.m_pf = pRecipePf;
        elem.mFocusObj.SetActive(false);


        User pMy = Framework.ins.GetMy();
        if(pMy.IsExistItemFromInven(pf.code))
        {
            InvenItem pInvenItem = pMy.GetItemFromInven(pf.code);
            elem.mHaveCountLabel.text = pInvenItem.m_sCount.ToString();
        }
        else
        {
            elem.mHaveCountLabel.text = "0";
        }
        #endregion
        #region info load



        Framework.ins.ChangeItemIcon(elem.mIconSpr, pf.icon);
        elem.m_pContainer.SetActive(true);
        #endregion
        return true;
    }

    public void UpdateContents()
    {
        RefreshOriginalScrollViewPos();

        #region init

        define.eItemGrade filter = ShopFoodDownLayer.ins.GetSelSort();

        ItemTable cItemTable = Framework.ins.GetSave(define.eSave.ITEM) as ItemTable;

        CookItemTable cCookItemTable = Framework.ins.GetSave(define.eSave.COOK_ITEM) as CookItemTable;

        mSetElemIndex = 0;
        #endregion

        #region set

        CookRecipeTable cRecipeTable = Framework.ins.GetSave(define.eSave.COOK_RECIPE) as CookRecipeTable;
       
        Dictionary<int, CookRecipeTable.Profile>.Enumerator enumer   = cRecipeTable.GetIterator();

        while (enumer.MoveNext())
        {
            CookRecipeTable.Profile pf = enumer.Current.Value;
            CookItemTable.Profile cCookPf = cCookItemTable.GetProfile(pf.cook);

            // The all-grades filter adds one element per grade value 0 to 4 for each recipe, so a
            // recipe with three existing variants gives three elements; any other filter adds at
            // most one.
            if (filter == define.eItemGrade.NUM_OF_ITEMGRADE)
            {
                for (int j = 0; j < 5; ++j)
                {
                    SetElem(cCookPf.GetItemFrom((define.eItemGrade)j), cItemTable, pf);
                   
                }
            }
            else
            {
                SetElem(cCookPf.GetItemFrom(filter), cItemTable, pf);
            }
        }
        #endregion
        #region 초기화 되어 있지 않은 애 처리
        for (int i = mSetElemIndex; i < mMenuElems.Count; ++i)
            mMenuElems[i].m_pContainer.SetActive(false);
        #endregion

        // Asks the table to lay its children out again now that elements have been shown or
        // hidden.
        m_pMenuTable.repositionNow = true;

        #region 첫째 페이지 선택시키기
        // 아래 코드가 Change를 일으키기 때문에 재정렬 할 것이 다 끝나고 맨 아래에 넣어줬다.
        if (mSetElemIndex > 0)
            SelectMemu(0);
        #endregion
    }

    private MenuElem CreateElem(GameObject pParent, string pName)
    {
        MenuElem elem = new MenuElem();
        
        // Cloning an active template gives an active clone; the template is hidden again right
        // away.
        m_pElemSrc.SetActive(true);
        GameObject pNewObj = GameObject.Instantiate(m_pElemSrc) as GameObject;
        m_pElemSrc.SetActive(false);

        // Setting Transform.parent keeps the world pose, so the clone's local position, rotation
        // and scale are saved before reparenting and written back after.
        Vector3 pos = pNewObj.transform.localPosition;
        Quaternion rot = pNewObj.transform.localRotation;
        Vector3 scale = pNewObj.transform.localScale;

        pNewObj.transform.parent = pParent.transform;
        pNewObj.transform.localPosition = pos;
        pNewObj.transform.localRotation = rot;
        pNewObj.transform.localScale = scale;

        pNewObj.name = pName;

        elem.m_pContainer = pNewObj;
        elem.mIconSpr = Find.FindChildComponentSprite(pNewObj, "Icon");
        elem.mFocusObj = Find.FindChildObject(pNewObj, "Forcus");
        elem.mHaveCountLabel = Find.FindChildComponentLabel(pNewObj, "HaveCountLabel");

        return elem;
    }

    #region Event_Function_Driven
    public void OnChangeGrade() 
    {
        
        // The rebuild already selects element 0 and resets the scroll. For a single-grade filter,
        // the scroll position and clip offset read after it are restored after selecting mCurMenu.
        UpdateContents();

        Vector3 curLocalPos = this.transform.localPosition;
        Vector2 curClipOffset = this.GetComponent<UIPanel>().clipOffset;

        if (ShopFoodDownLayer.ins.GetSelSort() != define.eItemGrade.NUM_OF_ITEMGRADE && mCurMenu < mSetElemIndex)
        {
            SelectMemu(mCurMenu);
            this.transform.localPosition = curLocalPos;
            this.GetComponent<UIPanel>().clipOffset = curClipOffset;
        }
          
        

    }

    /// <summary>
    /// Focuses element iIndex and refreshes the materials, graph and detail for it. It assumes the
    /// index is in range of the filled elements.
    /// </summary>
    private void SelectMemu(int iIndex)
    {
        // Only a real change of menu resets the purchase quantity to 1.
        if (mCurMenu != iIndex)
        {
            // 메뉴 선택 완료하면 수량 1로 다시 되도록 처리함
            ShopFoodDownLayer.ins.SetBuyCount(1);

        }


        for (int i = 0; i < mMenuElems.Count; ++i)
        {
            if (i == iIndex)
            {
                mMenuElems[i].mFocusObj.SetActive(true);
            }
            else
            {
                mMenuElems[i].mFocusObj.SetActive(false);
            }
        }
        mCurMenu = iIndex;

        MenuElem mEle = mMenuElems[iIndex];
        int iItemCode = mMenuElems[iIndex].m_iItemCode;
        LevelChkUI levelUI = UiMgr.ins.Get(eUI.LevelChkUI) as LevelChkUI;

        // The level-check popup is placed slightly right of and above the element's world
        // position.
        Vector3 pos = new Vector3(mEle.m_pContainer.transform.position.x + 0.58f, mEle.m_pContainer.transform.position.y + 0.3f, mEle.m_pContainer.transform.position.z);
        levelUI.LvChkPop(iItemCode, pos);

        // 메뉴에 따라 갱신될 것들 수행
        ShopFoodMaterialLayer.ins.OnChangeCurMenu();
        ShopFoodGraphLayer.ins.OnChangeMenu(iItemCode);      
        ShopFoodDetailLayer.ins.Refresh(iItemCode, true);
    }
    #endregion
    #region Get
    public int GetCurMenu() { return mCurMenu; }
    public MenuElem GetCurMenuElem() { return mMenuElems[mCurMenu]; }
    public int GetCurMenuItemCode() { return mMenuElems[mCurMenu].m_iItemCode; }
    #endregion

    public void OnClickMenuBtn(GameObject pObj)
    {
        int index = -1;
        for (int i = 0; i < mMenuElems.Count; ++i)
        {
            if(mMenuElems[i].m_pContainer == pObj)
            {
                index = i;
                break;
            }
        }
        if (-1 == index)
            return;

        // Clicks on an unknown object or on the already focused element do nothing.
        if(mCurMenu == index)
            return;

        SelectMemu(index);
    }

    public void RefreshOriginalScrollViewPos()
    {
        // An active SpringPanel would keep moving the panel, so it is disabled before the saved
        // position and clip offset are written back.
        SpringPanel springPanel = GetComponent<SpringPanel>();
        if(null != springPanel && springPanel.enabled == true)
            springPanel.enabled = false;

        transform.localPosition = m_OriginalScrollViewLPos;
        GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;
    }
}
