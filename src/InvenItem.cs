using UnityEngine;

using System;

public class InvenItem {
	public int m_iCode;
    public short m_sCount;
	public short m_sRepairNeed;
	
} // InvenItem
#region UniClipboard

/// <summary>
/// クリップボードを取り扱うクラス
/// </summary>
public class UniClipboard
{

    private static IBoard _board;
    private static IBoard board
    {
        get
        {
            if (_board == null)
            {
                #if UNITY_EDITOR
                _board = new EditorBoard();
                #elif UNITY_ANDROID
                _board = new AndroidBoard();
                #else
                _board = new EditorBoard();
                #endif
            }
            return _board;
        }
    }

    /// <summary>
    /// クリップボードにテキストをセットします
    /// </summary>
    /// <param name='str'>Set document.</param>
    public static void SetText(string str)
    {
		Debug.Log("SetText");
        board.SetText(str);
    }
    
    /// <summary>
    /// クリップボードのテキストを取得します
    /// </summary>
    public static string GetText()
    {
        return board.GetText();
    }
}
#region EditorBoard
class EditorBoard : IBoard
{
    public void SetText(string str)
    {
        GUIUtility.systemCopyBuffer = str;
    }
    
    public string GetText()
    {
        return GUIUtility.systemCopyBuffer;
    }
}
#endregion
#region AndroidBoard

class AndroidBoard : IBoard
{
    private AndroidJavaClass cb = new AndroidJavaClass("jp.ne.donuts.uniclipboard.Clipboard");
    
    public void SetText(string str)
	{
		Debug.Log("Set Text At AndroidBoard: " + str);
        cb.CallStatic("setText", str);
    }
    
    public string GetText()
    {
        return cb.CallStatic<string>("getText");
    }
}
#endregion
#region IBoard

/// <summary>
/// クリップボードのインターフェースクラス
/// </summary>
interface IBoard
{
    /// <summary>
    /// 文字列のセット
    /// </summary>
    /// <param name='str'>Set document.</param>
    void SetText(string str);
    
    /// <summary>
    /// 文字列のゲット
    /// </summary>
    string GetText();
}
#endregion
#endregion

public class PropSchedule
{
	public define.eProp m_eProp;
	public int m_iRowIndex;
	public int m_iCode;
	public float m_fLeftSec;

} // PropSchedule

public class Prop
{
	public define.eProp m_e;
	public int m_iLv = 0;
	public int m_iExp = 0;
	public int m_iAddSlot = 0;

} // Prop


public enum eUI : int {
	DevSceneUI = 0,
	IntroSceneUI,
	AgreeSceneUI,
	TitleSceneUI,
	LoadingSceneUI,
	LivingRoomSceneUI,
	BabyCreateSceneUI,
	BabyRoomSceneUI,
	KitchenSceneUI,
	BathRoomSceneUI,
	PlayRoomSceneUI,
	MainRoomSceneUI,
    WorldMapSceneUI,
	SchoolSceneUI,
	SchoolFindUI,
	SchoolCreateUI,
	SchoolChatUI,
	SchoolInfoUI,
	SchoolBattleUI,
	SchoolBattleConsoleUI,
	ShopSceneUI,
	ShopGranulationItemBuyUI,
	ShopFoodStuffItemBuyUI,
    ShopEquipItemBuyUI,
	StadiumSceneUI,
	SceneTopUI,
	LeftSlotUI,
	RightSlotUI,
	WashUI,
	CookUI,
	CookMaterialUI,
	SettingUI,
	AboutUI,
	CreditUI,
	NotiSettingUI,
	InvenUI,
	InvenGranulationUI,
	InvenRefrigatorUI,
	InvenEquipUI,
	InvenOthersUI,
	ToastUI,
	NetWaitUI,
	MsgBoxUI,
	AlertMsgBoxUI,
	ServerCheckMsgBoxUI,
	ItemMsgBoxUI,
	FadeUI,
	IsDaddyOrMamBoxUI,
	FriendUI,
	FriendListUI,
	FriendFindUI,
	FriendMailListUI,
	VisitTopUI,
	NewsUI, 
	NewsListUI,
	FriendChatUI,
	FriendListPopUI,
	ClothSetUI,
	Contest1JoinUI,
	Contest1ProgressUI,
	Contest1FailUI,
	Contest2JoinUI,
	Contest2ResultUI,
	TutoBoxUI,
	ToySlotUI,
	StatusUI,
	QuestListUI,
	QuestDescUI,
	BuyBoxUI,
	LevelupUI,
	GranulResultUI,
	CashChargeUI,
	NoticeUI,
	ShowOffLobbyUI,
	ShowOffGameUI,
	ShowOffResultUI,
	QuizUI,
	QuizResultUI,
	PhotoSelectUI,
    ContestNoticeUI,
	GiftUI,
	GraduateUI,
	GraduateResultUI,
	GraduateEndUI,
	FrameRankUI,
	FrameRankAUI,
	FrameRankBUI,
	CalbenixLoginUI,
	SelectStatBoxUI,
	DiaItemBuyUI,
	LevelChkUI,
	AttendanceUI,
	RefriCapBuyBoxUI,
	MiniGameIntroSceneUI,
	MiniGamePauseBoxUI,
	MiniGameHelpBoxUI,
	MiniGameHelp2BoxUI,
	MiniGameLoadingUI,
	RunGameLeaderBoardUI,
	RunGameStageUI,
	RunGameStageEditUI,
	RunGameResultUI,
	AccountMessegeUI,
    AccountSelectUI,
    CashChargeUI_IOS,
    MiniGameHelpBoxUI_IOS,

