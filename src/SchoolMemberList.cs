/*
 * Holds a school's member list, loaded from the server in pages of three tracked by m_iOffset,
 * plus a description string. Members are looked up or removed by user serial with linear scans.
 */
using System.Collections.Generic;

public class SchoolMemberList : Save
{
    private int m_iOffset;                                  // 리스트 인덱스, 서버로 부터 받은 데이터 만큼 증가됨.

    private List<SchoolMember> m_tList = new List<SchoolMember>();              // 학교 멤버 리스트

    private string m_pDesc = string.Empty;

    public SchoolMemberList(define.eSave e) : base(e) { }

    /// <summary>
    /// Leaves the description untouched; only the members and the offset reset.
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
        return m_iOffset + 3;
    }

    /// <summary>
    /// True when the count is at least offset + 3, e.g. offset 3 with six members gives true and
    /// five gives false.
    /// </summary>
    public bool IsExistNextSchoolMemberListFromServer()
    {
        int iNextOffset = m_iOffset + 3;
        int iCount = GetCount();

        if (iCount < iNextOffset)
            return false;

        return true;
    }

    public void Add(SchoolMember pMember)
    {
        m_tList.Add(pMember);
    }

    public int GetCount()
    {
        return m_tList.Count;
    }

    public SchoolMember Get(int iIndex)
    {
        return m_tList[iIndex];
    }

    /// <summary>
    /// Returns the first match, or null.
    /// </summary>
    public SchoolMember GetFromUserSerial(long lUserSerial)
    {
        for(int i=0; i<m_tList.Count; i++)
        {
            SchoolMember pMember = m_tList[i];

            if (lUserSerial == pMember.m_lUserSerial)
                return pMember;
        }

        return null;
    }

    /// <summary>
    /// Removes only the first member with that serial and stops.
    /// </summary>
    public void Remove(long lUserSerial)
    {
        for (int i = 0; i < m_tList.Count; i++)
        {
            SchoolMember pMember = m_tList[i];

            if (lUserSerial == pMember.m_lUserSerial)
            {
                m_tList.RemoveAt(i);
                break;
            }
        }
    }

    public void SetDesc(string pDesc)
    {
        m_pDesc = pDesc;
    }

    public string GetDesc()
    {
        return m_pDesc;
    }
}
