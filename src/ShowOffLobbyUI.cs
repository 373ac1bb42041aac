/*
 * Lists show-off opponents in a scrolling table, lets the player pick one opponent row and one
 * stat title, and hands both to ShowOffGameUI when the VS button is clicked. UpdateContents sends
 * the user-list request and shows the wait overlay, and OnRecv calls Refresh when the matching
 * reply arrives. Refresh rebuilds the rows from the saved SHOWOFF_LIST, restyles the title buttons
 * and enables VS only when both a title and an opponent are chosen. m_lSelectedUserSerial and
 * m_eSelectedTitle hold the selection across clicks and refreshes, with -1 and NUM_OF_STAT meaning
 * nothing chosen. Init must run first, because the other methods use the objects it finds.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Schema;

public class ShowOffLobbyUI : UI
{
	GameObject				m_pCloseBtn = null;
	GameObject				m_pVsBtn = null;
	UILabel					m_pRecord = null;
	GameObject				m_pNoUserMsg = null;
	UITable					m_pTable = null;
	GameObject				m_pElemSrc = null;
	GameObject				m_pScrollView = null;
	/// <summary>
	/// Captured once in Init so the scroll view can be snapped back to its starting scroll
	/// position; RefreshOriginalScrollViewPos and Refresh restore both this and the clip offset.
	/// </summary>
	Vector3					m_OriginalScrollViewLPos	= Vector3.zero;
	Vector2					m_fScrollViewPanelOffset	= Vector2.zero;
	/// <summary>
	/// Title buttons in scene order e_1, e_2, and so on; list index i stands for define.eStat value
	/// i, which is how OnClick and Refresh convert between the two by casting.
	/// </summary>
	List<TitleElem>			m_tTitleBtn = new List<TitleElem>();
	/// <summary>
	/// Pooled rows that grow in Refresh and are never removed; rows not needed for the current list
	/// are hidden instead.
	/// </summary>
	List<Elem>				m_tElem = new List<Elem>();
	/// <summary>
	/// -1 means no opponent is selected.
	/// </summary>
	long					m_lSelectedUserSerial = -1;
	/// <summary>
	/// NUM_OF_STAT stands for no title selected.
	/// </summary>
	define.eStat			m_eSelectedTitle = define.eStat.NUM_OF_STAT;

	public ShowOffLobbyUI ()
	{
	}
	public override	void	Init ()
	{
		base.Init();

		m_pScrollView = Find.FindChildObject(gameObject, "ScrollView");
		m_OriginalScrollViewLPos = m_pScrollView.transform.localPosition;
		m_fScrollViewPanelOffset = m_pScrollView.GetComponent<UIPanel>().clipOffset;
		m_pTable = Find.FindChildComponentTable(gameObject, "Table");
		m_pElemSrc = Find.FindChildObject(m_pTable.gameObject, "Elem");
		// The row template stays hidden in the table, and CreateElem clones it.
		m_pElemSrc.SetActive(false);
		m_pNoUserMsg = Find.FindChildObject(gameObject, "NoUserMsg");
		m_pCloseBtn = Find.FindChildObject(gameObject, "CloseBtn");
		m_pVsBtn = Find.FindChildObject(gameObject, "VsBtn");
		m_pRecord = Find.FindChildComponentLabel(gameObject, "Record");

		GameObject		pTitleLayer = Find.FindChildObject(gameObject, "TitleLayer");
		int				Ai = 1;
		// Collects title buttons named e_1, e_2 and so on until the first missing number, so the
		// count follows the scene; a gap in the numbering ends the scan there.
		while (true)
		{
			GameObject	pElem = Find.FindChildObject(pTitleLayer, "e_" + Ai);
			if (null == pElem)
				break;
			TitleElem	pElemClass = new TitleElem();
			pElemClass.m_pContainer	= pElem;
			pElemClass.m_pBtn		= pElem.GetComponent<UIButton>();
			pElemClass.m_pActive	= Find.FindChildObject(pElem, "Active");
			pElemClass.m_pNormal	= Find.FindChildObject(pElem, "Normal");
			pElemClass.m_pDeactive	= Find.FindChildObject(pElem, "Deactive");
			m_tTitleBtn.Add(pElemClass);
			++Ai;
		}
	}
	public override void	ResetContents ()
	{
		// Returns the list to its top and puts every row, title button and the VS button into the
		// disabled state with nothing selected, until Refresh fills them in.
		RefreshOriginalScrollViewPos();
		m_lSelectedUserSerial = -1;
		m_eSelectedTitle = define.eStat.NUM_OF_STAT;
		m_pNoUserMsg.SetActive(true);
		Text	pText = m_pFW.GetText();
		for (int Ai=0; Ai<m_tElem.Count; ++Ai)
		{
			Elem	pElem = m_tElem[Ai];
			if (true == pElem.m_pContainer.activeSelf)
				pElem.m_pContainer.SetActive(false);
		}
		for (int Ai=0; Ai<m_tTitleBtn.Count; ++Ai)
		{
			TitleElem	pTitle = m_tTitleBtn[Ai];
			pTitle.m_pBtn.isEnabled = false;
			pTitle.m_pDeactive.SetActive(true);
			pTitle.m_pNormal.SetActive(false);
			pTitle.m_pActive.SetActive(false);
			pTitle.m_pBtn.tweenTarget = pTitle.m_pDeactive;
			pTitle.m_pBtn.isEnabled = false;
		}
		// The record shows dashes instead of numbers until Refresh writes the player's real win
		// and loss counts.
		m_pRecord.text = "-" + pText.m_Text.WIN + " -" + pText.m_Text.LOSE;
		Find.FindChildObject(m_pVsBtn, "Active").SetActive(false);
		Find.FindChildObject(m_pVsBtn, "Deactive").SetActive(true);
		m_pVsBtn.GetComponent<UIButton>().isEnabled = false;
	}
	protected override void OnUpdate (float dt)
	{
	}
	public void RefreshOriginalScrollViewPos ()
	{
		SpringPanel	pSpringPanel = m_pScrollView.GetComponent<SpringPanel>();
		// A running SpringPanel would keep moving the panel after the reset below, so it is
		// stopped first.
		if (null != pSpringPanel && true == pSpringPanel.enabled)
			pSpringPanel.enabled = false;
		m_pScrollView.transform.localPosition	= m_OriginalScrollViewLPos;
		m_pScrollView.GetComponent<UIPanel>().clipOffset	= m_fScrollViewPanelOffset;
	}
	public override	void	UpdateContents ()
	{
		// Nothing is drawn here; the list appears only after the reply reaches OnRecv, while
		// NetWaitUI covers the screen.
		base.UpdateContents();
		WebNetExtend		pWebCore = m_pFW.GetWebNet();
		req_showoff_userlist_u_s	pProtocol = req_showoff_userlist_u_s.GetInstance();
		pProtocol.m_pAccount = Preference.GetAccountId();
		pProtocol.m_pPassword = Preference.GetAccountPw();
		pWebCore.Send_req_showoff_userlist_u_s(pProtocol);
		UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
	}

	define.eStat	GetTitleFromTitleBtn (GameObject pBtn)
	{
		for (int Ai=0; Ai<m_tElem.Count; ++Ai)
		{
			if (pBtn == m_tElem[Ai].m_pContainer)
				return (define.eStat)Ai;
		}
		return define.eStat.NUM_OF_STAT;
	}

	public void	Refresh ()
	{
		// Same reset as RefreshOriginalScrollViewPos, but without stopping a SpringPanel.
		m_pScrollView.transform.localPosition	= m_OriginalScrollViewLPos;
		m_pScrollView.GetComponent<UIPanel>().clipOffset	= m_fScrollViewPanelOffset;
		ShowOffUserList	pList = m_pFW.GetSave(define.eSave.SHOWOFF_LIST) as ShowOffUserList;
		User			pMine = m_pFW.GetMy();
		Text			pText = m_pFW.GetText();

		// Ai counts the rows filled so far and is also the index of the next row to use.
		int	Ai = 0;
		// Repeats until at least one row is filled. A bot added below is listed on the next pass
		// regardless of the name filter.
		do
		{
			int	Aj;
			for (Aj=0; Aj<pList.GetCount(); ++Aj)
			{
				ShowOffUser	pUser = pList.Get(Aj);
				// Only users whose name contains the MAM or DADDY text, and the bot, are listed.
				// All others are skipped.
				if (define.SHOWOFF_BOT_SERIAL != pUser.m_lUserSerial && false == pUser.m_pName.Contains(pText.m_Text.MAM) && false == pUser.m_pName.Contains(pText.m_Text.DADDY))
					continue;
				// Rows are created lazily and named e_0, e_1 and so on, so the pool grows to the
				// longest list shown.
				if (Ai >= m_tElem.Count)
					m_tElem.Add(CreateElem(m_pTable.gameObject, "e_" + Ai));
				Elem	pElem = m_tElem[Ai++];
				pElem.m_pContainer.SetActive(true);
				pElem.m_pName.text = pUser.m_pName;
				pElem.m_pLv.text = pUser.m_iLv.ToString();
				pElem.m_lUserSerial = pUser.m_lUserSerial;
				pElem.m_pVs.text = pUser.m_iWin.ToString() +
									pText.m_Text.WIN + " " +
									pUser.m_iLose +
									pText.m_Text.LOSE;
			}
			// The bot profile is picked by the player's level, its four stats are written into
			// m_iStat by eStat index and its draws are set to zero. It goes into the saved list
			// itself, so later refreshes find it there.
			if (0 >= Ai)
			{
				ShowoffBotTable	pBotTable = m_pFW.GetSave(define.eSave.SHOWOFF_BOT) as ShowoffBotTable;
				ShowoffBotTable.Profile	pBot = pBotTable.GetProfile(pMine.GetLv());

				ShowOffUser	pUser = new ShowOffUser();
				pUser.m_lUserSerial	= define.SHOWOFF_BOT_SERIAL;
				pUser.m_iStat[(int)define.eStat.STAT_HEALTH] = (int)pBot.health;
				pUser.m_iStat[(int)define.eStat.STAT_INT] = (int)pBot.intell;
				pUser.m_iStat[(int)define.eStat.STAT_CHARM] = (int)pBot.charm;
				pUser.m_iStat[(int)define.eStat.STAT_TENA] = (int)pBot.tena;
				pUser.m_iLv = pBot.lv;
				pUser.m_pName = pBot.name;
				pUser.m_iWin = pBot.win;
				pUser.m_iLose = pBot.lose;
				pUser.m_iDraw = 0;
				pList.Add(pUser.m_lUserSerial, pUser);
			}
		} while (0 >= Ai);

		// Rows beyond those filled on this pass are hidden, so a shorter list leaves no stale
		// entries behind.
		if (Ai < m_tElem.Count)
		{
			for (int Aj=Ai; Aj<m_tElem.Count; ++Aj)
			{
				Elem	pElem = m_tElem[Aj];
				if (true == pElem.m_pContainer.activeSelf)
					pElem.m_pContainer.SetActive(false);
			}
		}
		if (0 < Ai)
			m_pNoUserMsg.SetActive(false);
		else
			m_pNoUserMsg.SetActive(true);
		// Asks the UITable to lay out the active rows again.
		m_pTable.repositionNow = true;
		HighlightElem();

		// title btn
		for (int Ak=0; Ak<(int)define.eStat.NUM_OF_STAT; ++Ak)
		{
			define.eStat	eStat = (define.eStat)Ak;
			bool	IsFinished = pList.IsFinishedFromTitle(eStat);

			// m_tTitleBtn is indexed by stat here, so the scene needs at least NUM_OF_STAT title
			// buttons. A finished title is shown deactivated and disabled, the selected title
			// active, and any other title normal, with tweenTarget following whichever part is
			// visible.
			TitleElem	pTitle = m_tTitleBtn[Ak];
			pTitle.m_pBtn.isEnabled = true;
			if (true == IsFinished)
			{
				pTitle.m_pDeactive.SetActive(true);
				pTitle.m_pNormal.SetActive(false);
				pTitle.m_pActive.SetActive(false);
				pTitle.m_pBtn.tweenTarget = pTitle.m_pDeactive;
				pTitle.m_pBtn.isEnabled = false;
			}
			else if (m_eSelectedTitle == eStat)
			{
				pTitle.m_pActive.SetActive(true);
				pTitle.m_pDeactive.SetActive(false);
				pTitle.m_pNormal.SetActive(false);
				pTitle.m_pBtn.tweenTarget = pTitle.m_pActive;
			}
			else
			{
				pTitle.m_pActive.SetActive(false);
				pTitle.m_pDeactive.SetActive(false);
				pTitle.m_pNormal.SetActive(true);
				pTitle.m_pBtn.tweenTarget = pTitle.m_pNormal;
			}
		}

		// With 3 wins and 2 losses this reads "3", the WIN text, " 2", then the LOSE text.
		m_pRecord.text = pMine.GetShowOffWin() + pText.m_Text.WIN + " " +
						 pMine.GetShowOffLose() + pText.m_Text.LOSE;

		// selected title
		if (define.eStat.NUM_OF_STAT == m_eSelectedTitle)
		{	// highlight 선택
			// When no title is selected yet, the first unfinished title in stat order becomes the
			// selection and is highlighted. If every title is finished, m_eSelectedTitle stays
			// NUM_OF_STAT and the VS button stays disabled.
			for (int Ak=0; Ak<(int)define.eStat.NUM_OF_STAT; ++Ak)
			{
				define.eStat	eStat = (define.eStat)Ak;
				bool			IsFinished = pList.IsFinishedFromTitle(eStat);
				if (false == IsFinished)
				{
					TitleElem	pTitle = m_tTitleBtn[Ak];
					pTitle.m_pDeactive.SetActive(false);
					pTitle.m_pNormal.SetActive(false);
					pTitle.m_pActive.SetActive(true);
					pTitle.m_pBtn.tweenTarget = pTitle.m_pActive;
					pTitle.m_pBtn.isEnabled = true;
					m_eSelectedTitle = eStat;
					break;
				}
			}
		}

		// selected
		if (-1 == m_lSelectedUserSerial && 0 < m_tElem.Count)
		{
			// With no opponent chosen, the first row becomes the selection. The loop above always
			// fills that row, so it holds the first listed user.
			Elem	pElem = m_tElem[0];
			pElem.m_pForcus.SetActive(true);
			m_lSelectedUserSerial = pElem.m_lUserSerial;
		}

		// vs btn
		if (define.eStat.NUM_OF_STAT != m_eSelectedTitle && -1 != m_lSelectedUserSerial)
		{
			Find.FindChildObject(m_pVsBtn, "Active").SetActive(true);
			Find.FindChildObject(m_pVsBtn, "Deactive").SetActive(false);
			m_pVsBtn.GetComponent<UIButton>().isEnabled = true;
		}
		else
		{
			Find.FindChildObject(m_pVsBtn, "Active").SetActive(false);
			Find.FindChildObject(m_pVsBtn, "Deactive").SetActive(true);
			m_pVsBtn.GetComponent<UIButton>().isEnabled = false;
		}
	}
	void	HighlightElem	()
	{
		// With no selection, the focus markers on visible rows are cleared; hidden rows are
		// skipped.
		if (-1 == m_lSelectedUserSerial)
		{
			for (int Ai=0; Ai<m_tElem.Count; ++Ai)
			{
				Elem	pElem = m_tElem[Ai];
				if (false == pElem.m_pContainer.activeSelf)
					continue;
				pElem.m_pForcus.SetActive(false);
			}
		}
		else
		{	// 선택된 elem 을 찾아 바탕을 다른 색상으로 칠한다.
			for (int Ai=0; Ai<m_tElem.Count; ++Ai)
			{
				Elem	pElem = m_tElem[Ai];
				if (false == pElem.m_pContainer.activeSelf)
					continue;
				if (pElem.m_lUserSerial == m_lSelectedUserSerial)
					pElem.m_pForcus.SetActive(true);
				else
					pElem.m_pForcus.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Assigning transform.parent keeps the clone's world pose and changes its local values. The
	/// template's local position, rotation and scale are therefore read before reparenting and
	/// written back after it, and the template is active only while it is being cloned, so the
	/// clone starts active.
	/// </summary>
	Elem	CreateElem	(GameObject pParent, string pName)
	{
		m_pElemSrc.SetActive(true);
		GameObject	pContainer = GameObject.Instantiate(m_pElemSrc) as GameObject;
		m_pElemSrc.SetActive(false);
		Vector3	Original_Pos = pContainer.transform.localPosition;
		Quaternion		Original_Rotate = pContainer.transform.localRotation;
		Vector3	Original_Scale = pContainer.transform.localScale;
		pContainer.transform.parent = pParent.transform;
		pContainer.transform.localPosition = Original_Pos;
		pContainer.transform.localRotation = Original_Rotate;
		pContainer.transform.localScale = Original_Scale;
		pContainer.name = pName;

		Elem	pElem = new Elem();
		pElem.m_pContainer	= pContainer;
		pElem.m_pLv = Find.FindChildComponentLabel(pContainer, "Lv");
		pElem.m_pName = Find.FindChildComponentLabel(pContainer, "Name");
		pElem.m_pVs = Find.FindChildComponentLabel(pContainer, "Vs");
		pElem.m_pForcus = Find.FindChildObject(pContainer, "Forcus");
		return pElem;
	}

	/// <summary>
	/// Only visible rows match, so a serial whose row is hidden gives null.
	/// </summary>
	Elem	GetElemFromUserSerial (long lUserSerial)
	{
		for (int Ai=0; Ai<m_tElem.Count; ++Ai)
		{
			Elem	pElem = m_tElem[Ai];
			if (false == pElem.m_pContainer.activeSelf)
				continue;
			if (lUserSerial == pElem.m_lUserSerial) 
				return pElem;
		}
		return null;
	}
	public override	void	OnClick (GameObject over)
	{
		if (m_pCloseBtn == over)
		{
			SetVisible(false);
		}
		else if (m_pVsBtn == over)
		{	// btn
			// A click on VS does nothing unless both a title and a visible selected row exist.
			if (define.eStat.NUM_OF_STAT == m_eSelectedTitle)
				return;
			Elem	pElem = GetElemFromUserSerial(m_lSelectedUserSerial);
			if (null == pElem)
				return;

			// ui transition
			SetVisible(false);

			ShowOffGameUI	pUi = UiMgr.ins.Get(eUI.ShowOffGameUI) as ShowOffGameUI;
			// The order matters: ResetContents first, then SetMatchInfo, then UpdateContents, so
			// the game screen is built with the chosen title and opponent.
			pUi.ResetContents();

			pUi.SetMatchInfo(m_eSelectedTitle, m_lSelectedUserSerial);
			pUi.UpdateContents();
			pUi.SetVisible(true);
		}
		else
		{
			// A row click only moves the highlight; a title click calls Refresh so that the title
			// states and the VS button are updated.
			for (int Ai=0; Ai<m_tElem.Count; ++Ai)
			{	// elem
				Elem	pElem = m_tElem[Ai];
				if (pElem.m_pContainer == over)
				{
					m_lSelectedUserSerial = pElem.m_lUserSerial;
					HighlightElem();
					return;
				}
			}
			for (int Ai=0; Ai<m_tTitleBtn.Count; ++Ai)
			{	// title btn
				TitleElem	pTitle = m_tTitleBtn[Ai];
				if (pTitle.m_pContainer == over)
				{
					// This cast relies on the title buttons being in the same order as eStat.
					m_eSelectedTitle = (define.eStat)Ai;
					Refresh();
					return ;
				}
			}
		}
	}
	protected override void OnVisible (bool Is)
	{
		if (true == Is)
		{	// ui transition
			// The scroll view sits on the "Hide" layer while the opening animation runs, and the
			// delegate passed to the delay sequence moves it back to the "UI" layer.
			UITransformAnimation pAnimation = gameObject.GetComponentInChildren<UITransformAnimation>();
			pAnimation.enabled = true;

			// scrollview layer change to hide
			Func.ChangeLayer(m_pScrollView, LayerMask.NameToLayer("Hide"));

			DelaySequence	pSeq = m_pFW.GetDelaySequence();
			pSeq.Add(0, 0.4f, null, null, delegate {	// release!
				Func.ChangeLayer(m_pScrollView, LayerMask.NameToLayer("UI"));
			});
		}
	}
	
	public override	void	OnRecv (byte bGroup, byte bMsg, protocol pRes)
	{
		// Only group 1 messages are handled. The user-list reply redraws the list and removes the
		// wait overlay that UpdateContents showed.
		if (1 != bGroup)
			return ;
		switch (bMsg)
		{	
			case res_showoff_userlist_s_u.msg:
			{
				Refresh();
				UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
				break;
			}
		}
	}

	/// <summary>
	/// Parts of one title button: one of Normal, Active and Deactive is shown at a time, and
	/// tweenTarget points at that one.
	/// </summary>
	class TitleElem
	{
		public GameObject		m_pContainer;
		public UIButton			m_pBtn;
		public GameObject		m_pNormal;
		public GameObject		m_pActive;
		public GameObject		m_pDeactive;
	}
	/// <summary>
	/// One pooled row; m_lUserSerial is the user it currently shows and stays -1 until the row is
	/// first filled.
	/// </summary>
	class Elem
	{
		public GameObject		m_pContainer;
		public UILabel			m_pName;
		public UILabel			m_pLv;
		public UILabel			m_pVs;
		public GameObject		m_pForcus;
		public long				m_lUserSerial = -1;
	}
};
