using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

/// <summary>
/// Holds message 69 with a result, a find-mode byte, an offset, a count and a SchoolHeader array.
/// GetInstance returns one lazily created object.
/// </summary>
public class res_school_list_s_u : protocol
{
	public const byte msg = 69;
	
	public define.eResult m_eRes;
	public byte m_bFindMode;
	public int m_iOffset;
	public int m_iCount;
	/// <summary>
	/// Only four SchoolHeader slots, unlike the five in res_school_find_from_nickname_s_u.
	/// </summary>
	public SchoolHeader[] m_School = new SchoolHeader[4];


	public res_school_list_s_u()
	{
		// Builds a SchoolHeader in each of the four slots, so none is null once the instance
		// exists.
		for (int i = 0; i < m_School.Length; ++i){ m_School[i] = new SchoolHeader(); };
	}
	//싱글톤.	
	static res_school_list_s_u ms_pThis = null;
	public static res_school_list_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_school_list_s_u();
		}
		return ms_pThis;
	}
	
};
