using UnityEngine;
using AOT;



public class StadiumSceneUI : UI 
{
	public	StadiumSceneUI	()
	{
	}
	public override	void	ResetContents ()
	{
	}
	protected override void OnUpdate (float dt)
	{
	}
	/// <summary>
	/// Requests contest progress, with the wait overlay shown until its reply arrives. The
	/// stadium music is restarted only when a different track is playing, so re-entering does not
	/// restart it.
	/// </summary>
	public	override	void	UpdateContents ()
	{
		base.UpdateContents();
		WebNetExtend		pWebCore = m_pFW.GetWebNet();
		req_contest_step_u_s	pProtocol = req_contest_step_u_s.GetInstance();
		pProtocol.m_pAccount = Preference.GetAccountId();
		pProtocol.m_pPassword = Preference.GetAccountPw();
		pWebCore.Send_req_contest_step_u_s(pProtocol);
		UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

		// 아레나 씬 진입시 배경음악
		// 진입시에 배경음악 바뀌어 있으면, 바꾼다.
		Sound	pSound = m_pFW.GetSound();
		if (Sound.eBg.m_03_a != pSound.GetPlayingBg())
			pSound.Play(Sound.eBg.m_03_a, m_pFW.GetBgSoundDummy());
	}
	public override	void	OnClick (GameObject over)
	{
	}
	/// <summary>
	/// Starts a 1 s fade right away. After 0.5 s the world map is shown at the stadium location and
	/// this scene is hidden behind the fade.
	/// </summary>
	public	void	ChangeToWorldScene ()
	{
		DelaySequence	pSeq = m_pFW.GetDelaySequence();
		pSeq.Add(0, 0.5f, delegate {							// fade in
			FadeUI	pFadeUi = UiMgr.ins.Get(eUI.FadeUI) as FadeUI;
			pFadeUi.UpdateContents();
			pFadeUi.StartFade(1.0f, null);
			pFadeUi.SetVisible(true);
		}, null, delegate {
			SetVisible(false);
			WorldMapSceneUI	pBattleSceneUi = UiMgr.ins.Get(eUI.WorldMapSceneUI) as WorldMapSceneUI;
			pBattleSceneUi.SetLocation(WorldMapSceneUI.eLocation.STADIUM);
			pBattleSceneUi.UpdateContents();
			pBattleSceneUi.SetVisible(true);
		});
	}
	public override	void	OnRecv (byte bGroup, byte bMsg, protocol pRes)
	{
		if (1 != bGroup)
			return ;
		switch (bMsg)
		{
			case prot.ru.game.PROT_RES_CONTEST_STEP:
			{
				UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
				break;
			}
		}
	}

	/// <summary>
	/// Hiding the stadium also closes every contest popup that may have been opened over it.
	/// </summary>
	protected override void OnVisible (bool Is)
	{
		if (true == Is)
		{
		}
		else
		{
			UiMgr.ins.SetVisible(eUI.ContestNoticeUI, false);
			UiMgr.ins.SetVisible(eUI.Contest1JoinUI, false);
			UiMgr.ins.SetVisible(eUI.Contest1ProgressUI, false);
			UiMgr.ins.SetVisible(eUI.Contest1FailUI, false);
			UiMgr.ins.SetVisible(eUI.Contest1JoinUI, false);
			UiMgr.ins.SetVisible(eUI.Contest2ResultUI, false);
		}
	}
};
