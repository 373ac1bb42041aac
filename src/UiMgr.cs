/*
 * Loads the game's screens and popups, keeps them as UI components keyed by GameObject name, and
 * passes engine callbacks, input events and network messages on to them. Init sets the static ins,
 * calls LoadAllUI to instantiate every prefab under the UI camera, then registers each UI found
 * among this object's children, calls its Init and hides it. After that, the per-frame methods
 * reach visible UIs (and always-update ones in UpdateUis). The input handlers send an event to the
 * one UI that owns the touched object, found by walking up to the nearest ancestor whose name
 * contains "UI". The broadcast methods reach every registered UI.
 */
using UnityEngine;
using System.Collections.Generic;

public class UiMgr : MonoBehaviour
{
	/// <summary>
	/// Shared instance, assigned at the start of Init; it stays null until Init has run, so other
	/// code must not use it before that.
	/// </summary>
	public	static	UiMgr		ins;
	/// <summary>
	/// True while LoadAllUI is instantiating prefabs and false once all of them are created;
	/// GetIsLoading exposes it.
	/// </summary>
	private bool mIsLoading = false;
	/// <summary>
	/// Registered UIs keyed by their GameObject name, which LoadAllUI sets to the prefab name;
	/// every lookup by name or by eUI depends on that key matching exactly.
	/// </summary>
	private Dictionary<string, UI> mDic = new Dictionary<string, UI>();		


	/// <summary>
	/// Must run before any other method here: the lookups index mDic directly and the dispatchers
	/// iterate it, so with an empty dictionary events are silently dropped and lookups throw.
	/// </summary>
	public void Init()
	{	
		// Set before LoadAllUI so code reached during loading or during a child's Init can already
		// reach the manager through ins.
		ins = this;
		
		mIsLoading = true;
		// Instantiates every UI prefab before the registration loop below reads the children of
		// this transform.
		LoadAllUI();
		
		// Every child is expected to carry a UI component; the child's name becomes its key.
		for (int i = 0; i < this.transform.childCount; i++)
		{
			UI ui = this.transform.GetChild(i).GetComponent<UI>();
			// Dictionary.Add throws ArgumentException on a duplicate key, so two children with the
			// same name stop Init partway, leaving later children unregistered and nothing hidden.
			mDic.Add(ui.name, ui);
			// Each UI is initialised right after it is registered, so an earlier UI's Init can
			// look up a later one, but that one is not yet registered or initialised.
			ui.Init();
		}
		
		// Hiding happens in a second pass, after every UI's Init has run, so all UIs start hidden
		// whatever their Init did to their own visibility.
		foreach (KeyValuePair<string, UI> kvp in mDic)
		{
			kvp.Value.SetVisible(false);
		}
	}
	
	/// <summary>
	/// Throws KeyNotFoundException when no UI is registered under strName; lookup is exact and
	/// case-sensitive.
	/// </summary>
	public UI Get(string strName)
	{
		return mDic[strName];
	}
	
	/// <summary>
	/// The key is eUi.ToString(), so the text that value produces must equal a registered
	/// GameObject name, e.g. "ShopSceneUI".
	/// </summary>
	public UI Get(eUI eUi)
	{
		return mDic[eUi.ToString()];
	}		

	/// <summary>
	/// Same lookup as Get(eUI), so an unregistered name throws instead of returning false.
	/// </summary>
	public bool IsVisible(eUI eUi)
	{
		return mDic[eUi.ToString()].IsVisible();
	}
	
	public void SetVisible(eUI e, bool b)
	{
		mDic[e.ToString()].SetVisible(b);
	}
	
	/// <summary>
	/// A UI that reports IsAlwaysUpdate is updated every call even while hidden; any other UI is
	/// updated only while visible. Each UI gets at most one UiUpdate per call.
	/// </summary>
	public void UpdateUis( float dt )
	{
		foreach (KeyValuePair<string, UI> kvp in mDic)
		{
			UI ui = kvp.Value;
			
			// The continue keeps an always-update UI that is also visible from being updated a
			// second time by the visible branch below.
			if( ui.IsAlwaysUpdate() == true)
			{
				ui.UiUpdate(dt);
				continue;
			}
			
			if (false == ui.IsVisible())
				continue;
					
			ui.UiUpdate(dt);
		}
	}	
	
	/// <summary>
	/// Unlike UpdateUis there is no always-update exception here: hidden UIs never get
	/// UiLateUpdate.
	/// </summary>
	public void LateUpdateUis( float dt )
	{
		foreach (KeyValuePair<string, UI> kvp in mDic)
		{
			UI ui = kvp.Value;
			
			if (false == ui.IsVisible())
				continue;
			
			ui.UiLateUpdate(dt);
		}		
	}

