/*
 * Declares the client's connection settings, the enums for connection lines, connection states,
 * packet versions and chat groups and types, and the fixed-layout structs that carry battle and
 * endless-dungeon data. Each struct sets sequential layout, 1-byte packing and Unicode strings, so
 * when marshaled its fields sit back to back with no padding and have a fixed total size.
 */
using System;
using System.Runtime.InteropServices;
using NETWORK.Protocol;
using UnityEngine;
namespace NETWORK
{
	public struct NET_CONFIG
	{
		public string strAddr;

		public int nPort;

		public Network.ConnectCallback fn;

		public bool bServer;
	}

	public enum LINE : byte
	{
		LOGIN,
		GAME,
		CHAT,
		BATTLE,
		/// <summary>
		/// MAX equals 4, the count of the entries before it.
		/// </summary>
		MAX
	}

	public enum CONNECT_STATE
	{
		DISCONNECT,
		CONNECT,
		TRYCONNECT
	}

	public enum PACKET_VERSION
	{
		PV_XOR,
		PV_LOCAL_KEY,
		PV_SESSION_KEY,
		/// <summary>
		/// PV_SIZE equals 3, the count of the versions before it.
		/// </summary>
		PV_SIZE
	}
}
namespace NETWORK.Protocol
{
	public enum CHATTING_GROUP
	{
		COMMON_USE,
		SERDIN,
		CANABAN,
		/// <summary>
		/// The numbered ranges are contiguous and do not overlap: 1–400, 401–700 and 701–1000,
		/// which gives 1000 numbers in total.
		/// </summary>
		COMMON_USE_BEGIN = 1,
		COMMON_USE_END = 400,
		SERDIN_BEGIN = 401,
		SERDIN_END = 700,
		CANABAN_BEGIN = 701,
		CANABAN_END = 1000
	}

	internal enum CHATTING_TYPE
	{
		NORMAL,
		NOTICE,
		SYSTEM,
		EVENT,
		ITEM,
		UNIT,
		/// <summary>
		/// CNT equals 6, the count of the chat types before it.
		/// </summary>
		CNT
	}

	/// <summary>
	/// With Pack = 1, RoomSerial takes bytes 0–7 and tCreate takes bytes 8–15, and szCreater starts
	/// at byte 16.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode), Serializable]
	public struct BATTLE_ROOM_DATA_S
	{
		public long RoomSerial;

		public long tCreate;

		/// <summary>
		/// ByValTStr with SizeConst 14 under Unicode reserves 28 bytes and includes the terminating
		/// null, so at most 13 characters are kept.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szCreater;

		public ushort wStageIdx;

		public ushort wItemIdx;

		public ushort wBaseLv;

		public byte byState;

		public byte byServerIdx;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szMvp;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode), Serializable]
	public struct BATTLE_REWARD_RES_S_TO_C
	{
		public byte byWin;

		/// <summary>
		/// Because of 1-byte packing, this int starts at byte 1, straight after the single byte of
		/// byWin.
		/// </summary>
		public int nResult;

		public int nRewardMoney;

		public int nRewardExp;

		/// <summary>
		/// ByValArray fields have a fixed length, so for marshaling this array must hold exactly 6
		/// elements.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public int[] aRewardUnitExp;

		public int nRewardHcoin;

		public int nRewardGp;

		public int nRewardKWScore;

		public byte byLvUp;

		public byte byStageState;

		public ushort wStageExp;

		public byte byStageLevel;

		public byte byStageRank;

		public byte byStageClearRank;

		public byte byLobbyEvent;

		public int nUserSpMax;

		public int nUserSp;

		public int nUserApMax;

		public int nUserAp;

		public byte byUserFriendMax;

		public int nBattleArenaRank;

		public int nBattleArenaMaxRank;

		public byte byBattleArenaClass;

		public byte byWinNeedSetCnt;

		public byte byCurSet;

		public byte byAllyWinSetCnt;

		public byte byEnemyWinSetCnt;

		public byte byAllyPartyIdx;

		public byte byEnemyPartyIdx;

		public byte byRaidCnt;

		public byte byRealRaidCnt;

		public byte byTrialNCnt;

		public byte byTrialHCnt;

		public ushort wTrialtower_normal;

		public ushort wTrialtower_hard;

		public byte byEventDungeon_0;

		public byte byEventDungeon_1;

		public byte byEventDungeon_2;

		public byte byEventDungeon_3;

		public byte byEventDungeon_4;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public REWARD_S[] aReward;

		public ITEM_S_S QuickBattleTicket;

		public int nDefenseClear;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode), Serializable]
	public struct BATTLE_ROOM_INFO_RES_S_TO_C
	{
		public int nResult;

		public byte byCnt;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public byte[] aLv;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public byte[] aLeader;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public int[] aHp;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public int[] aHp_Max;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public ushort[] aIdx;

		public BATTLE_ROOM_DATA_S BRData;

		/// <summary>
		/// This embeds 41 BATTLE_RECORD_INFO_S entries inline, so the size of the struct grows with
		/// the size of that type.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 41)]
		public BATTLE_RECORD_INFO_S[] aBRInfo;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode), Serializable]
	public struct ENDLESS_DUNGEON_DATA_S
	{
		public int nRanking;

		public int nScore;

		public int nJoinNum;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szUserName;

		public byte byPercent;

		public int nOldRanking;

		public byte byOldPercent;

		public byte byRewardState;

		public int nTotal_Record_Floor;

		public long nTotal_Record_Time;

		public int nToday_Record_Floor;

		public long nToday_Record_Time;

		public long nCurPlayTime;
	}
}
