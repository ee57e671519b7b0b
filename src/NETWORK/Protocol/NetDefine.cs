/*
 * Defines pairs of data records for raid, kingdom war, endless dungeon and guild screens. Types
 * ending in _S that carry StructLayout and MarshalAs are fixed-layout records with fixed-size
 * strings and arrays. Each non-_S type has a copy constructor that takes its _S partner and builds
 * a managed record from it. Nested unit data is converted through the nested type's own
 * constructor. Every type also has a constructor taking an ignored bool, which fills in default
 * values, since a struct cannot declare its own parameterless constructor.
 * INDUN_ENTER_WAIT_REQ_C_TO_S is the one request record, and it takes some fields from global
 * client state.
 */
using System;
using System.Runtime.InteropServices;
namespace NETWORK.Protocol
{
	/// <summary>
	/// Holds a raid record with the player's ranking, score, stage state and the balista and
	/// blocker levels and energy.
	/// </summary>
	public struct RAID_DATA
	{
		public long nSerial;
		public int nRanking;
		public int nScore;
		public int nJoinNum;
		public string szUserName;
		public byte byPercent;
		public int nStageHp;
		public byte byStageLevel;
		public int nOldRanking;
		public byte byOldPercent;
		public byte byRewardState;
		public int nBalista_Level;
		public int nBalista_Energy;
		public int nBlocker_Level;
		public int nBlocker_Energy;
		/// <summary>
		/// The bool is ignored. A struct constructor must assign every field, so all fifteen are
		/// listed, and szUserName starts as string.Empty rather than null. A new field must be
		/// added here and in the copy constructor below.
		/// </summary>
		public RAID_DATA(bool b)
		{
			this.nSerial = 0L;
			this.nRanking = 0;
			this.nScore = 0;
			this.nJoinNum = 0;
			this.szUserName = string.Empty;
			this.byPercent = 0;
			this.nStageHp = 0;
			this.byStageLevel = 0;
			this.nOldRanking = 0;
			this.byOldPercent = 0;
			this.byRewardState = 0;
			this.nBalista_Level = 0;
			this.nBalista_Energy = 0;
			this.nBlocker_Level = 0;
			this.nBlocker_Energy = 0;
		}
		/// <summary>
		/// Copies each field from RAID_DATA_S one by one. szUserName is a string reference, so it
		/// is assigned directly and not rebuilt.
		/// </summary>
		public RAID_DATA(RAID_DATA_S d)
		{
			this.nSerial = d.nSerial;
			this.nRanking = d.nRanking;
			this.nScore = d.nScore;
			this.nJoinNum = d.nJoinNum;
			this.szUserName = d.szUserName;
			this.byPercent = d.byPercent;
			this.nStageHp = d.nStageHp;
			this.byStageLevel = d.byStageLevel;
			this.nOldRanking = d.nOldRanking;
			this.byOldPercent = d.byOldPercent;
			this.byRewardState = d.byRewardState;
			this.nBalista_Level = d.nBalista_Level;
			this.nBalista_Energy = d.nBalista_Energy;
			this.nBlocker_Level = d.nBlocker_Level;
			this.nBlocker_Energy = d.nBlocker_Energy;
		}
	}
	/// <summary>
	/// Holds one row of the raid ranking, with the leader unit of the ranked player.
	/// </summary>
	public struct RAID_RANK_DATA
	{
		public string szUserName;
		public byte byLevel;
		public int nRanking;
		public int nScore;
		public int nJoinNum;
		public byte byKingdom;
		public byte byArenaClass;
		public LEADER_UNIT_DATA LeaderUnitData;
		public RAID_RANK_DATA(bool bAlloc)
		{
			this.szUserName = string.Empty;
			this.byLevel = 0;
			this.nRanking = 0;
			this.nScore = 0;
			this.nJoinNum = 0;
			// byKingdom defaults to 255 here, while ENDLESS_DUNGEON_RANK_DATA defaults its
			// byKingdom to 0. Code that checks for the default must match the type it reads.
			this.byKingdom = 255;
			this.byArenaClass = 0;
			// The nested leader record is built through its own bool constructor, so its defaults
			// come from LEADER_UNIT_DATA and not from this struct.
			this.LeaderUnitData = new LEADER_UNIT_DATA(true);
		}
		public RAID_RANK_DATA(RAID_RANK_DATA_S d)
		{
			this.szUserName = d.szUserName;
			this.byLevel = d.byLevel;
			this.nRanking = d.nRanking;
			this.nScore = d.nScore;
			this.nJoinNum = d.nJoinNum;
			this.byKingdom = d.byKingdom;
			this.byArenaClass = d.byArenaClass;
			// The nested record is converted through the LEADER_UNIT_DATA constructor that takes
			// the source field. It is not assigned straight across.
			this.LeaderUnitData = new LEADER_UNIT_DATA(d.LeaderUnitData);
		}
	}
	/// <summary>
	/// Holds one raid party member: flag bytes, name, level, rank, and the member's unit and
	/// equipment records.
	/// </summary>
	public struct RAID_MEMBER_DATA
	{
		public byte byMaster;
		public byte byMvp;
		public byte byAI;
		public string szName;
		public byte byLevel;
		public int nRank;
		public UNIT_DATA unit;
		public UNIT_ITEM_DATA equip;
		public RAID_MEMBER_DATA(bool bAlloc)
		{
			this.byMaster = 0;
			this.byMvp = 0;
			this.byAI = 0;
			this.szName = string.Empty;
			this.byLevel = 0;
			this.nRank = 0;
			// unit and equip are built through their own bool constructors, so every member starts
			// with default nested records and never with the struct defaults.
			this.unit = new UNIT_DATA(true);
			this.equip = new UNIT_ITEM_DATA(true);
		}
		public RAID_MEMBER_DATA(RAID_MEMBER_DATA_S d)
		{
			this.byMaster = d.byMaster;
			this.byMvp = d.byMvp;
			this.byAI = d.byAI;
			this.szName = d.szName;
			this.byLevel = d.byLevel;
			this.nRank = d.nRank;
			// Both nested records are converted through their types' copy constructors, in the
			// same way as the leader data in the rank records.
			this.unit = new UNIT_DATA(d.unit);
			this.equip = new UNIT_ITEM_DATA(d.equip);
		}
	}
	/// <summary>
	/// Sequential layout with Pack = 1 lays the fields out in declaration order with no padding.
	/// For example, nID_Fenvirio starts right after the one-byte byDID and is not aligned to four
	/// bytes. Reordering or inserting fields changes the byte layout of the request.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct INDUN_ENTER_WAIT_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public int nID_Fenvirio;
		public byte byOsType;
		public byte byMarket;
		public int nStageIdx;
		/// <summary>
		/// Reads User.data.byDID, Main.m_byOsType and Main.m_byMarket when the record is built.
		/// Those values must be set before the request is made, and later changes to them do not
		/// reach an existing instance.
		/// </summary>
		public INDUN_ENTER_WAIT_REQ_C_TO_S(bool b)
		{
			// The CLIENT_PACKET header is the first field, so it comes before the request fields
			// in the layout.
			this.c = new CLIENT_PACKET(true);
			this.byDID = User.data.byDID;
			// nID_Fenvirio and nStageIdx start at zero and must be filled by the caller before
			// sending.
			this.nID_Fenvirio = 0;
			this.byOsType = Main.m_byOsType;
			this.byMarket = Main.m_byMarket;
			this.nStageIdx = 0;
		}
	}
	/// <summary>
	/// Holds a kingdom war record: a serial, ranking, score, join count and user name, with the
	/// same meanings as the first five fields of RAID_DATA.
	/// </summary>
	public struct KINGDOM_WAR_DATA
	{
		public long nSerial;
		public int nRanking;
		public int nScore;
		public int nJoinNum;
		public string szUserName;
		/// <summary>
		/// Sets all five fields to zero or an empty name. The bool is ignored.
		/// </summary>
		public KINGDOM_WAR_DATA(bool b)
		{
			this.nSerial = 0L;
			this.nRanking = 0;
			this.nScore = 0;
			this.nJoinNum = 0;
			this.szUserName = string.Empty;
		}
		public KINGDOM_WAR_DATA(KINGDOM_WAR_DATA_S d)
		{
			this.nSerial = d.nSerial;
			this.nRanking = d.nRanking;
			this.nScore = d.nScore;
			this.nJoinNum = d.nJoinNum;
			this.szUserName = d.szUserName;
		}
	}
	/// <summary>
	/// Holds one row of the kingdom war ranking. It has the same fields as RAID_RANK_DATA except
	/// byKingdom.
	/// </summary>
	public struct KINGDOM_WAR_RANK_DATA
	{
		public string szUserName;
		public byte byLevel;
		public int nRanking;
		public int nScore;
		public int nJoinNum;
		public byte byArenaClass;
		public LEADER_UNIT_DATA LeaderUnitData;
		public KINGDOM_WAR_RANK_DATA(bool bAlloc)
		{
			this.szUserName = string.Empty;
			this.byLevel = 0;
			this.nRanking = 0;
			this.nScore = 0;
			this.nJoinNum = 0;
			this.byArenaClass = 0;
			this.LeaderUnitData = new LEADER_UNIT_DATA(true);
		}
		public KINGDOM_WAR_RANK_DATA(KINGDOM_WAR_RANK_DATA_S d)
		{
			this.szUserName = d.szUserName;
			this.byLevel = d.byLevel;
			this.nRanking = d.nRanking;
			this.nScore = d.nScore;
			this.nJoinNum = d.nJoinNum;
			this.byArenaClass = d.byArenaClass;
			this.LeaderUnitData = new LEADER_UNIT_DATA(d.LeaderUnitData);
		}
	}
	/// <summary>
	/// Holds the state of one kingdom war area, with a separate score for each of the two named
	/// sides and the guardian's HP and active flag.
	/// </summary>
	public struct KINGDOM_WAR_AREA_DATA
	{
		public byte byAreaIndex;
		public byte byType;
		public byte byState;
		public int nCarnavanScore;
		public int nSerdinScore;
		public int nGuardianHP;
		public byte byGuardianActive;
		public KINGDOM_WAR_AREA_DATA(bool bAlloc)
		{
			this.byAreaIndex = 0;
			this.byType = 0;
			this.byState = 0;
			this.nCarnavanScore = 0;
			this.nSerdinScore = 0;
			this.nGuardianHP = 0;
			this.byGuardianActive = 0;
		}
		public KINGDOM_WAR_AREA_DATA(KINGDOM_WAR_AREA_DATA_S d)
		{
			this.byAreaIndex = d.byAreaIndex;
			this.byType = d.byType;
			this.byState = d.byState;
			this.nCarnavanScore = d.nCarnavanScore;
			this.nSerdinScore = d.nSerdinScore;
			this.nGuardianHP = d.nGuardianHP;
			this.byGuardianActive = d.byGuardianActive;
		}
	}
	/// <summary>
	/// Holds the player's endless dungeon record. The all-time best and today's best are each kept
	/// as a floor and a long time, next to the current play time.
	/// </summary>
	public struct ENDLESS_DUNGEON_DATA
	{
		public int nRanking;
		public int nScore;
		public int nJoinNum;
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
		public ENDLESS_DUNGEON_DATA(bool b)
		{
			this.nRanking = 0;
			this.nScore = 0;
			this.nJoinNum = 0;
			this.szUserName = string.Empty;
			this.byPercent = 0;
			this.nOldRanking = 0;
			this.byOldPercent = 0;
			this.byRewardState = 0;
			this.nTotal_Record_Floor = 0;
			this.nTotal_Record_Time = 0L;
			this.nToday_Record_Floor = 0;
			this.nToday_Record_Time = 0L;
			this.nCurPlayTime = 0L;
		}
		/// <summary>
		/// Copies every field from ENDLESS_DUNGEON_DATA_S, including the three long time values, so
		/// their width is kept.
		/// </summary>
		public ENDLESS_DUNGEON_DATA(ENDLESS_DUNGEON_DATA_S d)
		{
			this.nRanking = d.nRanking;
			this.nScore = d.nScore;
			this.nJoinNum = d.nJoinNum;
			this.szUserName = d.szUserName;
			this.byPercent = d.byPercent;
			this.nOldRanking = d.nOldRanking;
			this.byOldPercent = d.byOldPercent;
			this.byRewardState = d.byRewardState;
			this.nTotal_Record_Floor = d.nTotal_Record_Floor;
			this.nTotal_Record_Time = d.nTotal_Record_Time;
			this.nToday_Record_Floor = d.nToday_Record_Floor;
			this.nToday_Record_Time = d.nToday_Record_Time;
			this.nCurPlayTime = d.nCurPlayTime;
		}
	}
	/// <summary>
	/// Holds one row of the endless dungeon ranking. Rows carry the floor reached and a long time
	/// in place of the score used by the raid rows.
	/// </summary>
	public struct ENDLESS_DUNGEON_RANK_DATA
	{
		public string szUserName;
		public byte byLevel;
		public int nRanking;
		public long nTime;
		public int nFloor;
		public int nJoinNum;
		public byte byKingdom;
		public byte byArenaClass;
		public LEADER_UNIT_DATA LeaderUnitData;
		public ENDLESS_DUNGEON_RANK_DATA(bool bAlloc)
		{
			this.szUserName = string.Empty;
			this.byLevel = 0;
			this.nRanking = 0;
			this.nTime = 0L;
			this.nFloor = 0;
			this.nJoinNum = 0;
			// The default here is 0, unlike the 255 used by RAID_RANK_DATA.
			this.byKingdom = 0;
			this.byArenaClass = 0;
			this.LeaderUnitData = new LEADER_UNIT_DATA(true);
		}
		public ENDLESS_DUNGEON_RANK_DATA(ENDLESS_DUNGEON_RANK_DATA_S d)
		{
			this.szUserName = d.szUserName;
			this.byLevel = d.byLevel;
			this.nRanking = d.nRanking;
			this.nTime = d.nTime;
			this.nFloor = d.nFloor;
			this.nJoinNum = d.nJoinNum;
			this.byKingdom = d.byKingdom;
			this.byArenaClass = d.byArenaClass;
			this.LeaderUnitData = new LEADER_UNIT_DATA(d.LeaderUnitData);
		}
	}
	/// <summary>
	/// Fixed-layout guild record. With CharSet.Unicode, each ByValTStr string takes SizeConst
	/// two-byte characters inline. The buffer keeps room for the terminating null, so at most
	/// SizeConst - 1 characters survive marshaling.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_DATA_S
	{
		public long nSeq;
		/// <summary>
		/// szName takes 16 characters, which is 32 bytes, so a guild name keeps at most 15
		/// characters.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
		public string szName;
		/// <summary>
		/// szIntroduce and szNotice each take 31 characters, which is 62 bytes, so each text keeps
		/// at most 30 characters.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
		public string szIntroduce;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
		public string szNotice;
		public byte byType;
		public int nLv;
		public long nExp;
		public long nPoint;
		public int nMemberCnt;
		/// <summary>
		/// szMaster takes 14 characters, the same size as the member and enemy names in the other
		/// guild records.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szMaster;
		public byte byMasterLv;
		/// <summary>
		/// The leader's unit record is embedded inline, so its size adds to the size of this
		/// struct.
		/// </summary>
		public UNIT_DATA_S leaderUnitData;
		public int nRaidPoint;
		public int nRaidOldPoint;
		public int nWarPoint;
		public ushort wWin;
		public ushort wLose;
		public ushort wBeforeAttend;
		public ushort wNowAttend;
		public byte bySkillPoint;
		/// <summary>
		/// aSkill is stored inline as exactly 15 bytes. The constructor and GUILD_DATA both use the
		/// same count of 15.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
		public byte[] aSkill;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
		public string szWarName;
		public byte byWarState;
		public long tWarAskTime;
		public long tWarRankTime;
		/// <summary>
		/// Allocates aSkill with 15 elements to match the SizeConst of 15. The other fields are set
		/// to zero or to empty strings.
		/// </summary>
		public GUILD_DATA_S(bool b)
		{
			this.nSeq = 0L;
			this.szName = string.Empty;
			this.szIntroduce = string.Empty;
			this.szNotice = string.Empty;
			this.byType = 0;
			this.nLv = 0;
			this.nExp = 0L;
			this.nPoint = 0L;
			this.nMemberCnt = 0;
			this.szMaster = string.Empty;
			this.byMasterLv = 0;
			this.leaderUnitData = new UNIT_DATA_S(true);
			this.nRaidPoint = 0;
			this.nRaidOldPoint = 0;
			this.nWarPoint = 0;
			this.wWin = 0;
			this.wLose = 0;
			this.wBeforeAttend = 0;
			this.wNowAttend = 0;
			this.bySkillPoint = 0;
			this.aSkill = new byte[15];
			for (int num = 0; num < 15; num++)
			{
				this.aSkill[num] = 0;
			}
			this.szWarName = string.Empty;
			this.byWarState = 0;
			this.tWarAskTime = 0L;
			this.tWarRankTime = 0L;
		}
	}
	/// <summary>
	/// Managed guild record built from GUILD_DATA_S. It has the same fields, but no layout limits
	/// on its strings or its skill array.
	/// </summary>
	public struct GUILD_DATA
	{
		public long nSeq;
		public string szName;
		public string szIntroduce;
		public string szNotice;
		public byte byType;
		public int nLv;
		public long nExp;
		public long nPoint;
		public int nMemberCnt;
		public string szMaster;
		public byte byMasterLv;
		public UNIT_DATA leaderUnitData;
		public int nRaidPoint;
		public int nRaidOldPoint;
		public int nWarPoint;
		public ushort wWin;
		public ushort wLose;
		public ushort wBeforeAttend;
		public ushort wNowAttend;
		public byte bySkillPoint;
		public byte[] aSkill;
		public string szWarName;
		public byte byWarState;
		public long tWarAskTime;
		public long tWarRankTime;
		public GUILD_DATA(bool b)
		{
			this.nSeq = 0L;
			this.szName = string.Empty;
			this.szIntroduce = string.Empty;
			this.szNotice = string.Empty;
			this.byType = 0;
			this.nLv = 0;
			this.nExp = 0L;
			this.nPoint = 0L;
			this.nMemberCnt = 0;
			this.szMaster = string.Empty;
			this.byMasterLv = 0;
			this.leaderUnitData = new UNIT_DATA(true);
			this.nRaidPoint = 0;
			this.nRaidOldPoint = 0;
			this.nWarPoint = 0;
			this.wWin = 0;
			this.wLose = 0;
			this.wBeforeAttend = 0;
			this.wNowAttend = 0;
			this.bySkillPoint = 0;
			this.aSkill = new byte[15];
			for (int num = 0; num < 15; num++)
			{
				this.aSkill[num] = 0;
			}
			this.szWarName = string.Empty;
			this.byWarState = 0;
			this.tWarAskTime = 0L;
			this.tWarRankTime = 0L;
		}
		/// <summary>
		/// Converts a guild record from the _S form. The copy loop reads data.aSkill[0] through
		/// [14], so the source array must be non-null and hold at least 15 entries.
		/// </summary>
		public GUILD_DATA(GUILD_DATA_S data)
		{
			this.nSeq = data.nSeq;
			this.szName = data.szName;
			this.szIntroduce = data.szIntroduce;
			this.szNotice = data.szNotice;
			this.byType = data.byType;
			this.nLv = data.nLv;
			this.nExp = data.nExp;
			this.nPoint = data.nPoint;
			this.nMemberCnt = data.nMemberCnt;
			this.szMaster = data.szMaster;
			this.byMasterLv = data.byMasterLv;
			// The leader's unit record is converted from UNIT_DATA_S through the UNIT_DATA
			// constructor.
			this.leaderUnitData = new UNIT_DATA(data.leaderUnitData);
			this.nRaidPoint = data.nRaidPoint;
			this.nRaidOldPoint = data.nRaidOldPoint;
			this.nWarPoint = data.nWarPoint;
			this.wWin = data.wWin;
			this.wLose = data.wLose;
			this.wBeforeAttend = data.wBeforeAttend;
			this.wNowAttend = data.wNowAttend;
			this.bySkillPoint = data.bySkillPoint;
			// The skills are copied into a new array. After this, changes to the source's aSkill
			// do not show in this record, and the reverse holds too.
			this.aSkill = new byte[15];
			for (int num = 0; num < 15; num++)
			{
				this.aSkill[num] = data.aSkill[num];
			}
			this.szWarName = data.szWarName;
			this.byWarState = data.byWarState;
			this.tWarAskTime = data.tWarAskTime;
			this.tWarRankTime = data.tWarRankTime;
		}
	}
	/// <summary>
	/// Fixed-layout guild member record. szName, szWarEnemy1 and szWarEnemy2 are each 14 Unicode
	/// characters inline, so each keeps at most 13 characters.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_MEMBER_DATA_S
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szName;
		public byte byLv;
		public byte byState;
		public int nGrade;
		public UNIT_DATA_S leaderUnitData;
		public long nLastLogin;
		public int nGuildPoint;
		public byte byAttend;
		public byte byAttendReward;
		public byte byContribute;
		public byte byRaidCnt;
		public byte byWarCnt;
		public int nRaidPoint;
		public int nTopRaidPoint;
		public int nWarPoint;
		public byte byRaidReward;
		public byte byWarReward;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szWarEnemy1;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szWarEnemy2;
		public int nArenaRank;
		public GUILD_MEMBER_DATA_S(bool b)
		{
			this.szName = string.Empty;
			this.byLv = 0;
			this.byState = 0;
			this.nGrade = 0;
			this.leaderUnitData = new UNIT_DATA_S(true);
			this.nLastLogin = 0L;
			this.nGuildPoint = 0;
			this.byAttend = 0;
			this.byAttendReward = 0;
			this.byContribute = 0;
			this.byRaidCnt = 0;
			this.byWarCnt = 0;
			this.nRaidPoint = 0;
			this.nTopRaidPoint = 0;
			this.nWarPoint = 0;
			this.byRaidReward = 0;
			this.byWarReward = 0;
			this.szWarEnemy1 = string.Empty;
			this.szWarEnemy2 = string.Empty;
			this.nArenaRank = 0;
		}
	}
	/// <summary>
	/// Unlike the other managed records, this one is a class. Assigning it shares one instance, so
	/// a change made through one reference shows through every other.
	/// </summary>
	public class GUILD_MEMBER_DATA
	{
		public string szName;
		public byte byLv;
		public byte byState;
		public int nGrade;
		public UNIT_DATA leaderUnitData;
		public long nLastLogin;
		public int nGuildPoint;
		public byte byAttend;
		public byte byAttendReward;
		public byte byContribute;
		public byte byRaidCnt;
		public byte byWarCnt;
		public int nRaidPoint;
		public int nTopRaidPoint;
		public int nWarPoint;
		public byte byRaidReward;
		public byte byWarReward;
		public string szWarEnemy1;
		public string szWarEnemy2;
		public int nArenaRank;
		public GUILD_MEMBER_DATA(bool b)
		{
			this.szName = string.Empty;
			this.byLv = 0;
			this.byState = 0;
			this.nGrade = 0;
			this.leaderUnitData = new UNIT_DATA(true);
			this.nLastLogin = 0L;
			this.nGuildPoint = 0;
			this.byAttend = 0;
			this.byAttendReward = 0;
			this.byContribute = 0;
			this.byRaidCnt = 0;
			this.byWarCnt = 0;
			this.nRaidPoint = 0;
			this.nTopRaidPoint = 0;
			this.nWarPoint = 0;
			this.byRaidReward = 0;
			this.byWarReward = 0;
			this.szWarEnemy1 = string.Empty;
			this.szWarEnemy2 = string.Empty;
			this.nArenaRank = 0;
		}
		/// <summary>
		/// Copies each scalar and string field from GUILD_MEMBER_DATA_S, and converts the nested
		/// leader unit through UNIT_DATA.
		/// </summary>
		public GUILD_MEMBER_DATA(GUILD_MEMBER_DATA_S data)
		{
			this.szName = data.szName;
			this.byLv = data.byLv;
			this.byState = data.byState;
			this.nGrade = data.nGrade;
			this.leaderUnitData = new UNIT_DATA(data.leaderUnitData);
			this.nLastLogin = data.nLastLogin;
			this.nGuildPoint = data.nGuildPoint;
			this.byAttend = data.byAttend;
			this.byAttendReward = data.byAttendReward;
			this.byContribute = data.byContribute;
			this.byRaidCnt = data.byRaidCnt;
			this.byWarCnt = data.byWarCnt;
			this.nRaidPoint = data.nRaidPoint;
			this.nTopRaidPoint = data.nTopRaidPoint;
			this.nWarPoint = data.nWarPoint;
			this.byRaidReward = data.byRaidReward;
			this.byWarReward = data.byWarReward;
			this.szWarEnemy1 = data.szWarEnemy1;
			this.szWarEnemy2 = data.szWarEnemy2;
			this.nArenaRank = data.nArenaRank;
		}
	}
	/// <summary>
	/// Fixed-layout guild war log entry. The guild name takes 16 characters, and the attacker and
	/// defender names take 14 characters each.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct GUILD_LOG_DATA_S
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
		public string szGuildName;
		public int nLv;
		public long nWarPoint;
		public byte byWinLose;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szAttackName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szDeffenseName;
		public byte byStealFlag;
		public GUILD_LOG_DATA_S(bool b)
		{
			this.szGuildName = string.Empty;
			this.nLv = 0;
			this.nWarPoint = 0L;
			this.byWinLose = 0;
			this.szAttackName = string.Empty;
			this.szDeffenseName = string.Empty;
			this.byStealFlag = 0;
		}
	}
	/// <summary>
	/// Managed guild war log entry built field by field from GUILD_LOG_DATA_S.
	/// </summary>
	public struct GUILD_LOG_DATA
	{
		public string szGuildName;
		public int nLv;
		public long nWarPoint;
		public byte byWinLose;
		public string szAttackName;
		public string szDeffenseName;
		public byte byStealFlag;
		public GUILD_LOG_DATA(bool bAlloc)
		{
			this.szGuildName = string.Empty;
			this.nLv = 0;
			this.nWarPoint = 0L;
			this.byWinLose = 0;
			this.szAttackName = string.Empty;
			this.szDeffenseName = string.Empty;
			this.byStealFlag = 0;
		}
		public GUILD_LOG_DATA(GUILD_LOG_DATA_S d)
		{
			this.szGuildName = d.szGuildName;
			this.nLv = d.nLv;
			this.nWarPoint = d.nWarPoint;
			this.byWinLose = d.byWinLose;
			this.szAttackName = d.szAttackName;
			this.szDeffenseName = d.szDeffenseName;
			this.byStealFlag = d.byStealFlag;
		}
	}
	/// <summary>
	/// Holds one user in a guild battle room: a name, a flag byte and a long battle time. It is a
	/// class, so instances are shared by reference.
	/// </summary>
	public class GUILD_BATTLE_ROOM_USER_DATA
	{
		public string szUser;
		public byte byFlag;
		public long tBattleTime;
		public GUILD_BATTLE_ROOM_USER_DATA(bool bAlloc)
		{
			this.szUser = string.Empty;
			this.byFlag = 0;
			this.tBattleTime = 0L;
		}
		/// <summary>
		/// Copies the three fields from GUILD_BATTLE_ROOM_USER_DATA_S.
		/// </summary>
		public GUILD_BATTLE_ROOM_USER_DATA(GUILD_BATTLE_ROOM_USER_DATA_S d)
		{
			this.szUser = d.szUser;
			this.byFlag = d.byFlag;
			this.tBattleTime = d.tBattleTime;
		}
	}
}
