/*
 * Turns request objects into outgoing packets, one method per request type. Every method clears
 * the single shared writer m_pWriter, appends the request's fields in a fixed order, then passes
 * the writer's buffer and size to Send together with two numbers that pick the message. All
 * methods reuse m_pWriter, so building one packet must finish with its Send before another method
 * starts, or the fields of two requests would mix. Most requests begin with the account string
 * (width argument 41) and the password string (width argument 13), and the rest of the layout
 * differs by message.
 */
using UnityEngine;

public partial class WebNetExtend : WebNetwork {
    #region 패킷 발신 함수
    /// <summary>
    /// The order of the Add calls is the wire layout: account, password, every score, then the
    /// total. Reordering or resizing any Add call changes the bytes sent for message 116.
    /// </summary>
    public void Send_req_contest_2_submit_u_s( req_contest_2_submit_u_s pReq ) {
        Debug.Log( "Send_req_contest_2_submit_u_s()" );

        // Reset clears whatever the previous send left in the shared writer. Without it, the old
        // fields would sit ahead of this request's fields and the packet size would include them.
        this.m_pWriter.Reset();

        // The number passed with each string is its width argument. Every account and password in
        // this file that uses AddString is written with 41 and 13, so the credential prefix has
        // the same shape across messages.
        this.m_pWriter.AddString( pReq.m_pAccount, 41 );
        this.m_pWriter.AddString( pReq.m_pPassword, 13 );
        // No score count is written, so the number of ints depends on the array's length alone.
        // With three scores, the body after the credentials is four ints: the three scores and
        // then the total.
        for( int i = 0; i < pReq.m_iScore.Length; ++i ) {
            this.m_pWriter.AddInt( pReq.m_iScore[i] );
        }
        this.m_pWriter.AddInt( pReq.m_iTotalScore );

        // GetPacketData and GetPacketSize are read after the last Add, so the size covers exactly
        // what was appended since Reset. The leading pair (1, 116) selects the message, and no two
        // methods in this file use the same pair, which keeps each field layout tied to one id.
        this.Send( 1, 116, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
    }

    /// <summary>
    /// Only credentials are sent. This message and the one below have identical bodies and are told
    /// apart by id alone, 118 versus 120.
    /// </summary>
    public void Send_req_contest_2_submit_info_u_s( req_contest_2_submit_info_u_s pReq ) {
        Debug.Log( "Send_req_contest_2_submit_info_u_s()" );

        this.m_pWriter.Reset();

        this.m_pWriter.AddString( pReq.m_pAccount, 41 );
        this.m_pWriter.AddString( pReq.m_pPassword, 13 );

        this.Send( 1, 118, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
    }

    public void Send_req_contest_2_submit_finish_u_s( req_contest_2_submit_finish_u_s pReq ) {
        Debug.Log( "Send_req_contest_2_submit_finish_u_s()" );

        this.m_pWriter.Reset();

        this.m_pWriter.AddString( pReq.m_pAccount, 41 );
        this.m_pWriter.AddString( pReq.m_pPassword, 13 );

        this.Send( 1, 120, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
    }

    public void Send_req_contest_2_result_u_s( req_contest_2_result_u_s pReq ) {
        Debug.Log( "Send_req_contest_2_result_u_s()" );

        this.m_pWriter.Reset();

        this.m_pWriter.AddString( pReq.m_pAccount, 41 );
        this.m_pWriter.AddString( pReq.m_pPassword, 13 );
        // The offset goes after the credentials as an int. The quest list, item cooltime and user
        // find requests reuse this credentials-plus-offset shape under their own ids.
        this.m_pWriter.AddInt( pReq.m_iOffset );

        this.Send( 1, 122, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
    }

    public void Send_req_school_battle_reward_receipt_u_s( req_school_battle_reward_receipt_u_s pReq ) {
        Debug.Log( "Send_req_school_battle_reward_receipt_u_s()" );

        this.m_pWriter.Reset();

        this.m_pWriter.AddString( pReq.m_pAccount, 41 );
        this.m_pWriter.AddString( pReq.m_pPassword, 13 );
		// The enum is cast to int, so the packet carries its numeric value. Renumbering the enum's
		// members changes what is sent even though this line stays the same.
		this.m_pWriter.AddInt((int)pReq.m_eTitle);

        this.Send( 1, 124, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
    }
	public void Send_req_showoff_info_u_s( req_showoff_info_u_s pReq ) {
        Debug.Log( "Send_req_showoff_info_u_s()" );

        this.m_pWriter.Reset();

        this.m_pWriter.AddString( pReq.m_pAccount, 41 );
        this.m_pWriter.AddString( pReq.m_pPassword, 13 );
	
		this.Send( 1, 130, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
	}
	public void Send_req_showoff_userlist_u_s( req_showoff_userlist_u_s pReq ) {
        Debug.Log( "Send_req_showoff_userlist_u_s()" );

        this.m_pWriter.Reset();

        this.m_pWriter.AddString( pReq.m_pAccount, 41 );
        this.m_pWriter.AddString( pReq.m_pPassword, 13 );
		this.Send( 1, 132, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
	}
	/// <summary>
	/// Title, own score and other score follow the credentials as three ints in that order.
	/// Swapping the two scores would leave the packet size unchanged, so position is the only thing
	/// separating them.
	/// </summary>
	public void Send_req_showoff_result_set_u_s( req_showoff_result_set_u_s pReq ) {
        Debug.Log( "Send_req_showoff_result_set_u_s()" );
        this.m_pWriter.Reset();

        this.m_pWriter.AddString( pReq.m_pAccount, 41 );
        this.m_pWriter.AddString( pReq.m_pPassword, 13 );
		this.m_pWriter.AddInt((int)pReq.m_eTitle);
		this.m_pWriter.AddInt(pReq.m_iMyScore);
		this.m_pWriter.AddInt(pReq.m_iOtherScore);
		this.Send( 1, 134, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
	}
	
	public void Send_req_quiz_result_set_u_s( req_quiz_result_set_u_s pReq ) {
        Debug.Log( "Send_req_quiz_result_set_u_s()" );

        this.m_pWriter.Reset();

        this.m_pWriter.AddString( pReq.m_pAccount, 41 );
        this.m_pWriter.AddString( pReq.m_pPassword, 13 );
        this.m_pWriter.AddInt( pReq.m_iQuizCode );
        this.m_pWriter.AddInt( pReq.m_iAnswer );
		
		this.Send( 1, 136, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
	}
	
	public void Send_req_quest_list_u_s( req_quest_list_u_s pReq ) {
        Debug.Log( "Send_req_quest_list_u_s()" );

        this.m_pWriter.Reset();

        this.m_pWriter.AddString( pReq.m_pAccount, 41 );
        this.m_pWriter.AddString( pReq.m_pPassword, 13 );
        this.m_pWriter.AddInt( pReq.m_iOffset );
		
		this.Send( 1, 140, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
	}
	
	/// <summary>
	/// The finish and reward requests share this credentials-plus-code layout and differ only in
	/// id, 142 versus 144.
	/// </summary>
	public void Send_req_quest_finish_set_u_s( req_quest_finish_set_u_s pReq ) {
        Debug.Log( "Send_req_quest_finish_set_u_s()" );

        this.m_pWriter.Reset();

        this.m_pWriter.AddString( pReq.m_pAccount, 41 );
        this.m_pWriter.AddString( pReq.m_pPassword, 13 );
        this.m_pWriter.AddInt( pReq.m_iCode );
        
		this.Send( 1, 142, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
	}
	
	public void Send_req_quest_reward_get_u_s( req_quest_reward_get_u_s pReq ) {
        Debug.Log( "Send_req_quest_reward_get_u_s()" );

        this.m_pWriter.Reset();

        this.m_pWriter.AddString( pReq.m_pAccount, 41 );
        this.m_pWriter.AddString( pReq.m_pPassword, 13 );
        this.m_pWriter.AddInt( pReq.m_iCode );
		
		this.Send( 1, 144, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
	}

    public void Send_req_frame_ranks_u_s( req_frame_ranks_u_s pReq ) {
        Debug.Log( "Send_req_frame_ranks_u_s()" );

        this.m_pWriter.Reset();

        this.m_pWriter.AddString( pReq.m_pAccount, 41 );
        this.m_pWriter.AddString( pReq.m_pPassword, 13 );
        // The request flag is written with AddByte before the offset int. The rungame ranks and
        // rungame life requests use the same byte-then-int order.
        this.m_pWriter.AddByte( pReq.m_bReq );
        this.m_pWriter.AddInt( pReq.m_iOffset );

        this.Send( 1, 146, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
    }

    public void Send_req_vungle_view_finish_u_s( req_vungle_view_finish_u_s pReq ) {
        Debug.Log( "Send_req_vungle_view_finish_u_s()" );

        this.m_pWriter.Reset();

        this.m_pWriter.AddString( pReq.m_pAccount, 41 );
        this.m_pWriter.AddString( pReq.m_pPassword, 13 );

        this.Send( 1, 228, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
    }


    public void Send_req_item_cooltime_u_s( req_item_cooltime_u_s pReq ) {
        Debug.Log( "Send_req_item_cooltime_u_s()" );

        this.m_pWriter.Reset();

        this.m_pWriter.AddString( pReq.m_pAccount, 41 );
        this.m_pWriter.AddString( pReq.m_pPassword, 13 );
        this.m_pWriter.AddInt( pReq.m_iOffset );

        this.Send( 1, 230, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
    }

    public void Send_req_item_use_u_s( req_item_use_u_s pReq ) {
        Debug.Log( "Send_req_item_use_u_s()" );

        this.m_pWriter.Reset();

        this.m_pWriter.AddString( pReq.m_pAccount, 41 );
        this.m_pWriter.AddString( pReq.m_pPassword, 13 );
        this.m_pWriter.AddInt( pReq.m_iItemCode );
        this.m_pWriter.AddInt( pReq.m_iItemCount );
        // Item code, count and the stat enum's integer value are written in that order, three ints
        // after the credentials.
        this.m_pWriter.AddInt( (int)pReq.m_eStat );

        this.Send( 1, 232, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
    }

    public void Send_req_regist_reward_key_of_adpopcorn_u_s( req_regist_reward_key_of_adpopcorn_u_s pReq ) {
        Debug.Log( "Send_req_regist_reward_key_of_adpopcorn_u_s()" );

        this.m_pWriter.Reset();

        this.m_pWriter.AddString( pReq.m_pAccount, 41 );
        this.m_pWriter.AddString( pReq.m_pPassword, 13 );
        this.m_pWriter.AddInt( pReq.m_iRewardScretCode );
        this.m_pWriter.AddInt( pReq.m_iAddCash );
        this.m_pWriter.AddInt( pReq.m_iCount );
		// The key's width argument is derived from m_iCount, which is written just before it. With
		// a count of 10, the key is added with width 11, so the count in the packet and the key's
		// width always move together.
		this.m_pWriter.AddString( pReq.m_pRewardKey, pReq.m_iCount+1 );
		
		this.Send( 1, 234, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
    }

    public void Send_req_reward_from_adpopcorn_u_s( req_reward_from_adpopcorn_u_s pReq ) {
        Debug.Log( "Send_req_reward_from_adpopcorn_u_s()" );

        this.m_pWriter.Reset();

        this.m_pWriter.AddString( pReq.m_pAccount, 41 );
        this.m_pWriter.AddString( pReq.m_pPassword, 13 );
	
		this.Send( 1, 236, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
    }

    public void Send_req_item_sell_u_s( req_item_sell_u_s pReq ) {
        Debug.Log( "Send_req_item_sell_u_s()" );

        this.m_pWriter.Reset();
        this.m_pWriter.AddString( pReq.m_pAccount, 41 );
        this.m_pWriter.AddString( pReq.m_pPassword, 13 );
        this.m_pWriter.AddInt( pReq.m_iCode );
        this.m_pWriter.AddInt( pReq.m_iCount );

        this.Send( 1, 238, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
    }

    public void Send_req_graduate_u_s( req_graduate_u_s pReq ) {
        Debug.Log( "Send_req_graduate_u_s()" );

        this.m_pWriter.Reset();
        this.m_pWriter.AddString( pReq.m_pAccount, 41 );
        this.m_pWriter.AddString( pReq.m_pPassword, 13 );

        this.Send( 1, 240, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
    }


    public void Send_req_calbenix_account_interlock_u_s( req_calbenix_account_interlock_u_s pReq ) {
        Debug.Log( "Send_req_calbenix_account_interlock_u_s()" );

        this.m_pWriter.Reset();

        this.m_pWriter.AddString( pReq.m_pAccount, 41 );
        this.m_pWriter.AddString( pReq.m_pPassword, 13 );
        // A second account pair follows the user's own credentials, with width arguments 41 and 16
        // instead of 41 and 13.
        this.m_pWriter.AddString( pReq.m_pCalbenixAccount, 41 );
        this.m_pWriter.AddString( pReq.m_pCalbenixPassword, 16 );

        this.Send( 1, 251, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
    }


    public void Send_req_google_account_certify_u_s( req_google_account_certify_u_s pReq ) {
        Debug.Log( "Send_req_google_account_certify_u_s()" );

        this.m_pWriter.Reset();
        this.m_pWriter.AddString( pReq.m_pAccount, 41 );
        this.m_pWriter.AddString( pReq.m_pPassword, 13 );

        this.Send( 1, 253, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
    }


    public void Send_req_attendance_count_u_s( req_attendance_count_u_s pReq ) {
        Debug.Log( "Send_req_attendance_count_u_s()" );

        this.m_pWriter.Reset();

        this.m_pWriter.AddString( pReq.m_pAccount, 41 );
        this.m_pWriter.AddString( pReq.m_pPassword, 13 );
        this.Send( 1, 242, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
    }

    public void Send_req_rungame_data_u_s( req_rungame_data_u_s pReq ) {
        Debug.Log( "Send_req_attendance_count_u_s()" );

        this.m_pWriter.Reset();

        this.m_pWriter.AddString( pReq.m_pAccount, 41 );
        this.m_pWriter.AddString( pReq.m_pPassword, 13 );
        // Score, dog and coin come first, then the two item enums as ints, nine log ints, two log
        // floats, and the start time string with width 21. Nothing in the packet names these
        // fields, so their meaning rests on position alone, and every Add must stay in this order.
        this.m_pWriter.AddInt( pReq.m_iScore );
		this.m_pWriter.AddInt( pReq.m_iDog );
        this.m_pWriter.AddInt( pReq.m_iCoin );
		this.m_pWriter.AddInt( (int)pReq.m_eGetItem1 );
		this.m_pWriter.AddInt( (int)pReq.m_eGetItem2 );
		this.m_pWriter.AddInt(pReq.m_logScore);
        this.m_pWriter.AddInt(pReq.m_logCoin);
        this.m_pWriter.AddInt(pReq.m_logPotion);
        this.m_pWriter.AddInt(pReq.m_logMagnet);
        this.m_pWriter.AddInt(pReq.m_logBooster);
        this.m_pWriter.AddInt(pReq.m_logItem);
        this.m_pWriter.AddInt(pReq.m_logCollision);
        this.m_pWriter.AddInt(pReq.m_logJump);
        this.m_pWriter.AddInt(pReq.m_logStop);
		this.m_pWriter.AddFloat(pReq.m_logReduce);
		this.m_pWriter.AddFloat(pReq.m_logRecovery);
		this.m_pWriter.AddString(pReq.m_logStartTime, 20+1);
		
		this.Send( 1, 244, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
	}
	public void Send_req_rungame_tuto_u_s( req_rungame_tuto_u_s pReq ) {
		Debug.Log( "Send_req_rungame_tuto_u_s()" );
		
		this.m_pWriter.Reset();
		
		this.m_pWriter.AddString( pReq.m_pAccount, 41 );
		this.m_pWriter.AddString( pReq.m_pPassword, 13 );
		this.m_pWriter.AddInt( pReq.m_iTuto );
		
		this.Send( 1, 150, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
	}
	
	public void Send_req_rungame_ranks_u_s( req_rungame_ranks_u_s pReq ) {
		Debug.Log( "req_rungame_ranks_u_s()" );
		
		this.m_pWriter.Reset();
		
		this.m_pWriter.AddString( pReq.m_pAccount, 41 );
		this.m_pWriter.AddString( pReq.m_pPassword, 13 );
		this.m_pWriter.AddByte( pReq.m_bReq );
		this.m_pWriter.AddInt( pReq.m_iOffset );
		
		this.Send( 1, 246, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
    }

	public void Send_req_check_rungame_life_u_s( req_check_rungame_life_u_s pReq ) {
		Debug.Log( "req_check_rungame_life_u_s()" );
		
		this.m_pWriter.Reset();
		
		this.m_pWriter.AddString( pReq.m_pAccount, 41 );
		this.m_pWriter.AddString( pReq.m_pPassword, 13 );
		this.m_pWriter.AddByte( pReq.m_bReq );
		this.m_pWriter.AddInt( pReq.m_iHeartCount );
		this.m_pWriter.AddInt( pReq.m_iUpdateSec );
		
		this.Send( 1, 148, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
	}

	public void Send_req_check_contest_participation_u_s( req_check_contest_participation_u_s pReq ) {
		Debug.Log( "req_check_contest_participation_u_s()" );

		this.m_pWriter.Reset();

		this.m_pWriter.AddString( pReq.m_pAccount, 41 );
		this.m_pWriter.AddString( pReq.m_pPassword, 13 );
		this.m_pWriter.AddInt( pReq.m_iCindex );

		this.Send( 1, 248, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
	}
    #endregion
    #region 패킷 발신 전용 멤버 및 함수

	/// <summary>
	/// Unlike the other requests, this layout starts with a long and carries no password. It calls
	/// each writer method once (long, string, unicode string, int, float, short, byte) and goes out
	/// with both leading numbers set to 0.
	/// </summary>
	public void Send_req_test_u_s( req_test_u_s pReq ) {
		Debug.Log( "Send_req_test_u_s()" );

		this.m_pWriter.Reset();

		this.m_pWriter.AddLong( pReq.m_lLong );
		this.m_pWriter.AddString( pReq.m_pAccount, 41 );
		// The name goes through AddUniString rather than AddString, with width 19. The nickname
		// check at the end of the file uses the same call and width for both of its names.
		this.m_pWriter.AddUniString( pReq.m_pName, 19 );
		this.m_pWriter.AddInt( pReq.m_iInt );
        this.m_pWriter.AddFloat( pReq.m_fFloat );
		this.m_pWriter.AddShort( pReq.m_sShort );
		this.m_pWriter.AddByte( pReq.m_bByte );

		this.Send( 0, 0, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
	}

	public void Send_req_change_sex_u_s( req_change_sex_u_s pReq ) {
		Debug.Log( "Send_req_change_sex_u_s()" );

		this.m_pWriter.Reset();

		this.m_pWriter.AddString( pReq.m_pAccount, 41 );
		this.m_pWriter.AddString( pReq.m_pPassword, 13 );
		this.m_pWriter.AddInt( pReq.m_iSex );

		// This request and the test request are the only ones here sent with a leading 0 rather
		// than 1.
		this.Send( 0, 2, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
	}

	public void Send_req_Naver_account_interlock_u_s( req_Naver_account_interlock_u_s pReq ) {
		Debug.Log( "Send_req_Naver_account_interlock_u_s()" );

		this.m_pWriter.Reset();

		this.m_pWriter.AddString( pReq.m_pAccount, 41 );
		this.m_pWriter.AddString( pReq.m_pPassword, 13 );
		// The linked ID and key follow the user's credentials with width arguments 41 and 16, then
		// the flag and offset as ints.
		this.m_pWriter.AddString( pReq.m_pNaverID, 41 );
		this.m_pWriter.AddString( pReq.m_pKey, 16 );
		this.m_pWriter.AddInt( pReq.m_iFlag );
		this.m_pWriter.AddInt( pReq.m_iOffset );	

		this.Send( 1, 160, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
	}

	public void Send_req_game_playtime_log_u_s( req_game_playtime_log_u_s pReq ) {
		Debug.Log( "Send_req_game_playtime_log_u_s()" );

		this.m_pWriter.Reset();

		this.m_pWriter.AddString( pReq.m_pAccount, 41 );
		this.m_pWriter.AddString( pReq.m_pPassword, 13 );
		this.m_pWriter.AddInt( pReq.m_iFlag );
		this.m_pWriter.AddInt( pReq.m_iOffset );

		this.Send( 1, 162, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
	}
    
	public void Send_req_rungame_event_date_u_s( req_rungame_event_date_u_s pReq ) {
		Debug.Log( "Send_req_rungame_event_date_u_s()" );

		this.m_pWriter.Reset();

		// Only Reset runs before Send, so the packet has no payload fields and nothing from pReq
		// is read.
		this.Send( 1, 164, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
	}

	public void Send_req_change_guest_social_u_s( req_change_guest_social_u_s pReq ) {
		Debug.Log( "Send_req_change_guest_social_u_s()" );

		this.m_pWriter.Reset();

		// Two full credential pairs are sent, guest first and social second, each with widths 41
		// and 13. The user serial and the flag follow as ints.
		this.m_pWriter.AddString( pReq.m_pGuestAccount, 41 );
		this.m_pWriter.AddString( pReq.m_pGuestPass, 13 );
		this.m_pWriter.AddString( pReq.m_pSocialAccount, 41 );
		this.m_pWriter.AddString( pReq.m_pSocialPass, 13 );
		this.m_pWriter.AddInt( pReq.m_iUserSerial );
		this.m_pWriter.AddInt( pReq.m_iFlag );

		this.Send( 1, 166, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
	}

    public void Send_req_apple_btn_show_u_s( req_apple_btn_show_u_s pReq ) {
        Debug.Log( "Send_req_ap_btn_show_u_s()" );

        this.m_pWriter.Reset();

        // A literal 0 follows the platform value, so this payload is always two ints with no
        // credentials, whatever else pReq holds.
        this.m_pWriter.AddInt( pReq.m_iFlatform );
        this.m_pWriter.AddInt( 0 );

        this.Send( 1, 168, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
    }

    public void Send_req_school_desc_edit_u_s( req_school_desc_edit_u_s pReq ) {
        Debug.Log( "Send_school_desc_edit_u_s()" );

        this.m_pWriter.Reset();

        this.m_pWriter.AddString( pReq.m_pAccount, 41 );
        this.m_pWriter.AddString( pReq.m_pPassword, 13 );
        // The school serial is written as an int. The description then goes through AddUniString
        // with width 65, and a literal 0 int closes the payload.
        this.m_pWriter.AddInt( pReq.m_pSchoolSerial );
        this.m_pWriter.AddUniString( pReq.m_pSchoolDesc, 65 );
        this.m_pWriter.AddInt( 0 );

        this.Send( 1, 170, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
    }

    public void Send_req_friend_request_cancel_u_s( req_friend_request_cancel_u_s pReq ) {
        Debug.Log( "Send_req_friend_request_cancel_u_s()" );

        this.m_pWriter.Reset();

        this.m_pWriter.AddString( pReq.m_pAccount, 41 );
        this.m_pWriter.AddString( pReq.m_pPassword, 13 );
        // The friend serial is written with AddLong, so it travels as a long, unlike the int
        // school and user serials elsewhere in this file.
        this.m_pWriter.AddLong( pReq.m_pFriendSerial );
        this.Send( 1, 172, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
    }
    public void Send_req_user_find_from_request_u_s( req_user_find_from_request_u_s pReq ) {
        Debug.Log( "Send_req_user_find_from_request_u_s()" );

        this.m_pWriter.Reset();

        this.m_pWriter.AddString( pReq.m_pAccount, 41 );
        this.m_pWriter.AddString( pReq.m_pPassword, 13 );
        this.m_pWriter.AddInt( pReq.m_iOffset );

        this.Send( 1, 174, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
    }

    public void Send_req_nickname_duplication_check_u_s( req_nickname_duplication_check_u_s pReq ) {
        Debug.Log( "Send_req_nickname_duplication_check_u_s" );

        this.m_pWriter.Reset();

        this.m_pWriter.AddString( pReq.m_pAccount, 41 );
        this.m_pWriter.AddString( pReq.m_pPassword, 13 );
        // The short and full nicknames are both unicode strings of width 19, with the short one
        // first, and the offset int comes after them.
        this.m_pWriter.AddUniString( pReq.m_pNickname, 19 );
        this.m_pWriter.AddUniString( pReq.m_pNicknameFull, 19 );
        this.m_pWriter.AddInt( pReq.m_iOffset );

        this.Send( 1, 176, this.m_pWriter.GetPacketData(), this.m_pWriter.GetPacketSize() );
    }
    #endregion
}
