/*
 * A lazily created, reused message object with number 2, carrying an account, a password and a sex
 * value.
 */
using UnityEngine;

public class req_change_sex_u_s : protocol
{
	/// <summary>
	/// Its reply, res_change_sex_s_u, uses 3.
	/// </summary>
	public const byte msg = 2;
	
	public string m_pAccount;
	public string m_pPassword;
	public int m_iSex;
	
	private static req_change_sex_u_s ms_pThis = null;
	
	public static req_change_sex_u_s GetInstance()
	{
		if (ms_pThis == null)
		{
			ms_pThis = new req_change_sex_u_s();
		}

		return ms_pThis;
	}
}
