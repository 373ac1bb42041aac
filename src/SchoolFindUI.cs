/*
 * Shows a scrolling list of schools from the server, either a tab-selected list or the results of
 * a name search, and opens a school's detail screen when a row is clicked. A tab click or
 * UpdateContents sends a first-page list request, and the find button sends a first-page name
 * search and enables find mode. OnUpdate asks for the next page when the scroll bar reaches its
 * end, choosing the request by m_IsFindMode and using m_IsRequesting so only one page request is
 * pending at a time. OnRecv hides the wait screen, rebuilds rows from the shared SCHOOL_LIST save
 * data and clears m_IsRequesting. Rows are cloned from a hidden template on demand, reused across
 * refreshes, and hidden when surplus. Init must run first, because every other method uses the
 * widgets it looks up.
 */
using UnityEngine;
using System.Collections.Generic;

public class SchoolFindUI : UI
{
    /// <summary>
    /// Each value's number is the index of its tab in m_tFindTab and is sent to the server as a
    /// byte; NUM_OF_FINDMODE stands for "no tab selected".
    /// </summary>
    public enum eFindMode
    {
        VS = 0,
        COIN,
        MEDAL,

        NUM_OF_FINDMODE,
    }

    private UIScrollBar m_pScrollBar;
    private UIInput m_pNameInput;
    private GameObject m_pFindBtn;
    private UILabel m_pFindResult;
    /// <summary>
    /// Holds the tabs in the order e_1, e_2, …, so list index i matches eFindMode value i.
    /// </summary>
    private List<GameObject> m_tFindTab = new List<GameObject>();

    private UITable m_pTable;
    private GameObject m_pElemSrc;
    private GameObject m_pScrollView;
    /// <summary>
    /// Row pool that only grows; a refresh fills rows from index 0 and hides every row past the
    /// last one used.
    /// </summary>
    private List<Elem> m_tElem = new List<Elem>();

    /// <summary>
    /// True after a name search is sent, and false after any reset, tab change or empty submit. It
    /// decides which request OnUpdate pages with and what UpdateContents does.
    /// </summary>
    private bool m_IsFindMode;
    /// <summary>
    /// Set only by OnUpdate's next-page requests and cleared by either response in OnRecv, whatever
    /// its result, so that a scroll bar resting at its end does not send a request every frame.
    /// </summary>
    private bool m_IsRequesting;
    // The searched name, kept for the next pages after the field is cleared.
    private string m_pFindNickName = string.Empty;

    /// <summary>
    /// Both are captured in Init from the unscrolled view so RefreshOriginalScrollViewPos can put
    /// the list back at its top.
    /// </summary>
    private Vector3 m_OriginalScrollViewLPos = Vector3.zero;
    private Vector2 m_fScrollViewPanelOffset = Vector2.zero;

    /// <summary>
    /// Widgets of one cloned row, plus the serial of the school it currently shows, which is -1
    /// until the row is first filled.
    /// </summary>
    private class Elem
    {
        public GameObject m_pContainer;
        public UISprite m_pEmblem;
        public UILabel m_pName;
        public UILabel m_pMemberCount;
        public UILabel m_pVs;
        public UILabel m_pCoin;
        public List<GameObject> m_tMedal = new List<GameObject>();
        public long m_lSchoolSerial = -1;
    }

    public override void Init ()
    {
        base.Init();

        m_pScrollBar = Find.FindChildComponentScrollBar(gameObject, "Scroll Bar");
        m_pNameInput = Find.FindChildComponentInput(gameObject, "FindInput");
        m_pFindBtn = Find.FindChildObject(gameObject, "FindBtn");
        m_pFindResult = Find.FindChildComponentLabel(gameObject, "FindResult");
        // The "no result" label stays hidden until a name search comes back empty.
        m_pFindResult.gameObject.SetActive(false);

        m_pScrollView = Find.FindChildObject(gameObject, "ScrollView");
        m_OriginalScrollViewLPos = m_pScrollView.transform.localPosition;
        m_fScrollViewPanelOffset = m_pScrollView.GetComponent<UIPanel>().clipOffset;

        m_pTable = Find.FindChildComponentTable(gameObject, "Table");
        m_pElemSrc = Find.FindChildObject(m_pTable.gameObject, "Elem");
        // The template stays inactive so it never shows as a row; CreateElem switches it on only
        // around cloning.
        m_pElemSrc.SetActive(false);
        
        {
            GameObject o = Find.FindChildObject(gameObject, "Tabs");
            // Collects tabs named e_1, e_2, … until the first missing name, so a gap in the
            // numbering ends the list there.
            for(int i=1; ; ++i)
            {
                GameObject e = Find.FindChildObject(o, "e_" + i);
                if(null==e)
                    break;

                m_tFindTab.Add(e);
            }
        }
    }

