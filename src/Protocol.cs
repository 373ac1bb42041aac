/*
 * Holds the fields of six message pairs. Each req_ class carries a byte msg id, and each res_
 * class carries the id one above it, running from 166 to 177. The classes do no work of their own:
 * other code fills their public fields and reads them back. Each class keeps one static instance
 * that GetInstance creates on the first call and returns to every later caller. All users of a
 * message type therefore share one object, and its field values carry over from one use to the
 * next until overwritten.
 */
using System;

public class req_change_guest_social_u_s : protocol
{
    /// <summary>
    /// Used as the message id; the reply class res_change_guest_social_s_u takes 167, one higher.
    /// </summary>
    public const byte msg = 166;

	public string			m_pGuestAccount;
    public string			m_pGuestPass;
	public string			m_pSocialAccount;
    public string			m_pSocialPass;
    public Int32				m_iUserSerial			= 0;
    /// <summary>
    /// Starts at 0 on a fresh instance; the reply carries a field of the same name and type.
    /// </summary>
    public Int32				m_iFlag					= 0;

    public req_change_guest_social_u_s() { }

    /// <summary>
    /// Null until the first GetInstance call; after that it holds the only instance the class hands
    /// out.
    /// </summary>
    private static req_change_guest_social_u_s ms_pThis = null;

    /// <summary>
    /// Creates the instance on the first call and returns that same object on every later call, so
    /// a caller sees whatever the previous caller left in the fields.
    /// </summary>
    public static req_change_guest_social_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_change_guest_social_u_s();
		}

		return ms_pThis;
	}
};

public class res_change_guest_social_s_u : protocol
{
    public const byte msg = 167;

    /// <summary>
    /// Has no initializer, so a new instance holds the enum value 0 until it is set.
    /// </summary>
    public define.eResult		m_eRes;   // (4)

	/// <summary>
	/// These six fields repeat the request's six in the same order and types; the level, cash,
	/// offset and nickname fields after them have no request counterpart.
	/// </summary>
	public string		m_pGuestAccount;
	public string		m_pGuestPass;
	public string		m_pSocialAccount;
	public string		m_pSocialPass;
    public Int32		m_iUserSerial			= 0;
    public Int32		m_iFlag					= 0;

    public Int32		m_iLevel			    = 0;
    public Int32		m_iCash				    = 0;
	public Int32		m_iOffset				= 0;

	/// <summary>
	/// No initializer, so null until set.
	/// </summary>
	public string		m_pNickName;

	public res_change_guest_social_s_u() { }

    private static res_change_guest_social_s_u ms_pThis = null;

    public static res_change_guest_social_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_change_guest_social_s_u();
		}

		return ms_pThis;
	}
};

// 특정 버튼의 Show/Hide를 확인
public class req_apple_btn_show_u_s : protocol 
{
    public const byte msg = 168;

    public int		m_iFlatform		= 0;	        // (4)	-- ePlatform
    public int		m_iOffset		= 0;	        // (4)

	public req_apple_btn_show_u_s() { }

    private static req_apple_btn_show_u_s ms_pThis = null;

    public static req_apple_btn_show_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_apple_btn_show_u_s();
		}

		return ms_pThis;
	}
};

public class res_apple_btn_show_s_u : protocol
{
    public const byte msg = 169;

    public define.eResult	m_eRes;   // (4)
    public int		m_iAdpopcorn		    = 0;
    public int		m_iLandatixAd		        = 0;
    public int		m_iMinigame		        = 0;
    public int		m_iCalbenix		            = 0;
    public int		m_iOffset				= 0;	// (4)

	public res_apple_btn_show_s_u() { }

    private static res_apple_btn_show_s_u ms_pThis = null;

    public static res_apple_btn_show_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_apple_btn_show_s_u();
		}

		return ms_pThis;
	}
}

// 학교 설명 글 수정
public class req_school_desc_edit_u_s : protocol
{
    public const byte msg = 170;

    public string	m_pAccount = null;      //20
    public string	m_pPassword = null;     //20

    public int		m_pSchoolSerial	= 0;	// (4)
    public string	m_pSchoolDesc	= null;	// (40)

    public req_school_desc_edit_u_s() { }

    private static req_school_desc_edit_u_s ms_pThis = null;

    public static req_school_desc_edit_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_school_desc_edit_u_s();
        }

        return ms_pThis;
    }
}

public class res_school_desc_edit_s_u : protocol
{
    public const byte msg = 171;

    public define.eResult	m_eRes;   // (4)
    public int		m_iOffset				= 0;	// (4)

    public res_school_desc_edit_s_u() { }

    private static res_school_desc_edit_s_u ms_pThis = null;

