/*
 * Runs the monthly contest entry screen, where each gauge row stands for one stat; holding the
 * start button makes the gauges sweep, and releasing it freezes them and submits scores.
 * UpdateContents shows this month's subject, places the player's baby and sends a submit-info
 * request. OnRecv passes the reply to the info overload of Refresh, which either arms the start
 * button with random speeds or shows an earlier submission. OnPress sets m_IsStart so OnUpdate
 * animates each fillAmount, and OnRelease turns each fill into a score against the baby's stat and
 * sends it; that reply drives the other Refresh overload. A row's index in m_tElem is used as a
 * define.eStat value throughout.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Contest2JoinUI : UI
{
	/// <summary>
	/// One gauge row found under GaugeLayer; m_fSpeedRate scales how fast OnUpdate moves the fill,
	/// and m_iDir is +1 while the fill rises and -1 while it falls.
	/// </summary>
	class Elem
	{
		public GameObject m_pContainer;
		public UISprite m_pGauage;
		public UILabel m_pRate;
		public GameObject m_pActive;
		public UILabel m_pMyPrev;
		public UILabel m_pMyNext;
		public GameObject m_pForcus;
		public GameObject m_pEyeDummy;
		public float m_fSpeedRate;
		public int m_iDir = 1;
	};

	UILabel m_pMonth = null;
	UILabel m_pSubject = null;
	GameObject m_pCloseBtn = null;
	GameObject m_pStartBtn = null;
	GameObject m_pResultLayer = null;
	UILabel m_pScore = null;
	UILabel m_pLeftTime = null;
	GameObject m_pNotiLayer = null;
	GameObject m_pOkBtn = null;
	GameObject m_pMyDummy = null;

	/// <summary>
	/// Rows in scene order e_1, e_2, ...; position i is treated as the stat (define.eStat)i when
	/// matching m_eSelectedTitle, indexing the baby's m_iStat and filling the request score array.
	/// </summary>
	List<Elem> m_tElem = new List<Elem>();
	/// <summary>
	/// True only between OnPress and OnRelease on the start button; gates the gauge animation in
	/// OnUpdate.
	/// </summary>
	bool m_IsStart = false;
	/// <summary>
	/// Seconds since the last vibration while the gauges run; drained in 0.75 s steps.
	/// </summary>
	float m_fAccumSec = 0.0f;
	/// <summary>
	/// Stat matching this month's contest subject; NUM_OF_STAT means none chosen, so no row index
	/// matches it.
	/// </summary>
	define.eStat m_eSelectedTitle = define.eStat.NUM_OF_STAT;

	public override void Init()
	{
		base.Init();

		GameObject pTitleLayer = Find.FindChildObject(gameObject, "TitleLayer");
		m_pSubject = Find.FindChildComponentLabel(pTitleLayer, "Subject");
		m_pMonth = Find.FindChildComponentLabel(pTitleLayer, "Month");
		m_pCloseBtn = Find.FindChildObject(gameObject, "CloseBtn");
		m_pStartBtn = Find.FindChildObject(gameObject, "StartBtn");
		m_pMyDummy = Find.FindChildObject(gameObject, "MyDummy");

		GameObject pResultLayer = Find.FindChildObject(gameObject, "ResultLayer");
		m_pScore = Find.FindChildComponentLabel(pResultLayer, "Score");
		m_pLeftTime = Find.FindChildComponentLabel(pResultLayer, "LeftTime");
		m_pResultLayer = pResultLayer;

		GameObject pGauageLayer = Find.FindChildObject(gameObject, "GaugeLayer");
		// Rows are named from e_1 upward and the scan stops at the first missing number, so a gap
		// in the numbering drops every row after it.
		int iIdx = 1;
		while(true)
		{
			GameObject pContainer = Find.FindChildObject(pGauageLayer, "e_"+iIdx);
			if(null == pContainer) {
				break;
			}

			Elem pElem = new Elem();
			pElem.m_pContainer = pContainer;
			pElem.m_pRate = Find.FindChildComponentLabel(pContainer, "Rate");
			pElem.m_pGauage = Find.FindChildComponentSprite(pContainer, "Gauge");
			pElem.m_pActive = Find.FindChildObject(pContainer, "Active");
			pElem.m_pMyPrev = Find.FindChildComponentLabel(pContainer, "MyPrev");
			pElem.m_pMyNext = Find.FindChildComponentLabel(pContainer, "MyNext");
			pElem.m_pForcus = Find.FindChildObject(pContainer, "Forcus");
			pElem.m_pEyeDummy = Find.FindChildObject(pContainer, "EyeDummy");
			m_tElem.Add(pElem);

			++iIdx;
		}

		m_pNotiLayer = Find.FindChildObject(gameObject, "NotiLayer");
		m_pOkBtn = Find.FindChildObject(gameObject, "OkBtn");
	}

	/// <summary>
	/// Returns the screen to its not-started state, with every gauge set to rise next, the notice
	/// layer shown and the start button hidden until a submit-info reply arms it.
	/// </summary>
	public override void ResetContents()
	{
		m_IsStart = false;
		m_eSelectedTitle = define.eStat.NUM_OF_STAT;

		for(int i=0;i<m_tElem.Count;++i) {
			Elem pElem = m_tElem[i];
			pElem.m_iDir = 1;
		}

		m_pResultLayer.SetActive(false);
		m_pStartBtn.SetActive(false);
		m_pNotiLayer.SetActive(true);
	}

	protected override void OnUpdate(float dt)
	{
		if(m_IsStart) {
			m_fAccumSec += dt;
			for(int i=0;i<m_tElem.Count;++i) {
				Elem pElem = m_tElem[i];
				// With the subject row's speed of 0.5 the fill moves 2.0 per second, so it goes
				// 0→1→0 in one second; at a speed of 0.05 the same trip takes ten seconds.
				float fValue = dt * 4.0f * pElem.m_fSpeedRate; // 1초에 (1 계열의 수치는) 2번 왕복하도록 한다.
				float fAmount = pElem.m_pGauage.fillAmount;
				if(pElem.m_iDir > 0) {
					fAmount += fValue;
					// Overshooting the top clamps to exactly 1.0 and turns downward: 0.9 plus a
					// step of 0.2 gives 1.1, the excess 0.1 is taken off and the fill is 1.0.
					if(fAmount>=1.0f) {
						pElem.m_iDir = -1;
						fValue = fAmount-1.0f;
						fAmount -= fValue;
					}
				}
				else {
					fAmount -= fValue;
					// Overshooting the bottom reflects instead: 0.1 minus 0.2 gives -0.1, which
					// becomes 0.1, and the row starts rising again.
					if(fAmount<=0.0f) {
						pElem.m_iDir = 1;
						fAmount = 0.0f - fAmount;
					}
				}
				pElem.m_pGauage.fillAmount = fAmount;

				// The shown percentage maps the subject row's fill into 50–100 and every other
				// row's into 0–50, so a fill of 0.6 reads 80 on the subject row and 30 elsewhere;
				// OnRelease scores with the same mapping.
				if(i==(int)m_eSelectedTitle) {
					fAmount = 0.5f + fAmount/2.0f;
					pElem.m_pRate.text = ((int)(fAmount*100.0f)).ToString();
				}
				else {
					fAmount = fAmount/2.0f;
					pElem.m_pRate.text = ((int)(fAmount*100.0f)).ToString();
				}
			}			

			// Subtracting instead of zeroing keeps the leftover time, so pulses stay about 0.75 s
			// apart whatever the frame rate.
			if(m_fAccumSec >= 0.75f) {
				Handheld.Vibrate();
				m_fAccumSec -= 0.75f;
			}
		}
	}
	protected override void OnLateUpdate(float dt)
	{
	}

	/// <summary>
	/// Prepares the screen for the current contest month and asks the server whether this account
	/// has already submitted; the reply arrives through OnRecv. If the month has no contest
	/// profile, it returns before any request is sent.
	/// </summary>
	public override void UpdateContents()
	{
		base.UpdateContents();

		m_pStartBtn.SetActive(false);
		m_pResultLayer.SetActive(false);

		// Only the first four rows get stat labels, here and in Refresh, so the scene needs at
		// least four rows.
		for(int i=0;i<4;++i) {
			Elem pElem = m_tElem[i];
			pElem.m_pMyPrev.text = "-";
			pElem.m_pMyNext.text = "-";
		}

		User pMy = m_pFW.GetMy();
		int iMonth = pMy.GetContestMonth();

		Text pText = m_pFW.GetText();
		ContestTable pTable = m_pFW.GetSave(define.eSave.CONTEST) as ContestTable;
		ContestTable.Profile pCProfile = pTable.GetProfile(iMonth);
		if(null == pCProfile) {
			return;
		}

		m_pMonth.text = iMonth.ToString();
		// Picks the subject row; a subject outside these four cases leaves m_eSelectedTitle
		// unchanged.
		switch(pCProfile.subject)
		{
			case define.eContestSubject.CS_HEATH: // '건강'
				m_pSubject.text = "'" + pText.m_Text.HEALTH + "'";
				m_eSelectedTitle = define.eStat.STAT_HEALTH;
				break;
			case define.eContestSubject.CS_INT: // '지능'
				m_pSubject.text = "'" + pText.m_Text.INTELL + "'";
				m_eSelectedTitle = define.eStat.STAT_INT;
				break;
			case define.eContestSubject.CS_CHARM: // '매력'
				m_pSubject.text = "'" + pText.m_Text.CHARM + "'";
				m_eSelectedTitle = define.eStat.STAT_CHARM;
				break;
			case define.eContestSubject.CS_TENA: // '거주'
				m_pSubject.text = "'" + pText.m_Text.TENA + "'";
				m_eSelectedTitle = define.eStat.STAT_TENA;
				break;
		}

		for(int i=0;i<m_tElem.Count;++i)
		{
			Elem pElem = m_tElem[i];
			pElem.m_pRate.text = "0";
			pElem.m_pGauage.fillAmount = 0.0f;
			pElem.m_pActive.SetActive(false);
			pElem.m_pForcus.SetActive(false);
		}

		// Moves the shared baby model under MyDummy on the UI layer with an identity local
		// transform, so it renders in this screen looking straight ahead in an idle loop.
		Baby pMyBaby = m_pFW.GetBaby();
		pMyBaby.SetParent(m_pMyDummy.transform);
		Func.ChangeLayer(pMyBaby.GetContainer(), LayerMask.NameToLayer("UI"));
		pMyBaby.SetLocalPosition(Vector3.zero);
		pMyBaby.SetLocalRotation(Quaternion.identity);
		pMyBaby.SetLocalScale(Vector3.one);
		pMyBaby.SetVisible(true);
		pMyBaby.SetLookAtTarget(null);
		pMyBaby.PlayAni(define.eAni.IDLE_0, true, true);

		WebNetExtend pWebNet = m_pFW.GetWebNet();
		req_contest_2_submit_info_u_s kReq = req_contest_2_submit_info_u_s.GetInstance();
		kReq.m_pAccount = Preference.GetAccountId();
		kReq.m_pPassword = Preference.GetAccountPw();
		pWebNet.Send_req_contest_2_submit_info_u_s(kReq);
		// The waiting overlay is hidden again in OnRecv when the reply arrives, whether or not it
		// succeeded.
		UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
	}

    /// <summary>
    /// Handles a successful score submission: it removes the start button and highlights, and only
    /// after the happy animation finishes does it show the result layer with the server's total and
    /// remaining time.
    /// </summary>
    void Refresh(res_contest_2_submit_s_u pRes)
	{
		Text pText = m_pFW.GetText();
		Baby pMyBaby = m_pFW.GetBaby();
		pMyBaby.SetLookAtTarget(null);

		m_pStartBtn.SetActive(false);
		for(int i=0;i<m_tElem.Count;++i)
		{
			Elem pElem = m_tElem[i];
			pElem.m_pActive.SetActive(false);
			pElem.m_pForcus.SetActive(false);
		}

		m_pFW.GetSound().Play(Sound.eEffect.s_02_f2, m_pFW.GetEffectSoundDummy());
		m_pFW.PlayOnceAni(define.eAni.HAPPY_0, true, delegate {
			m_pResultLayer.SetActive(true);
			m_pScore.text = pRes.m_iTotalScore.ToString();
			m_pLeftTime.text = Func.GetDayHourMinSecFromSec_Max22(pRes.m_iLeftSec, pText.m_Text.DAY, 
				pText.m_Text.HOUR, pText.m_Text.MINUTE, pText.m_Text.SECOND);
		});
		m_pFW.PlayLoopSequenceAni(define.eAni.IDLE_0, true, 65535.0f, null);
	}

	/// <summary>
	/// Handles the submit-info reply for the current month and stops early when that month has no
	/// contest profile.
	/// </summary>
	void Refresh(res_contest_2_submit_info_s_u pRes)
	{
		User pMy = m_pFW.GetMy();
		int iMonth = pMy.GetContestMonth();
		Text pText = m_pFW.GetText();
		BabyProfile pProfile = pMy.GetBabyProfile();
		ContestTable pTable = m_pFW.GetSave(define.eSave.CONTEST) as ContestTable;
		ContestTable.Profile pCProfile = pTable.GetProfile(iMonth);
		if(null == pCProfile) {
			return;
		}

		// When nothing has been submitted yet, this branch arms the start button and sets up a
		// fresh round.
		if(0 == pRes.m_bIsSubmit) // 미제출 상태
		{
			m_pNotiLayer.SetActive(true);
			m_pStartBtn.SetActive(true);

			for(int i=0;i<m_tElem.Count;++i)
			{
				Elem pElem = m_tElem[i];

				// The subject row starts empty, while every other row starts at a random fill with
				// a matching label, so their starting phase differs each round.
				if((int)m_eSelectedTitle == i) {
					pElem.m_pGauage.fillAmount = 0.0f;
					pElem.m_pRate.text = "0";
				}
				else {
					float fValue = UnityEngine.Random.Range(0.0f, 1.0f);
					pElem.m_pGauage.fillAmount = fValue;
					pElem.m_pRate.text = ((int)(fValue*100.0f)).ToString();
				}
			}

			// Each non-subject row draws a distinct speed from this pool without replacement, so
			// the other three rows get 0.25, 0.15 and 0.05 in random order, while the subject row
			// moves at 0.5, the fastest.
			List<float> aSpeedPattern = new List<float>();
			aSpeedPattern.Add(0.25f);
			aSpeedPattern.Add(0.15f);
			aSpeedPattern.Add(0.05f);
			for(int i=0;i<4;++i)
			{
				define.eStat eStat = (define.eStat)i;
				Elem pElem = m_tElem[i];
				pElem.m_pMyPrev.text = pProfile.m_iStat[i].ToString();
				pElem.m_pMyNext.text = "-";

				if(eStat == m_eSelectedTitle) {
					m_tElem[i].m_fSpeedRate = 0.5f;
				}
				else {
					int iRand = UnityEngine.Random.Range(0, aSpeedPattern.Count);
					m_tElem[i].m_fSpeedRate = aSpeedPattern[iRand];
					aSpeedPattern.RemoveAt(iRand);
				}
			}

			// LookAt
			GameObject pEyeTarget = m_tElem[(int)m_eSelectedTitle].m_pEyeDummy;
			Baby pMyBaby = m_pFW.GetBaby();
			pMyBaby.SetLookAtTarget(pEyeTarget);

			// Only the subject row shows its Active and Forcus highlights.
			for(int i=0;i<m_tElem.Count;++i)
			{
				Elem pElem = m_tElem[i];
				define.eStat eStat = (define.eStat)i;
				if(eStat == m_eSelectedTitle) {
					pElem.m_pActive.SetActive(true);
					pElem.m_pForcus.SetActive(true);
				}
				else {
					pElem.m_pActive.SetActive(false);
					pElem.m_pForcus.SetActive(false);
				}
			}
		}
		else // 기제출 상태
		{
			// When a score was already submitted, this branch shows the stored result instead of
			// the gauges, with the baby's stat in MyPrev and the submitted score in MyNext for
			// each of the first four rows.
			m_pNotiLayer.SetActive(false);
			m_pResultLayer.SetActive(true);

			// Stop LookAt
			Baby pMyBaby = m_pFW.GetBaby();
			pMyBaby.SetLookAtTarget(null);

			for(int i=0;i<m_tElem.Count;++i)
			{
				Elem pElem = m_tElem[i];
				pElem.m_pActive.SetActive(false);
				pElem.m_pForcus.SetActive(false);
			}

			for(int i=0;i<4;++i)
			{
				Elem pElem = m_tElem[i];
				pElem.m_pMyPrev.text = pProfile.m_iStat[i].ToString();				
				pElem.m_pMyNext.text = pRes.m_iScore[i].ToString();
			}

			m_pScore.text = pRes.m_iTotalScore.ToString();
			m_pLeftTime.text = Func.GetDayHourMinSecFromSec_Max22(pRes.m_iLeftSec, pText.m_Text.DAY, 
				pText.m_Text.HOUR, pText.m_Text.MINUTE, pText.m_Text.SECOND);

			// Appends the localized AFTER text to the remaining time, which the post-submit
			// Refresh does not do.
			m_pLeftTime.text += pText.m_Text.AFTER;
		}
	}

	/// <summary>
	/// Maps a row container back to its stat by its position in m_tElem, and returns NUM_OF_STAT
	/// when the object is not a row container.
	/// </summary>
	define.eStat GetTitleFromTitleBtn(GameObject pBtn)
	{
		for(int i=0;i<m_tElem.Count;++i) {
			Elem pElem = m_tElem[i];
			if(pBtn == pElem.m_pContainer) {
				return (define.eStat)i;
			}
		}
		return define.eStat.NUM_OF_STAT;
	}

	/// <summary>
	/// Close hides this screen and switches the stadium scene back to the world scene; OK only
	/// dismisses the notice layer.
	/// </summary>
	public override void OnClick(GameObject over)
	{
		if(over == m_pCloseBtn)
		{
			SetVisible(false);
			StadiumSceneUI pUI = UiMgr.ins.Get(eUI.StadiumSceneUI) as StadiumSceneUI;
			pUI.ChangeToWorldScene();
		}
		else if(over == m_pOkBtn) {
			m_pNotiLayer.SetActive(false);
		}
	}

	/// <summary>
	/// Pressing start begins the sweep and resets the vibration timer, so the next pulse comes 0.75
	/// s after this first one.
	/// </summary>
	public override void OnPress(GameObject over, bool IsPressed)
	{
		if(over == m_pStartBtn)
		{
			m_IsStart = true;
			m_fAccumSec = 0.0f;
			Handheld.Vibrate();
		}
	}

	/// <summary>
	/// Releasing start freezes the gauges where they stand and submits one score per row.
	/// </summary>
	public override void OnRelease(GameObject over)
	{
		if(over == m_pStartBtn)
		{
			m_IsStart = false;
			Sound pSound = m_pFW.GetSound();
			pSound.Play(Sound.eEffect.s_01, m_pFW.GetEffectSoundDummy());
			BabyProfile pProfile = m_pFW.GetMy().GetBabyProfile();

			WebNetExtend pWebNet = m_pFW.GetWebNet();
			req_contest_2_submit_u_s kReq = req_contest_2_submit_u_s.GetInstance();
			kReq.m_pAccount = Preference.GetAccountId();
			kReq.m_pPassword = Preference.GetAccountPw();

			int iTotalScore = 0;
			for(int i=0;i<m_tElem.Count;++i)
			{
				Elem pElem = m_tElem[i];
				float fApplyRate = pElem.m_pGauage.fillAmount;
				int iApplyScore = 0;
				// Worked example with a stat of 150: a subject row at fill 0.6 gives a rate of 0.8
				// and a score of 120, while a non-subject row at fill 0.6 gives 0.3 × 150 = 45;
				// fractions are truncated.
				if((int)m_eSelectedTitle == i) {
					fApplyRate = 0.5f + fApplyRate/2.0f;
				}
				else {
					fApplyRate = fApplyRate/2.0f;
				}

				iApplyScore = (int)(fApplyRate * pProfile.m_iStat[i]);
				pElem.m_pMyNext.text = iApplyScore.ToString();
				iTotalScore += iApplyScore;
				kReq.m_iScore[i] = iApplyScore;
			}

			// The total is the sum of the truncated per-row scores, so it matches the MyNext
			// labels exactly.
			kReq.m_iTotalScore = iTotalScore;
			pWebNet.Send_req_contest_2_submit_u_s(kReq);
			UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
		}
	}

	/// <summary>
	/// Ignores groups other than GAME; for both contest replies it first hides the wait overlay,
	/// then refreshes only on SUCCESS, so a failed reply leaves the screen as it was.
	/// </summary>
	public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
	{
		if((byte)define.eGroup.GAME != bGroup) {
			return;
		}

		switch(bMsg)
		{
			case prot.ru.game.PROT_RES_CONTEST2_SUBMIT:
				{
					UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
					res_contest_2_submit_s_u pErrResAlias = pRes as res_contest_2_submit_s_u;
					if(define.eResult.SUCCESS == pErrResAlias.m_eRes) {
						Refresh(pErrResAlias);
					}
					break;
				}
			case prot.ru.game.PROT_RES_CONTEST2_SUBMIT_INFO:
				{
					UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
					res_contest_2_submit_info_s_u pErrResAlias = pRes as res_contest_2_submit_info_s_u;
					if(define.eResult.SUCCESS == pErrResAlias.m_eRes) {
						Refresh(pErrResAlias);
					}
					break;
				}
		}
	}
}
