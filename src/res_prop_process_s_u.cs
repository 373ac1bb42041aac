/*
 * Holds message 13 with a result, a define.eProp, a row index, a code and remaining seconds.
 * GetInstance returns a single object that is created on first call, so every caller shares it.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;


public class res_prop_process_s_u : protocol
{
	public const byte msg = 13;

	public define.eResult m_eRes;
	public define.eProp m_eProp;
	public int m_iRowIndex;
	public int m_iCode;
	public int m_iLeftSec;
	
	public res_prop_process_s_u()
	{
	}
	//싱글톤.	
	static res_prop_process_s_u ms_pThis = null;
	public static res_prop_process_s_u GetInstance()
	{
		if (null == ms_pThis){
			ms_pThis = new res_prop_process_s_u();
		}
		return ms_pThis;
	}
	
};
