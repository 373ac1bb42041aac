/*
 * The intro screen of the run mini-game. UpdateContents sends the current run tutorial step to the
 * server while it is step 0, and a successful reply in OnRecv makes CheckTuto open the help popup.
 * Start fades out, deactivates the world and opens the leaderboard for the baby's sex. Close or
 * back sends an end playtime log, reactivates the world and fades back to the UI stored by
 * FromWhat.
 */
using System.Runtime.Serialization.Formatters;

using UnityEngine;

public class MiniGameIntroSceneUI : UI 
{
	GameObject		m_pStartBtn;
	GameObject		m_pHelpBtn;
	GameObject		m_pCloseBtn;

	/// <summary>
	/// Set only by FromWhat; if that was never called, close and back return to the enum's default
	/// value.
	/// </summary>
	eUI				m_eFrom;
	bool			m_IsBackKeyLock;

	public MiniGameIntroSceneUI():base()
	{
	}
	public override void Init() 
	{
		base.Init();
		m_pStartBtn   = Find.FindChildObject(gameObject, "StartBtn");
		m_pHelpBtn    = Find.FindChildObject(gameObject, "HelpBtn");
		m_pCloseBtn    = Find.FindChildObject(gameObject, "CloseBtn");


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
		
		User pMy = m_pFW.GetMy();
		if(pMy.GetRunTutoStep() == define.eTutoStep.TUTO_STEP_0)
		{ 
			WebNetExtend pWebNet = m_pFW.GetWebNet();
			req_rungame_tuto_u_s kReq = req_rungame_tuto_u_s.GetInstance();
			kReq.m_pAccount    = Preference.GetAccountId();
			kReq.m_pPassword   = Preference.GetAccountPw();
			// Inside this branch the value sent is always step 0.
			kReq.m_iTuto       = (int) pMy.GetRunTutoStep();
			pWebNet.Send_req_rungame_tuto_u_s(kReq);
		}
	}
	
	public override void OnClick(GameObject over)
	{
		if(m_pStartBtn == over)
		{	
			DelaySequence pDelaySeq = m_pFW.GetDelaySequence();
		
			//페이드 아웃	
			pDelaySeq.Add(0, 0.5f, delegate() {
			FadeUI pUI = UiMgr.ins.Get(eUI.FadeUI) as FadeUI;
				pUI.StartFade(1.0f);			
				pUI.UpdateContents();	
				pUI.SetVisible(true);
			}, null, delegate() {
				SetVisible(false);
				RunGameLeaderBoardUI pUI = UiMgr.ins.Get(eUI.RunGameLeaderBoardUI) as RunGameLeaderBoardUI;	
				User pMy = m_pFW.GetMy();
				pUI.SetGender(pMy.GetBabyProfile().m_eSex);
				pUI.UpdateContents();
				pUI.ResetContents();
				pUI.SetVisible(true );				
				// The world stays inactive while the leaderboard shows; the close and back paths
				// turn it back on.
				m_pFW.GetWorld().SetActive(false);
			});						
		}
		else if(m_pHelpBtn == over)
		{
			MiniGameHelpBoxUI pUI = UiMgr.ins.Get(eUI.MiniGameHelpBoxUI) as MiniGameHelpBoxUI;
			pUI.UpdateContents();
			// Opens the help popup directly, whatever the tutorial step.
			pUI.ResetContents();
			pUI.SetVisible(true);
		}
		else if(m_pCloseBtn == over)
		{  
			WebNetExtend pWebNet       = Framework.ins.GetWebNet();
			req_game_playtime_log_u_s kReq         = req_game_playtime_log_u_s.GetInstance();
			kReq.m_pAccount            = Preference.GetAccountId();
			kReq.m_pPassword           = Preference.GetAccountPw();
			kReq.m_iFlag               = 2; //end로 보낸다.
			kReq.m_iOffset             = req_game_playtime_log_u_s.GetInstance().m_iOffset;
			pWebNet.Send_req_game_playtime_log_u_s(kReq);
			
			// The world is reactivated at once, before the fade runs.
			m_pFW.GetWorld().SetActive(true);
			DelaySequence pDelaySeq = m_pFW.GetDelaySequence();
		
			//페이드 아웃	
			pDelaySeq.Add(0, 0.5f, delegate() {
				FadeUI pFadeUI = UiMgr.ins.Get(eUI.FadeUI) as FadeUI;
				pFadeUI.StartFade(1.0f);			
				pFadeUI.UpdateContents();	
				pFadeUI.SetVisible(true);
			}, null, delegate() {
				SetVisible(false);
				UI pUI = UiMgr.ins.Get(m_eFrom);
				pUI.UpdateContents();
				pUI.SetVisible(true );
			});						
		}
	}
		
