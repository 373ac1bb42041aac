/*
 * Loads item rows from XML into a dictionary keyed by code. Each profile carries a recycle flag,
 * slot, time and coin values, and a set of stat and nutrient amounts. The three loaders share one
 * parse path: they find each row start tag and let ReadElement read fields until the row end tag.
 * A repeated code, within one load or across loads, updates the same profile instead of adding
 * another.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using System.IO;



	public class GranulationItemTable : Save
	{
		public class Profile
		{
			public int code;
			public bool recycle;
			public int slot;
			public int time;
			public int coin;
			public int health;
			public int intel;
			public int ten;
			public int charm;
			public int protein;
			public int fat;
			public int carbo;
			public int vitamin;
			public int mineral;
		}
		
		Dictionary<int, Profile> m_tTable = new Dictionary<int, Profile>();
		
		public GranulationItemTable(define.eSave eID) :
            base(eID)
		{}
	
		/// <summary>
		/// Returns null for an unknown code. GetIterator exposes the live dictionary enumerator,
		/// which becomes invalid if a load adds entries during iteration.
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
	
		public bool Read(string tPath, string tFileName)
		{
			XmlTextReader xr = new XmlTextReader(tPath + "/" + tFileName);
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
		/// Every field writes into the profile chosen by the latest code element, so code must come
		/// first in each row. A field missing from a repeated row keeps its earlier value.
		/// </summary>
		private void ReadElement(XmlTextReader xr, Dictionary<int, Profile> pTable)
		{
			Profile pProfile = null;
			while (xr.Read())
			{
				switch (xr.NodeType)
				{
				case XmlNodeType.Element:
					// Tag names must match exactly because CompareTo is case-sensitive;
					// unrecognised tags are skipped without error.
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
					else if (xr.Name.CompareTo("recycle") == 0)
					{
						// Any non-zero number counts as true: 0 gives false, while 1 and 2 both
						// give true.
						pProfile.recycle = int.Parse(ReadText(xr)) == 0 ? false : true;
					}
					else if (xr.Name.CompareTo("slot") == 0)
					{
						pProfile.slot = int.Parse(ReadText(xr));
					}
					else if (xr.Name.CompareTo("time") == 0)
					{
						pProfile.time = int.Parse(ReadText(xr));
					}
					else if (xr.Name.CompareTo("coin") == 0)
					{
						pProfile.coin = int.Parse(ReadText(xr));
					}
					else if (xr.Name.CompareTo("health") == 0)
					{
						pProfile.health = int.Parse(ReadText(xr));
					}
					else if (xr.Name.CompareTo("int") == 0)
					{
						pProfile.intel = int.Parse(ReadText(xr));
					}
					else if (xr.Name.CompareTo("ten") == 0)
					{
						pProfile.ten = int.Parse(ReadText(xr));
					}
					else if (xr.Name.CompareTo("charm") == 0)
					{
						pProfile.charm = int.Parse(ReadText(xr));
					}
					else if (xr.Name.CompareTo("protein") == 0)
					{
						pProfile.protein = int.Parse(ReadText(xr));
					}
					else if (xr.Name.CompareTo("fat") == 0)
					{
						pProfile.fat = int.Parse(ReadText(xr));
					}
					else if (xr.Name.CompareTo("carbo") == 0)
					{
						pProfile.carbo = int.Parse(ReadText(xr));
					}
					else if (xr.Name.CompareTo("vitamin") == 0)
					{
						pProfile.vitamin = int.Parse(ReadText(xr));
					}
					else if (xr.Name.CompareTo("mineral") == 0)
					{
						pProfile.mineral = int.Parse(ReadText(xr));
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
        /// Returns the first text node inside the element, skipping whitespace, comments and CDATA.
        /// An empty or self-closing element gives an empty string, which int.Parse rejects with a
        /// FormatException.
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

                // The reader stays on the text node; the caller's loop then meets this field's end
                // tag and ignores it because it is not row.
                return xr.Value;
            }
            return string.Empty;
        }
	}
