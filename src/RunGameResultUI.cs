/*
 * Plays the result panel at the end of a run: SetScore reads the stage's final figures, checks
 * them against the stage's raw counters and sends a run report through the web layer.
 * UpdateContents then rewinds a step counter that OnUpdate advances each frame. Random digits
 * matching the length of each figure flicker until 1.5 seconds pass, then the real comma-formatted
 * values appear. After one more second the submit button is accepted. Submitting hides this panel,
 * opens the leaderboard and clears the stage UI.
 */
using System;
using UnityEngine;

public class RunGameResultUI : UI
{
    /// <summary>
    /// Step counter for OnUpdate: 0 first sound, 1 random digits, 2 real values, 3 one-second wait,
    /// 4 submit enabled.
    /// </summary>
    private int m_ResultStep;

    /// <summary>
    /// Digit counts of the final score and coin, so the random digits have the same width as the
    /// real values.
    /// </summary>
    private int m_ScoreLength;
    private int m_CoinLength;

    private int m_iFinalScore;
    private int m_iFinalCoin;
    private int m_iDogid;


    /// <summary>
    /// Seconds since UpdateContents, which decides when step 1 ends.
    /// </summary>
    private float m_fTimeTick;

    /// <summary>
    /// Holds END_OF_EOBJECT until SetScore copies the stage's two collected items.
    /// </summary>
    private RunObjectMgr.eObject m_eGetItem_1 = RunObjectMgr.eObject.END_OF_EOBJECT;
    private RunObjectMgr.eObject m_eGetItem_2 = RunObjectMgr.eObject.END_OF_EOBJECT;

    private GameObject m_pSubmit;
    private GameObject m_pSound1;
    private GameObject m_pSound2;

    private UILabel m_pScore;

    private UILabel m_pCoin; 

    private float m_Timer = 0;

    public RunGameResultUI()
    {
    }

    public override void Init()
    {
        base.Init();

        m_pSubmit = Find.FindChildObject(gameObject, "SubmitBtn");
        m_pScore  = Find.FindChildComponentLabel(gameObject, "TotalScore");
        m_pCoin   = Find.FindChildComponentLabel(gameObject, "TotalCoin");

        m_pSound1 = Find.FindChildObject(gameObject, "Sound1");
        m_pSound2 = Find.FindChildObject(gameObject, "Sound2");

    }

    public override void ResetContents()
    {

    }

    protected override void OnUpdate(float dt)
    {
        // This accumulates Time.deltaTime rather than dt. Counting starts at UpdateContents, so
        // the 1.5 s in step 1 includes the frame spent in step 0.
        m_fTimeTick += Time.deltaTime;

        switch(m_ResultStep)
        {
        case 0:
            ResultSound(1);
            m_ResultStep = 1;
            break;
        case 1:
            m_pScore.text = FakeNumber(m_ScoreLength);
            m_pCoin.text = FakeNumber(m_CoinLength);

            if(m_fTimeTick > 1.5)
            {
                m_ResultStep = 2;
            }
            break;

        case 2:
            ResultSound(2);
            RealScore();
            m_ResultStep = 3;
            break;
        case 3:
            m_Timer += Time.deltaTime;
            if(m_Timer > 1.0f)
            {
                m_ResultStep = 4;
                m_Timer = 0;
            }
            break;
        case 4:
            break;
        }
    }

    public override void UpdateContents()
    {
        base.UpdateContents();

        RunGameStageUI ui = (RunGameStageUI)UiMgr.ins.Get(eUI.RunGameStageUI);
        // The back key stays locked while the result plays and is unlocked only by the submit
        // handler.
        ui.LockBackKey();

        m_ResultStep = 0;
        m_ScoreLength = 0;
        m_CoinLength    = 0;
        m_fTimeTick = 0.0f;
    }

    public override void OnClick(GameObject over)
    {
        // Clicks are ignored until the reveal and the one-second wait are done.
        if(m_ResultStep == 4)
        {
            if(m_pSubmit == over)
            {
                SetVisible(false);

                UI UI = UiMgr.ins.Get(eUI.RunGameLeaderBoardUI);

                RunGameLeaderBoardUI leaderUI = (RunGameLeaderBoardUI)UI;

                leaderUI.UpdateContents();
                leaderUI.SetVisible(true);

                RunGameStageUI Pop = (RunGameStageUI)UiMgr.ins.Get(eUI.RunGameStageUI);
                // The stage UI is cleared only after the leaderboard has been filled and shown.
                Pop.RemoveCloneObj();
                Pop.ResetContents();
                Pop.SetVisible(false);
                Pop.UnlockBackKey();
            }
        }
    }

    protected override void OnVisible(bool Is)
    {
        if(Is)
        {   
            UITransformAnimation transformAni = gameObject.GetComponentInChildren<UITransformAnimation>();
            transformAni.enabled = true;
        }
    }
    protected void CheckCheat()
    {
        RunGameStageUI Stage = (RunGameStageUI)UiMgr.ins.Get(eUI.RunGameStageUI);
        
        // Integer division on both sides. For example, a real score of 100 gives 50, which matches
        // a shown score of 500 to 509. A real coin of 320 must match a coin of exactly 20.
        if((Stage.getScore/10) != (Stage.getRealScore/2)) {
            Stage.m_IsCheatCheck = true;
        }
        if(Stage.getCoin != (Stage.getRealCoin/16)) {
            Stage.m_IsCheatCheck = true;
        }
    }

