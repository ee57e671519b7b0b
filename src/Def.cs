/// <summary>
/// Collects the client's fixed tuning and limit values as public constants: movement and animation
/// speeds, text length caps, slot and item counts, gem and gold costs, per-mode limits and rank
/// thresholds, UI sprite names and platform identifiers. Several constants are built from others,
/// so editing a base value such as CARD_SLOT_MAX or FRIEND_MAX also moves the values defined on it.
/// Because they are const, each value is copied into every place that reads it when that code is
/// built. A change therefore reaches other assemblies only after they are rebuilt too. The one
/// method, GetNationCode, maps the current language setting to a short suffix string.
/// </summary>
public class Def
{
    public const int CODE_LENGTH = 9;

    /// <summary>
    /// Equal to 1/1000, so multiplying by it divides a value by one thousand, for example 1500 *
    /// 0.001 = 1.5.
    /// </summary>
    public const float TIME_ADJUST = 0.001f;
    
    /// <summary>
    /// CTRL_MOVE_SPEED is 70% of DEFAULT_MOVE_SPEED (3.5 / 5.0). Neither value is derived from the
    /// other, so retuning one leaves the ratio to drift.
    /// </summary>
    public const float   DEFAULT_MOVE_SPEED         = 5.0f;
    public const float   CTRL_MOVE_SPEED            = 3.5f;
    public const float   DEFAULT_ROTATE_SPEED       = 10.0f;

    //전투 모션에서 터치입력을 통해 다른 모션으로 변환할 때의 폴드아웃 시간
    public const float DEFAULT_CROSS_FADE_TIME = 0.3f;

    //전역
    public const float CAMERA_SPEED = 20.0f;

    #region [ Text Length ]
    /// <summary>
    /// COMMENT_LEN shares its value 31 with NOTE_LEN, GUILD_INTRODUCE_LEN, GUILD_NOTICE_LEN and
    /// CHAR_BOARD_CONTENTS_LEN. Each is a separate constant, so changing one leaves the others at
    /// 31.
    /// </summary>
    public const int NAME_LEN           = 14;
    public const int COMMENT_LEN        = 31;
    public const int CHATTING_LEN       = 65;
    #endregion

    #region [ Unit Def ]
    public const int UNIT_EQUIP_SLOT_CNT = 4;

    public const int UNIT_SKILL_CNT = 7;

    /// <summary>
    /// Same value as byte.MaxValue, the largest number a byte can hold.
    /// </summary>
    public const byte U8_MAX = 255;
    
    public const int UNIT_CHAIN_CNT = 3;
    /// <summary>
    /// Derived as UNIT_CHAIN_CNT + 2, so 3 + 2 = 5. Raising UNIT_CHAIN_CNT raises this by the same
    /// amount.
    /// </summary>
    public const int HERO_CHAIN_MAX = UNIT_CHAIN_CNT + 2;

    public const int UNIT_BUFF_CNT = 12;

    public const int INVEN_SLOT_CNT = 12;
    public const int STORE_SLOT_CNT = 15;

    public const float HIGHLIGHT_SPEED = .3f;

    /// <summary>
    /// Speed factors relative to SPEED_NORMAL of 1.0. SPEED_FAST and SPEED_BATTLE_ARENA are both
    /// 1.5 but declared apart, so changing the arena value does not change the normal fast setting.
    /// </summary>
    public const float SPEED_NORMAL = 1.0f;
    public const float SPEED_FAST = 1.5f;
    public const float SPEED_FASTEST = 3.0f;
    public const float SPEED_BATTLE_ARENA = 1.5f;

    /// <summary>
    /// Going from 50 to UNIT_SLOT_MAX 150 in steps of UNIT_ADD_SLOT_CNT 5 takes (150 - 50) / 5 = 20
    /// expansions. The gap must stay a multiple of the step if the last expansion is to land
    /// exactly on the maximum.
    /// </summary>
    public const int UNIT_SLOT_START = 50;  //시작 슬롯 개수
    public const int UNIT_SLOT_MAX = 150;   //최대 슬롯 개수
    public const int PTC_UNIT_CNT_MAX = 10; //최대 유닛 개수

    public const int UNIT_ADD_SLOT_CNT = 5; //슬롯 추가시 증가하는 개수

    public const int PET_SLOT_MAX       = 20;
    public const int PET_EXSKILL_SLOT   = 4;
    #endregion

    #region [ Unit Evolution / Upgrade ]
    public const int UP_MATERIAL_UNIT_CNT = 8;
    /// <summary>
    /// 진화/각성 재료 아이템 개수
    /// </summary>
    public const int EV_MATERIAL_ITEM_CNT = 3;
    
    /// <summary>
    /// 진화/각성 점수
    /// </summary>
    public const int EVO_SLIME_MASTER   = 50000;
    /// <summary>
    /// Each tier doubles the one before it: UNIQUE is 50000 * 2 = 100000 and LEGEND is 100000 * 2 =
    /// 200000, so changing EVO_SLIME_MASTER rescales both. EVO_SLIME_1UP is a fixed 100000 and does
    /// not follow.
    /// </summary>
    public const int EVO_SLIME_UNIQUE   = EVO_SLIME_MASTER * 2;
    public const int EVO_SLIME_LEGEND   = EVO_SLIME_UNIQUE * 2;
    public const int EVO_SLIME_1UP      = 100000;
    #endregion

    public const int ITEM_EQUIP_SLOT_MAX    = 200;      //아이템 착용 슬롯수
    public const int ITEM_LV_MAX            = 100;      //아이템 강화 레벨

