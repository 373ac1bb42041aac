/*
 * Shows downloadable notice images one at a time. SetVisible(true) does not open the panel at
 * once; it starts a coroutine that downloads the notice table, picks the first notice not hidden
 * in the last 24 hours, loads its image and only then shows the panel. The close and hide buttons
 * advance m_iCurrNoticeIndex to the next showable notice and load its image. When none is left,
 * the panel closes and an attendance count request is sent, in most paths only once the tutorial
 * step has reached NUM_OF_TUTOSTEP.
 */
using UnityEngine;
using System.Collections;
using System;

public class NoticeUI : UI {

    GameObject m_pCloseBtn;
    GameObject m_pActionBtn;
	GameObject m_pHideBtn;
	GameObject m_pConnectFail;
	UITexture m_pNotice;
	/// <summary>
	/// Index of the notice on screen; -1 means none has been shown.
	/// </summary>
	int m_iCurrNoticeIndex = -1;
	
	public NoticeUI()
	{
	}
	
	public override void Init() 
	{
		base.Init();

		m_pCloseBtn              = Find.FindChildObject( gameObject, "CloseBtn"); 
        m_pActionBtn   = Find.FindChildObject( gameObject, "ActionBtn");         
        m_pHideBtn = Find.FindChildObject( gameObject, "HideBtn");
	    m_pConnectFail = Find.FindChildObject( gameObject, "ConnectFail");  
	    m_pNotice = Find.FindChildComponentTexture(gameObject, "Notice");  
	}

	public override void ResetContents()
	{
		m_iCurrNoticeIndex = -1;
	}

	protected override void OnUpdate( float dt )
    {
    }
  
	IEnumerator DownloadNoticeTableAndFirstNoticeImg()
	{
		UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

        //Notice 목록 받아오기
		WWW www = new WWW("http://patch.example/notice/notice.xml");

        // Yielding the WWW suspends the coroutine until the download completes.
        if(www.isDone == false) yield return www;	
        Debug.Log("download complete");

		NoticeTable		pNotiTable	= m_pFW.GetSave(define.eSave.NOTICE) as NoticeTable;
		// The table is emptied before parsing so entries from an earlier download do not linger. A
		// parse exception shows the connection-failure marker instead of stopping the coroutine.
		pNotiTable.Clear();	
        try {
            if(pNotiTable.ReadFromText(www.text) == false) Debug.LogError("if(!pNotiTable.ReadFromText(www.text))");
        }
        catch(System.Exception ex)
        {
            Debug.LogException(ex);
            m_pConnectFail.SetActive(true);
        }

		if(pNotiTable.GetCount() > 0)
		{	
			//show시도 리스트중 하나 추출후 보여주기
			int iShowNoticeIndex = -1;
			// Takes the first notice that IsCanShowNoticeFromIndex allows, in table order.
			for(int i=0; i<pNotiTable.GetCount(); i++)
			{
				bool isShow = IsCanShowNoticeFromIndex(i);
				if(isShow == true) 
				{
					iShowNoticeIndex = i;
					break;
				}		
			}
			
			//보여줄 수 있는 공지사항이 없으므로 팝업창 그냥 닫기
			if(iShowNoticeIndex == -1)
			{
                base.SetVisible(false);

                UiMgr.ins.SetVisible(eUI.NetWaitUI, false);

                //출석카운트 얻어오기 
                {
                    WebNetExtend	pWebNet = m_pFW.GetWebNet();
                    req_attendance_count_u_s req = req_attendance_count_u_s.GetInstance();
                    req.m_pAccount 				= Preference.GetAccountId();
                    req.m_pPassword 			= Preference.GetAccountPw();
                    pWebNet.Send_req_attendance_count_u_s(req);	
                }

				// Ends the coroutine here, so the NetWaitUI hide at the end is skipped; it was
				// already hidden above.
				yield break;
			}	

			//1. 이미지 다운로드
			NoticeTable.Profile	pNoticePf 	= pNotiTable.GetProfile(iShowNoticeIndex);
			www = new WWW("http://patch.example/notice/" + pNoticePf.img_url);
			if(www.isDone == false) yield return www;	

			//2. 셋팅
			m_pNotice.mainTexture = www.texture;
			m_iCurrNoticeIndex = iShowNoticeIndex;
            // base.SetVisible is used because this class's own SetVisible(true) would start the
            // download coroutine again.
            base.SetVisible(true);
        }
        else
        {
            base.SetVisible(false); //공지사항이 아예 없으므로 다이얼로그 닫고 출석카운트 받아와야함
            User pUser = m_pFW.GetMy();
            if(pUser.GetTutoStep() == define.eTutoStep.NUM_OF_TUTOSTEP)
            {
                //출석카운트 얻어오기
                WebNetExtend    pWebNet = m_pFW.GetWebNet();
                req_attendance_count_u_s req = req_attendance_count_u_s.GetInstance();
                req.m_pAccount              = Preference.GetAccountId();
                req.m_pPassword             = Preference.GetAccountPw();
                pWebNet.Send_req_attendance_count_u_s(req);
            }
        }

        UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
	}
	IEnumerator DownloadNoticeImg(int iNoticeIndex)
	{
		UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
		NoticeTable		pNotiTable	= m_pFW.GetSave(define.eSave.NOTICE) as NoticeTable;
		// An index past the end leaves the current texture in place and only toggles the wait
		// indicator.
		if(iNoticeIndex < pNotiTable.GetCount() )
		{
			NoticeTable.Profile	pNoticePf 	= pNotiTable.GetProfile(iNoticeIndex);
			WWW www = new WWW("http://patch.example/notice/" + pNoticePf.img_url);
			if(www.isDone == false) yield return www;	
			m_pNotice.mainTexture = www.texture;
		}
		UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
	}

