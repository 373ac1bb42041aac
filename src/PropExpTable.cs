/*
 * Loads the experience needed per level for each prop type from XML, keeping one level-keyed map
 * per type. The loaders pass each <row> to ReadElement, which reads the type first and then files
 * the level's entry into that type's map, reading values through ReadText. Lookups, counts and
 * iteration all select the map by casting the eProp value to an array index.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;

public class PropExpTable : Save
{
	public class Profile
	{
		public define.eProp type;
		public int lv;
		public int need_exp;
	};
	
	/// <summary>
	/// Five maps, one per prop type; an eProp whose int value is outside 0 to 4 makes indexing
	/// throw IndexOutOfRangeException.
	/// </summary>
	private Dictionary<int,Profile>[] m_tTable = new Dictionary<int,Profile>[5];
	
	public PropExpTable( define.eSave eID ) : base( eID )
	{
		for( int i = 0; i < 5; ++i )
		{
			m_tTable[ i ] = new Dictionary<int,Profile>();
		}
	}
	
	public Profile GetProfile( define.eProp e, int lv )
	{
		Dictionary<int,Profile> pTable = m_tTable[ (int)e ];
		if( pTable.ContainsKey( lv ) == false )
			return null;
		return pTable[ lv ];
	}
	
	
	public int GetCount( define.eProp e )
	{
		return m_tTable[ (int)e ].Count;
	}
	
	public Dictionary<int,Profile>.Enumerator GetIterator( define.eProp e )
	{
		return m_tTable[ (int)e ].GetEnumerator();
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
	
	private void ReadElement( XmlTextReader xr , Dictionary<int, Profile>[] tTable )
	{
		// type must be read before lv in a row, because lv picks its map from the current type;
		// NUM_OF_PROP is the value until then.
		define.eProp type = define.eProp.NUM_OF_PROP;
		Profile profile = null;
		
		while( xr.Read() )
		{
			switch( xr.NodeType )
			{
			case XmlNodeType.Element:
			{
				if( xr.Name.CompareTo( "type" ) == 0 )
				{
					type = (define.eProp)int.Parse( ReadText( xr ) );
				}
				else if( xr.Name.CompareTo( "lv" ) == 0 )
				{
					Dictionary<int,Profile> pTable = tTable[ (int)type ];
					
					int lv = int.Parse( ReadText( xr ) );
					profile = new Profile();
					// Add throws ArgumentException if this type already has the level, so each
					// type-and-level pair may appear only once, including across repeated loads.
					pTable.Add( lv , profile );
					
					profile.type = type;
					profile.lv = lv;
				}
				else if( xr.Name.CompareTo( "need_exp" ) == 0 )
				{
					// Written into the entry made by the latest lv element of the row.
					profile.need_exp = int.Parse( ReadText( xr ) );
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
