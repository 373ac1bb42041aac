/*
 * Shows the monthly contest ranking: a scrolling list of rows built from the ContestRankList save,
 * the player's own rank, and a model of the first-place baby. UpdateContents requests the first
 * page at offset 0. Each successful reply reaches Refresh through OnRecv, which rewrites all rows
 * from the rank list and, for the first page, resets the scroll position. OnUpdate watches the
 * scroll bar and asks for the next page once it reaches the end, with m_IsRequesting blocking
 * duplicate requests until a reply clears it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Contest2ResultUI : UI
{
	/// <summary>
	/// Widgets of one cloned ranking row.
	/// </summary>
	class Elem
	{
		public GameObject m_pContainer;
		public UILabel m_pName;
		public UILabel m_pNo;
		public UILabel m_pSchoolName;
		public UILabel m_pReward;
		public UILabel m_pScore;		
	};

	/// <summary>
	/// Scroll view local position and clip offset captured in Init, restored together by
	/// RefreshOriginalScrollViewPos to bring the list back to its top.
	/// </summary>
	Vector3 m_OriginalScrollViewLPos = Vector3.zero;
	Vector2 m_fScrollViewPanelOffset = Vector2.zero;

	GameObject m_pCloseBtn = null;
	UILabel m_pMonth = null;
	UILabel m_pSubject = null;
	UILabel m_pRank = null;
	UIScrollBar m_pScrollBar = null;
	UITable m_pTable = null;
	GameObject m_pElemSrc = null;
	GameObject m_pScrollView = null;
	/// <summary>
	/// First-place model, created by Refresh at most once per load and destroyed by ResetContents
	/// and UpdateContents.
	/// </summary>
	Baby m_p1stBaby = null;
	/// <summary>
	/// Stand positions BabyDummy1, BabyDummy2, ...; Refresh uses index 0 for a first-place baby
	/// below GROWN_LV and index 1 otherwise.
	/// </summary>
	List<GameObject> m_tDummy = new List<GameObject>();
	List<Elem> m_tElem = new List<Elem>();

	/// <summary>
	/// True from sending a page request until its reply arrives, so holding the list at its end
	/// sends only one request at a time.
	/// </summary>
	bool m_IsRequesting = false;

	public override void Init()
	{
		base.Init();
		m_pCloseBtn = Find.FindChildObject(gameObject, "CloseBtn");
		GameObject pTitleLayer = Find.FindChildObject(gameObject, "TitleLayer");
		m_pMonth = Find.FindChildComponentLabel(pTitleLayer, "Month");
		m_pSubject = Find.FindChildComponentLabel(pTitleLayer, "Subject");
		GameObject pMyLayer = Find.FindChildObject(gameObject, "MyLayer");
		m_pRank = Find.FindChildComponentLabel(pMyLayer, "Rank");

		int iIdx = 0;
		while(true)
		{
			GameObject pDummy = Find.FindChildObject(gameObject, "BabyDummy"+(iIdx+1));
			if(null == pDummy)
				break;
			m_tDummy.Add(pDummy);
			++iIdx;
		}

		m_pScrollBar = Find.FindChildComponentScrollBar(gameObject, "Scroll Bar");
		m_pScrollView = Find.FindChildObject(gameObject, "ScrollView");
		m_OriginalScrollViewLPos = m_pScrollView.transform.localPosition;
		m_fScrollViewPanelOffset = m_pScrollView.GetComponent<UIPanel>().clipOffset;
		m_pTable = Find.FindChildComponentTable(gameObject, "Table");
		m_pElemSrc = Find.FindChildObject(m_pTable.gameObject, "Elem");
		// The template row stays inactive; CreateElem clones it.
		m_pElemSrc.SetActive(false);
	}

	/// <summary>
	/// Clears the request guard, returns the list to its top and releases the first-place model, so
	/// the next load creates it again.
	/// </summary>
	public override void ResetContents()
	{
		m_IsRequesting = false;
		RefreshOriginalScrollViewPos();

		if(m_p1stBaby != null) {
			m_p1stBaby.Destroy();
			m_p1stBaby = null;
		}
	}

	public void RefreshOriginalScrollViewPos()
	{
		// Any running spring motion is stopped first, or it would keep moving the panel away from
		// the restored position.
		SpringPanel pSpringPanel = m_pScrollView.GetComponent<SpringPanel>();
		if(null != pSpringPanel && pSpringPanel.enabled) {
			pSpringPanel.enabled = false;
		}

		m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
		// Position and clip offset are restored as a pair, because scrolling shifts the panel
		// transform and compensates with clipOffset; restoring only one would misplace the visible
		// area.
		m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;
		m_pScrollView.GetComponent<UIScrollView>().Scroll(0.0f);
	}

	protected override void OnLateUpdate(float dt)
	{
		if(m_p1stBaby != null) {
			// Drives the first-place model's late update from this screen's own late update.
			m_p1stBaby.LateUpdate(dt);
		}
	}

	protected override void OnUpdate(float dt)
	{
		// Keeps the scroll bar practically invisible while its value still tracks the scroll
		// position.
		m_pScrollBar.alpha = 0.001f;

		// A value of 1.0 means the list is at its bottom; more rows are requested only if the rank
		// list reports more on the server, starting at its next offset.
		if(m_pScrollBar.value >= 1.0f)
		{
			ContestRankList pRankList = m_pFW.GetSave(define.eSave.CONTEST_RANK_LIST) as ContestRankList;

			if(true == pRankList.IsExistNextRankListFromServer())
			{
				if(false == m_IsRequesting)
				{
					m_IsRequesting = true;
					WebNetExtend pWebNet = m_pFW.GetWebNet();
					req_contest_2_result_u_s kReq = req_contest_2_result_u_s.GetInstance();
					kReq.m_pAccount = Preference.GetAccountId();
					kReq.m_pPassword = Preference.GetAccountPw();
					kReq.m_iOffset = pRankList.GetNextOffset();
					pWebNet.Send_req_contest_2_result_u_s(kReq);
					UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
				}
			}
		}
	}

	Elem CreateElem(GameObject pParent, string pName)
	{
		// The template is active only while it is copied, so the clone starts active and the
		// template stays hidden.
		m_pElemSrc.SetActive(true);
		GameObject pContainer = GameObject.Instantiate(m_pElemSrc) as GameObject;
		m_pElemSrc.SetActive(false);

		// Assigning transform.parent keeps the world pose, so the clone's local position, rotation
		// and scale are saved before reparenting and written back after.
		Vector3 vLPos = pContainer.transform.localPosition;
		Quaternion qLRot = pContainer.transform.localRotation;
		Vector3 vLScale = pContainer.transform.localScale;
		pContainer.transform.parent = pParent.transform;
		pContainer.transform.localPosition = vLPos;
		pContainer.transform.localRotation = qLRot;
		pContainer.transform.localScale = vLScale;
		pContainer.name = pName;

		Elem pElem = new Elem();
		pElem.m_pContainer = pContainer;
		pElem.m_pName = Find.FindChildComponentLabel(pContainer, "Name");
		pElem.m_pNo = Find.FindChildComponentLabel(pContainer, "No");
		pElem.m_pSchoolName = Find.FindChildComponentLabel(pContainer, "SchoolName");
		pElem.m_pReward = Find.FindChildComponentLabel(pContainer, "Reward");
		pElem.m_pScore = Find.FindChildComponentLabel(pContainer, "Score");
		return pElem;
	}

	public override void UpdateContents()
	{
		base.UpdateContents();
		if(m_p1stBaby != null) {
			m_p1stBaby.Destroy();
			m_p1stBaby = null;
		}

		m_pMonth.text = "-";
		m_pSubject.text = "-";
		m_pRank.text = "-";
		WebNetExtend pWebNet = m_pFW.GetWebNet();
		req_contest_2_result_u_s kReq = req_contest_2_result_u_s.GetInstance();
		kReq.m_pAccount = Preference.GetAccountId();
		kReq.m_pPassword = Preference.GetAccountPw();
		kReq.m_iOffset = 0;
		pWebNet.Send_req_contest_2_result_u_s(kReq);
		UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
	}

	/// <summary>
	/// Rebuilds the rows from the whole ContestRankList save, not from the reply's fields, so every
	/// page redraws all rows; the reply supplies only the first-place baby.
	/// </summary>
	void Refresh(res_contest_2_result_s_u pRes)
	{
		User pMy = m_pFW.GetMy();
		Text pText = m_pFW.GetText();
		ContestRankList pRankList = m_pFW.GetSave(define.eSave.CONTEST_RANK_LIST) as ContestRankList;

		int iMonth = pMy.GetContestMonth();
		// A month of -1 leaves the screen untouched.
		if(-1 == iMonth) {
			return;
		}

		ContestTable pCTable = m_pFW.GetSave(define.eSave.CONTEST) as ContestTable;
		ContestTable.Profile pCProfile = pCTable.GetProfile(iMonth);

		m_pMonth.text = iMonth.ToString();
		switch(pCProfile.subject)
		{
			case define.eContestSubject.CS_HEATH: // '건강'
				m_pSubject.text = "'" + pText.m_Text.HEALTH + "'";
				break;
			case define.eContestSubject.CS_INT: // '지능'
				m_pSubject.text = "'" + pText.m_Text.INTELL + "'";
				break;
			case define.eContestSubject.CS_CHARM: // '매력'
				m_pSubject.text = "'" + pText.m_Text.CHARM + "'";
				break;
			case define.eContestSubject.CS_TENA: // '거주'
				m_pSubject.text = "'" + pText.m_Text.TENA + "'";
				break;
		}

		ContestRewardTable pRTable = m_pFW.GetSave(define.eSave.CONTEST_REWARD) as ContestRewardTable;
		int iIdx = 0;
		// Rows are reused by position and created only when the list outgrows m_tElem; rank and
		// reward come from the list position, so entry 0 is rank 1 and looks up reward profile 1.
		for(int i=0;i<pRankList.GetCount();++i)
		{
			ContestRankList.Elem pRankElem = pRankList.Get(i);

			if(iIdx >= m_tElem.Count) {
				m_tElem.Add(CreateElem(m_pTable.gameObject, "e_" + iIdx));
			}

			Elem pElem = m_tElem[iIdx++];

			if(pElem.m_pContainer.activeSelf == false) {
				pElem.m_pContainer.SetActive(true);
			}

			pElem.m_pNo.text = (i+1).ToString();
			pElem.m_pName.text = pRankElem.m_pNickName;
			pElem.m_pSchoolName.text = pRankElem.m_pSchoolName;
			pElem.m_pScore.text = pRankElem.m_iScore.ToString();

			ContestRewardTable.Profile pRewardProfile = pRTable.GetProfile(i+1);
			// Ranks with no reward profile show a dash.
			if(null == pRewardProfile) {
				pElem.m_pReward.text = "-";
				continue;
			}

			pElem.m_pReward.text = pRewardProfile.desc;
		}

		// Invisible 작업. 새로운 리스트가 더 짧을 경우.
		if(iIdx < m_tElem.Count)
		{
			// Rows beyond the new list length are hidden, not destroyed, so a later, longer list
			// can reuse them.
			for(int i=iIdx;i<m_tElem.Count;++i)
			{
				Elem pElem = m_tElem[i];
				if(pElem.m_pContainer.activeSelf == true) {
					pElem.m_pContainer.SetActive(false);
				}
			}
		}

		// Asks the table to lay the rows out again after the activation changes.
		m_pTable.repositionNow = true;

		// My rank reads as the number, the localized RANK2 suffix and the score in parentheses; -1
		// shows a dash.
		if(pRankList.GetMyRank() == -1) {
			m_pRank.text = "-";
		}
		else {
			m_pRank.text = pRankList.GetMyRank().ToString();
			m_pRank.text += pText.m_Text.RANK2;
			m_pRank.text += ("(" + pRankList.GetMyScore() + ")");
		}

		// The model is loaded only on the first reply that reports a first-place level above zero;
		// later pages keep it.
		if(m_p1stBaby == null && pRes.m_i1stLv > 0)
		{
			define.eSex eSex = (define.eSex)pRes.m_b1stBabySex;
			m_p1stBaby = m_pFW.LoadCostumeBaby(pRes.m_i1stLv, eSex, pRes.m_i1stEquipCostume);
			int iIndex = 0;
			if(pRes.m_i1stLv < define.GROWN_LV) {
				iIndex = 0;
			}
			else {
				iIndex = 1;
			}
			m_p1stBaby.SetParent(m_tDummy[iIndex].transform);
			Func.ChangeLayer(m_p1stBaby.GetContainer(), LayerMask.NameToLayer("UI"));
			m_p1stBaby.SetLocalPosition(Vector3.zero);
			m_p1stBaby.SetLocalRotation(Quaternion.identity);
			m_p1stBaby.SetLocalScale(Vector3.one);
			m_p1stBaby.SetVisible(true);
			m_p1stBaby.SetLookAtTarget(null);
			m_p1stBaby.PlayAni(define.eAni.IDLE_0, true, true);
			m_p1stBaby.GetContainer().GetComponent<Animation>().enabled = false;
			m_p1stBaby.GetContainer().GetComponent<Animation>().enabled = true;
		}

		// Pulling the bar back from 1.0 keeps OnUpdate from seeing the end again until the user
		// scrolls further, so each scroll to the end loads one page.
		if(m_pScrollBar.value >= 1.0f) {
			m_pScrollBar.value = 0.99f;
		}
	}

	/// <summary>
	/// Close hides the screen and returns the stadium scene to the world scene.
	/// </summary>
	public override void OnClick(GameObject over)
	{
		if(over == m_pCloseBtn)
		{
			SetVisible(false);
			StadiumSceneUI pUI = UiMgr.ins.Get(eUI.StadiumSceneUI) as StadiumSceneUI;
			pUI.ChangeToWorldScene();
		}
	}

	protected override void OnVisible(bool Is)
	{
		if(Is) {
		}
	}

	/// <summary>
	/// Resets the scroll position only for the first page (offset 0), so later pages keep the
	/// user's place; m_IsRequesting is cleared even on failure, so scrolling can retry.
	/// </summary>
	public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
	{
		if((byte)define.eGroup.GAME != bGroup) {
			return;
		}

		switch(bMsg)
		{
			case prot.ru.game.PROT_RES_CONTEST2_RESULT:
				{
					UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
					res_contest_2_result_s_u pErrResAlias = pRes as res_contest_2_result_s_u;
					if(define.eResult.SUCCESS == pErrResAlias.m_eRes) {
						Refresh(pErrResAlias);
						if(0 == pErrResAlias.m_iOffset) {
							RefreshOriginalScrollViewPos();
						}
					}
					m_IsRequesting = false;
					break;
				}
		}
	}
}
