// Stand-in for NGUI's UIButtonColor, UIButton and UIEventTrigger, with this project's additions: the
// last button (or trigger) pressed and clicked, which the tutorial checks.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public enum State
	{
		Normal,
		Hover,
		Pressed,
		Disabled,
	}

	public GameObject	tweenTarget;
	State				m_eState	= State.Normal;

	public State state { get { return m_eState; } set { m_eState = value; } }
}

public class UIButton : UIButtonColor
{
	static public UIButton	current;
	static UIButton			ms_pLastClick;
	static UIButton			ms_pLastPress;

	public List<EventDelegate>	onClick	= new List<EventDelegate>();
	string						m_pNormalSprite;

	// Enabled means the component and its collider are on; switching it moves the collider (or,
	// without one, the component).
	public bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = GetComponent<Collider>();
			return col == null || col.enabled;
		}
		set
		{
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			if (col == null || value) enabled = value;
			state = value ? State.Normal : State.Disabled;
		}
	}

	// Sets the sprite shown by the button's target (itself when no tween target is set).
	public string normalSprite
	{
		get { return m_pNormalSprite; }
		set
		{
			m_pNormalSprite = value;
			UISprite sp = (tweenTarget != null ? tweenTarget : gameObject).GetComponent<UISprite>();
			if (sp != null) sp.spriteName = value;
		}
	}

	public void OnPress(bool isPressed)
	{
		if (!isEnabled) return;
		state = isPressed ? State.Pressed : State.Normal;
		if (isPressed) ms_pLastPress = this;
	}

	public void OnClick()
	{
		if (!isEnabled) return;
		ms_pLastClick = this;
		UIButton prev = current;
		current = this;
		EventDelegate.Execute(onClick);
		current = prev;
	}

	static public UIButton GetLastClickBtn() { return ms_pLastClick; }
	static public void ResetLastClickBtn() { ms_pLastClick = null; }
	static public UIButton GetLastPressBtn() { return ms_pLastPress; }
	static public void ResetLastPressBtn() { ms_pLastPress = null; }
}

public class UIEventTrigger : MonoBehaviour
{
	static public UIEventTrigger	current;
	static UIEventTrigger			ms_pLastClick;
	static UIEventTrigger			ms_pLastPress;

	public List<EventDelegate>	onPress	= new List<EventDelegate>();
	public List<EventDelegate>	onClick	= new List<EventDelegate>();

	public void OnPress(bool isPressed)
	{
		if (!isPressed) return;
		ms_pLastPress = this;
		Run(onPress);
	}

	public void OnClick()
	{
		ms_pLastClick = this;
		Run(onClick);
	}

	void Run(List<EventDelegate> list)
	{
		UIEventTrigger prev = current;
		current = this;
		EventDelegate.Execute(list);
		current = prev;
	}

	static public UIEventTrigger GetLastClickBtn() { return ms_pLastClick; }
	static public void ResetLastClickBtn() { ms_pLastClick = null; }
	static public UIEventTrigger GetLastPressBtn() { return ms_pLastPress; }
	static public void ResetLastPressBtn() { ms_pLastPress = null; }
}
