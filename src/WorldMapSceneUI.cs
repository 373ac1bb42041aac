/*
 * Drives the world map screen: six location buttons, a cursor on the current location, and
 * transitions to other scene UIs. Init fills m_tBtn in eLocation order, so an enum value cast to
 * int indexes its button. UpdateContents shows only the current cursor and restores button
 * positions. OnClick maps a pressed button to a location. ForceClick then plays either a fade into
 * a full scene, or a short two-step sequence that clears the cursors, shows the network wait UI
 * and opens an overlay screen. Init must run before any method that indexes m_tBtn.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WorldMapSceneUI : UI
{
    /// <summary>
    /// Member order must match the order Init adds buttons. NUM_OF_LOCATION serves as a no-location
    /// value that clears every cursor.
    /// </summary>
    public enum eLocation
    {
        HOME,
        SCHOOL,
        SHOP,
        STADIUM,
        HISTORY,
        MINIGAME,

        NUM_OF_LOCATION
    }

    /// <summary>
    /// Top-level cursor looked up by name in Init and hidden there.
    /// </summary>
    GameObject m_pCursor = null;
    /// <summary>
    /// Unassigned, this defaults to HOME, the first enum value, so UpdateContents highlights Home
    /// until SetLocation is called.
    /// </summary>
    eLocation m_eCurrLoc;

    /// <summary>
    /// Parts of one button: m_S is the Background's local position captured in Init, and m_E a
    /// point 10 units above it, e.g. m_S (0,-50,0) gives m_E (0,-40,0).
    /// </summary>
    class BtnElem
    {
        public GameObject m_pContainer = null;
        public GameObject m_pBackground = null;
        public GameObject m_pCursor = null;
        public Vector3 m_S = Vector3.zero;
        public Vector3 m_E = Vector3.zero;
    }
    List<BtnElem> m_tBtn = new List<BtnElem>();

    /// <summary>
    /// Hidden in Init and shown by the Shop, School and History transitions through
    /// SetVisibleDefenceModal.
    /// </summary>
    GameObject m_pModal = null;

    public override void Init()
    {
        base.Init();

        m_pCursor = Find.FindChildObject(gameObject, "Cursor");
        m_pCursor.SetActive(false);

        m_pModal = Find.FindChildObject(gameObject, "Modal");
        m_pModal.SetActive(false);

        // Each block looks up a container by name, then its Background and Cursor children. A
        // missing container or Background makes the position read throw, so the hierarchy must
        // hold all six.
        BtnElem tElem = new BtnElem();
        tElem.m_pContainer = Find.FindChildObject(gameObject, "HomeBtn");
        tElem.m_pBackground = Find.FindChildObject(tElem.m_pContainer, "Background");
        tElem.m_pCursor = Find.FindChildObject(tElem.m_pContainer, "Cursor");
        tElem.m_S = tElem.m_pBackground.transform.localPosition;
        tElem.m_E = tElem.m_S + (Vector3.up * 10.0f);
        m_tBtn.Add(tElem);

        tElem = new BtnElem();
        tElem.m_pContainer = Find.FindChildObject(gameObject, "SchoolBtn");
        tElem.m_pBackground = Find.FindChildObject(tElem.m_pContainer, "Background");
        tElem.m_pCursor = Find.FindChildObject(tElem.m_pContainer, "Cursor");
        tElem.m_S = tElem.m_pBackground.transform.localPosition;
        tElem.m_E = tElem.m_S + (Vector3.up * 10.0f);
        m_tBtn.Add(tElem);

        tElem = new BtnElem();
        tElem.m_pContainer = Find.FindChildObject(gameObject, "ShopBtn");
        tElem.m_pBackground = Find.FindChildObject(tElem.m_pContainer, "Background");
        tElem.m_pCursor = Find.FindChildObject(tElem.m_pContainer, "Cursor");
        tElem.m_S = tElem.m_pBackground.transform.localPosition;
        tElem.m_E = tElem.m_S + (Vector3.up * 10.0f);
        m_tBtn.Add(tElem);

        tElem = new BtnElem();
        tElem.m_pContainer = Find.FindChildObject(gameObject, "StadiumBtn");
        tElem.m_pBackground = Find.FindChildObject(tElem.m_pContainer, "Background");
        tElem.m_pCursor = Find.FindChildObject(tElem.m_pContainer, "Cursor");
        tElem.m_S = tElem.m_pBackground.transform.localPosition;
        tElem.m_E = tElem.m_S + (Vector3.up * 10.0f);
        m_tBtn.Add(tElem);

        tElem = new BtnElem();
        tElem.m_pContainer = Find.FindChildObject(gameObject, "HistoryBtn");
        tElem.m_pBackground = Find.FindChildObject(tElem.m_pContainer, "Background");
        tElem.m_pCursor = Find.FindChildObject(tElem.m_pContainer, "Cursor");
        tElem.m_S = tElem.m_pBackground.transform.localPosition;
        tElem.m_E = tElem.m_S + (Vector3.up * 10.0f);
        m_tBtn.Add(tElem);

        tElem = new BtnElem();
        tElem.m_pContainer = Find.FindChildObject(gameObject, "MiniGameBtn");
        tElem.m_pBackground = Find.FindChildObject(tElem.m_pContainer, "Background");
        tElem.m_pCursor = Find.FindChildObject(tElem.m_pContainer, "Cursor");
        tElem.m_S = tElem.m_pBackground.transform.localPosition;
        tElem.m_E = tElem.m_S + (Vector3.up * 10.0f);
        m_tBtn.Add(tElem);
    }

    public override void ResetContents()
    {
    }

    public void SetLocation(eLocation e)
    {
        m_eCurrLoc = e;
    }
    public eLocation GetLocation()
    {
        return m_eCurrLoc;
    }

    /// <summary>
    /// Calls SetActive only when the state actually changes.
    /// </summary>
    public void SetVisibleDefenceModal(bool Is)
    {
        if (Is)
        {
            if (!m_pModal.activeSelf)
            {
                m_pModal.SetActive(true);
            }
        }
        else
        {
            if (m_pModal.activeSelf)
            {
                m_pModal.SetActive(false);
            }
        }
    }

    protected override void OnUpdate(float dt)
    {
    }

    public override void UpdateContents()
    {
        base.UpdateContents();

        // NUM_OF_LOCATION hides every cursor; any other value shows its own cursor and hides the
        // other five.
        if (m_eCurrLoc == eLocation.NUM_OF_LOCATION)
        {
            for (int i = 0; i < m_tBtn.Count; ++i)
            {
                BtnElem e = m_tBtn[i];
                e.m_pCursor.SetActive(false);
            }
        }
        else
        {
            // The cast indexes m_tBtn directly, so m_eCurrLoc must be a real location and Init
            // must have filled all six entries.
            BtnElem curr = m_tBtn[(int)m_eCurrLoc];
            curr.m_pCursor.SetActive(true);
            for (int i = 0; i < m_tBtn.Count; ++i)
            {
                if (i == (int)m_eCurrLoc)
                    continue;

                BtnElem e = m_tBtn[i];
                e.m_pCursor.SetActive(false);
            }
        }

        // Position Reset
        for (int i = 0; i < m_tBtn.Count; ++i)
        {
            BtnElem e = m_tBtn[i];
            e.m_pBackground.transform.localPosition = e.m_S;
        }

        // The map's background track is started only when another track is playing, so repeated
        // UpdateContents calls do not restart it.
        if (m_pFW.GetSound().GetPlayingBg() != Sound.eBg.m_02_c)
        {
            m_pFW.GetSound().Play(Sound.eBg.m_02_c,
                                  m_pFW.GetBgSoundDummy()
                                  );
        }
    }

    /// <summary>
    /// Compares the pressed object with each button's container; an object that matches none falls
    /// through and nothing happens.
    /// </summary>
    public override void OnClick(GameObject over)
    {
        if (over == m_tBtn[(int)eLocation.HOME].m_pContainer)
        {
            ForceClick(eLocation.HOME);
        }
        else if (over == m_tBtn[(int)eLocation.SCHOOL].m_pContainer)
        {
            ForceClick(eLocation.SCHOOL);
        }
        else if (over == m_tBtn[(int)eLocation.SHOP].m_pContainer)
        {
            ForceClick(eLocation.SHOP);
        }
        else if (over == m_tBtn[(int)eLocation.STADIUM].m_pContainer)
        {
            // Stadium is handled here rather than in ForceClick, so the current location is left
            // unchanged. The first callback starts a one-second fade, and the third hides the map
            // and opens a reset StadiumSceneUI.
            DelaySequence tSeq = m_pFW.GetDelaySequence();
            tSeq.Add(0, 0.5f,
                () => {
                    FadeUI ui = (FadeUI)UiMgr.ins.Get(eUI.FadeUI);
                    ui.UpdateContents();
                    ui.StartFade(1.0f, null);
                    ui.SetVisible(true);
                },
                null,
                () => {
                    SetVisible(false);

                    UI ui = UiMgr.ins.Get(eUI.StadiumSceneUI);
                    ui.ResetContents();
                    ui.UpdateContents();
                    ui.SetVisible(true);
                }
            );
        }
        else if (over == m_tBtn[(int)eLocation.HISTORY].m_pContainer)
        {
            ForceClick(eLocation.HISTORY);
        }
        else if (over == m_tBtn[(int)eLocation.MINIGAME].m_pContainer)
        {
            ForceClick(eLocation.MINIGAME);

            // Opening the minigame also sends a playtime log request with flag 1 and a random
            // offset from 0 to 99998, since Random.Range with int arguments excludes its maximum.
            WebNetExtend pWeb = Framework.ins.GetWebNet();
            req_game_playtime_log_u_s d = req_game_playtime_log_u_s.GetInstance();
            d.m_pAccount = Preference.GetAccountId();
            d.m_pPassword = Preference.GetAccountPw();
            d.m_iFlag = 1;// Start
            d.m_iOffset = UnityEngine.Random.Range(0, 99999);

            pWeb.Send_req_game_playtime_log_u_s(d);
        }
    }
    public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
    {
        // Only responses in the GAME group are handled, and of those only PROT_RES_NEW_TO_OLD_LOG,
        // which hides the network wait UI.
        if (bGroup != (byte)define.eGroup.GAME)
            return;

        switch (bMsg)
        {
        case prot.ru.game.PROT_RES_NEW_TO_OLD_LOG:
            UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
            break;
        }
        
    }
    /// <summary>
    /// Home and Minigame fade into a full scene and hide this map. Shop, School and History keep
    /// the map visible and open their screen over it after clearing the cursors. Stadium has no
    /// case here, so passing it does nothing.
    /// </summary>
    public void ForceClick(eLocation e)
    {
        switch (e)
        {
        case eLocation.HOME:
            {
                DelaySequence tSeq = m_pFW.GetDelaySequence();
                tSeq.Add(0, 0.5f,
                    () => {
                        FadeUI ui = (FadeUI)UiMgr.ins.Get(eUI.FadeUI);
                        ui.StartFade(1.0f, null);
                        ui.UpdateContents();
                        ui.SetVisible(true);
                    },
                    null,
                    () => {
                        SetVisible(false);

                        UI ui = UiMgr.ins.Get(eUI.LivingRoomSceneUI);
                        ui.UpdateContents();
                        ui.SetVisible(true);
                    }
                );

                // 선물 목록을 받아온다.
                WebNetExtend tNet = m_pFW.GetWebNet();
                // Requests the gift list from offset 0 and shows the network wait UI, which this
                // method does not hide.
                req_gift_list_u_s c = req_gift_list_u_s.GetInstance();
                c.m_pAccount = Preference.GetAccountId();
                c.m_pPassword = Preference.GetAccountPw();
                c.m_iOffset = 0;
                tNet.Send_req_gift_list_u_s(c);
                UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
            }
            break;
        case eLocation.SHOP:
            {
                SetLocation(eLocation.NUM_OF_LOCATION);// 일부러 모든 버튼 네비게이션이 제거되도록 Update.
                UpdateContents();

                // Two entries of 0.25: the first shows the network wait UI. The second selects
                // Shop, hides the wait UI, raises the modal and opens the shop on tab 0.
                DelaySequence tSeq = m_pFW.GetDelaySequence();
                // 네비게이션 제거 유지 시간.
                tSeq.Add(0, 0.25f,
                    () => {
                        UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
                    },
                    null,
                    null
                );
                // 실제 변경.
                tSeq.Add(0, 0.25f,
                    null,
                    null,
                    () => {
                        SetLocation(eLocation.SHOP);
                        UpdateContents();

                        UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                        SetVisibleDefenceModal(true);
                        ShopSceneUI ui = (ShopSceneUI)UiMgr.ins.Get(eUI.ShopSceneUI);
                        ui.ResetContents();
                        ui.SetSelectedTab(0);
                        ui.UpdateContents();
                        ui.SetVisible(true);
                    }
                );
            }
            break;
        case eLocation.SCHOOL:
            {
                // Same two-step pattern as Shop, ending in SchoolSceneUI on tab 0.
                SetLocation(eLocation.NUM_OF_LOCATION);
                UpdateContents();

                DelaySequence tSeq = m_pFW.GetDelaySequence();
                tSeq.Add(0, 0.25f,
                    () => {
                        UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
                    },
                    null,
                    null
                );
                tSeq.Add(0, 0.25f,
                    null,
                    null,
                    () => {
                        SetLocation(eLocation.SCHOOL);
                        UpdateContents();
                        UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                        SetVisibleDefenceModal(true);
                        SchoolSceneUI ui = (SchoolSceneUI)UiMgr.ins.Get(eUI.SchoolSceneUI);
                        ui.ResetContents();
                        ui.SetSelectedTab(0);
                        ui.UpdateContents();
                        ui.SetVisible(true);
                    }
                );
            }
            break;
        case eLocation.HISTORY:
            {
                // Same pattern again, opening FrameRankUI, which gets no tab selection.
                SetLocation(eLocation.NUM_OF_LOCATION);
                UpdateContents();

                DelaySequence tSeq = m_pFW.GetDelaySequence();
                tSeq.Add(0, 0.25f,
                    () => {
                        UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
                    },
                    null,
                    null
                );
                tSeq.Add(0, 0.25f,
                    null,
                    null,
                    () => {
                        SetLocation(eLocation.HISTORY);
                        UpdateContents();
                        UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                        SetVisibleDefenceModal(true);
                        FrameRankUI ui = (FrameRankUI)UiMgr.ins.Get(eUI.FrameRankUI);
                        ui.ResetContents();
                        ui.UpdateContents();
                        ui.SetVisible(true);
                    }
                );
            }
            break;
        case eLocation.MINIGAME:
            {
                DelaySequence tSeq = m_pFW.GetDelaySequence();
                tSeq.Add(0, 0.5f,
                    () => {
                        FadeUI ui = (FadeUI)UiMgr.ins.Get(eUI.FadeUI);
                        ui.StartFade(1.0f, null);
                        ui.UpdateContents();
                        ui.SetVisible(true);
                    },
                    null,
                    () => {
                        SetVisible(false);

                        MiniGameIntroSceneUI ui = (MiniGameIntroSceneUI)UiMgr.ins.Get(eUI.MiniGameIntroSceneUI);
                        ui.UpdateContents();
                        // Passes this map's UI id to the minigame intro.
                        ui.FromWhat(eUI.WorldMapSceneUI);
                        ui.SetVisible(true);
                    }
                );
            }
            break;
        }
    }
    /// <summary>
    /// Opens the shop at once on tab iTab, without the delay sequence or the network wait UI. The
    /// first UpdateContents clears every cursor and the second shows the Shop cursor.
    /// </summary>
    public void ForceClick_Shop(int iTab)
    {
        SetLocation(eLocation.NUM_OF_LOCATION);// 일부러 모든 버튼 네비게이션이 제거되도록 Update.
        UpdateContents();

        SetLocation(eLocation.SHOP);
        UpdateContents();

        SetVisibleDefenceModal(true);
        ShopSceneUI ui = (ShopSceneUI)UiMgr.ins.Get(eUI.ShopSceneUI);
        ui.ResetContents();
        ui.SetSelectedTab(iTab);
        ui.UpdateContents();
        ui.SetVisible(true);
    }
}
