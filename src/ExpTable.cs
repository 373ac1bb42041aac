/*
 * Builds a level-to-profile lookup from XML whose row elements each hold an lv and a need_exp
 * value. The three loaders differ only in the XML source: a file path, a loaded TextAsset or a raw
 * string. Each one scans for row start tags and hands the reader to ReadElement, which fills the
 * shared m_tTable up to the matching row end tag. Loading again does not clear the table, so new
 * rows merge into it.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using System.IO;



	public class ExpTable : Save
	{
		public class Profile
		{
			public int lv;
			public int need_exp;
		}
		
		/// <summary>
		/// Keyed by lv; a repeated lv reuses and overwrites the earlier entry instead of adding a
		/// second one.
		/// </summary>
		Dictionary<int, Profile> m_tTable = new Dictionary<int, Profile>();
		
		public ExpTable(define.eSave eID) :
            base(eID)
		{}
	
		/// <summary>
		/// Returns null for a level that no row supplied, so callers must check before reading
		/// need_exp.
		/// </summary>
		public Profile GetProfile(int iLv)
		{
			if (!m_tTable.ContainsKey(iLv))
				return null;
			
			return m_tTable[iLv];
		}
		
		public int GetCount()
		{
			return m_tTable.Count;
		}
		
		public Dictionary<int, Profile>.Enumerator GetIterator()
		{
			return m_tTable.GetEnumerator();
		}
	
		public bool Read(string tPath, string tFileName)
		{
			XmlTextReader xr = new XmlTextReader(tPath + "/" + tFileName);
			// With no resolver, the reader does not fetch external DTDs or entities named in the
			// document.
			xr.XmlResolver = null;
			while (xr.Read())
			{
				XmlNodeType eNodeType = xr.NodeType;
				if (eNodeType != XmlNodeType.Element)
				{
					continue;
				}
				
				if (xr.Name.CompareTo("row") == 0)
				{
					ReadElement(xr, m_tTable);
				}
			}
			xr.Close();
			// Always true once the loop ends; a missing file, malformed XML or a non-numeric field
			// throws instead of returning false.
			return true;
		}
		
		public bool ReadFromResources(string tPath)
		{
			TextAsset textAsset = (TextAsset)ResMgr.Load(tPath);
			XmlTextReader xr = new XmlTextReader(new StringReader(textAsset.text));
			xr.XmlResolver = null;
			while (xr.Read())
			{
				XmlNodeType eNodeType = xr.NodeType;
				if (eNodeType != XmlNodeType.Element)
				{
					continue;
				}
				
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
			XmlTextReader xr = new XmlTextReader(new StringReader(pText));
			xr.XmlResolver = null;
			while (xr.Read())
			{
				XmlNodeType eNodeType = xr.NodeType;
				if (eNodeType != XmlNodeType.Element)
				{
					continue;
				}
				
				if (xr.Name.CompareTo("row") == 0)
				{
					ReadElement(xr, m_tTable);
				}
			}
			xr.Close();
			return true;
		}
		
		/// <summary>
		/// Consumes nodes after a row start tag up to that row's end tag. Each row must give lv
		/// before need_exp, because need_exp is written into the profile that lv selected. For
		/// example, lv 3 followed by need_exp 120 sets m_tTable[3].need_exp to 120.
		/// </summary>
		private void ReadElement(XmlTextReader xr, Dictionary<int, Profile> pTable)
		{
			Profile pProfile = null;
			while (xr.Read())
			{
				switch (xr.NodeType)
				{
				case XmlNodeType.Element:
					if (xr.Name.CompareTo("lv") == 0)
					{
						int code = int.Parse(ReadText(xr));
						if (pTable.ContainsKey(code))
						{
							pProfile = m_tTable[code];
						}
						else
						{
							pProfile = new Profile();
							pTable.Add(code, pProfile);
						}
						pProfile.lv = code;
					}					
					else if (xr.Name.CompareTo("need_exp") == 0)
					{
						pProfile.need_exp = int.Parse(ReadText(xr));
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
        /// Returns the element's text; an empty element or end of input yields
        /// string.Empty, which int.Parse rejects.
        /// </summary>
        private string ReadText(XmlTextReader xr)
        {
            if (xr.IsEmptyElement)
                return string.Empty;
            while (xr.Read())
            {
                XmlNodeType eNodeType = xr.NodeType;
                if (eNodeType == XmlNodeType.EndElement)
                    return string.Empty;
                if (eNodeType != XmlNodeType.Text)
                    continue;

                // Leaves the reader on the text node, so the caller's loop next sees this field's
                // end tag and ignores it because it is not row.
                return xr.Value;
            }
            return string.Empty;
        }
	}
