/*
 * Loads toy rows from XML (a file path, a resource asset or a string) into a dictionary keyed by
 * each row's code, and answers lookups by code. Each Read method scans for row elements and passes
 * the reader to ReadElement, which fills a Profile from the row's children up to the row's end
 * tag, using ReadText for each value. Reads add to the same dictionary and never clear it.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Collections.Generic;

public class ToyItemTable : Save
{
    public class Profile
    {
        public int code;
        public define.eSex sex;
        public int slot;
        public int happy;
    }

    private Dictionary<int, Profile> m_tTable = new Dictionary<int,Profile>();

    public ToyItemTable(define.eSave eID) : base(eID)
    {
    }

    public Profile GetProfile(int iCode)
    {
        if (m_tTable.ContainsKey(iCode) == false) return null;
        return m_tTable[iCode];
    }

    public bool IsExist(int iCode)
    {
        if (m_tTable.ContainsKey(iCode)) return true;
        return false;
    }

    public int GetCount() { return m_tTable.Count; }

    public Dictionary<int, Profile>.Enumerator GetIterator() { return m_tTable.GetEnumerator(); }

	public bool Read(string tPath, string tFileName)
	{
		XmlTextReader xr = new XmlTextReader(tPath + "/" + tFileName);
		// With no resolver, external resources such as a referenced DTD are not fetched while
		// parsing.
		xr.XmlResolver = null;

		while (xr.Read())
		{
			if(xr.NodeType != XmlNodeType.Element)
			{
				continue;
			}
			else
			{
				if(xr.Name.CompareTo("row") == 0)
				{	
					ReadElement(xr, m_tTable);
				}
				continue;
			}
		}
		xr.Close();
		return true;
    }

    public bool ReadFromResources(string tPath)
    {
        TextAsset tAsset = (TextAsset)ResMgr.Load(tPath);
        XmlTextReader xr = new XmlTextReader(new StringReader(tAsset.text));
        xr.XmlResolver = null;

        while (xr.Read())
        {
            if (xr.NodeType != XmlNodeType.Element)
            {
                continue;
            }
            else
            {
                if (xr.Name.CompareTo("row") == 0)
                {
                    ReadElement(xr, m_tTable);
                }
                continue;
            }
        }
        xr.Close();
        return true;
    }

    public bool ReadFromText(string pText)
    {
        XmlTextReader xr = new XmlTextReader(new StringReader(pText));
        xr.XmlResolver = null;

        while (xr.Read())
        {
            if (xr.NodeType != XmlNodeType.Element)
            {
                continue;
            }
            else
            {
                if (xr.Name.CompareTo("row") == 0)
                {
                    ReadElement(xr, m_tTable);
                }
                continue;
            }
        }
        xr.Close();
        return true;
    }

    void ReadElement(XmlTextReader xr, Dictionary<int, Profile> pTable)
	{
		// Set only by a code element, so code must come first in each row.
		Profile tProfile = null;

		while ( xr.Read() )
		{
			switch( xr.NodeType )
			{
				case XmlNodeType.Element:
					if(xr.Name.CompareTo("code") == 0)
					{
						// An empty or non-numeric code makes int.Parse throw, which aborts the
						// whole read.
						int iCode = int.Parse( ReadText(xr) );
						// A repeated code reuses the earlier profile: two rows with code 5 leave
						// one entry whose fields hold the later row's values wherever that row
						// gives them.
						if(pTable.ContainsKey(iCode))
						{
							tProfile = m_tTable[iCode];
						}
						else
						{
							tProfile = new Profile();
							pTable.Add(iCode, tProfile);
						}
						
						tProfile.code = iCode;
					}
					else if(xr.Name.CompareTo("sex") == 0)
					{
						tProfile.sex = (define.eSex)int.Parse( ReadText(xr) );
					}
					else if(xr.Name.CompareTo("slot") == 0)
					{
						tProfile.slot = int.Parse( ReadText(xr) );
					}
					else if(xr.Name.CompareTo("happy") == 0)
                    {
						tProfile.happy = int.Parse( ReadText(xr) );
					}
					break;
				case XmlNodeType.EndElement:
					// End tags of the fields, such as code, fall through; only the row's own end
					// tag stops the loop.
					if(xr.Name.CompareTo("row") == 0)
					{
						return;
					}
					break;
			}
		}
	}

	string ReadText(XmlTextReader xr)
	{
		if(xr.IsEmptyElement) return string.Empty;
		while(xr.Read())
		{
			// Only text nodes count; whitespace, comments and CDATA are skipped, and an end tag
			// before any text gives an empty string.
			if(xr.NodeType == XmlNodeType.EndElement) return string.Empty;
			if(xr.NodeType != XmlNodeType.Text)
			{
				continue;
			}
			else
			{
				// The reader stays on the text node, so the field's end tag is consumed later by
				// ReadElement's loop.
				return xr.Value;
			}
		}
		return string.Empty;
	}
}
