/*
 * Shows the contest progress panel: a paged ranking list, the player's rank, subject stat and
 * cutline, the time left, and the baby model on a dummy. UpdateContents resets the labels to "-",
 * places the baby and requests the first page at offset 0. Each rank-list reply (message 115) runs
 * Refresh, which fills the labels from the saved ContestRankList and reuses a pool of row objects.
 * The offset-0 reply also resets the scroll view. OnUpdate loads further pages when the scroll bar
 * reaches the end, and m_IsRequesting allows only one request to be pending.
 */
using UnityEngine;
using System.Collections.Generic;

public class Contest1ProgressUI : UI
{
	private class Elem
	{
		public GameObject m_pContainer;
		public UILabel m_pName;
		public UILabel m_pNo;
		public UILabel m_pSchoolName;
	}
	
	
	
// ===========================================================================
// Member
// ===========================================================================
	private GameObject m_pCloseBtn;
	private UILabel m_pMonth;
	private UILabel m_pSubject;
	private UILabel m_pRank;
	private UILabel m_pStat;
	private UILabel m_pCutline;
	private UILabel m_pMySubject;
	private GameObject m_pDoingIcon;
	private GameObject m_pFailIcon;
	private GameObject m_pNoMsg;
	private UILabel m_pLeftTime;
	private UIScrollBar m_pScrollBar;
	private UITable m_pTable;
	private GameObject m_pElemSrc;
	private GameObject m_pScrollView;
	/// <summary>
	/// Set when OnUpdate sends a page request; cleared by ResetContents and by every message-115
	/// reply.
	/// </summary>
	private bool m_IsRequesting;
	private List<GameObject> m_tDummy = new List<GameObject>();
	/// <summary>
	/// Pool of row widgets grown by CreateElem; rows are never destroyed here, and surplus rows are
	/// deactivated instead.
	/// </summary>
	private List<Elem> m_tElem = new List<Elem>();
	/// <summary>
	/// Captured in Init so RefreshOriginalScrollViewPos can put the scroll view and its panel
	/// clipping back at the start.
	/// </summary>
	private Vector3 m_OriginalScrollViewLPos = Vector3.zero;
	private Vector2 m_fScrollViewPanelOffset = Vector2.zero;



// ===========================================================================
// Method
// ===========================================================================
	public Contest1ProgressUI () {}


	public override void Init()
	{
		base.Init();
		
		m_pCloseBtn					= Find.FindChildObject( gameObject, "CloseBtn" );
		
		GameObject pResultLayer		= Find.FindChildObject( gameObject, "ResultLayer" );
		m_pDoingIcon				= Find.FindChildObject( pResultLayer, "Doing" );
		m_pFailIcon					= Find.FindChildObject( pResultLayer, "Fail" );
		m_pNoMsg					= Find.FindChildObject( pResultLayer, "NoMsg" );

		GameObject TitleLayer		= Find.FindChildObject( gameObject, "TitleLayer" );
		m_pMonth					= Find.FindChildComponentLabel( TitleLayer, "Month" );
		m_pSubject					= Find.FindChildComponentLabel( TitleLayer, "Subject" );
		
		GameObject pMyLayer 		= Find.FindChildObject( gameObject, "MyLayer" );
		m_pRank						= Find.FindChildComponentLabel( pMyLayer, "Rank" );
		m_pStat						= Find.FindChildComponentLabel( pMyLayer, "Stat" );
		m_pCutline					= Find.FindChildComponentLabel( pMyLayer, "Cutline" );
		m_pMySubject				= Find.FindChildComponentLabel( pMyLayer, "Subject" );
		
		m_pLeftTime				    = Find.FindChildComponentLabel( gameObject, "LeftTime" );

		for( int i = 0; ; ++i ) 
		{
			GameObject Obj = Find.FindChildObject( gameObject, "BabyDummy" + ( i + 1 ) );
			if( null == Obj )
				break;

			m_tDummy.Add( Obj );
		}

		m_pScrollBar				= Find.FindChildComponentScrollBar( gameObject, "Scroll Bar" );
		m_pScrollView				= Find.FindChildObject( gameObject, "ScrollView" );
		m_OriginalScrollViewLPos	= m_pScrollView.transform.localPosition;
		m_fScrollViewPanelOffset	= m_pScrollView.GetComponent<UIPanel>().clipOffset;

		m_pTable					= Find.FindChildComponentTable( gameObject, "Table" );
		m_pElemSrc					= Find.FindChildObject( m_pTable.gameObject, "Elem" );
		// The template row is hidden so it never appears as an entry; CreateElem clones it.
		m_pElemSrc.SetActive( false );
	}


