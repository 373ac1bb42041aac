/*
 * Carries message 26 with an account, a password and an offset. GetInstance builds one instance on
 * first call and reuses it for every later request.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class req_inven_u_s : protocol
{
	public const byte msg = 26;

	public string m_pAccount;
	public string m_pPassword;
	public int m_iOffset;
	

	//생성자.


	public req_inven_u_s()
	{
	}
	//싱글톤.	
	static req_inven_u_s ms_pThis = null;
	public static req_inven_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_inven_u_s();
		}
		return ms_pThis;
	}
	
};
