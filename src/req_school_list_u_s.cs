/*
 * Carries message 68 with an account, a password, a find-mode byte and an offset. GetInstance
 * creates a single instance on first call and reuses it afterwards.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class req_school_list_u_s : protocol
{
	public const byte msg = 68;

	public string m_pAccount;
	public string m_pPassword;
	public byte m_bFindMode;
	public int m_iOffset;
	

	//생성자.


	public req_school_list_u_s()
	{
	}
	//싱글톤.	
	static req_school_list_u_s ms_pThis = null;
	public static req_school_list_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_school_list_u_s();
		}
		return ms_pThis;
	}
	
};
