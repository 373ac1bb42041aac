using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

/// <summary>
/// Holds message 65 with a result, a target serial m_lTo, an offset, a count and a FriendChat
/// array. GetInstance reuses one lazily made object.
/// </summary>
public class res_send_friend_chat_s_u : protocol
{
	public const byte msg = 65;
	
	public define.eResult m_eRes;
	public long m_lTo;
	public int m_iOffset;
	public int m_iCount;
	public FriendChat[] m_Chat = new FriendChat[5];


	//생성자.


	public res_send_friend_chat_s_u()
	{
		// Gives each of the five slots a new FriendChat, in the same way as
		// res_friend_chat_list_s_u.
		for (int i = 0; i < m_Chat.Length; ++i){ m_Chat[i] = new FriendChat(); };
	}
	//싱글톤.	
	static res_send_friend_chat_s_u ms_pThis = null;
	public static res_send_friend_chat_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_send_friend_chat_s_u();
		}
		return ms_pThis;
	}
	
};
