/*
 * Shows a school's battle results for each title tab, and lets the player start a battle for a
 * title or claim its reward. UpdateContents asks the server for all results, and the reply arrives
 * in OnRecv, which redraws from the cached SchoolBattleConsole save data through Refresh(). A
 * title tab click only redraws from that cache, while start-button and reward-button clicks send
 * requests whose replies also come back through OnRecv. A successful battle start goes through
 * Refresh(res) and the RefreshResult coroutine, which reveals each row's outcome one at a time.
 * Tab index i is cast straight to define.eStat, so the tab order must match that enum.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SchoolBattleConsoleUI : UI {
	//==========================================================
	// 멤버
	//==========================================================
	private UILabel							m_pTotalVs						= null;
	private UILabel							m_pReward						= null;
	private UILabel							m_pVsSchoolName					= null;
	/// <summary>
	/// Holds the Win/Lose/Draw badges; it is hidden while the reveal animation runs and shown again
	/// with a scale tween at the end.
	/// </summary>
	private GameObject						m_pResultActoinLayer			= null;
	private GameObject						m_pWin							= null;	
	private GameObject						m_pLose							= null;
	private GameObject						m_pDraw							= null;
	private GameObject						m_pRewardGetBtn					= null;
	/// <summary>
	/// Active for the whole RefreshResult reveal, and hidden when the reveal finishes or on
	/// ResetContents.
	/// </summary>
	private GameObject						m_pModal						= null;
	//|| Tab
	private List<GameObject>				m_tTab							= new List<GameObject>();
	/// <summary>
	/// Start buttons named p_1, p_2 and so on; Refresh and OnRecv index them by title, and Refresh
	/// walks four of them.
	/// </summary>
	private List<GameObject>				m_tStartTab						= new List<GameObject>();
	//|| Elem
	private List<MemberElem>				m_tMember						= new List<MemberElem>();
	//==========================================================
	// 초기화
	//==========================================================
	override public void Init()
	{
		base.Init();
		m_pTotalVs						= Find.FindChildComponentLabel(gameObject, "TotalVs");
		m_pReward						= Find.FindChildComponentLabel(gameObject, "Reward");
		m_pVsSchoolName					= Find.FindChildComponentLabel(gameObject, "VsSchoolName");
		m_pResultActoinLayer			= Find.FindChildObject(gameObject, "ResultActionLayer");
		m_pWin							= Find.FindChildObject(gameObject, "Win");
		m_pLose							= Find.FindChildObject(gameObject, "Lose");
		m_pDraw							= Find.FindChildObject(gameObject, "Draw");
		m_pRewardGetBtn					= Find.FindChildObject(gameObject, "RewardGetBtn");
		m_pModal						= Find.FindChildObject(gameObject, "Modal");
		var pResultLayer				= Find.FindChildObject(gameObject, "ResultLayer");
		
		// Children are named e_1, e_2 and so on, and are collected until the first missing number,
		// so a gap in the numbering ends the list there; row i of m_tMember shows result i of a
		// title.
		int iCount						= 1;
		while(true)
		{
			var pContainer				= Find.FindChildObject(pResultLayer, "e_" + iCount);
			if(null == pContainer)
				break;
			
			var pElem					= new MemberElem();
			pElem.m_pContainer			= pContainer;
			pElem.m_pVsName				= Find.FindChildComponentLabel(pContainer, "VsName");
			pElem.m_pName				= Find.FindChildComponentLabel(pContainer, "Name");
			pElem.m_pVs					= Find.FindChildComponentLabel(pContainer, "Vs");
			m_tMember.Add(pElem);
			iCount++;
		}
		var pTitleLayer					= Find.FindChildObject(gameObject, "TitleLayer");
		
		iCount							= 1;
		while(true)
		{
			// Title tabs reuse the e_ naming under TitleLayer, and their position in the list is
			// the title index used everywhere else.
			var pTitleTab				= Find.FindChildObject(pTitleLayer, "e_" + iCount);
			if(null == pTitleTab)
				break;
			
			m_tTab.Add(pTitleTab);
			iCount++;
		}
		
		iCount							= 1;
		while(true)
		{
			// Start buttons use p_ under the same layer, so start button i pairs with title tab i.
			var pTitleTab				= Find.FindChildObject(pTitleLayer, "p_" + iCount);
			if(null == pTitleTab)
				break;
			
			m_tStartTab.Add(pTitleTab);
			iCount++;
		}
	}

	public override void ResetContents()
	{
		// Selecting tab 0 resets the title, and the Vs labels are hidden so no old outcome shows
		// before the next reply.
		SetSelectedTab(0);
		m_pResultActoinLayer.SetActive(false);
		m_pModal.SetActive(false);
		for(int i=0; i<m_tMember.Count; i++)
		{
			var pElem				= m_tMember[i];
			pElem.m_pVs.gameObject.SetActive(false);
		}
	}

	public void SetSelectedTab(int iIndex)
	{
		// When iIndex is in range exactly one toggle ends up on; an out-of-range index turns every
		// tab off, and GetSelectedTab then returns -1. The Active/Deactive children are switched
		// by hand to mirror each toggle.
		for(int i=0; i<m_tTab.Count; i++)
		{
			var pTab				= m_tTab[i].GetComponent<UIToggle>();
			if(iIndex == i)
			{
				pTab.instantTween			= true;
				pTab.Set(true);
				Find.FindChildObject(pTab.gameObject, "Active").SetActive(true);
				Find.FindChildObject(pTab.gameObject, "Deactive").SetActive(false);
			}
			else
			{
				pTab.instantTween			= true;
				pTab.Set(false);
				Find.FindChildObject(pTab.gameObject, "Active").SetActive(false);
				Find.FindChildObject(pTab.gameObject, "Deactive").SetActive(true);
			}
		}
	}	

	public int GetSelectedTab()
	{
		// Returns the first tab whose toggle is on, or -1 when none is on; callers cast the result
		// straight to define.eStat.
		for(int i=0; i<m_tTab.Count; i++)
		{
			var pTab				= m_tTab[i].GetComponent<UIToggle>();
			if(pTab.value)
			{
				return i;
			}
		}
		return -1;
	}

	override protected void OnUpdate(float dt)
	{}

	public override void UpdateContents()
	{
		base.UpdateContents();
		var pUser						= m_pFW.GetMy();
		var pWeb						= m_pFW.GetWebNet();
		// Asks for every title's result for the user's school; the wait overlay stays up until
		// OnRecv gets PROT_RES_SCHOOL_BATTLE_ALL_RESULT and redraws.
		var pSend						= req_school_battle_all_result_u_s.GetInstance();
		pSend.m_pAccount				= Preference.GetAccountId();
		pSend.m_pPassword				= Preference.GetAccountPw();
		pSend.m_lSchoolSerial			= pUser.GetSchoolSerial();
		pWeb.Send_req_school_battle_all_result_u_s(pSend);
		UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
	}

	private void Refresh()
	{
		// Redraws the selected title from cached save data, so SchoolBattleConsole must already
		// hold the results from the all-result reply.
		int iSelectedTab				= GetSelectedTab();
		var pText						= m_pFW.GetText();
		var pData						= m_pFW.GetSave(define.eSave.SCHOOL_BATTLE_CONSOLE) as SchoolBattleConsole;
		
		if(pData.IsExistResult((define.eStat)iSelectedTab))
		{
			m_pVsSchoolName.text		= pData.GetVsSchoolName();
			m_pReward.gameObject.SetActive(true);
			m_pResultActoinLayer.SetActive(true);
		}
		else
		{
			m_pVsSchoolName.text		= "N/A";
			m_pReward.gameObject.SetActive(true);
			m_pResultActoinLayer.SetActive(false);
		}
		// Season totals come from the save data; for example, 3 wins and 1 loss give "3" + WIN + "
		// 1" + LOSE.
		m_pTotalVs.text					= "" + pData.GetWin() + pText.m_Text.WIN + " " + pData.GetLose() + pText.m_Text.LOSE;
		int iWinCount					= 0;
		int iLoseCount					= 0;
		var pResultList					= pData.Get((define.eStat)iSelectedTab);
		// Rows beyond the title's result list show N/A. A result code of 0 is a win, 1 is a loss
		// and any other value is a tie, and only wins and losses are counted.
		for(int i=0; i<m_tMember.Count; i++)
		{
			var pElem					= m_tMember[i];
			if(i < pResultList.Count)
			{
				var pResult				= pResultList[i];
				pElem.m_pName.text		= pResult.m_pNickName;
				pElem.m_pVsName.text	= pResult.m_pVsNickName;
				pElem.m_pVs.gameObject.SetActive(true);
				switch(pResult.m_bVs)
				{
				case 0:
					pElem.m_pVs.text		= pText.m_Text.WIN;
					Find.FindChildObject(pElem.m_pVs.gameObject, "WinBg").SetActive(true);
					Find.FindChildObject(pElem.m_pVs.gameObject, "LoseBg").SetActive(false);
					Find.FindChildObject(pElem.m_pVs.gameObject, "DrawBg").SetActive(false);
					iWinCount++;
					break;
				case 1:
					pElem.m_pVs.text		= pText.m_Text.LOSE;
					Find.FindChildObject(pElem.m_pVs.gameObject, "WinBg").SetActive(false);
					Find.FindChildObject(pElem.m_pVs.gameObject, "LoseBg").SetActive(true);
					Find.FindChildObject(pElem.m_pVs.gameObject, "DrawBg").SetActive(false);
					iLoseCount++;
					break;
				default:
					pElem.m_pVs.text		= pText.m_Text.TIE;
					Find.FindChildObject(pElem.m_pVs.gameObject, "WinBg").SetActive(false);
					Find.FindChildObject(pElem.m_pVs.gameObject, "LoseBg").SetActive(false);
					Find.FindChildObject(pElem.m_pVs.gameObject, "DrawBg").SetActive(true);
					break;
				}
			}
			else
			{
				pElem.m_pName.text		= "N/A";
				pElem.m_pVsName.text	= "N/A";
				pElem.m_pVs.gameObject.SetActive(false);
			}
		}
		// The badge compares the counted rows: 3 wins and 2 losses show Win, and equal counts show
		// Draw, including 0–0 when the title has no results.
		if(iWinCount > iLoseCount)
		{
			m_pWin.SetActive(true);
			m_pLose.SetActive(false);
			m_pDraw.SetActive(false);
		}
		else if(iWinCount < iLoseCount)
		{
			m_pWin.SetActive(false);
			m_pLose.SetActive(true);
			m_pDraw.SetActive(false);
		}
		else
		{
			m_pWin.SetActive(false);
			m_pLose.SetActive(false);
			m_pDraw.SetActive(true);
		}
		// Four titles are walked. A title that already has a result gets its start button turned
		// off and disabled. A title without one is enabled only if it is the selected tab, so only
		// the selected title can be started.
		for(int i=0; i<4; i++)
		{
			bool bExist				= pData.IsExistResult((define.eStat)i);
			if(true == bExist)
			{
				var pStart				= m_tStartTab[i].GetComponent<UIToggle>();
				pStart.instantTween		= true;
				pStart.Set(false);
				m_tStartTab[i].GetComponent<UIButton>().isEnabled = false;
			}
			else
			{
				var pStart				= m_tStartTab[i].GetComponent<UIToggle>();
				pStart.instantTween		= true;
				pStart.Set(true);
				m_tStartTab[i].GetComponent<UIButton>().isEnabled = true;
				
				if(i!=iSelectedTab)
				{
					m_tStartTab[i].GetComponent<UIButton>().isEnabled = false;
				}
			}
		}
		
		// The reward label chains three lookups: the title's reward code gives a reward profile,
		// and that profile's item code gives the item name; the coin amount is formatted with
		// Func.GetCommaNumber.
		var pReward						= pData.GetReward((define.eStat)iSelectedTab);
		
		//|| 입장 보상 표시
		int iRewardCode					= pReward.m_iRewardCode;
		var pReward_Table				= m_pFW.GetSave(define.eSave.SCHOOL_BATTLE_REWARD) as SchoolBattleRewardTable;
		var pReward_Profile				= pReward_Table.GetProfile(iRewardCode);
		int iReward_ItemCode			= pReward_Profile.item_code;
		int iReward_Count				= pReward_Profile.count;
		int iReward_Coin				= pReward_Profile.coin;
		
		var pItem_Table					= m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
		var pItem_Profile				= pItem_Table.GetProfile(iReward_ItemCode);
		m_pReward.text					= pText.m_Text.ENTRY + "(" + pItem_Profile.name + " " + iReward_Count + pText.m_Text.COUNT2 +
											"), " +
											pText.m_Text.MEMBER + "(" + Func.GetCommaNumber(iReward_Coin) + pText.m_Text.COIN + ")";
		
		//|| 우승이면
		if(iWinCount > iLoseCount)
		{
			// The claim button is live only when the rows show more wins than losses and m_IsGet
			// is false; every other case turns it off and disables it.
			if(pReward.m_IsGet)
			{
				var pGet				= m_pRewardGetBtn.GetComponent<UIToggle>();
				pGet.instantTween		= true;
				pGet.Set(false);
				m_pRewardGetBtn.GetComponent<UIButton>().isEnabled = false;
			}
			else
			{
				var pGet				= m_pRewardGetBtn.GetComponent<UIToggle>();
				pGet.instantTween		= true;
				pGet.Set(true);
				m_pRewardGetBtn.GetComponent<UIButton>().isEnabled = true;
			}
		}
		else
		{
			var pGet				= m_pRewardGetBtn.GetComponent<UIToggle>();
			pGet.instantTween		= true;
			pGet.Set(false);
			m_pRewardGetBtn.GetComponent<UIButton>().isEnabled = false;
		}
	}

	/// <summary>
	/// Runs after a successful battle start and is keyed on p.m_eTitle rather than the selected
	/// tab. It sets the badges, start buttons and claim button at once, and leaves the row text to
	/// the RefreshResult coroutine.
	/// </summary>
	private void Refresh(res_school_battle_s_u p)
	{
		var pText						= m_pFW.GetText();
		var pData						= m_pFW.GetSave(define.eSave.SCHOOL_BATTLE_CONSOLE) as SchoolBattleConsole;
		m_pVsSchoolName.text			= pData.GetVsSchoolName();
		m_pResultActoinLayer.SetActive(true);
		m_pReward.gameObject.SetActive(true);
		m_pTotalVs.text					= "" + pData.GetWin() + pText.m_Text.WIN + " " + pData.GetLose() + pText.m_Text.LOSE;
		for(int i=0; i<4; i++)
		{
			bool bExist				= pData.IsExistResult((define.eStat)i);
			if(true == bExist)
			{
				var pStart				= m_tStartTab[i].GetComponent<UIToggle>();
				pStart.instantTween		= true;
				pStart.Set(false);
				m_tStartTab[i].GetComponent<UIButton>().isEnabled = false;
			}
			else
			{
				var pStart				= m_tStartTab[i].GetComponent<UIToggle>();
				pStart.instantTween		= true;
				pStart.Set(true);
				m_tStartTab[i].GetComponent<UIButton>().isEnabled = true;
				
				// Same start-button rule as Refresh(), keyed on the title just played.
				if(i!=(int)p.m_eTitle)
				{
					m_tStartTab[i].GetComponent<UIButton>().isEnabled = false;
				}
			}
		}
		
		// Only wins and losses are counted here; RefreshResult writes the row labels.
		int iWinCount					= 0;
		int iLoseCount					= 0;
		var pList						= pData.Get(p.m_eTitle);
		for(int i=0; i<m_tMember.Count; i++)
		{
			if(i < pList.Count)
			{
				var pResult				= pList[i];
				switch(pResult.m_bVs)
				{
				case 0:
					iWinCount++;
					break;
				case 1:
					iLoseCount++;
					break;
				}
			}
		}
		
		if(iWinCount > iLoseCount)
		{
			m_pWin.SetActive(true);
			m_pLose.SetActive(false);
			m_pDraw.SetActive(false);
		}
		else if(iWinCount < iLoseCount)
		{
			m_pWin.SetActive(false);
			m_pLose.SetActive(true);
			m_pDraw.SetActive(false);
		}
		else
		{
			m_pWin.SetActive(false);
			m_pLose.SetActive(false);
			m_pDraw.SetActive(true);
		}
		
		//|| 우승이면
		if(iWinCount > iLoseCount)
		{
			var pReward				= pData.GetReward(p.m_eTitle);
			if(pReward.m_IsGet)
			{
				var pGet				= m_pRewardGetBtn.GetComponent<UIToggle>();
				pGet.instantTween		= true;
				pGet.Set(false);
				m_pRewardGetBtn.GetComponent<UIButton>().isEnabled = false;
			}
			else
			{
				var pGet				= m_pRewardGetBtn.GetComponent<UIToggle>();
				pGet.instantTween		= true;
				pGet.Set(true);
				m_pRewardGetBtn.GetComponent<UIButton>().isEnabled = true;
			}
		}
		else
		{
			var pGet				= m_pRewardGetBtn.GetComponent<UIToggle>();
			pGet.instantTween		= true;
			pGet.Set(false);
			m_pRewardGetBtn.GetComponent<UIButton>().isEnabled = false;
		}
		
		// The reveal runs as a coroutine started on m_pFW, so it continues across frames after
		// this method returns.
		m_pFW.StartCoroutine(RefreshResult(p.m_eTitle));
	}

	private IEnumerator RefreshResult(define.eStat eTitle)
	{
		// The modal stays active until the last step of this coroutine.
		m_pModal.SetActive(true);
		
		var pSound						= m_pFW.GetSound();
		var pText						= m_pFW.GetText();
		var pSBConsole					= m_pFW.GetSave(define.eSave.SCHOOL_BATTLE_CONSOLE) as SchoolBattleConsole;
		var pList						= pSBConsole.Get(eTitle);
		// Every row gets its final text first; the loop after this one hides and reveals each Vs
		// label in turn.
		for(int i=0; i<m_tMember.Count; i++)
		{
			var pElem					= m_tMember[i];
			if(i < pList.Count)
			{
				var pResult				= pList[i];
				pElem.m_pName.text		= pResult.m_pNickName;
				pElem.m_pVsName.text	= pResult.m_pVsNickName;
				switch(pResult.m_bVs)
				{
				case 0:
					pElem.m_pVs.text		= pText.m_Text.WIN;
					Find.FindChildObject(pElem.m_pVs.gameObject, "WinBg").SetActive(true);
					Find.FindChildObject(pElem.m_pVs.gameObject, "LoseBg").SetActive(false);
					Find.FindChildObject(pElem.m_pVs.gameObject, "DrawBg").SetActive(false);
					break;
				case 1:
					pElem.m_pVs.text		= pText.m_Text.LOSE;
					Find.FindChildObject(pElem.m_pVs.gameObject, "WinBg").SetActive(false);
					Find.FindChildObject(pElem.m_pVs.gameObject, "LoseBg").SetActive(true);
					Find.FindChildObject(pElem.m_pVs.gameObject, "DrawBg").SetActive(false);
					break;
				default:
					pElem.m_pVs.text		= pText.m_Text.TIE;
					Find.FindChildObject(pElem.m_pVs.gameObject, "WinBg").SetActive(false);
					Find.FindChildObject(pElem.m_pVs.gameObject, "LoseBg").SetActive(false);
					Find.FindChildObject(pElem.m_pVs.gameObject, "DrawBg").SetActive(true);
					break;
				}
			}
			else
			{
				pElem.m_pName.text		= "N/A";
				pElem.m_pVsName.text	= "N/A";
				pElem.m_pVs.gameObject.SetActive(false);
			}
		}
		
		m_pResultActoinLayer.SetActive(false);
		// Each row with a result spins its container, hides its outcome for 0.75 s, shows it with
		// sound s_01, then waits 0.25 s. Five rows therefore take 5 s, and with the 0.5 s pause
		// and the 0.1 s after the badge tween the reveal lasts about 5.6 s.
		for(int i=0; i<m_tMember.Count; i++)
		{
			var pDst					= m_tMember[i];
			if(i < pList.Count)
			{
				
				var pTw					= pDst.m_pContainer.GetComponent<TweenRotation>();
				pTw.ResetToBeginning();
				pTw.PlayForward();
				
				var pSrc				= pList[i];
				
				pDst.m_pVs.gameObject.SetActive(false);
				yield return new WaitForSeconds(.75f);
				
				
				pDst.m_pVs.gameObject.SetActive(true);
				
				pSound.Play(Sound.eEffect.s_01, m_pFW.GetEffectSoundDummy());
				yield return new WaitForSeconds(.25f);
			}
		}
		
		
			yield return new WaitForSeconds(.5f);
		// The badge layer is shown again with its scale tween restarted from the beginning.
		m_pResultActoinLayer.SetActive(true);
		
		var pTweenObj					= m_pResultActoinLayer.GetComponent<TweenScale>();
		pTweenObj.ResetToBeginning();
		pTweenObj.PlayForward();
			yield return new WaitForSeconds(.1f);
		pSound.Play(Sound.eEffect.s_08, m_pFW.GetEffectSoundDummy());
		
		m_pModal.SetActive(false);
	}

	/// <summary>
	/// The reward request sends the selected tab as the title, which is the same title Refresh used
	/// to decide the claim button.
	/// </summary>
	public override void OnClick(GameObject over)
	{
		//|| 보상
		if(over == m_pRewardGetBtn)
		{
			var pNet								= m_pFW.GetWebNet();
			var pSend								= req_school_battle_reward_receipt_u_s.GetInstance();
			pSend.m_pAccount						= Preference.GetAccountId();
			pSend.m_pPassword						= Preference.GetAccountPw();
			pSend.m_eTitle							= (define.eStat)GetSelectedTab();
			pNet.Send_req_school_battle_reward_receipt_u_s(pSend);
			UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
		}
		//||  탭
		else
		{
			// A title tab click only redraws from cached data; no request is sent.
			for(int i=0; i<m_tTab.Count; i++)
			{
				if(over == m_tTab[i])
				{
					SetSelectedTab(i);
					Refresh();
					return;
				}
			}
			//||  게임시작
			for(int i=0; i<m_tStartTab.Count; i++)
			{
				// A start button sends the selected tab's title, not its own index i; Refresh
				// leaves only the selected title's start button enabled.
				if(over == m_tStartTab[i])
				{
					var pNet			= m_pFW.GetWebNet();
					var pSend			= req_school_battle_u_s.GetInstance();
					pSend.m_pAccount	= Preference.GetAccountId();
					pSend.m_pPassword	= Preference.GetAccountPw();
					pSend.m_eTitle		= (define.eStat)GetSelectedTab();
					pNet.Send_req_school_battle_u_s(pSend);
					UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
					return;
				}
			}			
		}
	}

	override public void OnRecv(byte bGroup, byte bMsg, protocol pRes)
	{
		// Replies from any other group are ignored.
		if(bGroup != (byte)define.eGroup.GAME)
			return;
		switch(bMsg)
		{
		// Both the all-result reply and the reward-receipt reply redraw the selected tab from the
		// SchoolBattleConsole save data.
		case prot.ru.game.PROT_RES_SCHOOL_BATTLE_ALL_RESULT:
			UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
			Refresh();
			break;
		case prot.ru.game.PROT_RES_SCHOOL_BATTLE_REWARD_RECEIPT:
			UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
			Refresh();
			break;
		case prot.ru.game.PROT_RES_SCHOOL_BATTLE:
			UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
			var pp							= pRes as res_school_battle_s_u;
			// Success plays the reveal. A member shortage or no opponent found turns that title's
			// start button back on so it can be pressed again. Any other result only hides the
			// wait overlay.
			if(pp.m_eRes == define.eResult.SUCCESS)
			{
				Refresh(pp);
			}
			//||  패자배제 또는 대전상대를 찾지 못할시 스타트 버튼 올릴 수 있도록...
			else if(pp.m_eRes == define.eResult.FAIL_SCHOOL_MEMBER_LACK ||
				pp.m_eRes == define.eResult.FAIL_NOT_FOUND_VSSCHOOL)
			{
				int iIndex					= (int)pp.m_eTitle;
				var pStart					= m_tStartTab[iIndex].GetComponent<UIToggle>();
				pStart.instantTween			= true;
				pStart.Set(true);
				m_tStartTab[iIndex].GetComponent<UIButton>().isEnabled = true;
			}
			break;
		}
	}

	/// <summary>
	/// Nothing happens on either visibility change.
	/// </summary>
	protected override void OnVisible(bool Is)
	{
		if(true == Is)
		{
			
		}
	}
	//==========================================================
	// 서브클래스
	//==========================================================
	//| 멤버
	private class MemberElem
	{
		/// <summary>
		/// One result row: RefreshResult rotates the container, and the labels take m_pVsNickName,
		/// m_pNickName and the outcome.
		/// </summary>
		public GameObject			m_pContainer				= null;
		public UILabel				m_pVsName					= null;
		public UILabel				m_pName						= null;
		public UILabel				m_pVs						= null;
	}
	
}
