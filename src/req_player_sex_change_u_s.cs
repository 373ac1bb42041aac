/*
 * Carries message 36 with an account, a password and a sex byte. GetInstance returns one lazily
 * created instance, so a value set earlier stays in place until it is overwritten.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;

public class req_player_sex_change_u_s : protocol
{
	public const byte msg = 36;

	public string m_pAccount;
	public string m_pPassword;
	public byte m_bSex;
	

	//생성자.


	public req_player_sex_change_u_s()
	{
	}
	//싱글톤.	
	static req_player_sex_change_u_s ms_pThis = null;
	public static req_player_sex_change_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_player_sex_change_u_s();
		}
		return ms_pThis;
	}
	
};
