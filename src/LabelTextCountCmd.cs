/*
 * A tutorial wait command that finishes once a UILabel's text reaches a given length. Under a
 * WaitTag parent set by SetParentTag, Update keeps looking up the label by its slash path until it
 * appears. From then on it compares the text length with m_iLimit each frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LabelTextCountCmd : TutoSqCmd
{
	private TutoFlowTable.Tag m_pParentTag;
	private string m_pPos;
    private int m_iLimit;
    private UILabel m_pTargetLabel;
    

	public LabelTextCountCmd(
			TutoCtrl gameObject,
			TutoFlowTable.Tag pTag,
			string pPos,
			int iLimit,
			OnLeaveCallback pCallback )
        : base(gameObject, pTag, pCallback)
	{
        m_pPos = pPos;
        m_iLimit = iLimit;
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
        if (null == m_pParentTag)
        {
            return;
        }

        if (m_pParentTag.GetType() != typeof(TutoFlowTable.WaitTag))
        {// 부모 태그가 wait tag가 아니면 of.
            return;
        }

        // The label is looked up again every frame until it is found, then cached for later
        // frames.
        if (null == m_pTargetLabel)
        {
             List<string> pList = new List<string>();
            Func.GetTokens(m_pPos, "/", pList);

            if (pList.Count == 0)
            {
                GameObject pLabelObj = GameObject.Find(m_pPos);
                if (null != pLabelObj)
                {
                    m_pTargetLabel = pLabelObj.GetComponent<UILabel>();
                }
            }
            else
            {
                GameObject p = GameObject.Find(pList[0]);
                for (int i = 1; i < pList.Count - 1; ++i)
                {
                    p = Find.FindChildObject(p, pList[i]);
                }

                m_pTargetLabel = Find.FindChildComponentLabel(p, pList[pList.Count - 1]);
            }
            
            if (null == m_pTargetLabel)
            {
                Debug.Log("Do wait for appear that " + m_pPos + " label.");
                // SetFinish(false) keeps the command running while the label is not yet in the
                // scene.
                SetFinish(false);
                return;
            }
        }

        // For example, with a limit of 3, the text "ab" keeps the command waiting and "abc"
        // finishes it. A limit of 0 finishes as soon as the label is found.
        if (m_pTargetLabel.text.Length >= m_iLimit)
        {
            SetFinish(true);
        }
	}
    public void SetParentTag(TutoFlowTable.Tag pTag)
    {
        m_pParentTag = pTag;
    }
}
