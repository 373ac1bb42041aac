/*
 * Runs the kitchen screen in one of two scenes, default and meal, and switches the room, baby,
 * camera and top bar in UpdateContents according to the scene and meal type stored beforehand by
 * SetScene and SetMealType. While the default scene is active, OnUpdate projects each appliance's
 * "BtnDummy" child onto the screen every frame and moves its overlay button there. It hides a
 * button when the baby blocks the view or the player's level is too low, and in visit modes it
 * hides the prop buttons instead. Presses and releases on the screen-touch button drive camera
 * rotation through the camera handler, and a tap raycasts into the room to start a scale tween on
 * the touched appliance. When a tween finishes, OnTweenScaleFinished opens the wash, cook or
 * inventory UI that matches the prop. The back button stops the effect sound and queues a fade
 * plus the switch to the living-room UI on the shared delay sequence.
 */
using System;
using UnityEngine;


/// <summary>
/// Kitchen screen UI; the button fields stay null until Init runs, so Init must come before any
/// method that touches them.
/// </summary>
public class KitchenSceneUI : UI
{
	/// <summary>
	/// UpdateContents and OnUpdate handle only DEFAULT and MEAL; NUM_OF_SCENE only counts the
	/// entries.
	/// </summary>
	public enum eScene
	{
		DEFAULT = 0,
		MEAL,

		NUM_OF_SCENE,
	}

	/// <summary>
	/// Read only by the MEAL branch of UpdateContents: DEFAULT shows the "Bow" object, and any
	/// other value shows the "Bottle" object and attaches it to the baby.
	/// </summary>
	public enum eMealType
	{
		DEFAULT = 0,
		BOTTLE,

		NUM_OF_MEALTYPE,
	}

	/// <summary>
	/// Set up with the baby and main camera in UpdateContents, then updated each frame only while
	/// the scene is DEFAULT.
	/// </summary>
	private CameraHandler m_pCameraHandler = new CameraHandler();

	// contents form.
	//---------------
	private GameObject	 m_pBackBtn			= null;
	/// <summary>
	/// The button objects below are looked up by child name in Init.
	/// </summary>
	private GameObject	 m_pMenuBtn			= null;
	private GameObject	 m_pSyncBtn			= null;
	private GameObject	 m_pDishWasherBtn	= null;
	private GameObject	 m_pInductionBtn	= null;
	private GameObject	 m_pRangeBtn		= null;
	private GameObject	 m_pRefrigatorBtn	= null;
	/// <summary>
	/// Pressing this object starts a camera drag and tapping it raycasts into the room; its
	/// BoxCollider is switched by SetEnableScreenTouch.
	/// </summary>
	private GameObject	 m_pScreenTouchBtn	= null;

	/// <summary>
	/// Mouse position at the previous drag step; OnUpdate subtracts it from the current position to
	/// get the per-frame drag delta.
	/// </summary>
	private Vector3		m_PrevTouchPos = Vector3.zero;

	// contents data.
	//---------------
	private eScene m_eScene = eScene.DEFAULT;
	/// <summary>
	/// ResetContents does not clear this, so the last meal type stays in effect until SetMealType
	/// is called again.
	/// </summary>
	private eMealType m_eMealType = eMealType.DEFAULT;
	/// <summary>
	/// This class only stores the flag and reports it through IsLockBackKey; ResetContents clears
	/// it.
	/// </summary>
	private bool m_IsBackKeyLock = false;
	/// <summary>
	/// Set by a press on the screen-touch button and cleared by its release or by a press on any
	/// other object.
	/// </summary>
	private bool m_IsDrag = false;

	//------------------------------------------------------------------------------
	public override void Init()
	{
		// Runs the base initialisation before the child lookups below.
		base.Init();

		// contents form.
		//---------------
        m_pBackBtn          = Find.FindChildObject(this.gameObject, "BackBtn");
		// Each lookup depends on the child names in this UI's hierarchy, and VisibleBtns and
		// OnUpdate use the results without checking for null.
		m_pMenuBtn 			= Find.FindChildObject( this.gameObject, "MenusBtn" );
        m_pScreenTouchBtn   = Find.FindChildObject(this.gameObject, "ScreenTouchBtn");
        m_pSyncBtn = Find.FindChildObject(this.gameObject, "SyncBtn");
        m_pDishWasherBtn = Find.FindChildObject(this.gameObject, "DishWasherBtn");
        m_pInductionBtn = Find.FindChildObject(this.gameObject, "InductionBtn");
        m_pRangeBtn = Find.FindChildObject(this.gameObject, "RangeBtn");
        m_pRefrigatorBtn = Find.FindChildObject(this.gameObject, "RefrigatorBtn");
	}

	//------------------------------------------------------------------------------
	public override void ResetContents()
	{
		// Resets only the scene and the back-key lock; the meal type and drag state are kept.
		m_eScene = eScene.DEFAULT; 
		m_IsBackKeyLock = false;
	}

