/*
 * Lists every owned item whose profile has the `refrigator` flag, filtered by the grade chosen in
 * `InvenRefrigatorDownLayer`. Rows are pooled: each is cloned once from a hidden template, reused
 * on later refreshes, and hidden when not needed. Picking a row focuses it and clears the menu
 * layer's focus. It also hides the graph, resets the sell quantity to 1, and refreshes the detail
 * layer and the sell info. The menu and sell logic use this layer as an alternative way to pick
 * what the detail and sell panels show.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InvenRefrigatorMaterialLayer : MonoBehaviour
{
    /// <summary>
    /// Row pool. Entries are never removed; rows past the filled count are only deactivated.
    /// </summary>
    private List<MaterialElem> mMaterials = new List<MaterialElem>();
    /// <summary>
    /// Index of the selected row, -1 when none. `UpdateContents` does not change it.
    /// </summary>
    private int mCurMaterial = -1;
    public static InvenRefrigatorMaterialLayer ins;
    private GameObject m_pElemSrc2;
    private UITable m_pMaterialTable;
    private GameObject m_pNoItemMark;

    public void Init()
    {
        ins = this;
        this.m_pNoItemMark = Find.FindChildObject(base.gameObject, "NoItemMark");
        this.m_pMaterialTable = Find.FindChildComponentTable(base.gameObject, "Table");
        this.m_pElemSrc2 = Find.FindChildObject(this.m_pMaterialTable.gameObject, "Elem");
        // The template stays hidden so it never appears as a row in the table.
        this.m_pElemSrc2.SetActive(false);
    }

    public void ClearFocus()
    {
        // Guards against -1 and against an index left over from a longer list.
        if ((0 <= this.mCurMaterial) && (this.mCurMaterial < this.mMaterials.Count))
        {
            this.mMaterials[this.mCurMaterial].m_pFocus.SetActive(false);
        }
    }

    /// <summary>
    /// Fills pooled rows in dictionary order, skipping entries with a zero count.
    /// `NUM_OF_ITEMGRADE` shows every grade; any other filter needs an exact grade match. Both
    /// branches fill a row the same way.
    /// </summary>
    public void UpdateContents()
    {
        User my = Framework.ins.GetMy();
        ItemTable cItemTable = Framework.ins.GetSave(define.eSave.ITEM) as ItemTable;
        define.eItemGrade selSort = InvenRefrigatorDownLayer.ins.GetSelSort();
        int tSetElemCount = 0;
        Dictionary<int, InvenItem> inven = my.GetInven();
        foreach (KeyValuePair<int, InvenItem> pair in inven)
        {
            InvenItem item = pair.Value;
            if (item.m_sCount > 0)
            {
                ItemTable.Profile profile = cItemTable.GetProfile(item.m_iCode);
                if (profile.refrigator)
                {
                    if (selSort == define.eItemGrade.NUM_OF_ITEMGRADE)
                    {
                        // The pool grows only when every existing row is in use; new rows are
                        // named "e_" plus their position.
                        if (tSetElemCount >= this.mMaterials.Count)
                        {
                            this.mMaterials.Add(this.CreateMaterialElem(this.m_pMaterialTable.gameObject, "e_" + tSetElemCount));
                        }
                        MaterialElem elem = this.mMaterials[tSetElemCount++];
                        elem.m_pContainer.SetActive(true);
                        elem.m_iItemCode = profile.code;
                        elem.m_pCost.text = Func.GetCommaNumber(profile.sell);
                        elem.mHaveCountLabel.text = item.m_sCount.ToString();
                        // Every refilled row loses its highlight, so after a refresh no row looks
                        // selected.
                        elem.m_pFocus.SetActive(false);
                        Framework.ins.ChangeItemIcon(elem.m_pIcon, profile.icon);
                        elem.m_pName.text = profile.name;
                        // Background list index i is shown when the grade equals i. Because
                        // `CreateMaterialElem` collects "e_1", "e_2" and so on, grade value 0
                        // shows "e_1".
                        for (int i = 0; i < elem.m_tBackground.Count; i++)
                        {
                            define.eItemGrade grade = (define.eItemGrade) i;
                            if (profile.grade == grade)
                            {
                                elem.m_tBackground[i].SetActive(true);
                            }
                            else
                            {
                                elem.m_tBackground[i].SetActive(false);
                            }
                        }
                    }
                    else if (profile.grade == selSort)
                    {
                        if (tSetElemCount >= this.mMaterials.Count)
                        {
                            this.mMaterials.Add(this.CreateMaterialElem(this.m_pMaterialTable.gameObject, "e_" + tSetElemCount));
                        }
                        MaterialElem elem2 = this.mMaterials[tSetElemCount++];
                        elem2.m_pContainer.SetActive(true);
                        elem2.m_iItemCode = profile.code;
                        elem2.m_pCost.text = Func.GetCommaNumber(profile.sell);
                        elem2.mHaveCountLabel.text = item.m_sCount.ToString();
                        elem2.m_pFocus.SetActive(false);
                        Framework.ins.ChangeItemIcon(elem2.m_pIcon, profile.icon);
                        elem2.m_pName.text = profile.name;
                        for (int j = 0; j < elem2.m_tBackground.Count; j++)
                        {
                            define.eItemGrade grade2 = (define.eItemGrade) j;
                            if (profile.grade == grade2)
                            {
                                elem2.m_tBackground[j].SetActive(true);
                            }
                            else
                            {
                                elem2.m_tBackground[j].SetActive(false);
                            }
                        }
                    }
                }
            }
        }
        for (int k = tSetElemCount; k < this.mMaterials.Count; k++)
        {
            this.mMaterials[k].m_pContainer.SetActive(false);
        }
        // Tells the UITable to lay its rows out again, since which rows are active may have
        // changed.
        this.m_pMaterialTable.repositionNow = true;
        // The empty-list marker appears only when no row was filled.
        if (tSetElemCount > 0)
        {
            this.m_pNoItemMark.SetActive(false);
        }
        else
        {
            this.m_pNoItemMark.SetActive(true);
        }
    }

    private MaterialElem CreateMaterialElem(GameObject pParent, string pName)
    {
        // The template is activated just for the copy, so the clone starts active, then hidden
        // again.
        this.m_pElemSrc2.SetActive(true);
        GameObject pMaterial = UnityEngine.Object.Instantiate<GameObject>(this.m_pElemSrc2);
        this.m_pElemSrc2.SetActive(false);
        // Setting `Transform.parent` keeps the world position, so the clone's local position,
        // rotation and scale are saved first and restored after reparenting.
        Vector3 localPosition = pMaterial.transform.localPosition;
        Quaternion localRotation = pMaterial.transform.localRotation;
        Vector3 localScale = pMaterial.transform.localScale;
        pMaterial.transform.parent = pParent.transform;
        pMaterial.transform.localPosition = localPosition;
        pMaterial.transform.localRotation = localRotation;
        pMaterial.transform.localScale = localScale;
        pMaterial.name = pName;
        MaterialElem elem = new MaterialElem();
        elem.m_pContainer = pMaterial;
        elem.m_pCost = Find.FindChildComponentLabel(pMaterial, "Coast");
        elem.m_pName = Find.FindChildComponentLabel(pMaterial, "Name");
        elem.m_pIcon = Find.FindChildComponentSprite(pMaterial, "Icon");
        elem.mHaveCountLabel = Find.FindChildComponentLabel(pMaterial, "Count");
        GameObject pBackgroundLayer = Find.FindChildObject(pMaterial, "BackgroundLayer");
        // Collects "e_1", "e_2", … under "BackgroundLayer" until a name is missing, so the prefab
        // sets how many grade backgrounds exist. The focus object is looked up once the scan ends.
        int index = 1;
        while (true)
        {
            GameObject pBackground = Find.FindChildObject(pBackgroundLayer, "e_" + index);
            if (null == pBackground)
            {
                elem.m_pFocus = Find.FindChildObject(pMaterial, "Forcus");
                return elem;
            }
            elem.m_tBackground.Add(pBackground);
            index++;
        }
    }

    /// <summary>
    /// A click on an object that is not a row gives -1, which only disables and hides the sell
    /// controls.
    /// </summary>
    public void OnClickMaterial(GameObject pClcikObj)
    {
        int index = -1;
        for (int i = 0; i < this.mMaterials.Count; i++)
        {
            if (this.mMaterials[i].m_pContainer == pClcikObj)
            {
                index = i;
                break;
            }
        }
        this.SelectMaterial(index);
    }

    public int GetCurMaterial()
    {
        return this.mCurMaterial;
    }

    /// <summary>
    /// Requires a valid selection; at -1 the list indexer throws `ArgumentOutOfRangeException`.
    /// </summary>
    public MaterialElem GetCurMaterialElem()
    {
        return this.mMaterials[this.mCurMaterial];
    }

    public MaterialElem GetMaterialElem(int nIndex)
    {
        return this.mMaterials[nIndex];
    }

    /// <summary>
    /// The sell count is set to 1 before `RefreshSellInfo`, which then lowers it to 0 if the item
    /// is no longer owned. `RefreshSellInfo` runs last and reads its item code from
    /// `InvenRefrigatorDetailLayer`, which is refreshed with this item first.
    /// </summary>
    private void SelectMaterial(int nIndex)
    {
        InvenRefrigatorDownLayer.ins.EnableSellButton(nIndex != -1);
        InvenRefrigatorDownLayer.ins.ShowSellLayer(nIndex != -1);
        if (nIndex != -1)
        {
            InvenRefrigatorMenuLayer.ins.ClearFocus();
            InvenRefrigatorGraphLayer.ins.Show(false);
            InvenRefrigatorDownLayer.ins.SetSellCount(1);
            for (int i = 0; i < this.mMaterials.Count; i++)
            {
                if (i == nIndex)
                {
                    this.mMaterials[i].m_pFocus.SetActive(true);
                }
                else
                {
                    this.mMaterials[i].m_pFocus.SetActive(false);
                }
            }
            this.mCurMaterial = nIndex;
            int iItemCode = this.mMaterials[this.mCurMaterial].m_iItemCode;
            User my = Framework.ins.GetMy();
            // The count label is read again from the live inventory, since it may have changed
            // since the list was filled.
            if (my.IsExistItemFromInven(iItemCode))
            {
                this.mMaterials[this.mCurMaterial].mHaveCountLabel.text = my.GetItemFromInven(iItemCode).m_sCount.ToString();
            }
            else
            {
                this.mMaterials[this.mCurMaterial].mHaveCountLabel.text = "0";
            }
            InvenRefrigatorDetailLayer.ins.Refresh(iItemCode, false);
            InvenRefrigatorDownLayer.ins.RefreshSellInfo();
        }
    }

    public class MaterialElem
    {
        public GameObject m_pContainer;
        public UISprite m_pIcon;
        public UILabel m_pName;
        public UILabel m_pCost;
        public UILabel mHaveCountLabel;
        public GameObject m_pFocus;
        public List<GameObject> m_tBackground = new List<GameObject>();
        public int m_iItemCode = -1;
    }
}
