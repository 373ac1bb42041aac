/*
 * Shows the contest-entry panel: the player's month, subject, grade, win/loss record and four
 * stats, with the baby model placed on a dummy. UpdateContents positions the baby and fills the
 * player info through RefreshBabyInfo. The date and time labels hold "-" until a contest-info
 * reply reaches RefreshContestInfo. Joining is a chain of server round trips. The Join button
 * checks coins and sends a participation check, JoinProcess handles its reply and may send the
 * submit, and a successful submit hands over to Contest1ProgressUI.
 */
using UnityEngine;
using System.Collections.Generic;

public class Contest1JoinUI : UI
{
// ===========================================================================
// Member
// ===========================================================================
	private GameObject m_pCloseBtn;
	private UILabel m_pMonth;
	private UILabel m_pSubject;
	private UILabel m_pContestGrade;
	private UILabel m_pRecord;
	private UILabel m_pHealth;
	private UILabel m_pInt;
	private UILabel m_pCharm;
	private UILabel m_pTena;
	private UILabel m_pPreDate;
	private UILabel m_pFinalDate;
	private UILabel m_pLeftTime;
	private GameObject m_pJoinBtn;
	/// <summary>
	/// Filled by Init with BabyDummy1, BabyDummy2 and so on; UpdateContents reads only index 0 or
	/// 1.
	/// </summary>
	private List<GameObject> m_tDummy = new List<GameObject>();


// ===========================================================================
// Method
// ===========================================================================
	public Contest1JoinUI () {}


	public override void Init()
	{
		base.Init();

		m_pCloseBtn					= Find.FindChildObject( gameObject, "CloseBtn" );

		GameObject TitleLayer	= Find.FindChildObject( gameObject, "TitleLayer" );
		m_pMonth					= Find.FindChildComponentLabel( TitleLayer, "Month" );
		m_pSubject					= Find.FindChildComponentLabel( TitleLayer, "Subject" );

		GameObject LeftLayer    = Find.FindChildObject( gameObject, "LeftLayer" );
		m_pContestGrade				= Find.FindChildComponentLabel( LeftLayer, "ContestGrade" );
		m_pRecord					= Find.FindChildComponentLabel( LeftLayer, "Record" );
		m_pHealth					= Find.FindChildComponentLabel( LeftLayer, "Health" );
		m_pInt						= Find.FindChildComponentLabel( LeftLayer, "Int" );
		m_pCharm					= Find.FindChildComponentLabel( LeftLayer, "Charm" );
		m_pTena						= Find.FindChildComponentLabel( LeftLayer, "Tena" );

		GameObject RightLayer	    = Find.FindChildObject( gameObject, "RightLayer" );
		m_pFinalDate				= Find.FindChildComponentLabel( RightLayer, "FinalDate" );
		m_pPreDate					= Find.FindChildComponentLabel( RightLayer, "PreDate" );

		m_pLeftTime				    = Find.FindChildComponentLabel( gameObject, "LeftTime" );
		m_pJoinBtn					= Find.FindChildObject( gameObject, "JoinBtn" );

		// Counts upward and stops at the first missing BabyDummy name, so dummies must be numbered
		// from 1 without gaps; any dummy after a gap is never collected.
		for( int i = 0; ; ++i ) 
		{
			GameObject Obj = Find.FindChildObject( gameObject, "BabyDummy" + ( i + 1 ) );
			if( null == Obj )
				break;

			m_tDummy.Add( Obj );
		}
	}


