/*
 * Loads school battle reward rows (code, item code, count, coin) from XML into a dictionary keyed
 * by code. Read, ReadFromResources and ReadFromText each scan for row elements and pass the shared
 * reader to ReadElement, which fills one Profile per row and stops at the row's end tag. Loads
 * never clear the table, so repeated loads merge: an existing code is updated and a new code is
 * added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

public class SchoolBattleRewardTable : Save
{
    public class Profile
    {
        public int code;
        public int item_code;
        public int count;
        public int coin;
    }

    private Dictionary<int, Profile> m_tTable = new Dictionary<int, Profile>();

    public SchoolBattleRewardTable(define.eSave eID) : base(eID) { }

    /// <summary>
    /// Returns null for an unknown code instead of throwing.
    /// </summary>
    public Profile GetProfile(int iCode)
    {
        if (!m_tTable.ContainsKey(iCode))
            return null;

        return m_tTable[iCode];
    }

    public int GetCount()
    {
        return m_tTable.Count;
    }

    public Dictionary<int, Profile>.Enumerator GetIterator()
    {
        return m_tTable.GetEnumerator();
    }

    /// <summary>
    /// Opens tPath + "/" + tFileName; returns true after reaching the end, while bad XML or a
    /// non-integer value throws.
    /// </summary>
    public bool Read(string tPath, string tFileName)
    {
        XmlTextReader r = new XmlTextReader(tPath + "/" + tFileName);

        while (r.Read())
        {
            XmlNodeType nType = r.NodeType;

            if (nType != XmlNodeType.Element)
                continue;

            if (r.Name.CompareTo("row") == 0)
                ReadElement(r, m_tTable);
        }

        r.Close();

        return true;
    }

    public bool ReadFromResources(string tPath)
    {
        TextAsset txt = (TextAsset)ResMgr.Load(tPath);
        XmlTextReader r = new XmlTextReader(new StringReader(txt.text));
        while (r.Read())
        {
            XmlNodeType nType = r.NodeType;

            if (nType != XmlNodeType.Element)
                continue;

            if (r.Name.CompareTo("row") == 0)
                ReadElement(r, m_tTable);
        }

        r.Close();

        return true;
    }

    public bool ReadFromText(string pText)
    {
        XmlTextReader r = new XmlTextReader(new StringReader(pText));
        while (r.Read())
        {
            XmlNodeType nType = r.NodeType;

            if (nType != XmlNodeType.Element)
                continue;

            if (r.Name.CompareTo("row") == 0)
                ReadElement(r, m_tTable);
        }

        r.Close();

        return true;
    }

    /// <summary>
    /// The code child picks or creates the Profile; item_code, count and coin then write into it,
    /// so they must follow code within the row. All four values go through int.Parse, so an empty
    /// element throws FormatException.
    /// </summary>
    void ReadElement(XmlTextReader xr, Dictionary<int, Profile> pTable)
    {
        Profile pElem = null;

        while (xr.Read())
        {
            switch (xr.NodeType)
            {
                case XmlNodeType.Element:
                    {
                        if (xr.Name.CompareTo("code") == 0)
                        {
                            int iCode = int.Parse(ReadText(xr));

                            // A code seen before reuses its Profile, and a later row overwrites
                            // only the fields it carries.
                            if (pTable.ContainsKey(iCode))
                                pElem = m_tTable[iCode];
                            else
                            {
                                pElem = new Profile();
                                pTable.Add(iCode, pElem);
                            }

                            pElem.code = iCode;
                        }
                        else if (xr.Name.CompareTo("item_code") == 0)
                            pElem.item_code = int.Parse(ReadText(xr));
                        else if (xr.Name.CompareTo("count") == 0)
                            pElem.count = int.Parse(ReadText(xr));
                        else if (xr.Name.CompareTo("coin") == 0)
                            pElem.coin = int.Parse(ReadText(xr));
                    }
                    break;

                case XmlNodeType.EndElement:
                    {
                        // Leaves the reader on the row's end tag, so the caller's loop continues
                        // with the next row.
                        if (xr.Name.CompareTo("row") == 0)
                            return;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Returns the element's text. An empty element and the end of input yield the empty string.
    /// </summary>
    string ReadText(XmlTextReader xr)
    {
        // An empty element has no text or end tag of its own, so reading on would run into the
        // next element.
        if (xr.IsEmptyElement)
            return string.Empty;
        while (xr.Read())
        {
            XmlNodeType nType = xr.NodeType;

            if (nType == XmlNodeType.EndElement)
                return string.Empty;
            if (nType != XmlNodeType.Text)
                continue;

            return xr.Value;
        }

        return string.Empty;
    }
}