	//------------------------------------------------------------------------------
	public void LockBackKey()
	{
		m_IsBackKeyLock = true;
	}

	//------------------------------------------------------------------------------
	public void UnlockBackKey()
	{
		m_IsBackKeyLock = false;
	}

	//------------------------------------------------------------------------------
	public bool IsLockBackKey()
	{
		return m_IsBackKeyLock;
	}

	//------------------------------------------------------------------------------
	public void VisibleBtns( bool Is )
	{
        // Shows or hides the back, menu and every prop button together; the screen-touch button is
        // left alone.
        m_pBackBtn.SetActive(Is);
		m_pMenuBtn.SetActive( Is );
        m_pRangeBtn.SetActive(Is);
        m_pDishWasherBtn.SetActive(Is);
        m_pInductionBtn.SetActive(Is);
        m_pRefrigatorBtn.SetActive(Is);
        m_pSyncBtn.SetActive(Is);
    }

    //------------------------------------------------------------------------------
    private void VisiblePropBtns(bool Is )
    {
        // Calls SetActive only when a button's state differs from the requested one, so OnUpdate
        // can call this every frame in visit modes without repeating activations; the back and
        // menu buttons are not touched.
        if (Is)
        {
            if (!m_pRangeBtn.activeSelf)
            {
                m_pRangeBtn.SetActive(Is);
            }
            if (!m_pDishWasherBtn.activeSelf)
            {
                m_pDishWasherBtn.SetActive(Is);
            }
            if (!m_pInductionBtn.activeSelf)
            {
                m_pInductionBtn.SetActive(Is);
            }
            if (!m_pRefrigatorBtn.activeSelf)
            {
                m_pRefrigatorBtn.SetActive(Is);
            }
            if (!m_pSyncBtn.activeSelf)
            {
                m_pSyncBtn.SetActive(Is);
            }
        }
        else
        {
            if (m_pRangeBtn.activeSelf)
            {
                m_pRangeBtn.SetActive(Is);
            }
            if (m_pDishWasherBtn.activeSelf)
            {
                m_pDishWasherBtn.SetActive(Is);
            }
            if (m_pInductionBtn.activeSelf)
            {
                m_pInductionBtn.SetActive(Is);
            }
            if (m_pRefrigatorBtn.activeSelf)
            {
                m_pRefrigatorBtn.SetActive(Is);
            }
            if (m_pSyncBtn.activeSelf)
            {
                m_pSyncBtn.SetActive(Is);
            }
        }
    }

    //------------------------------------------------------------------------------
    public void SetEnableScreenTouch( bool Is )
	{
		// The MEAL branch of UpdateContents turns the collider off so screen presses and taps stop
		// reaching this UI during the meal.
		BoxCollider pCol = m_pScreenTouchBtn.GetComponent<BoxCollider>();
		if( null == pCol )
		{
			// With no BoxCollider on the touch object, the error is logged and the collider state
			// is left as it was.
			Debug.LogError( "if(null == pCol)" );
			return;
		}

		pCol.enabled = Is;
	}

