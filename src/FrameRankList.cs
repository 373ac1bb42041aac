/*
 * Holds a ranking list that grows in steps of five, plus the player's own rank, which is kept
 * apart from the list. Clear empties the list and resets the offset to 0 but leaves the own-rank
 * entry untouched.
 */
using System.Collections.Generic;

public class FrameRankList : Save
{
	public class Elem
	{
		public int m_iNo;
		public string m_NickName;
		public string m_SchoolName;
		public int m_iScore;
		public string m_pRandomAccount;
	}
	
	private int m_iOffset;
	private List<Elem> m_tList = new List<Elem>();
	private Elem m_pMyRank = new Elem();
	
	public FrameRankList(define.eSave e) : base(e)
	{
	}
	
	public void Clear()
	{
		m_tList.Clear();
		m_iOffset = 0;
	}
	
	public void SetCurrOffset(int iOffset) { m_iOffset = iOffset; }
	public int GetCurrOffset() { return m_iOffset; }
	public int GetNextOffset() { return m_iOffset + 5; } // 서버에 요청할 읽기 오프셋
	
	/// <summary>
	/// True when the list holds at least offset plus five entries. With offset 10, a count of 15
	/// gives true and a count of 12 gives false.
	/// </summary>
	public bool IsExistNextRankListFromServer() // 서버에 요청하면 다음 랭킹 목록이 있는지
	{
		int iNextOffset = m_iOffset + 5; // 5개 가져오자
		
		int iCount = GetCount();
		if (iCount < iNextOffset)
		{
			return false;
		}
		
		return true;
	}
	
	public void Add(Elem p) { m_tList.Add(p); }
	public int GetCount() { return m_tList.Count; }
	public Elem Get(int iIndex)
	{
		return m_tList[iIndex];
	}
	
	public void SetMyRank(int iNo, string pName, string pSchoolName, int iScore, string pRandomAccount)
	{
		m_pMyRank.m_iNo = iNo;
		m_pMyRank.m_NickName = pName;
		m_pMyRank.m_SchoolName = pSchoolName;
		m_pMyRank.m_iScore = iScore;
		m_pMyRank.m_pRandomAccount = pRandomAccount;
	}
	
	public Elem GetMyRank() { return m_pMyRank; }

} // class FrameRankList
