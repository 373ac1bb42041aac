/*
 * Loads reward descriptions from XML into a dictionary keyed by each row's <no> value. The three
 * public loaders differ only in the XML source and share the same row scan. ReadElement fills a
 * Profile per row, and ReadText extracts one field's text. Loading again adds to the existing
 * entries rather than replacing them.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class ContestRewardTable : Save
{
    /// <summary>
    /// One Profile per distinct &lt;no&gt;; GetProfile returns null for a number that was never
    /// loaded.
    /// </summary>
    private Dictionary<int,Profile> m_tTable = new Dictionary<int,Profile>();
        
    public ContestRewardTable( define.eSave eID ) : base( eID )
	{
	}
	
	public Profile GetProfile( int iNo )
	{
	    if( false == m_tTable.ContainsKey( iNo ) )
	    {
	        return null;
	    }
	    
	    return m_tTable[iNo];
	}
    
    public int GetCount()
    {
        return m_tTable.Count;
    }
    
    public Dictionary<int,Profile>.Enumerator GetIterator()
    {
        return m_tTable.GetEnumerator();
    }
	
	public bool Read( string tPath, string tFileName )
	{
		// Xml 입력 스트림 생성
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
						ReadElement( xr, m_tTable );
					}
				}
				break;
			}
		}
		// 닫기
		xr.Close();
		
		return true;
	}
	
	public bool ReadFromResources( string tPath )
	{
		// The resource at tPath must be a TextAsset, or the cast throws InvalidCastException.
		TextAsset ta = (TextAsset)ResMgr.Load( tPath );
        XmlTextReader xr = new XmlTextReader( new StringReader( ta.text )  );
        xr.XmlResolver = null;

		while( xr.Read() )
		{
			switch( xr.NodeType )
			{
			case XmlNodeType.Element:
				{
					if( xr.Name.CompareTo( "row" ) == 0 )
					{
						ReadElement( xr, m_tTable );
					}
				}
				break;
			}
		}
		// 닫기
		xr.Close();
		
		return true;
	}
	
	public bool ReadFromText( string pText )
	{
		// Xml 입력 스트림 생성
        XmlTextReader xr = new XmlTextReader( new StringReader( pText )  );
        xr.XmlResolver = null;
        
		while( xr.Read() )
		{
			switch( xr.NodeType )
			{
			case XmlNodeType.Element:
				{
					if( xr.Name.CompareTo( "row" ) == 0 )
					{
						ReadElement( xr, m_tTable );
					}
				}
				break;
			}
		}
		// 닫기
		xr.Close();
		
		return true;
	}
	
	/// <summary>
	/// A row is expected to list &lt;no&gt; before &lt;desc&gt;. A repeated number reuses the
	/// earlier Profile, so its desc is overwritten by the later row.
	/// </summary>
	private void ReadElement( XmlTextReader xr, Dictionary<int,Profile> pTable )
	{
		Profile pData = null;
		
		while( xr.Read() )
		{
			switch( xr.NodeType )
			{
			case XmlNodeType.Element:
				{
					if( xr.Name.CompareTo( "no" ) == 0 )
					{
						// The number must be integer text; an empty <no/> reaches int.Parse as an
						// empty string and throws FormatException.
						int no = int.Parse(ReadText(xr));
						if( pTable.ContainsKey( no ) )
						{
						    pData = (ContestRewardTable.Profile)m_tTable[no];
						}
						else
						{
						    pData = new Profile();
						    pTable.Add( no, pData );
						}
						pData.no = no;
					}
					else if( xr.Name.CompareTo( "desc" ) == 0 )
					{
						pData.desc = ReadText(xr);
					}
				}
				break;
			case XmlNodeType.EndElement:
				{
					if( xr.Name.CompareTo( "row" ) == 0 )
					{
						return;
					}
				}
				break;
			default:
				break;
			}
		}
	}
	
	/// <summary>
	/// Returns the element's text, and empty for an empty element or at end of input.
	/// </summary>
	private string ReadText( XmlTextReader xr )
	{
		if( xr.IsEmptyElement )
		{
		    return string.Empty;
		}
		
		// Returns on the first Text node or on the field's own end tag, whichever comes first;
		// other node kinds, such as whitespace, are skipped.
		while( xr.Read() )
		{
			switch( xr.NodeType )
			{
			case XmlNodeType.Text:
				{
				    return xr.Value;
				}
			case XmlNodeType.EndElement:
				{
				    return string.Empty;
				}
			}
		}
		
		return string.Empty;
	}
	
	public class Profile
	{
        public int no;
        public string desc;
	}
}
