/*
 * Settings dialog for the baby's sex, background and effect sound, links to other panels, and
 * guest account conversion. UpdateContents copies the profile's sex and the Preference sound flags
 * into the toggles. OnClick writes sound choices straight to Preference and, for the sex buttons,
 * sends a change request to the server. Replies come back through OnRecv: the DEV-group sex-change
 * reply reloads the baby, and the GAME-group guest-to-social reply, requested by ConvertAccount,
 * ends in ContinueNewAccount. The static ins points to the last instance whose Init ran.
 */
using UnityEngine;


public class SettingUI : UI
{
    private GameObject m_pCloseBtn;
    private GameObject m_pMaleBtn;
    private GameObject m_pFemaleBtn;
    private GameObject m_pBgSoundBtn;
    private GameObject m_pEffectSoundBtn;
    private GameObject m_pAboutBtn;
    private GameObject m_pCreditBtn;
    private GameObject m_pHelpBtn;
    private GameObject m_pAlarmSettingBtn;
    private GameObject m_pQABtn;
    private GameObject m_pGuestBtn;

    private bool m_IsReq = false;

    public static SettingUI ins;

    public override void Init()
    {
        base.Init();
        ins = this;
        m_pCloseBtn = Find.FindChildObject(gameObject, "CloseBtn");
        m_pMaleBtn = Find.FindChildObject(gameObject, "MaleBtn");
        m_pFemaleBtn = Find.FindChildObject(gameObject, "FemaleBtn");
        m_pBgSoundBtn = Find.FindChildObject(gameObject, "BgSoundBtn");
        m_pEffectSoundBtn = Find.FindChildObject(gameObject, "EffectSoundBtn");
        m_pAboutBtn = Find.FindChildObject(gameObject, "AboutBtn");
        m_pCreditBtn = Find.FindChildObject(gameObject, "CreditBtn");
        m_pHelpBtn = Find.FindChildObject(gameObject, "HelpBtn");
        m_pAlarmSettingBtn = Find.FindChildObject(gameObject, "AlarmSettingBtn");
        m_pQABtn = Find.FindChildObject(gameObject, "QABtn");
        m_pGuestBtn = Find.FindChildObject(gameObject, "GuestBtn");
    }


    public override void ResetContents()
    {
    }

    protected override void OnUpdate(float dt)
    {
    }

    public override void UpdateContents()
    {
        base.UpdateContents();

        User pClient = m_pFW.GetMy();
        BabyProfile pBabyProfile = pClient.GetBabyProfile();
        // Any sex other than MALE selects the female toggle. The male and female toggles are
        // always set to opposite states.
        if (define.eSex.MALE == pBabyProfile.m_eSex)
        {
            UIToggle pToggle = m_pMaleBtn.GetComponent<UIToggle>();
            pToggle.value = true;
            pToggle.activeSprite.alpha = 1.0f;

            pToggle = m_pFemaleBtn.GetComponent<UIToggle>();
            pToggle.value = false;
            pToggle.activeSprite.alpha = 0.0f;
        }
        else
        {
            UIToggle pToggle = m_pMaleBtn.GetComponent<UIToggle>();
            pToggle.value = false;
            pToggle.activeSprite.alpha = 0.0f;

            pToggle = m_pFemaleBtn.GetComponent<UIToggle>();
            pToggle.value = true;
            pToggle.activeSprite.alpha = 1.0f;
        }



        // Sound toggles use instantTween, so opening the dialog shows the saved state without
        // tweening.
        bool Is = Preference.IsEnableBgSound();
        if (Is)
        {
            UIToggle pToggle = m_pBgSoundBtn.GetComponent<UIToggle>();
            pToggle.instantTween = true;
            pToggle.value = true;
        }
        else
        {
            UIToggle pToggle = m_pBgSoundBtn.GetComponent<UIToggle>();
            pToggle.instantTween = true;
            pToggle.value = false;
        }

        Is = Preference.IsEnableEffectSound();
        if (Is)
        {
            UIToggle pToggle = m_pEffectSoundBtn.GetComponent<UIToggle>();
            pToggle.instantTween = true;
            pToggle.value = true;
        }
        else
        {
            UIToggle pToggle = m_pEffectSoundBtn.GetComponent<UIToggle>();
            pToggle.instantTween = true;
            pToggle.value = false;
        }
    }