    public static res_school_desc_edit_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_school_desc_edit_s_u();
        }

        return ms_pThis;
    }
}

// 보낸 요청 취소
public class req_friend_request_cancel_u_s : protocol
{
    public const byte msg = 172;

    public string	 m_pAccount = null;                      //20
    public string	 m_pPassword = null;                     //20
    /// <summary>
    /// A 64-bit value, matching m_lUserSerial in the find result's rows rather than the Int32
    /// m_iUserSerial of the guest pair.
    /// </summary>
    public long		 m_pFriendSerial = 0;


    public req_friend_request_cancel_u_s() { }

    private static req_friend_request_cancel_u_s ms_pThis = null;

    public static req_friend_request_cancel_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_friend_request_cancel_u_s();
        }

        return ms_pThis;
    }
}

public class res_friend_request_cancel_s_u : protocol
{
    public const byte msg = 173;

    public define.eResult	m_eRes;   // (4)
    public int		m_iOffset				= 0;	// (4)

    public res_friend_request_cancel_s_u() { }

    private static res_friend_request_cancel_s_u ms_pThis = null;

    public static res_friend_request_cancel_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_friend_request_cancel_s_u();
        }

        return ms_pThis;
	}
}

// 친구 요청 보낸 사람 찾기
public class req_user_find_from_request_u_s : protocol
{
    public const byte msg = 174;

    public string m_pAccount = null; // (20)      ID
    public string m_pPassword = null; // (20)      PWD

    public int  m_iOffset = 0; // (4)       고객의 위치

    public req_user_find_from_request_u_s() { }

    private static req_user_find_from_request_u_s ms_pThis = null;

    public static req_user_find_from_request_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_user_find_from_request_u_s();
        }

        return ms_pThis;
    }
};

public class res_user_find_from_request_s_u : protocol
{
    public const byte msg = 175;

    public define.eResult m_eRes;   // (4)
    public string     m_pNickName = null; // (20)      등록 닉 네임
    public int      m_iOffset = 0; // (4)       유저의 위치
    /// <summary>
    /// Kept apart from m_User, whose length is fixed at 20; this class does not tie the two
    /// together.
    /// </summary>
    public int      m_iCount = 0; // (4)       보낼 전체 유저의 수
    
	/// <summary>
	/// One row of the user list; every field has a default, so an unfilled row holds 0 and null
	/// values, with m_eRs at enum value 0.
	/// </summary>
	public class _Elem
	{
		public Int64	m_lUserSerial = 0;
		public string	m_pNickName = null;
		public Int32	m_iLv = 0;
		public define.eRelationShip	m_eRs = 0;
		public Int64	m_lAccumSecAfterLastJoin = 0;
        public string m_pRandomAccount = null;
    }

	/// <summary>
	/// Allocated with 20 slots when the response is built.
	/// </summary>
	public _Elem [] m_User = new _Elem[20];

	public res_user_find_from_request_s_u() 
	{
		// Puts a new _Elem in every slot so no element is null; with the shared instance, the same
		// 20 rows are reused each time the reply is filled.
		for(int i = 0; i < m_User.Length; ++i)
		{
			m_User[i] = new _Elem();
		}
	}

    private static res_user_find_from_request_s_u ms_pThis = null;

    public static res_user_find_from_request_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_user_find_from_request_s_u();
        }

        return ms_pThis;
    }
};

// 닉네임 중복체크
public class req_nickname_duplication_check_u_s : protocol // 클라 -> 서버
{
    public const byte msg = 176;

    public string		m_pAccount = null;      //20
    public string		m_pPassword = null;     //20

    public string		m_pNickname = null;     //20
    public string		m_pNicknameFull = null;     //40
    public int			m_iOffset = 0;          //4

	public req_nickname_duplication_check_u_s() { }

    private static req_nickname_duplication_check_u_s ms_pThis = null;

    public static req_nickname_duplication_check_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_nickname_duplication_check_u_s();
		}

		return ms_pThis;
	}
};

public class res_nickname_duplication_check_s_u : protocol // 서버 -> 클라
{
    public const byte msg = 177;

    public define.eResult	m_eRes;       // 4
    /// <summary>
    /// Unlike the request's nickname fields this one has no explicit initializer, though it starts
    /// null all the same.
    /// </summary>
    public string			m_pNickname;
    public int				m_iOffset = 0;			// 4
    public int				m_iDummyData = 0;			// 4  // 정렬을 위한 더미 데이터

    public res_nickname_duplication_check_s_u() { }

    private static res_nickname_duplication_check_s_u ms_pThis = null;

    public static res_nickname_duplication_check_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_nickname_duplication_check_s_u();
        }

        return ms_pThis;
    }
};