    public override void ResetContents()
    {
        // Returns the view to the top, leaves find mode and clears the busy flag. The selected tab
        // is left as it was.
        RefreshOriginalScrollViewPos();

        m_IsFindMode = false;
        m_pFindResult.gameObject.SetActive(false);
        m_pNameInput.value = string.Empty;
        m_IsRequesting = false;
    }
    
    public void SetSelectedFindTab(eFindMode e)
    {
        m_IsFindMode = false;
        m_pNameInput.value = string.Empty;

        for(int i=0; i<m_tFindTab.Count; ++i)
        {
            GameObject o = m_tFindTab[i];
            UIToggle t = o.GetComponent<UIToggle>();
            // instantTween makes the toggle switch at once, without its transition animation.
            t.instantTween = true;

            // Each tab is set on or off and shows either its ActiveTitle or its DeactiveTitle
            // child to match.
            if(e==(eFindMode)i)
            {
                t.Set(true, true);
                Find.FindChildObject(o, "ActiveTitle").SetActive(true);
                Find.FindChildObject(o, "DeactiveTitle").SetActive(false);
            }
            else
            {
                t.Set(false, true);
                Find.FindChildObject(o, "ActiveTitle").SetActive(false);
                Find.FindChildObject(o, "DeactiveTitle").SetActive(true);
            }
        }
    }

    private eFindMode GetSelectedFindTab()
    {
        // Returns the index of the first toggle that is on, or NUM_OF_FINDMODE if no toggle is on;
        // callers treat that value as "do nothing".
        for(int i=0; i<m_tFindTab.Count; ++i)
        {
            GameObject o = m_tFindTab[i];
            UIToggle t = o.GetComponent<UIToggle>();
            if(t.value)
                return (eFindMode)i;
        }

        return eFindMode.NUM_OF_FINDMODE;
    }

    protected override void OnUpdate(float dt)
    {
        // Keeps the bar almost fully transparent every frame; its value is still read below.
        m_pScrollBar.alpha = 0.001f;
        // A value of 1 means the list is scrolled to its end, which starts a request for the next
        // page.
        if(m_pScrollBar.value>=1.0f)
        {
            if(m_IsFindMode)
            {
                SchoolList pSchoolList = (SchoolList)m_pFW.GetSave(define.eSave.SCHOOL_LIST);
                if(pSchoolList.IsExistNextNickNameListFromServer())
                {
                    // The check comes after the "more pages" test, so the flag only blocks while
                    // another page really exists; it stays set until OnRecv clears it.
                    if(m_IsRequesting)
                        return;

                    m_IsRequesting = true;
                    
                    WebNetExtend pWebNet = m_pFW.GetWebNet();
                    req_school_find_from_nickname_u_s pProtocol = req_school_find_from_nickname_u_s.GetInstance();
                    pProtocol.m_pAccount = Preference.GetAccountId();
                    pProtocol.m_pPassword = Preference.GetAccountPw();
                    // Uses the stored search name, because OnClick clears the input field once the
                    // first search is sent.
                    pProtocol.m_pNickName = m_pFindNickName;
                    // The offset comes from the save data, which tracks how many results have
                    // already been received.
                    pProtocol.m_iOffset = pSchoolList.GetNextNickNameFindOffset();
                    pWebNet.Send_req_school_find_from_nickname_u_s(pProtocol);

                    UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
                }
            }
            else
            {
                SchoolList pSchoolList = (SchoolList)m_pFW.GetSave(define.eSave.SCHOOL_LIST);
                if(pSchoolList.IsExistNextSchoolListFromServer())
                {
                    if(m_IsRequesting)
                        return;

                    m_IsRequesting = true;

                    WebNetExtend pWebNet = m_pFW.GetWebNet();
                    req_school_list_u_s pProtocol = req_school_list_u_s.GetInstance();
                    pProtocol.m_pAccount = Preference.GetAccountId();
                    pProtocol.m_pPassword = Preference.GetAccountPw();
                    // Only the account and offset are set for a later page of the regular list.
                    pProtocol.m_iOffset = pSchoolList.GetNextOffset();
                    pWebNet.Send_req_school_list_u_s(pProtocol);

                    UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
                }
            }
        }
    }

