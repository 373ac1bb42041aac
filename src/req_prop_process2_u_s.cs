/*
 * Carries message 52 with an account, a password, a define.eProp value, a cook item index and four
 * material item codes. GetInstance returns one shared object that is built on first call.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;


public class req_prop_process2_u_s : protocol
{
	public const byte msg = 52;

	public string m_pAccount;
	public string m_pPassword;
	public define.eProp m_eProp;
	public int m_iCookItemIndex;
	/// <summary>
	/// The four material codes are separate int fields rather than an array, and all of them start
	/// at zero.
	/// </summary>
	public int m_iMatItemCode1;
	public int m_iMatItemCode2;
	public int m_iMatItemCode3;
	public int m_iMatItemCode4;
	

	//생성자.


	public req_prop_process2_u_s()
	{
	}
	//싱글톤.	
	static req_prop_process2_u_s ms_pThis = null;
	public static req_prop_process2_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_prop_process2_u_s();
		}
		return ms_pThis;
	}
	
};
