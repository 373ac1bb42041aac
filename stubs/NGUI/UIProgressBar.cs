// Stand-in for NGUI's UIProgressBar, UISlider and UIScrollBar: a value from 0 to 1 (onChange runs
// when it changes) and the bar's alpha.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	static public UIProgressBar	current;

	public List<EventDelegate>	onChange	= new List<EventDelegate>();
	float						m_fValue	= 1f;
	float						m_fAlpha	= 1f;

	public float alpha { get { return m_fAlpha; } set { m_fAlpha = value; } }

	public float value
	{
		get { return m_fValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (m_fValue == v) return;
			m_fValue = v;
			UIProgressBar prev = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = prev;
		}
	}
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UISlider
{
}
