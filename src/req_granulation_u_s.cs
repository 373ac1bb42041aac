/*
 * A reused message object, number 10, carrying credentials, a define.eNeed value and four codes.
 */
using UnityEngine;

public class req_granulation_u_s : protocol
{
	public const byte msg = 10;
	
	public string m_pAccount;
	public string m_pPassword;
	public define.eNeed m_eNeed;
	/// <summary>
	/// Allocated once with a fixed length of 4 and kept with the reused instance.
	/// </summary>
	public int[] m_iCode = new int[4];
	
	private static req_granulation_u_s ms_pThis = null;
	
	public static req_granulation_u_s GetInstance()
	{
		if (ms_pThis == null)
		{
			ms_pThis = new req_granulation_u_s();
		}

		return ms_pThis;
	}
}
