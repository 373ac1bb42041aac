using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

/// <summary>
/// Holds message 39 with a result, a remaining cool time, a happy value and four toy item codes.
/// GetInstance returns one lazily created instance.
/// </summary>
public class res_toy_play_s_u : protocol
{
	public const byte msg = 39;

	public define.eResult m_eRes;
	public int m_iLeftCoolTime;
	public int m_iHappy;
	/// <summary>
	/// Always four ints, starting at zero.
	/// </summary>
	public int[] m_iToyItemCode = new int[4];

	//생성자.


	public res_toy_play_s_u()
	{
	}
	//싱글톤.	
	static res_toy_play_s_u ms_pThis = null;
	public static res_toy_play_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_toy_play_s_u();
		}
		return ms_pThis;
	}
	
};
