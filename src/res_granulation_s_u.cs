/*
 * A reused reply object, number 11. It holds a define.eResult, the define.eNeed value, level,
 * experience, coin total and reward, int stats, four long second counts and four codes.
 */
using UnityEngine;

public class res_granulation_s_u : protocol
{
	public const byte msg = 11;
	
	public define.eResult m_eRes;
	public define.eNeed m_eNeed;
	public int m_iLv;
	public int m_iExp;
	public int m_iTotalCoin;
	public int m_iRewardCoin;
	public int m_iHappy;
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
	/// A single int here, while res_game_data_s_u and res_create_baby_s_u carry an array of 4 under
	/// the same name.
	/// </summary>
	public int m_iAddHeartTime;
	public long m_lFlowAwakenSec;
	public long m_lFlowMealSec;
	public long m_lFlowExcretSec;
	public long m_lFlowCleanSec;
	public int m_iDropItem;
	public int m_iFlowSecAtHeartTime;
	/// <summary>
	/// Fixed at length 4 and allocated with the instance.
	/// </summary>
	public int[] m_iCode = new int[4];
	
	private static res_granulation_s_u ms_pThis = null;
	
	public static res_granulation_s_u GetInstance()
	{
		if (ms_pThis == null)
		{
			ms_pThis = new res_granulation_s_u();
		}

		return ms_pThis;
	}
}
