/*
 * Holds one contest ranking: a list of entries that grows page by page, plus the player's own rank
 * and score, the cutline score and the remaining time, each set and read through plain accessors.
 */
using UnityEngine;
using System.Collections.Generic;

public class ContestRankList : Save
{
	private int m_iOffset = 0;
	private int m_iCutline = 0;
	private int m_iMyRank = 0;
	private int m_iMyScore = 0;
	private int m_iLeftTime = 0;

	private List<Elem> m_tList = new List<Elem>();
	
    public ContestRankList( define.eSave e ) : base( e )
	{
	}                
	
	/// <summary>
	/// Resets only the list and the offset; rank, score, cutline and left time keep their values.
	/// </summary>
	public void Clear()
	{
		m_tList.Clear();
		m_iOffset = 0;
	}

	public void SetCurrOffset( int iOffset )
	{
		m_iOffset = iOffset;
	}

	public int GetCurrOffset()
	{
		return m_iOffset;
	}

	public int GetNextOffset()
	{
		// 서버에서는 페이징 단위가 항상 6이다.
		return (m_iOffset + 6);
	}

	/// <summary>
	/// True when the list already holds a full page past the current offset: offset 6 needs at
	/// least 12 entries, and with 10 it returns false.
	/// </summary>
	public bool IsExistNextRankListFromServer()
	{
		// 서버에서는 페이징 단위가 항상 6이다.
		int nextOffset = (m_iOffset + 6);
		int cnt = GetCount();
		if( cnt < nextOffset )
		{
			return false;
		}
		else
		{
			return true;
		}
	}

	public void Add( Elem p )
    {
    	m_tList.Add( p );
    }
    
	public int GetCount()
	{
		return m_tList.Count;
	}

	public Elem Get( int iIndex )
	{
		return (Elem)m_tList[iIndex];
	}
	
	public void SetMyRank( int iRank )
	{
		m_iMyRank = iRank;
	}

	public int GetMyRank()
	{
		return m_iMyRank;
	}
	
	public void SetMyScore( int iScore )
	{
		m_iMyScore = iScore;
	}

	public int GetMyScore()
	{
		return m_iMyScore;
	}

	public void SetCutline( int iScore )
	{
		m_iCutline = iScore;
	}

	public int GetCutline()
	{
		return m_iCutline;
	}
	
	public void SetLeftTime( int iTime )
	{
		m_iLeftTime = iTime;
	}

	public int GetLeftTime()
	{
		return m_iLeftTime;
	}
	
	public class Elem
	{
        public long m_lUserSerial;
        public string m_pNickName;
        public string m_pSchoolName;
        public int m_iScore;
        public string m_pReward;
	}
}
