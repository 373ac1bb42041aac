/*
 * Shows a second paged ranking table with four titled categories and the same flow as the first:
 * UpdateContents requests offset 0 for the selected tab, OnRecv passes a successful response to
 * Refresh, and OnUpdate asks for further pages when the scroll bar reaches its end. The category
 * byte sent to the server is the tab index plus 5. Refresh also blanks the player's row when the
 * stored rank is -1, and it shows an empty-list message when no entries arrive. Callers reset
 * first, then select a tab, then call UpdateContents.
 */
using System.Collections.Generic;
using UnityEngine;

public class FrameRankBUI : UI
{
	private GameObject m_pScrollView;
	private UITable m_pTable;
	private GameObject m_pElemSrc;
	private UIScrollBar m_pScrollBar;
	/// <summary>
	/// Blocks further page requests from OnUpdate until Refresh runs; a titled tab in
	/// UpdateContents sets it, and ResetContents and SetSelectedTab clear it.
	/// </summary>
	private bool m_IsRequesting = false;

	private UILabel m_pSubject;
	private UILabel m_pDesc;

	private UILabel m_pMyName;
	private UILabel m_pMyNo;
	private UILabel m_pMyScore;
	private UILabel m_pMySchoolName;

	private GameObject m_pCloseBtn;

	/// <summary>
	/// Shown by Refresh when no row was filled; hidden by ResetContents and by any Refresh that
	/// fills a row.
	/// </summary>
	private GameObject m_pEmptyMsg;

	/// <summary>
	/// Tab objects "e_1", "e_2", and so on; list index 0 holds "e_1".
	/// </summary>
	private List<GameObject> m_tTab = new List<GameObject>();
	private int m_iSelectedTabIndex = -1;

	/// <summary>
	/// A row's cloned object with its number, name, school and score labels and its medal objects.
	/// </summary>
	private class Elem
	{
		public GameObject	m_pContainer;

		public UILabel		m_pName;
		public UILabel		m_pSchoolName;
		public UILabel		m_pNo;
		public UILabel		m_pScore;
		public List<GameObject>	m_tMedal = new List<GameObject>();

		/// <summary>
		/// Only the medal at iIndex stays active; an index past the last medal hides every medal.
		/// </summary>
		public void SetVisibleMedal(int iIndex)
		{
			for(int i=0; i<m_tMedal.Count; i++)
			{
				if(i == iIndex)
				{
					m_tMedal[i].SetActive(true);
				}
				else
				{
					m_tMedal[i].SetActive(false);
				}
			}
		}
	};
	/// <summary>
	/// Rows are created as needed and reused by position; surplus rows are hidden.
	/// </summary>
	private List<Elem> m_tElem = new List<Elem>();

	/// <summary>
	/// Start values of the scroll view, captured once in Init and restored on each reset.
	/// </summary>
	private Vector3	m_OriginalScrollViewLPos = Vector3.zero;
	private Vector2	m_fScrollViewPanelOffset = Vector2.zero;


	/// <summary>
	/// Paging ends once 20 entries are loaded.
	/// </summary>
	private const int MAX_RANK = 20;

	// Use this for initialization

	public override void Init()
	{
		base.Init();

		m_pScrollView = Find.FindChildObject(gameObject, "ScrollView");

		m_OriginalScrollViewLPos = m_pScrollView.transform.localPosition;
		m_fScrollViewPanelOffset = m_pScrollView.GetComponent<UIPanel>().clipOffset;

		m_pTable = Find.FindChildComponentTable(gameObject, "Table");

		m_pElemSrc = Find.FindChildObject(m_pTable.gameObject, "Elem");
		m_pElemSrc.SetActive(false);

		m_pScrollBar = Find.FindChildComponentScrollBar(gameObject, "Scroll Bar");

		m_pCloseBtn = Find.FindChildObject(gameObject, "CloseBtn");

		m_pMyName = Find.FindChildComponentLabel(gameObject, "MyName");
		m_pMyNo = Find.FindChildComponentLabel(gameObject, "MyNo");
		m_pMySchoolName = Find.FindChildComponentLabel(gameObject, "MySchoolName");
		m_pMyScore = Find.FindChildComponentLabel(gameObject, "MyScore");

		GameObject pParent = Find.FindChildObject(gameObject, "Tabs");
		// Stops at the first missing "e_n", so adding a tab in the scene needs no code change
		// here.
		for(int i=1;;)
		{
			GameObject pObj = Find.FindChildObject(pParent, "e_"+i);
			if(null == pObj)
			{
				break;
			}
			m_tTab.Add(pObj);
			i++;
		}


		pParent = Find.FindChildObject(gameObject, "TopLayer");
		m_pSubject = Find.FindChildComponentLabel(pParent, "Subject");
		m_pDesc = Find.FindChildComponentLabel(pParent, "Desc");

		m_pEmptyMsg = Find.FindChildObject(gameObject, "EmptyMsg");
	}

