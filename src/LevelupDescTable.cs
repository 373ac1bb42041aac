/*
 * Loads level-keyed description text from XML into a map from level to a list of entries, then
 * serves lookups or a random pick per level. Each of the three loaders (file path, Resources
 * asset, raw string) scans for <row> elements and hands the reader to ReadElement, which consumes
 * the row up to its closing tag and uses ReadText for each field value. Rows sharing a level are
 * appended to the same list, and nothing is cleared between loads, so loading the same data twice
 * doubles every list.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;

public class LevelupDescTable : Save
{
	public class Profile
	{
		public int lv;
		public string desc;
	}
	
	/// <summary>
	/// Level to all entries read for it, in document order; a level missing from the data has no
	/// key rather than an empty list.
	/// </summary>
	private Dictionary<int,List<Profile>> m_tTable = new Dictionary<int,List<Profile>>();
	
	public LevelupDescTable( define.eSave eID ) : base( eID )
	{
	}
	
	public List<Profile> GetProfile( int iLv )
	{
		if( m_tTable.ContainsKey( iLv ) == false )
			return null;
		return m_tTable[ iLv ];
	}
	
	// 랜덤으로 가져옴
	public Profile GetRandomProfile( int iLv )
	{
		List<Profile> pProfile = GetProfile( iLv );
		if( pProfile == null )
			return null;
		if( pProfile.Count <= 0 )
			return null;
		
		// The remainder keeps the index in range: with 3 entries, a draw of 7 gives 7 % 3 = 1.
		int iIdx = UnityEngine.Random.Range( 0 , 10000 ) % pProfile.Count;
		return pProfile[ iIdx ];
	}
	
	public int GetCount()
	{
		return m_tTable.Count; 
	}
	
	public Dictionary<int,List<Profile>>.Enumerator GetIterator()
	{
		return m_tTable.GetEnumerator();
	}
	
	public bool Read( string tPath , string tFileName )
	{
		XmlTextReader xr = new XmlTextReader( tPath + "/" + tFileName );
		// With no resolver, external DTDs and entities referenced by the XML are not fetched.
		xr.XmlResolver = null;
		while( xr.Read() )
		{
			switch( xr.NodeType )
			{
			case XmlNodeType.Element:
			{
				if( xr.Name.CompareTo( "row" ) == 0 )
				{
					ReadElement( xr , m_tTable );
				}
			}break;
			}
		}
		xr.Close();
		return true;
	}
	
	public bool ReadFromResources( string tPath )
	{
		TextAsset pAsset = (TextAsset)ResMgr.Load( tPath );
		XmlTextReader xr = new XmlTextReader( new System.IO.StringReader( pAsset.text ) );
		xr.XmlResolver = null;
		while( xr.Read() )
		{
			switch( xr.NodeType )
			{
			case XmlNodeType.Element:
			{
				if( xr.Name.CompareTo( "row" ) == 0 )
				{
					ReadElement( xr , m_tTable );
				}
			}break;
			}
		}
		xr.Close();
		return true;
	}
	
	public bool ReadFromText( string pText )
	{
		XmlTextReader xr = new XmlTextReader( new System.IO.StringReader( pText ) );
		xr.XmlResolver = null;
		while( xr.Read() )
		{
			switch( xr.NodeType )
			{
			case XmlNodeType.Element:
			{
				if( xr.Name.CompareTo( "row" ) == 0 )
				{
					ReadElement( xr , m_tTable );
				}
			}break;
			}
		}
		xr.Close();
		return true;
	}
	
	private void ReadElement( XmlTextReader xr , Dictionary<int, List<Profile>> pTable )
	{
		Profile profile = null;
		
		while( xr.Read() )
		{
			switch( xr.NodeType )
			{
			case XmlNodeType.Element:
			{
				if( xr.Name.CompareTo( "lv" ) == 0 )
				{
					// The level must come before desc in a row, because desc is written into the
					// entry created here.
					int lv = int.Parse( ReadText( xr ) );
					List<Profile> pProfileList = null;
					if( pTable.ContainsKey( lv ) )
					{
						pProfileList = m_tTable[ lv ];
					}
					else
					{
						pProfileList = new List<Profile>();
						pTable.Add( lv , pProfileList );
					}
					
					profile = new Profile();
					pProfileList.Add( profile );
					profile.lv = lv;
				}
				else if( xr.Name.CompareTo( "desc" ) == 0 )
				{
					profile.desc = ReadText( xr );
				}
			}break;
			case XmlNodeType.EndElement:
			{
				if( xr.Name.CompareTo( "row" ) == 0 )
				{
					return;
				}
			}break;
			}
		}
	}
	
	// 메타데이터 취득하기
	private string ReadText( XmlTextReader xr )
	{
		if( xr.IsEmptyElement )
			return string.Empty;
		while( xr.Read() )
		{
			switch( xr.NodeType )
			{
			case XmlNodeType.Text:
			{
				return xr.Value;
			}break;
			case XmlNodeType.EndElement:
			{
				return string.Empty;
			}
			}
		}
		return string.Empty;
	}
}
