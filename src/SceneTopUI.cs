/*
 * Drives the scene's top bar: four need bars with countdowns and heart-time state, the coin and
 * cash labels, the level and experience bar, a progress bar, a slide-down panel and a charge
 * button. Init looks up every child widget once and keys the need bars by define.eNeed in m_tBar,
 * so it must run before any other method. OnUpdate moves the baby profile's per-need seconds
 * forward once per whole second and redraws the bars while the UI is visible. UpdateContents does
 * a full redraw and puts the panel back up. OnRecv runs that full redraw for certain server
 * messages and stores the charge button flag that VisibleWindow and VisibleMoney read.
 */
using UnityEngine;

using System.Collections.Generic;			// List<>사용

public class SceneTopUI : UI {
	/// <summary>
	/// Bar tint for the normal countdown phase, with channels 0, 1 and about 0.75. RefreshNeedTime
	/// swaps it with the pure red HEART_TIME_COLOR below once a need's cycle has run out.
	/// </summary>
	private Color NO_HEART_TIME_COLOR = new Color(0f, 255f/255f, 0.7529412f);
	private Color HEART_TIME_COLOR = new Color(1f, 0f, 0f);

	//__SceneTopUI Element__________________________________________
	class GranulationProcessBar
	{
		public GameObject m_pContainer;
		public UISprite m_pBar;

		public bool IsVisible() { return m_pContainer.activeSelf; }
		/// <summary>
		/// SetActive is called only when the wanted state differs from activeSelf, so calling this
		/// again with the same value does nothing.
		/// </summary>
		public void SetVisible(bool Is) 
		{ 
			if(Is)
			{
				if(m_pContainer.activeSelf == false)
					m_pContainer.SetActive(Is);
			}
			else
			{
				if(m_pContainer.activeSelf == true)
					m_pContainer.SetActive(Is);
			}
		}
	}

	/// <summary>
	/// Holds the level and experience widgets that both RefreshExpAndLv overloads write.
	/// VisibleExpEffect also plays a scale tween on m_pExp.
	/// </summary>
	class ExpBar
	{
		public GameObject m_pContainer;
		public UISprite m_pBar;

		public UILabel m_pLv;
		public UILabel m_pExp;

