/*
 * Shows the player's inventory as a filtered list of item rows, with a detail panel, a use-count
 * stepper and a use button that sends an item-use request to the server. The selected tab and the
 * grade filter drive UpdateContents, which rebuilds the rows from the inventory and clamps the
 * selection before RefreshItemInfo fills the detail panel for the selected row. OnClick routes
 * every button press, OnUpdate turns a held count button into repeated clicks, and OnRecv corrects
 * the use count when the server replies. The selected tab, selected row, use count and grade
 * filter are fields shared by all of these methods. Init must run first, because every other
 * method uses the child references it looks up.
 */
using System.Collections.Generic;
using UnityEngine;

public class InvenOthersUI : UI
{
	/// <summary>
	/// One tab button; its Forcus child is the highlight, and UpdateContents shows it only on the
	/// selected tab.
	/// </summary>
	class TabBtn
	{
		public GameObject m_pContainer;
		public GameObject m_pForcus;
	}

	/// <summary>
	/// One list row cloned from the template; m_iItemCode is the item the row currently shows, and
	/// detail lookups and use requests read it. It stays -1 until UpdateContents fills the row.
	/// </summary>
	class Elem
	{
        public GameObject m_pContainer;

        public UISprite m_pIcon;
        public UILabel m_pName;
        public GameObject m_pForcus;
        public UILabel m_pCount;

        /// <summary>
        /// Holds the BackgroundLayer children e_1, e_2 and so on, in order; UpdateContents indexes
        /// entries 0 to 4 by item grade, so a row needs at least five.
        /// </summary>
        public List<GameObject> m_tBackground = new List<GameObject>();
		public int m_iItemCode = -1;
	}

    class GaugeElem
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

	private GameObject m_pUseBtn;

	private GameObject m_pUseCountLayer;
	private UILabel m_pUseCount;
            
	private GameObject m_pDecCountBtn;
	private GameObject m_pIncCountBtn;

	private GameObject m_pInfoLayer;
            
    private GameObject m_pGradeBtn;
    private GameObject m_pNoItemMark;
            
    /// <summary>
    /// Number of items sent in one use request; it is reset to 1 on a tab or row change, and the
    /// stepper keeps it between 1 and the owned count, though both the stepper and OnRecv can leave
    /// it at 0.
    /// </summary>
    private int m_iUseCount = 1;
            
    /// <summary>
    /// Index into m_tTab, so tab 0 is the child named e_1.
    /// </summary>
    private int m_iSelectedTab;
    private List<TabBtn> m_tTab = new List<TabBtn>();

    private GameObject m_pScrollView;
    private UITable m_pTable;
    private GameObject m_pElemSrc;
    private List<Elem> m_tElem = new List<Elem>();
    /// <summary>
    /// Index into m_tElem of the selected row, or -1 for none; UpdateContents keeps it below the
    /// number of rows currently shown.
    /// </summary>
    private int m_iSelectedElemIndex = -1;
    /// <summary>
    /// Captured in Init so that RefreshOriginalScrollViewPos can return the list to its starting
    /// scroll position.
    /// </summary>
    private Vector3 m_OriginalScrollViewLPos = Vector3.zero;
    private Vector2 m_fScrollViewPanelOffset = Vector2.zero;
            
    /// <summary>
    /// Grade filter; NUM_OF_ITEMGRADE, or any value without a case in UpdateContents, lets every
    /// grade through.
    /// </summary>
    private define.eItemGrade m_eSelectedSort = define.eItemGrade.NUM_OF_ITEMGRADE;


