/*
 * A tutorial command that runs a named hook in the game UI. The name comes from the CallTag passed
 * to the constructor, and each Update matches it against a fixed set of strings.
 */
using System;
using UnityEngine;

public class CallCmd : TutoSqCmd
{
    private string m_pName;

    public CallCmd(
			TutoCtrl gameObject,
			TutoFlowTable.Tag pTag,
			OnLeaveCallback pCallback )
        : base(gameObject, pTag, pCallback)
	{
        TutoFlowTable.CallTag pCallTag = pTag as TutoFlowTable.CallTag;
        m_pName = pCallTag.name;
    }

    public override void Enter()
	{
	}

	public override void Leave()
	{
        base.Leave();
    }

	public override void Update(float dt)
	{
        // This hook waits: it finishes only once RightSlotUI holds an item in both slot 0 and slot
        // 1, so it is re-checked every frame. The other hooks act once and finish immediately, and
        // an unlisted name does nothing.
        if (m_pName.CompareTo("check_rightslotui_slot_item") == 0)
        {
            RightSlotUI pUI = UiMgr.ins.Get(eUI.RightSlotUI) as RightSlotUI;
            if (true == pUI.IsExistItemToSlot(0) &&
                true == pUI.IsExistItemToSlot(1))
            {
                SetFinish(true);
            }
        }
        else if (m_pName.CompareTo("set_rightslotui_item_list_click_enable") == 0)
        {
            RightSlotUI pUI = UiMgr.ins.Get(eUI.RightSlotUI) as RightSlotUI;
            pUI.SetEnableItemListCollider(true);
            SetFinish(true);
        }
        else if (m_pName.CompareTo("close_toggle_livingroomsceneui_menubtn") == 0)
        {
            LivingRoomSceneUI pUI = UiMgr.ins.Get(eUI.LivingRoomSceneUI) as LivingRoomSceneUI;
            pUI.ForceMenusBtnToggle(true);
            SetFinish(true);
        }
        else if (m_pName.CompareTo("move_livingroom_scene") == 0)
        {
            BabyCreateSceneUI pUI = UiMgr.ins.Get(eUI.BabyCreateSceneUI) as BabyCreateSceneUI;
            pUI.ChangeNextScene();
            SetFinish(true);
        }
	}
}
