/*
 * Fills the left panel of the foodstuff shop. When a menu is selected it shows the recipe name, a
 * comma-joined list of the visible material names and a pentagon nutrition chart. When a material
 * is selected the panel switches to the cook layer instead. The chart is a procedurally built mesh
 * under the "GauageDummy" object, rebuilt on every menu change. An ad button handler opens an
 * external page for DIA-grade items.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopFoodGraphLayer : MonoBehaviour
{
    public static ShopFoodGraphLayer ins;

    private GameObject mRecipeLayerObj;
    private GameObject mCookLayerObj;
    private UILabel mMaterialListLabel;
    private UILabel mCookNameLabel;

    public void Init()
    {
        ins = this;

        mRecipeLayerObj = Find.FindChildObject(gameObject, "RecipeLayer");
        mCookLayerObj = Find.FindChildObject(gameObject, "CookLayer");
        mMaterialListLabel = Find.FindChildComponentLabel(mRecipeLayerObj, "MaterialListLabel");
        mCookNameLabel = Find.FindChildComponentLabel(mCookLayerObj, "CookNameLabel");
    }

    public void OnChangeMenu(int iItemCode)
    {
        ItemTable cItemTable = Framework.ins.GetSave(define.eSave.ITEM) as ItemTable;
        ItemTable.Profile pProfile = cItemTable.GetProfile(iItemCode);

        int curMenuIndex = ShopFoodMenuLayer.ins.GetCurMenu();

        string tMaterialStr = string.Empty;
        // With a menu selected, the item code argument is replaced by the current menu's code, so
        // the chart and name always follow the menu layer.
        if (-1 != curMenuIndex)
        {
            iItemCode = ShopFoodMenuLayer.ins.GetCurMenuItemCode();
            pProfile = cItemTable.GetProfile(iItemCode);

            RefeshNutriGraph(iItemCode);

            // Material names are taken from the four slots up to the first hidden one, which
            // relies on the material layer filling slots from index 0 without gaps.
            for (int i = 0; i < 4; i++)
            {
                ShopFoodMaterialLayer.MaterialElem pFoodMaterial = ShopFoodMaterialLayer.ins.GetMaterialElem(i);
                if (false == pFoodMaterial.m_pContainer.activeSelf)
                    break;
                tMaterialStr += pFoodMaterial.m_pName.text + ", ";
            }
            // Drops the trailing ", ", e.g. "Rice, Egg, " becomes "Rice, Egg".
            if( 0 != tMaterialStr.Length )
                tMaterialStr = tMaterialStr.Remove(tMaterialStr.Length - 2);
        }

        mMaterialListLabel.text = tMaterialStr;
        mCookNameLabel.text = pProfile.name;

        ShowLeftLayer(true);
    }

    public void ShowLeftLayer(bool bIsMenu)
    {
        // True shows the recipe layer and false the cook layer; exactly one of the two is active.
        mRecipeLayerObj.SetActive(bIsMenu);
        mCookLayerObj.SetActive(!bIsMenu);
    }

    public void SetVisibleNutriGraph(bool IsShow)
    {
        GameObject pGraphObj = Find.FindChildObject(gameObject, "GauageDummy");
        // Only calls SetActive on a change, because the container UI calls this every frame.
        if( pGraphObj.activeSelf !=  IsShow)
        {
            pGraphObj.SetActive(IsShow);
        }
    }

    public void RefeshNutriGraph(int iItemCode)
    {
        GameObject pGraphObj = Find.FindChildObject(gameObject, "GauageDummy");

        // Destroy is deferred to the end of the frame, so the old chart and the new "Pentagon"
        // briefly exist together under the same parent.
        for (int i = 0; i < pGraphObj.transform.childCount; ++i)
        {
            GameObject.Destroy(pGraphObj.transform.GetChild(i).gameObject);
        }


        GameObject triangle = new GameObject("Pentagon");
        triangle.transform.parent = pGraphObj.transform;
        triangle.transform.localPosition = Vector3.zero;
        triangle.transform.localRotation = Quaternion.identity;
        // The mesh is built with a radius of at most 1, so this scale sets the chart's full radius
        // in panel units.
        triangle.transform.localScale = Vector3.one * 94.50893f;
        Func.ChangeLayer(triangle, LayerMask.NameToLayer("UI"));

        List<float> NutriValList = new List<float>();
        GranulationItemTable cGraTable = Framework.ins.GetSave(define.eSave.GRANULATION_ITEM) as GranulationItemTable;
        GranulationItemTable.Profile info = cGraTable.GetProfile(iItemCode);
        // Each nutrient is treated as a percentage and scaled to 0..1, with values above 100
        // capped at 1. For example, carbo 50 gives a point halfway out on its axis.
        float fCarbo = (float)info.carbo / 100.0f;
        float fFat = (float)info.fat / 100.0f;
        float fProtein = (float)info.protein / 100.0f;
        float fMineral = (float)info.mineral / 100.0f;
        float fVitamin = (float)info.vitamin / 100.0f;

        if (fCarbo > 1.0f) fCarbo = 1.0f;
        if (fFat > 1.0f) fFat = 1.0f;
        if (fProtein > 1.0f) fProtein = 1.0f;
        if (fMineral > 1.0f) fMineral = 1.0f;
        if (fVitamin > 1.0f) fVitamin = 1.0f;

        // The list order sets the pentagon axes: carbo, fat, mineral, vitamin, protein at 0°, 72°,
        // 144°, 216° and 288° from straight up.
        NutriValList.Add(fCarbo);
        NutriValList.Add(fFat);
        NutriValList.Add(fMineral);
        NutriValList.Add(fVitamin);
        NutriValList.Add(fProtein);

        MeshFilter filter = triangle.AddComponent(typeof(MeshFilter)) as MeshFilter;
        filter.mesh = CreatePentagonMesh(NutriValList);

        MeshRenderer renderer = triangle.AddComponent(typeof(MeshRenderer)) as MeshRenderer;
        renderer.material.shader = Shader.Find("JustRenderOverUI");

        // A new 1x1 white texture is made on each rebuild so that _MainColor alone sets the
        // half-transparent green fill.
        Texture2D texture = new Texture2D(1, 1);
        texture.SetPixel(0, 0, Color.white);
        texture.Apply();
        renderer.material.mainTexture = texture;

        Color color = Color.green;
        color.a = 0.5f;
        renderer.material.SetColor("_MainColor", color);
    }


    /// <summary>
    /// Vertices 0 to 4 lie on the five axes at distances equal to the matching values, and vertex 5
    /// is left at the origin as the centre.
    /// </summary>
    private Mesh CreatePentagonMesh(List<float> tNutri)
    {
        Mesh mesh = new Mesh();
        mesh.name = "ScriptedMesh";

        Vector3[] newVertices = new Vector3[6];
        Vector2[] newUV = new Vector2[6];

        float angle = 360 / 5.0f;
        for (int i = 0; i < 5; ++i)
        {
            Quaternion q = Quaternion.AngleAxis(angle * i, Vector3.forward);
            Vector3 v = q * Vector3.up;
            newVertices[i] = v * tNutri[i]; // 각도에 따라 크기를 정해준다.
            // UVs use the unscaled direction, so they range from -1 to 1 rather than 0 to 1; with
            // the single-pixel texture every UV samples the same white.
            newUV[i] = v;
        }

        mesh.vertices = newVertices;
        mesh.uv = newUV;

        // Five triangles fanned from the centre (vertex 5, left at zero) cover the pentagon. This
        // needs exactly five values in tNutri.
        mesh.triangles = new int[]
        {5, 0, 1, 
            5, 1, 2, 
            5, 2, 3, 
            5, 3, 4, 
            5, 4, 0};

        mesh.RecalculateNormals();

        return mesh;
    }


    public void ShowAdButton(bool b)
    {
    }

    public void OnClickAdBtn()
    {
        ShopFoodMaterialLayer.MaterialElem elem = ShopFoodMaterialLayer.ins.GetCurMaterialElem();
        ItemTable cItemTable = Framework.ins.GetSave(define.eSave.ITEM) as ItemTable;
        ItemTable.Profile cItemPf = cItemTable.GetProfile(elem.m_iItemCode);

        // Only DIA-grade materials open the ad page; the user's id is appended as the memid query
        // parameter.
        if (cItemPf.grade != define.eItemGrade.DIA)
            return;

        User pMy = Framework.ins.GetMy();
        string strURL = cItemPf.ad_url + "?memid=" + pMy.GetId();
        Application.OpenURL(strURL); 
    }
}