	public override void UpdateContents()
	{
		base.UpdateContents();
		m_pConnectFail.SetActive(false);
	}
	
	public override void OnClick(GameObject over)
	{
		if(over == m_pCloseBtn)
		{
			// With -1, no notice was shown, so the panel just closes and requests the attendance
			// count, without the tutorial check used elsewhere.
			if(m_iCurrNoticeIndex == -1) 
            {
                SetVisible(false); //공지사항이 아예 없으므로 다이얼로그 닫고 출석카운트 받아와야함

                //출석카운트 얻어오기
                WebNetExtend    pWebNet = m_pFW.GetWebNet();
                req_attendance_count_u_s req = req_attendance_count_u_s.GetInstance();
                req.m_pAccount              = Preference.GetAccountId();
                req.m_pPassword             = Preference.GetAccountPw();
                pWebNet.Send_req_attendance_count_u_s(req);
            }
			else
			{
				//보여주기 리스트중 현재 인덱스에서 다음꺼 찾기
				NoticeTable		pNotiTable	= m_pFW.GetSave(define.eSave.NOTICE) as NoticeTable;
				bool isNextShow = false;
				// The pre-increment starts the search after the current notice. With the index at
				// 0 and three notices, it tests 1 and then 2; if neither can be shown, the index
				// ends at 3 and the panel closes.
				while((++m_iCurrNoticeIndex) < pNotiTable.GetCount() )
				{
					bool isShow = IsCanShowNoticeFromIndex(m_iCurrNoticeIndex);
					if(isShow == true) 
					{
						isNextShow = true;
						break;
					}			
				}
								
				if(isNextShow == true)
				{
					//그다음 대상 다운로드
					m_pFW.StartCoroutine(DownloadNoticeImg(m_iCurrNoticeIndex));
				}
				else
				{
					//공지사항창 닫기
					SetVisible(false);

                    //출석카운트 얻어오기
                    User pUser = m_pFW.GetMy();
                    if(pUser.GetTutoStep() == define.eTutoStep.NUM_OF_TUTOSTEP)
                    {
                        WebNetExtend    pWebNet = m_pFW.GetWebNet();
                        req_attendance_count_u_s req = req_attendance_count_u_s.GetInstance();
                        req.m_pAccount              = Preference.GetAccountId();
                        req.m_pPassword             = Preference.GetAccountPw();
                        pWebNet.Send_req_attendance_count_u_s(req);
                    }
				}			
			}
		}	
		else if(over == m_pActionBtn)
		{
            //외부 브라우저 열기
            NoticeTable pNotiTable  = m_pFW.GetSave(define.eSave.NOTICE) as NoticeTable;
            // Guards both -1 and an index past the end before reading the notice's link.
            if(m_iCurrNoticeIndex >= 0 && m_iCurrNoticeIndex < pNotiTable.GetCount())
            {
                NoticeTable.Profile pNoticePf  = pNotiTable.GetProfile(m_iCurrNoticeIndex);
                Application.OpenURL(pNoticePf.move_url);
            }
		}
		else if(over == m_pHideBtn)
		{			
			//오늘 그만 보기 실행시간 기록
			Preference.SetNoticeHideStartDate(m_iCurrNoticeIndex, DateTime.Now);
			

			NoticeTable		pNotiTable	= m_pFW.GetSave(define.eSave.NOTICE) as NoticeTable;
			bool isNextShow = false;
			while((++m_iCurrNoticeIndex) < pNotiTable.GetCount() )
			{
				bool isShow = IsCanShowNoticeFromIndex(m_iCurrNoticeIndex);
				if(isShow == true) 
				{
					isNextShow = true;
					break;
				}			
			}
							
			if(isNextShow == true)
			{
				//그다음 대상 다운로드
				m_pFW.StartCoroutine(DownloadNoticeImg(m_iCurrNoticeIndex));
			}
			else
			{
				//공지사항창 닫기
				SetVisible(false);

				//출석카운트 얻어오기
                User pUser = m_pFW.GetMy();
                if(pUser.GetTutoStep() == define.eTutoStep.NUM_OF_TUTOSTEP)
                {
				    WebNetExtend	pWebNet = m_pFW.GetWebNet();
				    req_attendance_count_u_s req = req_attendance_count_u_s.GetInstance();
				    req.m_pAccount 				= Preference.GetAccountId();
				    req.m_pPassword 			= Preference.GetAccountPw();
				    pWebNet.Send_req_attendance_count_u_s(req);	
                }
			}			
		}
	}

	public override void SetVisible(bool Is)
	{
		if(Is == true)
		{
			// Showing is deferred: the coroutine decides whether the panel appears at all.
			m_pFW.StartCoroutine(DownloadNoticeTableAndFirstNoticeImg());
		}
		else
		{
			base.SetVisible(Is);
		}
	}

	protected override void OnVisible(bool Is)
	{
		if(Is == true)
		{
			// Re-enables the child transform animation so it replays on every open.
			UITransformAnimation re = gameObject.GetComponentInChildren<UITransformAnimation>();
			re.enabled = true;
		}
	}

	/// <summary>
	/// A notice is hidden until 86400 seconds after its recorded hide time. Hidden 10 hours ago
	/// gives 36000 seconds and returns false; a hide time in the future gives a negative span and
	/// also returns false.
	/// </summary>
	bool IsCanShowNoticeFromIndex(int iIndex)
	{
		DateTime 	hidestartdate 		= Preference.GetNoticeHideStartDate(iIndex);
		DateTime 	currdate 			= DateTime.Now;
		TimeSpan 	timespan_from_hide	= currdate.Subtract(hidestartdate);
		double		second				= timespan_from_hide.TotalSeconds;
		if(second < 24.0 * 3600.0) return false;
		return true;
	}
};
