/*
 * Drives a cooking panel for one prop kind chosen by SetProp. The panel shows a paged row of
 * recipe cards, a row of cooking slots that are either usable or for sale, the cooking schedule
 * with the time left on its head item, and experience and level toggles. Init gathers the child
 * objects once. UpdateContents rebuilds every part from the user and the saved tables, and runs
 * again after paging and after server replies. Picking a recipe hands its cook item index to
 * CookMaterialUI. Buying a slot goes through a confirm box and a network request whose reply
 * arrives in OnRecv, and OnUpdate refreshes only the countdown text, once a second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CookUI : UI
{
	private GameObject 				m_pCloseBtn;
	private UILabel					m_pMainTitle;
	private UILabel					m_pExp;
	private UILabel					m_pLeftTime;
	private GameObject 				m_pBackDefence;
	private GameObject 				m_pLeftBtn;
	private GameObject 				m_pRightBtn;
	/// <summary>
	/// Slot views in scene order; slots from index slot_count + m_iAddSlot onward are drawn as
	/// purchasable.
	/// </summary>
	private List<SlotElem> 			m_tSlot 		= new List<SlotElem>();
	/// <summary>
	/// Level toggles in scene order; the first m_iLv of them are switched on by UpdateContents.
	/// </summary>
	private List<LvElem> 			m_tLv 			= new List<LvElem>();
	private List<RecipeElem> 		m_tRecipeElem 	= new List<RecipeElem>();	// 화면에 표시되는 슬롯만 표시를 담당.
	/// <summary>
	/// NUM_OF_PROP marks that no prop is chosen yet; UpdateContents returns at once until SetProp
	/// stores a real value.
	/// </summary>
	private define.eProp			m_eProp			= define.eProp.NUM_OF_PROP;
	/// <summary>
	/// Recipe table index shown on the first card; the arrow buttons keep it between 0 and
	/// GetCount() - 4 whenever the table has more than four recipes.
	/// </summary>
	private int						m_iItemOffset;
	private	int						m_iFocusRecipeIndex		= -1;				// 어떤 레시피가 클릭되었는지 인덱스(전체 레시피중)
	/// <summary>
	/// Time gathered by OnUpdate toward the next once-a-second countdown refresh.
	/// </summary>
	private float					m_fAccumSec;
	
	// local class.
	private class SlotElem
	{
		public GameObject 	m_pContainer;
		public UISprite		m_pIcon;
		public GameObject	m_pBackground;
		public GameObject 	m_pAddBackground;
		public GameObject 	m_pCoinIcon;
		public UILabel		m_pCoast;
		/// <summary>
		/// Item code of the scheduled item this slot shows, written by UpdateContents.
		/// </summary>
		public	int			m_iItemCode	= -1;
	
	
		////////////////////////////////
		public void 		SetVisibleItem(bool Is)
		{
			// SetActive is called only when the icon's state actually changes; asking for the
			// current state does nothing.
			if(Is)
			{
				if(false == m_pIcon.gameObject.activeSelf)
				{
					m_pIcon.gameObject.SetActive(true);
				}
			}
			else
			{
				if(m_pIcon.gameObject.activeSelf)
				{
					m_pIcon.gameObject.SetActive(false);
				}
			}
		}
	
	
		////////////////////////////////
		public bool 		IsVisibleItem()
		{
			return m_pIcon.gameObject.activeSelf;
		}
	}
	
	// local class.
	private class RecipeElem
	{
		public GameObject 	m_pContainer;
		public UISprite		m_pIcon;
		public GameObject	m_pFocus;	// 이 레시피가 선택되었는지.
		public UILabel		m_pName;
		public	int			m_iItemCode	= -1;
		public	int			m_iCookItemIndex = -1;	// CookItemTable.csv에 있는 것.
	}
	
	// local class.
	private class LvElem
	{
		public	GameObject 	m_pContainer;
		public	UIToggle	m_pToggle;
		
	}
	
	
	////////////////////////////////
	public override void Init()
	{
		base.Init();
	
		m_pMainTitle 	= Find.FindChildComponentLabel(gameObject, "MainTitle");
		m_pExp		 	= Find.FindChildComponentLabel(gameObject, "Exp");
		m_pLeftTime 	= Find.FindChildComponentLabel(gameObject, "LeftTime");
	
		m_pCloseBtn		= Find.FindChildObject(gameObject, "CloseBtn");
		m_pLeftBtn		= Find.FindChildObject(gameObject, "LeftBtn");
		m_pRightBtn		= Find.FindChildObject(gameObject, "RightBtn");
		m_pBackDefence	= Find.FindChildObject(gameObject, "BackDefence");
		
		////////////////////////////////
		// Slot
		GameObject pFindSlot = null;
		GameObject pFindParent = Find.FindChildObject( gameObject, "Slots");

		// Slots are found as children "e_1", "e_2", ... under "Slots", and the scan stops at the
		// first missing number, so a gap in the names drops every later slot. Each slot starts
		// with its icon hidden.
		int iFindSlot = 1;
		while(true)
		{
			pFindSlot = Find.FindChildObject(pFindParent, "e_" + iFindSlot);
			if(null == pFindSlot)
			{
				break;
			}
			
			SlotElem pe 			= new SlotElem();
			pe.m_pContainer 		= pFindSlot;
			pe.m_pIcon 				= Find.FindChildComponentSprite(pFindSlot, "Icon");
			pe.m_pBackground		= Find.FindChildObject(pFindSlot, "Background");
			pe.m_pAddBackground 	= Find.FindChildObject(pFindSlot, "AddBackground");
			pe.m_pCoinIcon			= Find.FindChildObject(pFindSlot, "CoinIcon");
			pe.m_pCoast				= Find.FindChildComponentLabel(pFindSlot, "Coast");
			
			pe.SetVisibleItem(false);
			m_tSlot.Add(pe);
			
			iFindSlot++;
		}
		
		////////////////////////////////
		// Lv
		GameObject 	pFindLv 	= null;
		pFindParent 			= Find.FindChildObject(gameObject, "Lvs");

		// Same numbered scan as for slots, here for the level toggles under "Lvs".
		int			iFindLv 	= 1;
		while(true)
		{
			pFindLv = Find.FindChildObject(pFindParent, "e_" + iFindLv);
			if(null == pFindLv)
			{
				break;
			}
			
			LvElem pe 			= new LvElem();
			pe.m_pContainer 	= pFindLv;
			pe.m_pToggle		= pFindLv.GetComponent<UIToggle>();
			
			m_tLv.Add(pe);
			
			iFindLv++;
		}
		
		////////////////////////////////
		// Recipe
		GameObject 	pFindRecipe 	= null;
		pFindParent 				= Find.FindChildObject(gameObject, "Recipes");

		// Same numbered scan for recipe cards under "Recipes"; the count found is how many recipes
		// one page can show.
		int			iFindRecipe 	= 1;
		while(true)
		{
			pFindRecipe = Find.FindChildObject(pFindParent, "e_" + iFindRecipe);
			if(null == pFindRecipe)
			{
				break;
			}
			
			RecipeElem	pe 		= new RecipeElem();
			pe.m_pContainer 	= pFindRecipe;
			pe.m_pIcon			= Find.FindChildComponentSprite(pe.m_pContainer, "Icon");
			pe.m_pFocus			= Find.FindChildObject(pe.m_pContainer, "Focus");
			pe.m_pName 			= Find.FindChildComponentLabel(pe.m_pContainer, "Name");
		
			m_tRecipeElem.Add(pe);
			
			iFindRecipe++;
		}
	}
	


	////////////////////////////////
	public override void ResetContents()
	{
		// Returns to the first recipe page and clears the focus; the chosen prop and the objects
		// gathered by Init are kept.
		m_iItemOffset 			= 0;
		m_iFocusRecipeIndex 	= -1;
	}
	
	
	////////////////////////////////
	public void SetProp(define.eProp e)
	{
		m_eProp = e;
	}
	
	
	////////////////////////////////
	public override void UpdateContents()
	{
		base.UpdateContents();
		
		if(define.eProp.NUM_OF_PROP == m_eProp)
		{
			return;
		}
		
		////////////////////////////////
		User 	pUser 		= m_pFW.GetMy();
		Text	pTxtTable	= m_pFW.GetText();
		
		switch(m_eProp)
		{
		// Only INDUCTION and RANGE have a title; any other prop logs an error and the rest of the
		// panel is still filled.
		case define.eProp.INDUCTION:	{ m_pMainTitle.text = pTxtTable.m_Text.INDUCTION; }break;
		case define.eProp.RANGE:		{ m_pMainTitle.text = pTxtTable.m_Text.RANGE; }break;
		default:						{ Debug.LogError("Not use- " + m_eProp); }break;
		}
		
		////////////////////////////////
		// Recipe
		ItemTable			pItemTable		= m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
		CookRecipeTable 	pCookRecipe		= m_pFW.GetSave(define.eSave.COOK_RECIPE) as CookRecipeTable;
		CookItemTable		pCookItemTable	= m_pFW.GetSave(define.eSave.COOK_ITEM) as CookItemTable;
		
		// s counts filled cards while r walks the recipe table from the page offset. A recipe with
		// no item profile is skipped without using a card, so the next recipe moves up into its
		// place.
		int 				s				= 0;
		for(int r = m_iItemOffset; r < pCookRecipe.GetCount(); ++r)
		{
			if(s >= m_tRecipeElem.Count)
			{
				break;
			}
			
			////////////////////////////////
			CookRecipeTable.Profile	pCookPf = pCookRecipe.GetProfileFromIndex(r);
			
			CookItemTable.Profile   pCookItemPf = pCookItemTable.GetProfile( pCookPf.cook );
			ItemTable.Profile		pItemPf		= pItemTable.GetProfile( pCookItemPf.normal);
		
			if(null == pItemPf)
			{
				Debug.LogWarning("if(null == pItemPf)");
				continue;
			}
		
			////////////////////////////////
			RecipeElem pe = m_tRecipeElem[s++];
			
			m_pFW.ChangeItemIcon( pe.m_pIcon, pItemPf.icon);
			
			pe.m_pName.text 		= pItemPf.name;
			pe.m_iCookItemIndex 	= pCookPf.cook;
			pe.m_iItemCode			= pItemPf.code;
			pe.m_pIcon.gameObject.SetActive(true);
			pe.m_pName.gameObject.SetActive(true);
			
			// Focus is matched against the table index r, not the card index, so the highlight
			// follows its recipe while paging and is absent when that recipe is off the page.
			if(m_iFocusRecipeIndex == r)
			{
				pe.m_pFocus.SetActive(true);
			}
			else
			{
				pe.m_pFocus.SetActive(false);
			}
		}
		
		// Cards left after the table runs out are emptied and hidden; the hidden icon makes
		// OnClick ignore clicks on them.
		for(int r = s; r < m_tRecipeElem.Count; ++r)
		{
			m_tRecipeElem[r].m_iItemCode = -1;
			m_tRecipeElem[r].m_pIcon.gameObject.SetActive(false);
			m_tRecipeElem[r].m_pFocus.SetActive(false);
			m_tRecipeElem[r].m_pName.gameObject.SetActive(false);
		}
		
		
		////////////////////////////////
		// Slot
		PropTable		pPropTable	 		= m_pFW.GetSave(define.eSave.PROP) as PropTable;
		PropTable.Profile pPropPf 			= pPropTable.GetProfile(m_eProp);
		
		Prop pProp 		= pUser.GetProp(m_eProp);
		
		// 전체 슬롯은 m_tSlot에 있으므로 중  플레이 가능한 슬롯까지는 구매 가능하지 않은 형태(구입창 비활성화)
		int iPlayableSlot 	= pPropPf.slot_count + pProp.m_iAddSlot;
		// Example: slot_count 2 and m_iAddSlot 1 give three usable slots, indexes 0 to 2, drawn
		// with a plain background and colliders off so they take no clicks. The sum is expected
		// not to exceed the number of slot objects.
		int i = 0;
		for(; i < iPlayableSlot; ++i)
		{
			SlotElem 	pe = m_tSlot[i];
			Collider col = pe.m_pContainer.GetComponent<Collider>();
			col.enabled = false;
			
			pe.m_pAddBackground.SetActive(false);
			pe.m_pBackground.SetActive(true);
			pe.m_pCoast.gameObject.SetActive(false);
			m_tSlot[i].m_pCoinIcon.SetActive(false);
		}
		
		PropSlotCoastTable	pPropSlotCoast = m_pFW.GetSave(define.eSave.PROP_SLOT_COAST) as PropSlotCoastTable;
		
		int j = 1;	// 다음 추가될 슬롯의 값.
		while(i < m_tSlot.Count)
		{
			SlotElem pe = m_tSlot[i];
			Collider col = pe.m_pContainer.GetComponent<Collider>();
			col.enabled = true;
			
			pe.m_pAddBackground.SetActive(true);
			pe.m_pBackground.SetActive(false);
			pe.m_pCoinIcon.SetActive(true);
			pe.m_pCoast.gameObject.SetActive(true);
			
			// The cost row key counts purchases: with m_iAddSlot 1, the first locked slot shows
			// the price of purchase 2 and the next one the price of purchase 3. Without a row the
			// cost label keeps its earlier text. The price is white when the user's coins cover it
			// and red otherwise.
			PropSlotCoastTable.Profile pf = pPropSlotCoast.GetProfile(m_eProp, pProp.m_iAddSlot + j);
			if(null != pf)
			{
				pe.m_pCoast.text = Func.GetCommaNumber(pf.coast);
				if(pUser.GetCoin() >= pf.coast)
				{
					pe.m_pCoast.color = Color.white;
				}
				else
				{
					pe.m_pCoast.color = Color.red;
				}
			}
			
			i++;
			j++;
		} // slot.
		
		////////////////////////////////
		// Cook schedule & LeftTime.
		int iScheduleCnt = pUser.GetPropScheduleCount(m_eProp);
		// Slot a shows the a-th schedule entry in queue order, and slots past the queue length are
		// emptied; only the head entry's seconds fill the countdown.
		if(iScheduleCnt > 0)
		{
			m_pLeftTime.gameObject.SetActive(true);
			
			System.Collections.Generic.Queue<PropSchedule>	pGet	= pUser.GetPropSchedule(m_eProp);
			PropSchedule[]		pArray	= pGet.ToArray();
			
			for(int a = 0; a < m_tSlot.Count; ++a)
			{
				SlotElem pe = m_tSlot[a];
				
				if(a < iScheduleCnt)
				{
					pe.SetVisibleItem(true);
					
					ItemTable.Profile pItemPf = pItemTable.GetProfile(pArray[a].m_iCode);
					
					m_pFW.ChangeItemIcon(pe.m_pIcon, pItemPf.icon);
			
					pe.m_iItemCode = pArray[a].m_iCode;
					
					if(0 == a)
					{
						m_pLeftTime.text = Func.GetDayHourMinSecFromSec(pArray[a].m_fLeftSec, "d", "h", "m", "s");
					}
				}
				else
				{
					pe.SetVisibleItem(false);
				}
			}
		}
		else
		{
			m_pLeftTime.gameObject.SetActive(false);
			
			for(int a = 0; a < m_tSlot.Count; ++a)
			{
				SlotElem pe = m_tSlot[a];
				pe.SetVisibleItem(false);
			}
		}
		
		////////////////////////////////
		// Exp & Lv.
		PropExpTable			pPropExpTable 	= m_pFW.GetSave(define.eSave.PROP_EXP) as PropExpTable;
		Prop					pPropUser		= pUser.GetProp(m_eProp);
		int						iExp			= pPropUser.m_iExp;
		PropExpTable.Profile	pPropExpPf		= pPropExpTable.GetProfile(m_eProp, pPropUser.m_iLv);
		
		if(null == pPropExpPf)
		{
			m_pExp.text = "-";
		}
		else
		{
			// Experience and the need are divided by 3600, cut to one decimal, and then shown as
			// whole numbers. For example, 5400 becomes 1.5 and is displayed as 1, and 36000 is
			// displayed as 10.
			float fExp = (int) ((iExp / 3600f) * 10.0f) * 0.1f;
			float fNeed = (int) ((pPropExpPf.need_exp / 3600f) * 10.0f) * 0.1f;
			
			m_pExp.text = Func.GetCommaNumber((int)fExp) + "/" + Func.GetCommaNumber((int)fNeed);
		}
		
		// With m_iLv 3 and five toggles, toggles 0 to 2 switch on and 3 to 4 switch off; levels
		// above the toggle count are skipped.
		int 			iLv = 0;
		for(; iLv < pPropUser.m_iLv; ++iLv)
		{
			if(iLv >= m_tLv.Count)
			{
				continue;
			}
			
			m_tLv[iLv].m_pToggle.value = true;
		}
		
		for(; iLv < m_tLv.Count; ++iLv)
		{
			m_tLv[iLv].m_pToggle.value = false;
		}
		
		////////////////////////////////
		// Btn
		if(m_iItemOffset <= 0)
		{
			m_pLeftBtn.GetComponent<UIButton>().isEnabled 		= false;
			m_pRightBtn.GetComponent<UIButton>().isEnabled 	= true;
		}
		else if(m_iItemOffset >= pCookRecipe.GetCount() - 4)
		{
			m_pLeftBtn.GetComponent<UIButton>().isEnabled 		= true;
			m_pRightBtn.GetComponent<UIButton>().isEnabled 	= false;
		}
		else
		{
			m_pLeftBtn.GetComponent<UIButton>().isEnabled 		= true;
			m_pRightBtn.GetComponent<UIButton>().isEnabled 	= true;
		}
	}
	
	
	////////////////////////////////
	private void FocusRecipeSlot(int iFocusRecipeIndex)
	{
		// Takes a card index, not a table index. It highlights that card and clears the others; an
		// out-of-range value leaves every highlight as it was.
		if(iFocusRecipeIndex < 0)
		{
			return;
		}
		
		if(iFocusRecipeIndex >= m_tRecipeElem.Count)
		{
			return;
		}
		
		for(int i = 0; i < m_tRecipeElem.Count; ++i)
		{
			if(i == iFocusRecipeIndex)
			{
				m_tRecipeElem[i].m_pFocus.SetActive(true);
			}
			else
			{
				m_tRecipeElem[i].m_pFocus.SetActive(false);
			}
		}
	}
	
	
	////////////////////////////////
	public override void OnClick(GameObject over)
	{
		User 	pUser 	= m_pFW.GetMy();
		Text	pText	= m_pFW.GetText();
		
		// Clicks on the backing blocker end here and reach no other branch.
		if(over == m_pBackDefence)
		{
		
		}
		else if(over == m_pCloseBtn)
		{
			SetVisible(false);
		}
		else if(over == m_pLeftBtn)
		{
			// Pages left by one recipe, clamped at 0, and then redraws.
			m_iItemOffset 	-= 1;
			
			if(m_iItemOffset < 0)
			{
				m_iItemOffset = 0;
			}
			
			UpdateContents();
		}
		else if(over == m_pRightBtn)
		{
			CookRecipeTable 	pCookRecipe		= m_pFW.GetSave(define.eSave.COOK_RECIPE) as CookRecipeTable;
			
			// Pages right by one; a step past GetCount() - 4 is undone, so the last page stays
			// put.
			m_iItemOffset 	+= 1;
			
			if(m_iItemOffset > pCookRecipe.GetCount() - 4)
			{
				m_iItemOffset -= 1;
			}
			
			UpdateContents();
		}
		else
		{
			// 가로 스크롤이 있으므로 모든 레시피 슬롯을 검사하여야 함.
			// 현재 표시되는 곳만 슬롯에 넣는 형태 이므로
			// RecipeElem 리스트 순차를 돌면서 위치를 파악하고
			// m_iItemOffset을 통해 실제 인덱스를 알아낸다.
			
			PropTable 	pPropTable 	= m_pFW.GetSave(define.eSave.PROP) as PropTable;
			

			for(int i = 0; i < m_tRecipeElem.Count; ++i)
			{
				RecipeElem pe = m_tRecipeElem[i];
				if(over == pe.m_pContainer)
				{
					////////////////////////////////
					if(false == pe.m_pIcon.gameObject.activeSelf)
					{
						// 비활성화된 아이템 슬롯을 누르면 안됨.
						return;
					}
					
					////////////////////////////////
					m_iFocusRecipeIndex = m_iItemOffset + i;
					// The table index stored above serves later redraws; the card index i
					// highlights the card now, without a full UpdateContents.
					FocusRecipeSlot(i);
				
					////////////////////////////////
					CookMaterialUI pCookMaterial = UiMgr.ins.Get(eUI.CookMaterialUI) as CookMaterialUI;
					// CookMaterialUI is reset, given the prop and the cook item index, redrawn,
					// and only then shown.
					pCookMaterial.ResetContents();
					pCookMaterial.SetCookItemIndex(m_eProp, pe.m_iCookItemIndex);
					pCookMaterial.UpdateContents();
					pCookMaterial.SetVisible(true);
				
					return;
				}
			} // recipe slot.
			
			////////////////////////////////
			Prop 			pPropUser 	= pUser.GetProp(m_eProp);
			
			PropTable.Profile pPropTablePf	= pPropTable.GetProfile(m_eProp);
			
			int	iPlayableSlotCount = pPropTablePf.slot_count + pPropUser.m_iAddSlot;
			// Only locked slots are checked here, since usable slots have their colliders off.
			for(int i = iPlayableSlotCount; i < m_tSlot.Count; ++i)
			{
				if(over == m_tSlot[i].m_pContainer)
				{
					////////////////////////////////
					// 인벤토리 슬롯에 한계 체크
					if(i >= 4)
					{
						// A locked slot at index 4 or above cannot be bought; it only shows the
						// over-slot message.
						m_pFW.PopMsgBox
						(
							pText.m_Text.OVER_SLOT,
							MsgBoxUI.eBtnType.OK,
							delegate
							{
								MsgBoxUI.ins.SetVisible(false);
							},
							null
						);
						
						return;
					}
					
					////////////////////////////////
					PropSlotCoastTable	pPropSlotCoast	= m_pFW.GetSave(define.eSave.PROP_SLOT_COAST) as PropSlotCoastTable;
					// The next purchase is always m_iAddSlot + 1, whichever locked slot was
					// clicked. As in the display code, a missing row ends the click here.
					PropSlotCoastTable.Profile pPropSlotCoastPf = pPropSlotCoast.GetProfile(m_eProp, pPropUser.m_iAddSlot + 1 );
					if(null == pPropSlotCoastPf)
					{
						return;
					}
					
					////////////////////////////////
					// 소지금 비교.
					if(pPropSlotCoastPf.coast > pUser.GetCoin())
					{
						// Too few coins ends the click with a message, and no request is sent.
						m_pFW.PopMsgBox
						(
							pText.m_Text.LACK_COIN,
							MsgBoxUI.eBtnType.OK,
							delegate
							{
								MsgBoxUI.ins.SetVisible(false);
							},
							null
						);
						
						return;
					}
					
					
					////////////////////////////////
					string strTxt = pText.GetParamString(pText.m_Text.BUY_SLOT, Func.GetCommaNumber(pPropSlotCoastPf.coast));
					// OK hides the box, shows NetWaitUI and sends the purchase request with the
					// stored account; the wait screen stays up until OnRecv gets
					// PROT_RES_BUY_SLOT. Cancel only closes the box.
					m_pFW.PopMsgBox
					(
						strTxt,
						MsgBoxUI.eBtnType.OK_AND_CANCEL,
						delegate 
						{
							////////////////////////////////
							MsgBoxUI.ins.SetVisible(false);
							
							UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
							WebNetExtend pNet = m_pFW.GetWebNet();
							req_buy_slot_u_s s = req_buy_slot_u_s.GetInstance();
							s.m_pAccount = Preference.GetAccountId();
							s.m_pPassword = Preference.GetAccountPw();
							s.m_eProp = m_eProp;
							pNet.Send_req_buy_slot_u_s(s);
						},
						delegate
						{
							////////////////////////////////
							MsgBoxUI.ins.SetVisible(false);
						}
					);
					
					////////////////////////////////
					return;
				}
			}
		}
	}
	
	
	////////////////////////////////
	protected override void OnUpdate (float dt)
	{
		// Subtracting 1 rather than zeroing keeps the remainder, so over time the refreshes stay
		// on whole-second steps despite uneven frame times.
		m_fAccumSec += dt;
		
		// 1초 마다 확인.
		if(m_fAccumSec >= 1.0f)	// 소수에서 0.9... 오차가 있을 수 있음.
		{
			m_fAccumSec -= 1.0f;
			
			User 		pUser 		= m_pFW.GetMy();
			System.Collections.Generic.Queue<PropSchedule>	pQueue		= pUser.GetPropSchedule(m_eProp);
			
			// With no queue for this prop, the countdown text is left unchanged.
			if(null == pQueue)
			{
				return;
			}
			
			if(pQueue.Count > 0)
			{
				PropSchedule pPeek = pQueue.Peek();
				m_pLeftTime.text = Func.GetDayHourMinSecFromSec(pPeek.m_fLeftSec, "d", "h", "m", "s");
			}
		}
	}
	
	
	////////////////////////////////
	public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
	{
		// Only group 1 replies concern this panel. Slot purchase and prop process replies redraw
		// the panel and drop the wait screen, while a finished schedule only redraws it.
		if(bGroup != 1)
		{
			return;
		}
		
		switch(bMsg)
		{
		case prot.ru.game.PROT_RES_BUY_SLOT:
		case prot.ru.game.PROT_RES_PROP_PROCESS2:
			{
				UpdateContents();
				
				////////////////////////////////
				// 서버와 통신 기다림 처리 끄기.
				UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
			}break;
			
		case prot.ru.game.PROT_RES_PROP_SCHEDULE_IS_FINISHED:
			{
				UpdateContents();
			}break;
		}
	}
}
