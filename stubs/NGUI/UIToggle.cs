// Stand-in for NGUI's UIToggle: a check box or, with a group number, a radio button (turning one on
// turns the others of its group off). A click switches it and reports "OnActivate" with the new value
// through UICamera.Notify; onChange runs on every change.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	static List<UIToggle>	ms_tList	= new List<UIToggle>();
	static public UIToggle	current;

	public int					group;
	public bool					startsActive;
	public UIWidget				activeSprite;
	public bool					instantTween;
	public List<EventDelegate>	onChange	= new List<EventDelegate>();
	bool						m_bActive;
	bool						m_bStarted;

	public bool value { get { return m_bStarted ? m_bActive : startsActive; } set { Set(value); } }

	void Awake() { ms_tList.Add(this); }

	void Start()
	{
		m_bStarted = true;
		m_bActive = !startsActive;
		Set(startsActive, false);
	}

	void OnDestroy() { ms_tList.Remove(this); }

	public void OnClick()
	{
		if (!enabled) return;
		UIToggle prev = current;
		current = this;
		Set(group != 0 || !value);
		UICamera.Notify(gameObject, "OnActivate", value);
		current = prev;
	}

	public void Set(bool state, bool notify = true)
	{
		if (state && group != 0)
		{
			// Toggles in a scene, and the ones under the same root that have not woken yet.
			List<UIToggle> all = new List<UIToggle>(ms_tList);
			all.AddRange(transform.root.GetComponentsInChildren<UIToggle>(true));
			foreach (UIToggle t in all)
				if (t != null && t != this && t.group == group && t.value) t.Set(false, notify);
		}
		if (!m_bStarted)
		{
			startsActive = state;
			return;
		}
		if (m_bActive == state) return;
		m_bActive = state;
		if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
		if (!notify) return;
		UIToggle prev = current;
		current = this;
		EventDelegate.Execute(onChange);
		current = prev;
	}
}
