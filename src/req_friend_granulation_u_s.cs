/*
 * Carries message 50 with an account, a password, a friend serial, a define.eNeed value and four
 * int codes. GetInstance hands out one lazily built object that all callers share.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class req_friend_granulation_u_s : protocol
{
	public const byte msg = 50;

	public string m_pAccount;
	public string m_pPassword;
	public long m_lFriendUserSerial;
	public define.eNeed m_eNeed;
	/// <summary>
	/// Always has four elements, each starting at zero; whatever is written here stays in the
	/// shared instance.
	/// </summary>
	public int[] m_iCode = new int[4];


	public req_friend_granulation_u_s()
	{
	}
	//싱글톤.	
	static req_friend_granulation_u_s ms_pThis = null;
	public static req_friend_granulation_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_friend_granulation_u_s();
		}
		return ms_pThis;
	}
	
};