    public override void OnClick(GameObject over)
    {
        if (over == m_pCloseBtn)
        {
            SetVisible(false);
        }
        else if (over == m_pBgSoundBtn)
        {
            // Reads the toggle's value at click time and treats it as the new setting. On stores
            // the flag and plays background track m_01_f on the framework's bg sound object; off
            // stores the flag and stops background sound.
            UIToggle pToggle = m_pBgSoundBtn.GetComponent<UIToggle>();
            bool Is = pToggle.value;
            if (Is)
            {
                Preference.SetEnableBgSound(true);

                Sound pSound = m_pFW.GetSound();
                pSound.Play(Sound.eBg.m_01_f, m_pFW.GetBgSoundDummy());
            }
            else
            {
                Preference.SetEnableBgSound(false);

                Sound pSound = m_pFW.GetSound();
                pSound.StopBg();
            }
        }
        else if (over == m_pEffectSoundBtn)
        {
            UIToggle pToggle = m_pEffectSoundBtn.GetComponent<UIToggle>();
            bool Is = pToggle.value;
            if (Is)
            {
                Preference.SetEnableEffectSound(true);

                // Effect sound is switched through NGUI's global sound volume, either 1 or 0.
                NGUITools.soundVolume = 1.0f;
            }
            else
            {
                Preference.SetEnableEffectSound(false);

                NGUITools.soundVolume = 0.0f;
            }
        }
        else if (over == m_pAboutBtn)
        {
            UI pUI = UiMgr.ins.Get(eUI.AboutUI);
            pUI.ResetContents();
            pUI.UpdateContents();
            pUI.SetVisible(true);
        }
        else if (over == m_pCreditBtn)
        {
            UI pUI = UiMgr.ins.Get(eUI.CreditUI);
            pUI.ResetContents();
            pUI.UpdateContents();
            pUI.SetVisible(true);
        }
        else if (over == m_pHelpBtn)
        {
            // Help and QA both open an external page through Application.OpenURL.
            Application.OpenURL("https://ref.ad-brix.com/v1/referrallink?ak=APP_KEY&ck=HELP_CAMPAIGN_KEY");
        }
        else if (over == m_pAlarmSettingBtn)
        {
            UI pUI = UiMgr.ins.Get(eUI.NotiSettingUI);
            pUI.UpdateContents();
            pUI.SetVisible(true);
        }
        else if (over == m_pQABtn)
        {
            Application.OpenURL("https://ref.ad-brix.com/v1/referrallink?ak=APP_KEY&ck=QA_CAMPAIGN_KEY");
        }
        else if (over == m_pGuestBtn)
        {
            UiMgr.ins.SetVisible(eUI.AccountMessegeUI, true);
        }
        else if (over == m_pMaleBtn)
        {
            // No request is sent when the sex already matches. Otherwise the request carries the
            // stored account id and password and the new sex as int, and NetWaitUI stays up until
            // OnRecv gets res_change_sex_s_u.
            BabyProfile pBaby = m_pFW.GetMy().GetBabyProfile();
            if (define.eSex.MALE == pBaby.m_eSex)
                return;

            WebNetExtend pNet = m_pFW.GetWebNet();
            req_change_sex_u_s pReq = req_change_sex_u_s.GetInstance();
            pReq.m_pAccount = Preference.GetAccountId();
            pReq.m_pPassword = Preference.GetAccountPw();
            pReq.m_iSex = (int)define.eSex.MALE;
            pNet.Send_req_change_sex_u_s(pReq);
            UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
        }
        else if (over == m_pFemaleBtn)
        {
            BabyProfile pBaby = m_pFW.GetMy().GetBabyProfile();
            if (define.eSex.FEMALE == pBaby.m_eSex)
                return;

            WebNetExtend pNet = m_pFW.GetWebNet();
            req_change_sex_u_s pReq = req_change_sex_u_s.GetInstance();
            pReq.m_pAccount = Preference.GetAccountId();
            pReq.m_pPassword = Preference.GetAccountPw();
            pReq.m_iSex = (int)define.eSex.FEMALE;
            pNet.Send_req_change_sex_u_s(pReq);
            UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
        }
    }

