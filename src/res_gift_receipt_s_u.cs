/*
 * Holds message 23 with a result, a row index, an item code and count, and coin and cash values.
 * GetInstance lazily creates the object and returns that same one on every call.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class res_gift_receipt_s_u : protocol
{
	public const byte msg = 23;

	public define.eResult m_eRes;
	public long m_lRowIndex;
	public int m_iItemCode;
	public int m_iItemCount;
	public int m_iCoin;
	public int m_iCash;
	

	//생성자.


	public res_gift_receipt_s_u()
	{
	}
	//싱글톤.	
	static res_gift_receipt_s_u ms_pThis = null;
	public static res_gift_receipt_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_gift_receipt_s_u();
		}
		return ms_pThis;
	}
	
};
