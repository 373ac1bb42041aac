/*
 * Drives the living-room screen. Init collects the numbered menu buttons into m_tBtn and the other
 * buttons by child name. UpdateContents stages the room, baby and camera, then shows or hides
 * buttons depending on whether a friend or school member is being visited. OnUpdate keeps the TV
 * button pinned to the TV prop, feeds mouse drags to the camera handler, and once per second
 * refreshes the menu arrows, the ad flag and the quest-button tween. OnClick routes button
 * presses, mostly into a fade-then-swap scene change queued on the shared DelaySequence. OnRecv
 * reacts to group 1 replies.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Visit mode is tested through m_pFW on every call, so the same instance switches between the
/// owner layout and the visitor layout without being rebuilt.
/// </summary>
public class LivingRoomSceneUI : UI {
	// UI Component	
	GameObject	m_pSettingBtn;

	GameObject	m_pBtns;
	GameObject 	m_pMenuBtn;

	GameObject	m_pQuestBtn;
	GameObject	m_pStateBtn;
	GameObject	m_pInvenBtn;
	GameObject	m_pGiftBtn;

	GameObject	m_pTvBtn;
	GameObject	m_pContestBtn;
	GameObject	m_pCalbenixMallbtn;
	GameObject	m_pNoticeBtn;


	GameObject	m_pScreenTouchBtn;


	/// <summary>
	/// Filled by Init in the numeric order of the "e_1", "e_2", ... children, so index 0 is e_1.
	/// The eBtn values index into this list, so e_1 must be the kitchen button and e_6 the out
	/// button.
	/// </summary>
	List< MenuBtn >	m_tBtn = new List< MenuBtn >();

	// Etc
	CameraHandler	m_pCameraHandler = new CameraHandler();
	/// <summary>
	/// While this stays true, every UpdateContents call schedules GoToWorld again. Nothing in this
	/// class clears it.
	/// </summary>
	public bool GoToWorldOnStart;

	/// <summary>
	/// Set by OnRecv message 169. UpdateContents reads it so that the owner-mode refresh does not
	/// re-show the m_pCalbenixMallbtn button after the server hid it.
	/// </summary>
	bool m_IsHide;

	/// <summary>
	/// Seconds accumulated since the last once-per-second refresh in OnUpdate.
	/// </summary>
	float m_fAccumSec;
	/// <summary>
	/// Cached result of the ad object's IsPlayable, refreshed only once per second. It starts
	/// false, so the TV button stays hidden until the first refresh.
	/// </summary>
	bool m_IsExistVungleAd;

	/// <summary>
	/// True between a press on m_pScreenTouchBtn and its release. While it is set, OnUpdate turns
	/// mouse movement into camera rotation.
	/// </summary>
	bool 		m_IsDrag;
	/// <summary>
	/// Mouse position from the previous frame. The drag delta in OnUpdate is measured against it.
	/// </summary>
	Vector3 	m_PrevTouchPos = Vector3.zero;
	
	
	//----------------------------------------------------------------------------------
	// 초기화
	//----------------------------------------------------------------------------------
	public override void Init() {
		// The base Init runs first, before any child lookups.
		base.Init();

		m_pSettingBtn = Find.FindChildObject( gameObject, "SettingBtn" );

		m_pBtns = Find.FindChildObject( gameObject, "Btns" );
		// Numbering starts at 1 and stops at the first missing name. With children e_1, e_2 and
		// e_4, only two buttons are collected and e_4 is never reached.
		int i = 1;
		while( true ) {
			GameObject pBtn = Find.FindChildObject( m_pBtns, "e_" + i );
			if( null == pBtn ) {
				break;
			}

			// Every e_N button needs a "ClickArrow" child, because its arrow is deactivated
			// directly here without the null check that SetVisibleClickArrow does.
			MenuBtn pMenuBtn = new MenuBtn();
			pMenuBtn.m_pContainer = pBtn;

			pMenuBtn.m_pClickArrow = Find.FindChildObject( pBtn, "ClickArrow" );
			pMenuBtn.m_pClickArrow.SetActive( false );

			m_tBtn.Add( pMenuBtn );

			++i;
		}

		// The remaining buttons are looked up on this UI's own hierarchy, not under m_pBtns.
		m_pMenuBtn = Find.FindChildObject( gameObject, "MenusBtn" );

		m_pInvenBtn = Find.FindChildObject( gameObject, "InvenBtn" );
		m_pQuestBtn = Find.FindChildObject( gameObject, "QuestBtn" );
		m_pStateBtn = Find.FindChildObject( gameObject, "StateBtn" );
		m_pGiftBtn = Find.FindChildObject( gameObject, "GiftBtn" );
		m_pTvBtn = Find.FindChildObject( gameObject, "TvBtn" );
		m_pContestBtn = Find.FindChildObject( gameObject, "ContestBtn" );
		m_pCalbenixMallbtn = Find.FindChildObject( gameObject, "CalbenixMallBtn" );
		m_pNoticeBtn = Find.FindChildObject( gameObject, "NoticeBtn" );

		m_pScreenTouchBtn = Find.FindChildObject( gameObject, "ScreenTouchBtn" );

		// Both components are looked up as children of this UI and must exist. Their Init runs
		// after the buttons are collected.
		GetComponentInChildren< AlarmButton >().Init();
		GetComponentInChildren< AlarmSlidePanel >().Init();
	}


	//----------------------------------------------------------------------------------
	// UI 제거
	//----------------------------------------------------------------------------------
	public override void ResetContents() {
	}


	//----------------------------------------------------------------------------------
	// UI 갱신
	//----------------------------------------------------------------------------------
	public override void UpdateContents() {
		// The base refresh runs before this UI changes the world state.
		base.UpdateContents();

		// world 관련
		User pMy = m_pFW.GetMy();

		// The camera handler is rebound to the current baby and main camera on every refresh, so
		// OnUpdate always rotates around the current baby.
		m_pCameraHandler.Set( m_pFW.GetBaby(), m_pFW.GetMainCamera(), 30f, 30f, 20f, 7.5f );

		// 모든 방을 보이지 않게 하고,
		m_pFW.VisibleRooms( false );
		// 활성화 방만 보이게 한다.
		m_pFW.VisibleRoom( define.eRoom.LIVINGROOM, true );

		// The baby and the camera are both attached to the living room after all rooms are hidden
		// and this room is shown. The other scene UIs reached from OnClick re-stage the world for
		// their own room.
		m_pFW.AttachBabyToRoom( define.eRoom.LIVINGROOM );
		m_pFW.VisibleBaby( true );
		m_pFW.VisibleShadow( true );

		m_pFW.AttachCameraToRoom( define.eRoom.LIVINGROOM );

		Baby pBaby = m_pFW.GetBaby();
		// The baby's look-at target is reset each time, so it follows the world's look-at object
		// again after returning from another scene.
		pBaby.SetLookAtTarget( m_pFW.GetBabyLookAt() );

		// Visitor layout: the visit banner is shown and the top UI shows only the experience bar
		// and money. The level and experience come from the visited user, not from the local user.
		if( m_pFW.IsFriendVisitMode() || m_pFW.IsSchoolMemberVisitMode() ) {
			VisitTopUI pVisitTopUI = ( VisitTopUI )UiMgr.ins.Get( eUI.VisitTopUI );
			pVisitTopUI.UpdateContents();
			pVisitTopUI.SetVisible( true );

			SceneTopUI pCharacterStateUI = ( SceneTopUI )UiMgr.ins.Get( eUI.SceneTopUI );
			pCharacterStateUI.UpdateContents();
			pCharacterStateUI.SetVisible( true );

			pCharacterStateUI.VisibleGranulationBar( false );
			pCharacterStateUI.VisibleWindow( false );
			pCharacterStateUI.VisibleExpBar( true );
			pCharacterStateUI.VisibleMoney( true );

			if( m_pFW.IsFriendVisitMode() ) {
				FriendVisit pFriendVisit = m_pFW.GetFriendVisit();
				Friend pFriend = pMy.GetFriendFromUserSerial( pFriendVisit.GetUserSerial() );

				pCharacterStateUI.RefreshExpAndLv( pFriend.m_bLv, pFriend.m_iExp );
			}
			else {
				SchoolMemberVisit pSchoolMemberVisit = m_pFW.GetSchoolMemberVisit();
				SchoolMemberList pSchoolMemberList = ( SchoolMemberList )m_pFW.GetSave( define.eSave.SCHOOL_MEMBER_LIST );
				SchoolMember pSchoolMember = pSchoolMemberList.GetFromUserSerial( pSchoolMemberVisit.GetUserSerial() );

				pCharacterStateUI.RefreshExpAndLv( pSchoolMember.m_bLv, pSchoolMember.m_iExp );
			}

			// Visitors cannot travel between rooms or leave. This needs at least six entries in
			// m_tBtn, because OUT is index 5.
			m_tBtn[ ( int )eBtn.PLAYROOM ].m_pContainer.SetActive( false );
			m_tBtn[ ( int )eBtn.MAINROOM ].m_pContainer.SetActive( false );
			m_tBtn[ ( int )eBtn.OUT ].m_pContainer.SetActive( false );

			// Each button is toggled only when its state differs, so objects already in the wanted
			// state are left untouched.
			if( m_pQuestBtn.activeSelf ) {
				m_pQuestBtn.SetActive( false );
			}
			if( m_pInvenBtn.activeSelf ) {
				m_pInvenBtn.SetActive( false );
			}
			if( m_pSettingBtn.activeSelf ) {
				m_pSettingBtn.SetActive( false );
			}
			if( m_pStateBtn.activeSelf ) {
				m_pStateBtn.SetActive( false );
			}
			if( m_pGiftBtn.activeSelf ) {
				m_pGiftBtn.SetActive( false );
			}
			if( m_pContestBtn.activeSelf ) {
				m_pContestBtn.SetActive( false );
			}
			if( m_pNoticeBtn.activeSelf ) {
				m_pNoticeBtn.SetActive( false );
			}
			if( AlarmButton.ins.gameObject.activeSelf ) {
				AlarmButton.ins.gameObject.SetActive( false );
			}
			if( m_pCalbenixMallbtn.activeSelf ) {
				m_pCalbenixMallbtn.SetActive( false );
			}
		}
		else {
			// Owner layout: the full top window is shown and the room, out and utility buttons are
			// restored.
			SceneTopUI pCharacterStateUI = ( SceneTopUI )UiMgr.ins.Get( eUI.SceneTopUI );
			pCharacterStateUI.UpdateContents();
			pCharacterStateUI.SetVisible( true );

			pCharacterStateUI.VisibleWindow( true );
			pCharacterStateUI.VisibleExpBar( true );
			pCharacterStateUI.VisibleMoney( true );
			pCharacterStateUI.VisibleGranulationBar( false );

			m_tBtn[ ( int )eBtn.MAINROOM ].m_pContainer.SetActive( true );
			m_tBtn[ ( int )eBtn.OUT ].m_pContainer.SetActive( true );

			m_tBtn[ ( int )eBtn.PLAYROOM ].m_pContainer.SetActive( true );

			if( !m_pQuestBtn.activeSelf ) {
				m_pQuestBtn.SetActive( true );
			}
			if( !m_pInvenBtn.activeSelf ) {
				m_pInvenBtn.SetActive( true );
			}
			if( !m_pSettingBtn.activeSelf ) {
				m_pSettingBtn.SetActive( true );
			}
			if( !m_pStateBtn.activeSelf ) {
				m_pStateBtn.SetActive( true );
			}
			if( !m_pGiftBtn.activeSelf ) {
				m_pGiftBtn.SetActive( true );
			}
			if( !m_pContestBtn.activeSelf ) {
				m_pContestBtn.SetActive( true );
			}
			if( !m_pNoticeBtn.activeSelf ) {
				m_pNoticeBtn.SetActive( true );
			}
			if( !AlarmButton.ins.gameObject.activeSelf ) {
				AlarmButton.ins.gameObject.SetActive( true );
			}
			// The mall button is restored only while the last message 169 did not ask to hide it.
			if( !m_pCalbenixMallbtn.activeSelf && !m_IsHide ) {
				m_pCalbenixMallbtn.SetActive( true );
			}
		}

		// Arrows are refreshed immediately here so they are correct before OnUpdate's first
		// one-second tick.
		RefreshMenuBtnArrows();

		RefreshGiftBtnArrow();

		RefreshQuestBtnArrow();

		// During a contest term, the contest button's scale tween is restarted from its beginning
		// and enabled. It is started only when disabled, so repeated refreshes do not restart a
		// tween that is already playing.
		if( true == pMy.IsContestTerm() ) {
			TweenScale pTween = m_pContestBtn.GetComponent< TweenScale >();
			if( false == pTween.enabled ) {
				pTween.ResetToBeginning();
				pTween.PlayForward();
				pTween.enabled = true;
			}

		}
		else {
			// Outside a contest term, the tween is reset to its beginning before it is disabled,
			// so the button rests at the tween's starting scale instead of a mid-animation size.
			TweenScale pTween = m_pContestBtn.GetComponent< TweenScale >();
			if( true == pTween.enabled ) {
				pTween.ResetToBeginning();
				pTween.PlayForward();
				pTween.enabled = false;
			}
		}

		AlarmButton.ins.UpdateContents();

		// The world map is opened after a 0.1-second delay. Invoke looks GoToWorld up by name, so
		// renaming that method silently breaks this call.
		if( GoToWorldOnStart ) {
			Invoke( "GoToWorld", 0.1f );
		}
	}


	//----------------------------------------------------------------------------------
	// 매 프레임마다 갱신
	//
	// dt : 프레임간 걸리는 시간.
	//----------------------------------------------------------------------------------
	protected override void OnUpdate( float dt ) {
		// Visitors never get the ad TV button, and the visit banner is forced visible every frame.
		if( m_pFW.IsFriendVisitMode() || m_pFW.IsSchoolMemberVisitMode() ) {
			if( m_pTvBtn.activeSelf ) {
				m_pTvBtn.SetActive( false );
			}

			UiMgr.ins.SetVisible( eUI.VisitTopUI, true );
		}
		else {
			// Owner mode: the TV button is placed over the TV prop's "BtnDummy" child and hidden
			// when the baby blocks it.
			Camera pMainCamera = m_pFW.GetMainCamera();

			if( m_IsExistVungleAd ) {
				GameObject pProp = m_pFW.GetPropObjectFrom( define.eProp2.TV );
				GameObject pDummy = Find.FindChildObject( pProp, "BtnDummy" );

				// Viewport coordinates run from 0 to 1 with the origin at the bottom-left corner.
				Vector3 v = pMainCamera.WorldToViewportPoint( pDummy.transform.position );

				// Subtracting 0.5 moves the origin to the screen centre. Scaling by 1920×1080 then
				// gives a local position in that reference resolution. For example, viewport
				// (0.75, 0.25) becomes (0.25, -0.25) and then (480, -270). The z value keeps the
				// viewport depth.
				v.x -= 0.5f;			
				v.y -= 0.5f;
				v.x *= 1920;
				v.y *= 1080;
				
				// This assumes the button's parent space is centred and measured in 1920×1080
				// units.
				m_pTvBtn.transform.localPosition = v;

				// 카메라에서 버튼이 가려져 있다면 버튼은 비활성화 된다.
				Vector3 dir = pDummy.transform.position - pMainCamera.transform.position;
				RaycastHit r;
				// The ray starts at the camera, points toward the dummy and only tests the "Baby"
				// layer, up to 65535 units. Any hit in that direction hides the button.
				bool b = Physics.Raycast( pMainCamera.transform.position, dir.normalized, out r, 65535f, 1 << LayerMask.NameToLayer( "Baby" ));
				if( true == b ) {
					if( m_pTvBtn.activeSelf ) {
						m_pTvBtn.SetActive( false );
					}
				}
				else {
					if( !m_pTvBtn.activeSelf ) {
						m_pTvBtn.SetActive( true );
					}
				}
			}
			else {
				if( m_pTvBtn.activeSelf ) {
					m_pTvBtn.SetActive( false );
				}
			}
		}

		// The delta is taken between consecutive frames while dragging, then the previous position
		// advances. A mouse moving from (100, 200) to (140, 180) gives a delta of (40, -20).
		if( m_IsDrag ) {
			OnDrag( Input.mousePosition - m_PrevTouchPos );
			m_PrevTouchPos = Input.mousePosition;
		}

		// The camera handler updates every frame, whether or not a drag is in progress, so its own
		// motion, such as a return to its original position, keeps advancing.
		m_pCameraHandler.Update( dt );

		// The throttle subtracts 1 instead of resetting to 0, so leftover time carries over.
		// Frames of 0.6 and 0.6 trigger once and leave 0.2. One 2.5-second frame triggers once and
		// leaves 1.5, so the next frame triggers again.
		m_fAccumSec += dt;

		if( m_fAccumSec >= 1.0f ) {
			m_fAccumSec -= 1.0f;

			RefreshMenuBtnArrows();

			// The ad availability flag is refreshed here, so OnUpdate shows the TV button up to a
			// second after an ad becomes playable.
			VungleAd pVungle = m_pFW.GetVungle();
			if( true == pVungle.IsPlayable() ) {
				m_IsExistVungleAd = true;
			}
			else {
				m_IsExistVungleAd = false;
			}

			// The quest button pulses while any quest is still open. The tween is restarted only
			// on the transition from disabled to enabled.
			bool b = IsExistVaildQuest();

			if( true == b ) {
				TweenScale pTween = m_pQuestBtn.GetComponent< TweenScale >();
				if( false == pTween.enabled ) {
					pTween.ResetToBeginning();
					pTween.PlayForward();
					pTween.enabled = true;
				}
			}
			else {
				TweenScale pTween = m_pQuestBtn.GetComponent< TweenScale >();
				if( true == pTween.enabled ) {
					pTween.enabled = false;
				}				
			}
		}
	}


	/// <summary>
	/// Walks every quest profile for levels 1 through the player's level. It returns true at the
	/// first quest that is missing from the player's quest list, unfinished, or finished but not
	/// yet rewarded. It returns false only when every such quest is finished and rewarded, or when
	/// no profiles exist for those levels.
	/// </summary>
	bool IsExistVaildQuest() {
		User pMy = m_pFW.GetMy();

		int iMyLv = pMy.GetLv();

		QuestTable pQuestTable = ( QuestTable )m_pFW.GetSave( define.eSave.QUEST );
		// Level 1 is the lowest level checked. A level of 0 or below skips the loop and returns
		// false.
		for( int i = 1; i <= iMyLv; ++i ) {
			List< QuestTable.Profile > l = pQuestTable.GetProfiles( i );

			for( int j = 0; j < l.Count; ++j ) {
				QuestTable.Profile pProfile = l[ j ];

				// A quest with no entry in the player's data counts as available.
				Quest pMyQuest = pMy.GetQuestFromCode( pProfile.code );
				if( null == pMyQuest ) {
					return true;
				}

				// Only the combination of finish = 1 and reward = 1 lets the search continue. Any
				// other value of either field returns true.
				if( 1 == pMyQuest.m_bFinish ) {
					if( 1 == pMyQuest.m_bGetReward ) {
						continue;
					}
					else {
						return true;
					}
				}
				else {
					return true;
				}
			}			
		}

		return false;
	}


	/// <summary>
	/// Shows the gift button's arrow while the player has at least one gift. It is refreshed by
	/// UpdateContents and by OnRecv messages 21 and 23.
	/// </summary>
	void RefreshGiftBtnArrow() {
		User pMy = m_pFW.GetMy();

		if( 0 < pMy.GetGiftCount()) {
			Find.FindChildObject( m_pGiftBtn, "ClickArrow" ).SetActive( true );	
		}
		else {
			Find.FindChildObject( m_pGiftBtn, "ClickArrow" ).SetActive( false );			
		}
	}
	
	
	/// <summary>
	/// Shows the quest button's arrow while the player has a quest reward not yet collected. It is
	/// refreshed by UpdateContents and by OnRecv messages 141, 143 and 145.
	/// </summary>
	void RefreshQuestBtnArrow() {
		User pMy = m_pFW.GetMy();

		if( true == pMy.IsExistRewardIncomplete() ) {
			Find.FindChildObject( m_pQuestBtn, "ClickArrow" ).SetActive( true );
		}
		else {
			Find.FindChildObject( m_pQuestBtn, "ClickArrow" ).SetActive( false );			
		}
	}
	
	
	/// <summary>
	/// One arrow per need. Meal uses button 0, sleep uses button 2, and clean and toilet share
	/// button 1. Button 1's arrow is on if either of those two needs it. Toilet is index 2 and is
	/// checked before clean, and clean leaves the shared arrow on when toilet turned it on.
	/// </summary>
	void RefreshMenuBtnArrows() {
		// Called from UpdateContents and from OnUpdate's one-second tick. Each branch sets the
		// arrows on m_tBtn indices 0, 1 and 2, which are the kitchen, bathroom and babyroom
		// buttons by eBtn order.
		User pMy = m_pFW.GetMy();
		
		// When visiting a friend, every arrow is cleared first. If the friend is not in the
		// player's friend list, they all stay off.
		if( m_pFW.IsFriendVisitMode() ) {
			// 모두 비활성화 시켜 놓고,
			for( int i = 0; i < m_tBtn.Count; ++i ) {
				m_tBtn[ i ].SetVisibleClickArrow( false );
			}

			FriendVisit pFriendVisit = m_pFW.GetFriendVisit();
			Friend pFriend = pMy.GetFriendFromUserSerial( pFriendVisit.GetUserSerial() );

			// A positive m_iLeftHeartTime entry for a need turns that need's arrow on.
			// m_iLeftHeartTime must hold at least four entries.
			if( null != pFriend ) {
				bool IsReverseBtnActive = false;

				// IsReverseBtnActive records that the toilet need turned the shared button 1 arrow
				// on. This lets the clean need, when it has no heart time, skip turning that arrow
				// off.
				for( int i = 0; i < 4; ++i ) {
					define.eNeed eNeed = ( define.eNeed )i;			
					int iMin = pFriend.m_iLeftHeartTime[ i ];
					if( iMin > 0 ) {		// 하트 남음
						switch( eNeed ) {
							case define.eNeed.MEAL  :   m_tBtn[ 0 ].SetVisibleClickArrow( true ); break; 
							case define.eNeed.CLEAN :   m_tBtn[ 1 ].SetVisibleClickArrow( true ); break; 
							case define.eNeed.SLEEP :   m_tBtn[ 2 ].SetVisibleClickArrow( true ); break; 
							case define.eNeed.TOILET:
							{
								m_tBtn[ 1 ].SetVisibleClickArrow( true );
								IsReverseBtnActive = true;
								break; 
							}
						}
					}
					else {
						// Toilet is index 2 and clean index 3, so when clean is checked,
						// IsReverseBtnActive already tells whether toilet turned the shared arrow
						// on. Only then does it stay on.
						if( define.eNeed.CLEAN == eNeed ) {
							if( true == IsReverseBtnActive ) {
								continue;
							}

							m_tBtn[ 1 ].SetVisibleClickArrow( false );
							continue;
						}

						switch( eNeed ) {
							case define.eNeed.MEAL  : m_tBtn[ 0 ].SetVisibleClickArrow( false ); break; 
							case define.eNeed.SLEEP : m_tBtn[ 2 ].SetVisibleClickArrow( false ); break; 
							case define.eNeed.TOILET: m_tBtn[ 1 ].SetVisibleClickArrow( false ); break; 
						}
					}
				}
			}
		}
		else if( m_pFW.IsSchoolMemberVisitMode() ) {
			// 모두 비활성화 시켜 놓고,
			for( int i = 0; i < m_tBtn.Count; ++i ) {
				m_tBtn[ i ].SetVisibleClickArrow( false );
			}

			SchoolMemberVisit pSchoolMemberVisit = m_pFW.GetSchoolMemberVisit();
			SchoolMemberList pSchoolMemberList = ( SchoolMemberList )m_pFW.GetSave( define.eSave.SCHOOL_MEMBER_LIST );
			SchoolMember pSchoolMember = pSchoolMemberList.GetFromUserSerial( pSchoolMemberVisit.GetUserSerial() );

			// Same rules as the friend branch, applied to the visited school member's heart times
			// from the saved member list.
			if( null != pSchoolMember ) {
				bool IsReverseBtnActive = false;

				for( int i = 0; i < 4; ++i ) {
					define.eNeed eNeed = ( define.eNeed )i;			
					int iMin = pSchoolMember.m_iLeftHeartTime[ i ];
					if( iMin > 0 ) {		// 하트 남음
						switch( eNeed ) {
							case define.eNeed.MEAL  :   m_tBtn[ 0 ].SetVisibleClickArrow( true ); break; 
							case define.eNeed.CLEAN :   m_tBtn[ 1 ].SetVisibleClickArrow( true ); break; 
							case define.eNeed.SLEEP :   m_tBtn[ 2 ].SetVisibleClickArrow( true ); break; 
							case define.eNeed.TOILET:
							{
								m_tBtn[ 1 ].SetVisibleClickArrow( true );
								IsReverseBtnActive = true;
								break; 
							}
						}
					}
					else {
						if( define.eNeed.CLEAN == eNeed ) {
							if( true == IsReverseBtnActive ) {
								continue;
							}

							m_tBtn[ 1 ].SetVisibleClickArrow( false );
							continue;
						}

						switch( eNeed ) {
							case define.eNeed.MEAL  : m_tBtn[ 0 ].SetVisibleClickArrow( false ); break; 
							case define.eNeed.SLEEP : m_tBtn[ 2 ].SetVisibleClickArrow( false ); break; 
							case define.eNeed.TOILET: m_tBtn[ 1 ].SetVisibleClickArrow( false ); break; 
						}
					}
				}
			}
		}
		else {
			// world 관련
			BabyProfile pBabyProfile = pMy.GetBabyProfile();
			// Need timing depends on the baby's age, which is derived from the player's level and
			// then used to pick the need-time table row.
			int iAge = m_pFW.GetBabyAgeFromLv( pMy.GetLv() );

			// Owner mode: a need's arrow turns on when IsNeedTime judges that the need's elapsed
			// flow seconds, compared with the age-specific table profile, call for care.
			NeedTimeTable pNeedTimeTable = ( NeedTimeTable )m_pFW.GetSave( define.eSave.NEEDTIME );

			// Buttons 1 is shared: clean and toilet both point pMenuBtn at m_tBtn[1]. This flag
			// lets a toilet need keep that arrow on when the clean check comes up negative.
			bool IsReverseBtnActive = false;

			for( int i = 0; i < 4; ++i ) {			
				define.eNeed eNeed = ( define.eNeed )i;

				// 하트에 따른 보상 시간
				NeedTimeTable.Profile pTimeTableProfile = pNeedTimeTable.GetProfile( eNeed, iAge );

				long iFlowSec = 0;

				MenuBtn pMenuBtn = null;

				switch( eNeed ) {
					case define.eNeed.MEAL  :
					{
						iFlowSec = pBabyProfile.m_lFlowMealSec;
						pMenuBtn = m_tBtn[ 0 ];
						break;
					}
					case define.eNeed.CLEAN :
					{
						iFlowSec = pBabyProfile.m_lFlowCleanSec;
						pMenuBtn = m_tBtn[ 1 ];
						break;
					}
					case define.eNeed.SLEEP :
					{
						iFlowSec = pBabyProfile.m_lFlowAwakenSec;
						pMenuBtn = m_tBtn[ 2 ];
						break;
					}
					case define.eNeed.TOILET:
					{
						iFlowSec = pBabyProfile.m_lFlowExcretSec;
						pMenuBtn = m_tBtn[ 1 ];
						break;
					}
				}

				// Each branch of the switch assigns pMenuBtn, so it is non-null here as long as
				// the cast index is one of the four handled needs.
				bool b = m_pFW.IsNeedTime( iFlowSec, pTimeTableProfile );
				if( true == b ) {
					if( define.eNeed.TOILET == eNeed ) {
						// 청소 버튼을 뒤집어 놓았으니 무조건 활성화 한다.
						IsReverseBtnActive = true;
					}

					pMenuBtn.SetVisibleClickArrow( true );
				}
				else {
					// A negative clean result skips the shared arrow when toilet already turned it
					// on in this pass. Otherwise the arrow is turned off.
					if( define.eNeed.CLEAN == eNeed ) {
						if( true == IsReverseBtnActive ) {
							continue;
						}

						pMenuBtn.SetVisibleClickArrow( false );
						continue;
					}

					pMenuBtn.SetVisibleClickArrow( false );
				}
			}

			// The main-room arrow is separate from the needs. It stays on until the player has
			// finished the quiz and every show-off title is finished.
			ShowOffUserList pShowOffList = ( ShowOffUserList )m_pFW.GetSave( define.eSave.SHOWOFF_LIST );

			if( pMy.IsFinishedQuiz() && pShowOffList.IsFinishedAllTitle() ) {
				m_tBtn[ ( int )eBtn.MAINROOM ].SetVisibleClickArrow( false );
			}
			else {
				m_tBtn[ ( int )eBtn.MAINROOM ].SetVisibleClickArrow( true );
			}
		}
	}
	
	
	//----------------------------------------------------------------------------------
	// 스크린 터치를 사용할 것인지 결정한다.
	//
	// Is : true 이면 스크린 터치가 됨
	//----------------------------------------------------------------------------------
	public void SetEnableScreenTouch( bool Is ) {
		// Turning the collider off stops the touch button from receiving presses, which disables
		// both drag rotation and CheckTouchBaby on click.
		BoxCollider pCol = m_pScreenTouchBtn.GetComponent< BoxCollider >();
		// A missing collider is only logged. The touch state is then left unchanged.
		if( null == pCol ) {
			Debug.LogError( "if(null == pCol)" );
			return;
		}

		pCol.enabled = Is;
	}


	//----------------------------------------------------------------------------------
	// 오버 인 버튼
	//----------------------------------------------------------------------------------
	public override void OnPress( GameObject over, bool IsPressed ) {
		// A press on the screen-touch button starts a drag from the current mouse position.
		if( over == m_pScreenTouchBtn ) {
			m_IsDrag = true;
			m_PrevTouchPos = Input.mousePosition;
		}
		else {
			// Pressing any other object ends a drag and sends the camera back to its original
			// rotation and position, so a menu tap cannot leave the view rotated.
			m_IsDrag = false;
			m_PrevTouchPos = Input.mousePosition;
			// The same return to the original rotation and position happens when the screen-touch
			// button is released in OnRelease.
			m_pCameraHandler.RotateAndPosToOrin( true );
		}
	}
	
	
	//----------------------------------------------------------------------------------
	// 해당 버튼을 뗌
	//----------------------------------------------------------------------------------
	public override void OnRelease( GameObject over ) {
		// Only the release of the screen-touch button ends the drag. Releases on other objects are
		// ignored here.
		if( over == m_pScreenTouchBtn ) {
			m_IsDrag = false;
			m_PrevTouchPos = Input.mousePosition;
			m_pCameraHandler.RotateAndPosToOrin( true );
		}	
	}


	//----------------------------------------------------------------------------------
	// OnDrag
	//----------------------------------------------------------------------------------
	void OnDrag( Vector3 delta ) {
		// Each pixel of mouse movement rotates the camera by 0.25, with the vertical axis
		// inverted. A delta of (40, -20) becomes Rotate(10, 5).
		m_pCameraHandler.Rotate( delta.x * 0.25f, -delta.y * 0.25f );
	}


	//----------------------------------------------------------------------------------
	// GoToWorld
	//----------------------------------------------------------------------------------
	void GoToWorld() {
		// Leaves the living room for the world map. This UI and the top UI are hidden and the
		// camera is detached before the world map is set to its home location and shown.
		SetVisible( false );

		UiMgr.ins.SetVisible( eUI.SceneTopUI, false );

		m_pFW.DetachCameraFromFromRoom();

		// The location is set before UpdateContents, so the world map builds its contents for
		// HOME.
		WorldMapSceneUI pWorldUI = ( WorldMapSceneUI )UiMgr.ins.Get( eUI.WorldMapSceneUI );
		pWorldUI.SetLocation( WorldMapSceneUI.eLocation.HOME );
		pWorldUI.UpdateContents();
		pWorldUI.SetVisible( true );

		// The baby and every room are hidden last, so none of the room scene remains visible
		// behind the world map.
		m_pFW.VisibleBaby( false );
		m_pFW.VisibleRooms( false );
	}


	//----------------------------------------------------------------------------------
	// OnClick
	//----------------------------------------------------------------------------------
	public override void OnClick( GameObject over ) {
		// Any click first folds the top UI back up if it is toggled down, before the pressed
		// button is handled.
		SceneTopUI pCharacterStateUI = ( SceneTopUI )UiMgr.ins.Get( eUI.SceneTopUI );
		// Buttons are matched by object identity against the cached references, in the order of
		// the else-if chain. An object that matches none of them is ignored.
		if( true == pCharacterStateUI.IsDownToggle() ) {
			pCharacterStateUI.ToggleUpOrDown();			
		}

		// Before each room change the baby is set back to its IDLE_0 loop, so it does not carry a
		// living-room animation into the next room.
		if( m_tBtn[ ( int )eBtn.KITCHEN ].m_pContainer == over ) {
			m_pFW.PlayLoopAni( define.eAni.IDLE_0, true );

			PresentSceneChange( eUI.KitchenSceneUI );
		}
		else if( m_tBtn[ ( int )eBtn.MAINROOM ].m_pContainer == over ) {
			PresentSceneChange( eUI.MainRoomSceneUI );
		}
		else if( m_tBtn[ ( int )eBtn.OUT ].m_pContainer == over ) {
			// Leaving for the world map uses the same fade step as PresentSceneChange, but its
			// final delegate calls GoToWorld instead of showing a room UI.
			m_pFW.GetSound().Stop( m_pFW.GetEffectSoundDummy() );

			// The two delegates are queued on the shared DelaySequence with 0 and 0.5f. The first
			// starts the fade overlay and the last performs the UI switch.
			DelaySequence pSeq = m_pFW.GetDelaySequence();
			pSeq.Add( 0, 0.5f, delegate() {
				FadeUI pFadeUI = ( FadeUI )UiMgr.ins.Get( eUI.FadeUI );
				pFadeUI.StartFade( 1.0f, null );
				pFadeUI.UpdateContents();
				pFadeUI.SetVisible( true );
    		}, null, delegate() {
				GoToWorld();
			});
		}
		else if( m_tBtn[ ( int )eBtn.BATHROOM ].m_pContainer == over ) {
			m_pFW.PlayLoopAni( define.eAni.IDLE_0, true );

			PresentSceneChange( eUI.BathRoomSceneUI );
		}
		else if( m_tBtn[ ( int )eBtn.BABYROOM ].m_pContainer == over ) {
			m_pFW.PlayLoopAni( define.eAni.IDLE_0, true );

			PresentSceneChange( eUI.BabyRoomSceneUI );

			// During the tutorial, entering the baby room also asks the server to start the sleep
			// heart timer. NetWaitUI stays up until OnRecv hides it on message 33 or 229 of group
			// 1.
			if( m_pFW.GetTuto().IsExcuting() ) {
				// 튜토리얼 중이라면,
				WebNetExtend pWeb = m_pFW.GetWebNet();

				// The request object comes from GetInstance and is refilled with the stored
				// account id and password each time it is sent.
				req_start_heart_time_for_tuto_u_s pReq = req_start_heart_time_for_tuto_u_s.GetInstance();
				pReq.m_pAccount = Preference.GetAccountId();
				pReq.m_pPassword = Preference.GetAccountPw();
				pReq.m_e = define.eNeed.SLEEP;
				pWeb.Send_req_start_heart_time_for_tuto_u_s( pReq );

				UiMgr.ins.SetVisible( eUI.NetWaitUI, true );
			}
		}
		else if( m_tBtn[ ( int )eBtn.PLAYROOM ].m_pContainer == over ) {
			m_pFW.PlayLoopAni( define.eAni.IDLE_0, true );

			PresentSceneChange( eUI.PlayRoomSceneUI );		
		}
		else if( over == m_pMenuBtn ) {
			// The toggle's current value is passed through, so the menu tween follows the state
			// the toggle already holds after the click.
			ForceMenusBtnToggle( m_pMenuBtn.GetComponent< UIToggle >().value );
		}	
		else if( m_pGiftBtn == over ) {
			UI pGiftUI = UiMgr.ins.Get( eUI.GiftUI );
			pGiftUI.ResetContents();
			pGiftUI.UpdateContents();
			pGiftUI.SetVisible( true );
		}	
		else if( m_pInvenBtn == over ) {
			InvenUI pInvenUI = ( InvenUI )UiMgr.ins.Get( eUI.InvenUI );
			pInvenUI.ResetContents();
			// The inventory always reopens on its first tab.
			pInvenUI.SetSelectedTab( 0 );
			pInvenUI.UpdateContents();
			pInvenUI.SetVisible( true );
		}	
		else if( over == m_pQuestBtn ) {
			UI pMission = UiMgr.ins.Get( eUI.QuestListUI );
			pMission.ResetContents();
			pMission.UpdateContents();
			pMission.SetVisible( true );
		}	
		else if( over == m_pContestBtn ) {
			// The contest and notice buttons first forward the click to the alarm button, then
			// fade out of this room.
			AlarmButton.ins.OnClick();

			m_pFW.GetSound().Stop( m_pFW.GetEffectSoundDummy() );

			DelaySequence pSeq = m_pFW.GetDelaySequence();
			pSeq.Add( 0, 0.5f, delegate() {
				FadeUI pFadeUI = ( FadeUI )UiMgr.ins.Get( eUI.FadeUI );
				pFadeUI.StartFade( 1.0f, null );
				pFadeUI.UpdateContents();
				pFadeUI.SetVisible( true );
    		}, null, delegate() {
				// Leaving for the stadium mirrors GoToWorld. This UI and the top UI are hidden and
				// the camera is detached before the stadium UI is shown, and then the baby and
				// rooms are hidden.
				SetVisible( false );
				UiMgr.ins.SetVisible( eUI.SceneTopUI, false );

				m_pFW.DetachCameraFromFromRoom();

				UI pStadiumUI = UiMgr.ins.Get( eUI.StadiumSceneUI );
				pStadiumUI.ResetContents();
				pStadiumUI.UpdateContents();
				pStadiumUI.SetVisible( true );

				m_pFW.VisibleBaby( false );
				m_pFW.VisibleRooms( false );
			});
		}
		else if( over == m_pCalbenixMallbtn ) {
			// The login UI is reset, refreshed and shown before its notice download starts.
			CalbenixLoginUI pCalbenixLoginUI = ( CalbenixLoginUI )UiMgr.ins.Get( eUI.CalbenixLoginUI );

			pCalbenixLoginUI.ResetContents();
			pCalbenixLoginUI.UpdateContents();
			pCalbenixLoginUI.SetVisible( true );
			pCalbenixLoginUI.StartDownloadNotice();
		}	
		else if( over == m_pNoticeBtn ) {
			// The notice button moves to the main room and opens the news UI on its first tab on
			// top of it. The fade and delay follow the same pattern as a room change.
			AlarmButton.ins.OnClick();

			m_pFW.GetSound().Stop( m_pFW.GetEffectSoundDummy() );

			DelaySequence pSeq = m_pFW.GetDelaySequence();
			pSeq.Add( 0, 0.5f, delegate() {
				FadeUI pFadeUI = ( FadeUI )UiMgr.ins.Get( eUI.FadeUI );
				pFadeUI.StartFade( 1.0f, null );
				pFadeUI.UpdateContents();
				pFadeUI.SetVisible( true );
    		}, null, delegate() {
				// 현재 Scene 비활성화
				SetVisible( false );

				// 전환 될 Scene 활성화
				UI pMainRoomUI = UiMgr.ins.Get( eUI.MainRoomSceneUI );
				pMainRoomUI.ResetContents();
				pMainRoomUI.UpdateContents();
				pMainRoomUI.SetVisible( true );

				// news 활성화
				NewsUI pNewsUI = ( NewsUI )UiMgr.ins.Get( eUI.NewsUI );
				pNewsUI.ResetContents();
				pNewsUI.SetSelectedTab( 0 );
				pNewsUI.UpdateContents();
				pNewsUI.SetVisible( true );
			});
		}
		else if( over == m_pStateBtn ) {
			UI pStateUI = UiMgr.ins.Get( eUI.StatusUI );
			pStateUI.ResetContents();
			pStateUI.UpdateContents();
			pStateUI.SetVisible( true );
		}
		else if( m_pSettingBtn == over ) {
			SettingUI pSettingUI = ( SettingUI )UiMgr.ins.Get( eUI.SettingUI );
			pSettingUI.UpdateContents();
			pSettingUI.SetVisible( true );
		}
		else if( m_pTvBtn == over ) {
			// Availability is checked again at click time, because the cached flag that positions
			// the button is up to a second old.
			VungleAd pVungle = m_pFW.GetVungle();
			if( false == pVungle.IsPlayable() ) {
				return;
			}

			pVungle.Show();
		}
		else if( m_pScreenTouchBtn == over ) {
			// Tapping the screen without a button above it checks whether the baby was touched.
			m_pFW.CheckTouchBaby();
		}
	}


	//----------------------------------------------------------------------------------
	// 메뉴버튼 토글
	//----------------------------------------------------------------------------------
	public void ForceMenusBtnToggle( bool IsToggle ) {
		// When the toggle is true, the menu strip's position tween plays in reverse, which the log
		// calls closing. When it is false, the tween plays forward. Enabling the tween first makes
		// sure it actually runs.
		UIToggle pToggle = m_pMenuBtn.GetComponent< UIToggle >();

		// The toggle value is assigned only when it differs from the requested state.
		if( pToggle.value != IsToggle ) {
			pToggle.value = IsToggle;
		}

		if( pToggle.value ) {
			Debug.Log( "menu close" );

			TweenPosition pTween = m_pBtns.GetComponent< TweenPosition >();
			pTween.enabled = true;
			pTween.PlayReverse();
		}
		else {
			Debug.Log( "menu open" );

			TweenPosition pTween = m_pBtns.GetComponent< TweenPosition >();
			pTween.enabled = true;
			pTween.PlayForward();
		}
	}
	

	//----------------------------------------------------------------------------------
	// Scene을 전환한다.
	//
	// eNextScene : 전환될 Scene
	//----------------------------------------------------------------------------------
	void PresentSceneChange( eUI eNextScene ) {
		// Shared room change. Effect sounds stop at once, and the queued sequence starts the fade.
		// The final delegate hides this UI before it resets, refreshes and shows the next one.
		m_pFW.GetSound().Stop( m_pFW.GetEffectSoundDummy() );

		DelaySequence pSeq = m_pFW.GetDelaySequence();
		// The captured eNextScene is used when the last delegate runs, so each call keeps its own
		// target scene.
		pSeq.Add( 0, 0.5f, delegate() {
			FadeUI pFadeUI = ( FadeUI )UiMgr.ins.Get( eUI.FadeUI );
			pFadeUI.StartFade( 1.0f, null );
			pFadeUI.UpdateContents();
			pFadeUI.SetVisible( true );
    	}, null, delegate() {
			// 현재 Scene 비활성화
			SetVisible( false );

			// 전환 될 Scene 활성화
			UI pNext = UiMgr.ins.Get( eNextScene );
			// The next scene is reset before it is refreshed, so it rebuilds from scratch on every
			// visit.
			pNext.ResetContents();
			pNext.UpdateContents();
			pNext.SetVisible( true );
		});		
	}


	/// <summary>
	/// Called when an ad finishes. It reports the view to the server with the stored account
	/// credentials and shows NetWaitUI until OnRecv receives message 33 or 229.
	/// </summary>
	public override void OnFinishVungleAd() {
		WebNetExtend pWeb = m_pFW.GetWebNet();

		req_vungle_view_finish_u_s pReq = req_vungle_view_finish_u_s.GetInstance();
		pReq.m_pAccount = Preference.GetAccountId();
		pReq.m_pPassword = Preference.GetAccountPw();
		pWeb.Send_req_vungle_view_finish_u_s( pReq );

		UiMgr.ins.SetVisible( eUI.NetWaitUI, true );
	}

	//----------------------------------------------------------------------------------
	// 프로토콜 받았을 때.
	//----------------------------------------------------------------------------------
	public override void OnRecv( byte bGroup, byte bMsg, protocol pRes ) {
		// Only group 1 messages are handled. Messages in any other group, or unlisted message
		// numbers, are ignored.
		if( bGroup != 1 ) { // Group 다름
			return;
		}

		switch( bMsg ) {
			// Either of these replies ends the network wait started by the tutorial request or the
			// ad-finish report.
			case 33		:
			case 229	: {
				UiMgr.ins.SetVisible( eUI.NetWaitUI, false );
				break;
			}

			// Replies 21 and 23 refresh the gift arrow.
			case 21		:
			case 23		: {
				RefreshGiftBtnArrow();
				break;
			}

			// Replies 141, 143 and 145 refresh the quest arrow.
			case 141	:
			case 143	:
			case 145	: {
				RefreshQuestBtnArrow();
				break;
			}

			// 이데이몰 공개
			case 169	: {
				// The reply is read from the shared GetInstance object rather than from pRes.
				res_apple_btn_show_s_u pShow = res_apple_btn_show_s_u.GetInstance();

				// Only the value 1 shows the m_pCalbenixMallbtn button. Any other value hides it
				// and sets m_IsHide, so UpdateContents keeps it hidden.
				if (pShow.m_iCalbenix == 1) {
					m_IsHide = false;
					m_pCalbenixMallbtn.SetActive( true );

				}
				else {
					m_IsHide = true;
					m_pCalbenixMallbtn.SetActive( false );
				}
				break;
			}
		}
	}


	/// <summary>
	/// Pairs a menu button's container, which OnClick compares against the clicked object, with its
	/// "ClickArrow" hint child.
	/// </summary>
	class MenuBtn {
		public GameObject	m_pContainer;
		public GameObject	m_pClickArrow;
		

		//-------------------------------------------------------------
		// SetVisibleClickArrow
		//-------------------------------------------------------------
		public void SetVisibleClickArrow( bool Is ) {
			// A button without an arrow child ignores arrow requests.
			if( null == m_pClickArrow ) {
				return;
			}

			// SetActive is called only when the state actually changes, so the per-second refresh
			// does not re-toggle an arrow that is already in the wanted state.
			if( Is ) {
				if( !m_pClickArrow.activeSelf ) {
					m_pClickArrow.SetActive( true );
				}
			}
			else {
				if( m_pClickArrow.activeSelf ) {
					m_pClickArrow.SetActive( false );
				}
			}
		}
	}


	/// <summary>
	/// The values 0 to 5 are positions in m_tBtn, matching e_1 to e_6. Reordering these entries
	/// changes which button each one refers to.
	/// </summary>
	enum eBtn {
		KITCHEN,
		BATHROOM,
		BABYROOM,
		PLAYROOM,
		MAINROOM,
		OUT,
	};


}
