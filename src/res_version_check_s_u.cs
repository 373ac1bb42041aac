/*
 * A reused reply object, number 1, holding a define.eResult and an int version.
 */
using UnityEngine;

public class res_version_check_s_u : protocol
{
	public const byte msg = 1;
	
	public define.eResult m_eRes;
	public int m_iVersion;
	
	private static res_version_check_s_u ms_pThis = null;
	
	public static res_version_check_s_u GetInstance()
	{
		if (ms_pThis == null)
		{
			ms_pThis = new res_version_check_s_u();
		}

		return ms_pThis;
	}
}
