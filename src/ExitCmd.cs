/*
 * A tutorial command that ends the current step. Enter sends the next step to the server, shows
 * the wait UI, records the step on the local user, and restarts the controller for that step when
 * its number is below 3.
 */
using UnityEngine;

public class ExitCmd : TutoSqCmd
{
    private int m_iNo;

    public ExitCmd(
			TutoCtrl gameObject,
			TutoFlowTable.Tag pTag,
			OnLeaveCallback pCallback )
        : base(gameObject, pTag, pCallback)
	{
        TutoFlowTable.ExitTag pExitCmd = pTag as TutoFlowTable.ExitTag;
        m_iNo = pExitCmd.no;
    }

    public override void Enter()
	{
        TutoCtrl pChr = this.GetCtrl();
        Framework pFW = pChr.GetFramework();
        WebNetExtend pNet = pFW.GetWebNet();

        // The next step is the exit tag's no plus one. For example, no 1 gives step 2, which is
        // below 3, so pChr.Init loads it below; no 2 gives step 3, which is only sent and
        // recorded.
        define.eTutoStep eStep = (define.eTutoStep)(m_iNo + 1);

        // 튜토리얼 스텝을 변경, 서버에 알림.
        req_tuto_finish_u_s stream = req_tuto_finish_u_s.GetInstance();
        stream.m_pAccount = Preference.GetAccountId();
        stream.m_pPassword = Preference.GetAccountPw();
        stream.m_bNextTutoStep = (byte)eStep;
        pNet.Send_req_tuto_finish_u_s(stream);

        UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

        User pMy = pFW.GetMy();
        pMy.SetTutoStep(eStep);

        if ((int)eStep < 3)
        {
            pChr.Init(eStep);
        }

        SetFinish(true);
	}

	public override void Leave()
	{
        base.Leave();
    }

	public override void Update(float dt)
	{
	}
}
