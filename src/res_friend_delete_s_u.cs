/*
 * Holds message 47 with a define.eResult and a friend user serial. GetInstance lazily makes one
 * object and returns that same object on every call.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class res_friend_delete_s_u : protocol
{
	public const byte msg = 47;

	public define.eResult m_eRes;
	public long m_lFriendUserSerial;
	

	//생성자.


	public res_friend_delete_s_u()
	{
	}
	//싱글톤.	
	static res_friend_delete_s_u ms_pThis = null;
	public static res_friend_delete_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_friend_delete_s_u();
		}
		return ms_pThis;
	}
	
};
