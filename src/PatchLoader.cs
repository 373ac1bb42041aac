/*
 * Reads a text list of asset bundles from a server, then downloads each bundle in order and
 * records the last downloaded version of each in PlayerPrefs. CheckPatch must run first. It stores
 * the base URL, adds each listed entry to ResMgr, and reports the size in MB of entries whose
 * stored version differs. StartPatch then walks the ResMgr list by index. _NextPatch begins one
 * download, and Update polls it every frame, saving its version and bundle before moving on. This
 * continues until every entry is done or one fails.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class PatchLoader : MonoBehaviour
{
	/// <summary>
	/// Set in the constructor so other scripts can reach the instance without a scene lookup.
	/// </summary>
	public static PatchLoader ins;

	private string mUrlPath;

	public bool ForceClearCache = false;			// 강제로 캐쉬 삭제
	public long CacheSizeMb = 500;					// 최대 캐쉬 사이즈 ( 기본 500 Mb )
	const string BundleVersionKey = "BundleVersion";// 플레이어 프리프스에 저장되어지는 번들 버전. 패치용으로 쓰여진다

	public PatchLoader()
	{
		ins = this;
	}

	public delegate void OnCheckPatch(bool bRet, float fSizeMb);
	OnCheckPatch			mOnCheckPatch;
	bool					mPatching = false;

	public void CheckPatch( string strUrlPath, string strInfoName, OnCheckPatch pCallback )
	{		
		// 기가바이트데이터가 꽉차면 캐쉬를 지워주자.
		if( ForceClearCache || Caching.spaceOccupied > (CacheSizeMb * (1024 * 1024)))
		{
			Caching.CleanCache();

			// Stored versions are erased too, so every bundle counts as changed in the next size
			// total; the loop stops at the first missing index.
			for( int i = 0; PlayerPrefs.HasKey(BundleVersionKey + i); i++ )
				PlayerPrefs.DeleteKey( BundleVersionKey + i );
		}

		mUrlPath = strUrlPath;
		mOnCheckPatch = pCallback;
		StartCoroutine( _CheckPatch( strInfoName ) );
	}
	IEnumerator _CheckPatch( string strInfoName )
	{
		WWW down = new WWW(mUrlPath+strInfoName);
		yield return down;

		if( down.error != null )
		{	
			Debug.LogError( down.error + " URL:" + mUrlPath + strInfoName );

			if( mOnCheckPatch != null )
				mOnCheckPatch( false, 0.0f );
		}
		else
		{
			string strData = down.text;
			// A file that downloads with empty text still reports failure with size 0.
			if( strData == null || strData.Length == 0 )
			{
				Debug.LogError( "Null patch text. URL:" + mUrlPath + strInfoName );

				if( mOnCheckPatch != null )
					mOnCheckPatch( false, 0.0f );
				yield break;
			}
		
			float fSize = 0.0f;
			StringReader reader = new StringReader( strData );

			while( true )
			{				
				string line = reader.ReadLine();
				// A blank line ends the list, so any lines after it are ignored.
				if( string.IsNullOrEmpty(line) )
					break;
					
				// Each line must be "file,version,sizeKb"; a missing field or a non-numeric value
				// throws.
				string[] strs = line.Split(',');
				string strFile = strs[0];

				BundleInfo pInfo = new BundleInfo();
				pInfo.mFile = strFile;
				pInfo.mPatchVer = int.Parse(strs[1]);								
				pInfo.mSizeKb = float.Parse(strs[2]);

				// The key index is the bundle count before Add, which is the position this entry
				// will take in ResMgr and the same index Update saves under; an unset key reads as
				// 0.
				int oldVer = PlayerPrefs.GetInt( BundleVersionKey+ResMgr.GetBundleCount() );
				if( oldVer != pInfo.mPatchVer )
					fSize += pInfo.mSizeKb/1024;

				ResMgr.Add( pInfo );
			}

			if( mOnCheckPatch != null )
				mOnCheckPatch( true, fSize );
		}		
	}

	public delegate void OnPatchStart(string strFile);
	OnPatchStart mOnPatchStart;

	public delegate void OnPatching( float fRate );
	OnPatching mOnPatching;

	public delegate void OnPatchEnd( bool bSuccess );
	OnPatchEnd mOnPatchEnd;
	
	public void StartPatch( OnPatchStart pStart, OnPatching pIng, OnPatchEnd pEnd )
	{		
		mPatching = true;

		mOnPatchStart = pStart;
		mOnPatching = pIng;
		mOnPatchEnd = pEnd;

		// _NextPatch increments first, so -1 makes the first download index 0.
		mCurBundle = -1;
		_NextPatch();
	}
	void _NextPatch()
	{		
		mCurBundle++;
		// An empty list ends at once with success.
		if( mCurBundle == ResMgr.GetBundleCount() )
		{
			_PatchEnd( true );
			return;
		}

		BundleInfo pInfo = ResMgr.GetBundle(mCurBundle);
		if( pInfo == null )
		{
			_NextPatch();
			return;
		}
		
		// Unity keys this cache by URL and version, so an unchanged version is served from the
		// cache instead of being downloaded again.
		pInfo.mWWW = WWW.LoadFromCacheOrDownload( mUrlPath+pInfo.mFile, pInfo.mPatchVer );
			
		if( mOnPatchStart != null )
			mOnPatchStart( pInfo.mFile );
	}

	/// <summary>
	/// Index into ResMgr of the bundle in progress; Update reads it every frame while mPatching is
	/// set.
	/// </summary>
	int mCurBundle = 0;
	void _PatchEnd( bool bRet )
	{
		mPatching = false;

		if( mOnPatchEnd != null )
			mOnPatchEnd( bRet );
	}
		
	void Update()
	{
		if( !mPatching )
			return;

		BundleInfo pInfo = ResMgr.GetBundle(mCurBundle);

		// An error ends the whole run, and later bundles are not attempted.
		if( pInfo.mWWW.error != null )
		{
			Debug.LogError( "PatchLoader Load Error:" + pInfo.mWWW.error + ", File:" + pInfo.mFile );
			_PatchEnd( false );
		}
		else if (pInfo.mWWW.isDone)
		{
			// The version is saved only after success, so a failed bundle still counts as changed
			// on the next check.
			PlayerPrefs.SetInt( BundleVersionKey+mCurBundle, pInfo.mPatchVer );
			pInfo.mBundle = pInfo.mWWW.assetBundle;
			_NextPatch();
		}
		else if( mOnPatching != null )
			mOnPatching( pInfo.mWWW.progress );
	}
}
