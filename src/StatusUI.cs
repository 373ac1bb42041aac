/*
 * Shows the player's status panel. Init looks up each label, sprite and button under this object
 * by child name and picks two random numbers. UpdateContents fills the labels from the current
 * user, its baby profile and framework tables, then queues RefeshNutriGraph on the framework's
 * delay sequence. RefeshNutriGraph destroys whatever sits under the gauge dummy and builds a new
 * pentagon mesh whose five corners are the clamped nutrient ratios, tinted green or red. OnClick
 * closes the panel or copies the account string to the clipboard.
 */
using UnityEngine;
using System.Collections.Generic;

public class StatusUI : UI {

	UnityEngine.GameObject m_pCloseBtn;
	UISprite m_pHappyBar;
	UILabel m_pHappy;
	UILabel m_pPlayerAccount;
	UILabel m_pPlayerSerial;
	UILabel m_pPlayerName;
	UILabel m_pBabyConstell;
	UILabel m_pHealth;
	UILabel m_pTena;
	UILabel m_pCharm;
	UILabel m_pInt;
	UILabel m_pVs;
	UILabel m_pLv;
	UILabel m_pAverNutri;
	UILabel m_pMaxNutri;
	UILabel m_pContestGrad;
	/// <summary>
	/// Random prefix and suffix wrapped around the user serial. Unity's integer Random.Range
	/// excludes its upper bound, so each is 1000 to 9998, and both stay fixed from Init for the
	/// life of this panel.
	/// </summary>
	int m_iHead;
	int m_iTail;
	UnityEngine.GameObject m_pCopyBtn;

	public override void Init() {
		base.Init();

		m_pCloseBtn = Find.FindChildObject( gameObject, "CloseBtn" );
		UnityEngine.GameObject pObjHappyBar = Find.FindChildObject( gameObject, "HappyBar" );
		m_pHappyBar = Find.FindChildComponentSprite( pObjHappyBar, "Bar" );
		m_pHappy = Find.FindChildComponentLabel( gameObject, "Happy" );
		m_pPlayerAccount = Find.FindChildComponentLabel( gameObject, "PlayerAccount" );
		m_pPlayerSerial = Find.FindChildComponentLabel( gameObject, "PlayerSerial" );
		m_pPlayerName = Find.FindChildComponentLabel( gameObject, "PlayerName" );
		m_pBabyConstell = Find.FindChildComponentLabel( gameObject, "BabyConstell" );
		m_pHealth = Find.FindChildComponentLabel( gameObject, "Health" );
		m_pTena = Find.FindChildComponentLabel( gameObject, "Tena" );
		m_pCharm = Find.FindChildComponentLabel( gameObject, "Charm" );
		m_pInt = Find.FindChildComponentLabel( gameObject, "Int" );
		m_pVs = Find.FindChildComponentLabel( gameObject, "Vs" );
		m_pLv = Find.FindChildComponentLabel( gameObject, "Lv" );
		m_pContestGrad = Find.FindChildComponentLabel( gameObject, "ContestGrad" );
		m_pAverNutri = Find.FindChildComponentLabel( gameObject, "AverNutri" );
		m_pMaxNutri = Find.FindChildComponentLabel( gameObject, "MaxNutri" );

		m_iHead = Random.Range( 1000, 9999 );
		m_iTail = Random.Range( 1000, 9999 );

		m_pCopyBtn = Find.FindChildObject( gameObject, "CopyBtn" );
	}

	public override void ResetContents() {
		// A reset only re-activates the account label; every other field is refilled by
		// UpdateContents.
		m_pPlayerAccount.gameObject.SetActive( true );
	}

