/*
 * Drives the leaderboard screen of a running minigame: a ranked list, the player's own rank,
 * reward pages, a five-heart life gauge and a vehicle picker that starts the game. Button clicks
 * in OnClick switch boards and tabs and send rank, life or tutorial requests. The replies come
 * back through OnRecv, where Refresh fills reusable row objects from the saved rank list. OnUpdate
 * runs every frame: it ticks the countdown labels and the heart refill timer, and asks for the
 * next page of ranks when the list is scrolled to its end. The selected tab is shared state that
 * picks which board shows, and its numeric value is sent to the server as the request type.
 */
using UnityEngine;
using System.Collections.Generic;
using static define;
using System;

/// <summary>
/// Screen controller built on the framework's UI base; Init must run before any other member,
/// because every cached child object is looked up there.
/// </summary>
public class RunGameLeaderBoardUI : UI
{
	// For Back-key Event.
	private bool	m_IsBackKeyLock = false;

	// Data.
	private GameObject				m_pElemSrc = null;
	/// <summary>
	/// Table that lays out the rank rows; rows are cloned from m_pElemSrc and parented under it.
	/// </summary>
	private UITable					m_pTable = null;
	private UIScrollBar				m_pScrollBar = null;
	private GameObject				m_pScrollView = null;
	private bool					m_IsRequesting = false;
	private List<Elem>				m_tElem = new List<Elem>();
	/// <summary>
	/// Paging stops once the saved list holds this many entries, even if the server reports more.
	/// </summary>
	private const int				MAX_RANK = 20; 
	private Vector3					m_OriginalScrollViewLPos = Vector3.zero;
	private Vector2					m_fScrollViewPanelOffset = Vector2.zero;
	/// <summary>
	/// Starts at END_OF_TAB so the first SetSelectedPage call never matches the current tab and
	/// always sends a request.
	/// </summary>
	private eTab					m_eSelectedTabIndex = eTab.END_OF_TAB;
	// 내 기록.
	private GameObject			m_pMyInfo = null;
	private UILabel				m_pMyNo = null;
	private UILabel				m_pMyScore = null;
	private UILabel				m_pMyName = null;
	private UILabel				m_pMyLevel = null;
	private GameObject			m_pMyData = null;
	private bool				m_bGetMy = false;
	private GameObject			m_pNodata1 = null;
	private GameObject			m_pNodata2 = null;
	private GameObject			m_pReNodata1 = null;
	private GameObject			m_pReNodata2 = null;
	private GameObject			m_pReRank1 = null;
	private GameObject			m_pReRank2 = null;
	private UILabel				m_pReRanklbl1 = null;
	private UILabel				m_pReRanklbl2 = null;

	// 해상도.
	private GameObject 					m_pLeader_Exp = null;
	private GameObject 					m_pScreenBtn = null;
	private GameObject					m_pRightLayer = null;
	private GameObject					m_pBoardLayer = null;
	private GameObject					m_pTopLayer = null;
	private GameObject					m_pCloseBtn = null;
	private GameObject					m_pRewardGuideBtn = null;
	private GameObject					m_pCurrentRankBtn = null;
	private GameObject					m_pPrevRankBtn = null;
	private GameObject					m_pLifeGauge = null;
	private UILabel						m_pLifeTime = null;
	private GameObject					m_pStartBtn = null;
	private GameObject					m_pCharacter = null;
	private GameObject					m_pHelpBtn = null;
	private GameObject					m_pRightBtn = null;
	private GameObject					m_pLeftBtn = null;
	private UILabel						m_pCoin = null;
	private GameObject					m_pBoardRank = null;
	private GameObject					m_pBoardLastRank = null;
	private GameObject					m_pBoardReward = null;
	private GameObject					m_pBoardWRank = null;
	private GameObject					m_pBoardLWRank = null;
	private GameObject					m_pBoardWReward = null;
	private GameObject					m_pBoardInfo = null;
	private GameObject					m_pRemark = null;
	private GameObject					m_pRefreshAlert = null;
	private GameObject					m_pRefreshLoading = null; // 리프레쉬 로딩
	private GameObject					m_pNoRank = null;

	private GameObject					mTmp=null;

	private GameObject					m_pTab1 = null;
	private GameObject					m_pTab2 = null;
	private GameObject					m_pTab3 = null;
	private GameObject					m_pTab4 = null;
	private GameObject					m_pTab5 = null;
	private GameObject					m_pTab6 = null;
	private GameObject					m_pQMark = null;
	private GameObject					m_pQSubMark = null;
	private GameObject					m_pRefreshBtn = null;

	private eSex						m_eUserGender = eSex.MALE;
	/// <summary>
	/// The numeric values are cast to a byte and sent as the request type in rank requests, so
	/// their order must match what the server expects. OTHERTAB marks the vehicle info board, and
	/// END_OF_TAB is a sentinel that no board uses.
	/// </summary>
	public enum	eTab		
	{
		CURRENT_DAY		=0,
		CURRENT_WEEK	=1,
		PREV_DAY		=2,
		PREV_WEEK		=3,
		REWARD_DAY		=4,
		REWARD_WEEK		=5,
		OTHERTAB		=6,
		END_OF_TAB		
	}
	
	public RunGameLeaderBoardUI() : base()
	{
	}

