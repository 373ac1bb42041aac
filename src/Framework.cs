/*
 * Framework is the central object of the Main scene; UI screens and gameplay code reach shared
 * state through Framework.ins. Awake builds the save tables, text, network clients, sequencers,
 * sounds and device services, and Start, which runs after every Awake, attaches the main camera to
 * a new World object and shows the intro screen. Each Update first drains a reconnect request left
 * by a worker thread, then ticks the network, sequences, tutorial, quests, baby, schedules and
 * screens in a fixed order. Server replies and NGUI input events go to UiMgr, and server replies
 * also go to the quest handler.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;

/// <summary>
/// "Main" 씬의 뼈대. 모든 데이터와 서비스를 만들고 매 프레임 돌리며, 서버 응답과 NGUI 입력을 UiMgr 로 보낸다.
/// </summary>
public class Framework : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy only while it still points at this instance, so code
	/// that runs between scene loads can find it null.
	/// </summary>
	public static Framework ins;

	/// <summary>
	/// MAX is the count of real entries, so it can size arrays indexed by these enums.
	/// </summary>
	public enum eNutri { PROTEIN, FAT, CARBO, VITAMIN, MINERAL, MAX }	//< BabyProfile.m_fNutri 순서.
	public enum eStat { HEALTH, SENSE, EMOTION, CITY, MAX }				//< BabyProfile.m_iStat 순서.

	public bool m_PatchMode;			//< 패치 씬이 번들을 받았으면 true.
	public bool m_GuestLogin;			//< 게스트 계정으로 플레이.
	public bool m_IDResetWhenStart;
	public Text m_Text;

	// define.eSave 순서대로. DISCOUNT 는 클래스가 없다.
	static readonly Type[] ms_tSaveType = {
		typeof(User), typeof(Text), typeof(ConstellTable), typeof(NeedTimeTable), typeof(ItemTable), typeof(ExpTable),
		typeof(GranulationItemTable), typeof(PropTable), typeof(WashItemTable), typeof(WashItemTable), typeof(CookRecipeTable),
		typeof(PropSlotCoastTable), typeof(PropExpTable), typeof(RefriCapacityCoastTable), typeof(ShopGranulationItemTable),
		typeof(ShopFoodStuffItemTable), typeof(ShopEquipItemTable), typeof(UserList), typeof(FriendVisit), typeof(NewsList),
		typeof(FriendChatList), typeof(SchoolList), typeof(SchoolMemberList), typeof(SchoolMemberVisit), typeof(SchoolChatList),
		typeof(SchoolBattleConsole), typeof(EquipItemTable), typeof(ContestTable), typeof(ContestRankList), typeof(TutoDescTable),
		typeof(TutoFlowTable), typeof(ToyItemTable), typeof(GranulationSceneTable), typeof(PlayRoomDecoItemTable), typeof(QuestTable),
		typeof(UseItemTable), null, typeof(CookItemTable), typeof(LevelupTable), typeof(LevelupDescTable), typeof(NoticeTable),
		typeof(ShowOffUserList), typeof(ShowoffBotTable), typeof(QuizTable), typeof(EmblemTable), typeof(SchoolBattleRewardTable),
		typeof(ContestRewardTable), typeof(GraduateTable), typeof(FrameRankList), typeof(RunnerInfoTable), typeof(RunGameRankList) };

	/// <summary>
	/// Indexed by define.eSave. A slot whose type in ms_tSaveType is null stays null, so GetSave
	/// returns null for it.
	/// </summary>
	private Save[]			m_tSave = new Save[(int)define.eSave.NUM_OF_SAVE];
	private User			m_pMy;
	private WebNetExtend	m_pWebNet;
	private WebCheckNetwork	m_pCheckNet;
	private DelaySequence	m_pDelaySeq;
	private AniSequence		m_pAniSeq;
	private Baby			m_pBaby;
	private TutoCtrl		m_pTuto;
	private QuestHandler	m_pQuest;
	private Sound			m_pSound;
	private GameObject		m_pBgSoundDummy;
	private GameObject		m_pEffectSoundDummy;
	private Alarm			m_pAlarm;
	private GCM				m_pGCM;
	private VungleAd		m_pVungle;
	private PlayCenter		m_pPlayCenter;
	private RestartCounter	m_pRestartCounter;
	private Camera			m_pUIMainCamera;
	private Camera			m_pMainCamera;
	private GameObject		m_pWorld;
	private GameObject		m_pBabyLookAt;
	/// <summary>
	/// Indexed by define.eRoom. An entry stays null until LoadRooms finds its resource.
	/// </summary>
	private GameObject[]	m_tRoom = new GameObject[(int)define.eRoom.NUM_OF_ROOM];
	private Dictionary<string, AssetBundle> m_tBundle = new Dictionary<string, AssetBundle>();
	private List<UIAtlas>	m_tIconAtlas = new List<UIAtlas>();
	private UIAtlas			m_pAttendanceAtlas;
	/// <summary>
	/// Holds schedule objects by reference so each finished head is reported to the server only
	/// once. Recv clears the list on a successful reply.
	/// </summary>
	private List<PropSchedule> m_tAskedSchedule = new List<PropSchedule>();	//< 끝남을 물어본 스케줄.
	private bool			m_IsBabyLock;
	private bool			m_IsShadow = true;
	private bool			m_IsFriendVisit;
	private bool			m_IsSchoolMemberVisit;
	private bool			m_IsAskingReconnect;
	/// <summary>
	/// Set by InvokeAskReconnect and read by Update. It is volatile because it is written off the
	/// main thread.
	/// </summary>
	private volatile bool	m_IsAskReconnect;		//< 작업 스레드가 세운다.

	const string ROOM_PATH = "3D/Room/";		//< + define.eRoom 이름.
	const string BABY_PATH = "3D/Baby/Baby_";	//< + MALE|FEMALE [+ "_" + 코스튬 코드 | "_Nud"].
	const string ANI_PATH = "3D/Ani/";			//< + define.eAni 이름.

	void Awake()
	{
		ins = this;

		// 재시작 횟수: 씬이 다시 읽혀도 남는 객체에 센다.
		m_pRestartCounter = FindObjectOfType<RestartCounter>();
		// The counter object is marked DontDestroyOnLoad, so when AskReconnect reloads Main this
		// search finds the old counter instead of making a new one.
		if (null == m_pRestartCounter)
		{
			GameObject pGo = new GameObject("RestartCounter");
			DontDestroyOnLoad(pGo);
			m_pRestartCounter = pGo.AddComponent<RestartCounter>();
		}
		// Counts once per Framework Awake, which means once per load of Main. IsRestarted reads
		// this count.
		m_pRestartCounter.IncOne();

		// ms_tSaveType must have at least NUM_OF_SAVE entries or this indexing throws. Each type
		// needs a constructor that takes its define.eSave value.
		for (int i = 0; i < m_tSave.Length; ++i)
		{
			if (null != ms_tSaveType[i])
				m_tSave[i] = (Save)Activator.CreateInstance(ms_tSaveType[i], (define.eSave)i);
		}
		m_pMy = (User)m_tSave[(int)define.eSave.USER];
		m_Text = (Text)m_tSave[(int)define.eSave.TEXT];
		// The language folder comes from Preference, so the text table matches the saved language
		// choice.
		m_Text.Set(new Xml<XmlText>().ReadFromResources("Text/Lang/" + define.GetDirectoryName(Preference.GetLanguage()) + "/text"));

		// The server base URL can be overridden with the GAME_SERVER_URL environment variable. An
		// unset or empty value falls back to the built-in default.
		string pUrl = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		define.URL = string.IsNullOrEmpty(pUrl) ? "http://127.0.0.1:18080/" : pUrl;
		m_pWebNet = new WebNetExtend(this, define.URL);
		m_pCheckNet = new WebCheckNetwork(this, define.URL + "serverstate.xml");

		m_pDelaySeq = new DelaySequence();
		m_pAniSeq = new AniSequence();
		m_pBaby = new Baby();
		m_pTuto = new TutoCtrl(this);
		m_pQuest = new QuestHandler(this);

		// Effect and background clips are loaded by enum name, for example Sound/ plus the eEffect
		// name. A clip that is missing is still passed to Add as whatever ResMgr.Load returns.
		m_pSound = new Sound();
		for (int i = 0; i < (int)Sound.eEffect.NUM_OF_EFFECT; ++i)
			m_pSound.Add((Sound.eEffect)i, ResMgr.Load<AudioClip>("Sound/" + (Sound.eEffect)i));
		for (int i = 0; i < (int)Sound.eBg.NUM_OF_BG; ++i)
			m_pSound.Add((Sound.eBg)i, ResMgr.Load<AudioClip>("Sound/" + (Sound.eBg)i));
		// Both dummies are children of Framework, so they are destroyed together with it.
		m_pBgSoundDummy = new GameObject("BgSoundDummy");
		m_pBgSoundDummy.transform.parent = transform;
		m_pEffectSoundDummy = new GameObject("EffectSoundDummy");
		m_pEffectSoundDummy.transform.parent = transform;

		m_pAlarm = new Alarm();
		m_pAlarm.Init();
		m_pGCM = new GCM();
		m_pPlayCenter = new PlayCenter();
		m_pPlayCenter.Init();
		m_pVungle = new VungleAd();
		m_pVungle.Init("vungle");
	}

	/// <summary>
	/// Start runs after every Awake in the scene, so FileIOMgr, UiMgr and the Main Camera have
	/// already initialised.
	/// </summary>
	void Start()
	{
		// 3D 월드: 방, 아기, 메인 카메라가 여기 붙는다.
		m_pWorld = new GameObject("World");
		// Requires an active object named "Main Camera" with a Camera. Otherwise GetComponent is
		// called on null and Start throws.
		m_pMainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		m_pMainCamera.transform.parent = m_pWorld.transform;
		m_pBabyLookAt = m_pMainCamera.gameObject;

		// FileIOMgr.Awake 이후. 게스트 계정 줄("계정,비번")이 있으면 게스트, 계정 전환 후엔 "Login,1".
		string pData = null != FileIOMgr.ins ? FileIOMgr.ins.ParseData() : null;
		// A null result, or a line that starts with "Login,", means a normal login. Any other line
		// means a guest account.
		m_GuestLogin = null != pData && !pData.StartsWith("Login,");

		UiMgr pUiMgr = FindObjectOfType<UiMgr>();
		m_pUIMainCamera = pUiMgr.GetComponent<Camera>();
		// Makes NGUI send every press, click, submit, toggle and tween event to this object's
		// OnPress, OnClick and similar handlers.
		UICamera.genericEventHandler = gameObject;
		// UiMgr.Init must run before UiMgr.ins.Get below, because it builds the screens.
		pUiMgr.Init();
		IgaworksMgr.Init();

		UI pIntro = UiMgr.ins.Get(eUI.IntroSceneUI);
		// Shown before UpdateContents: a watched prologue goes on at once and hides the intro.
		pIntro.ResetContents();
		pIntro.SetVisible(true);
		pIntro.UpdateContents();
	}

	/// <summary>
	/// The order matters. The reconnect prompt is raised before network ticks, and schedules and
	/// the baby update before the screens read them.
	/// </summary>
	void Update()
	{
		float dt = Time.deltaTime;
		// Clearing the flag before calling AskReconnect means a request raised again during the
		// call is handled on the next frame.
		if (m_IsAskReconnect)
		{
			m_IsAskReconnect = false;
			AskReconnect();
		}
		m_pWebNet.Update(dt);
		m_pCheckNet.Update(dt);
		m_pDelaySeq.Update(dt);
		m_pAniSeq.Update(dt);
		m_pTuto.Update(dt);
		m_pQuest.Update(dt);
		m_pBaby.Update(dt);
		UpdateSchedules(dt);
		UiMgr.ins.UpdateUis(dt);
	}

	/// <summary>
	/// Screens run their late update before the baby does.
	/// </summary>
	void LateUpdate()
	{
		UiMgr.ins.LateUpdateUis(Time.deltaTime);
		m_pBaby.LateUpdate(Time.deltaTime);
	}

	void OnDestroy()
	{
		m_pWebNet.Release();
		m_pCheckNet.Release();
		// A reload can register a new Framework before this one is destroyed, so ins is cleared
		// only if it still points here.
		if (ins == this)
			ins = null;
	}

	/// 가전 스케줄은 큐의 맨 앞만 줄어든다(나머지는 GetTotalLeftScheduleSec 에 남은 시간 그대로). 다 되면 서버에 끝남을 묻는다.
	void UpdateSchedules(float dt)
	{
		// Only the head of each appliance queue counts down. For example, with heads of 5 s and 10
		// s left and dt 1, the heads become 4 s and 9 s. Once a head reaches 0, one finish request
		// is sent.
		for (int i = 0; i < (int)define.eProp.NUM_OF_PROP; ++i)
		{
			var pQ = m_pMy.GetPropSchedule((define.eProp)i);
			if (null == pQ || pQ.Count <= 0)
				continue;
			PropSchedule pHead = pQ.Peek();
			// Clamped at 0, so a late frame never leaves a negative time.
			pHead.m_fLeftSec = Mathf.Max(0f, pHead.m_fLeftSec - dt);
			// The Contains check stops a finished head from being sent again every frame while the
			// server reply is pending.
			if (pHead.m_fLeftSec > 0f || m_tAskedSchedule.Contains(pHead))
				continue;
			m_tAskedSchedule.Add(pHead);
			req_prop_schedule_is_finished_u_s pReq = req_prop_schedule_is_finished_u_s.GetInstance();
			pReq.m_pAccount = Preference.GetAccountId();
			pReq.m_pPassword = Preference.GetAccountPw();
			pReq.m_iRowIndex = pHead.m_iRowIndex;
			m_pWebNet.Send_req_prop_schedule_is_finished_u_s(pReq);
		}
		// Unlike the schedules, every item cooldown counts down each frame.
		for (int i = 0; i < m_pMy.GetItemCoolTimeCount(); ++i)
		{
			ItemCoolTime pCool = m_pMy.GetItemCoolTime(i);
			pCool.m_fLeftSec = Mathf.Max(0f, pCool.m_fLeftSec - dt);
		}
	}

	/****************************************************
	 * 데이터
	 ****************************************************/
	public Save GetSave(define.eSave e)			{ return m_tSave[(int)e]; }
	public User GetMy()							{ return m_pMy; }
	public Text GetText()						{ return m_Text; }
	public DelaySequence GetDelaySequence()		{ return m_pDelaySeq; }
	public TutoCtrl GetTuto()					{ return m_pTuto; }
	public bool IsRestarted()					{ return m_pRestartCounter.IsRestarted(); }
	public FriendVisit GetFriendVisit()			{ return (FriendVisit)GetSave(define.eSave.FRIEND_VISIT); }
	public SchoolMemberVisit GetSchoolMemberVisit()	{ return (SchoolMemberVisit)GetSave(define.eSave.SCHOOL_MEMBER_VISIT); }

	/****************************************************
	 * 팝업
	 ****************************************************/
	public void PopMsgBox(string pMsg, MsgBoxUI.eBtnType e, MsgBoxUI.Callback_OnClick pOk, MsgBoxUI.Callback_OnClick pCancel = null)
	{
		MsgBoxUI pBox = (MsgBoxUI)UiMgr.ins.Get(eUI.MsgBoxUI);
		pBox.ResetContents();
		pBox.SetBtnType(e);
		pBox.SetMsg(pMsg);
		pBox.SetCallback_OkClick(pOk);
		pBox.SetCallback_CancelClick(pCancel);
		pBox.UpdateContents();
		pBox.SetVisible(true);
	}

	public void PopAlertMsgBox(string pMsg, AlertMsgBoxUI.eBtnType e, AlertMsgBoxUI.Callback_OnClick pOk, AlertMsgBoxUI.Callback_OnClick pCancel = null)
	{
		AlertMsgBoxUI pBox = (AlertMsgBoxUI)UiMgr.ins.Get(eUI.AlertMsgBoxUI);
		pBox.ResetContents();
		pBox.SetBtnType(e);
		pBox.SetMsg(pMsg);
		pBox.SetCallback_OkClick(pOk);
		pBox.SetCallback_CancelClick(pCancel);
		pBox.UpdateContents();
		pBox.SetVisible(true);
	}

	public void PopServerCheckMsgBox(string pMsg, ServerCheckMsgBoxUI.Callback_OnClick pOk)
	{
		ServerCheckMsgBoxUI pBox = (ServerCheckMsgBoxUI)UiMgr.ins.Get(eUI.ServerCheckMsgBoxUI);
		pBox.ResetContents();
		pBox.SetMsg(pMsg);
		pBox.SetCallback_OkClick(pOk);
		pBox.UpdateContents();
		pBox.SetVisible(true);
	}

	public void PopItemMsgBox(List<ItemMsgBoxUI.InElem> tItems, ItemMsgBoxUI.Callback_OnClick pOk)
	{
		ItemMsgBoxUI pBox = (ItemMsgBoxUI)UiMgr.ins.Get(eUI.ItemMsgBoxUI);
		pBox.ResetContents();
		pBox.ClearInElem();
		for (int i = 0; i < tItems.Count; ++i)
			pBox.AddInElem(tItems[i]);
		pBox.SetCallback_OkClick(pOk);
		pBox.UpdateContents();
		pBox.SetVisible(true);
	}

	public Camera GetUIMainCamera()				{ return m_pUIMainCamera; }

	/****************************************************
	 * 네트워크
	 ****************************************************/
	public WebNetExtend GetWebNet()				{ return m_pWebNet; }
	public WebCheckNetwork GetCheckNet()		{ return m_pCheckNet; }

	/// <summary>
	/// Clears the asked list before the UI sees the reply, so a head still at 0 after the update
	/// can be asked about again. The quest handler gets every reply even when UiMgr is gone.
	/// </summary>
	public void Recv(byte bGroup, byte bMsg, protocol p)
	{
		// 성공한 답이 오면 스케줄이 갱신되었으니 다시 물어볼 수 있다. 실패면 묻지 않는다(게임은 오류를 띄우고 끝낸다).
		res_prop_schedule_is_finished_s_u pSchedule = p as res_prop_schedule_is_finished_s_u;
		if (null != pSchedule && define.eResult.SUCCESS == pSchedule.m_eRes)
			m_tAskedSchedule.Clear();
		if (null != UiMgr.ins)
			UiMgr.ins.Recv(bGroup, bMsg, p);
		m_pQuest.Recv(bGroup, bMsg, p);
	}

	/// 서버 연결이 끊김: 다시 시작(Main 다시 읽기)하거나 끝낸다. 이미 물어보는 중이면 무시.
	public void AskReconnect()
	{
		// Nothing here resets this flag. A reload of Main gives a new Framework with the flag
		// false, and Quit ends the app.
		if (m_IsAskingReconnect)
			return;
		m_IsAskingReconnect = true;
		UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
		// OK reloads Main, which rebuilds Framework and increments the restart counter. Cancel
		// quits the application.
		PopMsgBox(m_Text.m_Text.CANT_CONNECT_SERVER + "\n" + m_Text.m_Text.RETRY_CONNECT, MsgBoxUI.eBtnType.OK_AND_CANCEL,
			delegate { SceneManager.LoadScene("Main"); },
			delegate { Application.Quit(); });
	}

	/// 작업 스레드에서 불린다: 깃발만 세우고 Update 가 AskReconnect 를 부른다.
	public void InvokeAskReconnect()			{ m_IsAskReconnect = true; }

	/****************************************************
	 * NGUI 입력 (UICamera.genericEventHandler)
	 ****************************************************/
	GameObject GetTouched()
	{
		// Prefers the object the touch pressed on, so a release or click is credited to it even if
		// the pointer has moved off it.
		GameObject pGo = UICamera.currentTouch.pressed;
		return null != pGo ? pGo : UICamera.currentTouch.current;
	}

	/// <summary>
	/// NGUI calls this with true on press and false on release. A UIButton gets UiMgr.OnPress on
	/// both calls, and OnRelease follows only on the false call.
	/// </summary>
	void OnPress(bool IsPressed)
	{
		GameObject pGo = GetTouched();
		if (null == pGo || null == UiMgr.ins)
			return;
		if (null != pGo.GetComponent<UIButton>())	// UiMgr.OnPress 는 UIButton 의 상태를 읽는다.
			UiMgr.ins.OnPress(pGo);
		if (!IsPressed)
			UiMgr.ins.OnRelease(pGo);
	}

	/// <summary>
	/// Goes to the same target as OnPress, the pressed object first and the hovered object
	/// otherwise.
	/// </summary>
	void OnClick()
	{
		GameObject pGo = GetTouched();
		if (null != pGo && null != UiMgr.ins)
			UiMgr.ins.OnClick(pGo);
	}

	/// <summary>
	/// Uses the input that NGUI reports as current, not the touched object.
	/// </summary>
	void OnSubmit()
	{
		if (null != UIInput.current && null != UiMgr.ins)
			UiMgr.ins.OnSubmit(UIInput.current.gameObject);
	}

	void OnActivate(bool IsActive)
	{
		if (null != UIToggle.current && null != UiMgr.ins)
			UiMgr.ins.OnActivate(UIToggle.current.gameObject);
	}

	void OnTweenScaleFinished()
	{
		if (null != UITweener.current && null != UiMgr.ins)
			UiMgr.ins.OnTweenScaleFinished(UITweener.current.gameObject);
	}

	/// 안드로이드 플러그인이 UnitySendMessage 로 부른다.
	public void OnFinishVungleAd(string pMsg)
	{
		UiMgr.ins.OnFinishVungleAd();
		m_pQuest.OnFinishVungleAd();
	}

	/// <summary>
	/// The message text is ignored. The screens are notified first, then the quests.
	/// </summary>
	public void OnFinishLandatixAd(string pMsg)
	{
		UiMgr.ins.OnFinishLandatixAd();
		m_pQuest.OnFinishLandatixAd();
	}

	/****************************************************
	 * 아기
	 ****************************************************/
	public Baby GetBaby()						{ return m_pBaby; }

	/// 아기 모델(성별, 코스튬)을 읽어 애니메이션을 묶는다. 코스튬/누드 모델이 없으면 기본 모델.
	GameObject LoadBabyModel(define.eSex eSex, string pSuffix, Baby pBaby)
	{
		// Tries the suffixed model first and falls back to the plain model. For example, MALE with
		// costume 5 tries 3D/Baby/Baby_MALE_5 and then 3D/Baby/Baby_MALE. Returns null only when
		// neither exists.
		UnityEngine.Object pRes = null;
		if (null != pSuffix)
			pRes = ResMgr.Load(BABY_PATH + eSex + pSuffix);
		if (null == pRes)
			pRes = ResMgr.Load(BABY_PATH + eSex);
		if (null == pRes)
			return null;
		GameObject pModel = (GameObject)Instantiate(pRes);
		pModel.name = "Baby";
		// Sets the layer on every descendant, so the Baby-layer raycast in CheckTouchBaby hits any
		// child collider.
		SetLayer(pModel.transform, LayerMask.NameToLayer("Baby"));
		pBaby.SetContainer(pModel);
		// Binds every clip by its eAni name. This must happen after SetContainer, which gives the
		// clips their target.
		for (int i = 0; i < (int)define.eAni.NUM_OF_ANI; ++i)
			pBaby.BindAni(ResMgr.Load<AnimationClip>(ANI_PATH + (define.eAni)i), (define.eAni)i);
		return pModel;
	}

	static void SetLayer(Transform t, int iLayer)
	{
		t.gameObject.layer = iLayer;
		for (int i = 0; i < t.childCount; ++i)
			SetLayer(t.GetChild(i), iLayer);
	}

	/// <summary>
	/// Replaces the main baby's model and keeps its previous parent and visibility. If both loads
	/// fail, the old model is gone and the baby has no container.
	/// </summary>
	void LoadMainBaby(define.eSex eSex, string pSuffix)
	{
		Transform pParent = m_pBaby.GetParent();
		// Visibility is read before Destroy. A baby with no model yet counts as visible, so the
		// first load appears.
		bool IsVisible = m_pBaby.IsVisible() || null == m_pBaby.GetContainer();
		m_pBaby.Destroy();
		GameObject pModel = LoadBabyModel(eSex, pSuffix, m_pBaby);
		if (null == pModel)
			return;
		// Keeps the room dummy the old model was attached to. With no parent, the model goes under
		// World.
		pModel.transform.parent = null != pParent ? pParent : m_pWorld.transform;
		pModel.transform.localPosition = Vector3.zero;
		pModel.transform.localRotation = Quaternion.identity;
		pModel.transform.localScale = Vector3.one;
		pModel.SetActive(IsVisible);
		// Reapplies the remembered shadow setting, because the new model starts with its own
		// Shadow child state.
		VisibleShadow(m_IsShadow);
		// Idle starts at once, so a freshly loaded model is never left unanimated.
		m_pBaby.PlayAni(define.eAni.IDLE_0, false, true);
	}

	public void LoadBaby(define.eSex eSex, int iLv, int iEquipCostume)
	{
		// A costume code of 0 or less means no suffix, which loads the plain model.
		LoadMainBaby(eSex, 0 < iEquipCostume ? "_" + iEquipCostume : null);
	}

	public void LoadNudBaby(define.eSex eSex, int iLv)
	{
		LoadMainBaby(eSex, "_Nud");
	}

	/// UI 미리보기용 별도 아기. 실패하면 null.
	public Baby LoadCostumeBaby(int iLv, define.eSex eSex, int iCostumeItemCode)
	{
		// Gets its own Baby object that is not parented under World. The caller owns and positions
		// it.
		Baby pBaby = new Baby();
		if (null == LoadBabyModel(eSex, 0 < iCostumeItemCode ? "_" + iCostumeItemCode : null, pBaby))
			return null;
		return pBaby;
	}

	public void VisiblePantsFrom(Baby pBaby, define.eSex eSex, bool Is)
	{
		GameObject pPants = Find.FindChildObject(pBaby.GetContainer(), "Pants");
		if (null != pPants)
			pPants.SetActive(Is);
	}

	/// <summary>
	/// While SetVisibleBabyLock(true) is in effect, calls to this method are ignored and the baby
	/// keeps its current visibility.
	/// </summary>
	public void VisibleBaby(bool Is)
	{
		if (!m_IsBabyLock)
			m_pBaby.SetVisible(Is);
	}

	public bool IsVisibleBaby()					{ return m_pBaby.IsVisible(); }
	public void SetVisibleBabyLock(bool Is)		{ m_IsBabyLock = Is; }

	/// <summary>
	/// The flag is remembered even when no Shadow child exists, so LoadMainBaby can apply it to the
	/// next model.
	/// </summary>
	public void VisibleShadow(bool Is)
	{
		m_IsShadow = Is;
		GameObject pShadow = Find.FindChildObject(m_pBaby.GetContainer(), "Shadow");
		if (null != pShadow)
			pShadow.SetActive(Is);
	}

	public GameObject GetBabyLookAt()			{ return m_pBabyLookAt; }

	/// 아기를 터치했으면 행복도에 맞춰 반응한다.
	public void CheckTouchBaby()
	{
		// Raycasts from the mouse position through the main camera against the Baby layer only.
		// Happiness at or above HAPPY_RATE plays the happy reaction, at or below UNHAPPY_RATE
		// plays the unhappy one, and values in between play only the normal touch sound.
		if (null == m_pBaby.GetContainer() || !m_pBaby.IsVisible())
			return;
		RaycastHit hit;
		Ray ray = m_pMainCamera.ScreenPointToRay(Input.mousePosition);
		if (!Physics.Raycast(ray, out hit, 65535f, 1 << LayerMask.NameToLayer("Baby")))
			return;
		int iHappy = m_pMy.GetBabyProfile().m_iHappy;
		SfxGroupType e = SfxGroupType.TouchNormalBaby;
		// PlayOnceAni clears the queue, then idle is appended so it follows when the reaction
		// ends.
		if (iHappy >= define.HAPPY_RATE)
		{
			e = SfxGroupType.TouchHappyBaby;
			PlayOnceAni(define.eAni.HAPPY_0, true, null);
			PlayLoopSequenceAni(define.eAni.IDLE_0);
		}
		else if (iHappy <= define.UNHAPPY_RATE)
		{
			e = SfxGroupType.TouchUnhappyBaby;
			PlayOnceAni(define.eAni.UNHAPPY_0, true, null);
			PlayLoopSequenceAni(define.eAni.IDLE_0);
		}
		// SfxGroupMgr may be absent, in which case no sound plays but the animation still runs.
		if (null != SfxGroupMgr.ins)
			SfxGroupMgr.ins.Play(e, false);
	}

	/****************************************************
	 * 방, 카메라
	 ****************************************************/
	public void LoadRooms()
	{
		// Can be called again: rooms already loaded are skipped, and a missing resource leaves its
		// slot null for a later try.
		for (int i = 0; i < m_tRoom.Length; ++i)
		{
			if (null != m_tRoom[i])
				continue;
			UnityEngine.Object pRes = ResMgr.Load(ROOM_PATH + (define.eRoom)i);
			if (null == pRes)
				continue;
			m_tRoom[i] = (GameObject)Instantiate(pRes);
			m_tRoom[i].name = ((define.eRoom)i).ToString();
			m_tRoom[i].transform.parent = m_pWorld.transform;
		}
	}

	public void VisibleRooms(bool Is)
	{
		for (int i = 0; i < m_tRoom.Length; ++i)
			VisibleRoom((define.eRoom)i, Is);
	}

	public void VisibleRoom(define.eRoom e, bool Is)
	{
		if (null != m_tRoom[(int)e])
			m_tRoom[(int)e].SetActive(Is);
	}

	public GameObject GetRoom(define.eRoom e)	{ return m_tRoom[(int)e]; }

	/// <summary>
	/// Resets position and rotation but not scale. AttachBabyToRoom sets scale separately.
	/// </summary>
	static void AttachTo(Transform t, GameObject pParent)
	{
		t.parent = pParent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
	}

	/// <summary>
	/// The room must be loaded and have a BabyDummy child, otherwise AttachTo is given null.
	/// </summary>
	public void AttachBabyToRoom(define.eRoom e)
	{
		if (null == m_pBaby.GetContainer())
			return;
		// The baby takes the dummy's position and rotation.
		AttachTo(m_pBaby.GetContainer().transform, Find.FindChildObject(GetRoom(e), "BabyDummy"));
		m_pBaby.SetLocalScale(Vector3.one);
	}

	public void AttachCameraToRoom(define.eRoom e)
	{
		AttachTo(m_pMainCamera.transform, Find.FindChildObject(GetRoom(e), "Camera001"));
	}

	public void DetachCameraFromFromRoom()
	{
		AttachTo(m_pMainCamera.transform, m_pWorld);
	}

	public Camera GetMainCamera()				{ return m_pMainCamera; }
	public GameObject GetWorld()				{ return m_pWorld; }

	/// 가전 오브젝트 이름은 enum 이름 그대로(충돌체 이름과 같다).
	public string GetPropObjNameFrom(define.eProp e)		{ return e.ToString(); }
	public string GetPropObjNameFrom(define.eProp2 e)		{ return e.ToString(); }
	public string GetPropObjNameFrom(define.ePlayProp e)	{ return e.ToString(); }
	public GameObject GetPropObjectFrom(define.eProp e)		{ return FindProp(e.ToString()); }
	public GameObject GetPropObjectFrom(define.eProp2 e)	{ return FindProp(e.ToString()); }
	public GameObject GetPropObjectFrom(define.ePlayProp e)	{ return FindProp(e.ToString()); }

	/// <summary>
	/// Searches rooms in eRoom order, and the first room with a matching child name wins.
	/// </summary>
	GameObject FindProp(string pName)
	{
		for (int i = 0; i < m_tRoom.Length; ++i)
		{
			GameObject pGo = null != m_tRoom[i] ? Find.FindChildObject(m_tRoom[i], pName) : null;
			if (null != pGo)
				return pGo;
		}
		return null;
	}

	/// <summary>
	/// Enum.TryParse also accepts numeric text such as "3", so numeric names are rejected. Only a
	/// real member name matches, and anything else returns eNone.
	/// </summary>
	static T ParseEnum<T>(string pName, T eNone) where T : struct
	{
		T e;
		// For example, "WASHER" gives eProp.WASHER, while "7" or an unknown name gives
		// NUM_OF_PROP.
		return Enum.TryParse(pName, out e) && !int.TryParse(pName, out _) ? e : eNone;
	}

	public define.eProp GetPropTypeFrom(string pName)		{ return ParseEnum(pName, define.eProp.NUM_OF_PROP); }
	public define.eProp2 GetProp2TypeFrom(string pName)		{ return ParseEnum(pName, define.eProp2.NUM_OF_PROP2); }
	public define.ePlayProp GetPlayPropTypeFrom(string pName)	{ return ParseEnum(pName, define.ePlayProp.NUM_OF_PLAYPROP); }

	/// 가전이 돌기 시작할 때의 소리: 세탁 관련은 recycle, 나머지는 machine.
	public void PlayPropEffectSound(define.eProp e, GameObject pPropObj)
	{
		// Nothing plays when the object is null.
		if (null != pPropObj)
			m_pSound.Play(define.eProp.WASHER == e || define.eProp.DISHWASHER == e ? Sound.eEffect.recycle : Sound.eEffect.machine, pPropObj);
	}

	/****************************************************
	 * 아기 애니메이션
	 ****************************************************/
	public void PlayLoopAni(define.eAni e, bool IsCrossFade = true, float fLoopSec = 65535f, AniSeq.Callback_Leave pOnLeave = null)
	{
		// Clears the queued animations so the loop starts now. PlayLoopSequenceAni appends instead
		// and waits for what is queued.
		m_pAniSeq.Removes();
		m_pAniSeq.Add(m_pBaby, e, IsCrossFade, true, fLoopSec, null, pOnLeave);
	}

	public void PlayLoopSequenceAni(define.eAni e, bool IsCrossFade = true, float fLoopSec = 65535f, AniSeq.Callback_Leave pOnLeave = null)
	{
		m_pAniSeq.Add(m_pBaby, e, IsCrossFade, true, fLoopSec, null, pOnLeave);
	}

	/// <summary>
	/// Clears the queue and plays e once. pOnEnd is passed as the leave callback.
	/// </summary>
	public void PlayOnceAni(define.eAni e, bool IsCrossFade, AniSeq.Callback_Leave pOnEnd)
	{
		m_pAniSeq.Removes();
		m_pAniSeq.Add(m_pBaby, e, IsCrossFade, false, 0f, null, pOnEnd);
	}

	/// <summary>
	/// A baby with no model counts as not playing.
	/// </summary>
	public bool IsPlayingAni(define.eAni e)		{ return null != m_pBaby.GetContainer() && m_pBaby.IsPlayingAni(e); }

	/****************************************************
	 * 사운드
	 ****************************************************/
	public Sound GetSound()						{ return m_pSound; }
	public GameObject GetBgSoundDummy()			{ return m_pBgSoundDummy; }
	public GameObject GetEffectSoundDummy()		{ return m_pEffectSoundDummy; }

	/****************************************************
	 * 번들, 아틀라스
	 ****************************************************/
	public AssetBundle GetAssetBundle(string pName)
	{
		// An unknown name gives null instead of throwing.
		AssetBundle pBundle;
		return m_tBundle.TryGetValue(pName, out pBundle) ? pBundle : null;
	}

	public void AddAssetBundle(string pName, AssetBundle pBundle)
	{
		// A bundle with the same name replaces the earlier one. Adding any bundle turns on patch
		// mode.
		m_tBundle[pName] = pBundle;
		m_PatchMode = true;
	}

	static UIAtlas LoadAtlas(string pPath)
	{
		GameObject pGo = ResMgr.Load<GameObject>(pPath);
		return null != pGo ? pGo.GetComponent<UIAtlas>() : null;
	}

	/// <summary>
	/// Loads ItemIcon0, ItemIcon1 and so on, and stops at the first missing index. With ItemIcon0,
	/// ItemIcon1 and ItemIcon3 present, only the first two load.
	/// </summary>
	public void LoadIconAtlas()
	{
		// Cleared first, so calling again does not duplicate atlases.
		m_tIconAtlas.Clear();
		for (int i = 0; ; ++i)
		{
			UIAtlas pAtlas = LoadAtlas("UI/Atlas/ItemIcon" + i);
			if (null == pAtlas)
				break;
			m_tIconAtlas.Add(pAtlas);
		}
	}

	public void LoadAttendanceAtlas()			{ m_pAttendanceAtlas = LoadAtlas("UI/Atlas/Attendance"); }

	/// <summary>
	/// The first atlas in load order that has the sprite wins.
	/// </summary>
	public UIAtlas GetAtlasFromItemIconName(string pIconName)
	{
		for (int i = 0; i < m_tIconAtlas.Count; ++i)
		{
			if (null != m_tIconAtlas[i].GetSprite(pIconName))
				return m_tIconAtlas[i];
		}
		return null;
	}

	public void ChangeItemIcon(UISprite pSprite, string pIconName)
	{
		UIAtlas pAtlas = GetAtlasFromItemIconName(pIconName);
		// With no atlas holding the icon, the sprite keeps its current atlas and only its name
		// changes to a fixed fallback.
		if (null == pAtlas)
		{
			pSprite.spriteName = "i0";
			return;
		}
		pSprite.atlas = pAtlas;
		pSprite.spriteName = pIconName;
	}

	public void ChangeAttandance(UISprite pSprite, string pSpriteName)
	{
		// If the atlas has not been loaded, only the sprite name changes.
		if (null != m_pAttendanceAtlas)
			pSprite.atlas = m_pAttendanceAtlas;
		pSprite.spriteName = pSpriteName;
	}

	/****************************************************
	 * 알람, 플러그인
	 ****************************************************/
	/// 네 욕구가 다시 생길 때(주기 - 지난 시간) 알린다.
	public void SetupGranulationAlarm()
	{
		// Existing alarms are removed before the preference check, so turning the option off also
		// clears them.
		m_pAlarm.RemoveGranulationAlarms();
		if (!Preference.IsEnableGranulationAlarm())
			return;
		BabyProfile pBaby = m_pMy.GetBabyProfile();
		NeedTimeTable pTable = (NeedTimeTable)GetSave(define.eSave.NEEDTIME);
		long[] tFlow = { pBaby.m_lFlowAwakenSec, pBaby.m_lFlowMealSec, pBaby.m_lFlowExcretSec, pBaby.m_lFlowCleanSec };
		string[] tMsg = { m_Text.m_Text.SLEEP_MSG, m_Text.m_Text.MEAL_MSG, m_Text.m_Text.TOILET_MSG, m_Text.m_Text.CLEN_MSG };
		for (int i = 0; i < (int)define.eNeed.NUM_OF_NEED; ++i)
		{
			NeedTimeTable.Profile pf = pTable.GetProfile((define.eNeed)i, GetBabyAgeFromLv(m_pMy.GetLv()));
			// A need already due, or with no profile, gets no alarm. For example, a cycle of 3600
			// and flow of 1000 sets an alarm in 2600 s.
			if (null == pf || tFlow[i] >= pf.cycle)
				continue;
			m_pAlarm.SetGranulationAlarm((define.eNeed)i, pf.cycle - tFlow[i], m_Text.m_Text.GAME_TITLE, tMsg[i], define.ALARM_ICON_PATH);
			// The push identifiers for the needs are i + 1, one per need index.
			IgaworksMgr.setNormalClientPushEvent(pf.cycle - tFlow[i], tMsg[i], i + 1, false);
		}
	}

	/// 가전마다 큐의 각 스케줄이 끝나는 때(앞 스케줄들의 남은 시간 누적)를 알린다.
	public void SetupPropAlarm()
	{
		// As in SetupGranulationAlarm, old alarms are cleared even when the option is off.
		m_pAlarm.RemovePropAlarms();
		if (!Preference.IsEnablePropAlarm())
			return;
		for (int i = 0; i < (int)define.eProp.NUM_OF_PROP; ++i)
		{
			var pQ = m_pMy.GetPropSchedule((define.eProp)i);
			if (null == pQ)
				continue;
			string pMsg = define.eProp.WASHER == (define.eProp)i ? m_Text.m_Text.FINISH_WASH : m_Text.m_Text.FINISH_COOK;
			long lSec = 0;
			int iIndex = 0;
			foreach (PropSchedule p in pQ)
			{
				// Times accumulate and are truncated per entry. Heads with 30.7 s and 60.2 s left
				// give alarms at 30 s and 90 s with indexes 0 and 1.
				lSec += (long)p.m_fLeftSec;
				m_pAlarm.SetPropAlarm((define.eProp)i, iIndex++, lSec, m_Text.m_Text.GAME_TITLE, pMsg, define.ALARM_ICON_PATH);
			}
			// An empty queue, or one whose total truncates to 0, sends no push.
			if (0 < lSec)
				IgaworksMgr.setNormalClientPushEvent(lSec, pMsg, define.eProp.WASHER == (define.eProp)i ? 12 : 11, false);
		}
	}

	/// 행복도가 UNHAPPY_RATE 까지 떨어지는 때(DEC_HAPPY_PER_SEC 초마다 1)를 알린다.
	public void SetupHappyAlarm()
	{
		// The old alarm is always removed. A new one is set only when the option is on and
		// happiness is above UNHAPPY_RATE.
		m_pAlarm.RemoveHappyAlarm();
		if (!Preference.IsEnableHappyAlarm())
			return;
		int iHappy = m_pMy.GetBabyProfile().m_iHappy;
		if (iHappy <= define.UNHAPPY_RATE)
			return;
		// The cast to long happens before the multiply. With happiness 10 above the rate and
		// DEC_HAPPY_PER_SEC 60, the alarm fires in 600 s.
		long lSec = (long)(iHappy - define.UNHAPPY_RATE) * define.DEC_HAPPY_PER_SEC;
		m_pAlarm.SetHappyAlarm(lSec, m_Text.m_Text.GAME_TITLE, m_Text.m_Text.HAPPY_WARRING, define.ALARM_ICON_PATH);
		IgaworksMgr.setNormalClientPushEvent(lSec, m_Text.m_Text.HAPPY_WARRING, 13, false);
	}

	public Alarm GetAlarm()						{ return m_pAlarm; }
	public GCM GetGCM()							{ return m_pGCM; }
	public VungleAd GetVungle()					{ return m_pVungle; }
	public PlayCenter GetPlayCenter()			{ return m_pPlayCenter; }

	/****************************************************
	 * 방문 모드
	 ****************************************************/
	public bool IsFriendVisitMode()				{ return m_IsFriendVisit; }
	public bool IsSchoolMemberVisitMode()		{ return m_IsSchoolMemberVisit; }

	/// <summary>
	/// The two visit modes exclude each other: turning one on turns the other off, and turning one
	/// off leaves the other as it is.
	/// </summary>
	public void SetFriendVisitMode(bool Is)
	{
		m_IsFriendVisit = Is;
		if (Is)
			m_IsSchoolMemberVisit = false;
	}

	public void SetSchoolMemberVisitMode(bool Is)
	{
		m_IsSchoolMemberVisit = Is;
		if (Is)
			m_IsFriendVisit = false;
	}

	/****************************************************
	 * 게임 규칙
	 ****************************************************/
	public int GetMaxNutri(int iLv)				{ return iLv * define.MAX_NUTRI_OF_1LV; }

	/// NeedTimeTable 의 age: GROWN_LV 전은 0(아기), 그 뒤는 1(자란 아기).
	public int GetBabyAgeFromLv(int iLv)		{ return iLv < define.GROWN_LV ? 0 : 1; }

	public bool IsNeedTime(long lFlowSec, NeedTimeTable.Profile pf)
	{
		// Strictly greater, so a flow exactly equal to the cycle is not yet due. A null profile is
		// never due.
		return null != pf && lFlowSec > pf.cycle;
	}

	/// 하트 시간: 주기가 지난 뒤 fever(+하트로 늘어난 시간) 동안. 방문 중엔 상대의 남은 하트 시간.
	public bool IsHeartTime(define.eNeed e)
	{
		// While visiting, the answer comes from the visited user's stored time left, not from this
		// baby's timers.
		if (m_IsFriendVisit)
		{
			Friend pFriend = m_pMy.GetFriendFromUserSerial(GetFriendVisit().GetUserSerial());
			return null != pFriend && pFriend.m_iLeftHeartTime[(int)e] > 0;
		}
		if (m_IsSchoolMemberVisit)
		{
			SchoolMember pMember = ((SchoolMemberList)GetSave(define.eSave.SCHOOL_MEMBER_LIST)).GetFromUserSerial(GetSchoolMemberVisit().GetUserSerial());
			return null != pMember && pMember.m_iLeftHeartTime[(int)e] > 0;
		}
		BabyProfile pBaby = m_pMy.GetBabyProfile();
		long[] tFlow = { pBaby.m_lFlowAwakenSec, pBaby.m_lFlowMealSec, pBaby.m_lFlowExcretSec, pBaby.m_lFlowCleanSec };
		NeedTimeTable.Profile pf = ((NeedTimeTable)GetSave(define.eSave.NEEDTIME)).GetProfile(e, GetBabyAgeFromLv(m_pMy.GetLv()));
		// IsNeedTime checks for a null profile before pf is read. For example, cycle 3600, flow
		// 4000, fever 600 and an extra 300 give 400 <= 900, which is true.
		return IsNeedTime(tFlow[(int)e], pf) && tFlow[(int)e] - pf.cycle <= pf.fever + pBaby.m_iAddHeartTime[(int)e];
	}

	/// 레벨 1~59 를 셋으로: 1~20, 21~40, 41~.
	public define.eContestGrade GetContestGrade(int iLv)
	{
		// Integer division: level 20 gives 0, 21 gives 1, 41 gives 2, and anything above or at or
		// below 1 is clamped into 0 to 2.
		return (define.eContestGrade)Mathf.Clamp((iLv - 1) / 20, 0, 2);
	}

	public bool IsEnableEquipItemFromSex(define.eSex eSex, int iEquipItemCode)
	{
		EquipItemTable.Profile pf = ((EquipItemTable)GetSave(define.eSave.EQUIP_ITEM)).GetProfile(iEquipItemCode);
		// A profile sex of 2 is accepted for either sex. Otherwise it must equal the eSex value.
		// An unknown code is never allowed.
		return null != pf && (2 == pf.sex || (int)eSex == pf.sex);
	}

	public define.eSex GetOppositionSex(define.eSex eSex)
	{
		return define.eSex.MALE == eSex ? define.eSex.FEMALE : define.eSex.MALE;
	}

	/// 가진 코스튬 중 지금 아기가 입을 수 있고 입고 있지 않은 것의 수(ClothSetUI 와 같은 조건).
	public int GetOwnCostumeCount()
	{
		BabyProfile pBaby = m_pMy.GetBabyProfile();
		EquipItemTable pTable = (EquipItemTable)GetSave(define.eSave.EQUIP_ITEM);
		int iCount = 0;
		// GetProfileFromIndex results are used without a null check, so every index below GetCount
		// must give a profile.
		for (int i = 0; i < pTable.GetCount(); ++i)
		{
			EquipItemTable.Profile pf = pTable.GetProfileFromIndex(i);
			if (m_pMy.IsExistItemFromInven(pf.code) && pBaby.m_iEquipCostume != pf.code && IsEnableEquipItemFromSex(pBaby.m_eSex, pf.code))
				++iCount;
		}
		return iCount;
	}

	/// 기타 아이템 정렬: 종류, 높은 등급, 코드 순.
	public Dictionary<int, InvenItem> PrioritySort(Dictionary<int, InvenItem> tInven)
	{
		// Sorts by type ascending, grade descending and code ascending. If either profile is
		// missing, only the code decides.
		ItemTable pTable = (ItemTable)GetSave(define.eSave.ITEM);
		List<InvenItem> tList = new List<InvenItem>(tInven.Values);
		tList.Sort(delegate(InvenItem a, InvenItem b)
		{
			ItemTable.Profile pa = pTable.GetProfile(a.m_iCode), pb = pTable.GetProfile(b.m_iCode);
			if (null != pa && null != pb && pa.type != pb.type)
				return pa.type.CompareTo(pb.type);
			if (null != pa && null != pb && pa.grade != pb.grade)
				return pb.grade.CompareTo(pa.grade);
			return a.m_iCode.CompareTo(b.m_iCode);
		});
		// The new dictionary is filled in sorted order and keyed by m_iCode, so two items with the
		// same code make Add throw.
		Dictionary<int, InvenItem> tRet = new Dictionary<int, InvenItem>();
		for (int i = 0; i < tList.Count; ++i)
			tRet.Add(tList[i].m_iCode, tList[i]);
		return tRet;
	}

	/****************************************************
	 * 퀘스트
	 ****************************************************/
	public void OnPlayRoomCleanStart()			{ m_pQuest.OnPlayRoomCleanStart(); }
	public void OnPlayRoomCleanEnd()			{ m_pQuest.OnPlayRoomCleanEnd(); }
}
