/*
 * Holds message 53 with a result, a define.eProp, a cook item index, four material codes, a row
 * index, a code and remaining seconds. GetInstance returns one shared, lazily created object.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class res_prop_process2_s_u : protocol
{
	public const byte msg = 53;
	
	public define.eResult m_eRes;
	public define.eProp m_eProp;
	public int m_iCookItemIndex;
	public int m_iMatItemCode1;
	public int m_iMatItemCode2;
	public int m_iMatItemCode3;
	public int m_iMatItemCode4;
	/// <summary>
	/// The last three fields are the same ones that res_prop_process_s_u holds.
	/// </summary>
	public int m_iRowIndex;
	public int m_iCode;
	public int m_iLeftSec;
	

	//생성자.


	public res_prop_process2_s_u()
	{
	}
	//싱글톤.	
	static res_prop_process2_s_u ms_pThis = null;
	public static res_prop_process2_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_prop_process2_s_u();
		}
		return ms_pThis;
	}
	
};
