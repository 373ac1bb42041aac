/*
 * A reused message object, number 6, holding the account, the password and the values for a new
 * baby.
 */
using UnityEngine;

public class req_create_baby_u_s : protocol
{
	public const byte msg = 6;
	
	public string m_pAccount;
	public string m_pPassword;
	public int m_iConstellCode;
	public string m_pBabyName;
	public int m_iBabySex;
	public string m_pPlayerNickName;
	
	private static req_create_baby_u_s ms_pThis = null;
	
	/// <summary>
	/// Creates the instance on the first call and returns that same object afterwards, so earlier
	/// field values remain until overwritten.
	/// </summary>
	public static req_create_baby_u_s GetInstance()
	{
		if (ms_pThis == null)
		{
			ms_pThis = new req_create_baby_u_s();
		}

		return ms_pThis;
	}
}
