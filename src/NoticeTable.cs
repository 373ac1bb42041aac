/*
 * Loads notice entries, each an image URL and a URL to move to, from XML into a map keyed by order
 * of appearance. The three loaders find <row> elements and pass the reader to ReadElement, which
 * reads values through ReadText until the row's end tag. Clear empties the map so that a following
 * load numbers entries from zero again; without it, a new load keeps appending.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;

public class NoticeTable : Save
{
	public class Profile
	{
		public string img_url;
		public string move_url;
	}
	
	/// <summary>
	/// Keys run 0, 1, 2 and so on in the order img_url elements were read, so GetProfile takes a
	/// position rather than an ID.
	/// </summary>
	private Dictionary<int,Profile> m_tTable = new Dictionary<int,Profile>();
	
	public NoticeTable( define.eSave eID ) : base( eID )
	{
	}

	/// <summary>
	/// Needed before reloading, since keys come from the entry count.
	/// </summary>
	public void Clear()
	{
		m_tTable.Clear();
	}

	public Profile GetProfile( int iIndex )
	{
		if( m_tTable.ContainsKey( iIndex ) == false )
			return null;
		return m_tTable[ iIndex ];
	}
	
	public int GetCount()
	{
		return m_tTable.Count; 
	}
	
	public Dictionary<int,Profile>.Enumerator GetIterator()
	{
		return m_tTable.GetEnumerator();
	}
	
	public bool Read( string tPath , string tFileName )
	{
		XmlTextReader xr = new XmlTextReader( tPath + "/" + tFileName );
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
	
	private void ReadElement( XmlTextReader xr , Dictionary<int, Profile> pTable )
	{
		Profile profile = null;
		
		while( xr.Read() )
		{
			switch( xr.NodeType )
			{
			case XmlNodeType.Element:
			{
				if( xr.Name.CompareTo( "img_url" ) == 0 )
				{
					string ori_img_ur = ReadText( xr );
					// The next key is the current entry count: with entries 0 and 1 present, this
					// notice becomes key 2.
					int iIndex = pTable.Count;
					if( pTable.ContainsKey( iIndex ) )
					{
						profile = m_tTable[ iIndex ];
					}
					else
					{
						profile = new Profile();
						pTable.Add( iIndex , profile );
					}
					profile.img_url = ori_img_ur;
				}
				else if( xr.Name.CompareTo( "move_url" ) == 0 )
				{
					// move_url goes to the entry made by the most recent img_url, so img_url must
					// come first in a row.
					profile.move_url = ReadText( xr );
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