    #region [ Item Upgrade ]
    /// <summary>
    /// ITEM_UPGRADE_MAX is 15, and EQUIP_UPGRADERATE_SIZE further down is also 15. The two are not
    /// linked, so if they must match, a change to one has to be copied to the other by hand.
    /// </summary>
    public const int ITEM_UPGRADE_MAX = 15;             //아이템 최대 강화 개수

    public const int ITEM_OPTION_CNT    = 4;
    public const int ITEM_CARD_SLOT_CNT = 2;
    public const int ITEM_UP_EX_OPT_CNT = 3;

    /// <summary>
    /// Going from 30 to ITEM_SLOT_MAX 100 in steps of ITEM_ADD_SLOT_CNT 5 takes 14 expansions. The
    /// card group below uses the same 30, 100 and 5 as its own separate constants.
    /// </summary>
    public const int ITEM_SLOT_START = 30;              //기본 슬롯수
    public const int ITEM_SLOT_MAX  = 100;              //최대 슬롯수
    /// <summary>
    /// Derived from the maximum rather than the start: 100 * 4 = 400, so it grows whenever
    /// ITEM_SLOT_MAX does.
    /// </summary>
    public const int ITEM_CNT_MAX   = ITEM_SLOT_MAX * 4; // 400;
    /// <summary>
    /// The PTC_ caps for items, cards, pieces, medals, soul stones and battle records are all 15
    /// but declared one by one. Each can change without touching the rest.
    /// </summary>
    public const int PTC_ITEM_CNT_MAX   = 15;    //최대 아이템

    public const int ITEM_ADD_SLOT_CNT  = 5;            //확장시 늘어나는 슬롯수
    #endregion

    #region [ Card ]
    public const int CARD_EQUIP_SLOT_MAX = 520;		//카드 착용 슬롯수

    public const int CARD_SLOT_START = 30;              //기본 슬롯수
    public const int CARD_SLOT_MAX  = 100;              //최대 슬롯수
    public const int CARD_ADD_SLOT_CNT  = 5;            //확장시 늘어나는 슬롯수
    /// <summary>
    /// Nine per maximum slot gives 100 * 9 = 900, so raising CARD_SLOT_MAX raises this cap with it.
    /// </summary>
    public const int CARD_CNT_MAX   = CARD_SLOT_MAX * 9;       //소지가능한 최대 카드 수
    public const int PTC_CARD_CNT_MAX   = 15;   //세션에 보내지는 카드의 수

    public const int ESSENCE_SLOT_MAX = 10;
    #endregion

    #region [ PIECE ]
    public const int PIECE_SLOT_MAX = 50;
    public const int PTC_PIECE_CNT_MAX  = 15;
    #endregion

    #region [ MEDAL ]
    public const int MEDAL_SLOT_MAX     = 10;
    public const int PTC_MEDAL_CNT_MAX  = 15;
    #endregion

    #region [ Sould Stone ]
    /// <summary>
    /// Reaching SOUL_STONE_SLOT_MAX 50 from 20 in steps of 5 takes 6 expansions. SOUL_STONE_CNT_MAX
    /// is a fixed 70 and is not derived from either slot value.
    /// </summary>
    public const int SOUL_STONE_SLOT_START    = 20;              //기본 슬롯수
    public const int SOUL_STONE_SLOT_MAX      = 50;              //최대 슬롯수
    public const int SOUL_STONE_ADD_SLOT_CNT  = 5;            //확장시 늘어나는 슬롯수
    public const int SOUL_STONE_CNT_MAX       = 70;
    public const int PTC_SOUL_STONE_CNT_MAX   = 15;
    #endregion

    #region [ Magic Scroll ]
    public const int SOUL_SCROLL_CNT = 4;
    #endregion

    #region [ Spend Gem ]
    /// <summary>
    /// The slot expansion, slot unlock and card unequip prices are all 10, but each is its own
    /// constant, so any one can be repriced alone.
    /// </summary>
    public const int ADD_ITEMSLOT_COST      = 10;               //아이템 슬롯확장시 소모되는 Gem
    public const int ADD_UNITSLOT_COST      = 10;               //유닛 슬롯확장시 소모되는 Gem
    public const int ADD_CARDSLOT_COST      = 10;               //카드 슬롯확장시 소모되는 Gem
    public const int ADD_SOUL_STONE_SLOT_COST       = 10;               //소울 슬롯확장시 소모되는 Gem
    public const int UNLOCK_CARDSLOT_COST   = 10;               //아이템 확장슬롯 오픈시 소모되는 Gem
    public const int UNEQUIP_CARD_COST      = 10;               //카드 해제시 소모되는 Gem
    public const int CARD_MIX_MATERIAL_CNT  = 3;
    public const int SOUL_STONE_MIX_MATERIAL_CNT = 3;
    public const int SOUL_STONE_UNEQUIP_COST = 5000;
    #endregion

    #region [ Extract ]
    public const int SELL_MAX       = 10;
    public const int EXTRACT_MAX    = 10;
    #endregion

    #region [ Party ]
    /// <summary>
    /// BA_PARTY_MAX and GUILD_WAR_PARTY are both 3, kept apart from PARTY_MAX 5. PARTY_MEMBER_MAX
    /// is one more than PARTY_MAX.
    /// </summary>
    public const int PARTY_MAX = 5;
    public const int PARTY_MEMBER_MAX = 6;
    public const int SKILL_TARGET_MAX = 32;
    public const int BA_PARTY_MAX = 3;
    public const int FRIEND_MAX = 40;
    /// <summary>
    /// Defined as FRIEND_MAX, so the request limit always equals the friend limit of 40 and follows
    /// any change to it.
    /// </summary>
    public const int FRIEND_REQUEST_CNT = FRIEND_MAX;
    #endregion

