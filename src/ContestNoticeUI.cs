/*
 * Drives a contest notice screen. It asks the server for contest data for the selected grade tab,
 * then fills labels for this month's subject and three schedule ranges, last month's subject and
 * ranking, and a reward list. Init must run first, because it caches the child objects, the scroll
 * views' starting positions and the tab list that the other methods read. UpdateContents and tab
 * clicks send the same request and show a wait screen. OnRecv hides the wait screen and passes a
 * successful reply to Refresh. Ranking and reward rows are cloned on demand from hidden templates
 * into pools and reused across refreshes, with surplus rows hidden.
 */
using UnityEngine;

public class ContestNoticeUI : UI
{
    /// <summary>
    /// Pair of labels showing a month number and a quoted subject name; one instance serves the
    /// current month panel under Layer3 and the other the previous month panel under Layer2.
    /// </summary>
    class Subject
    {
        public UILabel m_pMonth;
        public UILabel m_pSubject;
    }
    /// <summary>
    /// One tab under Tabs; its UIToggle state decides selection, and exactly one of the two title
    /// labels is shown to match it.
    /// </summary>
    class MainTab
    {
        public GameObject m_pContainer;
        public UILabel m_pActiveTitle;
        public UILabel m_pDeactiveTitle;
    }
    GameObject m_pCloseBtn = null;
    /// <summary>
    /// Schedule labels filled by Refresh; Date1 and Date2 each show a start and an end, with the
    /// end taken from the next range's start minus one minute, while Date3 shows only a start.
    /// </summary>
    UILabel m_pDate1;
    UILabel m_pDate2;
    UILabel m_pDate3;
    Subject m_pRightSubject = new Subject();
    Subject m_pLeftSubject = new Subject();
    /// <summary>
    /// Tabs in discovery order; a tab's list index is the value sent to the server as the contest
    /// grade.
    /// </summary>
    System.Collections.Generic.List<MainTab> m_tTab = new System.Collections.Generic.List<MainTab>();
    GameObject m_pNoResult = null;
    GameObject m_pNoResult2 = null;
    GameObject m_pScrollView = null;
    GameObject m_pElemSrc = null;
    UITable m_pTable = null;
    Vector3 m_OriginalScrollViewLPos = Vector3.zero; // 로곡성 우 창 스크롤 뷰 로컬 좌표 원래 위치
    Vector2 m_fScrollViewPanelOffset = Vector2.zero; // 스크롤 뷰 원래 Panel Clip Offset, 뒤로 가기 버튼 누르면 리스트 제대로 Refresh 안되는 문제 해결용
    /// <summary>
    /// Pooled ranking row; instances are made by CreateElem and are only hidden, never destroyed.
    /// </summary>
    class RankElem
    {
        public GameObject m_pContainer = null;
        public UILabel m_pName = null;
        public UILabel m_pNo = null;
        public UILabel m_pSchoolName = null;
    }
    /// <summary>
    /// Ranking row pool; its length is the largest result count seen so far, and rows beyond the
    /// current result are inactive.
    /// </summary>
    System.Collections.Generic.List<RankElem> m_tRankElem = new System.Collections.Generic.List<RankElem>();
    Vector3 m_RewardOriginalScrollViewLPos = Vector3.zero; // 로곡성 좌 창 스크롤 뷰(보상 하단부) 로컬 좌표 원래 위치
    Vector2 m_fRewardScrollViewPanelOffset = Vector2.zero; // 보상 하단 스크롤 뷰 원래 Panel Clip Offset
    GameObject m_pRewardScrollView = null;
    GameObject m_pRewardElemSrc = null;
    UITable m_pRewardTable = null;
    /// <summary>
    /// Pooled reward row wrapping a single description label, made by CreateRewardElem.
    /// </summary>
    class RewardElem
    {
        public GameObject m_pContainer = null;
        public UILabel m_pDesc = null;
    }
    System.Collections.Generic.List<RewardElem> m_tRewardElem = new System.Collections.Generic.List<RewardElem>();
    GameObject m_pIOSText = null;
    GameObject m_pAndroidText = null;
    GameObject m_pMaintitle = null;
    public override void Init()
    {
        base.Init();
        m_pCloseBtn = Find.FindChildObject(gameObject, "CloseBtn");

        GameObject pLayer3 = Find.FindChildObject(gameObject, "Layer3");
        m_pDate1 = Find.FindChildComponentLabel(pLayer3, "Date1");
        m_pDate2 = Find.FindChildComponentLabel(pLayer3, "Date2");
        m_pDate3 = Find.FindChildComponentLabel(pLayer3, "Date3");
        m_pRightSubject.m_pMonth = Find.FindChildComponentLabel(pLayer3, "Month");
        m_pRightSubject.m_pSubject = Find.FindChildComponentLabel(pLayer3, "Subject");

        GameObject pLayer2 = Find.FindChildObject(gameObject, "Layer2");
        m_pLeftSubject.m_pMonth = Find.FindChildComponentLabel(pLayer2, "Month");
        m_pLeftSubject.m_pSubject = Find.FindChildComponentLabel(pLayer2, "Subject");
        m_pNoResult = Find.FindChildObject(pLayer2, "NoResult");
        m_pNoResult2 = Find.FindChildObject(pLayer2, "NoResult2");
        m_pScrollView = Find.FindChildObject(pLayer2, "ScrollView");
        // The starting local position and clip offset are captured here, before any scrolling, so
        // RefreshOriginalScrollViewPos can return to them later.
        m_OriginalScrollViewLPos = m_pScrollView.transform.localPosition;
        m_fScrollViewPanelOffset = m_pScrollView.GetComponent<UIPanel>().clipOffset;
        m_pTable = Find.FindChildComponentTable(pLayer2, "Table");
        m_pElemSrc = Find.FindChildObject(m_pTable.gameObject, "Elem");
        // The template row is hidden so it never shows as a data row; CreateElem clones it when
        // the pool needs more rows.
        m_pElemSrc.SetActive(false);

        m_pRewardScrollView = Find.FindChildObject(gameObject, "RewardScrollView");
        m_RewardOriginalScrollViewLPos = m_pRewardScrollView.transform.localPosition;
        m_fRewardScrollViewPanelOffset = m_pRewardScrollView.GetComponent<UIPanel>().clipOffset;
        m_pRewardTable = Find.FindChildComponentTable(m_pRewardScrollView, "Table");
        m_pRewardElemSrc = Find.FindChildObject(m_pRewardScrollView, "Elem");
        m_pRewardElemSrc.SetActive(false);

        GameObject pTabs = Find.FindChildObject(gameObject, "Tabs");
        // Tabs are named e_1, e_2 and so on, and the loop stops at the first missing number, so
        // e_1 becomes index 0 and a gap in the numbering ends the list early.
        for (int i = 1; ; i++)
        {
            GameObject pTab = Find.FindChildObject(pTabs, "e_" + i);
            if (null == pTab)
                break;
            MainTab tab = new MainTab();
            tab.m_pContainer = pTab;
            tab.m_pActiveTitle = Find.FindChildComponentLabel(pTab, "ActiveTitle");
            tab.m_pDeactiveTitle = Find.FindChildComponentLabel(pTab, "DeactiveTitle");
            m_tTab.Add(tab);
        }

        m_pMaintitle = Find.FindChildObject(gameObject, "MainTitle");
        m_pIOSText = Find.FindChildObject(gameObject, "IOSText");
        m_pAndroidText = Find.FindChildObject(gameObject, "AndroidText");

        // Only IOSText is hidden here; AndroidText and MainTitle are looked up but keep their
        // scene state.
        m_pIOSText.SetActive(false);
    }