    public void RefreshOriginalScrollViewPos()
    {
        // A running SpringPanel would keep moving the panel after the reset, so it is disabled
        // first.
        SpringPanel pSpring = m_pScrollView.GetComponent<SpringPanel>();
        if(null!=pSpring)
        {
            if(pSpring.enabled==true)
                pSpring.enabled = false;
        }
        // Position and clip offset are restored together so the content and its clipping area stay
        // aligned at the top.
        m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
        m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;
        m_pScrollBar.value = 0;
    }

    public override void UpdateContents()
    {
        base.UpdateContents();

        SchoolList pSchoolList = (SchoolList)m_pFW.GetSave(define.eSave.SCHOOL_LIST);
        
        // In find mode no request is sent; the method only shows or hides the empty-result label
        // by the list count.
        if(m_IsFindMode)
        {
            if(pSchoolList.GetCount()<=0)
            {
                m_pFindResult.gameObject.SetActive(true);
            }
            else
            {
                m_pFindResult.gameObject.SetActive(false);
            }
        }
        else
        {
            eFindMode ePressedMode = GetSelectedFindTab();
            // With no tab selected the method returns without a request and without the wait
            // screen.
            if(ePressedMode==eFindMode.NUM_OF_FINDMODE)
                return;

            WebNetExtend pWebNet = m_pFW.GetWebNet();
            req_school_list_u_s pProtocol = req_school_list_u_s.GetInstance();
            pProtocol.m_pAccount = Preference.GetAccountId();
            pProtocol.m_pPassword = Preference.GetAccountPw();
            pProtocol.m_bFindMode = (byte)ePressedMode;
            // Offset 0 asks for the first page, and OnRecv resets the scroll position when it sees
            // that offset returned.
            pProtocol.m_iOffset = 0;
            pWebNet.Send_req_school_list_u_s(pProtocol);

            UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
        }
    }
    /// <summary>
    /// Fills pooled rows from the regular school list. Row i takes entry i, and new rows are cloned
    /// only when the pool is too short. For example, 3 schools with 5 pooled rows fill rows 0 to 2
    /// and hide rows 3 and 4.
    /// </summary>
    private void RefreshSchoolList()
    {
        Text pText = m_pFW.GetText();
        EmblemTable pEmblemTbl = (EmblemTable)m_pFW.GetSave(define.eSave.EMBLEM);
        SchoolList pSchoolList = (SchoolList)m_pFW.GetSave(define.eSave.SCHOOL_LIST);

        int i = 0;
        for(int j=0; j<pSchoolList.GetCount(); ++j)
        {
            SchoolHeader pSchoolHeader = pSchoolList.Get(j);

            if(i>=m_tElem.Count)
                m_tElem.Add(CreateElem(m_pTable.gameObject, "e_" + i));
            Elem pElem = m_tElem[i++];
            pElem.m_pContainer.SetActive(true);

            EmblemTable.Profile pProfile = pEmblemTbl.GetProfile(pSchoolHeader.m_bEmblemCode);
            pElem.m_pEmblem.spriteName = pProfile.icon;

            pElem.m_pName.text = pSchoolHeader.m_pNickName;
            // Shows the count against the fixed maximum, for example a count of 12 shows as "12/"
            // followed by MAX_SCHOOL_MEMBER.
            pElem.m_pMemberCount.text = pSchoolHeader.m_bMemberCount.ToString() + "/" + define.MAX_SCHOOL_MEMBER;
            // Wins and losses are each followed by their localized suffix, with a space between
            // the two parts.
            pElem.m_pVs.text = pSchoolHeader.m_sWin.ToString() + pText.m_Text.WIN + " " + pSchoolHeader.m_sLose + pText.m_Text.LOSE;
            
            pElem.m_pCoin.text = Func.GetCommaNumber(pSchoolHeader.m_lTotalCoin);

            pElem.m_lSchoolSerial = pSchoolHeader.m_lSchoolSerial;

            // The first three medal slots each show their count only when that count is above
            // zero, otherwise the slot is hidden; the template needs at least three medal
            // children.
            GameObject o = pElem.m_tMedal[0];
            if(pSchoolHeader.m_s1NoCount>0)
            {
                o.SetActive(true);
                UILabel l = Find.FindChildComponentLabel(o, "Count");
                l.text = pSchoolHeader.m_s1NoCount.ToString();
            }
            else
            {
                o.SetActive(false);
            }

            o = pElem.m_tMedal[1];
            if(pSchoolHeader.m_s2NoCount>0)
            {
                o.SetActive(true);
                UILabel l = Find.FindChildComponentLabel(o, "Count");
                l.text = pSchoolHeader.m_s2NoCount.ToString();
            }
            else
            {
                o.SetActive(false);
            }

            o = pElem.m_tMedal[2];
            if(pSchoolHeader.m_s3NoCount>0)
            {
                o.SetActive(true);
                UILabel l = Find.FindChildComponentLabel(o, "Count");
                l.text = pSchoolHeader.m_s3NoCount.ToString();
            }
            else
            {
                o.SetActive(false);
            }
        }
        if(i<m_tElem.Count)
        {
            for(int j=i; j<m_tElem.Count; ++j)
            {
                Elem pElem = m_tElem[j];
                if(pElem.m_pContainer.activeSelf==true)
                    pElem.m_pContainer.SetActive(false);
            }
        }

        // Asks the table to lay out the visible rows again.
        m_pTable.repositionNow = true;

        // Pulling the value back below 1 means OnUpdate does not see the end of the list again
        // until the user scrolls there.
        if(m_pScrollBar.value>=1.0f)
            m_pScrollBar.value = 0.99f;
    }