	//------------------------------------------------------------------------------
	protected override void OnUpdate(float dt)
	{
        // Visit modes take priority over scene handling: the visit top bar and prop buttons are
        // hidden every frame and no button is placed or shown.
        if (m_pFW.IsFriendVisitMode())
        {
            UiMgr.ins.SetVisible(eUI.VisitTopUI, false);
            VisiblePropBtns(false);
        }
        else if (m_pFW.IsSchoolMemberVisitMode())
        {
            UiMgr.ins.SetVisible(eUI.VisitTopUI, false);
            VisiblePropBtns(false);
        }

        //-----------------------------------------------

        else if ( eScene.DEFAULT == m_eScene )
        {
            // Default scene: each appliance button follows its prop on screen, and the same
            // project, place and occlusion steps repeat below for the sink, dishwasher, range,
            // induction and fridge.
            Camera pCam0 = m_pFW.GetMainCamera();
            User pMy = m_pFW.GetMy();
            GameObject pSink = m_pFW.GetPropObjectFrom(define.eProp.SINK);
            GameObject pBtnsinkDummy = Find.FindChildObject(pSink, "BtnDummy");
            // Viewport coordinates run 0 to 1, so shifting by 0.5 and scaling by 1920 by 1080
            // gives a position centred on the origin, e.g. viewport (0.75, 0.25) becomes (0.25,
            // -0.25) and then local position (480, -270).
            Vector3 vSinkBtnPos0 = pCam0.WorldToViewportPoint(pBtnsinkDummy.transform.position);
            vSinkBtnPos0.x = vSinkBtnPos0.x - 0.5f;
            vSinkBtnPos0.y = vSinkBtnPos0.y - 0.5f;
            vSinkBtnPos0.x = vSinkBtnPos0.x * 1920;
            vSinkBtnPos0.y = vSinkBtnPos0.y * 1080;
            m_pSyncBtn.transform.localPosition = vSinkBtnPos0;

            Vector3 vDiff = pBtnsinkDummy.transform.position - pCam0.transform.position;
            RaycastHit vHitInfo;
            // The ray runs from the camera toward the dummy and tests only the "Baby" layer. Its
            // length is 65535 rather than the distance to the dummy, so a baby collider anywhere
            // along that line hides the button.
            bool bHit = Physics.Raycast(pCam0.transform.position, vDiff.normalized, out vHitInfo, 65535.0f, 1 << LayerMask.NameToLayer("Baby"));
            if (bHit)
            {
                m_pSyncBtn.SetActive(false);
            }
            else
            {
                m_pSyncBtn.SetActive(true);
            }

            GameObject pDishWasher = m_pFW.GetPropObjectFrom(define.eProp.DISHWASHER);
            GameObject pBtnDishWasherDummy = Find.FindChildObject(pDishWasher, "BtnDummy");
            Vector3 vDishWasherBtnPos0 = pCam0.WorldToViewportPoint(pBtnDishWasherDummy.transform.position);
            vDishWasherBtnPos0.x = vDishWasherBtnPos0.x - 0.5f;
            vDishWasherBtnPos0.y = vDishWasherBtnPos0.y - 0.5f;
            vDishWasherBtnPos0.x = vDishWasherBtnPos0.x * 1920;
            vDishWasherBtnPos0.y = vDishWasherBtnPos0.y * 1080;
            m_pDishWasherBtn.transform.localPosition = vDishWasherBtnPos0;

            Vector3 vDiff0 = pBtnDishWasherDummy.transform.position - pCam0.transform.position;
            RaycastHit vHitInfo0;
            bool bHit0 = Physics.Raycast(pCam0.transform.position, vDiff0.normalized, out vHitInfo0, 65535.0f, 1 << LayerMask.NameToLayer("Baby"));
            if (bHit0)
            {
                m_pDishWasherBtn.SetActive(false);
            }
            else
            {
                // The dishwasher button is also gated by level: it shows only when the player's
                // level reaches the prop profile's min_lv. The sink, range and fridge buttons have
                // no such check.
                PropTable pPropTable = (PropTable)m_pFW.GetSave(define.eSave.PROP);
                PropTable.Profile tProf = pPropTable.GetProfile(define.eProp.DISHWASHER);

                if (pMy.GetLv() >= tProf.min_lv)
                {
                    m_pDishWasherBtn.SetActive(true);
                }
                else
                {
                    m_pDishWasherBtn.SetActive(false);
                }
            }


            GameObject pRange = m_pFW.GetPropObjectFrom(define.eProp.RANGE);
            GameObject pBtnRangeDummy = Find.FindChildObject(pRange, "BtnDummy");
            Vector3 vRangeBtnPos0 = pCam0.WorldToViewportPoint(pBtnRangeDummy.transform.position);
            vRangeBtnPos0.x = vRangeBtnPos0.x - 0.5f;
            vRangeBtnPos0.y = vRangeBtnPos0.y - 0.5f;
            vRangeBtnPos0.x = vRangeBtnPos0.x * 1920;
            vRangeBtnPos0.y = vRangeBtnPos0.y * 1080;
            m_pRangeBtn.transform.localPosition = vRangeBtnPos0;

            Vector3 vDiff2 = pBtnRangeDummy.transform.position - pCam0.transform.position;
            RaycastHit vHitInfo2;
            bool bHit2 = Physics.Raycast(pCam0.transform.position, vDiff2.normalized, out vHitInfo2, 65535.0f, 1 << LayerMask.NameToLayer("Baby"));
            if (bHit2)
            {
                m_pRangeBtn.SetActive(false);
            }
            else
            {
                m_pRangeBtn.SetActive(true);
            }

            GameObject pInduction = m_pFW.GetPropObjectFrom(define.eProp.INDUCTION);
            GameObject pBtnInductionDummy = Find.FindChildObject(pInduction, "BtnDummy");
            Vector3 vInductionBtnPos0 = pCam0.WorldToViewportPoint(pBtnInductionDummy.transform.position);
            vInductionBtnPos0.x = vInductionBtnPos0.x - 0.5f;
            vInductionBtnPos0.y = vInductionBtnPos0.y - 0.5f;
            vInductionBtnPos0.x = vInductionBtnPos0.x * 1920;
            vInductionBtnPos0.y = vInductionBtnPos0.y * 1080;
            m_pInductionBtn.transform.localPosition = vInductionBtnPos0;

            Vector3 vDiff3 = pBtnInductionDummy.transform.position - pCam0.transform.position;
            RaycastHit vHitInfo3;
            bool bHit3 = Physics.Raycast(pCam0.transform.position, vDiff3.normalized, out vHitInfo3, 65535.0f, 1 << LayerMask.NameToLayer("Baby"));
            if (bHit3)
            {
                m_pInductionBtn.SetActive(false);
            }
            else
            {
                // The same level gate as the dishwasher, applied to the induction button.
                PropTable pPropTable = (PropTable)m_pFW.GetSave(define.eSave.PROP);
                PropTable.Profile tProf = pPropTable.GetProfile(define.eProp.INDUCTION);

                if (pMy.GetLv() >= tProf.min_lv)
                {
                    m_pInductionBtn.SetActive(true);
                }
                else
                {
                    m_pInductionBtn.SetActive(false);
                }
            }

            // The fridge is identified through the second prop enum, eProp2, unlike the other four
            // appliances.
            GameObject pFrige = m_pFW.GetPropObjectFrom(define.eProp2.FRIGE);
            GameObject pBtnFrigeDummy = Find.FindChildObject(pFrige, "BtnDummy");
            Vector3 vFrigeBtnPos0 = pCam0.WorldToViewportPoint(pBtnFrigeDummy.transform.position);
            vFrigeBtnPos0.x = vFrigeBtnPos0.x - 0.5f;
            vFrigeBtnPos0.y = vFrigeBtnPos0.y - 0.5f;
            vFrigeBtnPos0.x = vFrigeBtnPos0.x * 1920;
            vFrigeBtnPos0.y = vFrigeBtnPos0.y * 1080;
            m_pRefrigatorBtn.transform.localPosition = vFrigeBtnPos0;

            Vector3 vDiff4 = pBtnFrigeDummy.transform.position - pCam0.transform.position;
            RaycastHit vHitInfo4;
            bool bHit4 = Physics.Raycast(pCam0.transform.position, vDiff4.normalized, out vHitInfo4, 65535.0f, 1 << LayerMask.NameToLayer("Baby"));
            if (bHit4)
            {
                m_pRefrigatorBtn.SetActive(false);
            }
            else
            {
                m_pRefrigatorBtn.SetActive(true);
            }
        }
        //-----------------------------------------------

		if( eScene.DEFAULT == m_eScene )
		{
			if( m_IsDrag )
			{
				// The delta is in screen pixels; OnDrag scales it before rotating.
				OnDrag( Input.mousePosition - m_PrevTouchPos );
				m_PrevTouchPos = Input.mousePosition;
			}

			m_pCameraHandler.Update( dt );
		}
	}

