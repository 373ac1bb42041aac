/*
 * A reused reply object, number 9, holding a define.eResult, the item code, the define.eEquip
 * value and four int values.
 */
using UnityEngine;

public class res_equip_change_s_u : protocol
{
	public const byte msg = 9;
	
	public define.eResult m_eRes;
	public int m_iEquipItemCode;
	public define.eEquip m_eEquip;
	public int m_iHealth;
	public int m_iInt;
	public int m_iCharm;
	public int m_iTen;
	
	private static res_equip_change_s_u ms_pThis = null;
	
	public static res_equip_change_s_u GetInstance()
	{
		if (ms_pThis == null)
		{
			ms_pThis = new res_equip_change_s_u();
		}

		return ms_pThis;
	}
}
