/*
 * Carries message 32 with an account, a password and a define.eNeed value named m_e. GetInstance
 * returns a single shared object that is created on its first call.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class req_start_heart_time_for_tuto_u_s : protocol
{
	public const byte msg = 32;

	public string m_pAccount;
	public string m_pPassword;
	public define.eNeed m_e;
	

	//생성자.


	public req_start_heart_time_for_tuto_u_s()
	{
	}
	//싱글톤.	
	static req_start_heart_time_for_tuto_u_s ms_pThis = null;
	public static req_start_heart_time_for_tuto_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_start_heart_time_for_tuto_u_s();
		}
		return ms_pThis;
	}
	
};
