/*
 * Builds a scrolling list of dishes from the cook recipe table, with one row for each recipe at
 * each grade that has an item. The grade filter comes from `InvenRefrigatorDownLayer`. Rows are
 * pooled clones of a hidden template. Selecting a row highlights it and pops a level check next to
 * it. It then clears the material layer's focus and updates the graph, detail and sell panels with
 * the row's item. The panel's position and clip offset are saved at `Init`; each refresh and
 * `ResetContents` put them back to those values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InvenRefrigatorMenuLayer : MonoBehaviour
{
    /// <summary>
    /// Saved by `Init`; `RefreshOriginalScrollViewPos` restores both of these values to put the
    /// list back at its starting scroll.
    /// </summary>
    private Vector2 m_fScrollViewPanelOffset = Vector2.zero;
    private int mCurMenu;
    private List<MenuElem> mMenuElems = new List<MenuElem>();
    private Vector3 m_OriginalScrollViewLPos = Vector3.zero;
    public static InvenRefrigatorMenuLayer ins;
    private UITable m_pMenuTable;
    private GameObject m_pElemSrc;
    /// <summary>
    /// Number of rows filled in the current `UpdateContents` pass; also the index of the next row
    /// to fill.
    /// </summary>
    private int mSetElemIndex;

    public void Init()
    {
        ins = this;
        this.m_OriginalScrollViewLPos = base.transform.localPosition;
        this.m_fScrollViewPanelOffset = base.GetComponent<UIPanel>().clipOffset;
        this.m_pMenuTable = Find.FindChildComponentTable(base.gameObject, "Table");
        this.m_pElemSrc = Find.FindChildObject(this.m_pMenuTable.gameObject, "Elem");
        this.m_pElemSrc.SetActive(false);
    }

    public void ResetContents()
    {
        this.mCurMenu = 0;
        this.RefreshOriginalScrollViewPos();
    }

    /// <summary>
    /// A grade with no item returns -1 from the cook profile, and the method returns false without
    /// using a row.
    /// </summary>
    private bool SetElem(int iItemCode, ItemTable pItemTable, CookRecipeTable.Profile pRecipePf)
    {
        if (iItemCode == -1)
        {
            return false;
        }
        ItemTable.Profile profile = pItemTable.GetProfile(iItemCode);
        if (this.mSetElemIndex >= this.mMenuElems.Count)
        {
            this.mMenuElems.Add(this.CreateElem(this.m_pMenuTable.gameObject, "e_" + this.mSetElemIndex));
        }
        // The pool grows only when every existing row is in use; a reused row loses its highlight
        // here.
        MenuElem elem = this.mMenuElems[this.mSetElemIndex++];
        elem.m_iItemCode = iItemCode;
        elem.m_pf = pRecipePf;
        elem.mFocusObj.SetActive(false);
        User my = Framework.ins.GetMy();
        if (my.IsExistItemFromInven(profile.code))
        {
            InvenItem item = my.GetItemFromInven(profile.code);
            elem.mHaveCountLabel.text = item.m_sCount.ToString();
        }
        else
        {
            elem.mHaveCountLabel.text = "0";
        }
        Framework.ins.ChangeItemIcon(elem.mIconSpr, profile.icon);
        elem.m_pContainer.SetActive(true);
        return true;
    }

    /// <summary>
    /// Scroll is reset before rebuilding. Rows follow the recipe dictionary's order. With the
    /// all-grades filter, each recipe tries grades 0–4: a recipe with items at three grades gives
    /// three rows.
    /// </summary>
    public void UpdateContents()
    {
        this.RefreshOriginalScrollViewPos();
        define.eItemGrade selSort = InvenRefrigatorDownLayer.ins.GetSelSort();
        ItemTable cItemTable = Framework.ins.GetSave(define.eSave.ITEM) as ItemTable;
        CookItemTable cCookItemTable = Framework.ins.GetSave(define.eSave.COOK_ITEM) as CookItemTable;
        this.mSetElemIndex = 0;
        CookRecipeTable cRecipeTable = Framework.ins.GetSave(define.eSave.COOK_RECIPE) as CookRecipeTable;
        // `Dictionary` enumerator; the recipe table must not change during the loop or `MoveNext`
        // throws `InvalidOperationException`.
        Dictionary<int, CookRecipeTable.Profile>.Enumerator iterator = cRecipeTable.GetIterator();
        while (iterator.MoveNext())
        {
            CookRecipeTable.Profile pRecipePf = iterator.Current.Value;
            CookItemTable.Profile cCookPf = cCookItemTable.GetProfile(pRecipePf.cook);
            if (selSort == define.eItemGrade.NUM_OF_ITEMGRADE)
            {
                for (int grade = 0; grade < 5; grade++)
                {
                    this.SetElem(cCookPf.GetItemFrom((define.eItemGrade) grade), cItemTable, pRecipePf);
                }
            }
            else
            {
                this.SetElem(cCookPf.GetItemFrom(selSort), cItemTable, pRecipePf);
            }
        }
        for (int i = this.mSetElemIndex; i < this.mMenuElems.Count; i++)
        {
            this.mMenuElems[i].m_pContainer.SetActive(false);
        }
        this.m_pMenuTable.repositionNow = true;
        // Selects row 0 only when at least one recipe row was filled.
        if (this.mSetElemIndex > 0)
        {
            this.SelectMemu(0);
        }
    }

    private MenuElem CreateElem(GameObject pParent, string pName)
    {
        // The template is activated just for the copy so the clone starts active. Local transform
        // values are saved and restored because reparenting keeps the world position.
        this.m_pElemSrc.SetActive(true);
        GameObject pNewObj = UnityEngine.Object.Instantiate<GameObject>(this.m_pElemSrc);
        this.m_pElemSrc.SetActive(false);
        Vector3 localPosition = pNewObj.transform.localPosition;
        Quaternion localRotation = pNewObj.transform.localRotation;
        Vector3 localScale = pNewObj.transform.localScale;
        pNewObj.transform.parent = pParent.transform;
        pNewObj.transform.localPosition = localPosition;
        pNewObj.transform.localRotation = localRotation;
        pNewObj.transform.localScale = localScale;
        pNewObj.name = pName;
        // Icon, focus ("Forcus") and count label are looked up once, when the row is created.
        return new MenuElem { m_pContainer = pNewObj, mIconSpr = Find.FindChildComponentSprite(pNewObj, "Icon"), mFocusObj = Find.FindChildObject(pNewObj, "Forcus"), mHaveCountLabel = Find.FindChildComponentLabel(pNewObj, "HaveCountLabel") };
    }

    /// <summary>
    /// After the rebuild, the scroll position and clip offset are captured. With a specific grade
    /// and at least one row, `mCurMenu` is reselected and those values are written back, undoing
    /// any scrolling that the selection's side effects cause.
    /// </summary>
    public void OnChangeGrade()
    {
        this.UpdateContents();
        Vector3 curLocalPos = base.transform.localPosition;
        Vector2 curClipOffset = base.GetComponent<UIPanel>().clipOffset;
        if ((InvenRefrigatorDownLayer.ins.GetSelSort() != define.eItemGrade.NUM_OF_ITEMGRADE) && (this.mSetElemIndex > 0))
        {
            this.SelectMemu(this.mCurMenu);
            base.transform.localPosition = curLocalPos;
            base.GetComponent<UIPanel>().clipOffset = curClipOffset;
        }
    }

    /// <summary>
    /// Requires `iIndex` to be a valid row. The sell count is reset before `RefreshSellInfo` runs
    /// last. The level check popup is placed at a fixed offset from the row's world position.
    /// </summary>
    private void SelectMemu(int iIndex)
    {
        InvenRefrigatorDownLayer.ins.SetSellCount(1);
        for (int i = 0; i < this.mMenuElems.Count; i++)
        {
            if (i == iIndex)
            {
                this.mMenuElems[i].mFocusObj.SetActive(true);
            }
            else
            {
                this.mMenuElems[i].mFocusObj.SetActive(false);
            }
        }
        this.mCurMenu = iIndex;
        MenuElem elem = this.mMenuElems[iIndex];
        int iItemCode = this.mMenuElems[iIndex].m_iItemCode;
        LevelChkUI ui = UiMgr.ins.Get(eUI.LevelChkUI) as LevelChkUI;
        Vector3 pos = new Vector3(elem.m_pContainer.transform.position.x + 0.58f, elem.m_pContainer.transform.position.y + 0.3f, elem.m_pContainer.transform.position.z);
        ui.LvChkPop(iItemCode, pos);
        InvenRefrigatorMaterialLayer.ins.ClearFocus();
        InvenRefrigatorGraphLayer.ins.OnChangeMenu(iItemCode);
        InvenRefrigatorDetailLayer.ins.Refresh(iItemCode, true);
        InvenRefrigatorDownLayer.ins.RefreshSellInfo();
    }

    public int GetCurMenu()
    {
        return this.mCurMenu;
    }

    public MenuElem GetCurMenuElem()
    {
        // Throws when the list is empty or `mCurMenu` is out of range.
        return this.mMenuElems[this.mCurMenu];
    }

    public void ClearFocus()
    {
        if ((0 <= this.mCurMenu) && (this.mCurMenu < this.mMenuElems.Count))
        {
            this.mMenuElems[this.mCurMenu].mFocusObj.SetActive(false);
        }
    }

    public int GetCurMenuItemCode()
    {
        return this.mMenuElems[this.mCurMenu].m_iItemCode;
    }

    public void OnClickMenuBtn(GameObject pObj)
    {
        int index = -1;
        for (int i = 0; i < this.mMenuElems.Count; i++)
        {
            if (this.mMenuElems[i].m_pContainer == pObj)
            {
                index = i;
                break;
            }
        }
        // Clicks on objects that are not rows are ignored.
        if (index != -1)
        {
            this.SelectMemu(index);
        }
    }

    /// <summary>
    /// An enabled `SpringPanel` keeps moving the panel each frame toward its target, so it is
    /// switched off before the saved position and clip offset are written back.
    /// </summary>
    public void RefreshOriginalScrollViewPos()
    {
        SpringPanel springPanel = base.GetComponent<SpringPanel>();
        if ((null != springPanel) && springPanel.enabled)
        {
            springPanel.enabled = false;
        }
        base.transform.localPosition = this.m_OriginalScrollViewLPos;
        base.GetComponent<UIPanel>().clipOffset = this.m_fScrollViewPanelOffset;
    }

    public class MenuElem
    {
        public GameObject m_pContainer;
        public UISprite mIconSpr;
        public GameObject mFocusObj;
        public UILabel mHaveCountLabel;
        public CookRecipeTable.Profile m_pf;
        public int m_iItemCode = -1;
    }
}