    #region [ Stage ]
    public const int STAGE_EXPLORER_MAX     = 2;    //서버에서 보내는 던전 최대 카운트
    public const int FIND_EXPLORER_MAX      = 10;

    public const int STAGE_MAX              = 300;

    public const int BATTLE_RECORD_MAX      = 200;
    public const int PTC_BATTLE_RECORD_MAX  = 15;
    #endregion

    #region [ Note + Mail ]
    public const int NOTE_LEN   = 31;
    public const int NOTE_MAX       = 100;

    public const int GIFT_MAX       = 100;
    public const int GIFT_RECIVE_MAX = 10;
    public const int GIFT_TITLE_LEN = 50;
    #endregion

    #region [ Kill Count ]
    public const int WANTED_MAX             = 10;
    public const int WANTED_ARREST_MAX      = 1;

    public const int ARENA_RANK_MAX         = 10;
    #endregion

    #region [ Etc. Game Play ]
    public const int EXPLORER_CONTINUE_COST = 50;
    #endregion

    #region [ Frame ]
    /// <summary>
    /// Three frame-rate tiers in descending order: 60, 40 and 20.
    /// </summary>
    public const int FRAME_HIGH = 60;
    public const int FRAME_MID  = 40;
    public const int FRAME_LOW  = 20;
    #endregion

    #region [ Defense Dungeon ]
    public const int DEFENSE_DUNGEON_MAP_COUNT = 15;
    public const int DEFENSE_DUNGEON_SKILL_COUNT = 10;
    public const int DEFENSE_DUNGEON_REGEN_POINT = 6;
    #endregion

    #region [ Raid ]
    /// <summary>
    /// Content switches are const bools. ENTER_RAID and ENTER_WANTED are false, while the battle
    /// arena, endless dungeon and hall of heroes switches are true. Flipping one takes effect only
    /// after a rebuild.
    /// </summary>
    public const bool ENTER_RAID = false;

    public const int  RAID_RANK_MAX = 10;

    public const int  RAID_BALISTA_MAX_ENERGY = 5000;
    public const int  RAID_BALISTA_MIN_ENERGY = 200;
    public const int  RAID_BALISTA_LV_ENERGY = 500;

    public const int  RAID_BLOCKER_MAX_ENERGY = 3000;
    public const int  RAID_BLOCKER_MIN_ENERGY = 500;
    public const int  RAID_BLOCKER_LV_ENERGY = 100;

    public const int  RAID_REMAIN_CNT = 2;

    public const int REAL_RAID_REMAIN_CNT = 5;
    public const int REAL_RAID_INIT_COST_GEM = 20;

    #endregion

    #region [ Kingdom War ]
    public const int KINGDOM_WAR_RANK_MAX = 10;
    public const int KINGDOM_WAR_AREA_MAX = 7;
    #endregion

    #region [ Battle Arena ]
    public const bool ENTER_BATTLE_ARENA = true;

    public const int BATTLE_ARENA_REMAIN_CNT = 5;
    public const int BATTLE_ARENA_COOL_TIME = 600;      //10분

    public const int BA_MATCH_LIST_CNT = 3;                         //배틀 아레나 매칭 리스트 갯수
    public const int BATTLE_ARENA_INIT_COST_GEM = 10;               //배틀아레나 횟수 재 충전 비용
    public const int BATTLE_ARENA_RANK_LIST_CNT = 50;               //배틀 아레나 순위 리스트 갯수
    public const int BATTLE_ARENA_RECORD_LIST_CNT = 20;             //배틀 아레나 전적 리스트 갯수
    #endregion

    #region [ Wanted ]
    public const bool ENTER_WANTED = false;

    public const int WANTED_RESET_COST = 100;                       //현상수배 리스트 초기화 비용
    #endregion

    #region [ PointAddTime ]
    /// <summary>
    /// SP, AP and GP share the term value 300 as three separate constants. Only GP also has a cap,
    /// GP_MAX of 100, and a gem price, GP_GEM_COST.
    /// </summary>
    public const int SP_ADD_TERM        = 300;
    public const int AP_ADD_TERM        = 300;
    public const int GP_ADD_TERM        = 300;
    public const int GP_MAX             = 100;

    public const int GP_GEM_COST        = 10;

    public const int REGISTRATIONID_LEN = 250;

    public const int USER_LEVEL_MAX     = 200;                          //유저 최대 레벨
    #endregion

    #region [ Endless ]
    public const bool ENTER_ENDLESS_DUNGEON = true;

    public const int ENDLESS_DUNGEON_RANK_MAX = 10;
    public const int ENDLESS_REWARD_MAX = 15;

    public const int ENDLESS_STAGE_MONSTER = 4;
    public const int ENDLESS_REWARD = 3;
    
    public const int ENDLESS_STAGE_MAX = 50;
    #endregion

    #region [ HallOfHeroes ]

    public const bool ENTER_HALL_OF_HEROES = true;

    public const int HERO_SUMMON_COUNT_MAX = 5;
    public const int HERO_SUMMON_MAX = 10;
    public const int HERO_REWARD_MAX = 3;
    public const int HERO_SUMMON_RESET_LEVEL_COST = 100;
    public const int HERO_SUMMON_RESET_COUNT_COST = 10;
    public const int HERO_SUMMON_RESET_COOLTIME_COST = 10;
    public const int HERO_ADDITIONAL_REWARD_MAX = 3;

    public const int HERO_SUMMON_COST_BY_LEVEL = 100;
    #endregion

    #region [ Buy ]
    //PT_N_REQ_BUY_GEM
    public const int PAY_INFO_LEN      = 128;

