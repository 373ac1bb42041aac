/*
 * Carries message 70 with an account, a password, a find-mode byte, a nickname and an offset.
 * GetInstance hands out a single lazily made object, so each send overwrites the values left by
 * the one before.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class req_school_find_from_nickname_u_s : protocol
{
	public const byte msg = 70;

	public string m_pAccount;
	public string m_pPassword;
	public byte m_bFindMode;
	public string m_pNickName;
	public int m_iOffset;
	

	//생성자.


	public req_school_find_from_nickname_u_s()
	{
	}
	//싱글톤.	
	static req_school_find_from_nickname_u_s ms_pThis = null;
	public static req_school_find_from_nickname_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_school_find_from_nickname_u_s();
		}
		return ms_pThis;
	}
	
};
