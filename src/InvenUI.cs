/*
 * Drives the inventory window's tab strip and switches between four sub-windows. Init collects tab
 * containers named e_1, e_2 and so on under Tabs, stopping at the first missing name. A click on
 * an unselected tab records it and calls UpdateContents. UpdateContents acts only when the
 * selection differs from the previous one: it restyles every tab, shows the matching sub-window
 * and hides the other three. Hiding this window hides all four sub-windows. Showing it keeps the
 * close button and tabs inactive until a queued zero-delay step turns them back on.
 */
using UnityEngine;
using System.Collections.Generic;

public class InvenUI : UI 
{
	/// <summary>
	/// Holds one tab's container and its two title labels; UpdateContents keeps exactly one of the
	/// labels active.
	/// </summary>
	private class MainTab
	{
		public GameObject m_pContainer = null;

		public UILabel m_pActiveTitle = null;
		public UILabel m_pDeactiveTitle = null;
	}

	GameObject m_pCloseBtn = null;

	List<MainTab> m_tTab = new List<MainTab>();

	/// <summary>
	/// -1 means no tab is selected; index i refers to the container named e_(i+1).
	/// </summary>
	private int m_iSelectedTab = -1;
	private int m_iPrevSelectedTab = -1;

	public override void Init()
	{
		base.Init();

		m_pCloseBtn = Find.FindChildObject(this.gameObject, "CloseBtn");

		GameObject pTabs = Find.FindChildObject(this.gameObject, "Tabs");

		// Numbering starts at 1, so m_tTab[0] holds e_1; a gap in the names drops every tab after
		// it.
		int iCount = 1;
		while (true)
		{
			GameObject pC = Find.FindChildObject(pTabs, "e_" + iCount);
			if (null == pC)
				break;

			MainTab pMainTab = new MainTab();
			pMainTab.m_pContainer = pC;
			pMainTab.m_pActiveTitle = Find.FindChildComponentLabel(pC, "ActiveTitle");
			pMainTab.m_pDeactiveTitle = Find.FindChildComponentLabel(pC, "DeactiveTitle");

			m_tTab.Add(pMainTab);

			iCount++;
		}
	}

	public override void ResetContents()
	{
		// With both indices at -1, the next selection of a real tab registers as a change, so its
		// sub-window is opened.
		m_iSelectedTab = -1;
		m_iPrevSelectedTab = -1;
	}

	protected override void OnUpdate(float dt)
	{
	}

	public void SetSelectedTab(int iIndex)
	{
		// Reselecting the current tab leaves the previous index alone, so UpdateContents sees no
		// change.
		if (iIndex == m_iSelectedTab)
			return;

		m_iPrevSelectedTab = m_iSelectedTab;

		m_iSelectedTab = iIndex;
	}

