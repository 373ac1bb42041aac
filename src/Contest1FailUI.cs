/*
 * Result screen for a failed contest that shows the contest month, the subject and the player's
 * own stat in that subject beside the baby. UpdateContents moves the shared main baby onto a dummy
 * anchor on the UI layer. It then fills the labels from the contest table entry for the user's
 * contest month. Closing hides the screen and tells the stadium scene to switch to the world
 * scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class Contest1FailUI : UI
{
    private GameObject m_pCloseBtn = null;

    private UILabel m_pMonth = null;
    private UILabel m_pSubject = null;
    private UILabel m_pStat = null;

    private UILabel m_pMySubject = null;

    /// <summary>
    /// Anchors BabyDummy1, BabyDummy2 and so on, gathered until one is missing. Index 1 is used
    /// from GROWN_LV on, so two are expected.
    /// </summary>
    private List<GameObject> m_tDummy = new List<GameObject>();

    public override void Init()
    {
        base.Init();

        m_pCloseBtn = Find.FindChildObject(gameObject, "CloseBtn");

        GameObject pTitleLayer = Find.FindChildObject(gameObject, "TitleLayer");
        // Both layers hold a child named Subject, so each lookup is scoped to its own layer.
        m_pMonth = Find.FindChildComponentLabel(pTitleLayer, "Month");
        m_pSubject = Find.FindChildComponentLabel(pTitleLayer, "Subject");

        GameObject pMyLayer = Find.FindChildObject(gameObject, "MyLayer");
        m_pStat = Find.FindChildComponentLabel(pMyLayer, "Stat");
        m_pMySubject = Find.FindChildComponentLabel(pMyLayer, "Subject");

        int iIndex = 0;
        while(true)
        {
            GameObject pDummy = Find.FindChildObject(gameObject, "BabyDummy" + (iIndex + 1));
            if(null == pDummy)
            {
                break;
            }

            m_tDummy.Add(pDummy);

            ++iIndex;
        }
    } // public override void Init() //

    public override void ResetContents()
    { } // public override void ResetContents() //

    protected override void OnUpdate( float dt ) { } // protected override void OnUpdate( float dt ) //

    private void Refresh()
    {
        User pUser = m_pFW.GetMy();
        Text pText = m_pFW.GetText();
        int iSelectedMonth = pUser.GetContestMonth();
        // -1 means no contest month is set, and the labels keep whatever they showed before.
        if(-1 == iSelectedMonth)
        {
            return;
        }

        BabyProfile pBabyProfile = pUser.GetBabyProfile();
        ContestTable pContestTable = m_pFW.GetSave(define.eSave.CONTEST) as ContestTable;
        ContestTable.Profile pProfile = pContestTable.GetProfile(iSelectedMonth);

        m_pMonth.text = iSelectedMonth.ToString();

        // The title shows the subject in single quotes while the player row shows it bare; any
        // other subject value leaves both labels unchanged.
        switch(pProfile.subject)
        {
            case define.eContestSubject.CS_HEATH: m_pSubject.text = "'" + pText.m_Text.HEALTH + "'"; break;
            case define.eContestSubject.CS_INT: m_pSubject.text = "'" + pText.m_Text.INTELL + "'"; break;
            case define.eContestSubject.CS_CHARM: m_pSubject.text = "'" + pText.m_Text.CHARM + "'"; break;
            case define.eContestSubject.CS_TENA: m_pSubject.text = "'" + pText.m_Text.TENA + "'"; break;
        }

        switch(pProfile.subject)
        {
            case define.eContestSubject.CS_HEATH: m_pMySubject.text = pText.m_Text.HEALTH; break;
            case define.eContestSubject.CS_INT: m_pMySubject.text = pText.m_Text.INTELL; break;
            case define.eContestSubject.CS_CHARM: m_pMySubject.text = pText.m_Text.CHARM; break;
            case define.eContestSubject.CS_TENA: m_pMySubject.text = pText.m_Text.TENA; break;
        }

        // The subject enum's integer value is used directly as the index into the baby's stat
        // array, so the enum order must match the array order.
        m_pStat.text = pBabyProfile.m_iStat[(int)pProfile.subject].ToString();
    } // private void Refresh() //

    public override void UpdateContents()
    {
        base.UpdateContents();

        User pUser = m_pFW.GetMy();
        int iLv = pUser.GetLv();

        // 아기 세팅
        Baby pBaby = m_pFW.GetBaby();
        pBaby.SetLookAtTarget(null);

        int iDummyNumber = 0;
        if(define.GROWN_LV > iLv)
        {
            iDummyNumber = 0;
        }
        else
        {
            iDummyNumber = 1;
        }

        // Index 0 is the anchor below GROWN_LV and index 1 the anchor from that level on.
        pBaby.SetParent(m_tDummy[iDummyNumber].transform);
        pBaby.SetLocalPosition(Vector3.zero);
        pBaby.SetLocalRotation(Quaternion.identity);
        pBaby.SetLocalScale(Vector3.one);
        pBaby.SetVisible(true);

        // 레이어 변경!
        Func.ChangeLayer(pBaby.GetContainer(), LayerMask.NameToLayer("UI"));

        pBaby.PlayAni(define.eAni.IDLE_0, true, true);

        Refresh();
    }

    public override void OnClick( GameObject over )
    {
        if(m_pCloseBtn == over)
        {
            // The screen hides first, then the stadium scene performs the switch.
            SetVisible(false);

            StadiumSceneUI pStadiumSceneUI = UiMgr.ins.Get(eUI.StadiumSceneUI) as StadiumSceneUI;
            pStadiumSceneUI.ChangeToWorldScene();
        }
    } // public override void OnClick( GameObject over ) //

    protected override void OnVisible( bool Is )
    {
        if(true == Is)
        {
        }
    } // protected override void OnVisible( bool Is ) //

    /// <summary>
    /// Only filters by group; no response is handled here.
    /// </summary>
    public override void OnRecv( byte bGroup, byte bMsg, protocol pRes )
    {
        if( (byte)define.eGroup.GAME != bGroup )
        {
            return;
        }
    } // public override void OnRecv( byte bGroup, byte bMsg, protocol pRes ) //
}