    public const int PRODUCT_ID_LEN    = 100;
    public const int APP_CODE_LEN      = 100;
    public const int TRACKING_CODE_LEN = 100;
    public const int ORDER_ID_LEN  = 200;
    public const int OPTION_RESULT_LEN = 100;

    public const int RECEIPT_SEND_CNT = 20;
    /// <summary>
    /// Derived as 20 * 1000 = 20000, so changing RECEIPT_SEND_CNT scales this length in step.
    /// </summary>
    public const int RECEIPT_LEN = (RECEIPT_SEND_CNT * 1000);
    public const int EXTRA_DATA_LEN = 20;

    public const int MESSAGE_LEN    = 20;

    public const int USER_KEY_LEN = 30;
    public const int LOGIN_ID_LEN = 20;
    public const int RESULT_LEN = 20;
    #endregion

    #region [ FenviRio Game Id ]
    public const int FENVIRIO_GAMEID = 36;
    #endregion

    #region [ Set Item ]
    public const int ITEM_OPTION_SIZE      = 3;            //아이템 랜덤 옵션 개수
    #endregion

    #region [ Unit Limite Level ]
    /// <summary>
    /// The caps rise by 10 per grade, from 20 for NORMAL to 70 for LEGEND. Nothing derives them
    /// from each other, so a new grade needs its own value.
    /// </summary>
    public const int LV_MAX_NORMAL  = 20;
    public const int LV_MAX_MAGIC   = 30;
    public const int LV_MAX_RARE    = 40;
    public const int LV_MAX_MASTER  = 50;
    public const int LV_MAX_UNIQUE  = 60;
    public const int LV_MAX_LEGEND  = 70;
    #endregion

    #region [ Skill ]
    public const int UNIT_ENCHANT_MAX = 10;
    #endregion

    #region [ Fury ]
    public const int FURY_MAX = 100;
    #endregion
   
    #region [ User Grade ]
    /// <summary>
    /// MISSION_LV_MAX and GRADE_LV_MAX equal USER_LEVEL_MAX at 200 but are declared separately.
    /// </summary>
    public const int MISSION_LV_MAX = 200;
    public const int MEDAL_GRADE_LV_MAX = 20;
    public const int GRADE_LV_MAX = 200;
    #endregion

    // **************************************************************************************
    // BALANCE DEFINE
    // **************************************************************************************

    #region [ Balance ]
    // 발란스 관련
    public const int UNIT_ACTION_POINT        = 100;            //유닛 행동력 최대치

    /// <summary>
    /// Rates measured against MAX_RATE run from 0 to 100. STAGE_CLEAR_REWARD_RATE_MAX uses a scale
    /// of 100000, so a value on one scale cannot be compared with the other without conversion.
    /// </summary>
    public const int MAX_RATE                 = 100;            //(%)
    public const float CASTING_TIME           = 1.0f;     //시전 시간

    /// <summary>
    /// If the value grows by ADD_SPECIAL each step, 1500 / 15 = 100 steps reach SPECIAL_MAX from
    /// zero.
    /// </summary>
    public const int SPECIAL_MAX            = 1500;
    public const int ADD_SPECIAL            = 15;

    public const int MEET_FRIEND_RATE       = 40;
    public const int WANTED_RATE            = 50;

    /// <summary>
    /// The first three indices carry notes naming eMoneyType members. GP_INDEX has no such note and
    /// continues the sequence at 4.
    /// </summary>
    public const int MONEY_INDEX        = 1;               // eMoneyType.Money
    public const int HCOIN_INDEX        = 2;               // eMoneyType.HGTS
    public const int GEM_INDEX          = 3;               // eMoneyType.Gem
    public const int GP_INDEX           = 4;
    
    #region [ Unit Upgrade Stats ]
    public const int MASTER_PIECE_INDEX = 10999;

	public const int SET_ITEM_OPTION_COUNT		= 4;		//세트 아이템 옵션의 개수
	public const int SET_ITEM_CODE_COUNT		= 5;		//세트 아이템 내의 소속 장비 코드의 개수
    public const int CARD_MIXREWARD_MAX = 10;
    public const int CARD_MIXRATE_MAX = 6;

    #endregion

    #region [ Item Balance ]
    public const int EQUIP_UPGRADERATE_SIZE = 15; //장비 강화강화 성공확률 갯수

    /// <summary>
    /// Defined as EQUIP_UPGRADERATE_SIZE, so both always hold 15 and change together.
    /// </summary>
    public const int EQUIP_UPGRADE_SIZE = EQUIP_UPGRADERATE_SIZE;

    public const int CARD_MIXGROUP_MAX = 10;

    public const int ITEM_DISMANTLE_SIZE = 10;
    
    public const int ITEM_UPGRADE_OPT_SIZE          = 3;        //아이템 강화 시 변경되는 옵션 개수
    public const int ITEM_UPGRADE_SOURCE_CNT        = 5;        //아이템 강화 시 필요한 재설 아이템 종류

    public const int ITEM_RANDOM_OPTION_SIZE = 4;            //아이템 강화에 사용되는 랜덤옵션 개수
    public const int ITEM_STAGE_LIST_SIZE = 3;            //장비 강화 재료의 등급 개수

    public const int ITEM_OPTION_INFO_SIZE = 10; 		//아이템 옵션 정보의 개수. 강화레벨(10) 아웃 정보.리스트 등등이 들어있다.
    #endregion

    #region [ Quest ]
    public const int QUEST_REWARD_MAX = 3;
    public const int QUEST_START_MAX = 5;
    public const int QUEST_FINISH_MAX = 5;
    public const int QUEST_LOBBY_MAX = 5;
    public const int QUEST_STEP_MAX = 200;
    public const int QUEST_REPEAT_MAX = 20;
    #endregion

