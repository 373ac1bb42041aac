/*
 * Drives a mail and friend-request screen, built from NGUI widgets, that talks to a game server.
 * UpdateContents starts a refresh cooldown and picks a tab. SetSelectTab fires several server
 * requests, which are the friend-request count, the mail headers from offset 0, the friend list
 * and the user list for the tab. OnRecv handles each reply by filling one of two row pools,
 * updating counters and requesting follow-up data. OnUpdate asks for further mail pages when the
 * scroll bar reaches its end or a resend is pending. It also shows the net-wait overlay from
 * m_IsWait and runs the refresh-button countdown.
 */
using UnityEngine;
using System.Collections.Generic;
using static define;

public class FriendMailListUI : UI {
	/// <summary>
	/// Set to this instance in Init, so other code can reach the live screen without a lookup.
	/// </summary>
	public static FriendMailListUI  	ins = null;
	#region Members

	private UnityEngine.GameObject m_pSprite;
	private UILabel m_pNoticeText;

	private UnityEngine.GameObject m_pReqTab;
	private UnityEngine.GameObject m_pTab1;
	private UnityEngine.GameObject m_pTab2;
	private UILabel m_pFriendCount;
	private UILabel m_pReqCount;

	private UnityEngine.GameObject m_pNoReqText;

	/// <summary>
	/// Sent-request count taken from the server reply for tab 2. It is decremented locally on each
	/// cancel reply so the "n/20" label updates before the fresh list arrives.
	/// </summary>
	private int			m_iReqCount;
	/// <summary>
	/// Received-request count from the tab-1 user list reply. Zero shows the no-request label.
	/// </summary>
	private int			m_iRevCount;
	private int			m_iCount;
	/// <summary>
	/// Number of extra mail-header pages still to fetch. It is set to the received-request count
	/// divided by 5, and each mail reply counts it down.
	/// </summary>
	private int			m_iReSendCnt;
	/// <summary>
	/// While true, OnUpdate requests another mail page even if the scroll bar is not at its end.
	/// </summary>
	private bool		m_IsReSend;
	/// <summary>
	/// Starts at -1. SetSelectTab and the accept path set it to 3 or 4, and each handled reply in
	/// OnRecv subtracts one.
	/// </summary>
	private int			m_iLoadingCnt = -1;

	#endregion
	    //Scrollbar
	    UIScrollBar m_pScrollBar;
	    UIScrollBar m_pScrollBar2;
	    UnityEngine.GameObject m_pNoMsg;
		UITable m_pTable;
		UnityEngine.GameObject m_pElemSrc;

		//Request Scrollbar
		UITable m_pTableReq;
		UnityEngine.GameObject m_pElemSrcReq;



		private UnityEngine.GameObject m_pScrollView;
		private UnityEngine.GameObject m_pScrollView2;


		/// <summary>
		/// Captured once in Init. RefreshOriginalScrollViewPos and UpdateContents put the panel
		/// back to these values so a reopened list starts at its top.
		/// </summary>
		private  Vector3 	m_OriginalScrollViewLPos = Vector3.zero;
		private Vector2  	m_fScrollViewPanelOffset = Vector2.zero;

		private  Vector3 	m_OriginalScrollViewLPos2 = Vector3.zero;
		private Vector2  	m_fScrollViewPanelOffset2 = Vector2.zero;

	private  UnityEngine.GameObject		m_pRefreshBtn;
	private  UILabel						m_pRefreshTime;
	/// <summary>
	/// Cooldown in seconds before the refresh button is enabled again.
	/// </summary>
	private  float						REFRESH_SEC = 10.0f;
	/// <summary>
	/// Remaining cooldown. OnUpdate counts it down only while it is above zero.
	/// </summary>
	private  float						m_fLeftRefreshTime;

	/// <summary>
	/// Drives which buttons each user row shows in RefreshUserRequestList.
	/// </summary>
	private int m_iSelectTab = 1;
	/// <summary>
	/// Read by OnRecv to route user-list replies and by OnClick to allow accept/refuse only on tab
	/// 1.
	/// </summary>
	private int m_iCurTab = 1;

	/// <summary>
	/// One mail-header row. m_lRowIndex links the row back to its MailHeader through
	/// GetMailHeaderFromRowIndex when accept or refuse is clicked.
	/// </summary>
	private class Elem {
		public UnityEngine.GameObject	m_pContainer;
		public UILabel					m_pSubject;
		public UILabel					m_pSubjectTitle;
		public UILabel					m_pReqSubject;
		public UILabel					m_pDate;

		public UnityEngine.GameObject	m_pAcceptBtn;
		public UnityEngine.GameObject	m_pRefuseBtn;

		public UnityEngine.GameObject	m_pBath;
		public UnityEngine.GameObject	m_pClean;
		public UnityEngine.GameObject	m_pSleep;
		public UnityEngine.GameObject	m_pFood;

		public long						m_lRowIndex;
	};

	/// <summary>
	/// One user row in the request list. m_lUserSerial stays -1 until RefreshUserRequestList fills
	/// it, and the cancel request sends it as the friend serial.
	/// </summary>
	private class ElemReq {
		public UnityEngine.GameObject		m_pContainer;
		public UILabel						m_pName;
		public UILabel						m_pLv;
		public UILabel						m_pRandomAccount;
		public UnityEngine.GameObject		m_pFriendBtn;
		public UnityEngine.GameObject		m_pRequesting;
		public UnityEngine.GameObject		m_pAlreadFriend;
		public UnityEngine.GameObject		m_pRequestCancel; //Request Canceled 
		public UILabel						m_pLastJoinTime;
		public UnityEngine.GameObject		m_pAcceptBtn;
		public UnityEngine.GameObject		m_pRefuseBtn;

		public long							m_lRowIndex;
		public long							m_lUserSerial = -1;
	}

	/// <summary>
	/// Pools of instantiated rows, kept between refreshes and indexed in display order. The mail
	/// pool is trimmed by destroying rows, while the user pool only hides surplus rows.
	/// </summary>
	private List<Elem>			m_tElem = new List<Elem>();
	private List<ElemReq>		m_tElemReq = new List<ElemReq>();
	
	/// <summary>
	/// Mail category used for header requests. It also gates the friend-count request and several
	/// overlay and label decisions.
	/// </summary>
	private define.eMail			m_eSelected = eMail.MAIL_FRIEND_REQ;

