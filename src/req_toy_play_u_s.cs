/*
 * Carries message 38 with an account, a password and four toy item codes. GetInstance lazily
 * builds one object and returns it on every call.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class req_toy_play_u_s : protocol
{
	public const byte msg = 38;

	public string m_pAccount;
	public string m_pPassword;
	/// <summary>
	/// Always has four ints, each starting at zero, and they are kept in the shared instance
	/// between sends.
	/// </summary>
	public int[] m_iToyItemCode = new int[4];
	

	//생성자.


	public req_toy_play_u_s()
	{
	}
	//싱글톤.	
	static req_toy_play_u_s ms_pThis = null;
	public static req_toy_play_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_toy_play_u_s();
		}
		return ms_pThis;
	}
	
};
