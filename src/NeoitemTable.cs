/*
 * Five lookup tables load rows from XML into dictionaries keyed by one integer column: contest
 * entries by month, cooking items by index, recipes by cook code, emblems by code and equipment by
 * code. Each table can be filled three ways: Read takes a file path, ReadFromResources takes a
 * Unity TextAsset and ReadFromText takes a string. All three scan for row elements and hand each
 * one to ReadElement, which pulls child values with ReadText. Loading adds to what the table
 * already holds, so calling a loader twice merges the rows, and a repeated key updates the same
 * Profile. After loading, callers query the table through GetProfile, GetCount, GetIterator and
 * each table's own helpers.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Contest schedule with one Profile per month, holding a subject enum and a title read from XML
/// rows.
/// </summary>
public class ContestTable : Save
{
	public class Profile
	{
		public int					month;
		public define.eContestSubject	subject;
		public string				title;
	}
	
	/// <summary>
	/// Filled only by ReadElement, and the key always equals the Profile's month field because both
	/// are set from the same parsed value.
	/// </summary>
	private Dictionary<int, Profile>		m_tTable	= new Dictionary<int, Profile>();

	public ContestTable(define.eSave eID)
	:	base(eID){}

	public Profile	GetProfile(int iMonth)
	{
		// ContainsKey is checked first, so an unknown month yields null instead of a
		// KeyNotFoundException; callers must test for null. Every table's GetProfile follows this
		// pattern.
		if(m_tTable.ContainsKey(iMonth) == false) return null;
		
		return m_tTable[iMonth];
	}

	public int	GetCount()
	{
		return m_tTable.Count;
	}

	/// <summary>
	/// Returns the dictionary's struct enumerator; if a loader adds rows while it is in use, its
	/// next MoveNext throws InvalidOperationException.
	/// </summary>
	public	Dictionary<int, Profile>.Enumerator	GetIterator()
	{
		return m_tTable.GetEnumerator();
	}

	public bool		Read(string tPath, string tFileName)
	{
		// Path and file name are joined with '/'. A missing file or malformed XML surfaces as an
		// exception rather than a false return, and the method returns true whenever it finishes.
		XmlTextReader	xr	= new XmlTextReader(tPath + "/" + tFileName);
		// With no resolver, external references such as DTDs are not fetched while parsing.
		xr.XmlResolver	= null;

		// Each row element starts a record. ReadElement consumes the reader up to that row's end
		// tag, so this loop resumes at the node after it, and nodes outside rows are passed over.
		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
				if(xr.Name.CompareTo("row") == 0)
				{	ReadElement(xr, m_tTable); }
				break;
			}
			
			
		}
		
		xr.Close();
		return true;
	}

	public bool		ReadFromResources(string tPath)
	{
		// The loaded object must be a TextAsset: any other type throws InvalidCastException at the
		// cast, and a null result throws when .text is read.
		TextAsset tTextAsset	= (TextAsset)ResMgr.Load(tPath);
		XmlTextReader	xr	= new XmlTextReader(new StringReader(tTextAsset.text));
		xr.XmlResolver	= null;

		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
				if(xr.Name.CompareTo("row") == 0)
				{	ReadElement(xr, m_tTable); }
				break;
			}
			
			
		}
		
		xr.Close();
		return true;
	}

	public bool		ReadFromText(string pText)
	{
		// Same scan as Read, but over an in-memory string, so no file is opened.
		XmlTextReader	xr	= new XmlTextReader(new StringReader(pText));
		xr.XmlResolver	= null;
		
		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
				if(xr.Name.CompareTo("row") == 0)
				{	ReadElement(xr, m_tTable); }
				break;
			}
		}
		
		xr.Close();
		return true;

	}



	private void	ReadElement(XmlTextReader xr, Dictionary<int, Profile> pTable)
	{
		// Stays null until a month element appears. Subject and title are written into the Profile
		// chosen by the latest month, so each row must list month first, or those assignments
		// throw NullReferenceException.
		Profile	pProfile	= null;

		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
				if(xr.Name.CompareTo("month") == 0)
				{
					// int.Parse throws FormatException on non-numeric text, and also on the empty
					// string that ReadText returns for an empty element.
					int iMonth	= int.Parse(this.ReadText(xr));
					// A repeated month merges into the existing Profile, and later rows overwrite
					// only the fields they contain. Example: rows (month 3, title A) then (month
					// 3, subject 2) leave one Profile with title A and subject 2.
					if(pTable.ContainsKey(iMonth))
					{
						pProfile	= m_tTable[iMonth];
					}
					else
					{
						pProfile	= new Profile();
						pTable.Add(iMonth, pProfile);
					}
					// Child names are matched exactly and case-sensitively, and other children are
					// ignored. The subject number is cast to the enum without a range check, so an
					// undeclared value is stored as it is.
					pProfile.month	= iMonth;

				}

				else if(xr.Name.CompareTo("subject") == 0)
				{	pProfile.subject	= (define.eContestSubject)int.Parse(this.ReadText(xr));}
				else if(xr.Name.CompareTo("title") == 0)
				{	pProfile.title		= this.ReadText(xr);}
			
				break;
			// Only the closing row tag ends the record; end tags of children such as </month>
			// arrive here and are passed over.
			case XmlNodeType.EndElement:
				if(xr.Name.CompareTo("row") == 0)
					return;
				break;
			default:
				break;
			}
		}
	}
	
	/// <summary>
	/// This returns the element's text, and an empty string for an empty element or at end of
	/// input.
	/// </summary>
	private string ReadText(XmlTextReader xr)
	{
		// Checked before reading on, because <title/> has no text or end-tag node to move to, so
		// reading would step into the next sibling instead.
		if(xr.IsEmptyElement)
			return string.Empty;
		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			// Only Text nodes count. Whitespace and comment nodes fall to default, and a value
			// given as CDATA reaches the end tag and yields empty.
			case XmlNodeType.Text:
				// Returns while positioned on the text node, so the element's end tag is left for
				// the caller's loop to read.
				return xr.Value;
			case XmlNodeType.EndElement:
				return string.Empty;
			default:
				break;
			}
		}
		
		return string.Empty;
	}
}


/// <summary>
/// Upgrade chains: each index maps to five item codes, one per grade, and the helpers step between
/// grades or search every chain for a code.
/// </summary>
public class CookItemTable : Save
{
	public class Profile
	{
		public int	index;
		public int	normal;
		public int	bronze;
		public int	silver;
		public int	gold;
		public int	dia;

		/// <summary>
		/// Maps a grade to its item-code field; any grade outside the five handled returns -1.
		/// </summary>
		public int GetItemFrom(define.eItemGrade e)
		{
			switch(e)
			{
			case define.eItemGrade.NORMAL:	return normal;
			case define.eItemGrade.BRONZE:	return bronze;
			case define.eItemGrade.SILVER:	return silver;
			case define.eItemGrade.GOLD:	return gold;
			case define.eItemGrade.DIA:		return dia;
			}

			return -1;

		}
	}
	
	private Dictionary<int, Profile>		m_tTable	= new Dictionary<int, Profile>();

	public CookItemTable(define.eSave eID)
	:	base(eID){}

	public Profile	GetProfile(int iIndex)
	{
		if(m_tTable.ContainsKey(iIndex) == false) return null;
		
		return m_tTable[iIndex];
	}

	/// <summary>
	/// Finds the grade holding iCurrItemCode and returns the code one grade number lower. Example:
	/// with normal 100 and bronze 101 in consecutive grade slots, asking for 101 returns 100.
	/// Asking for the code at grade number 0 returns that code itself. A code absent from the row,
	/// or an unknown index, gives -1.
	/// </summary>
	public int		GetPrevGradeItemFrom(int iIndex, int iCurrItemCode)
	{
		Profile	pProfile	= GetProfile(iIndex);
		if(pProfile == null) return -1;
	
		for(int i = 0; i < (int)define.eItemGrade.NUM_OF_ITEMGRADE; ++i)
		{
			int iItemCode	= pProfile.GetItemFrom((define.eItemGrade)i);
			// The first matching grade wins, so if two grades share a code, the lower-numbered one
			// decides the step.
			if(iItemCode ==	 iCurrItemCode)
			{
				if(i > 0)
				{
					define.eItemGrade	e1	= (define.eItemGrade)(i - 1);
					return pProfile.GetItemFrom(e1);

				}
				else
				{	return iCurrItemCode;}
			}
		}

		return -1;
	}

	public int		GetNextGradeItemFrom(int iIndex, int iCurrItemCode)
	{
		Profile	pProfile	= GetProfile(iIndex);
		if(pProfile == null) return -1;
	
		for(int i = 0; i < (int)define.eItemGrade.NUM_OF_ITEMGRADE; ++i)
		{
			int iItemCode	= pProfile.GetItemFrom((define.eItemGrade)i);
			if(iItemCode ==	 iCurrItemCode)
			{
				// A match at DIA's number or above returns the code unchanged; otherwise the next
				// grade's code is returned, so with bronze 101 and silver 102 adjacent, asking for
				// 101 gives 102.
				if(i < (int)define.eItemGrade.DIA)
				{
					define.eItemGrade	e1	= (define.eItemGrade)(i + 1);
					return pProfile.GetItemFrom(e1);

				}
				else
				{	return iCurrItemCode;}
			}
		}

		return -1;
	}

	/// <summary>
	/// Linear scan over every chain and all five grades that returns true at the first match.
	/// </summary>
	public bool	IsExistFromItemCode(int iItemCode)
	{
		foreach(KeyValuePair<int, Profile> tIter in m_tTable)
		{
			Profile	pProfile	= tIter.Value;
			
			if(pProfile.normal == iItemCode) return true;
			if(pProfile.bronze == iItemCode) return true;
			if(pProfile.silver == iItemCode) return true;
			if(pProfile.gold == iItemCode) return true;
			if(pProfile.dia == iItemCode) return true;
		}

		return false;
	}

	/// <summary>
	/// Returns the grade of the first chain holding the code, in dictionary enumeration order, or
	/// NUM_OF_ITEMGRADE when none does; that value is not one of the five grades GetItemFrom
	/// handles.
	/// </summary>
	public define.eItemGrade GetItemGradeFromItemCode(int iItemCode)
	{
		foreach(KeyValuePair<int, Profile> tIter in m_tTable)
		{
			Profile	pProfile	= tIter.Value;
			
			if(pProfile.normal == iItemCode) return define.eItemGrade.NORMAL;
			if(pProfile.bronze == iItemCode) return define.eItemGrade.BRONZE;
			if(pProfile.silver == iItemCode) return define.eItemGrade.SILVER;
			if(pProfile.gold == iItemCode) return define.eItemGrade.GOLD;
			if(pProfile.dia == iItemCode) return define.eItemGrade.DIA;
		}

		return define.eItemGrade.NUM_OF_ITEMGRADE;
	}

	public int	GetCount()
	{
		return m_tTable.Count;
	}

	public	Dictionary<int, Profile>.Enumerator	GetIterator()
	{
		return m_tTable.GetEnumerator();
	}

	public bool		Read(string tPath, string tFileName)
	{
		XmlTextReader	xr	= new XmlTextReader(tPath + "/" + tFileName);
		xr.XmlResolver	= null;

		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
				if(xr.Name.CompareTo("row") == 0)
				{	ReadElement(xr, m_tTable); }
				break;
			}
			
			
		}
		
		xr.Close();
		return true;
	}

	public bool		ReadFromResources(string tPath)
	{
		TextAsset tTextAsset	= (TextAsset)ResMgr.Load(tPath);
		XmlTextReader	xr	= new XmlTextReader(new StringReader(tTextAsset.text));
		xr.XmlResolver	= null;

		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
				if(xr.Name.CompareTo("row") == 0)
				{	ReadElement(xr, m_tTable); }
				break;
			}
			
			
		}
		
		xr.Close();
		return true;
	}

	public bool		ReadFromText(string pText)
	{
		XmlTextReader	xr	= new XmlTextReader(new StringReader(pText));
		xr.XmlResolver	= null;
		
		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
				if(xr.Name.CompareTo("row") == 0)
				{	ReadElement(xr, m_tTable); }
				break;
			}
		}
		
		xr.Close();
		return true;

	}



	private void	ReadElement(XmlTextReader xr, Dictionary<int, Profile> pTable)
	{
		Profile	pProfile	= null;

		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
				if(xr.Name.CompareTo("index") == 0)
				{
					// index must come first in each row, because until it appears pProfile is null
					// and the grade fields cannot be set. A repeated index reuses and updates the
					// same Profile.
					int iIndex	= int.Parse(this.ReadText(xr));
					if(pTable.ContainsKey(iIndex))
					{
						pProfile	= m_tTable[iIndex];
					}
					else
					{
						pProfile	= new Profile();
						pTable.Add(iIndex, pProfile);
					}
					pProfile.index	= iIndex;

				}
				else if(xr.Name.CompareTo("normal") == 0)
				{	pProfile.normal		= int.Parse(this.ReadText(xr));}
				else if(xr.Name.CompareTo("bronze") == 0)
				{	pProfile.bronze		= int.Parse(this.ReadText(xr));}
				else if(xr.Name.CompareTo("silver") == 0)
				{	pProfile.silver		= int.Parse(this.ReadText(xr));}
				else if(xr.Name.CompareTo("gold") == 0)
				{	pProfile.gold		= int.Parse(this.ReadText(xr));}
				else if(xr.Name.CompareTo("dia") == 0)
				{	pProfile.dia		= int.Parse(this.ReadText(xr));}

			
				break;
			case XmlNodeType.EndElement:
				if(xr.Name.CompareTo("row") == 0)
					return;
				break;
			default:
				break;
			}
		}
	}
	
	private string ReadText(XmlTextReader xr)
	{
		if(xr.IsEmptyElement)
			return string.Empty;
		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Text:
				return xr.Value;
			case XmlNodeType.EndElement:
				return string.Empty;
			default:
				break;
			}
		}
		
		return string.Empty;
	}
}


/// <summary>
/// Recipes keyed by cooked item: an output count plus up to four material codes with counts,
/// reachable by key or by load order.
/// </summary>
public class CookRecipeTable : Save
{
	public class Profile
	{
		public int	cook;
		public int	count;

		public int	mat1;
		public int	count1;
		
		public int	mat2;
		public int	count2;
		
		public int	mat3;
		public int	count3;
		
		public int	mat4;
		public int	count4;

		/// <summary>
		/// Zero-based slot: 0 gives mat1 through 3 gives mat4. Any other index gives -1 here while
		/// GetMaterialCount gives 0.
		/// </summary>
		public int	GetMaterial(int iIndex)
		{
			switch(iIndex)
			{
			case 0: return mat1;
			case 1:	return mat2;
			case 2: return mat3;
			case 3: return mat4;
			}
			
			return -1;
		}

		public int	GetMaterialCount(int iIndex)
		{
			switch(iIndex)
			{
			case 0: return count1;
			case 1:	return count2;
			case 2: return count3;
			case 3: return count4;
			}
			
			return 0;
		}


	}
	
	private Dictionary<int, Profile>		m_tTable			= new Dictionary<int, Profile>();
	/// <summary>
	/// Holds each Profile once, in the order its cook key was first read, so it stays the same
	/// length as m_tTable; position i has no tie to the key's value.
	/// </summary>
	private List<Profile>					m_tFinderFromIndex	= new List<Profile>();

	public CookRecipeTable(define.eSave eID)
	:	base(eID){}

	public Profile	GetProfile(int iCookItemIndex)
	{
		if(m_tTable.ContainsKey(iCookItemIndex) == false) return null;
		
		return m_tTable[iCookItemIndex];
	}

	public int	GetCount()
	{
		return m_tTable.Count;
	}

	/// <summary>
	/// Indexes the load-order list directly, so i outside 0 to GetCount()-1 throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public Profile	GetProfileFromIndex(int i)
	{
		return m_tFinderFromIndex[i];
	}

	public	Dictionary<int, Profile>.Enumerator	GetIterator()
	{
		return m_tTable.GetEnumerator();
	}

	public bool		Read(string tPath, string tFileName)
	{
		XmlTextReader	xr	= new XmlTextReader(tPath + "/" + tFileName);
		xr.XmlResolver	= null;

		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
				if(xr.Name.CompareTo("row") == 0)
				{	ReadElement(xr, m_tTable); }
				break;
			}
		}
		
		xr.Close();
		return true;
	}

	public bool		ReadFromResources(string tPath)
	{
		TextAsset tTextAsset	= (TextAsset)ResMgr.Load(tPath);
		XmlTextReader	xr	= new XmlTextReader(new StringReader(tTextAsset.text));
		xr.XmlResolver	= null;

		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
				if(xr.Name.CompareTo("row") == 0)
				{	ReadElement(xr, m_tTable); }
				break;
			}
			
			
		}
		
		xr.Close();
		return true;
	}

	public bool		ReadFromText(string pText)
	{
		XmlTextReader	xr	= new XmlTextReader(new StringReader(pText));
		xr.XmlResolver	= null;
		
		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
				if(xr.Name.CompareTo("row") == 0)
				{	ReadElement(xr, m_tTable); }
				break;
			}
		}
		
		xr.Close();
		return true;

	}



	private void	ReadElement(XmlTextReader xr, Dictionary<int, Profile> pTable)
	{
		Profile	pProfile	= null;

		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
				if(xr.Name.CompareTo("cook") == 0)
				{
					int iCook	= int.Parse(this.ReadText(xr));
					if(pTable.ContainsKey(iCook))
					{
						pProfile	= m_tTable[iCook];
					}
					else
					{
						pProfile	= new Profile();
						pTable.Add(iCook, pProfile);
						// Only new keys are listed; a repeated cook key updates the Profile
						// already in the list, so no entry appears twice.
						m_tFinderFromIndex.Add(pProfile);

					}
					pProfile.cook	= iCook;

				}
				else if(xr.Name.CompareTo("count") == 0)
				{	pProfile.count		= int.Parse(this.ReadText(xr));}
				else if(xr.Name.CompareTo("mat1") == 0)
				{	pProfile.mat1		= int.Parse(this.ReadText(xr));}
				else if(xr.Name.CompareTo("count1") == 0)
				{	pProfile.count1		= int.Parse(this.ReadText(xr));}
				else if(xr.Name.CompareTo("mat2") == 0)
				{	pProfile.mat2		= int.Parse(this.ReadText(xr));}
				else if(xr.Name.CompareTo("count2") == 0)
				{	pProfile.count2		= int.Parse(this.ReadText(xr));}
				else if(xr.Name.CompareTo("mat3") == 0)
				{	pProfile.mat3		= int.Parse(this.ReadText(xr));}
				else if(xr.Name.CompareTo("count3") == 0)
				{	pProfile.count3		= int.Parse(this.ReadText(xr));}
				else if(xr.Name.CompareTo("mat4") == 0)
				{	pProfile.mat4		= int.Parse(this.ReadText(xr));}
				else if(xr.Name.CompareTo("count4") == 0)
				{	pProfile.count4		= int.Parse(this.ReadText(xr));}

			
				break;
			case XmlNodeType.EndElement:
				if(xr.Name.CompareTo("row") == 0)
					return;
				break;
			default:
				break;
			}
		}
	}
	
	private string ReadText(XmlTextReader xr)
	{
		if(xr.IsEmptyElement)
			return string.Empty;
		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Text:
				return xr.Value;
			case XmlNodeType.EndElement:
				return string.Empty;
			default:
				break;
			}
		}
		
		return string.Empty;
	}
}

/// <summary>
/// Maps an emblem code to its icon string.
/// </summary>
public class EmblemTable : Save
{
	public class Profile
	{
		public int		code;
		public string	icon;

	}
	
	private Dictionary<int, Profile>		m_tTable	= new Dictionary<int, Profile>();

	public EmblemTable(define.eSave eID)
	:	base(eID){}

	public Profile	GetProfile(int iCode)
	{
		if(m_tTable.ContainsKey(iCode) == false) return null;
		
		return m_tTable[iCode];
	}

	public int	GetCount()
	{
		return m_tTable.Count;
	}

	public	Dictionary<int, Profile>.Enumerator	GetIterator()
	{
		return m_tTable.GetEnumerator();
	}

	public bool		Read(string tPath, string tFileName)
	{
		XmlTextReader	xr	= new XmlTextReader(tPath + "/" + tFileName);
		xr.XmlResolver	= null;

		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
				if(xr.Name.CompareTo("row") == 0)
				{	ReadElement(xr, m_tTable); }
				break;
			}
			
			
		}
		
		xr.Close();
		return true;
	}

	public bool		ReadFromResources(string tPath)
	{
		TextAsset tTextAsset	= (TextAsset)ResMgr.Load(tPath);
		XmlTextReader	xr		= new XmlTextReader(new StringReader(tTextAsset.text));
		xr.XmlResolver	= null;

		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
				if(xr.Name.CompareTo("row") == 0)
				{	ReadElement(xr, m_tTable); }
				break;
			}
			
			
		}
		
		xr.Close();
		return true;
	}

	public bool		ReadFromText(string pText)
	{
		XmlTextReader	xr	= new XmlTextReader(new StringReader(pText));
		xr.XmlResolver	= null;
		
		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
				if(xr.Name.CompareTo("row") == 0)
				{	ReadElement(xr, m_tTable); }
				break;
			}
		}
		
		xr.Close();
		return true;

	}



	private void	ReadElement(XmlTextReader xr, Dictionary<int, Profile> pTable)
	{
		Profile	pProfile	= null;

		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
				// code must come before icon in a row. The icon text is stored as read, and an
				// empty or CDATA icon becomes an empty string.
				if(xr.Name.CompareTo("code") == 0)
				{
					int iCode	= int.Parse(this.ReadText(xr));
					if(pTable.ContainsKey(iCode))
					{
						pProfile	= m_tTable[iCode];
					}
					else
					{
						pProfile	= new Profile();
						pTable.Add(iCode, pProfile);
					}
					pProfile.code	= iCode;

				}
				else if(xr.Name.CompareTo("icon") == 0)
				{	pProfile.icon		= this.ReadText(xr);}

			
				break;
			case XmlNodeType.EndElement:
				if(xr.Name.CompareTo("row") == 0)
					return;
				break;
			default:
				break;
			}
		}
	}
	
	private string ReadText(XmlTextReader xr)
	{
		if(xr.IsEmptyElement)
			return string.Empty;
		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Text:
				return xr.Value;
			case XmlNodeType.EndElement:
				return string.Empty;
			default:
				break;
			}
		}
		
		return string.Empty;
	}
}

/// <summary>
/// Equipment keyed by code, with type, sex and stat values, plus a load-order list used for random
/// picks by sex.
/// </summary>
public class EquipItemTable : Save
{
	public class Profile
	{
		public int	code;
		public int	type;
		public int	sex;
		public int	health;
		public int	Int;
		public int	ten;
		public int	charm;
	}
	
	private Dictionary<int, Profile>		m_tTable	= new Dictionary<int, Profile>();
	/// <summary>
	/// Filled together with m_tTable with new codes only, in first-seen order; GetRandomProfileFrom
	/// walks it by position.
	/// </summary>
	private List<Profile>					m_tFindFromIndex	= new List<Profile>();

	public EquipItemTable(define.eSave eID)
	:	base(eID){}

	public Profile	GetProfile(int iCode)
	{
		if(m_tTable.ContainsKey(iCode) == false) return null;
		
		return m_tTable[iCode];
	}

	public int	GetCount()
	{
		return m_tTable.Count;
	}

	public Profile	GetProfileFromIndex(int iIndex)
	{
		return m_tFindFromIndex[iIndex];
	}

	/// <summary>
	/// Collects the codes of items whose sex equals e's number or equals 2, then picks one
	/// uniformly. Example: items A (sex 0), B (sex 1) and C (sex 2) with e valued 0 give candidates
	/// A and C, each with chance one half. Returns null when nothing qualifies.
	/// </summary>
	public Profile	GetRandomProfileFrom(define.eSex e)
	{
		List<int>	iList	= new List<int>();

		// Bounded by GetCount, the dictionary size, which matches the list length because both are
		// filled together.
		for(int i = 0; i < this.GetCount(); ++i)
		{
			Profile	pProfile	= GetProfileFromIndex(i);
			if((int)e == pProfile.sex)
				iList.Add(pProfile.code);
			else if(pProfile.sex == 2)
				iList.Add(pProfile.code);
				
		}

		if(iList.Count <= 0)return null;

		// Unity's integer Range excludes its upper bound, so iCard runs from 0 to Count-1.
		int 	iCard	= UnityEngine.Random.Range(0, iList.Count);
		int		iCode	= iList[iCard];

		// Looks the chosen code back up in the dictionary, which holds the same Profile object as
		// the list.
		return GetProfile(iCode);

	}


	public	Dictionary<int, Profile>.Enumerator	GetIterator()
	{
		return m_tTable.GetEnumerator();
	}

	public bool		Read(string tPath, string tFileName)
	{
		XmlTextReader	xr	= new XmlTextReader(tPath + "/" + tFileName);
		xr.XmlResolver	= null;

		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
				if(xr.Name.CompareTo("row") == 0)
				{	ReadElement(xr, m_tTable); }
				break;
			}
			
			
		}
		
		xr.Close();
		return true;
	}

	public bool		ReadFromResources(string tPath)
	{
		TextAsset tTextAsset	= (TextAsset)ResMgr.Load(tPath);
		XmlTextReader	xr	= new XmlTextReader(new StringReader(tTextAsset.text));
		xr.XmlResolver	= null;

		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
				if(xr.Name.CompareTo("row") == 0)
				{	ReadElement(xr, m_tTable); }
				break;
			}
			
			
		}
		
		xr.Close();
		return true;
	}

	public bool		ReadFromText(string pText)
	{
		XmlTextReader	xr	= new XmlTextReader(new StringReader(pText));
		xr.XmlResolver	= null;
		
		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
				if(xr.Name.CompareTo("row") == 0)
				{	ReadElement(xr, m_tTable); }
				break;
			}
		}
		
		xr.Close();
		return true;

	}



	private void	ReadElement(XmlTextReader xr, Dictionary<int, Profile> pTable)
	{
		Profile	pProfile	= null;

		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Element:
				if(xr.Name.CompareTo("code") == 0)
				{
					int iCode	= int.Parse(this.ReadText(xr));
					if(pTable.ContainsKey(iCode))
					{
						pProfile	= m_tTable[iCode];
					}
					else
					{
						pProfile	= new Profile();
						pTable.Add(iCode, pProfile);
						m_tFindFromIndex.Add(pProfile);
					}
					pProfile.code	= iCode;

				}
				else if(xr.Name.CompareTo("type") == 0)
				{	pProfile.type		= int.Parse(this.ReadText(xr));}
				else if(xr.Name.CompareTo("sex") == 0)
				{	pProfile.sex		= int.Parse(this.ReadText(xr));}
				else if(xr.Name.CompareTo("health") == 0)
				{	pProfile.health		= int.Parse(this.ReadText(xr));}
				else if(xr.Name.CompareTo("Int") == 0)
				{	pProfile.Int		= int.Parse(this.ReadText(xr));}
				else if(xr.Name.CompareTo("ten") == 0)
				{	pProfile.ten		= int.Parse(this.ReadText(xr));}
				else if(xr.Name.CompareTo("charm") == 0)
				{	pProfile.charm		= int.Parse(this.ReadText(xr));}

			
				break;
			case XmlNodeType.EndElement:
				if(xr.Name.CompareTo("row") == 0)
					return;
				break;
			default:
				break;
			}
		}
	}
	
	private string ReadText(XmlTextReader xr)
	{
		if(xr.IsEmptyElement)
			return string.Empty;
		while(xr.Read())
		{
			switch(xr.NodeType)
			{
			case XmlNodeType.Text:
				return xr.Value;
			case XmlNodeType.EndElement:
				return string.Empty;
			default:
				break;
			}
		}
		
		return string.Empty;
	}
}
