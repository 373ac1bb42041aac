/*
 * Shows a popup listing the shop's DIA-grade items, each with price, bonus cash, slot badge and a
 * cooldown label. It pads the list out to at least five rows with placeholder entries. Clicking a
 * real item hides the room scenes, opens the shop scene and selects the matching tab in the
 * item-buy UI. Init must run before ResetContents or UpdateContents because it caches the scroll
 * view, table and row template they use. Rows in m_tElem are reused by index across refreshes, and
 * OnUpdate reads each row's item code to refresh its cooldown text.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DiaItemBuyUI : UI
{
	GameObject	m_pCloseBtn;
	GameObject	m_pScrollView;
	UITable		m_pTable;
	GameObject	m_pElemSrc;

	/// <summary>
	/// References to the child widgets of one cloned row, plus the item code that row currently
	/// shows.
	/// </summary>
	class Elem
	{
		public GameObject		m_pContainer;
		public UISprite			m_pIcon;
		public GameObject		m_pNoItemIcon;
		public UILabel			m_pName;
		public UILabel			m_pCoast;
		public GameObject		m_pSlotNoLayer;
		public UILabel			m_pSlotNo;
		public UILabel			m_pIncCash;
		public UILabel			m_pCoolTime;
		public GameObject		m_pAdViewIcon;

		/// <summary>
		/// -1 marks a placeholder row, and OnClick ignores clicks on such rows.
		/// </summary>
		public int				m_iItemCode = -1;
	}
	List<Elem>	m_tElem = new List<Elem>();

	/// <summary>
	/// Collects frame time so cooldown labels refresh once per second. Subtracting 1 instead of
	/// zeroing keeps the remainder, so 1.02 leaves 0.02.
	/// </summary>
	float	m_fAccumSec = 0;

	public override void Init()
	{
		base.Init();

		m_pCloseBtn = Find.FindChildObject(gameObject, "CloseBtn");

		m_pScrollView	= Find.FindChildObject(gameObject, "ScrollView");
		// Keeps the starting local position and clip offset so RefreshOriginalScrollViewPos can
		// put the list back at its initial scroll.
		m_OriginalScrollViewLPos = m_pScrollView.transform.localPosition;
		m_fScrollViewPanelOffset = m_pScrollView.GetComponent<UIPanel>().clipOffset;

		m_pTable	= Find.FindChildComponentTable(gameObject, "Table");
		m_pElemSrc	= Find.FindChildObject(m_pTable.gameObject, "Elem");
		// The template stays inactive so the table does not lay it out; CreateElem clones it for
		// each row.
		m_pElemSrc.SetActive(false);
	}
	public override void ResetContents()
	{
		RefreshOriginalScrollViewPos();
	}
	Vector3 m_OriginalScrollViewLPos = Vector3.zero;
	Vector2 m_fScrollViewPanelOffset = Vector2.zero;
	public void RefreshOriginalScrollViewPos()
	{
		// An enabled SpringPanel would keep moving the panel toward its own target after the
		// reset, so it is turned off before position and clip offset are restored.
		var SpringPanel = m_pScrollView.GetComponent<SpringPanel>();
		if(null != SpringPanel && SpringPanel.enabled)
		{
			SpringPanel.enabled	= false;
		}

		m_pScrollView.transform.localPosition			= m_OriginalScrollViewLPos;
		m_pScrollView.GetComponent<UIPanel>().clipOffset= m_fScrollViewPanelOffset;
	}

	protected override void OnUpdate(float dt)
	{
		m_fAccumSec += dt;
		if(m_fAccumSec >= 1.0f)
		{
			m_fAccumSec -= 1.0f;
		
			User		pUser	= m_pFW.GetMy();
			for(int i = 0;i < m_tElem.Count;++ i)
			{
				var pElemUI		= m_tElem[i];
				int iItemCode	= pElemUI.m_iItemCode;

				// Placeholder rows also reach this lookup with code -1; when the lookup returns
				// null, the label is hidden.
				var pCoolInfo	= pUser.GetItemCoolTimeFrom(iItemCode);
				if(null == pCoolInfo)
				{
					pElemUI.m_pCoolTime.gameObject.SetActive(false);
					continue;
				}

				pElemUI.m_pCoolTime.gameObject.SetActive(true);

				string sStr	= Func.GetDayHourMinSecFromSec_Max2(pCoolInfo.m_fLeftSec, "d", "h", "m", "s");
				pElemUI.m_pCoolTime.text	= sStr;
			}
		}
	}
	Elem CreateElem(GameObject pParent, string pName)
	{
		// The template is activated only while cloning so the clone comes out active, and then it
		// is hidden again.
		m_pElemSrc.SetActive(true);
		var pRes	= GameObject.Instantiate(m_pElemSrc) as GameObject;
		m_pElemSrc.SetActive(false);

		// Assigning transform.parent keeps the world pose and changes the local values, so the
		// template's local position, rotation and scale are saved and reapplied under the new
		// parent.
		var vPos	= pRes.transform.localPosition;
		var vRot	= pRes.transform.localRotation;
		var vScale	= pRes.transform.localScale;
		pRes.transform.parent		= pParent.transform;
		pRes.transform.localPosition	= vPos;
		pRes.transform.localRotation	= vRot;
		pRes.transform.localScale		= vScale;

		pRes.name	= pName; 

		Elem pElem = new Elem();
		pElem.m_pContainer		= pRes;
		pElem.m_pCoast			= Find.FindChildComponentLabel(pRes,			"Coast");
		pElem.m_pName			= Find.FindChildComponentLabel(pRes,			"Name");
		pElem.m_pIcon			= Find.FindChildComponentSprite(pRes,			"Icon");
		pElem.m_pNoItemIcon		= Find.FindChildObject(pRes,					"NoItemIcon");
		pElem.m_pSlotNoLayer	= Find.FindChildObject(pRes,					"SlotNoLayer");
		pElem.m_pSlotNo			= Find.FindChildComponentLabel(pElem.m_pSlotNoLayer, "no");
		pElem.m_pIncCash		= Find.FindChildComponentLabel(pRes,			"IncCash");
		pElem.m_pCoolTime		= Find.FindChildComponentLabel(pRes,			"CoolTime");
		pElem.m_pAdViewIcon		= Find.FindChildObject(pRes,					"AdViewIcon");

		return pElem;
	}
	public override void UpdateContents()
	{
		base.UpdateContents();

		RefreshOriginalScrollViewPos();


		// The shop granulation table decides which codes appear and in what order. The item table
		// supplies name, price, bonus and icon, and the granulation table supplies the slot badge.
		ItemTable					pItemTab	= m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
		GranulationItemTable		pGraTab		= m_pFW.GetSave(define.eSave.GRANULATION_ITEM) as GranulationItemTable;
		ShopGranulationItemTable	pSGraTab	= m_pFW.GetSave(define.eSave.SHOP_GRANULATION_ITEM) as ShopGranulationItemTable;

		var pEnumer	= pSGraTab.GetIterator();
		var pText	= m_pFW.GetText();
		int iCount	= 0;
		while(pEnumer.MoveNext())
		{
			// 코드가 존재할 것이다.
			int iCode			= pEnumer.Current.Key;
			ItemTable.Profile	pProf	= pItemTab.GetProfile(iCode);
			// Items that are not DIA grade are skipped without using a row.
			if(pProf.grade != define.eItemGrade.DIA)
			{
				continue;
			}

			// iCount is the next row to fill. A new clone, named "e_" plus its index, is made only
			// when every existing row is already in use.
			if(iCount >= m_tElem.Count)
			{
				m_tElem.Add(CreateElem(m_pTable.gameObject, "e_" + iCount));
			}
			var pElemUI	= m_tElem[iCount ++];
			pElemUI.m_pName.text	= pProf.name;
			pElemUI.m_pCoast.text	= Func.GetCommaNumber(pProf.purchase);

			pElemUI.m_iItemCode		= iCode;

			pElemUI.m_pAdViewIcon.SetActive(true);

			pElemUI.m_pIncCash.gameObject.SetActive(true);
			pElemUI.m_pIncCash.text = "+" + Func.GetCommaNumber(pProf.add_cash);

			var pGraProf		= pGraTab.GetProfile(iCode);
			if(null == pGraProf)
			{
				pElemUI.m_pSlotNoLayer.SetActive(false);
			}
			else
			{
				// Slot 0 shows badge "1" and slot 1 shows "2"; any other slot hides the badge.
				switch(pGraProf.slot)
				{
				case 0:
					pElemUI.m_pSlotNoLayer.SetActive(true);
					pElemUI.m_pSlotNo.text	= "1";
					break;
				case 1:
					pElemUI.m_pSlotNoLayer.SetActive(true);
					pElemUI.m_pSlotNo.text	= "2";
					break;
				default:
					pElemUI.m_pSlotNoLayer.SetActive(false);
					break;
				}
			}

			m_pFW.ChangeItemIcon(pElemUI.m_pIcon, pProf.icon);
			pElemUI.m_pNoItemIcon.SetActive(false);

			pElemUI.m_pContainer.SetActive(true);
		}

		// When the list holds fewer than five rows, 5 - Count placeholders are added after the
		// filled rows. For example, on the first refresh with 2 DIA items: Count 2 and iCount 2,
		// so 3 placeholders are created and 5 rows show.
		if(m_tElem.Count < 5)
		{
			int iLackElemCount = 5 - m_tElem.Count;
			for(int i = 0;i < iLackElemCount;++ i)
			{
				if(iCount >= m_tElem.Count)
				{
					m_tElem.Add(CreateElem(m_pTable.gameObject, "e_" + iCount));
				}
				var pElemUI	= m_tElem[iCount ++];

				pElemUI.m_pName.text	= pText.m_Text.COMMING_SOON;
				pElemUI.m_pCoast.text	= "?";
				pElemUI.m_iItemCode		= -1;	// not used
				pElemUI.m_pSlotNoLayer.SetActive(true);
				pElemUI.m_pSlotNo.text	= "?";
				pElemUI.m_pNoItemIcon.SetActive(true);
				pElemUI.m_pCoolTime.gameObject.SetActive(false);
				pElemUI.m_pAdViewIcon.SetActive(false);
				pElemUI.m_pIncCash.gameObject.SetActive(false);

				pElemUI.m_pContainer .SetActive(true);
			}
		}
		else 
		{
			// With five or more rows already present, rows from iCount to index 4 exist, so they
			// are turned into placeholders without creating clones. i and iCount advance together.
			if(iCount < 5)
			{
				for(int i = iCount;i < 5;++ i)
				{	
					var pElemUI	= m_tElem[iCount ++];
					pElemUI.m_pName.text	= pText.m_Text.COMMING_SOON;
					pElemUI.m_pCoast.text	= "?";
					pElemUI.m_iItemCode		= -1;	// not used
					pElemUI.m_pSlotNoLayer.SetActive(true);
					pElemUI.m_pSlotNo.text	= "?";
					pElemUI.m_pNoItemIcon.SetActive(true);
					pElemUI.m_pCoolTime.gameObject.SetActive(false);
					pElemUI.m_pAdViewIcon.SetActive(false);
					pElemUI.m_pIncCash.gameObject.SetActive(false);

					pElemUI.m_pContainer .SetActive(true);
				}
			}
		}

		// 사용되지 않는 슬롯을 비활성으로 만든다.
		for(int i = iCount;i < m_tElem.Count;++ i)
		{
			var pElemUI	= m_tElem[i];
			pElemUI.m_pContainer.SetActive(false);
		}

		// Asks the UITable to lay the rows out again now that rows have been shown or hidden.
		m_pTable.repositionNow	= true;
	}
	public override void OnClick(GameObject over)
	{
		if(over == m_pCloseBtn)
		{
			SetVisible(false);
			return;
		}

		// The click target is compared with each row's container to find the row that was clicked.
		for(int i = 0;i < m_tElem.Count;++ i)
		{
			var pElem	= m_tElem[i];
			if(over != pElem.m_pContainer)
			{
				continue;
			}

			if(pElem.m_iItemCode == -1)
			{
				return;
			}

			var pSeq	= m_pFW.GetDelaySequence();
			// The first callback starts the fade. The last callback runs later in the delay
			// sequence and does the scene switch, which happens after the fade has begun.
			pSeq.Add(0, 0.5f,
			()=>{
				FadeUI	pFadeUI	= UiMgr.ins.Get(eUI.FadeUI) as FadeUI;
				pFadeUI.StartFade(1.0f, null);
				pFadeUI.UpdateContents();
				pFadeUI.SetVisible(true);
			}, null,
			()=>{
				SetVisible(false);
		
				UiMgr.ins.SetVisible(eUI.LivingRoomSceneUI, false);
				UiMgr.ins.SetVisible(eUI.KitchenSceneUI, false);
				UiMgr.ins.SetVisible(eUI.BabyRoomSceneUI, false);
				UiMgr.ins.SetVisible(eUI.BathRoomSceneUI, false);
				UiMgr.ins.SetVisible(eUI.PlayRoomSceneUI, false);
		
				UiMgr.ins.SetVisible(eUI.MainRoomSceneUI, false);
		
				UiMgr.ins.SetVisible(eUI.SceneTopUI, false);
		
				m_pFW.DetachCameraFromFromRoom();
		
				WorldMapSceneUI pWorldMapUI = UiMgr.ins.Get(eUI.WorldMapSceneUI) as WorldMapSceneUI;		
				pWorldMapUI.SetLocation(WorldMapSceneUI.eLocation.SHOP);
				pWorldMapUI.SetVisibleDefenceModal(true);
				pWorldMapUI.UpdateContents();
				pWorldMapUI.SetVisible(true);
		
				m_pFW.VisibleBaby(false);
				m_pFW.VisibleRooms(false);
		
				ShopSceneUI pShopSceneUI	= UiMgr.ins.Get(eUI.ShopSceneUI) as ShopSceneUI;
				pShopSceneUI.ResetContents();
				pShopSceneUI.SetSelectedTab(0);
				pShopSceneUI.UpdateContents();
				pShopSceneUI.SetVisible(true);

				ItemTable			pItemTab = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
				var pItemProf		= pItemTab.GetProfile(pElem.m_iItemCode);
				var pShopGraItemBuy	= UiMgr.ins.Get(eUI.ShopGranulationItemBuyUI) as ShopGranulationItemBuyUI;
				// The item type picks the tab index in the buy UI, and the item's grade is passed
				// along. Only meal items also click that item's row there. Toy and deco share tab
				// 4, and any other type leaves the buy UI untouched.
				switch(pItemProf.type)
				{
				case define.eItem.ITEM_MEAL:
					pShopGraItemBuy.ResetContents();
					pShopGraItemBuy.SetSelectedTabAndGrade(0, pItemProf.grade);
					pShopGraItemBuy.UpdateContents();
					pShopGraItemBuy.OnClick(pShopGraItemBuy.FindElemContainer(pElem.m_iItemCode));
					break;
				case define.eItem.ITEM_TOILET:
					pShopGraItemBuy.ResetContents();
					pShopGraItemBuy.SetSelectedTabAndGrade(1, pItemProf.grade);
					pShopGraItemBuy.UpdateContents();	
					break;
				case define.eItem.ITEM_CLEAN:
					pShopGraItemBuy.ResetContents();
					pShopGraItemBuy.SetSelectedTabAndGrade(2, pItemProf.grade);
					pShopGraItemBuy.UpdateContents();	
					break;
				case define.eItem.ITEM_SLEEP:
					pShopGraItemBuy.ResetContents();
					pShopGraItemBuy.SetSelectedTabAndGrade(3, pItemProf.grade);
					pShopGraItemBuy.UpdateContents();	
					break;
				case define.eItem.ITEM_TOY:
				case define.eItem.ITEM_DECO:
					pShopGraItemBuy.ResetContents();
					pShopGraItemBuy.SetSelectedTabAndGrade(4, pItemProf.grade);
					pShopGraItemBuy.UpdateContents();	
					break;
				}
			});
			return;
		}
	}
	public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
	{
	}
	protected override void OnVisible(bool Is)
	{
		if(Is == true)
		{
			// Each time the popup is shown, its transform animation is enabled. The scroll view is
			// moved to the layer named "Hide". In the delayed callback it goes back to the "UI"
			// layer and is scrolled by 1.0.
			var pTA	= gameObject.GetComponentInChildren<UITransformAnimation>();
			pTA.enabled	= true;

			Func.ChangeLayer(m_pScrollView, LayerMask.NameToLayer("Hide")); 

			var pSeq	= m_pFW.GetDelaySequence();
			pSeq.Add(0, 0.4f,
			null,
			null,
			()=>{
				Func.ChangeLayer(m_pScrollView, LayerMask.NameToLayer("UI")); 
				m_pScrollView.GetComponent<UIScrollView>().Scroll(1.0f);
			});
		}
	}
}
