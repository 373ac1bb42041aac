/*
 * Drives a slide-in panel where the player links inventory items to numbered slots for the
 * selected need, then starts the action by sending a request to the server. Slot links live in
 * Preference, keyed by need and slot index. RefreshSlotItem reads them back, drops links whose
 * item is unknown or out of stock, and redraws each slot. Focusing a slot switches to the expanded
 * layer and rebuilds a filtered item list; clicking a row writes the link and calls
 * UpdateContents, which also gates the start button and totals the coin and time labels per visit
 * mode. SetNeed must be called before UpdateContents does anything.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LeftSlotUI : UI
{
    /// <summary>
    /// Holds the widgets of one slot found under the Slots object, plus the item code it shows,
    /// where -1 means no item. The icon's active flag doubles as the record of whether an item is
    /// linked, so SetVisibleLinkedItem and IsVisibleLinkedItem must stay in step.
    /// </summary>
    private class SlotElem
    {
        /// <summary>
        /// FOCUS shows both the focus and active overlays, ACTIVE shows only the active overlay,
        /// and DISABLE shows only the disable overlay.
        /// </summary>
        public enum eState
        {
            FOCUS,
            ACTIVE,
            DISABLE,
        }

        public GameObject m_pContainer;
        public UISprite m_pIcon;
        public UILabel m_pCount;
        public GameObject m_pForcus;
        public GameObject m_pActive;
        public GameObject m_pDisable;
        public GameObject m_pClearBtn;
        public int m_iItemCode = -1;

        /// <summary>
        /// Shows or hides the icon, count and clear button together; hiding them is how a slot is
        /// marked empty, because IsVisibleLinkedItem reads only the icon.
        /// </summary>
        public void SetVisibleLinkedItem(bool IsVisible)
        {
            if (IsVisible == true)
            {
                m_pIcon.gameObject.SetActive(true);
                m_pCount.gameObject.SetActive(true);
                m_pClearBtn.SetActive(true);
            }
            else
            {
                m_pIcon.gameObject.SetActive(false);
                m_pCount.gameObject.SetActive(false);
                m_pClearBtn.SetActive(false);
            }
        }

        public bool IsVisibleLinkedItem()
        {
            return m_pIcon.gameObject.activeSelf;
        }

        /// <summary>
        /// Each overlay is toggled only when its current active flag differs from the target, so
        /// repeating the same state leaves the objects untouched.
        /// </summary>
        public void SetState(eState e)
        {
            switch (e)
            {
            case eState.FOCUS:
                if (m_pForcus.activeSelf == false)
                {
                    m_pForcus.SetActive(true);
                }

                if (m_pActive.activeSelf == false)
                {
                    m_pActive.SetActive(true);
                }

                if (m_pDisable.activeSelf == true)
                {
                    m_pDisable.SetActive(false);
                }
                break;
            case eState.ACTIVE:
                if (m_pForcus.activeSelf == true)
                {
                    m_pForcus.SetActive(false);
                }

                if (m_pActive.activeSelf == false)
                {
                    m_pActive.SetActive(true);
                }

                if (m_pDisable.activeSelf == true)
                {
                    m_pDisable.SetActive(false);
                }
                break;
            case eState.DISABLE:
                if (m_pForcus.activeSelf == true)
                {
                    m_pForcus.SetActive(false);
                }

                if (m_pActive.activeSelf == true)
                {
                    m_pActive.SetActive(false);
                }

                if (m_pDisable.activeSelf == false)
                {
                    m_pDisable.SetActive(true);
                }
                break;
            }
        }
    }

    /// <summary>
    /// One cloned row of the item list; m_iItemCode is the inventory item it shows, matched against
    /// a slot's code for highlighting and used as the link when the row is clicked.
    /// </summary>
    private class ItemElem
    {
        public GameObject m_pContainer;
        public UISprite m_pIcon;
        public UILabel m_pName;
        public UILabel m_pCount;
        public UISprite m_pBackground;
        public int m_iItemCode = -1;
    }

    private GameObject m_pStartBtn;
    private GameObject m_pBasicLayer;
    private GameObject m_pOpenBtn;
    private GameObject m_pExpandLayer;
    private GameObject m_pCloseBtn;
    private UILabel m_pHeartTime;
    private UILabel m_pHeartCoin;
    private GameObject m_pScrollView;
    private UITable m_pTable;
    private GameObject m_pElemSrc;
    private GameObject m_pRoot;

    /// <summary>
    /// Row background tints: white for the row linked to the focused slot, and a light gray of 193
    /// out of 255 in each channel for every other row.
    /// </summary>
    private Color m_ActiveColor = Color.white;
    private Color m_DeActiveColor = new Color(193.0f / 255.0f, 193.0f / 255.0f, 193.0f / 255.0f);

    /// <summary>
    /// Tween duration read in Init, so SetOriginalMoveSec can restore it after SetMoveSec changes
    /// it.
    /// </summary>
    private float m_fOriginMoveSec;

    /// <summary>
    /// Slots in discovery order: index 0 is the child named e_1, index 1 is e_2, and so on. OnClick
    /// indexes slots 0 to 3 directly, so the prefab needs at least four.
    /// </summary>
    private List<SlotElem> m_tSlot = new List<SlotElem>();
    /// <summary>
    /// Index into m_tSlot of the expanded slot, or -1 when none is focused and the basic layer is
    /// shown.
    /// </summary>
    private int m_iFocusedSlot = -1;
    /// <summary>
    /// Scroll view position and panel clip offset captured in Init; RefreshItemList restores both
    /// so each rebuilt list opens at its initial scroll.
    /// </summary>
    private Vector3 m_OriginalScrollViewLPos = Vector3.zero;
    private Vector2 m_fScrollViewPanelOffset = Vector2.zero;
    private List<ItemElem> m_tElem = new List<ItemElem>();

    /// <summary>
    /// Selected need; NUM_OF_NEED means none is set and UpdateContents returns early. It is also
    /// cast to int to index per-need heart time arrays and to compare against item types.
    /// </summary>
    private define.eNeed m_eNeed = define.eNeed.NUM_OF_NEED;
    /// <summary>
    /// Level used for the item level window in the list and in the start checks; UpdateContents
    /// sets it from the visited user's record, from the player's own level, or to 1.
    /// </summary>
    private int m_iBabyOwnerLv = 1;
    /// <summary>
    /// m_bHiding is true while the slide-out tween runs; m_iHideSeq is bumped by every show and
    /// hide so that only the latest hide's delayed callback deactivates the object.
    /// </summary>
    private bool m_bHiding = false;
    private int m_iHideSeq = 0;

    public override void Init()
    {
        base.Init();

        // Root's TweenPosition duration is cached here, before any SetMoveSec call can change it.
        m_pRoot = Find.FindChildObject(gameObject, "Root");
        m_fOriginMoveSec = m_pRoot.GetComponent<TweenPosition>().duration;

        m_pBasicLayer = Find.FindChildObject(gameObject, "BasicLayer");
        m_pOpenBtn = Find.FindChildObject(m_pBasicLayer, "OpenBtn");

        m_pExpandLayer = Find.FindChildObject(gameObject, "ExpandLayer");
        m_pCloseBtn = Find.FindChildObject(m_pExpandLayer, "CloseBtn");
        m_pHeartTime = Find.FindChildComponentLabel(m_pExpandLayer, "HeartTime");
        m_pHeartCoin = Find.FindChildComponentLabel(m_pExpandLayer, "HeartCoin");
        m_pScrollView = Find.FindChildObject(gameObject, "ScrollView");
        m_OriginalScrollViewLPos = m_pScrollView.transform.localPosition;
        m_fScrollViewPanelOffset = m_pScrollView.GetComponent<UIPanel>().clipOffset;

        m_pStartBtn = Find.FindChildObject(gameObject, "StartBtn");

        GameObject pSlotParent = Find.FindChildObject(gameObject, "Slots");

        // Probes e_1, e_2 and onward under Slots and stops at the first missing name, so slots
        // must be numbered without gaps; each slot starts hidden, which marks it empty.
        int index = 1;
        for (; ; )
        {
            GameObject pSlot = Find.FindChildObject(pSlotParent, "e_" + index);
            if (null == pSlot)
            {
                break;
            }

            SlotElem elem = new SlotElem();
            elem.m_pContainer = pSlot;
            elem.m_pCount = Find.FindChildComponentLabel(pSlot, "Count");
            elem.m_pIcon = Find.FindChildComponentSprite(pSlot, "Icon");
            elem.m_pForcus = Find.FindChildObject(pSlot, "Forcus");
            elem.m_pActive = Find.FindChildObject(pSlot, "Active");
            elem.m_pDisable = Find.FindChildObject(pSlot, "Disable");
            elem.m_pClearBtn = Find.FindChildObject(pSlot, "ClearBtn");
            elem.SetVisibleLinkedItem(false);
            m_tSlot.Add(elem);

            ++index;
        }

        m_pTable = Find.FindChildComponentTable(gameObject, "Table");
        m_pElemSrc = Find.FindChildObject(m_pTable.gameObject, "Elem");

        // The row template stays inactive so it never shows in the table; CreateElem clones it for
        // each row.
        m_pElemSrc.SetActive(false);
    }

    /// <summary>
    /// Only the owner level goes back to 1; the need, the focus and the stored slot links are left
    /// as they are.
    /// </summary>
    public override void ResetContents()
    {
        m_iBabyOwnerLv = 1;
    }

    public void SetNeed(define.eNeed e)
    {
        m_eNeed = e;
    }

    public define.eNeed GetNeed()
    {
        return m_eNeed;
    }

    /// <summary>
    /// Refreshes slots first so the start button checks below see current links, then decides
    /// whether the start button is usable, re-applies the current focus, and fills the coin and
    /// time labels.
    /// </summary>
    public override void UpdateContents()
    {
        base.UpdateContents();

        if (m_eNeed == define.eNeed.NUM_OF_NEED)
        {
            return;
        }

        RefreshSlotItem();

        User my = m_pFW.GetMy();
        Text text = m_pFW.GetText();

        // In a friend visit the button depends on the friend's remaining heart time for this need
        // and on required slots 0 and 1 both holding stock; with no friend record the button is
        // left enabled and the level falls back to 1.
        if (m_pFW.IsFriendVisitMode() == true)
        {
            FriendVisit pFriendVisit = m_pFW.GetFriendVisit();
            Friend pMy = my.GetFriendFromUserSerial(pFriendVisit.GetUserSerial());
            if (null != pMy)
            {
                m_iBabyOwnerLv = pMy.m_bLv;

                int iLeftHeartTime = pMy.m_iLeftHeartTime[(int)m_eNeed];
                if (iLeftHeartTime > 0)
                {
                    m_pStartBtn.GetComponent<Collider>().enabled = true;
                    Find.FindChildObject(m_pStartBtn, "Active").SetActive(true);
                    Find.FindChildObject(m_pStartBtn, "Disable").SetActive(false);

                    // Slots 0 and 1 are required, so if either is empty or its count is zero the
                    // button is disabled again even though heart time remains.
                    if (IsExistItemFromSlot(0) == false || IsExistItemFromSlot(1) == false)
                    {
                        m_pStartBtn.GetComponent<Collider>().enabled = false;
                        Find.FindChildObject(m_pStartBtn, "Active").SetActive(false);
                        Find.FindChildObject(m_pStartBtn, "Disable").SetActive(true);
                    }
                }
                else
                {
                    m_pStartBtn.GetComponent<Collider>().enabled = false;
                    Find.FindChildObject(m_pStartBtn, "Active").SetActive(false);
                    Find.FindChildObject(m_pStartBtn, "Disable").SetActive(true);
                }
            }
            else
            {
                m_pStartBtn.GetComponent<Collider>().enabled = true;
                Find.FindChildObject(m_pStartBtn, "Active").SetActive(true);
                Find.FindChildObject(m_pStartBtn, "Disable").SetActive(false);

                m_iBabyOwnerLv = 1;
            }
        }
        else if (m_pFW.IsSchoolMemberVisitMode() == true)
        {
            // A school member visit mirrors the friend branch, reading the level and heart time
            // from the school member list entry for the visited user.
            SchoolMemberVisit pSchoolMemberVisit = m_pFW.GetSchoolMemberVisit();
            SchoolMemberList pSchoolMemberList = m_pFW.GetSave(define.eSave.SCHOOL_MEMBER_LIST) as SchoolMemberList;
            SchoolMember pSchoolMember = pSchoolMemberList.GetFromUserSerial(pSchoolMemberVisit.GetUserSerial());
            if (null != pSchoolMember)
            {
                m_iBabyOwnerLv = pSchoolMember.m_bLv;

                int iLeftHeartTime = pSchoolMember.m_iLeftHeartTime[(int)m_eNeed];
                if (iLeftHeartTime > 0)
                {
                    m_pStartBtn.GetComponent<Collider>().enabled = true;
                    Find.FindChildObject(m_pStartBtn, "Active").SetActive(true);
                    Find.FindChildObject(m_pStartBtn, "Disable").SetActive(false);

                    if (IsExistItemFromSlot(0) == false || IsExistItemFromSlot(1) == false)
                    {
                        m_pStartBtn.GetComponent<Collider>().enabled = false;
                        Find.FindChildObject(m_pStartBtn, "Active").SetActive(false);
                        Find.FindChildObject(m_pStartBtn, "Disable").SetActive(true);
                    }
                }
                else
                {
                    m_pStartBtn.GetComponent<Collider>().enabled = false;
                    Find.FindChildObject(m_pStartBtn, "Active").SetActive(false);
                    Find.FindChildObject(m_pStartBtn, "Disable").SetActive(true);
                }
            }
            else
            {
                m_pStartBtn.GetComponent<Collider>().enabled = true;
                Find.FindChildObject(m_pStartBtn, "Active").SetActive(true);
                Find.FindChildObject(m_pStartBtn, "Disable").SetActive(false);

                m_iBabyOwnerLv = 1;
            }
        }
        else
        {
            // For the player's own baby, the owner level is the player's level, converted to an
            // age to select the need-time profile.
            m_iBabyOwnerLv = my.GetLv();
            BabyProfile pProfile = my.GetBabyProfile();
            int iAge = m_pFW.GetBabyAgeFromLv(m_iBabyOwnerLv);

            NeedTimeTable pNeedTimeTable = m_pFW.GetSave(define.eSave.NEEDTIME) as NeedTimeTable;
            NeedTimeTable.Profile pNeedProfile = pNeedTimeTable.GetProfile(m_eNeed, iAge);

            // Picks the elapsed-seconds field of the baby profile that matches the need; any other
            // need value leaves it at 0.
            long lFlowSec = 0;
            switch (m_eNeed)
            {
                case define.eNeed.MEAL:
                    lFlowSec = pProfile.m_lFlowMealSec;
                    break;
                case define.eNeed.CLEAN:
                    lFlowSec = pProfile.m_lFlowCleanSec;
                    break;
                case define.eNeed.SLEEP:
                    lFlowSec = pProfile.m_lFlowAwakenSec;
                    break;
                case define.eNeed.TOILET:
                    lFlowSec = pProfile.m_lFlowExcretSec;
                    break;
            }

            // The button is enabled only when IsNeedTime accepts the elapsed seconds against the
            // profile and both required slots hold stock.
            bool IsNeedTime = m_pFW.IsNeedTime(lFlowSec, pNeedProfile);

            if (IsNeedTime == true)
            {
                m_pStartBtn.GetComponent<Collider>().enabled = true;
                Find.FindChildObject(m_pStartBtn, "Active").SetActive(true);
                Find.FindChildObject(m_pStartBtn, "Disable").SetActive(false);

                if (IsExistItemFromSlot(0) == false || IsExistItemFromSlot(1) == false)
                {
                    m_pStartBtn.GetComponent<Collider>().enabled = false;
                    Find.FindChildObject(m_pStartBtn, "Active").SetActive(false);
                    Find.FindChildObject(m_pStartBtn, "Disable").SetActive(true);
                }
            }
            else
            {
                m_pStartBtn.GetComponent<Collider>().enabled = false;
                Find.FindChildObject(m_pStartBtn, "Active").SetActive(false);
                Find.FindChildObject(m_pStartBtn, "Disable").SetActive(true);
            }
        }



        // Re-applies the current focus; because the index has not changed, this redraws the layers
        // and slots but does not rebuild the item list.
        ForceSlotFocus(m_iFocusedSlot);

        // Visit totals: the base coin comes from the need-time profile for the player's own level,
        // not the visited owner's, and each visible slot with stock adds its granulation coin.
        // Example: base 100 plus slot items of 20 and 30 shows 150. The time label is fixed at
        // zero.
        if (m_pFW.IsFriendVisitMode() == true || m_pFW.IsSchoolMemberVisitMode() == true)
        {
            GranulationItemTable pGTable = m_pFW.GetSave(define.eSave.GRANULATION_ITEM) as GranulationItemTable;
            NeedTimeTable pNeedTimeTable = m_pFW.GetSave(define.eSave.NEEDTIME) as NeedTimeTable;
            NeedTimeTable.Profile pNeedProfile = pNeedTimeTable.GetProfile(m_eNeed, m_pFW.GetBabyAgeFromLv(my.GetLv()));

            int iTotalCoin = pNeedProfile.coin;

            for (int i = 0; i < m_tSlot.Count; ++i)
            {
                SlotElem pSlotElem = m_tSlot[i];
                if (pSlotElem.IsVisibleLinkedItem() == false)
                {
                    continue;
                }

                int iCount = my.GetItemCountFromInven(pSlotElem.m_iItemCode);
                if (iCount <= 0)
                {
                    continue;
                }

                GranulationItemTable.Profile pProfile = pGTable.GetProfile(pSlotElem.m_iItemCode);
                // A slot item missing from the granulation table raises an alert and adds nothing,
                // but the loop goes on with the remaining slots.
                if (null == pProfile)
                {
                    m_pFW.PopAlertMsgBox("Not exist item- " + pSlotElem.m_iItemCode + ", Check granulation.xls!!", AlertMsgBoxUI.eBtnType.OK, () =>
                    {
                        UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false);
                    }, null);
                }
                else
                {
                    iTotalCoin += pProfile.coin;
                }
            }

            m_pHeartCoin.text = Func.GetUnitNumer(iTotalCoin);
            m_pHeartTime.text = "0" + text.m_Text.MINUTE;
        }
        else
        {
            // Own-baby totals: the profile's fever plus each stocked slot item's time, and the
            // profile's coin plus each slot item's coin.
            int iHour = 0;
            int iTotalCoin = 0;
            NeedTimeTable pNeedTimeTable = m_pFW.GetSave(define.eSave.NEEDTIME) as NeedTimeTable;
            NeedTimeTable.Profile pNeedProfile = pNeedTimeTable.GetProfile(m_eNeed, m_pFW.GetBabyAgeFromLv(my.GetLv()));
            iHour += pNeedProfile.fever;
            iTotalCoin += pNeedProfile.coin;


            GranulationItemTable pGTable = m_pFW.GetSave(define.eSave.GRANULATION_ITEM) as GranulationItemTable;
            for (int i = 0; i < m_tSlot.Count; ++i)
            {
                SlotElem pSlotElem = m_tSlot[i];
                if (pSlotElem.IsVisibleLinkedItem() == false)
                {
                    continue;
                }

                int iCount = my.GetItemCountFromInven(pSlotElem.m_iItemCode);
                if (iCount <= 0)
                {
                    continue;
                }

                GranulationItemTable.Profile pProfile = pGTable.GetProfile(pSlotElem.m_iItemCode);
                if (null == pProfile)
                {
                    m_pFW.PopAlertMsgBox("Not exist item- " + pSlotElem.m_iItemCode + ", Check granulation.xls!!", AlertMsgBoxUI.eBtnType.OK, () =>
                    {
                        UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false);
                    }, null);
                }
                else
                {
                    iHour += pProfile.time;
                    iTotalCoin += pProfile.coin;
                }
            }


            // 하트가 찍힌다면
            bool IsHeartTime = m_pFW.IsHeartTime(m_eNeed);
            // When IsHeartTime is false for this need, the coin label shows 0 while the time total
            // is still shown.
            if (IsHeartTime == false)
            {
                iTotalCoin = 0;
            }

            m_pHeartCoin.text = Func.GetUnitNumer(iTotalCoin);

            // Integer division by 60 drops the remainder: a sum of 135 becomes 2, and any sum
            // under 60 becomes 0.
            iHour = iHour / 60;
            m_pHeartTime.text = iHour.ToString() + text.m_Text.MINUTE;
        }
    }

    /// <summary>
    /// Reads each slot's stored link for the current need and validates it against the item table
    /// and the inventory. A link to an item with no profile or no stock is erased from Preference
    /// and the slot is drawn empty and disabled, so used-up items unlink on the next refresh. Valid
    /// slots show their count and icon and take FOCUS if they are the focused slot, otherwise
    /// ACTIVE.
    /// </summary>
    private void RefreshSlotItem()
    {
        User my = m_pFW.GetMy();

        ItemTable pITable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
        for (int i = 0; i < m_tSlot.Count; ++i)
        {
            SlotElem pSlot = m_tSlot[i];
            int iItemCode = Preference.GetLinkedSlotItem(m_eNeed, i);
            ItemTable.Profile pProfile = pITable.GetProfile(iItemCode);
            if (null == pProfile)
            {
                pSlot.m_iItemCode = -1;
                Preference.SetLinkToItemSlot(m_eNeed, i, -1);

                pSlot.SetVisibleLinkedItem(false);
                pSlot.SetState(SlotElem.eState.DISABLE);
                continue;
            }

            pSlot.m_iItemCode = iItemCode;

            InvenItem pInvenItem = my.GetItemFromInven(iItemCode);
            if (null == pInvenItem || pInvenItem.m_sCount <= 0)
            {
                pSlot.m_iItemCode = -1;
                Preference.SetLinkToItemSlot(m_eNeed, i, -1);

                pSlot.SetVisibleLinkedItem(false);
                pSlot.SetState(SlotElem.eState.DISABLE);
                continue;
            }


            pSlot.m_pCount.text = pInvenItem.m_sCount.ToString();
            UIAtlas pAtlas = m_pFW.GetAtlasFromItemIconName(pProfile.icon);
            // When no atlas is found for the icon name, only the sprite name is set to i0, and the
            // sprite keeps whatever atlas it already has.
            if (null == pAtlas)
            {
                pSlot.m_pIcon.spriteName = "i0";
            }
            else
            {
                pSlot.m_pIcon.atlas = pAtlas;
                pSlot.m_pIcon.spriteName = pProfile.icon;
            }

            pSlot.SetVisibleLinkedItem(true);

            if (null == pInvenItem || pInvenItem.m_sCount <= 0)
            {
                pSlot.SetState(SlotElem.eState.DISABLE);
            }
            else
            {
                int iFocusSlot = GetFocusedSlot();
                if (iFocusSlot == i)
                {
                    pSlot.SetState(SlotElem.eState.FOCUS);
                }
                else
                {
                    pSlot.SetState(SlotElem.eState.ACTIVE);
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the list of inventory items that may go into the given slot, reusing row objects by
    /// position. An item is listed only if its count is positive, it is not linked to another slot,
    /// it has an item profile whose type equals the need, the owner level lies within its min and
    /// max levels inclusive, and its granulation slot fits.
    /// </summary>
    private void RefreshItemList(int iFocusSlot)
    {
        // The scroll is reset before the rows change, so the list opens at its starting position.
        m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
        m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;

        ItemTable pITable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
        GranulationItemTable pGTable = m_pFW.GetSave(define.eSave.GRANULATION_ITEM) as GranulationItemTable;

        User my = m_pFW.GetMy();

        Dictionary<int, InvenItem> tInven = my.GetInven();
        int iElem = 0;
        // Rows follow the enumeration order of the inventory dictionary.
        foreach (KeyValuePair<int, InvenItem> kv in tInven)
        {
            InvenItem pItem = kv.Value;
            if (pItem.m_sCount <= 0)
            {
                continue;
            }

            // 이미 다른 슬롯에 셋팅 되었다면 리스트에 표출 시키지 않는다
            bool IsSameItem = false;
            for (int i = 0; i < m_tSlot.Count; ++i)
            {
                // The focused slot is skipped so that the item it already holds stays in the list
                // and can be highlighted below.
                if (iFocusSlot == i)
                {
                    continue;
                }

                if (pItem.m_iCode == m_tSlot[i].m_iItemCode)
                {
                    IsSameItem = true;
                    break;
                }
            }

            if (IsSameItem == true)
            {
                continue;
            }

            ItemTable.Profile pProfile = pITable.GetProfile(pItem.m_iCode);
            if (null == pProfile)
            {
                Debug.LogError("Not found item- " + pItem.m_iCode);
                continue;
            }

            if ((int)pProfile.type != (int)m_eNeed)
            {
                continue;
            }

            if (m_iBabyOwnerLv < pProfile.min_lv || m_iBabyOwnerLv > pProfile.max_lv)
            {
                continue;
            }

            GranulationItemTable.Profile pGProfile = pGTable.GetProfile(pItem.m_iCode);
            if (null == pGProfile)
            {
                continue;
            }

            // Slots 0 and 1 accept only items whose granulation slot equals that index, while
            // slots 2 and above share every item whose granulation slot is 2 or more. Example:
            // focusing slot 3 lists items with granulation slot 2 as well as 3.
            if (iFocusSlot < 2)
            {
                if (pGProfile.slot != iFocusSlot)
                {
                    continue;
                }
            }
            else
            {
                if (pGProfile.slot < 2)
                {
                    continue;
                }
            }

            // A new row is cloned only when more rows are needed than exist; each is named e_
            // followed by its list position.
            if (iElem >= m_tElem.Count)
            {
                m_tElem.Add(CreateElem(m_pTable.gameObject, "e_" + iElem));
            }

            ItemElem item = m_tElem[iElem++];
            item.m_pName.text = pProfile.name;
            item.m_iItemCode = pItem.m_iCode;

            UIAtlas pAtlas = m_pFW.GetAtlasFromItemIconName(pProfile.icon);
            if (null == pAtlas)
            {
                item.m_pIcon.spriteName = "i0";
            }
            else
            {
                item.m_pIcon.atlas = pAtlas;
                item.m_pIcon.spriteName = pProfile.icon;
            }

            item.m_pCount.text = pItem.m_sCount.ToString();
            item.m_pContainer.SetActive(true);
        }

        // Rows beyond the number used are destroyed and removed, so m_tElem matches the visible
        // list exactly.
        for (int i = iElem; i < m_tElem.Count; ++i)
        {
            Destroy(m_tElem[i].m_pContainer);
        }
        m_tElem.RemoveRange(iElem, m_tElem.Count - iElem);

        // Asks the table to lay the rows out again on its next update.
        m_pTable.repositionNow = true;


        // Highlights the row holding the focused slot's current item with the active tint and
        // replays its scale tween from the start; the other rows get the gray tint.
        if (iFocusSlot >= 0 && iFocusSlot < m_tSlot.Count)
        {
            SlotElem pSlotElem = m_tSlot[iFocusSlot];
            for (int i = 0; i < m_tElem.Count; ++i)
            {
                ItemElem pItemElem = m_tElem[i];
                if (pSlotElem.m_iItemCode == pItemElem.m_iItemCode)
                {
                    pItemElem.m_pBackground.color = m_ActiveColor;
                    TweenScale pTween = pItemElem.m_pContainer.GetComponent<TweenScale>();
                    pTween.ResetToBeginning();
                    pTween.enabled = true;
                }
                else
                {
                    pItemElem.m_pBackground.color = m_DeActiveColor;
                }
            }
        }
    }

    /// <summary>
    /// True while any slot is focused, which is while the expanded layer is showing.
    /// </summary>
    public bool IsFocusSlot()
    {
        return m_iFocusedSlot == -1 ? false : true;
    }

    /// <summary>
    /// Sets the focus index and switches layers to match: -1 shows the basic layer and hides the
    /// expanded layer and scroll view, while an index shows both. The list is rebuilt only when the
    /// index differs from the previous one, and both paths end by redrawing the slots so the FOCUS
    /// overlay moves.
    /// </summary>
    public void ForceSlotFocus(int iSlotIndex)
    {

        int iOldFocusedSlot = m_iFocusedSlot;
        m_iFocusedSlot = iSlotIndex;

        if (iSlotIndex == -1)
        {
            if (m_pBasicLayer.activeSelf == false)
            {
                m_pBasicLayer.SetActive(true);
            }

            if (m_pExpandLayer.activeSelf == true)
            {
                m_pExpandLayer.SetActive(false);
            }

            if (m_pScrollView.activeSelf == true)
            {
                m_pScrollView.SetActive(false);
            }

            RefreshSlotItem();
        }
        else
        {
            if (m_pBasicLayer.activeSelf == true)
            {
                m_pBasicLayer.SetActive(false);
            }

            if (m_pExpandLayer.activeSelf == false)
            {
                m_pExpandLayer.SetActive(true);
            }

            if (m_pScrollView.activeSelf == false)
            {
                m_pScrollView.SetActive(true);
            }

            if (iOldFocusedSlot != iSlotIndex)
            {
                RefreshItemList(iSlotIndex);
            }

            RefreshSlotItem();
        }
    }

    /// <summary>
    /// A slot counts as filled only if it is shown as linked and the inventory still holds at least
    /// one of its item; the index must be within m_tSlot.
    /// </summary>
    private bool IsExistItemFromSlot(int iSlotIndex)
    {
        User my = m_pFW.GetMy();

        SlotElem pSlot = m_tSlot[iSlotIndex];
        if (pSlot.IsVisibleLinkedItem() == false)
        {
            return false;
        }

        int iCount = my.GetItemCountFromInven(pSlot.m_iItemCode);
        if (iCount <= 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Any click first folds the top scene bar if it is down and clears the focus on the right slot
    /// panel, then acts on whichever object was clicked.
    /// </summary>
    public override void OnClick(GameObject over)
    {
        SceneTopUI pTop = UiMgr.ins.Get(eUI.SceneTopUI) as SceneTopUI;
        if (pTop.IsDownToggle() == true)
        {
            pTop.ToggleUpOrDown();
        }

        RightSlotUI pRight = UiMgr.ins.Get(eUI.RightSlotUI) as RightSlotUI;
        if (pRight.IsFocusSlot() == true)
        {
            pRight.ForceSlotFocus(-1);
        }

        // The start path runs its checks in order and stops at the first failure with a message
        // box. A baby must be visible, slots 0 and 1 must hold stock and match their granulation
        // slot and the need type, every linked slot must fit the owner level, and slots 2 and 3
        // must not hold the same item.
        if (over == m_pStartBtn)
        {
            User pUser = m_pFW.GetMy();

            Text pText = m_pFW.GetText();

            if (m_pFW.IsVisibleBaby() == false)
            {
                m_pFW.PopMsgBox(pText.m_Text.NOT_EXIST_BABY, MsgBoxUI.eBtnType.OK, () =>
                {
                    MsgBoxUI.ins.SetVisible(false);
                }
                , null);

                return;
            }
            // Collapsing the panel here also refreshes the slots, which erases links to used-up
            // items before the checks below read m_iItemCode.
            ForceSlotFocus(-1);

            // Only slots 0 and 1 are mandatory; slots 2 and 3 may be empty.
            for (int i = 0; i < 2; ++i)
            {
                int iCount = pUser.GetItemCountFromInven(m_tSlot[i].m_iItemCode);
                if (iCount <= 0)
                {
                    m_pFW.PopMsgBox(pText.m_Text.LACK_MATERIAL_ITEM, MsgBoxUI.eBtnType.OK, () =>
                    {
                        MsgBoxUI.ins.SetVisible(false);
                    }, null);

                    return;
                }
            }

            ItemTable pITable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
            GranulationItemTable pGTable = m_pFW.GetSave(define.eSave.GRANULATION_ITEM) as GranulationItemTable;

            // For each required slot the granulation slot value must equal the slot's own index,
            // and the item type must equal the need.
            for (int i = 0; i < 2; ++i)
            {
                int iItemCode = m_tSlot[i].m_iItemCode;
                ItemTable.Profile pProfile = pITable.GetProfile(iItemCode);
                GranulationItemTable.Profile pGProfile = pGTable.GetProfile(iItemCode);

                if (pGProfile.slot != i || (int)pProfile.type != (int)m_eNeed)
                {
                    m_pFW.PopMsgBox(pText.m_Text.HAPPEN_ERROR, MsgBoxUI.eBtnType.OK, () =>
                     {
                         MsgBoxUI.ins.SetVisible(false);
                     }, null);

                    return;
                }
            }

            // Every slot, optional ones included, is level-checked; slots whose code has no item
            // profile are skipped.
            for (int i = 0; i < m_tSlot.Count; ++i)
            {
                ItemTable.Profile pProfile = pITable.GetProfile(m_tSlot[i].m_iItemCode);
                if (null == pProfile)
                {
                    continue;
                }

                if (m_iBabyOwnerLv < pProfile.min_lv || m_iBabyOwnerLv > pProfile.max_lv)
                {
                    m_pFW.PopMsgBox(pText.m_Text.EXIST_NOT_USE_ITEM_IN_SLOT, MsgBoxUI.eBtnType.OK, () =>
                    {
                        MsgBoxUI.ins.SetVisible(false);
                    }, null);

                    return;
                }
            }

            // Two empty optional slots both hold -1, so the -1 tests keep that case from counting
            // as a duplicate.
            if (m_tSlot[2].m_iItemCode != -1 && m_tSlot[3].m_iItemCode != -1 &&
                m_tSlot[2].m_iItemCode == m_tSlot[3].m_iItemCode)
            {
                m_pFW.PopMsgBox(pText.m_Text.CANT_USE_SAME_OPT_ITEM, MsgBoxUI.eBtnType.OK, () =>
                {
                    MsgBoxUI.ins.SetVisible(false);
                }, null);

                return;
            }

            // Each mode sends its own request type, but all carry the account, the need and four
            // slot codes; a slot whose item has no stock is sent as -1.
            WebNetExtend pWebNet = m_pFW.GetWebNet();

            if (m_pFW.IsFriendVisitMode() == true)
            {
                req_friend_granulation_u_s pReq = req_friend_granulation_u_s.GetInstance();
                pReq.m_pAccount = Preference.GetAccountId();
                pReq.m_pPassword = Preference.GetAccountPw();
                pReq.m_eNeed = m_eNeed;
                pReq.m_lFriendUserSerial = m_pFW.GetFriendVisit().GetUserSerial();

                for (int i = 0; i < 4; ++i)
                {
                    int iCount = pUser.GetItemCountFromInven(m_tSlot[i].m_iItemCode);
                    if (iCount > 0)
                    {
                        pReq.m_iCode[i] = m_tSlot[i].m_iItemCode;
                    }
                    else
                    {
                        pReq.m_iCode[i] = -1;
                    }
                }
                pWebNet.Send_req_friend_granulation_u_s(pReq);
            }
            else if (m_pFW.IsSchoolMemberVisitMode() == true)
            {

                SchoolMemberVisit pVisit = m_pFW.GetSchoolMemberVisit();

                req_school_member_granulation_u_s pReq = req_school_member_granulation_u_s.GetInstance();
                pReq.m_pAccount = Preference.GetAccountId();
                pReq.m_pPassword = Preference.GetAccountPw();
                pReq.m_eNeed = m_eNeed;
                pReq.m_lUserSerial = pVisit.GetUserSerial();

                for (int i = 0; i < 4; ++i)
                {
                    int iCount = pUser.GetItemCountFromInven(m_tSlot[i].m_iItemCode);
                    if (iCount > 0)
                    {
                        pReq.m_iCode[i] = m_tSlot[i].m_iItemCode;
                    }
                    else
                    {
                        pReq.m_iCode[i] = -1;
                    }
                }
                pWebNet.Send_req_school_member_granulation_u_s(pReq);
            }
            else
            {
                req_granulation_u_s pReq = req_granulation_u_s.GetInstance();
                pReq.m_pAccount = Preference.GetAccountId();
                pReq.m_pPassword = Preference.GetAccountPw();
                pReq.m_eNeed = m_eNeed;

                for (int i = 0; i < 4; ++i)
                {
                    int iCount = pUser.GetItemCountFromInven(m_tSlot[i].m_iItemCode);
                    if (iCount > 0)
                    {
                        pReq.m_iCode[i] = m_tSlot[i].m_iItemCode;
                    }
                    else
                    {
                        pReq.m_iCode[i] = -1;
                    }
                }
                pWebNet.Send_req_granulation_u_s(pReq);
            }

            // The wait overlay stays up until OnRecv handles the reply and hides it.
            UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
        }
        else if (over == m_pOpenBtn)
        {
            // Opening the panel always focuses slot 0.
            ForceSlotFocus(0);
        }
        else if (over == m_pCloseBtn)
        {
            ForceSlotFocus(-1);
        }
        else
        {
            // Clear buttons are checked before slot containers. Clearing the focused slot also
            // drops the focus, so UpdateContents collapses the panel; the erased link is then read
            // back by RefreshSlotItem during that call.
            for (int i = 0; i < m_tSlot.Count; ++i)
            {
                if (over == m_tSlot[i].m_pClearBtn)
                {
                    if (i == m_iFocusedSlot)
                    {
                        m_iFocusedSlot = -1;
                    }

                    Preference.SetLinkToItemSlot(m_eNeed, i, -1);
                    UpdateContents();
                    return;
                }
            }

            for (int i = 0; i < m_tSlot.Count; ++i)
            {
                // Clicking the slot that is already focused does nothing; any other slot becomes
                // focused and gets its list built.
                if (over == m_tSlot[i].m_pContainer)
                {
                    if (m_iFocusedSlot == i)
                    {
                        return;
                    }

                    ForceSlotFocus(i);
                    return;
                }
            }

            // Clicking a row links its item to the focused slot and refreshes. Because the focus
            // index is unchanged, UpdateContents does not rebuild the list, so the clicked row's
            // tween and tint, and the gray on every other row, are applied here by hand.
            for (int i = 0; i < m_tElem.Count; ++i)
            {
                ItemElem pItem = m_tElem[i];
                if (over != pItem.m_pContainer)
                {
                    continue;
                }

                int iFocusSlot = GetFocusedSlot();
                Preference.SetLinkToItemSlot(m_eNeed, iFocusSlot, pItem.m_iItemCode);
                UpdateContents();

                TweenScale pTween = pItem.m_pContainer.GetComponent<TweenScale>();
                pTween.ResetToBeginning();
                pTween.enabled = true;
                pItem.m_pBackground.color = m_ActiveColor;

                for (int j = 0; j < m_tElem.Count; ++j)
                {
                    ItemElem pItem1 = m_tElem[j];

                    if (pItem == pItem1)
                    {
                        continue;
                    }

                    pItem1.m_pBackground.color = m_DeActiveColor;
                }

                return;
            }
        }
    }

    /// <summary>
    /// This panel does no per-frame work.
    /// </summary>
    protected override void OnUpdate(float dt)
    {
    }


    #region EXTENDS

    private int GetFocusedSlot()
    {
        return m_iFocusedSlot;
    }

    /// <summary>
    /// The template is activated only for the copy so that the clone starts active, then
    /// deactivated again. Setting transform.parent keeps the world pose and so changes the local
    /// values, so the clone's local position, rotation and scale are saved first and reapplied
    /// afterwards.
    /// </summary>
    private ItemElem CreateElem(GameObject pParent, string pName)
    {
        m_pElemSrc.SetActive(true);

        GameObject pObj = GameObject.Instantiate(m_pElemSrc) as GameObject;

        m_pElemSrc.SetActive(false);

        Vector3 localP = pObj.transform.localPosition;
        Quaternion localR = pObj.transform.localRotation;
        Vector3 localS = pObj.transform.localScale;

        pObj.transform.parent = pParent.transform;
        pObj.transform.localPosition = localP;
        pObj.transform.localRotation = localR;
        pObj.transform.localScale = localS;
        pObj.name = pName;

        ItemElem pItem = new ItemElem();
        pItem.m_pContainer = pObj;
        pItem.m_pCount = Find.FindChildComponentLabel(pObj, "Count");
        pItem.m_pName = Find.FindChildComponentLabel(pObj, "Name");
        pItem.m_pIcon = Find.FindChildComponentSprite(pObj, "Icon");
        pItem.m_pBackground = Find.FindChildComponentSprite(pObj, "Background");

        return pItem;
    }

    /// <summary>
    /// Only group 1 is handled; for the three listed message codes the panel refreshes its contents
    /// and closes the wait overlay opened by the start button.
    /// </summary>
    public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
    {
        if (bGroup != 1)
        {
            return;
        }

        switch (bMsg)
        {
            case 11:
            case 51:
            case 89:
                {
                    UpdateContents();
                    UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                }
                break;
        }
    }

    /// <summary>
    /// Changes the slide tween's duration for later plays; SetOriginalMoveSec restores the value
    /// read in Init.
    /// </summary>
    public void SetMoveSec(float sec)
    {
        TweenPosition pTween = m_pRoot.GetComponent<TweenPosition>();
        pTween.duration = sec;
    }

    public void SetOriginalMoveSec()
    {
        TweenPosition pTween = m_pRoot.GetComponent<TweenPosition>();
        pTween.duration = m_fOriginMoveSec;
    }

    /// <summary>
    /// Showing bumps m_iHideSeq, which voids any pending hide callback, then plays the slide
    /// forward. Hiding plays the slide in reverse and schedules deactivation after the tween's
    /// duration. Example: a hide takes sequence 5, and a show before the tween ends raises it to 6,
    /// so the delayed callback sees 5 and leaves the panel active.
    /// </summary>
    public override void SetVisible(bool Is)
    {
        if (Is == true)
        {
            // The slide-in plays only when the panel was actually hidden or is sliding out, so
            // repeated show calls do not restart the tween.
            if (gameObject.activeSelf == false || m_bHiding == true)
            {
                m_bHiding = false;
                ++m_iHideSeq;
                gameObject.SetActive(true);

                GameObject root = Find.FindChildObject(gameObject, "Root");
                TweenPosition pTweenPos = root.GetComponent<TweenPosition>();
                pTweenPos.PlayForward();
                pTweenPos.enabled = true;
            }
        }
        else
        {
            if (gameObject.activeSelf == true)
            {

                GameObject root = Find.FindChildObject(gameObject, "Root");
                TweenPosition pTweenPos = root.GetComponent<TweenPosition>();
                pTweenPos.PlayReverse();
                pTweenPos.enabled = true;

                DelaySequence pDS = m_pFW.GetDelaySequence();
                m_bHiding = true;
                // The captured number identifies this hide; any later show or hide changes
                // m_iHideSeq, so the callback then skips deactivation.
                int iSeq = ++m_iHideSeq;
                pDS.Add(2, pTweenPos.duration ,null, null, () =>
                {
                    if (iSeq == m_iHideSeq)
                    {
                        m_bHiding = false;
                        gameObject.SetActive(false);
                    }
                });
            }
        }
    }

    #endregion
}
