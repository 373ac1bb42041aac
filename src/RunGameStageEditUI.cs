/*
 * Runs an in-game stage editor for a running minigame. It keeps a pool of prefab instances for
 * each kind of item, obstacle, event object and drop item, places them from map rows when Load is
 * pressed, and writes the active ones back to XML when Save is pressed. ObjectLoad fills the
 * prefab fields that InitObject clones, so ObjectLoad must run first. ReadXmlData fills
 * m_tMapData, and ObjectBatch then looks up a map by the number typed into the file-name box.
 * Whether an object is active is the shared state that marks it as placed: ResetObject takes only
 * inactive ones, Rebatch frees them all, and XMLWrite saves only active ones.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class RunGameStageEditUI : UI
{
	private const string jump = "_jump_";
	private const string damaged = "_damaged_";
	private const string jump2 = "_jump2_";
	private const string reta = "_reta_";
	private const string run = "_run_";
	private const string boost = "_boost_";
	/// <summary>
	/// Resource names for the item prefabs. ObjectLoad appends each one to "UI/RunGameObj/", so
	/// Coin loads "UI/RunGameObj/Coin".
	/// </summary>
	private const string Magnet = "Magnet";
	private const string Booster = "Booster";
	private const string Score = "Score";
	private const string Potion = "Potion";
	private const string Effect = "Effect";
	private const string Coin = "Coin";
	
	/// <summary>
	/// Resource names for the nine event-object prefabs, loaded from the same "UI/RunGameObj/"
	/// folder as the items.
	/// </summary>
	private const string EventObj1 = "EventObj1";
	private const string EventObj2 = "EventObj2";
	private const string EventObj3 = "EventObj3";
	private const string EventObj4 = "EventObj4";
	private const string EventObj5 = "EventObj5";
	private const string EventObj6 = "EventObj6";
	private const string EventObj7 = "EventObj7";
	private const string EventObj8 = "EventObj8";
	private const string EventObj9 = "EventObj9";
	/// <summary>
	/// This one text box has two jobs. Load parses its text as the integer key of a map in
	/// m_tMapData, and Save uses the raw text as the output file name under D:/.
	/// </summary>
	private UIInput m_pFileName;
	
	/// <summary>
	/// Set to true by ReadXmlData once its probe loop ends, and exposed through isDataLoad so
	/// callers can skip a second read.
	/// </summary>
	private bool m_bMapDataLoad;
	private string m_strCharacter = string.Empty;

	/// <summary>
	/// Maps a map number (1 to 99, whichever resource files exist) to its parsed rows.
	/// Dictionary.Add throws ArgumentException on a key it already holds, so running ReadXmlData
	/// twice without clearing this fails on the first repeated number.
	/// </summary>
	Dictionary<int, List<MapData>> m_tMapData  = new Dictionary<int, List<MapData>>();
	
	private List<GameObject> m_pItemList = new List<GameObject>();
	/// <summary>
	/// Each pool below is filled once by InitObject. An inactive object is free to be placed, and
	/// an active one is on the map and will be saved.
	/// </summary>
	private List<GameObject> m_pScoreList = new List<GameObject>();
	private List<GameObject> m_pBoostList = new List<GameObject>();
	private List<GameObject> m_pCoinList = new List<GameObject>();
	private List<GameObject> m_pPotionList = new List<GameObject>();
	private List<GameObject> m_pMagnetList = new List<GameObject>();
	
	/// <summary>
	/// Obstacle pools. Their clones are parented under the Obstacle transform instead of Item, so
	/// their local positions are measured from a different origin.
	/// </summary>
	private List<GameObject> m_pObstacle_s = new List<GameObject>();
	private List<GameObject> m_pObstacle_s2 = new List<GameObject>();
	private List<GameObject> m_pObstacle_large = new List<GameObject>();
	private List<GameObject> m_pObstacle_Trap_S = new List<GameObject>();
	private List<GameObject> m_pObstacle_Trap_L = new List<GameObject>();
	
	/// <summary>
	/// Obstacle resource names. Unlike the item names these are instance fields, but ObjectLoad
	/// uses them the same way, as suffixes of "UI/RunGameObj/".
	/// </summary>
	private string OBS_L = "OBS_L";
	private string OBS_S = "OBS_S";
	private string OBS_S2 = "OBS_S2";
	private string OBS_TRAP_S = "OBS_TRAP_S";
	private string OBS_TRAP_L = "OBS_TRAP_L";
	
	/// <summary>
	/// Holds one clone each of DropItem_1 to DropItem_17. ResetObjectDrop finds an entry by its
	/// RunObjectMgr.ID, not by list index.
	/// </summary>
	private List<GameObject> m_pDropItemList = new List<GameObject>();
	
	/// <summary>
	/// Prefab references that ObjectLoad assigns from resources. InitObject instantiates from
	/// these, so a null here makes the matching pool loop fail.
	/// </summary>
	public GameObject cMagnet;
	public GameObject cBooster;
	public GameObject cScore;
	public GameObject cPotion;
	public GameObject cCoin;
	
	public GameObject cOBS_S;
	public GameObject cOBS_S2;
	public GameObject cOBS_L;
	public GameObject cOBS_TRAP_S;
	public GameObject cOBS_TRAP_L;
	
	public GameObject cEffect;
	
	/// <summary>
	/// Event-object prefabs, one per list below, also assigned by ObjectLoad.
	/// </summary>
	public GameObject cEventObj1;
	public GameObject cEventObj2;
	public GameObject cEventObj3;
	public GameObject cEventObj4;
	public GameObject cEventObj5;
	public GameObject cEventObj6;
	public GameObject cEventObj7;
	public GameObject cEventObj8;
	public GameObject cEventObj9;
	private List<GameObject> m_pEventObjList1 = new List<GameObject>();
	private List<GameObject> m_pEventObjList2 = new List<GameObject>();
	private List<GameObject> m_pEventObjList3 = new List<GameObject>();
	private List<GameObject> m_pEventObjList4 = new List<GameObject>();
	private List<GameObject> m_pEventObjList5 = new List<GameObject>();
	private List<GameObject> m_pEventObjList6 = new List<GameObject>();
	private List<GameObject> m_pEventObjList7 = new List<GameObject>();
	private List<GameObject> m_pEventObjList8 = new List<GameObject>();
	private List<GameObject> m_pEventObjList9 = new List<GameObject>();
	
	/// <summary>
	/// Background layer roots, found in Init. Each is expected to hold children named Stage1,
	/// Stage2 and Stage3, which ObjectIntialize and ImgChangeAll switch on and off.
	/// </summary>
	private GameObject m_pStaticBackf;
	private GameObject m_pStaticBackb;
	
	private GameObject m_pFarBackf;
	private GameObject m_pNearBackf;
	private GameObject m_pFarBackb;
	private GameObject m_pNearBackb;
	private GameObject m_pRoad;
	private GameObject m_pRoad2;
	
	/// <summary>
	/// Set to RUN in Init. Jump only acts when this is JUMP2.
	/// </summary>
	private eRunStatus m_eStat;
	private GameObject m_pPlayer;
	/// <summary>
	/// The character sprite under Player. MotionLoad swaps its atlas and Jump rotates it.
	/// </summary>
	private UISprite m_pDog;
	
	private GameObject m_pInterface;
	private GameObject m_pSaveBtn;
	private GameObject m_pLoadBtn;
	private GameObject m_pStage1Btn;
	private GameObject m_pStage2Btn;
	private GameObject m_pStage3Btn;
	/// <summary>
	/// Root that the Front and Back buttons pan between local x 0 and x -1920.
	/// </summary>
	private GameObject m_pStage;
	
	private GameObject m_pFrontBtn;
	private GameObject m_pBackBtn;
	
	private GameObject m_pItem;
	private Transform m_trItem;
	
	private GameObject m_pObstacle;
	private Transform m_trObstacle;
	
	private GameObject m_pEXITBtn;
	private GameObject m_pJumpBtn;
	
	/// <summary>
	/// When true, OnUpdate stops calling Jump. The EXIT button sets it, and restart and
	/// ResetContents clear it.
	/// </summary>
	private bool m_IsStop = false;
	/// <summary>
	/// Adds up frame time in OnUpdate whether or not the editor is stopped.
	/// </summary>
	private float m_fTickCount;
	private float m_fSpeed;
	/// <summary>
	/// Zero, so ResetContents brings every pooled object's speed to a standstill.
	/// </summary>
	private const float m_fBaseSpeed = 0f;
	/// <summary>
	/// Holds the speed saved on EXIT so that restart can hand the same value back to the pools.
	/// </summary>
	private float m_fMemorySpeed;
	
	/// <summary>
	/// True while the stage sits at x 0. The Front and Back handlers return early when the stage is
	/// already in the requested position, so repeated clicks do nothing.
	/// </summary>
	private bool isfront = true;
	
	public enum eRunStatus
	{
		RUN,
		BOOST,
		JUMP,
		JUMP2,
		RETA,
		GAME_OVER,	
		END_OF_STAT,
	}
	
	public enum eStage
	{
		STAGE1,
		STAGE2,
		STAGE3,
		END_OF_STAGE,
	}
	
	/// <summary>
	/// One map row. code picks the pool (or, through the default case of ObjectBatch, the drop item
	/// with that ID), and PosX and PosY become the object's local position under its parent.
	/// </summary>
	public class MapData
	{
		public int code;
		public float PosX;
		public float PosY;
	}
	
	/// <summary>
	/// Looks up the scene children by name and caches them. m_pItem and m_pObstacle are used
	/// straight away through GetComponent, so those two children must exist or Init throws. It also
	/// resets the status to RUN, the speed to 0 and the pan flag to the front position.
	/// </summary>
	public override void Init ()
	{
		base.Init();
		
		m_pInterface = Find.FindChildObject( gameObject , "StageEditInterface");
		m_pEXITBtn = Find.FindChildObject ( gameObject , "EXITBtn" );
		
		m_pStaticBackf = Find.FindChildObject(gameObject , "static_bg");
		m_pStaticBackb = Find.FindChildObject(gameObject , "static_bg2"); 
		
		m_pFarBackf = Find.FindChildObject(gameObject , "far_bg");
		m_pNearBackf = Find.FindChildObject(gameObject , "nr_bg");
		m_pRoad = Find.FindChildObject(gameObject , "road");
		
		m_pFarBackb = Find.FindChildObject(gameObject , "far_bg2");
		m_pNearBackb = Find.FindChildObject(gameObject , "nr_bg2");
		m_pRoad2 = Find.FindChildObject(gameObject , "road2");
		
		m_pJumpBtn = Find.FindChildObject( gameObject , "JumpBtn");
		
		m_pItem = Find.FindChildObject ( gameObject , "Item");
		m_trItem = m_pItem.GetComponent<Transform> ();
		
		m_pObstacle = Find.FindChildObject( gameObject , "Obstacle");
		m_trObstacle = m_pObstacle.GetComponent<Transform>();
		
		
		m_pPlayer = Find.FindChildObject ( gameObject , "Player");
		m_pDog = Find.FindChildComponentSprite ( m_pPlayer , "dog");
		
		m_eStat = eRunStatus.RUN;
		m_fSpeed = 0f;
		
		m_pLoadBtn = Find.FindChildObject ( gameObject , "LoadBtn");
		m_pSaveBtn = Find.FindChildObject ( gameObject , "SaveBtn");
		m_pFileName = Find.FindChildComponentInput( gameObject , "FileNameInput");
		m_pFrontBtn = Find.FindChildObject( gameObject , "FrontBtn");
		m_pBackBtn = Find.FindChildObject( gameObject , "BackBtn");
		
		m_pStage1Btn = Find.FindChildObject( gameObject , "Stage1Btn");
		m_pStage2Btn = Find.FindChildObject( gameObject , "Stage2Btn");
		m_pStage3Btn = Find.FindChildObject( gameObject , "Stage3Btn");
		m_pStage = Find.FindChildObject( gameObject , "Stage");
		
		isfront = true;
	}
	
	/// <summary>
	/// Sets the stored and applied speed to m_fBaseSpeed (0) and clears the stop flag. It does not
	/// move or deactivate placed objects.
	/// </summary>
	public override void ResetContents ()
	{
		SetSpeed (m_fBaseSpeed);
		m_IsStop = false;
	}
	
	/// <summary>
	/// Frees every pool by deactivating all of its objects. Their positions are left as they are,
	/// and the next placement overwrites them. The Load button calls this before ObjectBatch so a
	/// new map does not stack on the old one. After this, XMLWrite would write an empty rows
	/// element because nothing is active.
	/// </summary>
	public void Rebatch()
	{
		foreach (GameObject obj in m_pScoreList )
		{
			if ( obj.activeSelf == true )
				obj.SetActive(false);
		}
		
		foreach (GameObject obj in m_pBoostList )
		{
			if ( obj.activeSelf == true )
				obj.SetActive(false);
		}
		
		foreach (GameObject obj in m_pPotionList )
		{
			if ( obj.activeSelf == true )
				obj.SetActive(false);
		}
		
		foreach (GameObject obj in m_pMagnetList )
		{
			if ( obj.activeSelf == true )
				obj.SetActive(false);
		}
		
		foreach (GameObject obj in m_pObstacle_large )
		{
			if ( obj.activeSelf == true )
				obj.SetActive(false);
		}
		
		foreach (GameObject obj in m_pObstacle_s )
		{
			if ( obj.activeSelf == true )
				obj.SetActive(false);
		}
		
		foreach (GameObject obj in m_pObstacle_s2 )
		{
			if ( obj.activeSelf == true )
				obj.SetActive(false);
		}
		
		foreach (GameObject obj in m_pObstacle_Trap_S )
		{
			if ( obj.activeSelf == true )
				obj.SetActive(false);
		}
		
		foreach (GameObject obj in m_pObstacle_Trap_L )
		{
			if ( obj.activeSelf == true )
				obj.SetActive(false);
		}
		
		foreach ( GameObject obj in m_pCoinList )
		{
			if ( obj.activeSelf == true )
				obj.SetActive (false);
		}
		
		foreach ( GameObject obj in m_pItemList )
		{
			if ( obj.activeSelf == true )
				obj.SetActive (false);
		}
		
		foreach ( GameObject obj in m_pDropItemList )
		{
			if ( obj.activeSelf == true )
				obj.SetActive (false);
		}
		
		foreach ( GameObject obj in m_pEventObjList1 )
		{
			if ( obj.activeSelf == true )
				obj.SetActive (false);
		}
		
		foreach ( GameObject obj in m_pEventObjList2 )
		{
			if ( obj.activeSelf == true )
				obj.SetActive (false);
		}
		
		foreach ( GameObject obj in m_pEventObjList3 )
		{
			if ( obj.activeSelf == true )
				obj.SetActive (false);
		}
		
		foreach ( GameObject obj in m_pEventObjList4 )
		{
			if ( obj.activeSelf == true )
				obj.SetActive (false);
		}
		
		foreach ( GameObject obj in m_pEventObjList5 )
		{
			if ( obj.activeSelf == true )
				obj.SetActive (false);
		}
		
		foreach ( GameObject obj in m_pEventObjList6 )
		{
			if ( obj.activeSelf == true )
				obj.SetActive (false);
		}
		
		foreach ( GameObject obj in m_pEventObjList7 )
		{
			if ( obj.activeSelf == true )
				obj.SetActive (false);
		}
		
		foreach ( GameObject obj in m_pEventObjList8 )
		{
			if ( obj.activeSelf == true )
				obj.SetActive (false);
		}
		
		foreach ( GameObject obj in m_pEventObjList9 )
		{
			if ( obj.activeSelf == true )
				obj.SetActive (false);
		}
	}
	
	
	/// <summary>
	/// Called each frame with the elapsed time. While not stopped it calls Jump every frame. The
	/// stopped RETA branch has an empty body.
	/// </summary>
	protected override void OnUpdate( float dt )
	{
		m_fTickCount += dt;
		
		if( m_IsStop == false )
		{
			Jump ();
			
		}
		else
		{
			if( m_eStat == eRunStatus.RETA )
			{
				
			}
		}
			
	}
	
	/// <summary>
	/// Refreshes the base contents and then resets every background layer to its Stage1 set through
	/// ObjectIntialize.
	/// </summary>
	public override void UpdateContents ()
	{
		base.UpdateContents ();
		
		ObjectIntialize();
	}
	
	/// <summary>
	/// Handles button clicks by comparing the clicked object with the cached buttons. The JumpBtn
	/// test is a separate if that stands outside the else-if chain below, but each button is a
	/// distinct object, so one click matches at most one branch.
	/// </summary>
	public override void OnClick(GameObject over)
	{
		// The text table is fetched on every click. Only the Load branch uses it, for the
		// empty-name message.
		var msgbox = m_pFW.GetText();
		
		if( m_pJumpBtn == over )
		{
			// JumpBtn does not jump here. It shows or hides the editor interface panel.
			if( m_pInterface.activeSelf == true )
			{
				m_pInterface.SetActive(false);
			}
			else
			{
				m_pInterface.SetActive(true);
			}
		}
		
		if( m_pEXITBtn == over )
		{
			// EXIT stores the current speed before zeroing the pools, so restart can bring it
			// back. It then hides this screen and shows the leaderboard.
			m_fMemorySpeed = m_fSpeed;
			Objectspeed (0f);
			m_IsStop = true;
			
			SetVisible(false);
			
			RunGameLeaderBoardUI ui = (RunGameLeaderBoardUI)UiMgr.ins.Get (eUI.RunGameLeaderBoardUI);
			ui.UpdateContents ();
			ui.SetVisible (true);
			
			RunGameStageUI stageUI = (RunGameStageUI)UiMgr.ins.Get (eUI.RunGameStageUI);
			// The stage UI's pooled clones are destroyed and its contents reset before that UI is
			// hidden and its back key unlocked.
			stageUI.RemoveCloneObj();
			stageUI.ResetContents();
			stageUI.SetVisible (false);
			stageUI.UnlockBackKey();
		}
		
		else if ( m_pSaveBtn == over )
		{
			// Save writes whatever pooled objects are currently active.
			XMLWrite();
		}
		
		else if ( m_pLoadBtn == over )
		{
			// Load frees all pools first and only then checks the name, so an empty name still
			// clears the placed map before the message box appears.
			Debug.Log ("Edit Mode : Load Map " + m_pFileName.value);
			Rebatch();
			string fileName = m_pFileName.value;
			
			// An empty name opens an OK message box whose callback only hides the box. Any
			// non-empty text goes to ObjectBatch, which does its own integer check.
			if( fileName.Length <= 0 )
				m_pFW.PopMsgBox ( msgbox.m_Text.INVALID_TEXT , MsgBoxUI.eBtnType.OK , delegate() {MsgBoxUI.ins.SetVisible (false); } , null ); 
			else
				ObjectBatch();
		}
		
		else if( m_pStage1Btn == over )
		{
			// The stage buttons pass 1, 2 or 3, which picks the child named "Stage" plus that
			// number in every background layer.
			ImgChangeAll ( 1 );
		}
		
		else if( m_pStage2Btn == over )
		{
			ImgChangeAll ( 2 );
		}
		
		else if( m_pStage3Btn == over )
		{
			ImgChangeAll ( 3 );
		}
		
		else if( m_pFrontBtn == over )
		{
			if( isfront == true )
				return;
			
			// Front puts the stage back at the origin.
			m_pStage.transform.localPosition = Vector3.zero;
			isfront = true;
		}
		
		else if( m_pBackBtn == over )
		{
			if( isfront == false)
				return;
			
			// Back shifts the stage left by one 1920-wide screen.
			m_pStage.transform.localPosition = new Vector3( -1920f , 0f , 0f);
			isfront = false;
		}
	}
	protected override void OnVisible(bool Is)
	{

	}
	/// <summary>
	/// Rotates the dog by -45 degrees on each call while the status is JUMP2. OnUpdate calls it
	/// once per frame and the angle is not scaled by dt, so the turn rate depends on frame rate: at
	/// 60 frames a second it turns 2700 degrees each second.
	/// </summary>
	public void Jump()
	{
		if( m_eStat == eRunStatus.JUMP2 )
		{
			m_pDog.transform.Rotate( 0f , 0f , -45f );
		}
	}
	
	/// <summary>
	/// Clears the stop flag and pushes the speed saved on EXIT back to the pools. m_fSpeed is not
	/// changed here.
	/// </summary>
	public void restart()
	{
		m_IsStop = false;
		Objectspeed(m_fMemorySpeed);
	}
	
	/// <summary>
	/// Freezes a sprite animation on its current frame by setting its frames per second to 0. The
	/// sprite must carry a UISpriteAnimation, or the assignment throws.
	/// </summary>
	public void FrameStop(UISprite sp)
	{
		UISpriteAnimation sa = sp.GetComponent<UISpriteAnimation>();
		sa.framesPerSecond = 0;
	}
	
	/// <summary>
	/// Maps a choice from 1 to 6 to a character name that MotionLoad uses. Any other value falls to
	/// default and leaves the previous name unchanged.
	/// </summary>
	public void DogChoice( int iChoice )
	{
		switch ( iChoice )
		{
		case 1:
			m_strCharacter = "boy1";
			break;
		case 2:
			m_strCharacter = "boy2";
			break;
		case 3:
			m_strCharacter = "boy3";
			break;
		case 4:
			m_strCharacter = "girl1";
			break;
		case 5:
			m_strCharacter = "girl2";
			break;
		case 6:
			m_strCharacter = "girl3";
			break;
		default:
			break;
		}
		
	}
	
	/// <summary>
	/// Builds the atlas path from the chosen character name. For example, choice 4 loads
	/// "UI/Atlas/minigame_motion_girl1" and shows the sprite "girl1_run_01". The loaded resource
	/// must have a UIAtlas component.
	/// </summary>
	public void MotionLoad()
	{
		string str= "UI/Atlas/"; 
		GameObject obj= null;
		obj = ResMgr.Load<GameObject>(str+ "minigame_motion_"+ m_strCharacter);
		UIAtlas atlas = obj.GetComponent<UIAtlas>();
		
		m_pDog.atlas = atlas;
		m_pDog.spriteName = m_strCharacter + "_run_" + "01";
	}

	/// <summary>
	/// Stores the speed so GetSpeed reports it, and also pushes it to the pools. Objectspeed alone
	/// only pushes it, which is how EXIT can zero the objects while keeping m_fSpeed.
	/// </summary>
	public void SetSpeed(float speed)
	{
		m_fSpeed = speed;
		Objectspeed(speed);
	}
	
	/// <summary>
	/// Writes the same speed to the RunObjectMgr of each pooled item, obstacle, drop item and event
	/// object, active or not. Unity's GetComponent returns null when the component is missing, so
	/// every clone must carry RunObjectMgr or the assignment throws NullReferenceException.
	/// </summary>
	public void Objectspeed (float speed)
	{
		foreach ( GameObject obj in m_pScoreList)
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.SetSpeed = speed;
			
		}
		
		foreach ( GameObject obj in m_pMagnetList)
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.SetSpeed = speed;
			
		}
		
		foreach ( GameObject obj in m_pPotionList)
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.SetSpeed = speed;
			
		}
		
		foreach ( GameObject obj in m_pCoinList)
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.SetSpeed = speed;
			
		}
		
		foreach ( GameObject obj in m_pBoostList)
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.SetSpeed = speed;
			
		}
		
		foreach ( GameObject obj in m_pObstacle_large)
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.SetSpeed = speed;
			
		}
		
		foreach ( GameObject obj in m_pObstacle_s)
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.SetSpeed = speed;
			
		}
		
		foreach ( GameObject obj in m_pObstacle_s2)
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.SetSpeed = speed;
			
		}
		
		foreach ( GameObject obj in m_pObstacle_Trap_S)
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.SetSpeed = speed;
			
		}
		
		foreach ( GameObject obj in m_pObstacle_Trap_L)
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.SetSpeed = speed;
			
		}
		
		foreach ( GameObject obj in m_pDropItemList)
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.SetSpeed = speed;
		}
		
		foreach( GameObject obj in m_pEventObjList1 )
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.SetSpeed = speed;
		}
		
		foreach( GameObject obj in m_pEventObjList2 )
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.SetSpeed = speed;
		}
		
		foreach( GameObject obj in m_pEventObjList3 )
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.SetSpeed = speed;
		}
		
		foreach( GameObject obj in m_pEventObjList4 )
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.SetSpeed = speed;
		}
		
		foreach( GameObject obj in m_pEventObjList5 )
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.SetSpeed = speed;
		}
		
		foreach( GameObject obj in m_pEventObjList6 )
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.SetSpeed = speed;
		}
		
		foreach( GameObject obj in m_pEventObjList7 )
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.SetSpeed = speed;
		}
		
		foreach( GameObject obj in m_pEventObjList8 )
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.SetSpeed = speed;
		}
		
		foreach( GameObject obj in m_pEventObjList9 )
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.SetSpeed = speed;
		}
	}
	
	/// <summary>
	/// Loads every prefab from the "UI/RunGameObj/" resource folder into the public fields. It must
	/// run before InitObject, which instantiates from them.
	/// </summary>
	public void ObjectLoad()
	{
		string str = "UI/RunGameObj/";
		
		cMagnet = ResMgr.Load<GameObject>( str + Magnet );
		cBooster = ResMgr.Load<GameObject>( str + Booster );
		cPotion = ResMgr.Load<GameObject>( str + Potion );
		cScore = ResMgr.Load<GameObject>( str + Score );
		cOBS_L = ResMgr.Load<GameObject>( str + OBS_L);
		cOBS_S = ResMgr.Load<GameObject>( str + OBS_S);
		cOBS_S2 = ResMgr.Load<GameObject>( str + OBS_S2);
		cOBS_TRAP_S = ResMgr.Load<GameObject>( str + OBS_TRAP_S);
		cOBS_TRAP_L = ResMgr.Load<GameObject>( str + OBS_TRAP_L);
		cEffect = ResMgr.Load<GameObject> ( str + Effect ); 
		cCoin = ResMgr.Load<GameObject> ( str + Coin );
		cEventObj1 = ResMgr.Load<GameObject> ( str + EventObj1 );
		cEventObj2 = ResMgr.Load<GameObject> ( str + EventObj2 );
		cEventObj3 = ResMgr.Load<GameObject> ( str + EventObj3 );
		cEventObj4 = ResMgr.Load<GameObject> ( str + EventObj4 );
		cEventObj5 = ResMgr.Load<GameObject> ( str + EventObj5 );
		cEventObj6 = ResMgr.Load<GameObject> ( str + EventObj6 );
		cEventObj7 = ResMgr.Load<GameObject> ( str + EventObj7 );
		cEventObj8 = ResMgr.Load<GameObject> ( str + EventObj8 );
		cEventObj9 = ResMgr.Load<GameObject> ( str + EventObj9 );
	}
	
	public float GetSpeed()
	{
		return m_fSpeed;
	}
	
	/// <summary>
	/// Reads a map resource shaped as rows/row elements, each with code, PosX and PosY children. A
	/// row missing a child makes SelectSingleNode return null and throws. Text that is not a number
	/// makes int.Parse or float.Parse throw FormatException. float.Parse uses the current culture,
	/// while XMLWrite writes whole numbers, so saved files carry no decimal separator.
	/// </summary>
	public List<MapData> MapDataLoad(string path)
	{
		TextAsset ta = (TextAsset)ResMgr.Load(path); 
		
		XmlDocument xml = new XmlDocument();
		// With no resolver, XmlDocument does not fetch external DTDs or entities while parsing.
		xml.XmlResolver = null;
		xml.LoadXml( ta.text );
		List<MapData> mapList = new List<MapData>();
		
		XmlNodeList rows = xml.SelectNodes("rows/row");
		
		foreach( XmlNode xn in rows )
		{
			MapData mD= new MapData();
			
			string strcode = string.Empty;
			
			strcode = xn.SelectSingleNode("code").InnerText;
			mD.code = int.Parse(xn.SelectSingleNode("code").InnerText);
			mD.PosX = float.Parse(xn.SelectSingleNode("PosX").InnerText);
			mD.PosY = float.Parse(xn.SelectSingleNode("PosY").InnerText);
			
			mapList.Add (mD);
		}
		
		return mapList;
	}
	
	/// <summary>
	/// Probes resource paths MapData_1 to MapData_99 and parses each one that exists into
	/// m_tMapData under its number. Gaps are allowed: if only files 1, 2 and 5 exist, the keys are
	/// 1, 2 and 5, and typing 3 in the file box later makes ObjectBatch return without placing
	/// anything.
	/// </summary>
	public void ReadXmlData()
	{
		string filePath = "3D/MapData/MapData_";
		
		for ( int i=1; i<=99; i++)
		{
			if( (TextAsset)ResMgr.Load( filePath + i ) != null )
			{
				// The log calls ResMgr.Load again just to print the asset, and MapDataLoad loads
				// it a third time.
				Debug.Log ( "File exist :" + filePath + i + ".xml = " + (TextAsset)ResMgr.Load( filePath + i ));
				List<MapData> list = new List<MapData>();
				list = MapDataLoad ( filePath + i );
				
				m_tMapData.Add ( i , list);
			}
			else
			{
				Debug.Log ( "File Not exist :" + filePath + i + ".xml = " + (TextAsset)ResMgr.Load( filePath + i ));
			}
		}
		
		m_bMapDataLoad = true;
	}
	
	/// <summary>
	/// Clones every pool from the loaded prefabs. Sizes are 200 score objects, 6 each of booster,
	/// magnet and potion, 100 coins, 20 each of the three plain obstacles, 5 of each trap, 100 of
	/// each event object and 17 drop items. Pool size caps how many of one kind a map can show,
	/// because ResetObject skips rows once a pool has no inactive object left. Calling this twice
	/// appends a second set to each pool.
	/// </summary>
	public void InitObject()
	{
		GameObject obj = null;
		for ( int i=0; i<200; i++)
		{
			obj = GameObject.Instantiate( cScore , Vector3.zero , Quaternion.identity ) as GameObject;
			// Items use a uniform scale of 0.0018. Obstacles below use 0.0016 on x.
			obj.transform.localScale = new Vector3( 0.0018f , 0.0018f , 0.0018f);
			obj.transform.parent = m_trItem;
			// Every clone is parked at local x 2000 and deactivated, so it stays unplaced until
			// ResetObject activates it and moves it.
			obj.transform.localPosition = new Vector3( 2000f , 0f , 0f);
			// LinkObject runs while the clone is still active, before SetActive(false).
			obj.GetComponent<RunObjectMgr>().LinkObject();
			obj.SetActive(false);
			m_pScoreList.Add ( obj );
		}
		
		for ( int i=0; i<6; i++)
		{
			obj = GameObject.Instantiate( cBooster , Vector3.zero , Quaternion.identity ) as GameObject;
			obj.transform.localScale = new Vector3( 0.0018f , 0.0018f , 0.0018f);
			obj.transform.parent = m_trItem;
			obj.transform.localPosition = new Vector3( 2000f , 0f , 0f);
			obj.GetComponent<RunObjectMgr>().LinkObject();
			obj.SetActive(false);
			m_pBoostList.Add ( obj );
		}
		
		for ( int i=0; i<6; i++)
		{
			obj = GameObject.Instantiate( cMagnet , Vector3.zero , Quaternion.identity ) as GameObject;
			obj.transform.localScale = new Vector3( 0.0018f , 0.0018f , 0.0018f);
			obj.transform.parent = m_trItem;
			obj.transform.localPosition = new Vector3( 2000f , 0f , 0f);
			obj.GetComponent<RunObjectMgr>().LinkObject();
			obj.SetActive(false);
			m_pMagnetList.Add ( obj );
		}
		
		for ( int i=0; i<6; i++)
		{
			obj = GameObject.Instantiate( cPotion , Vector3.zero , Quaternion.identity ) as GameObject;
			obj.transform.localScale = new Vector3( 0.0018f , 0.0018f , 0.0018f);
			obj.transform.parent = m_trItem;
			obj.transform.localPosition = new Vector3( 2000f , 0f , 0f);
			obj.GetComponent<RunObjectMgr>().LinkObject();
			obj.SetActive(false);
			m_pPotionList.Add ( obj );
		}
		
		for ( int i = 0; i < 100 ; i++ )
		{
			obj = GameObject.Instantiate ( cCoin , Vector3.zero , Quaternion.identity ) as GameObject;
			obj.transform.localScale = new Vector3( 0.0018f , 0.0018f , 0.0018f);
			obj.transform.parent = m_trItem;
			obj.transform.localPosition = new Vector3( 2000f , 0f , 0f );
			obj.GetComponent<RunObjectMgr>().LinkObject();
			obj.SetActive(false);
			m_pCoinList.Add ( obj );
		}
		
		// 장애물.
		
		for ( int i = 0; i < 20 ; i++ )
		{
			obj = GameObject.Instantiate ( cOBS_L , Vector3.zero , Quaternion.identity ) as GameObject;
			obj.transform.localScale = new Vector3( 0.0016f , 0.0016f , 0.0018f);
			obj.transform.parent = m_trObstacle;
			// Each obstacle kind starts at its own parked y (-240, -360 or -370). ResetObject
			// later overwrites both x and y with the row values.
			obj.transform.localPosition = new Vector3( 2000f , -240f , 0f );
			obj.GetComponent<RunObjectMgr>().LinkObject();
			obj.SetActive(false);
			m_pObstacle_large.Add ( obj );
		}
		
		for ( int i = 0; i < 20 ; i++ )
		{
			obj = GameObject.Instantiate ( cOBS_S , Vector3.zero , Quaternion.identity ) as GameObject;
			obj.transform.localScale = new Vector3( 0.0016f , 0.0018f , 0.0018f);
			obj.transform.parent = m_trObstacle;
			obj.transform.localPosition = new Vector3( 2000f , -360f , 0f );
			obj.GetComponent<RunObjectMgr>().LinkObject();
			obj.SetActive(false);
			m_pObstacle_s.Add ( obj );
		}
		
		for ( int i = 0; i < 20 ; i++ )
		{
			obj = GameObject.Instantiate ( cOBS_S2, Vector3.zero , Quaternion.identity ) as GameObject;
			obj.transform.localScale = new Vector3( 0.0016f , 0.0018f , 0.0018f);
			obj.transform.parent = m_trObstacle;
			obj.transform.localPosition = new Vector3( 2000f , -370f , 0f );
			obj.GetComponent<RunObjectMgr>().LinkObject();
			obj.SetActive(false);
			m_pObstacle_s2.Add ( obj );
		}
		
		for ( int i = 0; i < 5 ; i++ )
		{
			obj = GameObject.Instantiate ( cOBS_TRAP_S, Vector3.zero , Quaternion.identity ) as GameObject;
			obj.transform.localScale = new Vector3( 0.0016f , 0.0018f , 0.0018f);
			obj.transform.parent = m_trObstacle;
			obj.transform.localPosition = new Vector3( 2000f , -370f , 0f );
			obj.GetComponent<RunObjectMgr>().LinkObject();
			obj.SetActive(false);
			m_pObstacle_Trap_S.Add ( obj );
		}
		
		for ( int i = 0; i < 5 ; i++ )
		{
			obj = GameObject.Instantiate ( cOBS_TRAP_L, Vector3.zero , Quaternion.identity ) as GameObject;
			obj.transform.localScale = new Vector3( 0.0016f , 0.0018f , 0.0018f);
			obj.transform.parent = m_trObstacle;
			obj.transform.localPosition = new Vector3( 2000f , -370f , 0f );
			obj.GetComponent<RunObjectMgr>().LinkObject();
			obj.SetActive(false);
			m_pObstacle_Trap_L.Add ( obj );
		}
		
		
		
		
		
		for ( int i = 0; i < 100 ; i ++ )
		{
			obj = GameObject.Instantiate ( cEventObj1 , Vector3.zero , Quaternion.identity ) as GameObject;
			obj.transform.localScale = new Vector3( 0.0018f , 0.0018f , 0.0018f);
			obj.transform.parent = m_trItem;
			obj.transform.localPosition = new Vector3( 2000f , 0f , 0f);
			obj.GetComponent<RunObjectMgr>().LinkObject();
			obj.SetActive(false);
			m_pEventObjList1.Add ( obj );
		}
		
		for ( int i = 0; i < 100 ; i ++ )
		{
			obj = GameObject.Instantiate ( cEventObj2 , Vector3.zero , Quaternion.identity) as GameObject;
			obj.transform.localScale = new Vector3( 0.0018f , 0.0018f , 0.0018f);
			obj.transform.parent = m_trItem;
			obj.transform.localPosition = new Vector3( 2000f , 0f , 0f);
			obj.GetComponent<RunObjectMgr>().LinkObject();
			obj.SetActive(false);
			m_pEventObjList2.Add ( obj );
		}
		
		for ( int i = 0; i < 100 ; i ++ )
		{
			obj = GameObject.Instantiate ( cEventObj3 , Vector3.zero , Quaternion.identity) as GameObject;
			obj.transform.localScale = new Vector3( 0.0018f , 0.0018f , 0.0018f);
			obj.transform.parent = m_trItem;
			obj.transform.localPosition = new Vector3( 2000f , 0f , 0f);
			obj.GetComponent<RunObjectMgr>().LinkObject();
			obj.SetActive(false);
			m_pEventObjList3.Add ( obj );
		}
		
		for ( int i = 0; i < 100 ; i ++ )
		{
			obj = GameObject.Instantiate ( cEventObj4 , Vector3.zero , Quaternion.identity) as GameObject;
			obj.transform.localScale = new Vector3( 0.0018f , 0.0018f , 0.0018f);
			obj.transform.parent = m_trItem;
			obj.transform.localPosition = new Vector3( 2000f , 0f , 0f);
			obj.GetComponent<RunObjectMgr>().LinkObject();
			obj.SetActive(false);
			m_pEventObjList4.Add ( obj );
		}
		
		for ( int i = 0; i < 100 ; i ++ )
		{
			obj = GameObject.Instantiate ( cEventObj5 , Vector3.zero , Quaternion.identity) as GameObject;
			obj.transform.localScale = new Vector3( 0.0018f , 0.0018f , 0.0018f);
			obj.transform.parent = m_trItem;
			obj.transform.localPosition = new Vector3( 2000f , 0f , 0f);
			obj.GetComponent<RunObjectMgr>().LinkObject();
			obj.SetActive(false);
			m_pEventObjList5.Add ( obj );
		}
		
		for ( int i = 0; i < 100 ; i ++ )
		{
			obj = GameObject.Instantiate ( cEventObj6 , Vector3.zero , Quaternion.identity) as GameObject;
			obj.transform.localScale = new Vector3( 0.0018f , 0.0018f , 0.0018f);
			obj.transform.parent = m_trItem;
			obj.transform.localPosition = new Vector3( 2000f , 0f , 0f);
			obj.GetComponent<RunObjectMgr>().LinkObject();
			obj.SetActive(false);
			m_pEventObjList6.Add ( obj );
		}
		
		for ( int i = 0; i < 100 ; i ++ )
		{
			obj = GameObject.Instantiate ( cEventObj7 , Vector3.zero , Quaternion.identity) as GameObject;
			obj.transform.localScale = new Vector3( 0.0018f , 0.0018f , 0.0018f);
			obj.transform.parent = m_trItem;
			obj.transform.localPosition = new Vector3( 2000f , 0f , 0f);
			obj.GetComponent<RunObjectMgr>().LinkObject();
			obj.SetActive(false);
			m_pEventObjList7.Add ( obj );
		}
		
		for ( int i = 0; i < 100 ; i ++ )
		{
			obj = GameObject.Instantiate ( cEventObj8 , Vector3.zero , Quaternion.identity) as GameObject;
			obj.transform.localScale = new Vector3( 0.0018f , 0.0018f , 0.0018f);
			obj.transform.parent = m_trItem;
			obj.transform.localPosition = new Vector3( 2000f , 0f , 0f);
			obj.GetComponent<RunObjectMgr>().LinkObject();
			obj.SetActive(false);
			m_pEventObjList8.Add ( obj );
		}
		
		for ( int i = 0; i < 100 ; i ++ )
		{
			obj = GameObject.Instantiate ( cEventObj9 , Vector3.zero , Quaternion.identity) as GameObject;
			obj.transform.localScale = new Vector3( 0.0018f , 0.0018f , 0.0018f);
			obj.transform.parent = m_trItem;
			obj.transform.localPosition = new Vector3( 2000f , 0f , 0f);
			obj.GetComponent<RunObjectMgr>().LinkObject();
			obj.SetActive(false);
			m_pEventObjList9.Add ( obj );
		}
		
		// 드랍아이템.
		
		for ( int i = 1; i < 18; i ++)
		{
			GameObject temp = ResMgr.Load<GameObject> ( "UI/RunGameObj/DropItem_" + i );
			obj = GameObject.Instantiate ( temp , Vector3.zero , Quaternion.identity ) as GameObject;
			obj.transform.localScale = new Vector3( 0.0018f , 0.0018f , 0.0018f);
			obj.transform.parent = m_trItem;
			obj.transform.localPosition = new Vector3( 2000f , 0f , 0f);
			obj.GetComponent<RunObjectMgr>().LinkObject();
			obj.SetActive(false);
			m_pDropItemList.Add (obj);
		}
	}
	
	public void ObjectBatch()
	{
		// Text that is not a whole number, such as "a1", returns without touching the pools; the
		// Load button only rejects empty text before calling here.
		int fileNum;
		// The map number comes from the same text box that Save uses as a file name.
		if( int.TryParse( m_pFileName.value , out fileNum ) == false )
			return;
		
		List<MapData> list = new List<MapData>();
		// The out parameter replaces the new list. It is looked up again for the log line, and the
		// third lookup below is the one that decides whether to continue.
		m_tMapData.TryGetValue( fileNum , out list );
		
		Debug.Log ( "MapData Load : " + m_tMapData.TryGetValue( fileNum , out list));
		if( m_tMapData.TryGetValue( fileNum , out list ) == false)
			return;
		
		// Rows are placed in file order. Within one pool, each row takes the next free object.
		foreach( MapData md in list )
		{
			// Some cases are matched through RunObjectMgr.eObject casts and others as plain
			// numbers. Either way, the case decides which pool takes the row. The two traps are
			// the only obstacles passed true.
			switch ( md.code ) 
			{
			case (int)RunObjectMgr.eObject.SCORE:
				ResetObject ( m_pScoreList , md , true );
				break;
				
			case 2:
				ResetObject ( m_pBoostList , md , true );
				break;
				
			case (int)RunObjectMgr.eObject.POTION:
				ResetObject ( m_pPotionList , md , true );
				break;
				
			case 4:
				ResetObject ( m_pMagnetList , md , true );
				break;
				
			case 5:
				ResetObject ( m_pObstacle_large , md , false );
				break;
				
			case 6:
				ResetObject ( m_pObstacle_s , md , false);
				break;
				
			case 7:
				ResetObject ( m_pObstacle_s2 , md , false );
				break;
				
			case (int)RunObjectMgr.eObject.COIN:
				ResetObject ( m_pCoinList , md , true );
				break;
				
			case (int)RunObjectMgr.eObject.EVENT_OBJ1:
				ResetObject ( m_pEventObjList1 , md , true );
				break;
				
			case (int)RunObjectMgr.eObject.EVENT_OBJ2:
				ResetObject ( m_pEventObjList2 , md , true );
				break;
			
			case (int)RunObjectMgr.eObject.EVENT_OBJ3:
				ResetObject ( m_pEventObjList3 , md , true );
				break;
				
			case (int)RunObjectMgr.eObject.EVENT_OBJ4:
				ResetObject ( m_pEventObjList4 , md , true );
				break;
				
			case (int)RunObjectMgr.eObject.EVENT_OBJ5:
				ResetObject ( m_pEventObjList5 , md , true );
				break;
				
			case (int)RunObjectMgr.eObject.EVENT_OBJ6:
				ResetObject ( m_pEventObjList6 , md , true );
				break;
				
			case (int)RunObjectMgr.eObject.EVENT_OBJ7:
				ResetObject ( m_pEventObjList7 , md , true );
				break;
				
			case (int)RunObjectMgr.eObject.EVENT_OBJ8:
				ResetObject ( m_pEventObjList8 , md , true );
				break;
				
			case (int)RunObjectMgr.eObject.EVENT_OBJ9:
				ResetObject ( m_pEventObjList9 , md , true );
				break;
				
			case (int)RunObjectMgr.eObject.OBSTACLE_TRAP_S:
				ResetObject ( m_pObstacle_Trap_S , md , true );
				break;
				
			case (int)RunObjectMgr.eObject.OBSTACLE_TRAP_L:
				ResetObject ( m_pObstacle_Trap_L , md , true );
				break;
				
			// Any code without a case is treated as a drop item and matched by RunObjectMgr.ID.
			default:
				ResetObjectDrop ( md.code , md , true );
				break;
			}
			
		}
		// Once placed, all objects are paused so they stay where the map put them while editing.
		ObjectPause(true);
	}
	
	/// <summary>
	/// Activates the first inactive object in the pool, sets its Step to 1 and moves it to the row
	/// position. If every object is already active, the row is dropped without notice. For example,
	/// a map with 7 magnet rows against a pool of 6 shows only the first 6.
	/// </summary>
	public void ResetObject(List<GameObject> pList , MapData pData , bool isItem )
	{
		RunObjectMgr rom;
		
		foreach( GameObject obj in pList )
		{
			// Active objects already belong to the current map, so they are passed over.
			if( obj.activeSelf == true )
				continue;
			
			if ( obj.activeSelf == false )
			{
				obj.SetActive(true);
				rom = obj.GetComponent<RunObjectMgr>();
				rom.Step = 1;
				obj.transform.localPosition = new Vector3 ( pData.PosX , pData.PosY , 0f );
				break;
			}
		}
	}
	
	/// <summary>
	/// Finds the drop item whose RunObjectMgr.ID equals the row code, activates it and places it.
	/// The pool holds one clone per drop item and an active match is not skipped, so a second row
	/// with the same code moves that same object. A code that matches no ID places nothing.
	/// </summary>
	public void ResetObjectDrop( int code , MapData pData , bool isItem )
	{
		RunObjectMgr rom;
		// Any int can be cast to the enum without a check. An unknown code simply finds no match
		// below.
		RunObjectMgr.eObject id = (RunObjectMgr.eObject)code;
		
		foreach ( GameObject obj in m_pDropItemList )
		{
			rom = obj.GetComponent<RunObjectMgr>();
			
			if ( rom.ID == id )
			{
				obj.SetActive ( true );
				rom.Step = 1;
				// X is shifted by 1920, the same distance the Back button pans the stage. XMLWrite
				// takes the same 1920 off again, so a row loaded at PosX 100 saves back as 100.
				obj.transform.localPosition = new Vector3( pData.PosX + 1920f , pData.PosY , 0f );
				break;
			}
		}
	}
	
	/// <summary>
	/// Lets callers check, and reset, whether ReadXmlData has already filled the map table.
	/// </summary>
	public bool isDataLoad
	{
		get { return m_bMapDataLoad;}
		set { m_bMapDataLoad = value;}
	}
	
	/// <summary>
	/// Read-only view of the stop flag that EXIT sets and restart clears.
	/// </summary>
	public bool isGameStop
	{
		get { return m_IsStop; }
	}
	
	/// <summary>
	/// Sets the RunObjectMgr Stop flag on the item, obstacle and event-object pools, inactive
	/// objects included. ObjectBatch passes true after placing a map.
	/// </summary>
	public void ObjectPause(bool stop)
	{
		foreach (GameObject obj in m_pScoreList)
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.Stop = stop;
		}
		
		foreach (GameObject obj in m_pMagnetList)
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.Stop = stop;
		}
		
		foreach (GameObject obj in m_pPotionList)
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.Stop = stop;
		}
		
		foreach (GameObject obj in m_pCoinList)
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.Stop = stop;
		}
		
		foreach (GameObject obj in m_pBoostList)
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.Stop = stop;
		}
		
		foreach (GameObject obj in m_pObstacle_large)
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.Stop = stop;
		}
		
		foreach (GameObject obj in m_pObstacle_s)
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.Stop = stop;
		}
		
		foreach (GameObject obj in m_pObstacle_s2)
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.Stop = stop;
		}
		
		foreach (GameObject obj in m_pObstacle_Trap_S)
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.Stop = stop;
		}
		
		foreach (GameObject obj in m_pObstacle_Trap_L)
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.Stop = stop;
		}
		
		foreach ( GameObject obj in m_pEventObjList1 )
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.Stop = stop;
		}
		
		foreach ( GameObject obj in m_pEventObjList2 )
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.Stop = stop;
		}
		
		foreach ( GameObject obj in m_pEventObjList3 )
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.Stop = stop;
		}
		
		foreach ( GameObject obj in m_pEventObjList4 )
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.Stop = stop;
		}
		
		foreach ( GameObject obj in m_pEventObjList5 )
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.Stop = stop;
		}
		
		foreach ( GameObject obj in m_pScoreList )
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.Stop = stop;
		}
		
		foreach ( GameObject obj in m_pEventObjList6 )
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.Stop = stop;
		}
		
		foreach ( GameObject obj in m_pEventObjList7 )
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.Stop = stop;
		}
		
		foreach ( GameObject obj in m_pEventObjList8 )
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.Stop = stop;
		}
		
		foreach ( GameObject obj in m_pEventObjList9 )
		{
			RunObjectMgr rom;
			rom = obj.GetComponent<RunObjectMgr>();
			rom.Stop = stop;
		}
	}
	
	/// <summary>
	/// Destroys each clone in every pool and empties the lists. Unity's Destroy takes effect at the
	/// end of the frame. Afterwards the pools are empty, so ObjectBatch places nothing until
	/// InitObject refills them.
	/// </summary>
	public void RemoveCloneObj()
	{
		foreach ( GameObject obj in m_pScoreList )
			GameObject.Destroy ( obj );
		m_pScoreList.Clear ();
		
		foreach ( GameObject obj in m_pMagnetList )
			GameObject.Destroy ( obj );
		m_pMagnetList.Clear ();
		
		foreach ( GameObject obj in m_pPotionList )
			GameObject.Destroy ( obj );
		m_pPotionList.Clear ();
		
		foreach ( GameObject obj in m_pCoinList )
			GameObject.Destroy ( obj );
		m_pCoinList.Clear ();
		
		foreach ( GameObject obj in m_pBoostList )
			GameObject.Destroy ( obj );
		m_pBoostList.Clear ();
		
		foreach ( GameObject obj in m_pObstacle_large )
			GameObject.Destroy ( obj );
		m_pObstacle_large.Clear ();
		
		foreach ( GameObject obj in m_pObstacle_s )
			GameObject.Destroy ( obj );
		m_pObstacle_s.Clear ();
		
		foreach ( GameObject obj in m_pObstacle_s2 )
			GameObject.Destroy ( obj );
		m_pObstacle_s2.Clear ();
		
		foreach ( GameObject obj in m_pObstacle_Trap_S )
			GameObject.Destroy ( obj );
		m_pObstacle_Trap_S.Clear ();
		
		foreach ( GameObject obj in m_pObstacle_Trap_L )
			GameObject.Destroy ( obj );
		m_pObstacle_Trap_L.Clear ();
		
		foreach ( GameObject obj in m_pDropItemList )
			GameObject.Destroy ( obj );
		m_pDropItemList.Clear ();
		
		foreach ( GameObject obj in m_pEventObjList1 )
			GameObject.Destroy ( obj );
		m_pEventObjList1.Clear ();
		
		foreach ( GameObject obj in m_pEventObjList2 )
			GameObject.Destroy ( obj );
		m_pEventObjList2.Clear ();
		
		foreach ( GameObject obj in m_pEventObjList3 )
			GameObject.Destroy ( obj );
		m_pEventObjList3.Clear ();
		
		foreach ( GameObject obj in m_pEventObjList4 )
			GameObject.Destroy ( obj );
		m_pEventObjList4.Clear ();
		
		foreach ( GameObject obj in m_pEventObjList5 )
			GameObject.Destroy ( obj );
		m_pEventObjList5.Clear ();
		
		foreach ( GameObject obj in m_pEventObjList6 )
			GameObject.Destroy ( obj );
		m_pEventObjList6.Clear ();
		
		foreach ( GameObject obj in m_pEventObjList7 )
			GameObject.Destroy ( obj );
		m_pEventObjList7.Clear ();
		
		foreach ( GameObject obj in m_pEventObjList8 )
			GameObject.Destroy ( obj );
		m_pEventObjList8.Clear ();
		
		foreach ( GameObject obj in m_pEventObjList9 )
			GameObject.Destroy ( obj );
		m_pEventObjList9.Clear ();
	}
	
	/// <summary>
	/// Resets the background layers to the first stage: in each layer root, child Stage1 is shown
	/// and Stage2 and Stage3 are hidden. Each root must contain all three children, or the
	/// SetActive call on the missing one throws.
	/// </summary>
	public void ObjectIntialize()
	{
		GameObject obj;
		for ( int i=1; i<=3; i++)
		{	
			
			obj = Find.FindChildObject ( m_pStaticBackf , "Stage" + i );
			
			if( i == 1)
				obj.SetActive(true);
			else
				obj.SetActive(false);
		}
		
		for ( int i=1; i<=3; i++)
		{	
			
			obj = Find.FindChildObject ( m_pStaticBackb , "Stage" + i );
			
			if( i == 1)
				obj.SetActive(true);
			else
				obj.SetActive(false);
		}
		
		for ( int i=1; i<=3; i++)
		{	
			
			obj = Find.FindChildObject ( m_pFarBackf , "Stage" + i );
			
			if( i == 1)
				obj.SetActive(true);
			else
				obj.SetActive(false);
		}
		
		for ( int i=1; i<=3; i++)
		{	
			
			obj = Find.FindChildObject ( m_pFarBackb , "Stage" + i );
			
			if( i == 1)
				obj.SetActive(true);
			else
				obj.SetActive(false);
		}
		
		for ( int i=1; i<=3; i++)
		{
			obj = Find.FindChildObject ( m_pNearBackf , "Stage" + i );
			
			if ( i == 1)
				obj.SetActive(true);
			else
				obj.SetActive(false);
		}
		
		for ( int i=1; i<=3; i++)
		{
			obj = Find.FindChildObject ( m_pNearBackb , "Stage" + i );
			
			if ( i == 1)
				obj.SetActive(true);
			else
				obj.SetActive(false);
		}
		
		for ( int i=1; i<= 3; i ++ )
		{
			obj = Find.FindChildObject ( m_pRoad , "Stage" + i );
			
			if ( i == 1)
				obj.SetActive(true);
			else
				obj.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// Switches every background layer, both road roots included, to the chosen stage set. It first
	/// hides Stage1 to Stage3 in a layer and then shows "Stage" plus iStage, so exactly one set
	/// stays visible per layer.
	/// </summary>
	private void ImgChangeAll( int iStage )
	{
		GameObject obj;
		for ( int i=1; i<=3; i++)
		{	
			obj = Find.FindChildObject ( m_pNearBackf , "Stage" + i );
			
			obj.SetActive(false);
					
		}
		
		obj = Find.FindChildObject ( m_pNearBackf , "Stage" + iStage );
		
		obj.SetActive(true);
		
		for ( int i=1; i<=3; i++)
		{	
			obj = Find.FindChildObject ( m_pNearBackb , "Stage" + i );
			
			obj.SetActive (false);
					
		}
		
		obj = Find.FindChildObject ( m_pNearBackb , "Stage" + iStage );
		obj.SetActive(true);
		
		for ( int i=1; i<=3; i++)
		{	
			obj = Find.FindChildObject ( m_pFarBackf , "Stage" + i );
			obj.SetActive(false);
		}
		
		obj = Find.FindChildObject ( m_pFarBackf , "Stage" + iStage );
		obj.SetActive(true);
		
		for ( int i=1; i<=3; i++)
		{	
			obj = Find.FindChildObject ( m_pFarBackb , "Stage" + i );
			obj.SetActive (false);
		}
		
		obj = Find.FindChildObject ( m_pFarBackb , "Stage" + iStage );
		obj.SetActive (true);
		
		for ( int i=1; i<=3; i++)
		{	
			obj = Find.FindChildObject ( m_pStaticBackf , "Stage" + i );
			obj.SetActive(false);
		}
		
		obj = Find.FindChildObject ( m_pStaticBackf , "Stage" + iStage );
		obj.SetActive(true);
		
		
		for ( int i=1; i<=3; i++)
		{	
			obj = Find.FindChildObject ( m_pStaticBackb , "Stage" + i );
			obj.SetActive (false);
		}
		
		obj = Find.FindChildObject ( m_pStaticBackb , "Stage" + iStage );
		obj.SetActive (true);
		
		for ( int i=1; i<=3; i++)
		{
			obj = Find.FindChildObject ( m_pRoad , "Stage" + i );
			
			obj.SetActive(false);
		}
		
		obj = Find.FindChildObject ( m_pRoad , "Stage" + iStage );
		obj.SetActive(true);
		
		for ( int i=1; i<=3; i++)
		{
			obj = Find.FindChildObject ( m_pRoad2 , "Stage" + i );
			obj.SetActive (false);
		}
		
		obj = Find.FindChildObject ( m_pRoad2 , "Stage" + iStage );
		obj.SetActive (true);
	}
	
	/// <summary>
	/// Builds a rows document from every active pooled object and writes it to D:/ plus the typed
	/// name, with no extension added. Rows are grouped by pool in a fixed order, not by placement
	/// order. Load reads from m_tMapData, not from this file.
	/// </summary>
	public void XMLWrite()
	{
		// The document starts with an XML 1.0 declaration that names UTF-8, followed by a single
		// rows root element.
		XmlDocument xml = new XmlDocument();
		XmlDeclaration xn1 = xml.CreateXmlDeclaration("1.0", "UTF-8", null);
		xml.AppendChild(xn1);
		
		XmlElement root = xml.CreateElement("rows");
		xml.AppendChild(root);
		
		foreach (GameObject obj in m_pScoreList)
		{
			
			// Only active objects count as placed, so inactive pool entries are skipped.
			if( obj.activeSelf == false )
				continue;
			
			if( m_pScoreList == null  )
				break;
			
			if( obj == null)
				continue;
			
			XmlElement node = (XmlElement)root.AppendChild(xml.CreateElement("row"));
			
			// The code is the object's own RunObjectMgr.ID written as a number, so a reloaded row
			// is routed by that same value in ObjectBatch.
			node.AppendChild(xml.CreateElement("code")).InnerText = GetCode( obj.GetComponent<RunObjectMgr>().ID );
			// Positions are truncated toward zero by the int cast: an x of 12.7 is saved as 12 and
			// -3.9 as -3.
			node.AppendChild(xml.CreateElement("PosX")).InnerText = ((int)obj.transform.localPosition.x).ToString();
			node.AppendChild(xml.CreateElement("PosY")).InnerText = ((int)obj.transform.localPosition.y).ToString();
		}
		
		foreach (GameObject obj in m_pBoostList)
		{
			if( obj.activeSelf == false )
				continue;
			
			if( m_pBoostList == null )
				break;
			
			if( obj == null)
				continue;
			
			XmlElement node = (XmlElement)root.AppendChild(xml.CreateElement("row"));
			
			node.AppendChild(xml.CreateElement("code")).InnerText = GetCode ( obj.GetComponent<RunObjectMgr>().ID );
			node.AppendChild(xml.CreateElement("PosX")).InnerText = ((int)obj.transform.localPosition.x).ToString();
			node.AppendChild(xml.CreateElement("PosY")).InnerText = ((int)obj.transform.localPosition.y).ToString();
		}
		
		foreach (GameObject obj in m_pCoinList)
		{
			if( obj.activeSelf == false )
				continue;
			
			if( m_pCoinList == null )
				break;
			
			if( obj == null)
				continue;

			XmlElement node = (XmlElement)root.AppendChild(xml.CreateElement("row"));
			
			node.AppendChild(xml.CreateElement("code")).InnerText = GetCode ( obj.GetComponent<RunObjectMgr>().ID );
			node.AppendChild(xml.CreateElement("PosX")).InnerText = ((int)obj.transform.localPosition.x).ToString();
			node.AppendChild(xml.CreateElement("PosY")).InnerText = ((int)obj.transform.localPosition.y).ToString();
		}
		
		foreach (GameObject obj in m_pPotionList)
		{
			
			if( obj.activeSelf == false )
				continue;
			
			if( m_pPotionList == null )
				break;
			
			if( obj == null)
				continue;
			
			XmlElement node = (XmlElement)root.AppendChild(xml.CreateElement("row"));
			
			node.AppendChild(xml.CreateElement("code")).InnerText = GetCode ( obj.GetComponent<RunObjectMgr>().ID );
			node.AppendChild(xml.CreateElement("PosX")).InnerText = ((int)obj.transform.localPosition.x).ToString();
			node.AppendChild(xml.CreateElement("PosY")).InnerText = ((int)obj.transform.localPosition.y).ToString();
		}
		
		foreach (GameObject obj in m_pMagnetList)
		{
			
			if( obj.activeSelf == false )
				continue;
			
			if( m_pMagnetList == null )
				break;
			
			if( obj == null)
				continue;
			
			XmlElement node = (XmlElement)root.AppendChild(xml.CreateElement("row"));
			
			node.AppendChild(xml.CreateElement("code")).InnerText = GetCode ( obj.GetComponent<RunObjectMgr>().ID );
			node.AppendChild(xml.CreateElement("PosX")).InnerText = ((int)obj.transform.localPosition.x).ToString();
			node.AppendChild(xml.CreateElement("PosY")).InnerText = ((int)obj.transform.localPosition.y).ToString();
		}
		
		foreach (GameObject obj in m_pObstacle_s)
		{
			
			if( obj.activeSelf == false )
				continue;
			
			if( m_pObstacle_s == null )
				break;
			
			if( obj == null)
				continue;
			
			XmlElement node = (XmlElement)root.AppendChild(xml.CreateElement("row"));
			
			node.AppendChild(xml.CreateElement("code")).InnerText = GetCode ( obj.GetComponent<RunObjectMgr>().ID );
			node.AppendChild(xml.CreateElement("PosX")).InnerText = ((int)obj.transform.localPosition.x).ToString();
			node.AppendChild(xml.CreateElement("PosY")).InnerText = ((int)obj.transform.localPosition.y).ToString();
		}
		
		foreach (GameObject obj in m_pObstacle_s2)
		{
			
			if( obj.activeSelf == false )
				continue;
			
			if( m_pObstacle_s2 == null )
				break;
			
			if( obj == null)
				continue;
			
			XmlElement node = (XmlElement)root.AppendChild(xml.CreateElement("row"));
			
			node.AppendChild(xml.CreateElement("code")).InnerText = GetCode ( obj.GetComponent<RunObjectMgr>().ID );
			node.AppendChild(xml.CreateElement("PosX")).InnerText = ((int)obj.transform.localPosition.x).ToString();
			node.AppendChild(xml.CreateElement("PosY")).InnerText = ((int)obj.transform.localPosition.y).ToString();
		}
	
		foreach (GameObject obj in m_pObstacle_large)
		{
			
			if( obj.activeSelf == false )
				continue;
			
			if( m_pObstacle_large == null )
				break;
			
			if( obj == null)
				continue;
			
			XmlElement node = (XmlElement)root.AppendChild(xml.CreateElement("row"));
			
			node.AppendChild(xml.CreateElement("code")).InnerText = GetCode ( obj.GetComponent<RunObjectMgr>().ID );
			node.AppendChild(xml.CreateElement("PosX")).InnerText = ((int)obj.transform.localPosition.x).ToString();
			node.AppendChild(xml.CreateElement("PosY")).InnerText = ((int)obj.transform.localPosition.y).ToString();
		}
		
		foreach (GameObject obj in m_pObstacle_Trap_S)
		{
			
			if( obj.activeSelf == false )
				continue;
			
			if( m_pObstacle_Trap_S == null )
				break;
			
			if( obj == null)
				continue;
			
			XmlElement node = (XmlElement)root.AppendChild(xml.CreateElement("row"));
			
			node.AppendChild(xml.CreateElement("code")).InnerText = GetCode ( obj.GetComponent<RunObjectMgr>().ID );
			node.AppendChild(xml.CreateElement("PosX")).InnerText = ((int)obj.transform.localPosition.x).ToString();
			node.AppendChild(xml.CreateElement("PosY")).InnerText = ((int)obj.transform.localPosition.y).ToString();
		}
		
		foreach (GameObject obj in m_pObstacle_Trap_L)
		{
			
			if( obj.activeSelf == false )
				continue;
			
			if( m_pObstacle_Trap_L == null )
				break;
			
			if( obj == null)
				continue;
			
			XmlElement node = (XmlElement)root.AppendChild(xml.CreateElement("row"));
			
			node.AppendChild(xml.CreateElement("code")).InnerText = GetCode ( obj.GetComponent<RunObjectMgr>().ID );
			node.AppendChild(xml.CreateElement("PosX")).InnerText = ((int)obj.transform.localPosition.x).ToString();
			node.AppendChild(xml.CreateElement("PosY")).InnerText = ((int)obj.transform.localPosition.y).ToString();
		}
		
		foreach (GameObject obj in m_pDropItemList)
		{
			
			if( obj.activeSelf == false )
				continue;
			
			if( m_pDropItemList == null )
				break;
			
			if( obj == null)
				continue;
			
			XmlElement node = (XmlElement)root.AppendChild(xml.CreateElement("row"));
			
			node.AppendChild(xml.CreateElement("code")).InnerText = GetCode ( obj.GetComponent<RunObjectMgr>().ID );
			// Drop items alone have 1920 subtracted from x, the inverse of the shift
			// ResetObjectDrop applies.
			node.AppendChild(xml.CreateElement("PosX")).InnerText = ((int)obj.transform.localPosition.x - 1920).ToString();
			node.AppendChild(xml.CreateElement("PosY")).InnerText = ((int)obj.transform.localPosition.y).ToString();
		}
		
		foreach ( GameObject obj in m_pEventObjList1 )
		{
			if( obj.activeSelf == false )
				continue;
			
			if( m_pEventObjList1 == null )
				break;
			
			if( obj == null)
				continue;
			
			XmlElement node = (XmlElement)root.AppendChild(xml.CreateElement("row"));
			
			node.AppendChild(xml.CreateElement("code")).InnerText = GetCode ( obj.GetComponent<RunObjectMgr>().ID );
			node.AppendChild(xml.CreateElement("PosX")).InnerText = ((int)obj.transform.localPosition.x).ToString();
			node.AppendChild(xml.CreateElement("PosY")).InnerText = ((int)obj.transform.localPosition.y).ToString();
		}
		
		foreach ( GameObject obj in m_pEventObjList2 )
		{
			if( obj.activeSelf == false )
				continue;
			
			if( m_pEventObjList2 == null )
				break;
			
			if( obj == null)
				continue;
			
			XmlElement node = (XmlElement)root.AppendChild(xml.CreateElement("row"));
			
			node.AppendChild(xml.CreateElement("code")).InnerText = GetCode ( obj.GetComponent<RunObjectMgr>().ID );
			node.AppendChild(xml.CreateElement("PosX")).InnerText = ((int)obj.transform.localPosition.x).ToString();
			node.AppendChild(xml.CreateElement("PosY")).InnerText = ((int)obj.transform.localPosition.y).ToString();
		}
		
		foreach ( GameObject obj in m_pEventObjList3 )
		{
			if( obj.activeSelf == false )
				continue;
			
			if( m_pEventObjList3 == null )
				break;
			
			if( obj == null)
				continue;
			
			XmlElement node = (XmlElement)root.AppendChild(xml.CreateElement("row"));
			
			node.AppendChild(xml.CreateElement("code")).InnerText = GetCode ( obj.GetComponent<RunObjectMgr>().ID );
			node.AppendChild(xml.CreateElement("PosX")).InnerText = ((int)obj.transform.localPosition.x).ToString();
			node.AppendChild(xml.CreateElement("PosY")).InnerText = ((int)obj.transform.localPosition.y).ToString();
		}
		
		foreach ( GameObject obj in m_pEventObjList4 )
		{
			if( obj.activeSelf == false )
				continue;
			
			if( m_pEventObjList4 == null )
				break;
			
			if( obj == null)
				continue;
			
			XmlElement node = (XmlElement)root.AppendChild(xml.CreateElement("row"));
			
			node.AppendChild(xml.CreateElement("code")).InnerText = GetCode ( obj.GetComponent<RunObjectMgr>().ID );
			node.AppendChild(xml.CreateElement("PosX")).InnerText = ((int)obj.transform.localPosition.x).ToString();
			node.AppendChild(xml.CreateElement("PosY")).InnerText = ((int)obj.transform.localPosition.y).ToString();
		}
		
		foreach ( GameObject obj in m_pEventObjList5 )
		{
			if( obj.activeSelf == false )
				continue;
			
			if( m_pEventObjList5 == null )
				break;
			
			if( obj == null)
				continue;
			
			XmlElement node = (XmlElement)root.AppendChild(xml.CreateElement("row"));
			
			node.AppendChild(xml.CreateElement("code")).InnerText = GetCode ( obj.GetComponent<RunObjectMgr>().ID );
			node.AppendChild(xml.CreateElement("PosX")).InnerText = ((int)obj.transform.localPosition.x).ToString();
			node.AppendChild(xml.CreateElement("PosY")).InnerText = ((int)obj.transform.localPosition.y).ToString();
		}
		
		foreach ( GameObject obj in m_pEventObjList6 )
		{
			if( obj.activeSelf == false )
				continue;
			
			if( m_pEventObjList6 == null )
				break;
			
			if( obj == null)
				continue;
			
			XmlElement node = (XmlElement)root.AppendChild(xml.CreateElement("row"));
			
			node.AppendChild(xml.CreateElement("code")).InnerText = GetCode ( obj.GetComponent<RunObjectMgr>().ID );
			node.AppendChild(xml.CreateElement("PosX")).InnerText = ((int)obj.transform.localPosition.x).ToString();
			node.AppendChild(xml.CreateElement("PosY")).InnerText = ((int)obj.transform.localPosition.y).ToString();
		}
		
		foreach ( GameObject obj in m_pEventObjList7 )
		{
			if( obj.activeSelf == false )
				continue;
			
			if( m_pEventObjList7 == null )
				break;
			
			if( obj == null)
				continue;
			
			XmlElement node = (XmlElement)root.AppendChild(xml.CreateElement("row"));
			
			node.AppendChild(xml.CreateElement("code")).InnerText = GetCode ( obj.GetComponent<RunObjectMgr>().ID );
			node.AppendChild(xml.CreateElement("PosX")).InnerText = ((int)obj.transform.localPosition.x).ToString();
			node.AppendChild(xml.CreateElement("PosY")).InnerText = ((int)obj.transform.localPosition.y).ToString();
		}
		
		foreach ( GameObject obj in m_pEventObjList8 )
		{
			if( obj.activeSelf == false )
				continue;
			
			if( m_pEventObjList8 == null )
				break;
			
			if( obj == null)
				continue;
			
			XmlElement node = (XmlElement)root.AppendChild(xml.CreateElement("row"));
			
			node.AppendChild(xml.CreateElement("code")).InnerText = GetCode ( obj.GetComponent<RunObjectMgr>().ID );
			node.AppendChild(xml.CreateElement("PosX")).InnerText = ((int)obj.transform.localPosition.x).ToString();
			node.AppendChild(xml.CreateElement("PosY")).InnerText = ((int)obj.transform.localPosition.y).ToString();
		}
		
		foreach ( GameObject obj in m_pEventObjList9 )
		{
			if( obj.activeSelf == false )
				continue;
			
			if( m_pEventObjList9 == null )
				break;
			
			if( obj == null)
				continue;
			
			XmlElement node = (XmlElement)root.AppendChild(xml.CreateElement("row"));
			
			node.AppendChild(xml.CreateElement("code")).InnerText = GetCode ( obj.GetComponent<RunObjectMgr>().ID );
			node.AppendChild(xml.CreateElement("PosX")).InnerText = ((int)obj.transform.localPosition.x).ToString();
			node.AppendChild(xml.CreateElement("PosY")).InnerText = ((int)obj.transform.localPosition.y).ToString();
		}
		// File.WriteAllText creates the file or overwrites an existing one, and writes UTF-8 by
		// default.
		System.IO.File.WriteAllText (@"D:/" + m_pFileName.value , xml.OuterXml);
		
		Debug.Log (xml.OuterXml);
	}
	
	private void envisibleObject()
	{
		
	}
	
	/// <summary>
	/// Returns the enum's integer value as text. For example, a value of 8 becomes "8".
	/// </summary>
	public string GetCode ( RunObjectMgr.eObject obj )
	{
		return ( (int)obj ).ToString();
	}
}
