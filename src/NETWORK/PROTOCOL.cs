/*
 * Defines data shapes exchanged with a game server: a numeric result-code enum, a set of fixed
 * buffer-size constants, and a series of structs. Most of the structs use sequential,
 * one-byte-packed layout with Unicode strings. That layout lets Marshal turn each struct into a
 * flat byte block with no padding, with strings and arrays stored inline at fixed lengths. The
 * raid, endless-dungeon and upgrade responses lead with an Int32 result field, which can be cast
 * to NET_RESULT. They nest element types that are declared elsewhere.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;

namespace NETWORK
{
	namespace Protocol
	{
		/// <summary>
		/// Backed by int, the enum's default, so it round-trips through the Int32 nResult fields by
		/// plain casts. Codes are grouped into blocks by hundreds (0–26 general, 100s, 200s, 300s,
		/// 600s up to 1600s), and no member falls in 400–599.
		/// </summary>
		public enum NET_RESULT
		{
			/// <summary>
			/// Every member carries an explicit value, so reordering or inserting members never
			/// shifts existing numbers. Casting an unlisted integer still yields a NET_RESULT
			/// value, just one without a name.
			/// </summary>
			RES_SUCCESS = 0,
			RES_FAILED = 1,
			RES_ERROR = 2,
			RES_QUERY_FAILED = 3,
			RES_EXIST_ACCOUNT = 4,
			RES_EXIST_NAME = 5,
			RES_LOGIN_FAIL_INVALID_FENVIRIO_ID = 6,
			RES_LOGIN_FAIL_BUSY = 7,
			RES_EXIST_FRIEND = 8,
			RES_HCOIN_TIME_LIMIT = 9,
			RES_EXPLORE_CONTINUE = 10,
			RES_UNIT_INVEN_NEED_EMPTY_SLOT = 11,
			RES_PET_INVEN_NEED_EMPTY_SLOT = 12,
			RES_ITEM_INVEN_NEED_EMPTY_SLOT = 13,
			RES_CARD_INVEN_NEED_EMPTY_SLOT = 14,
			RES_PIECE_INVEN_NEED_EMPTY_SLOT = 15,
			RES_SOULSTONE_INVEN_NEED_EMPTY_SLOT = 16,
			RES_INVALID_STORE_INDEX = 17,
			RES_INVALID_ITEM_INDEX = 18,
			RES_NEED_MORE_GEM = 19,
			RES_NEED_MORE_MONEY = 20,
			RES_NEED_MORE_HEROCOIN = 21,
			RES_QUEST_REPEAT_MAX_OVER = 22,
			RES_INVALID_BATTLE_ROOM = 23,
			RES_INVALID_ITEM_SERIAL = 24,
			RES_ALREADY_HAS_ROOM = 25,
			RES_BLOCK_USER = 26,
			//	Result Mail
			RES_INVALID_SERIAL = 100,
			RES_WANT_FOR_GOLD = 101,
			RES_WANT_FOR_HEROCOIN = 102,
			RES_WANT_FOR_GEM = 103,
			RES_WANT_FOR_CASH = 104,
			RES_WANT_FOR_GP = 105,
			RES_GIFT_TIME_OVER = 106,
			RES_REFRESH_GIFT = 107,
			//	Result Wanted
			RES_WRONG_WANTED_SIZE = 200,
			RES_WANTED_TIME_OVER = 201,
			//	Result Colisisum
			RES_WRONG_GP_VALUE = 300,
			RES_WRONG_BATTLE_ARENA_COOLTIME = 301,
			RES_WRONG_BATTLE_ARENA_REMAIN = 302,
			RES_ALREADY_RECEIVED_REWARD = 303,
			RES_UPDATE_BATTLE_ARENA_INFO = 304,
			//	Result Daily Instance
			RES_INVALID_STAGE_INDEX = 600,
			RES_NEED_MORE_SP = 601,
			RES_NEED_MORE_AP = 602,
			RES_DONT_HAVE_LICENSE = 603,
			RES_DONT_HAVE_LICENSE_BATTLE_ARENA = 604,
			RES_DONT_HAVE_LICENSE_WANTED = 605,
			RES_DONT_HAVE_LICENSE_RAID = 606,
			RES_HAVE_BATTLE_ROOM_ALREADY = 607,
			RES_SELECT_ENDLESS_DUNGEON_PARTY = 608,
			RES_SELECT_RAID_PARTY = 609,
			RES_WRONG_RAID_COUNT = 610,
			RES_ENTER_NEXT_FLOOR = 611,
			RES_WRONG_TRIAL_COUNT = 612,
			RES_BATTLE_ARENA_NEXT_SET = 613,
			//	Result Cash
			RES_BREAK = 700,
			//	Result Field
			RES_INVALID_KINGDOM = 800,
			//	Result Hero
			RES_NEED_MORE_HEROSUMMON_EXP = 900,
			RES_INVALID_REWARD_CODE = 901,
			RES_NEED_MORE_REWARD_COUNT = 902,
			RES_INVALID_BATTLE_ARENA_REWARD = 903,
			//	Result Store
			RES_STORE_PERIOD = 1000,
			RES_STORE_SUBSCRIBE = 1001,
			RES_STORE_LV_UP_PACK_0 = 1002,
			RES_STORE_LV_UP_PACK_1 = 1003,
			//	Result Essence Change
			RES_ESSENCE_CHANGE_SUCCES = 1100,
			//	Result Guild
			RES_GUILD_INFO_SUCCESS = 1200,
			RES_GUILD_CREATE_SUCCESS = 1201,
			RES_GUILD_CREATE_FAILED = 1202,
			RES_GUILD_NAME_ORVERLAP = 1203,
			RES_NEED_MORE_FOUND = 1204,
			RES_GUILD_FIND_SUCCESS = 1205,
			RES_GUILD_FIND_INFO_SUCESS = 1206,
			RES_GUILD_JOIN_SUCCESS = 1207,
			RES_GUILD_JOIN_ASK_SUCCESS = 1208,
			RES_GUILD_JOIN_FAILED = 1209,
			RES_GUILD_JOIN_INFO_SUCESS = 1210,
			RES_GUILD_JOIN_CANCLE_SUCCESS = 1211,
			RES_GUILD_JOIN_CANCLE_FAILED = 1212,
			RES_GUILD_STATE_CHANGE_SUCCESS = 1213,
			RES_GUILD_STATE_CHANGE_FAILED = 1214,
			RES_GUILD_ASK_LIST_SUCCESS = 1215,
			RES_GUILD_ASK_LIST_FAILED = 1216,
			RES_GUILD_ACCEPT_SUCCESS = 1217,
			RES_GUILD_ACCEPT_FAILED = 1218,
			RES_GUILD_REFUSAL_SUCCESS = 1219,
			RES_GUILD_REFUSAL_FAILED = 1220,
			RES_GUILD_SECEDE_SUCCESS = 1221,
			RES_GUILD_SECEDE_FAILED = 1222,
			RES_GUILD_INTRODUCE_CHANGE_SUCCESS = 1223,
			RES_GUILD_NOTICE_CHANGE_SUCCESS = 1224,
			RES_GUILD_MEMBER_KICK_SUCCESS = 1225,
			RES_GUILD_MEMBER_KICK_FAILED = 1226,
			RES_GUILD_GRADE_CHANGE_SUCCESS = 1227,
			RES_GUILD_GRADE_CHANGE_FAILED = 1228,
			RES_GUILD_SERVER_JOIN_ACCEPT = 1229,
			RES_GUILD_SERVER_MEMBER_KICK = 1230,
			RES_GUILD_SERVER_JOIN_REFUSAL = 1231,
			RES_GUILD_NAME_UNSERVICEABILITY = 1232,
			RES_GUILD_JOIN_FAILED_MEMBER_MAX = 1233,
			RES_GUILD_ATTEND_SUCCESS = 1234,
			RES_GUILD_ATTEND_FAILED = 1235,
			RES_GUILD_ATTEND_REWARD_SUCCESS = 1236,
			RES_GUILD_ATTEND_REWARD_FAILED = 1237,
			RES_GUILD_CONTRIBUTE_SUCCESS = 1238,
			RES_GUILD_CONTRIBUTE_FAILED = 1239,
			RES_GUILD_UPDATE_EXP_POINT_SUCCESS = 1240,
			RES_GUILD_UPDATE_EXP_POINT_FAILED = 1241,
			RES_GUILD_UPDATE_REPUTE_SUCCESS = 1242,
			RES_GUILD_UPDATE_REPUTE_FAILED = 1243,
			RES_GUILD_CONTRIBUTE_MORE_COST = 1244,
			RES_GUILD_WAR_MATCHING_SUCCESS = 1245,
			RES_GUILD_WAR_MATCHING_FAILED = 1246,
			RES_GUILD_SKILL_RESET_SUCCESS = 1247,
			RES_GUILD_SKILL_RESET_FAILED = 1248,
			RES_GUILD_SKILL_RESET_MORE_COST = 1249,
			RES_GUILD_SKILL_UP_SUCCESS = 1250,
			RES_GUILD_SKILL_UP_FAILED = 1251,
			RES_GUILD_SKILL_UP_MORE_SP = 1252,
			RES_GUILD_SKILL_UP_MORE_GP = 1253,
			RES_GUILD_LV_UP_SUCCESS = 1254,
			RES_GUILD_LV_UP_FAILED = 1255,
			RES_GUILD_LV_UP_MORE_EXP = 1256,
			RES_GUILD_JOIN_MORE_TIME = 1257,
			RES_GUILD_RANK_DATA_SUCCESS = 1258,
			RES_GUILD_RANK_DATA_FAILED = 1259,
			RES_GUILD_RAID_POINT_UPDATE_SUCCESS = 1260,
			RES_GUILD_RAID_POINT_UPDATE_FAILED = 1261,
			RES_GUILD_WAR_MYGUILD_SUCCESS = 1262,
			RES_GUILD_WAR_WARGUILD_SUCCESS = 1263,
			RES_GUILD_WAR_DATA_FAILED = 1264,
			RES_GUILD_BATTLE_ROOM_DATA_SUCCESS = 1265,
			RES_GUILD_BATTLE_ROOM_DATA_FAILED = 1266,
			RES_GUILD_LOG_WAR_RESULT_SUCCESS = 1267,
			RES_GUILD_LOG_WAR_RESULT_FAILED = 1268,
			RES_GUILD_LOG_WAR_MEMBER_RESULT_SUCCESS = 1269,
			RES_GUILD_LOG_WAR_MEMBER_RESULT_FAILED = 1270,
			RES_GUILD_RAID_RANK_DATA_SUCCESS = 1271,
			RES_GUILD_RAID_RANK_DATA_FAILED = 1272,
			RES_GUILD_WAR_ENEMY_CHECK_SUCCESS = 1273,
			RES_GUILD_WAR_ENEMY_CHECK_FAILED = 1274,
			RES_GUILD_WAR_ENEMY_MORE_HP = 1275,
			RES_GUILD_WAR_ENEMY_BATTLE = 1276,
			RES_GUILD_MATCHING_SUNDAY = 1277,
			RES_GUILD_WAR_REWARD_SUCCESS = 1278,
			RES_GUILD_WAR_REWARD_FAILED = 1279,
			RES_GUILD_RAID_REWARD_SUCCESS = 1280,
			RES_GUILD_RAID_REWARD_FAILED = 1281,
			RES_GUILD_FRIST_CONNECT_SUCCESS = 1282,
			RES_GUILD_WAR_MATCHING_MORE_NUM = 1283,
			RES_GUILD_RAID_NOT_USE_TIME = 1284,
			RES_GUILD_INIT_REMAIN_RAID_CNT_FAILED = 1285,
			//	Result Connect Reward
			RES_CONNECTREWARD_TIME_FAILED = 1400,
			RES_CONNECTREWARD_RECEIVE_MAX = 1401,
			RES_CONNECTREWARD_TABLE_FAILED = 1402,
			RES_CONNECTREWARD_TABLE_FAILED2 = 1403,
			//	Result char board
			RES_CHARBOARD_SAME_RECOMMEND = 1500,
			RES_CHARBOARD_WRITE_END = 1501,
			RES_CHARBOARD_NO_EXIST_DATA = 1502,
			// Result Make Piece
			RES_MAKE_PIECE_GET_PIECE_FAILED = 1600,
			RES_MAKE_PIECE_PIECE_TABLE_FAILED = 1601,
			RES_MAKE_PIECE_MAKE_TABLE_FAILED = 1602,
			RES_MAKE_PIECE_RESULT_TABLE_FAILED = 1603
		};

		/// <summary>
		/// A struct holding only const fields, so it is never instantiated for data. Consts are
		/// inlined into every compiled caller, so a change takes effect only where callers are
		/// rebuilt.
		/// </summary>
		public struct SIZE
		{
			public const int MESSAGE = 256;
			public const int PASSWORD = 14;
			public const int PHONE_NUM = 12;
			public const int ADDR = 16;

			public const int SERVER_DATA = 30;
			public const int SESSION_TOKEN = 256;
			public const int DOMAIN_NAME = 50;
		}
		#region Notice Board Infomation
		/// <summary>
		/// Has no StructLayout attribute, but C# structs default to sequential layout. Two bytes
		/// need no padding, so it marshals to two bytes.
		/// </summary>
		public struct STORE_PACKAGE
		{
			public byte byState;
			public byte byGoal;
		}
		/// <summary>
		/// With Pack = 1, the marshaled size is 28 + 28 + 62 + 1 + 8 = 127 bytes. Each Unicode
		/// character in the ByValTStr fields takes two bytes.
		/// </summary>
		[Serializable]
		[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
		public struct NOTE_DATA_S
		{
			/// <summary>
			/// ByValTStr reserves one slot for the terminator, so a name longer than 13 characters
			/// is cut to 13 when marshaled out.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
			public string strName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
			public string strSender;
			/// <summary>
			/// The 31-character field takes 62 bytes and holds at most 30 visible characters.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
			public string strMessage;
			public byte byNoteType;
			/// <summary>
			/// Starts at byte 119, right after the one-byte type, because Pack = 1 leaves it
			/// unaligned.
			/// </summary>
			public Int64 time;
		}
		
		/// <summary>
		/// Without a Pack setting, Marshal pads nIdx so that tTime aligns on eight bytes. That
		/// gives 8 + 4 + 4 (padding) + 8 = 24 bytes, not the 20 a one-byte pack would give.
		/// </summary>
		public struct REFRESH_STORE
		{
			public Int64 info;
			public Int32 nIdx;
			public Int64 tTime;
		}

		/// <summary>
		/// Each array marshals inline as exactly five elements, so callers should allocate both
		/// with length 5 before converting the struct to bytes.
		/// </summary>
		public struct REFRESH_STORE_INFO_S
		{
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
			public REFRESH_STORE_S[] refreshInfo;
			/// <summary>
			/// One byte per slot, so each count ranges from 0 to 255.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
			public byte[] byRefreshCnt;
		}
		#endregion

		#region Raid
		//! 레이드 : 공용 레이드 데이터
		[Serializable]
		[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
		public struct RAID_DATA_S
		{
			/// <summary>
			/// At one-byte packing the block totals 76 bytes: three Int32s after the Int64, a
			/// 28-byte name, then mixed byte and Int32 fields, and four trailing ints of four bytes
			/// each.
			/// </summary>
			public Int64 nSerial;
			public Int32 nRanking;
			public Int32 nScore;
			public Int32 nJoinNum;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
			public string szUserName;

			public byte byPercent;

			//! 레이드 보스 체력
			public Int32 nStageHp;
			//! 레이드 보스 단계
			public byte byStageLevel;
			
			public Int32 nOldRanking;
			public byte byOldPercent;
			public byte byRewardState;

			public int nBalista_Level;
			public int nBalista_Energy;
			public int nBlocker_Level;
			public int nBlocker_Energy;
		}
		//! 보상정보
		[Serializable]
		[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
		public struct REWARD_S
		{
			/// <summary>
			/// Field order fixes byte offsets here: wIdx sits at offset 1 and Serial at offset 3,
			/// with no alignment gaps. Moving a field changes every offset after it.
			/// </summary>
			public byte byType;		//! 타입
			public UInt16 wIdx;		//! 인덱스
			public Int64 Serial;		//! 시리얼
			public Int32 nValue;		//! 수치(돈, 젬, 허코)

			/// <summary>
			/// This four-byte array and the following 16-byte float array both hold four entries.
			/// The block up to tDate is 45 bytes, and the whole struct is 53.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
			public byte[] aOptionType;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
			public float[] aOptionValue;

			public Int32 nCnt;		//! 개수
			public Int32 nOverlapedCnt;// 포션에서 쓰임 편의상 하나 저장해둠.

			/// <summary>
			/// The hexadecimal constant is simply 2, so this field occupies two bytes inline.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)0x02)]
			public byte[] byLock;

			public Int64 tDate;		//! 획득 시간

		}

		//! 레이드 : 레이드 재도전
		[Serializable]
		[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
		public struct RETRY_RAID_RES_S_TO_C
		{
			/// <summary>
			/// A signed 32-bit field, matching NET_RESULT's underlying type, so a cast recovers the
			/// named code.
			/// </summary>
			public Int32 nResult;
			public byte byPartyIdx;

			/// <summary>
			/// Both six-element arrays are laid out inline after the index byte. Each must hold six
			/// entries for marshaling, and their byte size depends on the element structs.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
			public MOB_GEN_INFO_S[] aAllyGenInfo;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
			public SERVER_UNIT_INFO_S[] aAllyInfo;
		}
		#endregion

		#region Endless Dungeon
		//	서버 ~ 클라 :: 스테이지 재도전
		[Serializable]
		[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
		public struct RETRY_ENDLESS_DUNGEON_RES_S_TO_C
		{
			/// <summary>
			/// Field for field, this matches the raid retry response, so the same byte layout
			/// decodes either message.
			/// </summary>
			public Int32 nResult;
			public byte byPartyIdx;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
			public MOB_GEN_INFO_S[] aAllyGenInfo;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
			public SERVER_UNIT_INFO_S[] aAllyInfo;
		}
		#endregion

		#region Upgrade System
		//! 승급
		[Serializable]
		[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
		public struct UPGRADE_UNIT_RES_S_TO_C
		{
			/// <summary>
			/// The fixed header before the arrays is 4 + 8 + 8 + 4 + 1 + 4 = 29 bytes at one-byte
			/// packing.
			/// </summary>
			public Int32 nResult;
			public Int64 UpSerial;
			public Int64 ItemSerial;
			public Int32 nUpExp;
			public byte byLevel;
			public int nMoney;

			/// <summary>
			/// Eight Int64 entries add 64 bytes inline.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
			public Int64[] aMaterial;

			/// <summary>
			/// Ten entries follow the material array, so their offset starts at byte 93.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
			public ITEM_S_S[] aItem;
		}
		#endregion
	}
}
