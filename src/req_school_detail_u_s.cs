/*
 * Carries message 72 with an account, a password and a long school serial. GetInstance builds one
 * instance on first use and returns that same instance every later time.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class req_school_detail_u_s : protocol
{
	public const byte msg = 72;

	public string m_pAccount;
	public string m_pPassword;
	public long m_lSchoolSerial;
	

	//생성자.


	public req_school_detail_u_s()
	{
	}
	//싱글톤.	
	static req_school_detail_u_s ms_pThis = null;
	public static req_school_detail_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_school_detail_u_s();
		}
		return ms_pThis;
	}
	
};