    /// <summary>
    /// Puts the screen back to its default view without sending a request: both scroll views are
    /// rewound, the first tab is selected and the empty-result markers are hidden.
    /// </summary>
    public override void ResetContents()
    {
        RefreshOriginalScrollViewPos();
        SetSelectedTab(0);
        m_pNoResult.SetActive(false);
        m_pNoResult2.SetActive(false);
    }

    /// <summary>
    /// Both scroll views get the same steps. The clip offset is restored together with the position
    /// because NGUI panel scrolling moves both, and restoring only one would leave the list showing
    /// the wrong region.
    /// </summary>
    public void RefreshOriginalScrollViewPos()
    {
        // Front 진입 시 스크롤 뷰 원래 위치로 복귀. 
        var pScript = m_pScrollView.GetComponent<SpringPanel>();
        // Disabling an active SpringPanel stops a running spring motion that would otherwise keep
        // moving the panel after its position is reset.
        if (null != pScript)
        {
            if (pScript.enabled == true)
            {
                pScript.enabled = false;
            }
        }

        m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;

        var pPanelScript = m_pScrollView.GetComponent<UIPanel>();
        pPanelScript.clipOffset = m_fScrollViewPanelOffset;

        pScript = m_pRewardScrollView.GetComponent<SpringPanel>();
        if (null != pScript)
        {
            if (pScript.enabled == true)
            {
                pScript.enabled = false;
            }
        }

        m_pRewardScrollView.transform.localPosition = m_RewardOriginalScrollViewLPos;

        pPanelScript = m_pRewardScrollView.GetComponent<UIPanel>();
        pPanelScript.clipOffset = m_fRewardScrollViewPanelOffset;
    }

