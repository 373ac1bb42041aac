/*
 * Top bar shown while the player is visiting another user's rooms. UpdateContents fills the title
 * with the visited user's nickname inside the FRIEND_VISIT text. In friend-visit mode the nickname
 * comes from the player's friend list, and in school-member mode from the saved school member
 * list. The return button ends whichever mode is active and reloads the player's own baby from
 * their profile and level. It then queues two steps on the framework's DelaySequence that fade out
 * the visit rooms and bring back either the friend list or the school screens.
 */
using System.Xml.Serialization;
using UnityEngine;

public class VisitTopUI : UI
{
    #region attribute
    /// <summary>
    /// Title label set in UpdateContents, looked up by the child name MainTitle in Init.
    /// </summary>
    UILabel m_pMainTitle;
    /// <summary>
    /// Compared by reference against the clicked object in OnClick to detect the return button.
    /// </summary>
    GameObject m_pReturnBtn;

    #endregion

    #region public method
    public VisitTopUI()
    {

    }

    /// <summary>
    /// UpdateContents and OnClick read the fields set here, so they depend on Init having run
    /// first.
    /// </summary>
    public override void Init()
    {
        base.Init();

        m_pMainTitle = Find.FindChildComponentLabel(gameObject, "MainTitle");

        m_pReturnBtn = Find.FindChildObject(gameObject, "ReturnBtn");
    }

    public override void ResetContents()
    {

    }

    protected override void OnUpdate(float dt)
    {
    }

    /// <summary>
    /// When neither visit mode is set, the title keeps whatever text it already had.
    /// </summary>
    public override void UpdateContents()
    {
        base.UpdateContents();

        if (m_pFW.IsFriendVisitMode())
        {
            Text pText = m_pFW.GetText();
            User pMy = m_pFW.GetMy();
            FriendVisit pFriendVisit = m_pFW.GetFriendVisit();
            // The serial stored in FriendVisit is looked up in the player's own friend list to get
            // the nickname shown in the title.
            Friend pFriend = pMy.GetFriendFromUserSerial(pFriendVisit.GetUserSerial());
            string strMain = pText.GetParamString(pText.m_Text.FRIEND_VISIT, pFriend.m_pNickName);

            m_pMainTitle.text = strMain;
        }
        else if (m_pFW.IsSchoolMemberVisitMode())
        {
            Text pText = m_pFW.GetText();
            SchoolMemberVisit pVisit = m_pFW.GetSchoolMemberVisit();
            // Both modes use the same FRIEND_VISIT text; only the source of the nickname differs,
            // here the SCHOOL_MEMBER_LIST save entry.
            SchoolMemberList pList = (SchoolMemberList)m_pFW.GetSave(define.eSave.SCHOOL_MEMBER_LIST);
            SchoolMember pMember = pList.GetFromUserSerial(pVisit.GetUserSerial());
            string strMain = pText.GetParamString(pText.m_Text.FRIEND_VISIT, pMember.m_pNickName);

            m_pMainTitle.text = strMain;
        }
    }
    #endregion

