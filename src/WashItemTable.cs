/*
 * Loads item codes from XML into a dictionary keyed by code. Read (file path), ReadFromResources
 * (text asset through ResMgr) and ReadFromText share one scan: each "row" element passes the
 * reader to ReadElement, which reads up to that row's end tag and takes its "code" child as an
 * int. A load adds to the existing entries without clearing them, and a code already present
 * reuses its profile. Each loader returns true when the input ends. Malformed XML or a non-numeric
 * code throws rather than returning false.
 */
using System.Xml;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class WashItemTable : Save
{
	public class Profile
	{
		public int code;
	}
	
	private Dictionary<int,Profile> m_tTable = new Dictionary<int, Profile>();

	public WashItemTable(define.eSave eID) : base(eID)
	{

	}

	public Profile GetProfile(int iCode)
	{
		if(!m_tTable.ContainsKey (iCode))
		{
			// A missing code returns null instead of throwing.
			return null;
		}
		return m_tTable[iCode];
	}

	public int GetCount()
	{
		return m_tTable.Count;
	}

	/// <summary>
	/// The enumerator becomes invalid if the table changes while it is in use, for example during
	/// another load.
	/// </summary>
	public Dictionary<int, Profile>.Enumerator GetIterator()
	{
		return m_tTable.GetEnumerator();
	}

	public bool Read(string tPath, string tFileName)
	{
		// The path and file name are joined with "/", e.g. "Data" and "items.xml" give
		// "Data/items.xml".
		XmlTextReader xr = new XmlTextReader(tPath + "/" + tFileName);
		// With no resolver, external DTDs and entities are not fetched.
		xr.XmlResolver = null;
		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
			{
				if(xr.Name.CompareTo ("row") == 0)
				{
					ReadElement (xr, m_tTable);
				}
				break;
			}
				
			}
		}
		xr.Close();
		return true;
	}
	
	public bool ReadFromResources(string tPath)
	{
		TextAsset pTA = (TextAsset)ResMgr.Load(tPath);
		XmlTextReader xr = new XmlTextReader(new StringReader(pTA.text));
		xr.XmlResolver = null;
		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
			{
				if(xr.Name.CompareTo ("row") == 0)
				{
					ReadElement (xr, m_tTable);
				}
				break;
			}
				
			}
		}
		xr.Close();
		return true;
	}
	
	public bool ReadFromText(string pText)
	{
		XmlTextReader xr = new XmlTextReader(new StringReader(pText));
		xr.XmlResolver = null;
		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
			{
				if(xr.Name.CompareTo ("row") == 0)
				{
					ReadElement (xr, m_tTable);
				}
				break;
			}
				
			}
		}
		xr.Close();
		return true;
	}
	
	private void ReadElement(XmlTextReader xr, Dictionary<int, Profile> pTable)
	{
		Profile pProfile = null;
		// Reads on the same reader and returns at "</row>", so the outer loop continues after this
		// row. For example, <row><code>7</code></row> adds key 7 with code 7.
		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
			{
				if(xr.Name.CompareTo ("code") == 0)
				{
					// An empty code, including <code/>, gives "" and int.Parse throws.
					int iCode = int.Parse(ReadText(xr));
					if(pTable.ContainsKey (iCode))
					{
						pProfile = m_tTable[iCode];
					}
					else
					{
						pProfile = new Profile();
						pTable.Add (iCode, pProfile);
					}
					pProfile.code = iCode;
				}
				break;
			}
				
			// End tags of children such as "</code>" are passed over; only "</row>" ends the row.
			case XmlNodeType.EndElement:
			{
				if(xr.Name.CompareTo ("row") == 0)
				{
					return;
				}
				break;
			}
				
			}
		}
	}
	
	/// <summary>
	/// Returns the element's text, and empty for an empty element or at end of input.
	/// </summary>
	private string ReadText(XmlTextReader xr)
	{
		// A self-closing element has no text and no end tag, so reading on would consume the nodes
		// that follow it.
		if(xr.IsEmptyElement)
			return string.Empty;
		while(xr.Read())
		{
			switch(xr.NodeType)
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
}
