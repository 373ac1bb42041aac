/// <summary>
/// Gathers the game's shared settings in one class: numeric limits and costs, fixed strings,
/// delay-queue ids, a language lookup and the enums other code branches on. Most enums end with a
/// NUM_OF_ member whose implicit value equals the number of members before it. The nested Max class
/// turns two of those counts and two slot constants into array lengths, so they follow any change.
/// The care sequences rely on eNeed to pick a room, on eAni for animations, and on
/// eSave.GRANULATION_SCENE to read meal profiles.
/// </summary>
public class define
{
	public const int VERSION = 80;
	/// <summary>
	/// INVALID_SERIAL and INVALID_VALUE are both -1, the same value the care sequences test for in
	/// m_iCode, though they write it as a literal instead of using these constants.
	/// </summary>
	public const int INVALID_SERIAL = -1;
	public const int INVALID_VALUE = -1;
	public const int SCREEN_WIDTH = 1920;
	public const int SCREEN_HEIGHT = 1080;
	/// <summary>
	/// Account, nickname and password lengths come in MIN/MAX pairs, for example 11 and 40 for
	/// accounts. In each pair shown, MIN is below MAX.
	/// </summary>
	public const int MAX_ACCOUNT_LEN = 40;
	public const int MIN_ACCOUNT_LEN = 11;
	public const int MAX_PASSWORD_LEN = 12;
	public const int MAX_NICKNAME_LEN = 18;
	public const int MIN_NICKNAME_LEN = 2;
	public const int MAX_BABY_NICKNAME_LEN = 12;
	public const int MIN_BABY_NICKNAME_LEN = 2;
	public const int MAX_RANDOM_ACCOUNT_LEN = 10;
	public const int MAX_CALBENIX_ACCOUNT_LEN = 40;
	public const int MIN_CALBENIX_ACCOUNT_LEN = 1;
	public const int MAX_CALBENIX_PASSWORD_LEN = 15;
	public const int MIN_CALBENIX_PASSWORD_LEN = 1;
	public const int MAX_NEWS_URL_LEN = 64;
	public const int MAX_NEWS_LEN = 300;
	/// <summary>
	/// The three slot counts are all 4. Max.INRVEN and Max.SCHEDULE are defined from two of them,
	/// so changing one also changes that array length.
	/// </summary>
	public const int MAX_GRANULATION_SLOT = 4;
	public const int MAX_TOYITEM_SLOT = 4;
	public const int MAX_PROP_SCHEDULE_SLOT = 4;
	public const int DEFAULT_REFRI_CAPACITY = 50;
	public const int MAX_REQ_USER_LIST = 5;
	public const int MAX_MAIL_SUBJECT_LEN = 148;
	public const int MAX_MAIL_CONTENTS_LEN = 1024;
	public const int MAX_MAIL_ITEM = 1;
	public const int MAX_REQ_MAIL_LIST = 5;
	public const int MAX_REQ_FRIEND_LIST = 5;
	public const int MAX_REQ_NICKNAME_FIND_LIST = 5;
	public const int MAX_REQ_NEWS_LIST = 5;
	public const int MAX_FRIEND_CHAT_LEN = 48;
	public const int MAX_FRIEND_COUNT = 20;
	public const int MAX_REQ_FRIEND_CHAT_LIST = 5;
	public const int MAX_REQ_GIFT_LIST = 5;
	public const int MAX_REQ_INVEN_ITEM = 99;
	public const int MAX_SCHOOL_MEMBER = 30;
	public const int MAX_REQ_SCHOOL_LIST = 4;
	public const int SCHOOL_CREATE_COST = 500000;
	public const int MAX_SCHOOL_NICKNAME_LEN = 12;
	public const int MIN_SCHOOL_NICKNAME_LEN = 2;
	public const int MAX_REWARD_NICKNAME_LEN = 12;
	public const int MAX_SCHOOL_DESC_LEN = 64;
	public const int MAX_REQ_SCHOOL_MEMBER_LIST = 3;
	public const int MAX_REQ_SCHOOL_CHAT_LIST = 5;
	public const int MAX_SCHOOL_CHAT_LEN = 48;
	public const int MAX_GIFT_TITLE_LEN = 128;
	public const int MAX_EVENT_NAME_LEN = 128;
	public const int MAX_REQ_CONTEST_RANK_LIST = 6;
	public const int CONTEST_1_CUTLINE_RANK = 1000;
	public const int CONTEST_JOIN_COST = 100000;
	public const int MAX_REQ_RUNGAME_RANK_LIST = 10;
	public const int MAX_REQ_FRAME_RANK_LIST = 5;
	public const int MIN_HAPPY_FOR_PLAY = 0;
	public const int MAX_HAPPY = 100;
	public const int DEC_HAPPY_PER_SEC = 1728;
	public const int MAX_NUTRI_OF_1LV = 100;
	public const int MAX_REQ_QUEST_LIST = 100;
	public const int MAX_REQ_ITEM_COOLTIME_LIST = 20;
	public const int MAX_SCHOOL_BATTLE_MEMBER = 5;
	public const int MAX_FREIND_HELP_LIMIT = 20;
	public const int HAPPY_RATE = 95;
	public const int UNHAPPY_RATE = 20;
	public const int HAPP_RATE_FOR_BABY_SPEAK = 95;
	public const int GROWN_LV = 31;
	public const int MAX_LV = 59;
	public const int MAX_BUY_AND_SELL_COUNT = 99;
	/// <summary>
	/// A long of -2, so it differs from INVALID_SERIAL's -1.
	/// </summary>
	public const long SHOWOFF_BOT_SERIAL = -2L;
	public const int MAX_CONTEST_RANK_HISTORY_LIST = 10;
	public const int MAX_PACKET_BYTE_SIZE = 8192;