	public override void ResetContents()
	{
		// Clearing the flag lets OnUpdate send a new page request. Contest1JoinUI calls this
		// before UpdateContents when it opens the panel.
		m_IsRequesting = false;

		// 스크롤뷰 원래 위치로...
		RefreshOriginalScrollViewPos();
	}
	
	
	protected override void OnUpdate( float dt )
	{
		// Set every frame, which keeps the scroll bar nearly invisible while its value is still
		// read below.
		m_pScrollBar.alpha = 0.001f;

		// A value of 1 is the bottom. A page is requested only when the save reports more rows on
		// the server and no request is pending, using the save's next offset.
		if( m_pScrollBar.value >= 1 )
		{
			ContestRankList pList = m_pFW.GetSave( define.eSave.CONTEST_RANK_LIST ) as ContestRankList;

			if( pList.IsExistNextRankListFromServer() )
			{
				if( m_IsRequesting )
					return;

				m_IsRequesting = true;

				WebNetExtend pWebNet = m_pFW.GetWebNet();

	            req_contest_1_rank_list_u_s pReq = req_contest_1_rank_list_u_s.GetInstance();
	            pReq.m_pAccount = Preference.GetAccountId();
	            pReq.m_pPassword = Preference.GetAccountPw();
	            pReq.m_iOffset = pList.GetNextOffset();

	            pWebNet.Send_req_contest_1_rank_list_u_s( pReq );

            	UiMgr.ins.SetVisible( eUI.NetWaitUI, true );
	        }
		}
	}
	
	
	
	/// <summary>
	/// Disables an active SpringPanel first, since it moves the panel toward its own target, then
	/// restores the position and clip offset captured in Init.
	/// </summary>
	public void RefreshOriginalScrollViewPos()
	{
		SpringPanel pSpring = m_pScrollView.GetComponent<SpringPanel>();
		if( null != pSpring && pSpring.enabled )
			pSpring.enabled = false;

		m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
		m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;

		m_pScrollView.GetComponent<UIScrollView>().Scroll( 0 );
	}
	
	
	
	
	private void Refresh()
	{
		User pMy = m_pFW.GetMy();
		Text pText = m_pFW.GetText();
		ContestRankList pList = m_pFW.GetSave( define.eSave.CONTEST_RANK_LIST ) as ContestRankList;
		
		int iMonth = pMy.GetContestMonth();

		// Month -1 returns before anything is drawn, leaving the "-" defaults set by
		// UpdateContents.
		if( iMonth == -1 )
			return;
		
		BabyProfile pBabyProfile = pMy.GetBabyProfile();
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
				m_pSubject.text		= "'" + pText.m_Text.HEALTH + "'";
				m_pMySubject.text	= pText.m_Text.HEALTH;
				break;
			case define.eContestSubject.CS_INT:
				m_pSubject.text		= "'" + pText.m_Text.INTELL + "'";
				m_pMySubject.text	= pText.m_Text.INTELL;
				break;
			case define.eContestSubject.CS_CHARM:
				m_pSubject.text		= "'" + pText.m_Text.CHARM + "'";
				m_pMySubject.text	= pText.m_Text.CHARM;
				break;
			case define.eContestSubject.CS_TENA:
				m_pSubject.text		= "'" + pText.m_Text.TENA + "'";
				m_pMySubject.text	= pText.m_Text.TENA;
				break;
		}
		
		// Casts the subject enum to an index into m_iStat, so this depends on the subject values
		// matching the stat slots: 0 health, 1 intelligence, 2 charm, 3 tena.
		m_pStat.text = pBabyProfile.m_iStat[ (int)pProfile.subject ].ToString();
		
		//////////////////////////////////////////////////
		// rank list
		
		m_pCutline.text		= pList.GetCutline().ToString();
		
		// Rows are reused by position: row i shows entry i numbered i + 1, and a new row is
		// created only when the list outgrows the pool. Example: 25 entries with 20 pooled rows
		// creates e_20 to e_24, and a later list of 10 hides rows 10 to 24.
		int iElem = 0;
		
		for( int i = 0; i < pList.GetCount(); ++i )
		{
			ContestRankList.Elem pElem = pList.Get( i );
			
			if( iElem >= m_tElem.Count )
				m_tElem.Add( CreateElem( m_pTable.gameObject, "e_" + iElem ) );
			
			Elem pUi = m_tElem[ iElem++ ];
			if( false == pUi.m_pContainer.activeSelf )
				pUi.m_pContainer.SetActive( true );
			
			pUi.m_pNo.text = ( i + 1 ).ToString();
			pUi.m_pName.text = pElem.m_pNickName;
			pUi.m_pSchoolName.text = pElem.m_pSchoolName;
		}
		
		if( iElem < m_tElem.Count )
		{
			for( int i = iElem; i < m_tElem.Count; ++i )
			{
				Elem pUi = m_tElem[ i ];
				if( pUi.m_pContainer.activeSelf )
					pUi.m_pContainer.SetActive( false );
			}
		}

		
		// Asks the table to lay itself out again so rows created or reactivated in this call get
		// positioned.
		m_pTable.repositionNow = true;
		
		m_pRank.text = pList.GetMyRank().ToString();		

        m_pLeftTime.text = Func.GetDayHourMinSecFromSec_Max22( pList.GetLeftTime(), pText.m_Text.DAY, pText.m_Text.HOUR, pText.m_Text.MINUTE, pText.m_Text.SECOND );

