/*
 * Runs the baby-room screen. The room switches between a daytime DEFAULT scene and a SLEEP scene,
 * and the baby model, lights and camera pose are swapped to match. SetScene picks the scene and
 * UpdateContents builds it. OnUpdate runs each frame: it pins the cloth-set button over its prop
 * and feeds drag deltas to the camera handler. The click and press handlers play prop tweens, open
 * or close the right slot menu, or return to the living room. Init must run first, since every
 * other member uses the button references it finds.
 */
using UnityEngine;
using System;

public class BabyRoomSceneUI : UI
{
	/// <summary>
	/// UpdateContents handles only DEFAULT and SLEEP; NUM_OF_SCENE, or any other value, falls to
	/// its empty default case.
	/// </summary>
	public enum eScene
	{
		DEFAULT,
		SLEEP,
		NUM_OF_SCENE,
	};




	/// <summary>
	/// Re-bound to the current baby and main camera on every UpdateContents, and ticked only while
	/// the scene is DEFAULT.
	/// </summary>
	CameraHandler		m_pCameraHandler		= new CameraHandler();


	GameObject		m_pBackBtn;
	GameObject		m_pMenuBtn;
	GameObject		m_pCloseSetBtn;
	GameObject		m_pScreenTouchBtn;
	eScene			m_eScene;

	/// <summary>
	/// The back button's tween duration, read once in Init, so opening the menu can restore it
	/// after other code changes it.
	/// </summary>
	float			m_fBackBtnOriginalMoveSec;
	bool			m_IsBackKeyLock;
	/// <summary>
	/// Local position captured in Init before any tween moves the button; ResetContents and the
	/// closing path of ForceMenusBtnToggle snap back to it.
	/// </summary>
	Vector3			m_pBackBtnOriginPosition;
	/// <summary>
	/// Set after SLEEP loads the baby with costume -1; the next DEFAULT pass sees it, reloads the
	/// costumed baby and clears it. It starts false, so the first DEFAULT pass skips the reload.
	/// </summary>
	bool			m_IsCurrNudBaby;

	/// <summary>
	/// Set only by OnPress on the screen-touch button and cleared on release or on a press
	/// elsewhere; OnUpdate reads it with m_PrevTouchPos to get a per-frame mouse delta.
	/// </summary>
	bool			m_IsDrag			= false;		
	Vector3			m_PrevTouchPos			= Vector3.zero;



	public override void	Init()
	{
		base.Init();

		m_pBackBtn		= Find.FindChildObject( gameObject, "BackBtn" );
		// Both values are read here, before any tween has run, so they hold the button's resting
		// state.
		m_pBackBtnOriginPosition	= m_pBackBtn.transform.localPosition;
		m_fBackBtnOriginalMoveSec	= m_pBackBtn.GetComponent<TweenPosition>().duration;
		m_pMenuBtn		= Find.FindChildObject( gameObject, "MenusBtn" );
		m_pScreenTouchBtn	= Find.FindChildObject( gameObject, "ScreenTouchBtn" );
		m_pCloseSetBtn		= Find.FindChildObject( gameObject, "CloseSetBtn" );
	}

	public override void	ResetContents()
	{
		Debug.Log( "m_pBackBtn.transform.position ResetContents " + m_pBackBtn.transform.localPosition + " " + m_pBackBtnOriginPosition );
		m_eScene = eScene.DEFAULT;
		m_IsBackKeyLock = false;
		m_pBackBtn.transform.localPosition = m_pBackBtnOriginPosition;
	}


	/// <summary>
	/// Only sets the flag; nothing in this class reads it apart from IsLockBackKey.
	/// </summary>
	public void	LockBackKey()
	{
		m_IsBackKeyLock = true;
	}
	
	public void	UnlockBackKey()
	{
		m_IsBackKeyLock = false;
	}
	
	public bool	IsLockBackKey()
	{
		return m_IsBackKeyLock;
	}

	public void	VisibleBtns( bool Is )
	{
		m_pBackBtn.SetActive( Is );
		m_pMenuBtn.SetActive( Is );
		m_pCloseSetBtn.SetActive( Is );
	}

