/*
 * Loads bot Profile records keyed by level from XML in which each row element holds lv, name,
 * health, charm, int, tena, win and lose children. Read, ReadFromResources and ReadFromText differ
 * only in where the XML text comes from. Each one finds row start tags and passes the reader to
 * ReadElement, which fills m_tTable until the row end tag, with ReadText supplying each element's
 * text. Loads add to the table without clearing it, so a level that appears again updates the
 * existing Profile.
 */
using UnityEngine;
using System.Xml;
using System.IO;
using System.Collections.Generic;

public class ShowoffBotTable : Save
{
    public class Profile
    {
        public int lv;
        public string name;
        public float health;
        public float charm;
        public float intell;
        public float tena;
        public int win;
        public int lose;
    }

    /// <summary>
    /// Keyed by each row's lv value; two rows with the same lv end up as one Profile that carries
    /// the later row's values for every child that row sets.
    /// </summary>
    Dictionary<int, Profile> m_tTable = new Dictionary<int, Profile>();

    public ShowoffBotTable(define.eSave eID) : base(eID) {
    }

    /// <summary>
    /// Returns null for a level no row has supplied.
    /// </summary>
    public Profile GetProfile(int iLv) {
        if (!m_tTable.ContainsKey(iLv)) return null;
        return m_tTable[iLv];
    }

    public int GetCount() { return m_tTable.Count; }
    /// <summary>
    /// The dictionary's own enumerator: loading more rows during iteration makes the next MoveNext
    /// throw InvalidOperationException.
    /// </summary>
    public Dictionary<int, Profile>.Enumerator GetIterator() { return m_tTable.GetEnumerator(); }

    public bool Read(string tPath, string tFileName)
    {
        XmlTextReader xr = new XmlTextReader(tPath + "/" + tFileName);
        // With no resolver set, the reader does not fetch external resources the document refers
        // to.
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

        // Returns true on every path; bad XML or an unparsable number is reported by an exception
        // instead.
        return true;
    }

    public bool ReadFromResources(string tPath)
    {
        // The resource is cast to TextAsset and parsed the same way as a file.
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
        // Parses in-memory XML into the same table, merging with anything loaded earlier.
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
    /// The lv element must come first in a row, since it selects or creates pTag; a name or stat
    /// element before it writes through a null pTag and throws NullReferenceException. Elements
    /// with other names are ignored.
    /// </summary>
    private void ReadElement(XmlTextReader xr, Dictionary<int, Profile> pTable)
    {
        Profile pTag = null;
        while (xr.Read())
        {
            switch (xr.NodeType)
            {
                case XmlNodeType.Element:
                    if (xr.Name.CompareTo("lv") == 0)
                    {
                        // For <lv>3</lv>, ReadText returns "3" and the profile is stored under key
                        // 3; an empty lv element makes int.Parse throw FormatException.
                        int iLv = int.Parse(ReadText(xr));
                        if (pTable.ContainsKey(iLv))
                        {
                            pTag = m_tTable[iLv];
                        }
                        else
                        {
                            pTag = new Profile();
                            pTable.Add(iLv, pTag);
                        }
                        pTag.lv = iLv;
                    }
                    else if (xr.Name.CompareTo("name") == 0)
                    {
                        // A name element with no content stores an empty string; name stays null
                        // only when the row has no name element.
                        pTag.name = (ReadText(xr));
                    }
                    else if (xr.Name.CompareTo("health") == 0)
                    {
                        // float.Parse uses the invariant culture, so a decimal point is read the
                        // same on every locale.
                        pTag.health = float.Parse(ReadText(xr), System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (xr.Name.CompareTo("charm") == 0)
                    {
                        // Charm, int and tena use the same invariant parsing as health, so "1.5"
                        // reads as 1.5 even where the locale's decimal separator is a comma.
                        pTag.charm = float.Parse(ReadText(xr), System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (xr.Name.CompareTo("int") == 0)
                    {
                        // The XML child is named int but fills the intell field.
                        pTag.intell = float.Parse(ReadText(xr), System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (xr.Name.CompareTo("tena") == 0)
                    {
                        pTag.tena = float.Parse(ReadText(xr), System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (xr.Name.CompareTo("win") == 0)
                    {
                        // Win and lose are plain integers parsed with the current culture; an
                        // empty element throws FormatException.
                        pTag.win = int.Parse(ReadText(xr));
                    }
                    else if (xr.Name.CompareTo("lose") == 0)
                    {
                        pTag.lose = int.Parse(ReadText(xr));
                    }
                    break;
                    
                // Only the row end tag stops reading; end tags of the value elements reach this
                // case and are ignored.
                case XmlNodeType.EndElement:
                    if (xr.Name.CompareTo("row") == 0)
                        return;
                    break;
            }
        }
    }

    /// <summary>
    /// Returns the element's text, or an empty string for an empty element or at end of
    /// document.
    /// </summary>
    private string ReadText(XmlTextReader xr)
    {
        // The reader is left on the text node, so the element's end tag is handled by
        // ReadElement's loop. Content held only in a CDATA section is not a Text node, so such an
        // element yields an empty string.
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
