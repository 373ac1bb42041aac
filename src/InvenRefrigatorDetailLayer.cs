/*
 * Fills a detail panel with the name, description and icon for one item code, plus an age-limit
 * label when the item is shown as a menu. Init must run first: it publishes the instance through
 * ins and looks up the widgets that Refresh writes.
 */
using UnityEngine;

public class InvenRefrigatorDetailLayer : MonoBehaviour
{
    /// <summary>
    /// Set only by Init.
    /// </summary>
    public static InvenRefrigatorDetailLayer ins;
    
    private UISprite m_pItemIcon;
    private UILabel m_pItemName;
    private UILabel m_pItemDesc;
    private UILabel mLimitLabel;

    int mCurItemCode;

    public void Init()
    {
        ins = this;

        m_pItemIcon = Find.FindChildComponentSprite(gameObject, "ItemIcon");
        m_pItemName = Find.FindChildComponentLabel(gameObject, "ItemName");
        m_pItemDesc = Find.FindChildComponentLabel(gameObject, "ItemDesc");
        mLimitLabel = Find.FindChildComponentLabel(gameObject, "LimitLabel");
    }

    public void Refresh(int iItemCode, bool bIsMenu)
    {
        // The code is stored before the profile lookup, so GetCurItemCode returns it even when the
        // profile is missing and the labels keep the old text.
        mCurItemCode = iItemCode;

        if (!m_pItemName.gameObject.activeSelf)
            m_pItemName.gameObject.SetActive(true);

        if (!m_pItemDesc.gameObject.activeSelf)
            m_pItemDesc.gameObject.SetActive(true);

        if (!m_pItemIcon.gameObject.activeSelf)
            m_pItemIcon.gameObject.SetActive(true);

        ItemTable pTable = Framework.ins.GetSave(define.eSave.ITEM) as ItemTable;
        ItemTable.Profile pItemPf = pTable.GetProfile(iItemCode);
        if (null == pItemPf)
        {
            Debug.LogError("if(null == pItemPf)");
            return;
        }

        m_pItemName.text = pItemPf.name;

        m_pItemDesc.text = pItemPf.desc;

        // Example: min_lv 12 shows 12 with the at-least suffix, even if max_lv is also limited;
        // min_lv 0 with max_lv 24 shows 24 with the at-most suffix; max_lv 9999 or more hides the
        // label. A non-menu item always hides it.
        if (bIsMenu)
        {
            if (pItemPf.min_lv > 0)
            {
                mLimitLabel.gameObject.SetActive(true);
                mLimitLabel.text = pItemPf.min_lv.ToString() + "개월 이상";
            }
            else if (pItemPf.max_lv < 9999)
            {
                mLimitLabel.gameObject.SetActive(true);
                mLimitLabel.text = pItemPf.max_lv.ToString() + "개월 이하";
            }
            else
            {
                mLimitLabel.gameObject.SetActive(false);
            }
        }
        else
        {
            mLimitLabel.gameObject.SetActive(false);
        }

        Framework.ins.ChangeItemIcon(m_pItemIcon, pItemPf.icon);
    }

    public int GetCurItemCode()
    {
        return mCurItemCode;
    }
}
