/*
 * Holds school battle state: a win, lose and draw record, the opposing school's name, and
 * per-eStat battle result lists and reward entries. The constructor creates four rewards and four
 * result lists keyed by eStat values 0 to 3, and the accessors index into those fixed slots, so
 * only those four values are valid.
 */
using System.Collections.Generic;

public class SchoolBattleConsole : Save
{
    public class Reward
    {
        public int m_iRewardCode;
        public bool m_IsGet;
    }

    public class BattleResult
    {
        public long m_lUserSerial;                                                      // 상대 유져 시리얼
        public byte m_bVs;                                                              // 승패 여부
        public string m_pNickName;                                                      // 상대 유져 닉네임
        public string m_pVsNickName;                                                    // vs 결과 문자열
    }

    private int m_iWin;                                                                 // 승리 수
    private int m_iLose;                                                                // 패배 수
    private int m_iDraw;                                                                // 무승부 수
    private string m_pVsSchoolName = string.Empty;                                      // 학교 대항전 라운드 학교 닉네임
    private List<Reward> m_tReward = new List<Reward>();                                // 보상
    private Dictionary<define.eStat, List<BattleResult>> m_tElem = new Dictionary<define.eStat, List<BattleResult>>();

    /// <summary>
    /// Both loops must match the eStat range used by Get and GetReward: a value outside 0 to 3
    /// throws KeyNotFoundException in Get and ArgumentOutOfRangeException in GetReward.
    /// </summary>
    public SchoolBattleConsole(define.eSave e) : base(e) 
    {
        for(int i = 0; i < 4; i++)
        {
            Reward pElem = new Reward();
            m_tReward.Add(pElem);
        }

        for (int i = 0; i < 4; i++)
        {
            List<BattleResult> tElem = new List<BattleResult>();
            m_tElem.Add((define.eStat)i, tElem);
        }
    }

    /// <summary>
    /// Empties each result list but keeps the lists themselves, the record, the rewards and the
    /// school name, so Get still works after a Clear.
    /// </summary>
    public void Clear()
    {
        foreach (var pElem in m_tElem)
        {
            List<BattleResult> tElem = pElem.Value;
            tElem.Clear();
        }
    }

    public List<BattleResult> Get(define.eStat eTitle)
    {
        return m_tElem[eTitle];
    }

    public bool IsExistResult(define.eStat eTitle)
    {
        return (m_tElem[eTitle].Count > 0) ? true : false;
    }

    public void SetVsSchoolName(string pName)
    {
        m_pVsSchoolName = pName;
    }

    public string GetVsSchoolName()
    {
        return m_pVsSchoolName;
    }

    public void SetRecord(int iWin, int iLose, int iDraw)
    {
        m_iWin = iWin;
        m_iLose = iLose;
        m_iDraw = iDraw;
    }

    public int GetWin()
    {
        return m_iWin;
    }

    public int GetLose()
    {
        return m_iLose;
    }

    public int GetDraw()
    {
        return m_iDraw;
    }

    /// <summary>
    /// Returns the stored instance, so setting its fields changes the console's own entry.
    /// </summary>
    public Reward GetReward(define.eStat eTitle)
    {
        return m_tReward[(int)eTitle];
    }
}
