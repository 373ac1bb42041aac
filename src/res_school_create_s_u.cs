/*
 * Holds message 67 with a result, an account, a password, an emblem code, a nickname, a
 * description and a school serial. GetInstance returns one shared object that is built on first
 * use.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class res_school_create_s_u : protocol
{
	public const byte msg = 67;

	public define.eResult m_eRes;
	public string m_pAccount;
	public string m_pPassword;
	public int m_iEmblemCode;
	public string m_pNickName;
	public string m_pDesc;
	public long m_lSchoolSerial;
	

	//생성자.


	public res_school_create_s_u()
	{
	}
	//싱글톤.	
	static res_school_create_s_u ms_pThis = null;
	public static res_school_create_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_school_create_s_u();
		}
		return ms_pThis;
	}
	
};
