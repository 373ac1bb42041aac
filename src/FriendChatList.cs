/*
 * Accumulates FriendChat entries with the same five-step offset paging as the rank list. The next
 * offset is the current one plus five, and more data is reported only when the count reaches that
 * value.
 */
using System.Collections.Generic;

public class FriendChatList : Save
{
	private int m_iOffset;
	private List<FriendChat> m_tElem = new List<FriendChat>();
	
	public FriendChatList(define.eSave e) : base(e)
	{
	}
	
	public void Clear()
	{
		m_tElem.Clear();
		m_iOffset = 0;
	}
	
	public void SetCurrOffset(int iOffset) { m_iOffset = iOffset; }
	public int GetCurrOffset() { return m_iOffset; }
	public int GetNextOffset() { return m_iOffset + 5; } // 서버에 요청할 읽기 오프셋
	
	public bool IsExistNextChatListFromServer() // 서버에 요청하면 다음 채팅 목록이 있는지
	{
		int iNextOffset = m_iOffset + 5; // 5개 가져오자
		
		int iCount = GetCount();
		if (iCount < iNextOffset)
		{
			return false;
		}
		
		return true;
	}
	
	public void Add(FriendChat pChat) { m_tElem.Add(pChat); }
	public int GetCount() { return m_tElem.Count; }
	public FriendChat Get(int iIndex)
	{
		return m_tElem[iIndex];
	}
	
	/// <summary>
	/// Linear scan that returns the first chat whose m_lRowIndex matches, or null when none does.
	/// </summary>
	public FriendChat GetFromRowIndex(long lRowIndex) // 서버 데이터베이스 채팅메시지 rownum
	{
		for (int i = 0; i < m_tElem.Count; i++)
		{
			if (lRowIndex == m_tElem[i].m_lRowIndex)
				return m_tElem[i];
		}
		return null;
	}

} // class FriendChatList
