using UnityEngine;


public class DelaySeq 
{
	public delegate void Callback();
	public delegate void Callback_Do(float fAccumSec,float fLimitSec);
	private bool m_IsEnter;
	private bool m_IsFinised;
	private Callback m_pEnterCallback;//一加載當調用
	private Callback_Do m_pDoCallback;//每次update調用
	private Callback m_pLeaveCallback;//當即將時間到時當調用
	private float m_fLeaveCallAfterSec;//當時候到多少，當m_fAccumSec大於此值時，調用退出回調
	private float m_fAccumSec;//累計時間，最初為零

	public DelaySeq(float fLeaveCallAfterSec,Callback pEnterCallback,Callback_Do pDoCallback,Callback pLeaveCallback)
	{
		m_fLeaveCallAfterSec = fLeaveCallAfterSec;
		m_pEnterCallback = pEnterCallback;
		m_pDoCallback = pDoCallback;
		m_pLeaveCallback = pLeaveCallback;
	}
	/// <summary>
	/// Update the specified dt.
	/// if IsFinised, return
	/// if not IsEnter
	/// 1.call m_pEnterCallback
	/// 2.m_IsEnter=true
	/// then
	/// 3.accumulate dt value to m_fAccumSec
	/// 4.m_pDoCallback.Invoke(m_fAccumSec,m_fLeaveCallAfterSec)
	/// 5.if m_fAccumSec >= m_fLeaveCallAfterSec
	///   1.call m_pLeaveCallback
	///   2.m_IsFinised=true
	/// </summary>
	/// <param name="dt">Dt.</param>
	public void Update(float dt)
	{
		if(this.m_IsFinised == true)
			return;
		// The enter callback runs inside the first Update, not the constructor, so nothing fires
		// until the sequence is first ticked.
		if (m_IsEnter == false) 
		{
				if(m_pEnterCallback!=null) m_pEnterCallback.Invoke();
				m_IsEnter=true;
		}	
		m_fAccumSec += dt;	
		if(m_pDoCallback!=null)m_pDoCallback.Invoke(m_fAccumSec,m_fLeaveCallAfterSec);
		// Checked after the progress callback, so the final frame still reports progress (possibly
		// past the limit) before the leave callback. A limit of zero or less finishes on the first
		// Update, running enter, do and leave in that one call.
		if (m_fAccumSec >= m_fLeaveCallAfterSec) 
		{
			if(m_pLeaveCallback!=null) m_pLeaveCallback.Invoke();
			// Set after the leave callback, so callbacks never repeat on later Update calls.
			m_IsFinised = true;
		}
	}
	public bool IsFinished()
	{ 
		return m_IsFinised;
	}
}
