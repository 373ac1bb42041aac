/*
 * Holds six message pairs, and each res_ class's byte msg id is one above its req_ partner: 248
 * and 249, then 251 to 254, then 160 to 165. Each class holds only public fields and a static
 * instance that GetInstance creates once and returns to every caller, so values written by one
 * caller stay in place for the next. Account and password strings lead most requests. Several
 * pairs carry an Int32 offset and flag in both directions, and req_rungame_event_date_u_s carries
 * no field beyond its id.
 */
using System;


// 콘테스트
public class req_check_contest_participation_u_s : protocol // 클라 -> 서버
{
    /// <summary>
    /// Pairs with 249; no class here uses 250.
    /// </summary>
    public const byte msg = 248;

    public string			m_pAccount = null;      //20
    public string			m_pPassword = null;     //20
    public Int32			m_iCindex = 0;					//4
													
    public req_check_contest_participation_u_s() { }

    private static req_check_contest_participation_u_s ms_pThis = null;

    public static req_check_contest_participation_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_check_contest_participation_u_s();
        }

        return ms_pThis;
    }
}

public class res_check_contest_participation_s_u : protocol // 서버 -> 클라
{
    public const byte msg = 249;

    /// <summary>
    /// No initializer, so the enum value 0 stands until it is set; the two Int32 counts start at 0.
    /// </summary>
    public define.eResult	m_eRes;
    public Int32			m_iLastMonthRank = 0;
    public Int32			m_iPrizeCount = 0;

    public res_check_contest_participation_s_u() { }

    private static res_check_contest_participation_s_u ms_pThis = null;

    public static res_check_contest_participation_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_check_contest_participation_s_u();
        }

        return ms_pThis;
    }
}

public class req_calbenix_account_interlock_u_s : protocol
{
    /// <summary>
    /// An odd id, since this pair takes 251 and 252.
    /// </summary>
    public const byte msg = 251;

    public string m_pAccount;
    public string m_pPassword;
    public string m_pCalbenixAccount;
    public string m_pCalbenixPassword;

    public req_calbenix_account_interlock_u_s() { }

    private static req_calbenix_account_interlock_u_s ms_pThis = null;

    public static req_calbenix_account_interlock_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_calbenix_account_interlock_u_s();
        }

        return ms_pThis;
    }
}


public class res_calbenix_account_interlock_s_u : protocol
{
    public const byte msg = 252;

    /// <summary>
    /// The reply carries only this result.
    /// </summary>
    public define.eResult m_eRes;

    public res_calbenix_account_interlock_s_u() { }

    private static res_calbenix_account_interlock_s_u ms_pThis = null;

    public static res_calbenix_account_interlock_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_calbenix_account_interlock_s_u();
        }

        return ms_pThis;
    }
}


// 구글 계정 인증
public class req_google_account_certify_u_s : protocol
{
    /// <summary>
    /// Pair 253 and 254, the highest ids used here.
    /// </summary>
    public const byte msg = 253;

    public string	m_pAccount = null;      //20
    public string	m_pPassword = null;     //20

    public req_google_account_certify_u_s() { }

    private static req_google_account_certify_u_s ms_pThis = null;

    public static req_google_account_certify_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_google_account_certify_u_s();
        }

        return ms_pThis;
    }
};

public class res_google_account_certify_s_u : protocol
{
    public const byte msg = 254;

    public define.eResult m_eRes;
    /// <summary>
    /// The reply holds account and password strings with the same names as the request's, both
    /// starting null.
    /// </summary>
    public string m_pAccount = null;
    public string m_pPassword = null;

    public res_google_account_certify_s_u() { }

    private static res_google_account_certify_s_u ms_pThis = null;

    public static res_google_account_certify_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_google_account_certify_s_u();
        }

        return ms_pThis;
    }
};

