/*
 * A step that waits for a UI, looked up by its string id, to reach the wanted visibility. On its
 * own, Enter shows or hides the UI, and the tutorial box goes through ShowTutoBox or HideTutoBox.
 * Inside a wait, it only watches. In both modes it finishes once the visibility matches m_IsShow.
 */
using UnityEngine;


public class UICmd : TutoSqCmd
{
	private TutoFlowTable.Tag m_pParentTag = null;
	private string m_pId = string.Empty;
	private int m_iCode = 0;
	private bool m_IsShow = false;
	
	public UICmd(TutoCtrl gameObject, TutoFlowTable.Tag pTag, string pId,int iCode, bool IsShow, OnLeaveCallback pCallback) : base(gameObject, pTag, pCallback)
	{
		m_pId = pId;
		m_iCode = iCode;
		m_IsShow = IsShow;
	}
	
	public override void Enter()
	{
		Debug.Log("cmd enter:" + this);
		
		// No parent tag means TutoCtrl queued this command directly.
		if(null == m_pParentTag)
		{
			TutoCtrl pCtrl = GetCtrl ();
			UI pUI = UiMgr.ins.Get(m_pId);
			if(null == pUI)
			{
				Debug.LogError ("if(null == pUI)");
				return;
			}
			
			if(pUI.GetID() == eUI.TutoBoxUI)
			{
				if(m_IsShow)
				{
					pCtrl.ShowTutoBox(m_iCode);
				}
				else
				{
					pCtrl.HideTutoBox();
				}
			}
			else
			{
				pUI.SetVisible(m_IsShow);
			}
		}
		else if(typeof(TutoFlowTable.WaitTag) == m_pParentTag.GetType ())
		{
			UI pUI = UiMgr.ins.Get(m_pId);
			if(null == pUI)
			{
				Debug.LogError ("if(null == pUI)");
				SetFinish(true);
				return;
			}
			
			if(m_IsShow)
			{
				if(pUI.IsVisible ())
				{
					SetFinish (true);
				}
			}
			else
			{
				if(!pUI.IsVisible ())
				{
					SetFinish (true);
				}
			}
		}
	}
	
	public override void Leave()
	{
		base.Leave();
	}
	
	public override void Update(float dt)
	{
		
		// Enter has already set the visibility here, so this usually finishes on the first Update;
		// ShowTutoBox, for example, makes the box visible at once.
		if(null == m_pParentTag)
		{
			UI pUI = UiMgr.ins.Get(m_pId);
			
			if(m_IsShow)
			{
				if(pUI.IsVisible ())
				{
					SetFinish (true);
				}
			}
			else
			{
				if(!pUI.IsVisible ())
				{
					SetFinish (true);
				}
			}
		}
		else if(typeof(TutoFlowTable.WaitTag) == m_pParentTag.GetType ())
		{
			UI pUI = UiMgr.ins.Get(m_pId);
			if(null == pUI)
			{
				Debug.LogError ("if(null == pUI)");
				SetFinish(true);
				return;
			}
			
			if(m_IsShow)
			{
				if(pUI.IsVisible ())
				{
					SetFinish (true);
				}
			}
			else
			{
				if(!pUI.IsVisible ())
				{
					SetFinish (true);
				}
			}
		}
	}
	
	/// <summary>
	/// WaitCmd's constructor sets this before Enter. A parent that is not a WaitTag makes both
	/// Enter and Update do nothing.
	/// </summary>
	public void SetParentTag(TutoFlowTable.Tag pTag)
	{
		m_pParentTag = pTag;
	}
}
