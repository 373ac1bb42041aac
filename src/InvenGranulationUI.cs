/*
 * Runs an NGUI inventory screen where the player browses owned items by tab and grade, reads one
 * item's details and sells a chosen count of it. Init caches every child widget once. Tab, grade
 * and row clicks change the selection state, and UpdateContents then filters and sorts the
 * inventory into a pool of reused rows. It selects the first row and hands off to RefreshItemInfo
 * for the detail panel and to RefreshSellInfo for the count and price. Selling sends a request
 * after confirmation, and OnRecv adjusts the count when the response arrives and rebuilds the
 * list.
 */
using UnityEngine;
using System.Collections.Generic;
using static define;

/// <summary>
/// Screen controller built on the shared UI base. Init must run before any other member, because
/// every widget field is null until it has been looked up by name.
/// </summary>
public class InvenGranulationUI : UI
{
    /// <summary>
    /// Stat value that fills a whole gauge, used as the divisor when turning a profile stat into a
    /// count of lit stars.
    /// </summary>
    private const float MAX_STAT = 100f;

    private UILabel m_pLeftCoin;
    private UILabel m_pLeftCash;

    private GameObject m_pCashSprite;
    private UISprite m_pItemIcon;
    private UILabel m_pItemName;
    private UILabel m_pItemDesc;

    private GameObject m_pSellBtn;
    private GameObject m_pSellCountLayer;
    private UILabel m_pSellCount;
    private GameObject m_pDecCountBtn;
    private GameObject m_pIncCountBtn;

    /// <summary>
    /// Number of the selected item to sell. It is normally kept between 1 and the owned count, and
    /// is set to 0 when none of the item is owned so the sell button turns off.
    /// </summary>
    private int m_iSellCount = 1;
    /// <summary>
    /// Tab objects found as e_1, e_2 and so on, so list index 0 is e_1 and matches m_iSelectedTab
    /// 0.
    /// </summary>
    private List<GameObject> m_tTab = new List<GameObject>();

    /// <summary>
    /// Widgets of one stat gauge. m_tStar and m_tStar2 are filled in step, one entry each per star
    /// slot, so an index is valid in both lists; the second list is lit for DIA-grade items and the
    /// first for all others.
    /// </summary>
    private class GaugeElem
    {
        public GameObject m_pContainer;
        public List<GameObject> m_tStar = new List<GameObject>();
        public List<GameObject> m_tStar2 = new List<GameObject>();
    }
    private GameObject m_pMiddleLayer;
    private GaugeElem m_pHealthGuage = new GaugeElem();
    private GaugeElem m_pIntGuage = new GaugeElem();
    private GaugeElem m_pCharmGuage = new GaugeElem();
    private GaugeElem m_pTenaGuage = new GaugeElem();
    private UILabel m_pAddHeartTimeTitle;
    private UILabel m_pAddHeartTime;
    private UILabel mRecycleLabel;
    private UILabel mLimitLabel;

    private UILabel mOptionLabel;
    // 옵션 or 설명
    private GameObject m_pMiddleLayer2;
    private GameObject m_pTextLayer1;
    private GameObject m_pTextLayer2;

    private GameObject m_pGradeBtn;

    /// <summary>
    /// Pool of list rows. Rows are created on demand and kept, and rows beyond the current item
    /// count are hidden rather than destroyed.
    /// </summary>
    private List<Elem> m_tElem = new List<Elem>();
    /// <summary>
    /// Item codes that passed the current tab and grade filter, in display order after sorting.
    /// </summary>
    private List<int> lstItems = new List<int>();

    private GameObject m_pNoItemMark;

    private GameObject m_pScrollView;
    private UITable m_pTable;
    /// <summary>
    /// Hidden template row that CreateElem clones.
    /// </summary>
    private GameObject m_pElemSrc;

    /// <summary>
    /// Zero-based tab index; 0 to 3 and 4 each select different item types in UpdateContents, and
    /// any other value lists nothing.
    /// </summary>
    private int m_iSelectedTab;
    /// <summary>
    /// Grade filter. NUM_OF_ITEMGRADE means no grade filter; NORMAL, BRONZE, SILVER, GOLD and DIA
    /// keep only that grade, and any other value also applies no filter.
    /// </summary>
    private eItemGrade m_eSelectedSort;
    /// <summary>
    /// Index into m_tElem of the focused row, or -1 when nothing is selected; RefreshItemInfo and
    /// RefreshSellInfo both treat -1 as the empty state.
    /// </summary>
    private int m_iSelectedElemIndex = -1;

    /// <summary>
    /// Scroll view position and clip offset captured in Init so RefreshOriginalScrollViewPos can
    /// return the list to its top.
    /// </summary>
    private Vector3 m_OriginalScrollViewLPos = Vector3.zero;
    private Vector2 m_fScrollViewPanelOffset = Vector2.zero;

    /// <summary>
    /// Set while the increment or decrement button is held, from the press and release handlers,
    /// and polled by OnUpdate to repeat clicks.
    /// </summary>
    private bool m_isPressInc = false;
    private bool m_isPressDec = false;
    /// <summary>
    /// Time accumulated since the last repeated click; a click fires each time it passes
    /// m_tCheckTime.
    /// </summary>
    private float m_timeSpan;
    /// <summary>
    /// Repeat interval in seconds while a count button is held.
    /// </summary>
    private float m_tCheckTime = 0.1f;

    /// <summary>
    /// Time held since the press began; repeats start only after it passes m_StartTime, and the
    /// release handlers reset it.
    /// </summary>
    private float m_timeSpan2;
    /// <summary>
    /// Delay in seconds before a held button begins repeating.
    /// </summary>
    private float m_StartTime = 0.5f;
    /// <summary>
    /// Count shown on the sold row when the sale was confirmed, compared against the server's count
    /// in OnRecv.
    /// </summary>
    private int m_CheckCount;
    /// <summary>
    /// Flag value received from the server; any value other than 1 hides the cash display.
    /// </summary>
    private int m_iHideFlag;

    public InvenGranulationUI()
    {
    }