	public void FromWhat(eUI eFrom)
	{
		m_eFrom = eFrom;
	}
	
	protected override void OnVisible(bool Is)
	{
		if(Is)
		{
		}
	}		
	
	/// <summary>
	/// Shows the help popup only while the step is still 0; closing that popup moves the step to 1,
	/// so it opens automatically just once.
	/// </summary>
	void CheckTuto()
	{
		User pMy = m_pFW.GetMy();
		if(pMy.GetRunTutoStep() == define.eTutoStep.TUTO_STEP_0)
		{
			MiniGameHelpBoxUI pUI = UiMgr.ins.Get(eUI.MiniGameHelpBoxUI) as MiniGameHelpBoxUI;
			pUI.UpdateContents();
			pUI.ResetContents();
			pUI.SetVisible(true);
		}
	}
	/*!
	\brief 서버에서 보내온 패킷 처리
	\param bGroup 구분1
	\param byType 구분2
	\param pkPacket 수신 데이터
	*/
	public override void OnRecv(byte bGroup,byte bMsg,protocol pRes)
	{
		// Only game group packets are handled here.
		if (bGroup != (byte)define.eGroup.GAME) return;

		// Only the run tutorial reply is handled, and only a result of 0 opens the help; other
		// results and messages are ignored.
		switch (bMsg)
		{
			case prot.ru.tuto.PROT_RES_RUN_TUTO:
			{/*!< 런게임의 부가설명 팝업 */
				res_rungame_tuto_s_u kRes	 = pRes as res_rungame_tuto_s_u;
				if(kRes.m_eRes==0)
				{
					CheckTuto();
				}
			}
			break;
			default: break;
		}
	}
	/// <summary>
	/// Repeats the close-button path, so changes must be made in both.
	/// </summary>
	public void ForceClickBackBtn()
	{
		WebNetExtend pWebNet       = Framework.ins.GetWebNet();
		req_game_playtime_log_u_s kReq         = req_game_playtime_log_u_s.GetInstance();
		kReq.m_pAccount            = Preference.GetAccountId();
		kReq.m_pPassword           = Preference.GetAccountPw();
		kReq.m_iFlag               = 2; //end로 보낸다.
		kReq.m_iOffset             = req_game_playtime_log_u_s.GetInstance().m_iOffset;
		pWebNet.Send_req_game_playtime_log_u_s(kReq);
		
		m_pFW.GetWorld().SetActive(true);
		DelaySequence pDelaySeq = m_pFW.GetDelaySequence();
		
		//페이드 아웃	
		pDelaySeq.Add(0, 0.5f, delegate() {
			FadeUI pFadeUI = UiMgr.ins.Get(eUI.FadeUI) as FadeUI;
			pFadeUI.StartFade(1.0f);			
			pFadeUI.UpdateContents();	
			pFadeUI.SetVisible(true);
		}, null, delegate() {
			SetVisible(false);
			UI pUI = UiMgr.ins.Get(m_eFrom);
			pUI.UpdateContents();
			pUI.SetVisible(true );
		});						
	}
	
	public void LockBackKey()
	{
		m_IsBackKeyLock = true;
	}
	public void UnlockBackKey()
	{
		m_IsBackKeyLock = false;
	}
	public bool IsLockBackKey()
	{
		return m_IsBackKeyLock;
	}
}
