/*
 * A reused message object, number 8, carrying account credentials, an item code and a
 * define.eEquip value.
 */
using UnityEngine;

public class req_equip_change_u_s : protocol
{
	/// <summary>
	/// Its reply, res_equip_change_s_u, uses 9.
	/// </summary>
	public const byte msg = 8;
	
	public string m_pAccount;
	public string m_pPassword;
	public int m_iEquipItemCode;
	public define.eEquip m_eEquip;
	
	private static req_equip_change_u_s ms_pThis = null;
	
	public static req_equip_change_u_s GetInstance()
	{
		if (ms_pThis == null)
		{
			ms_pThis = new req_equip_change_u_s();
		}

		return ms_pThis;
	}
}
