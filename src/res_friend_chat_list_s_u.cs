/*
 * Holds message 63 with a result, an offset, a count and a FriendChat array. GetInstance returns
 * one shared instance, so its array and counters are reused from message to message.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class res_friend_chat_list_s_u : protocol
{
	public const byte msg = 63;
	
	public define.eResult m_eRes;
	public int m_iOffset;
	public int m_iCount;
	public FriendChat[] m_Chat = new FriendChat[5];


	public res_friend_chat_list_s_u()
	{
		// Fills all five slots with new FriendChat objects, so no element is null before any data
		// arrives.
		for (int i = 0; i < m_Chat.Length; ++i){ m_Chat[i] = new FriendChat(); };
	}
	//싱글톤.	
	static res_friend_chat_list_s_u ms_pThis = null;
	public static res_friend_chat_list_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_friend_chat_list_s_u();
		}
		return ms_pThis;
	}
	
};
