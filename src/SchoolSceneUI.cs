/*
 * Drives the school screen, which has two tab bars: one under "Tabs" for a user without a school
 * and one under "Tabs2" for a user who has one. UpdateContents uses User.IsExistSchool to show the
 * matching bar. Only when the selected tab differs from the one it last applied does it highlight
 * that tab and open its sub-panel through UiMgr, hiding the sibling panels. OnClick turns a tab
 * click into SetSelectedTab followed by UpdateContents, and the close button returns to the world
 * map. The two index fields are the shared state: ResetContents sets both to -1, so nothing opens
 * until a tab is selected.
 */
using UnityEngine;
using System.Collections.Generic;

public class SchoolSceneUI : UI
{
    /// <summary>
    /// One tab's root object, which also carries its UIToggle, plus the two title labels that are
    /// swapped as the tab is selected or not.
    /// </summary>
    private class MainTab
    {
        public GameObject m_pContainer;
        public UILabel m_pActiveTitle;
        public UILabel m_pDeactiveTitle;
    }

    private GameObject m_pCloseBtn;
    private GameObject m_pTabRoot;
    private GameObject m_pTabRoot2;

    /// <summary>
    /// Tab lists in child order, so index 0 is the e_1 object. m_tTab serves the no-school bar and
    /// m_tTab2 the school bar, and the switch cases in UpdateContents are these indexes.
    /// </summary>
    private List<MainTab> m_tTab    = new List<MainTab>();
    private List<MainTab> m_tTab2   = new List<MainTab>();

    /// <summary>
    /// The tab to show and the tab UpdateContents last applied. When they are equal, UpdateContents
    /// only syncs which bar is visible. -1 matches no tab and no switch case.
    /// </summary>
    int m_iSelectedTab      = -1;
    int m_iPrevSelectedTab  = -1;

    public override void Init()
    {
        base.Init();

        m_pCloseBtn = Find.FindChildObject(gameObject, "CloseBtn");

        GameObject pTabRoot = Find.FindChildObject(gameObject, "Tabs");
        // Collects e_1, e_2, ... in order and stops at the first missing number, so a gap ends the
        // list: with only e_1, e_2 and e_4 present, two tabs are kept.
        for (int i=1;;++i)
        {
            GameObject pTab = Find.FindChildObject(pTabRoot, "e_" + i);
            if (null == pTab)
                break;

            MainTab pTabData = new MainTab();
            pTabData.m_pContainer    = pTab;
            pTabData.m_pActiveTitle  = Find.FindChildComponentLabel(pTab, "ActiveTitle");
            pTabData.m_pDeactiveTitle = Find.FindChildComponentLabel(pTab, "DeactiveTitle");
            m_tTab.Add(pTabData);
        }
        m_pTabRoot = pTabRoot;


        // Same scan for the school-member bar; its tab indexes are independent of the first bar's.
        pTabRoot = Find.FindChildObject(gameObject, "Tabs2");
        for (int i = 1; ; ++i)
        {
            GameObject pTab = Find.FindChildObject(pTabRoot, "e_" + i);
            if (null == pTab)
                break;

            MainTab pTabData = new MainTab();
            pTabData.m_pContainer = pTab;
            pTabData.m_pActiveTitle = Find.FindChildComponentLabel(pTab, "ActiveTitle");
            pTabData.m_pDeactiveTitle = Find.FindChildComponentLabel(pTab, "DeactiveTitle");
            m_tTab2.Add(pTabData);
        }
        m_pTabRoot2 = pTabRoot;
    }

    /// <summary>
    /// Putting both indexes at -1 makes them equal, so the next UpdateContents opens no sub-panel
    /// until SetSelectedTab picks a tab.
    /// </summary>
    public override void ResetContents()
    {
        m_iSelectedTab      = -1;
        m_iPrevSelectedTab  = -1;
    }
    protected override void OnUpdate(float dt)
    {

    }

