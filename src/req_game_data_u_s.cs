/*
 * A reused message object, number 4, that carries only an account and a password.
 */
using UnityEngine;

public class req_game_data_u_s : protocol
{
	/// <summary>
	/// Its reply, res_game_data_s_u, uses 5.
	/// </summary>
	public const byte msg = 4;
	
	public string m_pAccount;
	public string m_pPassword;
	
	private static req_game_data_u_s ms_pThis = null;
	
	public static req_game_data_u_s GetInstance()
	{
		if (ms_pThis == null)
		{
			ms_pThis = new req_game_data_u_s();
		}

		return ms_pThis;
	}
}