    public override void Init()
    {
        base.Init();

		// Each lookup is by child name, so renaming an object in the prefab leaves the matching
		// field null.
		m_pLeftCoin = Find.FindChildComponentLabel(gameObject, "LeftCoin");
		m_pLeftCash = Find.FindChildComponentLabel(gameObject, "LeftCash");
        m_pCashSprite = Find.FindChildObject(gameObject, "CashSprite");
		m_pItemIcon = Find.FindChildComponentSprite(gameObject, "ItemIcon");
		m_pItemName = Find.FindChildComponentLabel(gameObject, "ItemName");
		m_pItemDesc = Find.FindChildComponentLabel(gameObject, "ItemDesc");

		m_pSellBtn = Find.FindChildObject(gameObject, "SellBtn");
		m_pSellCount = Find.FindChildComponentLabel(gameObject, "SellCount");
		m_pIncCountBtn = Find.FindChildObject(gameObject, "IncCountBtn");
		m_pDecCountBtn = Find.FindChildObject(gameObject, "DecCountBtn");
		m_pSellCountLayer = Find.FindChildObject(gameObject, "SellCountLayer");

		m_pNoItemMark = Find.FindChildObject(gameObject, "NoItemMark");

		// Saved before anything scrolls, so these are the resting values that later refreshes
		// restore.
		m_pScrollView = Find.FindChildObject(gameObject, "ScrollView");
		m_OriginalScrollViewLPos = m_pScrollView.transform.localPosition;
		m_fScrollViewPanelOffset = m_pScrollView.GetComponent<UIPanel>().clipOffset;

		m_pTable = Find.FindChildComponentTable(gameObject, "Table");
		// The template row stays inactive so it never shows in the table; CreateElem turns it on
		// only while cloning.
		m_pElemSrc = Find.FindChildObject(m_pTable.gameObject, "Elem");
		m_pElemSrc.SetActive(false);

		GameObject pTabs = Find.FindChildObject(gameObject, "Tabs");

		// Tabs are counted rather than fixed: the loop stops at the first missing e_N, so with e_1
		// to e_5 present it adds five tabs and stops at e_6.
		for (int i = 1; ; i++)
		{
			GameObject pTab = Find.FindChildObject(pTabs, "e_" + i);
			if (null == pTab)
				break;

			m_tTab.Add(pTab);
		}

        m_pMiddleLayer = Find.FindChildObject(gameObject, "MiddleLayer");
        m_pMiddleLayer2 = Find.FindChildObject(gameObject, "MiddleLayer2");
        m_pTextLayer1 = Find.FindChildObject(m_pMiddleLayer2, "TextLayer1");
        m_pTextLayer2 = Find.FindChildObject(m_pMiddleLayer2, "TextLayer2");

        // The four gauge blocks are identical: each walks _1, _2, ... until a name is missing.
        // pTabs is reused here only as a temporary holder for each Foreground and Foreground2
        // object.
        m_pHealthGuage.m_pContainer = Find.FindChildObject(m_pMiddleLayer, "HealthGauge");
        for (int i = 1; ; ++i)
        {
            GameObject pStar = Find.FindChildObject(m_pHealthGuage.m_pContainer, "_" + i);
            if (null == pStar)
                break;

            pTabs = Find.FindChildObject(pStar, "Foreground");
            m_pHealthGuage.m_tStar.Add(pTabs);

            pTabs = Find.FindChildObject(pStar, "Foreground2");
            m_pHealthGuage.m_tStar2.Add(pTabs);
        }

        m_pIntGuage.m_pContainer = Find.FindChildObject(m_pMiddleLayer, "IntGauge");
        for (int i = 1; ; ++i)
        {
            GameObject pStar = Find.FindChildObject(m_pIntGuage.m_pContainer, "_" + i);
            if (null == pStar)
                break;

            pTabs = Find.FindChildObject(pStar, "Foreground");
            m_pIntGuage.m_tStar.Add(pTabs);

            pTabs = Find.FindChildObject(pStar, "Foreground2");
            m_pIntGuage.m_tStar2.Add(pTabs);
        }

        m_pCharmGuage.m_pContainer = Find.FindChildObject(m_pMiddleLayer, "CharmGauge");
        for (int i = 1; ; ++i)
        {
            GameObject pStar = Find.FindChildObject(m_pCharmGuage.m_pContainer, "_" + i);
            if (null == pStar)
                break;

            pTabs = Find.FindChildObject(pStar, "Foreground");
            m_pCharmGuage.m_tStar.Add(pTabs);

            pTabs = Find.FindChildObject(pStar, "Foreground2");
            m_pCharmGuage.m_tStar2.Add(pTabs);
        }

        m_pTenaGuage.m_pContainer = Find.FindChildObject(m_pMiddleLayer, "TenaGauge");
        for (int i = 1; ; ++i)
        {
            GameObject pStar = Find.FindChildObject(m_pTenaGuage.m_pContainer, "_" + i);
            if (null == pStar)
                break;

            pTabs = Find.FindChildObject(pStar, "Foreground");
            m_pTenaGuage.m_tStar.Add(pTabs);

            pTabs = Find.FindChildObject(pStar, "Foreground2");
            m_pTenaGuage.m_tStar2.Add(pTabs);
        }

        m_pAddHeartTimeTitle = Find.FindChildComponentLabel(m_pMiddleLayer, "AddHeartTimeTitle");
        m_pAddHeartTime = Find.FindChildComponentLabel(m_pMiddleLayer, "AddHeartTime");

        mRecycleLabel = Find.FindChildComponentLabel(m_pMiddleLayer, "RecycleLabel");
        mLimitLabel     = Find.FindChildComponentLabel(m_pMiddleLayer, "LimitLabel");

        mOptionLabel = Find.FindChildComponentLabel(gameObject, "OptionLabel");

        m_pGradeBtn = Find.FindChildObject(gameObject, "GradeBtn");
    }

    /// <summary>
    /// Returns the screen to its default state: first tab, no selection, count 1, no grade filter
    /// and the list scrolled back to its start.
    /// </summary>
    public override void ResetContents()
    {
        m_iSelectedTab = 0;
        m_iSelectedElemIndex = -1;
        m_iSellCount = 1;

        m_eSelectedSort = eItemGrade.NUM_OF_ITEMGRADE;

        RefreshOriginalScrollViewPos();
    }

    /// <summary>
    /// Puts the scroll view back where Init found it. The SpringPanel is turned off first, since an
    /// active spring keeps moving the panel toward its own target and would pull it away from the
    /// restored position.
    /// </summary>
    public void RefreshOriginalScrollViewPos()
    {
        SpringPanel pSpringPanel = m_pScrollView.GetComponent<SpringPanel>();
        if (null != pSpringPanel && pSpringPanel.enabled)
            pSpringPanel.enabled = false;

        // Position and clip offset are restored together so the visible window and the content
        // stay aligned.
        m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
        m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;
    }

