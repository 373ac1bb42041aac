/*
 * Carries message 16 with an account, a password and a define.eProp value. Every caller of
 * GetInstance gets one shared object, whose fields keep their last values until they are set
 * again.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;


public class req_buy_slot_u_s : protocol
{
	public const byte msg = 16;

	public string m_pAccount;
	public string m_pPassword;
	public define.eProp m_eProp;
	

	//생성자.


	public req_buy_slot_u_s()
	{
	}
	//싱글톤.	
	static req_buy_slot_u_s ms_pThis = null;
	public static req_buy_slot_u_s GetInstance()
	{
		if (null == ms_pThis){
			ms_pThis = new req_buy_slot_u_s();
		}
		return ms_pThis;
	}
	
};
