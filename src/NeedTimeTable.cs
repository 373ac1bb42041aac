/*
 * Holds rows read from XML, each tying a need kind and an age to a cycle, fever, exp and coin
 * value, and finds the row for a given need and age. The loaders scan for <row> elements and
 * delegate each to ReadElement, which builds entries field by field through ReadText until the row
 * ends. Entries are kept in a list in document order and never replaced, so a lookup scans
 * linearly and returns the first match when the same need and age appear twice.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;

public class NeedTimeTable : Save
{
	public class Profile
	{
		public string name;
		public define.eNeed need;
		public int age;
		public int cycle;
		public int fever;
		public int exp;
		public int coin;
	}
	
	/// <summary>
	/// Append-only between loads; a repeated load adds a second copy of every row after the first,
	/// and lookups keep returning the earlier copy.
	/// </summary>
	private List<Profile> m_tTable = new List<Profile>();
	
	public NeedTimeTable( define.eSave eID ) : base( eID )
	{
	}
	
	public Profile GetProfile( define.eNeed e , int iAge )
	{
		for( int i = 0; i < m_tTable.Count; ++i )
		{
			Profile pProfile = m_tTable[ i ];
			if( e != pProfile.need )
				continue;
			if( iAge != pProfile.age )
				continue;
			
			return pProfile;
		}
		return null;
	}
	
	/// <summary>
	/// Same search as the enum overload, for callers holding the need as a plain int; the stored
	/// enum is cast to int for the comparison.
	/// </summary>
	public Profile GetProfile( int eNeed , int iAge )
	{
		for( int i = 0; i < m_tTable.Count ; ++i )
		{
			Profile pProfile = m_tTable[ i ];
			if( eNeed != (int)pProfile.need )
				continue;
			if( iAge != pProfile.age )
				continue;
			return pProfile;
		}
		return null;
	}
	
	public int GetCount()
	{
		return m_tTable.Count; 
	}
	
	public List<Profile>.Enumerator GetIterator()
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
	
	private void ReadElement( XmlTextReader xr , List<Profile> pTable )
	{
		Profile profile = null;
		
		while( xr.Read() )
		{
			switch( xr.NodeType )
			{
			case XmlNodeType.Element:
			{
				// Each <name> starts a new entry, so name must be the first field of a row; a row
				// with two name elements yields two entries, the second getting the later fields.
				if( xr.Name.CompareTo( "name" ) == 0 )
				{
					profile = new Profile();
					m_tTable.Add( profile );
					
					profile.name = ReadText( xr );
				}
				else if( xr.Name.CompareTo( "need" ) == 0 )
				{
					// The number is cast to the enum without a range check.
					profile.need = (define.eNeed)int.Parse( ReadText( xr ) );
				}
				else if( xr.Name.CompareTo( "age" ) == 0 )
				{
					profile.age = int.Parse( ReadText( xr ) );
				}
				else if( xr.Name.CompareTo( "cycle" ) == 0 )
				{
					profile.cycle = int.Parse( ReadText( xr ) );
				}
				else if( xr.Name.CompareTo( "fever" ) == 0 )
				{
					profile.fever = int.Parse( ReadText( xr ) );
				}
				else if( xr.Name.CompareTo( "exp" ) == 0 )
				{
					profile.exp = int.Parse( ReadText( xr ) );
				}
				else if( xr.Name.CompareTo( "coin" ) == 0 )
				{
					profile.coin = int.Parse( ReadText( xr ) );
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
