// Stand-in for NGUI's UISpriteAnimation: steps the UISprite on its object through the atlas sprites
// whose names start with namePrefix, framesPerSecond frames a second; without loop it stops at the
// last frame. isPlaying is false once it stopped or when the atlas has no such sprites.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	public int		framesPerSecond	= 30;
	public bool		loop			= true;
	string			m_pPrefix		= "";
	List<string>	m_tFrames;
	int				m_iIndex;
	float			m_fDelta;
	bool			m_bActive		= true;

	public string namePrefix
	{
		get { return m_pPrefix; }
		set
		{
			if (m_pPrefix == value) return;
			m_pPrefix = value ?? "";
			m_tFrames = null;
			m_iIndex = 0;
			m_bActive = true;
		}
	}

	public bool isPlaying { get { return enabled && m_bActive; } }

	void Update()
	{
		if (!m_bActive || framesPerSecond <= 0) return;
		UISprite sp = GetComponent<UISprite>();
		if (m_tFrames == null)
		{
			m_tFrames = new List<string>();
			if (sp != null && sp.atlas != null)
				foreach (string s in sp.atlas.spriteList)
					if (s.StartsWith(m_pPrefix)) m_tFrames.Add(s);
			m_tFrames.Sort();
		}
		if (m_tFrames.Count == 0)
		{
			m_bActive = false;
			return;
		}
		m_fDelta += Time.deltaTime;
		float fRate = 1f / framesPerSecond;
		while (m_bActive && m_fDelta >= fRate)
		{
			m_fDelta -= fRate;
			if (++m_iIndex < m_tFrames.Count) continue;
			if (loop) m_iIndex = 0;
			else
			{
				m_iIndex = m_tFrames.Count - 1;
				m_bActive = false;
			}
		}
		sp.spriteName = m_tFrames[m_iIndex];
	}
}