	//------------------------------------------------------------------------------
	public void SetScene( eScene e )
	{
		// Only stores the scene; UpdateContents must be called afterwards to rebuild the room, and
		// OnUpdate switches behaviour on its next frame.
		m_eScene = e;
	}

	//------------------------------------------------------------------------------
	public void SetMealType( eMealType e )
	{
		// Only stores the meal type; UpdateContents reads it when the scene is MEAL.
		m_eMealType = e;
	}

	//------------------------------------------------------------------------------
	public override void UpdateContents()
	{
		base.UpdateContents();

		// Fetched once so that both scene branches can configure the top bar.
		SceneTopUI pSceneTopUI = (SceneTopUI)UiMgr.ins.Get( eUI.SceneTopUI );

		//----------------------------------------
		// 공통.
		//----------------------------------------
		m_pCameraHandler.Set( m_pFW.GetBaby(), m_pFW.GetMainCamera(), 30.0f, 30.0f, 20.0f, 7.5f );

		// Common setup: hide every room, then show the kitchen and attach the baby and camera to
		// it. Shadows start off here and the DEFAULT branch turns them back on.
		m_pFW.VisibleRooms( false );
		m_pFW.VisibleRoom ( define.eRoom.KITCHEN, true );
		m_pFW.AttachBabyToRoom( define.eRoom.KITCHEN );
		m_pFW.VisibleBaby( true );
		m_pFW.VisibleShadow( false );
		m_pFW.AttachCameraToRoom( define.eRoom.KITCHEN );

		//----------------------------------------
        if( eScene.DEFAULT == m_eScene )
		{
			m_pFW.VisibleShadow( true );
			pSceneTopUI.VisibleGranulationBar( false );

			// In visit modes the top bar shows the visited player's level and experience instead
			// of the local user's: a friend is looked up in the user's friend list, and a school
			// member in the saved member list, both by user serial.
			if( m_pFW.IsFriendVisitMode() || m_pFW.IsSchoolMemberVisitMode() )
			{
				pSceneTopUI.VisibleWindow( false );
				pSceneTopUI.VisibleExpBar( true );
				pSceneTopUI.VisibleMoney( true );

				if( m_pFW.IsFriendVisitMode() )
				{
					User pUser = m_pFW.GetMy();
					FriendVisit pVisitInfo = m_pFW.GetFriendVisit();
					Friend pFriend = pUser.GetFriendFromUserSerial( pVisitInfo.GetUserSerial() );

					pSceneTopUI.RefreshExpAndLv( pFriend.m_bLv, pFriend.m_iExp );
				}
				else
				{
					SchoolMemberVisit pVisitInfo	= m_pFW.GetSchoolMemberVisit();
					SchoolMemberList pSchoolMemList	= (SchoolMemberList)m_pFW.GetSave( define.eSave.SCHOOL_MEMBER_LIST );
					SchoolMember	pMem			= pSchoolMemList.GetFromUserSerial( pVisitInfo.GetUserSerial() );

					pSceneTopUI.RefreshExpAndLv( pMem.m_bLv, pMem.m_iExp );
				}
			}
			else
			{
				pSceneTopUI.RefreshExpAndLv();
				pSceneTopUI.VisibleWindow( true );
				pSceneTopUI.VisibleExpBar( true );
				pSceneTopUI.VisibleMoney( true );
			}

			// 방 라이트.
			//-----------
			GameObject pRoom = m_pFW.GetRoom( define.eRoom.KITCHEN );
			// Default lighting hides table_01, enables DefaultLight and disables MealLight; the
			// MEAL branch does the reverse.
			GameObject pPropDummy = Find.FindChildObject( pRoom, "PropDummy" );
			Find.FindChildObject( pPropDummy, "table_01" ).SetActive( false );
			pPropDummy = Find.FindChildObject( pRoom, "DefaultLight" );
			pPropDummy.SetActive( true );
			pPropDummy = Find.FindChildObject( pRoom, "MealLight" );
			pPropDummy.SetActive( false );

			// 버튼들.
			//---------
			ForceMenusBtnToggle( true );
			// Shows every button; in visit modes OnUpdate hides the prop buttons again on its next
			// frame.
			VisibleBtns( true );

			//---------
			Baby pBaby = m_pFW.GetBaby();
			// Restores the look-at target that the MEAL branch clears.
			pBaby.SetLookAtTarget( m_pFW.GetBabyLookAt() );

			// 식사 쫑낸후 우유병 원위치.
			GameObject pPropObj = Find.FindChildObject( pRoom, "PropDummy" );
			// A bottle left active under the baby's BottleDummy by a bottle meal is moved back
			// under the room's PropDummy, so the "Bottle" lookup under PropDummy just below can
			// find it and hide it.
			GameObject pContainer = pBaby.GetContainer();
			GameObject pBottleDummy = Find.FindChildObject( pContainer, "BottleDummy" );
			GameObject pBottle = Find.FindChildObject( pBottleDummy, "Bottle" );
			if( pBottle != null && pBottle.activeSelf )
				pBottle.transform.parent = pPropObj.transform;

			// 음식 초기화.
			GameObject pFoodDummy = Find.FindChildObject( pRoom, "PropDummy" );
			// Hides both food objects so neither stays visible outside the meal scene.
			GameObject pBow		  = Find.FindChildObject( pFoodDummy, "Bow" );
			pBow.SetActive( false );
			pBow				  = Find.FindChildObject( pFoodDummy, "Bottle" );
			pBow.SetActive( false );
		}
		else if( eScene.MEAL == m_eScene )
		{
			// The meal view hides shadows, the window, the experience bar and money, and shows the
			// granulation bar.
			m_pFW.VisibleShadow( false );
			pSceneTopUI.VisibleGranulationBar( true );
			pSceneTopUI.VisibleWindow( false );
			pSceneTopUI.VisibleExpBar( false );
			pSceneTopUI.VisibleMoney( false );

			// 버튼들.
			//---------
			ForceMenusBtnToggle( true );

			GameObject pRoom = m_pFW.GetRoom( define.eRoom.KITCHEN );

			// 식사연출용 아기 LookAt 비우고 회전값 돌림.
			Baby pBaby = m_pFW.GetBaby();
			// The look-at target is cleared first so the rotation copied from MealTM is not
			// overridden by the baby turning toward a target.
			pBaby.SetLookAtTarget( null );

			GameObject pBabyDummy = Find.FindChildObject( pRoom, "BabyDummy" );
			GameObject pMealTM    = Find.FindChildObject( pBabyDummy, "MealTM" );
			// The baby takes the local pose of the "MealTM" child under the room's "BabyDummy".
			pBaby.SetLocalPosition( pMealTM.transform.localPosition );
			pBaby.SetLocalRotation( pMealTM.transform.localRotation );

			// 방 라이트.
			//-----------
			GameObject pPropDummy = Find.FindChildObject( pRoom, "PropDummy" );
			Find.FindChildObject( pPropDummy, "table_01" ).SetActive( true );
			pPropDummy = Find.FindChildObject( pRoom, "DefaultLight" );
			pPropDummy.SetActive( false );
			pPropDummy = Find.FindChildObject( pRoom, "MealLight" );
			pPropDummy.SetActive( true );

			// 카메라 회전값 돌림.
			//--------------------
			Camera pCam = m_pFW.GetMainCamera();
			// The camera takes the local pose of the "MealTM" child under "Camera001". The camera
			// handler is updated only in the DEFAULT scene, so this pose stays fixed during the
			// meal.
			pPropDummy						= Find.FindChildObject( pRoom, "Camera001" );
			pMealTM							= Find.FindChildObject( pPropDummy, "MealTM" );
			pCam.transform.localPosition	= pMealTM.transform.localPosition;
			pCam.transform.localRotation	= pMealTM.transform.localRotation;

			// 입장 미니게임들.
			//-----------------
			if( eMealType.DEFAULT == m_eMealType )
			{
				// A DEFAULT meal shows the "Bow" object on the table and hides the bottle.
				GameObject pFoodDummy = Find.FindChildObject( pRoom, "PropDummy" );
				GameObject pBow		  = Find.FindChildObject( pFoodDummy, "Bow" );
				pBow.SetActive( true );
				pBow				  = Find.FindChildObject( pFoodDummy, "Bottle" );
				pBow.SetActive( false );
			}
			else
			{
				GameObject pFoodDummy  = Find.FindChildObject( pRoom, "PropDummy" );
				GameObject pBow		   = Find.FindChildObject( pFoodDummy, "Bow" );
				pBow.SetActive( false );
				pBow				   = Find.FindChildObject( pFoodDummy, "Bottle" );
				pBow.SetActive( true );
				// The bottle is parented to the baby's "BottleDummy" and given a zero offset,
				// identity rotation and unit scale so it moves with the baby; the DEFAULT branch
				// moves it back to PropDummy.
				GameObject pContainer  = Find.FindChildObject( pBaby.GetContainer(), "BottleDummy" );
				pBow.transform.parent  = pContainer.transform;
				pBow.transform.localPosition = Vector3.zero;
				pBow.transform.localRotation = Quaternion.identity;
				pBow.transform.localScale    = Vector3.one;
			}

			// 버튼.
			VisibleBtns( false );

			// 스크린 이벤트핸들러 막기.
			SetEnableScreenTouch( false );
		}
	}

