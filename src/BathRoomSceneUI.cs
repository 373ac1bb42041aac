/*
 * Drives the bathroom screen. SetScene picks one of three modes, and UpdateContents then sets up
 * the room, baby, camera, top bar and buttons for that mode. OnUpdate keeps the washer button
 * pinned over the washer prop and, in DEFAULT, feeds drag deltas into a CameraHandler. OnPress and
 * OnRelease start and stop those drags, and OnClick sends taps to the back, menu or washer button,
 * or to props and the baby. Friend and school member visits use the visited profile and level
 * instead of the player's own. SetScene must come before UpdateContents, because the switch there
 * reads m_eScene.
 */
using UnityEngine;

public class BathRoomSceneUI : UI
{
    /// <summary>
    /// UpdateContents has cases only for DEFAULT, CLEAN and TOILET, so setting NUM_OF_ENV sets up
    /// nothing in that switch.
    /// </summary>
    public enum eScene{
        DEFAULT,
        CLEAN,
        TOILET,
        NUM_OF_ENV
    }
    /// <summary>
    /// Rebound to the current baby and main camera on every UpdateContents call, and ticked and
    /// rotated only while the scene is DEFAULT.
    /// </summary>
    private CameraHandler m_pCameraHandler=new CameraHandler();
	private GameObject m_pBackBtn;
    private GameObject m_pWasherBtn;
    private GameObject m_pMoja;
    private GameObject m_pScreenTouchBtn;
    private GameObject m_pMenuBtn;
    private eScene m_eScene;
    /// <summary>
    /// The back button tween's duration, read in Init and written back before every forward or
    /// reverse replay of that tween.
    /// </summary>
    private float m_fBackBtnOriginalMoveSec;
    private bool m_IsBackKeyLock;
    /// <summary>
    /// The back button's resting local position from Init; ResetContents and the closed-menu path
    /// of ForceMenusBtnToggle snap the button back to it.
    /// </summary>
    private Vector3 m_pBackBtnOriginPosition;
    /// <summary>
    /// Last pointer position; OnUpdate subtracts it from the current mouse position to get each
    /// frame's drag delta.
    /// </summary>
    private Vector3 m_PrevTouchPos=Vector3.zero;
    /// <summary>
    /// Set when CLEAN loads the model through LoadNudBaby; the next DEFAULT setup reloads the
    /// regular baby once and clears it.
    /// </summary>
    private bool m_IsCurrNudBaby;
    /// <summary>
    /// True from a press on the screen-touch button until its release, or until a press lands on
    /// any other object.
    /// </summary>
    private bool m_IsDrag;
    public override void Init()
    {
        base.Init();
        // Child objects are found by name, and the back button's tween duration and position are
        // recorded before any menu animation can move the button.
        m_pBackBtn=Find.FindChildObject(gameObject, "BackBtn");
        TweenPosition pTw=m_pBackBtn.GetComponent<TweenPosition>();
        m_fBackBtnOriginalMoveSec=pTw.duration;
        m_pBackBtnOriginPosition=m_pBackBtn.transform.localPosition;
        m_pMenuBtn=Find.FindChildObject(gameObject, "MenusBtn");
        m_pMoja=Find.FindChildObject(gameObject, "Moja");
        // Moja starts scaled by 1.5 and hidden; only the TOILET setup shows it.
        m_pMoja.transform.localScale=new Vector3(1.5f, 1.5f, 1.5f);
        m_pMoja.SetActive(false);
        m_pScreenTouchBtn=Find.FindChildObject(gameObject, "ScreenTouchBtn");
        m_pWasherBtn=Find.FindChildObject(gameObject, "WasherBtn");
    }

    public override void ResetContents()
    {
        // Returns to DEFAULT mode, clears the back-key lock and puts the back button back at its
        // resting spot; the change shows only after the next UpdateContents.
        m_eScene=eScene.DEFAULT;
        m_IsBackKeyLock=false;
        m_pBackBtn.transform.localPosition=m_pBackBtnOriginPosition;
    }

