/*
 * Holds message 29 with a result, a define.eMail request kind, an offset, a count and a MailHeader
 * array. GetInstance shares one lazily created object.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class res_mail_header_s_u : protocol
{
	public const byte msg = 29;

	public define.eResult m_eRes;
	public define.eMail m_eReq;
	public int m_iOffset;
	public int m_iCount;
	public MailHeader[] m_Mail = new MailHeader[5];


	public res_mail_header_s_u()
	{
		// Builds a MailHeader for each of the five slots, so no element is null before any data
		// arrives.
		for (int i = 0; i < m_Mail.Length; ++i){ m_Mail[i] = new MailHeader(); };
	}
	//싱글톤.	
	static res_mail_header_s_u ms_pThis = null;
	public static res_mail_header_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_mail_header_s_u();
		}
		return ms_pThis;
	}
	
};
