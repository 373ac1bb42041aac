using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

/// <summary>
/// Holds message 35 with a define.eResult and a next tutorial step byte. GetInstance creates one
/// object on first call and returns it afterwards.
/// </summary>
public class res_tuto_finish_s_u : protocol
{
	public const byte msg = 35;

	public define.eResult m_eRes;
	public byte m_bNextTutoStep;
	

	//생성자.


	public res_tuto_finish_s_u()
	{
	}
	//싱글톤.	
	static res_tuto_finish_s_u ms_pThis = null;
	public static res_tuto_finish_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_tuto_finish_s_u();
		}
		return ms_pThis;
	}
	
};
