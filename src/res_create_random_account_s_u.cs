/*
 * A reused reply object, number 3, returning a define.eResult together with an account and a
 * password.
 */
using UnityEngine;

public class res_create_random_account_s_u : protocol
{
	public const byte msg = 3;
	
	public define.eResult m_eRes;
	public string m_pAccount;
	public string m_pPassword;
	
	private static res_create_random_account_s_u ms_pThis = null;
	
	public static res_create_random_account_s_u GetInstance()
	{
		if (ms_pThis == null)
		{
			ms_pThis = new res_create_random_account_s_u();
		}

		return ms_pThis;
	}
}
