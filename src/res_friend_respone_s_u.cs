/*
 * Holds message 43 with a result, a row index, a target serial, a response byte, a friend level
 * and a friend account string. GetInstance returns one shared, lazily created instance.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class res_friend_respone_s_u : protocol
{
	public const byte msg = 43;

	public define.eResult m_eRes;
	public long m_lRowIndex;
	public long m_lTo;
	public byte m_bRespone;
	public int m_iFriendLv;
	public string m_pFriendAccount;
	

	//생성자.


	public res_friend_respone_s_u()
	{
	}
	//싱글톤.	
	static res_friend_respone_s_u ms_pThis = null;
	public static res_friend_respone_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_friend_respone_s_u();
		}
		return ms_pThis;
	}
	
};
