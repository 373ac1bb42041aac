/*
 * Builds outgoing request packets and decodes two kinds of incoming responses for a client that
 * talks to a game server. Each Send_ method resets the shared writer m_pWriter and appends fields
 * in a fixed order and fixed widths. It then hands the buffer and its size to Send, with a first
 * argument of 1 and an even second code that identifies the request. OnDevRecv reads responses
 * keyed by message id 1 or 3, fills a result object from GetInstance, and passes it to m_pFW.Recv.
 * Callback_Error reacts only to SERVER_OFF, and two packet builds must not interleave because
 * every one starts by resetting the same writer.
 */
using System;
using static define;
using UnityEngine;

public partial class WebNetExtend : WebNetwork
{
	/// <summary>
	/// Every error is logged, but only eNetError.SERVER_OFF goes on to Framework.ins.AskReconnect.
	/// Any other code returns right after the log line.
	/// </summary>
	public void Callback_Error(eNetError err)
	{
		Debug.Log("Callback_Error() err- "+err);

		// The test is written inverted: a non-SERVER_OFF error takes the early return, so the else
		// branch is the only path that asks for a reconnect.
		if( eNetError.SERVER_OFF != err )
			return;
		else					
			Framework.ins.AskReconnect();
	}

	/// <summary>
	/// Decodes a response by message id. An id other than 1 or 3 matches no case, so nothing is
	/// read from pReader and nothing is dispatched to m_pFW. PacketReader is read in sequence, so
	/// the read order in each case must match the field order the server writes, or every later
	/// field is misaligned.
	/// </summary>
	private void OnDevRecv(byte bMsg,PacketReader pReader)
	{
		switch(bMsg)
		{
		case 1:
		{
				res_test_s_u pRes = res_test_s_u.GetInstance();
				// The result code is always the first field, read as an int and cast to eResult.
				// The payload after it is read only when the result is SUCCESS.
				pRes.m_eRes = ( eResult )pReader.ReadInt();
				if( eResult.SUCCESS == pRes.m_eRes )
				{
					// Field order here is long, fixed string, unicode string, int, float, short,
					// byte. Reordering any read shifts all the reads that follow.
					pRes.m_lLong = pReader.ReadLong();				
					// The width 41 is the same width the Send_ methods use for account strings, so
					// accounts have one fixed size in both directions.
					pRes.m_pAccount = pReader.ReadString(41);
					// The width 19 matches the nickname width written by Send_req_create_baby_u_s
					// and Send_req_user_find_from_nickname_u_s. The read string goes through
					// Func.RemoveNullChar before it is stored.
					pRes.m_pName = Func.RemoveNullChar(pReader.ReadUniString(19));	
					pRes.m_iInt = pReader.ReadInt();
					pRes.m_fFloat = pReader.ReadFloat();
					pRes.m_sShort = pReader.ReadShort();
					pRes.m_bByte = pReader.ReadByte();
				}
				else
				{
		            // On a failed result, the message box text is HAPPEN_ERROR with the message id
		            // appended as a decimal number. For id 1, a text "X" becomes "X1". Pressing OK
		            // quits the application.
		            Text pText = m_pFW.GetText();
		            m_pFW.PopMsgBox(pText.m_Text.HAPPEN_ERROR + bMsg, MsgBoxUI.eBtnType.OK, delegate
		            {
						Application.Quit();
					}, null);	
				}
				// Dispatch runs on both branches, so m_pFW.Recv gets pRes even after a failure,
				// possibly while the error box is still showing.
				m_pFW.Recv(0, bMsg, pRes);
				break;
			}

		case 3:
		{
				// Same layout as case 1: the result int first, and the payload only on SUCCESS.
				res_change_sex_s_u pRes = res_change_sex_s_u.GetInstance();
				pRes.m_eRes = ( eResult )pReader.ReadInt();
				if( eResult.SUCCESS == pRes.m_eRes )
				{
					// The new sex arrives as an int and is kept on the result object as well as
					// applied to local state below.
					pRes.m_iSex = pReader.ReadInt();

					User pMy = m_pFW.GetMy();
                    BabyProfile pBaby = pMy.GetBabyProfile();
					// The packet value is cast straight to eSex and written into the baby profile
					// of the user returned by GetMy. Local state therefore changes before
					// m_pFW.Recv runs, and handlers see the updated profile.
					pBaby.m_eSex = (eSex)pRes.m_iSex;

                    // 성별이 바뀌었으니 장난감 슬롯을 해제해준다.
                    Preference.SetLinkToToySlot(0, -1);
				}
				else
				{
		            // Failure handling matches case 1: a HAPPEN_ERROR box with id 3 appended, and
		            // Application.Quit on OK.
		            Text pText = m_pFW.GetText();
		            m_pFW.PopMsgBox(pText.m_Text.HAPPEN_ERROR + bMsg, MsgBoxUI.eBtnType.OK, delegate
		            {
						Application.Quit();
					}, null);
				}
				// As in case 1, the result is forwarded whether or not the change succeeded.
				m_pFW.Recv(0, bMsg, pRes);
				break;
			}
		}
	}

