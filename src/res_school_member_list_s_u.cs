using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

/// <summary>
/// Holds message 75 with a result, a school serial, an offset, a count and a SchoolMember array.
/// GetInstance returns a single shared object.
/// </summary>
public class res_school_member_list_s_u : protocol
{
	public const byte msg = 75;

	public define.eResult m_eRes;
	public long m_lSchoolSerial;
	public int m_iOffset;
	public int m_iCount;
	/// <summary>
	/// Only three SchoolMember slots, fewer than the five used by most list replies here.
	/// </summary>
	public SchoolMember[] m_Member = new SchoolMember[3];

	//생성자.


	public res_school_member_list_s_u()
	{
		// Creates a SchoolMember for each of the three slots.
		for (int i = 0; i < m_Member.Length; ++i){ m_Member[i] = new SchoolMember(); };
	}
	//싱글톤.	
	static res_school_member_list_s_u ms_pThis = null;
	public static res_school_member_list_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_school_member_list_s_u();
		}
		return ms_pThis;
	}
	
};
