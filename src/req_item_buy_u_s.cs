/*
 * Carries message 24 with an account, a password, an item code and count, and a discount item code
 * and count. GetInstance returns one shared, lazily created object.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class req_item_buy_u_s : protocol
{
	public const byte msg = 24;

	public string m_pAccount;
	public string m_pPassword;
	public int m_iCode;
	public int m_iCount;
	/// <summary>
	/// Like every field here, the discount pair keeps its last value in the shared instance unless
	/// it is reset before a send.
	/// </summary>
	public int m_iDiscountItemCode;
	public int m_iDiscountItemCount;
	

	//생성자.


	public req_item_buy_u_s()
	{
	}
	//싱글톤.	
	static req_item_buy_u_s ms_pThis = null;
	public static req_item_buy_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_item_buy_u_s();
		}
		return ms_pThis;
	}
	
};