    /// <summary>
    /// The lock flag is only stored and returned here; callers decide what it blocks.
    /// </summary>
    public void LockBackKey() { m_IsBackKeyLock=true; }
    public void UnlockBackKey() { m_IsBackKeyLock=false; }
    public bool IsLockBackKey() { return m_IsBackKeyLock; }
    /// <summary>
    /// Shows or hides the back, menu and washer buttons together; CLEAN and TOILET hide all three.
    /// </summary>
    public void VisibleBtns(bool Is)
    {
        m_pBackBtn.SetActive(Is);
        m_pMenuBtn.SetActive(Is);
        m_pWasherBtn.SetActive(Is);
    }

    /// <summary>
    /// Affects only the washer button, and calls SetActive only when the requested state differs
    /// from the current one.
    /// </summary>
    private void VisiblePropBtns(bool Is)
    {
        if(Is)
        {
            if(!m_pWasherBtn.activeSelf) m_pWasherBtn.SetActive(Is);
        }
        else
        {
            if(m_pWasherBtn.activeSelf) m_pWasherBtn.SetActive(Is);
        }
    }

    /// <summary>
    /// Sets the menu toggle and applies the matching slot state at once. A true value means closed:
    /// both slot panels are hidden with a move time of 0, so they vanish without sliding, and the
    /// back button snaps to rest. A false value means open: the slots are filled for TOILET on the
    /// left and CLEAN on the right, and the back button tween plays forward.
    /// </summary>
    private void ForceMenusBtnToggle(bool IsToggle)
    {
        UIToggle pToggle=m_pMenuBtn.GetComponent<UIToggle>();
        // Assigns only on a change, then acts on the resulting value either way, so the slot
        // layout is reapplied even when the toggle already matched.
        if(pToggle.value!=IsToggle) pToggle.value=IsToggle;

        if(pToggle.value)
        {
            Debug.Log("menu close");

            LeftSlotUI pLeftSlotUI=UiMgr.ins.Get(eUI.LeftSlotUI) as LeftSlotUI;
            pLeftSlotUI.SetMoveSec(0.0f);
            pLeftSlotUI.SetVisible(false);

            RightSlotUI pRightSlotUI=UiMgr.ins.Get(eUI.RightSlotUI) as RightSlotUI;
            pRightSlotUI.SetMoveSec(0.0f);
            pRightSlotUI.SetVisible(false);
            
            m_pBackBtn.transform.localPosition=m_pBackBtnOriginPosition;
        }
        else
        {
            Debug.Log("menu open");

            LeftSlotUI pLeftSlotUI=UiMgr.ins.Get(eUI.LeftSlotUI) as LeftSlotUI;
            // SetNeed is called before UpdateContents so the panel is filled for the right need.
            pLeftSlotUI.SetNeed(define.eNeed.TOILET);
            pLeftSlotUI.SetOriginalMoveSec();
            pLeftSlotUI.UpdateContents();
            pLeftSlotUI.SetVisible(true);

            RightSlotUI pRightSlotUI=UiMgr.ins.Get(eUI.RightSlotUI) as RightSlotUI;
            pRightSlotUI.SetNeed(define.eNeed.CLEAN);
            pRightSlotUI.SetOriginalMoveSec();
            pRightSlotUI.UpdateContents();
            pRightSlotUI.SetVisible(true);
            
            TweenPosition pTw=m_pBackBtn.GetComponent<TweenPosition>();
            if(null!=pTw)
            {
                pTw.duration=m_fBackBtnOriginalMoveSec;
                pTw.PlayForward();
                pTw.enabled=true;
            }
        }
    }

