/*
 * Shows a scrollable list of rewards, where each row is an item, a cash amount or a coin amount,
 * plus an OK button that calls a registered callback. Callers fill the input list with ClearInElem
 * and AddInElem, set the callback, then call UpdateContents. UpdateContents reuses pooled rows or
 * clones new ones from a hidden template, fills one row per input and hides the rest. Resetting or
 * updating restores the scroll view to the position and clip offset captured in Init. When the box
 * is shown, the list stays on the Hide layer for 0.6 seconds before it returns to the UI layer.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemMsgBoxUI : UI 
{
	public delegate void Callback_OnClick();

	/// <summary>
	/// Describes one reward. m_iItemCode is read only for ITEM entries, while m_iCount is read for
	/// every type.
	/// </summary>
	public class InElem
	{
		public enum eType
		{
			ITEM,
			CASH,
			COIN
		}

		public eType m_e;
		public int m_iCount;
		public int m_iItemCode = -1;
	}

	/// <summary>
	/// Cached references to one cloned row's container, its three icons and its two labels.
	/// </summary>
	private class Elem
	{
		public GameObject	m_pContainer = null;

		public UISprite		m_pItemIcon = null;
		public UISprite		m_pCashIcon = null;
		public UISprite		m_pCoinIcon = null;
		public UILabel		m_pName = null;
		public UILabel		m_pCount = null;
	}

	// 연결되는 위치는 다음과 같다.
	// ScrollView - UIPanel - Clipping을 사용합니다.	

	private Callback_OnClick m_pCallback_OkBtn;

	private GameObject m_pOkBtn;

	private UITable m_pTable = null;
	private GameObject m_pElemSrc = null;

	private GameObject m_pScrollView;
	private UIScrollBar m_pScrollBar;

	/// <summary>
	/// The row pool only grows; rows beyond the current input count are hidden, never destroyed.
	/// </summary>
	List<Elem> m_tElem = new List<Elem>();
	private Vector3 m_OriginalScrollViewLPos = Vector3.zero;
	private Vector2 m_fScrollViewPanelOffset = Vector2.zero;

	List<InElem> m_tInElem = new List<InElem>();

	public override void Init()
	{
		base.Init();

		m_pOkBtn = Find.FindChildObject(this.gameObject, "OkBtn");

		// 테이블이 clip 으로 만들어진 패널 안에 들어있다는 정보를 알려준다.
		m_pScrollView = Find.FindChildObject(this.gameObject, "ScrollView");

		// Captured once so that RefreshOriginalScrollViewPos can undo any scrolling.
		m_OriginalScrollViewLPos = m_pScrollView.transform.localPosition;

		m_fScrollViewPanelOffset = m_pScrollView.GetComponent<UIPanel>().clipOffset;

		m_pScrollBar = Find.FindChildComponentScrollBar(this.gameObject, "Scroll Bar");

		m_pTable = Find.FindChildComponentTable(this.gameObject, "Table");

		m_pElemSrc = Find.FindChildObject(m_pTable.gameObject, "Elem");

		// The template stays inactive so it never shows up as a row itself.
		m_pElemSrc.SetActive(false);
	}

	public override void ResetContents()
	{
		// With the callback cleared, OK does nothing until SetCallback_OkClick is called again.
		m_pCallback_OkBtn = null;
		RefreshOriginalScrollViewPos();
	}

	public void RefreshOriginalScrollViewPos()
	{
		// 위치 리셋

		SpringPanel pSpringPanel = m_pScrollView.GetComponent<SpringPanel>();
		// Any running SpringPanel is stopped first; otherwise it could keep moving the panel after
		// the position has been restored.
		if (null != pSpringPanel && pSpringPanel.enabled)
		{
			pSpringPanel.enabled = false;
		}

		m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
		m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;
		m_pScrollBar.value = 0.0f;
	}

	public void ClearInElem()
	{
		m_tInElem.Clear();
	}

	public void AddInElem(InElem pElem)
	{
		m_tInElem.Add(pElem);
	}

	public void SetCallback_OkClick(Callback_OnClick pCallback)
	{
		m_pCallback_OkBtn = pCallback;
	}

	protected override void OnUpdate(float dt)
	{
	}

	private Elem CreateElem(GameObject pParent, string pName)
	{
		// The template is activated only for the clone, so the copy starts active while the
		// template itself ends inactive again.
		m_pElemSrc.SetActive(true);

		GameObject pNewElem = (GameObject)GameObject.Instantiate(m_pElemSrc);

		m_pElemSrc.SetActive(false);

		// Local values are saved and reapplied because assigning transform.parent keeps the world
		// position, which would otherwise alter them under the table.
		Vector3 vLPos = pNewElem.transform.localPosition;
		Quaternion vLRot = pNewElem.transform.localRotation;
		Vector3 vlScale = pNewElem.transform.localScale;	
		pNewElem.transform.parent = pParent.transform;
		pNewElem.transform.localPosition = vLPos;
		pNewElem.transform.localRotation = vLRot;
		pNewElem.transform.localScale = vlScale;	

		pNewElem.name = pName;

		Elem pE = new Elem();
		pE.m_pContainer = pNewElem;
		pE.m_pItemIcon = Find.FindChildComponentSprite(pNewElem, "ItemIcon");
		pE.m_pCashIcon = Find.FindChildComponentSprite(pNewElem, "CashIcon");
		pE.m_pCoinIcon = Find.FindChildComponentSprite(pNewElem, "CoinIcon");
		pE.m_pName = Find.FindChildComponentLabel(pNewElem, "Name");
		pE.m_pCount = Find.FindChildComponentLabel(pNewElem, "Count");

		return pE;
	}

	public override void UpdateContents()
	{		
		base.UpdateContents();

		RefreshOriginalScrollViewPos();

		ItemTable pItemTable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;

		// ref_iIndex counts the rows in use, and a new row named e_<index> is cloned once it
		// reaches the pool size. Example: 3 inputs with 5 pooled rows fill rows 0 to 2 and hide
		// rows 3 and 4.
		int ref_iIndex = 0;

		for (int i = 0; i < m_tInElem.Count; i++)
		{
			InElem pE = m_tInElem[i];
			
			if (ref_iIndex >= m_tElem.Count)
			{
				m_tElem.Add(this.CreateElem(m_pTable.gameObject, "e_" + ref_iIndex));
			}

			Elem pElem = m_tElem[ref_iIndex++];
			pElem.m_pContainer.SetActive(true);

			switch (pE.m_e)
			{
				case InElem.eType.ITEM:
					pElem.m_pItemIcon.gameObject.SetActive(true);
					pElem.m_pCashIcon.gameObject.SetActive(false);
					pElem.m_pCoinIcon.gameObject.SetActive(false);

					// The item code is looked up in the saved item table to get the icon and the
					// name; the count goes in the Count label.
					ItemTable.Profile pProfile = pItemTable.GetProfile(pE.m_iItemCode);

					m_pFW.ChangeItemIcon(pElem.m_pItemIcon, pProfile.icon);

					pElem.m_pCount.text = Func.GetCommaNumber(pE.m_iCount);
					pElem.m_pName.text = pProfile.name;

					break;

				case InElem.eType.CASH:
					pElem.m_pItemIcon.gameObject.SetActive(false);
					pElem.m_pCashIcon.gameObject.SetActive(true);
					pElem.m_pCoinIcon.gameObject.SetActive(false);

					// Cash and coin rows put the amount, prefixed with a plus sign, into the Name
					// label.
					pElem.m_pName.text = "+" + Func.GetCommaNumber(pE.m_iCount);
					break;

				case InElem.eType.COIN:
					pElem.m_pItemIcon.gameObject.SetActive(false);
					pElem.m_pCashIcon.gameObject.SetActive(false);
					pElem.m_pCoinIcon.gameObject.SetActive(true);

					pElem.m_pName.text = "+" + Func.GetCommaNumber(pE.m_iCount);
					break;
			}
		}

		// 나머지는 숨겨주기
		for (int i = ref_iIndex; i < m_tElem.Count; i++)
		{
			m_tElem[i].m_pContainer.SetActive(false);
		}

		// Asks the table to reposition its children on its next update, after rows have been shown
		// or hidden.
		m_pTable.repositionNow = true;
	}

	public override void OnClick(GameObject over)
	{
		// OK does nothing when no callback is set.
		if (m_pOkBtn == over && null != m_pCallback_OkBtn)
		{
			m_pCallback_OkBtn();
		}
	}

	protected override void OnVisible(bool Is)
	{
		if (Is)
		{
			UITransformAnimation pAnimation_In = this.gameObject.GetComponentInChildren<UITransformAnimation>();
			pAnimation_In.enabled = true;

			// The list sits on the Hide layer while the opening animation plays. After 0.6 seconds
			// it is moved back to the UI layer and scrolled with Scroll(1.0f).
			Func.ChangeLayer(m_pScrollView, LayerMask.NameToLayer("Hide"));
			DelaySequence pDelaySequence = m_pFW.GetDelaySequence();
			pDelaySequence.Add(0, 0.6f, null, null, () =>
			{
				Func.ChangeLayer(m_pScrollView, LayerMask.NameToLayer("UI"));

				UIScrollView pScrollView = m_pScrollView.GetComponent<UIScrollView>();				
				pScrollView.Scroll(1.0f);
			});
		}
	}
}
