/*
 * Caches other players received page by page. The main list is kept twice: in a dictionary keyed
 * by user serial and in a list in arrival order. A separate list holds nickname search results
 * with its own offset. Both use a page size of 5, and their IsExistNext...ListFromServer methods
 * report another page when the count has reached offset + 5. Clear resets the main list and both
 * offsets, while ClearNickNameFind empties the search results.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserList :Save
{
  private int m_iOffset;
  private int m_iNickNameFindOffset;
  private Dictionary<long, Elem> m_tElem = new Dictionary<long, Elem> ();
  private List<Elem> m_tList = new List<Elem> ();
  /// <summary>
  /// A single Elem returned by GetUserFindFromAccount. It is never replaced here, so callers fill
  /// its fields in place.
  /// </summary>
  private Elem m_pFindFromAccount = new Elem();
  private List<Elem> m_tFindFromNickName = new List<Elem>();

  public UserList (define.eSave e): base (e)
  {}

  public void Clear ()
  {
    m_tElem.Clear ();
    m_tList.Clear ();
    m_iOffset = 0;
    m_iNickNameFindOffset = 0;
  }
  public void SetCurrOffset (int iOffset)
  {
    m_iOffset = iOffset;
  }
  
  public int GetCurrOffset ()
  {
    return m_iOffset;
  }

  public int GetNextOffset ()
  {
    return m_iOffset + 5;
  }

  public bool IsExistNextUserListFromServer ()
  {
    int iCurr = m_iOffset + 5;

    int iListCount = GetCount ();
    if (iListCount < iCurr)
      return false;
    return true;
  }

  /// <summary>
  /// Keeps the dictionary and list in step. For a serial seen before, the old Elem is removed from
  /// both and the new one appended, so a refreshed user moves to the end of the list. Each serial
  /// appears in the list at most once.
  /// </summary>
  public void Add (long lUserSerial, Elem pUser)
  {
    if (m_tElem.ContainsKey(lUserSerial)) 
    {
      m_tList.Remove (m_tElem[lUserSerial]);
      m_tElem.Remove (lUserSerial);
      m_tElem.Add (lUserSerial, pUser);
      m_tList.Add (pUser);
    } 
    else 
    {
      m_tElem.Add (lUserSerial, pUser);
      m_tList.Add (pUser);
    }
  }

  public int GetCount ()
  {
    return m_tList.Count;
  }

  public Elem Get (int iIndex)
  {
    return m_tList [iIndex];
  }

  public Elem GetFromUserSerial (long lUserSerial)
  {
    if (m_tElem.ContainsKey (lUserSerial) == false)
      return null;
    return m_tElem[lUserSerial];
  }

  public Elem GetUserFindFromAccount ()
  {
    return m_pFindFromAccount;
  }

  public void ClearNickNameFind ()
  {
    m_iNickNameFindOffset = 0;
    m_tFindFromNickName.Clear ();
  }
  
  public void SetNickNameFindOffset (int iOffset)
  {
    m_iNickNameFindOffset = iOffset;
  }
  
  public int GetNickNameFindOffset ()
  {
    return m_iNickNameFindOffset;
  }

  public int GetNextNickNameFindOffset ()
  {
    return m_iNickNameFindOffset + 5;
  }

  public int GetNickNameFindCount ()
  {
    return m_tFindFromNickName.Count;
  }

  public void AddNickNameFind (Elem p)
  {
    m_tFindFromNickName.Add (p);
  }

  public Elem GetNickNameFind (int iIndex)
  {
    return m_tFindFromNickName [iIndex];
  }

  /// <summary>
  /// Linear search over the search results, returning null when no entry has this serial.
  /// </summary>
  public Elem GetNickNameFindFromUserSerial (long lUserSerial)
  {
    for (int i = 0; i < m_tFindFromNickName.Count; ++i)
    {
      if (lUserSerial == m_tFindFromNickName [i].m_lUserSerial)
        return m_tFindFromNickName [i];
    }
    return null;
  }

  public bool IsExistNextNickNameListFromServer ()
  {
    int iCurr = m_iNickNameFindOffset + 5;
    
    int iListCount = GetNickNameFindCount ();
    if (iListCount < iCurr)
      return false;
    return true;
  }

  /// <summary>
  /// One row of another player's data, shared by the main list, the account lookup and the nickname
  /// search results.
  /// </summary>
  public class Elem
  {
    public long m_lUserSerial;
    public string m_pNickName;
    public int m_iLv;
    public define.eRelationShip m_eRs;
    public string m_pRandomAccount;

    public long m_lAccumSecAfterLastJoin;
  }
}
