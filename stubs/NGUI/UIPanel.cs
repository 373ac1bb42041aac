// Stand-in for NGUI's UIPanel and UIDrawCall.Clipping: a panel's alpha and its clip region and
// offset, kept as values (nothing is drawn or clipped).
using UnityEngine;

public class UIPanel : UIRect
{
	float m_fAlpha = 1f;

	public override float alpha { get { return m_fAlpha; } set { m_fAlpha = Mathf.Clamp01(value); } }
	public Vector2				clipOffset;
	public Vector4				baseClipRegion;
	public UIDrawCall.Clipping	clipping	= UIDrawCall.Clipping.None;
}

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping
	{
		None,
		SoftClip,
	}
}
