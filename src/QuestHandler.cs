/*
 * Tracks quest progress on the client and reports completions to the server. A successful quest
 * list reply through Recv builds the set of quests the user can currently work on, records
 * starting baselines, and only then lets Update begin its timed polling. Each reply-specific
 * CheckFinish or CheckStart overload, and each public On... callback, tests the open quests
 * against the data that event carries, while Update tests what no single reply settles: prop
 * timers, visible scenes, inventory, stats and daily coin windows. Progress between calls is kept
 * in QuestPreference counts and start-time keys, so a handler that writes a key and the check that
 * reads it must use the same integer. Completions go out through SendFinish, either directly or
 * through ForceFinish, and each successful finish reply rebuilds the open set and queues a toast.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestHandler
{
    /// <summary>
    /// Framework given to the constructor. The user, the save tables, sound, camera, delay
    /// sequence, network and baby visibility are all reached through it, while UiMgr and
    /// QuestPreference are reached statically.
    /// </summary>
    private Framework       m_pFW;

    /// <summary>
    /// Stays false until the first successful quest list reply. Until then Update returns at once,
    /// so no check runs against an empty open set or a user whose quests have not arrived.
    /// </summary>
    private bool            m_IsEnableUpdate;
    /// <summary>
    /// Seconds gathered since the last Update pass. Update subtracts DELAY_SEC instead of zeroing
    /// it, so the leftover carries into the next interval; frames adding up to 1.3 seconds run one
    /// pass and keep 0.3.
    /// </summary>
    private float           m_fAccumSec;
    /// <summary>
    /// Open-set candidates keyed by quest code, cleared and refilled by RefreshVaildQuest. It can
    /// also hold quests that are finished but not yet rewarded, which IsVaildQuest then rejects, so
    /// membership alone does not mean a quest is still being tracked.
    /// </summary>
    private Dictionary<int, QuestTable.Profile> m_tVaildQuest = new Dictionary<int, QuestTable.Profile>();
    /// <summary>
    /// Seconds between Update passes, 1 by default. The visibility-lock quests 4003, 4802, 5002,
    /// 5201 and 5901 set it to 0 so Update runs on every call while they are active, and their
    /// completing branches set it back to 1.
    /// </summary>
    private float           DELAY_SEC = 1f;
    
	/// <summary>
	/// Only stores the framework. The open set stays empty and Update stays disabled until Recv
	/// handles a successful quest list reply.
	/// </summary>
	public QuestHandler(Framework pFW)
	{
        m_pFW = pFW;
	}

    /// <summary>
    /// Plays the effect sound named by the quest's first speech line for the baby's sex. The line
    /// is chosen from speak_male or speak_female, then compared by name with Sound.eEffect values 0
    /// through 73; the first value whose ToString equals the line is played at the framework's
    /// effect dummy and the scan stops. A missing quest profile returns at once. An empty speech
    /// list, or a sex other than MALE or FEMALE, leaves the line empty. Callers schedule it through
    /// the delay sequence some seconds after sending a completion.
    /// </summary>
    void PlayQuestEffectSound(int iQuestCode)
    {
        User pUser = m_pFW.GetMy();
        BabyProfile pBaby = pUser.GetBabyProfile();
        QuestTable pQuestTable = m_pFW.GetSave(define.eSave.QUEST) as QuestTable;
        QuestTable.Profile pProfile = pQuestTable.GetProfile(iQuestCode);
        if (null == pProfile)
        {
            return;
        }
        // Stays empty when neither case matches or the chosen list has no entries, and in that
        // case the scan below plays nothing.
        string info = string.Empty;
        switch (pBaby.m_eSex)
        {
            case define.eSex.MALE:
                if (pProfile.speak_male.Count > 0)
                {
                    info = pProfile.speak_male[0];
                }
                break;
            case define.eSex.FEMALE:
                if (pProfile.speak_female.Count > 0)
                {
                    info = pProfile.speak_female[0];
                }
                break;
        }
        // Walks the effect enum by integer from 0 to 73. A speech line only plays something if it
        // is spelled exactly like one of those member names. A match ends the loop, so at most one
        // effect plays per call.
        for (int i = 0; i < 74; ++i)
        {
            Sound.eEffect e = (Sound.eEffect)i;
            if (0 == info.CompareTo(e.ToString()))
            {
                m_pFW.GetSound().Play(e, m_pFW.GetEffectSoundDummy());
                break;
            }
        }
    }

    /// <summary>
    /// A quest counts as open only when it is in the open set and the user either has no quest
    /// record for it or has one whose m_bFinish is not 1. A missing record returns true, so a quest
    /// with no server record yet is still checked. Every check in this class is guarded by this
    /// call, which is what keeps finished quests from being sent again.
    /// </summary>
    bool IsVaildQuest(int iQuestCode)
    {
        bool bIsExist = m_tVaildQuest.ContainsKey(iQuestCode);
        if (false == bIsExist)
        {
            return false;
        }
        
        User pUser = m_pFW.GetMy();
        Quest pQuest = pUser.GetQuestFromCode(iQuestCode);
        if (null == pQuest)
        {
            return true;
        }

        // A finished quest that RefreshVaildQuest kept because its reward is still pending is
        // rejected here, so no check reports it a second time.
        if (1 == pQuest.m_bFinish)
        {
            return false;
        }

        return true;        
    }

    /// <summary>
    /// Linear scan of the open set for any quest whose profile level equals iLv. RefreshVaildQuest
    /// calls it before each insert so that each level holds at most one quest.
    /// </summary>
    bool IsExistQuestFrom(int iLv)
    {
        foreach (KeyValuePair<int, QuestTable.Profile> pair in m_tVaildQuest)
        {
            QuestTable.Profile pProfile = pair.Value;
            if ( iLv != pProfile.lv)
            {
                continue;
            }

            return true;
        }

        return false;
    }
    
    /// <summary>
    /// Marks the quest finished in the local user record and then reports it. When the user has no
    /// record, a new unfinished and unrewarded one is created and added first. Because m_bFinish
    /// becomes 1 before the server replies, IsVaildQuest rejects the quest on the very next call,
    /// so Update's polling does not send the same completion again. A quest already finished
    /// locally returns without sending anything.
    /// </summary>
    void ForceFinish(int iQuestCode)
    {
        // Quest 객체 가져오기, 없으면 추가
        User pUser = m_pFW.GetMy();
        Quest pQuest = pUser.GetQuestFromCode(iQuestCode);
        if (null == pQuest)
        {
            // The fresh record starts with both flags at 0, so the finished test below lets it
            // through and the completion is sent.
            pQuest = new Quest();
            pQuest.m_iCode = iQuestCode;
            pQuest.m_bFinish = 0;
            pQuest.m_bGetReward = 0;
            pUser.AddQuest(pQuest);
        }

        // 이미 완료된 퀘스트라면 처리할 필요가 없다.
        if (1 == pQuest.m_bFinish)
        {
            return;
        }

        // 강제로 완료시킨다.
        pQuest.m_bFinish = 1;

        // 완료 알리기
        SendFinish(iQuestCode);        
    }

    /// <summary>
    /// Rebuilds the open set for the user's current level. Profiles are walked in the order
    /// QuestTable.GetProfiles returns them, and each level keeps only the first profile whose quest
    /// is not both finished and rewarded. Example: level 3 lists A (finished and rewarded), B (no
    /// record) and C; A is skipped without taking the level, B is added, and C is skipped because
    /// level 3 is now taken.
    /// </summary>
    void RefreshVaildQuest()
    {
        User pUser = m_pFW.GetMy();        
        int iLv = pUser.GetLv();

        // 유효한 퀘스트 갱신
        m_tVaildQuest.Clear();
        // The set was cleared just before this, so quests dropped by a level change or by a
        // collected reward disappear, and every IsVaildQuest call after this returns reflects the
        // new set.
        QuestTable pQuestTable = m_pFW.GetSave(define.eSave.QUEST) as QuestTable;
        // The arguments 1 and the user's level select the profiles considered; their order decides
        // which quest claims a level when several share it.
        List<QuestTable.Profile> tProfile = pQuestTable.GetProfiles(1, iLv);
        for (int i = 0; i < tProfile.Count; ++i)
        {
            QuestTable.Profile it = tProfile[i];

            // 해당 레벨의 퀘스트가 이미 있으면 추가하지 않음
            bool bIsExist = IsExistQuestFrom(it.lv);
            if (true == bIsExist)
            {
                continue;
            }
            
            Quest pQuest = pUser.GetQuestFromCode(it.code);
            // No record yet: the quest has not been started on the server, so it enters the set
            // and its checks begin.
            if (null == pQuest)
            {
                m_tVaildQuest.Add(it.code, it);
                continue;
            }

            // A finished quest stays in the set until its reward is taken, which keeps its level
            // occupied and stops the next quest of that level from being picked; IsVaildQuest
            // still reports it as closed.
            if (1 == pQuest.m_bFinish)
            {
                if (1 == pQuest.m_bGetReward)   // 보상 까지 완료된 퀘스트라면 추가하지 않는다
                {
                    continue;
                }
                else
                {
                    m_tVaildQuest.Add(it.code, it);
                }
            }
            else
            {
                // Started but unfinished quests stay in the set.
                m_tVaildQuest.Add(it.code, it);
            }            
        }
    }
    
    /// <summary>
    /// Polls the completion conditions that no single server reply settles: prop timers started in
    /// CheckStart, visible scenes and camera angle, inventory and costume, stats, coin gains over
    /// baselines, and daily coin windows fed by the granulation handlers. It runs at most once per
    /// DELAY_SEC seconds, and only after the quest list arrived. Quests are checked in a fixed
    /// order and most completing branches return right after ForceFinish, so later quests wait for
    /// the next pass. Some branches only seed baselines or toggle the baby's visibility and then
    /// fall through.
    /// </summary>
    public void Update(float dt)
    {
        // Nothing runs before Recv has built the open set from a successful quest list reply.
        if (false == m_IsEnableUpdate)
        {
            return;
        }

        // With DELAY_SEC at 1, frames of 0.4, 0.4 and 0.4 seconds reach 1.2, run one pass and
        // leave 0.2 toward the next one.
        m_fAccumSec += dt;
        if (m_fAccumSec < DELAY_SEC)
        {
            return;
        }
        m_fAccumSec -= DELAY_SEC;  

        // Verify FlowTime
        User pUser = m_pFW.GetMy();
        // The user, baby and prop table are fetched once per pass and shared by the checks below.
        BabyProfile pBaby = pUser.GetBabyProfile();
        PropTable pPropTable = m_pFW.GetSave(define.eSave.PROP) as PropTable;

        bool bIsVaildQuest;

        // Prop-timer quest. CheckStart(res_prop_process_s_u) writes the start time when a sink
        // process with codes 21000 to 21004 begins, and the quest completes once GetFlowTime for
        // 1101 reaches the SINK profile's processing time. If no sink process has started, there
        // is no start time and only GetFlowTime's own result decides.
        bIsVaildQuest = IsVaildQuest(1101);
        if (true == bIsVaildQuest)
        {
            long lFlowTime = QuestPreference.GetFlowTime(1101);
            PropTable.Profile pPropProfile = pPropTable.GetProfile(define.eProp.SINK);
            if (lFlowTime >= pPropProfile.time)
            {
                ForceFinish(1101);
                return;
            }
        }

        // Completes only while PlayRoomSceneUI is visible and the main camera's y Euler angle is
        // at most 152 degrees; a yaw of 140 completes, a yaw of 200 waits.
        bIsVaildQuest = IsVaildQuest(1102);
        if (true == bIsVaildQuest)
        {
            bIsVaildQuest = UiMgr.ins.IsVisible(eUI.PlayRoomSceneUI);
            if (true == bIsVaildQuest)
            {
                float fAddYAngle = m_pFW.GetMainCamera().transform.eulerAngles.y;
                fAddYAngle = Mathf.Abs(fAddYAngle);
                if (fAddYAngle <= 152.0f)
                {
                    ForceFinish(1102);
                    return;
                }
            }
        }

        // Completes as soon as either GetTotalFriendCount or GetFriendCount is above zero, so one
        // of the two counts is enough.
        bIsVaildQuest = IsVaildQuest(1103);
        if (true == bIsVaildQuest)
        {
            int iTotalFriendCount = pUser.GetTotalFriendCount();
            int iTotalSchoolMemberCount = pUser.GetFriendCount();
            if (iTotalFriendCount > 0 || iTotalSchoolMemberCount > 0)
            {
                ForceFinish(1103);
                return;
            }
        }

        // Same prop-timer pattern as 1101 but against the RANGE profile's time. The start is
        // written by the RANGE branch of CheckStart(res_prop_process2_s_u) for codes 20030 to
        // 20034.
        bIsVaildQuest = IsVaildQuest(1602);
        if (true == bIsVaildQuest)
        {
            long lFlowTime = QuestPreference.GetFlowTime(1602);
            PropTable.Profile pPropProfile = pPropTable.GetProfile(define.eProp.RANGE);
            if (lFlowTime >= pPropProfile.time)
            {
                ForceFinish(1602);
                return;
            }
        }

        // Completes once IsFinishedCalbenixInterlock reports true; the false != test is simply a
        // true check.
        bIsVaildQuest = IsVaildQuest(1603);
        if (true == bIsVaildQuest)
        {
            if (false != pUser.IsFinishedCalbenixInterlock())
            {
                ForceFinish(1603);
                return;
            }
        }

        // Nutrition slot 0 as a truncated whole percent of the level's maximum. With a maximum of
        // 100, 79.9 gives 79 and waits, 80.0 gives 80 and completes. Check 2802 further down
        // compares the raw fraction instead.
        bIsVaildQuest = IsVaildQuest(1702);
        if (true == bIsVaildQuest)
        {
            float fNutri = pBaby.m_fNutri[0];
            float fMaxNutri = m_pFW.GetMaxNutri(pUser.GetLv());
            float fNutriPercent = (fNutri / fMaxNutri);
            int iPercent = (int)(fNutriPercent * 100.0f);
            if (iPercent >= 80)
            {
                ForceFinish(1702);
                return;
            }
        }

        // Completes when happiness is 90 or more.
        bIsVaildQuest = IsVaildQuest(1703);
        if (true == bIsVaildQuest)
        {
            if (90 <= pBaby.m_iHappy)
            {
                ForceFinish(1703);
                return;
            }
        }

        // Completes when the inventory holds at least one of item 80010.
        bIsVaildQuest = IsVaildQuest(1802);
        if (true == bIsVaildQuest)
        {
            int iItemCount = pUser.GetItemCountFromInven(80010);
            if (0 < iItemCount)
            {
                ForceFinish(1802);
                return;
            }
        }

        // Coin-gain quest. On the first open pass, GetCount returns the -1 default, and the
        // current coin-from-friend total is stored under 1901 as a baseline through AddCount.
        // Later passes complete once the total has grown by at least 1000 over it; baseline 2500
        // and current 3500 completes.
        bIsVaildQuest = IsVaildQuest(1901);
        if (true == bIsVaildQuest)
        {
            int iCount = QuestPreference.GetCount(1901, -1);
            if (-1 == iCount)
            {
                int iCoin = pUser.GetCoinFromFriend();
                QuestPreference.AddCount(1901, iCoin);
            }
            else
            {
                int iCoin = pUser.GetCoinFromFriend();
                if (iCoin - iCount >= 1000)
                {
                    ForceFinish(1901);
                    return;
                }
            }
        }   

        // Completes at 5 or more showoff wins as reported by the user. 3103, 5103 and 6403 use the
        // same total with thresholds 30, 50 and 100.
        bIsVaildQuest = IsVaildQuest(1902);
        if (true == bIsVaildQuest)
        {
            int iCount = pUser.GetShowOffWin();
            if (5 <= iCount)
            {
                ForceFinish(1902);
                return;
            }
        }

        // Sums GetGranulCountFromFriend over the eNeed values 0 to 3, stores that sum as a
        // baseline on the first open pass, and completes once the sum has grown by 5; baseline 12
        // completes at 17.
        bIsVaildQuest = IsVaildQuest(2101);
        if (true == bIsVaildQuest)
        {
            int iCount = QuestPreference.GetCount(2101, -1);
            if (-1 == iCount)
            {
                iCount = 0;
                for (int i = 0; i < 4; ++i)
                {
                    define.eNeed eNeed = (define.eNeed)i;
                    iCount += pUser.GetGranulCountFromFriend(eNeed);
                }
                QuestPreference.AddCount(2101, iCount);
            }
            else
            {
                int iGrancountFromFriend = 0;
                for (int i = 0; i < 4; ++i)
                {
                    define.eNeed eNeed = (define.eNeed)i;
                    iGrancountFromFriend += pUser.GetGranulCountFromFriend(eNeed);
                }
                if (iGrancountFromFriend - iCount >= 5)
                {
                    ForceFinish(2101);
                    return;
                }
            }
        }

        // Adds the inventory counts of items 50020, 50021, 50022 and 50023, and completes as soon
        // as the total is above zero.
        bIsVaildQuest = IsVaildQuest(2102);
        if (true == bIsVaildQuest)
        {
            int iMaxvitamin = pUser.GetItemCountFromInven(50020);
            iMaxvitamin += pUser.GetItemCountFromInven(50021);
            iMaxvitamin += pUser.GetItemCountFromInven(50022);
            iMaxvitamin += pUser.GetItemCountFromInven(50023);
            if (iMaxvitamin > 0)
            {
                ForceFinish(2102);
                return;
            }
        }

        // RANGE timer started by CheckStart(res_prop_process2_s_u) for codes 20080 to 20084.
        bIsVaildQuest = IsVaildQuest(1903);
        if (true == bIsVaildQuest)
        {
            long lFlowTime = QuestPreference.GetFlowTime(1903);
            PropTable.Profile pPropProfile = pPropTable.GetProfile(define.eProp.RANGE);
            if (lFlowTime >= pPropProfile.time)
            {
                ForceFinish(1903);
                return;
            }
        }

        // RANGE timer started by CheckStart(res_prop_process2_s_u) for codes 20480 to 20484.
        bIsVaildQuest = IsVaildQuest(2103);
        if (true == bIsVaildQuest)
        {
            long lFlowTime = QuestPreference.GetFlowTime(2103);
            PropTable.Profile pPropProfile = pPropTable.GetProfile(define.eProp.RANGE);
            if (lFlowTime >= pPropProfile.time)
            {
                ForceFinish(2103);
                return;
            }
        }

        // Completes as soon as StadiumSceneUI is visible on a pass.
        bIsVaildQuest = IsVaildQuest(2201);
        if (true == bIsVaildQuest)
        {
            bIsVaildQuest = UiMgr.ins.IsVisible(eUI.StadiumSceneUI);
            if (true == bIsVaildQuest)
            {
                ForceFinish(2201);
                return;
            }
        }

        // m_iEquipCostume is tested against -1 only, so any equipped costume completes regardless
        // of grade; 3602, 4202 and 5102 add grade limits.
        bIsVaildQuest = IsVaildQuest(2202);
        if (true == bIsVaildQuest)
        {
            if (-1 != pBaby.m_iEquipCostume)
            {
                ForceFinish(2202);
                return;
            }
        }

        // Completes once IsExistSchool returns true.
        bIsVaildQuest = IsVaildQuest(2203);
        if (true == bIsVaildQuest)
        {
            bIsVaildQuest = pUser.IsExistSchool();
            if (true == bIsVaildQuest)
            {
                ForceFinish(2203);
                return;
            }
        }

        // WASHER timer started by CheckStart(res_prop_process_s_u) for codes 12060 to 12064.
        bIsVaildQuest = IsVaildQuest(2302);
        if (true == bIsVaildQuest)
        {
            long lFlowTime = QuestPreference.GetFlowTime(2302);
            PropTable.Profile pPropProfile = pPropTable.GetProfile(define.eProp.WASHER);
            if (lFlowTime >= pPropProfile.time)
            {
                ForceFinish(2302);
                return;
            }
        }

        // RANGE timer started by CheckStart(res_prop_process2_s_u) for codes 20160 to 20164.
        bIsVaildQuest = IsVaildQuest(2303);
        if (true == bIsVaildQuest)
        {
            long lFlowTime = QuestPreference.GetFlowTime(2303);
            PropTable.Profile pPropProfile = pPropTable.GetProfile(define.eProp.RANGE);
            if (lFlowTime >= pPropProfile.time)
            {
                ForceFinish(2303);
                return;
            }
        }

        // Completes when the inventory holds at least one of item 80020.
        bIsVaildQuest = IsVaildQuest(2402);
        if (true == bIsVaildQuest)
        {
            int iItemCount = pUser.GetItemCountFromInven(80020);
            if (0 < iItemCount)
            {
                ForceFinish(2402);
                return;
            }
        }

        // RANGE timer started for codes 20180 to 20184.
        bIsVaildQuest = IsVaildQuest(2502);
        if (true == bIsVaildQuest)
        {
            long lFlowTime = QuestPreference.GetFlowTime(2502);
            PropTable.Profile pPropProfile = pPropTable.GetProfile(define.eProp.RANGE);
            if (lFlowTime >= pPropProfile.time)
            {
                ForceFinish(2502);
                return;
            }
        }

        // RANGE timer started for codes 20190 to 20194.
        bIsVaildQuest = IsVaildQuest(2602);
        if (true == bIsVaildQuest)
        {
            long lFlowTime = QuestPreference.GetFlowTime(2602);
            PropTable.Profile pPropProfile = pPropTable.GetProfile(define.eProp.RANGE);
            if (lFlowTime >= pPropProfile.time)
            {
                ForceFinish(2602);
                return;
            }
        }

        // Nutrition slot 3 as a float fraction of the level's maximum, with no truncation; with a
        // maximum of 100, 79.95 gives 0.7995 and waits, 80 gives 0.8 and completes.
        bIsVaildQuest = IsVaildQuest(2802);
        if (true == bIsVaildQuest)
        {
            float fNutri = pBaby.m_fNutri[3];
            int iMaxNutri = m_pFW.GetMaxNutri(pUser.GetLv());
            float fNutriPercent = (fNutri / (float)iMaxNutri);
            if (fNutriPercent >= 0.8f)
            {
                ForceFinish(2802);
                return;
            }
        }

        // RANGE timer started only for process code 20221.
        bIsVaildQuest = IsVaildQuest(2902);
        if (true == bIsVaildQuest)
        {
            long lFlowTime = QuestPreference.GetFlowTime(2902);
            PropTable.Profile pPropProfile = pPropTable.GetProfile(define.eProp.RANGE);
            if (lFlowTime >= pPropProfile.time)
            {
                ForceFinish(2902);
                return;
            }
        }

        // WASHER timer started by CheckStart(res_prop_process_s_u) for codes 12020 to 12024.
        bIsVaildQuest = IsVaildQuest(2903);
        if (true == bIsVaildQuest)
        {
            long lFlowTime = QuestPreference.GetFlowTime(2903);
            PropTable.Profile pPropProfile = pPropTable.GetProfile(define.eProp.WASHER);
            if (lFlowTime >= pPropProfile.time)
            {
                ForceFinish(2903);
                return;
            }
        }

        // Compares the school's win, lose and draw total from the SchoolList header with the
        // baseline CheckFinishWhen_res_quest_list_s_u_and_res_quest_finish_set_s_u stores under
        // 3003; any battle beyond it completes. A user with no matching school header is skipped.
        // GetCount's default is 0 here, so before a baseline exists any recorded battle counts.
        bIsVaildQuest = IsVaildQuest(3003);
        if (true == bIsVaildQuest)
        {
            SchoolList pSchool = m_pFW.GetSave(define.eSave.SCHOOL_LIST) as SchoolList;
            SchoolHeader pHeader = pSchool.GetFromSchoolSerial(pUser.GetSchoolSerial());
            if (null != pHeader)
            {
                int iLimitBattleCount = pHeader.m_sWin + pHeader.m_sLose + pHeader.m_sDraw;
                if (iLimitBattleCount > QuestPreference.GetCount(3003, 0))
                {
                    ForceFinish(3003);
                    return;
                }
            }
        }

        // Completes at 30 or more showoff wins.
        bIsVaildQuest = IsVaildQuest(3103);
        if (true == bIsVaildQuest)
        {
            int iCount = pUser.GetShowOffWin();
            if (30 <= iCount)
            {
                ForceFinish(3103);
                return;
            }
        }

        // Daily coin goal. The start time opens a 24-hour window and the count under 3202 is fed
        // with reward and added coins by the granulation handlers. When the window is 86400
        // seconds or older, both the start time and the count are reset and the window starts
        // over; inside the window the quest completes once the count reaches 30000.
        bIsVaildQuest = IsVaildQuest(3202);
        if (true == bIsVaildQuest)
        {
            if (true == QuestPreference.IsExistTimeKey(3202))
            {
                long lFlowTime = QuestPreference.GetFlowTime(3202);
                if(lFlowTime >= 24*60*60) // 1일 지남
                {
                    // Restarting the window also drops the coins already gathered, so 29000 coins
                    // gathered across 25 hours do not carry into the new window.
                    QuestPreference.SetStartTime(3202, 0);
                    QuestPreference.SetCount(3202, 0);
                }
                else
                {
                    int iCount = QuestPreference.GetCount(3202, 0);
                    if(iCount >= 30000)
                    {
                        ForceFinish(3202);
                        return;
                    }
                }
            }
            else // 퀘스트를 받고 한번도 수행한 적 없는 경우
            {
                QuestPreference.SetStartTime(3202, 0);
                QuestPreference.SetCount(3202, 0);
            }            
        }

        // Capacity is DEFAULT_REFRI_CAPACITY plus what RefriCapacityCoastTable reports for the
        // user's number of capacity purchases; a total of 300 or more completes.
        bIsVaildQuest = IsVaildQuest(3203);
        if (true == bIsVaildQuest)
        {
            int iCapacity = define.DEFAULT_REFRI_CAPACITY;
            int iBuyCount = pUser.GetRefriCapacityBuyCount();
            RefriCapacityCoastTable pTable = m_pFW.GetSave(define.eSave.REFRI_CAPACITY_COAST) as RefriCapacityCoastTable;
            iCapacity += pTable.GetTotalCapacity(iBuyCount);
            if (iCapacity >= 300)
            {
                ForceFinish(3203);
                return;
            }            
        }
        
        // Timer whose prop is chosen when it starts. CheckStart(res_prop_process2_s_u) stores the
        // prop enum as the count under 3403 next to the start time, and this pass reads it back to
        // get that prop's processing time. A null profile skips the comparison.
        bIsVaildQuest = IsVaildQuest(3403);
        if (true == bIsVaildQuest)
        {
            long lFlowTime = QuestPreference.GetFlowTime(3403);
            define.eProp makeProp = (define.eProp)QuestPreference.GetCount(3403, 0);
            PropTable.Profile pPropProfile = pPropTable.GetProfile(makeProp);
            if (null != pPropProfile && lFlowTime >= pPropProfile.time)
            {
                ForceFinish(3403);
                return;
            }
        }

        // Two INDUCTION timers, 103501 and 2103501, are started by two different code families in
        // CheckStart(res_prop_process2_s_u). Each elapsed timer sets its own count key to 1, and
        // the quest completes only when both start times exist and both flow times have reached
        // the INDUCTION processing time.
        bIsVaildQuest = IsVaildQuest(3501);
        if (true == bIsVaildQuest)
        {
            PropTable.Profile pPropProfile = pPropTable.GetProfile(define.eProp.INDUCTION);
            bool bExist = QuestPreference.IsExistTimeKey(103501);
            bool bExist2 = QuestPreference.IsExistTimeKey(2103501);
            if (bExist || bExist2)
            {
                long lFlowTime = QuestPreference.GetFlowTime(103501);
                long lFlowTime2 = QuestPreference.GetFlowTime(2103501);
                if (lFlowTime >= pPropProfile.time)
                {
                    QuestPreference.SetCount(103501, 1);
                }
                if (lFlowTime2 >= pPropProfile.time)
                {
                    QuestPreference.SetCount(2103501, 1);
                }
            }
           
            // With only one timer started or elapsed, nothing completes; the flag set above stays
            // for a later pass.
            if (bExist && bExist2)
            {
                long lFlowTime = QuestPreference.GetFlowTime(103501);
                long lFlowTime2 = QuestPreference.GetFlowTime(2103501);
                if (lFlowTime >= pPropProfile.time && lFlowTime2 >= pPropProfile.time)
                {
                    ForceFinish(3501);
                    return;
                }
            }
        }

        // Completes when GetTotalFriendCount reaches 20.
        bIsVaildQuest = IsVaildQuest(3502);
        if (true == bIsVaildQuest)
        {
            int iFriendCount = pUser.GetTotalFriendCount();
            if (20 <= iFriendCount)
            {
                ForceFinish(3502);
                return;
            }
        }

        // Up to three dishwasher runs are timed under 103601, 203601 and 303601, filled in that
        // order by CheckStart(res_prop_process_s_u). Each elapsed timer writes its position (1, 2
        // or 3) into 1003601, later positions overwriting earlier ones, and the quest completes
        // once that value reaches 3, that is once the third timer has elapsed.
        bIsVaildQuest = IsVaildQuest(3601);
        if (true == bIsVaildQuest)
        {
            PropTable.Profile pPropProfile = pPropTable.GetProfile(define.eProp.DISHWASHER);
            if (QuestPreference.IsExistTimeKey(103601))
            {
                long lFlowTime = QuestPreference.GetFlowTime(103601);
                if (lFlowTime >= pPropProfile.time)
                {
                    QuestPreference.SetCount(1003601, 1);                    
                }
            }
            if (QuestPreference.IsExistTimeKey(203601))
            {
                long lFlowTime = QuestPreference.GetFlowTime(203601);
                if (lFlowTime >= pPropProfile.time)
                {
                    QuestPreference.SetCount(1003601, 2);                    
                }
            }
            if (QuestPreference.IsExistTimeKey(303601))
            {
                long lFlowTime = QuestPreference.GetFlowTime(303601);
                if (lFlowTime >= pPropProfile.time)
                {
                    QuestPreference.SetCount(1003601, 3);                    
                }
            }

            // Example: the first two timers elapsed and the third still running leaves 2 and
            // waits; when the third elapses the value becomes 3 and the quest completes.
            int iFlowTimeTail = QuestPreference.GetCount(1003601, 0);
            if (iFlowTimeTail >= 3)
            {
                ForceFinish(3601);
                return;
            } 
        }

        // Equipped costume with an ItemTable grade at or above BRONZE completes; grades compare by
        // their enum order, and a costume code without a profile is ignored.
        bIsVaildQuest = IsVaildQuest(3602);
        if (true == bIsVaildQuest)
        {
            if (-1 != pBaby.m_iEquipCostume)
            {
                ItemTable pItemTable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
                ItemTable.Profile pItem = pItemTable.GetProfile(pBaby.m_iEquipCostume);
                if (null != pItem && pItem.grade >= define.eItemGrade.BRONZE)
                {
                    ForceFinish(3602);
                    return;
                }                
            }
        }

        // Only seeds state: the baby's best high stat is stored under 3801 the first time the
        // quest is open. CheckFinish(res_item_use_s_u) completes the quest when an item use
        // selects that same stat.
        bIsVaildQuest = IsVaildQuest(3801);
        if (true == bIsVaildQuest)
        {
            int iStatCode = QuestPreference.GetCount(3801, -1);
            if (-1 == iStatCode)
            {
                define.eStat eBestHighStat = pBaby.GetBestHighStat();
                QuestPreference.SetCount(3801, (int)eBestHighStat);
            }
        }

        // Visibility-lock quest. While it is open and the user is not visiting a friend or school
        // member, DELAY_SEC drops to 0 so this runs on every Update call, and the baby is hidden
        // and locked in the living room, kitchen, bath room and baby room scenes and shown in the
        // play room. Completion happens in CheckFinish(res_toy_play_s_u), which releases the lock
        // and restores DELAY_SEC to 1.
        bIsVaildQuest = IsVaildQuest(4003);
        if (true == bIsVaildQuest)
        {
            // In either visit mode only the lock is released; the delay is left unchanged and the
            // baby is not hidden.
            if (m_pFW.IsFriendVisitMode() || m_pFW.IsSchoolMemberVisitMode())
            {
                m_pFW.SetVisibleBabyLock(false);
            }
            else
            {
                // From here on Update runs on every call until a completing branch puts the delay
                // back to 1.
                DELAY_SEC = 0.0f;
                if (UiMgr.ins.IsVisible(eUI.LivingRoomSceneUI) || UiMgr.ins.IsVisible(eUI.KitchenSceneUI) || UiMgr.ins.IsVisible(eUI.BathRoomSceneUI) || UiMgr.ins.IsVisible(eUI.BabyRoomSceneUI))
                {
                    m_pFW.VisibleBaby(false);
                    m_pFW.SetVisibleBabyLock(true);
                }
                else if (UiMgr.ins.IsVisible(eUI.PlayRoomSceneUI))
                {
                    m_pFW.SetVisibleBabyLock(false);
                    m_pFW.VisibleBaby(true);
                }
                else
                {
                    m_pFW.SetVisibleBabyLock(false);
                }
            }
        }

        // Counts inventory entries flagged refrigator whose cook-item grade is BRONZE while the
        // code three above is graded DIA, stores the count under 4101 and completes at 5 or more.
        // The count is rebuilt from the current inventory each pass, so it follows what is in
        // stock rather than a running total.
        bIsVaildQuest = IsVaildQuest(4101);
        if (true == bIsVaildQuest)
        {
            ItemTable pItemTable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
            CookItemTable pCookItemTable = m_pFW.GetSave(define.eSave.COOK_ITEM) as CookItemTable;
            int iCount= 0;
            Dictionary<int, InvenItem> tRefriItem = pUser.GetInven();
            foreach (KeyValuePair<int, InvenItem> it in tRefriItem)
            {
                ItemTable.Profile pItemDefaultProfile = pItemTable.GetProfile(it.Key);
                if (null == pItemDefaultProfile)
                {
                    continue;
                }
                if (false == pItemDefaultProfile.refrigator)
                {
                    continue;
                }
                define.eItemGrade eItemGradeTest = pCookItemTable.GetItemGradeFromItemCode(pItemDefaultProfile.code);
                define.eItemGrade eItemGradeBronze = pCookItemTable.GetItemGradeFromItemCode(pItemDefaultProfile.code + 3);
                if (eItemGradeTest == define.eItemGrade.BRONZE && eItemGradeBronze == define.eItemGrade.DIA)
                {
                    ++iCount;
                    continue;
                }
            }
            // The stored value is overwritten on every pass, so reading it back gives the count
            // just computed.
            QuestPreference.SetCount(4101, iCount);
            iCount = QuestPreference.GetCount(4101, 0);
            if (iCount >= 5)
            {
                ForceFinish(4101);
                return;
            }
        }

        // Daily coin goal with the same 24-hour window and reset as 3202; completes at 50000
        // inside the window.
        bIsVaildQuest = IsVaildQuest(4102);
        if (true == bIsVaildQuest)
        {
            if (true == QuestPreference.IsExistTimeKey(4102))
            {
                long lFlowTime = QuestPreference.GetFlowTime(4102);
                if (lFlowTime >= 24 * 60 * 60) // 1일 지남
                {
                    QuestPreference.SetStartTime(4102, 0);
                    QuestPreference.SetCount(4102, 0);
                }
                else
                {
                    int iCount = QuestPreference.GetCount(4102, 0);
                    if (iCount >= 50000)
                    {
                        ForceFinish(4102);
                        return;
                    }
                }
            }
            else // 퀘스트를 받고 한번도 수행한 적 없는 경우
            {
                QuestPreference.SetStartTime(4102, 0);
                QuestPreference.SetCount(4102, 0);
            }
        }

        // Equipped costume with grade SILVER or above completes.
        bIsVaildQuest = IsVaildQuest(4202);
        if (true == bIsVaildQuest)
        {
            if (-1 != pBaby.m_iEquipCostume)
            {
                ItemTable pItemTable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
                ItemTable.Profile pItem = pItemTable.GetProfile(pBaby.m_iEquipCostume);
                if (null != pItem && pItem.grade >= define.eItemGrade.SILVER)
                {
                    ForceFinish(4202);
                    return;
                }
            }
        }

        // Daily coin goal with the same window and reset; completes at 100000.
        bIsVaildQuest = IsVaildQuest(4402);
        if (true == bIsVaildQuest)
        {
            if (true == QuestPreference.IsExistTimeKey(4402))
            {
                long lFlowTime = QuestPreference.GetFlowTime(4402);
                if (lFlowTime >= 24 * 60 * 60) // 1일 지남
                {
                    QuestPreference.SetStartTime(4402, 0);
                    QuestPreference.SetCount(4402, 0);
                }
                else
                {
                    int iCount = QuestPreference.GetCount(4402, 0);
                    if (iCount >= 100000)
                    {
                        ForceFinish(4402);
                        return;
                    }
                }
            }
            else // 퀘스트를 받고 한번도 수행한 적 없는 경우
            {
                QuestPreference.SetStartTime(4402, 0);
                QuestPreference.SetCount(4402, 0);
            }
        }

        // Five washer runs are timed under 104403, 204403, 304403, 404403 and 504403. Each elapsed
        // timer writes its position into 1004403, and the value 5, meaning the fifth timer has
        // elapsed, completes the quest.
        bIsVaildQuest = IsVaildQuest(4403);
        if (true == bIsVaildQuest)
        {
            PropTable.Profile pPropProfile = pPropTable.GetProfile(define.eProp.WASHER);
            if (QuestPreference.IsExistTimeKey(104403))
            {
                long lFlowTime = QuestPreference.GetFlowTime(104403);
                if (lFlowTime >= pPropProfile.time)
                {
                    QuestPreference.SetCount(1004403, 1);
                }
            }
            if (QuestPreference.IsExistTimeKey(204403))
            {
                long lFlowTime = QuestPreference.GetFlowTime(204403);
                if (lFlowTime >= pPropProfile.time)
                {
                    QuestPreference.SetCount(1004403, 2);
                }
            }
            if (QuestPreference.IsExistTimeKey(304403))
            {
                long lFlowTime = QuestPreference.GetFlowTime(304403);
                if (lFlowTime >= pPropProfile.time)
                {
                    QuestPreference.SetCount(1004403, 3);
                }
            }
            if (QuestPreference.IsExistTimeKey(404403))
            {
                long lFlowTime = QuestPreference.GetFlowTime(404403);
                if (lFlowTime >= pPropProfile.time)
                {
                    QuestPreference.SetCount(1004403, 4);
                }
            }
            if (QuestPreference.IsExistTimeKey(504403))
            {
                long lFlowTime = QuestPreference.GetFlowTime(504403);
                if (lFlowTime >= pPropProfile.time)
                {
                    QuestPreference.SetCount(1004403, 5);
                }
            }
            int iFlowTimeTail = QuestPreference.GetCount(1004403, 0);
            if (iFlowTimeTail >= 5)
            {
                ForceFinish(4403);
                return;
            }
        }

        // INDUCTION timer started by CheckStart(res_prop_process2_s_u) for codes 20482 to 20484.
        bIsVaildQuest = IsVaildQuest(4502);
        if (true == bIsVaildQuest)
        {
            long lFlowTime = QuestPreference.GetFlowTime(4502);
            PropTable.Profile pPropProfile = pPropTable.GetProfile(define.eProp.INDUCTION);
            if (lFlowTime >= pPropProfile.time)
            {
                ForceFinish(4502);
                return;
            }
        }

        // Completes as soon as Contest1JoinUI is visible on a pass.
        bIsVaildQuest = IsVaildQuest(4503);
        if (true == bIsVaildQuest)
        {
            bIsVaildQuest = UiMgr.ins.IsVisible(eUI.Contest1JoinUI);
            if (true == bIsVaildQuest)
            {
                ForceFinish(4503);
                return;
            }
        }

        // Chosen-prop timer: CheckStart stores INDUCTION or RANGE as the count under 4603 for
        // codes 20392 to 20394, and that prop's processing time decides completion.
        bIsVaildQuest = IsVaildQuest(4603);
        if (true == bIsVaildQuest)
        {
            long lFlowTime = QuestPreference.GetFlowTime(4603);
            define.eProp makeProp = (define.eProp)QuestPreference.GetCount(4603, 0);
            PropTable.Profile pPropProfile = pPropTable.GetProfile(makeProp);
            if (null != pPropProfile && lFlowTime >= pPropProfile.time)
            {
                ForceFinish(4603);
                return;
            }
        }

        // Two conditions must hold together. Coin-from-friend must have grown by 15000 over the
        // baseline stored under 104703 on the first open pass, and the 4703 count, which
        // CheckFinish(res_friend_granulation_s_u) grows by a tenth of each added coin, must also
        // reach 15000. Baseline 10000 and current 25000 meet the first condition.
        bIsVaildQuest = IsVaildQuest(4703);
        if (true == bIsVaildQuest)
        {
            int iStartPoint = QuestPreference.GetCount(104703, -1);
            if (-1 == iStartPoint)
            {
                QuestPreference.SetCount(104703, pUser.GetCoinFromFriend());
            }

            int iResult = pUser.GetCoinFromFriend() - QuestPreference.GetCount(104703, 0);
            if (iResult >= 15000 && QuestPreference.GetCount(4703, 0) >= 15000)
            {                
                ForceFinish(4703);
                return;
            }
        }

        // Visibility lock plus six timers: three RANGE runs under 104802, 204802 and 304802 and
        // three INDUCTION runs under 2104802, 2204802 and 2304802. Each group writes the position
        // of its highest elapsed timer into its own tail, 1004802 for RANGE and 3004802 for
        // INDUCTION, and completion needs the two tails to add up to at least 3; RANGE tail 2 plus
        // INDUCTION tail 1 completes.
        bIsVaildQuest = IsVaildQuest(4802);
        if (true == bIsVaildQuest)
        {
            if (m_pFW.IsFriendVisitMode() || m_pFW.IsSchoolMemberVisitMode())
            {
                m_pFW.SetVisibleBabyLock(false);
            }
            else
            {
                DELAY_SEC = 0.0f;
                // Unlike 4003, the play room is in this list too, so the baby is hidden in all
                // five room scenes while this quest runs.
                if (UiMgr.ins.IsVisible(eUI.LivingRoomSceneUI) || UiMgr.ins.IsVisible(eUI.KitchenSceneUI) || UiMgr.ins.IsVisible(eUI.BathRoomSceneUI) || UiMgr.ins.IsVisible(eUI.PlayRoomSceneUI) || UiMgr.ins.IsVisible(eUI.BabyRoomSceneUI))
                {
                    m_pFW.VisibleBaby(false);
                    m_pFW.SetVisibleBabyLock(true);
                }

                PropTable.Profile pPropProfileHeat = pPropTable.GetProfile(define.eProp.RANGE);
                PropTable.Profile pPropProfileElectric = pPropTable.GetProfile(define.eProp.INDUCTION);
                if (QuestPreference.IsExistTimeKey(104802))
                {
                    long lFlowTime = QuestPreference.GetFlowTime(104802);
                    if (lFlowTime >= pPropProfileHeat.time)
                    {
                        QuestPreference.SetCount(1004802, 1);
                    }
                }
                if (QuestPreference.IsExistTimeKey(204802))
                {
                    long lFlowTime = QuestPreference.GetFlowTime(204802);
                    if (lFlowTime >= pPropProfileHeat.time)
                    {
                        QuestPreference.SetCount(1004802, 2);
                    }
                }
                if (QuestPreference.IsExistTimeKey(304802))
                {
                    long lFlowTime = QuestPreference.GetFlowTime(304802);
                    if (lFlowTime >= pPropProfileHeat.time)
                    {
                        QuestPreference.SetCount(1004802, 3);
                    }
                }

                if (QuestPreference.IsExistTimeKey(2104802))
                {
                    long lFlowTime = QuestPreference.GetFlowTime(2104802);
                    if (lFlowTime >= pPropProfileElectric.time)
                    {
                        QuestPreference.SetCount(3004802, 1);
                    }
                }
                if (QuestPreference.IsExistTimeKey(2204802))
                {
                    long lFlowTime = QuestPreference.GetFlowTime(2204802);
                    if (lFlowTime >= pPropProfileElectric.time)
                    {
                        QuestPreference.SetCount(3004802, 2);
                    }
                }
                if (QuestPreference.IsExistTimeKey(2304802))
                {
                    long lFlowTime = QuestPreference.GetFlowTime(2304802);
                    if (lFlowTime >= pPropProfileElectric.time)
                    {
                        QuestPreference.SetCount(3004802, 3);
                    }
                }

                int iFlowTimeTail = QuestPreference.GetCount(1004802, 0);
                iFlowTimeTail += QuestPreference.GetCount(3004802, 0);
                if (iFlowTimeTail >= 3)
                {
                    // On completion the delay goes back to 1 and the lock is released, and the
                    // baby is shown again only when one of the five room scenes is visible at that
                    // moment.
                    ForceFinish(4802);
                    // 퀘스트 완료후 원복
                    DELAY_SEC = 1.0f;
                    m_pFW.SetVisibleBabyLock(false);
                    if (UiMgr.ins.IsVisible(eUI.LivingRoomSceneUI) || UiMgr.ins.IsVisible(eUI.KitchenSceneUI) || UiMgr.ins.IsVisible(eUI.BathRoomSceneUI) || UiMgr.ins.IsVisible(eUI.PlayRoomSceneUI) || UiMgr.ins.IsVisible(eUI.BabyRoomSceneUI))
                    {
                        m_pFW.VisibleBaby(true);
                    }
                    return;
                }
            }
        }

        // Daily coin goal with the same window and reset; completes at 200000.
        bIsVaildQuest = IsVaildQuest(4901);
        if (true == bIsVaildQuest)
        {
            if (true == QuestPreference.IsExistTimeKey(4901))
            {
                long lFlowTime = QuestPreference.GetFlowTime(4901);
                if (lFlowTime >= 24 * 60 * 60) // 1일 지남
                {
                    QuestPreference.SetStartTime(4901, 0);
                    QuestPreference.SetCount(4901, 0);
                }
                else
                {
                    int iCount = QuestPreference.GetCount(4901, 0);
                    if (iCount >= 200000)
                    {
                        ForceFinish(4901);
                        return;
                    }
                }
            }
            else // 퀘스트를 받고 한번도 수행한 적 없는 경우
            {
                QuestPreference.SetStartTime(4901, 0);
                QuestPreference.SetCount(4901, 0);
            }
        }

        // Counts refrigerator inventory entries of type ITEM_MEAL with grade SILVER or above. Each
        // inventory key counts once however many units it holds. The count is stored under 4902
        // and 7 or more completes.
        bIsVaildQuest = IsVaildQuest(4902);
        if (true == bIsVaildQuest)
        {
            ItemTable pItemTable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
            int iCount = 0;
            Dictionary<int, InvenItem> tRefriItem = pUser.GetInven();
            foreach (KeyValuePair<int, InvenItem> it in tRefriItem)
            {
                ItemTable.Profile pItemDefaultProfile = pItemTable.GetProfile(it.Key);
                if (null == pItemDefaultProfile)
                {
                    continue;
                }
                if (false == pItemDefaultProfile.refrigator)
                {
                    continue;
                }
                if (pItemDefaultProfile.grade < define.eItemGrade.SILVER)
                {
                    continue;
                }
                if (pItemDefaultProfile.type != define.eItem.ITEM_MEAL)
                {
                    continue;
                }
                ++iCount;
            }
            QuestPreference.SetCount(4902, iCount);
            if(iCount >= 7)
            {
                ForceFinish(4902);
                return;
            }
        }

        // Seeds a start time the first time the quest is seen open. It then completes when the
        // user's recent contest rank is 1 to 10 and the rank was set after the quest started: the
        // time since quest start must be at least the seconds since the rank was set. Started 3600
        // s ago with the rank set 600 s ago completes; a rank set 7200 s ago predates the quest
        // and is ignored.
        bIsVaildQuest = IsVaildQuest(4903);
        if (true == bIsVaildQuest)
        {
            bIsVaildQuest = QuestPreference.IsExistTimeKey(4903);
            if (false == bIsVaildQuest)
            {
                QuestPreference.SetStartTime(4903, 0);
            }

            int iRecentRank = pUser.GetContestRecentRank();
            if (iRecentRank > 0 && iRecentRank <= 10)
            {
                long lFlowSec = pUser.GetFlowSecAfterContestRankSet();
                long lQuestStartSec = QuestPreference.GetFlowTime(4903);
                if (lQuestStartSec >= lFlowSec)
                {
                    ForceFinish(4903);
                    return;
                }   
            }
        }

        // On first sight, stores the baby's best low stat index under 5001 and a target of that
        // stat plus 1000 under 105001. It completes when the same stat reaches the target; a stat
        // at 2400 gives a target of 3400.
        bIsVaildQuest = IsVaildQuest(5001);
        if (true == bIsVaildQuest)
        {
            int iStatCode = QuestPreference.GetCount(5001, -1);
            if (-1 == iStatCode)
            {
                define.eStat eBestLowStat = pBaby.GetBestLowStat();
                QuestPreference.SetCount(5001, (int)eBestLowStat);
                int iProfileValue = pBaby.m_iStat[(int)eBestLowStat];
                iProfileValue += 1000;
                QuestPreference.SetCount(105001, iProfileValue);
            }

            // The index is read back from storage, so later passes follow the stat chosen at the
            // start even if another stat becomes the lowest.
            int iStatCode2 = QuestPreference.GetCount(5001, 0);
            int iValue = pBaby.m_iStat[iStatCode2];
            if (iValue >= QuestPreference.GetCount(105001, 0))
            {
                ForceFinish(5001);
                return;                
            }
        }

        // State kept under 5002. Whenever QuestDescUI is visible showing this quest, the value is
        // forced to 0; while it is 0 and the user is at home, DELAY_SEC is 0 and the baby is
        // hidden and locked in the living room, kitchen, bath room and baby room scenes and shown
        // in the play room. CheckFinish(res_toy_play_s_u) sends the completion for a
        // SILVER-or-better toy while the value is 0 and restores the delay and the lock.
        bIsVaildQuest = IsVaildQuest(5002);
        if (true == bIsVaildQuest)
        {
            if (m_pFW.IsFriendVisitMode() || m_pFW.IsSchoolMemberVisitMode())
            {
                m_pFW.SetVisibleBabyLock(false);
            }
            else
            {
                QuestDescUI pDescUI = UiMgr.ins.Get(eUI.QuestDescUI) as QuestDescUI;
                if (pDescUI.IsVisible() && 5002 == pDescUI.GetQuestCode())
                {
                    // 강제로 초기화
                    QuestPreference.SetCount(5002, 0);
                }
                // The -1 default means the description has not been shown for this quest yet, so
                // nothing is hidden and the delay stays as it is.
                int iFlowTimeCheck = QuestPreference.GetCount(5002, -1);
                if (iFlowTimeCheck == 0)
                {
                    DELAY_SEC = 0.0f;
                    if (UiMgr.ins.IsVisible(eUI.LivingRoomSceneUI) || UiMgr.ins.IsVisible(eUI.KitchenSceneUI) || UiMgr.ins.IsVisible(eUI.BathRoomSceneUI) || UiMgr.ins.IsVisible(eUI.BabyRoomSceneUI))
                    {
                        m_pFW.VisibleBaby(false);
                        m_pFW.SetVisibleBabyLock(true);
                    }
                    else if (UiMgr.ins.IsVisible(eUI.PlayRoomSceneUI))
                    {
                        m_pFW.SetVisibleBabyLock(false);
                        m_pFW.VisibleBaby(true);
                    }
                }                
            }            
        }

        // Chosen-prop timer. CheckStart(res_prop_process2_s_u) starts it only for codes 20420 to
        // 20424 when material 60282 is one of the four materials, and stores the prop under 5003.
        bIsVaildQuest = IsVaildQuest(5003);
        if (true == bIsVaildQuest)
        {
            long lFlowTime = QuestPreference.GetFlowTime(5003);
            define.eProp makeProp = (define.eProp)QuestPreference.GetCount(5003, 0);
            PropTable.Profile pPropProfile = pPropTable.GetProfile(makeProp);
            if (null != pPropProfile && lFlowTime >= pPropProfile.time)
            {
                ForceFinish(5003);
                return;
            }
        }

        // Equipped costume with grade GOLD or above completes.
        bIsVaildQuest = IsVaildQuest(5102);
        if (true == bIsVaildQuest)
        {
            if (-1 != pBaby.m_iEquipCostume)
            {
                ItemTable pItemTable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
                ItemTable.Profile pItem = pItemTable.GetProfile(pBaby.m_iEquipCostume);
                if (null != pItem && pItem.grade >= define.eItemGrade.GOLD)
                {
                    ForceFinish(5102);
                    return;
                }
            }
        }

        // Completes at 50 or more showoff wins.
        bIsVaildQuest = IsVaildQuest(5103);
        if (true == bIsVaildQuest)
        {
            int iCount = pUser.GetShowOffWin();
            if (50 <= iCount)
            {
                ForceFinish(5103);
                return;
            }
        }

        // Two-step state under 5201. After the description UI resets it to 0, the baby is hidden
        // and locked in any of the five room scenes with DELAY_SEC at 0, and the value moves to 1
        // once WorldMapSceneUI is visible. At 1, showing LivingRoomSceneUI restores the delay,
        // releases the lock, shows the baby and completes the quest.
        bIsVaildQuest = IsVaildQuest(5201);
        if (true == bIsVaildQuest)
        {
            if (m_pFW.IsFriendVisitMode() || m_pFW.IsSchoolMemberVisitMode())
            {
                m_pFW.SetVisibleBabyLock(false);
            }
            else
            {
                QuestDescUI pDescUI = UiMgr.ins.Get(eUI.QuestDescUI) as QuestDescUI;
                if (pDescUI.IsVisible() && 5201 == pDescUI.GetQuestCode())
                {
                    // 강제로 초기화
                    QuestPreference.SetCount(5201, 0);
                }
                int iFlowTimeCheck = QuestPreference.GetCount(5201, -1);
                if (iFlowTimeCheck == 0)
                {
                    if (UiMgr.ins.IsVisible(eUI.LivingRoomSceneUI) || UiMgr.ins.IsVisible(eUI.KitchenSceneUI) || UiMgr.ins.IsVisible(eUI.BathRoomSceneUI) || UiMgr.ins.IsVisible(eUI.BabyRoomSceneUI) || UiMgr.ins.IsVisible(eUI.PlayRoomSceneUI))
                    {
                        DELAY_SEC = 0.0f;
                        m_pFW.VisibleBaby(false);
                        m_pFW.SetVisibleBabyLock(true);
                    }

                    bIsVaildQuest = UiMgr.ins.IsVisible(eUI.WorldMapSceneUI);
                    if (bIsVaildQuest)
                    {
                        QuestPreference.SetCount(5201, 1);
                    }
                }
                else if (iFlowTimeCheck == 1)
                {
                    if (UiMgr.ins.IsVisible(eUI.LivingRoomSceneUI))
                    {
                        DELAY_SEC = 1.0f;
                        m_pFW.SetVisibleBabyLock(false);
                        m_pFW.VisibleBaby(true);

                        ForceFinish(5201);
                        return;
                    }
                }
            }  
        }

        // Coin-from-school gain: the first open pass stores a baseline under 5303, and later
        // passes complete once the total has grown by 20000, for example from 5000 to 25000.
        bIsVaildQuest = IsVaildQuest(5303);
        if (true == bIsVaildQuest)
        {
            int iStartPoint = QuestPreference.GetCount(5303, -1);
            if (-1 == iStartPoint)
            {
                int iCoin = pUser.GetCoinFromSchool();
                QuestPreference.AddCount(5303, iCoin);
            }
            else
            {
                int iCoin = pUser.GetCoinFromSchool();
                if((iCoin - iStartPoint) >= 20000)
                {
                    ForceFinish(5303);
                    return;
                }                
            }
        }

        // Three RANGE and three INDUCTION timers, started for process code 20473 by
        // CheckStart(res_prop_process2_s_u). The tails 1005402 and 3005402 hold each group's
        // highest elapsed position, and the quest completes when they sum to at least 3.
        bIsVaildQuest = IsVaildQuest(5402);
        if (true == bIsVaildQuest)
        {
            PropTable.Profile pPropProfileHeat = pPropTable.GetProfile(define.eProp.RANGE);
            PropTable.Profile pPropProfileElectric = pPropTable.GetProfile(define.eProp.INDUCTION);
            if (QuestPreference.IsExistTimeKey(105402))
            {
                long lFlowTime = QuestPreference.GetFlowTime(105402);
                if (lFlowTime >= pPropProfileHeat.time)
                {
                    QuestPreference.SetCount(1005402, 1);
                }
            }
            if (QuestPreference.IsExistTimeKey(205402))
            {
                long lFlowTime = QuestPreference.GetFlowTime(205402);
                if (lFlowTime >= pPropProfileHeat.time)
                {
                    QuestPreference.SetCount(1005402, 2);
                }
            }
            if (QuestPreference.IsExistTimeKey(305402))
            {
                long lFlowTime = QuestPreference.GetFlowTime(305402);
                if (lFlowTime >= pPropProfileHeat.time)
                {
                    QuestPreference.SetCount(1005402, 3);
                }
            }

            if (QuestPreference.IsExistTimeKey(2105402))
            {
                long lFlowTime = QuestPreference.GetFlowTime(2105402);
                if (lFlowTime >= pPropProfileElectric.time)
                {
                    QuestPreference.SetCount(3005402, 1);
                }
            }
            if (QuestPreference.IsExistTimeKey(2205402))
            {
                long lFlowTime = QuestPreference.GetFlowTime(2205402);
                if (lFlowTime >= pPropProfileElectric.time)
                {
                    QuestPreference.SetCount(3005402, 2);
                }
            }
            if (QuestPreference.IsExistTimeKey(2305402))
            {
                long lFlowTime = QuestPreference.GetFlowTime(2305402);
                if (lFlowTime >= pPropProfileElectric.time)
                {
                    QuestPreference.SetCount(3005402, 3);
                }
            }

            int iFlowTimeTail = QuestPreference.GetCount(1005402, 0);
            iFlowTimeTail += QuestPreference.GetCount(3005402, 0);
            if (iFlowTimeTail >= 3)
            {
                ForceFinish(5402);
                return;
            }
        }

        // Same as 5001 but with the best high stat and a target of that stat plus 1500; 2400 gives
        // 3900.
        bIsVaildQuest = IsVaildQuest(5501);
        if (true == bIsVaildQuest)
        {
            int iStatCode = QuestPreference.GetCount(5501, -1);
            if (-1 == iStatCode)
            {
                define.eStat eBestHighStat = pBaby.GetBestHighStat();
                QuestPreference.SetCount(5501, (int)eBestHighStat);
                int iProfileValue = pBaby.m_iStat[(int)eBestHighStat];
                iProfileValue += 1500;
                QuestPreference.SetCount(105501, iProfileValue);
            }
            
            int iStatCode2 = QuestPreference.GetCount(5501, 0);
            int iValue = pBaby.m_iStat[iStatCode2];
            if (iValue >= QuestPreference.GetCount(105501, 0))
            {
                ForceFinish(5501);
                return;
            }
        }

        // Daily coin goal with the same window and reset; completes at 500000.
        bIsVaildQuest = IsVaildQuest(5502);
        if (true == bIsVaildQuest)
        {
            if (true == QuestPreference.IsExistTimeKey(5502))
            {
                long lFlowTime = QuestPreference.GetFlowTime(5502);
                if (lFlowTime >= 24 * 60 * 60) // 1일 지남
                {
                    QuestPreference.SetStartTime(5502, 0);
                    QuestPreference.SetCount(5502, 0);
                }
                else
                {
                    int iCount = QuestPreference.GetCount(5502, 0);
                    if (iCount >= 500000)
                    {
                        ForceFinish(5502);
                        return;
                    }
                }
            }
            else // 퀘스트를 받고 한번도 수행한 적 없는 경우
            {
                QuestPreference.SetStartTime(5502, 0);
                QuestPreference.SetCount(5502, 0);
            }            
        }

        // Sums five flags: 5503, 105503, 205503 and 305503 are set by GOLD-grade granulations for
        // meal, toilet, clean and sleep, and 405503 by a GOLD toy play. A total of 5 means all
        // five events happened at least once, in any order.
        bIsVaildQuest = IsVaildQuest(5503);
        if (true == bIsVaildQuest)
        {
            int iNormalFinishCount = QuestPreference.GetCount(5503, 0);
            iNormalFinishCount += QuestPreference.GetCount(105503, 0);
            iNormalFinishCount += QuestPreference.GetCount(205503, 0);
            iNormalFinishCount += QuestPreference.GetCount(305503, 0);
            iNormalFinishCount += QuestPreference.GetCount(405503, 0);
            if (iNormalFinishCount >= 5)
            {
                ForceFinish(5503);
                return;
            }
        }

        // Five RANGE and five INDUCTION timers, started for GOLD-grade processes. The tails
        // 1005602 and 3005602 must sum to at least 5; RANGE tail 3 plus INDUCTION tail 2
        // completes.
        bIsVaildQuest = IsVaildQuest(5602);
        if (true == bIsVaildQuest)
        {
            PropTable.Profile pPropProfileHeat = pPropTable.GetProfile(define.eProp.RANGE);
            PropTable.Profile pPropProfileElectric = pPropTable.GetProfile(define.eProp.INDUCTION);
            if (QuestPreference.IsExistTimeKey(105602))
            {
                long lFlowTime = QuestPreference.GetFlowTime(105602);
                if (lFlowTime >= pPropProfileHeat.time)
                {
                    QuestPreference.SetCount(1005602, 1);
                }
            }
            if (QuestPreference.IsExistTimeKey(205602))
            {
                long lFlowTime = QuestPreference.GetFlowTime(205602);
                if (lFlowTime >= pPropProfileHeat.time)
                {
                    QuestPreference.SetCount(1005602, 2);
                }
            }
            if (QuestPreference.IsExistTimeKey(305602))
            {
                long lFlowTime = QuestPreference.GetFlowTime(305602);
                if (lFlowTime >= pPropProfileHeat.time)
                {
                    QuestPreference.SetCount(1005602, 3);
                }
            }
            if (QuestPreference.IsExistTimeKey(405602))
            {
                long lFlowTime = QuestPreference.GetFlowTime(405602);
                if (lFlowTime >= pPropProfileHeat.time)
                {
                    QuestPreference.SetCount(1005602, 4);
                }
            }
            if (QuestPreference.IsExistTimeKey(505602))
            {
                long lFlowTime = QuestPreference.GetFlowTime(505602);
                if (lFlowTime >= pPropProfileHeat.time)
                {
                    QuestPreference.SetCount(1005602, 5);
                }
            }

            if (QuestPreference.IsExistTimeKey(2105602))
            {
                long lFlowTime = QuestPreference.GetFlowTime(2105602);
                if (lFlowTime >= pPropProfileElectric.time)
                {
                    QuestPreference.SetCount(3005602, 1);
                }
            }
            if (QuestPreference.IsExistTimeKey(2205602))
            {
                long lFlowTime = QuestPreference.GetFlowTime(2205602);
                if (lFlowTime >= pPropProfileElectric.time)
                {
                    QuestPreference.SetCount(3005602, 2);
                }
            }
            if (QuestPreference.IsExistTimeKey(2305602))
            {
                long lFlowTime = QuestPreference.GetFlowTime(2305602);
                if (lFlowTime >= pPropProfileElectric.time)
                {
                    QuestPreference.SetCount(3005602, 3);
                }
            }
            if (QuestPreference.IsExistTimeKey(2405602))
            {
                long lFlowTime = QuestPreference.GetFlowTime(2405602);
                if (lFlowTime >= pPropProfileElectric.time)
                {
                    QuestPreference.SetCount(3005602, 4);
                }
            }
            if (QuestPreference.IsExistTimeKey(2505602))
            {
                long lFlowTime = QuestPreference.GetFlowTime(2505602);
                if (lFlowTime >= pPropProfileElectric.time)
                {
                    QuestPreference.SetCount(3005602, 5);
                }
            }

            int iFlowTimeTail = QuestPreference.GetCount(1005602, 0);
            iFlowTimeTail += QuestPreference.GetCount(3005602, 0);
            if (iFlowTimeTail >= 5)
            {
                ForceFinish(5602);
                return;
            }
        }

        // Chosen-prop timer started for codes 20483 and 20484.
        bIsVaildQuest = IsVaildQuest(5703);
        if (true == bIsVaildQuest)
        {
            long lFlowTime = QuestPreference.GetFlowTime(5703);
            define.eProp makeProp = (define.eProp)QuestPreference.GetCount(5703, 0);
            PropTable.Profile pPropProfile = pPropTable.GetProfile(makeProp);
            if (null != pPropProfile && lFlowTime >= pPropProfile.time)
            {
                ForceFinish(5703);
                return;
            }
        }

        // Chosen-prop timer started for codes 20343 and 20344.
        bIsVaildQuest = IsVaildQuest(5803);
        if (true == bIsVaildQuest)
        {
            long lFlowTime = QuestPreference.GetFlowTime(5803);
            define.eProp makeProp = (define.eProp)QuestPreference.GetCount(5803, 0);
            PropTable.Profile pPropProfile = pPropTable.GetProfile(makeProp);
            if (null != pPropProfile && lFlowTime >= pPropProfile.time)
            {
                ForceFinish(5803);
                return;
            }
        }

        // Three-state progress under 5901. At -1 it waits for the quest's description UI, which
        // sets 0. At 0 it hides and locks the baby in the room scenes and moves to 1 as soon as
        // the living room is not visible. At 1 it completes when the living room is visible again.
        // This completion does not return, so later quests are still checked on the same pass.
        bIsVaildQuest = IsVaildQuest(5901);
        if (true == bIsVaildQuest)
        {
            if (m_pFW.IsFriendVisitMode() || m_pFW.IsSchoolMemberVisitMode())
            {
                m_pFW.SetVisibleBabyLock(false);
            }
            else
            {
                int iCount = QuestPreference.GetCount(5901, -1);
                if (-1 == iCount)
                {
                    QuestDescUI pDescUI = UiMgr.ins.Get(eUI.QuestDescUI) as QuestDescUI;
                    if (pDescUI.IsVisible() && 5901 == pDescUI.GetQuestCode())
                    {
                        // 강제로 초기화
                        QuestPreference.SetCount(5901, 0);
                    }
                }
                else if (0 == iCount)
                {
                    // Any state in which LivingRoomSceneUI is not visible advances the value to 1
                    // on this same pass, including the other room scenes and scenes outside the
                    // home.
                    DELAY_SEC = 0.0f;
                    if (UiMgr.ins.IsVisible(eUI.LivingRoomSceneUI) || UiMgr.ins.IsVisible(eUI.KitchenSceneUI) || UiMgr.ins.IsVisible(eUI.BabyRoomSceneUI) || UiMgr.ins.IsVisible(eUI.BathRoomSceneUI) || UiMgr.ins.IsVisible(eUI.PlayRoomSceneUI))
                    {
                        m_pFW.VisibleBaby(false);
                        m_pFW.SetVisibleBabyLock(true);
                    }
                    // 홈 이외의 허브 셋중 하나 들어갔으면
                    if (false == UiMgr.ins.IsVisible(eUI.LivingRoomSceneUI))
                    {
                        // 이 상태값으로 셋팅, (1)조건 충족
                        QuestPreference.SetCount(5901, 1);
                    }                    
                }
                else if (1 == iCount)
                {
                    if (UiMgr.ins.IsVisible(eUI.LivingRoomSceneUI))
                    {
                        DELAY_SEC = 1.0f;
                        m_pFW.SetVisibleBabyLock(false);
                        m_pFW.VisibleBaby(true);
                        // 홈에 들어왔음, (2) 조건 충족
                        ForceFinish(5901);
                    }
                    else if (UiMgr.ins.IsVisible(eUI.KitchenSceneUI) || UiMgr.ins.IsVisible(eUI.BabyRoomSceneUI) || UiMgr.ins.IsVisible(eUI.BathRoomSceneUI) || UiMgr.ins.IsVisible(eUI.PlayRoomSceneUI))
                    {
                        // In the other room scenes the lock is released, the baby hidden and the
                        // lock set again; outside them only the lock is released.
                        m_pFW.SetVisibleBabyLock(false);
                        m_pFW.VisibleBaby(false);
                        m_pFW.SetVisibleBabyLock(true);
                    }
                    else
                    {
                        m_pFW.SetVisibleBabyLock(false);
                    }
                }
            }
        }

        // Same as 5501 with the best high stat plus 2000 as the target.
        bIsVaildQuest = IsVaildQuest(6102);
        if (true == bIsVaildQuest)
        {
            int iStatCode = QuestPreference.GetCount(6102, -1);
            if (-1 == iStatCode)
            {
                define.eStat eBestHighStat = pBaby.GetBestHighStat();
                QuestPreference.SetCount(6102, (int)eBestHighStat);
                int iProfileValue = pBaby.m_iStat[(int)eBestHighStat];
                iProfileValue += 2000;
                QuestPreference.SetCount(106102, iProfileValue);
            }

            int iStatCode2 = QuestPreference.GetCount(6102, 0);
            int iValue = pBaby.m_iStat[iStatCode2];
            if (iValue >= QuestPreference.GetCount(106102, 0))
            {
                ForceFinish(6102);
                return;
            }
        }

        // Daily coin goal with the same window and reset; completes at 1000000.
        bIsVaildQuest = IsVaildQuest(6103);
        if (true == bIsVaildQuest)
        {
            if (true == QuestPreference.IsExistTimeKey(6103))
            {
                long lFlowTime = QuestPreference.GetFlowTime(6103);
                if (lFlowTime >= 24 * 60 * 60) // 1일 지남
                {
                    QuestPreference.SetStartTime(6103, 0);
                    QuestPreference.SetCount(6103, 0);
                }
                else
                {
                    int iCount = QuestPreference.GetCount(6103, 0);
                    if (iCount >= 1000000)
                    {
                        ForceFinish(6103);
                        return;
                    }
                }
            }
            else // 퀘스트를 받고 한번도 수행한 적 없는 경우
            {
                QuestPreference.SetStartTime(6103, 0);
                QuestPreference.SetCount(6103, 0);
            }
        }

        // Completes when both counters reach 3: 106202 counts toy plays with a GOLD-or-better toy,
        // and 2106202 counts play room clean starts through OnPlayRoomCleanStart.
        bIsVaildQuest = IsVaildQuest(6202);
        if (true == bIsVaildQuest)
        {
            int iCountHeat = QuestPreference.GetCount(106202, 0);
            int iCountElectric = QuestPreference.GetCount(2106202, 0);
            if (iCountHeat >= 3 && iCountElectric >= 3)
            {
                ForceFinish(6202);
                return;
            }
        }

        // Ten RANGE and ten INDUCTION timers, started for GOLD-grade processes. The tails 1106302
        // and 31006302 hold each group's highest elapsed position and must sum to at least 10.
        bIsVaildQuest = IsVaildQuest(6302);
        if (true == bIsVaildQuest)
        {
            PropTable.Profile pPropProfileHeat = pPropTable.GetProfile(define.eProp.RANGE);
            PropTable.Profile pPropProfileElectric = pPropTable.GetProfile(define.eProp.INDUCTION);
            if (QuestPreference.IsExistTimeKey(106302))
            {
                long lFlowTime = QuestPreference.GetFlowTime(106302);
                if (lFlowTime >= pPropProfileHeat.time)
                {
                    QuestPreference.SetCount(1106302, 1);
                }
            }
            if (QuestPreference.IsExistTimeKey(206302))
            {
                long lFlowTime = QuestPreference.GetFlowTime(206302);
                if (lFlowTime >= pPropProfileHeat.time)
                {
                    QuestPreference.SetCount(1106302, 2);
                }
            }
            if (QuestPreference.IsExistTimeKey(306302))
            {
                long lFlowTime = QuestPreference.GetFlowTime(306302);
                if (lFlowTime >= pPropProfileHeat.time)
                {
                    QuestPreference.SetCount(1106302, 3);
                }
            }
            if (QuestPreference.IsExistTimeKey(406302))
            {
                long lFlowTime = QuestPreference.GetFlowTime(406302);
                if (lFlowTime >= pPropProfileHeat.time)
                {
                    QuestPreference.SetCount(1106302, 4);
                }
            }
            if (QuestPreference.IsExistTimeKey(506302))
            {
                long lFlowTime = QuestPreference.GetFlowTime(506302);
                if (lFlowTime >= pPropProfileHeat.time)
                {
                    QuestPreference.SetCount(1106302, 5);
                }
            }
            if (QuestPreference.IsExistTimeKey(606302))
            {
                long lFlowTime = QuestPreference.GetFlowTime(606302);
                if (lFlowTime >= pPropProfileHeat.time)
                {
                    QuestPreference.SetCount(1106302, 6);
                }
            }
            if (QuestPreference.IsExistTimeKey(706302))
            {
                long lFlowTime = QuestPreference.GetFlowTime(706302);
                if (lFlowTime >= pPropProfileHeat.time)
                {
                    QuestPreference.SetCount(1106302, 7);
                }
            }
            if (QuestPreference.IsExistTimeKey(806302))
            {
                long lFlowTime = QuestPreference.GetFlowTime(806302);
                if (lFlowTime >= pPropProfileHeat.time)
                {
                    QuestPreference.SetCount(1106302, 8);
                }
            }
            if (QuestPreference.IsExistTimeKey(906302))
            {
                long lFlowTime = QuestPreference.GetFlowTime(906302);
                if (lFlowTime >= pPropProfileHeat.time)
                {
                    QuestPreference.SetCount(1106302, 9);
                }
            }
            if (QuestPreference.IsExistTimeKey(1006302))
            {
                long lFlowTime = QuestPreference.GetFlowTime(1006302);
                if (lFlowTime >= pPropProfileHeat.time)
                {
                    QuestPreference.SetCount(1106302, 10);
                }
            }

            if (QuestPreference.IsExistTimeKey(2106302))
            {
                long lFlowTime = QuestPreference.GetFlowTime(2106302);
                if (lFlowTime >= pPropProfileElectric.time)
                {
                    QuestPreference.SetCount(31006302, 1);
                }
            }
            if (QuestPreference.IsExistTimeKey(2206302))
            {
                long lFlowTime = QuestPreference.GetFlowTime(2206302);
                if (lFlowTime >= pPropProfileElectric.time)
                {
                    QuestPreference.SetCount(31006302, 2);
                }
            }
            if (QuestPreference.IsExistTimeKey(2306302))
            {
                long lFlowTime = QuestPreference.GetFlowTime(2306302);
                if (lFlowTime >= pPropProfileElectric.time)
                {
                    QuestPreference.SetCount(31006302, 3);
                }
            }
            if (QuestPreference.IsExistTimeKey(2406302))
            {
                long lFlowTime = QuestPreference.GetFlowTime(2406302);
                if (lFlowTime >= pPropProfileElectric.time)
                {
                    QuestPreference.SetCount(31006302, 4);
                }
            }
            if (QuestPreference.IsExistTimeKey(2506302))
            {
                long lFlowTime = QuestPreference.GetFlowTime(2506302);
                if (lFlowTime >= pPropProfileElectric.time)
                {
                    QuestPreference.SetCount(31006302, 5);
                }
            }
            if (QuestPreference.IsExistTimeKey(2606302))
            {
                long lFlowTime = QuestPreference.GetFlowTime(2606302);
                if (lFlowTime >= pPropProfileElectric.time)
                {
                    QuestPreference.SetCount(31006302, 6);
                }
            }
            if (QuestPreference.IsExistTimeKey(2706302))
            {
                long lFlowTime = QuestPreference.GetFlowTime(2706302);
                if (lFlowTime >= pPropProfileElectric.time)
                {
                    QuestPreference.SetCount(31006302, 7);
                }
            }
            if (QuestPreference.IsExistTimeKey(2806302))
            {
                long lFlowTime = QuestPreference.GetFlowTime(2806302);
                if (lFlowTime >= pPropProfileElectric.time)
                {
                    QuestPreference.SetCount(31006302, 8);
                }
            }
            if (QuestPreference.IsExistTimeKey(2906302))
            {
                long lFlowTime = QuestPreference.GetFlowTime(2906302);
                if (lFlowTime >= pPropProfileElectric.time)
                {
                    QuestPreference.SetCount(31006302, 9);
                }
            }
            if (QuestPreference.IsExistTimeKey(3006302))
            {
                long lFlowTime = QuestPreference.GetFlowTime(3006302);
                if (lFlowTime >= pPropProfileElectric.time)
                {
                    QuestPreference.SetCount(31006302, 10);
                }
            }

            int iFlowTimeTail = QuestPreference.GetCount(1106302, 0);
            iFlowTimeTail += QuestPreference.GetCount(31006302, 0);
            if (iFlowTimeTail >= 10)
            {
                ForceFinish(6302);
                return;
            }
        }

        // Same as 4903 with ranks 1 to 3.
        bIsVaildQuest = IsVaildQuest(6303);
        if (true == bIsVaildQuest)
        {
            bIsVaildQuest = QuestPreference.IsExistTimeKey(6303);
            if (false == bIsVaildQuest)
            {
                QuestPreference.SetStartTime(6303, 0);
            }

            int iRecentRank = pUser.GetContestRecentRank();
            if (iRecentRank > 0 && iRecentRank <= 3)
            {
                long lFlowSec = pUser.GetFlowSecAfterContestRankSet();
                long lQuestStartSec = QuestPreference.GetFlowTime(6303);
                if (lQuestStartSec >= lFlowSec)
                {
                    ForceFinish(6303);
                    return;
                }
            }
        }

        // Completes at 100 or more showoff wins.
        bIsVaildQuest = IsVaildQuest(6403);
        if (true == bIsVaildQuest)
        {
            int iCount = pUser.GetShowOffWin();
            if (100 <= iCount)
            {
                ForceFinish(6403);
                return;
            }
        }

        // Five RANGE and five INDUCTION timers, started for codes 20393 and 20394. The tails
        // 1006502 and 3006502 must sum to at least 5.
        bIsVaildQuest = IsVaildQuest(6502);
        if (true == bIsVaildQuest)
        {
            PropTable.Profile pPropProfileHeat = pPropTable.GetProfile(define.eProp.RANGE);
            PropTable.Profile pPropProfileElectric = pPropTable.GetProfile(define.eProp.INDUCTION);
            if (QuestPreference.IsExistTimeKey(106502))
            {
                long lFlowTime = QuestPreference.GetFlowTime(106502);
                if (lFlowTime >= pPropProfileHeat.time)
                {
                    QuestPreference.SetCount(1006502, 1);
                }
            }
            if (QuestPreference.IsExistTimeKey(206502))
            {
                long lFlowTime = QuestPreference.GetFlowTime(206502);
                if (lFlowTime >= pPropProfileHeat.time)
                {
                    QuestPreference.SetCount(1006502, 2);
                }
            }
            if (QuestPreference.IsExistTimeKey(306502))
            {
                long lFlowTime = QuestPreference.GetFlowTime(306502);
                if (lFlowTime >= pPropProfileHeat.time)
                {
                    QuestPreference.SetCount(1006502, 3);
                }
            }
            if (QuestPreference.IsExistTimeKey(406502))
            {
                long lFlowTime = QuestPreference.GetFlowTime(406502);
                if (lFlowTime >= pPropProfileHeat.time)
                {
                    QuestPreference.SetCount(1006502, 4);
                }
            }
            if (QuestPreference.IsExistTimeKey(506502))
            {
                long lFlowTime = QuestPreference.GetFlowTime(506502);
                if (lFlowTime >= pPropProfileHeat.time)
                {
                    QuestPreference.SetCount(1006502, 5);
                }
            }

            if (QuestPreference.IsExistTimeKey(2106502))
            {
                long lFlowTime = QuestPreference.GetFlowTime(2106502);
                if (lFlowTime >= pPropProfileElectric.time)
                {
                    QuestPreference.SetCount(3006502, 1);
                }
            }
            if (QuestPreference.IsExistTimeKey(2206502))
            {
                long lFlowTime = QuestPreference.GetFlowTime(2206502);
                if (lFlowTime >= pPropProfileElectric.time)
                {
                    QuestPreference.SetCount(3006502, 2);
                }
            }
            if (QuestPreference.IsExistTimeKey(2306502))
            {
                long lFlowTime = QuestPreference.GetFlowTime(2306502);
                if (lFlowTime >= pPropProfileElectric.time)
                {
                    QuestPreference.SetCount(3006502, 3);
                }
            }
            if (QuestPreference.IsExistTimeKey(2406502))
            {
                long lFlowTime = QuestPreference.GetFlowTime(2406502);
                if (lFlowTime >= pPropProfileElectric.time)
                {
                    QuestPreference.SetCount(3006502, 4);
                }
            }
            if (QuestPreference.IsExistTimeKey(2506502))
            {
                long lFlowTime = QuestPreference.GetFlowTime(2506502);
                if (lFlowTime >= pPropProfileElectric.time)
                {
                    QuestPreference.SetCount(3006502, 5);
                }
            }

            int iFlowTimeTail = QuestPreference.GetCount(1006502, 0);
            iFlowTimeTail += QuestPreference.GetCount(3006502, 0);
            if (iFlowTimeTail >= 5)
            {
                ForceFinish(6502);
                return;
            }
        }

        // Daily coin goal with the same window and reset; completes at 2000000.
        bIsVaildQuest = IsVaildQuest(6503);
        if (true == bIsVaildQuest)
        {
            if (true == QuestPreference.IsExistTimeKey(6503))
            {
                long lFlowTime = QuestPreference.GetFlowTime(6503);
                if (lFlowTime >= 24 * 60 * 60) // 1일 지남
                {
                    QuestPreference.SetStartTime(6503, 0);
                    QuestPreference.SetCount(6503, 0);
                }
                else
                {
                    int iCount = QuestPreference.GetCount(6503, 0);
                    if (iCount >= 2000000)
                    {
                        ForceFinish(6503);
                        return;
                    }
                }
            }
            else // 퀘스트를 받고 한번도 수행한 적 없는 경우
            {
                QuestPreference.SetStartTime(6503, 0);
                QuestPreference.SetCount(6503, 0);
            }
        }

        // On first sight, stores a target of each of the four stats plus 3000 under 106601,
        // 206601, 306601 and 406601; the -1 default on 106601 marks that no targets exist yet. The
        // quest completes when any single stat reaches its own target; stats 1000, 2000, 500 and
        // 800 give targets 4000, 5000, 3500 and 3800.
        bIsVaildQuest = IsVaildQuest(6601);
        if (true == bIsVaildQuest)
        {
            int iStatCode = QuestPreference.GetCount(106601, -1);

            if (-1 == iStatCode)
            {
                int iCount = pBaby.m_iStat[0];
                iCount += 3000;
                QuestPreference.SetCount(106601, iCount);
                iCount = pBaby.m_iStat[1];
                iCount += 3000;
                QuestPreference.SetCount(206601, iCount);
                iCount = pBaby.m_iStat[2];
                iCount += 3000;
                QuestPreference.SetCount(306601, iCount);
                iCount = pBaby.m_iStat[3];
                iCount += 3000;
                QuestPreference.SetCount(406601, iCount);                
            }
            if (pBaby.m_iStat[0] >= QuestPreference.GetCount(106601, 0)) {
                ForceFinish(6601);
                return;
            }
            if (pBaby.m_iStat[1] >= QuestPreference.GetCount(206601, 0)) {
                ForceFinish(6601);
                return;
            }
            if (pBaby.m_iStat[2] >= QuestPreference.GetCount(306601, 0)) {
                ForceFinish(6601);
                return;
            }
            if (pBaby.m_iStat[3] >= QuestPreference.GetCount(406601, 0)) {
                ForceFinish(6601);
                return;
            }

        }

        // Completes when at least 10 different friends have been messaged, counted under 6701 by
        // CheckFinish(res_send_friend_chat_s_u), and a school chat has set the 2106701 flag.
        bIsVaildQuest = IsVaildQuest(6701);
        if (true == bIsVaildQuest)
        {
            int iCount = QuestPreference.GetCount(6701, 0);
            int iCount2 = QuestPreference.GetCount(2106701, 0);
            if (iCount >= 10 && iCount2 > 0)
            {
                ForceFinish(6701);
                return;
            }
        }

        // Chosen-prop timer started only for process code 20484.
        bIsVaildQuest = IsVaildQuest(6801);
        if (true == bIsVaildQuest)
        {
            long lFlowTime = QuestPreference.GetFlowTime(6801);
            define.eProp makeProp = (define.eProp)QuestPreference.GetCount(6801, 0);
            PropTable.Profile pPropProfile = pPropTable.GetProfile(makeProp);
            if (null != pPropProfile && lFlowTime >= pPropProfile.time)
            {
                ForceFinish(6801);
                return;
            }
        }

        // Completes when the user's experience reaches the need_exp of the MAX_LV profile in
        // ExpTable.
        bIsVaildQuest = IsVaildQuest(6803);
        if (true == bIsVaildQuest)
        {
            ExpTable pExpTable = m_pFW.GetSave(define.eSave.EXP) as ExpTable;
            int iMaxExp = pExpTable.GetProfile(define.MAX_LV).need_exp;
            if (pUser.GetExp() >= iMaxExp)
            {
                ForceFinish(6803);
                return;
            }
        }
    }

    /// <summary>
    /// Handles quests measured against a baseline of user totals, and runs after each successful
    /// quest list reply and each successful finish reply. On the first run with a quest open it
    /// records the current total under the quest code; later runs compare the total with that
    /// baseline and send the completion once the goal is met. Several quests also store their
    /// current progress under a second key. Completions here go through SendFinish, so the local
    /// record is not marked finished.
    /// </summary>
    void CheckFinishWhen_res_quest_list_s_u_and_res_quest_finish_set_s_u()
    {
        User pUser = m_pFW.GetMy();

        bool bIsVaildQuest;

        // GetEPointChangeCount must exceed the baseline, so a single change after the quest opened
        // completes it.
        bIsVaildQuest = IsVaildQuest(2803);
        if (true == bIsVaildQuest)
        {
            int iCount = QuestPreference.GetCount(2803, -1);
            if (-1 == iCount)
            {
                QuestPreference.SetCount(2803, pUser.GetEPointChangeCount());
            }
            int iChangeCount = pUser.GetEPointChangeCount();
            if (iChangeCount > QuestPreference.GetCount(2803, 0))
            {
                SendFinish(2803);
            }
        }

        // Records the baseline of school win, lose and draw that Update also compares against; any
        // battle beyond it completes on a later reply.
        bIsVaildQuest = IsVaildQuest(3003);
        if (true == bIsVaildQuest)
        {
            int iCount = QuestPreference.GetCount(3003, -1);
            if (-1 == iCount)
            {
                iCount = pUser.GetSchoolWin() + pUser.GetSchoolLose() + pUser.GetSchoolDraw();
                QuestPreference.SetCount(3003, iCount);
            }
            int iSchoolPartici = pUser.GetSchoolWin() + pUser.GetSchoolLose() + pUser.GetSchoolDraw();
            if (iSchoolPartici > QuestPreference.GetCount(3003, 0))
            {
                SendFinish(3003);
            }
        }

        // Completes when school wins exceed the baseline, and sets 103603 to 1 at the same moment.
        bIsVaildQuest = IsVaildQuest(3603);
        if (true == bIsVaildQuest)
        {
            int iCount = QuestPreference.GetCount(3603, -1);
            if (-1 == iCount)
            {
                QuestPreference.SetCount(3603, pUser.GetSchoolWin());
            }            
            if (pUser.GetSchoolWin() > QuestPreference.GetCount(3603, 0))
            {
                QuestPreference.SetCount(103603, 1);
                SendFinish(3603);
            }
        }

        // Stores the win gain since the baseline under 104803 and completes at 2; a baseline of 7
        // wins completes at 9.
        bIsVaildQuest = IsVaildQuest(4803);
        if (true == bIsVaildQuest)
        {
            int iCount = QuestPreference.GetCount(4803, -1);
            if (-1 == iCount)
            {
                QuestPreference.SetCount(4803, pUser.GetSchoolWin());
            }
            int iWinTail = pUser.GetSchoolWin() - QuestPreference.GetCount(4803, 0);
            QuestPreference.SetCount(104803, iWinTail);
            if (iWinTail >= 2)
            {
                SendFinish(4803);
            }
        }

        // Same as 4803 with the gain stored under 105403 and a goal of 5 wins.
        bIsVaildQuest = IsVaildQuest(5403);
        if (true == bIsVaildQuest)
        {
            int iCount = QuestPreference.GetCount(5403, -1);
            if (-1 == iCount)
            {
                QuestPreference.SetCount(5403, pUser.GetSchoolWin());
            }
            int iWinTail = pUser.GetSchoolWin() - QuestPreference.GetCount(5403, 0);
            QuestPreference.SetCount(105403, iWinTail);
            if (iWinTail >= 5)
            {
                SendFinish(5403);
            }
        }

        // Baseline of friend plus school coins. The first run only stores it, so completion needs
        // a later reply; after that the gain is stored under 106002 and 30000 completes.
        bIsVaildQuest = IsVaildQuest(6002);
        if (true == bIsVaildQuest)
        {
            int iStartPoint = QuestPreference.GetCount(6002, -1);
            if (-1 == iStartPoint)
            {
                int iCoin = pUser.GetCoinFromFriend() + pUser.GetCoinFromSchool();
                QuestPreference.SetCount(6002, iCoin);
            }
            else
            {
                int iCoin = pUser.GetCoinFromFriend() + pUser.GetCoinFromSchool();
                int iCheckValue = iCoin - iStartPoint;
                QuestPreference.SetCount(106002, iCheckValue);
                if (iCheckValue >= 30000)
                {
                    SendFinish(6002);
                } 
            }
        }

        // Baseline of solo win, lose and draw; the gain is stored under 106003 and a single new
        // solo battle completes.
        bIsVaildQuest = IsVaildQuest(6003);
        if (true == bIsVaildQuest)
        {
            int iCount = QuestPreference.GetCount(6003, -1);
            if (-1 == iCount)
            {
                int iSchoolPartici = pUser.GetSchoolSoloWin() + pUser.GetSchoolSoloLose() + pUser.GetSchoolSoloDraw();
                QuestPreference.SetCount(6003, iSchoolPartici);
            }
            else
            {
                int iSchoolPartici = pUser.GetSchoolSoloWin() + pUser.GetSchoolSoloLose() + pUser.GetSchoolSoloDraw();
                int iCheckValue = iSchoolPartici - QuestPreference.GetCount(6003, 0);
                QuestPreference.SetCount(106003, iCheckValue);
                if (iCheckValue >= 1)
                {
                    SendFinish(6003);
                }                
            }
        }   

        // Same as 6002 with the gain stored under 106301 and a goal of 50000.
        bIsVaildQuest = IsVaildQuest(6301);
        if (true == bIsVaildQuest)
        {
            int iStartPoint = QuestPreference.GetCount(6301, -1);
            if (-1 == iStartPoint)
            {
                int iCoin = pUser.GetCoinFromFriend() + pUser.GetCoinFromSchool();
                QuestPreference.SetCount(6301, iCoin);
            }
            else
            {
                int iCoin = pUser.GetCoinFromFriend() + pUser.GetCoinFromSchool();
                int iCheckValue = iCoin - iStartPoint;
                QuestPreference.SetCount(106301, iCheckValue);
                if (iCheckValue >= 50000)
                {
                    SendFinish(6301);
                }
            }
        }

        // Same as 2803, with its own baseline under 6703.
        bIsVaildQuest = IsVaildQuest(6703);
        if (true == bIsVaildQuest)
        {
            int iCount = QuestPreference.GetCount(6703, -1);
            if (-1 == iCount)
            {
                QuestPreference.SetCount(6703, pUser.GetEPointChangeCount());
            }
            int iChangeCount = pUser.GetEPointChangeCount();
            if (iChangeCount > QuestPreference.GetCount(6703, 0))
            {
                SendFinish(6703);
            }
        }
    }

    /// <summary>
    /// Handles the reply to the user's own granulation. p.m_eNeed names the need served, p.m_iCode
    /// holds the item codes used, and the reply also carries the reward coins and
    /// p.m_iFlowSecAtHeartTime. Each open quest is tested in turn and several can complete on one
    /// reply, since the sends do not return; only 6702 returns after completing, which skips 6802
    /// on that reply. Daily coin quests only accumulate here and are settled in Update.
    /// </summary>
    void CheckFinish(res_granulation_s_u p)
    {
        ItemTable pItemTable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;

        User pUser = m_pFW.GetMy();        
        BabyProfile pBaby = pUser.GetBabyProfile();

        // 1001, 1002 and 1003 complete on any meal, toilet or clean granulation respectively,
        // whatever items were used.
        bool bIsVaildQuest = IsVaildQuest(1001);
        if (true == bIsVaildQuest && p.m_eNeed == define.eNeed.MEAL)
        {
            SendFinish(1001);
        }

        bIsVaildQuest = IsVaildQuest(1002);
        if (true == bIsVaildQuest && p.m_eNeed == define.eNeed.TOILET)
        {
            SendFinish(1002);
        }

        bIsVaildQuest = IsVaildQuest(1003);
        if (true == bIsVaildQuest && p.m_eNeed == define.eNeed.CLEAN)
        {
            SendFinish(1003);
        }

        // Looks only at m_iCode slots 2 and 3; either one holding a code from 22030 to 22034 marks
        // success. 1303, 1402, 1403, 2701, 2801 and 3001 below follow the same pattern with their
        // own code ranges.
        bIsVaildQuest = IsVaildQuest(1203);
        if (true == bIsVaildQuest && p.m_eNeed == define.eNeed.MEAL)
        {
            bool bSuccess = false;
            for (int i = 2; i < 4; ++i)
            {
                switch (p.m_iCode[i])
                {
                    case 22030:
                    case 22031:
                    case 22032:
                    case 22033:
                    case 22034:
                        bSuccess = true;
                        break;
                }
            }            
            if (true == bSuccess)
            {
                SendFinish(1203);
            }            
        }

        bIsVaildQuest = IsVaildQuest(1303);
        if (true == bIsVaildQuest && p.m_eNeed == define.eNeed.TOILET)
        {
            bool bSuccess = false;
            for (int i = 2; i < 4; ++i)
            {
                switch (p.m_iCode[i])
                {
                    case 32000:
                    case 32001:
                    case 32002:
                    case 32003:
                    case 32004:
                        bSuccess = true;
                        break;
                }
            }
            if (true == bSuccess)
            {
                SendFinish(1303);
            }
        }

        bIsVaildQuest = IsVaildQuest(1402);
        if (true == bIsVaildQuest && p.m_eNeed == define.eNeed.CLEAN)
        {
            bool bSuccess = false;
            for (int i = 2; i < 4; ++i)
            {
                switch (p.m_iCode[i])
                {
                    case 42000:
                    case 42001:
                    case 42002:
                    case 42003:
                    case 42004:
                        bSuccess = true;
                        break;
                }
            }
            if (true == bSuccess)
            {
                SendFinish(1402);
            }
        }

        bIsVaildQuest = IsVaildQuest(1403);
        if (true == bIsVaildQuest && p.m_eNeed == define.eNeed.SLEEP)
        {
            bool bSuccess = false;
            for (int i = 2; i < 4; ++i)
            {
                switch (p.m_iCode[i])
                {
                    case 12010:
                    case 12011:
                    case 12012:
                    case 12013:
                    case 12014:
                        bSuccess = true;
                        break;
                }
            }
            if (true == bSuccess)
            {
                SendFinish(1403);
            }
        }

        // Only slot 0 is tested; codes 20020 to 20024 send the completion straight from the
        // switch.
        bIsVaildQuest = IsVaildQuest(1501);
        if (true == bIsVaildQuest && p.m_eNeed == define.eNeed.MEAL)
        {
            switch (p.m_iCode[0])
            {
                case 20020:
                case 20021:
                case 20022:
                case 20023:
                case 20024:
                    SendFinish(1501);
                    break;
            }
        }

        // Counts sleep and meal granulations under separate keys and completes once both counts
        // are above zero; a sleep and then a meal completes on the meal.
        bIsVaildQuest = IsVaildQuest(1503);
        if (true == bIsVaildQuest)
        {
            if (define.eNeed.SLEEP == p.m_eNeed)
            {
                QuestPreference.AddCount(101503, 1);
            }
            else if (define.eNeed.MEAL == p.m_eNeed)
            {
                QuestPreference.AddCount(2101503, 1);
            }
            int iSleepTail = QuestPreference.GetCount(101503, 0);
            int iMealTail = QuestPreference.GetCount(2101503, 0);
            if (0 < iSleepTail && 0 < iMealTail)
            {
                SendFinish(1503);
            }
        }

        // Uses the happiness and nutrition percent from before this granulation, whatever the
        // need; both must be at least 90, and the percent is truncated first, so 89.9 fails.
        bIsVaildQuest = IsVaildQuest(1801);
        if (true == bIsVaildQuest)
        {
            if (90 <= pBaby.m_iPrevHappy)
            {
                float fNutri = pBaby.m_fPrevNutriPercent;
                if (90 <= (int)fNutri)
                {
                    SendFinish(1801);
                }
            }
        }

        // A meal at previous happiness 100 or more completes, and the quest's effect sound is
        // scheduled 10 seconds later through the delay sequence.
        bIsVaildQuest = IsVaildQuest(1803);
        if (true == bIsVaildQuest)
        {
            if (define.eNeed.MEAL == p.m_eNeed && 100 <= pBaby.m_iPrevHappy)
            {
                SendFinish(1803);
                m_pFW.GetDelaySequence().Add(5, 10.0f, null, null, delegate() {
                    PlayQuestEffectSound(1803);
                });
            }
        }

        // Same as 1803 for a clean granulation at previous happiness 99 or more.
        bIsVaildQuest = IsVaildQuest(2003);
        if (true == bIsVaildQuest)
        {
            if (define.eNeed.CLEAN == p.m_eNeed && 99 <= pBaby.m_iPrevHappy)
            {
                SendFinish(2003);
                m_pFW.GetDelaySequence().Add(5, 10.0f, null, null, delegate() {
                    PlayQuestEffectSound(2003);
                });
            }
        }

        // Same as 1803 for a sleep granulation at previous happiness 100 or more.
        bIsVaildQuest = IsVaildQuest(2403);
        if (true == bIsVaildQuest)
        {
            if (define.eNeed.SLEEP == p.m_eNeed && 100 <= pBaby.m_iPrevHappy)
            {
                SendFinish(2403);
                m_pFW.GetDelaySequence().Add(5, 10.0f, null, null, delegate () {
                    PlayQuestEffectSound(2403);
                });
            }
        }

        // Toilet granulation with slot 0 holding a code from 30030 to 30034.
        bIsVaildQuest = IsVaildQuest(2501);
        if (true == bIsVaildQuest && p.m_eNeed == define.eNeed.TOILET)
        {
            switch (p.m_iCode[0])
            {
                case 30030:
                case 30031:
                case 30032:
                case 30033:
                case 30034:
                    SendFinish(2501);
                    break;
            }
        }

        // Any slot of a clean granulation whose ItemTable grade is exactly BRONZE completes; codes
        // without a profile are skipped, and the first hit ends the loop.
        bIsVaildQuest = IsVaildQuest(2503);
        if (true == bIsVaildQuest && p.m_eNeed == define.eNeed.CLEAN)
        {
            for (int i = 0; i < p.m_iCode.Length; ++i)
            {
                ItemTable.Profile pProfile = pItemTable.GetProfile(p.m_iCode[i]);
                if (null == pProfile)
                {
                    continue;
                }
                if (pProfile.grade == define.eItemGrade.BRONZE)
                {
                    SendFinish(2503);
                    break;
                }
            }
        }

        // Meal with codes 22080 to 22084 in slot 2 or 3.
        bIsVaildQuest = IsVaildQuest(2701);
        if (true == bIsVaildQuest && p.m_eNeed == define.eNeed.MEAL)
        {
            bool bSuccess = false;
            for (int i = 2; i < 4; ++i)
            {
                switch (p.m_iCode[i])
                {
                    case 22080:
                    case 22081:
                    case 22082:
                    case 22083:
                    case 22084:
                        bSuccess = true;
                        break;
                }
            }
            if (true == bSuccess)
            {
                SendFinish(2701);
            }
        }

        // Clean with codes 42010 to 42014 in slot 2 or 3.
        bIsVaildQuest = IsVaildQuest(2801);
        if (true == bIsVaildQuest && p.m_eNeed == define.eNeed.CLEAN)
        {
            bool bSuccess = false;
            for (int i = 2; i < 4; ++i)
            {
                switch (p.m_iCode[i])
                {
                    case 42010:
                    case 42011:
                    case 42012:
                    case 42013:
                    case 42014:
                        bSuccess = true;
                        break;
                }
            }
            if (true == bSuccess)
            {
                SendFinish(2801);
            }
        }


        // Meal with codes 22070 to 22074 in slot 2 or 3.
        bIsVaildQuest = IsVaildQuest(3001);
        if (true == bIsVaildQuest && p.m_eNeed == define.eNeed.MEAL)
        {
            bool bSuccess = false;
            for (int i = 2; i < 4; ++i)
            {
                switch (p.m_iCode[i])
                {
                    case 22070:
                    case 22071:
                    case 22072:
                    case 22073:
                    case 22074:
                        bSuccess = true;
                        break;
                }
            }
            if (true == bSuccess)
            {
                SendFinish(3001);
            }
        }


        // Same as 1803 for a clean granulation at previous happiness 100 or more.
        bIsVaildQuest = IsVaildQuest(3201);
        if (true == bIsVaildQuest)
        {
            if (define.eNeed.CLEAN == p.m_eNeed && 100 <= pBaby.m_iPrevHappy)
            {
                SendFinish(3201);
                m_pFW.GetDelaySequence().Add(5, 10.0f, null, null, delegate () {
                    PlayQuestEffectSound(3201);
                });
            }
        }

        // Adds this granulation's reward coins to the daily count that Update checks against the
        // 24-hour window.
        bIsVaildQuest = IsVaildQuest(3202);
        if (true == bIsVaildQuest)
        {
            QuestPreference.AddCount(3202, p.m_iRewardCoin);
        }

        // Sleep granulation with slot 0 holding a code from 10010 to 10014.
        bIsVaildQuest = IsVaildQuest(3402);
        if (true == bIsVaildQuest && p.m_eNeed == define.eNeed.SLEEP)
        {
            switch (p.m_iCode[0])
            {
                case 10010:
                case 10011:
                case 10012:
                case 10013:
                case 10014:
                    SendFinish(3402);
                    break;
            }
        }

        // Meal with any item of grade exactly DIA completes.
        bIsVaildQuest = IsVaildQuest(3503);
        if (true == bIsVaildQuest && p.m_eNeed == define.eNeed.MEAL)
        {
            for (int i = 0; i < p.m_iCode.Length; ++i)
            {
                ItemTable.Profile pProfile = pItemTable.GetProfile(p.m_iCode[i]);
                if (null == pProfile)
                {
                    continue;
                }
                if (pProfile.grade == define.eItemGrade.DIA)
                {
                    SendFinish(3503);
                    break;
                }
            }
        }

        // Clean with codes 42040 to 42044 in any slot.
        bIsVaildQuest = IsVaildQuest(3701);
        if (true == bIsVaildQuest && p.m_eNeed == define.eNeed.CLEAN)
        {
            bool bSuccess = false;
            for (int i = 0; i < p.m_iCode.Length; ++i)
            {
                switch (p.m_iCode[i])
                {
                    case 42040:
                    case 42041:
                    case 42042:
                    case 42043:
                    case 42044:
                        bSuccess = true;
                        break;
                }
            }
            if (true == bSuccess)
            {
                SendFinish(3701);
            }
        }

        // Within 600 seconds of heart time, each need sets its own flag to 1. Completion needs
        // flags for at least two different needs, so two quick meals still count once; a quick
        // meal and a quick sleep complete.
        bIsVaildQuest = IsVaildQuest(3803);
        if (true == bIsVaildQuest)
        {
            if (p.m_iFlowSecAtHeartTime <= 10*60)
            {
                switch (p.m_eNeed)
                {
                    case define.eNeed.MEAL  :   QuestPreference.SetCount(103803, 1);
                        break;
                    case define.eNeed.SLEEP :   QuestPreference.SetCount(203803, 1);
                        break;
                    case define.eNeed.CLEAN :   QuestPreference.SetCount(303803, 1);
                        break;
                    case define.eNeed.TOILET:   QuestPreference.SetCount(403803, 1);
                        break;
                }
            }

            int iCount = QuestPreference.GetCount(103803, 0);
            iCount += QuestPreference.GetCount(203803, 0);
            iCount += QuestPreference.GetCount(303803, 0);
            iCount += QuestPreference.GetCount(403803, 0);
            if (2 <= iCount)
            {
                SendFinish(3803);
            }
        }

        // Meal at previous happiness 100 whose slot-0 item is graded BRONZE by the cook-item table
        // completes, and the effect sound is scheduled 10 seconds later.
        bIsVaildQuest = IsVaildQuest(3901);
        if (true == bIsVaildQuest && define.eNeed.MEAL == p.m_eNeed && 100 <= pBaby.m_iPrevHappy)
        {
            ItemTable.Profile pItemProfile = pItemTable.GetProfile(p.m_iCode[0]);
            CookItemTable pCookTable = m_pFW.GetSave(define.eSave.COOK_ITEM) as CookItemTable;
            if (pCookTable.GetItemGradeFromItemCode(pItemProfile.code) == define.eItemGrade.BRONZE)
            {
                SendFinish(3901);
                m_pFW.GetDelaySequence().Add(5, 10.0f, null, null, delegate () {
                    PlayQuestEffectSound(3901);
                });
            }
        }

        // Meal with slot 0 holding a code from 20491 to 20494.
        bIsVaildQuest = IsVaildQuest(3903);
        if (true == bIsVaildQuest && p.m_eNeed == define.eNeed.MEAL)
        {
            switch ( p.m_iCode[0])
            {
                case 20491:
                case 20492:
                case 20493:
                case 20494:
                    SendFinish(3903);
                    break;
            }
        }

        // Counts quick sleep and quick clean granulations (600 seconds or less) separately; two of
        // each complete, so sleep, clean, sleep, clean completes on the second clean.
        bIsVaildQuest = IsVaildQuest(4001);
        if (true == bIsVaildQuest)
        {
            if (p.m_iFlowSecAtHeartTime <= 600)
            {
                switch (p.m_eNeed)
                {
                    case define.eNeed.SLEEP: QuestPreference.AddCount(4001, 1);
                        break;                    
                    case define.eNeed.CLEAN: QuestPreference.AddCount(104001, 1);
                        break;                    
                }
            }

            int iSleepCount = QuestPreference.GetCount(4001, 0);
            int iCleanCount = QuestPreference.GetCount(104001, 0);
            if (2 <= iSleepCount && 2 <= iCleanCount)
            { 
                SendFinish(4001);                
            }
        }

        // Meal with slot 0 holding a code from 20331 to 20334.
        bIsVaildQuest = IsVaildQuest(4002);
        if (true == bIsVaildQuest && p.m_eNeed == define.eNeed.MEAL)
        {
            switch (p.m_iCode[0])
            {
                case 20331:
                case 20332:
                case 20333:
                case 20334:
                    SendFinish(4002);
                    break;
            }
        }

        // Reward coins feed the 4102 daily count.
        bIsVaildQuest = IsVaildQuest(4102);
        if (true == bIsVaildQuest)
        {
            QuestPreference.AddCount(4102, p.m_iRewardCoin);
        }

        // Meal at previous happiness 90 or more with a truncated previous nutrition percent of 90
        // or more completes, and the sound is scheduled 10 seconds later.
        bIsVaildQuest = IsVaildQuest(4103);
        if (true == bIsVaildQuest && define.eNeed.MEAL == p.m_eNeed && 90 <= pBaby.m_iPrevHappy)
        {
            float fNutri = pBaby.m_fPrevNutriPercent;
            if (90 <= (int)fNutri)
            {
                SendFinish(4103);
                m_pFW.GetDelaySequence().Add(5, 10.0f, null, null, delegate () {
                    PlayQuestEffectSound(4103);
                });
            }
        }

        // Clean with any item of grade SILVER or above completes.
        bIsVaildQuest = IsVaildQuest(4302);
        if (true == bIsVaildQuest && p.m_eNeed == define.eNeed.CLEAN)
        {
            for (int i = 0; i < p.m_iCode.Length; ++i)
            {
                ItemTable.Profile pProfile = pItemTable.GetProfile(p.m_iCode[i]);
                if (null == pProfile)
                {
                    continue;
                }
                if (pProfile.grade >= define.eItemGrade.SILVER)
                {
                    SendFinish(4302);
                    break;
                }
            }
        }

        // Clean with any item of grade DIA or above completes.
        bIsVaildQuest = IsVaildQuest(4303);
        if (true == bIsVaildQuest && p.m_eNeed == define.eNeed.CLEAN)
        {
            for (int i = 0; i < p.m_iCode.Length; ++i)
            {
                ItemTable.Profile pProfile = pItemTable.GetProfile(p.m_iCode[i]);
                if (null == pProfile)
                {
                    continue;
                }
                if (pProfile.grade >= define.eItemGrade.DIA)
                {
                    SendFinish(4303);
                    break;
                }
            }
        }

        // Reward coins feed the 4402 daily count.
        bIsVaildQuest = IsVaildQuest(4402);
        if (true == bIsVaildQuest)
        {
            QuestPreference.AddCount(4402, p.m_iRewardCoin);
        }

        // Same gate as 4103, plus at least one SILVER-or-better item; the sound is scheduled 10
        // seconds after the first qualifying item is found.
        bIsVaildQuest = IsVaildQuest(4602);
        if (true == bIsVaildQuest && define.eNeed.MEAL == p.m_eNeed && 90 <= pBaby.m_iPrevHappy)
        {
            float fNutri = pBaby.m_fPrevNutriPercent;
            if (90 <= (int)fNutri)
            {
                for (int i = 0; i < p.m_iCode.Length; ++i)
                {
                    ItemTable.Profile pProfile = pItemTable.GetProfile(p.m_iCode[i]);
                    if (null == pProfile)
                    {
                        continue;
                    }
                    if (pProfile.grade >= define.eItemGrade.SILVER)
                    {
                        SendFinish(4602);
                        m_pFW.GetDelaySequence().Add(5, 10.0f, null, null, delegate () {
                            PlayQuestEffectSound(4602);
                        });
                        break;
                    }
                }                
            }
        }

        // Clean with any SILVER-or-better item completes.
        bIsVaildQuest = IsVaildQuest(4701);
        if (true == bIsVaildQuest && p.m_eNeed == define.eNeed.CLEAN)
        {
            for (int i = 0; i < p.m_iCode.Length; ++i)
            {
                ItemTable.Profile pProfile = pItemTable.GetProfile(p.m_iCode[i]);
                if (null == pProfile)
                {
                    continue;
                }
                if (pProfile.grade >= define.eItemGrade.SILVER)
                {
                    SendFinish(4701);
                    break;
                }
            }
        }

        // First step of a two-step chain. A meal with a SILVER-or-better item sets 4702 to 1, and
        // any other need resets it to 0. CheckStart(res_prop_process_s_u) completes the quest when
        // the next prop process is a sink or dishwasher while the value is 1, and other prop
        // processes and school-member granulations reset it.
        bIsVaildQuest = IsVaildQuest(4702);
        if (true == bIsVaildQuest)
        {
            if (define.eNeed.MEAL == p.m_eNeed)
            {
                for (int i = 0; i < p.m_iCode.Length; ++i)
                {
                    ItemTable.Profile pProfile = pItemTable.GetProfile(p.m_iCode[i]);
                    if (null == pProfile)
                    {
                        continue;
                    }
                    if (pProfile.grade >= define.eItemGrade.SILVER)
                    {
                        QuestPreference.SetCount(4702, 1);
                        break;
                    }
                }
            }
            else
            {
                QuestPreference.SetCount(4702, 0);
            }
        }

        // Toilet with any SILVER-or-better item completes.
        bIsVaildQuest = IsVaildQuest(4801);
        if (true == bIsVaildQuest && p.m_eNeed == define.eNeed.TOILET)
        {
            for (int i = 0; i < p.m_iCode.Length; ++i)
            {
                ItemTable.Profile pProfile = pItemTable.GetProfile(p.m_iCode[i]);
                if (null == pProfile)
                {
                    continue;
                }
                if (pProfile.grade >= define.eItemGrade.SILVER)
                {
                    SendFinish(4801);
                    break;
                }
            }
        }

        // Reward coins feed the 4901 daily count.
        bIsVaildQuest = IsVaildQuest(4901);
        if (true == bIsVaildQuest)
        {
            QuestPreference.AddCount(4901, p.m_iRewardCoin);
        }

        // Meal with slot 0 holding 20453 or 20454.
        bIsVaildQuest = IsVaildQuest(5202);
        if (true == bIsVaildQuest && p.m_eNeed == define.eNeed.MEAL)
        {
            switch (p.m_iCode[0])
            {
                case 20453:
                case 20454:
                    SendFinish(5202);
                    break;
            }
        }

        // Order-sensitive chain under 5301. A meal resets it to 0, and then toilet, clean and
        // sleep must follow in that order, stepping it through 1, 2 and 3; the sleep at step 3
        // completes. Any step out of order sets -1, and only a meal restarts the chain. Meal,
        // toilet, toilet gives 0, 1, -1.
        bIsVaildQuest = IsVaildQuest(5301);
        if (true == bIsVaildQuest)
        {
            int iSuccessTail = QuestPreference.GetCount(5301, 0);
            if (define.eNeed.MEAL == p.m_eNeed)
            {
                QuestPreference.SetCount(5301, 0);
            }
            else if (define.eNeed.TOILET == p.m_eNeed)
            {
                if (0 == iSuccessTail)
                {
                    QuestPreference.SetCount(5301, 1);
                }
                else
                {
                    QuestPreference.SetCount(5301, -1);
                }
            }
            else if (define.eNeed.CLEAN == p.m_eNeed)
            {
                if (1 == iSuccessTail)
                {
                    QuestPreference.SetCount(5301, 2);
                }
                else
                {
                    QuestPreference.SetCount(5301, -1);
                }
            }
            else if (define.eNeed.SLEEP == p.m_eNeed)
            {
                if (2 == iSuccessTail)
                {
                    QuestPreference.SetCount(5301, 3);
                    SendFinish(5301);
                }
                else
                {
                    QuestPreference.SetCount(5301, -1);
                }
            }            
        }

        // Reward coins feed the 5502 daily count.
        bIsVaildQuest = IsVaildQuest(5502);
        if (true == bIsVaildQuest)
        {
            QuestPreference.AddCount(5502, p.m_iRewardCoin);
        }

        // A GOLD item in any slot sets the flag for the need served; the toy flag is set in
        // CheckFinish(res_toy_play_s_u), and Update sums all five.
        bIsVaildQuest = IsVaildQuest(5503);
        if (true == bIsVaildQuest)
        {
            bool bExistGold = false;
            for(int i = 0; i < p.m_iCode.Length; ++i)
            {
                ItemTable.Profile pProfile = pItemTable.GetProfile(p.m_iCode[i]);
                if (null == pProfile)
                {
                    continue;
                }
                if (pProfile.grade == define.eItemGrade.GOLD)
                {
                    bExistGold = true;
                    break;
                }                
            }
            if (true == bExistGold)
            {
                switch (p.m_eNeed)
                {
                    case define.eNeed.MEAL  :   QuestPreference.SetCount(5503, 1);   break;
                    case define.eNeed.TOILET:   QuestPreference.SetCount(105503, 1);   break;
                    case define.eNeed.CLEAN:    QuestPreference.SetCount(205503, 1);   break;
                    case define.eNeed.SLEEP:    QuestPreference.SetCount(305503, 1);   break;
                }
            }
        }

        // Clean with item 40034 in any slot completes.
        bIsVaildQuest = IsVaildQuest(5601);
        if (true == bIsVaildQuest && p.m_eNeed == define.eNeed.CLEAN)
        {
            for (int i = 0; i < p.m_iCode.Length; ++i)
            {
                if (40034 == p.m_iCode[i])
                {
					SendFinish(5601);
                    break;
                }
            }
        }

        // Counts granulations of any need done within 600 seconds of heart time; 10 complete.
        bIsVaildQuest = IsVaildQuest(5702);
        if (true == bIsVaildQuest)
        {
            if (p.m_iFlowSecAtHeartTime <= 10 * 60)
            {
                QuestPreference.AddCount(5702, 1);
            }

            int iGameCount = QuestPreference.GetCount(5702, 0);
            if (10 <= iGameCount)
            {
                SendFinish(5702);
            }
        }

        // Toilet at previous happiness and truncated nutrition percent of 90 or more, with a
        // GOLD-or-better item, completes and schedules the sound 10 seconds later.
        bIsVaildQuest = IsVaildQuest(5802);
        if (true == bIsVaildQuest && define.eNeed.TOILET == p.m_eNeed && 90 <= pBaby.m_iPrevHappy)
        {
            float fNutri = pBaby.m_fPrevNutriPercent;
            if (90 <= (int)fNutri)
            {
                bool bFind = false;
                for (int i = 0; i < p.m_iCode.Length; ++i)
                {
                    ItemTable.Profile pProfile = pItemTable.GetProfile(p.m_iCode[i]);
                    if (null == pProfile)
                    {
                        continue;
                    }
                    if (pProfile.grade >= define.eItemGrade.GOLD)
                    {
                        bFind = true; break;
                    }
                }
                if (true == bFind)
                {
                    SendFinish(5802);
                    m_pFW.GetDelaySequence().Add(5, 10.0f, null, null, delegate () {
                        PlayQuestEffectSound(5802);
                    });
                }
            }
        }

        // Counts clean granulations that use item 42043 within 600 seconds of heart time; the
        // total is checked on every clean granulation and 5 complete.
        bIsVaildQuest = IsVaildQuest(5902);
        if (true == bIsVaildQuest && define.eNeed.CLEAN == p.m_eNeed)
        {
            bool bFind = false;
            for (int i = 0; i < p.m_iCode.Length; ++i)
            {
                if (p.m_iCode[i] == 42043)
                {
                    bFind = true;
                    break;
                }
            }
            if (true == bFind)
            {
                if (p.m_iFlowSecAtHeartTime <= 600)
                {
                    QuestPreference.AddCount(5902, 1);
                }
            }

            int iGameCount = QuestPreference.GetCount(5902, 0);
            if (5 <= iGameCount)
            {
                SendFinish(5902);
            }
        }

        // Counts clean granulations with any of 42020 to 42024 in any slot, without a time limit;
        // 3 complete.
        bIsVaildQuest = IsVaildQuest(5903);
        if (true == bIsVaildQuest && define.eNeed.CLEAN == p.m_eNeed)
        {
            bool bFind = false;
            for (int i = 0; i < p.m_iCode.Length; ++i)
            {
                switch( p.m_iCode[i])
                {
                    case 42020:
                    case 42021:
                    case 42022:
                    case 42023:
                    case 42024:
                        bFind = true;
                        break;
                }
            }
            if (true == bFind)
            {
                QuestPreference.AddCount(5903, 1);
            }

            int iGameCount = QuestPreference.GetCount(5903, 0);
            if (3 <= iGameCount)
            {
                SendFinish(5903);
            }
        }

        // Counts toilet granulations within 600 seconds of heart time; 10 complete.
        bIsVaildQuest = IsVaildQuest(6001);
        if (true == bIsVaildQuest && define.eNeed.TOILET == p.m_eNeed)
        {
            if (p.m_iFlowSecAtHeartTime <= 10*60)
            {
                QuestPreference.AddCount(6001, 1);
            }

            int iGameCount = QuestPreference.GetCount(6001, 0);
            if (10 <= iGameCount)
            {
                SendFinish(6001);
            }
        }

        // Reward coins feed the 6103 daily count.
        bIsVaildQuest = IsVaildQuest(6103);
        if (true == bIsVaildQuest)
        {
            QuestPreference.AddCount(6103, p.m_iRewardCoin);
        }

        // Meal with 22083 or 22084 in slot 2 or 3 adds one; the total is only checked after such a
        // meal, and 3 complete.
        bIsVaildQuest = IsVaildQuest(6201);
        if (true == bIsVaildQuest && define.eNeed.MEAL == p.m_eNeed)
        {
            bool bFind = false;
            for (int i = 2; i < 4; ++i)
            {
                switch (p.m_iCode[i])
                {
                    case 22083:
                    case 22084:
                        bFind = true;
                        break;
                }
            }
            if (true == bFind)
            {
                QuestPreference.AddCount(6201, 1);

                int iSuccessTail = QuestPreference.GetCount(6201, 0);
                if(3 <= iSuccessTail)
                {
                    SendFinish(6201);
                }
            }
        }

        // Meal with item 20493 in any slot adds one; 3 complete.
        bIsVaildQuest = IsVaildQuest(6203);
        if (true == bIsVaildQuest && define.eNeed.MEAL == p.m_eNeed)
        {
            bool bFind = false;
            for(int i = 0; i < p.m_iCode.Length; ++i)
            {
                if(p.m_iCode[i] == 20493)
                {
                    bFind = true;
                    break;
                }                
            }
            if(true == bFind)
            {
                QuestPreference.AddCount(6203, 1);
            }
            int iSuccessTail = QuestPreference.GetCount(6203, 0);
            if (3 <= iSuccessTail)
            {
                SendFinish(6203);
            }
        }

        // Collects five different GOLD-or-better meal item codes from slot 0. The counter under
        // 6402 tracks how many distinct codes have been seen, and 106402 to 506402 keep the codes
        // themselves. A code already stored is ignored, so eating the same meal again does not
        // advance; five different codes complete.
        bIsVaildQuest = IsVaildQuest(6402);
        if (true == bIsVaildQuest && define.eNeed.MEAL == p.m_eNeed)
        {
            ItemTable.Profile pItemProfile = pItemTable.GetProfile(p.m_iCode[0]);
            if (pItemProfile.grade >= define.eItemGrade.GOLD)
            {
                int iCount = QuestPreference.GetCount(6402, -1);
                if(-1 == iCount)
                {
                    QuestPreference.AddCount(6402, 1);
                    QuestPreference.SetCount(106402, pItemProfile.code);
                }
                else if (1 == iCount)
                {
                    if (pItemProfile.code != QuestPreference.GetCount(106402, 0))
                    {
                        QuestPreference.AddCount(6402, 1);
                        QuestPreference.SetCount(206402, pItemProfile.code);
                    }
                }
                else if (2 == iCount)
                {
                    if (pItemProfile.code != QuestPreference.GetCount(106402, 0) && pItemProfile.code != QuestPreference.GetCount(206402, 0))
                    {
                        QuestPreference.AddCount(6402, 1);
                        QuestPreference.SetCount(306402, pItemProfile.code);
                    }
                }
                else if (3 == iCount)
                {
                    if (pItemProfile.code != QuestPreference.GetCount(106402, 0) && pItemProfile.code != QuestPreference.GetCount(206402, 0) && pItemProfile.code != QuestPreference.GetCount(306402, 0))
                    {
                        QuestPreference.AddCount(6402, 1);
                        QuestPreference.SetCount(406402, pItemProfile.code);
                    }
                }
                else if (4 == iCount)
                {
                    if (pItemProfile.code != QuestPreference.GetCount(106402, 0) && pItemProfile.code != QuestPreference.GetCount(206402, 0) && pItemProfile.code != QuestPreference.GetCount(306402, 0) && pItemProfile.code != QuestPreference.GetCount(406402, 0))
                    {
                        QuestPreference.AddCount(6402, 1);
                        QuestPreference.SetCount(506402, pItemProfile.code);
                    }
                }

                int iAgainCount = QuestPreference.GetCount(6402, 0);
                if (5 <= iAgainCount)
                {
                    SendFinish(6402);
                }
            }
        }

        // Counts granulations that paid any reward coin; 30 complete.
        bIsVaildQuest = IsVaildQuest(6501);
        if (true == bIsVaildQuest)
        {
            if (0 < p.m_iRewardCoin)
            {
                QuestPreference.AddCount(6501, 1);
            }
            int iCount = QuestPreference.GetCount(6501, 0);
            if(30 <= iCount)
            {
                SendFinish(6501);
            }
        }

        // Reward coins feed the 6503 daily count.
        bIsVaildQuest = IsVaildQuest(6503);
        if (true == bIsVaildQuest)
        {
            QuestPreference.AddCount(6503, p.m_iRewardCoin);
        }

        // Counts granulations of any need with a DIA item in any slot; 5 complete.
        bIsVaildQuest = IsVaildQuest(6602);
        if (true == bIsVaildQuest)
        {
            bool bSuccess = false;
            for (int i = 0; i < p.m_iCode.Length; ++i)
            {
                ItemTable.Profile pProfile = pItemTable.GetProfile(p.m_iCode[i]);
                if (null == pProfile)
                {
                    continue;
                }
                if (pProfile.grade == define.eItemGrade.DIA)
                {
                    bSuccess = true;
                    break;
                }
            }
            if (true == bSuccess)
            {
                QuestPreference.AddCount(6602, 1);
            }
            int iResultCount = QuestPreference.GetCount(6602, 0);
            if(5 <= iResultCount)
            {
                SendFinish(6602);
            }
        }

        // Per-need streaks of quick granulations (600 seconds or less) under 106702, 206702,
        // 306702 and 406702. A slow granulation resets that need's streak to 0, and a streak that
        // has reached 5 stays there. Completion needs all four streaks at 5, and goes through
        // ForceFinish followed by return.
        bIsVaildQuest = IsVaildQuest(6702);
        if (true == bIsVaildQuest)
        {
            switch (p.m_eNeed)
            {
                case define.eNeed.MEAL  :   {
                                                int iCount = QuestPreference.GetCount(106702, 0);
                                                // Once a need reaches 5, further granulations of it,
                                                // quick or slow, leave it at 5, so one slow meal
                                                // after five quick ones does not undo progress.
                                                if (iCount < 5)
                                                {
                                                    if (p.m_iFlowSecAtHeartTime <= 10 * 60)
                                                    {
                                                        QuestPreference.AddCount(106702, 1);
                                                    }
                                                    else
                                                    {
                                                        QuestPreference.SetCount(106702, 0);
                                                    }
                                                }
                                            }
                                            break;
                case define.eNeed.SLEEP :   {
                                                int iCount = QuestPreference.GetCount(206702, 0);
                                                if (iCount < 5)
                                                {
                                                    if (p.m_iFlowSecAtHeartTime <= 10 * 60)
                                                    {
                                                        QuestPreference.AddCount(206702, 1);
                                                    }
                                                    else
                                                    {
                                                        QuestPreference.SetCount(206702, 0);
                                                    }
                                                }
                                            } 
                                            break;
                case define.eNeed.CLEAN :   {
                                                int iCount = QuestPreference.GetCount(306702, 0);
                                                if (iCount < 5)
                                                {
                                                    if (p.m_iFlowSecAtHeartTime <= 10 * 60)
                                                    {
                                                        QuestPreference.AddCount(306702, 1);
                                                    }
                                                    else
                                                    {
                                                        QuestPreference.SetCount(306702, 0);
                                                    }
                                                }
                                            } 
                                            break;
                case define.eNeed.TOILET:   {
                                                int iCount = QuestPreference.GetCount(406702, 0);
                                                if (iCount < 5)
                                                {
                                                    if (p.m_iFlowSecAtHeartTime <= 10 * 60)
                                                    {
                                                        QuestPreference.AddCount(406702, 1);
                                                    }
                                                    else
                                                    {
                                                        QuestPreference.SetCount(406702, 0);
                                                    }
                                                }
                                            }  
                                            break;
            }
            
            int iCount1 = QuestPreference.GetCount(106702, 0);
            int iCount2 = QuestPreference.GetCount(206702, 0);
            int iCount3 = QuestPreference.GetCount(306702, 0);
            int iCount4 = QuestPreference.GetCount(406702, 0);
            if (5 <= iCount1 && 5 <= iCount2 && 5 <= iCount3 && 5 <= iCount4)
            {
                ForceFinish(6702);
                return;
            }
        }

        // Meal at previous happiness and truncated nutrition percent of 90 or more, with a DIA
        // item in any slot, completes and schedules the sound 10 seconds later.
        bIsVaildQuest = IsVaildQuest(6802);
        if (true == bIsVaildQuest)
        {
            if (define.eNeed.MEAL == p.m_eNeed && 90 <= pBaby.m_iPrevHappy)
            {
                float fNutri = pBaby.m_fPrevNutriPercent;
                if (90 <= (int)fNutri)
                {
                    bool bFind = false;
                    for (int i = 0; i < p.m_iCode.Length; ++i)
                    {
                        ItemTable.Profile pProfile = pItemTable.GetProfile(p.m_iCode[i]);
                        if (null == pProfile)
                        {
                            continue;
                        }
                        if (pProfile.grade == define.eItemGrade.DIA)
                        {
                            bFind = true; break;
                        }
                    }
                    if (true == bFind)
                    {
                        SendFinish(6802);
                        m_pFW.GetDelaySequence().Add(5, 10.0f, null, null, delegate () {
                            PlayQuestEffectSound(6802);
                        });
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles a granulation done for a friend. The reply supplies the need, the item codes and
    /// p.m_iAddCoin; coin-total quests accumulate the coins, and the rest complete on need, item
    /// grade or item code. Several quests can complete on one reply.
    /// </summary>
    void CheckFinish(res_friend_granulation_s_u p)
    {
        ItemTable pItemTable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;

        // Any meal done for a friend completes.
        bool bIsVaildQuest = IsVaildQuest(1201);
        if (true == bIsVaildQuest && p.m_eNeed == define.eNeed.MEAL)
        {
            SendFinish(1201);
        }

        // Coins added by friend and school-member granulations are summed under 1502, and 1000 or
        // more completes.
        bIsVaildQuest = IsVaildQuest(1502);
        if (true == bIsVaildQuest)
        {
            QuestPreference.AddCount(1502, p.m_iAddCoin);
            int iCoinCount = QuestPreference.GetCount(1502, 0);
            if (1000 <= iCoinCount)
            {
                SendFinish(1502);
            }
        }

        // Any item of grade exactly BRONZE, for any need, completes; 2601 below uses the same
        // test.
        bIsVaildQuest = IsVaildQuest(2401);
        if (true == bIsVaildQuest)
        {
            for (int i = 0; i < p.m_iCode.Length; ++i)
            {
                ItemTable.Profile pProfile = pItemTable.GetProfile(p.m_iCode[i]);
                if (null == pProfile)
                {
                    continue;
                }
                if (pProfile.grade == define.eItemGrade.BRONZE)
                {
                    SendFinish(2401);
                    break;
                }
            }
        }

        bIsVaildQuest = IsVaildQuest(2601);
        if (true == bIsVaildQuest)
        {
            for (int i = 0; i < p.m_iCode.Length; ++i)
            {
                ItemTable.Profile pProfile = pItemTable.GetProfile(p.m_iCode[i]);
                if (null == pProfile)
                {
                    continue;
                }
                if (pProfile.grade == define.eItemGrade.BRONZE)
                {
                    SendFinish(2601);
                    break;
                }
            }
        }

        // Meal with codes 20240 to 20244 in any slot.
        bIsVaildQuest = IsVaildQuest(3101);
        if (true == bIsVaildQuest && p.m_eNeed == define.eNeed.MEAL)
        {
            bool bSuccess = false;
            for (int i = 0; i < p.m_iCode.Length; ++i)
            {
                switch (p.m_iCode[i])
                {
                    case 20240:
                    case 20241:
                    case 20242:
                    case 20243:
                    case 20244:
                        bSuccess = true;
                        break;
                }
            }
            if (true == bSuccess)
            {
                SendFinish(3101);
            }
        }

        // Added coins from friend granulations feed the same 3202, 4102, 4402, 4901, 5502 and 6103
        // daily counts that Update checks.
        bIsVaildQuest = IsVaildQuest(3202);
        if (true == bIsVaildQuest)
        {
            QuestPreference.AddCount(3202, p.m_iAddCoin);
        }

        bIsVaildQuest = IsVaildQuest(4102);
        if (true == bIsVaildQuest)
        {
            QuestPreference.AddCount(4102, p.m_iAddCoin);
        }

        // Clean with any BRONZE item completes.
        bIsVaildQuest = IsVaildQuest(4201);
        if (true == bIsVaildQuest && p.m_eNeed == define.eNeed.CLEAN)
        {
            for (int i = 0; i < p.m_iCode.Length; ++i)
            {
                ItemTable.Profile pProfile = pItemTable.GetProfile(p.m_iCode[i]);
                if (null == pProfile)
                {
                    continue;
                }
                if (pProfile.grade == define.eItemGrade.BRONZE)
                {
                    SendFinish(4201);
                    break;
                }
            }
        }

        // Meal whose slot-0 item is SILVER or above completes; a code without a profile is
        // skipped.
        bIsVaildQuest = IsVaildQuest(4301);
        if (true == bIsVaildQuest && p.m_eNeed == define.eNeed.MEAL)
        {
            ItemTable.Profile pProfile = pItemTable.GetProfile(p.m_iCode[0]);
            if (null != pProfile && pProfile.grade >= define.eItemGrade.SILVER)
            {
                SendFinish(4301);
            }
        }

        bIsVaildQuest = IsVaildQuest(4402);
        if (true == bIsVaildQuest)
        {
            QuestPreference.AddCount(4402, p.m_iAddCoin);
        }

        // A tenth of the added coins, truncated to int, feeds the second 4703 condition; 255 coins
        // add 25.
        bIsVaildQuest = IsVaildQuest(4703);
        if (true == bIsVaildQuest)
        {
            int iReward = (int)(p.m_iAddCoin * 0.1f);
            QuestPreference.AddCount(4703, iReward);
        }
        
        bIsVaildQuest = IsVaildQuest(4901);
        if (true == bIsVaildQuest)
        {
            QuestPreference.AddCount(4901, p.m_iAddCoin);
        }

        bIsVaildQuest = IsVaildQuest(5502);
        if (true == bIsVaildQuest)
        {
            QuestPreference.AddCount(5502, p.m_iAddCoin);
        }

        // Meal with any GOLD-or-better item completes.
        bIsVaildQuest = IsVaildQuest(6101);
        if (true == bIsVaildQuest && p.m_eNeed == define.eNeed.MEAL)
        {
            for (int i = 0; i < p.m_iCode.Length; ++i)
            {
                ItemTable.Profile pProfile = pItemTable.GetProfile(p.m_iCode[i]);
                if (null == pProfile)
                {
                    continue;
                }
                if (pProfile.grade >= define.eItemGrade.GOLD)
                {
                    SendFinish(6101);
                    break;
                }
            }
        }

        bIsVaildQuest = IsVaildQuest(6103);
        if (true == bIsVaildQuest)
        {
            QuestPreference.AddCount(6103, p.m_iAddCoin);
        }

        // Any item of grade exactly DIA, for any need, completes.
        bIsVaildQuest = IsVaildQuest(6401);
        if (true == bIsVaildQuest)
        {
            for (int i = 0; i < p.m_iCode.Length; ++i)
            {
                ItemTable.Profile pProfile = pItemTable.GetProfile(p.m_iCode[i]);
                if (null == pProfile)
                {
                    continue;
                }
                if (pProfile.grade == define.eItemGrade.DIA)
                {
                    SendFinish(6401);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Handles a granulation done for a school member. Like the friend handler it feeds the coin
    /// totals; it also counts these granulations for 2301 and breaks the 4702 chain.
    /// </summary>
    void CheckFinish(res_school_member_granulation_s_u p)
    {
        bool bIsVaildQuest = IsVaildQuest(1502);
        if (true == bIsVaildQuest)
        {
            QuestPreference.AddCount(1502, p.m_iAddCoin);
            int iCoinCount = QuestPreference.GetCount(1502, 0);
            if (1000 <= iCoinCount)
            {
                SendFinish(1502);
            }
        }

        // Each school-member granulation adds one; 3 complete.
        bIsVaildQuest = IsVaildQuest(2301);
        if (true == bIsVaildQuest)
        {
            QuestPreference.AddCount(2301, 1);
            int iCount = QuestPreference.GetCount(2301, 0);
            if (3 <= iCount)
            {
                SendFinish(2301);
            }
        }

        // A tenth of the added coins, truncated, is summed; 5000 complete, which takes 50000 added
        // coins.
        bIsVaildQuest = IsVaildQuest(3703);
        if (true == bIsVaildQuest)
        {
            int iReward = (int)(p.m_iAddCoin * 0.1f);
            QuestPreference.AddCount(3703, iReward);
            int iCount = QuestPreference.GetCount(3703, 0);
            if (5000 <= iCount)
            {
                SendFinish(3703);
            }
        }

        bIsVaildQuest = IsVaildQuest(3202);
        if (true == bIsVaildQuest)
        {
            QuestPreference.AddCount(3202, p.m_iAddCoin);
        }

        bIsVaildQuest = IsVaildQuest(4102);
        if (true == bIsVaildQuest)
        {
            QuestPreference.AddCount(4102, p.m_iAddCoin);
        }

        // Same tenth-of-coins sum; 10000 complete.
        bIsVaildQuest = IsVaildQuest(4203);
        if (true == bIsVaildQuest)
        {
            int iReward = (int)(p.m_iAddCoin * 0.1f);
            QuestPreference.AddCount(4203, iReward);
            int iCount = QuestPreference.GetCount(4203, 0);
            if (10000 <= iCount)
            {
                SendFinish(4203);
            }
        }        
        
        bIsVaildQuest = IsVaildQuest(4402);
        if (true == bIsVaildQuest)
        {
            QuestPreference.AddCount(4402, p.m_iAddCoin);
        }

        // A school-member granulation resets the 4702 chain back to 0.
        bIsVaildQuest = IsVaildQuest(4702);
        if (true == bIsVaildQuest)
        {
            QuestPreference.SetCount(4702, 0);
        }
        
        bIsVaildQuest = IsVaildQuest(4702);
        if (true == bIsVaildQuest)
        {
            QuestPreference.SetCount(4702, 0);
        }

        bIsVaildQuest = IsVaildQuest(4901);
        if (true == bIsVaildQuest)
        {
            QuestPreference.AddCount(4901, p.m_iAddCoin);
        }
        
        // Same tenth-of-coins sum; 20000 complete, so 200000 added coins in total.
        bIsVaildQuest = IsVaildQuest(5203);
        if (true == bIsVaildQuest)
        {
            int iReward = (int)(p.m_iAddCoin * 0.1f);
            QuestPreference.AddCount(5203, iReward);
            int iCount = QuestPreference.GetCount(5203, 0);
            if (20000 <= iCount)
            {
                SendFinish(5203);
            }
        }
        
        bIsVaildQuest = IsVaildQuest(5502);
        if (true == bIsVaildQuest)
        {
            QuestPreference.AddCount(5502, p.m_iAddCoin);
        }
        
        bIsVaildQuest = IsVaildQuest(6103);
        if (true == bIsVaildQuest)
        {
            QuestPreference.AddCount(6103, p.m_iAddCoin);
        }
    }

    /// <summary>
    /// Marks that a school chat was sent while 6701 is open; Update needs this flag together with
    /// 10 distinct friend chats.
    /// </summary>
    void CheckFinish(res_send_school_chat_s_u p)
    {
        bool bIsVaildQuest = IsVaildQuest(6701);
        if (true == bIsVaildQuest)
        {
            QuestPreference.SetCount(2106701, 1);
        }
    }

    /// <summary>
    /// A win is a strictly higher score than the opponent's, so a tie counts as a loss for the
    /// streak quests below.
    /// </summary>
    void CheckFinish(res_showoff_result_set_s_u p) // 놀이방 쇼오프 결과
    {
        // Any showoff result completes, whatever the score.
        bool bIsVaildQuest = IsVaildQuest(1202);
        if (true == bIsVaildQuest)
        {
            SendFinish(1202);
        }

        // A single win completes.
        bIsVaildQuest = IsVaildQuest(1601);
        if (true == bIsVaildQuest && p.m_iMyScore > p.m_iOtherScore)
        {
            SendFinish(1601);
        }

        // Win streak of 3: each win adds one, and any other result resets to 0; win, win, tie, win
        // gives 1, 2, 0, 1.
        bIsVaildQuest = IsVaildQuest(2603);
        if (true == bIsVaildQuest )
        {
            if (p.m_iMyScore > p.m_iOtherScore)
            {
                QuestPreference.AddCount(2603, 1);
                int iCount = QuestPreference.GetCount(2603, 0);
                if (3 <= iCount)
                {
                    SendFinish(2603);
                }                
            }
            else
            {
                QuestPreference.SetCount(2603, 0);
            }
        }

        // Win streak of 5, with the same reset on a non-win.
        bIsVaildQuest = IsVaildQuest(3902);
        if (true == bIsVaildQuest)
        {
            if (p.m_iMyScore > p.m_iOtherScore)
            {
                QuestPreference.AddCount(3902, 1);
                int iCount = QuestPreference.GetCount(3902, 0);
                if (5 <= iCount)
                {
                    SendFinish(3902);
                }
            }
            else
            {
                QuestPreference.SetCount(3902, 0);
            }
        }

        // Counts wins without any reset; the fifth win in total completes.
        bIsVaildQuest = IsVaildQuest(5603);
        if (true == bIsVaildQuest && p.m_iMyScore > p.m_iOtherScore)
        {
            QuestPreference.AddCount(5603, 1);
            int iCount = QuestPreference.GetCount(5603, 0);
            if (5 <= iCount)
            {
                SendFinish(5603);
            }
        }
    }

    /// <summary>
    /// Handles the reply to a toy play. p.m_iToyItemCode holds the toys used; some quests test slot
    /// 0 alone, others slots 1 to 3 or every slot. It also completes the visibility-lock quests
    /// 4003 and 5002 and restores the normal Update delay for them.
    /// </summary>
    void CheckFinish(res_toy_play_s_u p)
    {
        ItemTable pItemTable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;

        User pUser = m_pFW.GetMy();        
        BabyProfile pBaby = pUser.GetBabyProfile();

        // Slot 0 holding a code from 50000 to 50004 or 50010 to 50014 completes.
        bool bIsVaildQuest = IsVaildQuest(1302);
        if (true == bIsVaildQuest)
        {
            switch (p.m_iToyItemCode[0])
            {
                case 50000:
                case 50001:
                case 50002:
                case 50003:
                case 50004:
                case 50010:
                case 50011:
                case 50012:
                case 50013:
                case 50014:
                    SendFinish(1302);
                    break;
            }
        }

        // Any of slots 1 to 3 holding a code from 50050 to 50054 completes.
        bIsVaildQuest = IsVaildQuest(1401);
        if (true == bIsVaildQuest)
        {
            bool bSuccess = false;
            for (int i = 1; i < 4; ++i)
            {
                switch (p.m_iToyItemCode[i])
                {
                    case 50050:
                    case 50051:
                    case 50052:
                    case 50053:
                    case 50054:
                        bSuccess = true;
                        break;
                }
            }
            if (true == bSuccess)
            {
                SendFinish(1401);
            }
        }

        // Any of slots 1 to 3 holding a code from 50060 to 50064 completes.
        bIsVaildQuest = IsVaildQuest(1701);
        if (true == bIsVaildQuest)
        {
            bool bSuccess = false;
            for (int i = 1; i < 4; ++i)
            {
                switch (p.m_iToyItemCode[i])
                {
                    case 50060:
                    case 50061:
                    case 50062:
                    case 50063:
                    case 50064:
                        bSuccess = true;
                        break;
                }
            }
            if (true == bSuccess)
            {
                SendFinish(1701);
            }
        }

        // Previous happiness of 100 or more and any toy of grade exactly BRONZE completes; the
        // sound is scheduled 13.5 seconds later.
        bIsVaildQuest = IsVaildQuest(2901);
        if (true == bIsVaildQuest && pBaby.m_iPrevHappy >= 100)
        {
            bool bSuccess = false;
            for (int i = 0; i < p.m_iToyItemCode.Length; ++i)
            {
                ItemTable.Profile pProfile = pItemTable.GetProfile(p.m_iToyItemCode[i]);
                if (null == pProfile)
                {
                    continue;
                }
                if (pProfile.grade == define.eItemGrade.BRONZE)
                {
                    bSuccess = true;
                    break;
                }                
            }
            if (true == bSuccess)
            {
                SendFinish(2901);
                m_pFW.GetDelaySequence().Add(5, 13.5f, null, null, delegate () {
                    PlayQuestEffectSound(2901);
                });
            }
        }

        // Looks up the slot-0 toy in ItemTable and matches its code against 50030 to 50034.
        bIsVaildQuest = IsVaildQuest(3102);
        if (true == bIsVaildQuest)
        {
            ItemTable.Profile pProfile = pItemTable.GetProfile(p.m_iToyItemCode[0]);
            switch (pProfile.code)
            {
                case 50030:
                case 50031:
                case 50032:
                case 50033:
                case 50034:
                    SendFinish(3102);
                    break;
            }
        }

        // Any of slots 1 to 3 holding a code from 50070 to 50074 completes.
        bIsVaildQuest = IsVaildQuest(3302);
        if (true == bIsVaildQuest)
        {
            bool bSuccess = false;
            for (int i = 1; i < 4; ++i)
            {
                switch (p.m_iToyItemCode[i])
                {
                    case 50070:
                    case 50071:
                    case 50072:
                    case 50073:
                    case 50074:
                        bSuccess = true;
                        break;
                }
            }
            if (true == bSuccess)
            {
                SendFinish(3302);
            }
        }

        // Any of the first four toys of grade BRONZE or better completes the visibility-lock
        // quest; the lock is then released and DELAY_SEC goes back to 1, so Update returns to one
        // pass per second.
        bIsVaildQuest = IsVaildQuest(4003);
        if (true == bIsVaildQuest)
        {
            for (int i = 0; i < 4; ++i)
            {
                ItemTable.Profile pProfile = pItemTable.GetProfile(p.m_iToyItemCode[i]);
                if (null == pProfile)
                {
                    continue;
                }
                if (pProfile.grade >= define.eItemGrade.BRONZE)
                {
                    ForceFinish(4003);
                    m_pFW.SetVisibleBabyLock(false);
                    DELAY_SEC = 1.0f;
                    break;
                }            
            }
        }

        // Slot-0 toy with code 50032, 50033 or 50034 completes.
        bIsVaildQuest = IsVaildQuest(4401);
        if (true == bIsVaildQuest)
        {
            ItemTable.Profile pProfile = pItemTable.GetProfile(p.m_iToyItemCode[0]);
            switch (pProfile.code)
            {
                case 50032:
                case 50033:
                case 50034:
                    SendFinish(4401);
                    break;
            }
        }

        // Needs slot 0 in the 50000 to 50004 or 50010 to 50014 set, and any later slot holding one
        // of 50040 to 50044.
        bIsVaildQuest = IsVaildQuest(4501);
        if (true == bIsVaildQuest)
        {
            bool bSuccess = false;
            switch (p.m_iToyItemCode[0])
            {
                case 50000:
                case 50001:
                case 50002:
                case 50003:
                case 50004:
                case 50010:
                case 50011:
                case 50012:
                case 50013:
                case 50014:
                    bSuccess = true;
                    break;
            }
            if (true == bSuccess)
            {
                bool bSuccess2 = false;
                for (int i = 1; i < p.m_iToyItemCode.Length; ++i)
                {
                    switch (p.m_iToyItemCode[i])
                    {
                        case 50040:
                        case 50041:
                        case 50042:
                        case 50043:
                        case 50044:
                            bSuccess2 = true;
                            break;
                    }
                }
                if (true == bSuccess2)
                {
                    SendFinish(4501);
                }
            }            
        }

        // Slot-0 toy with code 50022 completes.
        bIsVaildQuest = IsVaildQuest(4601);
        if (true == bIsVaildQuest)
        {
            ItemTable.Profile pProfile = pItemTable.GetProfile(p.m_iToyItemCode[0]);
            int iItemCode = pProfile.code;
            if (50022 == iItemCode)
            {
                SendFinish(4601);
            }
        }

        // Completes the 5002 lock quest only while its state is 0 and some toy is SILVER or
        // better, then restores the delay and releases the lock. It uses SendFinish, so the local
        // record is not marked and the quest stays open until the user's quest record reports it
        // finished.
        bIsVaildQuest = IsVaildQuest(5002);
        if (true == bIsVaildQuest)
        {
            if (m_pFW.IsFriendVisitMode() || m_pFW.IsSchoolMemberVisitMode())
            {
                m_pFW.SetVisibleBabyLock(false);
            }
            else
            {
                int iTest = QuestPreference.GetCount(5002, -1);
                if (0 == iTest)
                {
                    for (int i = 0; i < p.m_iToyItemCode.Length; ++i)
                    {
                        ItemTable.Profile pProfile = pItemTable.GetProfile(p.m_iToyItemCode[i]);
                        if (null == pProfile)
                        {
                            continue;
                        }
                        if (pProfile.grade >= define.eItemGrade.SILVER)
                        {
                            DELAY_SEC = 1.0f;
                            m_pFW.SetVisibleBabyLock(false);
                            SendFinish(5002);
                            break;
                        }
                    }
                }
            }
        }

        // Slot 0 holding 50002 to 50004 or 50012 to 50014 completes.
        bIsVaildQuest = IsVaildQuest(5101);
        if (true == bIsVaildQuest)
        {
            switch (p.m_iToyItemCode[0])
            {
                case 50002:
                case 50003:
                case 50004:
                case 50012:
                case 50013:
                case 50014:
                    SendFinish(5101);
                    break;
            }
        }

        // A GOLD toy in any slot sets the toy flag 405503 that Update sums with the four
        // granulation flags.
        bIsVaildQuest = IsVaildQuest(5503);
        if (true == bIsVaildQuest)
        {
            bool bExistGold = false;
            for (int i = 0; i < p.m_iToyItemCode.Length; ++i)
            {
                ItemTable.Profile pProfile = pItemTable.GetProfile(p.m_iToyItemCode[i]);
                if (null == pProfile)
                {
                    continue;
                }
                if (pProfile.grade == define.eItemGrade.GOLD)
                {
                    bExistGold = true;
                    break;
                }
            }
            if (true == bExistGold)
            {
                QuestPreference.SetCount(405503, 1);
            }
        }

        // Slot-0 toy with code 50023 or 50024 completes.
        bIsVaildQuest = IsVaildQuest(5701);
        if (true == bIsVaildQuest)
        {
            ItemTable.Profile pProfile = pItemTable.GetProfile(p.m_iToyItemCode[0]);
            switch (pProfile.code)
            {
                case 50023:
                case 50024:
                    SendFinish(5701);
                    break;
            }
        }

        // A GOLD-or-better toy in any slot adds one to 106202, the toy half of the 6202 condition.
        bIsVaildQuest = IsVaildQuest(6202);
        if (true == bIsVaildQuest)
        {
            bool bSuccess = false;
            for(int i = 0; i < p.m_iToyItemCode.Length; ++i)
            {
                ItemTable.Profile pProfile = pItemTable.GetProfile(p.m_iToyItemCode[i]);
                if (null == pProfile)
                {
                    continue;
                }
                if(pProfile.grade >= define.eItemGrade.GOLD)
                {
                    bSuccess = true;
                    break;
                }
            }
            if(true == bSuccess)
            {
                QuestPreference.AddCount(106202, 1);
            }
        }
    }

    /// <summary>
    /// Handles the start of a prop process and writes the start times and counters that Update
    /// reads to decide completion. Single-timer quests write their start time only while none
    /// exists, so the first matching process fixes the timer. Multi-run quests fill the first free
    /// timer key and stop once every key is taken.
    /// </summary>
    void CheckStart(res_prop_process_s_u p)
    {
        User pUser = m_pFW.GetMy();

        // Sink process with codes 21000 to 21004 starts the 1101 timer; 0 is passed as the second
        // SetStartTime argument.
        bool bIsVaildQuest = IsVaildQuest(1101);
        if (true == bIsVaildQuest && false == QuestPreference.IsExistTimeKey(1101) && define.eProp.SINK == p.m_eProp)
        {
            switch (p.m_iCode)
            {
                case 21000:
                case 21001:
                case 21002:
                case 21003:
                case 21004:
                    QuestPreference.SetStartTime(1101, 0);
                    break;
            }
        }
        
        // Washer process with codes 12060 to 12064 starts the 2302 timer.
        bIsVaildQuest = IsVaildQuest(2302);
        if (true == bIsVaildQuest && false == QuestPreference.IsExistTimeKey(2302) && define.eProp.WASHER == p.m_eProp)
        {
            switch (p.m_iCode)
            {
                case 12060:
                case 12061:
                case 12062:
                case 12063:
                case 12064:
                    QuestPreference.SetStartTime(2302, 0);
                    break;
            }
        }

        // Washer process with codes 12020 to 12024 starts the 2903 timer.
        bIsVaildQuest = IsVaildQuest(2903);
        if (true == bIsVaildQuest && define.eProp.WASHER == p.m_eProp && 
            false == QuestPreference.IsExistTimeKey(2903))
        {
            switch (p.m_iCode)
            {
                case 12020:
                case 12021:
                case 12022:
                case 12023:
                case 12024:
                    QuestPreference.SetStartTime(2903, 0);
                    break;
            }
        }

        // Dishwasher process with codes 21010 to 21014 fills the first of 103601, 203601 and
        // 303601 that has no start time, passing the seconds GetTotalLeftScheduleSec_ExceptTail
        // reports for the dishwasher. Once all three exist, further runs write nothing.
        bIsVaildQuest = IsVaildQuest(3601);
        if (true == bIsVaildQuest && define.eProp.DISHWASHER == p.m_eProp && 
            QuestPreference.GetCount(103601, 0) < 3)
        {
            int iTotalLeftSec = pUser.GetTotalLeftScheduleSec_ExceptTail(p.m_eProp);
            switch (p.m_iCode)
            {
                case 21010:
                case 21011:
                case 21012:
                case 21013:
                case 21014:
                    if (false == QuestPreference.IsExistTimeKey(103601))   QuestPreference.SetStartTime(103601, iTotalLeftSec);
                    else if (false == QuestPreference.IsExistTimeKey(203601))   QuestPreference.SetStartTime(203601, iTotalLeftSec);
                    else if (false == QuestPreference.IsExistTimeKey(303601))   QuestPreference.SetStartTime(303601, iTotalLeftSec);
                    break;
            }
        }
        
        // Sets the dishwasher flag; CheckStart(res_prop_process2_s_u) sets the INDUCTION flag
        // under 103401, and the quest completes once both are 1, whichever comes first.
        bIsVaildQuest = IsVaildQuest(3401);
        if (true == bIsVaildQuest)
        {
            switch (p.m_eProp)
            {
                case define.eProp.DISHWASHER:   QuestPreference.SetCount(3401, 1);
                    break;
            }
            
            int iCount = QuestPreference.GetCount(3401, 0);
            iCount += QuestPreference.GetCount(103401, 0);
            if (2 <= iCount)
            {
                SendFinish(3401);
            }
        }

        // Counts washer runs under 104403 and stops at 5; each run takes the first of the five
        // timer keys that is still free, with the remaining schedule seconds.
        bIsVaildQuest = IsVaildQuest(4403);
        if (true == bIsVaildQuest && define.eProp.WASHER == p.m_eProp && 
            QuestPreference.GetCount(104403, 0) < 5)
        {            
            int iTotalLeftSec = pUser.GetTotalLeftScheduleSec_ExceptTail(p.m_eProp);
            QuestPreference.AddCount(104403, 1);
            if (false == QuestPreference.IsExistTimeKey(104403))   QuestPreference.SetStartTime(104403, iTotalLeftSec);
            else if (false == QuestPreference.IsExistTimeKey(204403))   QuestPreference.SetStartTime(204403, iTotalLeftSec);
            else if (false == QuestPreference.IsExistTimeKey(304403))   QuestPreference.SetStartTime(304403, iTotalLeftSec);
            else if (false == QuestPreference.IsExistTimeKey(404403))   QuestPreference.SetStartTime(404403, iTotalLeftSec);
            else if (false == QuestPreference.IsExistTimeKey(504403))   QuestPreference.SetStartTime(504403, iTotalLeftSec);
        }

        // Second step of the chain: a sink or dishwasher process while the meal step left 1 sets 2
        // and completes, and any other prop process resets it to 0.
        bIsVaildQuest = IsVaildQuest(4702);
        if (true == bIsVaildQuest)
        {
            if (define.eProp.SINK == p.m_eProp || define.eProp.DISHWASHER == p.m_eProp)
            {
                int iCount = QuestPreference.GetCount(4702, 0);
                if (1 == iCount)
                {
                    QuestPreference.SetCount(4702, 2);
                    SendFinish(4702);
                }                
            }
            else
            {
                QuestPreference.SetCount(4702, 0);
            }
        }
    }

    /// <summary>
    /// Handles the second prop-process reply, which covers RANGE and INDUCTION among others, and
    /// starts the timers that Update compares with prop processing times. Most single-timer quests
    /// key on a family of process codes plus the prop type and pass the remaining schedule seconds
    /// reported by the user. A few also store the prop itself, so Update looks up the matching
    /// processing time.
    /// </summary>
    void CheckStart(res_prop_process2_s_u p)
    {
        User pUser = m_pFW.GetMy();

        // RANGE process with codes 20030 to 20034 starts the 1602 timer.
        bool bIsVaildQuest = IsVaildQuest(1602);
        if (true == bIsVaildQuest && false == QuestPreference.IsExistTimeKey(1602) && define.eProp.RANGE == p.m_eProp)
        {
            switch (p.m_iCode)
            {
                case 20030:
                case 20031:
                case 20032:
                case 20033:
                case 20034:
                    int iTotalLeftSec = pUser.GetTotalLeftScheduleSec_ExceptTail(p.m_eProp);
                    QuestPreference.SetStartTime(1602, iTotalLeftSec);
                    break;
            }
        }

        // RANGE process with codes 20080 to 20084 starts the 1903 timer.
        bIsVaildQuest = IsVaildQuest(1903);
        if (true == bIsVaildQuest && false == QuestPreference.IsExistTimeKey(1903) && define.eProp.RANGE == p.m_eProp)
        {
            switch (p.m_iCode)
            {
                case 20080:
                case 20081:
                case 20082:
                case 20083:
                case 20084:
                    int iTotalLeftSec = pUser.GetTotalLeftScheduleSec_ExceptTail(p.m_eProp);
                    QuestPreference.SetStartTime(1903, iTotalLeftSec);
                    break;
            }
        }

        // RANGE codes 20480 to 20484 start the 2103 timer.
        bIsVaildQuest = IsVaildQuest(2103);
        if (true == bIsVaildQuest && false == QuestPreference.IsExistTimeKey(2103) && define.eProp.RANGE == p.m_eProp)
        {
            switch (p.m_iCode)
            {
                case 20480:
                case 20481:
                case 20482:
                case 20483:
                case 20484:
                    int iTotalLeftSec = pUser.GetTotalLeftScheduleSec_ExceptTail(p.m_eProp);
                    QuestPreference.SetStartTime(2103, iTotalLeftSec);
                    break;
            }
        }

        // RANGE codes 20160 to 20164 start the 2303 timer.
        bIsVaildQuest = IsVaildQuest(2303);
        if (true == bIsVaildQuest && false == QuestPreference.IsExistTimeKey(2303) && define.eProp.RANGE == p.m_eProp)
        {
            switch (p.m_iCode)
            {
                case 20160:
                case 20161:
                case 20162:
                case 20163:
                case 20164:
                    int iTotalLeftSec = pUser.GetTotalLeftScheduleSec_ExceptTail(p.m_eProp);
                    QuestPreference.SetStartTime(2303, iTotalLeftSec);
                    break;
            }
        }

        // RANGE codes 20180 to 20184 start the 2502 timer.
        bIsVaildQuest = IsVaildQuest(2502);
        if (true == bIsVaildQuest && false == QuestPreference.IsExistTimeKey(2502) && define.eProp.RANGE == p.m_eProp)
        {
            switch (p.m_iCode)
            {
                case 20180:
                case 20181:
                case 20182:
                case 20183:
                case 20184:
                    int iTotalLeftSec = pUser.GetTotalLeftScheduleSec_ExceptTail(p.m_eProp);
                    QuestPreference.SetStartTime(2502, iTotalLeftSec);
                    break;
            }
        }

        // RANGE codes 20190 to 20194 start the 2602 timer.
        bIsVaildQuest = IsVaildQuest(2602);
        if (true == bIsVaildQuest && false == QuestPreference.IsExistTimeKey(2602) && define.eProp.RANGE == p.m_eProp)
        {
            switch (p.m_iCode)
            {
                case 20190:
                case 20191:
                case 20192:
                case 20193:
                case 20194:
                    int iTotalLeftSec = pUser.GetTotalLeftScheduleSec_ExceptTail(p.m_eProp);
                    QuestPreference.SetStartTime(2602, iTotalLeftSec);
                    break;
            }
        }

        // Only RANGE code 20221 starts the 2902 timer.
        bIsVaildQuest = IsVaildQuest(2902);
        if (true == bIsVaildQuest && define.eProp.RANGE == p.m_eProp &&
          false == QuestPreference.IsExistTimeKey(2902))
        {
            switch (p.m_iCode)
            {
                case 20221:
                    int iTotalLeftSec = pUser.GetTotalLeftScheduleSec_ExceptTail(p.m_eProp);
                    QuestPreference.SetStartTime(2902, iTotalLeftSec);
                    break;
            }
        }

        // INDUCTION sets the second 3401 flag; the dishwasher flag comes from
        // CheckStart(res_prop_process_s_u).
        bIsVaildQuest = IsVaildQuest(3401);
        if (true == bIsVaildQuest)
        {
            switch (p.m_eProp)
            {
                case define.eProp.INDUCTION: QuestPreference.SetCount(103401, 1);
                    break;
            }

            int iCount = QuestPreference.GetCount(3401, 0);
            iCount += QuestPreference.GetCount(103401, 0);
            if (2 <= iCount)
            {
                SendFinish(3401);
            }
        }

        // Process code 20271 on any prop starts the timer and records which prop it was, since the
        // processing time Update compares with depends on it.
        bIsVaildQuest = IsVaildQuest(3403);
        if (true == bIsVaildQuest && false == QuestPreference.IsExistTimeKey(3403))
        {
            switch (p.m_iCode)
            {
                case 20271:         
                    int iTotalLeftSec = pUser.GetTotalLeftScheduleSec_ExceptTail(p.m_eProp);
                    QuestPreference.SetStartTime(3403, iTotalLeftSec);
                    QuestPreference.SetCount(3403, (int)p.m_eProp);
                    break;
            }
        }

        // INDUCTION codes 20280 to 20284 start the 103501 timer and 20250 to 20254 start 2103501;
        // each timer is written once, and both are needed in Update.
        bIsVaildQuest = IsVaildQuest(3501);
        if (true == bIsVaildQuest && define.eProp.INDUCTION == p.m_eProp)
        {
            if (false == QuestPreference.IsExistTimeKey(103501))
            {
                switch (p.m_iCode)
                {
                    case 20280:
                    case 20281:
                    case 20282:
                    case 20283:
                    case 20284:
                        int iTotalLeftSec = pUser.GetTotalLeftScheduleSec_ExceptTail(p.m_eProp);
                        QuestPreference.SetStartTime(103501, iTotalLeftSec);
                        break;
                }
            }
            if (false == QuestPreference.IsExistTimeKey(2103501))
            {
                switch (p.m_iCode)
                {
                    case 20250:
                    case 20251:
                    case 20252:
                    case 20253:
                    case 20254:
                        int iTotalLeftSec = pUser.GetTotalLeftScheduleSec_ExceptTail(p.m_eProp);
                        QuestPreference.SetStartTime(2103501, iTotalLeftSec);
                        break;
                }
            }    
        }

        // INDUCTION codes 20482 to 20484 start the 4502 timer.
        bIsVaildQuest = IsVaildQuest(4502);
        if (true == bIsVaildQuest && false == QuestPreference.IsExistTimeKey(4502) && define.eProp.INDUCTION == p.m_eProp)
        {
            switch (p.m_iCode)
            {
                case 20482:
                case 20483:
                case 20484:
                    int iTotalLeftSec = pUser.GetTotalLeftScheduleSec_ExceptTail(p.m_eProp);
                    QuestPreference.SetStartTime(4502, iTotalLeftSec);
                    break;
            }
        }

        // INDUCTION or RANGE codes 20392 to 20394 start the timer and store the prop under 4603.
        bIsVaildQuest = IsVaildQuest(4603);
        if (true == bIsVaildQuest && false == QuestPreference.IsExistTimeKey(4603))
        {
            if (define.eProp.INDUCTION == p.m_eProp || define.eProp.RANGE == p.m_eProp)
            {
                switch (p.m_iCode)
                {
                    case 20392:
                    case 20393:
                    case 20394:
                        int iTotalLeftSec = pUser.GetTotalLeftScheduleSec_ExceptTail(p.m_eProp);
                        QuestPreference.SetStartTime(4603, iTotalLeftSec);
                        QuestPreference.SetCount(4603, (int)p.m_eProp);
                        break;
                }
            }
        }
        
        // Any second-type prop process resets the 4702 chain to 0.
        bIsVaildQuest = IsVaildQuest(4702);
        if (true == bIsVaildQuest)
        {
            QuestPreference.SetCount(4702, 0);
        }
        
        // Allows up to three runs in total across RANGE and INDUCTION, counted under 104802 and
        // 2104802; each run takes the first free timer key of its own group. RANGE runs pass the
        // remaining schedule seconds, while INDUCTION runs pass 0 as the second argument.
        bIsVaildQuest = IsVaildQuest(4802);
        if (true == bIsVaildQuest &&
            3 > (QuestPreference.GetCount(104802, 0) + QuestPreference.GetCount(2104802, 0)))
        {
            switch (p.m_eProp)
            {
                case define.eProp.RANGE:                
                    {
                        QuestPreference.AddCount(104802, 1);
                        int iTotalLeftSec = pUser.GetTotalLeftScheduleSec_ExceptTail(p.m_eProp);
                        if (false == QuestPreference.IsExistTimeKey(104802))   QuestPreference.SetStartTime(104802, iTotalLeftSec);
                        else if (false == QuestPreference.IsExistTimeKey(204802))   QuestPreference.SetStartTime(204802, iTotalLeftSec);
                        else if (false == QuestPreference.IsExistTimeKey(304802))   QuestPreference.SetStartTime(304802, iTotalLeftSec);
                    }
                    break;
                case define.eProp.INDUCTION:
                    {
                        QuestPreference.AddCount(2104802, 1);
                        if (false == QuestPreference.IsExistTimeKey(2104802))   QuestPreference.SetStartTime(2104802, 0);
                        else if (false == QuestPreference.IsExistTimeKey(2204802))   QuestPreference.SetStartTime(2204802, 0);
                        else if (false == QuestPreference.IsExistTimeKey(2304802))   QuestPreference.SetStartTime(2304802, 0);
                    }
                    break;
            }
        }

        // Codes 20420 to 20424 start the timer only when material 60282 is one of the four
        // materials, and the prop is stored under 5003.
        bIsVaildQuest = IsVaildQuest(5003);
        if (true == bIsVaildQuest && false == QuestPreference.IsExistTimeKey(5003))
        {
            switch (p.m_iCode)
            {
                case 20420:
                case 20421:
                case 20422:
                case 20423:
                case 20424:
                    if (60282 == p.m_iMatItemCode1 || 60282 == p.m_iMatItemCode2 || 60282 == p.m_iMatItemCode3 || 60282 == p.m_iMatItemCode4)
                    {
                        QuestPreference.SetStartTime(5003, 0);
                        QuestPreference.SetCount(5003, (int)p.m_eProp);
                    }
                    break;
            }
        }

        // Only process code 20473 counts, up to three RANGE and INDUCTION runs combined, each
        // filling the first free timer key of its group.
        bIsVaildQuest = IsVaildQuest(5402);
        if (true == bIsVaildQuest && 20473 == p.m_iCode &&
            3 > (QuestPreference.GetCount(105402, 0) + QuestPreference.GetCount(2105402, 0)))
        {
            int iTotalLeftSec = pUser.GetTotalLeftScheduleSec_ExceptTail(p.m_eProp);
            switch (p.m_eProp)
            {
                case define.eProp.RANGE:
                    {
                        QuestPreference.AddCount(105402, 1);
                        if (false == QuestPreference.IsExistTimeKey(105402))  QuestPreference.SetStartTime(105402, iTotalLeftSec);
                        else if (false == QuestPreference.IsExistTimeKey(205402))  QuestPreference.SetStartTime(205402, iTotalLeftSec);
                        else if (false == QuestPreference.IsExistTimeKey(305402))  QuestPreference.SetStartTime(305402, iTotalLeftSec);
                    }
                    break;
                case define.eProp.INDUCTION:
                    {
                        QuestPreference.AddCount(2105402, 1);
                        if (false == QuestPreference.IsExistTimeKey(2105402))  QuestPreference.SetStartTime(2105402, iTotalLeftSec);
                        else if (false == QuestPreference.IsExistTimeKey(2205402))  QuestPreference.SetStartTime(2205402, iTotalLeftSec);
                        else if (false == QuestPreference.IsExistTimeKey(2305402))  QuestPreference.SetStartTime(2305402, iTotalLeftSec);
                    }
                    break;
            }
        }

        // The processed item must have grade GOLD or above, and up to five RANGE and INDUCTION
        // runs combined are timed.
        bIsVaildQuest = IsVaildQuest(5602);
        if (true == bIsVaildQuest)
        {
            ItemTable pItemTable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
            ItemTable.Profile pItemProfile = pItemTable.GetProfile(p.m_iCode);
            if (pItemProfile.grade >= define.eItemGrade.GOLD && 
                5 > (QuestPreference.GetCount(105602, 0) + QuestPreference.GetCount(2105602, 0)))
            {
                int iTotalLeftSec = pUser.GetTotalLeftScheduleSec_ExceptTail(p.m_eProp);
                switch (p.m_eProp)
                {
                    case define.eProp.RANGE:
                        {
                            QuestPreference.AddCount(105602, 1);
                            if (false == QuestPreference.IsExistTimeKey(105602))  QuestPreference.SetStartTime(105602, iTotalLeftSec);
                            else if (false == QuestPreference.IsExistTimeKey(205602))  QuestPreference.SetStartTime(205602, iTotalLeftSec);
                            else if (false == QuestPreference.IsExistTimeKey(305602))  QuestPreference.SetStartTime(305602, iTotalLeftSec);
                            else if (false == QuestPreference.IsExistTimeKey(405602))  QuestPreference.SetStartTime(405602, iTotalLeftSec);
                            else if (false == QuestPreference.IsExistTimeKey(505602))  QuestPreference.SetStartTime(505602, iTotalLeftSec);
                        }
                        break;
                    case define.eProp.INDUCTION:
                        {
                            QuestPreference.AddCount(2105602, 1);
                            if (false == QuestPreference.IsExistTimeKey(2105602))  QuestPreference.SetStartTime(2105602, iTotalLeftSec);
                            else if (false == QuestPreference.IsExistTimeKey(2205602))  QuestPreference.SetStartTime(2205602, iTotalLeftSec);
                            else if (false == QuestPreference.IsExistTimeKey(2305602))  QuestPreference.SetStartTime(2305602, iTotalLeftSec);
                            else if (false == QuestPreference.IsExistTimeKey(2405602))  QuestPreference.SetStartTime(2405602, iTotalLeftSec);
                            else if (false == QuestPreference.IsExistTimeKey(2505602))  QuestPreference.SetStartTime(2505602, iTotalLeftSec);
                        }
                        break;
                }
            }
        }

        // Codes 20483 and 20484 start the timer with 0 as the second argument and store the prop
        // under 5703.
        bIsVaildQuest = IsVaildQuest(5703);
        if (true == bIsVaildQuest && false == QuestPreference.IsExistTimeKey(5703))
        {
            switch (p.m_iCode)
            {
                case 20483:
                case 20484:
                    QuestPreference.SetStartTime(5703, 0);
                    QuestPreference.SetCount(5703, (int)p.m_eProp);
                    break;
            }
        }

        // Codes 20343 and 20344 start the timer and store the prop under 5803.
        bIsVaildQuest = IsVaildQuest(5803);
        if (true == bIsVaildQuest && false == QuestPreference.IsExistTimeKey(5803))
        {
            switch (p.m_iCode)
            {
                case 20343:
                case 20344:
                    QuestPreference.SetStartTime(5803, 0);
                    QuestPreference.SetCount(5803, (int)p.m_eProp);
                    break;
            }
        }

        // GOLD-or-better processed items, up to ten RANGE and INDUCTION runs combined, each taking
        // the first free key of its group's ten.
        bIsVaildQuest = IsVaildQuest(6302);
        if (true == bIsVaildQuest)
        {
            ItemTable pItemTable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
            ItemTable.Profile pItemProfile = pItemTable.GetProfile(p.m_iCode);
            if (pItemProfile.grade >= define.eItemGrade.GOLD &&
                10 > (QuestPreference.GetCount(106302, 0) + QuestPreference.GetCount(2106302, 0)))
            {
                int iTotalLeftSec = pUser.GetTotalLeftScheduleSec_ExceptTail(p.m_eProp);
                switch (p.m_eProp)
                {
                    case define.eProp.RANGE:
                        {
                            QuestPreference.AddCount(106302, 1);
                            if (false == QuestPreference.IsExistTimeKey(106302))  QuestPreference.SetStartTime(106302, iTotalLeftSec);
                            else if (false == QuestPreference.IsExistTimeKey(206302))  QuestPreference.SetStartTime(206302, iTotalLeftSec);
                            else if (false == QuestPreference.IsExistTimeKey(306302))  QuestPreference.SetStartTime(306302, iTotalLeftSec);
                            else if (false == QuestPreference.IsExistTimeKey(406302))  QuestPreference.SetStartTime(406302, iTotalLeftSec);
                            else if (false == QuestPreference.IsExistTimeKey(506302))  QuestPreference.SetStartTime(506302, iTotalLeftSec);
                            else if (false == QuestPreference.IsExistTimeKey(606302))  QuestPreference.SetStartTime(606302, iTotalLeftSec);
                            else if (false == QuestPreference.IsExistTimeKey(706302))  QuestPreference.SetStartTime(706302, iTotalLeftSec);
                            else if (false == QuestPreference.IsExistTimeKey(806302))  QuestPreference.SetStartTime(806302, iTotalLeftSec);
                            else if (false == QuestPreference.IsExistTimeKey(906302))  QuestPreference.SetStartTime(906302, iTotalLeftSec);
                            else if (false == QuestPreference.IsExistTimeKey(1006302))  QuestPreference.SetStartTime(1006302, iTotalLeftSec);
                        }
                        break;
                    case define.eProp.INDUCTION:
                        {
                            QuestPreference.AddCount(2106302, 1);
                            if (false == QuestPreference.IsExistTimeKey(2106302))  QuestPreference.SetStartTime(2106302, iTotalLeftSec);
                            else if (false == QuestPreference.IsExistTimeKey(2206302))  QuestPreference.SetStartTime(2206302, iTotalLeftSec);
                            else if (false == QuestPreference.IsExistTimeKey(2306302))  QuestPreference.SetStartTime(2306302, iTotalLeftSec);
                            else if (false == QuestPreference.IsExistTimeKey(2406302))  QuestPreference.SetStartTime(2406302, iTotalLeftSec);
                            else if (false == QuestPreference.IsExistTimeKey(2506302))  QuestPreference.SetStartTime(2506302, iTotalLeftSec);
                            else if (false == QuestPreference.IsExistTimeKey(2606302))  QuestPreference.SetStartTime(2606302, iTotalLeftSec);
                            else if (false == QuestPreference.IsExistTimeKey(2706302))  QuestPreference.SetStartTime(2706302, iTotalLeftSec);
                            else if (false == QuestPreference.IsExistTimeKey(2806302))  QuestPreference.SetStartTime(2806302, iTotalLeftSec);
                            else if (false == QuestPreference.IsExistTimeKey(2906302))  QuestPreference.SetStartTime(2906302, iTotalLeftSec);
                            else if (false == QuestPreference.IsExistTimeKey(3006302))  QuestPreference.SetStartTime(3006302, iTotalLeftSec);
                        }
                        break;
                }
            }
        }

        // Codes 20393 and 20394, up to five RANGE and INDUCTION runs combined.
        bIsVaildQuest = IsVaildQuest(6502);
        if (true == bIsVaildQuest )
        {
            switch (p.m_iCode)
            {
                case 20393:
                case 20394:
                    if (5 > (QuestPreference.GetCount(106502, 0) + QuestPreference.GetCount(2106502, 0)))
                    {
                        int iTotalLeftSec = pUser.GetTotalLeftScheduleSec_ExceptTail(p.m_eProp);
                        switch (p.m_eProp)
                        {
                            case define.eProp.RANGE:
                                {
                                    QuestPreference.AddCount(106502, 1);
                                    if (false == QuestPreference.IsExistTimeKey(106502))  QuestPreference.SetStartTime(106502, iTotalLeftSec);
                                    else if (false == QuestPreference.IsExistTimeKey(206502))  QuestPreference.SetStartTime(206502, iTotalLeftSec);
                                    else if (false == QuestPreference.IsExistTimeKey(306502))  QuestPreference.SetStartTime(306502, iTotalLeftSec);
                                    else if (false == QuestPreference.IsExistTimeKey(406502))  QuestPreference.SetStartTime(406502, iTotalLeftSec);
                                    else if (false == QuestPreference.IsExistTimeKey(506502))  QuestPreference.SetStartTime(506502, iTotalLeftSec);
                                }
                                break;
                            case define.eProp.INDUCTION:
                                {
                                    QuestPreference.AddCount(2106502, 1);
                                    if (false == QuestPreference.IsExistTimeKey(2106502))  QuestPreference.SetStartTime(2106502, iTotalLeftSec);
                                    else if (false == QuestPreference.IsExistTimeKey(2206502))  QuestPreference.SetStartTime(2206502, iTotalLeftSec);
                                    else if (false == QuestPreference.IsExistTimeKey(2306502))  QuestPreference.SetStartTime(2306502, iTotalLeftSec);
                                    else if (false == QuestPreference.IsExistTimeKey(2406502))  QuestPreference.SetStartTime(2406502, iTotalLeftSec);
                                    else if (false == QuestPreference.IsExistTimeKey(2506502))  QuestPreference.SetStartTime(2506502, iTotalLeftSec);
                                }
                                break;
                        }
                    }
                    break;
            }
        }       

        // Only code 20484 starts the timer and stores the prop under 6801.
        bIsVaildQuest = IsVaildQuest(6801);
        if (true == bIsVaildQuest && false == QuestPreference.IsExistTimeKey(6801))
        {
            switch (p.m_iCode)
            {
                case 20484:
                    QuestPreference.SetStartTime(6801, 0);
                    QuestPreference.SetCount(6801, (int)p.m_eProp);
                    break;
            }
        }
        
    }

    /// <summary>
    /// Handles item use: items 130000, 130010, 130020 and 130030 complete 2002, and 3801 completes
    /// when the stat chosen with the item equals the best high stat that Update stored.
    /// </summary>
    void CheckFinish(res_item_use_s_u p)
    {
        bool bIsVaildQuest = IsVaildQuest(2002);
        if (true == bIsVaildQuest)
        {
            switch (p.m_iItemCode)
            {
                case 130000:
                case 130010:
                case 130020:
                case 130030:
                    SendFinish(2002);
                    break;
            }
        }
        
        bIsVaildQuest = IsVaildQuest(3801);
        if (true == bIsVaildQuest)
        {
            int iStatCode = QuestPreference.GetCount(3801, -1);
            // The -1 default means Update has not stored the stat yet, so nothing can match.
            if (-1 != iStatCode)
            {
                define.eStat eStatValue = (define.eStat)QuestPreference.GetCount(3801, 0);
                if (eStatValue == p.m_eSelectedStat)
                {
                    SendFinish(3801);
                }
            }
        }
    }

    /// <summary>
    /// Tracks visits to schools by serial. The first serial seen is stored under 2702, a different
    /// one under 102702, and a third one that differs from the stored second is stored under 202702
    /// and completes the quest. Serials are cast to int before storing; visits A, A, B, B, C
    /// complete on C.
    /// </summary>
    void CheckFinish(res_school_detail_s_u p)
    {
        bool bIsVaildQuest = IsVaildQuest(2702);
        if (true == bIsVaildQuest)
        {
            int iStartValue = QuestPreference.GetCount(2702, -1);
            if(-1 == iStartValue)
            {
                QuestPreference.SetCount(2702, (int)p.m_lSchoolSerial);
            }
            else
            {
                if(iStartValue == p.m_lSchoolSerial)
                {
                    // 동일한 마을 방문
                    return;
                }
                else
                {
                    // 다른 마을 방문
                    int iTradeCheck = QuestPreference.GetCount(102702, -1);
                    if (-1 == iTradeCheck)
                    {
                        QuestPreference.SetCount(102702, (int)p.m_lSchoolSerial);
                    }
                    else
                    {
                        if(iTradeCheck == p.m_lSchoolSerial)
                        {
                            // 동일한 마을 방문
                            return;
                        }
                        else
                        {
                            // 다른 마을 방문
                            QuestPreference.SetCount(202702, (int)p.m_lSchoolSerial);
                            SendFinish(2702);
                        }
                    }
                }
            }
        }
        
    }

    /// <summary>
    /// Any successful contest submission completes 2703.
    /// </summary>
    void CheckFinish(res_contest_1_submit_s_u p)
    {
        bool bIsVaildQuest = IsVaildQuest(2703);
        if (true == bIsVaildQuest)
        {
            SendFinish(2703);
        }
    }

    /// <summary>
    /// Buying an item whose ItemTable grade is DIA completes 3002.
    /// </summary>
    void CheckFinish(res_item_buy_s_u p)
    {
        ItemTable pItemTable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
        bool bIsVaildQuest = IsVaildQuest(3002);
        if (true == bIsVaildQuest)
        {
            ItemTable.Profile pItemProfile = pItemTable.GetProfile(p.m_iCode);
            if (define.eItemGrade.DIA == pItemProfile.grade)
            {
                SendFinish(3002);
            }
        }
    }

    /// <summary>
    /// Adds the sale proceeds, the item's sell price times the count sold, under 3301 and
    /// force-finishes at 5000; 20 items selling for 250 each add exactly 5000.
    /// </summary>
    void CheckFinish(res_item_sell_s_u p)
    {
        ItemTable pItemTable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
        bool bIsVaildQuest = IsVaildQuest(3301);
        if (true == bIsVaildQuest)
        {
            int iElasped = pItemTable.GetProfile(p.m_iCode).sell * p.m_iCount;
            QuestPreference.AddCount(3301, iElasped);
            int iElaspedTail = QuestPreference.GetCount(3301, 0);
            if (5000 <= iElaspedTail)
            {
                ForceFinish(3301);
            }
        }
    }

    /// <summary>
    /// 3702 completes on any friend chat. For 6701 it records up to 10 different recipients: stored
    /// ones live at key 6701 plus QuestPreference.ms_tKeyA[i] for the first count entries, and a
    /// recipient not among them raises the count and is stored in the next slot. Recipient ids are
    /// stored as int.
    /// </summary>
    void CheckFinish(res_send_friend_chat_s_u p)
    {
        bool bIsVaildQuest = IsVaildQuest(3702);
        if (true == bIsVaildQuest)
        {
            SendFinish(3702);
        }

        bIsVaildQuest = IsVaildQuest(6701);
        if (true == bIsVaildQuest)
        {
            int iCheckCount = QuestPreference.GetCount(6701, 0);
            if(iCheckCount < 10)
            {
                bool bSend = false;
                // Stops early when ms_tKeyA has fewer entries than the current count.
                for (int i = 0; i < iCheckCount; ++i)
                {
                    if(i >= QuestPreference.ms_tKeyA.Count)
                    {
                        break;
                    }
                    int iKey = 6701 + QuestPreference.ms_tKeyA[i];
                    if(p.m_lTo == (long)QuestPreference.GetCount(iKey, 0) )
                    {
                        bSend = true;
                        break;
                    }
                }
                if(false == bSend)
                {
                    QuestPreference.AddCount(6701,1);
                    QuestPreference.SetCount(6701 + QuestPreference.ms_tKeyA[iCheckCount], (int)p.m_lTo);
                }
            }
        }
    }

    /// <summary>
    /// Completes 3802 when the nickname found equals the user's own baby name, compared with string
    /// CompareTo.
    /// </summary>
    void CheckFinish(res_user_find_from_nickname_s_u p)
    {
        User pUser = m_pFW.GetMy();
        BabyProfile pBaby = pUser.GetBabyProfile();

        bool bIsVaildQuest = IsVaildQuest(3802);
        if (true == bIsVaildQuest)
        {
            if (0 == p.m_pNickName.CompareTo(pBaby.m_pName))
            {
                SendFinish(3802);
            }
        }
    }

    /// <summary>
    /// Completes 5801 on any successful reward reply of this type.
    /// </summary>
    void CheckFinish(res_reward_from_adpopcorn_s_u p)
    {
        bool bIsVaildQuest = IsVaildQuest(5801);
        if (true == bIsVaildQuest)
        {            
            SendFinish(5801);
        }
    }

    /// <summary>
    /// Counts correct quiz answers under 6603 by comparing p.m_iAnswer with the QuizTable answer,
    /// and 20 complete. The else branch keeps counting while the quest is not open, so correct
    /// answers given earlier already count once it opens.
    /// </summary>
    void CheckFinish(res_quiz_result_set_s_u p)
    {
        bool bIsVaildQuest = IsVaildQuest(6603);
        if (true == bIsVaildQuest)
        {
            QuizTable pTable = m_pFW.GetSave(define.eSave.QUIZ) as QuizTable;
            QuizTable.Profile pProfile = pTable.GetProfile(p.m_iQuizCode);
            if (p.m_iAnswer == pProfile.answer)
            {
                QuestPreference.AddCount(6603, 1);
            }
            int iCorrect = QuestPreference.GetCount(6603, 0);
            if(20 <= iCorrect)
            {
                SendFinish(6603);
            }
        }
        else
        {
            QuizTable pTable = m_pFW.GetSave(define.eSave.QUIZ) as QuizTable;
            QuizTable.Profile pProfile = pTable.GetProfile(p.m_iQuizCode);
            if (p.m_iAnswer == pProfile.answer)
            {
                QuestPreference.AddCount(6603, 1);                
            }
        }
    }

    /// <summary>
    /// Entry for the start of a play room clean: it counts toward 5302, where 10 complete, and
    /// toward the clean half of 6202.
    /// </summary>
    public void OnPlayRoomCleanStart()
    {
        bool bIsVaildQuest = IsVaildQuest(5302);
        if (true == bIsVaildQuest)
        {
            QuestPreference.AddCount(5302, 1);
            int iCount = QuestPreference.GetCount(5302, 0);
            if (10 <= iCount)
            {
                SendFinish(5302);
            }
        }

        bIsVaildQuest = IsVaildQuest(6202);
        if (true == bIsVaildQuest)
        {
            QuestPreference.AddCount(2106202, 1);
        }
    }

    /// <summary>
    /// No quest reacts to the end of a play room clean.
    /// </summary>
    public void OnPlayRoomCleanEnd()
    {
    }

    /// <summary>
    /// Callback for a finished ad view of one provider; it force-finishes 1301.
    /// </summary>
    public void OnFinishLandatixAd()
    {
        bool bIsVaildQuest = IsVaildQuest(1301);
        if (true == bIsVaildQuest)
        {
            ForceFinish(1301);
        }
    }

    /// <summary>
    /// Callback for a finished ad view of another provider: 2001 finishes at once, while 3303 and
    /// 5401 count views and finish at 4 and 8.
    /// </summary>
    public void OnFinishVungleAd()
    {
        bool bIsVaildQuest = IsVaildQuest(2001);
        if (true == bIsVaildQuest)
        {
            ForceFinish(2001);
        }

        bIsVaildQuest = IsVaildQuest(3303);
        if (true == bIsVaildQuest)
        {
            QuestPreference.AddCount(3303, 1);
            int iCount = QuestPreference.GetCount(3303, 0);
            if (4 <= iCount)
            {
                ForceFinish(3303);
            }            
        }

        bIsVaildQuest = IsVaildQuest(5401);
        if (true == bIsVaildQuest)
        {
            QuestPreference.AddCount(5401, 1);
            int iCount = QuestPreference.GetCount(5401, 0);
            if (8 <= iCount)
            {
                ForceFinish(5401);
            }
        }
    }
    
    /// <summary>
    /// Sends the completion request with the stored account id and password and shows NetWaitUI
    /// until Recv gets the finish reply, which hides it. It leaves the local quest record
    /// untouched, unlike ForceFinish. The request object comes from GetInstance and its fields are
    /// filled before each send.
    /// </summary>
    void SendFinish(int iQuestCode)
    {
        WebNetExtend pWebNet = m_pFW.GetWebNet();
        req_quest_finish_set_u_s pSend = req_quest_finish_set_u_s.GetInstance();
        pSend.m_pAccount = Preference.GetAccountId();
        pSend.m_pPassword = Preference.GetAccountPw();
        pSend.m_iCode = iQuestCode;
        pWebNet.Send_req_quest_finish_set_u_s(pSend);
        UiMgr.ins.SetVisible(eUI.NetWaitUI, true); 
    }

    /// <summary>
    /// Codes from successful finish replies waiting for their toast; each delayed callback takes
    /// the oldest one, so toasts appear in reply order.
    /// </summary>
    List<int> m_tFinish = new List<int>();
    
    /// <summary>
    /// Dispatches server replies of group 1 by message id and ignores other groups. Replies that
    /// carry a result are checked for SUCCESS before any quest state changes. The quest list and
    /// finish replies rebuild the open set and rerun the baseline checks, and the other replies go
    /// to the CheckFinish or CheckStart overload for their type.
    /// </summary>
    public void Recv(byte bGroup, byte bMsg, protocol pRes)
    {
        if (1 != bGroup)
        {
            return;
        }

        switch (bMsg)
        {
            case res_quest_list_s_u.msg:
                {
                    res_quest_list_s_u pRecv = pRes as res_quest_list_s_u;
                    if (define.eResult.SUCCESS != pRecv.m_eRes)
                    {
                        return;
                    }

                    // The set is rebuilt before the baseline checks so they test the quests open
                    // now, and Update is enabled only after both have run.
                    RefreshVaildQuest();
                    CheckFinishWhen_res_quest_list_s_u_and_res_quest_finish_set_s_u();
                    m_IsEnableUpdate = true;
                }
                break;
            case res_quest_finish_set_s_u.msg:
                {
                    // Hidden before the result check, so a failed finish still clears the wait UI
                    // that SendFinish showed.
                    UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                    res_quest_finish_set_s_u pRecv = pRes as res_quest_finish_set_s_u;
                    if (define.eResult.SUCCESS != pRecv.m_eRes)
                    {
                        return;
                    }

                    RefreshVaildQuest();
                    // Queued, then shown 1.5 seconds later as a toast with the trimmed quest title
                    // and the finish text; an empty queue makes the callback return without a
                    // toast.
                    m_tFinish.Add(pRecv.m_pQuest.m_iCode);
                    m_pFW.GetDelaySequence().Add(5, 1.5f, null, null, delegate () {
                        if (m_tFinish.Count <= 0)
                        {
                            return;
                        }
                        int iCode = m_tFinish[0];
                        m_tFinish.RemoveAt(0);
                        QuestTable pTable = m_pFW.GetSave(define.eSave.QUEST) as QuestTable;
                        QuestTable.Profile pSend = pTable.GetProfile(iCode);
                        Text pTextScript = m_pFW.GetText();
                        ToastUI pToast = UiMgr.ins.Get(eUI.ToastUI) as ToastUI;
                        pToast.SetVisible(true);
                        pToast.ShowMsg(pSend.title.Trim() + " " + pTextScript.m_Text.FINISH, 1.5f);
                    });
                    // Rerun after the refresh so quests that just became open get their baselines
                    // recorded straight away.
                    CheckFinishWhen_res_quest_list_s_u_and_res_quest_finish_set_s_u();
                }
                break;            
            case 0: // no quest-refresh reply exists
                {
                    // Message id 0 only rebuilds the open set, with no result check and no
                    // baseline pass.
                    RefreshVaildQuest();                    
                }
                break;
                
                // 완료 조건 체크
           
            case prot.ru.game.PROT_RES_GRANULATION:
                {
                    res_granulation_s_u pRecv = pRes as res_granulation_s_u;
                    if (define.eResult.SUCCESS != pRecv.m_eRes)
                    {
                        return;
                    }

                    // Only the own-granulation reply refreshes the open set before checking; the
                    // other replies use the set as it stands.
                    RefreshVaildQuest();
                    CheckFinish(pRecv);
                }
                break;
            case prot.ru.game.PROT_RES_FRIEND_GRANUL:
                {
                    res_friend_granulation_s_u pRecv = pRes as res_friend_granulation_s_u;
                    if (define.eResult.SUCCESS != pRecv.m_eRes)
                    {
                        return;
                    }

                    CheckFinish(pRecv);
                }
                break;
            case prot.ru.game.PROT_RES_SCHOOL_MEMBER_GRANUL:
                {
                    res_school_member_granulation_s_u pRecv = pRes as res_school_member_granulation_s_u;
                    if (define.eResult.SUCCESS != pRecv.m_eRes)
                    {
                        return;
                    }

                    CheckFinish(pRecv);
                }
                break;
            
            case prot.ru.game.PROT_RES_SEND_SCHOOL_CHAT:
                {
                    res_send_school_chat_s_u pRecv = pRes as res_send_school_chat_s_u;
                    if (define.eResult.SUCCESS != pRecv.m_eRes)
                    {
                        return;
                    }
                    
                    CheckFinish(pRecv);
                }
                break;
            case prot.ru.game.PROT_RES_TOY_PLAY:
                {
                    res_toy_play_s_u pRecv = pRes as res_toy_play_s_u;
                    
                    if (define.eResult.SUCCESS != pRecv.m_eRes)
                    {
                        return;
                    }

                    CheckFinish(pRecv);
                }
                break;
            case res_showoff_result_set_s_u.msg:
                {
                    res_showoff_result_set_s_u pRecv = pRes as res_showoff_result_set_s_u;
                    if (define.eResult.SUCCESS != pRecv.m_eRes)
                    {
                        return;
                    }

                    CheckFinish(pRecv);
                }
                break;


            case prot.ru.game.PROT_RES_PROP_PROCESS:
                {
                    res_prop_process_s_u pRecv = pRes as res_prop_process_s_u;
                    if (define.eResult.SUCCESS != pRecv.m_eRes)
                    {
                        return;
                    }

                    CheckStart(pRecv);
                }
                break;
            case prot.ru.game.PROT_RES_PROP_PROCESS2:
                {
                    res_prop_process2_s_u pRecv = pRes as res_prop_process2_s_u;
                    if (define.eResult.SUCCESS != pRecv.m_eRes)
                    {
                        return;
                    }

                    CheckStart(pRecv);
                }
                break;



            case prot.ru.game.PROT_RES_ITEM_USE:
                {
                    res_item_use_s_u pRecv = pRes as res_item_use_s_u;
                    if (define.eResult.SUCCESS != pRecv.m_eRes)
                    {
                        return;
                    }

                    CheckFinish(pRecv);
                }
                break;
            case prot.ru.game.PROT_RES_SCHOOL_DETAIL:
                {
                    res_school_detail_s_u pRecv = pRes as res_school_detail_s_u;       
                    if (define.eResult.SUCCESS != pRecv.m_eRes)
                    {
                        return;
                    }

                    CheckFinish(pRecv);
                }
                break;
            case prot.ru.game.PROT_RES_CONTEST1_SUBMIT:
                {
                    res_contest_1_submit_s_u pRecv = pRes as res_contest_1_submit_s_u;
                    if (define.eResult.SUCCESS != pRecv.m_eRes)
                    {
                        return;
                    }

                    CheckFinish(pRecv);
                }
                break;
            case prot.ru.game.PROT_RES_ITEM_BUY:
                {
                    res_item_buy_s_u pRecv = pRes as res_item_buy_s_u;
                    if (define.eResult.SUCCESS != pRecv.m_eRes)
                    {
                        return;
                    }

                    CheckFinish(pRecv);
                }
                break;
            case prot.ru.game.PROT_RES_ITEM_SELL:
                {
                    res_item_sell_s_u pRecv = pRes as res_item_sell_s_u;
                    if (define.eResult.SUCCESS != pRecv.m_eRes)
                    {
                        return;
                    }

                    CheckFinish(pRecv);
                }
                break;
            case prot.ru.game.PROT_RES_SEND_FRIEND_CHAT:
                {
                    res_send_friend_chat_s_u pRecv = pRes as res_send_friend_chat_s_u;
                    if (define.eResult.SUCCESS != pRecv.m_eRes)
                    {
                        return;
                    }

                    CheckFinish(pRecv);
                }
                break;
            case prot.ru.game.PROT_RES_USER_FIND:
                {
                    res_user_find_from_nickname_s_u pRecv = pRes as res_user_find_from_nickname_s_u;
                    if (define.eResult.SUCCESS != pRecv.m_eRes)
                    {
                        return;
                    }

                    CheckFinish(pRecv);
                }
                break;
            case prot.ru.game.PROT_RES_REWARD_FROM_ADPOPCORN:
                {
                    res_reward_from_adpopcorn_s_u pRecv = pRes as res_reward_from_adpopcorn_s_u;
                    if (define.eResult.SUCCESS != pRecv.m_eRes)
                    {
                        return;
                    }

                    CheckFinish(pRecv);
                }
                break;
            case res_quiz_result_set_s_u.msg:
                {
                    res_quiz_result_set_s_u pRecv = pRes as res_quiz_result_set_s_u;
                    if (define.eResult.SUCCESS != pRecv.m_eRes)
                    {
                        return;
                    }

                    CheckFinish(pRecv);
                }
                break;
        }
    }
}
