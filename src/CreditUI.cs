/*
 * Closes on its close button and, each time it is shown, enables the first UITransformAnimation
 * found under it; its reset, update and redraw hooks add nothing.
 */
using UnityEngine;

public class CreditUI : UI {
	private GameObject 					m_pCloseBtn;
	
	public override void Init()
	{
		base.Init();
		
		m_pCloseBtn			= Find.FindChildObject(gameObject, "CloseBtn");
	}
	
	public override void ResetContents()
	{
	}
	
	protected override void OnUpdate (float dt)
	{
	}
	
	public override void UpdateContents() 
	{
		base.UpdateContents();
	}
	
	public override void OnClick(GameObject over)
	{
		if(over == m_pCloseBtn)
		{
			SetVisible(false);
		}
	}
	
	protected override void OnVisible(bool Is)
	{
		if(Is)
		{
			UITransformAnimation pTrans = gameObject.GetComponentInChildren<UITransformAnimation>();
			pTrans.enabled = true;
		}
	}
}
