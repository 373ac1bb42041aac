using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the ingredient names and a five-axis nutrient chart for the selected recipe dish.
/// </summary>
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
    /// The passed code is used only when no menu entry is selected; otherwise the selected menu's
    /// item replaces it.
    /// </summary>
    public void OnChangeMenu(int iItemCode)
    {
        this.Show(true);
        ItemTable save = Framework.ins.GetSave(define.eSave.ITEM) as ItemTable;
        ItemTable.Profile profile = save.GetProfile(iItemCode);
        int curMenu = InvenRefrigatorMenuLayer.ins.GetCurMenu();
        string str = string.Empty;
        if (curMenu != -1)
        {
            iItemCode = InvenRefrigatorMenuLayer.ins.GetCurMenuItemCode();
            profile = save.GetProfile(iItemCode);
            this.RefeshNutriGraph(iItemCode);
            InvenRefrigatorMenuLayer.MenuElem curMenuElem = InvenRefrigatorMenuLayer.ins.GetCurMenuElem();
            CookItemTable table2 = Framework.ins.GetSave(define.eSave.COOK_ITEM) as CookItemTable;
            CookRecipeTable.Profile recipe = curMenuElem.m_pf;
            // A recipe holds up to 4 materials; -1 ends the list early. Each cook item is shown by
            // the name of its normal-grade item.
            for (int i = 0; i < 4; i++)
            {
                int code = recipe.GetMaterial(i);
                if (code == -1)
                {
                    break;
                }
                int normal = table2.GetProfile(code).normal;
                str = str + save.GetProfile(normal).name + ", ";
            }
            if (str.Length != 0)
            {
                // Trims the trailing ", " left by the loop; an empty list stays empty.
                str = str.Remove(str.Length - 2);
            }
        }
        this.mMaterialListLabel.text = str;
    }

    public void SetVisibleNutriGraph(bool IsShow)
    {
        GameObject go = Find.FindChildObject(base.gameObject, "GauageDummy");
        if (go.activeSelf != IsShow)
        {
            go.SetActive(IsShow);
        }
    }

    public void RefeshNutriGraph(int iItemCode)
    {
        GameObject dummy = Find.FindChildObject(base.gameObject, "GauageDummy");
        // Destroy is deferred to the end of the frame, so removing children while indexing by
        // childCount is safe, and the old pentagon still exists this frame.
        for (int i = 0; i < dummy.transform.childCount; i++)
        {
            GameObject child = dummy.transform.GetChild(i).gameObject;
            UnityEngine.Object.Destroy(child);
        }
        GameObject obj3 = new GameObject("Pentagon");
        obj3.transform.parent = dummy.transform;
        obj3.transform.localPosition = Vector3.zero;
        obj3.transform.localRotation = Quaternion.identity;
        // Scales the unit-radius mesh to the gauge size in UI units.
        obj3.transform.localScale = Vector3.one * 94.50893f;
        Func.ChangeLayer(obj3, LayerMask.NameToLayer("UI"));
        List<float> tNutri = new List<float>();
        GranulationItemTable save = Framework.ins.GetSave(define.eSave.GRANULATION_ITEM) as GranulationItemTable;
        GranulationItemTable.Profile profile = save.GetProfile(iItemCode);
        // Stats are treated as percentages: 150 becomes 1.0 after the clamp, 40 becomes 0.4, so no
        // axis leaves the chart.
        float num2 = profile.carbo / 100f;
        float num3 = profile.fat / 100f;
        float num4 = profile.protein / 100f;
        float num5 = profile.mineral / 100f;
        float num6 = profile.vitamin / 100f;
        if (num2 > 1f)
        {
            num2 = 1f;
        }
        if (num3 > 1f)
        {
            num3 = 1f;
        }
        if (num4 > 1f)
        {
            num4 = 1f;
        }
        if (num5 > 1f)
        {
            num5 = 1f;
        }
        if (num6 > 1f)
        {
            num6 = 1f;
        }
        // Axis order around the pentagon is carbo, fat, mineral, vitamin, protein; protein is
        // added last on purpose to match the chart background.
        tNutri.Add(num2);
        tNutri.Add(num3);
        tNutri.Add(num5);
        tNutri.Add(num6);
        tNutri.Add(num4);
        MeshFilter component = (MeshFilter) obj3.AddComponent(typeof(MeshFilter));
        component.mesh = this.CreatePentagonMesh(tNutri);
        Renderer renderer = obj3.AddComponent(typeof(MeshRenderer)) as MeshRenderer;
        renderer.material.shader = Shader.Find("JustRenderOverUI");
        Texture2D textured = new Texture2D(1, 1);
        textured.SetPixel(0, 0, Color.white);
        textured.Apply();
        renderer.material.mainTexture = textured;
        Color color = Color.green;
        color.a = 0.5f;
        renderer.material.SetColor("_MainColor", color);
    }

    private Mesh CreatePentagonMesh(List<float> tNutri)
    {
        Mesh mesh = new Mesh();
        mesh.name = "ScriptedMesh";
        Vector3[] vectorArray = new Vector3[6];
        Vector2[] vectorArray2 = new Vector2[6];
        // Vertices sit 72 degrees apart starting straight up; each is pulled in toward the centre
        // by its value, while the UVs keep the full outline.
        float num = 360f / 5f;
        for (int i = 0; i < 5; i++)
        {
            Quaternion quaternion = Quaternion.AngleAxis(num * i, Vector3.forward);
            Vector3 vector = quaternion * Vector3.up;
            vectorArray[i] = vector * tNutri[i];
            vectorArray2[i] = vector;
        }
        mesh.vertices = vectorArray;
        mesh.uv = vectorArray2;
        // A fan of five triangles from the centre (vertex 5, left at zero) covers the pentagon,
        // so concave outlines are drawn correctly; a zero value makes a degenerate wedge.
        mesh.triangles = new int[] { 5, 0, 1, 5, 1, 2, 5, 2, 3, 5, 3, 4, 5, 4, 0 };
        mesh.RecalculateNormals();
        return mesh;
    }
}
