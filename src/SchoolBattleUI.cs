/*
 * Shows one title's battle results for the user's school, with one title per tab. UpdateContents
 * and every tab click send a result request for the selected title. OnRecv passes a successful
 * reply to Refresh, which fills the rows, the player's own record and the Win/Lose/Draw badge.
 * Nothing is cached here, so every tab switch waits on the server.
 */
using UnityEngine;
using System.Collections.Generic;

public class SchoolBattleUI : UI {
	//==========================================================
	// 멤버
	//==========================================================
	private GameObject						m_pResultLayer					= null;
	private GameObject						m_pNoMsg						= null;
	private UILabel							m_pTotalVs						= null;
	private UILabel							m_pMyVs							= null;
	private UILabel							m_pVsSchoolName					= null;
	private GameObject						m_pWin							= null;	
	private GameObject						m_pLose							= null;
	private GameObject						m_pDraw							= null;
	//|| Tab
	private List<GameObject>				m_tTab							= new List<GameObject>();
	//|| Elem
	private List<MemberElem>				m_tMember						= new List<MemberElem>();
	//==========================================================
	// 초기화
	//==========================================================
	override public void Init()
	{
		base.Init();
		m_pTotalVs						= Find.FindChildComponentLabel(gameObject, "TotalVs");
		m_pMyVs							= Find.FindChildComponentLabel(gameObject, "MyVs");
		m_pVsSchoolName					= Find.FindChildComponentLabel(gameObject, "VsSchoolName");
		m_pWin							= Find.FindChildObject(gameObject, "Win");
		m_pLose							= Find.FindChildObject(gameObject, "Lose");
		m_pDraw							= Find.FindChildObject(gameObject, "Draw");
		m_pNoMsg						= Find.FindChildObject(gameObject, "NoMsg");
		var pResultLayer				= Find.FindChildObject(gameObject, "ResultLayer");
		
		// Rows e_1, e_2 and so on are collected until the first missing number; Refresh indexes
		// this list by the reply's m_iCount, so that count must not exceed its size.
		int iCount						= 1;
		while(true)
		{
			var pContainer				= Find.FindChildObject(pResultLayer, "e_" + iCount);
			if(null == pContainer)
				break;
			
			var pElem					= new MemberElem();
			pElem.m_pContainer			= pContainer;
			pElem.m_pNo					= Find.FindChildComponentLabel(pContainer, "No");
			pElem.m_pName				= Find.FindChildComponentLabel(pContainer, "Name");
			pElem.m_pVs					= Find.FindChildComponentLabel(pContainer, "Vs");
			m_tMember.Add(pElem);
			iCount++;
		}
		m_pResultLayer					= pResultLayer;
		var pTitleLayer					= Find.FindChildObject(gameObject, "TitleLayer");
		
		iCount							= 1;
		while(true)
		{
			var pTitleTab				= Find.FindChildObject(pTitleLayer, "e_" + iCount);
			if(null == pTitleTab)
				break;
			
			m_tTab.Add(pTitleTab);
			iCount++;
		}
	}

	public override void ResetContents()
	{
		// Until a reply arrives, the first tab is selected and the NoMsg object replaces the rows.
		SetSelectedTab(0);
		m_pResultLayer.SetActive(false);
		m_pNoMsg.SetActive(true);
	}

	public void SetSelectedTab(int iIndex)
	{
		// Exactly one tab toggle is turned on when iIndex is in range; an out-of-range index
		// leaves every tab off, so GetSelectedTab returns -1.
		for(int i=0; i<m_tTab.Count; i++)
		{
			var pTab				= m_tTab[i].GetComponent<UIToggle>();
			if(iIndex == i)
			{
				pTab.instantTween			= true;
				pTab.Set(true, true);
				Find.FindChildObject(pTab.gameObject, "Active").SetActive(true);
				Find.FindChildObject(pTab.gameObject, "Deactive").SetActive(false);
			}
			else
			{
				pTab.instantTween			= true;
				pTab.Set(false, true);
				Find.FindChildObject(pTab.gameObject, "Active").SetActive(false);
				Find.FindChildObject(pTab.gameObject, "Deactive").SetActive(true);
			}
		}
	}	

	public int GetSelectedTab()
	{
		// Returns the first tab whose toggle is on, or -1 when none is on.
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
		var pSend						= req_school_battle_result_u_s.GetInstance();
		pSend.m_pAccount				= Preference.GetAccountId();
		pSend.m_pPassword				= Preference.GetAccountPw();
		pSend.m_lSchoolSerial			= pUser.GetSchoolSerial();
		// The tab index is cast straight to define.eStat, so the tab order must follow that enum.
		pSend.m_eTitle					= (define.eStat)GetSelectedTab();
		pWeb.Send_req_school_battle_result_u_s(pSend);
		UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
	}

