/*
 * Loads shop equipment rows (code, type, sex) from XML into a dictionary keyed by code, and also
 * builds per-sex lists for browsing by index. ReadElement fills each row's Profile and, when it
 * reads the sex element, appends that Profile to the male list, the female list, or both. The
 * three load methods share this path and never clear the dictionary or the lists, so each load
 * adds to what is already there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

public class ShopEquipItemTable : Save
{
    public class Profile
    {
        public int code;
        public int type;
        public int sex;
    }

    private Dictionary<int, Profile> m_tTable = new Dictionary<int, Profile>();
    /// <summary>
    /// Per-sex lists in file order; a Profile whose sex is neither MALE nor FEMALE appears in both.
    /// </summary>
    private List<Profile> m_tFindMaleFromIndex = new List<Profile>();
    private List<Profile> m_tFindFemaleFromIndex = new List<Profile>();


    public ShopEquipItemTable(define.eSave eID) : base(eID) { }

    public Profile GetProfile(int iCode)
    {
        if (!m_tTable.ContainsKey(iCode))
            return null;

        return m_tTable[iCode];
    }

    /// <summary>
    /// Any value other than MALE reads the female list.
    /// </summary>
    public int GetCount(define.eSex e)
    {
        if (e == define.eSex.MALE)
            return m_tFindMaleFromIndex.Count;
        
        return m_tFindFemaleFromIndex.Count;
    }

    /// <summary>
    /// The index must be below GetCount for the same sex, or the list throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public Profile GetProfileFromIndex(define.eSex e, int iIndex)
    {
        if (e == define.eSex.MALE)
            return m_tFindMaleFromIndex[iIndex];

        return m_tFindFemaleFromIndex[iIndex];
    }

    public Dictionary<int, Profile>.Enumerator GetIterator()
    {
        return m_tTable.GetEnumerator();
    }

    

   

    /// <summary>
    /// Opens tPath + "/" + tFileName and returns true after the last row; malformed XML or a bad
    /// integer throws.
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
    /// code must come first in a row so that pElem is set; type and sex then write into that
    /// Profile. A row with no sex element is never added to either list, so it is reachable only
    /// through GetProfile or GetIterator.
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

                            // A repeated code reuses the existing Profile; its sex element then
                            // appends that same Profile again, once per sex element read.
                            if (pTable.ContainsKey(iCode))
                                pElem = m_tTable[iCode];
                            else
                            {
                                pElem = new Profile();
                                pTable.Add(iCode, pElem);
                            }

                            pElem.code = iCode;
                        }
                        else if (xr.Name.CompareTo("type") == 0)
                            pElem.type = int.Parse(ReadText(xr));
                        else if (xr.Name.CompareTo("sex") == 0)
                        {
                            pElem.sex = int.Parse(ReadText(xr));

                            // For example, sex equal to (int)MALE goes only to the male list,
                            // while a value matching neither enum member goes to both lists.
                            if (pElem.sex == (int) define.eSex.MALE)
                                m_tFindMaleFromIndex.Add(pElem);
                            else if(pElem.sex == (int) define.eSex.FEMALE)
                                m_tFindFemaleFromIndex.Add(pElem);
                            else
                            {
                                m_tFindMaleFromIndex.Add(pElem);
                                m_tFindFemaleFromIndex.Add(pElem);
                            }
                        }
                    }
                    break;

                case XmlNodeType.EndElement:
                    {
                        // Returning on the row's end tag leaves the reader there for the caller's
                        // loop.
                        if (xr.Name.CompareTo("row") == 0)
                            return;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Returns the element's text; an empty element or the end of input yields the empty string.
    /// </summary>
    private string ReadText(XmlTextReader xr)
    {
        // An empty element has no text node, so this returns without reading into the next
        // element.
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
