/*
 * Shows the player's quest list as one row per level, from level 1 up to the user's current level,
 * and opens the quest description screen for a tapped row. UpdateContents restores the scroll view
 * and calls Refresh. Refresh hides every pooled row, walks the quest table level by level and
 * fills rows by index, creating new ones from the hidden Elem template only when the pool runs
 * short. Each row keeps the profile it shows, so OnClick can hand that profile's code to
 * QuestDescUI. The scroll view's starting position and clip offset are saved once in Init and
 * restored whenever contents are reset or updated.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestListUI : UI
{
    GameObject m_pCloseBtn;

    UITable m_pTable;
    GameObject m_pElemSrc;
    UILabel m_pEmptyMsg;
    /// <summary>
    /// Pool of rows reused by index across refreshes; it only grows, and rows past the current
    /// count are kept inactive.
    /// </summary>
    List<Elem> m_tElem = new List<Elem>();
    /// <summary>
    /// Starting local position and clip offset of the scroll view, captured in Init so later calls
    /// can snap the list back to its start.
    /// </summary>
    Vector3 m_OriginalScrollViewLPos = Vector3.zero;
    Vector2 m_fScrollViewPanelOffset = Vector2.zero;
    GameObject m_pScrollView;
    public override void Init()
    {
        base.Init();

        m_pCloseBtn = Find.FindChildObject(this.gameObject, "CloseBtn");
        m_pTable = Find.FindChildComponentTable(this.gameObject, "Table");
        m_pElemSrc = Find.FindChildObject(this.m_pTable.gameObject, "Elem");
        // The template stays inactive so it never shows as a row itself; CreateElem activates it
        // only for the moment it is cloned.
        m_pElemSrc.SetActive(false);
        m_pEmptyMsg = Find.FindChildComponentLabel(this.gameObject, "EmptyMsg");

        m_pScrollView = Find.FindChildObject(this.gameObject, "ScrollView");
        m_OriginalScrollViewLPos = m_pScrollView.transform.localPosition;
        m_fScrollViewPanelOffset = m_pScrollView.GetComponent<UIPanel>().clipOffset;
    }
    public override void ResetContents()
    {
        RefreshOriginalScrollViewPos();
        m_pEmptyMsg.gameObject.SetActive(false);
    }
    public void RefreshOriginalScrollViewPos()
    {
        // A running SpringPanel keeps moving the panel toward its own target, which would undo the
        // position restored below, so it is switched off first.
        SpringPanel p = m_pScrollView.GetComponent<SpringPanel>();
        if (null != p && p.enabled)
        {
            p.enabled = false;//이건 기본적으로 켜진 컴포넌트라서, 꺼준다.
        }
        // Position and clip offset are restored together so the clipped region and the content
        // stay aligned.
        m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
        m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;

    }
    protected override void OnUpdate(float dt)
    {
    }
    /// <summary>
    /// Reports whether a visible row already shows a quest of the given level. Refresh hides all
    /// rows before filling them, so only rows filled in the current pass count, and this check
    /// keeps the list to one row per level.
    /// </summary>
    bool IsExistSameLvQuestElemFrom(int iLv)
    {
        for (int i = 0; i < m_tElem.Count; i++)
        {
            Elem e = m_tElem[i];
            if (false == e.m_pContainer.activeSelf)
            {
                continue;
            }

            if (iLv == e.m_pf.lv)
            {
                return true;
            }
        }

        return false;
    }
    void Refresh()
    {
        //최초 화면 초기화
        for (int i = 0; i < m_tElem.Count; i++)
        {
            Elem e = m_tElem[i];
            e.m_pContainer.SetActive(false);
        }

        User my = m_pFW.GetMy();
        int myLv = my.GetLv();


        QuestTable qt = m_pFW.GetSave(define.eSave.QUEST) as QuestTable;
        int iCounter = 0;
        // For each level, the first profile that is not skipped below becomes that level's row,
        // and later profiles of the same level are passed over.
        for (int i = 1; i <= myLv; i++)
        {
            List<QuestTable.Profile> pfs = qt.GetProfiles(i);
            for (int k = 0; k < pfs.Count; k++)
            {
                QuestTable.Profile pf = pfs[k];
                bool IsExist = IsExistSameLvQuestElemFrom(pf.lv);
                if (IsExist)
                {
                    continue;
                }


                Quest q = my.GetQuestFromCode(pf.code);
                // A quest the user does not have yet is still listed, just without the clear icon.
                if (null == q)
                {//유저의 퀘스트중에 이 퀘스트가 아직 오픈되지 않았을 수 있음. 아무 처리 하지 않는다.
                }
                else if (1 == q.m_bFinish)
                {//클리어 했지만..
                    // Once the reward is taken, the profile is skipped without filling a row, so
                    // the next profile of that level can take the level's place.
                    if (1 == q.m_bGetReward)
                    {//보상을 받았으면 리스트에서 사라짐.
                        continue;
                    }
                    else
                    {//보상을 못받았으면 진행중으로 처리.
                    }
                }
                else
                {//진행중
                }

                {
                    // iCounter is the next free pool slot. A new row is created only when every
                    // pooled row is already in use, and it is named after its slot index.
                    if (iCounter >= m_tElem.Count)
                    {
                        m_tElem.Add(CreateElem(this.m_pTable.gameObject, "e_" + iCounter));
                    }

                    Elem e = m_tElem[iCounter++];
                    if (false == e.m_pContainer.activeSelf)
                    {
                        e.m_pContainer.SetActive(true);
                    }

                    // The row number is the last two decimal digits of the quest code. For
                    // example, code 10203 gives 102.03, and the fraction 0.03 can come out as
                    // about 0.0299 in float. Adding 0.001 lifts it to about 0.031, and truncating
                    // 3.1 gives 3, so the label reads the level, a dash, 3 and a period.
                    int no = 0;
                    float fDec = pf.code * 0.01f;
                    fDec -= (int)fDec;
                    fDec += 0.001f;
                    no = (int)(fDec * 100f);
                    e.m_pNo.text = pf.lv.ToString() + "-" + no + ".";
                    e.m_pTitle.text = pf.title;
                    // The profile is kept on the row so OnClick can pass its code on.
                    e.m_pf = pf;

                    if (null == q)
                    {//아직 오픈되지 않은 퀘스트
                        e.m_pClearIcon.SetActive(false);
                    }
                    else if (1 == q.m_bFinish)
                    {//클리어 했다.
                        if (0 == q.m_bGetReward)
                        {//보상을 받지 않았다.
                            e.m_pClearIcon.SetActive(true);
                        }
                        else
                        {//보상을 받았다.
                            Debug.LogError("Error!!");
                        }
                    }
                    else
                    {//진행중
                        e.m_pClearIcon.SetActive(false);
                    }
                }
            }
        }

        //위에서 refresh 되지 않은 elem들은 active 시키지 않는다
        for (int i = iCounter; i < m_tElem.Count; i++)
        {
            Elem e = m_tElem[i];
            e.m_pContainer.SetActive(false);
        }

        // repositionNow asks the UITable to lay out the active rows again, closing the gaps left
        // by hidden ones.
        m_pTable.repositionNow = true;

        // With no rows at all, a message built from the user's level replaces the empty list.
        if (iCounter > 0)
        {
            m_pEmptyMsg.gameObject.SetActive(false);
        }
        else
        {
            m_pEmptyMsg.gameObject.SetActive(true);

            Text t = m_pFW.GetText();
            string msg = t.GetParamString(t.m_Text.LV_QUEST_FINISH, my.GetLv());
            m_pEmptyMsg.text = msg;
        }
    }
    public override void UpdateContents()
    {
        base.UpdateContents();

        // The scroll view returns to its saved start, but unlike RefreshOriginalScrollViewPos, the
        // SpringPanel is left as it is.
        m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
        m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;

        Refresh();
    }

    private Elem CreateElem(GameObject pParent, string pName)
    {
        // Instantiate copies the template's active state, so the template is activated for the
        // copy and deactivated again right after.
        m_pElemSrc.SetActive(true);
        GameObject e = Instantiate(m_pElemSrc);
        m_pElemSrc.SetActive(false);

        // Local position, rotation and scale are read before reparenting and written back after.
        // This way the clone sits under the table with the template's local transform, not one
        // shifted to keep its world position.
        Vector3 v = e.transform.localPosition;
        Quaternion r = e.transform.localRotation;
        Vector3 s = e.transform.localScale;
        e.transform.parent = pParent.transform;
        e.transform.localPosition = v;
        e.transform.localRotation = r;
        e.transform.localScale = s;
        e.name = pName;

        return new Elem()
        {
            m_pContainer = e
          ,
            m_pNo = Find.FindChildComponentLabel(e, "No")
          ,
            m_pTitle = Find.FindChildComponentLabel(e, "Title")
          ,
            m_pClearIcon = Find.FindChildObject(e, "ClearIcon")
        };
    }
    public override void OnClick(GameObject over)
    {
        if (over == m_pCloseBtn)
        {
            SetVisible(false);
        }
        else
        {
            for (int i = 0; i < m_tElem.Count; i++)
            {
                // Only a tap on the row's container object matches. The description screen is
                // prepared in the order reset, set code, update, show; then this list hides and
                // the loop stops.
                if (over == m_tElem[i].m_pContainer)
                {
                    QuestDescUI ui = UiMgr.ins.Get(eUI.QuestDescUI) as QuestDescUI;
                    ui.ResetContents();
                    ui.SetQuestCode(m_tElem[i].m_pf.code);
                    ui.UpdateContents();
                    ui.SetVisible(true);

                    this.SetVisible(false);
                    return;
                }
            }
        }
    }
    protected override void OnVisible(bool Is)
    {
        if (Is)
        {
            this.gameObject.GetComponentInChildren<UITransformAnimation>().enabled = true;

            //강제로 다른놈들처럼 hide 시킨다.
            Func.ChangeLayer(m_pScrollView, LayerMask.NameToLayer("Hide"));

            // While the opening plays, the scroll view stays on the Hide layer. The last callback
            // of a 0.4 second delay entry moves it back to the UI layer, so its rows take no taps
            // during that time.
            DelaySequence ds = m_pFW.GetDelaySequence();
            
            ds.Add(0, 0.4f, null, null, delegate()
            {
                //숨기는 동안은 raycast 금지.
                Func.ChangeLayer(m_pScrollView, LayerMask.NameToLayer("UI"));
            });            
        }
    }
    public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
    {
        if (bGroup != 1)
        {
            return;
        }

        switch (bMsg)
        {
            // Only group 1 reaches this switch, and message 145 rebuilds the list from the user's
            // current data.
            case 145:
                {
                    UpdateContents();
                }
                break;
        }
    }

    private class Elem
    {
        public GameObject m_pContainer;
        public UILabel m_pTitle;
        public UILabel m_pNo;
        public GameObject m_pClearIcon;

        public QuestTable.Profile m_pf;
    }
}
