/*
 * Plays sound effects picked at random from typed groups through one AudioSource that Awake adds
 * to this GameObject, and exposes the last awakened instance as ins. Awake indexes SfxGroups by
 * Type, so a duplicate type throws there and an unlisted type throws when played. Nothing plays
 * while the NGUI sound volume is zero; a looping group keeps playing until Stop or another
 * single-group Play gets past its checks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SfxGroupMgr : MonoBehaviour
{
	public static SfxGroupMgr ins;

	[System.Serializable]
	public class SfxGroup
	{
		public SfxGroupType Type;
		public AudioClip[] Clips;
		/// <summary>
		/// A PlayOnce group sounds only on its first Play that gets past the volume and empty-clip
		/// checks; EverPlayed is not reset here.
		/// </summary>
		public bool PlayOnce = false;
		[HideInInspector]
		public bool EverPlayed = false;
	}

	private AudioSource mAudio;
	public SfxGroup[] SfxGroups;
	private Dictionary<SfxGroupType, SfxGroup> mGroups = new Dictionary<SfxGroupType, SfxGroup>();
	private Coroutine mPlayLoopInGroup = null;

	void Awake ()
	{
		ins = this;
		mAudio = gameObject.AddComponent<AudioSource>();
		mAudio.playOnAwake = false;

		for (int i = 0; i < SfxGroups.Length; ++i) {
			mGroups.Add(SfxGroups[i].Type, SfxGroups[i]);
		}
	}

	public void Play(SfxGroupType eGroup, bool bLoopInGroup = false)
	{
		if (NGUITools.soundVolume == 0.0f)
			return;
		SfxGroup pGroup = mGroups[eGroup];
		if (pGroup.Clips.Length == 0)
			return;
		if (pGroup.PlayOnce && pGroup.EverPlayed)
			return;
		pGroup.EverPlayed = true;
		if (mPlayLoopInGroup != null) {
			StopCoroutine(mPlayLoopInGroup);
			mPlayLoopInGroup = null;
		}
		if (bLoopInGroup) {
			mPlayLoopInGroup = StartCoroutine(PlayLoopInGroup(eGroup));
		}
		else {
			mAudio.clip = pGroup.Clips[Random.Range(0, pGroup.Clips.Length)];
			mAudio.Play();
		}
	}

	/// <summary>
	/// Plays random clips back to back, re-picking every 0.1 seconds while the pick repeats the
	/// previous clip in a group of more than one.
	/// </summary>
	IEnumerator PlayLoopInGroup(SfxGroupType eGroup)
	{
		SfxGroup pGroup = mGroups[eGroup];

		AudioClip pLastClip = null;
		while (true) {
			AudioClip pClip = null;
			while (true) {
				pClip = pGroup.Clips[Random.Range(0, pGroup.Clips.Length)];
				if (pClip == pLastClip && pGroup.Clips.Length > 1) {
					yield return new WaitForSeconds(0.1f);
					continue;
				}
				break;
			}
			pLastClip = pClip;
			mAudio.clip = pClip;
			mAudio.Play();
			yield return new WaitForSeconds(pClip.length);
		}
	}

	public void Stop()
	{
		if (mPlayLoopInGroup != null) {
			StopCoroutine(mPlayLoopInGroup);
			mPlayLoopInGroup = null;
		}
		mAudio.Stop();
	}

	public void Play(SfxGroupType[] eGroups)
	{
		if (NGUITools.soundVolume == 0.0f)
			return;
		int iClips = 0;
		for (int i = 0; i < eGroups.Length; ++i) {
			iClips += mGroups[eGroups[i]].Clips.Length;
		}
		// Weights each group by its clip count, then picks a clip within it: groups of 1 and 3
		// clips give the second 3 chances in 4.
		int iPick = Random.Range(0, iClips);
		SfxGroup pPick = null;
		int iCount = 0;
		for (int i = 0; i < eGroups.Length; ++i) {
			SfxGroup pGroup = mGroups[eGroups[i]];
			iCount += pGroup.Clips.Length;
			if (iPick < iCount) {
				pPick = pGroup;
				break;
			}
		}
		if (pPick != null) {
			mAudio.clip = pPick.Clips[Random.Range(0, pPick.Clips.Length)];
			mAudio.Play();
		}
	}
}
