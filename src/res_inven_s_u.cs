/*
 * Holds message 27 with a define.eResult, an offset, a count and an InvenItem array. GetInstance
 * returns one shared object that is created on first use.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class res_inven_s_u : protocol
{
	public const byte msg = 27;

	public define.eResult m_eRes;
	public int m_iOffset;
	public int m_iCount;
	/// <summary>
	/// The array length comes from define.MAX_REQ_INVEN_ITEM, and the constructor creates an
	/// InvenItem for each position.
	/// </summary>
	public InvenItem[] m_Item = new InvenItem[define.MAX_REQ_INVEN_ITEM];

	//생성자.


	public res_inven_s_u()
	{
		for (int i = 0; i < m_Item.Length; ++i){ m_Item[i] = new InvenItem(); };
	}
	//싱글톤.	
	static res_inven_s_u ms_pThis = null;
	public static res_inven_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_inven_s_u();
		}
		return ms_pThis;
	}
	
};
