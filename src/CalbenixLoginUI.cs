/*
 * Drives a panel that links the current game account to a calbenix ID and password, or to an
 * easy-login ID and key, and shows which link is done. Init caches the child objects once.
 * UpdateContents and ResetContents restore the scroll view, then choose the login layer or the
 * interlock layer from the User's two interlock flags. OnClick checks the input, asks for
 * confirmation and sends a request while the wait UI shows; OnRecv hides that wait UI and switches
 * layers by the result. A coroutine fetches a semicolon-separated notice and its image into
 * notice_list and the notice widgets.
 */
using UnityEngine;
using System;
using System.Collections;

public class CalbenixLoginUI : UI
{
    GameObject		m_pScrollView;
    GameObject		m_pCloseBtn;
    UIInput			m_pIDInput;
    UIInput			m_pPWInput;
    GameObject		m_pLoginBtn;
    GameObject		m_pJoinBtn;
    GameObject		m_pFindBtn;
	GameObject		m_pLoginLayer;
	GameObject		m_pInterlockLayer;
    GameObject		m_pEdaymallBtn;
    UILabel			m_pName;
    UITexture		m_pCalbenixNotice;
    UILabel			m_pCalbenixText;
    UILabel			m_pConnectFail;
    GameObject		m_pActionBtn;

	/// <summary>
	/// Captured in Init, before any scrolling, so RefreshOriginalScrollViewPos can put the scroll
	/// view back where it started.
	/// </summary>
	Vector3			m_OriginalScrollViewLPos = Vector3.zero;
	Vector2			m_fScrollViewPanelOffset = Vector2.zero;

    /// <summary>
    /// Fields of the downloaded notice split on ';': index 0 is the label text, index 1 an image
    /// name added to the notice path, and index 2 an optional link for m_pActionBtn. Stays null
    /// until a download gives at least two fields, and is set back to null when one gives fewer.
    /// </summary>
    string[]        notice_list = null;

	GameObject		m_pNaverLoginBtn;
	GameObject		m_pFacebookLoginBtn;
	GameObject		m_pCalbenixCoinBtn;
	GameObject		m_pEasyLoginBtn;
	GameObject		m_pKeyCheckBtn;
	GameObject		m_pFaceKeycheckBtn;
	UIInput			m_pEasyIdInput;
	UIInput			m_pKeyCheckInput;
	UILabel			m_pInterlock_calbenix;
	UILabel			m_pInterlock_naver;

