/*
 * Runs a shop screen whose tab toggles choose which of three item-buy panels is shown. Init
 * collects the tabs in child-name order, and clicking a tab other than the current one calls
 * SetSelectedTab and then UpdateContents. UpdateContents restyles every tab and swaps panels only
 * while m_iSelectedTab differs from m_iPrevSelectedTab, then makes the two equal, so calling it
 * again does nothing until the selection changes. Showing the screen hides the close button and
 * tabs and restores them from a delay-sequence callback; hiding it closes all three buy panels.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopSceneUI : UI
{
    GameObject m_pCloseBtn;
    /// <summary>
    /// Holds the tabs in child-name order, so "e_1" is index 0; that index is what SetSelectedTab,
    /// OnClick and the panel switch use.
    /// </summary>
    List<MainTab> m_tTab = new List<MainTab>();
    /// <summary>
    /// -1 means no tab is chosen; UpdateContents compares it with m_iPrevSelectedTab to decide
    /// whether to redraw.
    /// </summary>
    int m_iSelectedTab = -1;
    int m_iPrevSelectedTab = -1;

    /// <summary>
    /// Holds references to one tab's objects; the container carries the UIToggle that
    /// UpdateContents fetches on each redraw.
    /// </summary>
    class MainTab
    {
        public GameObject m_pContainer; // UIToggle
        public UILabel m_pActiveTitle;
        public UILabel m_pDeactiveTitle;
    }

    public override void Init()
    {
        base.Init();
        m_pCloseBtn = Find.FindChildObject(gameObject, "CloseBtn");

        GameObject pTabLayer = Find.FindChildObject(gameObject, "Tabs");
        // Child names are 1-based while list indices are 0-based: "e_1" becomes index 0, "e_2"
        // index 1.
        int iTabCount = 1;

        // The scan stops at the first missing number, so children "e_1" and "e_3" give just one
        // tab.
        while (true)
        {
            GameObject pTab = Find.FindChildObject(pTabLayer, "e_" + iTabCount);
            if (null == pTab) break;

            MainTab pTabElem = new MainTab();
            pTabElem.m_pContainer = pTab;
            pTabElem.m_pActiveTitle = Find.FindChildComponentLabel(pTab, "ActiveTitle");
            pTabElem.m_pDeactiveTitle = Find.FindChildComponentLabel(pTab, "DeactiveTitle");
            m_tTab.Add(pTabElem);
            ++iTabCount;
        }
    }

    public override void ResetContents()
    {
        // Both indices become equal at -1, so UpdateContents redraws nothing until SetSelectedTab
        // picks a tab.
        m_iSelectedTab = -1;
        m_iPrevSelectedTab = -1;
    }

    protected override void OnUpdate(float dt)
    {

    }

    public void SetSelectedTab(int iIndex)
    {
        // Choosing the tab that is already selected changes nothing and leaves the previous index
        // as it was.
        if (iIndex == m_iSelectedTab)
        {
            return;
        }

        // Keeps the old choice so UpdateContents can see that the two differ; for example, going
        // from 0 to 2 leaves prev 0 and selected 2.
        m_iPrevSelectedTab = m_iSelectedTab;
        m_iSelectedTab = iIndex;
    }

    public override void UpdateContents()
    {
        base.UpdateContents();

        // A redraw happens only on a change; with selected 2 and prev 0 it redraws once, and the
        // closing assignment sets prev to 2.
        if (m_iSelectedTab != m_iPrevSelectedTab)
        {
            for (int i = 0; i < m_tTab.Count; i++)
            {
                MainTab pTab = m_tTab[i];
                // Only the selected tab gets its toggle value set to true and its active title and
                // active sprite shown; every other tab gets its inactive title and a zero-alpha
                // active sprite.
                if (i == m_iSelectedTab)
                {
                    UIToggle pToggle = pTab.m_pContainer.GetComponent<UIToggle>();
                    pToggle.value = true;
                    pTab.m_pActiveTitle.gameObject.SetActive(true);
                    pTab.m_pDeactiveTitle.gameObject.SetActive(false);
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

            // Maps each tab index to a panel: 0 shows the granulation panel (opened on its own tab
            // 0), 1 the foodstuff panel and 2 the equip panel, and each case hides the other two.
            // Any other index shows and hides nothing.
            switch (m_iSelectedTab)
            {
                case 0: {
                        ShopGranulationItemBuyUI pUI = UiMgr.ins.Get(eUI.ShopGranulationItemBuyUI) as ShopGranulationItemBuyUI;
                        pUI.ResetContents();
                        pUI.SetSelectedTab(0);
                        pUI.UpdateContents();
                        pUI.SetVisible(true);
                        UiMgr.ins.SetVisible(eUI.ShopFoodStuffItemBuyUI, false);
                        UiMgr.ins.SetVisible(eUI.ShopEquipItemBuyUI, false);
                    }
                    break;
                case 1: {
                        ShopFoodStuffItemBuyUI pUI = UiMgr.ins.Get(eUI.ShopFoodStuffItemBuyUI) as ShopFoodStuffItemBuyUI;
                        pUI.ResetContents();
                        pUI.UpdateContents();
                        pUI.SetVisible(true);
                        UiMgr.ins.SetVisible(eUI.ShopGranulationItemBuyUI, false);
                        UiMgr.ins.SetVisible(eUI.ShopEquipItemBuyUI, false);
                    }
                    break;
                case 2: {
                        ShopEquipItemBuyUI pUI = UiMgr.ins.Get(eUI.ShopEquipItemBuyUI) as ShopEquipItemBuyUI;
                        pUI.ResetContents();

                        // NetWaitUI stays visible until the queued delegate fills the equip panel.
                        // The panel becomes visible at once, while its UpdateContents waits on the
                        // delay sequence that was given 0.5f.
                        UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
                        DelaySequence pDelay = m_pFW.GetDelaySequence();
                        pDelay.Add(0, 0.5f, null, null, delegate() {
                            pUI.UpdateContents();
                            UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                        });

                        pUI.SetVisible(true);
                        UiMgr.ins.SetVisible(eUI.ShopGranulationItemBuyUI, false);
                        UiMgr.ins.SetVisible(eUI.ShopFoodStuffItemBuyUI, false);
                    }
                    break;
            }
        }

        // Syncing here means the next UpdateContents call skips the redraw unless SetSelectedTab
        // has changed the selection in between.
        m_iPrevSelectedTab = m_iSelectedTab;
    }

    public override void OnClick(GameObject over)
    {
        // Closing returns to the world map with its location set to the shop and its defence modal
        // hidden.
        if (m_pCloseBtn == over)
        {
            SetVisible(false);
            WorldMapSceneUI pUI = UiMgr.ins.Get(eUI.WorldMapSceneUI) as WorldMapSceneUI;
            pUI.SetLocation(WorldMapSceneUI.eLocation.SHOP);
            pUI.UpdateContents();
            pUI.SetVisible(true);
            pUI.SetVisibleDefenceModal(false);
        }
        else
        {
            // The current tab is skipped, so clicking it does nothing. The first container that
            // matches the clicked object is selected and drawn straight away.
            for(int i=0; i< m_tTab.Count; ++i)
            {
                if(i == m_iSelectedTab)
                {
                    continue;
                }

                MainTab pTab = m_tTab[i];
                if(over == pTab.m_pContainer)
                {
                    SetSelectedTab(i);
                    UpdateContents();
                    return;
                }
            }
        }
    }

    public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
    {
        // Messages outside group 1 are dropped, and group 1 messages get no further handling.
        if (1 != bGroup) return;
    }

    protected override void OnVisible(bool Is)
    {
        if (Is)
        {
            // On show, the close button and tab containers are turned off, then turned back on by
            // a callback queued on the delay sequence with 0.0f rather than right away.
            m_pCloseBtn.SetActive(false);
            for (int i = 0; i < m_tTab.Count; i++)
            {
                MainTab pTab = m_tTab[i];
                pTab.m_pContainer.SetActive(false);
            }


            DelaySequence pDelay = m_pFW.GetDelaySequence();
            pDelay.Add(0, 0.0f, null, null, delegate() {
                m_pCloseBtn.SetActive(true);
                for (int i = 0; i < m_tTab.Count; i++)
                {
                    MainTab pTab = m_tTab[i];
                    pTab.m_pContainer.SetActive(true);
                }
            });
        }
        else
        {
            // Hiding the shop hides every buy panel, so none stays open over the next screen.
            UiMgr.ins.SetVisible(eUI.ShopGranulationItemBuyUI, false);
            UiMgr.ins.SetVisible(eUI.ShopFoodStuffItemBuyUI, false);
            UiMgr.ins.SetVisible(eUI.ShopEquipItemBuyUI, false);
        }
    }
}