	/// <summary>
	/// Forwards the render callback only to visible UIs.
	/// </summary>
	public void PostRender()
	{
		foreach (KeyValuePair<string, UI> kvp in mDic)
		{
			UI ui = kvp.Value;
			
			if (false == ui.IsVisible())
				continue;

			ui.PostRender();
		}
	}
	
	/// <summary>
	/// Finds the UI that owns the pressed object and tells it whether the object's UIButton is now
	/// in the Pressed state (true) or not (false). Nothing is sent if no owning UI is found.
	/// </summary>
	public void OnPress(GameObject over)
	{
		Debug.Log("OnPress()- " + over);

		// The walk starts at the parent, so the pressed object's own name is never tested.
		// Example: button "BtnOk" under "Panel" under "ShopSceneUI" stops at "ShopSceneUI".
		Transform pTrans = over.transform.parent;
		while(null != pTrans)
		{
			// The test is a case-sensitive substring match, so the first ancestor with "UI"
			// anywhere in its name wins, even if it is an inner node rather than a registered
			// screen; then no entry matches below and the event is dropped.
			if (pTrans.name.Contains("UI") == true)
				break;
			
			pTrans = pTrans.parent;
		}
		
		// pTrans is null when no ancestor's name contains "UI", and the event is ignored.
		if(null != pTrans)
		{
			foreach (KeyValuePair<string, UI> kvp in mDic)
			{
				UI ui = kvp.Value;
				
				// Exact name equality selects the single owning UI; the break stops the search
				// after the first match.
				if ( ui.gameObject.name.CompareTo(pTrans.name) == 0 )
				{
					// The pressed object itself is expected to carry a UIButton; its state, not an
					// argument, decides the flag passed on.
					UIButton button = over.GetComponent<UIButton>();
					if (button.state == UIButtonColor.State.Pressed) 
					{
						Debug.Log("OnPress(true)");
						ui.OnPress(over, true); 
					} 
					else 
					{
						Debug.Log("OnPress(false)");
						ui.OnPress(over, false);
					}
					
					break;
				}
			}
		}
	}

	/// <summary>
	/// Same ancestor walk as OnPress in condensed form. ContainsKey skips the call when the found
	/// ancestor is not a registered UI.
	/// </summary>
	public void OnRelease(GameObject over)
	{
		Transform pTrans = over.transform.parent;
		while(null != pTrans && false == pTrans.name.Contains("UI"))
			pTrans = pTrans.parent;

		if(null != pTrans && mDic.ContainsKey(pTrans.name))
			mDic[pTrans.name].OnRelease(over);
	}

	/// <summary>
	/// Routes a click to the owning UI located with the same upward name search as OnPress;
	/// unmatched clicks are ignored.
	/// </summary>
	public void OnClick(GameObject over)
	{
		Debug.Log("OnClick()- " + over);

		Transform pTrans = over.transform.parent;
		while(null != pTrans)
		{
			if (pTrans.name.Contains("UI") == true)
				break;
			
			pTrans = pTrans.parent;
		}		
		
		if(null != pTrans)
		{
			foreach (KeyValuePair<string, UI> kvp in mDic)
			{
				UI ui = kvp.Value;
				
				if ( ui.gameObject.name.CompareTo(pTrans.name) == 0 )
				{
					ui.OnClick(over);
					break;
				}
			}
		}		
	}
	
	/// <summary>
	/// Pending rewards are requested before the visible UIs are notified, so the UIs react after
	/// that request has been made.
	/// </summary>
	public void OnClosedOfferwallPage()
	{
		Debug.Log("OnCloseAdpopconPage()");

		// Static call made once per close event, whether or not any UI is visible.
		IgaworksMgr.GetPendingRewards();
				
		foreach (KeyValuePair<string, UI> kvp in mDic)
		{
			UI ui = kvp.Value;
			
			if (false == ui.IsVisible())
				continue;
		
			ui.OnClosedOfferwallPage();
		}		
	}
	
	/// <summary>
	/// Unity calls OnGUI on this MonoBehaviour, possibly several times per frame; each call is
	/// forwarded to the visible UIs only.
	/// </summary>
	void OnGUI()
	{
		foreach (KeyValuePair<string, UI> kvp in mDic)
		{
			UI ui = kvp.Value;
			
			if (false == ui.IsVisible())
				continue;
		
			ui.OnGUI();
		}			
	}				
	
