/*
 * Runs a toy slot panel where the player links inventory toys to numbered slots and then sends a
 * play request. Slot links are stored through Preference by slot index. RefreshSlotItem reads them
 * back, drops any link whose item is unknown, out of stock or meant for the other sex, and sums
 * the happiness bonus. ForceSlotFocus switches between the collapsed layer and an expanded layer
 * whose scrolling list is built by RefreshItemList for the focused slot. OnClick routes the button
 * presses, and the start button checks the slots before sending req_toy_play_u_s; OnRecv refreshes
 * the slots on the reply, and OnUpdate redraws cooldown fills once per second.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ToySlotUI : UI
{
    /// <summary>
    /// Widgets of one slot, found under the child "e_N" in Init; m_iItemCode holds the linked item
    /// code, or -1 when the slot is empty.
    /// </summary>
    private class SlotElem
    {
        /// <summary>
        /// SetState maps each value to which of the Forcus, Active and Disable overlay objects are
        /// shown.
        /// </summary>
        public enum eState
        {
            FOCUS,
            ACTIVE,
            DISABLE,
        }
        public GameObject m_pContainer = null;
        public UISprite m_pTimeIcon = null;
        public UISprite m_pIcon = null;
        public GameObject m_pForcus = null;
        public GameObject m_pActive = null;
        public GameObject m_pDisable = null;
        public UILabel m_pCount = null;
        public GameObject m_pClearBtn = null;
        public int m_iItemCode = -1;

        public SlotElem()
        {

        }

        /// <summary>
        /// Showing leaves the time icon as it is, because RefreshSlotItem turns it on only while a
        /// cooldown runs; hiding turns the time icon off along with the rest.
        /// </summary>
        public void SetVisibleLinkedItem(bool IsVisible)
        {
            if (IsVisible)
            {                
                m_pIcon.gameObject.SetActive(true);
                m_pCount.gameObject.SetActive(true);
                m_pClearBtn.SetActive(true);
            }
            else
            {
                m_pTimeIcon.gameObject.SetActive(false);
                m_pIcon.gameObject.SetActive(false);
                m_pCount.gameObject.SetActive(false);
                m_pClearBtn.SetActive(false);
            }
        }

        /// <summary>
        /// The icon's own active flag marks a slot that currently shows an item; OnUpdate skips
        /// slots where it is off.
        /// </summary>
        public bool IsVisibleLinkedItem()
        {
            return m_pIcon.gameObject.activeSelf;
        }

        /// <summary>
        /// Each branch calls SetActive only when the flag would actually change.
        /// </summary>
        public void SetState(eState e)
        {
            switch (e)
            {
                case eState.FOCUS:
                    {
                        if( m_pForcus.activeSelf == false )
                            m_pForcus.SetActive(true);
                        if( m_pActive.activeSelf )
                            m_pActive.SetActive(true);
                        if( m_pDisable.activeSelf )
                            m_pDisable.SetActive(false);
                    }
                    break;
                case eState.ACTIVE:
                    {
                        if ( m_pForcus.activeSelf )
                            m_pForcus.SetActive(false);
                        if (m_pActive.activeSelf == false )
                            m_pActive.SetActive(true);
                        if ( m_pDisable.activeSelf )
                            m_pDisable.SetActive(false);
                    }
                    break;
                case eState.DISABLE:
                    {
                        if ( m_pForcus.activeSelf )
                            m_pForcus.SetActive(false);
                        if ( m_pActive.activeSelf )
                            m_pActive.SetActive(false);
                        if (m_pDisable.activeSelf == false )
                            m_pDisable.SetActive(true);
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// One row of the expanded item list, cloned from the "Elem" template by CreateElem and reused
    /// across refreshes; m_iItemCode ties a click on the row back to its item.
    /// </summary>
    private class ItemElem
    {
        public GameObject m_pContainer      = null;
        public UISprite m_pIcon             = null;
        public UILabel m_pName              = null;
        public UISprite m_pBackground       = null;
        public UILabel m_pCount             = null;
        public int m_iItemCode              = -1;

        public ItemElem()
        {

        }

        /// <summary>
        /// A row without a container is ignored, and SetActive is called only when the state
        /// changes.
        /// </summary>
        public void SetVisible(bool Is)
        {
            if( null == m_pContainer )
                return;
            if (Is)
            {
                if (m_pContainer.activeSelf == false)
                    m_pContainer.SetActive(true);
            }
            else
            {
                if (m_pContainer.activeSelf)
                    m_pContainer.SetActive(false);
            }
        }
    }

 
    private GameObject m_pStartBtn					= null;
    private GameObject m_pBasicLayer				= null;
    private GameObject m_pOpenBtn					= null;

    private GameObject m_pExpandLayer				= null;
    private GameObject m_pCloseBtn					= null;
    private GameObject m_pScrollView				= null;
    private UITable m_pTable                        = null;
    private GameObject m_pElemSrc                   = null;
    /// <summary>
    /// The row holding the focused slot's item gets m_ActiveColor; every other row is tinted with
    /// m_DeActiveColor, a grey of 193/255 on each channel.
    /// </summary>
    private Color m_ActiveColor                     = Color.white;
    private Color m_DeActiveColor                   = new Color(193.0f / 255.0f, 193.0f / 255.0f, 193.0f / 255.0f);
    private List<SlotElem> m_tSlot                  = new List<SlotElem>();
    /// <summary>
    /// -1 means the collapsed view with no slot focused; any other value is an index into m_tSlot.
    /// </summary>
    private int m_iFocusedSlot                      = -1;
    /// <summary>
    /// Both values are captured in Init so that RefreshItemList can scroll the list back to its
    /// start each time it rebuilds it.
    /// </summary>
    private Vector3 m_OriginalScrollViewLPos        = Vector3.zero;
    private Vector2 m_fScrollViewPanelOffset        = Vector2.zero;

    private List<ItemElem> m_tElem                  = new List<ItemElem>();
    private UILabel m_pHappy                        = null;

    /// <summary>
    /// Countdown to the next cooldown refresh in OnUpdate.
    /// </summary>
    private float m_fExcutePerOnSec                 = 1.0f;
    /// <summary>
    /// m_bHiding is true while the hide tween plays. m_iHideSeq is bumped on every show and every
    /// hide, so a delayed deactivation from an earlier hide can tell that it is stale.
    /// </summary>
    private bool m_bHiding                          = false;
    private int m_iHideSeq                          = 0;

    /// <summary>
    /// Looks up the child objects by name. The slot loop probes "e_1", "e_2" and so on under
    /// "Slots" until a name is not found, so the slot count equals the number of consecutively
    /// numbered children, and slot index i maps to child "e_" plus i+1. Every slot starts with its
    /// item widgets hidden.
    /// </summary>
    public override void Init()
    {
        base.Init();
        m_pBasicLayer = Find.FindChildObject(gameObject , "BasicLayer");
        m_pOpenBtn = Find.FindChildObject(m_pBasicLayer , "OpenBtn");

        m_pExpandLayer = Find.FindChildObject(gameObject , "ExpandLayer");
        m_pCloseBtn = Find.FindChildObject(m_pExpandLayer , "CloseBtn");
        m_pScrollView = Find.FindChildObject(gameObject , "ScrollView");
        m_OriginalScrollViewLPos = m_pScrollView.transform.localPosition;
        m_fScrollViewPanelOffset = m_pScrollView.GetComponent<UIPanel>().clipOffset;

        m_pStartBtn = Find.FindChildObject(gameObject, "StartBtn");
        GameObject pSlots = Find.FindChildObject(gameObject , "Slots");
        int i = 1;
        while (true)
        {
            GameObject pItem = Find.FindChildObject(pSlots, "e_" + i);
            if (null == pItem)
                break;
            SlotElem pElem = new SlotElem();
            pElem.m_pContainer = pItem;
            pElem.m_pIcon = Find.FindChildComponentSprite(pItem, "Icon");
            pElem.m_pTimeIcon = Find.FindChildComponentSprite(pItem, "TimeIcon");
            pElem.m_pForcus = Find.FindChildObject(pItem , "Forcus");
            pElem.m_pActive = Find.FindChildObject(pItem , "Active");
            pElem.m_pDisable = Find.FindChildObject(pItem , "Disable");
            pElem.m_pCount = Find.FindChildComponentLabel(pItem , "Count");
            pElem.m_pClearBtn = Find.FindChildObject(pItem , "ClearBtn");
            pElem.SetVisibleLinkedItem(false);
            m_tSlot.Add(pElem);
            ++i;
        }

        m_pTable = Find.FindChildComponentTable(gameObject , "Table");
        m_pElemSrc = Find.FindChildObject(m_pTable.gameObject, "Elem");
        // The "Elem" template stays inactive; CreateElem clones it to make list rows.
        m_pElemSrc.SetActive(false);
        m_pHappy = Find.FindChildComponentLabel(gameObject , "Happy");
    }

    public override void ResetContents()
    {
    }


    public override void UpdateContents()
    {
        base.UpdateContents();

        // Re-applying the current focus refreshes the slots. Because the index does not change,
        // the item list is not rebuilt here.
        ForceSlotFocus(m_iFocusedSlot);
    }

    /// <summary>
    /// For each slot, reads the stored item code. The stored link and the slot display are cleared
    /// (DISABLE, code -1) when the code is -1, is missing from either item table, has no count in
    /// the inventory, or belongs to a toy restricted to a sex other than the baby's. A valid slot
    /// shows its icon and count, becomes ACTIVE or FOCUS, and adds the toy's happy value to the
    /// total.
    /// </summary>
    private void RefreshSlotItem()
    {
        User pMy = m_pFW.GetMy();
        BabyProfile pBaby = pMy.GetBabyProfile();
        ItemTable pItemTable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
        ToyItemTable pToyItemTable = m_pFW.GetSave(define.eSave.TOY_ITEM) as ToyItemTable;
        Text pText = m_pFW.GetText();

        int iTotPos = 0;
        for (int i = 0; i < m_tSlot.Count; ++i)
        {
            SlotElem pSlot = m_tSlot[i];

            int iCode = Preference.GetLinkedToySlotItem(i);
            if (-1 == iCode)
            {
                pSlot.SetVisibleLinkedItem(false);
                Preference.SetLinkToToySlot(i , -1);
                pSlot.SetState(SlotElem.eState.DISABLE);
                pSlot.m_iItemCode = -1;
                continue;
            }

            ItemTable.Profile tItem = pItemTable.GetProfile(iCode);
            if (null == tItem)
            {
                pSlot.SetVisibleLinkedItem(false);
                Preference.SetLinkToToySlot(i , -1);
                pSlot.SetState(SlotElem.eState.DISABLE);
                pSlot.m_iItemCode = -1;
                continue;
            }
            ToyItemTable.Profile tToyItem = pToyItemTable.GetProfile(iCode);
            if (null == tToyItem)
            {
                pSlot.SetVisibleLinkedItem(false);
                Preference.SetLinkToToySlot(i , -1);
                pSlot.SetState(SlotElem.eState.DISABLE);
                pSlot.m_iItemCode = -1;
                continue;
            }

            int iCount = pMy.GetItemCountFromInven(iCode);
            if (iCount <= 0)
            {
                pSlot.SetVisibleLinkedItem(false);
                Preference.SetLinkToToySlot(i , -1);
                pSlot.SetState(SlotElem.eState.DISABLE);
                pSlot.m_iItemCode = -1;
                continue;
            }

            // A sex of NUM_OF_SEX marks a toy usable by either sex, so the empty branch accepts
            // it.
            if (tToyItem.sex == define.eSex.NUM_OF_SEX )
            { 
            }
            else if( tToyItem.sex != pBaby.m_eSex )
            {
                pSlot.SetVisibleLinkedItem(false);
                Preference.SetLinkToToySlot(i , -1);
                pSlot.SetState(SlotElem.eState.DISABLE);
                pSlot.m_iItemCode = -1;
                continue;
            }

            pSlot.SetVisibleLinkedItem(true);
            pSlot.SetState(SlotElem.eState.ACTIVE);
            pSlot.m_pCount.text = iCount.ToString();
            pSlot.m_iItemCode = iCode;
            m_pFW.ChangeItemIcon(pSlot.m_pIcon, tItem.icon);
            m_pFW.ChangeItemIcon(pSlot.m_pTimeIcon, tItem.icon);
            float fCoolSec = pMy.GetItemCoolTimeSecFrom(iCode);
            // The cooldown fill is a fraction of one day: 43200 seconds left gives 0.5.
            if (fCoolSec > 0.0f)
            {
                pSlot.m_pTimeIcon.gameObject.SetActive(true);
                pSlot.m_pTimeIcon.fillAmount = fCoolSec / 86400.0f;
            }
            else
            {
                pSlot.m_pTimeIcon.gameObject.SetActive(false);
            }

            // FOCUS replaces ACTIVE on the focused slot; a focused slot that is empty stays
            // DISABLE.
            if (GetFocusedSlot() == i)
            {
                pSlot.SetState(SlotElem.eState.FOCUS);
            }

            iTotPos += tToyItem.happy;
        }

        // The shown bonus is capped at 100: happy values of 60 and 70 display "+100".
        if (iTotPos > 100)
            iTotPos = 100;

        m_pHappy.text = pText.m_Text.INC_HAPPY + " +" + iTotPos;

        // Whether the start button is enabled depends only on slot 0 holding a stored link, read
        // after the loop above has cleared the invalid ones.
        int iStartBtnSlotCode = Preference.GetLinkedToySlotItem(0);
        if( iStartBtnSlotCode == -1 )
        {
            SetEnableStartBtn(false);
        }
        else
        {
            SetEnableStartBtn(true);
        }
    }

    /// <summary>
    /// Lists the items the focused slot may take. Each inventory entry needs a toy profile, an
    /// allowed sex, a fitting slot kind and a player level within min_lv to max_lv, and it must not
    /// be linked in another slot. Rows are filled in order and the surplus rows hidden. The row
    /// that matches the slot's current item is highlighted and its scale tween replayed.
    /// </summary>
    private void RefreshItemList(int iFocusSlot)
    {
        // Puts the scroll view back at its starting position, so a rebuilt list opens at the top.
        m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
        m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;

        ItemTable pItemTable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
        ToyItemTable pToyItemTable = m_pFW.GetSave(define.eSave.TOY_ITEM) as ToyItemTable;
        User pMy                    = m_pFW.GetMy();

        Dictionary<int, InvenItem> tables = pMy.GetInven();
        BabyProfile pBaby = pMy.GetBabyProfile();
        int iElemCount = 0;
        foreach (KeyValuePair<int, InvenItem> iter in tables)
        {
            InvenItem pInvenItem = iter.Value;

            bool IsAlreadyLinkedThisItem = false;
            // Only the other slots are checked, so the focused slot's own item stays in the list
            // and can be shown as selected.
            for (int i = 0; i < m_tSlot.Count; ++i)
            {
                if (iFocusSlot == i)// 같은 슬롯이면 비교하지 않는다
                    continue;

                if (pInvenItem.m_iCode == m_tSlot[i].m_iItemCode)
                {
                    IsAlreadyLinkedThisItem = true;
                    break;
                }
            }
            if (IsAlreadyLinkedThisItem)// 다른 슬롯이라도 이미 슬롯에 연결이 되어 있는 아이템이면 continue
                continue;

            ToyItemTable.Profile pItem = pToyItemTable.GetProfile(pInvenItem.m_iCode);
            if (null == pItem)
                continue;

            if (pItem.sex == define.eSex.NUM_OF_SEX)
            {
            }
            else if (pBaby.m_eSex != pItem.sex)
            {
                continue;
            }

            // Slot 0 accepts only toys whose slot value is 0, and every other slot accepts only
            // toys whose slot value is not 0.
            if (0 == iFocusSlot) // 0번 슬롯은 놀이 슬롯이다
            {
                if (pItem.slot == 0)
                {

                }
                else
                {
                    continue;
                }
            }
            else // 나머지는 장난감 슬롯이다
            {
                if (pItem.slot == 0)
                {
                    continue;
                }
            }

            ItemTable.Profile pItemTableItem = pItemTable.GetProfile(pItem.code);
            // Both level bounds are inclusive: with min_lv 3 and max_lv 10, player levels 2 and 11
            // are skipped, while 3 and 10 are listed.
            if (pMy.GetLv() < pItemTableItem.min_lv || pMy.GetLv() > pItemTableItem.max_lv)
            {
                continue;
            }

            // A row is created only when more rows are needed than have ever existed; it is named
            // "e_" plus its index.
            if (iElemCount >= m_tElem.Count)
            {
                m_tElem.Add(CreateElem(m_pTable.gameObject, "e_" + iElemCount));
            }
            ItemElem pElem                  = m_tElem[iElemCount++];
            pElem.m_pName.text              = pItemTableItem.name;
            pElem.m_iItemCode               = pItemTableItem.code;
            pElem.m_pCount.text             = pInvenItem.m_sCount.ToString();
            m_pFW.ChangeItemIcon(pElem.m_pIcon, pItemTableItem.icon);
            pElem.SetVisible(true);
        }

        for (int i = iElemCount; i < m_tElem.Count; ++i)
        {
            m_tElem[i].SetVisible(false);
        }

        // Asks the UITable to lay out the visible rows again.
        m_pTable.repositionNow = true;

        // With no slot focused (-1), the row highlighting is skipped.
        if (iFocusSlot >= 0 && iFocusSlot < m_tSlot.Count)
        {
            SlotElem pSlot = m_tSlot[iFocusSlot];

            for (int i = 0; i < m_tElem.Count; ++i)
            {
                ItemElem pElem = m_tElem[i];
                if (pSlot.m_iItemCode == pElem.m_iItemCode)
                {
                    pElem.m_pBackground.color = m_ActiveColor;
                    TweenScale pScaleTween = pElem.m_pContainer.GetComponent<TweenScale>();
                    pScaleTween.ResetToBeginning();
                    pScaleTween.enabled = true;
                }
                else
                {
                    pElem.m_pBackground.color = m_DeActiveColor;
                }
            }
        }
    }


    //============================================================================================
    // E : Public
    //============================================================================================
    //
    public bool IsFocusSlot()
    {
        // Any index other than -1 counts as a focused slot.
        if (-1 == m_iFocusedSlot)
            return false;
        return true;
    }

    /// <summary>
    /// Stores the new focus before refreshing, so RefreshSlotItem sees it when it picks FOCUS. -1
    /// shows the basic layer and hides the expanded layer and the list; any other index does the
    /// reverse.
    /// </summary>
    public void ForceSlotFocus(int iSlotIndex)
    {
        int iOldFocusSlot = m_iFocusedSlot;
        m_iFocusedSlot = iSlotIndex;

        if (iSlotIndex == -1) // none 포커스
        {
            if (false == m_pBasicLayer.activeSelf)
                m_pBasicLayer.SetActive(true);
            if( m_pExpandLayer.activeSelf )
                m_pExpandLayer.SetActive(false);
            if (m_pScrollView.activeSelf )
                m_pScrollView.SetActive(false);
            RefreshSlotItem();
        }
        else // 포커스
        {
            if (m_pBasicLayer.activeSelf )
                m_pBasicLayer.SetActive(false);
            if( false == m_pExpandLayer.activeSelf )
                m_pExpandLayer.SetActive(true);
            if (false == m_pScrollView.activeSelf)
                m_pScrollView.SetActive(true);

            // The list is rebuilt only when the focus moves, because a rebuild resets the scroll
            // position.
            if( iOldFocusSlot != iSlotIndex )
                RefreshItemList(iSlotIndex);
            RefreshSlotItem();
        }
    }


    /// <summary>
    /// Swaps the start button's Active and Disable children and sets UIButton.isEnabled to match.
    /// </summary>
    public void SetEnableStartBtn(bool Is)
    {
        if (Is)
        {
            Find.FindChildObject(m_pStartBtn, "Active").SetActive(true);
            Find.FindChildObject(m_pStartBtn, "Disable").SetActive(false);
        }
        else
        {
            Find.FindChildObject(m_pStartBtn, "Active").SetActive(false);
            Find.FindChildObject(m_pStartBtn, "Disable").SetActive(true);
        }
        m_pStartBtn.GetComponent<UIButton>().isEnabled = Is;
    }

    /// <summary>
    /// Any click first folds the top scene toggle and unfocuses the left and right slot panels,
    /// then handles this panel's own buttons. Start requires a visible baby, a linked slot 0, a toy
    /// profile for that item, an allowed sex, happiness of at least 0, no cooldown and no item code
    /// in two slots; each failed check shows a message and returns.
    /// </summary>
    public override void OnClick(GameObject over)
    {
        SceneTopUI pTopUI = UiMgr.ins.Get(eUI.SceneTopUI) as SceneTopUI;
        if (pTopUI.IsDownToggle())
        {
            pTopUI.ToggleUpOrDown();
        }

        RightSlotUI pRightSlotUI = UiMgr.ins.Get(eUI.RightSlotUI) as RightSlotUI;
        if (pRightSlotUI.IsFocusSlot())
        {
            pRightSlotUI.ForceSlotFocus(-1);
        }

        LeftSlotUI pLeftSlotUI = UiMgr.ins.Get(eUI.LeftSlotUI) as LeftSlotUI;
        if (pLeftSlotUI.IsFocusSlot())
        {
            pLeftSlotUI.ForceSlotFocus(-1);
        }

        if (over == m_pStartBtn )
        {
            User pMy = m_pFW.GetMy();
            Text pText = m_pFW.GetText();

            if( false == m_pFW.IsVisibleBaby() )
            {
                m_pFW.PopMsgBox(
                    pText.m_Text.NOT_EXIST_BABY ,
                    MsgBoxUI.eBtnType.OK ,
                    delegate { MsgBoxUI.ins.SetVisible(false); } ,
                    null );
                return;
            }

            // Collapsing runs RefreshSlotItem, so the slot codes read below have just been
            // revalidated.
            ForceSlotFocus(-1);

            int iSelectItemCode = m_tSlot[0].m_iItemCode;

            if( -1 == iSelectItemCode )
            {
                m_pFW.PopMsgBox(
                    pText.m_Text.LACK_MATERIAL_ITEM ,
                    MsgBoxUI.eBtnType.OK ,
                    delegate { MsgBoxUI.ins.SetVisible(false); } ,
                    null );
                // 클릭 실패
                return;
            }

            BabyProfile pBaby = pMy.GetBabyProfile();

            ToyItemTable pToyItemTable = m_pFW.GetSave(define.eSave.TOY_ITEM) as ToyItemTable;
            ToyItemTable.Profile pToy = pToyItemTable.GetProfile(iSelectItemCode);

            if (null == pToy)
            {
                m_pFW.PopMsgBox(
                    pText.m_Text.CANT_USE_TOY ,
                    MsgBoxUI.eBtnType.OK ,
                    delegate { MsgBoxUI.ins.SetVisible(false); } ,
                    null );
                return;
            }

            if (pToy.sex == define.eSex.NUM_OF_SEX)
            { 
            }
            else if (pBaby.m_eSex != pToy.sex)
            {
                m_pFW.PopMsgBox(
                    pText.m_Text.CANT_USE_TOY ,
                    MsgBoxUI.eBtnType.OK ,
                    delegate { MsgBoxUI.ins.SetVisible(false); } ,
                    null );
                return;
            }

            // For negative happiness the message is shown and, when the idle animation is playing,
            // the baby plays the unhappy animation once. The look-at target is cleared for it and
            // restored in the completion callback, and then the idle loop is queued.
            if (pBaby.m_iHappy < 0)
            {
                m_pFW.PopMsgBox(
                    pText.m_Text.MIN_HAPPY_FOR_PLAY ,
                    MsgBoxUI.eBtnType.OK ,
                    delegate { MsgBoxUI.ins.SetVisible(false); } ,
                    null );

                if (m_pFW.IsPlayingAni(define.eAni.IDLE_0))
                {
                    m_pFW.GetBaby().SetLookAtTarget(null);
                    m_pFW.PlayOnceAni(define.eAni.UNHAPPY_0, true, delegate
                    {
                        m_pFW.GetBaby().SetLookAtTarget(m_pFW.GetBabyLookAt());
                    });
                    m_pFW.PlayLoopSequenceAni(define.eAni.IDLE_0, true);
                }
                return;
            }


            // The request is not sent while the item is on cooldown.
            float fCoolSec = pMy.GetItemCoolTimeSecFrom(iSelectItemCode);
            if (fCoolSec > 0.0f)
            {
                ItemTable pItemTable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
                ItemTable.Profile pItem = pItemTable.GetProfile(iSelectItemCode);
                // The remaining cooldown is cut to whole seconds before it is formatted with the
                // localized unit words.
                string sDHMS = Func.GetDayHourMinSecFromSec_Max2((int)fCoolSec ,
                    pText.m_Text.DAY , pText.m_Text.HOUR , pText.m_Text.MINUTE , pText.m_Text.SECOND);
                string sMsg = pText.GetParamString(pText.m_Text.CAN_USE_ITEM_AFTER_TIME,
                    pItem.name, sDHMS);
                m_pFW.PopAlertMsgBox(
                    sMsg,
                    AlertMsgBoxUI.eBtnType.OK ,
                    delegate { UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false); } ,
                    null );
                return;
            }
            // Any non-empty code that also appears in another slot rejects the request: codes 5,
            // 7, 5 fail when slot 0 is checked.
            for (int i = 0; i < m_tSlot.Count; ++i)
            {
                int iSlotSameCode = m_tSlot[i].m_iItemCode;
                if (iSlotSameCode == -1)
                    continue;
                int iSameCount = 0;
                for (int j = 0; j < m_tSlot.Count; ++j)
                {
                    if (j == i)
                        continue;
                    if (iSlotSameCode == m_tSlot[j].m_iItemCode)
                    {
                        ++iSameCount;
                    }
                }
                if (iSameCount > 0)
                {
                    m_pFW.PopMsgBox(
                        pText.m_Text.CANT_USE_SAME_OPT_ITEM ,
                        MsgBoxUI.eBtnType.OK ,
                        delegate { MsgBoxUI.ins.SetVisible(false); } ,
                        null );
                    return;
                }
            }

            // 리퀘스트 E
            WebNetExtend pWebNet = m_pFW.GetWebNet();
            req_toy_play_u_s pBody = req_toy_play_u_s.GetInstance();
            pBody.m_pAccount = Preference.GetAccountId();
            pBody.m_pPassword = Preference.GetAccountPw();
            // Every slot's code is sent, including -1 for an empty slot.
            for (int i = 0; i < m_tSlot.Count; ++i)
            {
                pBody.m_iToyItemCode[i] = m_tSlot[i].m_iItemCode;
            }
            pWebNet.Send_req_toy_play_u_s(pBody);
            // The wait screen stays up until OnRecv gets PROT_RES_TOY_PLAY.
            UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

        }
        else if (over == m_pOpenBtn)
        {
            // The open button always focuses slot 0, the play slot.
            ForceSlotFocus(0);
        }
        else if (over == m_pCloseBtn)
        {
            ForceSlotFocus(-1);
        }
        else
        {
            // A clear button removes the stored link and drops the focus if it was on that slot;
            // UpdateContents then collapses the panel or just refreshes the slots.
            for (int i = 0; i < m_tSlot.Count; ++i)
            {
                if (over == m_tSlot[i].m_pClearBtn)
                {
                    if (i == m_iFocusedSlot)
                    {
                        m_iFocusedSlot = -1;
                    }
                    Preference.SetLinkToToySlot(i , -1);
                    UpdateContents();
                    return;
                }
            }
            for (int i = 0; i < m_tSlot.Count; ++i)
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
            // A list row links its item to the focused slot and refreshes the slots, which leaves
            // the list as it is because the focus does not change. It then replays the row's scale
            // tween and highlights only that row.
            for (int i = 0; i < m_tElem.Count; ++i)
            {
                ItemElem pElem = m_tElem[i];
                if (over != pElem.m_pContainer)
                    continue;
                int iSlot = GetFocusedSlot();
                Preference.SetLinkToToySlot(iSlot , pElem.m_iItemCode);
                UpdateContents();

                TweenScale pScaleTween = pElem.m_pContainer.GetComponent<TweenScale>();
                pScaleTween.ResetToBeginning();
                pScaleTween.enabled = true;

                pElem.m_pBackground.color = m_ActiveColor;
                for( int j=0; j<m_tElem.Count; ++j )
                {
                    ItemElem pElem2 = m_tElem[j];
                    if (pElem == pElem2)
                        continue;
                    pElem2.m_pBackground.color = m_DeActiveColor;
                }
                return;
            }
        }
    }

    /// <summary>
    /// Runs about once per second. The overshoot is added back as its absolute value: a timer
    /// pushed to -0.2 next waits 1.2 seconds. For each slot that shows an item, the time icon's
    /// fill follows the remaining cooldown, and the icon is hidden when there is no cooldown or the
    /// time has run out. This method never turns the icon on.
    /// </summary>
    protected override void OnUpdate(float dt)
    {
        m_fExcutePerOnSec -= dt;
        if (m_fExcutePerOnSec <= 0.0f)
        {
            m_fExcutePerOnSec = 1.0f + Mathf.Abs(m_fExcutePerOnSec);

            User pMy = m_pFW.GetMy();
            for (int i = 0; i < m_tSlot.Count; ++i)
            {
                SlotElem pElem = m_tSlot[i];
                if (false == pElem.IsVisibleLinkedItem())
                    continue;
                if (pElem.m_iItemCode == -1)
                    continue;
                ItemCoolTime tCool = pMy.GetItemCoolTimeFrom(pElem.m_iItemCode);
                if (null == tCool)
                {
                    if (pElem.m_pTimeIcon.gameObject.activeSelf)
                    { 
                        pElem.m_pTimeIcon.gameObject.SetActive(false);
                    }
                }
                else if (tCool.m_fLeftSec > 0.0f)
                {
                    // The fill is capped at 0.99, so 86400 or more seconds left still shows a
                    // slightly unfilled icon.
                    pElem.m_pTimeIcon.fillAmount = tCool.m_fLeftSec / 86400.0f;
                    if (pElem.m_pTimeIcon.fillAmount > 0.99f)
                        pElem.m_pTimeIcon.fillAmount = 0.99f;
                }
                else
                {
                    if (pElem.m_pTimeIcon.gameObject.activeSelf)
                    {
                        pElem.m_pTimeIcon.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    private int GetFocusedSlot()
    {
        return m_iFocusedSlot;
    }

    /// <summary>
    /// The template is active only during Instantiate, so the clone starts out active while the
    /// template stays hidden. The local transform values are read before the reparenting and
    /// written back after it, so the clone keeps its template-local placement under pParent.
    /// </summary>
    private ItemElem CreateElem(GameObject pParent , string pName)
    {
        m_pElemSrc.SetActive(true);
        GameObject pNew = GameObject.Instantiate(m_pElemSrc);
        m_pElemSrc.SetActive(false);

        Vector3 scl = pNew.transform.localPosition;
        Quaternion qtn = pNew.transform.localRotation;
        Vector3 lpos = pNew.transform.localScale;

        pNew.transform.parent = pParent.transform;
        pNew.transform.localPosition = scl;
        pNew.transform.localRotation = qtn;
        pNew.transform.localScale = lpos;

        pNew.name = pName;

        ItemElem pElem = new ItemElem();
        pElem.m_pContainer = pNew;
        pElem.m_pName = Find.FindChildComponentLabel(pNew, "Name");
        pElem.m_pIcon = Find.FindChildComponentSprite(pNew, "Icon");
        pElem.m_pBackground = Find.FindChildComponentSprite(pNew, "Background");
        pElem.m_pCount = Find.FindChildComponentLabel(pNew, "Count");
        return pElem;
    }

    /// <summary>
    /// Only GAME group messages are handled. The toy play response hides the wait screen and
    /// revalidates the slots, which clears links to items whose count has fallen to zero.
    /// </summary>
    public override void OnRecv(byte bGroup , byte bMsg , protocol pRes)
    {
        if ((byte)define.eGroup.GAME != bGroup)
            return;
        switch (bMsg)
        {
            case prot.ru.game.PROT_RES_TOY_PLAY:
                UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                RefreshSlotItem();
                break;
        }
    }

    /// <summary>
    /// Showing while inactive or while a hide is running reactivates the panel and plays Root's
    /// position tween forward. Hiding plays the tween in reverse and deactivates the panel after
    /// the tween's duration. Both bump m_iHideSeq, so showing cancels any pending deactivation.
    /// </summary>
    public override void SetVisible(bool Is)
    {
        if (Is)
        {
            if (false == gameObject.activeSelf || m_bHiding)
            {
                m_bHiding = false;
                ++m_iHideSeq;
                gameObject.SetActive(true);
                GameObject pRoot = Find.FindChildObject(gameObject, "Root");
                TweenPosition pTween = pRoot.GetComponent<TweenPosition>();
                pTween.PlayForward();
                pTween.enabled = true;
            }
        }
        else
        {
            if (gameObject.activeSelf)
            {
                GameObject pRoot = Find.FindChildObject(gameObject, "Root");
                TweenPosition pTween = pRoot.GetComponent<TweenPosition>();
                pTween.PlayReverse();
                pTween.enabled = true;
                DelaySequence pDelSeq = m_pFW.GetDelaySequence();
                m_bHiding = true;
                int iSeq = ++m_iHideSeq;
                pDelSeq.Add(1, pTween.duration, null, null, delegate
                {
                    // iSeq is captured when the hide starts; a later show or hide changes
                    // m_iHideSeq, and this callback then does nothing.
                    if (iSeq == m_iHideSeq)
                    {
                        m_bHiding = false;
                        gameObject.SetActive(false);
                    }
                });
            }
        }
    }
}
