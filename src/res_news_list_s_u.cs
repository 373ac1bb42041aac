/*
 * Holds message 61 with a define.eResult, an offset, a count and a News array. GetInstance reuses
 * the one object it creates on first call.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class res_news_list_s_u : protocol
{
	public const byte msg = 61;
	
	public define.eResult m_eRes;
	public int m_iOffset;
	public int m_iCount;
	public News[] m_News = new News[5];

	//생성자.


	public res_news_list_s_u()
	{
		// Every slot among the five gets its own News object when the instance is built.
		for (int i = 0; i < m_News.Length; ++i){ m_News[i] = new News(); };
	}
	//싱글톤.	
	static res_news_list_s_u ms_pThis = null;
	public static res_news_list_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_news_list_s_u();
		}
		return ms_pThis;
	}
	
};
