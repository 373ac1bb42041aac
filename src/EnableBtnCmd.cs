/*
 * A tutorial command that turns one button's BoxCollider on or off and finishes within Enter. The
 * button is found by a slash-separated path: the root by name, then children down to the last
 * token.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnableBtnCmd : TutoSqCmd
{
    private bool m_IsEnable;
    private string m_Pos;

	public EnableBtnCmd(
			TutoCtrl gameObject,
			TutoFlowTable.Tag pTag,
			bool IsEnable,
            string pPos,
			OnLeaveCallback pCallback )
        : base(gameObject, pTag, pCallback)
	{
        m_IsEnable = IsEnable;
        m_Pos = pPos;
	}

    public override void Enter()
	{
		Debug.Log( "cmd enter:" + this );

        GameObject pTarget = null;

        List<string> pList = new List<string>();
        Func.GetTokens(m_Pos, "/", pList);

        if (pList.Count == 0)
        {
            pTarget = GameObject.Find(m_Pos);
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

        // A missing object or collider is logged, and the command still finishes, so the tutorial
        // moves on instead of waiting.
        if (null == pTarget)
        {
            Debug.LogError("EnableBtnCmd.Enter() - check - if(null == pTarget) : " + m_Pos);
            SetFinish(true);
            return;
        }

        BoxCollider pBtnCollider = pTarget.GetComponent<BoxCollider>();
        if (null == pBtnCollider)
        {
            Debug.LogError("EnableBtnCmd.Enter() - check - if(null == pCollider)");
            SetFinish(true);
            return;
        }

        // Only the collider is switched; the button's other components are left as they are.
        pBtnCollider.enabled = m_IsEnable;

        SetFinish(true);
    }

	public override void Leave()
	{
        base.Leave();
    }

	/// <summary>
	/// Update has nothing to do, because every path through Enter finishes the command.
	/// </summary>
	public override void Update(float dt)
	{
		
	}
}
