/*
 * A help popup with one close button: clicking it or calling ForceClickBackBtn hides the popup,
 * and showing it enables the first UITransformAnimation in its children.
 */
using UnityEngine;

public class MiniGameHelp2BoxUI : UI 
{
	GameObject		m_pCloseBtn;

	/// <summary>
	/// Only stored and returned through the lock methods below.
	/// </summary>
	bool			m_IsBackKeyLock;

	public MiniGameHelp2BoxUI():base()
	{

	}
	public override void Init() 
	{
		base.Init();
		m_pCloseBtn   = Find.FindChildObject(gameObject, "CloseBtn");

	}
	public override void ResetContents() 
	{

	}
	
	protected override void OnUpdate(float dt)
	{
	}
	public override void UpdateContents()
	{
		base.UpdateContents();
	}
	
	public override void OnClick(GameObject over)
	{

		if(m_pCloseBtn == over)
		{
			SetVisible(false);		
		}
	}
	protected override void OnVisible(bool Is)
	{
		if(Is)
		{
			UITransformAnimation pAnim = gameObject.GetComponentInChildren<UITransformAnimation>();
			pAnim.enabled = true;
		}
	}	
	
	void CheckBtn()
	{
	}
	
	public void ForceClickBackBtn()
	{
		SetVisible(false);
	}
	
	public void LockBackKey()
	{
		m_IsBackKeyLock = true;
	}
	public void UnlockBackKey()
	{
		m_IsBackKeyLock = false;
	}
	public bool IsLockBackKey()
	{
		return m_IsBackKeyLock;
	}
}
