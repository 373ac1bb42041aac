/*
 * Carries message 34 with an account, a password and a next tutorial step byte. GetInstance makes
 * one object on first use and returns that same object afterwards.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class req_tuto_finish_u_s : protocol
{
	public const byte msg = 34;

	public string m_pAccount;
	public string m_pPassword;
	public byte m_bNextTutoStep;
	

	//생성자.


	public req_tuto_finish_u_s()
	{
	}
	//싱글톤.	
	static req_tuto_finish_u_s ms_pThis = null;
	public static req_tuto_finish_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_tuto_finish_u_s();
		}
		return ms_pThis;
	}
	
};
