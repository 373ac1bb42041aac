// Stand-in for NGUI's UITweener and the tweens src uses (TweenScale, TweenPosition, TweenAlpha,
// TweenRotation), plus SpringPosition. A tween runs while enabled: after its delay it moves its factor
// by Time.deltaTime / duration (forward or in reverse) and sets the value between from and to. A Once
// tween that reaches its end sets the final value, switches itself off and runs onFinished with
// UITweener.current set; a finished TweenScale also reports "OnTweenScaleFinished" through
// UICamera.Notify, as this project's NGUI did.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	static public UITweener		current;

	public Style				style		= Style.Once;
	public float				duration	= 1f;
	public float				delay;
	public List<EventDelegate>	onFinished	= new List<EventDelegate>();
	float						m_fFactor;
	float						m_fDir		= 1f;
	float						m_fDelayLeft;
	bool						m_bStarted;

	public float amountPerDelta { get { return (duration > 0f ? 1f / duration : 1000f) * m_fDir; } }
	public float tweenFactor { get { return m_fFactor; } set { m_fFactor = Mathf.Clamp01(value); OnUpdate(m_fFactor); } }

	public void Update()
	{
		float dt = Time.deltaTime;
		if (!m_bStarted)
		{
			m_bStarted = true;
			m_fDelayLeft = delay;
		}
		if (m_fDelayLeft > 0f)
		{
			m_fDelayLeft -= dt;
			return;
		}
		m_fFactor += amountPerDelta * dt;
		if (style == Style.Loop) m_fFactor -= Mathf.Floor(m_fFactor);
		else if (style == Style.PingPong && (m_fFactor > 1f || m_fFactor < 0f))
		{
			m_fFactor = m_fFactor > 1f ? 2f - m_fFactor : -m_fFactor;
			m_fDir = -m_fDir;
		}
		else if (style == Style.Once && (m_fFactor >= 1f && m_fDir > 0f || m_fFactor <= 0f && m_fDir < 0f))
		{
			m_fFactor = Mathf.Clamp01(m_fFactor);
			OnUpdate(m_fFactor);
			enabled = false;
			UITweener prev = current;
			current = this;
			EventDelegate.Execute(onFinished);
			OnFinished();
			current = prev;
			return;
		}
		OnUpdate(Mathf.Clamp01(m_fFactor));
	}

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	public void Play(bool forward)
	{
		m_fDir = forward ? 1f : -1f;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		m_bStarted = false;
		m_fFactor = m_fDir < 0f ? 1f : 0f;
		OnUpdate(m_fFactor);
	}

	protected abstract void OnUpdate(float factor);
	protected virtual void OnFinished() { }
}

public class TweenScale : UITweener
{
	public Vector3 from	= Vector3.one;
	public Vector3 to	= Vector3.one;

	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }
	protected override void OnUpdate(float f) { value = from * (1f - f) + to * f; }
	protected override void OnFinished() { UICamera.Notify(gameObject, "OnTweenScaleFinished", null); }
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }
	protected override void OnUpdate(float f) { value = from * (1f - f) + to * f; }
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }
	protected override void OnUpdate(float f) { value = Quaternion.Euler(from * (1f - f) + to * f); }
}

// Fades the UIRect (widget or panel) on its object.
public class TweenAlpha : UITweener
{
	public float from	= 1f;
	public float to		= 1f;

	public float value
	{
		get { UIRect r = GetComponent<UIRect>(); return r != null ? r.alpha : 1f; }
		set { UIRect r = GetComponent<UIRect>(); if (r != null) r.alpha = value; }
	}
	protected override void OnUpdate(float f) { value = from * (1f - f) + to * f; }
}

// Moves its object to target at a speed set by strength, then switches itself off.
public class SpringPosition : MonoBehaviour
{
	public Vector3	target;
	public float	strength	= 10f;

	void Update()
	{
		Vector3 pos = transform.localPosition;
		float t = 1f - Mathf.Exp(-strength * Time.deltaTime);
		pos = pos + (target - pos) * t;
		if ((target - pos).magnitude < 0.01f)
		{
			pos = target;
			enabled = false;
		}
		transform.localPosition = pos;
	}
}
