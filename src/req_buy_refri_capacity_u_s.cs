/*
 * Carries message 18 with an account, a password and a buy count. GetInstance makes one object on
 * first call and returns that same object every later time, so callers share its fields.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;


public class req_buy_refri_capacity_u_s : protocol
{
	public const byte msg = 18;

	public string m_pAccount;
	public string m_pPassword;
	public int m_iBuyCount;
	

	//생성자.


	public req_buy_refri_capacity_u_s()
	{
	}
	//싱글톤.	
	static req_buy_refri_capacity_u_s ms_pThis = null;
	public static req_buy_refri_capacity_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_buy_refri_capacity_u_s();
		}
		return ms_pThis;
	}
	
};