	/// <summary>
	/// Touches only the cloth-set button, and calls SetActive only when its active state differs
	/// from the one asked for.
	/// </summary>
	void	VisiblePropBtns( bool Is )
	{
		if( Is )
		{
			if( m_pCloseSetBtn.activeSelf == false )
			{
				m_pCloseSetBtn.SetActive( Is );
			}
		}
		else
		{
			if( m_pCloseSetBtn.activeSelf )
			{
				m_pCloseSetBtn.SetActive( Is );
			}
		}
	}

	/// <summary>
	/// Tap and drag input depends on this collider; if the button has no BoxCollider, an error is
	/// logged and nothing changes.
	/// </summary>
	public void	SetEnableScreenTouch( bool Is )
	{
		BoxCollider pCol = m_pScreenTouchBtn.GetComponent<BoxCollider>();
		if( pCol == null ) { Debug.LogError( "if(null == pCol)" ); return; }

		pCol.enabled = Is;
	}

	/// <summary>
	/// Sets the menu toggle to IsToggle, then acts on the resulting value. True hides the right
	/// slot menu and snaps the back button home; false opens the menu with the SLEEP need and plays
	/// the back button tween forward. Both calls in UpdateContents pass true.
	/// </summary>
	void	ForceMenusBtnToggle( bool IsToggle )
	{
		UIToggle pToggle = m_pMenuBtn.GetComponent<UIToggle>();
		if( pToggle.value != IsToggle )
		{
			pToggle.value = IsToggle;
		}

		if( pToggle.value )
		{
			Debug.Log( "menu close" );
		
			RightSlotUI	pRightSlotUI = (RightSlotUI)UiMgr.ins.Get( eUI.RightSlotUI );
			// A move time of 0 is passed before hiding, whereas the opening path restores the
			// original move time with SetOriginalMoveSec.
			pRightSlotUI.SetMoveSec( 0.0f );
			pRightSlotUI.SetVisible( false );

			m_pBackBtn.transform.localPosition= m_pBackBtnOriginPosition;
		}
		else
		{
			Debug.Log( "menu open" );

			RightSlotUI	pRightSlotUI = (RightSlotUI)UiMgr.ins.Get( eUI.RightSlotUI );

			pRightSlotUI.SetNeed( define.eNeed.SLEEP );
			pRightSlotUI.SetOriginalMoveSec();
			pRightSlotUI.UpdateContents();
			pRightSlotUI.SetVisible( true );

			TweenPosition pTw = m_pBackBtn.GetComponent<TweenPosition>();
			if( pTw != null )
			{
				pTw.duration = m_fBackBtnOriginalMoveSec;
				pTw.PlayForward();
				pTw.enabled = true;
			}
		}
	}

	public void SetScene( eScene e )
	{
		m_eScene = e;
	}

	protected override void OnUpdate ( float dt )
	{
		// In either visit mode, VisitTopUI and the cloth-set button are hidden on every frame. The
		// drag and camera steps further down still run if the scene is DEFAULT.
		if( m_pFW.IsFriendVisitMode() )
		{
			UiMgr.ins.SetVisible( eUI.VisitTopUI, false );
			VisiblePropBtns( false );
		}
		else if( m_pFW.IsSchoolMemberVisitMode() )
		{
			UiMgr.ins.SetVisible( eUI.VisitTopUI, false );
			VisiblePropBtns( false );
		}
		else if( m_eScene == eScene.DEFAULT )
		{
			Camera pCam = m_pFW.GetMainCamera();

			GameObject pPropObj = m_pFW.GetPropObjectFrom( define.eProp2.CLOTHSET );
			GameObject pBtnDummy = Find.FindChildObject( pPropObj, "BtnDummy" );
			// Viewport coordinates run from 0 to 1 from the bottom-left corner. Subtracting 0.5
			// centres them, and scaling maps them onto a 1920 by 1080 local space. For example,
			// (0.75, 0.25) becomes (0.25, -0.25) and then (480, -270).
			Vector3 vViewpoint = pCam.WorldToViewportPoint( pBtnDummy.transform.position );
			vViewpoint.x -= 0.5f;
			vViewpoint.y -= 0.5f;
			vViewpoint.x *= 1920.0f;
			vViewpoint.y *= 1080.0f;
			m_pCloseSetBtn.transform.localPosition = vViewpoint;		

			Vector3 vDir = pBtnDummy.transform.position - pCam.transform.position;
			RaycastHit	HitInfo;
			// The ray points from the camera toward the button dummy and tests only the Baby
			// layer. Any hit within 65535 units along it hides the button, so it is not drawn over
			// the baby.
			bool IsHit = Physics.Raycast( pCam.transform.position, vDir.normalized, out HitInfo, 65535.0f, 1 << LayerMask.NameToLayer( "Baby" ) );
			if( IsHit )
			{
				m_pCloseSetBtn.SetActive( false );
			}
			else
			{
				m_pCloseSetBtn.SetActive( true );
			}
		}

		if( m_eScene == eScene.DEFAULT )
		{
			// The delta is taken against the previous frame's mouse position, and that position is
			// then advanced, so each frame rotates only by new movement.
			if( m_IsDrag )
			{
				OnDrag(Input.mousePosition - m_PrevTouchPos);
				m_PrevTouchPos = Input.mousePosition;
			}
		}




		// The handler is not ticked in SLEEP, so the camera keeps the SleepTM pose set by
		// UpdateContents.
		if( m_eScene == eScene.DEFAULT )
		{	
			m_pCameraHandler.Update( dt );
		}
	}

