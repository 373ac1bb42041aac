/*
 * Holds two message pairs with ids 244 to 247, each res_ id one above its req_.
 * req_rungame_data_u_s sends score, count and coin ints, two RunObjectMgr.eObject values and a
 * block of log fields, and its reply returns a result and a coin int. The ranking pair has the
 * same shape as the one with ids 146 and 147, except that its row has a level in place of school
 * name and random account. Each class shares one instance through GetInstance.
 */
using System;
using System.Collections.Generic;

// 러닝게임 기록 관련
public class req_rungame_data_u_s : protocol
{
    public const byte msg = 244;

    public string		m_pAccount = null;      //20
	public string		m_pPassword = null;     //20
	
	public int			m_iScore = 0;            //결과 값
	public int			m_iDog = 0;             //플레이 한 횟수
	public int			m_iCoin = 0;            //코인 수량
	/// <summary>
	/// No initializer, so both start at the enum's zero value.
	/// </summary>
	public RunObjectMgr.eObject	m_eGetItem1; 
	public RunObjectMgr.eObject	m_eGetItem2;

	public int			m_logScore = 0;			//4
	public int			m_logCoin = 0;			//4
	public int			m_logPotion = 0;		//4
	public int			m_logMagnet = 0;		//4		
	public int			m_logBooster = 0;		//4
	public int			m_logItem = 0;			//4
	public int			m_logCollision = 0;		//4
	public int			m_logJump = 0;			//4
	public int			m_logStop = 0;			//4
	/// <summary>
	/// The only float fields; the rest of the log block is ints and a final string.
	/// </summary>
	public float		m_logReduce = 0f;		//4
	public float		m_logRecovery = 0f;		//4
	public string		m_logStartTime = null;	//24			

	public req_rungame_data_u_s() { }

    private static req_rungame_data_u_s ms_pThis = null;

    public static req_rungame_data_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_rungame_data_u_s();
		}

		return ms_pThis;
	}
};

public class res_rungame_data_s_u : protocol
{
    public const byte msg = 245;
	
	public define.eResult	m_eRes;

	public int				m_iCoin = 0;

	public res_rungame_data_s_u() { }

    private static res_rungame_data_s_u ms_pThis = null;

    public static res_rungame_data_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_rungame_data_s_u();
		}

		return ms_pThis;
	}
};


// 러닝게임 랭킹 관련
public class req_rungame_ranks_u_s : protocol
{
    public const byte msg = 246;
    public string		m_pAccount = null;  //20
    public string		m_pPassword = null; //20
	/// <summary>
	/// Starts at 0, which is none of the values in its note.
	/// </summary>
	public byte			m_bReq = 0;			//1 (1:친구, 2:전체, 3:학교)

											// 41 byte
    public int			m_iOffset = 0;      //4

	public req_rungame_ranks_u_s() { }

    private static req_rungame_ranks_u_s ms_pThis = null;

    public static req_rungame_ranks_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_rungame_ranks_u_s();
		}

		return ms_pThis;
	}
};

public class res_rungame_ranks_s_u : protocol
{
    public const byte msg = 247;

	public class _Elem
	{
		public Int32	m_iNo = 0;
		public string	m_NickName;
		public Int32	m_iLevel = 0;
		public Int32	m_iScore = 0;
	}

	public define.eResult	m_eRes;

	public byte				m_bReq = 0;         //1 (1:친구, 2:전체, 3:학교)
	public Int32			m_iOffset = 0;      //4
	public Int32			m_iCount = 0;		//4

	public _Elem			m_My = new _Elem();			// 내 정보
	/// <summary>
	/// Starts empty; with the shared instance, rows added for one reply stay for the next unless
	/// removed.
	/// </summary>
	public List<_Elem>		m_tElem = new List<_Elem>(); // 리스트

	public res_rungame_ranks_s_u() { }

    private static res_rungame_ranks_s_u ms_pThis = null;

    public static res_rungame_ranks_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_rungame_ranks_s_u();
		}

		return ms_pThis;
	}
};