	public override void ResetContents()
	{
		for(int i=0; i<m_tElem.Count; ++i)
		{
			Elem pElem = m_tElem[i];
			pElem.m_pContainer.SetActive(false);
		}

		m_pSubject.text = "-";
		m_pDesc.text = "-";

		m_pMyName.text = "-";
		m_pMyNo.text = "-";
		m_pMySchoolName.text = "-";
		m_pMyScore.text = "-";

		// Resets to tab 0, which makes a following SetSelectedTab(0) return immediately.
		m_iSelectedTabIndex = 0;
		m_pScrollBar.value = 0.0f;

		m_IsRequesting = false;

		m_pEmptyMsg.SetActive(false);

		RefreshOriginalScrollViewPos();
	}

	public void RefreshOriginalScrollViewPos()
	{
		SpringPanel pComponent = m_pScrollView.GetComponent<SpringPanel>();
		// The spring is turned off so it cannot pull the panel away from the restored position.
		if(null != pComponent && pComponent.enabled)
		{
			pComponent.enabled = false;
		}

		m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
		m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;
		m_pScrollBar.value = 0.0f;
	}

	protected override void OnUpdate(float dt)
	{
		if(!IsVisible())
		{
			return;
		}

		// Near-zero alpha hides the bar every frame, while its value still triggers paging.
		m_pScrollBar.alpha = 0.001f;
		if(m_pScrollBar.value >= 1.0f)
		{
			FrameRankList pList = m_pFW.GetSave(define.eSave.FRAME_RANK_LIST) as FrameRankList;
			// Both conditions are needed: the server must report more entries, and fewer than
			// MAX_RANK may be loaded.
			if(pList.IsExistNextRankListFromServer() && pList.GetCount() < MAX_RANK)
			{
				if(m_IsRequesting)
				{
					return;
				}

				m_IsRequesting = true;

				WebNetExtend pNW = m_pFW.GetWebNet();
				req_frame_ranks_u_s pReq = req_frame_ranks_u_s.GetInstance();
				{
					pReq.m_pAccount = Preference.GetAccountId();
					pReq.m_pPassword = Preference.GetAccountPw();
					pReq.m_iOffset = pList.GetNextOffset();
					// Tab 0 sends 5 and tab 3 sends 8.
					pReq.m_bReq = (byte)(m_iSelectedTabIndex+5);
				}
				pNW.Send_req_frame_ranks_u_s(pReq);
				UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
			}
		}
	}