    #region receive event
    public override void OnClick(GameObject over)
    {
        if(over == m_pReturnBtn)
        {
            // Friend mode is checked first, so if both flags were set only this branch would run,
            // as in UpdateContents.
            if (m_pFW.IsFriendVisitMode())
            {
                // Clearing the flag before anything else means a repeated click finds neither mode
                // set and does nothing.
                m_pFW.SetFriendVisitMode(false);

                User pMy = m_pFW.GetMy();
                BabyProfile pCur = pMy.GetBabyProfile();
                int iLv = pMy.GetLv();

                // The player's own baby is rebuilt from their current sex, level and equipped
                // costume, and kept hidden while the transition runs.
                m_pFW.LoadBaby(pCur.m_eSex, iLv, pCur.m_iEquipCostume);
                m_pFW.VisibleBaby(false);

                DelaySequence pDelaySeq = m_pFW.GetDelaySequence();
                // First step: its opening callback shows NetWaitUI, starts a one-second fade, and
                // hides every room scene UI, this bar and the room and baby objects. Its closing
                // callback restores the main room, the top bar with window, exp bar and money, and
                // a refreshed friend list.
                pDelaySeq.Add(0, 0.5f, () =>
                {
                    UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

                    FadeUI pFadeUI = (FadeUI)UiMgr.ins.Get(eUI.FadeUI);
                    pFadeUI.StartFade(1.0f, null);
                    pFadeUI.UpdateContents();
                    pFadeUI.SetVisible(true);

                    UiMgr.ins.SetVisible(eUI.LivingRoomSceneUI, false);
                    UiMgr.ins.SetVisible(eUI.BabyRoomSceneUI, false);
                    UiMgr.ins.SetVisible(eUI.KitchenSceneUI, false);
                    UiMgr.ins.SetVisible(eUI.VisitTopUI, false);

                    m_pFW.VisibleRooms(false);
                    m_pFW.VisibleBaby(false);
                }, null, () =>
                {
                    MainRoomSceneUI pMainRoomSceneUI = (MainRoomSceneUI)UiMgr.ins.Get(eUI.MainRoomSceneUI);
                    pMainRoomSceneUI.UpdateContents();
                    pMainRoomSceneUI.SetVisible(true);

                    SceneTopUI pSceneTopUI = (SceneTopUI)UiMgr.ins.Get(eUI.SceneTopUI);
                    pSceneTopUI.UpdateContents();
                    pSceneTopUI.SetVisible(true);
                    pSceneTopUI.VisibleWindow(true);
                    pSceneTopUI.VisibleExpBar(true);
                    pSceneTopUI.VisibleMoney(true);

                    UiMgr.ins.SetVisible(eUI.FriendUI, true);
                    UiMgr.ins.SetVisible(eUI.FriendListUI, true);

                    FriendListUI pListUI = (FriendListUI)UiMgr.ins.Get(eUI.FriendListUI);
                    pListUI.Refresh();
                });
                // Second step has only a closing callback: it disables and re-enables the baby's
                // Animation component and hides the NetWaitUI that the first step showed.
                pDelaySeq.Add(0, 0.5f, null, null, () =>
                {
                    //애니메이션 재생. 요거 안하면 이름 애니메이션 방식때문에 이름이 바닥에 내려감.
                    Animation pAni = m_pFW.GetBaby().GetContainer().GetComponent<UnityEngine.Animation>();
                    pAni.enabled = false;
                    pAni.enabled = true;

                    UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                });
            }
            else if (m_pFW.IsSchoolMemberVisitMode())
            {
                // Same transition as the friend branch, except the closing callback returns to the
                // world map and school screens, with SceneTopUI hidden and SchoolInfoUI refreshed.
                m_pFW.SetSchoolMemberVisitMode(false);

                User pMy = m_pFW.GetMy();
                BabyProfile pCur = pMy.GetBabyProfile();
                int iLv = pMy.GetLv();

                m_pFW.LoadBaby(pCur.m_eSex, iLv, pCur.m_iEquipCostume);
                m_pFW.VisibleBaby(false);

                DelaySequence pDelaySeq = m_pFW.GetDelaySequence();
                pDelaySeq.Add(0, 0.5f, () =>
                {
                    UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

                    FadeUI pFadeUI = (FadeUI)UiMgr.ins.Get(eUI.FadeUI);
                    pFadeUI.StartFade(1.0f, null);
                    pFadeUI.UpdateContents();
                    pFadeUI.SetVisible(true);

                    UiMgr.ins.SetVisible(eUI.LivingRoomSceneUI, false);
                    UiMgr.ins.SetVisible(eUI.BabyRoomSceneUI, false);
                    UiMgr.ins.SetVisible(eUI.KitchenSceneUI, false);
                    UiMgr.ins.SetVisible(eUI.VisitTopUI, false);

                    m_pFW.VisibleRooms(false);
                    m_pFW.VisibleBaby(false);
                }, null, () =>
                {
                    UiMgr.ins.SetVisible(eUI.SceneTopUI, false);
                    UiMgr.ins.SetVisible(eUI.WorldMapSceneUI, true);
                    UiMgr.ins.SetVisible(eUI.SchoolSceneUI, true);
                    UiMgr.ins.SetVisible(eUI.SchoolInfoUI, true);

                    SchoolInfoUI pInfoUI = (SchoolInfoUI)UiMgr.ins.Get(eUI.SchoolInfoUI);
                    pInfoUI.Refresh();
                });
                pDelaySeq.Add(0, 0.5f, null, null, () =>
                {
                    //애니메이션 재생. 요거 안하면 이름 애니메이션 방식때문에 이름이 바닥에 내려감.
                    Animation pAni = m_pFW.GetBaby().GetContainer().GetComponent<UnityEngine.Animation>();
                    pAni.enabled = false;
                    pAni.enabled = true;

                    UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                });
            }
        }
    }
    /// <summary>
    /// This bar does not handle any server replies.
    /// </summary>
    public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
    {

    }
    #endregion
}
