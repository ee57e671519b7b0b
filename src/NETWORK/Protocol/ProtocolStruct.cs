/*
 * Declares the fixed byte layouts exchanged between client and server. C_TO_S structs are requests
 * and S_TO_C structs are replies or pushes. Each is marshaled sequentially with Pack = 1, so
 * fields sit back to back in declaration order with no padding, and any reorder, retype or resize
 * shifts every later offset. Strings are fixed-width UTF-16 buffers and arrays are fixed-count
 * blocks, so every struct has one constant size. Requests begin with a CLIENT_PACKET header and a
 * byDID byte, which the bool constructors fill from User.data; the bool argument itself is never
 * read. Most replies begin with an int nResult.
 */
using System;
using System.Runtime.InteropServices;

namespace NETWORK.Protocol
{
	/// <summary>
	/// Common head of every client request: the session key and name the login gave this client.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct CLIENT_PACKET
	{
		/// <summary>
		/// Takes 8 bytes at offset 0, which places szName at offset 8. The whole header is 8 + 28 =
		/// 36 bytes.
		/// </summary>
		public ulong nSessionKey;
		/// <summary>
		/// With CharSet.Unicode, SizeConst counts UTF-16 characters, so this buffer takes 14 × 2 =
		/// 28 bytes. The marshaler truncates longer names to fit the buffer and its terminating
		/// null.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szName;

		/// <summary>
		/// A struct cannot declare its own parameterless constructor here, so a dummy bool selects
		/// this filling path. The values are copied from User.data at the moment of the call, so
		/// later changes to User.data do not reach an already built request.
		/// </summary>
		public CLIENT_PACKET(bool b)
		{
			nSessionKey = User.data.nSessionKey;
			szName = User.data.chName;
		}
	}

	/// <summary>
	/// Size is 36 header + 1 byDID + 28 name = 65 bytes. The constructor leaves szFriendName for
	/// the caller to set.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ACCEPT_FRIEND_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szFriendName;

		public ACCEPT_FRIEND_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 4 + 28 = 32 bytes: the result code followed by the name buffer.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ACCEPT_FRIEND_RES_S_TO_C
	{
		public int nResult;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szFriendName;
	}

	/// <summary>
	/// Size is 12 bytes: two ints followed by four single-byte indexes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ACT_ACTION_RES_S_TO_C
	{
		public int nResult;
		public int nIndunIdx;
		public byte byActorIdx;
		public byte byAniType;
		public byte byTargetIdx;
		public byte bySkillIdx;
	}

	/// <summary>
	/// nResult sits at offset 0, nActSerial at 4 and DmgInfo at 8. byActorIdx follows DmgInfo, so
	/// its offset depends on DMG_INFO's size.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ACT_ATTACK_HIT_RES_S_TO_C
	{
		public int nResult;
		public int nActSerial;
		public DMG_INFO DmgInfo;
		public byte byActorIdx;

		/// <summary>
		/// Only DmgInfo is built, through its own bool constructor. The other fields are left for
		/// the reader to fill.
		/// </summary>
		public ACT_ATTACK_HIT_RES_S_TO_C(bool b)
		{
			DmgInfo = new DMG_INFO(true);
		}
	}

	/// <summary>
	/// Carries only the 4-byte result.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ACT_BOSS_TAKEOFF_RES_S_TO_C
	{
		public int nResult;
	}

	/// <summary>
	/// Size is 4 + 1 + 1 + 2 + 1 + 4 = 13 bytes. The skill index is a 2-byte ushort here, unlike
	/// the byte bySkillIdx used in ACT_ACTION_RES_S_TO_C.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ACT_BUFF_ADD_RES_S_TO_C
	{
		public int nResult;
		public byte byActorIdx;
		public byte byTargetIdx;
		public ushort wSkillIdx;
		public byte bySkillLv;
		/// <summary>
		/// A 4-byte float, sent as raw IEEE bits.
		/// </summary>
		public float fTime;

		/// <summary>
		/// Has an empty body, so calling it yields the same all-zero value as default.
		/// </summary>
		public ACT_BUFF_ADD_RES_S_TO_C(bool b)
		{
		}
	}

	/// <summary>
	/// Size is 37 + 4 + 1 + 2 = 44 bytes. nIndunIdx is an int, matching the one in
	/// ACT_ACTION_RES_S_TO_C.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ACT_BUFF_EFFECT_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public int nIndunIdx;
		public byte byActorIdx;
		public ushort wSkillIdx;

		public ACT_BUFF_EFFECT_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 45 bytes: the same layout as ACT_BUFF_EFFECT_REQ_C_TO_S, with byTargetIdx inserted
	/// before the skill index.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ACT_BUFF_REMOVE_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public int nIndunIdx;
		public byte byActorIdx;
		public byte byTargetIdx;
		public ushort wSkillIdx;

		public ACT_BUFF_REMOVE_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 4 + 1 + 1 + 2 + 1 = 9 bytes, with byExplosion as the last byte.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ACT_BUFF_REMOVE_RES_S_TO_C
	{
		public int nResult;
		public byte byActorIdx;
		public byte byTargetIdx;
		public ushort wSkillIdx;
		public byte byExplosion;

		public ACT_BUFF_REMOVE_RES_S_TO_C(bool b)
		{
		}
	}

	/// <summary>
	/// Size is 37 + 1 + 1 = 39 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ACT_COOLTIME_CHECK_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public byte byActorIdx;
		public byte bySkillIdx;

		public ACT_COOLTIME_CHECK_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// The fixed part before DmgInfo is 4 + 1 + 2 + 1 + 4 = 12 bytes, so DmgInfo starts at offset
	/// 12 and ends the struct.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ACT_SKILL_HIT_RES_S_TO_C
	{
		public int nResult;
		public byte byActorIdx;
		public ushort wSkillIdx;
		public byte bySkillIdx;
		public int nActSerial;
		public DMG_INFO DmgInfo;

		/// <summary>
		/// Builds only DmgInfo. As in ACT_ATTACK_HIT_RES_S_TO_C, the scalar fields keep their
		/// default zeros.
		/// </summary>
		public ACT_SKILL_HIT_RES_S_TO_C(bool b)
		{
			DmgInfo = new DMG_INFO(true);
		}
	}

	/// <summary>
	/// A bare 37-byte request of header plus byDID and nothing else.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ADD_CARDSLOT_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public ADD_CARDSLOT_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 4 + 2 + 4 = 10 bytes. wCount is unsigned 16-bit, so it ranges from 0 to 65535.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ADD_CARDSLOT_RES_S_TO_C
	{
		public int nResult;
		public ushort wCount;
		public int nGem;
	}

	/// <summary>
	/// A 4-byte result followed by one CARD_DATA_S, which has no constructor here.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ADD_CARD_RES_S_TO_C
	{
		public int nResult;
		public CARD_DATA_S Card;
	}

	/// <summary>
	/// Same byte layout as ADD_ITEM_RES_S_TO_C, ADD_MEDAL_RES_S_TO_C, ADD_PIECE_RES_S_TO_C and
	/// ADD_SOUL_STONE_RES_S_TO_C; only the field name differs.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ADD_ESSENCE_RES_S_TO_C
	{
		public int nResult;
		public ITEM_DATA_S Essence;
	}

	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ADD_GIFT_RES_S_TO_C
	{
		public int nResult;
		public GIFT_DATA_S GiftData;
	}

	/// <summary>
	/// A bare 37-byte request, identical in layout to ADD_CARDSLOT_REQ_C_TO_S.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ADD_ITEMSLOT_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public ADD_ITEMSLOT_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Same 10-byte layout as ADD_CARDSLOT_RES_S_TO_C.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ADD_ITEMSLOT_RES_S_TO_C
	{
		public int nResult;
		public ushort wCount;
		public int nGem;
	}

	/// <summary>
	/// Size is 37 + 8 + 1 = 46 bytes, with a 64-bit item serial and a one-byte slot number.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ADD_ITEM_CARDSLOT_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public long ItemSerial;
		public byte byEquipSlot;

		public ADD_ITEM_CARDSLOT_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 4 + 8 + 1 + 4 = 17 bytes. The serial and slot come back in the same order as in the
	/// request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ADD_ITEM_CARDSLOT_RES_S_TO_C
	{
		public int nResult;
		public long ItemSerial;
		public byte byEquipSlot;
		public int nGem;
	}

	/// <summary>
	/// A result code followed by one ITEM_DATA_S.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ADD_ITEM_RES_S_TO_C
	{
		public int nResult;
		public ITEM_DATA_S Item;
	}

	/// <summary>
	/// A result code followed by one ITEM_DATA_S, the same shape as ADD_ITEM_RES_S_TO_C.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ADD_MEDAL_RES_S_TO_C
	{
		public int nResult;
		public ITEM_DATA_S Medal;
	}

	/// <summary>
	/// The same two-field layout as ADD_ITEM_RES_S_TO_C.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ADD_PIECE_RES_S_TO_C
	{
		public int nResult;
		public ITEM_DATA_S Piece;
	}

