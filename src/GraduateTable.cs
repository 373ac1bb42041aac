/*
 * Loads XML rows into a list of profiles, each pairing a sex and two stats with two words, a
 * background name and a description. The loaders scan for row tags and pass the reader to
 * ReadElement. GetProfile then finds a profile by matching all three keys. Unlike the keyed
 * tables, the list keeps every row, including repeats, and reloading appends rather than replaces.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using System.IO;



	public class GraduateTable : Save
	{
		public class Profile
		{
			public define.eSex sex;
			public define.eStat stat_1;
			public define.eStat stat_2;
			public string word_1;
			public string word_2;
			public string bg_name;
			public string desc;
		}
		
		List<Profile> m_tTable = new List<Profile>();
		
		public GraduateTable(define.eSave eID) :
            base(eID)
		{}
	
		/// <summary>
		/// Linear search that returns the first profile whose sex, stat_1 and stat_2 all match, or
		/// null. When two rows share the same triple, only the earlier one is ever returned.
		/// </summary>
		public Profile GetProfile(define.eSex e, define.eStat est1, define.eStat est2)
		{
			for (int i = 0; i < m_tTable.Count; i++)
			{
				Profile p = m_tTable[i];
				if (p.sex != e)
					continue;
				if (p.stat_1 != est1)
					continue;
				if (p.stat_2 != est2)
					continue;
				return p;
			}
			return null;
		}
		
		public int GetCount()
		{
			return m_tTable.Count;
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
		/// A sex element starts a new profile and appends it, so each row must begin with sex.
		/// Fields that come before it have no profile to write into, and a second sex in one row
		/// splits the row into two entries.
		/// </summary>
		private void ReadElement(XmlTextReader xr, List<Profile> pTable)
		{
			Profile pProfile = null;
			while (xr.Read())
			{
				switch (xr.NodeType)
				{
				case XmlNodeType.Element:
					if (xr.Name.CompareTo("sex") == 0)
					{
						// The cast does not check range, so a number with no eSex member is still
						// stored.
						define.eSex e = (define.eSex)int.Parse(ReadText(xr));
						pProfile = new Profile();
						pProfile.sex = e;
						pTable.Add(pProfile);
					}
					else if (xr.Name.CompareTo("stat_1") == 0)
					{
						pProfile.stat_1 = (define.eStat)int.Parse(ReadText(xr));
					}
					else if (xr.Name.CompareTo("stat_2") == 0)
					{
						pProfile.stat_2 = (define.eStat)int.Parse(ReadText(xr));
					}
					else if (xr.Name.CompareTo("word_1") == 0)
					{
						// String fields take only the first text node. An empty element yields an
						// empty string, while a missing element leaves the field null.
						pProfile.word_1 = ReadText(xr);
					}
					else if (xr.Name.CompareTo("word_2") == 0)
					{
						pProfile.word_2 = ReadText(xr);
					}
					else if (xr.Name.CompareTo("bg_name") == 0)
					{
						pProfile.bg_name = ReadText(xr);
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

                return xr.Value;
            }
            return string.Empty;
        }
	}