    /// <summary>
    /// During friend or school member visits, VisitTopUI and the washer button are hidden every
    /// frame. Otherwise, in DEFAULT, the washer button follows its prop on screen.
    /// </summary>
    protected override void OnUpdate(float dt)
    {
        if(m_pFW.IsFriendVisitMode())
        {
            UiMgr.ins.SetVisible(eUI.VisitTopUI, false);
            VisiblePropBtns(false);
        }
        else if(m_pFW.IsSchoolMemberVisitMode())
        {
            UiMgr.ins.SetVisible(eUI.VisitTopUI, false);
            VisiblePropBtns(false);
        }
        else
        {
            if(m_eScene==eScene.DEFAULT)
            {
                Camera pMainCam=m_pFW.GetMainCamera();

                GameObject pWasher=m_pFW.GetPropObjectFrom(define.eProp.WASHER);
                GameObject pBtnDummy=Find.FindChildObject(pWasher, "BtnDummy");

                // Turns the viewport point (0 to 1) into centered UI coordinates for a 1920x1080
                // layout. For example, viewport (0.75, 0.25) becomes (0.25, -0.25) and then (480,
                // -270).
                Vector3 screenPos=pMainCam.WorldToViewportPoint(pBtnDummy.transform.position);
                screenPos.x-=0.5f;
                screenPos.y-=0.5f;
                screenPos.x*=1920.0f;
                screenPos.y*=1080.0f;
                m_pWasherBtn.transform.localPosition=screenPos;

                Vector3 dir=pBtnDummy.transform.position-pMainCam.transform.position;
                RaycastHit hit;
                // A ray from the camera toward the button anchor, up to 65535 units, that tests
                // only the "Baby" layer. When the baby is in the way, the washer button is hidden
                // so it does not float over the baby.
                bool IsRayHit=Physics.Raycast(pMainCam.transform.position, dir.normalized, out hit, 65535, 1<<LayerMask.NameToLayer("Baby"));
                if(IsRayHit) m_pWasherBtn.SetActive(false);
                else m_pWasherBtn.SetActive(true);
            }
        }

        // This check is separate from the visit branches above, so camera dragging and
        // CameraHandler updates also run while visiting.
        if(eScene.DEFAULT==m_eScene)
        {
            if(m_IsDrag)
            {
                // Sends the motion since the last frame, then moves the reference point forward so
                // the same motion is not applied twice.
                OnDrag(Input.mousePosition-m_PrevTouchPos);
                m_PrevTouchPos=Input.mousePosition;
            }
            m_pCameraHandler.Update(dt);
        }
    }

    /// <summary>
    /// Only stores the mode; nothing changes on screen until UpdateContents runs.
    /// </summary>
    public void SetScene(eScene e) { m_eScene=e; }

    /// <summary>
    /// Turns the screen-touch button's collider on or off, which decides whether it can receive
    /// presses. If the button has no BoxCollider, this logs an error and does nothing.
    /// </summary>
    public void SetEnableScreenTouch(bool Is)
    {
        BoxCollider pCol=m_pScreenTouchBtn.GetComponent<BoxCollider>();
        if(null==pCol)
        {
            Debug.LogError("if(null == pCol)");
            return;
        }
        pCol.enabled=Is;
    }

