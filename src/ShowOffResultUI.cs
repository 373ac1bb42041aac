/*
 * Shows the result of a show-off match: both scores, an optional item reward, an optional coin
 * reward, and an OK button whose title reads win, loss or tie. Callers set the values with
 * SetInfo, and a callback with SetOnClick if they need one, before UpdateContents, which only
 * reads the stored fields. Clicking OK hides the screen and then runs the callback.
 */
using UnityEngine;

public class ShowOffResultUI : UI
{
	public delegate	void	Callback_OnClick ();
	Callback_OnClick		m_pOnClick = null;
	GameObject				m_pOkBtn = null;
	UILabel					m_pMyScore = null;
	UILabel					m_pOtherScore = null;
	int						m_iMyScore = 0;
	int						m_iOtherScore = 0;

	UITable					m_pTable = null;
	GameObject				m_pE_1 = null;
	UISprite				m_pItemIcon = null;
	UILabel					m_pItemCount = null;
	/// <summary>
	/// Starts at -1; a code with no matching item profile hides the item row.
	/// </summary>
	int						m_iRewardItemCode = -1;
	int						m_iRewardItemCount = 0;
	GameObject				m_pE_2 = null;
	UILabel					m_pCoin = null;
	int						m_iRewardCoin = 0;

	public ShowOffResultUI ()
	{
	}
	public override	void	Init ()
	{
		base.Init();
		m_pOkBtn = Find.FindChildObject(gameObject, "OkBtn");
		m_pMyScore = Find.FindChildComponentLabel(gameObject, "MyScore");
		m_pOtherScore = Find.FindChildComponentLabel(gameObject, "OtherScore");

		m_pTable = Find.FindChildComponentTable(gameObject, "Table");
		m_pE_1 = Find.FindChildObject(m_pTable.gameObject, "e_1");
		m_pE_2 = Find.FindChildObject(m_pTable.gameObject, "e_2");
		m_pItemIcon = Find.FindChildComponentSprite(gameObject, "ItemIcon");
		m_pItemCount = Find.FindChildComponentLabel(gameObject, "ItemCount");
		m_pCoin = Find.FindChildComponentLabel(gameObject, "Coin");
	}
	public override	void	ResetContents ()
	{
	}
	public	void	SetOnClick (Callback_OnClick pCallback)
	{
		m_pOnClick = pCallback;
	}
	protected override void OnUpdate (float dt)
	{
	}
	public	void	SetInfo (int iMyScore, int iOtherScore,int iRewardItemCode, int iRewardItemCount, int iRewardCoin)
	{
		m_iMyScore = iMyScore;
		m_iOtherScore = iOtherScore;

		m_iRewardItemCode = iRewardItemCode;
		m_iRewardItemCount = iRewardItemCount;
		m_iRewardCoin = iRewardCoin;
	}
	public	override	void	UpdateContents ()
	{
		base.UpdateContents();
		Text			pText = m_pFW.GetText();
		m_pMyScore.text = Func.GetCommaNumber(m_iMyScore);
		m_pOtherScore.text = Func.GetCommaNumber(m_iOtherScore);

		// item
		ItemTable		pItemTable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
		ItemTable.Profile	pItemProfile = pItemTable.GetProfile(m_iRewardItemCode);
		// The item row e_1 appears only when the code names an item in the ItemTable. If no atlas
		// is found for its icon, the sprite name falls back to "i0" on the sprite's current atlas.
		if (null == pItemProfile)
		{
			m_pE_1.SetActive(false);
		}
		else
		{
			m_pE_1.SetActive(true);
			UIAtlas		pAtlas = m_pFW.GetAtlasFromItemIconName(pItemProfile.icon);
			if (null == pAtlas)
				m_pItemIcon.spriteName = "i0";
			else
			{
				m_pItemIcon.atlas = pAtlas;
				m_pItemIcon.spriteName = pItemProfile.icon;
			}
			m_pItemCount.text = m_iRewardItemCount.ToString();
		}

		// coin
		if (0 < m_iRewardCoin)
		{
			m_pE_2.SetActive(true);
			m_pCoin.text = Func.GetCommaNumber(m_iRewardCoin);
		}
		else
		{
			m_pE_2.SetActive(false);
		}

		// The table is laid out again, because either row may have just been shown or hidden.
		m_pTable.repositionNow = true;

		// Equal scores read as TIE, and only a win plays the sound effect.
		if (m_iMyScore > m_iOtherScore)
		{
			UILabel	pOkBtn = Find.FindChildComponentLabel(m_pOkBtn, "Title");
			pOkBtn.text = pText.m_Text.VICTORY;
			m_pFW.GetSound().Play(Sound.eEffect.s_07d, m_pFW.GetEffectSoundDummy());
		}
		else if (m_iMyScore < m_iOtherScore)
		{
			UILabel	pOkBtn = Find.FindChildComponentLabel(m_pOkBtn, "Title");
			pOkBtn.text = pText.m_Text.DEFEAT;
		}
		else
		{
			UILabel	pOkBtn = Find.FindChildComponentLabel(m_pOkBtn, "Title");
			pOkBtn.text = pText.m_Text.TIE;
		}
	}

	public override	void	OnClick (GameObject over)
	{
		if (m_pOkBtn == over)
		{
			// The screen is hidden before the callback runs, and the callback may be null.
			SetVisible(false);
			if (null != m_pOnClick)
				m_pOnClick();
		}
	}
	public override	void	OnRecv (byte bGroup, byte bMsg, protocol pRes)
	{
	}
	protected override void OnVisible (bool Is)
	{
		if (true == Is)
		{	// ui transition
			UITransformAnimation pAnimation = gameObject.GetComponentInChildren<UITransformAnimation>();
			pAnimation.enabled = true;
		}
	}
};
