/*
 * Accumulates school chat entries fetched from the server in pages of five, with m_iOffset
 * tracking where the current page starts. IsExistNextChatListFromServer reports whether a full
 * page past the offset has arrived, and GetNextOffset gives the offset for the next page.
 */
using System.Collections.Generic;

public class SchoolChatList : Save
{
    private int m_iOffset;                                  // 리스트 인덱스, 서버로 부터 받은 데이터 만큼 증가됨.

    private List<SchoolChat> m_tElem = new List<SchoolChat>();

    public SchoolChatList(define.eSave e) : base(e) { }

    public void Clear()
    {
        m_tElem.Clear();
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
        return m_iOffset + 5;
    }

    /// <summary>
    /// True when the count is at least offset + 5: with offset 0, five entries give true and four
    /// give false.
    /// </summary>
    public bool IsExistNextChatListFromServer()
    {
        int iNextOffset = m_iOffset + 5;
        int iCount = GetCount();

        if (iCount < iNextOffset)
            return false;

        return true;
    }

    public void Add(SchoolChat pChat)
    {
        m_tElem.Add(pChat);
    }

    public int GetCount()
    {
        return m_tElem.Count;
    }

    public SchoolChat Get(int iIndex)
    {
        return m_tElem[iIndex];
    }

    /// <summary>
    /// Linear search returning the first match, or null.
    /// </summary>
    public SchoolChat GetFromRowIndex(long lRowIndex)
    {
        for (int i = 0; i < m_tElem.Count; i++)
        {
            if (lRowIndex == m_tElem[i].m_lRowIndex)
                return m_tElem[i];
        }

        return null;
    }

    public SchoolChat GetFromUserSerial(long lFrom)
    {
        for (int i = 0; i < m_tElem.Count; i++)
        {
            if (lFrom == m_tElem[i].m_lFrom)
                return m_tElem[i];
        }

        return null;
    }

    /// <summary>
    /// Removes every chat from that sender; i-- re-checks the index the following item shifted
    /// into.
    /// </summary>
    public void RemoveFromUserSerial(long lFrom)
    {
        for (int i = 0; i < m_tElem.Count; i++)
        {
            if (lFrom == m_tElem[i].m_lFrom)
            {
                m_tElem.RemoveAt(i);
                i--;
            }
        }
    }
}