	#region Func
	/// <summary>
	/// Caches every child widget by name once. It records each scroll view's starting local
	/// position and clip offset, and hides the row templates so only their clones appear in the
	/// tables.
	/// </summary>
	public override void Init () {
		base.Init();

		ins = this;

		m_pScrollBar = Find.FindChildComponentScrollBar(gameObject, "Scroll Bar");
		m_pScrollView = Find.FindChildObject(gameObject, "ScrollView");
		m_OriginalScrollViewLPos	= m_pScrollView.transform.localPosition;
		m_fScrollViewPanelOffset = m_pScrollView.GetComponent<UIPanel>().clipOffset;

		//친스 목록
		m_pScrollBar2 = Find.FindChildComponentScrollBar(gameObject, "Scroll Bar2");
		m_pScrollView2 = Find.FindChildObject(gameObject, "ScrollView2");
		m_OriginalScrollViewLPos2	= m_pScrollView2.transform.localPosition;
		m_fScrollViewPanelOffset2 = m_pScrollView2.GetComponent<UIPanel>().clipOffset;

		m_pRefreshBtn 			= Find.FindChildObject(gameObject, "RefreshBtn");
		m_pRefreshTime 			=  Find.FindChildComponentLabel(m_pRefreshBtn, "LeftTime");
		m_pRefreshTime.gameObject.SetActive(false);

		m_pTable 				= Find.FindChildComponentTable(gameObject, "Table");
		m_pElemSrc				= Find.FindChildObject(m_pTable.gameObject, "Elem");
		m_pElemSrc.SetActive(false);

        // This table is looked up under ScrollView2, not the whole screen, because the mail table
        // found just above is also named "Table".
        m_pTableReq 			= Find.FindChildComponentTable(m_pScrollView2, "Table");
		m_pElemSrcReq			= Find.FindChildObject(m_pTableReq.gameObject, "Elem");
		m_pElemSrcReq.SetActive(false);

		m_pNoMsg				= Find.FindChildObject(gameObject, "NoMsg");
		m_pNoReqText			= Find.FindChildObject(gameObject, "NoReqMsg");
		m_pSprite				= Find.FindChildObject(gameObject, "Sprite");
		m_pNoticeText			= Find.FindChildComponentLabel(gameObject, "Text");

		m_pReqTab  				=  Find.FindChildObject(gameObject, "ReqTab");
		m_pTab1  				=  Find.FindChildObject(gameObject, "e_1");
		m_pTab2  				=  Find.FindChildObject(gameObject, "e_2");
		m_pFriendCount  		=  Find.FindChildComponentLabel(m_pReqTab, "FriendCount");
		m_pReqCount  			=  Find.FindChildComponentLabel(m_pReqTab, "ReqCount");
		m_pSprite.SetActive(false);
		m_pNoticeText.gameObject.SetActive(false);
		m_pReqTab.SetActive(false);
	}
	
	/// <summary>
	/// Runs on each opening. It resets scrolling, returns to friend-request mode and clears the
	/// paging guard so a request left pending by a previous visit cannot block paging.
	/// </summary>
	public override void ResetContents () {
		User pUser = m_pFW.GetMy();

		// 화면이 열릴 때마다 초기 상태로 돌아가는 코드.
		RefreshOriginalScrollViewPos();
		m_eSelected = eMail.MAIL_FRIEND_REQ;

		m_IsRequesting = false;

		m_pSprite.SetActive(false);
		m_pNoticeText.gameObject.SetActive(false);
		m_pReqTab.SetActive(false);

	}
	/// <summary>
	/// Routes through OnClick so switching to tab 2 from outside follows the same path as a user
	/// tap.
	/// </summary>
	public void MoveTab2()
	{
		OnClick( m_pTab2 );
	}

	public void SetSelected( eMail e) {
		m_eSelected = e;
	}


	/// <summary>
	/// Disables any running SpringPanel first, because an active spring keeps moving the panel
	/// toward its own target and would undo the reset. Both scroll views get their Init position
	/// and clip offset back, and both bars return to 0.
	/// </summary>
	public void RefreshOriginalScrollViewPos ()
	{
		SpringPanel 	spPanel = 	m_pScrollView.GetComponent<SpringPanel>(); 
		if(null != spPanel)												
		{																
			if(spPanel.enabled == true)
				spPanel.enabled = false;										
		}																
		m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
		m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;
		m_pScrollBar.value 			= 0.0f;


		SpringPanel 	spPanel2 = 	m_pScrollView2.GetComponent<SpringPanel>(); 
		if(null != spPanel2)												
		{																
			if(spPanel2.enabled == true)
				spPanel2.enabled = false;										
		}																
		m_pScrollView2.transform.localPosition = m_OriginalScrollViewLPos2;
		m_pScrollView2.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset2;

		m_pScrollBar2.value = 0.0f;
	}

	/// <summary>
	/// Sets m_IsWait so OnUpdate keeps the net-wait overlay up until the user-list reply clears it.
	/// It sends the request-count, mail-header and friend-count requests, then the user-list
	/// request for the tab. Offset 1 asks for received requests and offset 2 for sent ones. The tab
	/// toggles and their Active/Deactive titles are flipped directly so the visuals match even when
	/// no tap happened.
	/// </summary>
	public void SetSelectTab(int iIndex) 
	{
		WebNetExtend 		pWeb = m_pFW.GetWebNet();

		// 서버 통신 변수 초기화.
		m_IsWait = true;

		req_mail_header_u_s pReq = req_mail_header_u_s.GetInstance();
		pReq.m_pAccount		= Preference.GetAccountId();
		pReq.m_pPassword	= Preference.GetAccountPw();
		pReq.m_eReq			= m_eSelected;
		pReq.m_iOffset		= 0;

		req_friend_request_u_s 	pReq3 = req_friend_request_u_s.GetInstance();
		pReq3.m_pAccount		= Preference.GetAccountId();
		pReq3.m_pPassword		= Preference.GetAccountPw();
		// Fixed target value for the request-count query. Its reply lands in PROT_RES_FRIEND_REQ
		// and sets the "n/20" label.
		pReq3.m_lTo				= 1;
		pWeb.Send_req_friend_request_u_s(pReq3);

		pWeb.Send_req_mail_header_u_s(pReq);
		UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

		DoCheckFriendCount();
		
		m_iSelectTab = iIndex;
		
		UIToggle p1 = m_pTab1.GetComponent<UIToggle>();
		UIToggle p2 = m_pTab2.GetComponent<UIToggle>();

		m_pNoReqText.SetActive(false);
		m_pNoMsg.SetActive(false);
		// The user-list scroll view stays hidden until the reply shows there is at least one
		// entry.
		m_pScrollView2.SetActive(false);

		if(iIndex == 1) 
		{ 

			m_iLoadingCnt = 4;

			m_iCurTab = 1;
			p1.instantTween = true;
			p1.Set(true);
			p2.instantTween = false;
			p2.Set(false);
			Find.FindChildObject(m_pTab1, "ActiveTitle").SetActive(true);
			Find.FindChildObject(m_pTab1, "DeactiveTitle").SetActive(false);
			Find.FindChildObject(m_pTab2, "ActiveTitle").SetActive(false);
			Find.FindChildObject(m_pTab2, "DeactiveTitle").SetActive(true);
				
			// 서버 통신으로 데이터를 요청한다. - (받은 요청)
			req_user_find_from_request_u_s pReq2 = req_user_find_from_request_u_s.GetInstance();
			pReq2.m_pAccount			= Preference.GetAccountId();
			pReq2.m_pPassword		= Preference.GetAccountPw();
			pReq2.m_iOffset			= 1;

			pWeb.Send_req_user_find_from_request_u_s(pReq2);

			UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

			m_pScrollView.SetActive(false);
		}
		else 
		{
			// Tab 2 reached through m_IsReqMaxMove expects one more reply than a normal tab-2
			// switch.
			if(m_IsReqMaxMove) m_iLoadingCnt = 4;
			else if(m_IsReqMaxMove  == false) m_iLoadingCnt = 3;
			m_iCurTab = 2;

			p1.instantTween = false;
			p1.Set(false);
			p2.instantTween = true;
			p2.Set(true);
			Find.FindChildObject(m_pTab1, "ActiveTitle").SetActive(false);
			Find.FindChildObject(m_pTab1, "DeactiveTitle").SetActive(true);
			Find.FindChildObject(m_pTab2, "ActiveTitle").SetActive(true);
			Find.FindChildObject(m_pTab2, "DeactiveTitle").SetActive(false);
			
			// 서버 통신으로 데이터를 요청한다. - (보낸 요청)
			req_user_find_from_request_u_s 	pReq2 = req_user_find_from_request_u_s.GetInstance();
			pReq2.m_pAccount		= Preference.GetAccountId();
			pReq2.m_pPassword		= Preference.GetAccountPw();
			pReq2.m_iOffset			= 2;
			
			pWeb.Send_req_user_find_from_request_u_s(pReq2);

			UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

			m_pScrollView.SetActive(false);
		}		
	}

