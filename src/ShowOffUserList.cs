/*
 * Keeps ShowOffUser entries both in a dictionary by user serial, for lookup, and in a list, for
 * index access in insertion order; Add keeps the two holding the same entries. It also tracks four
 * completion flags indexed by define.eStat, and Clear leaves those flags untouched.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowOffUserList : Save
{
    Dictionary<long, ShowOffUser> m_tElem = new Dictionary<long, ShowOffUser>();
    List<ShowOffUser> m_tList = new List<ShowOffUser>();
    /// <summary>
    /// One flag per define.eStat value; an eStat that casts to an index outside 0 to 3 throws
    /// IndexOutOfRangeException.
    /// </summary>
    bool[] m_bFinishTitle = new bool[4];

    public ShowOffUserList(define.eSave e) : base(e)
    {
        for (int i = 0; i < m_bFinishTitle.Length; i++)
        {
            m_bFinishTitle[i] = false;
        }
    }

    public void Clear()
    {
        m_tElem.Clear();
        m_tList.Clear();
    }

    /// <summary>
    /// Re-adding a serial removes the old entry from the list and appends the new one, so it moves
    /// to the end: with serials A, B and C added in order, adding A again gives the list order B,
    /// C, A.
    /// </summary>
    public void Add(long lUserSerial, ShowOffUser pUser) {
        if (m_tElem.ContainsKey(lUserSerial)) {
            m_tList.Remove(m_tElem[lUserSerial]);
            m_tElem.Remove(lUserSerial);
            m_tElem.Add(lUserSerial, pUser);
            m_tList.Add(pUser);
        } else {
            m_tElem.Add(lUserSerial, pUser);
            m_tList.Add(pUser);
        }       
    }

    public int GetCount() {
        return m_tList.Count;                
    }

    /// <summary>
    /// The index follows m_tList order, which a replacing Add can change; an index outside 0 to
    /// GetCount() - 1 throws.
    /// </summary>
    public ShowOffUser Get(int iIndex) {
        return m_tList[iIndex];
    }

    public ShowOffUser GetFromUserSerial(long lUserSerial) {
        if (!m_tElem.ContainsKey(lUserSerial)) return null;
        return m_tElem[lUserSerial];
    }


    public bool IsFinishedFromTitle(define.eStat e) {
        return m_bFinishTitle[(int)e];
    }

    public void SetTitleState(define.eStat e, bool IsFinish) {
        m_bFinishTitle[(int)e] = IsFinish;
    }    

    /// <summary>
    /// Returns true only once all four flags have been set.
    /// </summary>
    public bool IsFinishedAllTitle() {
        for (int i = 0; i < m_bFinishTitle.Length; i++) {
            if (!m_bFinishTitle[i]) return false;
        }
        return true;
    }

}