	public override void	UpdateContents()
	{
		base.UpdateContents();

		Debug.Log( "m_pBackBtn.transform.position UpdateContents " + m_pBackBtn.transform.localPosition + " " + m_pBackBtnOriginPosition );
		m_pBackBtn.transform.position	= m_pBackBtnOriginPosition;

		// Called on each refresh so the handler follows the baby and camera that are current at
		// that moment.
		m_pCameraHandler.Set( m_pFW.GetBaby(), m_pFW.GetMainCamera(), 30.0f, 30.0f, 20.0f, 7.5f );

		SceneTopUI pSceneTopUI = (SceneTopUI)UiMgr.ins.Get( eUI.SceneTopUI );

		// All rooms are hidden first, and then only the baby room is shown, with the baby and
		// camera attached to it.
		m_pFW.VisibleRooms( false );
		m_pFW.VisibleRoom( define.eRoom.BABYROOM, true );
		m_pFW.AttachBabyToRoom( define.eRoom.BABYROOM );
		m_pFW.VisibleBaby( true );
		m_pFW.AttachCameraToRoom( define.eRoom.BABYROOM );
		switch ( m_eScene )
		{
		case eScene.DEFAULT :
			{
				m_pFW.VisibleShadow( true );

				// When visiting, the top window is hidden and the visited user's level and
				// experience are shown. A friend is found by serial in the local user's friend
				// list; a classmate is found in the saved school-member list.
				if( m_pFW.IsFriendVisitMode() || m_pFW.IsSchoolMemberVisitMode() )
				{
					pSceneTopUI.VisibleWindow( false );
					pSceneTopUI.VisibleExpBar( true );
					pSceneTopUI.VisibleMoney( true );



                    if( m_pFW.IsFriendVisitMode() )
                    {
                        User my = m_pFW.GetMy();
                        FriendVisit fv = m_pFW.GetFriendVisit();
                        Friend f = my.GetFriendFromUserSerial( fv.GetUserSerial() );
                        pSceneTopUI.RefreshExpAndLv( f.m_bLv, f.m_iExp );
                    }
                    else
                    {
                        SchoolMemberVisit smv = m_pFW.GetSchoolMemberVisit();
                        SchoolMemberList sml       = m_pFW.GetSave( define.eSave.SCHOOL_MEMBER_LIST ) as SchoolMemberList;
                        SchoolMember sm = sml.GetFromUserSerial( smv.GetUserSerial() );

                        pSceneTopUI.RefreshExpAndLv( sm.m_bLv, sm.m_iExp );
                    }

				}
				else
				{
					pSceneTopUI.RefreshExpAndLv();
					pSceneTopUI.VisibleWindow( true );
					pSceneTopUI.VisibleExpBar( true );
					pSceneTopUI.VisibleMoney( true );
				}

				pSceneTopUI.VisibleGranulationBar( false );
				ForceMenusBtnToggle( true );

				// Restores the costume after SLEEP. As in the SLEEP branch, the profile and level
				// come from the visited user when visiting.
				if( m_IsCurrNudBaby )
				{
					User my = m_pFW.GetMy();
					BabyProfile bp = null;
					int iLv = my.GetLv();
					if( m_pFW.IsFriendVisitMode() )
					{
						FriendVisit fv = m_pFW.GetFriendVisit();
						bp = fv.GetBabyProfile();

						Friend f = my.GetFriendFromUserSerial( fv.GetUserSerial() );
						iLv = f.m_bLv;
					}
					else if( m_pFW.IsSchoolMemberVisitMode() )
					{
						SchoolMemberVisit smv = m_pFW.GetSchoolMemberVisit();
						bp = smv.GetBabyProfile();

						SchoolMemberList sml = m_pFW.GetSave( define.eSave.SCHOOL_MEMBER_LIST ) as SchoolMemberList;
						SchoolMember sm = sml.GetFromUserSerial( smv.GetUserSerial() );
						iLv = sm.m_bLv;
					}
					else
					{
						bp = my.GetBabyProfile();
					}

					// As in the SLEEP branch, the visited friend's or classmate's level is used
					// when visiting, and the local user's level otherwise.

					m_pFW.LoadBaby( bp.m_eSex,  iLv, bp.m_iEquipCostume );

					m_pFW.AttachBabyToRoom( define.eRoom.BABYROOM );
					m_pFW.VisibleBaby( true );

					m_IsCurrNudBaby = false;
				}

				// White ambient light and the DefaultLight object undo the dim lighting set by the
				// SLEEP branch.
				RenderSettings.ambientLight = Color.white;
				GameObject	pRoom = m_pFW.GetRoom( define.eRoom.BABYROOM );
				Find.FindChildObject( pRoom, "DefaultLight" ).SetActive( true );
				Find.FindChildObject( pRoom, "SleepLight" ).SetActive( false );

				VisibleBtns( true );
				SetEnableScreenTouch( true );


				// Gives back the look-at target that SLEEP clears.
				Baby p = m_pFW.GetBaby();
				p.SetLookAtTarget( m_pFW.GetBabyLookAt() );
			}
			break;
		case eScene.SLEEP :
			{
				m_pFW.VisibleShadow( false );

				pSceneTopUI.VisibleWindow( false );
				pSceneTopUI.VisibleExpBar( false );
				pSceneTopUI.VisibleMoney( false );
				pSceneTopUI.VisibleGranulationBar( true );
				ForceMenusBtnToggle( true );
				VisibleBtns( false );

				User my = m_pFW.GetMy();
				BabyProfile bp = null;
                // Starts at 1, but every branch below overwrites it.
                int iLv = 1;
                if( m_pFW.IsFriendVisitMode() )
                {
                    FriendVisit fv = m_pFW.GetFriendVisit();
                    bp = fv.GetBabyProfile();

                    Friend f = my.GetFriendFromUserSerial( fv.GetUserSerial() );
                    iLv = f.m_bLv;
                }
                else if( m_pFW.IsSchoolMemberVisitMode() )
                {
                    SchoolMemberVisit smv = m_pFW.GetSchoolMemberVisit();
                    bp = smv.GetBabyProfile();

                    SchoolMemberList sml       = m_pFW.GetSave( define.eSave.SCHOOL_MEMBER_LIST ) as SchoolMemberList;

                    SchoolMember sm = sml.GetFromUserSerial( smv.GetUserSerial() );
                    iLv = sm.m_bLv;
                }
				else
				{
					bp = my.GetBabyProfile();
                    iLv = my.GetLv();
				}				

				// Costume -1 takes the place of the profile's m_iEquipCostume, and m_IsCurrNudBaby
				// records that the next DEFAULT pass must reload.
				m_pFW.LoadBaby( bp.m_eSex, iLv, -1 );

				m_pFW.AttachBabyToRoom( define.eRoom.BABYROOM );
				m_pFW.VisibleBaby( true );
				m_IsCurrNudBaby = true;

				// Channel values on a 0 to 255 scale are divided by 255 into Unity's 0 to 1 range;
				// for example, 136/255 is about 0.533.
				RenderSettings.ambientLight = new Color( 136.0f/255.0f, 141.0f/255.0f, 186.0f/255.0f, 255.0f/255.0f );
				GameObject	pRoom = m_pFW.GetRoom( define.eRoom.BABYROOM );
				Find.FindChildObject( pRoom, "DefaultLight" ).SetActive( false );
				Find.FindChildObject( pRoom, "SleepLight" ).SetActive( true );

				Baby p = m_pFW.GetBaby();
				// A null target stops the baby from tracking the look-at point while asleep.
				p.SetLookAtTarget( null );

				// The SleepTM children of BabyDummy and Camera001 give the sleep pose, as local
				// position and rotation, for the baby and then the camera. The pBabyDummy variable
				// is reused for the camera node.
				GameObject	pBabyDummy = Find.FindChildObject( pRoom, "BabyDummy" );
				GameObject	pInitTM = Find.FindChildObject( pBabyDummy, "SleepTM" );
				p.SetLocalPosition( pInitTM.transform.localPosition );	
				p.SetLocalRotation( pInitTM.transform.localRotation );	

				Camera pCam = m_pFW.GetMainCamera();
				pBabyDummy = Find.FindChildObject( pRoom, "Camera001" );
				pInitTM = Find.FindChildObject( pBabyDummy, "SleepTM" );
				pCam.transform.localPosition = pInitTM.transform.localPosition;
				pCam.transform.localRotation = pInitTM.transform.localRotation;

				// Switching off the collider stops taps and drags in SLEEP; DEFAULT switches it
				// back on.
				SetEnableScreenTouch( false );
			}
			break;
		default : break;
		}
	}

