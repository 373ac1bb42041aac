/*
 * Holds message 15 with a result, a row index, a define.eProp, a code, remaining seconds, a prop
 * level and a prop experience value. GetInstance creates one instance lazily and then returns that
 * same instance.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class res_prop_schedule_is_finished_s_u : protocol
{
	public const byte msg = 15;
	
	public define.eResult m_eRes;
	public int m_iRowIndex;
	
	public define.eProp m_eProp;
	public int m_iCode;
	public int m_iLeftSec;
	public int m_iPropLv;
	public int m_iPropExp;
	
	
	public res_prop_schedule_is_finished_s_u()
	{
	}
	//싱글톤.	
	static res_prop_schedule_is_finished_s_u ms_pThis = null;
	public static res_prop_schedule_is_finished_s_u GetInstance() 
	{
		if (null == ms_pThis){
			ms_pThis = new res_prop_schedule_is_finished_s_u();
		}
		return ms_pThis;
	}
	
};
