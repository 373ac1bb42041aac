/*
 * Shows a list of other users, each with level, a masked account string and time since last join,
 * and lets the player send friend requests to them. UpdateContents requests the user list, and
 * OnRecv routes each server reply to RefreshUserList or RefreshUserFindList. Both fill a pool of
 * rows cloned from a hidden template. The find button checks the typed nickname, sends a nickname
 * search and enters find mode; in that mode OnUpdate asks for the next page whenever the scroll
 * bar reaches its end. m_IsRequesting limits that paging to one outstanding request.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriendFindUI : UI
{
	UIScrollBar m_pScrollBar;
	UIInput m_pNameInput;
	GameObject m_pFindBtn;
	GameObject m_pFindResult;
	UITable m_pTable;
	GameObject m_pElemSrc;
	GameObject m_pScrollView;

	/// <summary>
	/// Set after a nickname search is sent. It chooses which list a successful friend request
	/// redraws and turns on scroll paging in OnUpdate. ResetContents and an empty submit clear it.
	/// </summary>
	bool m_IsFindMode = false;

	/// <summary>
	/// Set when a paging request is sent and cleared only by a successful search reply; while it is
	/// true, OnUpdate sends nothing.
	/// </summary>
	bool m_IsRequesting = false;

	/// <summary>
	/// One pooled row, holding the widgets CreateElem found and the serial of the user it currently
	/// shows.
	/// </summary>
	class Elem
	{
		public GameObject m_pContainer;
		public UILabel m_pName;
		public UILabel m_pLv;
		public UILabel m_pRandomAccount;
		public GameObject m_pFriendBtn;
		public GameObject m_pRequesting;
		public GameObject m_pAlreadFriend;
		public GameObject m_pRequestCancel;
		public UILabel m_pLastJoinTime;

		/// <summary>
		/// Stays -1 until the row is filled. OnClick compares it with the owner's serial and sends
		/// it as the friend-request target.
		/// </summary>
		public long m_lUserSerial = -1;
	}
	/// <summary>
	/// The pool only grows. Rows past the current count are deactivated rather than destroyed, so
	/// each refresh reuses the same row objects.
	/// </summary>
	List<Elem> m_tElem = new List<Elem>();

	/// <summary>
	/// Both values are captured in Init so that RefreshOriginalScrollViewPos can restore the
	/// unscrolled view.
	/// </summary>
	Vector3 m_OriginalScrollViewLPos = Vector3.zero;
	Vector2 m_fScrollViewPanelOffset = Vector2.zero;

	public override void Init()
	{
		base.Init();
		m_pScrollBar = Find.FindChildComponentScrollBar(gameObject, "Scroll Bar");
		m_pNameInput = Find.FindChildComponentInput(gameObject, "NameInput");
		m_pFindBtn = Find.FindChildObject(gameObject, "FindBtn");
		m_pFindResult = Find.FindChildObject(gameObject, "FindResult");

		m_pScrollView = Find.FindChildObject(gameObject, "ScrollView");

		// These are read in Init, before any scrolling, so they record the starting state.
		m_OriginalScrollViewLPos = m_pScrollView.transform.localPosition;
		m_fScrollViewPanelOffset = m_pScrollView.GetComponent<UIPanel>().clipOffset;

		m_pTable = Find.FindChildComponentTable(gameObject, "Table");
		m_pElemSrc = Find.FindChildObject(m_pTable.gameObject, "Elem");
		// The template stays inactive so it never shows as a row; CreateElem only clones it.
		m_pElemSrc.SetActive(false);
	}

	public override void ResetContents()
	{
		m_IsRequesting = false;
		m_IsFindMode = false;

		m_pFindResult.SetActive (true);
		// With no remembered search text, the already-requested handler in OnRecv falls back to
		// the plain user list.
		m_pTmpStr = string.Empty;

		RefreshOriginalScrollViewPos ();
	}
	protected override void OnUpdate(float dt)
	{
		if(m_IsFindMode)
		{
			// The scroll bar is kept nearly invisible but active, so its value still tracks the
			// scroll position.
			m_pScrollBar.alpha = 0.001f;

			// A value of 1 means the view is scrolled to the end. The refresh methods pull the
			// value back to 0.99 after filling, so another page is only asked for after the user
			// scrolls again.
			if(m_pScrollBar.value >= 1.0f)
			{
				UserList pList = (m_pFW.GetSave(define.eSave.USER_LIST) as UserList);
				if(pList.IsExistNextNickNameListFromServer() == true)
				{
					// Returning here stops a second page request while one is outstanding.
					if(m_IsRequesting == true)
						return;

					Debug.Log("m_IsRequesting" + m_IsRequesting);
					m_IsRequesting = true;

					WebNetExtend pWeb = m_pFW.GetWebNet();
					req_user_find_from_nickname_u_s pReq = req_user_find_from_nickname_u_s.GetInstance();
					pReq.m_pAccount = Preference.GetAccountId();
					pReq.m_pPassword = Preference.GetAccountPw();
					// The offset comes from the saved user list, so each reply moves the start of
					// the next page.
					pReq.m_iOffset = pList.GetNextNickNameFindOffset();
					pWeb.Send_req_user_find_from_nickname_u_s(pReq);

					// OnRecv hides this wait overlay again when the reply arrives.
					UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
				}
			}
		}
	}

	public void RefreshOriginalScrollViewPos()
	{
		SpringPanel pPanel = m_pScrollView.GetComponent<SpringPanel>();
		// A running SpringPanel would keep moving the view after the reset, so it is disabled
		// first.
		if(null != pPanel && pPanel.enabled == true)
		{
			pPanel.enabled = false;
		}

		m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
		m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;

		// Setting the value to 0 also stops OnUpdate from treating the view as scrolled to the
		// end.
		m_pScrollBar.value = 0.0f;
	}

	public override void UpdateContents()
	{
		base.UpdateContents();

		WebNetExtend pWeb = m_pFW.GetWebNet();
		req_user_list_u_s pReq = req_user_list_u_s.GetInstance();
		pReq.m_pAccount= Preference.GetAccountId();
		pReq.m_pPassword = Preference.GetAccountPw();
		// Offset 0 asks for the first page; the user-list reply handler resets the scroll view
		// when the reply echoes offset 0.
		pReq.m_iOffset = 0;
		pWeb.Send_req_user_list_u_s(pReq);

		UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

		// Old rows stay hidden until the reply refills them.
		for(int i = 0; i < m_tElem.Count; i++)
		{
			m_tElem[i].m_pContainer.SetActive(false);
		}

		m_pFindResult.SetActive (true);
	}

	/// <summary>
	/// Fills rows from the saved user list. iCount counts only the kept entries, so rows stay
	/// contiguous when entries are skipped.
	/// </summary>
	void RefreshUserList()
	{
		User pOwner = m_pFW.GetMy();
		Text pText = m_pFW.GetText();
		UserList pList = (m_pFW.GetSave(define.eSave.USER_LIST) as UserList);

		int iCount = 0;
		for(int i = 0; i < pList.GetCount(); i++)
		{
			UserList.Elem pSrc = pList.Get(i);

			// An entry is skipped when its nickname contains neither the MAM text nor the DADDY
			// text, or when it is the owner's own entry.
			if(pSrc.m_pNickName.Contains(pText.m_Text.MAM) == false &&
				pSrc.m_pNickName.Contains(pText.m_Text.DADDY) == false)
				continue;

			if(pOwner.GetUserSerial() == pSrc.m_lUserSerial)
				continue;

			// When more entries pass the filters than there are rows, one new row is cloned.
			// Because iCount rises by one per kept entry, the pool grows by one at a time.
			if(iCount >= m_tElem.Count)
			{   
				// NOTE : 최초 1개 공통 요소 활용해서 동적 생성하기
				m_tElem.Add(CreateElem(m_pTable.gameObject, "e_" + iCount));  
			}

			Elem pElem = m_tElem[iCount++];
			if(!pElem.m_pContainer.activeSelf)
				pElem.m_pContainer.SetActive(true);

			string pRandomAccount = string.Empty;
			// Shows the first six characters plus "**", so "abcdefgh" becomes "(abcdef**)". This
			// check needs at least seven characters, so a six-character string shows "(Unknown)".
			if(pSrc.m_pRandomAccount.Length >= 7)
				pRandomAccount = "(" + pSrc.m_pRandomAccount.Substring(0, 6) + "**)";
			else
				pRandomAccount = "(Unknown)";

			pElem.m_pName.text = pSrc.m_pNickName;
			pElem.m_pRandomAccount.text = pRandomAccount;
			pElem.m_pLv.text = pSrc.m_iLv.ToString();
			pElem.m_lUserSerial = pSrc.m_lUserSerial;
			// Builds day, hour, minute and second text from the seconds elapsed since the last
			// join, then appends the "before" text.
			pElem.m_pLastJoinTime.text = Func.GetDayHourMinSecFromSec_Max3(pSrc.m_lAccumSecAfterLastJoin,
				pText.m_Text.DAY, pText.m_Text.HOUR, pText.m_Text.MINUTE, pText.m_Text.SECOND) + " " + pText.m_Text.BEFORE;

			// Only the friend button, the requesting mark and the already-friend mark are
			// switched. Any other relationship value leaves whatever state the reused row had.
			switch(pSrc.m_eRs)
			{
			case define.eRelationShip.RS_OTHERS:
				{
					pElem.m_pFriendBtn.SetActive(true);
					pElem.m_pRequesting.SetActive(false);
					pElem.m_pAlreadFriend.SetActive(false);
				}break;

			case define.eRelationShip.RS_FRIEND_REQING:
				{
					pElem.m_pFriendBtn.SetActive(false);
					pElem.m_pAlreadFriend.SetActive(false);
					pElem.m_pRequesting.SetActive(true);
				}break;

			case define.eRelationShip.RS_FRIEND:
				{
					pElem.m_pFriendBtn.SetActive(false);
					pElem.m_pAlreadFriend.SetActive(true);
					pElem.m_pRequesting.SetActive(false);
				}break;
			}
		}


		// Rows beyond this refresh's count are hidden. For example, 5 pooled rows and 3 matches
		// leave rows 3 and 4 inactive.
		if(iCount < m_tElem.Count)
		{
			for(int i = iCount; i < m_tElem.Count; i++)
			{
				Elem pElem = m_tElem[i];
				if(pElem.m_pContainer.activeSelf)
					pElem.m_pContainer.SetActive(false);
			}
		}

		// The table is laid out again because the set of active rows changed.
		m_pTable.repositionNow = true;
		// The no-result object shows only when no entry matched.
		if (iCount >0)
			m_pFindResult.SetActive (false);
		else
			m_pFindResult.SetActive (true);


		// Moving the value off 1 keeps OnUpdate from requesting another page right after the list
		// grows.
		if(m_pScrollBar.value >= 1.0f)
			m_pScrollBar.value = 0.99f;
	}

	/// <summary>
	/// Works like RefreshUserList but reads the nickname-search results. The owner's own entry is
	/// kept here, with all its relationship buttons hidden.
	/// </summary>
	void RefreshUserFindList()
	{
		User pOwner = m_pFW.GetMy();
		Text pText = m_pFW.GetText();
		UserList pList = (m_pFW.GetSave(define.eSave.USER_LIST) as UserList);

		int iCount = 0;
		for(int i = 0; i < pList.GetNickNameFindCount(); i++)
		{
			UserList.Elem pSrc = pList.GetNickNameFind(i);

			if(pSrc.m_pNickName.Contains(pText.m_Text.MAM) == false &&
				pSrc.m_pNickName.Contains(pText.m_Text.DADDY) == false)
				continue;

			if(iCount >= m_tElem.Count)
			{   
				// NOTE : 최초 1개 공통 요소 활용해서 동적 생성하기
				m_tElem.Add(CreateElem(m_pTable.gameObject, "e_" + iCount));  
			}

			Elem pElem = m_tElem[iCount++];
			if(!pElem.m_pContainer.activeSelf)
				pElem.m_pContainer.SetActive(true);

			string pRandomAccount = string.Empty;
			if(pSrc.m_pRandomAccount.Length >= 7)
				pRandomAccount = "(" + pSrc.m_pRandomAccount.Substring(0, 6) + "**)";
			else
				pRandomAccount = "(Unknown)";

			pElem.m_pName.text = pSrc.m_pNickName;
			pElem.m_pRandomAccount.text = pRandomAccount;
			pElem.m_pLv.text = pSrc.m_iLv.ToString();
			pElem.m_lUserSerial = pSrc.m_lUserSerial;
			pElem.m_pLastJoinTime.text = Func.GetDayHourMinSecFromSec_Max3(pSrc.m_lAccumSecAfterLastJoin,
				pText.m_Text.DAY, pText.m_Text.HOUR, pText.m_Text.MINUTE, pText.m_Text.SECOND) + " " + pText.m_Text.BEFORE;

			Debug.Log(" Debug.Log(pSrc.m_eRs)" + pSrc.m_eRs + " " + pSrc.m_pNickName);
			switch(pSrc.m_eRs)
			{
			case define.eRelationShip.RS_OTHERS:
				{
					pElem.m_pFriendBtn.SetActive(true);
					pElem.m_pRequesting.SetActive(false);
					pElem.m_pAlreadFriend.SetActive(false);
				}break;

			case define.eRelationShip.RS_FRIEND_REQING:
				{
					pElem.m_pFriendBtn.SetActive(false);
					pElem.m_pAlreadFriend.SetActive(false);
					pElem.m_pRequesting.SetActive(true);
				}break;

			case define.eRelationShip.RS_FRIEND:
				{
					pElem.m_pFriendBtn.SetActive(false);
					pElem.m_pAlreadFriend.SetActive(true);
					pElem.m_pRequesting.SetActive(false);
				}break;
			}

			// This runs after the switch, so it overrides whatever the relationship set and leaves
			// the owner's row with no action.
			if(pOwner.GetUserSerial() == pSrc.m_lUserSerial)
			{
				pElem.m_pFriendBtn.SetActive(false);
				pElem.m_pAlreadFriend.SetActive(false);
				pElem.m_pRequesting.SetActive(false);
			}
		}
			

		if(iCount < m_tElem.Count)
		{
			for(int i = iCount; i < m_tElem.Count; i++)
			{
				Elem pElem = m_tElem[i];
				if(pElem.m_pContainer.activeSelf)
					pElem.m_pContainer.SetActive(false);
			}
		}

		if (iCount >0)
			m_pFindResult.SetActive (false);
		else
			m_pFindResult.SetActive (true);

		m_pTable.repositionNow = true;
		if(m_pScrollBar.value >= 1.0f)
			m_pScrollBar.value = 0.99f;
	}
	/// <summary>
	/// Clones the hidden template as a new row under pParent and looks up its child widgets by
	/// name.
	/// </summary>
	Elem CreateElem(GameObject pParent, string pName)
	{
		// The template is active only during cloning, so the copy starts active while the template
		// goes back to hidden.
		m_pElemSrc.SetActive(true);

		GameObject pElem = GameObject.Instantiate(m_pElemSrc) as GameObject;
		m_pElemSrc.SetActive(false);

		// Local position, rotation and scale are saved before reparenting and restored after it,
		// so the clone keeps the template's local layout under its new parent.
		Vector3 vLP  = pElem.transform.localPosition;
		Quaternion vQ = pElem.transform.localRotation;
		Vector3 vLS = pElem.transform.localScale;
		pElem.transform.parent = pParent.transform;
		pElem.transform.localPosition = vLP;
		pElem.transform.localRotation = vQ;
		pElem.transform.localScale = vLS;
		pElem.name = pName;

		Elem pRes = new Elem();
		pRes.m_pContainer = pElem;
		pRes.m_pLv = Find.FindChildComponentLabel(pElem, "Lv");
		pRes.m_pName = Find.FindChildComponentLabel(pElem, "Name");
		pRes.m_pRandomAccount = Find.FindChildComponentLabel(pElem, "Account");
		pRes.m_pFriendBtn = Find.FindChildObject(pElem, "FriendBtn");
		pRes.m_pRequesting = Find.FindChildObject(pElem, "Requesting");
		pRes.m_pAlreadFriend = Find.FindChildObject(pElem, "AlreadFriend");
		pRes.m_pLastJoinTime = Find.FindChildComponentLabel(pElem, "LastTime");

		return pRes;
	}

	public override void OnClick(GameObject over)
	{
		if(over == m_pFindBtn)
		{
			Text pText = m_pFW.GetText();
			// Leading and trailing spaces are dropped before the length check.
			string pVal = m_pNameInput.value.Trim();
			// NOTE : 닉네임 검증
			{
				// The length must lie between define.MIN_NICKNAME_LEN and define.MAX_NICKNAME_LEN
				// inclusive.
				if(pVal.Length < define.MIN_NICKNAME_LEN || pVal.Length > define.MAX_NICKNAME_LEN)
				{
					// NOTE : 사용할 수 없는 닉네임입니다.
					m_pFW.PopMsgBox(pText.m_Text.INVALID_NAME, MsgBoxUI.eBtnType.OK,
						delegate{
							MsgBoxUI.ins.SetVisible(false);
						}, null
					);
					return;
				}

				// A search for exactly the DADDY text or the MAM text is also rejected.
				if(pVal.CompareTo(pText.m_Text.DADDY) == 0 ||
					pVal.CompareTo(pText.m_Text.MAM) == 0)
				{
					// NOTE : 사용할 수 없는 닉네임입니다.
					m_pFW.PopMsgBox(pText.m_Text.INVALID_NAME, MsgBoxUI.eBtnType.OK,
						delegate{
							MsgBoxUI.ins.SetVisible(false);
						}, null
					);
					return;
				}
			}

			WebNetExtend pWeb = m_pFW.GetWebNet();
			req_user_find_from_nickname_u_s pReq = req_user_find_from_nickname_u_s.GetInstance();
			pReq.m_pAccount = Preference.GetAccountId();
			pReq.m_pPassword = Preference.GetAccountPw();
			pReq.m_pNickName = pVal;
			pReq.m_iOffset = 0;
			pWeb.Send_req_user_find_from_nickname_u_s(pReq);

			// The input is cleared, and the search text is kept in m_pTmpStr so an
			// already-requested reply can repeat the same search.
			m_pNameInput.value = string.Empty;
			m_pTmpStr = pVal;

			UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

			m_IsFindMode = true;
		}
		else
		{
			User pOwner = m_pFW.GetMy();
			// Any other click is matched against each row's friend button. A click on the owner's
			// own row sends nothing.
			for(int i = 0; i < m_tElem.Count; i++)
			{
				Elem pElem = m_tElem[i];
				if(over == pElem.m_pFriendBtn)
				{
					if(pElem.m_lUserSerial == pOwner.GetUserSerial())
					{
						return;
					}


					WebNetExtend pWeb = m_pFW.GetWebNet();
					req_friend_request_u_s pReq = req_friend_request_u_s.GetInstance();
					pReq.m_pAccount = Preference.GetAccountId();
					pReq.m_pPassword = Preference.GetAccountPw();

					pReq.m_lTo = pElem.m_lUserSerial;
					pWeb.Send_req_friend_request_u_s(pReq);

					UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

					return;
				}
			}
		}

	}

	/// <summary>
	/// Submitting an empty name leaves find mode and redraws the cached user list without a new
	/// request.
	/// </summary>
	public override void OnSubmit(GameObject over, string text)
	{
		if(over == m_pNameInput.gameObject && text.Length <= 0)
		{
			RefreshUserList();
			m_IsFindMode = false;

			// Hides the no-result object even when RefreshUserList has just shown it for an empty
			// list.
			m_pFindResult.gameObject.SetActive (false);
		}
	}

	string m_pTmpStr = string.Empty;
	protected override void OnVisible(bool Is)
	{
		if(Is == true)
		{

		}
		else
		{
			// Hiding the UI clears any typed name.
			m_pNameInput.value = string.Empty;
		}
	}

	public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
	{
		// Replies from other groups are ignored.
		if(bGroup != (byte)define.eGroup.GAME)
		{
			
			return;
		}

		switch(bMsg)
		{
		case prot.ru.game.PROT_RES_USER_LIST:
			{
				// The scroll view is reset before the rows are rebuilt, and again after it for a
				// first-page reply.
				RefreshOriginalScrollViewPos();
				UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
				res_user_list_s_u pRes2 = pRes as res_user_list_s_u;
				if(pRes2.m_eRes == define.eResult.SUCCESS)
				{
					RefreshUserList();
					if(pRes2.m_iOffset == 0)
					{
						RefreshOriginalScrollViewPos();
					}
				}
			}break;

		case prot.ru.game.PROT_RES_USER_FIND:
			{
				UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
				res_user_find_from_nickname_s_u pRes2 = pRes as res_user_find_from_nickname_s_u;
				if(pRes2.m_eRes == define.eResult.SUCCESS)
				{
					RefreshUserFindList();
					if(pRes2.m_iOffset == 0)
					{
						RefreshOriginalScrollViewPos();
					}
					// Only a successful search reply lets OnUpdate request another page.
					m_IsRequesting = false;
				}
				else if(pRes2.m_eRes == define.eResult.FAIL_WRONG_WORD)
				{
					Text pText = m_pFW.GetText();
					m_pFW.PopAlertMsgBox(pText.m_Text.WRONG_WORD, AlertMsgBoxUI.eBtnType.OK,
						delegate{
							m_pTmpStr = string.Empty;
							UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false);
							// Closing this alert leaves m_IsRequesting true and clears the saved
							// search text, so no more pages are requested for this search.
							m_IsRequesting = true;
							}, null);
				}

				Debug.Log(m_IsRequesting + " m_IsRequesting ");
			}break;

		case prot.ru.game.PROT_RES_FRIEND_REQ:
			{
				UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
				res_friend_request_s_u pRes2 = pRes as res_friend_request_s_u;
				Debug.Log("res_friend_request_s_u");
				if(pRes2.m_eRes == define.eResult.SUCCESS)
				{
					// Redraws the list the click came from, using cached data.
					if(m_IsFindMode == true)
					{
						RefreshUserFindList();
					}
					else
					{
						RefreshUserList();
					}
				}
				else if(pRes2.m_eRes == define.eResult.FAIL_MAX_FRIEND_REQ)
				{
					Text pText = m_pFW.GetText();
					// The move button sets FriendMailListUI's waiting flags and then simulates a
					// click on FriendUI's tab at index 2.
					MsgBoxUI.ins.SetBtnTitleText(pText.m_Text.BUTTON_TEXT_MOVE);
					m_pFW.PopMsgBox(pText.m_Text.MAX_FRIEND_REQ, MsgBoxUI.eBtnType.OK_AND_CANCEL_BTN_TEXT,
						delegate{
							FriendMailListUI.ins.m_IsWait = true;
							FriendMailListUI.ins.m_IsReqMaxMove = true;
							FriendUI.ins.OnClick(FriendUI.ins.GetTabGameObject(2));
							MsgBoxUI.ins.SetVisible(false);
						}, 
						delegate{
							MsgBoxUI.ins.SetVisible(false);
						}
					);
				}
				else if(pRes2.m_eRes == define.eResult.FAIL_ALREADY_FRIEND_REQUEST)
				{
					Text pText = m_pFW.GetText();
					User pUser = m_pFW.GetMy();
					// The owner's total friend count is raised by one before the message is shown.
					pUser.SetTotalFriendCount(pUser.GetTotalFriendCount() + 1);
					m_pFW.PopMsgBox(pText.m_Text.ALREADY_FRIEND_REQUEST, MsgBoxUI.eBtnType.OK,
						delegate{
							WebNetExtend pWeb = m_pFW.GetWebNet();
							// After OK, the remembered nickname search is sent again if there is
							// one; otherwise the first page of the user list is requested.
							if(m_pTmpStr != string.Empty)
							{
								req_user_find_from_nickname_u_s pReq = req_user_find_from_nickname_u_s.GetInstance();
								pReq.m_pAccount = Preference.GetAccountId();
								pReq.m_pPassword = Preference.GetAccountPw();
								pReq.m_pNickName = m_pTmpStr;
								pReq.m_iOffset = 0;
								pWeb.Send_req_user_find_from_nickname_u_s(pReq);
								UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
							}
							else
							{
								req_user_list_u_s pReq = req_user_list_u_s.GetInstance();
								pReq.m_pAccount = Preference.GetAccountId();
								pReq.m_pPassword = Preference.GetAccountPw();
								pReq.m_iOffset = 0;
								pWeb.Send_req_user_list_u_s(pReq);
								UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
							}

							MsgBoxUI.ins.SetVisible(false);
						}, null
					);
				}
			}break;
		}
	}
}