    #region [ RandBox ]
    public const int RANDBOX_ITEM_SIZE      = 20;
    #endregion

    #region [ Battle Reture Wait Time ]
    public const int BATTLE_ROOM_CLOSE_TIME = 3;                    //초
    public const int BATTLE_RECORD_DELETE_TIME = 3;                 //일
    #endregion

    #region [ BattleArena ]
    public const int BARENA_BUFF_SIZE = 3;
    public const int BARENA_REWARD_SIZE = 3;
    #endregion

    #region [ KingDomWar ]
    public const int KW_REWARD_SIZE = 3;
    public const int GWAR_REWARD_SIZE = 3;
    #endregion

    #region [ Real Raid ]
    public const int RAID_REWARD_SIZE = 3;
    #endregion

    #region [ Endless ]
    public const int ENDLESS_REWARD_SIZE = 3;
    #endregion

    public const int KW_REWARD_MAX = 15;

    public const int RAID_REWARD_MAX = 15;

    #region [ Auto ]
    /// <summary>
    /// Auto-play delays of 2.0, 1.5 and 3.5, kept as floats, unlike the integer time counts
    /// elsewhere in this class.
    /// </summary>
    public const float AUTO_TIME_EXPORE     = 2.0f;
    public const float AUTO_TIME_EXPORE_RESTART = 1.5f;
    public const float AUTO_TIME_BATTLE     = 3.5f;

    #endregion

    #region [ Potion Code ]
    public const int SP_POTION_CODE_INDEX = 26;
    /// <summary>
    /// The six SP codes run consecutively from 238 to 243 in the order 25, 50, 75, 100, 150, 200.
    /// The AP codes continue the run from 244 to 249 in the same order.
    /// </summary>
    public const int SP_25_CODE_INDEX = 238;
    public const int SP_50_CODE_INDEX = 239;
    public const int SP_75_CODE_INDEX = 240;
    public const int SP_100_CODE_INDEX = 241;
    public const int SP_150_CODE_INDEX = 242;
    public const int SP_200_CODE_INDEX = 243;

    public const int AP_POTION_CODE_INDEX = 27;
    public const int AP_25_CODE_INDEX = 244;
    public const int AP_50_CODE_INDEX = 245;
    public const int AP_75_CODE_INDEX = 246;
    public const int AP_100_CODE_INDEX = 247;
    public const int AP_150_CODE_INDEX = 248;
    public const int AP_200_CODE_INDEX = 249;
    #endregion

    #region [ Card ]
    public const int CARD_MIX_RETRY_GEM_COST = 5;

    #endregion

    //-------------------------------------------------------------

    //전투 시작 부터 글로벌 스킬을 사용 못하게 막기위한 시간
    public const float GLOBAL_SKILL_COOLTIME_AT_BATTLE_START = 0.5f;
    //글로벌 스킬을 전부 사용하고 다음 스킬을 사용할 수 있기 까지의 쿨타임                        
    public const float GLOBAL_SKILL_COOLTIME                 = 0.5f;

    #region [ Game Balance ]
    #region [ Stage ]
    public const int STAGE_CLEAR_REWARD_MAX = 6;             // 스테이지 클리어시 지급할 수 있는 아이템의 갯 수
    public const int STAGE_CLEAR_REWARD_RATE_MAX = 100000;   // 지급할 수 있는 아이템의 드랍율
    public const int STAGE_TEAM_OBJECT_SIZE = 6;
    public const int STAGE_MOB_INFO_SIZE = 4;
    public const int SIZE_DUNGEON_INFO = 5;                     //던전 정보 종류(던전난이도, 구역난이도, 획득포인트,)

    public const int SIZE_STAGE_DROP_ITEM = 5;                  //드롭아이템 종류(코인, 장비, 카드, 조각, 영웅아이템)

    public const int DEFEAT_GUIDE_SIZE = 3;                     //defeat moba01
    #endregion

    public const int UNIT_UPGRADE_STATS         = 5;            //해당 유닛의 성장으로 증가하는 능력치 종류
    #endregion
    
    public const int BUFF_MAX                   = 8;

    #region [ Game Check ]
    public const float SPEEDHACK_MIN_TIME = 60.0f;
    #endregion

    #region [ Chatting ]
    public const float CHAT_CHECK_TIME = 120.0f;
    #endregion

    #region [ GuildWar ]
    public const int GUILD_WAR_PARTY = 3;
    #endregion

    #region [ ConnectReward ]
    public const int CONNECTREWARD_TAKE_TIME = 3600;    //1시간
    public const int CONNECTREWARD_MAX_CNT = 5;
    /// <summary>
    /// Negative, so it cannot be mistaken for CONNECTREWARD_TAKE_TIME or a count in this group.
    /// </summary>
    public const int CONNECTREWARD_TIME_ERROR = -1;
    #endregion

    #region [ DAMAGE ]
    public const string DMG_FONT_GREEN  = "_H";
    public const string DMG_FONT_BLUE   = "_W";
    public const string DMG_FONT_YELLOW = "_G";
    public const string DMG_FONT_WHITE  = "_M";
    public const string DMG_FONT_RED    = "_F";
    public const string HEAL_FONT_PLUS  = "PLUS_G";
    public const string SPECIAL_FONT_PLUS= "P_S";