	/// <summary>
	/// Clears rows, labels and scroll position and updates the toggles; UpdateContents must follow
	/// to fetch data.
	/// </summary>
	public void SetSelectedTab(int iIndex)
	{
		if(iIndex == m_iSelectedTabIndex)
		{
			return;
		}

		for(int i=0; i<m_tElem.Count; ++i)
		{
			Elem pElem = m_tElem[i];
			pElem.m_pContainer.SetActive(false);
		}

		m_pSubject.text = "-";
		m_pDesc.text = "-";

		m_pMyName.text = "-";
		m_pMyNo.text = "-";
		m_pMySchoolName.text = "-";
		m_pMyScore.text = "-";

		m_iSelectedTabIndex = 0;
		m_pScrollBar.value = 0.0f;

		m_IsRequesting = false;
		RefreshOriginalScrollViewPos();

		m_iSelectedTabIndex = iIndex;

		for(int i=0; i<m_tTab.Count; ++i)
		{
			GameObject pTab = m_tTab[i];
			if(i == m_iSelectedTabIndex)
			{
				UIToggle pToggle = pTab.GetComponent<UIToggle>();
				// instantTween switches the toggle without animating.
				pToggle.instantTween = true;
				pToggle.Set(true);
			}
			else
			{
				UIToggle pToggle = pTab.GetComponent<UIToggle>();
				pToggle.instantTween = true;
				pToggle.Set(false);
			}
		}
	}

	
	/// <summary>
	/// Builds one row from the hidden template under pParent and gathers its labels and medals.
	/// </summary>
	private Elem CreateElem(GameObject pParent, string pName)
	{
		// Activated just for the copy, so the clone is active while the template remains hidden.
		m_pElemSrc.SetActive(true);
		GameObject pObj = GameObject.Instantiate(m_pElemSrc) as GameObject;
		m_pElemSrc.SetActive(false);

		// Saved and applied again because reparenting keeps world values and would change these
		// local ones.
		Vector3 vPos = pObj.transform.localPosition;
		Quaternion qRot = pObj.transform.localRotation;
		Vector3 vSca = pObj.transform.localScale;
		{
			pObj.transform.parent = pParent.transform;
			pObj.transform.localPosition = vPos;
			pObj.transform.localRotation = qRot;
			pObj.transform.localScale = vSca;
			pObj.name = pName;
		}
		Elem pElem = new Elem();
		pElem.m_pContainer = pObj;
		pElem.m_pNo = Find.FindChildComponentLabel(pObj, "No");
		pElem.m_pName = Find.FindChildComponentLabel(pObj, "Name");
		pElem.m_pSchoolName = Find.FindChildComponentLabel(pObj, "SchoolName");
		pElem.m_pScore = Find.FindChildComponentLabel(pObj, "Score");

		GameObject pMedal = Find.FindChildObject(pObj, "Medals");
		for(int i=1;;)
		{
			GameObject pObj2 = Find.FindChildObject(pMedal, "_"+i);
			if(null == pObj2)
			{
				break;
			}
			pElem.m_tMedal.Add(pObj2);
			++i;
		}

		return pElem;
	}

	public override void UpdateContents()
	{
		base.UpdateContents();

		RefreshOriginalScrollViewPos();

		Text pText = m_pFW.GetText();

		// A titled tab sets m_IsRequesting so OnUpdate waits for Refresh. An index outside 0 to 3
		// leaves the texts as they are but still sends the request.
		switch(m_iSelectedTabIndex)
		{
			case 0:
				{
					m_IsRequesting = true;
					m_pSubject.text = pText.m_Text.HEALTH;
					m_pDesc.text = pText.m_Text.HEALTH_KING_MSG;
				}
				break;
			case 1:
				{
					m_IsRequesting = true;
					m_pSubject.text = pText.m_Text.INTELL;
					m_pDesc.text = pText.m_Text.INT_KING_MSG;
				}
				break;
			case 2:
				{
					m_IsRequesting = true;
					m_pSubject.text = pText.m_Text.CHARM;
					m_pDesc.text = pText.m_Text.CHARM_KING_MSG;
				}
				break;
			case 3:
				{
					m_IsRequesting = true;
					m_pSubject.text = pText.m_Text.TENA;
					m_pDesc.text = pText.m_Text.TENA_KING_MSG;
				}
				break;
		}

		for(int i=0; i<m_tTab.Count; ++i)
		{
			GameObject pTab = m_tTab[i];
			if(i == m_iSelectedTabIndex)
			{
				UIToggle pToggle = pTab.GetComponent<UIToggle>();
				pToggle.instantTween = true;
				pToggle.Set(true);
			}
			else
			{
				UIToggle pToggle = pTab.GetComponent<UIToggle>();
				pToggle.instantTween = true;
				pToggle.Set(false);
			}
		}

		WebNetExtend pNW = m_pFW.GetWebNet();
		req_frame_ranks_u_s pReq2 = req_frame_ranks_u_s.GetInstance();
		{
			pReq2.m_pAccount = Preference.GetAccountId();
			pReq2.m_pPassword = Preference.GetAccountPw();
			// Offset 0 requests the category's first page.
			pReq2.m_iOffset = 0;
			pReq2.m_bReq = (byte)(m_iSelectedTabIndex+5);
		}
		pNW.Send_req_frame_ranks_u_s(pReq2);
		UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
	}

