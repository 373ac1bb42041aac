// Stand-in for NGUI's UIRect and UIWidget: the base of everything drawn, with its colour, alpha and
// size. Nothing is drawn; the values are kept for the code that reads them back.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	Color	m_pColor	= Color.white;
	int		m_iWidth	= 100;
	int		m_iHeight	= 100;

	public Color color { get { return m_pColor; } set { m_pColor = value; } }
	public override float alpha { get { return m_pColor.a; } set { m_pColor.a = value; } }
	public int width { get { return m_iWidth; } set { m_iWidth = value; } }
	public int height { get { return m_iHeight; } set { m_iHeight = value; } }
}

public class UILabel : UIWidget
{
	public int	fontSize	= 16;
	string		m_pText		= "";

	public string text { get { return m_pText; } set { m_pText = value ?? ""; } }

	// Size of the printed text: half the font size per narrow character, the full size per wide one
	// (Hangul, CJK), one font size of height per line.
	public Vector2 printedSize
	{
		get
		{
			string[] lines = m_pText.Split('\n');
			float w = 0f;
			foreach (string line in lines)
			{
				float x = 0f;
				foreach (char c in line) x += c < 0x1100 ? fontSize * 0.5f : fontSize;
				if (x > w) w = x;
			}
			return new Vector2(w, lines.Length * fontSize);
		}
	}
}

public class UIBasicSprite : UIWidget
{
	float m_fFillAmount = 1f;

	public float fillAmount { get { return m_fFillAmount; } set { m_fFillAmount = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite
{
	public UIAtlas	atlas;
	public string	spriteName;
}

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
}

// An atlas: here just the names of the sprites it holds. GetSprite gives the name, or null when the
// atlas has no such sprite.
public class UIAtlas : MonoBehaviour
{
	public System.Collections.Generic.List<string> spriteList = new System.Collections.Generic.List<string>();

	public string GetSprite(string name) { return spriteList.Contains(name) ? name : null; }
}
