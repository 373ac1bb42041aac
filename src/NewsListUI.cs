/*
 * Shows the news list held in the NEWS_LIST save data as a scrolling table and keeps it filled
 * from the server. UpdateContents and the refresh button request the first page at offset 0, and
 * OnUpdate requests the next page when the scroll bar reaches its end. Each request shows
 * NetWaitUI. OnRecv hides it on reply 61 of group 1 and, on success, Refresh rebuilds the rows
 * from the save data. Rows are pooled Elem objects cloned from a hidden template, and the refresh
 * button has a ten-second cooldown.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class NewsListUI : UI {

	/// <summary>
	/// One pooled table row, holding the child widgets that Refresh writes into.
	/// </summary>
	private class Elem
	{	
		public	 GameObject			m_pContainer;
		public   UILabel			m_pDesc;
		public	 UILabel			m_pDate;
		/// <summary>
		/// Row index of the News shown in this row, which OnClick uses to look the news up again;
		/// it stays -1 until Refresh fills the row.
		/// </summary>
		public	 long				m_lRowIndex		= -1;

		public	 GameObject			m_pUnknownBtn;
	}
	private 	UIScrollBar				m_pScrollBar;

	/// <summary>
	/// Pool of rows; it only grows, and Refresh hides the rows it does not need.
	/// </summary>
	private		List<Elem>				m_tElem				= new List<Elem>();
	private		UITable					m_pTable;
	/// <summary>
	/// Hidden template row that CreateElem clones.
	/// </summary>
	private		GameObject				m_pElemSrc;

	private		GameObject				m_pScrollView;
	private		GameObject				m_pRefreshBtn; 
	private		UILabel					m_pRefreshTime;
	/// <summary>
	/// Seconds left on the refresh cooldown; 0 means no cooldown is running.
	/// </summary>
	private		float					m_fLeftRefreshTime = 0;
	/// <summary>
	/// True while a next-page request is waiting for its reply, so OnUpdate sends at most one at a
	/// time.
	/// </summary>
	private		bool					m_IsRequesting     = false;

	/// <summary>
	/// Scroll view position and clip offset captured in Init; restoring both returns the list to
	/// its top.
	/// </summary>
	private 	Vector3 				m_OriginalScrollViewLPos   = Vector3.zero;
	private 	Vector2 				m_fScrollViewPanelOffset   = Vector2.zero;
	private		float					REFRESH_SEC				   = 10.0f;

	public 	override void Init ()						{ base.Init(); 
														  m_pScrollBar = Find.FindChildComponentScrollBar(gameObject, "Scroll Bar"); 
                                                          m_pScrollView = Find.FindChildObject(gameObject, "ScrollView");
														  m_OriginalScrollViewLPos = m_pScrollView.transform.localPosition;
														  m_fScrollViewPanelOffset = m_pScrollView.GetComponent<UIPanel>().clipOffset;
                                                          m_pRefreshBtn = Find.FindChildObject(gameObject, "RefreshBtn");
														  m_pRefreshTime = Find.FindChildComponentLabel(m_pRefreshBtn, "LeftTime");
	                                                      m_pRefreshTime.gameObject.SetActive(false);

														  m_pTable	= Find.FindChildComponentTable(gameObject, "Table");
														  m_pElemSrc	= Find.FindChildObject(m_pTable.gameObject, "Elem");
														  m_pElemSrc.SetActive(false);
														}
	
	public 	override void ResetContents ()				{ m_IsRequesting = false; RefreshOriginalScrollViewPos(); }

	protected 	override void OnUpdate (float dt) 		{ NewsList pNewsList = m_pFW.GetSave(define.eSave.NEWS_LIST) as NewsList;

	    if(IsVisible())
	    {
	        // Kept nearly fully transparent on every visible frame.
	        m_pScrollBar.alpha = 0.001f;
	        // A value of 1 means the list is scrolled to its end, which triggers the next-page
	        // request.
	        if(1.0f <= m_pScrollBar.value)
	        {
	            if(true == pNewsList.IsExistNextNewsListFromServer() && false == m_IsRequesting)
	            {
					m_IsRequesting = true;
					WebNetExtend webNet = m_pFW.GetWebNet();
	            	req_news_list_u_s reqProtocol = req_news_list_u_s.GetInstance();
	            	reqProtocol.m_pAccount = Preference.GetAccountId();
	            	reqProtocol.m_pPassword = Preference.GetAccountPw(); 
	            	// The page offset comes from the save data, so paging continues from what has
	            	// already been loaded.
	            	reqProtocol.m_iOffset = pNewsList.GetNextOffset();  	
				  	webNet.Send_req_news_list_u_s(reqProtocol);

				  	UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
	            }
	        }
	    }
		// The countdown runs whether or not the list is visible.
		if(0.0f < m_fLeftRefreshTime)
		{
			m_fLeftRefreshTime -= dt;

			// Shows whole seconds, truncated; for example, 9.7 seconds left shows "9s" and 0.4
			// shows "0s".
			m_pRefreshTime.text = ((int)m_fLeftRefreshTime).ToString() + "s";

			// When the time runs out, the button is enabled again, the timer is clamped to 0 and
			// the label is hidden.
			if(m_fLeftRefreshTime <= 0.0f) 
			{
				m_pRefreshBtn.GetComponent<UIButton>().isEnabled = true;
				m_fLeftRefreshTime = 0.0f;
				m_pRefreshTime.gameObject.SetActive(false);
			}
		}
		}
	public 	void			RefreshOriginalScrollViewPos()
	{  
	    // A running SpringPanel would keep moving the panel, so it is disabled before the position
	    // is restored.
	    SpringPanel springPanel = m_pScrollView.GetComponent<SpringPanel>();
	    if((null != springPanel) && (true == springPanel.enabled)) 
	       springPanel.enabled = false;

		m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
		m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;
		// Puts the scroll bar back at its start, so the end-of-list check in OnUpdate is not met.
		m_pScrollBar.value = 0;
		}
	public 	override void	UpdateContents ()			{ base.UpdateContents();
		                                                   m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
														   m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;

		                                                   WebNetExtend webNet = m_pFW.GetWebNet();
	                                                       req_news_list_u_s reqProtocol = req_news_list_u_s.GetInstance();
	                                                       reqProtocol.m_pAccount = Preference.GetAccountId();
	                                                       reqProtocol.m_pPassword = Preference.GetAccountPw(); 
	                                                       // Offset 0 asks for the first page; the reply in
	                                                       // OnRecv then resets the scroll position.
	                                                       reqProtocol.m_iOffset = 0;
                                                           webNet.Send_req_news_list_u_s(reqProtocol);

                                                           UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

														   // The cooldown starts only when its label is hidden,
														   // so reopening the list during a countdown does not
														   // restart it.
														   if(false == m_pRefreshTime.gameObject.activeSelf)
														   {
															   m_pRefreshTime.gameObject.SetActive(true);
															   m_fLeftRefreshTime = REFRESH_SEC;
	                                                           m_pRefreshBtn.GetComponent<UIButton>().isEnabled = false;
														   }
														}

	public 			void	Refresh()
	{
		NewsList pNewsList = m_pFW.GetSave(define.eSave.NEWS_LIST) as NewsList;
		Text pText = m_pFW.GetText();

		// Rows are filled in the order of the save data; iRealCounter is the next pool slot to
		// use.
		int iRealCounter = 0;
        for(int i = 0; i < pNewsList.GetCount(); i++)
        {
            News pNews = pNewsList.Get(i);

        	// When there are more news items than rows, the pool grows by one clone named "e_"
        	// plus its slot.
        	if(iRealCounter >= m_tElem.Count)
        		m_tElem.Add(CreateElem(m_pTable.gameObject, "e_" + iRealCounter));

        	Elem pElem = m_tElem[iRealCounter];
        	iRealCounter++;

        	pElem.m_pContainer.SetActive(true);
        	pElem.m_pDesc.text = pNews.m_pDesc;
			// The parts are joined without zero padding, so a single-digit month, day, hour or
			// minute shows as one digit.
			pElem.m_pDate.text = pNews.m_sYear.ToString()+ "-" + pNews.m_bMonth + "-" + pNews.m_bDay + " " +
				                 pNews.m_bHour + ":" + pNews.m_bMin;

        	pElem.m_lRowIndex = pNews.m_lRowIndex;

        	// Default news hides the row button, while URL and movie news show it, titled with the
        	// MOVE or VIEW text; any other type leaves the button as the row last had it.
        	switch(pNews.m_eNews)
        	{
        	  case define.eNews.NEWS_DEFAULT:			{ pElem.m_pUnknownBtn.SetActive(false); } break;
        	  case define.eNews.NEWS_URL_MOVE:			{ pElem.m_pUnknownBtn.SetActive(true);
        		                            	  UILabel pTitle = Find.FindChildComponentLabel(pElem.m_pUnknownBtn, "Title");
				                                  pTitle.text = pText.m_Text.MOVE; } break;
        	  case define.eNews.NEWS_MOVIE_VIEW:		{ pElem.m_pUnknownBtn.SetActive(true);
        		                            	  UILabel pTitle = Find.FindChildComponentLabel(pElem.m_pUnknownBtn, "Title");
                                                  pTitle.text = pText.m_Text.VIEW; } break;
        	}
        }

		// Rows beyond the current count stay in the pool but are hidden.
		if(iRealCounter < m_tElem.Count)
		{
			for(int i = iRealCounter; i < m_tElem.Count; i++)
			{
				Elem pElem = m_tElem[i];
				if(true == pElem.m_pContainer.activeSelf)
					 pElem.m_pContainer.SetActive(false);
			}
		}

        // Asks the table to lay out its rows again after rows were shown or hidden.
        m_pTable.repositionNow = true;

		// Moving the bar from 1 to 0.99 puts it just below the end-of-list threshold that OnUpdate
		// uses for paging.
		if(1.0f <= m_pScrollBar.value)
		{
			m_pScrollBar.value = 0.99f;
		}
	}
	private 	Elem	CreateElem(GameObject pParent, string pName)
	{
		// The template is kept inactive, so it is switched on only around Instantiate; this makes
		// the clone start active.
		m_pElemSrc.SetActive(true);
		GameObject pObj = GameObject.Instantiate(m_pElemSrc) as GameObject;
		m_pElemSrc.SetActive(false);

		// Reparenting through transform.parent keeps the world pose and changes the local values,
		// so the template's local position, rotation and scale are saved and restored afterwards.
		UnityEngine.Vector3 tLocalPos = pObj.transform.localPosition;
        UnityEngine.Quaternion tLocalRot = pObj.transform.localRotation;
        UnityEngine.Vector3 tLocalScale = pObj.transform.localScale; 

		pObj.transform.parent = pParent.transform;
		pObj.transform.localPosition = tLocalPos;
        pObj.transform.localRotation = tLocalRot;
        pObj.transform.localScale = tLocalScale;

		pObj.name = pName;
		
		Elem pElem = new Elem();
		pElem.m_pContainer = pObj; 
		pElem.m_pDesc = Find.FindChildComponentLabel(pObj, "Desc"); 
		pElem.m_pUnknownBtn = Find.FindChildObject(pObj, "UnknownBtn"); 
		pElem.m_pDate = Find.FindChildComponentLabel(pObj, "Date"); 
		return pElem; }

	public 	override void	OnClick (GameObject over)
	{
	    // The refresh button sends the same first-page request and starts the same cooldown as
	    // UpdateContents.
	    if(m_pRefreshBtn == over)
		{
		    WebNetExtend webNet = m_pFW.GetWebNet();
	        req_news_list_u_s reqProtocol = req_news_list_u_s.GetInstance();
	        reqProtocol.m_pAccount = Preference.GetAccountId();
	        reqProtocol.m_pPassword = Preference.GetAccountPw(); 
	        reqProtocol.m_iOffset = 0;
            webNet.Send_req_news_list_u_s(reqProtocol);

		    UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

			if(false == m_pRefreshTime.gameObject.activeSelf)
			{
			    m_pRefreshTime.gameObject.SetActive(true);
			    m_fLeftRefreshTime = REFRESH_SEC;
	            m_pRefreshBtn.GetComponent<UIButton>().isEnabled = false;
			}

		}
		else
		{
		    NewsList pNewsList = m_pFW.GetSave(define.eSave.NEWS_LIST) as NewsList;
        
		    // Any other click is matched against each row's button; the first match handles the
		    // click and returns.
		    for(int i = 0; i < m_tElem.Count; i++)
        	{
        		Elem pElem = m_tElem[i];
        	
        		if(pElem.m_pUnknownBtn == over)
        		{
        			News pNews = pNewsList.GetFromRowIndex(pElem.m_lRowIndex);
        			// If a row's news is no longer in the save data, a warning is logged and
        			// nothing else happens.
        			if(null == pNews) { Debug.LogWarning("if(null == pNews)"); return; }

                	switch(pNews.m_eNews)
                	{
                	  // URL news opens its link through Application.OpenURL; movie news does
                	  // nothing here.
                	  case define.eNews.NEWS_URL_MOVE	:	{ Application.OpenURL(pNews.m_pUrl); } break;
                	  case define.eNews.NEWS_MOVIE_VIEW :	{} break;
                	}
                
                	return;
        		}
        	}
		}
	}

	protected override void OnVisible (bool Is)	{ if(true == Is) {} }

	/// <summary>
	/// Only message 61 of group 1 is handled; the wait overlay is hidden and m_IsRequesting is
	/// cleared whatever the result.
	/// </summary>
	public 	override void OnRecv(byte bGroup, byte bMsg, protocol pRes) { if(bGroup != 1)	return;
                                                                          switch(bMsg)
                                                                          {
                                                                          case 61 :
                                                                              {
                                                                                  UiMgr.ins.SetVisible(eUI.NetWaitUI, false);

                                                                                  res_news_list_s_u pProtocol = pRes as res_news_list_s_u;
                                                                                  if(pProtocol.m_eRes == define.eResult.SUCCESS)
                                                                                  {
                                                                                      Refresh();

                                                                                      // An offset of 0 means the first page came back, so
                                                                                      // the list scrolls back to its top.
                                                                                      if(0 == pProtocol.m_iOffset)
                                                                                      {
                                                                                          RefreshOriginalScrollViewPos();
                                                                                      }
                                                                                  }
                                                                                  m_IsRequesting = false;
                                                                              } break;
                                                                          }
                                                                        }
}
