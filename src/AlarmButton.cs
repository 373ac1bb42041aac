/*
 * Toggles the alarm slide panel on click and swaps the button sprite to match. The new mark is
 * hidden while the panel is open and otherwise follows the player's contest term.
 */
using UnityEngine;


public class AlarmButton : MonoBehaviour
{
	public static AlarmButton	ins			= null;

	public	GameObject		NewMarkObj;
	UIButton				mBtn		= null;


	public void Init()
	{
		ins		= this;
		mBtn	= GetComponent<UIButton>();
	}

	public void UpdateContents()
	{
		RefreshNewMark();
	}


	public void OnClick()
	{
		AlarmSlidePanel.ins.ToggleShowing();
		// State is read after toggling, so the sprite ends in 2 while the panel is open and in 1
		// after it closes.
		mBtn.normalSprite = "button_alarm" + ( AlarmSlidePanel.ins.IsShowing() ? "2" : "1" );

		if(AlarmSlidePanel.ins.IsShowing()) {
			if(NewMarkObj.activeInHierarchy) {
				NewMarkObj.SetActive(false);
			}
		} else {
			RefreshNewMark();
		}
	}

	private void RefreshNewMark() {
		NewMarkObj.SetActive(Framework.ins.GetMy().IsContestTerm());
	}
}