	/// <summary>
	/// IsPressed is not read. A press on the screen-touch button starts a drag; a press anywhere
	/// else ends it and returns the camera to its original pose.
	/// </summary>
	public override void OnPress( GameObject over, bool IsPressed )
	{
		if( over == m_pScreenTouchBtn )
		{
			m_IsDrag = true;
			m_PrevTouchPos = Input.mousePosition;
		}
		else
		{
			m_IsDrag = false;
			m_PrevTouchPos = Input.mousePosition;

			m_pCameraHandler.RotateAndPosToOrin(true);
		}

	}

	/// <summary>
	/// Only a release over the screen-touch button ends the drag and resets the camera.
	/// </summary>
	public override void OnRelease( GameObject over )
	{
		if( over == m_pScreenTouchBtn )
		{
			m_IsDrag = false;
			m_PrevTouchPos = Input.mousePosition;

			m_pCameraHandler.RotateAndPosToOrin(true);

		}


	}

	void OnDrag( Vector3 delta )
	{
		// Each pixel of drag is scaled by 0.25, so 100 px to the right gives 25. The y value is
		// negated, so dragging up passes a negative second argument.
		m_pCameraHandler.Rotate( delta.x * 0.25f, -delta.y * 0.25f );
	}

	/// <summary>
	/// Stops the effect sound, returns the baby to the idle loop and hides the slot menu. It then
	/// queues a step on the shared delay sequence: the first callback starts a one-second fade, and
	/// the last one hides this screen and shows the refreshed living room.
	/// </summary>
	public void	ForceClickBackBtn()
	{
		m_pFW.GetSound().Stop( m_pFW.GetEffectSoundDummy() );
		m_pFW.PlayLoopAni( define.eAni.IDLE_0 );

		RightSlotUI	pRightSlotUI = (RightSlotUI)UiMgr.ins.Get( eUI.RightSlotUI );
		pRightSlotUI.SetOriginalMoveSec();
		pRightSlotUI.SetVisible( false );

		DelaySequence	pDelaySequence	= m_pFW.GetDelaySequence();
		pDelaySequence.Add( 0, 0.5f, () => {
				FadeUI pFadeUI = (FadeUI)UiMgr.ins.Get( eUI.FadeUI );
				pFadeUI.StartFade( 1.0f );
				pFadeUI.UpdateContents();
				pFadeUI.SetVisible( true );
			},
			null,
			() => {
				SetVisible( false );

				UI pLivingRoomSceneUI = UiMgr.ins.Get( eUI.LivingRoomSceneUI );
				pLivingRoomSceneUI.UpdateContents();
				pLivingRoomSceneUI.SetVisible( true );
			}
		);
	}

