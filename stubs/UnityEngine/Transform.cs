// Stand-in for UnityEngine's Transform: the hierarchy (parent, children in sibling order, Find by path)
// and local/world position, rotation and scale with real matrix math.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform m_pParent;
		[NonSerialized] internal List<Transform> m_lChildren = new List<Transform>();
		internal Vector3 m_vPos = Vector3.zero;
		internal Quaternion m_qRot = Quaternion.identity;
		internal Vector3 m_vScale = Vector3.one;

		public Transform parent { get { return m_pParent; } set { SetParent(value, true); } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == m_pParent) return;
			for (Transform t = p; t != null; t = t.m_pParent) if (t == this) return;
			Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
			GameObject go = gameObject;
			bool was = go.IsLive;
			GameObject oldRoot = go.Root;
			if (m_pParent != null) m_pParent.m_lChildren.Remove(this);
			m_pParent = p;
			if (p != null) p.m_lChildren.Add(this);
			else { go.m_iScene = oldRoot.m_iScene; go.m_bAsset = oldRoot.m_bAsset; }
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				m_vScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			if (!go.IsAsset) Engine.Register(go);
			bool now = go.IsLive;
			if (!was && now) GameObject.Activate(go);
			else if (was && !now) GameObject.Deactivate(go);
		}
		static float Div(float a, float b) { return b == 0f ? a : a / b; }

		public Transform root { get { Transform t = this; while (t.m_pParent != null) t = t.m_pParent; return t; } }
		public int childCount { get { return m_lChildren.Count; } }
		public int GetChildCount() { return m_lChildren.Count; }
		public Transform GetChild(int index)
		{
			if (index < 0 || index >= m_lChildren.Count) throw new UnityException("Transform child out of bounds");
			return m_lChildren[index];
		}
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform f = null;
				foreach (Transform c in t.m_lChildren) if (c.gameObject.m_strName == part) { f = c; break; }
				if (f == null) return null;
				t = f;
			}
			return t;
		}
		public IEnumerator GetEnumerator() { return m_lChildren.ToArray().GetEnumerator(); }

		// --- space ---
		public Vector3 localPosition { get { return m_vPos; } set { m_vPos = value; } }
		public Quaternion localRotation { get { return m_qRot; } set { m_qRot = value; } }
		public Vector3 localScale { get { return m_vScale; } set { m_vScale = value; } }
		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 m = Matrix4x4.TRS(m_vPos, m_qRot, m_vScale);
				return m_pParent == null ? m : m_pParent.localToWorldMatrix * m;
			}
		}
		public Vector3 position
		{
			get { return m_pParent == null ? m_vPos : m_pParent.TransformPoint(m_vPos); }
			set { m_vPos = m_pParent == null ? value : m_pParent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_pParent == null ? m_qRot : m_pParent.rotation * m_qRot; }
			set { m_qRot = m_pParent == null ? value : Quaternion.Inverse(m_pParent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale
		{
			get
			{
				// Unity derives lossyScale from the full world matrix, so a rotated parent under
				// non-uniform scale changes it. This stub instead multiplies local scales
				// component by component up the parent chain and ignores every rotation.
				Vector3 s = m_vScale;
				for (Transform t = m_pParent; t != null; t = t.m_pParent) s = Vector3.Scale(s, t.m_vScale);
				return s;
			}
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p) { return localToWorldMatrix.MultiplyPoint3x4(p); }
		public Vector3 InverseTransformPoint(Vector3 p) { return localToWorldMatrix.inverse.MultiplyPoint3x4(p); }

		// in local space, as Unity's default (Space.Self)
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Rotate(Vector3 eulers) { m_qRot = m_qRot * Quaternion.Euler(eulers); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }
		public void Rotate(Vector3 axis, float angle) { m_qRot = m_qRot * Quaternion.AngleAxis(angle, axis); }
	}

	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
	}
}
