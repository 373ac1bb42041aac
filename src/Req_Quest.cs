/*
 * Holds three message pairs with ids 140 to 145, each res_ id one above its req_. The finish and
 * reward requests both send an Int32 m_iCode after account and password. The reward reply carries
 * a code of the same name along with item code, item count and coin, while the finish reply
 * carries a Quest object built with it. Every class shares one instance through GetInstance.
 */
using System;

public class req_quest_list_u_s : protocol
{
    public const byte msg = 140;
    public string	m_pAccount = null;      //20
    public string	m_pPassword = null;     //20
    /// <summary>
    /// The 44 byte note below sums the 20, 20 and 4 noted on these three fields.
    /// </summary>
    public int		m_iOffset = 0;          //4
                                            // 44 byte
    public req_quest_list_u_s() { }

    private static req_quest_list_u_s ms_pThis = null;

    public static req_quest_list_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_quest_list_u_s();
        }

        return ms_pThis;
    }
};


public class res_quest_list_s_u : protocol
{
    public const byte msg = 141;
    public define.eResult m_eRes;         //4
    public int m_iOffset = 0;          //4
    /// <summary>
    /// No element list follows, so this reply carries a count and offset but no quest entries.
    /// </summary>
    public int m_iCount = 0;            //4



    public res_quest_list_s_u() { }

    private static res_quest_list_s_u ms_pThis = null;

    public static res_quest_list_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_quest_list_s_u();
        }

        return ms_pThis;
    }
};

// Quest를 완료했다는 것을 서버에 알림
public class req_quest_finish_set_u_s : protocol
{
    public const byte msg = 142;
    public string	m_pAccount = null;
    public string	m_pPassword = null;
    /// <summary>
    /// Same name and type as the code in the reward request and reply.
    /// </summary>
    public Int32	m_iCode = 0;
    public req_quest_finish_set_u_s() { }

    private static req_quest_finish_set_u_s ms_pThis = null;

    public static req_quest_finish_set_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_quest_finish_set_u_s();
        }

        return ms_pThis;
    }
};

// Quest를 완료했다는 것을 서버에 알림했을 때 response 메시지
public class res_quest_finish_set_s_u : protocol
{
    public const byte msg = 143;

    public define.eResult	m_eRes;       //4
    /// <summary>
    /// Created with the response, so it is non-null on a new instance, and the shared instance
    /// keeps reusing the same Quest.
    /// </summary>
    public Quest			m_pQuest = new Quest();

    public res_quest_finish_set_s_u() { }

    private static res_quest_finish_set_s_u ms_pThis = null;

    public static res_quest_finish_set_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_quest_finish_set_s_u();
        }

        return ms_pThis;
    }
};

// 보상 수령 요청
public class req_quest_reward_get_u_s : protocol
{
    public const byte msg = 144;
    public string	m_pAccount = null;
    public string	m_pPassword = null;
    public Int32	m_iCode = 0;
    public req_quest_reward_get_u_s() { }

    private static req_quest_reward_get_u_s ms_pThis = null;

    public static req_quest_reward_get_u_s GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new req_quest_reward_get_u_s();
        }

        return ms_pThis;
    }
};

// 보상 수령 응답 메시지
public class res_quest_reward_get_s_u : protocol
{
    public const byte msg = 145;

    public define.eResult		m_eRes;        //4
    public Int32				m_iCode = 0;    //4
    public Int32				m_iItemCode = 0;    //4
    public Int32				m_iItemCount = 0;   //4
    /// <summary>
    /// Starts at 0 like the other Int32 fields, but has no size note, unlike them.
    /// </summary>
    public Int32				m_iCoin	= 0;

    public res_quest_reward_get_s_u() { }

    private static res_quest_reward_get_s_u ms_pThis = null;

    public static res_quest_reward_get_s_u GetInstance()
    {
        if (ms_pThis == null)
        {
            ms_pThis = new res_quest_reward_get_s_u();
        }

        return ms_pThis;
    }
};
