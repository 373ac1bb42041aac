/*
 * Holds one message pair, ids 146 and 147. The req_ sends account, password, a one-byte selector
 * and an offset, and the res_ returns result, selector, offset, count, the m_My row and a List of
 * rows. Both classes share one instance through GetInstance.
 */
using System;
using System.Collections.Generic;

// 러닝게임 랭킹 관련

public class req_frame_ranks_u_s : protocol
{
    public const byte msg = 146;
    public string	m_pAccount = null;      //20
    public string	m_pPassword = null;     //20
    public byte		m_bReq = 0;				//1 (1:친구, 2:전체, 3:학교)

											// 41 byte
    public int		m_iOffset = 0;          //4
											
	public req_frame_ranks_u_s() { }

    private static req_frame_ranks_u_s ms_pThis = null;

    public static req_frame_ranks_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_frame_ranks_u_s();
		}

		return ms_pThis;
	}
};


public class res_frame_ranks_s_u : protocol
{
    public const byte msg = 147;
	public class _Elem
	{
		public Int32	m_iNo = 0;
		public string	m_NickName;
		public string	m_SchoolName;
		public Int32	m_iScore = 0;
		public string   m_pRandomAccount;
	}

	public define.eResult	m_eRes;

	public byte				m_bReq = 0;             // 1(친구), 2(전체), 3(학교)
    public int				m_iOffset = 0;          //4
	public int				m_iCount = 0;			//4

	public _Elem			m_My = new _Elem();			// 내 정보
	/// <summary>
	/// Starts empty; because the instance is shared, rows added for one reply remain for the next
	/// unless removed.
	/// </summary>
	public List<_Elem>		m_tElem = new List<_Elem>(); // 리스트

	public res_frame_ranks_s_u() { }

	private static res_frame_ranks_s_u ms_pThis = null;

    public static res_frame_ranks_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_frame_ranks_s_u();
		}

		return ms_pThis;
	}
};