    public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
    {
        if ((byte)define.eGroup.GAME == bGroup)
        {
            // Any other GAME message is ignored. For this reply, the wait UI is hidden whether the
            // result succeeded or not.
            if (res_change_guest_social_s_u.msg != bMsg)
                return;

            WebNetExtend pNet = m_pFW.GetWebNet();
            UiMgr.ins.SetVisible(eUI.NetWaitUI, false);

            res_change_guest_social_s_u pPacket = pRes as res_change_guest_social_s_u;
            if (pPacket.m_eRes == define.eResult.SUCCESS)
            {
                Debug.Log("res_change_guest_social_s_u Success");

                // Flags 1 and 2 need no action here; flags 3 and 4 both go to ContinueNewAccount.
                if (pPacket.m_iFlag == (int)CHANGE_ACCOUNT.BASE_ACCOUNT
                    || pPacket.m_iFlag == (int)CHANGE_ACCOUNT.GUEST_ACCOUNT)
                {
                }
                else if (pPacket.m_iFlag == (int)CHANGE_ACCOUNT.SOCIAL_ACCOUNT_NEW)
                {
                    Debug.Log("기존계정으로");

                    ContinueNewAccount(pPacket);
                }
                else if (pPacket.m_iFlag == (int)CHANGE_ACCOUNT.SOCIAL_ACCOUNT_EXIST)
                {
                    Debug.Log("새로운 계정으로 성공");

                    ContinueNewAccount(pPacket);
                }
            }
            else
            {
                // Failure logs the social account, user serial and flag.
                Debug.Log(pPacket.m_pSocialAccount + " O : " + pPacket.m_iUserSerial +"F : "+ pPacket.m_iFlag);
                Debug.Log("res_change_guest_social_s_u Fail");
            }
        }
        else if (bGroup == (byte)define.eGroup.DEV)
        {
            if (bMsg == res_change_sex_s_u.msg)
            {
                // Refreshes from the local baby profile; no field of pRes is read.
                UiMgr.ins.SetVisible(eUI.NetWaitUI, false);

                User pMy = m_pFW.GetMy();
                BabyProfile pBaby = pMy.GetBabyProfile();
                // A costume the current sex cannot wear is unequipped by setting -1. The dialog
                // then refreshes, the baby model reloads with sex, level and costume, and the
                // living room UI updates.
                if (m_pFW.IsEnableEquipItemFromSex(pBaby.m_eSex, pBaby.m_iEquipCostume))
                {
                    // do nothing
                }
                else
                {
                    pBaby.m_iEquipCostume = -1;
                }

                UpdateContents();

                int iLv = pMy.GetLv();
                m_pFW.LoadBaby(pBaby.m_eSex, iLv, pBaby.m_iEquipCostume);

                UI pUI = UiMgr.ins.Get(eUI.LivingRoomSceneUI);
                pUI.UpdateContents();
            }
        }
    }

    protected override void OnVisible(bool Is)
    {
        if (Is)
        {
            UITransformAnimation pAnim = gameObject.GetComponentInChildren<UITransformAnimation>();
            pAnim.enabled = true;
        }
    }

    public void ContinueNewAccount(res_change_guest_social_s_u p)
    {
        // Writes "Login,1" through FileIOMgr, then shows an OK-only box whose OK hides the box and
        // loads the "Main" scene.
        FileIOMgr.ins.WriteData("Login,1");
        UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
        Text pTextTB = m_pFW.GetText();


        MsgBoxUI.Callback_OnClick callbackOkBtn = delegate ()
        {
            MsgBoxUI.ins.SetVisible(false);
            UnityEngine.SceneManagement.SceneManager.LoadScene("Main");
        };

        m_pFW.PopMsgBox(pTextTB.m_Text.GUEST_LOGIN_COMPLETE, MsgBoxUI.eBtnType.OK, callbackOkBtn, null);
    }

    

    /// <summary>
    /// Builds req_change_guest_social_u_s from the guest id and password in Preference, the
    /// PlayCenter id as the social account, a password derived from that id by
    /// Func.GetScretPasswordFrom, the user serial cast to int, and tFlag, a CHANGE_ACCOUNT value.
    /// NetWaitUI stays up until OnRecv handles the reply, and AccountMessegeUI is hidden.
    /// </summary>
    public void ConvertAccount(int tFlag)
    {
        WebNetExtend pNet = m_pFW.GetWebNet();
        UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

       
        string temp = m_pFW.GetPlayCenter().GetId();
        req_change_guest_social_u_s pReq = req_change_guest_social_u_s.GetInstance();
        pReq.m_pGuestAccount = Preference.GetAccountId();
        pReq.m_pGuestPass = Preference.GetAccountPw();
        pReq.m_pSocialAccount = m_pFW.GetPlayCenter().GetId();
        pReq.m_pSocialPass = Func.GetScretPasswordFrom(pReq.m_pSocialAccount);
        User pMy = m_pFW.GetMy();
        pReq.m_iUserSerial = (int)(pMy.GetUserSerial());
        Debug.Log("유저 시리얼 " + pReq.m_iUserSerial);
        pReq.m_iFlag = tFlag;
        pNet.Send_req_change_guest_social_u_s(pReq);
        UiMgr.ins.SetVisible(eUI.AccountMessegeUI, false);
    }

    // The flags of change_guest_social, in the order the requests use them: 1 Google and 2 Game
    // Center (AccountMessegeUI), 3 the existing account and 4 the new one (AccountSelectUI).
    enum CHANGE_ACCOUNT { BASE_ACCOUNT = 1, GUEST_ACCOUNT, SOCIAL_ACCOUNT_NEW, SOCIAL_ACCOUNT_EXIST }
}
