/*
 * Lets the player replace the first word of a two-word nickname while keeping the second word.
 * Init caches the child widgets and ResetContents splits the stored nickname into them. OnClick
 * checks the typed name locally, then sends a duplication check tagged with offset 1. OnRecv
 * branches on the offset in the response: 10 asks for confirmation and sends the full-name request
 * tagged 3, and 31 stores the new nickname and closes the panel. The input's BoxCollider is
 * switched off while a message box or request is pending and switched back on when the player
 * dismisses it or a result arrives.
 */
using UnityEngine;

public class NicknameChangeUI : UI {

	public static NicknameChangeUI ins;

    GameObject m_pChangeOkBtn;
    GameObject m_pChangeCancelBtn;
	UILabel m_pCur_Parents;
    UILabel m_pChange_Parents;
    UILabel m_pNameBox;
    UIInput m_pNameInput;

    public NicknameChangeUI()
    {
    }

    public override void Init() 
	{
		base.Init();

        m_pChangeOkBtn          = Find.FindChildObject(gameObject, "ChangeOkBtn");      
		m_pChangeCancelBtn 		= Find.FindChildObject(gameObject, "ChangeCancelBtn");  
		m_pCur_Parents			= Find.FindChildComponentLabel(gameObject, "Current_Parents");
		m_pChange_Parents		= Find.FindChildComponentLabel(gameObject, "Change_Parents");
		m_pNameBox				= Find.FindChildComponentLabel(gameObject, "Cur_name");
		m_pNameInput			= Find.FindChildComponentInput(gameObject, "Change_namebox");
	}

    void Start()
    {
    }

 

	void Update()
	{
	}

	public override void ResetContents()
	{
		User pUserData = m_pFW.GetMy();
		// The stored nickname must contain a space: word [1] goes to both parent labels and word
		// [0] to the name box, so "A B" shows "B", "B" and "A". A nickname with no space makes
		// index [1] throw.
		m_pCur_Parents.text 	= pUserData.GetNickName().Split(' ')[1];
		m_pChange_Parents.text 	= pUserData.GetNickName().Split(' ')[1];
		m_pNameBox.text			= pUserData.GetNickName().Split(' ')[0];
	}

	public override void OnClick(GameObject over)
	{
		// Clicks are ignored while either message box is open, so a second box or a second request
		// cannot be stacked on the first.
		if(UiMgr.ins.IsVisible(eUI.MsgBoxUI)) return;
		if(UiMgr.ins.IsVisible(eUI.AlertMsgBoxUI)) return;
		
		if(over == m_pChangeOkBtn) 
		{
			string name		= m_pNameInput.value.Trim();
			Text	pText 	= m_pFW.GetText();

			// Blocks editing of the input while the checks below and any server round trip are
			// pending.
			m_pNameInput.GetComponent<BoxCollider>().enabled=false;
            //check name length
			if(name.Length < define.MIN_BABY_NICKNAME_LEN || name.Length > define.MAX_BABY_NICKNAME_LEN)
			{
				m_pFW.PopMsgBox
					(
						pText.m_Text.INVALID_BABYNAME,
						MsgBoxUI.eBtnType.OK,
						() => 
						{
							m_pNameInput.GetComponent<BoxCollider>().enabled=true;
							MsgBoxUI.ins.SetVisible(false);
						},
						null
					);			
				return;
			}
			//예약어는 사용 불가
			if(name.CompareTo(pText.m_Text.DADDY)==0 || name.CompareTo(pText.m_Text.MAM)==0)
			{
				m_pFW.PopMsgBox
					(
						pText.m_Text.INVALID_NAME,
						MsgBoxUI.eBtnType.OK,
						() => 
						{
							m_pNameInput.GetComponent<BoxCollider>().enabled=true;
							MsgBoxUI.ins.SetVisible(false);
						},
						null
					);			
				return;
			}

			WebNetExtend	pWebNet = m_pFW.GetWebNet();
						
			req_nickname_duplication_check_u_s req = req_nickname_duplication_check_u_s.GetInstance();
			req.m_pAccount 		= "Test";
			req.m_pPassword 	= "Test";
			req.m_pNickname 	= name;
			req.m_pNicknameFull 	= name;
            // Offset 1 tags this request as the first check; OnRecv reacts to responses by the
            // offset they carry.
            req.m_iOffset       = 1;
			pWebNet.Send_req_nickname_duplication_check_u_s(req);
			
			UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
		}	
		else if(over == m_pChangeCancelBtn) 
		{
			m_pNameInput.GetComponent<BoxCollider>().enabled=false;
			Text 	pText = m_pFW.GetText();
			m_pFW.PopMsgBox
				(
					pText.m_Text.NICKNAME_CHANGE_CANCEL,
					MsgBoxUI.eBtnType.OK_AND_CANCEL,
					() => 
					{
						m_pNameInput.GetComponent<BoxCollider>().enabled=true;
						MsgBoxUI.ins.SetVisible(false);
						SetVisible(false);
					},
					() => 
					{
						m_pNameInput.GetComponent<BoxCollider>().enabled=true;
						MsgBoxUI.ins.SetVisible(false);
					}
				);
		}
	}

