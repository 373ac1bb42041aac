/*
 * Loads a table of Profile records, each an integer code with an integer type, from XML in which
 * each row element holds code and type children. Read, ReadFromResources and ReadFromText differ
 * only in where the XML text comes from. Each one scans for row start tags and hands the reader to
 * ReadElement, which fills m_tTable up to the matching row end tag and uses ReadText for element
 * values. Loads add to the table without clearing it, so a row whose code is already present
 * updates that Profile in place.
 */
using UnityEngine;
using System.Xml;
using System.IO;
using System.Collections.Generic;

public class ShopGranulationItemTable : Save
{
    public class Profile
    {
        public int code;
        public int type;
    }

    /// <summary>
    /// Keyed by the code read from each row; the Profile stored under a key carries that same code
    /// in its code field.
    /// </summary>
    Dictionary<int, Profile> m_tTable = new Dictionary<int, Profile>();

    public ShopGranulationItemTable(define.eSave eID) : base(eID) {
    }

    /// <summary>
    /// Returns null for a code no row has supplied, so the result must be checked before use.
    /// </summary>
    public Profile GetProfile(int iCode) {
        if (!m_tTable.ContainsKey(iCode)) return null;
        return m_tTable[iCode];
    }

    public int GetCount() { return m_tTable.Count; }
    /// <summary>
    /// Hands out the dictionary's own enumerator, so loading more rows while a caller iterates
    /// makes the next MoveNext throw InvalidOperationException.
    /// </summary>
    public Dictionary<int, Profile>.Enumerator GetIterator() { return m_tTable.GetEnumerator(); }

    public bool Read(string tPath, string tFileName)
    {
        XmlTextReader xr = new XmlTextReader(tPath + "/" + tFileName);
        // With no resolver set, the reader does not fetch external resources, such as a DTD, that
        // the document refers to.
        xr.XmlResolver = null;
        while (xr.Read())
        {
            if (XmlNodeType.Element != xr.NodeType) continue;

            // Only start tags named row trigger parsing; ReadElement consumes everything up to
            // that row's end tag, so this loop resumes after it.
            if (xr.Name.CompareTo("row") == 0)
            {
                ReadElement(xr, m_tTable);
            }
        }
        
        xr.Close();

        // Returns true on every path; malformed XML or a non-numeric value surfaces as an
        // exception from the reader or int.Parse rather than as false.
        return true;
    }

    public bool ReadFromResources(string tPath)
    {
        // The loaded resource is cast to TextAsset and its text is parsed exactly as Read parses a
        // file.
        TextAsset pText = (TextAsset)ResMgr.Load(tPath);
        StringReader sr = new StringReader(pText.text);
        XmlTextReader xr = new XmlTextReader(sr);
        xr.XmlResolver = null;
        while (xr.Read())
        {
            if (XmlNodeType.Element != xr.NodeType) continue;

            if (xr.Name.CompareTo("row") == 0)
            {
                ReadElement(xr, m_tTable);
            }
        }

        xr.Close();
        return true;
    }

    public bool ReadFromText(string pText)
    {
        // Parses XML already held in memory into the same table, so calling this after another
        // load merges both sources.
        StringReader sr = new StringReader(pText);
        XmlTextReader xr = new XmlTextReader(sr);
        xr.XmlResolver = null;
        while (xr.Read())
        {
            if (XmlNodeType.Element != xr.NodeType) continue;

            if (xr.Name.CompareTo("row") == 0)
            {
                ReadElement(xr, m_tTable);
            }
        }

        xr.Close();
        return true;
    }

    /// <summary>
    /// A code element selects or creates the Profile for that code, and a type element writes into
    /// whichever Profile the last code selected. Code must therefore come before type within a row;
    /// otherwise pTag is still null and the write throws NullReferenceException. Other elements,
    /// and end tags other than row, are ignored. A row written as a self-closing tag produces no
    /// end tag, so reading would carry on into the next row.
    /// </summary>
    private void ReadElement(XmlTextReader xr, Dictionary<int, Profile> pTable)
    {
        Profile pTag = null;
        while (xr.Read())
        {
            switch (xr.NodeType)
            {
                case XmlNodeType.Element:
                    if (xr.Name.CompareTo("code") == 0)
                    {
                        // For <code>12</code>, ReadText returns "12" and the key is 12; an empty
                        // code element yields an empty string, and int.Parse throws
                        // FormatException.
                        int iCode = int.Parse(ReadText(xr));
                        // A repeated code reuses the stored Profile, so a later row's type
                        // overwrites the earlier one instead of adding a second entry.
                        if (pTable.ContainsKey(iCode))
                        {
                            pTag = m_tTable[iCode];
                        }
                        else
                        {
                            pTag = new Profile();
                            pTable.Add(iCode, pTag);
                        }
                        pTag.code = iCode;
                    }
                    else if (xr.Name.CompareTo("type") == 0)
                    {
                        pTag.type = int.Parse(ReadText(xr));
                    }
                    break;
                case XmlNodeType.EndElement:
                    if (xr.Name.CompareTo("row") == 0)
                        return;
                    break;
            }
        }
    }

    /// <summary>
    /// Returns the element's text, and an empty string for an empty element or when the document
    /// ends first.
    /// </summary>
    private string ReadText(XmlTextReader xr)
    {
        // After a value is returned the reader rests on the text node, and the element's end tag
        // is then passed over by ReadElement's loop. Text held only in a CDATA section is not a
        // Text node, so such an element yields an empty string.
        if (xr.IsEmptyElement) return string.Empty;
        while (xr.Read())
        {
            if (XmlNodeType.EndElement == xr.NodeType) return string.Empty;
            if (XmlNodeType.Text != xr.NodeType) continue;

            return xr.Value;
        }
        return string.Empty;
    }
}