    public override void UpdateContents()
    {
        base.UpdateContents();

        m_pBackBtn.transform.position=m_pBackBtnOriginPosition;

        // Rebinding on every call keeps the handler pointed at the baby that is loaded at this
        // moment.
        m_pCameraHandler.Set(m_pFW.GetBaby(), m_pFW.GetMainCamera(), 30.0f, 30.0f, 20.0f, 7.5f);
        SceneTopUI pSceneTopUI=UiMgr.ins.Get(eUI.SceneTopUI) as SceneTopUI;

        // All rooms are hidden first, so the bathroom ends up as the only visible room.
        m_pFW.VisibleRooms(false);
        m_pFW.VisibleRoom(define.eRoom.BATHROOM, true);

        switch(m_eScene)
        {
            case eScene.DEFAULT :
            {
                pSceneTopUI.VisibleGranulationBar(false);

                // When visiting, the top bar shows the visited friend's or school member's level
                // and experience, and the window element is hidden.
                if(m_pFW.IsFriendVisitMode())
                {
                    pSceneTopUI.VisibleWindow(false);
                    pSceneTopUI.VisibleExpBar(true);
                    pSceneTopUI.VisibleMoney(true);

                    User pUser=m_pFW.GetMy();
                    FriendVisit pVisited=m_pFW.GetFriendVisit();
                    Friend pFriend=pUser.GetFriendFromUserSerial(pVisited.GetUserSerial());
                    pSceneTopUI.RefreshExpAndLv((int)pFriend.m_bLv, pFriend.m_iExp);
                }
                else if(m_pFW.IsSchoolMemberVisitMode())
                {
                    pSceneTopUI.VisibleWindow(false);
                    pSceneTopUI.VisibleExpBar(true);
                    pSceneTopUI.VisibleMoney(true);

                    SchoolMemberVisit pVisited=m_pFW.GetSchoolMemberVisit();
                    SchoolMemberList pList=m_pFW.GetSave(define.eSave.SCHOOL_MEMBER_LIST) as SchoolMemberList;
                    SchoolMember pFriend=pList.GetFromUserSerial(pVisited.GetUserSerial());
                    pSceneTopUI.RefreshExpAndLv((int)pFriend.m_bLv, pFriend.m_iExp);
                }
                else
                {
                    pSceneTopUI.RefreshExpAndLv();

                    pSceneTopUI.VisibleWindow(true);
                    pSceneTopUI.VisibleExpBar(true);
                    pSceneTopUI.VisibleMoney(true);
                }

                // All three modes force the slot menu closed, so panels never stay open across a
                // mode change.
                ForceMenusBtnToggle(true);

                VisibleBtns(true);

                m_pMoja.SetActive(false);

                Baby pBaby=m_pFW.GetBaby();
                if(m_pFW.IsFriendVisitMode())
                {
                    FriendVisit pVisited=m_pFW.GetFriendVisit();
                    BabyProfile pProfile=pVisited.GetBabyProfile();
                    m_pFW.VisiblePantsFrom(pBaby, pProfile.m_eSex, true);
                    // The regular model is reloaded only after CLEAN has swapped in the
                    // LoadNudBaby one, and the flag is cleared so this happens once.
                    if(m_IsCurrNudBaby)
                    {
                        User pUser=m_pFW.GetMy();
                        Friend pFriend=pUser.GetFriendFromUserSerial(pVisited.GetUserSerial());
                        int bFriendLv=pFriend.m_bLv;
                        // The reload takes the visited friend's level and equipped costume.
                        m_pFW.LoadBaby(pProfile.m_eSex, bFriendLv, pProfile.m_iEquipCostume);
                        m_IsCurrNudBaby=false;
                    }
                }
                else if(m_pFW.IsSchoolMemberVisitMode())
                {
                    SchoolMemberVisit pVisited=m_pFW.GetSchoolMemberVisit();
                    BabyProfile pProfile=pVisited.GetBabyProfile();
                    m_pFW.VisiblePantsFrom(pBaby, pProfile.m_eSex, true);
                    if(m_IsCurrNudBaby)
                    {
                        SchoolMemberList pList=m_pFW.GetSave(define.eSave.SCHOOL_MEMBER_LIST) as SchoolMemberList;
                        SchoolMember pFriend=pList.GetFromUserSerial(pVisited.GetUserSerial());
                        int bFriendLv=pFriend.m_bLv;
                        m_pFW.LoadBaby(pProfile.m_eSex, bFriendLv, pProfile.m_iEquipCostume);
                        m_IsCurrNudBaby=false;
                    }
                }
                else
                {
                    User pMy=m_pFW.GetMy();
                    BabyProfile pProfile=pMy.GetBabyProfile();
                    m_pFW.VisiblePantsFrom(pBaby, pProfile.m_eSex, true);
                    if(m_IsCurrNudBaby)
                    {
                        int bMyLv=pMy.GetLv();
                        // In the player's own bathroom, the player's level and costume are used.
                        m_pFW.LoadBaby(pProfile.m_eSex, bMyLv, pProfile.m_iEquipCostume);
                        m_IsCurrNudBaby=false;
                    }
                }

                // The baby and camera are attached to the bathroom after any reload in the
                // branches above.
                m_pFW.AttachBabyToRoom(define.eRoom.BATHROOM);
                m_pFW.VisibleBaby(true);

                m_pFW.AttachCameraToRoom(define.eRoom.BATHROOM);
                m_pFW.VisibleShadow(true);

                // DEFAULT alone gives the baby a look-at target; CLEAN and TOILET set it to null.
                pBaby.SetLookAtTarget(m_pFW.GetBabyLookAt());
            }
            break;

            // CLEAN hides the shadow, the top bar items and the buttons, and shows the granulation
            // bar. The level starts at 1 and is then replaced by the visited or own level before
            // LoadNudBaby.
            case eScene.CLEAN :
            {
                m_pFW.VisibleShadow(false);

                pSceneTopUI.VisibleGranulationBar(true);

                pSceneTopUI.VisibleWindow(false);
                pSceneTopUI.VisibleExpBar(false);
                pSceneTopUI.VisibleMoney(false);

                ForceMenusBtnToggle(true);

                VisibleBtns(false);

                User pMy=m_pFW.GetMy();
                Baby pBaby=m_pFW.GetBaby();
                BabyProfile pProfile=null;
                int bLv=1;
                if(m_pFW.IsFriendVisitMode())
                {
                    FriendVisit pVisited=m_pFW.GetFriendVisit();
                    pProfile=pVisited.GetBabyProfile();

                    Friend pFriend=pMy.GetFriendFromUserSerial(pVisited.GetUserSerial());
                    bLv=pFriend.m_bLv;
                }
                else if(m_pFW.IsSchoolMemberVisitMode())
                {
                    SchoolMemberVisit pVisited=m_pFW.GetSchoolMemberVisit();
                    pProfile=pVisited.GetBabyProfile();

                    SchoolMemberList pList=m_pFW.GetSave(define.eSave.SCHOOL_MEMBER_LIST) as SchoolMemberList;
                    SchoolMember pFriend=pList.GetFromUserSerial(pVisited.GetUserSerial());
                    bLv=pFriend.m_bLv;
                }
                else
                {
                    pProfile=pMy.GetBabyProfile();
                    bLv=pMy.GetLv();
                }

                m_pFW.LoadNudBaby(pProfile.m_eSex, bLv);
                // Marks the model swap so a later DEFAULT setup restores the dressed baby.
                m_IsCurrNudBaby=true;

                m_pFW.AttachBabyToRoom(define.eRoom.BATHROOM);
                m_pFW.VisibleBaby(true);

                m_pFW.AttachCameraToRoom(define.eRoom.BATHROOM);

                // The baby and the camera are each moved to the CleanTM child under the room's
                // BabyDummy and Camera001 anchors, using the local position and rotation.
                GameObject pRoom=m_pFW.GetRoom(define.eRoom.BATHROOM);
                GameObject pDummy=Find.FindChildObject(pRoom, "BabyDummy");
                GameObject pTm=Find.FindChildObject(pDummy, "CleanTM");
                pBaby.SetLocalPosition(pTm.transform.localPosition);
                pBaby.SetLocalRotation(pTm.transform.localRotation);

                pDummy=Find.FindChildObject(pRoom, "Camera001");
                pTm=Find.FindChildObject(pDummy, "CleanTM");

                Camera pCam=m_pFW.GetMainCamera();
                pCam.transform.localPosition=pTm.transform.localPosition;
                pCam.transform.localRotation=pTm.transform.localRotation;

                m_pMoja.SetActive(false);

                m_pFW.VisiblePantsFrom(pBaby, pProfile.m_eSex, true);

                // The screen-touch collider is on in CLEAN and off in TOILET, so taps and drags on
                // the screen work only while cleaning.
                SetEnableScreenTouch(true);
                pBaby.SetLookAtTarget(null);
            }
            break;

            // TOILET keeps whatever model is loaded and only moves it to the ToiletTM anchors. It
            // also shows Moja and hides the pants.
            case eScene.TOILET :
            {
                m_pFW.VisibleShadow(false);

                pSceneTopUI.VisibleGranulationBar(true);

                pSceneTopUI.VisibleWindow(false);
                pSceneTopUI.VisibleExpBar(false);
                pSceneTopUI.VisibleMoney(false);

                ForceMenusBtnToggle(true);

                VisibleBtns(false);

                Baby pBaby=m_pFW.GetBaby();
                BabyProfile pProfile=null;
                if(m_pFW.IsFriendVisitMode())
                {
                    FriendVisit pVisited=m_pFW.GetFriendVisit();
                    pProfile=pVisited.GetBabyProfile();
                }
                else if(m_pFW.IsSchoolMemberVisitMode())
                {
                    SchoolMemberVisit pVisited=m_pFW.GetSchoolMemberVisit();
                    pProfile=pVisited.GetBabyProfile();
                }
                else
                {
                    User pMy=m_pFW.GetMy();
                    pProfile=pMy.GetBabyProfile();
                }
                

                GameObject pRoom=m_pFW.GetRoom(define.eRoom.BATHROOM);
                GameObject pDummy=Find.FindChildObject(pRoom, "BabyDummy");
                GameObject pTm=Find.FindChildObject(pDummy, "ToiletTM");
                pBaby.SetLocalPosition(pTm.transform.localPosition);
                pBaby.SetLocalRotation(pTm.transform.localRotation);

                pDummy=Find.FindChildObject(pRoom, "Camera001");
                pTm=Find.FindChildObject(pDummy, "ToiletTM");

                Camera pCam=m_pFW.GetMainCamera();
                pCam.transform.localPosition=pTm.transform.localPosition;
                pCam.transform.localRotation=pTm.transform.localRotation;

                m_pMoja.SetActive(true);

                m_pFW.VisiblePantsFrom(pBaby, pProfile.m_eSex, false);

                SetEnableScreenTouch(false);
                pBaby.SetLookAtTarget(null);
            }
            break;
        }
    }

