/*
 * Shows the player's equipment items one at a time, filtered by item grade, with a costume preview
 * model, stat star gauges and a sell button. Init caches the child widgets by name. UpdateContents
 * rebuilds per-grade lists of item codes from the inventory, picks the item at the current grade
 * and index, mounts its preview model and passes its profile to RefreshItemInfo. Clicks move the
 * index, cycle the grade filter or open a sell confirmation that sends a network request. OnRecv
 * refreshes the view on one reply and can hide the cash widgets on another.
 */
using System.Collections.Generic;
using UnityEngine;

public class InvenEquipUI : UI
{
	/// <summary>
	/// Holds one stat gauge: its container and the "Foreground" objects of its numbered slots, in
	/// slot order. RefreshItemInfo turns these on and off to show a star count.
	/// </summary>
	private class GaugeElem
	{
		public GameObject m_pContainer;

		public List<GameObject> m_tStar = new List<GameObject>();
	}

	private UILabel m_pLeftCoin;

	private UILabel m_pLeftCash;

	private GameObject m_pCashSprite;

	private UISprite m_pItemIcon;

	private UILabel m_pItemName;

	private UILabel m_pItemDesc;

	private UILabel mOptionLabel;

	private GameObject m_pSellBtn;

	private GameObject m_pLeftBtn;

	private GameObject m_pRightBtn;

	private GameObject m_pMiddleLayer;

	private GameObject m_pGradeBtn;

	private GameObject m_pWearMark;

	private GameObject m_pNoItemMark;

	private InvenEquipUI.GaugeElem m_pHealthGuage = new InvenEquipUI.GaugeElem();

	private InvenEquipUI.GaugeElem m_pIntGuage = new InvenEquipUI.GaugeElem();

	private InvenEquipUI.GaugeElem m_pCharmGuage = new InvenEquipUI.GaugeElem();

	private InvenEquipUI.GaugeElem m_pTenaGuage = new InvenEquipUI.GaugeElem();

	/// <summary>
	/// Mount points for the preview model, filled from "BabyDummy1" upward. UpdateContents uses
	/// index 0 below GROWN_LV and index 1 otherwise.
	/// </summary>
	private List<GameObject> m_tDummy = new List<GameObject>();

	/// <summary>
	/// Item codes per grade, rebuilt on every UpdateContents with keys 0 to 5. The NUM_OF_ITEMGRADE
	/// entry collects codes of every grade and acts as the unfiltered list. Each inventory entry
	/// adds its code once.
	/// </summary>
	private Dictionary<define.eItemGrade, List<int>> m_tGradeEquip = new Dictionary<define.eItemGrade, List<int>>();

	/// <summary>
	/// Position inside the list for m_eSelectedSort. It is reset to 0 when the grade changes, on
	/// reset and after reply 239.
	/// </summary>
	private int m_iSelectedItemIndex;

	/// <summary>
	/// The preview model currently shown. This class destroys it before replacing or clearing it.
	/// </summary>
	private Baby m_pCostumeBaby;

	private define.eItemGrade m_eSelectedSort;

	/// <summary>
	/// Last value received in reply 169. Any value other than 1 hides the cash display.
	/// </summary>
	private int m_iHideFlag;