	private void Refresh(res_school_battle_result_s_u p)
	{
		// An empty reply shows the NoMsg object instead of the rows.
		if(p.m_iCount > 0)
		{
			m_pResultLayer.SetActive(true);
			m_pNoMsg.SetActive(false);
		}
		else
		{
			m_pResultLayer.SetActive(false);
			m_pNoMsg.SetActive(true);
		}
		var pMy							= m_pFW.GetMy();
		var pText						= m_pFW.GetText();
		// The total counts draws, although only wins and losses are printed: 4 wins, 2 losses and
		// 1 draw give "(7)" followed by 4 WIN 2 LOSE.
		int iTotalVs					= pMy.GetSchoolSoloWin() + pMy.GetSchoolSoloLose() + pMy.GetSchoolSoloDraw();
		string szText					= pText.m_Text.MY_BATTLE + " (" + iTotalVs + ")    ";
		szText							= szText + pMy.GetSchoolSoloWin() + pText.m_Text.WIN + " " + 
											pMy.GetSchoolSoloLose() + pText.m_Text.LOSE;
		m_pMyVs.text					= szText;
		m_pVsSchoolName.text			= p.m_pVsSchoolName;
		int iWinCount					= 0;
		int iLoseCount					= 0;
		for(int i=0; i<p.m_iCount; i++)
		{
			var pElem					= m_tMember[i];
			pElem.m_pContainer.SetActive(true);
			// Rows are numbered from 1, so the third shows "3.". A code of 0 is a win, 1 is a loss
			// and anything else is a tie.
			pElem.m_pNo.text			= "" + (i+1) + ".";
			pElem.m_pName.text			= p.m_tElem[i].m_pNickName;
			switch(p.m_tElem[i].m_bVs)
			{
			case 0:
				pElem.m_pVs.text		= pText.m_Text.WIN;
				iWinCount++;
				break;
			case 1:
				pElem.m_pVs.text		= pText.m_Text.LOSE;
				iLoseCount++;
				break;
			default:
				pElem.m_pVs.text		= pText.m_Text.TIE;
				break;
			}
		}
		// Rows past m_iCount are hidden so entries from a previous title do not remain on screen.
		for(int i=p.m_iCount; i<m_tMember.Count; i++)
		{
			var pElem					= m_tMember[i];
			pElem.m_pContainer.SetActive(false);
		}
		// Season totals come from the reply, while the badge below uses only the counted rows;
		// equal counts show Draw.
		szText							= "" + p.m_iWin + pText.m_Text.WIN + " " + p.m_iLose + pText.m_Text.LOSE;
		m_pTotalVs.text					= szText;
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
	}

	public override void OnClick(GameObject over)
	{
		//||  탭
		for(int i=0; i<m_tTab.Count; i++)
		{
			// SetSelectedTab runs first so that GetSelectedTab returns i for the request.
			if(over == m_tTab[i])
			{
				SetSelectedTab(i);
				var pUser					= m_pFW.GetMy();
				var pWeb					= m_pFW.GetWebNet();
				var pSend					= req_school_battle_result_u_s.GetInstance();
				pSend.m_pAccount			= Preference.GetAccountId();
				pSend.m_pPassword			= Preference.GetAccountPw();
				pSend.m_lSchoolSerial		= pUser.GetSchoolSerial();
				pSend.m_eTitle				= (define.eStat)GetSelectedTab();
				pWeb.Send_req_school_battle_result_u_s(pSend);
				UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
				break;
			}
		}
	}

	override public void OnRecv(byte bGroup, byte bMsg, protocol pRes)
	{
		if(bGroup != (byte)define.eGroup.GAME)
			return;
		switch(bMsg)
		{
		case prot.ru.game.PROT_RES_SCHOOL_BATTLE_RESULT:
			UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
			var pp						= pRes as res_school_battle_result_s_u;
			// A failed reply only hides the wait overlay and leaves the old rows in place.
			if(pp.m_eRes == define.eResult.SUCCESS)
			{
				Refresh(pp);
			}
			break;
		}
	}

	protected override void OnVisible(bool Is)
	{
		if(true == Is)
		{
			
		}
	}
	//==========================================================
	// 서브클래스
	//==========================================================
	private class MemberElem
	{
		/// <summary>
		/// One row: Refresh shows or hides the container by count, and the labels hold its number,
		/// nickname and outcome.
		/// </summary>
		public GameObject			m_pContainer				= null;
		public UILabel				m_pNo						= null;
		public UILabel				m_pName						= null;
		public UILabel				m_pVs						= null;
	}
	
}