    /// <summary>
    /// Reset with no Add calls means this packet carries only code 0 and no body fields.
    /// </summary>
    public void Send_req_version_check_u_s(req_version_check_u_s pReq)
    {
        Debug.Log("Send_req_version_check_u_s()");
		// Reset comes before any Add so the packet starts from the writer's cleared state and does
		// not follow the previous request's fields.
		m_pWriter.Reset();												
		// GetPacketData and GetPacketSize are read after all fields are added, so the size covers
		// the full body.
		Send(1,0,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
    }

    /// <summary>
    /// Like the version check, this sends code 2 with an empty body after Reset.
    /// </summary>
    public void Send_req_create_random_account_u_s(req_create_random_account_u_s pReq)
    {
        Debug.Log("Send_req_create_random_account_u_s()");
		m_pWriter.Reset();												
		Send(1,2,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
    }    
    
	/// <summary>
	/// From here on, every request except code 0 and code 2 begins with the account in 41 units and
	/// the password in 13 units, in that order.
	/// </summary>
	public void Send_req_game_data_u_s(req_game_data_u_s pReq)
	{
		Debug.Log("Send_req_game_data_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);									
		m_pWriter.AddString(pReq.m_pPassword,13);									
		Send(1,4,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}
	
	/// <summary>
	/// Field order after the credentials is int, unicode name of width 13, int, unicode nickname of
	/// width 19. The server reads these positionally, so the order is part of the protocol.
	/// </summary>
	public void Send_req_create_baby_u_s(req_create_baby_u_s pReq)
	{
		Debug.Log("Send_req_create_baby_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);	
		m_pWriter.AddInt(pReq.m_iConstellCode);	
		// The baby name uses width 13, the same width later used for school nicknames. The player
		// nickname below uses 19.
		m_pWriter.AddUniString(pReq.m_pBabyName,13);	
		m_pWriter.AddInt(pReq.m_iBabySex);	
		m_pWriter.AddUniString(pReq.m_pPlayerNickName,19);	
		Send(1,6,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}	
		
	/// <summary>
	/// The equip slot enum is sent as its int value after the item code.
	/// </summary>
	public void Send_req_equip_change_u_s(req_equip_change_u_s pReq)
	{
		Debug.Log("Send_req_equip_change_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);	
		m_pWriter.AddInt(pReq.m_iEquipItemCode);	
		// Casting to int puts the enum's underlying value on the wire. Renumbering the eEquip
		// members would change what the server receives.
		m_pWriter.AddInt((int)pReq.m_eEquip);	
		Send(1,8,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}		
	
	/// <summary>
	/// After the credentials and the need enum, exactly four ints are written from m_iCode. An
	/// array shorter than four throws IndexOutOfRangeException, and entries past index 3 are not
	/// sent.
	/// </summary>
	public void Send_req_granulation_u_s(req_granulation_u_s pReq)
	{
		Debug.Log("Send_req_granulation_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);	
		m_pWriter.AddInt((int)pReq.m_eNeed);	
		// The fixed count of four keeps the packet the same size whatever the array length, unlike
		// the toy request below.
		for( int i=0; i<4; i++ )
		{
		    m_pWriter.AddInt(pReq.m_iCode[i]);
		}
	    Send(1,10,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}			                       

	/// <summary>
	/// Writes the prop enum and then a single item code, for a body of credentials plus two ints.
	/// </summary>
	public void Send_req_prop_process_u_s(req_prop_process_u_s pReq)
	{
		Debug.Log("Send_req_prop_process_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);	
		m_pWriter.AddInt((int)pReq.m_eProp);	
        m_pWriter.AddInt(pReq.m_iCode);	
		Send(1,12,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}	                       

	/// <summary>
	/// The row index here is an int, while the gift and mail requests send their row indexes as
	/// longs.
	/// </summary>
	public void Send_req_prop_schedule_is_finished_u_s(req_prop_schedule_is_finished_u_s pReq)
	{
		Debug.Log("Send_req_prop_schedule_is_finished_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);	
		m_pWriter.AddInt(pReq.m_iRowIndex);	
		Send(1,14,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}	                       
	
	/// <summary>
	/// Only the prop enum follows the credentials.
	/// </summary>
	public void Send_req_buy_slot_u_s(req_buy_slot_u_s pReq)
	{
		Debug.Log("Send_req_buy_slot_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		m_pWriter.AddInt((int)pReq.m_eProp);
		Send(1,16,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// The buy count is sent as a plain int.
	/// </summary>
	public void Send_req_buy_refri_capacity_u_s(req_buy_refri_capacity_u_s pReq)
	{
		Debug.Log("Send_req_buy_refri_capacity_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		m_pWriter.AddInt(pReq.m_iBuyCount);
		Send(1,18,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// After the credentials, one int offset is the whole body. The inven, news and chat list
	/// requests below share this shape.
	/// </summary>
	public void Send_req_gift_list_u_s(req_gift_list_u_s pReq)
	{
		Debug.Log("Send_req_gift_list_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);	
		m_pWriter.AddInt(pReq.m_iOffset);
		Send(1,20,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}	

	public void Send_req_gift_receipt_u_s(req_gift_receipt_u_s pReq)
	{
		Debug.Log("Send_req_gift_receipt_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		// m_lRowIndex is written with AddLong, so it takes a long-sized field, not the int size
		// used by offsets.
		m_pWriter.AddLong(pReq.m_lRowIndex);
		Send(1,22,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// Four ints follow the credentials in this order: item code, count, discount item code,
	/// discount item count.
	/// </summary>
	public void Send_req_item_buy_u_s(req_item_buy_u_s pReq)
	{
		Debug.Log("Send_req_item_buy_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		m_pWriter.AddInt(pReq.m_iCode);
		m_pWriter.AddInt(pReq.m_iCount);
		m_pWriter.AddInt(pReq.m_iDiscountItemCode);
		m_pWriter.AddInt(pReq.m_iDiscountItemCount);
		Send(1,24,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	public void Send_req_inven_u_s(req_inven_u_s pReq)
	{
		Debug.Log("Send_req_inven_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		m_pWriter.AddInt(pReq.m_iOffset);
		Send(1,26,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// The request enum is written before the offset, so the server reads the mode first.
	/// </summary>
	public void Send_req_mail_header_u_s(req_mail_header_u_s pReq)
	{
		Debug.Log("Send_req_mail_header_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);	
		m_pWriter.AddInt((int)pReq.m_eReq);
		m_pWriter.AddInt(pReq.m_iOffset);
		Send(1,28,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// Same body as the gift receipt: credentials and one long row index, under code 30.
	/// </summary>
	public void Send_req_mail_body_u_s(req_mail_body_u_s pReq)
	{
		Debug.Log("Send_req_mail_body_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		m_pWriter.AddLong(pReq.m_lRowIndex);
		Send(1,30,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// The enum field m_e goes out as an int.
	/// </summary>
	public void Send_req_start_heart_time_for_tuto_u_s(req_start_heart_time_for_tuto_u_s pReq)
	{
		Debug.Log("Send_req_start_heart_time_for_tuto_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);				
		m_pWriter.AddString(pReq.m_pPassword,13);				
		m_pWriter.AddInt((int)pReq.m_e);				
		Send(1,32,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// The next tutorial step is sent as a single byte, not an int.
	/// </summary>
	public void Send_req_tuto_finish_u_s(req_tuto_finish_u_s pReq)
	{
		Debug.Log("Send_req_tuto_finish_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);				
		m_pWriter.AddString(pReq.m_pPassword,13);				
		m_pWriter.AddByte(pReq.m_bNextTutoStep);				
		Send(1,34,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// Sex goes out as a byte here, while case 3 of OnDevRecv reads the changed sex back as an int.
	/// </summary>
	public void Send_req_player_sex_change_u_s(req_player_sex_change_u_s pReq)
	{
		Debug.Log("Send_req_player_sex_change_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);				
		m_pWriter.AddString(pReq.m_pPassword,13);	
        m_pWriter.AddByte(pReq.m_bSex);				
		Send(1,36,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// Writes every entry of m_iToyItemCode, so the body grows with the array. Three codes add
	/// three ints, and an empty array sends credentials only. A null array throws
	/// NullReferenceException before Send runs.
	/// </summary>
	public void Send_req_toy_play_u_s(req_toy_play_u_s pReq)
	{
		Debug.Log("Send_req_toy_play_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
        for (int i = 0; i < pReq.m_iToyItemCode.Length; ++i)
        {
		    m_pWriter.AddInt(pReq.m_iToyItemCode[i]);
        }
		Send(1,38,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// The target user is a long written after the credentials.
	/// </summary>
	public void Send_req_friend_request_u_s(req_friend_request_u_s pReq)
	{
		Debug.Log("Send_req_friend_request_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		m_pWriter.AddLong(pReq.m_lTo);
		Send(1,40,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// Field order is row index (long), target (long), then the response byte. Swapping the two
	/// longs would not change the packet size, so a mistake there would go unnoticed by size alone.
	/// </summary>
	public void Send_req_friend_respone_u_s(req_friend_respone_u_s pReq)
	{
		Debug.Log("Send_req_friend_respone_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		m_pWriter.AddLong(pReq.m_lRowIndex);
		m_pWriter.AddLong(pReq.m_lTo);
		m_pWriter.AddByte(pReq.m_bRespone);
		Send(1,42,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// A byte mode precedes the int offset.
	/// </summary>
	public void Send_req_friend_list_u_s(req_friend_list_u_s pReq)
	{
		Debug.Log("Send_req_friend_list_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		m_pWriter.AddByte(pReq.m_bReq);
		m_pWriter.AddInt(pReq.m_iOffset);
		Send(1,44,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// Only the friend's long serial follows the credentials.
	/// </summary>
	public void Send_req_friend_delete_u_s(req_friend_delete_u_s pReq)
    {
		Debug.Log("Send_req_friend_delete_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		m_pWriter.AddLong(pReq.m_lFriendUserSerial);
		Send(1,46,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
    }

	/// <summary>
	/// Same layout as the friend delete, under code 48.
	/// </summary>
	public void Send_req_friend_visit_u_s(req_friend_visit_u_s pReq)
    {
		Debug.Log("Send_req_friend_visit_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		m_pWriter.AddLong(pReq.m_lFriendUserSerial);
		Send(1,48,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
    }

    /// <summary>
    /// Same body as Send_req_granulation_u_s, with the friend's long serial inserted before the
    /// need enum. The four-entry rule for m_iCode applies here too.
    /// </summary>
    public void Send_req_friend_granulation_u_s(req_friend_granulation_u_s pReq)
    {
        Debug.Log("Send_req_friend_granulation_u_s()");
        m_pWriter.Reset();
        m_pWriter.AddString(pReq.m_pAccount, 41);
        m_pWriter.AddString(pReq.m_pPassword, 13);
        m_pWriter.AddLong(pReq.m_lFriendUserSerial);
        m_pWriter.AddInt((int)pReq.m_eNeed);
        for (int i = 0; i < 4; i++)
        {
            m_pWriter.AddInt(pReq.m_iCode[i]);
        }
        Send(1, 50, m_pWriter.GetPacketData(), m_pWriter.GetPacketSize());
    }

	/// <summary>
	/// After the credentials come six ints: the prop enum, the cook item index, then the four
	/// material codes in order 1 to 4.
	/// </summary>
	public void Send_req_prop_process2_u_s(req_prop_process2_u_s pReq)
	{
		Debug.Log("Send_req_prop_process2_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);	
		m_pWriter.AddInt((int)pReq.m_eProp);	
        m_pWriter.AddInt(pReq.m_iCookItemIndex);	
        m_pWriter.AddInt(pReq.m_iMatItemCode1);	
        m_pWriter.AddInt(pReq.m_iMatItemCode2);	
        m_pWriter.AddInt(pReq.m_iMatItemCode3);	
        m_pWriter.AddInt(pReq.m_iMatItemCode4);	

		Send(1,52,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// Credentials plus one int offset, sent as code 60.
	/// </summary>
	public void Send_req_news_list_u_s(req_news_list_u_s pReq)
	{
		Debug.Log("Send_req_news_list_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		m_pWriter.AddInt(pReq.m_iOffset);
		Send(1,60,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// Credentials plus one int offset, sent as code 62.
	/// </summary>
	public void Send_req_friend_chat_list_u_s(req_friend_chat_list_u_s pReq)
	{
		Debug.Log("Send_req_friend_chat_list_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		m_pWriter.AddInt(pReq.m_iOffset);
		Send(1,62,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// The recipient serial comes first, then the message as a unicode string of width 49.
	/// </summary>
	public void Send_req_send_friend_chat_u_s(req_send_friend_chat_u_s pReq)
	{
		Debug.Log("Send_req_send_friend_chat_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		m_pWriter.AddLong(pReq.m_lTo);
		// Width 49 is also used by the school chat message below.
		m_pWriter.AddUniString(pReq.m_pMsg,49);
		Send(1,64,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// Field order is emblem int, nickname of width 13, then description of width 65.
	/// </summary>
	public void Send_req_school_create_u_s(req_school_create_u_s pReq)
	{
		Debug.Log("Send_req_school_create_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		m_pWriter.AddInt(pReq.m_iEmblemCode);
		m_pWriter.AddUniString(pReq.m_pNickName,13);
		m_pWriter.AddUniString(pReq.m_pDesc,65);
		Send(1,66,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// A byte find mode is followed by an int offset, the same shape as the friend list request.
	/// </summary>
	public void Send_req_school_list_u_s(req_school_list_u_s pReq)
	{
		Debug.Log("Send_req_school_list_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		m_pWriter.AddByte(pReq.m_bFindMode);
		m_pWriter.AddInt(pReq.m_iOffset);
		Send(1,68,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// Find mode, nickname and offset, in that order. The nickname sits between the two numeric
	/// fields.
	/// </summary>
	public void Send_req_school_find_from_nickname_u_s(req_school_find_from_nickname_u_s pReq)
	{
		Debug.Log("Send_req_school_find_from_nickname_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		m_pWriter.AddByte(pReq.m_bFindMode);
		m_pWriter.AddUniString(pReq.m_pNickName,13);
		m_pWriter.AddInt(pReq.m_iOffset);
		Send(1,70,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// Only the long school serial follows the credentials.
	/// </summary>
	public void Send_req_school_detail_u_s(req_school_detail_u_s pReq)
	{
		Debug.Log("Send_req_school_detail_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		m_pWriter.AddLong(pReq.m_lSchoolSerial);
		Send(1,72,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// School serial (long) then offset (int).
	/// </summary>
	public void Send_req_school_member_list_u_s(req_school_member_list_u_s pReq)
	{
		Debug.Log("Send_req_school_member_list_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		m_pWriter.AddLong(pReq.m_lSchoolSerial);
		m_pWriter.AddInt(pReq.m_iOffset);
		Send(1,74,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// Same body as the school detail request, under code 76.
	/// </summary>
	public void Send_req_school_join_request_u_s(req_school_join_request_u_s pReq)
	{
		Debug.Log("Send_req_school_join_request_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		m_pWriter.AddLong(pReq.m_lSchoolSerial);
		Send(1,76,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// The target user is a long, followed by a one-byte response flag.
	/// </summary>
	public void Send_req_school_join_respone_u_s(req_school_join_respone_u_s pReq)
	{
		Debug.Log("Send_req_school_join_respone_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		m_pWriter.AddLong(pReq.m_lTo);
		m_pWriter.AddByte(pReq.m_bIsRespone);
		Send(1,78,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// Same body as the school detail request, under code 80.
	/// </summary>
	public void Send_req_school_u_s(req_school_u_s pReq)
	{
		Debug.Log("Send_req_school_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		m_pWriter.AddLong(pReq.m_lSchoolSerial);
		Send(1,80,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// Credentials alone make up the body.
	/// </summary>
	public void Send_req_school_leave_u_s(req_school_leave_u_s pReq)
	{
		Debug.Log("Send_req_school_leave_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		Send(1,82,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// The member's long serial follows the credentials.
	/// </summary>
	public void Send_req_school_member_kick_u_s(req_school_member_kick_u_s pReq)
	{
		Debug.Log("Send_req_school_member_kick_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		m_pWriter.AddLong(pReq.m_lUserSerial);
		Send(1,84,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// Same body as the kick request, but sent as code 86.
	/// </summary>
	public void Send_req_school_member_visit_u_s(req_school_member_visit_u_s pReq)
	{
		Debug.Log("Send_req_school_member_kick_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		m_pWriter.AddLong(pReq.m_lUserSerial);
		Send(1,86,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// Same layout as the friend granulation, with the member's user serial before the need enum
	/// and exactly four codes after it.
	/// </summary>
	public void Send_req_school_member_granulation_u_s(req_school_member_granulation_u_s pReq)
	{
		Debug.Log("Send_req_school_member_granulation_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		m_pWriter.AddLong(pReq.m_lUserSerial);
		m_pWriter.AddInt((int)pReq.m_eNeed);
		for( int i=0; i<4; i++ )
		{
		    m_pWriter.AddInt(pReq.m_iCode[i]);
		}
		Send(1,88,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// A byte mode then an int offset, the same shape as the friend list request.
	/// </summary>
	public void Send_req_school_chat_list_u_s(req_school_chat_list_u_s pReq)
	{
		Debug.Log("Send_req_school_chat_list_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		m_pWriter.AddByte(pReq.m_bReq);
		m_pWriter.AddInt(pReq.m_iOffset);
		Send(1,90,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// Unlike the friend chat, no recipient is written, only the message of width 49.
	/// </summary>
	public void Send_req_send_school_chat_u_s(req_send_school_chat_u_s pReq)
	{
		Debug.Log("Send_req_send_school_chat_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		m_pWriter.AddUniString(pReq.m_pMsg,49);
		Send(1,92,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// School serial then the title enum as an int.
	/// </summary>
	public void Send_req_school_battle_result_u_s(req_school_battle_result_u_s pReq)
	{
		Debug.Log("Send_req_school_battle_result_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		m_pWriter.AddLong(pReq.m_lSchoolSerial);
		m_pWriter.AddInt((int)pReq.m_eTitle);
		Send(1,94,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

    /// <summary>
    /// Only the school serial follows the credentials, with no title field.
    /// </summary>
    public void Send_req_school_battle_all_result_u_s(req_school_battle_all_result_u_s pReq)
    {
        Debug.Log("Send_req_school_battle_all_result_u_s()");
        m_pWriter.Reset();
        m_pWriter.AddString(pReq.m_pAccount, 41);
        m_pWriter.AddString(pReq.m_pPassword, 13);
        m_pWriter.AddLong(pReq.m_lSchoolSerial);
        Send(1, 96, m_pWriter.GetPacketData(), m_pWriter.GetPacketSize());
    }

    /// <summary>
    /// Only the title enum follows the credentials, with no school serial.
    /// </summary>
    public void Send_req_school_battle_u_s(req_school_battle_u_s pReq)
    {
        Debug.Log("Send_req_school_battle_u_s()");
        m_pWriter.Reset();
        m_pWriter.AddString(pReq.m_pAccount, 41);
        m_pWriter.AddString(pReq.m_pPassword, 13);
        m_pWriter.AddInt((int)pReq.m_eTitle);
        Send(1, 98, m_pWriter.GetPacketData(), m_pWriter.GetPacketSize());
    }

	/// <summary>
	/// Credentials plus one int offset.
	/// </summary>
	public void Send_req_user_list_u_s(req_user_list_u_s pReq)
	{
		Debug.Log("Send_req_user_list_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		m_pWriter.AddInt(pReq.m_iOffset);
		Send(1,100,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// The searched account uses the same width 41 as the sender's own account field.
	/// </summary>
	public void Send_req_user_find_from_account_u_s(req_user_find_from_account_u_s pReq)
	{
		Debug.Log("Send_req_user_find_from_account_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		m_pWriter.AddString(pReq.m_pUserAccount,41);
		Send(1,102,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// The nickname uses width 19, matching the width read in case 1 of OnDevRecv, and is followed
	/// by an int offset.
	/// </summary>
	public void Send_req_user_find_from_nickname_u_s(req_user_find_from_nickname_u_s pReq)
	{
		Debug.Log("Send_req_user_find_from_nickname_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		m_pWriter.AddUniString(pReq.m_pNickName,19);
		m_pWriter.AddInt(pReq.m_iOffset);
		Send(1,104,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// The contest enum m_ecg is sent as an int.
	/// </summary>
	public void Send_req_contest_info_u_s(req_contest_info_u_s pReq)
	{
		Debug.Log("Send_req_contest_info_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		m_pWriter.AddInt((int)pReq.m_ecg);
		Send(1,106,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}
	/// <summary>
	/// Same body as the contest info request, under code 108.
	/// </summary>
	public void Send_req_contest_notice_u_s(req_contest_notice_u_s pReq)
	{
		Debug.Log("Send_req_contest_notice_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		m_pWriter.AddInt((int)pReq.m_ecg);
		Send(1,108,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}
	/// <summary>
	/// Credentials alone make up the body.
	/// </summary>
	public void Send_req_contest_step_u_s(req_contest_step_u_s pReq)
	{
		Debug.Log("Send_req_contest_step_u_s()");
		m_pWriter.Reset();												
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		Send(1,110,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// Credentials alone, under code 112.
	/// </summary>
	public void Send_req_contest_1_submit_u_s(req_contest_1_submit_u_s pReq)
	{
		Debug.Log("Send_req_contest_1_submit_u_s()");
		m_pWriter.Reset();
		m_pWriter.AddString(pReq.m_pAccount,41);	
		m_pWriter.AddString(pReq.m_pPassword,13);
		Send(1,112,m_pWriter.GetPacketData(),m_pWriter.GetPacketSize());
	}

	/// <summary>
	/// Credentials plus one int offset, sent as code 114.
	/// </summary>
	public void Send_req_contest_1_rank_list_u_s(req_contest_1_rank_list_u_s pReq)
	{
		Debug.Log("Send_req_contest_1_rank_list_u_s()");
		m_pWriter.Reset();
		m_pWriter.AddString(pReq.m_pAccount,41);
        m_pWriter.AddString(pReq.m_pPassword, 13);
        m_pWriter.AddInt(pReq.m_iOffset);
        Send(1, 114, m_pWriter.GetPacketData(), m_pWriter.GetPacketSize());
	}
}
