/*
 * Loads item-use rows from XML (a file path, a resource asset or a string) into a dictionary keyed
 * by each row's code, where each Profile holds five integer values from the row's child elements.
 * Each Read method passes every row element to ReadElement, which creates or reuses the profile
 * for the row's code and fills fields until the row's end tag. Loading again merges into the same
 * dictionary.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Collections.Generic;

public class UseItemTable : Save
{
    /// <summary>
    /// Values whose element is missing from the row stay 0.
    /// </summary>
    public class Profile
    {
        public int code;
        public int heart_time_recovery;
        public int cool_time_jump;

        public int propery_up;
        public int happy_up;
        public int nutri_up;
    }

    private Dictionary<int, Profile> m_tTable = new Dictionary<int,Profile>();

    public UseItemTable(define.eSave eID) : base(eID)
    {
    }

    public Profile GetProfile(int iCode)
    {
        if (m_tTable.ContainsKey(iCode) == false) return null;
        return m_tTable[iCode];
    }

    public bool IsExist(int iCode)
    {
        // Same answer as GetProfile returning non-null, since only new profiles are ever stored.
        if (m_tTable.ContainsKey(iCode) == false) return false;
        return true;
    }

    public int GetCount() { return m_tTable.Count; }

    public Dictionary<int, Profile>.Enumerator GetIterator() { return m_tTable.GetEnumerator(); }

	public bool Read(string tPath, string tFileName)
	{
		XmlTextReader xr = new XmlTextReader(tPath + "/" + tFileName);
		// A null resolver means external resources such as DTDs are not loaded during parsing.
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
        // Throws on the cast if the loaded object is not a TextAsset.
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
		// Null until the row's code element is read, so code must lead each row.
		Profile tProfile = null;

		while ( xr.Read() )
		{
			switch( xr.NodeType )
			{
				case XmlNodeType.Element:
					if(xr.Name.CompareTo("code") == 0)
					{
						int iCode = int.Parse( ReadText(xr) );
						// A code met again reuses its profile: fields given in the later row
						// overwrite, others keep the earlier row's values.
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
					else if(xr.Name.CompareTo("heart_time_recovery") == 0)
					{
						// Each value goes through int.Parse, so text such as 1.5 or an empty
						// element throws FormatException.
						tProfile.heart_time_recovery = int.Parse( ReadText(xr) );
					}
					else if(xr.Name.CompareTo("cool_time_jump") == 0)
					{
						tProfile.cool_time_jump = int.Parse( ReadText(xr) );
					}
					else if(xr.Name.CompareTo("propery_up") == 0)
					{
						tProfile.propery_up = int.Parse( ReadText(xr) );
					}
					else if(xr.Name.CompareTo("happy_up") == 0)
                    {
						tProfile.happy_up = int.Parse( ReadText(xr) );
					}
					else if(xr.Name.CompareTo("nutri_up") == 0)
                    {
						tProfile.nutri_up = int.Parse( ReadText(xr) );
					}
					break;
				case XmlNodeType.EndElement:
					// Field end tags such as happy_up pass through; only the row's end tag
					// returns.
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
			// Reached when the element holds no text node, e.g. only whitespace, and the empty
			// result is then rejected by int.Parse.
			if(xr.NodeType == XmlNodeType.EndElement) return string.Empty;
			if(xr.NodeType != XmlNodeType.Text)
			{
				continue;
			}
			else
			{
				// Leaves the reader on the text node; ReadElement's loop then reads the field's
				// end tag.
				return xr.Value;
			}
		}
		return string.Empty;
	}
}
