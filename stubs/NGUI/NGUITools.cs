// Stand-in for NGUI's NGUITools: the UI sound volume and PlaySound, which plays a clip on one shared
// AudioSource at the given volume times soundVolume (nothing is heard; the source records it).
using UnityEngine;

static public class NGUITools
{
	static AudioSource	ms_pSource;

	static public float soundVolume = 1f;

	static public AudioSource PlaySound(AudioClip clip, float volume, float pitch)
	{
		volume *= soundVolume;
		if (clip == null || volume <= 0.01f) return null;
		if (ms_pSource == null)
		{
			GameObject go = new GameObject("NGUISound");
			Object.DontDestroyOnLoad(go);
			ms_pSource = go.AddComponent<AudioSource>();
		}
		ms_pSource.clip = clip;
		ms_pSource.volume = volume;
		ms_pSource.Play();
		return ms_pSource;
	}
}