    /// <summary>
    /// Each color value is six hexadecimal digits in square brackets. Any replacement must keep
    /// that bracketed form.
    /// </summary>
    public const string PHYSICAL_CORRECTION_COLOR    = "[FF5E00]";
    public const string MAGIG_CORRECTION_COLOR       = "[ABF200]";
    public const string TIME_CORRECTION_COLOR        = "[FAE84B]";
    public const string NONE_CORRECTION_COLOR        = "[FFBB00]";
    #endregion

    #region [ Raid / KingdomWar 2015.10.08 ]

    public const string FRAME_PLAY_IMG_STR = "Frame_List01_02";
    public const string FRAME_CLEAR_IMG_STR = "Frame_List01_03";

    public const string ICON_KINGDOM_SERDIN = "Img_Raid_Serdin";
    public const string ICON_KINGDOM_KANAVAN = "Img_Raid_Kanavan";

    public const string BG_KINGDOM_SERDIN = "Frame_Raid_Serdin";
    public const string BG_KINGDOM_KANAVAN = "Frame_Raid_Kanavan";

    public const string ICON_REWARD_0 = "Img_Raid_Reward01";
    public const string ICON_REWARD_1 = "Img_Raid_Reward02";
    public const string ICON_REWARD_2 = "Img_Raid_Reward03";
    public const string ICON_REWARD_3 = "Img_Raid_Reward04";

    /// <summary>
    /// These hold the same four names as ICON_REWARD_0 to ICON_REWARD_3 but are separate constants,
    /// so renaming a sprite means updating both sets.
    /// </summary>
    public const string REWARD_RANK_MARK_STR_0 = "Img_Raid_Reward01";
    public const string REWARD_RANK_MARK_STR_1 = "Img_Raid_Reward02";
    public const string REWARD_RANK_MARK_STR_2 = "Img_Raid_Reward03";
    public const string REWARD_RANK_MARK_STR_3 = "Img_Raid_Reward04";
    public const string REWARD_RANK_BUNDLENAME = "UITexture_Icon_Rank";

    #endregion
    // **************************************************************************************
    // GUI DEFINE
    // **************************************************************************************
    #region [ GUI ]

    // 금나무 Code
    public const int GOLDTREE_TAKE_MIN_TIME = 60;
    /// <summary>
    /// Each tier adds 3600 to the last: 3600, 7200 and 10800, up to GOLDTREE_TAKE_MAX_TIME 14400.
    /// </summary>
    public const int GOLDTREE_TAKE_TIME_1 = 3600;    //1시간
    public const int GOLDTREE_TAKE_TIME_2 = 7200;    //2시간
    public const int GOLDTREE_TAKE_TIME_3 = 10800;   //3시간
    public const int GOLDTREE_TAKE_MAX_TIME = 14400; //4시간
    
    /// <summary>
    /// Result codes are 0 for success and -1 for failure; the failure value is the same -1 used by
    /// CONNECTREWARD_TIME_ERROR.
    /// </summary>
    public const int GOLDTREE_UPDATE_SUCCESS    = 0;
    public const int GOLDTREE_UPDATE_FAIL       = -1;

    public const int CHATTING_MAX = 100;
    #endregion

    public const int PERIOD_REBUY_DAY = 1;

    #region [ PACKAGE ]
    public const int PACKAGE_ITEM_MAX = 20;
    #endregion

    // 국가 코드는 소문자로 표기한다 ( 대소문자 구분 )
    public const int NATION_CODE_LEN = 3;	//마지막에 NULL

    public const int LABYRINTH_DUNGEON_COUNT = 5;


    // GOOGLE PLAY SERVICES
    #region [ LEADER BOARD ]
    //전사계급(50레벨 달성시)
    public const string GOOGLE_LEADERBOARD_L1_ID = "LEADERBOARD_ID_L1_PLACEHOLDER";
    //용병계급(100레벨 달성시)
    public const string GOOGLE_LEADERBOARD_L2_ID = "LEADERBOARD_ID_L2_PLACEHOLDER";
    //영웅계급(150레벨 달성시)            
    public const string GOOGLE_LEADERBOARD_L3_ID = "LEADERBOARD_ID_L3_PLACEHOLDER";
    #endregion

