/*
 * Carries message 78 with an account, a password, a target serial m_lTo and the byte m_bIsRespone.
 * GetInstance lazily makes one shared object whose fields persist between uses.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class req_school_join_respone_u_s : protocol
{
	public const byte msg = 78;

	public string m_pAccount;
	public string m_pPassword;
	public long m_lTo;
	public byte m_bIsRespone;
	

	
	//생성자.


	public req_school_join_respone_u_s()
	{
	}
	//싱글톤.	
	static req_school_join_respone_u_s ms_pThis = null;
	public static req_school_join_respone_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_school_join_respone_u_s();
		}
		return ms_pThis;
	}
	
};
