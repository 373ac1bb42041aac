/*
 * Declares network message types for school, user lookup, contest and showoff features. Each type
 * is a subclass of protocol with a byte constant msg as its id and public fields for its payload.
 * Types ending in _u_s and _s_u appear in pairs with consecutive ids: the even id goes on the _u_s
 * type and the next odd id on the _s_u type. Each type keeps one lazily created shared instance
 * returned by GetInstance, so the same object and its field values are reused across calls.
 * Constructors only allocate fixed-size arrays and fill them with element objects; no type here
 * reads, writes or checks its own payload.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Result message with id 79 holding a define.eResult, a long and a byte flag. Like every type here
/// it adds nothing to protocol beyond fields and a shared instance.
/// </summary>
public class res_school_join_respone_s_u : protocol
{
    /// <summary>
    /// This is const, so the value is copied into each compiled caller, and changing it means
    /// rebuilding everything that reads msg. As a byte it must stay within 0 to 255, which every id
    /// in this file does.
    /// </summary>
    public const byte msg = 79;

    public define.eResult m_eRes;
    public long m_lTo;
    /// <summary>
    /// Stored as a byte rather than a bool, so it can hold any value from 0 to 255; nothing here
    /// limits it to 0 or 1.
    /// </summary>
    public byte m_bIsRespone;

    /// <summary>
    /// Because the constructor is public, callers can also build separate instances that share no
    /// state with the one GetInstance returns.
    /// </summary>
    public res_school_join_respone_s_u()
    {

    }

    /// <summary>
    /// Backing field for the shared instance. It is null until the first GetInstance call and is
    /// never reset afterwards by this class.
    /// </summary>
    private static res_school_join_respone_s_u ms_pThis = null;
    /// <summary>
    /// Creates the object on the first call and returns that same object on every later call.
    /// Fields set by one user therefore stay visible to the next until they are overwritten.
    /// </summary>
    public static res_school_join_respone_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_school_join_respone_s_u();
        }
        return ms_pThis;
    }
};

/// <summary>
/// Request with id 80 carrying account, password and a school serial. Its id is one below
/// res_school_s_u's.
/// </summary>
public class req_school_u_s : protocol
{
    public const byte msg = 80;

    /// <summary>
    /// Credentials are plain string fields. No length check against the noted maximum happens in
    /// this class.
    /// </summary>
    public string m_pAccount;           // MAX = NAME_MAX
    public string m_pPassword;          // MAX = NAME_MAX
    public long m_lSchoolSerial;

    public req_school_u_s()
    {

    }

    /// <summary>
    /// This shared instance is reused, so a caller filling it for a new request must set all three
    /// fields or earlier values remain in it.
    /// </summary>
    private static req_school_u_s ms_pThis = null;
    public static req_school_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_school_u_s();
        }
        return ms_pThis;
    }
};

/// <summary>
/// Response with id 81 carrying a result, a school serial, a count, a description string and a
/// SchoolHeader.
/// </summary>
public class res_school_s_u : protocol
{
    public const byte msg = 81;

    public define.eResult m_eRes;
    public long m_lSchoolSerial;
    public int m_iCount;
    public string m_pSchoolDesc;    // MAX = DESC_MAX
    /// <summary>
    /// The header is created along with the object, so m_pSchool is non-null on a fresh instance
    /// and can be filled in place without allocating.
    /// </summary>
    public SchoolHeader m_pSchool = new SchoolHeader();

    public res_school_s_u()
    {

    }

    private static res_school_s_u ms_pThis = null;
    public static res_school_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_school_s_u();
        }
        return ms_pThis;
    }
};

/// <summary>
/// Request with id 82 that carries only the two credential strings and no school serial.
/// </summary>
public class req_school_leave_u_s : protocol
{
    public const byte msg = 82;

    public string m_pAccount;           // MAX = NAME_MAX
    public string m_pPassword;          // MAX = NAME_MAX

    public req_school_leave_u_s()
    {

    }

    private static req_school_leave_u_s ms_pThis = null;
    public static req_school_leave_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_school_leave_u_s();
        }
        return ms_pThis;
    }
};

/// <summary>
/// Response with id 83 whose only payload is the result code.
/// </summary>
public class res_school_leave_s_u : protocol
{
    public const byte msg = 83;

    public define.eResult m_eRes;

    public res_school_leave_s_u()
    {

    }

    private static res_school_leave_s_u ms_pThis = null;
    public static res_school_leave_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_school_leave_s_u();
        }
        return ms_pThis;
    }
};

/// <summary>
/// Request with id 84 that names a user by m_lUserSerial next to the account and password.
/// </summary>
public class req_school_member_kick_u_s : protocol
{
    public const byte msg = 84;

    public string m_pAccount;           // MAX = NAME_MAX
    public string m_pPassword;          // MAX = NAME_MAX
    public long m_lUserSerial;

    public req_school_member_kick_u_s()
    {

    }

    private static req_school_member_kick_u_s ms_pThis = null;
    public static req_school_member_kick_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_school_member_kick_u_s();
        }
        return ms_pThis;
    }
};

/// <summary>
/// Response with id 85 that returns a user serial together with the result.
/// </summary>
public class res_school_member_kick_s_u : protocol
{
    public const byte msg = 85;

    public define.eResult m_eRes;
    public long m_lUserSerial;

    public res_school_member_kick_s_u()
    {

    }

    private static res_school_member_kick_s_u ms_pThis = null;
    public static res_school_member_kick_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_school_member_kick_s_u();
        }
        return ms_pThis;
    }
};

/// <summary>
/// Request with id 86 with the same three fields as the kick request, differing only in id.
/// </summary>
public class req_school_member_visit_u_s : protocol
{
    public const byte msg = 86;

    public string m_pAccount;           // MAX = NAME_MAX
    public string m_pPassword;          // MAX = NAME_MAX
    public long m_lUserSerial;

    public req_school_member_visit_u_s()
    {

    }

    private static req_school_member_visit_u_s ms_pThis = null;
    public static req_school_member_visit_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_school_member_visit_u_s();
        }
        return ms_pThis;
    }
};

/// <summary>
/// Response with id 87, the widest in the school group. It holds a byte existence flag, name,
/// serial, sex, costume and a set of int stats, plus five Prop slots.
/// </summary>
public class res_school_member_visit_s_u : protocol
{
    public const byte msg = 87;

    public define.eResult m_eRes;
    public long m_lUserSerial;
    /// <summary>
    /// Stored as a byte. None of the following fields are cleared or guarded by it in this class.
    /// </summary>
    public byte m_bIsExistBaby;
    public string m_BabyName;
    public int m_iBabySerial;
    public int m_iBabySex;
    public int m_iConstellCode;
    public int m_iEquipCostume;
    public int m_iHealth;
    public int m_iInt;
    public int m_iTen;
    public int m_iCharm;
    public int m_iProtein;
    public int m_iFat;
    public int m_iCarbo;
    public int m_iVitamin;
    public int m_iMineral;
    /// <summary>
    /// Fixed at five slots. The constructor fills every slot, so m_Prop[i] for i from 0 to 4 is
    /// non-null on a new instance.
    /// </summary>
    public Prop[] m_Prop = new Prop[5];

    public res_school_member_visit_s_u()
    {
        // Without this loop the array would hold five null references, and reading a member
        // through m_Prop[0] would throw NullReferenceException.
        for (int i = 0; i < m_Prop.Length; ++i)
            m_Prop[i] = new Prop();
    }

    private static res_school_member_visit_s_u ms_pThis = null;
    public static res_school_member_visit_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_school_member_visit_s_u();
        }
        return ms_pThis;
    }
};

/// <summary>
/// Request with id 88 combining a target user serial, a define.eNeed value and four int codes.
/// </summary>
public class req_school_member_granulation_u_s : protocol
{
    public const byte msg = 88;

    public string m_pAccount;           // MAX = NAME_MAX
    public string m_pPassword;          // MAX = NAME_MAX
    public long m_lUserSerial;
    public define.eNeed m_eNeed;
    /// <summary>
    /// Always four ints, each starting at 0. Both this request and its response use a four-element
    /// m_iCode array.
    /// </summary>
    public int[] m_iCode = new int[4];

    public req_school_member_granulation_u_s()
    {

    }

    private static req_school_member_granulation_u_s ms_pThis = null;
    public static req_school_member_granulation_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_school_member_granulation_u_s();
        }
        return ms_pThis;
    }
};

/// <summary>
/// Response with id 89 reporting a coin increase and one increase per stat, next to the user
/// serial, need and codes.
/// </summary>
public class res_school_member_granulation_s_u : protocol
{
    public const byte msg = 89;

    public define.eResult m_eRes;
    public long m_lUserSerial;
    public define.eNeed m_eNeed;
    public int m_iAddCoin;
    public int m_iAddHealth;
    public int m_iAddInt;
    public int m_iAddTen;
    public int m_iAddCharm;
    public int m_iAddProtein;
    public int m_iAddFat;
    public int m_iAddCarbo;
    public int m_iAddVitamin;
    public int m_iAddMineral;
    public int m_iFlowSecAtHeartTime;
    /// <summary>
    /// Four zero-initialised ints. Nothing in this class copies them from the request's m_iCode.
    /// </summary>
    public int[] m_iCode = new int[4];

    public res_school_member_granulation_s_u()
    {

    }

    private static res_school_member_granulation_s_u ms_pThis = null;
    public static res_school_member_granulation_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_school_member_granulation_s_u();
        }
        return ms_pThis;
    }
};

/// <summary>
/// Request with id 90. Both m_bReq and m_iOffset also appear as fields of res_school_chat_list_s_u.
/// </summary>
public class req_school_chat_list_u_s : protocol
{
    public const byte msg = 90;

    public string m_pAccount;           // MAX = NAME_MAX
    public string m_pPassword;          // MAX = NAME_MAX
    public byte m_bReq;
    public int m_iOffset;

    public req_school_chat_list_u_s()
    {

    }

    private static req_school_chat_list_u_s ms_pThis = null;
    public static req_school_chat_list_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_school_chat_list_u_s();
        }
        return ms_pThis;
    }
};

/// <summary>
/// Response with id 91 returning the request's two field names plus a count and five chat slots.
/// </summary>
public class res_school_chat_list_s_u : protocol
{
    public const byte msg = 91;

    public define.eResult m_eRes;
    public byte m_bReq;
    public int m_iOffset;
    public int m_iCount;
    /// <summary>
    /// Five SchoolChat slots, all filled by the constructor. m_iCount is a separate int, and
    /// nothing here keeps it within 0 to 5.
    /// </summary>
    public SchoolChat[] m_Chat = new SchoolChat[5];

    public res_school_chat_list_s_u()
    {
        // Prefilling means a reader can index any of the five slots without a null check.
        for (int i = 0; i < m_Chat.Length; ++i)
            m_Chat[i] = new SchoolChat();
    }

    private static res_school_chat_list_s_u ms_pThis = null;
    public static res_school_chat_list_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_school_chat_list_s_u();
        }
        return ms_pThis;
    }
};

/// <summary>
/// Request with id 92 that adds a chat message string to the credentials.
/// </summary>
public class req_send_school_chat_u_s : protocol
{
    public const byte msg = 92;

    public string m_pAccount;           // MAX = NAME_MAX
    public string m_pPassword;          // MAX = NAME_MAX
    public string m_pMsg;           // MAX = CHAT_MSG_MAX

    public req_send_school_chat_u_s()
    {

    }

    private static req_send_school_chat_u_s ms_pThis = null;
    public static req_send_school_chat_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_send_school_chat_u_s();
        }
        return ms_pThis;
    }
};

/// <summary>
/// Response with id 93, shaped like res_school_chat_list_s_u but without m_bReq. It returns an
/// offset, a count and five chat slots.
/// </summary>
public class res_send_school_chat_s_u : protocol
{
    public const byte msg = 93;

    public define.eResult m_eRes;
    public int m_iOffset;
    public int m_iCount;
    public SchoolChat[] m_Chat = new SchoolChat[5];

    public res_send_school_chat_s_u()
    {
        // Fills all five slots so none is null on a new instance.
        for (int i = 0; i < m_Chat.Length; ++i)
            m_Chat[i] = new SchoolChat();
    }

    private static res_send_school_chat_s_u ms_pThis = null;
    public static res_send_school_chat_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_send_school_chat_s_u();
        }
        return ms_pThis;
    }
};

/// <summary>
/// Request with id 94 carrying a school serial and a define.eStat value. The field name m_eTitle
/// recurs with this same type in the battle, reward receipt and showoff messages.
/// </summary>
public class req_school_battle_result_u_s : protocol
{
    public const byte msg = 94;

    public string m_pAccount;           // MAX = NAME_MAX
    public string m_pPassword;          // MAX = NAME_MAX
    public long m_lSchoolSerial;
    public define.eStat m_eTitle;

    public req_school_battle_result_u_s()
    {

    }

    private static req_school_battle_result_u_s ms_pThis = null;
    public static req_school_battle_result_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_school_battle_result_u_s();
        }
        return ms_pThis;
    }
};

/// <summary>
/// Response with id 95 returning the school serial, the title, an opponent school name, win, lose
/// and draw counts, and five element slots.
/// </summary>
public class res_school_battle_result_s_u : protocol
{
    public const byte msg = 95;

    /// <summary>
    /// This nested type is separate from res_school_battle_s_u.Elem, which adds m_pVsNickName, so
    /// values of the two cannot be assigned to each other.
    /// </summary>
    public class Elem
    {
        public long m_lUserSerial;
        public byte m_bVs;
        public string m_pNickName;     // MAX = NAME_MAX
    };
    public define.eResult m_eRes;
    public long m_lSchoolSerial;
    public define.eStat m_eTitle;
    public string m_pVsSchoolName; // MAX = DESC_MAX
    public int m_iWin;
    public int m_iLose;
    public int m_iDraw;
    public int m_iCount;
    /// <summary>
    /// Five slots prefilled by the constructor. m_iCount sits beside them with no bound enforced
    /// here.
    /// </summary>
    public Elem[] m_tElem = new Elem[5];

    public res_school_battle_result_s_u()
    {
        int i;

        // The loop uses Length, so it follows any change to the array size.
        for (i = 0; i < m_tElem.Length; ++i)
            m_tElem[i] = new Elem();
    }

    private static res_school_battle_result_s_u ms_pThis = null;
    public static res_school_battle_result_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_school_battle_result_s_u();
        }
        return ms_pThis;
    }
};

/// <summary>
/// Request with id 96 with the same fields as req_school_u_s under a different id.
/// </summary>
public class req_school_battle_all_result_u_s : protocol
{
    public const byte msg = 96;

    public string m_pAccount;           // MAX = NAME_MAX
    public string m_pPassword;          // MAX = NAME_MAX
    public long m_lSchoolSerial;

    public req_school_battle_all_result_u_s()
    {

    }

    private static req_school_battle_all_result_u_s ms_pThis = null;
    public static req_school_battle_all_result_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_school_battle_all_result_u_s();
        }
        return ms_pThis;
    }
};

/// <summary>
/// Response with id 97 holding four reward slots and twenty member slots, both prefilled, plus the
/// same win, lose and draw counters as id 95.
/// </summary>
public class res_school_battle_all_result_s_u : protocol
{
    public const byte msg = 97;

    /// <summary>
    /// m_bIsget is a byte, so any value from 0 to 255 can be stored; nothing here reduces it to a
    /// flag.
    /// </summary>
    public class RewardElem
    {
        public int m_iRewardCode;
        public byte m_bIsget;
    };

    /// <summary>
    /// Unlike the Elem types of ids 95 and 99, this member element carries its own m_eTitle per
    /// entry.
    /// </summary>
    public class MemberElem
    {
        public long m_lUserSerial;
        public byte m_bVs;
        public string m_pNickName;     // MAX = NAME_MAX
        public string m_pVsNickName;   // MAX = NAME_MAX
        public define.eStat m_eTitle;
    };

    public define.eResult m_eRes;
    public long m_lSchoolSerial;
    public string m_pVsSchoolName; // MAX = DESC_MAX
    public int m_iWin;
    public int m_iLose;
    public int m_iDraw;
    public int m_iCount;
    public RewardElem[] m_tRewardElem = new RewardElem[4];
    /// <summary>
    /// Twenty slots, four times the five used by the other battle lists. m_iCount is a single int,
    /// and nothing here says which of the two arrays it describes.
    /// </summary>
    public MemberElem[] m_tMemberElem = new MemberElem[20];

    public res_school_battle_all_result_s_u()
    {
        int i;
        // The bound is the literal 4, equal to m_tRewardElem's length. If the array size changes,
        // this loop must change with it, or slots stay null or IndexOutOfRangeException is thrown.
        for (i = 0; i < 4; ++i)
            m_tRewardElem[i] = new RewardElem();

        // This loop uses Length, so it follows any change to the member array size.
        for (i = 0; i < m_tMemberElem.Length; ++i)
            m_tMemberElem[i] = new MemberElem();
    }

    private static res_school_battle_all_result_s_u ms_pThis = null;
    public static res_school_battle_all_result_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_school_battle_all_result_s_u();
        }
        return ms_pThis;
    }
};

/// <summary>
/// Request with id 98 carrying only credentials and a title stat. Unlike ids 94 and 96, it has no
/// school serial field.
/// </summary>
public class req_school_battle_u_s : protocol
{
    public const byte msg = 98;

    public string m_pAccount;           // MAX = NAME_MAX
    public string m_pPassword;          // MAX = NAME_MAX
    public define.eStat m_eTitle;

    public req_school_battle_u_s()
    {

    }

    private static req_school_battle_u_s ms_pThis = null;
    public static req_school_battle_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_school_battle_u_s();
        }
        return ms_pThis;
    }
};

/// <summary>
/// Response with id 99. Unlike id 95 it has no m_lSchoolSerial field, and its Elem adds
/// m_pVsNickName.
/// </summary>
public class res_school_battle_s_u : protocol
{
    public const byte msg = 99;

    public class Elem
    {
        public long m_lUserSerial;
        public byte m_bVs;
        public string m_pNickName;     // MAX = NAME_MAX
        public string m_pVsNickName;   // MAX = NAME_MAX
    };
    public define.eResult m_eRes;
    public define.eStat m_eTitle;
    public string m_pVsSchoolName; // MAX = DESC_MAX
    public int m_iWin;
    public int m_iLose;
    public int m_iDraw;
    public int m_iCount;
    public Elem[] m_tElem = new Elem[5];

    public res_school_battle_s_u()
    {
        int i;

        // Prefills all five Elem slots so indexing never yields null on a new instance.
        for (i = 0; i < m_tElem.Length; ++i)
            m_tElem[i] = new Elem();
    }

    private static res_school_battle_s_u ms_pThis = null;
    public static res_school_battle_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_school_battle_s_u();
        }
        return ms_pThis;
    }
};

/// <summary>
/// Paging request with id 100 that carries only an offset besides the credentials.
/// </summary>
public class req_user_list_u_s : protocol
{
    public const byte msg = 100;

    public string m_pAccount;           // MAX = NAME_MAX
    public string m_pPassword;          // MAX = NAME_MAX
    public int m_iOffset;

    public req_user_list_u_s()
    {

    }

    private static req_user_list_u_s ms_pThis = null;
    public static req_user_list_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_user_list_u_s();
        }
        return ms_pThis;
    }
};

/// <summary>
/// Response with id 101 returning the offset, a count and five user slots.
/// </summary>
public class res_user_list_s_u : protocol
{
    public const byte msg = 101;

    /// <summary>
    /// This _Elem and the one in res_user_find_from_nickname_s_u have the same fields in a
    /// different declaration order. They are still distinct nested types.
    /// </summary>
    public class _Elem
    {
        public long m_lUserSerial;
        public string m_pNickName;     // MAX = NAME_MAX
        public int m_iLv;
        public define.eRelationShip m_eRs;
        public string m_pRandomAccount; // MAX = NAME_MAX

		// 학교 참가 후 경과 시간
		public long m_lAccumSecAfterLastJoin;
    };
    public define.eResult m_eRes;
    public int m_iOffset;
    public int m_iCount;
    /// <summary>
    /// Five prefilled slots, whatever value m_iCount holds.
    /// </summary>
    public _Elem[] m_User = new _Elem[5];

    public res_user_list_s_u()
    {
        for (int i = 0; i < m_User.Length; ++i)
            m_User[i] = new _Elem();
    }

    private static res_user_list_s_u ms_pThis = null;
    public static res_user_list_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_user_list_s_u();
        }
        return ms_pThis;
    }
};

/// <summary>
/// Request with id 102 that looks up by the string in m_pUserAccount, a field separate from
/// m_pAccount.
/// </summary>
public class req_user_find_from_account_u_s : protocol
{
    public const byte msg = 102;

    public string m_pAccount;           // MAX = NAME_MAX
    public string m_pPassword;          // MAX = NAME_MAX
    public string m_pUserAccount;       // MAX = NAME_MAX

    public req_user_find_from_account_u_s()
    {

    }

    private static req_user_find_from_account_u_s ms_pThis = null;
    public static req_user_find_from_account_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_user_find_from_account_u_s();
        }
        return ms_pThis;
    }
};

/// <summary>
/// Response with id 103 that returns a single user instead of an array, with m_bIsExist as a byte
/// beside it.
/// </summary>
public class res_user_find_from_account_s_u : protocol
{
    public const byte msg = 103;

    /// <summary>
    /// This _Elem lacks the random account and elapsed-time fields found in the list and nickname
    /// results.
    /// </summary>
    public class _Elem
    {
        public long m_lUserSerial;
        public string m_pNickName;     // MAX = NAME_MAX
        public int m_iLv;
        public define.eRelationShip m_eRs;
    };
    public define.eResult m_eRes;
    public byte m_bIsExist;
    public string m_pUserAccount;       // MAX = NAME_MAX
    /// <summary>
    /// Allocated with the object, so m_User is non-null on a fresh instance even when m_bIsExist is
    /// 0.
    /// </summary>
    public _Elem m_User = new _Elem();

    public res_user_find_from_account_s_u()
    {

    }

    private static res_user_find_from_account_s_u ms_pThis = null;
    public static res_user_find_from_account_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_user_find_from_account_s_u();
        }
        return ms_pThis;
    }
};

/// <summary>
/// Request with id 104 that combines a nickname search string with an offset for paging.
/// </summary>
public class req_user_find_from_nickname_u_s : protocol
{
    public const byte msg = 104;

    public string m_pAccount;           // MAX = NAME_MAX
    public string m_pPassword;          // MAX = NAME_MAX
    public string m_pNickName;          // MAX = NAME_MAX
    public int m_iOffset;

    public req_user_find_from_nickname_u_s()
    {

    }

    private static req_user_find_from_nickname_u_s ms_pThis = null;
    public static req_user_find_from_nickname_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_user_find_from_nickname_u_s();
        }
        return ms_pThis;
    }
};

/// <summary>
/// Response with id 105 returning the searched nickname, the offset, a count and five user slots.
/// </summary>
public class res_user_find_from_nickname_s_u : protocol
{
    public const byte msg = 105;

    public class _Elem
    {
        public long m_lUserSerial;
        public string m_pNickName;     // MAX = NAME_MAX
        public int m_iLv;
        public define.eRelationShip m_eRs;
		// 학교 참가 후 경과 시간
		public long m_lAccumSecAfterLastJoin;
		public string m_pRandomAccount; // MAX = NAME_MAX
    };
    public define.eResult m_eRes;
    public string m_pNickName;          // MAX = NAME_MAX
    public int m_iOffset;
    public int m_iCount;
    /// <summary>
    /// Five slots filled by the constructor, so every index from 0 to 4 holds an object.
    /// </summary>
    public _Elem[] m_User = new _Elem[5];

    public res_user_find_from_nickname_s_u()
    {
        for (int i = 0; i < m_User.Length; ++i)
            m_User[i] = new _Elem();
    }

    private static res_user_find_from_nickname_s_u ms_pThis = null;
    public static res_user_find_from_nickname_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_user_find_from_nickname_s_u();
        }
        return ms_pThis;
    }
};


// Contest
public class req_contest_info_u_s : protocol
{
    /// <summary>
    /// First id of the contest group. The request carries credentials and a define.eContestGrade.
    /// </summary>
    public const byte msg = 106;

    public string m_pAccount;           // MAX = NAME_MAX
    public string m_pPassword;          // MAX = NAME_MAX
    public define.eContestGrade m_ecg;

    /// <summary>
    /// Empty constructor, because this type has no arrays or nested objects to allocate.
    /// </summary>
    public req_contest_info_u_s() { }

    private static req_contest_info_u_s ms_pThis = null;
    public static req_contest_info_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_contest_info_u_s();
        }
        return ms_pThis;
    }
}

/// <summary>
/// Response with id 107 returning grade, month, subject, seconds left and three bytes.
/// </summary>
public class res_contest_info_s_u : protocol
{
    public const byte msg = 107;

    public define.eResult m_eRes;
    public define.eContestGrade m_ecg;
    public int m_iMonth;
    public define.eContestSubject m_ecs;
    public int m_iLeftSec;
    /// <summary>
    /// Three bytes, each 0 until filled.
    /// </summary>
    public byte[] m_bDay = new byte[3];

    public res_contest_info_s_u() { }

    private static res_contest_info_s_u ms_pThis = null;
    public static res_contest_info_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_contest_info_s_u();
        }
        return ms_pThis;
    }
}

/// <summary>
/// Request with id 108, identical in fields to req_contest_info_u_s.
/// </summary>
public class req_contest_notice_u_s : protocol
{
    public const byte msg = 108;

    public string m_pAccount;           // MAX = NAME_MAX
    public string m_pPassword;          // MAX = NAME_MAX
    public define.eContestGrade m_ecg;

    public req_contest_notice_u_s() { }

    private static req_contest_notice_u_s ms_pThis = null;
    public static req_contest_notice_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_contest_notice_u_s();
        }
        return ms_pThis;
    }
}

/// <summary>
/// Response with id 109 holding three separate three-byte arrays and ten pairs of nickname and
/// school name.
/// </summary>
public class res_contest_notice_s_u : protocol
{
    public const byte msg = 109;

    /// <summary>
    /// _Elem holds only two strings. Both stay null until set, because the constructor creates the
    /// element objects but not their strings.
    /// </summary>
    public class _Elem
    {
        public string m_pNickName;     // MAX = NAME_MAX
        public string m_pSchoolName;   // MAX = NAME_MAX
    }

    public define.eResult m_eRes;
    public define.eContestGrade m_ecg;
    public int m_iMonth;
    public define.eContestSubject m_ecs;
    public int m_iCount;
    public byte[] m_bDay1 = new byte[3];
    public byte[] m_bDay2 = new byte[3];
    public byte[] m_bDay3 = new byte[3];
    /// <summary>
    /// Ten slots, twice the size of the school and user lists.
    /// </summary>
    public _Elem[] m_pElem = new _Elem[10];

    public res_contest_notice_s_u()
    {
        for (int i = 0; i < m_pElem.Length; ++i)
            m_pElem[i] = new _Elem();
    }

    private static res_contest_notice_s_u ms_pThis = null;
    public static res_contest_notice_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_contest_notice_s_u();
        }
        return ms_pThis;
    }
}

/// <summary>
/// Request with id 110 that carries only the credentials.
/// </summary>
public class req_contest_step_u_s : protocol
{
    public const byte msg = 110;

    public string m_pAccount;           // MAX = NAME_MAX
    public string m_pPassword;          // MAX = NAME_MAX

    public req_contest_step_u_s() { }

    private static req_contest_step_u_s ms_pThis = null;
    public static req_contest_step_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_contest_step_u_s();
        }
        return ms_pThis;
    }
}

/// <summary>
/// Response with id 111 returning a define.eContestStep value and a month.
/// </summary>
public class res_contest_step_s_u : protocol
{
    public const byte msg = 111;

    public define.eResult m_eRes;
    public define.eContestStep m_eStep;
    public int m_iMonth;

    public res_contest_step_s_u() { }

    private static res_contest_step_s_u ms_pThis = null;
    public static res_contest_step_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_contest_step_s_u();
        }
        return ms_pThis;
    }
}

/// <summary>
/// Request with id 112 carrying only credentials. Unlike req_contest_2_submit_u_s, it has no score
/// fields.
/// </summary>
public class req_contest_1_submit_u_s : protocol
{
    public const byte msg = 112;

    public string m_pAccount;           // MAX = NAME_MAX
    public string m_pPassword;          // MAX = NAME_MAX

    public req_contest_1_submit_u_s() { }

    private static req_contest_1_submit_u_s ms_pThis = null;
    public static req_contest_1_submit_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_contest_1_submit_u_s();
        }
        return ms_pThis;
    }
}

/// <summary>
/// Response with id 113 that returns a total coin value next to the result.
/// </summary>
public class res_contest_1_submit_s_u : protocol
{
    public const byte msg = 113;

    public define.eResult m_eRes;
    public int m_iTotalCoin;

    public res_contest_1_submit_s_u() { }

    private static res_contest_1_submit_s_u ms_pThis = null;
    public static res_contest_1_submit_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_contest_1_submit_s_u();
        }
        return ms_pThis;
    }
}

/// <summary>
/// Request with id 114 that pages a rank list by m_iOffset.
/// </summary>
public class req_contest_1_rank_list_u_s : protocol
{
    public const byte msg = 114;

    public string m_pAccount;           // MAX = NAME_MAX
    public string m_pPassword;          // MAX = NAME_MAX
    public int m_iOffset;

    public req_contest_1_rank_list_u_s() { }

    private static req_contest_1_rank_list_u_s ms_pThis = null;
    public static req_contest_1_rank_list_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_contest_1_rank_list_u_s();
        }
        return ms_pThis;
    }
}
/// <summary>
/// Response with id 115 carrying six rank slots, one more than most lists here. It also holds
/// m_iMyRank, m_iMyScore, a cutline score and a time value.
/// </summary>
public class res_contest_1_rank_list_s_u : protocol
{
    public const byte msg = 115;

    /// <summary>
    /// Unlike the user list elements, this Elem carries a score and a school name but no
    /// relationship value.
    /// </summary>
    public class Elem
    {
        public long m_lUserSerial;
        public string m_pNickName;     // MAX = NAME_MAX
        public int m_iScore;
        public string m_pSchoolName;   // MAX = NAME_MAX
    };

    public define.eResult m_eRes;
    public int m_iOffset;
    public int m_iMyRank;
    public int m_iMyScore;
    public int m_iCutlineScore;
    public int m_iLeftTime;
    public int m_iCount;
    /// <summary>
    /// Six slots, all prefilled by the constructor.
    /// </summary>
    public Elem[] m_tRankList = new Elem[6];

    public res_contest_1_rank_list_s_u()
    {
        for (int i = 0; i < m_tRankList.Length; ++i)
            m_tRankList[i] = new Elem();
    }

    private static res_contest_1_rank_list_s_u ms_pThis = null;
    public static res_contest_1_rank_list_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_contest_1_rank_list_s_u();
        }
        return ms_pThis;
    }
}

/// <summary>
/// Request with id 116 carrying a total and four scores. Nothing here checks that m_iTotalScore
/// equals the sum of m_iScore: scores 10, 20, 30 and 40 with a total of 0 are stored as given.
/// </summary>
public class req_contest_2_submit_u_s : protocol
{
    public const byte msg = 116;

    public string m_pAccount;           // MAX = NAME_MAX
    public string m_pPassword;          // MAX = NAME_MAX
    public int m_iTotalScore;
    public int[] m_iScore = new int[4];

    public req_contest_2_submit_u_s() { }

    private static req_contest_2_submit_u_s ms_pThis = null;
    public static req_contest_2_submit_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_contest_2_submit_u_s();
        }
        return ms_pThis;
    }
}

/// <summary>
/// Response with id 117 using the same total and four-score layout as the request, plus m_iLeftSec.
/// </summary>
public class res_contest_2_submit_s_u : protocol
{
    public const byte msg = 117;

    public define.eResult m_eRes;
    public int m_iTotalScore;
    public int m_iLeftSec;
    /// <summary>
    /// Four ints starting at 0. Nothing here copies them from the request.
    /// </summary>
    public int[] m_iScore = new int[4];

    public res_contest_2_submit_s_u() { }

    private static res_contest_2_submit_s_u ms_pThis = null;
    public static res_contest_2_submit_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_contest_2_submit_s_u();
        }
        return ms_pThis;
    }
}

/// <summary>
/// Request with id 118 that carries only the credentials.
/// </summary>
public class req_contest_2_submit_info_u_s : protocol
{
    public const byte msg = 118;

    public string m_pAccount;           // MAX = NAME_MAX
    public string m_pPassword;          // MAX = NAME_MAX

    public req_contest_2_submit_info_u_s() { }

    private static req_contest_2_submit_info_u_s ms_pThis = null;
    public static req_contest_2_submit_info_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_contest_2_submit_info_u_s();
        }
        return ms_pThis;
    }
}

/// <summary>
/// Response with id 119 laid out like res_contest_2_submit_s_u, with an added m_bIsSubmit byte.
/// </summary>
public class res_contest_2_submit_info_s_u : protocol
{
    public const byte msg = 119;

    public define.eResult m_eRes;
    public byte m_bIsSubmit;
    public int m_iTotalScore;
    public int m_iLeftSec;
    public int[] m_iScore = new int[4];

    public res_contest_2_submit_info_s_u() { }

    private static res_contest_2_submit_info_s_u ms_pThis = null;
    public static res_contest_2_submit_info_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_contest_2_submit_info_s_u();
        }
        return ms_pThis;
    }
}

/// <summary>
/// Request with id 120 that carries only the credentials.
/// </summary>
public class req_contest_2_submit_finish_u_s : protocol
{
    public const byte msg = 120;

    public string m_pAccount;           // MAX = NAME_MAX
    public string m_pPassword;          // MAX = NAME_MAX

    public req_contest_2_submit_finish_u_s() { }

    private static req_contest_2_submit_finish_u_s ms_pThis = null;
    public static req_contest_2_submit_finish_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_contest_2_submit_finish_u_s();
        }
        return ms_pThis;
    }
}

/// <summary>
/// Response with id 121 whose only payload is the result.
/// </summary>
public class res_contest_2_submit_finish_s_u : protocol
{
    public const byte msg = 121;

    public define.eResult m_eRes;

    public res_contest_2_submit_finish_s_u() { }

    private static res_contest_2_submit_finish_s_u ms_pThis = null;
    public static res_contest_2_submit_finish_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_contest_2_submit_finish_s_u();
        }
        return ms_pThis;
    }
}

/// <summary>
/// Request with id 122 that pages results by m_iOffset.
/// </summary>
public class req_contest_2_result_u_s : protocol
{
    public const byte msg = 122;

    public string m_pAccount;           // MAX = NAME_MAX
    public string m_pPassword;          // MAX = NAME_MAX
    public int m_iOffset;

    public req_contest_2_result_u_s() { }

    private static req_contest_2_result_u_s ms_pThis = null;
    public static req_contest_2_result_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_contest_2_result_u_s();
        }
        return ms_pThis;
    }
}

/// <summary>
/// Response with id 123 holding six result slots plus m_iMyRank and m_iMyScore. It also has three
/// fields for the first entry: level, sex as a byte and equipped costume.
/// </summary>
public class res_contest_2_result_s_u : protocol
{
    public const byte msg = 123;

    /// <summary>
    /// Here m_pReward is a string, whereas the showoff response gives a reward as an int item code
    /// and count.
    /// </summary>
    public class Elem
    {
        public string m_pNickName;     // MAX = NAME_MAX
        public string m_pSchoolName;   // MAX = NAME_MAX
        public string m_pReward;       // MAX = NAME_MAX
        public int m_iScore;
    }

    public define.eResult m_eRes;
    public int m_iOffset;
    public int m_iMyRank;
    public int m_iMyScore;
    public int m_i1stLv;
    public byte m_b1stBabySex;
    public int m_i1stEquipCostume;
    public int m_iCount;
    /// <summary>
    /// Six slots, prefilled so none is null on a new instance.
    /// </summary>
    public Elem[] m_User = new Elem[6];

    public res_contest_2_result_s_u()
    {
        for (int i = 0; i < m_User.Length; ++i)
            m_User[i] = new Elem();
    }

    private static res_contest_2_result_s_u ms_pThis = null;
    public static res_contest_2_result_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_contest_2_result_s_u();
        }
        return ms_pThis;
    }
}



/// <summary>
/// Request with id 124 carrying credentials and a title stat. It has the same fields as
/// req_school_battle_u_s under a different id.
/// </summary>
public class req_school_battle_reward_receipt_u_s : protocol
{
	public const byte msg = 124;

	public string m_pAccount;			// MAX = NAME_MAX
	public string m_pPassword;			// MAX = NAME_MAX
	public define.eStat m_eTitle;

	public req_school_battle_reward_receipt_u_s()
	{

	}

	private static req_school_battle_reward_receipt_u_s ms_pThis = null;
	public static req_school_battle_reward_receipt_u_s GetInstance()
	{
		if (ms_pThis == null)
		{
			ms_pThis = new req_school_battle_reward_receipt_u_s();
		}
		return ms_pThis;
	}
};

/// <summary>
/// Response with id 125 that returns the title together with the result.
/// </summary>
public class res_school_battle_reward_receipt_s_u : protocol
{
	public const byte msg = 125;

	public define.eResult m_eRes;
	public define.eStat m_eTitle;

	public res_school_battle_reward_receipt_s_u()
	{

	}

	private static res_school_battle_reward_receipt_s_u ms_pThis = null;
	public static res_school_battle_reward_receipt_s_u GetInstance()
	{
		if (ms_pThis == null)
		{
			ms_pThis = new res_school_battle_reward_receipt_s_u();
		}
		return ms_pThis;
	}
};





// Showoff
public class req_showoff_info_u_s : protocol
{
	/// <summary>
	/// First id of the showoff group. The request carries only the credentials.
	/// </summary>
	public const byte msg = 130;

	public string m_pAccount;           // MAX = NAME_MAX
	public string m_pPassword;          // MAX = NAME_MAX

	public req_showoff_info_u_s() { }

	private static req_showoff_info_u_s ms_pThis = null;
	public static req_showoff_info_u_s GetInstance()
	{
		if (ms_pThis == null)
		{
			ms_pThis = new req_showoff_info_u_s();
		}
		return ms_pThis;
	}
}

/// <summary>
/// Response with id 131 carrying win, lose and draw totals plus four bytes in m_bTitleFinished,
/// each 0 until set.
/// </summary>
public class res_showoff_info_s_u : protocol
{
	public const byte msg = 131;

	public define.eResult m_eRes;
	public int m_iWin;
	public int m_iLose;
	public int m_iDraw;
	public byte[] m_bTitleFinished = new byte[4];

	public res_showoff_info_s_u() { }

	private static res_showoff_info_s_u ms_pThis = null;
	public static res_showoff_info_s_u GetInstance()
	{
		if (ms_pThis == null)
		{
			ms_pThis = new res_showoff_info_s_u();
		}
		return ms_pThis;
	}
}

/// <summary>
/// Request with id 132 that carries only the credentials.
/// </summary>
public class req_showoff_userlist_u_s : protocol
{
	public const byte msg = 132;

	public string m_pAccount;           // MAX = NAME_MAX
	public string m_pPassword;          // MAX = NAME_MAX

	public req_showoff_userlist_u_s() { }

	private static req_showoff_userlist_u_s ms_pThis = null;
	public static req_showoff_userlist_u_s GetInstance()
	{
		if (ms_pThis == null)
		{
			ms_pThis = new req_showoff_userlist_u_s();
		}
		return ms_pThis;
	}
}

/// <summary>
/// Response with id 133, the only type here that uses a List instead of a fixed array. It therefore
/// has no size cap and no separate count field.
/// </summary>
public class res_showoff_userlist_s_u : protocol
{
	public const byte msg = 133;

	public define.eResult m_eRes;
	/// <summary>
	/// The list is created once per instance, and GetInstance shares one instance, so entries stay
	/// until they are cleared or removed. Adding a page of 5 users twice gives a Count of 10.
	/// </summary>
	public List<ShowOffUser> m_tUser = new List<ShowOffUser>();

	public res_showoff_userlist_s_u() { }

	private static res_showoff_userlist_s_u ms_pThis = null;
	public static res_showoff_userlist_s_u GetInstance()
	{
		if (ms_pThis == null)
		{
			ms_pThis = new res_showoff_userlist_s_u();
		}
		return ms_pThis;
	}
}

/// <summary>
/// Request with id 134 that reports a title and two scores.
/// </summary>
public class req_showoff_result_set_u_s : protocol
{
	public const byte msg = 134;

	public string m_pAccount;           // MAX = NAME_MAX
	public string m_pPassword;          // MAX = NAME_MAX

	public define.eStat m_eTitle;
	public int m_iMyScore;
	/// <summary>
	/// Both scores are plain ints. Nothing here compares them or derives a winner.
	/// </summary>
	public int m_iOtherScore;

	public req_showoff_result_set_u_s() { }

	private static req_showoff_result_set_u_s ms_pThis = null;
	public static req_showoff_result_set_u_s GetInstance()
	{
		if (ms_pThis == null)
		{
			ms_pThis = new req_showoff_result_set_u_s();
		}
		return ms_pThis;
	}
}

/// <summary>
/// Response with id 135 returning the same title and scores together with a reward item code, an
/// item count and a coin amount.
/// </summary>
public class res_showoff_result_set_s_u : protocol
{
	public const byte msg = 135;

	public define.eResult m_eRes;
	public define.eStat m_eTitle;
	public int m_iMyScore;
	public int m_iOtherScore;
	public int m_iRewardItemCode;
	public int m_iRewardItemCount;
	public int m_iRewardCoin;

	public res_showoff_result_set_s_u() { }

	private static res_showoff_result_set_s_u ms_pThis = null;
	public static res_showoff_result_set_s_u GetInstance()
	{
		if (ms_pThis == null)
		{
			ms_pThis = new res_showoff_result_set_s_u();
		}
		return ms_pThis;
	}
}