	public override void Init()
	{
        base.Init();

        m_pLeftCoin = Find.FindChildComponentLabel(gameObject, "LeftCoin");
        m_pLeftCash = Find.FindChildComponentLabel(gameObject, "LeftCash");
		m_pCashSprite = Find.FindChildObject(gameObject, "CashSprite");


        m_pItemIcon = Find.FindChildComponentSprite(gameObject, "ItemIcon");
        m_pItemName = Find.FindChildComponentLabel(gameObject, "ItemName");
        m_pItemDesc = Find.FindChildComponentLabel(gameObject, "ItemDesc");

        m_pUseBtn = Find.FindChildObject(gameObject, "UseBtn");
        m_pUseCount = Find.FindChildComponentLabel(gameObject, "UseCount");

		m_pIncCountBtn = Find.FindChildObject(gameObject, "IncCountBtn");
		m_pDecCountBtn = Find.FindChildObject(gameObject, "DecCountBtn");

		m_pUseCountLayer = Find.FindChildObject(gameObject, "UseCountLayer");

        m_pInfoLayer = Find.FindChildObject(gameObject, "InfoLayer");

        m_pScrollView = Find.FindChildObject(gameObject, "ScrollView");
        // The panel's position and its clip offset are saved together, and they are restored
        // together, so the list returns to exactly this scroll state.
        m_OriginalScrollViewLPos = m_pScrollView.transform.localPosition;
        m_fScrollViewPanelOffset = m_pScrollView.GetComponent<UIPanel>().clipOffset;

        m_pTable = Find.FindChildComponentTable(gameObject, "Table");
        m_pElemSrc = Find.FindChildObject(m_pTable.gameObject, "Elem");
        // The template row stays hidden and is never used as a row itself; CreateElem clones it.
        m_pElemSrc.SetActive(false);

        m_pGradeBtn = Find.FindChildObject(gameObject, "GradeBtn");
        m_pNoItemMark = Find.FindChildObject(gameObject, "NoItemMark");

        GameObject pTabs = Find.FindChildObject(gameObject, "Tabs");
        {
            // Tabs are collected from e_1 upward until the first missing name, so a gap in the
            // numbering ends the list; entry i holds e_(i+1).
            int i = 1;
            while (true)
            {
                GameObject pTabBtn = Find.FindChildObject(pTabs, "e_" + i);
                if (null == pTabBtn)
                    break;

                TabBtn pTab = new TabBtn();
                pTab.m_pContainer = pTabBtn;
                pTab.m_pForcus = Find.FindChildObject(pTabBtn, "Forcus");

                m_tTab.Add(pTab);

                ++i;
            }
        }        
	}

	/// <summary>
	/// Clears the tab, row, count and filter and scrolls back, but does not redraw; the caller must
	/// still call UpdateContents.
	/// </summary>
	public override void ResetContents()
	{
        m_iSelectedTab = 0;

        m_iSelectedElemIndex = -1;
        m_iUseCount = 1;

        m_eSelectedSort = define.eItemGrade.NUM_OF_ITEMGRADE;

        RefreshOriginalScrollViewPos();
	}

    public void RefreshOriginalScrollViewPos()
    {
        // An enabled SpringPanel would keep moving the panel toward its own target and override
        // the position restored below, so it is switched off first.
        SpringPanel pSpringPanel = m_pScrollView.GetComponent<SpringPanel>();
        if (null != pSpringPanel)
        {
            if (pSpringPanel.enabled == true)
            {
                pSpringPanel.enabled = false;
            }
        }

        m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
        m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;
    }

	public void SetSelectedTab(int iIndex)
	{
		// Clicking the tab that is already selected keeps the current row and count.
		if(iIndex == m_iSelectedTab)
			return;

		m_iSelectedTab = iIndex;
				
		m_iUseCount = 1;

		m_iSelectedElemIndex = -1;

		m_eSelectedSort = define.eItemGrade.NUM_OF_ITEMGRADE;

        UpdateContents();
	}