		public bool IsVisible() { return m_pContainer.activeSelf; }
		public void SetVisible(bool Is) 
		{ 
			if(Is)
			{
				if(m_pContainer.activeSelf == false)
					m_pContainer.SetActive(true);
			}
			else
			{
				if(m_pContainer.activeSelf == true)
					m_pContainer.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Widgets of one need bar. Init builds four of them: SLEEP, MEAL, TOILET and CLEAN.
	/// RefreshNeedTime writes to all of their fields except m_pBackground.
	/// </summary>
	class BarElem
	{
		public GameObject m_pContainer;

		public UISprite m_pBackground;
		public UISprite m_pBar;

		public UILabel m_pLeftTime;			//다음 하트 받을 때까지 남은 시간 NO_HEART_TIME			
		public UILabel m_pHeartTime;		//하트 시간 HEART_TIME

		public GameObject m_pOnIcon;		//하트시간으로 들어갈때 활성화	
		public GameObject m_pOffIcon;		//하트 시간 아닐 때 활성화
	};

	//__Dictionary__________________________________________
	private Dictionary<define.eNeed, BarElem> m_tBar = new Dictionary<define.eNeed, BarElem>();
	
	//__Component__________________________________________
	private UILabel	m_pHeartCoin;
	private UILabel m_pCash;
	private GameObject m_pToggleBtn;
	private GameObject m_pChargeBtn;		//충전 버튼 - 코인 충전 시키는 UI 등장시킨다.
	

	//__Toggle__________________________________________
	private int		m_iHideFlag = 0;		// 1을 받으면 나온다.
	/// <summary>
	/// Local y of SpringLayer while the panel is up. m_fDownPos is its y while down, 360 units
	/// lower. m_IsDown records which of the two targets was set last.
	/// </summary>
	private float	m_fOriginPos = -180f;
	private float	m_fDownPos = -540f;
	private SpringPosition m_pSP;
	private bool	m_IsDown;

	//__AccumSec__________________________________________
	private float	m_fAccumSec;
	private float	m_fAccumSecForHappy;

	//__Exp__________________________________________
	private ExpBar	m_pExpBar = new ExpBar();

	//__Granulation__________________________________________
	private GranulationProcessBar m_pGranulationBar = new GranulationProcessBar();
	
	//__Open___________________________________________

	// UI상속 메소드
	public override void Init()
	{
		base.Init();

		// Component
		m_pHeartCoin		= Find.FindChildComponentLabel(gameObject, "HeartCoin");
		m_pCash				= Find.FindChildComponentLabel(gameObject, "Cash");
		
		// Cash label and charge button start hidden. VisibleWindow shows the charge button later,
		// and only when m_iHideFlag is 1.
		m_pCash.gameObject.SetActive(false);

		m_pToggleBtn  = Find.FindChildObject(gameObject, "ToggleBtn");
		m_pChargeBtn = Find.FindChildObject(gameObject, "ChargeBtn");

		m_pChargeBtn.SetActive(false);

		//__Exp__________________________________________
		m_pExpBar.m_pContainer	= Find.FindChildObject(gameObject, "ExpBar");
		m_pExpBar.m_pLv			= Find.FindChildComponentLabel(m_pExpBar.m_pContainer, "Lv");
		m_pExpBar.m_pExp		= Find.FindChildComponentLabel(m_pExpBar.m_pContainer, "Exp");
		m_pExpBar.m_pBar		= Find.FindChildComponentSprite(m_pExpBar.m_pContainer, "Bar");

		//_Granulation_________________________________________
		m_pGranulationBar.m_pContainer	= Find.FindChildObject(gameObject, "GranulationBar");
		m_pGranulationBar.m_pBar		= Find.FindChildComponentSprite(m_pGranulationBar.m_pContainer, "Bar");
		m_pGranulationBar.SetVisible(false);

		//__Bar_Renew__________________________________________
		BarElem	ptBarElem;

		// SLEEP
		ptBarElem = new BarElem();
		// Each BarElem goes into the dictionary before its fields are filled. This is fine because
		// the dictionary stores the reference, so the later assignments reach the same object.
		m_tBar.Add(define.eNeed.SLEEP, ptBarElem);

		ptBarElem.m_pContainer	= Find.FindChildObject(gameObject, "SleepBar");

		ptBarElem.m_pLeftTime	= Find.FindChildComponentLabel(ptBarElem.m_pContainer, "LeftTime");
		ptBarElem.m_pHeartTime	= Find.FindChildComponentLabel(ptBarElem.m_pContainer, "HeartTime");
		
		ptBarElem.m_pBackground = Find.FindChildComponentSprite(ptBarElem.m_pContainer, "Background");
		ptBarElem.m_pBar		= Find.FindChildComponentSprite(ptBarElem.m_pContainer, "Bar");

		ptBarElem.m_pOnIcon		= Find.FindChildObject(ptBarElem.m_pContainer, "OnIcon");
		ptBarElem.m_pOffIcon	= Find.FindChildObject(ptBarElem.m_pContainer, "OffIcon");

		// MEAL
		ptBarElem = new BarElem();
		m_tBar.Add(define.eNeed.MEAL, ptBarElem);

		ptBarElem.m_pContainer = Find.FindChildObject(gameObject, "HungryBar");

		ptBarElem.m_pLeftTime		= Find.FindChildComponentLabel(ptBarElem.m_pContainer, "LeftTime");
		ptBarElem.m_pHeartTime	= Find.FindChildComponentLabel(ptBarElem.m_pContainer, "HeartTime");
		
		ptBarElem.m_pBackground = Find.FindChildComponentSprite(ptBarElem.m_pContainer, "Background");
		ptBarElem.m_pBar		= Find.FindChildComponentSprite(ptBarElem.m_pContainer, "Bar");

		ptBarElem.m_pOnIcon		= Find.FindChildObject(ptBarElem.m_pContainer, "OnIcon");
		ptBarElem.m_pOffIcon	= Find.FindChildObject(ptBarElem.m_pContainer, "OffIcon");

		// EXCRET
		ptBarElem = new BarElem();
		m_tBar.Add(define.eNeed.TOILET, ptBarElem);

		ptBarElem.m_pContainer = Find.FindChildObject(gameObject, "ToiletBar");

		ptBarElem.m_pLeftTime	= Find.FindChildComponentLabel(ptBarElem.m_pContainer, "LeftTime");
		ptBarElem.m_pHeartTime	= Find.FindChildComponentLabel(ptBarElem.m_pContainer, "HeartTime");
		ptBarElem.m_pBackground = Find.FindChildComponentSprite(ptBarElem.m_pContainer, "Background");
		ptBarElem.m_pBar		= Find.FindChildComponentSprite(ptBarElem.m_pContainer, "Bar");

		ptBarElem.m_pOnIcon		= Find.FindChildObject(ptBarElem.m_pContainer, "OnIcon");
		ptBarElem.m_pOffIcon	= Find.FindChildObject(ptBarElem.m_pContainer, "OffIcon");
		
		// CLEAN
		ptBarElem = new BarElem();
		m_tBar.Add(define.eNeed.CLEAN, ptBarElem);

		ptBarElem.m_pContainer	= Find.FindChildObject(gameObject, "CleanBar");

		ptBarElem.m_pLeftTime	= Find.FindChildComponentLabel(ptBarElem.m_pContainer, "LeftTime");
		ptBarElem.m_pHeartTime	= Find.FindChildComponentLabel(ptBarElem.m_pContainer, "HeartTime");

		ptBarElem.m_pBackground = Find.FindChildComponentSprite(ptBarElem.m_pContainer, "Background");
		ptBarElem.m_pBar		= Find.FindChildComponentSprite(ptBarElem.m_pContainer, "Bar");

		ptBarElem.m_pOnIcon		= Find.FindChildObject(ptBarElem.m_pContainer, "OnIcon");
		ptBarElem.m_pOffIcon	= Find.FindChildObject(ptBarElem.m_pContainer, "OffIcon");
		
		// SpringPosition init
		m_pSP = Find.FindChildComponent(gameObject, "SpringLayer", typeof(SpringPosition)) as SpringPosition;

		//__Effect__________________________________________
		VisibleExpEffect(false);
		VisibleCoinEffect(false);
		for(int i = 0; i < 4; ++i)
			VisibleHeartTimeEffect((define.eNeed)i, false);
	}

	public override void ResetContents() {}

	/// <summary>
	/// Shows or hides the whole SpringLayer panel together with the charge button. Showing needs
	/// m_iHideFlag to be 1 before the button comes back, but hiding always removes it.
	/// </summary>
	public void VisibleWindow(bool Is)
	{
		GameObject pContainer = Find.FindChildObject(gameObject, "SpringLayer");

		if(Is)
		{
			if(pContainer.activeSelf == false)
				pContainer.SetActive(true);
		}
		else
		{
			if(pContainer.activeSelf == true)
				pContainer.SetActive(false);
		}

		// 충전 버튼 visible 처리
		pContainer = Find.FindChildObject(gameObject, "ChargeBtn");

		if(Is)
		{
			if(m_iHideFlag == 1)
			{
				if(pContainer.activeSelf == false)
					pContainer.SetActive(true);
			}
		}
		else
		{
			if(pContainer.activeSelf == true)
				pContainer.SetActive(false);
		}
	}

	//-----------------------------------------------------------------
	// Exp
	//-----------------------------------------------------------------
	public void VisibleExpBar(bool Is)
	{
		m_pExpBar.SetVisible(Is);
	}
	
	//-----------------------------------------------------------------
	// Money
	//-----------------------------------------------------------------
	
	//하트, 코인 visible
	public void VisibleMoney(bool Is)
	{
		GameObject pContainer = Find.FindChildObject(gameObject, "MoneyLayer");
		
		if(Is)
		{
			if(pContainer.activeSelf == false)
				pContainer.SetActive(true);
		}
		else
		{
			if(pContainer.activeSelf == true)
				pContainer.SetActive(false);
		}
		
		// m_iHideFlag == 0	=>	UI가 가려져야 한다. 
		// m_iHideFlag == 1	=>	UI가 보여줘야 한다.
		if(m_iHideFlag == 1)
		{
			pContainer.transform.GetChild(0).gameObject.SetActive(true);
			pContainer.transform.GetChild(5).gameObject.SetActive(true);
		}
		else
		{
			pContainer.transform.GetChild(0).gameObject.SetActive(false);
			pContainer.transform.GetChild(5).gameObject.SetActive(false);
		}
	}

	//경험치, 코인 개별 이펙트
	public void VisibleExpEffect(bool Is)
	{
		if(Is)
		{
			TweenScale pTS = m_pExpBar.m_pExp.gameObject.GetComponent<TweenScale>();
			if(pTS.enabled == false)
			{
				pTS.enabled = Is;
				
				pTS.ResetToBeginning();
				pTS.PlayForward();
			}
		}
		else
		{
			TweenScale pTS = m_pExpBar.m_pExp.gameObject.GetComponent<TweenScale>();
			if(pTS.enabled == true)
			{
				pTS.ResetToBeginning();
				pTS.enabled = Is;
			}
		}
	}

	public void VisibleCoinEffect(bool Is)
	{
		if(Is)
		{
			TweenScale pTS = m_pHeartCoin.gameObject.GetComponent<TweenScale>();
			if(pTS.enabled == false)
			{
				pTS.enabled = Is;

				pTS.ResetToBeginning();
				pTS.PlayForward();
			}
		}
		else
		{
			TweenScale pTS = m_pHeartCoin.gameObject.GetComponent<TweenScale>();
			if(pTS.enabled == true)
			{
				pTS.ResetToBeginning();
				pTS.enabled = Is;
			}
		}
	}

	//-----------------------------------------------------------------
	// Heart Time
	//-----------------------------------------------------------------
	public void VisibleHeartTimeEffect(define.eNeed e, bool Is)
	{
		if(Is)
		{
			// m_tBar[e] throws KeyNotFoundException for a need that Init did not register. The
			// cast to BarElem changes nothing, because the dictionary already holds that type.
			TweenScale pTS = ((BarElem)m_tBar[e]).m_pHeartTime.gameObject.GetComponent<TweenScale>();
			if(pTS.enabled == false)
			{
				pTS.enabled = Is;

				pTS.ResetToBeginning();
				pTS.PlayForward();
			}
		}
		else
		{
			TweenScale pTS = ((BarElem)m_tBar[e]).m_pHeartTime.gameObject.GetComponent<TweenScale>();
			if(pTS.enabled == true)
			{
				pTS.ResetToBeginning();
				pTS.enabled = Is;
			}
		}
	}

	//-----------------------------------------------------------------
	// Granulation
	//-----------------------------------------------------------------
	public void VisibleGranulationBar(bool Is)
	{
		m_pGranulationBar.SetVisible(Is);
	}

	/// <summary>
	/// fRate is passed through unchanged as the sprite's fill, where 0 is empty and 1 is full.
	/// </summary>
	public void RefresGranulationProgress(float fRate)
	{
		m_pGranulationBar.m_pBar.fillAmount = fRate;
	}
	
	//-----------------------------------------------------------------
	// Toggle
	//-----------------------------------------------------------------

	public bool IsDownToggle() {return m_IsDown;}

	/// <summary>
	/// Flips the panel between m_fOriginPos and m_fDownPos by changing the SpringPosition's target
	/// and enabling it, which animates the move. The Down and Up child icons are then switched to
	/// match the new m_IsDown.
	/// </summary>
	public void ToggleUpOrDown()
	{
		if(m_IsDown)
		{
			m_pSP.target.y = m_fOriginPos;
			m_pSP.enabled = true;
			m_IsDown = false;

			// m_IsDown was just set to false, so this test always takes the else branch and shows
			// the Down icon.
			if(m_IsDown)
			{
				Find.FindChildObject(m_pToggleBtn, "Down").SetActive(false);
				Find.FindChildObject(m_pToggleBtn, "Up").SetActive(true);
			}			
			else
			{
				Find.FindChildObject(m_pToggleBtn, "Down").SetActive(true);
				Find.FindChildObject(m_pToggleBtn, "Up").SetActive(false);
			}
		}
		else
		{
			m_pSP.target.y = m_fDownPos;
			m_pSP.enabled = true;
			m_IsDown = true;
			
			if(m_IsDown)
			{
				Find.FindChildObject(m_pToggleBtn, "Down").SetActive(false);
				Find.FindChildObject(m_pToggleBtn, "Up").SetActive(true);
			}			
			else
			{
				Find.FindChildObject(m_pToggleBtn, "Down").SetActive(true);
				Find.FindChildObject(m_pToggleBtn, "Up").SetActive(false);
			}
			
			

			// LeftSlotUI 혹은 RightSlotUI 혹은 ToySlotUI 혹은
			// 두개 동시에 보이면 스크롤이 불가능한 조건으로 바꾼다.
			if(UiMgr.ins.IsVisible(eUI.LeftSlotUI))
			{
				LeftSlotUI pUI = UiMgr.ins.Get(eUI.LeftSlotUI) as LeftSlotUI;

				if(pUI.IsFocusSlot())
				{
					pUI.ForceSlotFocus(-1);			// 강제로 슬롯에 대한 포커스X
				}
			}

			if(UiMgr.ins.IsVisible(eUI.RightSlotUI))
			{
				RightSlotUI pUI = UiMgr.ins.Get(eUI.RightSlotUI) as RightSlotUI;

				if(pUI.IsFocusSlot())
				{
					pUI.ForceSlotFocus(-1);			// 강제로 슬롯에 대한 포커스X
				}
			}

			if(UiMgr.ins.IsVisible(eUI.ToySlotUI))
			{
				ToySlotUI pUI = UiMgr.ins.Get(eUI.ToySlotUI) as ToySlotUI;

				if(pUI.IsFocusSlot())
				{
					pUI.ForceSlotFocus(-1);			// 강제로 슬롯에 대한 포커스X
				}
			}
		}
	}

	//-----------------------------------------------------------------
	// Update
	//-----------------------------------------------------------------
	protected override void OnUpdate(float dt)
	{
		// The four flow counters on the shared BabyProfile are advanced here and nowhere else in
		// this class. They keep rising even while this UI is hidden; only the redraw waits for
		// IsVisible.
		BabyProfile pBabyProfile = m_pFW.GetMy().GetBabyProfile();

		m_fAccumSec += dt;

		// A while loop, so a long frame counts every whole second it covers. For example, 0.7
		// carried over plus dt 2.5 gives 3.2, which means three ticks with 0.2 kept for the next
		// frame.
		while(m_fAccumSec >= 1f)
		{
			m_fAccumSec -= 1f;

			// 1초 지난 것 적용 
			pBabyProfile.m_lFlowAwakenSec++;
			pBabyProfile.m_lFlowCleanSec++;
			pBabyProfile.m_lFlowExcretSec++;
			pBabyProfile.m_lFlowMealSec++;
			
			if(IsVisible())
			{
				User pMy = m_pFW.GetMy();
				int iBabyAge = m_pFW.GetBabyAgeFromLv(pMy.GetLv());
				NeedTimeTable pNeedTimeTable = m_pFW.GetSave(define.eSave.NEEDTIME) as NeedTimeTable;
				
				NeedTimeTable.Profile pt = pNeedTimeTable.GetProfile(define.eNeed.CLEAN, iBabyAge);
				// The fixed indices into m_iAddHeartTime pair 3 with CLEAN, 0 with SLEEP, 1 with
				// MEAL and 2 with TOILET. UpdateContents uses the same pairing.
				RefreshNeedTime(m_tBar[define.eNeed.CLEAN], pBabyProfile.m_lFlowCleanSec, pBabyProfile.m_iAddHeartTime[3], pt);
				
				pt = pNeedTimeTable.GetProfile(define.eNeed.SLEEP, iBabyAge);
				RefreshNeedTime(m_tBar[define.eNeed.SLEEP], pBabyProfile.m_lFlowAwakenSec, pBabyProfile.m_iAddHeartTime[0], pt);
				
				pt = pNeedTimeTable.GetProfile(define.eNeed.MEAL, iBabyAge);
				RefreshNeedTime(m_tBar[define.eNeed.MEAL], pBabyProfile.m_lFlowMealSec, pBabyProfile.m_iAddHeartTime[1], pt);
				
				pt = pNeedTimeTable.GetProfile(define.eNeed.TOILET, iBabyAge);
				RefreshNeedTime(m_tBar[define.eNeed.TOILET], pBabyProfile.m_lFlowExcretSec, pBabyProfile.m_iAddHeartTime[2], pt);
			}
		}

		// Happy Time 적용
		m_fAccumSecForHappy += dt;

		// An if and not a while, so happiness drops by at most one per frame. It drops after every
		// 1728 accumulated seconds and is clamped at zero.
		if(m_fAccumSecForHappy >= 1728f)
		{
			m_fAccumSecForHappy -= 1728f;
			pBabyProfile.m_iHappy--;

			if(pBabyProfile.m_iHappy < 0)
				pBabyProfile.m_iHappy = 0;
		}
	}

	//-----------------------------------------------------------------
	// Refresh
	//-----------------------------------------------------------------
	public override void UpdateContents()
	{
		base.UpdateContents();

		User pMy = m_pFW.GetMy();
		BabyProfile pBabyProfile = pMy.GetBabyProfile();

		int iBabyAge = m_pFW.GetBabyAgeFromLv(pMy.GetLv());
		NeedTimeTable pNeedTimeTable = m_pFW.GetSave(define.eSave.NEEDTIME) as NeedTimeTable;
		

		// 1초마다 깎이는 것 SceneTopUI::OnUpdate()함수에서 처리
		NeedTimeTable.Profile pt = pNeedTimeTable.GetProfile(define.eNeed.CLEAN, iBabyAge); 
		RefreshNeedTime(m_tBar[define.eNeed.CLEAN], pBabyProfile.m_lFlowCleanSec, pBabyProfile.m_iAddHeartTime[3], pt);

		pt = pNeedTimeTable.GetProfile(define.eNeed.SLEEP, iBabyAge);
		RefreshNeedTime(m_tBar[define.eNeed.SLEEP], pBabyProfile.m_lFlowAwakenSec, pBabyProfile.m_iAddHeartTime[0], pt);
		
		pt = pNeedTimeTable.GetProfile(define.eNeed.MEAL, iBabyAge);
		RefreshNeedTime(m_tBar[define.eNeed.MEAL], pBabyProfile.m_lFlowMealSec, pBabyProfile.m_iAddHeartTime[1], pt);
		
		pt = pNeedTimeTable.GetProfile(define.eNeed.TOILET, iBabyAge);
		RefreshNeedTime(m_tBar[define.eNeed.TOILET], pBabyProfile.m_lFlowExcretSec, pBabyProfile.m_iAddHeartTime[2], pt);
		
		// heart, coin refresh
		RefreshMoneny();

		// heart time refresh
		RefreshHeartTime();

		// exp and lv refresh
		RefreshExpAndLv();

		// ToggleUI가 초기화 되면 다시 원위치 시켜놓자
		// MoveToy상황에서 버튼이 나타나는 버그 방지
		Vector3 pLocalPos = m_pSP.transform.localPosition;
		// Writes both the current position and the spring target. Without this the spring would
		// animate up from wherever the panel was, instead of starting at the top.
		pLocalPos.y = m_fOriginPos;
		m_pSP.transform.localPosition = pLocalPos;
		
		
		m_pSP.target.y = m_fOriginPos;
		m_pSP.enabled = true;
		m_IsDown = false;
		
		if(m_IsDown)
		{
			Find.FindChildObject(m_pToggleBtn, "Down").SetActive(false);
			Find.FindChildObject(m_pToggleBtn, "Up").SetActive(true);
		}			
		else
		{
			Find.FindChildObject(m_pToggleBtn, "Down").SetActive(true);
			Find.FindChildObject(m_pToggleBtn, "Up").SetActive(false);
		}
	}

	// 하트 + 코인 + 캐쉬
	public void RefreshMoneny()
	{
		User pMy = m_pFW.GetMy();

		int iCoin = pMy.GetCoin();

		if(iCoin < 10000000)
		{	
			m_pHeartCoin.text = Func.GetCommaNumber(iCoin);
		}
		else if(iCoin < 1000000000)
		{
			iCoin /= 1000;
			m_pHeartCoin.text = Func.GetCommaNumber(iCoin) + "K";
		}
		else
		{
			iCoin /= 1000000;
			m_pHeartCoin.text = Func.GetCommaNumber(iCoin) + "M";
		}

		m_pCash.text = Func.GetCommaNumber(pMy.GetCash());
	}

	//-----------------------------------------------------------------
	// Own Heart Time Refresh
	//-----------------------------------------------------------------
	public void RefreshHeartTime()
	{
		User pMy = m_pFW.GetMy();
		BabyProfile pBabyProfile = pMy.GetBabyProfile();
		int iBabyAge = m_pFW.GetBabyAgeFromLv(pMy.GetLv());
		NeedTimeTable pNeedTimeTable = m_pFW.GetSave(define.eSave.NEEDTIME) as NeedTimeTable;

		for(int i = 0; i < 4; i++)
		{
			define.eNeed e = (define.eNeed)i;
			
			NeedTimeTable.Profile pt = pNeedTimeTable.GetProfile(e, iBabyAge);
			
			int iMaxHeartTime = pt.fever + pBabyProfile.m_iAddHeartTime[(int)e];

			BarElem pBarElem = m_tBar[e];
			
			// 시간단위를 최대 2개만 표시할 수 있도록 함수를 만듦
			pBarElem.m_pHeartTime.text = Func.GetDayHourMinSecFromSec_Max2(iMaxHeartTime, ":", ":", ":", ":");
		}
	}

	//-----------------------------------------------------------------
	// Exp&Lv Refresh
	//-----------------------------------------------------------------
	public void RefreshExpAndLv()
	{
		User pMy = m_pFW.GetMy();

		//_Param________________________________________
		int iLv	= pMy.GetLv();
		int iExp = pMy.GetExp();

		m_pExpBar.m_pLv.text = iLv.ToString();

		ExpTable pExpTable = m_pFW.GetSave(define.eSave.EXP) as ExpTable;
		ExpTable.Profile pProfile = pExpTable.GetProfile(iLv);
		int iNeedExpForLvUp = (pProfile != null) ? pProfile.need_exp : 0;

		if(iLv > 1)
		{
			ExpTable.Profile pPrevProfile = pExpTable.GetProfile(iLv - 1);
			iExp -= pPrevProfile.need_exp;
			iNeedExpForLvUp -= pPrevProfile.need_exp;
		}

		// MAX LEVEL and a full bar are shown when the level has no table row, or when the user is
		// at or above define.MAX_LV with enough experience to level up. Otherwise the ratio is
		// shown.
		if(pProfile == null || (iExp >= iNeedExpForLvUp && iLv >= define.MAX_LV))
		{
			m_pExpBar.m_pExp.text = "MAX LEVEL";
			m_pExpBar.m_pBar.fillAmount = 1f;
		}
		else
		{
			m_pExpBar.m_pExp.text = Func.GetCommaNumber(iExp) + "/ " + Func.GetCommaNumber(iNeedExpForLvUp);
			m_pExpBar.m_pBar.fillAmount = (float)iExp / (float)iNeedExpForLvUp;
		}
	}

	/// <summary>
	/// Same calculation as the overload above, but it uses the level and experience passed in
	/// instead of the user's current values. This lets the bar be drawn for values that are not
	/// stored on the user.
	/// </summary>
	public void RefreshExpAndLv(int iLv, int iExp)
	{
		//_Param________________________________________
		int iExpRest = iExp;

		m_pExpBar.m_pLv.text = iLv.ToString();
		
		ExpTable pExpTable = m_pFW.GetSave(define.eSave.EXP) as ExpTable;
		ExpTable.Profile pProfile = pExpTable.GetProfile(iLv);
		int iNeedExpForLvUp = (pProfile != null) ? pProfile.need_exp : 0;

		if(iLv > 1)
		{
			ExpTable.Profile pPrevProfile = pExpTable.GetProfile(iLv - 1);
			iExpRest -= pPrevProfile.need_exp;
			iNeedExpForLvUp -= pPrevProfile.need_exp;
		}

		if(pProfile == null || (iExpRest >= iNeedExpForLvUp && iLv >= define.MAX_LV))
		{
			m_pExpBar.m_pExp.text = "MAX LEVEL";
			m_pExpBar.m_pBar.fillAmount = 1f;
		}
		else
		{
			m_pExpBar.m_pExp.text = Func.GetCommaNumber(iExpRest) + "/ " + Func.GetCommaNumber(iNeedExpForLvUp);
			m_pExpBar.m_pBar.fillAmount = (float)iExpRest / (float)iNeedExpForLvUp;
		}
	}

	//-----------------------------------------------------------------
	// Cycle Refresh
	//-----------------------------------------------------------------
	private void RefreshNeedTime(BarElem pElem, long lFlowSec, int iAddHeartTime, NeedTimeTable.Profile pf)
	{
		// 측정된 초가 cycle 시간 이하 일 때
		if(lFlowSec <= pf.cycle)
		{			
			int iRemain = pf.cycle - (int)lFlowSec;

			pElem.m_pLeftTime.text = Func.GetDayHourMinSecFromSec(iRemain, "d", "h", "m", "s");
			// The fraction is taken from remaining seconds over the cycle, so it goes from 1 at
			// the start of the cycle down to 0 when the cycle ends.
			pElem.m_pBar.fillAmount = (float)iRemain / pf.cycle;
			if(pElem.m_pLeftTime.gameObject.activeSelf == false)
				pElem.m_pLeftTime.gameObject.SetActive(true);
			
			// Bar Color Init
			pElem.m_pBar.color = NO_HEART_TIME_COLOR;

			// 하트 시간 표시
			pElem.m_pHeartTime.text = Func.GetDayHourMinSecFromSec_Max2(pf.fever + iAddHeartTime, "d", "h", "m", "s");

			// 하트 시간 아이콘 처리
			if(pElem.m_pOnIcon.activeSelf == false)
					pElem.m_pOnIcon.SetActive(true);
			
			if(pElem.m_pOffIcon.activeSelf == true)
					pElem.m_pOffIcon.SetActive(false);

			// 하트 시간 아이콘 트윈 해제
			TweenScale pTS = pElem.m_pOnIcon.GetComponent<TweenScale>();
			if(pTS.enabled == true)
			{		
				// Scale is put back to one before the tween is disabled, so the On icon does not
				// stay at a scale the tween left it at.
				pElem.m_pOnIcon.transform.localScale = Vector3.one;
				pTS.enabled = false;
			}
		}
		else	// 측정된 초가 cycle 시간을 초과했을 때 
		{
			// From here on lFlowSec counts seconds past the end of the cycle, and that is what
			// gets compared with the heart-time length.
			lFlowSec -= pf.cycle;

			// 하트 시간 초과 (하트 없는 상태)
			if(lFlowSec > pf.fever + iAddHeartTime)
			{
				pElem.m_pBar.fillAmount = 0;
				if(pElem.m_pLeftTime.gameObject.activeSelf == true)
					pElem.m_pLeftTime.gameObject.SetActive(false);
				
				// Bar Color Change
				pElem.m_pBar.color = HEART_TIME_COLOR;

				pElem.m_pHeartTime.text = Func.GetDayHourMinSecFromSec_Max2(0, "d", "h", "m", "s");

				// 하트 시간 아이콘 처리
				if(pElem.m_pOnIcon.activeSelf == true)
					pElem.m_pOnIcon.SetActive(false);
				
				if(pElem.m_pOffIcon.activeSelf == false)
					pElem.m_pOffIcon.SetActive(true);
			}
			else
			{
				int iRemain = pf.fever + iAddHeartTime - (int)lFlowSec;
				// The remaining time includes the bonus seconds, but it is divided by fever alone.
				pElem.m_pBar.fillAmount = (float)iRemain / pf.fever;

				if(pElem.m_pLeftTime.gameObject.activeSelf == true)
					pElem.m_pLeftTime.gameObject.SetActive(false);
				
				// Bar Color Change
				pElem.m_pBar.color = HEART_TIME_COLOR;

				pElem.m_pHeartTime.text = Func.GetDayHourMinSecFromSec_Max2(iRemain, "d", "h", "m", "s");

				// 하트 시간 아이콘 처리
				if(pElem.m_pOnIcon.activeSelf == false)
					pElem.m_pOnIcon.SetActive(true);
				
				if(pElem.m_pOffIcon.activeSelf == true)
					pElem.m_pOffIcon.SetActive(false);

				// 하트 시간 아이콘 트윈 시작
				TweenScale pTS = pElem.m_pOnIcon.GetComponent<TweenScale>();
				// The tween is only enabled here, not restarted. An icon that is already pulsing
				// keeps going without a jump on each one-second refresh.
				if(pTS.enabled == false)
				{			
					pTS.enabled = true;
				}
			}
		}
	}

	/// <summary>
	/// The toggle button always works. A charge button click is ignored while RightSlotUI is
	/// visible. Otherwise CashChargeUI is filled with UpdateContents before it is shown.
	/// </summary>
	public override void OnClick(GameObject over)
	{
		// ToggleBtn 누르면 위로 올라가거나, 내려가게 한다.(Left Bottom)
		if(over == m_pToggleBtn)
		{
			ToggleUpOrDown();
		}
		// 충전 버튼을 누르면 코인 충전 UI가 나온다. 
		else if(over == m_pChargeBtn)
		{
			if(IsOverlapBtn())
			{
				return;
			}

			UI pUI = UiMgr.ins.Get(eUI.CashChargeUI);

			pUI.UpdateContents();			
			pUI.SetVisible(true);
		}

	}

	public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
	{
		// Only group 1 is handled. The listed message numbers all cause a full UpdateContents, and
		// other numbers in the group are ignored.
		if(bGroup != 1)
			return;

		switch(bMsg)
		{
		case 17:
		case 19:
		case 23:
		case 25:
		case 237:
		case 239:
		case 5:
		case 33:
		case 113:
		case 145:
			UpdateContents();
			break;

		case 169:				// 충전버튼 Visible 처리
			{
				res_apple_btn_show_s_u pAppleRes = pRes as res_apple_btn_show_s_u;

				// m_iHideFlag is only overwritten when the response's result is 0. On any other
				// result the old flag stays in place for VisibleWindow and VisibleMoney.
				if((int)pAppleRes.m_eRes == 0)
				{
					m_iHideFlag = pAppleRes.m_iAdpopcorn;
				}
			}
			break;
		}
	}

	//-----------------------------------------------------------------
	// Overlap (충전 버튼)
	//-----------------------------------------------------------------
	public bool IsOverlapBtn()
	{
		// RightSlotUI
		UI pRight = UiMgr.ins.Get(eUI.RightSlotUI) as RightSlotUI;
		if(pRight.IsVisible())
		{
			return true;
		}
		return false;
	}
}
