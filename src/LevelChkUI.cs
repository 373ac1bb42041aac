/*
 * Popup that shows a level-requirement message at a given position when the player's level is
 * below an item's minimum. Any click, press or release hides it again. Init must run before the
 * other calls, since it looks up the message label and container by child name.
 */
using UnityEngine;


public class LevelChkUI : UI
{
	GameObject	m_pLvChkMsg		= null;
	UILabel		m_pMsg			= null;

	public LevelChkUI()	: base()
	{
		
	}

	public override void		Init()
	{
		base.Init();
		
		m_pMsg		= Find.FindChildComponentLabel(gameObject, "Msg");
		m_pLvChkMsg = Find.FindChildObject(gameObject, "LvChkMsg");
	}

	public override void		ResetContents()
	{
		m_pMsg.text = string.Empty;
	}

	public void SetMsg(string pMsg)
	{
		m_pMsg.text = pMsg;
	}

	public string GetMsg()
	{
		return m_pMsg.text;
	}

	/// Shows the item's minimum level at pos when the player is below it.
	public void LvChkPop(int iItemCode, Vector3 pos)
	{
		ItemTable.Profile pPf = (m_pFW.GetSave(define.eSave.ITEM) as ItemTable).GetProfile(iItemCode);
		// Returns silently for an unknown item code or when the level already meets min_lv. For
		// example, level 5 with min_lv 5 shows nothing, while level 4 shows the level text
		// followed by 5.
		if (null == pPf || m_pFW.GetMy().GetLv() >= pPf.min_lv)
			return;
		// Only the message object moves; the popup root stays where it is.
		m_pLvChkMsg.transform.position = pos;
		SetMsg(m_pFW.GetText().m_Text.LEVEL + " " + pPf.min_lv);
		SetVisible(true);
	}

	protected override void	OnUpdate( float dt ) {}

	public override void		UpdateContents()
	{
		base.UpdateContents();
	}

	public override void		OnClick( GameObject over )
	{
		Debug.Log("onclickTest - " + over);
		SetVisible(false);
	}

	public override void		OnPress( GameObject over, bool IsPressed )
	{
		SetVisible(false);
	}

	public override void		OnRelease( GameObject over )
	{
		SetVisible(false);
	}


	protected override void OnVisible(bool Is)
	{
		if ( Is )
		{
			// The child transform animation is enabled each time the popup becomes visible, and
			// nothing is done on hide.
			UITransformAnimation anim = gameObject.GetComponentInChildren<UITransformAnimation>();
			anim.enabled = true;
		}
	}
}
