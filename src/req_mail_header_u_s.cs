/*
 * Carries message 28 with an account, a password, a define.eMail request kind and an offset.
 * GetInstance keeps a single lazily built object that all callers share.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class req_mail_header_u_s : protocol
{
	public const byte msg = 28;

	public string m_pAccount;
	public string m_pPassword;
	public define.eMail m_eReq;
	public int m_iOffset;
	

	//생성자.


	public req_mail_header_u_s()
	{
	}
	//싱글톤.	
	static req_mail_header_u_s ms_pThis = null;
	public static req_mail_header_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_mail_header_u_s();
		}
		return ms_pThis;
	}
	
};