	/// <summary>
	/// Network messages go to every registered UI, visible or not, so a hidden screen can still
	/// update its state from a message.
	/// </summary>
	public void Recv(byte bGroup, byte bMsg, protocol p)
	{
		foreach (KeyValuePair<string, UI> kvp in mDic)
		{
			UI ui = kvp.Value;
		
			ui.Recv(bGroup, bMsg, p);
		}						
	}
	
	/// <summary>
	/// Routes a toggle change to the owning UI along with the toggle's current value.
	/// </summary>
	public void OnActivate(GameObject over)
	{
		Debug.Log("OnActivate()- " + over);

		
		Transform pTrans = over.transform.parent;
		while(null != pTrans)
		{
			if (pTrans.name.Contains("UI") == true)
				break;
			
			pTrans = pTrans.parent;
		}		
		
		if(null != pTrans)
		{	
			// The UIToggle is read once, before the search, from the activated object itself; its
			// value is what the owning UI receives.
			UIToggle toggle = over.GetComponent<UIToggle>();
			
			foreach (KeyValuePair<string, UI> kvp in mDic)
			{
				UI ui = kvp.Value;

				if ( ui.gameObject.name.CompareTo(pTrans.name) == 0 )
				{
					ui.OnActivate(over, toggle.value);
					break;
				}
			}
		}		
	}

	/// <summary>
	/// Forwards submitted input text to the owning UI.
	/// </summary>
	public void OnSubmit(GameObject over)
	{
		Debug.Log("OnSubmit()");

		Transform pTrans = over.transform.parent;
		while(null != pTrans)
		{
			if (pTrans.name.Contains("UI") == true)
				break;
			
			pTrans = pTrans.parent;
		}		
		
		if(null != pTrans)
		{
			foreach (KeyValuePair<string, UI> kvp in mDic)
			{
				UI ui = kvp.Value;
				
				// Matches by GameObject reference rather than by name as the other handlers do, so
				// an ancestor that only shares a registered UI's name does not match.
				if ( ui.gameObject == pTrans.gameObject )
				{
					// The submitted object is expected to carry a UIInput; its value is the text
					// passed on.
					ui.OnSubmit(over, over.GetComponent<UIInput>().value);
					break;
				}
			}
		}				
	}
	
	/// <summary>
	/// Delivers a finished scale tween either to the UI that owns the tweened object or, when none
	/// is found, to every visible UI.
	/// </summary>
	public void OnTweenScaleFinished( GameObject over )
	{
		Debug.Log("OnTweenScaleFinished()- " + over);


		Transform pTrans = over.transform.parent;
		while(null != pTrans)
		{
			if (pTrans.name.Contains("UI") == true)
				break;
			
			pTrans = pTrans.parent;
		}
		
		// ts is whatever TweenScale component the object carries; it is fetched before either
		// branch so both pass the same reference.
		TweenScale ts = over.GetComponent<TweenScale>();
		
		// A tweened object with no ancestor named with "UI" (e.g. a direct child of the camera) is
		// offered to all visible UIs, and each must decide whether it is theirs.
		if(null == pTrans) 
		{
			foreach (KeyValuePair<string, UI> kvp in mDic)
			{
				UI ui = kvp.Value;

				if (false == ui.IsVisible())
					continue;
								
				ui.OnTweenScaleFinished(over, ts);
			}			
		}
		else
		{
			// With an owner found, only that UI receives the event, and its visibility is not
			// checked.
			foreach (KeyValuePair<string, UI> kvp in mDic)
			{
				UI ui = kvp.Value;
				
				if ( ui.gameObject.name.CompareTo(pTrans.name) == 0 )
				{
					ui.OnTweenScaleFinished(over, ts);
					break;
				}
			}
		}
		
	}
	
	/// <summary>
	/// Broadcast to every registered UI, visible or hidden.
	/// </summary>
	public void OnFinishLandatixAd()
	{
		foreach (KeyValuePair<string, UI> kvp in mDic)
		{
			UI ui = kvp.Value;
			ui.OnFinishLandatixAd();
		}		
	}
	
	/// <summary>
	/// Broadcast to every registered UI, visible or hidden.
	/// </summary>
	public void OnFinishVungleAd( )
	{
		foreach (KeyValuePair<string, UI> kvp in mDic)
		{
			UI ui = kvp.Value;
			ui.OnFinishVungleAd();
		}			
	}

