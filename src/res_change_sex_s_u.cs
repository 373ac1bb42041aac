/*
 * A reused reply object, number 3, holding a define.eResult and the sex value.
 */
using UnityEngine;

public class res_change_sex_s_u : protocol
{
	public const byte msg = 3;
	
	public define.eResult m_eRes;
	public int m_iSex;
	
	private static res_change_sex_s_u ms_pThis = null;
	
	public static res_change_sex_s_u GetInstance()
	{
		if (ms_pThis == null)
		{
			ms_pThis = new res_change_sex_s_u();
		}

		return ms_pThis;
	}
}
