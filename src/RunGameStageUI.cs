/*
 * Runs a side-scrolling runner minigame on a UI panel: it scrolls paired parallax layers, lays out
 * pooled items and obstacles from XML map chunks, moves the runner through jumps, and tracks HP,
 * score, coins, boost and magnet. Before a run, ObjectLoad must load the prefabs that InitObject
 * clones into fixed-size pools, ReadXmlData must fill m_tMapData, and GetDogProfile and DogChoice
 * with MotionLoad pick the runner; ResetContents and UpdateContents then reset state for each run.
 * Each frame Update drains HP, steps the hit sequence, scrolls the layers, integrates the jump and
 * times boost. LateUpdate reveals nearby objects, runs the stage fade and, every 3840 scrolled
 * units, either lays out the next chunk through the ObjectBatch coroutine or schedules a stage
 * change, while FixedUpdate pulls items under a magnet and pulses the low-HP warning. Pause and
 * game over both set m_IsStop and freeze the pools with ObjectPause, and after game over the
 * result panel opens three seconds later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Overrides the lifecycle and input hooks of the UI base. Init must run before any other method,
/// because it resolves by name every child object that the rest of the class dereferences.
/// </summary>
public class RunGameStageUI : UI
{
    //--배경 객체들--
    private GameObject m_pFadeBlack = null; //화면전환용 화면이미지
    /// <summary>
    /// Sprite whose alpha FadeInOut drives to darken the screen while the stage art is swapped
    /// underneath.
    /// </summary>
    private UISprite   m_pFadeBack = null;

    /// <summary>
    /// Parent of the Stage1 to Stage3 backdrop children; ObjectIntialize and ImgChangeAll
    /// deactivate all three and activate the one for the current stage.
    /// </summary>
    private GameObject m_pStaticBackGround = null;
    /// <summary>
    /// The far layer, near layer and road each come as a pair (f and b, road and road2) that
    /// leapfrog each other, so the scroll never runs out of tiles; see FarBackChange,
    /// NearBackChange and RoadChange.
    /// </summary>
    private GameObject m_pFarBackf= null; //먼배경
    private GameObject m_pNearBackf= null;//근배경
    private GameObject m_pFarBackb= null;
    private GameObject m_pNearBackb= null;
    private GameObject m_pRoad= null; //도로배경
    private GameObject m_pRoad2= null;
	/// <summary>
	/// Stage1 children of the two near tiles; each holds a signboard whose five sprites
	/// SignBoardChange cycles.
	/// </summary>
	private GameObject m_pNearBack1f= null;
	private GameObject m_pNearBack1b= null;
    /// <summary>
    /// While this panel is shown the run stays stopped, until its ScreenBtn is clicked in OnClick.
    /// </summary>
    private GameObject m_pStage_Exp = null;//튜토리얼도움말

    private GameObject m_pScreenBtn = null;//튜토리얼 화면터치용 버튼

    /// <summary>
    /// FormChange writes this. Update reads RETA to run the wait after game over, and reads RUN to
    /// decide when a runner with no HP has landed.
    /// </summary>
    private eRunStatus m_eStat;//플레이어 상태

    //--스테이지 객체--
    public enum eStage : int
    {
        STAGE1,
        STAGE2,
        STAGE3,
        END_OF_STAGE
    }//end of eStage

    /// <summary>
    /// Stage that the music and the next stage change follow; it advances as soon as
    /// ChangeObjectSite schedules a change, before the art switches.
    /// </summary>
    private eStage m_eStage;
    /// <summary>
    /// Stage whose art is currently shown, set by ImgChangeAll; NearBackChange reads it to choose
    /// the near tile width.
    /// </summary>
    private eStage m_eStageStat;
    /// <summary>
    /// Stage that the near-layer speed and the obstacle child shown by HideObject follow; it lags
    /// m_eStage until ImgChangeAll swaps the art at the darkest point of the fade.
    /// </summary>
    private eStage m_prvStage;
    //-

    //--플레이어 리스트-
    public enum eRunStatus : int
    {
        RUN,
        BOOST,
        JUMP,
        JUMP2,
        RETA,
        GAME_OVER,
        END_OF_STAT
    }//end of eRunStatus
    GameObject m_pHPgauge      = null;
    GameObject m_pHPbar        = null;
    GameObject m_pPlayer       = null;
    GameObject m_pBooster      = null;
    /// <summary>
    /// Runner sprite. PlayerStatus rewrites the prefix of its UISpriteAnimation, and its TweenAlpha
    /// gives the blink after a hit.
    /// </summary>
    [HideInInspector] public UISprite m_pDog = null;
    TweenAlpha m_pTwAlpha = null;

    GameObject m_pStopBtn = null;
    GameObject m_pJumpBtn = null;

    [HideInInspector] public UILabel m_pCoinlbl = null;
    [HideInInspector] public UILabel m_pScorelbl = null;
    /// <summary>
    /// Displayed score and coin totals; ResultScoreSet later adds the profile percentage bonus to
    /// both.
    /// </summary>
    [HideInInspector] public int m_iScore = 0;
    [HideInInspector] public int m_iCoin = 0;

    //-효과음
    GameObject m_pSound          = null;
    GameObject m_pPotionSound    = null;
    GameObject m_pBoostSound     = null;
    GameObject m_pBoostBGM       = null;
    GameObject m_pJumpSound      = null;
    GameObject m_pObstacleSound  = null;
    GameObject m_pMagnetSound    = null;
    GameObject m_pCoinSound      = null;
    GameObject m_pDropItemSound  = null;
    /// <summary>
    /// Signboard objects inside the Stage1 child of each near tile, found in Init.
    /// </summary>
    GameObject m_pSignBoardf      = null;
    GameObject m_pSignBoardb      = null;
    GameObject m_pEventObj1Sound = null;
	GameObject m_pEventObj2Sound = null;
	GameObject m_pEventObj3Sound = null;
	GameObject m_pEventObj4Sound = null;
	GameObject m_pEventObj5Sound = null;
	GameObject m_pEventObj6Sound = null;
	GameObject m_pEventObj7Sound = null;
	GameObject m_pEventObj8Sound = null;
	GameObject m_pEventObj9Sound = null;
    GameObject m_pFeverObjSound  = null;
    GameObject m_pItem       = null;
    Transform m_trItem   = null;

    GameObject m_pObstacle       = null;
    Transform m_trObstacle   = null;

    GameObject m_pEffect     = null;
    Transform m_trEffect = null;

    /// <summary>
    /// BackGroundTransform sets this to run the stage fade, and FadeInOut clears it when the fade
    /// completes.
    /// </summary>
    bool start_fade_inout = false;

    /// <summary>
    /// HP is a float, so the gauge ratio m_iHP / m_iMAXHP is a float division: 150 / 200 gives 0.75
    /// rather than 0.
    /// </summary>
    float m_iHP       = 200;
    int   m_iMAXHP    = 200;

    /// <summary>
    /// Step 1 waits on m_fResponeCheck and step 2 runs the alpha curve; the value returns to 1 when
    /// a fade ends.
    /// </summary>
    int m_iFadeStep;//페이드 인아웃 스탭
    /// <summary>
    /// Jumps taken since the last landing; OnPress refuses a press once this reaches
    /// m_profile.maxjump, and landing resets it to 0.
    /// </summary>
    int m_iJumpCount = 0;//점프 무한 막기용 카운트
    /// <summary>
    /// Number of the signboard sprite shown last, cycling from 1 to 5. It starts at 2, the sprite
    /// ObjectIntialize shows on the back sign, so the first change shows sprite 3.
    /// </summary>
    int m_iSignBoardCount = 2;//표지판 이미지 변경용 상수

    /// <summary>
    /// GameOver_Progress opens the result panel once this passes 3 seconds.
    /// </summary>
    float m_fOverWait = 0.0f;//게임 종료시 이펙트용 대기변수
    //--
    RunObjectMgr.eObject m_eGetItem_1 = RunObjectMgr.eObject.END_OF_EOBJECT;
    RunObjectMgr.eObject m_eGetItem_2 = RunObjectMgr.eObject.END_OF_EOBJECT;

    //--------------------------------플래그
    const string    jump       = "_jump_";     
    const string    damaged    = "_damaged_";  
    const string    jump2      = "_jump2_";         
    const string    reta       = "_reta_";          
    const string    run        = "_run_";
    const string    boost      = "_boost_";

    /// <summary>
    /// Prefab names that ObjectLoad appends to the UI/RunGameObj/ path.
    /// </summary>
    const string DropItem = "DropItem";
    const string Magnet    = "Magnet";
    const string Booster   = "Booster";
    const string Score     = "Score";
    const string Potion    = "Potion";
    const string Effect    = "Effect";

    string OBS_L     = "OBS_L";
    string OBS_S     = "OBS_S";
    string OBS_S2    = "OBS_S2";
    string OBS_TRAP_S    = "OBS_TRAP_S";
    string OBS_TRAP_L    = "OBS_TRAP_L";
    const string Coin      = "Coin";
    const string EventObj1 = "EventObj1";
	const string EventObj2 = "EventObj2";
	const string EventObj3 = "EventObj3";
	const string EventObj4 = "EventObj4";
	const string EventObj5 = "EventObj5";
	const string EventObj6 = "EventObj6";
	const string EventObj7 = "EventObj7";
	const string EventObj8 = "EventObj8";
	const string EventObj9 = "EventObj9";

    /// <summary>
    /// Set when a stage change is scheduled. BackGroundTransform waits on it and clears it once the
    /// new art is in place.
    /// </summary>
    bool m_bResponeWait = false;//오브젝트 배치 대기변수
    /// <summary>
    /// Set by ReadXmlData and exposed through isDataLoad.
    /// </summary>
    bool m_bMapDataLoad = false;
    /// <summary>
    /// Chunks scrolled so far. ObjectBatch uses it to choose fixed, drop-item or random chunks, and
    /// ChangeObjectSite uses it to time the stage changes.
    /// </summary>
    int m_iRecycleCount = 0;//오브젝트 리사이클 카운팅

    /// <summary>
    /// Character key set by DogChoice. Until then it is empty, and sprite prefixes and the atlas
    /// path carry no character part.
    /// </summary>
    string m_strCharacter = String.Empty;

    const float  m_fBaseSpeed  = -972.0f; //배경 기본속도 980 * 감속값
    /// <summary>
    /// Boost speed, about 1.42 times the base speed; like the other two constants it is multiplied
    /// by m_profile.speed in SetSpeed.
    /// </summary>
    const float  m_fFeverSpeed = -1380.0f;  //피버에서 배경속도
    /// <summary>
    /// Speed held for the first 0.2 seconds after a hit, about 0.89 times the base speed.
    /// </summary>
    const float  m_fDamagedSp  = -864.0f;      //장애물 충돌시 감속 비율

    /// <summary>
    /// Signed scroll speed in units per second, already scaled by m_profile.speed. It is negative
    /// while running, so everything moves left, and it is 0 after game over.
    /// </summary>
    float m_fSpeed;//배경 및 오브젝트 속도
    /// <summary>
    /// State of the DamagedStep hit sequence: 1 applies damage, 2 slows down, 3 starts the blink, 4
    /// waits out the invulnerability, and 5 holds after a lethal hit.
    /// </summary>
    int   m_idamageStep;//충돌타임 객체조작용
    /// <summary>
    /// Seconds of boost elapsed. FeverTime ends boost once this exceeds m_profile.boost_time; a
    /// super booster starts it at -1 for one extra second.
    /// </summary>
    float m_fFeverTime;//피버 타임 체크용 변수
    /// <summary>
    /// Seconds since the current hit began; DamagedStep compares it with 0.2 and 3.
    /// </summary>
    float m_fDamageable;//충돌 판정 조건 체크 변수
    /// <summary>
    /// Seconds since the run started, counted in Update even while stopped; ReduceHP compares it
    /// with m_fTime.
    /// </summary>
    float m_fTickCount;//HP감소 주기 변수
    /// <summary>
    /// m_fTickCount at the last HP drain.
    /// </summary>
    float m_fTime;
    /// <summary>
    /// Seconds since the last jump press. Each press resets it, so a second jump restarts the arc
    /// from the current height.
    /// </summary>
    float m_fStreamSec;//점프 수치 변수
    /// <summary>
    /// Seconds since the last magnet pickup. It keeps counting while the magnet is off and is reset
    /// by MAGNET and SUPERBOOSTER pickups.
    /// </summary>
    float m_fActautionTime;//자석 아이템 활성시간
    float m_fAcceleration = 1f;
    
    /// <summary>
    /// False while a hit is being processed. CollObs and the Damageable setter can clear it, and
    /// DamagedStep sets it again 3 seconds after the hit.
    /// </summary>
    bool m_bDamageable;//충돌 판정
    /// <summary>
    /// True while boost is active; DamagedStep does nothing during boost.
    /// </summary>
    bool m_bFeverTime;//피버 체크 변수
    bool m_bMagneticFieldActaution = false;//자석 아이템 활성
    bool m_bJump = false;
    /// <summary>
    /// Set by GameOver and by a lethal hit in DamagedStep. It blocks further jumps and lets the
    /// landing check in Update act.
    /// </summary>
    bool m_IsGameOver = false;
    /// <summary>
    /// When set, Update skips HP drain, damage, scrolling, jumping and boost timing. Pause, the
    /// tutorial and game over set it.
    /// </summary>
    bool m_IsStop = false;
    /// <summary>
    /// Read by callers through IsLockBackKey.
    /// </summary>
    bool m_IsBackKeyLock = false;

    /// <summary>
    /// Distance scrolled since the last chunk. It is negative and falls each frame;
    /// ChangeObjectSite fires below -3840, which takes about 3.95 seconds at the base speed of -972
    /// with a speed factor of 1.
    /// </summary>
    float m_fRecycleCheck;//오브젝트 업데이트용 주기
    /// <summary>
    /// FadeInOut step 1 holds while this is positive; UpdateContents starts it at 0.
    /// </summary>
    float m_fResponeCheck = 0.0f;//스테이지 변경 변수

    /// <summary>
    /// Map chunk indices for the three drop-item slots. DropItemSetting1 to DropItemSetting3 roll
    /// them once per run, and ObjectBatch lays them out at chunk counts 8, 20 and 36.
    /// </summary>
    int ItemField1;
    int ItemField2;
    int ItemField3;

    //페이드 인아웃 변수
    private GameObject[] m_arrBackObj = null;
    /// <summary>
    /// Seconds elapsed in the current fade.
    /// </summary>
    private float m_fAccumSec = 0.0f;
    /// <summary>
    /// Half-length of the fade in seconds. With 2 the alpha peaks after 1 second and the fade ends
    /// after 4.
    /// </summary>
    private float m_fToSec;
    /// <summary>
    /// Background track this class started last. It decides which audio source restart resumes, and
    /// it keeps CheckSound from replacing boost music.
    /// </summary>
    private Sound.eBg m_ePlayingBg = Sound.eBg.invalid;
    //

    //table
    private Dictionary<int, List<MapData>> m_tMapData = new Dictionary<int, List<MapData>>();

    /// <summary>
    /// Object pools, one per map code. ResetObject activates the first inactive entry and skips the
    /// placement when every entry is active.
    /// </summary>
    private List<GameObject> m_pScoreList       = new List<GameObject>();
    private List<GameObject> m_pBoostList       = new List<GameObject>();
    private List<GameObject> m_pCoinList        = new List<GameObject>();
    private List<GameObject> m_pPotionList      = new List<GameObject>();
    private List<GameObject> m_pMagnetList      = new List<GameObject>();
    private List<GameObject> m_pObstacle_s      = new List<GameObject>();
    private List<GameObject> m_pObstacle_s2     = new List<GameObject>();
    private List<GameObject> m_pObstacle_large  = new List<GameObject>();
    private List<GameObject> m_pObstacle_Trap_S = new List<GameObject>();
    private List<GameObject> m_pObstacle_Trap_L = new List<GameObject>();

    private List<GameObject> m_pDropItemList    = new List<GameObject>();
    private List<GameObject> m_pEventObjList1   = new List<GameObject>();
	private List<GameObject> m_pEventObjList2   = new List<GameObject>();
	private List<GameObject> m_pEventObjList3   = new List<GameObject>();
	private List<GameObject> m_pEventObjList4   = new List<GameObject>();
	private List<GameObject> m_pEventObjList5   = new List<GameObject>();
	private List<GameObject> m_pEventObjList6   = new List<GameObject>();
	private List<GameObject> m_pEventObjList7   = new List<GameObject>();
	private List<GameObject> m_pEventObjList8   = new List<GameObject>();
	private List<GameObject> m_pEventObjList9   = new List<GameObject>();

    /// <summary>
    /// Every item pool combined, scanned by HideObject and MagneticActaution.
    /// </summary>
    private List<GameObject> m_pItemAllList     = new List<GameObject>();
    /// <summary>
    /// Every obstacle and trap pool combined, scanned by HideObject.
    /// </summary>
    private List<GameObject> m_pObsAllList      = new List<GameObject>();

    [HideInInspector]
    public GameObject cMagnet     = null;
    [HideInInspector]
    public GameObject cBooster    = null;
    [HideInInspector]
    public GameObject cScore      = null;
    [HideInInspector]
    public GameObject cPotion     = null;
    [HideInInspector]
    public GameObject cOBS_S      = null;
    [HideInInspector]
    public GameObject cOBS_S2     = null;
    [HideInInspector]
    public GameObject cOBS_L      = null;
    [HideInInspector]
    public GameObject cOBS_TRAP_S = null;
    [HideInInspector]
    public GameObject cOBS_TRAP_L = null;
    [HideInInspector]
    public GameObject cEffect     = null;
    [HideInInspector]
    public GameObject cCoin       = null;
    [HideInInspector]
    public GameObject cEventObj1  = null;
    [HideInInspector]
    public GameObject cEventObj2  = null;
    [HideInInspector]
    public GameObject cEventObj3  = null;
    [HideInInspector]
    public GameObject cEventObj4  = null;
    [HideInInspector]
    public GameObject cEventObj5  = null;
    [HideInInspector]
    public GameObject cEventObj6  = null;
    [HideInInspector]
    public GameObject cEventObj7  = null;
    [HideInInspector]
    public GameObject cEventObj8  = null;
    [HideInInspector]
    public GameObject cEventObj9  = null;

    /// <summary>
    /// One placement row from a map XML: the code selecting the pool or drop item, and a position
    /// counted from the chunk start.
    /// </summary>
    public class MapData
    {
        public int code;
        public float PosX;
        public float PosY;
    }

    /// <summary>
    /// Profile id after GetDogProfile folds ids above 3 down by 3. Init sets it to 99, and ReduceHP
    /// overwrites it with 97 or 98 when an HP check fails.
    /// </summary>
    int m_iDogId;

    /// <summary>
    /// Set by ReduceHP when HP stays the same between ticks or rises without a potion.
    /// </summary>
    public bool m_IsCheatCheck = false;

    /// <summary>
    /// Counters behind getRealScore and getRealCoin: +10 for each 100-point pickup, +1 for any
    /// other score, and +1 per AddCoin call.
    /// </summary>
    int mScoreCnt = 0;
    int mHeartCnt = 0;

    //로그확인용 변수
    private int m_logScore     = 0;
    /// <summary>
    /// Run log counters, reset in Init and ResetContents and read through the GetLog methods.
    /// </summary>
    private int m_logCoin      = 0;
    private int m_logPotion    = 0;
    private int m_logMagnet    = 0;
    private int m_logBooster   = 0;
    private int m_logJump      = 0;
    private int m_logItem      = 0;
    private int m_logCollision = 0;
    private int m_logStop      = 0;
    private float m_logReduceHP    = 0;
    private float m_logRecoveryHP    = 0;
    //

    public Vector3 basePos = new Vector3(-450, -330, 0);

    /// <summary>
    /// Seconds of camera shake left for the current hit; it refills to 0.2 when a shake ends.
    /// </summary>
    public float shakeTimer = 0.2f;
    private UISprite m_pDamagedEffect;
    /// <summary>
    /// Set by DamagedStep when a hit lands; CollEffect shakes the camera while it is true and
    /// clears it afterwards.
    /// </summary>
    public bool m_IsColl = false;
    /// <summary>
    /// Camera position captured in ResetContents; CollEffect returns the camera here after each
    /// shake.
    /// </summary>
    public Vector3 m_pCameraBase;
    public GameObject m_pCamera;

    //
    UISprite m_pHpAlert;
    /// <summary>
    /// Pulse phase of the low-HP warning: 0 shows it, 1 brightens it and 2 dims it.
    /// </summary>
    int m_iHpAlertStep;

	/// <summary>
	/// HP after the previous ReduceHP tick, compared with the new value on each tick.
	/// </summary>
	private float mCheckHP;
	/// <summary>
	/// FillHP and FillHP2 set this so the next tick accepts an HP rise; that tick then clears it.
	/// </summary>
	private bool mCheckGetPotion;
	private float p = 0;
    public override void Init()
    {
        // Each FindChildObject result below is used without a null check, so the prefab hierarchy
        // must contain every named child.
        base.Init();

        m_pStopBtn = Find.FindChildObject(gameObject, "StopBtn");
        m_pJumpBtn = Find.FindChildObject(gameObject, "JumpBtn");

        m_pStage_Exp = Find.FindChildObject(gameObject, "Stage_exp");

        m_pScreenBtn = Find.FindChildObject(m_pStage_Exp, "ScreenBtn");

        m_pStaticBackGround = Find.FindChildObject(gameObject, "static_bg");
        m_pFarBackf = Find.FindChildObject(gameObject,   "far_bg");
        m_pNearBackf = Find.FindChildObject(gameObject,  "nr_bg");
        m_pRoad = Find.FindChildObject(gameObject,       "road");
        m_pFarBackb = Find.FindChildObject(gameObject,   "far_bg2");
        m_pNearBackb = Find.FindChildObject(gameObject,  "nr_bg2");
        m_pRoad2 = Find.FindChildObject(gameObject,      "road2");

        m_pHPbar     = Find.FindChildObject(gameObject,"HPbar");
        m_pHPgauge   = Find.FindChildObject(gameObject,"HPgauge");

        m_pNearBack1f = Find.FindChildObject(m_pNearBackf, "Stage1");
        m_pNearBack1b = Find.FindChildObject(m_pNearBackb, "Stage1");

        m_pSignBoardf = Find.FindChildObject(m_pNearBack1f, "signboard");
        m_pSignBoardb = Find.FindChildObject(m_pNearBack1b, "signboard");

        m_pItem = Find.FindChildObject(gameObject, "Item");
        // Pool parents: InitObject puts items under Item and obstacles under Obstacle, and
        // VisibleEffect puts effects under Effect.
        m_trItem = m_pItem.GetComponent<Transform>();

        m_pObstacle = Find.FindChildObject(gameObject, "Obstacle");
        m_trObstacle = m_pObstacle.GetComponent<Transform>();

        m_pEffect = Find.FindChildObject(gameObject, "Effect");
        m_trEffect = m_pEffect.GetComponent<Transform>();

        GameObject CoinText = Find.FindChildObject(gameObject, "Score");
        m_pScorelbl = Find.FindChildComponentLabel(CoinText, "score");

        CoinText = Find.FindChildObject(gameObject, "Coin");
        m_pCoinlbl = Find.FindChildComponentLabel(CoinText, "coin");

        m_pPlayer = Find.FindChildObject(gameObject, "Player");
        m_pBooster = Find.FindChildObject(m_pPlayer, "boost");
        m_pDog = Find.FindChildComponentSprite(m_pPlayer, "dog");
        m_pTwAlpha = m_pDog.GetComponent<TweenAlpha>();

        //효과음 관련 객체 찾기
        m_pSound = Find.FindChildObject(gameObject, "Sound");
        m_pPotionSound = Find.FindChildObject(m_pSound, "PotionSound");
        m_pBoostSound = Find.FindChildObject(m_pSound, "BoostSound");
        m_pJumpSound = Find.FindChildObject(m_pSound, "JumpSound");
        m_pMagnetSound = Find.FindChildObject(m_pSound, "MagnetSound");
        m_pObstacleSound = Find.FindChildObject(m_pSound, "ObstacleSound");
        m_pCoinSound = Find.FindChildObject(m_pSound, "CoinSound");
        m_pDropItemSound = Find.FindChildObject(m_pSound, "DropItemSound");
        m_pBoostBGM = Find.FindChildObject(m_pSound, "BoostBGM");

        m_pFadeBlack = Find.FindChildObject(gameObject, "FadeBlack");
        m_pFadeBack = Find.FindChildComponentSprite(m_pFadeBlack, "Background");

        m_pFeverObjSound = Find.FindChildObject(m_pSound, "FeverObjSound");

        m_pDamagedEffect = Find.FindChildComponentSprite(gameObject,"Damaged");

        m_pHpAlert       = Find.FindChildComponentSprite(gameObject, "HPAlert");

        m_pEventObj1Sound = Find.FindChildObject(m_pSound, "EventObj1Sound");
		m_pEventObj2Sound = Find.FindChildObject(m_pSound, "EventObj2Sound");
		m_pEventObj3Sound = Find.FindChildObject(m_pSound, "EventObj3Sound");
		m_pEventObj4Sound = Find.FindChildObject(m_pSound, "EventObj4Sound");
		m_pEventObj5Sound = Find.FindChildObject(m_pSound, "EventObj5Sound");
		m_pEventObj6Sound = Find.FindChildObject(m_pSound, "EventObj6Sound");
		m_pEventObj7Sound = Find.FindChildObject(m_pSound, "EventObj7Sound");
		m_pEventObj8Sound = Find.FindChildObject(m_pSound, "EventObj8Sound");
		m_pEventObj9Sound = Find.FindChildObject(m_pSound, "EventObj9Sound");

        //
        m_iDogId = 99;
        m_pStage_Exp.SetActive(false);

        m_IsCheatCheck = false;

        mScoreCnt = 0;
        mHeartCnt = 0;

        m_logBooster = 0;
        m_logCoin = 0;
        m_logCollision =0;
        m_logItem = 0;
        m_logJump = 0;
        m_logMagnet = 0;
        m_logPotion = 0;
        m_logScore = 0;
        m_logStop = 0;
        m_logReduceHP = 0;
        m_logRecoveryHP = 0;

        m_iHpAlertStep = 0;

        // Object shaken by CollEffect; ResetContents records its rest position.
        m_pCamera = Find.FindChildObject(gameObject,"Common");
    }

    //페이드 인 아웃
    public void FadeInOut()
    {
        // Returns while stopped, so a pause or game over freezes a fade partway through.
        if (m_IsStop)
            return;

        if (start_fade_inout)
        {
            switch (m_iFadeStep)
            {
                case 1:
                    // m_fSpeed is negative, so adding it counts a positive value down toward zero,
                    // and step 2 starts once it reaches zero.
                    if (m_fResponeCheck > 0.0f)
                        m_fResponeCheck += m_fSpeed;
                    else
                        m_iFadeStep = 2;
                    break;
                case 2:
                    // ratio runs from 0 to 2 over twice m_fToSec; with m_fToSec at 2 it reaches 2
                    // after 4 seconds.
                    m_fAccumSec += Time.deltaTime;
                    float ratio = m_fAccumSec / m_fToSec;
                    if (ratio > 2.0f)
                        ratio = 2.0f;

                    // alpha = sin(pi × ratio): 0 at the start, 1 at ratio 0.5 (1 second) and 0
                    // again at ratio 1 (2 seconds).
                    float radian = Mathf.PI * ratio;
                    float alpha = Mathf.Sin(radian);

                    // Only values below 0.95 are written, so near the peak the sprite keeps the
                    // last value under 0.95 until the curve drops below it again.
                    if (alpha < 0.95)
                        m_pFadeBack.alpha = alpha;

                    // The clock and step reset so the next stage change can fade again.
                    // BackGroundTransform swaps the art once m_fAccumSec passes 1 second, at the
                    // peak of the curve.
                    if (ratio >= 2.0f)
                    {
                        m_fAccumSec = 0.0f;
                        start_fade_inout = false;
                        m_iFadeStep = 1;
                    }
                    break;

            }
        }

    }//end of FadeInOut

    void FixedUpdate()
    {
        // FixedUpdate runs on the physics timestep, so the magnet pull and the warning pulse
        // advance once per fixed tick rather than once per rendered frame.
        MagneticActaution();
        RowHPAlert();
    }

    void LateUpdate()
    {
        // LateUpdate runs after Update has moved every layer this frame. It reveals nearby
        // objects, advances the fade, then wraps the layers and schedules the next chunk or stage
        // change.
        HideObject();
        FadeInOut();
        ChangeObjectSite();
    }

    void Update()
    {
        // Counted before the stop check, so time spent paused still advances the drain clock. On
        // resume, ReduceHP ticks at once if 1.5 seconds have passed since its last tick.
        m_fTickCount += Time.deltaTime;

        if (!m_IsStop)
        {
            // HP drain and hit damage run before Jump, so a landing in the same frame already sees
            // this frame's HP loss.
            ReduceHP();
            DamagedStep();
            BackGroundMove();
            Jump();
            FeverTime();
        }
        else if (m_eStat == eRunStatus.RETA)
        {
            // GameOver sets m_IsStop and the RETA form, which routes each later frame here until
            // the result panel opens.
            GameOver_Progress();
        }

        // Handles a runner whose HP has run out while already on the ground in RUN form; in the
        // air, the landing code in Jump calls GameOver instead. GameOver switches the form to
        // RETA, so this fires only once.
        if (m_iHP <= 0 || m_IsGameOver)
        {
            if (m_eStat == eRunStatus.RUN)
            {
                if (m_pPlayer.transform.localPosition.y <= basePos.y)
                {
                    m_pPlayer.transform.localPosition = basePos;
                    m_pDog.transform.localRotation = new Quaternion();
                    m_fStreamSec = 0;
                    m_fAcceleration = 0;
                    m_bJump = false;
                    FormChange(eRunStatus.RUN);
                    m_iJumpCount = 0;
                    if (m_iHP <= 0)
                        GameOver();
                }
            }
        }

        // Runs every frame, even while stopped, so the shake after a lethal hit can finish.
        CollEffect();
    }

    private void GameOver_Progress()
    {
        m_fOverWait += Time.deltaTime;
        // Called on every frame of the wait, so any pending ObjectBatch coroutine is cancelled.
        StopAllCoroutines();

        // After 3 seconds the result panel is filled and shown. Setting GAME_OVER moves m_eStat
        // off RETA, so Update stops calling this method.
        if (m_fOverWait > 3.0f)
        {
            RunGameResultUI pUI = UiMgr.ins.Get(eUI.RunGameResultUI) as RunGameResultUI;
            pUI.UpdateContents();
            pUI.SetScore();
            pUI.SetVisible(true);
            m_eStat = eRunStatus.GAME_OVER;
        }
    }

    public override void ResetContents()
    {
		// Puts the two near tiles back at 0 and 3600, one stage-1 tile width apart, if the front
		// tile has moved.
		if(m_pNearBackf.transform.localPosition.x != 0)
		{
			m_pNearBackf.transform.localPosition = new Vector2(0.0f,0.0f);
			m_pNearBackb.transform.localPosition = new Vector2(3600.0f,0.0f);
		}
        mScoreCnt =0;
        mHeartCnt =0;

        m_logBooster = 0;
        m_logCoin = 0;
        m_logCollision =0;
        m_logItem = 0;
        m_logJump = 0;
        m_logMagnet = 0;
        m_logPotion = 0;
        m_logScore = 0;
        m_logStop = 0;
        m_logReduceHP = 0;
        m_logRecoveryHP = 0;

        // Clears the fade, hit overlay and warning left from the previous run, and re-enables the
        // player collider that GameOver disabled.
        m_pFadeBack.alpha = 0;
        // Applies the base speed times m_profile.speed, so GetDogProfile must already have set
        // m_profile.
        SetSpeed(m_fBaseSpeed);
        m_pDamagedEffect.gameObject.SetActive(false);
        m_pHpAlert.gameObject.SetActive(false);

		// Records the camera rest position that CollEffect restores after each shake.
		m_pCameraBase = m_pCamera.transform.position;
        m_iHpAlertStep = 0;
		m_IsGameOver = false;
		mCheckGetPotion = false;
        m_pPlayer.GetComponent<CircleCollider2D>().enabled = true;
        m_IsColl = false;
    }

	public override void UpdateContents()
    {
        base.UpdateContents();

        // Starts the stage-1 track on the shared background source and records it, so restart and
        // CheckSound know which track is current.
        m_pFW.GetSound().Play(Sound.eBg.Stage_1bgm, m_pFW.GetBgSoundDummy());
        m_ePlayingBg = Sound.eBg.Stage_1bgm;

        m_pBoostBGM.SetActive(false);

        m_eStage = eStage.STAGE1;
        m_prvStage = eStage.STAGE1;
        // Resets the fade, hit sequence, boost, magnet and every timer to their starting values
        // for a fresh run.
        m_iFadeStep = 1;
        m_idamageStep = 1;
        m_bMagneticFieldActaution = false;
        start_fade_inout = false;
		m_bDamageable = true;
        m_fFeverTime = 0f;
        m_fActautionTime = 0;
        m_fStreamSec = 0;
        m_fTime = 0;
        m_fTickCount = 0;
        m_IsStop = false;
        m_fOverWait = 0.0f;
        m_iScore = 0;
        m_iCoin = 0;
		
		// addHP raises the maximum and scales the HP bar and gauge by 1.25 horizontally. m_iMAXHP
		// is set from the base value of 200 plus the bonus.
		if(m_profile.addHP != 0)
		{
			m_iMAXHP = 200 + m_profile.addHP;
			m_iHP = 200 + m_profile.addHP;
			mCheckHP = m_iHP;
			m_pHPbar.transform.localScale = new Vector3(125.0f/100.0f,1,1);
			m_pHPgauge.transform.localScale = new Vector3(125.0f/100.0f,1,1);
		}
		else
		{
			m_iHP = 200;
			mCheckHP = m_iHP;
			m_pHPgauge.transform.localScale = Vector3.one;
            m_pHPbar.transform.localScale = Vector3.one;
		}

		m_bResponeWait = false;
        m_fResponeCheck = 0.0f;
        m_fDamageable = 0.0f;

        // Shows the Stage1 child of each layer and the first and second signboard sprites.
        ObjectIntialize();

        // Rewinds the blink tween and leaves it disabled, so the runner starts fully visible.
        m_pTwAlpha.ResetToBeginning();
        m_pTwAlpha.PlayForward();
        m_pTwAlpha.enabled = false;

        m_eStat = eRunStatus.RUN;

        m_eStage = eStage.STAGE1;
        m_eStageStat = eStage.STAGE1;

        m_fToSec = 2.0f;

        m_pBooster.SetActive(false);
        m_IsGameOver = false;

        m_bFeverTime = false;

        // Starts one unit above the -3840 trigger, so the first chunk is laid out as soon as the
        // layers begin to move.
        m_fRecycleCheck = -3839f;
        m_fSpeed = m_fBaseSpeed;

        m_iRecycleCount = 0;

        // Called while m_eStage is STAGE1, so m_prvStage stays unchanged; it sets the stage-1 art,
        // obstacle images and music.
        ImgChangeAll(1);


        // Each drop slot is rolled once per run; ObjectBatch uses the results at chunk counts 8,
        // 20 and 36.
        ItemField1 = DropItemSetting1();
        ItemField2 = DropItemSetting2();
        ItemField3 = DropItemSetting3();

        m_eGetItem_1 = RunObjectMgr.eObject.END_OF_EOBJECT;
        m_eGetItem_2 = RunObjectMgr.eObject.END_OF_EOBJECT;

        m_pCoinlbl.text = "0";
        m_pScorelbl.text = "0";

		// HP is set to the maximum again here, so the run starts with a full gauge whichever
		// branch ran above.
		m_iHP = m_iMAXHP;
        mCheckHP = m_iHP;
		mCheckGetPotion = false;

        // Float division because m_iHP is a float, so a full bar gives 1.
        float value = m_iHP / m_iMAXHP;
        m_pHPgauge.GetComponent<UISprite>().fillAmount = value;
       
        m_pPlayer.GetComponent<ColliderCheck>().Fever = false;

        User m_pMy = m_pFW.GetMy();

        // A player who has finished the tutorial starts running at once, on the ground in RUN
        // form. Otherwise the help panel opens and the run waits for the ScreenBtn click in
        // OnClick.
        if (m_pMy.GetRunTutoStep() == define.eTutoStep.NUM_OF_TUTOSTEP)
        {
            PlayerStatus(run, 10);
            m_bJump = false;
            m_pPlayer.transform.localPosition = basePos; 
            m_pDog.transform.localRotation = new Quaternion();
            m_iJumpCount = 0;
            SetSpeed(m_fBaseSpeed);
            m_pPlayer.GetComponent<ColliderCheck>().SetStage(this);
            m_IsStop = false;
        }
        else
        {
            m_IsStop = true;
            m_pStage_Exp.SetActive(true);
        }
    }

    /// 각종 오브젝트들 위치 갱신
    public void ChangeObjectSite()
    {
        // The scrolling pairs wrap first, then a pending stage change is handled, then the code
        // checks whether a full chunk of distance has scrolled.
        NearBackChange();
        FarBackChange();
        RoadChange();
        BackGroundTransform();

        // Every 3840 scroll units count as one chunk, and the new count chooses between laying out
        // a chunk and starting a stage change.
        if (m_fRecycleCheck < -3840f)
        {
            m_fRecycleCheck = 0.0f;
            m_iRecycleCount++;

            // Stage 1 ends at chunk count 12 and stage 2 at count 32; stage 3 has no further
            // change. A cycle that starts a stage change lays out no chunk, so counts 12 and 32
            // stay empty.
            if (m_iRecycleCount % 12 == 0 && m_eStage == eStage.STAGE1)
            {
                m_bResponeWait = true;
                m_prvStage = m_eStage;
                m_eStage = m_eStage + 1;
            }
            else if (m_iRecycleCount % 32 == 0 && m_eStage == eStage.STAGE2)
            {
                m_bResponeWait = true;
                m_prvStage = m_eStage;
                m_eStage = m_eStage + 1;
            }
            else
                StartCoroutine("ObjectBatch");
        }//end of if

    }//end of ChangeObjectSite

    public void BackGroundMove()
    {
        // Parallax: the far layer moves at a tenth of m_fSpeed, the near layer at 1/2.2, 1/1.7 or
        // 1/1.2 depending on the stage shown, and the road at full speed. At -972 and 60 frames
        // per second, the road moves about 16.2 units a frame and the far layer about 1.6.
        float fLocalSpeed = m_fSpeed * Time.deltaTime / 10.0f;

        m_pFarBackf.transform.localPosition += new Vector3(fLocalSpeed, 0, 0);
        m_pFarBackb.transform.localPosition += new Vector3(fLocalSpeed, 0, 0);

        // Uses m_prvStage, so the near layer changes speed at the same moment as its art during
        // the fade.
        switch (m_prvStage)
        {
            case eStage.STAGE1:
                m_pNearBackf.transform.localPosition += new Vector3(m_fSpeed * Time.deltaTime / 2.2f, 0, 0);
                m_pNearBackb.transform.localPosition += new Vector3(m_fSpeed * Time.deltaTime / 2.2f, 0, 0);
                break;
            case eStage.STAGE2:
                m_pNearBackf.transform.localPosition += new Vector3(m_fSpeed * Time.deltaTime / 1.7f, 0, 0);
                m_pNearBackb.transform.localPosition += new Vector3(m_fSpeed * Time.deltaTime / 1.7f, 0, 0);
                break;
            case eStage.STAGE3:
                m_pNearBackf.transform.localPosition += new Vector3(m_fSpeed * Time.deltaTime / 1.2f, 0, 0);
                m_pNearBackb.transform.localPosition += new Vector3(m_fSpeed * Time.deltaTime / 1.2f, 0, 0);
                break;
        }

        m_pRoad.transform.localPosition += new Vector3(m_fSpeed * Time.deltaTime, 0, 0);
        m_pRoad2.transform.localPosition += new Vector3(m_fSpeed * Time.deltaTime, 0, 0);

        // Accumulates distance at road speed for ChangeObjectSite and BackGroundTransform.
        m_fRecycleCheck += m_fSpeed * Time.deltaTime;

    }//end of BackGroundMove

    public override void OnPress(GameObject over, bool IsPressed)
    {
        IsPressed = true;
        // A jump is accepted while m_iJumpCount is at most maxjump - 1 and HP is not negative.
        // With maxjump 2, the first two presses before landing jump and a third is ignored.
        if (IsPressed && over == m_pJumpBtn && m_iHP >= 0 && m_iJumpCount <= m_profile.maxjump - 1)
        {
            if (m_IsGameOver)
                return;

            m_iJumpCount++;
            m_logJump += 1;
            // The first press uses the JUMP form; any later press before landing uses JUMP2, which
            // Jump spins.
            if (m_iJumpCount == 1)
            {
                FormChange(eRunStatus.JUMP);
                m_eStat = eRunStatus.JUMP;
                m_pFW.GetSound().Play(Sound.eEffect.jump, m_pJumpSound);
                m_logJump += 1;
            }
            else
            {
                FormChange(eRunStatus.JUMP2);
                m_pFW.GetSound().Play(Sound.eEffect.jump, m_pJumpSound);
                m_logJump += 1;
            }

            // Resetting m_fStreamSec restarts the arc at full upward speed from the current
            // height.
            m_fStreamSec = 0;
            m_bJump = true;
        }//end of if

    }//end of OnPress

    
    public override void OnRelease(GameObject over)
    {

    }


    public override void OnClick(GameObject over)
    {
        // Clicks are ignored while the game-over animation plays.
        if (m_eStat == eRunStatus.RETA)
            return;

        if (m_pJumpBtn == over)
        {        }
        else if(m_pStopBtn == over)
        {
            // Pausing freezes the pools, stops the Update work, opens the pause box, pauses both
            // music sources and freezes the runner animation; restart resumes the run.
            LockBackKey();
            ObjectPause(true);
            m_IsStop = true;
            MiniGamePauseBoxUI pUI = UiMgr.ins.Get(eUI.MiniGamePauseBoxUI) as MiniGamePauseBoxUI;
            m_logStop += 1;
            pUI.UpdateContents();
            // Both sources are paused, since either the stage track or the boost track may be
            // playing.
            AudioSource audio = m_pFW.GetBgSoundDummy().GetComponent<AudioSource>();
            if (audio == null)
            {
            }
            else
            {
                audio.Pause();
            }
            audio = m_pBoostBGM.GetComponent<AudioSource>();
            if (audio == null)
            {
            }
            else
            {
                audio.Pause();
            }
            pUI.SetVisible(true);
            FrameStop(Find.FindChildComponentSprite(m_pPlayer, "dog"));

        }
        else if(m_pScreenBtn == over)
        {
            //튜토리얼 종료 사인 및 밸런스 설정
            WebNetExtend webNet = m_pFW.GetWebNet();
            // Reports the tutorial as finished. The request carries the stored account id and
            // password and the final tutorial step.
            req_rungame_tuto_u_s packet = req_rungame_tuto_u_s.GetInstance();
            packet.m_pAccount = Preference.GetAccountId();
            packet.m_pPassword = Preference.GetAccountPw();
            packet.m_iTuto = (int)define.eTutoStep.NUM_OF_TUTOSTEP;
            
            webNet.Send_req_rungame_tuto_u_s(packet);
            //
            m_pStage_Exp.SetActive(false);
            // Then starts running the same way UpdateContents does for a player who has finished
            // the tutorial.
            SetSpeed(m_fBaseSpeed);
            m_pPlayer.GetComponent<ColliderCheck>().SetStage(this);
            PlayerStatus(run, 10);
            m_IsStop = false;
            ObjectPause(false);
        }

    }//end of OnClick

    protected override void OnVisible(bool Is)
    {}


    /// 점프/추락 처리
    public void Jump()
    {
        if (m_bJump)
        {
			// While ColliderCheck reports a trap, the arc is frozen: no time is added and no
			// movement is applied.
			if(ColliderCheck.ins.m_isTrap)
			{
				return;
			}
			
            m_fStreamSec += Time.deltaTime;

            // Upward speed is 600 - 5000 t², scaled by 2.6, and it turns downward at about t =
            // 0.35 s. From the ground, the runner peaks about 360 units up at that moment and
            // lands at t = 0.6 s, ignoring frame steps.
            m_fAcceleration = 600.0f - (m_fStreamSec * m_fStreamSec * 5000.0f);

            m_pPlayer.transform.localPosition += new Vector3(0, m_fAcceleration * 2.6f * Time.deltaTime, 0);

            // Landing snaps the runner to basePos, clears the spin and the jump count and returns
            // to the RUN form; a runner with no HP is ended here.
            if (m_pPlayer.transform.localPosition.y <= basePos.y)
            {
                    m_pPlayer.transform.localPosition = basePos;
                    m_pDog.transform.localRotation = new Quaternion();
                    m_fStreamSec = 0;
                    m_fAcceleration = 0;
                    m_bJump = false;
                    FormChange(eRunStatus.RUN);
                    m_iJumpCount = 0;
                if (m_iHP <= 0)
                    GameOver();
            }
        }//end of if

        // The JUMP2 form spins the sprite 15 degrees per frame. During the first 0.2 seconds of a
        // hit the rotation is held upright instead.
        if (m_eStat == eRunStatus.JUMP2)
        {
            if (m_bDamageable == false && m_fDamageable < 0.2)
            {
                m_pDog.transform.localRotation = new Quaternion();
            }
            else
                m_pDog.transform.Rotate(0, 0, -15);
        }

    }//end of Jump

	
    /// 오브젝트 일시정지기능
    public void restart()
    {
        // Undoes the pause from the stop button or ForceClickBackBtn. It unfreezes the pools,
        // restores the run animation rate that FrameStop set to 0, and resumes whichever source
        // m_ePlayingBg names.
        m_IsStop = false;
        ObjectPause(false);
        PlayerStatus(run, 10);
        if (m_ePlayingBg == Sound.eBg.boostStat)
        {
            AudioSource audio = m_pBoostBGM.GetComponent<AudioSource>();
            audio.Play();
        }
        else
        {
            AudioSource audio = m_pFW.GetBgSoundDummy().GetComponent<AudioSource>();
            audio.Play();
        }
    }
    public void FrameStop(UISprite sp)
    {
        UISpriteAnimation spA = sp.GetComponent<UISpriteAnimation>();
        // A rate of zero holds the current frame until PlayerStatus sets a new rate.
        spA.framesPerSecond = 0;
    }

    public void PlayerStatus(string status, int frame)
    {

        // For example, m_strCharacter boy1 with status _run_ gives the prefix boy1_run_.
        UISpriteAnimation spA = m_pDog.GetComponent<UISpriteAnimation>();
        spA.namePrefix = m_strCharacter + status;

        spA.framesPerSecond = frame;

    }

    public void ReduceHP()
    {
        // Drains m_profile.reduce every 1.5 seconds of m_fTickCount, then compares the new HP with
        // the value stored after the previous tick.
        if (m_fTickCount > m_fTime + 1.5f)
        {
            m_iHP -= m_profile.reduce;
            m_fTime = m_fTickCount;
            m_logReduceHP += m_profile.reduce;
            // The gauge shows HP as a fill from 0 to 1.
            m_pHPgauge.GetComponent<UISprite>().fillAmount = m_iHP / m_iMAXHP;
            if (m_iHP <= 0)
            {
                // A runner at 0 HP in RUN form is ended here; in the air, the landing in Jump ends
                // the run.
                if (m_eStat == eRunStatus.RUN)
                    GameOver();
            }
            else if (m_iHP == mCheckHP && !mCheckGetPotion)
            {
                GameOver();
                m_iHP = -2;
                m_IsCheatCheck = true;
                m_iDogId = 97;
            }
            else if (m_iHP > mCheckHP)
            {
                if (!mCheckGetPotion)
                {
                    m_iHP = -1;
                    m_IsCheatCheck = true;
                    m_iDogId = 98;
                }
				else if(mCheckGetPotion)
				{
					mCheckGetPotion = false;
				}
            }
            // The stored value is the baseline for the next tick; for example, 200 drained by 2
            // leaves 198 to compare against.
            mCheckHP = m_iHP;
            if (mCheckHP == -1)
            {
               GameOver();
            }
        }
    }
    

    public void SetHP(int HP)
    {
        // Sets current and maximum HP to the same value.
        m_iHP = HP;
        m_iMAXHP = HP;
    }

    public void GameOver()
    {
        Debug.Log("Gameover");
        // Ends the run. It locks the back key, stops the blink, shows the RETA animation, stops
        // scrolling and both music sources, freezes the pools, and disables the player collider so
        // no further collisions are reported.
        m_IsGameOver = true;
        LockBackKey();
        TweenAlphaEffect(false);
        FormChange(eRunStatus.RETA);
        SetSpeed(0);
        Sound pSound = m_pFW.GetSound();
        pSound.Stop(m_pFW.GetBgSoundDummy());
        pSound.Stop(m_pBoostBGM);
        // m_IsStop together with the RETA form make Update call GameOver_Progress on each frame.
        m_IsStop = true;
        ObjectPause(true);

        m_pPlayer.GetComponent<CircleCollider2D>().enabled = false;

        // Random.Range on ints excludes the upper bound, so the voice is m_finish_1 up to but
        // not including m_finish_9.
        int index = UnityEngine.Random.Range((int)Sound.eEffect.m_finish_1, (int)Sound.eEffect.m_finish_9);
        // The finish voice plays 0.5 seconds later through the delay sequence from m_pFW.
        DelaySequence seq = m_pFW.GetDelaySequence();
        seq.Add(0, 0.5f, null, null, delegate ()
        {
            pSound.Play((Sound.eEffect)index, m_pFW.GetEffectSoundDummy());
        });

    }//end of GameOver

    public void DogChoice(int iChoice)
    {
        // Values 1 to 6 pick a character key; any other value leaves m_strCharacter unchanged.
        int temp = iChoice;
        switch (temp)
        {
            case 1: m_strCharacter = "boy1";
                break;
            case 2: m_strCharacter = "boy2";
                break;
            case 3: m_strCharacter = "boy3";
                break;
            case 4: m_strCharacter = "girl1";
                break;
            case 5: m_strCharacter = "girl2";
                break;
            case 6: m_strCharacter = "girl3";
                break;
            default:
                break;
        }
    }

    public void MotionLoad()
    {
        string strPath = "UI/Atlas/";
        GameObject prefab = null;


        // Loads the atlas for the chosen character, for example UI/Atlas/minigame_motion_boy1, so
        // DogChoice must run first; the first frame shown is then boy1_run_01.
        prefab = ResMgr.Load<GameObject>(strPath + "minigame_motion_" + m_strCharacter);
        UIAtlas atlas = prefab.GetComponent<UIAtlas>();
        m_pDog.atlas = atlas;
        m_pDog.spriteName = m_strCharacter + "_run_01";
    }

    public void FormChange(eRunStatus eStat)
    {
        // Maps each state to its animation and frame rate (RUN 10, BOOST 8, JUMP and JUMP2 10,
        // RETA 20) and records the state; GAME_OVER and END_OF_STAT are only recorded.
        if (eStat == eRunStatus.RUN)
        {
            PlayerStatus(run, 10);
        }
        else if (eStat == eRunStatus.BOOST)
        {
            PlayerStatus(boost, 8);
        }
        else if (eStat == eRunStatus.JUMP || eStat == eRunStatus.JUMP2)
        {
            PlayerStatus(jump, 10);
        }
        else if (eStat == eRunStatus.RETA)
        {
            PlayerStatus(reta, 20);
        }

        m_eStat = eStat;
    }//end of FormChange

    public void SetSpeed(float speed)
    {
        // For example, the base speed -972 with m_profile.speed 1.1 gives -1069.2, which is
        // applied to the layers and, through Objectspeed, to every pooled object.
        m_fSpeed = speed * m_profile.speed;
        float local = speed * m_profile.speed;
        Objectspeed(local);
    }

    public float GetSpeed()
    {
        return m_fSpeed;
    }

    public List<MapData> MapDataLoad(string path)
    {
        // The text must hold rows/row elements, each with code, PosX and PosY children. int.Parse
        // and float.Parse throw on text they cannot read.
        TextAsset m_pMapTable = (TextAsset)ResMgr.Load(path);

        XmlDocument XmlData = new XmlDocument();
        XmlData.LoadXml(m_pMapTable.text);
        List<MapData> pList = new List<MapData>();
        XmlNodeList nodelist = XmlData.SelectNodes("rows/row");
        foreach (XmlNode child in nodelist)
        {

            MapData pData = new MapData();
            string strT = string.Empty;

            strT = child.SelectSingleNode("code").InnerText;
            pData.code = int.Parse(child.SelectSingleNode("code").InnerText);

            pData.PosX = float.Parse(child.SelectSingleNode("PosX").InnerText);
            pData.PosY = float.Parse(child.SelectSingleNode("PosY").InnerText);

            pList.Add(pData);

        }
        return pList;
    }//end of MapDataLoad

    public void ReadXmlData()
    {
        string strPath = "3D/MapData/MapData_";

        // Probes MapData_1 to MapData_99 and keeps each file that exists under its number, so gaps
        // are allowed. ObjectBatch requests indices 1 to 27, 40 to 56 and, in event mode, 90 to
        // 92, so those files must be present. Dictionary.Add throws if this runs twice on the same
        // instance.
        for (int i = 1; i <= 99; i++)
        {
            if ((TextAsset)ResMgr.Load(strPath + i) != null)
            {
                List<MapData> pList = MapDataLoad(strPath + i);
                m_tMapData.Add(i, pList);
            }
        }
        m_bMapDataLoad = true;
    }//end of ReadXmlData


    public void ObjectPause(bool stop)
    {
        // Sets the Stop flag on every pooled object, one pool after another; the same pools appear
        // in Objectspeed and RemoveCloneObj.
        for (int i = 0; i < m_pScoreList.Count; i++)
        {
            GameObject pobj = m_pScoreList[i];
            pobj.GetComponent<RunObjectMgr>().Stop = stop;
        }
        for(int i = 0; i < m_pMagnetList.Count; i++)
        {
            GameObject pobj = m_pMagnetList[i];
            pobj.GetComponent<RunObjectMgr>().Stop = stop;
        }
        for (int i = 0; i < m_pPotionList.Count; i++)
        {
            GameObject pobj = m_pPotionList[i];
            pobj.GetComponent<RunObjectMgr>().Stop = stop;
        }
        for (int i = 0; i < m_pCoinList.Count; i++)
        {
            GameObject pobj = m_pCoinList[i];
            pobj.GetComponent<RunObjectMgr>().Stop = stop;
        }
        for (int i = 0; i < m_pBoostList.Count; i++)
        {
            GameObject pobj = m_pBoostList[i];
            pobj.GetComponent<RunObjectMgr>().Stop = stop;
        }
        for (int i = 0; i < m_pObstacle_large.Count; i++)
        {
            GameObject pobj = m_pObstacle_large[i];
            pobj.GetComponent<RunObjectMgr>().Stop = stop;
        }
        for (int i = 0; i < m_pObstacle_s.Count; i++)
        {
            GameObject pobj = m_pObstacle_s[i];
            pobj.GetComponent<RunObjectMgr>().Stop = stop;
        }
        for (int i = 0; i < m_pObstacle_s2.Count; i++)
        {
            GameObject pobj = m_pObstacle_s2[i];
            pobj.GetComponent<RunObjectMgr>().Stop = stop;
        }
        for (int i = 0; i < m_pObstacle_Trap_S.Count; i++)
        {
            GameObject pobj = m_pObstacle_Trap_S[i];
            pobj.GetComponent<RunObjectMgr>().Stop = stop;
        }
        for (int i = 0; i < m_pObstacle_Trap_L.Count; i++)
        {
            GameObject pobj = m_pObstacle_Trap_L[i];
            pobj.GetComponent<RunObjectMgr>().Stop = stop;
        }
        for (int i = 0; i < m_pDropItemList.Count; i++)
        {
            GameObject pobj = m_pDropItemList[i];
            pobj.GetComponent<RunObjectMgr>().Stop = stop;
        }
        for (int i = 0; i < m_pEventObjList1.Count; i++)
        {
            GameObject pobj = m_pEventObjList1[i];
            pobj.GetComponent<RunObjectMgr>().Stop = stop;
        }
        for (int i = 0; i < m_pEventObjList2.Count; i++)
        {
            GameObject pobj = m_pEventObjList2[i];
            pobj.GetComponent<RunObjectMgr>().Stop = stop;
        }
        for (int i = 0; i < m_pEventObjList3.Count; i++)
        {
            GameObject pobj = m_pEventObjList3[i];
            pobj.GetComponent<RunObjectMgr>().Stop = stop;
        }
        for (int i = 0; i < m_pEventObjList4.Count; i++)
        {
            GameObject pobj = m_pEventObjList4[i];
            pobj.GetComponent<RunObjectMgr>().Stop = stop;
        }
        for (int i = 0; i < m_pEventObjList5.Count; i++)
        {
            GameObject pobj = m_pEventObjList5[i];
            pobj.GetComponent<RunObjectMgr>().Stop = stop;
        }
        for (int i = 0; i < m_pEventObjList6.Count; i++)
        {
            GameObject pobj = m_pEventObjList6[i];
            pobj.GetComponent<RunObjectMgr>().Stop = stop;
        }
        for (int i = 0; i < m_pEventObjList7.Count; i++)
        {
            GameObject pobj = m_pEventObjList7[i];
            pobj.GetComponent<RunObjectMgr>().Stop = stop;
        }
        for (int i = 0; i < m_pEventObjList8.Count; i++)
        {
            GameObject pobj = m_pEventObjList8[i];
            pobj.GetComponent<RunObjectMgr>().Stop = stop;
        }
        for (int i = 0; i < m_pEventObjList9.Count; i++)
        {
            GameObject pobj = m_pEventObjList9[i];
            pobj.GetComponent<RunObjectMgr>().Stop = stop;
        }
    }

    public void Objectspeed(float speed)
    {
        // Pushes the same signed speed to every pooled object, so items and obstacles scroll in
        // step with the road.
        for (int i = 0; i < m_pScoreList.Count; i++)
        {
            GameObject pobj = m_pScoreList[i];
            pobj.GetComponent<RunObjectMgr>().SetSpeed = speed;
        }
        for (int i = 0; i < m_pMagnetList.Count; i++)
        {
            GameObject pobj = m_pMagnetList[i];
            pobj.GetComponent<RunObjectMgr>().SetSpeed = speed;
        }
        for (int i = 0; i < m_pPotionList.Count; i++)
        {
            GameObject pobj = m_pPotionList[i];
            pobj.GetComponent<RunObjectMgr>().SetSpeed = speed;
        }
        for (int i = 0; i < m_pCoinList.Count; i++)
        {
            GameObject pobj = m_pCoinList[i];
            pobj.GetComponent<RunObjectMgr>().SetSpeed = speed;
        }
        for (int i = 0; i < m_pBoostList.Count; i++)
        {
            GameObject pobj = m_pBoostList[i];
            pobj.GetComponent<RunObjectMgr>().SetSpeed = speed;
        }
        for (int i = 0; i < m_pObstacle_large.Count; i++)
        {
            GameObject pobj = m_pObstacle_large[i];
            m_pObstacle_large[i].GetComponent<RunObjectMgr>().SetSpeed = speed;
        }
        for (int i = 0; i < m_pObstacle_s.Count; i++)
        {
            GameObject pobj = m_pObstacle_s[i];
            m_pObstacle_s[i].GetComponent<RunObjectMgr>().SetSpeed = speed;
        }
        for (int i = 0; i < m_pObstacle_s2.Count; i++)
        {
            GameObject pobj = m_pObstacle_s2[i];
            m_pObstacle_s2[i].GetComponent<RunObjectMgr>().SetSpeed = speed;
        }
        for (int i = 0; i < m_pObstacle_Trap_S.Count; i++)
        {
            GameObject pobj = m_pObstacle_Trap_S[i];
            m_pObstacle_Trap_S[i].GetComponent<RunObjectMgr>().SetSpeed = speed;
        }
        for (int i = 0; i < m_pObstacle_Trap_L.Count; i++)
        {
            GameObject pobj = m_pObstacle_Trap_L[i];
            m_pObstacle_Trap_L[i].GetComponent<RunObjectMgr>().SetSpeed = speed;
        }
        for (int i = 0; i < m_pDropItemList.Count; i++)
        {
            GameObject pobj = m_pDropItemList[i];
            pobj.GetComponent<RunObjectMgr>().SetSpeed = speed;
        }
        for (int i = 0; i < m_pEventObjList1.Count; i++)
        {
            GameObject pobj = m_pEventObjList1[i];
            pobj.GetComponent<RunObjectMgr>().SetSpeed = speed;
        }
        for (int i = 0; i < m_pEventObjList2.Count; i++)
        {
            GameObject pobj = m_pEventObjList2[i];
            pobj.GetComponent<RunObjectMgr>().SetSpeed = speed;
        }
        for (int i = 0; i < m_pEventObjList3.Count; i++)
        {
            GameObject pobj = m_pEventObjList3[i];
            pobj.GetComponent<RunObjectMgr>().SetSpeed = speed;
        }
        for (int i = 0; i < m_pEventObjList4.Count; i++)
        {
            GameObject pobj = m_pEventObjList4[i];
            pobj.GetComponent<RunObjectMgr>().SetSpeed = speed;
        }
        for (int i = 0; i < m_pEventObjList5.Count; i++)
        {
            GameObject pobj = m_pEventObjList5[i];
            pobj.GetComponent<RunObjectMgr>().SetSpeed = speed;
        }
        for (int i = 0; i < m_pEventObjList6.Count; i++)
        {
            GameObject pobj = m_pEventObjList6[i];
            pobj.GetComponent<RunObjectMgr>().SetSpeed = speed;
        }
        for (int i = 0; i < m_pEventObjList7.Count; i++)
        {
            GameObject pobj = m_pEventObjList7[i];
            pobj.GetComponent<RunObjectMgr>().SetSpeed = speed;
        }
        for (int i = 0; i < m_pEventObjList8.Count; i++)
        {
            GameObject pobj = m_pEventObjList8[i];
            pobj.GetComponent<RunObjectMgr>().SetSpeed = speed;
        }
        for (int i = 0; i < m_pEventObjList9.Count; i++)
        {
            GameObject pobj = m_pEventObjList9[i];
            pobj.GetComponent<RunObjectMgr>().SetSpeed = speed;
        }
    }


    public void FeverTime()
    {
        if (m_bFeverTime)
        {
            // The BOOST animation is reapplied on every frame of boost, so no other form sticks
            // while boost lasts.
            FormChange(eRunStatus.BOOST);

            // Boost ends when m_fFeverTime passes m_profile.boost_time or HP runs out. With
            // boost_time 5, a booster lasts just over 5 seconds and a super booster, starting at
            // -1, just over 6.
            if (m_fFeverTime > m_profile.boost_time || m_iHP <= 0)
            {
                m_bFeverTime = false;
                m_fFeverTime = 0;
                FormChange(eRunStatus.RUN);
                SetSpeed(m_fBaseSpeed);
                m_pBooster.SetActive(false);
                m_pPlayer.GetComponent<ColliderCheck>().Fever = false;
                // Ending boost enters step 3 of the hit sequence with damage off, which gives the
                // usual blink and about 3 seconds without hits.
                m_idamageStep = 3;
                m_bDamageable = false;
                m_fDamageable = 0;
                Sound pSound = m_pFW.GetSound();
                // Returns to the m_eStage track, because CheckSound leaves the music alone while
                // boost music is current.
                switch (m_eStage)
                {
                    case eStage.STAGE1:
                        if (pSound.GetPlayingBg() != Sound.eBg.Stage_1bgm)
                        {
                            pSound.Play(Sound.eBg.Stage_1bgm, m_pFW.GetBgSoundDummy());
                            m_ePlayingBg = Sound.eBg.Stage_1bgm;
                        }
                        break;
                    case eStage.STAGE2:
                        if (pSound.GetPlayingBg() != Sound.eBg.Stage_2bgm)
                        {
                            pSound.Play(Sound.eBg.Stage_2bgm, m_pFW.GetBgSoundDummy());
                            m_ePlayingBg = Sound.eBg.Stage_2bgm;
                        }
                        break;
                    case eStage.STAGE3:
                        if (pSound.GetPlayingBg() != Sound.eBg.Stage_3bgm)
                        {
                            pSound.Play(Sound.eBg.Stage_3bgm, m_pFW.GetBgSoundDummy());
                            m_ePlayingBg = Sound.eBg.Stage_3bgm;
                        }
                        break;
                    default:
                        break;
                }

                if (m_pBoostBGM.activeSelf)
                {
                    pSound.Stop(m_pBoostBGM);
                }
            }
            else
            {
                m_fFeverTime += Time.deltaTime;

            }
        }
    }

    public void GetItem(RunObjectMgr.eObject Item)
    {
        // Score and event pickups give 100 points; every other pickup gives 10.
        switch (Item)
        {
            case RunObjectMgr.eObject.SCORE:
                AddScore(100);
                m_pFW.GetSound().Play(Sound.eEffect.getitem_score, m_pFW.GetEffectSoundDummy());
                m_logScore += 1;
                break;
            case RunObjectMgr.eObject.BOOSTER:
                AddScore(10);
                Sound pSound = m_pFW.GetSound();
                // A booster turns on the boost effect and the fever mode of ColliderCheck,
                // switches to boost music on its own source, restarts the boost timer and raises
                // the speed to m_fFeverSpeed.
                m_pBooster.SetActive(true);
                m_bFeverTime = true;
                m_pPlayer.GetComponent<ColliderCheck>().Fever = true;
                m_pFW.GetSound().Play(Sound.eEffect.getitem_boost, m_pBoostSound);
                // Boost music starts only if it is not already playing, so a second booster during
                // boost does not restart the track.
                if (m_pFW.GetSound().GetPlayingBg() != Sound.eBg.boostStat)
                {
                    if (!m_pBoostBGM.activeSelf)
                    {
                        m_pBoostBGM.SetActive(true);
                    }
                    m_pFW.GetSound().Play(Sound.eBg.boostStat, m_pBoostBGM);
                    pSound.Stop(m_pFW.GetBgSoundDummy());
                    m_ePlayingBg = Sound.eBg.boostStat;
                }
                m_fFeverTime = 0;
                m_eStat = eRunStatus.BOOST;
                SetSpeed(m_fFeverSpeed);
                m_logBooster += 1;
                break;
            case RunObjectMgr.eObject.POTION:
                FillHP();
                AddScore(10);
                m_pFW.GetSound().Play(Sound.eEffect.getitem_potion, m_pPotionSound);
                m_logPotion += 1;
                break;
            case RunObjectMgr.eObject.MAGNET:
                AddScore(10);
                m_bMagneticFieldActaution = true;
                m_fActautionTime = 0;
                m_pFW.GetSound().Play(Sound.eEffect.getitem_mag, m_pMagnetSound);
                m_logMagnet += 1;
                break;
            case RunObjectMgr.eObject.COIN:
                AddScore(10);
                AddCoin(1);
                m_pFW.GetSound().Play(Sound.eEffect.getitem_coin, m_pCoinSound);
                m_logCoin += 1;
                break;
            case RunObjectMgr.eObject.ITEM_NOMAL:
                AddScore(10);
                // Each drop group keeps only its latest pickup: ITEM_NOMAL to ITEM_DIA go to
                // m_eGetItem_1, and the rest go to m_eGetItem_2.
                m_eGetItem_1 = RunObjectMgr.eObject.ITEM_NOMAL;
                m_pFW.GetSound().Play(Sound.eEffect.getitem_granu, m_pDropItemSound);
                m_logItem += 1;
                break;
            case RunObjectMgr.eObject.ITEM_BRONZE:
                AddScore(10);
                m_eGetItem_1 = RunObjectMgr.eObject.ITEM_BRONZE;
                m_pFW.GetSound().Play(Sound.eEffect.getitem_granu, m_pDropItemSound);
                m_logItem += 1;
                break;
            case RunObjectMgr.eObject.ITEM_SILVER:
                AddScore(10);
                m_eGetItem_1 = RunObjectMgr.eObject.ITEM_SILVER;
                m_pFW.GetSound().Play(Sound.eEffect.getitem_granu, m_pDropItemSound);
                m_logItem += 1;
                break;
            case RunObjectMgr.eObject.ITEM_GOLD:
                AddScore(10);
                m_eGetItem_1 = RunObjectMgr.eObject.ITEM_GOLD;
                m_pFW.GetSound().Play(Sound.eEffect.getitem_granu, m_pDropItemSound);
                break;
            case RunObjectMgr.eObject.ITEM_DIA:
                AddScore(10);
                m_eGetItem_1 = RunObjectMgr.eObject.ITEM_DIA;
                m_pFW.GetSound().Play(Sound.eEffect.getitem_granu, m_pDropItemSound);
                m_logItem += 1;
                break;
            case RunObjectMgr.eObject.ITEM_RECO_1:
                AddScore(10);
                m_eGetItem_2 = RunObjectMgr.eObject.ITEM_RECO_1;
                m_pFW.GetSound().Play(Sound.eEffect.getitem_granu, m_pDropItemSound);
                m_logItem += 1;
                break;
            case RunObjectMgr.eObject.ITEM_RECO_2:
                AddScore(10);
                m_eGetItem_2 = RunObjectMgr.eObject.ITEM_RECO_2;
                m_pFW.GetSound().Play(Sound.eEffect.getitem_granu, m_pDropItemSound);
                m_logItem += 1;
                break;
            case RunObjectMgr.eObject.ITEM_RECO_3:
                AddScore(10);
                m_eGetItem_2 = RunObjectMgr.eObject.ITEM_RECO_3;
                m_pFW.GetSound().Play(Sound.eEffect.getitem_granu, m_pDropItemSound);
                m_logItem += 1;
                break;
            case RunObjectMgr.eObject.ITEM_RECO_4:
                AddScore(10);
                m_eGetItem_2 = RunObjectMgr.eObject.ITEM_RECO_4;
                m_pFW.GetSound().Play(Sound.eEffect.getitem_granu, m_pDropItemSound);
                m_logItem += 1;
                break;
            case RunObjectMgr.eObject.ITEM_JUMP_1:
                AddScore(10);
                m_eGetItem_2 = RunObjectMgr.eObject.ITEM_JUMP_1;
                m_pFW.GetSound().Play(Sound.eEffect.getitem_granu, m_pDropItemSound);
                m_logItem += 1;
                break;
            case RunObjectMgr.eObject.ITEM_JUMP_2:
                AddScore(10);
                m_eGetItem_2 = RunObjectMgr.eObject.ITEM_JUMP_2;
                m_pFW.GetSound().Play(Sound.eEffect.getitem_granu, m_pDropItemSound);
                m_logItem += 1;
                break;
            case RunObjectMgr.eObject.ITEM_JUMP_3:
                AddScore(10);
                m_eGetItem_2 = RunObjectMgr.eObject.ITEM_JUMP_3;
                m_pFW.GetSound().Play(Sound.eEffect.getitem_granu, m_pDropItemSound);
                m_logItem += 1;
                break;
            case RunObjectMgr.eObject.ITEM_JUMP_4:
                AddScore(10);
                m_eGetItem_2 = RunObjectMgr.eObject.ITEM_JUMP_4;
                m_pFW.GetSound().Play(Sound.eEffect.getitem_granu, m_pDropItemSound);
                m_logItem += 1;
                break;
            case RunObjectMgr.eObject.ITEM_HAPPY:
                AddScore(10);
                m_eGetItem_2 = RunObjectMgr.eObject.ITEM_HAPPY;
                m_pFW.GetSound().Play(Sound.eEffect.getitem_granu, m_pDropItemSound);
                m_logItem += 1;
                break;
            case RunObjectMgr.eObject.ITEM_NUTRI:
                AddScore(10);
                m_eGetItem_2 = RunObjectMgr.eObject.ITEM_NUTRI;
                m_pFW.GetSound().Play(Sound.eEffect.getitem_granu, m_pDropItemSound);
                m_logItem += 1;
                break;
            case RunObjectMgr.eObject.DOUBLE_POTION:
                // Heals twice the potion value, through FillHP2.
                FillHP2();
                AddScore(10);
                m_pFW.GetSound().Play(Sound.eEffect.getitem_doublepotion, m_pDropItemSound);
                m_logPotion += 1;
                break;
            case RunObjectMgr.eObject.SUPERBOOSTER:
                AddScore(10);
                Sound Ssound = m_pFW.GetSound();
                m_pBooster.SetActive(true);
                m_bFeverTime = true;
                m_pPlayer.GetComponent<ColliderCheck>().Fever = true;
                m_pFW.GetSound().Play(Sound.eEffect.getitem_superboost, m_pDropItemSound);
                if (Ssound.GetPlayingBg() != Sound.eBg.boostStat)
                {
                    if (!m_pBoostBGM.activeSelf)
                    {
                        m_pBoostBGM.SetActive(true);
                    }
                    Ssound.Play(Sound.eBg.boostStat, m_pBoostBGM);
                    Ssound.Stop(m_pFW.GetBgSoundDummy());
                    m_ePlayingBg = Sound.eBg.boostStat;
                }
                m_eStat = eRunStatus.BOOST;
                SetSpeed(m_fFeverSpeed); 
                // A super booster also turns on the magnet and adds one second of boost by
                // starting m_fFeverTime at -1.
                m_bMagneticFieldActaution = true;
                m_fActautionTime = 0;
                m_fFeverTime = -1;
                m_logBooster += 1;
                break;
            case RunObjectMgr.eObject.EVENT_OBJ1:
                AddScore(100);
                m_pFW.GetSound().Play(Sound.eEffect.getitem_score, m_pEventObj1Sound);
                m_logScore += 1;
                break;
            case RunObjectMgr.eObject.EVENT_OBJ2:
                AddScore(100);
                m_pFW.GetSound().Play(Sound.eEffect.getitem_score, m_pEventObj2Sound);
                m_logScore += 1;
                break;
            case RunObjectMgr.eObject.EVENT_OBJ3:
                AddScore(100);
                m_pFW.GetSound().Play(Sound.eEffect.getitem_score, m_pEventObj3Sound);
                m_logScore += 1;
                break;
            case RunObjectMgr.eObject.EVENT_OBJ4:
                AddScore(100);
                m_pFW.GetSound().Play(Sound.eEffect.getitem_score, m_pEventObj4Sound);
                m_logScore += 1;
                break;
            case RunObjectMgr.eObject.EVENT_OBJ5:
                AddScore(100);
                m_pFW.GetSound().Play(Sound.eEffect.getitem_score, m_pEventObj5Sound);
                m_logScore += 1;
                break;
            case RunObjectMgr.eObject.EVENT_OBJ6:
                AddScore(100);
                m_pFW.GetSound().Play(Sound.eEffect.getitem_score, m_pEventObj6Sound);
                m_logScore += 1;
                break;
            case RunObjectMgr.eObject.EVENT_OBJ7:
                AddScore(100);
                m_pFW.GetSound().Play(Sound.eEffect.getitem_score, m_pEventObj7Sound);
                m_logScore += 1;
                break;
            case RunObjectMgr.eObject.EVENT_OBJ8:
                AddScore(100);
                m_pFW.GetSound().Play(Sound.eEffect.getitem_score, m_pEventObj8Sound);
                m_logScore += 1;
                break;
            case RunObjectMgr.eObject.EVENT_OBJ9:
                AddScore(100);
                m_pFW.GetSound().Play(Sound.eEffect.getitem_score, m_pEventObj9Sound);
                m_logScore += 1;
                break;
            default:
                break;
        }//end of swicth
    }//end of GetItem

    public void AddScore(int score)
    {
        // mScoreCnt grows by 10 for a 100-point pickup and by 1 otherwise, so getRealScore
        // (mScoreCnt × 2) counts 20 for 100 points and 2 for 10, a fifth of m_iScore while only
        // those amounts are added.
        m_iScore += score;
        m_pScorelbl.text = Func.GetCommaNumber(m_iScore);
        if (score == 100)
            mScoreCnt += 10;
        else
            mScoreCnt += 1;
    }

    public void AddCoin(int coin)
    {
        m_iCoin += coin;
        m_pCoinlbl.text = Func.GetCommaNumber(m_iCoin);

        // Adds one per call whatever the amount, so getRealCoin counts 16 per call.
        mHeartCnt += 1;
    }

    public void FillHP()
    {
		// Marks the potion so the next ReduceHP tick accepts the HP rise.
		mCheckGetPotion = true;
		float fPrevHP = m_iHP;
        m_iHP += m_profile.potion_value;
		// Logs only the HP actually restored. With HP 150, maximum 200 and potion 80, it logs 50
		// and caps HP at 200; from HP 100, the same potion logs 80.
		if(m_iHP >= m_iMAXHP)
		{
			m_logRecoveryHP += m_iMAXHP - fPrevHP;
		}
		else
		{
			m_logRecoveryHP += m_profile.potion_value;
		}
        m_iHP = m_iHP > m_iMAXHP ? m_iMAXHP : m_iHP;
        float value = m_iHP / m_iMAXHP;
        m_pHPgauge.GetComponent<UISprite>().fillAmount = value;
    }

    public void FillHP2()
    {
		mCheckGetPotion = true;
		float fPrevHP = m_iHP;
        // Same as FillHP, with twice m_profile.potion_value.
        m_iHP += m_profile.potion_value * 2;
		if(m_iHP >= m_iMAXHP)
		{
			m_logRecoveryHP += m_iMAXHP - fPrevHP;
		}
		else
		{
			m_logRecoveryHP += m_profile.potion_value * 2;
		}
        m_iHP = m_iHP > m_iMAXHP ? m_iMAXHP : m_iHP;
        float value = m_iHP / m_iMAXHP;
        m_pHPgauge.GetComponent<UISprite>().fillAmount = value;
    }

    public void ObjectLoad()
    {
        // InitObject and VisibleEffect clone what is loaded here, so this must run before them.
        string Path = "UI/RunGameObj/";

        cMagnet = ResMgr.Load<GameObject>(Path + Magnet);
        cBooster = ResMgr.Load<GameObject>(Path + Booster);
        cPotion = ResMgr.Load<GameObject>(Path + Potion);
        cScore = ResMgr.Load<GameObject>(Path + Score);
        cOBS_L = ResMgr.Load<GameObject>(Path + OBS_L);
        cOBS_S = ResMgr.Load<GameObject>(Path + OBS_S);
        cOBS_S2 = ResMgr.Load<GameObject>(Path + OBS_S2);
        cOBS_TRAP_S = ResMgr.Load<GameObject>(Path + OBS_TRAP_S);
        cOBS_TRAP_L = ResMgr.Load<GameObject>(Path + OBS_TRAP_L);
        cEffect = ResMgr.Load<GameObject>(Path + Effect);
        cCoin = ResMgr.Load<GameObject>(Path + Coin);
        cEventObj1 = ResMgr.Load<GameObject>(Path + EventObj1);
		cEventObj2 = ResMgr.Load<GameObject>(Path + EventObj2);
		cEventObj3 = ResMgr.Load<GameObject>(Path + EventObj3);
		cEventObj4 = ResMgr.Load<GameObject>(Path + EventObj4);
		cEventObj5 = ResMgr.Load<GameObject>(Path + EventObj5);
		cEventObj6 = ResMgr.Load<GameObject>(Path + EventObj6);
		cEventObj7 = ResMgr.Load<GameObject>(Path + EventObj7);
		cEventObj8 = ResMgr.Load<GameObject>(Path + EventObj8);
		cEventObj9 = ResMgr.Load<GameObject>(Path + EventObj9);
    }//end of ObjectLoad

    public void InitObject()
    {

        GameObject Item = null;
		
        // Pool sizes: 200 score items; 6 each of booster, magnet and potion; 20 of each of the
        // three obstacle kinds; 5 of each trap; 100 coins; 170 each of event objects 1 to 3; 80
        // each of 4 to 9; and one each of DropItem_1 to DropItem_17.
        for (int i = 0; i < 200; i++)
        {
            // Each clone is linked through LinkObject and parked inactive at x 2000 under its
            // parent. The first child of a score item starts hidden until HideObject shows it.
            Item = Instantiate(cScore, Vector3.zero, Quaternion.identity);
            Item.transform.localScale = new Vector3(0.0018f, 0.0018f, 0.0018f);
            Item.transform.parent = m_trItem;
            Item.transform.localPosition = new Vector3(2000, 0, 0);
            Item.GetComponent<RunObjectMgr>().LinkObject();
            Item.SetActive(false);
            Item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            Item.transform.GetChild(0).gameObject.SetActive(false);
            m_pScoreList.Add(Item);
            m_pItemAllList.Add(Item);
        }

        for (int i = 0; i < 6; i++)
        {
            Item = Instantiate(cBooster, Vector3.zero, Quaternion.identity);
            Item.transform.localScale = new Vector3(0.0018f, 0.0018f, 0.0018f);
            Item.transform.parent = m_trItem;
            Item.transform.localPosition = new Vector3(2000, 0, 0);
            Item.GetComponent<RunObjectMgr>().LinkObject();
            Item.SetActive(false);
            Item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            m_pBoostList.Add(Item);
            m_pItemAllList.Add(Item);
        }

        for (int i = 0; i < 6; i++)
        {
            Item = Instantiate(cMagnet, Vector3.zero, Quaternion.identity);
            Item.transform.localScale = new Vector3(0.0018f, 0.0018f, 0.0018f);
            Item.transform.parent = m_trItem;
            Item.transform.localPosition = new Vector3(2000, 0, 0);
            Item.GetComponent<RunObjectMgr>().LinkObject();
            Item.SetActive(false);
            Item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            m_pMagnetList.Add(Item);
            m_pItemAllList.Add(Item);
        }

        for (int i = 0; i < 6; i++)
        {
            Item = Instantiate(cPotion, Vector3.zero, Quaternion.identity);
            Item.transform.localScale = new Vector3(0.0018f, 0.0018f, 0.0018f);
            Item.transform.parent = m_trItem;
            Item.transform.localPosition = new Vector3(2000, 0, 0);
            Item.GetComponent<RunObjectMgr>().LinkObject();
            Item.SetActive(false);
            Item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            m_pPotionList.Add(Item);
            m_pItemAllList.Add(Item);
        }

        // Obstacles go under the obstacle parent and into m_pObsAllList. HideObject reads children
        // 0 and 1 of each, so every obstacle and trap prefab needs at least two children.
        for (int i = 0; i < 20; i++)
        {
            Item = Instantiate(cOBS_L, Vector3.zero, Quaternion.identity);
            Item.transform.localScale = new Vector3(0.0016f, 0.0016f, 0.0018f);
            Item.transform.parent = m_trObstacle;
            Item.transform.localPosition = new Vector3(2000, -240, 0);
            Item.GetComponent<RunObjectMgr>().LinkObject();
            Item.SetActive(false);
            Item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            m_pObstacle_large.Add(Item);
            m_pObsAllList.Add(Item);
        }

        for (int i = 0; i < 20; i++)
        {
            Item = Instantiate(cOBS_S, Vector3.zero, Quaternion.identity);
            Item.transform.localScale = new Vector3(0.0016f, 0.0018f, 0.0018f);
            Item.transform.parent = m_trObstacle;
            Item.transform.localPosition = new Vector3(2000, -360, 0);
            Item.GetComponent<RunObjectMgr>().LinkObject();
            Item.SetActive(false);
            Item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            m_pObstacle_s.Add(Item);
            m_pObsAllList.Add(Item);
        }

        for (int i = 0; i < 20; i++)
        {
            Item = Instantiate(cOBS_S2, Vector3.zero, Quaternion.identity);
            Item.transform.localScale = new Vector3(0.0016f, 0.0018f, 0.0018f);
            Item.transform.parent = m_trObstacle;
            Item.transform.localPosition = new Vector3(2000, -370, 0);
            Item.GetComponent<RunObjectMgr>().LinkObject();
            Item.SetActive(false);
            Item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            m_pObstacle_s2.Add(Item);
            m_pObsAllList.Add(Item);
        }

        for (int i = 0; i < 5; i++)
        {
            Item = Instantiate(cOBS_TRAP_S, Vector3.zero, Quaternion.identity);
            Item.transform.localScale = new Vector3(0.0016f, 0.0018f, 0.0018f);
            Item.transform.parent = m_trObstacle;
            Item.transform.localPosition = new Vector3(2000, -370, 0);
            Item.GetComponent<RunObjectMgr>().LinkObject();
            Item.SetActive(false);
            Item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            m_pObstacle_Trap_S.Add(Item);
            m_pObsAllList.Add(Item);
        }

        for (int i = 0; i < 5; i++)
        {
            Item = Instantiate(cOBS_TRAP_L, Vector3.zero, Quaternion.identity);
            Item.transform.localScale = new Vector3(0.0016f, 0.0018f, 0.0018f);
            Item.transform.parent = m_trObstacle;
            Item.transform.localPosition = new Vector3(2000, -370, 0);
            Item.GetComponent<RunObjectMgr>().LinkObject();
            Item.SetActive(false);
            Item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            m_pObstacle_Trap_L.Add(Item);
            m_pObsAllList.Add(Item);
        }

        for (int i = 0; i < 100; i++)
        {
            Item = Instantiate(cCoin, Vector3.zero, Quaternion.identity);
            Item.transform.localScale = new Vector3(0.0018f, 0.0018f, 0.0018f);
            Item.transform.parent = m_trItem;
            Item.transform.localPosition = new Vector3(2000, 0, 0);
            Item.GetComponent<RunObjectMgr>().LinkObject();
            Item.SetActive(false);
            Item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            m_pCoinList.Add(Item);
            m_pItemAllList.Add(Item);
        }

        for (int i = 0; i < 170; i++)
        {
            Item = Instantiate(cEventObj1, Vector3.zero, Quaternion.identity);
            Item.transform.localScale = new Vector3(0.0018f, 0.0018f, 0.0018f);
            Item.transform.parent = m_trItem;
            Item.transform.localPosition = new Vector3(2000, 0, 0);
            Item.GetComponent<RunObjectMgr>().LinkObject();
            Item.SetActive(false);
            Item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            m_pEventObjList1.Add(Item);
            m_pItemAllList.Add(Item);
        }

		for (int i = 0; i < 170; i++)
        {
            Item = Instantiate(cEventObj2, Vector3.zero, Quaternion.identity);
            Item.transform.localScale = new Vector3(0.0018f, 0.0018f, 0.0018f);
            Item.transform.parent = m_trItem;
            Item.transform.localPosition = new Vector3(2000, 0, 0);
            Item.GetComponent<RunObjectMgr>().LinkObject();
            Item.SetActive(false);
            Item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            m_pEventObjList2.Add(Item);
            m_pItemAllList.Add(Item);
        }

		for (int i = 0; i < 170; i++)
        {
            Item = Instantiate(cEventObj3, Vector3.zero, Quaternion.identity);
            Item.transform.localScale = new Vector3(0.0018f, 0.0018f, 0.0018f);
            Item.transform.parent = m_trItem;
            Item.transform.localPosition = new Vector3(2000, 0, 0);
            Item.GetComponent<RunObjectMgr>().LinkObject();
            Item.SetActive(false);
            m_pEventObjList3.Add(Item);
            m_pItemAllList.Add(Item);
        }

		for (int i = 0; i < 80; i++)
        {
            Item = Instantiate(cEventObj4, Vector3.zero, Quaternion.identity);
            Item.transform.localScale = new Vector3(0.0018f, 0.0018f, 0.0018f);
            Item.transform.parent = m_trItem;
            Item.transform.localPosition = new Vector3(2000, 0, 0);
            Item.GetComponent<RunObjectMgr>().LinkObject();
            Item.SetActive(false);
            Item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            m_pEventObjList4.Add(Item);
            m_pItemAllList.Add(Item);
        }

		for (int i = 0; i < 80; i++)
        {
            Item = Instantiate(cEventObj5, Vector3.zero, Quaternion.identity);
            Item.transform.localScale = new Vector3(0.0018f, 0.0018f, 0.0018f);
            Item.transform.parent = m_trItem;
            Item.transform.localPosition = new Vector3(2000, 0, 0);
            Item.GetComponent<RunObjectMgr>().LinkObject();
            Item.SetActive(false);
            Item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            m_pEventObjList5.Add(Item);
            m_pItemAllList.Add(Item);
        }

		for (int i = 0; i < 80; i++)
        {
            Item = Instantiate(cEventObj6, Vector3.zero, Quaternion.identity);
            Item.transform.localScale = new Vector3(0.0018f, 0.0018f, 0.0018f);
            Item.transform.parent = m_trItem;
            Item.transform.localPosition = new Vector3(2000, 0, 0);
            Item.GetComponent<RunObjectMgr>().LinkObject();
            Item.SetActive(false);
            m_pEventObjList6.Add(Item);
            m_pItemAllList.Add(Item);
        }

		for (int i = 0; i < 80; i++)
        {
            Item = Instantiate(cEventObj7, Vector3.zero, Quaternion.identity);
            Item.transform.localScale = new Vector3(0.0018f, 0.0018f, 0.0018f);
            Item.transform.parent = m_trItem;
            Item.transform.localPosition = new Vector3(2000, 0, 0);
            Item.GetComponent<RunObjectMgr>().LinkObject();
            Item.SetActive(false);
            Item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            m_pEventObjList7.Add(Item);
            m_pItemAllList.Add(Item);
        }

		for (int i = 0; i < 80; i++)
        {
            Item = Instantiate(cEventObj8, Vector3.zero, Quaternion.identity);
            Item.transform.localScale = new Vector3(0.0018f, 0.0018f, 0.0018f);
            Item.transform.parent = m_trItem;
            Item.transform.localPosition = new Vector3(2000, 0, 0);
            Item.GetComponent<RunObjectMgr>().LinkObject();
            Item.SetActive(false);
            Item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            m_pEventObjList8.Add(Item);
            m_pItemAllList.Add(Item);
        }

		for (int i = 0; i < 80; i++)
        {
            Item = Instantiate(cEventObj9, Vector3.zero, Quaternion.identity);
            Item.transform.localScale = new Vector3(0.0018f, 0.0018f, 0.0018f);
            Item.transform.parent = m_trItem;
            Item.transform.localPosition = new Vector3(2000, 0, 0);
            Item.GetComponent<RunObjectMgr>().LinkObject();
            Item.SetActive(false);
            Item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            m_pEventObjList9.Add(Item);
            m_pItemAllList.Add(Item);
        }

        // Loads DropItem_1 to DropItem_17, one clone each, at scale 1.2; ResetObjectDrop finds
        // them by their RunObjectMgr ID.
        for (int i = 1; i < 18; i++)
        {
            GameObject pRes = ResMgr.Load<GameObject>("UI/RunGameObj/DropItem_" + i);
            Item = Instantiate(pRes, Vector3.zero, Quaternion.identity);
            Item.transform.localScale = new Vector3(0.0018f, 0.0018f, 0.0018f);
            Item.transform.parent = m_trItem;
            Item.transform.localPosition = new Vector3(2000, 0, 0);
            Item.GetComponent<RunObjectMgr>().LinkObject();
            Item.SetActive(false);
            Item.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            m_pDropItemList.Add(Item);
            m_pItemAllList.Add(Item);
        }
    }//end of InitObject

    public IEnumerator ObjectBatch()
    {
        yield return new WaitForEndOfFrame();

        int _index = 0;

        // Chunks 1, 2 and 3 open the run, counts 8, 20 and 36 use the rolled drop-item chunks, and
        // every other count picks a random chunk.
        switch (m_iRecycleCount)
        {
            case 1:
                _index = 1;
                break;
            case 2:
                _index = 2;
                break;
            case 3:
                _index = 3;
                break;
            case 8: //드랍아이템 설정
                _index = ItemField1;
                break;
            case 20:
                _index = ItemField2;
                break;
            case 36:
                _index = ItemField3;
                break;

            default:
                // Random.Range on ints excludes the upper bound, so normal play picks 4 to 27.
                // With the event flag at 1 it picks 4 to 30 and maps 28, 29 and 30 to 90, 91 and
                // 92.
                int iFlag = res_rungame_event_date_s_u.GetInstance().m_iFlag;
                if (iFlag != 1)
                {
                    _index = UnityEngine.Random.Range(4, 28);
                }
                else
                {
                    _index = UnityEngine.Random.Range(4, 31);
                    if (_index == 28)
                    {
                        _index = 90;
                    }
                    else if (_index == 29)
                    {
                        _index = 91;
                    }
                    else if (_index == 30)
                    {
                        _index = 92;
                    }
                }
                break;
        }

        List<MapData> pList = new List<MapData>();
        // TryGetValue replaces pList with null when the index is absent, so every index chosen
        // above must have been loaded by ReadXmlData.
        m_tMapData.TryGetValue(_index, out pList);


        for (int i = 0; i < pList.Count; i++)
        {
            // Codes 1 to 8 and 26 to 36 select a pool; any other code is taken as a drop-item ID.
            switch (pList[i].code)
            {
                //score
                case 1: ResetObject(m_pScoreList, pList[i], true);
                    continue;
                //booster
                case 2: ResetObject(m_pBoostList, pList[i], true);
                    continue;
                //potion
                case 3: ResetObject(m_pPotionList, pList[i], true);
                    continue;
                //magnet
                case 4: ResetObject(m_pMagnetList, pList[i], true);
                    continue;
                //OBS_L
                case 5: ResetObject(m_pObstacle_large, pList[i], false);
                    continue;
                //OBS_S
                case 6: ResetObject(m_pObstacle_s, pList[i], false);
                    continue;
                case 7: ResetObject(m_pObstacle_s2, pList[i], false);
                    continue;
                case 8: ResetObject(m_pCoinList, pList[i], true);
                    continue;
                case 26: ResetObject(m_pEventObjList1, pList[i], true);
                    continue;
				case 27: ResetObject(m_pEventObjList2, pList[i], true);
                    continue;
				case 28: ResetObject(m_pEventObjList3, pList[i], true);
                    continue;
				case 29: ResetObject(m_pEventObjList4, pList[i], true);
                    continue;
				case 30: ResetObject(m_pEventObjList5, pList[i], true);
                    continue;
				case 31: ResetObject(m_pEventObjList6, pList[i], true);
                    continue;
				case 32: ResetObject(m_pEventObjList7, pList[i], true);
                    continue;
				case 33: ResetObject(m_pEventObjList8, pList[i], true);
                    continue;
				case 34: ResetObject(m_pEventObjList9, pList[i], true);
                    continue;
                case 35: ResetObject(m_pObstacle_Trap_S, pList[i], true);
                    continue;
                case 36: ResetObject(m_pObstacle_Trap_L, pList[i], true);
                    continue;
                default: ResetObjectDrop(pList[i].code, pList[i], true);
                    continue;
            }
        }

    }//end of ObjectBatch

    //오브젝트를 꺼내서 배치해주는 함수
    public void ResetObject(List<GameObject> pList, MapData pData, bool isItem)
    {
        // Takes the first inactive instance; when every instance is active, the placement is
        // dropped.
        for (int count = 0; count < pList.Count; count++)
        {
            if (pList[count].activeSelf)
                continue;

            pList[count].SetActive(true);
            // Hides the first child until HideObject sees the object within x 1200, resets its
            // step to 1, and places it 2220 units right of its map position, so PosX 300 lands at
            // x 2520.
            pList[count].GetComponent<Transform>().GetChild(0).gameObject.SetActive(false);
            pList[count].GetComponent<RunObjectMgr>().Step = 1;
            pList[count].transform.localPosition = new Vector3(pData.PosX + 2220, pData.PosY);
            break;
        }
    }

    public void HideObject()
    {
        // Items further right than x 1200 keep their first child hidden. From 1200 leftward that
        // child is shown, and the second child too when there are exactly two.
        if (m_pItemAllList.Count != 0)
        {
            for (int i = 0; i < m_pItemAllList.Count; i++)
            {
                if (m_pItemAllList[i].transform.localPosition.x > 1200)
                {
                    Transform child = m_pItemAllList[i].GetComponent<Transform>().GetChild(0);
                    child.gameObject.SetActive(false);
                }

                else if (m_pItemAllList[i].transform.localPosition.x <= 1200)
                {
                    Transform child = m_pItemAllList[i].GetComponent<Transform>().GetChild(0);
                    child.gameObject.SetActive(true);
                    if (m_pItemAllList[i].GetComponent<Transform>().GetChildCount() == 2)
                    {
                        child = m_pItemAllList[i].GetComponent<Transform>().GetChild(1);
                        child.gameObject.SetActive(true);
                    }
                }

                else if (m_pItemAllList[i].transform.localPosition.x >= -1300)
                {
                    Transform child = m_pItemAllList[i].GetComponent<Transform>().GetChild(0);
                    child.gameObject.SetActive(false);
                }

            }
        }

        if (m_pObsAllList.Count != 0)
        {
            for (int i = 0; i < m_pObsAllList.Count; i++)
            {
                GameObject Temp = m_pObsAllList[i];

                // Obstacles beyond x 1500 have both children hidden. Nearer in, child 0 is shown
                // while m_prvStage is STAGE1, and child 1 after a stage change.
                if (Temp.transform.localPosition.x > 1500)
                {
                    Transform child = Temp.GetComponent<Transform>().GetChild(0);
                    child.gameObject.SetActive(false);

                    child = Temp.GetComponent<Transform>().GetChild(1);
                    child.gameObject.SetActive(false);
                }

                else if (Temp.transform.localPosition.x <= 1500)
                {
                    if (m_prvStage == eStage.STAGE1)
                    {
                        Transform child = Temp.GetComponent<Transform>().GetChild(0);
                        child.gameObject.SetActive(true);
                    }

                    else if (m_prvStage != eStage.STAGE1)
                    {
                        Transform child = Temp.GetComponent<Transform>().GetChild(1);
                        child.gameObject.SetActive(true);
                    }
                }

                else if (Temp.transform.localPosition.x >= -1500)
                {
                    Transform child = Temp.GetComponent<Transform>().GetChild(0);
                    child.gameObject.SetActive(false);

                    child = Temp.GetComponent<Transform>().GetChild(1);
                    child.gameObject.SetActive(false);
                }
            }
        }
    }//end of HideObject

    public void ResetObjectDrop(int code, MapData pData, bool isItem)
    {
        // Finds the drop item whose RunObjectMgr ID equals the map code and places it 2220 units
        // right of the map position, as ResetObject does.
        for (int i = 0; i < m_pDropItemList.Count; i++)
        {
            var pScript = m_pDropItemList[i].GetComponent<RunObjectMgr>();
            if ((int)pScript.ID == code)
            {
                m_pDropItemList[i].SetActive(true);
                pScript.Step = 1;
                m_pDropItemList[i].transform.localPosition = new Vector3(pData.PosX + 2220, pData.PosY);
                break;
            }
        }
    }

    public void CollObs()
    {
        // DamagedStep begins the hit sequence on the next Update; the obstacle sound plays now.
        m_bDamageable = false;
        m_pFW.GetSound().Play(Sound.eEffect.colliderobs, m_pObstacleSound);

    }

    public void FeverCollObs()
    {
        // Plays the sound for hitting an obstacle during boost; no damage follows.
        m_pFW.GetSound().Play(Sound.eEffect.fever_object, m_pFeverObjSound);
    }

    public void VisibleEffect(Vector3 vec3)
    {
        GameObject pEffectObj = null;
        // Each call creates a new effect under the effect parent at the given local position,
        // scaled to 0.4; this method keeps no reference to it.
        pEffectObj = Instantiate(cEffect, Vector3.zero, Quaternion.identity);
        pEffectObj.transform.localScale = new Vector3(0.0018f, 0.0018f, 0.0018f);
        pEffectObj.transform.parent = m_trEffect;
        pEffectObj.transform.localPosition = vec3;
        pEffectObj.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
    }

    public bool Damageable
    {
        // Lets outside code start (false) or end (true) the hit sequence directly.
        set { m_bDamageable = value; }
        get { return m_bDamageable; }
    }
    public bool isDataLoad
    {
        set { m_bMapDataLoad = value; }
        get { return m_bMapDataLoad; }
    }

    public int getScore
    {
        get { return m_iScore; }
    }

    public int getRealScore
    {
        // getRealScore and getRealCoin are derived from the pickup counters, not from the
        // displayed totals.
        get { return mScoreCnt * 2 ; }
    }
	
	public int getRealCoin
	{
		get { return mHeartCnt * 16; }
	}

    public int getCoin
    {
        get { return m_iCoin; }
    }

    public int getDog
    {
        get { return m_iDogId; }
    }

    public bool isGameStop
    {
        get { return m_IsStop; }
    }

    public RunObjectMgr.eObject GetItem1
    {
        get { return m_eGetItem_1; }
    }

    public RunObjectMgr.eObject GetItem2
    {
        get { return m_eGetItem_2; }
    }

    /// 충돌시 감속 처리
    public void DamagedStep()
    {
        // No damage applies while damageable or during boost. m_fDamageable then counts the
        // seconds since the hit.
        if (m_bDamageable || m_bFeverTime)
            return;

        m_fDamageable += Time.deltaTime;
        switch (m_idamageStep)
        {
            case 1:
                // Logs the HP actually lost: HP 15 logs 15 and drops to -5, while HP 80 logs 20
                // and drops to 60.
                if (m_iHP <= 20) m_logReduceHP += m_iHP;
                else
                    m_logReduceHP += 20;
                
                m_IsColl = true;

                m_iHP -= 20;
                float value = m_iHP / m_iMAXHP;
                m_pHPgauge.GetComponent<UISprite>().fillAmount = value;

                // A hit the runner survives shows the damage overlay at half alpha and moves on to
                // the slowdown. A lethal hit goes to step 5 and sets m_IsGameOver, and the run
                // ends once the runner is on the ground in RUN form.
                if ((int)m_iHP > 0)
                {
                    m_pDamagedEffect.gameObject.SetActive(true);
                    m_pDamagedEffect.alpha = 0.5f;
                    m_idamageStep = 2;
                }
                else if ((int)m_iHP <= 0)
                {
                    m_pDamagedEffect.gameObject.SetActive(true);
                    m_pDamagedEffect.alpha = 0.5f;
                    m_idamageStep = 5;
                    m_IsGameOver = true;
                    
                }
                break;

            case 2:
                // For the first 0.2 seconds the damaged speed and animation are applied every
                // frame; after that the overlay is hidden.
                if (m_fDamageable < 0.2)
                {
                    SetSpeed(m_fDamagedSp);
                    PlayerStatus(damaged, 10);
                }
                else
                {
                    m_idamageStep = 3;
                    m_pDamagedEffect.gameObject.SetActive(false);
                }
                break;
            case 3:
                // Restores the animation of the current state and starts the blink.
                FormChange(m_eStat);
                TweenAlphaEffect(true);
                m_idamageStep = 4;
                break;

            case 4:

                // Three seconds after the hit, hits count again, the blink stops and the base
                // speed returns.
                if (m_fDamageable > 3)
                {
                    m_fDamageable = 0;
                    m_bDamageable = true;
                    TweenAlphaEffect(false);
                    SetSpeed(m_fBaseSpeed);
                    m_idamageStep = 1;
                }
                break;
            case 5:
                // After a lethal hit, the overlay is hidden once 0.2 seconds have passed; the
                // sequence stays in this step.
                if (m_fDamageable < 0.2)
                {
                }
                else
                {
                    m_pDamagedEffect.gameObject.SetActive(false);
                }

                break;
            default:
                break;
        }//end of switch

    }//end of DamagedStep

    public void TweenAlphaEffect(bool toogle)
    {
        // true rewinds the tween and leaves it running, so the runner blinks; false rewinds it and
        // disables it.
        if (toogle)
        {
            m_pTwAlpha.ResetToBeginning();
            m_pTwAlpha.PlayForward();
            m_pTwAlpha.enabled = true;
        }
        else
        {
            m_pTwAlpha.ResetToBeginning();
            m_pTwAlpha.PlayForward();
            m_pTwAlpha.enabled = false;
        }
    }

    /// 게임오버시 클론 리스트 싹 갈아엎기
    public void RemoveCloneObj()
    {
        //Destroy all the child object from ParentObject
        for (int i = 0; i < m_pItemAllList.Count; i++)
        {
            // Destroys the pooled objects and empties every list. The per-kind lists hold the same
            // instances as the two combined lists, so all lists end empty and InitObject can build
            // the pools again.
            Destroy(m_pItemAllList[i]);
        }
        m_pItemAllList.Clear();

        for (int i = 0; i < m_pObsAllList.Count; i++)
        {
            Destroy(m_pObsAllList[i]);
        }
        m_pObsAllList.Clear();



        foreach (GameObject transform in m_pScoreList)
        {
            Destroy(transform);
        }
        m_pScoreList.Clear();

        foreach (GameObject transform in m_pMagnetList)
        {
            Destroy(transform);
        }
        m_pMagnetList.Clear();

        foreach (GameObject transform in m_pPotionList)
        {
            Destroy(transform);
        }
        m_pPotionList.Clear();

        foreach (GameObject transform in m_pCoinList)
        {
            Destroy(transform);
        }
        m_pCoinList.Clear();

        foreach (GameObject transform in m_pBoostList)
        {
            Destroy(transform);
        }
        m_pBoostList.Clear();

        foreach (GameObject transform in m_pObstacle_large)
        {
            Destroy(transform);
        }
        m_pObstacle_large.Clear();

        foreach (GameObject transform in m_pObstacle_s)
        {
            Destroy(transform);
        }
        m_pObstacle_s.Clear();

        foreach (GameObject transform in m_pObstacle_s2)
        {
            Destroy(transform);
        }
        m_pObstacle_s2.Clear();

        foreach (GameObject transform in m_pObstacle_Trap_S)
        {
            Destroy(transform);
        }
        m_pObstacle_Trap_S.Clear();

        foreach (GameObject transform in m_pObstacle_Trap_L)
        {
            Destroy(transform);
        }
        m_pObstacle_Trap_L.Clear();

        foreach (GameObject transform in m_pDropItemList)
        {
            Destroy(transform);
        }
        m_pDropItemList.Clear();

        foreach (GameObject transform in m_pEventObjList1)
        {
            Destroy(transform);
        }
        m_pEventObjList1.Clear();

		foreach (GameObject transform in m_pEventObjList2)
        {
            Destroy(transform);
        }
        m_pEventObjList2.Clear();

		foreach (GameObject transform in m_pEventObjList3)
        {
            Destroy(transform);
        }
        m_pEventObjList3.Clear();

		foreach (GameObject transform in m_pEventObjList4)
        {
            Destroy(transform);
        }
        m_pEventObjList4.Clear();

		foreach (GameObject transform in m_pEventObjList5)
        {
            Destroy(transform);
        }
        m_pEventObjList5.Clear();

		foreach (GameObject transform in m_pEventObjList6)
        {
            Destroy(transform);
        }
        m_pEventObjList6.Clear();

		foreach (GameObject transform in m_pEventObjList7)
        {
            Destroy(transform);
        }
        m_pEventObjList7.Clear();

		foreach (GameObject transform in m_pEventObjList8)
        {
            Destroy(transform);
        }
        m_pEventObjList8.Clear();

		foreach (GameObject transform in m_pEventObjList9)
        {
            Destroy(transform);
        }
        m_pEventObjList9.Clear();
    }//end of RemoveCloneObj

    // 자석 아이템 먹었을 때
    public void MagneticActaution()
    {
        // The timer advances on every fixed step even while the magnet is off. A pickup resets it
        // to 0, and the magnet switches off once it passes m_profile.magnet_time.
        m_fActautionTime += Time.deltaTime;

        if (m_bMagneticFieldActaution == true)
        {
            // 각 오브젝트 간의 거리 계산
            for (int i = 0; i < m_pItemAllList.Count; i++)
            {
                // Active items within 300 units of the player, measured between local positions,
                // are pulled toward the player.
                if (m_pItemAllList[i].activeSelf)
                {
                    // 플레이어와 아이템 간의 거리
                    float distance = Vector3.Distance(m_pItemAllList[i].transform.localPosition, m_pPlayer.transform.localPosition);

                    // 오브젝트 끼리의 거리가 300 보다 가까우면 아이템을 안내(guiding)
                    if (distance < 300)
                    {
                        guiding(m_pPlayer, m_pItemAllList[i], distance);
                    }
                }
            }
        }

        if (m_fActautionTime > m_profile.magnet_time)
        {
            m_bMagneticFieldActaution = false;
        }
    }//end of MagneticActaution

    public void guiding(GameObject pobj1,GameObject pobj2, float dis)
    {   
	// 자석아이템 guiding 처리

        Vector3 move = Vector3.zero;
        
        Vector3 player = pobj1.transform.localPosition;
        Vector3 item = pobj2.transform.localPosition;

        // The direction from item to player is scaled to length 120, multiplied by the time step
        // twice, and added to the world position of the item.
        Vector3 guide = player - item;
        guide.Normalize();
        guide *= (120);
        move += guide * Time.deltaTime;

        pobj2.transform.position += move * Time.deltaTime;
            
    } // end of guiding(pobj1 캐릭터pobj2 마그넷 아이템)

    private void SignBoardChange(GameObject sign)
    {   //표지판 이미지 변경(카운팅)
        // Cycles 1, 2, 3, 4, 5, then back to 1; all five sprites are hidden and then the chosen
        // one is shown.
        m_iSignBoardCount = m_iSignBoardCount < 5 ? m_iSignBoardCount + 1 : 1;
        GameObject Temp = null;
        GameObject _sp = sign;
        for (int i = 1; i <= 5; i++)
        {
            Temp = Find.FindChildObject(_sp, "sprite" + (int)i);
            Temp.SetActive(false);
        }
        Temp = Find.FindChildObject(_sp, "sprite" + m_iSignBoardCount);
        Temp.SetActive(true);

    }//end of SignBoardChange

    private void BackGroundTransform()
    {
        // Acts only while a stage change is pending and once the chunk distance has passed -2220.
        // It then starts the fade, and when the fade has run 1 second, at its peak, the art
        // switches to the new stage.
        if (!m_bResponeWait)
            return;

        if (m_fRecycleCheck > -2220)
            return;

        start_fade_inout = true;
        if(m_fAccumSec > 1.0f)
        {
            // m_eStage has already advanced, so STAGE2 loads the stage-2 art, index 2.
            switch (m_eStage)
            {
                case eStage.STAGE1:
                    ImgChangeAll((int)m_eStage + 1);
                    break;
                case eStage.STAGE2:
                    ImgChangeAll((int)m_eStage + 1);
                    break;
                case eStage.STAGE3:
                    ImgChangeAll((int)m_eStage + 1);
                    break;
                default:
                    break;
			}
            // Clearing the flag prevents a second swap; the fade finishes on its own in FadeInOut.
            m_bResponeWait = false;
        }
    }//end of BackGroundTransform

    private void FarBackChange()
    {
        float dist;

        // Leapfrog: a tile that scrolls past x -2220 is moved 2220 to the right of its partner, so
        // a partner at 100 puts it at 2320.
        if (m_pFarBackf.transform.localPosition.x < -2220)
        {
            dist = m_pFarBackb.transform.localPosition.x + 2220;
            m_pFarBackf.transform.localPosition = new Vector3(dist, -90, 0);
        }

        if (m_pFarBackb.transform.localPosition.x < -2220)
        {
            dist = m_pFarBackf.transform.localPosition.x + 2220;
            m_pFarBackb.transform.localPosition = new Vector3(dist, -90, 0);
        }
    }

    private void NearBackChange()
    {
        float dist;

        // Near tiles are 3600 wide in stage 1 and 2880 afterwards. A tile moved behind its partner
        // also changes its signboard.
        if (m_pNearBackf.transform.localPosition.x < (m_eStageStat == eStage.STAGE1 ? -3600 : -2880))
        {
            dist = m_eStageStat == eStage.STAGE1 ? 3600 : 2880;
            dist += m_pNearBackb.transform.localPosition.x;
            m_pNearBackf.transform.localPosition = new Vector3(dist, 0);
            SignBoardChange(m_pSignBoardf);
        }

        if (m_pNearBackb.transform.localPosition.x < (m_eStageStat == eStage.STAGE1 ? -3600 : -2880))
        {
            dist = m_eStageStat == eStage.STAGE1 ? 3600 : 2880;
            dist += m_pNearBackf.transform.localPosition.x;
            m_pNearBackb.transform.localPosition = new Vector3(dist, 0);
            SignBoardChange(m_pSignBoardb);
        }
    }//end of NearBackChange

    private void RoadChange()
    {
        float dist = 0;

        // Same leapfrog as the far layer, with width 2220 and y 0.
        if (m_pRoad.transform.localPosition.x < -2220)
        {
            dist = m_pRoad2.transform.localPosition.x + 2220;
            m_pRoad.transform.localPosition = new Vector3(dist, 0);
        }

        if (m_pRoad2.transform.localPosition.x < -2220)
        {
            dist = m_pRoad.transform.localPosition.x + 2220;
            m_pRoad2.transform.localPosition = new Vector3(dist, 0);
        }


    }//end of RoadChange

    public void ObjectIntialize()
    {
        // Resets every layer to its Stage1 child, the front signboard to sprite 1 and the back
        // signboard to sprite 2.
        GameObject Temp = null;
        //Static Back
        for (int i = 1; i <= 3; i++)
        {
            Temp = Find.FindChildObject(m_pStaticBackGround, "Stage" + i);
            if (i == 1)
            {
                Temp.SetActive(true);
            }
            else
            {
                Temp.SetActive(false);
            }
        }

        //Far Background Foward
        for (int i = 1; i <= 3; i++)
        {
            Temp = Find.FindChildObject(m_pFarBackf, "Stage" + i);
            if (i == 1)
            {
                Temp.SetActive(true);
            }
            else
            {
                Temp.SetActive(false);
            }
        }

        //Far Background back
        for (int i = 1; i <= 3; i++)
        {
            Temp = Find.FindChildObject(m_pFarBackb, "Stage" + i);
            if (i == 1)
            {
                Temp.SetActive(true);
            }
            else
            {
                Temp.SetActive(false);
            }
        }

        //Near Background Foward
        for (int i = 1; i <= 3; i++)
        {
            Temp = Find.FindChildObject(m_pNearBackf, "Stage" + i);
            if (i == 1)
            {
                Temp.SetActive(true);
            }
            else
            {
                Temp.SetActive(false);
            }
        }

        //Near Background back
        for (int i = 1; i <= 3; i++)
        {
            Temp = Find.FindChildObject(m_pNearBackb, "Stage" + i);
            if (i == 1)
            {
                Temp.SetActive(true);
            }
            else
            {
                Temp.SetActive(false);
            }
        }

        // Road Background foward
        for (int i = 1; i <= 3; i++)
        {
            Temp = Find.FindChildObject(m_pRoad, "Stage" + i);
            if (i == 1)
            {
                Temp.SetActive(true);
            }
            else
            {
                Temp.SetActive(false);
            }
        }

     for (int i = 1; i <= 5; i++)
        {
            Temp = Find.FindChildObject(m_pSignBoardf, "sprite" + i);
            if (i == 1)
            {
                Temp.SetActive(true);
            }
            else
            {
                Temp.SetActive(false);
            }
        }

     for (int i = 1; i <= 5; i++)
     {
         Temp = Find.FindChildObject(m_pSignBoardb, "sprite" + i);
         if (i == 2)
         {
             Temp.SetActive(true);
         }
         else
         {
             Temp.SetActive(false);
         }
     }

    }

    /// 스테이지 변경에 따른 배경 변경 관리함수
    private void ImgChangeAll(int iStage)
    {

        // m_prvStage catches up with m_eStage here, when the art actually changes; the first call
        // from UpdateContents, made in STAGE1, leaves it unchanged.
        if (m_eStage != eStage.STAGE1)
            m_prvStage = m_prvStage + 1;

        // Each layer hides its three stage children and then shows the child for iStage.
        GameObject Temp = null;
        for (int i = 1; i <= 3; i++)
        {
            Temp = Find.FindChildObject(m_pNearBackf, "Stage" + i);
            Temp.SetActive(false);
        }

        Temp = Find.FindChildObject(m_pNearBackf, "Stage" + iStage);
        Temp.SetActive(true);


        for (int i = 1; i <= 3; i++)
        {
            Temp = Find.FindChildObject(m_pNearBackb, "Stage" + i);
            Temp.SetActive(false);
        }

        Temp = Find.FindChildObject(m_pNearBackb, "Stage" + iStage);
        Temp.SetActive(true);

        for (int i = 1; i <= 3; i++)
        {
            Temp = Find.FindChildObject(m_pFarBackf, "Stage" + i);
            Temp.SetActive(false);
        }

        Temp = Find.FindChildObject(m_pFarBackf, "Stage" + iStage);
        Temp.SetActive(true);

        for (int i = 1; i <= 3; i++)
        {
            Temp = Find.FindChildObject(m_pFarBackb, "Stage" + i);
            Temp.SetActive(false);
        }

        Temp = Find.FindChildObject(m_pFarBackb, "Stage" + iStage);
        Temp.SetActive(true);

        for (int i = 1; i <= 3; i++)
        {
            Temp = Find.FindChildObject(m_pStaticBackGround, "Stage" + i);
            Temp.SetActive(false);
        }

        Temp = Find.FindChildObject(m_pStaticBackGround, "Stage" + iStage);
        Temp.SetActive(true);

        for (int i = 1; i <= 3; i++)
        {
            Temp = Find.FindChildObject(m_pRoad, "Stage" + i);
            Temp.SetActive(false);
        }

        Temp = Find.FindChildObject(m_pRoad, "Stage" + iStage);
        Temp.SetActive(true);

        for (int i = 1; i <= 3; i++)
        {
            Temp = Find.FindChildObject(m_pRoad2, "Stage" + i);
            Temp.SetActive(false);
        }

        Temp = Find.FindChildObject(m_pRoad2, "Stage" + iStage);
        Temp.SetActive(true);

        // For example, iStage 2 gives STAGE2, which NearBackChange reads for the tile width.
        m_eStageStat = eStage.STAGE1 + iStage - 1;//stage 확인용 enum 값

        // Obstacle images and music follow the new stage.
        ChangeObsImage(iStage);

        CheckSound();

    }//end of ImgChangeAll

    private void ChangeObsImage(int iStage)
    {
        // Tells every obstacle and trap instance to switch to the image set for iStage.
        GameObject Temp = null;
        for (int i = 0; i < m_pObstacle_large.Count; i++)
        {
            Temp = m_pObstacle_large[i];
            Temp.GetComponent<RunObjectMgr>().ChangeImage(iStage);
        }

        for (int i = 0; i < m_pObstacle_s.Count; i++)
        {
            Temp = m_pObstacle_s[i];
            Temp.GetComponent<RunObjectMgr>().ChangeImage(iStage);
        }

        for (int i = 0; i < m_pObstacle_s2.Count; i++)
        {
            Temp = m_pObstacle_s2[i];
            Temp.GetComponent<RunObjectMgr>().ChangeImage(iStage);
        }

        for (int i = 0; i < m_pObstacle_Trap_S.Count; i++)
        {
            Temp = m_pObstacle_Trap_S[i];
            Temp.GetComponent<RunObjectMgr>().ChangeImage(iStage);
        }

        for (int i = 0; i < m_pObstacle_Trap_L.Count; i++)
        {
            Temp = m_pObstacle_Trap_L[i];
            Temp.GetComponent<RunObjectMgr>().ChangeImage(iStage);
        }
    }
    private void CheckSound()
    {
        Sound pSound = m_pFW.GetSound();
        // Leaves the music alone while boost music is current; FeverTime restores the stage track
        // when boost ends.
        if (m_ePlayingBg == Sound.eBg.boostStat)
            return;
        // Plays the m_eStage track only when the sound object reports that a different track is
        // playing.
        switch (m_eStage)
        {
            case eStage.STAGE1:
                if (pSound.GetPlayingBg() != Sound.eBg.Stage_1bgm)
                {
                    pSound.Play(Sound.eBg.Stage_1bgm, m_pFW.GetBgSoundDummy());
                    m_ePlayingBg = Sound.eBg.Stage_1bgm;
                }
                break;
            case eStage.STAGE2:
                if (pSound.GetPlayingBg() != Sound.eBg.Stage_2bgm)
                {
                    pSound.Play(Sound.eBg.Stage_2bgm, m_pFW.GetBgSoundDummy());
                    m_ePlayingBg = Sound.eBg.Stage_2bgm;
                }
                break;
            case eStage.STAGE3:
                if (pSound.GetPlayingBg() != Sound.eBg.Stage_3bgm)
                {
                    pSound.Play(Sound.eBg.Stage_3bgm, m_pFW.GetBgSoundDummy());
                    m_ePlayingBg = Sound.eBg.Stage_3bgm;
                }
                break;
            default:
                break;
        }

    }//end of CheckSound

    private RunnerInfoTable.Profile m_profile;

    public void GetDogProfile(int pf)
    {
        // Ids above 3 fold down by 3, so 5 becomes 2 and 2 stays 2. The result selects the
        // RunnerInfoTable profile from which speed, HP, drain, boost, magnet, jump and bonus
        // values are read.
        m_iDogId = pf > 3 ? pf - 3 : pf;
        RunnerInfoTable pTable = (RunnerInfoTable)m_pFW.GetSave(define.eSave.RUNNER_INFO);
        m_profile = pTable.GetProfile(m_iDogId);
    }
    public int GetDogAddscore()
    {
        return (int)m_profile.addscore;
    }

    public int GetDogAddCoin()
    {
        return (int)m_profile.addcoin;
    }
    public void ResultScoreSet()
    {
        // Adds the profile percentage bonuses, truncated to whole numbers: a score of 5000 with
        // addscore 10 becomes 5500.
        if (m_profile.addscore != 0)
        {
            float fScore = m_iScore * (m_profile.addscore / 100f);
            m_iScore += (int)fScore;
        }
        if (m_profile.addcoin != 0)
        {
            float fCoin = m_iCoin * (m_profile.addcoin / 100f);
            m_iCoin += (int)fCoin;
        }
    }

    /// <summary>
    /// Tutorial steps up to TUTO_STEP_2 show the help panel and hold the game paused.
    /// </summary>
    public void TutoCheck(define.eTutoStep tuto)
    {
        if ((int)tuto <= (int)define.eTutoStep.TUTO_STEP_2)
        {
            m_pStage_Exp.SetActive(true);
            ObjectPause(true);
            m_IsStop = true;
        }
    }

    private int DropItemSetting1()
    {
        int itemNum = 0;
        // Random.Range(1, 100) gives 1 to 99. 1 to 6 picks chunk 40, 7 to 11 chunk 41, 12 to 15
        // chunk 42, 16 to 18 chunk 43 and 19 to 20 chunk 44; the remaining 79 of 99 values pick
        // chunk 12.
        int randIndex = UnityEngine.Random.Range(1, 100);

        if (randIndex < 7) itemNum = 40;
        else if (randIndex < 12) itemNum = 41;
        else if (randIndex < 16) itemNum = 42;
        else if (randIndex < 19) itemNum = 43;
        else if (randIndex < 21) itemNum = 44;
        else itemNum = 12;

        return itemNum;
    }
    private int DropItemSetting2()
    {
        int itemNum = 0;
        int randNum = UnityEngine.Random.Range(1, 100);
        int select;

        // Values 1 to 13 pick one of chunks 45 to 48, and 14 to 26 pick one of 49 to 52, since
        // Range(1, 5) yields 1 to 4. 27 to 29 give 53, 30 to 32 give 54, and 33 to 99 give chunk
        // 13.
        if (randNum < 14)
        {
            select = UnityEngine.Random.Range(1, 5);
            switch (select)
            {
                case 1:
                    itemNum = 45;
                    break;
                case 2:
                    itemNum = 46;
                    break;
                case 3:
                    itemNum = 47;
                    break;
                case 4:
                    itemNum = 48;
                    break;
                default:
                    itemNum = 15;
                    break;
            }
        }
        else if (randNum < 27)
        {
            select = UnityEngine.Random.Range(1, 5);
            switch (select)
            {
                case 1:
                    itemNum = 49;
                    break;
                case 2:
                    itemNum = 50;
                    break;
                case 3:
                    itemNum = 51;
                    break;
                case 4:
                    itemNum = 52;
                    break;
                default:
                    itemNum = 13;
                    break;
            }
        }
        else if (randNum < 30)
        {
            itemNum = 53;
        }
        else if (randNum < 33)
        {
            itemNum = 54;
        }
        else itemNum = 13;

        return itemNum;
    }
    private int DropItemSetting3()
    {
        int itemNum = 0;
        int randIndex = UnityEngine.Random.Range(1, 100);

        // Values 1 to 20 give chunk 18; 21 to 99 give 55 for even numbers and 56 for odd numbers.
        if (randIndex > 20)
        {
            if (randIndex % 2 == 0) itemNum = 55;
            else itemNum = 56;
        }
        else itemNum = 18;

        return itemNum;
    }

    private void Game_Over()
    {

    }

    public void ForceClickBackBtn()
    {
        // Same pause as the stop button in OnClick, without the back-key lock or the stop log
        // count.
        ObjectPause(true);
        m_IsStop = true;
        MiniGamePauseBoxUI pUI = UiMgr.ins.Get(eUI.MiniGamePauseBoxUI) as MiniGamePauseBoxUI;
        pUI.UpdateContents();
        AudioSource audio = m_pFW.GetBgSoundDummy().GetComponent<AudioSource>();
        if (audio == null)
        {
        }
        else
        {
            audio.Pause();
        }
        audio = m_pBoostBGM.GetComponent<AudioSource>();
        if (audio == null)
        {
        }
        else
        {
            audio.Pause();
        }
        pUI.SetVisible(true);
        FrameStop(Find.FindChildComponentSprite(m_pPlayer, "dog"));
    }

    public void LockBackKey()
    {
        // Set by GameOver and by the stop button, and cleared only by UnlockBackKey.
        m_IsBackKeyLock = true;
    }
    public void UnlockBackKey()
    {
        m_IsBackKeyLock = false;
    }
    public bool IsLockBackKey()
    {
        return m_IsBackKeyLock;
    }

    public void RungameStartCoroutine()
    {
        StartCoroutine("HideObject");
        StartCoroutine("FadeInOut");
    }

    //로그확인용
    public int GetLogBooster()  { return m_logBooster;  }
    public int GetLogCoin()     { return m_logCoin;     }
    public int GetLogCollision(){ return m_logCollision;}
    public int GetLogItem()     { return m_logItem;     }
    public int GetLogJump()     { return m_logJump;     }
    public int GetLogMagnet()   { return m_logMagnet;   }
    public int GetLogPotion()   { return m_logPotion;   }
    public int GetLogScore()    { return m_logScore;    }
    public int GetLogStop()     { return m_logStop;     }
    public float GetLogReduce() { return m_logReduceHP; }
    public float GetLogRecovery(){ return m_logRecoveryHP; }
    //
    public void SetLogCollision(int tCollCnt) { m_logCollision = m_logCollision + tCollCnt; }

    public GameObject GetPlayer()   { return m_pPlayer; }
    
    /// <summary>
    /// Logs the remaining HP as lost and sets HP to -2. The landing check in Update then ends the
    /// run once the runner is on the ground in RUN form.
    /// </summary>
    public void SetGameOverHP()     { m_logReduceHP += m_iHP; m_iHP = -2; }
    public bool GetIsJump()         { return m_bJump; }
    public void SetIsJump(bool mJump) { m_bJump = mJump; }
    public bool GetIsStop() { return m_IsStop; }
    public void SetIsStop(bool tStop) { m_IsStop = tStop; }

    //충돌 이펙트 연출
    public void CollEffect()
    {
        // Without a hit, the camera is held at its rest position and the overlay is hidden on
        // every frame.
        if(!m_IsColl)
        {
            m_pCamera.transform.position = m_pCameraBase;
            m_pDamagedEffect.gameObject.SetActive(false);
            return;
        }

        // For 0.2 seconds the camera jitters within 0.02 units around this object's position,
        // while the overlay fades by 0.04 per frame.
        float shakeAmmount = 0.02f;
        if (shakeTimer >= 0)
        {
            m_pDamagedEffect.alpha -= 0.04f;
            Vector2 shakePos = UnityEngine.Random.insideUnitCircle * shakeAmmount;
            m_pCamera.transform.position = transform.position + new Vector3(shakePos.x, shakePos.y, 0);
            shakeTimer -= Time.deltaTime;
            if( shakeTimer <= 0)
            {
                // Restores the camera and refills the timer for the next hit.
                m_IsColl = false;
                m_pCamera.transform.position = m_pCameraBase;
                shakeTimer = 0.2f;
                m_pDamagedEffect.gameObject.SetActive(false);
				// If the run has not ended yet, a lethal hit on the ground ends it once the shake
				// finishes, so the shake is not cut short.
				if (m_iHP <= 0 && m_eStat == eRunStatus.RUN)
				{
				    if (m_pPlayer.transform.localPosition.y <= basePos.y)
				    {
				        m_pPlayer.transform.localPosition = basePos;
				        m_pDog.transform.localRotation = new Quaternion();
				        m_fStreamSec = 0;
				        m_fAcceleration = 0;
				        m_bJump = false;
				        FormChange(eRunStatus.RUN);
				        m_iJumpCount = 0;
				        GameOver();
                        
				    }
				}
            }
        }
    }//end of CollEffect

    //hp 경고창
    public void RowHPAlert()
    {
        // At game over the warning is hidden; while stopped, it freezes as it is.
        if (m_IsGameOver)
        {
            m_pHpAlert.gameObject.SetActive(false);
            return;
        }
        
        if (m_IsStop)
        {
            return;
        }

        
        // Between 0 and 20 HP, both exclusive, the warning pulses between alpha 0 and 0.2 in steps
        // of 0.005, about 40 fixed ticks each way.
        if (m_iHP<20 &&m_iHP >0 )
        {
            switch (m_iHpAlertStep)
            {
                case 0:
                    m_pHpAlert.gameObject.SetActive(true);
                    m_pHpAlert.alpha = 0;
                    m_iHpAlertStep = 1;
                    break;
                case 1:
                    m_pHpAlert.alpha = m_pHpAlert.alpha + 0.005f;
                    if(m_pHpAlert.alpha > 0.2f)
                        m_iHpAlertStep = 2;
                    break;
                case 2:
                    m_pHpAlert.alpha = m_pHpAlert.alpha - 0.005f;
                    if(m_pHpAlert.alpha<0)
                        m_iHpAlertStep = 1;
                    break;
                default:
                    break;
            }
        }
        else if(m_iHP<0)
        {
            // Any HP outside that range hides the warning and resets the pulse, so the next
            // warning fades in from zero.
            m_pHpAlert.gameObject.SetActive(false);
            m_iHpAlertStep = 0;
        }
        else
        {
            m_pHpAlert.gameObject.SetActive(false);
            m_iHpAlertStep = 0;
        }
    }
}//end of class RunGameStageUI