	public override void ResetContents() {}
	
	
	protected override void OnUpdate( float dt ) {}

	
	public override void UpdateContents()
	{
		base.UpdateContents();

        User pUser = m_pFW.GetMy();
		//////////////////////////////////////////////////
		// baby
		int iLv = pUser.GetLv();

		Baby pBaby = m_pFW.GetBaby();
        pBaby.SetLookAtTarget( null );

		// The first matching rule wins: levels 1 to 30 pick dummy 0, levels at or above GROWN_LV
		// pick dummy 1, and any other level, including 0, keeps index 0. For example, level 12
		// gives index 0.
		int iIdx = 0;
		if( iLv >= 1 && iLv <= 30 )
			iIdx = 0;
		else if( iLv >= define.GROWN_LV )
			iIdx = 1;

		// Local position, rotation and scale are reset after reparenting so the baby sits exactly
		// on the dummy, and its container hierarchy is moved onto the UI layer.
		pBaby.SetParent( m_tDummy[ iIdx ].transform );
        pBaby.SetLocalPosition( Vector3.zero );
        pBaby.SetLocalRotation( Quaternion.identity );
        pBaby.SetLocalScale( Vector3.one );
        pBaby.SetVisible( true );
        Func.ChangeLayer( pBaby.GetContainer(), LayerMask.NameToLayer( "UI" ) );
		pBaby.PlayAni( define.eAni.IDLE_0, true, true );

		RefreshBabyInfo();
	}
	

	private void RefreshBabyInfo()
	{
		//////////////////////////////////////////////////
		// savedata
		User pMy = m_pFW.GetMy();
        Text pText = m_pFW.GetText();

        // A month of -1 returns before any label is touched, so every label keeps whatever text it
        // already had.
        int iMonth = pMy.GetContestMonth();
		if( iMonth == -1 )
			return;

		ContestTable pTable = m_pFW.GetSave( define.eSave.CONTEST ) as ContestTable;
		ContestTable.Profile pProfile = pTable.GetProfile( iMonth );

		//////////////////////////////////////////////////
        // month
        m_pMonth.text = iMonth.ToString();

		//////////////////////////////////////////////////
		// subject
		switch( pProfile.subject )
		{
            case define.eContestSubject.CS_HEATH:
                m_pSubject.text = "'" + pText.m_Text.HEALTH + "'";
                break;
            case define.eContestSubject.CS_INT:
                m_pSubject.text = "'" + pText.m_Text.INTELL + "'";
                break;
            case define.eContestSubject.CS_CHARM:
                m_pSubject.text = "'" + pText.m_Text.CHARM + "'";
                break;
            case define.eContestSubject.CS_TENA:
                m_pSubject.text = "'" + pText.m_Text.TENA + "'";
                break;
		}

		//////////////////////////////////////////////////
		// myinfo
		BabyProfile pBabyProfile = pMy.GetBabyProfile();

        // The grade is derived from the player's level; any grade other than 1 or 2 falls to the
        // grade 3 text.
        define.eContestGrade eGrade = m_pFW.GetContestGrade( pMy.GetLv() );

        switch( eGrade )
        {
            case define.eContestGrade.CS_GRADE_1:
                m_pContestGrade.text = pText.m_Text.CONTEST_GRADE_1;
                break;

            case define.eContestGrade.CS_GRADE_2:
                m_pContestGrade.text = pText.m_Text.CONTEST_GRADE_2;
                break;

            default:
                m_pContestGrade.text = pText.m_Text.CONTEST_GRADE_3;
                break;
        }

        // Example: 5 wins and 2 losses give "5" + WIN + " 2" + LOSE, with the win and lose texts
        // appended directly after the numbers.
        m_pRecord.text = pMy.GetShowOffWin().ToString() + pText.m_Text.WIN + " " + pMy.GetShowOffLose().ToString() + pText.m_Text.LOSE;

		// Stat slots 0 to 3 are read in health, intelligence, charm and tena order and formatted
		// by Func.GetCommaNumber.
		m_pHealth.text = Func.GetCommaNumber( pBabyProfile.m_iStat[ 0 ] );
		m_pInt.text = Func.GetCommaNumber( pBabyProfile.m_iStat[ 1 ] );
		m_pCharm.text = Func.GetCommaNumber( pBabyProfile.m_iStat[ 2 ] );
		m_pTena.text = Func.GetCommaNumber( pBabyProfile.m_iStat[ 3 ] );

		//////////////////////////////////////////////////
		m_pPreDate.text = "-";
		// These stay "-" here; only a successful contest-info reply fills them, through
		// RefreshContestInfo.
		m_pFinalDate.text = "-";
		m_pLeftTime.text = "-";
	}

