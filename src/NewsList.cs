/*
 * Collects news items and tracks a paging offset that advances in steps of five.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewsList : Save
{
	private int m_iOffset = 0;
	private List<News> m_tElem = new List<News>();
	
	public NewsList( define.eSave e ) : base( e )
	{
	}
	
	public void Clear()
	{
		m_tElem.Clear();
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
		return m_iOffset + 5;
	}
	
	public bool IsExistNextNewsListFromServer()
	{
		// 현재 소지 번호
		int iOffset = m_iOffset + 5;
		// More pages are assumed only when the held items fill the page ending at offset + 5: at
		// offset 0, 5 items gives true and 3 gives false.
		int iCount = GetCount();
		// 다음 번호
		// 서버에 다음 리스트가 있는지를 표현
		if( iCount < iOffset )
			return false;
		return true;
	}
	
	public void Add( News pNews )
	{
		m_tElem.Add( pNews );
	}
	
	public int GetCount()
	{
		return m_tElem.Count;
	}
	
	public News Get( int iIndex )
	{
		return m_tElem[ iIndex ];
	}
	
	/// <summary>
	/// Linear search; the first item whose row index matches is returned, or null.
	/// </summary>
	public News GetFromRowIndex( long lRowIndex )
	{
		for( int i = 0; i < m_tElem.Count; ++i )
		{
			if( lRowIndex == m_tElem[ i ].m_lRowIndex )
				return m_tElem[ i ];
		}
		return null;
	}
}
