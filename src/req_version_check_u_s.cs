/*
 * A reused message object with number 0 and no fields.
 */
using UnityEngine;

public class req_version_check_u_s : protocol
{
	public const byte msg = 0;
	
	
	private static req_version_check_u_s ms_pThis = null;
	
	public static req_version_check_u_s GetInstance()
	{
		if (ms_pThis == null)
		{
			ms_pThis = new req_version_check_u_s();
		}

		return ms_pThis;
	}
}
