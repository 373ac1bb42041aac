/*
 * Holds four message pairs with ids 230 to 237, each res_ id one above its req_. Two replies build
 * nested objects in advance: res_item_cooltime_s_u fills all 20 ItemCoolTime slots in its
 * constructor, and res_reward_from_adpopcorn_s_u creates both InvenItem fields, so these are
 * non-null from the start. Each class returns one shared instance from GetInstance, so those
 * nested objects are reused across every fill.
 */
using System;

public class req_item_cooltime_u_s : protocol
{
    public const byte msg = 230;

	public string	m_pAccount = null;      //20
	public string	m_pPassword = null;     //20
	public int		m_iOffset = 0;          //4

	public req_item_cooltime_u_s() { }

    private static req_item_cooltime_u_s ms_pThis = null;

    public static req_item_cooltime_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_item_cooltime_u_s();
		}

		return ms_pThis;
	}
};

public class res_item_cooltime_s_u : protocol
{
    public const byte msg = 231;

	public define.eResult m_eRes;
	public int	m_iOffset = 0;          //4
	/// <summary>
	/// Held apart from m_pCoolTime, whose length stays 20; nothing here links the two.
	/// </summary>
	public int	m_iCount = 0;

	public ItemCoolTime [] m_pCoolTime = new ItemCoolTime[20];

	public res_item_cooltime_s_u() 
	{
		// Creates an ItemCoolTime in each of the 20 slots so any index can be written without a
		// null check.
		for(int i = 0; i < m_pCoolTime.Length; ++i)
		{
			m_pCoolTime[i] = new ItemCoolTime();
		}

	}

    private static res_item_cooltime_s_u ms_pThis = null;

    public static res_item_cooltime_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_item_cooltime_s_u();
		}

		return ms_pThis;
	}
};


public class req_item_use_u_s : protocol
{
    public const byte msg = 232;

    public string	m_pAccount = null;      //20
    public string	m_pPassword = null;     //20
	public int		m_iItemCode = 0;		//4
	public int		m_iItemCount = 0;       //4
	/// <summary>
	/// No initializer, so a new instance holds enum value 0 here until set.
	/// </summary>
	public define.eStat		m_eStat;

	public req_item_use_u_s() { }

    private static req_item_use_u_s ms_pThis = null;

    public static req_item_use_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_item_use_u_s();
		}

		return ms_pThis;
	}
};

public class res_item_use_s_u : protocol
{
    public const byte msg = 233;

    public define.eResult	m_eRes;        // 4
    /// <summary>
    /// Item code and count use the same names as in req_item_use_u_s, and the selected stat has the
    /// same enum type as its m_eStat.
    /// </summary>
    public Int32 m_iItemCode			= 0;
    public Int32 m_iItemCount			= 0;
	public define.eStat m_eSelectedStat;
    public Int32 m_iFlowSec = 0;
	public Int32 m_iAddHeartTime = 0;  

	public res_item_use_s_u() { }

    private static res_item_use_s_u ms_pThis = null;

    public static res_item_use_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_item_use_s_u();
		}

		return ms_pThis;
	}

};

// 아드팝콘 보상 요청
public class req_regist_reward_key_of_adpopcorn_u_s : protocol
{
    public const byte msg = 234;

    public string	m_pAccount = null;              //20
	public string	m_pPassword = null;             //20
	/// <summary>
	/// These int fields start at 0; the string key after them is noted at 50, wider than the 20
	/// noted on account and password.
	/// </summary>
	public int		m_iRewardScretCode = 0;         //4
	public int		m_iAddCash = 0;                 //4
	public int		m_iCount = 0;                   //4
    public string   m_pRewardKey = null;            // 50

    public req_regist_reward_key_of_adpopcorn_u_s() { }

    private static req_regist_reward_key_of_adpopcorn_u_s ms_pThis = null;

    public static req_regist_reward_key_of_adpopcorn_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_regist_reward_key_of_adpopcorn_u_s();
		}

		return ms_pThis;
	}
};

public class res_regist_reward_key_of_adpopcorn_s_u : protocol
{
    public const byte msg = 235;

    public define.eResult	m_eRes;        // 4

	public res_regist_reward_key_of_adpopcorn_s_u() { }

    private static res_regist_reward_key_of_adpopcorn_s_u ms_pThis = null;

    public static res_regist_reward_key_of_adpopcorn_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_regist_reward_key_of_adpopcorn_s_u();
		}

		return ms_pThis;
	}
};

// 보유내역으로 보상 요청
public class req_reward_from_adpopcorn_u_s : protocol
{
    public const byte msg = 236;

    public string	m_pAccount = null;      //20
    public string	m_pPassword = null;     //20

    public req_reward_from_adpopcorn_u_s() { }

    private static req_reward_from_adpopcorn_u_s ms_pThis = null;

    public static req_reward_from_adpopcorn_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_reward_from_adpopcorn_u_s();
		}

		return ms_pThis;
	}
};

public class res_reward_from_adpopcorn_s_u : protocol
{
    public const byte msg = 237;

    public define.eResult	m_eRes;        // 4

    /// <summary>
    /// Four 4-byte ints, a total and a reward value each for cash and coin, all starting at 0.
    /// </summary>
    public int				m_iTotalCash		= 0;    // 4
    public int				m_iRewardCash		= 0;    // 4
    public int				m_iTotalCoin		= 0;    // 4
    public int				m_iRewardCoin		= 0;    // 4
	/// <summary>
	/// Built along with the response, so both reward items exist before any field in them is set.
	/// </summary>
	public InvenItem		m_RewardItem1 = new InvenItem();
	public InvenItem		m_RewardItem2 = new InvenItem();

    public res_reward_from_adpopcorn_s_u() { }

    private static res_reward_from_adpopcorn_s_u ms_pThis = null;

    public static res_reward_from_adpopcorn_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_reward_from_adpopcorn_s_u();
		}

		return ms_pThis;
	}
};
