/*
 * Hosts the refrigerator inventory panel. Init initializes its five child layers, and reset and
 * refresh calls are passed on to the menu, material and down layers through their static ins
 * instances. A matching server reply refreshes the panel and closes the network wait overlay.
 */
using UnityEngine;

public class InvenRefrigatorUI : UI 
{
	public override void Init()
	{
		base.Init();

		this.GetComponentInChildren<InvenRefrigatorMenuLayer>().Init();
		this.GetComponentInChildren<InvenRefrigatorMaterialLayer>().Init();
		this.GetComponentInChildren<InvenRefrigatorDetailLayer>().Init();
		this.GetComponentInChildren<InvenRefrigatorGraphLayer>().Init();
		this.GetComponentInChildren<InvenRefrigatorDownLayer>().Init();
	}

	public override void ResetContents()
	{
		InvenRefrigatorMenuLayer.ins.ResetContents();
	}

	public override void UpdateContents()
	{
		base.UpdateContents();

		InvenRefrigatorMaterialLayer.ins.UpdateContents();
		InvenRefrigatorMenuLayer.ins.UpdateContents();
		InvenRefrigatorDownLayer.ins.UpdateContents();
	}

	protected override void OnUpdate(float dt)
	{
		// The graph's visibility is set every frame rather than on change, so it comes back as
		// soon as all three boxes are closed.
		if(UiMgr.ins.IsVisible(eUI.MsgBoxUI) ||
			UiMgr.ins.IsVisible(eUI.AlertMsgBoxUI) ||
			UiMgr.ins.IsVisible(eUI.BuyBoxUI))
		{
			InvenRefrigatorGraphLayer.ins.SetVisibleNutriGraph(false);
		}
		else
		{
			InvenRefrigatorGraphLayer.ins.SetVisibleNutriGraph(true);
		}
	}

	public override void OnClick(GameObject over)
	{
	}

	public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
	{
		switch (bGroup)
		{
			case 1:
				switch (bMsg)
				{
					// Message IDs 239 and 19 in group 1 take the same path, so either reply
					// refreshes the layers before the wait overlay is removed.
					case 239:
					case 19:
						{
							this.UpdateContents();
							UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
						}
					break;
				}
			break;
		}
	}

	protected override void OnVisible(bool Is)
	{
		if(Is)
		{
		}
	}
}
