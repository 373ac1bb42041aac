/*
 * Loads one reward entry per level (item, count, description) from XML into a level-keyed map for
 * lookup by level. The loaders differ only in where the XML text comes from; each finds <row>
 * elements and passes the reader to ReadElement, which fills fields until the row's end tag,
 * reading values through ReadText. A level seen again, in the same load or a later one, reuses the
 * existing entry, so later rows overwrite only the fields they contain.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;

public class LevelupTable : Save
{
	public class Profile
	{
		public int lv;
		public int item;
		public int count;
		public string desc;
	}
	
	/// <summary>
	/// One entry per level; GetProfile returns null for a level with no row.
	/// </summary>
	private Dictionary<int,Profile> m_tTable = new Dictionary<int,Profile>();
	
	public LevelupTable( define.eSave eID ) : base( eID )
	{
	}
	
	public Profile GetProfile( int iLv )
	{
		if( m_tTable.ContainsKey( iLv ) == false )
			return null;
		return m_tTable[ iLv ];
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
				if( xr.Name.CompareTo( "lv" ) == 0 )
				{
					// An empty or non-numeric lv makes int.Parse throw, ending the whole load with
					// an exception.
					int lv = int.Parse( ReadText( xr ) );
					if( pTable.ContainsKey( lv ) )
					{
						profile = m_tTable[ lv ];
					}
					else
					{
						profile = new Profile();
						pTable.Add( lv , profile );
					}
					// lv must precede item, count and desc in a row, since those fields are
					// written into the entry chosen here.
					profile.lv = lv;
				}
				else if( xr.Name.CompareTo( "item" ) == 0 )
				{
					profile.item = int.Parse( ReadText( xr ) );
				}
				else if( xr.Name.CompareTo( "count" ) == 0 )
				{
					profile.count = int.Parse( ReadText( xr ) );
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
		// A self-closing tag such as <desc/> yields an empty string without advancing the reader.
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
