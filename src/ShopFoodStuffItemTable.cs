/*
 * Loads food item codes from XML rows into a dictionary keyed by code, which IsExistFrom uses as a
 * membership set. Each load method scans for row elements and lets ReadElement read the row up to
 * its end tag; loads add to the table without clearing it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

public class ShopFoodStuffItemTable : Save
{
    public class Profile
    {
        public int code;        
    }

    private Dictionary<int, Profile> m_tTable = new Dictionary<int, Profile>();


    public ShopFoodStuffItemTable(define.eSave eID) : base(eID) { }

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
    /// True exactly when some loaded row had this code; built on GetProfile's null result.
    /// </summary>
    public bool IsExistFrom(int iItemCode)
    {
        Profile p = GetProfile(iItemCode);

        return (p == null) ? false : true;
    }

    /// <summary>
    /// Joins the path with a slash, e.g. "Data" and "food.xml" give "Data/food.xml"; bad XML or a
    /// non-integer code throws rather than returning false.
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
        // Expects the loaded resource to be a TextAsset; its text is parsed the same way as in
        // ReadFromText.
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
    /// Only the code child matters; any other child element is read past and ignored, and its end
    /// tag falls through to the break.
    /// </summary>
    private void ReadElement(XmlTextReader xr, Dictionary<int, Profile> pTable)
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

                            // A duplicate code keeps the existing entry, so the table holds one
                            // Profile per distinct code.
                            if (pTable.ContainsKey(iCode))
                                pElem = m_tTable[iCode];
                            else
                            {
                                pElem = new Profile();
                                pTable.Add(iCode, pElem);
                            }

                            pElem.code = iCode;
                        }
                    }
                    break;

                case XmlNodeType.EndElement:
                    {
                        // Stops at the row's end tag, leaving the reader there for the caller's
                        // loop.
                        if (xr.Name.CompareTo("row") == 0)
                            return;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Returns the element's text, or the empty string for an empty element or at the end of input.
    /// </summary>
    private string ReadText(XmlTextReader xr)
    {
        // An empty <code/> yields the empty string, which int.Parse rejects with FormatException.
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
