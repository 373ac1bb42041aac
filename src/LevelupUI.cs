/*
 * Level-up popup listing the items unlocked at the player's level and then the items that stop
 * being usable at it. It also shows the level's reward, a sex-dependent image and up to three
 * description lines. UpdateContents fills pooled rows cloned from a hidden template. Init must run
 * first, since it caches the child widgets and the scroll view's start state. The get button adds
 * the reward to the inventory and closes the popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class LevelupUI : UI
{
	/// <summary>
	/// Cap on description lines; longer lists are sampled at random down to this count.
	/// </summary>
	private const int MAX_DESC_COUNT = 3;


	private class Elem
	{
		public GameObject	m_pContainer	= null;
		public UISprite		m_pIcon			= null;
		public GameObject	m_pNotUse		= null;
		public UILabel		m_pName			= null;
	}


	private UILabel				m_pLvDesc		= null;
	private GameObject			m_pGetBtn		= null;

	private GameObject			m_pMale			= null;
	private GameObject			m_pFemale		= null;

	private UISprite			m_pItemIcon		= null;
	private UILabel				m_pItemCount	= null;
	private UILabel				m_pItemName		= null;

	private GameObject			m_pNoMsg		= null;
	private GameObject			m_pScrollView	= null;
	private UITable				m_pTable		= null;
	private GameObject			m_pElemSrc		= null;
	private List<Elem>			m_tElem			= new List<Elem>();

	/// <summary>
	/// Captured in Init so every UpdateContents can return the list to its starting scroll
	/// position.
	/// </summary>
	private Vector3				m_OriginalScrollViewLPos	= Vector3.zero;
	private Vector2				m_fScrollViewPanelOffset	= Vector2.zero;

	public LevelupUI()	: base()
	{
		
	}

	public override void		Init()
	{
		base.Init();

		m_pLvDesc		= Find.FindChildComponentLabel(gameObject, "LvDesc");
		m_pGetBtn		= Find.FindChildObject(gameObject, "GetBtn");

		m_pItemIcon		= Find.FindChildComponentSprite(gameObject, "ItemIcon");
		m_pItemCount	= Find.FindChildComponentLabel(gameObject, "ItemCount");
		m_pItemName		= Find.FindChildComponentLabel(gameObject, "ItemName");

		m_pFemale		= Find.FindChildObject(gameObject, "Female");
		m_pMale			= Find.FindChildObject(gameObject, "Male");

		m_pNoMsg		= Find.FindChildObject(gameObject, "NoMsg");
		m_pScrollView	= Find.FindChildObject(gameObject, "ScrollView");

		m_OriginalScrollViewLPos = m_pScrollView.transform.localPosition;
		m_fScrollViewPanelOffset = m_pScrollView.GetComponent<UIPanel>().clipOffset;

		m_pTable		= Find.FindChildComponentTable(gameObject, "Table");
		m_pElemSrc		= Find.FindChildObject(m_pTable.gameObject, "Elem");
		m_pElemSrc.SetActive(false);
	}

	public override void		ResetContents()
	{
	}

	protected override void		OnUpdate(float dt){}


	private Elem CreateElem(GameObject pParent, string pName)
	{
		// The template is active only while it is cloned, so the copy starts active while the
		// template goes back to hidden.
		m_pElemSrc.SetActive(true);
		GameObject pObj = (GameObject)GameObject.Instantiate(m_pElemSrc);
		m_pElemSrc.SetActive(false);
		
		// Assigning transform.parent keeps the world position, so the local position, rotation and
		// scale are saved here and restored after reparenting.
		Vector3 pLPos = pObj.transform.localPosition;
		Quaternion pRot = pObj.transform.localRotation;
		Vector3 pScale = pObj.transform.localScale;
		
		pObj.transform.parent		= pParent.transform;
		pObj.transform.localPosition = pLPos;
		pObj.transform.localRotation = pRot;
		pObj.transform.localScale	= pScale;
		
		pObj.name					= pName;
		
		Elem pElem = new Elem();
		
		pElem.m_pContainer	= pObj;
		pElem.m_pIcon		= Find.FindChildComponentSprite(pObj, "Icon");
		pElem.m_pNotUse		= Find.FindChildObject(pObj, "NotUse");
		pElem.m_pName		= Find.FindChildComponentLabel(pObj, "Name");
		return pElem;
	}

	public override void		UpdateContents()
	{
		base.UpdateContents();
		
		User pUser = m_pFW.GetMy();
		int iLv = pUser.GetLv();

		// Resets the scroll position and clip offset so a new list is not shown at an earlier
		// scroll.
		m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
		m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;
		
		ItemTable pItemTable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
		
		// iPos counts filled rows across both loops, so unlocked items come first and expired
		// items follow in the same pool.
		int iPos = 0;
		Dictionary<int,ItemTable.Profile>.Enumerator pIter = pItemTable.GetIterator();
		while ( pIter.MoveNext() )
		{
			ItemTable.Profile pIProf = pIter.Current.Value;
			// Unlocked now: at level 10, an item with min_lv 10 is listed without the not-usable
			// marker.
			if ( pIProf.min_lv != iLv ) continue;
			
			if ( iPos >= m_tElem.Count )
			{
				m_tElem.Add(CreateElem(m_pTable.gameObject, "e_" + iPos));
			}
			
			Elem pElem = m_tElem[iPos++];
			
			m_pFW.ChangeItemIcon(pElem.m_pIcon, pIProf.icon);
			pElem.m_pName.text = pIProf.name;
			pElem.m_pNotUse.SetActive(false);
			pElem.m_pContainer.SetActive(true);
		}

		pIter = pItemTable.GetIterator();
		while ( pIter.MoveNext() )
		{
			ItemTable.Profile pIProf = pIter.Current.Value;
			// Expired now: at level 10, an item with max_lv 9 gives 9 + 1 == 10 and is listed with
			// the not-usable marker shown.
			if ( pIProf.max_lv + 1 != iLv ) continue;
			
			if ( iPos >= m_tElem.Count )
			{
				m_tElem.Add(CreateElem(m_pTable.gameObject, "e_" + iPos));
			}
			
			Elem pElem = m_tElem[iPos++];
			
			m_pFW.ChangeItemIcon(pElem.m_pIcon, pIProf.icon);
			pElem.m_pName.text = pIProf.name;
			pElem.m_pNotUse.SetActive(true);
			pElem.m_pContainer.SetActive(true);
		}

		// Hides rows left over from an earlier update that had more entries.
		for ( int i = iPos; i < m_tElem.Count; ++i )
		{
			m_tElem[i].m_pContainer.SetActive(false);
		}
		
		m_pTable.repositionNow = true;
		if ( iPos <= 0 ) m_pNoMsg.SetActive(true);
		else m_pNoMsg.SetActive(false);
		

		LevelupTable pLvTable = m_pFW.GetSave(define.eSave.LEVELUP) as LevelupTable;
		LevelupTable.Profile pProf = pLvTable.GetProfile(iLv);

		ItemTable pIT = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
		ItemTable.Profile pRewardProf = pIT.GetProfile(pProf.item);

		// A reward code with no item profile hides the icon, count and name widgets.
		if ( null == pRewardProf )
		{
			m_pItemIcon.gameObject.SetActive(false);
			m_pItemCount.gameObject.SetActive(false);
			m_pItemName.gameObject.SetActive(false);
		}
		else
		{
			m_pItemIcon.gameObject.SetActive(true);
			m_pItemCount.gameObject.SetActive(true);
			m_pItemName.gameObject.SetActive(true);

			m_pFW.ChangeItemIcon(m_pItemIcon, pRewardProf.icon);
			m_pItemCount.text = pProf.count.ToString();
			m_pItemName.text = pRewardProf.name;
		}


		
		switch ( pUser.GetSex() )
		{
		case define.eSex.MALE:
			m_pFemale.SetActive(true);
			m_pMale.SetActive(false);
			break;
			
		case define.eSex.FEMALE:
			m_pMale.SetActive(true);
			m_pFemale.SetActive(false);
			break;
		}

		m_pLvDesc.text = string.Empty;
		LevelupDescTable pLevelupDescTable = m_pFW.GetSave(define.eSave.LEVELUP_DESC) as LevelupDescTable;
		List<LevelupDescTable.Profile> tLevelupDescProf = pLevelupDescTable.GetProfile(iLv);

		// Three or fewer lines are joined in table order, with newlines between them and none at
		// the end.
		if ( tLevelupDescProf.Count <= MAX_DESC_COUNT )
		{
			for( int i= 0; i < tLevelupDescProf.Count; ++i )
			{
				LevelupDescTable.Profile pLevelupDescPro = tLevelupDescProf[i];
				m_pLvDesc.text = m_pLvDesc.text + pLevelupDescPro.desc;
				if ( (i + 1) < tLevelupDescProf.Count )m_pLvDesc.text = m_pLvDesc.text + "\n" ;
			}
		}
		else
		{
			List<LevelupDescTable.Profile> tLevelupDescProfTemp = new List<LevelupDescTable.Profile>();

			for( int i= 0; i < tLevelupDescProf.Count; ++i )
			{
				tLevelupDescProfTemp.Add(tLevelupDescProf[i]);
			}

			for( int i= 0; i < MAX_DESC_COUNT; ++i )
			{
				// Random.Range with ints excludes 10000, and the remainder picks an index; for
				// example, 7342 % 5 = 2 with five entries. Removal prevents repeats.
				int iRand = UnityEngine.Random.Range(0,10000) % tLevelupDescProfTemp.Count;

				m_pLvDesc.text = m_pLvDesc.text + tLevelupDescProfTemp[iRand].desc;
				tLevelupDescProfTemp.RemoveAt(iRand);
				if ( (i + 1) < MAX_DESC_COUNT )m_pLvDesc.text = m_pLvDesc.text + "\n" ;
			}	

		}
	}

	public override void		OnClick( GameObject over )
	{
		User pUser = m_pFW.GetMy();
		
		// The reward is looked up by the current level. An existing stack grows by count,
		// otherwise a new entry is inserted, and count is narrowed to short. The popup closes even
		// without a level profile.
		if ( over == m_pGetBtn )
		{
			LevelupTable pLvTable = m_pFW.GetSave(define.eSave.LEVELUP) as LevelupTable;
			LevelupTable.Profile pProf = pLvTable.GetProfile(pUser.GetLv());

			if ( null != pProf )
			{
				InvenItem pInvenItem = pUser.GetItemFromInven(pProf.item);

				if ( null == pInvenItem )
				{
					pUser.InsertItemToInven(pProf.item, (short)pProf.count, 0);
				}
				else
				{
					pInvenItem.m_sCount += (short)pProf.count;
				}
			}
			
			SetVisible(false);
		}
	}


	public override void		OnRecv(byte bGroup, byte bMsg, protocol pRes)
	{
		if ( bGroup != 1 )
			return;
	}


	protected override void OnVisible(bool Is)
	{
		if ( Is )
		{
			UITransformAnimation anim = gameObject.GetComponentInChildren<UITransformAnimation>();
			anim.enabled = true;
			
			// The list sits on the Hide layer while the popup opens. The callback queued on the
			// framework's delay sequence with 0.4f puts it back on the UI layer.
			Func.ChangeLayer(m_pScrollView, LayerMask.NameToLayer("Hide"));
			DelaySequence seq = m_pFW.GetDelaySequence();
			seq.Add(0, 0.4f, null, null,
				delegate()
				{
					Func.ChangeLayer(m_pScrollView, LayerMask.NameToLayer("UI"));
				});
		}
	}
}