	/// <summary>
	/// URL is the only field here that is not a constant. As a static string it stays null until
	/// something assigns it, unlike the compile-time strings below.
	/// </summary>
	public static string URL;
	public const string TEST_PATCH_SERVER_URL = "http://203.0.113.10";
	public const string PATCH_SERVER_URL = "http://update.nurserygame.example";
	public const string HOME_PAGE_URL = "http://www.nurserygame.example";
	public const string EDAYMALL_HOME_URL = "https://ref.ad-brix.com/v1/referrallink?ak=YOUR_APP_KEY&ck=YOUR_HOME_CAMPAIGN_KEY";
	public const string EDAYMALL_CASH_USE_CALBENIX_URL = "https://ref.ad-brix.com/v1/referrallink?ak=YOUR_APP_KEY&ck=YOUR_CASH_USE_CALBENIX_CAMPAIGN_KEY";
	public const string EDAYMALL_CASH_USE_CASHUI_URL = "https://ref.ad-brix.com/v1/referrallink?ak=YOUR_APP_KEY&ck=YOUR_CASH_USE_CASHUI_CAMPAIGN_KEY";
	public const string EDAYMALL_KEY_CHECK_URL = "https://ref.ad-brix.com/v1/referrallink?ak=YOUR_APP_KEY&ck=YOUR_KEY_CHECK_CAMPAIGN_KEY";
	public const string JOIN_PAGE_URL = "https://ref.ad-brix.com/v1/referrallink?ak=YOUR_APP_KEY&ck=YOUR_JOIN_CAMPAIGN_KEY";
	public const string IDPW_FIND_PAGE_URL = "https://ref.ad-brix.com/v1/referrallink?ak=YOUR_APP_KEY&ck=YOUR_IDPW_FIND_CAMPAIGN_KEY";
	public const string CAFE_URL = "https://ref.ad-brix.com/v1/referrallink?ak=YOUR_APP_KEY&ck=YOUR_CAFE_CAMPAIGN_KEY";
	public const string QA_URL = "https://ref.ad-brix.com/v1/referrallink?ak=YOUR_APP_KEY&ck=YOUR_QA_CAMPAIGN_KEY";
	public const string DIR_SLUSH = "/";
	public const string ALARM_ICON_PATH = "com.mylittlebaby.apk:drawable/app_icon";
	public const int MAX_ADPOPCORN_REWARD_KEY_LEN = 128;

	/// <summary>
	/// These are plain int ids from 0 to 6, not an enum, so the compiler will not flag a new queue
	/// that reuses a taken number.
	/// </summary>
	public const int DELAY_QUEUE_DEFAULT = 0;
	public const int DELAY_QUEUE_TOYSLOT = 1;
	public const int DELAY_QUEUE_LEFTSLOT = 2;
	public const int DELAY_QUEUE_RIGHTSLOT = 3;
	public const int DELAY_QUEUE_TOYPLAY = 4;
	public const int DELAY_QUEUE_QUEST = 5;
	public const int DELAY_QUEUE_PACKET_REQUEST = 6;

	/// <summary>
	/// Array lengths of the replies' repeated blocks.
	/// </summary>
	public static class Max
	{
		/// <summary>
		/// NEED is 4, because NUM_OF_NEED comes after SLEEP, MEAL, TOILET and CLEAN (values 0 to
		/// 3). Adding a need before NUM_OF_NEED raises it automatically.
		/// </summary>
		public const int NEED = (int)eNeed.NUM_OF_NEED;
		/// <summary>
		/// PROP is 5, from eProp's five members; eProp2 has no entry here.
		/// </summary>
		public const int PROP = (int)eProp.NUM_OF_PROP;
		public const int SCHEDULE = MAX_PROP_SCHEDULE_SLOT;
		public const int INRVEN = MAX_GRANULATION_SLOT;
	}

