/*
 * Shows a timed loading screen while the Main scene loads in the background and a fixed set of UI
 * prefabs is requested through ResMgr. Start launches the StartLoad coroutine, which begins the
 * scene load with activation held back. It then runs once per frame, loading one batch of prefabs
 * at certain frame counts and setting the slider from fTime. Update advances fTime and picks the
 * status text from it, so the two share fTime and the slider. The scene may activate only after
 * the timer has filled the slider and the frame counter has reached 100.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PatchLoading : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; later instances leave it pointing at the first.
    /// </summary>
    public static PatchLoading ins;

    public UISlider slider;

    public object[] ResLoadObj;

    private bool IsDone = false;

    /// <summary>
    /// Seconds since the screen started, advanced only in Update; drives both the choice of message
    /// and the slider fill.
    /// </summary>
    private float fTime = 0f;
    /// <summary>
    /// An int frame counter for the load loop: it starts at 1 and rises by one per loop iteration,
    /// selecting which prefab batch is loaded.
    /// </summary>
    private int fPer = 1;

    /// <summary>
    /// Kept across frames so the loop can poll isDone and later release scene activation.
    /// </summary>
    private AsyncOperation async_operation;
    

    public UILabel m_pLoadText;
    
    private void Awake()
    {
        if(ins == null)
        {
            ins = this;
        }
    }

	void Start ()
    {
		// StartCoroutine runs StartLoad up to its first yield at once, and that first step only
		// yields, so the text set next is in place before any loading starts.
		StartCoroutine (StartLoad ("Main", OnLoadLevelProgressUpdate));
        m_pLoadText.text = "다운받은 데이터를 로드 중 입니다.";
	}

    /// <summary>
    /// Each threshold test is a separate if, so every frame the last one that passes wins: at fTime
    /// 3 the 2.5-second message shows, at fTime 6 the 5.5-second one.
    /// </summary>
    private void Update ()
    {
        fTime += Time.deltaTime;

        if(fTime > 1f)
        {
            m_pLoadText.text = "아기가 지금 막 일어났어요! 흐아아암 zZzZ";
        }
        if (fTime > 2.5)
        {
            m_pLoadText.text = "아기가 입을 풀고 있어요! 아에이오우~♬";
        }
        if (fTime > 4f)
        {
            m_pLoadText.text = "아기 : 엄마, 아빠 조금만 기다려주세요~!";
        }
        if (fTime > 5.5)
        {
            m_pLoadText.text = "아기가 엄마, 아빠와 놀 준비를 하고 있어요!";
        }
        if (fTime > 7.9) 
        {
            m_pLoadText.text = "아기가 로딩 바를 밀고 있어요! 영차~영차~";
        }
        // Checked last, so the closing message replaces every timed one once the slider is full,
        // about 8 seconds in.
        if (slider.value >= 1f)
        {
            m_pLoadText.text = "게임을 실행 합니다! 잠시만 기다려주세요!";
        }
    }

    public IEnumerator StartLoad(string strSceneName,ProgressDelegate progressDelegate)
    {
        // Defers the start of the scene load to the next frame.
        yield return null;
        async_operation = SceneManager.LoadSceneAsync (strSceneName);
        // With activation held back, Unity stops the operation at 0.9 progress and isDone stays
        // false, so the loop below keeps running until activation is allowed.
        async_operation.allowSceneActivation = false;


        while (!async_operation.isDone)
        {
            yield return null;
            
            // Batch points are frame counts, not load progress: fPer 10 loads the first batch on
            // the tenth iteration, 20 the next, and so on up to 95. Values with no case, and the
            // empty multiples of five, load nothing that frame.
            switch (fPer)
            {
                case 10:
                    ResMgr.Load("UI/SceneUI/AboutUI");
                    ResMgr.Load("UI/SceneUI/AccountMessegeUI");
                    ResMgr.Load("UI/SceneUI/AccountSelectUI");
                    ResMgr.Load("UI/SceneUI/AgreeSceneUI");
                    ResMgr.Load("UI/SceneUI/AlertMsgBoxUI");
                    ResMgr.Load("UI/SceneUI/AttendanceUI");
                    ResMgr.Load("UI/SceneUI/BabyCreateSceneUI");
                    ResMgr.Load("UI/SceneUI/BabyRoomSceneUI");
                    ResMgr.Load("UI/SceneUI/BathRoomSceneUI");
                    ResMgr.Load("UI/SceneUI/BuyBoxUI");
                    break;
                case 15:
                    break;
                case 20:
                    ResMgr.Load("UI/SceneUI/CashChargeUI");
                    ResMgr.Load("UI/SceneUI/CashChargeUI_IOS");
                    ResMgr.Load("UI/SceneUI/ClothSetUI");
                    ResMgr.Load("UI/SceneUI/Contest1FailUI");
                    ResMgr.Load("UI/SceneUI/Contest1JoinUI");
                    ResMgr.Load("UI/SceneUI/Contest1ProgressUI");
                    ResMgr.Load("UI/SceneUI/Contest2JoinUI");
                    ResMgr.Load("UI/SceneUI/Contest2ResultUI");
                    break;
                case 25:
                    break;
                case 30:
                    ResMgr.Load("UI/SceneUI/ContestNoticeUI");
                    ResMgr.Load("UI/SceneUI/CookMaterialUI");
                    ResMgr.Load("UI/SceneUI/CookUI");
                    ResMgr.Load("UI/SceneUI/CreditUI");
                    ResMgr.Load("UI/SceneUI/DevSceneUI");
                    ResMgr.Load("UI/SceneUI/DiaItemBuyUI");
                    ResMgr.Load("UI/SceneUI/CalbenixLoginUI");
                    ResMgr.Load("UI/SceneUI/FadeUI");
                    ResMgr.Load("UI/SceneUI/FrameRankAUI");
                    ResMgr.Load("UI/SceneUI/FrameRankBUI");
                    break;
                case 35:
                    ResMgr.Load("UI/SceneUI/FrameRankUI");
                    ResMgr.Load("UI/SceneUI/FriendChatUI");
                    ResMgr.Load("UI/SceneUI/FriendFindUI");
                    ResMgr.Load("UI/SceneUI/FriendListPopUI");
                    ResMgr.Load("UI/SceneUI/FriendListUI");
                    break;
                case 40:
                    ResMgr.Load("UI/SceneUI/FriendMailListUI");
                    ResMgr.Load("UI/SceneUI/FriendUI");
                    ResMgr.Load("UI/SceneUI/GiftUI");
                    ResMgr.Load("UI/SceneUI/GraduateEndUI");
                    ResMgr.Load("UI/SceneUI/GraduateResultUI");
                    ResMgr.Load("UI/SceneUI/GraduateUI");
                    break;
                case 45:
                    ResMgr.Load("UI/SceneUI/GranulResultUI");
                    ResMgr.Load("UI/SceneUI/IntroSceneUI");
                    ResMgr.Load("UI/SceneUI/InvenEquipUI");
                    ResMgr.Load("UI/SceneUI/InvenGranulationUI");
                    ResMgr.Load("UI/SceneUI/InvenOthersUI");
                    break;
                case 50:
                    ResMgr.Load("UI/SceneUI/InvenRefrigatorUI");
                    ResMgr.Load("UI/SceneUI/InvenUI");
                    ResMgr.Load("UI/SceneUI/IsDaddyOrMamBoxUI");
                    ResMgr.Load("UI/SceneUI/ItemMsgBoxUI");
                    ResMgr.Load("UI/SceneUI/KitchenSceneUI");
                    ResMgr.Load("UI/SceneUI/LeftSlotUI");
                    ResMgr.Load("UI/SceneUI/LevelChkUI");
                    ResMgr.Load("UI/SceneUI/LevelupUI");
                    ResMgr.Load("UI/SceneUI/LivingRoomSceneUI");
                    ResMgr.Load("UI/SceneUI/LoadingSceneUI");
                    ResMgr.Load("UI/SceneUI/MainRoomSceneUI");
                    break;
                case 55:
                    break;
                case 60:
                    ResMgr.Load("UI/SceneUI/MiniGameHelp2BoxUI");
                    ResMgr.Load("UI/SceneUI/MiniGameHelpBoxUI");
                    ResMgr.Load("UI/SceneUI/MiniGameHelpBoxUI_IOS");
                    ResMgr.Load("UI/SceneUI/MiniGameIntroSceneUI");
                    ResMgr.Load("UI/SceneUI/MiniGameLoadingUI");
                    ResMgr.Load("UI/SceneUI/MiniGamePauseBoxUI");
                    ResMgr.Load("UI/SceneUI/MsgBoxUI");
                    ResMgr.Load("UI/SceneUI/NetWaitUI");
                    ResMgr.Load("UI/SceneUI/NewsListUI");
                    ResMgr.Load("UI/SceneUI/NewsUI");
                    ResMgr.Load("UI/SceneUI/NoticeUI");
                    ResMgr.Load("UI/SceneUI/NotiSettingUI");
                    ResMgr.Load("UI/SceneUI/PhotoSelectUI");
                    break;
                case 65:
                    break;
                case 70:
                    ResMgr.Load("UI/SceneUI/PlayRoomSceneUI");
                    ResMgr.Load("UI/SceneUI/QuestDescUI");
                    ResMgr.Load("UI/SceneUI/QuestListUI");
                    ResMgr.Load("UI/SceneUI/QuizResultUI");
                    ResMgr.Load("UI/SceneUI/QuizUI");
                    ResMgr.Load("UI/SceneUI/RefriCapBuyBoxUI");
                    ResMgr.Load("UI/SceneUI/NicknameChangeUI");
                    break;
                case 75:
                    ResMgr.Load("UI/SceneUI/RightSlotUI");
                    ResMgr.Load("UI/SceneUI/RunGameLeaderBoardUI");
                    ResMgr.Load("UI/SceneUI/RunGameResultUI");
                    ResMgr.Load("UI/SceneUI/RunGameStageEditUI");
                    ResMgr.Load("UI/SceneUI/RunGameStageUI");
                    break;
                case 80:
                    ResMgr.Load("UI/SceneUI/SceneTopUI");
                    ResMgr.Load("UI/SceneUI/SchoolBattleConsoleUI");
                    ResMgr.Load("UI/SceneUI/SchoolBattleUI");
                    ResMgr.Load("UI/SceneUI/SchoolChatUI");
                    ResMgr.Load("UI/SceneUI/SchoolCreateUI");
                    ResMgr.Load("UI/SceneUI/SchoolFindUI");
                    ResMgr.Load("UI/SceneUI/SchoolInfoUI");
                    ResMgr.Load("UI/SceneUI/SchoolSceneUI");
                    ResMgr.Load("UI/SceneUI/SelectStatBoxUI");
                    ResMgr.Load("UI/SceneUI/ServerCheckMsgBoxUI");
                    ResMgr.Load("UI/SceneUI/SettingUI");
                    break;
                case 85:
                    break;
                case 90:
                    ResMgr.Load("UI/SceneUI/ShopEquipItemBuyUI");
                    ResMgr.Load("UI/SceneUI/ShopFoodStuffItemBuyUI");
                    ResMgr.Load("UI/SceneUI/ShopGranulationItemBuyUI");
                    ResMgr.Load("UI/SceneUI/ShopSceneUI");
                    ResMgr.Load("UI/SceneUI/ShowOffGameUI");
                    break;
                case 95:
                    ResMgr.Load("UI/SceneUI/ShowOffLobbyUI");
                    ResMgr.Load("UI/SceneUI/ShowOffResultUI");
                    ResMgr.Load("UI/SceneUI/StadiumSceneUI");
                    ResMgr.Load("UI/SceneUI/StatusUI");
                    ResMgr.Load("UI/SceneUI/TitleSceneUI");
                    ResMgr.Load("UI/SceneUI/ToastUI");
                    ResMgr.Load("UI/SceneUI/ToySlotUI");
                    ResMgr.Load("UI/SceneUI/TutoBoxUI");
                    ResMgr.Load("UI/SceneUI/VisitTopUI");
                    ResMgr.Load("UI/SceneUI/WashUI");
                    ResMgr.Load("UI/SceneUI/WorldMapSceneUI");
                    break;
                case 100:
                    break;
            }
            
            // The fill depends on time, not on the scene load: fTime 4 gives 0.5, and the value
            // reaches 1 only after 8 seconds.
            slider.value = fTime / 8f;
            
            
            // Both conditions must hold. fPer reaches 100 on the hundredth iteration, after every
            // batch has been requested, and the slider must read exactly 1. Setting
            // allowSceneActivation lets the held load finish and switch to Main, and isDone then
            // ends the loop.
            if (slider.value == 1.0f && fPer >= 100)
            {                
                StopCoroutine(StartLoad("Main", OnLoadLevelProgressUpdate));
                async_operation.allowSceneActivation = true;
            }
            // Incremented after the checks, so the value used in the switch above equals the
            // number of iterations so far.
            fPer++;
        }
    }
    
    /// <summary>
    /// Logs the progress value it is given to the Unity console.
    /// </summary>
    void OnLoadLevelProgressUpdate (float progress)
	{
        Debug.Log("async.progress: " + progress);
	}
}
