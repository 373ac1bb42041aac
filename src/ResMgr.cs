/*
 * Holds the shared list of bundle entries that PatchLoader fills, and loads assets by path. It
 * searches the downloaded bundles in list order and falls back to Resources when none contains the
 * path. Every entry's mBundle must be set before any load call, since each search calls Contains
 * on it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// One row of the patch list: mFile, mPatchVer and mSizeKb come from the list file, mWWW is set
/// when its download begins, and mBundle is set when it ends.
/// </summary>
public class BundleInfo
{
	public WWW mWWW;				// www
	public string mFile;			// 파일명
	public int mPatchVer;			// 버전
	public float mSizeKb;			// 사이즈
	public AssetBundle mBundle;	// 번들
}

public class ResMgr
{
	/// <summary>
	/// Static, so the list lives for the whole run and is shared by every caller; its indices match
	/// the BundleVersion keys in PlayerPrefs.
	/// </summary>
	static List<BundleInfo> mBundles = new List<BundleInfo>();
	public static void Add( BundleInfo pInfo )
	{
		mBundles.Add( pInfo );
	}

	public static BundleInfo GetBundle( int nIndex )
	{
		// An index outside the list throws ArgumentOutOfRangeException.
		return mBundles[nIndex];
	}
	public static int GetBundleCount()
	{
		return mBundles.Count;
	}

	public static UnityEngine.Object Load( string path )
	{
		UnityEngine.Object pRet = null;
		for( int i=0; i<mBundles.Count; i++ )
		{
			// The first bundle containing the path wins; if its load returns null, null is
			// returned without trying Resources.
			if( mBundles[i].mBundle.Contains(path) )
			{	
				pRet = mBundles[i].mBundle.LoadAsset( path );
				
				if( pRet == null )
				{
					Debug.LogWarning("ResMgr.Load() from assetbundle returned null : " + path );
				}
				
				return pRet;				
			}
		}
	
		// Reached only when no bundle contains the path.
		pRet = Resources.Load( path );
		
		if( pRet == null )
		{
			Debug.LogWarning("ResMgr.Load() from resources returned null : " + path );
		}
		
		return pRet;
	}
	public static T Load<T>( string path ) where T : UnityEngine.Object
	{
		T pRet = null;
		for( int i=0; i<mBundles.Count; i++ )
		{
			if( mBundles[i].mBundle.Contains(path) )
			{	
				pRet = mBundles[i].mBundle.LoadAsset<T>( path );
				
				if( pRet == null )
				{
					Debug.LogWarning("ResMgr.Load<T>() from assetbundle returned null : " + path );
				}
				
				return pRet;				
			}
		}
		
		pRet = Resources.Load<T>( path );
		
		if( pRet == null )
		{
			Debug.LogWarning("ResMgr.Load<T>() from resources folder returned null : " + path );
		}

		return pRet;
	}

	public static T[] LoadAll<T>( string path ) where T : UnityEngine.Object
	{
		for( int i=0; i<mBundles.Count; i++ )
		{
			if( mBundles[i].mBundle.Contains(path) )
			{	
				// Returns the main asset and its sub-assets of type T from the first bundle that
				// contains the path.
				return mBundles[i].mBundle.LoadAssetWithSubAssets<T>( path );				
			}
		}
		
		return Resources.LoadAll<T>( path );		
	}	
	
	public static UnityEngine.Object[] LoadAll(string path)
	{
		for( int i=0; i<mBundles.Count; i++ )
		{
			Debug.Log(mBundles[i].mBundle.Contains(path));
			if( mBundles[i].mBundle.Contains(path) )
			{	
				mBundles[i].mBundle.LoadAssetWithSubAssets( path );

				if( mBundles[i].mBundle.LoadAssetWithSubAssets( path ) == null )
				{
					Debug.LogWarning("ResMgr.Load() from assetbundle returned null : " + path );
				}

				return mBundles[i].mBundle.LoadAssetWithSubAssets( path );				
			}
		}
		
		return Resources.LoadAll( path );
	}

	public static UnityEngine.Object[] FindObjectsOfTypeAll(Type type)
	{
		List<UnityEngine.Object> list = new List<UnityEngine.Object>();
		
		UnityEngine.Object[] pT;

		for( int i=0; i<mBundles.Count; i++ )
		{
			// Assets of the type from every bundle come first in the result, followed by the
			// objects of that type that Unity holds in memory.
			UnityEngine.Object[] objs = mBundles[i].mBundle.LoadAllAssets( type );
			for( int j=0; j<objs.Length; j++ )
				list.Add(objs[j]);
		}

		pT = UnityEngine.Resources.FindObjectsOfTypeAll( type );
		for( int i=0; i<pT.Length; i++ )
			list.Add( pT[i] );

		return list.ToArray();
	}
}