	#region UI Implementations
	/// <summary>
	/// Caches every child object and label by name, then hides the overlays that later code turns
	/// on as needed. A missing child name would leave a null field that fails the first time it is
	/// used.
	/// </summary>
	public override void		Init()
	{
		base.Init();
		// base.
		m_pTopLayer = Find.FindChildObject(gameObject, "Top_Layer");
		m_pRightLayer = Find.FindChildObject(gameObject, "Right_Layer");
		m_pBoardLayer = Find.FindChildObject(gameObject, "Board_Layer");
		m_pLeader_Exp = Find.FindChildObject(gameObject, "Leader_exp");
		m_pScreenBtn = Find.FindChildObject(m_pLeader_Exp, "ScreenBtn");

		//top
		m_pCloseBtn = Find.FindChildObject(m_pTopLayer, "CloseBtn");
		m_pRewardGuideBtn = Find.FindChildObject(m_pTopLayer, "RewardGuideBtn");
		m_pCurrentRankBtn = Find.FindChildObject(m_pTopLayer, "CurrentRankBtn");
		m_pPrevRankBtn = Find.FindChildObject(m_pTopLayer, "PrevRankBtn");
		m_pLifeGauge = Find.FindChildObject(m_pTopLayer, "lifegauge");
		m_pLifeTime = Find.FindChildComponentLabel(m_pTopLayer, "LifeTime");

		//board
		m_pBoardRank = Find.FindChildObject(m_pBoardLayer, "TodayRank");
		m_pBoardReward = Find.FindChildObject(m_pBoardLayer, "TodayReward");
		m_pReNodata1=Find.FindChildObject(m_pBoardReward, "NoDatalbl");
		m_pReRank1 = Find.FindChildObject(m_pBoardReward, "TodayRanklbl");
		m_pReRanklbl1 = Find.FindChildComponentLabel(m_pBoardReward, "TodayRanklbl");	
		m_pBoardInfo = Find.FindChildObject(m_pBoardLayer, "Info");
		m_pTimeText = Find.FindChildComponentLabel(m_pBoardRank, "time");
		m_pBoardLastRank = Find.FindChildObject(m_pBoardLayer, "LastRank");
		m_pRefreshAlert = Find.FindChildObject(m_pBoardLayer, "RefreshAlert");
		m_pRefreshLoading = Find.FindChildObject(m_pBoardLayer, "RefreshLoading");
		m_pNoRank = Find.FindChildObject(m_pBoardLayer, "NoRank");
		m_pTab1 = Find.FindChildObject(m_pBoardLayer, "Tab1Btn");
		m_pTab2 = Find.FindChildObject(m_pBoardLayer, "Tab2Btn");
		m_pTab3 = Find.FindChildObject(m_pBoardLayer, "Tab3Btn");
		m_pTab4 = Find.FindChildObject(m_pBoardLayer, "Tab4Btn");
		m_pTab5 = Find.FindChildObject(m_pBoardLayer, "Tab5Btn");
		m_pTab6 = Find.FindChildObject(m_pBoardLayer, "Tab6Btn");
		m_pBoardLWRank = Find.FindChildObject(m_pBoardLayer, "LastWeeklyRank");
		m_pBoardWRank = Find.FindChildObject(m_pBoardLayer, "WeeklyRank");
		m_pTimeWeekText = Find.FindChildComponentLabel(m_pBoardWRank, "time");
		m_pBoardWReward = Find.FindChildObject(m_pBoardLayer, "WeeklyReward");
		m_pReNodata2=Find.FindChildObject(m_pBoardWReward, "NoDatalbl");
		m_pReRank2 = Find.FindChildObject(m_pBoardWReward, "WRanklbl");
		m_pReRanklbl2 = Find.FindChildComponentLabel(m_pBoardWReward, "WRanklbl");	
		m_pQMark=Find.FindChildObject(m_pBoardWReward, "QBtn");	
		m_pQSubMark =Find.FindChildObject(m_pBoardWReward, "Qmarksub");	
		m_pRefreshBtn=Find.FindChildObject(m_pBoardLayer, "RefreshBtn");

		//right
		m_pStartBtn = Find.FindChildObject(m_pRightLayer, "StartBtn");
		m_pRightBtn = Find.FindChildObject(m_pRightLayer, "RightBtn");
		m_pLeftBtn = Find.FindChildObject(m_pRightLayer, "LeftBtn");
		m_pCharacter = Find.FindChildObject(m_pRightLayer, "Character");
		m_pCoin = Find.FindChildComponentLabel(m_pRightLayer, "coin");
		m_pHelpBtn = Find.FindChildObject(m_pRightLayer, "HelpBtn");
		m_pRemark = Find.FindChildObject(m_pRightLayer, "remark");

		// ScrollView.
		m_pScrollView = Find.FindChildObject( m_pBoardLayer, "ScrollView" );
		m_pScrollBar = Find.FindChildComponentScrollBar( m_pBoardLayer, "Scroll Bar" );
		// The starting position and clip offset are kept so RefreshOriginalScrollViewPos can snap
		// the list back to its top after a tab change or a first page.
		m_OriginalScrollViewLPos = m_pScrollView.transform.localPosition;
		m_fScrollViewPanelOffset = m_pScrollView.GetComponent<UIPanel>().clipOffset;

		m_pTable = Find.FindChildComponentTable(gameObject, "Table");
		// The row template stays inactive so it never shows as a row itself; CreateElem clones it.
		m_pElemSrc = Find.FindChildObject(m_pTable.gameObject, "Elem");
		m_pElemSrc.SetActive( false );
		m_eSelectedTabIndex = eTab.END_OF_TAB;

		// 나의 정보.
		m_pMyInfo = Find.FindChildObject(gameObject, "MyInfo");
		m_pNodata1=Find.FindChildObject(m_pMyInfo, "NoData1");
		m_pNodata2=Find.FindChildObject(m_pMyInfo, "NoData2");
		m_pMyData=Find.FindChildObject(m_pMyInfo, "MyData");
		m_pMyNo = Find.FindChildComponentLabel(m_pMyData, "No");	
		m_pMyName = Find.FindChildComponentLabel(m_pMyData, "Name");
		m_pMyLevel = Find.FindChildComponentLabel(m_pMyData, "Level");
		m_pMyScore = Find.FindChildComponentLabel(m_pMyData, "Score");
		m_pNodata1.SetActive(false);
		m_pNodata2.SetActive(false);
		m_pMyInfo.SetActive(false);
		m_pReNodata1.SetActive(false);
		m_pReNodata2.SetActive(false);
		m_pReRank1.SetActive(false);
		m_pReRank2.SetActive(false);
		m_pLeader_Exp.SetActive(false);

		// Clears the start guard so clicks are accepted as soon as the screen opens.
		m_bStart=false;
	}
	#region Attributes
	/// <summary>
	/// Current number of hearts, from 0 to m_iMAX_Life; the start button needs at least one.
	/// </summary>
	private int						m_iLife = 0;
	private const long				m_OneDaySec = 86400L;
	private const long				m_ReSetSec = 54000L;
	private const int				m_maxUpdateSec = 6000;
	/// <summary>
	/// Seconds gathered toward the next heart; HeartUpdateSec adds a heart at 600, and server life
	/// replies overwrite it.
	/// </summary>
	private float						m_fUpdateSec = 0;
	public const int				m_iMAX_Life = 5;
	public UILabel 					m_pTimeText = null;
	public UILabel 					m_pTimeWeekText = null;
	public string 					m_strTime;
	bool m_bStart;
	private int						m_iVehicle = 1;
	#endregion
	public override void		ResetContents()
	{
	}
	/// <summary>
	/// Per frame: updates the countdown for the current daily or weekly board, advances the heart
	/// timer, restarts the question-mark pulse, and pages in more ranks on demand.
	/// </summary>
	protected override void OnUpdate( float dt )
	{
		// Only the two live boards have a countdown label; the other tabs skip this step.
		if(m_eSelectedTabIndex==eTab.CURRENT_DAY)
			CheckTimeRemaining();
		else if(m_eSelectedTabIndex==eTab.CURRENT_WEEK)
			CheckTimeRemainingWeek();
		HeartUpdateSec();
		// Once the scale tween finishes and disables itself, it is rewound and replayed, so the
		// mark keeps pulsing while it is visible.
		if(m_pQMark.activeSelf)
		{
			TweenScale tweenScale1=m_pQMark.GetComponent<TweenScale>();
			if(tweenScale1.enabled==false)
			{
				tweenScale1.ResetToBeginning();
				tweenScale1.PlayForward();
				tweenScale1.enabled=true;
			}
		}
		// 스크롤.
		if( IsVisible() == true )
		{
			// The alpha is set again every frame to keep the scroll bar almost invisible while its
			// value is still read below.
			m_pScrollBar.alpha = 0.001f;
			
			// A value of 1 means the list has been scrolled to its end, which triggers the next
			// page.
			if( m_pScrollBar.value >= 1.0f )
			{
                RunGameRankList tList=(RunGameRankList)m_pFW.GetSave( eSave.RUNNER_RANK_LIST );
				// More pages are asked for only while the server reports more entries and fewer
				// than MAX_RANK are held. m_IsRequesting stops duplicate requests until Refresh or
				// SetSelectedPage clears it.
				if( tList.IsExistNextRankListFromServer()==true && tList.GetCount() < MAX_RANK )
				{
					if( m_IsRequesting == true )
					{
						// 요청중.
					}
					else
					{
						m_IsRequesting = true;

						WebNetExtend pNet=m_pFW.GetWebNet();
                        req_rungame_ranks_u_s pReq = req_rungame_ranks_u_s.GetInstance();
						pReq.m_pAccount = Preference.GetAccountId();
						pReq.m_pPassword = Preference.GetAccountPw();
						pReq.m_iOffset = tList.GetNextOffset();
						// The tab's enum value tells the server which ranking to page through.
						pReq.m_bReq = (byte)m_eSelectedTabIndex;
                        pNet.Send_req_rungame_ranks_u_s(pReq);

						// 대기창.
						UiMgr.ins.SetVisible( eUI.NetWaitUI, true );
					}
				}
			}
		}
	}

