/*
 * Shows the detail panel for one quest: its title, description, story, coin and item reward, a
 * portrait picked by the player's sex, and live progress text. Init caches the child widgets once.
 * A caller sets m_iQuestCode through SetQuestCode and then calls UpdateContents, which resets the
 * scroll view and fills the fixed fields from the quest table. OnUpdate then rewrites the progress
 * labels and the finish button once per second from QuestPreference counters and the player's
 * profile. Pressing the finish button sends a reward request; a successful reply in OnRecv flips
 * the panel with a rotation tween and loads the next unfinished quest, or hides the panel when
 * there is none.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class QuestDescUI : UI
{
	/// <summary>
	/// The widget fields below are looked up by name in Init and stay null until it runs, so every
	/// other method assumes Init has already been called.
	/// </summary>
	GameObject m_pCloseBtn		= null;
	UILabel m_pQuestTitle		= null;
	UILabel m_pQuestDesc		= null;
	UILabel m_pQuestStory		= null;
	GameObject m_pFinishBtn		= null;
	/// <summary>
	/// Coin reward label; Init looks for it under the finish button, not under the panel root.
	/// </summary>
	UILabel m_pCoin				= null;
	/// <summary>
	/// Refresh toggles both portraits together, so exactly one of them is active after it runs.
	/// </summary>
	GameObject m_pMalePortrait	= null;
	GameObject m_pFemalePortrait= null;

	class Elem
	{
		public GameObject m_pContainer	= null;
		public UILabel m_pTitle			= null;
		public UILabel m_pNo			= null;
		public GameObject m_pClearIcon	= null;
		public int m_iCode				= -1;
	}

	/// <summary>
	/// One reward slot found under RewardLayer; Refresh only ever fills the first slot.
	/// </summary>
	class RewardElem
	{
		public GameObject m_pContainer = null;
		public UISprite m_pIcon = null;
		public UILabel m_pCount = null;
	};
	/// <summary>
	/// Filled in Init in the order "_1", "_2", and so on, so index 0 is always the "_1" container.
	/// </summary>
	List<RewardElem> m_tRewardItem = new List<RewardElem>();

	/// <summary>
	/// -1 means no quest is selected; OnClick ignores the finish button while it holds -1.
	/// </summary>
	int m_iQuestCode = -1;

	GameObject m_pScrollView = null;
	/// <summary>
	/// Captured once in Init and written back by RefreshOriginalScrollViewPos, so the view goes
	/// back to its authored position on every reset.
	/// </summary>
	Vector3 m_OriginalScrollViewLPos = Vector3.zero;
	Vector2 m_fScrollViewPanelOffset = Vector2.zero;	//drag scrollview change panel clipoffset! reset clipoffset!

	GameObject m_pStateLayer = null;
	/// <summary>
	/// Labels "e_1", "e_2" and onward, in that order. OnUpdate addresses them by index, so quests
	/// that use slot 1, or slots 0 to 3, need that many labels to exist.
	/// </summary>
	List<UILabel> m_tStateTex = new List<UILabel> ();

	/// <summary>
	/// Seconds gathered since the last progress refresh; OnUpdate sets it back to 0 once it reaches
	/// 1.
	/// </summary>
	float m_fAccumSec = 0;
	
	public override void Init()
	{
		base.Init();

		m_pCloseBtn			= Find.FindChildObject( gameObject, "CloseBtn" );
		m_pQuestTitle		= Find.FindChildComponentLabel( gameObject, "QuestTitle" );
		m_pQuestDesc		= Find.FindChildComponentLabel( gameObject, "QuestDesc" );
		m_pQuestStory		= Find.FindChildComponentLabel( gameObject, "QuestStory" );
		m_pFinishBtn		= Find.FindChildObject( gameObject, "FinishBtn" );
		m_pCoin				= Find.FindChildComponentLabel( m_pFinishBtn, "Coin" );
		m_pMalePortrait		= Find.FindChildObject( gameObject, "Portrait_Male" );
		m_pFemalePortrait	= Find.FindChildObject( gameObject, "Portrait_Female" );

		GameObject pRewardLayer	= Find.FindChildObject( gameObject, "RewardLayer" );
		// Collects "_1", "_2" and onward until the first name that is missing; a gap in the
		// numbering ends the scan, so any later slots are ignored.
		for(int i=1; true; i++)
		{
			GameObject pContainer = Find.FindChildObject( pRewardLayer, "_" + i );
			if(null == pContainer)
				break;

			RewardElem pElem = new RewardElem();
			pElem.m_pContainer	= pContainer;
			pElem.m_pIcon		= Find.FindChildComponentSprite( pContainer, "Icon" );
			pElem.m_pCount		= Find.FindChildComponentLabel( pContainer, "Count" );

			m_tRewardItem.Add( pElem );
		}

		m_pScrollView = Find.FindChildObject( gameObject, "ScrollView" );
		// This read must happen before the user can drag, because a later read would capture a
		// scrolled position instead of the authored one.
		m_OriginalScrollViewLPos = m_pScrollView.transform.localPosition;
		m_fScrollViewPanelOffset = m_pScrollView.GetComponent<UIPanel>().clipOffset;

		m_pStateLayer = Find.FindChildObject( gameObject, "StateLayer" );

		// The same naming scan for the progress labels "e_1", "e_2" and onward; the number found
		// here limits which indexes OnUpdate may use.
		for (int i=1; true; i++) 
		{
			UILabel pTex = Find.FindChildComponentLabel( m_pStateLayer, "e_" + i );
			if(null == pTex)
				break;
			
			m_tStateTex.Add( pTex );
		}
	}
	
	/// <summary>
	/// Called before switching quests (see OnRecv). It hides the progress labels but leaves their
	/// text, which OnUpdate clears on its next tick.
	/// </summary>
	public override void ResetContents()
	{
		RefreshOriginalScrollViewPos ();

		for (int i=0; i<m_tStateTex.Count; i++) 
		{
			Func.ChangeLayer( m_tStateTex[i].gameObject, LayerMask.NameToLayer("Hide") );
		}
	}

	public int	GetQuestCode() { return m_iQuestCode; }

	/// <summary>
	/// Puts the scroll view back at the position and clip offset captured in Init.
	/// </summary>
	public void RefreshOriginalScrollViewPos(){

		// A running SpringPanel keeps moving the panel toward its target. It is stopped first so
		// it cannot pull the view away again right after the position is restored.
		SpringPanel springPanel = m_pScrollView.GetComponent<SpringPanel>();
		if(null != springPanel)
		if(springPanel.enabled)
		   springPanel.enabled = false;

		m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
		// Position and clipOffset are restored together so the clip window lines up with the
		// content again after a drag has shifted both.
		m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;
	}

	/// <summary>
	/// Only stores the code; nothing is redrawn until UpdateContents runs and the next one-second
	/// tick of OnUpdate.
	/// </summary>
	public void SetQuestCode( int iQuestCode ) { m_iQuestCode = iQuestCode; }

	/// <summary>
	/// The body runs at most once per second: dt is added up, and the body runs only once the total
	/// reaches 1, after which the total restarts at 0 and any overshoot is dropped. For example,
	/// with 0.4 s frames the body runs on the third frame (1.2 s), and the next run needs another
	/// full second.
	/// </summary>
	protected override void OnUpdate( float dt )
	{
		m_fAccumSec += dt;
		if(m_fAccumSec < 1.0f)
			return;
		m_fAccumSec = 0;

		// The finish button is checked again on every tick, so it turns on as soon as the player's
		// quest record reports the quest as finished.
		RefreshQuestFinishBtn ();

		// Every label is blanked and hidden first. A quest code with no case below therefore shows
		// no progress text, and any slot a case does not touch stays hidden.
		for (int i=0; i<m_tStateTex.Count; i++) 
		{
			m_tStateTex[i].text = string.Empty;
			Func.ChangeLayer( m_tStateTex[i].gameObject, LayerMask.NameToLayer("Hide") );
		}

		Text pText = m_pFW.GetText ();

		User pUser = m_pFW.GetMy();
		BabyProfile pBaby = pUser.GetBabyProfile();
		// Each case shows the slots it fills by moving them to the "UI" layer, then writes
		// "current / goal" text. The goals are written into the strings rather than read from the
		// quest table. The counters come from QuestPreference, keyed by the quest code or by the
		// code plus a fixed offset.
		switch(m_iQuestCode)
		{
		case 1502:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );

				// GetCount falls back to 0, so a quest that has not stored a counter yet shows "0
				// / 1,000".
				string pCountStr = Func.GetCommaNumber(QuestPreference.GetCount(m_iQuestCode,0)) + " / 1,000";
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.TOTAL_COLLECTED_COIN, pCountStr );
			}
			break;
		case 1503:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				Func.ChangeLayer( m_tStateTex[1].gameObject, LayerMask.NameToLayer("UI") );

				// Two separate counters are kept under code+100000 and code+2100000. Any positive
				// value switches the matching label to its NEXT text; 0 or a missing value keeps
				// the first text.
				int iCount = QuestPreference.GetCount(m_iQuestCode + 100000,0);
				if(iCount > 0)
					m_tStateTex[0].text = pText.m_Text.CRY_SPEAK_1_NEXT;
				else
					m_tStateTex[0].text = pText.m_Text.CRY_SPEAK_1;

				iCount = QuestPreference.GetCount(m_iQuestCode + 2100000,0);
				if(iCount > 0)
					m_tStateTex[1].text = pText.m_Text.CRY_SPEAK_2_NEXT;
				else
					m_tStateTex[1].text = pText.m_Text.CRY_SPEAK_2;
			}
			break;
		case 1702:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );

				// Percent is protein divided by the maximum nutrient for the player's level, times
				// 100, cut down by the int cast. For example, 30 of 120 gives 0.25 and shows "25%
				// / 80%".
				float fCurrentNutri = pBaby.m_fNutri[(int)define.eNutri.NUTRI_PROTEIN];
				float fMaxNutri = m_pFW.GetMaxNutri(pUser.GetLv());
				float fRate = fCurrentNutri / fMaxNutri;
				int iPercent = (int)(fRate * 100.0f);
				string pStr = iPercent.ToString() + "% / 80%";
				m_tStateTex[0].text = pText.GetParamString( pText.m_Text.CURRENT_PROTEIN, pStr );
			}
			break;
		case 1703:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );

				// m_iHappy is printed as it is, so it is expected to be a percent already.
				string pStr = pBaby.m_iHappy.ToString() + "% / 90%";
				m_tStateTex[0].text = pText.GetParamString( pText.m_Text.CURRENT_HAPPY, pStr );
			}
			break;
		case 1901:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );

				// The stored count works as a baseline: progress is the friend coin total minus
				// it. For example, a total of 1,500 with 700 stored shows "800 / 1,000".
				int iCount = QuestPreference.GetCount(m_iQuestCode, 0);
				int iTotal = pUser.GetCoinFromFriend();
				int iCollectCount = iTotal - iCount;
				string pCountStr = Func.GetCommaNumber(iCollectCount) + " / 1,000";
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.TOTAL_COLLECTED_COIN, pCountStr );
			}
			break;
		case 2101:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );

				int iCount = QuestPreference.GetCount(m_iQuestCode, 0);
				int iTotalCount = 0;
				// Adds GetGranulCountFromFriend over the first four eNeed values (0 to 3), then
				// subtracts the stored baseline as in case 1901.
				for(int i=0; i<4; i++)
				{
					define.eNeed eNeedKind = (define.eNeed)i;
					iTotalCount += pUser.GetGranulCountFromFriend(eNeedKind);
				}

				int iCollectCount = iTotalCount - iCount;
				string pCountStr = Func.GetCommaNumber(iCollectCount) + pText.m_Text.COUNT + " / 5" + pText.m_Text.COUNT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.CURRENT_TOGETHER_GRANULATION, pCountStr );
			}
			break;
		case 2301:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );

				int iCount = QuestPreference.GetCount(m_iQuestCode, 0);
				string pCountStr = Func.GetCommaNumber(iCount) + pText.m_Text.COUNT + " / 3" + pText.m_Text.COUNT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.CURRENT_TOGETHER_GRANULATION2, pCountStr );
			}
			break;
		case 2603:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );

				int iCount = QuestPreference.GetCount(m_iQuestCode, 0);
				string pCountStr = Func.GetCommaNumber(iCount) + pText.m_Text.WIN + " / 3" + pText.m_Text.WIN;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.SHOWOFF_WIN, pCountStr );
			}
			break;
		case 2702:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );

				int iCount = 0;
				// Here the default is -1, so a key that was never written can be told apart from a
				// stored 0. Each of the three keys (code, code+100000, code+200000) adds one as
				// soon as it exists, whatever its value.
				if(QuestPreference.GetCount(m_iQuestCode, -1) != -1)
					iCount++;
				if(QuestPreference.GetCount(m_iQuestCode + 100000, -1) != -1)
					iCount++;
				if(QuestPreference.GetCount(m_iQuestCode + 200000, -1) != -1)
					iCount++;
				string pCountStr = Func.GetCommaNumber(iCount) + pText.m_Text.COUNT + " / 3" + pText.m_Text.COUNT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.SCHOOL_INFO_CHECK, pCountStr );
			}
			break;
		case 2802:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );

				// Same percent rule as case 1702, but for vitamin, and it uses the PERCENT text
				// instead of "%".
				float fCurrentNutri = pBaby.m_fNutri[(int)define.eNutri.NUTRI_VITAMIN];
				int iMaxNutri = m_pFW.GetMaxNutri(pUser.GetLv());
				int iPercent = (int)((fCurrentNutri / iMaxNutri) * 100);

				string pStr = iPercent.ToString() + pText.m_Text.PERCENT + " / 80" + pText.m_Text.PERCENT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.CURRENT_VITAMIN_PERCENT, pStr );
			}
			break;
		case 3202:
			{
				// Time left in a 24-hour window: 86,400 seconds minus the seconds QuestPreference
				// reports for this quest. For example, 3,600 s elapsed leaves 82,800, which
				// GetDayHourMinSecFromSec formats with the "d", "h", "m" and "s" units.
				long fFlowSec = QuestPreference.GetFlowTime( m_iQuestCode );
				long fLeftSec = 24 * 60 * 60 - fFlowSec;
				int iCount = QuestPreference.GetCount(m_iQuestCode, 0);

				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				Func.ChangeLayer( m_tStateTex[1].gameObject, LayerMask.NameToLayer("UI") );

				string pTime = Func.GetDayHourMinSecFromSec(fLeftSec, "d", "h", "m", "s");
				m_tStateTex [0].text = pText.GetParamString (pText.m_Text.LEFT_TIME, pTime);

				pTime = Func.GetCommaNumber(iCount) + " / 30,000";
				m_tStateTex [1].text = pText.GetParamString (pText.m_Text.TOTAL_COLLECTED_COIN, pTime);
			}
			break;
		case 3301:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );

				int iCount = QuestPreference.GetCount( m_iQuestCode, 0 );
				string pCountStr = Func.GetCommaNumber(iCount) + " / 5,000";
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.TOTAL_COLLECTED_COIN, pCountStr );
			}
			break;
		case 3303:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );

				int iCount = QuestPreference.GetCount( m_iQuestCode, 0 );
				string pCountStr = Func.GetCommaNumber(iCount) + pText.m_Text.COUNT + " / 4" + pText.m_Text.COUNT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.VIEW_COUNT, pCountStr );
			}
			break;
		case 3401:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				Func.ChangeLayer( m_tStateTex[1].gameObject, LayerMask.NameToLayer("UI") );

				// Two counters for one quest: code+100000 feeds the first label and the plain code
				// feeds the second.
				int iInduction = QuestPreference.GetCount (m_iQuestCode + 100000, 0);
				int iDish = QuestPreference.GetCount( m_iQuestCode, 0 );
				string pStr = Func.GetCommaNumber(iInduction) + pText.m_Text.COUNT + " / 1" + pText.m_Text.COUNT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.INDUCTION_USE_COUNT, pStr );
				pStr = Func.GetCommaNumber(iDish) + pText.m_Text.COUNT + " / 1" + pText.m_Text.COUNT;
				m_tStateTex[1].text = pText.GetParamString ( pText.m_Text.DISHWASHER_USE_COUNT, pStr );
			}
			break;
		case 3501:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				Func.ChangeLayer( m_tStateTex[1].gameObject, LayerMask.NameToLayer("UI") );

				int iSalmon = QuestPreference.GetCount(m_iQuestCode + 100000, 0);
				int iHam = QuestPreference.GetCount(m_iQuestCode + 2100000, 0);
				string pStr = Func.GetCommaNumber(iSalmon) + pText.m_Text.COUNT + " / 1" + pText.m_Text.COUNT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.SALMON_STEAK, pStr );
				pStr = Func.GetCommaNumber(iHam) + pText.m_Text.COUNT + " / 1" + pText.m_Text.COUNT;
				m_tStateTex[1].text = pText.GetParamString ( pText.m_Text.HAM_STEAK, pStr );
			}
			break;
		case 3601:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );

				// This case reads the counter at code+1000000, not at the plain code.
				int iCount = QuestPreference.GetCount(m_iQuestCode + 1000000, 0);
				string pStr = Func.GetCommaNumber(iCount) + pText.m_Text.COUNT + " / 3" + pText.m_Text.COUNT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.DISHWASHER_USE_COUNT, pStr );
			}
			break;
		case 3603:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );

				int iCount = QuestPreference.GetCount(m_iQuestCode + 100000, 0);
				string pStr = Func.GetCommaNumber(iCount) + pText.m_Text.COUNT + " / 1" + pText.m_Text.COUNT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.SCHOOL_WIN_COUNT, pStr );
			}
			break;
		case 3703:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );

				int iCount = QuestPreference.GetCount( m_iQuestCode, 0 );
				string pStr = Func.GetCommaNumber(iCount) + pText.m_Text.COIN + " / 5,000" + pText.m_Text.COIN;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.SCHOOL_HELP_COIN, pStr );
			}
			break;
		case 3801:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );

				// The stored counter holds an eStat value rather than a count. A value outside the
				// four handled stats leaves the stat name empty in TARGET_STAT.
				define.eStat eStat = (define.eStat)QuestPreference.GetCount(m_iQuestCode, 0);
				string pStr = string.Empty;
				switch(eStat)
				{
				case define.eStat.STAT_HEALTH:	pStr = pText.m_Text.HEALTH;	break;
				case define.eStat.STAT_INT:		pStr = pText.m_Text.INTELL;	break;
				case define.eStat.STAT_CHARM:	pStr = pText.m_Text.CHARM;	break;
				case define.eStat.STAT_TENA:	pStr = pText.m_Text.TENA;	break;
				}
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.TARGET_STAT, pStr );
			}
			break;
		case 3803:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );

				int iCount = 0;
				// Total of the four counters at code plus 100000, 200000, 300000 and 400000, shown
				// against a goal of 2.
				iCount += QuestPreference.GetCount( m_iQuestCode + 100000, 0 );
				iCount += QuestPreference.GetCount( m_iQuestCode + 200000, 0 );
				iCount += QuestPreference.GetCount( m_iQuestCode + 300000, 0 );
				iCount += QuestPreference.GetCount( m_iQuestCode + 400000, 0 );
				string pStr = Func.GetCommaNumber(iCount) + pText.m_Text.COUNT + " / 2" + pText.m_Text.COUNT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.HEART_TIME_10MIN_GRANULATION_COUNT, pStr );
			}
			break;
		case 3902:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );

				int iCount = QuestPreference.GetCount(m_iQuestCode, 0);
				string pCountStr = Func.GetCommaNumber(iCount) + pText.m_Text.WIN + " / 5" + pText.m_Text.WIN;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.SHOWOFF_WIN, pCountStr );
			}
			break;
		case 4001:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				Func.ChangeLayer( m_tStateTex[1].gameObject, LayerMask.NameToLayer("UI") );

				int iSleepCount = QuestPreference.GetCount(m_iQuestCode, 0);
				int iCleanCount = QuestPreference.GetCount(m_iQuestCode + 100000, 0);
				string pStr = Func.GetCommaNumber(iSleepCount) + pText.m_Text.COUNT + " / 2" + pText.m_Text.COUNT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.HEART_TIME_10MIN_SLEEP_COUNT, pStr );
				pStr = Func.GetCommaNumber(iCleanCount) + pText.m_Text.COUNT + " / 2" + pText.m_Text.COUNT;
				m_tStateTex[1].text = pText.GetParamString ( pText.m_Text.HEART_TIME_10MIN_CLEAN_COUNT, pStr );
			}
			break;
		case 4101:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				
				int iCount = QuestPreference.GetCount(m_iQuestCode, 0);
				string pStr = Func.GetCommaNumber(iCount) + pText.m_Text.COUNT2 + " / 5" + pText.m_Text.COUNT2;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.BRONZE_COOK_COUNT, pStr );
			}
			break;
		case 4102:
			{
				long fFlowSec = QuestPreference.GetFlowTime( m_iQuestCode );
				long fLeftSec = 24 * 60 * 60 - fFlowSec;
				int iCount = QuestPreference.GetCount(m_iQuestCode, 0);
				
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				Func.ChangeLayer( m_tStateTex[1].gameObject, LayerMask.NameToLayer("UI") );
				
				string pTime = Func.GetDayHourMinSecFromSec(fLeftSec, "d", "h", "m", "s");
				m_tStateTex [0].text = pText.GetParamString (pText.m_Text.LEFT_TIME, pTime);
				
				pTime = Func.GetCommaNumber(iCount) + " / 50,000";
				m_tStateTex [1].text = pText.GetParamString (pText.m_Text.TOTAL_COLLECTED_COIN, pTime);
			}
			break;
		case 4203:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				
				int iCount = QuestPreference.GetCount( m_iQuestCode, 0 );
				string pCountStr = Func.GetCommaNumber(iCount) + pText.m_Text.COIN + " / 10,000" + pText.m_Text.COIN;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.SCHOOL_HELP_COIN, pCountStr );
			}
			break;
		case 4402:
			{
				long fFlowSec = QuestPreference.GetFlowTime( m_iQuestCode );
				long fLeftSec = 24 * 60 * 60 - fFlowSec;
				int iCount = QuestPreference.GetCount(m_iQuestCode, 0);
				
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				Func.ChangeLayer( m_tStateTex[1].gameObject, LayerMask.NameToLayer("UI") );
				
				string pTime = Func.GetDayHourMinSecFromSec(fLeftSec, "d", "h", "m", "s");
				m_tStateTex [0].text = pText.GetParamString (pText.m_Text.LEFT_TIME, pTime);
				
				pTime = Func.GetCommaNumber(iCount) + " / 100,000";
				m_tStateTex [1].text = pText.GetParamString (pText.m_Text.TOTAL_COLLECTED_COIN, pTime);
			}
			break;
		case 4403:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				
				int iCount = QuestPreference.GetCount(m_iQuestCode + 1000000, 0);
				string pStr = Func.GetCommaNumber(iCount) + pText.m_Text.COUNT + " / 5" + pText.m_Text.COUNT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.WASHER_USE_COUNT, pStr );
			}
			break;
		case 4702:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );

				int iCount = QuestPreference.GetCount(m_iQuestCode, 0);
				// A count of 0, 1 or 2 fills none, the first, or both marks. Any other value
				// leaves the label empty, since it was cleared at the top of this pass.
				if(iCount == 0)
				{
					string pStr = pText.GetParamString ( pText.m_Text.SILVER_MEAL_AND_DISHWASH, "( )" , "( )" );
					m_tStateTex[0].text = pStr;
				}
				else if(iCount == 1)
				{
					string pStr = pText.GetParamString ( pText.m_Text.SILVER_MEAL_AND_DISHWASH, "(O)" , "( )" );
					m_tStateTex[0].text = pStr;
				}
				else if(iCount == 2)
				{
					string pStr = pText.GetParamString(pText.m_Text.SILVER_MEAL_AND_DISHWASH, "(O)", "(O)");
					m_tStateTex[0].text = pStr;
				}
			}
			break;
		case 4703:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				Func.ChangeLayer( m_tStateTex[1].gameObject, LayerMask.NameToLayer("UI") );

				int iCount = QuestPreference.GetCount( m_iQuestCode, 0 );
				string pStr = Func.GetCommaNumber(iCount) + pText.m_Text.COIN + " / 15,000" + pText.m_Text.COIN;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.FRIEND_HELP_COIN, pStr );

				// The second label uses the baseline pattern: the current friend coin total minus
				// the value stored at code+100000.
				iCount = pUser.GetCoinFromFriend() - QuestPreference.GetCount( m_iQuestCode + 100000, 0 );
				pStr = Func.GetCommaNumber(iCount) + pText.m_Text.COIN + " / 15,000" + pText.m_Text.COIN;
				m_tStateTex[1].text = pText.GetParamString ( pText.m_Text.FRIEND_HELP_COIN2, pStr );
			}
			break;
		case 4802:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );

				// Adds the counters at code+1000000 and code+3000000 into one count.
				int iCount = QuestPreference.GetCount(m_iQuestCode + 1000000, 0);
				iCount += QuestPreference.GetCount(m_iQuestCode + 3000000, 0);
				string pCountStr = Func.GetCommaNumber(iCount) + pText.m_Text.COUNT + " / 3" + pText.m_Text.COUNT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.COOK_COUNT, pCountStr );
			}
			break;
		case 4803:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );

				// Reads the literal key 104803, which equals this code plus 100000.
				int iCount = QuestPreference.GetCount(104803, 0);
				string pCountStr = Func.GetCommaNumber(iCount) + pText.m_Text.COUNT + " / 2" + pText.m_Text.COUNT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.SCHOOL_WIN_COUNT, pCountStr );
			}
			break;
		case 4901:
			{
				long fFlowSec = QuestPreference.GetFlowTime( m_iQuestCode );
				long fLeftSec = 24 * 60 * 60 - fFlowSec;
				int iCount = QuestPreference.GetCount(m_iQuestCode, 0);
				
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				Func.ChangeLayer( m_tStateTex[1].gameObject, LayerMask.NameToLayer("UI") );
				
				string pTime = Func.GetDayHourMinSecFromSec(fLeftSec, "d", "h", "m", "s");
				m_tStateTex [0].text = pText.GetParamString (pText.m_Text.LEFT_TIME, pTime);
				
				pTime = Func.GetCommaNumber(iCount) + " / 200,000";
				m_tStateTex [1].text = pText.GetParamString (pText.m_Text.TOTAL_COLLECTED_COIN, pTime);
			}
			break;
		case 4902:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );

				int iCount = QuestPreference.GetCount(m_iQuestCode, 0);
				string pCountStr = Func.GetCommaNumber(iCount) + pText.m_Text.COUNT2 + " / 7" + pText.m_Text.COUNT2;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.SILVER_MORE_COOK_COUNT, pCountStr );
			}
			break;
		case 5001:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );

				// The plain code stores which stat is the target, and code+100000 stores the
				// target value. The current value is read from pBaby.m_iStat at that stat's index,
				// so the stored eStat must be a valid index into m_iStat.
				define.eStat eStat = (define.eStat)QuestPreference.GetCount(m_iQuestCode, 0);
				int iTargetStat = QuestPreference.GetCount(m_iQuestCode + 100000, 0);
				int iCurrentStat = pBaby.m_iStat[(int)eStat];

				string pStr = string.Empty;
				switch(eStat)
				{
				case define.eStat.STAT_HEALTH:	pStr = pText.m_Text.HEALTH;	break;
				case define.eStat.STAT_INT:		pStr = pText.m_Text.INTELL;	break;
				case define.eStat.STAT_CHARM:	pStr = pText.m_Text.CHARM;	break;
				case define.eStat.STAT_TENA:	pStr = pText.m_Text.TENA;	break;
				}
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.TARGET_STAT2, pStr,
				                                            Func.GetCommaNumber(iCurrentStat) + " / " + Func.GetCommaNumber(iTargetStat) );
			}
			break;
		case 5203:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				
				int iCount = QuestPreference.GetCount( m_iQuestCode, 0 );
				string pCountStr = Func.GetCommaNumber(iCount) + pText.m_Text.COIN + " / 20,000" + pText.m_Text.COIN;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.SCHOOL_HELP_COIN2, pCountStr );
			}
			break;
		case 5301:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				
				int iCount = QuestPreference.GetCount(m_iQuestCode, 0);
				// A missing value reads as 0 here, which already marks the first step. Only a
				// stored -1 leaves all four marks empty, and 3 fills all four. Values outside -1
				// to 3 leave the label blank.
				if(iCount == -1)
				{
					string pStr = pText.GetParamString ( pText.m_Text.GRANULATION_FLOW, "( )" , "( )", "( )" , "( )" );
					m_tStateTex[0].text = pStr;
				}
				else if(iCount == 0)
				{
					string pStr = pText.GetParamString ( pText.m_Text.GRANULATION_FLOW, "(O)" , "( )", "( )" , "( )" );
					m_tStateTex[0].text = pStr;
				}
				else if(iCount == 1)
				{
					string pStr = pText.GetParamString ( pText.m_Text.GRANULATION_FLOW, "(O)" , "(O)", "( )" , "( )" );
					m_tStateTex[0].text = pStr;
				}
				else if(iCount == 2)
				{
					string pStr = pText.GetParamString(pText.m_Text.GRANULATION_FLOW, "(O)", "(O)", "(O)", "( )");
					m_tStateTex[0].text = pStr;
				}
				else if(iCount == 3)
				{
					string pStr = pText.GetParamString(pText.m_Text.GRANULATION_FLOW, "(O)", "(O)", "(O)", "(O)");
					m_tStateTex[0].text = pStr;
				}
			}
			break;
		case 5302:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );

				int iCount = QuestPreference.GetCount(m_iQuestCode, 0);
				string pStr = Func.GetCommaNumber(iCount) + pText.m_Text.COUNT + " / 10" + pText.m_Text.COUNT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.PLAYROOM_CLEAN_COUNT, pStr );
			}
			break;
		case 5303:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );

				// Baseline pattern again: the school coin total minus the value stored when
				// counting began. For example, 25,000 total with 10,000 stored shows "15,000 /
				// 20,000".
				int iStartCoin = QuestPreference.GetCount(m_iQuestCode, 0);
				int iAddCoin = pUser.GetCoinFromSchool();
				int iCurrentCoin = iAddCoin - iStartCoin;

				string pStr = Func.GetCommaNumber(iCurrentCoin) + " / 20,000";
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.SCHOOL_HELP_COIN3, pStr );
			}
			break;
		case 5401:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				
				int iCount = QuestPreference.GetCount(m_iQuestCode, 0);
				string pStr = Func.GetCommaNumber(iCount) + pText.m_Text.COUNT + " / 8" + pText.m_Text.COUNT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.VIEW_COUNT, pStr );
			}
			break;
		case 5402:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				
				int iCount = QuestPreference.GetCount(m_iQuestCode + 1000000, 0);
				iCount += QuestPreference.GetCount(m_iQuestCode + 3000000, 0);
				string pCountStr = Func.GetCommaNumber(iCount) + pText.m_Text.COUNT + " / 3" + pText.m_Text.COUNT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.COOK_COUNT2, pCountStr );
			}
			break;
		case 5403:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				
				int iCount = QuestPreference.GetCount(105403, 0);
				string pCountStr = Func.GetCommaNumber(iCount) + pText.m_Text.COUNT + " / 5" + pText.m_Text.COUNT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.SCHOOL_WIN_COUNT, pCountStr );
			}
			break;
		case 5501:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				
				define.eStat eStat = (define.eStat)QuestPreference.GetCount(m_iQuestCode, 0);
				int iTargetStat = QuestPreference.GetCount(m_iQuestCode + 100000, 0);
				int iCurrentStat = pBaby.m_iStat[(int)eStat];
				
				string pStr = string.Empty;
				switch(eStat)
				{
				case define.eStat.STAT_HEALTH:	pStr = pText.m_Text.HEALTH;	break;
				case define.eStat.STAT_INT:		pStr = pText.m_Text.INTELL;	break;
				case define.eStat.STAT_CHARM:	pStr = pText.m_Text.CHARM;	break;
				case define.eStat.STAT_TENA:	pStr = pText.m_Text.TENA;	break;
				}
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.TARGET_STAT2, pStr,
				                                            Func.GetCommaNumber(iCurrentStat) + " / " + Func.GetCommaNumber(iTargetStat) );
			}
			break;
		case 5502:
			{
				long fFlowSec = QuestPreference.GetFlowTime( m_iQuestCode );
				long fLeftSec = 24 * 60 * 60 - fFlowSec;
				int iCount = QuestPreference.GetCount(m_iQuestCode, 0);
				
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				Func.ChangeLayer( m_tStateTex[1].gameObject, LayerMask.NameToLayer("UI") );
				
				string pTime = Func.GetDayHourMinSecFromSec(fLeftSec, "d", "h", "m", "s");
				m_tStateTex [0].text = pText.GetParamString (pText.m_Text.LEFT_TIME, pTime);
				
				pTime = Func.GetCommaNumber(iCount) + " / 500,000";
				m_tStateTex [1].text = pText.GetParamString (pText.m_Text.TOTAL_COLLECTED_COIN, pTime);
			}
			break;
		case 5503:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );

				// The five keys of quest 5301 (5301, and 5301 plus 100000 to 400000) are added up
				// only to tell whether any of them were written. If all are 0, the four-mark
				// GRANULATION_FLOW text is shown with every mark empty.
				int iBeginCount = QuestPreference.GetCount(5301, 0);
				iBeginCount += QuestPreference.GetCount(105301, 0);
				iBeginCount += QuestPreference.GetCount(205301, 0);
				iBeginCount += QuestPreference.GetCount(305301, 0);
				iBeginCount += QuestPreference.GetCount(405301, 0);
				if(iBeginCount == 0)
				{
					string pStr = pText.GetParamString ( pText.m_Text.GRANULATION_FLOW, "( )" , "( )", "( )" , "( )" );
					m_tStateTex[0].text = pStr;
				}
				else
				{
					// Otherwise each of the five marks is filled only when this quest's key at
					// code plus 0 to 400000 holds exactly 1; any other value, including 2, leaves
					// it empty.
					string pStr01 = "( )"; if (QuestPreference.GetCount(m_iQuestCode, 0) == 1) pStr01 = "(O)";
					string pStr02 = "( )"; if (QuestPreference.GetCount(m_iQuestCode + 100000, 0) == 1) pStr02 = "(O)";
					string pStr03 = "( )"; if (QuestPreference.GetCount(m_iQuestCode + 200000, 0) == 1) pStr03 = "(O)";
					string pStr04 = "( )"; if (QuestPreference.GetCount(m_iQuestCode + 300000, 0) == 1) pStr04 = "(O)";
					string pStr05 = "( )"; if (QuestPreference.GetCount(m_iQuestCode + 400000, 0) == 1) pStr05 = "(O)";
					string pStr = pText.GetParamString ( pText.m_Text.ALL_GRANULATION_CHECK, pStr01, pStr02, pStr03, pStr04, pStr05 );
					m_tStateTex[0].text = pStr;
				}
			}
			break;
		case 5602:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );

				int iCount = QuestPreference.GetCount(m_iQuestCode + 1000000, 0);
				iCount += QuestPreference.GetCount(m_iQuestCode + 3000000, 0);
				string pCountStr = Func.GetCommaNumber(iCount) + pText.m_Text.COUNT + " / 5" + pText.m_Text.COUNT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.GOLD_MORE_COOK_COUNT, pCountStr );
			}
			break;
		case 5603:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );

				int iCount = QuestPreference.GetCount(m_iQuestCode, 0);
				string pCountStr = Func.GetCommaNumber(iCount) + pText.m_Text.COUNT + " / 5" + pText.m_Text.COUNT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.QUIZ_WIN, pCountStr );
			}
			break;
		case 5702:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				
				int iCount = QuestPreference.GetCount(m_iQuestCode, 0);
				string pStr = Func.GetCommaNumber(iCount) + pText.m_Text.COUNT + " / 10" + pText.m_Text.COUNT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.HEART_TIME_10MIN_GRANULATION_COUNT, pStr );
			}
			break;
		case 5902:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				
				int iCount = QuestPreference.GetCount(m_iQuestCode, 0);
				string pStr = Func.GetCommaNumber(iCount) + pText.m_Text.COUNT + " / 5" + pText.m_Text.COUNT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.HEART_TIME_10MIN_CLEAN_COUNT, pStr );
			}
			break;
		case 5903:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				
				int iCount = QuestPreference.GetCount(m_iQuestCode, 0);
				string pStr = Func.GetCommaNumber(iCount) + pText.m_Text.COUNT + " / 3" + pText.m_Text.COUNT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.CLEAN_GRANULATION, pStr );
			}
			break;
		case 6001:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				
				int iCount = QuestPreference.GetCount(m_iQuestCode, 0);
				string pStr = Func.GetCommaNumber(iCount) + pText.m_Text.COUNT + " / 10" + pText.m_Text.COUNT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.HEART_TIME_10MIN_TOILET_COUNT, pStr );
			}
			break;
		case 6002:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				
				int iCount = QuestPreference.GetCount(m_iQuestCode + 100000, 0);
				string pCountStr = Func.GetCommaNumber(iCount) + " / 30,000";
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.HELPED_COIN, pCountStr );
			}
			break;
		case 6102:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				
				define.eStat eStat = (define.eStat)QuestPreference.GetCount(m_iQuestCode, 0);
				int iTargetStat = QuestPreference.GetCount(m_iQuestCode + 100000, 0);
				int iCurrentStat = pBaby.m_iStat[(int)eStat];
				
				string pStr = string.Empty;
				switch(eStat)
				{
				case define.eStat.STAT_HEALTH:	pStr = pText.m_Text.HEALTH;	break;
				case define.eStat.STAT_INT:		pStr = pText.m_Text.INTELL;	break;
				case define.eStat.STAT_CHARM:	pStr = pText.m_Text.CHARM;	break;
				case define.eStat.STAT_TENA:	pStr = pText.m_Text.TENA;	break;
				}
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.TARGET_STAT2, pStr,
				                                            Func.GetCommaNumber(iCurrentStat) + " / " + Func.GetCommaNumber(iTargetStat) );
			}
			break;
		case 6103:
			{
				long fFlowSec = QuestPreference.GetFlowTime( m_iQuestCode );
				long fLeftSec = 24 * 60 * 60 - fFlowSec;
				int iCount = QuestPreference.GetCount(m_iQuestCode, 0);
				
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				Func.ChangeLayer( m_tStateTex[1].gameObject, LayerMask.NameToLayer("UI") );
				
				string pTime = Func.GetDayHourMinSecFromSec(fLeftSec, "d", "h", "m", "s");
				m_tStateTex [0].text = pText.GetParamString (pText.m_Text.LEFT_TIME, pTime);
				
				pTime = Func.GetCommaNumber(iCount) + " / 1,000,000";
				m_tStateTex [1].text = pText.GetParamString (pText.m_Text.TOTAL_COLLECTED_COIN, pTime);
			}
			break;
		case 6201:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				
				int iCount = QuestPreference.GetCount( m_iQuestCode, 0 );
				string pStr = Func.GetCommaNumber(iCount) + pText.m_Text.COUNT + " / 3" + pText.m_Text.COUNT;
				// Unlike the other cases, the count string is shown directly, without a
				// GetParamString template.
				m_tStateTex[0].text = pStr;
			}
			break;
		case 6202:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				Func.ChangeLayer( m_tStateTex[1].gameObject, LayerMask.NameToLayer("UI") );

				int iCount = QuestPreference.GetCount( m_iQuestCode + 100000, 0 );
				string pStr = Func.GetCommaNumber(iCount) + pText.m_Text.COUNT + " / 3" + pText.m_Text.COUNT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.GOLD_PLAY_COUNT, pStr );

				iCount = QuestPreference.GetCount( m_iQuestCode + 2100000, 0 );
				pStr = Func.GetCommaNumber(iCount) + pText.m_Text.COUNT + " / 3" + pText.m_Text.COUNT;
				m_tStateTex[1].text = pText.GetParamString ( pText.m_Text.PLAYROOM_CLEAN_COUNT, pStr );
			}
			break;
		case 6203:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				
				int iCount = QuestPreference.GetCount( m_iQuestCode, 0 );
				string pStr = Func.GetCommaNumber(iCount) + pText.m_Text.COUNT + " / 3" + pText.m_Text.COUNT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.GOLD_MEAL_COUNT, pStr );
			}
			break;
		case 6301:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				
				int iCount = QuestPreference.GetCount( m_iQuestCode + 100000, 0 );
				string pCountStr = Func.GetCommaNumber(iCount) + " / 50,000";
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.HELPED_COIN, pCountStr );
			}
			break;
		case 6302:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				
				int iCount = QuestPreference.GetCount(m_iQuestCode + 1100000, 0);
				// Adds the counters at code+1100000 and code+31000000 into one count.
				iCount += QuestPreference.GetCount(m_iQuestCode + 31000000, 0);
				string pCountStr = Func.GetCommaNumber(iCount) + pText.m_Text.COUNT + " / 10" + pText.m_Text.COUNT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.GOLD_MORE_COOK_COUNT, pCountStr );
			}
			break;
		case 6402:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				
				int iCount = QuestPreference.GetCount(m_iQuestCode + 0, 0);
				string pStr = Func.GetCommaNumber(iCount) + pText.m_Text.COUNT + " / 5" + pText.m_Text.COUNT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.GOLD_MORE_COOK_COUNT2, pStr );
			}
			break;
		case 6501:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				
				int iCount = QuestPreference.GetCount(m_iQuestCode, 0);
				string pStr = Func.GetCommaNumber(iCount) + pText.m_Text.COUNT + " / 30" + pText.m_Text.COUNT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.HEART_TIME_GRANULATION_COUNT, pStr );
			}
			break;
		case 6502:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				
				int iCount = QuestPreference.GetCount(m_iQuestCode + 1000000, 0);
				iCount += QuestPreference.GetCount(m_iQuestCode + 3000000, 0);
				string pCountStr = Func.GetCommaNumber(iCount) + pText.m_Text.COUNT + " / 5" + pText.m_Text.COUNT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.COOK_COUNT3, pCountStr );
			}
			break;
		case 6503:
			{
				long fFlowSec = QuestPreference.GetFlowTime( m_iQuestCode );
				long fLeftSec = 24 * 60 * 60 - fFlowSec;
				int iCount = QuestPreference.GetCount(m_iQuestCode, 0);
				
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				Func.ChangeLayer( m_tStateTex[1].gameObject, LayerMask.NameToLayer("UI") );
				
				string pTime = Func.GetDayHourMinSecFromSec(fLeftSec, "d", "h", "m", "s");
				m_tStateTex [0].text = pText.GetParamString (pText.m_Text.LEFT_TIME, pTime);
				
				pTime = Func.GetCommaNumber(iCount) + " / 2,000,000";
				m_tStateTex [1].text = pText.GetParamString (pText.m_Text.TOTAL_COLLECTED_COIN, pTime);
			}
			break;
		case 6601:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				Func.ChangeLayer( m_tStateTex[1].gameObject, LayerMask.NameToLayer("UI") );
				Func.ChangeLayer( m_tStateTex[2].gameObject, LayerMask.NameToLayer("UI") );
				Func.ChangeLayer( m_tStateTex[3].gameObject, LayerMask.NameToLayer("UI") );

				// The target for each stat is kept at code plus 100000, 200000, 300000 and 400000,
				// in HEALTH, INT, CHARM, TENA order.
				int iTargetStat = QuestPreference.GetCount(m_iQuestCode + 100000, 0);
				int iCurrentStat = pBaby.m_iStat[(int)define.eStat.STAT_HEALTH];
				// Writes each label by eStat index, which assumes STAT_HEALTH to STAT_TENA
				// map to slots 0 to 3 made visible above.
				m_tStateTex[(int)define.eStat.STAT_HEALTH].text =  pText.m_Text.HEALTH + " : " +
					Func.GetCommaNumber(iCurrentStat) + " / " + Func.GetCommaNumber(iTargetStat);
				
				iTargetStat = QuestPreference.GetCount(m_iQuestCode + 200000, 0);
				iCurrentStat = pBaby.m_iStat[(int)define.eStat.STAT_INT];
				m_tStateTex[(int)define.eStat.STAT_INT].text = pText.m_Text.INTELL + " : " +
					Func.GetCommaNumber(iCurrentStat) + " / " + Func.GetCommaNumber(iTargetStat);
				
				iTargetStat = QuestPreference.GetCount(m_iQuestCode + 300000, 0);
				iCurrentStat = pBaby.m_iStat[(int)define.eStat.STAT_CHARM];
				m_tStateTex[(int)define.eStat.STAT_CHARM].text = pText.m_Text.CHARM + " : " +
					Func.GetCommaNumber(iCurrentStat) + " / " + Func.GetCommaNumber(iTargetStat);
				
				iTargetStat = QuestPreference.GetCount(m_iQuestCode + 400000, 0);
				iCurrentStat = pBaby.m_iStat[(int)define.eStat.STAT_TENA];
				m_tStateTex[(int)define.eStat.STAT_TENA].text = pText.m_Text.TENA + " : " +
					Func.GetCommaNumber(iCurrentStat) + " / " + Func.GetCommaNumber(iTargetStat);
			}
			break;
		case 6602:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );

				int iCount = QuestPreference.GetCount(m_iQuestCode, 0);
				string pStr = Func.GetCommaNumber(iCount) + pText.m_Text.COUNT + " / 5" + pText.m_Text.COUNT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.DIA_GRANULATION, pStr );
			}
			break;
		case 6603:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				
				int iCount = QuestPreference.GetCount(m_iQuestCode, 0);
				string pStr = Func.GetCommaNumber(iCount) + pText.m_Text.COUNT + " / 20" + pText.m_Text.COUNT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.QUIZ_ACCUM_WIN, pStr );
			}
			break;
		case 6701:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				Func.ChangeLayer( m_tStateTex[1].gameObject, LayerMask.NameToLayer("UI") );

				// The literal keys 6701 and 2106701 are this code and code+2100000. The wall count
				// goes to slot 0 and the first count goes to slot 1.
				int iFirstCount = QuestPreference.GetCount(6701, 0);
				int iWallCount = QuestPreference.GetCount(2106701, 0);
				
				string pStr = Func.GetCommaNumber(iWallCount) + pText.m_Text.COUNT + " / 1" + pText.m_Text.COUNT;
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.SCHOOL_WALL_CHAT, pStr );
				pStr = Func.GetCommaNumber(iFirstCount) + pText.m_Text.COUNT + " / 10" + pText.m_Text.COUNT;
				m_tStateTex[1].text = pText.GetParamString ( pText.m_Text.FRIEND_CHAT, pStr );
			}
			break;
		case 6702:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );
				Func.ChangeLayer( m_tStateTex[1].gameObject, LayerMask.NameToLayer("UI") );
				Func.ChangeLayer( m_tStateTex[2].gameObject, LayerMask.NameToLayer("UI") );
				Func.ChangeLayer( m_tStateTex[3].gameObject, LayerMask.NameToLayer("UI") );
				
				// Uses the eStat indexes only as slot numbers 0 to 3, for four counters at code
				// plus 100000 to 400000 that are not stats.
				int iCount = QuestPreference.GetCount(m_iQuestCode + 100000, 0);
				m_tStateTex[(int)define.eStat.STAT_HEALTH].text = pText.GetParamString(pText.m_Text.MEAL_COUNT, Func.GetCommaNumber(iCount) + " / 5");
				
				iCount = QuestPreference.GetCount(m_iQuestCode + 200000, 0);
				m_tStateTex[(int)define.eStat.STAT_INT].text = pText.GetParamString(pText.m_Text.SLEEP_COUNT, Func.GetCommaNumber(iCount) + " / 5");
				
				iCount = QuestPreference.GetCount(m_iQuestCode + 300000, 0);
				m_tStateTex[(int)define.eStat.STAT_CHARM].text = pText.GetParamString(pText.m_Text.CLEAN_COUNT, Func.GetCommaNumber(iCount) + " / 5");
				
				iCount = QuestPreference.GetCount(m_iQuestCode + 400000, 0);
				m_tStateTex[(int)define.eStat.STAT_TENA].text = pText.GetParamString(pText.m_Text.TOILET_COUNT, Func.GetCommaNumber(iCount) + " / 5");
			}
			break;
		case 6803:
			{
				Func.ChangeLayer( m_tStateTex[0].gameObject, LayerMask.NameToLayer("UI") );

				ExpTable pTable = m_pFW.GetSave(define.eSave.EXP) as ExpTable;
				// Progress is measured from the experience needed for level 58 up to the
				// experience needed for define.MAX_LV, and the current value is capped at that
				// span. For example, with thresholds of 1,000 and 5,000 and an exp of 6,000, the
				// span is 4,000, the raw value of 5,000 is capped, and the label reads
				// "4,000/4,000".
				int iCurrentExpGap = (pTable.GetProfile(define.MAX_LV).need_exp) - (pTable.GetProfile(58).need_exp);
				int iCurrentExp = pUser.GetExp() - (pTable.GetProfile(58).need_exp);
				if(iCurrentExp > iCurrentExpGap)
					iCurrentExp = iCurrentExpGap;
				string pCountStr = Func.GetCommaNumber(iCurrentExp) + "/" + Func.GetCommaNumber(iCurrentExpGap);
				m_tStateTex[0].text = pText.GetParamString ( pText.m_Text.EXP, pCountStr );
			}
			break;
		}
	}

	/// <summary>
	/// Fills the fixed parts of the panel for m_iQuestCode. UpdateContents calls it after the
	/// scroll reset, and it ends by updating the finish button, so the button is already correct
	/// before the first OnUpdate tick.
	/// </summary>
	void Refresh()
	{
		// All reward slots are hidden first, so a quest without an item reward shows no slot left
		// over from the previous quest.
		for (int i = 0; i < m_tRewardItem.Count; i++) 
		{
			RewardElem pTemp = m_tRewardItem[i];
			pTemp.m_pContainer.SetActive(false);
		}

		User pUser = m_pFW.GetMy ();
		define.eSex eSex = pUser.GetSex ();
		// MALE shows the female portrait. Any other value, including values other than MALE and
		// FEMALE, shows the male portrait.
		switch(eSex)
		{
		case define.eSex.MALE:
			{
				m_pMalePortrait.SetActive(false);
				m_pFemalePortrait.SetActive(true);
			}
			break;
		default:
			{
				m_pMalePortrait.SetActive(true);
				m_pFemalePortrait.SetActive(false);
			}
			break;
		}

		QuestTable pTable = m_pFW.GetSave (define.eSave.QUEST) as QuestTable;
		QuestTable.Profile pQuestPf = pTable.GetProfile (m_iQuestCode);
		// An unknown code logs an error and returns after the portrait step. The title, texts,
		// coin label and finish button keep what the previous quest left there.
		if (null == pQuestPf) 
		{
			Debug.LogError ("if(null == pQuestPf)");
			return ;
		}

		int iNo = 0;
		// The number after the dash is the last two digits of the code. The fraction of code*0.01
		// can land just below its true value in float, for example 0.0199995 instead of 0.02,
		// which times 100 would cut down to 1. Adding 0.001 first lifts it to about 0.021, so code
		// 1502 gives 2.
		float fNo = (m_iQuestCode * 0.01f);
		fNo -= (int)fNo;
		fNo += 0.001f;
		iNo = (int)(fNo * 100);

		// Title format is level, dash, number, dot, title; for example, lv 15 and code 1502 give
		// "15-2." followed by the title.
		m_pQuestTitle.text = pQuestPf.lv + "-" + iNo + "." + pQuestPf.title;
		m_pQuestDesc.text = pQuestPf.quest;
		m_pQuestStory.text = pQuestPf.story;
		m_pCoin.text = Func.GetCommaNumber(pQuestPf.reward_coin);

		// A reward_code of -1 means the quest has no item reward, so only the coin label is set.
		if(pQuestPf.reward_code == -1)
		{
			//no reward
		}
		else
		{
			ItemTable pItemTable = m_pFW.GetSave (define.eSave.ITEM) as ItemTable;
			ItemTable.Profile pItemPf = pItemTable.GetProfile (pQuestPf.reward_code);
			// If the reward code is missing from the item table, an alert opens whose OK handler
			// hides the alert and quits the application; the reward slot stays hidden.
			if (null == pItemPf) {
						m_pFW.PopAlertMsgBox (
								"Not Exist Reward Itemcode- " + pQuestPf.reward_code + "\nDo Repair xls table!!", 
								AlertMsgBoxUI.eBtnType.OK,
								delegate() {
										UiMgr.ins.SetVisible (eUI.AlertMsgBoxUI, false);
										Application.Quit();
								},
								null
						);
			} else {
				// Only slot 0 is used, and only when reward_cnt is above 0; this needs Init to
				// have found at least "_1".
				if(pQuestPf.reward_cnt > 0)
				{
					RewardElem pReward = m_tRewardItem[0];
					pReward.m_pContainer.SetActive( true );
					pReward.m_pCount.gameObject.SetActive( true );
					pReward.m_pCount.text = pQuestPf.reward_cnt.ToString();
					m_pFW.ChangeItemIcon( pReward.m_pIcon, pItemPf.icon );
				}
				else
				{
					//no item
				}
			}
		}

		RefreshQuestFinishBtn ();
	}

	/// <summary>
	/// Enables the finish button only when the player has a record for this quest that is finished
	/// and whose reward has not been taken. In every other case, including no record at all, the
	/// button is disabled and its "Deactive" child is shown. The Active and Deactive children are
	/// always set opposite to each other.
	/// </summary>
	void RefreshQuestFinishBtn()
	{
		User pUser = m_pFW.GetMy ();
		Quest pQuestPf = pUser.GetQuestFromCode (m_iQuestCode);
		if (null == pQuestPf) {
			m_pFinishBtn.GetComponent<UIButton> ().isEnabled = false;
			Find.FindChildObject (m_pFinishBtn, "Active").SetActive (false);
			Find.FindChildObject (m_pFinishBtn, "Deactive").SetActive (true);
						return;
		}

		if(pQuestPf.m_bFinish == 1)
		{
			if(pQuestPf.m_bGetReward == 1)
			{
				m_pFinishBtn.GetComponent<UIButton>().isEnabled = false;
				Find.FindChildObject( m_pFinishBtn, "Active" ).SetActive( false );
				Find.FindChildObject( m_pFinishBtn, "Deactive" ).SetActive( true );
			}
			else
			{
				m_pFinishBtn.GetComponent<UIButton>().isEnabled = true;
				Find.FindChildObject( m_pFinishBtn, "Active" ).SetActive( true );
				Find.FindChildObject( m_pFinishBtn, "Deactive" ).SetActive( false );
			}
		}
		else
		{
			m_pFinishBtn.GetComponent<UIButton>().isEnabled = false;
			Find.FindChildObject( m_pFinishBtn, "Active" ).SetActive( false );
			Find.FindChildObject( m_pFinishBtn, "Deactive" ).SetActive( true );
		}
	}

	/// <summary>
	/// Callers set the quest code first; OnRecv, for example, calls ResetContents, then
	/// SetQuestCode, then this.
	/// </summary>
	public override void UpdateContents()
	{
		base.UpdateContents();

		RefreshOriginalScrollViewPos ();
		Refresh();
	}

	/// <summary>
	/// Returns the code of the quest to show after iCode, taken from the table's quests for levels
	/// 1 up to the player's level, or -1. The scan starts just after iCode's position and wraps
	/// around to the start, stopping before iCode itself. A quest qualifies if the player has no
	/// record for it. With IsOnlyNotFinished, it also qualifies if it is not both finished and
	/// rewarded; without it, the very next quest qualifies. For example, with [A, B, C], current B,
	/// C finished and rewarded, and no record for A, the result is A.
	/// </summary>
	int GetNextQuest(int iCode, bool IsOnlyNotFinished)
	{
		User pUser = m_pFW.GetMy ();

		QuestTable pTable = m_pFW.GetSave (define.eSave.QUEST) as QuestTable;
		List<QuestTable.Profile> pVector = pTable.GetProfiles (1, pUser.GetLv());

		int iCount = -1;
		// The loop does not break, so if a code appears more than once, its last position is used.
		for (int i = 0; i < pVector.Count; i++) 
		{
			QuestTable.Profile pProfile = pVector[i];
			if(pProfile.code == iCode)
			{
				iCount = i;
			}
		}
		// A code outside the player's level range returns -1 at once, which makes OnRecv hide the
		// panel.
		if(iCount == -1)
			return -1;
		
		for (int i = iCount + 1; i < pVector.Count; i++) 
		{
			QuestTable.Profile pProfile = pVector[i];
			Quest pQuestPf = pUser.GetQuestFromCode(pProfile.code);
			if( null == pQuestPf)
			{
				return pProfile.code;
			}
			
			if(true == IsOnlyNotFinished)
			{
				// A quest is skipped only when it is both finished and rewarded; a finished quest
				// still waiting for its reward counts as next.
				if(pQuestPf.m_bFinish == 1 && pQuestPf.m_bGetReward == 1)
				{
					//Pass
				}
				else
				{
					return pProfile.code;
				}
			}
			else
			{
				return pProfile.code;
			}
		}
		
		// The second pass covers the positions before iCode, which gives the wrap-around; iCode
		// itself is never returned.
		for (int i = 0; i < iCount; i++) 
		{
			QuestTable.Profile pProfile = pVector[i];
			Quest pQuestPf = pUser.GetQuestFromCode(pProfile.code);
			if( null == pQuestPf)
			{
				return pProfile.code;
			}
			
			if(true == IsOnlyNotFinished)
			{
				if(pQuestPf.m_bFinish == 1 && pQuestPf.m_bGetReward == 1)
				{
					//Pass
				}
				else
				{
					return pProfile.code;
				}
			}
			else
			{
				return pProfile.code;
			}
		}

		return -1;
	}

	public override void OnClick(GameObject over)
	{
		// Closing this panel brings QuestListUI back into view.
		if(over == m_pCloseBtn)
		{
			SetVisible(false);
			QuestListUI pQuestListUI = UiMgr.ins.Get(eUI.QuestListUI) as QuestListUI;
			pQuestListUI.SetVisible(true);
		}
		else if(over == m_pFinishBtn)
		{
			// No request is sent while no quest is selected.
			if(-1 == m_iQuestCode)
				return;

			// The request carries the stored account id, the password and the quest code.
			// NetWaitUI is shown until the reply, which is handled in OnRecv.
			WebNetExtend pNet = m_pFW.GetWebNet();
			req_quest_reward_get_u_s pReq = req_quest_reward_get_u_s.GetInstance();
			pReq.m_pAccount		= Preference.GetAccountId();
			pReq.m_pPassword	= Preference.GetAccountPw();
			pReq.m_iCode		= m_iQuestCode;
			pNet.Send_req_quest_reward_get_u_s( pReq );
			UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
		}
	}
    
    protected override void OnVisible(bool Is)
    {
        // Each time the panel is shown, this re-enables the first UITransformAnimation found among
        // the children; hiding does nothing here.
        if(Is)
        {
            gameObject.GetComponentInChildren<UITransformAnimation>().enabled = true;
        }
    }

	/// <summary>
	/// Handles only the reply with group 1 and message 145, which is treated as
	/// res_quest_reward_get_s_u. Results other than SUCCESS are ignored here.
	/// </summary>
	public override void OnRecv( byte bGroup, byte bMsg, protocol pRes )
	{
		if(bGroup != 1)
			return;

		if(bMsg != 145)
			return;

		res_quest_reward_get_s_u pResult = pRes as res_quest_reward_get_s_u;
		switch(pResult.m_eRes)
		{
		case define.eResult.SUCCESS:
			{
				// The reward was accepted, so the next quest is looked up with IsOnlyNotFinished
				// set to true.
				int iNextQuestCode = GetNextQuest(m_iQuestCode, true);
				if(iNextQuestCode == -1)
				{
					SetVisible(false);
				}
				else
				{
					// The Rotate child turns from 0 to 90 degrees on Y, leaving the panel edge-on,
					// before the content is swapped.
					GameObject pRotateObj = Find.FindChildObject (gameObject, "Rotate");
					TweenRotation pTw = pRotateObj.GetComponent<TweenRotation> ();
					pTw.ResetToBeginning ();
													
					pTw.from = new Vector3 (0.0f, 0.0f, 0.0f);
					pTw.to = new Vector3 (0.0f, 90.0f, 0.0f);
					pTw.PlayForward ();
					pTw.enabled = true;
					// The callback added to delay sequence 0 checks pTw each time it runs. Once
					// the first half-turn ends, it swaps to the next quest, plays 90 back to 0,
					// and removes the tail entry of sequence 0 so it stops. The delegate captures
					// iNextQuestCode and pTw.
					m_pFW.GetDelaySequence ().Add (0, 65535.0f, null, delegate(float fAccumSec, float fLimitSec) {
						if (pTw.enabled == false) {
							ResetContents ();
							SetQuestCode (iNextQuestCode);
							UpdateContents ();
							pTw.ResetToBeginning ();
							pTw.from = new Vector3 (0.0f, 90.0f, 0.0f);
							pTw.to = new Vector3 (0.0f, 0.0f, 0.0f);
													
							pTw.PlayForward ();
							pTw.enabled = true;
							m_pFW.GetDelaySequence ().RemoveTail (0);
						}
					}, null);
				}
			}
			break;
		}
	}
}