    /// <summary>
    /// Turns a held count button into repeated clicks. With m_StartTime 0.5 and m_tCheckTime 0.1,
    /// holding for 1 second gives about 0.5 seconds of repeating, which is roughly four or five
    /// extra clicks after the first one.
    /// </summary>
    protected override void OnUpdate(float dt)
    {
        if (m_isPressInc == true)
        {
            m_timeSpan2 += dt;
            if (m_timeSpan2 > m_StartTime)
            {
                m_timeSpan += dt;
                if (m_timeSpan > m_tCheckTime)
                {
                    OnClick(m_pIncCountBtn);
                    m_timeSpan = 0f;
                }
            }
        }
        if (m_isPressDec == true)
        {
            m_timeSpan2 += Time.deltaTime;
            if (m_timeSpan2 > m_StartTime)
            {
                m_timeSpan += Time.deltaTime;
                if (m_timeSpan > m_tCheckTime)
                {
                    OnClick(m_pDecCountBtn);
                    m_timeSpan = 0f;
                }
            }
        }
    }

    /// <summary>
    /// Changes the tab and clears the selection, count and grade filter. Choosing the tab already
    /// selected changes nothing, and the caller still calls UpdateContents.
    /// </summary>
    public void SetSelectedTab(int iIndex)
    {
        if (iIndex == m_iSelectedTab)
            return;

        m_iSelectedTab = iIndex;
        m_iSellCount = 1;
        m_iSelectedElemIndex = -1;

        m_eSelectedSort = eItemGrade.NUM_OF_ITEMGRADE;
    }

    /// <summary>
    /// Clones the template row under pParent and collects its widgets into a new Elem. The template
    /// is switched on only during the clone so the copy starts active.
    /// </summary>
    private Elem CreateElem(GameObject pParent, string pName)
    {
        m_pElemSrc.SetActive(true);
        GameObject pElemObj = GameObject.Instantiate(m_pElemSrc) as GameObject;
        m_pElemSrc.SetActive(false);

        // Assigning transform.parent keeps the world position and changes the local values, so the
        // clone's local position, rotation and scale are saved first and written back after
        // reparenting.
        Vector3 vPos = pElemObj.transform.localPosition;
        Quaternion qRot = pElemObj.transform.localRotation;
        Vector3 vScale = pElemObj.transform.localScale;

        pElemObj.transform.parent = pParent.transform;

        pElemObj.transform.localPosition = vPos;
        pElemObj.transform.localRotation = qRot;
        pElemObj.transform.localScale = vScale;
        pElemObj.name = pName;

        Elem pElem = new Elem();

        pElem.m_pContainer = pElemObj;
        pElem.m_pCoast = Find.FindChildComponentLabel(pElemObj, "Coast");
        pElem.m_pName = Find.FindChildComponentLabel(pElemObj, "Name");
        pElem.m_pIcon = Find.FindChildComponentSprite(pElemObj, "Icon");

        GameObject pBackgrounds = Find.FindChildObject(pElemObj, "BackgroundLayer");

        // Grade backgrounds are collected as e_1, e_2 and so on; UpdateContents indexes this list
        // by grade number, from 0 to 4.
        for (int i = 1; ; ++i)
        {
            GameObject pBackground = Find.FindChildObject(pBackgrounds, "e_" + i);
            if (null == pBackground)
                break;

            pElem.m_tBackground.Add(pBackground);
        }

        pElem.m_pForcus = Find.FindChildObject(pElemObj, "Forcus");

        pElem.m_pSlotLayer = Find.FindChildObject(pElemObj, "SlotNoLayer");
        pElem.m_pSlotNo = Find.FindChildComponentLabel(pElem.m_pSlotLayer, "no");

        pElem.m_pCount = Find.FindChildComponentLabel(pElemObj, "Count");

        return pElem;
    }

    /// <summary>
    /// Rebuilds the whole screen from the user's inventory. It filters items by tab and grade,
    /// sorts their codes, fills pooled rows, selects the first row and refreshes the detail and
    /// sell panels. Every tab, grade or network change ends here.
    /// </summary>
    public override void UpdateContents()
    {
        base.UpdateContents();

        User pUser = m_pFW.GetMy();

        RefreshOriginalScrollViewPos();

        // Tabs 0 to 3 show the count selector and any other tab hides it.
        switch (m_iSelectedTab)
        {
            case 0:
            case 1:
            case 2:
            case 3:
                {
                    if (m_pSellCountLayer.activeSelf == false)
                        m_pSellCountLayer.SetActive(true);
                    break;
                }
            default:
                {
                    if (m_pSellCountLayer.activeSelf == true)
                        m_pSellCountLayer.SetActive(false);
                    break;
                }
        }

        // instantTween makes the toggle change without animation, and the active sprite alpha is
        // set directly so the highlight is correct on the same frame.
        for (int i = 0; i < m_tTab.Count; ++i)
        {
            GameObject pTab = m_tTab[i];

            if (i == m_iSelectedTab)
            {
                UIToggle pTabToggle = pTab.GetComponent<UIToggle>();
                pTabToggle.value = true;
                pTabToggle.instantTween = true;
                pTabToggle.activeSprite.alpha = 1f;
            }
            else
            {
                UIToggle pTabToggle = pTab.GetComponent<UIToggle>();
                pTabToggle.value = false;
                pTabToggle.instantTween = true;
                pTabToggle.activeSprite.alpha = 0f;
            }
        }

        // Grade button children _0 to _5 are compared with the filter by integer value, and only
        // the matching child is shown.
        for (int i = 0; i <= 5; ++i)
        {
            GameObject pGradeBtn = Find.FindChildObject(m_pGradeBtn, "_" + i);
            if (m_eSelectedSort == (eItemGrade)i)
            {
                pGradeBtn.SetActive(true);
            }
            else
            {
                pGradeBtn.SetActive(false);
            }
        }

        Dictionary<int, InvenItem> tInven = pUser.GetInven();

        ItemTable pItemTable = m_pFW.GetSave(eSave.ITEM) as ItemTable;
        GranulationItemTable pGranulTable = m_pFW.GetSave(eSave.GRANULATION_ITEM) as GranulationItemTable;

        int iElemIndex = 0;

        List<int> iList = new List<int>();
        List<InvenItem> tList = new List<InvenItem>();
        List<ItemTable.Profile> pItemList = new List<ItemTable.Profile>();

        lstItems.Clear();

        // Each inventory entry must first have an item profile, then match the tab's type and then
        // the grade filter; an entry that fails any step is skipped.
        foreach (KeyValuePair<int, InvenItem> pInvenPair in tInven)
        {
            InvenItem pItem = pInvenPair.Value;

            ItemTable.Profile pItemPf = pItemTable.GetProfile(pItem.m_iCode);
            pItemList.Add(pItemPf);

            // An inventory code missing from the item table opens an alert whose OK button closes
            // the application; the entry itself is skipped.
            if (pItemPf == null)
            {
                m_pFW.PopAlertMsgBox("Not exist item code- " + pItem.m_iCode + "\nDo Repair xls table!!", AlertMsgBoxUI.eBtnType.OK,
                delegate
                {
                    UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false);
                    Application.Quit();
                });
                continue;
            }
            // Tab filter: 0 meal, 1 toilet, 2 clean, 3 sleep, 4 toy or deco; any other tab rejects
            // every item.
            switch (m_iSelectedTab)
            {
                case 0:
                    {
                        if (pItemPf.type != eItem.ITEM_MEAL)
                            continue;

                        break;
                    }
                case 1:
                    {
                        if (pItemPf.type != eItem.ITEM_TOILET)
                            continue;

                        break;
                    }
                case 2:
                    {
                        if (pItemPf.type != eItem.ITEM_CLEAN)
                            continue;

                        break;
                    }
                case 3:
                    {
                        if (pItemPf.type != eItem.ITEM_SLEEP)
                            continue;

                        break;
                    }
                case 4:
                    {
                        if (pItemPf.type != eItem.ITEM_TOY && pItemPf.type != eItem.ITEM_DECO)
                            continue;
                        break;
                    }
                default:
                    continue;
            }

            // The switch has no default case, so NUM_OF_ITEMGRADE or any other value lets every
            // grade through.
            switch (m_eSelectedSort)
            {
                case eItemGrade.NORMAL:
                    {
                        if (pItemPf.grade != eItemGrade.NORMAL)
                            continue;
                        break;
                    }
                case eItemGrade.BRONZE:
                    {
                        if (pItemPf.grade != eItemGrade.BRONZE)
                            continue;
                        break;
                    }
                case eItemGrade.SILVER:
                    {
                        if (pItemPf.grade != eItemGrade.SILVER)
                            continue;
                        break;
                    }
                case eItemGrade.GOLD:
                    {
                        if (pItemPf.grade != eItemGrade.GOLD)
                            continue;
                        break;
                    }
                case eItemGrade.DIA:
                    {
                        if (pItemPf.grade != eItemGrade.DIA)
                            continue;
                        break;
                    }
            }
            // tList and lstItems are appended together, so each collected code has its inventory
            // entry in tList.
            tList.Add(pItem);
            iList.Add((int)pItem.m_sCount);
            lstItems.Add(pItemPf.code);
        }