	/// <summary>
	/// Sent as the request flag by NaverInterlock. It is -1 until a non-guest click on
	/// m_pNaverLoginBtn or m_pFacebookLoginBtn sets it to 1.
	/// </summary>
	int				m_iFlag = -1;

//--------------------------------------------------------------------------------------------------
	public override void Init()
    {
        base.Init();
        // Init has to run before any other member, because every other method uses these cached
        // references directly.
        m_pScrollView       = Find.FindChildObject(gameObject, "ScrollView");
		// The scroll view's starting position and panel clip offset are saved as the pair
		// RefreshOriginalScrollViewPos restores.
		m_OriginalScrollViewLPos = m_pScrollView.transform.localPosition;
		m_fScrollViewPanelOffset = m_pScrollView.GetComponent<UIPanel>().clipOffset;
        m_pCloseBtn         = Find.FindChildObject(gameObject, "CloseBtn");
        m_pFindBtn          = Find.FindChildObject(gameObject, "FindBtn");
        m_pLoginBtn         = Find.FindChildObject(gameObject, "LoginBtn");
        m_pJoinBtn          = Find.FindChildObject(gameObject, "JoinBtn");
        m_pIDInput          = Find.FindChildComponentInput(gameObject, "IdInput");
        m_pPWInput          = Find.FindChildComponentInput(gameObject, "PwInput");
		m_pLoginLayer		= Find.FindChildObject(gameObject, "LoginLayer");
		m_pInterlockLayer	= Find.FindChildObject(gameObject, "InterlockLayer");
        // Looked up under m_pInterlockLayer rather than the panel root, so these children have to
        // sit inside InterlockLayer.
        m_pEdaymallBtn      = Find.FindChildObject(m_pInterlockLayer, "EdaymallBtn");
		m_pName             = Find.FindChildComponentLabel(m_pInterlockLayer, "Name");
        m_pCalbenixNotice		= Find.FindChildComponentTexture(gameObject, "CalbenixNotice");
        m_pCalbenixText			= Find.FindChildComponentLabel(gameObject, "CalbenixText");
        m_pConnectFail		= Find.FindChildComponentLabel(gameObject, "ConnectFail");
        m_pActionBtn		= Find.FindChildObject(gameObject, "ActionBtn");

		m_pNaverLoginBtn	= Find.FindChildObject(gameObject, "NaverLoginBtn");
		m_pFacebookLoginBtn = Find.FindChildObject(gameObject, "FacebookLoginBtn");
		m_pCalbenixCoinBtn		= Find.FindChildObject(gameObject, "CalbenixCoinBtn");
		m_pEasyLoginBtn		= Find.FindChildObject(gameObject, "EasyLoingBtn");
		m_pKeyCheckBtn		= Find.FindChildObject(gameObject, "KeyCheckBtn");
		m_pFaceKeycheckBtn	= Find.FindChildObject(gameObject, "FaceKeyCheckBtn");
		m_pEasyIdInput		= Find.FindChildComponentInput(gameObject, "EasyIdInput");
		m_pKeyCheckInput	= Find.FindChildComponentInput(gameObject, "EasyKeyInput");
		m_pInterlock_calbenix	= Find.FindChildComponentLabel(gameObject, "InterlockCalbenix");
		m_pInterlock_naver	= Find.FindChildComponentLabel(gameObject, "InterlockNaver");
    }
//--------------------------------------------------------------------------------------------------
    public override void ResetContents()
    {
		// Returns the panel to its first state: the scroll view goes back to its saved place, then
		// every input is emptied and the easy-login controls are hidden.
		RefreshOriginalScrollViewPos();
		ResetShowObjects();
    }
//--------------------------------------------------------------------------------------------------
    override protected void OnUpdate(float dt)
    {

    }
//--------------------------------------------------------------------------------------------------
	public void RefreshOriginalScrollViewPos()
	{
		// A SpringPanel that is still enabled keeps moving the panel toward its target, which
		// would undo the position set below, so it is turned off first.
		SpringPanel pSpringPanel = m_pScrollView.GetComponent<SpringPanel>();
		if (null != pSpringPanel && pSpringPanel.enabled)
		{
			pSpringPanel.enabled = false;
		}
		
		m_pScrollView.transform.localPosition	= m_OriginalScrollViewLPos;
		// Position and clip offset are reset together so the panel's transform and its clipping
		// region line up as they did at Init.
		m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;
	}
//--------------------------------------------------------------------------------------------------
	public override void UpdateContents()
	{
		base.UpdateContents();
		RefreshOriginalScrollViewPos();

		User pMy = m_pFW.GetMy();
		bool calbenix = pMy.IsFinishedCalbenixInterlock();
		bool naver = pMy.IsFinishedNaverInterlock();

		// Three cases: calbenix only, both linked, and everything else (neither, or naver without
		// calbenix). The last case falls back to the login layer.
		if (true == calbenix && false == naver)
		{
			// Calbenix linked only: the interlock layer shows the calbenix label, and the
			// easy-login controls keep whatever state they had.
			m_pInterlockLayer.SetActive(true);
			m_pInterlock_calbenix.gameObject.SetActive(true);
			m_pInterlock_naver.gameObject.SetActive(false);
			m_pLoginLayer.SetActive(false);
			m_pFindBtn.SetActive(false);
			m_pLoginBtn.SetActive(false);
			m_pJoinBtn.SetActive(false);

		}
		else if (true == calbenix && true == naver)
		{
			m_pInterlockLayer.SetActive(true);
			m_pInterlock_calbenix.gameObject.SetActive(false);
			m_pInterlock_naver.gameObject.SetActive(true);
			m_pLoginLayer.SetActive(false);
			m_pEasyLoginBtn.SetActive (false);
			m_pKeyCheckBtn.SetActive (false);
			m_pFaceKeycheckBtn.SetActive (false);
			m_pFindBtn.SetActive(false);
			m_pLoginBtn.SetActive(false);
			m_pJoinBtn.SetActive(false);
		}
		else
		{
			// Only the two social buttons are shown again here; the ID/password inputs and the
			// easy-login controls keep the state that ResetShowObjects or DoEasyLogin left.
			m_pInterlockLayer.SetActive(false);
			m_pLoginLayer.SetActive(true);
			m_pNaverLoginBtn.SetActive(true);
			m_pFacebookLoginBtn.SetActive(true);
		}
	}
//--------------------------------------------------------------------------------------------------
    public override void OnClick(GameObject over)
    {
		// The clicked object is matched by identity, so each click runs at most one branch.
		if(over == m_pCloseBtn)
        {
            SetVisible(false);
        }
		else if (over == m_pFindBtn)
        {
			// Opens a fixed external referral link. The Find, Join, Edaymall, coin and both
			// key-check buttons differ only in the link they open.
			Application.OpenURL("https://ref.ad-brix.com/v1/referrallink?ak=YOUR_ADBRIX_APP_KEY&ck=5673339");
		}
		else if (over == m_pJoinBtn)
		{
			Application.OpenURL("https://ref.ad-brix.com/v1/referrallink?ak=YOUR_ADBRIX_APP_KEY&ck=3829800");
		}
		else if (over == m_pEdaymallBtn)
        {
			Application.OpenURL("https://ref.ad-brix.com/v1/referrallink?ak=YOUR_ADBRIX_APP_KEY&ck=638300");
		}
		else if(over == m_pCalbenixCoinBtn)
		{
			Application.OpenURL("https://ref.ad-brix.com/v1/referrallink?ak=YOUR_ADBRIX_APP_KEY&ck=7782943");
		}
		else if (over == m_pNaverLoginBtn)
		{
			// Guest users get GuestLoginAlert instead of the easy-login form.
			if (Framework.ins.m_GuestLogin)
			{
				GuestLoginAlert();
			}
			else
			{
				// Set before DoEasyLogin, so the later m_pEasyLoginBtn click sends it with the
				// request.
				m_iFlag = 1;
				DoEasyLogin(over);
			}
		}
		else if (over == m_pFacebookLoginBtn)
		{
			if (Framework.ins.m_GuestLogin)
			{
				GuestLoginAlert();
			}
			else
			{
				m_iFlag = 1;
				DoEasyLogin(over);
			}
		}
		else if (over == m_pEasyLoginBtn)
		{
			// The request that NaverInterlock builds takes its flag from the m_iFlag field.
			NaverInterlock(m_iFlag);
		}
		else if (over == m_pKeyCheckBtn)
		{
			Application.OpenURL("https://ref.ad-brix.com/v1/referrallink?ak=YOUR_ADBRIX_APP_KEY&ck=7302451");
		}
		else if (over == m_pFaceKeycheckBtn)
		{
			Application.OpenURL("https://ref.ad-brix.com/v1/referrallink?ak=YOUR_ADBRIX_APP_KEY&ck=7302451");
		}
        else if(over == m_pLoginBtn)
        {
			if (Framework.ins.m_GuestLogin)
			{
				GuestLoginAlert();
				return;
			}

			// While both social buttons show, the first press only hides them and so exposes the
			// ID/password form. The request path runs on a later press, once they are hidden.
			if (m_pFacebookLoginBtn.activeSelf && m_pNaverLoginBtn.activeSelf)
			{
				m_pNaverLoginBtn.SetActive(false);
				m_pFacebookLoginBtn.SetActive(false);
				return;
			}
			else
			{
				Text pText		= m_pFW.GetText();
				string pID		= m_pIDInput.value;
				string pPW		= m_pPWInput.value;

				// Both lengths are checked against inclusive bounds from define before anything is
				// sent. A single message covers a bad ID, a bad password, or both.
				if(pID.Length < define.MIN_CALBENIX_ACCOUNT_LEN || pID.Length > define.MAX_CALBENIX_ACCOUNT_LEN ||
				   pPW.Length < define.MIN_CALBENIX_PASSWORD_LEN || pPW.Length > define.MAX_CALBENIX_PASSWORD_LEN)
				{
					m_pFW.PopMsgBox(pText.m_Text.INVALID_ACCOUNT_PASSWORD,
									MsgBoxUI.eBtnType.OK,
									delegate
									{
										MsgBoxUI.ins.SetVisible(false);
									}, null);
					return;
				}
				
				// The request is sent only from the OK delegate. pID and pPW are captured by the
				// closure, so it sends the values read when the login button was pressed.
				m_pFW.PopMsgBox(pText.m_Text.QUETION_OVERLAP_CALBENIX_ACCOUNT,
								MsgBoxUI.eBtnType.OK_AND_CANCEL,
								delegate
								{
									MsgBoxUI.ins.SetVisible(false);	
									WebNetExtend pWeb			= m_pFW.GetWebNet();
									req_calbenix_account_interlock_u_s pSend = req_calbenix_account_interlock_u_s.GetInstance();
									// The request carries the game account's stored credentials
									// from Preference together with the calbenix credentials just
									// entered.
									pSend.m_pAccount			= Preference.GetAccountId();
									pSend.m_pPassword			= Preference.GetAccountPw();
									pSend.m_pCalbenixAccount		= pID;
									pSend.m_pCalbenixPassword		= pPW;
									pWeb.Send_req_calbenix_account_interlock_u_s(pSend);
									// The wait UI stays up until OnRecv handles reply 252 and
									// hides it.
									UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
								}, delegate
								{
									MsgBoxUI.ins.SetVisible(false);	
								});
			}
        }
		else if(m_pActionBtn == over)
		{
			// Index 2 is optional; when the notice has no third field, the button does nothing.
			if(notice_list != null && notice_list.Length > 2)
			{
				string url = notice_list[2];
				// Only an absolute http or https link is opened, so a relative path or any other
				// scheme in the notice is ignored.
				if(IsWebUrl(url))
				{
					Application.OpenURL(url);
				}
			}
       	}
	}
//--------------------------------------------------------------------------------------------------
	private static bool IsWebUrl(string url)
	{
		Uri uri;
		if(!Uri.TryCreate(url, UriKind.Absolute, out uri))
		{
			return false;
		}
		return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
	}
//--------------------------------------------------------------------------------------------------
    override protected void OnVisible(bool Is)
    {
		if(Is)
		{
			// Each time the panel is shown, the transform animation is enabled again. The scroll
			// view is moved to the "Hide" layer, and the delay sequence moves it back to "UI" 0.4
			// s later.
			UITransformAnimation pTransformAnimation = gameObject.GetComponentInChildren<UITransformAnimation>();
			pTransformAnimation.enabled =	true;
			Func.ChangeLayer(m_pScrollView, LayerMask.NameToLayer("Hide"));
			DelaySequence pDS = m_pFW.GetDelaySequence();
			pDS.Add(0, 0.4f, null, null, delegate
				{
					Func.ChangeLayer(m_pScrollView,LayerMask.NameToLayer("UI"));
				});
		}
    }
//--------------------------------------------------------------------------------------------------
	public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
	{
		// Only group 1 is handled. Message 252 is read as res_calbenix_account_interlock_s_u and
		// 161 as res_Naver_account_interlock_s_u.
		if(bGroup != 1) return;

		switch(bMsg)
		{
			case 252:
			{
				User pMy = m_pFW.GetMy();
				Text pText = m_pFW.GetText();
				// The wait UI opened when the request was sent is closed first, whatever the
				// result.
				UiMgr.ins.SetVisible(eUI.NetWaitUI, false);

				res_calbenix_account_interlock_s_u pData = pRes as res_calbenix_account_interlock_s_u;

				// On success the interlock layer shows the nickname in quotes followed by the SIR
				// text (nickname Ab gives "Ab" then SIR), and the typed credentials are cleared.
				// Any other result returns to the login layer.
				if(define.eResult.SUCCESS == pData.m_eRes)
				{
					m_pInterlockLayer.SetActive(true);
					m_pInterlock_calbenix.gameObject.SetActive(true);
					m_pInterlock_naver.gameObject.SetActive(false);
					m_pName.text = "\"" + pMy.GetNickName() + "\"" + pText.m_Text.SIR;
					m_pLoginLayer.SetActive(false);
					m_pIDInput.value = string.Empty;
					m_pPWInput.value = string.Empty;
				}
				else
				{
					m_pInterlockLayer.SetActive(false);
					m_pLoginLayer.SetActive(true);
				}
				break;
			}
			case 161:
			{
				User pMy = m_pFW.GetMy();
				Text pText = m_pFW.GetText();
				UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
				
				res_Naver_account_interlock_s_u pData = pRes as res_Naver_account_interlock_s_u;
				
				if(define.eResult.SUCCESS == pData.m_eRes)
				{
					// A successful reply with flag 5 changes nothing on screen. Any other flag
					// shows the linked state and empties the easy-login inputs.
					if (pData.m_iFlag != 5)
					{
						m_pInterlockLayer.SetActive(true);
						m_pInterlock_calbenix.gameObject.SetActive(false);
						m_pInterlock_naver.gameObject.SetActive(true);
						m_pName.text = "\"" + pMy.GetNickName () + "\"" + pText.m_Text.SIR;
						m_pLoginLayer.SetActive(false);
						m_pEasyLoginBtn.SetActive (false);
						m_pKeyCheckBtn.SetActive (false);
						m_pFaceKeycheckBtn.SetActive (false);
						m_pEasyIdInput.value = string.Empty;
						m_pKeyCheckInput.value = string.Empty;
					}
				}
				else if (define.eResult.FAIL == pData.m_eRes)
				{
					Debug.Log ("res_Naver_account_interlock_s_u fail ");
					m_pInterlockLayer.SetActive(false);
					m_pLoginLayer.SetActive(true);
				}

				break;
			}
		}
	}
	//--------------------------------------------------------------------------------------------------
	public IEnumerator DownloadNoticeTableAndFirstNoticeImg()
	{
		// The coroutine waits for the notice text, shows field 0, then downloads the image named
		// by field 1 from the same notice path.
		WWW www = new WWW("http://update-server.example/notice/edaynotice.txt");
		if(!www.isDone)
		yield return www;
		// The failure label is hidden as soon as the first request ends, and shown again below if
		// the text cannot be used.
		m_pConnectFail.gameObject.SetActive(false);
		Debug.Log("CalbenixNotice download complete");

		try
		{
			if(www.text == null)
			{
				Debug.Log("if(!pNotiTable.ReadFromText(www.text))");
			}
		}
		catch(Exception e)
		{
			Debug.LogException(e);
			m_pConnectFail.text = "���� ����";
			m_pConnectFail.gameObject.SetActive(true);
		}

		// For example, "Hello;img.png;link" gives three fields: label text, image name and action
		// link. Text with no ';' gives a single field and counts as a failure.
		notice_list = www.text.Split(';');
		if(notice_list.Length < 2)
		{
			notice_list = null;
			m_pConnectFail.text = "���� ����";
			m_pConnectFail.gameObject.SetActive(true);
			yield break;
		}
		m_pCalbenixText.text = notice_list[0];
		// The image name is appended to the base path as it is, so it must already be a usable
		// relative path.
		www = new WWW("http://update-server.example/notice/" + notice_list[1]);
		if(!www.isDone)
		yield return www;
		m_pCalbenixNotice.mainTexture = www.texture;
	}
	//--------------------------------------------------------------------------------------------------
	public void StartDownloadNotice()
	{
		// Unity does not start coroutines on an inactive GameObject, so this panel's object has to
		// be active when this is called.
		StartCoroutine(DownloadNoticeTableAndFirstNoticeImg());
	}

