/*
 * Runs a shop screen that lists buyable items for the chosen tab and grade filter, shows details
 * of the selected one and starts a purchase. UpdateContents rebuilds the pooled list only when the
 * tab or grade filter differs from the last built state. It then picks a default selection and
 * calls RefreshItemInfo to fill the detail panel, price and buy button. OnClick routes every
 * button: tab and grade changes go through SetSelectedTab or the grade cycle and then
 * UpdateContents, while the buy button runs capacity and ownership checks before opening BuyBoxUI
 * or an advert. OnUpdate ticks the cooldown text once per second and drives hold-to-repeat on the
 * count buttons, and OnRecv refreshes currency and the advert flag from server replies; Init must
 * run first, since the other methods use the references it caches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static define;

public class ShopGranulationItemBuyUI : UI
{
	public static ShopGranulationItemBuyUI ins;

	/// <summary>
	/// Full-scale stat value: a gauge lights stars in proportion to stat / 100.
	/// </summary>
	const float MAX_STAT = 100f;

	/// <summary>
	/// One pooled row of the item list, built by CreateElem from the hidden template and reused
	/// across rebuilds.
	/// </summary>
	private class Elem
	{
		public GameObject				m_pContainer;
		public UISprite					m_pIcon;
		public UILabel					m_pName;
		public UILabel					m_pCoast;
		public UILabel					mHaveCountLabel;
		public GameObject				m_pForcus;
		/// <summary>
		/// Grade backgrounds collected as e_1, e_2 and so on; UpdateContents shows only the one
		/// whose list index equals the item's grade value, looking at the first five.
		/// </summary>
		public List<GameObject>			m_tBackground = new List<GameObject>();
		/// <summary>
		/// Item code shown by this row; -1 until UpdateContents fills it.
		/// </summary>
		public int						m_iItemCode = -1;
		public GameObject				m_pSlotLayer;
		public UILabel					m_pSlotNo;
	}

	/// <summary>
	/// Star row of one stat gauge; Init fills both lists in step, so index i in each belongs to the
	/// same star slot.
	/// </summary>
	private class GaugeElem
	{
		public GameObject				m_pContainer;
		/// <summary>
		/// Normal star images; the second list holds the images used for DIA-grade items.
		/// </summary>
		public List<GameObject>			m_tStar = new List<GameObject>();
		public List<GameObject>			m_tStar2 = new List<GameObject>(); //별모양 이미지 2
	}

	UILabel								m_pLeftCoin;
	UILabel								m_pLeftCash;
	GameObject							m_pCashSprite;
	UILabel								m_pIncCash;
	UISprite							m_pItemIcon;
	UILabel								m_pItemName;
	UILabel								m_pItemDesc;
	GameObject							m_pBuyBtn;

	GameObject							m_pBuyCountLayer;
	UILabel								m_pBuyCount;
	GameObject							m_pDecCountBtn;
	GameObject							m_pIncCountBtn;

	GameObject							m_pMiddleLayer;
	UILabel								m_pAddHeartTimeTitle;
	UILabel								m_pAddHeartTime;
	UILabel								mRecycleLabel;
	UILabel								mLimitLabel;
	
	GameObject							m_pMiddleLayer2;
	GameObject							m_pMiddleLayer3;
	GameObject							m_pTextLayer1;
	UILabel								m_pAddHappy;
	GameObject							m_pTextLayer2;
	UILabel								mOptionLabel;
	
	GaugeElem							m_pHealthGuage = new GaugeElem();
	GaugeElem							m_pIntGuage = new GaugeElem();
	GaugeElem							m_pCharmGuage = new GaugeElem();
	GaugeElem							m_pTenaGuage = new GaugeElem();

	GameObject							m_pGradeBtn;
	
	GameObject							m_pAdBtn;

	GameObject							m_pNoItemMark;
	UILabel								m_pCoolTime;

	GameObject							m_pScrollView;
	UITable								m_pTable;
	GameObject							m_pElemSrc;
	List<Elem>							m_tElem = new List<Elem>();
	/// <summary>
	/// Grade filter; NUM_OF_ITEMGRADE means every grade is listed.
	/// </summary>
	define.eItemGrade					m_eSelectedSort = eItemGrade.NORMAL;
	/// <summary>
	/// Selected tab index; -1 (after ResetContents) falls to the default branches, which list every
	/// shop type.
	/// </summary>
	int									m_iSelectedTab = -1;
	/// <summary>
	/// Tab and grade of the last built list; UpdateContents rebuilds only when either current value
	/// differs.
	/// </summary>
	int									m_iPrevSelectedTab = -1;
	/// <summary>
	/// Index into m_tElem of the selected row, or -1 for none; the count buttons and
	/// OnFinishLandatixAd index m_tElem with it directly.
	/// </summary>
	int									m_iSelectedElemIndex = -1;

	/// <summary>
	/// Quantity to buy, kept within 1..MAX_BUY_AND_SELL_COUNT by the count buttons and forced to 1
	/// for DIA items.
	/// </summary>
	int									m_iBuyCount = 1;
	/// <summary>
	/// Set from message 169; only the value 1 shows the increase-cash label, the advert button and
	/// the advert path for DIA items.
	/// </summary>
	public int							m_iHideFlag = 0;

	List<GameObject>					m_tTab = new List<GameObject>();

	/// <summary>
	/// Scroll view position and panel clip offset captured in Init and restored by
	/// RefreshOriginalScrollViewPos.
	/// </summary>
	Vector3								m_OriginalScrollViewLPos = Vector3.zero;
	Vector2								m_fScrollViewPanelOffset = Vector2.zero;

	/// <summary>
	/// Starts at NUM_OF_ITEMGRADE while m_eSelectedSort starts at NORMAL, so the first
	/// UpdateContents rebuilds.
	/// </summary>
	define.eItemGrade m_ePrevSelectedSort = define.eItemGrade.NUM_OF_ITEMGRADE;

	/// <summary>
	/// Hold-to-repeat state for the count buttons, set by the OnPress/OnRelease handlers and
	/// consumed in OnUpdate.
	/// </summary>
	bool								m_isPressInc = false;
	bool								m_isPressDec = false;
	/// <summary>
	/// Repeat interval and initial hold delay, in seconds.
	/// </summary>
	float								m_tCheckTime = 0.1f;
	float								m_StartTime = 0.5f;
	/// <summary>
	/// m_timeSpan2 counts how long a count button has been held, m_timeSpan the time since the last
	/// repeat.
	/// </summary>
	float								m_timeSpan = 0f;
	float								m_timeSpan2 = 0f;

	/// <summary>
	/// Time carried toward the next once-per-second cooldown refresh.
	/// </summary>
	float								m_fAccumSec = 0;

	public override void Init()
	{
		base.Init();

		{// init text pointer
			// Every reference is looked up by child name once; later methods assume these lookups
			// succeeded.
			m_pLeftCoin = Find.FindChildComponentLabel(base.gameObject, "LeftCoin");
			m_pLeftCash = Find.FindChildComponentLabel(base.gameObject, "LeftCash");
			m_pCashSprite = Find.FindChildObject(base.gameObject, "CashSprite");
			m_pIncCash = Find.FindChildComponentLabel(base.gameObject, "IncCash");
			m_pItemIcon = Find.FindChildComponentSprite(base.gameObject, "ItemIcon");
			m_pItemName = Find.FindChildComponentLabel(base.gameObject, "ItemName");
			m_pItemDesc = Find.FindChildComponentLabel(base.gameObject, "ItemDesc");
			m_pBuyBtn = Find.FindChildObject(base.gameObject, "BuyBtn");
			
			m_pBuyCount = Find.FindChildComponentLabel(base.gameObject, "BuyCount");
			m_pIncCountBtn = Find.FindChildObject(base.gameObject, "IncCountBtn");
			m_pDecCountBtn = Find.FindChildObject(base.gameObject, "DecCountBtn");
			m_pBuyCountLayer = Find.FindChildObject(base.gameObject, "BuyCountLayer");

			m_pNoItemMark = Find.FindChildObject(base.gameObject, "NoItemMark");	

			m_pCoolTime = Find.FindChildComponentLabel(base.gameObject, "CoolTime");
			
			{// item scroll data
				m_pScrollView = Find.FindChildObject(base.gameObject, "ScrollView");
				// The untouched scroll position and clip offset are recorded so a rebuild can snap
				// the list back to where it started.
				m_OriginalScrollViewLPos = m_pScrollView.transform.localPosition;
				m_fScrollViewPanelOffset = m_pScrollView.GetComponent<UIPanel>().clipOffset;
				
				m_pTable = Find.FindChildComponentTable(base.gameObject, "Table");
				m_pElemSrc = Find.FindChildObject(m_pTable.gameObject, "Elem");
				// The template stays inactive so it is never shown or laid out by the table;
				// CreateElem clones it.
				m_pElemSrc.SetActive(false);
			}

			{
				GameObject pTabs = Find.FindChildObject(base.gameObject, "Tabs");
				int iIndex = 1;
				// Tabs are collected as e_1, e_2 and so on until a name is missing, so list index
				// i is tab e_(i+1), and OnClick maps a click on it to tab index i.
				for(;;)
				{
					GameObject pTab = Find.FindChildObject(pTabs, "e_"+iIndex);
					if(null == pTab)break;

					m_tTab.Add(pTab);

					iIndex++;
				}
			}

			{
				m_pMiddleLayer = Find.FindChildObject(base.gameObject, "MiddleLayer");

				// Each gauge collects its star slots _1, _2 and so on until one is missing, adding
				// both foreground images per slot so the two lists stay the same length.
				m_pHealthGuage.m_pContainer = Find.FindChildObject(m_pMiddleLayer, "HealthGauge");
				int iIndex = 1;
				for(;;)
				{
					GameObject pTab = Find.FindChildObject(m_pHealthGuage.m_pContainer, "_"+iIndex);
					if(null == pTab)break;

					GameObject child = Find.FindChildObject(pTab, "Foreground");
					m_pHealthGuage.m_tStar.Add(child);

					child = Find.FindChildObject(pTab, "Foreground2");
					m_pHealthGuage.m_tStar2.Add(child);

					iIndex++;
				}

				m_pIntGuage.m_pContainer = Find.FindChildObject(m_pMiddleLayer, "IntGauge");
				for(iIndex=1;;++iIndex)
				{
					GameObject pTab = Find.FindChildObject(m_pIntGuage.m_pContainer, "_"+iIndex);
					if(null == pTab)break;

					GameObject child = Find.FindChildObject(pTab, "Foreground");
					m_pIntGuage.m_tStar.Add(child);

					child = Find.FindChildObject(pTab, "Foreground2");
					m_pIntGuage.m_tStar2.Add(child);
				}

				m_pCharmGuage.m_pContainer = Find.FindChildObject(m_pMiddleLayer, "CharmGauge");
				for(iIndex=1;;++iIndex)
				{
					GameObject pTab = Find.FindChildObject(m_pCharmGuage.m_pContainer, "_"+iIndex);
					if(null == pTab)break;

					GameObject child = Find.FindChildObject(pTab, "Foreground");
					m_pCharmGuage.m_tStar.Add(child);

					child = Find.FindChildObject(pTab, "Foreground2");
					m_pCharmGuage.m_tStar2.Add(child);
				}

				m_pTenaGuage.m_pContainer = Find.FindChildObject(m_pMiddleLayer, "TenaGauge");
				for(iIndex=1;;++iIndex)
				{
					GameObject pTab = Find.FindChildObject(m_pTenaGuage.m_pContainer, "_"+iIndex);
					if(null == pTab)break;

					GameObject child = Find.FindChildObject(pTab, "Foreground");
					m_pTenaGuage.m_tStar.Add(child);

					child = Find.FindChildObject(pTab, "Foreground2");
					m_pTenaGuage.m_tStar2.Add(child);					
				}

				m_pAddHeartTimeTitle = Find.FindChildComponentLabel(m_pMiddleLayer, "AddHeartTimeTitle");
				m_pAddHeartTime = Find.FindChildComponentLabel(m_pMiddleLayer, "AddHeartTime");
				mRecycleLabel = Find.FindChildComponentLabel(m_pMiddleLayer, "RecycleLabel");
				mLimitLabel = Find.FindChildComponentLabel(m_pMiddleLayer, "LimitLabel");
			}


			m_pMiddleLayer2 = Find.FindChildObject(base.gameObject, "MiddleLayer2");
			m_pMiddleLayer3 = Find.FindChildObject(base.gameObject, "MiddleLayer3");
			m_pTextLayer1 = Find.FindChildObject(m_pMiddleLayer2, "TextLayer1");
			m_pAddHappy = Find.FindChildComponentLabel(m_pTextLayer1, "AddHappy");
			m_pTextLayer2=Find.FindChildObject(m_pMiddleLayer2, "TextLayer2");
			mOptionLabel = Find.FindChildComponentLabel(m_pMiddleLayer2, "OptionLabel");
						
			m_pGradeBtn = Find.FindChildObject(base.gameObject, "GradeBtn");

			m_pAdBtn=Find.FindChildObject(base.gameObject, "AdViewBtn");
		}
	}

	public override void ResetContents()
	{
		// Tab and previous tab both become -1 and so match, but NORMAL against NUM_OF_ITEMGRADE
		// still differ, so the next UpdateContents rebuilds with no type filter.
		m_iSelectedTab = -1;
		m_iPrevSelectedTab = -1;
		m_iSelectedElemIndex = -1;
		m_eSelectedSort = eItemGrade.NORMAL;
		m_ePrevSelectedSort = eItemGrade.NUM_OF_ITEMGRADE;

		RefreshOriginalScrollViewPos();
	}

	// 스크롤 최하단으로 내려가는 스프링에 의하여 아이템이 클리핑되서
	// 밑으로 내려간 상태로 보여지는 부분 해결 처리
	public void RefreshOriginalScrollViewPos()
	{
		// A running spring would keep moving the panel after the reset, so it is turned off before
		// the position and clip offset are put back together.
		SpringPanel spring = m_pScrollView.GetComponent<SpringPanel>();
		if( null != spring && spring.enabled == true )
			spring.enabled = false;

		m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
		m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;
	}

	protected override void OnUpdate(float dt)
	{
		m_fAccumSec += dt;

		// Subtracting rather than zeroing keeps the leftover fraction, so refreshes stay on a
		// one-second cadence; e.g. 0.98 + 0.04 = 1.02 leaves 0.02.
		if(m_fAccumSec >= 1.0f)
		{
			m_fAccumSec -= 1.0f;

			// Only a valid selection gets its cooldown text refreshed.
			if(m_iSelectedElemIndex >= 0 && m_iSelectedElemIndex < m_tElem.Count)
			{
				User pUser = m_pFW.GetMy();

				Elem elem = m_tElem[m_iSelectedElemIndex];
				int icode = elem.m_iItemCode;
				// 광고 사용시간 표현
				ItemCoolTime pCoolTime = pUser.GetItemCoolTimeFrom( icode );
				// With no cooldown, the label is hidden only while the advert button is showing;
				// otherwise its state is left to RefreshItemInfo.
				if(null == pCoolTime)
				{
					if(true == m_pAdBtn.activeSelf)
						m_pCoolTime.gameObject.SetActive(false);
				}
				else
				{
					// The cooldown's remaining seconds are rewritten each second with the d, h, m
					// and s unit letters.
					string strLeftTime = Func.GetDayHourMinSecFromSec_Max2(pCoolTime.m_fLeftSec, "d", "h", "m", "s");
					m_pCoolTime.text = strLeftTime;
				}
			}
		}

		// Repeats start once the button has been held longer than m_StartTime (0.5 s) and then
		// fire OnClick roughly every m_tCheckTime (0.1 s); at 60 frames per second the first
		// repeat lands a little after 0.6 s of holding.
		if(m_isPressInc){
			m_timeSpan2 += dt;
			if(m_timeSpan2 > m_StartTime){

				m_timeSpan += dt;
				if(m_timeSpan > m_tCheckTime)
				{
					OnClick(m_pIncCountBtn);
					m_timeSpan = 0f;
				}
			}
		}

		// Same repeat for decreasing; m_timeSpan2 is shared by both buttons, and both release
		// handlers zero it.
		if(m_isPressDec){
			m_timeSpan2 += Time.deltaTime;
			if(m_timeSpan2 > m_StartTime){
				m_timeSpan += Time.deltaTime;
				if(m_timeSpan > m_tCheckTime)
				{
					OnClick(m_pDecCountBtn);
					m_timeSpan = 0f;
				}
			}
		}
	}

	/// <summary>
	/// Selecting the current tab again does nothing; otherwise the grade filter is reset to all
	/// grades and the previous sort is invalidated so the next UpdateContents rebuilds.
	/// </summary>
	public void SetSelectedTab(int iIndex)
	{
		if(iIndex == m_iSelectedTab)
			return;

		m_iPrevSelectedTab = m_iSelectedTab;
		m_iSelectedTab = iIndex;
		m_ePrevSelectedSort = define.eItemGrade.NUM_OF_ITEMGRADE;
		m_eSelectedSort = define.eItemGrade.NUM_OF_ITEMGRADE;
	}

	/// <summary>
	/// Like SetSelectedTab, but starts the new tab with the given grade filter; a call with the
	/// current tab leaves the grade unchanged as well.
	/// </summary>
	public void SetSelectedTabAndGrade(int iIndex, define.eItemGrade eig)
	{
		if(iIndex == m_iSelectedTab)
			return;

		m_iPrevSelectedTab = m_iSelectedTab;
		m_iSelectedTab = iIndex;
		m_ePrevSelectedSort = define.eItemGrade.NUM_OF_ITEMGRADE;
		m_eSelectedSort = eig;
	}

	/// <summary>
	/// Clones the hidden template under pParent and gathers the row's widgets by child name.
	/// </summary>
	private Elem CreateElem(GameObject pParent, string pName)
	{
		// The template is switched on only around the clone, so the copy starts active while the
		// template stays hidden.
		m_pElemSrc.SetActive(true);
		GameObject pNewObj = GameObject.Instantiate(m_pElemSrc) as GameObject;
		m_pElemSrc.SetActive(false);
		
		// Assigning transform.parent keeps the world position, so the local position, rotation and
		// scale are saved first and reapplied under the new parent.
		Vector3 vec = pNewObj.transform.localPosition;
		Quaternion rot = pNewObj.transform.localRotation;
		Vector3 scale = pNewObj.transform.localScale;
		
		pNewObj.transform.parent = pParent.transform;
		pNewObj.transform.localPosition = vec;
		pNewObj.transform.localRotation = rot;
		pNewObj.transform.localScale = scale;		
		
		pNewObj.name = pName;
		
		Elem pElem = new Elem();
		pElem.m_pContainer = pNewObj;
		
		pElem.m_pCoast = Find.FindChildComponentLabel(pNewObj, "Coast");
		pElem.mHaveCountLabel = Find.FindChildComponentLabel(pNewObj, "HaveCountLabel");
		pElem.m_pName = Find.FindChildComponentLabel(pNewObj, "Name");
		pElem.m_pIcon = Find.FindChildComponentSprite(pNewObj, "Icon");

		GameObject pSrc = Find.FindChildObject(pNewObj, "BackgroundLayer");
		int iIndex = 1;
		// Backgrounds e_1, e_2 and so on are collected until one is missing; UpdateContents
		// indexes the first five of them.
		for(;;)
		{
			GameObject pTmp = Find.FindChildObject(pSrc, "e_"+iIndex);
			if(null == pTmp)break;

			pElem.m_tBackground.Add(pTmp);
			
			iIndex++;
		}
		
		pElem.m_pForcus = Find.FindChildObject(pNewObj, "Forcus");

		pElem.m_pSlotLayer = Find.FindChildObject(pNewObj, "SlotNoLayer");
		pElem.m_pSlotNo = Find.FindChildComponentLabel(pElem.m_pSlotLayer, "no");

		return pElem;
	}

	public override void OnFinishLandatixAd()
	{
		// Opens the buy box for the selected row once the advert finishes; it indexes m_tElem
		// directly, so a valid selection is required. BuyBoxUI is reset, given code and count, and
		// updated before it is shown.
		Elem pElem = m_tElem[m_iSelectedElemIndex];
		BuyBoxUI pBuyBoxUI = UiMgr.ins.Get(eUI.BuyBoxUI) as BuyBoxUI;
		pBuyBoxUI.ResetContents();
		pBuyBoxUI.SetBuyInfo(pElem.m_iItemCode, m_iBuyCount);
		pBuyBoxUI.UpdateContents();
		pBuyBoxUI.SetVisible(true);
	}

	public override void UpdateContents()
	{
		base.UpdateContents();

		User pUser = m_pFW.GetMy();
		
		BabyProfile pBabyProfile = m_pFW.GetMy().GetBabyProfile();
		
		// The list is rebuilt only when the tab or grade filter changed; a row click keeps both
		// and only refreshes details.
		if(m_iSelectedTab != m_iPrevSelectedTab ||
		   m_eSelectedSort != m_ePrevSelectedSort)
		{
			// A rebuild drops the selection and count, and the scroll view returns to its original
			// place.
			m_iSelectedElemIndex = -1;
			m_iBuyCount = 1;

			RefreshOriginalScrollViewPos();
				
			switch(m_iSelectedTab)
			{
				//0:음식,  1:간식,  2:마실거리,  3:젖병
			case 0:	// 음식
			case 1:	// 간식
			case 2:	// 마실거리
			case 3:	// 젖병
				{
					// Tabs 0 to 3 show the quantity row and read the limit label under
					// MiddleLayer; other tabs hide the quantity row and use the label under
					// MiddleLayer2, matching the layer RefreshItemInfo shows for them.
					if(m_pBuyCountLayer.activeSelf == false)
					   m_pBuyCountLayer.SetActive(true);
					mLimitLabel = Find.FindChildComponentLabel(m_pMiddleLayer, "LimitLabel");
				}
				break;
			default:
				{
					if(m_pBuyCountLayer.activeSelf == true)
						m_pBuyCountLayer.SetActive(false);
					mLimitLabel = Find.FindChildComponentLabel(m_pMiddleLayer2, "LimitLabel");
				}
				break;
			}

			// Toggles are set with instant tweening and a forced active-sprite alpha, so the
			// highlight changes at once instead of fading.
			for(var i = 0; i < m_tTab.Count; ++i)
			{
				var pTab = m_tTab[i];
				if(i == m_iSelectedTab)
				{
					UIToggle pToggle = pTab.GetComponent<UIToggle>();
					pToggle.value = true;
					pToggle.instantTween = true;
					pToggle.activeSprite.alpha = 1;
				}
				else
				{
					UIToggle pToggle = pTab.GetComponent<UIToggle>();
					pToggle.value = false;
					pToggle.instantTween = true;
					pToggle.activeSprite.alpha = 0f;
				}
			}

			var pItemTable = m_pFW.GetSave(eSave.ITEM) as ItemTable;
			var pTable = m_pFW.GetSave(eSave.SHOP_GRANULATION_ITEM) as ShopGranulationItemTable;
			var pGranulTable = m_pFW.GetSave(eSave.GRANULATION_ITEM) as GranulationItemTable;
			var pDicIt = pTable.GetIterator();
			var pToyItemTable = m_pFW.GetSave(eSave.TOY_ITEM) as ToyItemTable;

			// Grade button children _0 to _5 act as the filter indicator; only the one whose
			// number equals the filter's enum value is shown.
			for(var i = 0; i <= 5; ++i)
			{
				var pButton = Find.FindChildObject(m_pGradeBtn, "_"+i);
				if(i == (int)m_eSelectedSort)
				{
					pButton.SetActive(true);
				}
				else
				{
					pButton.SetActive(false);
				}
			}
			
			List<int> arSorting = new List<int>();
			var iCount = 0;
			while(pDicIt.MoveNext())
			{
				ShopGranulationItemTable.Profile pPf = pDicIt.Current.Value;

				// Tab to shop type: tab 0 lists type 1, tab 1 lists 2, tab 2 lists 3, tab 3 lists
				// 0, tab 4 lists 4, and any other tab value lists every type.
				switch(m_iSelectedTab)
				{
					//0:음식,  1:간식,  2:마실거리,  3:젖병
				case 0:
					if(pPf.type != 1)continue;
					break;
				case 1:
					if(pPf.type != 2)continue;
					break;
				case 2:
					if(pPf.type != 3)continue;
					break;
				case 3:
					if(pPf.type != 0)continue;
					break;
				case 4:
					if(pPf.type != 4)continue;
					break;
				default:
					break;
				}
				
				ItemTable.Profile itemPf = pItemTable.GetProfile(pPf.code);

				// With a specific grade filter, items of that grade pass and DIA items always pass
				// as well.
				if(m_eSelectedSort != eItemGrade.NUM_OF_ITEMGRADE
				   && itemPf.grade != eItemGrade.DIA
				   && m_eSelectedSort != itemPf.grade)
					continue;

				// Toys tied to one sex are listed only when it matches the baby profile's sex;
				// NUM_OF_SEX marks a toy for either.
				ToyItemTable.Profile pToyItemPf = pToyItemTable.GetProfile(pPf.code);
					if(null != pToyItemPf)
					{
						if(pToyItemPf.sex != define.eSex.NUM_OF_SEX)
							if(pToyItemPf.sex != pBabyProfile.m_eSex)
								continue;
					}

				arSorting.Add(pPf.code);
			}
			
			// Order is grade, then granulation slot, then toy slot, then level range, then
			// non-deco before deco, then name. With all grades shown, grades ascend unless either
			// item is DIA, in which case the higher grade value comes first; with one grade
			// filter, the higher grade value comes first.
			arSorting.Sort(
					delegate(int nItemA, int nItemB)
					{
						ItemTable.Profile itemPfA = pItemTable.GetProfile(nItemA);
						ItemTable.Profile itemPfB = pItemTable.GetProfile(nItemB);
						if(m_eSelectedSort == eItemGrade.NUM_OF_ITEMGRADE)
						{
							if(itemPfA.grade == eItemGrade.DIA
								|| itemPfB.grade == eItemGrade.DIA)
							{
								if(itemPfA.grade < itemPfB.grade)
									return 1;
								if(itemPfA.grade > itemPfB.grade)
									return -1;
							}
							else
							{
								if(itemPfA.grade < itemPfB.grade)
									return -1;
								if(itemPfA.grade > itemPfB.grade)
									return 1;
							}
						}
						else
						{
							if(itemPfA.grade < itemPfB.grade)
								return 1;
							if(itemPfA.grade > itemPfB.grade)
								return -1;
						}

						// When both are granulation items, the lower slot comes first; for equal
						// slots other than 0 and 1, a non-recycle item comes before a recycle one.
						var pgiPfA = pGranulTable.GetProfile(nItemA);
						var pgiPfB = pGranulTable.GetProfile(nItemB);
						if(pgiPfA != null && pgiPfB != null)
						{
							if(pgiPfA.slot > pgiPfB.slot)
								return 1;
							if(pgiPfA.slot < pgiPfB.slot)
								return -1;

							if(pgiPfA.slot != 0 && pgiPfA.slot != 1)
							if(pgiPfA.recycle != pgiPfB.recycle)
							{
								if(pgiPfA.recycle == true)
									return 1;
								else
									return -1;
							}
						}

						var pPfA = pToyItemTable.GetProfile(nItemA);
						var pPfB = pToyItemTable.GetProfile(nItemB);
						if(pPfA != null && pPfB != null)
						{
							if(pPfA.slot > pPfB.slot)
								return 1;
							if(pPfA.slot < pPfB.slot)
								return -1;
						}

						// Each level range gets a case and a key: 0..9999 is case 0, 0..n is case
						// 1 keyed by n, m..9999 is case 3 keyed by m, m..n is case 2 keyed by m.
						// Lower case wins, then lower key; e.g. A at 0..12 (case 1) comes before B
						// at 6..9999 (case 3). Equal ranges fall through.
						if(itemPfA.min_lv != itemPfB.min_lv || itemPfA.max_lv != itemPfB.max_lv)
						{
							int iacase = 0;
							int ia = 0;
							if(itemPfA.min_lv == 0)
							{
								if(9999 == itemPfA.max_lv)
								{
									iacase = 0; // all lv
									ia = 0;
								}
								else
								{
									iacase = 1; // less than lv
									ia = itemPfA.max_lv;
								}
							}
							else
							{
								if(9999 == itemPfA.max_lv)
								{
									iacase = 3; // up lv
									ia = itemPfA.min_lv;
								}
								else
								{
									iacase = 2; // g to l
									ia = itemPfA.min_lv;
								}

							}

							int ibcase = 0;
							int ib = 0;
							if(itemPfB.min_lv == 0)
							{
								if(9999 == itemPfB.max_lv)
								{
									ibcase = 0; // all lv
									ib = 0;
								}
								else
								{
								ibcase = 1; // less than lv
								ib = itemPfB.max_lv;
								}

							}
							else
							{
								if(9999 == itemPfB.max_lv)
								{
									ibcase = 3; // up lv
									ib = itemPfB.min_lv;
								}
								else
								{
									ibcase = 2; // g to l
									ib = itemPfB.min_lv;
								}
							}

							if(iacase < ibcase)
								return -1;
							if(iacase > ibcase)
								return 1;

							if(ia > ib)
								return 1;
							if(ia < ib)
								return -1;
						}

						if((itemPfA.type == eItem.ITEM_DECO)
						   != (itemPfB.type == eItem.ITEM_DECO))
						{
							if(itemPfA.type == eItem.ITEM_DECO)
								return 1;
							if(itemPfB.type == eItem.ITEM_DECO)
								return -1;
						}

						// Final tie-break by name.
						return itemPfA.name.CompareTo(itemPfB.name);
					}
				);
			
			// Rows are reused from m_tElem in order and created only when the sorted list is
			// longer than the pool, so filled rows always sit at the front.
			for(var i = 0; i < arSorting.Count; ++i)
			{
				var nCode = arSorting[i];
				var itemPf = pItemTable.GetProfile(nCode);

				if(iCount >= m_tElem.Count)
				{
					m_tElem.Add(CreateElem(m_pTable.gameObject, "e_"+iCount));
				}
				var pElem = m_tElem[iCount++];

				pElem.m_pName.text = itemPf.name;
				pElem.m_pCoast.text = Func.GetCommaNumber(itemPf.purchase);
				
				if(true == pUser.IsExistItemFromInven(itemPf.code))
				{
					var pInvenItem = pUser.GetItemFromInven(itemPf.code);
					pElem.mHaveCountLabel.text = pInvenItem.m_sCount.ToString();
				}
				else
				{
					pElem.mHaveCountLabel.text = "0";
				}
				
				pElem.m_iItemCode = itemPf.code;
				
				// Only the background whose index equals the grade value is shown; values 0 to 4
				// are covered.
				for(var j = 0; j < 5; ++j)
				{
					if(j == (int)itemPf.grade)
					{
						pElem.m_tBackground[j].SetActive(true);
					}
					else
					{
						pElem.m_tBackground[j].SetActive(false);
					}
				}
				
				pElem.m_pForcus.SetActive(false);

				GranulationItemTable.Profile pgiPf = pGranulTable.GetProfile(itemPf.code);
				if(null == pgiPf)
				{
					pElem.m_pSlotLayer.SetActive(false);
				}
				else
				{
					// Granulation slot 0 is labelled 1 and slot 1 is labelled 2; other slots hide
					// the number.
					switch(pgiPf.slot)
					{
						case 0:
						{
							pElem.m_pSlotLayer.SetActive(true);
							pElem.m_pSlotNo.text = "1";
						}
							break;
						case 1:
						{
							pElem.m_pSlotLayer.SetActive(true);
							pElem.m_pSlotNo.text = "2";
						}
							break;
						default:
							pElem.m_pSlotLayer.SetActive(false);
							break;
					}
				}

				m_pFW.ChangeItemIcon(pElem.m_pIcon, itemPf.icon);
				pElem.m_pContainer.SetActive(true);

				// Every filled row is also added to m_pDiaItemLIst, which FindElemContainer
				// searches.
				m_pDiaItemLIst.Add(pElem);
			}
			
			// Pool rows past the new count are hidden rather than destroyed.
			for(var i = iCount; i < m_tElem.Count; ++i)
			{
				m_tElem[i].m_pContainer.SetActive(false);
			}

			// The grade filter is recorded here; the tab is recorded at the end of the method, on
			// every call.
			m_ePrevSelectedSort = m_eSelectedSort;

			// The table lays out the changed rows on its next update.
			m_pTable.repositionNow = true;
		}

		// Without a selection, the first row is chosen when any row is visible; because filled
		// rows sit at the front of the pool, index 0 is then a visible row.
		if(-1 == m_iSelectedElemIndex)
		{
			if(m_tElem.Count > 0)
			{
				int ave = 0;
				for(int i = 0; i < m_tElem.Count; ++i)
				{
					if(true == m_tElem[i].m_pContainer.activeSelf)
						ave++;
				}

				if(ave > 0)
				{
					m_iSelectedElemIndex = 0;
				}
				else
				{
					m_iSelectedElemIndex = -1;
				}

			}
			else
				m_iSelectedElemIndex = -1;
		}

		m_pLeftCoin.text = Func.GetCommaNumber(pUser.GetCoin());
		m_pLeftCash.text = Func.GetCommaNumber(pUser.GetCash());

		// Detail panel, price and buy button follow the selection, or are blanked when it is -1.
		RefreshItemInfo(m_iSelectedElemIndex);

		m_iPrevSelectedTab = m_iSelectedTab;
	}


	/// <summary>
	/// Rows filled by UpdateContents, searched by FindElemContainer.
	/// </summary>
	List<Elem>							m_pDiaItemLIst = new List<Elem>();
	/// <summary>
	/// Linear search that returns the container of the first row with the given code, or null when
	/// none matches.
	/// </summary>
	public GameObject FindElemContainer(int iItemCode)
	{
		int iCount = m_pDiaItemLIst.Count;
		for(int i = 0; i < iCount; ++i)
		{
			if (m_pDiaItemLIst[i].m_iItemCode == iItemCode)
				return m_pDiaItemLIst[i].m_pContainer;
		}

		return null;
	}

	/// <summary>
	/// Fills the detail area for the row at iSelectedElemIndex; an out-of-range index blanks it,
	/// disables buying and shows the no-item mark.
	/// </summary>
	private void RefreshItemInfo(int iSelectedElemIndex)
	{
		if(iSelectedElemIndex < 0 || iSelectedElemIndex >= m_tElem.Count )
		{
			m_pItemName.gameObject.SetActive(false);
			m_pItemDesc.gameObject.SetActive(false);
			m_pIncCash.gameObject.SetActive(false);
			m_pItemIcon.gameObject.SetActive(false);
			m_pBuyBtn.GetComponent<UIButton>().isEnabled = false;
			Find.FindChildObject(m_pBuyBtn, "Active").SetActive(false);
			Find.FindChildObject(m_pBuyBtn, "Deactive").SetActive(true);
			Find.FindChildComponentLabel( m_pBuyBtn, "Coin").text = "0";
			
			m_pBuyCountLayer.SetActive(false);
			m_pMiddleLayer.SetActive(false);
			m_pMiddleLayer2.SetActive(false);
			m_pMiddleLayer3.SetActive(false);

			m_pNoItemMark.SetActive(true);

			return;
		}

		if(m_pItemName.gameObject.activeSelf == false)
			m_pItemName.gameObject.SetActive(true);
		if(m_pItemDesc.gameObject.activeSelf == false)
			m_pItemDesc.gameObject.SetActive(true);
		if(m_pIncCash.gameObject.activeSelf == false)
			m_pIncCash.gameObject.SetActive(true);
		if(m_pItemIcon.gameObject.activeSelf == false)
			m_pItemIcon.gameObject.SetActive(true);

		m_pBuyBtn.GetComponent<UIButton>().isEnabled = true;
		Find.FindChildObject(m_pBuyBtn, "Active").SetActive(true);
		Find.FindChildObject(m_pBuyBtn, "Deactive").SetActive(false);
		m_pNoItemMark.SetActive(false);
		if(m_pBuyCountLayer.activeSelf == false)
			m_pBuyCountLayer.SetActive(true);

		// Tabs 0 to 3 use the stat layer MiddleLayer and other tabs MiddleLayer2; later steps
		// still switch these for items without granulation data and for playroom items.
		switch(m_iSelectedTab)
		{
			//0:음식,  1:간식,  2:마실거리,  3:젖병
		case 0:	// 음식
		case 1:	// 간식
		case 2:	// 마실거리
		case 3:	// 젖병
			{
				m_pMiddleLayer.SetActive(true);
				m_pMiddleLayer2.SetActive(false);
				m_pMiddleLayer3.SetActive(false);
			}
			break;
		default:
			{
				m_pMiddleLayer.SetActive(false);
				m_pMiddleLayer2.SetActive(true);
				m_pMiddleLayer3.SetActive(false);
			}
			break;
		}

		// Only the selected row keeps its focus frame.
		for(int i = 0; i < m_tElem.Count; ++i)
		{
			if(i == iSelectedElemIndex)
				continue;
			
			Elem pElem = m_tElem[i];
			pElem.m_pForcus.SetActive(false);
		}
			
		Elem pCurElem = m_tElem[iSelectedElemIndex];
		pCurElem.m_pForcus.SetActive(true);
		
		int iCode = pCurElem.m_iItemCode;
		
		User pUser = m_pFW.GetMy();
		
		// The selected row's owned count is refreshed from the inventory; a row whose item is no
		// longer held keeps its old text.
		if(true == pUser.IsExistItemFromInven(iCode))
		{
			InvenItem pItem = pUser.GetItemFromInven(iCode);
			pCurElem.mHaveCountLabel.text = pItem.m_sCount.ToString();
		}

		Text pText = m_pFW.GetText();
		
		var pItemTable = m_pFW.GetSave(eSave.ITEM) as ItemTable;
		var pItemPf = pItemTable.GetProfile(iCode);
		if(null == pItemPf)
		{
			Debug.LogError("if(null == pItemPf)");
			return;
		}

		// Codes 30020 to 30023 always show the min~max range; other items show a lower bound when
		// min_lv is above 0, else an upper bound when max_lv is below 9999, and nothing for
		// 0..9999.
		if(pItemPf.code >= 30020 && pItemPf.code <= 30023)
		{
			mLimitLabel.gameObject.SetActive(true);
			mLimitLabel.text = pItemPf.min_lv.ToString() + "~" + pItemPf.max_lv.ToString() + "개월";
		}
		else
		{
			if(pItemPf.min_lv > 0)
			{
				mLimitLabel.gameObject.SetActive(true);
				mLimitLabel.text = pItemPf.min_lv.ToString() + "개월 이상";
			}
			else if(pItemPf.max_lv < 9999)
			{
				mLimitLabel.gameObject.SetActive(true);
				mLimitLabel.text = pItemPf.max_lv.ToString() + "개월 이하";
			}
			else
				mLimitLabel.gameObject.SetActive(false);
		}
		
		m_pItemName.text = pItemPf.name;
		m_pItemDesc.text = pItemPf.desc;

		// The cash bonus shows only for a positive add_cash while m_iHideFlag is 1.
		if (pItemPf.add_cash > 0 && this.m_iHideFlag == 1) {
			this.m_pIncCash.gameObject.SetActive(true);
			this.m_pIncCash.text = "+" + Func.GetCommaNumber(pItemPf.add_cash);
		}
		else
			this.m_pIncCash.gameObject.SetActive(false);

		m_pBuyCount.text = m_iBuyCount.ToString();

		var pGranulTable = m_pFW.GetSave(eSave.GRANULATION_ITEM) as GranulationItemTable;
		var pGranulPf = pGranulTable.GetProfile(pItemPf.code);
		if(null == pGranulPf)
		{
			m_pAddHeartTimeTitle.gameObject.SetActive(false);
			m_pAddHeartTime.gameObject.SetActive(false);

			mRecycleLabel.gameObject.SetActive(false);
		}
		else
		{
			// A zero or negative time hides the heart time; otherwise the seconds are formatted
			// with the localized day, hour, minute and second words.
			if(pGranulPf.time <= 0)
			{
				m_pAddHeartTimeTitle.gameObject.SetActive(false);
				m_pAddHeartTime.gameObject.SetActive(false);
			}
			else
			{
				m_pAddHeartTimeTitle.gameObject.SetActive(true);
				m_pAddHeartTime.gameObject.SetActive(true);

				m_pAddHeartTime.text = Func.GetDayHourMinSecFromSec((long)pGranulPf.time, pText.m_Text.DAY, pText.m_Text.HOUR, pText.m_Text.MINUTE, pText.m_Text.SECOND);
			}

			if(pGranulPf.recycle)
			{
				mRecycleLabel.gameObject.SetActive(true);
			}
			else
			{
				mRecycleLabel.gameObject.SetActive(false);
			}
		}

		var pToyItemTable = m_pFW.GetSave(eSave.TOY_ITEM) as ToyItemTable;
		var pToyItemPf = pToyItemTable.GetProfile(pItemPf.code);
		if(null == pToyItemPf)
		{
			m_pTextLayer1.SetActive(false);
			mOptionLabel.gameObject.SetActive(false);
		}
		else
		{
			// The option label shows only for toy codes 50040–50043, 50050–50053, 50060–50063 and
			// 50070–50073.
			mOptionLabel.gameObject.SetActive(
				(50040 <= pItemPf.code && pItemPf.code <= 50043)
				|| (50050 <= pItemPf.code && pItemPf.code <= 50053)
				|| (50060 <= pItemPf.code && pItemPf.code <= 50063)
				|| (50070 <= pItemPf.code && pItemPf.code <= 50073));

			m_pTextLayer1.SetActive(true);
			m_pAddHappy.text = "+"+pToyItemPf.happy;
		}
		
		m_pFW.ChangeItemIcon(m_pItemIcon, pItemPf.icon);

		// Without a granulation profile the stat layer is hidden even on tabs 0 to 3.
		if(null == pGranulPf)
		{
			m_pMiddleLayer.SetActive(false);
		}
		else
		{	
			m_pMiddleLayer.SetActive(true);

			int iStarNum;
			// Stars with indices 0 through iStarNum are lit; for 5 stars and health 40, iStarNum =
			// (int)(5 * 40 / 100) = 2, so three stars light. DIA items use the second star images.
			iStarNum = (int)(((float)(m_pHealthGuage.m_tStar.Count) * ((float)pGranulPf.health/MAX_STAT)));
			for(int i = 0; i < m_pHealthGuage.m_tStar.Count; ++i)
			{
				m_pHealthGuage.m_tStar[i].SetActive(false);
				m_pHealthGuage.m_tStar2[i].SetActive(false);
				
				if(i <= iStarNum)
				{
					if(pItemPf.grade == define.eItemGrade.DIA)
						m_pHealthGuage.m_tStar2[i].SetActive(true);
					else
						m_pHealthGuage.m_tStar[i].SetActive(true);
				}
			}
			
			iStarNum = (int)(((float)(m_pIntGuage.m_tStar.Count) * ((float)pGranulPf.intel/MAX_STAT)));
			for(int i = 0; i < m_pIntGuage.m_tStar.Count; ++i)
			{
				m_pIntGuage.m_tStar[i].SetActive(false);
				m_pIntGuage.m_tStar2[i].SetActive(false);
				
				if(i <= iStarNum)
				{
					if(pItemPf.grade == define.eItemGrade.DIA)
						m_pIntGuage.m_tStar2[i].SetActive(true);
					else
						m_pIntGuage.m_tStar[i].SetActive(true);
				}
			}
			
			iStarNum = (int)(((float)(m_pCharmGuage.m_tStar.Count) * ((float)pGranulPf.charm/MAX_STAT)));
			for(int i = 0; i < m_pCharmGuage.m_tStar.Count; ++i)
			{
				m_pCharmGuage.m_tStar[i].SetActive(false);
				m_pCharmGuage.m_tStar2[i].SetActive(false);
				
				if(i <= iStarNum)
				{
					if(pItemPf.grade == define.eItemGrade.DIA)
						m_pCharmGuage.m_tStar2[i].SetActive(true);
					else
						m_pCharmGuage.m_tStar[i].SetActive(true);
				}
			}
			
			iStarNum = (int)(((float)(m_pTenaGuage.m_tStar.Count) * ((float)pGranulPf.ten/MAX_STAT)));
			for(int i = 0; i < m_pTenaGuage.m_tStar.Count; ++i)
			{
				m_pTenaGuage.m_tStar[i].SetActive(false);
				m_pTenaGuage.m_tStar2[i].SetActive(false);
				
				if(i <= iStarNum)
				{
					if(pItemPf.grade == define.eItemGrade.DIA)
						m_pTenaGuage.m_tStar2[i].SetActive(true);
					else
						m_pTenaGuage.m_tStar[i].SetActive(true);
				}
			}
		}
		
		// Price is count times unit price; e.g. 3 × 1,200 shows 3,600.
		UILabel pPriceLabel = Find.FindChildComponentLabel( m_pBuyBtn, "Coin");
		pPriceLabel.text = Func.GetCommaNumber(m_iBuyCount*pItemPf.purchase);
		pPriceLabel.color = new Color(0.39607844f, 0.39607844f, 0.39607844f);
		m_pBuyBtn.GetComponent<UIButton>().isEnabled = true;
		Find.FindChildObject(m_pBuyBtn, "Active").SetActive(true);
		Find.FindChildObject(m_pBuyBtn, "Deactive").SetActive(false);

		// With the advert flag set, DIA items show the advert button; a buy-category cooldown
		// shows its time, which OnUpdate then ticks, and disables buying.
		if(pItemPf.grade == define.eItemGrade.DIA && m_iHideFlag == 1)
		{
			m_pAdBtn.SetActive(true);

			ItemCoolTime pCoolTime = pUser.GetItemCoolTimeFrom(iCode);
			if(null == pCoolTime)
			{
				m_pCoolTime.gameObject.SetActive(false);
			}
			else
			{
				if(pCoolTime.m_eIcc == eItemCooltimeCategory.ITEMCOOL_BUY)
				{
					m_pCoolTime.gameObject.SetActive(true);

					m_pBuyBtn.GetComponent<UIButton>().isEnabled = false;
					Find.FindChildObject(m_pBuyBtn, "Active").SetActive(false);
					Find.FindChildObject(m_pBuyBtn, "Deactive").SetActive(true);
				}
				else
				{
					m_pCoolTime.gameObject.SetActive(false);
				}
			}
		}
		else
		{
			m_pAdBtn.SetActive(false);
			m_pCoolTime.gameObject.SetActive(false);
		}

		{// 놀이방 동기화 되는 경우를 위한 처리
			// Playroom deco items override the layers chosen above: stats are hidden, MiddleLayer2
			// and MiddleLayer3 are shown and the quantity row is hidden; OnClick also refuses
			// buying one already owned.
			PlayRoomDecoItemTable pTable = m_pFW.GetSave(eSave.PLAYROOM_DECO_ITEM) as PlayRoomDecoItemTable;
			PlayRoomDecoItemTable.Profile pPf = pTable.GetProfile(iCode);
			if(null != pPf)
			{
				m_pMiddleLayer.SetActive(false);
				m_pMiddleLayer2.SetActive(true);
				m_pMiddleLayer3.SetActive(true);

				m_pBuyCountLayer.SetActive(false);

				m_pTextLayer2.SetActive(true);
			}
			else
				m_pTextLayer2.SetActive(false);
		}
	}
	
	/// <summary>
	/// Routes clicks by reference: buy, increase, decrease and grade buttons first, then tabs, then
	/// list rows.
	/// </summary>
	public override void OnClick(GameObject over)
	{
		Debug.Log("onclick obj : "+over);

		if(over == m_pBuyBtn)
		{
			// Buying needs a valid selection.
			if(m_iSelectedElemIndex < 0 || m_iSelectedElemIndex >= m_tElem.Count)
				return;
			User pUser = m_pFW.GetMy();
			Text pText = m_pFW.GetText();
			Elem pCurElem = m_tElem[m_iSelectedElemIndex];
			var pItemTable = m_pFW.GetSave(eSave.ITEM) as ItemTable;
			ItemTable.Profile pItemPf = pItemTable.GetProfile(pCurElem.m_iItemCode);

			// For fridge items, every positive inventory count of fridge items is summed, and
			// capacity is the default plus the total bought through upgrades; e.g. 28 held with
			// capacity 30 rejects buying 3, since 31 > 30.
			if(pItemPf.refrigator == true)
			{
				int sum = 0;
				Dictionary<int, InvenItem>.Enumerator iter = pUser.GetInven().GetEnumerator();
				while(iter.MoveNext())
				{
					var pInvenItem = iter.Current.Value;
					if(pInvenItem.m_sCount <= 0)
						continue;
					
					var pIpf = pItemTable.GetProfile(pInvenItem.m_iCode);
					if(false == pIpf.refrigator)
						continue;
					
					sum += pInvenItem.m_sCount;
				}
				
				const int REFRI_CONST_DEFAULT_CAPACITY = define.DEFAULT_REFRI_CAPACITY;
				int iTotalRefriCapacity = REFRI_CONST_DEFAULT_CAPACITY;

				var pCapacityCoastTable = m_pFW.GetSave(eSave.REFRI_CAPACITY_COAST) as RefriCapacityCoastTable;
				int iRefriCapacityBuyCount = pUser.GetRefriCapacityBuyCount();
				iTotalRefriCapacity += pCapacityCoastTable.GetTotalCapacity(iRefriCapacityBuyCount);

				if(sum + m_iBuyCount > iTotalRefriCapacity)
				{
					m_pFW.PopAlertMsgBox(pText.m_Text.LACK_REFRI_CAPACITY, 
										 AlertMsgBoxUI.eBtnType.OK,(delegate(){
																	UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false);
						
						}),null);
					return;
				}
			}
			
			var pPlayRoomDecoItemTable = m_pFW.GetSave(eSave.PLAYROOM_DECO_ITEM) as PlayRoomDecoItemTable;
			var pPlayRoomDecoItemProfile = pPlayRoomDecoItemTable.GetProfile(pCurElem.m_iItemCode);
			// A playroom deco item already in the inventory cannot be bought again.
			if(null != pPlayRoomDecoItemProfile)
			{
				int iItemCount = pUser.GetItemCountFromInven(pCurElem.m_iItemCode);
				if( iItemCount > 0 )
				{
					m_pFW.PopAlertMsgBox(
						pText.m_Text.CHECK_PLAYROOM_YOO_OWN_ITEM, 
						AlertMsgBoxUI.eBtnType.OK,( 
						delegate()
						{
							UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false);
						}),
						null);

					return;
				}
			}
			
			// With the advert flag on, DIA items are unlocked by an advert rather than paid for;
			// guest accounts are asked to link an account first. The buy box opens later from
			// OnFinishLandatixAd.
			if(pItemPf.grade == eItemGrade.DIA && m_iHideFlag == 1)
			{
				if ( Framework.ins.m_GuestLogin )
				{
					MsgBoxUI.ins.SetBtnTitleText(m_pFW.GetText().m_Text.BUTTON_TEXT_INTERLOCK );
					m_pFW.PopMsgBox("dorsato 적립금은\n계정 연동 후에만,\n적립 및 사용 가능합니다." ,MsgBoxUI.eBtnType.OK_AND_CANCEL_BTN_TEXT , (delegate ()
					{
						UiMgr.ins.SetVisible(eUI.CashChargeUI, false);
						UiMgr.ins.SetVisible(eUI.AccountMessegeUI, true);
						MsgBoxUI.ins.SetVisible(false);
					}) , (delegate()
					{
						MsgBoxUI.ins.SetVisible(false);
					}));	
				}
				else
				{
					LandatixAd ad = new LandatixAd();
					ad.Show( pItemPf.ad_url );
				}
			}
			else
			{
				BuyBoxUI pBuyBoxUI = UiMgr.ins.Get(eUI.BuyBoxUI) as BuyBoxUI;
				pBuyBoxUI.ResetContents();
				pBuyBoxUI.SetBuyInfo(pCurElem.m_iItemCode, m_iBuyCount);
				pBuyBoxUI.UpdateContents();
				pBuyBoxUI.SetVisible(true);
			}
		}
		else if(over == m_pIncCountBtn)
		{
			// The count is capped at MAX_BUY_AND_SELL_COUNT and forced back to 1 for DIA items;
			// indexing m_tElem here requires a valid selection.
			m_iBuyCount++;
			if(m_iBuyCount > define.MAX_BUY_AND_SELL_COUNT)
				m_iBuyCount = define.MAX_BUY_AND_SELL_COUNT;

			{
				Elem pCurElem = m_tElem[m_iSelectedElemIndex];
				int iCode = pCurElem.m_iItemCode;
				var pItemTable = m_pFW.GetSave(eSave.ITEM) as ItemTable;
				var pItemPf = pItemTable.GetProfile(iCode);
				
				if(pItemPf.grade == define.eItemGrade.DIA)
				{
					m_iBuyCount = 1;
				}
				
				m_pBuyCount.text = m_iBuyCount.ToString();
				
				UILabel pPriceLabel = Find.FindChildComponentLabel( m_pBuyBtn, "Coin");
				pPriceLabel.text = Func.GetCommaNumber(m_iBuyCount*pItemPf.purchase);

				User pUser = m_pFW.GetMy();
				pPriceLabel.color = new Color(0.39607844f, 0.39607844f, 0.39607844f);

				m_pBuyBtn.GetComponent<UIButton>().isEnabled = true;
				Find.FindChildObject(m_pBuyBtn, "Active").SetActive(true);
				Find.FindChildObject(m_pBuyBtn, "Deactive").SetActive(false);

				// The buy button is re-enabled and then disabled again if the item is on a buy
				// cooldown, matching RefreshItemInfo.
				User pUser2 = m_pFW.GetMy();
				ItemCoolTime pCoolTime = pUser2.GetItemCoolTimeFrom(iCode);
				if(null != pCoolTime)
				{
					if(pCoolTime.m_eIcc == eItemCooltimeCategory.ITEMCOOL_BUY)
					{
						m_pBuyBtn.GetComponent<UIButton>().isEnabled = false;
						Find.FindChildObject(m_pBuyBtn, "Active").SetActive(false);
						Find.FindChildObject(m_pBuyBtn, "Deactive").SetActive(true);
					}
				}
			}
		}
		else if(over == m_pDecCountBtn)
		{
			// Same as increasing, with a floor of 1.
			m_iBuyCount--;
			if(m_iBuyCount < 1)
				m_iBuyCount = 1;

			{
				Elem pCurElem = m_tElem[m_iSelectedElemIndex];
				int iCode = pCurElem.m_iItemCode;
				var pItemTable = m_pFW.GetSave(eSave.ITEM) as ItemTable;
				var pItemPf = pItemTable.GetProfile(iCode);
				
				if(pItemPf.grade == define.eItemGrade.DIA)
				{
					m_iBuyCount = 1;
				}

				m_pBuyCount.text = m_iBuyCount.ToString();
				
				UILabel pPriceLabel = Find.FindChildComponentLabel( m_pBuyBtn, "Coin");
				pPriceLabel.text = Func.GetCommaNumber(m_iBuyCount*pItemPf.purchase);
				
				User pUser = m_pFW.GetMy();
				pPriceLabel.color = new Color(0.39607844f, 0.39607844f, 0.39607844f);

				m_pBuyBtn.GetComponent<UIButton>().isEnabled = true;
				Find.FindChildObject(m_pBuyBtn, "Active").SetActive(true);
				Find.FindChildObject(m_pBuyBtn, "Deactive").SetActive(false);

				User pUser2 = m_pFW.GetMy();
				ItemCoolTime pCoolTime = pUser2.GetItemCoolTimeFrom(iCode);
				if(null != pCoolTime)
				{
					if(pCoolTime.m_eIcc == eItemCooltimeCategory.ITEMCOOL_BUY)
					{
						m_pBuyBtn.GetComponent<UIButton>().isEnabled = false;
						Find.FindChildObject(m_pBuyBtn, "Active").SetActive(false);
						Find.FindChildObject(m_pBuyBtn, "Deactive").SetActive(true);
					}
				}
			}
		}
		else if(over == m_pGradeBtn)
		{
			// Each press steps the grade filter: NUM_OF_ITEMGRADE (all) goes to NORMAL, otherwise
			// the enum value grows by one; UpdateContents then rebuilds because the filter differs
			// from the last built one.
			if(m_eSelectedSort == eItemGrade.NUM_OF_ITEMGRADE)
			{
				m_eSelectedSort = eItemGrade.NORMAL;
			}
			else
			{
				int index = (int)m_eSelectedSort+1;
				m_eSelectedSort = (eItemGrade)index;
			}
			
			UpdateContents();
		}
		else
		{
			// A tab click switches the tab and rebuilds the list.
			for(int i = 0; i < m_tTab.Count; ++i)
			{
				var pTab = m_tTab[i];
				if(over == pTab)
				{
					SetSelectedTab(i);
					UpdateContents();

					return;
				}
			}
			
			for(int i = 0; i < m_tElem.Count; ++i)
			{
				var pElem = m_tElem[i];
				if(over == pElem.m_pContainer)
				{
					// A row click selects it and resets the count; UpdateContents refreshes
					// details without rebuilding, then the level check popup opens offset from the
					// row by 0.53 and 0.3 in world units.
					m_iSelectedElemIndex = i;
					m_iBuyCount = 1;					
					UpdateContents();

					int buyitemcode = pElem.m_iItemCode;
					LevelChkUI levelChk = UiMgr.ins.Get(eUI.LevelChkUI) as LevelChkUI;
					Vector3 popvector = new Vector3(over.transform.position.x+0.53f, over.transform.position.y+0.3f, over.transform.position.z);
					levelChk.LvChkPop(buyitemcode, popvector);
					return;
				}
			}
		}
	}

	public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
	{
		// Only group 1 replies are handled.
		if(bGroup != 1)
			return;

		switch(bMsg)
		{
		// Message 25 refreshes the coin and cash totals and the detail panel, so price and buy
		// button state follow the new balance.
		case 25:
		{
			User pUser = m_pFW.GetMy();
			m_pLeftCoin.text = Func.GetCommaNumber(pUser.GetCoin());
			m_pLeftCash.text = Func.GetCommaNumber(pUser.GetCash());

			RefreshItemInfo(m_iSelectedElemIndex);
		}
			break;
		// Message 169 on success copies the advert flag here and to ShopFoodDownLayer; any value
		// other than 1 hides the cash total and its icon.
		case 169:
		{
			res_apple_btn_show_s_u msg = pRes as res_apple_btn_show_s_u;
			if(msg.m_eRes == define.eResult.SUCCESS)
			{
				ShopFoodDownLayer.ins.m_iHideFlag = msg.m_iLandatixAd;
				m_iHideFlag = msg.m_iLandatixAd;
				if(m_iHideFlag != 1)
				{
					m_pLeftCash.gameObject.SetActive(false);
					m_pCashSprite.SetActive(false);
				}
			}
		}
			break;
		}
	}

	/// <summary>
	/// Press and release handlers drive the hold-to-repeat in OnUpdate; release zeroes the shared
	/// hold timer so the next press waits the full delay again.
	/// </summary>
	public void OnPressIncBtn()
	{
		m_isPressInc = true;
	}

	public void OnReleaseIncBtn()
	{
		m_isPressInc = false;
		m_timeSpan2 = 0f;
	}

	public void OnPressDecBtn()
	{
		m_isPressDec = true;
	}

	public void OnReleaseDecBtn()
	{
		m_isPressDec = false;
		m_timeSpan2 = 0f;
	}

	protected override void OnVisible(bool Is)
	{
	}
}
