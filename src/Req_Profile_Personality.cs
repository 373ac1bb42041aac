// 아이템 판매------------------------------------------------------
public class req_item_sell_u_s : protocol
{
    /// <summary>
    /// Ids here run 238 to 243 across three pairs, each res_ id one above its req_.
    /// </summary>
    public const byte msg = 238;

    public string	m_pAccount = null;      //20
    public string	m_pPassword = null;     //20
	public int		m_iCode = 0;			//4
	public int		m_iCount = 0;			//4

	public req_item_sell_u_s() { }

    private static req_item_sell_u_s ms_pThis = null;

    /// <summary>
    /// Creates the instance once; every later call returns it with the code and count the last
    /// sender wrote.
    /// </summary>
    public static req_item_sell_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_item_sell_u_s();
		}

		return ms_pThis;
	}
};

public class res_item_sell_s_u : protocol
{
    public const byte msg = 239;

	public define.eResult	m_eRes;
	public int				m_iCode = 0;    //4
	public int				m_iCount = 0;   //4
	/// <summary>
	/// Has no counterpart in the request; the two ints before it share names and order with the
	/// code and count in req_item_sell_u_s.
	/// </summary>
	public int				m_iTotalCoin = 0;

	public res_item_sell_s_u() { }

    private static res_item_sell_s_u ms_pThis = null;

    public static res_item_sell_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_item_sell_s_u();
		}

		return ms_pThis;
	}
};

// 졸업하기------------------------------------------------------
public class req_graduate_u_s : protocol
{
    public const byte msg = 240;

    /// <summary>
    /// Sends only account and password, as req_attendance_count_u_s does.
    /// </summary>
    public string	m_pAccount = null;      //20
    public string	m_pPassword = null;     //20

    public req_graduate_u_s() { }

    private static req_graduate_u_s ms_pThis = null;

    public static req_graduate_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_graduate_u_s();
		}

		return ms_pThis;
	}
};

public class res_graduate_s_u : protocol
{
    public const byte msg = 241;

	/// <summary>
	/// The reply's only field; with no initializer it starts at enum value 0.
	/// </summary>
	public define.eResult	m_eRes;

    public res_graduate_s_u() { }

    private static res_graduate_s_u ms_pThis = null;

    public static res_graduate_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_graduate_s_u();
		}

		return ms_pThis;
	}
};



/// <summary>
/// 별 이벤트
/// </summary>
// 별 이벤트 값(출석 여부) 전송 요청
public class req_attendance_count_u_s : protocol // 클라 -> 서버
{
    public const byte msg = 242;
    public string m_pAccount = null;                // (20)      ID
    public string m_pPassword = null;               // (20)      PWD

    public req_attendance_count_u_s() { }

    private static req_attendance_count_u_s ms_pThis = null;

    public static req_attendance_count_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_attendance_count_u_s();
        }

        return ms_pThis;
    }
}
// 별 이벤트 값(출석 여부) 수신
public class res_attendance_count_s_u : protocol // 서버 -> 클라
{
    public const byte msg = 243;

    /// <summary>
    /// Starts at enum value 0; the two ints after it start at 0.
    /// </summary>
    public define.eResult m_eRes;      // (4)       IResult 값
    public int m_iVisible = 0;                      // (4)       이벤트 몇월 진행 중
    public int m_iCount = 0;                        // (4)       출석 횟수

    public res_attendance_count_s_u() { }

    private static res_attendance_count_s_u ms_pThis = null;

    /// <summary>
    /// Returns one object for all callers, so m_iVisible and m_iCount keep the last values written
    /// until replaced.
    /// </summary>
    public static res_attendance_count_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_attendance_count_s_u();
        }

        return ms_pThis;
    }
}