    NicknameChangeUI,
    PatchSceneUI,
    ProfileUI,

	NUM_OF_UI
	
}; // eUI

public enum SfxGroupType
{
	Invalid = -1,
	StartGame = 0,
	ExitGame,
	
	LevelUp,
	
	ChangeCostume,
	
	TouchNormalBaby,
	TouchNormalBabyContest,
	TouchUnhappyBaby,
	TouchHappyBaby,
	
	// 방에 들어갈 때
	
	EnterKitchen,
	EnterBathRoom,
	EnterBedRoom,
	EnterPlayRoom,
	
	// 사운드 시작
	
	StartEatBottle,		// EnterKitchen 를 오버로딩
	StartEatDishes,		// EnterKitchen 를 오버로딩
	StartToilet, 		// EnterBathroom 을 오버로딩
	StartBath, 			// EnterBathroom 을 오버로딩
	StartSleep, 		// EnterBedroom 을 오버로딩
	StartPlay, 			// EnterPlayroom 을 오버로딩
	
	// 사운드 종료

	EndEat, 
	EndToilet, 
	EndBath, 
	EndSleep, 
	EndPlay, 
} // SfxGroupType



public class MailHeader
{
	public long m_lRowIndex;
	public define.eMail m_eMail;
	public long m_lFrom;
	public long m_lTo;
	public String m_pFromName;
	public String m_pSubject;
	public byte m_bIsGet;
	public byte m_bIsRead;
	public int m_iFlowSec;
	
	public MailHeader() {}
	public MailHeader Clone() {
		return new MailHeader () {
			m_lRowIndex = m_lRowIndex, m_eMail = m_eMail, m_lFrom = m_lFrom, m_lTo = m_lTo, m_pFromName = m_pFromName, m_pSubject = m_pSubject, m_bIsGet = m_bIsGet, m_bIsRead = m_bIsRead, m_iFlowSec = m_iFlowSec
		};
	}
}

public class MailBody
{
	public long m_lRowIndex;
	public String m_pMsg;
	public byte m_bIsGet;
	public byte m_bIsRead;
	public int[] m_iCode = new int[1];
	public int[] m_iCount = new int[1];

    public MailBody() { }
}

public class Friend
{
	public long m_lUserSerial;
	public String m_pNickName;
	public byte m_bLv;
	public int m_iExp;
	public String m_pRandomAccount;
	public long m_lAccumSecAfterLastJoin;
	public int m_iGranulCountToFriend;
	public int[] m_iLeftHeartTime = new int[(int)define.eStat.NUM_OF_STAT];

    public Friend() { }
}