	/// <summary>
	/// Runs after a successful response and redraws the table from the saved rank list, reusing
	/// rows by position and adding rows when the list is longer.
	/// </summary>
	private void Refresh()
	{
		FrameRankList pList = m_pFW.GetSave(define.eSave.FRAME_RANK_LIST) as FrameRankList;

		int iCount = 0;
		for(int i=0; i<pList.GetCount(); ++i)
		{
			if(iCount >= m_tElem.Count)
			{
				m_tElem.Add(CreateElem(m_pTable.gameObject, "e_"+iCount));
			}

			FrameRankList.Elem pElem = pList.Get(i);

			string pRamenAccount = string.Empty;
			// Values with at least six characters show their first six plus "**" in brackets;
			// shorter ones show "(Unknown)".
			if(pElem.m_pRandomAccount.Length >= 6)
			{
				pRamenAccount = "("+pElem.m_pRandomAccount.Substring(0, 6)+"**)";
			}
			else
			{
				pRamenAccount = "(Unknown)";
			}

			Elem pE = m_tElem[iCount++];
			pE.m_pContainer.SetActive(true);
			// Zero-based rank, so 0 displays as "1".
			pE.m_pNo.text = (pElem.m_iNo+1).ToString();
			pE.m_pName.text = pElem.m_NickName+pRamenAccount;
			pE.m_pSchoolName.text = pElem.m_SchoolName;
			pE.m_pScore.text = Func.GetUnitNumer(pElem.m_iScore);

			// Medals 0 to 2 go to the top three entries, and medal 3 goes to all later entries.
			if(i < 3)
			{
				pE.SetVisibleMedal(i);
			}
			else
			{
				pE.SetVisibleMedal(3);
			}
		}

		// Hides leftover rows; for example, 6 pooled rows with 2 entries hide rows 2 to 5.
		for(int i=iCount; i<m_tElem.Count; ++i)
		{
			m_tElem[i].m_pContainer.SetActive(false);
		}

		m_pTable.repositionNow = true;

		// At offset 0 the view returns to its start. For later pages, a value at the end is
		// lowered to 0.99 so OnUpdate does not request again at once.
		if(pList.GetCurrOffset() == 0)
		{
			RefreshOriginalScrollViewPos();
		}
		else
		{
			if(m_pScrollBar.value >= 1.0f)
			{
				m_pScrollBar.value = 0.99f;
			}
		}

		FrameRankList.Elem pMyRank = pList.GetMyRank();

		string pRamenAccount2 = string.Empty;
		if(pMyRank.m_pRandomAccount.Length >= 6)
		{
			pRamenAccount2 = "("+pMyRank.m_pRandomAccount.Substring(0, 6)+"**)";
		}
		else
		{
			pRamenAccount2= "(Unknown)";
		}

		m_pMyNo.text = pMyRank.m_iNo.ToString();
		m_pMyScore.text = Func.GetUnitNumer(pMyRank.m_iScore);
		m_pMyName.text = pMyRank.m_NickName+pRamenAccount2;
		m_pMySchoolName.text = pMyRank.m_SchoolName;

		// A rank of -1 replaces the player's row with dashes, overwriting the texts set just
		// above.
		if(pMyRank.m_iNo == -1)
		{
			m_pMyNo.text = "-";
			m_pMyName.text = "-";
			m_pMyScore.text = "-";
			m_pMySchoolName.text = "-";
		}

		// iCount is the number of rows filled, so zero entries show the empty message.
		if(iCount > 0)
		{
			m_pEmptyMsg.SetActive(false);
		}
		else
		{
			m_pEmptyMsg.SetActive(true);
		}

		m_IsRequesting = false;
	}

	public override void OnClick(GameObject over)
	{
		// Hides this page and the world map page's defence modal.
		if(over == m_pCloseBtn)
		{
			SetVisible(false);
			WorldMapSceneUI pPage = UiMgr.ins.Get(eUI.WorldMapSceneUI) as WorldMapSceneUI;
			pPage.SetVisibleDefenceModal(false);
		}
		else
		{
			for(int i=0; i<m_tTab.Count; ++i)
			{
				if(over == m_tTab[i])
				{
					// Clicking the active tab does nothing; another tab resets the view and
					// requests its first page.
					if(m_iSelectedTabIndex == i)
					{
						return;
					}

					SetSelectedTab(i);
					UpdateContents();
				}
			}
		}
	}

	public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
	{
		// Only a GAME-group frame rank response with SUCCESS reaches Refresh; any other result
		// leaves m_IsRequesting as it was.
		if(bGroup != (byte)define.eGroup.GAME)
		{
			return;
		}

		if(bMsg != prot.ru.game.PROT_RES_FRAME_RANK)
		{
			return;
		}

		res_frame_ranks_s_u pRes2 = pRes as res_frame_ranks_s_u;
		{
			if(pRes2.m_eRes == define.eResult.SUCCESS)
			{
				Refresh();
			}
		}
	}

	protected override void OnVisible(bool Is)
	{
		if(Is)
		{

		}
	}
}
