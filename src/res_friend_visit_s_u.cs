/*
 * Holds message 49 with a result, a friend serial, an exists flag and baby name, serial, sex,
 * constellation, costume and nine stat fields. It also has five Prop entries, which the
 * constructor fills. GetInstance shares one lazily made object.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class res_friend_visit_s_u : protocol
{
	public const byte msg = 49;

	public define.eResult m_eRes;
	public long m_lFriendUserSerial;
	public byte m_bIsExistBaby;
	public string m_BabyName;
	public int m_iBabySerial;
	public int m_iBabySex;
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
	public Prop[] m_Prop = new Prop[5];



	public res_friend_visit_s_u()
	{
		// Creates a separate Prop for each of the five slots, so m_Prop never has a null element
		// after construction.
		for (int i = 0; i < m_Prop.Length; ++i){ m_Prop[i] = new Prop(); };
	}
	//싱글톤.	
	static res_friend_visit_s_u ms_pThis = null;
	public static res_friend_visit_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_friend_visit_s_u();
		}
		return ms_pThis;
	}
	
};