	/// <summary>
	/// The same two-field layout as ADD_ITEM_RES_S_TO_C.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ADD_SOUL_STONE_RES_S_TO_C
	{
		public int nResult;
		public ITEM_DATA_S SoulStone;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ADD_SOUL_STONE_SLOT_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public ADD_SOUL_STONE_SLOT_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// The same 10-byte layout as the other slot-expansion replies.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ADD_SOUL_STONE_SLOT_RES_S_TO_C
	{
		public int nResult;
		public ushort wCount;
		public int nGem;
	}

	/// <summary>
	/// STAGE_DATA_S is 11 bytes, so the whole reply is 4 + 1 + 11 = 16 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ADD_STAGE_RES_S_TO_C
	{
		public int nResult;
		public byte byType;
		public STAGE_DATA_S Stage;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ADD_UNITSLOT_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public ADD_UNITSLOT_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// The same 10-byte layout as ADD_ITEMSLOT_RES_S_TO_C.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ADD_UNITSLOT_RES_S_TO_C
	{
		public int nResult;
		public ushort wCount;
		public int nGem;
	}

	/// <summary>
	/// byType comes after the embedded UNIT_DATA_S, so its offset moves if UNIT_DATA_S changes
	/// size.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ADD_UNIT_RES_S_TO_C
	{
		public int nResult;
		public UNIT_DATA_S Unit;
		public byte byType;
	}

	/// <summary>
	/// Size is 8 bytes: the result code and the new nAp value.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct AP_UPDATE_RES_S_TO_C
	{
		public int nResult;
		public int nAp;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct AREA_GIFT_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public AREA_GIFT_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// The MarshalAs U1 below makes possibleCheck a single byte, so the reply is 5 bytes. Without
	/// it a bool would marshal as 4 bytes and misalign everything after it.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct AREA_GIFT_RES_S_TO_C
	{
		public int nResult;
		[MarshalAs(UnmanagedType.U1)]
		public bool possibleCheck;
	}

	/// <summary>
	/// Size is 4 + 8 = 12 bytes. tLastTime is a signed 64-bit value.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ARENA_BATTLE_RECORD_ALRAM_RES_S_TO_C
	{
		public int nResult;
		public long tLastTime;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ARENA_BATTLE_RECORD_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public ARENA_BATTLE_RECORD_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Always carries exactly 20 BATTLE_ARENA_RECORD_LIST_DATA slots, and the struct has no field
	/// giving a count.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ARENA_BATTLE_RECORD_RES_S_TO_C
	{
		public int nResult;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public BATTLE_ARENA_RECORD_LIST_DATA[] aRecordData;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ARENA_CLASS_UP_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public ARENA_CLASS_UP_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Carries only the 4-byte result.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ARENA_CLASS_UP_RES_S_TO_C
	{
		public int nResult;
	}

	/// <summary>
	/// Size is 37 + 1 + 1 = 39 bytes, holding two one-byte indexes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ARENA_FIND_MATCH_ITEM_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public byte byEnemyIdx;
		public byte byPartyIdx;

		public ARENA_FIND_MATCH_ITEM_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ARENA_FIND_MATCH_UNIT_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public ARENA_FIND_MATCH_UNIT_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 28 + 1 + 4 + 4 + 4 + 1 + 8 + 47 = 97 bytes. The name comes first and the 47-byte
	/// LEADER_UNIT_DATA_S comes last.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ARENA_RANK_DATA_S
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szUserName;
		public byte byLevel;
		public int nRanking;
		public int nScore;
		public int nJoinNum;
		public byte byArenaClass;
		public long tLastLogin;
		public LEADER_UNIT_DATA_S LeaderUnitData;
	}

	/// <summary>
	/// Carries only the 4-byte result.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ARENA_RANK_INFO_RES_S_TO_C
	{
		public int nResult;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ARENA_RANK_LIST_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public ARENA_RANK_LIST_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Always carries 50 BATTLE_ARENA_RANK_LIST_DATA slots after the result.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ARENA_RANK_LIST_RES_S_TO_C
	{
		public int nResult;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
		public BATTLE_ARENA_RANK_LIST_DATA[] aRankData;
	}

	/// <summary>
	/// Size is 37 + 1 = 38 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ARENA_UPDATE_COUNT_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public byte byType;

		public ARENA_UPDATE_COUNT_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 37 + 28 = 65 bytes. szUserName is a separate field from the sender's own name in
	/// c.szName.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ARENA_USER_INFO_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szUserName;

		public ARENA_USER_INFO_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 38 bytes, with byRefresh as a single byte.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ARENA_USER_RANK_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public byte byRefresh;

		public ARENA_USER_RANK_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 4 + 4 + 4 + 1 = 13 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ARENA_USER_RANK_RES_S_TO_C
	{
		public int nResult;
		public int nRank;
		public int nMaxRank;
		public byte byClass;
	}

	/// <summary>
	/// tLastBattle follows the embedded BATTLE_ARENA_DATA, so its offset depends on that type's
	/// size.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct BATTLE_ARENA_INFO_RES_S_TO_C
	{
		public int nResult;
		public BATTLE_ARENA_DATA ArenaData;
		public long tLastBattle;
	}

	/// <summary>
	/// Carries only the 4-byte result.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct BATTLE_RECORD_ALL_REWARD_RES_S_TO_C
	{
		public int nResult;
	}

	/// <summary>
	/// Size is 37 + 8 + 1 = 46 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct BATTLE_RECORD_REWARD_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public long RoomSerial;
		public byte byAdditionalReward;

		public BATTLE_RECORD_REWARD_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// BRMSG_DATA is 35 bytes, so this reply is 39 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct BATTLE_ROOM_MSG_RES_S_TO_C
	{
		public int nResult;
		public BRMSG_DATA data;

		/// <summary>
		/// An empty body, so data keeps its default values.
		/// </summary>
		public BATTLE_ROOM_MSG_RES_S_TO_C(bool b)
		{
		}
	}

	/// <summary>
	/// Size is 37 + 1 = 38 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct BATTLE_ROOM_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public byte byType;

		public BATTLE_ROOM_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// The 15-slot array sits between wCount and the two trailing bytes. byType and byEnd therefore
	/// come after every slot, whatever wCount holds.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct BATTLE_ROOM_RES_S_TO_C
	{
		public int nResult;
		public ushort wCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
		public BATTLE_ROOM_DATA_S[] aBattleRecord;
		public byte byType;
		public byte byEnd;
	}

	/// <summary>
	/// The array is named aBattleRecord but holds BATTLE_TICKET_DATA, a different element type from
	/// BATTLE_ROOM_RES_S_TO_C.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct BATTLE_ROOM_TICKET_INFO_RES_S_TO_C
	{
		public int nResult;
		public ushort wCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
		public BATTLE_TICKET_DATA[] aBattleRecord;
	}

	/// <summary>
	/// byOwner is the last byte, after the embedded BATTLE_ROOM_DATA_S.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct BATTLE_ROOM_UPDATE_RES_S_TO_C
	{
		public int nResult;
		public BATTLE_ROOM_DATA_S RoomData;
		public byte byOwner;
	}

	/// <summary>
	/// A bare 37-byte request, although its name lacks the REQ suffix.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct BATTLE_SPEED_INFO_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public BATTLE_SPEED_INFO_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 1 + 2 + 28 + 4 = 35 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct BRMSG_DATA
	{
		public byte byType;
		public ushort wUnitIdx;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szName;
		public int nDmg;
	}

	/// <summary>
	/// Size is 1 + 28 + 1 + 2 = 32 bytes. Unlike most replies it has no nResult.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct BROADCASTING_MSG_S_TO_C
	{
		public byte byUserRankClass;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szSendId;
		public byte byType;
		public ushort wIdx;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct BUY_GP_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public BUY_GP_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 4 + 4 + 4 = 12 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct BUY_GP_RES_S_TO_C
	{
		public int nResult;
		public int nGp;
		public int nGem;
	}

	/// <summary>
	/// Size is 37 + 2 = 39 bytes, with the same fields as BUY_UNIT_REQ_C_TO_S.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct BUY_UNIT_CAN_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public ushort wIdx;

		public BUY_UNIT_CAN_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Carries only the 4-byte result.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct BUY_UNIT_CAN_RES_S_TO_C
	{
		public int nResult;
	}

	/// <summary>
	/// Size is 39 bytes, the same layout as BUY_UNIT_CAN_REQ_C_TO_S.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct BUY_UNIT_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public ushort wIdx;

		public BUY_UNIT_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 8 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct BUY_UNIT_RES_S_TO_C
	{
		public int nResult;
		public int nHCoin;
	}

	/// <summary>
	/// Size is 37 + 2 = 39 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct CHANGE_CHANNEL_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public ushort wNewChannel;

		public CHANGE_CHANNEL_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Only 3 bytes, with the channel first and a one-byte result last rather than a leading int
	/// nResult.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct CHANGE_CHANNEL_RES_S_TO_C
	{
		public ushort wNewChannel;
		public byte byResult;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct CHAT_CONNECT_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public CHAT_CONNECT_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct CHAT_GUILD_CONNECT_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public CHAT_GUILD_CONNECT_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// A single byte.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct CHAT_GUILD_CONNECT_RES_S_TO_C
	{
		public byte byResult;
	}

	/// <summary>
	/// nChannel is a 64-bit long, so the request is 37 + 8 = 45 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct CHAT_GUILD_DISCONNECT_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public long nChannel;

		public CHAT_GUILD_DISCONNECT_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// A single byte.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct CHAT_GUILD_DISCONNECT_RES_S_TO_C
	{
		public byte byResult;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct CHECK_SUBSCRIBE_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public CHECK_SUBSCRIBE_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 4 + 5 = 9 bytes, one byte for each product field.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct CHECK_SUBSCRIBE_RES_S_TO_C
	{
		public int nResult;
		public byte byFirstProduct;
		public byte bySecendProduct;
		public byte byThirdProduct;
		public byte byFourthProduct;
		public byte byFifthProduct;
	}

	/// <summary>
	/// Carries only a 4-byte nResult.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct CLOSE_SOCKET_NOTICE_S_TO_C
	{
		public int nResult;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct CONNECTREWARD_TAKE_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public CONNECTREWARD_TAKE_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 4 + 8 + 4 + 20 + 4 = 40 bytes. szRewardCode holds 10 UTF-16 characters in 20 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct CONNECTREWARD_TAKE_RES_S_TO_C
	{
		public int nResult;
		public long tLastConnectRewardTime;
		public int nCoinnectRewardCnt;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
		public string szRewardCode;
		public int nRewardCnt;
	}

	/// <summary>
	/// A 3-byte layout of a ushort followed by a result byte, the same shape as
	/// CHANGE_CHANNEL_RES_S_TO_C.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct CONNECT_RES_S_TO_C
	{
		public ushort wChannel;
		public byte byResult;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct CONTINUE_STAGE_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public CONTINUE_STAGE_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 8 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct CONTINUE_STAGE_RES_S_TO_C
	{
		public int nResult;
		public int nGem;
	}

	/// <summary>
	/// byCnt comes before a fixed block of 41 BATTLE_RECORD_INFO_S. All 41 slots are always
	/// present.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct CREATE_BATTLE_ROOM_RES_S_TO_C
	{
		public int nResult;
		public BATTLE_ROOM_DATA_S RoomData;
		public byte byCnt;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 41)]
		public BATTLE_RECORD_INFO_S[] aBattleRecord;
	}

	/// <summary>
	/// Size is 37 + 4 = 41 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct DEFEATGUIDE_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public int nDefeatType;

		public DEFEATGUIDE_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Always carries 3 REWARD_S entries after the result.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct DEFEATGUIDE_RES_S_TO_C
	{
		public int nResult;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public REWARD_S[] aGacha;
	}

	/// <summary>
	/// Size is 37 + 28 = 65 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct DELETE_FRIEND_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szFriendName;

		public DELETE_FRIEND_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 32 bytes, echoing the name from the request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct DELETE_FRIEND_RES_S_TO_C
	{
		public int nResult;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szFriendName;
	}

	/// <summary>
	/// tTime is a 64-bit value, so the request is 45 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct DELETE_NOTE_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public long tTime;

		public DELETE_NOTE_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 4 + 8 = 12 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct DELETE_NOTE_RES_S_TO_C
	{
		public int nResult;
		public long time;
	}

	/// <summary>
	/// A result code followed by one ENDLESS_DUNGEON_DATA_S.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ENDLESS_DUNGEON_INFO_RES_S_TO_C
	{
		public int nResult;
		public ENDLESS_DUNGEON_DATA_S EndlessDungeonData;
	}

	/// <summary>
	/// Size is 28 + 1 + 4 + 8 + 4 + 4 + 1 + 1 + 47 = 98 bytes. nTime is 64-bit here.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ENDLESS_DUNGEON_RANK_DATA_S
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szUserName;
		public byte byLevel;
		public int nRanking;
		public long nTime;
		public int nFloor;
		public int nJoinNum;
		public byte byKingdom;
		public byte byArenaClass;
		public LEADER_UNIT_DATA_S LeaderUnitData;
	}

	/// <summary>
	/// Size is 38 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ENDLESS_DUNGEON_RANK_INFO_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public byte byRankType;

		public ENDLESS_DUNGEON_RANK_INFO_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 37 + 8 = 45 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ENTER_BATTLE_ROOM_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public long RoomSerial;

		public ENTER_BATTLE_ROOM_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// nTime here is a 4-byte int, narrower than the 8-byte nTime in ENDLESS_DUNGEON_RANK_DATA_S,
	/// so the request is 41 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ENTER_NEXT_FLOOR_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public int nTime;

		public ENTER_NEXT_FLOOR_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Carries only the 4-byte result.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ENTER_WANTED_RES_S_TO_C
	{
		public int nResult;
	}

	/// <summary>
	/// Size is 37 + 8 + 8 + 1 = 54 bytes, with the item serial before the card serial.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct EQUIP_CARD_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public long ItemSerial;
		public long CardSerial;
		public byte byEquipSlot;

		public EQUIP_CARD_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 4 + 8 + 1 + 8 = 21 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct EQUIP_CARD_RES_S_TO_C
	{
		public int nResult;
		public long ItemSerial;
		public byte byEquipSlot;
		public long EquipCardSerial;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ESSENCEINVEN_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public ESSENCEINVEN_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// wCnt is followed by a fixed block of 15 ITEM_DATA_S, and every slot is present whatever wCnt
	/// says.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ESSENCEINVEN_RES_S_TO_C
	{
		public int nResult;
		public ushort wCnt;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
		public ITEM_DATA_S[] aEssence;
	}

	/// <summary>
	/// aMatItem is 5 ITEM_S_S of 10 bytes each, 50 bytes in total, placed between the embedded unit
	/// and the final 8-byte MatUnit.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct EVOLUTION_UNIT_RES_S_TO_C
	{
		public int nResult;
		public int nMoney;
		public byte byType;
		public UNIT_DATA_S EvoUnit;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public ITEM_S_S[] aMatItem;
		public long MatUnit;
	}

	/// <summary>
	/// Size is 37 + 2 = 39 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct EXPLORER_INFO_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public ushort wStageIdx;

		public EXPLORER_INFO_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Carries only the 4-byte result.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct EXPLORER_INFO_RES_S_TO_C
	{
		public int nResult;
	}

	/// <summary>
	/// Size is 4 + 28 + 8 = 40 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct EXPLORE_WITH_FRIEND_RES_S_TO_C
	{
		public int nResult;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szFriendName;
		public long date;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct FIND_EXPLORER_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public FIND_EXPLORER_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Holds 10 ARENA_RANK_DATA_S of 97 bytes each, so the reply is 4 + 970 = 974 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct FIND_EXPLORER_RES_S_TO_C
	{
		public int nResult;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public ARENA_RANK_DATA_S[] aExplorerData;
	}

	/// <summary>
	/// Size is 65 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct FIND_FRIEND_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szFriendName;

		public FIND_FRIEND_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// A result code followed by one FRIEND_DATA_S.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct FIND_FRIEND_RES_S_TO_C
	{
		public int nResult;
		public FRIEND_DATA_S data;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct FRIENDINFO_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public FRIENDINFO_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// byEnd comes before wCnt here, the opposite of BATTLE_ROOM_RES_S_TO_C, where the end flag
	/// trails the array.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct FRIENDINFO_RES_S_TO_C
	{
		public int nResult;
		public byte byEnd;
		public ushort wCnt;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
		public FRIEND_DATA_S[] aFriendData;
	}

	/// <summary>
	/// The fixed part before leaderUnitData is 28 + 1 + 8 + 1 + 8 + 8 = 54 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct FRIEND_DATA_S
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szFriendName;
		public byte byLevel;
		public long tLastLogin;
		public byte byFlag;
		public long tHCoin;
		public long tExplore;
		public UNIT_DATA_S leaderUnitData;
	}

	/// <summary>
	/// 50 slots of 98 bytes each give 4 + 2 + 4900 = 4906 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct FRIEND_ENDLESS_DUNGEON_RANK_INFO_RES_S_TO_C
	{
		public int nResult;
		public ushort wCnt;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
		public ENDLESS_DUNGEON_RANK_DATA_S[] aRankData;
	}

	/// <summary>
	/// Size is 65 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct FRIEND_ITEM_SET_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szFriendName;

		public FRIEND_ITEM_SET_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// 50 slots of 90 bytes each plus the header and tail give 4 + 2 + 4500 + 1 = 4507 bytes.
	/// byRankType follows the array.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct FRIEND_RAID_RANK_INFO_RES_S_TO_C
	{
		public int nResult;
		public ushort wCnt;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
		public RAID_RANK_DATA_S[] aRankData;
		public byte byRankType;
	}

	/// <summary>
	/// Size is 37 + 4 = 41 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GAME_VERSION_CHECK_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public int nVersionCode;

		public GAME_VERSION_CHECK_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Carries only the 4-byte result.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GAME_VERSION_CHECK_RES_S_TO_C
	{
		public int nResult;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GIFTINFO_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public GIFTINFO_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Same byEnd, count, 15-slot pattern as FRIENDINFO_RES_S_TO_C.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GIFTINFO_RES_S_TO_C
	{
		public int nResult;
		public byte byEnd;
		public ushort wCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
		public GIFT_DATA_S[] aGift;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GOLDTREE_TAKE_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public GOLDTREE_TAKE_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 4 + 4 + 8 + 4 = 20 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GOLDTREE_TAKE_RES_S_TO_C
	{
		public int nResult;
		public int nMoney;
		public long tCurServerTime;
		public int nTotalMoney;
	}

	/// <summary>
	/// Carries only the 4-byte result.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GOOGLEPLAY_DATA_RES_S_TO_C
	{
		public int nResult;
	}

	/// <summary>
	/// Size is 1 + 4 + 1 + 40 = 46 bytes, with szQuestPID holding 20 UTF-16 characters.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GOOGLEPLAY_DATA_S
	{
		public byte byType;
		public int nTotalCount;
		public byte bySendState;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
		public string szQuestPID;
	}

	/// <summary>
	/// Carries only the 4-byte result.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GOOGLEPLAY_QUEST_DATA_RES_S_TO_C
	{
		public int nResult;
	}

	/// <summary>
	/// Size is 8 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GP_UPDATE_RES_S_TO_C
	{
		public int nResult;
		public int nGp;
	}

	/// <summary>
	/// A result code followed by one GUILD_MEMBER_DATA_S.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_ACCEPT_RES_S_TO_C
	{
		public int nResult;
		public GUILD_MEMBER_DATA_S MemberData;
	}

	/// <summary>
	/// Guild names use 16-character buffers of 32 bytes, wider than the 14-character user names, so
	/// the request is 37 + 32 = 69 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_ASK_LIST_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
		public string szGuildName;

		public GUILD_ASK_LIST_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 69 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_ATTEND_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
		public string szGuildName;

		public GUILD_ATTEND_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Carries only the 4-byte result.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_ATTEND_RES_S_TO_C
	{
		public int nResult;
	}

	/// <summary>
	/// Size is 69 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_ATTEND_REWARD_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
		public string szGuildName;

		public GUILD_ATTEND_REWARD_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 6 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_ATTEND_REWARD_RES_S_TO_C
	{
		public int nResult;
		public ushort wAttendNum;
	}

	/// <summary>
	/// Size is 28 + 1 + 8 = 37 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_BATTLE_ROOM_USER_DATA_S
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szUser;
		public byte byFlag;
		public long tBattleTime;

		/// <summary>
		/// An empty body, so every field stays at its default.
		/// </summary>
		public GUILD_BATTLE_ROOM_USER_DATA_S(bool b)
		{
		}
	}

	/// <summary>
	/// Size is 6 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_CONTRIBUTE_RES_S_TO_C
	{
		public int nResult;
		public byte byContributeNum;
		public byte byContributeGrade;
	}

	/// <summary>
	/// Size is 69 bytes, the same layout as GUILD_FIND_REQ_C_TO_S.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_FIND_INFO_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
		public string szGuildName;

		public GUILD_FIND_INFO_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 69 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_FIND_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
		public string szGuildName;

		public GUILD_FIND_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 4 + 4 + 28 = 36 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_GRADE_CHANGE_RES_S_TO_C
	{
		public int nResult;
		public int nTargetGrade;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szTargetName;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_INIT_REMAIN_RAID_CNT_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public GUILD_INIT_REMAIN_RAID_CNT_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 4 + 1 + 4 = 9 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_INIT_REMAIN_RAID_CNT_RES_S_TO_C
	{
		public int nResult;
		public byte byRaidCnt;
		public int nGem;
	}

	/// <summary>
	/// szIntroduce holds 31 UTF-16 characters in 62 bytes, so the reply is 66 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_INTRODUCE_CHANGE_RES_S_TO_C
	{
		public int nResult;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
		public string szIntroduce;
	}

	/// <summary>
	/// Size is 69 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_JOIN_CANCLE_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
		public string szGuildName;

		public GUILD_JOIN_CANCLE_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Carries only the 4-byte result.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_JOIN_CANCLE_RES_S_TO_C
	{
		public int nResult;
	}

	/// <summary>
	/// Size is 4 + 32 + 8 = 44 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_JOIN_RES_S_TO_C
	{
		public int nResult;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
		public string szGuildName;
		public long tJoinTime;
	}

	/// <summary>
	/// Size is 4 + 4 + 8 + 1 = 17 bytes. nExp is 64-bit.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_LV_UP_RES_S_TO_C
	{
		public int nResult;
		public int nLv;
		public long nExp;
		public byte bySkillPoint;
	}

	/// <summary>
	/// Size is 32 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_MEMBER_KICK_RES_S_TO_C
	{
		public int nResult;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szTargetName;
	}

	/// <summary>
	/// Same 66-byte layout as GUILD_INTRODUCE_CHANGE_RES_S_TO_C.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_NOTICE_CHANGE_RES_S_TO_C
	{
		public int nResult;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
		public string szNotice;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_RAID_ENTER_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public GUILD_RAID_ENTER_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 12 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_RAID_ENTER_RES_S_TO_C
	{
		public int nResult;
		public long tTime;
	}

	/// <summary>
	/// Size is 16 bytes, made of four ints.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_RAID_POINT_UPDATE_RES_S_TO_C
	{
		public int nResult;
		public int nGuildRaidPoint;
		public int nMemberRaidPoint;
		public int nMemberTopRaidPoint;
	}

	/// <summary>
	/// Size is 69 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_RAID_RANK_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
		public string szGuildName;

		public GUILD_RAID_RANK_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// myRankData comes first, followed by a fixed block of 10 entries of the same type.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_RAID_RANK_RES_S_TO_C
	{
		public int nResult;
		public GUILD_RANK_DATA_S myRankData;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public GUILD_RANK_DATA_S[] aRankData;
	}

	/// <summary>
	/// Size is 69 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_RAID_REWARD_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
		public string szGuildName;

		public GUILD_RAID_REWARD_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Carries only the 4-byte result.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_RAID_REWARD_RES_S_TO_C
	{
		public int nResult;
	}

	/// <summary>
	/// Size is 69 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_RANK_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
		public string szGuildName;

		public GUILD_RANK_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 32 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_REFUSAL_RES_S_TO_C
	{
		public int nResult;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szTargetName;
	}

	/// <summary>
	/// Size is 12 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_SECEDE_RES_S_TO_C
	{
		public int nResult;
		public long nSecedeTime;
	}

	/// <summary>
	/// A result code followed by one GUILD_DATA_S.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_SERVER_NOTICE_RES_S_TO_C
	{
		public int nResult;
		public GUILD_DATA_S GuildData;
	}

	/// <summary>
	/// Size is 69 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_SKILL_RESET_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
		public string szGuildName;

		public GUILD_SKILL_RESET_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 4 + 8 + 1 = 13 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_SKILL_RESET_RES_S_TO_C
	{
		public int nResult;
		public long nPoint;
		public byte bySkillPoint;
	}

	/// <summary>
	/// Size is 5 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_STATE_CHANGE_RES_S_TO_C
	{
		public int nResult;
		public byte byType;
	}

	/// <summary>
	/// Size is 4 + 8 + 8 = 20 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_UPDATE_EXP_POINT_RES_S_TO_C
	{
		public int nResult;
		public long nGExp;
		public long nGPoint;
	}

	/// <summary>
	/// Size is 8 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_UPDATE_REPUTE_RES_S_TO_C
	{
		public int nResult;
		public int nGRepute;
	}

	/// <summary>
	/// Two GUILD_BATTLE_ROOM_DATA_S of the same type, told apart only by their order.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_WAR_BATTLEROOM_RES_S_TO_C
	{
		public int nResult;
		public GUILD_BATTLE_ROOM_DATA_S MyBattleRoom;
		public GUILD_BATTLE_ROOM_DATA_S WarBattleRoom;
	}

	/// <summary>
	/// Carries only the 4-byte result.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_WAR_ENEMY_CHECK_RES_S_TO_C
	{
		public int nResult;
	}

	/// <summary>
	/// Size is 12 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_WAR_MATCHING_RES_S_TO_C
	{
		public int nResult;
		public long tWarTime;
	}

	/// <summary>
	/// Size is 38 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_WAR_MATCH_ITEM_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public byte byPartyIdx;

		public GUILD_WAR_MATCH_ITEM_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 65 bytes. szName here is its own field, separate from c.szName in the header.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_WAR_MATCH_PARTY_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szName;

		public GUILD_WAR_MATCH_PARTY_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 69 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_WAR_REWARD_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
		public string szGuildName;

		public GUILD_WAR_REWARD_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Always carries 6 REWARD_S slots.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_WAR_REWARD_RES_S_TO_C
	{
		public int nResult;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public REWARD_S[] aGacha;
	}

	/// <summary>
	/// Size is 65 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct HCOIN_TO_FRIEND_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szFriendName;

		public HCOIN_TO_FRIEND_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 4 + 28 + 8 = 40 bytes, the same as EXPLORE_WITH_FRIEND_RES_S_TO_C.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct HCOIN_TO_FRIEND_RES_S_TO_C
	{
		public int nResult;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szFriendName;
		public long date;
	}

	/// <summary>
	/// Size is 41 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct INCREASE_BATTLE_ARENA_SCORE_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public int nArenaScore;

		public INCREASE_BATTLE_ARENA_SCORE_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Carries only the 4-byte result.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct INCREASE_BATTLE_ARENA_SCORE_RES_S_TO_C
	{
		public int nResult;
	}

	/// <summary>
	/// Carries only the 4-byte result.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct INDUN_ENTER_RES_S_TO_C
	{
		public int nResult;
	}

	/// <summary>
	/// The nested RESULT enum is a type, not a field, so it adds no bytes. Its members number 0 and
	/// 1 by default, and nResult holds them as a 4-byte int.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct INDUN_ENTER_WAIT_RES_S_TO_C
	{
		public enum RESULT
		{
			SUCCESS,
			FAIL,
		}

		public int nResult;
		public int nInDunIdx;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public RAID_MEMBER_DATA_S[] aMember;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct INDUN_LEAVE_DUNGEON_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public INDUN_LEAVE_DUNGEON_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Carries only the 4-byte result.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct INDUN_LEAVE_DUNGEON_RES_S_TO_C
	{
		public int nResult;
	}

	/// <summary>
	/// The nested enum adds no bytes, so the size is 4 + 28 = 32 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct INDUN_MASTER_INFO_RES_S_TO_C
	{
		public enum RESULT
		{
			SUCCESS,
			FAIL,
		}

		public int nResult;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szMasterName;
	}

	/// <summary>
	/// Size is 41 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct INDUN_READY_COMPLETE_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public int nInDunIdx;

		public INDUN_READY_COMPLETE_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Carries only the 4-byte result.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct INDUN_READY_COMPLETE_RES_S_TO_C
	{
		public int nResult;
	}

	/// <summary>
	/// Carries only the 4-byte result.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct INDUN_START_BATTLE_RES_S_TO_C
	{
		public int nResult;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct INDUN_UPDATE_COUNT_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public INDUN_UPDATE_COUNT_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 9 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct INDUN_UPDATE_COUNT_RES_S_TO_C
	{
		public int nResult;
		public byte byRealRaidCnt;
		public int nGem;
	}

	/// <summary>
	/// A result code followed by one NOTE_DATA_S.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct INSERT_NOTE_RES_S_TO_C
	{
		public int nResult;
		public NOTE_DATA_S data;
	}

	/// <summary>
	/// Size is 65 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct INVITE_FRIEND_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szFriendName;

		public INVITE_FRIEND_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Same shape as FIND_FRIEND_RES_S_TO_C.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct INVITE_FRIEND_RES_S_TO_C
	{
		public int nResult;
		public FRIEND_DATA_S data;
	}

	/// <summary>
	/// Size is 37 + 8 + 1 + 8 = 54 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ITEM_DISMANTLE_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public long UnitSerial;
		public byte byEquipSlot;
		public long SourceSerial;

		public ITEM_DISMANTLE_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// RemoveItem, UnitSerial and byEquipSlot follow the embedded ITEM_DATA_S, so their offsets
	/// depend on its size.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ITEM_DISMANTLE_RES_S_TO_C
	{
		public int nResult;
		public ITEM_DATA_S ResultItem;
		public long RemoveItem;
		public long UnitSerial;
		public byte byEquipSlot;
	}

	/// <summary>
	/// Size is 37 + 8 + 8 + 1 = 54 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ITEM_RESET_OPTION_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public long ItemSerial;
		public long TicketSerial;
		public byte byUseFlag;

		public ITEM_RESET_OPTION_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// nMoney comes after the embedded ITEM_DATA_S.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ITEM_RESET_OPTION_RES_S_TO_C
	{
		public int nResult;
		public ITEM_DATA_S ItemData;
		public int nMoney;
	}

	/// <summary>
	/// Size is 2 + 8 = 10 bytes, with the count before the serial. MEDAL_S_S uses the opposite
	/// order and a 4-byte count.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ITEM_S_S
	{
		public ushort wCnt;
		public long Serial;

		/// <summary>
		/// An empty body, so calling it is equivalent to default.
		/// </summary>
		public ITEM_S_S(bool b)
		{
		}
	}

	/// <summary>
	/// Size is 45 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ITEM_USE_RANDOMBOX_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public long ItemSerial;

		public ITEM_USE_RANDOMBOX_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// 6 REWARD_S slots come first, followed by the 10-byte randomBox entry.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ITEM_USE_RANDOMBOX_RES_S_TO_C
	{
		public int nResult;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public REWARD_S[] aReward;
		public ITEM_S_S randomBox;
	}

	/// <summary>
	/// Size is 37 + 8 + 4 = 49 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ITEM_USE_SELECTMBOX_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public long ItemSerial;
		public int nNum;

		public ITEM_USE_SELECTMBOX_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 45 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ITEM_USE_VIPEXP_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public long ItemSerial;

		public ITEM_USE_VIPEXP_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 12 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ITEM_USE_VIPEXP_RES_S_TO_C
	{
		public int nResult;
		public long ItemSerial;
	}

	/// <summary>
	/// Size is 1 + 1 + 1 + 4 + 4 + 4 + 1 = 16 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct KINGDOM_WAR_AREA_DATA_S
	{
		public byte byAreaIndex;
		public byte byType;
		public byte byState;
		public int nCarnavanScore;
		public int nSerdinScore;
		public int nGuardianHP;
		public byte byGuardianActive;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct KINGDOM_WAR_AREA_INFO_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public KINGDOM_WAR_AREA_INFO_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// 7 areas of 16 bytes each give 4 + 112 = 116 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct KINGDOM_WAR_AREA_INFO_RES_S_TO_C
	{
		public int nResult;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
		public KINGDOM_WAR_AREA_DATA_S[] aAreaData;
	}

	/// <summary>
	/// Size is 8 + 4 + 4 + 4 + 28 = 48 bytes. The name comes last here, unlike the rank structs,
	/// where it leads.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct KINGDOM_WAR_DATA_S
	{
		public long nSerial;
		public int nRanking;
		public int nScore;
		public int nJoinNum;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szUserName;
	}

	/// <summary>
	/// Size is 4 + 48 = 52 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct KINGDOM_WAR_INFO_RES_S_TO_C
	{
		public int nResult;
		public KINGDOM_WAR_DATA_S KingdomWarData;
	}

	/// <summary>
	/// Size is 28 + 1 + 4 + 4 + 4 + 1 + 47 = 89 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct KINGDOM_WAR_RANK_DATA_S
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szUserName;
		public byte byLevel;
		public int nRanking;
		public int nScore;
		public int nJoinNum;
		public byte byArenaClass;
		public LEADER_UNIT_DATA_S LeaderUnitData;
	}

	/// <summary>
	/// Size is 38 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct KINGDOM_WAR_RANK_INFO_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public byte byRankType;

		public KINGDOM_WAR_RANK_INFO_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// byRankType comes before the 10 slots here but after them in TOTAL_RAID_RANK_INFO_RES_S_TO_C.
	/// Size is 4 + 1 + 890 = 895 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct KINGDOM_WAR_RANK_INFO_RES_S_TO_C
	{
		public int nResult;
		public byte byRankType;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public KINGDOM_WAR_RANK_DATA_S[] aRankData;
	}

	/// <summary>
	/// A bare 37-byte request, although its name has no REQ suffix.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct LABYRINTH_DUNGEON_DATA_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public LABYRINTH_DUNGEON_DATA_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Just 5 ushorts, 10 bytes in total, with no result code.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct LABYRINTH_DUNGEON_DATA_S_TO_C
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public ushort[] nDungeonClearData;
	}

	/// <summary>
	/// Size is 2 + 8 + 1 + 1 + 1 + 2 + 32 = 47 bytes. Equip is always 4 longs.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct LEADER_UNIT_DATA_S
	{
		public ushort wIdx;
		public long Serial;
		public byte byLevel;
		public byte byEnchant;
		public byte byUpgrade;
		public ushort wMedalLevel;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public long[] Equip;
	}

	/// <summary>
	/// Size is 45 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct LEADER_UNIT_UPDATE_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public long nLeaderUnitSerial;

		public LEADER_UNIT_UPDATE_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 12 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct LEADER_UNIT_UPDATE_RES_S_TO_C
	{
		public int nResult;
		public long nLeaderUnitSerial;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct LEAVE_BATTLE_ARENA_QUEUE_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public LEAVE_BATTLE_ARENA_QUEUE_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 37 + 2 + 2 + 8 = 49 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct LEAVE_STAGE_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public ushort wStageIdx;
		public ushort wLeaveType;
		public long RoomSerial;

		public LEAVE_STAGE_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 16 bytes, echoing the request's three fields after the result.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct LEAVE_STAGE_RES_S_TO_C
	{
		public int nResult;
		public ushort wStageIdx;
		public ushort wLeaveType;
		public long RoomSerial;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct LIVE_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public LIVE_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// A single int with no result code.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct MAINTENANCE_NOTICE_S_TO_C
	{
		public int nMin;
	}

	/// <summary>
	/// Size is 4 + 10 + 2 = 16 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct MAKE_PIECE_RES_S_TO_C
	{
		public int nResult;
		public ITEM_S_S Item;
		public ushort wIdx;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct MEDALINVEN_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public MEDALINVEN_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Same count plus 15-slot pattern as ESSENCEINVEN_RES_S_TO_C.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct MEDALINVEN_RES_S_TO_C
	{
		public int nResult;
		public ushort wCnt;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
		public ITEM_DATA_S[] aMedal;
	}

	/// <summary>
	/// Size is 8 + 4 = 12 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct MEDAL_S_S
	{
		public long Serial;
		public int nCnt;

		/// <summary>
		/// An empty body, so every field stays zero.
		/// </summary>
		public MEDAL_S_S(bool b)
		{
		}
	}

	/// <summary>
	/// szMessage holds 65 UTF-16 characters, 130 bytes in total.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct MESSAGE_NOTICE_S_TO_C
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
		public string szMessage;
	}

	/// <summary>
	/// Size is 1 + 2 + 4 + 4 + 1 = 12 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct MOB_GEN_INFO_S
	{
		public byte m_byLv;
		public ushort m_wIdx;
		public int m_nHp;
		public int m_nHp_Max;
		public byte m_byLeader;

		/// <summary>
		/// An empty body, so calling it gives the same zero value as default.
		/// </summary>
		public MOB_GEN_INFO_S(bool b)
		{
		}
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct NOTEINFO_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public NOTEINFO_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Same end flag, count, 15-slot layout as GIFTINFO_RES_S_TO_C.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct NOTEINFO_RES_S_TO_C
	{
		public int nResult;
		public byte byEnd;
		public ushort wCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
		public NOTE_DATA_S[] aNote;
	}

	/// <summary>
	/// Carries only the 4-byte result.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct PAY_RES_S_TO_C
	{
		public int nResult;
	}

	/// <summary>
	/// Size is 38 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct PIECEINVEN_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public byte byStep;

		public PIECEINVEN_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct QUESTINFO_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public QUESTINFO_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// The array length comes from (int)eQuest.CNT, so changing that enum changes this packet's
	/// size.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct QUESTINFO_RES_S_TO_C
	{
		public int nResult;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)eQuest.CNT)]
		public QUEST_DATA_S[] aQuest;
	}

	/// <summary>
	/// Size is 1 + 1 + 4 + 1 + 1 + 8 + 1 = 17 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct QUEST_DATA_S
	{
		public byte byType;
		public byte byStep;
		public int nGoalCnt;
		public byte byState;
		public byte byChapter;
		public long tClearTime;
		public byte byRepeatCnt;
	}

	/// <summary>
	/// Size is 38 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct QUEST_REWARD_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public byte byQuestType;

		public QUEST_REWARD_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// A 17-byte quest entry followed by 6 REWARD_S slots.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct QUEST_REWARD_RES_S_TO_C
	{
		public int nResult;
		public QUEST_DATA_S quest;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public REWARD_S[] aGacha;
	}

	/// <summary>
	/// Size is 39 bytes, although its name has no REQ suffix.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct QUEST_UPDATE_CHAPTER_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public byte byQuestType;
		public byte byChapter;

		public QUEST_UPDATE_CHAPTER_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Only 2 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct QUEST_UPDATE_CHAPTER_S_TO_C
	{
		public byte byQuestType;
		public byte byChapter;
	}

	/// <summary>
	/// Sized by QUEST.COUNT rather than the eQuest.CNT used in QUESTINFO_RES_S_TO_C. Each must
	/// match its own sender.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct QUEST_UPDATE_RES_S_TO_C
	{
		public int nResult;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = QUEST.COUNT)]
		public QUEST_DATA_S[] aQuest;
	}

	/// <summary>
	/// Size is 37 + 2 + 4 = 43 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct QUICKBATTLE_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public ushort wStageIdx;
		public int nTicketCost;

		public QUICKBATTLE_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// The fixed part before RaidData is 4 + 1 + 6×4 + 1 = 30 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct RAID_INFO_RES_S_TO_C
	{
		public int nResult;
		public byte byActive;
		public int Start_Daily;
		public int Start_Hour;
		public int Start_Min;
		public int End_Daily;
		public int End_Hour;
		public int End_Min;
		public byte byType;
		public RAID_DATA_S RaidData;
	}

	/// <summary>
	/// The fixed part before unit is 1 + 1 + 1 + 28 + 1 + 4 = 36 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct RAID_MEMBER_DATA_S
	{
		public byte byMaster;
		public byte byMvp;
		public byte byAI;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szName;
		public byte byLevel;
		public int nRank;
		public UNIT_DATA_S unit;
		public UNIT_ITEM_DATA_S equip;
	}

	/// <summary>
	/// Size is 28 + 1 + 4 + 4 + 4 + 1 + 1 + 47 = 90 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct RAID_RANK_DATA_S
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szUserName;
		public byte byLevel;
		public int nRanking;
		public int nScore;
		public int nJoinNum;
		public byte byKingdom;
		public byte byArenaClass;
		public LEADER_UNIT_DATA_S LeaderUnitData;
	}

	/// <summary>
	/// Size is 38 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct RAID_RANK_INFO_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public byte byRankType;

		public RAID_RANK_INFO_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 5 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct RECEIPT_RES_S_TO_C
	{
		public int nResult;
		public byte byRecvIdx;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct RECEIVE_ALL_GIFTS_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public RECEIVE_ALL_GIFTS_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct RECEIVE_BATTLE_ARENA_REWARD_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public RECEIVE_BATTLE_ARENA_REWARD_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Always carries 3 REWARD_S slots.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct RECEIVE_BATTLE_ARENA_REWARD_RES_S_TO_C
	{
		public int nResult;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public REWARD_S[] aGacha;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct RECEIVE_ENDLESS_DUNGEON_REWARD_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public RECEIVE_ENDLESS_DUNGEON_REWARD_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// The same layout as RECEIVE_BATTLE_ARENA_REWARD_RES_S_TO_C.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct RECEIVE_ENDLESS_DUNGEON_REWARD_RES_S_TO_C
	{
		public int nResult;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public REWARD_S[] aGacha;
	}

	/// <summary>
	/// Size is 37 + 8 + 4 + 1 = 50 bytes, with byDummy last.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct RECEIVE_GIFT_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public long Serial;
		public int nNum;
		public byte byDummy;

		public RECEIVE_GIFT_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// byDummy sits before Serial here but after it in the request. Size is 13 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct RECEIVE_GIFT_RES_S_TO_C
	{
		public int nResult;
		public byte byDummy;
		public long Serial;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct RECEIVE_KINGDOM_WAR_REWARD_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public RECEIVE_KINGDOM_WAR_REWARD_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Carries only the 4-byte result.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct RECEIVE_KINGDOM_WAR_REWARD_RES_S_TO_C
	{
		public int nResult;
	}

	/// <summary>
	/// Size is 38 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct RECEIVE_RAID_REWARD_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public byte byType;

		public RECEIVE_RAID_REWARD_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Always carries 3 REWARD_S slots.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct RECEIVE_RAID_REWARD_RES_S_TO_C
	{
		public int nResult;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public REWARD_S[] aGacha;
	}

	/// <summary>
	/// Size is 38 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct RECEIVE_SUMMON_REWARD_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public byte bySelectHeroIndex;

		public RECEIVE_SUMMON_REWARD_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// A single REWARD_S, not an array.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct RECEIVE_SUMMON_REWARD_RES_S_TO_C
	{
		public int nResult;
		public REWARD_S Gacha;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct RECONNECT_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public RECONNECT_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct REFRESH_GIFT_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public REFRESH_GIFT_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 4 + 4 + 20 = 28 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct REFRESH_STORE_BUY_RES_S_TO_C
	{
		public int nResult;
		public int nStoreIdx;
		public REFRESH_STORE_S refreshStore;
	}

	/// <summary>
	/// Five 20-byte entries and 5 bytes give 4 + 100 + 5 = 109 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct REFRESH_STORE_GACHA_RES_S_TO_C
	{
		public int nResult;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public REFRESH_STORE_S[] refreshStore;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public byte[] aRefresh;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct REFRESH_STORE_INFO_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public REFRESH_STORE_INFO_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// A result code followed by one REFRESH_STORE_INFO_S.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct REFRESH_STORE_INFO_RES_S_TO_C
	{
		public int nResult;
		public REFRESH_STORE_INFO_S refreshStore;
	}

	/// <summary>
	/// Size is 41 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct REFRESH_STORE_RENEWAL_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public int nStoreIdx;

		public REFRESH_STORE_RENEWAL_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 4 + 4 + 4 + 20 + 1 = 33 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct REFRESH_STORE_RENEWAL_RES_S_TO_C
	{
		public int nResult;
		public int nGem;
		public int nStoreIdx;
		public REFRESH_STORE_S refreshStore;
		public byte byRefreshCnt;
	}

	/// <summary>
	/// Size is 8 + 4 + 8 = 20 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct REFRESH_STORE_S
	{
		public long info;
		public int nIdx;
		public long tTime;
	}

	/// <summary>
	/// Carries only the 4-byte result.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct REGIST_RES_S_TO_C
	{
		public int nResult;
	}

	/// <summary>
	/// Size is 65 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct REJECT_FRIEND_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szFriendName;

		public REJECT_FRIEND_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 32 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct REJECT_FRIEND_RES_S_TO_C
	{
		public int nResult;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szFriendName;
	}

	/// <summary>
	/// A bare 37-byte request. The three RESET_SUMMON request and reply pairs share the same
	/// layouts.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct RESET_SUMMON_COOL_DOWN_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public RESET_SUMMON_COOL_DOWN_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Carries only the 4-byte result.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct RESET_SUMMON_COOL_DOWN_RES_S_TO_C
	{
		public int nResult;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct RESET_SUMMON_COUNT_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public RESET_SUMMON_COUNT_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Carries only the 4-byte result.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct RESET_SUMMON_COUNT_RES_S_TO_C
	{
		public int nResult;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct RESET_SUMMON_LEVEL_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public RESET_SUMMON_LEVEL_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Carries only the 4-byte result.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct RESET_SUMMON_LEVEL_RES_S_TO_C
	{
		public int nResult;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct RETRY_ENDLESS_DUNGEON_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public RETRY_ENDLESS_DUNGEON_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct RETRY_RAID_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public RETRY_RAID_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 5 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct SELECT_KINGDOM_RES_S_TO_C
	{
		public int nResult;
		public byte byKingdom;
	}

	/// <summary>
	/// Size is 39 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct SELECT_PARTY_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public byte byPartyType;
		public byte byCurPartyIdx;

		public SELECT_PARTY_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Ten 10-byte entries between the header and the trailing money value give 4 + 2 + 1 + 100 + 4
	/// = 111 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct SELL_ITEM_RES_S_TO_C
	{
		public int nResult;
		public ushort wCount;
		public byte byType;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public ITEM_S_S[] aItem;
		public int nMoney;
	}

	/// <summary>
	/// The count here is a 4-byte int, not the ushort used elsewhere, which shifts the array by 2
	/// bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct SEND_GIFT_RES_S_TO_C
	{
		public int nResult;
		public int nCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
		public GIFT_DATA_S[] data;
	}

	/// <summary>
	/// The array length comes from SIZE.SERVER_DATA. byEnd follows the full array, and there is no
	/// result code.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct SERVER_INFO_NOTICE_S_TO_C
	{
		public ushort wCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = SIZE.SERVER_DATA)]
		public SERVER_DATA[] aData;
		public byte byEnd;
	}

	/// <summary>
	/// Size is 12 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct SERVER_TIME_RES_S_TO_C
	{
		public int nResult;
		public long tCurServerTime;
	}

	/// <summary>
	/// Size is 38 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct SHOW_SUMMON_REWARD_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public byte byRefresh;

		public SHOW_SUMMON_REWARD_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct SOULSCROLL_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public SOULSCROLL_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 39 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct SOULSCROLL_STAGE_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public byte byIdx;
		public byte byType;

		public SOULSCROLL_STAGE_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// byIdx and byUnlockSlot are ints, 4 bytes each, so the request is 37 + 8 = 45 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct SOULSCROLL_UNLOCK_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public int byIdx;
		public int byUnlockSlot;

		public SOULSCROLL_UNLOCK_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 38 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct SOULSTONEINVEN_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public byte byStep;

		public SOULSTONEINVEN_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 8 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct SP_UPDATE_RES_S_TO_C
	{
		public int nResult;
		public int nSp;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct STAGEINFO_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public STAGEINFO_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// 15 stages of 11 bytes each give 4 + 1 + 2 + 165 = 172 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct STAGEINFO_RES_S_TO_C
	{
		public int nResult;
		public byte byPingpong;
		public ushort wCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
		public STAGE_DATA_S[] aStage;
	}

	/// <summary>
	/// Size is 2 + 1 + 1 + 2 + 1 + 2 + 1 + 1 = 11 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct STAGE_DATA_S
	{
		public ushort wIdx;
		public byte byState;
		public byte byLevel;
		public ushort wCurProcCnt;
		public byte byBossClear;
		public ushort wExp;
		public byte byLvMaxReward;
		public byte byRank;
	}

	/// <summary>
	/// Size is 39 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct STAGE_LV_MAX_REWARD_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public ushort wStageIdx;

		public STAGE_LV_MAX_REWARD_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// A single REWARD_S after the result.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct STAGE_LV_MAX_REWARD_RES_S_TO_C
	{
		public int nResult;
		public REWARD_S Reward;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct START_EXPLORE_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public START_EXPLORE_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 2 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct STORE_PACKAGE_S
	{
		public byte byGoal;
		public byte byState;
	}

	/// <summary>
	/// Carries only the 4-byte result.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct STORE_PAY_RELEASE_RES_S_TO_C
	{
		public int nResult;
	}

	/// <summary>
	/// Same layout as TRANSCENDENCE_UNIT_RES_S_TO_C, with MaterialUnit as the trailing 8-byte
	/// serial.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct SUCCESSION_UNIT_RES_S_TO_C
	{
		public int nResult;
		public int nMoney;
		public byte byType;
		public UNIT_DATA_S SuccessionUnit;
		public long MaterialUnit;
	}

	/// <summary>
	/// Size is 45 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct SUMMON_HERO_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public long HeroStoneSerial;

		public SUMMON_HERO_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 4 + 10 = 14 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct SUMMON_HERO_RES_S_TO_C
	{
		public int nResult;
		public ITEM_S_S HeroStone;
	}

	/// <summary>
	/// 10 slots of 98 bytes each give 4 + 980 = 984 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct TOTAL_ENDLESS_DUNGEON_RANK_INFO_RES_S_TO_C
	{
		public int nResult;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public ENDLESS_DUNGEON_RANK_DATA_S[] aRankData;
	}

	/// <summary>
	/// 10 slots of 90 bytes each plus one trailing byte give 905 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct TOTAL_RAID_RANK_INFO_RES_S_TO_C
	{
		public int nResult;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public RAID_RANK_DATA_S[] aRankData;
		public byte byRankType;
	}

	/// <summary>
	/// Identical in layout to SUCCESSION_UNIT_RES_S_TO_C.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct TRANSCENDENCE_UNIT_RES_S_TO_C
	{
		public int nResult;
		public int nMoney;
		public byte byType;
		public UNIT_DATA_S TransUnit;
		public long MaterialUnit;
	}

	/// <summary>
	/// Size is 37 + 8 + 1 = 46 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct TUTORIAL_IGNORE_QUATER_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public long tutorialInfo;
		public byte byTutorialClear;

		public TUTORIAL_IGNORE_QUATER_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 13 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct TUTORIAL_IGNORE_QUATER_RES_S_TO_C
	{
		public int nResult;
		public long nTutorialInfo;
		public byte byTutorialClear;
	}

	/// <summary>
	/// Size is 37 + 8 + 1 + 4 = 50 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct TUTORIAL_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public long tutorialInfo;
		public byte byTutorialClear;
		public int nQuater;

		public TUTORIAL_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Same 13-byte layout as TUTORIAL_IGNORE_QUATER_RES_S_TO_C.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct TUTORIAL_RES_S_TO_C
	{
		public int nResult;
		public long nTutorialInfo;
		public byte byTutorialClear;
	}

	/// <summary>
	/// The slot byte precedes ItemSerial here, but the reply puts ItemSerial first. Size is 46
	/// bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct UNEQUIP_CARD_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public byte byUnequipSlot;
		public long ItemSerial;

		public UNEQUIP_CARD_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 4 + 4 + 8 + 1 = 17 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct UNEQUIP_CARD_RES_S_TO_C
	{
		public int nResult;
		public int nMoney;
		public long ItemSerial;
		public byte byUnequipSlot;
	}

	/// <summary>
	/// Size is 46 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct UNEQUIP_ITEM_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public long UnitSerial;
		public byte byUnequipSlot;

		public UNEQUIP_ITEM_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// byIdx is a 4-byte int and aItemSerial is a single long, so the request is 37 + 4 + 1 + 8 =
	/// 50 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct UNEQUIP_SOULSTONE_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public int byIdx;
		public byte byUnequipSlot;
		public long aItemSerial;

		public UNEQUIP_SOULSTONE_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 45 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct UNIT_ENCHANT_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public long EnchantUnit;

		public UNIT_ENCHANT_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Five 10-byte material entries, 50 bytes in total, follow the embedded unit.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct UNIT_ENCHANT_RES_S_TO_C
	{
		public int nResult;
		public int nMoney;
		public UNIT_DATA_S EnchantUnit;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public ITEM_S_S[] aMatItem;
	}

	/// <summary>
	/// Size is 37 + 8 + 1 + 1 = 47 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct UNIT_SKILL_LV_UP_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public long UnitSerial;
		public byte bySkillIdx;
		public byte byType;

		public UNIT_SKILL_LV_UP_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 4 + 4 + 1 + 8 + 1 + 1 = 19 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct UNIT_SKILL_LV_UP_RES_S_TO_C
	{
		public int nResult;
		public int nGold;
		public byte byType;
		public long UnitSerial;
		public byte bySkillIdx;
		public byte bySkillLv;
	}

	/// <summary>
	/// szComment holds 31 UTF-16 characters in 62 bytes, so the request is 99 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct UPDATE_COMMENT_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
		public string szComment;

		public UPDATE_COMMENT_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 66 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct UPDATE_COMMENT_RES_S_TO_C
	{
		public int nResult;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
		public string szComment;
	}

	/// <summary>
	/// After the result come a 20-byte nation code and the 1112-byte USER_DATA_S.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct USERINFO_RES_S_TO_C
	{
		public int nResult;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
		public string chNationCode;
		public USER_DATA_S u;
		public byte byCurPartyIdx_0;
		/// <summary>
		/// An inline array cannot hold arrays, so the 25 six-long party lists are separate fields,
		/// 48 bytes each, laid out _0_0 through _4_4 in declaration order.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] aParty_0_0;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] aParty_0_1;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] aParty_0_2;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] aParty_0_3;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] aParty_0_4;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] aParty_1_0;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] aParty_1_1;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] aParty_1_2;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] aParty_1_3;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] aParty_1_4;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] aParty_2_0;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] aParty_2_1;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] aParty_2_2;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] aParty_2_3;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] aParty_2_4;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] aParty_3_0;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] aParty_3_1;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] aParty_3_2;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] aParty_3_3;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] aParty_3_4;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] aParty_4_0;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] aParty_4_1;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] aParty_4_2;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] aParty_4_3;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] aParty_4_4;
		/// <summary>
		/// Five leader lists of 5 longs each, 40 bytes apiece.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public long[] aLeader_0;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public long[] aLeader_1;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public long[] aLeader_2;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public long[] aLeader_3;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public long[] aLeader_4;
		public long tCurSeverTime;
	}

	/// <summary>
	/// Packs to 1112 bytes, with szRegistrationId alone taking 500 bytes. Any change here shifts
	/// every later field and the USERINFO_RES_S_TO_C tail.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct USER_DATA_S
	{
		public byte byDID;
		public int nID_Fenvirio;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string chName;
		public ulong nSessionKey;
		public byte byLevel;
		public int nExp;
		public byte byKingdom;
		public byte byUnitSlotCnt;
		public byte byItemSlotCnt;
		public byte byCardSlotCnt;
		public byte bySoulStoneSlotCnt;
		public byte byFriendCnt;
		public byte byFriendMax;
		public int nMoney;
		public int nHCoin;
		public int nGem;
		public int nGuildCoin;
		public int nFriendPoint;
		public int nGp;
		public int nSp;
		public int nSpMax;
		public int nAp;
		public int nApMax;
		public long nPointSaveDate;
		public int nCurArea;
		public int nCurStage;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
		public string chComment;
		public long tLastLogin;
		public byte byAttendanceState;
		public byte byAttendanceWeekState;
		public byte byAttendanceMonthState;
		public byte byAttendanceCnt;
		public byte byNewAttendanceCnt;
		public byte byComeBackAttendanceCnt;
		public byte byEventAttendanceCnt;
		public long tLastAttendance;
		public byte byFirstDefeat;
		public byte byWantedCnt;
		public byte byWantedResetCnt;
		public byte byWantedDailyCheck;
		public byte byBattleArenaCnt;
		public long tLastBattleArena;
		public byte byBattleArena_CountInit_Cnt;
		public byte byBattleArena_TimeInit_Cnt;
		public int nBattleArena_MaxRanking;
		public byte byBattleArena_Class;
		public byte byRaidCnt;
		public byte byRealRaidCnt;
		public byte byVIPGrade;
		public int nTutorialQuater;
		public long nTutorialInfo;
		public byte byTutorialClear;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 250)]
		public string szRegistrationId;
		public byte byGachaUnitFirst;
		public long tQuadRuple;
		public long nTutorial_IgnoreQuater;
		public byte byAlarm_Event;
		public byte byAlarm_Raid;
		public byte byAlarm_BattleRoom;
		public byte byAlarm_Note;
		public byte byAlarm_Battle;
		public byte byAlarm_Wanted;
		public byte byAlarm_Gift;
		public long tLastStoreFreeUnit;
		public long tLastStoreFreeItem;
		public long tLastStoreFreeCard;
		public long tLastGoldTree;
		public long tLastConnectReward;
		public int nConnectRewardCnt;
		public ushort wHeroStoneLevel;
		public ushort wHeroStoneExp;
		public ushort wHeroStoneRemainingvalue;
		public byte byHeroStoneRewardCount;
		public long tHeroStoneCoolTime;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
		public long[] aPeriodTime;
		public byte byLvUpPack_0;
		public byte byLvUpPack_1;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public ushort[] labyrinth_clear_data;
		public byte byLabyrinthArea;
		public byte byLabyrinthFloor;
		public byte byTrialtower_NCnt;
		public byte byTrialtower_HCnt;
		public ushort wTrialtower_normal;
		public ushort wTrialtower_hard;
		public long tTrialtower_day;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public byte[] byEventDungeon;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public STORE_PACKAGE_S[] aStorePackage;
		public long m_nLeaderUnitSerial;
		public long m_dwGuildChannel;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
		public string m_szGuildName;
		public long m_tmSecedeGuildTime;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
		public string m_szAskGuildName;
		public int nDefenseClear;
		public int nVipGrade;
		/// <summary>
		/// A 4-byte float among integer fields.
		/// </summary>
		public float fVipExp;
		public long dVipGift;
		public long m_nClearGiftInfo;
	}

	/// <summary>
	/// Size is 4 + 2 + 2 + 2 + 8 + 8 = 26 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct USER_HERO_SUMMON_UPDATE_RES_S_TO_C
	{
		public int nResult;
		public ushort wHeroStoneLevel;
		public ushort wHeroStoneExp;
		public ushort wHeroStoneRemainingvalue;
		public long tHeroStoneCoolTime;
		public long tCurServerTime;
	}

	/// <summary>
	/// Size is 4 + 8 + 1 + 4 = 17 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct USER_QUADRUPLE_RES_S_TO_C
	{
		public int nResult;
		public long time;
		public byte byCostType;
		public int nCostValue;
	}

	/// <summary>
	/// Size is 5 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct USER_UPDATE_CLASS_UP_S_TO_C
	{
		public int nResult;
		public byte byArenaClass;
	}

	/// <summary>
	/// Size is 45 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct USE_AP_POTION_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public long Serial;

		public USE_AP_POTION_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 4 + 8 + 4 = 16 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct USE_AP_POTION_RES_S_TO_C
	{
		public int nResult;
		public long UseItem;
		public int nAp;
	}

	/// <summary>
	/// The same 45-byte layout as USE_AP_POTION_REQ_C_TO_S.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct USE_SP_POTION_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public long Serial;

		public USE_SP_POTION_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// The same 16-byte layout as USE_AP_POTION_RES_S_TO_C.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct USE_SP_POTION_RES_S_TO_C
	{
		public int nResult;
		public long UseItem;
		public int nSp;
	}

	/// <summary>
	/// Always carries 11 REWARD_S slots, followed by the cost type and value.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct USE_STORE_GACHA_11_RES_S_TO_C
	{
		public int nResult;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
		public REWARD_S[] aGacha;
		public byte byCostType;
		public int nCostValue;
	}

	/// <summary>
	/// Three 8-byte times come before the single REWARD_S.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct USE_STORE_GACHA_RES_S_TO_C
	{
		public int nResult;
		public long tLastStoreFreeUnit;
		public long tLastStoreFreeItem;
		public long tLastStoreFreeCard;
		public REWARD_S Gacha;
		public byte byCostType;
		public int nCostValue;
	}

	/// <summary>
	/// aPeriodTime is 18 longs, 144 bytes, the same length as the one in USER_DATA_S.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct USE_STORE_RES_S_TO_C
	{
		public int nResult;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
		public long[] aPeriodTime;
		public int nGachaType;
		public REWARD_S reward;
	}

	/// <summary>
	/// Size is 41 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct VIP_REWARD_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public int nIdx;

		public VIP_REWARD_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Carries only the 4-byte result.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct VIP_REWARD_RES_S_TO_C
	{
		public int nResult;
	}

	/// <summary>
	/// Size is 65 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct VISIT_USER_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szUserName;

		public VISIT_USER_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct WANTEDINFO_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public WANTEDINFO_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 12 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct WANTEDINFO_RES_S_TO_C
	{
		public int nResult;
		public long tTime;
	}

	/// <summary>
	/// Size is 32 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct WANTED_ARRESTED_RES_S_TO_C
	{
		public int nResult;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szUserName;
	}

	/// <summary>
	/// A bare 37-byte request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct WANTED_COUNT_RESET_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;

		public WANTED_COUNT_RESET_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// Size is 4 + 1 + 1 + 4 = 10 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct WANTED_COUNT_RESET_RES_S_TO_C
	{
		public int nResult;
		public byte byWantedCnt;
		public byte byWantedResetCnt;
		public int nGem;
	}

	/// <summary>
	/// Size is 37 + 8 + 8 + 1 = 54 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct SUCCESSION_UNIT_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public long SuccessionUnit;
		public long MaterialUnit;
		public byte byType;

		public SUCCESSION_UNIT_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

	/// <summary>
	/// The same 54-byte layout as SUCCESSION_UNIT_REQ_C_TO_S.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct TRANSCENDENCE_UNIT_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public long TransUnit;
		public long MaterialUnit;
		public byte byType;

		public TRANSCENDENCE_UNIT_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
		}
	}

}
