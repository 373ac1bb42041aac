/*
 * Lets the user browse image files under the camera folder and choose one as the saved photo.
 * UpdateContents walks the folder tree and collects .jpg and .png paths. Becoming visible
 * schedules a Refresh coroutine, which loads up to twelve textures per batch into pooled list
 * entries. OnUpdate starts the next batch when the scroll bar reaches the end. m_iStartIndex and
 * m_IsLoading are shared between the coroutine and the update loop: batches resume where the last
 * one stopped, and the update loop starts nothing while a batch is loading. Clicking an entry
 * records its index, and the OK button stores that entry's path and has the main room UI refresh
 * its photo.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class PhotoSelectUI : UI
{
    /// <summary>
    /// One list entry cloned from the template; its index in m_tElem equals the index of its photo
    /// in m_tPhotoPath.
    /// </summary>
    private class Elem
    {
        public GameObject       m_pContainer;
		public string			m_pPath;
		public UILabel          m_pTitle;
        public UITexture        m_pBackground;
        public GameObject       m_pForcus;
    }

    private const int MAX_PER_REFRESH = 12;

    private GameObject					m_pScrollView;
	private GameObject					m_pCloseBtn;
	private GameObject					m_pOkBtn;

	private UIScrollBar					m_pScrollBar;
	private UITable						m_pTable;
	private GameObject					m_pElemSrc;
    
    private int                         m_iElemWidth;
    private int                         m_iElemHeight;

    private List<Elem>					m_tElem = new List<Elem>();
    /// <summary>
    /// -1 means nothing is selected, and the OK button then does nothing.
    /// </summary>
    private int                         m_iSelectedElem = -1;

    private List<string>				m_tPhotoPath = new List<string>();

	/// <summary>
	/// Captured in Init so RefreshOriginalScrollViewPos can return the list to its top.
	/// </summary>
	private	Vector3 					m_OriginalScrollViewLPos = Vector3.zero;
	private	Vector2						m_fScrollViewPanelOffset = Vector2.zero;

    private bool                        m_IsLoading = false;
	/// <summary>
	/// Index of the first photo in the next batch; it grows by MAX_PER_REFRESH per batch, even when
	/// fewer photos were loaded.
	/// </summary>
	private int							m_iStartIndex = 0;
    
	public override void Init()
	{
		base.Init();

		m_pScrollView = Find.FindChildObject(gameObject, ("ScrollView"));
        m_OriginalScrollViewLPos = m_pScrollView.transform.localPosition;
		m_fScrollViewPanelOffset = m_pScrollView.GetComponent<UIPanel>().clipOffset;
		m_pCloseBtn = Find.FindChildObject(gameObject, ("CloseBtn"));
		m_pOkBtn = Find.FindChildObject(gameObject, ("OkBtn"));

		m_pScrollBar = Find.FindChildComponentScrollBar(gameObject, ("Scroll Bar"));
		m_pTable = Find.FindChildComponentTable(gameObject, ("Table"));
		m_pElemSrc = Find.FindChildObject(m_pTable.gameObject, ("Elem"));

		UITexture dd = Find.FindChildComponentTexture(m_pElemSrc, ("Background"));
		// The template's texture size is the box that loaded photos are scaled to fit.
		m_iElemWidth = dd.width;
		m_iElemHeight = dd.height;
		// The template stays hidden so it never shows as an entry itself.
		m_pElemSrc.SetActive(false);
	}

	public override void ResetContents()
	{
        m_IsLoading = false;

		m_iStartIndex = 0;
		m_iSelectedElem = -1;
        // Entries are hidden, not destroyed, so later batches can reuse them.
        for(int i = 0; i < m_tElem.Count; ++i)
        {
            m_tElem[i].m_pContainer.SetActive(false);
        }

		m_tPhotoPath.Clear();

		m_pTable.repositionNow = true;

		RefreshOriginalScrollViewPos();
    }

    public void RefreshOriginalScrollViewPos()
    {
        // Disable spring
        SpringPanel springpanel = m_pScrollView.GetComponent<SpringPanel>();
        // Disabled so a running spring does not pull the panel away from the position restored
        // below.
        if(null != springpanel && springpanel.enabled == true)
        {
            springpanel.enabled = false;
        }

        // ScrollView Original Pos
		m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
		m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;
        m_pScrollBar.value = 0;
    }

	protected override void OnUpdate(float dt)
	{
		if(false == IsVisible())
			return;

        if (m_IsLoading)
            return;

		// The bar is made nearly invisible, but its value still drives paging. This is set every
		// frame.
		m_pScrollBar.alpha = 0.001f;

		// A value of 1 means the list is scrolled to its end.
		if(1f <= m_pScrollBar.value)
		{
			if(m_iStartIndex < m_tPhotoPath.Count)
			{
				m_pFW.StartCoroutine(Refresh(false));
			}
		}
	}

	private void LoadPhotoPaths(List<string> tPhotoPath, string pFindPath)
	{
		FileExplore dd = new FileExplore();
		dd.SetCurrentPath(pFindPath);
		dd.Open();
		string[] arrPathList = dd.GetFilePathList();
		byte[] arrTypeList = dd.GetFileTypeList();
		
		for(int i = 0; i < arrPathList.Length; ++i)
		{
			string pFullPath = arrPathList[i];
			
			// file
			if(arrTypeList[i] == 0)
			{
				int iIndex = pFullPath.LastIndexOf("/");
				if(-1 == iIndex || 0 == iIndex)
					continue;
				
				// The name keeps its leading slash, e.g. "/IMG_1.png", whose extension ".png"
				// upper-cases to ".PNG" and matches.
				string pFoundFile = pFullPath.Substring(iIndex, pFullPath.Length -iIndex);
				
				iIndex = pFoundFile.LastIndexOf(".");
				if(-1 == iIndex)
					continue;
				
				string pExtension = pFoundFile.Substring(iIndex, pFoundFile.Length - iIndex);
				pExtension = pExtension.ToUpper();
				if(pExtension.CompareTo(".JPG") == 0 || pExtension.CompareTo(".PNG") == 0)
				{
					tPhotoPath.Add(pFullPath);
				}
			}
			// dir
			else
			{
				LoadPhotoPaths(tPhotoPath, pFullPath);
			}
		}
	}

	public override void UpdateContents()
	{
		base.UpdateContents();

		m_tPhotoPath.Clear();
		LoadPhotoPaths(m_tPhotoPath, new FileExplore().GetCameraFolderPath());
	}
    
	private IEnumerator Refresh(bool IsScrollViewOriginPos)
    {
        m_IsLoading = true;
        UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

        for (int i = m_iStartIndex; i < m_tPhotoPath.Count; ++i)
        {
			// Limits each call to twelve photos, e.g. with m_iStartIndex 12 it loads indices 12 to
			// 23.
			if(i >= (MAX_PER_REFRESH + m_iStartIndex))
				break;
			
			string pFullPath = m_tPhotoPath[i];
			WWW pWWW = new WWW("file:///" + pFullPath);
			yield return new WaitForSeconds(0.1f);
			Debug.Log("Photo path- " + pFullPath);

			if(!pWWW.isDone)
				yield return pWWW;

			// A failed load leaves entry i untouched, so an entry created for it stays hidden.
			if(pWWW.bytesDownloaded <= 0)
			{
                Debug.Log("Load fail- " + pWWW.error);
            }
			else
			{
				// normal part
				{
					int iIndex = pFullPath.LastIndexOf("/");
					// Skips the slash; with no slash, -1 becomes 0 and the whole path is used.
					iIndex += 1;
					string pFileName = pFullPath.Substring(iIndex, pFullPath.Length -iIndex);
					
					// Grows the pool until index i exists; entries added here start hidden.
					while(i >= m_tElem.Count)
					{
						Elem pNewElem = CreateElem(m_pTable.gameObject, ("e_" + m_tElem.Count));
						pNewElem.m_pContainer.SetActive(false);
						m_tElem.Add(pNewElem);
					}

					Elem pElem = m_tElem[i];
                    pElem.m_pContainer.SetActive(true);
					
					pElem.m_pPath = pFullPath;
					pElem.m_pTitle.text = pFileName;
                    pElem.m_pForcus.SetActive(false);

					Texture2D pTex = pWWW.texture;
					Texture pOldTex = pElem.m_pBackground.mainTexture;
					pElem.m_pBackground.mainTexture = pTex;
					// The replaced texture is destroyed unless it is the template's own texture,
					// which clones share.
					if(null != pOldTex && pOldTex != pTex && pOldTex != Find.FindChildComponentTexture(m_pElemSrc, ("Background")).mainTexture)
						UnityEngine.Object.Destroy(pOldTex);
                    int iWidth = pTex.width;
                    int iHeight = pTex.height;
                    // Only one side is scaled to keep the aspect ratio, e.g. a 400x300 photo in a
                    // 200x200 box gets height 0.75*200 = 150.
                    if(iWidth > iHeight)
                    {
                        float fRatio = (float)iHeight / (float)iWidth;
                        pElem.m_pBackground.height = (int)(fRatio * m_iElemHeight);
                    }
                    else
                    {
                        float fRatio = (float)iWidth / (float)iHeight;
                        pElem.m_pBackground.width = (int)(fRatio * m_iElemWidth);
                    }
				}
			}
		}

        UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
		m_iStartIndex += MAX_PER_REFRESH;

		// Hides pooled entries past this batch, such as entries left from before a reset.
		for(int i = m_iStartIndex; i < m_tElem.Count; ++i)
		{
			m_tElem[i].m_pContainer.SetActive(false);
		}

        if(IsScrollViewOriginPos)
        {
            RefreshOriginalScrollViewPos();
        }
		
		m_pTable.repositionNow = true;
        m_IsLoading = false;

        // Moves the value just below 1, so OnUpdate asks for the next batch only when the user
        // scrolls to the end again.
        if(1f <= m_pScrollBar.value)
        {
            m_pScrollBar.value = 0.99f;
        }
    }

    /// <summary>
    /// Shows the focus marker only on the given entry; an index outside the list clears all
    /// markers.
    /// </summary>
    private void Highlight(int iElemIndex)
    {
        for (int i = 0; i < m_tElem.Count; ++i)
        {
            if (iElemIndex == i)
            {
                m_tElem[i].m_pForcus.SetActive(true);
            }
            else
            {
                m_tElem[i].m_pForcus.SetActive(false);
            }
        }
    }
    
	private Elem CreateElem(GameObject pParent, string pName)
	{
		// The template is activated only for the copy, so the clone starts active while the
		// template stays hidden.
		m_pElemSrc.SetActive(true);
		GameObject pNew = UnityEngine.Object.Instantiate(m_pElemSrc) as GameObject;
		m_pElemSrc.SetActive(false);

		// The local transform is saved and set again after reparenting, because assigning
		// transform.parent keeps the world pose and would change these values.
		Vector3 vPos = pNew.transform.localPosition;
		Quaternion qRot = pNew.transform.localRotation;
		Vector3 vScale = pNew.transform.localScale;

		pNew.transform.parent = pParent.transform;
		pNew.transform.localPosition = vPos;
		pNew.transform.localRotation = qRot;
		pNew.transform.localScale = vScale;
		pNew.name = (pName);

		Elem NewElem = new Elem();
		NewElem.m_pContainer = pNew;
		NewElem.m_pBackground = Find.FindChildComponentTexture(pNew, ("Background"));
		NewElem.m_pTitle = Find.FindChildComponentLabel(pNew, ("Title"));
		NewElem.m_pForcus = Find.FindChildObject(pNew, ("Forcus"));
		
		return NewElem;
	}

	public override void OnClick(GameObject over)
	{
		if(over == m_pCloseBtn)
        {
            SetVisible(false);
        }
        else if(over == m_pOkBtn)
        {
            if (m_iSelectedElem == -1)
                return;
			// Uses the path stored on the entry, which Refresh sets when that entry's photo loads.
			string pSelectedPhotoPath = m_tElem[m_iSelectedElem].m_pPath;
			Preference.SetPhotoPath(pSelectedPhotoPath);

			MainRoomSceneUI pRoomSceneUI = UiMgr.ins.Get(eUI.MainRoomSceneUI) as MainRoomSceneUI;
            // The photo refresh runs as a coroutine on m_pFW, while this UI hides at once.
            m_pFW.StartCoroutine(pRoomSceneUI.RefreshPhoto());

            SetVisible(false);
        }
        else
        {
            // Any other clicked object selects the entry whose container it is; objects that match
            // no entry are ignored.
            for (int i = 0; i < m_tElem.Count; ++i)
            {
                if (over == m_tElem[i].m_pContainer)
                {
                    Highlight(i);
                    m_iSelectedElem = i;
                    break;
                }
            }
        }
    }

	public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
    {
        // Only the group check is made; no message is handled.
        if(bGroup != 1)
            return;
    }

	protected override void OnVisible(bool Is)
	{
		if(true == Is)
		{
			UITransformAnimation pUITransformAnimation = (UITransformAnimation)gameObject.GetComponentInChildren(typeof(UITransformAnimation));
			pUITransformAnimation.enabled = true;

			// After a 0.5 second delay, the first batch loads and the scroll view resets to its
			// top.
			m_pFW.GetDelaySequence().Add(0, 0.5f, null, null, delegate() {
				m_pFW.StartCoroutine(Refresh(true));
			});
		}
    }
}
