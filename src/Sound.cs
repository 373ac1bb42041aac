/*
 * Stores audio clips in two dictionaries, one keyed by effect and one by background track, and
 * plays them through the AudioSource on a GameObject the caller passes in, adding a source if the
 * object has none. An effect plays once and replaces whatever that source was playing. A
 * background track loops, and the class remembers its source and enum so StopBg, Pause, Resume and
 * the queries act on it. Each Play returns early when its Preference switch is off. A clip must be
 * registered with Add before it is played: the dictionary indexer throws for an unknown key, and
 * Add throws on a duplicate.
 */
using System.Collections.Generic;
using UnityEngine;

public class Sound
{
	public enum eEffect
	{
		s_01=0,
		s_02_f1,
		s_02_f2,
		s_02_m1,
		s_02_m2,
		s_03,
		s_04,
		s_05,
		s_06,
		s_07c,
		s_07d,
		s_08,
		s_09,
		s_10,
		s_11a,
		s_12,
		s_13,
		s_14,
		Sound_01,
		Sound_02,
		Sound_03,
		Sound_04,
		Sound_05,
		Sound_06,
		Sound_07,
		Sound_08,
		Sound_09,
		Sound_10,
		Sound_11,
		Sound_12,
		Sound_13,
		Sound_14,
		Sound_15,
		Sound_16,
		Sound_17,
		Sound_18,
		Sound_19,
		Sound_20,
		Sound_21,
		Sound_22,
		Sound_23,
		Sound_24,
		Sound_25,
		Sound_26,
		Sound_27,
		Sound_28,
		Sound_29,
		RUN,
		colliderobs,
		getitem_boost,
		getitem_coin,
		getitem_mag,
		getitem_potion,
		getitem_score,
		getitem_doublepotion,
		getitem_granu,
		getitem_superboost,
		jump,
		result1,
		result2,
		uiclick,
		m_finish_1,
		m_finish_2,
		m_finish_3,
		m_finish_4,
		m_finish_5,
		m_finish_6,
		m_finish_7,
		m_finish_8,
		m_finish_9,
		m_finish_10,
		machine,
		recycle,
		fever_object,
		NUM_OF_EFFECT
	};
	
	public enum eBg
	{
		invalid=-1,
		m_01_f=0,
		m_02_c,
		m_03_a,
		babyroom_bg,
		bathroom_bg,
		kitchen_bg,
		playroom_bg,
		boostStat,
		LeaderBoardbgm,
		Stage_1bgm,
		Stage_2bgm,
		Stage_3bgm,
		m_01_e,
		NUM_OF_BG
	};
	
	/// <summary>
	/// Source of the last started background; it is cleared only when a stop finds it playing.
	/// </summary>
	private AudioSource m_pPlayingBg = null;
	private Dictionary<eEffect, AudioClip> m_tEffect = new Dictionary<eEffect, AudioClip>();
	private Dictionary<eBg, AudioClip> m_tBG = new Dictionary<eBg, AudioClip>();
	/// <summary>
	/// Which background was last started; invalid means none has started, or StopBg stopped it.
	/// </summary>
	private eBg m_ePlayingBg = eBg.invalid;

	public Sound()
	{

	}

	// effect
	public void Add(eEffect e, AudioClip pClip)
	{
		m_tEffect.Add(e, pClip);
	}

	public void Play(eEffect e, GameObject pPos)
	{
		if(!Preference.IsEnableEffectSound())
		{
			Debug.Log ("effect sound off");
			return;
		}
		AudioClip pClip = m_tEffect[e];
		AudioSource pAudio = pPos.GetComponent<AudioSource>();
		if(null == pAudio)
		{
			pAudio = pPos.AddComponent<AudioSource>();
			// A newly added source is set not to start by itself; only the explicit Play below
			// starts it.
			pAudio.playOnAwake = false;
		}
		// There is one AudioSource per object, so a new effect cuts off the previous sound on that
		// object, including a background track playing there.
		if(pAudio.isPlaying)
		{
			pAudio.Stop();
		}
		pAudio.clip = pClip;
		pAudio.Play();
	}

	public void Stop(GameObject pPos)
	{
		AudioSource pAudio = pPos.GetComponent<AudioSource>();
		if(null == pAudio)
		{
			return;
		}
		pAudio.Stop();
	}

	public bool IsPlayingEffect(GameObject pPos)
	{
		AudioSource pAudio = pPos.GetComponent<AudioSource>();
		if(null == pAudio)
		{
			return false;
		}
		return pAudio.isPlaying;
	}

	/// <summary>
	/// True only when this object's source holds this effect's clip and is playing, so another
	/// effect on the same object gives false.
	/// </summary>
	public bool IsPlayingEffect(eEffect e, GameObject pPos)
	{
		AudioClip pClip = m_tEffect[e];
		AudioSource pAudio = pPos.GetComponent<AudioSource>();
		if(null == pAudio)
		{
			return false;
		}
		if(pAudio.clip != pClip)
		{
			return false;
		}
		return pAudio.isPlaying;
	}

	// bg
	public void Add(eBg e, AudioClip pClip)
	{
		m_tBG.Add(e, pClip);
	}

	public void Play(eBg e, GameObject pPos)
	{
		if(!Preference.IsEnableBgSound())
		{
			Debug.Log ("bg sound off");
			return;
		}

		// Stops the previous background even when it sits on another object; a paused one is not
		// stopped here, and its reference is overwritten below.
		if(null != m_pPlayingBg)
		{
			if(m_pPlayingBg.isPlaying)
			{
				m_pPlayingBg.Stop();
				m_pPlayingBg = null;
			}
		}
		AudioClip pClip = m_tBG[e];
		AudioSource pAudio = pPos.GetComponent<AudioSource>();
		if(null == pAudio)
		{
			pAudio = pPos.AddComponent<AudioSource>();
		}
		if(pAudio.isPlaying)
		{
			pAudio.Stop();
		}
		pAudio.clip = pClip;
		pAudio.loop = true;
		pAudio.Play();
		m_pPlayingBg = pAudio;
		m_ePlayingBg = e;
	}

	public void StopBg()
	{
		if(null == m_pPlayingBg)
		{
			return;
		}
		// A paused or finished background fails this check, so the remembered source and enum stay
		// set.
		if(m_pPlayingBg.isPlaying)
		{
			m_pPlayingBg.Stop();
			m_pPlayingBg = null;
			m_ePlayingBg = eBg.invalid;
		}
	}
	
	public bool IsPlayingBg()
	{
		if(null == m_pPlayingBg)
		{
			return false;
		}
		return m_pPlayingBg.isPlaying;
	}
	
	public eBg GetPlayingBg()
	{
		return m_ePlayingBg;
	}

	public void Pause()
	{
		if(null == m_pPlayingBg)
		{
			return;
		}
		// Pause and Resume act only on the remembered background source and do nothing before any
		// background has started.
		m_pPlayingBg.Pause();
	}

	public void Resume()
	{
		if(null == m_pPlayingBg)
		{
			return;
		}
		m_pPlayingBg.UnPause();
	}
}