	/// <summary>
	/// Runs each time the screen is shown: clears old rows, resets the default view and requests
	/// daily ranks, releases the back key, and starts the leaderboard music if it is not already
	/// playing.
	/// </summary>
	public override void		UpdateContents()
	{
		base.UpdateContents();
		ResetScrollViewData();
		FirstView();
		UnlockBackKey();
		
		Sound pSound = m_pFW.GetSound();
		if(pSound.GetPlayingBg() != Sound.eBg.LeaderBoardbgm)
			pSound.Play( Sound.eBg.LeaderBoardbgm, m_pFW.GetBgSoundDummy() );

		// The explanation overlay is shown while the player's running tutorial is at step 1 or
		// earlier; ScreenBtn dismisses it.
		User pMy=((User)m_pFW.GetMy());
		if(pMy.GetRunTutoStep() <= eTutoStep.TUTO_STEP_1)
		{
			if(m_pLeader_Exp.activeSelf == false)
				m_pLeader_Exp.SetActive(true);
		}

		// Life request type 0 is sent while the tutorial is unfinished and 1 afterwards. The reply
		// handles both types the same way, taking the heart count and timer from the server.
		if(pMy.GetRunTutoStep() < eTutoStep.NUM_OF_TUTOSTEP)
			HeartUpdate(0);
		else
			HeartUpdate(1);

		// Clears a start left pending from an earlier visit.
		m_bStart=false;
	}

