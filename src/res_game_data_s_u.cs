/*
 * A reused reply object, number 5, holding the account's game state as scalar fields plus
 * fixed-size arrays. Its constructor fills m_Prop and m_Schedule with new objects. Every element
 * is therefore non-null from the start and can be written field by field.
 */
using UnityEngine;

public class res_game_data_s_u : protocol
{
	public const byte msg = 5;
	
	public define.eResult m_eRes;
	public long m_lUserSerial;
	public string m_pPlayerNick;
	public string m_pRandomAccount;
	public byte m_bSex;
	public int m_iLv;
	public int m_iExp;
	public int m_iCoin;
	public int m_iCash;
	public int m_iShowOff_Win;
	public int m_iShowOff_Lose;
	public int m_iShowOff_Draw;
	public int m_iSleepCount;
	public int m_iMealCount;
	public int m_iToiletCount;
	public int m_iCleanCount;
	public int m_iPlayCount;
	public byte m_bIsFinishedQuiz;
	public byte m_bIsContestTerm;
	public byte m_bIsNeedBabyCreate;
	public string m_BabyName;
	public int m_iBabySerial;
	public int m_iBabySex;
	public int m_iHappy;
	public int m_iConstellCode;
	public int m_iEquipCostume;
	public int m_iHealth;
	public int m_iInt;
	public int m_iTen;
	public int m_iCharm;
	public int m_iProtein;
	public int m_iFat;
	public int m_iCarbo;
	public int m_iVitamin;
	public int m_iMineral;
	public long m_lFlowAwakenSec;
	public long m_lFlowMealSec;
	public long m_lFlowExcretSec;
	public long m_lFlowCleanSec;
	public int m_iRefriBuyCount;
	public int m_iNewMailCount;
	public long m_lSchoolSerial;
	public define.eSchoolGrade m_eSchoolGrade;
	public long m_iJoinRequestingSchoolSerial;
	public byte m_bNextTutoStep;
	public byte m_bIsCalbenixInterlock;
	public int[] m_iAddHeartTime = new int[4];
	public int m_iCoinFromFriend;
	public int m_iCoinFromSchool;
	public int m_iContestRecentRank;
	public long m_lFlowContestRankSec;
	public int m_iFriendCount;
	public int m_iSchoolPersonalWin;
	public int m_iSchoolPersonalLose;
	public int m_iSchoolPersonalDraw;
	public int m_iEPointChangeCount;
	public int m_iSchoolWin;
	public int m_iSchoolLose;
	public int m_iSchoolDraw;
	/// <summary>
	/// Five elements, each created by the constructor.
	/// </summary>
	public Prop[] m_Prop = new Prop[5];
	/// <summary>
	/// Rows 0 to 4 by columns 0 to 3; the constructor's loop bounds of 5 and 4 must match these
	/// dimensions.
	/// </summary>
	public _PropSchedule[,] m_Schedule = new _PropSchedule[5, 4];
	/// <summary>
	/// One schedule cell, holding a row index, a code and a remaining-seconds count.
	/// </summary>
	public class _PropSchedule
	{
		public int m_iRowIndex;
		public int m_iCode;
		public int m_iLeftSec;
	}
	
	

	/// <summary>
	/// Both arrays have a fixed length of 4, set when the instance is created.
	/// </summary>
	public int[] m_iGranulCountFromFriend = new int[4];
	public int[] m_iGranulCountFromSchool = new int[4];
	
	private static res_game_data_s_u ms_pThis = null;
	
	public static res_game_data_s_u GetInstance()
	{
		if (ms_pThis == null)
		{
			ms_pThis = new res_game_data_s_u();
		}
		return ms_pThis;
	}
	public res_game_data_s_u()
	{
		// Uses m_Prop.Length, so a change to the array size needs no change here.
		for(int i = 0; i < m_Prop.Length; ++i)
		{
			m_Prop[i] = new Prop();
		}
						
		// Uses hard-coded bounds, unlike the loop above.
		for(int i = 0; i < 5; ++i)
		{
			for(int j = 0; j < 4; ++j)
			{
				m_Schedule[i, j] = new _PropSchedule();
			}
		}
	}
}
