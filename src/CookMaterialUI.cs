/*
 * Drives the cooking-materials screen. Init collects slots named e_1, e_2 and so on, and
 * SetCookItemIndex stores the recipe and prop before a refresh. UpdateContents then fills each
 * empty slot with an owned material grade and gates the cook button on inventory counts. It also
 * shows icons, names, the title, nutrition averages and a level-limit label, and queues a rebuild
 * of the two pentagon nutrition graphs. OnClick closes the screen, cycles material grades through
 * the left and right arrows (which refresh the screen), or validates and sends the cook request.
 * OnRecv hides the wait indicator and closes the screen once the reply arrives.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CookMaterialUI : UI
{
    /// <summary>
    /// Per-slot widgets plus the selection made for that slot; slot order in the list matches the
    /// recipe's material position.
    /// </summary>
    private class SlotElem
    {
        public GameObject m_pContainer;
        public UISprite m_pIcon;
        public UILabel m_pCount;
        public UILabel m_pName;
        public GameObject m_pLeftBtn;
        public GameObject m_pRightBtn;
        /// <summary>
        /// Cook item index of the recipe material for this slot; the grade arrows search its
        /// variants.
        /// </summary>
        public int   m_iMatIndex = -1;
        /// <summary>
        /// Chosen inventory item code; -1 means unchosen, and UpdateContents only auto-fills slots
        /// still at -1, so an arrow choice survives later refreshes.
        /// </summary>
        public int m_iItemCode = -1;
    }
    
    

    private List<SlotElem> m_tSlot = new List<SlotElem>();
    private GameObject m_pCloseBtn;
    private GameObject m_pCookBtn;
    private UILabel m_pMainTitle;
    private UILabel m_pCurrAver;
    private UILabel m_pNextAver;
    private UILabel mLimitLabel;
    /// <summary>
    /// Prop the cook request targets; set by SetCookItemIndex and reset to NUM_OF_PROP by
    /// ResetContents.
    /// </summary>
    private define.eProp m_eProp = define.eProp.NUM_OF_PROP;
    /// <summary>
    /// Recipe key used by both UpdateContents and the cook click; -1 after ResetContents.
    /// </summary>
    private int m_iCookItemIndex = -1;
    
    /// <summary>
    /// Binds the fixed widgets and builds the slot list once.
    /// </summary>
    public override void Init()
    {
        base.Init();

        m_pCloseBtn = Find.FindChildObject(gameObject, "CloseBtn");
        m_pCookBtn = Find.FindChildObject(gameObject, "CookBtn");
        m_pMainTitle = Find.FindChildComponentLabel(gameObject, "MainTitle");
        m_pCurrAver = Find.FindChildComponentLabel(gameObject, "CurrAver");
        m_pNextAver = Find.FindChildComponentLabel(gameObject, "NextAver");
        mLimitLabel = Find.FindChildComponentLabel(gameObject, "LimitLabel");

        GameObject pMaterials = Find.FindChildObject(gameObject, "Materials");
        // Slots are numbered from 1 and discovered until the first missing number, so e_1, e_2,
        // e_4 yields only two slots.
        int iSlotOrder = 1;
        while (true)
        {
            GameObject pSlot = Find.FindChildObject(pMaterials, "e_" + iSlotOrder);
            if (null == pSlot)
                break;
            SlotElem pSlotElem = new SlotElem();
            pSlotElem.m_pContainer = pSlot;
            pSlotElem.m_pCount = Find.FindChildComponentLabel(pSlot, "Count");
            pSlotElem.m_pIcon = Find.FindChildComponentSprite(pSlot, "Icon");
            pSlotElem.m_pLeftBtn = Find.FindChildObject(pSlot, "LeftBtn");
            pSlotElem.m_pRightBtn = Find.FindChildObject(pSlot, "RightBtn");
            pSlotElem.m_pName = Find.FindChildComponentLabel(pSlot, "Name");

            m_tSlot.Add(pSlotElem);
            iSlotOrder++;
        }
    }


    /// <summary>
    /// Clears the selection so the next UpdateContents picks materials afresh for a newly chosen
    /// recipe.
    /// </summary>
    public override void ResetContents()
    {
        m_eProp = define.eProp.NUM_OF_PROP;
        m_iCookItemIndex = -1;

        foreach(SlotElem pElem in m_tSlot)
        {
            pElem.m_iMatIndex = -1;
            pElem.m_iItemCode = -1;
        }        
    }

    /// <summary>
    /// Rebuilds the whole screen from the current recipe, the user's inventory and the baby's
    /// nutrition.
    /// </summary>
    public override void UpdateContents()
    {
        base.UpdateContents();
        User pUser = m_pFW.GetMy();
        BabyProfile pBabyProfile = pUser.GetBabyProfile();
        CookRecipeTable pCookRecipeTable = m_pFW.GetSave(define.eSave.COOK_RECIPE) as CookRecipeTable;
        CookRecipeTable.Profile pMyRecipePf = pCookRecipeTable.GetProfile(m_iCookItemIndex);

        // With no recipe, only the cook button is disabled (both visual state and click collider)
        // and the rest of the screen is left untouched.
        if(pMyRecipePf == null)
        {
            Find.FindChildObject(m_pCookBtn, "Active").SetActive(false);
            Find.FindChildObject(m_pCookBtn, "DeActive").SetActive(true);
            m_pCookBtn.GetComponent<Collider>().enabled = false;

            return;
        }

        //재료코드 초기화.
        CookItemTable pCookItemTable = m_pFW.GetSave(define.eSave.COOK_ITEM) as CookItemTable;
        for (int i = 0; i < m_tSlot.Count; i++)
        {
            SlotElem pElem = m_tSlot[i];
            // Keeps slots already chosen, including a grade picked with the arrows, which then
            // calls back into this method.
            if (pElem.m_iItemCode != -1)
                continue;

            int iMaterialIndex = pMyRecipePf.GetMaterial(i);
            // First choice is the lowest grade owned in the full required amount; for a need of 3
            // with grade 0 owning 1 and grade 1 owning 4, grade 1 is picked.
            int iItemCode = GetOwnMaterialItem(iMaterialIndex, pMyRecipePf.GetMaterialCount(i));
            if (iItemCode == -1)
            {
                // Otherwise falls back to the lowest grade owned at all, so the slot still shows
                // something even though cooking will be blocked below.
                iItemCode = GetOwnMaterialItem(iMaterialIndex, 1);
                if (iItemCode == -1)
                {
                    pElem.m_iMatIndex = -1;
                    pElem.m_iItemCode = -1;
                }
                else
                {
                    pElem.m_iMatIndex = iMaterialIndex;
                    pElem.m_iItemCode = iItemCode;
                }
            }
            else
            {
                pElem.m_iMatIndex = iMaterialIndex;
                pElem.m_iItemCode = iItemCode;
            }
        }        

        //user의 재료 가지고있는지 확인.
        Find.FindChildObject(m_pCookBtn, "Active").SetActive(true);
        Find.FindChildObject(m_pCookBtn, "DeActive").SetActive(false);
        m_pCookBtn.GetComponent<Collider>().enabled = true;
        // The button starts enabled and is disabled at the first slot whose owned count is below
        // the recipe's need for that position.
        for (int i = 0; i < m_tSlot.Count; i++)
        {
            int iItemCode = m_tSlot[i].m_iItemCode;
            int iUserItemCount = pUser.GetItemCountFromInven(iItemCode);
            int iNeedItemCount = pMyRecipePf.GetMaterialCount(i);
            if(iUserItemCount >= iNeedItemCount)
                continue;

            Find.FindChildObject(m_pCookBtn, "Active").SetActive(false);
            Find.FindChildObject(m_pCookBtn, "DeActive").SetActive(true);
            m_pCookBtn.GetComponent<Collider>().enabled = false;
            break;
        }

        ItemTable pItemTable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
        for (int i = 0; i < m_tSlot.Count; i++)
        {
            SlotElem pElem = m_tSlot[i];
            // A slot with no chosen item or an unknown code gets its icon and count hidden and
            // both arrows disabled.
            ItemTable.Profile pItemPf = pItemTable.GetProfile(pElem.m_iItemCode);
            if(pItemPf == null)
            {
                pElem.m_pIcon.gameObject.SetActive(false);
                pElem.m_pCount.gameObject.SetActive(false);
                pElem.m_pLeftBtn.GetComponent<UIButton>().isEnabled = false;
                pElem.m_pRightBtn.GetComponent<UIButton>().isEnabled = false;
            }
            else
            {
                
                pElem.m_pIcon.gameObject.SetActive(true);
                pElem.m_pCount.gameObject.SetActive(true);

                // The icon atlas is looked up by icon name; when none is found the sprite falls
                // back to "i0" on whatever atlas the sprite already has.
                UIAtlas pIconAtlas = m_pFW.GetAtlasFromItemIconName(pItemPf.icon);
                if (null == pIconAtlas)
                {
                    pElem.m_pIcon.spriteName = "i0";
                }
                else
                {
                    pElem.m_pIcon.atlas = pIconAtlas;
                    pElem.m_pIcon.spriteName = pItemPf.icon;
                }

                // The count shown is the total owned of the chosen grade, not the amount the
                // recipe needs.
                pElem.m_pCount.text = pUser.GetItemCountFromInven(pItemPf.code).ToString();

                //제료 버튼 isEnabled 갱신
                int iPrevEableItemCode = GetOwnPrevCookItemFrom(pElem.m_iMatIndex, pElem.m_iItemCode);
                // The left arrow is enabled only when some lower grade of the same material is
                // owned.
                if(iPrevEableItemCode == -1)
                {
                    pElem.m_pLeftBtn.GetComponent<UIButton>().isEnabled = false;
                }
                else
                {
                    pElem.m_pLeftBtn.GetComponent<UIButton>().isEnabled = true;
                }

                // The right arrow likewise depends on an owned higher grade.
                int iNextEableItemCode = GetOwnNextCookItemFrom(pElem.m_iMatIndex, pElem.m_iItemCode);
                if(iNextEableItemCode == -1)
                {
                    pElem.m_pRightBtn.GetComponent<UIButton>().isEnabled = false;
                }
                else
                {
                    pElem.m_pRightBtn.GetComponent<UIButton>().isEnabled = true;
                }
            }

            //재료슬롯 이름
            int iMaterialIndex = pMyRecipePf.GetMaterial(i);
            // A recipe position with no cook item profile hides the whole slot, so recipes with
            // fewer materials show fewer slots.
            CookItemTable.Profile pCookItemPf = pCookItemTable.GetProfile(iMaterialIndex);
            if(pCookItemPf == null)
            {
                pElem.m_pContainer.SetActive(false);
            }
            else
            {
                pElem.m_pContainer.SetActive(true);
                // The slot label uses the name of the material's normal variant, whichever grade
                // is selected.
                pItemPf = pItemTable.GetProfile(pCookItemPf.normal);
                pElem.m_pName.text = pItemPf.name;
            }
        }

        //mainTItle.
        {
            // The title and nutrition preview describe the dish the recipe produces, via its
            // normal item code.
            CookItemTable.Profile pCookItemPf = pCookItemTable.GetProfile(pMyRecipePf.cook);
            ItemTable.Profile pItemPf = pItemTable.GetProfile(pCookItemPf.normal);
            if (pItemPf == null)
            {
                // A missing item entry is treated as broken table data: the alert's OK button
                // hides the alert and quits the application.
                m_pFW.PopAlertMsgBox("Not Exist item code- " + pCookItemPf.normal + "\nDo Repair xls table!!", AlertMsgBoxUI.eBtnType.OK, delegate ()
                {
                    UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false);
                    Application.Quit();
                }, null);                
                return;
            }

            m_pMainTitle.text = pItemPf.name;

            float fNutri = 0.0f;
            for (int i = 0; i < pBabyProfile.m_fNutri.Length; ++i)
                fNutri += pBabyProfile.m_fNutri[i];
            // The sum is cast to int before integer division; nutrients 10.7, 20.2, 30.9, 0, 0 sum
            // to 61.8, become 61, and 61 / 5 shows 12.
            m_pCurrAver.text = ((int)fNutri / pBabyProfile.m_fNutri.Length).ToString();

            GranulationItemTable pGranulationTable = m_pFW.GetSave(define.eSave.GRANULATION_ITEM) as GranulationItemTable;
            GranulationItemTable.Profile pGranulPf = pGranulationTable.GetProfile(pCookItemPf.normal);
            if (pGranulPf == null)
            {
                // Without granulation data for the dish the preview just repeats the current
                // average with a " +a" suffix.
                m_pNextAver.text = m_pCurrAver.text + " +a";               
            }
            else
            {
                fNutri += pGranulPf.carbo;
                fNutri += pGranulPf.fat;
                fNutri += pGranulPf.vitamin;
                fNutri += pGranulPf.mineral;
                fNutri += pGranulPf.protein;

                // The dish's five nutrient values are added raw to the sum, averaged the same way,
                // then capped at the level's maximum; a sum of 61.8 plus 40 gives 101 / 5 = 20.
                int iNextNutri = (int)fNutri / pBabyProfile.m_fNutri.Length;
                int iMaxNutri = m_pFW.GetMaxNutri(pUser.GetLv());
                if (iNextNutri > iMaxNutri)
                    iNextNutri = iMaxNutri;

                m_pNextAver.text = iNextNutri.ToString() + " +a";
            }


			// The wait indicator covers the screen while the graph rebuild is queued on the delay
			// sequence; the callback rebuilds the graph and then hides it.
			UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
			m_pFW.GetDelaySequence().Add(0, 0.5f, null, null, delegate ()
			{
                // The granulation profile is captured and may be null, in which case the next
                // graph equals the current one.
                RefeshNutriGraph(pGranulPf);
                UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
            });

			//limit lv
			if (pItemPf.min_lv > 0)
            {
				// A minimum level takes priority, so an item with both limits shows only the
				// minimum; a max_lv of 9999 or more counts as unlimited.
				mLimitLabel.gameObject.SetActive(true);
				mLimitLabel.text = pItemPf.min_lv.ToString() + "개월 이상";
			}
			else if (pItemPf.max_lv < 9999)
			{
				mLimitLabel.gameObject.SetActive(true);
				mLimitLabel.text = pItemPf.max_lv.ToString() + "개월 이하";
			}
			else
			{
				mLimitLabel.gameObject.SetActive(false);
			}
		}
	}

	// 스케줄 슬롯 id, 아이템 인덱스 
	public void SetCookItemIndex(define.eProp ep, int iItemIndex)
    {
        // Must run before UpdateContents or the cook click, which both look the recipe up by this
        // index.
        m_eProp = ep;
        m_iCookItemIndex = iItemIndex;
    }


    /// <summary>
    /// Replaces the graphs under GauageDummy with a green current-nutrition pentagon and a red
    /// after-cooking pentagon, both half transparent and overlapping.
    /// </summary>
    public void RefeshNutriGraph(GranulationItemTable.Profile pItem)
    {
        GameObject pDummy = Find.FindChildObject(gameObject, "GauageDummy");
        // Destroy is deferred to the end of the frame, so the child count stays stable while this
        // loop runs and every old graph is removed.
        for (int i = 0; i < pDummy.transform.childCount; ++i)
        {
            GameObject pChildObj = pDummy.transform.GetChild(i).gameObject;
            Destroy(pChildObj);
        }

        User pUser = m_pFW.GetMy();
        BabyProfile pBabyProfile = m_pFW.GetMy().GetBabyProfile();

        // Both graphs get the same parent, zero position, identity rotation and scale, so they
        // overlap exactly, and they go on the UI layer so the UI camera draws them.
        GameObject pCurrNutriGraphObj = new GameObject("Current");
        pCurrNutriGraphObj.transform.parent = pDummy.transform;
        pCurrNutriGraphObj.transform.localPosition = Vector3.zero;
        pCurrNutriGraphObj.transform.localRotation = Quaternion.identity;
        pCurrNutriGraphObj.transform.localScale = Vector3.one * 94.50893f;
        Func.ChangeLayer(pCurrNutriGraphObj, LayerMask.NameToLayer("UI"));

        // Each nutrient is expressed as a fraction of the level's maximum, which becomes the
        // vertex distance from the centre.
        float fMaxNutri = m_pFW.GetMaxNutri(pUser.GetLv());
        List<float> tCurrNutri = new List<float>();
        // Nutrition indexes are protein 0, fat 1, carbo 2, vitamin 3, mineral 4. They are listed
        // below as carbo, fat, mineral, vitamin, protein, because list position i becomes pentagon
        // vertex i.
        float fCarbo = pBabyProfile.m_fNutri[2] / fMaxNutri;
        float fFat = pBabyProfile.m_fNutri[1] / fMaxNutri;
        float fProtein = pBabyProfile.m_fNutri[0] / fMaxNutri;
        float fMineral = pBabyProfile.m_fNutri[4] / fMaxNutri;
        float fVitamin = pBabyProfile.m_fNutri[3] / fMaxNutri;
        // Ratios are clamped to 1 so an overfed nutrient cannot push a vertex past the full
        // pentagon; there is no lower clamp.
        if (fCarbo > 1.0f)
            fCarbo = 1.0f;
        if (fFat > 1.0f)
            fFat = 1.0f;
        if (fProtein > 1.0f)
            fProtein = 1.0f;
        if (fMineral > 1.0f)
            fMineral = 1.0f;
        if (fVitamin > 1.0f)
            fVitamin = 1.0f;
        tCurrNutri.Add(fCarbo);
        tCurrNutri.Add(fFat);
        tCurrNutri.Add(fMineral);
        tCurrNutri.Add(fVitamin);
        tCurrNutri.Add(fProtein);

        MeshFilter pFilterCurr = pCurrNutriGraphObj.AddComponent(typeof(MeshFilter)) as MeshFilter;
        pFilterCurr.mesh = CreatePentagonMesh(tCurrNutri);
        MeshRenderer pMeshRenderCurr = pCurrNutriGraphObj.AddComponent(typeof(MeshRenderer)) as MeshRenderer;
        // Each graph gets its own material, shader and 1x1 white texture, with the colour supplied
        // through _MainColor.
        pMeshRenderCurr.material.shader = Shader.Find("JustRenderOverUI");
        Texture2D pTextureCurr = new Texture2D(1, 1);
        pTextureCurr.SetPixel(0, 0, Color.white);
        pTextureCurr.Apply();
        pMeshRenderCurr.material.mainTexture = pTextureCurr;

        Color pCurrColor = Color.green;
        pCurrColor.a = 0.5f;
        pMeshRenderCurr.material.SetColor("_MainColor", pCurrColor);



        GameObject pNextNutriGraphObj = new GameObject("Next");
        pNextNutriGraphObj.transform.parent = pDummy.transform;
        pNextNutriGraphObj.transform.localPosition = Vector3.zero;
        pNextNutriGraphObj.transform.localRotation = Quaternion.identity;
        pNextNutriGraphObj.transform.localScale = Vector3.one * 94.50893f;
        Func.ChangeLayer(pNextNutriGraphObj, LayerMask.NameToLayer("UI"));

        
        float fNextMaxNutri = m_pFW.GetMaxNutri(pUser.GetLv());
        List<float> tNextNutri = new List<float>();
        float fNextCarbo = 0f;
        float fNextFat = 0f;
        float fNextProtein = 0f;
        float fNextMineral = 0f;
        float fNextVitamin = 0f;
        // With a null profile the next graph repeats the current values.
        if (pItem == null)
        {
            fNextCarbo = pBabyProfile.m_fNutri[2] / fNextMaxNutri;
            fNextFat = pBabyProfile.m_fNutri[1] / fNextMaxNutri;
            fNextProtein = pBabyProfile.m_fNutri[0] / fNextMaxNutri;
            fNextMineral = pBabyProfile.m_fNutri[4] / fNextMaxNutri;
            fNextVitamin = pBabyProfile.m_fNutri[3] / fNextMaxNutri;
        }
        else
        {
            // Here each dish value counts as a percentage of the maximum: with max 100, carbo 20
            // and current 30, (100 * 20 / 100 + 30) / 100 = 0.5.
            fNextCarbo = (fNextMaxNutri * pItem.carbo / 100.0f + pBabyProfile.m_fNutri[2]) / fNextMaxNutri;
            fNextFat = (fNextMaxNutri * pItem.fat / 100.0f + pBabyProfile.m_fNutri[1]) / fNextMaxNutri;
            fNextProtein = (fNextMaxNutri * pItem.protein / 100.0f + pBabyProfile.m_fNutri[0]) / fNextMaxNutri;
            fNextMineral = (fNextMaxNutri * pItem.mineral / 100.0f + pBabyProfile.m_fNutri[4]) / fNextMaxNutri;
            fNextVitamin = (fNextMaxNutri * pItem.vitamin / 100.0f + pBabyProfile.m_fNutri[3]) / fNextMaxNutri;
        }
        // The same clamp at 1 as the current graph.
        if (fNextCarbo > 1.0f)
            fNextCarbo = 1.0f;
        if (fNextFat > 1.0f)
            fNextFat = 1.0f;
        if (fNextProtein > 1.0f)
            fNextProtein = 1.0f;
        if (fNextMineral > 1.0f)
            fNextMineral = 1.0f;
        if (fNextVitamin > 1.0f)
            fNextVitamin = 1.0f;


        tNextNutri.Add(fNextCarbo);
        tNextNutri.Add(fNextFat);
        tNextNutri.Add(fNextMineral);
        tNextNutri.Add(fNextVitamin);
        tNextNutri.Add(fNextProtein);


        MeshFilter pNextFilterCurr = pNextNutriGraphObj.AddComponent(typeof(MeshFilter)) as MeshFilter;
        pNextFilterCurr.mesh = CreatePentagonMesh(tNextNutri);
        MeshRenderer pNextMeshRenderCurr = pNextNutriGraphObj.AddComponent(typeof(MeshRenderer)) as MeshRenderer;
        pNextMeshRenderCurr.material.shader = Shader.Find("JustRenderOverUI");
        Texture2D pNextTextureCurr = new Texture2D(1, 1);
        pNextTextureCurr.SetPixel(0, 0, Color.white);
        pNextTextureCurr.Apply();
        pNextMeshRenderCurr.material.mainTexture = pNextTextureCurr;

        // Red marks the after-cooking state against the green current state.
        Color pNextCurrColor = Color.red;
        pNextCurrColor.a = 0.5f;
        pNextMeshRenderCurr.material.SetColor("_MainColor", pNextCurrColor);
    }
    

    
    /// <summary>
    /// Builds a flat five-point mesh whose vertex i lies along direction i at the length given by
    /// tNutri[i]; the list must hold at least five values.
    /// </summary>
    private Mesh CreatePentagonMesh(List<float> tNutri)
    {
        Mesh mesh = new Mesh();
        mesh.name = "ScriptedMesh";

        // Five outer vertices plus one centre vertex; index 5 is never assigned and keeps its
        // default of zero.
        Vector3[] vertices = new Vector3[6];
        Vector2[] uv = new Vector2[6];
        float fAngleStep = 72;  // 360 / 5
        for (int i = 0; i < 5; ++i)
        {
            // Directions start straight up and step 72 degrees about the z axis, so a list of 0.5,
            // 1, 1, 1, 1 pulls only the top vertex halfway in.
            Quaternion rotation = Quaternion.AngleAxis(fAngleStep * i, Vector3.forward);
            Vector3 dir = rotation * Vector3.up;
            vertices[i] = dir * tNutri[i];
            // UVs use the unscaled direction, so they span -1 to 1 whatever the nutrient values
            // are.
            uv[i] = dir;
        }

        mesh.vertices = vertices;
        mesh.uv = uv;

        


        // This is a triangle fan from the centre (vertex 5, left at zero), so a concave outline is
        // drawn correctly. The five outer vertices give five triangles.
        mesh.triangles = new[]
        {
            5, 0, 1,
            5, 1, 2,
            5, 2, 3,
            5, 3, 4,
            5, 4, 0

        };

        // Normals come from the triangle winding of the fan.
        mesh.RecalculateNormals();

        return mesh;
    }

    protected override void OnUpdate(float dt)
    {
       
    }

    /// <summary>
    /// Returns the code of the lowest grade (scanned 0 to 4) of a cook item that the user owns at
    /// least iLimit of, or -1 when the cook item is unknown or no grade qualifies.
    /// </summary>
    int GetOwnMaterialItem(int iCookItemIndex, int iLimit)
    {
        CookItemTable pCookItemTable = m_pFW.GetSave(define.eSave.COOK_ITEM) as CookItemTable;

        CookItemTable.Profile pItem = pCookItemTable.GetProfile(iCookItemIndex);
        if (pItem == null)
            return -1;

        User pUser = m_pFW.GetMy();
        for (int i = 0; i < 5; i++)
        {
            define.eItemGrade eGrade = (define.eItemGrade)i;
            int iItemCode = pItem.GetItemFrom(eGrade);
            int iUserItemCount = pUser.GetItemCountFromInven(iItemCode);
            if (iUserItemCount >= iLimit)
                return iItemCode;
        }

        return -1;
    }

    /// <summary>
    /// Handles the close button, the cook button, and the per-slot grade arrows.
    /// </summary>
    public override void OnClick(GameObject over)
    {
        if (over == m_pCloseBtn)
        {
            SetVisible(false);
        }
        else if (over == m_pCookBtn)
        {
            Text pText = m_pFW.GetText();
            CookRecipeTable pCookRecipeTable = m_pFW.GetSave(define.eSave.COOK_RECIPE) as CookRecipeTable;
            CookRecipeTable.Profile pMyRecipePf = pCookRecipeTable.GetProfile(m_iCookItemIndex);
            // Each rejection hides GauageDummy while the message box is open and shows it again
            // when OK is pressed.
            if (pMyRecipePf == null)
            {                
                GameObject pDummy = Find.FindChildObject(gameObject, "GauageDummy");
                pDummy.SetActive(false);
                m_pFW.PopMsgBox(pText.m_Text.NO_SELECTED_RECIPE, MsgBoxUI.eBtnType.OK, delegate ()
                {
                    MsgBoxUI.ins.SetVisible(false);
                    pDummy.SetActive(true);
                }, null);
                return;
            }

            User pUser = m_pFW.GetMy();
            int iMyScheduleCount = pUser.GetPropScheduleCount(m_eProp);

            PropTable pPropTable = m_pFW.GetSave(define.eSave.PROP) as PropTable;
            PropTable.Profile pPropPf = pPropTable.GetProfile(m_eProp);
            Prop pProp = pUser.GetProp(m_eProp);
            // Capacity is the table's base slot count plus the slots added to this user's prop;
            // for 3 base and 1 added, a fourth schedule is still allowed but a fifth is refused.
            int iMaxScheduleCount = pPropPf.slot_count + pProp.m_iAddSlot;
            if (iMyScheduleCount >= iMaxScheduleCount)
            {
                GameObject pDummy = Find.FindChildObject(gameObject, "GauageDummy");
                pDummy.SetActive(false);
                m_pFW.PopMsgBox(pText.m_Text.FULL_SCHEDULE_SLOT, MsgBoxUI.eBtnType.OK, delegate ()
                {
                    pDummy.SetActive(true);
                    MsgBoxUI.ins.SetVisible(false);
                }, null);
                return;
            }

            // The user's level must reach the prop's min_lv before cooking is allowed.
            if (pUser.GetLv() < pPropPf.min_lv)
            {
                GameObject pDummy = Find.FindChildObject(gameObject, "GauageDummy");
                pDummy.SetActive(false);
                m_pFW.PopMsgBox(pText.m_Text.NO_USE_PROP, MsgBoxUI.eBtnType.OK, delegate ()
                {
                    pDummy.SetActive(true);
                    MsgBoxUI.ins.SetVisible(false);
                }, null);
                return;
            }            


            WebNetExtend pWeb = m_pFW.GetWebNet();
            // The request carries the stored account credentials, the prop, the recipe and the
            // first four slots' item codes, so the screen must have at least four e_ slots.
            req_prop_process2_u_s pInfo = req_prop_process2_u_s.GetInstance();
            pInfo.m_pAccount = Preference.GetAccountId();
            pInfo.m_pPassword = Preference.GetAccountPw();
            pInfo.m_eProp = m_eProp;
            pInfo.m_iCookItemIndex = m_iCookItemIndex;
            pInfo.m_iMatItemCode1 = m_tSlot[0].m_iItemCode;
            pInfo.m_iMatItemCode2 = m_tSlot[1].m_iItemCode;
            pInfo.m_iMatItemCode3 = m_tSlot[2].m_iItemCode;
            pInfo.m_iMatItemCode4 = m_tSlot[3].m_iItemCode;
            pWeb.Send_req_prop_process2_u_s(pInfo);
            // The wait indicator stays up until OnRecv receives the reply.
            UiMgr.ins.SetVisible(eUI.NetWaitUI, true);            
        }
        else
        {
            // Any other click is tested against each slot's arrows; the new grade is stored before
            // UpdateContents, which keeps it because the slot is no longer -1.
            for (int i = 0; i < m_tSlot.Count; i++)
            {
                SlotElem pElem = m_tSlot[i];
                if(over == pElem.m_pLeftBtn)
                {
                    int iPrevEableItemCode = GetOwnPrevCookItemFrom(pElem.m_iMatIndex, pElem.m_iItemCode);
                    if (iPrevEableItemCode == -1)
                        return;
                    pElem.m_iItemCode = iPrevEableItemCode;
                    UpdateContents();
                    return;
                }
                else if(over == pElem.m_pRightBtn)
                {
                    int iNextEableItemCode = GetOwnNextCookItemFrom(pElem.m_iMatIndex, pElem.m_iItemCode);
                    if (iNextEableItemCode == -1)
                        return;
                    pElem.m_iItemCode = iNextEableItemCode;
                    UpdateContents();
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Finds the nearest lower grade of the cook item that has a defined item code and is owned at
    /// least once, or -1.
    /// </summary>
    private int GetOwnPrevCookItemFrom(int iCookItemIndex, int iItemCode)
    {
        CookItemTable pCookItemTable = m_pFW.GetSave(define.eSave.COOK_ITEM) as CookItemTable;

        CookItemTable.Profile pItem = pCookItemTable.GetProfile(iCookItemIndex);
        if (pItem == null)
            return -1;

        ItemTable pItemTable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
        ItemTable.Profile pItemPf = pItemTable.GetProfile(iItemCode);
        if (pItemPf == null)
            return -1;

        User pUser = m_pFW.GetMy();
        int iStart = (int)pItemPf.grade;
        // Searches downward from just below the current grade; from grade 3, with grade 2 unowned
        // and grade 1 owned, grade 1's code is returned.
        for (int i = iStart - 1; i >= 0; i--)
        {
            define.eItemGrade eGrade = (define.eItemGrade)i;
            int iMenuItemCode = pItem.GetItemFrom(eGrade);
            // Grades without an item code for this cook item are skipped rather than ending the
            // search.
            if (iMenuItemCode == -1)
                continue;

            int iUserItemCount = pUser.GetItemCountFromInven(iMenuItemCode);
            if (iUserItemCount <= 0)
                continue;

            return iMenuItemCode;
        }

        return -1;
    }

    /// <summary>
    /// Mirror of GetOwnPrevCookItemFrom, searching upward from just above the current grade through
    /// grade 4.
    /// </summary>
    private int GetOwnNextCookItemFrom(int iCookItemIndex, int iItemCode)
    {
        CookItemTable pCookItemTable = m_pFW.GetSave(define.eSave.COOK_ITEM) as CookItemTable;

        CookItemTable.Profile pItem = pCookItemTable.GetProfile(iCookItemIndex);
        if (pItem == null)
            return -1;

        ItemTable pItemTable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
        ItemTable.Profile pItemPf = pItemTable.GetProfile(iItemCode);
        if (pItemPf == null)
            return -1;

        User pUser = m_pFW.GetMy();
        int iStart = (int)pItemPf.grade;
        for (int i = iStart + 1; i < 5; i++)
        {
            define.eItemGrade eGrade = (define.eItemGrade)i;
            int iItemCode2 = pItem.GetItemFrom(eGrade);
            if (iItemCode2 == -1)
                continue;

            int iUserItemCount = pUser.GetItemCountFromInven(iItemCode2);
            if (iUserItemCount <= 0)
                continue;

            return iItemCode2;
        }

        return -1;
    }

    /// <summary>
    /// Only group 1, message 53 is handled: the wait indicator is hidden and the screen closes, so
    /// the next opening starts from a fresh state; other messages are ignored.
    /// </summary>
    public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
    {
        if (bGroup == 1)
        {
            switch (bMsg)
            {
                case 53:
                    UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                    SetVisible(false);
                    break;
            }
        }
    }

    /// <summary>
    /// Showing the screen re-enables the child UITransformAnimation so its animation plays; hiding
    /// leaves it as it is.
    /// </summary>
    protected override void OnVisible(bool Is)
	{
        if(Is)
        {
			var pUITransAnim = gameObject.GetComponentInChildren<UITransformAnimation> ();
			pUITransAnim.enabled = true;
		}
	}
}
