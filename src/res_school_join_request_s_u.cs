/*
 * Holds message 77 with a define.eResult and a long school serial. GetInstance builds one object
 * on first call and returns it on every call.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class res_school_join_request_s_u : protocol
{
	public const byte msg = 77;

	public define.eResult m_eRes;
	public long m_lSchoolSerial;
	

	//생성자.


	public res_school_join_request_s_u()
	{
	}
	//싱글톤.	
	static res_school_join_request_s_u ms_pThis = null;
	public static res_school_join_request_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_school_join_request_s_u();
		}
		return ms_pThis;
	}
	
};