    /// <summary>
    /// Works like RefreshSchoolList but reads the name-search results and skips the player's own
    /// school. Because i counts only rows that are shown, a skipped entry leaves no gap: 4 results
    /// with one of them the player's own school fill 3 rows.
    /// </summary>
    private void RefreshSchoolFindList()
    {
        User pUser = m_pFW.GetMy();
        Text pText = m_pFW.GetText();
        EmblemTable pEmblemTbl = (EmblemTable)m_pFW.GetSave(define.eSave.EMBLEM);
        SchoolList pSchoolList = (SchoolList)m_pFW.GetSave(define.eSave.SCHOOL_LIST);

        int i = 0;
        for(int j=0; j<pSchoolList.GetNickNameFindCount(); ++j)
        {
            SchoolHeader pSchoolHeader = pSchoolList.GetNickNameFind(j);

            if(pSchoolHeader.m_lSchoolSerial==pUser.GetSchoolSerial())
                continue;

            if(i>=m_tElem.Count)
                m_tElem.Add(CreateElem(m_pTable.gameObject, "e_" + i));
            Elem pElem = m_tElem[i++];
            pElem.m_pContainer.SetActive(true);

            EmblemTable.Profile pProfile = pEmblemTbl.GetProfile(pSchoolHeader.m_bEmblemCode);
            pElem.m_pEmblem.spriteName = pProfile.icon;

            pElem.m_pName.text = pSchoolHeader.m_pNickName;
            pElem.m_pMemberCount.text = pSchoolHeader.m_bMemberCount.ToString() + "/" + define.MAX_SCHOOL_MEMBER;
            pElem.m_pVs.text = pSchoolHeader.m_sWin.ToString() + pText.m_Text.WIN + " " + pSchoolHeader.m_sLose + pText.m_Text.LOSE;
            
            pElem.m_pCoin.text = Func.GetCommaNumber(pSchoolHeader.m_lTotalCoin);

            pElem.m_lSchoolSerial = pSchoolHeader.m_lSchoolSerial;

            GameObject o = pElem.m_tMedal[0];
            if(pSchoolHeader.m_s1NoCount>0)
            {
                o.SetActive(true);
                UILabel l = Find.FindChildComponentLabel(o, "Count");
                l.text = pSchoolHeader.m_s1NoCount.ToString();
            }
            else
            {
                o.SetActive(false);
            }

            o = pElem.m_tMedal[1];
            if(pSchoolHeader.m_s2NoCount>0)
            {
                o.SetActive(true);
                UILabel l = Find.FindChildComponentLabel(o, "Count");
                l.text = pSchoolHeader.m_s2NoCount.ToString();
            }
            else
            {
                o.SetActive(false);
            }

            o = pElem.m_tMedal[2];
            if(pSchoolHeader.m_s3NoCount>0)
            {
                o.SetActive(true);
                UILabel l = Find.FindChildComponentLabel(o, "Count");
                l.text = pSchoolHeader.m_s3NoCount.ToString();
            }
            else
            {
                o.SetActive(false);
            }
        }
        if(i<m_tElem.Count)
        {
            for(int j=i; j<m_tElem.Count; ++j)
            {
                Elem pElem = m_tElem[j];
                if(pElem.m_pContainer.activeSelf==true)
                    pElem.m_pContainer.SetActive(false);
            }
        }

        m_pTable.repositionNow = true;

        if(m_pScrollBar.value>=1.0f)
            m_pScrollBar.value = 0.99f;
    }

