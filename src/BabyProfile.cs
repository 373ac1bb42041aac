/// <summary>
/// Holds one baby's state: identity, sex, costume, seconds since each care action, per-stat values
/// and heart bonuses, nutrient levels and happiness. Its methods only read the stat and nutrient
/// arrays, which are sized by the counts in define, and sum or average the nutrients or pick the
/// highest or lowest stat.
/// </summary>
public class BabyProfile
{
    public string m_pName = string.Empty;
    public int m_iSerial = -1;
    public int m_iConstellCode;

    public define.eSex m_eSex;
    public int m_iEquipCostume = -1; // 코스튬
    public long m_lFlowAwakenSec;       // 기상을 안한지 얼마나 시간이 지났는가
    public long m_lFlowMealSec;         // 식사을 안한지 얼마나 시간이 지났는가
    public long m_lFlowExcretSec;       // 배변을 안한지 얼마나 시간이 지났는가
    public long m_lFlowCleanSec;        // 씻기를 안한지 얼마나 시간이 지났는가

    public int[] m_iStat = new int[(int)define.eStat.NUM_OF_STAT];			
    public float[] m_fNutri = new float[(int)define.eNutri.NUM_OF_NUTRI];   // 영양소들
    public int[] m_iAddHeartTime = new int[(int)define.eStat.NUM_OF_STAT]; // 하트전달에 의한 추가 증가수치
    public int m_iHappy = 100;                  // 행복 수치
    public int m_iPrevHappy = 100;              // 이전 행복 수치

    public float m_fPrevNutriPercent = 100;       // 이전 영양치 퍼센트

    public BabyProfile() {
        for(int i=0; i < this.m_iAddHeartTime.Length; ++i) {
            this.m_iAddHeartTime[i] = 0;
        }    
    }

    public float GetSumNutris() {
        float sum = 0.0f;
        for(int i=0; i < this.m_fNutri.Length; ++i) {
            sum += this.m_fNutri[i];
        }
        return sum;
    }
    
    public float GetAverNutris() {
        float sum = 0.0f;
        for(int i=0; i < this.m_fNutri.Length; ++i) {
            sum += this.m_fNutri[i];
        }
        // Divides the float sum by the nutrient count, so nutrients 2, 4 and 6 give 4.
        return sum / this.m_fNutri.Length;
    }

    public define.eStat GetBestHighStat()
    {
        // Needs at least one stat; the strict comparison keeps the earliest index on ties, so
        // stats {5, 9, 9} return index 1.
        int iHighStat = 0;
        int iSumStat = this.m_iStat[0];
        for(int i=1; i < this.m_iStat.Length; ++i) {
            if(this.m_iStat[i] > iSumStat) {
                iHighStat = i;
                iSumStat = this.m_iStat[i];
            }
        }
        return (define.eStat)iHighStat;
    }
    
    public define.eStat GetBestLowStat()
    {
        // Mirrors GetBestHighStat with a strict less-than, so ties also return the earliest lowest
        // index.
        int iLowStat = 0;
        int iSumStat = this.m_iStat[0];
        for(int i=1; i < this.m_iStat.Length; ++i) {
            if(this.m_iStat[i] < iSumStat) {
                iLowStat = i;
                iSumStat = this.m_iStat[i];
            }
        }
        return (define.eStat)iLowStat;
    }
} // BabyProfile
