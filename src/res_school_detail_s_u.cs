/*
 * Holds message 73 with a define.eResult, a school serial and a school description string.
 * GetInstance lazily creates the single instance and reuses it.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class res_school_detail_s_u : protocol
{
	public const byte msg = 73;
	
	public define.eResult m_eRes;
	public long m_lSchoolSerial;
	public string m_pSchoolDesc;


	//생성자.


	public res_school_detail_s_u()
	{
	}
	//싱글톤.	
	static res_school_detail_s_u ms_pThis = null;
	public static res_school_detail_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_school_detail_s_u();
		}
		return ms_pThis;
	}
	
};
