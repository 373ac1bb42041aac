/*
 * Runs a frame-by-frame loading sequence for the run mini game and shows its progress. After
 * StartLoad, OnUpdate does the work for the current step on the stage UI chosen by m_edit, then
 * adds one to m_iStep each frame. Some steps jump ahead, so the gauge moves in bigger bites. When
 * the step reaches MAX_STEP, the leaderboard is hidden, the stage is refreshed and shown, and this
 * screen hides itself.
 */
using UnityEngine;
using System;

public class MiniGameLoadingUI : UI
{
	const int MAX_STEP = 100;
	/// <summary>
	/// OnUpdate advances m_iStep only while this is true; StartLoad sets it and ResetContents
	/// clears it.
	/// </summary>
	private bool m_IsStart = false;
	private int m_iStep = 0;
	/// <summary>
	/// Index passed to DogChoice at step 1, and in play mode to GetDogProfile as well; set it
	/// through SetLoadIndex before loading reaches that step.
	/// </summary>
	private int m_iLoadAtlasIndex = 0;

	private UILabel m_pRate;
	private UISprite m_pGauge;

	public enum eEditMode
	{
		PLAY_MODE,
		EDIT_MODE,

		NUM_OF_EDITMODE
	};

	public eEditMode m_edit;

	public override void Init ()
	{ 
		base.Init();
		m_pRate = Find.FindChildComponentLabel(gameObject, "Rate");
		m_pGauge = Find.FindChildComponentSprite(gameObject, "Gauge");
	}

	public override void ResetContents ()
	{
		m_IsStart = false;
		m_pGauge.fillAmount = 0;
		m_pRate.text = "0%";
	}

	protected override void OnUpdate (float dt)
	{
		if(m_edit == eEditMode.PLAY_MODE) {
			RunGameStageUI uiStage = UiMgr.ins.Get(eUI.RunGameStageUI) as RunGameStageUI;
			// Each case runs on the frame after the increment reaches it. For example, case 3 sets
			// 13, the increment makes 14, and case 14 runs on the next frame. The chain is 1, 2,
			// 3, 14, 20, 25, 36, then 96 to 100 at one step per frame.
			switch(m_iStep) {
			case 1:
				uiStage.DogChoice(m_iLoadAtlasIndex);
				uiStage.GetDogProfile(m_iLoadAtlasIndex);
				break;
			case 2:
				uiStage.MotionLoad();
				break;
			case 3:
				uiStage.ObjectLoad();
				m_iStep = 13;
				break;
			case 14:
				if(!uiStage.isDataLoad) {
					uiStage.ReadXmlData();
				}
				m_iStep = 19;
				break;
			case 20:
				{
					WebNetExtend webNet = m_pFW.GetWebNet();
					req_rungame_event_date_u_s reqProtocol = req_rungame_event_date_u_s.GetInstance();
					webNet.Send_req_rungame_event_date_u_s(reqProtocol);
				}
				m_iStep = 24;
				break;
			case 25:
				uiStage.InitObject();
				m_iStep = 35;
				break;
			case 36:
				// Stamps the current local time as "yyyy-MM-dd HH:mm:ss" on the instance
				// GetInstance returns; this step sends nothing.
				DateTime tCurTime = DateTime.Now;
				req_rungame_data_u_s reqProtocolU = req_rungame_data_u_s.GetInstance();
				reqProtocolU.m_logStartTime = tCurTime.ToString("yyyy-MM-dd HH:mm:ss");
				m_iStep = 95;
				break;
			}
			// The check comes before the increment, so the frame that finds 100 hands over to the
			// stage and returns without touching the gauge again.
			if(m_iStep >= MAX_STEP) {
				m_iStep = MAX_STEP;
				RunGameLeaderBoardUI ui2 = UiMgr.ins.Get (eUI.RunGameLeaderBoardUI) as RunGameLeaderBoardUI;
				ui2.SetVisible (false);
				uiStage.UpdateContents ();
				uiStage.SetVisible (true);
				SetVisible (false);
				return;
			}
		}
		else if (m_edit == eEditMode.EDIT_MODE) {
			RunGameStageEditUI uiStage = UiMgr.ins.Get (eUI.RunGameStageEditUI) as RunGameStageEditUI;
			// Runs the same sequence as play mode against the edit stage UI, except that step 1
			// skips the dog profile.
			switch (m_iStep) {
			case 1:
				uiStage.DogChoice(m_iLoadAtlasIndex);
				break;
			case 2:
				uiStage.MotionLoad();
				break;
			case 3:
				uiStage.ObjectLoad();
				m_iStep = 13;
				break;
			case 14:
				if(!uiStage.isDataLoad) {
					uiStage.ReadXmlData();
				}
				m_iStep = 19;
				break;
			case 20:
			{
				WebNetExtend webNet = m_pFW.GetWebNet();
				req_rungame_event_date_u_s reqProtocol = req_rungame_event_date_u_s.GetInstance();
				webNet.Send_req_rungame_event_date_u_s(reqProtocol);
			}
				m_iStep = 24;
				break;
			case 25:
				uiStage.InitObject ();
				m_iStep = 35;
				break;
			case 36:
				DateTime tCurTime = DateTime.Now;
				req_rungame_data_u_s reqProtocolU = req_rungame_data_u_s.GetInstance();
				reqProtocolU.m_logStartTime = tCurTime.ToString("yyyy-MM-dd HH:mm:ss");
				m_iStep = 95;
				break;
			}
			if(m_iStep >= MAX_STEP) {
				m_iStep = MAX_STEP;
				RunGameLeaderBoardUI ui2 = UiMgr.ins.Get (eUI.RunGameLeaderBoardUI) as RunGameLeaderBoardUI;
				ui2.SetVisible (false);
				uiStage.UpdateContents ();
				uiStage.SetVisible (true);
				SetVisible (false);
				return;
			}
		}

		if(true == m_IsStart) {
			m_iStep++;
		}

		// Progress is the step over MAX_STEP; for example, step 36 gives 0.36, shown as "36%" with
		// the gauge filled to 0.36.
		float fRate = (float)m_iStep / (float)MAX_STEP;

		int nRatePercent = (int)(100.0f * fRate); 
		m_pRate.text = nRatePercent .ToString() + "%";
		m_pGauge.fillAmount = fRate;
	}

	public override void UpdateContents ()
	{
		base.UpdateContents();
	}

	public void StartLoad() 
	{
		m_IsStart = true;
		// Restarting at 0 means the first frame only increments, so step 1's work runs on the
		// second frame.
		m_iStep = 0;
	}

	public void SetLoadIndex(int index)
	{
		m_iLoadAtlasIndex = index;
	}
}