    /// <summary>
    /// A press on the screen-touch button starts a drag from the current cursor. A press on any
    /// other object ends the drag and calls RotateAndPosToOrin(true) on the camera handler.
    /// IsPressed is not read, so the branch depends only on the object.
    /// </summary>
    public override void OnPress(GameObject over, bool IsPressed)
    {
        if(over==m_pScreenTouchBtn)
        {
            m_IsDrag=true;
            m_PrevTouchPos=Input.mousePosition;
        }
        else
        {
            m_IsDrag=false;
            m_PrevTouchPos=Input.mousePosition;
            m_pCameraHandler.RotateAndPosToOrin(true);
        }
    }

    /// <summary>
    /// Releasing over the screen-touch button ends the drag and calls RotateAndPosToOrin(true), as
    /// a press elsewhere does.
    /// </summary>
    public override void OnRelease(GameObject over)
    {
        if(over==m_pScreenTouchBtn)
        {
            m_IsDrag=false;
            m_PrevTouchPos=Input.mousePosition;
            m_pCameraHandler.RotateAndPosToOrin(true);
        }
    }

    private void OnDrag(Vector3 delta)
    {
        // Each axis is scaled by 0.25, and y is negated. For example, a delta of (8, -4) calls
        // Rotate(2, 1).
        m_pCameraHandler.Rotate(delta.x*+0.25f, -delta.y*+0.25f);
    }

