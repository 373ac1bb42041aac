/*
 * Loads profile rows from XML into a dictionary keyed by each row's code, and answers lookups from
 * it. Read, ReadFromResources and ReadFromText differ only in where the XML text comes from. Each
 * one scans for <row> elements and hands the reader to ReadElement, which reads the row's child
 * elements up to </row> and fills a Profile. ReadText pulls out one field's text for ReadElement.
 * The table is never cleared, so a second load merges into the first, and later values overwrite
 * fields of rows that share a code.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class ConstellTable : Save
{
    /// <summary>
    /// Keyed by the integer &lt;code&gt; of each row, with one Profile per distinct code.
    /// </summary>
    private Dictionary<int,Profile> m_tTable = new Dictionary<int,Profile>();
        
    public ConstellTable( define.eSave eID ) : base( eID )
	{
	}
	
	/// <summary>
	/// Returns null, not an exception, when no row with that code has been loaded.
	/// </summary>
	public Profile GetProfile( int iCode )
	{
	    if( false == m_tTable.ContainsKey( iCode ) )
	    {
	        return null;
	    }
	    
	    return m_tTable[iCode];
	}
    
    public int GetCount()
    {
        return m_tTable.Count;
    }
    
    /// <summary>
    /// Returns the dictionary's own enumerator, so adding rows while a caller walks it makes the
    /// next MoveNext throw InvalidOperationException.
    /// </summary>
    public Dictionary<int,Profile>.Enumerator GetIterator()
    {
        return m_tTable.GetEnumerator();
    }
	
	public bool Read( string tPath, string tFileName )
	{
		// Xml 입력 스트림 생성
        XmlTextReader xr = new XmlTextReader( tPath + "/" + tFileName );
        // With the resolver cleared, the reader fetches no external DTD or entity that the file
        // refers to.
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
		
		// Always true; a missing file or malformed XML surfaces as an exception from the reader
		// instead.
		return true;
	}
	
	public bool ReadFromResources( string tPath )
	{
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
	/// The other fields of a row are written into the Profile that &lt;code&gt; selected, so
	/// &lt;code&gt; must come before them. A code seen in an earlier row reuses that Profile: two
	/// rows with code 3 leave one entry, whose fields come from whichever row set them last.
	/// Unknown child elements are skipped.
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
					if( xr.Name.CompareTo( "code" ) == 0 )
					{
						int code = int.Parse(ReadText(xr));
						if( pTable.ContainsKey( code ) )
						{
						    pData = (ConstellTable.Profile)m_tTable[code];
						}
						else
						{
						    pData = new Profile();
						    pTable.Add( code, pData );
						}
						pData.code = code;
					}
					else if( xr.Name.CompareTo( "name" ) == 0 )
					{
						pData.name = ReadText(xr);
					}
					else if( xr.Name.CompareTo( "start_date" ) == 0 )
					{
						pData.start_date = ReadText(xr);
					}
					else if( xr.Name.CompareTo( "end_date" ) == 0 )
					{
						pData.end_date = ReadText(xr);
					}
					else if( xr.Name.CompareTo( "health" ) == 0 )
					{
						// Numeric fields must hold integer text; an empty element gives an empty
						// string, which int.Parse rejects with FormatException.
						pData.health = int.Parse(ReadText(xr));
					}
					else if( xr.Name.CompareTo( "charm" ) == 0 )
					{
						pData.charm = int.Parse(ReadText(xr));
					}
					else if( xr.Name.CompareTo( "intell" ) == 0 )
					{
						pData.intell = int.Parse(ReadText(xr));
					}
					else if( xr.Name.CompareTo( "tena" ) == 0 )
					{
						pData.tena = int.Parse(ReadText(xr));
					}
					else if( xr.Name.CompareTo( "desc_male" ) == 0 )
					{
						pData.desc_male = ReadText(xr);
					}
					else if( xr.Name.CompareTo( "desc_female" ) == 0 )
					{
						pData.desc_female = ReadText(xr);
					}
				}
				break;
			case XmlNodeType.EndElement:
				{
					// Only the closing </row> ends the row; the end tags of the fields themselves
					// are passed over here.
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
		// Whitespace-only content is skipped, so <name> </name> yields empty through the
		// EndElement branch. On a Text node the reader stays on that node, and the caller's next
		// Read reaches the field's end tag.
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
        public int code;
        public string name;
        public string start_date;
        public string end_date;
        public int health;
        public int charm;
        public int intell;
        public int tena;
        public string desc_male;
        public string desc_female;
	}
}