    Elem CreateElem(GameObject pParent, string pName)
	{
		// The template is active only during Instantiate, so the clone starts active while the
		// template stays hidden.
		m_pElemSrc.SetActive(true);
		GameObject pElem = (GameObject)Object.Instantiate(m_pElemSrc);
		m_pElemSrc.SetActive(false);

		// The local transform is saved before reparenting and applied again afterwards, because
		// assigning transform.parent keeps the world pose and would change these local values
		// under the new parent.
		Vector3 vPos = pElem.transform.localPosition;
		Quaternion qRot = pElem.transform.localRotation;
		Vector3 vScale = pElem.transform.localScale;
		pElem.transform.parent = pParent.transform;
		pElem.transform.localPosition = vPos;
		pElem.transform.localRotation = qRot;
		pElem.transform.localScale = vScale;
        pElem.name = pName;

        Elem e = new Elem();
        e.m_pContainer = pElem;

            e.m_pName = Find.FindChildComponentLabel(pElem, "Name");
            e.m_pIcon = Find.FindChildComponentSprite(pElem, "Icon");

            GameObject pBackgroundLayer = Find.FindChildObject(pElem, "BackgroundLayer");
            {
                // Backgrounds are collected from e_1 upward until the first missing name;
                // m_tBackground[0] is e_1.
                int i = 1;
                while (true)
                {
                    GameObject pBackground = Find.FindChildObject(pBackgroundLayer, "e_" + i);
                    if (null == pBackground)
                        break;

                    e.m_tBackground.Add(pBackground);

                    ++i;
                }                
            }

            e.m_pForcus = Find.FindChildObject(pElem, "Forcus");
            e.m_pCount = Find.FindChildComponentLabel(pElem, "Count");


		return e;
    }   
        
    public override void UpdateContents()
    {
        base.UpdateContents();

        // Every rebuild also returns the list to its original scroll position.
        RefreshOriginalScrollViewPos();

        for (int i = 0; i < m_tTab.Count; ++i)
        {
            TabBtn pTabPf = m_tTab[i];

            if (i == m_iSelectedTab)
            {
                pTabPf.m_pForcus.SetActive(true);
            }
            else
            {
                pTabPf.m_pForcus.SetActive(false);
            }
        }

        ItemTable pTable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;

        // GradeBtn has children _0 to _5; only the child whose suffix equals the numeric value of
        // the filter is shown, so the button shows the current filter.
        for (int i = 0; i <= 5; ++i)
        {
            GameObject pGrade = Find.FindChildObject(m_pGradeBtn, "_" + i);

            if ((int)m_eSelectedSort == i)
            {
                pGrade.SetActive(true);
            }
            else
            {
                pGrade.SetActive(false);
            }
        }

        User pMy = m_pFW.GetMy();

        Dictionary<int, InvenItem> dic = pMy.GetInven();
        // The order of the dictionary returned by PrioritySort becomes the row order.
        dic = m_pFW.PrioritySort(dic);

        Dictionary<int, InvenItem>.Enumerator it = dic.GetEnumerator();
        int cnt = 0;
        while (it.MoveNext())
        {
            InvenItem pInven = it.Current.Value;

            ItemTable.Profile pItemPf = pTable.GetProfile(pInven.m_iCode);

            // Each tab index allows exactly one item type; a tab index above 4 matches nothing and
            // leaves the list empty.
            switch (m_iSelectedTab)
            {
                case 0:
                    {
                        if (pItemPf.type != define.eItem.ITEM_DISCOUNT)
                        {
                            continue;
                        }
                    }
                    break;
                case 1:
                    {
                        if(pItemPf.type != define.eItem.ITEM_USE_RECOVERY)
                            continue;
                    }
                    break;
                case 2:
                    {
                        if(pItemPf.type != define.eItem.ITEM_USE_JUMP)
                            continue;
                    }
                    break;
                case 3:
                    {
                        if(pItemPf.type != define.eItem.ITEM_USE_PROP)
                            continue;
                    }
                    break;
                case 4:
                    {
                        if(pItemPf.type != define.eItem.ITEM_USE_CHARGE)
                            continue;
                    }
                    break;
                default:
                    continue;
            }
            
            // No case handles NUM_OF_ITEMGRADE, so the switch falls through and the item is kept
            // whatever its grade.
            switch (m_eSelectedSort)
            {
                case define.eItemGrade.NORMAL:
                    if (pItemPf.grade == define.eItemGrade.NORMAL) { }
                    else
                        continue;
                    break;
                case define.eItemGrade.BRONZE:
                    if (pItemPf.grade == define.eItemGrade.BRONZE) { }
                    else
                        continue;
                    break;
                case define.eItemGrade.SILVER:
                    if (pItemPf.grade == define.eItemGrade.SILVER) { }
                    else
                        continue;
                    break;
                case define.eItemGrade.GOLD:
                    if (pItemPf.grade == define.eItemGrade.GOLD) { }
                    else
                        continue;
                    break;
                case define.eItemGrade.DIA:
                    if (pItemPf.grade == define.eItemGrade.DIA) { }
                    else
                        continue;
                    break;
                    
            }

            // Rows are reused by position, and a new one is created only when more are needed, so
            // m_tElem only grows. For example, with 7 rows from an earlier pass and 3 matching
            // items now, e_0 to e_2 are refilled and rows 3 to 6 are hidden below.
            if(cnt >= m_tElem.Count)
                m_tElem.Add(CreateElem(m_pTable.gameObject, "e_" + cnt));
            Elem pElem = m_tElem[cnt++];

            pElem.m_pName.text = pItemPf.name;

            pElem.m_pCount.text = pInven.m_sCount.ToString();

            pElem.m_iItemCode = pItemPf.code;

            // The background whose index equals the numeric grade is shown; a grade value of 5 or
            // more leaves all five hidden.
            for(int j = 0; j < 5; ++j)
            {
                if(j == (int)pItemPf.grade)
                    pElem.m_tBackground[j].SetActive(true);
                else
                    pElem.m_tBackground[j].SetActive(false);
            }

            // Focus is cleared on every row here; RefreshItemInfo then sets it on the selected row
            // only.
            pElem.m_pForcus.SetActive(false);

            


            UIAtlas pAtlas = m_pFW.GetAtlasFromItemIconName(pItemPf.icon);
            // With no atlas found, only the sprite name changes to i0, on whatever atlas the row
            // already uses.
            if (null == pAtlas)
            {
                pElem.m_pIcon.spriteName = "i0";
            }
            else
            {
                pElem.m_pIcon.atlas = pAtlas;

                pElem.m_pIcon.spriteName = pItemPf.icon;
            }

		    pElem.m_pContainer.SetActive(true);
        }

        for(int i = cnt; i < m_tElem.Count; ++i)
            m_tElem[i].m_pContainer.SetActive(false);


        if(cnt > 0)
        {
            m_pNoItemMark.SetActive(false);
        }
        else
        {
            // 아이템이 없을 경우
            m_pNoItemMark.SetActive(true);
        }

		// Rows were shown and hidden above, so the table must lay them out again.
		m_pTable.repositionNow = true;

        

        // Example: with row 4 selected and a filter that leaves 3 rows, the selection becomes row
        // 2; with no rows left, it becomes -1 and the detail panel is hidden.
        if(m_iSelectedElemIndex == -1 && cnt > 0)
            m_iSelectedElemIndex = 0;
        
        if(m_iSelectedElemIndex >= cnt)
            m_iSelectedElemIndex = cnt - 1;

		m_pLeftCoin.text = Func.GetCommaNumber(pMy.GetCoin());
		m_pLeftCash.text = Func.GetCommaNumber(pMy.GetCash());

		

        RefreshItemInfo(m_iSelectedElemIndex);
    }

