/*
 * Plays an intro slideshow from children named _1, _2, ..., each fading in, and shows the Next
 * button half a second after each slide starts. Skipping, passing the last slide, or having
 * watched the prologue before leads to OnShowAll. OnShowAll records the prologue as watched, hides
 * this screen, and opens either the title screen's login or the agreement screen. The choice
 * depends on the stored account id and how long ago the last agreement was made.
 */
using UnityEngine;
using System.Collections.Generic;

public class IntroSceneUI : UI
{
	List<GameObject> mSlides = new List<GameObject>();
	int mCurSlide;
	
	GameObject mSkipAllButtonObj;
	GameObject mNextObj;
	
//add gamecenter-login 
	private bool m_IsGameCenterLogin;            //is gamecenter login
	public static IntroSceneUI ins;

	public override void Init()
	{
		base.Init();
		
		
		m_IsGameCenterLogin = false;

		ins = this;
		// Collects slides until the first missing number, starting each one hidden.
		int count = 1;
		while (true)
		{
			GameObject slide = Find.FindChildObject(gameObject, "_" + count);
			
			if (slide == null)
				break;
			
			slide.SetActive(false);
			
			mSlides.Add(slide);
			
			count++;
		}
		
		mSkipAllButtonObj = Find.FindChildObject(gameObject, "SkipAllButton");
		mNextObj = Find.FindChildObject(gameObject, "NextButton");

		mNextObj.SetActive(false);
	}
	
	public override void ResetContents()
	{
	}
	
	public override void UpdateContents()
	{
		base.UpdateContents();
		
		bool toCheckAgain = Preference.IsWatchedPrologue();

		if (toCheckAgain)
		{
			OnShowAll();
		}
		else
		{
			// -1 means no slide yet, so the first NextShow skips the fade-out and opens slide 0.
			mCurSlide = -1;
			NextShow();
		}
	}
	
	private void NextShow()
	{
		if (mCurSlide >= 0)
		{
			mNextObj.SetActive(false);
			// The previous slide fades to zero alpha but stays active.
			FadeCurSlide(false);
		}
		
		mCurSlide++;
		
		if (mCurSlide >= mSlides.Count)
		{
			OnShowAll();
		}
		else
		{
			mNextObj.SetActive(false);
			mSlides[mCurSlide].SetActive(true);
			FadeCurSlide(true);
			
			// Cancelling first keeps only the newest timer, so fast clicks can't make an older
			// timer show Next too early.
			this.CancelInvoke( "EnableSkip" );
			this.Invoke( "EnableSkip", 0.5f );
		}
	}
	
	private void EnableSkip()
	{
		// Ignores a timer that fires after the last slide has passed.
		if( mCurSlide >=mSlides.Count )
		{
			return;
		}
		
		if( mNextObj.activeInHierarchy == false )
			mNextObj.SetActive( true );
		
		mNextObj.SetActive( true );
	}
	
	private void FadeCurSlide(bool bFadeIn)
	{
		// Each slide needs a TweenAlpha; resetting before setting from/to makes the tween start
		// again from the new start value.
		TweenAlpha aAlpha = mSlides[mCurSlide].GetComponent<TweenAlpha>();
		
		aAlpha.ResetToBeginning();
		
		aAlpha.from = (bFadeIn) ? 0.0f : 1.0f;
		aAlpha.to = (bFadeIn) ? 1.0f : 0.0f;
		aAlpha.duration = 0.5f;
		
		aAlpha.PlayForward();
		aAlpha.enabled = true;
	}
	
	private void OnShowAll()
	{
		Preference.SetWatchedPrologue(true);

		SetVisible( false );

		string pAccountId = Preference.GetAccountId();
		
		//게스트로그인일때 아이디 패스워드 새로 발급해서 regedit을
		// txt로 바꿔서도 상용화 처음 프롤로그에서 게임센터 가입이 되도록 한다.
		if( Framework.ins.m_GuestLogin )
		{
			// Guest logins replace the stored account id and password with FileIOMgr data entries
			// 0 and 1.
			Preference.SetAccountId( FileIOMgr.ins.ParseData(0) );
			Preference.SetAccountPw( FileIOMgr.ins.ParseData(1) );

			Debug.Log("인트로 씬 게스트 정보: " + FileIOMgr.ins.ParseData(0) );
		}

		//2년 지나면 갱신여부
		bool bMustAgreeAgain = false;

		string lastDate = PlayerPrefs.GetString("LastAgreeDate");
		if (!string.IsNullOrEmpty(lastDate))
		{
			System.DateTime now = System.DateTime.Now;
			// The agreement expires after 730 days; for example, a date 800 days back sets
			// bMustAgreeAgain. An empty value never forces agreement.
			System.TimeSpan elapseSpan = now - System.DateTime.Parse(lastDate);

			if (elapseSpan.TotalDays >= 730)
				bMustAgreeAgain = true;
		}

		Debug.LogWarning("IntroSceneUI.OnShowAll bMustAgreeAgain = " + bMustAgreeAgain + ", pAccountId = " + pAccountId );
		
		// Goes straight to login only when the agreement is still valid and an account id is
		// stored; otherwise the agreement screen opens.
		if( false == bMustAgreeAgain && 0 < pAccountId.Length )
		{
			TitleSceneUI pNext = UiMgr.ins.Get( eUI.TitleSceneUI ) as TitleSceneUI;
			pNext.ResetContents();
			pNext.UpdateContents();

//add gamecenter-login
			if( Framework.ins.m_GuestLogin )
				pNext.OnLoginGuest();
			else
				pNext.OnClickLoginButton();
		}
		else
		{
			AgreeSceneUI pNext = UiMgr.ins.Get( eUI.AgreeSceneUI ) as AgreeSceneUI;
			pNext.ResetContents();
			pNext.UpdateContents();
			pNext.SetVisible( true );
		}
	}

    protected override void OnUpdate(float dt)
	{
	}
	
	public override void OnClick(GameObject over)
	{
		if (over == mSkipAllButtonObj)
			OnShowAll();
		else if (over == mNextObj)
			NextShow();
	}

	/// <summary>
	/// Returns the flag that Init clears.
	/// </summary>
	public bool GetGCLogin()	//gamecnter
	{
		return m_IsGameCenterLogin;
	}
}
