/*
 * Carries message 48 with an account, a password and a friend user serial. GetInstance lazily
 * makes a single object and hands that same object to every caller.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class req_friend_visit_u_s : protocol
{
	public const byte msg = 48;

	public string m_pAccount;
	public string m_pPassword;
	public long m_lFriendUserSerial;
	

	//생성자.


	public req_friend_visit_u_s()
	{
	}
	//싱글톤.	
	static req_friend_visit_u_s ms_pThis = null;
	public static req_friend_visit_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_friend_visit_u_s();
		}
		return ms_pThis;
	}
	
};