	public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
	{
		if(bGroup == (byte) define.eGroup.GAME)
		{
			switch(bMsg)
			{
			case prot.ru.nickname.PROT_RES_NICKNAME_DUPLICATION_CHECK:

				// The response is read from the shared instance returned by GetInstance, not from
				// the pRes argument.
				res_nickname_duplication_check_s_u res = res_nickname_duplication_check_s_u.GetInstance();
				if(res.m_eRes == define.eResult.SUCCESS)
				{	
                    // Offset 10 means the name passed the check. The player is asked to confirm,
                    // with the name substituted into the message text.
                    if(res.m_iOffset == 10)
                    {
                        // If the panel was closed while the request was in flight, the response is
                        // dropped.
                        if(!UiMgr.ins.IsVisible(eUI.NicknameChangeUI)) return;
			
                        m_pNameInput.GetComponent<BoxCollider>().enabled=false;
                        string 	name	= m_pNameInput.value.Trim();
                        Text 	pText 	= m_pFW.GetText();
                        string 	text 	= pText.GetParamString(pText.m_Text.NICKNAME_CHANGE_OK, name);
                        m_pFW.PopMsgBox
                            (
                                text,
                                MsgBoxUI.eBtnType.OK_AND_CANCEL,
                                () => 
                                {
                                    WebNetExtend	pWebNet = m_pFW.GetWebNet();
				
                                    req_nickname_duplication_check_u_s req = req_nickname_duplication_check_u_s.GetInstance();
                                    req.m_pAccount 				= Preference.GetAccountId();
                                    req.m_pPassword 			= Preference.GetAccountPw();
                                    req.m_pNickname				= name;
                                    // Builds the same "name parents" form that ResetContents
                                    // splits, e.g. "C" + " " + "B" gives "C B".
                                    req.m_pNicknameFull			= name + " " + m_pCur_Parents.text;
                                    // Offset 3 tags this as the confirmed change request.
                                    req.m_iOffset               = 3;
                                    pWebNet.Send_req_nickname_duplication_check_u_s(req);	

                                    UiMgr.ins.SetVisible(eUI.NetWaitUI, true);		

                                    MsgBoxUI.ins.SetVisible(false);
                                },
                                () => 
                                {
                                    m_pNameInput.GetComponent<BoxCollider>().enabled=true;
                                    MsgBoxUI.ins.SetVisible(false);
                                }
                            );
                    }
                    else if(res.m_iOffset == 31)
                    {
                        User	pUserData 	= m_pFW.GetMy();

                        pUserData.SetNickName( res.m_pNickname + " " + m_pCur_Parents.text);
                        m_pNameInput.GetComponent<BoxCollider>().enabled=true;
                        SetVisible(false);
                    }
 
				}
                 else if(res.m_eRes == define.eResult.FAIL_WRONG_WORD)
                {
					m_pNameInput.GetComponent<BoxCollider>().enabled=true;
                }
				else if(UiMgr.ins.IsVisible(eUI.NicknameChangeUI))
				{
                    Text pText 	= m_pFW.GetText();
                    // Other failures show the already-used message, except when the response
                    // carries offset 25, which shows nothing.
                    if(res.m_iOffset != 25)
                    {
                       m_pFW.PopMsgBox
                        (
                            pText.m_Text.ALREADY_USED_NICKNAME,
                            MsgBoxUI.eBtnType.OK, 
                            () => 
                            {
                                m_pNameInput.GetComponent<BoxCollider>().enabled=true;
                                MsgBoxUI.ins.SetVisible(false);
                            },
                            null
                        );
                    }
				}
				break;
			default:
				break;
			}
		}
		else{}
	}

};
