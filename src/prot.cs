// Reply ids of Callback_Recv's switch (WebNetExtend.Replies.cs): each is the msg of the res_* class its case reads.
public static class prot
{
	/// <summary>
	/// Only a naming scope: a constant is reached as prot.ru.&lt;group&gt;.&lt;name&gt;, and the
	/// nested classes place no rule on the values, so an id's group says nothing about its number.
	/// </summary>
	public static class ru
	{
		public static class common
		{
			/// <summary>
			/// Each initializer must be a compile-time constant that fits in a byte, so every
			/// res_*.msg named here has to be a const; a non-constant or out-of-range msg stops the
			/// build instead of failing at run time.
			/// </summary>
			public const byte PROT_RES_VERSION_CHECK = res_version_check_s_u.msg;
		}
		/// <summary>
		/// The constant names here and the res_* classes they read do not match word for word, so
		/// when tracing a reply, search by the class rather than by the constant's name.
		/// </summary>
		public static class account
		{
			/// <summary>
			/// Holds the msg of the calbenix interlock reply, not of a class named for migration.
			/// </summary>
			public const byte PROT_RES_ACCOUNT_MIGRATION = res_calbenix_account_interlock_s_u.msg;
			/// <summary>
			/// Holds the msg of the Naver interlock reply.
			/// </summary>
			public const byte PROT_RES_IAA_ACCOUNT_MIGRATION = res_Naver_account_interlock_s_u.msg;
			/// <summary>
			/// The random-account reply's id, read from res_create_random_account_s_u.
			/// </summary>
			public const byte PROT_RES_RANDOM_ACCOUNT = res_create_random_account_s_u.msg;
		}
		public static class nickname
		{
			/// <summary>
			/// One byte, the same width as the msg byte that PacketOut.ToPacket writes after the
			/// i16 size and the u8 group.
			/// </summary>
			public const byte PROT_RES_NICKNAME_DUPLICATION_CHECK = res_nickname_duplication_check_s_u.msg;
		}
		public static class tuto
		{
			/// <summary>
			/// Two tutorial replies, each read from its own res_* class.
			/// </summary>
			public const byte PROT_RES_RUN_TUTO = res_rungame_tuto_s_u.msg;
			public const byte PROT_RES_TUTO_FINISH = res_tuto_finish_s_u.msg;
		}
		/// <summary>
		/// Most reply ids are kept in this group, listed alphabetically by constant name rather
		/// than by value, so a new entry can go anywhere in the list.
		/// </summary>
		public static class game
		{
			/// <summary>
			/// These are const, so code in another assembly compiles the byte value in directly;
			/// changing a msg there means rebuilding that code as well.
			/// </summary>
			public const byte PROT_RES_ATTENDANCE_COUNT = res_attendance_count_s_u.msg;
			public const byte PROT_RES_BUY_REFRI_CAPACITY = res_buy_refri_capacity_s_u.msg;
			public const byte PROT_RES_BUY_SLOT = res_buy_slot_u_s.msg;
			public const byte PROT_RES_CHECK_SCHOOL_CONTEST = res_check_contest_participation_s_u.msg;
			public const byte PROT_RES_COMPLETE_REWARD_KEY_OF_ADPOPCORN = res_regist_reward_key_of_adpopcorn_s_u.msg;
			public const byte PROT_RES_CONTEST1_RANK_LIST = res_contest_1_rank_list_s_u.msg;
			public const byte PROT_RES_CONTEST1_SUBMIT = res_contest_1_submit_s_u.msg;
			public const byte PROT_RES_CONTEST2_RESULT = res_contest_2_result_s_u.msg;
			public const byte PROT_RES_CONTEST2_SUBMIT = res_contest_2_submit_s_u.msg;
			public const byte PROT_RES_CONTEST2_SUBMIT_FINISH = res_contest_2_submit_finish_s_u.msg;
			public const byte PROT_RES_CONTEST2_SUBMIT_INFO = res_contest_2_submit_info_s_u.msg;
			public const byte PROT_RES_CONTEST_INFO = res_contest_info_s_u.msg;
			public const byte PROT_RES_CONTEST_NOTICE = res_contest_notice_s_u.msg;
			public const byte PROT_RES_CONTEST_STEP = res_contest_step_s_u.msg;
			public const byte PROT_RES_CREATE_BABY = res_create_baby_s_u.msg;
			public const byte PROT_RES_EQUIP_CHANGE = res_equip_change_s_u.msg;
			/// <summary>
			/// Reads the msg of the plural res_frame_ranks_s_u class.
			/// </summary>
			public const byte PROT_RES_FRAME_RANK = res_frame_ranks_s_u.msg;
			public const byte PROT_RES_FRIEND_CHAT = res_friend_chat_list_s_u.msg;
			public const byte PROT_RES_FRIEND_DEL = res_friend_delete_s_u.msg;
			public const byte PROT_RES_FRIEND_GRANUL = res_friend_granulation_s_u.msg;
			public const byte PROT_RES_FRIEND_LIST = res_friend_list_s_u.msg;
			public const byte PROT_RES_FRIEND_REQ = res_friend_request_s_u.msg;
			public const byte PROT_RES_FRIEND_REQ_CANCEL = res_friend_request_cancel_s_u.msg;
			public const byte PROT_RES_FRIEND_RES = res_friend_respone_s_u.msg;
			public const byte PROT_RES_FRIEND_VISIT = res_friend_visit_s_u.msg;
			/// <summary>
			/// If two of these constants share a value and both label cases of the same switch, the
			/// build fails with a duplicate case label.
			/// </summary>
			public const byte PROT_RES_GAME_DATA = res_game_data_s_u.msg;
			public const byte PROT_RES_GIFT_LIST = res_gift_list_s_u.msg;
			public const byte PROT_RES_GIFT_RECEIPT = res_gift_receipt_s_u.msg;
			public const byte PROT_RES_GOOGLE_ACCOUNT_CERTIFY = res_google_account_certify_s_u.msg;
			public const byte PROT_RES_GRADUATE = res_graduate_s_u.msg;
			public const byte PROT_RES_GRANULATION = res_granulation_s_u.msg;
			public const byte PROT_RES_INVEN = res_inven_s_u.msg;
			public const byte PROT_RES_ITEM_BUY = res_item_buy_s_u.msg;
			public const byte PROT_RES_ITEM_COOLTIME = res_item_cooltime_s_u.msg;
			public const byte PROT_RES_ITEM_SELL = res_item_sell_s_u.msg;
			public const byte PROT_RES_ITEM_USE = res_item_use_s_u.msg;
			/// <summary>
			/// The mail id is the msg of the mail header reply.
			/// </summary>
			public const byte PROT_RES_MAIL = res_mail_header_s_u.msg;
			public const byte PROT_RES_NEWS_LIST = res_news_list_s_u.msg;
			/// <summary>
			/// Despite its name, this holds the msg of the play-time log reply.
			/// </summary>
			public const byte PROT_RES_NEW_TO_OLD_LOG = res_game_playtime_log_s_u.msg;
			public const byte PROT_RES_PLAYER_SEX_CHANGE = res_player_sex_change_s_u.msg;
			public const byte PROT_RES_PROP_PROCESS = res_prop_process_s_u.msg;
			public const byte PROT_RES_PROP_PROCESS2 = res_prop_process2_s_u.msg;
			public const byte PROT_RES_PROP_SCHEDULE_IS_FINISHED = res_prop_schedule_is_finished_s_u.msg;
			public const byte PROT_RES_REWARD_FROM_ADPOPCORN = res_reward_from_adpopcorn_s_u.msg;
			public const byte PROT_RES_RUNGAME_DATA = res_rungame_data_s_u.msg;
			public const byte PROT_RES_RUNGAME_RANK = res_rungame_ranks_s_u.msg;
			/// <summary>
			/// The run-game life id comes from the check_rungame_life reply class.
			/// </summary>
			public const byte PROT_RES_RUN_GAME_LIFE = res_check_rungame_life_s_u.msg;
			public const byte PROT_RES_SCHOOL = res_school_s_u.msg;
			public const byte PROT_RES_SCHOOL_BATTLE = res_school_battle_s_u.msg;
			public const byte PROT_RES_SCHOOL_BATTLE_ALL_RESULT = res_school_battle_all_result_s_u.msg;
			public const byte PROT_RES_SCHOOL_BATTLE_RESULT = res_school_battle_result_s_u.msg;
			public const byte PROT_RES_SCHOOL_BATTLE_REWARD_RECEIPT = res_school_battle_reward_receipt_s_u.msg;
			public const byte PROT_RES_SCHOOL_CHAT = res_school_chat_list_s_u.msg;
			public const byte PROT_RES_SCHOOL_CREATE = res_school_create_s_u.msg;
			public const byte PROT_RES_SCHOOL_DESC_EDIT = res_school_desc_edit_s_u.msg;
			public const byte PROT_RES_SCHOOL_DETAIL = res_school_detail_s_u.msg;
			public const byte PROT_RES_SCHOOL_FIND_FROM_NICKNAME = res_school_find_from_nickname_s_u.msg;
			public const byte PROT_RES_SCHOOL_JOIN_REQ = res_school_join_request_s_u.msg;
			public const byte PROT_RES_SCHOOL_JOIN_RESPONE = res_school_join_respone_s_u.msg;
			public const byte PROT_RES_SCHOOL_LEAVE = res_school_leave_s_u.msg;
			public const byte PROT_RES_SCHOOL_LIST = res_school_list_s_u.msg;
			public const byte PROT_RES_SCHOOL_MEMBER_GRANUL = res_school_member_granulation_s_u.msg;
			public const byte PROT_RES_SCHOOL_MEMBER_KICK = res_school_member_kick_s_u.msg;
			public const byte PROT_RES_SCHOOL_MEMBER_LIST = res_school_member_list_s_u.msg;
			public const byte PROT_RES_SCHOOL_MEMBER_VISIT = res_school_member_visit_s_u.msg;
			public const byte PROT_RES_SEND_FRIEND_CHAT = res_send_friend_chat_s_u.msg;
			public const byte PROT_RES_SEND_SCHOOL_CHAT = res_send_school_chat_s_u.msg;
			public const byte PROT_RES_START_HEART_TIME_FOR_TUTO = res_start_heart_time_for_tuto_s_u.msg;
			public const byte PROT_RES_TOY_PLAY = res_toy_play_s_u.msg;
			/// <summary>
			/// This and the next two are separate user-find replies, by account, by nickname and by
			/// request, and each has its own id.
			/// </summary>
			public const byte PROT_RES_USER_ACCOUNT = res_user_find_from_account_s_u.msg;
			public const byte PROT_RES_USER_FIND = res_user_find_from_nickname_s_u.msg;
			public const byte PROT_RES_USER_FIND_FROM_REQ = res_user_find_from_request_s_u.msg;
			public const byte PROT_RES_USER_LIST = res_user_list_s_u.msg;
			/// <summary>
			/// The last id in the game group: the msg of the vungle view-finish reply.
			/// </summary>
			public const byte PROT_RES_VUNGLE_VIEW_FINISH = res_vungle_view_finish_s_u.msg;
		}
	}
}
