/*
 * Holds message 21 with a define.eResult, an offset, a count and a Gift array. GetInstance returns
 * one shared object that is built on first call.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;


public class res_gift_list_s_u : protocol
{
	public const byte msg = 21;

	public define.eResult m_eRes;
	public int m_iOffset;
	public int m_iCount;
	public Gift[] m_pGift = new Gift[5];

	//생성자.


	public res_gift_list_s_u()
	{
		// Puts a new Gift in each of the five positions, so callers can index any slot of the
		// array safely.
		for (int i = 0; i < m_pGift.Length; ++i){ m_pGift[i] = new Gift(); };
	}
	//싱글톤.	
	static res_gift_list_s_u ms_pThis = null;
	public static res_gift_list_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_gift_list_s_u();
		}
		return ms_pThis;
	}
	
};