// 네이버 인증 관련
public class req_Naver_account_interlock_u_s : protocol
{
	/// <summary>
	/// Ids drop to 160 here, below the 248 to 254 range above, and run to 165 through the next two
	/// pairs.
	/// </summary>
	public const byte	msg = 160;
	public string		m_pAccount		= null; // (20)
	public string		m_pPassword		= null; // (20)
	public string		m_pNaverID		= null; // (20)
	public string		m_pKey			= null; // (20)
	/// <summary>
	/// Sent with the request and also present in the reply as an Int32 of the same name.
	/// </summary>
	public Int32		m_iFlag			= 0;	// (4)
	public Int32		m_iOffset		= 0;	// (4)

	public req_Naver_account_interlock_u_s() { }

    private static req_Naver_account_interlock_u_s ms_pThis = null;

    public static req_Naver_account_interlock_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_Naver_account_interlock_u_s();
		}

		return ms_pThis;
	}
};

public class res_Naver_account_interlock_s_u : protocol
{
	public const byte	msg = 161;
	public define.eResult	m_eRes;   // (4)
	public Int32		m_iOffset		= 0;	// (4)
	/// <summary>
	/// No initializer, so null until set; the (20) note matches the width noted on m_pNaverID.
	/// </summary>
	public string		m_pNaverAccount;		// (20)
	public Int32		m_iFlag			= 0;	// (4)

	public res_Naver_account_interlock_s_u() { }

    private static res_Naver_account_interlock_s_u ms_pThis = null;

    public static res_Naver_account_interlock_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_Naver_account_interlock_s_u();
		}

		return ms_pThis;
	}
};

// 게임 플레이 시간 관련
public class req_game_playtime_log_u_s : protocol
{
	public const byte	msg = 162;
	public string		m_pAccount = null;      //20
	public string		m_pPassword = null;     //20
	public Int32		m_iFlag			= 0;	// (4)	-- eGameStart, eGameEnd
	public Int32		m_iOffset		= 0;	// (4)

	public req_game_playtime_log_u_s() { }

    private static req_game_playtime_log_u_s ms_pThis = null;

    public static req_game_playtime_log_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_game_playtime_log_u_s();
		}

		return ms_pThis;
	}
};

public class res_game_playtime_log_s_u : protocol
{
	public const byte	msg = 163;
	/// <summary>
	/// Result and offset only; the request's flag does not come back in this reply.
	/// </summary>
	public define.eResult	m_eRes;   // (4)
	public Int32		m_iOffset		= 0;	// (4)

	public res_game_playtime_log_s_u() { }

    private static res_game_playtime_log_s_u ms_pThis = null;

    public static res_game_playtime_log_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_game_playtime_log_s_u();
		}

		return ms_pThis;
	}
};

/// <summary>
/// Carries no payload: the msg id 164 alone identifies it.
/// </summary>
public class req_rungame_event_date_u_s : protocol
{
    public const byte msg = 164;

    public req_rungame_event_date_u_s() { }

    private static req_rungame_event_date_u_s ms_pThis = null;

    public static req_rungame_event_date_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_rungame_event_date_u_s();
        }

        return ms_pThis;
    }
};

public class res_rungame_event_date_s_u : protocol
{
    public const byte msg = 165;

    public define.eResult	m_eRes;   // (4)
    /// <summary>
    /// Starts null since it has no initializer, unlike the Int32 fields after it, which start at 0.
    /// </summary>
    public string			m_EventName;        // (20)
    public Int32			m_iOffset	= 0;	// (4)
    public Int32			m_iFlag		= 0;	// (4)

    public res_rungame_event_date_s_u() { }

    private static res_rungame_event_date_s_u ms_pThis = null;

    /// <summary>
    /// Same lazy pattern as the other classes: one object, created on the first call and returned
    /// to all later callers.
    /// </summary>
    public static res_rungame_event_date_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_rungame_event_date_s_u();
        }

        return ms_pThis;
	}
};
