/*
 * Shows the owner's friends as a scrollable list of rows with name, level and masked account. A
 * tapped row's user serial is passed to the callback set through SetCallbackSelectFriend.
 * UpdateContents fills the list from friends already held on the owner, or requests the friend
 * list when none are held, and OnRecv fills it when the reply arrives. Rows are pooled clones of a
 * hidden template, hidden rather than destroyed when not needed. After the first successful reply,
 * later UpdateContents calls only reset the scroll position.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriendListPopUI : UI
{
	GameObject m_pCloseBtn;
	UITable m_pTable;
	GameObject m_pElemSrc;
	GameObject m_pScrollView;

	class Elem
	{
		public GameObject m_pContainer;
		public UILabel m_pName;
		public UILabel m_pLv;
		public UILabel m_pRandomAccount;

		public long m_lUserSerial = -1;
	}
	List<Elem> m_tElem = new List<Elem>();

	Vector3 m_OriginalScrollViewLPos = Vector3.zero;
	Vector2 m_fScrollViewPanelOffset = Vector2.zero;

	public delegate void CallbackSelectFriend(long lUserSerial);
	CallbackSelectFriend m_pSelectCallback;


	public override void Init()
	{
		base.Init();
		m_pCloseBtn = Find.FindChildObject(gameObject, "CloseBtn");

		m_pTable = Find.FindChildComponentTable(gameObject, "Table");
		m_pElemSrc = Find.FindChildObject(m_pTable.gameObject, "Elem");
		m_pElemSrc.SetActive(false);

		m_pScrollView = Find.FindChildObject(gameObject, "ScrollView");

		m_OriginalScrollViewLPos = m_pScrollView.transform.localPosition;
		m_fScrollViewPanelOffset = m_pScrollView.GetComponent<UIPanel>().clipOffset;
	}

	/// <summary>
	/// Set by the first successful friend-list reply. From then on, UpdateContents neither redraws
	/// nor requests.
	/// </summary>
	bool m_IsExcuteFirstReq = false;
	public override void ResetContents()
	{
		RefreshOriginalScrollViewPos();
	}

	public void RefreshOriginalScrollViewPos()
	{
		SpringPanel pPanel = m_pScrollView.GetComponent<SpringPanel>();
		if(null != pPanel && pPanel.enabled == true)
		{
			pPanel.enabled = false;
		}

		m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
		m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;
	}

	protected override void OnUpdate(float dt)
	{
	}
	public void SetCallbackSelectFriend(CallbackSelectFriend pCallback)
	{
		m_pSelectCallback = pCallback;
	}
	/// <summary>
	/// Builds one row per friend held on the owner, cloning a new row only when the friends
	/// outnumber the pooled rows.
	/// </summary>
	void Refresh()	
	{
		User pOwner = m_pFW.GetMy();

		int iCount = 0;
		for(int i = 0; i < pOwner.GetFriendCount(); i++)
		{
			Friend pSrc = pOwner.GetFriend(i);
			if(iCount >= m_tElem.Count)
			{
				// NOTE : 최초 1개 공통 요소 활용해서 동적 생성하기
				m_tElem.Add(CreateElem(m_pTable.gameObject, "e_" + iCount));
			}

			Elem pElem = m_tElem[iCount++];
			if(!pElem.m_pContainer.activeSelf)
				pElem.m_pContainer.SetActive(true);

			string pRandomAccount = string.Empty;
			// Six or more characters show the first six plus "**", so "abcdef" becomes
			// "(abcdef**)"; shorter strings show "(Unknown)".
			if(pSrc.m_pRandomAccount.Length >= 6)
				pRandomAccount = "(" + pSrc.m_pRandomAccount.Substring(0, 6) + "**)";
			else
				pRandomAccount = "(Unknown)";

			pElem.m_pName.text = pSrc.m_pNickName;
			pElem.m_pRandomAccount.text = pRandomAccount;
			pElem.m_pLv.text = pSrc.m_bLv.ToString();
			pElem.m_lUserSerial = pSrc.m_lUserSerial;
		}


		if(iCount < m_tElem.Count)
		{
			// Rows past the friend count are deactivated.
			for(int i = iCount; i < m_tElem.Count; i++)
			{
				Elem pElem = m_tElem[i];
				pElem.m_pContainer.SetActive(false);
			}
		}

		m_pTable.repositionNow = true;
	}

	public override void UpdateContents()
	{
		base.UpdateContents();
		// The scroll view is reset on every update, even after the first request has been handled.
		m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
		m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;
		if(m_IsExcuteFirstReq == true) return;

		User pOwner = m_pFW.GetMy();
		// With no friends held, a first-page request is sent and the wait overlay stays up until
		// OnRecv hides it.
		if(pOwner.GetFriendCount() > 0)
		{
			Refresh();
		}
		else
		{
			WebNetExtend pWeb = m_pFW.GetWebNet();
			req_friend_list_u_s pReq = req_friend_list_u_s.GetInstance();
			pReq.m_pAccount = Preference.GetAccountId();
			pReq.m_pPassword = Preference.GetAccountPw();
			pReq.m_iOffset = 0;
			pWeb.Send_req_friend_list_u_s(pReq);

			UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
		}
					
	}

	Elem CreateElem(GameObject pParent, string pName)
	{
		// The template is active only while it is cloned, so the copy starts active.
		m_pElemSrc.SetActive(true);

		GameObject pElem = GameObject.Instantiate(m_pElemSrc) as GameObject;
		m_pElemSrc.SetActive(false);

		// Saving and restoring the local transform keeps the clone's layout after reparenting.
		Vector3 vLP = pElem.transform.localPosition;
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

		return pRes;
	}

	public override void OnClick(GameObject over)
	{
		if(over == m_pCloseBtn)
		{
			SetVisible(false);
		}
		else
		{
			for(int i = 0; i < m_tElem.Count; i++)
			{
				Elem pElem = m_tElem[i];
				// A click counts only when it hits a row's container itself. The callback receives
				// that row's serial, and nothing happens when no callback is set.
				if(over == pElem.m_pContainer)
				{
					if(m_pSelectCallback != null)
					{
						m_pSelectCallback(pElem.m_lUserSerial);
					}

					return;
				}
			}
		}

	}

	protected override void OnVisible(bool Is)
	{
		if(Is == true)
		{
			// Plays the open animation and moves the scroll view to the Hide layer, then back to
			// UI after 0.4 seconds through the delay sequence, so rows stay undrawn during that
			// time.
			UITransformAnimation pAnimation = gameObject.GetComponentInChildren<UITransformAnimation>();
			pAnimation.enabled = true;

			Func.ChangeLayer(m_pScrollView, LayerMask.NameToLayer("Hide"));

			DelaySequence pSeq = m_pFW.GetDelaySequence();
			pSeq.Add(0, 0.4f, null, null, new DelaySeq.Callback(
				()=>{
					Func.ChangeLayer(m_pScrollView, LayerMask.NameToLayer("UI"));
				}));
		}
	}

	public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
	{
		if(bGroup != (byte)define.eGroup.GAME)
			return;

		switch(bMsg)
		{
		case prot.ru.game.PROT_RES_FRIEND_LIST:
			{
				UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
				res_friend_list_s_u pRes2 = pRes as res_friend_list_s_u;
				if(pRes2.m_eRes == define.eResult.SUCCESS)
				{
					m_IsExcuteFirstReq = true;
					Refresh();
					if(pRes2.m_iOffset == 0)
					{
						RefreshOriginalScrollViewPos();
					}
				}
			}break;

		case 0: // no such reply exists
		case prot.ru.game.PROT_RES_FRIEND_DEL:
			{
				// A friend-delete reply redraws from the owner's friends without a new request and
				// without touching the wait overlay.
				Refresh();
			}break;
		}
	}
}
