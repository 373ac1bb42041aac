/*
 * Holds message 25 with a result, a remaining cool time, item and discount codes and counts, and
 * coin and cash totals. GetInstance returns a single lazily built object, so every field lingers
 * until it is overwritten.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class res_item_buy_s_u : protocol
{
	public const byte msg = 25;

	public define.eResult m_eRes;
	public int m_iLeftCoolTime;
	public int m_iCode;
	public int m_iCount;
	public int m_iDiscountItemCode;
	public int m_iDiscountItemCount;
	public int m_iTotalCoin;
	public int m_iTotalCash;

	//생성자.


	public res_item_buy_s_u()
	{
	}
	//싱글톤.	
	static res_item_buy_s_u ms_pThis = null;
	public static res_item_buy_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_item_buy_s_u();
		}
		return ms_pThis;
	}
	
};