        // Ordering works by successive tie-breaks: grade, then granulation slot and recycle flag,
        // then level range, then DECO last, then name.
        lstItems.Sort(delegate(int nItemA, int nItemB)
                {
                    ItemTable.Profile pAProfile = pItemTable.GetProfile(nItemA);
                    ItemTable.Profile pBProfile = pItemTable.GetProfile(nItemB);

                    // With no grade filter, a pair that includes a DIA item sorts with the higher
                    // grade value first, while any other pair sorts with the lower grade value
                    // first. With a grade filter the higher grade value comes first, although a
                    // filtered list holds only one grade, so this is always a tie.
                    if (m_eSelectedSort == eItemGrade.NUM_OF_ITEMGRADE)
                    {
                        if (pAProfile.grade == eItemGrade.DIA || pBProfile.grade == eItemGrade.DIA)
                        {
                            if (pAProfile.grade < pBProfile.grade)
                                return 1;

                            if (pAProfile.grade > pBProfile.grade)
                                return -1;
                        }
                        else
                        {
                            if (pAProfile.grade < pBProfile.grade)
                                return -1;

                            if (pAProfile.grade > pBProfile.grade)
                                return 1;
                        }
                    }
                    else
                    {
                        if (pAProfile.grade < pBProfile.grade)
                            return 1;

                        if (pAProfile.grade > pBProfile.grade)
                            return -1;
                    }

                    GranulationItemTable.Profile pGranulAProfile = pGranulTable.GetProfile(nItemA);
                    GranulationItemTable.Profile pGranulBProfile = pGranulTable.GetProfile(nItemB);

                    // Applies only when both items have a granulation profile: lower slot first,
                    // and for equal slots other than 0 and 1 a non-recycle item comes before a
                    // recycle item.
                    if (pGranulAProfile != null && pGranulBProfile != null)
                    {
                        if (pGranulAProfile.slot > pGranulBProfile.slot)
                            return 1;

                        if (pGranulAProfile.slot < pGranulBProfile.slot)
                            return -1;

                        if (pGranulAProfile.slot != 0 && pGranulAProfile.slot != 1)
                        {
                            if (pGranulAProfile.recycle != pGranulBProfile.recycle)
                            {
                                if (pGranulAProfile.recycle == true)
                                    return 1;
                                else
                                    return -1;
                            }
                        }
                    }

                    // Each item's level range is reduced to a category and a key. min 0 with max
                    // 9999 gives category 0; min 0 with another max gives category 1 keyed by max;
                    // nonzero min with another max gives 2 keyed by min; nonzero min with max 9999
                    // gives 3 keyed by min.
                    if (pAProfile.min_lv != pBProfile.min_lv || pAProfile.max_lv != pBProfile.max_lv)
                    {
                        int iA = 0;
                        int iAl = 0;
                        if (pAProfile.min_lv == 0)
                        {
                            if (pAProfile.max_lv == 9999)
                                iA = 0;
                            else
                            {
                                iA = 1;
                                iAl = pAProfile.max_lv;
                            }
                        }
                        else
                        {
                            if (pAProfile.max_lv == 9999)
                            {
                                iA = 3;
                                iAl = pAProfile.min_lv;
                            }
                            else
                            {
                                iA = 2;
                                iAl = pAProfile.min_lv;
                            }
                        }

                        int iB = 0;
                        int iBl = 0;
                        if (pBProfile.min_lv == 0)
                        {
                            if (pBProfile.max_lv == 9999)
                                iB = 0;
                            else
                            {
                                iB = 1;
                                iBl = pBProfile.max_lv;
                            }
                        }
                        else
                        {
                            if (pBProfile.max_lv == 9999)
                            {
                                iB = 3;
                                iBl = pBProfile.min_lv;
                            }
                            else
                            {
                                iB = 2;
                                iBl = pBProfile.min_lv;
                            }
                        }

                        // Lower category first, then lower key. For example, min 0 max 12 gives
                        // (1, 12) and min 6 max 9999 gives (3, 6), so the first item sorts ahead.
                        if (iA < iB)
                            return -1;
                        else if (iA > iB)
                            return 1;

                        if (iAl > iBl)
                            return 1;
                        else if (iAl < iBl)
                            return -1;
                    }

                    // DECO items go after every non-DECO item. When both are DECO, the comparison
                    // falls through to the name.
                    if ((pAProfile.type == eItem.ITEM_DECO) != (pBProfile.type == eItem.ITEM_DECO))
                    {
                        if (pAProfile.type == eItem.ITEM_DECO) return 1;
                        if (pBProfile.type == eItem.ITEM_DECO) return -1;
                    }
                    // The last tie-break is string.CompareTo on the item names.
                    return pAProfile.name.CompareTo(pBProfile.name);
                });