	public override void OnClick( GameObject over )
	{
		// Before any button is handled, a lowered top bar is toggled back and any focused slot is
		// cleared.
		SceneTopUI	pSceneTopUI	= (SceneTopUI)UiMgr.ins.Get( eUI.SceneTopUI );
		if( pSceneTopUI.IsDownToggle() )
		{
			pSceneTopUI.ToggleUpOrDown();
		}

		RightSlotUI	pRightSlotUI	= (RightSlotUI)UiMgr.ins.Get( eUI.RightSlotUI );
		if( pRightSlotUI.IsFocusSlot() )
		{
			pRightSlotUI.ForceSlotFocus( -1 );
		}

		if( m_pBackBtn == over )
		{
			ForceClickBackBtn();
		}
		else if( over == m_pMenuBtn )
		{
			UIToggle pToggle = m_pMenuBtn.GetComponent<UIToggle>();
			// True closes the menu and plays the back button tween in reverse; false opens the
			// menu and plays the tween forward, as ForceMenusBtnToggle does.
			if( pToggle.value )
			{
				Debug.Log( "menu close" );

				RightSlotUI	pRSUI = (RightSlotUI)UiMgr.ins.Get( eUI.RightSlotUI );
				
				pRSUI.SetOriginalMoveSec();
				pRSUI.SetVisible( false );

				TweenPosition pTw = m_pBackBtn.GetComponent<TweenPosition>();
				if( null != pTw )
				{
					pTw.PlayReverse();
					pTw.enabled = true;
				}
			}
			else
			{
				Debug.Log( "menu open" );

				RightSlotUI	pRSUI = (RightSlotUI)UiMgr.ins.Get( eUI.RightSlotUI );

				pRSUI.SetNeed( define.eNeed.SLEEP );
				pRSUI.SetOriginalMoveSec();
				pRSUI.UpdateContents();
				pRSUI.SetVisible( true );

				TweenPosition pTw = m_pBackBtn.GetComponent<TweenPosition>();
				if( null != pTw )
				{
					pTw.duration = m_fBackBtnOriginalMoveSec;
					pTw.PlayForward();
					pTw.enabled = true;
				}
			}
		}
		else if( over == m_pCloseSetBtn )
		{
			// Plays the cloth-set prop's scale tween with a sound; OnTweenScaleFinished then opens
			// the cloth-set screen or a message box.
			GameObject pPropObj = m_pFW.GetPropObjectFrom( define.eProp2.CLOTHSET );
			TweenScale pTw = pPropObj.GetComponent<TweenScale>();
			pTw.ResetToBeginning();
			pTw.PlayForward();
			pTw.enabled = true;

			Sound pSnd = m_pFW.GetSound();
			pSnd.Play( Sound.eEffect.machine, pPropObj );
		}
		else if( m_pScreenTouchBtn == over )
		{
			// In either visit mode, tapping the screen affects neither props nor the baby.
			if( m_pFW.IsFriendVisitMode() || m_pFW.IsSchoolMemberVisitMode() )
			{
				return;
			}

			Camera pCam = m_pFW.GetMainCamera();
			Ray RayFromCamToMouse = pCam.ScreenPointToRay( Input.mousePosition );
			RaycastHit	HitInfo;
			// Only the Default layer is tested. The debug line shows the ray in the scene view for
			// 10 seconds.
			bool IsHit = Physics.Raycast( RayFromCamToMouse, out HitInfo, 65535.0f, 1 << LayerMask.NameToLayer( "Default" ) );
			Debug.DrawLine( RayFromCamToMouse.origin, RayFromCamToMouse.origin + RayFromCamToMouse.direction * 1000.0f, Color.white, 10.0f );
			if( IsHit )
			{
				Debug.Log( "Hit name- " + HitInfo.collider.name );
				// Collider names are compared with the first five eProp names and then the first
				// six eProp2 names. The first match plays that object's scale tween and sound and
				// returns, so CheckTouchBaby runs only when nothing matched or nothing was hit.
				for( int i=0; i<5; ++i )
				{
					string	strName = m_pFW.GetPropObjNameFrom( (define.eProp)i );
					if( 0 == HitInfo.collider.name.CompareTo( strName ) )
					{
						TweenScale	pTw = HitInfo.collider.gameObject.GetComponent<TweenScale>();
						pTw.ResetToBeginning();
						pTw.PlayForward();

						Sound pSnd = m_pFW.GetSound();
						pSnd.Play( Sound.eEffect.machine, HitInfo.collider.gameObject );
						return;
					}
				}

				for( int i=0; i<6; ++i )
				{
					string	strName = m_pFW.GetPropObjNameFrom( (define.eProp2)i );
					if( 0 == HitInfo.collider.name.CompareTo( strName ) )
					{
						TweenScale	pTw = HitInfo.collider.gameObject.GetComponent<TweenScale>();
						pTw.ResetToBeginning();
						pTw.PlayForward();

						Sound pSnd = m_pFW.GetSound();
						pSnd.Play( Sound.eEffect.machine, HitInfo.collider.gameObject );
						return;
					}
				}
			}
			
			m_pFW.CheckTouchBaby();		
		}
	}

