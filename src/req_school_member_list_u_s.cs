/*
 * Carries message 74 with an account, a password, a long school serial and an offset. GetInstance
 * returns one object, built the first time, so every caller reads and writes the same fields.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class req_school_member_list_u_s : protocol
{
	public const byte msg = 74;

	public string m_pAccount;
	public string m_pPassword;
	public long m_lSchoolSerial;
	public int m_iOffset;
	

	//생성자.


	public req_school_member_list_u_s()
	{
	}
	//싱글톤.	
	static req_school_member_list_u_s ms_pThis = null;
	public static req_school_member_list_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_school_member_list_u_s();
		}
		return ms_pThis;
	}
	
};
