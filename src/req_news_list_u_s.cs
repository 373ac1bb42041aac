/*
 * Carries message 60 with an account, a password and an offset. GetInstance makes one object on
 * first use and returns it on every later call.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class req_news_list_u_s : protocol
{
	public const byte msg = 60;

	public string m_pAccount;
	public string m_pPassword;
	public int m_iOffset;
	

	//생성자.


	public req_news_list_u_s()
	{
	}
	//싱글톤.	
	static req_news_list_u_s ms_pThis = null;
	public static req_news_list_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_news_list_u_s();
		}
		return ms_pThis;
	}
	
};