	/// <summary>
	/// Paging runs only while the screen is visible. For notices, one more page is requested when
	/// the bar reaches 1.0 and the User reports more pages. For friend requests, a page is
	/// requested only while m_IsReSend is set and no request is in flight. m_IsRequesting is
	/// cleared in the PROT_RES_MAIL handler.
	/// </summary>
	protected override void OnUpdate(float dt)
	{
		if(IsVisible() == true) 
		{
			// Re-applied every frame while visible, so any other overlay change made during a
			// frame is replaced by the m_IsWait state on the next one.
			if(m_IsWait) { UiMgr.ins.SetVisible(eUI.NetWaitUI,true); }
			else if(m_IsWait == false) { UiMgr.ins.SetVisible(eUI.NetWaitUI,false); }

			if(m_pScrollBar.value >= 1.0f || m_IsReSend) 
			{
				User pUser = m_pFW.GetMy();

				switch(m_eSelected)
				{
				case eMail.MAIL_NOTICE:
					if(pUser.IsExistNextMailListFromServer() == true)	// 다음 리스트 요청은 리스트 화면에 도달했을 때 한번만 보낸다.
					{
						if(m_IsRequesting == true)
							break;

						m_IsRequesting = true;
						WebNetExtend 		pWeb = m_pFW.GetWebNet();

						req_mail_header_u_s pReq = req_mail_header_u_s.GetInstance();
						pReq.m_pAccount		= Preference.GetAccountId();
						pReq.m_pPassword	= Preference.GetAccountPw();
						pReq.m_eReq			= m_eSelected;
						pReq.m_iOffset		= pUser.GetNextMailOffset();
						pWeb.Send_req_mail_header_u_s(pReq);
						Debug.Log(pUser.GetNextMailOffset());
						UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
					}

					break;
				case eMail.MAIL_FRIEND_REQ:

					if(m_IsRequesting == true && m_IsReSend == false)
					{
					}
					else if(m_IsRequesting == false && m_IsReSend == true)
					{
					    m_IsRequesting = true;
						WebNetExtend 			pWeb = m_pFW.GetWebNet();
					
						req_mail_header_u_s pReq = req_mail_header_u_s.GetInstance();
						pReq.m_pAccount			= Preference.GetAccountId();
						pReq.m_pPassword		= Preference.GetAccountPw();
						pReq.m_eReq				= m_eSelected;
						pReq.m_iOffset			= pUser.GetNextMailOffset();
					
						pWeb.Send_req_mail_header_u_s(pReq);
						Debug.Log(pUser.GetNextMailOffset());
						UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
					}
					break;
				}
			}
		}

		// Cooldown display: 9.4 seconds left shows "9s". When it passes zero the button is enabled
		// again and the label hidden, which lets UpdateContents and OnClick start a new cooldown.
		if( m_fLeftRefreshTime > 0.0f )
		{
			m_fLeftRefreshTime -= dt;
			m_pRefreshTime.text = ((int)m_fLeftRefreshTime).ToString() + "s";
			if(m_fLeftRefreshTime  <= 0.0f )
			{
				m_pRefreshBtn.GetComponent<UIButton>().isEnabled 		= true;
				m_fLeftRefreshTime = 0.0f;
				m_pRefreshTime.gameObject.SetActive(false);

			}
		}
	}

	public bool m_IsWait = false;
	/// <summary>
	/// Shows a placeholder count until the request-count reply arrives, and resets both scroll
	/// views. It starts the refresh cooldown only if none is running. It then opens tab 1, or opens
	/// tab 2 once and clears m_IsReqMaxMove so the next opening goes back to tab 1.
	/// </summary>
	public override void UpdateContents () 
	{
		base.UpdateContents();
		m_pReqCount.text = "- /20";

		m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
		m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;


		m_pScrollView2.transform.localPosition = m_OriginalScrollViewLPos2;
		m_pScrollView2.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset2;



		WebNetExtend 			pWeb = m_pFW.GetWebNet();

		Debug.Log("m_IsReqMaxMovem_IsReqMaxMovem_IsReqMaxMove   " + m_IsReqMaxMove);
		if(m_pRefreshTime.gameObject.activeSelf == false)
		{
			m_pRefreshTime.gameObject.SetActive(true);
			m_fLeftRefreshTime 						= REFRESH_SEC;
			m_pRefreshBtn.GetComponent<UIButton>().isEnabled 		= false;
		}



		if(m_IsReqMaxMove == false)
		{
			SetSelectTab(1);
			m_pTab1.transform.GetChild(1).GetComponent<UISprite>().alpha = 1.0f;
		}
		else if(m_IsReqMaxMove == true)
		{
		   	SetSelectTab(2);
			m_IsReqMaxMove = false;
		}
	}