	private void RefreshContestInfo( res_contest_info_s_u pRes )
	{
		// Only the reply's month and m_bDay[0] are used, with fixed clock strings. Example: month
		// 7 and day 15 give "~7" + MONTH + " 15" + DAY + ", 21:59", and the same prefix ending in
		// "08:59" for the other label.
		Text pText = m_pFW.GetText();

		// 최종 제출일
		m_pFinalDate.text = "~" + pRes.m_iMonth + pText.m_Text.MONTH + " " + pRes.m_bDay[ 0 ] + pText.m_Text.DAY + ", ";
		m_pFinalDate.text += "21:59";

		// 남은 시간
		m_pLeftTime.text = Func.GetDayHourMinSecFromSec_Max22( pRes.m_iLeftSec, pText.m_Text.DAY, pText.m_Text.HOUR, pText.m_Text.MINUTE, pText.m_Text.SECOND );

		// 시작일
		m_pPreDate.text = "~" + pRes.m_iMonth + pText.m_Text.MONTH + " " + pRes.m_bDay[ 0 ] + pText.m_Text.DAY + ", ";
		m_pPreDate.text += "08:59";
	}
	
	
	public override void OnClick( GameObject over )
	{
		if( over == m_pJoinBtn )
		{
            User pMy = m_pFW.GetMy();
            Text pText = m_pFW.GetText();

			WebNetExtend pWebNet = m_pFW.GetWebNet();
            define.eContestGrade eGrade = m_pFW.GetContestGrade( pMy.GetLv() );

            // The comparison is strict, so a coin count equal to CONTEST_JOIN_COST passes. Only a
            // shortfall shows the alert, and it returns without contacting the server.
            if( pMy.GetCoin() < define.CONTEST_JOIN_COST )
            {
                m_pFW.PopAlertMsgBox( pText.m_Text.LACK_COIN,
                    AlertMsgBoxUI.eBtnType.OK,
                    delegate() { UiMgr.ins.SetVisible( eUI.AlertMsgBoxUI, false ); },
                    null );

                return;
            }

			// Fills the instance returned by GetInstance with the stored account id, the password
			// and the grade's integer value. The reply arrives in OnRecv as message 249.
			req_check_contest_participation_u_s pReq = req_check_contest_participation_u_s.GetInstance();
			pReq.m_pAccount = Preference.GetAccountId();
			pReq.m_pPassword = Preference.GetAccountPw();
            pReq.m_iCindex = ( int )eGrade;

			pWebNet.Send_req_check_contest_participation_u_s( pReq );

			UiMgr.ins.SetVisible( eUI.NetWaitUI, true );
		}
		else if( over == m_pCloseBtn )
		{
			// Hides this panel before asking the stadium scene UI to switch to the world scene.
			SetVisible( false );

			StadiumSceneUI pStadiumSceneUI = UiMgr.ins.Get( eUI.StadiumSceneUI ) as StadiumSceneUI;
       		pStadiumSceneUI.ChangeToWorldScene();
		}
	}
	
	
	
	
	protected override void OnVisible( bool Is )
	{
		if( Is )
		{
		}
	}
	
	
	/// <summary>
	/// Only group 1 is handled. Each case hides NetWaitUI first, so the overlay goes away even when
	/// m_eRes is nonzero; a nonzero result otherwise changes nothing.
	/// </summary>
	public override void OnRecv( byte bGroup, byte bMsg, protocol pRes )
	{
		if( bGroup != 1 )
			return;

		switch( bMsg )
		{
			case 111:
			{
				UiMgr.ins.SetVisible( eUI.NetWaitUI, false );

				res_contest_step_s_u res = pRes as res_contest_step_s_u;

				if( (int)res.m_eRes == 0 )
				{
					// On success, redraws the player info and immediately requests contest info
					// for the player's grade; that reply comes back as message 107.
					RefreshBabyInfo();

					User pMy = m_pFW.GetMy();

					req_contest_info_u_s pReq = req_contest_info_u_s.GetInstance();
					pReq.m_pAccount = Preference.GetAccountId();
					pReq.m_pPassword = Preference.GetAccountPw();
                    pReq.m_ecg = m_pFW.GetContestGrade( pMy.GetLv() );

					WebNetExtend pWebNet = m_pFW.GetWebNet();
					pWebNet.Send_req_contest_info_u_s( pReq );

					UiMgr.ins.SetVisible( eUI.NetWaitUI, true );
				}
			}
			break;

			case 107:
			{
				UiMgr.ins.SetVisible( eUI.NetWaitUI, false );

				res_contest_info_s_u res = pRes as res_contest_info_s_u;

				if( (int)res.m_eRes == 0 )
				{
					RefreshContestInfo( res );
				}
			}
			break;

			case 113:
			{
				// 참가 완료
				UiMgr.ins.SetVisible( eUI.NetWaitUI, false );

				res_contest_1_submit_s_u res = pRes as res_contest_1_submit_s_u;

				if( (int)res.m_eRes == 0 )
				{
					// ResetContents runs before UpdateContents so the progress panel's request
					// flag and scroll position are cleared before it sends its first rank-list
					// request.
					SetVisible( false );

					UI pProgressUI = UiMgr.ins.Get( eUI.Contest1ProgressUI );
					pProgressUI.ResetContents();
					pProgressUI.UpdateContents();
					pProgressUI.SetVisible( true );
				}
			}
			break;
            case 249:
            {
                UiMgr.ins.SetVisible( eUI.NetWaitUI, false );

                res_check_contest_participation_s_u res = pRes as res_check_contest_participation_s_u;

                if( (int)res.m_eRes == 0 )
                {
                    // Success passes last month's rank and prize count on; a failure ends with
                    // only NetWaitUI hidden.
                    JoinProcess( res.m_iLastMonthRank, res.m_iPrizeCount );
                }
                else
                    return;
            }
            break;
		}
	}
	
	
	/// <summary>
	/// Checks two gates in order before submitting: a prize count of 3 or more, then a last-month
	/// rank from 1 to 3. Example: rank 2 with count 1 shows the last-month message, and rank 1 with
	/// count 3 shows only the 3-times message. Rank 0 or 4 with count 2 sends the submit, which is
	/// answered as message 113. Each alert's OK button only hides the alert.
	/// </summary>
	public void JoinProcess( int rank, int count )
	{
        Text pText = m_pFW.GetText();

        if( count >= 3 )
        {
            m_pFW.PopAlertMsgBox( pText.m_Text.CONTEST_INVALID_3TIMES,
                AlertMsgBoxUI.eBtnType.OK,
                delegate() { UiMgr.ins.SetVisible( eUI.AlertMsgBoxUI, false ); },
                null );

			return;
        }


        if( rank <= 3 && rank >= 1 )
        {
            m_pFW.PopAlertMsgBox( pText.m_Text.CONTEST_INVALID_LASTMONTH,
                AlertMsgBoxUI.eBtnType.OK,
                delegate() { UiMgr.ins.SetVisible( eUI.AlertMsgBoxUI, false ); },
                null );

			return;
        }

		WebNetExtend pWebNet = m_pFW.GetWebNet();

        req_contest_1_submit_u_s pReq = req_contest_1_submit_u_s.GetInstance();
        pReq.m_pAccount = Preference.GetAccountId();
        pReq.m_pPassword = Preference.GetAccountPw();

		pWebNet.Send_req_contest_1_submit_u_s( pReq );

	}
}
