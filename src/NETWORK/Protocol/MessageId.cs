using System;

namespace NETWORK.Protocol
{
	// Message ids of the requests, under the names their senders use. Each request id is the id
	// of the reply registered for it in Net.RegistHandler minus one; ids without a registered
	// reply take the free id of their group.

	public enum MSGT_LOGIN : int
	{
		ME_REQ_OLD = 1,					// LOGIN_REQ_C_TO_S -> LOGIN 2
		REGIST_REQ = 3,					// REGIST_REQ_C_TO_S -> LOGIN 4
		GAME_VERSION_CHECK_REQ = 8,		// GAME_VERSION_CHECK_REQ_C_TO_S -> LOGIN 9
	}

	public enum MSGT_QUEST : int
	{
		REWARD_REQ = 2,					// -> QUEST 3
		UPDATE_CHAPTER_REQ = 4,			// -> QUEST 5
	}

	public enum MSGT_GIFT : int
	{
		SEND_REQ = 1,					// -> GIFT 2
		RECEIVE_REQ = 3,				// -> GIFT 4
		RECEIVE_ALL = 5,				// -> GIFT 6
		REFRESH_REQ = 8,				// GIFT 7 is the server's add notice
	}

	public static class USER_GIFT
	{
		public const byte RECEIVE_ITEM_GIFT_REQ = (byte)MSGT_GIFT.RECEIVE_REQ;
	}

	public enum MSGT_NOTE : int
	{
		INSERT_REQ = 1,					// -> NOTE 2
		DELETE_REQ = 3,					// -> NOTE 4
	}

	public enum NOTE : int
	{
		DELETE_NOTE_REQ_C_TO_S = MSGT_NOTE.DELETE_REQ,
	}

	public enum NOTEMSG : int
	{
		INSERT_NOTE_REQ = MSGT_NOTE.INSERT_REQ,
	}

	public enum STORE : int
	{
		REFRESH_STORE_GACHA_REQ = 11,	// -> STORE 12
		REFRESH_STORE_RENEWAL_REQ = 14,	// -> STORE 15
	}

	public enum FRIEND : int
	{
		LEADER_FRIEND_RESET_REQ = 12,
		EXPLORER_INFO_REQ = 17,			// -> FRIEND 18
	}

	public enum PARTY : int
	{
		UDT_PARTYLEADER_REQ = 1,
		UDT_PARTYINFO_REQ = 3,
		UDT_PARTYINFO_ALL_REQ = 5,
		SELECT_PARTY_REQ = 7,
	}

	public enum MSG : int
	{
		// WANTED
		WANTEDINFO_REQ = 1,				// -> WANTED 2
		WANTED_COUNT_RESET_REQ = 3,		// -> WANTED 4
		// RAID
		INDUN_ENTER_WAIT_REQ = 7,		// -> RAID 8
		INDUN_LEAVE_DUNGEON_REQ = 9,	// -> RAID 10
		INDUN_UPDATE_COUNT_REQ = 21,	// -> RAID 22
		// USER
		SOULSCROLL_UNLOCK_REQ = 25,
		SOULSCROLL_STAGE_REQ = 27,
		UNEQUIP_SOULSTONE_REQ = 76,		// -> USER 77
		// QUEST reward result: the reward box is full
		REWARD_BOX_ITEM = 27,
	}

	// USER group (MSGT.USER)
	public enum USER : int
	{
		SELL_UNIT_REQ = 54,
		EXTRACT_UNIT_REQ = 56,
		TUTORIAL_REQ = 128,
		TUTORIAL_IGNORE_QUATER_REQ = 130,
		EQUIP_ITEM_REQ = 70,
		UNEQUIP_ITEM_REQ = 72,
		EQUIP_SOULSTONE_REQ = 74,
		ADD_ITEM_CARDSLOT_REQ = 85,
		BUY_GP_REQ = 97,
		ITEM_MAKE_REQ = 99,
		ITEM_USE_RANDOMBOX_REQ = 105,
		ITEM_USE_VIPEXP_REQ = 108,
		EQUIP_CARD_REQ = 110,
		UNEQUIP_CARD_REQ = 112,
		BUY_UNIT_CAN_REQ = 156,
		BUY_UNIT_REQ = 158,
		MAKE_PIECE_REQ = 165,
	}

	public enum eGameMsgType : int
	{
		USER_ITEM_MAKE_REQ = USER.ITEM_MAKE_REQ,
	}

	public enum eMSG_NW_VISIT_TYPE : int
	{
		VISIT_USER_INFO_REQ = MSG_USER.visit_user_req,
	}

	public enum IUSER : int
	{
		GOLDTREE_TAKE_REQ = 141,
		LABYRINTH_DUNGEON_DATA_REQ = 148,
	}

