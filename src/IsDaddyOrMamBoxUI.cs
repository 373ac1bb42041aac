/*
 * Shows a two-button choice box. Callers register one handler per button through SetCallback, and
 * OnClick invokes the handler that matches the clicked button. Showing the box enables the first
 * UITransformAnimation found among its children.
 */
using UnityEngine;

public class IsDaddyOrMamBoxUI : UI 
{
	public delegate void Callback_Daddy();
	public delegate void Callback_Mam();

	private Callback_Daddy m_pCallback_Daddy;
	private Callback_Mam m_pCallback_Mam;
	
	private GameObject m_pDaddyBtn;
	private GameObject m_pMamBtn;

	public override void Init()
	{
		base.Init();

		m_pDaddyBtn = Find.FindChildObject(this.gameObject, "DaddyBtn");
		m_pMamBtn = Find.FindChildObject(this.gameObject, "MamBtn");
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
		if (m_pMamBtn == over)
		{
			m_pCallback_Mam();
		}
		else if (m_pDaddyBtn == over)
		{
			m_pCallback_Daddy();
		}
	}

	/// <summary>
	/// Both handlers are replaced together. ResetContents does not clear them, so they stay set
	/// across showings.
	/// </summary>
	public void SetCallback(Callback_Daddy pCallback_Daddy, Callback_Mam pCallback_Mam)
	{
		m_pCallback_Daddy = pCallback_Daddy;
		m_pCallback_Mam = pCallback_Mam;
	}

	protected override void OnVisible(bool Is)
	{
		if (Is)
		{
            UITransformAnimation pTransformAnimation = this.gameObject.GetComponentInChildren<UITransformAnimation>();
            pTransformAnimation.enabled = true;
		}
	}
}
