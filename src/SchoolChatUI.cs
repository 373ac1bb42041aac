/*
 * Shows the school chat feed in a scrolling table and sends chat, list, paging and join-response
 * requests to the server. Init caches the widgets and collects the tab objects; UpdateContents
 * sends the selected tab index as the request type and asks for the list from offset 0. Replies
 * arrive in OnRecv, which calls Refresh to rebuild the rows from the saved SchoolChatList.
 * Scrolling to the end in OnUpdate asks for the next page, with m_IsRequesting allowing only one
 * such request at a time. m_fLeftRefreshTime runs a countdown that keeps the refresh button
 * disabled for REFRESH_SEC seconds after a list request.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SchoolChatUI : UI
{
	/// <summary>
	/// One pooled row of the chat table, built by CreateElem from the hidden template and reused by
	/// position on every Refresh.
	/// </summary>
	private class Elem
	{
		public GameObject	m_pContainer;
		public UILabel		m_pSubject;
		public UILabel		m_pDesc;
		public UILabel		m_pDate;
		public UISprite		m_pBackground;
		public GameObject	m_pAcceptBtn;
		public GameObject	m_pRefuseBtn;

		/// <summary>
		/// Template background size captured at creation, written back before notice-type rows
		/// recompute their height.
		/// </summary>
		public int m_iBgW;
		public int m_iBgH;
		
		/// <summary>
		/// Row index of the SchoolChat this row shows; accept and refuse clicks find the chat by
		/// it, and -1 means the row was never filled.
		/// </summary>
		public long m_lRowIndex = -1;
	};

	private GameObject	m_pTabs;

	/// <summary>
	/// Tab objects in name order e_1, e_2, ...; a tab's position in this list is the index that is
	/// sent as the request type.
	/// </summary>
	private List<GameObject>	m_tTab = new List<GameObject>();

	private UIScrollBar			m_pScrollBar;
	private UIInput				m_pChatInput;
	private GameObject			m_pNoJoinReqMsg;
	private GameObject			m_pSendBtn;
	private UITable				m_pTable;
	private GameObject			m_pElemSrc;
	/// <summary>
	/// Row pool that grows as needed and never shrinks; rows beyond the current list are hidden,
	/// not destroyed.
	/// </summary>
	private List<Elem>			m_tElem = new List<Elem>();

	private GameObject			m_pScrollView;
	/// <summary>
	/// Scroll view position and clip offset saved in Init so the view can be snapped back to its
	/// start.
	/// </summary>
	private Vector3				m_OriginalScrollViewLPos = Vector3.zero;
	private Vector2				m_fScrollViewPanelOffset = Vector2.zero;
		
	private GameObject			m_pRefreshBtn;
	private UILabel				m_pRefreshTime;
	private float				m_fLeftRefreshTime;
	private float				REFRESH_SEC = 10.0f;
	/// <summary>
	/// True while a list request is outstanding; the list reply clears it whether or not it
	/// succeeded.
	/// </summary>
	private bool m_IsRequesting;
	private float m_fAccumSec;

	public override void Init()
	{
		base.Init();

		m_pScrollBar	= Find.FindChildComponentScrollBar(gameObject, "Scroll Bar");
		m_pChatInput	= Find.FindChildComponentInput(gameObject, "ChatInput");
		m_pSendBtn		= Find.FindChildObject(gameObject, "SendBtn");
		m_pNoJoinReqMsg = Find.FindChildObject(gameObject, "NoJoinReqMsg");

		m_pScrollView = Find.FindChildObject(gameObject, "ScrollView");
		
		// Captured once here so RefreshOriginalScrollViewPos and UpdateContents can restore the
		// starting scroll state later.
		m_OriginalScrollViewLPos = m_pScrollView.transform.localPosition;
		m_fScrollViewPanelOffset = m_pScrollView.GetComponent<UIPanel>().clipOffset;
		
		m_pTable = Find.FindChildComponentTable(gameObject, "Table");
		m_pElemSrc = Find.FindChildObject(m_pTable.gameObject, "Elem");
		// The template stays hidden so it never appears as a row; CreateElem clones it.
		m_pElemSrc.SetActive(false);

		m_pRefreshBtn	= Find.FindChildObject(gameObject, "RefreshBtn");
		m_pRefreshTime = Find.FindChildComponentLabel(m_pRefreshBtn, "LeftTime");
		// The countdown label starts hidden, and its active state also marks whether the refresh
		// cooldown is running.
		m_pRefreshTime.gameObject.SetActive(false);

		GameObject pTabs = Find.FindChildObject(gameObject, "Tabs");
		// Stops at the first missing name, so tabs must be numbered without gaps; e_1 ends up at
		// index 0.
		for(int i = 1;; ++i)
		{
			GameObject pTab = Find.FindChildObject(pTabs, "e_" + i);
			if(null == pTab)
				break;
			
			m_tTab.Add(pTab);
		}
		
		m_pTabs = pTabs;
	}

	public override void ResetContents()
	{
		RefreshOriginalScrollViewPos();

		// With the tab bar hidden, GetSelectedTab returns 0 until UpdateContents shows the bar.
		m_pTabs.SetActive(false);
		SetSelectedTab(0);
		m_IsRequesting = false;

		m_pNoJoinReqMsg.SetActive(false);
	}

	/// <summary>
	/// Forces exactly one toggle on without animation and swaps each tab's ActiveTitle and
	/// DeactiveTitle children; an index outside the list turns every tab off.
	/// </summary>
	private void SetSelectedTab(int iIndex)
	{
		for(int i = 0; i < m_tTab.Count; ++i)
		{
			UIToggle pToggle = m_tTab[i].GetComponent<UIToggle>();
			pToggle.instantTween = true;

			if(iIndex == i)
			{
				pToggle.Set(true, true);
				Find.FindChildObject(pToggle.gameObject, "ActiveTitle").SetActive(true);
				Find.FindChildObject(pToggle.gameObject, "DeactiveTitle").SetActive(false);
			}
			else
			{
				pToggle.Set(false, true);
				Find.FindChildObject(pToggle.gameObject, "ActiveTitle").SetActive(false);
				Find.FindChildObject(pToggle.gameObject, "DeactiveTitle").SetActive(true);
			}
		}
	}
	//!< return -1 : selected none
	private int GetSelectedTab()
	{
		// With the tab bar hidden the toggles are ignored and tab 0 is reported, so -1 comes back
		// only when the bar is shown but no toggle is on.
		if(false == m_pTabs.activeSelf)
			return 0;

		for(int i = 0; i < m_tTab.Count; ++i)
		{
			UIToggle pToggle = m_tTab[i].GetComponent<UIToggle>();
			if(pToggle.value)
				return i;
		}

		return -1;
	}

	protected override void OnUpdate(float dt)
	{
		m_fAccumSec += dt;

		if(IsVisible())
		{
			// The scroll bar is kept almost invisible each frame while its value still tracks the
			// scroll position that drives paging below.
			m_pScrollBar.alpha = 0.001f;

			// A value of 1 means the list is scrolled to its end; if the save reports more chats
			// on the server, the next page is requested from GetNextOffset.
			if(m_pScrollBar.value >= 1.0f)
			{
				SchoolChatList pCL = m_pFW.GetSave(define.eSave.SCHOOL_CHAT_LIST) as SchoolChatList;
				if(pCL.IsExistNextChatListFromServer())
				{
					// This check runs every frame, so without the flag a new page request would go
					// out each frame until the reply arrived.
					if(false == m_IsRequesting)
					{
						m_IsRequesting = true;

						WebNetExtend pWN = m_pFW.GetWebNet();
						req_school_chat_list_u_s pProto = req_school_chat_list_u_s.GetInstance();
						pProto.m_pAccount = Preference.GetAccountId();
						pProto.m_pPassword = Preference.GetAccountPw();
						pProto.m_iOffset = pCL.GetNextOffset();
						
						pWN.Send_req_school_chat_list_u_s(pProto);
						
						UiMgr.ins.SetVisible(eUI.NetWaitUI, true);	
					}
				}
			}
		}

		if(m_fLeftRefreshTime > 0f)
		{
			m_fLeftRefreshTime -= dt;
			// Shows whole seconds truncated, e.g. 7.6 seconds left displays as 7s.
			m_pRefreshTime.text = ((int)m_fLeftRefreshTime).ToString() + "s";
			if(m_fLeftRefreshTime <= 0f)
			{
				m_pRefreshBtn.GetComponent<UIButton>().isEnabled = true;
				
				m_fLeftRefreshTime = 0f;
				m_pRefreshTime.gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Disables any running SpringPanel first so its motion does not keep moving the panel after
	/// the reset, then restores position, clip offset and a scroll bar value of 0.
	/// </summary>
	public void RefreshOriginalScrollViewPos()
	{
		SpringPanel sp = m_pScrollView.GetComponent<SpringPanel>();
		if(null != sp)
		{
			if(sp.enabled)
				sp.enabled = false;			
		}

		m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
		m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;
		m_pScrollBar.value = 0f;
	}

	public override void UpdateContents()
	{
		base.UpdateContents();

		m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
		m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;

		User pMy = m_pFW.GetMy();
		// The tab bar appears only when the grade equals NUM_OF_SCHOOLGRADE; Refresh uses the same
		// test to decide whether refusal notices are shown.
		if (pMy.GetSchoolGrade() == define.eSchoolGrade.NUM_OF_SCHOOLGRADE)
			m_pTabs.SetActive(true);
		else
			m_pTabs.SetActive(false);
		
		// request data
		int iReq = GetSelectedTab();
		// Reached only when the tab bar is shown with no toggle on, so nothing is requested.
		if(iReq == -1)
		{
			Debug.LogWarning("if(iReq == define.INVALID_VALUE)");
			return; // internal logic error
		}
		
		WebNetExtend pWN = m_pFW.GetWebNet();
		req_school_chat_list_u_s proto = req_school_chat_list_u_s.GetInstance();
		proto.m_pAccount = Preference.GetAccountId();
		proto.m_pPassword = Preference.GetAccountPw();
		// The selected tab index becomes the request type, and offset 0 asks for the first page.
		proto.m_bReq = (byte)iReq;
		proto.m_iOffset = 0;
		
		pWN.Send_req_school_chat_list_u_s(proto);
		
		UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

		// The cooldown starts only when it is not already running, so switching tabs does not
		// restart the countdown.
		if(false == m_pRefreshTime.gameObject.activeSelf)
		{
			m_pRefreshTime.gameObject.SetActive(true);
			m_fLeftRefreshTime = REFRESH_SEC;
			m_pRefreshBtn.GetComponent<UIButton>().isEnabled = false;
		}
	}
	/// <summary>
	/// Rebuilds the rows from the saved list in order, filling pooled rows by position so skipped
	/// entries leave no gaps.
	/// </summary>
	private void Refresh()
	{
		Text pText = m_pFW.GetText();
		int iReq = GetSelectedTab();
		
		SchoolChatList pCL = m_pFW.GetSave(define.eSave.SCHOOL_CHAT_LIST) as SchoolChatList;
		// Tab 1 shows the empty-list message when the saved list has no entries at all; other tabs
		// never show it.
		if(iReq == 1)
		{
			if(pCL.GetCount() > 0)
				m_pNoJoinReqMsg.SetActive(false);
			else
				m_pNoJoinReqMsg.SetActive(true);
		}
		else
		{
			m_pNoJoinReqMsg.SetActive(false);
		}
		
		int iElem = 0;
		for(int i = 0; i < pCL.GetCount(); ++i)
		{
			SchoolChat pChat = pCL.Get(i);
			
			User pMy = m_pFW.GetMy();
			// Refusal notices are skipped for users whose grade is not NUM_OF_SCHOOLGRADE, and
			// they take no row.
			if(pChat.m_eSchoolChat == define.eSchoolChat.SCHOOL_CHAT_JOIN_REFUSE && pMy.GetSchoolGrade() != define.eSchoolGrade.NUM_OF_SCHOOLGRADE)
				continue;
			
			// The pool grows by one row at a time, named e_0, e_1, ... by position.
			if(iElem >= m_tElem.Count)
				m_tElem.Add(CreateElem(m_pTable.gameObject, "e_" + iElem));
			
			Elem pElem = m_tElem[iElem++];
			
			pElem.m_pContainer.SetActive(true);
			pElem.m_pSubject.gameObject.SetActive(true);
			pElem.m_pDesc.gameObject.SetActive(true);
			
			// Both buttons are shown first and each case then sets them, so a chat type that no
			// case matches keeps both buttons and whatever text the row already held.
			pElem.m_pAcceptBtn.SetActive(true);
			pElem.m_pRefuseBtn.SetActive(true);
			
			// Set Subject / Desc
			switch(pChat.m_eSchoolChat)
			{
			case define.eSchoolChat.SCHOOL_CHAT_USER:
				pElem.m_pSubject.text = pChat.m_pFromNickName;
				pElem.m_pDesc.text    = pChat.m_pMsg;
				
				pElem.m_pAcceptBtn.SetActive(false);
				pElem.m_pRefuseBtn.SetActive(false);
				break;
				
			case define.eSchoolChat.SCHOOL_CHAT_JOIN_REQ:
				pElem.m_pSubject.text = pChat.m_pFromNickName;
				// Reads as WHO_JOIN_REQ followed by the level, the time since last join from
				// Func.GetDayHourMinSecFromSec_Max3, and BEFORE, all in parentheses.
				pElem.m_pDesc.text = pText.m_Text.WHO_JOIN_REQ 
					+" (" + pText.m_Text.LEVEL + " " + pChat.m_bLv + ", " 
						+ pText.m_Text.LAST_JOIN + " " 
						+ Func.GetDayHourMinSecFromSec_Max3(pChat.m_iAccumSecAfterLastJoin, pText.m_Text.DAY, pText.m_Text.HOUR, pText.m_Text.MINUTE, pText.m_Text.SECOND)
					+ " " + pText.m_Text.BEFORE + ")";
				
				pElem.m_pAcceptBtn.SetActive(true);
				pElem.m_pRefuseBtn.SetActive(true);
				break;
				
			case define.eSchoolChat.SCHOOL_CHAT_JOIN_ACCEPT:
				pElem.m_pSubject.text = pChat.m_pFromNickName;
				pElem.m_pDesc.text    = pText.m_Text.WHO_JOIN_ACCEPT;
				
				pElem.m_pAcceptBtn.SetActive(false);
				pElem.m_pRefuseBtn.SetActive(false);
				break;
				
			case define.eSchoolChat.SCHOOL_CHAT_JOIN_REFUSE:
				pElem.m_pSubject.text = pChat.m_pFromNickName;
				pElem.m_pDesc.text    = pText.m_Text.WHO_JOIN_REFUSE;
				
				pElem.m_pAcceptBtn.SetActive(false);
				pElem.m_pRefuseBtn.SetActive(false);
				break;
				
			case define.eSchoolChat.SCHOOL_CHAT_CHANGE_OWNER:
				{
					pElem.m_pSubject.text = pText.m_Text.NOTICE;
					
					string pMsg = pText.GetParamString(pText.m_Text.CHANGE_SCHOOL_OWNER, pChat.m_pFromNickName);
					pElem.m_pDesc.text    = pMsg;

					pElem.m_pAcceptBtn.SetActive(false);
					pElem.m_pRefuseBtn.SetActive(false);
				}
				break;
			}
			
			// Date
			pElem.m_pSubject.text += "           ";
			pElem.m_pSubject.text += pChat.m_sYear;    
			pElem.m_pSubject.text += ".";         
			pElem.m_pSubject.text += pChat.m_bMonth;
			pElem.m_pSubject.text += ".";
			pElem.m_pSubject.text += pChat.m_bDay;
			pElem.m_pSubject.text += ", ";
			
			if(pChat.m_bHour < 10)
				pElem.m_pSubject.text += "0" + pChat.m_bHour;
			else
				pElem.m_pSubject.text += pChat.m_bHour;
			
			pElem.m_pSubject.text += ":";
			
			if(pChat.m_bMin < 10)
				pElem.m_pSubject.text += "0" + pChat.m_bMin;
			else
				pElem.m_pSubject.text += pChat.m_bMin;
			
			// Stored so that accept and refuse clicks can look up this chat's sender.
			pElem.m_lRowIndex = pChat.m_lRowIndex;
			
			switch(pChat.m_eSchoolChat)
			{
			case define.eSchoolChat.SCHOOL_CHAT_JOIN_REQ:
			case define.eSchoolChat.SCHOOL_CHAT_JOIN_ACCEPT:
			case define.eSchoolChat.SCHOOL_CHAT_JOIN_REFUSE:
			case define.eSchoolChat.SCHOOL_CHAT_CHANGE_OWNER:
				// Notice-type rows keep the template width; the height is 135 plus the description
				// height, e.g. a description 40 tall gives 175.
				pElem.m_pBackground.width = pElem.m_iBgW;
				pElem.m_pBackground.height = pElem.m_iBgH;
				pElem.m_pBackground.height = 135 + pElem.m_pDesc.height;
				break;
			default:
				// User chats size to their text: subject width + 51 + 110, e.g. 200 gives 361; a
				// description wider than that gives its width + 80 instead, e.g. 400 gives 480.
				int iSize = (int)pElem.m_pSubject.printedSize.x + 51;
				iSize += 110;
				
				if(pElem.m_pDesc.printedSize.x > iSize)
				{
					iSize = (int)pElem.m_pDesc.printedSize.x;
					iSize += 80; // left and right
				}
				
				pElem.m_pBackground.width = iSize;
				pElem.m_pBackground.height = 135 + pElem.m_pDesc.height;
				break;
			}
		}
		
		// Disable Extra Elem
		if(iElem < m_tElem.Count)
		{
			// Surplus rows from a longer earlier list are hidden so they stay in the pool for
			// reuse.
			for(int i = iElem; i < m_tElem.Count; ++i)
			{
				Elem pElem = m_tElem[i];
				if(pElem.m_pContainer.activeSelf)
					pElem.m_pContainer.SetActive(false);
			}
		}
		
		m_pTable.repositionNow = true;
		
		// Pulling the value just below 1 stops OnUpdate from requesting another page at once; the
		// user must scroll to the end again.
		if(m_pScrollBar.value >= 1.0f)
		{
			m_pScrollBar.value = 0.99f;
		}
	}
	/// <summary>
	/// Clones the template, activating it only for the copy so the clone starts active. Local
	/// position, rotation and scale are saved before the parent change and reapplied after it, so
	/// parenting under the table does not alter them.
	/// </summary>
	private Elem CreateElem(GameObject pParent, string pName)
	{		
		User pMy = m_pFW.GetMy();
		
		m_pElemSrc.SetActive(true);
		GameObject pElem = GameObject.Instantiate(m_pElemSrc) as GameObject;
		m_pElemSrc.SetActive(false);
		
		Vector3 pos = pElem.transform.localPosition;	Quaternion rot = pElem.transform.localRotation;	Vector3 scale = pElem.transform.localScale;
		pElem.transform.parent = pParent.transform;
		pElem.transform.localPosition = pos;			pElem.transform.localRotation = rot;			pElem.transform.localScale = scale;
		pElem.name = pName;
		
		Elem pData = new Elem();
		pData.m_pContainer	= pElem;
		pData.m_pSubject	= Find.FindChildComponentLabel(pElem, "Subject");
		pData.m_pDesc		= Find.FindChildComponentLabel(pElem, "Desc");
		pData.m_pDate		= Find.FindChildComponentLabel(pElem, "Date");
		pData.m_pBackground	= Find.FindChildComponentSprite(pElem, "Background");
		
		// Template background size saved before any row changes it, for restoring on notice rows.
		pData.m_iBgW = pData.m_pBackground.width;
		pData.m_iBgH = pData.m_pBackground.height;
		
		pData.m_pAcceptBtn = Find.FindChildObject(pElem, "AcceptBtn");
		pData.m_pRefuseBtn = Find.FindChildObject(pElem, "RefuseBtn");
		
		return pData;
	}

	public override void OnClick(GameObject over)
	{
		if(over == m_pSendBtn)
		{
			User pUser = m_pFW.GetMy();
			
			if(false == pUser.IsExistSchool())
				return;

			Text pText = m_pFW.GetText();
			string pMsg = m_pChatInput.value;
			
			// The raw input must be 1 to 48 characters long; it is not trimmed first.
			if(pMsg.Length <= 0 || pMsg.Length > 48)
			{
				m_pFW.PopMsgBox(pText.m_Text.INVALID_TEXT, 
				                MsgBoxUI.eBtnType.OK, 
				                delegate() { MsgBoxUI.ins.SetVisible(false); }, null);
				return;
			}
			
			WebNetExtend pWN = m_pFW.GetWebNet();
			req_send_school_chat_u_s proto = req_send_school_chat_u_s.GetInstance();
			proto.m_pAccount = Preference.GetAccountId();
			proto.m_pPassword = Preference.GetAccountPw();
			proto.m_pMsg = pMsg;
			
			pWN.Send_req_send_school_chat_u_s(proto);
			
			// The input is cleared as soon as the request is sent, before any reply.
			m_pChatInput.value = string.Empty;
			UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
		}
		else if(over == m_pRefreshBtn)
		{
			WebNetExtend pWN = m_pFW.GetWebNet();
			req_school_chat_list_u_s proto = req_school_chat_list_u_s.GetInstance();
			proto.m_pAccount = Preference.GetAccountId();
			proto.m_pPassword = Preference.GetAccountPw();
			// Asks for the first page again, with the same cooldown rule as UpdateContents.
			proto.m_iOffset = 0;
			
			pWN.Send_req_school_chat_list_u_s(proto);
			
			UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
			
			if(false == m_pRefreshTime.gameObject.activeSelf)
			{
				m_pRefreshTime.gameObject.SetActive(true);
				m_fLeftRefreshTime = REFRESH_SEC;
				m_pRefreshBtn.GetComponent<UIButton>().isEnabled = false;
			}
		}
		else
		{
			for(int i = 0; i < m_tTab.Count; ++i)
			{
				// Clicking a tab selects it and reloads the list for that tab through
				// UpdateContents.
				if(over == m_tTab[i])
				{
					SetSelectedTab(i);
					UpdateContents();
					return;
				}
			}
			
			for(int i = 0; i < m_tElem.Count; ++i)
			{
				Elem pElem = m_tElem[i];
				// The row's stored row index finds the chat, and the response goes to that chat's
				// sender m_lFrom.
				if(over == pElem.m_pAcceptBtn)
				{
					SchoolChatList pCL = m_pFW.GetSave(define.eSave.SCHOOL_CHAT_LIST) as SchoolChatList;
					SchoolChat pChat = pCL.GetFromRowIndex(pElem.m_lRowIndex);
					
					WebNetExtend pWN = m_pFW.GetWebNet();
					req_school_join_respone_u_s proto = req_school_join_respone_u_s.GetInstance();
					proto.m_pAccount = Preference.GetAccountId();
					proto.m_pPassword = Preference.GetAccountPw();
					proto.m_lTo = pChat.m_lFrom;
					proto.m_bIsRespone = (byte)1; // accept
					
					pWN.Send_req_school_join_respone_u_s(proto);
					
					UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
					return;
				}
				else if(over == pElem.m_pRefuseBtn)
				{
					SchoolChatList pCL = m_pFW.GetSave(define.eSave.SCHOOL_CHAT_LIST) as SchoolChatList;
					SchoolChat pChat = pCL.GetFromRowIndex(pElem.m_lRowIndex);
					
					WebNetExtend pWN = m_pFW.GetWebNet();
					req_school_join_respone_u_s proto = req_school_join_respone_u_s.GetInstance();
					proto.m_pAccount = Preference.GetAccountId();
					proto.m_pPassword = Preference.GetAccountPw();
					proto.m_lTo = pChat.m_lFrom;
					proto.m_bIsRespone = (byte)0; // refuse
					
					pWN.Send_req_school_join_respone_u_s(proto);
					
					UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
					return;
				}
			}
		}
	}
	
	protected override void OnVisible(bool Is)
	{
		if(Is)
		{}
		else
		{
			// Hiding the window discards any unsent message.
			m_pChatInput.value = string.Empty;
		}
	}

	public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
	{
		// Only messages in group 0x01 are handled; anything else is ignored.
		if(bGroup != 0x01)
			return;
		
		switch(bMsg)
		{
		case 0x5b:
			{
				UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
				
				res_school_chat_list_s_u proto = pRes as res_school_chat_list_s_u;
				
				if(proto.m_eRes == define.eResult.SUCCESS)
				{
					// Refresh runs only on success, while m_IsRequesting is cleared either way so
					// paging can try again.
					Refresh();
					
					// Only a first-page reply resets the scroll view; later pages keep the current
					// scroll position.
					if(proto.m_iOffset == 0)
						RefreshOriginalScrollViewPos();
				}

				m_IsRequesting = false;
			}
			break;
			
		case 0x5d:
			{
				UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
				
				res_send_school_chat_s_u proto = pRes as res_send_school_chat_s_u;
				
				// A successful send rebuilds the rows from the saved list, and offset 0 resets the
				// scroll view.
				if(proto.m_eRes == define.eResult.SUCCESS)
				{
					Refresh();

					if(proto.m_iOffset == 0)
					{
						RefreshOriginalScrollViewPos();
						RefreshOriginalScrollViewPos();
					}
				}
			}
			break;
			
		case 0x4f:
			{
				UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
				// This reply refreshes the rows without checking a result code.
				Refresh();
			}
			break;
		}
	}
}