    /// <summary>
    /// An index outside m_tElem hides the info and count layers and disables the use button,
    /// showing its Deactive child. The bound is m_tElem.Count and not the number of visible rows,
    /// so UpdateContents clamps the index before calling.
    /// </summary>
    void RefreshItemInfo(int iSelectedElemIndex)
    {
        if (iSelectedElemIndex < 0 || iSelectedElemIndex >= m_tElem.Count)
        {
            m_pInfoLayer.SetActive(false);
            m_pUseCountLayer.SetActive(false);

            m_pUseBtn.GetComponent<UIButton>().isEnabled = false;
            Find.FindChildObject(m_pUseBtn, "Active").SetActive(false);
            Find.FindChildObject(m_pUseBtn, "Deactive").SetActive(true);

            return;
        }

        if(false == m_pInfoLayer.activeSelf)
            m_pInfoLayer.SetActive(true);

        m_pUseBtn.GetComponent<UIButton>().isEnabled = true;
        Find.FindChildObject(m_pUseBtn, "Active").SetActive(true);
        Find.FindChildObject(m_pUseBtn, "Deactive").SetActive(false);

        if(false == m_pUseCountLayer.activeSelf)
            m_pUseCountLayer.SetActive(true);

        // Focus moves to the selected row and is cleared on every other row.
        for (int j = 0; j < m_tElem.Count; ++j)
        {
            if (j == iSelectedElemIndex)
                continue;

            Elem pElemPf = m_tElem[j];

            pElemPf.m_pForcus.SetActive(false);
        }

        Elem pSelected = m_tElem[iSelectedElemIndex];
        pSelected.m_pForcus.SetActive(true);

        int iCode = pSelected.m_iItemCode;

        ItemTable pTable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
        ItemTable.Profile pItemPf = pTable.GetProfile(iCode);
        // A missing profile logs and returns after the focus has moved and the button has been
        // enabled, so the labels keep the previous item's text.
        if (null == pItemPf)
        {
            Debug.LogError("if(null == pItemPf)");
            return;
        }

        m_pItemName.text = pItemPf.name;
        m_pItemDesc.text = pItemPf.desc;

        // The count label is written only here, so the stepper buttons show a new count by calling
        // UpdateContents, which ends by calling this method.
        m_pUseCount.text = m_iUseCount.ToString();

        UIAtlas pAtlas = m_pFW.GetAtlasFromItemIconName(pItemPf.icon);
        if (null == pAtlas)
        {
            m_pItemIcon.spriteName = "i0";
        }
        else
        {
            m_pItemIcon.atlas = pAtlas;

            m_pItemIcon.spriteName = pItemPf.icon;
        }      

		// The tab decides the controls: tab 0 disables the use button that was enabled above, and
		// only tab 3 shows the stepper. The other tabs hide it, so their requests use whatever
		// m_iUseCount holds, normally 1.
		if(m_iSelectedTab == 0)
		{
			m_pUseBtn.GetComponent<UIButton>().isEnabled = false;
			Find.FindChildObject(m_pUseBtn, "Active").SetActive(false);
            Find.FindChildObject(m_pUseBtn, "Deactive").SetActive(true);

            m_pUseCountLayer.SetActive(false);
		}
		else if(m_iSelectedTab == 1)
		{
            m_pUseCountLayer.SetActive(false);
		}
        else if(m_iSelectedTab == 2)
        {
            m_pUseCountLayer.SetActive(false);
        }
        else if(m_iSelectedTab == 3)
        {
            m_pUseCountLayer.SetActive(true);
        }
		else
		{
            m_pUseCountLayer.SetActive(false);
		}
    }

