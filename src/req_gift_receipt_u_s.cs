/*
 * Carries message 22 with an account, a password and a long row index. GetInstance returns the
 * same lazily created object each time, so old values remain until replaced.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class req_gift_receipt_u_s : protocol
{
	public const byte msg = 22;

	public string m_pAccount;
	public string m_pPassword;
	public long m_lRowIndex;
	

	//생성자.


	public req_gift_receipt_u_s()
	{
	}
	//싱글톤.	
	static req_gift_receipt_u_s ms_pThis = null;
	public static req_gift_receipt_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_gift_receipt_u_s();
		}
		return ms_pThis;
	}
	
};
