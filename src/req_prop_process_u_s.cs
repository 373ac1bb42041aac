/*
 * A reused message object, number 12, carrying credentials, a define.eProp value and one code.
 */
using UnityEngine;

public class req_prop_process_u_s : protocol
{
	public const byte msg = 12;
	
	public string m_pAccount;
	public string m_pPassword;
	public define.eProp m_eProp;
	public int m_iCode;
	
	private static req_prop_process_u_s ms_pThis = null;
	
	/// <summary>
	/// Follows the same lazy pattern: the first call creates the object, and later calls return it.
	/// </summary>
	public static req_prop_process_u_s GetInstance()
	{
		if (ms_pThis == null)
		{
			ms_pThis = new req_prop_process_u_s();
		}

		return ms_pThis;
	}
}
