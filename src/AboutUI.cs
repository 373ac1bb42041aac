/*
 * A dialog that hides itself when its CloseBtn child is clicked. Each time it is shown, it enables
 * a UITransformAnimation found among its children.
 */
using UnityEngine;

public class AboutUI : UI
{
    private GameObject m_pCloseBtn;

    public AboutUI()
	{
	}

	public override void Init()
	{
        base.Init();

        // The button is cached once in Init so that OnClick can compare the clicked object by
        // reference.
        m_pCloseBtn = Find.FindChildObject(gameObject, "CloseBtn");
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

	public override void OnClick( GameObject over )
	{
        if (over == m_pCloseBtn)
        {
            SetVisible(false);
        }
	}

	protected override void OnVisible( bool Is )
	{
        if (Is == true)
        {
            UITransformAnimation pUIAni = gameObject.GetComponentInChildren<UITransformAnimation>();
            pUIAni.enabled = true;
        }
	}
}