	//--------------------------------------------------------------------------------------------------
	public void NaverInterlock(int tFlag)
	{
		// The ID uses the calbenix account length bounds. The key must be 1 to 12 characters, so a
		// 13-character key stops at WRONG_KEY_INPUT.
		string pID		= m_pEasyIdInput.value;
		string pKey		= m_pKeyCheckInput.value;
		Text pText		= m_pFW.GetText();
		
		if(pID.Length < define.MIN_CALBENIX_ACCOUNT_LEN || pID.Length > define.MAX_CALBENIX_ACCOUNT_LEN)
		{
			m_pFW.PopMsgBox(pText.m_Text.WRONG_ID_INPUT,
			                MsgBoxUI.eBtnType.OK,
			                delegate
			                {
				MsgBoxUI.ins.SetVisible(false);
			}, null);
			return;
		}

		if(pKey.Length < 1 || pKey.Length > 12)
		{
			m_pFW.PopMsgBox(pText.m_Text.WRONG_KEY_INPUT,
			                MsgBoxUI.eBtnType.OK,
			                delegate
			                {
				MsgBoxUI.ins.SetVisible(false);
			}, null);
			return;
		}
		
		// Closes any open message box before the confirmation is shown.
		MsgBoxUI.ins.SetVisible(false);
		m_pFW.PopMsgBox(pText.m_Text.QUETION_OVERLAP_CALBENIX_ACCOUNT,
		                MsgBoxUI.eBtnType.OK_AND_CANCEL,
		                delegate
		                {
							MsgBoxUI.ins.SetVisible(false);	
							WebNetExtend pWeb			= m_pFW.GetWebNet();
							req_Naver_account_interlock_u_s pSend = req_Naver_account_interlock_u_s.GetInstance();
							pSend.m_pAccount			= Preference.GetAccountId();
							pSend.m_pPassword			= Preference.GetAccountPw();
							pSend.m_pNaverID			= pID;
							pSend.m_pKey				= pKey;
							pSend.m_iFlag				= m_iFlag;
							pSend.m_iOffset				= 5;
							pWeb.Send_req_Naver_account_interlock_u_s(pSend);
							UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
						}, delegate
						{
							MsgBoxUI.ins.SetVisible(false);	
						});
	}

