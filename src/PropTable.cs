/*
 * Holds one Profile per eProp, filled from XML "row" elements whose "pos" child supplies the key.
 * Read, ReadFromResources and ReadFromText differ only in their source: a file path joined with
 * "/", a TextAsset loaded through ResMgr, or a raw string. All three pass each row to ReadElement,
 * which fills the fields through ReadText. "pos" must come first in a row, because every later
 * field is written into the Profile that pos selected.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;



public class PropTable : Save
{
/// <summary>
/// ï¿½ï¿½ï¿½Ì´ï¿½ ï¿½ï¿½ï¿½ï¿½ Å¬ï¿½ï¿½ï¿½ï¿½ï¿½ï¿½
/// </summary>
    public class Profile
    {
		public define.eProp type;
		public string       name;
		public int          min_lv;
		public int          slot_count;
		public int          time;
		public string     desc;
    };

	/// <summary>
	/// Keyed directly by eProp, so each prop type has at most one Profile.
	/// </summary>
	Dictionary<define.eProp, Profile> m_tTable = new Dictionary<define.eProp, Profile>();

	public PropTable(define.eSave eID) : base(eID)
	{}

	public Profile GetProfile(define.eProp e)
	{
		// Returns null for a type that no row named.
		if (!m_tTable.ContainsKey(e))
			return null;

		return m_tTable[e];
	}

	public int GetCount()
	{
		return this.m_tTable.Count;
	}


	public Dictionary<define.eProp, Profile>.Enumerator GetIterator()
	{
		return this.m_tTable.GetEnumerator();
	}


	public bool Read(string tPath, string tFileName)
	{
		// Path and file name are joined with "/" and are not otherwise checked.
		XmlTextReader xr = new XmlTextReader(tPath + "/" + tFileName);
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


	public bool ReadFromResources(string tPath)
	{
		// The cast throws InvalidCastException if the loaded resource is not a TextAsset.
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

	private void ReadElement(XmlTextReader xr, Dictionary<define.eProp, Profile> pTable)
	{
		PropTable.Profile pElem = null;

		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
				{
					if ( xr.Name.CompareTo("pos") == 0 )
					{
						define.eProp eType = (define.eProp)int.Parse(this.ReadText(xr));
						// A pos seen again reuses the existing Profile and overwrites it field by
						// field, so a field missing from the later row keeps its earlier value.
						if (pTable.ContainsKey(eType))
						{
							pElem = m_tTable[eType];
						}
						else
						{
							pElem = new Profile();
							pTable.Add(eType, pElem);
						}

						pElem.type = eType;
					}
					else if( xr.Name.CompareTo("name") == 0 )
					{
						// name and desc are stored as text; an empty element stores an empty
						// string.
						pElem.name = this.ReadText(xr);
					}
					else if( xr.Name.CompareTo("min_lv") == 0 )
					{
						// int.Parse throws FormatException on the empty string that ReadText
						// returns for an empty element such as <min_lv/>.
						pElem.min_lv = int.Parse(this.ReadText(xr));
					}
					else if( xr.Name.CompareTo("slot_count") == 0 )
					{
						pElem.slot_count = int.Parse(this.ReadText(xr));
					}
					else if( xr.Name.CompareTo("time") == 0 )
					{
						pElem.time = int.Parse(this.ReadText(xr));
					}
					else if( xr.Name.CompareTo("desc") == 0 )
					{
						pElem.desc = this.ReadText(xr);
					}
				}
				break;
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
	/// Returns the element's text, or an empty string for an empty element or at end of input.
	/// </summary>
	private string ReadText(XmlTextReader xr)
	{
		// A self-closing element has no text or end tag, so the loop below would otherwise wander
		// into the next element.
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