public class News
{
	public long m_lRowIndex;
	public String m_pUrl;
	public String m_pDesc;
	public define.eNews m_eNews;
	public short m_sYear;
	public byte m_bMonth;
	public byte m_bDay;
	public byte m_bHour;
	public byte m_bMin;
	
	public News () {}
	public News Clone () {
		return new News () {
			m_lRowIndex = m_lRowIndex, m_eNews = m_eNews, m_pDesc = m_pDesc.Clone () as string, m_pUrl = m_pUrl.Clone() as string, m_sYear = m_sYear, m_bMonth = m_bMonth, m_bDay = m_bDay, m_bHour = m_bHour, m_bMin = m_bMin
		};
	}

    
};

public class FriendChat
{
	public long m_lRowIndex;
	public long m_lFrom;
	public long m_lTo;
	public String m_pFromNickName;
	public String m_pToNickName;
	public String m_pMsg;
	public short m_sYear;
	public byte m_bMonth;
	public byte m_bDay;
	public byte m_bHour;
	public byte m_bMin;
	
	public FriendChat () {}
	public FriendChat Clone ()
	{
		return new FriendChat () {
			m_lRowIndex = m_lRowIndex, m_lFrom = m_lFrom, m_lTo = m_lTo, m_pFromNickName = m_pFromNickName.Clone () as string, m_pToNickName = m_pToNickName.Clone () as string, m_pMsg = m_pMsg.Clone () as string, m_sYear = m_sYear, m_bMonth = m_bMonth, m_bDay = m_bDay, m_bHour = m_bHour, m_bMin = m_bMin
		};
	}
}; // FriendChat

public class SchoolHeader
{
	public long m_lSchoolSerial = -1;
	public long m_lUserSerial = -1;
	public String m_pNickName;
	public byte m_bMemberCount;
	public long m_lWeekTogetherCoin;
	public long m_lWeekCoin;
	public long m_lTotalCoin;
	public short m_sWin;
	public short m_sLose;
	public short m_sDraw;
	public short  m_s1NoCount;
	public short m_s2NoCount;
	public short m_s3NoCount;
	public byte m_bEmblemCode;

	public SchoolHeader () { }
	public SchoolHeader Clone () {
		return new SchoolHeader () {
			m_lSchoolSerial = m_lSchoolSerial, m_lUserSerial = m_lUserSerial, m_pNickName = m_pNickName.Clone () as string, m_bMemberCount = m_bMemberCount, m_lWeekTogetherCoin = m_lWeekTogetherCoin, m_lWeekCoin = m_lWeekCoin, m_lTotalCoin = m_lTotalCoin, m_sWin = m_sWin, m_sLose = m_sLose, m_sDraw = m_sDraw, m_s1NoCount = m_s1NoCount, m_s2NoCount = m_s2NoCount, m_s3NoCount = m_s3NoCount, m_bEmblemCode = m_bEmblemCode
		};
	}
} // SchoolHeader

public class SchoolMember
{
	public long m_lUserSerial;
	public String m_pNickName;
	public byte m_bLv;
	public int m_iExp;
	public int m_iTogetherWeekCoin;
	public int m_iWeekCoin;
	public long m_lTotalCoin;
	public long m_lAccumSecAfterLastJoin;
	public int[] m_iLeftHeartTime = new int[(int)define.eStat.NUM_OF_STAT];
	public int m_iShowOffWin;
	public int m_iShowOffLose;
	public int m_iShowOffDraw;
	public int m_iSchoolVsWin;
	public int m_iSchoolVsLose;
	public int m_iSchoolVsDraw;
	
