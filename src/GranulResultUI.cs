/*
 * Shows the result screen after a baby's need is cared for: stat gains, reward item and coin, the
 * time to the next heart, and a pentagon graph of five nutrients before and after. A caller stores
 * the figures through SetInfo, then calls UpdateContents, which fills the labels at once. It then
 * queues a half-second delayed step that rebuilds the graph meshes and the nutrient averages while
 * the wait overlay is up. In friend or school-member visit mode only the increments and coin are
 * shown, and the profile and level come from the visit save data. Pressing the get button hides
 * the screen and then runs the optional callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GranulResultUI : UI
{
	/// <summary>
	/// Optional; OnClick runs it only after the screen has been hidden.
	/// </summary>
	private Callback_OnClick		m_pOnClick	= null;
	private GameObject				m_pGetBtn	= null;

	private UILabel					m_pHealth	= null;
	private UILabel					m_pTena		= null;
	private UILabel					m_pCharm	= null;
	private UILabel					m_pInt		= null;
	private UILabel					m_pHappy	= null;
	private UILabel					m_pNextHT	= null;
	private UILabel					m_pExp		= null;

	/// <summary>
	/// Reward slots found in Init as e_1, e_2, ... in order; eRewardIndex addresses them, so slot 0
	/// is the item and slot 1 the coin.
	/// </summary>
	private List<GameObject>		m_tReward	= new List<GameObject>();
	private enum eRewardIndex { ITEM, COIN }

	private UILabel					m_pCurrAver	= null;
	private UILabel					m_pNextAver	= null;
	private UILabel					m_pMaxAver	= null;

	private GameObject				m_pNutriDummy = null;
	/// <summary>
	/// ResetContents sets this to -1; UpdateContents hides the item slot whenever the ItemTable
	/// lookup for this code returns null.
	/// </summary>
	private int						m_iRewardItemCode	= -1;
	/// <summary>
	/// Nutrient values before the growth step, indexed by Framework.eNutri; both the green graph
	/// and the current average read them.
	/// </summary>
	private float[]					m_fPrevNutri = new float[5];

	private int						m_iIncHappy	= 0;
	private int						m_iIncExp	= 0;
	private int						m_iIncHealth= 0;
	private int						m_iIncInt	= 0;
	private int						m_iIncCharm	= 0;
	private int						m_iIncTena	= 0;

	private int						m_iRewardItemCount	= 0;

	private UITable					m_pTable	= null;

	private int						m_iRewardCoin		= 0;

	/// <summary>
	/// NUM_OF_NEED serves as the "no data yet" marker, so UpdateContents does nothing until SetInfo
	/// has stored a real need.
	/// </summary>
	private define.eNeed			m_eNeed			= define.eNeed.NUM_OF_NEED;

	public override void	Init()
	{
		base.Init();
		
		m_pGetBtn		= Find.FindChildObject( gameObject, "GetBtn" );

		m_pHappy		= Find.FindChildComponentLabel( gameObject, "Happy" );
		m_pNextHT		= Find.FindChildComponentLabel( gameObject, "NextHT" );
		m_pExp			= Find.FindChildComponentLabel( gameObject, "Exp" );

		m_pHealth		= Find.FindChildComponentLabel( gameObject, "Health" );
		m_pTena			= Find.FindChildComponentLabel( gameObject, "Tena" );
		m_pCharm		= Find.FindChildComponentLabel( gameObject, "Charm" );
		m_pInt			= Find.FindChildComponentLabel( gameObject, "Int" );

		m_pNutriDummy	= Find.FindChildObject( gameObject, "GauageDummy" );
		m_pCurrAver		= Find.FindChildComponentLabel( gameObject, "CurrAver" );
		m_pNextAver		= Find.FindChildComponentLabel( gameObject, "NextAver" );
		m_pMaxAver		= Find.FindChildComponentLabel( gameObject, "MaxAver" );

		GameObject pRewardLayer = Find.FindChildObject( gameObject, "RewardLayer" );
		m_pTable		= Find.FindChildComponentTable( pRewardLayer, "Table" );

		// Collects reward children named e_1, e_2, ... and stops at the first missing number, so
		// the list must have no gaps and needs at least two entries for the ITEM and COIN indices.
		int iIndex = 1;
		while( true )
		{
			GameObject	pReward	= Find.FindChildObject( pRewardLayer, "e_" + iIndex );
			if( null == pReward ) { break; }
			m_tReward.Add( pReward );

			++iIndex;
		}
	}
	public override void ResetContents()
	{
		// Brings back the empty state, so UpdateContents returns early until the next SetInfo.
		m_eNeed = define.eNeed.NUM_OF_NEED;
		m_iRewardItemCode = -1;
		m_iRewardItemCount	= 0;
		m_iRewardCoin		= 0;

		m_pCurrAver.text = "-";
		m_pNextAver.text = "-";
		m_pMaxAver.text = "-";
	}
	/// <summary>
	/// Only stores values and refreshes nothing; UpdateContents must be called afterwards to show
	/// them.
	/// </summary>
	public void SetInfo( define.eNeed e, int iIncHappy, int iIncExp, int iIncHealth, int iIncInt, int iIncCharm, int iIncTena, float fPrevCarbo, float fPrevFat, float fPrevProtein, float fPrevVitamin, float fPrevMineral, int iRewardItemCode, int iRewardItemCount, int iRewardCoin )
	{
		m_eNeed = e;
		m_iIncHappy = iIncHappy;
		m_iIncExp	= iIncExp;
		m_iIncHealth= iIncHealth;
		m_iIncInt	= iIncInt;
		m_iIncCharm	= iIncCharm;
		m_iIncTena	= iIncTena;
		m_fPrevNutri[(int)Framework.eNutri.CARBO]	= fPrevCarbo;
		m_fPrevNutri[(int)Framework.eNutri.FAT]		= fPrevFat;
		m_fPrevNutri[(int)Framework.eNutri.PROTEIN]	= fPrevProtein;
		m_fPrevNutri[(int)Framework.eNutri.VITAMIN]	= fPrevVitamin;
		m_fPrevNutri[(int)Framework.eNutri.MINERAL]	= fPrevMineral;
		m_iRewardItemCode = iRewardItemCode;
		m_iRewardItemCount = iRewardItemCount;
		m_iRewardCoin = iRewardCoin;
	}
	public void		SetOnClick( Callback_OnClick pCallback )
	{
		m_pOnClick = pCallback;
	}
	void RefeshNutriGraph()
	{
	#region prepare building this graph
		GameObject p = m_pNutriDummy;
		// Clears the previous two graphs; Unity's Destroy is deferred to the end of the frame, so
		// the child count stays stable while this loop runs.
		for( int i = 0; i < p.transform.childCount; ++i )
		{
			GameObject pChild = p.transform.GetChild( i ).gameObject;
			UnityEngine.Object.Destroy( pChild );
		}
		User pUser = m_pFW.GetMy();
		BabyProfile pProfile = null;
		// Picks the profile whose current nutrients form the "after" graph: the visited friend's,
		// the visited school member's, or the player's own.
		if( m_pFW.IsFriendVisitMode() )
		{
			pProfile = m_pFW.GetFriendVisit().GetBabyProfile();
		}
		else if (m_pFW.IsSchoolMemberVisitMode()) {
			pProfile = m_pFW.GetSchoolMemberVisit().GetBabyProfile();
		}
		else
		{
			pProfile = pUser.GetBabyProfile();
		}
	#endregion
	#region build current graph
		GameObject pCurrent = new GameObject( "Current" );
		{
			pCurrent.transform.parent = p.transform;
			pCurrent.transform.localPosition = Vector3.zero;
			pCurrent.transform.localRotation = Quaternion.identity;
			// Both graphs use the same scale and parent, so their axes line up and the overlap can
			// be compared.
			pCurrent.transform.localScale = Vector3.one * 94.50893f;

			Func.ChangeLayer( pCurrent, LayerMask.NameToLayer("UI") );

			// The divisor comes from the local user's level in every mode, and it turns raw
			// nutrient values into 0..1 radii.
			float fMaxNutri = m_pFW.GetMaxNutri( pUser.GetLv() );

			List<float> tNutri = new List<float>();
			float f = m_fPrevNutri[(int)Framework.eNutri.CARBO]/ fMaxNutri;
			float f2 = m_fPrevNutri[(int)Framework.eNutri.FAT]/ fMaxNutri;
			float f3 = m_fPrevNutri[(int)Framework.eNutri.PROTEIN]/ fMaxNutri;

			float f4 = m_fPrevNutri[(int)Framework.eNutri.MINERAL]/ fMaxNutri;
			float f5 = m_fPrevNutri[(int)Framework.eNutri.VITAMIN]/ fMaxNutri;

			// Caps each ratio at 1 so no vertex goes past the full pentagon; for example 150 carbo
			// with a max of 100 gives 1.5, drawn as 1.0.
			if( f >1.0f ) f = 1.0f; if( f2 >1.0f ) f2 = 1.0f; if( f3 >1.0f ) f3 = 1.0f; if( f4 >1.0f ) f4 = 1.0f; if( f5 >1.0f ) f5 = 1.0f;

			// The order carbo, fat, mineral, vitamin, protein sets which pentagon vertex each
			// nutrient takes; the "Next" graph uses the same order.
			tNutri.Add( f );
			tNutri.Add( f2 );
			tNutri.Add( f4 );
			tNutri.Add( f5 );
			tNutri.Add( f3 );

			MeshFilter pFilter = (MeshFilter)pCurrent.AddComponent( typeof(MeshFilter) );
			pFilter.mesh = CreatePentagonMesh( tNutri );

			var pRenderer = pCurrent.AddComponent(typeof(MeshRenderer)) as MeshRenderer;
			{
				pRenderer.material.shader = Shader.Find("JustRenderOverUI");
				
				// A 1x1 white texture leaves the _MainColor tint to decide the color; half alpha
				// keeps the green and red graphs visible where they overlap.
				Texture2D pTexture = new Texture2D( 1, 1 );
				pTexture.SetPixel( 0, 0, Color.white );
				pTexture.Apply();
			
				pRenderer.material.mainTexture = pTexture;
			
				Color color = Color.green;
				color.a = 0.5f;
				pRenderer.material.SetColor( "_MainColor", color );
			}
		}
		#endregion

	#region build after growth Nutrition
		//*** build after growth Nutrition
		GameObject pNext = new GameObject( "Next" );
		{
			pNext.transform.parent = p.transform;
			pNext.transform.localPosition = Vector3.zero;
			pNext.transform.localRotation = Quaternion.identity;
			pNext.transform.localScale = Vector3.one * 94.50893f;

			Func.ChangeLayer( pNext, LayerMask.NameToLayer("UI") );

			float fMaxNutri = m_pFW.GetMaxNutri( pUser.GetLv() );

			List<float> tNutri = new List<float>();
			float f = pProfile.m_fNutri[(int)Framework.eNutri.CARBO]/ fMaxNutri;
			float f2 = pProfile.m_fNutri[(int)Framework.eNutri.FAT]/ fMaxNutri;
			float f3 = pProfile.m_fNutri[(int)Framework.eNutri.PROTEIN]/ fMaxNutri;

			float f4 = pProfile.m_fNutri[(int)Framework.eNutri.MINERAL]/ fMaxNutri;
			float f5 = pProfile.m_fNutri[(int)Framework.eNutri.VITAMIN]/ fMaxNutri;

			float fPrev = m_fPrevNutri[(int)Framework.eNutri.CARBO]/fMaxNutri;
			float fPre22 = m_fPrevNutri[(int)Framework.eNutri.FAT]/fMaxNutri;
			float fPre33 = m_fPrevNutri[(int)Framework.eNutri.PROTEIN]/fMaxNutri;
			float fPre44 = m_fPrevNutri[(int)Framework.eNutri.MINERAL]/fMaxNutri;
			float fPre55 = m_fPrevNutri[(int)Framework.eNutri.VITAMIN]/fMaxNutri;

			// Raises each "after" ratio to at least its "before" ratio, so the red graph never
			// falls inside the green one on any axis; for example current 40, before 60, max 100
			// gives 0.6, not 0.4.
			if( f < fPrev ) f = fPrev; if( f2 < fPre22 ) f2 = fPre22; if( f3 < fPre33 ) f3 = fPre33; if( f4 < fPre44) f4 = fPre44; if( f5 < fPre55 ) f5=fPre55;
			if( f >1.0f ) f = 1.0f; if( f2 >1.0f ) f2 = 1.0f; if( f3 >1.0f ) f3 = 1.0f; if( f4 >1.0f ) f4 = 1.0f; if( f5 >1.0f ) f5 = 1.0f;

			tNutri.Add( f );
			tNutri.Add( f2 );
			tNutri.Add( f4 );
			tNutri.Add( f5 );
			tNutri.Add( f3 );

			MeshFilter pFilter = (MeshFilter)pNext.AddComponent( typeof(MeshFilter) );
			pFilter.mesh = CreatePentagonMesh( tNutri );

			var pRenderer = pNext.AddComponent(typeof(MeshRenderer)) as MeshRenderer;
			{
				pRenderer.material.shader = Shader.Find("JustRenderOverUI");
				
				Texture2D pTexture = new Texture2D( 1, 1 );
				pTexture.SetPixel( 0, 0, Color.white );
				pTexture.Apply();
			
				pRenderer.material.mainTexture = pTexture;
			
				Color color = Color.red;
				color.a = 0.5f;
				pRenderer.material.SetColor( "_MainColor", color );
			}
		}
	#endregion
	}

	//    0
	// 4     1
	//  3  2
	Mesh CreatePentagonMesh( List<float> tNutri )
	{
        // Builds a flat five-point star of radii: vertex i sits 72*i degrees around the z axis
        // from up and is scaled by tNutri[i], so tNutri must hold at least five values.
        Mesh m = new Mesh();
        m.name = "ScriptedMesh";
        Vector3[] vertices = new Vector3[ 6 ];
        Vector2[] uv = new Vector2[ 6 ];

		float fAngle = 72.0f;

		for( int i = 0; i < 5; i++ )
		{
			Quaternion q = Quaternion.AngleAxis( fAngle * i, Vector3.forward );
			Vector3 v = q * Vector3.up;

			vertices[i] = v * tNutri[i];
			// UVs take the unscaled direction, so they don't shrink with the value.
			uv[i] = v;
		}

        m.vertices = vertices;
        m.uv = uv;
        // A fan from the centre (vertex 5, left at zero) covers the pentagon with five triangles.
        m.triangles = new int[] { 5, 0, 1,  5, 1, 2,  5, 2, 3,  5, 3, 4,  5, 4, 0 };
        m.RecalculateNormals();

		return m;
	}
    protected override void OnUpdate(float dt)
	{
	}
    protected override void OnPostRender()
	{
	}

	public override void	UpdateContents()
	{
		base.UpdateContents();

		// Returns without changes until SetInfo has supplied a need.
		if( define.eNeed.NUM_OF_NEED == m_eNeed ) { return; }
		Text pText = m_pFW.GetText();

		if( m_pFW.IsFriendVisitMode() || m_pFW.IsSchoolMemberVisitMode() )
		{
			// Level of the visited player, used only for the max-average label.
			int iLv = 1;
			if( m_pFW.IsFriendVisitMode() )
			{
				FriendVisit pVisit = m_pFW.GetSave(define.eSave.FRIEND_VISIT) as FriendVisit;
				Friend pFriend = m_pFW.GetMy().GetFriendFromUserSerial( pVisit.GetUserSerial() );
				iLv = pFriend.m_bLv;
			}
			else
			{
				SchoolMemberVisit pVisit = m_pFW.GetSave(define.eSave.SCHOOL_MEMBER_VISIT) as SchoolMemberVisit;
				SchoolMemberList pList = m_pFW.GetSave(define.eSave.SCHOOL_MEMBER_LIST) as SchoolMemberList;
				SchoolMember pMember = pList.GetFromUserSerial( pVisit.GetUserSerial() );
				iLv = pMember.m_bLv;
			}

			// Visit mode shows no happiness, heart time or exp, and gives each stat only as a "+n"
			// increment.
			m_pHappy.text = "-";
			m_pNextHT.text = "-";
			m_pExp.text = "-";
			m_pHealth.text = "+" + m_iIncHealth;
			m_pInt.text = "+" + m_iIncInt;
			m_pCharm.text = "+" + m_iIncCharm;
			m_pTena.text = "+" + m_iIncTena;

			//	보상, 경험치증가
			m_tReward[(int)eRewardIndex.ITEM].SetActive( false );

			GameObject pRewardCoin = m_tReward[(int)eRewardIndex.COIN];
			pRewardCoin.SetActive( true );

			UILabel pCoin = Find.FindChildComponentLabel( pRewardCoin, "Coin" );
			pCoin.text = Func.GetCommaNumber( m_iRewardCoin );

			m_pCurrAver.text = "-";
			m_pNextAver.text = "-";
			m_pMaxAver.text = "-";

			// The wait overlay stays up until the delayed step below finishes and hides it.
			UiMgr.ins.SetVisible( eUI.NetWaitUI, true );
			m_pFW.GetDelaySequence().Add( 0, 0.5f, null, null, delegate() {
				
				RefeshNutriGraph();

				// GetMaxNutri returns a float elsewhere here; assigning it to an int implies this
				// overload returns an integer.
				int iMaxAver = m_pFW.GetMaxNutri( iLv );
				m_pMaxAver.text = iMaxAver.ToString();
				
				int iAver = (int)GetCurrNutriAver();
				int iAver2 = (int)GetNextNutriAver();
				// Only a MEAL need shows a different "next" average; for other needs both labels
				// show the current average.
				if( define.eNeed.MEAL == m_eNeed )
				{
					m_pCurrAver.text = iAver.ToString();
					m_pNextAver.text = iAver2.ToString();
				}
				else
				{
					iAver2 = iAver;
					m_pCurrAver.text = iAver.ToString();
					m_pNextAver.text = iAver2.ToString();
				}

				UiMgr.ins.SetVisible( eUI.NetWaitUI, false );
			});

			return;
		}

		User pUser = m_pFW.GetMy();
		BabyProfile pProfile2 = pUser.GetBabyProfile();

		//	행복도, 다음행복도까지시간
		m_pHappy.text = pProfile2.m_iHappy.ToString() + "(+"+ m_iIncHappy +")";

		NeedTimeTable pTable = m_pFW.GetSave(define.eSave.NEEDTIME) as NeedTimeTable;
		NeedTimeTable.Profile pNT = pTable.GetProfile( m_eNeed, m_pFW.GetBabyAgeFromLv( pUser.GetLv() ) );
		// Seconds to the next heart = this need's stored heart time plus the fever value of the
		// NeedTimeTable entry for the need and baby age.
		int iSec = pProfile2.m_iAddHeartTime[(int)m_eNeed] + pNT.fever;
		m_pNextHT.text = Func.GetDayHourMinSecFromSec_Max2( iSec, pText.m_Text.DAY, pText.m_Text.HOUR, pText.m_Text.MINUTE, pText.m_Text.SECOND );

		m_pExp.text = "+" + m_iIncExp;

		//	체력, 지혜, 감성, 센스
		int iHealth = pProfile2.m_iStat[(int)Framework.eStat.HEALTH];
		int iSense = pProfile2.m_iStat[(int)Framework.eStat.SENSE] ;
		int iEmotion = pProfile2.m_iStat[(int)Framework.eStat.EMOTION];
		int iCity = pProfile2.m_iStat[(int)Framework.eStat.CITY];
		// Label-to-stat mapping: Int shows SENSE, Tena shows CITY, Charm shows EMOTION.
		m_pHealth.text = Func.GetCommaNumber(iHealth) + "(+"+ m_iIncHealth +")";
		m_pInt.text= Func.GetCommaNumber(iSense) + "(+"+ m_iIncInt +")";
		m_pTena.text= Func.GetCommaNumber(iCity) + "(+"+ m_iIncTena +")";
		m_pCharm.text= Func.GetCommaNumber(iEmotion) + "(+"+ m_iIncCharm +")";
		
		//	보상, 경험치증가
		ItemTable pTableItem = m_pFW.GetSave( define.eSave.ITEM ) as ItemTable;
		ItemTable.Profile pProfile = pTableItem.GetProfile( m_iRewardItemCode );
		if( null == pProfile )
		{
			GameObject pRewardItem = m_tReward[(int)eRewardIndex.ITEM];
			pRewardItem.SetActive( false );
		}
		else
		{
			GameObject pRewardItem = m_tReward[(int)eRewardIndex.ITEM];
			pRewardItem.SetActive( true );
			
			UISprite pItemIcon = Find.FindChildComponentSprite( pRewardItem, "ItemIcon" );

			UIAtlas pAtlas = m_pFW.GetAtlasFromItemIconName( pProfile.icon );
			if( null == pAtlas )
			{
				// With no atlas for the icon name, the sprite falls back to "i0" on whatever atlas
				// the sprite already has.
				pItemIcon.spriteName = "i0";
			}
			else
			{
				pItemIcon.atlas = pAtlas;
				pItemIcon.spriteName = pProfile.icon;
			}

			UILabel pItemName = Find.FindChildComponentLabel( pRewardItem, "ItemCount" );
			pItemName.text = m_iRewardItemCount.ToString();
		}
		
		GameObject pRewardCoin2 = m_tReward[(int)eRewardIndex.COIN];	pRewardCoin2.SetActive( true );
		UILabel pCoin2 = Find.FindChildComponentLabel( pRewardCoin2, "Coin" );	pCoin2.text = Func.GetCommaNumber( m_iRewardCoin );

		// Asks the table to lay out again, since the item slot may have just been shown or hidden.
		m_pTable.repositionNow = true;

		// Averages show "-" for the half-second before the delayed step fills them.
		m_pCurrAver.text = "-";
		m_pNextAver.text = "-";
		m_pMaxAver.text = "-";

		UiMgr.ins.SetVisible( eUI.NetWaitUI, true );
		m_pFW.GetDelaySequence().Add( 0, 0.5f, null, null, delegate() {

			RefeshNutriGraph();

			int iMaxAver = m_pFW.GetMaxNutri( pUser.GetLv() );
			m_pMaxAver.text = iMaxAver.ToString();

			int iAver = (int)GetCurrNutriAver();
			int iAver2 = (int)GetNextNutriAver();
			if( define.eNeed.MEAL == m_eNeed )
			{
				m_pCurrAver.text = iAver.ToString();
				m_pNextAver.text = iAver2.ToString();
			}
			else
			{
				iAver2 = iAver;
				m_pCurrAver.text = iAver.ToString();
				m_pNextAver.text = iAver2.ToString();
			}

			UiMgr.ins.SetVisible( eUI.NetWaitUI, false );
		});
	}

	/// <summary>
	/// Plain mean of the five "before" values; for example 10, 20, 30, 40, 50 gives 30, and the
	/// callers cut off the fraction when casting to int.
	/// </summary>
	float GetCurrNutriAver()
	{
		float fAver = 0.0f;
		for( int i = 0; i < m_fPrevNutri.Length; i++ )
		{
			fAver += m_fPrevNutri[ (int)i ];
		}

		fAver /= m_fPrevNutri.Length;

		return fAver;
	}
	/// <summary>
	/// Uses the same mode choice as the graph, but reads the visit profiles through GetSave; it
	/// averages over the whole m_fNutri array.
	/// </summary>
	float GetNextNutriAver()
	{
		BabyProfile pProfile = null;
		if( m_pFW.IsFriendVisitMode() )
		{
			FriendVisit pVisit = m_pFW.GetSave(define.eSave.FRIEND_VISIT) as FriendVisit;
			pProfile = pVisit.GetBabyProfile();
		}
		else if( m_pFW.IsSchoolMemberVisitMode() )
		{
			SchoolMemberVisit pVisit = m_pFW.GetSave(define.eSave.SCHOOL_MEMBER_VISIT) as SchoolMemberVisit;
			pProfile = pVisit.GetBabyProfile();
		}
		else
		{
			User pUser = m_pFW.GetMy();
			pProfile = pUser.GetBabyProfile();
		}

		float fAver = 0.0f;
		for( int i = 0; i < pProfile.m_fNutri.Length; i++ )
		{
			fAver += pProfile.m_fNutri[ (int)i ];
		}

		fAver /= pProfile.m_fNutri.Length;
		return fAver;
	}

    public override void OnClick(GameObject over)
	{
		if( m_pGetBtn == over )
		{
			// Hides first, so a callback that opens another screen runs after this one is gone.
			SetVisible( false );

			if( null != m_pOnClick )
			{
				m_pOnClick();
			}
		}
	}
	public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
	{
		if( bGroup == 1 )
		{
		}
	}

	/// <summary>
	/// Turns on the first UITransformAnimation in the children each time the screen is shown; one
	/// must exist.
	/// </summary>
	protected override void OnVisible( bool Is )
	{
		if( Is )
		{
			UITransformAnimation pAni = base.gameObject.GetComponentInChildren<UITransformAnimation>();
			pAni.enabled = true;
		}
	}

	public delegate void Callback_OnClick();
}
