/*
 * Dialog that lets the user pick one stat from a row of toggle tabs and reports the choice through
 * a callback. Init gathers tabs e_1, e_2, ... until a number is missing. ResetContents selects
 * index 0, a tab click stores its index and redraws, and the OK button passes the index to the
 * callback set with SetOkCallback. The tab order must follow define.eStat, because the index is
 * cast straight to that enum.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectStatBoxUI : UI
{
    public delegate void Callback_OnOk(define.eStat eSelected);

    private Callback_OnOk m_pCallback;
    private GameObject m_pCloseBtn;
    private GameObject m_pOkBtn;
    private List<GameObject> m_tTab = new List<GameObject>();
    /// <summary>
    /// Index into m_tTab; it is 0 after ResetContents.
    /// </summary>
    private int m_iSelectedTab;

    public override void Init()
    {
        base.Init();

        m_pCloseBtn = Find.FindChildObject(gameObject, "CloseBtn");
        m_pOkBtn = Find.FindChildObject(gameObject, "OkBtn");

        GameObject pTabRoot = Find.FindChildObject(gameObject, "Tabs");
        // Scanning stops at the first missing e_ number, so tabs after a gap are ignored.
        for (int i = 1; ; ++i)
        {
            GameObject pTab = Find.FindChildObject(pTabRoot, "e_" + i);
            if (null == pTab)
                break;
            m_tTab.Add(pTab);
        }
    }

    public override void ResetContents()
    {
        m_iSelectedTab = 0;
    }

    public void SetOkCallback(Callback_OnOk pCallback)
    {
        m_pCallback = pCallback;
    }

    protected override void OnUpdate(float dt)
    {

    }


    public void SetSelectedTab(int iIndex)
    {
        if (iIndex == m_iSelectedTab)
            return;

        m_iSelectedTab = iIndex;
    }

    public override void UpdateContents()
    {
        base.UpdateContents();

        // Every toggle other than the selected one is set off explicitly, so the drawn state
        // always matches m_iSelectedTab, including after a reset.
        for (int i = 0; i < m_tTab.Count; ++i)
        {
            GameObject pTab = m_tTab[i];
            if (i == m_iSelectedTab)
            {
                UIToggle pToggle = pTab.GetComponent<UIToggle>();
                pToggle.value = true;
                pToggle.instantTween = true;
                pToggle.activeSprite.alpha = 1.0f;
            }
            else
            {
                UIToggle pToggle = pTab.GetComponent<UIToggle>();
                pToggle.value = false;
                pToggle.instantTween = true;
                pToggle.activeSprite.alpha = 0.0f;
            }
        }
    }


    public override void OnClick(GameObject over)
    {
        if (over == m_pOkBtn)
        {
            // The index is cast to eStat, so the second tab (index 1) passes the stat whose value
            // is 1. OK does not hide the box, and with no callback set it does nothing.
            if (null != m_pCallback)
                m_pCallback((define.eStat)m_iSelectedTab);
        }
        else if (over == m_pCloseBtn)
        {
            SetVisible(false);
        }
        else
        {
            for (int i = 0; i < m_tTab.Count; ++i)
            {
                GameObject pTab = m_tTab[i];
                if (over == pTab)
                {
                    SetSelectedTab(i);
                    UpdateContents();
                    return;
                }
            }
        }
    }

    protected override void OnVisible(bool Is)
    {
        if (Is)
        {
            // Each time the box is shown, this enables the first UITransformAnimation found among
            // its children.
            UITransformAnimation pAnim = gameObject.GetComponentInChildren<UITransformAnimation>();
            pAnim.enabled = true;
        }
    }
}