	public SchoolMember () { }
	public SchoolMember Clone()
	{
		SchoolMember pClone = new SchoolMember ();
		pClone.m_lUserSerial = this.m_lUserSerial;
		pClone.m_pNickName = m_pNickName.Clone () as string;
		pClone.m_bLv = this.m_bLv;
		pClone.m_iExp = this.m_iExp;
		pClone.m_iTogetherWeekCoin = this.m_iTogetherWeekCoin;
		pClone.m_iWeekCoin = this.m_iWeekCoin;
		pClone.m_lTotalCoin = this.m_lTotalCoin;
		pClone.m_lAccumSecAfterLastJoin = this.m_lAccumSecAfterLastJoin;
		for (int i=0; i<this.m_iLeftHeartTime.Length; ++i) {
			pClone.m_iLeftHeartTime [i] = this.m_iLeftHeartTime [i];
		}
		pClone.m_iShowOffWin = this.m_iShowOffWin;
		pClone.m_iShowOffLose = this.m_iShowOffLose;
		pClone.m_iShowOffDraw = this.m_iShowOffDraw;
		pClone.m_iSchoolVsWin = this.m_iSchoolVsWin;
		pClone.m_iSchoolVsLose = this.m_iSchoolVsLose;
		pClone.m_iSchoolVsDraw = this.m_iSchoolVsDraw;
		return pClone;
	}
}

public class SchoolChat
{
	public long m_lRowIndex;
	public define.eSchoolChat m_eSchoolChat;
	public long m_lFrom;
	public String m_pFromNickName;
	public String m_pMsg;
	public byte m_bLv;
	public int m_iAccumSecAfterLastJoin;
	public short m_sYear;
	public byte m_bMonth;
	public byte m_bDay;
	public byte m_bHour;
	public byte m_bMin;
	
	public SchoolChat () {}
	public SchoolChat Clone () {
		return new SchoolChat(){
			m_lRowIndex=m_lRowIndex, m_eSchoolChat=m_eSchoolChat, m_lFrom=m_lFrom, m_pFromNickName=m_pFromNickName.Clone () as string, m_pMsg=m_pMsg.Clone () as string, m_bLv=m_bLv, m_iAccumSecAfterLastJoin=m_iAccumSecAfterLastJoin, m_sYear=m_sYear, m_bMonth=m_bMonth, m_bDay=m_bDay, m_bHour=m_bHour, m_bMin=m_bMin
		};
	}
};

public class ShowOffUser
{
	public long m_lUserSerial;
	public int m_iLv;
	public String m_pName;
	public int m_iWin;
	public int m_iLose;
	public int m_iDraw;
	public int[] m_iStat = new int[(int)define.eStat.NUM_OF_STAT];
	
	public ShowOffUser () { }
}

public class Gift
{
	public long m_lRowIndex = -1;
	public string m_pTitle = string.Empty;
	public int m_iItemCount;
	public int m_iCoin;
	public int m_iCash;
	public int m_iItemCode = -1;
	public byte m_bYear;
	public byte m_bMonth;
	public byte m_bDay;
	public byte m_bHour;
	public byte m_bMinute;
	public int m_iLeftDay;
	
	public Gift () {}
}

public class Quest
{
	public int m_iCode;
	public byte m_bFinish;
	public byte m_bGetReward;
	
	public Quest () {}
}

public delegate void ProgressDelegate(float progress);

public class ItemCoolTime
{
	public define.eItemCooltimeCategory m_eIcc;
	public int m_iCode;
	public float m_fLeftSec;
	
	public ItemCoolTime () {}
}

namespace AnimationOrTween
{
	/// <summary>
	/// How animations will behave when disabled.
	/// </summary>

	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// What to do with the active animations if a new trigger happens.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
		IgnoreDisabledState,
	}

	/// <summary>
	/// Direction the animation is supposed to play.
	/// </summary>

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// What will trigger the action.
	/// </summary>

	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}

namespace IgaworksUnityAOS
{
	#if false // repeat of the listener below; see README
	interface IgawLiveOpsPopupUnityEventListener{
		void onPopupClick();
		void onCancelPopupBtnClick();
	}
	#endif
}

namespace IgaworksUnityAOS.IgawLiveOpsPopupEventManager
{
	#if UNITY_ANDROID
	interface IgawLiveOpsPopupUnityEventListener{
		void onPopupClick();
		void onCancelPopupBtnClick();
	}
	#endif
}

namespace IgaworksUnityAOS.IgaworksUnityAOS.IgawLiveOpsPopupEventManager
{
	#if false // repeat in a doubled namespace; see README
	interface IgawLiveOpsPopupUnityEventListener{
		void onPopupClick();
		void onCancelPopupBtnClick();
	}
	#endif
}