    /// <summary>
    /// Picking the tab already stored changes nothing. Otherwise the old value becomes the previous
    /// one, so the two differ and the next UpdateContents applies the change.
    /// </summary>
    public void SetSelectedTab(int iIndex)
    {
        if (iIndex == m_iSelectedTab)
            return;

        m_iPrevSelectedTab = m_iSelectedTab;
        m_iSelectedTab = iIndex;
    }
    public override void UpdateContents()
    {
        base.UpdateContents();

        // The root switching runs on every call, so the visible bar follows school membership even
        // when the selection is unchanged. The activeSelf checks skip SetActive when the state
        // already matches.
        User pMy = m_pFW.GetMy();

        if (pMy.IsExistSchool())
        {
            if (false == m_pTabRoot2.activeSelf)
                m_pTabRoot2.SetActive(true);
            if (m_pTabRoot.activeSelf)
                m_pTabRoot.SetActive(false);
        }
        else
        {
            if (m_pTabRoot2.activeSelf)
                m_pTabRoot2.SetActive(false);
            if (false == m_pTabRoot.activeSelf)
                m_pTabRoot.SetActive(true);
        }

        // Stops once the selection is already applied, so repeated refreshes do not reset and
        // reopen the current sub-panel.
        if (m_iSelectedTab == m_iPrevSelectedTab)
            return;

        if (pMy.IsExistSchool())
        {
            // For the selected tab, the toggle is turned on with instantTween so it changes
            // without tweening, its active title is shown and its active sprite is made opaque.
            // Every other tab shows its inactive title with a transparent active sprite. An index
            // outside the list highlights no tab.
            for (int i = 0; i < m_tTab2.Count; ++i)
            {
                MainTab pTabData = m_tTab2[i];
                if (i == m_iSelectedTab)
                {
                    UIToggle pToggle = pTabData.m_pContainer.GetComponent<UIToggle>();
                    pToggle.instantTween = true;
                    pToggle.value = true;
                    pTabData.m_pActiveTitle.gameObject.SetActive(true);
                    pTabData.m_pDeactiveTitle.gameObject.SetActive(false);
                    pToggle.activeSprite.alpha = 1.0f;
                }
                else
                {
                    UIToggle pToggle = pTabData.m_pContainer.GetComponent<UIToggle>();
                    pToggle.instantTween = true;
                    pTabData.m_pActiveTitle.gameObject.SetActive(false);
                    pTabData.m_pDeactiveTitle.gameObject.SetActive(true);
                    pToggle.activeSprite.alpha = 0.0f;
                }
            }

            // Member cases: 0 opens SchoolInfoUI, 1 a battle panel, 2 SchoolChatUI and 3
            // SchoolFindUI. Each case resets and refreshes one panel, then hides the other school
            // panels so only one is open.
            switch (m_iSelectedTab)
            {
                case 0://학교정보
                    {
                        SchoolInfoUI pUI = UiMgr.ins.Get(eUI.SchoolInfoUI) as SchoolInfoUI;
                        pUI.ResetContents();
                        // The info panel shows the user's own school, found by its serial, with
                        // its back button hidden.
                        pUI.ShowBackBtn(false);
                        pUI.SetSelectedSchoolSerial(pMy.GetSchoolSerial());
                        pUI.UpdateContents();
                        // Hiding it first means the SetVisible(true) below starts from a hidden
                        // state even if the panel is already open.
                        if (pUI.IsVisible())
                            pUI.SetVisible(false);
                        pUI.SetVisible(true);

                        UiMgr.ins.SetVisible(eUI.SchoolFindUI, false);
                        UiMgr.ins.SetVisible(eUI.SchoolChatUI, false);
                        UiMgr.ins.SetVisible(eUI.SchoolBattleUI, false);
                        UiMgr.ins.SetVisible(eUI.SchoolBattleConsoleUI, false);
                    }
                    break;
                case 1://대결하기
                    {
                        // Only the owner grade gets SchoolBattleConsoleUI; every other grade gets
                        // SchoolBattleUI. Each branch hides the other battle panel.
                        if (define.eSchoolGrade.SCHOOL_GRADE_OWNER == m_pFW.GetMy().GetSchoolGrade())
                        {
                            SchoolBattleConsoleUI pUI = UiMgr.ins.Get(eUI.SchoolBattleConsoleUI) as SchoolBattleConsoleUI;
                            pUI.ResetContents();
                            pUI.UpdateContents();
                            pUI.SetVisible(true);

                            UiMgr.ins.SetVisible(eUI.SchoolFindUI, false);
                            UiMgr.ins.SetVisible(eUI.SchoolChatUI, false);
                            UiMgr.ins.SetVisible(eUI.SchoolInfoUI, false);
                            UiMgr.ins.SetVisible(eUI.SchoolBattleUI, false);
                        }
                        else
                        {
                            SchoolBattleUI pUI = UiMgr.ins.Get(eUI.SchoolBattleUI) as SchoolBattleUI;
                            pUI.ResetContents();
                            pUI.UpdateContents();
                            pUI.SetVisible(true);

                            UiMgr.ins.SetVisible(eUI.SchoolFindUI, false);
                            UiMgr.ins.SetVisible(eUI.SchoolChatUI, false);
                            UiMgr.ins.SetVisible(eUI.SchoolInfoUI, false);
                            UiMgr.ins.SetVisible(eUI.SchoolBattleConsoleUI, false);
                        }
                    }
                    break;
                case 2://채팅
                    {
                        SchoolChatUI pUI = UiMgr.ins.Get(eUI.SchoolChatUI) as SchoolChatUI;
                        pUI.ResetContents();
                        pUI.UpdateContents();
                        pUI.SetVisible(true);

                        UiMgr.ins.SetVisible(eUI.SchoolInfoUI, false);
                        UiMgr.ins.SetVisible(eUI.SchoolFindUI, false);
                        UiMgr.ins.SetVisible(eUI.SchoolBattleUI, false);
                        UiMgr.ins.SetVisible(eUI.SchoolBattleConsoleUI, false);
                    }
                    break;
                case 3://찾기
                    {
                        SchoolFindUI pUI = UiMgr.ins.Get(eUI.SchoolFindUI) as SchoolFindUI;
                        pUI.ResetContents();
                        // After its reset, the find panel always starts in COIN mode.
                        pUI.SetSelectedFindTab(SchoolFindUI.eFindMode.COIN);
                        pUI.UpdateContents();
                        pUI.SetVisible(true);

                        UiMgr.ins.SetVisible(eUI.SchoolInfoUI, false);
                        UiMgr.ins.SetVisible(eUI.SchoolChatUI, false);
                        UiMgr.ins.SetVisible(eUI.SchoolBattleUI, false);
                        UiMgr.ins.SetVisible(eUI.SchoolBattleConsoleUI, false);
                    }
                    break;
            }
        }
        else
        {
            for (int i = 0; i < m_tTab.Count; ++i)
            {
                MainTab pTabData = m_tTab[i];
                if (i == m_iSelectedTab)
                {
                    UIToggle pToggle = pTabData.m_pContainer.GetComponent<UIToggle>();
                    pToggle.instantTween = true;
                    pToggle.value = true;
                    pTabData.m_pActiveTitle.gameObject.SetActive(true);
                    pTabData.m_pDeactiveTitle.gameObject.SetActive(false);
                    pToggle.activeSprite.alpha = 1.0f;
                }
                else
                {
                    UIToggle pToggle = pTabData.m_pContainer.GetComponent<UIToggle>();
                    pToggle.instantTween = true;
                    pTabData.m_pActiveTitle.gameObject.SetActive(false);
                    pTabData.m_pDeactiveTitle.gameObject.SetActive(true);
                    pToggle.activeSprite.alpha = 0.0f;
                }
            }

            // Non-member cases: 0 opens SchoolFindUI and 1 opens SchoolCreateUI. Each hides the
            // other panel and SchoolInfoUI.
            switch (m_iSelectedTab)
            {
                case 0://찾기
                    {
                        SchoolFindUI pUI = UiMgr.ins.Get(eUI.SchoolFindUI) as SchoolFindUI;
                        pUI.ResetContents();
                        pUI.SetSelectedFindTab(SchoolFindUI.eFindMode.COIN);
                        pUI.UpdateContents();
                        pUI.SetVisible(true);

                        UiMgr.ins.SetVisible(eUI.SchoolCreateUI, false);
                        UiMgr.ins.SetVisible(eUI.SchoolInfoUI, false);
                    }
                    break;
                case 1://만들기
                    {
                        Text pText = m_pFW.GetText();
                        // A guest cannot create a school. Instead a two-button box appears: OK
                        // opens AccountMessegeUI, and cancel opens the find panel exactly as case
                        // 0 does. Both callbacks hide the box.
                        if (Framework.ins.m_GuestLogin || TitleSceneUI.ins.GetIsGuest())
                        {
                            MsgBoxUI.Callback_OnClick callbackOkBtn = delegate ()
                            {
                                UiMgr.ins.SetVisible(eUI.AccountMessegeUI, true);
                                MsgBoxUI.ins.SetVisible(false);
                            };
                            MsgBoxUI.Callback_OnClick callbackCancelBtn = delegate ()
                            {
                                SchoolFindUI pUI = UiMgr.ins.Get(eUI.SchoolFindUI) as SchoolFindUI;
                                pUI.ResetContents();
                                pUI.SetSelectedFindTab(SchoolFindUI.eFindMode.COIN);
                                pUI.UpdateContents();
                                pUI.SetVisible(true);

                                UiMgr.ins.SetVisible(eUI.SchoolCreateUI, false);
                                UiMgr.ins.SetVisible(eUI.SchoolInfoUI, false);
                                MsgBoxUI.ins.SetVisible(false);
                            };
                            MsgBoxUI.ins.SetBtnTitleText(pText.m_Text.BUTTON_TEXT_INTERLOCK);
                            m_pFW.PopMsgBox(pText.m_Text.GUEST_SCHOOL_CREATE_FAIL, MsgBoxUI.eBtnType.OK_AND_CANCEL_BTN_TEXT, callbackOkBtn, callbackCancelBtn);
                            // Returning skips the m_iPrevSelectedTab update at the end. Selected
                            // and previous stay different, so the next UpdateContents runs this
                            // branch again and pops the box again.
                            return;
                        }
                        else
                        {
                            SchoolCreateUI pUI = UiMgr.ins.Get(eUI.SchoolCreateUI) as SchoolCreateUI;
                            pUI.ResetContents();
                            pUI.UpdateContents();
                            pUI.SetVisible(true);

                            UiMgr.ins.SetVisible(eUI.SchoolFindUI, false);
                            UiMgr.ins.SetVisible(eUI.SchoolInfoUI, false);
                        }
                    }
                    break;
            }
        }

        // Marks the selection as applied, so the early return above skips later calls until
        // SetSelectedTab changes it.
        m_iPrevSelectedTab = m_iSelectedTab;

    }
    public override void OnClick(GameObject over)
    {
        // Close hides this screen and shows the world map at its SCHOOL location, with the defence
        // modal hidden.
        if (m_pCloseBtn == over)
        {
            SetVisible(false);
            WorldMapSceneUI pWorldMapUI = UiMgr.ins.Get(eUI.WorldMapSceneUI) as WorldMapSceneUI;
            pWorldMapUI.SetLocation(WorldMapSceneUI.eLocation.SCHOOL);
            pWorldMapUI.UpdateContents();
            pWorldMapUI.SetVisible(true);
            pWorldMapUI.SetVisibleDefenceModal(false);
            return;
        }

        User pMy = m_pFW.GetMy();

        // Only the bar for the current membership is searched. The selected index is skipped, so
        // clicking the open tab again does nothing.
        if (pMy.IsExistSchool())
        {
            for (int i = 0; i < m_tTab2.Count; ++i)
            {
                if (i == m_iSelectedTab)
                    continue;

                MainTab pTabData = m_tTab2[i];
                if (over == pTabData.m_pContainer)
                {
                    SetSelectedTab(i);
                    UpdateContents();
                    return;
                }
            }
        }
        else
        {
            for (int i = 0; i < m_tTab.Count; ++i)
            {
                if (i == m_iSelectedTab)
                    continue;

                MainTab pTabData = m_tTab[i];
                if (over == pTabData.m_pContainer)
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
        // Handles no message: other groups return here, and GAME messages reach the end with no
        // action.
        if (bGroup != (byte)define.eGroup.GAME)
            return;
    }
    protected override void OnVisible(bool Is)
    {
        // On show, the close button and every tab container are deactivated, and a delegate queued
        // on the framework's DelaySequence with 0.3f reactivates them. Both lists are re-enabled,
        // but tabs under the bar that UpdateContents deactivated stay hidden, because Unity does
        // not show children of an inactive parent.
        if (Is)
        {
            m_pCloseBtn.SetActive(false);
            for (int i = 0; i < m_tTab.Count; ++i)
                m_tTab[i].m_pContainer.SetActive(false);
            for (int i = 0; i < m_tTab2.Count; ++i)
                m_tTab2[i].m_pContainer.SetActive(false);

            DelaySequence pSequence = m_pFW.GetDelaySequence();
            pSequence.Add(0, 0.3f, null, null, delegate ()
            {
                m_pCloseBtn.SetActive(true);
                for (int i = 0; i < m_tTab.Count; ++i)
                    m_tTab[i].m_pContainer.SetActive(true);
                for (int i = 0; i < m_tTab2.Count; ++i)
                    m_tTab2[i].m_pContainer.SetActive(true);
            });
        }
        else
        {
            // Hiding this screen hides every school sub-panel it can open.
            UiMgr.ins.SetVisible(eUI.SchoolFindUI, false);
            UiMgr.ins.SetVisible(eUI.SchoolCreateUI, false);
            UiMgr.ins.SetVisible(eUI.SchoolInfoUI, false);
            UiMgr.ins.SetVisible(eUI.SchoolChatUI, false);
            UiMgr.ins.SetVisible(eUI.SchoolBattleUI, false);
            UiMgr.ins.SetVisible(eUI.SchoolBattleConsoleUI, false);
        }
    }
}