	public override void UpdateContents()
	{
		base.UpdateContents();

		// Example: moving from tab 1 to tab 2 gives prev 1 and selected 2, so the sub-windows
		// swap; on the next call both are 2 and nothing is redrawn.
		if (m_iSelectedTab != m_iPrevSelectedTab)
		{
			for (int i = 0; i < m_tTab.Count; i++)
			{
				MainTab pTab = m_tTab[i];

				if (i == m_iSelectedTab)
				{
					UIToggle pToggle = pTab.m_pContainer.GetComponent<UIToggle>();
					pToggle.value = true;

					pTab.m_pActiveTitle.gameObject.SetActive(true);
					pTab.m_pDeactiveTitle.gameObject.SetActive(false);

					// instantTween together with setting the sprite alpha directly switches the
					// highlight without a fade.
					pToggle.instantTween = true;
					pToggle.activeSprite.alpha = 1.0f;
				}
				else
				{
					UIToggle pToggle = pTab.m_pContainer.GetComponent<UIToggle>();

					pTab.m_pActiveTitle.gameObject.SetActive(false);
					pTab.m_pDeactiveTitle.gameObject.SetActive(true);

					pToggle.instantTween = true;
					pToggle.activeSprite.alpha = 0.0f;
				}
			}

			// An index outside 0 to 3, including -1, still restyles the tabs but opens no
			// sub-window.
			switch (m_iSelectedTab)
			{
				case 0:	// 유전자 강화
					{
						InvenGranulationUI pInvenGranulationUI = UiMgr.ins.Get(eUI.InvenGranulationUI) as InvenGranulationUI;
						
						pInvenGranulationUI.ResetContents();
						pInvenGranulationUI.SetSelectedTab(0);
						pInvenGranulationUI.UpdateContents();
						pInvenGranulationUI.SetVisible(true);

						UiMgr.ins.SetVisible(eUI.InvenRefrigatorUI, false);
						UiMgr.ins.SetVisible(eUI.InvenEquipUI, false);
						UiMgr.ins.SetVisible(eUI.InvenOthersUI, false);
					}
					break;

				case 1:	// 냉장고
					{
						InvenRefrigatorUI pInvenRefrigatorUI = UiMgr.ins.Get(eUI.InvenRefrigatorUI) as InvenRefrigatorUI;
						
						pInvenRefrigatorUI.ResetContents();
						pInvenRefrigatorUI.UpdateContents();
						pInvenRefrigatorUI.SetVisible(true);

						UiMgr.ins.SetVisible(eUI.InvenGranulationUI, false);
						UiMgr.ins.SetVisible(eUI.InvenEquipUI, false);
						UiMgr.ins.SetVisible(eUI.InvenOthersUI, false);
					}
					break;

				case 2:	// 도구상자
					{
						InvenEquipUI pInvenEquipUI = UiMgr.ins.Get(eUI.InvenEquipUI) as InvenEquipUI;

						pInvenEquipUI.ResetContents();
						// The equipment list is filled half a second later, behind the network
						// wait overlay, while the window itself is shown at once.
						UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
						DelaySequence pDelaySequence = m_pFW.GetDelaySequence();
						pDelaySequence.Add(0, 0.5f, null, null, () =>
						{
							pInvenEquipUI.UpdateContents();
							UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
						});

						pInvenEquipUI.SetVisible(true);

						UiMgr.ins.SetVisible(eUI.InvenGranulationUI, false);
						UiMgr.ins.SetVisible(eUI.InvenRefrigatorUI, false);
						UiMgr.ins.SetVisible(eUI.InvenOthersUI, false);
					}
					break;

				case 3:	// 기타
					{
						InvenOthersUI pInvenOthersUI = UiMgr.ins.Get(eUI.InvenOthersUI) as InvenOthersUI;

						pInvenOthersUI.ResetContents();
						pInvenOthersUI.UpdateContents();
						pInvenOthersUI.SetVisible(true);

						UiMgr.ins.SetVisible(eUI.InvenGranulationUI, false);
						UiMgr.ins.SetVisible(eUI.InvenRefrigatorUI, false);
						UiMgr.ins.SetVisible(eUI.InvenEquipUI, false);
					}
					break;
			}
		}

		// Syncing after the branch lets a later call with the same selection skip all the work.
		m_iPrevSelectedTab = m_iSelectedTab;
	}

	public override void OnClick(GameObject over)
	{
		if (m_pCloseBtn == over)
		{
			this.SetVisible(false);
		}

		else
		{
			for (int i = 0; i < m_tTab.Count; i++)
			{
				// The current tab is skipped, so clicking it again does nothing.
				if (i == m_iSelectedTab)
					continue;

				MainTab pTab = m_tTab[i];

				if (over == pTab.m_pContainer)
				{
					this.SetSelectedTab(i);
					this.UpdateContents();
					return;
				}
			}
		}
	}

	public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
	{
		switch (bGroup)
		{
			case 1:
				switch (bMsg)
				{
				}
				break;
		}
	}

	protected override void OnVisible(bool Is)
	{
		if (Is)
		{
			// The close button and tabs remain inactive at least until the delay sequence runs the
			// queued zero-delay step.
			m_pCloseBtn.SetActive(false);

			for (int i = 0; i < m_tTab.Count; i++)
				m_tTab[i].m_pContainer.SetActive(false);

			DelaySequence pDelaySequence = m_pFW.GetDelaySequence();

			pDelaySequence.Add(0, 0.0f, null, null, () =>
			{
				m_pCloseBtn.SetActive(true);

				for (int i = 0; i < m_tTab.Count; i++)
					m_tTab[i].m_pContainer.SetActive(true);
			});
		}
		else
		{
			// Every sub-window is hidden because this class does not record which one is open.
			UiMgr.ins.SetVisible(eUI.InvenGranulationUI, false);
			UiMgr.ins.SetVisible(eUI.InvenRefrigatorUI, false);
			UiMgr.ins.SetVisible(eUI.InvenEquipUI, false);
			UiMgr.ins.SetVisible(eUI.InvenOthersUI, false);
		}
	}
}
