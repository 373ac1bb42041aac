/*
 * Consent screen with two toggles that must both be on before its confirm button enables. Turning
 * on the left toggle flashes a notice carrying today's date for three seconds. Confirming waits
 * one second behind the network wait screen and saves the agreement date to PlayerPrefs. It then
 * hides itself and resets, refreshes and shows the title screen.
 */
using System;
using UnityEngine;

public class AgreeSceneUI : UI
{

    private GameObject m_pLeftToggleBtn;
    private GameObject m_pRightToggleBtn;
    private UIButton   mConfirmBtn;

    private GameObject mPushAgreeObj;

    public override void Init()
    {
        base.Init();        

        m_pLeftToggleBtn = Find.FindChildObject(gameObject, "LeftToggleBtn");
        m_pRightToggleBtn = Find.FindChildObject(gameObject, "RightToggleBtn");
        mConfirmBtn = Find.FindChildComponentButton(gameObject,"ConfirmButton");
        mConfirmBtn.isEnabled = false;

        mPushAgreeObj = Find.FindChildObject(gameObject, "PushAgree");
        mPushAgreeObj.SetActive(false);

        //<!--
        //[마이 리틀 베이비] 2015-4-10 광고성 Push 수신에 동의하였습니다.
        //--!>

        DateTime pTime = DateTime.Now;
        // Month and day are padded to two digits with "D2", so 4 becomes "04".
        string  msg = string.Format("[마이 리틀 베이비] {0}-{1}-{2} 광고성 Push 수신에\n 동의하였습니다.", pTime.Year, pTime.Month.ToString("D2"), pTime.Day.ToString("D2"));
        
        Find.FindChildObject(gameObject, "PushAgreeLabel").GetComponent<UILabel>().text = msg;


        // Sets the button from the toggles' starting values, so it is enabled at once if both
        // start on.
        RefreshConfirmButton();
        
    }

    void HidePushAgreeObj()
    {
        mPushAgreeObj.SetActive(false);
    }

    public override void UpdateContents()
    {
        base.UpdateContents();
    }

    void RefreshConfirmButton()
    {
        bool bLeft = m_pLeftToggleBtn.GetComponent<UIToggle>().value;
        bool bRight = m_pRightToggleBtn.GetComponent<UIToggle>().value;

        mConfirmBtn.isEnabled = (bLeft && bRight);
    }

    public override void OnClick(GameObject over)
    {
        if (over == m_pLeftToggleBtn || over == m_pRightToggleBtn)
        {
            if (over == m_pLeftToggleBtn && m_pLeftToggleBtn.GetComponent<UIToggle>().value)
            {
                mPushAgreeObj.SetActive(true);
                // Invoke looks the method up by its name string, so renaming HidePushAgreeObj
                // would leave the notice showing.
                Invoke("HidePushAgreeObj", 3.0f);
            }
            RefreshConfirmButton();
        }
        else if (over == mConfirmBtn.gameObject)
        {
            UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
            m_pFW.GetDelaySequence().Add(0, 1.0f, null, null, () => {
                // Stored as the device culture's short date string, so any code reading it back
                // must parse that same format.
                PlayerPrefs.SetString("LastAgreeDate", DateTime.Now.ToShortDateString());

                SetVisible(false);
             
                UiMgr.ins.SetVisible(eUI.NetWaitUI, false);

				// << 2015/8/26
				TitleSceneUI pTitleSceneUI = UiMgr.ins.Get(eUI.TitleSceneUI) as TitleSceneUI;
				pTitleSceneUI.ResetContents();
				pTitleSceneUI.UpdateContents();
				pTitleSceneUI.SetVisible(true);
				// 2015/8/26 >>
			});
        }
    }
}
