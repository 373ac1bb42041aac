/// <summary>
/// Holds a message pair with ids 228 and 229: the req_ sends only account and password, and the
/// res_ returns a result with two item code and count pairs, all starting at 0. Each class shares
/// one lazily created instance through GetInstance.
/// </summary>
public class req_vungle_view_finish_u_s : protocol
{
    public const byte msg = 228;

    public string	m_pAccount = null;      //20
    public string	m_pPassword = null;     //20

    public req_vungle_view_finish_u_s() { }

    private static req_vungle_view_finish_u_s ms_pThis = null;

    public static req_vungle_view_finish_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_vungle_view_finish_u_s();
		}

		return ms_pThis;
	}
};

public class res_vungle_view_finish_s_u : protocol
{
    public const byte msg = 229;

    public define.eResult	m_eRes;

    public int				m_iItemCode1 = 0;
    public int				m_iItemCount1 = 0;

    public int				m_iItemCode2 = 0;
    public int				m_iItemCount2 = 0;
			
	public res_vungle_view_finish_s_u() { }

    private static res_vungle_view_finish_s_u ms_pThis = null;

    public static res_vungle_view_finish_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_vungle_view_finish_s_u();
		}

		return ms_pThis;
	}

};
