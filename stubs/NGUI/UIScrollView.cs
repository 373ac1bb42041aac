// Stand-in for NGUI's scrolling helpers: UIScrollView, SpringPanel, UITable and UIPopupList.
// Content bounds and layout are not modelled, so scrolling and repositioning leave the positions
// where the screens put them; SpringPanel moves its panel to the target and then switches off.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public void ResetPosition() { }
	public void Scroll(float delta) { }
}

public class SpringPanel : MonoBehaviour
{
	public Vector3	target;
	public float	strength	= 10f;

	static public SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	// The panel's clip offset follows the move, so the content stays in place under the clip.
	void Update()
	{
		Vector3 before = transform.localPosition;
		UIPanel panel = GetComponent<UIPanel>();
		transform.localPosition = target;
		if (panel != null) panel.clipOffset = new Vector2(panel.clipOffset.x - (target.x - before.x), panel.clipOffset.y - (target.y - before.y));
		enabled = false;
	}
}

public class UITable : MonoBehaviour
{
	public bool repositionNow;

	public void Reposition() { repositionNow = false; }

	void LateUpdate()
	{
		if (repositionNow) Reposition();
	}
}

public class UIPopupList : MonoBehaviour
{
}
