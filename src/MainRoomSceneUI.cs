/*
 * Runs the main room screen, keeping overlay buttons over 3D props and routing taps to the screens
 * behind them. UpdateContents shows the top bar UI, leaves only the main room visible, attaches
 * the camera, refreshes the badge marks and starts RefreshPhoto, which sets the frame texture by
 * the baby's sex and loads the saved photo from disk. OnUpdate moves the PC, interphone and photo
 * buttons over their props every frame. Taps on those buttons, or on props hit by a raycast
 * through the full-screen touch button, replay the prop's scale tween and a sound, and
 * OnTweenScaleFinished then opens a UI chosen by prop type.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.XPath;
using System;
using System.IO;

using UnityEngine;

public class MainRoomSceneUI : UI
{
	/// <summary>
	/// Found by child name in Init; OnClick matches the clicked object against these by reference,
	/// and other methods use them without null checks, so Init must run first.
	/// </summary>
	GameObject		m_pBackBtn;
	GameObject		m_pScreenTouchBtn;
	GameObject		m_pVsBtn;
	GameObject		m_pQuizBtn;

	GameObject		m_pPhoneBtn;
	GameObject		m_pPcBtn;
	GameObject		m_pPhotoBtn;

	/// <summary>
	/// Changed only by the lock methods and ResetContents; this class never reads it except in
	/// IsLockBackKey.
	/// </summary>
	bool			m_IsBackKeyLock;
	
	public MainRoomSceneUI():base()
	{

	}
	public override void Init() 
	{
		base.Init();
		
		m_pBackBtn = Find.FindChildObject(gameObject, "BackBtn");
		m_pScreenTouchBtn = Find.FindChildObject(gameObject, "ScreenTouchBtn");
        m_pVsBtn = Find.FindChildObject(gameObject, "VsBtn");
        m_pQuizBtn = Find.FindChildObject(gameObject, "QuizBtn");
		m_pPhoneBtn = Find.FindChildObject(gameObject, "PhoneBtn");
		m_pPcBtn = Find.FindChildObject(gameObject, "PcBtn");
		m_pPhotoBtn = Find.FindChildObject(gameObject, "PhotoBtn");
	}
	public override void ResetContents() 
	{
		m_IsBackKeyLock = false;
	}
	
	public void LockBackKey()
	{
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
	
	/// <summary>
	/// Each prop's BtnDummy point becomes a viewport point (0..1 across the view), is shifted so
	/// the centre is 0, and is scaled to a 1920x1080 layout. Example: viewport (0.75, 0.25) gives
	/// (0.25, -0.25), then (480, -270). The viewport z, the distance from the camera, is copied
	/// into localPosition unchanged.
	/// </summary>
	protected override void OnUpdate(float dt)
	{
		// Props and their BtnDummy children are looked up again each frame, so they must exist
		// whenever this UI updates.
		Camera pCam = m_pFW.GetMainCamera();

		GameObject pPcProp		= m_pFW.GetPropObjectFrom(define.eProp2.COMPUTER);
		GameObject pPcBtnDummy	= Find.FindChildObject(pPcProp, "BtnDummy");
		Vector3 pPcVpPos		= pCam.WorldToViewportPoint(pPcBtnDummy.transform.position);
		pPcVpPos.x				-= 0.5f;
		pPcVpPos.y				-= 0.5f;
		pPcVpPos.x				*= 1920.0f;
		pPcVpPos.y				*= 1080.0f;
		m_pPcBtn.transform.localPosition = pPcVpPos;
		
		GameObject pPhoneProp		= m_pFW.GetPropObjectFrom(define.eProp2.INTERPHONE);
		GameObject pPhoneBtnDummy	= Find.FindChildObject(pPhoneProp, "BtnDummy");
		Vector3 pPhoneVpPos			= pCam.WorldToViewportPoint(pPhoneBtnDummy.transform.position);
		pPhoneVpPos.x				-= 0.5f;
		pPhoneVpPos.y				-= 0.5f;
		pPhoneVpPos.x				*= 1920.0f;
		pPhoneVpPos.y				*= 1080.0f;
		m_pPhoneBtn.transform.localPosition = pPhoneVpPos;

		GameObject pPhotoProp		= m_pFW.GetPropObjectFrom(define.eProp2.PHOTO);
		GameObject pPhotoBtnDummy	= Find.FindChildObject(pPhotoProp, "BtnDummy");
		Vector3 pPhotoVpPos			= pCam.WorldToViewportPoint(pPhotoBtnDummy.transform.position);
		pPhotoVpPos.x				-= 0.5f;
		pPhotoVpPos.y				-= 0.5f;
		pPhotoVpPos.x				*= 1920.0f;
		pPhotoVpPos.y				*= 1080.0f;
		m_pPhotoBtn.transform.localPosition = pPhotoVpPos;
	}
	
	/// <summary>
	/// Decides whether taps reach the raycast branch of OnClick; without a BoxCollider it logs an
	/// error and changes nothing.
	/// </summary>
	public void SetEnableScreenTouch(bool Is)
	{
		BoxCollider pCol = m_pScreenTouchBtn.GetComponent<BoxCollider>();
		if(null == pCol)
		{
			Debug.LogError("if(null == pCol)");
			return;
		}
		pCol.enabled = Is;
	}
	
	public override void UpdateContents()
	{
		base.UpdateContents();

		//2D UI 띄우기
		UI pSceneTopUI = UiMgr.ins.Get(eUI.SceneTopUI);
		// The top bar is refreshed only when hidden, so an already visible one keeps its contents.
		if(false == pSceneTopUI.IsVisible())
		{
			pSceneTopUI.UpdateContents();
			pSceneTopUI.SetVisible(true);
		}

		// All rooms are hidden first and the main room is then re-shown, so it ends visible
		// whatever was shown before.
		m_pFW.VisibleRooms(false);
		m_pFW.VisibleRoom(define.eRoom.MAINROOM, true);
		m_pFW.VisibleBaby(false);
		m_pFW.AttachCameraToRoom(define.eRoom.MAINROOM);

		//아이콘 설정
		RefreshIcons();

		m_pFW.StartCoroutine( RefreshPhoto() );

		//1회용 애니메이션 하기 때문에 미리 끈다				
		m_pPhotoBtn.SetActive(false);
		// With the photo button off and the photo prop's collider disabled, neither the button nor
		// the screen-touch raycast can reach the photo prop; nothing in this file turns either
		// back on.
		GameObject pPhotoProp = m_pFW.GetPropObjectFrom(define.eProp2.PHOTO);
		BoxCollider pPhotoPropBoxCol = pPhotoProp.GetComponent<BoxCollider>();
		pPhotoPropBoxCol.enabled = false;
	}
	
	/// <summary>
	/// Each ActiveMark badge shows while its task remains: the VS badge until all show-off titles
	/// are finished, the quiz badge until the daily quiz is finished.
	/// </summary>
	public void RefreshIcons()
	{
        //vs-------------------------------------------
        ShowOffUserList pList = m_pFW.GetSave(define.eSave.SHOWOFF_LIST) as ShowOffUserList;
        if (true == pList.IsFinishedAllTitle())
        {
            GameObject pActiveMark = Find.FindChildObject(m_pVsBtn, "ActiveMark");
            pActiveMark.SetActive(false);
        }
        else
        {
            GameObject pActiveMark = Find.FindChildObject(m_pVsBtn, "ActiveMark");
            pActiveMark.SetActive(true);
        }
        
        //일일 퀴즈
        User pUser = m_pFW.GetMy();
        if(true == pUser.IsFinishedQuiz())
        {
			GameObject pActiveMark = Find.FindChildObject(m_pQuizBtn, "ActiveMark");
			pActiveMark.SetActive(false);
        }
        else
        {
			GameObject pActiveMark = Find.FindChildObject(m_pQuizBtn, "ActiveMark");
			pActiveMark.SetActive(true);
        }
	}
	
	/// <summary>
	/// First picks the frame texture by the baby's sex, then reads the saved photo file onto the
	/// Photo child's Forground mesh. A missing prop logs an error and ends the coroutine.
	/// </summary>
	public IEnumerator RefreshPhoto()
	{
		GameObject pProp = m_pFW.GetPropObjectFrom(define.eProp2.PHOTO);
		if (null == pProp)
		{
			Debug.LogError("if(null == pProp)");
			yield break;
		}
		
		//패치
		if (true == m_pFW.m_PatchMode)
		{
			AssetBundle pFbxBundle = m_pFW.GetAssetBundle("Fbx");
			
            User pUser = m_pFW.GetMy();
            define.eSex kSex = pUser.GetBabyProfile().m_eSex;
            string kSubPath = string.Empty;
            switch (kSex)
            {
                case define.eSex.MALE:     kSubPath = "PicBoy"; break;
                case define.eSex.FEMALE:   kSubPath = "PicGirl"; break;
            }	

			Texture2D pTex = pFbxBundle.LoadAsset(kSubPath) as Texture2D;
			// If no texture loads, the material keeps its current texture; Renderer.material gives
			// this renderer its own material instance.
			if (null != pTex)
			{
				MeshRenderer pMeshRenderer = pProp.GetComponent<MeshRenderer>();
				pMeshRenderer.material.mainTexture = pTex;
			}
		}
		else
		{
			string kRes = "3D/Fbx/Enviroment/Materials/Textures/";
			User pUser = m_pFW.GetMy();
			switch (pUser.GetBabyProfile().m_eSex)
			{
				case define.eSex.MALE:	kRes += "PicBoy"; break;
				case define.eSex.FEMALE:	kRes += "PicGirl"; break;
			}
			
			Texture2D pTex = ResMgr.Load<Texture2D>(kRes);
			if (null != pTex)
			{
				MeshRenderer pMeshRenderer = pProp.GetComponent<MeshRenderer>();
				pMeshRenderer.material.mainTexture = pTex;
			}
		}
		
		
		GameObject pPhoto = Find.FindChildObject(pProp, "Photo");
		
		//Photo Refresh
		string pPath = Preference.GetPhotoPath();
		// With no file at the preference path, the Photo child is hidden and the coroutine ends.
		bool IsRes = System.IO.File.Exists(pPath);
		if (false == IsRes)
		{
			//사진파일이 없는가 보다
			pPhoto.SetActive(false);
			yield break;
		}
		
		WWW pWWW = new WWW("file:///" + pPath);
		if (false == pWWW.isDone)
		{
			yield return pWWW;
		}

		if (0 >= pWWW.bytes.Length)
		{
			//파일의 바이트가 없다
			pPhoto.SetActive(false);
		}
		else
		{
			pPhoto.SetActive(true);
			GameObject pForeground = Find.FindChildObject(pPhoto, "Forground");
			MeshRenderer pMeshRenderer = pForeground.GetComponent<MeshRenderer>();
			Texture2D pPhotoTex = pWWW.texture;
			pMeshRenderer.material.mainTexture = pPhotoTex;
		
			//width, height 비율을 구해서 길쭉한쪽에 맞게 스케일
			int w = pPhotoTex.width;
			int h = pPhotoTex.height;
			if (w > h)
			{
				float yscale = (float)h / (float)w;
				Vector3 scale = Vector3.one;
				scale.y = yscale;
				pForeground.transform.localScale = scale;
			}
			else
			{
				float xscale = (float)w / (float)h;
				Vector3 scale = Vector3.one;
				scale.x = xscale;
				pForeground.transform.localScale = scale;
			}
		}
	}

	/// <summary>
	/// Stops the effect sound and hides the left slot UI, then queues a delay entry whose first
	/// callback starts a fade to 1.0 and whose last callback hides this UI and shows the living
	/// room scene UI.
	/// </summary>
	public void ForceClickBackBtn()
	{
		Sound pSound = m_pFW.GetSound();
		pSound.Stop(m_pFW.GetEffectSoundDummy());
		
		//leftslot ui 끊기
		UiMgr.ins.SetVisible(eUI.LeftSlotUI, false);
			
		DelaySequence pDelaySeq = m_pFW.GetDelaySequence();
		
		//페이드 아웃
		pDelaySeq.Add(0, 0.5f, delegate() {
			
			FadeUI pFadeUI = UiMgr.ins.Get(eUI.FadeUI) as FadeUI;
			pFadeUI.StartFade(1.0f);			
			pFadeUI.UpdateContents();
			pFadeUI.SetVisible(true);
			
		}, null, delegate() {
			
			SetVisible(false);
			
			UI pNext = UiMgr.ins.Get(eUI.LivingRoomSceneUI);
			pNext.UpdateContents();
			pNext.SetVisible(true);			
			
		});
	}

	public override void OnClick(GameObject over)
	{
		if(m_pBackBtn == over)
		{
			ForceClickBackBtn();
		}
		else if(over == m_pPcBtn)
		{		
			GameObject pPcProp = m_pFW.GetPropObjectFrom(define.eProp2.COMPUTER);
			TweenScale pTweenScale = pPcProp.GetComponent<TweenScale>();
			pTweenScale.ResetToBeginning();
			pTweenScale.PlayForward();
			pTweenScale.enabled = true;			
			
			Sound pSound = m_pFW.GetSound();
			pSound.Play(Sound.eEffect.machine, pPcProp);
		}
		else if(over == m_pPhoneBtn)
		{
			GameObject pPhoneProp = m_pFW.GetPropObjectFrom(define.eProp2.INTERPHONE);
			TweenScale pTweenScale = pPhoneProp.GetComponent<TweenScale>();
			pTweenScale.ResetToBeginning();
			pTweenScale.PlayForward();
			pTweenScale.enabled = true;			

			Sound pSound = m_pFW.GetSound();
			pSound.Play(Sound.eEffect.machine, pPhoneProp);
		}
		else if(over == m_pPhotoBtn)
		{
			GameObject pPhotoProp = m_pFW.GetPropObjectFrom(define.eProp2.PHOTO);
			TweenScale pTweenScale = pPhotoProp.GetComponent<TweenScale>();
			pTweenScale.ResetToBeginning();
			pTweenScale.PlayForward();
			pTweenScale.enabled = true;			
			
			Sound pSound = m_pFW.GetSound();
			pSound.Play(Sound.eEffect.machine, pPhotoProp);
		}
		else if(over == m_pScreenTouchBtn)
		{
			// Only the Default layer is tested, up to 65535 units; the debug line is just an
			// editor aid lasting 10 seconds.
			Camera pCam = m_pFW.GetMainCamera();
			Ray kRay = pCam.ScreenPointToRay(Input.mousePosition);
			RaycastHit pRayCastHit;
			bool Res = Physics.Raycast(kRay, out pRayCastHit, 65535.0f, 1 << LayerMask.NameToLayer("Default"));
			Debug.DrawLine(kRay.origin, kRay.origin + kRay.direction*1000.0f, Color.white, 10.0f);
			if (true == Res)
			{
				Debug.Log("Hit name- " + pRayCastHit.collider.name);
				
				// The hit collider's name is checked against the first 5 eProp names, then the
				// first 6 eProp2 names; the first match replays its tween and sound and returns,
				// and any other hit does nothing.
				for (int i = 0; i < 5; ++i)
				{
					string kObjName = m_pFW.GetPropObjNameFrom( (define.eProp)i );
					if (0 == pRayCastHit.collider.name.CompareTo(kObjName))
					{
						TweenScale pTweenScale = pRayCastHit.collider.gameObject.GetComponent<TweenScale>();
						pTweenScale.ResetToBeginning();
						pTweenScale.PlayForward();
						
						Sound pSound = m_pFW.GetSound();
						pSound.Play(Sound.eEffect.machine, pRayCastHit.collider.gameObject);						
						
						return;
					}
				}
				
				for (int i = 0; i < 6; ++i)
				{
					string kObjName = m_pFW.GetPropObjNameFrom( (define.eProp2)i );
					if (0 == pRayCastHit.collider.name.CompareTo(kObjName))
					{
						TweenScale pTweenScale = pRayCastHit.collider.gameObject.GetComponent<TweenScale>();
						pTweenScale.ResetToBeginning();
						pTweenScale.PlayForward();

						Sound pSound = m_pFW.GetSound();
						pSound.Play(Sound.eEffect.machine, pRayCastHit.collider.gameObject);						

						return;
					}
				}
			}
		}
		else if(over == m_pVsBtn)
		{
			// When every show-off title is done, an OK-only alert appears instead of the lobby,
			// and its OK callback just hides the alert box.
			ShowOffUserList pList = m_pFW.GetSave(define.eSave.SHOWOFF_LIST) as ShowOffUserList;
			if (true == pList.IsFinishedAllTitle())
			{
				Text pText = m_pFW.GetText();
				m_pFW.PopAlertMsgBox( pText.m_Text.FINISH_DAILY_SHOWOFF,AlertMsgBoxUI.eBtnType.OK, 
				                    delegate() {
					//Ok
					UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false);
					}, null 
				);
				return;
			}
			
			ShowOffLobbyUI pLobbyUI = UiMgr.ins.Get(eUI.ShowOffLobbyUI) as ShowOffLobbyUI;
			pLobbyUI.ResetContents();
			pLobbyUI.UpdateContents();
			pLobbyUI.SetVisible(true);
		}
		else if(over == m_pQuizBtn)
		{
            //일일 퀴즈 풀었나...
            User pUser = m_pFW.GetMy();
            if (true == pUser.IsFinishedQuiz())
			{
				Text pText = m_pFW.GetText();
				m_pFW.PopAlertMsgBox(pText.m_Text.FINISH_DAILY_QUIZ,AlertMsgBoxUI.eBtnType.OK, 
				                    delegate() {
					//Ok
					UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false);
					}, null 
				);
				return;
			}
			
			QuizUI pUI = UiMgr.ins.Get(eUI.QuizUI) as QuizUI;
			pUI.ResetContents();
			pUI.UpdateContents();
			pUI.SetVisible(true);			
		}
	}
	
	/// <summary>
	/// The prop type comes from the finished tween's object name; COMPUTER and INTERPHONE open
	/// their UIs on tab 0, PHOTO opens the photo select UI, and other types do nothing.
	/// </summary>
	public override void OnTweenScaleFinished( GameObject over, TweenScale pTw)
	{
		define.eProp2 pType = m_pFW.GetProp2TypeFrom(over.name);
		if(define.eProp2.COMPUTER == pType)
		{		
			NewsUI pPcMainUI = UiMgr.ins.Get(eUI.NewsUI) as NewsUI;
			pPcMainUI.ResetContents();
			pPcMainUI.SetSelectedTab(0);
			pPcMainUI.UpdateContents();
			pPcMainUI.SetVisible(true);
		}
		else if(define.eProp2.INTERPHONE == pType)
		{
			FriendUI pFriendUI = UiMgr.ins.Get(eUI.FriendUI) as FriendUI;
			pFriendUI.ResetContents();
			pFriendUI.SetSelectedTab(0);
			pFriendUI.UpdateContents();
			pFriendUI.SetVisible(true);
		}
		else if(define.eProp2.PHOTO == pType)
		{
			PhotoSelectUI pPhotoSelectUI = UiMgr.ins.Get(eUI.PhotoSelectUI) as PhotoSelectUI;
			pPhotoSelectUI.ResetContents();
			pPhotoSelectUI.UpdateContents();
			pPhotoSelectUI.SetVisible(true);
		}
	}	
}
