/*
 * Holds display strings as public fields, each starting as an empty string and writable by any
 * code that holds the instance. The class has no behavior of its own; Text.Set stores a reference
 * to one instance, so every holder of that reference sees the same values.
 */
using UnityEngine;
using System.Xml;

public class XmlText
{
    /// <summary>
    /// Starting each field at string.Empty rather than null means an entry that is never assigned
    /// prints as nothing, and concatenation, Length or string.Format on it do not throw.
    /// </summary>
    public string OK = string.Empty;
    public string CANCEL = string.Empty;
    public string FINISH = string.Empty;
    public string SINK = string.Empty;
    public string DISH_WASHER = string.Empty;
    public string WASHER = string.Empty;
    public string RANGE = string.Empty;
    public string INDUCTION = string.Empty;
    public string RETRY = string.Empty;
    public string REOPEN_UI = string.Empty;
    public string CANT_CONNECT_SERVER = string.Empty;
    public string NETWORK_DIE = string.Empty;
    public string DEFERENCE_VERSION = string.Empty;
    public string REPAIR_SERVER = string.Empty;
    public string RETRY_CONNECT = string.Empty;
    public string REALLY_EXIT = string.Empty;
    public string FAIL_CERTIFY = string.Empty;
    public string HAPPEN_ERROR = string.Empty;

    /// <summary>
    /// The class checks nothing about field content, so an entry passed to a GetParamString
    /// overload as a template must contain placeholders that match the arguments given with it.
    /// </summary>
    public string CANNOT_USE_WORD_IN_NAME = string.Empty;
    public string MALE = string.Empty;
    public string FEMALE = string.Empty;
    public string INVALID_NAME = string.Empty;
    public string INVALID_BABYNAME = string.Empty;
    public string INVALID_TEXT = string.Empty;
    public string INVALID_DESC = string.Empty;
    public string INVALID_ACCOUNT_OR_PASSWORD = string.Empty;
    public string KOREAN_WORD = string.Empty;
    public string INVALID_ACCOUNT = string.Empty;
    public string INVALID_PASSWORD = string.Empty;
    public string INVALID_ACCOUNT_PASSWORD = string.Empty;
    public string SUCCESS_INTERLOCK = string.Empty;
    public string NAVER_FACEBOOK_INTERLOCK_ALERT = string.Empty;
    public string WRONG_ID_INPUT = string.Empty;
    public string WRONG_KEY_INPUT = string.Empty;
    public string CALBENIX_GUEST_ACCOUNT_GOOGLE = string.Empty;
    public string CALBENIX_GUEST_ACCOUNT_GAMECENTER = string.Empty;
    public string NOT_EXIST_EMAIL_ACCOUNT = string.Empty;

    /// <summary>
    /// Each field is set on its own; filling one leaves its neighbours empty.
    /// </summary>
    public string HEALTH = string.Empty;
    public string CHARM = string.Empty;
    public string INTELL = string.Empty;
    public string TENA = string.Empty;
    public string MONTH_BIRTH = string.Empty;
    public string LOGIN_FAIL_TO_GPLUS = string.Empty;
    public string MONTH = string.Empty;
    public string DAY = string.Empty;
    public string YEAR = string.Empty;
    /// <summary>
    /// MONTH and MONTH2 are separate fields with no link between them; the same holds for HOUR and
    /// HOUR2 and for COUNT, COUNT2 and COUNT3.
    /// </summary>
    public string MONTH2 = string.Empty;
    public string HOUR = string.Empty;
    public string HOUR2 = string.Empty;
    public string MINUTE = string.Empty;
    public string SECOND = string.Empty;
    public string BEFORE = string.Empty;
    public string PERCENT = string.Empty;
    public string COUNT = string.Empty;
    public string COUNT2 = string.Empty;
    public string COUNT3 = string.Empty;
    public string SIR = string.Empty;

    /// <summary>
    /// The GRADE_ fields are distinct strings; nothing in this class maps a grade value to one of
    /// them, so the choice of field is made by the code that reads it.
    /// </summary>
    public string GRADE_NORMAL = string.Empty;
    public string GRADE_BRONZE = string.Empty;
    public string GRADE_SILVER = string.Empty;
    public string GRADE_GOLD = string.Empty;
    public string GRADE_DIA = string.Empty;

    public string BASED_CONSTRUCT = string.Empty;
    public string RADICAL_BABY = string.Empty;
    public string FRIEND_UP = string.Empty;
    public string LACK_MATERIAL_ITEM = string.Empty;
    public string FOLLOW_RECEIPT = string.Empty;
    public string NO_RECYCLE_ITEM = string.Empty;

