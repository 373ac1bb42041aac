/*
 * A reused message object that carries only its number, 2, with no fields of its own.
 */
using UnityEngine;

public class req_create_random_account_u_s : protocol
{
	public const byte msg = 2;
	
	
	private static req_create_random_account_u_s ms_pThis = null;
	
	public static req_create_random_account_u_s GetInstance()
	{
		if (ms_pThis == null)
		{
			ms_pThis = new req_create_random_account_u_s();
		}

		return ms_pThis;
	}
}