	public override void		OnClick( GameObject over )
	{
		// Set once a start is sent, and cleared by UpdateContents() or a refused start. This blocks
		// every button on this screen meanwhile, including a second start while the first is still
		// waiting for the server.
		if(m_bStart == true)
			return;
		// A start spends a heart right away and sends life request type 2. The game itself
		// launches only when the reply with type 2 reaches OnRecv and calls GameStart.
		if(m_pStartBtn == over)
		{
			Text pText = m_pFW.GetText();
			// With no hearts left, only an alert is shown and nothing is sent.
			if(m_iLife < 1)
			{
				m_pFW.PopAlertMsgBox(pText.m_Text.MINIGAME_INVALID, AlertMsgBoxUI.eBtnType.OK,
				                     delegate { UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false); }, null);                  
				return;
			}
			else
			{
				m_iLife--;
				LockBackKey();
				HeartUpdate(2);
				m_bStart=true;
			}
		}
		else if(m_pScreenBtn == over)
		{
			// Dismissing the overlay moves the tutorial from step 1 or earlier to step 2, both
			// locally and on the server. This means it will not appear again on later visits.
			User pMy=((User)m_pFW.GetMy());
			m_pLeader_Exp.SetActive(false);		
			if(pMy.GetRunTutoStep() <= eTutoStep.TUTO_STEP_1)
			{
				WebNetExtend pNet=m_pFW.GetWebNet();
				pMy.SetRunTutoStep(eTutoStep.TUTO_STEP_2);				
				req_rungame_tuto_u_s pReq = req_rungame_tuto_u_s.GetInstance();
				pReq.m_pAccount	= Preference.GetAccountId();
				pReq.m_pPassword = Preference.GetAccountPw();
				pReq.m_iTuto = 2;
	            pNet.Send_req_rungame_tuto_u_s(pReq);
			}
		}
		else if(m_pCurrentRankBtn == over)
		{
			// Already on the current daily or weekly pair, so nothing changes.
			if(m_eSelectedTabIndex == eTab.CURRENT_DAY)
				return;
			else if(m_eSelectedTabIndex == eTab.CURRENT_WEEK)
				return;
			// SetSelectedPage must come before TabChange. It compares the new tab with the stored
			// one and sends the request, and TabChange then overwrites the stored tab.
			SetSelectedPage(eTab.CURRENT_DAY);
			TabChange(eTab.CURRENT_DAY);
			BoardChange(m_pBoardRank);
			MyGameScore(m_bGetMy);
			if(!m_pScrollView.activeSelf)
			{
				m_pScrollView.SetActive(true);
			}
		}
		else if(m_pRewardGuideBtn == over)
		{
			// The reward boards hide the player panel and the list, since the reward pages show
			// their own rank text.
			if(m_eSelectedTabIndex==eTab.REWARD_DAY || m_eSelectedTabIndex==eTab.REWARD_WEEK)
				return;
			SetSelectedPage(eTab.REWARD_DAY);
			TabChange(eTab.REWARD_DAY);      
			m_pRefreshLoading.SetActive(false);
			BoardChange(m_pBoardReward);
			m_pMyInfo.SetActive(false);
			m_pScrollView.SetActive(false);
		}
		else if(m_pPrevRankBtn == over)
		{
			if(m_eSelectedTabIndex==eTab.PREV_DAY || m_eSelectedTabIndex==eTab.PREV_WEEK)
				return;
			SetSelectedPage(eTab.PREV_DAY);
			TabChange(eTab.PREV_DAY);
			BoardChange(m_pBoardLastRank);
			MyGameScore(m_bGetMy);
			if(!m_pScrollView.activeSelf)
				m_pScrollView.SetActive(true);
		}
		else if(m_pTab1 == over)
		{
			// Tabs 1 to 4 switch within a pair that is already showing, so only the page, board
			// and list visibility change. The player panel keeps its state until the reply's
			// Refresh updates it.
			if(m_pBoardRank.activeSelf)
				return;
			SetSelectedPage(eTab.CURRENT_DAY);
			BoardChange(m_pBoardRank);
			IsShowScroll();
		}
		else if(m_pTab2 == over)
		{
			if(m_pBoardWRank.activeSelf)
				return;
			SetSelectedPage(eTab.CURRENT_WEEK);
			BoardChange(m_pBoardWRank);
			IsShowScroll();
		}
		else if(m_pTab3 == over)
		{
			if(m_pBoardLastRank.activeSelf)
				return;
			SetSelectedPage(eTab.PREV_DAY);
			BoardChange(m_pBoardLastRank);
			IsShowScroll();
		}
		else if(m_pTab4 == over)
		{
			if(m_pBoardLWRank.activeSelf)
				return;
			SetSelectedPage(eTab.PREV_WEEK);
			BoardChange(m_pBoardLWRank);
			IsShowScroll();
		}
		else if(m_pTab5 == over)
		{
			if(m_pBoardReward.activeSelf)
				return;
			SetSelectedPage(eTab.REWARD_DAY);
			m_pRefreshLoading.SetActive(false);
			BoardChange(m_pBoardReward);
		}
		else if(m_pTab6 == over)
		{
			if(m_pBoardWReward.activeSelf)
				return;
			SetSelectedPage(eTab.REWARD_WEEK);
			m_pRefreshLoading.SetActive(false);
			BoardChange(m_pBoardWReward);
		}
		else if(m_pCloseBtn == over)
		{
			// Same exit path as ForceClickBackBtn: a fade is queued, then a final step hides this
			// screen and shows the minigame intro. The rows are cleared at once rather than after
			// the fade.
			DelaySequence pSeq = m_pFW.GetDelaySequence();
			pSeq.Add(0, 0.5f
			         , delegate
			{
				FadeUI pUI = (FadeUI)UiMgr.ins.Get( eUI.FadeUI );
				pUI.StartFade( 1, null );
				pUI.UpdateContents();
				pUI.SetVisible( true );
			}
			, null
			, delegate
			{
				SetVisible( false );
				
				MiniGameIntroSceneUI pUI = (MiniGameIntroSceneUI)UiMgr.ins.Get( eUI.MiniGameIntroSceneUI );
				pUI.UpdateContents();
				pUI.SetVisible( true );
			} 
			       );
			// Hides every numbered row now, so they are gone the next time the screen opens.
			ResetScrollViewData();
		}
		else if(m_pRightBtn == over)
		{
			// Male vehicles are 1 to 3 and female vehicles are 4 to 6; Right moves forward and
			// wraps at the end. Example: a female player on 6 gets InfoChange(4, 6), a male player
			// on 3 gets InfoChange(1, 3).
			if(m_iVehicle < (m_eUserGender == eSex.MALE ? 3 : 6))
			{
				InfoChange((m_iVehicle + 1), (m_iVehicle));
			}
			else if(m_iVehicle == (m_eUserGender == eSex.MALE ? 3 : 6))
			{
				if(m_iVehicle > 3)
				{
					InfoChange(4, m_iVehicle);
				}
				else
				{
					InfoChange(1, m_iVehicle);
				}
			}
		}
		else if(m_pLeftBtn == over)
		{
			// Left moves backward and wraps at the start. Example: a female player on 4 gets
			// InfoChange(6, 4), a male player on 1 gets InfoChange(3, 1).
			if(m_iVehicle > (m_eUserGender == eSex.MALE ? 1 : 4))
			{
				InfoChange((m_iVehicle - 1), (m_iVehicle));
			}
			else if(m_iVehicle == (m_eUserGender == eSex.MALE ? 1 : 4))
			{
				if(m_iVehicle > 3)
				{
					InfoChange(6, m_iVehicle);
				}
				else
				{
					InfoChange(3, m_iVehicle);
				}
			}
		}
		else if(m_pCharacter == over)
		{
			// Tapping the character opens the vehicle info board. OTHERTAB makes Refresh skip the
			// rank rows, and the next rank button click no longer returns early.
			if(m_pBoardInfo.activeSelf) return;
			if(m_pScrollView.activeSelf) m_pScrollView.SetActive(false);
			m_pMyInfo.SetActive(false);
			BoardChange(m_pBoardInfo);
			m_eSelectedTabIndex = eTab.OTHERTAB;
		}
		else if(m_pHelpBtn == over)
		{
			MiniGameHelpBoxUI helpBox = (MiniGameHelpBoxUI)UiMgr.ins.Get(eUI.MiniGameHelpBoxUI);
			helpBox.UpdateContents();
			helpBox.ResetContents();
			helpBox.SetVisible(true);
		}
		else if(m_pQMark == over)
		{
			MiniGameHelp2BoxUI helpBox = (MiniGameHelp2BoxUI)UiMgr.ins.Get(eUI.MiniGameHelp2BoxUI);
			helpBox.UpdateContents();
			helpBox.ResetContents();
			helpBox.SetVisible(true);
		}
		else if(m_pQSubMark == over)
		{
			MiniGameHelp2BoxUI helpBox = (MiniGameHelp2BoxUI)UiMgr.ins.Get(eUI.MiniGameHelp2BoxUI);
			helpBox.UpdateContents();
			helpBox.ResetContents();
			helpBox.SetVisible(true);
		}
		else if(m_pRefreshBtn == over)
		{
			// Manual refresh re-requests page 0 of the current tab and clears the failure alert
			// shown after an earlier error reply.
			ResetScrollViewData();
			BoardUpdate();
			if(m_pRefreshAlert.activeSelf)
			{
				m_pRefreshAlert.SetActive(false);
			}
		}
	}
	//일간 타임
	public void CheckTimeRemaining()
	{
		//초단위
		m_strTime=System.DateTime.Now.ToString("HHmmss");
		// The time is formatted as HHmmss and read back as a number. Example: 14:05:30 gives
		// 140530, which splits into hour 14, minute 5 and second 30.
		long strtoint=Convert.ToInt64(m_strTime);
		
		// The division and remainder split the digit groups: 140530/10000 = 14, (140530%10000)/100
		// = 5, and 140530%100 = 30.
		long iHour=strtoint/10000;
		long iMin=(strtoint%10000)/100;
		long iSec=(strtoint%10000)%100;
		
		iHour=iHour*60*60;
		iMin=iMin*60;
		
		long iCntSec=iHour+iMin+iSec;
		
		// Seconds left until local midnight. Example: 14:05:30 is 50730 seconds into the day, so
		// 86400 - 50730 = 35670 remain.
		long iRemainSec=m_OneDaySec-iCntSec;
		m_pTimeText.text = Func.GetDayHourMinSecFromSec_Max3_Hms(iRemainSec, ":", ":", string.Empty);
	}
	/// <summary>
	/// Counts down the time to the next heart: one heart is added every 600 seconds until
	/// m_iMAX_Life. The label shows the minutes and seconds left.
	/// </summary>
	public void HeartUpdateSec()
	{
		// At the cap the timer does not run, and LifeUpdate has already put the max text on the
		// label.
		if(m_iLife == m_iMAX_Life)
			return;
		m_fUpdateSec += Time.deltaTime;
		
		// After a heart is added the timer restarts at 0. The label is left as LifeUpdate set it
		// when this reaches the cap.
		if(m_fUpdateSec>=600f)
		{
			m_fUpdateSec = 0;
			m_iLife++;
			LifeUpdate();
			if(m_iLife == m_iMAX_Life)
				return;
		}
		
		// Example: with 545.3 seconds gathered, 600 - 545.3 = 54.7 rounds to 55, which gives
		// minute 0 and second 55 and shows "00:55".
		uint pUI=(uint)Mathf.RoundToInt(600f-m_fUpdateSec);
		
		uint sec=pUI%60;
		uint min=pUI/60;
		
		// The branches zero-pad both parts to two digits, so 9 minutes 5 seconds becomes "09:05".
		string buf=String.Empty;
		if(min==0)			buf="00:";
		else if(min<=9)		buf="0"+min.ToString()+":";
		else				buf=min.ToString()+":";
		if(sec==0)			buf+="00";
		else if(sec<=9)		buf=buf+"0"+sec.ToString();
		else				buf=buf+sec.ToString();
		
		m_pLifeTime.text = buf;
	}
	//주간 타임
	public void CheckTimeRemainingWeek()
	{
		// Counts the whole days left in the week after today, with the week ending after Sunday:
		// Monday gives 6 and Sunday gives 0.
		int nDay = 0;
		switch(System.DateTime.Now.DayOfWeek)
		{
		    case DayOfWeek.Monday:    nDay=6;break;
		    case DayOfWeek.Tuesday:   nDay=5;break;
		    case DayOfWeek.Wednesday: nDay=4;break;
		    case DayOfWeek.Thursday:  nDay=3;break;
		    case DayOfWeek.Friday:    nDay=2;break;
		    case DayOfWeek.Saturday:  nDay=1;break;
		    case DayOfWeek.Sunday:    nDay=0;break;
    	}
		//초단위
		m_strTime=System.DateTime.Now.ToString("HHmmss");
		// The time of day is parsed the same way as in CheckTimeRemaining.
		long strtoint=Convert.ToInt64(m_strTime);
		
		long iHour=strtoint/10000;
		long iMin=(strtoint%10000)/100;
		long iSec=(strtoint%10000)%100;			
		iHour=iHour*60*60;
		iMin=iMin*60;
		long iCntSec=iHour+iMin+iSec;		
		long iRemainSec=m_OneDaySec-iCntSec;
		// The label shows the day count, a day suffix, then today's remaining time. Example:
		// Friday at 14:05:30 shows 2 days and 35670 seconds formatted.
		m_pTimeWeekText.text = nDay+"일 " + Func.GetDayHourMinSecFromSec_Max3_Hms(iRemainSec, ":", ":", string.Empty);
	}
	/// <summary>
	/// Writes the same time to midnight into the daily label as CheckTimeRemaining does; the
	/// argument and the weekday value do not affect the result.
	/// </summary>
	public void CheckGetLife(string lastTime)
	{
		DateTime time1=System.DateTime.Now;
		int nDay = (int)time1.DayOfWeek;
		//초단위
		m_strTime=System.DateTime.Now.ToString("HHmmss");
		long strtoint=Convert.ToInt64(m_strTime);
		
		long iHour=strtoint/10000;
		long iMin=(strtoint%10000)/100;
		long iSec=(strtoint%10000)%100;
		
		iHour=iHour*60*60;
		iMin=iMin*60;
		
		long iCntSec=iHour+iMin+iSec;	
		
		long iRemainSec=m_OneDaySec-iCntSec;
		m_pTimeText.text = Func.GetDayHourMinSecFromSec_Max3_Hms(iRemainSec, ":", ":", string.Empty);
	}

	protected override void OnVisible( bool Is )
	{
	}
	#endregion
	/// <summary>
	/// Swaps the shown vehicle. Character children use the full index 1 to 6, while the info and
	/// remark children use only 1 to 3. For that reason indices 4 to 6 are shifted down by 3.
	/// m_iVehicle then records the new choice.
	/// </summary>
	public void		InfoChange(int iChoice, int iCurrent)
	{
		GameObject obj = null;
		// The branch is chosen from the new index alone, and it is assumed that both indices are
		// on the same side of 3, which the Right and Left handlers keep.
		if(iChoice < 4)
		{
			obj = Find.FindChildObject(m_pCharacter, "_" + iCurrent);
			obj.SetActive(false);
			obj = Find.FindChildObject(m_pBoardInfo, "_" + iCurrent);
			obj.SetActive(false);
			obj = Find.FindChildObject(m_pRemark, "_" + iCurrent);
			obj.SetActive(false);
			
			obj = Find.FindChildObject(m_pCharacter, "_" + iChoice);
			obj.SetActive(true);
			obj = Find.FindChildObject(m_pBoardInfo, "_" + iChoice);
			obj.SetActive(true);
			obj = Find.FindChildObject(m_pRemark, "_" + iChoice);
			obj.SetActive(true);
			m_iVehicle = iChoice;
		}
		else
		{
			// Example: InfoChange(4, 6) hides character _6 and info/remark _3, then shows
			// character _4 and info/remark _1.
			int iChange = iCurrent - 3;
			obj = Find.FindChildObject(m_pCharacter, "_" + iCurrent);
			obj.SetActive(false);
			obj = Find.FindChildObject(m_pBoardInfo, "_" + iChange);
			obj.SetActive(false);
			obj = Find.FindChildObject(m_pRemark, "_" + iChange);
			obj.SetActive(false);
			
			iChange = iChoice - 3;
			obj = Find.FindChildObject(m_pCharacter, "_" + iChoice);
			obj.SetActive(true);
			obj = Find.FindChildObject(m_pBoardInfo, "_" + iChange);
			obj.SetActive(true);
			obj = Find.FindChildObject(m_pRemark, "_" + iChange);
			obj.SetActive(true);
			m_iVehicle = iChoice;
		}
	}
	/// <summary>
	/// Shows exactly one board after hiding all eight board-area objects, including the alert and
	/// the no-rank label. The refresh button is available only on the current daily and weekly
	/// boards.
	/// </summary>
	public void		BoardChange(GameObject ActiveBoard)
	{
		m_pRefreshAlert.SetActive(false);
		m_pNoRank.SetActive(false);
		m_pBoardInfo.SetActive(false);
		m_pBoardReward.SetActive(false);
		m_pBoardRank.SetActive(false);
		m_pBoardLastRank.SetActive(false);
		m_pBoardWReward.SetActive(false);
		m_pBoardWRank.SetActive(false);
		m_pBoardLWRank.SetActive(false);

		if(ActiveBoard == m_pBoardRank || ActiveBoard == m_pBoardWRank)
		{
			m_pRefreshBtn.SetActive(true);
		}
		else
		{
			m_pRefreshBtn.SetActive(false);
		}

		ActiveBoard.SetActive(true);
	}
	public void		SetGender(eSex gender)
	{
		m_eUserGender = gender;
	}
	/// <summary>
	/// Called when a rank reply succeeds. It fills pooled rows from the saved rank list, marks the
	/// player's own row, and updates either the player panel or the reward-page text. It then
	/// clears the paging and loading flags.
	/// </summary>
	private void	Refresh()
	{
        Debug.Log("리프레싱");
        RunGameRankList pList = (RunGameRankList)m_pFW.GetSave(eSave.RUNNER_RANK_LIST);
        RunGameRankList.Elem pElem = pList.GetMyRank();
        int cnt = 0;
        // Reward pages and the info board have no rank list, so their rows are left untouched.
        if(m_eSelectedTabIndex != eTab.REWARD_DAY && m_eSelectedTabIndex != eTab.REWARD_WEEK && m_eSelectedTabIndex != eTab.OTHERTAB)
		{
			if(pList.GetCount()==0)
				m_pNoRank.SetActive(true);
			else
				m_pNoRank.SetActive(false);
            // Every entry in the saved list is drawn, so after paging the whole list is redrawn
            // from the top.
            for (int i = 0; i < pList.GetCount(); ++i) {
                // The row pool only grows. Names run e_0, e_1 and so on without gaps, which
                // ResetScrollViewData relies on when it walks them.
                if (cnt >= m_tElem.Count) {
                    m_tElem.Add(CreateElem(m_pTable.gameObject, "e_"+cnt));
                }

                RunGameRankList.Elem pSource = pList.Get(i);
                Elem pElem2 = m_tElem[cnt++];
                pElem2.m_pContainer.SetActive(true);
                // List entries are numbered from 0, so the shown rank is one higher.
                pElem2.m_pNo.text = (pSource.m_iNo + 1).ToString();
                pElem2.m_pName.text = pSource.m_NickName;
                pElem2.m_pLevel.text = pSource.m_iLevel.ToString();
                pElem2.m_pScore.text = Func.GetCommaNumber(pSource.m_iScore);
                // The player's rank counts from 1, while entries count from 0. Example: rank 3
                // matches the entry with m_iNo 2, which gets the yellow frame; every other row
                // gets the white one.
                if (pElem.m_iNo == ((pSource.m_iNo + 1)))
                {
                    pElem2.m_pWFrame.SetActive(false);
                    pElem2.m_pYFrame.SetActive(false);

                    pElem2.m_pYFrame.SetActive(true);
                }
                else
                {
                    pElem2.m_pYFrame.SetActive(false);
                    pElem2.m_pWFrame.SetActive(false);


                    pElem2.m_pWFrame.SetActive(true);
                }
            }
    		// Pooled rows beyond this reply's entries are hidden so a shorter list leaves no stale
    		// rows.
    		for( int i = cnt; i < m_tElem.Count; ++i )
				m_tElem[i].m_pContainer.SetActive( false );

    		// Asks the table to lay out the rows again on its next update, since rows were shown
    		// or hidden.
    		m_pTable.repositionNow = true;
			
			// A first page starts scrolled at the top. A later page backs the scroll bar off its
			// end, so OnUpdate does not see 1.0 again until the player scrolls down once more.
			if(pList.GetCurrOffset() == 0)
			{
				RefreshOriginalScrollViewPos();
				RefreshOriginalScrollViewPos();
			}
			else if(m_pScrollBar.value >= 1.0f)
			{
				m_pScrollBar.value = 0.99f;
			}
		}
        // On a reward page, the player's rank is written into that page's label when it is above
        // 0; otherwise its no-data label shows. The player panel stays hidden in both cases.
        if (m_eSelectedTabIndex == eTab.REWARD_DAY || m_eSelectedTabIndex == eTab.REWARD_WEEK){
            if (m_eSelectedTabIndex == eTab.REWARD_DAY){
                if (pElem.m_iNo > 0){
                    m_pReRank1.SetActive(true);
                    m_pReRanklbl1.text = "현재, 나의 순위는 " + pElem.m_iNo + "위 입니다.";
                    m_pMyInfo.SetActive(false);
                    m_pReNodata1.SetActive(false);
                }else{
                    m_pReNodata1.SetActive(true);
                    m_pReRank1.SetActive(false);
                    m_pMyInfo.SetActive(false);
                }
            }else if (m_eSelectedTabIndex == eTab.REWARD_WEEK){
                if (pElem.m_iNo > 0){
                    m_pReRank2.SetActive(true);
                    m_pReRanklbl2.text = "현재, 나의 순위는 " + pElem.m_iNo + "위 입니다.";
                    m_pMyInfo.SetActive(false);
                    m_pReNodata2.SetActive(false);
                }else{
                    m_pReNodata2.SetActive(true);
                    m_pReRank2.SetActive(false);
                    m_pMyInfo.SetActive(false);
                }
            }
		}
		else
		{
			// On ranking boards the player panel shows the rank. A rank of 0 or less counts as
			// having no record and shows the no-data view instead.
			m_pMyNo.text = pElem.m_iNo.ToString();
            if (pElem.m_iNo > 0)
			{
                m_pMyScore.text = Func.GetCommaNumber( pElem.m_iScore );
                m_pMyName.text = pElem.m_NickName;
                m_pMyLevel.text = pElem.m_iLevel.ToString();
				MyGameScore(true);
			}
			else
				MyGameScore(false);
		}
		
		// Releases the paging guard so OnUpdate may ask for the next page.
		m_IsRequesting = false;
		m_pRefreshLoading.SetActive(false);
	}
	
	/// <summary>
	/// Builds one pooled row by cloning the inactive template and caching the labels and frames
	/// that Refresh fills.
	/// </summary>
	private Elem	CreateElem( GameObject pParent, string pName )
	{
		// The template is switched on for the clone so the copy starts active, then switched off
		// again so the template stays hidden.
		m_pElemSrc.SetActive( true );
		GameObject pContainer = (GameObject)GameObject.Instantiate( m_pElemSrc );
		m_pElemSrc.SetActive( false );

		Vector3 vPos = pContainer.transform.localPosition;
		Quaternion qRot = pContainer.transform.localRotation;
		Vector3 vScale = pContainer.transform.localScale;
		
		pContainer.transform.parent = pParent.transform;			
		// Rotation and scale are taken from the clone, but the position is zeroed because the
		// table places each row.
		pContainer.transform.localPosition = Vector3.zero;
		pContainer.transform.localRotation = qRot;
		pContainer.transform.localScale = vScale;
		
		pContainer.name = pName;
		
		return new Elem(){	m_pContainer = pContainer, 
			m_pWFrame = Find.FindChildObject( pContainer, "WFrame" ),
			m_pYFrame = Find.FindChildObject( pContainer, "YFrame" ),
			m_pNo = Find.FindChildComponentLabel( pContainer, "No" ),
			m_pName = Find.FindChildComponentLabel( pContainer, "Name" ),
			m_pLevel = Find.FindChildComponentLabel( pContainer, "Level" ),
			m_pScore = Find.FindChildComponentLabel( pContainer, "Score" )
			
		};
	}
	/// <summary>
	/// Cached references for one pooled rank row; the white and yellow frames mark other players'
	/// rows and the player's own.
	/// </summary>
	private class Elem
	{
		public GameObject		m_pContainer;

		public GameObject		m_pWFrame;
		public GameObject		m_pYFrame;
		
		public UILabel			m_pName;
		public UILabel			m_pLevel;
		public UILabel			m_pNo;
		public UILabel			m_pScore;
	}
	
	/// <summary>
	/// Returns the list to its top by restoring the position and clip offset stored in Init.
	/// </summary>
	public void	RefreshOriginalScrollViewPos()
	{
		// An active SpringPanel would keep moving the panel after the reset, so it is turned off
		// first.
		SpringPanel springPanel = m_pScrollView.GetComponent<SpringPanel>();
		if (null != springPanel && springPanel.enabled)
		{
			springPanel.enabled = false;
		}
				
		m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
		m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;
		m_pScrollBar.value = 0;
	}

	/// <summary>
	/// Handles server replies in group 1 only. Each message number is matched to its reply type
	/// before the cast.
	/// </summary>
	public override void OnRecv( byte bGroup, byte bMsg, protocol pRes )
	{
		if( bGroup != 1 ) return;
		
		switch( bMsg )
		{
		// Rank reply: on success the rows are rebuilt; on error the refresh alert shows and
		// loading stops. On that error path m_IsRequesting stays set, and paging waits until
		// SetSelectedPage clears it.
		case 247:
		{
			res_rungame_ranks_s_u pServerRes = (res_rungame_ranks_s_u)pRes;
			if(pServerRes.m_eRes == 0)
			{
				m_pRefreshAlert.SetActive(false);
				Refresh();	
			}
			else if(pServerRes.m_eRes != 0)
			{
				m_pRefreshAlert.SetActive(true);
				m_pRefreshLoading.SetActive(false);
			}
		}break;

		// Life reply: the request type from HeartUpdate comes back in m_bReq and selects what
		// happens.
		case 149:
		{
			res_check_rungame_life_s_u pServerRes = (res_check_rungame_life_s_u)pRes;
			if(pServerRes.m_eRes == 0)
			{
				// Types 0 and 1 take the server's heart count, capped at m_iMAX_Life, and its
				// timer. Type 2 launches the game for a start that was accepted.
				int iBreq=(int)pServerRes.m_bReq;
				switch(iBreq)
				{
					case 0://접속
					{
						// Example: a count of 7 is stored as 5, and a count of 3 is kept as 3.
						if(pServerRes.m_iHeartCount >= m_iMAX_Life)
							m_iLife = m_iMAX_Life;
						else
							m_iLife = pServerRes.m_iHeartCount;
						m_fUpdateSec = pServerRes.m_iUpdateSec;
						break;
					}
					
					case 1://누를때
					{
						if(pServerRes.m_iHeartCount >= m_iMAX_Life)
							m_iLife = m_iMAX_Life;
						else
							m_iLife = pServerRes.m_iHeartCount;
						m_fUpdateSec = pServerRes.m_iUpdateSec;
						break;
					}
					
					case 2://게임 시작
					{
						GameStart();
						break;
					}
				}
				// Redraws the gauge after every successful life reply, including a game start.
				LifeUpdate();
			}
			else if(m_bStart == true)
			{
				// The start was refused, so the heart taken in OnClick is given back.
				m_iLife++;
				LifeUpdate();
				UnlockBackKey();
				m_bStart = false;
			}
		}break;
		// On a successful reply of this type only the coin label is redrawn from the player's
		// data.
		case 245:
		{
			res_rungame_data_s_u pServerRes = (res_rungame_data_s_u)pRes;
			if(pServerRes.m_eRes == 0)
			{
				RefreshCoin();	
			}
		}break;
		// Hides the reward guide button whenever the reply's flag is anything other than 1.
		case 169:
		{
			res_apple_btn_show_s_u pServerRes = (res_apple_btn_show_s_u)pRes;
			if(pServerRes.m_eRes == 0)
			{
				// The button is never turned back on here, so it stays hidden for the life of this
				// object.
				if(pServerRes.m_iMinigame != 1)
					m_pRewardGuideBtn.SetActive(false);
			}
		}break;
		}
	}
	/// <summary>
	/// Fills hearts _1 to _5 up to the current count and shows the max text when the gauge is full.
	/// </summary>
	public void LifeUpdate()
	{
		// Example: with 3 lives, hearts 1 to 3 show their foreground and hearts 4 and 5 are blank.
		for(int i = 1; i <= m_iMAX_Life; ++i)
		{
			if(i <= m_iLife)
			{
				GameObject pParent = Find.FindChildObject(m_pLifeGauge, "_" + i);
				GameObject pChild=Find.FindChildObject(pParent, "Foreground");
				pChild.SetActive(true);
			}
			else
			{
				GameObject pParent = Find.FindChildObject(m_pLifeGauge, "_" + i);
				GameObject pChild=Find.FindChildObject(pParent, "Foreground");
				pChild.SetActive(false);
			}
		}
		//최대치일때
		if(m_iLife == m_iMAX_Life)
			m_pLifeTime.text="MAX  ";
	}

	/// <summary>
	/// Changes the page and requests its first ranks. Selecting the current tab again does nothing,
	/// so no duplicate request is sent.
	/// </summary>
	public void		SetSelectedPage(eTab eIndex)
	{
		// The comparison uses the stored tab, so TabChange must not run before this for the same
		// tab.
		if( eIndex == m_eSelectedTabIndex )	return;
		// Set.
		for(int i = 0; i < m_tElem.Count; ++i)
		{
			Elem pElem = m_tElem[i];
			pElem.m_pContainer.SetActive(false);
		}
		m_pMyName.text="-";
		m_pMyNo.text="0";
        m_pMyScore.text="0";
		// Clear.
		m_pScrollBar.value = 0;
		// Any page request still in flight is no longer guarded, so scrolling on the new page can
		// ask for more.
		m_IsRequesting = false;
		
		// The new tab is stored before BoardUpdate reads it for the request type.
		RefreshOriginalScrollViewPos();
		m_eSelectedTabIndex	= eIndex;
		
		// Try Updating.
		BoardUpdate();
	}
	/// <summary>
	/// Sends a first-page rank request for the current tab and shows the loading marker. The reply
	/// is handled in OnRecv through Refresh.
	/// </summary>
	public void		BoardUpdate()
	{
		RefreshOriginalScrollViewPos();
		
		WebNetExtend pNet=m_pFW.GetWebNet();
        req_rungame_ranks_u_s pReq = req_rungame_ranks_u_s.GetInstance();
		pReq.m_pAccount = Preference.GetAccountId();
		pReq.m_pPassword = Preference.GetAccountPw();
		// Offset 0 asks for the list from its start, while OnUpdate sends the saved list's next
		// offset.
		pReq.m_iOffset = 0;
		pReq.m_bReq = (byte)m_eSelectedTabIndex;
        pNet.Send_req_rungame_ranks_u_s(pReq);
		m_pRefreshLoading.SetActive(true);
	}
	/// <summary>
	/// Shows only the pair of tab buttons for the group that includes the tab, then stores the tab.
	/// Other values leave the buttons unchanged and are still stored.
	/// </summary>
	public void		TabChange(eTab tab)
	{
		switch(tab)
		{
		case eTab.CURRENT_DAY:
		case eTab.CURRENT_WEEK:
		{
			m_pTab1.SetActive(true);
			m_pTab2.SetActive(true);
			m_pTab3.SetActive(false);
			m_pTab4.SetActive(false);
			m_pTab5.SetActive(false);
			m_pTab6.SetActive(false);
			break;
		}
		case eTab.PREV_DAY:
		case eTab.PREV_WEEK:
		{
			m_pTab1.SetActive(false);
			m_pTab2.SetActive(false);
			m_pTab3.SetActive(true);
			m_pTab4.SetActive(true);
			m_pTab5.SetActive(false);
			m_pTab6.SetActive(false);
			break;
		}
		case eTab.REWARD_DAY:
		case eTab.REWARD_WEEK:
		{
			m_pTab1.SetActive(false);
			m_pTab2.SetActive(false);
			m_pTab3.SetActive(false);
			m_pTab4.SetActive(false);
			m_pTab5.SetActive(true);
			m_pTab6.SetActive(true);
			break;
		}
		}
		m_eSelectedTabIndex = tab;
	}

	/// <summary>
	/// Sends the local heart count and seconds to the server. bReq 0, 1 or 2 is echoed back and
	/// picks how OnRecv handles the reply.
	/// </summary>
	public void HeartUpdate(int bReq)
	{
		WebNetExtend pNet=m_pFW.GetWebNet();
        req_check_rungame_life_u_s pReq = req_check_rungame_life_u_s.GetInstance();
		pReq.m_pAccount = Preference.GetAccountId();
		pReq.m_pPassword = Preference.GetAccountPw();
		pReq.m_bReq = (byte)bReq;
		// The timer is truncated to whole seconds, so 545.9 is sent as 545.
		pReq.m_iHeartCount = m_iLife;
		pReq.m_iUpdateSec = (int)m_fUpdateSec;

        pNet.Send_req_check_rungame_life_u_s(pReq);
	}

	/// <summary>
	/// Shows the player panel and one of its three views; the argument says whether the player has
	/// a rank. The call does nothing while the vehicle info board is open.
	/// </summary>
	public void MyGameScore(bool data)
	{
		// The info board hides the player panel, and this stops a delayed rank reply from bringing
		// it back.
		if(m_pBoardInfo.activeSelf)
			return;
		
		m_pMyInfo.SetActive(true);

		// With no rank, the current and previous boards each have their own no-data label. Reward
		// tabs show none of the three views.
		if(!data)
		{
			if(m_eSelectedTabIndex == eTab.CURRENT_DAY || m_eSelectedTabIndex == eTab.CURRENT_WEEK)
			{
				m_pMyData.SetActive(false);
				m_pNodata1.SetActive(true);
				m_pNodata2.SetActive(false);
			}
			else if(m_eSelectedTabIndex == eTab.PREV_DAY || m_eSelectedTabIndex == eTab.PREV_WEEK)
			{
				m_pMyData.SetActive(false);
				m_pNodata1.SetActive(false);
				m_pNodata2.SetActive(true);
			}
			else if(m_eSelectedTabIndex == eTab.REWARD_DAY || m_eSelectedTabIndex == eTab.REWARD_WEEK)
			{
				m_pMyData.SetActive(false);
				m_pNodata1.SetActive(false);
				m_pNodata2.SetActive(false);
			}
		}
		else
		{
			// Reward tabs never show rank data in this panel, because their rank text is on the
			// board.
			if(m_eSelectedTabIndex == eTab.REWARD_DAY || m_eSelectedTabIndex == eTab.REWARD_WEEK)
			{
				m_pMyData.SetActive(false);
				m_pNodata1.SetActive(false);
				m_pNodata2.SetActive(false);
			}
			else
			{
				m_pMyData.SetActive(true);
				m_pNodata1.SetActive(false);
				m_pNodata2.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Shows the player's coin count with thousands separators.
	/// </summary>
	public void RefreshCoin()
	{
		User pMy=(User)m_pFW.GetMy();
		m_pCoin.text = Func.GetCommaNumber(pMy.GetCoin());
	}
	/// <summary>
	/// Resets the screen to its default state: the gender's first vehicle, the daily board with its
	/// two tabs, and a first-page daily rank request with loading and network-wait overlays.
	/// </summary>
	public void FirstView()
	{
		GameObject obj = null;
		for(int i = 1; i <= 6; ++i)
		{
			obj = Find.FindChildObject(m_pCharacter, "_" + i);
			obj.SetActive(false);
		}
		
		// Male players start on vehicle 1 and female players on 4, the first of each three-vehicle
		// range.
		m_iVehicle = m_eUserGender == eSex.MALE ? 1 : 4;
		
		obj = Find.FindChildObject(m_pCharacter, "_" + m_iVehicle);
		obj.SetActive(true);
		
		// Only info and remark _1 are shown, which fits both defaults because vehicle 4 maps to _1
		// after the shift by 3.
		for(int i = 1; i <= 3; ++i)
		{
			if(i == 1)
			{
				obj = Find.FindChildObject(m_pBoardInfo, "_" + i);
				obj.SetActive(true);
				obj = Find.FindChildObject(m_pRemark, "_" + i);
				obj.SetActive(true);
			}
			else
			{
				obj = Find.FindChildObject(m_pBoardInfo, "_" + i);
				obj.SetActive(false);
				obj = Find.FindChildObject(m_pRemark, "_" + i);
				obj.SetActive(false);
			}
		}
		// The tab is set directly here, without SetSelectedPage, so the request below is sent even
		// when the stored tab is already CURRENT_DAY.
		BoardChange(m_pBoardRank);
		m_pTab1.SetActive(true);
		m_pTab2.SetActive(true);
		m_pTab3.SetActive(false);
		m_pTab4.SetActive(false);
		m_pTab5.SetActive(false);
		m_pTab6.SetActive(false);
		m_eSelectedTabIndex = eTab.CURRENT_DAY;

		//common protocal
		WebNetExtend pNet=m_pFW.GetWebNet();
		// Same request as BoardUpdate, but it also shows the network-wait overlay and does not
		// reset the scroll position.
		req_rungame_ranks_u_s pReq = req_rungame_ranks_u_s.GetInstance();
		pReq.m_pAccount = Preference.GetAccountId();
		pReq.m_pPassword = Preference.GetAccountPw();
		pReq.m_iOffset = 0;
		pReq.m_bReq = (byte)m_eSelectedTabIndex;
		pNet.Send_req_rungame_ranks_u_s(pReq);
		m_pRefreshLoading.SetActive(true);
		UiMgr.ins.SetVisible( eUI.NetWaitUI, true );
		RefreshCoin();
	}
	/// <summary>
	/// Runs only after the server accepts a start; the loading screen gets the chosen vehicle index
	/// from 1 to 6.
	/// </summary>
	public void	GameStart()
	{
		m_pFW.GetSound().Play( Sound.eEffect.RUN, m_pFW.GetEffectSoundDummy() );
		MiniGameLoadingUI pLoading = (MiniGameLoadingUI)UiMgr.ins.Get(eUI.MiniGameLoadingUI);
		pLoading.UpdateContents();
		pLoading.SetVisible( true );
		pLoading.SetLoadIndex(m_iVehicle);
		pLoading.StartLoad();
	}
	/// <summary>
	/// Back key handling: the first press closes the explanation overlay if it is open. Otherwise
	/// it leaves through the same fade path as the close button, but keeps the rows in place.
	/// </summary>
	public void		ForceClickBackBtn()
	{
		if( m_pLeader_Exp.activeSelf == true )			m_pLeader_Exp.SetActive(false);
		else
		{
			DelaySequence pSeq = m_pFW.GetDelaySequence();
			pSeq.Add(0, 0.5f
			         , delegate
			{
				FadeUI pUI = (FadeUI)UiMgr.ins.Get( eUI.FadeUI );
				pUI.StartFade( 1, null );
				pUI.UpdateContents();
				pUI.SetVisible( true );
			}
			, null
			, delegate
			{
				SetVisible( false );
				
				MiniGameIntroSceneUI pUI = (MiniGameIntroSceneUI)UiMgr.ins.Get( eUI.MiniGameIntroSceneUI );
				pUI.UpdateContents();
				pUI.SetVisible( true );
			} 
			);

		}
	}
	/// <summary>
	/// Set when a start is sent and cleared by UpdateContents or a refused start; IsLockBackKey
	/// reports the state to callers.
	/// </summary>
	public void		LockBackKey()
	{
		m_IsBackKeyLock = true;
	}
	public void		UnlockBackKey()
	{
		m_IsBackKeyLock = false;
	}
	public bool		IsLockBackKey()
	{
		return m_IsBackKeyLock;
	}
	/// <summary>
	/// Hides numbered rows e_0, e_1 and so on, stopping at the first missing name, then makes sure
	/// the list is visible.
	/// </summary>
	public void		ResetScrollViewData()
	{
		// The loop has no upper bound and ends only at a missing name. Rows are created with
		// consecutive names, so it stops after the last one.
		for(int i=0; ; i++)
		{
			mTmp= Find.FindChildObject(m_pScrollView, "e_"+i);
			if(mTmp == null)
				break;
			mTmp.SetActive(false);
		}
		if(!m_pScrollView.activeSelf)
		{
			m_pScrollView.SetActive(true);
		}
	}
	/// <summary>
	/// Only makes the list visible if it is hidden; despite the name it returns nothing.
	/// </summary>
	public void		IsShowScroll()
	{
		if(!m_pScrollView.activeSelf)
		{
			m_pScrollView.SetActive(true);
		}
	}
}
