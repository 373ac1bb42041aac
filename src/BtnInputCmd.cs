/*
 * A tutorial wait command that finishes once the player presses or clicks a given button. It does
 * nothing until SetParentTag has supplied a WaitTag parent. On the first Update after that, it
 * resolves the button path once, starts the button's TweenScale, and clears the last-press and
 * last-click records kept by UIButton and UIEventTrigger, so that only later input counts. Each
 * later Update compares those records with the target, and SetFinish stops the tween again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BtnInputCmd : TutoSqCmd
{
    private TutoFlowTable.Tag m_pParentTag;
    private string m_pPos;
    private string m_pInput;
    private GameObject m_pTargetBtn;
    private bool m_IsCheckFinish;

    public BtnInputCmd(
			TutoCtrl gameObject,
			TutoFlowTable.Tag pTag,
			string pPos,
			string pInput,
			OnLeaveCallback pCallback )
        : base(gameObject, pTag, pCallback)
	{
        m_pPos = pPos;
        m_pInput = pInput;
	}

    public override void Enter()
	{
		Debug.Log( "cmd enter:" + this );
	}

	public override void Leave()
	{
        base.Leave();
    }

	public override void Update(float dt)
	{
        if(null == m_pParentTag)
        {
            return;
        }

        // GetType is compared exactly, so a tag whose class derives from WaitTag does not count.
        if (m_pParentTag.GetType() != typeof(TutoFlowTable.WaitTag))
        {// 부모 태그가 wait tag가 아니면 of.
            return;
        }

        // m_IsCheckFinish limits the lookup to one attempt. If the path is not found, the command
        // stays in the any-button mode below rather than retrying.
        if (null == m_pTargetBtn && false == m_IsCheckFinish)
        {
            List<string> pList = new List<string>();
            Func.GetTokens(m_pPos, "/", pList);

            if (pList.Count == 0)
            {
                m_pTargetBtn = GameObject.Find(m_pPos);
            }
            else
            {
                GameObject p = GameObject.Find(pList[0]);
                for (int i = 1; i < pList.Count - 1; ++i)
                {
                    p = Find.FindChildObject(p, pList[i]);
                }

                m_pTargetBtn = Find.FindChildObject(p, pList[pList.Count - 1]);
            }

            if (m_pTargetBtn)
            {
                TweenScale pTween = m_pTargetBtn.GetComponent<TweenScale>();
                if (pTween)
                {
                    pTween.enabled = true;
                }
            }

            // Both input systems are cleared here so that a press or click made before the command
            // was armed cannot finish it.
            UIEventTrigger.ResetLastPressBtn();
            UIEventTrigger.ResetLastClickBtn();

            UIButton.ResetLastPressBtn();
            UIButton.ResetLastClickBtn();
            
            m_IsCheckFinish = true;
        }

        // When no target was found, any press or click on any UIButton or UIEventTrigger finishes
        // the command.
        if (null == m_pTargetBtn)
        {
            if (m_pInput.CompareTo("press") == 0)
            {
                if (null != UIButton.GetLastPressBtn())
                {
                    SetFinish(true);
                    // Each record is reset once consumed, so the same input does not also finish
                    // the next waiting command.
                    UIButton.ResetLastPressBtn();
                }
                else if (null != UIEventTrigger.GetLastPressBtn())
                {
                    SetFinish(true);
                    UIEventTrigger.ResetLastPressBtn();
                }
            }
            else if (m_pInput.CompareTo("click") == 0)
            {
                if (null != UIButton.GetLastClickBtn())
                {
                    SetFinish(true);
                    UIButton.ResetLastClickBtn();
                }
                else if (null != UIEventTrigger.GetLastClickBtn())
                {
                    SetFinish(true);
                    UIEventTrigger.ResetLastClickBtn();
                }
            }
            return;
        }

        // m_pInput must be "press" or "click" for the command to finish.
        if (m_pInput.CompareTo("press") == 0)
        {
            if (null != UIButton.GetLastPressBtn() && m_pTargetBtn == UIButton.GetLastPressBtn().gameObject)
            {
                SetFinish(true);
                UIButton.ResetLastPressBtn();
            }
            else if (null != UIEventTrigger.GetLastPressBtn() && m_pTargetBtn == UIEventTrigger.GetLastPressBtn().gameObject)
            {
                SetFinish(true);
                UIEventTrigger.ResetLastPressBtn();
            }
        }
        else if (m_pInput.CompareTo("click") == 0)
        {
            if (null != UIButton.GetLastClickBtn() && m_pTargetBtn == UIButton.GetLastClickBtn().gameObject)
            {
                SetFinish(true);
                UIButton.ResetLastClickBtn();
            }
            else if (null != UIEventTrigger.GetLastClickBtn() && m_pTargetBtn == UIEventTrigger.GetLastClickBtn().gameObject)
            {
                SetFinish(true);
                UIEventTrigger.ResetLastClickBtn();
            }
        }
	}

    /// <summary>
    /// Stops the highlight tween before finishing, whichever path called SetFinish. Unity's bool
    /// test on the object also skips a target that has been destroyed.
    /// </summary>
    protected override void SetFinish(bool Is)
    {
        if (m_pTargetBtn)
        {
            TweenScale pTween = m_pTargetBtn.GetComponent<TweenScale>();
            if (pTween)
            {
                pTween.enabled = false;
            }
        }

        base.SetFinish(Is);
    }

    /// <summary>
    /// Update does nothing until this has been given the enclosing tag.
    /// </summary>
    public void SetParentTag(TutoFlowTable.Tag pTag)
    {
        m_pParentTag = pTag;
    }
}