	/// <summary>
	/// Rebuilds the mail rows from the User's header cache. A row is created for each header beyond
	/// the pool size and every row is rewritten. Surplus rows are destroyed, so the pool length
	/// always ends equal to the header count. Each row shows an icon, a cleaned subject and a
	/// relative age.
	/// </summary>
	private void RefreshMailHeader()
	{
		User 				pUser 		= m_pFW.GetMy();
		Text			pText = m_pFW.GetText();
		int 				i=0;
		for(; i<pUser.GetMailHeaderCount(); i++)
		{
			MailHeader 		pMail = pUser.GetMailHeader(i);

			if(i >= m_tElem.Count) 
			{
				m_tElem.Add( CreateElem(m_pTable.gameObject, "e_"+i) );
			}
			
			Elem 			pElem = m_tElem[i];

		
			// The first comma segment carries the activity keyword. Each keyword check that
			// matches turns on one of the Sleep, Clean, Food or Bath icons and turns off the
			// others, so when several match the last check wins.
			string[] values = pMail.m_pSubject.Split(',');

			if (values[0].Contains("수면") == true ) {
				pElem.m_pSleep.SetActive(true);
				pElem.m_pClean.SetActive(false);
				pElem.m_pFood.SetActive(false);
				pElem.m_pBath.SetActive(false);
			}

			if (values[0].Contains("용변") == true ) {
				pElem.m_pSleep.SetActive(false);
				pElem.m_pClean.SetActive(true);
				pElem.m_pFood.SetActive(false);
				pElem.m_pBath.SetActive(false);
			}

			if (values[0].Contains("식사") == true) {
				pElem.m_pSleep.SetActive(false);
				pElem.m_pClean.SetActive(false);
				pElem.m_pFood.SetActive(true);
				pElem.m_pBath.SetActive(false);
			}

			if (values[0].Contains("목욕") == true) {
				pElem.m_pSleep.SetActive(false);
				pElem.m_pClean.SetActive(false);
				pElem.m_pFood.SetActive(false);
				pElem.m_pBath.SetActive(true);
			}

		
			// Strips the activity and item-grade phrases from the first segment so only the
			// remaining text is displayed.
			values[0] = values[0].Replace("수면활동", string.Empty);
			values[0] = values[0].Replace("식사활동", string.Empty);
			values[0] = values[0].Replace("목욕활동", string.Empty);
			values[0] = values[0].Replace("용변활동", string.Empty);

			values[0] = values[0].Replace(" 일반아이템으로 ", string.Empty);
			values[0] = values[0].Replace(" 브론즈아이템으로 ", string.Empty);
			values[0] = values[0].Replace(" 실버아이템으로 ", string.Empty);
			values[0] = values[0].Replace(" 골드아이템으로 ", string.Empty);
			values[0] = values[0].Replace(" 다이아아이템으로 ", string.Empty);
			pElem.m_pSubject.text = string.Empty;

			// Joins the segments again, dropping any that contain "+0". For example, "A,B+0,C+5"
			// becomes "A, C+5".
			for (int j = 0; j < values.Length; j++) {
				if (values[j].Contains("+0") == false) {
					if (j > 0) 
						pElem.m_pSubject.text = pElem.m_pSubject.text + ", " + values[j];
					else
						pElem.m_pSubject.text = pElem.m_pSubject.text + values[0];
				}
			}

			// Friend-request mail shows the raw subject with accept/refuse buttons and switches
			// the whole screen to request mode. Notice mail shows a title and body and switches it
			// to notice mode. Other kinds just show the subject.
			switch(pMail.m_eMail )
			{
			case eMail.MAIL_FRIEND_REQ:
				pElem.m_pReqSubject.text = pMail.m_pSubject;
				pElem.m_pAcceptBtn.SetActive(true);
				pElem.m_pRefuseBtn.SetActive(true);
				pElem.m_pReqSubject.gameObject.SetActive(true);
				pElem.m_pSubject.gameObject.SetActive(false);
				pElem.m_pSubjectTitle.gameObject.SetActive(false);

				pElem.m_pSleep.SetActive(false);
				pElem.m_pClean.SetActive(false);
				pElem.m_pFood.SetActive(false);
				pElem.m_pBath.SetActive(false);

				m_pSprite.SetActive(false);
				m_pReqTab.SetActive(true);
				m_pNoticeText.gameObject.SetActive(false);

				m_pNoMsg.SetActive(false);
				m_pScrollView.SetActive(false);
				break;
				
			case eMail.MAIL_NOTICE:
				// The text before the first '.' becomes the title with the dot put back, and the
				// next segment becomes the body. Any later segments are dropped.
				string[] simpleValue = pElem.m_pSubject.text.Split('.');
				pElem.m_pSubjectTitle.text = simpleValue[0] + ".";
				pElem.m_pSubject.text = simpleValue[1];

				pElem.m_pAcceptBtn.SetActive(false);
				pElem.m_pRefuseBtn.SetActive(false);
				pElem.m_pReqSubject.gameObject.SetActive(false);
				pElem.m_pSubject.gameObject.SetActive(true);
				pElem.m_pSubjectTitle.gameObject.SetActive(true);
				m_pSprite.SetActive(true);

				m_pReqTab.SetActive(false);
				m_pNoticeText.gameObject.SetActive(true);

				m_pNoReqText.SetActive(false);
				m_pScrollView.SetActive(true);
				m_pScrollView2.SetActive(false);

				break;

			default:
				pElem.m_pAcceptBtn.SetActive(false);
				pElem.m_pRefuseBtn.SetActive(false);
				pElem.m_pReqSubject.gameObject.SetActive(false);
				pElem.m_pSubject.gameObject.SetActive(true);
				break;		
			}

			// Picks the largest whole unit. For example, 90000 s gives "1" plus the day and before
			// texts, 7200 s gives 2 hours and 59 s stays in seconds.
			if( pMail.m_iFlowSec >= 86400 ) 
			{
				int iDay = pMail.m_iFlowSec/86400;
				pElem.m_pDate.text 	= iDay.ToString() + pText.m_Text.DAY + pText.m_Text.BEFORE;
			} 
			else if(pMail.m_iFlowSec >= 3600)
			{
				int iHour = pMail.m_iFlowSec/3600;
				pElem.m_pDate.text 	= iHour.ToString() + pText.m_Text.HOUR + pText.m_Text.BEFORE;
			}
			else if(pMail.m_iFlowSec >= 60)
			{
				int iMin = pMail.m_iFlowSec/60;
				pElem.m_pDate.text 	= iMin.ToString() + pText.m_Text.MINUTE + pText.m_Text.BEFORE;
			}
			else
			{
				int iSecond = pMail.m_iFlowSec;
				pElem.m_pDate.text 	= iSecond.ToString() + pText.m_Text.SECOND + pText.m_Text.BEFORE;
			}	

			pElem.m_lRowIndex = pMail.m_lRowIndex;

		}

		// Destroys rows left over from a longer previous list before trimming the pool to i.
		if(i < m_tElem.Count )
		{
			for(int j=i; j<m_tElem.Count; j++) 
			{
				Elem		p = m_tElem[j];
				Destroy(p.m_pContainer);
			}
			m_tElem.RemoveRange(i, m_tElem.Count-i);
		}
		m_pTable.repositionNow = true;

		// The "no messages" label is shown only for an empty notice list. Friend-request mode uses
		// the no-request label set from user-list replies instead.
		if(i > 0)
		{
			m_pNoMsg.SetActive(false);
		}
		else if(i == 0 && m_eSelected == define.eMail.MAIL_NOTICE)
		{
			m_pNoMsg.SetActive(true);
			m_pNoReqText.SetActive(false);
		}

		// Pulls the bar just off its end so OnUpdate does not immediately ask for another page
		// after new rows load.
		if(m_pScrollBar.value >= 1.0f)
			m_pScrollBar.value = 0.99f;
	}

