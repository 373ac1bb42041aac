/*
 * Carries message 66 with an account, a password, an emblem code, a nickname and a description.
 * GetInstance returns the one shared object, which is created on first call.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class req_school_create_u_s : protocol
{
	public const byte msg = 66;

	public string m_pAccount;
	public string m_pPassword;
	public int m_iEmblemCode;
	/// <summary>
	/// Like every string field here, this stays null until assigned.
	/// </summary>
	public string m_pNickName;
	public string m_pDesc;
	

	//생성자.


	public req_school_create_u_s()
	{
	}
	//싱글톤.	
	static req_school_create_u_s ms_pThis = null;
	public static req_school_create_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_school_create_u_s();
		}
		return ms_pThis;
	}
	
};
