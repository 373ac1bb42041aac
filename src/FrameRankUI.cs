/*
 * Entry menu for the rankings. ABtn opens FrameRankAUI and BBtn opens FrameRankBUI, each after
 * this page hides itself, and CloseBtn hides this page and the world map's defence modal.
 */
using UnityEngine;

public class FrameRankUI : UI
{
	private GameObject m_pABtn;
	private GameObject m_pBBtn;
	private GameObject m_pCloseBtn;

	// Use this for initialization

	public override void Init()
	{
		base.Init();

		m_pABtn = Find.FindChildObject(gameObject, "ABtn");
		m_pBBtn = Find.FindChildObject(gameObject, "BBtn");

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

	public override void OnClick(GameObject over)
	{
		if(over == m_pABtn)
		{
			SetVisible(false);

			// Order matters: the page is reset, tab 0 is selected, UpdateContents sends the first
			// request, and only then is the page shown.
			FrameRankAUI pPage = UiMgr.ins.Get(eUI.FrameRankAUI) as FrameRankAUI;
			pPage.ResetContents();
			pPage.SetSelectedTab(0);
			pPage.UpdateContents();
			pPage.SetVisible(true);
		}
		else if(over == m_pBBtn)
		{
			SetVisible(false);

			FrameRankBUI pPage = UiMgr.ins.Get(eUI.FrameRankBUI) as FrameRankBUI;
			pPage.ResetContents();
			pPage.SetSelectedTab(0);
			pPage.UpdateContents();
			pPage.SetVisible(true);
		}
		else if(over == m_pCloseBtn)
		{
			SetVisible(false);
			WorldMapSceneUI pPage = UiMgr.ins.Get(eUI.WorldMapSceneUI) as WorldMapSceneUI;
			pPage.SetVisibleDefenceModal(false);
		}
	}

	protected override void OnVisible(bool Is)
	{
		if(Is)
		{
			// Enables the first UITransformAnimation found under this object each time the page
			// becomes visible.
			var pTAnimArray = gameObject.GetComponentInChildren<UITransformAnimation>();
			pTAnimArray.enabled = true;
		}
	}
}
