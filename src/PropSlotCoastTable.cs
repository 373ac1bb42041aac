/*
 * Loads XML rows into five dictionaries, one per prop type, each keyed by "th" and holding a
 * Profile with type, th and coast, and answers lookups by type and th. Each of the three Read
 * methods scans its source for "row" elements and hands each one to ReadElement. ReadElement reads
 * the row's children until the row's end tag, using ReadText for each child's text. Inside a row,
 * "type" must come before "th", because the new entry is filed under the type last read. "th" must
 * come before "coast", because coast is written into the Profile that th created. Reads add to the
 * existing dictionaries and do not replace them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;


public class PropSlotCoastTable : Save
{
/// <summary>
/// ï¿½ï¿½ï¿½Ì´ï¿½ ï¿½ï¿½ï¿½ï¿½ Å¬ï¿½ï¿½ï¿½ï¿½ï¿½ï¿½
/// </summary>
    public class Profile
    {
        public define.eProp type;
        public int th;
        public int coast;
    };

	/// <summary>
	/// Indexed by the eProp value cast to int, so GetProfile, GetCount, GetIterator and ReadElement
	/// all need a value from 0 to 4; any other value makes the array index throw.
	/// </summary>
	Dictionary<int, PropSlotCoastTable.Profile>[] m_tTable = new Dictionary<int, PropSlotCoastTable.Profile>[5];

	public PropSlotCoastTable(define.eSave eID) : base(eID)
	{
		// Every slot is filled here, so later lookups and ReadElement never meet a null
		// dictionary.
		for (int i = 0; i < 5; ++i)
		{
			this.m_tTable[i] = new Dictionary<int, Profile>();
		}
	}

	public Profile GetProfile(define.eProp e, int th)
	{
		Dictionary<int, PropSlotCoastTable.Profile> pTable = this.m_tTable[(int)e];
		// A th with no entry under this type gives null rather than an exception.
		if (!pTable.ContainsKey(th))
			return null;

		return pTable[th];
	}


	public int GetCount(define.eProp e)
	{
		return this.m_tTable[(int)e].Count;
	}


	public Dictionary<int, PropSlotCoastTable.Profile>.Enumerator GetIterator(define.eProp e)
	{
		return this.m_tTable[(int)e].GetEnumerator();
	}


	public bool Read(string tPath, string tFileName)
	{
		XmlTextReader xr = new XmlTextReader(tPath + "/" + tFileName);
		xr.XmlResolver = null;
		while( xr.Read() )
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
				{
					// Only "row" elements start a record; any other element at this level, such as
					// a root element, is stepped over.
					if( xr.Name.CompareTo("row") == 0 )
					{
						this.ReadElement(xr, m_tTable);
					}
				}
				break;
			}
		}
		xr.Close();
		return true;
	}


	public bool ReadFromResources(string tPath)
	{
		TextAsset asset = (TextAsset)ResMgr.Load(tPath);
		XmlTextReader xr = new XmlTextReader(new StringReader(asset.text));
		xr.XmlResolver = null;
		while( xr.Read() )
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
				{
					if (xr.Name.CompareTo("row") == 0)
					{
						this.ReadElement(xr, m_tTable);
					}
				}
				break;
			}
		}
		xr.Close();
		return true;
	}


	public bool ReadFromText(string pText)
	{
		XmlTextReader xr = new XmlTextReader(new StringReader(pText));
		xr.XmlResolver = null;
		while( xr.Read() )
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
				{
					if( xr.Name.CompareTo("row") == 0 )
					{
						this.ReadElement(xr, m_tTable);
					}
				}
				break;
			}
		}
		xr.Close();
		return true;
	}


//-------------------- private function

	private void ReadElement(XmlTextReader xr, Dictionary<int, PropSlotCoastTable.Profile>[] tTable)
	{
		// eType is local to one row, so each row must name its own type before its th; the initial
		// NUM_OF_PROP value is what a th sees if no type came first.
		define.eProp   eType = define.eProp.NUM_OF_PROP;
		PropSlotCoastTable.Profile pElem = null;

		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
				{
					if( xr.Name.CompareTo("type") == 0 )
					{
						eType = (define.eProp)int.Parse(this.ReadText(xr));
					}
					else if( xr.Name.CompareTo("th") == 0 )
					{
						Dictionary<int, PropSlotCoastTable.Profile> pTable = tTable[(int)eType];
						int th = int.Parse(this.ReadText(xr));

						pElem = new Profile();
						// Add throws ArgumentException when the same th appears twice for one
						// type, so a repeated row does not merge into the earlier one.
						pTable.Add(th, pElem);
						pElem.type = eType;
						pElem.th = th;
					}
					else if( xr.Name.CompareTo("coast") == 0 )
					{
						pElem.coast = int.Parse(this.ReadText(xr));
					}
				}
				break;
			// Returning on the row's end tag leaves the reader there, and the caller's loop moves
			// on to the next row.
			case XmlNodeType.EndElement:
				{
					if( xr.Name.CompareTo("row") == 0 )
					{
						return;
					}
				}
				break;
			}
		}
	}


	/// <summary>
	/// Returns the element's text; an empty element or end of input yields an empty string.
	/// </summary>
	private string ReadText(XmlTextReader xr)
	{
		// A self-closing tag such as <coast/> has no end tag, so without this check the loop below
		// would read on into the next sibling element.
		if (xr.IsEmptyElement)
			return System.String.Empty;
		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Text:
				return xr.Value;
			case XmlNodeType.EndElement:
				return System.String.Empty;
			}
		}
		return System.String.Empty;
	}
}