    public override void OnClick(GameObject over)
	{
        if (over == m_pUseBtn)
        {
            // Use is refused with no selected row, or with a count of 0, which the stepper or
            // OnRecv can set.
            if (m_iSelectedElemIndex < 0 || m_iSelectedElemIndex >= m_tElem.Count)
                return;

            if (m_iUseCount <= 0)
                return;
            // 선택된 아이템을 사용한다 

            User pMy = m_pFW.GetMy();

            Text pText = m_pFW.GetText();

            Elem pSelected = m_tElem[m_iSelectedElemIndex];

            ItemTable pTable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
            ItemTable.Profile pItemPf = pTable.GetProfile(pSelected.m_iItemCode);
            UseItemTable pUseItemTable = m_pFW.GetSave(define.eSave.USE_ITEM) as UseItemTable;
            UseItemTable.Profile pUseItemPf = pUseItemTable.GetProfile(pSelected.m_iItemCode);

            // When propery_up is above 0, the item goes through the stat selection box instead;
            // its request carries the chosen stat and skips the time checks and the confirm box.
            if(pUseItemPf.propery_up > 0)
            {
                SelectStatBoxUI pUI = UiMgr.ins.Get(eUI.SelectStatBoxUI) as SelectStatBoxUI;
                pUI.ResetContents();
                pUI.UpdateContents();
                pUI.SetVisible(true);
                pUI.SetOkCallback((define.eStat eSelected) =>
                {
                    pUI.SetVisible(false);

                    WebNetExtend pWebNet = m_pFW.GetWebNet();

                    req_item_use_u_s pReq = req_item_use_u_s.GetInstance();
                    pReq.m_pAccount = Preference.GetAccountId();
                    pReq.m_pPassword = Preference.GetAccountPw();

                    pReq.m_iItemCode = pSelected.m_iItemCode;
                    pReq.m_iItemCount = m_iUseCount;
                    pReq.m_eStat = eSelected;

                    pWebNet.Send_req_item_use_u_s(pReq);

                    UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

                    // Snapshot of the count shown on the list row before the request; OnRecv
                    // subtracts the server's remaining count from it to learn how many were
                    // consumed. The plain confirm path takes the same snapshot before its request.
                    m_CheckCount = System.Convert.ToInt32(pSelected.m_pCount.text);
                });
            }
            else
            {
                // A non-negative cool_time_jump is read as a need. If IsNeedTime is true for that
                // need, use is refused with the not-cooltime message. A need with no case below
                // leaves bIsJudge true, so it is refused too.
                if(pUseItemPf.cool_time_jump >= 0)
                {
                    define.eNeed eNeed = (define.eNeed)pUseItemPf.cool_time_jump;

                    // 쿨타임 확인 
                    BabyProfile pBabyProfile = pMy.GetBabyProfile();
                    NeedTimeTable pTimeTable = m_pFW.GetSave(define.eSave.NEEDTIME) as NeedTimeTable;
                    // The time profile is chosen by the need and by the baby age derived from the
                    // player's level.
                    NeedTimeTable.Profile pNeedTime = pTimeTable.GetProfile(eNeed, m_pFW.GetBabyAgeFromLv(pMy.GetLv()));

                    bool bIsJudge = true;

                    switch (eNeed)
                    {
                        case define.eNeed.SLEEP:
                            bIsJudge = m_pFW.IsNeedTime(pBabyProfile.m_lFlowAwakenSec, pNeedTime);
                            break;
                        case define.eNeed.MEAL:
                            bIsJudge = m_pFW.IsNeedTime(pBabyProfile.m_lFlowMealSec, pNeedTime);
                            break;
                        case define.eNeed.TOILET:
                            bIsJudge = m_pFW.IsNeedTime(pBabyProfile.m_lFlowExcretSec, pNeedTime);
                            break;
                        case define.eNeed.CLEAN:
                            bIsJudge = m_pFW.IsNeedTime(pBabyProfile.m_lFlowCleanSec, pNeedTime);
                            break;
                    }

                    if (bIsJudge)
                    {
                        m_pFW.PopAlertMsgBox(pText.m_Text.NOT_COOLTIME,
                                           AlertMsgBoxUI.eBtnType.OK,
                                           () =>
                                           { UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false); },
                                           null);

                        return;
                    }
                }

                // heart_time_recovery uses the reverse test: use is refused when IsNeedTime is
                // false. A need with no case below leaves bIsJudge true, so it is allowed.
                if(pUseItemPf.heart_time_recovery >= 0)
                {
                    define.eNeed eNeed = (define.eNeed)pUseItemPf.heart_time_recovery;

                    // 쿨타임 확인 
                    BabyProfile pBabyProfile = pMy.GetBabyProfile();
                    NeedTimeTable pTimeTable = m_pFW.GetSave(define.eSave.NEEDTIME) as NeedTimeTable;
                    NeedTimeTable.Profile pNeedTime = pTimeTable.GetProfile(eNeed, m_pFW.GetBabyAgeFromLv(pMy.GetLv()));

                    bool bIsJudge = true;      

                    switch (eNeed)
                    {
                        case define.eNeed.SLEEP:
                            bIsJudge = m_pFW.IsNeedTime(pBabyProfile.m_lFlowAwakenSec, pNeedTime);
                            break;
                        case define.eNeed.MEAL:
                            bIsJudge = m_pFW.IsNeedTime(pBabyProfile.m_lFlowMealSec, pNeedTime);
                            break;
                        case define.eNeed.TOILET:
                            bIsJudge = m_pFW.IsNeedTime(pBabyProfile.m_lFlowExcretSec, pNeedTime);
                            break;
                        case define.eNeed.CLEAN:
                            bIsJudge = m_pFW.IsNeedTime(pBabyProfile.m_lFlowCleanSec, pNeedTime);
                            break;
                    }

                    if (bIsJudge == false)
                    {
                        m_pFW.PopAlertMsgBox(pText.m_Text.NOT_USE_HEART_TIME_RECOVERY_ITEM,
                                            AlertMsgBoxUI.eBtnType.OK,
                                            () =>
                                            { UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false); },
                                            null);

                        return;
                    }
                }

                // 0000 를 사용 하시겠습니까 메시지 박스 출력
                string strParam = string.Empty;

                // A count of 1 uses the single-item text; a larger count uses the text that also
                // includes the number.
                if (m_iUseCount == 1)
                    strParam = pText.GetParamString(pText.m_Text.USE_ITEM, pItemPf.name);
                else
                    strParam = pText.GetParamString(pText.m_Text.USE_ITEM2, pItemPf.name, m_iUseCount.ToString());

                m_pFW.PopMsgBox(strParam, MsgBoxUI.eBtnType.OK_AND_CANCEL, 
                () => 
                {
                    MsgBoxUI.ins.SetVisible(false);

                    WebNetExtend pWebNet = m_pFW.GetWebNet();

                    req_item_use_u_s pReq = req_item_use_u_s.GetInstance();

                    pReq.m_pAccount = Preference.GetAccountId();
                    pReq.m_pPassword = Preference.GetAccountPw();

                    pReq.m_iItemCode = pSelected.m_iItemCode;
                    pReq.m_iItemCount = m_iUseCount;
                    // NUM_OF_STAT is sent in place of a chosen stat on this path.
                    pReq.m_eStat = define.eStat.NUM_OF_STAT;

                    m_CheckCount = System.Convert.ToInt32(pSelected.m_pCount.text);

                    pWebNet.Send_req_item_use_u_s(pReq);

                    // The wait overlay stays up until OnRecv hides it.
                    UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
                }, 
                () => 
                { 
                    MsgBoxUI.ins.SetVisible(false);
                });
            }
        }       
		else if(over == m_pIncCountBtn)
		{
            // Example: owning 3 with a count of 3, the count goes to 4 and is clamped back to 3;
            // owning 0 clamps it to 0, which the use-button guard then refuses.
            if (m_iSelectedElemIndex < 0 || m_iSelectedElemIndex >= m_tElem.Count)
                return;

            Elem pSelected = m_tElem[m_iSelectedElemIndex];

			++m_iUseCount;

			User pMy = m_pFW.GetMy();

			int iHave = pMy.GetItemCountFromInven(pSelected.m_iItemCode);
			if(m_iUseCount > iHave)
				m_iUseCount = iHave;


            // A full rebuild is what redraws the count label, through RefreshItemInfo.
            UpdateContents();
			
		}
		else if(over == m_pDecCountBtn)
		{
			// Decreasing needs no selected row and stops at 1.
			--m_iUseCount;
			if(m_iUseCount < 1)
				m_iUseCount = 1;


            UpdateContents();
		}
        else if (over == m_pGradeBtn)
        {
            // The filter goes from unfiltered to NORMAL, and otherwise to the next numeric enum
            // value; a value that has no case in UpdateContents shows every grade again.
            if (m_eSelectedSort == define.eItemGrade.NUM_OF_ITEMGRADE)
            {
                m_eSelectedSort = define.eItemGrade.NORMAL;
            }
            else
            {
                int iNextSort = (int)m_eSelectedSort + 1;
                m_eSelectedSort = (define.eItemGrade)iNextSort;
            }

            UpdateContents();
        }
        else
		{
			// Tabs are checked before rows. A tab click goes through SetSelectedTab; a row click
			// resets the count to 1 and refreshes only the detail panel, without rebuilding the
			// list.
			for(int i = 0; i < m_tTab.Count; ++i)
			{
				TabBtn pTabPf = m_tTab[i];
				
				if(over == pTabPf.m_pContainer)
				{
					SetSelectedTab(i);
					return;
				}
			}
            for(int i = 0; i < m_tElem.Count; ++i)
            {
                Elem pElem = m_tElem[i];
                if(over == pElem.m_pContainer)
                {
                    m_iSelectedElemIndex = i;
                    m_iUseCount = 1;

                    RefreshItemInfo(m_iSelectedElemIndex);
                    return;
                }
            }                

		}            
	}
        
	public override void OnRecv (byte bGroup, byte bMsg, protocol pRes)
	{
		if(1 == bGroup)
		{
			if(233 == bMsg)
			{
				// The list is rebuilt first, and the rebuild writes m_iUseCount into m_pUseCount,
				// which is read back below.
				UpdateContents();

				res_item_use_s_u pSub = (res_item_use_s_u)res_item_use_s_u.GetInstance();

				// Consumed count is the snapshot minus the remaining count from the server.
				// Example: snapshot 5 and a request for 3; remaining 4 gives 1 consumed, so the
				// count and label drop to 1, while remaining 2 gives 3 consumed and leaves them as
				// they are.
				int iDecCount = m_CheckCount - pSub.m_iItemCount;

                int iSelectedUseCount = System.Convert.ToInt32(m_pUseCount.text);

				Debug.Log(iDecCount);  

				if(iDecCount < iSelectedUseCount)
				{
					m_iUseCount = iDecCount;
					m_pUseCount.text = iDecCount.ToString();
				}

				// When nothing was consumed, m_iUseCount becomes 0 while the label shows 1, so the
				// use button refuses until the stepper or a row click changes the count.
				if(iDecCount == 0)
				{
					m_iUseCount = iDecCount;
					m_pUseCount.text = "1";
				}

                UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
			}
            else if(169 == bMsg)
            {
                // When m_eRes is 0, m_iLandatixAd is copied here and into ShopFoodDownLayer; any
                // value other than 1 hides the cash label and icon, and nothing in this class
                // shows them again.
                res_apple_btn_show_s_u pSub = pRes as res_apple_btn_show_s_u;
                if(pSub.m_eRes == 0)
                {
                    ShopFoodDownLayer.ins.m_iHideFlag = pSub.m_iLandatixAd;
                    m_iHideFlag = pSub.m_iLandatixAd;

                    if(m_iHideFlag != 1)
                    {
                        m_pLeftCash.gameObject.SetActive(false);
                        m_pCashSprite.SetActive(false);
                    }
                }
            }
		}
	}

    /// <summary>
    /// Hold-to-repeat state: m_timeSpan2 is the time held and m_timeSpan the time since the last
    /// repeat; m_StartTime is the delay before repeating and m_tCheckTime the interval. The
    /// increase and decrease buttons share these timers.
    /// </summary>
    bool m_isPressInc = false;
    bool m_isPressDec = false;
    float m_timeSpan = 0.0f;
    float m_timeSpan2 = 0.0f;
    float m_tCheckTime = 0.1f;
    float m_StartTime = 0.5f;
	
	int m_CheckCount = 0;

    public void OnPressIncBtn()
    {
        m_isPressInc = true;
    }

    /// <summary>
    /// Release resets the held time but not the repeat timer.
    /// </summary>
    public void OnReleaseIncBtn()
    {
        m_isPressInc = false;
        m_timeSpan2 = 0.0f;
    }

    public void OnPressDecBtn()
    {
        m_isPressDec = true;
    }

    public void OnReleaseDecBtn()
    {
        m_isPressDec = false;
        m_timeSpan2 = 0.0f;
    }

    /// <summary>
    /// Example: a button held for 0.5 s fires nothing; after that, one click fires each time the
    /// repeat timer passes 0.1 s, about ten a second. Increase advances by dt and decrease by
    /// Time.deltaTime. Because m_timeSpan survives a release, the first repeat of the next hold can
    /// come sooner than 0.1 s after the delay.
    /// </summary>
    protected override void OnUpdate(float dt)
    {
        if (m_isPressInc)
        {
            m_timeSpan2 += dt;
            if (m_timeSpan2 > m_StartTime)
            {
                m_timeSpan += dt;
                if (m_timeSpan > m_tCheckTime)
                {
                    OnClick(m_pIncCountBtn);
                    m_timeSpan = 0.0f;
                }
            }
        }
        if (m_isPressDec)
        {
            m_timeSpan2 += Time.deltaTime;
            if (m_timeSpan2 > m_StartTime)
            {
                m_timeSpan += Time.deltaTime;
                if (m_timeSpan > m_tCheckTime)
                {
                    OnClick(m_pDecCountBtn);
                    m_timeSpan = 0.0f;
                }
            }
        }
    }

	int m_iHideFlag = 0;

    protected override void OnVisible(bool Is)
    {
        if (Is == true)
        {
        }
    }
}
