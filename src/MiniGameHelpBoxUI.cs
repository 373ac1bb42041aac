/*
 * A five-page help popup whose pages are the children "_1" to "_5" under Pages, with m_iPage
 * tracking the shown one. Left and right buttons step one page within 1..5 and hide at the ends,
 * while the right button's scale tween loops. Closing, by button or back key, moves the run
 * tutorial from step 0 to step 1 and sends that to the server, then restores page 1 and hides the
 * popup.
 */
using UnityEngine;

public class MiniGameHelpBoxUI : UI 
{
	GameObject		m_pCloseBtn;
	GameObject		m_pRightBtn;
	GameObject		m_pLeftBtn;
	GameObject      m_pPages;


	bool			m_IsBackKeyLock;
	/// <summary>
	/// 1-based page index, kept within 1..5 by the bounds checks in OnClick.
	/// </summary>
	int             m_iPage;

	public MiniGameHelpBoxUI():base()
	{

	}
	public override void Init() 
	{
		base.Init();
		m_pCloseBtn   = Find.FindChildObject(gameObject, "CloseBtn");
		m_pRightBtn   = Find.FindChildObject(gameObject, "RightBtn");
		m_pLeftBtn    = Find.FindChildObject(gameObject, "LeftBtn");
		m_pPages      = Find.FindChildObject(gameObject, "Pages");

		//시작
		m_iPage = 1;

		// Init hides every page; page 1 is only shown by ResetContents, so that must run before
		// the popup is shown or no page appears.
		for(int i = 1 ; i <= 5; ++i)
		{
			GameObject pPageObj  = Find.FindChildObject(m_pPages, "_"+i);
			pPageObj.SetActive(false);
		}
		//로컬 초기화는 안되고... Visiblef가 실행될때 됨
		m_pLeftBtn.SetActive(false);
	}
	public override void ResetContents() 
	{
		m_pLeftBtn.SetActive(false);
		m_pRightBtn.SetActive(true);		

		//시작
		m_iPage = 1;

		GameObject pPageObj  = Find.FindChildObject(m_pPages, "_"+m_iPage);
		pPageObj.SetActive(true);		

	}
	
	protected override void OnUpdate(float dt)
	{
		// Whenever the right button's tween is not enabled it is restarted, so the button keeps
		// pulsing while shown.
		if(m_pRightBtn.activeSelf == true)
		{
			TweenScale pTweenScale = m_pRightBtn.GetComponent<TweenScale>();
			if(false == pTweenScale.enabled)
			{
				pTweenScale.ResetToBeginning();
				pTweenScale.PlayForward();
				pTweenScale.enabled = true;
			}
		}

	}
	public override void UpdateContents()
	{
		base.UpdateContents();
	}
	
	public override void OnClick(GameObject over)
	{
		GameObject pPageObj = null;

		if(m_pCloseBtn == over)
		{
			User pMy = m_pFW.GetMy();

			// The step advances only from step 0, so the request is sent once.
			if(pMy.GetRunTutoStep() == define.eTutoStep.TUTO_STEP_0)
			{
			    pMy.SetRunTutoStep(define.eTutoStep.TUTO_STEP_1);
			                
				WebNetExtend pWebNet = m_pFW.GetWebNet();
				req_rungame_tuto_u_s kReq = req_rungame_tuto_u_s.GetInstance();
				kReq.m_pAccount    = Preference.GetAccountId();
				kReq.m_pPassword   = Preference.GetAccountPw();
				kReq.m_iTuto       = 1;
				pWebNet.Send_req_rungame_tuto_u_s(kReq);				
			}
		
			//꺼진 페이지를 찾아서 다시 색 초기화
			pPageObj  = Find.FindChildObject(m_pPages, "_"+m_iPage);
			pPageObj.SetActive(false);
			
			m_iPage = 1;
			
			pPageObj = Find.FindChildObject(m_pPages, "_" + m_iPage);
			pPageObj.SetActive(true);
			SetVisible(false);		
		}
		else if(m_pLeftBtn == over)
		{
			if(m_iPage > 1)
			{
				pPageObj  = Find.FindChildObject(m_pPages, "_"+m_iPage);
				pPageObj.SetActive(false);
				--m_iPage;
				pPageObj  = Find.FindChildObject(m_pPages, "_"+m_iPage);
				pPageObj.SetActive(true);
			}

			// Button state follows the page landed on: left from 5 to 4 re-shows the right button,
			// 2 to 1 hides the left; right from 1 to 2 shows the left, 4 to 5 hides the right.
			if(m_iPage == 1)
			{
				m_pLeftBtn.SetActive(false);
			}
			else if(m_iPage == 4)
			{
				m_pRightBtn.SetActive(true);
			}
		}
		else if(m_pRightBtn == over)
		{
			if(m_iPage < 5)
			{
				pPageObj  = Find.FindChildObject(m_pPages, "_"+m_iPage);
				pPageObj.SetActive(false);
				++m_iPage;
				pPageObj  = Find.FindChildObject(m_pPages, "_"+m_iPage);
				pPageObj.SetActive(true);
			}
			
			if(m_iPage == 2)
			{
				m_pLeftBtn.SetActive(true);
			}
			else if(m_iPage == 5)
			{
				m_pRightBtn.SetActive(false);
			}
		}
	}
	protected override void OnVisible(bool Is)
	{
		if(Is)
		{
			UITransformAnimation pAnim = gameObject.GetComponentInChildren<UITransformAnimation>();
			pAnim.enabled = true;
		}
	}	
	
	void CheckBtn()
	{
	}
	
	/// <summary>
	/// Repeats the close-button path, so changes must be made in both.
	/// </summary>
	public void ForceClickBackBtn()
	{
		User pMy = m_pFW.GetMy();
		
		if(pMy.GetRunTutoStep() == define.eTutoStep.TUTO_STEP_0)
		{
		    pMy.SetRunTutoStep(define.eTutoStep.TUTO_STEP_1);
		                
			WebNetExtend pWebNet = m_pFW.GetWebNet();
			req_rungame_tuto_u_s kReq = req_rungame_tuto_u_s.GetInstance();
			kReq.m_pAccount    = Preference.GetAccountId();
			kReq.m_pPassword   = Preference.GetAccountPw();
			kReq.m_iTuto       = 1;
			pWebNet.Send_req_rungame_tuto_u_s(kReq);
			
		}
	
		//꺼진 페이지를 찾아서 다시 색 초기화
		GameObject pPageObj  = Find.FindChildObject(m_pPages, "_"+m_iPage);
		pPageObj.SetActive(false);
		
		m_iPage = 1;
		
		pPageObj = Find.FindChildObject(m_pPages, "_" + m_iPage);
		pPageObj.SetActive(true);
		SetVisible(false);
	}
	
	public void LockBackKey()
	{
		m_IsBackKeyLock = true;
	}
	public void UnlockBackKey()
	{
		m_IsBackKeyLock = false;
	}
	public bool IsLockBackKey()
	{
		return m_IsBackKeyLock;
	}
}
