/*
 * Shows the local user's friend list as a pool of reusable rows cloned from a hidden template,
 * filled from the user's friend data. UpdateContents and the refresh button ask the server for the
 * first page, and scrolling to the bottom in OnUpdate asks for the next page. OnRecv answers each
 * response by rebuilding the rows in Refresh and, for the first page, resetting the scroll view.
 * Rows are matched to friends by user serial. A single menu layer is moved under whichever row's
 * menu button opened it, so the visit and delete handlers find the focused row through the layer's
 * parent. OnUpdate also counts down each friend's heart timers once per whole second and runs the
 * refresh button's cooldown.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendListUI : UI {

    /// <summary>
    /// Holds the widgets of one pooled row. Rows are created once and reused by Refresh for
    /// whichever friend lands at their index.
    /// </summary>
    class  Elem
    { 
        public UnityEngine.GameObject m_pContainer;

        public UILabel m_pName;
        public UILabel m_pRandomAccount;
        public UILabel m_pLv;

        public UnityEngine.GameObject m_pMenuBtn;

        public UnityEngine.GameObject m_pHeartIcon;
        public UILabel m_pHeartCount;

        public UILabel m_pLastJoinTime;

        public UISprite m_pTropi;
        public UnityEngine.GameObject m_pIcon;

        /// <summary>
        /// Stays -1 until Refresh assigns a friend. A hidden row keeps the serial of the last
        /// friend it showed, so GetElemFromUserSerial can still match it.
        /// </summary>
        public long m_lUserSerial = -1L;
    };

    UIScrollBar m_pScrollBar = null;
    /// <summary>
    /// The row pool only grows, in Refresh. Rows beyond the current friend count are hidden, not
    /// removed.
    /// </summary>
    List<Elem> m_tElem = new List<Elem>();

    UITable m_pTable = null;
    UnityEngine.GameObject m_pElemSrc = null;

    UnityEngine.GameObject m_pScrollView = null;

    UnityEngine.GameObject m_pMenuLayer = null;
    UnityEngine.GameObject m_pVisitBtn = null;
    UnityEngine.GameObject m_pDeleteBtn = null;

    UnityEngine.GameObject m_pScreenTouchBtn = null;

    UnityEngine.GameObject m_pNoMsg = null;

    UnityEngine.GameObject m_pRefreshBtn = null;
    UILabel m_pRefreshTime = null;
    /// <summary>
    /// Seconds left in the refresh cooldown. Any value above zero keeps the refresh button disabled
    /// and makes OnUpdate count down.
    /// </summary>
    float m_fLeftRefreshTime;
    float REFRESH_SEC = 10.0f;
    /// <summary>
    /// Stops OnUpdate from sending a page request on every frame while the scroll bar sits at the
    /// bottom. It is cleared when message 45 arrives, whatever its result, and in ResetContents.
    /// </summary>
    bool m_IsRequesting = false;

    /// <summary>
    /// Captured once in Init, so that resets always return the scroll view to its starting place
    /// instead of to wherever it was last left.
    /// </summary>
    Vector3 m_OriginalScrollViewLPos = Vector3.zero;
    Vector2 m_fScrollViewPanelOffset = Vector2.zero;

    List<GameObject> m_tTab = new List<GameObject>();
    UILabel m_pFriendCount = null;

    int m_iIcon = 0;

	public override void Init()
    {
        base.Init();

        m_pScrollBar = Find.FindChildComponentScrollBar(gameObject, "Scroll Bar");
        m_pScrollView = Find.FindChildObject(gameObject, "ScrollView");
        // Both the local position and the panel clip offset are saved here, because scrolling
        // moves them together and a reset must restore both.
        m_OriginalScrollViewLPos = m_pScrollView.transform.localPosition;
        m_fScrollViewPanelOffset = m_pScrollView.GetComponent<UIPanel>().clipOffset;

        m_pRefreshBtn = Find.FindChildObject(gameObject, "RefreshBtn");
        m_pRefreshTime = Find.FindChildComponentLabel(m_pRefreshBtn, "LeftTime");
        // The countdown label stays hidden until a list request starts the cooldown. Its active
        // state is also the flag that tells whether a cooldown is running.
        m_pRefreshTime.gameObject.SetActive(false);

        m_pTable = Find.FindChildComponentTable(gameObject, "Table");
        m_pElemSrc = Find.FindChildObject(m_pTable.gameObject, "Elem");
        // The template row stays inactive so it never shows in the table itself. CreateElem
        // activates it only for the moment of cloning.
        m_pElemSrc.SetActive(false);

        m_pMenuLayer = Find.FindChildObject(gameObject, "MenuLayer");
        m_pVisitBtn = Find.FindChildObject(m_pMenuLayer, "VisitBtn");
        m_pDeleteBtn = Find.FindChildObject(m_pMenuLayer, "DeleteBtn");
        // The menu layer starts hidden. It is shown only when a row's menu button opens it.
        m_pMenuLayer.SetActive(false);

        m_pNoMsg = Find.FindChildObject(gameObject, "NoMsg");

        m_pScreenTouchBtn = Find.FindChildObject(gameObject, "ScreenTouchBtn");

        GameObject pTabRoot = Find.FindChildObject(gameObject, "Tabs");
        // Tabs are found by the names e_1, e_2 and so on until the first name that is missing.
        // With e_1 to e_3 present, m_tTab holds three tabs, and tab index 0 is e_1.
        int i = 1;
        while(true)
        {
            GameObject pTab = Find.FindChildObject(pTabRoot, "e_"+i.ToString());
            if (null == pTab)
            {
                break;
            }

            m_tTab.Add(pTab);

            i++;
        }
        m_pFriendCount = Find.FindChildComponentLabel(pTabRoot, "FriendCount");
    }

    /// <summary>
    /// Returns the screen to a closed state: scroll at the top, menu hidden, every row's menu
    /// toggle switched off without animation, paging unblocked, and the count label set to "-"
    /// until a response arrives.
    /// </summary>
    public override void ResetContents()
    {
        RefreshOriginalScrollViewPos();

        m_pMenuLayer.SetActive(false);

        for (int i = 0; i < m_tElem.Count; i++)
        {
            UIToggle pMenuToggle = m_tElem[i].m_pMenuBtn.GetComponent<UIToggle>();

            pMenuToggle.instantTween = true;
            pMenuToggle.value = false;
        }

        m_IsRequesting = false;
        m_pFriendCount.text = "-";
    }

    /// <summary>
    /// Collects frame time so that heart timers tick once per whole second. For example, frames of
    /// 0.4 s reach 1.2 after three frames, give one tick and leave 0.2.
    /// </summary>
    float m_fAccumSec = 0;
	protected override void OnUpdate (float dt)
	{ 
        m_fAccumSec += dt;

        User pMy = m_pFW.GetMy();
        if (IsVisible())
        {
            m_pScrollBar.alpha = 0.001f;

            // A scroll bar value of 1 means the list is scrolled to the end. The request continues
            // from the offset the user data reports, and Refresh later pulls the bar back to 0.99
            // so that another page needs another scroll to the end.
            if (m_pScrollBar.value >= 1)
            {
                if (pMy.IsExistNextFriendListFromServer())
                {
                    if (m_IsRequesting == false)
                    {
                        m_IsRequesting = true;
                        WebNetExtend pWebNet = m_pFW.GetWebNet();
                        req_friend_list_u_s s = req_friend_list_u_s.GetInstance();
                        s.m_pAccount = Preference.GetAccountId();
                        s.m_pPassword = Preference.GetAccountPw();
                        s.m_iOffset = pMy.GetNextFriendOffset() ;
                        pWebNet.Send_req_friend_list_u_s(s);

                        UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
                    }
                }
            }
        }

        // The loop catches up when a frame is long. A dt of 2.5 gives two ticks and carries 0.5
        // forward. This runs whether or not the screen is visible.
        while(m_fAccumSec >= 1)
        {
            m_fAccumSec -= 1;
            for (int i = 0; i < pMy.GetFriendCount(); i++)
            {
                Friend pFriend = pMy.GetFriend(i);

                Elem pElem = GetElemFromUserSerial(pFriend.m_lUserSerial);

                int iHeartCount = 0;
                // Each entry is a countdown in seconds, kept in the shared friend data that
                // Refresh also reads. An entry that hits zero in this tick is clamped and no
                // longer counted, so iHeartCount holds only the timers still running.
                for (int j = 0; j < pFriend.m_iLeftHeartTime.Length; j++)
                {
                    if (pFriend.m_iLeftHeartTime[j] > 0)
                    {
                        pFriend.m_iLeftHeartTime[j]--;
                        if (pFriend.m_iLeftHeartTime[j] <= 0)
                        {
                            pFriend.m_iLeftHeartTime[j] = 0;
                        }
                        else
                        {
                            iHeartCount++;
                        }
                    }
                }

                if (null != pElem)
                {
                    // Only the count text is updated while timers remain. When the count drops to
                    // zero, the heart icon and count are hidden together. The per-heart children
                    // under m_pIcon are switched only in Refresh.
                    if (iHeartCount > 0)
                    {
                        pElem.m_pHeartCount.text = iHeartCount.ToString();
                    }
                    else if (pElem.m_pHeartIcon.activeSelf)
                    {
                        pElem.m_pHeartIcon.SetActive(false);
                        pElem.m_pHeartCount.gameObject.SetActive(false);
                    }
                }
            }
        }

        // The label shows whole seconds by truncation, so 9.7 shows as "9s". Once the time reaches
        // zero or below, the button is enabled again, the time is clamped to 0 and the label is
        // hidden.
        if (m_fLeftRefreshTime > 0)
        {
            m_fLeftRefreshTime -= dt;
            m_pRefreshTime.text = ((int)m_fLeftRefreshTime).ToString() + "s";

            if (m_fLeftRefreshTime <= 0)
            {
                m_pRefreshBtn.GetComponent<UIButton>().isEnabled = true;
                m_fLeftRefreshTime = 0;
                m_pRefreshTime.gameObject.SetActive(false);
            }
        }
	}

    /// <summary>
    /// Puts the list back at the top. Any running SpringPanel is disabled first, so its animation
    /// cannot keep moving the panel after the reset. Then position, clip offset and scroll bar are
    /// restored.
    /// </summary>
    public void RefreshOriginalScrollViewPos()
    {
        SpringPanel pSpring = m_pScrollView.GetComponent<SpringPanel>();
        if (null != pSpring)
        {
            if (pSpring.enabled)
            {
                pSpring.enabled = false;
            }
        }

        m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
        m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;

        m_pScrollBar.value = 0;
    }

    /// <summary>
    /// Sends a first-page request (offset 0) for the selected tab, with the tab index written into
    /// m_bReq. Unlike RefreshOriginalScrollViewPos, it does not stop a spring or reset the scroll
    /// bar.
    /// </summary>
    public override void UpdateContents()
    {
        base.UpdateContents();

        m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
        m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;

        int iIndex = GetSelectedTab();
        // If no tab toggle is on, the error is logged and nothing is sent, and no wait overlay or
        // cooldown starts.
        if (define.INVALID_VALUE == iIndex)
        {
            Debug.LogError("if(define.INVALID_VALUE == iIndex)");
            return;
        }

        WebNetExtend pWebNet = m_pFW.GetWebNet();
        req_friend_list_u_s s = req_friend_list_u_s.GetInstance();
        s.m_pAccount = Preference.GetAccountId();
        s.m_pPassword = Preference.GetAccountPw();
        s.m_bReq = (byte)iIndex;
        s.m_iOffset = 0;
        pWebNet.Send_req_friend_list_u_s(s);

        FriendMailListUI pResetReqMailList = UiMgr.ins.Get(eUI.FriendMailListUI) as FriendMailListUI;
        UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

        // The cooldown starts only when none is running, so switching tabs during a cooldown does
        // not restart it.
        if (false == m_pRefreshTime.gameObject.activeSelf)
        {
            m_pRefreshTime.gameObject.SetActive(true);
            m_fLeftRefreshTime = REFRESH_SEC;
            m_pRefreshBtn.GetComponent<UIButton>().isEnabled = false;
        }
    }

    /// <summary>
    /// Linear search for the row whose menu button is pBtn. It returns null when the object belongs
    /// to no row, for example when the menu layer has not yet been moved under a button.
    /// </summary>
    Elem GetElemFromMenuBtn(UnityEngine.GameObject pBtn)
    {
        for (int i = 0; i < m_tElem.Count; i++)
        {
            if (pBtn == m_tElem[i].m_pMenuBtn)
            {
                return m_tElem[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first row with this serial, including hidden rows. It returns null when no row
    /// has been filled for that friend yet.
    /// </summary>
    Elem GetElemFromUserSerial(long lUserSerial)
    {
        for (int i = 0; i < m_tElem.Count; i++)
        {
            if (lUserSerial == m_tElem[i].m_lUserSerial)
            {
                return m_tElem[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Rebuilds the visible rows in the order of the user's loaded friends. Row i shows friend i,
    /// and a new row named "e_"+index is created when the pool runs out. The count label uses
    /// GetTotalFriendCount, while the rows follow GetFriendCount.
    /// </summary>
    public void Refresh()
    {
        User pMy = m_pFW.GetMy();

        Text pText = m_pFW.GetText();

        m_pFriendCount.text = pMy.GetTotalFriendCount().ToString() + "/" + define.MAX_FRIEND_COUNT;

        int iIndex = 0;
        for (int i = 0; i < pMy.GetFriendCount(); i++)
        {
            Friend pFriend = pMy.GetFriend(i);

            if (iIndex >= m_tElem.Count)
            {
                m_tElem.Add(CreateElem(m_pTable.gameObject, "e_" + iIndex));
            }
            Elem pElem = m_tElem[iIndex++];
            
            pElem.m_pContainer.SetActive(true);

            string pRandomAccount = string.Empty;
            // Only the first six characters are shown, followed by "**". For example, "abcdefgh"
            // becomes "(abcdef**)", and anything shorter than six characters shows "(Unknown)".
            if (pFriend.m_pRandomAccount.Length >= 6) 
            {
                pRandomAccount = "(" + pFriend.m_pRandomAccount.Substring(0, 6) + "**)";
            }
            else
            {
                pRandomAccount = "(Unknown)";
            }
            pElem.m_pName.text = pFriend.m_pNickName;
            pElem.m_pRandomAccount.text = pRandomAccount;
            pElem.m_pLv.text = pFriend.m_bLv.ToString();
            pElem.m_lUserSerial = pFriend.m_lUserSerial;

            pElem.m_pLastJoinTime.text = Func.GetDayHourMinSecFromSec_Max3(pFriend.m_lAccumSecAfterLastJoin, pText.m_Text.DAY, pText.m_Text.HOUR, pText.m_Text.MINUTE, pText.m_Text.SECOND) + " " + pText.m_Text.BEFORE;

            // The Icon object needs at least four children and one child per heart-timer entry.
            // All four are hidden first, then child j is shown for each timer j that is still
            // positive.
            for (int j = 0; j < 4; j++)
            {
                pElem.m_pIcon.transform.GetChild(j).gameObject.SetActive(false);
            }

            int iHeartCount = 0;
            for (int j = 0; j < pFriend.m_iLeftHeartTime.Length; j++)
            {
                if (pFriend.m_iLeftHeartTime[j] > 0)
                {
                    pElem.m_pIcon.transform.GetChild(j).gameObject.SetActive(true);
                    iHeartCount++;
                }
            }

            pElem.m_pHeartCount.text = iHeartCount.ToString();
            // The heart icon and its count are always switched as a pair. activeSelf is checked
            // first so SetActive is called only when the state changes.
            if (iHeartCount > 0)
            {
                if (false == pElem.m_pHeartIcon.gameObject.activeSelf)
                {
                    pElem.m_pHeartIcon.gameObject.SetActive(true);
                    pElem.m_pHeartCount.gameObject.SetActive(true);
                }
            }
            else
            {
                if (pElem.m_pHeartIcon.gameObject.activeSelf)
                {
                    pElem.m_pHeartIcon.gameObject.SetActive(false);
                    pElem.m_pHeartCount.gameObject.SetActive(false);
                }
            }            
        }
        
        // Leftover rows from a longer earlier list are hidden rather than destroyed, so a later,
        // larger list can reuse them.
        if (iIndex < m_tElem.Count)
        {
            for (int i = iIndex; i < m_tElem.Count; i++)
            {
                Elem pElem = m_tElem[i];
                if (pElem.m_pContainer.activeSelf)
                {
                    pElem.m_pContainer.SetActive(false);
                }
            }
        }

        // Asks the UITable to lay out again, because rows may have been shown, hidden or added.
        m_pTable.repositionNow = true;
        
        if (iIndex > 0)
        {
            m_pNoMsg.SetActive(false);
        }
        else
        {
            m_pNoMsg.SetActive(true);
        }

        // An open menu is closed and its toggle cleared, because after a rebuild the row under the
        // menu may show a different friend.
        if (m_pMenuLayer.activeSelf)
        {
            m_pMenuLayer.SetActive(false);
            for (int i = 0; i < m_tElem.Count; i++)
            {
                UIToggle pMenuToggle = m_tElem[i].m_pMenuBtn.GetComponent<UIToggle>();
                if (pMenuToggle.value)
                {
                    pMenuToggle.instantTween = true;
                    pMenuToggle.value = false;
                }
            }
        }

        // Keeps the bar just short of the end, so OnUpdate does not fire another page request
        // right after a page arrives.
        if (m_pScrollBar.value >= 1)
        {
            m_pScrollBar.value = 0.99f;
        }
    }

    /// <summary>
    /// Clones the template row under pParent. Local position, rotation and scale are captured
    /// before parenting and written back afterward, because setting transform.parent keeps the
    /// world pose and would otherwise change them.
    /// </summary>
    Elem CreateElem(GameObject pParent, string pName)
    {
        // Cloning while the template is active makes the clone start active. The template is then
        // deactivated again at once.
        m_pElemSrc.SetActive(true);
        GameObject pInstance = (GameObject)UnityEngine.GameObject.Instantiate(m_pElemSrc);
        m_pElemSrc.SetActive(false);

        Vector3 pLocalPos = pInstance.transform.localPosition;
        Quaternion pLocalQua = pInstance.transform.localRotation;
        Vector3 pLocalScale = pInstance.transform.localScale;
        
        pInstance.transform.parent = pParent.transform;
        pInstance.transform.localPosition = pLocalPos;
        pInstance.transform.localRotation = pLocalQua;
        pInstance.transform.localScale = pLocalScale;

        // Rows are named by pool index. Refresh passes "e_"+index, so the first row is e_0.
        pInstance.name = pName;

        Elem pElem = new Elem();
        pElem.m_pContainer = pInstance;

        pElem.m_pLv = Find.FindChildComponentLabel(pInstance, "Lv");
        pElem.m_pName = Find.FindChildComponentLabel(pInstance, "Name");
        pElem.m_pRandomAccount = Find.FindChildComponentLabel(pInstance, "Account");
        pElem.m_pMenuBtn = Find.FindChildObject(pInstance, "MenuBtn");
        pElem.m_pHeartIcon = Find.FindChildObject(pInstance, "HeartIcon");
        pElem.m_pHeartCount = Find.FindChildComponentLabel(pInstance, "HeartCount");
        pElem.m_pLastJoinTime = Find.FindChildComponentLabel(pInstance, "LastTime");
        pElem.m_pTropi = Find.FindChildComponentSprite(pInstance, "Tropi");
        pElem.m_pIcon = Find.FindChildObject(pInstance, "Icon");

        return pElem;
    }

	/// <summary>
	/// Handles clicks: the screen-touch area, the menu's visit and delete buttons, the refresh
	/// button, a row's menu button and the tabs, checked in that order.
	/// </summary>
	public override void OnClick (GameObject over)
	{
        if (over == m_pScreenTouchBtn)
        {
            if (m_pMenuLayer.activeSelf)
            {
                m_pMenuLayer.SetActive(false);
                for (int i = 0; i < m_tElem.Count; i++)
                {
                    UIToggle pMenuToggle = m_tElem[i].m_pMenuBtn.GetComponent<UIToggle>();
                    if (pMenuToggle.value)
                    {
                        pMenuToggle.instantTween = true;
                        pMenuToggle.value = false;
                    }
                }
            }
        }
        else if (over == m_pVisitBtn)
        {
            // The focused row is found through the menu layer's parent, because opening a menu
            // moves the layer under that row's menu button. The friend is then looked up again by
            // serial, in case the list changed.
            Elem pFocus = GetElemFromMenuBtn(m_pMenuLayer.transform.parent.gameObject);
            if (null == pFocus)
            {
                Debug.LogWarning("if(null == pFocus)");
                return;
            }

            User pMy = m_pFW.GetMy();
            Friend pFriend = pMy.GetFriendFromUserSerial(pFocus.m_lUserSerial);
            if (null == pFriend)
            {
                Debug.LogWarning("if(null == pFriend)");
                return;
            }

            WebNetExtend pWebNet = m_pFW.GetWebNet();
            req_friend_visit_u_s s = req_friend_visit_u_s.GetInstance();
            s.m_pAccount = Preference.GetAccountId();
            s.m_pPassword = Preference.GetAccountPw();
            s.m_lFriendUserSerial = pFriend.m_lUserSerial;
            pWebNet.Send_req_friend_visit_u_s(s);
            UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

        }
        else if (over == m_pDeleteBtn)
        {
            Elem pFocus = GetElemFromMenuBtn(m_pMenuLayer.transform.parent.gameObject);
            if(null == pFocus)
            {
                Debug.LogWarning("if(null == pFocus)");
                return;
            }

            User pMy = m_pFW.GetMy();
            Friend pFriend = pMy.GetFriendFromUserSerial(pFocus.m_lUserSerial);
            if(null == pFriend)
            {
                Debug.LogWarning("if(null == pFriend)");
                return;
            }

            Text pText = m_pFW.GetText();
            // Nothing is sent until the user confirms. The OK delegate captures pFriend from this
            // click, and cancel only closes the box.
            m_pFW.PopMsgBox(pText.m_Text.REALLY_FRIEND_DELETE, MsgBoxUI.eBtnType.OK_AND_CANCEL, delegate
            {
                MsgBoxUI.ins.SetVisible(false);

                WebNetExtend pWebNet = m_pFW.GetWebNet();
                req_friend_delete_u_s s = req_friend_delete_u_s.GetInstance();
                s.m_pAccount = Preference.GetAccountId();
                s.m_pPassword = Preference.GetAccountPw();
                s.m_lFriendUserSerial = pFriend.m_lUserSerial;
                pWebNet.Send_req_friend_delete_u_s(s);
                UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
            }
            , delegate
            {
                MsgBoxUI.ins.SetVisible(false);
            });
        }
        else if (over == m_pRefreshBtn)
        {
            WebNetExtend pWebNet = m_pFW.GetWebNet();
            req_friend_list_u_s s = req_friend_list_u_s.GetInstance();
            s.m_pAccount = Preference.GetAccountId();
            s.m_pPassword = Preference.GetAccountPw();
            // The refresh button always asks for the first page. Its cooldown starts only if none
            // is already running.
            s.m_iOffset = 0;
            pWebNet.Send_req_friend_list_u_s(s);
            UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

            if (false == m_pRefreshTime.gameObject.activeSelf)
            {
                m_pRefreshTime.gameObject.SetActive(true);
                m_fLeftRefreshTime = REFRESH_SEC;
                m_pRefreshBtn.GetComponent<UIButton>().isEnabled = false;
            }
        }
        else
        {
            bool bIsMenuBtn = false;
            for (int i = 0; i < m_tElem.Count; i++)
            {
                Elem pElem = m_tElem[i];
                if (over == pElem.m_pMenuBtn)
                {

                    bIsMenuBtn = true;

                    UIToggle pMenuToggle = pElem.m_pMenuBtn.GetComponent<UIToggle>();
                    // When the clicked row's toggle reads on, the menu is hidden. Otherwise the
                    // layer is moved under this button at unit scale and zero offset, shown, and
                    // every other row's toggle is switched off, so at most one row has its menu
                    // open.
                    if (pMenuToggle.value)
                    {
                        Debug.Log("check!");
                        m_pMenuLayer.SetActive(false);
                    }
                    else
                    {
                        Debug.Log("un check!");
                        m_pMenuLayer.transform.parent = pElem.m_pMenuBtn.transform;
                        m_pMenuLayer.transform.localScale = Vector3.one;
                        m_pMenuLayer.transform.localPosition = Vector3.zero;
                        m_pMenuLayer.SetActive(true);
                        for (int j = 0; j < m_tElem.Count; j++)
                        {
                            if (i == j)
                            {
                                continue;
                            }

                            UIToggle pOtherMenuToggle = m_tElem[j].m_pMenuBtn.GetComponent<UIToggle>();
                            pOtherMenuToggle.instantTween = true;
                            pOtherMenuToggle.value = false;
                        }
                    }
                    break;
                }
            }

            // A click that hit no row's menu button is checked against the tabs. A matching tab
            // becomes the selected one and its list is requested.
            if (bIsMenuBtn == false)
            {
                for (int i = 0; i < m_tTab.Count; i++)
                {
                    if (over == m_tTab[i])
                    {
                        SetSelectTab(i);

                        UpdateContents();

                        break;
                    }
                }
            }
        }
	}

    /// <summary>
    /// The chosen tab's toggle is set on without animation, and each other tab is set off with
    /// animation. Each tab's ActiveTitle and DeactiveTitle children are swapped to match.
    /// </summary>
    public void SetSelectTab(int iIndex)
    {
        for (int i = 0; i < m_tTab.Count; i++)
        {
            GameObject pTab = m_tTab[i];
            UIToggle pToggle = pTab.GetComponent<UIToggle>();

            if (iIndex == i)
            {
                pToggle.instantTween = true;
                pToggle.Set(true, true);

                Find.FindChildObject(pTab, "ActiveTitle").SetActive(true);
                Find.FindChildObject(pTab, "DeactiveTitle").SetActive(false);
            }
            else
            {
                pToggle.instantTween = false;
                pToggle.Set(false, true);

                Find.FindChildObject(pTab, "ActiveTitle").SetActive(false);
                Find.FindChildObject(pTab, "DeactiveTitle").SetActive(true);
            }
        }
    }

    /// <summary>
    /// Returns the index of the first tab whose toggle is on, or define.INVALID_VALUE when none is
    /// on. UpdateContents relies on this to pick the request.
    /// </summary>
    public int GetSelectedTab()
    {
        for (int i = 0; i < m_tTab.Count; i++)
        {
            GameObject pTab = m_tTab[i];
            UIToggle pToggle = pTab.GetComponent<UIToggle>();

            if (pToggle.value)
            {
                return i;
            }
        }

        return define.INVALID_VALUE;
    }

	protected override void OnVisible (bool Is)
	{
        if (Is)
        {

        }
	}

    /// <summary>
    /// Only group 1 messages are handled, and any other group is ignored. Message numbers without a
    /// case here do nothing.
    /// </summary>
    public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
    {
        if (bGroup != 1)
        {
            return;
        }

        switch (bMsg)
        {
            case 43:
                Refresh();
                RefreshOriginalScrollViewPos();
                break;
            case 45:
                {
                    res_friend_list_s_u s = pRes as res_friend_list_s_u;
                    if (s.m_eRes == define.eResult.SUCCESS)
                    {
                        Refresh();

                        if (s.m_iOffset == 0)
                        {
                            RefreshOriginalScrollViewPos();
                            RefreshOriginalScrollViewPos();
                        }
                    }
                    m_IsRequesting = false;
                }
                break;
            case 47:
                // Message 47 hides the wait overlay and rebuilds the rows from the current friend
                // data.
                UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                Refresh();
                break;
            case 49:
                {
                    res_friend_visit_s_u r = pRes as res_friend_visit_s_u;
                    if (r.m_eRes == define.eResult.SUCCESS)
                    {
                        Friend pFriend = m_pFW.GetMy().GetFriendFromUserSerial(r.m_lFriendUserSerial);
                        // When the visit result has no baby, the wait overlay is hidden and a
                        // message naming the friend is shown, and the screen is not changed.
                        if (r.m_bIsExistBaby == 0)
                        {
                            UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                            Text pText = m_pFW.GetText();
                            string pMsg = pText.GetParamString(pText.m_Text.FRIEND_NOT_EXIST_BABY, pFriend.m_pNickName);
                            m_pFW.PopMsgBox(pMsg, MsgBoxUI.eBtnType.OK, delegate
                            {
                                MsgBoxUI.ins.SetVisible(false);
                            }, null);
                        }
                        else
                        {
                            // Enters visit mode and loads a baby from the visit profile's sex and
                            // costume, with the friend's level. The baby stays hidden while the
                            // scene is switched.
                            m_pFW.SetFriendVisitMode(true);
                            FriendVisit pVisit = m_pFW.GetFriendVisit();

                            BabyProfile pProfile = pVisit.GetBabyProfile();
                            int iLevel = pFriend.m_bLv;
                            m_pFW.LoadBaby(pProfile.m_eSex, iLevel, pProfile.m_iEquipCostume);
                            m_pFW.VisibleBaby(false);

                            {
                                DelaySequence pSeq = m_pFW.GetDelaySequence();

                                // The first queued entry runs the fade and hides the main room,
                                // the friend UI and the rooms. Its other delegate sets up the
                                // living-room UI on the "Hide" layer and starts the idle loop. The
                                // wait overlay is hidden only from the fade's callback.
                                pSeq.Add(0, 0.5f,
                                delegate
                                {
                                    FadeUI pFade = UiMgr.ins.Get(eUI.FadeUI) as FadeUI;
                                    pFade.StartFade(1, delegate
                                    {
                                        UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                                    });
                                    pFade.UpdateContents();
                                    pFade.SetVisible(true);

                                    UiMgr.ins.SetVisible(eUI.MainRoomSceneUI, false);
                                    UiMgr.ins.SetVisible(eUI.FriendUI, false);

                                    m_pFW.VisibleRooms(false);
                                }, null,
                                delegate
                                {
                                    LivingRoomSceneUI pSceneUI = UiMgr.ins.Get(eUI.LivingRoomSceneUI) as LivingRoomSceneUI;
                                    pSceneUI.UpdateContents();
                                    pSceneUI.ForceMenusBtnToggle(false);
                                    pSceneUI.SetVisible(true);

                                    Func.ChangeLayer(pSceneUI.gameObject, LayerMask.NameToLayer("Hide"));

                                    m_pFW.GetBaby().GetContainer().GetComponent<Animation>().enabled = false;
                                    m_pFW.GetBaby().GetContainer().GetComponent<Animation>().enabled = true;
                                    m_pFW.PlayLoopSequenceAni(define.eAni.IDLE_0, true, 65535, null);
                                });

                                // The second queued entry only moves the living-room UI back to
                                // the "UI" layer, making it visible after the set-up above.
                                pSeq.Add(0, 0.5f, null, null,
                                delegate
                                {
                                    LivingRoomSceneUI pSceneUI = UiMgr.ins.Get(eUI.LivingRoomSceneUI) as LivingRoomSceneUI;
                                    Func.ChangeLayer(pSceneUI.gameObject, LayerMask.NameToLayer("UI"));
                                });
                            }
                        }
                    }
                    else
                    {
                        // For any unsuccessful visit result, only the wait overlay is hidden.
                        UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                    }
                }
                break;
        }
    }
}