    #region [ ACHIEVEMENT ]
    //아이템강화X횟수(51)
    public const string GOOGLE_ACHIEVEMENT_A1_ID = "ACHIEVEMENT_ID_A1_PLACEHOLDER";
    //스테이지클리어X횟수(105)
    public const string GOOGLE_ACHIEVEMENT_A2_ID = "ACHIEVEMENT_ID_A2_PLACEHOLDER";
    //아레나도전(105)
    public const string GOOGLE_ACHIEVEMENT_A3_ID = "ACHIEVEMENT_ID_A3_PLACEHOLDER";
    //보스 45도전(73)
    public const string GOOGLE_ACHIEVEMENT_A4_ID = "ACHIEVEMENT_ID_A4_PLACEHOLDER";
    //보스 55도전(70)
    public const string GOOGLE_ACHIEVEMENT_A5_ID = "ACHIEVEMENT_ID_A5_PLACEHOLDER";
    //카드조합X횟수
    public const string GOOGLE_ACHIEVEMENT_A6_ID = "ACHIEVEMENT_ID_A6_PLACEHOLDER";
    //현상수배달성X횟수
    public const string GOOGLE_ACHIEVEMENT_A7_ID = "ACHIEVEMENT_ID_A7_PLACEHOLDER";
    //아이템합성
    public const string GOOGLE_ACHIEVEMENT_A8_ID = "ACHIEVEMENT_ID_A8_PLACEHOLDER";
    //공격자종류X레벨도달
    public const string GOOGLE_ACHIEVEMENT_A9_ID = "ACHIEVEMENT_ID_A9_PLACEHOLDER";
    /// <summary>
    /// A10 to A15 have no descriptive notes and no matching _MAX constants further down.
    /// </summary>
    public const string GOOGLE_ACHIEVEMENT_A10_ID = "ACHIEVEMENT_ID_A10_PLACEHOLDER";
    public const string GOOGLE_ACHIEVEMENT_A11_ID = "ACHIEVEMENT_ID_A11_PLACEHOLDER";
    public const string GOOGLE_ACHIEVEMENT_A12_ID = "ACHIEVEMENT_ID_A12_PLACEHOLDER";
    public const string GOOGLE_ACHIEVEMENT_A13_ID = "ACHIEVEMENT_ID_A13_PLACEHOLDER";
    public const string GOOGLE_ACHIEVEMENT_A14_ID = "ACHIEVEMENT_ID_A14_PLACEHOLDER";
    public const string GOOGLE_ACHIEVEMENT_A15_ID = "ACHIEVEMENT_ID_A15_PLACEHOLDER";
    //천공석상자구입
    public const string GOOGLE_ACHIEVEMENT_A16_ID = "ACHIEVEMENT_ID_A16_PLACEHOLDER";
    //배틀아레나랭킹100위X도전
    public const string GOOGLE_ACHIEVEMENT_A17_ID = "ACHIEVEMENT_ID_A17_PLACEHOLDER";
    //길드레이드top100위3도전(35)
    public const string GOOGLE_ACHIEVEMENT_A18_ID = "ACHIEVEMENT_ID_A18_PLACEHOLDER";
    //킹덤워top100위X도전(50)
    public const string GOOGLE_ACHIEVEMENT_A19_ID = "ACHIEVEMENT_ID_A19_PLACEHOLDER";
    #endregion

    public const int GOOGLEPLAY_PID_LEN = 20;

    #region [ GOOGLEPLAY STAGE CLEAR ]
    /// <summary>
    /// The first name is Stage1000, and the rest follow the pattern StageN009 for N from 1 to 6.
    /// </summary>
    public const string GOOGLEPLAY_CLEAR_STAGE_0 = "Stage1000";
    public const string GOOGLEPLAY_CLEAR_STAGE_1 = "Stage1009";
    public const string GOOGLEPLAY_CLEAR_STAGE_2 = "Stage2009";
    public const string GOOGLEPLAY_CLEAR_STAGE_3 = "Stage3009";
    public const string GOOGLEPLAY_CLEAR_STAGE_4 = "Stage4009";
    public const string GOOGLEPLAY_CLEAR_STAGE_5 = "Stage5009";
    public const string GOOGLEPLAY_CLEAR_STAGE_6 = "Stage6009";

    /// <summary>
    /// Targets pair with the achievement IDs above by number. A1 and A10 to A15 have no target in
    /// this group.
    /// </summary>
    public const int GOOGLE_ACHIEVEMENT_A2_MAX = 105;    //스테이지클리어X횟수(105)
    public const int GOOGLE_ACHIEVEMENT_A3_MAX = 105;    //아레나도전(105)
    public const int GOOGLE_ACHIEVEMENT_A4_MAX = 100;    //보스 45도전(100)
    public const int GOOGLE_ACHIEVEMENT_A5_MAX = 100;    //보스 55도전(100)
    public const int GOOGLE_ACHIEVEMENT_A6_MAX = 36;    //카드조합X횟수(36)
    public const int GOOGLE_ACHIEVEMENT_A7_MAX = 5;    //현상수배달성X횟수(5)
    public const int GOOGLE_ACHIEVEMENT_A8_MAX = 50;    //아이템합성(50)
    public const int GOOGLE_ACHIEVEMENT_A9_MAX = 100;    //공격자종류X레벨도달(100)
    public const int GOOGLE_ACHIEVEMENT_A16_MAX = 10;    //천공석상자구입(10)
    public const int GOOGLE_ACHIEVEMENT_A17_MAX = 20;    //배틀아레나랭킹100위X도전(20)
    public const int GOOGLE_ACHIEVEMENT_A18_MAX = 35;    //길드레이드top60위X도전(35)
    public const int GOOGLE_ACHIEVEMENT_A19_MAX = 50;    //킹덤워top60위X도전(50)
    #endregion

    #endregion

#region [ Devil slim NEW]
    public const int FUSION_PET = 50000;     
#endregion

#region [ HERO CHALLENGE ]
    /// <summary>
    /// The hard index 363 sits 50 above the normal index 313.
    /// </summary>
    public const int TRIAL_NORMAL_BOTTOM_INDEX = 313;
    public const int TRIAL_HARD_BOTTOM_INDEX = 363;

    public const int TRIAL_MAX_CNT = 5;
    #endregion

#region [ arena ] 
    public const int ARENA_RESET_COST =  5000;
#endregion
    
#region [ TRANSCENDENCE ]
    public const int TRANSCENDENCE_COST = 50000;
#endregion

#region [ SUCCESSION ]
    public const int SUCCESSION_COST_01 = 5000;
    public const int SUCCESSION_COST_09 = 50000;
    public const int SUCCESSION_COST_10 = 60000;
    public const int SUCCESSION_COST_11 = 80000;
    public const int SUCCESSION_COST_12 = 100000;
    #endregion

    #region [ ATTENDANCE ]
    public const int ATTENDANCE_DAY     = 8;
    public const int ATTENDANCE_NEW     = 28;
    public const int ATTENDANCE_COMEBACK= 36;
    public const int ATTENDANCE_EVENT   = 44;
    #endregion

    #region [ ESSENCE ]
    public const int CHANGE_ESSENCE_CNT = 3;
    public const int RESULT_ESSENCE_CNT = 2;
    #endregion

