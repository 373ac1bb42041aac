using UnityEngine;

/// <summary>
/// Plays a UI sound effect
/// </summary>
public class UISoundExcute : MonoBehaviour {
	public AudioClip	audioClip = null;
	
	public float		volume = 1.0f;
	public float		pitch = 1.0f;

	/// <summary>
	/// Plays the assignment sound.
	/// </summary>
	public void Play () {
		// With no clip assigned, Play does nothing.
		if (null != audioClip)
		{
			NGUITools.PlaySound(audioClip, volume, pitch);
		}
	}
}
