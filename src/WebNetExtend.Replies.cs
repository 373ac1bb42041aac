/*
 * Decodes each game-group reply from the server and mirrors it into the client's state.
 * Callback_Recv sends any other group to OnDevRecv. For game replies it switches on the message
 * id. Each branch takes its reply object from GetInstance and reads the result code first. It then
 * reads the payload in the exact order the server wrote it and copies the values into the User
 * from m_pFW.GetMy or a save object from m_pFW.GetSave, then usually hands the reply to
 * m_pFW.Recv. Most paged lists follow one rule: offset 0 clears the stored list, a repeated
 * non-zero offset is ignored, and any other offset appends. ClampCount bounds entry counts that
 * index fixed-size reply arrays.
 */
using UnityEngine;

public partial class WebNetExtend : WebNetwork
{
    /// <summary>
    /// Handles one received packet. bGroup decides whether the game handlers here run at all, and
    /// bMsg picks the reply. pReader is consumed from its current position, and each branch treats
    /// the first ReadInt as the result code. Every branch reads its fields strictly in wire order
    /// with fixed widths. Reading one field with the wrong width, or in the wrong order, shifts
    /// every field after it and corrupts the rest of the reply.
    /// </summary>
    public void Callback_Recv(byte bGroup, byte bMsg, PacketReader pReader)
    {
        // The group byte is cast straight to the enum. A value with no matching enum member still
        // compares unequal to GAME, so it goes to OnDevRecv like any other non-game group.
        define.eGroup eGn = (define.eGroup)bGroup;

        // 공통 유닛 패킷.
        if (eGn != define.eGroup.GAME)
        {
            // Non-game packets are handed on unread. OnDevRecv gets the message id and the same
            // reader, but not the group byte.
            OnDevRecv(bMsg, pReader);
            // Returning here keeps non-game packets out of the switch below, so a message id
            // shared by two groups is handled only by the group it arrived in.
            return;
        } // if (m_eGn != define.eGroup.GAME)

        // The switch uses the message id alone. Case labels from the common, account, game, tuto
        // and nickname protocol classes share one id space, so two equal constants would be
        // rejected by the compiler as duplicate case labels.
        switch (bMsg)
        {
        // Version check. On success only the server version integer follows the result code. Any
        // other result shows the error text with the message id appended, and the OK button quits
        // the application.
        case prot.ru.common.PROT_RES_VERSION_CHECK:
            {
                res_version_check_s_u p = res_version_check_s_u.GetInstance();
                // Every branch casts the first int of the payload to define.eResult. Only SUCCESS,
                // or the specific failure codes a branch tests for, lead to further reads.
                p.m_eRes = (define.eResult)pReader.ReadInt();

                // The version int is present only on success, so it is read only inside this
                // branch. Reading it on failure would consume bytes that were never sent.
                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_iVersion = pReader.ReadInt();
                }
                else
                { 
                    // HAPPEN_ERROR + bMsg appends the byte's decimal value to the text. For an id
                    // of 7 the message ends in "7", with no separator or brackets, unlike the
                    // RETRY messages further down.
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.HAPPEN_ERROR + bMsg,
                        MsgBoxUI.eBtnType.OK,
                        delegate() { Application.Quit(); }, null
                    );
                }

                // The reply goes to listeners whatever the result. A listener must check m_eRes
                // before trusting m_iVersion, because this branch does not assign m_iVersion on
                // failure.
                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Random account creation. On success an account id and a password follow as fixed-size
        // narrow strings of 41 and 13, trimmed with RemoveNullChar. Failure is fatal: the error
        // popup quits on OK.
        case prot.ru.account.PROT_RES_RANDOM_ACCOUNT:
            {
                Debug.Log ("res_create_random_account_s_u");
                res_create_random_account_s_u p = res_create_random_account_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    // ReadString(41) always consumes the full 41-wide field however short the real
                    // id is. RemoveNullChar then strips the padding so the stored value holds only
                    // the usable characters.
                    p.m_pAccount  = Func.RemoveNullChar(pReader.ReadString(41));
                    // The password field is 13 wide and read right after the account. Swapping the
                    // two reads would put part of the account into the password and misread the
                    // rest.
                    p.m_pPassword = Func.RemoveNullChar(pReader.ReadString(13));
                    Debug.Log("p.m_pAccount- " + p.m_pAccount);
                }
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.HAPPEN_ERROR + bMsg, MsgBoxUI.eBtnType.OK,
                        delegate() { Application.Quit(); }, null
                    );
                }

                // The created credentials reach the rest of the client only through Recv. This
                // branch stores nothing in the User or in Preference itself.
                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Full game-state snapshot, sent after login. It is the largest payload here. It is read
        // in one long fixed sequence and then pushed into the User, the baby profile, the props
        // and their schedules, the alarms and the tutorial controller. Any field added or moved on
        // the server must be added or moved at the same place in this read sequence.
        case prot.ru.game.PROT_RES_GAME_DATA:
            {
                // The snapshot is first decoded into the reply object and only then applied. Every
                // field is therefore available to Recv listeners even though only part of it is
                // copied into User.
                res_game_data_s_u p = res_game_data_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    // Parse.
                    p.m_lUserSerial = pReader.ReadLong();
                    // The nickname is a 19-wide wide-character field read with ReadUniString,
                    // while the random account below is an 11-wide narrow field read with
                    // ReadString. Using the wrong reader would consume a different number of bytes
                    // and misalign every field after it.
                    p.m_pPlayerNick = Func.RemoveNullChar(pReader.ReadUniString(19));
                    p.m_pRandomAccount = Func.RemoveNullChar(pReader.ReadString(11));
                    // The sex is kept as the raw byte here. It is reduced to 0 or 1 only when
                    // applied to the User further down.
                    p.m_bSex        = pReader.ReadByte();
                    p.m_iLv         = pReader.ReadInt();
                    p.m_iExp        = pReader.ReadInt();
                    p.m_iCoin       = pReader.ReadInt();
                    p.m_iCash = pReader.ReadInt();
                    // Show-off win, lose and draw counts arrive as three consecutive ints and are
                    // later passed together to SetShowOffWinLoseDraw.
                    p.m_iShowOff_Win = pReader.ReadInt();
                    p.m_iShowOff_Lose = pReader.ReadInt();
                    p.m_iShowOff_Draw = pReader.ReadInt();
                    
                    // Five per-action counters follow in the order sleep, meal, toilet, clean,
                    // play. Each has a matching setter on the User below.
                    p.m_iSleepCount = pReader.ReadInt();
                    p.m_iMealCount  = pReader.ReadInt();
                    p.m_iToiletCount = pReader.ReadInt();
                    p.m_iCleanCount = pReader.ReadInt();
                    p.m_iPlayCount  = pReader.ReadInt();

                    // The quiz and contest flags are single bytes. When copied to the User, only
                    // the exact value 1 becomes true.
                    p.m_bIsFinishedQuiz = pReader.ReadByte();
                    p.m_bIsContestTerm = pReader.ReadByte();
                    
                    // Zero means a baby already exists. The baby block that follows is always
                    // present on the wire and is always read. It is applied to the profile only
                    // when this flag is 0, but the reads must happen regardless to keep the reader
                    // aligned.
                    p.m_bIsNeedBabyCreate = pReader.ReadByte();
                    // The baby name is a 13-wide wide-character field. The same width is used by
                    // every handler here that carries a baby block.
                    p.m_BabyName    = Func.RemoveNullChar(pReader.ReadUniString(13));
                    p.m_iBabySerial = pReader.ReadInt();
                    p.m_iBabySex    = pReader.ReadInt();
                    p.m_iHappy      = pReader.ReadInt();
                    p.m_iConstellCode = pReader.ReadInt();
                    p.m_iEquipCostume = pReader.ReadInt();
                    
                    // The four stats come in the order health, int, ten, charm. They are later
                    // stored into m_iStat by their eStat indices, not by this order.
                    p.m_iHealth     = pReader.ReadInt();
                    p.m_iInt        = pReader.ReadInt();
                    p.m_iTen        = pReader.ReadInt();
                    p.m_iCharm      = pReader.ReadInt();

                    // The five nutrients arrive in the order protein, fat, carbo, vitamin,
                    // mineral. They are copied into m_fNutri slots 0 to 4 in that same order.
                    p.m_iProtein    = pReader.ReadInt();
                    p.m_iFat        = pReader.ReadInt();
                    p.m_iCarbo      = pReader.ReadInt();
                    p.m_iVitamin    = pReader.ReadInt();
                    p.m_iMineral    = pReader.ReadInt();

                    // Exactly define.Max.NEED ints are read into m_iAddHeartTime. The copy into
                    // the profile later iterates NUM_OF_NEED entries of this same array.
                    for (int i=0; i<define.Max.NEED; ++i)
                        p.m_iAddHeartTime[i] = pReader.ReadInt ();

                    // Four elapsed-second counters arrive as 64-bit values in the order awaken,
                    // meal, excretion, clean. Each goes to the profile field of the same name.
                    p.m_lFlowAwakenSec  = pReader.ReadLong ();
                    p.m_lFlowMealSec    = pReader.ReadLong ();
                    p.m_lFlowExcretSec  = pReader.ReadLong ();
                    p.m_lFlowCleanSec   = pReader.ReadLong ();

                    // Each prop slot carries four ints: type, level, exp and extra slots. They are
                    // written into the reply's preallocated Prop objects rather than new ones.
                    for (int e=0; e<define.Max.PROP; ++e)
                    {
                        Prop pProp = p.m_Prop[e];

                        pProp.m_e       = (define.eProp)pReader.ReadInt ();
                        pProp.m_iLv     = pReader.ReadInt ();
                        pProp.m_iExp    = pReader.ReadInt ();
                        pProp.m_iAddSlot= pReader.ReadInt ();
                    } // for (e)

                    // 프로퍼티 스케줄.
                    for (int e=0; e<define.Max.PROP; ++e)
                    {
                        // The schedule grid is sent in full, PROP × SCHEDULE entries of three ints
                        // each, unused slots included. Unused entries are recognised later by a
                        // row index of -1, but they are still consumed here to keep the reader
                        // aligned.
                        for (int s=0; s<define.Max.SCHEDULE; ++s)
                        {
                            res_game_data_s_u._PropSchedule ps = p.m_Schedule[e,s];

                            ps.m_iRowIndex  = pReader.ReadInt ();
                            ps.m_iCode      = pReader.ReadInt ();
                            ps.m_iLeftSec   = pReader.ReadInt ();
                        } // for (s)
                    } // for (e)

                    // After the schedule grid come the fridge capacity purchase count and the
                    // unread mail count. Both are applied as plain values near the end of the
                    // success branch.
                    p.m_iRefriBuyCount  = pReader.ReadInt ();
                    p.m_iNewMailCount   = pReader.ReadInt ();

                    // The school serial and the join-requesting school serial are 64-bit. The
                    // grade between them is sent as an int and cast to the enum.
                    p.m_lSchoolSerial = pReader.ReadLong ();
                    p.m_eSchoolGrade = (define.eSchoolGrade)pReader.ReadInt ();
                    p.m_iJoinRequestingSchoolSerial = pReader.ReadLong ();
                    // One byte holds the next tutorial step. After it is applied through
                    // SetTutoStep, it decides the tutorial branch further down.
                    p.m_bNextTutoStep   = pReader.ReadByte ();

                    // 계정 연동 패킷
                    p.m_bIsCalbenixInterlock = pReader.ReadByte();

                    //친구그래눌 받은 량
                    for (int i = 0; i < (int)define.eNeed.NUM_OF_NEED; ++i)
                        p.m_iGranulCountFromFriend[i] = pReader.ReadInt ();
                    // The granule counts from friends and from school are two consecutive arrays
                    // of NUM_OF_NEED ints, friends first. Both are indexed by eNeed when applied.
                    for (int i = 0; i < (int)define.eNeed.NUM_OF_NEED; ++i)
                        p.m_iGranulCountFromSchool[i] = pReader.ReadInt();
                    // Single coin totals from friends and from school follow the two granule
                    // arrays.
                    p.m_iCoinFromFriend = pReader.ReadInt();
                    p.m_iCoinFromSchool = pReader.ReadInt();

                    // The recent contest rank is an int and its elapsed time a 64-bit value. Only
                    // the rank is applied to the User below.
                    p.m_iContestRecentRank = pReader.ReadInt ();
                    p.m_lFlowContestRankSec = pReader.ReadLong ();
                    // Friend count, personal school battle record and the E-point change counter
                    // come as plain ints, in this order.
                    p.m_iFriendCount = pReader.ReadInt();
                    p.m_iSchoolPersonalWin = pReader.ReadInt();
                    p.m_iSchoolPersonalLose = pReader.ReadInt();
                    p.m_iSchoolPersonalDraw = pReader.ReadInt();
                    p.m_iEPointChangeCount = pReader.ReadInt ();

                    // The school's own win, lose and draw counts close the payload. Nothing is
                    // read after them.
                    p.m_iSchoolWin = pReader.ReadInt();
                    p.m_iSchoolLose = pReader.ReadInt();
                    p.m_iSchoolDraw = pReader.ReadInt();
                    ////////////////////////////////////////////////////////////////////

                    User pMy = m_pFW.GetMy();

                    //학교 시리얼
                    pMy.SetUserSerial(p.m_lUserSerial);
                    // School serial, grade and join-requesting school are applied together,
                    // directly after the user serial.
                    pMy.SetSchoolSerial(p.m_lSchoolSerial);
                    pMy.SetSchoolGrade(p.m_eSchoolGrade);
                    pMy.SetJoinRequestingSchool(p.m_iJoinRequestingSchoolSerial);

                    // The strings were already trimmed during parsing, so they are stored as read.
                    pMy.SetNickName(p.m_pPlayerNick);
                    pMy.SetRandomAccount(p.m_pRandomAccount);
                    // Any non-zero sex byte maps to 1 and zero maps to 0, so a stray value such as
                    // 2 still produces a valid enum value.
                    pMy.SetSex((define.eSex)((p.m_bSex == 0) ? 0 : 1));
                    pMy.SetLv(p.m_iLv);
                    pMy.SetExp(p.m_iExp);
                    pMy.SetCoin(p.m_iCoin);
                    pMy.SetCash(p.m_iCash);
                    // The step byte is cast to the enum unchecked. The tutorial branch below
                    // depends on it being below or at least NUM_OF_TUTOSTEP.
                    pMy.SetTutoStep((define.eTutoStep)p.m_bNextTutoStep);
                    pMy.SetShowOffWinLoseDraw(p.m_iShowOff_Win, p.m_iShowOff_Lose, p.m_iShowOff_Draw);
                    // Only the exact byte 1 counts as true. A byte of 2, for example, is stored as
                    // false.
                    pMy.SetFinishedQuiz(p.m_bIsFinishedQuiz == 1 ? true : false);
                    pMy.SetContestTerm(p.m_bIsContestTerm == 1 ? true : false);

                    pMy.SetSleepCount(p.m_iSleepCount);
                    pMy.SetMealCount(p.m_iMealCount);
                    pMy.SetToiletCount(p.m_iToiletCount);
                    pMy.SetCleanCount(p.m_iCleanCount);
                    pMy.SetPlayCount(p.m_iPlayCount);
                    // 계정 연동 패킷
                    pMy.SetFinishedCalbenixInterlock(p.m_bIsCalbenixInterlock == 1 ? true : false);

                    pMy.SetContestRecentRank(p.m_iContestRecentRank);
                    // i indexes both received arrays and is also cast to eNeed, so entry i of each
                    // wire array is taken as the value for need i.
                    for (int i = 0; i < (int)define.eNeed.NUM_OF_NEED; ++i)
                    {
                        define.eNeed eNeed = (define.eNeed)i;
                        pMy.SetGranulCountFromFriend(eNeed ,p.m_iGranulCountFromFriend[i]);
                        pMy.SetGranulCountFromSchool(eNeed, p.m_iGranulCountFromSchool[i]);
                    }
                    pMy.SetCoinFromFriend(p.m_iCoinFromFriend);
                    pMy.SetCoinFromSchool(p.m_iCoinFromSchool);

                    // The friend count from the snapshot becomes the total that the friend list
                    // and friend delete handlers later overwrite or decrement.
                    pMy.SetTotalFriendCount(p.m_iFriendCount);

                    pMy.SetSchoolSoloWin(p.m_iSchoolPersonalWin);
                    pMy.SetSchoolSoloLose(p.m_iSchoolPersonalLose);
                    pMy.SetSchoolSoloDraw(p.m_iSchoolPersonalDraw);
                    pMy.SetEPointChangeCount(p.m_iEPointChangeCount);

                    pMy.SetSchoolWin(p.m_iSchoolWin);
                    pMy.SetSchoolLose(p.m_iSchoolLose);
                    pMy.SetSchoolDraw(p.m_iSchoolDraw);

                    
                    // The profile object is changed in place. When a baby still has to be created,
                    // this block is skipped and earlier profile values stay as they were.
                    BabyProfile pBabyPf = pMy.GetBabyProfile();
                    if (p.m_bIsNeedBabyCreate == 0)
                    {
                        // Serial, sex, happiness, name and constellation are applied before the
                        // costume check, because that check reads the sex just stored.
                        pBabyPf.m_iSerial   = p.m_iBabySerial;
                        pBabyPf.m_eSex      = (define.eSex)p.m_iBabySex;
                        pBabyPf.m_iHappy    = p.m_iHappy;
                        pBabyPf.m_pName     = p.m_BabyName;
                        pBabyPf.m_iConstellCode = p.m_iConstellCode;
                        // The received costume is kept only if IsEnableEquipItemFromSex accepts it
                        // for the baby's sex. Otherwise INVALID_VALUE marks the costume slot as
                        // empty, so a costume that does not fit the sex never stays equipped.
                        if (m_pFW.IsEnableEquipItemFromSex (pBabyPf.m_eSex, p.m_iEquipCostume))
                             pBabyPf.m_iEquipCostume = p.m_iEquipCostume;
                        else pBabyPf.m_iEquipCostume = define.INVALID_VALUE;

                        // Stats are stored through the eStat indices. The wire order (health, int,
                        // ten, charm) does not have to match the array layout.
                        pBabyPf.m_iStat[(int)define.eStat.STAT_HEALTH] = p.m_iHealth;
                        pBabyPf.m_iStat[(int)define.eStat.STAT_INT] = p.m_iInt;
                        pBabyPf.m_iStat[(int)define.eStat.STAT_TENA] = p.m_iTen;
                        pBabyPf.m_iStat[(int)define.eStat.STAT_CHARM] = p.m_iCharm;

                        // Nutrients are stored as floats in the fixed slots 0 to 4: protein, fat,
                        // carbo, vitamin, mineral. The granulation and visit handlers below rely
                        // on the same slot order.
                        pBabyPf.m_fNutri[0] = p.m_iProtein;
                        pBabyPf.m_fNutri[1] = p.m_iFat;
                        pBabyPf.m_fNutri[2] = p.m_iCarbo;
                        pBabyPf.m_fNutri[3] = p.m_iVitamin;
                        pBabyPf.m_fNutri[4] = p.m_iMineral;

                        // The copy runs from the last need down to 0. Each index is written
                        // independently, so the direction has no effect on the result.
                        for (int i=(int)define.eNeed.NUM_OF_NEED-1; i>=0; --i)
                            pBabyPf.m_iAddHeartTime[i] = p.m_iAddHeartTime[i];

                        // The four flow timers are copied as 64-bit values straight from the
                        // reply.
                        pBabyPf.m_lFlowAwakenSec = p.m_lFlowAwakenSec;
                        pBabyPf.m_lFlowMealSec   = p.m_lFlowMealSec;
                        pBabyPf.m_lFlowExcretSec = p.m_lFlowExcretSec;
                        pBabyPf.m_lFlowCleanSec  = p.m_lFlowCleanSec;

                        // The granulation alarm is set up only when a baby exists, and only after
                        // its heart times and flow timers have been stored.
                        m_pFW.SetupGranulationAlarm();
                    } // if (!p.m_bIsNeedBabyCreate)

                    // Every prop slot goes to the User under its index cast to eProp, so wire slot
                    // e is treated as prop e whatever type m_e carries.
                    for (int e=0; e<define.Max.PROP; ++e)
                        pMy.SetProp ((define.eProp)e, p.m_Prop[e]);

                    // Existing schedules are cleared first so the snapshot replaces the local
                    // schedules instead of adding to them.
                    pMy.ClearPropSchedules ();
                    for (int e=0; e<define.Max.PROP; ++e)
                    {
                        for (int s=0; s<define.Max.SCHEDULE; ++s)
                        {
                            res_game_data_s_u._PropSchedule ps = p.m_Schedule[e,s];
                            // A row index of -1 ends that prop's list. break leaves only the inner
                            // loop, so later slots of the same prop are ignored while the next
                            // prop is still scanned. For example, rows 5, -1, 7 yield only row 5.
                            if (-1 == ps.m_iRowIndex)
                                break;

                            // A fresh PropSchedule is built for each entry, so the stored
                            // schedules do not share objects with the reply's grid.
                            PropSchedule pSchedule = new PropSchedule();
                            pSchedule.m_eProp = (define.eProp)e;
                            // Remaining seconds arrive as an int and are kept as a float in the
                            // schedule.
                            pSchedule.m_fLeftSec = (float)ps.m_iLeftSec;
                            pSchedule.m_iCode = ps.m_iCode;
                            pSchedule.m_iRowIndex = ps.m_iRowIndex;
                            pMy.AddPropSchedule ((define.eProp)e, pSchedule);
                        } // for (s)
                    } // for (e)
                    
                    // Fridge purchase count and new-mail count are applied last among the plain
                    // values, before the tutorial logic.
                    pMy.SetRefriCapacityBuyCount(p.m_iRefriBuyCount);
                    pMy.SetNewMailCount(p.m_iNewMailCount);

                    // 튜토리얼!.
                    define.eTutoStep eStep = pMy.GetTutoStep();
                    // Tutorial handling runs only while the step is below NUM_OF_TUTOSTEP. A step
                    // at or above it skips TutoCtrl entirely.
                    if (eStep < define.eTutoStep.NUM_OF_TUTOSTEP /*튜토리얼 끝나기전 최대값.*/)
                    {
                        // The controller comes from the framework and is started with Init in both
                        // branches below.
                        TutoCtrl pTc = m_pFW.GetTuto ();

                        // At step 0 with an existing baby, the controller jumps straight to step 1
                        // and a tuto-finish request with next step 1 is sent. Any other
                        // combination, such as step 0 while a baby still has to be created, starts
                        // the controller at the stored step.
                        if (eStep == define.eTutoStep.TUTO_STEP_0
                        &&  p.m_bIsNeedBabyCreate == 0) {
                            // 튜토리얼 스텝1 로 표시.
                            pTc.Init(define.eTutoStep.TUTO_STEP_1);
                            // 서버에 튜토1 이 되었음을 보낸다.
                            req_tuto_finish_u_s pSend = req_tuto_finish_u_s.GetInstance();
                            // The credentials for the request come from Preference, not from this
                            // reply.
                            pSend.m_pAccount            = Preference.GetAccountId ();
                            pSend.m_pPassword           = Preference.GetAccountPw ();
                            pSend.m_bNextTutoStep   = 1;
                            // The request is sent from inside the reply handler, so its answer
                            // arrives later through the tuto-finish branch of this switch.
                            Send_req_tuto_finish_u_s (pSend);
                        }
                        else {
                            pTc.Init(eStep);
                        }
                    } // if (eStep < define.eTutoStep.NUM_OF_TUTOSTEP/*튜토리얼 끝나기전 최대값.*/)

                    // Happy and prop alarms are set up after every successful snapshot, unlike the
                    // granulation alarm, which needs a baby.
                    m_pFW.SetupHappyAlarm();
                    m_pFW.SetupPropAlarm();
                } // if 
                else
                { 
                    // A failed snapshot is fatal: the popup's OK quits the application.
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.HAPPEN_ERROR + bMsg,
                        MsgBoxUI.eBtnType.OK,
                        delegate() { Application.Quit(); }, null
                    );
                }

                // The reply is forwarded only after all User and profile updates, so listeners see
                // the applied state.
                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Baby creation. A success payload repeats the baby block of the game-data reply, followed
        // by the player nickname, and overwrites the profile directly. Unlike the snapshot, the
        // costume is stored without the sex check.
        case prot.ru.game.PROT_RES_CREATE_BABY:
            {
                res_create_baby_s_u p = res_create_baby_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    // Parse.
                    p.m_BabyName    = Func.RemoveNullChar(pReader.ReadUniString(13));
                    p.m_iBabySerial = pReader.ReadInt();
                    p.m_iBabySex    = pReader.ReadInt();
                    p.m_iHappy      = pReader.ReadInt();
                    p.m_iConstellCode = pReader.ReadInt();
                    p.m_iEquipCostume = pReader.ReadInt();

                    p.m_iHealth     = pReader.ReadInt();
                    p.m_iInt        = pReader.ReadInt();
                    p.m_iTen        = pReader.ReadInt();
                    p.m_iCharm      = pReader.ReadInt();

                    p.m_iProtein    = pReader.ReadInt();
                    p.m_iFat        = pReader.ReadInt();
                    p.m_iCarbo      = pReader.ReadInt();
                    p.m_iVitamin    = pReader.ReadInt();
                    p.m_iMineral    = pReader.ReadInt();

                    // define.Max.NEED heart-time ints are read; the reverse copy below moves
                    // NUM_OF_NEED of them into the profile.
                    for (int i=0; i<define.Max.NEED; ++i)
                        p.m_iAddHeartTime[i] = pReader.ReadInt ();

                    p.m_lFlowAwakenSec  = pReader.ReadLong();
                    p.m_lFlowMealSec    = pReader.ReadLong();
                    p.m_lFlowExcretSec  = pReader.ReadLong();
                    p.m_lFlowCleanSec   = pReader.ReadLong();

                    // Here the nickname comes after the timers, at the end of the payload, and it
                    // is 19 wide like the snapshot nickname.
                    p.m_pPlayerNickName = Func.RemoveNullChar(pReader.ReadUniString(19));

                    // 갱신.
                    User pMy = m_pFW.GetMy();
                    // The profile is overwritten field by field, so values this reply does not
                    // carry, such as any prior equipment state, are replaced only by what follows.
                    BabyProfile pBabyPf = pMy.GetBabyProfile();
                    pBabyPf.m_pName             = p.m_BabyName;
                    pBabyPf.m_iSerial           = p.m_iBabySerial;
                    pBabyPf.m_eSex              = (define.eSex)p.m_iBabySex;
                    pBabyPf.m_iHappy            = p.m_iHappy;
                    pBabyPf.m_iConstellCode     = p.m_iConstellCode;
                    // The costume is copied as received, with no IsEnableEquipItemFromSex check.
                    pBabyPf.m_iEquipCostume     = p.m_iEquipCostume;

                    pBabyPf.m_iStat[(int)define.eStat.STAT_HEALTH] = p.m_iHealth;
                    pBabyPf.m_iStat[(int)define.eStat.STAT_INT] = p.m_iInt;
                    pBabyPf.m_iStat[(int)define.eStat.STAT_TENA] = p.m_iTen;
                    pBabyPf.m_iStat[(int)define.eStat.STAT_CHARM] = p.m_iCharm;

                    pBabyPf.m_fNutri[0]         = p.m_iProtein;
                    pBabyPf.m_fNutri[1]         = p.m_iFat;
                    pBabyPf.m_fNutri[2]         = p.m_iCarbo;
                    pBabyPf.m_fNutri[3]         = p.m_iVitamin;
                    pBabyPf.m_fNutri[4]         = p.m_iMineral;

                    for (int i=(int)define.eNeed.NUM_OF_NEED-1; i>=0; --i)
                        pBabyPf.m_iAddHeartTime[i] = p.m_iAddHeartTime[i];

                    pBabyPf.m_lFlowAwakenSec    = p.m_lFlowAwakenSec;
                    pBabyPf.m_lFlowMealSec      = p.m_lFlowMealSec;
                    pBabyPf.m_lFlowExcretSec    = p.m_lFlowExcretSec;
                    pBabyPf.m_lFlowCleanSec     = p.m_lFlowCleanSec;

                    // The nickname chosen during creation is applied to the User together with the
                    // baby.
                    pMy.SetNickName (p.m_pPlayerNickName);

                    // Granulation and happy alarms are rebuilt because the new baby's timers and
                    // happiness were just stored.
                    m_pFW.SetupGranulationAlarm ();

                    m_pFW.SetupHappyAlarm ();
                } // if
                else if(p.m_eRes == define.eResult.FAIL_WRONG_WORD)
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopAlertMsgBox (
                        pText.m_Text.WRONG_WORD,
                        AlertMsgBoxUI.eBtnType.OK,
                        delegate() { UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false); }, null
                        );
                }
                else
                { 
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.CANNOT_USE_WORD_IN_NAME,
                        MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                // Recv runs for every result, so the creation UI can react to failure codes
                // through m_eRes.
                m_pFW.Recv(bGroup, bMsg, p);
                
            }
            break;

        // Equip change. Success carries the item code, the slot type and all four recalculated
        // stats. The stats replace the profile values outright; they are not added.
        case prot.ru.game.PROT_RES_EQUIP_CHANGE:
            {
                Debug.Log("res_equip_change_s_u");
                res_equip_change_s_u p = res_equip_change_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    // The wire order here is item code, slot type, then health, int, charm, ten.
                    // This differs from the snapshot order of health, int, ten, charm.
                    p.m_iEquipItemCode  = pReader.ReadInt();
                    p.m_eEquip          = (define.eEquip)pReader.ReadInt();
                    p.m_iHealth         = pReader.ReadInt();
                    p.m_iInt            = pReader.ReadInt();
                    p.m_iCharm          = pReader.ReadInt();
                    p.m_iTen            = pReader.ReadInt();

                    // 갱신.
                    User pMy = m_pFW.GetMy();
                    BabyProfile pBabyPf = pMy.GetBabyProfile();
                    // The stats are stored through their eStat indices, so the different wire
                    // order does not affect where each value lands.
                    pBabyPf.m_iStat[(int)define.eStat.STAT_HEALTH] = p.m_iHealth;
                    pBabyPf.m_iStat[(int)define.eStat.STAT_INT] = p.m_iInt;
                    pBabyPf.m_iStat[(int)define.eStat.STAT_CHARM] = p.m_iCharm;
                    pBabyPf.m_iStat[(int)define.eStat.STAT_TENA] = p.m_iTen;
                    
                    // Only COSTUME updates equipment. Any other slot type logs a warning and
                    // leaves the equipment as it was, although the stats above were already
                    // applied.
                    switch (p.m_eEquip)
                    {
                    case define.eEquip.COSTUME: 
                        pBabyPf.m_iEquipCostume = p.m_iEquipItemCode;
                        break;

                    default: Debug.LogWarning ("Unknown equip type!"); break;
                    }
                } // if (p.m_eRes == define.eResult.SUCCESS)
                else
                {
                    // Failure shows RADICAL_BABY followed by the message id in brackets, for
                    // example "(12)". Its OK only closes the box.
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.RADICAL_BABY + "(" + bMsg + ")", MsgBoxUI.eBtnType.OK,
                        delegate () { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Granulation, the player's own care action. The reply carries absolute new values. The
        // handler derives each delta for the result animation by subtracting the client's current
        // value before overwriting it, then consumes the used items and queues a timed animation.
        case prot.ru.game.PROT_RES_GRANULATION:
            {
                Debug.Log("res_granulation_s_u");
                res_granulation_s_u p = res_granulation_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    // Parse.
                    p.m_eNeed= (define.eNeed)pReader.ReadInt();

                    // define.Max.INRVEN item codes follow, one per used item slot. INVALID_VALUE
                    // marks an empty slot and is skipped during consumption.
                    for (int i=0; i<define.Max.INRVEN; ++i)
                        p.m_iCode[i] = pReader.ReadInt();

                    // Level, exp and coin totals come first. The reward coin is the amount the
                    // animation later adds.
                    p.m_iLv     = pReader.ReadInt();
                    p.m_iExp    = pReader.ReadInt();
                    p.m_iTotalCoin = pReader.ReadInt();
                    p.m_iRewardCoin= pReader.ReadInt();

                    p.m_iHappy  = pReader.ReadInt();

                    p.m_iHealth = pReader.ReadInt();
                    p.m_iInt    = pReader.ReadInt();
                    p.m_iTen    = pReader.ReadInt();
                    p.m_iCharm  = pReader.ReadInt();

                    p.m_iProtein= pReader.ReadInt();
                    p.m_iFat    = pReader.ReadInt();
                    p.m_iCarbo  = pReader.ReadInt();
                    p.m_iVitamin= pReader.ReadInt();
                    p.m_iMineral= pReader.ReadInt();

                    // A single heart-time int is sent here, unlike the per-need array of the
                    // snapshot. It is stored at the index of m_eNeed.
                    p.m_iAddHeartTime = pReader.ReadInt();

                    p.m_lFlowAwakenSec  = pReader.ReadLong();
                    p.m_lFlowMealSec    = pReader.ReadLong();
                    p.m_lFlowExcretSec  = pReader.ReadLong();
                    p.m_lFlowCleanSec   = pReader.ReadLong();

                    // The dropped item code and the elapsed seconds at heart time are read to keep
                    // the reader aligned and are passed on in the reply.
                    p.m_iDropItem       = pReader.ReadInt();

                    p.m_iFlowSecAtHeartTime = pReader.ReadInt();

                    // 갱신.
                    User pUser = m_pFW.GetMy();
                    // iLv holds the client level before this reply is applied. It feeds the
                    // previous nutrient percentage below.
                    int iLv = pUser.GetLv();

                    // Deltas are taken against values the client still holds. A server level of 5
                    // with client level 4 gives iIncLv 1, and server exp 30 with client exp 80
                    // gives -50.
                    int iIncLv = p.m_iLv - pUser.GetLv();
                    int iIncExp= p.m_iExp- pUser.GetExp();
                    // The coin delta comes straight from the reward field rather than from a
                    // difference.
                    int iIncCoin=p.m_iRewardCoin;
                    int iIncHeartTime = p.m_iAddHeartTime;
                    
                    // Only the four needs listed increase their counters by one. Any other eNeed
                    // leaves every counter unchanged.
                    switch (p.m_eNeed)
                    {
                    case define.eNeed.CLEAN : pUser.SetCleanCount(pUser.GetCleanCount() + 1); break;
                    case define.eNeed.MEAL  : pUser.SetMealCount(pUser.GetMealCount() + 1); break;
                    case define.eNeed.SLEEP : pUser.SetSleepCount(pUser.GetSleepCount() + 1); break;
                    case define.eNeed.TOILET: pUser.SetToiletCount(pUser.GetToiletCount() + 1); break;
                    }

                    BabyProfile pBabyPf = pUser.GetBabyProfile();
                    // The previous happiness and the previous nutrient percentage must be captured
                    // before the new values overwrite the profile.
                    pBabyPf.m_iPrevHappy       = pBabyPf.m_iHappy;
                    // The percentage compares the current average nutrient with the level's
                    // maximum. An average of 40 against a maximum of 80 gives 50.0.
                    pBabyPf.m_fPrevNutriPercent= 100.0f * pBabyPf.GetAverNutris() / m_pFW.GetMaxNutri (iLv);

                    // Happiness delta: a server value of 70 against a client value of 55 gives 15.
                    int iIncHappy = p.m_iHappy - pBabyPf.m_iHappy;

                    // Each stat delta must be computed before the assignments that follow.
                    // Reversing the order would make every delta zero.
                    int iIncHealth = p.m_iHealth - pBabyPf.m_iStat[(int)define.eStat.STAT_HEALTH];
                    int iIncInt    = p.m_iInt    - pBabyPf.m_iStat[(int)define.eStat.STAT_INT];
                    int iIncCharm  = p.m_iCharm  - pBabyPf.m_iStat[(int)define.eStat.STAT_CHARM];
                    int iIncTen    = p.m_iTen    - pBabyPf.m_iStat[(int)define.eStat.STAT_TENA];
                    pBabyPf.m_iStat[(int)define.eStat.STAT_HEALTH] = p.m_iHealth;
                    pBabyPf.m_iStat[(int)define.eStat.STAT_INT] = p.m_iInt;
                    pBabyPf.m_iStat[(int)define.eStat.STAT_TENA] = p.m_iTen;
                    pBabyPf.m_iStat[(int)define.eStat.STAT_CHARM] = p.m_iCharm;
                    
                    // The old nutrient values are kept as locals and handed to the
                    // GranulationAction, because the profile is overwritten right after.
                    float fPrevProtein = pBabyPf.m_fNutri[0];
                    float fPrevFat     = pBabyPf.m_fNutri[1];
                    float fPrevCarbo   = pBabyPf.m_fNutri[2];
                    float fPrevVitamin = pBabyPf.m_fNutri[3];
                    float fPrevMineral = pBabyPf.m_fNutri[4];
                    pBabyPf.m_fNutri[0] = p.m_iProtein;
                    pBabyPf.m_fNutri[1] = p.m_iFat;
                    pBabyPf.m_fNutri[2] = p.m_iCarbo;
                    pBabyPf.m_fNutri[3] = p.m_iVitamin;
                    pBabyPf.m_fNutri[4] = p.m_iMineral;

                    // Only the heart time of the chosen need is replaced; the other needs keep
                    // theirs.
                    pBabyPf.m_iAddHeartTime[(int)p.m_eNeed] = p.m_iAddHeartTime;
                    // All four flow timers are replaced, not just the one for the chosen need.
                    pBabyPf.m_lFlowAwakenSec   = p.m_lFlowAwakenSec;
                    pBabyPf.m_lFlowMealSec     = p.m_lFlowMealSec;
                    pBabyPf.m_lFlowCleanSec    = p.m_lFlowCleanSec;
                    pBabyPf.m_lFlowExcretSec   = p.m_lFlowExcretSec;

                    // Happiness is written last, after iIncHappy was taken from the old value.
                    pBabyPf.m_iHappy = p.m_iHappy;
                    
                    // 얼집 갱신.
                    m_pFW.SetupGranulationAlarm();
                    // The granulation item table tells whether a consumed item is recyclable.
                    GranulationItemTable pTable = (GranulationItemTable)(m_pFW.GetSave(define.eSave.GRANULATION_ITEM));
                    // Consumption mirrors the server. Each used code loses one count, and a
                    // recyclable item gains one repair need. An item is removed only when both
                    // count and repair need are zero or below. For example, count 1 of a
                    // recyclable item becomes count 0 with repair need 1, so it stays in the
                    // inventory.
                    for (int i=0; i<p.m_iCode.Length; ++i)
                    {
                        if (p.m_iCode[i] == define.INVALID_VALUE)
                            continue;

                        InvenItem pItem = pUser.GetItemFromInven (p.m_iCode[i]);
                        // A code the client does not hold is logged and skipped, so the local
                        // inventory is left unchanged for that slot.
                        if (null == pItem)
                        {
                            Debug.LogError("if(null == pItem)");
                            continue;
                        }

                        --pItem.m_sCount;

                        GranulationItemTable.Profile pf = pTable.GetProfile(p.m_iCode[i]);
                        if (pf.recycle)
                            ++pItem.m_sRepairNeed;

                        if (pItem.m_sCount <= 0 && pItem.m_sRepairNeed <= 0)
                            pUser.RemoveItemFromInven(p.m_iCode[i]);
                    } // for (i)

                    // 연출.
                    var pAction = new GranulationAction { p = p, pOwner = this, pUser = pUser, iIncLv = iIncLv, iIncExp = iIncExp, iIncCoin = iIncCoin, iIncHappy = iIncHappy, iIncHealth = iIncHealth, iIncInt = iIncInt, iIncCharm = iIncCharm, iIncTen = iIncTen, fPrevProtein = fPrevProtein, fPrevFat = fPrevFat, fPrevCarbo = fPrevCarbo, fPrevVitamin = fPrevVitamin, fPrevMineral = fPrevMineral };
                    // The steps queued below form the animation, in order: a 0.5 wait; a 0.5 step
                    // that fades and resets the bar, then plays the start animation on leave;
                    // another 0.5 wait; an 8.0 step that fills the bar; a 0.5 step that plays the
                    // end animation; a 0.5 wait; a 1.0 step that adds the coin on entry and shows
                    // the result on leave; and a final 2.0 step. The values sum to 13.5.
                    DelaySequence pS = m_pFW.GetDelaySequence();
                    // 연출 대기.
                    pS.Add (0, 0.5f, null);
                    // The entry callback runs when this step begins and the leave callback when it
                    // ends, so the start animation follows the fade.
                    pS.Add (0, 0.5f,
                            pEnterCallback: delegate () {
                                FadeUI pUI = (FadeUI)UiMgr.ins.Get(eUI.FadeUI);
                                pUI.UpdateContents ();
                                pUI.StartFade (1.0f);
                                pUI.SetVisible (true);

                                SceneTopUI pTopUI = (SceneTopUI)UiMgr.ins.Get(eUI.SceneTopUI);
                                // Showing the bar, zeroing it and hiding it again resets the bar
                                // before the long step shows it.
                                pTopUI.VisibleGranulationBar(true);
                                pTopUI.RefresGranulationProgress (0.0f);
                                pTopUI.VisibleGranulationBar(false);
                            },
                            pLeaveCallback: delegate () { pAction.PlayStartAni(); }
                            );
                    pS.Add (0, 0.5f, null);
                    // Progress starts from 0 on entry, and the do-callback keeps updating the bar
                    // while the step runs.
                    pS.Add (0, 8.0f, 
                            pEnterCallback: delegate () {
                                SceneTopUI pTopUI = (SceneTopUI)UiMgr.ins.Get(eUI.SceneTopUI);
                                pTopUI.RefresGranulationProgress (0.0f);
                                pTopUI.VisibleGranulationBar(true);
                            },
                            pDoCallback: delegate (float fAccumSec, float fLimitSec) { 
                                SceneTopUI pTopUI = (SceneTopUI)UiMgr.ins.Get(eUI.SceneTopUI);
                                // The bar fraction is fAccumSec / fLimitSec. An accumulated 2
                                // against a limit of 8 gives 0.25, and 8 of 8 gives 1.0.
                                pTopUI.RefresGranulationProgress (fAccumSec / fLimitSec);
                            },
                            pLeaveCallback: delegate () {
                                // A second fade marks the end of the filling step, before the end
                                // animation is played.
                                FadeUI pUI = (FadeUI)UiMgr.ins.Get(eUI.FadeUI);
                                pUI.UpdateContents ();
                                pUI.StartFade(1.0f);
                                pUI.SetVisible (true);
                            }
                            );
                    // The end animation is played when this short step is left, not when it is
                    // entered.
                    pS.Add (0, 0.5f,
                            null, pLeaveCallback: delegate () { pAction.PlayEndAni(); }
                            );
                    pS.Add (0, 0.5f, null);
                    // The coin is added when this step begins and the result is shown when it
                    // ends, so the coin counter changes before the result appears.
                    pS.Add (0, 1.0f, 
                            pEnterCallback: delegate () { pAction.AddCoin(); },
                            pLeaveCallback: delegate () { pAction.ShowResult(); } // 정상적인 종료.
                            );
                    // The final step has an empty leave callback and only extends the sequence by
                    // its 2.0.
                    pS.Add (0, 2.0f,
                            null, pLeaveCallback: delegate () {} // 정상적인 종료.
                            );
                }
                else
                { 
                    // Failure shows RADICAL_BABY without the message id. Nothing needs undoing,
                    // because no state was changed before the result check.
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.RADICAL_BABY, MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                // Recv runs right after the steps are added, so listeners are notified before the
                // animation has played.
                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Prop process. The server starts a production entry, and the client appends a matching
        // schedule. For three specific props it also spends one repair need of the item that was
        // put in.
        case prot.ru.game.PROT_RES_PROP_PROCESS:
            {
                Debug.Log("res_prop_process_s_u");
                res_prop_process_s_u p = res_prop_process_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    // Prop type, row index, item code and remaining seconds are read in this
                    // order. The schedule-finished reply later uses the row index to find this
                    // entry.
                    p.m_eProp   = (define.eProp)pReader.ReadInt();
                    p.m_iRowIndex = pReader.ReadInt();
                    p.m_iCode   = pReader.ReadInt();
                    p.m_iLeftSec= pReader.ReadInt();

                    // 갱신!.
                    User pMy = m_pFW.GetMy();

                    // A new schedule is built from the reply and appended. Existing schedules for
                    // the prop are not cleared.
                    PropSchedule pSchedule = new PropSchedule ();
                    pSchedule.m_eProp       = p.m_eProp;
                    pSchedule.m_iRowIndex   = p.m_iRowIndex;
                    pSchedule.m_iCode       = p.m_iCode;
                    pSchedule.m_fLeftSec    = p.m_iLeftSec;
                    pMy.AddPropSchedule (p.m_eProp, pSchedule);

                    // The repair need is reduced only for these three props, and only when it is
                    // positive. A missing item or a repair need of zero is logged instead of
                    // changed.
                    if (p.m_eProp == define.eProp.DISHWASHER
                    ||  p.m_eProp == (define.eProp)0
                    ||  p.m_eProp == define.eProp.WASHER)
                    {
                        InvenItem pItem = pMy.GetItemFromInven (p.m_iCode);
                        if (null == pItem)
                        {
                            Debug.LogError("if(null == pItem)");
                        }
                        else if (pItem.m_sRepairNeed <= 0)
                        {
                            // 수리가 가능한지 우선 체크.
                            Debug.LogError("if(pItem.m_iRepairNeed <= 0)");
                        }
                        else
                        {
                            // 수리 필요수 차감.
                            --pItem.m_sRepairNeed;
                        }
                    }

                    // The prop alarm is rebuilt after the new schedule is added, whichever prop it
                    // belongs to.
                    m_pFW.SetupPropAlarm ();
                } // if 
                else
                {
                    // Failure shows RETRY with the message id in brackets, and no schedule is
                    // added.
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.RETRY + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Schedule completion or progress. A remaining time of 0 removes the schedule and grants
        // one unit of the produced item. Any other value updates the matching row's remaining
        // time. The prop's level and exp are replaced in both cases.
        case prot.ru.game.PROT_RES_PROP_SCHEDULE_IS_FINISHED:
            {
                Debug.Log("res_prop_schedule_is_finished_s_u");
                res_prop_schedule_is_finished_s_u p = res_prop_schedule_is_finished_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    // Unlike the process reply, the row index comes before the prop type here,
                    // followed by code, remaining seconds, prop level and prop exp.
                    p.m_iRowIndex   = pReader.ReadInt();
                    p.m_eProp       = (define.eProp)pReader.ReadInt();
                    p.m_iCode       = pReader.ReadInt();
                    p.m_iLeftSec    = pReader.ReadInt();
                    p.m_iPropLv     = pReader.ReadInt();
                    p.m_iPropExp    = pReader.ReadInt();

                    // 갱신.
                    User pMy = m_pFW.GetMy();
                    // For example, a remaining time of 0 for row 12 removes row 12, then either
                    // inserts the code with count 1 and repair need 0, or adds one to the existing
                    // stack.
                    if (0 == p.m_iLeftSec)
                    {
                        pMy.RemovePropSchedule(p.m_eProp, p.m_iRowIndex);
                        InvenItem pItem = pMy.GetItemFromInven(p.m_iCode);
                        if (null == pItem)
                             pMy.InsertItemToInven(p.m_iCode, 1, 0);
                        else ++pItem.m_sCount;
                    }
                    else
                    { 
                        // The schedules are turned into an array and scanned for the same row
                        // index. The first match is updated and the loop stops; with no match,
                        // nothing changes.
                        var queue = pMy.GetPropSchedule(p.m_eProp);
                        PropSchedule[] pScheduleArray = queue.ToArray ();
                        for (int i=0; i<pScheduleArray.Length; ++i)
                        { 
                            if (p.m_iRowIndex == pScheduleArray[i].m_iRowIndex)
                            {
                                pScheduleArray[i].m_fLeftSec = (float)p.m_iLeftSec;
                                break;
                            }
                        } // for (iter)
                    } // if ~ else !(p.m_iLeftSec == 0)

                    // Prop level and exp are overwritten with the server values whether or not the
                    // schedule finished.
                    var pF = pMy.GetProp(p.m_eProp);
                    pF.m_iExp = p.m_iPropExp;
                    pF.m_iLv  = p.m_iPropLv;
                } // if
                else
                { 
                    // Failure is fatal: the popup's OK quits the application.
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.HAPPEN_ERROR + bMsg,
                        MsgBoxUI.eBtnType.OK,
                        delegate() { Application.Quit(); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Slot purchase. The reply gives only the prop and the number of slots added. The coin
        // cost is not sent and is looked up locally in the slot cost table.
        case prot.ru.game.PROT_RES_BUY_SLOT:
            {
                Debug.Log("res_buy_slot_u_s");
                res_buy_slot_u_s p = res_buy_slot_u_s.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_eProp    = (define.eProp)pReader.ReadInt();
                    p.m_iAddSlot = pReader.ReadInt();

                    // 차감.
                    User pMy = m_pFW.GetMy();
                    Prop pProp = pMy.GetProp(p.m_eProp);
                    // The added slots are summed into the prop's extra-slot count before the cost
                    // lookup.
                    pProp.m_iAddSlot += p.m_iAddSlot;
                    
                    // 차감 비용 검출.
                    var pft = (PropSlotCoastTable)(m_pFW.GetSave(define.eSave.PROP_SLOT_COAST));
                    // The lookup uses the increased slot count, so the price is that of the slot
                    // just bought. Going from 1 to 2 extra slots charges the profile cost listed
                    // for 2.
                    var pf = pft.GetProfile(p.m_eProp, pProp.m_iAddSlot);
                    // The coin is reduced by the table's cost, for example 500 coins minus a cost
                    // of 120 leaves 380.
                    int iCoin = pMy.GetCoin() - pf.coast;
                    pMy.SetCoin (iCoin);
                } // if ~ else
                else
                { 
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.RETRY + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Fridge capacity purchase. The server sends totals, so the client overwrites the purchase
        // count and the coin instead of adding to them. m_iBuyCount reaches listeners only through
        // Recv.
        case prot.ru.game.PROT_RES_BUY_REFRI_CAPACITY:
            {
                Debug.Log("res_buy_refri_capacity_s_u");
                res_buy_refri_capacity_s_u p = res_buy_refri_capacity_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_iBuyCount       = pReader.ReadInt();
                    p.m_iTotalBuyCount  = pReader.ReadInt();
                    p.m_iTotalCoin      = pReader.ReadInt();

                    User pMy = m_pFW.GetMy ();
                    // The total purchase count, not the per-call count, becomes the stored value.
                    pMy.SetRefriCapacityBuyCount (p.m_iTotalBuyCount);
                    pMy.SetCoin (p.m_iTotalCoin);
                } // if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.RETRY + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Gift list page. Offset 0 clears the stored gifts. A non-zero offset equal to the stored
        // one is treated as a repeated page and skipped. Any other offset is appended after the
        // stored offset is updated.
        case prot.ru.game.PROT_RES_GIFT_LIST:
            {
                Debug.Log("res_gift_list_s_u");
                res_gift_list_s_u p = res_gift_list_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    // The offset and the entry count come before the entries, so the duplicate
                    // check can run before any entry is read.
                    p.m_iOffset = pReader.ReadInt();
                    p.m_iCount  = pReader.ReadInt();

                    User pMy = m_pFW.GetMy ();
                    // offset 처음 부터 받는 값이면 초기화.
                    if (p.m_iOffset == 0)
                        pMy.RemoveGifts ();

                    // A repeated page leaves its entries unread in pReader. This is harmless,
                    // because nothing else is read from this packet afterwards. For example, with
                    // a stored offset of 20, a reply at offset 20 is skipped, while a reply at
                    // offset 0 clears the list and refills it.
                    if (p.m_iOffset != 0
                    &&  p.m_iOffset == pMy.GetGiffOffset())
                    { // 같은 offset에 대한 리스폰스 이기에 패킷을 더 이상 파싱하지 않습니다.
                    }
                    else
                    { 
                        pMy.SetGiffOffset (p.m_iOffset);

                        // The gift count is not clamped here. A new Gift is built per entry, so
                        // the count only bounds how many records are read.
                        for (int g=0; g<p.m_iCount; ++g)
                        {
                            // 리스트 받은만큼.
                            Gift gift = new Gift ();
                            gift.m_lRowIndex= pReader.ReadLong();
                            // The title is a 129-wide wide-character field, the widest string read
                            // by this handler.
                            gift.m_pTitle   = Func.RemoveNullChar(pReader.ReadUniString(129));
                            gift.m_iItemCode= pReader.ReadInt();
                            gift.m_iItemCount = pReader.ReadInt();
                            gift.m_iCoin    = pReader.ReadInt();
                            gift.m_iCash    = pReader.ReadInt();
                            // The year is a single byte here, unlike the short year used by news
                            // and chat.
                            gift.m_bYear    = pReader.ReadByte();
                            gift.m_bMonth   = pReader.ReadByte();
                            gift.m_bDay     = pReader.ReadByte();
                            gift.m_bHour    = pReader.ReadByte();
                            gift.m_bMinute  = pReader.ReadByte();
                            // The days left come after the five date bytes and complete one gift
                            // record.
                            gift.m_iLeftDay = pReader.ReadInt();

                            pMy.AddGift (gift);
                        } // for (g)
                    } // if ~ else (p.m_iOffset != 0 && p.m_iOffset == pMy.GetGiffOffset())
                } // if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.REOPEN_UI + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Gift receipt. Success removes the gift, lowers the stored gift offset by one to match
        // the removed entry, and adds the item, coin and cash it held.
        case prot.ru.game.PROT_RES_GIFT_RECEIPT:
            {
                Debug.Log("res_gift_receipt_s_u");
                res_gift_receipt_s_u p = res_gift_receipt_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    // The row index is 64-bit and identifies the gift to remove.
                    p.m_lRowIndex   = pReader.ReadLong();
                    p.m_iItemCode   = pReader.ReadInt();
                    p.m_iItemCount  = pReader.ReadInt();
                    p.m_iCoin       = pReader.ReadInt();
                    p.m_iCash       = pReader.ReadInt();

                    // 반영.
                    User pMy = m_pFW.GetMy ();
                    pMy.RemoveGift (p.m_lRowIndex);
                    pMy.SetGiffOffset (pMy.GetGiffOffset()-1);

                    // 인벤/코인/캐쉬.
                    if (p.m_iItemCode != define.INVALID_VALUE)
                    {
                        // The item goes onto an existing stack or is inserted with repair need 0.
                        // Its count is cast to short for both.
                        InvenItem pItem = pMy.GetItemFromInven (p.m_iItemCode);
                        if (null != pItem)
                             pItem.m_sCount += (short)p.m_iItemCount;
                        else pMy.InsertItemToInven (p.m_iItemCode, (short)p.m_iItemCount, 0);
                    }

                    // Coin and cash are added as deltas here, unlike purchases, which set the
                    // server totals.
                    pMy.SetCoin (pMy.GetCoin() + p.m_iCoin);
                    pMy.SetCash (pMy.GetCash() + p.m_iCash);
                } // if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.RETRY + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Item purchase. All fields are read before the result check, so every result carries the
        // same payload. The failure branches rely on m_iCode and m_iLeftCoolTime having been read.
        case prot.ru.game.PROT_RES_ITEM_BUY:
            {
                Debug.Log("res_item_buy_s_u");
                res_item_buy_s_u p = res_item_buy_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();
                p.m_iLeftCoolTime = pReader.ReadInt();
                p.m_iCode = pReader.ReadInt();
                p.m_iCount = pReader.ReadInt();
                p.m_iDiscountItemCode = pReader.ReadInt();
                p.m_iDiscountItemCount = pReader.ReadInt();
                p.m_iTotalCoin = pReader.ReadInt();
                p.m_iTotalCash = pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    User pMy = m_pFW.GetMy();
                    // The bought items are added to an existing stack, or inserted with repair
                    // need 0 when the code is not held.
                    if (pMy.IsExistItemFromInven(p.m_iCode))
                    { 
                        var pItem = pMy.GetItemFromInven(p.m_iCode);
                        pItem.m_sCount += (short)p.m_iCount;
                    }
                    else
                    { 
                        pMy.InsertItemToInven(p.m_iCode, (short)p.m_iCount, 0);
                    }

                    // The discount item, if held, is reduced by the used count. It is removed when
                    // both count and repair need are zero or below. If it is not held, nothing
                    // happens.
                    if (pMy.IsExistItemFromInven(p.m_iDiscountItemCode))
                    {
                        var pItem = pMy.GetItemFromInven(p.m_iDiscountItemCode);
                        pItem.m_sCount -= (short)p.m_iDiscountItemCount;
                        if (pItem.m_sCount <= 0 && pItem.m_sRepairNeed <= 0)
                            pMy.RemoveItemFromInven(p.m_iDiscountItemCode);
                    }

                    // Coin and cash are set to the server totals, so earlier local changes are
                    // overwritten.
                    pMy.SetCoin (p.m_iTotalCoin);
                    pMy.SetCash (p.m_iTotalCash);

                    // 아이템 구매제한.
                    if (p.m_iLeftCoolTime > 0)
                    {
                        // A positive cooldown either registers a new buy cooldown for the code or
                        // refreshes the remaining time of the existing one.
                        var pItemCool = pMy.GetItemCoolTimeFrom(p.m_iCode);
                        if (null == pItemCool)
                        { 
                            // A new entry is tagged ITEMCOOL_BUY, so it is tracked apart from use
                            // cooldowns.
                            pItemCool = new ItemCoolTime();
                            pItemCool.m_eIcc = define.eItemCooltimeCategory.ITEMCOOL_BUY;
                            pItemCool.m_iCode = p.m_iCode;
                            pItemCool.m_fLeftSec = p.m_iLeftCoolTime;
                            pMy.AddItemCoolTime(pItemCool);
                        }
                        else
                        {
                            pItemCool.m_fLeftSec = p.m_iLeftCoolTime;
                        }
                    }
                    
                    // The success popup is shown only after inventory, currency and cooldown are
                    // all updated.
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.FINISH_ITEM_BUY, MsgBoxUI.eBtnType.OK,
                        delegate() { 
                            MsgBoxUI.ins.SetVisible(false); 
                        }, null
                        );
                } // if
                else if(p.m_eRes == define.eResult.FAIL_BUY_DIABLE_PPL)
                {
                    // FAIL_BUY_DIABLE_PPL shows CANT_BUY_ITEM_MORE in the alert box.
                    Text pText = m_pFW.GetText();
                    m_pFW.PopAlertMsgBox (
                        pText.m_Text.CANT_BUY_ITEM_MORE, AlertMsgBoxUI.eBtnType.OK,
                        delegate() {
                            UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false); 
                        }, null
                        );
                }
                else if(p.m_eRes == define.eResult.FAIL_CAN_USE_AFTER_MORE_TIME_FLOW)
                {
                    // On a cooldown failure the message names the item from the item table and the
                    // remaining time formatted from m_iLeftCoolTime.
                    ItemTable itemTable = (ItemTable)m_pFW.GetSave(define.eSave.ITEM);
                    ItemTable.Profile itemProfile = itemTable.GetProfile(p.m_iCode);
                    Text desc = m_pFW.GetText();
                    // The localized day, hour, minute and second words are passed to the formatter
                    // for its unit labels.
                    string time = Func.GetDayHourMinSecFromSec_Max2(p.m_iLeftCoolTime, desc.m_Text.DAY, desc.m_Text.HOUR, desc.m_Text.MINUTE, desc.m_Text.SECOND);
                    // GetParamString fills the CAN_BUY_ITEM_AFTER_TIME template with the item name
                    // and the formatted time.
                    string addStr = desc.GetParamString(desc.m_Text.CAN_BUY_ITEM_AFTER_TIME, itemProfile.name, time);
                    m_pFW.PopAlertMsgBox(
                        addStr, AlertMsgBoxUI.eBtnType.OK,
                        delegate() { UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false); }, null
                        );
                }
                else
                { 
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.RETRY + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK, 
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }
                    
                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;
        // Inventory page. Entries are decoded into the reply's array, then inserted into the User.
        // A full page triggers a request for the next one.
        case prot.ru.game.PROT_RES_INVEN:
            {
                Debug.Log("res_inven_s_u");
                // The wait overlay is hidden when a page arrives and shown again below if another
                // page is requested.
                UiMgr.ins.SetVisible(eUI.NetWaitUI, false); 

                res_inven_s_u p = res_inven_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_iOffset = pReader.ReadInt();
                    p.m_iCount  = pReader.ReadInt();
                    // Only the clamped number of entries is read. With a capacity of 100, a count
                    // of 150 reads 100 entries and a count of -1 reads none.
                    p.m_iCount  = ClampCount(p.m_iCount, p.m_Item.Length);
                    for (int i=0; i<p.m_iCount; ++i)
                    {
                        // Each record is a code as int, a count as short and a repair need as
                        // short, eight bytes of fields per item.
                        InvenItem pItem = p.m_Item[i];
                        pItem.m_iCode = pReader.ReadInt();
                        pItem.m_sCount= pReader.ReadShort();
                        pItem.m_sRepairNeed = pReader.ReadShort();
                    } // for (i)
                    
                    User pMy = m_pFW.GetMy();

                    // offset 처음 부터 받는 값이면 초기화.
                    if (p.m_iOffset == 0) 
                        pMy.RemoveItemsFromInven();

                    // Every entry is inserted. This handler does not skip repeated offsets, unlike
                    // the list handlers above.
                    for (int i=0; i<p.m_iCount; ++i)
                    {
                        InvenItem pItem = p.m_Item[i];
                        pMy.InsertItemToInven(pItem.m_iCode, pItem.m_sCount, pItem.m_sRepairNeed);
                    } // for (i)

                    //preset item 23개 이상이므로 99개를 기준으로 다음 데이터 받아오기로 수정
                    if(p.m_iCount >= define.MAX_REQ_INVEN_ITEM)
                    {
                        // The next-page request carries the stored credentials from Preference.
                        req_inven_u_s pSend = req_inven_u_s.GetInstance();
                        pSend.m_pAccount = Preference.GetAccountId();
                        pSend.m_pPassword = Preference.GetAccountPw();
                        // m_iOffset on the request object is advanced by one page from whatever
                        // value it already held.
                        pSend.m_iOffset += define.MAX_REQ_INVEN_ITEM;
                        Send_req_inven_u_s(pSend);
                        // The overlay comes back while the next page is pending and is hidden
                        // again when it arrives.
                        UiMgr.ins.SetVisible(eUI.NetWaitUI, true); 
                    }
                } // if 
                else
                { 
                    // A failed inventory load is fatal: the popup's OK quits the application.
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.HAPPEN_ERROR + bMsg,
                        MsgBoxUI.eBtnType.OK,
                        delegate() { Application.Quit(); }, null
                    );
                }

                // Recv runs for every page, including pages after which another request was sent.
                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;
        // Mail header page. It uses the same paging rule: offset 0 clears, a repeated non-zero
        // offset skips, and anything else appends.
        case prot.ru.game.PROT_RES_MAIL:
            {
                Debug.Log("res_mail_header_s_u");
                res_mail_header_s_u p = res_mail_header_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    // The requested mail kind is read before the offset and count.
                    p.m_eReq    = (define.eMail)pReader.ReadInt();
                    p.m_iOffset = pReader.ReadInt();
                    p.m_iCount  = pReader.ReadInt();
                    // The count is clamped to the reply's mail array before any header is read.
                    p.m_iCount  = ClampCount(p.m_iCount, p.m_Mail.Length);
                    for (int i=0; i<p.m_iCount; ++i)
                    {
                        MailHeader pMail= p.m_Mail[i];
                        pMail.m_lRowIndex= pReader.ReadLong();
                        pMail.m_eMail   = (define.eMail)pReader.ReadInt();
                        pMail.m_lFrom   = pReader.ReadLong();
                        pMail.m_lTo     = pReader.ReadLong();
                        // The sender name is 19 wide and the subject 149 wide, both wide-character
                        // fields.
                        pMail.m_pFromName = Func.RemoveNullChar(pReader.ReadUniString(19));
                        pMail.m_pSubject= Func.RemoveNullChar(pReader.ReadUniString(149));
                        pMail.m_bIsGet  = pReader.ReadByte();
                        pMail.m_bIsRead = pReader.ReadByte();
                        // The read, get and flow fields complete one header record.
                        pMail.m_iFlowSec= pReader.ReadInt();
                    } // for (i)

                    // 갱신.
                    User pMy = m_pFW.GetMy();

                    // offset 처음 부터 받는 값이면 초기화.
                    if (p.m_iOffset == 0)
                        pMy.ClearMails ();

                    // A repeated page is ignored after its headers were already decoded into the
                    // reply, so the reply still holds them for Recv.
                    if (p.m_iOffset != 0
                    &&  p.m_iOffset == pMy.GetMailOffset())
                    { // 같은 offset에 대한 리스폰스 이기에 패킷을 더 이상 파싱하지 않습니다.
                    }
                    else
                    {
                        pMy.SetMailOffset(p.m_iOffset);

                        for (int i=0; i<p.m_iCount; ++i)
                        {
                            MailHeader pMailHeader = p.m_Mail[i];
                            // Each header is stored as the result of Clone rather than as the
                            // reply's own array element.
                            pMy.AddMailHeader(pMailHeader.Clone ());
                        } // for (i)
                    } // if ~ else (p.m_iOffset != 0 && p.m_iOffset == pMy.GetMailOffset())
                } // if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.REOPEN_UI + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Tutorial heart time. Success sets the flow timer of one need and rebuilds the
        // granulation alarm.
        case prot.ru.game.PROT_RES_START_HEART_TIME_FOR_TUTO:
            {
                Debug.Log("res_start_heart_time_for_tuto_s_u");
                res_start_heart_time_for_tuto_s_u p = res_start_heart_time_for_tuto_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_e           = (define.eNeed)pReader.ReadInt();
                    p.m_lFlowSec    = pReader.ReadLong();

                    User pMy = m_pFW.GetMy();
                    BabyProfile pBabyPf = pMy.GetBabyProfile();
                    // Only the timer of the named need is replaced. Any other eNeed leaves the
                    // profile unchanged, but the alarm is still rebuilt.
                    if (p.m_e == define.eNeed.SLEEP) pBabyPf.m_lFlowAwakenSec = p.m_lFlowSec;
                    else if (p.m_e == define.eNeed.MEAL)    pBabyPf.m_lFlowMealSec = p.m_lFlowSec;
                    else if (p.m_e == define.eNeed.TOILET)  pBabyPf.m_lFlowExcretSec = p.m_lFlowSec;
                    else if (p.m_e == define.eNeed.CLEAN)   pBabyPf.m_lFlowCleanSec = p.m_lFlowSec;

                    m_pFW.SetupGranulationAlarm ();
                } // if
                else
                { 
                    // Failure is fatal: the popup's OK quits the application.
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.HAPPEN_ERROR + bMsg,
                        MsgBoxUI.eBtnType.OK, 
                        delegate() { Application.Quit(); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Tutorial finish. Success stores the server's next step and hides the wait overlay.
        case prot.ru.tuto.PROT_RES_TUTO_FINISH:
            {
                Debug.Log("res_tuto_finish_s_u");
                res_tuto_finish_s_u p = res_tuto_finish_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_bNextTutoStep = pReader.ReadByte();

                    User pMy = m_pFW.GetMy();
                    // The step byte is cast to the enum and stored. The game-data handler compares
                    // this step against NUM_OF_TUTOSTEP on the next snapshot.
                    pMy.SetTutoStep ((define.eTutoStep)p.m_bNextTutoStep);

                    // The overlay is hidden only on success; on failure the fatal popup replaces
                    // it.
                    UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                } // if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.HAPPEN_ERROR + bMsg,
                        MsgBoxUI.eBtnType.OK,
                        delegate() { Application.Quit(); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Player sex change. Success applies the returned byte with the same 0 or 1 mapping as the
        // snapshot.
        case prot.ru.game.PROT_RES_PLAYER_SEX_CHANGE:
            {
                Debug.Log("res_player_sex_change_s_u");
                res_player_sex_change_s_u p = res_player_sex_change_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_bSex  = pReader.ReadByte();

                    var pMy = m_pFW.GetMy();
                    // A byte of 0 gives sex 0, and any other byte gives 1.
                    pMy.SetSex((define.eSex)((p.m_bSex == 0) ? 0 : 1));
                } // if
                else
                { 
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.HAPPEN_ERROR + bMsg,
                        MsgBoxUI.eBtnType.OK, 
                        delegate() { Application.Quit(); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Toy play. Success consumes the listed toys, puts a use cooldown on the first toy, and
        // replaces happiness, keeping the old value as the previous happiness.
        case prot.ru.game.PROT_RES_TOY_PLAY:
            {
                Debug.Log("res_toy_play_s_u");
                res_toy_play_s_u p = res_toy_play_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_iLeftCoolTime   = pReader.ReadInt();
                    // The length of the toy-code array fixes how many codes are read.
                    for (int i = 0; i < p.m_iToyItemCode.Length; ++i)
                    {
                        p.m_iToyItemCode[i] = pReader.ReadInt();
                    }
                    // Happiness is the last field read, after all toy codes.
                    p.m_iHappy          = pReader.ReadInt();

                    // 갱신!.
                    User pMy = m_pFW.GetMy ();
                    for (int i = 0; i < p.m_iToyItemCode.Length; ++i)
                    {
                        int iItem = p.m_iToyItemCode[i];
                        // Empty toy slots are marked INVALID_VALUE and skipped.
                        if (define.INVALID_VALUE == iItem)
                            continue;

                        var pItem = pMy.GetItemFromInven(iItem);
                        // Each listed toy loses one unit and is removed when count plus repair
                        // need is zero or below. For example, count 1 with repair need 0 drops to
                        // 0 and is removed.
                        --pItem.m_sCount;
                        if (pItem.m_sCount + pItem.m_sRepairNeed <= 0)
                            pMy.RemoveItemFromInven (iItem);
                        
                        // Only the first toy slot gets the use cooldown; the others are consumed
                        // without one.
                        if (i == 0)
                        {    
                            var pCool = pMy.GetItemCoolTimeFrom(iItem);
                            if (null == pCool)
                            {
                                // A new cooldown is tagged ITEMCOOL_USE, so it is tracked apart
                                // from buy cooldowns.
                                pCool = new ItemCoolTime();
                                pCool.m_eIcc = define.eItemCooltimeCategory.ITEMCOOL_USE;
                                pCool.m_iCode = iItem;
                                pCool.m_fLeftSec = p.m_iLeftCoolTime;
                                pMy.AddItemCoolTime(pCool);
                            }
                            else
                            {
                                pCool.m_fLeftSec = p.m_iLeftCoolTime;
                            }
                        }
                    }
                    BabyProfile pBabyPf = pMy.GetBabyProfile ();
                    // The old happiness is kept as the previous value before the new one is
                    // stored.
                    int iPrevHappy = pBabyPf.m_iHappy;
                    pBabyPf.m_iPrevHappy = iPrevHappy;
                    pBabyPf.m_iHappy = p.m_iHappy;

                    // The play counter grows by one for each successful play.
                    pMy.SetPlayCount (pMy.GetPlayCount() + 1);

                    // The happy alarm is rebuilt after the new happiness is stored.
                    m_pFW.SetupHappyAlarm ();
                } // if 
                else if(p.m_eRes == define.eResult.FAIL_MIN_HAPPY_LACK)
                {
                    // FAIL_MIN_HAPPY_LACK shows MIN_HAPPY_FOR_PLAY, and its OK only closes the
                    // box.
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.MIN_HAPPY_FOR_PLAY, MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }
                else if(p.m_eRes == define.eResult.FAIL_CAN_USE_AFTER_MORE_TIME_FLOW)
                {
                    // This failure carries the same payload as success. Only the first toy code
                    // and the cooldown are used, to build the wait message, and no inventory
                    // changes.
                    p.m_iLeftCoolTime = pReader.ReadInt();
                    for (int i = 0; i < p.m_iToyItemCode.Length; ++i)
                    {
                        p.m_iToyItemCode[i] = pReader.ReadInt();
                    }
                    p.m_iHappy = pReader.ReadInt();

                    ItemTable itemTable = (ItemTable)m_pFW.GetSave(define.eSave.ITEM);
                    // The item name shown is that of the first toy slot.
                    ItemTable.Profile itemProfile = itemTable.GetProfile(p.m_iToyItemCode[0]);
                    Text desc = m_pFW.GetText();
                    string time = Func.GetDayHourMinSecFromSec_Max2(p.m_iLeftCoolTime, desc.m_Text.DAY, desc.m_Text.HOUR, desc.m_Text.MINUTE, desc.m_Text.SECOND);
                    string addStr = desc.GetParamString(desc.m_Text.CAN_USE_ITEM_AFTER_TIME, itemProfile.name, time);
                    m_pFW.PopAlertMsgBox(
                        addStr, AlertMsgBoxUI.eBtnType.OK,
                        delegate() { UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false); }, null
                        );
                }
                else
                { 
                    // All other failures show RADICAL_BABY with the message id.
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.RADICAL_BABY + "(" + bMsg + ")", MsgBoxUI.eBtnType.OK, 
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Friend request. Several results carry the same request count and target serial. Success
        // marks the target as requested in both user lists, and the limit failures show alerts.
        case prot.ru.game.PROT_RES_FRIEND_REQ:
            {
                Debug.Log("res_friend_request_s_u");
                res_friend_request_s_u p = res_friend_request_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    // The request count and the target serial follow the result on success and on
                    // most failure codes.
                    p.m_iReqCount = pReader.ReadInt();
                    p.m_lTo       = pReader.ReadLong();

                    var pList = (UserList)(m_pFW.GetSave(define.eSave.USER_LIST));
                    // The entry for the target in the main user list is set to requesting only if
                    // that user is present. A null lookup means the user is not listed and is
                    // ignored.
                    var pElem = pList.GetFromUserSerial (p.m_lTo);
                    if (null != pElem) // null 이 아니면 유저리스트에 있었다는 거!. 그리고 해당 유저 검출했으니!.
                        pElem.m_eRs = define.eRelationShip.RS_FRIEND_REQING;

                    var pFindElem = pList.GetNickNameFindFromUserSerial(p.m_lTo);
                    // The nickname-search entry is updated only when it exists and its serial
                    // matches the target, so the search view can show the new state as well.
                    if (null != pFindElem && p.m_lTo == pFindElem.m_lUserSerial) // null 이 아니면 유저리스트에 있었다는 거!. 그리고 해당 유저 검출했으니!.
                        pFindElem.m_eRs = define.eRelationShip.RS_FRIEND_REQING;
                } // if
                else if(p.m_eRes == define.eResult.FAIL_MAX_FRIEND_REQ)
                {
                    // The max-request failure reads its payload but shows no popup; listeners get
                    // it through Recv.
                    p.m_iReqCount = pReader.ReadInt();
                    p.m_lTo       = pReader.ReadLong();
                } // if
                else if(p.m_eRes == define.eResult.FAIL_MAX_FRIEND_LIMIT)
                {
                    p.m_iReqCount = pReader.ReadInt();
                    p.m_lTo = pReader.ReadLong();
                    
                    Text pText = m_pFW.GetText();
                    // The MAX_FRIEND_LIMIT template is filled with define.MAX_FRIEND_COUNT.
                    string strMax = pText.GetParamString(pText.m_Text.MAX_FRIEND_LIMIT, define.MAX_FRIEND_COUNT);
                    m_pFW.PopAlertMsgBox (
                        strMax, AlertMsgBoxUI.eBtnType.OK,
                        delegate() { UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false); }, null
                    );

                }// if
                else if (p.m_eRes == define.eResult.FAIL_MAX_FRIEND_LIMIT_TO_RECVER)
                {
                    // The receiver-limit failure also carries the payload, then shows its own
                    // alert.
                    p.m_iReqCount = pReader.ReadInt();
                    p.m_lTo = pReader.ReadLong();

                    Text pText = m_pFW.GetText();
                    m_pFW.PopAlertMsgBox(
                        pText.m_Text.MAX_FRIEND_LIMIT_TO_RECVER, AlertMsgBoxUI.eBtnType.OK,
                        delegate() { UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false); }, null
                        );

                }// if
                else if(p.m_eRes == define.eResult.CHECK_FRIEND_REQ_COUNT)
                {
                    // CHECK_FRIEND_REQ_COUNT carries the payload but changes nothing here.
                    // Listeners receive it through Recv.
                    p.m_iReqCount = pReader.ReadInt();
                    p.m_lTo       = pReader.ReadLong();
                }
                else if(p.m_eRes == define.eResult.FAIL_ALREADY_FRIEND_REQUEST) {
                    // An already-sent request is only logged. It reads no payload and shows no
                    // popup.
                    Debug.Log("ALREADY_FRIEND_REQUEST");
                }// if
                else
                { 
                    // All other failures show RETRY with the message id in brackets.
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.RETRY + "(" + bMsg + ")", MsgBoxUI.eBtnType.OK,
                        delegate () { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Friend response. Success clears the related mail, and on acceptance it shows who became
        // a friend. The limit failures show an alert only when the player had accepted.
        case prot.ru.game.PROT_RES_FRIEND_RES:
            {
                // The User is fetched before the result is read, so both the success path and the
                // mail lookup can use it.
                User pUser = m_pFW.GetMy();

                Debug.Log("res_friend_respone_s_u");
                res_friend_respone_s_u p = res_friend_respone_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    // Row index, target, response byte, friend level and friend account are read
                    // in this order. The account is a 41-wide narrow field.
                    p.m_lRowIndex = pReader.ReadLong();
                    p.m_lTo = pReader.ReadLong();
                    p.m_bRespone = pReader.ReadByte();
                    p.m_iFriendLv = pReader.ReadInt();
                    p.m_pFriendAccount = Func.RemoveNullChar(pReader.ReadString(41));
                    if (p.m_bRespone == 0)
                    {   //거절
                    }
                    else
                    {   //수락
                        // On acceptance the sender's name comes from the stored mail header with
                        // that row index. The header must be looked up before it is cleared below.
                        MailHeader pMail = pUser.GetMailHeaderFromRowIndex(p.m_lRowIndex);

                        Text pText = m_pFW.GetText();
                        // FRIEND_UP is filled with the sender's name from that header.
                        string strSuccese = pText.GetParamString(pText.m_Text.FRIEND_UP, pMail.m_pFromName);
                        m_pFW.PopMsgBox(
                        strSuccese, MsgBoxUI.eBtnType.OK,
                        delegate () { MsgBoxUI.ins.SetVisible(false); }, null
                        );
                    }

                    // The mail is cleared on both acceptance and refusal.
                    pUser.ClearMailFromRowIndex(p.m_lRowIndex);
                }// if
                else if (p.m_eRes == define.eResult.FAIL_MAX_FRIEND_LIMIT)
                {
                    // These failures carry no payload. The branch reads m_bRespone from the
                    // request instance, where 1 is acceptance, and only an acceptance shows the
                    // alert.
                    req_friend_respone_u_s pSend = req_friend_respone_u_s.GetInstance();
                    if (pSend.m_bRespone == 1)
                    {
                        Text pText = m_pFW.GetText();
                        string strMax = pText.GetParamString(pText.m_Text.MAX_FRIEND_LIMIT, define.MAX_FRIEND_COUNT);
                        m_pFW.PopAlertMsgBox(
                        strMax, AlertMsgBoxUI.eBtnType.OK,
                        delegate () { UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false); }, null
                        );
                    }
                }// if
                else if (p.m_eRes == define.eResult.FAIL_MAX_FRIEND_LIMIT_TO_SENDER)
                {
                    // The sender-limit failure uses the same acceptance test with its own
                    // MAX_FRIEND_LIMIT_TO_SENDER template.
                    req_friend_respone_u_s pSend = req_friend_respone_u_s.GetInstance();
                    if (pSend.m_bRespone == 1)
                    {
                        Text pText = m_pFW.GetText();
                        string strMax = pText.GetParamString(pText.m_Text.MAX_FRIEND_LIMIT_TO_SENDER, define.MAX_FRIEND_COUNT);
                        m_pFW.PopAlertMsgBox(
                        strMax, AlertMsgBoxUI.eBtnType.OK,
                        delegate () { UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false); }, null
                        );
                    }
                }// if
                else
                {
                    Text pText = m_pFW.GetText();
                    // The fallback popup text is a literal here. Its OK refreshes the friend mail
                    // list UI and restores its scroll position before closing the box.
                    m_pFW.PopMsgBox(
                        "잠시 후\n다시 시도해주시기\n바랍니다.", MsgBoxUI.eBtnType.OK,
                        delegate () 
                        {
                            // The UI singleton is used inside the closure, so the refresh happens
                            // when the button is pressed, not when the popup opens.
                            FriendMailListUI mailUI = FriendMailListUI.ins;
                            mailUI.RefreshUserRequestList();
                            mailUI.RefreshOriginalScrollViewPos();

                            MsgBoxUI.ins.SetVisible(false);
                        }, null
                    );
                }

                // Recv runs for every result, after any popup has been requested.
                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Friend list page. Success stores the total friend count, then pages friends into the
        // User with the usual offset rule.
        case prot.ru.game.PROT_RES_FRIEND_LIST:
            {
                Debug.Log("res_friend_list_s_u ");
                res_friend_list_s_u p = res_friend_list_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    // A request byte comes first, then offset, total count and entry count.
                    p.m_bReq    = pReader.ReadByte ();
                    p.m_iOffset = pReader.ReadInt ();
                    p.m_iTotalFriendCount = pReader.ReadInt ();
                    p.m_iCount  = pReader.ReadInt ();
                    // Entries beyond the reply array's capacity are not read.
                    p.m_iCount  = ClampCount(p.m_iCount, p.m_Friend.Length);
                    for (int i=0; i<p.m_iCount; ++i)
                    {
                        Friend pFriend = p.m_Friend[i];
                        pFriend.m_lUserSerial = pReader.ReadLong();
                        // The nickname is 19 wide, the level is a byte, and the random account is
                        // 11 wide and narrow.
                        pFriend.m_pNickName = Func.RemoveNullChar(pReader.ReadUniString(19));
                        pFriend.m_bLv       = pReader.ReadByte();
                        pFriend.m_iExp      = pReader.ReadInt();
                        pFriend.m_pRandomAccount= Func.RemoveNullChar(pReader.ReadString(11));
                        pFriend.m_lAccumSecAfterLastJoin = pReader.ReadLong();
                        pFriend.m_iGranulCountToFriend   = pReader.ReadInt();
                        // Each friend carries NUM_OF_NEED remaining heart times.
                        for (int j=0; j<(int)define.eNeed.NUM_OF_NEED; ++j)
                            pFriend.m_iLeftHeartTime[j] = pReader.ReadInt ();
                    } // for (i)

                    User pMy = m_pFW.GetMy ();

                    // The total is stored before the duplicate check, so even a repeated page
                    // updates it.
                    pMy.SetTotalFriendCount (p.m_iTotalFriendCount);

                    // offset 처음 부터 받는 값이면 초기화.
                    if (p.m_iOffset == 0)
                        pMy.ClearFriends ();

                    if (p.m_iOffset != 0
                    &&  p.m_iOffset == pMy.GetFriendOffset())
                    { // 같은 offset에 대한 리스폰스 이기에 패킷을 더 이상 파싱하지 않습니다.
                    }
                    else
                    {
                        pMy.SetFriendOffset(p.m_iOffset);

                        for (int i=0; i<p.m_iCount; ++i)
                        {
                            Friend pFriend = p.m_Friend[i];
                            // Each friend is copied field by field into a new Friend, with the
                            // heart times copied element by element, so the stored friends do not
                            // share objects with the reply's array.
                            Friend f = new Friend ();
                            f.m_lUserSerial = pFriend.m_lUserSerial;
                            f.m_pNickName = pFriend.m_pNickName;
                            f.m_bLv = pFriend.m_bLv;
                            f.m_pRandomAccount = pFriend.m_pRandomAccount;
                            f.m_iExp = pFriend.m_iExp;
                            f.m_lAccumSecAfterLastJoin = pFriend.m_lAccumSecAfterLastJoin;
                            f.m_iGranulCountToFriend = pFriend.m_iGranulCountToFriend;
                            for (int j=0; j<(int)define.eNeed.NUM_OF_NEED; ++j)
                                f.m_iLeftHeartTime[j] = pFriend.m_iLeftHeartTime[j];

                            // Friends are appended in the order received.
                            pMy.AddFriend (f);
                        } // for (i)
                    } // if ~ else (p.m_iOffset != 0 && p.m_iOffset == pMy.GetFriendOffset())
                } // if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.REOPEN_UI + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Friend delete. Success removes the friend by serial and lowers the total locally instead
        // of reading a new total. For example, 10 friends become 9.
        case prot.ru.game.PROT_RES_FRIEND_DEL:
            {
                Debug.Log("res_friend_delete_s_u");
                res_friend_delete_s_u p = res_friend_delete_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_lFriendUserSerial = pReader.ReadLong();

                    User pMy = m_pFW.GetMy ();
                    pMy.ClearFriendFromUserSerial (p.m_lFriendUserSerial);
                    // The decrement runs even if the serial was not in the local list.
                    pMy.SetTotalFriendCount(pMy.GetTotalFriendCount() - 1);
                } // if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.RETRY + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Friend visit. Success fills the friend-visit object with the visited user's serial, the
        // baby block when present, and all prop slots.
        case prot.ru.game.PROT_RES_FRIEND_VISIT:
            {
                res_friend_visit_s_u p = res_friend_visit_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_lFriendUserSerial   = pReader.ReadLong();

                    // The baby block is always on the wire, so all its fields are read even when
                    // no baby exists.
                    p.m_bIsExistBaby        = pReader.ReadByte ();
                    p.m_BabyName            = Func.RemoveNullChar(pReader.ReadUniString(13));
                    p.m_iBabySerial         = pReader.ReadInt ();
                    p.m_iBabySex            = pReader.ReadInt ();
                    p.m_iConstellCode       = pReader.ReadInt();
                    p.m_iEquipCostume       = pReader.ReadInt();

                    p.m_iHealth             = pReader.ReadInt ();
                    p.m_iInt                = pReader.ReadInt ();
                    p.m_iTen                = pReader.ReadInt ();
                    p.m_iCharm              = pReader.ReadInt ();

                    p.m_iProtein            = pReader.ReadInt ();
                    p.m_iFat                = pReader.ReadInt ();
                    p.m_iCarbo              = pReader.ReadInt ();
                    p.m_iVitamin            = pReader.ReadInt ();
                    p.m_iMineral            = pReader.ReadInt ();

                    // Prop slots use the same four-int layout as the game-data reply.
                    for (int e=0; e<define.Max.PROP; ++e)
                    {
                        Prop pProp = p.m_Prop[e];

                        pProp.m_e       = (define.eProp)pReader.ReadInt ();
                        pProp.m_iLv     = pReader.ReadInt ();
                        pProp.m_iExp    = pReader.ReadInt ();
                        pProp.m_iAddSlot= pReader.ReadInt ();
                    } // for (e)

                    // 갱신.
                    FriendVisit pVisit = m_pFW.GetFriendVisit();
                    // The serial is stored first so the visit object identifies whose data
                    // follows.
                    pVisit.SetUserSerial(p.m_lFriendUserSerial);

                    BabyProfile pBabyPf = pVisit.GetBabyProfile ();
                    // The baby fields are applied only when the flag is exactly 1. Otherwise the
                    // visit profile keeps its earlier values. Happiness and timers are not part of
                    // this reply.
                    if (p.m_bIsExistBaby == 1)
                    { 
                        pBabyPf.m_iSerial           = p.m_iBabySerial;
                        pBabyPf.m_eSex              = (define.eSex)p.m_iBabySex;
                        pBabyPf.m_iConstellCode     = p.m_iConstellCode;

                        // The costume is checked against the sex just stored, as in the snapshot,
                        // and cleared to INVALID_VALUE when it does not fit.
                        if (m_pFW.IsEnableEquipItemFromSex(pBabyPf.m_eSex, p.m_iEquipCostume))
                             pBabyPf.m_iEquipCostume = p.m_iEquipCostume;
                        else pBabyPf.m_iEquipCostume = define.INVALID_VALUE;

                        pBabyPf.m_pName             = p.m_BabyName;

                        // Raw indices are used here instead of eStat: health 0, int 1, ten 3,
                        // charm 2.
                        pBabyPf.m_iStat[0]          = p.m_iHealth;
                        pBabyPf.m_iStat[1]          = p.m_iInt;
                        pBabyPf.m_iStat[3]          = p.m_iTen;
                        pBabyPf.m_iStat[2]          = p.m_iCharm;

                        pBabyPf.m_fNutri[0]         = p.m_iProtein;
                        pBabyPf.m_fNutri[1]         = p.m_iFat;
                        pBabyPf.m_fNutri[2]         = p.m_iCarbo;
                        pBabyPf.m_fNutri[3]         = p.m_iVitamin;
                        pBabyPf.m_fNutri[4]         = p.m_iMineral;
                    } // if

                    // All prop slots are replaced, whether or not a baby exists.
                    for (int e=0; e<define.Max.PROP; ++e)
                        pVisit.SetProp ((define.eProp)e, p.m_Prop[e]);
                } // if
                else
                { 
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.RETRY + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK, 
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Friend granulation. The reply carries increments rather than totals. They are added to
        // the friend's baby in the visit profile, followed by the same item consumption and 13.5 s
        // animation as the player's own granulation.
        case prot.ru.game.PROT_RES_FRIEND_GRANUL:
            {
                Debug.Log("res_friend_granulation_s_u");
                res_friend_granulation_s_u p = res_friend_granulation_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    // Parse.
                    p.m_lFriendUserSerial = pReader.ReadLong();
                    // The need selects which of the friend's heart times is zeroed.
                    p.m_eNeed = (define.eNeed)pReader.ReadInt();

                    for (int i=0; i<define.Max.INRVEN; ++i)
                        p.m_iCode[i] = pReader.ReadInt();

                    // Coin, stat and nutrient values here are all additions, read in the order
                    // coin, four stats, five nutrients.
                    p.m_iAddCoin = pReader.ReadInt();
                    
                    p.m_iAddHealth = pReader.ReadInt();
                    p.m_iAddInt    = pReader.ReadInt();
                    p.m_iAddTen    = pReader.ReadInt();
                    p.m_iAddCharm  = pReader.ReadInt();

                    p.m_iAddProtein= pReader.ReadInt();
                    p.m_iAddFat    = pReader.ReadInt();
                    p.m_iAddCarbo  = pReader.ReadInt();
                    p.m_iAddVitamin= pReader.ReadInt();
                    p.m_iAddMineral= pReader.ReadInt();

                    p.m_iFlowSecAtHeartTime= pReader.ReadInt();

                    // 갱신.
                    User pUser = m_pFW.GetMy();

                    // The friend must be in the local friend list, because the lookup result is
                    // used directly. Its heart time for the need is set to 0.
                    Friend pFriend = pUser.GetFriendFromUserSerial(p.m_lFriendUserSerial);
                    pFriend.m_iLeftHeartTime[(int)p.m_eNeed] = 0;

                    FriendVisit pVisit = (FriendVisit)(m_pFW.GetSave(define.eSave.FRIEND_VISIT));

                    BabyProfile pBabyPf = pVisit.GetBabyProfile ();
                    // Stats grow by the increments: a health of 40 with +3 becomes 43. Index 3
                    // receives ten and index 2 charm.
                    pBabyPf.m_iStat[0]  += p.m_iAddHealth;
                    pBabyPf.m_iStat[1]  += p.m_iAddInt;
                    pBabyPf.m_iStat[3]  += p.m_iAddTen;
                    pBabyPf.m_iStat[2]  += p.m_iAddCharm;

                    // The previous nutrients are captured before the increments so the animation
                    // receives the old values.
                    float fPrevProtein = pBabyPf.m_fNutri[0];
                    float fPrevFat     = pBabyPf.m_fNutri[1];
                    float fPrevCarbo   = pBabyPf.m_fNutri[2];
                    float fPrevVitamin = pBabyPf.m_fNutri[3];
                    float fPrevMineral = pBabyPf.m_fNutri[4];

                    // Nutrients grow by the increments. A protein of 12.0 with +4 becomes 16.0.
                    pBabyPf.m_fNutri[0] += p.m_iAddProtein;
                    pBabyPf.m_fNutri[1] += p.m_iAddFat;
                    pBabyPf.m_fNutri[2] += p.m_iAddCarbo;
                    pBabyPf.m_fNutri[3] += p.m_iAddVitamin;
                    pBabyPf.m_fNutri[4] += p.m_iAddMineral;

                    int iIncCoin = p.m_iAddCoin;

                    // 얼집 갱신.
                    GranulationItemTable pTable = (GranulationItemTable)(m_pFW.GetSave(define.eSave.GRANULATION_ITEM));
                    // Item consumption follows the same rule as the player's own granulation: one
                    // count less, one repair need more for recyclable items, and removal only when
                    // both are zero or below.
                    for (int i=0; i<p.m_iCode.Length; ++i)
                    {
                        if (p.m_iCode[i] == define.INVALID_VALUE)
                            continue;

                        InvenItem pItem = pUser.GetItemFromInven (p.m_iCode[i]);
                        if (null == pItem)
                        {
                            Debug.LogError("if(null == pItem)");
                            continue;
                        }

                        --pItem.m_sCount;

                        GranulationItemTable.Profile pf = pTable.GetProfile(p.m_iCode[i]);
                        if (pf.recycle)
                            ++pItem.m_sRepairNeed;

                        if (pItem.m_sCount <= 0 && pItem.m_sRepairNeed <= 0)
                            pUser.RemoveItemFromInven(p.m_iCode[i]);
                    } // for (i)

                    // 연출.
                    var pAction = new FriendGranulationAction { pData = new FriendGranulationAction.FriendGranulationData { p = p, pOwner = this }, pUser = pUser, iIncCoin = iIncCoin, fPrevProtein = fPrevProtein, fPrevFat = fPrevFat, fPrevCarbo = fPrevCarbo, fPrevVitamin = fPrevVitamin, fPrevMineral = fPrevMineral };
                    // The queued steps match the own-granulation timeline step for step, 13.5 in
                    // total, with the FriendGranulationAction playing the animations.
                    DelaySequence pS = m_pFW.GetDelaySequence();
                    // 연출 대기.
                    pS.Add (0, 0.5f, null);
                    pS.Add (0, 0.5f,
                            pEnterCallback: delegate () {
                                FadeUI pUI = (FadeUI)UiMgr.ins.Get(eUI.FadeUI);
                                pUI.UpdateContents ();
                                pUI.StartFade (1.0f);
                                pUI.SetVisible (true);

                                SceneTopUI pTopUI = (SceneTopUI)UiMgr.ins.Get(eUI.SceneTopUI);
                                pTopUI.VisibleGranulationBar(true);
                                pTopUI.RefresGranulationProgress (0.0f);
                                pTopUI.VisibleGranulationBar(false);
                            },
                            pLeaveCallback: delegate () { pAction.PlayStartAni(); }
                            );
                    pS.Add(0, 0.5f, null);
                    pS.Add (0, 8.0f, 
                            pEnterCallback: delegate () {
                                SceneTopUI pTopUI = (SceneTopUI)UiMgr.ins.Get(eUI.SceneTopUI);
                                pTopUI.RefresGranulationProgress (0.0f);
                                pTopUI.VisibleGranulationBar(true);
                            },
                            pDoCallback: delegate (float fAccumSec, float fLimitSec) { 
                                SceneTopUI pTopUI = (SceneTopUI)UiMgr.ins.Get(eUI.SceneTopUI);
                                // The bar fraction is again accumulated over limit; 6 of 8 gives
                                // 0.75.
                                pTopUI.RefresGranulationProgress (fAccumSec / fLimitSec);
                            },
                            pLeaveCallback: delegate () {
                                FadeUI pUI = (FadeUI)UiMgr.ins.Get(eUI.FadeUI);
                                pUI.UpdateContents ();
                                pUI.StartFade(1.0f);
                                pUI.SetVisible (true);
                            }
                            );
                    pS.Add (0, 0.5f,
                            null, pLeaveCallback: delegate () { pAction.PlayEndAni(); }
                            );
                    pS.Add (0, 0.5f, null);
                    // The coin is added on entry and the result is shown on leave, as in the
                    // own-granulation sequence.
                    pS.Add (0, 1.0f, 
                            pEnterCallback: delegate () { pAction.AddCoin(); },
                            pLeaveCallback: delegate () { pAction.ShowResult(); } // 정상적인 종료.
                            );
                    pS.Add (0, 2.0f,
                            null, pLeaveCallback: delegate () {} // 정상적인 종료.
                            );
                } // if
                else
                {
                    // Every failure shows NO_HEARTTIME, whatever the specific result code.
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.NO_HEARTTIME, MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                // Recv runs once the steps are added, before the animation has played.
                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Prop process 2, production with material slots. Success appends a schedule like the
        // plain process reply. For INDUCTION and RANGE it also deducts recipe materials from the
        // inventory.
        case prot.ru.game.PROT_RES_PROP_PROCESS2:
            {
                Debug.Log("res_prop_process2_s_u");
                res_prop_process2_s_u p = res_prop_process2_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_eProp       = (define.eProp)pReader.ReadInt();
                    // The recipe index and four material codes come before the row index, code and
                    // remaining seconds.
                    p.m_iCookItemIndex= pReader.ReadInt();
                    p.m_iMatItemCode1 = pReader.ReadInt();
                    p.m_iMatItemCode2 = pReader.ReadInt();
                    p.m_iMatItemCode3 = pReader.ReadInt();
                    p.m_iMatItemCode4 = pReader.ReadInt();
                    p.m_iRowIndex   = pReader.ReadInt();
                    p.m_iCode       = pReader.ReadInt();
                    p.m_iLeftSec    = pReader.ReadInt();

                    // 갱신!.
                    User pMy = m_pFW.GetMy();

                    // The schedule is built and appended exactly as in the plain process reply.
                    PropSchedule pSchedule = new PropSchedule ();
                    pSchedule.m_eProp       = p.m_eProp;
                    pSchedule.m_iRowIndex   = p.m_iRowIndex;
                    pSchedule.m_iCode       = p.m_iCode;
                    pSchedule.m_fLeftSec    = p.m_iLeftSec;
                    pMy.AddPropSchedule (p.m_eProp, pSchedule);

                    // Materials are deducted only for INDUCTION and RANGE, using the per-slot
                    // counts count1 to count4 of the recipe profile chosen by m_iCookItemIndex.
                    if (p.m_eProp == define.eProp.INDUCTION
                     || p.m_eProp == define.eProp.RANGE)
                    {
                        var pft = (CookRecipeTable)(m_pFW.GetSave(define.eSave.COOK_RECIPE));
                        var pf = pft.GetProfile(p.m_iCookItemIndex);
                        // A missing recipe profile is only logged; the branch continues with the
                        // material slots.
                        if (null == pf)
                        {
                            Debug.LogError("if(null == pf)");
                        }

                        // 재료 차감.
                        if (p.m_iMatItemCode1 != define.INVALID_VALUE)
                        {
                            // A material code of INVALID_VALUE skips the slot, and a code that is
                            // not held is logged. For example, a stack of 5 with count1 of 2 drops
                            // to 3. Stacks are not removed here even when they reach zero.
                            InvenItem pItem = pMy.GetItemFromInven (p.m_iMatItemCode1);
                            if (null == pItem)
                            {
                                Debug.LogError("if(null == pItem)");
                            }
                            else
                            {
                                pItem.m_sCount -= (short)pf.count1;
                            }
                        }

                        if (p.m_iMatItemCode2 != define.INVALID_VALUE)
                        {
                            // Slots 2 to 4 repeat the same rule with count2, count3 and count4.
                            InvenItem pItem = pMy.GetItemFromInven (p.m_iMatItemCode2);
                            if (null == pItem)
                            {
                                Debug.LogError("if(null == pItem)");
                            }
                            else
                            {
                                pItem.m_sCount -= (short)pf.count2;
                            }
                        }

                        if (p.m_iMatItemCode3 != define.INVALID_VALUE)
                        {
                            InvenItem pItem = pMy.GetItemFromInven (p.m_iMatItemCode3);
                            if (null == pItem)
                            {
                                Debug.LogError("if(null == pItem)");
                            }
                            else
                            {
                                pItem.m_sCount -= (short)pf.count3;
                            }
                        }

                        if (p.m_iMatItemCode4 != define.INVALID_VALUE)
                        {
                            InvenItem pItem = pMy.GetItemFromInven (p.m_iMatItemCode4);
                            if (null == pItem)
                            {
                                Debug.LogError("if(null == pItem)");
                            }
                            else
                            {
                                pItem.m_sCount -= (short)pf.count4;
                            }
                        }

                    }
                    // The prop alarm is rebuilt for every successful production, with or without
                    // materials.
                    m_pFW.SetupPropAlarm ();
                } // if 
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.RETRY + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // News page. Each entry holds a 65-wide narrow URL, a 301-wide wide description, a type
        // and a date with a short year. It is paged with the usual offset rule.
        case prot.ru.game.PROT_RES_NEWS_LIST:
            {
                Debug.Log("res_news_list_s_u");
                res_news_list_s_u p = res_news_list_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_iOffset = pReader.ReadInt();
                    p.m_iCount  = pReader.ReadInt();
                    // The count is clamped to the news array before any entry is read.
                    p.m_iCount  = ClampCount(p.m_iCount, p.m_News.Length);
                    for (int i=0; i<p.m_iCount; ++i)
                    {
                        News pNews = p.m_News [i];
                        pNews.m_lRowIndex = pReader.ReadLong();
                        pNews.m_pUrl      = Func.RemoveNullChar(pReader.ReadString(65));
                        pNews.m_pDesc     = Func.RemoveNullChar(pReader.ReadUniString(301));
                        pNews.m_eNews     = (define.eNews)pReader.ReadInt();
                        // The year is a short here; month, day, hour and minute are bytes.
                        pNews.m_sYear     = pReader.ReadShort();
                        pNews.m_bMonth    = pReader.ReadByte();
                        pNews.m_bDay      = pReader.ReadByte();
                        pNews.m_bHour     = pReader.ReadByte();
                        pNews.m_bMin      = pReader.ReadByte();
                    } // for (i)

                    // The news list is a save object from GetSave, not part of the User.
                    NewsList pList = (NewsList)(m_pFW.GetSave(define.eSave.NEWS_LIST));

                    // offset 처음 부터 받는 값이면 초기화.
                    if (p.m_iOffset == 0)
                        pList.Clear();

                    // A repeated non-zero offset skips storing, after the entries were already
                    // decoded into the reply.
                    if (p.m_iOffset != 0
                    &&  p.m_iOffset == pList.GetCurrOffset())
                    { // 같은 offset에 대한 리스폰스 이기에 패킷을 더 이상 파싱하지 않습니다.
                    }
                    else
                    {
                        pList.SetCurrOffset(p.m_iOffset);

                        for (int i=0; i<p.m_iCount; ++i)
                        {
                            // Each stored entry is the result of Clone on the reply's element.
                            News pNews = p.m_News [i].Clone ();
                            pList.Add(pNews);
                        } // for (i)
                    } // if ~ else (p.m_iOffset != 0 && p.m_iOffset == pList.GetCurrOffset())
                } // if 
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.REOPEN_UI + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Friend chat page. It has the same paging rule as the other lists and uses the friend
        // chat save list.
        case prot.ru.game.PROT_RES_FRIEND_CHAT:
            {
                Debug.Log("res_friend_chat_list_s_u");
                res_friend_chat_list_s_u p = res_friend_chat_list_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_iOffset = pReader.ReadInt();
                    p.m_iCount  = pReader.ReadInt();
                    // The count is clamped to the chat array.
                    p.m_iCount  = ClampCount(p.m_iCount, p.m_Chat.Length);
                    for (int i=0; i<p.m_iCount; ++i)
                    {
                        FriendChat pChat = p.m_Chat[i];

                        pChat.m_lRowIndex = pReader.ReadLong();
                        pChat.m_lFrom   = pReader.ReadLong();
                        pChat.m_lTo     = pReader.ReadLong();
                        // The two nicknames are 19 wide and the message 49 wide, all
                        // wide-character fields.
                        pChat.m_pFromNickName = Func.RemoveNullChar(pReader.ReadUniString(19));
                        pChat.m_pToNickName = Func.RemoveNullChar(pReader.ReadUniString(19));
                        pChat.m_pMsg    = Func.RemoveNullChar(pReader.ReadUniString(49));
                        // The timestamp uses a short year followed by four bytes.
                        pChat.m_sYear   = pReader.ReadShort();
                        pChat.m_bMonth  = pReader.ReadByte();
                        pChat.m_bDay    = pReader.ReadByte();
                        pChat.m_bHour   = pReader.ReadByte();
                        pChat.m_bMin    = pReader.ReadByte();
                    } // for (i)

                    // This chat list is shared with the send-chat reply below, so both replies
                    // update the same save object.
                    FriendChatList pList = (FriendChatList)(m_pFW.GetSave(define.eSave.FRIEND_CHAT_LIST));

                    // offset 처음 부터 받는 값이면 초기화.
                    if (p.m_iOffset == 0)
                        pList.Clear();

                    if (p.m_iOffset != 0
                    &&  p.m_iOffset == pList.GetCurrOffset())
                    { // 같은 offset에 대한 리스폰스 이기에 패킷을 더 이상 파싱하지 않습니다.
                    }
                    else
                    {
                        pList.SetCurrOffset(p.m_iOffset);

                        for (int i=0; i<p.m_iCount; ++i)
                        {
                            // A clone of each reply entry is stored.
                            FriendChat pNews = p.m_Chat [i].Clone ();
                            pList.Add(pNews);
                        } // for (i)
                    } // if ~ else (p.m_iOffset != 0 && p.m_iOffset == pList.GetCurrOffset())
                } // if 
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.REOPEN_UI + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Send friend chat. The reply returns the refreshed chat page for the conversation, stored
        // exactly like the chat list reply. FAIL_WRONG_WORD gets its own alert.
        case prot.ru.game.PROT_RES_SEND_FRIEND_CHAT:
            {
                Debug.Log("res_send_friend_chat_s_u");
                res_send_friend_chat_s_u p = res_send_friend_chat_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    // The target serial comes first here, before the offset and count.
                    p.m_lTo     = pReader.ReadLong();
                    p.m_iOffset = pReader.ReadInt();
                    p.m_iCount  = pReader.ReadInt();
                    // The count is clamped to the chat array before the records are read.
                    p.m_iCount  = ClampCount(p.m_iCount, p.m_Chat.Length);
                    for (int i=0; i<p.m_iCount; ++i)
                    {
                        FriendChat pChat = p.m_Chat[i];

                        pChat.m_lRowIndex = pReader.ReadLong();
                        pChat.m_lFrom   = pReader.ReadLong();
                        pChat.m_lTo     = pReader.ReadLong();
                        pChat.m_pFromNickName = Func.RemoveNullChar(pReader.ReadUniString(19));
                        pChat.m_pToNickName = Func.RemoveNullChar(pReader.ReadUniString(19));
                        pChat.m_pMsg    = Func.RemoveNullChar(pReader.ReadUniString(49));
                        pChat.m_sYear   = pReader.ReadShort();
                        pChat.m_bMonth  = pReader.ReadByte();
                        pChat.m_bDay    = pReader.ReadByte();
                        pChat.m_bHour   = pReader.ReadByte();
                        pChat.m_bMin    = pReader.ReadByte();
                    } // for (i)

                    FriendChatList pList = (FriendChatList)(m_pFW.GetSave(define.eSave.FRIEND_CHAT_LIST));

                    // offset 처음 부터 받는 값이면 초기화.
                    if (p.m_iOffset == 0)
                        pList.Clear();

                    if (p.m_iOffset != 0
                    &&  p.m_iOffset == pList.GetCurrOffset())
                    { // 같은 offset에 대한 리스폰스 이기에 패킷을 더 이상 파싱하지 않습니다.
                    }
                    else
                    {
                        // The offset is stored and the page appended to the same friend chat list.
                        pList.SetCurrOffset(p.m_iOffset);

                        for (int i=0; i<p.m_iCount; ++i)
                        {
                            FriendChat pChat = p.m_Chat [i].Clone ();
                            pList.Add(pChat);
                        } // for (i)
                    } // if ~ else (p.m_iOffset != 0 && p.m_iOffset == pList.GetCurrOffset())
                } // if 
                else if (p.m_eRes == define.eResult.FAIL_WRONG_WORD)
                {
                    // FAIL_WRONG_WORD uses the alert box. Other failures show REOPEN_UI with the
                    // message id.
                    Text pText = m_pFW.GetText();
                    m_pFW.PopAlertMsgBox (
                        pText.m_Text.WRONG_WORD,
                        AlertMsgBoxUI.eBtnType.OK,
                        delegate() { UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false); }, null
                        );
                }
                else
                { 
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.REOPEN_UI + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // School creation. Success makes the player owner of the new school, subtracts the
        // creation cost locally, and initialises the school header before a confirmation popup.
        case prot.ru.game.PROT_RES_SCHOOL_CREATE:
            {
                Debug.Log("res_school_create_s_u");
                res_school_create_s_u p = res_school_create_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    // Emblem code, 13-wide name, 65-wide description and the new serial are read
                    // in this order.
                    p.m_iEmblemCode = pReader.ReadInt();
                    p.m_pNickName   = Func.RemoveNullChar(pReader.ReadUniString(13));
                    p.m_pDesc       = Func.RemoveNullChar(pReader.ReadUniString(65));
                    p.m_lSchoolSerial = pReader.ReadLong();

                    // 갱신.
                    Text pText = m_pFW.GetText();
                    User pMy = m_pFW.GetMy();
                    // The serial and owner grade are set on the User before the header is filled.
                    pMy.SetSchoolSerial(p.m_lSchoolSerial);
                    pMy.SetSchoolGrade(define.eSchoolGrade.SCHOOL_GRADE_OWNER);
                    // 학교만들기 비용 차감.
                    pMy.SetCoin (pMy.GetCoin() - define.SCHOOL_CREATE_COST);

                    // The header starts with one member and zero coins; the owner serial is the
                    // player's own serial, and the name comes from the reply.
                    var pSchool = pMy.GetSchool ();
                    pSchool.m_lSchoolSerial = p.m_lSchoolSerial;
                    pSchool.m_bMemberCount = 1;
                    pSchool.m_lTotalCoin = 0;
                    pSchool.m_lUserSerial = pMy.GetUserSerial ();
                    pSchool.m_lWeekCoin = 0;
                    pSchool.m_lWeekTogetherCoin = 0;
                    pSchool.m_pNickName = (string)p.m_pNickName.Clone();

                    // The popup's OK hides the message box, hides the school scene UI, resets it
                    // to tab 0, updates it and shows it again.
                    m_pFW.PopMsgBox (
                        pText.m_Text.CREATED_SCHOOL, MsgBoxUI.eBtnType.OK,
                        delegate() { 
                            MsgBoxUI.ins.SetVisible(false);
                            UiMgr.ins.SetVisible(eUI.SchoolSceneUI, false);
                            SchoolSceneUI pSchoolUI = (SchoolSceneUI)UiMgr.ins.Get(eUI.SchoolSceneUI);
                            pSchoolUI.ResetContents ();
                            pSchoolUI.SetSelectedTab(0);
                            pSchoolUI.UpdateContents ();
                            pSchoolUI.SetVisible (true);
                        }, null
                    );
                } // if
                else if (p.m_eRes == define.eResult.FAIL_NOW_CONTEST_TERM)
                {
                    // A contest-term failure shows NOT_CREATE_SCHOOL_FOR_CONTEST_TERM in the alert
                    // box.
                    Text pText = m_pFW.GetText();
                    m_pFW.PopAlertMsgBox (
                        pText.m_Text.NOT_CREATE_SCHOOL_FOR_CONTEST_TERM,
                        AlertMsgBoxUI.eBtnType.OK,
                        delegate() { UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false); }, null
                        );
                }
                else if (p.m_eRes == define.eResult.FAIL_WRONG_WORD)
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopAlertMsgBox (
                        pText.m_Text.WRONG_WORD,
                        AlertMsgBoxUI.eBtnType.OK,
                        delegate() { UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false); }, null
                        );
                }
                else
                {
                    // Other failures show REOPEN_UI with the message id.
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.REOPEN_UI + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // School list page. Each entry holds serials, a 13-wide name, member count, coin totals, a
        // win, lose and draw record, three placement counts as shorts, and an emblem byte.
        case prot.ru.game.PROT_RES_SCHOOL_LIST:
            {
                Debug.Log("res_school_list_s_u");
                res_school_list_s_u p = res_school_list_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    // The find-mode byte is read first and only passed on in the reply.
                    p.m_bFindMode = pReader.ReadByte();
                    p.m_iOffset = pReader.ReadInt();
                    p.m_iCount  = pReader.ReadInt();
                    // The count is clamped to the school array.
                    p.m_iCount  = ClampCount(p.m_iCount, p.m_School.Length);
                    for (int i=0; i<p.m_iCount; ++i)
                    {
                        SchoolHeader pSchool = p.m_School[i];
                        pSchool.m_lSchoolSerial = pReader.ReadLong();
                        pSchool.m_lUserSerial = pReader.ReadLong();
                        pSchool.m_pNickName = Func.RemoveNullChar(pReader.ReadUniString(13));
                        pSchool.m_bMemberCount = pReader.ReadByte();
                        pSchool.m_lWeekTogetherCoin = pReader.ReadLong();
                        pSchool.m_lWeekCoin = pReader.ReadLong();
                        pSchool.m_lTotalCoin = pReader.ReadLong();
                        pSchool.m_sWin = pReader.ReadShort();
                        pSchool.m_sLose = pReader.ReadShort();
                        pSchool.m_sDraw = pReader.ReadShort();
                        pSchool.m_s1NoCount = pReader.ReadShort();
                        pSchool.m_s2NoCount = pReader.ReadShort();
                        pSchool.m_s3NoCount = pReader.ReadShort();
                        // The emblem is a single byte here, while the creation reply sent it as an
                        // int.
                        pSchool.m_bEmblemCode = pReader.ReadByte();
                     }

                    // The school list is a save object. The nickname search below keeps its
                    // results in a separate list within it.
                    SchoolList pList = (SchoolList)(m_pFW.GetSave(define.eSave.SCHOOL_LIST));

                    // offset 처음 부터 받는 값이면 초기화.
                    if (p.m_iOffset == 0)
                        pList.Clear();

                    if (p.m_iOffset != 0
                    &&  p.m_iOffset == pList.GetCurrOffset())
                    { // 같은 offset에 대한 리스폰스 이기에 패킷을 더 이상 파싱하지 않습니다.
                    }
                    else
                    {
                        pList.SetCurrOffset(p.m_iOffset);

                        for (int i=0; i<p.m_iCount; ++i)
                        {
                            SchoolHeader pSchoolOrg = p.m_School[i];
                            // The reply entry is cloned and the clone is stored.
                            SchoolHeader pSchool = (SchoolHeader)(pSchoolOrg.Clone ());
                            pList.Add(pSchool);
                        } // for (i)
                    } // if ~ else (p.m_iOffset != 0 && p.m_iOffset == pList.GetCurrOffset())
                } // if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.REOPEN_UI + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // School search by name. The record layout is the same as the school list, but results go
        // to the separate nickname-find list with its own offset.
        case prot.ru.game.PROT_RES_SCHOOL_FIND_FROM_NICKNAME:
            {
                Debug.Log("res_school_find_from_nickname_s_u");
                res_school_find_from_nickname_s_u p = res_school_find_from_nickname_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_bFindMode = pReader.ReadByte();
                    // The searched name is read before the offset and count.
                    p.m_pNickName = Func.RemoveNullChar(pReader.ReadUniString(13));
                    p.m_iOffset = pReader.ReadInt();
                    p.m_iCount = pReader.ReadInt();
                    p.m_iCount = ClampCount(p.m_iCount, p.m_School.Length);
                    for (int i = 0; i < p.m_iCount; ++i)
                    {
                        SchoolHeader pSchool = p.m_School[i];
                        pSchool.m_lSchoolSerial = pReader.ReadLong();
                        pSchool.m_lUserSerial = pReader.ReadLong();
                        pSchool.m_pNickName = Func.RemoveNullChar(pReader.ReadUniString(13));
                        pSchool.m_bMemberCount = pReader.ReadByte();
                        pSchool.m_lWeekTogetherCoin = pReader.ReadLong();
                        pSchool.m_lWeekCoin = pReader.ReadLong();
                        pSchool.m_lTotalCoin = pReader.ReadLong();
                        pSchool.m_sWin = pReader.ReadShort();
                        pSchool.m_sLose = pReader.ReadShort();
                        pSchool.m_sDraw = pReader.ReadShort();
                        pSchool.m_s1NoCount = pReader.ReadShort();
                        pSchool.m_s2NoCount = pReader.ReadShort();
                        pSchool.m_s3NoCount = pReader.ReadShort();
                        pSchool.m_bEmblemCode = pReader.ReadByte();
                    }

                    SchoolList pList = (SchoolList)(m_pFW.GetSave(define.eSave.SCHOOL_LIST));

                    // offset 처음 부터 받는 값이면 초기화.
                    if (p.m_iOffset == 0)
                        pList.ClearNickNameFind();

                    // The duplicate check uses the nickname-find offset, not the main list's
                    // offset.
                    if (p.m_iOffset != 0
                    && p.m_iOffset == pList.GetNickNameFindOffset())
                    { // 같은 offset에 대한 리스폰스 이기에 패킷을 더 이상 파싱하지 않습니다.
                    }
                    else
                    {
                        pList.SetNickNameFindOffset(p.m_iOffset);

                        for (int i = 0; i < p.m_iCount; ++i)
                        {
                            SchoolHeader pSchoolOrg = p.m_School[i];
                            SchoolHeader pSchool = (SchoolHeader)(pSchoolOrg.Clone());
                            pList.AddNickNameFind(pSchool);
                        } // for (i)
                    } // if ~ else (p.m_iOffset != 0 && p.m_iOffset == pList.GetCurrOffset())
                } // if
                else if (p.m_eRes == define.eResult.FAIL_WRONG_WORD)
                {
                    // FAIL_WRONG_WORD shows the alert. Other failures show RETRY.
                    Text pText = m_pFW.GetText();
                    m_pFW.PopAlertMsgBox(
                        pText.m_Text.WRONG_WORD,
                        AlertMsgBoxUI.eBtnType.OK,
                        delegate () { UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false); }, null
                        );
                }
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.RETRY + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate () { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // School detail. Success stores only the description, in the school member list save
        // object.
        case prot.ru.game.PROT_RES_SCHOOL_DETAIL:
            {
                Debug.Log("res_school_detail_s_u");
                res_school_detail_s_u p = res_school_detail_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_lSchoolSerial = pReader.ReadLong();
                    // The description is 65 wide, like the creation reply.
                    p.m_pSchoolDesc   = Func.RemoveNullChar(pReader.ReadUniString(65));

                    // 갱신.
                    var pList = (SchoolMemberList)(m_pFW.GetSave(define.eSave.SCHOOL_MEMBER_LIST));
                    pList.SetDesc (p.m_pSchoolDesc);
                } // if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.REOPEN_UI + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // School member page. Each record holds serial, 19-wide name, level byte, exp, two weekly
        // coin ints, a 64-bit total, last-join seconds, per-need heart times and two win, lose,
        // draw sets.
        case prot.ru.game.PROT_RES_SCHOOL_MEMBER_LIST:
            {
                Debug.Log("res_school_member_list_s_u");
                res_school_member_list_s_u p = res_school_member_list_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_lSchoolSerial = pReader.ReadLong();
                    p.m_iOffset = pReader.ReadInt();
                    p.m_iCount  = pReader.ReadInt();
                    // The count is clamped to the member array.
                    p.m_iCount  = ClampCount(p.m_iCount, p.m_Member.Length);
                    for (int i=0; i<p.m_iCount; ++i)
                    {
                        SchoolMember pMember = p.m_Member [i];
                        pMember.m_lUserSerial = pReader.ReadLong();
                        pMember.m_pNickName = Func.RemoveNullChar(pReader.ReadUniString(19));
                        pMember.m_bLv       = pReader.ReadByte();
                        pMember.m_iExp      = pReader.ReadInt();
                        pMember.m_iTogetherWeekCoin = pReader.ReadInt ();
                        pMember.m_iWeekCoin = pReader.ReadInt ();
                        pMember.m_lTotalCoin = pReader.ReadLong ();
                        pMember.m_lAccumSecAfterLastJoin = pReader.ReadLong ();
                        // Each member carries NUM_OF_NEED remaining heart times, which member
                        // granulation later zeroes.
                        for (int j=0; j<(int)define.eNeed.NUM_OF_NEED; ++j)
                            pMember.m_iLeftHeartTime[j] = pReader.ReadInt ();
                        // Show-off and school-versus records, three ints each, close the member
                        // record.
                        pMember.m_iShowOffWin   = pReader.ReadInt ();
                        pMember.m_iShowOffLose  = pReader.ReadInt ();
                        pMember.m_iShowOffDraw  = pReader.ReadInt ();
                        pMember.m_iSchoolVsWin  = pReader.ReadInt ();
                        pMember.m_iSchoolVsLose = pReader.ReadInt ();
                        pMember.m_iSchoolVsDraw = pReader.ReadInt ();
                     } // for (i)

                    var pList = (SchoolMemberList)(m_pFW.GetSave(define.eSave.SCHOOL_MEMBER_LIST));

                    // offset 처음 부터 받는 값이면 초기화.
                    if (p.m_iOffset == 0)
                        pList.Clear();

                    if (p.m_iOffset != 0
                    && p.m_iOffset == pList.GetCurrOffset())
                    { // 같은 offset에 대한 리스폰스 이기에 패킷을 더 이상 파싱하지 않습니다.
                    }
                    else
                    {
                        pList.SetCurrOffset(p.m_iOffset);

                        for (int i=0; i<p.m_iCount; ++i)
                        {
                            SchoolMember pMemberOrg = p.m_Member [i];
                            // Members are stored as clones of the reply entries.
                            SchoolMember pMember = (SchoolMember)(pMemberOrg.Clone ());
                            pList.Add(pMember);
                        } // for (i)
                    } // if ~ else (p.m_iOffset != 0 && p.m_iOffset == pList.GetCurrOffset())
                } // if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.REOPEN_UI + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // School join request. Success stores the pending school and confirms. The member-limit
        // failure also carries the serial, and a contest term blocks joining.
        case prot.ru.game.PROT_RES_SCHOOL_JOIN_REQ:
            {
                Debug.Log("res_school_join_request_s_u");
                res_school_join_request_s_u p = res_school_join_request_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_lSchoolSerial = pReader.ReadLong ();

                    // 갱신.
                    User pMy = m_pFW.GetMy();
                    // The serial is stored as the pending join target only on success.
                    pMy.SetJoinRequestingSchool(p.m_lSchoolSerial);

                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.JOIN_REQ_FINISH, MsgBoxUI.eBtnType.OK,
                        delegate () { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                } // if
                else if (p.m_eRes == define.eResult.FAIL_SCHOOL_MAX_MEMBER)
                {
                    // The member-limit failure carries the serial too. It is read but not stored
                    // on the User.
                    p.m_lSchoolSerial = pReader.ReadLong ();

                    // 예외.
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.MAX_MEMBER, MsgBoxUI.eBtnType.OK, 
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                } // if
                else if (p.m_eRes == define.eResult.FAIL_NOW_CONTEST_TERM)
                {
                    // A contest-term failure shows NOT_JOIN_SCHOOL_FOR_CONTEST_TERM in the alert
                    // box.
                    Text pText = m_pFW.GetText();
                    m_pFW.PopAlertMsgBox (
                        pText.m_Text.NOT_JOIN_SCHOOL_FOR_CONTEST_TERM,
                        AlertMsgBoxUI.eBtnType.OK,
                        delegate() { UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false); }, null
                        );
                }
                else
                { 
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.RETRY + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK, 
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // School join response. Success rewrites matching join-request chat entries to accepted or
        // refused. The failures read the same two fields and then show their messages.
        case prot.ru.game.PROT_RES_SCHOOL_JOIN_RESPONE:
            {
                Debug.Log("res_school_join_respone_s_u");
                res_school_join_respone_s_u p = res_school_join_respone_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_lTo = pReader.ReadLong();
                    p.m_bIsRespone = pReader.ReadByte();

                    // 수락, 거절을 했으니 리스트를 바꿔줌
                    var schoolChatList = (SchoolChatList)(m_pFW.GetSave(define.eSave.SCHOOL_CHAT_LIST));
                    // Every chat entry from the answered user whose type is JOIN_REQ becomes
                    // ACCEPT when the flag is 1, and REFUSE otherwise. Entries of other types or
                    // from other users are left alone.
                    for (int i = 0; i < schoolChatList.GetCount(); ++i)
                    {
                        var schoolChat = schoolChatList.Get(i);

                        if (p.m_lTo != schoolChat.m_lFrom)
                            continue;
                        if(schoolChat.m_eSchoolChat != define.eSchoolChat.SCHOOL_CHAT_JOIN_REQ)
                            continue;

                        // 반응 결과 표시
                        if (p.m_bIsRespone == 1)//accept
                        {
                            schoolChat.m_eSchoolChat = define.eSchoolChat.SCHOOL_CHAT_JOIN_ACCEPT;
                        }
                        else
                        {
                            schoolChat.m_eSchoolChat = define.eSchoolChat.SCHOOL_CHAT_JOIN_REFUSE;
                        }
                    }
                    
                } // if
                else if (p.m_eRes == define.eResult.FAIL_SCHOOL_MAX_MEMBER)
                {
                    // The member-limit failure reads the target and flag, then shows MAX_MEMBER.
                    p.m_lTo = pReader.ReadLong();
                    p.m_bIsRespone = pReader.ReadByte();

                    // 실패.
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.MAX_MEMBER, MsgBoxUI.eBtnType.OK, 
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                } // if
                else if (p.m_eRes == define.eResult.FAIL_HAVE_SCHOOL)
                {
                    // For this failure the applicant's chat entries are removed, and the applicant
                    // is named in WHO_SCHOOL_JOIN.
                    p.m_lTo = pReader.ReadLong();
                    p.m_bIsRespone = pReader.ReadByte();

                    // 학교채팅 리스트에서 제거.
                    var schoolChatList = (SchoolChatList)(m_pFW.GetSave(define.eSave.SCHOOL_CHAT_LIST));
                    // The name is taken before removal. With no matching entry the text uses
                    // "Unknown".
                    var schoolChat = schoolChatList.GetFromUserSerial(p.m_lTo);
                    string strWho = string.Empty;
                    if (null == schoolChat)
                    {
                        strWho = "Unknown";
                    } // if
                    else
                    { 
                        strWho = schoolChat.m_pFromNickName;
                    } // if ~ else (null == schoolChat
                    // All chat entries from that serial are removed through the list's own method.
                    schoolChatList.RemoveFromUserSerial (p.m_lTo);

                    // 팝업.
                    Text pText = m_pFW.GetText();
                    string strHaveSchool = pText.GetParamString (pText.m_Text.WHO_SCHOOL_JOIN, strWho);
                    m_pFW.PopMsgBox (
                        strHaveSchool, MsgBoxUI.eBtnType.OK, 
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }
                else
                { 
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.RETRY + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK, 
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // The player's own school. Success reads a full school record plus a variable-length
        // description and copies both into the User.
        case prot.ru.game.PROT_RES_SCHOOL:
            {
                Debug.Log("res_school_s_u");
                res_school_s_u p = res_school_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    // Two serials are read: the requested one into m_lSchoolSerial, then the
                    // header's own serial.
                    p.m_lSchoolSerial = pReader.ReadLong();
                    p.m_pSchool.m_lSchoolSerial = pReader.ReadLong();
                    p.m_pSchool.m_lUserSerial = pReader.ReadLong();
                    p.m_pSchool.m_pNickName = Func.RemoveNullChar(pReader.ReadUniString(13));
                    p.m_pSchool.m_bMemberCount = pReader.ReadByte();
                    p.m_pSchool.m_lWeekTogetherCoin = pReader.ReadLong();
                    p.m_pSchool.m_lWeekCoin = pReader.ReadLong();
                    p.m_pSchool.m_lTotalCoin = pReader.ReadLong();
                    p.m_pSchool.m_sWin = pReader.ReadShort();
                    p.m_pSchool.m_sLose = pReader.ReadShort();
                    p.m_pSchool.m_sDraw = pReader.ReadShort();
                    p.m_pSchool.m_s1NoCount = pReader.ReadShort();
                    p.m_pSchool.m_s2NoCount = pReader.ReadShort();
                    p.m_pSchool.m_s3NoCount = pReader.ReadShort();
                    p.m_pSchool.m_bEmblemCode = pReader.ReadByte();

                    // The description length is sent in m_iCount and passed to ReadUniString, so
                    // here the count is a string width, not an entry count, and it is not clamped.
                    p.m_iCount = pReader.ReadInt ();
                    p.m_pSchoolDesc = Func.RemoveNullChar(pReader.ReadUniString(p.m_iCount));

                    // 갱신.
                    User pMy = m_pFW.GetMy();
                    // The header is copied field by field into the User's school object.
                    SchoolHeader pSchool = pMy.GetSchool ();
                    pSchool.m_bMemberCount      = p.m_pSchool.m_bMemberCount;
                    pSchool.m_lSchoolSerial     = p.m_pSchool.m_lSchoolSerial;
                    pSchool.m_lTotalCoin        = p.m_pSchool.m_lTotalCoin;
                    pSchool.m_lUserSerial       = p.m_pSchool.m_lUserSerial;
                    pSchool.m_lWeekCoin         = p.m_pSchool.m_lWeekCoin;
                    pSchool.m_lWeekTogetherCoin = p.m_pSchool.m_lWeekTogetherCoin;
                    pSchool.m_pNickName         = (string)p.m_pSchool.m_pNickName.Clone ();
                    pSchool.m_sWin              = p.m_pSchool.m_sWin;
                    pSchool.m_sLose             = p.m_pSchool.m_sLose;
                    pSchool.m_sDraw             = p.m_pSchool.m_sDraw;
                    pSchool.m_bEmblemCode       = p.m_pSchool.m_bEmblemCode;
                    pSchool.m_s1NoCount         = p.m_pSchool.m_s1NoCount;
                    pSchool.m_s2NoCount         = p.m_pSchool.m_s2NoCount;
                    pSchool.m_s3NoCount         = p.m_pSchool.m_s3NoCount;

                    // The description goes to the User, not to the member list used by the detail
                    // reply.
                    pMy.SetSchoolDesc (p.m_pSchoolDesc);
                } // if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.REOPEN_UI + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Leaving a school. Success clears the player's school serial, empties the school list and
        // the member list with its description, and rebuilds the school scene on tab 0.
        case prot.ru.game.PROT_RES_SCHOOL_LEAVE:
            {
                Debug.Log("res_school_leave_s_u");
                res_school_leave_s_u p = res_school_leave_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    // 학교 직속원 탈퇴. 자신을 갱신.
                    User pMy = m_pFW.GetMy();
                    // A serial of -1 marks the player as having no school.
                    pMy.SetSchoolSerial (-1);

                    // 학교리스트 초기화.
                    SchoolList pList = (SchoolList)(m_pFW.GetSave(define.eSave.SCHOOL_LIST));
                    // The list is cleared and its offset reset to 0, so the next page request
                    // starts from the beginning.
                    pList.Clear();
                    pList.SetCurrOffset (0);

                    // 학교멤버원 초기화.
                    SchoolMemberList pMemberList = (SchoolMemberList)(m_pFW.GetSave(define.eSave.SCHOOL_MEMBER_LIST));
                    // The member list and its description are both emptied.
                    pMemberList.Clear ();
                    pMemberList.SetDesc (string.Empty);

                    // 학교직속원 창 초기화.
                    UiMgr.ins.SetVisible(eUI.SchoolSceneUI, false);
                    // The scene UI is hidden, reset, set to tab 0, updated and shown again, the
                    // same sequence as after school creation.
                    SchoolSceneUI pSchoolUI = (SchoolSceneUI)UiMgr.ins.Get(eUI.SchoolSceneUI);
                    pSchoolUI.ResetContents ();
                    pSchoolUI.SetSelectedTab(0);
                    pSchoolUI.UpdateContents ();
                    pSchoolUI.SetVisible (true);

                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.LEAVE_SCHOOL, MsgBoxUI.eBtnType.OK,
                        delegate () { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                } // if
                else if (p.m_eRes == define.eResult.FAIL_NOW_CONTEST_TERM)
                {
                    // A contest-term failure shows NOT_LEAVE_SCHOOL_FOR_CONTEST_TERM.
                    Text pText = m_pFW.GetText();
                    m_pFW.PopAlertMsgBox (
                        pText.m_Text.NOT_LEAVE_SCHOOL_FOR_CONTEST_TERM,
                        AlertMsgBoxUI.eBtnType.OK,
                        delegate() { UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false); }, null
                        );
                }
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.RETRY + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK, 
                        delegate () { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Member kick. Success lowers the school's member count locally and removes the member by
        // serial.
        case prot.ru.game.PROT_RES_SCHOOL_MEMBER_KICK:
            {
                Debug.Log("res_school_member_kick_s_u");
                res_school_member_kick_s_u p = res_school_member_kick_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_lUserSerial = pReader.ReadLong ();

                    // 학교 멤버 강퇴. 자신을 갱신.
                    User pMy = m_pFW.GetMy ();
                    SchoolHeader pSchoolHeader = pMy.GetSchool();
                    // The count drops by one locally, for example 5 to 4. The server does not send
                    // a new count.
                    --pSchoolHeader.m_bMemberCount;

                    // 학교 멤버 리스트에서 유저를 날림.
                    var pList = (SchoolMemberList)(m_pFW.GetSave (define.eSave.SCHOOL_MEMBER_LIST));
                    // The member is removed from the save list by serial.
                    pList.Remove (p.m_lUserSerial);
                } // if
                else if (p.m_eRes == define.eResult.FAIL_NOW_CONTEST_TERM)
                {
                    // A contest-term failure shows NOT_KICK_SCHOOL_MEMBER_FOR_CONTEST_TERM.
                    Text pText = m_pFW.GetText();
                    m_pFW.PopAlertMsgBox (
                        pText.m_Text.NOT_KICK_SCHOOL_MEMBER_FOR_CONTEST_TERM,
                        AlertMsgBoxUI.eBtnType.OK,
                        delegate() { UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false); }, null
                        );
                }
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.RETRY + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK, 
                        delegate () { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // School member visit. It has the same layout and application as the friend visit, but
        // targets the school-member visit object.
        case prot.ru.game.PROT_RES_SCHOOL_MEMBER_VISIT:
            {
                res_school_member_visit_s_u p = res_school_member_visit_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_lUserSerial = pReader.ReadLong();

                    // The baby block is always read, even when the existence byte is 0.
                    p.m_bIsExistBaby        = pReader.ReadByte ();
                    p.m_BabyName            = Func.RemoveNullChar(pReader.ReadUniString(13));
                    p.m_iBabySerial         = pReader.ReadInt ();
                    p.m_iBabySex            = pReader.ReadInt ();
                    p.m_iConstellCode       = pReader.ReadInt();
                    p.m_iEquipCostume       = pReader.ReadInt();

                    p.m_iHealth             = pReader.ReadInt ();
                    p.m_iInt                = pReader.ReadInt ();
                    p.m_iTen                = pReader.ReadInt ();
                    p.m_iCharm              = pReader.ReadInt ();

                    p.m_iProtein            = pReader.ReadInt ();
                    p.m_iFat                = pReader.ReadInt ();
                    p.m_iCarbo              = pReader.ReadInt ();
                    p.m_iVitamin            = pReader.ReadInt ();
                    p.m_iMineral            = pReader.ReadInt ();

                    for (int e=0; e<define.Max.PROP; ++e)
                    {
                        Prop pProp = p.m_Prop[e];

                        pProp.m_e       = (define.eProp)pReader.ReadInt ();
                        pProp.m_iLv     = pReader.ReadInt ();
                        pProp.m_iExp    = pReader.ReadInt ();
                        pProp.m_iAddSlot= pReader.ReadInt ();
                    } // for (e)

                    // 갱신.
                    var pVisit = m_pFW.GetSchoolMemberVisit();
                    // The serial identifies the visited member before the profile is filled.
                    pVisit.SetUserSerial (p.m_lUserSerial);

                    BabyProfile pBabyPf = pVisit.GetBabyProfile ();
                    // The baby fields are applied only for a flag of exactly 1.
                    if (p.m_bIsExistBaby == 1)
                    { 
                        pBabyPf.m_iSerial           = p.m_iBabySerial;
                        pBabyPf.m_eSex              = (define.eSex)p.m_iBabySex;
                        pBabyPf.m_iConstellCode     = p.m_iConstellCode;

                        // The costume is checked against the sex just stored and cleared to
                        // INVALID_VALUE when it does not fit.
                        if (m_pFW.IsEnableEquipItemFromSex(pBabyPf.m_eSex, p.m_iEquipCostume))
                             pBabyPf.m_iEquipCostume = p.m_iEquipCostume;
                        else pBabyPf.m_iEquipCostume = define.INVALID_VALUE;

                        pBabyPf.m_pName             = p.m_BabyName;

                        // Stats use raw indices, with ten at 3 and charm at 2, as in the friend
                        // visit.
                        pBabyPf.m_iStat[0]          = p.m_iHealth;
                        pBabyPf.m_iStat[1]          = p.m_iInt;
                        pBabyPf.m_iStat[3]          = p.m_iTen;
                        pBabyPf.m_iStat[2]          = p.m_iCharm;

                        pBabyPf.m_fNutri[0]         = p.m_iProtein;
                        pBabyPf.m_fNutri[1]         = p.m_iFat;
                        pBabyPf.m_fNutri[2]         = p.m_iCarbo;
                        pBabyPf.m_fNutri[3]         = p.m_iVitamin;
                        pBabyPf.m_fNutri[4]         = p.m_iMineral;
                    } // if

                    // All prop slots are replaced on the visit object.
                    for (int e=0; e<define.Max.PROP; ++e)
                        pVisit.SetProp ((define.eProp)e, p.m_Prop[e]);
                    } // if
                    else
                    { 
                        // Failure shows RETRY with the message id.
                        Text pText = m_pFW.GetText();
                        m_pFW.PopMsgBox (
                            pText.m_Text.RETRY + "(" + bMsg + ")",
                            MsgBoxUI.eBtnType.OK, 
                            delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                        );
                    }

                    // Recv runs for every result.
                    m_pFW.Recv(bGroup, bMsg, p);
                }
                break;

        // School member granulation. Increments are added to the visited member's baby, the
        // member's heart time for the need is zeroed, and the shared consumption and 13.5 s
        // animation follow.
        case prot.ru.game.PROT_RES_SCHOOL_MEMBER_GRANUL:
            {
                Debug.Log("res_school_member_granulation_s_u");
                res_school_member_granulation_s_u p = res_school_member_granulation_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    // Parse.
                    p.m_lUserSerial = pReader.ReadLong();
                    p.m_eNeed = (define.eNeed)pReader.ReadInt();

                    for (int i=0; i<define.Max.INRVEN; ++i)
                        p.m_iCode[i] = pReader.ReadInt();

                    // The payload layout matches the friend granulation reply after its serial and
                    // need.
                    p.m_iAddCoin = pReader.ReadInt();
                    
                    p.m_iAddHealth = pReader.ReadInt();
                    p.m_iAddInt    = pReader.ReadInt();
                    p.m_iAddTen    = pReader.ReadInt();
                    p.m_iAddCharm  = pReader.ReadInt();

                    p.m_iAddProtein= pReader.ReadInt();
                    p.m_iAddFat    = pReader.ReadInt();
                    p.m_iAddCarbo  = pReader.ReadInt();
                    p.m_iAddVitamin= pReader.ReadInt();
                    p.m_iAddMineral= pReader.ReadInt();

                    p.m_iFlowSecAtHeartTime= pReader.ReadInt();

                    // 갱신.
                    User pUser = m_pFW.GetMy();

                    var pList = (SchoolMemberList)(m_pFW.GetSave(define.eSave.SCHOOL_MEMBER_LIST));
                    // The member must be in the loaded member list, because the lookup result is
                    // used directly. Its heart time for the need is set to 0.
                    var pSchoolMember = pList.GetFromUserSerial (p.m_lUserSerial);
                    pSchoolMember.m_iLeftHeartTime[(int)p.m_eNeed] = 0;

                    // The visit profile comes from the school-member-visit save object that the
                    // visit reply filled.
                    SchoolMemberVisit pVisit = (SchoolMemberVisit)(m_pFW.GetSave (define.eSave.SCHOOL_MEMBER_VISIT));

                    BabyProfile pBabyPf = pVisit.GetBabyProfile ();
                    // Stats grow by the increments using raw indices, with ten at 3 and charm at
                    // 2.
                    pBabyPf.m_iStat[0] += p.m_iAddHealth;
                    pBabyPf.m_iStat[1] += p.m_iAddInt;
                    pBabyPf.m_iStat[3] += p.m_iAddTen;
                    pBabyPf.m_iStat[2] += p.m_iAddCharm;

                    // The old nutrients are captured before adding, for the animation.
                    float fPrevProtein = pBabyPf.m_fNutri[0];
                    float fPrevFat     = pBabyPf.m_fNutri[1];
                    float fPrevCarbo   = pBabyPf.m_fNutri[2];
                    float fPrevVitamin = pBabyPf.m_fNutri[3];
                    float fPrevMineral = pBabyPf.m_fNutri[4];

                    pBabyPf.m_fNutri[0] += p.m_iAddProtein;
                    pBabyPf.m_fNutri[1] += p.m_iAddFat;
                    pBabyPf.m_fNutri[2] += p.m_iAddCarbo;
                    pBabyPf.m_fNutri[3] += p.m_iAddVitamin;
                    pBabyPf.m_fNutri[4] += p.m_iAddMineral;

                    int iIncCoin = p.m_iAddCoin;

                    // 얼집 갱신.
                    GranulationItemTable pTable = (GranulationItemTable)(m_pFW.GetSave(define.eSave.GRANULATION_ITEM));
                    // Item consumption uses the same rule as the other granulation handlers.
                    for (int i=0; i<p.m_iCode.Length; ++i)
                    {
                        if (p.m_iCode[i] == define.INVALID_VALUE)
                            continue;

                        InvenItem pItem = pUser.GetItemFromInven (p.m_iCode[i]);
                        if (null == pItem)
                        {
                            Debug.LogError("if(null == pItem)");
                            continue;
                        }

                        --pItem.m_sCount;

                        GranulationItemTable.Profile pf = pTable.GetProfile(p.m_iCode[i]);
                        if (pf.recycle)
                            ++pItem.m_sRepairNeed;

                        if (pItem.m_sCount <= 0 && pItem.m_sRepairNeed <= 0)
                            pUser.RemoveItemFromInven(p.m_iCode[i]);
                    } // for (i)

                    // 연출.
                    var pAction = new SchoolGranulationAction { pUser = pUser, iIncCoin = iIncCoin, fPrevProtein = fPrevProtein, fPrevFat = fPrevFat, fPrevCarbo = fPrevCarbo, fPrevVitamin = fPrevVitamin, fPrevMineral = fPrevMineral, pData = new SchoolGranulationData { p = p, pOwner = this } };
                    // The queued steps repeat the granulation timeline; SchoolGranulationAction
                    // plays its animations and shows the result.
                    DelaySequence pS = m_pFW.GetDelaySequence();
                    // 연출 대기.
                    pS.Add (0, 0.5f, null);
                    pS.Add (0, 0.5f,
                            pEnterCallback: delegate () {
                                FadeUI pUI = (FadeUI)UiMgr.ins.Get(eUI.FadeUI);
                                pUI.UpdateContents ();
                                pUI.StartFade (1.0f);
                                pUI.SetVisible (true);

                                SceneTopUI pTopUI = (SceneTopUI)UiMgr.ins.Get(eUI.SceneTopUI);
                                pTopUI.VisibleGranulationBar(true);
                                pTopUI.RefresGranulationProgress (0.0f);
                                pTopUI.VisibleGranulationBar(false);
                            },
                            pLeaveCallback: delegate () { pAction.PlayStartAni(); }
                            );
                    pS.Add (0, 0.5f, null);
                    pS.Add (0, 8.0f, 
                            pEnterCallback: delegate () {
                                SceneTopUI pTopUI = (SceneTopUI)UiMgr.ins.Get(eUI.SceneTopUI);
                                pTopUI.RefresGranulationProgress (0.0f);
                                pTopUI.VisibleGranulationBar(true);
                            },
                            pDoCallback: delegate (float fAccumSec, float fLimitSec) { 
                                SceneTopUI pTopUI = (SceneTopUI)UiMgr.ins.Get(eUI.SceneTopUI);
                                // The bar fraction is accumulated over limit; 4 of 8 gives 0.5.
                                pTopUI.RefresGranulationProgress (fAccumSec / fLimitSec);
                            },
                            pLeaveCallback: delegate () {
                                FadeUI pUI = (FadeUI)UiMgr.ins.Get(eUI.FadeUI);
                                pUI.UpdateContents ();
                                pUI.StartFade(1.0f);
                                pUI.SetVisible (true);
                            }
                            );
                    pS.Add (0, 0.5f,
                            null, pLeaveCallback: delegate () { pAction.PlayEndAni(); }
                            );
                    pS.Add (0, 0.5f, null);
                    pS.Add (0, 1.0f, 
                            pEnterCallback: delegate () { pAction.AddCoin(); },
                            pLeaveCallback: delegate () { pAction.ShowResult(); } // 정상적인 종료.
                            );
                    pS.Add (0, 2.0f,
                            null, pLeaveCallback: delegate () {} // 정상적인 종료.
                            );
                } // if
                else
                {
                    // Every failure shows NO_HEARTTIME.
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.NO_HEARTTIME, MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // School chat page. Records carry a chat type, sender, 19-wide name, 49-wide message,
        // level, last-join seconds and a timestamp, and are paged with the usual rule.
        case prot.ru.game.PROT_RES_SCHOOL_CHAT:
            {
                Debug.Log("res_school_chat_list_s_u");
                res_school_chat_list_s_u p = res_school_chat_list_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_bReq    = pReader.ReadByte ();
                    p.m_iOffset = pReader.ReadInt ();
                    p.m_iCount  = pReader.ReadInt ();
                    // The count is clamped to the chat array.
                    p.m_iCount  = ClampCount(p.m_iCount, p.m_Chat.Length);
                    for (int i=0; i<p.m_iCount; ++i)
                    {
                        SchoolChat pChat = p.m_Chat [i];

                        pChat.m_lRowIndex = pReader.ReadLong ();
                        // The chat type read here is what the join-response handler later rewrites
                        // to accept or refuse.
                        pChat.m_eSchoolChat = (define.eSchoolChat)pReader.ReadInt ();
                        pChat.m_lFrom   = pReader.ReadLong();
                        pChat.m_pFromNickName = Func.RemoveNullChar(pReader.ReadUniString(19));
                        pChat.m_pMsg    = Func.RemoveNullChar(pReader.ReadUniString(49));
                        pChat.m_bLv     = pReader.ReadByte();
                        // The last-join seconds are an int here, unlike the 64-bit value in friend
                        // and member records.
                        pChat.m_iAccumSecAfterLastJoin = pReader.ReadInt();
                        pChat.m_sYear   = pReader.ReadShort();
                        pChat.m_bMonth  = pReader.ReadByte();
                        pChat.m_bDay    = pReader.ReadByte();
                        pChat.m_bHour   = pReader.ReadByte();
                        pChat.m_bMin    = pReader.ReadByte();
                    } // for (i)

                    SchoolChatList pList = (SchoolChatList)(m_pFW.GetSave(define.eSave.SCHOOL_CHAT_LIST));

                    // offset 처음 부터 받는 값이면 초기화.
                    if (p.m_iOffset == 0)
                        pList.Clear();

                    if (p.m_iOffset != 0
                    &&  p.m_iOffset == pList.GetCurrOffset())
                    { // 같은 offset에 대한 리스폰스 이기에 패킷을 더 이상 파싱하지 않습니다.
                    }
                    else
                    {
                        pList.SetCurrOffset(p.m_iOffset);

                        for (int i=0; i<p.m_iCount; ++i)
                        {
                            // A clone of each entry is stored in the school chat save list.
                            SchoolChat pNews = p.m_Chat [i].Clone ();
                            pList.Add(pNews);
                        } // for (i)
                    } // if ~ else (p.m_iOffset != 0 && p.m_iOffset == pList.GetCurrOffset())
                } // if 
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.REOPEN_UI + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Send school chat. The reply returns the refreshed chat page in the same record layout
        // and paging rule, without the request byte of the list reply.
        case prot.ru.game.PROT_RES_SEND_SCHOOL_CHAT:
            {
                Debug.Log("res_send_school_chat_s_u");
                res_send_school_chat_s_u p = res_send_school_chat_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_iOffset = pReader.ReadInt();
                    p.m_iCount  = pReader.ReadInt();
                    // The count is clamped before the records are read.
                    p.m_iCount  = ClampCount(p.m_iCount, p.m_Chat.Length);
                    for (int i=0; i<p.m_iCount; ++i)
                    {
                        SchoolChat pChat = p.m_Chat [i];

                        pChat.m_lRowIndex = pReader.ReadLong ();
                        pChat.m_eSchoolChat = (define.eSchoolChat)pReader.ReadInt ();
                        pChat.m_lFrom   = pReader.ReadLong();
                        pChat.m_pFromNickName = Func.RemoveNullChar(pReader.ReadUniString(19));
                        pChat.m_pMsg    = Func.RemoveNullChar(pReader.ReadUniString(49));
                        pChat.m_bLv     = pReader.ReadByte();
                        pChat.m_iAccumSecAfterLastJoin = pReader.ReadInt();
                        pChat.m_sYear   = pReader.ReadShort();
                        pChat.m_bMonth  = pReader.ReadByte();
                        pChat.m_bDay    = pReader.ReadByte();
                        pChat.m_bHour   = pReader.ReadByte();
                        pChat.m_bMin    = pReader.ReadByte();
                    } // for (i)

                    SchoolChatList pList = (SchoolChatList)(m_pFW.GetSave(define.eSave.SCHOOL_CHAT_LIST));

                    // offset 처음 부터 받는 값이면 초기화.
                    if (p.m_iOffset == 0)
                        pList.Clear();

                    if (p.m_iOffset != 0
                    &&  p.m_iOffset == pList.GetCurrOffset())
                    { // 같은 offset에 대한 리스폰스 이기에 패킷을 더 이상 파싱하지 않습니다.
                    }
                    else
                    {
                        pList.SetCurrOffset(p.m_iOffset);

                        for (int i=0; i<p.m_iCount; ++i)
                        {
                            SchoolChat pNews = p.m_Chat [i].Clone ();
                            pList.Add(pNews);
                        } // for (i)
                    } // if ~ else (p.m_iOffset != 0 && p.m_iOffset == pList.GetCurrOffset())
                } // if 
                else if (p.m_eRes == define.eResult.FAIL_WRONG_WORD)
                {
                    // FAIL_WRONG_WORD shows the alert. Other failures show RETRY.
                    Text pText = m_pFW.GetText();
                    m_pFW.PopAlertMsgBox (
                        pText.m_Text.WRONG_WORD,
                        AlertMsgBoxUI.eBtnType.OK,
                        delegate() { UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false); }, null
                        );
                }
                else
                { 
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.RETRY + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // School battle result for one title. It is only decoded into the reply for listeners; no
        // save object is changed.
        case prot.ru.game.PROT_RES_SCHOOL_BATTLE_RESULT:
            {
                Debug.Log("res_school_battle_result_s_u");
                res_school_battle_result_s_u p = res_school_battle_result_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_lSchoolSerial = pReader.ReadLong();
                    p.m_eTitle = (define.eStat)pReader.ReadInt();
                    p.m_pVsSchoolName = Func.RemoveNullChar(pReader.ReadUniString(13));
                    p.m_iWin = pReader.ReadInt();
                    p.m_iLose = pReader.ReadInt();
                    p.m_iDraw = pReader.ReadInt();
                    p.m_iCount = pReader.ReadInt();
                    // The count is clamped to the element array.
                    p.m_iCount = ClampCount(p.m_iCount, p.m_tElem.Length);
                    for (int i = 0; i < p.m_iCount; ++i)
                    {
                        var pElem = p.m_tElem[i];
                        pElem.m_lUserSerial = pReader.ReadLong();
                        pElem.m_bVs = pReader.ReadByte();
                        // Each element holds a serial, a versus byte and a 19-wide name.
                        pElem.m_pNickName = Func.RemoveNullChar(pReader.ReadUniString(19));
                    } // for (i)
                } // if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.REOPEN_UI + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // All school battle results. Success replaces the battle console: record and opponent
        // name, four rewards, and member results grouped by title.
        case prot.ru.game.PROT_RES_SCHOOL_BATTLE_ALL_RESULT:
            {
                Debug.Log("res_school_battle_all_result_s_u");
                res_school_battle_all_result_s_u p = res_school_battle_all_result_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_lSchoolSerial = pReader.ReadLong();
                    p.m_pVsSchoolName = Func.RemoveNullChar(pReader.ReadUniString(13));
                    p.m_iWin = pReader.ReadInt();
                    p.m_iLose = pReader.ReadInt();
                    p.m_iDraw = pReader.ReadInt();

                    // Exactly four reward entries are read, each an int code and a byte flag.
                    for (int i = 0; i<4; ++i)
                    {
                        p.m_tRewardElem[i].m_iRewardCode = pReader.ReadInt();
                        p.m_tRewardElem[i].m_bIsget = pReader.ReadByte();
                    }

                    // The member count is clamped after the fixed rewards are read.
                    p.m_iCount = pReader.ReadInt();
                    p.m_iCount = ClampCount(p.m_iCount, p.m_tMemberElem.Length);
                    for (int i = 0; i < p.m_iCount; ++i)
                    {
                        var pElem = p.m_tMemberElem[i];
                        pElem.m_lUserSerial = pReader.ReadLong();
                        pElem.m_bVs = pReader.ReadByte();
                        pElem.m_pNickName = Func.RemoveNullChar(pReader.ReadUniString(19));
                        pElem.m_pVsNickName = Func.RemoveNullChar(pReader.ReadUniString(19));
                        pElem.m_eTitle = (define.eStat)pReader.ReadInt();
                    }

                    SchoolBattleConsole pSchoolBattleConsole = (SchoolBattleConsole)m_pFW.GetSave(define.eSave.SCHOOL_BATTLE_CONSOLE);
                    // The console is cleared first, so this reply replaces every title at once.
                    pSchoolBattleConsole.Clear();
                    pSchoolBattleConsole.SetRecord(p.m_iWin, p.m_iLose, p.m_iDraw);
                    pSchoolBattleConsole.SetVsSchoolName(p.m_pVsSchoolName);

                    // Reward i is stored under the eStat value cast from i, so the reward order
                    // follows eStat values 0 to 3.
                    for (int i = 0; i < 4; ++i)//4개의 보상임은 변하지 않는 정보
                    {
                        res_school_battle_all_result_s_u.RewardElem rewardElem = p.m_tRewardElem[i];
                        var reward = pSchoolBattleConsole.GetReward((define.eStat)i);
                        reward.m_iRewardCode = rewardElem.m_iRewardCode;
                        // Any non-zero byte marks the reward as received.
                        reward.m_IsGet = rewardElem.m_bIsget != 0;
                    }

                    // Each member result is appended to the list for its own title.
                    for (int i = 0; i < p.m_iCount; ++i)
                    {
                        var pElem = p.m_tMemberElem[i];
                        var listBattleResult = pSchoolBattleConsole.Get(pElem.m_eTitle);
                        var battleResult = new SchoolBattleConsole.BattleResult();
                        battleResult.m_bVs = pElem.m_bVs;
                        battleResult.m_lUserSerial = pElem.m_lUserSerial;
                        battleResult.m_pNickName = pElem.m_pNickName;
                        battleResult.m_pVsNickName = pElem.m_pVsNickName;
                        listBattleResult.Add(battleResult);
                    }
                } // if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.REOPEN_UI + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate () { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // School battle for one title. Success sets the record and opponent name, then appends all
        // entries to that title's list.
        case prot.ru.game.PROT_RES_SCHOOL_BATTLE:
            {
                Debug.Log("res_school_battle_s_u");
                res_school_battle_s_u p = res_school_battle_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_eTitle = (define.eStat)pReader.ReadInt();
                    p.m_pVsSchoolName = Func.RemoveNullChar(pReader.ReadUniString(13));
                    p.m_iWin = pReader.ReadInt();
                    p.m_iLose = pReader.ReadInt();
                    p.m_iDraw = pReader.ReadInt();
                    p.m_iCount = pReader.ReadInt();
                    // The count is clamped to the element array.
                    p.m_iCount = ClampCount(p.m_iCount, p.m_tElem.Length);
                    for (int i = 0; i < p.m_iCount; ++i)
                    {
                        var pElem = p.m_tElem[i];
                        pElem.m_lUserSerial = pReader.ReadLong();
                        pElem.m_bVs = pReader.ReadByte();
                        pElem.m_pNickName = Func.RemoveNullChar(pReader.ReadUniString(19));
                        pElem.m_pVsNickName = Func.RemoveNullChar(pReader.ReadUniString(19));
                    } // for (i)

                    // Unlike the all-results reply, the console is not cleared. Entries are
                    // appended to the list of m_eTitle, while the record and the opponent name are
                    // overwritten.
                    SchoolBattleConsole pSchoolBattleConsole = (SchoolBattleConsole)m_pFW.GetSave(define.eSave.SCHOOL_BATTLE_CONSOLE);
                    pSchoolBattleConsole.SetRecord(p.m_iWin, p.m_iLose, p.m_iDraw);
                    pSchoolBattleConsole.SetVsSchoolName(p.m_pVsSchoolName);

                    for (int i = 0; i < p.m_iCount; ++i)
                    {
                        var pElem = p.m_tElem[i];
                        // All entries of this reply go to the same title list.
                        var listBattleResult = pSchoolBattleConsole.Get(p.m_eTitle);
                        var battleResult = new SchoolBattleConsole.BattleResult();
                        battleResult.m_bVs = pElem.m_bVs;
                        battleResult.m_lUserSerial = pElem.m_lUserSerial;
                        battleResult.m_pNickName = pElem.m_pNickName;
                        battleResult.m_pVsNickName = pElem.m_pVsNickName;
                        listBattleResult.Add(battleResult);
                    }
                } // if
                else if (p.m_eRes == define.eResult.FAIL_SCHOOL_MEMBER_LACK)
                {
                    // These two failures carry only the title, which is read before the alert.
                    p.m_eTitle = (define.eStat)pReader.ReadInt();

                    Text pText = m_pFW.GetText();
                    m_pFW.PopAlertMsgBox (
                        pText.m_Text.FAIL_SCHOOL_MEMBER_LACK,
                        AlertMsgBoxUI.eBtnType.OK,
                        delegate() { UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false); }, null
                        );
                }
                else if(p.m_eRes == define.eResult.FAIL_NOT_FOUND_VSSCHOOL)
                {
                    p.m_eTitle = (define.eStat)pReader.ReadInt();

                    Text pText = m_pFW.GetText();
                    m_pFW.PopAlertMsgBox(
                        pText.m_Text.FAIL_NOT_FOUND_VSSCHOOL,
                        AlertMsgBoxUI.eBtnType.OK,
                        delegate () { UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false); }, null
                        );
                }
                else
                { 
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.RETRY + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK, 
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // User list page. Records hold serial, 19-wide name, level, relationship, 11-wide random
        // account and last-join seconds, and are paged with the usual rule.
        case prot.ru.game.PROT_RES_USER_LIST:
            {
                Debug.Log("res_user_list_s_u");
                res_user_list_s_u p = res_user_list_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_iOffset = pReader.ReadInt();
                    p.m_iCount  = pReader.ReadInt();
                    // The count is clamped to the user array.
                    p.m_iCount  = ClampCount(p.m_iCount, p.m_User.Length);
                    for (int i=0; i<p.m_iCount; ++i)
                    {
                        var pElem = p.m_User[i];
                        pElem.m_lUserSerial = pReader.ReadLong ();
                        pElem.m_pNickName = Func.RemoveNullChar(pReader.ReadUniString(19));
                        pElem.m_iLv = pReader.ReadInt();
                        pElem.m_eRs = (define.eRelationShip)pReader.ReadInt ();
                        pElem.m_pRandomAccount = Func.RemoveNullChar(pReader.ReadString(11));
                        pElem.m_lAccumSecAfterLastJoin = pReader.ReadLong();
                     } // for (i)

                    // The user list save object also serves the friend request handler, which
                    // looks users up in it by serial.
                    var pList = (UserList)(m_pFW.GetSave(define.eSave.USER_LIST));

                    // offset 처음 부터 받는 값이면 초기화.
                    if (p.m_iOffset == 0)
                        pList.Clear();

                    if (p.m_iOffset != 0
                    &&  p.m_iOffset == pList.GetCurrOffset())
                    { // 같은 offset에 대한 리스폰스 이기에 패킷을 더 이상 파싱하지 않습니다.
                    }
                    else
                    {
                        pList.SetCurrOffset(p.m_iOffset);

                        for (int i=0; i<p.m_iCount; ++i)
                        {
                            var pElem = p.m_User[i];
                            var pElem2 = new UserList.Elem();
                            pElem2.m_lUserSerial = pElem.m_lUserSerial;
                            pElem2.m_pNickName = pElem.m_pNickName;
                            pElem2.m_iLv = pElem.m_iLv;
                            pElem2.m_eRs = pElem.m_eRs;
                            pElem2.m_pRandomAccount = pElem.m_pRandomAccount;
                            pElem2.m_lAccumSecAfterLastJoin = pElem.m_lAccumSecAfterLastJoin;
                            // Entries are added under their user serial as the key.
                            pList.Add(pElem2.m_lUserSerial, pElem2);
                        } // for (i)
                    } // if ~ else (p.m_iOffset != 0 && p.m_iOffset == pList.GetCurrOffset())
                } // if ~ else 
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.REOPEN_UI + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // User search by account. Success with the existence byte set fills the single
        // find-by-account element of the user list.
        case prot.ru.game.PROT_RES_USER_ACCOUNT:
            {
                Debug.Log("res_user_find_from_account_s_u");
                res_user_find_from_account_s_u p = res_user_find_from_account_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    // Only when the existence byte is 1 do the account and user fields follow.
                    // Otherwise the reply ends right after the byte.
                    p.m_bIsExist = pReader.ReadByte();
                    if (p.m_bIsExist == 1)
                    {
                        // The account here is read without RemoveNullChar, unlike most strings in
                        // this handler.
                        p.m_pUserAccount = pReader.ReadString(41);
                        p.m_User.m_lUserSerial = pReader.ReadLong();
                        p.m_User.m_pNickName = Func.RemoveNullChar(pReader.ReadUniString(19));
                        p.m_User.m_iLv = pReader.ReadInt();
                        p.m_User.m_eRs = (define.eRelationShip)pReader.ReadInt();
                        var pList = (UserList)(m_pFW.GetSave(define.eSave.USER_LIST));
                        // The result overwrites the single find-by-account element, replacing any
                        // previous search.
                        var pElem = pList.GetUserFindFromAccount();
                        pElem.m_lUserSerial = p.m_User.m_lUserSerial;
                        pElem.m_eRs = p.m_User.m_eRs;
                        pElem.m_iLv = p.m_User.m_iLv;
                        pElem.m_pNickName = p.m_User.m_pNickName;
                    }
                } // if ~ else 
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.RETRY + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // User search by nickname. Results go to the user list's nickname-find part with its own
        // offset.
        case prot.ru.game.PROT_RES_USER_FIND:
            {
                Debug.Log("res_user_find_from_nickname_s_u");
                res_user_find_from_nickname_s_u p = res_user_find_from_nickname_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_pNickName = Func.RemoveNullChar(pReader.ReadUniString(19));
                    p.m_iOffset = pReader.ReadInt();
                    p.m_iCount = pReader.ReadInt();
                    // The count is clamped to the user array.
                    p.m_iCount = ClampCount(p.m_iCount, p.m_User.Length);
                    for (int i=0; i<p.m_iCount; ++i)
                    {
                        var pElem = p.m_User[i];
                        pElem.m_lUserSerial = pReader.ReadLong ();
                        pElem.m_pNickName = Func.RemoveNullChar(pReader.ReadUniString(19));
                        pElem.m_iLv = pReader.ReadInt();
                        pElem.m_eRs = (define.eRelationShip)pReader.ReadInt ();
                        pElem.m_lAccumSecAfterLastJoin = pReader.ReadLong();
                        // Here the random account is read last and left untrimmed.
                        pElem.m_pRandomAccount = pReader.ReadString (11);
                     } // for (i)

                    var pList = (UserList)(m_pFW.GetSave(define.eSave.USER_LIST));

                    // offset 처음 부터 받는 값이면 초기화.
                    if (p.m_iOffset == 0)
                        pList.ClearNickNameFind();

                    // The duplicate check uses the nickname-find offset.
                    if (p.m_iOffset != 0
                    &&  p.m_iOffset == pList.GetNickNameFindOffset())
                    { // 같은 offset에 대한 리스폰스 이기에 패킷을 더 이상 파싱하지 않습니다.
                    }
                    else
                    {
                        pList.SetNickNameFindOffset(p.m_iOffset);

                        for (int i=0; i<p.m_iCount; ++i)
                        {
                            var pElem = p.m_User[i];
                            var pElem2 = new UserList.Elem();
                            pElem2.m_iLv = pElem.m_iLv;
                            pElem2.m_lUserSerial = pElem.m_lUserSerial;
                            // The name and account are copied with Clone into a new element.
                            pElem2.m_pNickName = (string)pElem.m_pNickName.Clone();
                            pElem2.m_eRs = pElem.m_eRs;
                            pElem2.m_lAccumSecAfterLastJoin = pElem.m_lAccumSecAfterLastJoin;
                            pElem2.m_pRandomAccount = (string)pElem.m_pRandomAccount.Clone();
                            pList.AddNickNameFind(pElem2);
                        } // for (i)
                    } // if ~ else (p.m_iOffset != 0 && p.m_iOffset == pList.GetCurrOffset())
                } // if
                else if (p.m_eRes == define.eResult.FAIL_WRONG_WORD)
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopAlertMsgBox (
                        pText.m_Text.WRONG_WORD,
                        AlertMsgBoxUI.eBtnType.OK,
                        delegate() { UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false); }, null
                        );
                }
                else
                { 
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.RETRY + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Contest information. It is only decoded for listeners: grade, month, subject, one byte
        // per entry of the day array, and the remaining seconds.
        case prot.ru.game.PROT_RES_CONTEST_INFO:
            {
                Debug.Log("res_contest_info_s_u");
                res_contest_info_s_u p = res_contest_info_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_ecg = (define.eContestGrade)pReader.ReadInt();
                    p.m_iMonth = pReader.ReadInt();
                    p.m_ecs = (define.eContestSubject)pReader.ReadInt();
                    // The day array's length decides how many bytes are read.
                    for (int i = 0; i < p.m_bDay.Length; ++i)
                    {
                        p.m_bDay[i] = pReader.ReadByte();
                    }
                    p.m_iLeftSec = pReader.ReadInt();
                }
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.REOPEN_UI + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate () { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Contest notice. It holds three day arrays read by their lengths, then a clamped list of
        // nicknames and school names, and is decoded for listeners only.
        case prot.ru.game.PROT_RES_CONTEST_NOTICE:
            {
                Debug.Log("res_contest_notice_s_u");
                res_contest_notice_s_u p = res_contest_notice_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_ecg = (define.eContestGrade)pReader.ReadInt();
                    p.m_iMonth = pReader.ReadInt();
                    p.m_ecs = (define.eContestSubject)pReader.ReadInt();
                    for (int i = 0; i < p.m_bDay1.Length; ++i)
                    {
                        p.m_bDay1[i] = pReader.ReadByte();
                    }
                    for (int i = 0; i < p.m_bDay2.Length; ++i)
                    {
                        p.m_bDay2[i] = pReader.ReadByte();
                    }
                    for (int i = 0; i < p.m_bDay3.Length; ++i)
                    {
                        p.m_bDay3[i] = pReader.ReadByte();
                    }
                    p.m_iCount = pReader.ReadInt();
                    // The count is clamped to the element array.
                    p.m_iCount = ClampCount(p.m_iCount, p.m_pElem.Length);
                    for (int i = 0; i < p.m_iCount; ++i)
                    {
                        p.m_pElem[i].m_pNickName = Func.RemoveNullChar(pReader.ReadUniString(19));
                        p.m_pElem[i].m_pSchoolName = Func.RemoveNullChar(pReader.ReadUniString(13));
                    }
                }
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.REOPEN_UI + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate () { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Contest step. Success stores the contest month, then opens the UI for the reported step.
        // A closed contest hides the contest screens and shows the notice.
        case prot.ru.game.PROT_RES_CONTEST_STEP:
            {
                Debug.Log("res_contest_step_s_u");
                res_contest_step_s_u p = res_contest_step_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_eStep = (define.eContestStep)pReader.ReadInt();
                    p.m_iMonth = pReader.ReadInt();

                    User pMy = m_pFW.GetMy();
                    // The month is stored before the step is examined, whatever the step.
                    pMy.SetContestMonth(p.m_iMonth);

                    Debug.Log(" define.eContestStep " + p.m_eStep);

                    // Most steps add a zero-length DelaySequence step whose entry callback updates
                    // and shows the matching contest UI.
                    if (p.m_eStep == define.eContestStep.CONTEST_1_JOIN_BEFORE)
                    {
                        m_pFW.GetDelaySequence().Add(0, 0.0f, delegate() {
                                UI pUI = UiMgr.ins.Get(eUI.Contest1JoinUI);
                                pUI.UpdateContents();
                                pUI.SetVisible(true);
                            }, null
                        );
                    }
                    else if (p.m_eStep == define.eContestStep.CONTEST_1_AUDIT)
                    {
                        m_pFW.GetDelaySequence().Add(0, 0.0f, delegate () {
                            UI pUI = UiMgr.ins.Get(eUI.Contest1ProgressUI);
                            pUI.UpdateContents();
                            pUI.SetVisible(true);
                        }, null
                        );
                    }
                    else if (p.m_eStep == define.eContestStep.CONTEST_1_OUT)
                    {
                        m_pFW.GetDelaySequence().Add(0, 0.0f, delegate () {
                            UI pUI = UiMgr.ins.Get(eUI.Contest1FailUI);
                            pUI.UpdateContents();
                            pUI.SetVisible(true);
                        }, null
                        );
                    }
                    else if (p.m_eStep == define.eContestStep.CONTEST_2_JOIN_BEFORE)
                    {
                        // The second-round join UI is also reset before it is updated, unlike the
                        // first-round UIs.
                        m_pFW.GetDelaySequence().Add(0, 0.0f, delegate () {
                            UI pUI = UiMgr.ins.Get(eUI.Contest2JoinUI);
                            pUI.ResetContents();
                            pUI.UpdateContents();
                            pUI.SetVisible(true);
                        }, null
                        );
                    }
                    else if (p.m_eStep == define.eContestStep.CONTEST_2_AUDIT)
                    {
                        // The final-audit step hides the contest UIs and shows FINAL_AUDIT. Its OK
                        // switches the stadium scene back to the world scene.
                        UiMgr.ins.SetVisible(eUI.Contest1JoinUI, false);
                        UiMgr.ins.SetVisible(eUI.Contest1ProgressUI, false);
                        UiMgr.ins.SetVisible(eUI.Contest1FailUI, false);
                        UiMgr.ins.SetVisible(eUI.Contest1JoinUI, false);
                        UiMgr.ins.SetVisible(eUI.Contest2ResultUI, false);

                        Text pText = m_pFW.GetText();
                        m_pFW.PopMsgBox(
                            pText.m_Text.FINAL_AUDIT, MsgBoxUI.eBtnType.OK,
                            delegate () { MsgBoxUI.ins.SetVisible(false);
                                          StadiumSceneUI ui = (StadiumSceneUI)UiMgr.ins.Get(eUI.StadiumSceneUI);
                                          ui.ChangeToWorldScene();
                            }, null 
                        );
                    }
                    else if (p.m_eStep == define.eContestStep.Contest2ResultUI)
                    {
                        // The result UI is reset, updated and shown through the sequence.
                        m_pFW.GetDelaySequence().Add(0, 0.0f, delegate () {
                            UI pUI = UiMgr.ins.Get(eUI.Contest2ResultUI);
                            pUI.ResetContents();
                            pUI.UpdateContents();
                            pUI.SetVisible(true);
                        }, null
                        );
                    }
                } // if
                else if (p.m_eRes == define.eResult.FAIL_CONTEST_NOT_OPEN)
                {

                    // A closed contest hides the contest UIs, then resets, updates and shows the
                    // contest notice UI.
                    UiMgr.ins.SetVisible(eUI.Contest1JoinUI, false);
                    UiMgr.ins.SetVisible(eUI.Contest1ProgressUI, false);
                    UiMgr.ins.SetVisible(eUI.Contest1FailUI, false);
                    UiMgr.ins.SetVisible(eUI.Contest1JoinUI, false);
                    UiMgr.ins.SetVisible(eUI.Contest2ResultUI, false);
                    ContestNoticeUI pUI = (ContestNoticeUI)UiMgr.ins.Get(eUI.ContestNoticeUI);
                    pUI.ResetContents();
                    pUI.UpdateContents();
                    pUI.SetVisible(true);
                }
                else
                {
                    // Other failures are fatal: the popup's OK quits the application.
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.HAPPEN_ERROR + bMsg,
                        MsgBoxUI.eBtnType.OK, 
                        delegate() { Application.Quit(); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // First-round submission. Success sets the coin to the server total.
        case prot.ru.game.PROT_RES_CONTEST1_SUBMIT:
            {
                Debug.Log("res_contest_1_submit_s_u");
                res_contest_1_submit_s_u p = res_contest_1_submit_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_iTotalCoin = pReader.ReadInt();

                    User pMy = m_pFW.GetMy();
                    // The total replaces the local coin.
                    pMy.SetCoin(p.m_iTotalCoin);
                } // if (p.m_eRes == define.eResult.SUCCESS)
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.REOPEN_UI + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // First-round rank page. Success stores my rank, score, cutline and time, then pages the
        // rank entries into the contest rank list.
        case prot.ru.game.PROT_RES_CONTEST1_RANK_LIST:
            {
                Debug.Log("res_contest_1_submit_s_u");
                res_contest_1_rank_list_s_u p = res_contest_1_rank_list_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_iOffset = pReader.ReadInt();
                    p.m_iMyRank = pReader.ReadInt();
                    p.m_iMyScore = pReader.ReadInt();
                    p.m_iCutlineScore = pReader.ReadInt();
                    p.m_iLeftTime = pReader.ReadInt();

                    p.m_iCount = pReader.ReadInt();
                    // The count is clamped to the rank array.
                    p.m_iCount = ClampCount(p.m_iCount, p.m_tRankList.Length);
                    for (int i = 0; i < p.m_iCount; ++i)
                    {
                        p.m_tRankList[i].m_lUserSerial = pReader.ReadLong();
                        p.m_tRankList[i].m_pNickName = Func.RemoveNullChar(pReader.ReadUniString(19));
                        p.m_tRankList[i].m_iScore = pReader.ReadInt();
                        p.m_tRankList[i].m_pSchoolName = Func.RemoveNullChar(pReader.ReadUniString(13));
                    }
                    
                    var pSchoolContestRank = (ContestRankList)m_pFW.GetSave(define.eSave.CONTEST_RANK_LIST);
                    // My values are stored before the offset-0 clear below.
                    pSchoolContestRank.SetMyRank(p.m_iMyRank);
                    pSchoolContestRank.SetMyScore(p.m_iMyScore);
                    pSchoolContestRank.SetCutline(p.m_iCutlineScore);
                    pSchoolContestRank.SetLeftTime(p.m_iLeftTime);
                    // Offset 0 clears the stored entries before this page is added.
                    if (p.m_iOffset == 0)
                        pSchoolContestRank.Clear();

                    if (p.m_iOffset != 0
                         && p.m_iOffset == pSchoolContestRank.GetCurrOffset())
                    { // 같은 offset에 대한 리스폰스 이기에 패킷을 더 이상 파싱하지 않습니다.
                    }
                    else
                    {
                        pSchoolContestRank.SetCurrOffset(p.m_iOffset);

                        for (int i = 0; i < p.m_iCount; ++i)
                        {
                            var pRank = new ContestRankList.Elem();
                            var pRankUser = p.m_tRankList[i];
                            // Each entry is copied into a new list element, with the nickname
                            // copied through Clone.
                            pRank.m_pNickName = (string)pRankUser.m_pNickName.Clone();
                            pRank.m_lUserSerial = pRankUser.m_lUserSerial;
                            pRank.m_iScore = pRankUser.m_iScore;
                            pRank.m_pSchoolName = pRankUser.m_pSchoolName;
                            pSchoolContestRank.Add(pRank);
                        } // for (i)
                    } // if ~ else (p.m_iOffset != 0 && p.m_iOffset == pList.GetCurrOffset())
                } // if (p.m_eRes == define.eResult.SUCCESS)
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.REOPEN_UI + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate () { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Second-round submission. Success reads one int per score slot, sized by the array, then
        // the total and the remaining seconds.
        case prot.ru.game.PROT_RES_CONTEST2_SUBMIT:
            {
                Debug.Log("res_contest_2_submit_s_u");
                res_contest_2_submit_s_u p = res_contest_2_submit_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    // The number of scores read equals the reply array's length.
                    for (int i = 0; i < p.m_iScore.Length; ++i)
                    {
                        p.m_iScore[i] = pReader.ReadInt();
                    }

                    p.m_iTotalScore = pReader.ReadInt();
                    p.m_iLeftSec = pReader.ReadInt();
                } // if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.REOPEN_UI + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate () { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Second-round submission info. It begins with a submitted byte, then has the same score
        // layout as the submission reply, and is decoded for listeners only.
        case prot.ru.game.PROT_RES_CONTEST2_SUBMIT_INFO:
            {
                Debug.Log("res_contest_2_submit_info_s_u");
                res_contest_2_submit_info_s_u p = res_contest_2_submit_info_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_bIsSubmit = pReader.ReadByte();
                    for (int i = 0; i < p.m_iScore.Length; ++i)
                    {
                        p.m_iScore[i] = pReader.ReadInt();
                    }

                    p.m_iTotalScore = pReader.ReadInt();
                    p.m_iLeftSec = pReader.ReadInt();
                } // if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.REOPEN_UI + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate () { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Second-round finish. Success hides the contest UIs and shows FINAL_AUDIT, whose OK
        // returns from the stadium to the world scene.
        case prot.ru.game.PROT_RES_CONTEST2_SUBMIT_FINISH:
            {
                Debug.Log("res_contest_2_submit_finish_s_u");
                res_contest_2_submit_finish_s_u p = res_contest_2_submit_finish_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    UiMgr.ins.SetVisible(eUI.Contest1JoinUI, false);
                    UiMgr.ins.SetVisible(eUI.Contest1ProgressUI, false);
                    UiMgr.ins.SetVisible(eUI.Contest1FailUI, false);
                    UiMgr.ins.SetVisible(eUI.Contest1JoinUI, false);
                    UiMgr.ins.SetVisible(eUI.Contest2ResultUI, false);

                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.FINAL_AUDIT, MsgBoxUI.eBtnType.OK,
                        delegate () {
                            MsgBoxUI.ins.SetVisible(false);
                            StadiumSceneUI ui = (StadiumSceneUI)UiMgr.ins.Get(eUI.StadiumSceneUI);
                            ui.ChangeToWorldScene();
                        }, null
                    );
                } // if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.REOPEN_UI + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate () { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Second-round result page. Success stores my rank and score and pages name, school,
        // reward and score entries into the shared contest rank list.
        case prot.ru.game.PROT_RES_CONTEST2_RESULT:
            {
                Debug.Log("res_contest_2_result_s_u");
                res_contest_2_result_s_u p = res_contest_2_result_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_iOffset = pReader.ReadInt();
                    p.m_iMyRank = pReader.ReadInt();
                    p.m_iMyScore = pReader.ReadInt();
                    p.m_i1stLv = pReader.ReadInt();
                    p.m_b1stBabySex = pReader.ReadByte();
                    p.m_i1stEquipCostume = pReader.ReadInt();

                    p.m_iCount = pReader.ReadInt();
                    // The count is clamped to the user array.
                    p.m_iCount = ClampCount(p.m_iCount, p.m_User.Length);
                    for (int i = 0; i < p.m_iCount; ++i)
                    {
                        var pElem = p.m_User[i];
                        pElem.m_pNickName = Func.RemoveNullChar(pReader.ReadUniString(19));
                        pElem.m_pSchoolName = Func.RemoveNullChar(pReader.ReadUniString(13));
                        pElem.m_pReward = Func.RemoveNullChar(pReader.ReadUniString(13));
                        pElem.m_iScore = pReader.ReadInt();
                    }
                    var pSchoolContestRank = (ContestRankList)m_pFW.GetSave(define.eSave.CONTEST_RANK_LIST);
                    // Here the list is cleared before my rank and score are set, the reverse of
                    // the first-round rank handler.
                    if (p.m_iOffset == 0)
                        pSchoolContestRank.Clear();

                    pSchoolContestRank.SetMyRank(p.m_iMyRank);
                    pSchoolContestRank.SetMyScore(p.m_iMyScore);

                    if (p.m_iOffset != 0
                        && p.m_iOffset == pSchoolContestRank.GetCurrOffset())
                    { // 같은 offset에 대한 리스폰스 이기에 패킷을 더 이상 파싱하지 않습니다.
                    }
                    else
                    {
                        pSchoolContestRank.SetCurrOffset(p.m_iOffset);

                        for (int i = 0; i < p.m_iCount; ++i)
                        {
                            var pRankUser = p.m_User[i];
                            var pRank = new ContestRankList.Elem();
                            pRank.m_iScore = pRankUser.m_iScore;
                            pRank.m_pNickName = pRankUser.m_pNickName;
                            pRank.m_pReward = pRankUser.m_pReward;
                            pRank.m_pSchoolName = pRankUser.m_pSchoolName;
                            // Result entries carry no user serial, so each gets -1.
                            pRank.m_lUserSerial = (long)(-1);
                            pSchoolContestRank.Add(pRank);
                        } // for (i)
                    } // if ~ else (p.m_iOffset != 0 && p.m_iOffset == pList.GetCurrOffset())
                } // if (p.m_eRes == define.eResult.SUCCESS)
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.REOPEN_UI + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate () { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Battle reward receipt. Success marks the title's reward as received on the battle
        // console and confirms that it was sent as a gift.
        case prot.ru.game.PROT_RES_SCHOOL_BATTLE_REWARD_RECEIPT:
            {
                Debug.Log("res_school_battle_reward_receipt_s_u");
                res_school_battle_reward_receipt_s_u p = res_school_battle_reward_receipt_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_eTitle = (define.eStat)pReader.ReadInt();
                    var schoolBattleConsole = (SchoolBattleConsole)m_pFW.GetSave(define.eSave.SCHOOL_BATTLE_CONSOLE);
                    // The reward of the returned title is looked up and flagged, so the console
                    // shows it as received.
                    var reward = schoolBattleConsole.GetReward(p.m_eTitle);
                    reward.m_IsGet = true;

                    // 팝업.
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.REWARD_SEND_GIFT, MsgBoxUI.eBtnType.OK, 
                        delegate() {
                            MsgBoxUI.ins.SetVisible(false);
                        }, null
                    );

                } // if (p.m_eRes == define.eResult.SUCCESS)
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.RETRY + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Show-off info, matched by the literal id 131. Success stores the record and four
        // title-finished flags.
        case 131:
            {
                Debug.Log("res_showoff_info_s_u");
                res_showoff_info_s_u p = res_showoff_info_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_iWin  = pReader.ReadInt();
                    p.m_iLose = pReader.ReadInt();
                    p.m_iDraw = pReader.ReadInt();
                    // Exactly four title bytes are read.
                    for (int i = 0; i < 4; ++i)
                        p.m_bTitleFinished[i] = pReader.ReadByte();

                    User pMy = m_pFW.GetMy();
                    pMy.SetShowOffWinLoseDraw(p.m_iWin, p.m_iLose, p.m_iDraw);

                    var pList = (ShowOffUserList)(m_pFW.GetSave(define.eSave.SHOWOFF_LIST));
                    // Title i maps to eStat i, and any non-zero byte marks it finished.
                    for (int i = 0; i < 4; ++i)
                        pList.SetTitleState((define.eStat)i, p.m_bTitleFinished[i] == 0 ? false : true);
                } // if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.REOPEN_UI + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate () { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Show-off opponents, literal id 133. Success rebuilds the show-off user list from new
        // objects.
        case 133:
            {
                Debug.Log("res_showoff_userlist_s_u");
                res_showoff_userlist_s_u p = res_showoff_userlist_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    // The count is not clamped. Entries are created as new ShowOffUser objects and
                    // collected in m_tUser after it is cleared.
                    int iCount = pReader.ReadInt();
                    p.m_tUser.Clear();
                    for (int i = 0; i < iCount; ++i)
                    {
                        ShowOffUser pUser = new ShowOffUser();
                        pUser.m_lUserSerial = pReader.ReadLong();
                        pUser.m_iLv         = pReader.ReadInt();
                        pUser.m_pName       = Func.RemoveNullChar(pReader.ReadUniString(19));
                        pUser.m_iWin        = pReader.ReadInt();
                        pUser.m_iLose       = pReader.ReadInt();
                        pUser.m_iDraw       = pReader.ReadInt();
                        // Each opponent carries four stat ints.
                        for (int j = 0; j < 4; ++j)
                            pUser.m_iStat[j] = pReader.ReadInt();
                        p.m_tUser.Add(pUser);
                    } // for (i)

                    var pList = (ShowOffUserList)(m_pFW.GetSave(define.eSave.SHOWOFF_LIST));
                    // The save list is fully replaced, with entries keyed by user serial.
                    pList.Clear();
                    for (int i = 0; i < iCount; ++i)
                        pList.Add(p.m_tUser[i].m_lUserSerial, p.m_tUser[i]);
                } // if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.REOPEN_UI + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate () { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Show-off result, literal id 135. Success marks the title done, grants rewards, updates
        // the record, and opens the result UI with a click handler.
        case 135:
            {
                Debug.Log("res_showoff_result_set_s_u");
                res_showoff_result_set_s_u p = res_showoff_result_set_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_eTitle           = (define.eStat)pReader.ReadInt();
                    p.m_iMyScore         = pReader.ReadInt();
                    p.m_iOtherScore      = pReader.ReadInt();
                    p.m_iRewardItemCode  = pReader.ReadInt();
                    p.m_iRewardItemCount = pReader.ReadInt();
                    p.m_iRewardCoin      = pReader.ReadInt();

                    ShowOffUserList pShowOffList = (ShowOffUserList)(m_pFW.GetSave(define.eSave.SHOWOFF_LIST));
                    // The played title is flagged finished first, so the click handler's
                    // all-titles check sees it.
                    pShowOffList.SetTitleState(p.m_eTitle, true);

                    // 보상.
                    User pMy = m_pFW.GetMy();
                    // The reward coin is added. Below, the win, loss or draw count grows by one by
                    // comparing scores: 12 against 9 is a win, 9 against 12 a loss, 9 against 9 a
                    // draw.
                    pMy.SetCoin(pMy.GetCoin() + p.m_iRewardCoin);
                    // The reward item is granted only for a positive count, stacked onto a held
                    // item or inserted with repair need 0.
                    if (p.m_iRewardItemCount > 0)
                    {
                        int iCount = pMy.GetItemCountFromInven(p.m_iRewardItemCode);
                        if (iCount > 0)
                             pMy.GetItemFromInven(p.m_iRewardItemCode).m_sCount += (short)p.m_iRewardItemCount;
                        else pMy.InsertItemToInven(p.m_iRewardItemCode, (short)p.m_iRewardItemCount, 0);
                    }

                    // 전적.
                    if (p.m_iMyScore > p.m_iOtherScore)
                        pMy.SetShowOffWinLoseDraw(pMy.GetShowOffWin() + 1, pMy.GetShowOffLose(), pMy.GetShowOffDraw());
                    else if (p.m_iMyScore < p.m_iOtherScore)
                        pMy.SetShowOffWinLoseDraw(pMy.GetShowOffWin(), pMy.GetShowOffLose() + 1, pMy.GetShowOffDraw());
                    else
                        pMy.SetShowOffWinLoseDraw(pMy.GetShowOffWin(), pMy.GetShowOffLose(), pMy.GetShowOffDraw() + 1);

                    // The result UI is reset, filled with the scores and rewards, updated and
                    // shown before the click handler is attached.
                    ShowOffResultUI pUI = (ShowOffResultUI)UiMgr.ins.Get(eUI.ShowOffResultUI);
                    pUI.ResetContents();
                    pUI.SetInfo(p.m_iMyScore, p.m_iOtherScore, p.m_iRewardItemCode, p.m_iRewardItemCount, p.m_iRewardCoin);
                    pUI.UpdateContents();
                    pUI.SetVisible(true);
                    // On click, the result and game UIs close. If every title is finished the main
                    // room icons are refreshed; otherwise the lobby is reset and reopened. The top
                    // UI is updated in both cases.
                    pUI.SetOnClick(delegate () {
                        pUI.SetVisible(false);
                        UiMgr.ins.SetVisible(eUI.ShowOffGameUI, false);

                        // The list is captured by the closure, so the check runs at click time.
                        if (pShowOffList.IsFinishedAllTitle())
                        {
                            MainRoomSceneUI pMainUI = (MainRoomSceneUI)UiMgr.ins.Get(eUI.MainRoomSceneUI);
                            pMainUI.RefreshIcons();
                        }
                        else
                        {
                            ShowOffLobbyUI pLobbyUI = (ShowOffLobbyUI)UiMgr.ins.Get(eUI.ShowOffLobbyUI);
                            pLobbyUI.ResetContents();
                            pLobbyUI.UpdateContents();
                            pLobbyUI.SetVisible(true);
                        }

                        SceneTopUI pTopUI = (SceneTopUI)UiMgr.ins.Get(eUI.SceneTopUI);
                        pTopUI.UpdateContents();
                    });
                } // if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.RETRY + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate () { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Quiz result, literal id 137. Success marks the quiz finished, adds the reward coin and
        // item, and refreshes the main room icons.
        case 137:
            {
                Debug.Log("res_quiz_result_set_s_u");
                res_quiz_result_set_s_u p = res_quiz_result_set_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_iQuizCode        = pReader.ReadInt();
                    p.m_iAnswer          = pReader.ReadInt();
                    p.m_iRewardItemCode  = pReader.ReadInt();
                    p.m_iRewardItemCount = pReader.ReadInt();
                    p.m_iRewardCoin      = pReader.ReadInt();

                    User pMy = m_pFW.GetMy();
                    // The finished flag is set before the icons are refreshed, so they reflect the
                    // completed quiz.
                    pMy.SetFinishedQuiz(true);
                    pMy.SetCoin(pMy.GetCoin() + p.m_iRewardCoin);
                    // The reward item is granted only for a positive count.
                    if (p.m_iRewardItemCount > 0)
                    {
                        int iCount = pMy.GetItemCountFromInven(p.m_iRewardItemCode);
                        if (iCount > 0)
                             pMy.GetItemFromInven(p.m_iRewardItemCode).m_sCount += (short)p.m_iRewardItemCount;
                        else pMy.InsertItemToInven(p.m_iRewardItemCode, (short)p.m_iRewardItemCount, 0);
                    }

                    MainRoomSceneUI pUI = (MainRoomSceneUI)UiMgr.ins.Get(eUI.MainRoomSceneUI);
                    pUI.RefreshIcons();
                } // if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.RETRY + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate () { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Quest list page, literal id 141. Quests are appended, and further pages are requested
        // until none remain.
        case 141:
            {
                Debug.Log("res_quest_list_s_u");
                // The wait overlay is hidden on each page.
                UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                res_quest_list_s_u p = res_quest_list_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_iOffset = pReader.ReadInt();
                    // The count is not clamped; each quest is built as a new object.
                    p.m_iCount  = pReader.ReadInt();

                    User pMy = m_pFW.GetMy();
                    // The offset is stored before the quests are added.
                    pMy.SetQuestOffset(p.m_iOffset);
                    for (int i = 0; i < p.m_iCount; ++i)
                    {
                        Quest pQuest = new Quest();
                        pQuest.m_iCode      = pReader.ReadInt();
                        pQuest.m_bFinish    = pReader.ReadByte();
                        pQuest.m_bGetReward = pReader.ReadByte();
                        pMy.AddQuest(pQuest);
                    } // for (i)

                    // 다음 리스트 요청.
                    if (pMy.IsExistNextQuestListFromServer())
                    {
                        // While more quests remain, the next page is requested and the handler
                        // returns without calling Recv. Listeners are notified only for the final
                        // page, so three pages produce one Recv call.
                        req_quest_list_u_s pSend = req_quest_list_u_s.GetInstance();
                        pSend.m_pAccount = Preference.GetAccountId();
                        pSend.m_pPassword = Preference.GetAccountPw();
                        pSend.m_iOffset = pMy.GetNextQuestOffset();
                        Send_req_quest_list_u_s(pSend);
                        return;
                    }
                } // if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.HAPPEN_ERROR + bMsg, MsgBoxUI.eBtnType.OK,
                        delegate () { Application.Quit(); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Quest finish state, literal id 143. Success updates or creates the local quest with that
        // code.
        case 143:
            {
                Debug.Log("res_quest_finish_set_s_u");
                res_quest_finish_set_s_u p = res_quest_finish_set_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_pQuest.m_iCode      = pReader.ReadInt();
                    p.m_pQuest.m_bFinish    = pReader.ReadByte();
                    p.m_pQuest.m_bGetReward = pReader.ReadByte();

                    User pMy = m_pFW.GetMy();
                    Quest pQuest = pMy.GetQuestFromCode(p.m_pQuest.m_iCode);
                    // An unknown code gets a new quest, which is added before its fields are set.
                    if (null == pQuest)
                    {
                        pQuest = new Quest();
                        pMy.AddQuest(pQuest);
                    }
                    pQuest.m_iCode      = p.m_pQuest.m_iCode;
                    pQuest.m_bGetReward = p.m_pQuest.m_bGetReward;
                    pQuest.m_bFinish    = p.m_pQuest.m_bFinish;
                } // if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.HAPPEN_ERROR + bMsg, MsgBoxUI.eBtnType.OK,
                        delegate () { Application.Quit(); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Quest reward, literal id 145. Success adds the reward coin and item and marks the
        // quest's reward as received.
        case 145:
            {
                Debug.Log("res_quest_reward_get_s_u");
                // The wait overlay is hidden before the result is read.
                UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                res_quest_reward_get_s_u p = res_quest_reward_get_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_iCode      = pReader.ReadInt();
                    p.m_iItemCode  = pReader.ReadInt();
                    p.m_iItemCount = pReader.ReadInt();
                    p.m_iCoin      = pReader.ReadInt();

                    // 졸업 퀘스트.
                    if (p.m_iCode == 6803)
                    {
                        // For that one quest code the graduate UI is shown and the handler returns
                        // at once. No coin, item or reward flag is applied, and Recv is not
                        // called.
                        UI pUI = UiMgr.ins.Get(eUI.GraduateUI);
                        pUI.ResetContents();
                        pUI.UpdateContents();
                        pUI.SetVisible(true);
                        return;
                    }

                    User pMy = m_pFW.GetMy();
                    pMy.SetCoin(pMy.GetCoin() + p.m_iCoin);

                    // The item is stacked onto an existing entry or inserted with repair need 0.
                    InvenItem pItem = pMy.GetItemFromInven(p.m_iItemCode);
                    if (null == pItem)
                         pMy.InsertItemToInven(p.m_iItemCode, (short)p.m_iItemCount, 0);
                    else pItem.m_sCount += (short)p.m_iItemCount;

                    // The quest must already exist locally, because the lookup result is used
                    // directly.
                    Quest pQuest = pMy.GetQuestFromCode(p.m_iCode);
                    pQuest.m_bGetReward = 1;
                } // if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.RETRY + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate () { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;
            
        // Frame rank page. Success reads my own entry, then the ranked entries, straight into the
        // frame rank list.
        case prot.ru.game.PROT_RES_FRAME_RANK:
            {
                Debug.Log("res_frame_ranks_s_u");
                UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                res_frame_ranks_s_u p = res_frame_ranks_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_bReq = pReader.ReadByte();
                    p.m_iOffset = pReader.ReadInt();
                    p.m_My.m_iNo = pReader.ReadInt();
                    p.m_My.m_NickName = Func.RemoveNullChar(pReader.ReadUniString(19));
                    p.m_My.m_SchoolName = Func.RemoveNullChar(pReader.ReadUniString(13));
                    p.m_My.m_iScore = pReader.ReadInt();
                    p.m_My.m_pRandomAccount = Func.RemoveNullChar(pReader.ReadString(11));

                    // The count is not clamped here. Elements are built directly from the reader,
                    // without a reply array.
                    p.m_iCount = pReader.ReadInt();
                    
                    var pList = (FrameRankList)m_pFW.GetSave(define.eSave.FRAME_RANK_LIST);

                    // offset 처음 부터 받는 값이면 초기화.
                    if (p.m_iOffset == 0)
                        pList.Clear();

                    // The offset is stored for every page; this handler has no duplicate-page
                    // check.
                    pList.SetCurrOffset(p.m_iOffset);

                    for (int i = 0; i < p.m_iCount; ++i)
                    {
                        var pElement = new FrameRankList.Elem();
                        pElement.m_iNo = pReader.ReadInt();
                        pElement.m_NickName = Func.RemoveNullChar(pReader.ReadUniString(19));
                        pElement.m_SchoolName = Func.RemoveNullChar(pReader.ReadUniString(13));
                        pElement.m_iScore = pReader.ReadInt();
                        pElement.m_pRandomAccount = Func.RemoveNullChar(pReader.ReadString(11));
                        pList.Add(pElement);
                    } // for (i)
                    // My rank is set after the page's entries are added.
                    pList.SetMyRank(p.m_My.m_iNo, p.m_My.m_NickName, p.m_My.m_SchoolName, p.m_My.m_iScore, p.m_My.m_pRandomAccount);
                } // if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.RETRY + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate () { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Run-game tutorial. Success stores the completed step for the run game; failures have no
        // popup.
        case prot.ru.tuto.PROT_RES_RUN_TUTO:	// 해당 튜토 완료.
            {
                Debug.Log("res_rungame_tuto_s_u");
                res_rungame_tuto_s_u p = res_rungame_tuto_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_iTuto = pReader.ReadInt();

                    var pMy = m_pFW.GetMy();
                    // The int is cast to eTutoStep and kept separately from the main tutorial
                    // step.
                    pMy.SetRunTutoStep((define.eTutoStep)p.m_iTuto);
                } // if

                // Recv runs for every result.
                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Ad view reward. Success adds two reward items to the inventory and lists them in an item
        // popup.
        case prot.ru.game.PROT_RES_VUNGLE_VIEW_FINISH:	// 광고 시청 완료에 대한 응답.
            {
                Debug.Log("res_vungle_view_finish_s_u");
                res_vungle_view_finish_s_u p = res_vungle_view_finish_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_iItemCode1 = pReader.ReadInt();
                    p.m_iItemCount1 = pReader.ReadInt();
                    p.m_iItemCode2 = pReader.ReadInt();
                    p.m_iItemCount2 = pReader.ReadInt();

                    var pMy = m_pFW.GetMy();
                    // Each item goes onto an existing stack, or is inserted with repair need 0.
                    var pInvenItem1 = pMy.GetItemFromInven(p.m_iItemCode1);
                    if (pInvenItem1 == null)
                    {
                        pMy.InsertItemToInven(p.m_iItemCode1, (short)p.m_iItemCount1, 0);
                    }
                    else
                    {
                        pInvenItem1.m_sCount += (short)p.m_iItemCount1;
                    }

                    var pInvenItem2 = pMy.GetItemFromInven(p.m_iItemCode2);
                    if (pInvenItem2 == null)
                    {
                        pMy.InsertItemToInven(p.m_iItemCode2, (short)p.m_iItemCount2, 0);
                    }
                    else
                    {
                        pInvenItem2.m_sCount += (short)p.m_iItemCount2;
                    }

                    // Both reward entries are listed, even when a count is zero.
                    System.Collections.Generic.List<ItemMsgBoxUI.InElem> listItem = new System.Collections.Generic.List<ItemMsgBoxUI.InElem>();
                    var rewardItem1 = new ItemMsgBoxUI.InElem();
                    rewardItem1.m_e = ItemMsgBoxUI.InElem.eType.ITEM;
                    rewardItem1.m_iItemCode = p.m_iItemCode1;
                    rewardItem1.m_iCount = p.m_iItemCount1;
                    listItem.Add(rewardItem1);

                    var rewardItem2 = new ItemMsgBoxUI.InElem();
                    rewardItem2.m_e = ItemMsgBoxUI.InElem.eType.ITEM;
                    rewardItem2.m_iItemCode = p.m_iItemCode2;
                    rewardItem2.m_iCount = p.m_iItemCount2;
                    listItem.Add(rewardItem2);

                    // The popup's callback only hides the item box.
                    m_pFW.PopItemMsgBox(
                        listItem,
                        delegate () 
                        {
                            UiMgr.ins.SetVisible(eUI.ItemMsgBoxUI, false); 
                        }
                        );
                }// if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.HAPPEN_ERROR + bMsg, MsgBoxUI.eBtnType.OK,
                        delegate () { Application.Quit(); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Item cooldown page. Cooldowns are replaced from offset 0 and appended page by page, and
        // a next page is requested while more remain.
        case prot.ru.game.PROT_RES_ITEM_COOLTIME:
            {
                Debug.Log("res_item_cooltime_s_u");
                // The wait overlay is hidden on each page.
                UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                res_item_cooltime_s_u p = res_item_cooltime_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_iOffset = pReader.ReadInt();
                    p.m_iCount = pReader.ReadInt();
                    // The count is clamped to the cooldown array.
                    p.m_iCount = ClampCount(p.m_iCount, p.m_pCoolTime.Length);
                    for (int i = 0; i < p.m_iCount; ++i)
                    {
                        p.m_pCoolTime[i].m_eIcc = (define.eItemCooltimeCategory)pReader.ReadInt();
                        p.m_pCoolTime[i].m_iCode = pReader.ReadInt();
                        // The seconds arrive as an int and are stored in a float field.
                        p.m_pCoolTime[i].m_fLeftSec = pReader.ReadInt();
                    }// for

                    var pMy = m_pFW.GetMy();
                    // Offset 0 removes all existing cooldowns first.
                    if (p.m_iOffset == 0)
                        pMy.RemoveItemCoolTimeList();

                    // The offset is stored before the next-page check reads it.
                    pMy.SetItemCoolTimeOffset(p.m_iOffset);

                    for (int i = 0; i < p.m_iCount; ++i)
                    {
                        var pItemCoolTime = new ItemCoolTime();
                        pItemCoolTime.m_eIcc = p.m_pCoolTime[i].m_eIcc;
                        pItemCoolTime.m_iCode = p.m_pCoolTime[i].m_iCode;
                        pItemCoolTime.m_fLeftSec = p.m_pCoolTime[i].m_fLeftSec;
                        pMy.AddItemCoolTime(pItemCoolTime);
                    }

                    // If more pages remain, the next one is requested. Unlike the quest list, Recv
                    // still runs for each page.
                    if (pMy.IsExistNextItemCoolTimeListFromServer())
                    {
                        req_item_cooltime_u_s pSend = req_item_cooltime_u_s.GetInstance();
                        pSend.m_pAccount = Preference.GetAccountId();
                        pSend.m_pPassword = Preference.GetAccountPw();
                        pSend.m_iOffset = pMy.GetNextItemCoolTimeOffset();
                        Send_req_item_cooltime_u_s(pSend);
                    }
                }// if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.HAPPEN_ERROR + bMsg, MsgBoxUI.eBtnType.OK,
                        delegate () { Application.Quit(); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Item use. Success consumes the items, then applies each effect the use-item table lists
        // for the code: heart-time recovery, cooldown jump, stat increase, happiness and full
        // nutrition.
        case prot.ru.game.PROT_RES_ITEM_USE:
            {
                Debug.Log("res_item_use_s_u");
                res_item_use_s_u p = res_item_use_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_iItemCode = pReader.ReadInt();
                    p.m_iItemCount = pReader.ReadInt();
                    p.m_eSelectedStat = (define.eStat)pReader.ReadInt();
                    p.m_iFlowSec = pReader.ReadInt();
                    p.m_iAddHeartTime = pReader.ReadInt();

                    // 갱신!.
                    User pMy = m_pFW.GetMy();

                    var pInvenItem = pMy.GetItemFromInven(p.m_iItemCode);
                    // The used count is subtracted, and the item is removed when count plus repair
                    // need is zero or below.
                    pInvenItem.m_sCount -= (short)p.m_iItemCount;
                    if(pInvenItem.m_sCount + pInvenItem.m_sRepairNeed <= 0)
                        pMy.RemoveItemFromInven(p.m_iItemCode);

                    var pPf = pMy.GetBabyProfile();

                    var pUseItemTable = (UseItemTable)(m_pFW.GetSave(define.eSave.USE_ITEM));
                    // The profile for the used code decides which effects apply.
                    var pItemProfile = pUseItemTable.GetProfile(p.m_iItemCode);

                    // A heart_time_recovery of -1 means no recovery. Otherwise its value is cast
                    // to eNeed, and that need's heart time and timer are replaced with the reply
                    // values; any other eNeed hits the empty default.
                    if (pItemProfile.heart_time_recovery != -1)
                    {
                        define.eNeed eNeed = (define.eNeed)pItemProfile.heart_time_recovery;
                        switch(eNeed)
                        {
                        default:break;
                        case define.eNeed.SLEEP: 
                            pPf.m_iAddHeartTime[(int)eNeed] = p.m_iAddHeartTime;
                            pPf.m_lFlowAwakenSec = p.m_iFlowSec;
                            break;

                        case define.eNeed.MEAL:
                            pPf.m_iAddHeartTime[(int)eNeed] = p.m_iAddHeartTime;
                            pPf.m_lFlowMealSec = p.m_iFlowSec;
                            break;

                        case define.eNeed.TOILET:
                            pPf.m_iAddHeartTime[(int)eNeed] = p.m_iAddHeartTime;
                            pPf.m_lFlowExcretSec = p.m_iFlowSec;
                            break;

                        case define.eNeed.CLEAN:
                            pPf.m_iAddHeartTime[(int)eNeed] = p.m_iAddHeartTime;
                            pPf.m_lFlowCleanSec = p.m_iFlowSec;
                            break;
                        } // switch
                    }// if

                    // cool_time_jump is handled the same way, writing the same two values for its
                    // need.
                    if(pItemProfile.cool_time_jump != -1)
                    {
                        define.eNeed eNeed = (define.eNeed)pItemProfile.cool_time_jump;
                        switch(eNeed)
                        {
                        default:break;
                        case define.eNeed.SLEEP: 
                            pPf.m_iAddHeartTime[(int)eNeed] = p.m_iAddHeartTime;
                            pPf.m_lFlowAwakenSec = p.m_iFlowSec;
                            break;

                        case define.eNeed.MEAL:
                            pPf.m_iAddHeartTime[(int)eNeed] = p.m_iAddHeartTime;
                            pPf.m_lFlowMealSec = p.m_iFlowSec;
                            break;

                        case define.eNeed.TOILET:
                            pPf.m_iAddHeartTime[(int)eNeed] = p.m_iAddHeartTime;
                            pPf.m_lFlowExcretSec = p.m_iFlowSec;
                            break;

                        case define.eNeed.CLEAN:
                            pPf.m_iAddHeartTime[(int)eNeed] = p.m_iAddHeartTime;
                            pPf.m_lFlowCleanSec = p.m_iFlowSec;
                            break;
                        } // switch
                    }// if

                    // Example: a stat of 50, two items used and a propery_up of 10 give 50 × 2 ×
                    // 10 / 100 = 10, so the stat becomes 60. The int cast drops any fraction.
                    if (pItemProfile.propery_up != 0)
                    {
                        float inc = pPf.m_iStat[(int)p.m_eSelectedStat] * p.m_iItemCount *  pItemProfile.propery_up / 100f;
                        pPf.m_iStat[(int)p.m_eSelectedStat] += (int)inc;
                    }

                    // Example: a happy_up of 150 gives (int)1.5 = 1, so happiness becomes 100. A
                    // happy_up below 100 gives 0.
                    if(pItemProfile.happy_up != 0)
                    {
                        pPf.m_iHappy = 100 * (int)(pItemProfile.happy_up / 100f);
                    }

                    // Every nutrient is set to the maximum for the current level, whatever its
                    // previous value.
                    if(pItemProfile.nutri_up != 0)
                    {
                        int maxNutri = m_pFW.GetMaxNutri(m_pFW.GetMy().GetLv());
                        for(int i = 0; i < 5; ++i)
                        {
                            pPf.m_fNutri[i] = maxNutri;
                        }
                    }
                }// if
                else
                {
                    // Failure shows RETRY and consumes nothing.
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.RETRY + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate () { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Reward key registration. Success changes no state; failure is fatal.
        case prot.ru.game.PROT_RES_COMPLETE_REWARD_KEY_OF_ADPOPCORN:
            {
                Debug.Log("res_regist_reward_key_of_adpopcorn_s_u");
                res_regist_reward_key_of_adpopcorn_s_u p = res_regist_reward_key_of_adpopcorn_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                }// if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.HAPPEN_ERROR + bMsg, MsgBoxUI.eBtnType.OK,
                        delegate () { Application.Quit(); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Offerwall reward. Success sets cash and coin to the server totals, adds reward items
        // with positive counts, and lists every positive reward in an item popup.
        case prot.ru.game.PROT_RES_REWARD_FROM_ADPOPCORN:
            {
                Debug.Log("res_reward_from_adpopcorn_s_u");
                // The wait overlay is hidden before the result is read.
                UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                res_reward_from_adpopcorn_s_u p = res_reward_from_adpopcorn_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_iTotalCash = pReader.ReadInt();
                    p.m_iRewardCash = pReader.ReadInt();
                    p.m_iTotalCoin = pReader.ReadInt();
                    p.m_iRewardCoin = pReader.ReadInt();
                    // Each reward item is an int code, a short count and a short repair need.
                    p.m_RewardItem1.m_iCode = pReader.ReadInt();
                    p.m_RewardItem1.m_sCount = pReader.ReadShort();
                    p.m_RewardItem1.m_sRepairNeed = pReader.ReadShort();
                    p.m_RewardItem2.m_iCode = pReader.ReadInt();
                    p.m_RewardItem2.m_sCount = pReader.ReadShort();
                    p.m_RewardItem2.m_sRepairNeed = pReader.ReadShort();

                    // 갱신!.
                    User pMy = m_pFW.GetMy();
                    
                    // Cash and coin are set to the server totals, not added.
                    pMy.SetCash(p.m_iTotalCash);
                    pMy.SetCoin(p.m_iTotalCoin);

                    // Items are applied only for positive counts. An existing stack gains both
                    // count and repair need.
                    if (p.m_RewardItem1.m_sCount > 0 )
                    {
                        var pInvenItem = pMy.GetItemFromInven(p.m_RewardItem1.m_iCode);
                        if(pInvenItem == null)
                        {
                            pMy.InsertItemToInven(p.m_RewardItem1.m_iCode, p.m_RewardItem1.m_sCount, p.m_RewardItem2.m_sRepairNeed);
                        }
                        else
                        {
                            pInvenItem.m_sCount += p.m_RewardItem1.m_sCount;
                            pInvenItem.m_sRepairNeed += p.m_RewardItem1.m_sRepairNeed;
                        }
                    }
                    if (p.m_RewardItem2.m_sCount > 0 )
                    {
                        var pInvenItem = pMy.GetItemFromInven(p.m_RewardItem2.m_iCode);
                        if (pInvenItem == null)
                        {
                            pMy.InsertItemToInven(p.m_RewardItem2.m_iCode, p.m_RewardItem2.m_sCount, p.m_RewardItem2.m_sRepairNeed);
                        }
                        else
                        {
                            pInvenItem.m_sCount += p.m_RewardItem2.m_sCount;
                            pInvenItem.m_sRepairNeed += p.m_RewardItem2.m_sRepairNeed;
                        }
                    }

                    // The popup lists only rewards with positive amounts, in the order cash, coin,
                    // then up to two items. With none of them, no popup is shown.
                    System.Collections.Generic.List<ItemMsgBoxUI.InElem> listItem = new System.Collections.Generic.List<ItemMsgBoxUI.InElem>();
                    if (p.m_iRewardCash > 0)
                    {
                        var rewardItem = new ItemMsgBoxUI.InElem();
                        rewardItem.m_e = ItemMsgBoxUI.InElem.eType.CASH;
                        rewardItem.m_iCount = p.m_iRewardCash;
                        listItem.Add(rewardItem);
                    }
                    if (p.m_iRewardCoin > 0)
                    {
                        var rewardItem = new ItemMsgBoxUI.InElem();
                        rewardItem.m_e = ItemMsgBoxUI.InElem.eType.COIN;
                        rewardItem.m_iCount = p.m_iRewardCoin;
                        listItem.Add(rewardItem);
                    }
                    if (p.m_RewardItem1.m_sCount > 0)
                    {
                        var rewardItem = new ItemMsgBoxUI.InElem();
                        rewardItem.m_e = ItemMsgBoxUI.InElem.eType.ITEM;
                        rewardItem.m_iItemCode = p.m_RewardItem1.m_iCode;
                        rewardItem.m_iCount = p.m_RewardItem1.m_sCount;
                        listItem.Add(rewardItem);
                    }
                    if (p.m_RewardItem2.m_sCount > 0)
                    {
                        var rewardItem = new ItemMsgBoxUI.InElem();
                        rewardItem.m_e = ItemMsgBoxUI.InElem.eType.ITEM;
                        rewardItem.m_iItemCode = p.m_RewardItem2.m_iCode;
                        rewardItem.m_iCount = p.m_RewardItem2.m_sCount;
                        listItem.Add(rewardItem);
                    }

                    if(listItem.Count > 0)
                    {
                        m_pFW.PopItemMsgBox(
                            listItem,
                            delegate () 
                            {
                                UiMgr.ins.SetVisible(eUI.ItemMsgBoxUI, false); 
                            }
                            );
                    }
                }// if
                // This branch shows no popup on failure; Recv runs for every result.
                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Item sale. Success subtracts the sold count, removes an emptied item, and sets the coin
        // to the server total.
        case prot.ru.game.PROT_RES_ITEM_SELL:
            {
                Debug.Log("res_item_sell_s_u");
                res_item_sell_s_u p = res_item_sell_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_iCode = pReader.ReadInt();
                    p.m_iCount = pReader.ReadInt();
                    p.m_iTotalCoin = pReader.ReadInt();

                    var pMy = m_pFW.GetMy();
                    var pInvenItem = pMy.GetItemFromInven(p.m_iCode);
                    // For example, a stack of 5 selling 5 drops to 0 and, with repair need 0, is
                    // removed.
                    pInvenItem.m_sCount -= (short)p.m_iCount;
                    if (pInvenItem.m_sCount <= 0 && pInvenItem.m_sRepairNeed <= 0)
                    {
                        pMy.RemoveItemFromInven(p.m_iCode);
                    }
                    // The total from the server replaces the local coin.
                    pMy.SetCoin(p.m_iTotalCoin);
                }// if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.RETRY + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate () { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

            
        // Graduation. Success hides the graduate result UI and shows the graduate end UI.
        case prot.ru.game.PROT_RES_GRADUATE:
			{
                Debug.Log("res_graduate_s_u");
                // The wait overlay is hidden first.
                UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                res_graduate_s_u p = res_graduate_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

				if (p.m_eRes == define.eResult.SUCCESS)
				{
					UiMgr.ins.SetVisible(eUI.GraduateResultUI, false);
					UI pUI = UiMgr.ins.Get(eUI.GraduateEndUI);
					pUI.ResetContents();
					pUI.UpdateContents();
					pUI.SetVisible(true);
				}// if
				else
				{
					Text pText = m_pFW.GetText();
					m_pFW.PopMsgBox(
						pText.m_Text.RETRY + "(" + bMsg + ")",
						MsgBoxUI.eBtnType.OK,
						delegate () { MsgBoxUI.ins.SetVisible(false); }, null
					);
				}

				m_pFW.Recv(bGroup, bMsg, p);
			}
            break;
        // Attendance count. Success opens the attendance UI with the count when the visible flag
        // is non-zero.
        case prot.ru.game.PROT_RES_ATTENDANCE_COUNT:
            {
                Debug.Log("res_attendance_count_s_u");
                res_attendance_count_s_u p = res_attendance_count_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_iVisible = pReader.ReadInt();
                    p.m_iCount = pReader.ReadInt();

                    // A visible flag of 0 leaves the UI closed while the count is still read.
                    if(p.m_iVisible != 0)
                    {
                        AttendanceUI ui = (AttendanceUI)UiMgr.ins.Get(eUI.AttendanceUI);
                        ui.SetVisible(true);
						// AttendCheck gets the count after the UI is made visible.
						ui.AttendCheck(p.m_iCount);
                    }
                }// if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.HAPPEN_ERROR + bMsg, MsgBoxUI.eBtnType.OK,
                        delegate () { Application.Quit(); }, null
                    );
                }
            }
            // This branch ends without calling m_pFW.Recv, so no listener receives the attendance
            // reply.
            break;

        // Run-game data. Success adds the earned coin to the current coin; failure is fatal.
        case prot.ru.game.PROT_RES_RUNGAME_DATA:
            {
                Debug.Log("res_rungame_data_s_u");
                res_rungame_data_s_u p = res_rungame_data_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_iCoin = pReader.ReadInt();

                    var pMy = m_pFW.GetMy();
                    // The amount is added, for example 300 current coins plus 45 earned gives 345.
                    int result = pMy.GetCoin() + p.m_iCoin;
                    pMy.SetCoin(result);
                }// if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.HAPPEN_ERROR + bMsg, MsgBoxUI.eBtnType.OK,
                        delegate () { Application.Quit(); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

            // 계정 연동 요청.
        case prot.ru.account.PROT_RES_ACCOUNT_MIGRATION:
            {
                // Account link. Success marks the link finished and confirms. An already-linked
                // result shows the same text without setting the flag, and every other result
                // shows INVALID_ACCOUNT_PASSWORD.
                Debug.Log("res_calbenix_account_interlock_s_u");
                res_calbenix_account_interlock_s_u p = res_calbenix_account_interlock_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS) 
                {
                    User pMy = m_pFW.GetMy();
                    pMy.SetFinishedCalbenixInterlock(true);
                    
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.SUCCESS_INTERLOCK,
                        MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }
                else if (p.m_eRes == define.eResult.FAIL_HAVE_CALBENIX_ACCOUNT_INTERLOCKED)
                {
                    // The already-linked result reuses SUCCESS_INTERLOCK but leaves the User flag
                    // unchanged.
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.SUCCESS_INTERLOCK,
                        MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }
                else if (p.m_eRes == define.eResult.FAIL_INVALID_ACCOUNT_LEN)
                {
                    // Both length failures, and the final else, show the same invalid-account
                    // text.
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.INVALID_ACCOUNT_PASSWORD,
                        MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }
                else if (p.m_eRes == define.eResult.FAIL_INVALID_PASSWORD_LEN)
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.INVALID_ACCOUNT_PASSWORD,
                        MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }
                else
                { 
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox (
                        pText.m_Text.INVALID_ACCOUNT_PASSWORD,
                        MsgBoxUI.eBtnType.OK,
                        delegate() { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Account certification. Success resets the retry counter and reads the account and
        // password. Failure retries a limited number of times before a fatal popup.
        case prot.ru.game.PROT_RES_GOOGLE_ACCOUNT_CERTIFY:
            {
                Debug.Log("res_google_account_certify_s_u");
                res_google_account_certify_s_u p = res_google_account_certify_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if(p.m_eRes == define.eResult.SUCCESS)
                {
                    // The counter goes back to 0 on every success, so retries are counted per
                    // failure streak.
                    m_iAccountCertifyCount = 0;
                    p.m_pAccount = Func.RemoveNullChar(pReader.ReadString(41));
                    p.m_pPassword = Func.RemoveNullChar(pReader.ReadString(13));

                    Debug.Log("p.m_pAccount- " + p.m_pAccount);
                }
                else
                {
                    // While the counter is below 5 it is raised and the request resent; once it
                    // reaches 5, the next failure shows FAIL_CERTIFY and quits on OK. Counts 0 to
                    // 4 resend, count 5 quits.
                    if (m_iAccountCertifyCount >= 5)
                    {
                        Text pText = m_pFW.GetText();
                        m_pFW.PopMsgBox(
                            pText.m_Text.FAIL_CERTIFY, MsgBoxUI.eBtnType.OK,
                            delegate () { Application.Quit(); }, null
                        );
                    }
                    else
                    {
                        ++m_iAccountCertifyCount;
                        // The retry request is rebuilt from the play center id and a value derived
                        // from it.
                        PlayCenter pPlayCenter = m_pFW.GetPlayCenter();
                        var odinId      = pPlayCenter.GetId();
                        var odinSecret  = Func.GetScretPasswordFrom (odinId);

                        req_google_account_certify_u_s pSend = req_google_account_certify_u_s.GetInstance();
                        pSend.m_pAccount    = odinId;
                        pSend.m_pPassword   = odinSecret;
                        Send_req_google_account_certify_u_s(pSend);
                    }
                }

                // Recv runs for every attempt, including failures that triggered a resend.
                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Run-game rank page. Success reads the entry count, my entry and the ranked entries
        // directly into the run-game rank list.
        case prot.ru.game.PROT_RES_RUNGAME_RANK:
            {
                Debug.Log("res_rungame_ranks_s_u");
                UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                res_rungame_ranks_s_u p = res_rungame_ranks_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_bReq = pReader.ReadByte();
                    p.m_iOffset = pReader.ReadInt();
                    // The count is read before my entry here, unlike the frame rank reply, which
                    // reads it after.
                    p.m_iCount = pReader.ReadInt();
                    p.m_My.m_iNo = pReader.ReadInt();
                    p.m_My.m_NickName = Func.RemoveNullChar(pReader.ReadUniString(19));
                    p.m_My.m_iLevel = pReader.ReadInt();
                    p.m_My.m_iScore = pReader.ReadInt();

                    var pList = (RunGameRankList)m_pFW.GetSave(define.eSave.RUNNER_RANK_LIST);

                    // offset 처음 부터 받는 값이면 초기화.
                    if (p.m_iOffset == 0)
                        pList.Clear();

                    // The offset is stored for every page; there is no duplicate-page check.
                    pList.SetCurrOffset(p.m_iOffset);

                    for (int i = 0; i < p.m_iCount; ++i)
                    {
                        var pElement = new RunGameRankList.Elem();
                        pElement.m_iNo = pReader.ReadInt();
                        pElement.m_NickName = Func.RemoveNullChar(pReader.ReadUniString(19));
                        pElement.m_iLevel = pReader.ReadInt();
                        pElement.m_iScore = pReader.ReadInt();
                        pList.Add(pElement);
                    } // for (i)
                    // My information is set after the page's entries are added.
                    pList.SetMyInfo(p.m_My.m_iNo, p.m_My.m_NickName, p.m_My.m_iLevel, p.m_My.m_iScore);
                } // if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.RETRY + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate () { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Run-game lives. It is decoded for listeners only: a request byte, the heart count and
        // the update seconds.
        case prot.ru.game.PROT_RES_RUN_GAME_LIFE:
            {
                Debug.Log("res_check_rungame_life_s_u");
                UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                res_check_rungame_life_s_u p = res_check_rungame_life_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_bReq = pReader.ReadByte();
                    p.m_iHeartCount = pReader.ReadInt();
                    p.m_iUpdateSec = pReader.ReadInt();
                } // if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.RETRY + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate () { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // School contest participation check. It is decoded for listeners only: last month's rank
        // and the prize count.
        case prot.ru.game.PROT_RES_CHECK_SCHOOL_CONTEST:
            {
                Debug.Log("res_check_contest_participation_s_u");
                UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                res_check_contest_participation_s_u p = res_check_contest_participation_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_iLastMonthRank = pReader.ReadInt();
                    p.m_iPrizeCount = pReader.ReadInt();
                } // if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.RETRY + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate () { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;
            
        // External account link. Success applies the link only for flags below 5. A failure with a
        // flag other than 5 picks its message from the offset field.
        case prot.ru.account.PROT_RES_IAA_ACCOUNT_MIGRATION:
            {
                Debug.Log("res_Naver_account_interlock_s_u");
                UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                // The text table is fetched once, before the branches that use it.
                Text pText = m_pFW.GetText();
                res_Naver_account_interlock_s_u p = res_Naver_account_interlock_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    var pMy = m_pFW.GetMy();
                    p.m_iOffset = pReader.ReadInt();
                    p.m_pNaverAccount = Func.RemoveNullChar(pReader.ReadString(41));
                    p.m_iFlag = pReader.ReadInt();
                    // An empty or null account forces the flag to 5, which turns off the success
                    // handling below.
                    if (p.m_pNaverAccount == null || p.m_pNaverAccount == string.Empty)
                        p.m_iFlag = 5;
                    // Only flags below 5 mark both link states finished and show the success
                    // popup. A flag of 2 succeeds, while a flag of 5 or 7 changes nothing.
                    if (p.m_iFlag != 5 && p.m_iFlag < 5)
                    {
                        pMy.SetFinishedNaverInterlock(true);
                        pMy.SetFinishedCalbenixInterlock(true);
                        m_pFW.PopMsgBox(
                            pText.m_Text.SUCCESS_INTERLOCK,
                            MsgBoxUI.eBtnType.OK,
                            delegate () { MsgBoxUI.ins.SetVisible(false); }, null
                        );
                    }
                } // if
                else if (p.m_eRes == define.eResult.FAIL)
                {
                    // FAIL carries the same fields. A flag of 5 suppresses every message;
                    // otherwise an offset of 1 shows the wrong-id text, 2 the wrong-key text, and
                    // any other offset the retry text.
                    p.m_iOffset = pReader.ReadInt();
                    p.m_pNaverAccount = Func.RemoveNullChar(pReader.ReadString(41));
                    p.m_iFlag = pReader.ReadInt();
                    if (p.m_iFlag != 5)
                    {
                        if (p.m_iOffset == 1)
                        {
                            m_pFW.PopMsgBox(
                                pText.m_Text.WRONG_ID_INPUT,
                                MsgBoxUI.eBtnType.OK,
                                delegate () { MsgBoxUI.ins.SetVisible(false); }, null
                            );
                        }
                        else if (p.m_iOffset == 2)
                        {
                            m_pFW.PopMsgBox(
                                pText.m_Text.WRONG_KEY_INPUT,
                                MsgBoxUI.eBtnType.OK,
                                delegate () { MsgBoxUI.ins.SetVisible(false); }, null
                            );
                        }
                        else if(p.m_iOffset != 2 || p.m_iOffset != 1)
                        {
                            m_pFW.PopMsgBox(
                                pText.m_Text.RETRY + "(" + bMsg + ")",
                                MsgBoxUI.eBtnType.OK,
                                delegate () { MsgBoxUI.ins.SetVisible(false); }, null
                            );
                        }
                    }
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Play-time log. Only the offset is read on success; no state changes.
        case prot.ru.game.PROT_RES_NEW_TO_OLD_LOG:
            {
                UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                Debug.Log("res_game_playtime_log_s_u");
                res_game_playtime_log_s_u p = res_game_playtime_log_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_iOffset = pReader.ReadInt();
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Button visibility settings, literal id 169. Four ints of settings and an offset are read
        // and logged, with no state change here.
        case 169:
            {
                UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                res_apple_btn_show_s_u p = res_apple_btn_show_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();
                Debug.Log("res_ap_btn_show_s_u  " + p.m_eRes);

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_iAdpopcorn = pReader.ReadInt();
                    p.m_iLandatixAd = pReader.ReadInt();
                    p.m_iMinigame = pReader.ReadInt();
                    p.m_iCalbenix = pReader.ReadInt();
                    p.m_iOffset = pReader.ReadInt();
                    Debug.Log("ad : " + p.m_iAdpopcorn + "landatix :" + p.m_iLandatixAd + "mini :" + p.m_iMinigame + " calbenix : " + p.m_iCalbenix);
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Run-game event date, literal id 165. It carries a 129-wide event name, an offset and a
        // flag, and is decoded for listeners only.
        case 165:
            {
                UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                Debug.Log("res_rungame_event_date_s_u");
                res_rungame_event_date_s_u p = res_rungame_event_date_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_EventName = Func.RemoveNullChar(pReader.ReadUniString(129));
                    p.m_iOffset = pReader.ReadInt();
                    p.m_iFlag = pReader.ReadInt();
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;
        // Guest-to-social account change, literal id 167. Success reads both account and password
        // pairs plus user data, and a 301-wide nickname last.
        case 167:
            {
                UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                Debug.Log("res_change_guest_social_s_u");
                res_change_guest_social_s_u p = res_change_guest_social_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_pGuestAccount = Func.RemoveNullChar(pReader.ReadString(41));
                    p.m_pGuestPass = Func.RemoveNullChar(pReader.ReadString(13));
                    p.m_pSocialAccount = Func.RemoveNullChar(pReader.ReadString(41));
                    p.m_pSocialPass = Func.RemoveNullChar(pReader.ReadString(13));
                    // The user serial here is an int, unlike the 64-bit serials elsewhere.
                    p.m_iUserSerial = pReader.ReadInt();
                    p.m_iFlag = pReader.ReadInt();
                    p.m_iLevel = pReader.ReadInt();
                    p.m_iCash = pReader.ReadInt();
                    p.m_iOffset = pReader.ReadInt();
                    p.m_pNickName = Func.RemoveNullChar(pReader.ReadUniString(301));
                    Debug.Log("res_change_guest_social_s_u Success");
                }
                else
                {
                    Debug.Log("res_change_guest_social_s_u Fail");
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // School description edit. Success only logs; a wrong word shows the alert, and no other
        // failure has a popup.
        case prot.ru.game.PROT_RES_SCHOOL_DESC_EDIT:
            {
                UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                Debug.Log("res_school_desc_edit_s_u");
                res_school_desc_edit_s_u p = res_school_desc_edit_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    Debug.Log("res_school_desc_edit_s_u success");
                }else if (p.m_eRes == define.eResult.FAIL_WRONG_WORD)
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopAlertMsgBox(
                        pText.m_Text.WRONG_WORD,
                        AlertMsgBoxUI.eBtnType.OK,
                        delegate () { UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false); }, null
                        );
                }
                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;
        // Friend request cancel. Success only logs, and the reply is forwarded for every result.
        case prot.ru.game.PROT_RES_FRIEND_REQ_CANCEL:
            {
                Debug.Log("req_friend_request_cancel_u_s");
                res_friend_request_cancel_s_u p = res_friend_request_cancel_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    Debug.Log("req_friend_request_cancel_u_s success");
                }
                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // User search from a request. It has the same record layout as the nickname search and
        // stores results in the same nickname-find list.
        case prot.ru.game.PROT_RES_USER_FIND_FROM_REQ:
            {
                Debug.Log("res_user_find_from_request_s_u");
                res_user_find_from_request_s_u p = res_user_find_from_request_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_pNickName = Func.RemoveNullChar(pReader.ReadUniString(19));
                    p.m_iOffset = pReader.ReadInt();
                    p.m_iCount = pReader.ReadInt();
                    // The count is clamped to the user array.
                    p.m_iCount = ClampCount(p.m_iCount, p.m_User.Length);
                    for (int i = 0; i < p.m_iCount; ++i)
                    {
                        var pElem = p.m_User[i];
                        pElem.m_lUserSerial = pReader.ReadLong();
                        pElem.m_pNickName = Func.RemoveNullChar(pReader.ReadUniString(19));
                        pElem.m_iLv = pReader.ReadInt();
                        pElem.m_eRs = (define.eRelationShip)pReader.ReadInt();
                        pElem.m_lAccumSecAfterLastJoin = pReader.ReadLong();
                        pElem.m_pRandomAccount = pReader.ReadString(11);
                    } // for (i)

                    var pList = (UserList)(m_pFW.GetSave(define.eSave.USER_LIST));

                    // offset 처음 부터 받는 값이면 초기화.
                    // 검색 모드 1, 새로운 검색 시작 2
                    if (p.m_iOffset == 1 || p.m_iOffset == 2)
                        pList.ClearNickNameFind();

                    // Offsets 1 and 2 clear the nickname-find list before this duplicate test,
                    // which still compares any non-zero offset against the stored one.
                    if (p.m_iOffset != 0
                    && p.m_iOffset == pList.GetNickNameFindOffset())
                    { // 같은 offset에 대한 리스폰스 이기에 패킷을 더 이상 파싱하지 않습니다.
                    }
                    else
                    {
                        pList.SetNickNameFindOffset(p.m_iOffset);

                        for (int i = 0; i < p.m_iCount; ++i)
                        {
                            var pElem = p.m_User[i];
                            var pElem2 = new UserList.Elem();
                            pElem2.m_iLv = pElem.m_iLv;
                            pElem2.m_lUserSerial = pElem.m_lUserSerial;
                            pElem2.m_pNickName = (string)pElem.m_pNickName.Clone();
                            pElem2.m_eRs = pElem.m_eRs;
                            pElem2.m_lAccumSecAfterLastJoin = pElem.m_lAccumSecAfterLastJoin;
                            pElem2.m_pRandomAccount = (string)pElem.m_pRandomAccount.Clone();
                            // Each result is copied into a new element, with the strings cloned.
                            pList.AddNickNameFind(pElem2);
                        } // for (i)
                    } // if ~ else (p.m_iOffset != 0 && p.m_iOffset == pList.GetCurrOffset())
                } // if
                else
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopMsgBox(
                        pText.m_Text.RETRY + "(" + bMsg + ")",
                        MsgBoxUI.eBtnType.OK,
                        delegate () { MsgBoxUI.ins.SetVisible(false); }, null
                    );
                }

                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;

        // Nickname duplication check. Success and the general failure both carry nickname, offset
        // and a dummy int. A wrong word shows the alert instead.
        case prot.ru.nickname.PROT_RES_NICKNAME_DUPLICATION_CHECK:
            {
                UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                res_nickname_duplication_check_s_u p = res_nickname_duplication_check_s_u.GetInstance();
                p.m_eRes = (define.eResult)pReader.ReadInt();
                Debug.Log("res_nickname_duplication_check_s_u  " + p.m_eRes);

                if (p.m_eRes == define.eResult.SUCCESS)
                {
                    p.m_pNickname = Func.RemoveNullChar(pReader.ReadUniString(19));
                    p.m_iOffset = pReader.ReadInt();
                    p.m_iDummyData = pReader.ReadInt();
                }
                else if (p.m_eRes == define.eResult.FAIL_WRONG_WORD)
                {
                    Text pText = m_pFW.GetText();
                    m_pFW.PopAlertMsgBox(
                        pText.m_Text.WRONG_WORD,
                        AlertMsgBoxUI.eBtnType.OK,
                        delegate () { UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false); }, null
                        );
                }
                else
                {
                    // The general failure reads the same payload, and an offset of 25 resets and
                    // opens the nickname change UI.
                    p.m_pNickname = Func.RemoveNullChar(pReader.ReadUniString(19));
                    p.m_iOffset = pReader.ReadInt();
                    p.m_iDummyData = pReader.ReadInt();
                    if (p.m_iOffset == 25)
                    {
                        NicknameChangeUI pUI = (NicknameChangeUI)UiMgr.ins.Get(eUI.NicknameChangeUI);
                        pUI.ResetContents();
                        pUI.SetVisible(true);
                    }
                }
                m_pFW.Recv(bGroup, bMsg, p);
            }
            break;
        // Unknown ids are logged with the id appended. The reader is left unread and nothing is
        // forwarded.
        default: Debug.Log("unknown protocol" + bMsg); break;
        } // switch case (bMsg)
    } // Callback_Recv (bGroup, bMsg, pReader)

    /// <summary>
    /// Bounds a received entry count to the range 0 to iCapacity so loops over fixed reply arrays
    /// stay in range. A count of -3 gives 0, 150 with capacity 100 gives 100, and 40 gives 40.
    /// Entries beyond the capacity are never read from pReader.
    /// </summary>
    private static int ClampCount(int iCount, int iCapacity)
    {
        // Negative counts are checked first, so a negative value never reaches the capacity
        // comparison.
        if (iCount < 0) return 0;
        return (iCount > iCapacity) ? iCapacity : iCount;
    }
} // class WebNetExtend