	public void RefeshNutriGraph()
	{
		UnityEngine.GameObject pGauageDummy = Find.FindChildObject( gameObject, "GauageDummy" );
		// Unity's Destroy takes effect at the end of the frame, so childCount does not shrink
		// during this loop and every old child is reached.
		for( int i=0; i<pGauageDummy.transform.childCount; ++i )
		{
			GameObject obj = pGauageDummy.transform.GetChild(i).gameObject;
			Destroy(obj);
		}


		User pMy = m_pFW.GetMy();
		BabyProfile bp = m_pFW.GetMy().GetBabyProfile();

		GameObject pPentagon = new GameObject("Pentagon");
		pPentagon.transform.parent = pGauageDummy.transform;
		pPentagon.transform.localPosition = Vector3.zero;
		pPentagon.transform.localRotation = Quaternion.identity;
		// The mesh is built on a unit radius, so this scale sets the pentagon's full size: a ratio
		// of 1.0 puts a corner about 94.5 units from the centre.
		pPentagon.transform.localScale = Vector3.one * 94.50893f;
		Func.ChangeLayer( pPentagon, LayerMask.NameToLayer("UI") );

		//영양섭취도는 foods / max_foods로 각재료별 섭취도 구한다.
		//단 100%를 넘지 못하므로 100%를 초과하면 100%로 치환
		float maxNutri = m_pFW.GetMaxNutri(pMy.GetLv());
		List<float> tNutri = new List<float>();
		// Example: protein 90 with maxNutri 60 gives 1.5, clamped to 1.0 below; protein 30 gives
		// 0.5.
		float fNutri_0 = bp.m_fNutri[(int)define.eNutri.NUTRI_PROTEIN] / maxNutri;
		float fNutri_1 = bp.m_fNutri[(int)define.eNutri.NUTRI_FAT] / maxNutri;
		float fNutri_2 = bp.m_fNutri[(int)define.eNutri.NUTRI_CARBO] / maxNutri;
		float fNutri_3 = bp.m_fNutri[(int)define.eNutri.NUTRI_VITAMIN] / maxNutri;
		float fNutri_4 = bp.m_fNutri[(int)define.eNutri.NUTRI_MINERAL] / maxNutri;

		if( fNutri_0 > 1.0f ) fNutri_0 = 1.0f;
		if( fNutri_1 > 1.0f ) fNutri_1 = 1.0f;
		if( fNutri_2 > 1.0f ) fNutri_2 = 1.0f;
		if( fNutri_3 > 1.0f ) fNutri_3 = 1.0f;
		if( fNutri_4 > 1.0f ) fNutri_4 = 1.0f;

		// Insertion order fixes which corner each nutrient takes: protein at vertex 0 (straight
		// up), then fat, vitamin, mineral, and carbohydrate last at vertex 4, unlike the enum
		// order.
		tNutri.Add(fNutri_0);
		tNutri.Add(fNutri_1);
		tNutri.Add(fNutri_3);
		tNutri.Add(fNutri_4);
		tNutri.Add(fNutri_2);

		MeshFilter meshFilter = (MeshFilter) pPentagon.AddComponent(typeof(MeshFilter));
		meshFilter.mesh = CreatePentagonMesh(tNutri);

		MeshRenderer renderer = pPentagon.AddComponent(typeof (MeshRenderer)) as MeshRenderer;
		renderer.material.shader = Shader.Find("JustRenderOverUI");

		Texture2D tex = new Texture2D(1, 1);
		tex.SetPixel(0, 0, Color.white);
		tex.Apply();

		renderer.material.mainTexture = tex;

		Color c = Color.green;
		// Red marks any nutrient at or under 20% of the maximum, e.g. vitamin 10 of 60 is about
		// 0.17; either colour is then drawn at alpha 0.5.
		if( fNutri_0 <= 0.2f || fNutri_1 <= 0.2f || fNutri_3 <= 0.2f || fNutri_4 <= 0.2f || fNutri_2 <= 0.2f) c = Color.red;
		c.a = 0.5f;

		renderer.material.SetColor("_MainColor",c);
	}

	/// <summary>
	/// Corner i points along Vector3.up rotated 72*i degrees about the z axis and is scaled by
	/// tNutri[i], while its uv uses the unscaled direction, so uv runs from -1 to 1. Example:
	/// tNutri[0] = 0.5 puts vertex 0 at (0, 0.5, 0).
	/// </summary>
	private Mesh CreatePentagonMesh(List<float> tNutri)
	{
		Mesh mesh = new Mesh();
		mesh.name = "ScriptedMesh";
		
		Vector3[] vertices = new Vector3[6];
		Vector2[] uv = new Vector2[6];
		
		float fCross = 72.0f;
		
		for (int i = 0; i < 5; ++i)
		{
			Quaternion quat = Quaternion.AngleAxis(fCross * i, Vector3.forward);
			Vector3 v = quat * Vector3.up;
			
			vertices[i] = v * tNutri[i];
			uv[i] = (Vector2)v;
		}
		
		mesh.vertices = vertices;
		mesh.uv = uv;
		// Fan of five triangles from the centre (vertex 5, left at zero); tNutri must have five
		// entries.
		mesh.triangles = new int[] {5, 0, 1, 5, 1, 2, 5, 2, 3, 5, 3, 4, 5, 4, 0};
		
		mesh.RecalculateNormals();
		
		return mesh;
	}