        // Fills rows in sorted order, creating a row only when the pool is too short.
        for (int i = 0; i < lstItems.Count; i++)
        {
            ItemTable.Profile pItemPf = pItemTable.GetProfile(lstItems[i]);

            if (iElemIndex >= m_tElem.Count)
                m_tElem.Add(CreateElem(m_pTable.gameObject, "e_" + iElemIndex));

            Elem pElem = m_tElem[iElemIndex];

            pElem.m_pName.text = pItemPf.name;

            // The owned count comes from the matching entry in tList, and iElemIndex moves to the
            // next row only when a match is found.
            for (int j = 0; j < tList.Count; j++)
            {
                if (tList[j].m_iCode == pItemPf.code)
                {
                    pElem.m_pCount.text = tList[j].m_sCount.ToString();
                    iElemIndex++;
                    break;
                }
            }
            
            pElem.m_pCoast.text = Func.GetCommaNumber(pItemPf.sell);

            pElem.m_iItemCode = pItemPf.code;
            
            // Turns on just the background whose index equals the grade's integer value and turns
            // off the other four.
            for (int j = 0; j < 5; j++)
            {
                if (j == (int)pItemPf.grade)
                {
                    pElem.m_tBackground[j].SetActive(true);
                }
                else
                {
                    pElem.m_tBackground[j].SetActive(false);
                }
            }

            // Focus is cleared on every filled row here; RefreshItemInfo later sets it on the
            // selected row.
            pElem.m_pForcus.SetActive(false);

            GranulationItemTable.Profile pGranulProfile = pGranulTable.GetProfile(pItemPf.code);
            if (pGranulProfile == null)
            {
                pElem.m_pSlotLayer.SetActive(false);
            }
            else
            {
                // Slot 0 is shown as "1" and slot 1 as "2"; any other slot, or no granulation
                // profile, hides the slot badge.
                switch (pGranulProfile.slot)
                {
                    case 0:
                        {
                            pElem.m_pSlotLayer.SetActive(true);
                            pElem.m_pSlotNo.text = "1";
                            break;
                        }
                    case 1:
                        {
                            pElem.m_pSlotLayer.SetActive(true);
                            pElem.m_pSlotNo.text = "2";
                            break;
                        }
                    default:
                        {
                            pElem.m_pSlotLayer.SetActive(false);
                            break;
                        }
                }
            }
            m_pFW.ChangeItemIcon(pElem.m_pIcon, pItemPf.icon);
            pElem.m_pContainer.SetActive(true);


        }
        // Rows left over from a longer earlier list are hidden so they stay in the pool for reuse.
        for (int i = iElemIndex; i < m_tElem.Count; i++)
        {
            m_tElem[i].m_pContainer.SetActive(false);
        }

        // Asks the NGUI table to lay out its rows again after rows were shown or hidden.
        m_pTable.repositionNow = true;

        // A non-empty list always selects its first row. The carried-over count is clamped to
        // between 1 and that row's owned count, so a count of 7 with 3 owned becomes 3.
        if (iElemIndex > 0)
        {
            m_iSelectedElemIndex = 0;
            m_iSellCount = Mathf.Clamp(m_iSellCount, 1, pUser.GetItemFromInven(m_tElem[0].m_iItemCode).m_sCount);
            m_pNoItemMark.SetActive(false);
        }
        else
        {
            m_iSelectedElemIndex = -1;
            m_pNoItemMark.SetActive(true);
        }

        m_pLeftCoin.text = Func.GetCommaNumber(pUser.GetCoin());
        m_pLeftCash.text = Func.GetCommaNumber(pUser.GetCash());
        
