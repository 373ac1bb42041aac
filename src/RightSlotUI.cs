/*
 * Manages a right-side panel where the player links inventory items to numbered slots for one
 * chosen need, previews the heart time and coin total, and sends a granulation request to the
 * server. SetNeed must be called before UpdateContents does anything. UpdateContents then reloads
 * each slot's linked item code from Preference through RefreshSlotItem, sets the start button's
 * state, and fills the totals. ForceSlotFocus switches between a collapsed basic layer and an
 * expanded layer with an item list built by RefreshItemList. OnClick edits slot links and starts
 * requests, and OnRecv refreshes the panel once the server replies.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//------------------------------------------------------------------------------
public class RightSlotUI : UI
{
    //------------------------------------------------------------------------------
    class SlotElem
    {
        //------------------------------------------------------------------------------
        public enum eState
        {
            /// <summary>
            /// The three looks SetState can apply to a slot, each tied to its own overlay child:
            /// Forcus, Active or Disable.
            /// </summary>
            FOCUS,
            ACTIVE,
            DISABLE
        };

        /// <summary>
        /// Widgets of one slot, looked up under a child named e_N in Init. m_iItemCode holds the
        /// linked item's code, or -1 when the slot is empty.
        /// </summary>
        public GameObject m_pContainer;
        public UISprite m_pIcon;
        public UILabel m_pCount;
        public GameObject m_pForcus;
        public GameObject m_pActive;
        public GameObject m_pDisable;
        public GameObject m_pClearBtn;
        public int m_iItemCode = -1;
        public void SetVisibleLinkedItem(bool IsVisible)
        {
            // The icon, count and clear button are always switched together, so the state of any
            // one of them reflects all three.
            if (IsVisible)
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
            // The icon's active flag stands for the whole linked-item group. IsExistItemFromSlot
            // and UpdateContents rely on it to decide whether a slot shows an item.
            return m_pIcon.gameObject.activeSelf;
        }

        public void SetState(eState e)
        {
            // Each branch checks activeSelf before calling SetActive, so an overlay that is
            // already in the wanted state is left alone.
            switch (e)
            {
                // FOCUS turns the Forcus overlay on and the Disable overlay off, and leaves Active
                // as it was.
                case eState.FOCUS: if (!m_pForcus.activeSelf) m_pForcus.SetActive(true);
                    if (m_pActive.activeSelf) m_pActive.SetActive(true);
                    if (m_pDisable.activeSelf) m_pDisable.SetActive(false);
                    break;
                // ACTIVE shows only the Active overlay.
                case eState.ACTIVE: if (m_pForcus.activeSelf) m_pForcus.SetActive(false);
                    if (!m_pActive.activeSelf) m_pActive.SetActive(true);
                    if (m_pDisable.activeSelf) m_pDisable.SetActive(false); 
                    break;
                // DISABLE shows only the Disable overlay.
                case eState.DISABLE: if (m_pForcus.activeSelf) m_pForcus.SetActive(false);
                    if (m_pActive.activeSelf) m_pActive.SetActive(false);
                    if (!m_pDisable.activeSelf) m_pDisable.SetActive(true);
                    break;
            }
        }
    };
    //------------------------------------------------------------------------------
    class ItemElem
    {
        /// <summary>
        /// One row of the scrolling item list, cloned from the template by CreateElem. m_iItemCode
        /// identifies the inventory item, so clicking the row can link that item to the focused
        /// slot.
        /// </summary>
        public GameObject m_pContainer;
        public UISprite m_pIcon;
        public UILabel m_pName;
        public UILabel m_pCount;
        public UISprite m_pBackground;
        public int m_iItemCode = -1;
    };
    //------------------------------------------------------------------------------
    Color   m_ActiveColor = Color.white;
    /// <summary>
    /// A grey of 193/255, about 0.757 per channel. It tints every list row except the one linked to
    /// the focused slot, which gets m_ActiveColor.
    /// </summary>
    Color   m_DeActiveColor = new Color(193 / 255.0f, 193 / 255.0f, 193 / 255.0f);
    GameObject m_pStartBtn;
    GameObject m_pBasicLayer;
    GameObject m_pOpenBtn;
    GameObject m_pExpandLayer;
    GameObject m_pCloseBtn;
    UILabel    m_pHeartTime;
    UILabel    m_pHeartCoin;
    GameObject m_pScrollView;
    UITable    m_pTable;
    GameObject m_pElemSrc;
    GameObject m_pRoot;
    /// <summary>
    /// Slot index i maps to hierarchy child e_(i+1). The start path reads indices 0 to 3, so the
    /// hierarchy must provide at least four slots.
    /// </summary>
    List<SlotElem> m_tSlot = new List<SlotElem>();
    /// <summary>
    /// -1 means no slot is focused and the panel shows the basic layer. Any other value is the
    /// index of the slot whose item list is open.
    /// </summary>
    int            m_iFocusedSlot = -1;
    /// <summary>
    /// Captured in Init so that RefreshItemList can return the scroll view to its starting position
    /// and clip offset.
    /// </summary>
    Vector3        m_OriginalScrollViewLPos = Vector3.zero;
    Vector2        m_fScrollViewPanelOffset = Vector2.zero;
    /// <summary>
    /// Rows are reused by position: RefreshItemList fills them from index 0 upward, then trims any
    /// extra rows.
    /// </summary>
    List<ItemElem> m_tElem = new List<ItemElem>();
    /// <summary>
    /// NUM_OF_NEED acts as "no need chosen", and UpdateContents returns early while it is set. A
    /// real value is used as an index into m_iLeftHeartTime and compared with item types.
    /// </summary>
    define.eNeed   m_eNeed = define.eNeed.NUM_OF_NEED;
    /// <summary>
    /// The Root tween's duration as loaded in Init. SetOriginalMoveSec restores it after SetMoveSec
    /// has changed it.
    /// </summary>
    float          m_fOriginMoveSec = 0;
    /// <summary>
    /// The level used to filter items by min_lv and max_lv. It belongs to the visited player in
    /// visit modes and to the local user otherwise. ResetContents sets it back to 1.
    /// </summary>
    int            m_iBabyOwnerLv = 1;
    /// <summary>
    /// True while the slide-out tween plays and the delayed deactivation has not yet run.
    /// </summary>
    bool           m_bHiding = false;
    /// <summary>
    /// Incremented on every show or hide transition. A pending hide callback compares it with the
    /// value it captured and only deactivates the panel if they still match.
    /// </summary>
    int            m_iHideSeq = 0;

    //------------------------------------------------------------------------------
    public RightSlotUI()
        : base()
    {
    }
    //------------------------------------------------------------------------------
    public override void Init()
    {
        // Looks up all widgets once by child name. Every other method assumes these references are
        // set, so Init must run before them.
        base.Init();

        m_pRoot = Find.FindChildObject(gameObject, "Root");
        // The duration is read here, before any SetMoveSec call can change it.
        m_fOriginMoveSec = m_pRoot.GetComponent<TweenPosition>().duration;

        m_pBasicLayer   = Find.FindChildObject(gameObject, "BasicLayer");
        m_pOpenBtn      = Find.FindChildObject(m_pBasicLayer, "OpenBtn");

        m_pExpandLayer  = Find.FindChildObject(gameObject, "ExpandLayer");
        m_pCloseBtn     = Find.FindChildObject(m_pExpandLayer, "CloseBtn");
        m_pHeartTime    = Find.FindChildComponentLabel(m_pExpandLayer, "HeartTime");
        m_pHeartCoin    = Find.FindChildComponentLabel(m_pExpandLayer, "HeartCoin");

        m_pScrollView   = Find.FindChildObject(gameObject, "ScrollView");
        m_OriginalScrollViewLPos = m_pScrollView.transform.localPosition;
        m_fScrollViewPanelOffset = m_pScrollView.GetComponent<UIPanel>().clipOffset;
        
        m_pStartBtn     = Find.FindChildObject(gameObject, "StartBtn");

        GameObject pSlots = Find.FindChildObject(gameObject, "Slots");

        // Probes e_1, e_2 and so on until a name is missing. For example, children e_1 to e_4 give
        // four slots; if e_3 were absent, only two slots would be found.
        for (int i = 1; ; ++i)
        {
            GameObject pElem = Find.FindChildObject(pSlots, "e_" + i);
            if (null == pElem)
                break;
            SlotElem elem = new SlotElem();
            elem.m_pContainer = pElem;
            elem.m_pCount = Find.FindChildComponentLabel(pElem, "Count");
            elem.m_pIcon = Find.FindChildComponentSprite(pElem, "Icon");
            elem.m_pForcus = Find.FindChildObject(pElem, "Forcus");
            elem.m_pActive = Find.FindChildObject(pElem, "Active");
            elem.m_pDisable = Find.FindChildObject(pElem, "Disable");
            elem.m_pClearBtn = Find.FindChildObject(pElem, "ClearBtn");
            // Slots start hidden until RefreshSlotItem shows those with stocked linked items.
            elem.SetVisibleLinkedItem(false);
            m_tSlot.Add(elem);
        }

        m_pTable = Find.FindChildComponentTable(gameObject, "Table");
        m_pElemSrc = Find.FindChildObject(m_pTable.gameObject, "Elem");
        // The template stays inactive, so only its clones appear in the table.
        m_pElemSrc.SetActive(false);
    }
    //------------------------------------------------------------------------------
    public override void ResetContents()
    {
        // Only the level is reset; slot links in Preference and the current focus stay as they
        // are.
        m_iBabyOwnerLv = 1;
    }
    //------------------------------------------------------------------------------
    public void SetNeed(define.eNeed e)
    {
        // Only stores the need. The slots and totals change only when UpdateContents runs next.
        m_eNeed = e;
    }
    //------------------------------------------------------------------------------
    public define.eNeed GetNeed()
    {
        return m_eNeed;
    }

    //------------------------------------------------------------------------------
    public bool IsExistItemToSlot(int iSlotIndex)
    {
        // Checks the stored item code, not the icon's visibility, and then requires a positive
        // inventory count. An index outside m_tSlot throws, as the List indexer does.
        SlotElem elem = m_tSlot[iSlotIndex];
        if (elem.m_iItemCode == -1)
            return false;
        User user = m_pFW.GetMy();
        int count = user.GetItemCountFromInven(elem.m_iItemCode);
        if (count <= 0)
            return false;
        return true;
    }

    //------------------------------------------------------------------------------
    public void SetEnableItemListCollider(bool Is)
    {
        // Each row's container must carry a BoxCollider, since GetComponent's result is used
        // without a null check.
        for (int i = 0; i < m_tElem.Count; i++)
            m_tElem[i].m_pContainer.GetComponent<BoxCollider>().enabled = Is;
    }
    //------------------------------------------------------------------------------
    public override void UpdateContents()
    {
        // Rebuilds the slot icons, decides whether the start button is clickable, and writes the
        // heart coin and time labels. The rules differ for friend visits, school member visits and
        // the player's own baby.
        base.UpdateContents();

        if (m_eNeed == define.eNeed.NUM_OF_NEED)
            return;
        // Slots are refreshed first because the start-button checks below read the icon visibility
        // that RefreshSlotItem sets.
        RefreshSlotItem();

        User user = m_pFW.GetMy();
        Text text = m_pFW.GetText();

        // During a friend visit, the button depends on the friend's remaining heart time for this
        // need, looked up by the visited user serial.
        if (m_pFW.IsFriendVisitMode())
        {
            FriendVisit visit = m_pFW.GetFriendVisit();
            Friend friend = user.GetFriendFromUserSerial(visit.GetUserSerial());
            if (null != friend)
            {
                m_iBabyOwnerLv = friend.m_bLv;
                int sec = friend.m_iLeftHeartTime[(int)m_eNeed];
                if (sec > 0)
                {
                    m_pStartBtn.GetComponent<Collider>().enabled = true;
                    Find.FindChildObject(m_pStartBtn, "Active").SetActive(true);
                    Find.FindChildObject(m_pStartBtn, "Disable").SetActive(false);

                    // Slots 0 and 1 must both hold a stocked item. If either is empty, the button
                    // is disabled again.
                    if( !IsExistItemFromSlot(0) || !IsExistItemFromSlot(1) )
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
                // When the visited friend is not in the friend list, the button is enabled and the
                // level falls back to 1.
                m_pStartBtn.GetComponent<Collider>().enabled = true;
                Find.FindChildObject(m_pStartBtn, "Active").SetActive(true);
                Find.FindChildObject(m_pStartBtn, "Disable").SetActive(false);
                m_iBabyOwnerLv = 1;
            }
        }
        else if (m_pFW.IsSchoolMemberVisitMode())
        {
            // School member visits follow the same rules as friend visits, using the saved member
            // list instead of the friend list.
            SchoolMemberVisit visit = m_pFW.GetSchoolMemberVisit();
            SchoolMemberList list = m_pFW.GetSave(define.eSave.SCHOOL_MEMBER_LIST) as SchoolMemberList;
            SchoolMember Member = list.GetFromUserSerial(visit.GetUserSerial());
            if (null != Member)
            {
                m_iBabyOwnerLv = Member.m_bLv;
                int sec = Member.m_iLeftHeartTime[(int)m_eNeed];
                if (sec > 0)
                {
                    m_pStartBtn.GetComponent<Collider>().enabled = true;
                    Find.FindChildObject(m_pStartBtn, "Active").SetActive(true);
                    Find.FindChildObject(m_pStartBtn, "Disable").SetActive(false);

                    if (!IsExistItemFromSlot(0) || !IsExistItemFromSlot(1))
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
            // On the player's own baby, the button depends on whether enough time has passed since
            // this need was last met. That check uses the age derived from the player's level.
            m_iBabyOwnerLv = user.GetLv();
            BabyProfile baby = user.GetBabyProfile();
            
            int iBabyAge = m_pFW.GetBabyAgeFromLv(m_iBabyOwnerLv);
            NeedTimeTable needTimeTable = m_pFW.GetSave(define.eSave.NEEDTIME) as NeedTimeTable;

            NeedTimeTable.Profile prof = needTimeTable.GetProfile(m_eNeed, iBabyAge);

            // SLEEP reads the awaken counter. A need value not listed here leaves lFlowSec at 0.
            long lFlowSec = 0;
            switch (m_eNeed)
            {
                case define.eNeed.MEAL: lFlowSec = baby.m_lFlowMealSec; break;
                case define.eNeed.CLEAN: lFlowSec = baby.m_lFlowCleanSec; break;
                case define.eNeed.SLEEP: lFlowSec = baby.m_lFlowAwakenSec; break;
                case define.eNeed.TOILET: lFlowSec = baby.m_lFlowExcretSec; break;
            }

            bool isNeed = m_pFW.IsNeedTime(lFlowSec, prof);

            if (isNeed)
            {
                m_pStartBtn.GetComponent<Collider>().enabled = true;
                Find.FindChildObject(m_pStartBtn, "Active").SetActive(true);
                Find.FindChildObject(m_pStartBtn, "Disable").SetActive(false);
            
                if( !IsExistItemFromSlot(0) || !IsExistItemFromSlot(1) )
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
        // Reapplies the current focus. Because the index does not change, the item list is not
        // rebuilt; only the layers and slot visuals are refreshed.
        ForceSlotFocus(m_iFocusedSlot);
 
        // In visit modes the coin label is the need's base coin plus each stocked slot item's
        // coin, and the time label always shows 0.
        if (m_pFW.IsFriendVisitMode() || m_pFW.IsSchoolMemberVisitMode())
        {
            GranulationItemTable granuleTable = m_pFW.GetSave(define.eSave.GRANULATION_ITEM) as GranulationItemTable;
            
            NeedTimeTable needTimeTable = m_pFW.GetSave(define.eSave.NEEDTIME) as NeedTimeTable;
            // The need profile here uses the local user's level, not m_iBabyOwnerLv.
            NeedTimeTable.Profile needProf = needTimeTable.GetProfile(m_eNeed, m_pFW.GetBabyAgeFromLv(user.GetLv()));

            int iAllCoinSum = needProf.coin;

            for (int i = 0; i < m_tSlot.Count; i++)
            {
                SlotElem elem = m_tSlot[i];
                if (!elem.IsVisibleLinkedItem())
                    continue;

                int iCount = user.GetItemCountFromInven(elem.m_iItemCode);

                // Slots whose item has run out add nothing to the totals.
                if (iCount <= 0)
                    continue;

                GranulationItemTable.Profile prof = granuleTable.GetProfile(elem.m_iItemCode);

                // An item missing from the granulation table raises an alert and is left out of
                // the sum, and the loop continues with the next slot.
                if (prof == null)
                {
                    m_pFW.PopAlertMsgBox("Not exist item- " + elem.m_iItemCode + ", Check granulation.xls!!",
                        AlertMsgBoxUI.eBtnType.OK,
                        () => UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false),
                        null);
                    continue;
                }

                iAllCoinSum += prof.coin;
            }

            m_pHeartCoin.text = Func.GetUnitNumer(iAllCoinSum);
            m_pHeartTime.text = (0).ToString() + text.m_Text.MINUTE;
        }
        else
        {
            // On the player's own baby, time and coin start from the need profile (fever and coin)
            // and add each stocked slot item's time and coin.
            int iAllTimeSum = 0;
            int iAllCoinSum = 0;

            NeedTimeTable needTimeTable = m_pFW.GetSave(define.eSave.NEEDTIME) as NeedTimeTable;
            NeedTimeTable.Profile needProf = needTimeTable.GetProfile(m_eNeed, m_pFW.GetBabyAgeFromLv(user.GetLv()));

            iAllTimeSum += needProf.fever;
            iAllCoinSum += needProf.coin;

            GranulationItemTable granuleTable = m_pFW.GetSave(define.eSave.GRANULATION_ITEM) as GranulationItemTable;

            for (int i = 0; i < m_tSlot.Count; i++)
            {
                SlotElem elem = m_tSlot[i];
                if (!elem.IsVisibleLinkedItem())
                    continue;

                int iCount = user.GetItemCountFromInven(elem.m_iItemCode);

                if (iCount <= 0)
                    continue;

                GranulationItemTable.Profile prof = granuleTable.GetProfile(elem.m_iItemCode);

                if (prof == null)
                {
                    m_pFW.PopAlertMsgBox("Not exist item- " + elem.m_iItemCode + ", Check granulation.xls!!",
                         AlertMsgBoxUI.eBtnType.OK,
                         () => UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false),
                         null);
                    continue;
                }

                iAllTimeSum += prof.time;
                iAllCoinSum += prof.coin;
            }

            bool isHeartTime = m_pFW.IsHeartTime(m_eNeed);
            if( !isHeartTime )
            {
                // Outside heart time for this need, the coin total shows 0 while the time total is
                // still displayed.
                iAllCoinSum = 0;
            }

            m_pHeartCoin.text = Func.GetUnitNumer(iAllCoinSum);

            // Integer division turns seconds into whole minutes. For example, a fever of 600 plus
            // an item time of 300 gives 900, shown as 15; a total of 59 shows 0.
            iAllTimeSum /= 60;

            m_pHeartTime.text = (iAllTimeSum).ToString() + text.m_Text.MINUTE;
        }

    }
    //------------------------------------------------------------------------------
    void RefreshSlotItem()
    {
        // Reads each slot's linked item code from Preference for the current need. A code with no
        // item profile, or whose inventory count is not positive, is cleared in Preference as well
        // as on screen, so the stale link does not come back.
        User user = m_pFW.GetMy();
        ItemTable item = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
        for (int i = 0; i < m_tSlot.Count; i++)
        {
            SlotElem elem = m_tSlot[i];
            
            int iItemCode = Preference.GetLinkedSlotItem(m_eNeed, i);
            ItemTable.Profile prof = item.GetProfile(iItemCode);
            if (prof == null)
            {
                elem.m_iItemCode = -1;
                Preference.SetLinkToItemSlot(m_eNeed, i, -1);

                elem.SetVisibleLinkedItem(false);
                elem.SetState(SlotElem.eState.DISABLE);
            }
            else
            {
                elem.m_iItemCode = iItemCode;
                
                InvenItem invenItem = user.GetItemFromInven(iItemCode);
                if (invenItem == null
                    || invenItem.m_sCount <= 0)
                {
                    elem.m_iItemCode = -1;
                    Preference.SetLinkToItemSlot(m_eNeed, i, -1);

                    elem.SetVisibleLinkedItem(false);
                    elem.SetState(SlotElem.eState.DISABLE);
                }
                else
                {
                    // The count label shows the current stock. The icon comes from the atlas that
                    // holds prof.icon.
                    elem.m_pCount.text = invenItem.m_sCount.ToString();
                    
                    UIAtlas atlas = m_pFW.GetAtlasFromItemIconName(prof.icon);
                    // With no matching atlas, the sprite falls back to "i0" on whatever atlas the
                    // icon already had.
                    if (null == atlas)
                        elem.m_pIcon.spriteName = "i0";
                    else
                    {
                        elem.m_pIcon.atlas = atlas;
                        elem.m_pIcon.spriteName = prof.icon;
                    }

                    elem.SetVisibleLinkedItem(true);
                    if (invenItem == null || invenItem.m_sCount <= 0)
                    {
                        elem.SetState(SlotElem.eState.DISABLE);
                    }
                    else
                    {
                        // A stocked slot shows FOCUS when it is the focused slot and ACTIVE
                        // otherwise.
                        if (GetFocusedSlot() == i)
                            elem.SetState(SlotElem.eState.FOCUS);
                        else
                            elem.SetState(SlotElem.eState.ACTIVE);
                    }
                }
            }
        }
    }
    //------------------------------------------------------------------------------
    void RefreshItemList(int iFocusSlot)
    {
        // Lists the inventory items that may go into slot iFocusSlot and highlights the one
        // already linked to it. The scroll view is first reset to the position and offset saved in
        // Init, so the list opens at its start.
        m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
        m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;

        ItemTable itemTable     = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
        GranulationItemTable granuleTable = m_pFW.GetSave(define.eSave.GRANULATION_ITEM) as GranulationItemTable;

        User user = m_pFW.GetMy();

        Dictionary<int, InvenItem> tInven = user.GetInven();

        // idx counts the rows filled so far and doubles as the index of the next row to reuse.
        // Rows follow the inventory dictionary's enumeration order.
        int idx = 0;
        foreach (var iter in tInven)
        {
            InvenItem inven = iter.Value;

            if (inven.m_sCount <= 0)
                continue;

            // Items linked to another slot are left out. The focused slot itself is skipped in
            // this check, so its own item stays listed and can be highlighted.
            bool IsRegistToSlot = false;
            for (int i = 0; i < m_tSlot.Count; i++)
            {
                if (iFocusSlot == i)
                    continue;
                if (inven.m_iCode == m_tSlot[i].m_iItemCode)
                {
                    IsRegistToSlot = true;
                    break;
                }
            }

            if (IsRegistToSlot)
                continue;

            ItemTable.Profile prof = itemTable.GetProfile(inven.m_iCode);
            if (prof == null)
            {
                Debug.LogError("Not found item- " + inven.m_iCode);
                continue;
            }

            // An item's type must equal the current need, compared as integers.
            if ((int)prof.type != (int)m_eNeed)
                continue;
            // The level bounds are inclusive. For example, with min_lv 3 and max_lv 5, levels 3 to
            // 5 pass and level 6 is skipped.
            if (m_iBabyOwnerLv < prof.min_lv || m_iBabyOwnerLv > prof.max_lv)
                continue;

            GranulationItemTable.Profile gProf = granuleTable.GetProfile(inven.m_iCode);

            // Items without a granulation profile are never offered.
            if( gProf == null )
            {
                continue;
            }

            // Focusing slot 0 or 1 lists only items whose granulation slot equals that index.
            // Focusing slot 2 or higher lists any item whose granulation slot is 2 or more.
            if( iFocusSlot < 2 )
            {
                if( gProf.slot != iFocusSlot )
                {
                    continue;
                }
            }
            else
            {
                if( gProf.slot < 2 )
                {
                    continue;
                }
            }


            // Rows grow one at a time as needed, named e_0, e_1 and so on by position.
            if (idx >= m_tElem.Count)
                m_tElem.Add(CreateElem(m_pTable.gameObject, "e_" + idx));

            ItemElem itemElem = m_tElem[idx++];

            itemElem.m_pName.text = prof.name;
            itemElem.m_iItemCode = inven.m_iCode;
            
            UIAtlas atlas = m_pFW.GetAtlasFromItemIconName(prof.icon);
            if (atlas == null)
            {
                itemElem.m_pIcon.spriteName = "i0";
            }
            else
            {
                itemElem.m_pIcon.atlas = atlas;
                itemElem.m_pIcon.spriteName = prof.icon;
            }

            itemElem.m_pCount.text = inven.m_sCount.ToString();
            
            itemElem.m_pContainer.SetActive(true);
        }

        // Surplus rows are destroyed and removed from the list. For example, 7 existing rows and 4
        // matching items leave rows 4 to 6 destroyed.
        for (int i = idx; i < m_tElem.Count; i++)
            Destroy(m_tElem[i].m_pContainer);
        m_tElem.RemoveRange(idx, m_tElem.Count - idx);

        // Tells the UITable to lay out its children again, since rows were added or removed.
        m_pTable.repositionNow = true;


        // The row whose code equals the focused slot's item is tinted white and replays its scale
        // tween; every other row is tinted grey.
        if (iFocusSlot >= 0 && iFocusSlot < m_tSlot.Count)
        {
            SlotElem slot = m_tSlot[iFocusSlot];
            for (int i = 0; i < m_tElem.Count; i++)
            {
                ItemElem elem = m_tElem[i];
                if (slot.m_iItemCode == elem.m_iItemCode)
                {
                    elem.m_pBackground.color = m_ActiveColor;

                    TweenScale scaleTween = elem.m_pContainer.GetComponent<TweenScale>();
                    scaleTween.ResetToBeginning();
                    scaleTween.enabled = true;
                }
                else
                    elem.m_pBackground.color = m_DeActiveColor;
            }
        }
    }
    //------------------------------------------------------------------------------
    public bool IsFocusSlot()
    {
        // True whenever a slot is focused, that is, while the expanded layer is in use.
        return (m_iFocusedSlot != -1) ? true : false;
    }
    //------------------------------------------------------------------------------
    public void ForceSlotFocus(int iSlotIndex)
    {
        // Sets the focus and switches layers. -1 shows the basic layer and hides the expanded
        // layer and the list; any other index does the reverse.
        int iPre = m_iFocusedSlot;
        m_iFocusedSlot = iSlotIndex;
        if (iSlotIndex == -1)
        {
            if (!m_pBasicLayer.activeSelf)
                m_pBasicLayer.SetActive(true);
            if (m_pExpandLayer.activeSelf)
                m_pExpandLayer.SetActive(false);

            if (m_pScrollView.activeSelf)
                m_pScrollView.SetActive(false);
            RefreshSlotItem();
        }
        else
        {
            if (m_pBasicLayer.activeSelf)
                m_pBasicLayer.SetActive(false);
            if (!m_pExpandLayer.activeSelf)
                m_pExpandLayer.SetActive(true);

            if (!m_pScrollView.activeSelf)
                m_pScrollView.SetActive(true);
            // The list is rebuilt only when the focus actually changes. Refocusing the same slot
            // keeps the rows and the scroll position, which the item-click path in OnClick relies
            // on.
            if (iPre != iSlotIndex)
                RefreshItemList(iSlotIndex);
            RefreshSlotItem();
        }
    }
    //------------------------------------------------------------------------------
    bool IsExistItemFromSlot(int iSlotIndex)
    {
        // Uses the icon's visibility, set by RefreshSlotItem, as the sign of a linked item, then
        // requires a positive inventory count.
        User user = m_pFW.GetMy();
        SlotElem slot = m_tSlot[iSlotIndex];
        if (!slot.IsVisibleLinkedItem())
            return false;

        int iCount = user.GetItemCountFromInven(slot.m_iItemCode);
        if (iCount <= 0)
        {
            return false;
        }
        return true;
    }
    //------------------------------------------------------------------------------
    public override void OnClick(GameObject over)
    {
        // Any click on this panel first collapses the top scene panel and drops the left slot
        // panel's focus.
        SceneTopUI sceneTopUI = UiMgr.ins.Get(eUI.SceneTopUI) as SceneTopUI;
        if (sceneTopUI.IsDownToggle())
        {
            sceneTopUI.ToggleUpOrDown();
        }


        LeftSlotUI leftSlotUI = UiMgr.ins.Get(eUI.LeftSlotUI) as LeftSlotUI;
        if (leftSlotUI.IsFocusSlot())
        {
            leftSlotUI.ForceSlotFocus(-1);
        }



        // The start button runs its checks in order, stops with a message at the first failure,
        // and otherwise sends the request that fits the current mode.
        if (over == m_pStartBtn)
        {
            User user = m_pFW.GetMy();
            Text text = m_pFW.GetText();

            if (!m_pFW.IsVisibleBaby())
            {
                m_pFW.PopMsgBox(text.m_Text.NOT_EXIST_BABY,
                    MsgBoxUI.eBtnType.OK,
                    () => MsgBoxUI.ins.SetVisible(false),
                    null);
                return;
            }


            // The focus is dropped before validation, so the panel is already collapsed when any
            // message appears.
            ForceSlotFocus(-1);

            // Slots 0 and 1 are required and must both have stock.
            if (user.GetItemCountFromInven(m_tSlot[0].m_iItemCode) <= 0
                || user.GetItemCountFromInven(m_tSlot[1].m_iItemCode) <= 0)
            {
                m_pFW.PopMsgBox(text.m_Text.LACK_MATERIAL_ITEM,
                    MsgBoxUI.eBtnType.OK,
                    () => MsgBoxUI.ins.SetVisible(false),
                    null);
                return;
            }

            ItemTable item = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
            GranulationItemTable gran = m_pFW.GetSave(define.eSave.GRANULATION_ITEM) as GranulationItemTable;

            // Each of the required slots must hold an item whose granulation slot matches its
            // index and whose type matches the need.
            for (int i = 0; i < 2; i++)
            {
                int code = m_tSlot[i].m_iItemCode;
                ItemTable.Profile itemProf = item.GetProfile(code);
                GranulationItemTable.Profile granProf = gran.GetProfile(code);
                if (granProf.slot != i || (int)itemProf.type != (int)m_eNeed)
                {
                    m_pFW.PopMsgBox(text.m_Text.HAPPEN_ERROR,
                    MsgBoxUI.eBtnType.OK,
                    () => MsgBoxUI.ins.SetVisible(false),
                    null);
                    return;
                }
            }

            // Every linked item must fit the level range. Empty slots have no profile and are
            // skipped.
            for (int i = 0; i < m_tSlot.Count; i++)
            {
                ItemTable.Profile prof = item.GetProfile(m_tSlot[i].m_iItemCode);
                if (prof == null)
                    continue;
                if (m_iBabyOwnerLv < prof.min_lv
                    || m_iBabyOwnerLv > prof.max_lv)
                {
                    m_pFW.PopMsgBox(text.m_Text.EXIST_NOT_USE_ITEM_IN_SLOT,
                    MsgBoxUI.eBtnType.OK,
                    () => MsgBoxUI.ins.SetVisible(false),
                    null);
                    return;
                }
            }

            // Slots 2 and 3 may not hold the same item code when both are filled.
            if (m_tSlot[2].m_iItemCode != -1 && m_tSlot[3].m_iItemCode != -1 &&
                m_tSlot[2].m_iItemCode == m_tSlot[3].m_iItemCode)
            {
                m_pFW.PopMsgBox(text.m_Text.CANT_USE_SAME_OPT_ITEM,
                    MsgBoxUI.eBtnType.OK,
                    () => MsgBoxUI.ins.SetVisible(false),
                    null);
                return;
            }


            WebNetExtend webNet = m_pFW.GetWebNet();

            if (m_pFW.IsFriendVisitMode())
            {
                FriendVisit visit = m_pFW.GetFriendVisit();
                Friend friend = user.GetFriendFromUserSerial(visit.GetUserSerial());
                int iSec = friend.m_iLeftHeartTime[(int)m_eNeed];
                if (iSec <= 0.0f)
                {
                    m_pFW.PopMsgBox(text.m_Text.NO_HEARTTIME,
                    MsgBoxUI.eBtnType.OK,
                    () => MsgBoxUI.ins.SetVisible(false),
                    null);
                    return;
                }


                // The request object comes from GetInstance and is refilled on each send. Slot i's
                // code is sent as -1 when the item is out of stock, so all four positions are
                // always set.
                req_friend_granulation_u_s req = req_friend_granulation_u_s.GetInstance();

                req.m_pAccount = Preference.GetAccountId();
                req.m_pPassword = Preference.GetAccountPw();
                req.m_eNeed = m_eNeed;

                req.m_lFriendUserSerial = m_pFW.GetFriendVisit().GetUserSerial();
                for (int i = 0; i < 4; i++)
                {
                    int iCount = user.GetItemCountFromInven(m_tSlot[i].m_iItemCode);
                    if (iCount > 0)
                        req.m_iCode[i] = m_tSlot[i].m_iItemCode;
                    else
                        req.m_iCode[i] = -1;
                }

                webNet.Send_req_friend_granulation_u_s(req);
            }
            else if (m_pFW.IsSchoolMemberVisitMode())
            {
                SchoolMemberVisit visit = m_pFW.GetSchoolMemberVisit();

                req_school_member_granulation_u_s req = req_school_member_granulation_u_s.GetInstance();

                req.m_pAccount = Preference.GetAccountId();
                req.m_pPassword = Preference.GetAccountPw();
                req.m_eNeed = m_eNeed;

                req.m_lUserSerial = visit.GetUserSerial();
                for (int i = 0; i < 4; i++)
                {
                    int iCount = user.GetItemCountFromInven(m_tSlot[i].m_iItemCode);
                    if (iCount > 0)
                        req.m_iCode[i] = m_tSlot[i].m_iItemCode;
                    else
                        req.m_iCode[i] = -1;
                }

                webNet.Send_req_school_member_granulation_u_s(req);
            }
            else
            {
                req_granulation_u_s req = req_granulation_u_s.GetInstance();

                req.m_pAccount = Preference.GetAccountId();
                req.m_pPassword = Preference.GetAccountPw();
                req.m_eNeed = m_eNeed;
                for (int i = 0; i < 4; i++)
                {
                    int iCount = user.GetItemCountFromInven(m_tSlot[i].m_iItemCode);
                    if (iCount > 0)
                        req.m_iCode[i] = m_tSlot[i].m_iItemCode;
                    else
                        req.m_iCode[i] = -1;
                }

                webNet.Send_req_granulation_u_s(req);
            }

            // The wait overlay stays up until OnRecv hides it after one of the listed replies.
            UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
        }
        else if (over == m_pOpenBtn)
        {
            // The open button always focuses slot 0 first.
            ForceSlotFocus(0);
        }
        else if (over == m_pCloseBtn)
        {
            ForceSlotFocus(-1);
        }
        else
        {
            for (int i = 0; i < m_tSlot.Count; i++)
            {
                if (over == m_tSlot[i].m_pClearBtn)
                {
                    // If the cleared slot was focused, the focus is reset before UpdateContents,
                    // so its ForceSlotFocus call collapses the panel.
                    if (i == m_iFocusedSlot)
                        m_iFocusedSlot = -1;

                    Preference.SetLinkToItemSlot(m_eNeed, i, -1);
                    UpdateContents();
                    return;
                }
            }

            for (int i = 0; i < m_tSlot.Count; i++)
            {
                if (over == m_tSlot[i].m_pContainer)
                {
                    // Clicking the slot that is already focused does nothing.
                    if (i == m_iFocusedSlot)
                        return;
                    ForceSlotFocus(i);
                    return;
                }
            }

            for (int i = 0; i < m_tElem.Count; i++)
            {
                ItemElem itemElem = m_tElem[i];

                if (over != itemElem.m_pContainer)
                    continue;

                int iFocusSlot = GetFocusedSlot();
                // Links the clicked row's item to the focused slot. UpdateContents keeps the same
                // focus, so the list is not rebuilt and itemElem stays a valid row.
                Preference.SetLinkToItemSlot(m_eNeed, iFocusSlot, itemElem.m_iItemCode);
                UpdateContents();

                TweenScale scaleTween = itemElem.m_pContainer.GetComponent<TweenScale>();
                scaleTween.ResetToBeginning();
                scaleTween.enabled = true;

                // White marks the chosen row and grey all others. Rows are compared by reference,
                // since they are plain objects.
                itemElem.m_pBackground.color = m_ActiveColor;
                for (int j = 0; j < m_tElem.Count; j++)
                {
                    ItemElem e = m_tElem[j];
                    if ((object)itemElem != (object)e)
                        e.m_pBackground.color = m_DeActiveColor;
                }
                return;
            }
        }
    }
    //------------------------------------------------------------------------------
    protected override void OnUpdate(float dt)
    {
    }
    //------------------------------------------------------------------------------
    private int GetFocusedSlot()
    {
        return m_iFocusedSlot;
    }
    //------------------------------------------------------------------------------
    ItemElem CreateElem(GameObject pParent, string pName)
    {
        // The template is kept inactive. It is switched on just for Instantiate so the clone comes
        // out active, then switched off again.
        m_pElemSrc.SetActive(true);
        GameObject obj = Instantiate(m_pElemSrc) as GameObject;
        m_pElemSrc.SetActive(false);

        // Setting transform.parent keeps the world pose and changes the local values, so the
        // template's local position, rotation and scale are saved here and restored after
        // reparenting.
        Vector3 v = obj.transform.localPosition;
        Quaternion q = obj.transform.localRotation;
        Vector3 s = obj.transform.localScale;

        obj.transform.parent = pParent.transform;

        obj.transform.localPosition = v;
        obj.transform.localRotation = q;
        obj.transform.localScale = s;

        obj.name = pName;

        ItemElem p = new ItemElem();
        p.m_pContainer = obj;
        p.m_pCount = Find.FindChildComponentLabel(obj, "Count");
        p.m_pName = Find.FindChildComponentLabel(obj, "Name");
        p.m_pIcon = Find.FindChildComponentSprite(obj, "Icon");
        p.m_pBackground = Find.FindChildComponentSprite(obj, "Background");

        return p;
    }
    //------------------------------------------------------------------------------
    public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
    {
        // Only group 1 messages are handled. Messages 11, 51 and 89 of that group refresh the
        // panel and close the wait overlay opened by the start button.
        if (1 != bGroup)
            return;

        switch (bMsg)
        {
            case 11:
            case 51:
            case 89:
                UpdateContents();
                UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                break;
        }
    }
    //------------------------------------------------------------------------------
    public void SetMoveSec(float sec)
    {
        // Overrides the Root slide duration. It takes effect on the next SetVisible transition.
        TweenPosition rootPosition = m_pRoot.GetComponent<TweenPosition>();
        rootPosition.duration = sec;
    }
    //------------------------------------------------------------------------------
    public void SetOriginalMoveSec()
    {
        TweenPosition rootPosition = m_pRoot.GetComponent<TweenPosition>();
        rootPosition.duration = m_fOriginMoveSec;
    }
    //------------------------------------------------------------------------------
    public override void SetVisible(bool Is)
    { 
        // Showing plays the Root tween forward and bumps m_iHideSeq, which cancels any pending
        // hide. Hiding plays the tween in reverse and deactivates the panel only after the tween's
        // duration has passed.
        if (Is)
        {
            // The slide-in tween plays only when the panel goes from hidden or sliding out to
            // shown, not on repeated calls.
            if (!gameObject.activeSelf || m_bHiding)
            {
                m_bHiding = false;
                ++m_iHideSeq;
                gameObject.SetActive(true);
                GameObject transRoot = Find.FindChildObject(gameObject, "Root");
                TweenPosition tween = transRoot.GetComponent<TweenPosition>();
                tween.PlayForward();
                tween.enabled = true;
            }
        }
        else
        {
            if (gameObject.activeSelf)
            {
                GameObject transRoot = Find.FindChildObject(gameObject, "Root");
                TweenPosition tween = transRoot.GetComponent<TweenPosition>();
                tween.PlayReverse();
                tween.enabled = true;

                DelaySequence ds = m_pFW.GetDelaySequence();
                m_bHiding = true;
                // Example: a hide captures iSeq 5. If the panel is shown again before the delay
                // ends, the counter becomes 6, so the callback sees 5 ≠ 6 and leaves the panel
                // active.
                int iSeq = ++m_iHideSeq;
                ds.Add(3, tween.duration, null, null,
                    () => {
                        if (iSeq == m_iHideSeq) {
                            m_bHiding = false;
                            gameObject.SetActive(false); } }
                    );
            }
        }
    }
}