	/// <summary>
	/// KOREAN maps to "ko" and ENGLISH to "en". Any other value, including NUM_OF_LANGUAGE, falls
	/// back to "ko".
	/// </summary>
	public static string GetDirectoryName(eLanguage e)
	{
		switch (e)
		{
			case eLanguage.KOREAN: return "ko";
			case eLanguage.ENGLISH: return "en";
			default: return "ko";
		}
	}

	/// <summary>
	/// Members take their values from their position: IDLE_0 = 0, BOTTLE_0 = 10, UNHAPPY_0 = 12 and
	/// NUM_OF_ANI = 13. Inserting a member renumbers every member after it.
	/// </summary>
	public enum eAni
	{
		IDLE_0,
		EAT_0,
		BATH_0,
		DUMP_0,
		SLEEP_0,
		DANCE_0,
		BICYCLE_0,
		CAR_0,
		ROBOT_0,
		TEDDY_0,
		BOTTLE_0,
		HAPPY_0,
		UNHAPPY_0,
		NUM_OF_ANI,
	}

	public enum eContestGrade
	{
		CS_GRADE_1,
		CS_GRADE_2,
		CS_GRADE_3,
		NUM_OF_CONTESTGRADE,
	}

	public enum eContestStep
	{
		CONTEST_1_JOIN_BEFORE,
		CONTEST_1_AUDIT,
		CONTEST_1_OUT,
		CONTEST_2_JOIN_BEFORE,
		CONTEST_2_AUDIT,
		/// <summary>
		/// Contest2ResultUI has value 5, and NUM_OF_CONTESTSTEP is 6.
		/// </summary>
		Contest2ResultUI,
		NUM_OF_CONTESTSTEP,
	}

	public enum eContestSubject
	{
		CS_HEATH,
		CS_INT,
		CS_CHARM,
		CS_TENA,
		NUM_OF_CONTESTSUBJECT,
	}

	public enum eEquip
	{
		COSTUME,
		NUM_OF_EQUIP,
	}

	/// <summary>
	/// eGroup, like eNews and eResult, has no NUM_OF_ member, so no count can be read from it.
	/// </summary>
	public enum eGroup
	{
		DEV,
		GAME,
	}

	public enum eItem
	{
		ITEM_SLEEP,
		ITEM_MEAL,
		ITEM_TOILET,
		ITEM_CLEAN,
		ITEM_TOY,
		ITEM_MATERIAL,
		ITEM_EQUIP,
		ITEM_DECO,
		ITEM_DISCOUNT,
		ITEM_USE_CHARGE,
		ITEM_USE_PROP,
		ITEM_USE_RECOVERY,
		ITEM_USE_JUMP,
		NUM_OF_ITEM,
	}

	public enum eItemCooltimeCategory
	{
		ITEMCOOL_USE,
		ITEMCOOL_BUY,
		NUM_OF_ITEMCOOLTIME_CATEGORY,
	}

	public enum eItemGrade
	{
		NORMAL,
		BRONZE,
		SILVER,
		GOLD,
		DIA,
		NUM_OF_ITEMGRADE,
	}

	public enum eLanguage
	{
		KOREAN,
		ENGLISH,
		NUM_OF_LANGUAGE,
	}

	public enum eMail
	{
		MAIL_USER,
		MAIL_FRIEND_REQ,
		MAIL_NOTICE,
		NUM_OF_MAIL,
	}

	/// <summary>
	/// The care sequences branch on all four needs. NUM_OF_NEED (4) matches none of their branches,
	/// and Max.NEED takes its value.
	/// </summary>
	public enum eNeed
	{
		SLEEP,
		MEAL,
		TOILET,
		CLEAN,
		NUM_OF_NEED,
	}

	public enum eNews
	{
		NEWS_DEFAULT,
		NEWS_URL_MOVE,
		NEWS_MOVIE_VIEW,
	}

	/// <summary>
	/// NUM_OF_NUTRI is 5, one value for each nutrient listed above it.
	/// </summary>
	public enum eNutri
	{
		NUTRI_PROTEIN,
		NUTRI_FAT,
		NUTRI_CARBO,
		NUTRI_VITAMIN,
		NUTRI_MINERAL,
		NUM_OF_NUTRI,
	}

	public enum ePlayProp
	{
		TENT,
		SLIDE,
		GIRAFFE,
		NUM_OF_PLAYPROP,
	}

	public enum eProp
	{
		SINK,
		DISHWASHER,
		RANGE,
		INDUCTION,
		WASHER,
		NUM_OF_PROP,
	}

	public enum eProp2
	{
		FRIGE,
		CLOTHSET,
		COMPUTER,
		INTERPHONE,
		PHOTO,
		TV,
		NUM_OF_PROP2,
	}

	public enum eRelationShip
	{
		RS_OTHERS,
		RS_FRIEND_REQING,
		RS_FRIEND,
		NUM_OF_RELATIONSHIP,
	}

