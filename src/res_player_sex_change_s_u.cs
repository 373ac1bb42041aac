/*
 * Holds message 37 with a define.eResult and a sex byte. GetInstance lazily makes a single
 * instance and returns that same instance on every later call.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class res_player_sex_change_s_u : protocol
{
	public const byte msg = 37;

	public define.eResult m_eRes;
	public byte m_bSex;
	

	//생성자.


	public res_player_sex_change_s_u()
	{
	}
	//싱글톤.	
	static res_player_sex_change_s_u ms_pThis = null;
	public static res_player_sex_change_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_player_sex_change_s_u();
		}
		return ms_pThis;
	}
	
};