    /// <summary>
    /// Every tab is set with instant transitions, so the change shows at once. An index outside 0
    /// to Count-1, such as -1, leaves every tab unselected with its inactive title shown.
    /// </summary>
    public void SetSelectedTab(int iIndex)
    {
        for (int i = 0; i < m_tTab.Count; i++)
        {
            MainTab tab = m_tTab[i];
            if (i == iIndex)
            {
                var pToggle = tab.m_pContainer.GetComponent<UIToggle>();
                pToggle.instantTween = true;
                pToggle.Set(true, true);
                tab.m_pActiveTitle.gameObject.SetActive(true);
                tab.m_pDeactiveTitle.gameObject.SetActive(false);
            }
            else
            {
                var pToggle = tab.m_pContainer.GetComponent<UIToggle>();
                pToggle.instantTween = true;
                pToggle.Set(false, true);
                tab.m_pActiveTitle.gameObject.SetActive(false);
                tab.m_pDeactiveTitle.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Returns the first tab whose toggle is on, or -1 when none is; callers cast the result
    /// straight to the contest grade.
    /// </summary>
    public int GetSelectedTab()
    {
        for (int i = 0; i < m_tTab.Count; i++)
        {
            MainTab tab = m_tTab[i];
            var pToggle = tab.m_pContainer.GetComponent<UIToggle>();
            if (pToggle.value == true)
            {
                return i;
            }
        }
        return -1;
    }

    protected override void OnUpdate(float dt)
    {
    }
    public override void UpdateContents()
    {
        base.UpdateContents();

        // Labels are reset to '-' before the request so values from an earlier visit don't show
        // while the reply is pending.
        m_pNoResult.SetActive(false);
        m_pNoResult2.SetActive(false);
        // Selecting tab 0 first makes GetSelectedTab return 0, so this request always asks for the
        // grade with value 0.
        SetSelectedTab(0);

        // 초기화
        m_pDate1.text = "-";
        m_pDate2.text = "-";
        m_pDate3.text = "-";
        m_pRightSubject.m_pMonth.text = "-";
        m_pRightSubject.m_pSubject.text = "-";
        m_pLeftSubject.m_pMonth.text = "-";
        m_pLeftSubject.m_pSubject.text = "-";

        // The request object comes from GetInstance and has its fields overwritten before each
        // send; the wait UI stays up until OnRecv handles the reply.
        WebNetExtend pWeb = m_pFW.GetWebNet();
        req_contest_notice_u_s pReq = req_contest_notice_u_s.GetInstance();
        pReq.m_pAccount = Preference.GetAccountId();
        pReq.m_pPassword = Preference.GetAccountPw();
        // The tab index is cast directly, so the order of tabs in the scene must match the order
        // of the grade enum.
        pReq.m_ecg = (define.eContestGrade)GetSelectedTab();
        pWeb.Send_req_contest_notice_u_s(pReq);
        UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
    }

    /// <summary>
    /// Clones the ranking template under pParent, names it pName, and wraps its No, Name and
    /// SchoolName labels.
    /// </summary>
    RankElem CreateElem(GameObject pParent, string pName)
    {
        // The template is activated just long enough for the clone to be created active, then
        // hidden again.
        m_pElemSrc.SetActive(true);
        var pGameObject = GameObject.Instantiate(m_pElemSrc) as GameObject;
        m_pElemSrc.SetActive(false);

        // Local transform values are saved before reparenting and written back afterwards, because
        // assigning transform.parent keeps the world position; restoring them gives the clone the
        // template's local layout under its new parent.
        Vector3 pousition = pGameObject.transform.localPosition;
        Quaternion pRotation = pGameObject.transform.localRotation;
        Vector3 pScale = pGameObject.transform.localScale;
        pGameObject.transform.parent = pParent.transform;
        pGameObject.transform.localPosition = pousition;
        pGameObject.transform.localRotation = pRotation;
        pGameObject.transform.localScale = pScale;
        pGameObject.name = pName;
        return new RankElem()
        {
            m_pContainer = pGameObject,
            m_pNo = Find.FindChildComponentLabel(pGameObject, "No"),
            m_pName = Find.FindChildComponentLabel(pGameObject, "Name"),
            m_pSchoolName = Find.FindChildComponentLabel(pGameObject, "SchoolName")
        };
    }

    /// <summary>
    /// Same cloning steps as CreateElem, applied to the reward template and wrapping only its Desc
    /// label.
    /// </summary>
    RewardElem CreateRewardElem(GameObject pParent, string pName)
    {
        m_pRewardElemSrc.SetActive(true);
        var pGameObject = GameObject.Instantiate(m_pRewardElemSrc) as GameObject;
        m_pRewardElemSrc.SetActive(false);

        Vector3 pousition = pGameObject.transform.localPosition;
        Quaternion pRotation = pGameObject.transform.localRotation;
        Vector3 pScale = pGameObject.transform.localScale;
        pGameObject.transform.parent = pParent.transform;
        pGameObject.transform.localPosition = pousition;
        pGameObject.transform.localRotation = pRotation;
        pGameObject.transform.localScale = pScale;
        pGameObject.name = pName;
        return new RewardElem()
        {
            m_pContainer = pGameObject,
            m_pDesc = Find.FindChildComponentLabel(pGameObject, "Desc")
        };
    }

    /// <summary>
    /// Fills the screen from a successful reply; both scroll views are rewound first so the new
    /// rows are seen from their starting position.
    /// </summary>
    void Refresh(res_contest_notice_s_u pRes)
    {
        RefreshOriginalScrollViewPos();

        Text pText = m_pFW.GetText(); //문자열 테이블 얻어 오기.

        // 이번달 주제 입력.
        m_pRightSubject.m_pMonth.text = pRes.m_iMonth.ToString();
        // A subject outside these four cases leaves the label with its previous text.
        switch(pRes.m_ecs)
        {
            case define.eContestSubject.CS_HEATH: m_pRightSubject.m_pSubject.text = "'" + pText.m_Text.HEALTH + "'"; break; 
            case define.eContestSubject.CS_INT: m_pRightSubject.m_pSubject.text = "'"+pText.m_Text.INTELL + "'"; break; 
            case define.eContestSubject.CS_CHARM: m_pRightSubject.m_pSubject.text = "'"+pText.m_Text.CHARM + "'"; break; 
            case define.eContestSubject.CS_TENA: m_pRightSubject.m_pSubject.text = "'"+pText.m_Text.TENA + "'"; break; 
        }
        // Each m_bDay array holds day, hour and minute at indices 0, 1 and 2; hours and minutes
        // below 10 get a leading zero, so 5 becomes 05.
        m_pDate1.text = (pRes.m_iMonth + "/" + pRes.m_bDay1[0] + ", ");
        if (pRes.m_bDay1[1] < 10)
            m_pDate1.text += "0" + pRes.m_bDay1[1] + ":";
        else
            m_pDate1.text += pRes.m_bDay1[1] + ":";
        if (pRes.m_bDay1[2] < 10)
            m_pDate1.text += "0" + pRes.m_bDay1[2];
        else
            m_pDate1.text += pRes.m_bDay1[2];
        m_pDate1.text += " ~ ";

        // The first range ends one minute before the second begins. For m_bDay2 = {15, 0, 0}:
        // nCalcSec = 1296000 - 60 = 1295940, iDays = 14, hour = 86340 / 3600 = 23, minute = 3540 /
        // 60 = 59, giving month/14, 23:59.
        int nCalcSec = ((pRes.m_bDay2[0] * 24 * 60 * 60) + (pRes.m_bDay2[1] * 60 * 60) + (pRes.m_bDay2[2] * 60)) - 60;
        int iDiv = nCalcSec / (24 * 60 * 60);
        int iDays = iDiv;
        int nCalc_Hour = (nCalcSec - iDays * (24 * 60 * 60)) / (60 * 60);
        int nCalc_Min = (nCalcSec - iDays * (24 * 60 * 60) - nCalc_Hour * (60 * 60)) / 60;
        m_pDate1.text += (pRes.m_iMonth + "/" + iDays + ", ");
        if (nCalc_Hour < 10)
            m_pDate1.text += "0" + nCalc_Hour + ":";
        else
            m_pDate1.text += nCalc_Hour + ":";
        if (nCalc_Min < 10)
            m_pDate1.text += "0" + nCalc_Min;
        else
            m_pDate1.text += nCalc_Min;

        m_pDate2.text = (pRes.m_iMonth + "/" + pRes.m_bDay2[0] + ", ");
        if (pRes.m_bDay2[1] < 10)
            m_pDate2.text += "0" + pRes.m_bDay2[1] + ":";
        else
            m_pDate2.text += pRes.m_bDay2[1] + ":";
        if (pRes.m_bDay2[2] < 10)
            m_pDate2.text += "0" + pRes.m_bDay2[2];
        else
            m_pDate2.text += pRes.m_bDay2[2];
        m_pDate2.text += " ~ ";

        // Same one-minute-earlier calculation, using the third range's start as the end of the
        // second range.
        nCalcSec = ((pRes.m_bDay3[0] * 24 * 60 * 60) + (pRes.m_bDay3[1] * 60 * 60) + (pRes.m_bDay3[2] * 60)) - 60;
        iDiv = nCalcSec / (24 * 60 * 60);
        iDays = iDiv;
        nCalc_Hour = (nCalcSec - iDays * (24 * 60 * 60)) / (60 * 60);
        nCalc_Min = (nCalcSec - iDays * (24 * 60 * 60) - nCalc_Hour * (60 * 60)) / 60;
        m_pDate2.text += (pRes.m_iMonth + "/" + iDays + ", ");
        if (nCalc_Hour < 10)
            m_pDate2.text += "0" + nCalc_Hour + ":";
        else
            m_pDate2.text += nCalc_Hour + ":";
        if (nCalc_Min < 10)
            m_pDate2.text += "0" + nCalc_Min;
        else
            m_pDate2.text += nCalc_Min;
       
        // The third range shows only its start time, with no end appended.
        m_pDate3.text = (pRes.m_iMonth + "/" + pRes.m_bDay3[0] + ", ");
        if (pRes.m_bDay3[1] < 10)
            m_pDate3.text += "0" + pRes.m_bDay3[1] + ":";
        else
            m_pDate3.text += pRes.m_bDay3[1] + ":";
        if (pRes.m_bDay3[2] < 10)
            m_pDate3.text += "0" + pRes.m_bDay3[2];
        else
            m_pDate3.text += pRes.m_bDay3[2];
      
        // 지난달 주제 입력.
        int iLastMonth = pRes.m_iMonth - 1;
        // Month 1 wraps to 12, so a reply for January shows December as last month, and the
        // wrapped month is the key for the ContestTable lookup.
        if (iLastMonth <= 0)
            iLastMonth += 12;
        ContestTable pTable = m_pFW.GetSave(define.eSave.CONTEST) as ContestTable;
        ContestTable.Profile pProfile = pTable.GetProfile(iLastMonth);
        m_pLeftSubject.m_pMonth.text = iLastMonth.ToString();
        switch (pProfile.subject)
        {
            case define.eContestSubject.CS_HEATH: m_pLeftSubject.m_pSubject.text = "'" + pText.m_Text.HEALTH + "'"; break; 
            case define.eContestSubject.CS_INT: m_pLeftSubject.m_pSubject.text = "'" + pText.m_Text.INTELL + "'"; break; 
            case define.eContestSubject.CS_CHARM: m_pLeftSubject.m_pSubject.text = "'" + pText.m_Text.CHARM + "'"; break; 
            case define.eContestSubject.CS_TENA: m_pLeftSubject.m_pSubject.text = "'" + pText.m_Text.TENA + "'"; break; 
        }

            // 지난달 아래의 랭크
            int elem_count = 0;
            // Rows are taken from the pool in order. A new row is cloned only when this reply has
            // more entries than any earlier one, and its name e_n matches its pool index.
            for (int i = 0; i < pRes.m_iCount; i++)
            {
               res_contest_notice_s_u._Elem pElem = pRes.m_pElem[i];
               if (elem_count >= m_tRankElem.Count)
               {
                   m_tRankElem.Add(CreateElem(m_pTable.gameObject, "e_" + elem_count));
               }
               RankElem pViewElem = m_tRankElem[elem_count++];
               pViewElem.m_pContainer.SetActive(true);
               pViewElem.m_pName.text = pElem.m_pNickName;
               // The rank shown is the 1-based position of the entry in the reply.
               pViewElem.m_pNo.text = (i + 1).ToString();
               pViewElem.m_pSchoolName.text = pElem.m_pSchoolName;
            }
        
        // Rows left over from a longer earlier reply are hidden rather than destroyed.
        for (int i = elem_count; i < m_tRankElem.Count; i++)
        {
            m_tRankElem[i].m_pContainer.SetActive(false);
        }
           // Asks the UITable to lay out its active children again, since rows were just shown or
           // hidden.
           m_pTable.repositionNow = true;
        // With no ranking rows, the NoResult marker is shown in place of the list.
        if (elem_count > 0)
        {
            m_pNoResult.SetActive(false);
            m_pNoResult2.SetActive(false);
        }
        else
        {
            if(GetSelectedTab() == 2)
            {
                m_pNoResult.SetActive(true);
                m_pNoResult2.SetActive(false);
            }
            else
            {
                m_pNoResult.SetActive(true); //동문 경쟁 주제 밑의 없음
                m_pNoResult2.SetActive(false);

            }

        }
        
        // Reward 하단부
        int nRewardScrollViewElemCound = 0;
        // Reward rows are rebuilt from the CONTEST_REWARD save table on every refresh, in the
        // iterator's order, using the same grow-and-reuse pooling as the ranking rows.
        ContestRewardTable pRewardTable = m_pFW.GetSave(define.eSave.CONTEST_REWARD) as ContestRewardTable;
        var pRewardItr = pRewardTable.GetIterator();
        while(pRewardItr.MoveNext())
        {

            ContestRewardTable.Profile pProfile2 = pRewardItr.Current.Value;
            if (nRewardScrollViewElemCound >= m_tRewardElem.Count)
                {
                    m_tRewardElem.Add(CreateRewardElem(m_pRewardTable.gameObject, "e_" + nRewardScrollViewElemCound));
                }
                RewardElem pRewardElem = m_tRewardElem[nRewardScrollViewElemCound++];
                pRewardElem.m_pContainer.SetActive(true);
                // Each line is the rank number, then the RANK2 text, a dot with spacing, and the
                // reward description.
                pRewardElem.m_pDesc.text = pProfile2.no.ToString() + pText.m_Text.RANK2 + ".     " + pProfile2.desc; 
            }
            
            for (int i = nRewardScrollViewElemCound; i < m_tRewardElem.Count; i++)
            {
                m_tRewardElem[i].m_pContainer.SetActive(false);
            }
            // As with the ranking table, surplus rows are hidden first and the table is then
            // marked for relayout.
            m_pRewardTable.repositionNow = true;
    }

    /// <summary>
    /// The close button hides this screen and tells the stadium scene UI to switch to the world
    /// scene; any other object is matched against the tab containers.
    /// </summary>
    public override void OnClick(GameObject over)
    {
        if(over == m_pCloseBtn)
        {
            SetVisible(false);
            var pStadiumScene = UiMgr.ins.Get(eUI.StadiumSceneUI) as StadiumSceneUI;
            pStadiumScene.ChangeToWorldScene();
        }
        else
        {
            for (int i = 0; i < m_tTab.Count; i++)
            {
                MainTab tab = m_tTab[i];
                if(over == tab.m_pContainer)
                {
                    // A click selects that tab and at once requests its grade, showing the wait UI
                    // until the reply arrives; clicking the tab that is already selected sends the
                    // request again.
                    SetSelectedTab(i);

                    WebNetExtend pWeb = m_pFW.GetWebNet();
                    req_contest_notice_u_s pReq = req_contest_notice_u_s.GetInstance();
                    pReq.m_pAccount = Preference.GetAccountId();
                    pReq.m_pPassword = Preference.GetAccountPw();
                    pReq.m_ecg = (define.eContestGrade)GetSelectedTab();
                    pWeb.Send_req_contest_notice_u_s(pReq);
                    UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
                    break;
                }
            }
        }
    }


 /// <summary>
 /// When shown, enables the first UITransformAnimation found on this object or its children; hiding
 /// leaves it unchanged.
 /// </summary>
 protected override void OnVisible(bool Is)
 {
  if( Is ) {
           UITransformAnimation _parent = gameObject.GetComponentInChildren<UITransformAnimation>();
  _parent.enabled = true;
  }
 
 }
    /// <summary>
    /// Only group 1, message 109 is handled. The wait UI is hidden for any such reply, but Refresh
    /// runs only when m_eRes is 0, so any other result leaves the cleared or previous contents on
    /// screen.
    /// </summary>
    public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
    {
        if (bGroup == 1) switch (bMsg)
        {
       
        case 109:
                UiMgr.ins.SetVisible(eUI.NetWaitUI,false);
                res_contest_notice_s_u pRecv0 = pRes as res_contest_notice_s_u;
                if (pRecv0.m_eRes == 0)
                {
                    Refresh(pRecv0);
                }

                break;
           

        default:
            break;
        }
    }
}