	/// <summary>
	/// Clones the hidden user-row template under pParent. The template is activated only around
	/// Instantiate so the clone comes out active while the template stays hidden. The local
	/// transform is saved and re-applied because assigning transform.parent keeps the world
	/// position, not the local one. Child widgets are then cached by name.
	/// </summary>
	private ElemReq CreateElemReq(UnityEngine.GameObject pParent, string pName)
	{
		m_pElemSrcReq.SetActive(true);
		UnityEngine.GameObject 	pElemSrcReq = GameObject.Instantiate(m_pElemSrcReq) as UnityEngine.GameObject;
		m_pElemSrcReq.SetActive(false);

		Vector3 		vPos   = pElemSrcReq.transform.localPosition;
		Quaternion 		qRot   = pElemSrcReq.transform.localRotation;
		Vector3 		vScale = pElemSrcReq.transform.localScale;
		
		pElemSrcReq.transform.parent			= pParent.transform;
		
		pElemSrcReq.transform.localPosition 	= vPos;
		pElemSrcReq.transform.localRotation 	= qRot;
		pElemSrcReq.transform.localScale 		= vScale;
		
		pElemSrcReq.name 						= pName;

		ElemReq 		pElem = new ElemReq();

		pElem.m_pContainer 				= pElemSrcReq;

		pElem.m_pLv						= Find.FindChildComponentLabel(pElemSrcReq, "Lv");
		pElem.m_pName					= Find.FindChildComponentLabel(pElemSrcReq, "Name");
		pElem.m_pRandomAccount			= Find.FindChildComponentLabel(pElemSrcReq, "Account");
		
		pElem.m_pFriendBtn				= Find.FindChildObject(pElemSrcReq, "FriendBtn");
		pElem.m_pRequestCancel				= Find.FindChildObject(pElemSrcReq, "RequestCancel");
		pElem.m_pAlreadFriend			= Find.FindChildObject(pElemSrcReq, "AlreadFriend");
		pElem.m_pLastJoinTime			= Find.FindChildComponentLabel(pElemSrcReq, "LastTime");

		pElem.m_pAcceptBtn				= Find.FindChildObject(pElemSrcReq, "AcceptBtn");
		pElem.m_pRefuseBtn				= Find.FindChildObject(pElemSrcReq, "RefuseBtn");

		return pElem;
	}

	/// <summary>
	/// Same cloning steps as CreateElemReq for the mail-row template. All four activity icons start
	/// hidden so RefreshMailHeader turns on at most the matched one.
	/// </summary>
	private Elem CreateElem(UnityEngine.GameObject pParent, string pName)
	{
		m_pElemSrc.SetActive(true);
		UnityEngine.GameObject 	pElemSrc = GameObject.Instantiate(m_pElemSrc) as UnityEngine.GameObject;
		m_pElemSrc.SetActive(false);

		Vector3 		vPos   = pElemSrc.transform.localPosition;
		Quaternion 		qRot   = pElemSrc.transform.localRotation;
		Vector3 		vScale = pElemSrc.transform.localScale;
		
		pElemSrc.transform.parent			= pParent.transform;
		
		pElemSrc.transform.localPosition 	= vPos;
		pElemSrc.transform.localRotation 	= qRot;
		pElemSrc.transform.localScale 		= vScale;
		
		pElemSrc.name 						= pName;



		Elem 		pElem = new Elem();

		pElem.m_pContainer 				= pElemSrc;
		pElem.m_pSubject					= Find.FindChildComponentLabel(pElemSrc, "Subject");
		pElem.m_pSubjectTitle			= Find.FindChildComponentLabel(pElemSrc, "SubjectTitle");
		pElem.m_pReqSubject				= Find.FindChildComponentLabel(pElemSrc, "ReqSubject");
		pElem.m_pDate						= Find.FindChildComponentLabel(pElemSrc, "Date");

		pElem.m_pAcceptBtn				= Find.FindChildObject(pElemSrc, "AcceptBtn");
		pElem.m_pRefuseBtn				= Find.FindChildObject(pElemSrc, "RefuseBtn");


		pElem.m_pBath 						= Find.FindChildObject(pElemSrc, "Bath");
		pElem.m_pBath.SetActive(false);
		pElem.m_pSleep					        = Find.FindChildObject(pElemSrc, "Sleep");
		pElem.m_pSleep.SetActive(false);
		pElem.m_pClean 					= Find.FindChildObject(pElemSrc, "Clean");
		pElem.m_pClean.SetActive(false);
		pElem.m_pFood  					= Find.FindChildObject(pElemSrc, "Food");
		pElem.m_pFood.SetActive(false);

		return pElem;
	}

