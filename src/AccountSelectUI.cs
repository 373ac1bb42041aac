/*
 * Lets a guest player choose between keeping an existing account and starting a new one when
 * converting to a social login. A button click hides this panel and opens a confirm box.
 * Confirming shows the network wait screen and asks SettingUI to convert the account, while
 * cancelling brings this panel back. OnRecv later fills the nickname, level and cash labels from
 * the server's reply.
 */
using UnityEngine;


public class AccountSelectUI : UI
{
	/// <summary>
	/// Static handle, set at the start of Init, so other code can reach the live panel.
	/// </summary>
	public static AccountSelectUI ins;
	GameObject m_pOldAccountBtn;
	GameObject m_pNewAccountBtn;
	GameObject m_pCancelBtn;

	UILabel m_pNickName;
	UILabel m_pLevel;
	UILabel m_pCash;

	int m_iFlag = 0;

	string mNickname;
	int mLevel = 0;
	int mCash = 0;

	public override void Init ()
	{
		ins = this;
		base.Init ();

		m_pOldAccountBtn = Find.FindChildObject (gameObject, "OldAccountBtn");
		m_pNewAccountBtn = Find.FindChildObject (gameObject, "NewAccountBtn");
		m_pCancelBtn = Find.FindChildObject (gameObject, "CancelBtn");

		m_pNickName = Find.FindChildComponentLabel(gameObject, "nickname");
		m_pLevel = Find.FindChildComponentLabel(gameObject, "level");
		m_pCash = Find.FindChildComponentLabel(gameObject, "cash");

	}

	public override void UpdateContents ()
	{
	}

	protected override void OnVisible (bool Is)
	{
    	base.OnVisible (Is);
		
		if (Is)
        {
		}
	}

	public void TextSetting()
	{
		Debug.Log(mNickname + " " + mLevel + " " + mCash);
		// Appending "" turns the ints into text and a null nickname into an empty label. Cash here
		// is shown without the comma grouping that OnRecv uses.
		m_pNickName.text = mNickname + "";
		m_pLevel.text = mLevel + "";
		m_pCash.text = mCash + "";
	}

	public override void OnClick (GameObject over)
	{
		Debug.Log ("onClick obj " + over.name);

		Text pText = m_pFW.GetText();
		MsgBoxUI.ins.SetTextColorWhite();



		if (over == m_pOldAccountBtn) {
			// The OK and Cancel lambdas each hide the box and reset its text color, undoing the
			// white color set above.
			m_pFW.PopMsgBox(pText.m_Text.GUEST_SELECT_OLD, MsgBoxUI.eBtnType.OK_AND_CANCEL, 
			                () => {
				UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
				// Recv : 기존 계정 선택 - req_change_guest_social_s_u
				SettingUI.ins.ConvertAccount(3);
				MsgBoxUI.ins.SetVisible(false);

				MsgBoxUI.ins.ResetColor();
			}, 
			                () => {
				// Cancel
				MsgBoxUI.ins.SetVisible(false);
				SetVisible(true);
				MsgBoxUI.ins.ResetColor();
			});
			// Runs right after the box is popped, so this panel is hidden while the box is up.
			// Only the Cancel lambda shows it again.
			SetVisible (false);
		}
		else if (over == m_pNewAccountBtn) {
			m_pFW.PopMsgBox(pText.m_Text.GUEST_SELECT_NEW, MsgBoxUI.eBtnType.OK_AND_CANCEL, 
			              () => {
				UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
				// Recv : 신규 계정 선택 - req_change_guest_new_s_u
				SettingUI.ins.ConvertAccount(4);
				MsgBoxUI.ins.SetVisible(false);

				MsgBoxUI.ins.ResetColor();
			}, 
			              () => {
				// Cancel
				MsgBoxUI.ins.SetVisible(false);
				SetVisible(true);
				MsgBoxUI.ins.ResetColor();
			});

			SetVisible (false);
		}
		else if (over == m_pCancelBtn) {
			SetVisible (false);
			MsgBoxUI.ins.ResetColor();
		}

	}
	
#region Response
	
	public override void OnRecv (byte bGroup, byte bMsg, protocol pRes)
	{
		if(bGroup==(byte)define.eGroup.GAME){
			
			switch(bMsg)
			{
			// Only the guest-to-social reply is handled here. An m_eRes of 0 applies the returned
			// fields; any other value only clears the wait screen.
			case res_change_guest_social_s_u.msg :
				{
					// Hidden before the result check so that a failed reply does not leave the
					// wait screen up.
					UiMgr.ins.SetVisible (eUI.NetWaitUI, false);

					res_change_guest_social_s_u pDeco = pRes as res_change_guest_social_s_u;
					if(pDeco.m_eRes==0){	
						mNickname = pDeco.m_pNickName;
						mLevel = pDeco.m_iLevel;
						mCash = pDeco.m_iCash;
						
						Debug.Log(mNickname + " " + mLevel + " " + mCash);
						
						m_pNickName.text = mNickname + "";
						m_pLevel.text = mLevel + "";
						m_pCash.text = Func.GetCommaNumber (mCash);
					}
					break;
				}
			}
		}
	}
	
#endregion
	
	
}