    /// <summary>
    /// Stops the effect sound on the shared dummy, loops IDLE_0 and hides both slot panels. It then
    /// queues work on the shared DelaySequence: the first delegate starts a FadeUI fade, and the
    /// last hides this screen and shows LivingRoomSceneUI.
    /// </summary>
    public void ForceClickBackBtn()
    {
        m_pFW.GetSound().Stop(m_pFW.GetEffectSoundDummy());

        m_pFW.PlayLoopAni(define.eAni.IDLE_0);

        {
            RightSlotUI pSlotUI=UiMgr.ins.Get(eUI.RightSlotUI) as RightSlotUI;
            pSlotUI.SetOriginalMoveSec();
            pSlotUI.SetVisible(false);
        }

        {
            LeftSlotUI pSlotUI=UiMgr.ins.Get(eUI.LeftSlotUI) as LeftSlotUI;
            pSlotUI.SetOriginalMoveSec();
            pSlotUI.SetVisible(false);
        }

        DelaySequence pSeq=m_pFW.GetDelaySequence();
        pSeq.Add(0, 0.5f,
        delegate{
            FadeUI pFadeUI=UiMgr.ins.Get(eUI.FadeUI) as FadeUI;
            pFadeUI.StartFade(1.0f);
            pFadeUI.UpdateContents();
            pFadeUI.SetVisible(true);
        },
        null,
        delegate{
            SetVisible(false);

            UI pUI=UiMgr.ins.Get(eUI.LivingRoomSceneUI);
            pUI.UpdateContents();
            pUI.SetVisible(true);
        });
    }