	/// <summary>
	/// Hides every visible UI whose IsPopup is set and returns true if at least one was hidden, so
	/// a caller can tell whether anything was closed. Non-popup screens are left as they are.
	/// </summary>
	public bool HideVisiblePopups()
	{
		bool ret = false;
		
		foreach (KeyValuePair<string, UI> kvp in mDic)
		{
			UI ui = kvp.Value;
			// Every visible popup is hidden in one call, not just one of them.
			if( true == ui.IsVisible() && ui.IsPopup) 
			{
				ret = true;
				ui.SetVisible(false);			
			}
		}				
		return ret;
	}
	
	/// <summary>
	/// Each block below loads a prefab from "UI/SceneUI/", instantiates it, names it after its
	/// prefab and parents it to the UI camera. Every name ends in "UI", which the ancestor search
	/// in the input handlers relies on.
	/// </summary>
	public void LoadAllUI()
	{
		mIsLoading = true;		
		
		// Every instance hangs under this camera's transform, so the camera must exist before
		// loading.
		Camera MainCamera = Framework.ins.GetUIMainCamera();
		
		// Instantiate names the copy "AboutUI(Clone)"; renaming it to the prefab name makes it
		// match the dictionary key used by Get and the handlers.
		GameObject tempAbout = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/AboutUI"));
		tempAbout.name = "AboutUI";
		// Assigning transform.parent keeps the world transform, so the local scale may change
		// here; the loop at the end resets it.
		tempAbout.transform.parent = MainCamera.transform;

		GameObject tempAccountMessege = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/AccountMessegeUI"));
		tempAccountMessege.name = "AccountMessegeUI";
		tempAccountMessege.transform.parent = MainCamera.transform;

		GameObject tempAccountSelect = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/AccountSelectUI"));
		tempAccountSelect.name = "AccountSelectUI";
		tempAccountSelect.transform.parent = MainCamera.transform;

		GameObject tempAgreeScene = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/AgreeSceneUI"));
		tempAgreeScene.name = "AgreeSceneUI";
		tempAgreeScene.transform.parent = MainCamera.transform;

		GameObject tempAlertMsgBox = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/AlertMsgBoxUI"));
		tempAlertMsgBox.name = "AlertMsgBoxUI";
		tempAlertMsgBox.transform.parent = MainCamera.transform;

		GameObject tempAttendance = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/AttendanceUI"));
		tempAttendance.name = "AttendanceUI";
		tempAttendance.transform.parent = MainCamera.transform;

		GameObject tempBabyCreateScene = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/BabyCreateSceneUI"));
		tempBabyCreateScene.name = "BabyCreateSceneUI";
		tempBabyCreateScene.transform.parent = MainCamera.transform;

		GameObject tempBabyRoomScene = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/BabyRoomSceneUI"));
		tempBabyRoomScene.name = "BabyRoomSceneUI";
		tempBabyRoomScene.transform.parent = MainCamera.transform;

		GameObject tempBathRoomScene = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/BathRoomSceneUI"));
		tempBathRoomScene.name = "BathRoomSceneUI";
		tempBathRoomScene.transform.parent = MainCamera.transform;

		GameObject tempBuyBox = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/BuyBoxUI"));
		tempBuyBox.name = "BuyBoxUI";
		tempBuyBox.transform.parent = MainCamera.transform;

		GameObject tempCashCharge = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/CashChargeUI"));
		tempCashCharge.name = "CashChargeUI";
		tempCashCharge.transform.parent = MainCamera.transform;
		
		GameObject tempClothSet = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/ClothSetUI"));
		tempClothSet.name = "ClothSetUI";
		tempClothSet.transform.parent = MainCamera.transform;

		GameObject tempContest1Fail = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/Contest1FailUI"));
		tempContest1Fail.name = "Contest1FailUI";
		tempContest1Fail.transform.parent = MainCamera.transform;

		GameObject tempContest1Join = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/Contest1JoinUI"));
		tempContest1Join.name = "Contest1JoinUI";
		tempContest1Join.transform.parent = MainCamera.transform;

		GameObject tempContest1Progress = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/Contest1ProgressUI"));
		tempContest1Progress.name = "Contest1ProgressUI";
		tempContest1Progress.transform.parent = MainCamera.transform;

		GameObject tempContest2Join = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/Contest2JoinUI"));
		tempContest2Join.name = "Contest2JoinUI";
		tempContest2Join.transform.parent = MainCamera.transform;

		GameObject tempContest2Result = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/Contest2ResultUI"));
		tempContest2Result.name = "Contest2ResultUI";
		tempContest2Result.transform.parent = MainCamera.transform;

		GameObject tempContestNotice = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/ContestNoticeUI"));
		tempContestNotice.name = "ContestNoticeUI";
		tempContestNotice.transform.parent = MainCamera.transform;

		GameObject tempCookMaterial = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/CookMaterialUI"));
		tempCookMaterial.name = "CookMaterialUI";
		tempCookMaterial.transform.parent = MainCamera.transform;

		GameObject tempCook = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/CookUI"));
		tempCook.name = "CookUI";
		tempCook.transform.parent = MainCamera.transform;

		GameObject tempCredit = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/CreditUI"));
		tempCredit.name = "CreditUI";
		tempCredit.transform.parent = MainCamera.transform;

		GameObject tempDevScene = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/DevSceneUI"));
		tempDevScene.name = "DevSceneUI";
		tempDevScene.transform.parent = MainCamera.transform;

		GameObject tempDiaItemBuy = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/DiaItemBuyUI"));
		tempDiaItemBuy.name = "DiaItemBuyUI";
		tempDiaItemBuy.transform.parent = MainCamera.transform;

		GameObject tempCalbenixLogin = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/CalbenixLoginUI"));
		tempCalbenixLogin.name = "CalbenixLoginUI";
		tempCalbenixLogin.transform.parent = MainCamera.transform;

		GameObject tempFade = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/FadeUI"));
		tempFade.name = "FadeUI";
		tempFade.transform.parent = MainCamera.transform;

		GameObject tempFrameRankA = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/FrameRankAUI"));
		tempFrameRankA.name = "FrameRankAUI";
		tempFrameRankA.transform.parent = MainCamera.transform;

		// Like every block, a new child is appended after the earlier ones under the camera.
		GameObject tempFrameRankB = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/FrameRankBUI"));
 		tempFrameRankB.name = "FrameRankBUI";
		tempFrameRankB.transform.parent = MainCamera.transform;

		GameObject tempFrameRank = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/FrameRankUI"));
		tempFrameRank.name = "FrameRankUI";
		tempFrameRank.transform.parent = MainCamera.transform;

		GameObject tempFriendChat = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/FriendChatUI"));
		tempFriendChat.name = "FriendChatUI";
		tempFriendChat.transform.parent = MainCamera.transform;

		GameObject tempFriendFind = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/FriendFindUI"));
		tempFriendFind.name = "FriendFindUI";
		tempFriendFind.transform.parent = MainCamera.transform;

		GameObject tempFriendListPop = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/FriendListPopUI"));
		tempFriendListPop.name = "FriendListPopUI";
		tempFriendListPop.transform.parent = MainCamera.transform;

		GameObject tempFriendList = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/FriendListUI"));
		tempFriendList.name = "FriendListUI";
		tempFriendList.transform.parent = MainCamera.transform;

		GameObject tempFriendMailList = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/FriendMailListUI"));
		tempFriendMailList.name = "FriendMailListUI";
		tempFriendMailList.transform.parent = MainCamera.transform;

		GameObject tempFriend = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/FriendUI"));
		tempFriend.name = "FriendUI";
		tempFriend.transform.parent = MainCamera.transform;

		GameObject tempGift = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/GiftUI"));
		tempGift.name = "GiftUI";
		tempGift.transform.parent = MainCamera.transform;

		GameObject tempGraduateEnd = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/GraduateEndUI"));
		tempGraduateEnd.name = "GraduateEndUI";
		tempGraduateEnd.transform.parent = MainCamera.transform;

		GameObject tempGraduateResult = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/GraduateResultUI"));
		tempGraduateResult.name = "GraduateResultUI";
		tempGraduateResult.transform.parent = MainCamera.transform;

		GameObject tempGraduate = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/GraduateUI"));
		tempGraduate.name = "GraduateUI";
		tempGraduate.transform.parent = MainCamera.transform;

		GameObject tempGranulResult = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/GranulResultUI"));
		tempGranulResult.name = "GranulResultUI";
		tempGranulResult.transform.parent = MainCamera.transform;

		GameObject tempIntro = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/IntroSceneUI"));
		tempIntro.name = "IntroSceneUI";
		tempIntro.transform.parent = MainCamera.transform;

		GameObject tempInvenEquip = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/InvenEquipUI"));
		tempInvenEquip.name = "InvenEquipUI";
		tempInvenEquip.transform.parent = MainCamera.transform;

		GameObject tempInvenGranulation = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/InvenGranulationUI"));
		tempInvenGranulation.name = "InvenGranulationUI";
		tempInvenGranulation.transform.parent = MainCamera.transform;

		GameObject tempInvenOthers = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/InvenOthersUI"));
		tempInvenOthers.name = "InvenOthersUI";
		tempInvenOthers.transform.parent = MainCamera.transform;

		GameObject tempInvenRefrigator = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/InvenRefrigatorUI"));
		tempInvenRefrigator.name = "InvenRefrigatorUI";
		tempInvenRefrigator.transform.parent = MainCamera.transform;

		GameObject tempInven = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/InvenUI"));
		tempInven.name = "InvenUI";
		tempInven.transform.parent = MainCamera.transform;

		GameObject tempIsDaddyOrMam = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/IsDaddyOrMamBoxUI"));
		tempIsDaddyOrMam.name = "IsDaddyOrMamBoxUI";
		tempIsDaddyOrMam.transform.parent = MainCamera.transform;

		GameObject tempItemMsgBox = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/ItemMsgBoxUI"));
		tempItemMsgBox.name = "ItemMsgBoxUI";
		tempItemMsgBox.transform.parent = MainCamera.transform;

		GameObject tempKitchenScene = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/KitchenSceneUI"));
		tempKitchenScene.name = "KitchenSceneUI";
		tempKitchenScene.transform.parent = MainCamera.transform;

		GameObject tempLeftSlot = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/LeftSlotUI"));
		tempLeftSlot.name = "LeftSlotUI";
		tempLeftSlot.transform.parent = MainCamera.transform;

		GameObject tempLevelChk = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/LevelChkUI"));
		tempLevelChk.name = "LevelChkUI";
		tempLevelChk.transform.parent = MainCamera.transform;

		GameObject tempLevelup = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/LevelupUI"));
		tempLevelup.name = "LevelupUI";
		tempLevelup.transform.parent = MainCamera.transform;

		GameObject tempLivingRoomScene = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/LivingRoomSceneUI"));
		tempLivingRoomScene.name = "LivingRoomSceneUI";
		tempLivingRoomScene.transform.parent = MainCamera.transform;

		GameObject tempLoadingScene = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/LoadingSceneUI"));
		tempLoadingScene.name = "LoadingSceneUI";
		tempLoadingScene.transform.parent = MainCamera.transform;

		GameObject tempMainRoomScene = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/MainRoomSceneUI"));
		tempMainRoomScene.name = "MainRoomSceneUI";
		tempMainRoomScene.transform.parent = MainCamera.transform;

		GameObject tempMiniGameHelp2Box = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/MiniGameHelp2BoxUI"));
		tempMiniGameHelp2Box.name = "MiniGameHelp2BoxUI";
		tempMiniGameHelp2Box.transform.parent = MainCamera.transform;

		GameObject tempMiniGameHelpBox = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/MiniGameHelpBoxUI"));
		tempMiniGameHelpBox.name = "MiniGameHelpBoxUI";
		tempMiniGameHelpBox.transform.parent = MainCamera.transform;

		GameObject tempMiniGameIntroScene = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/MiniGameIntroSceneUI"));
		tempMiniGameIntroScene.name = "MiniGameIntroSceneUI";
		tempMiniGameIntroScene.transform.parent = MainCamera.transform;

		GameObject tempMiniGameLoading = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/MiniGameLoadingUI"));
		tempMiniGameLoading.name = "MiniGameLoadingUI";
		tempMiniGameLoading.transform.parent = MainCamera.transform;

		GameObject tempMiniGamePauseBox = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/MiniGamePauseBoxUI"));
		tempMiniGamePauseBox.name = "MiniGamePauseBoxUI";
		tempMiniGamePauseBox.transform.parent = MainCamera.transform;

		GameObject tempMsgBox = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/MsgBoxUI"));
		tempMsgBox.name = "MsgBoxUI";
		tempMsgBox.transform.parent = MainCamera.transform;

		GameObject tempNetWait = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/NetWaitUI"));
		tempNetWait.name = "NetWaitUI";
		tempNetWait.transform.parent = MainCamera.transform;

		GameObject tempNewsList = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/NewsListUI"));
		tempNewsList.name = "NewsListUI";
		tempNewsList.transform.parent = MainCamera.transform;

		GameObject tempNews = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/NewsUI"));
		tempNews.name = "NewsUI";
		tempNews.transform.parent = MainCamera.transform;

		GameObject tempNicknameChange = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/NicknameChangeUI"));
		tempNicknameChange.name = "NicknameChangeUI";
		tempNicknameChange.transform.parent = MainCamera.transform;

		GameObject tempNotice = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/NoticeUI"));
		tempNotice.name = "NoticeUI";
		tempNotice.transform.parent = MainCamera.transform;

		GameObject tempNotiSetting = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/NotiSettingUI"));
		tempNotiSetting.name = "NotiSettingUI";
		tempNotiSetting.transform.parent = MainCamera.transform;

		GameObject tempPhotoSelect = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/PhotoSelectUI"));
		tempPhotoSelect.name = "PhotoSelectUI";
		tempPhotoSelect.transform.parent = MainCamera.transform;

		GameObject tempPlayRoomScene = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/PlayRoomSceneUI"));
		tempPlayRoomScene.name = "PlayRoomSceneUI";
		tempPlayRoomScene.transform.parent = MainCamera.transform;

		GameObject tempQuestDesc = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/QuestDescUI"));
		tempQuestDesc.name = "QuestDescUI";
		tempQuestDesc.transform.parent = MainCamera.transform;

		GameObject tempQuestList = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/QuestListUI"));
		tempQuestList.name = "QuestListUI";
		tempQuestList.transform.parent = MainCamera.transform;

		GameObject tempQuizResult = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/QuizResultUI"));
		tempQuizResult.name = "QuizResultUI";
		tempQuizResult.transform.parent = MainCamera.transform;

		GameObject tempQuiz = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/QuizUI"));
		tempQuiz.name = "QuizUI";
		tempQuiz.transform.parent = MainCamera.transform;

		GameObject tempRefriCapBuyBox = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/RefriCapBuyBoxUI"));
		tempRefriCapBuyBox.name = "RefriCapBuyBoxUI";
		tempRefriCapBuyBox.transform.parent = MainCamera.transform;

		GameObject tempRightSlot = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/RightSlotUI"));
		tempRightSlot.name = "RightSlotUI";
		tempRightSlot.transform.parent = MainCamera.transform;

		GameObject tempRunGameLeaderBoard = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/RunGameLeaderBoardUI"));
		tempRunGameLeaderBoard.name = "RunGameLeaderBoardUI";
		tempRunGameLeaderBoard.transform.parent = MainCamera.transform;

		GameObject tempRunGameResult = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/RunGameResultUI"));
		tempRunGameResult.name = "RunGameResultUI";
		tempRunGameResult.transform.parent = MainCamera.transform;

		GameObject tempRunGameStageEdit = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/RunGameStageEditUI"));
		tempRunGameStageEdit.name = "RunGameStageEditUI";
		// A prefab missing at this path makes the cast or Instantiate fail and stops loading
		// partway, leaving mIsLoading true.
		tempRunGameStageEdit.transform.parent = MainCamera.transform;

		GameObject tempRunGameStage = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/RunGameStageUI"));
		tempRunGameStage.name = "RunGameStageUI";
		tempRunGameStage.transform.parent = MainCamera.transform;

		GameObject tempSceneTop = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/SceneTopUI"));
		tempSceneTop.name = "SceneTopUI";
		tempSceneTop.transform.parent = MainCamera.transform;

		GameObject tempSchoolBattleConsole = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/SchoolBattleConsoleUI"));
		tempSchoolBattleConsole.name = "SchoolBattleConsoleUI";
		tempSchoolBattleConsole.transform.parent = MainCamera.transform;

		GameObject tempSchoolBattle = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/SchoolBattleUI"));
		tempSchoolBattle.name = "SchoolBattleUI";
		tempSchoolBattle.transform.parent = MainCamera.transform;
		
		GameObject tempSchoolChat = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/SchoolChatUI"));
		tempSchoolChat.name = "SchoolChatUI";
		tempSchoolChat.transform.parent = MainCamera.transform;

		GameObject tempSchoolCreate = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/SchoolCreateUI"));
		tempSchoolCreate.name = "SchoolCreateUI";
		tempSchoolCreate.transform.parent = MainCamera.transform;

		GameObject tempSchoolFind = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/SchoolFindUI"));
		tempSchoolFind.name = "SchoolFindUI";
		tempSchoolFind.transform.parent = MainCamera.transform;

		GameObject tempSchoolInfo = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/SchoolInfoUI"));
		tempSchoolInfo.name = "SchoolInfoUI";
		tempSchoolInfo.transform.parent = MainCamera.transform;

		GameObject tempSchoolScene = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/SchoolSceneUI"));
		tempSchoolScene.name = "SchoolSceneUI";
		tempSchoolScene.transform.parent = MainCamera.transform;

		GameObject tempSelectStatBox = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/SelectStatBoxUI"));
		tempSelectStatBox.name = "SelectStatBoxUI";
		tempSelectStatBox.transform.parent = MainCamera.transform;

		GameObject tempServerCheckMsgBox = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/ServerCheckMsgBoxUI"));
		tempServerCheckMsgBox.name = "ServerCheckMsgBoxUI";
		tempServerCheckMsgBox.transform.parent = MainCamera.transform;

		GameObject tempSetting = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/SettingUI"));
		tempSetting.name = "SettingUI";
		tempSetting.transform.parent = MainCamera.transform;

		GameObject tempShopEquipItemBuy = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/ShopEquipItemBuyUI"));
		tempShopEquipItemBuy.name = "ShopEquipItemBuyUI";
		tempShopEquipItemBuy.transform.parent = MainCamera.transform;

		GameObject tempShopFoodStuffItemBuy = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/ShopFoodStuffItemBuyUI"));
		tempShopFoodStuffItemBuy.name = "ShopFoodStuffItemBuyUI";
		tempShopFoodStuffItemBuy.transform.parent = MainCamera.transform;

		GameObject tempShopGranulationItemBuy = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/ShopGranulationItemBuyUI"));
		tempShopGranulationItemBuy.name = "ShopGranulationItemBuyUI";
		tempShopGranulationItemBuy.transform.parent = MainCamera.transform;

		GameObject tempShopScene = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/ShopSceneUI"));
		tempShopScene.name = "ShopSceneUI";
		tempShopScene.transform.parent = MainCamera.transform;

		GameObject tempShowOffGame = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/ShowOffGameUI"));
		tempShowOffGame.name = "ShowOffGameUI";
		tempShowOffGame.transform.parent = MainCamera.transform;

		GameObject tempShowOffLobby = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/ShowOffLobbyUI"));
		tempShowOffLobby.name = "ShowOffLobbyUI";
		tempShowOffLobby.transform.parent = MainCamera.transform;

		GameObject tempShowOffResult = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/ShowOffResultUI"));
		tempShowOffResult.name = "ShowOffResultUI";
		tempShowOffResult.transform.parent = MainCamera.transform;

		GameObject tempStadiumScene = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/StadiumSceneUI"));
		tempStadiumScene.name = "StadiumSceneUI";
		tempStadiumScene.transform.parent = MainCamera.transform;

		GameObject tempStatus = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/StatusUI"));
		tempStatus.name = "StatusUI";
		tempStatus.transform.parent = MainCamera.transform;

		GameObject tempTitleScene = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/TitleSceneUI"));
		tempTitleScene.name = "TitleSceneUI";
		tempTitleScene.transform.parent = MainCamera.transform;
		
		GameObject tempToast = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/ToastUI"));
		tempToast.name = "ToastUI";
		tempToast.transform.parent = MainCamera.transform;

		GameObject tempToySlot = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/ToySlotUI"));
		tempToySlot.name = "ToySlotUI";
		tempToySlot.transform.parent = MainCamera.transform;

		GameObject tempTutoBox = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/TutoBoxUI"));
		tempTutoBox.name = "TutoBoxUI";
		tempTutoBox.transform.parent = MainCamera.transform;

		GameObject tempVisitTop = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/VisitTopUI"));
		tempVisitTop.name = "VisitTopUI";
		tempVisitTop.transform.parent = MainCamera.transform;

		GameObject tempWash = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/WashUI"));
		tempWash.name = "WashUI";
		tempWash.transform.parent = MainCamera.transform;

		// Last prefab; after it the loading flag is cleared and scales are normalised.
		GameObject tempWorldMapScene = (GameObject)GameObject.Instantiate(ResMgr.Load("UI/SceneUI/WorldMapSceneUI"));
		tempWorldMapScene.name = "WorldMapSceneUI";
		tempWorldMapScene.transform.parent = MainCamera.transform;
		
		
		// Cleared before the scale pass, so GetIsLoading turns false once every prefab exists.
		mIsLoading = false;
		// The condition i+1 <= count is the same as i < count. The loop covers every child of the
		// camera, including any that were there before loading, and resets each local scale to 1
		// to undo any change from reparenting.
		for( int i = 0 ; i+1 <= MainCamera.transform.GetChildCount(); i++ )
		{
			MainCamera.transform.GetChild(i).localScale = new Vector3(1.0f, 1.0f, 1.0f);			 
		}
	}
	
	/// <summary>
	/// True only while LoadAllUI is creating prefabs; false before the first load and after it
	/// completes.
	/// </summary>
	public bool GetIsLoading()
	{
		return mIsLoading;
	}
}
