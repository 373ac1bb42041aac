/*
 * Base for tutorial steps: it holds the controller, its source tag, an optional leave callback and
 * the entered and finished flags. The driver (TutoCtrl or WaitCmd) calls Enter once, guarded by
 * IsCalledEnter and SetCalledEnter, then calls Update until a subclass calls SetFinish(true), and
 * then calls Leave, which runs the callback.
 */
using UnityEngine;

// tuto 시퀀스를 구성하는 클래스
public abstract class TutoSqCmd
{
	public delegate void OnLeaveCallback();
	
	private OnLeaveCallback m_pLeaveCallback = null;
	
	private TutoCtrl mCtrl = null;
	private TutoFlowTable.Tag m_pTag = null;
	private bool m_IsFinish = false;
	private bool m_IsCalledEnter = false;
	
	public abstract void Enter();
	public abstract void Update(float dt);
	
	public TutoSqCmd(TutoCtrl pCtrl, TutoFlowTable.Tag pTag, OnLeaveCallback pCallback = null)
	{
		mCtrl = pCtrl;
		m_pTag = pTag;
		m_pLeaveCallback = pCallback;
	}
	
	public TutoCtrl GetCtrl()
	{
		return mCtrl;
	}
	
	public TutoFlowTable.Tag GetTag()
	{
		return m_pTag;
	}
	
	public virtual void Leave()
	{
		if(m_pLeaveCallback != null)
		{
			m_pLeaveCallback.Invoke();
		}
	}

	public void SetCalledEnter(bool Is)
	{
		m_IsCalledEnter = Is;
	}
	
	public bool IsCalledEnter()
	{
		return m_IsCalledEnter;
	}

	protected virtual void SetFinish(bool Is)
	{
		m_IsFinish = Is;
	}

	public bool IsFinish()
	{
		return m_IsFinish;
	}
}
