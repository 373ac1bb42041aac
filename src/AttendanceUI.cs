/*
 * Shows a 24-slot attendance calendar of reward items, with check marks for the days already
 * attended. Init collects the reward slots and check marks from children named e_1, e_2 and so on,
 * in order, so list index 0 is day 1. AttendCheck takes the attendance count and folds counts past
 * 24 back into the 24 slots. It then greys out claimed items, marks past days green and the latest
 * day red, and switches the day 7 and day 19 icons to their second-tier art. OnUpdate keeps
 * pulsing the day-24 item until that day is reached, and pressing that item shows its info
 * message.
 */
using System.Collections.Generic;
using UnityEngine;

public class AttendanceUI : UI
{

    	// 2014/12/07
        GameObject			                    m_pCloseBtn     = null;
		// 2014/12/07

        GameObject                              m_pItemInfoMsg  = null;
        UILabel				                    m_pMsg		    = null;

    	/// <summary>
    	/// Index i holds child "e_{i+1}". The code elsewhere indexes up to 23, so 24 slots are
    	/// expected.
    	/// </summary>
    	List<GameObject>	AttendRewardItemList    = new List<GameObject>();
    	List<GameObject>   AttendCheckList         = new List<GameObject>();
        int                 m_iAttendCount          = 0;

        /// <summary>
        /// Stays true until AttendCheck sees 24 or more days, after which OnUpdate stops the last
        /// item's pulse.
        /// </summary>
        bool                m_bTweenScale           = true;

        public UISprite     sprt_check;

        public override void Init()
        {
	        base.Init();

            m_pItemInfoMsg      = Find.FindChildObject(gameObject, "ItemInfoMsg");

	        m_pCloseBtn         = Find.FindChildObject(gameObject, "CloseBtn");

	        GameObject	        m_pItemList;
        	m_pItemList         = Find.FindChildObject(gameObject, "ItemList");
        	int iIndex          = 1;
        	// Stops at the first missing number, so the slot count equals the number of
        	// consecutively numbered children.
        	while (true)
        	{
		        GameObject	pItem = Find.FindChildObject(m_pItemList, "e_" + iIndex);
		        if (null == pItem) break;
		        pItem.SetActive(true);
        		AttendRewardItemList.Add(pItem);
		        ++iIndex;
        	}
        	
        	GameObject	m_pAttendCheckList;
        	m_pAttendCheckList      = Find.FindChildObject(gameObject, "AttendCheckList");
	        iIndex                  = 1;
	        while (true)
	        {
		        GameObject	pItem = Find.FindChildObject(m_pAttendCheckList, "e_" + iIndex);
		        if (null == pItem) break;
		        pItem.SetActive(true);
	        	AttendCheckList.Add(pItem);
		        ++iIndex;
	        }
        }
        
        public override void ResetContents()
        {
        	m_pMsg.text = string.Empty;
        }

        public void CheckLastDateTween(bool isTween)
        {

        }

        public void SetMsg(string pMsg)
        {
	        m_pMsg.text = pMsg;
        }
        public string GetMsg()
        {
	        return m_pMsg.text;
        }

        protected override void OnUpdate(float dt)
        {
            if (m_bTweenScale == true)
            {
                // Index 23 is child e_24, the final day. While the pulse is wanted, a disabled
                // tween is rewound and replayed, so the pulse repeats.
                TweenScale tween = AttendRewardItemList[23].GetComponent<TweenScale>();
                if(false == tween.enabled)
                {
                    tween.ResetToBeginning();
                    tween.PlayForward();
                    tween.enabled = true;
                }
            }
            else
            {
                TweenScale tween = AttendRewardItemList[23].GetComponent<TweenScale>();
                // Once the pulse is off, a still-enabled tween is rewound to its start and then
                // disabled, so it stops repeating.
                if(true == tween.enabled)
                {
                    tween.ResetToBeginning();
                    tween.PlayForward();
                    tween.enabled = false;
                }
            }
        }
        
        public override void UpdateContents()
        {
        	base.UpdateContents();
        }
        
        public override void OnClick(GameObject over)
        {
            Debug.Log("onclickTest - " + over);
            // 2014/12/07
	        if (over == m_pCloseBtn)
            {
                SetVisible(false);
            }
            // 2014/12/07
        }

