/*
 * Shows the ingredient names and a nutrition pentagon for the dish picked in the menu list.
 * `InvenRefrigatorMenuLayer` calls `OnChangeMenu` on each selection, and the material layer hides
 * this layer through `Show`. The pentagon is rebuilt from scratch each time. Old children under
 * "GauageDummy" are destroyed, and a new object gets a runtime mesh whose five spokes are scaled
 * by the item's nutrient values, capped at 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InvenRefrigatorGraphLayer : MonoBehaviour
{
    public static InvenRefrigatorGraphLayer ins;
    private UILabel mMaterialListLabel;

    public void Init()
    {
        ins = this;
        this.mMaterialListLabel = Find.FindChildComponentLabel(base.gameObject, "MaterialListLabel");
    }

    public void Show(bool b)
    {
        base.gameObject.SetActive(b);
    }

    /// <summary>
    /// The `iItemCode` argument and its profile are replaced by the current menu row's item
    /// whenever a menu row index is set. If the index is -1, the ingredient label is simply
    /// cleared.
    /// </summary>
    public void OnChangeMenu(int iItemCode)
    {
        this.Show(true);
        ItemTable cItemTable = Framework.ins.GetSave(define.eSave.ITEM) as ItemTable;
        ItemTable.Profile profile = cItemTable.GetProfile(iItemCode);
        int curMenu = InvenRefrigatorMenuLayer.ins.GetCurMenu();
        string str = string.Empty;
        if (curMenu != -1)
        {
            iItemCode = InvenRefrigatorMenuLayer.ins.GetCurMenuItemCode();
            profile = cItemTable.GetProfile(iItemCode);
            this.RefeshNutriGraph(iItemCode);
            InvenRefrigatorMenuLayer.MenuElem curMenuElem = InvenRefrigatorMenuLayer.ins.GetCurMenuElem();
            CookItemTable cCookItemTable = Framework.ins.GetSave(define.eSave.COOK_ITEM) as CookItemTable;
            CookRecipeTable.Profile recipe = curMenuElem.m_pf;
            // Reads up to four recipe slots and stops at the first -1. Each slot is mapped through
            // the cook item table to its `normal` item, whose name is listed.
            for (int i = 0; i < 4; i++)
            {
                int code = recipe.GetMaterial(i);
                if (code == -1)
                {
                    break;
                }
                int normal = cCookItemTable.GetProfile(code).normal;
                str = str + cItemTable.GetProfile(normal).name + ", ";
            }
            if (str.Length != 0)
            {
                // Drops the trailing ", ": "Egg, Milk, " becomes "Egg, Milk".
                str = str.Remove(str.Length - 2);
            }
        }
        this.mMaterialListLabel.text = str;
    }

    public void SetVisibleNutriGraph(bool IsShow)
    {
        GameObject go = Find.FindChildObject(base.gameObject, "GauageDummy");
        // Toggles only when the state differs from the wanted one.
        if (go.activeSelf != IsShow)
        {
            go.SetActive(IsShow);
        }
    }

    public void RefeshNutriGraph(int iItemCode)
    {
        GameObject dummy = Find.FindChildObject(base.gameObject, "GauageDummy");
        // `Object.Destroy` is deferred to the end of the frame, so the children stay in place
        // while this index loop runs.
        for (int i = 0; i < dummy.transform.childCount; i++)
        {
            GameObject child = dummy.transform.GetChild(i).gameObject;
            UnityEngine.Object.Destroy(child);
        }
        GameObject pentagon = new GameObject("Pentagon");
        pentagon.transform.parent = dummy.transform;
        pentagon.transform.localPosition = Vector3.zero;
        pentagon.transform.localRotation = Quaternion.identity;
        pentagon.transform.localScale = Vector3.one * 94.50893f;
        Func.ChangeLayer(pentagon, LayerMask.NameToLayer("UI"));
        List<float> tNutri = new List<float>();
        GranulationItemTable cGraTable = Framework.ins.GetSave(define.eSave.GRANULATION_ITEM) as GranulationItemTable;
        GranulationItemTable.Profile profile = cGraTable.GetProfile(iItemCode);
        // Table values are divided by 100 and capped at 1, with no lower bound. Example: carbo 130
        // → 1.0, fat 45 → 0.45.
        float fCarbo = profile.carbo / 100f;
        float fFat = profile.fat / 100f;
        float fProtein = profile.protein / 100f;
        float fMineral = profile.mineral / 100f;
        float fVitamin = profile.vitamin / 100f;
        if (fCarbo > 1f)
        {
            fCarbo = 1f;
        }
        if (fFat > 1f)
        {
            fFat = 1f;
        }
        if (fProtein > 1f)
        {
            fProtein = 1f;
        }
        if (fMineral > 1f)
        {
            fMineral = 1f;
        }
        if (fVitamin > 1f)
        {
            fVitamin = 1f;
        }
        // List order sets each value's spoke: index i lies at i × 72° from straight up. Carbo
        // takes the top spoke, followed by fat, mineral, vitamin and protein.
        tNutri.Add(fCarbo);
        tNutri.Add(fFat);
        tNutri.Add(fMineral);
        tNutri.Add(fVitamin);
        tNutri.Add(fProtein);
        MeshFilter filter = (MeshFilter) pentagon.AddComponent(typeof(MeshFilter));
        filter.mesh = this.CreatePentagonMesh(tNutri);
        Renderer renderer = pentagon.AddComponent(typeof(MeshRenderer)) as MeshRenderer;
        renderer.material.shader = Shader.Find("JustRenderOverUI");
        // A 1×1 white texture lets the material colour, half-transparent green, decide the fill.
        Texture2D texture = new Texture2D(1, 1);
        texture.SetPixel(0, 0, Color.white);
        texture.Apply();
        renderer.material.mainTexture = texture;
        Color color = Color.green;
        color.a = 0.5f;
        renderer.material.SetColor("_MainColor", color);
    }

    /// <summary>
    /// Needs at least five values in `tNutri`. Vertices 0–4 are the unit spoke directions scaled by
    /// each value, and vertex 5 keeps its default zero as the centre. UVs use the unscaled
    /// directions.
    /// </summary>
    private Mesh CreatePentagonMesh(List<float> tNutri)
    {
        Mesh mesh = new Mesh();
        mesh.name = "ScriptedMesh";
        Vector3[] newVertices = new Vector3[6];
        Vector2[] newUV = new Vector2[6];
        float angle = 360f / 5f;
        for (int i = 0; i < 5; i++)
        {
            Quaternion q = Quaternion.AngleAxis(angle * i, Vector3.forward);
            Vector3 v = q * Vector3.up;
            newVertices[i] = v * tNutri[i];
            newUV[i] = v;
        }
        mesh.vertices = newVertices;
        mesh.uv = newUV;
        // A fan of five triangles from the centre (vertex 5, left at zero) covers the pentagon,
        // so concave outlines are drawn correctly; a zero value makes a degenerate wedge.
        mesh.triangles = new int[] { 5, 0, 1, 5, 1, 2, 5, 2, 3, 5, 3, 4, 5, 4, 0 };
        mesh.RecalculateNormals();
        return mesh;
    }
}
