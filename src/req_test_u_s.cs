/*
 * A reused message object, number 0, holding two strings and one field each of long, int, float,
 * short and byte.
 */
using UnityEngine;

public class req_test_u_s : protocol
{
	/// <summary>
	/// Its reply, res_test_s_u, has the same fields plus a result and uses 1.
	/// </summary>
	public const byte msg = 0;
	
	public long m_lLong;
	public string m_pAccount;
	public string m_pName;
	public int m_iInt;
	public float m_fFloat;
	public short m_sShort;
	public byte m_bByte;
	
	private static req_test_u_s ms_pThis = null;
	
	public static req_test_u_s GetInstance()
	{
		if (ms_pThis == null)
		{
			ms_pThis = new req_test_u_s();
		}

		return ms_pThis;
	}
}