    private Elem CreateElem(GameObject pParent, string pName)
    {
        // Activating the template before cloning makes the clone start active; the template is
        // then hidden again.
        m_pElemSrc.SetActive(true);
        GameObject clone = (GameObject)GameObject.Instantiate(m_pElemSrc);
        m_pElemSrc.SetActive(false);

        // Assigning transform.parent keeps the world pose, so the local values are saved first and
        // restored afterwards to keep the template's local layout under the new parent.
        Vector3 v = clone.transform.localPosition;
        Quaternion q = clone.transform.localRotation;
        Vector3 s = clone.transform.localScale;
        clone.transform.parent = pParent.transform;
        clone.transform.localPosition = v;
        clone.transform.localRotation = q;
        clone.transform.localScale = s;

        // The name follows the pool index, so the first row is e_0.
        clone.name = pName;

        Elem pElem = new Elem();
        pElem.m_pContainer = clone;
        pElem.m_pEmblem = Find.FindChildComponentSprite(clone, "Emblem");
        pElem.m_pName = Find.FindChildComponentLabel(clone, "Name");
        pElem.m_pMemberCount = Find.FindChildComponentLabel(clone, "MemberCount");
        pElem.m_pVs = Find.FindChildComponentLabel(clone, "Vs");
        pElem.m_pCoin = Find.FindChildComponentLabel(clone, "Coin");

        {
            GameObject o = Find.FindChildObject(clone, "MedalLayer");
            // Medal slots are collected as e_1, e_2, … until the first missing name, and
            // RefreshSchoolList reads slots 0 to 2.
            for(int i=1; ; ++i)
            {
                GameObject e = Find.FindChildObject(o, "e_" + i);
                if(null==e)
                    break;

                pElem.m_tMedal.Add(e);
            }
        }
        
        return pElem;
    }

    public override void OnClick(GameObject over)
    {
        if(over==m_pFindBtn)
        {
            Text pText = m_pFW.GetText();

            // Surrounding spaces are trimmed before the length check, so a name padded with spaces
            // is measured without them.
            string nick = m_pNameInput.value.Trim();

            if(nick.Length<define.MIN_SCHOOL_NICKNAME_LEN || nick.Length>define.MAX_SCHOOL_NICKNAME_LEN)
            {
                // A name outside the allowed length only opens a message box, whose OK button just
                // closes it; no request is sent.
                m_pFW.PopMsgBox(pText.m_Text.INVALID_NAME, MsgBoxUI.eBtnType.OK, delegate() { MsgBoxUI.ins.SetVisible(false); }, null);
                return;
            }
            eFindMode ePressedMode = GetSelectedFindTab();
            // With no tab selected the search is dropped silently, and find mode is not set.
            if(ePressedMode==eFindMode.NUM_OF_FINDMODE)
                return;

            WebNetExtend pWebNet = m_pFW.GetWebNet();
            req_school_find_from_nickname_u_s pProtocol = req_school_find_from_nickname_u_s.GetInstance();
            pProtocol.m_pAccount = Preference.GetAccountId();
            pProtocol.m_pPassword = Preference.GetAccountPw();
            // The first page of a search carries the selected tab's mode and offset 0; later pages
            // from OnUpdate set only the name and offset.
            pProtocol.m_bFindMode = (byte)ePressedMode;
            pProtocol.m_pNickName = nick;
            pProtocol.m_iOffset = 0;
            pWebNet.Send_req_school_find_from_nickname_u_s(pProtocol);

            UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

            // The field is cleared once the search has been sent; scrolling to the end now pages
            // through the results of this name.
            m_pNameInput.value = string.Empty;
            m_pFindNickName = nick;
            m_IsFindMode = true;
            return;
        }

        for(int i=0; i<m_tFindTab.Count; ++i)
        {
            GameObject o = m_tFindTab[i];
            if(over==o)
            {
                // SetSelectedFindTab turns find mode off, so the UpdateContents call that follows
                // sends a regular list request for the new tab.
                SetSelectedFindTab((eFindMode)i);
                UpdateContents();
                return;
            }
        }

        for(int i=0; i<m_tElem.Count; ++i)
        {
            Elem o = m_tElem[i];
            if(over==o.m_pContainer)
            {
                // The detail screen is reset before it gets the clicked row's serial and is
                // refreshed after it, then it replaces this screen.
                SchoolInfoUI pUI = (SchoolInfoUI)UiMgr.ins.Get(eUI.SchoolInfoUI);

                pUI.ResetContents();
                pUI.ShowBackBtn(true);
                pUI.SetSelectedSchoolSerial(o.m_lSchoolSerial);
                pUI.UpdateContents();
                pUI.SetVisible(true);
                SetVisible(false);

                return;
            }
        }
    }

