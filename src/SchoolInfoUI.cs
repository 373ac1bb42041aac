/*
 * Shows one school's header and a paged, scrollable list of its members, and lets the player join,
 * leave, edit the description, or visit or kick members. UpdateContents sends a header request for
 * the selected school serial. OnRecv chains that response into a member-list request at offset 0,
 * and the member-list response calls Refresh, which fills the labels from saved data and reuses or
 * clones row elements. OnUpdate requests further pages when the scroll bar reaches its end,
 * guarded by m_IsRequesting, and counts heart timers down once per accumulated second.
 * SetSelectedSchoolSerial must be called before UpdateContents, because an invalid serial makes
 * UpdateContents and Refresh return at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class SchoolInfoUI : UI
{
	/// <summary>
	/// One member row. It holds references to the cloned row's child widgets, looked up once in
	/// CreateElem, plus the user serial of the member it currently shows, which
	/// GetElemFromUserSerial uses to map heart ticks back onto rows.
	/// </summary>
	private class Elem
	{
		public GameObject m_pContainer;
		public UILabel m_pName;
		public UILabel m_pLv;
		public UILabel m_pCoin;
		public UILabel m_pGrade;
		public GameObject m_pHeartIcon;
		public UILabel m_pHeartCount;
		public UILabel m_pShowOffVs;
		public UILabel m_pSchoolVs;
		public GameObject m_pSchoolMaster;
		public GameObject m_pLevelStar;
		public GameObject m_pIcon;

		public GameObject m_pMenuBtn;
		public GameObject m_pMenuDiableBtn;

		/// <summary>
		/// Starts invalid, so a freshly cloned row matches no member until Refresh assigns one.
		/// </summary>
		public long m_lUserSerial = define.INVALID_SERIAL;
	}

	private UIScrollBar m_pScrollBar;
	private UITable m_pTable;
	private GameObject m_pElemSrc;
	private GameObject m_pScrollView;
	private GameObject m_pJoinBtn;
	private GameObject m_pLeaveBtn;
	private GameObject m_pWaitBtn;
	private GameObject m_pPrevBtn;

	private UILabel m_pSchoolName;
	private UILabel m_pSchoolDesc;
	private UILabel m_pVs;
	private UILabel m_pWeekCoin;
	private UILabel m_pTotalCoin;
	private UILabel m_pMemberCount;

	private GameObject m_pMenuLayer;
	private GameObject m_pOwnerMenuLayer;
	private GameObject m_pVisitBtn;
	private GameObject m_pOwnerVisitBtn;
	private GameObject m_pOwnerKickBtn;

	private GameObject m_pScreenTouchBtn;

	private GameObject m_pEditBtn;
	private UIInput m_pEditDesc;
	private GameObject m_pEditOkBtn;
	private GameObject m_pEditCancelBtn;

	/// <summary>
	/// Pool of rows. Refresh appends to it and nothing removes from it; rows beyond the current
	/// member count are only hidden.
	/// </summary>
	private List<Elem> m_tElem = new List<Elem>();

	private UISprite m_pEmblem;

	/// <summary>
	/// Set when OnUpdate sends a next-page request, and cleared by the member-list response or by
	/// ResetContents, so OnUpdate keeps at most one page request outstanding.
	/// </summary>
	private bool m_IsRequesting;
	/// <summary>
	/// Assigned in Refresh, cast from the long school serial, only when the player is the school's
	/// master. The edit OK button sends it as the school serial of the description edit.
	/// </summary>
	private int m_iSchoolSerial;
	/// <summary>
	/// Frame time accumulated by OnUpdate and drained in whole seconds to tick the heart timers.
	/// </summary>
	private float m_fAccumSec;

	/// <summary>
	/// Captured in Init together with the clip offset below, as the rest position of the scroll
	/// view. RefreshOriginalScrollViewPos and UpdateContents restore both to return the list to its
	/// top.
	/// </summary>
	private Vector3 m_OriginalScrollViewLPos = Vector3.zero;
	private Vector2 m_fScrollViewPanelOffset = Vector2.zero;

	/// <summary>
	/// The school being shown. INVALID_SERIAL means none, and then UpdateContents, Refresh and the
	/// join and leave buttons do nothing.
	/// </summary>
	private long m_lSelectedSchoolSerial = define.INVALID_SERIAL;

	public SchoolInfoUI() : base()
	{

	}

	/// <summary>
	/// Looks up every widget by child name and must run before any other member, since every field
	/// used later is assigned here. The template row is hidden so that only its clones appear in
	/// the table, and the menu layers and edit widgets stay hidden until OnClick or Refresh shows
	/// them.
	/// </summary>
	public override void Init()
	{
		base.Init();

		m_pScrollBar = Find.FindChildComponentScrollBar(gameObject, "Scroll Bar");

		m_pScrollView = Find.FindChildObject(gameObject, "ScrollView");

		m_OriginalScrollViewLPos = m_pScrollView.transform.localPosition;
		m_fScrollViewPanelOffset = m_pScrollView.GetComponent<UIPanel>().clipOffset;


		m_pTable = Find.FindChildComponentTable(gameObject, "Table");

		m_pElemSrc = Find.FindChildObject(m_pTable.gameObject, "Elem");
		m_pElemSrc.SetActive(false);

		m_pJoinBtn = Find.FindChildObject(gameObject, "JoinBtn");
		m_pLeaveBtn = Find.FindChildObject(gameObject, "LeaveBtn");
		m_pWaitBtn = Find.FindChildObject(gameObject, "WaitBtn");
		
		m_pPrevBtn = Find.FindChildObject(gameObject, "PrevBtn");

		m_pSchoolName = Find.FindChildComponentLabel(gameObject, "SchoolName");
		m_pSchoolDesc = Find.FindChildComponentLabel(gameObject, "SchoolDesc");
		m_pVs = Find.FindChildComponentLabel(gameObject, "Vs");
		m_pWeekCoin = Find.FindChildComponentLabel(gameObject, "WeekCoin");
		m_pTotalCoin = Find.FindChildComponentLabel(gameObject, "TotalCoin");
		m_pMemberCount = Find.FindChildComponentLabel(gameObject, "MemberCount");

		m_pMenuLayer = Find.FindChildObject(gameObject, "MenuLayer");
		m_pVisitBtn = Find.FindChildObject(m_pMenuLayer, "VisitBtn");
		m_pMenuLayer.SetActive(false);

		m_pOwnerMenuLayer = Find.FindChildObject(gameObject, "OwnerMenuLayer");
		m_pOwnerVisitBtn = Find.FindChildObject(m_pOwnerMenuLayer, "VisitBtn");
		m_pOwnerKickBtn = Find.FindChildObject(m_pOwnerMenuLayer, "KickBtn");
		m_pOwnerMenuLayer.SetActive(false);

		m_pEditBtn = Find.FindChildObject(gameObject, "EditBtn");
		m_pEditBtn.SetActive(false);
		m_pEditDesc = Find.FindChildComponentInput(gameObject, "DescInput");
		m_pEditDesc.gameObject.SetActive(false);
		m_pEditOkBtn = Find.FindChildObject(gameObject, "OkBtn");
		m_pEditCancelBtn = Find.FindChildObject(gameObject, "CancelBtn");
		m_pEditOkBtn.SetActive(false);
		m_pEditCancelBtn.SetActive(false);

		m_pEmblem = Find.FindChildComponentSprite(gameObject, "Emblem");

		m_pScreenTouchBtn = Find.FindChildObject(gameObject, "ScreenTouchBtn");
	}

	/// <summary>
	/// Returns the view to its empty state: header labels show "-", buttons, menus, edit widgets,
	/// the emblem and all rows are hidden, and the scroll view is back at its origin. It also
	/// clears the selected serial, so SetSelectedSchoolSerial has to be called again before
	/// UpdateContents.
	/// </summary>
	public override void ResetContents()
	{
		m_lSelectedSchoolSerial = define.INVALID_SERIAL;

		m_pSchoolName.text = "-";
		m_pSchoolDesc.text = "-";
		m_pVs.text = "-";
		m_pWeekCoin.text = "-";
		m_pTotalCoin.text = "-";
		m_pMemberCount.text = "-";

		m_pJoinBtn.SetActive(false);
		m_pWaitBtn.SetActive(false);
		m_pLeaveBtn.SetActive(false);
		m_pPrevBtn.SetActive(false);

		RefreshOriginalScrollViewPos();

		m_pMenuLayer.SetActive(false);
		m_pOwnerMenuLayer.SetActive(false);
		m_pEditBtn.SetActive(false);

		m_pEditDesc.gameObject.SetActive(false);
		m_pEditOkBtn.SetActive(false);
		m_pEditCancelBtn.SetActive(false);

		m_pEmblem.gameObject.SetActive(false);

		// instantTween is set before value is cleared so each toggle snaps off without playing its
		// transition.
		for (int i = 0; i < m_tElem.Count; ++i)
		{
			var coll = m_tElem[i].m_pMenuBtn.GetComponent<UIToggle>();
			coll.instantTween = true;
			coll.value = false;
		}

		for (int i = 0; i < m_tElem.Count; ++i)
		{
			var elem = m_tElem[i];
			if (elem.m_pContainer.activeSelf)
				elem.m_pContainer.SetActive(false);
		}

		m_IsRequesting = false;
	}

	public void ShowBackBtn(bool Is)
	{
		m_pPrevBtn.SetActive(Is);
	}

	/// <summary>
	/// Sets the school that UpdateContents requests and Refresh displays.
	/// </summary>
	public void SetSelectedSchoolSerial(long lSchoolSerial)
	{
		m_lSelectedSchoolSerial = lSchoolSerial;
	}

	public long GetSelectedSchoolSerial()
	{
		return m_lSelectedSchoolSerial;
	}

	/// <summary>
	/// Runs every frame. While visible, it watches the scroll bar to load the next page.
	/// Independent of visibility, it decrements every member's heart timers once per elapsed
	/// second.
	/// </summary>
	protected override void OnUpdate(float dt)
	{
		m_fAccumSec += dt;

		if (IsVisible())
		{
			// Keeps the scroll bar almost fully transparent while its value is still read below.
			m_pScrollBar.alpha = 0.001f;

			// A value of 1 means the list is scrolled to the bottom. The next page is requested
			// only if the saved member list reports that the server has more.
			if (m_pScrollBar.value >= 1.0f)
			{
				var pSchoolMemberList = m_pFW.GetSave(define.eSave.SCHOOL_MEMBER_LIST) as SchoolMemberList;
				if (pSchoolMemberList.IsExistNextSchoolMemberListFromServer())
				{
					if (!m_IsRequesting)
					{
						m_IsRequesting = true;

						var pWebNet = m_pFW.GetWebNet();

						var pReq = req_school_member_list_u_s.GetInstance();
						pReq.m_pAccount = Preference.GetAccountId();
						pReq.m_pPassword = Preference.GetAccountPw();
						// The saved list supplies the offset of the next page. The
						// PROT_RES_SCHOOL_MEMBER_LIST response then refreshes the rows and clears
						// m_IsRequesting.
						pReq.m_iOffset = pSchoolMemberList.GetNextOffset();
						pReq.m_lSchoolSerial = m_lSelectedSchoolSerial;

						pWebNet.Send_req_school_member_list_u_s(pReq);
						UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
					}
				}
			}
		}

		// A loop rather than an if, so that long frames catch up. For example, an accumulated 2.3
		// s runs two ticks and leaves 0.3 s.
		while(m_fAccumSec >= 1.0f)
		{
			m_fAccumSec -= 1.0f;

			var pMemberList = m_pFW.GetSave(define.eSave.SCHOOL_MEMBER_LIST) as SchoolMemberList;
			for(int i=0; i<pMemberList.GetCount(); ++i)
			{
				var Member = pMemberList.Get(i);
				
				int iHeartCount = 0;
				// Each slot holds the seconds left on one heart. Positive slots lose 1, and a slot
				// that reaches 0 is clamped and not counted. For example, {3, 1, 0} becomes {2, 0,
				// 0} and yields a count of 1.
				for(int j=0; j<Member.m_iLeftHeartTime.Length; ++j)
				{
					if (Member.m_iLeftHeartTime[j] <= 0)
						continue;

					Member.m_iLeftHeartTime[j]--;
					if (Member.m_iLeftHeartTime[j] <= 0) 
					{
						Member.m_iLeftHeartTime[j] = 0;
						continue;
					}
					++iHeartCount;
				}
				
				// The timers are decremented even when no row shows this member. Only rows found
				// by serial get their label updated.
				var pElem = GetElemFromUserSerial(Member.m_lUserSerial);
				if(null != pElem)
				{
					if(iHeartCount > 0)
					{
						pElem.m_pHeartCount.text = iHeartCount.ToString();
					}
					else
					{
						// When the count drops to 0, the heart icon and count label are hidden.
						// The per-slot icons under m_pIcon are set only by Refresh.
						if(pElem.m_pHeartIcon.activeSelf)
						{
							pElem.m_pHeartIcon.SetActive(false);
							pElem.m_pHeartCount.gameObject.SetActive(false);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Linear search that returns the first row whose serial matches, or null.
	/// </summary>
	private Elem GetElemFromUserSerial(long lUserSerial)
	{
		for(int i=0; i<m_tElem.Count; ++i)
		{
			if (lUserSerial == m_tElem[i].m_lUserSerial)
				return m_tElem[i];
		}
		return null;
	}

	/// <summary>
	/// Scrolls the list back to its top. An enabled SpringPanel is turned off first, since NGUI's
	/// SpringPanel keeps moving the panel toward its target and would undo the reset. Then the
	/// position and clip offset are restored and the scroll bar is set to 0.
	/// </summary>
	public void RefreshOriginalScrollViewPos()
	{
		var springPanel = m_pScrollView.GetComponent<SpringPanel>();
		if (null != springPanel && springPanel.enabled)
			springPanel.enabled = false;
		m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
		m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;

		m_pScrollBar.value = 0.0f;
	}

	/// <summary>
	/// Snaps the scroll view back to its origin, then requests the header of the selected school.
	/// The player's own school uses req_school_u_s and any other school uses req_school_detail_u_s;
	/// either response leads OnRecv to fetch the member list. The NetWaitUI shown here is hidden by
	/// the member-list response.
	/// </summary>
	public override void UpdateContents()
	{
		base.UpdateContents();
		
		m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
		m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;

		User pUser = m_pFW.GetMy();
		var pWebNet = m_pFW.GetWebNet();

		if(define.INVALID_SERIAL == m_lSelectedSchoolSerial)
		{
			return;
		}

		if (pUser.GetSchoolSerial() == m_lSelectedSchoolSerial)
		{
			var pReq = req_school_u_s.GetInstance();
			pReq.m_pAccount = Preference.GetAccountId();
			pReq.m_pPassword = Preference.GetAccountPw();
			pReq.m_lSchoolSerial = m_lSelectedSchoolSerial;

			pWebNet.Send_req_school_u_s(pReq);
			UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
		}
		else
		{
			var pReq = req_school_detail_u_s.GetInstance();
			pReq.m_pAccount = Preference.GetAccountId();
			pReq.m_pPassword = Preference.GetAccountPw();
			pReq.m_lSchoolSerial = m_lSelectedSchoolSerial;

			pWebNet.Send_req_school_detail_u_s(pReq);
			UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
		}
	}

	/// <summary>
	/// OnClick reparents the menu layers under the clicked row's menu button, so passing a layer's
	/// current parent here finds the row that the visit and kick buttons act on.
	/// </summary>
	private Elem GetElemFromMenuBtn(GameObject pBtn)
	{
		for(int i=0; i<m_tElem.Count; ++i)
		{
			if (pBtn == m_tElem[i].m_pMenuBtn)
				return m_tElem[i];
		}
		return null;
	}

	/// <summary>
	/// Redraws everything from saved data without any network call. The header comes from the User
	/// for the player's own school and from the SCHOOL_LIST save for any other school. If neither
	/// has it, a warning is logged and the previous display is left unchanged.
	/// </summary>
	public void Refresh()
	{
		if (define.INVALID_SERIAL == m_lSelectedSchoolSerial)
		{
			return;
		}

		var pUser = m_pFW.GetMy();
		var pText = m_pFW.GetText();
		
		SchoolHeader pSchool = null;
		if(m_lSelectedSchoolSerial ==  pUser.GetSchoolSerial())
		{
			pSchool = pUser.GetSchool();
		}
		else
		{
			var pSchoolList = m_pFW.GetSave(define.eSave.SCHOOL_LIST) as SchoolList;
			pSchool = pSchoolList.GetFromSchoolSerial(m_lSelectedSchoolSerial);
		}

		if(null == pSchool)
		{
			Debug.LogWarning("if(null == pSchool)");
			return;
		}

		m_pSchoolName.text = pSchool.m_pNickName;					
		m_pWeekCoin.text = Func.GetCommaNumber(pSchool.m_lWeekCoin);
		// For example, 5 wins and 3 losses produce "5" + WIN + " " + "3" + LOSE, with the two
		// words taken from the text table.
		m_pVs.text = pSchool.m_sWin + pText.m_Text.WIN + " " + pSchool.m_sLose + pText.m_Text.LOSE;
		m_pTotalCoin.text = Func.GetCommaNumber(pSchool.m_lTotalCoin);
		// The current member count over the fixed maximum, for example "12/" followed by
		// MAX_SCHOOL_MEMBER.
		m_pMemberCount.text = pSchool.m_bMemberCount + "/" + define.MAX_SCHOOL_MEMBER;
		
		var pEmblemTable = m_pFW.GetSave(define.eSave.EMBLEM) as EmblemTable;
		var pEmblem = pEmblemTable.GetProfile(pSchool.m_bEmblemCode);
		m_pEmblem.spriteName = pEmblem.icon;
		m_pEmblem.gameObject.SetActive(true);

		int iElemCount = 0;
		var pSchoolMemberList = m_pFW.GetSave(define.eSave.SCHOOL_MEMBER_LIST) as SchoolMemberList;
		// The player's own school takes its description from the User. Any other school takes it
		// from the saved member list, which the member-list response fills.
		if (m_lSelectedSchoolSerial == pUser.GetSchoolSerial())
			m_pSchoolDesc.text = pUser.GetSchoolDesc();
		else
			m_pSchoolDesc.text = pSchoolMemberList.GetDesc();

		// Only the school's master gets the edit button, and only then is m_iSchoolSerial assigned
		// for the description edit.
		if(pSchool.m_lUserSerial == pUser.GetUserSerial())
		{
			m_iSchoolSerial = (int)pSchool.m_lSchoolSerial;
			m_pEditBtn.SetActive(true);
		}

		// Rows are reused in order, and a new row is cloned only when members outnumber rows. For
		// example, 3 existing rows and 5 members clone rows named e_3 and e_4.
		for (int i=0; i<pSchoolMemberList.GetCount(); ++i)
		{
			var pMember = pSchoolMemberList.Get(i);

			if (iElemCount >= m_tElem.Count)
				m_tElem.Add(CreateElem(m_pTable.gameObject, "e_" + iElemCount));

			var pElem = m_tElem[iElemCount++];
			if(!pElem.m_pContainer.activeSelf)
				pElem.m_pContainer.SetActive(true);
			pElem.m_pName.text = pMember.m_pNickName;
			pElem.m_pLv.text = pMember.m_bLv.ToString();
			pElem.m_lUserSerial = pMember.m_lUserSerial;
			pElem.m_pCoin.text = Func.GetCommaNumber(pMember.m_iWeekCoin);
			pElem.m_pShowOffVs.text = pMember.m_iShowOffWin + pText.m_Text.WIN + " " + pMember.m_iShowOffLose + pText.m_Text.LOSE;
			pElem.m_pSchoolVs.text = pMember.m_iSchoolVsWin + pText.m_Text.WIN + " " + pMember.m_iSchoolVsLose + pText.m_Text.LOSE;
			
			// The master's row shows the master badge and every other row shows the level star.
			// The grade label is hidden on every row.
			if(pMember.m_lUserSerial == pSchool.m_lUserSerial)
			{
				pElem.m_pGrade.gameObject.SetActive(false);
				pElem.m_pSchoolMaster.SetActive(true);
				pElem.m_pLevelStar.SetActive(false);
			}
			else
			{
				pElem.m_pGrade.gameObject.SetActive(false);
				pElem.m_pSchoolMaster.SetActive(false);
				pElem.m_pLevelStar.SetActive(true);
			}

			// The icon's first four children are cleared, then child j is shown for each heart
			// slot j with time left. This indexes m_pIcon's children by slot, so the icon needs a
			// child for each slot.
			for(int j=0; j<4; ++j)
				pElem.m_pIcon.transform.GetChild(j).gameObject.SetActive(false);

			int iHeartCount = 0;
			for (int j = 0; j < pMember.m_iLeftHeartTime.Length; ++j)
			{
				if(pMember.m_iLeftHeartTime[j] > 0)
				{
					pElem.m_pIcon.transform.GetChild(j).gameObject.SetActive(true);
					++iHeartCount;
				}
			}
				
			// The count label is always written, but the heart icon and count are only toggled
			// when their visibility actually has to change.
			pElem.m_pHeartCount.text = iHeartCount.ToString();
			if(iHeartCount > 0)
			{
				if (!pElem.m_pHeartIcon.gameObject.activeSelf)
				{
					pElem.m_pHeartIcon.gameObject.SetActive(true);
					pElem.m_pHeartCount.gameObject.SetActive(true);
				}
			}
			else
			{
				if(pElem.m_pHeartIcon.gameObject.activeSelf)
				{
					pElem.m_pHeartIcon.gameObject.SetActive(false);
					pElem.m_pHeartCount.gameObject.SetActive(false);
				}
			}

			// Member menus can be opened only when viewing the player's own school; other schools
			// show the disabled placeholder. The player's own row, checked next, gets neither.
			if (pSchool.m_lSchoolSerial == pUser.GetSchoolSerial())
			{
				pElem.m_pMenuBtn.SetActive(true);
				pElem.m_pMenuDiableBtn.SetActive(false);
			}
			else
			{
				pElem.m_pMenuBtn.SetActive(false);
				pElem.m_pMenuDiableBtn.SetActive(true);
			}

			if(pUser.GetUserSerial() == pMember.m_lUserSerial)
			{
				pElem.m_pMenuBtn.SetActive(false);
				pElem.m_pMenuDiableBtn.SetActive(false);
			}			
		}

		// Rows left over from a longer earlier list are hidden, not destroyed.
		if (iElemCount < m_tElem.Count)
		{
			for (int i = iElemCount; i < m_tElem.Count; ++i)
			{
				var elem = m_tElem[i];
				if (elem.m_pContainer.activeSelf)
					elem.m_pContainer.SetActive(false);
			}
		}

		// Asks the UITable to lay the visible rows out again on its next update.
		m_pTable.repositionNow = true;

		// Any open menu is closed and every set toggle is cleared, since the rows may now show
		// different members.
		if(m_pMenuLayer.activeSelf)
			m_pMenuLayer.SetActive(false);
		if (m_pOwnerMenuLayer.activeSelf)
			m_pOwnerMenuLayer.SetActive(false);

		for(int i=0; i<m_tElem.Count; ++i)
		{
			var coll = m_tElem[i].m_pMenuBtn.GetComponent<UIToggle>();
			if (coll.value)
			{
				coll.instantTween = true;
				coll.value = false;
			}
		}

		// A player already in a school sees Leave only on their own school and no button
		// elsewhere. A player without a school sees Wait if their pending join request targets
		// this school, and Join otherwise.
		if (pUser.IsExistSchool())
		{
			if (pUser.GetSchoolSerial() == pSchool.m_lSchoolSerial)
			{
				m_pLeaveBtn.SetActive(true);
				m_pJoinBtn.SetActive(false);
				m_pWaitBtn.SetActive(false);
			}
			else
			{
				m_pLeaveBtn.SetActive(false);
				m_pJoinBtn.SetActive(false);
				m_pWaitBtn.SetActive(false);
			}
		}
		else
		{
			if (pUser.GetJoinRequestingSchoolSerial() == m_lSelectedSchoolSerial)
			{
				m_pLeaveBtn.SetActive(false);				
				m_pJoinBtn.SetActive(false);				
				m_pWaitBtn.SetActive(true);
			}
			else
			{
				m_pLeaveBtn.SetActive(false);
				m_pJoinBtn.SetActive(true);				
				m_pWaitBtn.SetActive(false);
			}
		}

		// Pulls the value just below 1 so that OnUpdate does not request another page until the
		// player scrolls to the end again.
		if (m_pScrollBar.value >= 1.0f)
			m_pScrollBar.value = 0.99f;
	}

	/// <summary>
	/// The template is activated only for Instantiate, so the clone starts active while the
	/// template stays hidden. The local transform is saved before reparenting and reapplied
	/// afterwards, because assigning transform.parent keeps the world transform and would change
	/// the local values.
	/// </summary>
	private Elem CreateElem(GameObject pParent, string pName)
	{
		m_pElemSrc.SetActive(true);
		var pClone = GameObject.Instantiate(m_pElemSrc) as GameObject;
		m_pElemSrc.SetActive(false);

		Vector3 Pos = pClone.transform.localPosition;
		Quaternion Rot = pClone.transform.localRotation;
		Vector3 Scale = pClone.transform.localScale;

		pClone.transform.parent = pParent.transform;
		pClone.transform.localPosition = Pos;
		pClone.transform.localRotation = Rot;
		pClone.transform.localScale = Scale;
		pClone.name = pName;

		var pElem = new Elem();
		pElem.m_pContainer = pClone;
		pElem.m_pLv = Find.FindChildComponentLabel(pClone, "Lv");
		pElem.m_pName = Find.FindChildComponentLabel(pClone, "Name");
		pElem.m_pCoin = Find.FindChildComponentLabel(pClone, "Coin");
		pElem.m_pMenuBtn = Find.FindChildObject(pClone, "MenuBtn");
		pElem.m_pMenuDiableBtn = Find.FindChildObject(pClone, "MenuDiableBtn");
		pElem.m_pGrade = Find.FindChildComponentLabel(pClone, "Grade");
		pElem.m_pHeartIcon = Find.FindChildObject(pClone, "HeartIcon");
		pElem.m_pHeartCount = Find.FindChildComponentLabel(pClone, "HeartCount");
		pElem.m_pShowOffVs = Find.FindChildComponentLabel(pClone, "ShowOffVs");
		pElem.m_pSchoolVs = Find.FindChildComponentLabel(pClone, "SchoolVs");
		pElem.m_pSchoolMaster = Find.FindChildObject(pClone, "School_Master");
		pElem.m_pLevelStar = Find.FindChildObject(pClone, "LevelStar");
		pElem.m_pIcon = Find.FindChildObject(pClone, "Icon");

		return pElem;
	}

	/// <summary>
	/// Dispatches on the clicked object. The final else branch treats any other click as a possible
	/// row menu button.
	/// </summary>
	public override void OnClick(GameObject over)
	{
		// The full-screen touch button closes whichever menu layer is open and clears the set
		// toggles.
		if(m_pScreenTouchBtn == over)
		{
			if(m_pMenuLayer.activeSelf)
			{
				m_pMenuLayer.SetActive(false);
				for (int i = 0; i < m_tElem.Count; ++i)
				{
					var coll = m_tElem[i].m_pMenuBtn.GetComponent<UIToggle>();
					if (coll.value)
					{
						coll.instantTween = true;
						coll.value = false;
					}
				}
			}

			if(m_pOwnerMenuLayer.activeSelf)
			{
				m_pOwnerMenuLayer.SetActive(false);
				for (int i = 0; i < m_tElem.Count; ++i)
				{
					var coll = m_tElem[i].m_pMenuBtn.GetComponent<UIToggle>();
					if (coll.value)
					{
						coll.instantTween = true;
						coll.value = false;
					}
				}
			}
		}
		else if(m_pVisitBtn == over)
		{
			// The target row is found through the menu layer's current parent. Its member serial
			// is sent, and the response is handled in OnRecv under PROT_RES_SCHOOL_MEMBER_VISIT.
			var pFocus = GetElemFromMenuBtn(m_pMenuLayer.transform.parent.gameObject);
			if (null == pFocus)
			{
				Debug.LogWarning("if(null == pFocus)");
				return;
			}

			var pWebNet = m_pFW.GetWebNet();

			var pReq = req_school_member_visit_u_s.GetInstance();
			pReq.m_pAccount = Preference.GetAccountId();
			pReq.m_pPassword = Preference.GetAccountPw();
			pReq.m_lUserSerial = pFocus.m_lUserSerial;

			pWebNet.Send_req_school_member_visit_u_s(pReq);
			UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
		}
		else if(m_pOwnerVisitBtn == over)
		{
			var pFocus = GetElemFromMenuBtn(m_pOwnerMenuLayer.transform.parent.gameObject);
			if (null == pFocus)
			{
				Debug.LogWarning("if(null == pFocus)");
				return;
			}

			var pWebNet = m_pFW.GetWebNet();

			var pReq = req_school_member_visit_u_s.GetInstance();
			pReq.m_pAccount = Preference.GetAccountId();
			pReq.m_pPassword = Preference.GetAccountPw();
			pReq.m_lUserSerial = pFocus.m_lUserSerial;
			pWebNet.Send_req_school_member_visit_u_s(pReq);
			UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
		}
		else if(m_pEditBtn == over)
		{
			// Enters edit mode: the input is seeded with the description currently shown, and the
			// edit button is swapped for the input and its OK and Cancel buttons.
			m_pEditDesc.text = m_pSchoolDesc.text;
			m_pEditBtn.SetActive(false);
			m_pEditDesc.gameObject.SetActive(true);
			m_pEditOkBtn.SetActive(true);
			m_pEditCancelBtn.SetActive(true);
		}
		else if(m_pEditOkBtn == over)
		{
			var pText = m_pFW.GetText();
			var sDesc = m_pEditDesc.value.Trim();
			// The trimmed description must be 1 to 64 characters. For example, "   " trims to
			// length 0 and shows the INVALID_DESC box instead of sending.
			if(sDesc.Length <= 0 || sDesc.Length > 64)
			{
				m_pFW.PopMsgBox(pText.m_Text.INVALID_DESC, MsgBoxUI.eBtnType.OK, ()=>{
					MsgBoxUI.ins.SetVisible(false);
				}, null);
				return;
			}

			var pWebNet = m_pFW.GetWebNet();

			var pReq = req_school_desc_edit_u_s.GetInstance();
			pReq.m_pAccount = Preference.GetAccountId();
			pReq.m_pPassword = Preference.GetAccountPw();
			pReq.m_pSchoolSerial = m_iSchoolSerial;
			pReq.m_pSchoolDesc = sDesc;
			Debug.Log(pReq.m_pAccount + " name " + m_pSchoolName.text + "  dd " + sDesc + "m_iSchoolSerial" + m_iSchoolSerial);
			pWebNet.Send_req_school_desc_edit_u_s(pReq);
			UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
		}
		else if(m_pEditCancelBtn == over)
		{
			// Leaves edit mode without sending anything; the description label keeps its previous
			// text.
			m_pEditBtn.SetActive(true);
			m_pEditDesc.gameObject.SetActive(false);
			m_pEditOkBtn.SetActive(false);
			m_pEditCancelBtn.SetActive(false);
		}
		else if(m_pOwnerKickBtn == over)
		{
			// Kicking asks for confirmation first. The request is sent only from the OK callback,
			// which captures pFocus for the member serial.
			var pFocus = GetElemFromMenuBtn(m_pOwnerMenuLayer.transform.parent.gameObject);
			if (null == pFocus)
			{
				Debug.LogWarning("if(null == pFocus)");
				return;
			}

			var pSchoolMemberList = m_pFW.GetSave(define.eSave.SCHOOL_MEMBER_LIST) as SchoolMemberList;
			var pMember = pSchoolMemberList.GetFromUserSerial(pFocus.m_lUserSerial);
			if(null == pMember)
			{
				Debug.LogWarning("if(null == pMember)");
			}
			var pText = m_pFW.GetText();

			m_pFW.PopMsgBox(pText.m_Text.WHO_REALLY_KICK, MsgBoxUI.eBtnType.OK_AND_CANCEL, ()=>{
				MsgBoxUI.ins.SetVisible(false);

				var pWebNet = m_pFW.GetWebNet();
				var pReq = req_school_member_kick_u_s.GetInstance();
				pReq.m_pAccount = Preference.GetAccountId();
				pReq.m_pPassword = Preference.GetAccountPw();
				pReq.m_lUserSerial = pFocus.m_lUserSerial;
				pWebNet.Send_req_school_member_kick_u_s(pReq);
				UiMgr.ins.SetVisible(eUI.NetWaitUI, true);		
			}, ()=>{
				MsgBoxUI.ins.SetVisible(false);
			});
		}
		else if(m_pPrevBtn == over)
		{
			// Blanks the rows and clears the saved member list before returning to SchoolFindUI,
			// so the next school opened starts from an empty list.
			ResetScrollViewData();

			SetVisible(false);
			UiMgr.ins.SetVisible(eUI.SchoolFindUI, true);
		}
		else if(m_pLeaveBtn == over)
		{
			// Leaving needs a selected school and current membership, and asks for confirmation.
			// The request carries no school serial.
			if(define.INVALID_SERIAL == m_lSelectedSchoolSerial)
			{
				Debug.LogWarning("if(define.INVALID_SERIAL == m_lSelectedSchoolSerial)");
				return;
			}

			var pUser = m_pFW.GetMy();
			if (!pUser.IsExistSchool())
				return;

			var pText = m_pFW.GetText();

			m_pFW.PopMsgBox(pText.m_Text.REALLY_LEAVE_SCHOOL, MsgBoxUI.eBtnType.OK_AND_CANCEL, ()=>{
				MsgBoxUI.ins.SetVisible(false);

				var pWebNet = m_pFW.GetWebNet();
				var pReq = req_school_leave_u_s.GetInstance();
				pReq.m_pAccount = Preference.GetAccountId();
				pReq.m_pPassword = Preference.GetAccountPw();
				pWebNet.Send_req_school_leave_u_s(pReq);
				UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
			}, ()=>{
				MsgBoxUI.ins.SetVisible(false);
			});
		}
		else if(m_pJoinBtn == over)
		{
			// Joining needs a selected school and no current membership. A school already at
			// MAX_SCHOOL_MEMBER shows a message instead. If a join request is already pending, the
			// new one is sent only after the PREV_JOIN_CANCEL box is confirmed; otherwise it is
			// sent directly.
			if(define.INVALID_SERIAL == m_lSelectedSchoolSerial)
			{
				Debug.LogWarning("if(define.INVALID_SERIAL == m_lSelectedSchoolSerial)");
				return;
			}

			var pUser = m_pFW.GetMy();
			if (pUser.IsExistSchool())
				return;

			var pSchoolList = m_pFW.GetSave(define.eSave.SCHOOL_LIST) as SchoolList;
			var pSchool = pSchoolList.GetFromSchoolSerial(m_lSelectedSchoolSerial);
			// The member count comes from the SCHOOL_LIST save entry for the selected school.
			if (pSchool.m_bMemberCount >= define.MAX_SCHOOL_MEMBER)
			{
				var pText = m_pFW.GetText();
				m_pFW.PopMsgBox(pText.m_Text.MAX_MEMBER, MsgBoxUI.eBtnType.OK, ()=>{
					MsgBoxUI.ins.SetVisible(false);
				}, null);
				return;
			}

			if(pUser.IsExistSchoolJoinRequesting())
			{
				var pText = m_pFW.GetText();
				m_pFW.PopMsgBox(pText.m_Text.PREV_JOIN_CANCEL, MsgBoxUI.eBtnType.OK_AND_CANCEL, ()=>{
					MsgBoxUI.ins.SetVisible(false);
					var pWebNet = m_pFW.GetWebNet();
					var pReq = req_school_join_request_u_s.GetInstance();
					pReq.m_pAccount = Preference.GetAccountId();
					pReq.m_pPassword = Preference.GetAccountPw();
					pReq.m_lSchoolSerial = m_lSelectedSchoolSerial;
					pWebNet.Send_req_school_join_request_u_s(pReq);
					UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
				}, ()=>{
					MsgBoxUI.ins.SetVisible(false);
				});
			}
			else
			{
				var pWebNet = m_pFW.GetWebNet();
				var pReq = req_school_join_request_u_s.GetInstance();
				pReq.m_pAccount = Preference.GetAccountId();
				pReq.m_pPassword = Preference.GetAccountPw();
				pReq.m_lSchoolSerial = m_lSelectedSchoolSerial;
				pWebNet.Send_req_school_join_request_u_s(pReq);
				UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
			}
		}
		else
		{
			// Row menus work only for a player who belongs to a school. The school's master gets
			// the owner menu, which has the kick button, and everyone else gets the visit-only
			// menu.
			var pUser = m_pFW.GetMy();
			if (!pUser.IsExistSchool())
			{
				Debug.Log("if(!pUser.IsExistSchool())");
				return;
			}

			var pSchool = pUser.GetSchool();
			bool IsMaster = pUser.GetUserSerial() == pSchool.m_lUserSerial;
			
			for (int i = 0; i < m_tElem.Count; ++i)
			{
				var elem = m_tElem[i];
				if (over == elem.m_pMenuBtn)
				{
					var coll = elem.m_pMenuBtn.GetComponent<UIToggle>();
					// If this row's toggle is already set, the open menu layer is hidden.
					// Otherwise the matching layer is moved under this button at unit scale and
					// zero offset, shown, and every other row's toggle is cleared so that only one
					// menu is open.
					if (coll.value)
					{
						Debug.Log("check!");
						if (IsMaster)
							m_pOwnerMenuLayer.SetActive(false);
						else
							m_pMenuLayer.SetActive(false);
					}
					else
					{
						Debug.Log("un check!");
						if (IsMaster)
						{
							m_pOwnerMenuLayer.transform.parent = elem.m_pMenuBtn.transform;
							m_pOwnerMenuLayer.transform.localScale = Vector3.one;
							m_pOwnerMenuLayer.transform.localPosition = Vector3.zero;
							m_pOwnerMenuLayer.SetActive(true);
						}
						else
						{
							m_pMenuLayer.transform.parent = elem.m_pMenuBtn.transform;
							m_pMenuLayer.transform.localScale = Vector3.one;
							m_pMenuLayer.transform.localPosition = Vector3.zero;
							m_pMenuLayer.SetActive(true);
						}
						
						for(int j=0; j<m_tElem.Count; ++j)
						{
							if (i == j)
								continue;

							var coll2 = m_tElem[j].m_pMenuBtn.GetComponent<UIToggle>();
							coll2.instantTween = true;
							coll2.value = false;
						}
					}
					return;
				}
			}				
		}
	}

	protected override void OnVisible(bool Is)
	{
		if (Is)
		{

		}
	}

	/// <summary>
	/// Handles only GAME-group responses.
	/// </summary>
	public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
	{
		if ((byte)define.eGroup.GAME != bGroup)
			return;

		switch(bMsg)
		{
			// Once the school's header (another school's detail, or the own school) arrives, the
			// member list is fetched from offset 0 for the school shown. The response then resets
			// the scroll position.
			case prot.ru.game.PROT_RES_SCHOOL_DETAIL:
			case prot.ru.game.PROT_RES_SCHOOL:
				{
					var pWebNet = m_pFW.GetWebNet();
					var pReq = req_school_member_list_u_s.GetInstance();
					pReq.m_pAccount = Preference.GetAccountId();
					pReq.m_pPassword = Preference.GetAccountPw();
					pReq.m_iOffset = 0;
					pReq.m_lSchoolSerial = m_lSelectedSchoolSerial;
					pWebNet.Send_req_school_member_list_u_s(pReq);
				}
				break;
			// The NetWaitUI is hidden whatever the result, and Refresh runs only on success.
			// Offset 0 means the first page, so the scroll view is reset to its top.
			// m_IsRequesting is cleared in every case so that OnUpdate can page again.
			case prot.ru.game.PROT_RES_SCHOOL_MEMBER_LIST:
				{
					UiMgr.ins.SetVisible(eUI.NetWaitUI, false);

					var pRes2 = pRes as res_school_member_list_s_u;
					if ((int)define.eResult.SUCCESS == (int)pRes2.m_eRes)
					{
						Refresh();

						if (0 == pRes2.m_iOffset)
						{
							RefreshOriginalScrollViewPos();
							RefreshOriginalScrollViewPos();
						}
					}
					m_IsRequesting = false;
				}
				break;
			// On success, Refresh redraws the buttons so that Wait can replace Join once the User
			// reflects the pending request.
			case prot.ru.game.PROT_RES_SCHOOL_JOIN_REQ:
				{
					UiMgr.ins.SetVisible(eUI.NetWaitUI, false);

					var pRes2 = pRes as res_school_join_request_s_u;
					if ((int)define.eResult.SUCCESS == (int)pRes2.m_eRes)
					{
						Refresh();
					}
				}
				break;
			case prot.ru.game.PROT_RES_SCHOOL_LEAVE:
				{
					UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
				}
				break;
			case prot.ru.game.PROT_RES_SCHOOL_MEMBER_KICK: // the dispatcher has removed the member
				{
					Refresh();
					UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
				}
				break;
			// On success, the member is looked up in the saved list. If the member has no baby, a
			// message naming them is shown. Otherwise visit mode is set, the visited baby is
			// loaded hidden from the visit profile, with the member's level passed as iStuff, and
			// the scene change is queued on the delay sequence.
			case prot.ru.game.PROT_RES_SCHOOL_MEMBER_VISIT:
				{
					var pRes2 = pRes as res_school_member_visit_s_u;
					if ((int)define.eResult.SUCCESS == (int)pRes2.m_eRes)
					{
						var pSchoolMemberList = m_pFW.GetSave(define.eSave.SCHOOL_MEMBER_LIST) as SchoolMemberList;
						var pMember = pSchoolMemberList.GetFromUserSerial(pRes2.m_lUserSerial);
						if(0 == pRes2.m_bIsExistBaby)
						{
							UiMgr.ins.SetVisible(eUI.NetWaitUI, false);

							var pText = m_pFW.GetText();
							var sText = pText.GetParamString(pText.m_Text.FRIEND_NOT_EXIST_BABY, pMember.m_pNickName);
							m_pFW.PopMsgBox(sText, MsgBoxUI.eBtnType.OK, ()=>{
								MsgBoxUI.ins.SetVisible(false);
							}, null);
						}
						else
						{
							m_pFW.SetSchoolMemberVisitMode(true);

							var pMemberVisit = m_pFW.GetSchoolMemberVisit();
							var pProfile = pMemberVisit.GetBabyProfile();

							int iStuff = pMember.m_bLv;

							m_pFW.LoadBaby(pProfile.m_eSex, iStuff, pProfile.m_iEquipCostume);
							m_pFW.VisibleBaby(false);

							// Two steps are queued. The first fades out, hides the world map and
							// school UIs and the rooms, and has its fade end hide the NetWaitUI.
							// Its last callback shows the living room UI on the Hide layer and
							// starts the idle loop. The second step's callback moves the living
							// room UI back to the UI layer.
							var pDelaySequence = m_pFW.GetDelaySequence();
							pDelaySequence.Add(0, 0.5f, ()=>{
								var pFadeUI = UiMgr.ins.Get(eUI.FadeUI) as FadeUI;
								pFadeUI.StartFade(1.0f, ()=>{
									UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
								});
								pFadeUI.UpdateContents();
								pFadeUI.SetVisible(true);

								UiMgr.ins.SetVisible(eUI.WorldMapSceneUI, false);
								UiMgr.ins.SetVisible(eUI.SchoolSceneUI, false);
								m_pFW.VisibleRooms(false);
							}, null, ()=>{
								var pLivingRoomSceneUI = UiMgr.ins.Get(eUI.LivingRoomSceneUI) as LivingRoomSceneUI;
								pLivingRoomSceneUI.UpdateContents();
								pLivingRoomSceneUI.ForceMenusBtnToggle(false);
								pLivingRoomSceneUI.SetVisible(true);

								Func.ChangeLayer(pLivingRoomSceneUI.gameObject, LayerMask.NameToLayer("Hide"));

								m_pFW.GetBaby().GetContainer().GetComponent<Animation>().enabled = false;
								m_pFW.GetBaby().GetContainer().GetComponent<Animation>().enabled = true;
								m_pFW.PlayLoopSequenceAni(define.eAni.IDLE_0, true, 65535f, null);
							});
							pDelaySequence.Add(0, 0.5f, null, null, ()=>{
								var pLivingRoomSceneUI = UiMgr.ins.Get(eUI.LivingRoomSceneUI) as LivingRoomSceneUI;
								Func.ChangeLayer(pLivingRoomSceneUI.gameObject, LayerMask.NameToLayer("UI"));
							});
						}
					}
					else
					{
						UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
					}
				}
				break;
			// On success, a confirmation box is shown. Its OK callback leaves edit mode and copies
			// the input's text into the description label, so the label changes only after the box
			// is dismissed.
			case prot.ru.game.PROT_RES_SCHOOL_DESC_EDIT:
				{
					UiMgr.ins.SetVisible(eUI.NetWaitUI, false);

					var pRes2 = pRes as res_school_desc_edit_s_u;
					if ((int)define.eResult.SUCCESS == (int)pRes2.m_eRes)
					{
						m_pFW.PopMsgBox("수정이 완료 되었습니다.", MsgBoxUI.eBtnType.OK, ()=>{
							m_pEditOkBtn.SetActive(false);
							m_pEditCancelBtn.SetActive(false);
							m_pEditDesc.gameObject.SetActive(false);
							m_pEditBtn.SetActive(true);
							MsgBoxUI.ins.SetVisible(false);

							m_pSchoolDesc.text = m_pEditDesc.text;
						}, null);
					}
				}
				break;
		}
	}

	/// <summary>
	/// Empties every row's labels and sets its serial to 0, then clears the saved member list. Rows
	/// are not hidden here.
	/// </summary>
	public void ResetScrollViewData()
	{
		for (int i = 0; i < m_tElem.Count; ++i)
		{
			m_tElem[i].m_lUserSerial = 0L;
			m_tElem[i].m_pCoin.text = string.Empty;
			m_tElem[i].m_pGrade.text = string.Empty;
			m_tElem[i].m_pLv.text = string.Empty;
			m_tElem[i].m_pName.text = string.Empty;
			m_tElem[i].m_pSchoolVs.text = string.Empty;
			m_tElem[i].m_pShowOffVs.text = string.Empty;
		}

		var pSchoolMemberList = m_pFW.GetSave(define.eSave.SCHOOL_MEMBER_LIST) as SchoolMemberList;
		pSchoolMemberList.Clear();
	}
}
