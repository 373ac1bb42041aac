/*
 * Holds one player's state on the client: profile values, an inventory keyed by item code, five
 * props each with a queue of schedules, and paged lists of gifts, mails, friends, quests and item
 * cool times. Most members only store or return values set from outside, and the class does no I/O
 * of its own. The paged lists share one pattern. A caller stores the offset it requested, appends
 * the rows it receives, then asks the matching IsExistNext...ListFromServer method. That method
 * reports another page when the list has reached the offset plus the page size: 5 in general, 100
 * for quests, 20 for cool times.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

public class User :Save
{
  /// <summary>
  /// Starts at -1 until SetUserSerial stores a value.
  /// </summary>
  private long m_lUserSerial = -1;
  private string m_pNickName = string.Empty;
  private string m_pRandomAccount = string.Empty;
  /// <summary>
  /// Starts at NUM_OF_SEX until SetSex stores a value.
  /// </summary>
  private define.eSex m_eSex = define.eSex.NUM_OF_SEX;
  private int m_iLv;
  private int m_iExp;
  private int m_iCoin;
  private int m_iCash;
  private define.eTutoStep m_eTuto;
  private BabyProfile m_pBaby = new BabyProfile();
  /// <summary>
  /// Keyed by item code. InsertItemToInven allows one entry per code and never merges counts.
  /// </summary>
  private Dictionary<int, InvenItem> m_tInven = new Dictionary<int, InvenItem>();
  /// <summary>
  /// Offset of the last requested gift page. GetNextGiftOffset adds the page size of 5.
  /// </summary>
  private int m_iGiftOffset;
  private List<Gift> m_tGift = new List<Gift>();
  private int m_iRefriCapacityBuyCount;
  /// <summary>
  /// One slot per define.eProp value, indexed by the enum's integer. The constructor fills every
  /// slot, so GetProp never returns null for an index from 0 to 4.
  /// </summary>
  private Prop[] m_Prop = new Prop[5];
  /// <summary>
  /// Queues are created lazily by AddPropSchedule. A prop with no entry counts as having zero
  /// schedules in every reader below.
  /// </summary>
  private Dictionary<define.eProp, System.Collections.Generic.Queue<PropSchedule>> m_tPropSchedule = new Dictionary<define.eProp, System.Collections.Generic.Queue<PropSchedule>>();
  private int m_iNewMailCount;
  private int m_iMailOffset;
  private List<MailHeader> m_tMailHeader = new List<MailHeader>();
  /// <summary>
  /// Keyed by int. In this class it is only emptied, by ClearMails.
  /// </summary>
  private Dictionary<int, MailBody> m_tMailBody = new Dictionary<int, MailBody>();
  private int m_iFriendOffset;
  private int m_iTotalFriendCount;
  private List<Friend> m_tFriend = new List<Friend>();
  /// <summary>
  /// A school serial of -1 is read as "no school" by IsExistSchool.
  /// </summary>
  private SchoolHeader m_pSchool = new SchoolHeader();
  private define.eSchoolGrade m_eSchoolGrade = define.eSchoolGrade.SCHOOL_GRADE_MEMBER;
  /// <summary>
  /// -1 means no pending join request; see IsExistSchoolJoinRequesting.
  /// </summary>
  long m_lJoinRequestingSchoolSerial = -1;
  private string m_pSchoolDesc = string.Empty;
  private int m_iSchoolSolo_Win;
  private int m_iSchoolSolo_Lose;
  private int m_iSchoolSolo_Draw;
  private int m_iEPointChangeCount;

  private int m_iSchool_Win;
  private int m_iSchool_Lose;
  private int m_iSchool_Draw;

  private int m_iContestMonth = -1;
  private int m_iContestRecentRank = -1;
  private long m_lFlowSecAfterContestRankSet;

  private define.eTutoStep m_eRunTuto;

  private int m_iShowOff_Win;
  private int m_iShowOff_Lose;
  private int m_iShowOff_Draw;

  private bool m_IsFinishQuiz;
  private bool m_IsContestTerm;

  private int m_iSleepCount;
  private int m_iMealCount;
  private int m_iToiletCount;
  private int m_iCleanCount;
  private int m_iPlayCount;

  private bool m_bIsFinishedCalbenixInterlock;
  private bool m_bIsFinishedNaverInterlock;

  private int m_iQuestOffset;
  private List<Quest> m_tQuest = new List<Quest>();

  /// <summary>
  /// Four slots, indexed by the integer value of define.eNeed in the Set/Get methods below.
  /// </summary>
  public int[] m_iGranulCountFromFriend = new int[4];
  public int[] m_iGranulCountFromSchool = new int[4];
  public int m_iCoinFromFriend;
  public int m_iCoinFromSchool;

  private int m_iItemCoolTimeOffset;
  private List<ItemCoolTime> m_tItemCoolTime = new List<ItemCoolTime>();

  /// <summary>
  /// Creates a Prop in every slot, so that SetProp can copy into an existing object instead of
  /// finding null. The two zeroing loops restate the int array default.
  /// </summary>
  public User (define.eSave e): base (e)
  {
    for (int i = 0; i < m_Prop.Length; ++i)
      m_Prop [i] = new Prop ();
    for (int i = 0; i < m_iGranulCountFromFriend.Length; ++i)
      m_iGranulCountFromFriend[i] = 0;
    for (int i = 0; i < m_iGranulCountFromSchool.Length; ++i)
      m_iGranulCountFromSchool [i] = 0;
  }

  public BabyProfile GetBabyProfile ()
  {
    return m_pBaby;
  }

  public void SetUserSerial (long lUserSerial)
  {
    m_lUserSerial = lUserSerial;
  }

  public long GetUserSerial ()
  {
    return m_lUserSerial;
  }

  public void SetNickName (string pNick)
  {
    m_pNickName = pNick;
  }

  public string GetNickName ()
  {
    return m_pNickName;
  }

  public void SetRandomAccount (string pRandomAccount)
  {
    m_pRandomAccount = pRandomAccount;
  }

  public string GetRandomAccount ()
  {
    return m_pRandomAccount;
  }

  public void SetSex (define.eSex e)
  {
    m_eSex = e;
  }

  public define.eSex GetSex ()
  {
    return m_eSex;
  }

  public void SetLv (int iLv)
  {
    m_iLv = iLv;
  }

  public int GetLv ()
  {
    return m_iLv;
  }

  public void SetExp (int iExp)
  {
    m_iExp = iExp;
  }

  public int GetExp ()
  {
    return m_iExp;
  }

  public void SetCoin (int iCount)
  {
    m_iCoin = iCount;
  }

  public int GetCoin ()
  {
    return m_iCoin;
  }

  public void SetCash (int iCount)
  {
    m_iCash = iCount;
  }

  public int GetCash ()
  {
    return m_iCash;
  }

  public void SetTutoStep (define.eTutoStep e)
  {
    this.m_eTuto = e;
  }

  public define.eTutoStep GetTutoStep ()
  {
    return this.m_eTuto;
  }

  public void SetRunTutoStep (define.eTutoStep e)
  {
    this.m_eRunTuto = e;
  }

  public define.eTutoStep GetRunTutoStep ()
  {
    return this.m_eRunTuto;
  }

  /// <summary>
  /// Rejects the item only when both count and repair need are zero or less. For example, (code, 0,
  /// 0) returns false, while (code, 0, 2) is stored. A code that is already present is also
  /// rejected and left unchanged, not added to. Returns true only when a new entry was created.
  /// </summary>
  public bool InsertItemToInven (int iItemCode, short sCount, short sRepairNeed)
  {
    if (sCount <= 0 && sRepairNeed <= 0)
      return false;
    if (m_tInven.ContainsKey (iItemCode) == true)
      return false;

    InvenItem pElem = new InvenItem ();
    pElem.m_iCode = iItemCode;
    pElem.m_sCount = sCount;
    pElem.m_sRepairNeed = sRepairNeed;
    m_tInven.Add (iItemCode, pElem);
    return true;
  }

  /// <summary>
  /// A code that is not present is ignored.
  /// </summary>
  public void RemoveItemFromInven (int iItemCode)
  {
    if (m_tInven.ContainsKey (iItemCode) == false)
      return;
    m_tInven.Remove (iItemCode);
  }
  public void RemoveItemsFromInven ()
  {
    m_tInven.Clear ();
  }
  public bool IsExistItemFromInven (int iItemCode)
  {
    return m_tInven.ContainsKey (iItemCode);
  }
  public InvenItem GetItemFromInven (int iItemCode)
  {
    if (m_tInven.ContainsKey (iItemCode) == false)
      return null;
    return m_tInven [iItemCode];
  }
  /// <summary>
  /// Returns 0 for a missing code, so absence and a stored count of 0 look the same to the caller.
  /// </summary>
  public int GetItemCountFromInven (int iItemCode)
  {
    InvenItem pInven = GetItemFromInven (iItemCode);
    if (pInven == null)
      return 0;
    return pInven.m_sCount;
  }

  /// <summary>
  /// Sums m_sRepairNeed over every inventory entry. For example, entries needing 1 and 2 repairs
  /// give 3, and an empty inventory gives 0.
  /// </summary>
  public int GetRepairItemsCount ()
  {
    int ret = 0;
    foreach (var iter in m_tInven)
    {
      ret += iter.Value.m_sRepairNeed;
    }
    return ret;
  }

  /// <summary>
  /// Returns the live dictionary, so caller changes alter the inventory itself.
  /// </summary>
  public Dictionary<int, InvenItem> GetInven ()
  {
    return m_tInven;
  }

  /// <summary>
  /// Copies four fields from pRef into the existing slot instead of storing pRef. References
  /// obtained earlier through GetProp therefore see the new values. The value (int)e must be 0 to
  /// 4.
  /// </summary>
  public void SetProp (define.eProp e, Prop pRef)
  {
    Prop pProp = m_Prop [(int)e];
    pProp.m_e = pRef.m_e;
    pProp.m_iAddSlot = pRef.m_iAddSlot;
    pProp.m_iExp = pRef.m_iExp;
    pProp.m_iLv = pRef.m_iLv;
  }

  public Prop GetProp (define.eProp e)
  {
    return m_Prop [(int)e];
  }

  public int GetPropScheduleCount (define.eProp e)
  {
    if (m_tPropSchedule.ContainsKey (e) == false)
      return 0;

    System.Collections.Generic.Queue<PropSchedule> pQ = m_tPropSchedule [e];
    return pQ.Count;
  }

  /// <summary>
  /// Creates the queue on first use, then appends, so schedules are handed out first in, first out
  /// by PopPropSchedule.
  /// </summary>
  public void AddPropSchedule (define.eProp e, PropSchedule pSchedule)
  {
    if (m_tPropSchedule.ContainsKey (e) == false)
      m_tPropSchedule.Add (e, new System.Collections.Generic.Queue<PropSchedule>());

    System.Collections.Generic.Queue<PropSchedule> pQ = m_tPropSchedule [e];
    pQ.Enqueue (pSchedule);
  }

  /// <summary>
  /// Returns null when the prop has no queue or an empty one. Otherwise it removes and returns the
  /// oldest schedule.
  /// </summary>
  public PropSchedule PopPropSchedule (define.eProp e)
  {
    if (m_tPropSchedule.ContainsKey (e) == false)
      return null;
    if (m_tPropSchedule [e].Count <= 0)
      return null;
    return m_tPropSchedule [e].Dequeue ();
  }

  /// <summary>
  /// Removes schedules whose m_iRowIndex equals iRowIndex. If the head matches, only the head is
  /// dequeued and the method returns. Otherwise the queue is rebuilt in its original order without
  /// any matching entry. For example, rows [3, 7, 9] with iRowIndex 7 become [3, 9].
  /// </summary>
  public void RemovePropSchedule (define.eProp e, int iRowIndex)
  {
    if (m_tPropSchedule.ContainsKey (e) == false)
      return;

    System.Collections.Generic.Queue<PropSchedule> pQ = m_tPropSchedule [e];
    if (pQ.Count <= 0)
      return;

    PropSchedule pTop = pQ.Peek ();
    if (iRowIndex == pTop.m_iRowIndex)
    {
      pQ.Dequeue ();
      return;
    }

    PropSchedule[] arrSchedule = pQ.ToArray ();
    pQ.Clear ();
    for (int i = 0; i < arrSchedule.Length; ++i)
    {
      if (iRowIndex == arrSchedule [i].m_iRowIndex)
        continue;
      pQ.Enqueue (arrSchedule [i]);
    }
  }

  /// <summary>
  /// Empties the queue but keeps the queue object in the dictionary.
  /// </summary>
  public void RemovePropSchedules (define.eProp e)
  {
    if (m_tPropSchedule.ContainsKey (e) == false)
      return;
    if (m_tPropSchedule [e].Count <= 0)
      return;
    m_tPropSchedule [e].Clear ();
  }

  /// <summary>
  /// Walks enum values 0 through 4, matching the five prop slots created in the constructor.
  /// </summary>
  public void ClearPropSchedules ()
  {
    for (int i = 0; i < 5; ++i)
      RemovePropSchedules ((define.eProp)i);
  }

  /// <summary>
  /// Returns the live queue, or null when nothing was ever scheduled for the prop.
  /// </summary>
  public System.Collections.Generic.Queue<PropSchedule> GetPropSchedule (define.eProp e)
  {
    if (m_tPropSchedule.ContainsKey (e) == false)
      return null;
    return m_tPropSchedule [e];
  }

  /// <summary>
  /// Adds the m_fLeftSec values as floats and truncates only the final total. For example, 1.5 and
  /// 2.7 give 4.2, returned as 4. A missing or empty queue gives 0.
  /// </summary>
  public int GetTotalLeftScheduleSec (define.eProp e)
  {
    System.Collections.Generic.Queue<PropSchedule> pList = GetPropSchedule (e);
    if (pList == null)
      return 0;

    var iter = pList.GetEnumerator ();
    float total = 0.0f;
    while (iter.MoveNext ())
    {
      PropSchedule pElem = iter.Current;
      total += pElem.m_fLeftSec;
    }
    return (int)total;
  }

  /// <summary>
  /// Sums every queued schedule except the most recently enqueued one. For example, left seconds
  /// 10, 20 and 5 give 35 − 5 = 30. With one or zero schedules the branch is skipped and the result
  /// is 0.
  /// </summary>
  public int GetTotalLeftScheduleSec_ExceptTail (define.eProp e)
  {
    System.Collections.Generic.Queue<PropSchedule> pList = GetPropSchedule (e);
    if (pList == null)
      return 0;

    var iter = pList.GetEnumerator ();
    float total = 0.0f;
    if (pList.Count > 1)
    {
      float fTail = 0.0f;
      while (iter.MoveNext ())
      {
        PropSchedule pElem = iter.Current;
        total += pElem.m_fLeftSec;

        // After the loop this holds the last element enumerated, which in a Queue is the tail.
        fTail = pElem.m_fLeftSec;
      }
      total -= fTail;
    }

    return (int)total;
  }

  public void SetRefriCapacityBuyCount (int iCount)
  {
    m_iRefriCapacityBuyCount = iCount;
  }

  public int GetRefriCapacityBuyCount ()
  {
    return m_iRefriCapacityBuyCount;
  }

  public void SetGiffOffset (int iOffset)
  {
    m_iGiftOffset = iOffset;
  }

  public int GetGiffOffset ()
  {
    return m_iGiftOffset;
  }

  public int GetNextGiftOffset ()
  {
    return m_iGiftOffset + 5;
  }

  /// <summary>
  /// True when the loaded gifts have reached offset + 5, meaning the last page came back full. With
  /// offset 0, five gifts give true and four give false. The list must hold every page loaded so
  /// far, because its whole count is compared.
  /// </summary>
  public bool IsExistNextGiftListFromServer ()
  {
    int iCurr = m_iGiftOffset + 5;
    
    int iListCount = GetGiftCount ();
    if (iListCount < iCurr)
      return false;
    return true;
  }
  
  public void RemoveGifts ()
  {
    m_tGift.Clear ();
  }

  /// <summary>
  /// Removes only the first gift with a matching row index.
  /// </summary>
  public void RemoveGift (long lRowIndex)
  {
    for (int i = 0; i < m_tGift.Count; ++i)
    {
      Gift pGift = m_tGift [i];
      if (lRowIndex == pGift.m_lRowIndex)
      {
        m_tGift.RemoveAt (i);
        break;
      }
    }
  }

  public void AddGift (Gift pGift)
  {
    m_tGift.Add (pGift);
  }

  /// <summary>
  /// Indexes the list directly, so an index out of range throws ArgumentOutOfRangeException.
  /// </summary>
  public Gift GetGift (int iIndex)
  {
    return m_tGift [iIndex];
  }

  public int GetGiftCount ()
  {
    return m_tGift.Count;
  }

  public void SetNewMailCount (int iCount)
  {
    m_iNewMailCount = iCount;
  }

  public int GetNewMailCount ()
  {
    return m_iNewMailCount;
  }

  public void SetMailOffset (int iOffset)
  {
    m_iMailOffset = iOffset;
  }

  public int GetMailOffset ()
  {
    return m_iMailOffset;
  }

  public int GetNextMailOffset ()
  {
    return m_iMailOffset + 5;
  }

  public bool IsExistNextMailListFromServer ()
  {
    int iCurr = m_iMailOffset + 5;
    
    int iListCount = GetMailHeaderCount ();
    if (iListCount < iCurr)
      return false;
    return true;
  }

  /// <summary>
  /// Resets the offset and both mail collections, so the next mail request starts again from offset
  /// 0.
  /// </summary>
  public void ClearMails ()
  {
    m_iMailOffset = 0;
    m_tMailHeader.Clear ();
    m_tMailBody.Clear ();
  }

  /// <summary>
  /// Removes every header matching both mail type and sender. The --i makes the loop re-check the
  /// element that shifted into slot i after RemoveAt.
  /// </summary>
  public void ClearMailFrom (long From, define.eMail e)
  {
    for (int i = 0; i < m_tMailHeader.Count; ++i)
    {
      MailHeader mHead = m_tMailHeader[i];
      if (e != mHead.m_eMail)
        continue;
      if (From != mHead.m_lFrom)
        continue;
      m_tMailHeader.RemoveAt (i);
      --i;
    }
  }

  /// <summary>
  /// Stops after the first header with this row index.
  /// </summary>
  public void ClearMailFromRowIndex (long lRowIndex)
  {
    for (int i = 0; i < m_tMailHeader.Count; ++i)
    {
      MailHeader mHead = m_tMailHeader[i];
      if (lRowIndex == mHead.m_lRowIndex)
      {
        m_tMailHeader.RemoveAt(i);
        break;
      }
    }
  }

  public void AddMailHeader (MailHeader pMail)
  {
    m_tMailHeader.Add (pMail);
  }

  public int GetMailHeaderCount ()
  {
    return m_tMailHeader.Count;
  }

  public MailHeader GetMailHeader (int iIndex)
  {
    return m_tMailHeader [iIndex];
  }

  /// <summary>
  /// Linear search that returns null when no header has this row index.
  /// </summary>
  public MailHeader GetMailHeaderFromRowIndex (long lRowIndex)
  {
    for (int i = 0; i < m_tMailHeader.Count; ++i)
    {
      if (lRowIndex == m_tMailHeader[i].m_lRowIndex)
        return m_tMailHeader [i];
    }
    return null;
  }

  public void ClearFriends ()
  {
    m_tFriend.Clear();
  }

  /// <summary>
  /// Removes only the first friend with this serial.
  /// </summary>
  public void ClearFriendFromUserSerial (long lUserSerial)
  {
    for (int i = 0; i < m_tFriend.Count; ++i)
    {
      if (lUserSerial == m_tFriend[i].m_lUserSerial)
      {
        m_tFriend.RemoveAt (i);
        break;
      }
    }
  }

  public void AddFriend (Friend p)
  {
    m_tFriend.Add (p);
  }

  public Friend GetFriend (int iIndex)
  {
    return m_tFriend[iIndex];
  }

  public Friend GetFriendFromUserSerial (long lUserSerial)
  {
    for (int i = 0; i < m_tFriend.Count; ++i)
    {
      Friend pFriend = m_tFriend [i];
      if (lUserSerial == pFriend.m_lUserSerial)
        return pFriend;
    }
    return null;
  }

  public bool IsExistFriendFromUserSerial (long lUserSerial)
  {
    for (int i = 0; i < m_tFriend.Count; ++i)
    {
      Friend pFriend = m_tFriend[i];
      if (lUserSerial == pFriend.m_lUserSerial)
        return true;
    }
    return false;
  }

  public int GetFriendCount ()
  {
    return m_tFriend.Count;
  }

  public void SetFriendOffset (int iOffset)
  {
    m_iFriendOffset = iOffset;
  }
  
  public int GetFriendOffset ()
  {
    return m_iFriendOffset;
  }

  public int GetNextFriendOffset ()
  {
    return m_iFriendOffset + 5;
  }

  /// <summary>
  /// Negative counts are clamped to 0.
  /// </summary>
  public void SetTotalFriendCount (int iCount)
  {
    m_iTotalFriendCount = iCount;
    if (m_iTotalFriendCount < 0)
      m_iTotalFriendCount = 0;
  }

  public int GetTotalFriendCount ()
  {
    return m_iTotalFriendCount;
  }

  /// <summary>
  /// Uses the same full-page test as gifts. It compares the loaded friend list, not
  /// m_iTotalFriendCount, with offset + 5.
  /// </summary>
  public bool IsExistNextFriendListFromServer ()
  {
    int iCurr = m_iFriendOffset + 5;
    
    int iListCount = GetFriendCount ();
    if (iListCount < iCurr)
      return false;
    return true;
  }

  public void SetSchoolSerial (long lSchoolSerial)
  {
    m_pSchool.m_lSchoolSerial = lSchoolSerial;
  }

  public long GetSchoolSerial ()
  {
    return m_pSchool.m_lSchoolSerial;
  }
  
  public SchoolHeader GetSchool ()
  {
    return m_pSchool;
  }
  
  /// <summary>
  /// A school serial of -1 means the player has no school.
  /// </summary>
  public bool IsExistSchool ()
  {
    return m_pSchool.m_lSchoolSerial != -1 ? true : false;
  }

  public void SetSchoolGrade (define.eSchoolGrade e)
  {
    m_eSchoolGrade = e;
  }

  public define.eSchoolGrade GetSchoolGrade ()
  {
    return m_eSchoolGrade;
  }

  public void SetJoinRequestingSchool (long lSchoolSerial)
  {
    m_lJoinRequestingSchoolSerial = lSchoolSerial;
  }

  public long GetJoinRequestingSchoolSerial ()
  {
    return m_lJoinRequestingSchoolSerial;
  }

  /// <summary>
  /// -1, the initial value, means no join request is pending.
  /// </summary>
  public bool IsExistSchoolJoinRequesting ()
  {
    return m_lJoinRequestingSchoolSerial == -1 ? false : true;
  }

  public void SetSchoolDesc (string pDesc)
  {
    m_pSchoolDesc = pDesc;
  }

  public string GetSchoolDesc ()
  {
    return m_pSchoolDesc;
  }

  public void SetSchoolSoloWin (int iCount)
  {
    m_iSchoolSolo_Win = iCount;
  }

  public int GetSchoolSoloWin ()
  {
    return m_iSchoolSolo_Win;
  }

  public void SetSchoolSoloLose (int iCount)
  {
    m_iSchoolSolo_Lose = iCount;
  }

  public int GetSchoolSoloLose ()
  {
    return m_iSchoolSolo_Lose;
  }

  public void SetSchoolSoloDraw (int iCount)
  {
    m_iSchoolSolo_Draw = iCount;
  }

  public int GetSchoolSoloDraw ()
  {
    return m_iSchoolSolo_Draw;
  }

  public void SetEPointChangeCount (int iCount)
  {
    m_iEPointChangeCount = iCount;
  }

  public int GetEPointChangeCount ()
  {
    return m_iEPointChangeCount;
  }

  public void SetSchoolWin (int iCount)
  {
    m_iSchool_Win = iCount;
  }

  public int GetSchoolWin ()
  {
    return m_iSchool_Win;
  }

  public void SetSchoolLose (int iCount)
  {
    m_iSchool_Lose = iCount;
  }

  public int GetSchoolLose ()
  {
    return m_iSchool_Lose;
  }

  public void SetSchoolDraw (int iCount)
  {
    m_iSchool_Draw = iCount;
  }

  public int GetSchoolDraw ()
  {
    return m_iSchool_Draw;
  }

  public void SetContestMonth (int iMonth)
  {
    m_iContestMonth = iMonth;
  }

  public int GetContestMonth ()
  {
    return m_iContestMonth;
  }

  public void SetContestRecentRank (int iRank)
  {
    m_iContestRecentRank = iRank;
  }

  public int GetContestRecentRank ()
  {
    return m_iContestRecentRank;
  }

  public void SetFlowSecAfterContestRankSet (long lFlowSecAfterSet)
  {
    m_lFlowSecAfterContestRankSet = lFlowSecAfterSet;
  }

  public long GetFlowSecAfterContestRankSet ()
  {
    return m_lFlowSecAfterContestRankSet;
  }

  /// <summary>
  /// Sets all three show-off results in a single call. There are separate getters.
  /// </summary>
  public void SetShowOffWinLoseDraw (int iWin, int iLose, int iDraw)
  {
    m_iShowOff_Win = iWin;
    m_iShowOff_Lose = iLose;
    m_iShowOff_Draw = iDraw;
  }

  public int GetShowOffWin ()
  {
    return m_iShowOff_Win;
  }

  public int GetShowOffLose ()
  {
    return m_iShowOff_Lose;
  }

  public int GetShowOffDraw ()
  {
    return m_iShowOff_Draw;
  }

  public void SetFinishedQuiz (bool Is)
  {
    m_IsFinishQuiz = Is;
  }

  public bool IsFinishedQuiz ()
  {
    return m_IsFinishQuiz;
  }

  public void SetContestTerm (bool Is)
  {
    m_IsContestTerm = Is;
  }

  public bool IsContestTerm ()
  {
    return m_IsContestTerm;
  }

  public void SetSleepCount (int iCount)
  {
    m_iSleepCount = iCount;
  }
  public void SetMealCount (int iCount)
  {
    m_iMealCount = iCount;
  }
  public void SetToiletCount (int iCount)
  {
    m_iToiletCount = iCount;
  }
  public void SetCleanCount (int iCount)
  {
    m_iCleanCount = iCount;
  }
  public void SetPlayCount (int iCount)
  {
    m_iPlayCount = iCount;
  }

  public int GetMealCount ()
  {
    return m_iMealCount;
  }

  public int GetSleepCount ()
  {
    return m_iSleepCount;
  }

  public int GetToiletCount ()
  {
    return m_iToiletCount;
  }
  public int GetCleanCount ()
  {
    return m_iCleanCount;
  }
  public int GetPlayCount ()
  {
    return m_iPlayCount;
  }

  public void SetFinishedCalbenixInterlock (bool Is)
  {
    m_bIsFinishedCalbenixInterlock = Is;
  }

  public bool IsFinishedCalbenixInterlock ()
  {
    return m_bIsFinishedCalbenixInterlock;
  }

  public void SetFinishedNaverInterlock (bool Is)
  {
    m_bIsFinishedNaverInterlock = Is;
  }

  public bool IsFinishedNaverInterlock ()
  {
    return m_bIsFinishedNaverInterlock;
  }

  public void ClearQuests ()
  {
    m_tQuest.Clear ();
  }

  public void AddQuest (Quest p)
  {
    m_tQuest.Add (p);
  }

  public Quest GetQuest (int iIndex)
  {
    return m_tQuest [iIndex];
  }
  
  public Quest GetQuestFromCode (int iCode)
  {
    for (int i = 0; i < m_tQuest.Count; ++i)
    {
      Quest pQuest = m_tQuest[i];
      if (iCode == pQuest.m_iCode)
        return pQuest;
    }
    return null;
  }
  
  public int GetQuestIndexFromCode (int iCode)
  {
    for (int i = 0; i < m_tQuest.Count; ++i)
    {
      Quest pQuest = m_tQuest[i];
      if (iCode == pQuest.m_iCode)
        return i;
    }
    return -1;
  }
    
  public int GetQuestCount ()
  {
    return m_tQuest.Count;
  }

  /// <summary>
  /// True when any quest has m_bFinish equal to 1 and m_bGetReward equal to 0. Both comparisons are
  /// exact, so any other value fails them.
  /// </summary>
  public bool IsExistRewardIncomplete ()
  {
    for (int i = 0; i < m_tQuest.Count; ++i)
    {
      Quest pQuest = m_tQuest[i];
      if (pQuest.m_bFinish == 1 &&
        pQuest.m_bGetReward == 0)
        return true;
    }
    return false;
  }

  public void SetQuestOffset (int iOffset)
  {
    m_iQuestOffset = iOffset;
  }

  /// <summary>
  /// Quests use a page size of 100 instead of 5.
  /// </summary>
  public int GetNextQuestOffset ()
  {
    return m_iQuestOffset + 100;
  }

  /// <summary>
  /// For example, offset 0 with 100 quests loaded gives true, and 99 gives false.
  /// </summary>
  public bool IsExistNextQuestListFromServer ()
  {
    int iCurr = m_iQuestOffset + 100;
    
    int iListCount = GetQuestCount ();
    if (iListCount < iCurr)
      return false;
    return true;
  }

  /// <summary>
  /// (int)e must be 0 to 3 to fit the four-slot array.
  /// </summary>
  public void SetGranulCountFromFriend (define.eNeed e, int iCount)
  {
    m_iGranulCountFromFriend [(int)e] = iCount;
  }

  public int GetGranulCountFromFriend (define.eNeed e)
  {
    return m_iGranulCountFromFriend [(int)e];
  }

  public void SetGranulCountFromSchool (define.eNeed e, int iCount)
  {
    m_iGranulCountFromSchool [(int)e] = iCount;
  }

  public int GetGranulCountFromSchool (define.eNeed e)
  {
    return m_iGranulCountFromSchool [(int)e];
  }

  public void SetCoinFromFriend (int iCoin)
  {
    m_iCoinFromFriend = iCoin;
  }
  
  public int GetCoinFromFriend ()
  {
    return m_iCoinFromFriend;
  }
  
  public void SetCoinFromSchool (int iCoin)
  {
    m_iCoinFromSchool = iCoin;
  }
  
  public int GetCoinFromSchool ()
  {
    return m_iCoinFromSchool;
  }

  public int GetItemCoolTimeCount ()
  {
    return m_tItemCoolTime.Count;
  }

  public ItemCoolTime GetItemCoolTime (int iIndex)
  {
    return m_tItemCoolTime[iIndex];
  }

  /// <summary>
  /// Linear search returning the first entry with this item code, or null.
  /// </summary>
  public ItemCoolTime GetItemCoolTimeFrom (int iItemCode)
  {
    for (int i = 0; i < m_tItemCoolTime.Count; ++i)
    {
      if (iItemCode == m_tItemCoolTime [i].m_iCode)
        return m_tItemCoolTime [i];
    }
    return null;
  }

  /// <summary>
  /// Returns 0 for a code with no entry, the same value as an entry with no seconds left.
  /// </summary>
  public float GetItemCoolTimeSecFrom (int iItemCode)
  {
    ItemCoolTime pElem = GetItemCoolTimeFrom (iItemCode);
    if (pElem == null)
      return 0.0f;
    return pElem.m_fLeftSec;
  }

  public void RemoveItemCoolTimeList ()
  {
    m_tItemCoolTime.Clear ();
  }

  /// <summary>
  /// Removes by list position, not by item code.
  /// </summary>
  public void RemoveItemCoolTime (int iIndex)
  {
    m_tItemCoolTime.RemoveAt (iIndex);
  }

  public void AddItemCoolTime (ItemCoolTime p)
  {
    m_tItemCoolTime.Add (p);
  }

  public void SetItemCoolTimeOffset (int iOffset)
  {
    m_iItemCoolTimeOffset = iOffset;
  }

  /// <summary>
  /// Cool times use a page size of 20.
  /// </summary>
  public int GetNextItemCoolTimeOffset ()
  {
    return m_iItemCoolTimeOffset + 20;
  }

  /// <summary>
  /// For example, offset 20 with 40 entries loaded gives true, and 35 gives false.
  /// </summary>
  public bool IsExistNextItemCoolTimeListFromServer ()
  {
    int iCurr = m_iItemCoolTimeOffset + 20;
    int iListCount = GetItemCoolTimeCount ();
    if (iListCount < iCurr)
      return false;
    return true;
  }
}
