/*
 * Loads tutorial description rows from XML (a file path, a resource asset or a string) into a
 * dictionary that maps each row's code to a male and a female text. Every Read method hands each
 * row element to ReadElement, which creates or reuses the Profile for the row's code and fills its
 * texts through ReadText. Loading more than once merges rows, since nothing is removed.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Collections.Generic;

public class TutoDescTable : Save
{
    /// <summary>
    /// A text missing from its row stays null, while an empty element gives an empty string.
    /// </summary>
    public class Profile
    {
        public int code;
        public string desc_male;
        public string desc_female;
    }

    private Dictionary<int, Profile> m_tTable = new Dictionary<int,Profile>();

    public TutoDescTable(define.eSave eID) : base(eID)
    {
    }

    public Profile GetProfile(int iCode)
    {
        if (m_tTable.ContainsKey(iCode) == false) return null;
        return m_tTable[iCode];
    }

    public int GetCount() { return m_tTable.Count; }

    public Dictionary<int, Profile>.Enumerator GetIterator() { return m_tTable.GetEnumerator(); }

	public bool Read(string tPath, string tFileName)
	{
		XmlTextReader xr = new XmlTextReader(tPath + "/" + tFileName);
		// With no resolver, external DTDs and entities are not fetched.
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
		// Stays null until a code element is read, so code has to precede both descriptions in a
		// row.
		Profile tProfile = null;

		while ( xr.Read() )
		{
			switch( xr.NodeType )
			{
				case XmlNodeType.Element:
					if(xr.Name.CompareTo("code") == 0)
					{
						int iCode = int.Parse( ReadText(xr) );
						// A code already loaded reuses its profile, so a later row can overwrite
						// just one of the two texts.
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
					else if(xr.Name.CompareTo("desc_male") == 0)
					{
						tProfile.desc_male = ReadText(xr);
					}
					else if(xr.Name.CompareTo("desc_female") == 0)
                    {
						tProfile.desc_female = ReadText(xr);
					}
					break;
				case XmlNodeType.EndElement:
					// Field end tags, such as desc_male, pass through; the row's end tag ends this
					// row.
					if(xr.Name.CompareTo("row") == 0)
					{
						return;
					}
					break;
			}
		}
	}

	/// <summary>
	/// Returns the element's text, and empty for an empty element or at end of input.
	/// </summary>
	string ReadText(XmlTextReader xr)
	{
		if(xr.IsEmptyElement) return string.Empty;
		while(xr.Read())
		{
			// A description whose tags enclose only whitespace or a comment also yields an empty
			// string, as those nodes are skipped until the end tag.
			if(xr.NodeType == XmlNodeType.EndElement) return string.Empty;
			if(xr.NodeType != XmlNodeType.Text)
			{
				continue;
			}
			else
			{
				// Only the first text node is returned, so text split by a comment or CDATA
				// section keeps only its first part.
				return xr.Value;
			}
		}
		return string.Empty;
	}
}
