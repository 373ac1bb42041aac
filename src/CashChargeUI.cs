/*
 * Charge dialog that opens an external link, starts an offerwall for earning rewards, or hands off
 * to the instant-charge item buy dialog. Guests who press the offerwall button get a message box
 * that sends them to account linking instead. A click only sets a start flag, and OnGUI opens the
 * offerwall. When the offerwall closes, a reward request is sent and the wait screen stays up
 * until its response arrives.
 */
using UnityEngine;

public class CashChargeUI : UI
{
    private GameObject m_pCloseBtn = null;
    private GameObject m_pUrlMoveBtn = null;
    private GameObject m_pChargeBtnA = null;
    private GameObject m_pChargeBtnB = null;
    /// <summary>
    /// The offerwall button sets the start flag, and OnGUI opens the offerwall while start is true
    /// and visible is false. Both flags are cleared when the page closes.
    /// </summary>
    private bool m_IsStartAdpopPage = false;
    private bool m_IsVisibleAdpopPage = false;

    public override void Init()
    {
        base.Init();

        m_pCloseBtn = Find.FindChildObject(gameObject, "CloseBtn");
        m_pUrlMoveBtn = Find.FindChildObject(gameObject, "UrlMoveBtn");
        m_pChargeBtnA = Find.FindChildObject(gameObject, "ChargeABtn");
        m_pChargeBtnB = Find.FindChildObject(gameObject, "ChargeBBtn");
    } // public override void Init() //

    public override void ResetContents()
    {
    } // public override void ResetContents() //

    protected override void OnUpdate( float dt ) { } // protected override void OnUpdate( float dt ) //

    public override void UpdateContents()
    {
        base.UpdateContents();
    } // public override void UpdateContents() //

    public override void OnClick( GameObject over )
    {
        if(m_pCloseBtn == over)
        {
            SetVisible(false);
        }
        else if ( m_pUrlMoveBtn == over )
        {
            Application.OpenURL("https://ref.ad-brix.com/v1/referrallink?ak=YOUR_APP_KEY&ck=YOUR_CAMPAIGN_KEY");
        }
        // [dorsato 광고 적립]
        else if ( m_pChargeBtnA == over)
        {
            // Guest accounts are redirected to account linking; OK in the box runs OnOKAccountMsg
            // and cancel only closes the box.
            if(Framework.ins.m_GuestLogin)
            {
                Text pText = m_pFW.GetText();

                MsgBoxUI.ins.SetBtnTitleText(pText.m_Text.BUTTON_TEXT_INTERLOCK);
                m_pFW.PopMsgBox("dorsato 적립금은\n계정 연동 후에만,\n적립 및 사용 가능합니다.", MsgBoxUI.eBtnType.OK_AND_CANCEL_BTN_TEXT, OnOKAccountMsg, OnCancelAccountMsg);
            }
            else
            {
                m_IsStartAdpopPage = true;
            }
        }
        // [즉시 충전]
        else if ( m_pChargeBtnB == over )
        {
            SetVisible(false);

            UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

            // The dialog hides and the wait screen shows first, then the delay sequence callback
            // drops the wait screen and opens the item buy dialog after a reset and refresh.
            m_pFW.GetDelaySequence().Add(0, 0.2f, null, null, () => {
                UiMgr.ins.SetVisible(eUI.NetWaitUI, false);

                UI pUI = UiMgr.ins.Get(eUI.DiaItemBuyUI);
                pUI.ResetContents();
                pUI.UpdateContents();
                pUI.SetVisible(true);
            });
        }
    } // public override void OnClick( GameObject over ) //

    public override void OnClosedOfferwallPage()
    {
        // Clearing both flags lets the next click open the offerwall again; the reward request
        // follows.
        m_IsStartAdpopPage = false;
        m_IsVisibleAdpopPage = false;

        WebNetExtend pWebNetExtend = m_pFW.GetWebNet();
        req_reward_from_adpopcorn_u_s pSend = req_reward_from_adpopcorn_u_s.GetInstance();
        pSend.m_pAccount = Preference.GetAccountId();
        pSend.m_pPassword = Preference.GetAccountPw();
        pWebNetExtend.Send_req_reward_from_adpopcorn_u_s(pSend);

        UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
    }

    public override void OnGUI()
    {
        // The visible flag keeps repeated OnGUI calls from opening the offerwall more than once
        // per click.
        if (m_IsStartAdpopPage && !m_IsVisibleAdpopPage)
        {
            IgaworksMgr.OpenOfferwall();
            m_IsVisibleAdpopPage = true;
        }
    }

    /// <summary>
    /// Closes this dialog and the message box, then opens the account dialog.
    /// </summary>
    void OnOKAccountMsg()
    {
        UiMgr.ins.SetVisible(eUI.CashChargeUI, false);

        UiMgr.ins.SetVisible(eUI.AccountMessegeUI, true);
        MsgBoxUI.ins.SetVisible(false);
    }

    void OnCancelAccountMsg()
    {
        MsgBoxUI.ins.SetVisible(false);
    }

    protected override void OnVisible( bool Is )
    {
        if(true == Is)
        {
            UITransformAnimation animation = gameObject.GetComponentInChildren<UITransformAnimation>();
            animation.enabled = true;
        }
    }

    public override void OnRecv( byte bGroup, byte bMsg, protocol pRes )
    {
        if((byte)define.eGroup.GAME != bGroup)
        {
            return;
        }

        if(prot.ru.game.PROT_RES_REWARD_FROM_ADPOPCORN == bMsg)
        {
            UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
        }
    }
}