    public string FULL_SCHEDULE_SLOT = string.Empty;
    public string NO_USE_PROP = string.Empty;
    public string BUY_SLOT = string.Empty;

    public string LACK_COIN = string.Empty;
    public string OVER_SLOT = string.Empty;
    public string MAX_REFRI_CAPACITY = string.Empty;
    public string NO_SELECTED_RECIPE = string.Empty;
    public string BUY_CAPACITY = string.Empty;
    public string LACK_REFRI_CAPACITY = string.Empty;

    public string IMMEDIATE_BUY = string.Empty;
    public string MOVE_SHOP = string.Empty;

    /// <summary>
    /// FROM_FRIEND_REQ and FROM_FRIEND_REQ2 are independent values, like every numbered pair in
    /// this class.
    /// </summary>
    public string FROM_MAIL = string.Empty;
    public string FROM_FRIEND_REQ = string.Empty;
    public string FROM_FRIEND_REQ2 = string.Empty;
    public string FNISH_FRIEND_REQ = string.Empty;
    public string YOUR_NICKNAME = string.Empty;
    public string REALLY_FRIEND_DELETE = string.Empty;
    public string FRIEND_NOT_EXIST_BABY = string.Empty;
    public string NOT_FRIEND = string.Empty;
    public string UNKNOWN_FRIEND = string.Empty;
    public string FRIEND_VISIT = string.Empty;
    public string NO_HEARTTIME = string.Empty;
    public string DADDY = string.Empty;
    public string MAM = string.Empty;
    public string MOVE = string.Empty;
    public string VIEW = string.Empty;
    public string SELECT_FRIEND_FOR_MSG = string.Empty;
    public string SELECT_FRIEND = string.Empty;

    public string CREATED_SCHOOL = string.Empty;
    public string JOIN_REQ_FINISH = string.Empty;
    public string PREV_JOIN_CANCEL = string.Empty;
    public string REALLY_LEAVE_SCHOOL = string.Empty;
    public string WHO_REALLY_KICK= string.Empty;
    public string LEAVE_SCHOOL = string.Empty;
    public string WHO_JOIN_REQ = string.Empty;
    public string WHO_JOIN_ACCEPT = string.Empty;
    public string WHO_JOIN_REFUSE = string.Empty;
    public string MAX_MEMBER = string.Empty;
    public string WHO_SCHOOL_JOIN = string.Empty;

    /// <summary>
    /// Formatting an unassigned template through GetParamString gives an empty result, because
    /// string.Format on an empty string returns an empty string without error.
    /// </summary>
    public string BUY_ITEM = string.Empty;
    public string BUY_ITEM2 = string.Empty;

    public string SELL_ITEM = string.Empty;
    public string SELL_ITEM2 = string.Empty;
    public string NOT_SELL_EQUIP_WEAR= string.Empty;

    public string USE_ITEM = string.Empty;
    public string USE_ITEM2 = string.Empty;
    public string NOT_USE_ITEM_IN_HEART_TIME = string.Empty;

    public string OWN_COSTUME_ITEM = string.Empty;
    public string EMPTY_CLOTHSET = string.Empty;

    /// <summary>
    /// The fields are not readonly, so reassigning one at run time changes the text that every
    /// reader of this instance sees from then on.
    /// </summary>
    public string NOT_OPEN_CONTEST = string.Empty;
    public string JOINER_BELOW = string.Empty;
    public string FINAL_AUDIT = string.Empty;
    public string MY_RANK = string.Empty;


    public string CANT_USE_TOY = string.Empty;
    public string CHECK_PLAYROOM_YOO_OWN_ITEM = string.Empty;
    public string MIN_HAPPY_FOR_PLAY = string.Empty;

    public string FINISH_WASH = string.Empty;
    public string FINISH_COOK = string.Empty;
    public string HAPPY_WARRING = string.Empty;

    public string SELECT_BABY_SEX = string.Empty;
    public string SELECT_CONSTELLATION = string.Empty;
    public string WIN = string.Empty;
    public string LOSE = string.Empty;
    public string REALLY_RESTART = string.Empty;

    public string NEED_ITEM = string.Empty;
    public string NEED_ITEM2 = string.Empty;
    public string GET_CASH = string.Empty;

    public string VICTORY = string.Empty;
    public string DEFEAT = string.Empty;
    public string TIE = string.Empty;

    public string FINISH_DAILY_QUIZ = string.Empty;
    public string QUIZ_SUCCESS = string.Empty;
    public string QUIZ_FAIL = string.Empty;

