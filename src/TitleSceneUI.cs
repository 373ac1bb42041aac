/*
 * Runs the title-screen login. Init stores this instance in the static ins, looks up the three
 * login buttons and hides the Game Center one. The Google button logs in directly. The guest
 * button first asks for confirmation, then clears the stored account id and password and flags an
 * account reset. The Game Center button authenticates Social.localUser first. Each path reaches
 * PlayCenter.Login, whose callback OnLogin either shows a retry message or hides this screen,
 * registers a derived user id and starts the loading scene.
 */
using UnityEngine;

public class TitleSceneUI : UI {
	const int MAX_CONNTECT_TRY = 3;
	UnityEngine.GameObject m_pGoogleLoginBtn;
	UnityEngine.GameObject m_pGameCenterLoginBtn;
	UnityEngine.GameObject m_pGuestLoginBtn;
	int m_iConnectTryCount;
	bool m_IsGuest;

	public override void Init() {
		base.Init();

		ins = this;
		m_pGoogleLoginBtn = Find.FindChildObject( gameObject, "GLoginBtn" );
		m_pGameCenterLoginBtn = Find.FindChildObject( gameObject, "ILoginBtn" );
		m_pGuestLoginBtn = Find.FindChildObject( gameObject, "GuestLoginBtn" );

		m_pGameCenterLoginBtn.SetActive(false);
		m_IsGuest = false;
	}

	public override void ResetContents() {
		m_iConnectTryCount = 0;
	}

	protected override void OnVisible( bool Is ) {
		base.OnVisible( Is );

		if( Is ) {
			GetComponent<AudioSource>().Play();
		}
	}

	public override void OnClick( UnityEngine.GameObject over ) {
		if( over == m_pGoogleLoginBtn )
		{
			Framework.ins.m_GuestLogin = false;
			OnClickLoginButton();
		}
		if(over == m_pGuestLoginBtn)
		{
			// Only the OK callback clears the saved credentials, marks this session as guest and
			// logs in; cancel just closes the box.
			m_pFW.PopMsgBox( "Guest로그인 후\n 앱을 삭제하시면,\n 모든 게임 정보가 삭제되어 \n 복구 할 수 없습니다.", MsgBoxUI.eBtnType.OK_AND_CANCEL, () => {
				Debug.Log("게스트로그인 타이틀");
				Preference.SetAccountId( string.Empty );
				Preference.SetAccountPw( string.Empty );
				m_IsGuest = true;
				GusetLoginRandAccount();
				MsgBoxUI.ins.SetVisible(false);
			}, () => { MsgBoxUI.ins.SetVisible(false); } );
		}
		if( over == m_pGameCenterLoginBtn ) {
			UiMgr.ins.SetVisible( eUI.NetWaitUI, true );
			Framework.ins.m_GuestLogin = false;
			Debug.Log("게임 센터 로그인 " + Framework.ins.m_GuestLogin );

			//로컬 유저가 인증이 안되어있으면
			if( !Social.localUser.authenticated ) {
				Debug.Log("게임 센터 로그인 창 띄움");
				// Authenticate reports back through this callback. On failure the wait overlay
				// stays up until the player dismisses the message box.
				Social.localUser.Authenticate(( success ) => {
					if( success) {
						Debug.Log("로그인 성공");
						OnClickLoginButton();
						UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
					} else {
						m_pFW.PopMsgBox( "게임센터 로그인에 실패했습니다. 설정 > GameCenter > 로그인 후 게임을 실행해 주세요.", MsgBoxUI.eBtnType.OK, () => { UiMgr.ins.SetVisible(eUI.NetWaitUI, false); MsgBoxUI.ins.SetVisible( false ); }, null );
					}
				});
			} else {
				OnClickLoginButton();
			}	
		}
	}

	public static TitleSceneUI ins = null;
	public void GusetLoginRandAccount()
	{
		//여기서 계정과 비밀번호 리셋
		Framework.ins.m_IDResetWhenStart = true;
		OnClickLoginButton();

	}

	public bool GetIsGuest()
	{
		return m_IsGuest;
	}

	public void SetIsGuest(bool t_IsGuest)
	{
		m_IsGuest = t_IsGuest;
	}
	public void OnClickLoginButton()
	{
			m_pFW.GetPlayCenter().Login( OnLogin );
	}

	private void OnLogin( bool bRet, string strError )
	{
		// The error text is appended only when the result is a failure.
		Debug.Log( "TitleSceneUI.OnLogin Result = " + bRet + ( ( bRet == true ) ? ( string.Empty ) : ( ", Error = " + strError ) ) );
		if( bRet ) {
			OnLoginSuccess();
		} else {
			m_pFW.PopMsgBox( "로그인에 실패했습니다. 다시 시도해 주세요.", MsgBoxUI.eBtnType.OK, () => { MsgBoxUI.ins.SetVisible( false ); }, null );
		}
	}

	/// <summary>
	/// Runs the same sequence as OnLoginSuccess, but as a public entry point.
	/// </summary>
	public void OnLoginGuest()
	{
		SetVisible( false );
		PlayCenter pPlayCenter = m_pFW.GetPlayCenter();
		string pSecreltId = Func.GetScretIDFrom(pPlayCenter.GetId());
		Debug.Log("pAdpopId- "+pSecreltId);
		IgaworksMgr.SetUserId(pSecreltId);
		LoadingSceneUI pLoadingSceneUI = (LoadingSceneUI)UiMgr.ins.Get( eUI.LoadingSceneUI );
		pLoadingSceneUI.UpdateContents();
		pLoadingSceneUI.SetVisible( true );
		pLoadingSceneUI.StartLoad();
	}

	private void OnLoginSuccess()
	{
		SetVisible( false );
		Debug.Log("helpppppppppppppppppppppppp");
		PlayCenter pPlayCenter = m_pFW.GetPlayCenter();
		string pSecreltId = Func.GetScretIDFrom(pPlayCenter.GetId());
		Debug.Log("pAdpopId- "+pSecreltId);
		IgaworksMgr.SetUserId(pSecreltId);
		// The loading UI refreshes its contents before it is shown, and only then does StartLoad
		// begin.
		LoadingSceneUI pLoadingSceneUI = (LoadingSceneUI)UiMgr.ins.Get( eUI.LoadingSceneUI );
		pLoadingSceneUI.UpdateContents();
		pLoadingSceneUI.SetVisible( true );
		pLoadingSceneUI.StartLoad();
	}

}
