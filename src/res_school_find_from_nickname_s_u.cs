/*
 * Holds message 71 with a result, a find-mode byte, a nickname, an offset, a count and a
 * SchoolHeader array. GetInstance returns one shared object.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class res_school_find_from_nickname_s_u : protocol
{
	public const byte msg = 71;
	
	public define.eResult m_eRes;
	public byte m_bFindMode;
	public string m_pNickName;
	public int m_iOffset;
	public int m_iCount;
	/// <summary>
	/// Holds five SchoolHeader slots here, one more than res_school_list_s_u.
	/// </summary>
	public SchoolHeader[] m_School = new SchoolHeader[5];


	//생성자.


	public res_school_find_from_nickname_s_u()
	{
		// Creates each SchoolHeader up front, so every slot can be written without first
		// allocating it.
		for (int i = 0; i < m_School.Length; ++i){ m_School[i] = new SchoolHeader(); };
	}
	//싱글톤.	
	static res_school_find_from_nickname_s_u ms_pThis = null;
	public static res_school_find_from_nickname_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_school_find_from_nickname_s_u();
		}
		return ms_pThis;
	}
	
};
