/*
 * Holds a rank list that callers fill entry by entry, paged ten at a time by an offset, together
 * with the player's own rank, score and remaining time. Callers Add the entries of each page and
 * move the offset. IsExistNextRankListFromServer compares the list size with the offset to tell
 * whether a further page may exist.
 */
using UnityEngine;
using System.Collections.Generic;

public class RunGameRankList : Save
{
	public class Elem
	{
		public string m_NickName;
		public int m_iLevel;
		public int m_iNo;
		public int m_iScore;
	}

	int m_iOffset;
	int m_iMyScore;
	int m_iLeftTime;
	List<Elem> m_tList = new List<Elem>();
	Elem m_pMyRank = new Elem();

	public RunGameRankList(define.eSave e) : base(e)
	{
	}

	/// <summary>
	/// Resets only the list and offset; my score, left time and my rank entry keep their values.
	/// </summary>
	public void Clear()
	{
		m_tList.Clear();
		m_iOffset = 0;
	}

	public void SetCurrOffset(int iOffset)
	{
		m_iOffset = iOffset;
	}

	public int GetCurrOffset()
	{	
		return m_iOffset;
	}

	public int GetNextOffset()
	{	
		return m_iOffset + 10;
	}

	/// <summary>
	/// True when the list holds at least offset + 10 entries. With offset 10, a list of 20 gives
	/// true and a list of 19 gives false.
	/// </summary>
	public bool IsExistNextRankListFromServer()
	{
		int iNext = m_iOffset + 10;
		int iCount = GetCount();

		if(iCount < iNext)
			return false;
		else
			return true; 
	}

	public void Add(Elem p)
	{
		m_tList.Add(p);
	}

	public int GetCount()
	{
		return m_tList.Count;
	}

	public Elem Get(int iIndex)
	{
		// An index outside 0 to GetCount() - 1 throws ArgumentOutOfRangeException.
		return m_tList[iIndex];
	}

	public void SetMyScore(int iScore)
	{
		m_iMyScore = iScore;
	}

	public int GetMyScore()
	{
		return m_iMyScore;
	}

	public void SetLeftTime(int iTime)
	{
		m_iLeftTime = iTime;
	}

	public int GetLeftTime()
	{
		return m_iLeftTime;
	}

	public void SetMyInfo(int iNo, string pName, int iLevel, int iScore)
	{
		// Overwrites the one Elem that GetMyRank returns, so a caller still holding it sees the
		// new values.
		m_pMyRank.m_iNo = iNo;
		m_pMyRank.m_NickName = pName;
		m_pMyRank.m_iLevel = iLevel;
		m_pMyRank.m_iScore = iScore;
	}
	
	public Elem GetMyRank()
	{
		return m_pMyRank;
	}
}