    public string FINISH_DAILY_SHOWOFF = string.Empty;
    public string QUETION_OVERLAP_CALBENIX_ACCOUNT = string.Empty;
    public string BEFORE_INTERLOCK = string.Empty;

    public string NOT_COOLTIME = string.Empty;
    public string NOT_USE_HEART_TIME_RECOVERY_ITEM = string.Empty;
    public string INC_HAPPY = string.Empty;

    public string MY_BATTLE = string.Empty;
    public string FAIL_SCHOOL_MEMBER_LACK = string.Empty;
    public string FAIL_NOT_FOUND_VSSCHOOL = string.Empty;

    public string ENTRY = string.Empty;
    public string MEMBER = string.Empty;
    public string COIN = string.Empty;

    public string REWARD_SEND_GIFT = string.Empty;

    public string CAN_USE_ITEM_AFTER_TIME = string.Empty;
    public string CAN_BUY_ITEM_AFTER_TIME = string.Empty;
    public string CANT_BUY_ITEM_MORE = string.Empty;

    /// <summary>
    /// CONTEST_GRADE_1 to CONTEST_GRADE_3 are three separate fields, not an array, so indexing by
    /// number means choosing the field explicitly.
    /// </summary>
    public string CONTEST_GRADE_1 = string.Empty;
    public string CONTEST_GRADE_2 = string.Empty;
    public string CONTEST_GRADE_3 = string.Empty;

    public string AFTER = string.Empty;
    public string RANK = string.Empty;
    public string RANK2 = string.Empty;

    public string NOT_CREATE_SCHOOL_FOR_CONTEST_TERM = string.Empty;
    public string NOT_JOIN_SCHOOL_FOR_CONTEST_TERM = string.Empty;
    public string NOT_LEAVE_SCHOOL_FOR_CONTEST_TERM = string.Empty;
    public string NOT_KICK_SCHOOL_MEMBER_FOR_CONTEST_TERM = string.Empty;
    
    public string MAX_FRIEND_REQ = string.Empty;
    public string GET_ITEM = string.Empty;
    public string FINISH_ITEM_BUY = string.Empty;
    public string LV_QUEST_FINISH = string.Empty;
    public string CANT_USE_SAME_OPT_ITEM = string.Empty;
    public string DEFAULT_CLOTH = string.Empty;
    public string NOT_EXIST_BABY = string.Empty;
    public string CHANGE_SCHOOL_OWNER = string.Empty;
    public string NOTICE = string.Empty;

    public string EXIST_NOT_USE_ITEM_IN_SLOT = string.Empty;

    public string MAX_FRIEND_LIMIT = string.Empty;
    public string MAX_FRIEND_LIMIT_TO_RECVER = string.Empty;
    public string MAX_FRIEND_LIMIT_TO_SENDER = string.Empty;
    public string CHECK_REQ_CANCEL = string.Empty;
    public string ALREADY_FRIEND_REQUEST = string.Empty;
    public string COMMING_SOON = string.Empty;
    
    public string MAX_BUY_COUNT_OVER = string.Empty;
    public string MAX_SELL_COUNT_OVER = string.Empty;

    /// <summary>
    /// Fields are grouped only by blank lines, and the grouping has no effect on behavior.
    /// </summary>
    public string SERVER_CHECK_MSG = string.Empty;
    public string LEVEL = string.Empty;
    public string LAST_JOIN = string.Empty;
    public string HELP_KING = string.Empty;
    public string HELP_KING_MSG = string.Empty;
    public string SHOWOFF_KING = string.Empty;
    public string SHOWOFF_KING_MSG = string.Empty;
    public string QUIZ_KING = string.Empty;
    public string QUIZ_KING_MSG = string.Empty;
    public string RELATE_KING = string.Empty;
    public string RELATE_KING_MSG = string.Empty;
    public string COOK_KING = string.Empty;
    public string COOK_KING_MSG = string.Empty;
    public string HEALTH_KING_MSG = string.Empty;
    public string INT_KING_MSG = string.Empty;
    public string CHARM_KING_MSG = string.Empty;
    public string TENA_KING_MSG = string.Empty;
    public string GAME_TITLE = string.Empty;
    public string SLEEP_MSG = string.Empty;
    public string CLEN_MSG = string.Empty;
    public string MEAL_MSG = string.Empty;
    public string TOILET_MSG = string.Empty;
    public string TOTAL_COLLECTED_COIN = string.Empty;

