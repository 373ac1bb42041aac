/*
 * A reused reply object, number 7, holding a define.eResult and the new baby's values: a name, a
 * nickname, many ints and four long second counts.
 */
using UnityEngine;

public class res_create_baby_s_u : protocol
{
	public const byte msg = 7;
	
	public define.eResult m_eRes;
	public string m_BabyName;
	public int m_iBabySerial;
	public int m_iBabySex;
	public int m_iHappy;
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
	public long m_lFlowAwakenSec;
	public long m_lFlowMealSec;
	public long m_lFlowExcretSec;
	public long m_lFlowCleanSec;
	public string m_pPlayerNickName;
	/// <summary>
	/// Fixed at 4 entries and allocated with the instance.
	/// </summary>
	public int[] m_iAddHeartTime = new int[4];
	
	private static res_create_baby_s_u ms_pThis = null;
	
	/// <summary>
	/// Returns one shared instance, so its fields keep the last written values until they are
	/// written again.
	/// </summary>
	public static res_create_baby_s_u GetInstance()
	{
		if (ms_pThis == null)
		{
			ms_pThis = new res_create_baby_s_u();
		}

		return ms_pThis;
	}
}
