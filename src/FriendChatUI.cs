/*
 * Drives a friend-chat panel. It requests the chat list from the server, draws each entry of the
 * saved FriendChatList into pooled rows cloned from a hidden template, and sends new messages to a
 * chosen friend. List requests come from UpdateContents, the refresh button, and OnUpdate when the
 * scroll bar reaches its end and the saved list reports another page. Replies arrive in OnRecv,
 * which redraws through Refresh and, for an offset-zero reply, snaps the view back to the resting
 * position captured in Init. Init must run first, since every other method uses the references it
 * looks up.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendChatUI : UI
{
	private UIScrollBar m_pScrollBar;
	private UIInput m_pChatInput;
	private GameObject m_pToBtn;
	private GameObject m_pSendBtn;
	private UITable m_pTable;
	private GameObject m_pElemSrc;
	/// <summary>
	/// Pool of row views reused across redraws; it only grows, and surplus rows are hidden rather
	/// than destroyed.
	/// </summary>
	private List<Elem> m_tElem = new List<Elem>();
	private GameObject m_pScrollView;
	private GameObject m_pRefreshBtn;
	private UILabel m_pRefreshTime;

	/// <summary>
	/// Seconds left on the refresh cooldown; zero or less means no countdown is running.
	/// </summary>
	private float m_fLeftRefreshTime;

	/// <summary>
	/// Cached references into one cloned row, so Refresh can fill it without searching children
	/// again.
	/// </summary>
	private class Elem
	{
		public GameObject m_pContainer;
		public UILabel m_pSubject;
		public UILabel m_pDesc;
		public UILabel m_pDate;
		public UISprite m_pBackground;
		public GameObject m_pFromIcon;
		public GameObject m_pToIcon;
		/// <summary>
		/// Stays -1 until Refresh copies the shown chat's row index into it.
		/// </summary>
		public long m_lRowIndex = -1;
	}
	
	/// <summary>
	/// Recipient serial; -1 means no friend is chosen, which blocks sending and shows the
	/// SELECT_FRIEND title.
	/// </summary>
	private long m_lToUserSerial = -1;
	/// <summary>
	/// Set only by the paging request in OnUpdate and cleared by ResetContents or a chat-list
	/// reply, so the end-of-scroll check sends one page request at a time.
	/// </summary>
	private bool m_IsRequesting = false;
	/// <summary>
	/// Position and clip offset are restored together to return the list to its top.
	/// </summary>
	private Vector3 m_OriginalScrollViewLPos = Vector3.zero;
	private Vector2 m_fScrollViewPanelOffset = Vector2.zero;
	
	public override void Init()
	{
		base.Init();

		m_pScrollBar = Find.FindChildComponentScrollBar(this.gameObject, "Scroll Bar");
		m_pChatInput = Find.FindChildComponentInput(this.gameObject, "ChatInput");
		m_pToBtn = Find.FindChildObject(this.gameObject, "ToBtn");
		m_pSendBtn = Find.FindChildObject(this.gameObject, "SendBtn");
		m_pScrollView = Find.FindChildObject(this.gameObject, "ScrollView");
		// Captured here, before any scrolling, as the resting state.
		m_OriginalScrollViewLPos = m_pScrollView.transform.localPosition;
		m_fScrollViewPanelOffset = m_pScrollView.GetComponent<UIPanel>().clipOffset;

		m_pTable = Find.FindChildComponentTable(this.gameObject, "Table");
		m_pElemSrc = Find.FindChildObject(m_pTable.gameObject, "Elem");
		// The template stays inactive; CreateElem briefly activates it only to clone it.
		m_pElemSrc.SetActive(false);

		m_pRefreshBtn = Find.FindChildObject(this.gameObject, "RefreshBtn");
		m_pRefreshTime = Find.FindChildComponentLabel(m_pRefreshBtn, "LeftTime");
		// The countdown label is hidden until a refresh starts the cooldown.
		m_pRefreshTime.gameObject.SetActive(false);
	}

	public override void ResetContents()
	{
		m_IsRequesting = false;

		RefreshOriginalScrollViewPos();
	}

	private float m_fAccumSec;
	private readonly float REFRESH_SEC = 10.0f;

	protected override void OnUpdate(float dt)
	{
		m_fAccumSec += dt;

		if (IsVisible())
		{
			// Keeps the bar nearly invisible while its value is still read below.
			m_pScrollBar.alpha = 0.001f;
			// A value of 1 means the user scrolled to the end; Refresh lowers it to 0.99
			// afterwards so this does not fire again without more scrolling.
			if (m_pScrollBar.value >= 1)
			{
				FriendChatList list = m_pFW.GetSave(define.eSave.FRIEND_CHAT_LIST) as FriendChatList;
				if (list.IsExistNextChatListFromServer() == true)
				{
					if (m_IsRequesting == false)
					{
						m_IsRequesting = true;

						WebNetExtend net = m_pFW.GetWebNet();
						req_friend_chat_list_u_s packet = req_friend_chat_list_u_s.GetInstance();
						packet.m_pAccount = Preference.GetAccountId();
						packet.m_pPassword = Preference.GetAccountPw();
						// The offset comes from the saved list, so the server returns the
						// following page.
						packet.m_iOffset = list.GetNextOffset();
						net.Send_req_friend_chat_list_u_s(packet);
						// NetWaitUI is hidden again when OnRecv gets the reply.
						UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
					}
				}
			}
		}

		if (m_fLeftRefreshTime > 0)
		{
			m_fLeftRefreshTime -= dt;
			// The label shows truncated whole seconds, e.g. 9.7 left displays "9s".
			m_pRefreshTime.text = ((int)m_fLeftRefreshTime).ToString() + "s";
			if (m_fLeftRefreshTime <= 0)
			{
				m_pRefreshBtn.GetComponent<UIButton>().isEnabled = true;
				// Clamped to zero so the next cooldown starts cleanly.
				m_fLeftRefreshTime = 0;
				m_pRefreshTime.gameObject.SetActive(false);
			}
		}
	}

	public void RefreshOriginalScrollViewPos()
	{
		// The spring is disabled first so a running spring animation does not pull the panel away
		// from the restored position.
		SpringPanel b = m_pScrollView.GetComponent<SpringPanel>();
		if (b != null && b.enabled)
			b.enabled = false;
		
		m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
		m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;
		// Zero puts the scroll bar at the top of the list.
		m_pScrollBar.value = 0;
	}

	public override void UpdateContents()
	{
		base.UpdateContents();

		// Restores the view to its top before requesting the first page.
		m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
		m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;

		User user = m_pFW.GetMy();

		Text text = m_pFW.GetText();
		if (m_lToUserSerial == -1)
		{
			UILabel lb = Find.FindChildComponentLabel(m_pToBtn, "Title");
			lb.text = text.m_Text.SELECT_FRIEND;
		}
		else
		{
			Friend _friend = user.GetFriendFromUserSerial(m_lToUserSerial);
			// The selected friend may no longer be in the friend list, so the selection is
			// cleared.
			if (_friend == null)
			{
				m_lToUserSerial = -1;
				UILabel lb = Find.FindChildComponentLabel(m_pToBtn, "Title");
				lb.text = text.m_Text.SELECT_FRIEND;
			}
			else
			{
				UILabel lb = Find.FindChildComponentLabel(m_pToBtn, "Title");
				lb.text = _friend.m_pNickName;
			}
		}

		WebNetExtend net = m_pFW.GetWebNet();
		req_friend_chat_list_u_s packet = req_friend_chat_list_u_s.GetInstance();
		packet.m_pAccount = Preference.GetAccountId();
		packet.m_pPassword = Preference.GetAccountPw();
		// Offset 0 asks for the first page; OnRecv then resets the scroll position.
		packet.m_iOffset = 0;
		net.Send_req_friend_chat_list_u_s(packet);
		UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

		// A running countdown is not restarted.
		if (m_pRefreshTime.gameObject.activeSelf == false)
		{
			m_pRefreshTime.gameObject.SetActive(true);
			m_fLeftRefreshTime = REFRESH_SEC;
			m_pRefreshBtn.GetComponent<UIButton>().isEnabled = false;
		}
	}

	private void Refresh()
	{
		User user = m_pFW.GetMy();
		FriendChatList list = m_pFW.GetSave(define.eSave.FRIEND_CHAT_LIST) as FriendChatList;
		int iCellCount = 0;
		
		for (int i = 0; i < list.GetCount(); i++)
		{
			FriendChat chat = list.Get(i);

			// Example: with 5 pooled rows and 7 chats, rows e_5 and e_6 are created; with 3 chats,
			// rows 3 and 4 are hidden below.
			if (iCellCount >= m_tElem.Count)
				m_tElem.Add(CreateElem(m_pTable.gameObject, "e_" + iCellCount));

			Elem e = m_tElem[iCellCount++];
		
			e.m_pContainer.SetActive(true);
			if (e.m_pContainer.activeSelf == false)
				e.m_pContainer.SetActive(true);
		
			// For a chat the user sent, the To icon and the recipient's name are shown; otherwise
			// the From icon and the sender's name.
			if (chat.m_lFrom == user.GetUserSerial())
			{
				e.m_pToIcon.SetActive(true);
				e.m_pFromIcon.SetActive(false);
				e.m_pSubject.text = chat.m_pToNickName;
			}
			else
			{
				e.m_pToIcon.SetActive(false);
				e.m_pFromIcon.SetActive(true);
				e.m_pSubject.text = chat.m_pFromNickName;
			}

			e.m_pDesc.text = chat.m_pMsg;
			// Fields are not zero-padded, so month 3, day 7, hour 9 and minute 5 appear as "-3-7
			// 9:5".
			e.m_pDate.text = chat.m_sYear.ToString() + "-"
				+ chat.m_bMonth.ToString() + "-"
				+ chat.m_bDay.ToString() + " "
				+ chat.m_bHour.ToString() + ":"
				+ chat.m_bMin.ToString();

			e.m_lRowIndex = chat.m_lRowIndex;
		}
		
		if (iCellCount < m_tElem.Count)
		{
			for (int i = iCellCount; i < m_tElem.Count; i++)
			{
				Elem elem = m_tElem[i];
				if (elem.m_pContainer.activeSelf == true)
					elem.m_pContainer.SetActive(false);
			}
		}

		// Tells UITable to lay the rows out again, since rows may have been added or hidden.
		m_pTable.repositionNow = true;

		if (m_pScrollBar.value >= 1)
			m_pScrollBar.value = 0.99f;
	}

	private Elem CreateElem(GameObject pParent, string pName)
	{
		// The template is activated so the clone starts active, then hidden again.
		m_pElemSrc.SetActive(true);
		GameObject container = (GameObject) Object.Instantiate(m_pElemSrc);
		m_pElemSrc.SetActive(false);
		
		Vector3 lPos = container.transform.localPosition;
		Quaternion lRot = container.transform.localRotation;
		Vector3 lScale = container.transform.localScale;
		
		// Reparenting through transform.parent keeps the world position, so the saved local
		// position, rotation and scale are reapplied afterwards.
		container.transform.parent = pParent.transform;
		container.transform.localPosition = lPos;
		container.transform.localRotation = lRot;
		container.transform.localScale = lScale;
		container.name = pName;

		Elem elem = new Elem();
		elem.m_pContainer = container;
		elem.m_pSubject = Find.FindChildComponentLabel(container, "Subject");
		elem.m_pDesc = Find.FindChildComponentLabel(container, "Desc");
		elem.m_pDate = Find.FindChildComponentLabel(container, "Date");
		elem.m_pBackground = Find.FindChildComponentSprite(container, "Background");
		elem.m_pFromIcon = Find.FindChildObject(container, "FromIcon");
		elem.m_pToIcon = Find.FindChildObject(container, "ToIcon");

		return elem;
	}

	public override void OnClick(GameObject over)
	{
		if (over == m_pSendBtn)
		{
			Text text = m_pFW.GetText();
			string msg = m_pChatInput.value;
			// Accepts 1 to 48 characters.
			if (msg.Length <= 0 || msg.Length > 48)
			{
				m_pFW.PopMsgBox(text.m_Text.INVALID_TEXT,
				                MsgBoxUI.eBtnType.OK,
				                () => { MsgBoxUI.ins.SetVisible(false); return; },
				                null);
				return;
			}

			if (m_lToUserSerial == -1)
			{
				m_pFW.PopMsgBox(text.m_Text.SELECT_FRIEND_FOR_MSG,
				                MsgBoxUI.eBtnType.OK,
				                () => { MsgBoxUI.ins.SetVisible(false); return; },
				                null);
				return;
			}

			User user = m_pFW.GetMy();
			Friend _friend = user.GetFriendFromUserSerial(m_lToUserSerial);
			if (_friend == null)
			{
				m_pFW.PopMsgBox(text.m_Text.UNKNOWN_FRIEND,
				                MsgBoxUI.eBtnType.OK,
				                () => { MsgBoxUI.ins.SetVisible(false); return; },
				                null);
				return;
			}

			// The input is cleared now; the text to send is already held in msg.
			m_pChatInput.value = string.Empty;
			
			// 실제 요청 합니다.
			WebNetExtend net = m_pFW.GetWebNet();
			req_send_friend_chat_u_s packet = req_send_friend_chat_u_s.GetInstance();
			packet.m_pAccount = Preference.GetAccountId();
			packet.m_pPassword = Preference.GetAccountPw();
			packet.m_lTo = m_lToUserSerial;
			packet.m_pMsg = msg;
			net.Send_req_send_friend_chat_u_s(packet);
			UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
		}
		else if (over == m_pRefreshBtn)
		{
			// Same first-page request as UpdateContents; the button stays disabled during the
			// cooldown.
			WebNetExtend net = m_pFW.GetWebNet();
			req_friend_chat_list_u_s packet = req_friend_chat_list_u_s.GetInstance();
			packet.m_pAccount = Preference.GetAccountId();
			packet.m_pPassword = Preference.GetAccountPw();
			packet.m_iOffset = 0;
			net.Send_req_friend_chat_list_u_s(packet);
			UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

			if (m_pRefreshTime.gameObject.activeSelf == false)
			{
				m_pRefreshTime.gameObject.SetActive(true);
				m_fLeftRefreshTime = REFRESH_SEC;
				m_pRefreshBtn.GetComponent<UIButton>().isEnabled = false;
			}
		}
		else if (over == m_pToBtn)
		{
			FriendListPopUI pUI = UiMgr.ins.Get(eUI.FriendListPopUI) as FriendListPopUI;
			// The callback stores the chosen serial and puts that friend's nickname on the To
			// button.
			pUI.SetCallbackSelectFriend(delegate(long lToUserSerial)
			{
				pUI.SetVisible(false);
				m_lToUserSerial = lToUserSerial;
				
				User user = m_pFW.GetMy();
				Friend _friend = user.GetFriendFromUserSerial(lToUserSerial);
				UILabel lb = Find.FindChildComponentLabel(m_pToBtn, "Title");
				lb.text = _friend.m_pNickName;
			});

			// The popup refreshes its contents before it is shown.
			pUI.UpdateContents();
			pUI.SetVisible(true);
		}
	}

	protected override void OnVisible(bool Is)
	{
		if (Is == false)
		{
			// Hiding the panel discards any unsent draft.
			m_pChatInput.value = string.Empty;
		}
	}

	/// <summary>
	/// Handles only GAME-group replies. Both handled replies hide NetWaitUI, and a result of 0
	/// redraws from the saved list. An offset of 0 means the first page, so the view jumps back to
	/// the top.
	/// </summary>
	public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
	{
		if (bGroup != (int) define.eGroup.GAME)
			return;

		switch (bMsg)
		{
		case prot.ru.game.PROT_RES_FRIEND_CHAT:
			{
				UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
				res_friend_chat_list_s_u res = pRes as res_friend_chat_list_s_u;
				if ((int)res.m_eRes == 0)
				{
					Refresh();

					if (res.m_iOffset == 0)
						RefreshOriginalScrollViewPos();
				}

				// Cleared even on a failed reply, so the next end-of-scroll check can retry.
				m_IsRequesting = false;
				break;
			}

		case prot.ru.game.PROT_RES_SEND_FRIEND_CHAT:
			{
				UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
				res_send_friend_chat_s_u res = pRes as res_send_friend_chat_s_u;
				if ((int)res.m_eRes == 0)
				{
					Refresh();

					if (res.m_iOffset == 0)
						RefreshOriginalScrollViewPos();
				}
				
				break;
			}
		}
	}
}
