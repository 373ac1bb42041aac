/*
 * Holds quizzes numbered in the order they are read, and serves them by number or at random. Each
 * "row" passes through ReadElement. There a "quiz" child creates the Profile, gives it the next
 * number, stores it in both the dictionary and the index list, and later "answer" and "desc"
 * children fill that same Profile. "quiz" must therefore come before "answer" and "desc" in a row.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;



public class QuizTable : Save
{
    public class Profile
    {
		public int    code;
		public string quiz;
		public int    answer;
		public string desc;
	};
	Dictionary<int, QuizTable.Profile> m_tTable = new Dictionary<int, QuizTable.Profile>();
	/// <summary>
	/// Holds the same Profile objects as m_tTable, in load order, so GetRandomProfile can pick one
	/// by position.
	/// </summary>
	List<QuizTable.Profile>           m_tFinderFromIndex = new List<QuizTable.Profile>();

	public QuizTable(define.eSave eID) : base(eID)
	{}

	public Profile GetProfile(int iCode)
	{
		if (!m_tTable.ContainsKey(iCode))
			return null;

		return m_tTable[iCode];
	}


	public Profile GetRandomProfile()
	{
		int iMax = m_tFinderFromIndex.Count;
		// An empty table gives null rather than an index error.
		if (iMax <= 0)
			return null;

		// Unity's integer Random.Range leaves out its upper bound, so index runs from 0 to iMax -
		// 1.
		int index = UnityEngine.Random.Range(0, iMax); 
		return m_tFinderFromIndex[index];
	}

	public int GetCount()
	{
		return this.m_tTable.Count;
	}


	public Dictionary<int,  QuizTable.Profile>.Enumerator GetIterator()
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

	private void ReadElement(XmlTextReader xr, Dictionary<int, QuizTable.Profile> pTable)
	{
		QuizTable.Profile pElem = null;

		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
				{
					if( xr.Name.CompareTo("quiz") == 0 )
					{
						pElem = new Profile();
						// The code is the table size at that moment: the first quiz gets 0, and
						// with three already loaded the next gets 3. A second Read carries the
						// numbering on instead of restarting it.
						pElem.code  = pTable.Count;
						pElem.quiz = ReadText(xr);
						pTable.Add(pElem.code, pElem);

						m_tFinderFromIndex.Add(pElem);
					}
					else if( xr.Name.CompareTo("answer") == 0 )
					{
						// answer must be a whole number; an empty element makes int.Parse throw.
						pElem.answer = int.Parse(this.ReadText(xr));
					}
					else if( xr.Name.CompareTo("desc") == 0 )
					{
						pElem.desc = this.ReadText(xr);
					}
				}
				break;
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
	/// Returns the element's text, or an empty string for an empty element or at end of input.
	/// </summary>
	private string ReadText(XmlTextReader xr)
	{
		// A self-closing element has no end tag, so this early return keeps the loop from reading
		// into the next sibling.
		if (xr.IsEmptyElement)
			return System.String.Empty;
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
