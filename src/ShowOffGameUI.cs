/*
 * Runs a one-on-one show-off minigame over one gauge row per stat, where row i stands for
 * (eStat)i. SetMatchInfo stores the contested stat and the opponent serial, and UpdateContents
 * needs both. It sets the title, places the player's baby and a freshly loaded opposite-sex
 * opponent, seeds the gauges and gives each row a speed. Holding the start button makes OnUpdate
 * bounce every gauge between empty and full, with a vibration every 0.75 s. Releasing it scores
 * each stat from the gauge fill and both profiles, sends the totals, and waits for reply 135,
 * which makes the winning baby dance.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using static define;

public class ShowOffGameUI : UI
{
    /// <summary>
    /// Gauge row for one stat; its index in m_tElem equals the eStat value it shows.
    /// </summary>
    class Elem
    {
        public GameObject m_pContainer;
        public UISprite m_pGauage;
        public UILabel m_pRate;
        public GameObject m_pActive;

        public UILabel m_pMyPrev;
        public UILabel m_pMyNext;

        public UILabel m_pOtherPrev;
        public UILabel m_pOtherNext;

        public GameObject m_pForcus;

        public GameObject m_pEyeDummy;

        /// <summary>
        /// Multiplier on gauge speed set by UpdateContents: 0.5 for the contested stat, otherwise
        /// one of 0.25, 0.15 or 0.05.
        /// </summary>
        public float m_fSpeedRate;
        /// <summary>
        /// +1 while the gauge fills and -1 while it drains; ResetContents sets it back to filling.
        /// </summary>
        public int m_iDir = 1;
    }

    UILabel m_pMainTitle;
    GameObject m_pCloseBtn;
    GameObject m_pStartBtn;
    GameObject m_pMyDummy;
    GameObject m_pOtherDummy;

    /// <summary>
    /// Opponent model made in UpdateContents and destroyed before it is replaced; OnLateUpdate
    /// drives its LateUpdate.
    /// </summary>
    Baby m_pOtherBaby = null;
    /// <summary>
    /// True only from a press of the start button until its release; OnUpdate moves gauges only
    /// while it is set.
    /// </summary>
    bool m_IsStart = false;
    /// <summary>
    /// Seconds since the last vibration while the gauges run; a new press resets it.
    /// </summary>
    float m_fAccumSec = 0.0f;

    List<Elem> m_tElem = new List<Elem>();

    /// <summary>
    /// -1 and NUM_OF_STAT mean unset; UpdateContents returns early if either is still unset.
    /// </summary>
    long m_lSelectedUserSerial = -1L;
    eStat m_eSelectedTitle = eStat.NUM_OF_STAT;

    public override void Init()
    {
        base.Init();
        m_pMainTitle = Find.FindChildComponentLabel(gameObject, "MainTitle");
        m_pCloseBtn = Find.FindChildObject(gameObject, "CloseBtn");
        m_pStartBtn = Find.FindChildObject(gameObject, "StartBtn");
        m_pMyDummy = Find.FindChildObject(gameObject, "MyDummy");
        m_pOtherDummy = Find.FindChildObject(gameObject, "OtherDummy");

        GameObject pGaugeLayer = Find.FindChildObject(gameObject, "GaugeLayer");
        int iGaugeCount = 1;
        // Same numbered scan as the tabs elsewhere: "e_1" becomes index 0, which is stat (eStat)0.
        while(true)
        {
            GameObject pGauge = Find.FindChildObject(pGaugeLayer, "e_" + iGaugeCount);

            if (null == pGauge) break;

            Elem pGaugeElem = new Elem();
            pGaugeElem.m_pContainer = pGauge;
            pGaugeElem.m_pRate = Find.FindChildComponentLabel(pGauge, "Rate");
            pGaugeElem.m_pGauage = Find.FindChildComponentSprite(pGauge, "Gauge");
            pGaugeElem.m_pActive = Find.FindChildObject(pGauge, "Active");
            
            pGaugeElem.m_pMyPrev = Find.FindChildComponentLabel(pGauge, "MyPrev");
            pGaugeElem.m_pMyNext = Find.FindChildComponentLabel(pGauge, "MyNext");

            pGaugeElem.m_pOtherPrev = Find.FindChildComponentLabel(pGauge, "OtherPrev");
            pGaugeElem.m_pOtherNext = Find.FindChildComponentLabel(pGauge, "OtherNext");
            pGaugeElem.m_pForcus = Find.FindChildObject(pGauge, "Forcus");

            pGaugeElem.m_pEyeDummy = Find.FindChildObject(pGauge, "EyeDummy");

            m_tElem.Add(pGaugeElem);
            ++iGaugeCount;
        }
    }

    public override void ResetContents()
    {
        m_lSelectedUserSerial = -1L;
        m_eSelectedTitle = eStat.NUM_OF_STAT;
        m_IsStart = false;

        for(int i=0; i< m_tElem.Count; ++i)
        {
            Elem pElem = m_tElem[i];
            pElem.m_iDir = 1;
        }
    }

    /// <summary>
    /// Must be called before UpdateContents, which does nothing while either value is unset.
    /// </summary>
    public void SetMatchInfo(eStat eMatchTitle, long lMatchUserSerial)
    {
        m_eSelectedTitle = eMatchTitle;
        m_lSelectedUserSerial = lMatchUserSerial;
    }

    protected override void OnUpdate(float dt)
    {
        if(m_IsStart)
        {
            m_fAccumSec += dt;

            for (int i = 0; i < m_tElem.Count; ++i)
            {
                eStat eTemp = (eStat)i;
                Elem pElem = m_tElem[i];

                // The per-frame step is dt × 4 × rate. For the contested stat (rate 0.5) that is 2
                // per second, so a full sweep takes half a second; with dt 0.02 the step is 0.04.
                float fV = dt * 4.0f * pElem.m_fSpeedRate;
                float fFillAmount = pElem.m_pGauage.fillAmount;
                if (pElem.m_iDir > 0)
                {
                    fFillAmount += fV;
                    // Overshoot is clamped rather than reflected: 0.98 + 0.04 = 1.02 gives fV
                    // 0.02, so fill goes back to 1.0 and the gauge turns to draining.
                    if (fFillAmount >= 1.0f)
                    {
                        pElem.m_iDir = -1;
                        fV = fFillAmount - 1.0f;
                        fFillAmount -= fV;
                    }
                }
                else
                {
                    fFillAmount -= fV; 
                    // Undershoot is mirrored: -0.03 becomes 0.03, and the gauge starts filling
                    // again.
                    if (fFillAmount <= 0.0f) 
                    {
                        pElem.m_iDir = 1;
                        fFillAmount = -fFillAmount;
                    }
                }

                pElem.m_pGauage.fillAmount = fFillAmount;

                // The shown rate maps fill into 50–100 for the contested stat and 0–50 for the
                // others. A fill of 0.6 shows 80 or 30, the same mapping OnRelease scores with.
                if (eTemp == m_eSelectedTitle)
                {
                    fFillAmount = 0.5f + (fFillAmount / 2.0f);
                    pElem.m_pRate.text = ((int)(fFillAmount * 100.0f)).ToString();
                }
                else
                {
                    fFillAmount = fFillAmount / 2.0f;
                    pElem.m_pRate.text = ((int)(fFillAmount * 100.0f)).ToString();
                }
            }

            // Subtracting 0.75 instead of zeroing keeps the leftover time, so a long frame does
            // not push later vibrations back.
            if (m_fAccumSec >= 0.75f)
            {
                UnityEngine.Handheld.Vibrate();
                m_fAccumSec -= 0.75f;
            }
        }
    }

    protected override void OnLateUpdate(float dt)
    {
        // The opponent is made by LoadCostumeBaby and not taken from GetBaby, so this UI calls its
        // LateUpdate itself.
        if(null != m_pOtherBaby)
        {
            m_pOtherBaby.LateUpdate(dt);
        }
    }

    public override void UpdateContents()
    {
        base.UpdateContents();

        if (m_eSelectedTitle == eStat.NUM_OF_STAT) return;
        if (m_lSelectedUserSerial == -1L) return;

        User pUser = m_pFW.GetMy();
        Text pText = m_pFW.GetText();
        BabyProfile pMyProfile = pUser.GetBabyProfile();

        // Only these four stats set the title; any other value leaves the previous text.
        switch(m_eSelectedTitle)
        {
            case eStat.STAT_HEALTH:
                m_pMainTitle.text = pText.m_Text.HEALTH;
                break;
            case eStat.STAT_INT:
                m_pMainTitle.text = pText.m_Text.INTELL;
                break;
            case eStat.STAT_CHARM:
                m_pMainTitle.text = pText.m_Text.CHARM;
                break;
            case eStat.STAT_TENA:
                m_pMainTitle.text = pText.m_Text.TENA;
                break;
        }

        // Clears every gauge and lights the active and focus markers on the contested row only.
        for(int i=0; i< m_tElem.Count; ++i)
        {
            Elem pElem = m_tElem[i];

            pElem.m_pRate.text = "0";
            pElem.m_pGauage.fillAmount = 0.0f;

            eStat eTemp = (eStat)i;

            if (eTemp == m_eSelectedTitle)
            {
                pElem.m_pActive.SetActive(true);
                pElem.m_pForcus.SetActive(true);
            }
            else
            {
                pElem.m_pActive.SetActive(false);
                pElem.m_pForcus.SetActive(false);
            }
        }

        // The player's baby is the shared framework baby, moved under MyDummy here.
        Baby pMyBaby = m_pFW.GetBaby();
        pMyBaby.SetParent(m_pMyDummy.transform);


        int iLv = pUser.GetLv();
        EquipItemTable pIET = m_pFW.GetSave(eSave.EQUIP_ITEM) as EquipItemTable;
        eSex eOtherSex = m_pFW.GetOppositionSex(pMyProfile.m_eSex);
        
        // Destroying the previous opponent first means repeated UpdateContents calls keep just one
        // opponent model.
        if (m_pOtherBaby != null)
            m_pOtherBaby.Destroy();

        // The opponent wears a random equipment profile for the opposite sex and is loaded at the
        // player's own level.
        EquipItemTable.Profile pEquip = pIET.GetRandomProfileFrom(eOtherSex);
        m_pOtherBaby = m_pFW.LoadCostumeBaby(iLv, eOtherSex, pEquip.code);
        m_pOtherBaby.SetParent(m_pOtherDummy.transform);

        Func.ChangeLayer(pMyBaby.GetContainer(), LayerMask.NameToLayer("UI"));
        Func.ChangeLayer(m_pOtherBaby.GetContainer(), LayerMask.NameToLayer("UI"));

        // Resetting the local transforms puts both models at their dummy's origin with the dummy's
        // rotation and scale.
        pMyBaby.SetLocalPosition(Vector3.zero);
        pMyBaby.SetLocalRotation(Quaternion.identity);
        pMyBaby.SetLocalScale(Vector3.one);
        m_pOtherBaby.SetLocalPosition(Vector3.zero);
        m_pOtherBaby.SetLocalRotation(Quaternion.identity);
        m_pOtherBaby.SetLocalScale(Vector3.one);

        pMyBaby.SetVisible(true);
        m_pOtherBaby.SetVisible(true);

        // Both babies look at the eye dummy of the contested row; the cast needs the contested
        // stat to be a valid index in m_tElem.
        GameObject pEyeTarget = m_tElem[(int)m_eSelectedTitle].m_pEyeDummy;
        pMyBaby.SetLookAtTarget(pEyeTarget);
        m_pOtherBaby.SetLookAtTarget(pEyeTarget);
        pMyBaby.PlayAni(eAni.IDLE_0, true, true);
        m_pOtherBaby.PlayAni(eAni.IDLE_0, true, true);

        m_pOtherBaby.GetContainer().GetComponent<Animation>().enabled = false;
        m_pOtherBaby.GetContainer().GetComponent<Animation>().enabled = true;

        // The contested gauge starts empty; the others start at a random fill, and the rate shown
        // is raw fill × 100, so 0.37 shows 37.
        for (int i=0; i<m_tElem.Count; ++i)
        {
            eStat eTemp = (eStat)i;
            Elem pElem = m_tElem[i];

            if (eTemp == m_eSelectedTitle)
            {
                pElem.m_pGauage.fillAmount = 0.0f;
                pElem.m_pRate.text = "0"; 
            }
            else
            {
                float fV = UnityEngine.Random.Range(0.0f, 1.0f);
                pElem.m_pGauage.fillAmount = fV;
                pElem.m_pRate.text = ((int)(fV * 100.0f)).ToString();
            }
        }

        ShowOffUserList pSOUL = m_pFW.GetSave(eSave.SHOWOFF_LIST) as ShowOffUserList;
        // The opponent's stats come from the saved show-off list, looked up by the serial from
        // SetMatchInfo.
        ShowOffUser pProfile = pSOUL.GetFromUserSerial(m_lSelectedUserSerial);

        Elem pInformation;
        // Prev shows current stats for both sides; Next stays "?" until OnRelease writes the
        // earned values. Rows 0–3 are hard-coded, so at least four gauges must exist.
        pInformation = m_tElem[0];
        pInformation.m_pMyPrev.text = pMyProfile.m_iStat[0].ToString();
        pInformation.m_pMyNext.text = "?";
        pInformation.m_pOtherPrev.text = pProfile.m_iStat[0].ToString();
        pInformation.m_pOtherNext.text = "?";
        
        pInformation = m_tElem[1];
        pInformation.m_pMyPrev.text = pMyProfile.m_iStat[1].ToString();
        pInformation.m_pMyNext.text = "?";
        pInformation.m_pOtherPrev.text = pProfile.m_iStat[1].ToString();
        pInformation.m_pOtherNext.text = "?";
        
        pInformation = m_tElem[2];
        pInformation.m_pMyPrev.text = pMyProfile.m_iStat[2].ToString();
        pInformation.m_pMyNext.text = "?";
        pInformation.m_pOtherPrev.text = pProfile.m_iStat[2].ToString();
        pInformation.m_pOtherNext.text = "?";
        
        pInformation = m_tElem[3];
        pInformation.m_pMyPrev.text = pMyProfile.m_iStat[3].ToString();
        pInformation.m_pMyNext.text = "?";
        pInformation.m_pOtherPrev.text = pProfile.m_iStat[3].ToString();
        pInformation.m_pOtherNext.text = "?";

        // Three speeds for the three uncontested stats, drawn without replacement so each gets a
        // different one. The contested stat does not draw, so four iterations use up the list
        // exactly.
        List<float> tOption = new List<float>();
        tOption.Add(0.25f);
        tOption.Add(0.15f);
        tOption.Add(0.05f);

        for (int i = 0; i < 4; ++i)
        {
            eStat eTemp = (eStat)i;

            if(eTemp == m_eSelectedTitle)
            {
                m_tElem[i].m_fSpeedRate = 0.5f;
            }
            else
            {
                int iRan = UnityEngine.Random.Range(0, tOption.Count);
                m_tElem[i].m_fSpeedRate = tOption[iRan];
                tOption.RemoveAt(iRan);
            }
        }
    }

    /// <summary>
    /// Maps a row container back to its stat, or NUM_OF_STAT when no row matches.
    /// </summary>
    eStat GetTitleFromTitleBtn(GameObject pBtn)
    {
        for(int i=0; i<m_tElem.Count; ++i)
        {
            if(pBtn == m_tElem[i].m_pContainer)
            {
                return (eStat)i;
            }
        }

        return eStat.NUM_OF_STAT;
    }

    public override void OnPress(GameObject over, bool IsPressed)
    {
        Debug.Log("OnPress SOF -" + over + " " + IsPressed);
        // Pressing start sets the gauges moving from wherever they are and restarts the vibration
        // timer.
        if(m_pStartBtn == over)
        {
            m_IsStart = true;
            m_fAccumSec = 0.0f;

            UnityEngine.Handheld.Vibrate();
        }
    }

    public override void OnRelease(GameObject over)
    {
        if (m_pStartBtn == over)
        {
            // Release freezes the gauges; their fill at this moment becomes the score.
            m_IsStart = false;

            Sound pSnd = m_pFW.GetSound();
            pSnd.Play(Sound.eEffect.s_01, m_pFW.GetEffectSoundDummy());

            BabyProfile pProfile = m_pFW.GetMy().GetBabyProfile();
            ShowOffUserList pSOUL = m_pFW.GetSave(eSave.SHOWOFF_LIST) as ShowOffUserList;
            ShowOffUser pOtherProfile = pSOUL.GetFromUserSerial(m_lSelectedUserSerial);

            int iMyScore = 0;
            int iOtherScore = 0;

            // Each stat earns fill (mapped as in OnUpdate) × stat value, truncated. A contested
            // fill of 0.6 gives 0.8, so a stat of 50 earns 40; an uncontested fill of 0.6 gives
            // 0.3, earning 15. Both players share the multiplier, so only their stats differ.
            for (int i = 0; i < m_tElem.Count; ++i)
            {
                Elem pElem = m_tElem[i];
                float fValue = pElem.m_pGauage.fillAmount;
                if ((eStat)i == m_eSelectedTitle)
                    fValue = 0.5f + (fValue / 2.0f);
                else
                    fValue = fValue / 2.0f;

                int iMy = (int)(fValue * pProfile.m_iStat[i]);
                int iOther = (int)(fValue * pOtherProfile.m_iStat[i]);

                pElem.m_pMyNext.text = iMy.ToString();
                pElem.m_pOtherNext.text = iOther.ToString();

                iMyScore += iMy;
                iOtherScore += iOther;
            }

            // Sends the account credentials, both totals and the contested stat; NetWaitUI stays
            // up until message 135 hides it.
            WebNetExtend pNet = m_pFW.GetWebNet();
            req_showoff_result_set_u_s pSend = req_showoff_result_set_u_s.GetInstance();
            pSend.m_pAccount = Preference.GetAccountId();
            pSend.m_pPassword = Preference.GetAccountPw();
            pSend.m_iMyScore = iMyScore;
            pSend.m_iOtherScore = iOtherScore;
            pSend.m_eTitle = m_eSelectedTitle;
            pNet.Send_req_showoff_result_set_u_s(pSend);

            UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
        }
    }

    public override void OnClick(GameObject over)
    {
        // Closing returns to the show-off lobby after resetting and refreshing it.
        if (m_pCloseBtn == over)
        {
            SetVisible(false);
            ShowOffLobbyUI pUI = UiMgr.ins.Get(eUI.ShowOffLobbyUI) as ShowOffLobbyUI;
            pUI.ResetContents();
            pUI.UpdateContents();
            pUI.SetVisible(true);
        }
    }

    protected override void OnVisible(bool Is)
    {
        if (Is)
        {
            // Each time the screen is shown it re-enables the first UITransformAnimation found
            // under this object.
            UITransformAnimation pAni = gameObject.GetComponentInChildren<UITransformAnimation>();
            pAni.enabled = true;
        }
    }

    public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
    {
       if (1 != bGroup) return;

       switch (bMsg)
       {
           // Message 135 is the show-off result; NetWaitUI is hidden whatever the outcome.
           case 135:
               {
                   UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                   res_showoff_result_set_s_u pRecv = pRes as res_showoff_result_set_s_u;

                   // Uses the scores returned by the server: both babies stop looking at the eye
                   // dummy, the higher scorer dances, and neither dances on a tie. On any other
                   // result nothing else changes.
                   if (pRecv.m_eRes == eResult.SUCCESS)
                   {
                       if(pRecv.m_iMyScore > pRecv.m_iOtherScore)
                       {
                           Baby pBaby = m_pFW.GetBaby();
                           pBaby.SetLookAtTarget(null);
                           pBaby.PlayAni(eAni.DANCE_0, true, true);

                           m_pOtherBaby.SetLookAtTarget(null);
                       }
                       else if(pRecv.m_iMyScore < pRecv.m_iOtherScore)
                       {
                           Baby pBaby = m_pFW.GetBaby();
                           pBaby.SetLookAtTarget(null);

                           m_pOtherBaby.SetLookAtTarget(null);
                           m_pOtherBaby.PlayAni(eAni.DANCE_0, true, true);
                       }
                       else
                       {
                           Baby pBaby = m_pFW.GetBaby();
                           pBaby.SetLookAtTarget(null);

                           m_pOtherBaby.SetLookAtTarget(null);
                       }
                   }
               }
               break;
       }
    }
}
