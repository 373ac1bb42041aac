/*
 * Holds message 17 with a define.eResult, a define.eProp and an added slot count. GetInstance
 * creates the single instance on first call and then reuses it.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;


public class res_buy_slot_u_s : protocol
{
	public const byte msg = 17;
	
	public define.eResult m_eRes;
	public define.eProp m_eProp;
	public int m_iAddSlot;
	

	//생성자.


	public res_buy_slot_u_s()
	{
	}
	//싱글톤.	
	static res_buy_slot_u_s ms_pThis = null;
	public static res_buy_slot_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_buy_slot_u_s();
		}
		return ms_pThis;
	}
	
};
