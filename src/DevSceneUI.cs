/*
 * A test screen that sends one sample request carrying a typed account name and prints each field
 * of the server's reply into its labels. While it is redrawn, the baby and the top bar are hidden.
 * The back button closes it, then redraws and shows the living room screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class DevSceneUI : UI {
	private GameObject 					m_pSendBtn;
	private GameObject 					m_pBackBtn;
	private UIInput 					m_pAccountInput;
	private List<UILabel>				m_tRecvValue	= new List<UILabel>();
	
	public override void Init()
	{
		base.Init();
		
		m_pSendBtn			= Find.FindChildObject(gameObject, "SendBtn");
		m_pBackBtn			= Find.FindChildObject(gameObject, "BackBtn");
		m_pAccountInput		= Find.FindChildComponentInput(gameObject, "AccountInput");
		
		// Labels "RecvValue1", "RecvValue2", ... are collected until one is missing; OnRecv writes
		// to the first eight, so the screen needs at least that many.
		int i = 1;
		while(true)
		{
			UILabel pF = Find.FindChildComponentLabel(gameObject, "RecvValue" +  i);
			if(null == pF)
			{
				break;
			}
			
			m_tRecvValue.Add(pF);
			
			i++;
		}
	}
	
	public override void ResetContents()
	{
	}
	
	protected override void OnUpdate (float dt)
	{
	}
	
	public override void UpdateContents() 
	{
		base.UpdateContents();
		
		////////////////////////////////
		m_pFW.VisibleBaby(false);
		UiMgr.ins.SetVisible(eUI.SceneTopUI, false);
	}
	
	
	public override void OnClick(GameObject over)
	{
		if(over == m_pSendBtn)
		{
			WebNetExtend pWNet = m_pFW.GetWebNet();
			string account = m_pAccountInput.label.text;
			
			// An account longer than MAX_ACCOUNT_LEN shows a message and sends nothing.
			if(account.Length > define.MAX_ACCOUNT_LEN)
			{
				Text		pTxtTable 	= m_pFW.GetText();
				
				m_pFW.PopMsgBox
				(
					pTxtTable.m_Text.INVALID_ACCOUNT,
					MsgBoxUI.eBtnType.OK,
					delegate
				 	{
						MsgBoxUI.ins.SetVisible(false);
					},
					null
				);
					
				return;
			}
			
			// Apart from the account, the request carries fixed values, one per numeric type, plus
			// a text string from the text table.
			req_test_u_s s = req_test_u_s.GetInstance();
			s.m_lLong 	= 23213213;
			s.m_pAccount = account;
			s.m_pName 	= m_pFW.GetText().m_Text.KOREAN_WORD;
			s.m_iInt  	= 20011;
			s.m_fFloat 	= 0.1f;
			s.m_sShort	= 3023;
			s.m_bByte	= 127;
			
			pWNet.Send_req_test_u_s(s);
			
			// The wait screen shown here is hidden when the group 0 test reply arrives in OnRecv.
			UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
		}
		else if(over == m_pBackBtn)
		{
			SetVisible(false);
			
			UI pUi = UiMgr.ins.Get(eUI.LivingRoomSceneUI);
			pUi.UpdateContents();
			pUi.SetVisible(true);
		}
	}
	
	public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
	{
		if(0 != (byte)bGroup)
		{
			return;
		}
		
		switch(bMsg)
		{
		case res_test_s_u.msg:
			{
				res_test_s_u pRes2 = pRes as res_test_s_u;
				
				m_tRecvValue[0].text = "res- " + pRes2.m_eRes;
				m_tRecvValue[1].text = "long- " + pRes2.m_lLong;
				m_tRecvValue[2].text = "accout- " + pRes2.m_pAccount;
				m_tRecvValue[3].text = "name- " + pRes2.m_pName;
				m_tRecvValue[4].text = "int- " + pRes2.m_iInt;
				m_tRecvValue[5].text = "float- " + pRes2.m_fFloat;
				m_tRecvValue[6].text = "short- " + pRes2.m_sShort;
				m_tRecvValue[7].text = "byte- " + pRes2.m_bByte;
				
				UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
			}break;
		}
	}
}
