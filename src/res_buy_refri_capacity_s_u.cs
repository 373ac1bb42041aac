/*
 * Holds message 19 with a define.eResult, a buy count, a total buy count and a total coin value.
 * GetInstance returns one lazily created object, so the fields keep the last values written to
 * them.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;


public class res_buy_refri_capacity_s_u : protocol
{
	public const byte msg = 19;

	public define.eResult m_eRes;
	public int m_iBuyCount;
	public int m_iTotalBuyCount;
	public int m_iTotalCoin;


	public res_buy_refri_capacity_s_u()
	{
	}
	//싱글톤.	
	static res_buy_refri_capacity_s_u ms_pThis = null;
	public static res_buy_refri_capacity_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_buy_refri_capacity_s_u();
		}
		return ms_pThis;
	}
	
};