	//------------------------------------------------------------------------------
	public override void OnPress( GameObject over, bool IsPressed )
	{
		// A press on the screen-touch object starts a drag from the current mouse position. A
		// press on any other object ends dragging and asks the camera handler to return to its
		// original pose. IsPressed is not read.
		if( m_pScreenTouchBtn == over )
		{
			m_IsDrag = true;
			m_PrevTouchPos = Input.mousePosition;
		}
		else
		{
			m_IsDrag = false;
			m_PrevTouchPos = Input.mousePosition;
			m_pCameraHandler.RotateAndPosToOrin( true );
		}

	}

	//------------------------------------------------------------------------------
	public override void OnRelease( GameObject over )
	{
		// A release ends the drag and returns the camera only when it happens over the
		// screen-touch object.
		if( m_pScreenTouchBtn == over )
		{
			m_IsDrag = false;
			m_PrevTouchPos = Input.mousePosition;
			m_pCameraHandler.RotateAndPosToOrin( true );
		}
	}

	//------------------------------------------------------------------------------
	private void OnDrag( Vector3 delta )
	{
		// Pixels are scaled by 0.25 and y is negated, e.g. a drag of 40 px right and 20 px up
		// gives Rotate(10, -5).
		m_pCameraHandler.Rotate( delta.x * 0.25f, - delta.y * 0.25f );
	}

