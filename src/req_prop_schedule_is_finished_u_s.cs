/*
 * Carries message 14 with an account, a password and an int row index. GetInstance lazily creates
 * a single instance and gives every caller that same object, so its fields persist.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class req_prop_schedule_is_finished_u_s : protocol
{
	public const byte msg = 14;

	public string m_pAccount;
	public string m_pPassword;
	public int m_iRowIndex;
	
	
	public req_prop_schedule_is_finished_u_s()
	{
	}
	//싱글톤.	
	static req_prop_schedule_is_finished_u_s ms_pThis = null;
	public static req_prop_schedule_is_finished_u_s GetInstance()
	{
		if (null == ms_pThis){
			ms_pThis = new req_prop_schedule_is_finished_u_s();
		}
		return ms_pThis;
	}
	
};
