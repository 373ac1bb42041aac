/*
 * Loads the codes of decoration items from XML and offers lookup by code or by position.
 * ReadElement, called by each loader for every <row>, parses the code through ReadText and records
 * a new code in both the code map and the positional list, so the two stay the same size and the
 * list keeps first-seen order. A code already present reuses its existing entry and is not added
 * to the list again.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;

public class PlayRoomDecoItemTable : Save
{
	public class Profile
	{
		public int code;
	};
	
	private Dictionary<int,Profile> m_tTable = new Dictionary<int,Profile>();
	/// <summary>
	/// Same entries as m_tTable in the order codes first appeared; GetCount also gives its size.
	/// </summary>
	private List<Profile> m_tFindFromIndex = new List<Profile>();
	
	public PlayRoomDecoItemTable( define.eSave eID ) : base( eID )
	{
	}
	
	public Profile GetProfile( int iCode )
	{
		if( m_tTable.ContainsKey( iCode ) == false )
			return null;
		return m_tTable[ iCode ];
	}

	public int GetCount()
	{
		return m_tTable.Count;
	}

	public Profile GetProfileFromIndex( int iIndex )
	{
		// Indexes from 0 to GetCount() - 1; anything else throws ArgumentOutOfRangeException from
		// the list.
		return m_tFindFromIndex[ iIndex ];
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
				if( xr.Name.CompareTo( "code" ) == 0 )
				{
					// An empty <code/> gives an empty string, which int.Parse rejects with a
					// FormatException.
					int code = int.Parse( ReadText( xr ) );

					if( pTable.ContainsKey( code ) )
					{
						profile = m_tTable[ code ];
					}
					else
					{
						profile = new Profile();
						pTable.Add( code , profile );
						// Only new codes enter the list, so a duplicate code in the data leaves
						// positions unchanged.
						m_tFindFromIndex.Add( profile );
					}
					profile.code = code;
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
