/*
 * Drives the play room screen: its buttons, the toys and decorations shown in the room, the camera
 * drag, and the timed toy-play routine. UpdateContents is the central refresh. It reads
 * m_eCurrScene and m_iToyItemCode, rebuilds prop visibility from the item tables and the
 * played-toy flags in Preference, and then sets up either the normal room or one toy's play dummy.
 * OnRecv starts toy play by queueing a chain of DelaySequence entries. That chain switches the
 * scene to TOY_PLAY, runs an 8 second progress bar, then switches back to DEFAULT and restores the
 * buttons. Clicks, presses and tween callbacks from the base UI route to the other flows:
 * cleaning, going back, the minigame, and tapping props or the baby.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;



public class PlayRoomSceneUI : UI // 플레이룸
{ 
	GameObject m_pBackBtn = null;  
	GameObject m_pMenuBtn = null;
	GameObject m_pCleanBtn = null;  
	GameObject m_pMinigameBtn = null;
	GameObject m_pGiraffe = null;
	UILabel m_pHappy = null;
	GameObject m_pScreenTouchBtn = null;    
	/// <summary>
	/// Chooses which branch UpdateContents runs. ResetContents returns it to DEFAULT, and OnRecv
	/// moves it to TOY_PLAY and back.
	/// </summary>
	eScene m_eCurrScene = eScene.DEFAULT;   
	CameraHandler m_pCameraHandler = new CameraHandler(); 
	/// <summary>
	/// The play dummy activated for the current toy in TOY_PLAY. UpdateContents hides it again when
	/// the scene returns to DEFAULT.
	/// </summary>
	GameObject m_pActivedToyDummy = null;   
	/// <summary>
	/// Item code of the toy to play. It is read only by the TOY_PLAY branch of UpdateContents; -1
	/// means none has been set since ResetContents.
	/// </summary>
	int m_iToyItemCode = -1;

	/// <summary>
	/// Set by LockBackKey for the whole toy-play chain in OnRecv and cleared by its last step or by
	/// ResetContents.
	/// </summary>
	bool m_IsBackKeyLock = false;   
	/// <summary>
	/// While true, OnUpdate feeds the per-frame mouse delta into the camera. OnPress on the screen
	/// touch button starts it and OnRelease stops it.
	/// </summary>
	bool m_IsDrag = false;      
	Vector3 m_PrevTouchPos = Vector3.zero;

	public enum eScene
	{
		DEFAULT,
		TOY_PLAY,

		NUM_OF_SCENE
	}

	public override void Init() 
	{
		// The child lookups below fix these references once. Later methods use them without null
		// checks, so the named children must exist under this UI.
		base.Init();

		m_pBackBtn = Find.FindChildObject(gameObject, "BackBtn");   
		m_pMenuBtn = Find.FindChildObject(gameObject, "MenusBtn");
		m_pCleanBtn = Find.FindChildObject(gameObject, "CleanBtn");  
		m_pMinigameBtn = Find.FindChildObject(gameObject, "MinigameBtn");
		m_pScreenTouchBtn = Find.FindChildObject(gameObject, "ScreenTouchBtn");
		m_pHappy = Find.FindChildComponentLabel(gameObject, "Happy");
	}

	public override void ResetContents()
	{
		// Each time the screen is reset it opens in the normal room with no toy chosen, so a later
		// UpdateContents runs the DEFAULT branch.
		m_eCurrScene = eScene.DEFAULT;      
		m_iToyItemCode = -1;        
		
		// check played toy item    
		bool Is = IsExistPlayedToyItem();   
		if (true == Is)
		{
			m_pCleanBtn.SetActive(true);
		} 
		else
		{
			m_pCleanBtn.SetActive(false);
		}

		m_IsBackKeyLock = false;    
	}

	public void LockBackKey() { m_IsBackKeyLock = true; }   
	public void UnlockBackKey() { m_IsBackKeyLock = false; }    
	public bool IsLockBackKey() { return m_IsBackKeyLock; }	

	public void SetScene(eScene e) { m_eCurrScene = e; }	
	public void SetToyItemCode(int iCode) { m_iToyItemCode = iCode; }   
	/// <summary>
	/// Turning the collider off stops the screen touch button from getting presses and clicks.
	/// OnRecv disables it while the baby dances after play and enables it again in the final step.
	/// </summary>
	public void SetEnableScreenTouch(bool Is)
	{
		BoxCollider pCol = m_pScreenTouchBtn.GetComponent<BoxCollider>();   
		if (null == pCol)
		{
			Debug.LogError("if(null == pCol)");
			return;
		}

		pCol.enabled = Is;  
	}

	/// <summary>
	/// Back and menu buttons simply follow Is. The clean button is shown only when Is is true and a
	/// played toy exists. The minigame button is left alone.
	/// </summary>
	public void VisibleBtns(bool Is)        
	{
		if (true == Is)
		{
			bool Is2 = IsExistPlayedToyItem();  
			if (true == Is2)
			{
				m_pCleanBtn.SetActive(true);
			}
			else
			{
				m_pCleanBtn.SetActive(false);
			}
		} 
		else
		{
			m_pCleanBtn.SetActive(false);
		}

		m_pBackBtn.SetActive(Is);
		m_pMenuBtn.SetActive(Is);
	}

	protected override void OnUpdate(float dt) // 플레이룸이 visible 된 상태에서
	{
		// In either visit mode the visit top bar and the minigame button are hidden again every
		// frame, so anything that re-shows them is overridden on the next update.
		if (true == m_pFW.IsFriendVisitMode())
		{
			UiMgr.ins.SetVisible(eUI.VisitTopUI, false);
			VisiblePropBtns(false);
		}
		else if (true == m_pFW.IsSchoolMemberVisitMode())
		{
			UiMgr.ins.SetVisible(eUI.VisitTopUI, false);
			VisiblePropBtns(false);
		}

		if (eScene.DEFAULT == m_eCurrScene)
		{
			Camera pCam = m_pFW.GetMainCamera();
			GameObject pGiraffeRoot = m_pFW.GetPropObjectFrom(define.ePlayProp.GIRAFFE);
			GameObject pBtnDummy = Find.FindChildObject(pGiraffeRoot, "BtnDummy");
			// Pins the minigame button above the giraffe's BtnDummy by mapping viewport
			// coordinates into UI local space. Example: viewport (0.75, 0.5) becomes (0.25, 0)
			// after centering, (480, 0) after scaling, and (480, 450) after the upward offset.
			Vector3 ToWorld = pCam.WorldToViewportPoint(pBtnDummy.transform.position); // 0~1로 정규화
			ToWorld.x -= 0.5f;      // -0.5 ~ 0.5
			ToWorld.y -= 0.5f;      // -0.5 ~ 0.5
			ToWorld.x *= 1920f;
			ToWorld.y *= 1080f;
			m_pMinigameBtn.transform.localPosition = ToWorld;
			m_pMinigameBtn.transform.localPosition += new Vector3(0f, 450f, 0f);
		}

		if (true == m_IsDrag)
		{
			// The delta is measured against the position stored on press or on the previous frame,
			// so every frame rotates the camera only by the movement since the last frame.
			OnDrag(Input.mousePosition - m_PrevTouchPos);
			m_PrevTouchPos = Input.mousePosition;
		}
		
		// Runs every frame, also outside a drag, so motion started by Rotate or RotateAndPosToOrin
		// can continue.
		m_pCameraHandler.Update(dt);
	}
	
	/// <summary>
	/// Shows a decoration only when the player owns at least one and has reached its min_lv.
	/// Example: count 1, level 4, min_lv 5 gives hidden. This method also caches the giraffe
	/// object; UpdateContents reads it right after this call, so the call must come first.
	/// </summary>
	void RefreshDecoItem()
	{
		User pMy = m_pFW.GetMy();		
		GameObject pPlayRoomRoot = m_pFW.GetRoom(define.eRoom.PLAYROOM);
		GameObject pPropDummy = Find.FindChildObject(pPlayRoomRoot, "PropDummy");
		GameObject pInitPos = Find.FindChildObject(pPropDummy, "InitPos");
		m_pGiraffe = Find.FindChildObject(pInitPos, "giraffe");

		// get from decor item data
		PlayRoomDecoItemTable pDecoItemTab = (PlayRoomDecoItemTable)m_pFW.GetSave(define.eSave.PLAYROOM_DECO_ITEM);

		// Only the keys of the deco table are used. Each key is an item code looked up in the item
		// table for the model name.
		Dictionary<int, PlayRoomDecoItemTable.Profile>.Enumerator pDecoItemTabIt = pDecoItemTab.GetIterator();
		ItemTable pItemTab = (ItemTable)m_pFW.GetSave(define.eSave.ITEM);
		while (pDecoItemTabIt.MoveNext())
		{
			int iItemCode = pDecoItemTabIt.Current.Key;
			ItemTable.Profile pItemPf = pItemTab.GetProfile(iItemCode);
			if (null == pItemPf)
			{
				Debug.LogWarning("if(null == pItemPf)");
				continue;
			}

			string strObjName = pItemPf.model;
			// The model name is looked up under InitPos, which is where decorations sit in the
			// room.
			GameObject pObj = Func.FindObject(pInitPos, strObjName);
			if (null == pObj)
			{
				Debug.LogWarning("if(null == pObj)");
				continue;
			}

			int iCount = pMy.GetItemCountFromInven(iItemCode);
			if (0 < iCount)
			{
				int iMyLv = pMy.GetLv();
				if (iMyLv < pItemPf.min_lv)
				{
					pObj.SetActive(false);
				}
				else
				{
					pObj.SetActive(true);
				}
			}
			else
			{
				pObj.SetActive(false);
			}	
		}
	}

	/// <summary>
	/// Works in two passes over the toy table. The first pass puts every toy in its unplayed state:
	/// the prop object under PropDummy is hidden and the same-named object under InitPos is shown.
	/// The second pass swaps played toys to the prop object. The passes must run in this order, or
	/// the first pass would undo the second.
	/// </summary>
	void RefreshToyItem()   
	{
		GameObject pPlayRoomRoot = m_pFW.GetRoom(define.eRoom.PLAYROOM);    
		GameObject pPropDummy = Find.FindChildObject(pPlayRoomRoot, "PropDummy");   
		GameObject pInitPos = Find.FindChildObject(pPropDummy, "InitPos");  

		BabyProfile pMyBabyPf = m_pFW.GetMy().GetBabyProfile();
		
		ToyItemTable pToyItemTab = (ToyItemTable)m_pFW.GetSave(define.eSave.TOY_ITEM);
		ItemTable pItemTab = (ItemTable)m_pFW.GetSave(define.eSave.ITEM);
		Dictionary<int, ToyItemTable.Profile>.Enumerator pToyItemTabIt = pToyItemTab.GetIterator();
		while (pToyItemTabIt.MoveNext())
		{
			ToyItemTable.Profile pToyItemPf = pToyItemTabIt.Current.Value;
			ItemTable.Profile pItemPf = pItemTab.GetProfile(pToyItemPf.code);
			if (null == pItemPf)
			{
				Debug.LogWarning("if(null == pItemPf)");
				continue;
			}

			string strPropObjectName = pItemPf.model;
			GameObject pPropObject = Func.FindObject(pPropDummy, strPropObjectName);
			if (null == pPropObject)
			{
				continue;
			}

			// A toy whose sex is NUM_OF_SEX skips the sex check and is shown for either baby. Any
			// other value must match the baby's sex, or both of the toy's objects stay hidden.
			if (define.eSex.NUM_OF_SEX == pToyItemPf.sex)
			{
				// go visible
			}
			else
			{
				if (pMyBabyPf.m_eSex != pToyItemPf.sex)
				{
					pPropObject.SetActive(false);
					GameObject pInitObj = Func.FindObject(pInitPos, strPropObjectName);
					pInitObj.SetActive(false);
					continue;
				}
				// go visible
			}

			// def
			pPropObject.SetActive(false);
			GameObject pDummyObj = Func.FindObject(pInitPos, strPropObjectName);
			pDummyObj.SetActive(true);
		}

		// play
		Dictionary<int, ToyItemTable.Profile>.Enumerator pToyItemTab2It = pToyItemTab.GetIterator();
		while (pToyItemTab2It.MoveNext())
		{
			ToyItemTable.Profile pToyItemPf = pToyItemTab2It.Current.Value;
			ItemTable.Profile pItemPf = pItemTab.GetProfile(pToyItemPf.code);
			if (null == pItemPf)
			{
				Debug.LogWarning("if(null == pItemPf)");
				continue;
			}

			string strPropObjectName = pItemPf.model;
			GameObject pPropObject = Func.FindObject(pPropDummy, strPropObjectName);
			if (null == pPropObject)
			{
				continue;
			}

			// Repeats the first pass's filters, so toys for the other sex are never shown even if
			// their played flag is set.
			if (define.eSex.NUM_OF_SEX == pToyItemPf.sex)
			{
				// go visible
			}
			else
			{
				if (pMyBabyPf.m_eSex != pToyItemPf.sex)
				{
					pPropObject.SetActive(false);
					GameObject pHiddenInitObj = Func.FindObject(pInitPos, strPropObjectName);
					pHiddenInitObj.SetActive(false);
					continue;
				}
			}

			// The played flag is written by the TOY_PLAY branch of UpdateContents and cleared by
			// the clean button.
			bool IsPlayed = Preference.IsPlayedToy(pToyItemPf.code);  
			if (true == IsPlayed)
			{
				// device open
				pPropObject.SetActive(true);
				GameObject pInitObj = Func.FindObject(pInitPos, strPropObjectName);
				pInitObj.SetActive(false);
			}
		}		
	}

	/// <summary>
	/// Uses the same filters as RefreshToyItem: missing item profile, missing prop object, or sex
	/// mismatch. It returns true at the first remaining toy marked as played, so the clean button
	/// tracks whether any visible toy would show in its played state.
	/// </summary>
	bool IsExistPlayedToyItem()
	{
		GameObject pPlayRoomRoot = m_pFW.GetRoom(define.eRoom.PLAYROOM);
		GameObject pPropDummy = Find.FindChildObject(pPlayRoomRoot, "PropDummy");

		BabyProfile pMyBabyPf = m_pFW.GetMy().GetBabyProfile();

		ToyItemTable pToyItemTab = (ToyItemTable)m_pFW.GetSave(define.eSave.TOY_ITEM);
		ItemTable pItemTab = (ItemTable)m_pFW.GetSave(define.eSave.ITEM);
		Dictionary<int, ToyItemTable.Profile>.Enumerator pToyItemTabIt = pToyItemTab.GetIterator();
		while (pToyItemTabIt.MoveNext())
		{
			ToyItemTable.Profile pToyItemPf = pToyItemTabIt.Current.Value;
			ItemTable.Profile pItemPf = pItemTab.GetProfile(pToyItemPf.code);
			if (null == pItemPf)
			{
				Debug.LogWarning("if(null == pItemPf)");
				continue;
			}

			string strPropObjectName = pItemPf.model;
			GameObject pPropObject = Func.FindObject(pPropDummy, strPropObjectName);
			if (null == pPropObject)
			{
				continue;
			}

			if (define.eSex.NUM_OF_SEX == pToyItemPf.sex)
			{
				// go visible
			}
			else
			{
				if (pMyBabyPf.m_eSex != pToyItemPf.sex)
				{
					// Toys for the other sex are never displayed, so a played flag on them does
					// not count.
					continue;
				}
			}

			bool IsPlayed = Preference.IsPlayedToy(pToyItemPf.code);
			if (true == IsPlayed)
			{
				return true;
			}
		}

		return false;
	}

	public override void UpdateContents()   
	{
		base.UpdateContents();

		// update happy
		m_pHappy.text = m_pFW.GetMy().GetBabyProfile().m_iHappy.ToString();

		m_pFW.AttachCameraToRoom(define.eRoom.PLAYROOM);
		// Every room is hidden first and then only the play room is shown, whichever room was
		// visible before.
		m_pFW.VisibleRooms(false);
		m_pFW.VisibleRoom(define.eRoom.PLAYROOM, true);

		SceneTopUI pSceneTopUI = (SceneTopUI)UiMgr.ins.Get(eUI.SceneTopUI);
		
		RefreshDecoItem();
		RefreshToyItem();
		
		// The minigame button follows the giraffe decoration's state, which RefreshDecoItem has
		// just set from ownership and level.
		bool IsGiraffe = m_pGiraffe.activeSelf;
		m_pMinigameBtn.SetActive(IsGiraffe);		

		switch (m_eCurrScene)
		{
			case eScene.DEFAULT:    
				{
					// Giving the giraffe a real collider here makes it a target for the screen-tap
					// raycast in OnClick. The TOY_PLAY branch zeroes its size so the giraffe
					// cannot be tapped during play.
					GameObject pGiraffe = m_pFW.GetPropObjectFrom(define.ePlayProp.GIRAFFE);
					BoxCollider pCol = pGiraffe.GetComponent<BoxCollider>();
					pCol.size = new Vector3(0.1f, 0.3f, 0.6f);
				}

				m_pCameraHandler.Set(m_pFW.GetBaby(), m_pFW.GetMainCamera(), 30f, 30f, 20f, 7.5f);			
				
				UI pSceneTopUI2 = UiMgr.ins.Get(eUI.SceneTopUI);                
				// The top bar gets refreshed and shown only when it is hidden, so an already
				// visible bar is not rebuilt.
				if (false == pSceneTopUI2.IsVisible())
				{
					pSceneTopUI2.UpdateContents();
					pSceneTopUI2.SetVisible(true);
				}
				pSceneTopUI.VisibleGranulationBar(false);
				pSceneTopUI.VisibleWindow(true);        
				pSceneTopUI.VisibleExpBar(true);
				pSceneTopUI.VisibleMoney(true);

				// Forcing the menu toggle to true also hides the toy slot panel, as
				// ForceMenusBtnToggle shows.
				ForceMenusBtnToggle(true);

				// Returning from toy play puts the baby back into the room. The toy branches below
				// reparent it onto a toy dummy.
				m_pFW.AttachBabyToRoom(define.eRoom.PLAYROOM);
				m_pFW.VisibleBaby(true);
				m_pFW.VisibleShadow(true);

				// Hides the dummy left from the last toy play so that only the room props show.
				if (null != m_pActivedToyDummy && true == m_pActivedToyDummy.activeSelf)
				{
					m_pActivedToyDummy.SetActive(false);
				}
				break;

			case eScene.TOY_PLAY:           
				{
					m_pMinigameBtn.SetActive(false);
					GameObject pGiraffe = m_pFW.GetPropObjectFrom(define.ePlayProp.GIRAFFE);
					BoxCollider pCol = pGiraffe.GetComponent<BoxCollider>();
					pCol.size = new Vector3(0f, 0f, 0f);
				}

				m_pCameraHandler.Set(m_pFW.GetBaby(), m_pFW.GetMainCamera(), 30f, 30f, 20f, 7.5f);		
				
				pSceneTopUI.VisibleGranulationBar(true);
				pSceneTopUI.VisibleWindow(false);       
				pSceneTopUI.VisibleExpBar(false);
				pSceneTopUI.VisibleMoney(false);

				ForceMenusBtnToggle(true);

				GameObject pPlayRoomRoot = m_pFW.GetRoom(define.eRoom.PLAYROOM);    
				GameObject pPropDummy = Find.FindChildObject(pPlayRoomRoot, "PropDummy");   

				ToyItemTable pToyItemTab = (ToyItemTable)m_pFW.GetSave(define.eSave.TOY_ITEM);
				// Both early returns below leave the scene in TOY_PLAY with the top bar already
				// switched, but without any dummy or delay entries. An unknown code therefore
				// shows no toy play at all.
				ToyItemTable.Profile pToyItemPf = pToyItemTab.GetProfile(m_iToyItemCode);
				if (null == pToyItemPf)
				{
					Debug.LogWarning("if(null == pToyItemPf)");
					return;
				}

				ItemTable pItemTab = (ItemTable)m_pFW.GetSave(define.eSave.ITEM);
				ItemTable.Profile pItemPf = pItemTab.GetProfile(m_iToyItemCode);
				if (null == pItemPf)
				{
					Debug.LogWarning("if(null == pItemPf)");
					return;
				}

				// play 
				Preference.SetPlayedToy(m_iToyItemCode, true);

				GameObject pInitPos = Find.FindChildObject(pPropDummy, "InitPos");	
				GameObject pPropInitObj = Find.FindChildObject(pInitPos, pItemPf.model);
				pPropInitObj.SetActive(false);
				GameObject pPropObj = Find.FindChildObject(pPropDummy, pItemPf.model);
				pPropObj.SetActive(false);

				// Only four dummy names are matched. A model outside them leaves the toy's room
				// objects hidden and starts no play routine.
				string strToyPlayDummyName = pItemPf.model + "Dummy";   

				if (0 == strToyPlayDummyName.CompareTo("carDummy"))
				{
					m_pActivedToyDummy = Find.FindChildObject(pPlayRoomRoot, strToyPlayDummyName);
					m_pActivedToyDummy.SetActive(true);
					GameObject pBabyDummy = Find.FindChildObject(m_pActivedToyDummy, "BabyDummy");
					Baby pBaby = m_pFW.GetBaby();
					// The baby is parented to the toy's BabyDummy with an identity local
					// transform, so it rides along as the dummy moves.
					pBaby.SetParent(pBabyDummy.transform);
					pBaby.SetLocalPosition(Vector3.zero);
					pBaby.SetLocalRotation(Quaternion.identity);
					pBaby.SetLocalScale(Vector3.one);
					Func.ChangeLayer(m_pActivedToyDummy, LayerMask.NameToLayer("Baby"));
					m_pFW.VisibleBaby(true);
					m_pFW.VisibleShadow(true);
					m_pFW.PlayLoopAni(define.eAni.CAR_0, false, 65535f, null);

					// pushback road node
					GameObject pRoadRoot = Find.FindChildObject(m_pActivedToyDummy, "RoadRoot");
					Queue<GameObject> tRoadNode = new Queue<GameObject>(100);
					// Collects the path nodes named e_1, e_2 and so on in order until the first
					// missing number. A gap therefore ends the path early. Each node is hidden,
					// because it serves only as a target position.
					int i = 1;
					while (true)
					{
						GameObject pRoad = Find.FindChildObject(pRoadRoot, "e_" + i);
						if (null == pRoad) { break; }

						tRoadNode.PushBack(pRoad);
						pRoad.SetActive(false);
						++i;
					}

					GameObject pControlRoot = Find.FindChildObject(m_pActivedToyDummy, "ControlRoot");
					// ControlRoot starts at the dummy's origin facing forward each time, so every
					// ride begins from the same place.
					pControlRoot.transform.localPosition = Vector3.zero;
					pControlRoot.transform.localRotation = Quaternion.identity;

					float fPrevAccumSec = 0f;
					// The per-tick delegate gets the elapsed seconds of this entry. It keeps the
					// previous value in the captured fPrevAccumSec to work out the time step.
					m_pFW.GetDelaySequence().Add(4, 8f, delegate()
					{
					}, delegate(float fAccumSec, float fLimitSec)
					{
						// When every node has been reached the car stops moving and turning for
						// the rest of the entry.
						if (0 >= tRoadNode.GetSize())
						{
							return;
						}

						GameObject pRoad = tRoadNode.GetFront();
						Vector3 vDist = pRoad.transform.localPosition - pControlRoot.transform.localPosition;
						// A node counts as reached within 0.02 units. It is popped first, but this
						// tick still moves toward the popped node, and the next tick targets the
						// following one.
						if (vDist.magnitude <= 0.02f)
						{
							tRoadNode.PopFront();
						}

						float fTime = fAccumSec - fPrevAccumSec;
						fPrevAccumSec = fAccumSec;
						// Constant speed of 0.15 units per second. Example: a 0.02 second step
						// moves the car 0.003 units toward the node.
						Vector3 vHop = vDist.normalized * fTime * 0.15f;
						pControlRoot.transform.localPosition += vHop;

						Vector3 m_vCenterOfNode = vDist.normalized;
						Matrix4x4 pAxis = Matrix4x4.TRS(pControlRoot.transform.localPosition, pControlRoot.transform.localRotation, pControlRoot.transform.localScale);
						Vector3 vAxisX = (Vector3)pAxis.GetColumn(0);
						Vector3 vAxisZ = (Vector3)pAxis.GetColumn(2);

						// A negative dot with the local Z axis makes the code steer by the angle
						// between the direction and local X. Turns are 1% of that angle per tick,
						// with the sign set by which side of Z the target lies on. A dot of
						// exactly 0 skips steering. Example: a direction halfway between -Z and X
						// gives 45 degrees and a turn of 0.45 degrees.
						float fCos = Vector3.Dot(m_vCenterOfNode, vAxisZ);
						if (0f > fCos)
						{
							fCos = Vector3.Dot(m_vCenterOfNode, vAxisX);
							float fRad = Mathf.Acos(fCos);
							float fAngle = 180f / 3.141593f * fRad;
							// Acos returns NaN when rounding pushes the dot product past 1. The
							// check then skips only the turn, because the move has already been
							// applied.
							if (true == float.IsNaN(fCos) || true == float.IsNaN(fAngle) || true == float.IsNaN(fRad))
							{
								return;
							}
							pControlRoot.transform.Rotate(Vector3.up, fAngle * 0.01f);
						}
						else if (0f < fCos)
						{
							fCos = Vector3.Dot(m_vCenterOfNode, vAxisX);
							float fRad = Mathf.Acos(fCos);
							float fAngle = -180f / 3.141593f * fRad;
							if (true == float.IsNaN(fCos) || true == float.IsNaN(fAngle) || true == float.IsNaN(fRad))
							{
								return;
							}
							pControlRoot.transform.Rotate(Vector3.up, fAngle * 0.01f);
						}
					}, delegate()
					{
					});
				}
				else if (0 == strToyPlayDummyName.CompareTo("dogbicycleDummy"))
				{
					m_pActivedToyDummy = Find.FindChildObject(pPlayRoomRoot, strToyPlayDummyName);
					m_pActivedToyDummy.SetActive(true);
					GameObject pBabyDummy = Find.FindChildObject(m_pActivedToyDummy, "BabyDummy");
					Baby pBaby = m_pFW.GetBaby();
					pBaby.SetParent(pBabyDummy.transform);
					pBaby.SetLocalPosition(Vector3.zero);
					pBaby.SetLocalRotation(Quaternion.identity);
					pBaby.SetLocalScale(Vector3.one);
					Func.ChangeLayer(m_pActivedToyDummy, LayerMask.NameToLayer("Baby"));
					m_pFW.VisibleBaby(true);
					m_pFW.VisibleShadow(true);
					m_pFW.PlayLoopAni(define.eAni.BICYCLE_0, false, 65535f, null);

					// pushback road node   

					GameObject pRoadRoot = Find.FindChildObject(m_pActivedToyDummy, "RoadRoot");
					// Builds the same e_N node path as the car, but the bicycle's speed is
					// modulated by its pedalling animation.
					Queue<GameObject> tRoadNode = new Queue<GameObject>(100);
					int i = 1;
					while (true)
					{
						GameObject pRoad = Find.FindChildObject(pRoadRoot, "e_" + i);
						if (null == pRoad) { break; }

						tRoadNode.PushBack(pRoad);
						pRoad.SetActive(false);
						++i;
					}

					GameObject pControlRoot = Find.FindChildObject(m_pActivedToyDummy, "ControlRoot");
					pControlRoot.transform.localPosition = Vector3.zero;
					pControlRoot.transform.localRotation = Quaternion.identity;

					float fPrevAccumSec = 0f;                           
					AnimationClip pAni = pBaby.GetAni(define.eAni.BICYCLE_0);
					float fAniLen = pAni.length;
					float fCycleAccumSec = 0f;

					m_pFW.GetDelaySequence().Add(4, 8f, delegate()
					{
					}, delegate(float fAccumSec, float fLimitSec)
					{
						if (0 >= tRoadNode.GetSize())
						{
							return;
						}

						GameObject pRoad = tRoadNode.GetFront();
						Vector3 vDist = pRoad.transform.localPosition - pControlRoot.transform.localPosition;
						if (vDist.magnitude <= 0.02f)
						{
							tRoadNode.PopFront();
						}

						float fTime = fAccumSec - fPrevAccumSec;
						fPrevAccumSec = fAccumSec;
						fCycleAccumSec = fAccumSec;
						// Wraps the elapsed time into one animation cycle. Example: a 1 second
						// clip at 2.5 seconds elapsed gives 0.5 seconds into the cycle.
						while (fCycleAccumSec > fAniLen)                                
						{
							fCycleAccumSec -= fAniLen;
						}

						float fFactor = 0f;
						// During the first 0.12 seconds of each cycle the factor stays 0 and the
						// bicycle stands still. After that the speed follows sin(phase * 180
						// degrees), reaching its peak mid-cycle. Example: phase 0.5 gives a factor
						// of 1, so the step is 0.1 times dt.
						if (0.12f < fCycleAccumSec)
						{
							fFactor = fCycleAccumSec / fAniLen;
							fFactor = fFactor * 180f * Mathf.Deg2Rad;
							fFactor = Mathf.Sin(fFactor);
						}
						
						Vector3 vHop = vDist.normalized * fTime * fFactor * 0.1f;

						pControlRoot.transform.localPosition += vHop;

						Vector3 m_vCenteOfNode = vDist.normalized;
						Matrix4x4 pAxis = Matrix4x4.TRS(pControlRoot.transform.localPosition, pControlRoot.transform.localRotation, pControlRoot.transform.localScale);
						Vector3 vAxisX = (Vector3)pAxis.GetColumn(0);
						Vector3 vAxisZ = (Vector3)pAxis.GetColumn(2);

						float fCos = Vector3.Dot(m_vCenteOfNode, vAxisZ);
						if (0f > fCos)
						{
							fCos = Vector3.Dot(m_vCenteOfNode, vAxisX);
							float fRad = Mathf.Acos(fCos);
							float fAngle = 180f / 3.141593f * fRad;
							if (true == float.IsNaN(fCos) || true == float.IsNaN(fAngle) || true == float.IsNaN(fRad))
							{
								return;
							}
							// Steering works like the car's, but each tick turns 10% of the angle
							// instead of 1%.
							pControlRoot.transform.Rotate(Vector3.up, fAngle * 0.1f);
						}
						else if (0f < fCos)
						{
							fCos = Vector3.Dot(m_vCenteOfNode, vAxisX);
							float fRad = Mathf.Acos(fCos);
							float fAngle = -180f / 3.141593f * fRad;
							if (true == float.IsNaN(fCos) || true == float.IsNaN(fAngle) || true == float.IsNaN(fRad))
							{
								return;
							}
							pControlRoot.transform.Rotate(Vector3.up, fAngle * 0.1f);
						}
					}, delegate()
					{
					});
				}
				else if (0 == strToyPlayDummyName.CompareTo("robotDummy"))
				{
					m_pActivedToyDummy = Find.FindChildObject(pPlayRoomRoot, strToyPlayDummyName);
					m_pActivedToyDummy.SetActive(true);
					GameObject pBabyDummy = Find.FindChildObject(m_pActivedToyDummy, "BabyDummy");
					Baby pBaby = m_pFW.GetBaby();
					pBaby.SetParent(pBabyDummy.transform);
					pBaby.SetLocalPosition(Vector3.zero);
					pBaby.SetLocalRotation(Quaternion.identity);
					pBaby.SetLocalScale(Vector3.one);

					// These captured locals carry the toy's original parent and local transform
					// from the start delegate to the end delegate, so that the end delegate can
					// put the toy back.
					Transform pPrevRoboParent = null;
					Vector3 PrevRobotPos = Vector3.zero;
					Quaternion PrevRobotRot = Quaternion.identity;
					Vector3 PrevRobotScale = Vector3.one;
					m_pFW.GetDelaySequence().Add(4, 9f,
					delegate()
					{
						// The toy moves into the baby's hand holder only if the baby's container
						// has a RobotDummy. Without one, the toy stays on the play dummy.
						GameObject pRobotDummy = Find.FindChildObject(pBaby.GetContainer(), "RobotDummy");
						if (null != pRobotDummy)
						{
							GameObject pToyForBaby = Find.FindChildObject(m_pActivedToyDummy, "robot");
							pPrevRoboParent = pToyForBaby.transform.parent;
							PrevRobotPos = pToyForBaby.transform.localPosition;
							PrevRobotRot = pToyForBaby.transform.localRotation;
							PrevRobotScale = pToyForBaby.transform.localScale;

							pToyForBaby.transform.parent = pRobotDummy.transform;
							pToyForBaby.transform.localPosition = Vector3.zero;
							pToyForBaby.transform.localRotation = Quaternion.identity;
							pToyForBaby.transform.localScale = Vector3.one;
						}

						Func.ChangeLayer(m_pActivedToyDummy, LayerMask.NameToLayer("Baby"));
						// The look-at target is cleared during play and restored to the
						// framework's target by the end delegate.
						pBaby.SetLookAtTarget(null);
						m_pFW.VisibleBaby(true);
						m_pFW.VisibleShadow(true);
						m_pFW.PlayLoopAni(define.eAni.ROBOT_0, false, 65535f, null);
					},
					delegate(float fAccumSec, float fLimitSec)
					{

					},
					delegate()
					{
						GameObject pRobotDummy = Find.FindChildObject(pBaby.GetContainer(), "RobotDummy");
						if (null != pRobotDummy)
						{
							// Child 0 of the holder is taken to be the toy placed there by the
							// start delegate, and it gets back its saved parent and transform.
							Transform pToy = pRobotDummy.transform.GetChild(0);
							pToy.transform.parent = pPrevRoboParent;
							pToy.transform.localPosition = PrevRobotPos;
							pToy.transform.localRotation = PrevRobotRot;
							pToy.transform.localScale = PrevRobotScale;
						}

						pBaby.SetLookAtTarget(m_pFW.GetBabyLookAt());
					});

				}
				else if (0 == strToyPlayDummyName.CompareTo("teddybearDummy"))
				{
					m_pActivedToyDummy = Find.FindChildObject(pPlayRoomRoot, strToyPlayDummyName);
					m_pActivedToyDummy.SetActive(true);
					GameObject pBabyDummy = Find.FindChildObject(m_pActivedToyDummy, "BabyDummy");
					Baby pBaby = m_pFW.GetBaby();
					pBaby.SetParent(pBabyDummy.transform);
					pBaby.SetLocalPosition(Vector3.zero);
					pBaby.SetLocalRotation(Quaternion.identity);
					pBaby.SetLocalScale(Vector3.one);

					// Same save-and-restore pattern as the robot branch, using the baby's
					// TeddyDummy holder and the teddybear child.
					Transform pPrevRoboParent = null;
					Vector3 PrevRobotPos = Vector3.zero;
					Quaternion PrevRobotRot = Quaternion.identity;
					Vector3 PrevRobotScale = Vector3.one;
					m_pFW.GetDelaySequence().Add(4, 9f,
					delegate()
					{
						GameObject pTeddyBearDummy = Find.FindChildObject(pBaby.GetContainer(), "TeddyDummy");
						if (null != pTeddyBearDummy)
						{
							GameObject pToyForBaby = Find.FindChildObject(m_pActivedToyDummy, "teddybear");
							pPrevRoboParent = pToyForBaby.transform.parent;
							PrevRobotPos = pToyForBaby.transform.localPosition;
							PrevRobotRot = pToyForBaby.transform.localRotation;
							PrevRobotScale = pToyForBaby.transform.localScale;

							pToyForBaby.transform.parent = pTeddyBearDummy.transform;
							pToyForBaby.transform.localPosition = Vector3.zero;
							pToyForBaby.transform.localRotation = Quaternion.identity;
							pToyForBaby.transform.localScale = Vector3.one;
						}

						Func.ChangeLayer(m_pActivedToyDummy, LayerMask.NameToLayer("Baby"));
						pBaby.SetLookAtTarget(null);
						m_pFW.VisibleBaby(true);
						m_pFW.VisibleShadow(true);
						m_pFW.PlayLoopAni(define.eAni.TEDDY_0, false, 65535f, null);
					},
					delegate(float fAccumSec, float fLimitSec)
					{

					},
					delegate()
					{
						GameObject pTeddyBearDummy = Find.FindChildObject(pBaby.GetContainer(), "TeddyDummy");
						if (null != pTeddyBearDummy)
						{
							Transform pToy = pTeddyBearDummy.transform.GetChild(0);
							pToy.transform.parent = pPrevRoboParent;
							pToy.transform.localPosition = PrevRobotPos;
							pToy.transform.localRotation = PrevRobotRot;
							pToy.transform.localScale = PrevRobotScale;
						}

						pBaby.SetLookAtTarget(m_pFW.GetBabyLookAt());
					});
				}

				break;
		}       
	}

	/// <summary>
	/// Changes the minigame button only when its state differs. OnUpdate calls this with false in
	/// visit modes to keep the button hidden.
	/// </summary>
	void VisiblePropBtns(bool Is)
	{
		if (true == Is)
		{
			if (false == m_pMinigameBtn.activeSelf)
			{
				m_pMinigameBtn.SetActive(Is);
			}
		}
		else if (true == m_pMinigameBtn.activeSelf)
		{
			m_pMinigameBtn.SetActive(false);
		}
	}

	void ForceMenusBtnToggle(bool IsToggle)   
	{
		UIToggle pMenuToggle = m_pMenuBtn.GetComponent<UIToggle>(); 
		// The toggle value is set only when it differs. The panel is then synced to the final
		// value: true hides the toy slot panel and false refreshes and shows it.
		if (pMenuToggle.value != IsToggle)
		{
			pMenuToggle.value = IsToggle;
		}

		if (true == pMenuToggle.value) 
		{      
			Debug.Log("menu close");
			UiMgr.ins.SetVisible(eUI.ToySlotUI, false);
		}
		else
		{
			Debug.Log("menu open");
			ToySlotUI pToySlotUI = (ToySlotUI)UiMgr.ins.Get(eUI.ToySlotUI); 
			pToySlotUI.UpdateContents();
			pToySlotUI.SetVisible(true);
		}
	}

	public override void OnPress(GameObject over, bool IsPressed) 
	{
		// Pressing the screen touch button starts a camera drag from the current pointer position.
		// A press anywhere else stops the drag and sends the camera back to its original pose.
		if (over == m_pScreenTouchBtn)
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

	public override void OnRelease(GameObject over)
	{
		if (over == m_pScreenTouchBtn)
		{
			m_IsDrag = false;
			m_PrevTouchPos = Input.mousePosition;
			m_pCameraHandler.RotateAndPosToOrin(true);
		}
	}
	
	void OnDrag(Vector3 delta)
	{
		// Drag pixels are scaled by 0.25 and the vertical axis is inverted. Example: a move of 8
		// pixels right and 4 up rotates by (2, -1).
		m_pCameraHandler.Rotate(delta.x * 0.25f, -delta.y * 0.25f);
	}

	/// <summary>
	/// Stops the effect sound, returns the baby to idle and hides the toy slots right away. It then
	/// queues a 0.5 second fade, and only at its end does it hide this screen and show the living
	/// room.
	/// </summary>
	public void ForceClickBackBtn()
	{
		m_pFW.GetSound().Stop(m_pFW.GetEffectSoundDummy()); 
		m_pFW.PlayLoopAni(define.eAni.IDLE_0, true, 65535f, null);
		UiMgr.ins.SetVisible(eUI.ToySlotUI, false);	

		DelaySequence pDelaySeq = m_pFW.GetDelaySequence(); 
		pDelaySeq.Add(0, 0.5f, delegate()
		{
			FadeUI pFadeUI = (FadeUI)UiMgr.ins.Get(eUI.FadeUI); 
			pFadeUI.StartFade(1f);
			pFadeUI.UpdateContents();
			pFadeUI.SetVisible(true);
		}, null, delegate()
		{
			SetVisible(false);	
			UI pLivingSceneUI = UiMgr.ins.Get(eUI.LivingRoomSceneUI);
			pLivingSceneUI.UpdateContents();
			pLivingSceneUI.SetVisible(true);
		});
	}

	public override void OnClick(GameObject over)   
	{
		ToySlotUI pToySlot = (ToySlotUI)UiMgr.ins.Get(eUI.ToySlotUI);
		// Any click first clears a focused toy slot, whichever control was hit.
		if (true == pToySlot.IsFocusSlot())
		{
			pToySlot.ForceSlotFocus(-1);
		}

		if (m_pBackBtn == over)                 // back
		{			
			ForceClickBackBtn();
		}
		else if (m_pMinigameBtn == over)        // minigame
		{
			GameObject pGiraffe = m_pFW.GetPropObjectFrom(define.ePlayProp.GIRAFFE);
			// Clicking the minigame button only plays the giraffe's scale tween. The move to the
			// minigame happens in OnTweenScaleFinished once the tween ends.
			TweenScale pTw = pGiraffe.GetComponent<TweenScale>();
			pTw.ResetToBeginning();
			pTw.PlayForward();
			pTw.enabled = true;
		}
		else if (over == m_pMenuBtn)			// open menu
		{
			UIToggle pMenuToggle = m_pMenuBtn.GetComponent<UIToggle>(); 
			// A true toggle value hides the toy slot panel and false shows it, as in
			// ForceMenusBtnToggle.
			if (true == pMenuToggle.value)      // 메뉴창이 열려있으면
			{
				Debug.Log("menu close");
				ToySlotUI pToySlotUI = (ToySlotUI)UiMgr.ins.Get(eUI.ToySlotUI); 
				pToySlotUI.SetVisible(false);
			}
			else
			{
				Debug.Log("menu open");
				ToySlotUI pToySlotUI = (ToySlotUI)UiMgr.ins.Get(eUI.ToySlotUI); 
				pToySlotUI.UpdateContents();
				pToySlotUI.SetVisible(true);
			}
		}
		else if (over == m_pCleanBtn)				// clean playroom
		{
			DelaySequence pDelaySeq = m_pFW.GetDelaySequence();
			// The room is reset at the end of the fade, while the screen is covered. The framework
			// gets the clean start and end calls around the reset.
			pDelaySeq.Add(0, 0.5f, delegate()
			{
				FadeUI pFadeUI = (FadeUI)UiMgr.ins.Get(eUI.FadeUI); 
				pFadeUI.StartFade(1f);
				pFadeUI.UpdateContents();
				pFadeUI.SetVisible(true);
				m_pFW.OnPlayRoomCleanStart();
			}, null, delegate()
			{        
				GameObject pPlayRoomRoot = m_pFW.GetRoom(define.eRoom.PLAYROOM);    
				GameObject pPropDummy = Find.FindChildObject(pPlayRoomRoot, "PropDummy");   

				ToyItemTable pToyItemTab = (ToyItemTable)m_pFW.GetSave(define.eSave.TOY_ITEM);
				ItemTable pItemTab = (ItemTable)m_pFW.GetSave(define.eSave.ITEM);
				Dictionary<int, ToyItemTable.Profile>.Enumerator pToyItemTabIt = pToyItemTab.GetIterator();
				while (pToyItemTabIt.MoveNext())
				{
					ToyItemTable.Profile pToyItemPf = pToyItemTabIt.Current.Value;
					ItemTable.Profile pItemPf = pItemTab.GetProfile(pToyItemPf.code);
					if (null == pItemPf)
					{
						Debug.LogWarning("if(null == pItemPf)");
						continue;
					}

					string strPropObjectName = pItemPf.model;
					GameObject pPropObject = Func.FindObject(pPropDummy, strPropObjectName);
					if (null == pPropObject)
					{
						continue;
					}

					// reset device open
					Preference.SetPlayedToy(pToyItemPf.code, false);
				}
				
				UpdateContents();

				m_pCleanBtn.SetActive(false);
				m_pFW.OnPlayRoomCleanEnd();
			});
		}
		else if (over == m_pScreenTouchBtn)			// SCREEN TOUCH
		{
			Camera pCam = m_pFW.GetMainCamera();
			Ray ray = pCam.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;     
			// The raycast tests only the Default layer. A hit whose collider name matches a play
			// prop's object name plays that prop's tween and sound and returns. Only a tap that
			// misses every prop goes on to the baby touch check.
			bool IsHit = Physics.Raycast(ray, out hit, 65535f, 1 << LayerMask.NameToLayer("Default"));
			Debug.DrawLine(ray.origin, ray.origin + ray.direction * 1000f, Color.white, 10f);
			if (true == IsHit)
			{
				Debug.Log("Hit name- " + hit.collider.name);
				for (int i = 0; i < (int)define.ePlayProp.NUM_OF_PLAYPROP; ++i)
				{
					define.ePlayProp eProp = (define.ePlayProp)i;
					string strPropName = m_pFW.GetPropObjNameFrom(eProp);
					if (0 == hit.collider.name.CompareTo(strPropName))
					{
						TweenScale pTw = hit.collider.gameObject.GetComponent<TweenScale>();
						pTw.ResetToBeginning();
						pTw.PlayForward();
						Sound pSound = m_pFW.GetSound();

						pSound.Play(Sound.eEffect.machine, hit.collider.gameObject);
						return;
					}
				}
			}
			
			m_pFW.CheckTouchBaby();
		}
	}

	public override void OnTweenScaleFinished(GameObject over, TweenScale pTw)
	{
		// Only the giraffe reacts when a tween ends. TENT and SLIDE do nothing, and names not in
		// this switch fall through with no effect.
		define.ePlayProp ePropType = m_pFW.GetPlayPropTypeFrom(over.name);
		switch (ePropType)
		{
			case define.ePlayProp.TENT:
				{}
				break;

			case define.ePlayProp.SLIDE:
				{
				}
				break;

			case define.ePlayProp.GIRAFFE:
				{
					m_pFW.GetSound().Stop(m_pFW.GetEffectSoundDummy()); 
					m_pFW.PlayLoopAni(define.eAni.IDLE_0, true, 65535f, null);

					DelaySequence pDelaySeq = m_pFW.GetDelaySequence();
					// The fade runs for 0.5 seconds. At its end the room, baby, top bar and toy
					// slots are hidden, the camera is detached, and the minigame intro opens with
					// this screen recorded as the origin.
					pDelaySeq.Add(0, 0.5f,
					delegate() 
					{
						FadeUI pFadeUI = (FadeUI)UiMgr.ins.Get(eUI.FadeUI); 
						pFadeUI.StartFade(1f);
						pFadeUI.UpdateContents();
						pFadeUI.SetVisible(true);
					},
					null,
					delegate()
					{
						SetVisible(false);
						UiMgr.ins.SetVisible(eUI.SceneTopUI, false);	

						m_pFW.DetachCameraFromFromRoom(); 

						MiniGameIntroSceneUI pUi = (MiniGameIntroSceneUI)UiMgr.ins.Get(eUI.MiniGameIntroSceneUI);
						pUi.UpdateContents();
						pUi.SetVisible(true);
						pUi.FromWhat(eUI.PlayRoomSceneUI);

						m_pFW.VisibleBaby(false);
						m_pFW.VisibleRooms(false);
						UiMgr.ins.SetVisible(eUI.ToySlotUI, false);

						WebNetExtend pWebNet = Framework.ins.GetWebNet();
						// Sends a playtime log request with the stored account credentials, flag 1
						// and a random offset from 0 to 99998.
						req_game_playtime_log_u_s pSend = req_game_playtime_log_u_s.GetInstance();
						pSend.m_pAccount = Preference.GetAccountId();
						pSend.m_pPassword = Preference.GetAccountPw();
						pSend.m_iFlag = 1;
						pSend.m_iOffset = Random.Range(0, 99999);
						Debug.Log(pSend.m_iOffset);
						pWebNet.Send_req_game_playtime_log_u_s(pSend);    
					});
				}
				break;
		}
	}

	public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
	{
		// Only message 39 of group 1 is handled, and only when its result is SUCCESS. Every other
		// group, message or result is ignored.
		if (1 != bGroup)         
		{
			return;
		}

		switch (bMsg)
		{
			case 39:  
				{
					res_toy_play_s_u pMsg = (res_toy_play_s_u)pRes;     
					switch (pMsg.m_eRes)
					{
						case define.eResult.SUCCESS:  
							{
								DelaySequence pDelaySeq = m_pFW.GetDelaySequence();
								// The back key stays locked for the whole chain below and is
								// unlocked only in its last step. Entries added with no callbacks
								// only spend their duration as pauses between steps.
								LockBackKey();
								pDelaySeq.Add(0, 0.5f, null, null, null);
								pDelaySeq.Add(0, 0.5f,
								delegate()    // fade in
								{
									FadeUI pFadeUI = (FadeUI)UiMgr.ins.Get(eUI.FadeUI);
									pFadeUI.UpdateContents();
									pFadeUI.StartFade(1f);
									pFadeUI.SetVisible(true);

									SceneTopUI pSceneTopUI = (SceneTopUI)UiMgr.ins.Get(eUI.SceneTopUI);
									pSceneTopUI.VisibleGranulationBar(true);
									// The progress bar is reset to 0 while hidden, so it does not
									// show a stale value when the play phase shows it again.
									pSceneTopUI.RefresGranulationProgress(0f);
									pSceneTopUI.VisibleGranulationBar(false);
								}, null,
								delegate()    
								{
									SfxGroupMgr.ins.Play(SfxGroupType.StartPlay, true);
									SetScene(eScene.TOY_PLAY);
									VisibleBtns(false);
									// Only the first toy code in the response is used. Switching
									// to TOY_PLAY before UpdateContents makes it mark the toy as
									// played and start that toy's routine.
									SetToyItemCode(pMsg.m_iToyItemCode[0]);

									UpdateContents();
								});

								pDelaySeq.Add(0, 0.5f, null, null, null);
								pDelaySeq.Add(0, 8f,
								delegate()
								{
									SceneTopUI pSceneTopUI = (SceneTopUI)UiMgr.ins.Get(eUI.SceneTopUI);
									pSceneTopUI.RefresGranulationProgress(0);
									pSceneTopUI.VisibleGranulationBar(true);
								},
								delegate(float fAccumSec, float fLimitSec)
								{
									SceneTopUI pSceneTopUI = (SceneTopUI)UiMgr.ins.Get(eUI.SceneTopUI);
									// Fills the bar by the fraction of the 8 second play phase
									// that has passed. Example: 2 seconds in gives 0.25.
									pSceneTopUI.RefresGranulationProgress(fAccumSec / fLimitSec);
								},
								delegate()
								{
									FadeUI pFadeUI = (FadeUI)UiMgr.ins.Get(eUI.FadeUI);
									pFadeUI.UpdateContents();
									pFadeUI.StartFade(1);
									pFadeUI.SetVisible(true);
								});
								pDelaySeq.Add(0, 0.5f, null, null,
								delegate()
								{
									// Returns to the normal room while the fade covers the screen.
									// Buttons and screen touch stay off so that the dance finishes
									// without input.
									SetScene(eScene.DEFAULT);
									UpdateContents();
									VisibleBtns(false);
									SetEnableScreenTouch(false);
									UiMgr.ins.SetVisible(eUI.ToySlotUI, false);
									m_pFW.PlayLoopAni(define.eAni.DANCE_0, false, 65535f, null);
									SfxGroupMgr.ins.Play(SfxGroupType.EndPlay, false);
								});
								pDelaySeq.Add(0, 0.5f, null, null, null);
								pDelaySeq.Add(0, 1f,
								delegate()
								{
									Text pText = m_pFW.GetText();
									ToastUI pToastUI = (ToastUI)UiMgr.ins.Get(eUI.ToastUI);
									pToastUI.SetVisible(true);
									pToastUI.ShowMsg(pText.m_Text.INC_HAPPY, 0.75f);
								}, null,
								delegate()
								{
									SceneTopUI pSceneTopUI = (SceneTopUI)UiMgr.ins.Get(eUI.SceneTopUI);
									pSceneTopUI.UpdateContents(); // 해당 코드를 실행하지않으면 놀이실 나갔다가 다시 들어오면 행복도 초기화되는 문제가 있다.					
								});
								pDelaySeq.Add(0, 2f, null, null,
								delegate()
								{
									// The screen is fetched through UiMgr, and its buttons, screen
									// touch, the toy slot start button and the happy label are
									// restored.
									PlayRoomSceneUI pUI = (PlayRoomSceneUI)UiMgr.ins.Get(eUI.PlayRoomSceneUI);
									pUI.VisibleBtns(true);
									pUI.SetEnableScreenTouch(true);
									ToySlotUI pToySlotUI = (ToySlotUI)UiMgr.ins.Get(eUI.ToySlotUI);
									pToySlotUI.SetEnableStartBtn(true);
									m_pFW.PlayLoopAni(define.eAni.IDLE_0, true, 65535f, null);

									m_pHappy.text = m_pFW.GetMy().GetBabyProfile().m_iHappy.ToString();
									
									UnlockBackKey();
								});							
							}
							break;
					}
				}
				break;
		}
	}
}