	/// <summary>
	/// SUCCESS is 0 and every other code is nonzero. Values follow position, so inserting a member
	/// shifts the codes after it.
	/// </summary>
	public enum eResult
	{
		SUCCESS,
		FAIL,
		FAIL_MAX_QUERY_USING,
		FAIL_INVALID_ACCOUNT_LEN,
		FAIL_INVALID_PASSWORD_LEN,
		FAIL_HACKING,
		FAIL_WRONG_NICK,
		FAIL_HAVE_SCHOOL,
		FAIL_SCHOOL_MAX_MEMBER,
		FAIL_CONTEST_NOT_OPEN,
		FAIL_MIN_HAPPY_LACK,
		FAIL_HAVE_CALBENIX_ACCOUNT_INTERLOCKED,
		FAIL_SCHOOL_MEMBER_LACK,
		FAIL_NOT_FOUND_VSSCHOOL,
		FAIL_CAN_USE_AFTER_MORE_TIME_FLOW,
		FAIL_NOW_CONTEST_TERM,
		FAIL_MAX_FRIEND_REQ,
		FAIL_BUY_DIABLE_PPL,
		FAIL_MAX_FRIEND_LIMIT,
		FAIL_MAX_FRIEND_LIMIT_TO_RECVER,
		FAIL_MAX_FRIEND_LIMIT_TO_SENDER,
		CHECK_FRIEND_REQ_COUNT,
		FAIL_ALREADY_FRIEND_REQUEST,
		FAIL_WRONG_WORD,
	}

	public enum eRoom
	{
		CREATEROOM,
		LIVINGROOM,
		KITCHEN,
		BATHROOM,
		PLAYROOM,
		MAINROOM,
		BABYROOM,
		NUM_OF_ROOM,
	}

	/// <summary>
	/// GRANULATION_SCENE, which the care sequences pass to GetSave, has value 32, and NUM_OF_SAVE
	/// is 51. Adding a member before GRANULATION_SCENE changes its value.
	/// </summary>
	public enum eSave
	{
		USER,
		TEXT,
		CONSTELLATION,
		NEEDTIME,
		ITEM,
		EXP,
		GRANULATION_ITEM,
		PROP,
		WASH_ITEM,
		WASH_ITEM2,
		COOK_RECIPE,
		PROP_SLOT_COAST,
		PROP_EXP,
		REFRI_CAPACITY_COAST,
		SHOP_GRANULATION_ITEM,
		SHOP_FOODSTUFF_ITEM,
		SHOP_EQUIP_ITEM,
		USER_LIST,
		FRIEND_VISIT,
		NEWS_LIST,
		FRIEND_CHAT_LIST,
		SCHOOL_LIST,
		SCHOOL_MEMBER_LIST,
		SCHOOL_MEMBER_VISIT,
		SCHOOL_CHAT_LIST,
		SCHOOL_BATTLE_CONSOLE,
		EQUIP_ITEM,
		CONTEST,
		CONTEST_RANK_LIST,
		TUTO_DESC,
		TUTO_FLOW,
		TOY_ITEM,
		GRANULATION_SCENE,
		PLAYROOM_DECO_ITEM,
		QUEST,
		USE_ITEM,
		DISCOUNT,
		COOK_ITEM,
		LEVELUP,
		LEVELUP_DESC,
		NOTICE,
		SHOWOFF_LIST,
		SHOWOFF_BOT,
		QUIZ,
		EMBLEM,
		SCHOOL_BATTLE_REWARD,
		CONTEST_REWARD,
		GRADUATE,
		FRAME_RANK_LIST,
		RUNNER_INFO,
		RUNNER_RANK_LIST,
		NUM_OF_SAVE,
	}

	public enum eSchoolChat
	{
		SCHOOL_CHAT_USER,
		SCHOOL_CHAT_JOIN_REQ,
		SCHOOL_CHAT_JOIN_ACCEPT,
		SCHOOL_CHAT_JOIN_REFUSE,
		SCHOOL_CHAT_CHANGE_OWNER,
		NUM_OF_SCHOOL_CHAT,
	}

	public enum eSchoolGrade
	{
		SCHOOL_GRADE_OWNER,
		SCHOOL_GRADE_MEMBER,
		NUM_OF_SCHOOLGRADE,
	}

	public enum eSex
	{
		MALE,
		FEMALE,
		NUM_OF_SEX,
	}

	public enum eStat
	{
		STAT_HEALTH,
		STAT_INT,
		STAT_CHARM,
		STAT_TENA,
		NUM_OF_STAT,
	}

	public enum eTutoStep
	{
		TUTO_STEP_0,
		TUTO_STEP_1,
		TUTO_STEP_2,
		NUM_OF_TUTOSTEP,
	}
}