    public void SetScore()
    {
        RunGameStageUI Stage = (RunGameStageUI)UiMgr.ins.Get(eUI.RunGameStageUI);
        
        // Runs before ResultScoreSet, so the comparison uses the stage values as they were at the
        // end of the run.
        CheckCheat();
        
        Stage.ResultScoreSet();

        m_iFinalScore = Stage.getScore;
        m_iFinalCoin  = Stage.getCoin;
        m_iDogid = Stage.getDog;

        m_eGetItem_1 = Stage.GetItem1;
        m_eGetItem_2 = Stage.GetItem2;

        // For example, 12345 gives 5, which FakeNumber uses for the digit width.
        m_ScoreLength = m_iFinalScore.ToString().Length;
        m_CoinLength  = m_iFinalCoin.ToString().Length;

        WebNetExtend webNE = m_pFW.GetWebNet();

        req_rungame_data_u_s sendInfo = req_rungame_data_u_s.GetInstance();


        if (!Stage.m_IsCheatCheck)
        {
            // The dog bonus is a percentage. With a real score of 200 and a bonus of 10: 1000 * 10
            // / 100 = 100, so 1100 is sent. With a real coin of 320 and a bonus of 50: 20 + 10 =
            // 30.
            float fScoreRandom = (float) (Stage.getRealScore*5) * (float) Stage.GetDogAddscore() / 100.0f;
            float fCoinRandom = (float) (Stage.getRealCoin/16) * (float) Stage.GetDogAddCoin() / 100.0f;

            sendInfo.m_pAccount = Preference.GetAccountId();
            sendInfo.m_pPassword = Preference.GetAccountPw();
            sendInfo.m_iScore = Stage.getRealScore*5 + (int)fScoreRandom;
            sendInfo.m_iDog = m_iDogid;
            sendInfo.m_iCoin = Stage.getRealCoin/16 + (int)fCoinRandom;
            sendInfo.m_eGetItem1 = m_eGetItem_1;
            sendInfo.m_eGetItem2 = m_eGetItem_2;
        
            sendInfo.m_logScore = Stage.GetLogScore();
            sendInfo.m_logCoin = Stage.GetLogCoin();
            sendInfo.m_logPotion = Stage.GetLogPotion();
            sendInfo.m_logMagnet = Stage.GetLogMagnet();
            sendInfo.m_logBooster = Stage.GetLogBooster();
            sendInfo.m_logItem = Stage.GetLogItem();
            sendInfo.m_logCollision = Stage.GetLogCollision();
            sendInfo.m_logJump = Stage.GetLogJump();
            sendInfo.m_logStop = Stage.GetLogStop();
            sendInfo.m_logReduce = Stage.GetLogReduce();
            sendInfo.m_logRecovery = Stage.GetLogRecovery();

            webNE.Send_req_rungame_data_u_s(sendInfo);
        }
        else if(Stage.m_IsCheatCheck)
        {
            Debug.Log(Stage.m_IsCheatCheck);
            sendInfo.m_pAccount = Preference.GetAccountId();
            sendInfo.m_pPassword = Preference.GetAccountPw();

            // sendInfo comes from GetInstance and is not refilled in this branch, so m_iScore here
            // is whatever that instance already holds. It is copied into m_logStop, then sent
            // negated.
            sendInfo.m_logStop = sendInfo.m_iScore;
            sendInfo.m_iScore = -sendInfo.m_iScore;

            // Dog ids 98 and 97 are kept; every other id is replaced by 99.
            if(Stage.getDog == 98)
                sendInfo.m_iDog = 98;
            else if(Stage.getDog == 97)
                sendInfo.m_iDog = 97;
            else
                sendInfo.m_iDog = 99; 
            
            sendInfo.m_eGetItem1 = RunObjectMgr.eObject.EOBJECT ;
            sendInfo.m_eGetItem2 = RunObjectMgr.eObject.EOBJECT ;

            webNE.Send_req_rungame_data_u_s(sendInfo);

            // Clears the flag so the next run's check starts fresh.
            Stage.m_IsCheatCheck = false;
        }
    }
    private string FakeNumber(int length)
    {
        int[] Number = new int[length];

        string strScore = string.Empty;
        
        for(int i = 0 ; i < length ; i++)
        {
            // The int overload excludes the upper bound, so each digit is between 1 and 8.
            Number[i] = UnityEngine.Random.Range(1,9);
        }
        
        for(int i = 0 ; i < length ; i++)
        {
            strScore += Number[i].ToString();
        }
        
        return GetCommaNumber(strScore);
    }

    private void RealScore()
    {
        m_pScore.text = Func.GetCommaNumber(m_iFinalScore);
        m_pCoin.text  = Func.GetCommaNumber(m_iFinalCoin);
    }

    public string GetCommaNumber(string strNumber)
    {
        string strChange = string.Empty;

        int Length = 0;
        
        // Walks the string right to left and appends a comma after each third digit unless that
        // digit is the first one. The reversed result is then flipped back. Example: "1234" builds
        // "432,1" and returns "1,234". "123" hits i == 0 and gets no comma.
        for(int i = strNumber.Length - 1 ; i >= 0 ; --i)
        {
            strChange += strNumber[i];
            Length++;

            if(Length == 3)
            {
                Length = 0;
                
                if(i == 0) {
                    break;
                }
            
                strChange += ",";
            }
        }
    
        strNumber = string.Empty;
        
        for(int i = strChange.Length - 1 ; i >= 0 ; --i)
        {
            strNumber += strChange[i];
        }
        
        return strNumber;
    }

    private void ResultSound(int resultsound)
    {
        // Each effect is played on its own child object, found in Init.
        if(resultsound == 1)
            m_pFW.GetSound().Play(Sound.eEffect.result1, m_pSound1);
        else
            m_pFW.GetSound().Play(Sound.eEffect.result2, m_pSound2);
    }
}
