/*
 * Loads item definitions from XML rows into a dictionary keyed by code. Each item has a name, type
 * and grade, a level range, purchase and sell values, a cooldown value, and icon and model names.
 * Each loader only supplies the XML source and hands every row to ReadElement, which fills or
 * updates the shared table. Reloading merges: a code seen again updates the existing profile.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using System.IO;



	public class ItemTable : Save
	{
		public class Profile
		{
			public int code;
			public string name;
			public define.eItem type;
			public define.eItemGrade grade;
			public string ad_url;
			public bool refrigator;
			public int min_lv;
			public int max_lv;
			public int purchase;
			public int sell;
			public int add_cash;
			public int buy_cooltime;
			public string icon;
			public string model;
			public string used_icon;
			public string used_name;
			public string desc;
		}
		
		Dictionary<int, Profile> m_tTable = new Dictionary<int, Profile>();
		
		public ItemTable(define.eSave eID) :
            base(eID)
		{}
	
		/// <summary>
		/// Returns null for a code that no row supplied, so callers must check before using the
		/// profile.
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
		/// Hands out the live dictionary enumerator; a load that adds codes while it is in use
		/// invalidates it.
		/// </summary>
		public Dictionary<int, Profile>.Enumerator GetIterator()
		{
			return m_tTable.GetEnumerator();
		}

		public bool Read(string tPath, string tFileName)
		{
			XmlTextReader xr = new XmlTextReader(tPath + "/" + tFileName);
			// With no resolver, external DTDs or entities named in the file are not fetched.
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
			// Always true when the loop finishes; file, XML and number errors throw instead of
			// returning false.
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
		/// Reads fields until the row end tag. Code must come before the other fields, since each
		/// field writes into the profile that code selected. A missing element leaves its field
		/// unchanged, which is null for a new profile.
		/// </summary>
		private void ReadElement(XmlTextReader xr, Dictionary<int, Profile> pTable)
		{
			Profile pProfile = null;
			while (xr.Read())
			{
				switch (xr.NodeType)
				{
				case XmlNodeType.Element:
					if (xr.Name.CompareTo("code") == 0)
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
						pProfile.code = code;
					}
					else if (xr.Name.CompareTo("name") == 0)
					{
						pProfile.name = ReadText(xr);
					}
					else if (xr.Name.CompareTo("type") == 0)
					{
						// Enum casts take any integer without a range check, so unknown type or
						// grade numbers are stored unchanged.
						pProfile.type = (define.eItem)int.Parse(ReadText(xr));
					}
					else if (xr.Name.CompareTo("grade") == 0)
					{
						pProfile.grade = (define.eItemGrade)int.Parse(ReadText(xr));
					}
					else if (xr.Name.CompareTo("ad_url") == 0)
					{
						pProfile.ad_url = ReadText(xr);
					}
					else if (xr.Name.CompareTo("refrigator") == 0)
					{
						// Only exactly 1 gives true; 0, 2 or any other number gives false, unlike
						// a plain non-zero test.
						pProfile.refrigator = int.Parse(ReadText(xr)) == 1 ? true : false;
					}
					else if (xr.Name.CompareTo("min_lv") == 0)
					{
						pProfile.min_lv = int.Parse(ReadText(xr));
					}
					else if (xr.Name.CompareTo("max_lv") == 0)
					{
						pProfile.max_lv = int.Parse(ReadText(xr));
					}
					else if (xr.Name.CompareTo("purchase") == 0)
					{
						pProfile.purchase = int.Parse(ReadText(xr));
					}
					else if (xr.Name.CompareTo("sell") == 0)
					{
						pProfile.sell = int.Parse(ReadText(xr));
					}
					else if (xr.Name.CompareTo("add_cash") == 0)
					{
						pProfile.add_cash = int.Parse(ReadText(xr));
					}
					else if (xr.Name.CompareTo("buy_cooltime") == 0)
					{
						pProfile.buy_cooltime = int.Parse(ReadText(xr));
					}
					else if (xr.Name.CompareTo("icon") == 0)
					{
						pProfile.icon = ReadText(xr);
					}
					else if (xr.Name.CompareTo("model") == 0)
					{
						pProfile.model = ReadText(xr);
					}
					else if (xr.Name.CompareTo("used_icon") == 0)
					{
						pProfile.used_icon = ReadText(xr);
                    }
					else if (xr.Name.CompareTo("used_name") == 0)
					{
						pProfile.used_name = ReadText(xr);
					}
					else if (xr.Name.CompareTo("desc") == 0)
					{
						pProfile.desc = ReadText(xr);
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
        /// Returns the first text node after the start tag, passing over whitespace, comments and
        /// CDATA. It returns an empty string if the end tag or the end of input comes first.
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

                // The reader stays on the text node, so the caller next meets this field's end tag
                // and passes over it because it is not row.
                return xr.Value;
            }
            return string.Empty;
        }
	}
