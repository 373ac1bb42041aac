/*
 * Holds message 41 with a define.eResult, a request count and a target serial m_lTo. GetInstance
 * returns one object that is created the first time it is requested.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class res_friend_request_s_u : protocol
{
	public const byte msg = 41;
	
	public define.eResult m_eRes;
	public int m_iReqCount;
	public long m_lTo;
	

	//생성자.


	public res_friend_request_s_u()
	{
	}
	//싱글톤.	
	static res_friend_request_s_u ms_pThis = null;
	public static res_friend_request_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_friend_request_s_u();
		}
		return ms_pThis;
	}
	
};