	/// <summary>
	/// Handles the refresh button, the two tabs and row buttons. Refresh re-requests the friend
	/// count and the first header page, reloads the current tab in friend-request mode and restarts
	/// the cooldown. Any other object is matched against row buttons.
	/// </summary>
	public override void OnClick( UnityEngine.GameObject over)
	{
		if (over == m_pRefreshBtn)
		{
			DoCheckFriendCount();
			WebNetExtend 		pWeb = m_pFW.GetWebNet();
			req_mail_header_u_s pReq = req_mail_header_u_s.GetInstance();
			pReq.m_pAccount		= Preference.GetAccountId();
			pReq.m_pPassword	= Preference.GetAccountPw();
			pReq.m_eReq			= m_eSelected;
			pReq.m_iOffset		= 0;
			pWeb.Send_req_mail_header_u_s(pReq);
			UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

			if(m_eSelected == eMail.MAIL_FRIEND_REQ)
				SetSelectTab(m_iCurTab);

			if(m_pRefreshTime.gameObject.activeSelf == false)
			{
				m_pRefreshTime.gameObject.SetActive(true);
				m_fLeftRefreshTime 						= REFRESH_SEC;
				m_pRefreshBtn.GetComponent<UIButton>().isEnabled 		= false;
			}
		}
		else if(over == m_pTab1) { SetSelectTab(1); }
		else if(over == m_pTab2) { SetSelectTab(2); }
		else
		{

		// A cancel tap sets m_IsWait before the confirm box opens. OK sends the cancel with that
		// row's user serial, and the wait is cleared in the PROT_RES_FRIEND_REQ_CANCEL handler.
		// Cancel clears it at once. pElem is declared inside the loop, so each callback keeps its
		// own row.
		for(int j = 0; j < m_tElemReq.Count;j++)
		{
			ElemReq 		pElem = m_tElemReq[j];
			
			if(over == pElem.m_pRequestCancel) 
			{
				m_IsWait = true;
				Text 	pText = m_pFW.GetText();
				m_pFW.PopMsgBox(pText.m_Text.CHECK_REQ_CANCEL, MsgBoxUI.eBtnType.OK_AND_CANCEL, delegate () {
					WebNetExtend 		pWeb = m_pFW.GetWebNet();
					req_friend_request_cancel_u_s pReq = req_friend_request_cancel_u_s.GetInstance();
					pReq.m_pAccount		= Preference.GetAccountId();
					pReq.m_pPassword	= Preference.GetAccountPw();
					
					pReq.m_pFriendSerial	= pElem.m_lUserSerial;
					pWeb.Send_req_friend_request_cancel_u_s(pReq);
					UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
					MsgBoxUI.ins.SetVisible(false);
				}, delegate() {
					m_IsWait = false; MsgBoxUI.ins.SetVisible(false);
				}
				);



			}

		}

		// The i-th user row's buttons act on the i-th mail row, so the loop runs only up to the
		// shorter pool. It returns right away when not on tab 1.
		for (int i = 0; i < m_tElem.Count && i < m_tElemReq.Count; i++) {
			if(m_iCurTab != 1)return;
			ElemReq		pElemReq = m_tElemReq[i];

			// 수락.
			if(over == pElemReq.m_pAcceptBtn) 
			{
				m_iLoadingCnt = 3;

				Elem 			pElemOrigin = m_tElem[i];

				User	 		pUser = m_pFW.GetMy();
				MailHeader		pMail = pUser.GetMailHeaderFromRowIndex(pElemOrigin.m_lRowIndex);
				if(null == pMail)
				{
					Debug.LogError("if(null == pMail)");
					return;
				}

				Debug.Log(pElemReq.m_lUserSerial + "m_tElem.Count " + i+ " "+pElemReq.m_pName.text);
				Debug.Log( "pElemOrigin.m_lRowIndex" +pElemOrigin.m_lRowIndex + " " +pMail.m_pSubject );

				WebNetExtend 		pWeb = m_pFW.GetWebNet();

				req_friend_respone_u_s pReq = req_friend_respone_u_s.GetInstance();
				pReq.m_pAccount			= Preference.GetAccountId();
				pReq.m_pPassword		= Preference.GetAccountPw();
				pReq.m_lRowIndex		= pMail.m_lRowIndex;
				// The response goes to the mail's sender (m_lFrom) for the header row m_lRowIndex.
				// m_bRespone 1 means accept and 0 means refuse.
				pReq.m_lTo				= pMail.m_lFrom;

				pReq.m_bRespone			= 1;

				pWeb.Send_req_friend_respone_u_s(pReq);
				UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
				return;
			}

			// 거절.
			if(over == pElemReq.m_pRefuseBtn) 
			{
				Elem 			pElemOrigin = m_tElem[i];

				User	 		pUser = m_pFW.GetMy();
				MailHeader		pMail = pUser.GetMailHeaderFromRowIndex(pElemOrigin.m_lRowIndex);
				if(null == pMail)
				{
					Debug.LogError("if(null == pMail)");
					return;
				}
				WebNetExtend 		pWeb = m_pFW.GetWebNet();

				req_friend_respone_u_s pReq = req_friend_respone_u_s.GetInstance();
				pReq.m_pAccount			= Preference.GetAccountId();
				pReq.m_pPassword		= Preference.GetAccountPw();
				pReq.m_lRowIndex		= pMail.m_lRowIndex;
				pReq.m_lTo				= pMail.m_lFrom;

				pReq.m_bRespone			= 0;

				pWeb.Send_req_friend_respone_u_s(pReq);
				Debug.Log("p.m_lTo    " +pReq.m_lTo+ "p.m_lRowIndex        "+pReq.m_lRowIndex);
				UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
				return;
			}

		}
		}
	}

