/*
 * Holds message 45 with a result, a request byte, an offset, a total friend count, a count and a
 * Friend array. GetInstance reuses a single lazily built object.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class res_friend_list_s_u : protocol
{
	public const byte msg = 45;

	public define.eResult m_eRes;
	public byte m_bReq;
	public int m_iOffset;
	public int m_iTotalFriendCount;
	public int m_iCount;
	public Friend[] m_Friend = new Friend[5];

	//생성자.


	public res_friend_list_s_u()
	{
		// Gives each of the five slots its own Friend object when the instance is built, so every
		// element can be written without a null check.
		for (int i = 0; i < m_Friend.Length; ++i){ m_Friend[i] = new Friend(); };
	}
	//싱글톤.	
	static res_friend_list_s_u ms_pThis = null;
	public static res_friend_list_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_friend_list_s_u();
		}
		return ms_pThis;
	}
	
};
