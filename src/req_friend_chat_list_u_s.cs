/*
 * Carries message 62 with an account, a password and an offset. GetInstance creates the single
 * object lazily and reuses it, so a fresh send must overwrite every field.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class req_friend_chat_list_u_s : protocol
{
	public const byte msg = 62;

	public string m_pAccount;
	public string m_pPassword;
	public int m_iOffset;
	

	//생성자.


	public req_friend_chat_list_u_s()
	{
	}
	//싱글톤.	
	static req_friend_chat_list_u_s ms_pThis = null;
	public static req_friend_chat_list_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_friend_chat_list_u_s();
		}
		return ms_pThis;
	}
	
};