    /// <summary>
    /// Only the CLOTHSET prop is handled. If the user owns costumes, the cloth-set screen is reset
    /// and shown at once, with NetWaitUI up until the queued callback fills the screen and hides
    /// the wait. If the user owns none, a message box offers OK or Cancel.
    /// </summary>
    public override void OnTweenScaleFinished( GameObject over, TweenScale pTw )
    {
		define.eProp2	eProp2	= m_pFW.GetProp2TypeFrom( over.name );
		if( define.eProp2.CLOTHSET == eProp2 )
		{
			if( m_pFW.GetOwnCostumeCount() > 0 )
			{
				UI pUI	= UiMgr.ins.Get( eUI.ClothSetUI );
				pUI.ResetContents();

				UiMgr.ins.SetVisible( eUI.NetWaitUI, true );

				DelaySequence	pDelaySequence	= m_pFW.GetDelaySequence();
				pDelaySequence.Add(0, 0.5f, null, null, () => {
					pUI.UpdateContents();

					UiMgr.ins.SetVisible( eUI.NetWaitUI, false );
				}
				);

				pUI.SetVisible( true );
			}
			else
			{
				Text pText = m_pFW.GetText();
				m_pFW.PopMsgBox( pText.m_Text.EMPTY_CLOTHSET, MsgBoxUI.eBtnType.OK_AND_CANCEL,
					() => {
						// OK hides every room-scene UI, detaches the camera, hides the baby and
						// rooms, and opens the world map's shop with argument 2.
						UiMgr.ins.SetVisible( eUI.MsgBoxUI, false );

						SetVisible( false );


						UiMgr.ins.SetVisible( eUI.SceneTopUI, false );
						UiMgr.ins.SetVisible( eUI.LeftSlotUI, false );
						UiMgr.ins.SetVisible( eUI.RightSlotUI, false );
						UiMgr.ins.SetVisible( eUI.KitchenSceneUI, false );
						UiMgr.ins.SetVisible( eUI.LivingRoomSceneUI, false );
						UiMgr.ins.SetVisible( eUI.BabyRoomSceneUI, false );
						UiMgr.ins.SetVisible( eUI.BathRoomSceneUI, false );
						UiMgr.ins.SetVisible( eUI.PlayRoomSceneUI, false );
						UiMgr.ins.SetVisible( eUI.MainRoomSceneUI, false );
						m_pFW.DetachCameraFromFromRoom();
						m_pFW.VisibleBaby( false );
						m_pFW.VisibleRooms( false );

						WorldMapSceneUI pWorldMapSceneUI = (WorldMapSceneUI)UiMgr.ins.Get( eUI.WorldMapSceneUI );
						pWorldMapSceneUI.ForceClick_Shop( 2 );
						pWorldMapSceneUI.SetVisible( true );
					}, () => {
						UiMgr.ins.SetVisible( eUI.MsgBoxUI, false );
					}
				);
			}
		}
    }

	/// <summary>
	/// The group check returns, and nothing follows it, so every message is ignored.
	/// </summary>
	public override void OnRecv( byte bGroup, byte bMsg, protocol pRes )
	{
		if( bGroup != 1 )
			return;
	}
}
