/*
 * Carries message 40 with an account, a password and a target serial m_lTo. GetInstance keeps one
 * instance, created on first call, so its fields persist between sends.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class req_friend_request_u_s : protocol
{
	public const byte msg = 40;

	public string m_pAccount;
	public string m_pPassword;
	public long m_lTo;
	

	//생성자.


	public req_friend_request_u_s()
	{
	}
	//싱글톤.	
	static req_friend_request_u_s ms_pThis = null;
	public static req_friend_request_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_friend_request_u_s();
		}
		return ms_pThis;
	}
	
};
