/*
 * Carries message 44 with an account, a password, a request byte and an offset. GetInstance builds
 * the object once and returns that same one on every call.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class req_friend_list_u_s : protocol
{
	public const byte msg = 44;

	public string m_pAccount;
	public string m_pPassword;
	public byte m_bReq;
	public int m_iOffset;
	

	//생성자.


	public req_friend_list_u_s()
	{
	}
	//싱글톤.	
	static req_friend_list_u_s ms_pThis = null;
	public static req_friend_list_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_friend_list_u_s();
		}
		return ms_pThis;
	}
	
};
