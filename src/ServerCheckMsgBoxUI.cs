/*
 * Single-button message box. A caller resets it, then sets the text with SetMsg and the OK action
 * with SetCallback_OkClick. Pressing OK only runs that callback; the box does not hide itself, so
 * closing it is up to the callback.
 */
using UnityEngine;

public class ServerCheckMsgBoxUI : UI
{
    public delegate void Callback_OnClick();

    private Callback_OnClick m_pCallback_OkBtn;

    private GameObject m_pOkBtn;
    private UILabel m_pMsg;

    public override void Init()
    {
        base.Init();

        m_pOkBtn = Find.FindChildObject(gameObject, "OkBtn");
        m_pMsg = Find.FindChildComponentLabel(gameObject, "Msg");
    }

    public override void ResetContents()
    {
        // Clears both the callback and the text, so it must run before SetMsg and
        // SetCallback_OkClick, not after.
        m_pCallback_OkBtn = null;
        m_pMsg.text = string.Empty;
    }

    public void SetMsg(string pMsg)
    {
        m_pMsg.text = pMsg;
    }
    public string GetMsg()
    {
        return m_pMsg.text;
    }

    public void SetCallback_OkClick(Callback_OnClick pCallback)
    {
        m_pCallback_OkBtn = pCallback;
    }

    protected override void OnUpdate(float dt)
    {

    }

    public override void UpdateContents()
    {
        base.UpdateContents();

    }

    public override void OnClick(GameObject over)
    {
        if (over == m_pOkBtn)
        {
            // With no callback set, pressing OK has no effect.
            if (null != m_pCallback_OkBtn)
                m_pCallback_OkBtn();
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
