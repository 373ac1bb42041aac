/*
 * Maps a code to a profile holding a define.eNeed type and a scene number, read from XML row
 * elements. The loaders differ only in the XML source, and all of them feed ReadElement, which
 * writes into the shared dictionary. Reloading merges new rows and overwrites matching codes
 * rather than clearing the table.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using System.IO;



	public class GranulationSceneTable : Save
	{
		public class Profile
		{
			public int code;
			public define.eNeed type;
			public int scene;
		}
		
		Dictionary<int, Profile> m_tTable = new Dictionary<int, Profile>();
		
		public GranulationSceneTable(define.eSave eID) :
            base(eID)
		{}
	
		/// <summary>
		/// Null means that no loaded row had this code.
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
			// Turning off the resolver keeps the reader from loading external DTDs or entities
			// referenced by the file.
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
			// Returns true on completion; failures such as a missing file or a bad number throw
			// rather than returning false.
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
		/// Reads one row up to its end tag. The profile is picked by code, so type and scene must
		/// follow code. For example, code 7, type 2 and scene 40 leave m_tTable[7] with type
		/// (eNeed)2 and scene 40.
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
					else if (xr.Name.CompareTo("type") == 0)
					{
						// The cast accepts any integer, including values that have no eNeed
						// member.
						pProfile.type = (define.eNeed)int.Parse(ReadText(xr));
					}
					else if (xr.Name.CompareTo("scene") == 0)
					{
						pProfile.scene = int.Parse(ReadText(xr));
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
        /// Gives an empty string for an empty element, so an empty code, type or scene makes
        /// int.Parse throw.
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

                return xr.Value;
            }
            return string.Empty;
        }
	}
