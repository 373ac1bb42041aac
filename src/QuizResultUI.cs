/*
 * Shows the correct answer and explanation for the quiz the player just answered, submits that
 * answer to the server and then shows the reward it returns. The caller sets the quiz code and
 * answer through SetAnswer; UpdateContents then fills the texts and hides the reward table.
 * OnVisible starts the root rotation tween and raises m_IsStart. OnUpdate polls until the tween
 * has switched itself off, sends the result request once and shows the network wait screen. A
 * successful group 1, message 137 reply fills the reward rows through RefreshReward and hides the
 * wait screen.
 */
using UnityEngine;

public class QuizResultUI : UI
{
    /// <summary>
    /// -1 marks an unset quiz code and answer until SetAnswer runs.
    /// </summary>
    int m_iQuizCode = -1;
    int m_iAnswer = -1;

    GameObject m_pOkBtn;
    UILabel m_pDesc;
    UILabel m_pAnswer;

    UITable m_pTable;

    GameObject m_pE_1;
    UISprite m_pItemIcon;
    UILabel m_pItemCount;
    GameObject m_pE_2;
    UILabel m_pCoin;

    TweenRotation m_pTw;
    /// <summary>
    /// True from the moment the tween starts until OnUpdate sees it finish. It is cleared before
    /// sending, so the request goes out at most once per showing.
    /// </summary>
    bool m_IsStart;
    public override void Init()
    {
        base.Init();

        m_pOkBtn = Find.FindChildObject(this.gameObject, "OkBtn");
        m_pDesc = Find.FindChildComponentLabel(this.gameObject, "Desc");
        m_pAnswer = Find.FindChildComponentLabel(this.gameObject, "Answer");

        m_pTable = Find.FindChildComponentTable(this.gameObject, "Table");
        m_pE_1 = Find.FindChildObject(m_pTable.gameObject, "e_1");
        m_pE_2 = Find.FindChildObject(m_pTable.gameObject, "e_2");
        
        m_pItemIcon = Find.FindChildComponentSprite(this.gameObject, "ItemIcon");
        m_pItemCount = Find.FindChildComponentLabel(this.gameObject, "ItemCount");
        m_pCoin = Find.FindChildComponentLabel(this.gameObject, "Coin");

        GameObject root = Find.FindChildObject(this.gameObject, "Root");
        m_pTw = root.GetComponent<TweenRotation>();
    }
    public override void ResetContents()
    {
        m_IsStart = false;
        m_iQuizCode = -1;
        m_iAnswer = -1;

        m_pTw.ResetToBeginning();
    }
    protected override void OnUpdate(float dt)
    {
        if (m_IsStart)
        {
            if (false == m_pTw.enabled)
            {
                m_IsStart = false;
                
                QuizTable qTbl = m_pFW.GetSave(define.eSave.QUIZ) as QuizTable;
                QuizTable.Profile pf = qTbl.GetProfile(this.m_iQuizCode);
                // An unknown quiz code sends nothing, and since the flag is already cleared, no
                // later frame tries again.
                if (null == pf)
                {
                    return;
                }

                WebNetExtend web = m_pFW.GetWebNet();
                req_quiz_result_set_u_s req = req_quiz_result_set_u_s.GetInstance();
                req.m_pAccount = Preference.GetAccountId();
                req.m_pPassword = Preference.GetAccountPw();
                req.m_iQuizCode = pf.code;
                req.m_iAnswer = this.m_iAnswer;
                web.Send_req_quiz_result_set_u_s(req);
                UiMgr.ins.SetVisible(eUI.NetWaitUI, true);    
            }
        }
    }
    public override void UpdateContents()
    {
        base.UpdateContents();

        m_pTw.ResetToBeginning();

        Text t = m_pFW.GetText();
        QuizTable qTbl = m_pFW.GetSave(define.eSave.QUIZ) as QuizTable;
        QuizTable.Profile pf = qTbl.GetProfile(this.m_iQuizCode);
        if(null == pf)
        {
            return;
        }
        
        // A table answer of 1 shows "O" and any other value shows "X". The player's answer is
        // compared with the same value: QuizUI sets 1 for yes and 0 for no.
        m_pAnswer.text = 1 == pf.answer ? "O" : "X";
        m_pDesc.text = pf.desc;

        UILabel title = Find.FindChildComponentLabel(this.m_pOkBtn, "Title");
        if (pf.answer == this.m_iAnswer)
        {
            title.text = t.m_Text.QUIZ_SUCCESS;
        }
        else
        {
            title.text = t.m_Text.QUIZ_FAIL;
        }

        // Reward rows stay hidden until the server reply arrives.
        this.m_pTable.gameObject.SetActive(false);
    }
    public void RefreshReward(res_quiz_result_set_s_u pRes)
    {
        this.m_pTable.gameObject.SetActive(true);

        // Each reward row is shown only for a positive amount; a zero coin or item count hides
        // that row, and the relayout at the end closes the gap.
        if (pRes.m_iRewardCoin > 0)
        {
            m_pE_2.SetActive(true);
            m_pCoin.text = Func.GetCommaNumber(pRes.m_iRewardCoin);
        }
        else
        {
            m_pE_2.SetActive(false);
        }

        if (pRes.m_iRewardItemCount > 0)
        {
            m_pE_1.SetActive(true);

            Framework fw = this.GetFramework();
            ItemTable iTable = fw.GetSave(define.eSave.ITEM) as ItemTable;
            ItemTable.Profile ip = iTable.GetProfile(pRes.m_iRewardItemCode);
            UIAtlas atlas = fw.GetAtlasFromItemIconName(ip.icon);
            // Without an atlas for the icon name, the sprite falls back to "i0" on whatever atlas
            // the sprite already uses.
            if (null == atlas)
            {
                m_pItemIcon.spriteName = "i0";
            }
            else
            {
                m_pItemIcon.spriteName = ip.icon;
                m_pItemIcon.atlas = atlas;
            }

            m_pItemCount.text = pRes.m_iRewardItemCount.ToString();
        }
        else
        {
            m_pE_1.SetActive(false);
        }

        m_pTable.repositionNow = true;
    }
    public void SetAnswer(int iQuizCode, int iAnswer)
    {
        m_iQuizCode = iQuizCode;
        m_iAnswer = iAnswer;
    }
    public override void OnClick(GameObject over)
    {
        if (m_pOkBtn == over)
        {
            this.SetVisible(false);

            UI ui = UiMgr.ins.Get(eUI.SceneTopUI);
            ui.UpdateContents();
        }
    }
    protected override void OnVisible(bool Is)
    {
        if (Is)
        {
            // The tween is rewound before playing forward so each showing runs the full rotation.
            // Enabling it is the state OnUpdate watches to see switched off again.
            m_pTw.ResetToBeginning();
            m_pTw.PlayForward();
            m_pTw.enabled = true;

            m_IsStart = true;
        }
    }
    public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
    {
        if (bGroup != 1)
        {
            return;
        }

        switch (bMsg)
        {
            case 137:
                {
                    res_quiz_result_set_s_u res = pRes as res_quiz_result_set_s_u;
                    // A non-zero result code leaves the wait screen up and the rewards hidden.
                    if (0 == res.m_eRes)
                    {
                        this.RefreshReward(res);
                        UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                    }
                }
                break;
        }
    }
}
