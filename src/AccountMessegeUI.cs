/*
 * A dialog for linking a guest account to a social login. A button click builds a
 * req_change_guest_social_u_s request from the stored guest credentials, the PlayCenter id and the
 * user serial, then sends it, shows the network wait UI and hides this dialog. OnRecv later hides
 * the wait UI and, on success, hands the result to SettingUI or AccountSelectUI. Init and
 * OnVisible both use the guest-login state to choose between showing the link button and showing
 * the already-linked panel.
 */
using System;
using UnityEngine;


public class AccountMessegeUI : UI
{
	public static AccountMessegeUI ins = null;

    private GameObject m_pGoogleBtn;
    private GameObject m_pGameCenterBtn;

    private GameObject m_pCancelBtn;
    private GameObject m_pLoginComplete;
    
	
	public AccountMessegeUI()
	{
	}

	void Start()
	{


    }

    void Update()
    {
       
    }

    public override void Init()
	{
        ins = this;
		base.Init();

        m_pGoogleBtn = Find.FindChildObject(gameObject, "GLoginBtn");
        m_pGameCenterBtn = Find.FindChildObject(gameObject, "ILoginBtn");
        m_pCancelBtn = Find.FindChildObject(gameObject, "CancelBtn");

        m_pLoginComplete = Find.FindChildObject(gameObject, "LoginComplete");

        // Neither Init nor OnVisible makes the Game Center button visible again.
        m_pGameCenterBtn.SetActive(false);

        // A guest login leaves the Google button showing. Otherwise the account is treated as
        // linked: the completion panel shows, its child at index 1 is hidden, and the Google
        // button is hidden.
        if (true == Framework.ins.m_GuestLogin)
        {
            m_pLoginComplete.SetActive(false);
        }
        else
        {
            m_pLoginComplete.SetActive(true);
            m_pLoginComplete.transform.GetChild(1).gameObject.SetActive(false);

            m_pGoogleBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Sends the link request without checking any login state first, with tflag copied into it;
    /// OnClick passes 1. The wait UI shown here stays up until OnRecv handles the reply.
    /// </summary>
    public void CheckAccountGoogle(int tflag)
    {
        UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

        WebNetExtend pWeb = this.m_pFW.GetWebNet();

        req_change_guest_social_u_s pStream = req_change_guest_social_u_s.GetInstance();

        pStream.m_pGuestAccount = Preference.GetAccountId();
        pStream.m_pGuestPass = Preference.GetAccountPw();

        pStream.m_pSocialAccount = this.m_pFW.GetPlayCenter().GetId();
        // The social password is derived from the social account id by Func.GetScretPasswordFrom,
        // not entered by the user.
        pStream.m_pSocialPass = Func.GetScretPasswordFrom(pStream.m_pSocialAccount);

        User pMy = this.m_pFW.GetMy();

        // The serial is narrowed to int to fit the request field.
        pStream.m_iUserSerial = (int)pMy.GetUserSerial();

        pStream.m_iFlag = tflag; //google flag
        pWeb.Send_req_change_guest_social_u_s(pStream);

        // The dialog closes right after sending, and the outcome is reported through OnRecv.
        SetVisible(false);
    }

    /// <summary>
    /// Sends the same request as CheckAccountGoogle, but only once the platform Social user is
    /// authenticated. If the user is not authenticated, it starts authentication and sends from the
    /// success callback.
    /// </summary>
    public void CheckAccountGameCenter(int tflag)
    {
        UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

        if (Social.localUser.authenticated == false)
        {
            Debug.Log("게임센터 로그인안됨");

            Debug.Log("게임 센터 로그인 창 띄움");
            // The wait UI is hidden while the platform login prompt is up, then shown again in the
            // success branch before sending.
            UiMgr.ins.SetVisible(eUI.NetWaitUI, false);

            Social.localUser.Authenticate(success =>
            {
                if (success == true)
                {
                    Debug.Log("로그인 성공");
                    Debug.Log("게임센터 로그인됨");

                    UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

                    WebNetExtend pWeb = this.m_pFW.GetWebNet();

                    req_change_guest_social_u_s pStream = req_change_guest_social_u_s.GetInstance();

                    pStream.m_pGuestAccount = Preference.GetAccountId();
                    pStream.m_pGuestPass    = Preference.GetAccountPw();

                    pStream.m_pSocialAccount = this.m_pFW.GetPlayCenter().GetId();
                    pStream.m_pSocialPass = Func.GetScretPasswordFrom(pStream.m_pSocialAccount);

                    User pMy = this.m_pFW.GetMy();

                    pStream.m_iUserSerial = (int)pMy.GetUserSerial();

                    pStream.m_iFlag = tflag;

                    pWeb.Send_req_change_guest_social_u_s(pStream);

                    SetVisible(false);
                }
                else
                {
                    // When authentication fails, nothing is sent and this dialog stays open. The
                    // message box's OK button only closes the box.
                    this.m_pFW.PopMsgBox("게임센터 로그인에 실패했습니다. 설정 > GameCenter > 로그인 후 게임을 실행해 주세요.", MsgBoxUI.eBtnType.OK,
                        delegate()
                        {
                            MsgBoxUI.ins.SetVisible(false);
                        }
                    );
                    return;
                }
            }
            );
        }
        else
        {
            Debug.Log("게임센터 로그인됨");
            UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

            WebNetExtend pWeb = this.m_pFW.GetWebNet();

            req_change_guest_social_u_s pStream = req_change_guest_social_u_s.GetInstance();

            pStream.m_pGuestAccount = Preference.GetAccountId();
            pStream.m_pGuestPass    = Preference.GetAccountPw();

            pStream.m_pSocialAccount = this.m_pFW.GetPlayCenter().GetId();
            pStream.m_pSocialPass    = Func.GetScretPasswordFrom(pStream.m_pSocialAccount);

            User pMy = this.m_pFW.GetMy();

            pStream.m_iUserSerial = (int)pMy.GetUserSerial();

            pStream.m_iFlag = tflag; // 2


            pWeb.Send_req_change_guest_social_u_s(pStream);
            SetVisible(false);
        }
    }

    /// <summary>
    /// Only the link response in the GAME group is handled; other groups and messages pass through
    /// untouched.
    /// </summary>
    public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
    {
        switch (bGroup)
        {
            case (byte)define.eGroup.GAME:
                {
                    switch (bMsg)
                    {
                        // 계정 변경
                        case res_change_guest_social_s_u.msg:
                            {
                                WebNetExtend pWeb = this.m_pFW.GetWebNet();
                                // The wait UI shown by either Check method is cleared on both
                                // success and failure.
                                UiMgr.ins.SetVisible(eUI.NetWaitUI, false);

                                res_change_guest_social_s_u pStream = pRes as res_change_guest_social_s_u;
                                if (pStream.m_eRes == define.eResult.SUCCESS)
                                {
                                    Debug.Log("res_change_guest_social_s_u Success");
                                    Debug.Log(pStream.m_pSocialAccount + " O : " + pStream.m_iUserSerial + "F : " + pStream.m_iFlag);

                                    // The flag tested here is the one in the response, which can
                                    // differ from the one sent. Flag 1 or 2 converts the account
                                    // in SettingUI, flag 7 opens AccountSelectUI and refreshes it,
                                    // and any other success flag does nothing more.
                                    if (pStream.m_iFlag == 1 || pStream.m_iFlag == 2)
                                    {
                                        SettingUI.ins.ConvertAccount(pStream.m_iFlag);
                                    }
                                    else if (pStream.m_iFlag == 7)
                                    {
                                        Debug.Log("중복 계정 발생 " + pStream.m_iFlag);
                                        UiMgr.ins.SetVisible(eUI.AccountSelectUI, true);
                                        AccountSelectUI.ins.UpdateContents();
                                        return;
                                    }
                                }
                                else
                                {
                                    Debug.Log(pStream.m_pSocialAccount + " O : " + pStream.m_iUserSerial + "F : " + pStream.m_iFlag);
                                    Debug.Log("res_change_guest_social_s_u Fail");
                                    
                                    // On failure, the response flag is shown to the user as the
                                    // error code in an OK message box.
                                    this.m_pFW.PopMsgBox("연동 실패 code - " + pStream.m_iFlag, MsgBoxUI.eBtnType.OK,
                                        delegate()
                                        {
                                            MsgBoxUI.ins.SetVisible(false);
                                        }
                                    );
                                }
                            }
                            break;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Google clicks send flag 1 and Game Center clicks send flag 2. OnRecv passes these same
    /// values to SettingUI.ConvertAccount when they come back on success.
    /// </summary>
    public override void OnClick( GameObject over )
	{
        if (over == m_pGoogleBtn)
        {
            CheckAccountGoogle(1);
        }
        else if (over == m_pGameCenterBtn)
        {
            CheckAccountGameCenter(2);
        }
        else if (over == m_pCancelBtn)
        {
            SetVisible(false);
        }
	}

    protected override void OnVisible( bool Is )
	{
        if (Is == true)
        {
            UITransformAnimation pUIAni = gameObject.GetComponentInChildren<UITransformAnimation>();
            pUIAni.enabled = true;
            // This is re-evaluated on every show, so the layout follows the current guest state
            // rather than the state at Init. Either guest source, TitleSceneUI or Framework, is
            // enough to offer the Google button.
            if (TitleSceneUI.ins.GetIsGuest() == true || Framework.ins.m_GuestLogin == true)
            {
                m_pLoginComplete.SetActive(false);
                m_pGoogleBtn.SetActive(true);
            }
            else
            {
                m_pLoginComplete.SetActive(true);
                m_pLoginComplete.transform.GetChild(1).gameObject.SetActive(false);
                m_pGoogleBtn.SetActive(false);
            }
        }
    }
}