    /// <summary>
    /// Each _NEXT field is stored separately from its base field, and assigning one does not fill
    /// the other.
    /// </summary>
    public string CRY_SPEAK_1 = string.Empty;
    public string CRY_SPEAK_1_NEXT = string.Empty;
    public string CRY_SPEAK_2 = string.Empty;
    public string CRY_SPEAK_2_NEXT = string.Empty;
    public string CURRENT_PROTEIN = string.Empty;
    public string CURRENT_HAPPY = string.Empty;
    public string CURRENT_TOGETHER_GRANULATION = string.Empty;
    public string CURRENT_TOGETHER_GRANULATION2 = string.Empty;
    public string SHOWOFF_WIN = string.Empty;
    public string QUIZ_WIN = string.Empty;
    public string QUIZ_ACCUM_WIN = string.Empty;
    public string SCHOOL_INFO_CHECK = string.Empty;

    public string CURRENT_VITAMIN_PERCENT = string.Empty;
    public string LEFT_TIME = string.Empty;
    public string VIEW_COUNT = string.Empty;
    public string INDUCTION_USE_COUNT = string.Empty;
    public string DISHWASHER_USE_COUNT = string.Empty;
    public string WASHER_USE_COUNT = string.Empty;
    
    public string SALMON_STEAK = string.Empty;
    public string HAM_STEAK = string.Empty;
    public string SCHOOL_WIN_COUNT = string.Empty;
    public string SCHOOL_HELP_COIN = string.Empty;
    public string SCHOOL_HELP_COIN2 = string.Empty;
    public string SCHOOL_HELP_COIN3 = string.Empty;
    public string TARGET_STAT = string.Empty;
    public string TARGET_STAT2 = string.Empty;
    public string HEART_TIME_GRANULATION_COUNT = string.Empty;
    public string HEART_TIME_10MIN_GRANULATION_COUNT = string.Empty;
    public string HEART_TIME_10MIN_SLEEP_COUNT = string.Empty;
    public string HEART_TIME_10MIN_CLEAN_COUNT = string.Empty;
    public string HEART_TIME_10MIN_TOILET_COUNT = string.Empty;
    public string BRONZE_COOK_COUNT = string.Empty;

    public string SILVER_MEAL_AND_DISHWASH = string.Empty;
    public string FRIEND_HELP_COIN = string.Empty;
    public string FRIEND_HELP_COIN2 = string.Empty;
    public string COOK_COUNT = string.Empty;
    public string COOK_COUNT2 = string.Empty;
    public string COOK_COUNT3 = string.Empty;
    public string SILVER_MORE_COOK_COUNT = string.Empty;
    public string GOLD_MORE_COOK_COUNT = string.Empty;
    public string GOLD_MORE_COOK_COUNT2 = string.Empty;
    public string GRANULATION_FLOW = string.Empty;
    public string PLAYROOM_CLEAN_COUNT = string.Empty;
    public string ALL_GRANULATION_CHECK = string.Empty;
    public string CLEAN_GRANULATION = string.Empty;
    public string HELPED_COIN = string.Empty;

    public string GOLD_PLAY_COUNT = string.Empty;
    public string GOLD_MEAL_COUNT = string.Empty;

    /// <summary>
    /// As elsewhere, an entry left unassigned displays as an empty string.
    /// </summary>
    public string CONTEST_INVALID_GRADE_3 = string.Empty;
    public string CONTEST_INVALID_LASTMONTH = string.Empty;
    public string CONTEST_INVALID_3TIMES = string.Empty;

    public string DIA_GRANULATION = string.Empty;

    public string SCHOOL_WALL_CHAT = string.Empty;
    public string FRIEND_CHAT = string.Empty;
    public string MEAL_COUNT = string.Empty;
    public string SLEEP_COUNT = string.Empty;
    public string CLEAN_COUNT = string.Empty;
    public string TOILET_COUNT = string.Empty;

    public string MINIGAME_INVALID = string.Empty;

    public string EXP = string.Empty;

    /// <summary>
    /// The GUEST_ fields hold plain strings like the rest, with no link to any login state.
    /// </summary>
    public string GUEST_SELECT_OLD = string.Empty;
    public string GUEST_SELECT_NEW = string.Empty;
    public string GUEST_LOGIN_COMPLETE = string.Empty;
    public string GUEST_SCHOOL_CREATE_FAIL = string.Empty;

    public string BUTTON_TEXT_INTERLOCK = string.Empty;
    public string BUTTON_TEXT_MOVE = string.Empty;

    public string WRONG_WORD = string.Empty;
    public string ALREADY_USED_NICKNAME = string.Empty;

    /// <summary>
    /// The last pair also starts empty and, like every field here, changes only when it is assigned
    /// directly.
    /// </summary>
    public string NICKNAME_CHANGE_CANCEL = string.Empty;
    public string NICKNAME_CHANGE_OK = string.Empty;
}
