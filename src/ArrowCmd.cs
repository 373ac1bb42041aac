/*
 * A tutorial command that, on Enter, either points an arrow at a UI object found by a
 * slash-separated path or hides the arrow, and then finishes immediately.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ArrowCmd : TutoSqCmd
{
    private string m_pPos;
    private string m_pDir;
    private bool m_IsShow;

    public ArrowCmd(
			TutoCtrl gameObject,
			TutoFlowTable.Tag pTag,
            string pPos,
            string pDir,
			bool IsShow,
			OnLeaveCallback pCallback )
        : base(gameObject, pTag, pCallback)
	{
        m_pPos = pPos;
        m_pDir = pDir;
        m_IsShow = IsShow;
	}

    public override void Enter()
	{
		Debug.Log( "cmd enter:" + this );

        TutoCtrl pChr = this.GetCtrl();

        if (m_IsShow == true)
        {
            GameObject pTarget = null;

            List<string> pList = new List<string>();
            // For the path "Root/Panel/Btn", the root comes from GameObject.Find("Root"), the loop
            // descends once to child "Panel", and "Btn" is looked up under it. An empty token list
            // falls back to finding the whole string.
            Func.GetTokens(m_pPos, "/", pList);

            if (pList.Count == 0)
            {
                pTarget = GameObject.Find(m_pPos);
            }
            else
            {
                GameObject p = GameObject.Find(pList[0]);
                for (int i = 1; i < pList.Count - 1; ++i)
                {
                    p = Find.FindChildObject(p, pList[i]);
                }

                pTarget = Find.FindChildObject(p, pList[pList.Count - 1]);
            }

            if (null == pTarget)
            {
                Debug.LogError("if(null == pTarget)");
                return;
            }

            // ShowArrow receives a direction code: "LR" gives 0, "RL" gives 1, "TB" gives 2, and
            // any other string gives 3.
            int iPointType = 0;

            if (m_pDir.CompareTo("LR") == 0)
            {
                iPointType = 0;
            }
            else if (m_pDir.CompareTo("RL") == 0)
            {
                iPointType = 1;
            }
            else if (m_pDir.CompareTo("TB") == 0)
            {
                iPointType = 2;
            }
            else
            {
                iPointType = 3;
            }
                 
            pChr.ShowArrow(pTarget, iPointType);
        }
        else
        {
            pChr.HideArrow();
        }
        
        this.SetFinish(true);
	}

	public override void Leave()
	{
        base.Leave();
    }

	public override void Update(float dt)
	{
		
	}
}