	//--------------------------------------------------------------------------------------------------
	public void DoEasyLogin(UnityEngine.Object over)
	{
		// Swaps the ID/password form for the easy-login form. ResetShowObjects reverses every one
		// of these visibility changes.
		m_pNaverLoginBtn.SetActive (false);
		m_pFacebookLoginBtn.SetActive (false);
		m_pLoginBtn.SetActive (false);
		m_pJoinBtn.SetActive (false);
		m_pFindBtn.SetActive (false);
		m_pIDInput.gameObject.SetActive (false);
		m_pPWInput.gameObject.SetActive (false);
		m_pEasyLoginBtn.SetActive (true);

		// Only the key-check button that matches the social button pressed is shown; any other
		// object shows neither.
		if (over == m_pNaverLoginBtn)
		{
			m_pKeyCheckBtn.SetActive (true);
		}
		else if (over == m_pFacebookLoginBtn)
		{
			m_pFaceKeycheckBtn.SetActive (true);
		} 

		m_pEasyIdInput.gameObject.SetActive (true);
		m_pKeyCheckInput.gameObject.SetActive (true);
	}
	
	//--------------------------------------------------------------------------------------------------
	public void ResetShowObjects()
	{
		m_pIDInput.value = string.Empty;
		m_pPWInput.value = string.Empty;
		m_pEasyIdInput.value = string.Empty;
		m_pKeyCheckInput.value = string.Empty;
		m_pNaverLoginBtn.SetActive(true);
		m_pFacebookLoginBtn.SetActive(true);
		m_pLoginBtn.SetActive(true);
		m_pJoinBtn.SetActive(true);
		m_pFindBtn.SetActive(true);
		m_pIDInput.gameObject.SetActive(true);
		m_pPWInput.gameObject.SetActive(true);
		m_pEasyLoginBtn.SetActive(false);
		m_pKeyCheckBtn.SetActive (false);
		m_pFaceKeycheckBtn.SetActive (false);
		m_pEasyIdInput.gameObject.SetActive (false);
		m_pKeyCheckInput.gameObject.SetActive (false);
	}

	//--------------------------------------------------------------------------------------------------
	public void GuestLoginAlert()
	{
		Text pText = m_pFW.GetText();
		// The custom button title is set before the box opens, for the OK_AND_CANCEL_BTN_TEXT
		// style.
		MsgBoxUI.ins.SetBtnTitleText(pText.m_Text.BUTTON_TEXT_INTERLOCK);
		m_pFW.PopMsgBox(pText.m_Text.CALBENIX_GUEST_ACCOUNT_GOOGLE,
		                MsgBoxUI.eBtnType.OK_AND_CANCEL_BTN_TEXT,
		                delegate
		{
			MsgBoxUI.ins.SetVisible(false);
			
			// Confirming closes this panel and opens AccountMessegeUI in its place.
			UiMgr.ins.SetVisible(eUI.CalbenixLoginUI,false);
			UiMgr.ins.SetVisible(eUI.AccountMessegeUI,true);
		}, delegate
		{
			MsgBoxUI.ins.SetVisible(false);	
		});
	}
}
