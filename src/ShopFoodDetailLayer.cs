/*
 * Shows one item's name, description, icon and, for menu use, a level limit, all looked up by item
 * code in the item table. Init must run first because it caches the widgets and publishes the
 * instance through the static ins.
 */
using UnityEngine;

public class ShopFoodDetailLayer : MonoBehaviour
{
    public static ShopFoodDetailLayer ins;

    private UISprite m_pItemIcon;
    private UILabel m_pItemName;
    private UILabel m_pItemDesc;
    private UILabel mLimitLabel;

    #region system
    public void Init()
    {
        ins = this;

        m_pItemIcon = Find.FindChildComponentSprite(this.gameObject, "ItemIcon");
        m_pItemName = Find.FindChildComponentLabel(this.gameObject, "ItemName");
        m_pItemDesc = Find.FindChildComponentLabel(this.gameObject, "ItemDesc");
        mLimitLabel = Find.FindChildComponentLabel(this.gameObject, "LimitLabel");
    }
    #endregion

    #region framework
    /// <summary>
    /// Makes the name, description and icon visible before the lookup, so an unknown code logs an
    /// error and leaves them showing the previous item's text.
    /// </summary>
    public void Refresh(int iItemCode, bool bIsMenu)
    {
        if(false == m_pItemName.gameObject.activeSelf)
            m_pItemName.gameObject.SetActive(true);

        if(false == m_pItemDesc.gameObject.activeSelf)
            m_pItemDesc.gameObject.SetActive(true);

        if(false == m_pItemIcon.gameObject.activeSelf)
            m_pItemIcon.gameObject.SetActive(true);

        ItemTable pItemTable = Framework.ins.GetSave(define.eSave.ITEM) as ItemTable;
        ItemTable.Profile pItemPf = pItemTable.GetProfile(iItemCode);

        if(null == pItemPf)
        {
            Debug.LogError("if(null == pItemPf)");
            return;
        }

        m_pItemName.text = pItemPf.name;
        m_pItemDesc.text = pItemPf.desc;

        // 선호도 제한 표시
        if(bIsMenu)
        {
            // A min_lv above 0 takes precedence over max_lv, a max_lv below 9999 shows the upper
            // limit, and otherwise the label is hidden. With bIsMenu false, the label keeps its
            // earlier state.
            if(0 < pItemPf.min_lv)
            {
                mLimitLabel.gameObject.SetActive(true);
                mLimitLabel.text = pItemPf.min_lv.ToString() + "개월 이상";
            }
            else if(9999 > pItemPf.max_lv)
            {
                mLimitLabel.gameObject.SetActive(true);
                mLimitLabel.text = pItemPf.max_lv.ToString() + "개월 이하";
            }
            else
                mLimitLabel.gameObject.SetActive(false);
        }

        Framework.ins.ChangeItemIcon(m_pItemIcon, pItemPf.icon);
    }
    #endregion
}
