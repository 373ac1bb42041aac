/*
 * Popup for a kitchen or laundry prop that cleans broken inventory items on a schedule. SetProp
 * picks the prop, and UpdateContents draws everything for it. It lists inventory items whose
 * repair count is above zero and that appear in the matching wash table, paging them through a
 * fixed row of item elements with m_iItemOffset. It also marks owned and purchasable schedule
 * slots, shows queued schedules with the head's remaining time, and fills the exp and level
 * displays. OnClick pages the list, queues a clicked item with a process request, or buys a slot
 * after a confirmation box. OnRecv redraws after certain server replies, and OnUpdate refreshes
 * the countdown once a second.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WashUI : UI
{
    /// <summary>
    /// One schedule slot: either an owned slot that can show a queued item's icon, or a purchasable
    /// slot showing an add background, coin icon and cost.
    /// </summary>
    class SlotElem
    {
        public GameObject m_pContainer;
        public UISprite m_pIcon;
        public GameObject m_pBackground;
        public GameObject m_pAddBackground;
        public GameObject m_pCoinIcon;
        public UILabel m_pCoast;

        /// <summary>
        /// -1 means the slot holds no queued item.
        /// </summary>
        public int m_iItemCode = -1;

        public SlotElem()
        {

        }

        /// <summary>
        /// SetActive is called only when the icon's state actually changes.
        /// </summary>
        public void SetVisibleItem(bool Is)
        {
            if (Is)
            {
                if (false == m_pIcon.gameObject.activeSelf)
                    m_pIcon.gameObject.SetActive(true);
            }
            else
            {
                if (true == m_pIcon.gameObject.activeSelf)
                    m_pIcon.gameObject.SetActive(false);
            }
        }

        public bool IsVisibleItem()
        {
            return m_pIcon.gameObject.activeSelf;
        }
    };

    /// <summary>
    /// One row of the pageable list of items waiting to be cleaned.
    /// </summary>
    class ItemElem
    {
        public GameObject m_pContainer;
        public UISprite m_pIcon;
        public UILabel m_pName;
        public UILabel m_pCount;

        /// <summary>
        /// -1 marks an unused row; OnClick ignores rows with this code.
        /// </summary>
        public int m_iItemCode = -1;

        public ItemElem()
        {

        }

        /// <summary>
        /// The icon's active state stands for all three parts: name and count are switched only
        /// together with the icon, and only when the icon's state differs from the one requested.
        /// </summary>
        public void SetVisibleItem(bool Is)
        {
            if (Is)
            {
                if (false == m_pIcon.gameObject.activeSelf)
                {
                    m_pIcon.gameObject.SetActive(true);
                    m_pCount.gameObject.SetActive(true);
                    m_pName.gameObject.SetActive(true);
                }
            }
            else
            {
                if (true == m_pIcon.gameObject.activeSelf)
                {
                    m_pIcon.gameObject.SetActive(false);
                    m_pCount.gameObject.SetActive(false);
                    m_pName.gameObject.SetActive(false);
                }
            }
        }

        public bool IsVisibleItem()
        {
            return m_pIcon.gameObject.activeSelf;
        }
    };

    /// <summary>
    /// One level indicator; its toggle is on for each level the prop has reached.
    /// </summary>
    class LvElem
    {
        public GameObject m_pContainer;
        public UIToggle m_pToggle;

        public LvElem()
        {

        }
    }
    #region attribute
    GameObject m_pCloseBtn;
    UILabel m_pMainTitle;
    UILabel m_pExp;
    UILabel m_pLeftTime;

    /// <summary>
    /// These three lists are filled once in Init from children named e_1, e_2 and so on, so their
    /// lengths come from the prefab.
    /// </summary>
    List<SlotElem> m_tSlot = new List<SlotElem>();
    List<LvElem> m_tLv = new List<LvElem>();
    List<ItemElem> m_tItem = new List<ItemElem>();

    GameObject m_pBackDefence;
    GameObject m_pLeftBtn;
    GameObject m_pRightBtn;

    /// <summary>
    /// NUM_OF_PROP means no prop has been chosen yet; UpdateContents returns without drawing in
    /// that case.
    /// </summary>
    define.eProp m_eProp = define.eProp.NUM_OF_PROP;
    /// <summary>
    /// Index in the filtered repair list of the first item shown. ResetContents sets it to 0, and
    /// the arrow buttons move it by one.
    /// </summary>
    int m_iItemOffset = 0;

    /// <summary>
    /// Seconds collected since the last countdown refresh in OnUpdate.
    /// </summary>
    float m_fAccumSec = 0;

    #endregion

    #region public method
    public WashUI()
    {

    }

    public override void Init()
    {
        base.Init();

        m_pMainTitle = Find.FindChildComponentLabel(gameObject, "MainTitle");
        m_pExp = Find.FindChildComponentLabel(gameObject, "Exp");
        m_pLeftTime = Find.FindChildComponentLabel(gameObject, "LeftTime");

        m_pCloseBtn = Find.FindChildObject(gameObject, "CloseBtn");
        m_pLeftBtn = Find.FindChildObject(gameObject, "LeftBtn");
        m_pRightBtn = Find.FindChildObject(gameObject, "RightBtn");
        m_pBackDefence = Find.FindChildObject(gameObject, "BackDefence");

        //리무버 슬롯들 초기화
        GameObject pSlots = Find.FindChildObject(gameObject, "Slots");

        // Children are numbered from 1, and the scan stops at the first missing number, so a gap
        // in the numbering ends the list early. Slot icons start hidden.
        int iTemp = 1;
        while (true)
        {
            GameObject pContainer = Find.FindChildObject(pSlots, "e_" + iTemp);
            if (null == pContainer)
                break;

            SlotElem pRemover = new SlotElem();
            pRemover.m_pContainer = pContainer;
            pRemover.m_pIcon = Find.FindChildComponentSprite(pContainer, "Icon");
            pRemover.m_pBackground = Find.FindChildObject(pContainer, "Background");
            pRemover.m_pAddBackground = Find.FindChildObject(pContainer, "AddBackground");
            pRemover.m_pCoinIcon = Find.FindChildObject(pContainer, "CoinIcon");
            pRemover.m_pCoast = Find.FindChildComponentLabel(pContainer, "Coast");
            pRemover.SetVisibleItem(false);

            m_tSlot.Add(pRemover);

            iTemp++;
        }

        //단계 초기화
        GameObject pLvs = Find.FindChildObject(gameObject, "Lvs");

        iTemp = 1;
        while (true)
        {
            GameObject pLv = Find.FindChildObject(pLvs, "e_" + iTemp);
            if (null == pLv)
                break;

            LvElem pLvPanel = new LvElem();
            pLvPanel.m_pContainer = pLv;
            pLvPanel.m_pToggle = pLv.GetComponent<UIToggle>();

            m_tLv.Add(pLvPanel);

            iTemp++;
        }

        //아이템들 초기화
        GameObject pItems = Find.FindChildObject(gameObject, "Items");

        iTemp = 1;
        while (true)
        {
            GameObject pContainer = Find.FindChildObject(pItems, "e_" + iTemp);
            // Item rows are not hidden here; UpdateContents sets their visibility.
            if (null == pContainer)
                break;

            ItemElem pItem = new ItemElem();
            pItem.m_pContainer = pContainer;
            pItem.m_pCount = Find.FindChildComponentLabel(pItem.m_pContainer, "Count");
            pItem.m_pName = Find.FindChildComponentLabel(pItem.m_pContainer, "Name");
            pItem.m_pIcon = Find.FindChildComponentSprite(pItem.m_pContainer, "Icon");

            m_tItem.Add(pItem);

            iTemp++;
        }
    }

    public override void ResetContents()
    {
        // Paging restarts from the first repair item; the prop chosen by SetProp is kept.
        m_iItemOffset = 0;
    }

    /// <summary>
    /// Call before UpdateContents; the prop drives the title, the wash table, slot counts, costs,
    /// schedules and exp.
    /// </summary>
    public void SetProp(define.eProp e)
    {
        m_eProp = e;
    }

    public define.eProp GetProp()
    {
        return m_eProp;
    }

    public override void UpdateContents()
    {
        base.UpdateContents();

        if(define.eProp.NUM_OF_PROP == m_eProp)
            return;

        User pMy = m_pFW.GetMy();
        Text pText = m_pFW.GetText();

        //타이틀 표시
        switch (m_eProp)
        {
            // Props not listed here leave the title unchanged. INDUCTION and RANGE get a title but
            // are then rejected by the item switch below, which accepts only DISHWASHER, SINK and
            // WASHER.
            case define.eProp.DISHWASHER:
                m_pMainTitle.text = pText.m_Text.DISH_WASHER;
                break;
            case define.eProp.INDUCTION:
                m_pMainTitle.text = pText.m_Text.INDUCTION;
                break;
            case define.eProp.RANGE:
                m_pMainTitle.text = pText.m_Text.RANGE;
                break;
            case define.eProp.SINK:
                m_pMainTitle.text = pText.m_Text.SINK;
                break;
            case define.eProp.WASHER:
                m_pMainTitle.text = pText.m_Text.WASHER;
                break;
        }

        //아이템들
        ItemTable pItemTable = (ItemTable)m_pFW.GetSave(define.eSave.ITEM);
        Dictionary<int, InvenItem> tInven = pMy.GetInven();

        List<InvenItem> tList = new List<InvenItem>();

        //아이템 클리닝 개수를 구함
        switch(m_eProp)
        {
            // The dishwasher and sink both use WASH_ITEM; the washer uses WASH_ITEM2. An
            // item is listed only when it still needs repair and is in the matching table.
            case define.eProp.DISHWASHER:
            case define.eProp.SINK:
                {
                    WashItemTable pWashTable = (WashItemTable)m_pFW.GetSave(define.eSave.WASH_ITEM);

                    foreach (KeyValuePair<int, InvenItem> pKv in tInven)
                    {
                        InvenItem pInvenItem = pKv.Value;

                        // Items with no repair count left are skipped, and so are items the wash
                        // table doesn't list. An item missing from ItemTable is logged and
                        // skipped, so every entry in tList has an item profile for the fill loop.
                        if (0 >= pInvenItem.m_sRepairNeed)
                            continue;

                        WashItemTable.Profile pWashPf = pWashTable.GetProfile(pInvenItem.m_iCode);
                        if (null == pWashPf)
                            continue;

                        ItemTable.Profile pItemPf = pItemTable.GetProfile(pInvenItem.m_iCode);
                        if (null == pItemPf)
                        {
                            Debug.LogError("if(null == pItemPf)");
                            continue;
                        }

                        tList.Add(pInvenItem);
                    }

                    //클리닝 대상 아이템
                    int iElemCount = 0;
                    // Rows are filled from tList starting at m_iItemOffset until the rows run out.
                    // Example with 4 rows: 7 repair items at offset 2 put items 2 to 5 into rows 0
                    // to 3, while 3 items at offset 0 fill only rows 0 to 2.
                    for (int i = m_iItemOffset; i < tList.Count; i++)
                    {
                        if (iElemCount >= m_tItem.Count)
                            break;

                        InvenItem pInvenItem = tList[i];
                        ItemTable.Profile pItemPf = pItemTable.GetProfile(pInvenItem.m_iCode);

                        ItemElem pItemElem = m_tItem[iElemCount++];

                        pItemElem.SetVisibleItem(true);
                        m_pFW.ChangeItemIcon(pItemElem.m_pIcon, pItemPf.icon);
                        pItemElem.m_pName.text = pItemPf.name;
                        pItemElem.m_pCount.text = pInvenItem.m_sRepairNeed.ToString();
                        pItemElem.m_iItemCode = pInvenItem.m_iCode;
                        pItemElem.SetVisibleItem(true);
                    }

                    //사용안하는 슬롯 클리닝
                    for (int i = iElemCount; i < m_tItem.Count; i++)
                    {
                        // Rows past the last filled one are reset to -1 and hidden, so items from
                        // an earlier page cannot be clicked, since OnClick checks both.
                        m_tItem[i].m_iItemCode = -1;
                        m_tItem[i].SetVisibleItem(false);
                    }

                } break;
            case define.eProp.WASHER:
                {

                    // Same filtering and paging as above, but against the WASH_ITEM2 table.
                    WashItemTable pWashTable = (WashItemTable)m_pFW.GetSave(define.eSave.WASH_ITEM2);

                    foreach (KeyValuePair<int, InvenItem> pKv in tInven)
                    {
                        InvenItem pInvenItem = pKv.Value;

                        if (0 >= pInvenItem.m_sRepairNeed)
                            continue;

                        WashItemTable.Profile pWashPf = pWashTable.GetProfile(pInvenItem.m_iCode);
                        if (null == pWashPf)
                            continue;

                        ItemTable.Profile pItemPf = pItemTable.GetProfile(pInvenItem.m_iCode);
                        if (null == pItemPf)
                        {
                            Debug.LogError("if(null == pItemPf)");
                            continue;
                        }

                        tList.Add(pInvenItem);
                    }

                    //클리닝 대상 아이템
                    int iElemCount = 0;
                    for (int i = m_iItemOffset; i < tList.Count; i++)
                    {
                        if (iElemCount >= m_tItem.Count)
                            break;

                        InvenItem pInvenItem = tList[i];
                        ItemTable.Profile pItemPf = pItemTable.GetProfile(pInvenItem.m_iCode);

                        ItemElem pItemElem = m_tItem[iElemCount++];

                        m_pFW.ChangeItemIcon(pItemElem.m_pIcon, pItemPf.icon);
                        pItemElem.m_pName.text = pItemPf.name;
                        pItemElem.m_pCount.text = pInvenItem.m_sRepairNeed.ToString();
                        pItemElem.m_iItemCode = pInvenItem.m_iCode;
                        pItemElem.SetVisibleItem(true);
                    }

                    //사용안하는 슬롯 클리닝
                    for (int i = iElemCount; i < m_tItem.Count; i++)
                    {
                        m_tItem[i].m_iItemCode = -1;
                        m_tItem[i].SetVisibleItem(false);
                    }

                } break;
            // Other props log an error and stop here, so slots, schedules, exp and levels are not
            // drawn for them.
            default:
                Debug.LogError("Can't use prop- " + m_eProp);
                return;
        }

        //슬롯 구간 배경 업데이트
        PropTable pPropTable = (PropTable)m_pFW.GetSave(define.eSave.PROP);
        PropTable.Profile pPropPf = pPropTable.GetProfile(m_eProp);
        Prop pMyProp = pMy.GetProp(m_eProp);

        // Owned slots are the table's base count plus the slots bought. Example: slot_count 2 and
        // m_iAddSlot 1 give 3 owned slots, indexes 0 to 2.
        int iSlotMax = pPropPf.slot_count + pMyProp.m_iAddSlot;

        int iI = 0;
        // Owned slots show the plain background and have their collider turned off, so they don't
        // receive clicks.
        for (; iI < iSlotMax; iI++)
        {
            SlotElem pSlotElem = m_tSlot[iI];

            pSlotElem.m_pContainer.GetComponent<Collider>().enabled = false;

            pSlotElem.m_pAddBackground.SetActive(false);
            pSlotElem.m_pBackground.SetActive(true);
            pSlotElem.m_pCoast.gameObject.SetActive(false);
            pSlotElem.m_pCoinIcon.SetActive(false);
        }

        PropSlotCoastTable pPropSlotCoastTable = (PropSlotCoastTable)m_pFW.GetSave(define.eSave.PROP_SLOT_COAST);

        //슬롯 추가 버튼 업데이트
        int iAdd = 1;
        // The remaining slots are offered for purchase with colliders on. Each shows the cost for
        // add level m_iAddSlot + iAdd; with m_iAddSlot 1, the first purchasable slot shows level 2
        // and the next level 3. The cost is white when the player's coins cover it and red
        // otherwise. With no profile, the cost label keeps its previous text.
        for (; iI < m_tSlot.Count; iI++)
        {
            SlotElem pSlotElem = m_tSlot[iI];

            pSlotElem.m_pContainer.GetComponent<Collider>().enabled = true;

            pSlotElem.m_pAddBackground.SetActive(true);
            pSlotElem.m_pBackground.SetActive(false);
            pSlotElem.m_pCoinIcon.SetActive(true);
            pSlotElem.m_pCoast.gameObject.SetActive(true);

            PropSlotCoastTable.Profile Pf = pPropSlotCoastTable.GetProfile(m_eProp, pMyProp.m_iAddSlot + iAdd);

            if(null != Pf)
            {
                pSlotElem.m_pCoast.text = Func.GetCommaNumber(Pf.coast);

                if(pMy.GetCoin() >= Pf.coast)
                {
                    pSlotElem.m_pCoast.color = Color.white;
                }
                else
                {
                    pSlotElem.m_pCoast.color = Color.red;
                }
            }


            iAdd++;
        }


        //현재 클리닝 중인 스케줄들 표시
        int iScheduleCount = pMy.GetPropScheduleCount(m_eProp);
        // Queued schedules fill the first slots in queue order; slots past the schedule count hide
        // their icon.
        if (0 < iScheduleCount)
        {
            m_pLeftTime.gameObject.SetActive(true);

            System.Collections.Generic.Queue<PropSchedule> tQueue = pMy.GetPropSchedule(m_eProp);
            // ToArray lists the queue from head to tail, so index 0 is the same schedule that
            // OnUpdate reads with Peek.
            PropSchedule[] tPropSchedules = tQueue.ToArray();

            for (int i = 0; i < m_tSlot.Count; i++)
            {
                SlotElem pRemover = m_tSlot[i];

                if (i < iScheduleCount)
                {
                    pRemover.SetVisibleItem(true);

                    ItemTable.Profile pItemPf = pItemTable.GetProfile(tPropSchedules[i].m_iCode);

                    m_pFW.ChangeItemIcon(pRemover.m_pIcon, pItemPf.icon);

                    pRemover.m_iItemCode = tPropSchedules[i].m_iCode;

                    // Only the head schedule's remaining seconds are shown.
                    if (0 == i)
                        m_pLeftTime.text = Func.GetDayHourMinSecFromSec(tPropSchedules[i].m_fLeftSec, "d", "h", "m", "s");
                }
                else
                {
                    pRemover.SetVisibleItem(false);
                }
            }
        }
        else
        {
            // With nothing queued, the timer label is hidden and every slot icon is cleared.
            m_pLeftTime.gameObject.SetActive(false);

            for (int i = 0; i < m_tSlot.Count; i++)
            {
                SlotElem pRemover = m_tSlot[i];
                pRemover.SetVisibleItem(false);
            }
        }

        //경험치 업데이트
        PropExpTable pPropExpTable = (PropExpTable)m_pFW.GetSave(define.eSave.PROP_EXP);
        Prop pProp = pMy.GetProp(m_eProp);
        int iExp = pProp.m_iExp;
        PropExpTable.Profile pPropExp = pPropExpTable.GetProfile(m_eProp, pProp.m_iLv);
        if (null == pPropExp)
        {
            // When there is no exp profile for the current level, a dash is shown instead.
            m_pExp.text = "-";
        }
        else
        {
            // Both values are divided by 3600, cut to one decimal, and then cast to int for
            // display. Example: exp 5400 gives 1.5 and shows 1, and need_exp 36000 gives 10, so
            // the label reads 1/10.
            float fHour1 = ((int)(iExp / 3600.0f* 10f)) * 0.1f;
            float fHour2 = ((int)(pPropExp.need_exp / 3600.0f * 10f)) * 0.1f;

            m_pExp.text = Func.GetCommaNumber((int)fHour1) + "/" + Func.GetCommaNumber((int)fHour2);
        }

        //단계 업데이트
        int iI1 = 0;
        // The first m_iLv toggles are turned on, and levels beyond the toggle count are skipped.
        // With 5 toggles, level 2 turns on toggles 0 and 1 and the second loop turns off 2 to 4;
        // level 7 turns all 5 on and the second loop does nothing.
        for (; iI1 < pProp.m_iLv; iI1++)
        {
            if (iI1 >= m_tLv.Count)
                continue;

            m_tLv[iI1].m_pToggle.value = true;
        }

        for (; iI1 < m_tLv.Count; iI1++)
        {
            m_tLv[iI1].m_pToggle.value = false;
        }
    }
    #endregion

    #region receive event

    public override void OnClick(GameObject over)
    {
        User pMy = m_pFW.GetMy();
        Text pText = m_pFW.GetText();

        // Clicks on the back panel land in this empty branch, so they never reach the item and
        // slot checks below.
        if (m_pBackDefence == over)
        {
        } 
        else if(m_pCloseBtn == over)
        {
            SetVisible(false);
        }
        else if(m_pLeftBtn == over)
        {
            // The left arrow moves back one item and stops at 0.
            m_iItemOffset--;

            if (0 > m_iItemOffset)
                m_iItemOffset = 0;

            UpdateContents();
        }
        else if(m_pRightBtn == over)
        {
            // The right arrow rebuilds the same filtered repair list as UpdateContents to learn
            // its length.
            int iRepairItemCount = 0;

            // 망가진 아이템 개수. 
            // 오른쪽 버튼 눌러서 아이템 하나 없어지는 단위에 필요하다
            {
                ItemTable pItemTable = (ItemTable)m_pFW.GetSave(define.eSave.ITEM);

                Dictionary<int, InvenItem> tInven = pMy.GetInven();

                List<InvenItem> tList = new List<InvenItem>();

                // Props other than these three leave the list empty, so the count is 0.
                switch (m_eProp)
                {
                    case define.eProp.DISHWASHER:
                    case define.eProp.SINK:
                        {
                            WashItemTable pWashTable = (WashItemTable)m_pFW.GetSave(define.eSave.WASH_ITEM);

                            foreach (KeyValuePair<int, InvenItem> pKv in tInven)
                            {
                                InvenItem pInvenItem = pKv.Value;

                                if (0 >= pInvenItem.m_sRepairNeed)
                                    continue;

                                WashItemTable.Profile pWashPf = pWashTable.GetProfile(pInvenItem.m_iCode);
                                if (null == pWashPf)
                                    continue;

                                ItemTable.Profile pItemPf = pItemTable.GetProfile(pInvenItem.m_iCode);
                                if (null == pItemPf)
                                {
                                    Debug.LogError("if(null == pItemPf)");
                                    continue;
                                }

                                tList.Add(pInvenItem);
                            }
                        } break;
                    case define.eProp.WASHER:
                        {
                            WashItemTable pWashTable = (WashItemTable)m_pFW.GetSave(define.eSave.WASH_ITEM2);

                            foreach (KeyValuePair<int, InvenItem> pKv in tInven)
                            {
                                InvenItem pInvenItem = pKv.Value;

                                if (0 >= pInvenItem.m_sRepairNeed)
                                    continue;

                                WashItemTable.Profile pWashPf = pWashTable.GetProfile(pInvenItem.m_iCode);
                                if (null == pWashPf)
                                    continue;

                                ItemTable.Profile pItemPf = pItemTable.GetProfile(pInvenItem.m_iCode);
                                if (null == pItemPf)
                                {
                                    Debug.LogError("if(null == pItemPf)");
                                    continue;
                                }

                                tList.Add(pInvenItem);
                            }
                        } break;
                }

                iRepairItemCount = tList.Count;
            }

            // The offset rises by one unless it would exceed the count minus 4, in which case the
            // step is undone. Example: 6 repair items allow offsets up to 2; with 4 or fewer items
            // the offset never moves.
            m_iItemOffset++;

            int iCountTemp = iRepairItemCount - 4;
            if (m_iItemOffset > iCountTemp)
                m_iItemOffset--;

            UpdateContents();
        }
        else
        {
            PropTable pPropTable = (PropTable)m_pFW.GetSave(define.eSave.PROP);

            //삭제할 아이템 선택
            for (int i = 0; i < m_tItem.Count; i++)
            {
                // Item rows are checked first, and a hit always returns, so the slot purchase code
                // below runs only for clicks outside the rows.
                ItemElem pItemElem = m_tItem[i];

                if (pItemElem.m_pContainer == over)
                {
                    if (false == pItemElem.IsVisibleItem())
                        return;
                    
                    if (-1 == pItemElem.m_iItemCode)
                        return;

                    //슬롯의 제한으로 클리닝 스케줄에 넣질 못할 경우
                    int iCleaningSlot = pMy.GetPropScheduleCount(m_eProp);
                    // The item can be queued only while queued schedules are fewer than owned
                    // slots and the player's level reaches the prop's min_lv. Each failure shows a
                    // message box whose OK button just closes it.
                    PropTable.Profile pPropPf = pPropTable.GetProfile(m_eProp);
                    Prop pMyProp = pMy.GetProp(m_eProp);
                    int iSlotMax = pPropPf.slot_count + pMyProp.m_iAddSlot;
                    if (iCleaningSlot >= iSlotMax)
                    {
                        m_pFW.PopMsgBox(pText.m_Text.FULL_SCHEDULE_SLOT,
                            MsgBoxUI.eBtnType.OK,
                            () =>
                        {
                            MsgBoxUI.ins.SetVisible(false);
                        }, null);
                        return;
                    }

                    if (pMy.GetLv() < pPropPf.min_lv)
                    {
                        m_pFW.PopMsgBox(pText.m_Text.NO_USE_PROP,
                            MsgBoxUI.eBtnType.OK,
                            () =>
                        {
                            MsgBoxUI.ins.SetVisible(false);
                        }, null);
                        return;
                    }


                    // The request carries the stored account credentials, the prop and the item
                    // code. OnRecv hides the NetWaitUI shown here when it handles one of its group
                    // 1 replies.
                    WebNetExtend pWebNet = m_pFW.GetWebNet();

                    req_prop_process_u_s Send = req_prop_process_u_s.GetInstance();
                    Send.m_pAccount = Preference.GetAccountId();
                    Send.m_pPassword = Preference.GetAccountPw();
                    Send.m_eProp = m_eProp;
                    Send.m_iCode = pItemElem.m_iItemCode;
                    pWebNet.Send_req_prop_process_u_s(Send);

                    UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

                    m_pFW.GetSound().Play(Sound.eEffect.recycle, m_pFW.GetPropObjectFrom(m_eProp));

                    return;
                }
            }

            //슬롯 추가
            Prop pMyProp2 = pMy.GetProp(m_eProp);
            // Only slots past the owned count are checked, matching the ones UpdateContents made
            // clickable.
            PropTable.Profile pPropPf2 = pPropTable.GetProfile(m_eProp);
            int iSlotMax2 = pPropPf2.slot_count + pMyProp2.m_iAddSlot;

            for (int i = iSlotMax2; i < m_tSlot.Count; i++)
            {
                SlotElem pSlot = m_tSlot[i];

                if (pSlot.m_pContainer == over)
                {
                    //최대
                    if (i >= 4)
                    {
                        // A slot at index 4 or higher shows the OVER_SLOT message instead of
                        // offering a purchase.
                        m_pFW.PopMsgBox(pText.m_Text.OVER_SLOT,
                            MsgBoxUI.eBtnType.OK,
                            () =>
                            {
                                MsgBoxUI.ins.SetVisible(false);
                            }, null);
                        return;
                    }

                    //코인이 없음
                    PropSlotCoastTable pPropSlotCoastTable = (PropSlotCoastTable)m_pFW.GetSave(define.eSave.PROP_SLOT_COAST);
                    // Whichever purchasable slot is clicked, the price is that of the next add
                    // level, m_iAddSlot + 1, the same price UpdateContents shows on the first
                    // purchasable slot. A missing profile ends the click silently.
                    PropSlotCoastTable.Profile pPf = pPropSlotCoastTable.GetProfile(m_eProp, pMyProp2.m_iAddSlot + 1);
                    if(null == pPf)
                    {
                        return;
                    }
                    if(pPf.coast > pMy.GetCoin())
                    {
                        m_pFW.PopMsgBox(pText.m_Text.LACK_COIN, 
                            MsgBoxUI.eBtnType.OK,
                            () =>
                            {
                                MsgBoxUI.ins.SetVisible(false);
                            }, null);
                        return;
                    }

                    // OK sends the buy request and shows NetWaitUI; Cancel only closes the box.
                    string strMsg = pText.GetParamString(pText.m_Text.BUY_SLOT, Func.GetCommaNumber(pPf.coast));
                    m_pFW.PopMsgBox(strMsg,
                        MsgBoxUI.eBtnType.OK_AND_CANCEL,
                        () =>
                        {
                            MsgBoxUI.ins.SetVisible(false);

                            UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

                            WebNetExtend pWebNet = m_pFW.GetWebNet();

                            req_buy_slot_u_s Send = req_buy_slot_u_s.GetInstance();
                            Send.m_pAccount = Preference.GetAccountId();
                            Send.m_pPassword = Preference.GetAccountPw();
                            Send.m_eProp = m_eProp;
                            pWebNet.Send_req_buy_slot_u_s(Send);
                        }, () =>
                        {
                            MsgBoxUI.ins.SetVisible(false);
                        });

                    return;
                }
            }
        }
    }

    protected override void OnUpdate(float dt)
    {
        // Subtracting 1 instead of zeroing keeps the leftover fraction, so refreshes stay on whole
        // seconds; at most one refresh happens per frame.
        m_fAccumSec += dt;
        if(1.0f <= m_fAccumSec)
        {
            m_fAccumSec -= 1.0f;

            User pMy = m_pFW.GetMy();
            // The label shows the head schedule's remaining seconds as stored, and this method
            // does not change that value. When the queue is empty, the label keeps its last text.
            System.Collections.Generic.Queue<PropSchedule> tQueue = pMy.GetPropSchedule(m_eProp);
            if(null == tQueue)
                return;

            if (tQueue.Count > 0)
            {
                PropSchedule pPeek = tQueue.Peek();
                m_pLeftTime.text = Func.GetDayHourMinSecFromSec(pPeek.m_fLeftSec, "d", "h", "m", "s");
            }
        }
    }

    public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
    {
        // Only messages 13, 15 and 17 of group 1 are acted on: each redraws the popup from current
        // data and hides NetWaitUI.
        if (1 != bGroup)
            return;

        switch (bMsg)
        {
            case 13:
            case 15:
            case 17:
                {
                    UpdateContents();
                    UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                } break;
        }
    }
    #endregion
}