	//------------------------------------------------------------------------------
	static DelaySeq.Callback lk = delegate ()
	{
		// Shared static callback that starts FadeUI with 1f, refreshes it and shows it;
		// ForceClickBackBtn hands it to the delay sequence.
		FadeUI pFadeUI = (FadeUI)(UiMgr.ins.Get( eUI.FadeUI ));
		pFadeUI.StartFade( 1f );
		pFadeUI.UpdateContents();
		pFadeUI.SetVisible( true );

	};

	//------------------------------------------------------------------------------
	// 뒤로 가기
	//----------
	public void ForceClickBackBtn()
	{
		// Stops the effect sound on its dummy, returns the baby to the idle loop and hides the
		// slot menu before the scene switch is queued.
		m_pFW.GetSound().Stop(m_pFW.GetEffectSoundDummy());

		m_pFW.PlayLoopAni( define.eAni.IDLE_0, true );
		UiMgr.ins.SetVisible( eUI.LeftSlotUI, false );

		DelaySequence seq = m_pFW.GetDelaySequence();
		// Queues the fade callback together with a closure that hides this UI, refreshes the
		// living-room UI and shows it.
		seq.Add( 0, 0.5f, lk, null, delegate()
		{
			SetVisible( false );
			UI pLivingUI = UiMgr.ins.Get( eUI.LivingRoomSceneUI );
			pLivingUI.UpdateContents();
			pLivingUI.SetVisible( true );
		} );
	}