	public override void Init()
	{
		base.Init();
		this.m_pLeftCoin = Find.FindChildComponentLabel(base.gameObject, "LeftCoin");
		this.m_pLeftCash = Find.FindChildComponentLabel(base.gameObject, "LeftCash");
		this.m_pCashSprite = Find.FindChildObject(base.gameObject, "CashSprite");
		this.m_pItemIcon = Find.FindChildComponentSprite(base.gameObject, "ItemIcon");
		this.m_pItemName = Find.FindChildComponentLabel(base.gameObject, "ItemName");
		this.m_pItemDesc = Find.FindChildComponentLabel(base.gameObject, "ItemDesc");
		this.mOptionLabel = Find.FindChildComponentLabel(base.gameObject, "OptionLabel");
		this.m_pSellBtn = Find.FindChildObject(base.gameObject, "SellBtn");
		this.m_pLeftBtn = Find.FindChildObject(base.gameObject, "LeftBtn");
		this.m_pRightBtn = Find.FindChildObject(base.gameObject, "RightBtn");
		this.m_pWearMark = Find.FindChildObject(base.gameObject, "WearMark");
		this.m_pNoItemMark = Find.FindChildObject(base.gameObject, "NoItemMark");
		// Collects "BabyDummy1", "BabyDummy2" and so on, stopping at the first missing name, so
		// the count follows the scene hierarchy.
		int idx = 0;
		while (true)
		{
			GameObject obj = Find.FindChildObject(base.gameObject, "BabyDummy" + (idx + 1));
			if (null == obj)
			{
				break;
			}
			this.m_tDummy.Add(obj);
			idx++;
		}
		this.m_pMiddleLayer = Find.FindChildObject(base.gameObject, "MiddleLayer");
		this.m_pHealthGuage.m_pContainer = Find.FindChildObject(base.gameObject, "HealthGauge");
		// Each gauge's slots are children named "_1", "_2" and so on, and the loop stops at the
		// first gap. It stores each slot's "Foreground" child, so m_tStar[0] comes from slot "_1".
		int cnt = 1;
		while (true)
		{
			GameObject pObj = Find.FindChildObject(this.m_pHealthGuage.m_pContainer, "_" + cnt);
			if (null == pObj)
			{
				break;
			}
			GameObject star = Find.FindChildObject(pObj, "Foreground");
			this.m_pHealthGuage.m_tStar.Add(star);
			cnt++;
		}
		this.m_pIntGuage.m_pContainer = Find.FindChildObject(base.gameObject, "IntGauge");
		cnt = 1;
		while (true)
		{
			GameObject pObj = Find.FindChildObject(this.m_pIntGuage.m_pContainer, "_" + cnt);
			if (null == pObj)
			{
				break;
			}
			GameObject star = Find.FindChildObject(pObj, "Foreground");
			this.m_pIntGuage.m_tStar.Add(star);
			cnt++;
		}
		this.m_pCharmGuage.m_pContainer = Find.FindChildObject(base.gameObject, "CharmGauge");
		cnt = 1;
		while (true)
		{
			GameObject pObj = Find.FindChildObject(this.m_pCharmGuage.m_pContainer, "_" + cnt);
			if (null == pObj)
			{
				break;
			}
			GameObject star = Find.FindChildObject(pObj, "Foreground");
			this.m_pCharmGuage.m_tStar.Add(star);
			cnt++;
		}
		this.m_pTenaGuage.m_pContainer = Find.FindChildObject(base.gameObject, "TenaGauge");
		cnt = 1;
		while (true)
		{
			GameObject pObj = Find.FindChildObject(this.m_pTenaGuage.m_pContainer, "_" + cnt);
			if (null == pObj)
			{
				break;
			}
			GameObject star = Find.FindChildObject(pObj, "Foreground");
			this.m_pTenaGuage.m_tStar.Add(star);
			cnt++;
		}
		this.m_pGradeBtn = Find.FindChildObject(base.gameObject, "GradeBtn");
	}

	public override void ResetContents()
	{
		// Destroys the preview model and blanks the panel. The grade lists are left as they are
		// until the next UpdateContents rebuilds them.
		this.m_iSelectedItemIndex = 0;
		if (this.m_pCostumeBaby != null)
		{
			this.m_pCostumeBaby.Destroy();
			this.m_pCostumeBaby = null;
		}
		this.RefreshItemInfo(null);
		this.m_eSelectedSort = define.eItemGrade.NORMAL;
	}

	protected override void OnUpdate(float dt)
	{
	}