	public enum CODE_USER : int
	{
		SELL_UNIT_REQ = USER.SELL_UNIT_REQ,
		MEDAL_UPGRADE_REQ = 167,
	}

	public enum CS_USER : int
	{
		EXCHANGE_ESSENCE_REQ = 152,
	}

	public enum MSG_USER : int
	{
		EQUIP_ITEM_REQ_C_TO_S = USER.EQUIP_ITEM_REQ,
		visit_user_req = 132,
	}

	public enum PROTOCOL_USER : int
	{
		USER_UPGRADE_UNIT_REQ = 58,
	}

	public enum SAT : int
	{
		ITEM_MAKE_REQ_C_TO_S = USER.ITEM_MAKE_REQ,
		ITEM_UPGRADE_REQ_C_TO_S = 101,
		SOUL_STONE_MIX_REQ_C_TO_S = 119,
	}

	public enum USER_MSG : int
	{
		SELL_ITEM_REQ_C_TO_S = 79,
		DISMANTLE_ITEM_REQ_C_TO_S = 81,
		ADD_ITEMSLOT_REQ_C_TO_S = 83,
		ADD_UNITSLOT_REQ_C_TO_S = 87,
		ADD_CARDSLOT_REQ_C_TO_S = 89,
		ADD_SOUL_STONE_SLOT_REQ_C_TO_S = 91,
		USE_AP_POTION_REQ_C_TO_S = 93,
		USE_SP_POTION_REQ_C_TO_S = 95,
		SELL_CARD_REQ_C_TO_S = 115,
	}

	public static class USER_PROTOCOL
	{
		public const byte ITEM_USE_SELECTMBOX_REQ = 107;
	}

	public enum USERMSG : int
	{
		UPDATE_COMMENT_REQ = 51,		// -> USER 52
		LEADER_UNIT_UPDATE_REQ = 161,	// -> USER 162
	}

	public enum eProtocol_Cmd : int
	{
		UNIT_ENCHANT_REQ = 66,			// -> USER 67
	}

	// Sent without a cast, so these are byte constants.
	public static class TYPE
	{
		public const byte BATTLE_ROOM_REQ_C_TO_S = 44;		// MSGT.USER -> USER 45
		public const byte ENTER_BATTLE_ROOM_REQ_C_TO_S = (byte)MSGT_BATTLE._ENTER_BATTLE_ROOM_REQ_C_TO_S;
		public const byte BATTLE_ROOM_INFO_REQ_C_TO_S = (byte)MSGT_BATTLE._BR_INFO_REQ_C_TO_S;
		public const byte BATTLE_RECORD_REWARD_REQ_C_TO_S = (byte)MSGT_BATTLE._BATTLE_RECORD_REWARD_REQ_C_TO_S;
		public const byte SUMMON_HERO_REQ_C_TO_S = (byte)MSGT_BATTLE._SUMMON_HERO_REQ_C_TO_S;
		public const byte RESET_SUMMON_COUNT_REQ_C_TO_S = (byte)MSGT_BATTLE._RESET_SUMMON_COUNT_REQ_C_TO_S;
		public const byte RESET_SUMMON_COOL_DOWN_REQ_C_TO_S = (byte)MSGT_BATTLE._RESET_SUMMON_COOL_DOWN_REQ_C_TO_S;
		public const byte RESET_SUMMON_LEVEL_REQ_C_TO_S = (byte)MSGT_BATTLE._RESET_SUMMON_LEVEL_REQ_C_TO_S;
		public const byte SHOW_SUMMON_REWARD_REQ_C_TO_S = (byte)MSGT_BATTLE._SHOW_SUMMON_REWARD_REQ_C_TO_S;
		public const byte RECEIVE_SUMMON_REWARD_REQ_C_TO_S = (byte)MSGT_BATTLE._RECEIVE_SUMMON_REWARD_REQ_C_TO_S;
	}

	// Quest update reply: QUEST.COUNT slots, unused ones marked eDummy.
	public static class QUEST
	{
		public const int COUNT = 10;
		public const byte eDummy = 0xFF;
	}

	// Battle room state, BATTLE_ROOM_DATA_S.byState.
	public static class BATTLE_ROOM_STATE
	{
		public const byte ONGOING = 0;
		public const byte CLEARED = 1;
		public const byte FAILED = 2;
		public const byte ABORTED = 3;
	}

	// Item make reply result.
	public enum CMD_RESULT : int
	{
		OK = 0,
		USER_ITEM_MAKE_REQ_UNEQUIP = 1,
		USER_ITEM_MAKE_ESSENCE = 2,
	}

	public enum RS : int
	{
		FALSE = 0,
	}

	// UPGRADE_UNIT_REQ_C_TO_S.byType
	public enum SEND_UPGRADE_UNIT : byte
	{
		eUNIT = 0,
		ePET = 1,
	}

	public enum STAGE_LIST : int
	{
		DES_00 = 2000,
	}
}
