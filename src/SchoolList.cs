/*
 * Keeps two server-paged lists of SchoolHeader: the recommended list, paged by four from
 * m_iOffset, and nickname search results, paged by five from m_iNickNameFindOffset. Lookups by
 * school serial search the recommended list first and fall back to the search results.
 */
using System.Collections.Generic;

public class SchoolList : Save
{
    private int m_iOffset;                                                      // 리스트 인덱스, 서버로 부터 받은 데이터 만큼 증가됨.
    private int m_iNickNameFindOffset;                                          // 닉네임 찾기 리스트 인덱스

    private List<SchoolHeader> m_tList = new List<SchoolHeader>();              // 추천 학교 리스트
    private List<SchoolHeader> m_tFindFromNickName = new List<SchoolHeader>();  // 닉네임 찾기 학교

    public SchoolList(define.eSave e) : base(e) { }

    /// <summary>
    /// Resets both offsets but empties only the recommended list; the nickname results stay until
    /// ClearNickNameFind.
    /// </summary>
    public void Clear()
    {
        m_tList.Clear();
        m_iOffset = 0;
        m_iNickNameFindOffset = 0;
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
        return m_iOffset + 4;
    }

    /// <summary>
    /// True when the count reaches offset + 4; for example offset 4 with eight schools gives true,
    /// with seven gives false.
    /// </summary>
    public bool IsExistNextSchoolListFromServer()
    {
        int iNextOffset = m_iOffset + 4;
        int iCount = GetCount();

        if (iCount < iNextOffset)
            return false;

        return true;
    }

    public void Add(SchoolHeader pSchool)
    {
        m_tList.Add(pSchool);
    }

    public int GetCount()
    {
        return m_tList.Count;
    }

    public SchoolHeader Get(int iIndex)
    {
        return m_tList[iIndex];
    }

    /// <summary>
    /// Returns the first match in the recommended list, otherwise the nickname-list search result,
    /// so null means neither list holds the serial.
    /// </summary>
    public SchoolHeader GetFromSchoolSerial(long lSchoolSerial)
    {
        for(int i=0; i<m_tList.Count; i++)
        {
            SchoolHeader pSchool = m_tList[i];

            if (lSchoolSerial == pSchool.m_lSchoolSerial)
                return pSchool;
        }

        return GetFromSchoolSerialToNickName(lSchoolSerial);
    }

    /// <summary>
    /// Returns null when no nickname result matches.
    /// </summary>
    public SchoolHeader GetFromSchoolSerialToNickName(long lSchoolSerial)
    {
        for (int i = 0; i < m_tFindFromNickName.Count; i++)
        {
            SchoolHeader pSchool = m_tFindFromNickName[i];

            if (lSchoolSerial == pSchool.m_lSchoolSerial)
                return pSchool;
        }

        return null;
    }

    public void ClearNickNameFind()
    {
        m_iNickNameFindOffset = 0;
        m_tFindFromNickName.Clear();
    }

    public void SetNickNameFindOffset(int iOffset)
    {
        m_iNickNameFindOffset = iOffset;
    }

    public int GetNickNameFindOffset()
    {
        return m_iNickNameFindOffset;
    }

    public int GetNextNickNameFindOffset()
    {
        return m_iNickNameFindOffset + 5;
    }

    public int GetNickNameFindCount()
    {
        return m_tFindFromNickName.Count;
    }

    public void AddNickNameFind(SchoolHeader p)
    {
        m_tFindFromNickName.Add(p);
    }

    public SchoolHeader GetNickNameFind(int iIndex)
    {
        return m_tFindFromNickName[iIndex];
    }

    /// <summary>
    /// Same search as GetFromSchoolSerialToNickName, over the nickname list only.
    /// </summary>
    public SchoolHeader GetNickNameFindFromSchoolSerial(long lSchoolSerial)
    {
        for (int i = 0; i < m_tFindFromNickName.Count; i++)
        {
            if (lSchoolSerial == m_tFindFromNickName[i].m_lSchoolSerial)
                return m_tFindFromNickName[i];
        }

        return null;
    }

    /// <summary>
    /// Uses the nickname page size of five: offset 0 needs at least five results to return true.
    /// </summary>
    public bool IsExistNextNickNameListFromServer()
    {
        int iNextOffset = m_iNickNameFindOffset + 5;
        int iCount = GetNickNameFindCount();

        if (iCount < iNextOffset)
            return false;

        return true;
    }
}