	protected override void OnUpdate( float dt ) {
		
	}
	
	protected override void OnPostRender() {
	}

	public override void UpdateContents() {
		base.UpdateContents();

		User pMy = m_pFW.GetMy();
		Text pText = m_pFW.GetText();
		BabyProfile pBP = pMy.GetBabyProfile();

		// Happiness is read as a 0 to 100 percentage: 75 shows as "75%" and fills the bar to 0.75.
		m_pHappy.text = m_pFW.GetMy().GetBabyProfile().m_iHappy.ToString() + "%";
		m_pHappyBar.fillAmount = m_pFW.GetMy().GetBabyProfile().m_iHappy / 100.0f;
		m_pPlayerAccount.text = pMy.GetRandomAccount();
		m_pPlayerName.text = pMy.GetNickName();
		// Example: head 1234, serial 567, tail 8901 gives "(1234_567_8901)".
		m_pPlayerSerial.text = "(" + m_iHead + "_" + pMy.GetUserSerial() + "_" + m_iTail + ")";

		ConstellTable pTable = m_pFW.GetSave(define.eSave.CONSTELLATION) as ConstellTable;
		ConstellTable.Profile pProfile = pTable.GetProfile(pBP.m_iConstellCode);
		m_pBabyConstell.text = pProfile.name;
		m_pHealth.text = Func.GetCommaNumber(pBP.m_iStat[(int)define.eStat.STAT_HEALTH]);
		m_pInt.text = Func.GetCommaNumber(pBP.m_iStat[(int)define.eStat.STAT_INT]);
		m_pTena.text = Func.GetCommaNumber(pBP.m_iStat[(int)define.eStat.STAT_TENA]);
		m_pCharm.text = Func.GetCommaNumber(pBP.m_iStat[(int)define.eStat.STAT_CHARM]);
		m_pVs.text = pMy.GetShowOffWin().ToString() + pText.m_Text.WIN + " " + pMy.GetShowOffLose() + pText.m_Text.LOSE;
		m_pLv.text = pMy.GetLv().ToString();


		// A grade other than these three leaves the label with its previous text.
		switch( m_pFW.GetContestGrade( pMy.GetLv() ) )
		{
		case define.eContestGrade.CS_GRADE_1: m_pContestGrad.text = pText.m_Text.CONTEST_GRADE_1; break;
		case define.eContestGrade.CS_GRADE_2: m_pContestGrad.text = pText.m_Text.CONTEST_GRADE_2; break;
		case define.eContestGrade.CS_GRADE_3: m_pContestGrad.text = pText.m_Text.CONTEST_GRADE_3; break;
		}

		int maxNutri = m_pFW.GetMaxNutri(pMy.GetLv());
		float foods = pBP.GetSumNutris();
		// Sum of the five nutrients divided by five, as a share of the level maximum. Unlike the
		// graph it is not clamped, and the int cast truncates. Example: sum 150 with maxNutri 60
		// gives 30/60 = 0.5, shown as "50%".
		float averageNutri = foods / 5.0f;
		averageNutri = averageNutri / maxNutri;

		m_pAverNutri.text = ((int)(averageNutri*100)).ToString() + "%";
		m_pMaxNutri.text = Func.GetCommaNumber(maxNutri);

		// The wait overlay shown here is hidden only inside the delayed callback, so it stays up
		// until the graph has been rebuilt.
		UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
		// 먹어서 오각그래프 바뀌었을때
		DelaySequence pDelaySeq = m_pFW.GetDelaySequence();
		pDelaySeq.Add(0, 0.5f, null, null, () =>
		   {
				RefeshNutriGraph();
				UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
			}
		);
	}

	public override void OnClick( UnityEngine.GameObject over ) {
		User pMy = m_pFW.GetMy();
		if( over == m_pCloseBtn ) {
			SetVisible( false );
		} else if ( over == m_pCopyBtn ) {
			UniClipboard.SetText( pMy.GetRandomAccount() );
		}
	}

	public override void OnRecv( byte bGroup, byte bMsg, protocol pRes ) {
		if( bGroup == (byte)define.eGroup.GAME ) {
			switch( bMsg ) {
			case 0: // no such reply exists
				UiMgr.ins.SetVisible( eUI.NetWaitUI, false );
				break;
			}
		}
	}

	protected override void OnVisible( bool Is ) {
		if( Is ) {
			UITransformAnimation pUITransformAnimation = gameObject.GetComponentInChildren<UITransformAnimation>();
			pUITransformAnimation.enabled = true;
		}
	}
}
