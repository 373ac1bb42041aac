/*
 * Plays queued Baby animations one after another. Add draws an AniSeq from a pool filled up front,
 * configures it and puts it at the back of a queue. Each Update call works only on the head: it
 * enters the step once, which starts the clip and fires the enter callback, then advances it. A
 * finished step fires its leave callback, is dequeued and goes back to the pool. Looped steps end
 * after a set time, and other steps end when the Baby reports that nothing is playing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class AniSequence
{/// <summary>
/// 아기를 연달아 애니메이션하는 클래스
/// </summary>
	private Pool<AniSeq> m_tPool = new Pool<AniSeq>(100);
	/// <summary>
	/// FIFO of pending steps; only the head is ever entered or updated, so later entries wait
	/// untouched.
	/// </summary>
	private System.Collections.Generic.Queue<AniSeq>	m_tQueue = new System.Collections.Generic.Queue<AniSeq>();
	
	public AniSequence()
	{
		// Registers GetMaxSize() fresh AniSeq objects so that Add has instances to draw from.
		for(int i = 0; i < m_tPool.GetMaxSize(); i++)
		{
			m_tPool.Regist(new AniSeq());
		}
	}
	public void Removes()
	{
		// Pending steps are dropped without their leave callbacks running.
		m_tQueue.Clear();
		m_tPool.ReRack();
	}
	public void Add(Baby pBaby, define.eAni e,bool IsCrossFade, bool IsLoop, float fLoopPlaySec,AniSeq.Callback_Enter pCallback_Enter = null, AniSeq.Callback_Leave pCallback_Leave = null)
	{/// <summary>
	/// 시퀀스에 애니메이션을 넣어주는 메소드
	/// </summary>
		
		AniSeq pSq = m_tPool.NewInstance();
		pSq.Set(pBaby, e, IsCrossFade, IsLoop, fLoopPlaySec, pCallback_Enter, pCallback_Leave);
		if(pSq == null)
		{
			Debug.LogError("if(null == pSq)");
			return;
		}
		m_tQueue.Enqueue(pSq);
	}
	public void Update(float dt)
	{/// <summary>
	/// 업데이트 메소드
	/// </summary>
		if(m_tQueue.Count <= 0)
		{
			return;
		}

		// Peek rather than Dequeue keeps the head queued across frames until it reports finished.
		AniSeq pSq = m_tQueue.Peek();
		// Set resets the enter flag, so Enter runs exactly once, on the first frame a step reaches
		// the head.
		if(!pSq.IsEnter())
		{
			pSq.Enter();
		}

		// Runs on the same frame as Enter, so that frame's dt already counts toward a looped
		// step's time.
		pSq.Update(dt);
		if(pSq.IsFinished())
		{
			// The leave callback fires before removal, while the step is still the queue head.
			pSq.Leave();
			m_tQueue.Dequeue();
			m_tPool.DeleteInstance(pSq);
		}


	}
}
public class AniSeq
{

	public delegate void Callback_Enter();
	public delegate void Callback_Leave();
	
	private Callback_Enter m_pCallback_Enter;
	private Callback_Leave m_pCallback_Leave;
	private Baby m_pBaby;
	private global::define.eAni m_eAni;
	private bool m_IsCrossFade;
	private bool m_IsLoop;
	private float m_fLoopPlaySec;
	/// <summary>
	/// Sum of dt since Set; compared against m_fLoopPlaySec only for looped steps.
	/// </summary>
	private float m_fAccumSec;
	private bool m_IsEnter;
	private bool m_IsFinished;
	
	public void Set(Baby pBaby, define.eAni e,bool IsCrossFade, bool IsLoop, float fLoopPlaySec,
	                Callback_Enter pCallback_Enter = null, Callback_Leave pCallback_Leave = null)
	{
		m_pBaby = pBaby;
		m_eAni = e;
		this.m_IsCrossFade = IsCrossFade;
		m_IsLoop = IsLoop;
		this.m_fLoopPlaySec = fLoopPlaySec;
		// Clears the counters and flags so that a reused pooled instance starts fresh.
		m_fAccumSec = 0.0f;
		m_IsFinished = false;
		m_IsEnter = false;
		
		m_pCallback_Enter = pCallback_Enter;
		m_pCallback_Leave = pCallback_Leave;
	}
	public void Enter()
	{
		m_IsEnter = true;
		
		m_pBaby.PlayAni(m_eAni, m_IsCrossFade, m_IsLoop);
		if(m_pCallback_Enter != null)
		{
			m_pCallback_Enter();
		}
	}
	public void Leave()
	{
		if(m_pCallback_Leave != null)
		{
			m_pCallback_Leave();
		}
	}
	public void Update(float dt)
	{
		// Example: looped with fLoopPlaySec 2 and dt 0.5, the sums are 0.5, 1.0, 1.5 and 2.0, so
		// the step finishes on the fourth Update.
		m_fAccumSec += dt;

		if(m_IsLoop)
		{
			if(m_fAccumSec >= m_fLoopPlaySec)
			{
				m_IsFinished = true;
			}
		}
		else
		{
			// Checks whether any clip is playing, not m_eAni in particular.
			if(false == m_pBaby.IsPlayingAni())
			{
				m_IsFinished = true;
			}
		}
	}
	
	
	public bool IsEnter()
	{
		return m_IsEnter;
	}
	public bool IsFinished()
	{
		return m_IsFinished;
	}
	
}
