/*
 * Holds quest records keyed by code and answers lookups by code, by an inclusive level range, or
 * by one exact level. The Read entry points stream "row" elements into ReadElement. ReadElement
 * fills a Profile from the row's children and splits the two speech fields on commas into lists of
 * trimmed strings. "code" must come first in a row, because it selects the Profile the other
 * fields are written into. A code seen in a later row reuses its Profile: scalar fields are
 * overwritten and speech lines are appended.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;




public class QuestTable : Save
{
    public class Profile
    {
		public int               code;
		public int                 lv;
		public int       reward_coin;
		public int       reward_code;
		public int        reward_cnt;
		public string             title;
		public string             quest;
		public string             story;
		/// <summary>
		/// The lists are created with the Profile, so they are never null. Repeated rows for one
		/// code keep adding to them.
		/// </summary>
		public List<string> speak_male   = new List<string>();
		public List<string> speak_female = new List<string>();
	};
	Dictionary<int, QuestTable.Profile> m_tTable = new Dictionary<int, Profile>();
	
	public QuestTable(define.eSave eID) : base(eID)
	{}

	public Profile GetProfile(int iCode)
	{
		if (!m_tTable.ContainsKey(iCode))
			return null;

		return m_tTable[iCode];
	}

	/// <summary>
	/// Both bounds are inclusive. With iFromLv 3 and iToLv 5, quests of level 3, 4 and 5 are
	/// returned; with iFromLv greater than iToLv, the list is empty. The result follows the
	/// dictionary's enumeration order.
	/// </summary>
	public List<Profile> GetProfiles(int iFromLv, int iToLv)
	{
		List<Profile> tList = new List<Profile>();

		foreach(KeyValuePair<int, Profile> pair in m_tTable)
		{
			Profile pInfo = pair.Value;

			if (pInfo.lv < iFromLv)
				continue;

			if (pInfo.lv > iToLv)
				continue;

			tList.Add(pInfo);
		}

		return tList;
	}
	
	/// <summary>
	/// Returns a new list each call, so callers may change it without touching the table; an
	/// unmatched level gives an empty list.
	/// </summary>
	public List<Profile> GetProfiles(int iLv)
	{
		List<Profile> tList = new List<Profile>();
		
		foreach(KeyValuePair<int, Profile> pair in m_tTable)
		{
			Profile pInfo = pair.Value;
			
			if (pInfo.lv != iLv)
				continue;
			
			tList.Add(pInfo);
		}
		
		return tList;
	}

	public int GetCount()
	{
		return this.m_tTable.Count;
	}


	public Dictionary<int,  QuestTable.Profile>.Enumerator GetIterator()
	{
		return this.m_tTable.GetEnumerator();
	}


	public bool Read(string tPath, string tFileName)
	{
		XmlTextReader xr = new XmlTextReader(tPath + "/" + tFileName);
		xr.XmlResolver = null;
		while( xr.Read() )
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
				{
					if( xr.Name.CompareTo("row") == 0 )
					{
						this.ReadElement(xr, m_tTable);
					}
				}
				break;
			}
		}
		xr.Close();
		return true;
	}

	public bool ReadFromResources(string tPath)
	{
		TextAsset asset = (TextAsset)ResMgr.Load(tPath);
		XmlTextReader xr = new XmlTextReader(new StringReader(asset.text));
		xr.XmlResolver = null;
		while( xr.Read() )
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
				{
					if (xr.Name.CompareTo("row") == 0)
					{
						this.ReadElement(xr, m_tTable);
					}
				}
				break;
			}
		}
		xr.Close();
		return true;
	}


	public bool ReadFromText(string pText)
	{
		XmlTextReader xr = new XmlTextReader(new StringReader(pText));
		xr.XmlResolver = null;
		while( xr.Read() )
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
				{
					if( xr.Name.CompareTo("row") == 0 )
					{
						this.ReadElement(xr, m_tTable);
					}
				}
				break;
			}
		}
		xr.Close();
		return true;
	}


//-------------------- private function

	private void ReadElement(XmlTextReader xr, Dictionary<int, QuestTable.Profile> pTable)
	{
		QuestTable.Profile pElem = null;

		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
				{
					if ( xr.Name.CompareTo("code") == 0 )
					{
						int iCode = int.Parse(this.ReadText(xr));
						
						// A repeated code selects the existing Profile instead of calling Add, so
						// duplicates merge rather than throw.
						if (pTable.ContainsKey(iCode))
						{
							pElem = m_tTable[iCode];
						}
						else
						{
							pElem = new Profile();
							pTable.Add(iCode, pElem);
						}

						pElem.code = iCode;
					}
					else if( xr.Name.CompareTo("lv") == 0 )
					{
						pElem.lv = int.Parse(this.ReadText(xr));
					}
					else if( xr.Name.CompareTo("reward_coin") == 0 )
					{
						pElem.reward_coin = int.Parse(this.ReadText(xr));
					}
					else if( xr.Name.CompareTo("reward_code") == 0 )
					{
						pElem.reward_code = int.Parse(this.ReadText(xr));
					}
					else if( xr.Name.CompareTo("reward_cnt") == 0 )
					{
						pElem.reward_cnt = int.Parse(this.ReadText(xr));
					}
					else if( xr.Name.CompareTo("title") == 0 )
					{
						pElem.title = this.ReadText(xr);
					}
					else if( xr.Name.CompareTo("quest") == 0 )
					{
						pElem.quest = this.ReadText(xr);
					}
					else if( xr.Name.CompareTo("story") == 0 )
					{
						pElem.story = this.ReadText(xr);
					}
					else if( xr.Name.CompareTo("speak_male") == 0 )
					{
						string tSpeak = this.ReadText(xr);

						// Splits on each comma and trims every piece. For "a, b,c" it adds "a",
						// then "b", then "c" once no comma is left. An empty element adds one
						// empty string, and a trailing comma, as in "a,", adds "a" and "".
						while(true)
						{
							int index = tSpeak.IndexOf(",");
							if(index == -1)
							{	
								pElem.speak_male.Add(tSpeak.Trim());
								break;
							}

							string tVal = tSpeak.Substring(0, index);
							pElem.speak_male.Add(tVal.Trim());
							// Keeps everything after the comma for the next pass.
							tSpeak = tSpeak.Substring(index+1, tSpeak.Length - (index+1));						
						}

					}
					else if( xr.Name.CompareTo("speak_female") == 0 )
					{
						string tSpeak = this.ReadText(xr);

						// Same splitting as speak_male, into the female list.
						while(true)
						{
							int index = tSpeak.IndexOf(",");
							if(index == -1)
							{
								pElem.speak_female.Add(tSpeak.Trim());
								break;
							}

							string tVal = tSpeak.Substring(0, index);
							pElem.speak_female.Add(tVal.Trim());
							tSpeak = tSpeak.Substring(index+1, tSpeak.Length - (index+1));						
						}
					}
				}
				break;
			// Child end tags such as </title> also arrive here and are ignored; only the row's end
			// tag ends the record.
			case XmlNodeType.EndElement:
				{
					if( xr.Name.CompareTo("row") == 0 )
					{
						return;
					}
				}
				break;
			}
		}
	}


	/// <summary>
	/// Returns the first text node inside the current element, or an empty string when the element is empty or input ends.
	/// </summary>
	private string ReadText(XmlTextReader xr)
	{
		if (xr.IsEmptyElement)
			return System.String.Empty;

		// Only a Text node counts, so whitespace, comments or a CDATA section before the end tag
		// are skipped; an element holding only CDATA reads as empty. After a text value is
		// returned, ReadElement's loop consumes the element's end tag.
		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Text:
				return xr.Value;
			case XmlNodeType.EndElement:
				return System.String.Empty;
			}
		}
		return System.String.Empty;
	}
}
