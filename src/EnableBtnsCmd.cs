/*
 * A tutorial command that enables or disables the BoxCollider of the active UIButton and
 * UIEventTrigger objects on the "UI" layer. Disabling also records the affected colliders in a
 * static stack, one list per component type, so that a later enabling command can pop those lists
 * and turn their colliders back on. Enter does the work, and Update finishes the command on the
 * next tick.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnableBtnsCmd : TutoSqCmd
{
    private bool m_IsEnable;

    /// <summary>
    /// The stack is static, so lists pushed by one disabling command are popped by a different,
    /// enabling command. Each disabling Enter pushes two lists: UIButton colliders first, then
    /// UIEventTrigger ones.
    /// </summary>
    private static Stack<List<BoxCollider>> m_tBtns = new Stack<List<BoxCollider>>();

	public EnableBtnsCmd(
			TutoCtrl gameObject,
			TutoFlowTable.Tag pTag,
			bool IsEnable,
			OnLeaveCallback pCallback )
        : base(gameObject, pTag, pCallback)
	{
        m_IsEnable = IsEnable;
	}

    public override void Enter()
	{
		Debug.Log( "cmd enter:" + this );

        // FindObjectsOfType returns only active objects, so buttons under inactive objects are
        // neither switched nor recorded.
        UIButton[] pBtns = GameObject.FindObjectsOfType<UIButton>();
        if (pBtns != null)
        {
            for (int i = 0; i < pBtns.Length; ++i)
            {
                UIButton pBtn = pBtns[i];

                // Only objects on the "UI" layer are affected. The recording pass uses the same
                // filter, so the stored list matches what was switched.
                if (pBtn.gameObject.layer != LayerMask.NameToLayer("UI"))
                {
                    continue;
                }

                BoxCollider pBtnCollider = pBtn.gameObject.GetComponent<BoxCollider>();
                if (null == pBtnCollider)
                {
                    continue;
                }

                pBtnCollider.enabled = m_IsEnable;

                if (m_IsEnable == true)
                {
                    Debug.Log(pBtn.name + " btn is enabled");
                }
                else
                {
                    Debug.Log(pBtn.name + " btn is disabled");
                }
            }

            if (m_IsEnable == true)
            {
                // Re-enables colliders from the stored lists. These can include buttons the search
                // above did not return, such as ones whose objects have since been deactivated.
                for (int i = 0; i < m_tBtns.Count; ++i)
                {
                    List<BoxCollider> pBtns2 = m_tBtns.Pop();
                    for (int j = 0; j < pBtns2.Count; ++j)
                    {
                        BoxCollider pBtnCollider = pBtns2[j];
                        // A stored collider whose object was destroyed compares equal to null in
                        // Unity and is skipped.
                        if (null == pBtnCollider)
                        {
                            continue;
                        }

                        pBtnCollider.enabled = true;
                    }
                }
            }
            else
            {
                // The list is built from the same array that was just switched, so it holds
                // exactly the colliders this call disabled.
                List<BoxCollider> pBtns2 = new List<BoxCollider>();

                for (int i = 0; i < pBtns.Length; ++i)
                {
                    UIButton pBtn = pBtns[i];

                    if (pBtn.gameObject.layer != LayerMask.NameToLayer("UI"))
                    {
                        continue;
                    }

                    BoxCollider pBtnCollider = pBtn.gameObject.GetComponent<BoxCollider>();
                    if (null == pBtnCollider)
                    {
                        continue;
                    }

                    pBtns2.Add(pBtnCollider);
                }

                m_tBtns.Push(pBtns2);
            }
        }

        // The same switch, record and restore steps as above, applied to UIEventTrigger
        // components.
        UIEventTrigger[] pBtns3 = GameObject.FindObjectsOfType<UIEventTrigger>();
        if (pBtns3 != null)
        {
            for (int i = 0; i < pBtns3.Length; ++i)
            {
                UIEventTrigger pBtn = pBtns3[i];

                if (pBtn.gameObject.layer != LayerMask.NameToLayer("UI"))
                {
                    continue;
                }

                BoxCollider pBtnCollider = pBtn.gameObject.GetComponent<BoxCollider>();
                if (null == pBtnCollider)
                {
                    continue;
                }

                pBtnCollider.enabled = m_IsEnable;

                if (m_IsEnable == true)
                {
                    Debug.Log(pBtn.name + " btn is enabled");
                }
                else
                {
                    Debug.Log(pBtn.name + " btn is disabled");
                }
            }

            if (m_IsEnable == true)
            {
                for (int i = 0; i < m_tBtns.Count; ++i)
                {
                    List<BoxCollider> pBtns2 = m_tBtns.Pop();
                    for (int j = 0; j < pBtns2.Count; ++j)
                    {
                        BoxCollider pBtnCollider = pBtns2[j];
                        if (null == pBtnCollider)
                        {
                            continue;
                        }

                        pBtnCollider.enabled = true;
                    }
                }
            }
            else
            {
                List<BoxCollider> pBtns2 = new List<BoxCollider>();

                for (int i = 0; i < pBtns3.Length; ++i)
                {
                    UIEventTrigger pBtn = pBtns3[i];

                    if (pBtn.gameObject.layer != LayerMask.NameToLayer("UI"))
                    {
                        continue;
                    }

                    BoxCollider pBtnCollider = pBtn.gameObject.GetComponent<BoxCollider>();
                    if (null == pBtnCollider)
                    {
                        continue;
                    }

                    pBtns2.Add(pBtnCollider);
                }

                m_tBtns.Push(pBtns2);
            }
        }
	}

	public override void Leave()
	{
        base.Leave();
    }

	/// <summary>
	/// Finishing happens on the first Update after Enter rather than inside Enter.
	/// </summary>
	public override void Update(float dt)
	{
        SetFinish(true);
	}
}