	public override void UpdateContents()
	{
		base.UpdateContents();
		User my = this.m_pFW.GetMy();
		BabyProfile babyProfile = my.GetBabyProfile();
		ItemTable itemTable = this.m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
		EquipItemTable equipItemTable = this.m_pFW.GetSave(define.eSave.EQUIP_ITEM) as EquipItemTable;
		// Creates keys 0 to 5 before filling them. The lookup below needs NUM_OF_ITEMGRADE to be
		// one of these values; otherwise the indexer throws KeyNotFoundException.
		this.m_tGradeEquip.Clear();
		for (int i = 0; i <= 5; i++)
		{
			List<int> pList = new List<int>();
			this.m_tGradeEquip.Add((define.eItemGrade)i, pList);
		}
		List<int> pListAll = this.m_tGradeEquip[define.eItemGrade.NUM_OF_ITEMGRADE];
		Dictionary<int, InvenItem> inven = my.GetInven();
		using (Dictionary<int, InvenItem>.Enumerator enumerator = inven.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<int, InvenItem> current = enumerator.Current;
				InvenItem pInvenItem = current.Value;
				ItemTable.Profile profile = itemTable.GetProfile(pInvenItem.m_iCode);
				// Only equipment that has an equip profile is listed. A profile sex of 2 skips the
				// sex check; any other value must equal the baby's sex, or the item is left out.
				if (profile.type == define.eItem.ITEM_EQUIP)
				{
					EquipItemTable.Profile pEquipItemPf = equipItemTable.GetProfile(profile.code);
					if (pEquipItemPf != null)
					{
						if (pEquipItemPf.sex != 2)
						{
							if (pEquipItemPf.sex != (int)babyProfile.m_eSex)
							{
								continue;
							}
						}
						// Each kept item goes into both its own grade list and the combined list.
						define.eItemGrade grade = profile.grade;
						List<int> pList = this.m_tGradeEquip[grade];
						pList.Add(profile.code);
						pListAll.Add(profile.code);
					}
				}
			}
		}
		this.m_pLeftCoin.text = Func.GetCommaNumber(my.GetCoin());
		this.m_pLeftCash.text = Func.GetCommaNumber(my.GetCash());
		// GradeBtn has children "_0" to "_5". Only the child whose number matches the selected
		// grade stays active, which marks the current filter.
		for (int j = 0; j <= 5; j++)
		{
			GameObject pObj = Find.FindChildObject(this.m_pGradeBtn, "_" + j);
			if (this.m_eSelectedSort == (define.eItemGrade)j)
			{
				pObj.SetActive(true);
			}
			else
			{
				pObj.SetActive(false);
			}
		}
		// An empty list or an out-of-range index yields null. In that case the panel is cleared
		// along with any preview model.
		ItemTable.Profile itemProfileFrom = this.GetItemProfileFrom(this.m_eSelectedSort, this.m_iSelectedItemIndex, babyProfile.m_eSex);
		if (itemProfileFrom == null || itemProfileFrom.type == define.eItem.NUM_OF_ITEM)
		{
			if (this.m_pCostumeBaby != null)
			{
				this.m_pCostumeBaby.Destroy();
				this.m_pCostumeBaby = null;
			}
			this.RefreshItemInfo(null);
		}
		else if (itemProfileFrom.type == define.eItem.ITEM_EQUIP)
		{
			int lv = my.GetLv();
			// The model is built for the player's level, the baby's sex and the item code. If it
			// comes back null, the old preview is dropped and the panel is cleared.
			Baby baby = this.m_pFW.LoadCostumeBaby(lv, babyProfile.m_eSex, itemProfileFrom.code);
			if (baby == null)
			{
				if (this.m_pCostumeBaby != null)
				{
					this.m_pCostumeBaby.Destroy();
					this.m_pCostumeBaby = null;
				}
				this.RefreshItemInfo(null);
			}
			else
			{
				Func.ChangeLayer(baby.GetContainer(), LayerMask.NameToLayer("UI"));
				int index = 0;
				// Below define.GROWN_LV the model goes on the first dummy, and from that level on
				// it uses the second. With fewer than two dummies, a grown model is only logged as
				// an error and never mounted.
				if (lv < define.GROWN_LV)
				{
					index = 0;
				}
				else
				{
					index = 1;
				}
				if (index < 0 || index >= this.m_tDummy.Count)
				{
					Debug.LogError("if(iDummIndex < 0 || iDummIndex >= m_tDummy.Count)");
				}
				else
				{
					GameObject pDummy = this.m_tDummy[index];
					// Reparenting and resetting local position, rotation and scale makes the model
					// sit exactly on the dummy's transform.
					baby.SetParent(pDummy.transform);
					baby.SetLocalPosition(Vector3.zero);
					baby.SetLocalRotation(Quaternion.identity);
					baby.SetLocalScale(Vector3.one);
					// The old preview is destroyed only after the new one is mounted. The field
					// then takes over the new model.
					if (this.m_pCostumeBaby != null)
					{
						this.m_pCostumeBaby.Destroy();
					}
					baby.GetContainer().GetComponent<Animation>().enabled = false;
					baby.GetContainer().GetComponent<Animation>().enabled = true;
					baby.PlayAni(define.eAni.IDLE_0, true, true);
					this.m_pCostumeBaby = baby;
					this.RefreshItemInfo(itemProfileFrom);
				}
			}
		}
		else
		{
			if (this.m_pCostumeBaby != null)
			{
				this.m_pCostumeBaby.Destroy();
				this.m_pCostumeBaby = null;
			}
			this.RefreshItemInfo(null);
		}
	}

	private ItemTable.Profile GetItemProfileFrom(define.eItemGrade eig, int iSelectedItemIndex, define.eSex es)
	{
		// Returns the item profile for the code at the given position in the grade's list. It
		// returns null when the grade key is missing or the index is outside the list.
		if (!this.m_tGradeEquip.ContainsKey(eig))
		{
			return null;
		}
		List<int> list = this.m_tGradeEquip[eig];
		if (iSelectedItemIndex < 0 || iSelectedItemIndex >= list.Count)
		{
			return null;
		}
		int code = list[iSelectedItemIndex];
		ItemTable itemTable = this.m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
		return itemTable.GetProfile(code);
	}

	private void RefreshItemInfo(ItemTable.Profile pf)
	{
		// With no profile, every detail widget is hidden and the sell button is disabled with its
		// "Deactive" look. The price reads "0" and the no-item mark appears.
		if (pf == null)
		{
			this.m_pItemName.gameObject.SetActive(false);
			this.m_pItemDesc.gameObject.SetActive(false);
			this.mOptionLabel.gameObject.SetActive(false);
			this.m_pItemIcon.gameObject.SetActive(false);
			this.m_pMiddleLayer.SetActive(false);
			this.m_pWearMark.SetActive(false);
			this.m_pSellBtn.GetComponent<UIButton>().isEnabled = false;
			Find.FindChildObject(this.m_pSellBtn, "Active").SetActive(false);
			Find.FindChildObject(this.m_pSellBtn, "Deactive").SetActive(true);
			Find.FindChildComponentLabel(this.m_pSellBtn, "Coin").text = "0";
			this.m_pNoItemMark.SetActive(true);
		}
		else
		{
			if (!this.m_pItemName.gameObject.activeSelf)
			{
				this.m_pItemName.gameObject.SetActive(true);
			}
			if (!this.m_pItemDesc.gameObject.activeSelf)
			{
				this.m_pItemDesc.gameObject.SetActive(true);
			}
			if (!this.mOptionLabel.gameObject.activeSelf)
			{
				this.mOptionLabel.gameObject.SetActive(true);
			}
			if (!this.m_pItemIcon.gameObject.activeSelf)
			{
				this.m_pItemIcon.gameObject.SetActive(true);
			}
			this.m_pSellBtn.GetComponent<UIButton>().isEnabled = true;
			Find.FindChildObject(this.m_pSellBtn, "Active").SetActive(true);
			Find.FindChildObject(this.m_pSellBtn, "Deactive").SetActive(false);
			this.m_pNoItemMark.SetActive(false);
			if (!this.m_pMiddleLayer.activeSelf)
			{
				this.m_pMiddleLayer.SetActive(true);
			}
			this.m_pItemName.text = pf.name;
			this.m_pItemDesc.text = pf.desc;
			int iOptionPercent;
			// Maps grade to the percentage in the option label: NORMAL 1, BRONZE 2, SILVER 3, GOLD
			// 5, DIA 10, and any other grade 0. A GOLD item therefore shows 5.
			switch (pf.grade)
			{
			case define.eItemGrade.NORMAL:
				iOptionPercent = 1;
				break;
			case define.eItemGrade.BRONZE:
				iOptionPercent = 2;
				break;
			case define.eItemGrade.SILVER:
				iOptionPercent = 3;
				break;
			case define.eItemGrade.GOLD:
				iOptionPercent = 5;
				break;
			case define.eItemGrade.DIA:
				iOptionPercent = 10;
				break;
			default:
				iOptionPercent = 0;
				break;
			}
			this.mOptionLabel.text = "전체 속성치 " + iOptionPercent + "% 증가";
			EquipItemTable equipItemTable = this.m_pFW.GetSave(define.eSave.EQUIP_ITEM) as EquipItemTable;
			EquipItemTable.Profile profile = equipItemTable.GetProfile(pf.code);
			// The stat gauges are shown only when the item has an equip profile.
			if (profile == null)
			{
				this.m_pMiddleLayer.SetActive(false);
			}
			else
			{
				this.m_pMiddleLayer.SetActive(true);
				// Star i is lit when i is at most the grade's integer value, so grade value g
				// lights g + 1 stars. For example, with five stars and a grade value of 2, stars 0
				// to 2 are on and stars 3 and 4 are off. All four gauges show the same count.
				int iGrade = (int)pf.grade;
				for (int i = 0; i < this.m_pHealthGuage.m_tStar.Count; i++)
				{
					if (i <= iGrade)
					{
						this.m_pHealthGuage.m_tStar[i].SetActive(true);
					}
					else
					{
						this.m_pHealthGuage.m_tStar[i].SetActive(false);
					}
				}
				for (int j = 0; j < this.m_pIntGuage.m_tStar.Count; j++)
				{
					if (j <= iGrade)
					{
						this.m_pIntGuage.m_tStar[j].SetActive(true);
					}
					else
					{
						this.m_pIntGuage.m_tStar[j].SetActive(false);
					}
				}
				for (int k = 0; k < this.m_pCharmGuage.m_tStar.Count; k++)
				{
					if (k <= iGrade)
					{
						this.m_pCharmGuage.m_tStar[k].SetActive(true);
					}
					else
					{
						this.m_pCharmGuage.m_tStar[k].SetActive(false);
					}
				}
				for (int l = 0; l < this.m_pTenaGuage.m_tStar.Count; l++)
				{
					if (l <= iGrade)
					{
						this.m_pTenaGuage.m_tStar[l].SetActive(true);
					}
					else
					{
						this.m_pTenaGuage.m_tStar[l].SetActive(false);
					}
				}
			}
			BabyProfile babyProfile = this.m_pFW.GetMy().GetBabyProfile();
			// The wear mark shows when this code matches the costume the baby currently wears.
			if (babyProfile.m_iEquipCostume == pf.code)
			{
				this.m_pWearMark.SetActive(true);
			}
			else
			{
				this.m_pWearMark.SetActive(false);
			}
			UIAtlas pIconAtlas = this.m_pFW.GetAtlasFromItemIconName(pf.icon);
			// If no atlas holds the icon, only the sprite name changes to "i0" and the previous
			// atlas stays on the widget.
			if (null == pIconAtlas)
			{
				this.m_pItemIcon.spriteName = "i0";
			}
			else
			{
				this.m_pItemIcon.atlas = pIconAtlas;
				this.m_pItemIcon.spriteName = pf.icon;
			}
			UILabel pCoin = Find.FindChildComponentLabel(this.m_pSellBtn, "Coin");
			pCoin.text = Func.GetCommaNumber(pf.sell);
		}
	}

	public override void OnClick(GameObject over)
	{
		if (over == this.m_pSellBtn)
		{
			User my = this.m_pFW.GetMy();
			// Selling re-checks that the selected grade and index point at a list entry, and
			// returns silently otherwise.
			if (!this.m_tGradeEquip.ContainsKey(this.m_eSelectedSort))
			{
				return;
			}
			List<int> list = this.m_tGradeEquip[this.m_eSelectedSort];
			if (this.m_iSelectedItemIndex < 0 || this.m_iSelectedItemIndex >= list.Count)
			{
				return;
			}
			Text text = this.m_pFW.GetText();

			BabyProfile babyProfile = my.GetBabyProfile();
			// The code is copied into a local so the confirm callback sells this item even if the
			// selection moves before the player answers.
			int iSelectedItemCode = list[this.m_iSelectedItemIndex];
			// The worn costume cannot be sold; the player gets only an OK message box.
			if (babyProfile.m_iEquipCostume == iSelectedItemCode)
			{
				this.m_pFW.PopMsgBox(text.m_Text.NOT_SELL_EQUIP_WEAR, MsgBoxUI.eBtnType.OK, delegate
				{
					MsgBoxUI.ins.SetVisible(false);
				}, null);
			}
			else
			{
				ItemTable itemTable = this.m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
				ItemTable.Profile profile = itemTable.GetProfile(iSelectedItemCode);
				string commaNumber = Func.GetCommaNumber(profile.sell);
				string msg = text.GetParamString(text.m_Text.SELL_ITEM2,
					profile.name,
					commaNumber
				);
				// On confirm, a request to sell one unit of the code is sent with the stored
				// account id and password. The box then closes and the network wait screen opens,
				// which OnRecv closes on message 239. Cancel only closes the box.
				this.m_pFW.PopMsgBox(msg, MsgBoxUI.eBtnType.OK_AND_CANCEL, delegate
				{
					WebNetExtend webNet = this.m_pFW.GetWebNet();
					req_item_sell_u_s pReq = req_item_sell_u_s.GetInstance();
					pReq.m_pAccount = Preference.GetAccountId();
					pReq.m_pPassword = Preference.GetAccountPw();
					pReq.m_iCode = iSelectedItemCode;
					pReq.m_iCount = 1;
					webNet.Send_req_item_sell_u_s(pReq);
					MsgBoxUI.ins.SetVisible(false);
					UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
				}, delegate
				{
					MsgBoxUI.ins.SetVisible(false);
				});
			}
		}
		else if (over == this.m_pLeftBtn)
		{
			// Moving left stops at 0. Only a real change triggers UpdateContents, so pressing at
			// the first entry does nothing.
			this.m_iSelectedItemIndex--;
			if (this.m_iSelectedItemIndex < 0)
			{
				this.m_iSelectedItemIndex = 0;
			}
			else
			{
				this.UpdateContents();
			}
		}
		else if (over == this.m_pRightBtn)
		{
			// Moving right undoes the step when it would pass the last entry. With an empty list,
			// the index goes from 0 to 1 and back to 0 with no refresh.
			int count = this.m_tGradeEquip[this.m_eSelectedSort].Count;
			this.m_iSelectedItemIndex++;
			if (this.m_iSelectedItemIndex >= count)
			{
				this.m_iSelectedItemIndex--;
			}
			else
			{
				this.UpdateContents();
			}
		}
		else if (over == this.m_pGradeBtn)
		{
			// Each press resets the index and moves the filter one enum value up. From
			// NUM_OF_ITEMGRADE, the combined list, it wraps back to NORMAL.
			this.m_iSelectedItemIndex = 0;
			if (this.m_eSelectedSort == define.eItemGrade.NUM_OF_ITEMGRADE)
			{
				this.m_eSelectedSort = define.eItemGrade.NORMAL;
			}
			else
			{
				this.m_eSelectedSort++;
			}
			this.UpdateContents();
		}
	}

	public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
	{
		// Only group 1 messages are handled.
		if (bGroup != 1)
		{
			return;
		}
		switch (bMsg)
		{
		case 239:
			// Message 239 resets the selection to the first entry, rebuilds the lists and closes
			// the network wait screen opened by the sell confirmation.
			this.m_iSelectedItemIndex = 0;
			this.UpdateContents();
			UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
			break;
		case 169:
			{
				// On success, message 169 copies m_iLandatixAd into both this panel and
				// ShopFoodDownLayer. Any value other than 1 hides the cash label and icon, and
				// nothing in this class shows them again.
				res_apple_btn_show_s_u pRecv = pRes as res_apple_btn_show_s_u;
				if (pRecv.m_eRes == define.eResult.SUCCESS)
				{
					ShopFoodDownLayer.ins.m_iHideFlag = pRecv.m_iLandatixAd;
					this.m_iHideFlag = pRecv.m_iLandatixAd;
					if (this.m_iHideFlag != 1)
					{
						this.m_pLeftCash.gameObject.SetActive(false);
						this.m_pCashSprite.SetActive(false);
					}
				}
				break;
			}
		}
	}

	protected override void OnVisible(bool Is)
	{
		if (Is)
		{
		}
	}
}
