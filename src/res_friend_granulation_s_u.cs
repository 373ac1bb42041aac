/*
 * Holds message 51 with a result, a friend serial, a define.eNeed, nine int gains, a flow-seconds
 * value and four codes. GetInstance returns one shared object that is created on first use.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class res_friend_granulation_s_u : protocol
{
	public const byte msg = 51;

	public define.eResult m_eRes;
	public long m_lFriendUserSerial;
	public define.eNeed m_eNeed;
	/// <summary>
	/// Each add field is a plain int that starts at zero and is only changed by assignment.
	/// </summary>
	public int m_iAddCoin;
	public int m_iAddHealth;
	public int m_iAddInt;
	public int m_iAddTen;
	public int m_iAddCharm;
	public int m_iAddProtein;
	public int m_iAddFat;
	public int m_iAddCarbo;
	public int m_iAddVitamin;
	public int m_iAddMineral;
	public int m_iFlowSecAtHeartTime;
	/// <summary>
	/// Always has four elements, each starting at zero.
	/// </summary>
	public int[] m_iCode = new int[4];

	//생성자.


	public res_friend_granulation_s_u()
	{
	}
	//싱글톤.	
	static res_friend_granulation_s_u ms_pThis = null;
	public static res_friend_granulation_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_friend_granulation_s_u();
		}
		return ms_pThis;
	}
	
};
