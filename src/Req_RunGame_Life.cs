// 러닝게임 하트 관련
public class req_check_rungame_life_u_s : protocol
{
    /// <summary>
    /// Ids here run 148 to 151 across two pairs, each res_ id one above its req_.
    /// </summary>
    public const byte msg = 148;

	public string	m_pAccount = null;      //20
	public string	m_pPassword = null;     //20
	/// <summary>
	/// Starts at 0, which is neither value listed in the note beside it.
	/// </summary>
	public byte		m_bReq = 0;             //1 (1:갱신, 2:유지)
	public int		m_iHeartCount = 0;      //4
	public int		m_iUpdateSec = 0;       //4
										

	public req_check_rungame_life_u_s() { }

    private static req_check_rungame_life_u_s ms_pThis = null;

    /// <summary>
    /// Creates the instance on the first call; later calls get the same object with the byte, count
    /// and seconds left from before.
    /// </summary>
    public static req_check_rungame_life_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_check_rungame_life_u_s();
		}

		return ms_pThis;
	}
};

public class res_check_rungame_life_s_u : protocol
{
    public const byte msg = 149;

	public define.eResult	m_eRes;
	/// <summary>
	/// The byte, heart count and update seconds match the request's three fields in name, type and
	/// order.
	/// </summary>
	public byte				m_bReq = 0;             //1 (1:갱신, 2:유지)
	public int				m_iHeartCount = 0;      //4
	public int				m_iUpdateSec = 0;       //4
													
	public res_check_rungame_life_s_u() { }

    private static res_check_rungame_life_s_u ms_pThis = null;

    public static res_check_rungame_life_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_check_rungame_life_s_u();
		}

		return ms_pThis;
	}
};

// 튜토리얼 완료 했음을 보고
public class req_rungame_tuto_u_s : protocol
{
    public const byte msg = 150;
	public string	m_pAccount = null;      //20
	public string	m_pPassword = null;     //20
	public int		m_iTuto = 0;			//4


	public req_rungame_tuto_u_s() { }

    private static req_rungame_tuto_u_s ms_pThis = null;

    public static req_rungame_tuto_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_rungame_tuto_u_s();
		}

		return ms_pThis;
	}
};

public class res_rungame_tuto_s_u : protocol
{
    public const byte msg = 151;

	public define.eResult	m_eRes;
	/// <summary>
	/// Same name and type as the request's m_iTuto.
	/// </summary>
	public int				m_iTuto = 0;

	public res_rungame_tuto_s_u() { }

    private static res_rungame_tuto_s_u ms_pThis = null;

    /// <summary>
    /// Returns one shared object, so the tutorial value last written stays until replaced.
    /// </summary>
    public static res_rungame_tuto_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_rungame_tuto_s_u();
		}

		return ms_pThis;
	}

};
