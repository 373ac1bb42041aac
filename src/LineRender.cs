/*
 * Draws lines with Unity's immediate-mode GL API in the stored color, setting pass 0 of
 * LineMaterial first when one is assigned; GL drawing only shows when called during rendering,
 * such as from OnPostRender.
 */
using System;
using System.Collections;
using UnityEngine;

public class LineRender {

	public Material LineMaterial;

	Color m_Color		= Color.white;

	public LineRender()
	{
	}

	public void SetColor(Color c)
	{
		m_Color.r = c.r;
		m_Color.g = c.g;
		m_Color.b = c.b;
		m_Color.a = c.a;
	}

	public void Draw(Vector3 start, Vector3 end)
	{
		if (LineMaterial)
			LineMaterial.SetPass(0);

		GL.Color(m_Color);
		GL.Begin(GL.LINES);
		GL.Vertex3(start.x, start.y, start.z);
		GL.Vertex3(end.x, end.y, end.z);
		GL.End();
	}

	/// <summary>
	/// Connects consecutive points, so n points draw n-1 segments.
	/// </summary>
	public void Draw(ArrayList tVecs)
	{
		if (tVecs.Count	<= 0)
			return;

		if (LineMaterial)
			LineMaterial.SetPass(0);

		GL.Color(m_Color);
		GL.Begin(GL.LINES);

		for (int i = 0; i < tVecs.Count; ++i)
		{
			if (i+1 < tVecs.Count)
			{
				Vector3 pVec = (Vector3)tVecs[i];
				GL.Vertex3(pVec.x, pVec.y, pVec.z);
				pVec = (Vector3)tVecs[i+1];
				GL.Vertex3(pVec.x, pVec.y, pVec.z);
			}
		}

		GL.End();
	}
}