		/// <summary>
		/// Fills user rows from the saved USER_LIST search results. Only nicknames containing the
		/// MAM or DADDY text-table strings are kept, and others are skipped without using a row.
		/// Rows past the kept count are hidden, not destroyed, so the pool can be reused.
		/// </summary>
		public void RefreshUserRequestList()
	{
		User				pMy = m_pFW.GetMy();
		Text 			pText = m_pFW.GetText();

		UserList		pList = (UserList)m_pFW.GetSave(define.eSave.USER_LIST);

		int				i=0;
		for(int k=0; k<pList.GetNickNameFindCount(); k++)
		{
			UserList.Elem		pUser = pList.GetNickNameFind(k);


			if(pUser.m_pNickName.Contains(pText.m_Text.MAM) == false &&  pUser.m_pNickName.Contains(pText.m_Text.DADDY) == false )
			{
				continue;
			}

			if(i >= m_tElemReq.Count) 
			{
				
				m_tElemReq.Add( CreateElemReq(m_pTableReq.gameObject, "e_"+i) );
			}
			
			ElemReq 			pElem = m_tElemReq[i++];
			
			if(pElem.m_pContainer.activeSelf == false) { pElem.m_pContainer.SetActive(true); }


			string 				pRandomAccount = string.Empty;
			// Shows the first six characters followed by "**". For example, "abcdefgh" becomes
			// "(abcdef**)". Accounts under seven characters show "(Unknown)".
			if(pUser.m_pRandomAccount.Length >= 7) {
				pRandomAccount = "(" + pUser.m_pRandomAccount.Substring(0,6) + "**)";
			}
			else {
				pRandomAccount = "(Unknown)";
			}

			pElem.m_pName.text				= pUser.m_pNickName;
			pElem.m_pRandomAccount.text 		= pRandomAccount;
			pElem.m_pLv.text						= pUser.m_iLv.ToString();
			pElem.m_lUserSerial 				= pUser.m_lUserSerial;
			pElem.m_pLastJoinTime.text 						= (Func.GetDayHourMinSecFromSec_Max3(pUser.m_lAccumSecAfterLastJoin, pText.m_Text.DAY, pText.m_Text.HOUR, pText.m_Text.MINUTE, pText.m_Text.SECOND)) + " " +pText.m_Text.BEFORE;


			switch(pUser.m_eRs)
			{
			case define.eRelationShip.RS_OTHERS:
				pElem.m_pFriendBtn.SetActive(true);
				pElem.m_pRequestCancel.SetActive(true);
				pElem.m_pAlreadFriend.SetActive(false);
				break;
			case define.eRelationShip.RS_FRIEND_REQING:
				pElem.m_pFriendBtn.SetActive(false);
				pElem.m_pRequestCancel.SetActive(true);
				pElem.m_pAlreadFriend.SetActive(false);
				break;
			case define.eRelationShip.RS_FRIEND:
				pElem.m_pFriendBtn.SetActive(false);
				pElem.m_pRequestCancel.SetActive(true);
				pElem.m_pAlreadFriend.SetActive(false);
				break;
			default:
				break;
			}

			// Applied after the relationship switch, so for tabs 1 and 2 it decides the final
			// button set: accept/refuse on tab 1 and cancel on tab 2.
			switch(m_iSelectTab)
			{
			case 1:
				pElem.m_pAcceptBtn.SetActive(true);
				pElem.m_pRefuseBtn.SetActive(true);
				pElem.m_pRequestCancel.SetActive(false);
				
				pElem.m_pFriendBtn.SetActive(false);
				pElem.m_pAlreadFriend.SetActive(false);
				break;
			case 2:
				pElem.m_pAcceptBtn.SetActive(false);
				pElem.m_pRefuseBtn.SetActive(false);
				pElem.m_pRequestCancel.SetActive(true);
				pElem.m_pFriendBtn.SetActive(false);
				pElem.m_pAlreadFriend.SetActive(false);
				break;
			default:
				break;		

			}
		
			// The player's own entry never shows friend, already-friend or requesting markers.
			if(pMy.GetUserSerial() == pUser.m_lUserSerial) 
			{
				pElem.m_pFriendBtn.SetActive(false);
				pElem.m_pAlreadFriend.SetActive(false);
				pElem.m_pRequesting.SetActive(false);
			}
		

		}

		if(i < m_tElemReq.Count )
		{
			for(int j=i; j<m_tElemReq.Count; j++) 
			{
				ElemReq	 p = m_tElemReq[j];
				if(p.m_pContainer.activeSelf == true) { p.m_pContainer.SetActive(false); }
			}
		}

		m_pTableReq.repositionNow = true;

		// Checks the mail scroll bar, not the request list's bar, to stop OnUpdate paging straight
		// after the list refreshes.
		if(m_pScrollBar.value >= 1.0f)
			m_pScrollBar.value = 0.99f;
	}




