/*
 * Holds per-step rows keyed by "th", each with a coast and a capacity, and can add up the capacity
 * over the first steps. The Read entry points pass each "row" to ReadElement. ReadElement reuses
 * or creates the Profile for the row's th and then sets coast and capacity on it. "th" must come
 * first in a row, because later fields are written into the Profile it selected.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;



public class RefriCapacityCoastTable : Save
{
/// <summary>
/// ï¿½ï¿½ï¿½Ì´ï¿½ ï¿½ï¿½ï¿½ï¿½ Å¬ï¿½ï¿½ï¿½ï¿½ï¿½ï¿½
/// </summary>
    public class Profile
    {
        public int th;
        public int coast;
        public int capacity;
    };

	/// <summary>
	/// Keyed by th, which GetTotalCapacity expects to run 1, 2, 3 and so on with no gaps.
	/// </summary>
	Dictionary<int, RefriCapacityCoastTable.Profile> m_tTable = new Dictionary<int, RefriCapacityCoastTable.Profile>();

	public RefriCapacityCoastTable(define.eSave eID) : base(eID)
	{}

	public Profile GetProfile(int th)
	{
		if (!m_tTable.ContainsKey(th))
			return null;

		return m_tTable[th];
	}

	/// <summary>
	/// Sums capacity for th 1 up to th and stops at the first missing step. With rows 1 (10), 2
	/// (20) and 4 (40), GetTotalCapacity(4) returns 30, because step 3 is absent. A th of 0 or less
	/// returns 0.
	/// </summary>
	public int GetTotalCapacity(int th)
	{
		int capacity = 0;
		for(int i = 1; i <= th; ++i)
		{
			Profile pProfile = GetProfile(i);
			if (pProfile == null)
				break;

			capacity += pProfile.capacity;
		}

		return capacity;
	}

	public int GetCount()
	{
		return this.m_tTable.Count;
	}


	public Dictionary<int, RefriCapacityCoastTable.Profile>.Enumerator GetIterator()
	{
		return this.m_tTable.GetEnumerator();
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

	private void ReadElement(XmlTextReader xr, Dictionary<int, RefriCapacityCoastTable.Profile> pTable)
	{
		RefriCapacityCoastTable.Profile pElem = null;

		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
				{
					if ( xr.Name.CompareTo("th") == 0 )
					{
						int iTh = int.Parse(this.ReadText(xr));
						
						// A th seen again reuses its Profile, so a later row overwrites coast and
						// capacity instead of throwing.
						if (pTable.ContainsKey(iTh))
						{
							pElem = m_tTable[iTh];
						}
						else
						{
							pElem = new Profile();
							pTable.Add(iTh, pElem);
						}

						pElem.th = iTh;
					}
					else if( xr.Name.CompareTo("coast") == 0 )
					{
						pElem.coast = int.Parse(this.ReadText(xr));
					}
					else if( xr.Name.CompareTo("capacity") == 0 )
					{
						// int.Parse throws FormatException on empty or non-numeric text, including
						// the empty string ReadText gives for <capacity/>.
						pElem.capacity = int.Parse(this.ReadText(xr));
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
		// A self-closing element has no end tag, so the loop below would otherwise read into the
		// next element.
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
