/*
 * Carries message 64 with an account, a password, a target serial m_lTo and a message string.
 * GetInstance lazily creates one instance that all callers share.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class req_send_friend_chat_u_s : protocol
{
	public const byte msg = 64;

	public string m_pAccount;
	public string m_pPassword;
	public long m_lTo;
	public string m_pMsg;
	

	//생성자.


	public req_send_friend_chat_u_s()
	{
	}
	//싱글톤.	
	static req_send_friend_chat_u_s ms_pThis = null;
	public static req_send_friend_chat_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_send_friend_chat_u_s();
		}
		return ms_pThis;
	}
	
};
