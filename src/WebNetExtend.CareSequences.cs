public partial class WebNetExtend : WebNetwork
{
	// The friend-care sequence (res_friend_granulation_s_u).
	private sealed partial class FriendGranulationAction
	{
		// The closure's fields: the reply and the WebNetExtend it came through (pData), and what the
		// reply's handler worked out before the sequence.
		internal sealed class FriendGranulationData { internal res_friend_granulation_s_u p; internal WebNetExtend pOwner; }
		internal FriendGranulationData pData;
		internal User pUser;
		internal int iIncCoin;
		internal float fPrevCarbo, fPrevFat, fPrevProtein, fPrevVitamin, fPrevMineral;

		// 행동 시작 연출
		internal void PlayStartAni()
		{
			// The need picks the room: MEAL sets up the kitchen, CLEAN and TOILET share the
			// bathroom with different scenes, and SLEEP uses the baby room. Any other value, such
			// as NUM_OF_NEED, fails all four tests and the method does nothing.
			if (pData.p.m_eNeed == define.eNeed.MEAL)
			{
				// The meal look comes from the saved GRANULATION_SCENE table. Each code the reply
				// lists is looked up, and the loop stops at the first profile whose type is MEAL.
				GranulationSceneTable pSaveData = pData.pOwner.m_pFW.GetSave(define.eSave.GRANULATION_SCENE) as GranulationSceneTable;
				GranulationSceneTable.Profile pProfile = null;
				// Worked case: codes {-1, 12, -1, -1}, where profile 12 has type MEAL and scene 1.
				// Index 0 is skipped, the loop breaks at index 1, and the bottle look is used. An
				// empty array, or one holding only -1, leaves pProfile null.
				for (int i = 0; i < pData.p.m_iCode.Length; ++i)
				{
					// A -1 entry is skipped without a lookup.
					if (pData.p.m_iCode[i] == -1) continue;
					pProfile = pSaveData.GetProfile(pData.p.m_iCode[i]);
					// A missing profile leaves pProfile null and the loop moves on to the next
					// code.
					if (pProfile == null) continue;
					if (pProfile.type == pData.p.m_eNeed) break;
				}
				KitchenSceneUI pKitchenSceneUI = UiMgr.ins.Get(eUI.KitchenSceneUI) as KitchenSceneUI;
				pKitchenSceneUI.SetScene(KitchenSceneUI.eScene.MEAL);
				// With no profile the kitchen gets the DEFAULT meal type. Otherwise the profile's
				// scene number is cast straight to eMealType, so scene values must line up with
				// that enum's members.
				if (pProfile == null) pKitchenSceneUI.SetMealType(KitchenSceneUI.eMealType.DEFAULT);
				else pKitchenSceneUI.SetMealType((KitchenSceneUI.eMealType)(pProfile.scene));
				pKitchenSceneUI.UpdateContents();

				// Only scene 1 gives the bottle animation and sound. A null profile or any other
				// scene gets the dishes pair.
				if (pProfile == null || pProfile.scene != 1)
				{
					// Each start branch plays the room's loop animation through the owner's m_pFW
					// together with the matching start sound group.
					pData.pOwner.m_pFW.PlayLoopAni(define.eAni.EAT_0, false, 65535.0f, null);
					SfxGroupMgr.ins.Play(SfxGroupType.StartEatDishes, true);
				}
				else
				{
					pData.pOwner.m_pFW.PlayLoopAni(define.eAni.BOTTLE_0, false, 65535.0f, null);
					SfxGroupMgr.ins.Play(SfxGroupType.StartEatBottle, true);
				}
			}
			else if (pData.p.m_eNeed == define.eNeed.CLEAN)
			{
				// CLEAN and TOILET build the same bathroom. They differ only in scene, animation
				// (BATH_0 or DUMP_0) and sound.
				BathRoomSceneUI pBathRoomSceneUI = UiMgr.ins.Get(eUI.BathRoomSceneUI) as BathRoomSceneUI;
				pBathRoomSceneUI.SetScene(BathRoomSceneUI.eScene.CLEAN);
				pBathRoomSceneUI.UpdateContents();
				pData.pOwner.m_pFW.PlayLoopAni(define.eAni.BATH_0, false, 65535.0f, null);
				SfxGroupMgr.ins.Play(SfxGroupType.StartBath, true);
			}
			else if (pData.p.m_eNeed == define.eNeed.TOILET)
			{
				BathRoomSceneUI pBathRoomSceneUI = UiMgr.ins.Get(eUI.BathRoomSceneUI) as BathRoomSceneUI;
				pBathRoomSceneUI.SetScene(BathRoomSceneUI.eScene.TOILET);
				pBathRoomSceneUI.UpdateContents();
				pData.pOwner.m_pFW.PlayLoopAni(define.eAni.DUMP_0, false, 65535.0f, null);
				SfxGroupMgr.ins.Play(SfxGroupType.StartToilet, true);
			}
			else if (pData.p.m_eNeed == define.eNeed.SLEEP)
			{
				BabyRoomSceneUI pBabyRoomSceneUI = UiMgr.ins.Get(eUI.BabyRoomSceneUI) as BabyRoomSceneUI;
				pBabyRoomSceneUI.SetScene(BabyRoomSceneUI.eScene.SLEEP);
				pBabyRoomSceneUI.UpdateContents();
				pData.pOwner.m_pFW.PlayLoopAni(define.eAni.SLEEP_0, false, 65535.0f, null);
				SfxGroupMgr.ins.Play(SfxGroupType.StartSleep, true);
			}
		}

		// 행동 종료 연출
		internal void PlayEndAni()
		{
			// Puts the need's room back to its DEFAULT scene and turns off its buttons and screen
			// touch while the ending plays. ShowResult turns both back on, so it has to follow
			// this step for the room to be usable again.
			if (pData.p.m_eNeed == define.eNeed.MEAL)
			{
				KitchenSceneUI pKitchenSceneUI = UiMgr.ins.Get(eUI.KitchenSceneUI) as KitchenSceneUI;
				pKitchenSceneUI.SetScene(KitchenSceneUI.eScene.DEFAULT);
				pKitchenSceneUI.UpdateContents();
				pKitchenSceneUI.VisibleBtns(false);
				pKitchenSceneUI.SetEnableScreenTouch(false);
				SfxGroupMgr.ins.Play(SfxGroupType.EndEat, false);
			}
			else if (pData.p.m_eNeed == define.eNeed.CLEAN || pData.p.m_eNeed == define.eNeed.TOILET)
			{
				BathRoomSceneUI pBathRoomSceneUI = UiMgr.ins.Get(eUI.BathRoomSceneUI) as BathRoomSceneUI;
				pBathRoomSceneUI.SetScene(BathRoomSceneUI.eScene.DEFAULT);
				pBathRoomSceneUI.UpdateContents();
				pBathRoomSceneUI.VisibleBtns(false);
				pBathRoomSceneUI.SetEnableScreenTouch(false);
				// CLEAN and TOILET share the bathroom reset and differ only in the end sound
				// chosen here.
				if (pData.p.m_eNeed == define.eNeed.CLEAN) SfxGroupMgr.ins.Play(SfxGroupType.EndBath, false);
				else SfxGroupMgr.ins.Play(SfxGroupType.EndToilet, false);
			}
			else if (pData.p.m_eNeed == define.eNeed.SLEEP)
			{
				BabyRoomSceneUI pBabyRoomSceneUI = UiMgr.ins.Get(eUI.BabyRoomSceneUI) as BabyRoomSceneUI;
				pBabyRoomSceneUI.SetScene(BabyRoomSceneUI.eScene.DEFAULT);
				pBabyRoomSceneUI.UpdateContents();
				pBabyRoomSceneUI.VisibleBtns(false);
				pBabyRoomSceneUI.SetEnableScreenTouch(false);
				SfxGroupMgr.ins.Play(SfxGroupType.EndSleep, false);
			}
			// These lines run for every need, even one that no branch matched: both slot panels
			// are hidden and the dance animation starts.
			UiMgr.ins.SetVisible(eUI.LeftSlotUI, false);
			UiMgr.ins.SetVisible(eUI.RightSlotUI, false);
			pData.pOwner.m_pFW.PlayLoopAni(define.eAni.DANCE_0, false, 65535.0f, null);
		}

		// 코인 지급
		internal void AddCoin()
		{
			// The new total is the current coins plus iIncCoin, for example 1200 + 50 = 1250. The
			// top bar is refreshed right after so it shows that total.
			pUser.SetCoin(pUser.GetCoin() + iIncCoin);
			SceneTopUI pSceneTopUI = UiMgr.ins.Get(eUI.SceneTopUI) as SceneTopUI;
			pSceneTopUI.UpdateContents();
		}

		// 결과창
		internal void ShowResult()
		{
			// Turns the buttons and screen touch back on, using the same need test to find the
			// room that PlayEndAni locked.
			if (pData.p.m_eNeed == define.eNeed.MEAL)
			{
				KitchenSceneUI pKitchenSceneUI = UiMgr.ins.Get(eUI.KitchenSceneUI) as KitchenSceneUI;
				pKitchenSceneUI.VisibleBtns(true);
				pKitchenSceneUI.SetEnableScreenTouch(true);
			}
			else if (pData.p.m_eNeed == define.eNeed.CLEAN || pData.p.m_eNeed == define.eNeed.TOILET)
			{
				BathRoomSceneUI pBathRoomSceneUI = UiMgr.ins.Get(eUI.BathRoomSceneUI) as BathRoomSceneUI;
				pBathRoomSceneUI.VisibleBtns(true);
				pBathRoomSceneUI.SetEnableScreenTouch(true);
			}
			else if (pData.p.m_eNeed == define.eNeed.SLEEP)
			{
				BabyRoomSceneUI pBabyRoomSceneUI = UiMgr.ins.Get(eUI.BabyRoomSceneUI) as BabyRoomSceneUI;
				pBabyRoomSceneUI.VisibleBtns(true);
				pBabyRoomSceneUI.SetEnableScreenTouch(true);
			}
			// The panel is reset, filled, redrawn and only then made visible.
			GranulResultUI pGranulResultUI = UiMgr.ins.Get(eUI.GranulResultUI) as GranulResultUI;
			pGranulResultUI.ResetContents();
			// Compared with the own-care call, the two slots after the need get 0 where that call
			// passes iIncHappy and iIncExp. The drop-item slot gets -1 instead of p.m_iDropItem,
			// and the four stat gains are read straight from the reply.
			pGranulResultUI.SetInfo(
				pData.p.m_eNeed,
				0,
				0,
				pData.p.m_iAddHealth,
				pData.p.m_iAddInt,
				pData.p.m_iAddCharm,
				pData.p.m_iAddTen,
				fPrevCarbo,
				fPrevFat,
				fPrevProtein,
				fPrevVitamin,
				fPrevMineral,
				-1,
				1,
				iIncCoin);
			pGranulResultUI.UpdateContents();
			pGranulResultUI.SetVisible(true);
			// Closing the panel runs a handler that does nothing, whereas the own-care sequence
			// passes one that can open the level-up box.
			pGranulResultUI.SetOnClick(() => { });
			// The character goes back to IDLE_0 once the panel is up. This is the one animation
			// call in the class that passes true as the second argument.
			pData.pOwner.m_pFW.PlayLoopAni(define.eAni.IDLE_0, true, 65535.0f, null);
		}
	}

	/// <summary>
	/// Holds the school reply and the WebNetExtend it came through, the same two fields
	/// FriendGranulationData keeps for the friend reply.
	/// </summary>
	private sealed class SchoolGranulationData
	{
		internal res_school_member_granulation_s_u p;
		internal WebNetExtend pOwner;
	}

	/// <summary>
	/// Runs the same four steps, with the same calls, as FriendGranulationAction, but for a school
	/// member's care; only the reply type inside pData differs. The two classes stay in step only
	/// if both are edited together.
	/// </summary>
	private sealed class SchoolGranulationAction
	{
		internal User pUser;
		internal int iIncCoin;
		internal float fPrevCarbo;
		internal float fPrevFat;
		internal float fPrevProtein;
		internal float fPrevVitamin;
		internal float fPrevMineral;
		/// <summary>
		/// Must be set before any step runs, because every step reads the need through pData.p.
		/// </summary>
		internal SchoolGranulationData pData;

		// 행동 시작 연출
		internal void PlayStartAni()
		{
			if (pData.p.m_eNeed == define.eNeed.MEAL)
			{
				GranulationSceneTable pSaveData = pData.pOwner.m_pFW.GetSave(define.eSave.GRANULATION_SCENE) as GranulationSceneTable;
				GranulationSceneTable.Profile pProfile = null;
				// Same lookup as the friend sequence: it stops at the first listed profile whose
				// type is MEAL. If no code gives a profile, pProfile stays null and the DEFAULT
				// meal type is used.
				for (int i = 0; i < pData.p.m_iCode.Length; ++i)
				{
					if (pData.p.m_iCode[i] == -1) continue;
					pProfile = pSaveData.GetProfile(pData.p.m_iCode[i]);
					if (pProfile == null) continue;
					if (pProfile.type == pData.p.m_eNeed) break;
				}
				KitchenSceneUI pKitchenSceneUI = UiMgr.ins.Get(eUI.KitchenSceneUI) as KitchenSceneUI;
				pKitchenSceneUI.SetScene(KitchenSceneUI.eScene.MEAL);
				if (pProfile == null) pKitchenSceneUI.SetMealType(KitchenSceneUI.eMealType.DEFAULT);
				else pKitchenSceneUI.SetMealType((KitchenSceneUI.eMealType)(pProfile.scene));
				pKitchenSceneUI.UpdateContents();

				// Scene 1 picks the bottle animation and sound; anything else gets the dishes
				// pair.
				if (pProfile == null || pProfile.scene != 1)
				{
					pData.pOwner.m_pFW.PlayLoopAni(define.eAni.EAT_0, false, 65535.0f, null);
					SfxGroupMgr.ins.Play(SfxGroupType.StartEatDishes, true);
				}
				else
				{
					pData.pOwner.m_pFW.PlayLoopAni(define.eAni.BOTTLE_0, false, 65535.0f, null);
					SfxGroupMgr.ins.Play(SfxGroupType.StartEatBottle, true);
				}
			}
			else if (pData.p.m_eNeed == define.eNeed.CLEAN)
			{
				BathRoomSceneUI pBathRoomSceneUI = UiMgr.ins.Get(eUI.BathRoomSceneUI) as BathRoomSceneUI;
				pBathRoomSceneUI.SetScene(BathRoomSceneUI.eScene.CLEAN);
				pBathRoomSceneUI.UpdateContents();
				pData.pOwner.m_pFW.PlayLoopAni(define.eAni.BATH_0, false, 65535.0f, null);
				SfxGroupMgr.ins.Play(SfxGroupType.StartBath, true);
			}
			else if (pData.p.m_eNeed == define.eNeed.TOILET)
			{
				BathRoomSceneUI pBathRoomSceneUI = UiMgr.ins.Get(eUI.BathRoomSceneUI) as BathRoomSceneUI;
				pBathRoomSceneUI.SetScene(BathRoomSceneUI.eScene.TOILET);
				pBathRoomSceneUI.UpdateContents();
				pData.pOwner.m_pFW.PlayLoopAni(define.eAni.DUMP_0, false, 65535.0f, null);
				SfxGroupMgr.ins.Play(SfxGroupType.StartToilet, true);
			}
			else if (pData.p.m_eNeed == define.eNeed.SLEEP)
			{
				BabyRoomSceneUI pBabyRoomSceneUI = UiMgr.ins.Get(eUI.BabyRoomSceneUI) as BabyRoomSceneUI;
				pBabyRoomSceneUI.SetScene(BabyRoomSceneUI.eScene.SLEEP);
				pBabyRoomSceneUI.UpdateContents();
				pData.pOwner.m_pFW.PlayLoopAni(define.eAni.SLEEP_0, false, 65535.0f, null);
				SfxGroupMgr.ins.Play(SfxGroupType.StartSleep, true);
			}
		}

		// 행동 종료 연출
		internal void PlayEndAni()
		{
			// Resets the room, locks its buttons and touch, and plays the end sound; ShowResult
			// undoes the lock.
			if (pData.p.m_eNeed == define.eNeed.MEAL)
			{
				KitchenSceneUI pKitchenSceneUI = UiMgr.ins.Get(eUI.KitchenSceneUI) as KitchenSceneUI;
				pKitchenSceneUI.SetScene(KitchenSceneUI.eScene.DEFAULT);
				pKitchenSceneUI.UpdateContents();
				pKitchenSceneUI.VisibleBtns(false);
				pKitchenSceneUI.SetEnableScreenTouch(false);
				SfxGroupMgr.ins.Play(SfxGroupType.EndEat, false);
			}
			else if (pData.p.m_eNeed == define.eNeed.CLEAN || pData.p.m_eNeed == define.eNeed.TOILET)
			{
				BathRoomSceneUI pBathRoomSceneUI = UiMgr.ins.Get(eUI.BathRoomSceneUI) as BathRoomSceneUI;
				pBathRoomSceneUI.SetScene(BathRoomSceneUI.eScene.DEFAULT);
				pBathRoomSceneUI.UpdateContents();
				pBathRoomSceneUI.VisibleBtns(false);
				pBathRoomSceneUI.SetEnableScreenTouch(false);
				if (pData.p.m_eNeed == define.eNeed.CLEAN) SfxGroupMgr.ins.Play(SfxGroupType.EndBath, false);
				else SfxGroupMgr.ins.Play(SfxGroupType.EndToilet, false);
			}
			else if (pData.p.m_eNeed == define.eNeed.SLEEP)
			{
				BabyRoomSceneUI pBabyRoomSceneUI = UiMgr.ins.Get(eUI.BabyRoomSceneUI) as BabyRoomSceneUI;
				pBabyRoomSceneUI.SetScene(BabyRoomSceneUI.eScene.DEFAULT);
				pBabyRoomSceneUI.UpdateContents();
				pBabyRoomSceneUI.VisibleBtns(false);
				pBabyRoomSceneUI.SetEnableScreenTouch(false);
				SfxGroupMgr.ins.Play(SfxGroupType.EndSleep, false);
			}
			// The slot panels hide and the dance starts for every need value.
			UiMgr.ins.SetVisible(eUI.LeftSlotUI, false);
			UiMgr.ins.SetVisible(eUI.RightSlotUI, false);
			pData.pOwner.m_pFW.PlayLoopAni(define.eAni.DANCE_0, false, 65535.0f, null);
		}

		// 코인 지급
		internal void AddCoin()
		{
			// Coins rise by iIncCoin, the same amount ShowResult passes as the last SetInfo
			// argument, and the top bar is redrawn to match.
			pUser.SetCoin(pUser.GetCoin() + iIncCoin);
			SceneTopUI pSceneTopUI = UiMgr.ins.Get(eUI.SceneTopUI) as SceneTopUI;
			pSceneTopUI.UpdateContents();
		}

		// 결과창
		internal void ShowResult()
		{
			// Unlocks the room that PlayEndAni locked before the result panel appears.
			if (pData.p.m_eNeed == define.eNeed.MEAL)
			{
				KitchenSceneUI pKitchenSceneUI = UiMgr.ins.Get(eUI.KitchenSceneUI) as KitchenSceneUI;
				pKitchenSceneUI.VisibleBtns(true);
				pKitchenSceneUI.SetEnableScreenTouch(true);
			}
			else if (pData.p.m_eNeed == define.eNeed.CLEAN || pData.p.m_eNeed == define.eNeed.TOILET)
			{
				BathRoomSceneUI pBathRoomSceneUI = UiMgr.ins.Get(eUI.BathRoomSceneUI) as BathRoomSceneUI;
				pBathRoomSceneUI.VisibleBtns(true);
				pBathRoomSceneUI.SetEnableScreenTouch(true);
			}
			else if (pData.p.m_eNeed == define.eNeed.SLEEP)
			{
				BabyRoomSceneUI pBabyRoomSceneUI = UiMgr.ins.Get(eUI.BabyRoomSceneUI) as BabyRoomSceneUI;
				pBabyRoomSceneUI.VisibleBtns(true);
				pBabyRoomSceneUI.SetEnableScreenTouch(true);
			}
			GranulResultUI pGranulResultUI = UiMgr.ins.Get(eUI.GranulResultUI) as GranulResultUI;
			pGranulResultUI.ResetContents();
			// The happy and exp slots are 0 and the drop-item slot is -1, as in the friend
			// sequence.
			pGranulResultUI.SetInfo(
				pData.p.m_eNeed,
				0,
				0,
				pData.p.m_iAddHealth,
				pData.p.m_iAddInt,
				pData.p.m_iAddCharm,
				pData.p.m_iAddTen,
				fPrevCarbo,
				fPrevFat,
				fPrevProtein,
				fPrevVitamin,
				fPrevMineral,
				-1,
				1,
				iIncCoin);
			pGranulResultUI.UpdateContents();
			pGranulResultUI.SetVisible(true);
			// An empty handler, so nothing follows when the panel is closed.
			pGranulResultUI.SetOnClick(() => { });
			pData.pOwner.m_pFW.PlayLoopAni(define.eAni.IDLE_0, true, 65535.0f, null);
		}
	}

	/// <summary>
	/// The own-care sequence (res_granulation_s_u): the steps above for the player's own baby, which also
	/// take the reply's level and exp, and open the level-up box after the result panel when the level rose.
	/// </summary>
	private sealed class GranulationAction
	{
		internal res_granulation_s_u p;
		/// <summary>
		/// pOwner.m_pFW plays every animation and reads the saved scene table. This class holds the
		/// reply and the owner directly instead of through a data object.
		/// </summary>
		internal WebNetExtend pOwner;
		internal User pUser;
		/// <summary>
		/// iIncLv is read only when the result panel is clicked. iIncHappy, iIncExp and the four
		/// stat gains fill the panel, and iIncCoin is both credited and shown.
		/// </summary>
		internal int iIncLv, iIncExp, iIncCoin, iIncHappy, iIncHealth, iIncInt, iIncCharm, iIncTen;
		internal float fPrevCarbo, fPrevFat, fPrevProtein, fPrevVitamin, fPrevMineral;

		// 행동 시작 연출
		internal void PlayStartAni()
		{
			// Same room choice and meal lookup as the other two sequences, reading the reply's
			// fields directly.
			if (p.m_eNeed == define.eNeed.MEAL)
			{
				GranulationSceneTable pSaveData = pOwner.m_pFW.GetSave(define.eSave.GRANULATION_SCENE) as GranulationSceneTable;
				GranulationSceneTable.Profile pProfile = null;
				for (int i = 0; i < p.m_iCode.Length; ++i)
				{
					if (p.m_iCode[i] == -1) continue;
					pProfile = pSaveData.GetProfile(p.m_iCode[i]);
					if (pProfile == null) continue;
					if (pProfile.type == p.m_eNeed) break;
				}
				KitchenSceneUI pKitchenSceneUI = UiMgr.ins.Get(eUI.KitchenSceneUI) as KitchenSceneUI;
				pKitchenSceneUI.SetScene(KitchenSceneUI.eScene.MEAL);
				if (pProfile == null) pKitchenSceneUI.SetMealType(KitchenSceneUI.eMealType.DEFAULT);
				else pKitchenSceneUI.SetMealType((KitchenSceneUI.eMealType)(pProfile.scene));
				pKitchenSceneUI.UpdateContents();

				if (pProfile == null || pProfile.scene != 1)
				{
					pOwner.m_pFW.PlayLoopAni(define.eAni.EAT_0, false, 65535.0f, null);
					SfxGroupMgr.ins.Play(SfxGroupType.StartEatDishes, true);
				}
				else
				{
					pOwner.m_pFW.PlayLoopAni(define.eAni.BOTTLE_0, false, 65535.0f, null);
					SfxGroupMgr.ins.Play(SfxGroupType.StartEatBottle, true);
				}
			}
			else if (p.m_eNeed == define.eNeed.CLEAN)
			{
				BathRoomSceneUI pBathRoomSceneUI = UiMgr.ins.Get(eUI.BathRoomSceneUI) as BathRoomSceneUI;
				pBathRoomSceneUI.SetScene(BathRoomSceneUI.eScene.CLEAN);
				pBathRoomSceneUI.UpdateContents();
				pOwner.m_pFW.PlayLoopAni(define.eAni.BATH_0, false, 65535.0f, null);
				SfxGroupMgr.ins.Play(SfxGroupType.StartBath, true);
			}
			else if (p.m_eNeed == define.eNeed.TOILET)
			{
				BathRoomSceneUI pBathRoomSceneUI = UiMgr.ins.Get(eUI.BathRoomSceneUI) as BathRoomSceneUI;
				pBathRoomSceneUI.SetScene(BathRoomSceneUI.eScene.TOILET);
				pBathRoomSceneUI.UpdateContents();
				pOwner.m_pFW.PlayLoopAni(define.eAni.DUMP_0, false, 65535.0f, null);
				SfxGroupMgr.ins.Play(SfxGroupType.StartToilet, true);
			}
			else if (p.m_eNeed == define.eNeed.SLEEP)
			{
				BabyRoomSceneUI pBabyRoomSceneUI = UiMgr.ins.Get(eUI.BabyRoomSceneUI) as BabyRoomSceneUI;
				pBabyRoomSceneUI.SetScene(BabyRoomSceneUI.eScene.SLEEP);
				pBabyRoomSceneUI.UpdateContents();
				pOwner.m_pFW.PlayLoopAni(define.eAni.SLEEP_0, false, 65535.0f, null);
				SfxGroupMgr.ins.Play(SfxGroupType.StartSleep, true);
			}
		}

		// 행동 종료 연출
		internal void PlayEndAni()
		{
			// Same room reset and lock as the other sequences; ShowResult removes the lock.
			if (p.m_eNeed == define.eNeed.MEAL)
			{
				KitchenSceneUI pKitchenSceneUI = UiMgr.ins.Get(eUI.KitchenSceneUI) as KitchenSceneUI;
				pKitchenSceneUI.SetScene(KitchenSceneUI.eScene.DEFAULT);
				pKitchenSceneUI.UpdateContents();
				pKitchenSceneUI.VisibleBtns(false);
				pKitchenSceneUI.SetEnableScreenTouch(false);
				SfxGroupMgr.ins.Play(SfxGroupType.EndEat, false);
			}
			else if (p.m_eNeed == define.eNeed.CLEAN || p.m_eNeed == define.eNeed.TOILET)
			{
				BathRoomSceneUI pBathRoomSceneUI = UiMgr.ins.Get(eUI.BathRoomSceneUI) as BathRoomSceneUI;
				pBathRoomSceneUI.SetScene(BathRoomSceneUI.eScene.DEFAULT);
				pBathRoomSceneUI.UpdateContents();
				pBathRoomSceneUI.VisibleBtns(false);
				pBathRoomSceneUI.SetEnableScreenTouch(false);
				if (p.m_eNeed == define.eNeed.CLEAN) SfxGroupMgr.ins.Play(SfxGroupType.EndBath, false);
				else SfxGroupMgr.ins.Play(SfxGroupType.EndToilet, false);
			}
			else if (p.m_eNeed == define.eNeed.SLEEP)
			{
				BabyRoomSceneUI pBabyRoomSceneUI = UiMgr.ins.Get(eUI.BabyRoomSceneUI) as BabyRoomSceneUI;
				pBabyRoomSceneUI.SetScene(BabyRoomSceneUI.eScene.DEFAULT);
				pBabyRoomSceneUI.UpdateContents();
				pBabyRoomSceneUI.VisibleBtns(false);
				pBabyRoomSceneUI.SetEnableScreenTouch(false);
				SfxGroupMgr.ins.Play(SfxGroupType.EndSleep, false);
			}
			// Runs for every need: the slot panels hide and the dance starts.
			UiMgr.ins.SetVisible(eUI.LeftSlotUI, false);
			UiMgr.ins.SetVisible(eUI.RightSlotUI, false);
			pOwner.m_pFW.PlayLoopAni(define.eAni.DANCE_0, false, 65535.0f, null);
		}

		// 레벨, 경험치, 코인 지급
		internal void AddCoin()
		{
			// Level and exp are overwritten with the reply's values, not added to. A user at level
			// 3 whose reply says 4 ends at 4, while coins are still raised by iIncCoin.
			pUser.SetLv(p.m_iLv);
			pUser.SetExp(p.m_iExp);
			pUser.SetCoin(pUser.GetCoin() + iIncCoin);
			SceneTopUI pSceneTopUI = UiMgr.ins.Get(eUI.SceneTopUI) as SceneTopUI;
			pSceneTopUI.UpdateContents();
		}

		// 결과창
		internal void ShowResult()
		{
			// Unlocks the room's buttons and touch before the result panel is filled.
			if (p.m_eNeed == define.eNeed.MEAL)
			{
				KitchenSceneUI pKitchenSceneUI = UiMgr.ins.Get(eUI.KitchenSceneUI) as KitchenSceneUI;
				pKitchenSceneUI.VisibleBtns(true);
				pKitchenSceneUI.SetEnableScreenTouch(true);
			}
			else if (p.m_eNeed == define.eNeed.CLEAN || p.m_eNeed == define.eNeed.TOILET)
			{
				BathRoomSceneUI pBathRoomSceneUI = UiMgr.ins.Get(eUI.BathRoomSceneUI) as BathRoomSceneUI;
				pBathRoomSceneUI.VisibleBtns(true);
				pBathRoomSceneUI.SetEnableScreenTouch(true);
			}
			else if (p.m_eNeed == define.eNeed.SLEEP)
			{
				BabyRoomSceneUI pBabyRoomSceneUI = UiMgr.ins.Get(eUI.BabyRoomSceneUI) as BabyRoomSceneUI;
				pBabyRoomSceneUI.VisibleBtns(true);
				pBabyRoomSceneUI.SetEnableScreenTouch(true);
			}
			GranulResultUI pGranulResultUI = UiMgr.ins.Get(eUI.GranulResultUI) as GranulResultUI;
			pGranulResultUI.ResetContents();
			// Unlike the friend and school calls, this one passes the happy and exp gains, takes
			// the stat gains from this object's fields instead of the reply, and passes the
			// reply's drop item.
			pGranulResultUI.SetInfo(p.m_eNeed, iIncHappy, iIncExp, iIncHealth, iIncInt, iIncCharm, iIncTen,
				fPrevCarbo, fPrevFat, fPrevProtein, fPrevVitamin, fPrevMineral, p.m_iDropItem, 1, iIncCoin);
			pGranulResultUI.UpdateContents();
			pGranulResultUI.SetVisible(true);
			// The level rises only through this reply: its box opens when the panel is closed.
			pGranulResultUI.SetOnClick(() =>
			{
				// The lambda captures this object, so it reads iIncLv when the panel is clicked,
				// not when the handler is registered. A value of 1 or more opens the box; 0 or
				// less does nothing.
				if (iIncLv <= 0) return;
				// The level-up box is reset, redrawn and shown, in that order.
				LevelupUI pLevelupUI = UiMgr.ins.Get(eUI.LevelupUI) as LevelupUI;
				pLevelupUI.ResetContents();
				pLevelupUI.UpdateContents();
				pLevelupUI.SetVisible(true);
			});
			// Returns the character to IDLE_0 while the panel waits for its click.
			pOwner.m_pFW.PlayLoopAni(define.eAni.IDLE_0, true, 65535.0f, null);
		}
	}
}