    public override void OnSubmit(GameObject over, string text)
    {
        // Submitting an empty field leaves find mode and redraws the regular list from the cached
        // save data, without sending a request.
        if(over==m_pNameInput.gameObject && text.Length<=0)
        {
            RefreshSchoolList();

            m_IsFindMode = false;
            m_pFindResult.gameObject.SetActive(false);
        }
    }

    protected override void OnVisible(bool Is)
    {
        if(Is==false)
        {
            // The input is cleared whenever the screen is hidden, for example when a row opens the
            // detail screen.
            m_pNameInput.value = string.Empty;
        }
    }

    public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
    {
        // Only responses in the GAME group are handled here.
        if ((byte)define.eGroup.GAME != bGroup)
            return;
        switch(bMsg)
        {
            case prot.ru.game.PROT_RES_SCHOOL_LIST:
                // The wait screen is hidden whatever the response result is.
                UiMgr.ins.SetVisible(eUI.NetWaitUI, false);

                res_school_list_s_u pSchoolList = (res_school_list_s_u)pRes;
                if(0==pSchoolList.m_eRes)
                {
                    RefreshSchoolList();

                    // Offset 0 means a first page, so the view goes back to the top; later pages
                    // keep the scroll position so the new rows appear below the current ones.
                    if(0==pSchoolList.m_iOffset)
                    {
                        RefreshOriginalScrollViewPos();
                    }

                    m_pFindResult.gameObject.SetActive(false);
                }

                // Cleared even on failure, so a later scroll to the end can send the request
                // again.
                m_IsRequesting = false;
                break;

            case prot.ru.game.PROT_RES_SCHOOL_FIND_FROM_NICKNAME:
                UiMgr.ins.SetVisible(eUI.NetWaitUI, false);

                res_school_find_from_nickname_s_u pFindSchool = (res_school_find_from_nickname_s_u)pRes;
                if(0==pFindSchool.m_eRes)
                {
                    SchoolList pSchoolList2 = (SchoolList)m_pFW.GetSave(define.eSave.SCHOOL_LIST);
                    // When results exist, the scroll position is reset and the rows are rebuilt
                    // from the search results.
                    if(pSchoolList2.GetNickNameFindCount()>0)
                    {
                        RefreshOriginalScrollViewPos();
                        RefreshSchoolFindList();

                        m_pFindResult.gameObject.SetActive(false);
                    }
                    else
                    {
                        // When there are no results, every row is hidden and only the empty-result
                        // label is shown.
                        for(int i=0; i<m_tElem.Count; ++i)
                        {
                            Elem pElem = m_tElem[i];
                            if(pElem.m_pContainer.activeSelf==true)
                                pElem.m_pContainer.SetActive(false);
                        }

                        m_pFindResult.gameObject.SetActive(true);
                    }
                }

                // As with the list response, the flag is cleared whatever the result is, so paging
                // can continue.
                m_IsRequesting = false;
                break;
        }
    }
}
