/*
 * Loads runner stat rows from XML into a dictionary keyed by code and serves lookups from it. Each
 * of the three loaders walks the document and hands every row element to ReadElement, which reads
 * up to that row's end tag and fills one Profile from its child elements through ReadText. All
 * loaders write into the same m_tTable without clearing it, so a second load merges into the
 * first: known codes are updated in place and new codes are added.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using UnityEngine;

public class RunnerInfoTable : Save
{
    /// <summary>
    /// One table row; a field keeps its zero default when the row has no matching child element.
    /// </summary>
    public class Profile
    {
        public int code;
        public int maxjump;
        public int addHP;
        public float reduce;
        public float addscore;
        public float addcoin;
        public float magnet_time;
        public float boost_time;
        public float potion_value;
        public float speed;
    }

    /// <summary>
    /// Keyed by code and filled only by ReadElement; every loader call adds to this same
    /// dictionary.
    /// </summary>
    private Dictionary<int, Profile> m_tTable = new Dictionary<int, Profile>();

    public RunnerInfoTable(define.eSave eID) : base(eID) { }

    /// <summary>
    /// Returns null rather than throwing for an unknown code, so callers must check the result.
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

    /// <summary>
    /// Hands out the dictionary's own enumerator, so loading rows while it is in use makes its next
    /// MoveNext throw InvalidOperationException.
    /// </summary>
    public Dictionary<int, Profile>.Enumerator GetIterator()
    {
        return m_tTable.GetEnumerator();
    }

    /// <summary>
    /// Joins path and name with a slash, e.g. "Data" and "runner.xml" open "Data/runner.xml".
    /// Returns true once the whole file is read; malformed XML or an unparsable value throws
    /// instead of returning false.
    /// </summary>
    public bool Read(string tPath, string tFileName)
    {
        XmlTextReader r = new XmlTextReader(tPath + "/" + tFileName);

        while (r.Read())
        {
            XmlNodeType nType = r.NodeType;

            if (nType != XmlNodeType.Element)
                continue;

            // Only row elements start a record; ReadElement advances this same reader past the
            // row's end tag, so this loop resumes after it.
            if (r.Name.CompareTo("row") == 0)
                ReadElement(r, m_tTable);
        }

        r.Close();

        return true;
    }

    public bool ReadFromResources(string tPath)
    {
        // The cast expects the loaded resource to be a TextAsset; its text is then parsed exactly
        // as in Read.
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
    /// Reads child elements until the row's end tag. The code element selects the Profile that
    /// later fields write into, so code must come before the other fields within a row.
    /// </summary>
    void ReadElement(XmlTextReader xr, Dictionary<int, Profile> pTable)
    {
        Profile pElem = null;

        while (xr.Read())
        {
            switch (xr.NodeType)
            {
                // Float fields parse with the invariant culture, so "0.5" reads as one half
                // whatever the device locale; int fields use int.Parse.
                case XmlNodeType.Element:
                    {
                        if (xr.Name.CompareTo("code") == 0)
                        {
                            int iCode = int.Parse(ReadText(xr));

                            // A repeated code reuses the existing Profile, so a later row
                            // overwrites only the fields it contains.
                            if (pTable.ContainsKey(iCode))
                                pElem = m_tTable[iCode];
                            else
                            {
                                pElem = new Profile();
                                pTable.Add(iCode, pElem);
                            }

                            pElem.code = iCode;
                        }
                        else if (xr.Name.CompareTo("maxjump") == 0)
                            pElem.maxjump = int.Parse(ReadText(xr));
                        else if (xr.Name.CompareTo("addHP") == 0)
                            pElem.addHP = int.Parse(ReadText(xr));
                        else if (xr.Name.CompareTo("reduce") == 0)
                            pElem.reduce = float.Parse(ReadText(xr), CultureInfo.InvariantCulture);
                        else if (xr.Name.CompareTo("addscore") == 0)
                            pElem.addscore = float.Parse(ReadText(xr), CultureInfo.InvariantCulture);
                        else if (xr.Name.CompareTo("addcoin") == 0)
                            pElem.addcoin = float.Parse(ReadText(xr), CultureInfo.InvariantCulture);
                        else if (xr.Name.CompareTo("magnet_time") == 0)
                            pElem.magnet_time = float.Parse(ReadText(xr), CultureInfo.InvariantCulture);
                        else if (xr.Name.CompareTo("boost_time") == 0)
                            pElem.boost_time = float.Parse(ReadText(xr), CultureInfo.InvariantCulture);
                        else if (xr.Name.CompareTo("potion_value") == 0)
                            pElem.potion_value = float.Parse(ReadText(xr), CultureInfo.InvariantCulture);
                        else if (xr.Name.CompareTo("speed") == 0)
                            pElem.speed = float.Parse(ReadText(xr), CultureInfo.InvariantCulture);
                    }
                    break;

                case XmlNodeType.EndElement:
                    {
                        // End tags of the fields themselves, such as code, fall through to the
                        // break; only the row's end tag ends the record and leaves the reader on
                        // it for the caller's next Read.
                        if (xr.Name.CompareTo("row") == 0)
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
        // An empty element such as <speed/> has no text or end tag of its own, so reading on would
        // step into the next element.
        if (xr.IsEmptyElement)
            return string.Empty;
        while (xr.Read())
        {
            XmlNodeType nType = xr.NodeType;

            if (nType == XmlNodeType.EndElement)
                return string.Empty;
            // Only a Text node counts as the value; whitespace, comments and other nodes before it
            // are skipped, and meeting the end tag first yields the empty string.
            if (nType != XmlNodeType.Text)
                continue;

            // Leaves the reader on the text node; ReadElement then meets the field's end tag and
            // ignores it.
            return xr.Value;
        }

        // Reached at the end of the input; int.Parse then throws on the empty string.
        return string.Empty;
    }
}
