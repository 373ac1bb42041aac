using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

/// <summary>
/// Holds message 33 with a define.eResult, a define.eNeed named m_e and a long flow-seconds value.
/// GetInstance returns one shared object, created on first call.
/// </summary>
public class res_start_heart_time_for_tuto_s_u : protocol
{
	public const byte msg = 33;

	public define.eResult m_eRes;
	public define.eNeed m_e;
	public long m_lFlowSec;
	

	//생성자.


	public res_start_heart_time_for_tuto_s_u()
	{
	}
	//싱글톤.	
	static res_start_heart_time_for_tuto_s_u ms_pThis = null;
	public static res_start_heart_time_for_tuto_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_start_heart_time_for_tuto_s_u();
		}
		return ms_pThis;
	}
	
};
