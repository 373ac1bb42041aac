/*
 * A tutorial command that either sets a GameObject active or inactive, or waits for it to reach
 * that state. Enter resolves the slash path once, and Update then acts according to the parent tag
 * given by SetParentTag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TargetActiveCmd : TutoSqCmd
{
	private TutoFlowTable.Tag m_pParentTag;
    private GameObject m_pTarget;
	private string m_pPos;
    private bool m_IsActive;

	public TargetActiveCmd(
			TutoCtrl gameObject,
			TutoFlowTable.Tag pTag,
			string Pos,
            bool IsActive,
			OnLeaveCallback pCallback )
        : base(gameObject, pTag, pCallback)
	{
        m_pPos = Pos;
        m_IsActive = IsActive;
	}

    public override void Enter()
	{
		Debug.Log( "cmd enter:" + this );

        GameObject pTarget = null;

        List<string> pList = new List<string>();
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

        // If the path is not found, m_pTarget stays null, and the first Update finishes the
        // command without doing anything.
        if (null == pTarget)
        {
            Debug.LogError("Can't find " + m_pPos);
            return;
        }

        m_pTarget = pTarget;
	}

	public override void Leave()
	{
        base.Leave();
    }

	public override void Update(float dt)
	{
        if (null == m_pTarget)
        {
            SetFinish(true);
            return;
        }

        // With no parent tag, the command acts: it sets the state and finishes. Under a WaitTag it
        // only watches. Any other parent tag type does neither.
        if (null == m_pParentTag)
        {
            m_pTarget.SetActive(m_IsActive);
            SetFinish(true);
        }
        else if (m_pParentTag.GetType() == typeof(TutoFlowTable.WaitTag))
        {
            // activeInHierarchy also reflects the object's parents, so an object that is active
            // itself but sits under an inactive parent does not count as active.
            if (m_IsActive == m_pTarget.activeInHierarchy)
            {
                SetFinish(true);
            }
        }
	}
    public void SetParentTag(TutoFlowTable.Tag pTag)
    {
        m_pParentTag = pTag;
    }
}
