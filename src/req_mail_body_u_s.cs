/*
 * Carries message 30 with an account, a password and a long row index. GetInstance creates the
 * object once and returns that same object on each later call.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class req_mail_body_u_s : protocol
{
	public const byte msg = 30;

	public string m_pAccount;
	public string m_pPassword;
	public long m_lRowIndex;
	

	//생성자.


	public req_mail_body_u_s()
	{
	}
	//싱글톤.	
	static req_mail_body_u_s ms_pThis = null;
	public static req_mail_body_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_mail_body_u_s();
		}
		return ms_pThis;
	}
	
};