        public override void OnPress(GameObject over, bool IsPressed)
        {
            // Holding the final-day item shows the info message, and OnRelease hides it again.
            if (over == AttendRewardItemList[23])
                m_pItemInfoMsg.SetActive(true);
        }
        public override void OnRelease(GameObject over)
        {
            if (over == AttendRewardItemList[23])
                m_pItemInfoMsg.SetActive(false);
        }

        protected override void OnVisible(bool Is)
        {
        	if(Is)
            {
                UITransformAnimation	pAni;
                pAni = gameObject.GetComponentInChildren<UITransformAnimation>();
                pAni.enabled = true;
            }

        }

        public void AttendCheck(int iCount)
        {
            // A grey at 40% brightness with full alpha, used to dim the claimed items.
            Color pcolor = new Vector4(0.4f, 0.4f, 0.4f, 1.0f);
            
            // Counts up to 24, and also 49, get the first-tier icons. Every other count from 25 up
            // takes the second branch.
            if (iCount <= 24 || iCount == 49)
            { 
                // 7일과 19일 아이템에 2단계 갯수 적용
                m_pFW.ChangeAttandance(Find.FindChildComponentSprite(AttendRewardItemList[6], "ItemIcon"), "Item_Gold_1");
                m_pFW.ChangeAttandance(Find.FindChildComponentSprite(AttendRewardItemList[18], "ItemIcon"), "Item_Dia_1");
            }
            else if (iCount >= 25 || iCount == 50)
            { 
                // 7일과 19일 아이템에 2단계 갯수 적용
                m_pFW.ChangeAttandance(Find.FindChildComponentSprite(AttendRewardItemList[6], "ItemIcon"), "Item_Gold_2");
                m_pFW.ChangeAttandance(Find.FindChildComponentSprite(AttendRewardItemList[18], "ItemIcon"), "Item_Dia_2");
            }

            // Folds a second cycle onto the same slots: 30 becomes 6, and 49 becomes 25.
            if (iCount > 24)
            {        
                m_iAttendCount = iCount - 24;
            }
            else
            {
                m_iAttendCount = iCount;
            }


            // Hides every check first, so marks from an earlier call do not linger.
            for (int i = 0; i < 24; ++i)
            {
                AttendCheckList[i].SetActive(false);
            }

            // Capped at 24 because there are only 24 check slots. With a count of 5, slots 0 to 3
            // turn green and slot 4 turns red.
            for (int i = 0; i < m_iAttendCount && i < 24; ++i)
            {
                GameObject obj;

                // Only a folded count of 25 (an input of 49) lands here. Every slot is then marked
                // green and none red.
                if (25 == m_iAttendCount)
                {
                    if (i == 24)
                        break;

                    AttendCheckList[i].SetActive(true);
                    obj = Find.FindChildObject(AttendCheckList[i], "GreenCheck");
                    obj.SetActive(true); 
                    obj = Find.FindChildObject(AttendCheckList[i], "RedCheck");
                    obj.SetActive(false);
                    continue;
                }
                else if (i == m_iAttendCount-1)
                {
                    AttendCheckList[i].SetActive(true);
                    obj = Find.FindChildObject(AttendCheckList[i], "RedCheck");
                    obj.SetActive(true);
                    obj = Find.FindChildObject(AttendCheckList[i], "GreenCheck");
                    obj.SetActive(false);
                    continue;
                }
                else
                {
                    AttendCheckList[i].SetActive(true);
					obj = Find.FindChildObject(AttendCheckList[i], "GreenCheck");
					obj.SetActive(true);
                    obj = Find.FindChildObject(AttendCheckList[i], "RedCheck");
                    obj.SetActive(false);
                }
            }
            
            // Greys one item per day attended, so a count of 5 greys slots 0 to 4. The break at 24
            // keeps a folded count of 25 inside the list.
            for (int i = 0; i < m_iAttendCount; ++i)
            {
                if (i == 24)
                    break;

                UISprite someitem;
                someitem = Find.FindChildComponentSprite(AttendRewardItemList[i], "ItemIcon");
                someitem.color = pcolor;

                someitem = Find.FindChildComponentSprite(AttendRewardItemList[i], "ListNumber");
                someitem.color = pcolor;
            }
            if (m_iAttendCount >= 24)
            {
                m_bTweenScale = false;
            }

            m_pItemInfoMsg.SetActive(false);
        }

}
