/*
 * Holds message 31 with a define.eResult, a row index and a MailBody. GetInstance returns one
 * object, created on its first call.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class res_mail_body_s_u : protocol
{
	public const byte msg = 31;

	public define.eResult m_eRes;
	public long m_lRowIndex;
	/// <summary>
	/// The constructor does not create this object, so it is null until a MailBody is assigned.
	/// </summary>
	public MailBody m_Mail;
	

	//생성자.


	public res_mail_body_s_u()
	{
	}
	//싱글톤.	
	static res_mail_body_s_u ms_pThis = null;
	public static res_mail_body_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_mail_body_s_u();
		}
		return ms_pThis;
	}
	
};
