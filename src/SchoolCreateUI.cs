/*
 * Form for founding a school: a name, a description and an emblem picked from a toggle grid, all
 * sent together in one create request. Emblems come from scene objects e_1, e_2, ... found in
 * Init; if there are none, the first UpdateContents builds them from the emblem table using clones
 * of a hidden template. OnClick checks name length, description length, coin balance and emblem
 * selection before sending. OnRecv only hides the wait indicator when the reply arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SchoolCreateUI : UI
{
	/// <summary>
	/// One selectable emblem: its toggle container, its icon and a focus marker shown while it is
	/// selected.
	/// </summary>
	private class EmblemElem
	{
		public GameObject	m_pContainer;
		public UISprite		m_pIcon;
		public GameObject	m_pForcus;

		/// <summary>
		/// Code sent to the server: the table's code, or n for an emblem e_n placed in the scene.
		/// </summary>
		public int			m_iEmblemCode = -1;
	};

	private UIInput				m_pNameInput;
	private UIInput				m_pDescInput;
	private GameObject			m_pCreateBtn;
	private UITable				m_pTable;
	private GameObject			m_pElemSrc;
	private List<EmblemElem>	m_tEmblem = new List<EmblemElem>();

	private GameObject			m_pScrollView;
	private Vector3				m_OriginalScrollViewLPos = Vector3.zero;
	private Vector2				m_fScrollViewPanelOffset = Vector2.zero;

	public override void Init()
	{
		base.Init();
		
		m_pNameInput	= Find.FindChildComponentInput(gameObject, "NameInput");
		m_pDescInput	= Find.FindChildComponentInput(gameObject, "DescInput");
		m_pCreateBtn	= Find.FindChildObject(gameObject, "CreateBtn");
		
		GameObject pLayer = Find.FindChildObject(gameObject, "EmblemLayer");

		m_pTable = Find.FindChildComponentTable(pLayer, "Table");
		m_pElemSrc = Find.FindChildObject(m_pTable.gameObject, "Elem");
		m_pElemSrc.SetActive(false);

		m_pScrollView = Find.FindChildObject(pLayer, "ScrollView");
		m_OriginalScrollViewLPos = m_pScrollView.transform.localPosition;
		m_fScrollViewPanelOffset = m_pScrollView.GetComponent<UIPanel>().clipOffset;
		
		// Scene emblems must be numbered from 1 without gaps; each one's emblem code is its number
		// n.
		for(int i = 1;; ++i)
		{
			GameObject pGO = Find.FindChildObject(pLayer, "e_" + i);
			if(null == pGO)
				break;
			
			EmblemElem pData = new EmblemElem();
			pData.m_pContainer	= pGO;
			pData.m_pForcus	= Find.FindChildObject(pGO, "Forcus");
			pData.m_pIcon		= Find.FindChildComponentSprite(pGO, "Icon");
			pData.m_iEmblemCode	= i;
			m_tEmblem.Add(pData);
		}
	}
	public override void ResetContents()
	{
		RefreshOriginalScrollViewPos();
	}
	/// <summary>
	/// Stops any SpringPanel motion, then restores the scroll position and clip offset saved in
	/// Init.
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
	}

	/// <summary>
	/// Clones the hidden template under the parent and keeps its local transform the same way
	/// SchoolChatUI does; the caller fills in the icon and emblem code.
	/// </summary>
	private EmblemElem CreateElem(GameObject pParent, string pName)
	{		
		m_pElemSrc.SetActive(true);
		GameObject pElem = GameObject.Instantiate(m_pElemSrc) as GameObject;
		m_pElemSrc.SetActive(false);

		Vector3 pos = pElem.transform.localPosition;	Quaternion rot = pElem.transform.localRotation;	Vector3 scale = pElem.transform.localScale;
		pElem.transform.parent = pParent.transform;
		pElem.transform.localPosition = pos;			pElem.transform.localRotation = rot;			pElem.transform.localScale = scale;
		pElem.name = pName;
		
		EmblemElem pData = new EmblemElem();
		pData.m_pContainer	= pElem;
		pData.m_pForcus	= Find.FindChildObject(pElem, "Forcus");
		pData.m_pIcon		= Find.FindChildComponentSprite(pElem, "Icon");
		
		return pData;
	}
	/// <summary>
	/// Turns exactly one toggle on without animation and shows only that emblem's focus marker; an
	/// index outside the list clears them all.
	/// </summary>
	private void SetSelectedEmblem(int iIndex)
	{
		for(int i = 0; i < m_tEmblem.Count; ++i)
		{
			UIToggle pToggle = m_tEmblem[i].m_pContainer.GetComponent<UIToggle>();
			if(iIndex == i)
			{
				pToggle.instantTween = true;
				pToggle.Set(true, true);
				m_tEmblem[i].m_pForcus.SetActive(true);
			}
			else
			{
				pToggle.instantTween = true;
				pToggle.Set(false, true);
				m_tEmblem[i].m_pForcus.SetActive(false);
			}
		}
	}
	//!< return -1 : selected none
	private int GetSelectedEmblem()
	{
		// Returns the first emblem whose toggle is on.
		for(int i = 0; i < m_tEmblem.Count; ++i)
		{
			UIToggle pToggle = m_tEmblem[i].m_pContainer.GetComponent<UIToggle>();
			if(pToggle.value)
				return i;
		}
		
		return -1;
	}
	
	protected override void OnUpdate(float dt)
	{}

	public override void UpdateContents()
	{
		base.UpdateContents();
		
		RefreshOriginalScrollViewPos();
	
		// The table is read only while the list is empty, so it happens once, and never when scene
		// emblems exist; clones are named e_0, e_1, ... in dictionary order.
		if(m_tEmblem.Count <= 0)
		{
			EmblemTable pT = m_pFW.GetSave(define.eSave.EMBLEM) as EmblemTable;
			
			int i = 0;
			Dictionary<int, EmblemTable.Profile>.Enumerator pItor = pT.GetIterator();
			while(pItor.MoveNext())
			{
				EmblemTable.Profile t = pItor.Current.Value;
				
				EmblemElem pData = CreateElem(m_pTable.gameObject, "e_" + i++);
				
				pData.m_pIcon.spriteName	 = t.icon;
				pData.m_iEmblemCode			 = t.code;
				m_tEmblem.Add(pData);
			}
		}
		
		m_pTable.repositionNow = true;
		
		// Each UpdateContents resets the selection to the first emblem.
		SetSelectedEmblem(0);
	}
	public override void OnClick(GameObject over)
	{
		if(over == m_pCreateBtn)
		{
			Text pText = m_pFW.GetText();
			
			// The trimmed name must be within MIN_SCHOOL_NICKNAME_LEN and MAX_SCHOOL_NICKNAME_LEN,
			// and the trimmed description must be 1 to MAX_SCHOOL_DESC_LEN characters.
			string pNickName = m_pNameInput.value.Trim();			
			if(pNickName.Length < define.MIN_SCHOOL_NICKNAME_LEN || pNickName.Length > define.MAX_SCHOOL_NICKNAME_LEN)
			{
				m_pFW.PopMsgBox(pText.m_Text.INVALID_NAME, 
				                MsgBoxUI.eBtnType.OK, 
				                delegate() { MsgBoxUI.ins.SetVisible(false); }, null);
				return;
			}

			string pDesc = m_pDescInput.value.Trim();			
			if(pDesc.Length <= 0 || pDesc.Length > define.MAX_SCHOOL_DESC_LEN)
			{
				m_pFW.PopMsgBox(pText.m_Text.INVALID_DESC, 
				                MsgBoxUI.eBtnType.OK, 
				                delegate() { MsgBoxUI.ins.SetVisible(false); }, null);
				return;
			}

			User pUser = m_pFW.GetMy();
			// Coins are checked against SCHOOL_CREATE_COST on the client before any request is
			// sent.
			if(pUser.GetCoin() < define.SCHOOL_CREATE_COST)
			{
				m_pFW.PopMsgBox(pText.m_Text.LACK_COIN, 
				                MsgBoxUI.eBtnType.OK, 
				                delegate() { MsgBoxUI.ins.SetVisible(false); }, null);
				return;
			}
			
			int iSelected = GetSelectedEmblem();
			// With no emblem selected, the click returns without any message box.
			if(iSelected == -1)
				return;

			// The code sent is the emblem's code, not its position in the grid.
			int iEmblemCode = m_tEmblem[iSelected].m_iEmblemCode;

			WebNetExtend pWN = m_pFW.GetWebNet();
			req_school_create_u_s proto = req_school_create_u_s.GetInstance();
			proto.m_pAccount	= Preference.GetAccountId();
			proto.m_pPassword	= Preference.GetAccountPw();
			proto.m_iEmblemCode	= iEmblemCode;
			proto.m_pNickName	= pNickName;
			proto.m_pDesc		= pDesc;
			
			pWN.Send_req_school_create_u_s(proto);
			
			UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
		}
		else
		{
			for(int i = 0; i < m_tEmblem.Count; ++i)
			{
				if(over == m_tEmblem[i].m_pContainer)
				{
					SetSelectedEmblem(i);
					break;
				}
			}
		}
	}
	
	public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
	{
		if(bGroup != 0x01)
			return;
		
		switch(bMsg)
		{		
		// The create reply only hides the wait indicator here.
		case 0x43:
			{
				UiMgr.ins.SetVisible(eUI.NetWaitUI, false);				
			}
			break;
		}
	}
	
	protected override void OnVisible(bool Is)
	{
		if(Is)
		{}
	}
}
