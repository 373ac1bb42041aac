/*
 * A step that counts down m_fSec and then runs up to four optional child commands in a fixed
 * order: UI, button input, target active, label text count. Each child is entered once and updated
 * every frame. While a child is unfinished, Update returns, so later children wait. The step
 * finishes once the timer has run out and every present child is finished.
 */
using UnityEngine;

public class WaitCmd : TutoSqCmd
{
	private float m_fSec = 0;
	private UICmd m_pUI = null;
	private BtnInputCmd m_pBtnInput = null;
	private TargetActiveCmd m_pTargetActive = null;
	private LabelTextCountCmd m_pLabelTextCount = null;
	
	public WaitCmd(TutoCtrl gameObject, TutoFlowTable.Tag pTag, float fSec, UICmd pUI, BtnInputCmd pBtnInput, TargetActiveCmd pTargetActive, LabelTextCountCmd pLabelTextCountCmd, OnLeaveCallback pCallback) : base(gameObject, pTag, pCallback)
	{
		m_fSec = fSec; 
		m_pUI = pUI;
		m_pBtnInput = pBtnInput;
		m_pTargetActive = pTargetActive;
		m_pLabelTextCount = pLabelTextCountCmd;
		// Giving each child this tag as its parent switches the child to its watch-only mode.
		if(m_pUI != null)
		{
			m_pUI.SetParentTag(GetTag());
		}
		if(m_pBtnInput != null)
		{
			m_pBtnInput.SetParentTag(GetTag());
		}
		if(m_pTargetActive != null)
		{
			m_pTargetActive.SetParentTag(GetTag());
		}
		if(m_pLabelTextCount != null)
		{
			m_pLabelTextCount.SetParentTag(GetTag());
		}
	}
	
	public override void Enter()
	{
		Debug.Log("cmd enter:" + this);
	}
	
	public override void Leave()
	{
		base.Leave();
	}
	
	public override void Update(float dt)
	{
		// E.g. with 1.0 seconds and dt 0.4 the timer goes 0.6, 0.2, -0.2, so the children start on
		// the third frame and get that same dt. A zero or negative time starts them on the first
		// Update.
		m_fSec -= dt;
		if(m_fSec > 0)
		{
			return;
		}
		
		if(m_pUI != null)
		{
			if(!m_pUI.IsCalledEnter())
			{
				m_pUI.Enter();
				m_pUI.SetCalledEnter(true);
			}
			
			m_pUI.Update(dt);
			
			if(!m_pUI.IsFinish())
			{
				return;
			}
			
			// A child's Leave runs in the frame it is seen finished, before the next child is
			// entered.
			m_pUI.Leave();
		}
		
		if(m_pBtnInput != null)
		{
			if(!m_pBtnInput.IsCalledEnter())
			{
				m_pBtnInput.Enter();
				m_pBtnInput.SetCalledEnter(true);
			}
			
			m_pBtnInput.Update(dt);
			
			if(!m_pBtnInput.IsFinish())
			{
				return;
			}
			
			m_pBtnInput.Leave();
		}
		
		if(m_pTargetActive != null)
		{
			if(!m_pTargetActive.IsCalledEnter())
			{
				m_pTargetActive.Enter();
				m_pTargetActive.SetCalledEnter(true);
			}
			
			m_pTargetActive.Update(dt);
			
			if(!m_pTargetActive.IsFinish())
			{
				return;
			}
			
			m_pTargetActive.Leave();
		}
		
		if(m_pLabelTextCount != null)
		{
			if(!m_pLabelTextCount.IsCalledEnter())
			{
				m_pLabelTextCount.Enter();
				m_pLabelTextCount.SetCalledEnter(true);
			}
			
			m_pLabelTextCount.Update(dt);
			
			if(!m_pLabelTextCount.IsFinish())
			{
				return;
			}
			
			m_pLabelTextCount.Leave();
		}
		
		// With no children, this finishes in the frame the timer runs out.
		SetFinish(true);
	}
}