    #region [ Event Quest ]
    public const int EVENT_0_QUEST_MAX_STEP = 6;
    public const int EVENT_1_QUEST_MAX_STEP = 6;
    #endregion

    #region [ GUILD ]
    public const int GUILD_MAX  = 30;

    public const int GUILD_FOUNDATION_COST  = 100000;
    public const int GUILD_FOUNDATION_LV    = 10;
    public const int GUILD_NAME_LEN         = 16;
    public const int GUILD_INTRODUCE_LEN    = 31;
    public const int GUILD_NOTICE_LEN       = 31;
    public const int GUILD_RECOMMEND        = 10;

    public const int GUILD_CONTRIBUTE_COST1 = 50000;
    public const int GUILD_CONTRIBUTE_COST2 = 100000;
    public const int GUILD_CONTRIBUTE_COST3 = 150;
    public const int GUILD_ATTEND_CNT1      = 1;
    public const int GUILD_ATTEND_CNT2      = 5;
    public const int GUILD_ATTEND_CNT3      = 10;
    public const int GUILD_ATTEND_CNT4      = 20;
    public const int GUILD_ATTEND_CNT5      = 30;
    public const int GUILD_CONTRIBUTE_CNT   = 1;

    public const int GUILD_SKILL_MAX        = 15;
    public const int GUILD_SKILL_RESET_COST = 10;

    /// <summary>
    /// Fifteen code strings, GuildS000 to GuildS014, matching GUILD_SKILL_MAX of 15. The count and
    /// this list are not linked, so changing one needs the other updated.
    /// </summary>
    public const string GUILD_SKILL_CODE0 = "GuildS000";
    public const string GUILD_SKILL_CODE1 = "GuildS001";
    public const string GUILD_SKILL_CODE2 = "GuildS002";
    public const string GUILD_SKILL_CODE3 = "GuildS003";
    public const string GUILD_SKILL_CODE4 = "GuildS004";
    public const string GUILD_SKILL_CODE5 = "GuildS005";
    public const string GUILD_SKILL_CODE6 = "GuildS006";
    public const string GUILD_SKILL_CODE7 = "GuildS007";
    public const string GUILD_SKILL_CODE8 = "GuildS008";
    public const string GUILD_SKILL_CODE9 = "GuildS009";
    public const string GUILD_SKILL_CODE10 = "GuildS010";
    public const string GUILD_SKILL_CODE11 = "GuildS011";
    public const string GUILD_SKILL_CODE12 = "GuildS012";
    public const string GUILD_SKILL_CODE13 = "GuildS013";
    public const string GUILD_SKILL_CODE14 = "GuildS014";

    public const int GUILD_INIT_RAID_CNT_COST   = 50;
    public const int GUILD_MAX_RAID_CNT         = 2;

    /// <summary>
    /// Declared double, so arithmetic with these durations is done in floating point. The power-up
    /// value of 30 is one sixth of the 180 raid time.
    /// </summary>
    public const double GUILD_RAID_TIME = 180;
    public const double GUILD_RAID_ENEMY_POWERUP_TIME = 30;

    public const int GUILD_LV_MAX   = 30;
    public const int GUILD_LOG_MAX  = 30;

    /// <summary>
    /// Thresholds written as multiples of 10000 and descending: S 10,000,000, A 5,000,000, B
    /// 2,500,000, C 1,000,000 and D 500,000, all well inside the int range.
    /// </summary>
    public const int GUILD_RAID_S_RANK   = 1000*10000;
    public const int GUILD_RAID_A_RANK   = 500*10000;
    public const int GUILD_RAID_B_RANK   = 250*10000;
    public const int GUILD_RAID_C_RANK   = 100*10000;
    public const int GUILD_RAID_D_RANK   = 50*10000;
	public const int GUILD_SKILL_POINT   = 2;

    public const int GUILD_WAR_MINIMUM = 5;
    /// <summary>
    /// Declared long with the L suffix, so expressions combining it with int values are evaluated
    /// as long, even though 25200 itself fits in an int.
    /// </summary>
    public const long GUILD_WAR_TIME = 25200L;
    public const int GUILD_VICEMASTER_NUM = 3;
    #endregion

    #region [ CHARACTER BOARD ]
    public const int CHAR_BOARD_CONTENTS_LEN = 31;
    public const int CHAR_BOARD_CONTENTS_CNT = 30;
    public const int CHAR_BOARD_RECOMMEND_MAX = 9999;
    public const int CHAR_BOARD_CONTENTS_MAX = 150;
    #endregion

    #region [ REFRESH STORE ]
    public const int REFRESH_STORE_MAX          = 5;
    public const int REFRESH_ITEM_SIZE          = 20;
    public const int REFRESH_TIME               = 10800;
    public const int REFRESH_COST               = 20;
    #endregion

    #region [ VIP ]
    public const int VIP_GIFT_SIZE = 3;
    public const int VIP_BENEFIT_SIZE = 3;
    public const int VIP_BUFF_SIZE = 3;
    #endregion

#region [ INDUNGEON ]
    public const int INDUN_MEMBER_MAX = 5;        
#endregion

    #region [ Country ]
    /// <summary>
    /// Reads Main.m_eLanguage on each call and returns "_KR" for KR and "_JP" for JP. Every other
    /// value, including any language added later, falls to the default "_EN" until a case is added.
    /// </summary>
    public static string GetNationCode()
    {
        switch(Main.m_eLanguage)
        {
            case eLanguage.KR:
                return "_KR";
            case eLanguage.JP:
                return "_JP";
            default:
                return "_EN";
        }
    }
    #endregion
}