	//------------------------------------------------------------------------------
	public override void OnClick( GameObject over )
	{
		// 퀘스트 튜토리얼. - 뒤로 나가기시 퀘스트버블 강제 끄기.
		SceneTopUI pSceneTop = (SceneTopUI)UiMgr.ins.Get( eUI.SceneTopUI );
		// Every click first collapses the top bar toggle and clears any focused slot, whatever
		// object was clicked.
		if( pSceneTop.IsDownToggle() )
			pSceneTop.ToggleUpOrDown();

		LeftSlotUI pLeftSlotUI = (LeftSlotUI)UiMgr.ins.Get( eUI.LeftSlotUI );
		if( pLeftSlotUI.IsFocusSlot() )
			pLeftSlotUI.ForceSlotFocus(-1);

		if( m_pBackBtn == over )
		{
			ForceClickBackBtn();
		}
		else if( m_pMenuBtn == over )
		{
			// A true toggle value is handled as the close case and hides the slot panel. A false
			// value opens it filtered to the meal need; both cases reset its move time.
			UIToggle pToggle = m_pMenuBtn.GetComponent<UIToggle>();

			if( pToggle.value )
			{
				Debug.Log("menu close");
				LeftSlotUI pLeftSlot = (LeftSlotUI)UiMgr.ins.Get( eUI.LeftSlotUI );
				pLeftSlot.SetOriginalMoveSec();
				pLeftSlot.SetVisible( false );
			}
			else
			{
				Debug.Log("menu open");
				LeftSlotUI pLeftSlot = (LeftSlotUI)UiMgr.ins.Get( eUI.LeftSlotUI );
				pLeftSlot.SetNeed( define.eNeed.MEAL );
				pLeftSlot.SetOriginalMoveSec();
				pLeftSlot.UpdateContents();
				pLeftSlot.SetVisible( true );
			}
		}
        else if (m_pSyncBtn == over)
        {
            // Each prop button replays that prop's TweenScale from its start and returns; the UI
            // for the prop is opened in OnTweenScaleFinished when the tween ends.
            GameObject pSinkObj = m_pFW.GetPropObjectFrom(define.eProp.SINK);
            TweenScale pTw = pSinkObj.GetComponent<TweenScale>();
            pTw.ResetToBeginning();
            pTw.PlayForward();
            pTw.enabled = true;
            return;
        }
        else if (m_pDishWasherBtn == over)
        {
            GameObject pObj = m_pFW.GetPropObjectFrom(define.eProp.DISHWASHER);
            TweenScale pTw = pObj.GetComponent<TweenScale>();
            pTw.ResetToBeginning();
            pTw.PlayForward();
            pTw.enabled = true;
            return;
        }
        else if (m_pRangeBtn == over)
        {
            GameObject pObj = m_pFW.GetPropObjectFrom(define.eProp.RANGE);
            TweenScale pTw = pObj.GetComponent<TweenScale>();
            pTw.ResetToBeginning();
            pTw.PlayForward();
            pTw.enabled = true;
            return;
        }
        else if (m_pInductionBtn == over)
        {
            GameObject pObj = m_pFW.GetPropObjectFrom(define.eProp.INDUCTION);
            TweenScale pTw = pObj.GetComponent<TweenScale>();
            pTw.ResetToBeginning();
            pTw.PlayForward();
            pTw.enabled = true;
            return;
        }
        else if (m_pRefrigatorBtn == over)
        {
            GameObject pObj = m_pFW.GetPropObjectFrom(define.eProp2.FRIGE);
            TweenScale pTw = pObj.GetComponent<TweenScale>();
            pTw.ResetToBeginning();
            pTw.PlayForward();
            pTw.enabled = true;
            return;
        }
        else if (m_pScreenTouchBtn == over)
		{
            // In visit modes a tap does nothing, including the baby touch check.
            if (m_pFW.IsFriendVisitMode() || m_pFW.IsSchoolMemberVisitMode())
            {
                return;
            }

            User pMy = m_pFW.GetMy();

            Camera pCam = m_pFW.GetMainCamera();
            Ray ray = pCam.ScreenPointToRay(Input.mousePosition);
            RaycastHit hitInfo;
            // The ray is cast from the touch point against the "Default" layer only; DrawLine
            // draws the ray only in the editor's Scene view for ten seconds.
            bool bHit = Physics.Raycast(ray, out hitInfo, 65535.0f, 1 << LayerMask.NameToLayer("Default") );
            Debug.DrawLine(ray.origin, ray.origin + ray.direction * 1000f, Color.white, 10.0f);
            if (bHit)
            {
                Debug.Log("Hit name- " + hitInfo.collider.name);

                // The first five eProp values, cast from 0 to 4, are matched by collider name,
                // skipping any prop above the player's level. The first match plays its tween and
                // machine sound and ends the click.
                for (int i = 0; i < 5; ++i)
                {
                    define.eProp type = (define.eProp)i;
                    string strPropObjName = m_pFW.GetPropObjNameFrom(type);
                    PropTable pPropTable = (PropTable)m_pFW.GetSave(define.eSave.PROP);
                    PropTable.Profile tProf = pPropTable.GetProfile(type);

                    if (pMy.GetLv() < tProf.min_lv)
                    {
                        continue;
                    }
                    if (hitInfo.collider.name.CompareTo(strPropObjName) == 0)
                    {
                        TweenScale pScale = hitInfo.collider.gameObject.GetComponent<TweenScale>();
                        pScale.ResetToBeginning();
                        pScale.PlayForward();

                        Sound pSound = m_pFW.GetSound();
                        pSound.Play(Sound.eEffect.machine, hitInfo.collider.gameObject);

                        return;
                    }
                }
                // The first six eProp2 values are matched next, with no level check.
                for (int i = 0; i < 6; ++i)
                {
                    define.eProp2 type = (define.eProp2)i;
                    string strPropObjName = m_pFW.GetPropObjNameFrom(type);
                    if (hitInfo.collider.name.CompareTo(strPropObjName) == 0)
                    {
                        TweenScale pScale = hitInfo.collider.gameObject.GetComponent<TweenScale>();
                        pScale.ResetToBeginning();
                        pScale.PlayForward();

                        Sound pSound = m_pFW.GetSound();
                        pSound.Play(Sound.eEffect.machine, hitInfo.collider.gameObject);
                        return;
                    }
                }
            }


            // Reached when the ray hits nothing or hits an object that matches no prop name.
            m_pFW.CheckTouchBaby();
        }
	}

