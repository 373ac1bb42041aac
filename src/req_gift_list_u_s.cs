/*
 * Carries message 20 with an account, a password and an offset. GetInstance creates one object on
 * first use and returns it afterwards, so its fields are shared.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class req_gift_list_u_s : protocol
{
	public const byte msg = 20;

	public string m_pAccount;
	public string m_pPassword;
	public int m_iOffset;
	
	
	public req_gift_list_u_s()
	{
	}
	//싱글톤.	
	static req_gift_list_u_s ms_pThis = null;
	public static req_gift_list_u_s GetInstance()
	{
		if (ms_pThis == null){
			ms_pThis = new req_gift_list_u_s();
		}
		return ms_pThis;
	}
	
};