        RefreshItemInfo(m_iSelectedElemIndex);
    }

    /// <summary>
    /// Fills the detail panel for the row at iSelectedElemIndex and finishes by calling
    /// RefreshSellInfo. An index of -1 instead hides the panel and turns off the sell button with a
    /// price of 0.
    /// </summary>
    private void RefreshItemInfo(int iSelectedElemIndex)
    {
        if (iSelectedElemIndex == -1)
        {
            m_pItemName.gameObject.SetActive(false);

            m_pItemDesc.gameObject.SetActive(false);

            m_pItemIcon.gameObject.SetActive(false);

            m_pSellCountLayer.SetActive(false);
            m_pMiddleLayer.SetActive(false);
            m_pMiddleLayer2.SetActive(false);

            m_pSellBtn.GetComponent<UIButton>().isEnabled = false;

            Find.FindChildObject(m_pSellBtn, "Active").SetActive(false);
            Find.FindChildObject(m_pSellBtn, "Deactive").SetActive(true);
            Find.FindChildComponentLabel(m_pSellBtn, "Coin").text = "0";

            return;
        }

        if (m_pItemName.gameObject.activeSelf == false)
            m_pItemName.gameObject.SetActive(true);

        if (m_pItemDesc.gameObject.activeSelf == false)
            m_pItemDesc.gameObject.SetActive(true);

        if (m_pItemIcon.gameObject.activeSelf == false)
            m_pItemIcon.gameObject.SetActive(true);

        if (m_pSellBtn.gameObject.activeSelf == false)
            m_pSellBtn.SetActive(true);

        if (m_pSellCountLayer.activeSelf == false)
            m_pSellCountLayer.SetActive(true);

        if (m_pMiddleLayer.activeSelf == false)
            m_pMiddleLayer.SetActive(true);

        m_pSellBtn.GetComponent<UIButton>().isEnabled = true;

        Find.FindChildObject(m_pSellBtn, "Active").SetActive(true);
        Find.FindChildObject(m_pSellBtn, "Deactive").SetActive(false);

        // Focus moves to the selected row only and is cleared on every other row.
        for (int i = 0; i < m_tElem.Count; ++i)
        {
            if (i == iSelectedElemIndex)
                continue;

            Elem pElem = m_tElem[i];

            pElem.m_pForcus.SetActive(false);
        }

        Elem pFocusedElem = m_tElem[iSelectedElemIndex];
        pFocusedElem.m_pForcus.SetActive(true);

        int iItemCode = pFocusedElem.m_iItemCode;

        User pUser = m_pFW.GetMy();
        Text pText = m_pFW.GetText();

        ItemTable pItemTable = m_pFW.GetSave(eSave.ITEM) as ItemTable;

        ItemTable.Profile pItemPf = pItemTable.GetProfile(iItemCode);
        // With no item profile the method stops here, leaving the panel partly updated and the
        // sell info unrefreshed.
        if (null == pItemPf)
        {
            Debug.LogError("if(null == pItemPf)");

            return;
        }
        m_pItemName.text = pItemPf.name;
        m_pItemDesc.text = pItemPf.desc;
        
        GranulationItemTable pTable = m_pFW.GetSave(eSave.GRANULATION_ITEM) as GranulationItemTable;

        GranulationItemTable.Profile pProfile = pTable.GetProfile(pItemPf.code);

        // The heart time, recycle and level limit labels depend on a granulation profile; without
        // one all four are hidden.
        if (null == pProfile)
        {
            m_pAddHeartTimeTitle.gameObject.SetActive(false);
            m_pAddHeartTime.gameObject.SetActive(false);
            mRecycleLabel.gameObject.SetActive(false);
            mLimitLabel.gameObject.SetActive(false);
        }
        else
        {
            // The time is shown only when positive, formatted from seconds into day, hour, minute
            // and second parts using the localized unit words.
            if (pProfile.time <= 0)
            {
                m_pAddHeartTimeTitle.gameObject.SetActive(false);
                m_pAddHeartTime.gameObject.SetActive(false);
            }
            else
            {
                m_pAddHeartTimeTitle.gameObject.SetActive(true);
                m_pAddHeartTime.gameObject.SetActive(true);

                m_pAddHeartTime.text = Func.GetDayHourMinSecFromSec(pProfile.time, pText.m_Text.DAY, pText.m_Text.HOUR, pText.m_Text.MINUTE, pText.m_Text.SECOND);
            }
            
            if (pProfile.recycle == false)
            {
                mRecycleLabel.gameObject.SetActive(false);
            }
            else
            {
                mRecycleLabel.gameObject.SetActive(true);

                InvenItem pUserItem = pUser.GetItemFromInven(pFocusedElem.m_iItemCode);
                mRecycleLabel.text = "재활용 " + pUserItem.m_sRepairNeed.ToString();
            }

            // A nonzero minimum level takes precedence; the maximum is shown only when the minimum
            // is 0 and the maximum is below 9999.
            if (pItemPf.min_lv > 0)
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

        m_pFW.ChangeItemIcon(m_pItemIcon, pItemPf.icon);

        if (pProfile == null)
        {
            m_pMiddleLayer.SetActive(false);
        }
        else
        {
            m_pMiddleLayer.SetActive(true);

            // Lit stars = star count × stat / MAX_STAT, truncated. With 5 stars and health 50 the
            // index is 2, and the loop lights stars 0 to 2, which is three stars. A stat of 0
            // still lights the first star, and 100 gives index 5, which lights all five.
            int iStarIndex = (int)((float)m_pHealthGuage.m_tStar.Count * pProfile.health / MAX_STAT);
            for (int i = 0; i < m_pHealthGuage.m_tStar.Count; ++i)
            {
                // Both star sets are cleared first, so exactly one set, chosen by whether the
                // grade is DIA, shows for the lit range.
                m_pHealthGuage.m_tStar[i].SetActive(false);
                m_pHealthGuage.m_tStar2[i].SetActive(false);

                if (i <= iStarIndex)
                {
                    if (pItemPf.grade != eItemGrade.DIA)
                        m_pHealthGuage.m_tStar[i].SetActive(true);
                    else
                        m_pHealthGuage.m_tStar2[i].SetActive(true);
                }
            }

            iStarIndex = (int)((float)m_pIntGuage.m_tStar.Count * pProfile.intel / MAX_STAT);
            for (int i = 0; i < m_pIntGuage.m_tStar.Count; ++i)
            {
                m_pIntGuage.m_tStar[i].SetActive(false);
                m_pIntGuage.m_tStar2[i].SetActive(false);

                if (i <= iStarIndex)
                {
                    if (pItemPf.grade != eItemGrade.DIA)
                        m_pIntGuage.m_tStar[i].SetActive(true);
                    else
                        m_pIntGuage.m_tStar2[i].SetActive(true);
                }
            }

            iStarIndex = (int)((float)m_pCharmGuage.m_tStar.Count * pProfile.charm / MAX_STAT);
            for (int i = 0; i < m_pCharmGuage.m_tStar.Count; ++i)
            {
                m_pCharmGuage.m_tStar[i].SetActive(false);
                m_pCharmGuage.m_tStar2[i].SetActive(false);

                if (i <= iStarIndex)
                {
                    if (pItemPf.grade != eItemGrade.DIA)
                        m_pCharmGuage.m_tStar[i].SetActive(true);
                    else
                        m_pCharmGuage.m_tStar2[i].SetActive(true);
                }
            }

            iStarIndex = (int)((float)m_pTenaGuage.m_tStar.Count * pProfile.ten / MAX_STAT);
            for (int i = 0; i < m_pTenaGuage.m_tStar.Count; ++i)
            {
                m_pTenaGuage.m_tStar[i].SetActive(false);
                m_pTenaGuage.m_tStar2[i].SetActive(false);

                if (i <= iStarIndex)
                {
                    if (pItemPf.grade != eItemGrade.DIA)
                        m_pTenaGuage.m_tStar[i].SetActive(true);
                    else
                        m_pTenaGuage.m_tStar2[i].SetActive(true);
                }
            }
        }

        ToyItemTable pToyTable = m_pFW.GetSave(eSave.TOY_ITEM) as ToyItemTable;

        ToyItemTable.Profile pToyProfile = pToyTable.GetProfile(pItemPf.code);
        if (null == pToyProfile)
        {
            mOptionLabel.gameObject.SetActive(false);
        }
        else
        {
            // The option label shows only for toy items whose code falls in one of these four
            // ranges.
            if ((50040 <= pItemPf.code && pItemPf.code <= 50043) ||
                (50050 <= pItemPf.code && pItemPf.code <= 50053) ||
                (50060 <= pItemPf.code && pItemPf.code <= 50063) ||
                (50070 <= pItemPf.code && pItemPf.code <= 50073))
                mOptionLabel.gameObject.SetActive(true);
            else
                mOptionLabel.gameObject.SetActive(false);
            
            m_pTextLayer1.SetActive(true);
            m_pTextLayer2.SetActive(false);

            UILabel pHappyLabel = Find.FindChildObject(m_pTextLayer1, "AddHappy").GetComponent<UILabel>();
            pHappyLabel.text = "+" + pToyProfile.happy;
        }

        // A deco profile swaps the text layers after the toy branch has run, so an item with both
        // profiles ends with TextLayer2 shown.
        PlayRoomDecoItemTable pPlayRoomDecoTable = m_pFW.GetSave(eSave.PLAYROOM_DECO_ITEM) as PlayRoomDecoItemTable;

        PlayRoomDecoItemTable.Profile pPlayRoomDecoProfile = pPlayRoomDecoTable.GetProfile(pItemPf.code);
        if (null == pPlayRoomDecoProfile)
        {
        }
        else
        {
            m_pTextLayer1.SetActive(false);
            m_pTextLayer2.SetActive(true);
				
        }

        // The second middle layer shows only if the item has a toy profile, a deco profile, or
        // both.
        if (null == pToyProfile && null == pPlayRoomDecoProfile)
        {
            m_pMiddleLayer2.SetActive(false);
        }
        else
        {
            m_pMiddleLayer2.SetActive(true);
        }

        // Forces the count to 0 when none is owned, so RefreshSellInfo turns the sell button off.
        InvenItem pInvenItem = pUser.GetItemFromInven(pFocusedElem.m_iItemCode);
        if (pInvenItem.m_sCount <= 0)
        {
            m_iSellCount = 0;
        }
        RefreshSellInfo();
    }

    /// <summary>
    /// Writes the count and the total price and enables the sell button only for a positive count.
    /// The total is the unit price times the count, so a price of 150 and a count of 3 shows 450
    /// with comma grouping.
    /// </summary>
    private void RefreshSellInfo()
    {
        if (m_iSelectedElemIndex == -1)
            return;

        int iItemCode = m_tElem[m_iSelectedElemIndex].m_iItemCode;

        ItemTable pItemTable = m_pFW.GetSave(eSave.ITEM) as ItemTable;
        ItemTable.Profile pItemPf = pItemTable.GetProfile(iItemCode);

        m_pSellCount.text = m_iSellCount.ToString();

        UILabel pSellCoin = Find.FindChildComponentLabel(m_pSellBtn, "Coin");
        pSellCoin.text = Func.GetCommaNumber(pItemPf.sell * m_iSellCount);

        if (m_iSellCount>0)
        {
            Find.FindChildObject(m_pSellBtn, "Active").SetActive(true);
            Find.FindChildObject(m_pSellBtn, "Deactive").SetActive(false);
            m_pSellBtn.GetComponent<UIButton>().isEnabled = true;
        }
        else
        {
            Find.FindChildObject(m_pSellBtn, "Active").SetActive(false);
            Find.FindChildObject(m_pSellBtn, "Deactive").SetActive(true);
            m_pSellBtn.GetComponent<UIButton>().isEnabled = false;
        }
    }

    /// <summary>
    /// Focuses a clicked row with the count reset to 1, or 0 if none is owned, then refreshes the
    /// detail panel.
    /// </summary>
    private void SetSelectedItem(int iElemIndex)
    {
        m_iSelectedElemIndex = iElemIndex;
        m_iSellCount = 1;

        for (int i = 0; i < m_tElem.Count; ++i)
        {
            if (i == m_iSelectedElemIndex)
                continue;

            Elem pElem = m_tElem[i];

            pElem.m_pForcus.SetActive(false);
        }

        Elem pFocusedElem = m_tElem[m_iSelectedElemIndex];
        pFocusedElem.m_pForcus.SetActive(true);

        User pUser = m_pFW.GetMy();

        InvenItem pInvenItem = pUser.GetItemFromInven(pFocusedElem.m_iItemCode);
        if (pInvenItem.m_sCount <= 0)
        {
            m_iSellCount = 0;
        }

        RefreshItemInfo(m_iSelectedElemIndex);
    }

    /// <summary>
    /// One handler for every click on the screen: sell, count up and down, the grade cycle, tabs
    /// and rows are told apart by comparing the clicked object. OnUpdate also calls it to repeat a
    /// held count button.
    /// </summary>
    public override void OnClick(GameObject over)
    {
        User pUser = m_pFW.GetMy();
        Text pText = m_pFW.GetText();

        if (over == m_pSellBtn)
        {
            // Selling needs a valid selection and a count from 1 up to
            // define.MAX_BUY_AND_SELL_COUNT; a larger count shows an alert and nothing is sent.
            if (m_iSelectedElemIndex < 0 || m_iSelectedElemIndex >= m_tElem.Count)
                return;

            if (m_iSellCount <= 0)
                return;

            if (m_iSellCount > define.MAX_BUY_AND_SELL_COUNT)
            {
                string pMsg = pText.GetParamString(pText.m_Text.MAX_SELL_COUNT_OVER, define.MAX_BUY_AND_SELL_COUNT);
                m_pFW.PopAlertMsgBox(pMsg, AlertMsgBoxUI.eBtnType.OK, delegate() { UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false); });
                
                return;
            }

            Elem pSellItem = m_tElem[m_iSelectedElemIndex];

            ItemTable pItemTable = m_pFW.GetSave(eSave.ITEM) as ItemTable;
            ItemTable.Profile pItemPf = pItemTable.GetProfile(pSellItem.m_iItemCode);

            string pCoin = Func.GetCommaNumber(pItemPf.sell * m_iSellCount);

            string pMsg2 = pText.GetParamString(pText.m_Text.SELL_ITEM, pItemPf.name, m_iSellCount.ToString(), pCoin);

            // The request is built and sent only when the confirmation is accepted, and the count
            // sent is m_iSellCount as it stands at that moment.
            m_pFW.PopMsgBox(pMsg2, MsgBoxUI.eBtnType.OK_AND_CANCEL,
                delegate
                {
                    WebNetExtend pNetEx = m_pFW.GetWebNet();

                    req_item_sell_u_s pReq = req_item_sell_u_s.GetInstance();

                    pReq.m_pAccount = Preference.GetAccountId();
                    pReq.m_pPassword = Preference.GetAccountPw();
                    pReq.m_iCode = pSellItem.m_iItemCode;
                    pReq.m_iCount = m_iSellCount;

                    pNetEx.Send_req_item_sell_u_s(pReq);
                    MsgBoxUI.ins.SetVisible(false);
                    // Shows the network wait screen, which OnRecv hides again when the sell
                    // response arrives.
                    UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
                    // Records the owned count shown on the sold row before the sale, for OnRecv to
                    // compare with the server's count.
                    m_CheckCount = System.Convert.ToInt32(pSellItem.m_pCount.text);
                },
                delegate
                {
                    MsgBoxUI.ins.SetVisible(false);
                });
        }
        else if (over == m_pIncCountBtn)
        {
            if (m_iSelectedElemIndex < 0 || m_iSelectedElemIndex >= m_tElem.Count)
                return;

            Elem pSellItem = m_tElem[m_iSelectedElemIndex];

            // Counts up by one, capped first at the owned amount and then at the shared buy and
            // sell limit. With 5 owned, a count of 5 becomes 6 and is capped back to 5.
            ++m_iSellCount;

            InvenItem pInvenItem = pUser.GetItemFromInven(pSellItem.m_iItemCode);
            if (m_iSellCount > pInvenItem.m_sCount)
            {
                m_iSellCount = pInvenItem.m_sCount;
            }

            if (m_iSellCount > define.MAX_BUY_AND_SELL_COUNT)
                m_iSellCount = define.MAX_BUY_AND_SELL_COUNT;

            RefreshSellInfo();
        }
        else if (over == m_pDecCountBtn)
        {
            if (m_iSelectedElemIndex < 0 || m_iSelectedElemIndex >= m_tElem.Count)
                return;

            Elem pSellItem = m_tElem[m_iSelectedElemIndex];

            // Counts down to a floor of 1, then caps at the owned amount, so with none owned the
            // count ends at 0.
            --m_iSellCount;

            if (m_iSellCount < 1)
                m_iSellCount = 1;

            InvenItem pInvenItem = pUser.GetItemFromInven(pSellItem.m_iItemCode);
            if (m_iSellCount > pInvenItem.m_sCount)
            {
                m_iSellCount = pInvenItem.m_sCount;
            }

            RefreshSellInfo();
        }
        else if (over == m_pGradeBtn)
        {
            // Each press moves the grade filter on: no filter goes to NORMAL, and any other value
            // steps to the next enum value by its integer. Which value follows DIA depends on how
            // eItemGrade is declared.
            if (m_eSelectedSort == eItemGrade.NUM_OF_ITEMGRADE)
                m_eSelectedSort = eItemGrade.NORMAL;
            else
            {
                int i = (int)m_eSelectedSort;
                ++i;

                m_eSelectedSort = (eItemGrade)i;
            }

            UpdateContents();
        }
        else
        {
            // Tabs are checked before rows. A tab click always rebuilds the list, even when that
            // tab is already selected.
            for (int i = 0; i < m_tTab.Count; i++)
            {
                GameObject pTab = m_tTab[i];

                if (over == pTab)
                {
                    SetSelectedTab(i);

                    UpdateContents();

                    return;
                }
            }

            for (int i = 0; i < m_tElem.Count; ++i)
            {
                Elem pElem = m_tElem[i];

                if (over == pElem.m_pContainer)
                {
                    // The item code is passed to the level check popup, which is placed at a fixed
                    // world offset from the clicked row before the row is selected.
                    int nIndex = pElem.m_iItemCode;

                    LevelChkUI pLC = UiMgr.ins.Get(eUI.LevelChkUI) as LevelChkUI;
                    Vector3 pos = new Vector3(over.transform.position.x + 0.53f, over.transform.position.y + 0.3f, over.transform.position.z);
                    pLC.LvChkPop(nIndex, pos);

                    SetSelectedItem(i);

                    return;
                }
            }
        }
    }

    /// <summary>
    /// Handles server responses. A group of 0 is ignored, and other messages are chosen by message
    /// id.
    /// </summary>
    public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
    {
        if (bGroup == 0)
            return;

        switch (bMsg)
        {
            case prot.ru.game.PROT_RES_ITEM_SELL:
                {
                    res_item_sell_s_u pPack = res_item_sell_s_u.GetInstance();

                    // Sold amount = count recorded at confirmation − count in the response. For
                    // example, 10 recorded and 7 returned gives 3; if the count label reads 5, the
                    // count drops to 3. A result of 0 resets the count to 1.
                    int sellcount = m_CheckCount - pPack.m_iCount;

                    int testCount = System.Convert.ToInt32(m_pSellCount.text);

                    if (sellcount < testCount)
                    {

                        m_iSellCount = sellcount;
                        m_pSellCount.text = sellcount.ToString();
                    }
                    if (sellcount == 0)
                    {
                        m_iSellCount = 1;
                        m_pSellCount.text = "1";
                    }

                    // Hides the wait screen and rebuilds the list so the rows show the new owned
                    // counts.
                    UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                    UpdateContents();
                    break;
                }
            case res_apple_btn_show_s_u.msg:
                {
                    res_apple_btn_show_s_u pResPack = pRes as res_apple_btn_show_s_u;
                    if (pResPack.m_eRes == define.eResult.SUCCESS)
                    {
                        // The flag is stored both on ShopFoodDownLayer and here. Any value other
                        // than 1 hides the cash label and icon; a value of 1 does not show them
                        // again.
                        ShopFoodDownLayer.ins.m_iHideFlag = pResPack.m_iLandatixAd;
                        m_iHideFlag = pResPack.m_iLandatixAd;
                        if (m_iHideFlag != 1)
                        {
                            m_pLeftCash.gameObject.SetActive(false);
                            m_pCashSprite.SetActive(false);
                        }
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Press and release hooks for the count buttons. Releasing resets the hold timer so the next
    /// press waits the full start delay again.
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
        if (Is == true)
        {
        }
    }

    /// <summary>
    /// One pooled list row: its widgets, the grade backgrounds and the item code it shows. The code
    /// stays -1 until UpdateContents fills the row.
    /// </summary>
    private class Elem
    {
        public GameObject m_pContainer;
        public UISprite m_pIcon;
        public UILabel m_pName;
        public UILabel m_pCoast;

        public GameObject m_pForcus;

        public GameObject m_pSlotLayer;
        public UILabel m_pSlotNo;

        public UILabel m_pCount;

        public List<GameObject> m_tBackground = new List<GameObject>();

        public int m_iItemCode = -1;
    }

}