		//////////////////////////////////////////////////
		m_pDoingIcon.SetActive( true );
		m_pFailIcon.SetActive( false );
		m_pNoMsg.SetActive( false );

		// 다음 데이터 로딩을 위해...
		if( m_pScrollBar.value >= 1 )
			m_pScrollBar.value = 0.99f;
	}
	
	
	/// <summary>
	/// The template is activated only for the clone so the copy starts active, then it is hidden
	/// again. The local transform is saved and reassigned after parenting because assigning
	/// transform.parent keeps the world position instead. Each clone is named e_N.
	/// </summary>
	Elem CreateElem( GameObject pParent, string pName )
	{
		m_pElemSrc.SetActive( true );
		GameObject pObj = Object.Instantiate( m_pElemSrc ) as GameObject;
		m_pElemSrc.SetActive( false );
		
		Vector3 vLocalPos = pObj.transform.localPosition;
		Quaternion quaternion = pObj.transform.localRotation;
		Vector3 vScale = pObj.transform.localScale;
		
		pObj.transform.parent = pParent.transform;
		pObj.transform.localPosition = vLocalPos;
		pObj.transform.localRotation = quaternion;
		pObj.transform.localScale = vScale;
		pObj.name = pName;
		
		Elem pElem = new Elem();
		pElem.m_pContainer		= pObj;
		pElem.m_pName			= Find.FindChildComponentLabel( pObj, "Name" );
		pElem.m_pNo				= Find.FindChildComponentLabel( pObj, "No" );
		pElem.m_pSchoolName		= Find.FindChildComponentLabel( pObj, "SchoolName" );
		return pElem;
	}
	
	
	public override void UpdateContents()
	{
		base.UpdateContents();
		
		//////////////////////////////////////////////////
		// widget default		
		m_pMonth.text			= "-";
		m_pSubject.text			= "-";
		m_pRank.text			= "-";
		m_pStat.text			= "-";
		m_pCutline.text			= "-";
		m_pMySubject.text		= "-";
		m_pLeftTime.text		= "-";
		
		m_pDoingIcon.SetActive( false );
		m_pFailIcon.SetActive( false );
		m_pNoMsg.SetActive( false );


		//////////////////////////////////////////////////
		// baby
		User pMy = m_pFW.GetMy();
		
		int iLv = pMy.GetLv();
		
		Baby pBaby = m_pFW.GetBaby();
        pBaby.SetLookAtTarget( null );

		// The first matching rule wins: levels 1 to 30 give 0, otherwise a level at or above
		// GROWN_LV gives 1, and anything else stays 0.
		int iIdx = 0;
		if( iLv >= 1 && iLv <= 30 )
			iIdx = 0;
		else if( iLv >= define.GROWN_LV )
			iIdx = 1;
		
		pBaby.SetParent( m_tDummy[ iIdx ].transform );
        pBaby.SetLocalPosition( Vector3.zero );
        pBaby.SetLocalRotation( Quaternion.identity );
        pBaby.SetLocalScale( Vector3.one );
        pBaby.SetVisible( true );
        Func.ChangeLayer( pBaby.GetContainer(), LayerMask.NameToLayer( "UI" ) );
		pBaby.PlayAni( define.eAni.IDLE_0, true, true );


		//////////////////////////////////////////////////
		// req
        WebNetExtend pWebNet = m_pFW.GetWebNet();

        req_contest_1_rank_list_u_s pReq = req_contest_1_rank_list_u_s.GetInstance();
        pReq.m_pAccount = Preference.GetAccountId();
        pReq.m_pPassword = Preference.GetAccountPw();
        // Offset 0 asks for the first page; its reply also triggers the scroll reset in OnRecv.
        pReq.m_iOffset = 0;

        pWebNet.Send_req_contest_1_rank_list_u_s( pReq );

        UiMgr.ins.SetVisible( eUI.NetWaitUI, true );
	}
	
	
	public override void OnClick( GameObject over )
	{
		if( over == m_pCloseBtn )
		{
			// Close hides this panel and sends the stadium scene UI back to the world scene, the
			// same as in the join panel.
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
	
	
	public override void OnRecv( byte bGroup, byte bMsg, protocol pRes )
	{
		if( bGroup != 1 )
			return;

		switch( bMsg )
		{
			case 115:
			{
				UiMgr.ins.SetVisible( eUI.NetWaitUI, false );

				// NetWaitUI is hidden whatever the result. Refresh reads the saved ContestRankList
				// rather than this reply's fields, and only the offset is read from the reply
				// here.
				res_contest_1_rank_list_s_u res = pRes as res_contest_1_rank_list_s_u;
				
				if( (int)res.m_eRes == 0 )
				{
				    Refresh();

					if( res.m_iOffset == 0 )
						RefreshOriginalScrollViewPos();
				}

				// Cleared even on failure, so a failed page can be requested again from OnUpdate.
				m_IsRequesting = false;
			}
			break;
		}
	}
}
