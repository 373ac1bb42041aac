/*
 * A reused reply object, number 1, returning a define.eResult alongside the same typed fields that
 * req_test_u_s sends.
 */
using UnityEngine;

public class res_test_s_u : protocol
{
	public const byte msg = 1;
	
	public define.eResult m_eRes;
	public long m_lLong;
	public string m_pAccount;
	public string m_pName;
	public int m_iInt;
	public float m_fFloat;
	public short m_sShort;
	public byte m_bByte;
	
	private static res_test_s_u ms_pThis = null;
	
	public static res_test_s_u GetInstance()
	{
		if (ms_pThis == null)
		{
			ms_pThis = new res_test_s_u();
		}

		return ms_pThis;
	}
}