    /// <summary>
    /// Every click first lowers the top bar toggle if it is down and clears any focused slot, then
    /// acts on the clicked object.
    /// </summary>
    public override void OnClick(GameObject over)
    {
        SceneTopUI pSceneTopUI=UiMgr.ins.Get(eUI.SceneTopUI) as SceneTopUI;
        if(pSceneTopUI.IsDownToggle())
        {
            pSceneTopUI.ToggleUpOrDown();
        }

        LeftSlotUI pLeftSlotUI=UiMgr.ins.Get(eUI.LeftSlotUI) as LeftSlotUI;
        if(pLeftSlotUI.IsFocusSlot())
        {
            pLeftSlotUI.ForceSlotFocus(-1);
        }

        RightSlotUI pRightSlotUI=UiMgr.ins.Get(eUI.RightSlotUI) as RightSlotUI;
        if(pRightSlotUI.IsFocusSlot())
        {
            pRightSlotUI.ForceSlotFocus(-1);
        }

        if(m_pBackBtn==over)
        {
            ForceClickBackBtn();
        }
        else if(over==m_pMenuBtn)
        {
            UIToggle pToggle=m_pMenuBtn.GetComponent<UIToggle>();
            // A true toggle value counts as closed here, as it does in ForceMenusBtnToggle. The
            // slots slide out using their original move time, and the back button tween plays in
            // reverse.
            if(pToggle.value)
            {
                Debug.Log("menu close");

                {
                    RightSlotUI pSlotUI=UiMgr.ins.Get(eUI.RightSlotUI) as RightSlotUI;
                    pSlotUI.SetOriginalMoveSec();
                    pSlotUI.SetVisible(false);
                }

                {
                    LeftSlotUI pSlotUI=UiMgr.ins.Get(eUI.LeftSlotUI) as LeftSlotUI;
                    pSlotUI.SetOriginalMoveSec();
                    pSlotUI.SetVisible(false);
                }
                
                TweenPosition pTw=m_pBackBtn.GetComponent<TweenPosition>();
                if(null!=pTw)
                {
                    pTw.duration=m_fBackBtnOriginalMoveSec;
                    pTw.PlayReverse();
                    pTw.enabled=true;
                }
            }
            else
            {
                Debug.Log("menu open");

                {
                    LeftSlotUI pSlotUI=UiMgr.ins.Get(eUI.LeftSlotUI) as LeftSlotUI;
                    pSlotUI.SetNeed(define.eNeed.TOILET);
                    pSlotUI.SetOriginalMoveSec();
                    pSlotUI.UpdateContents();
                    pSlotUI.SetVisible(true);
                }

                {
                    RightSlotUI pSlotUI=UiMgr.ins.Get(eUI.RightSlotUI) as RightSlotUI;
                    pSlotUI.SetNeed(define.eNeed.CLEAN);
                    pSlotUI.SetOriginalMoveSec();
                    pSlotUI.UpdateContents();
                    pSlotUI.SetVisible(true);
                }
                
                TweenPosition pTw=m_pBackBtn.GetComponent<TweenPosition>();
                if(null!=pTw)
                {
                    pTw.duration=m_fBackBtnOriginalMoveSec;
                    pTw.PlayForward();
                    pTw.enabled=true;
                }
            }
        }
        else if(over==m_pWasherBtn)
        {
            // The washer click bounces the prop and plays the machine sound. When the bounce
            // finishes, OnTweenScaleFinished opens WashUI for the washer.
            GameObject pProp=m_pFW.GetPropObjectFrom(define.eProp.WASHER);

            TweenScale pTweenScale=pProp.GetComponent<TweenScale>();
            pTweenScale.ResetToBeginning();
            pTweenScale.PlayForward();
            pTweenScale.enabled=true;

            Sound pSound=m_pFW.GetSound();
            pSound.Play(Sound.eEffect.machine, pProp);
        }
        else if(m_pScreenTouchBtn==over)
        {
            // Prop and baby taps are ignored during any visit.
            if(m_pFW.IsFriendVisitMode() || m_pFW.IsSchoolMemberVisitMode()) return;

            Camera pCam=m_pFW.GetMainCamera();
            Ray ray=pCam.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // A ray is cast from the cursor against the "Default" layer only. The debug line stays
            // drawn in the scene view for 10 seconds.
            bool IsRayHit=Physics.Raycast(ray, out hit, 65535.0f, 1<<LayerMask.NameToLayer("Default"));
            Debug.DrawLine(ray.origin, ray.origin+ray.direction*1000.0f, Color.white, 10.0f);
            if(IsRayHit)
            {
                Debug.Log("Hit name- "+hit.collider.name);
                // The hit collider's name is compared with the names of the first 5 eProp values,
                // then the first 6 eProp2 values. The first match bounces that object, plays the
                // machine sound and returns, so the baby check is skipped.
                for(int i=0;i<5;++i)
                {
                    string name=m_pFW.GetPropObjNameFrom((define.eProp)i);
                    if(0==hit.collider.name.CompareTo(name))
                    {
                        TweenScale pTweenScale=hit.collider.gameObject.GetComponent<TweenScale>();
                        pTweenScale.ResetToBeginning();
                        pTweenScale.PlayForward();

                        Sound pSound=m_pFW.GetSound();
                        pSound.Play(Sound.eEffect.machine, hit.collider.gameObject);
                        return;
                    }
                }

                for(int i=0;i<6;++i)
                {
                    string name=m_pFW.GetPropObjNameFrom((define.eProp2)i);
                    if(0==hit.collider.name.CompareTo(name))
                    {
                        TweenScale pTweenScale=hit.collider.gameObject.GetComponent<TweenScale>();
                        pTweenScale.ResetToBeginning();
                        pTweenScale.PlayForward();

                        Sound pSound=m_pFW.GetSound();
                        pSound.Play(Sound.eEffect.machine, hit.collider.gameObject);
                        return;
                    }
                }
            }

            // Reached when the ray misses or no prop name matches.
            m_pFW.CheckTouchBaby();
        }
    }
    