	/// <summary>
	/// Switches the header between request mode (2) and notice mode (3). Any other value changes
	/// nothing.
	/// </summary>
	public void SetSelectReqAndNotice( int tTab )
	{
		switch( tTab )
		{
		case 2:
			m_pSprite.SetActive(false);
			m_pNoticeText.gameObject.SetActive(false);
			m_pReqTab.SetActive(true);			

			break;
		case 3:
			m_pSprite.SetActive(true);	
			m_pNoticeText.gameObject.SetActive(true);
			m_pReqTab.SetActive(false);	
			m_pNoReqText.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// Only the hide path acts, deactivating the mail scroll view so it stays hidden until a reply
	/// shows it again.
	/// </summary>
	protected override void OnVisible(bool Is)
	{
		if (Is == true){

	} else {
			if(m_pScrollView.activeSelf == true)
				m_pScrollView.SetActive(false);
		}
	}

	/// <summary>
	/// Set from outside to make the next UpdateContents open tab 2. UpdateContents clears it after
	/// one use.
	/// </summary>
	public bool			m_IsReqMaxMove;
	/// <summary>
	/// Guard so at most one mail-page request from OnUpdate is in flight. It is cleared by every
	/// PROT_RES_MAIL reply, success or not.
	/// </summary>
	private bool		m_IsRequesting = false;
	
	#region CallBack
	/// <summary>
	/// Only group-1 replies are handled. Each case refreshes its part of the screen, and several
	/// send follow-up requests whose replies come back through this same method.
	/// </summary>
	public override void OnRecv ( byte bGroup, byte bMsg, protocol pRes) 
	{
		if(bGroup == 1) 
		{
			switch(bMsg)
			{
			
			case prot.ru.game.PROT_RES_FRIEND_RES:
				{
					//--수신
					UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

					// After an accept or refuse, both row lists are redrawn and the received list
					// is requested again (offset 1).
					RefreshMailHeader();
					RefreshUserRequestList();

					User pUser = m_pFW.GetMy();
					WebNetExtend 			pWeb = m_pFW.GetWebNet();
					req_user_find_from_request_u_s 	pReq2 = req_user_find_from_request_u_s.GetInstance();
					pReq2.m_pAccount		= Preference.GetAccountId();
					pReq2.m_pPassword		= Preference.GetAccountPw();
					pReq2.m_iOffset			= 1;
					Debug.Log("그지같당..");
					pWeb.Send_req_user_find_from_request_u_s(pReq2);

					// Reads the shared request instance, so the check sees the last accept/refuse
					// value that was sent. An accept re-queries the friend count only while the
					// total is under 19.
					req_friend_respone_u_s pReq4 = req_friend_respone_u_s.GetInstance();

					if( pReq4.m_bRespone == 1 )
					{
						if(19 > pUser.GetTotalFriendCount())
						{
							DoCheckFriendCount();		
						}
					}

				m_iLoadingCnt-=1;
				}
				break;
			case prot.ru.game.PROT_RES_MAIL:

				//--수신
				res_mail_header_s_u pRes3 = pRes as res_mail_header_s_u;
				if( pRes3.m_eRes == define.eResult.SUCCESS ) 
				{
					RefreshMailHeader();
					
					// Offset 0 means a fresh first page, so scrolling is reset. Later pages keep
					// the current scroll position.
					if(pRes3.m_iOffset == 0)
					{
						RefreshOriginalScrollViewPos();
					}
					// Countdown of extra pages. With 12 received requests, m_iReSendCnt is 2. Mail
					// replies take it to 1, then 0, and the third reply clears m_IsReSend.
					if(m_IsReSend == true)
					{
						Debug.Log(" res_mail_header_s_u m_IsReSend" +m_iReSendCnt);
						if(m_iReSendCnt == 0)
						{
					
							m_IsReSend = false;	
							Debug.Log(" m_IsReSend m_IsRequesting" + m_IsReSend +" "+ m_IsRequesting);
						}
						else m_iReSendCnt -=1;
					}	

				}
				m_IsRequesting		= false;
				if(m_eSelected == eMail.MAIL_NOTICE)
					UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
				else if(m_eSelected == eMail.MAIL_FRIEND_REQ)
					UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

							m_iLoadingCnt-=1;
				break;

			case prot.ru.game.PROT_RES_FRIEND_REQ:
				{
					//--수신
					res_friend_request_s_u pRes7 = pRes as res_friend_request_s_u;
					// 요청 카운터 업데이트.

					m_iCount = pRes7.m_iReqCount;

					// The request-count reply sets the label directly.
					m_pReqCount.text = m_iCount+"/20";
					m_iLoadingCnt-=1;
				}
				break;

			case prot.ru.game.PROT_RES_USER_FIND_FROM_REQ:
				{
					//--수신
					res_user_find_from_request_s_u pRes4 = pRes as res_user_find_from_request_s_u;
					if( pRes4.m_eRes == define.eResult.SUCCESS ) 
					{
						User pUser = m_pFW.GetMy();

						// 받은 요청 리스트 탭일 경우.			
						if( m_iCurTab == 1 ) 
						{
							
							// Integer division sets paging: 12 entries give 2 extra pages, while
							// fewer than 5 give none and leave m_IsReSend unchanged.
							m_iRevCount = pRes4.m_iCount;
							if(pRes4.m_iCount/5 > 0)
							{
								m_iReSendCnt = pRes4.m_iCount/5;
								m_IsReSend = true;
							}

							if(m_iRevCount == 0 && m_eSelected == define.eMail.MAIL_FRIEND_REQ) 
							{
								m_pNoReqText.SetActive(true);
								m_pNoReqText.GetComponent<UILabel>().text = ( "받은 요청이 없습니다." );

							UiMgr.ins.SetVisible(eUI.NetWaitUI, false);

							}
							else
							{
								m_pNoReqText.SetActive(false);
								if(m_eSelected == define.eMail.MAIL_FRIEND_REQ)
									m_pScrollView2.SetActive(true);
							}

							m_IsWait = false;
						}
						// 보낸 요청 리스트 탭일 경우.
						else if( m_iCurTab == 2 ) 
						{
							Debug.Log("mcount    " +pRes4.m_iCount + "pReq3.m_iOffset " + pRes4.m_iOffset);
							// A tab-2 reply is used only when its offset is 2, so a late
							// received-list reply after a tab switch does not overwrite the sent
							// count.
							if(pRes4.m_iOffset == 2)
							{
								m_iReqCount = pRes4.m_iCount;
								m_pReqCount.text = (m_iReqCount).ToString() + "/20";


								if(m_iReqCount == 0 && m_eSelected == define.eMail.MAIL_FRIEND_REQ) 
								{	
									m_pNoReqText.SetActive(true);
									m_pNoReqText.GetComponent<UILabel>().text = ( "보낸 요청이 없습니다." );
								}
								else
								{
									m_pScrollView2.SetActive(true);
								}
								m_IsWait = false;
							}
						}
						// Both rebuilds run on success for either tab. The scroll views are reset
						// afterwards so the new rows start at the top.
						RefreshUserRequestList();
						RefreshOriginalScrollViewPos();
						RefreshOriginalScrollViewPos();
					}
					
					UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
				    
					m_iLoadingCnt-=1;
				}
				break;

		case prot.ru.game.PROT_RES_FRIEND_REQ_CANCEL:
				{
					//--수신
					res_friend_request_cancel_s_u pRes4 = pRes as res_friend_request_cancel_s_u;
						
					// The count is decremented here, and the sent list (offset 2) is then
					// requested again so the rows match the server.
					m_iReqCount-=1;
					m_pReqCount.text = (m_iReqCount).ToString() + "/20";
					if(m_iReqCount == 0) {
						m_pNoReqText.GetComponent<UILabel>().text = ( "보낸 요청이 없습니다." );
						m_pNoReqText.SetActive(true);
					}
					else {
							m_pNoReqText.SetActive(false);
					}

					WebNetExtend 			pWeb = m_pFW.GetWebNet();
					// 서버 통신으로 데이터를 요청한다. - (보낸 요청)
					req_user_find_from_request_u_s 	pReq2 = req_user_find_from_request_u_s.GetInstance();
					pReq2.m_pAccount		= Preference.GetAccountId();
					pReq2.m_pPassword		= Preference.GetAccountPw();
					pReq2.m_iOffset			= 2;

					pWeb.Send_req_user_find_from_request_u_s(pReq2);
					UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
					RefreshUserRequestList();
					m_iLoadingCnt-=1;
					m_IsWait = false;
				}
				break;

			case prot.ru.game.PROT_RES_FRIEND_LIST:
				{
					//--수신
					res_friend_list_s_u pRes5 = res_friend_list_s_u.GetInstance();
					Debug.Log("res_friend_list_s_u ");

					if( pRes5.m_eRes == define.eResult.SUCCESS ) 
					{
						User pUser = m_pFW.GetMy();
						pUser.SetTotalFriendCount( pRes5.m_iTotalFriendCount );					
						m_pFriendCount.text = pUser.GetTotalFriendCount().ToString() + "/" + define.MAX_FRIEND_COUNT;
					}

				// The overlay is forced on only while this screen is visible in friend-request
				// mode. OnUpdate will still replace it from m_IsWait on the next frame.
				if(UiMgr.ins.IsVisible(eUI.FriendMailListUI))
					if(m_eSelected == define.eMail.MAIL_FRIEND_REQ)
						UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
				m_iLoadingCnt-=1;
				}
				break;
			}
		}
	}

	#endregion
	/// <summary>
	/// Sends a friend-list request only in friend-request mode, and its reply updates the
	/// friend-count label. It is called from SetSelectTab, the refresh button and accept replies.
	/// </summary>
	public void DoCheckFriendCount() 
	{
		Debug.Log("DoCheckFriendCount()");
		if(m_eSelected == define.eMail.MAIL_FRIEND_REQ)
		{
			WebNetExtend 			pWeb = m_pFW.GetWebNet();
			req_friend_list_u_s 	pReq = req_friend_list_u_s.GetInstance();
			pReq.m_pAccount		= Preference.GetAccountId();
			pReq.m_pPassword	= Preference.GetAccountPw();
			pReq.m_iOffset		= 0;
			pWeb.Send_req_friend_list_u_s(pReq);
		}
	}
	#endregion
}
