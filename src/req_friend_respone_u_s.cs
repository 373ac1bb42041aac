/*
 * Carries message 42 with an account, a password, a row index, a target serial and a response
 * byte. GetInstance returns one shared object that is created the first time it is called.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class req_friend_respone_u_s : protocol
{
	public const byte msg = 42;

	public string m_pAccount;
	public string m_pPassword;
	public long m_lRowIndex;
	public long m_lTo;
	public byte m_bRespone;
	

	//생성자.


	public req_friend_respone_u_s()
	{
	}
	//싱글톤.	
	static req_friend_respone_u_s ms_pThis = null;
	public static req_friend_respone_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_friend_respone_u_s();
		}
		return ms_pThis;
	}
	
};