    /// <summary>
    /// Maps the finished object's name to an eProp. Dishwasher, sink and washer open WashUI,
    /// induction and range open CookUI, and any other value opens nothing.
    /// </summary>
    public override void OnTweenScaleFinished(GameObject over, TweenScale pTw)
    {
        define.eProp eType=m_pFW.GetPropTypeFrom(over.name);

        if(define.eProp.DISHWASHER==eType || define.eProp.SINK==eType || define.eProp.WASHER==eType)
        {
            WashUI pWashUI=UiMgr.ins.Get(eUI.WashUI) as WashUI;
            pWashUI.SetProp(eType);
            pWashUI.UpdateContents();
            pWashUI.SetVisible(true);
        }
        else if(define.eProp.INDUCTION==eType || define.eProp.RANGE==eType)
        {
            CookUI pCookUI=UiMgr.ins.Get(eUI.CookUI) as CookUI;
            pCookUI.SetProp(eType);
            pCookUI.UpdateContents();
            pCookUI.SetVisible(true);
        }

        define.eProp2 eType2=m_pFW.GetProp2TypeFrom(over.name);
    }

    /// <summary>
    /// Handles only group 1, message 13; every other response is ignored. On a SUCCESS result, it
    /// plays the prop's effect sound if that prop object exists.
    /// </summary>
    public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
    {
        if(1!=bGroup) return;

        if(13!=bMsg) return;

        res_prop_process_s_u pResult=pRes as res_prop_process_s_u;

        if(define.eResult.SUCCESS == pResult.m_eRes)
        {
            GameObject pPropObject=m_pFW.GetPropObjectFrom(pResult.m_eProp);
            if(null!=pPropObject) m_pFW.PlayPropEffectSound(pResult.m_eProp, pPropObject);
        }
    }
}
