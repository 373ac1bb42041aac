/*
 * Holds one message pair, ids 136 and 137. The req_ sends account, password and an Int32 quiz code
 * and answer, and the res_ repeats those two Int32 fields beside a result and a reward item code,
 * item count and coin. Each class shares one lazily created instance through GetInstance.
 */
using System;

public class req_quiz_result_set_u_s : protocol
{
    public const byte msg = 136;

    public string m_pAccount = null;
    public string m_pPassword = null;

    public Int32 m_iQuizCode = 0;
    public Int32 m_iAnswer = 0;

    public req_quiz_result_set_u_s() {}

    private static req_quiz_result_set_u_s ms_pThis = null;

    public static req_quiz_result_set_u_s GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new req_quiz_result_set_u_s();
		}

		return ms_pThis;
	}
};

public class res_quiz_result_set_s_u : protocol
{
    public const byte msg = 137;

    public define.eResult m_eRes;

    public Int32 m_iQuizCode = 0;
    public Int32 m_iAnswer = 0;

    public Int32 m_iRewardItemCode = 0; 
    public Int32 m_iRewardItemCount = 0;
    public Int32 m_iRewardCoin = 0;

    public res_quiz_result_set_s_u() {}

    private static res_quiz_result_set_s_u ms_pThis = null;

    public static res_quiz_result_set_s_u GetInstance()
	{
		if(ms_pThis == null)
		{
			ms_pThis = new res_quiz_result_set_s_u();
		}

		return ms_pThis;
	}
};