	//------------------------------------------------------------------------------
	private void ForceMenusBtnToggle( bool IsToggle )
	{
		// Sets the toggle only when it differs from the request, then shows or hides the slot
		// panel from the resulting value; unlike the OnClick branch, the move time is not reset.
		// Both UpdateContents branches pass true, which leaves the panel hidden.
		UIToggle pToggle = m_pMenuBtn.GetComponent<UIToggle>();
		// 반대로 호출됨
		//----------
		if( pToggle.value != IsToggle )
			pToggle.value = IsToggle;

		if( pToggle.value )
		{
			Debug.Log("menu close");
			UiMgr.ins.SetVisible( eUI.LeftSlotUI, false );
		}
		else
		{
			Debug.Log("menu open");
			LeftSlotUI pLeftSlot = (LeftSlotUI)UiMgr.ins.Get( eUI.LeftSlotUI );
			pLeftSlot.SetNeed( define.eNeed.MEAL );
			pLeftSlot.UpdateContents();
			pLeftSlot.SetVisible( true );
		}
	}

	public override void OnTweenScaleFinished(GameObject over, TweenScale pTw)
	{
        // The finished object's name is mapped to eProp: DISHWASHER, SINK and WASHER open WashUI,
        // while INDUCTION and RANGE open CookUI, each reset and set to that prop before being
        // shown.
        define.eProp type = m_pFW.GetPropTypeFrom(over.name);
        if (type == define.eProp.DISHWASHER || type == define.eProp.SINK || type == define.eProp.WASHER)
        {
            WashUI pWashUI = (WashUI)UiMgr.ins.Get(eUI.WashUI);
            pWashUI.ResetContents();
            pWashUI.SetProp(type);
            pWashUI.UpdateContents();
            pWashUI.SetVisible(true);
        }
        else if (type == define.eProp.INDUCTION ||
                type == define.eProp.RANGE)
        {
            CookUI pCookUI = (CookUI)UiMgr.ins.Get(eUI.CookUI);
            pCookUI.ResetContents();
            pCookUI.SetProp(type);
            pCookUI.UpdateContents();
            pCookUI.SetVisible(true);
        }

        // The name is also mapped to eProp2 whatever the first mapping returned; FRIGE opens the
        // inventory on tab index 1.
        define.eProp2 type2 = m_pFW.GetProp2TypeFrom(over.name);
        if (type2 == define.eProp2.FRIGE)
        {
            InvenUI pInvenUI = (InvenUI)UiMgr.ins.Get(eUI.InvenUI);
            pInvenUI.ResetContents();
            pInvenUI.SetSelectedTab(1);
            pInvenUI.UpdateContents();
            pInvenUI.SetVisible(true);
        }
    }

	//------------------------------------------------------------------------------
	public override void OnRecv( byte bGroup, byte bMsg, protocol pRes )
	{
		// Only responses from the game group are handled; everything else is ignored.
		if( (byte)define.eGroup.GAME != bGroup )
			return;

		// Only the prop-process response is handled; other game messages fall through the switch
		// with no effect.
		switch( bMsg )
		{
			case prot.ru.game.PROT_RES_PROP_PROCESS:
			{
				res_prop_process_s_u pPck = (res_prop_process_s_u)pRes;
				// On success the effect sound plays on the prop object named in the response,
				// provided that object exists.
				if( pPck.m_eRes == define.eResult.SUCCESS )
				{
					GameObject pPropObj = m_pFW.GetPropObjectFrom( pPck.m_eProp );
					if( null != pPropObj )
					{
						m_pFW.PlayPropEffectSound( pPck.m_eProp, pPropObj );
					}
				}
			}
			break;
		}
	}
}
