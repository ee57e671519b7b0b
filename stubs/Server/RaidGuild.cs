// Stands in for the game server's guilds, real-time raids (the battle line) and kingdom war ranks.
using System;
using System.Collections.Generic;
using NETWORK;
using NETWORK.Protocol;

public partial class StandInUser
{
	public string strGuild = string.Empty;		// the guild the user is a member of
	public const int GUILD_POINT = 100;			// a member's honour there (what the guild store asks)
	public const byte GUILD_WAR_MAX = 2;		// its guild war tries of a day (CpUI_Guild_War_Info shows them out of 2)
}

public partial class StandInServer
{
	// A guild the stand-in holds: its data (level from its exp by GuildExpData) and its members.
	public class StandInGuild
	{
		public GUILD_DATA_S data = new GUILD_DATA_S(true);
		public List<GUILD_MEMBER_DATA_S> aMember = new List<GUILD_MEMBER_DATA_S>();
		public List<GUILD_MEMBER_DATA_S> aAsk = new List<GUILD_MEMBER_DATA_S>();	// who asked to join
	}

	public readonly List<StandInGuild> aGuild = new List<StandInGuild>
	{
		NewGuild(1, "Knights", Member("Arthur", LevelOf("Arthur"), eGuildGrade.eGD_Master), eGuildState.eGDS_Auto, 1500, 500, 300, "Lancelot"),
		NewGuild(2, "Dragons", Member("Sigurd", LevelOf("Sigurd"), eGuildGrade.eGD_Master), eGuildState.eGDS_NotAuto, 2500, 200, 450, "Fafnir"),
	};

	// A guild of that master (its member row), exp, raid and war points; the skills learned with them (the first two, GuildS000/1), one point left.
	static StandInGuild NewGuild(long nSeq, string strName, GUILD_MEMBER_DATA_S master, eGuildState eState, long nExp, int nRaidPoint, int nWarPoint,
		params string[] aMember)
	{
		StandInGuild guild = new StandInGuild();
		guild.data.nSeq = nSeq;
		guild.data.szName = strName;
		guild.data.szMaster = master.szName;
		guild.data.byMasterLv = master.byLv;
		guild.data.byType = (byte)eState;
		guild.data.nExp = nExp;
		guild.data.nRaidPoint = nRaidPoint;
		guild.data.nRaidOldPoint = nRaidPoint;		// last week's raid points (its guild raid reward's due), as this week's start
		guild.data.nWarPoint = nWarPoint;
		guild.data.aSkill[0] = (byte)(nExp / 1000);
		guild.data.aSkill[1] = (byte)(nExp / 2000);
		guild.data.bySkillPoint = 1;
		guild.aMember.Add(master);
		foreach (string strMember in aMember)
			guild.aMember.Add(Member(strMember, LevelOf(strMember), eGuildGrade.eGD_NewMember));
		return guild;
	}

	static GUILD_MEMBER_DATA_S Member(string strName, int nLv, eGuildGrade eGrade)
	{
		GUILD_MEMBER_DATA_S member = new GUILD_MEMBER_DATA_S(true);
		member.szName = strName;
		member.byLv = (byte)nLv;
		member.nGrade = (int)eGrade;
		member.leaderUnitData.wIdx = 1;
		member.leaderUnitData.byLevel = (byte)nLv;
		member.nLastLogin = Now();
		member.nGuildPoint = StandInUser.GUILD_POINT;
		member.byRaidCnt = 2;
		member.byWarCnt = 3;
		return member;
	}

	// The guild of that name, its level (the GuildExpData row holding its exp; the table's index is the level), member count
	// and war ranking's close set.
	StandInGuild FindGuild(string strName)
	{
		StandInGuild guild = aGuild.Find(g => g.data.szName == strName);
		if (guild == null)
			return null;
		Tables();
		for (int lv = 1; GuildExpTbl.GetData(lv) != null; ++lv)
			if (guild.data.nExp >= GuildExpTbl.GetData(lv).nPrevGuildExp)
				guild.data.nLv = lv;
		guild.data.nMemberCnt = guild.aMember.Count;
		guild.data.tWarRankTime = RankCloseTime();
		return guild;
	}

	// A ranking's close (the stand-in's time): the next Monday 00:00 of the clock the client reads (from 1970-01-01 09:00),
	// where the real-time raid's ranking closes (CpUI_BattleInfo.ApplyTimeAndTimeText), a week on from a Monday.
	static long RankCloseTime()
	{
		DateTime tStart = new DateTime(1970, 1, 1, 9, 0, 0);
		DateTime tNow = tStart.AddSeconds(Now());
		return (long)(tNow.Date.AddDays((7 - (int)tNow.DayOfWeek) % 7 + 1) - tStart).TotalSeconds;
	}

	// The guild info reply (USER 47) with that result: the guild and its members (or the ask list).
	void PushGuildInfo(NET_RESULT eResult, StandInGuild guild, List<GUILD_MEMBER_DATA_S> aMember = null)
	{
		GUILD_INFO_RES_S_TO_C res = (GUILD_INFO_RES_S_TO_C)NewReply(MSGT.USER, 47);
		res.nResult = (int)eResult;
		res.nMoney = User.nMoney;
		if (guild != null)
		{
			res.GuildData = guild.data;
			aMember = aMember ?? guild.aMember;
			res.nCnt = Math.Min(aMember.Count, res.aGuildMemberData.Length);
			aMember.CopyTo(0, res.aGuildMemberData, 0, res.nCnt);
			if (aMember.Count == 0)
				res.nCnt = 1;		// the guild alone (a find)
		}
		Push(MSGT.USER, 47, res);
	}

	// The user's row: its level, leader unit, honour and guild raid and war tries.
	GUILD_MEMBER_DATA_S UserMember(eGuildGrade eGrade)
	{
		GUILD_MEMBER_DATA_S member = Member(User.strName, User.byLevel, eGrade);
		if (User.aUnit.Count > 0)
			member.leaderUnitData = User.aUnit[0];
		member.byRaidCnt = GUILD_RAID_CNT;
		member.byWarCnt = StandInUser.GUILD_WAR_MAX;
		return member;
	}

	[Handles(MSGT.GUILD, (int)eGuildLogic.CreateReq)]
	bool GuildCreate(PACKET p)
	{
		GUILD_CREATE_REQ_C_TO_S req = Request<GUILD_CREATE_REQ_C_TO_S>(p);
		if (FindGuild(req.szGuildName) != null)
		{
			PushGuildInfo(NET_RESULT.RES_GUILD_NAME_ORVERLAP, null);
			return true;
		}
		if (User.byLevel < 10 || User.nMoney < 100000 || FindGuild(User.strGuild) != null)
		{
			PushGuildInfo(NET_RESULT.RES_GUILD_CREATE_FAILED, null);
			return true;
		}
		User.nMoney -= 100000;
		StandInGuild guild = NewGuild(aGuild.Count + 1, req.szGuildName, UserMember(eGuildGrade.eGD_Master), eGuildState.eGDS_NotAuto, 0, 0, 0);
		guild.data.szIntroduce = req.szIntroduce;
		guild.aAsk.Add(Member("Percival", LevelOf("Percival"), eGuildGrade.eGD_NewMember));	// a guildless player asks to join a new guild
		aGuild.Add(guild);
		User.strGuild = guild.data.szName;
		PushGuildInfo(NET_RESULT.RES_GUILD_CREATE_SUCCESS, FindGuild(User.strGuild));
		return true;
	}

	[Handles(MSGT.GUILD, (int)eGuildLogic.RecommendReq)]
	bool GuildRecommend(PACKET p)
	{
		GUILD_RECOMMEND_RES_S_TO_C res = (GUILD_RECOMMEND_RES_S_TO_C)NewReply(MSGT.GUILD, 3);
		foreach (StandInGuild guild in aGuild)
			if (guild.data.szName != User.strGuild && res.nCnt < res.aGuildData.Length)
				res.aGuildData[res.nCnt++] = FindGuild(guild.data.szName).data;
		Push(MSGT.GUILD, 3, res);
		return true;
	}

	// A find by name answers the guild alone (none: no guild); a find of its info answers it with its members.
	[Handles(MSGT.GUILD, (int)eGuildLogic.FindReq)]
	bool GuildFind(PACKET p)
	{
		PushGuildInfo(NET_RESULT.RES_GUILD_FIND_SUCCESS, FindGuild(Request<GUILD_FIND_REQ_C_TO_S>(p).szGuildName), new List<GUILD_MEMBER_DATA_S>());
		return true;
	}

	[Handles(MSGT.GUILD, (int)eGuildLogic.FindInfoReq)]
	bool GuildFindInfo(PACKET p)
	{
		PushGuildInfo(NET_RESULT.RES_GUILD_FIND_INFO_SUCESS, FindGuild(Request<GUILD_FIND_INFO_REQ_C_TO_S>(p).szGuildName));
		return true;
	}

	// The user's own guild, asked for by the guild screen (USER 46) and after the login (GUILD 71).
	[Handles(MSGT.USER, (int)eUserLogic.GuildInfoReq)]
	bool GuildInfo(PACKET p)
	{
		PushGuildInfo(NET_RESULT.RES_GUILD_INFO_SUCCESS, FindGuild(User.strGuild));
		return true;
	}

	[Handles(MSGT.GUILD, 71)]
	bool GuildFirstConnect(PACKET p)
	{
		PushGuildInfo(NET_RESULT.RES_GUILD_FRIST_CONNECT_SUCCESS, FindGuild(User.strGuild));
		return true;
	}

	// A join asks the guild; a guild that takes members by itself (eGDS_Auto) accepts at once (GUILD 27) and sends its info.
	[Handles(MSGT.GUILD, (int)eGuildLogic.JoinReq)]
	bool GuildJoin(PACKET p)
	{
		StandInGuild guild = FindGuild(Request<GUILD_JOIN_REQ_C_TO_S>(p).szGuildName);
		GUILD_JOIN_RES_S_TO_C res = (GUILD_JOIN_RES_S_TO_C)NewReply(MSGT.GUILD, 7);
		res.szGuildName = guild == null ? string.Empty : guild.data.szName;
		if (guild == null || FindGuild(User.strGuild) != null)
			res.nResult = (int)NET_RESULT.RES_GUILD_JOIN_FAILED;
		else if (guild.aMember.Count >= GameDefine.MAX_GUILD)
			res.nResult = (int)NET_RESULT.RES_GUILD_JOIN_FAILED_MEMBER_MAX;
		else
			res.nResult = (int)NET_RESULT.RES_GUILD_JOIN_ASK_SUCCESS;
		Push(MSGT.GUILD, 7, res);
		if (res.nResult != (int)NET_RESULT.RES_GUILD_JOIN_ASK_SUCCESS)
			return true;
		guild.aAsk.RemoveAll(m => m.szName == User.strName);
		guild.aAsk.Add(UserMember(eGuildGrade.eGD_NewMember));
		if (guild.data.byType == (byte)eGuildState.eGDS_Auto)
		{
			guild.aAsk.RemoveAll(m => m.szName == User.strName);
			guild.aMember.Add(UserMember(eGuildGrade.eGD_NewMember));
			User.strGuild = guild.data.szName;
			GUILD_SERVER_NOTICE_RES_S_TO_C notice = (GUILD_SERVER_NOTICE_RES_S_TO_C)NewReply(MSGT.GUILD, 27);
			notice.nResult = (int)NET_RESULT.RES_GUILD_SERVER_JOIN_ACCEPT;
			notice.GuildData = FindGuild(User.strGuild).data;
			Push(MSGT.GUILD, 27, notice);
			PushGuildInfo(NET_RESULT.RES_GUILD_JOIN_INFO_SUCESS, FindGuild(User.strGuild));
		}
		return true;
	}

	[Handles(MSGT.GUILD, (int)eGuildLogic.JoinCancleReq)]
	bool GuildJoinCancel(PACKET p)
	{
		foreach (StandInGuild guild in aGuild)
			guild.aAsk.RemoveAll(m => m.szName == User.strName);
		GUILD_JOIN_CANCLE_RES_S_TO_C res = (GUILD_JOIN_CANCLE_RES_S_TO_C)NewReply(MSGT.GUILD, 9);
		res.nResult = (int)NET_RESULT.RES_GUILD_JOIN_CANCLE_SUCCESS;
		Push(MSGT.GUILD, 9, res);
		return true;
	}

	[Handles(MSGT.GUILD, (int)eGuildLogic.AskListReq)]
	bool GuildAskList(PACKET p)
	{
		StandInGuild guild = FindGuild(User.strGuild);
		PushGuildInfo(NET_RESULT.RES_GUILD_ASK_LIST_SUCCESS, guild, guild == null ? null : guild.aAsk);
		return true;
	}

	// The one asking becomes a member.
	[Handles(MSGT.GUILD, (int)eGuildLogic.Accept)]
	bool GuildAccept(PACKET p)
	{
		StandInGuild guild = FindGuild(User.strGuild);
		string strTarget = Request<GUILD_ACCEPT_REQ_C_TO_S>(p).szTargetName;
		int i = guild == null ? -1 : guild.aAsk.FindIndex(m => m.szName == strTarget);
		GUILD_ACCEPT_RES_S_TO_C res = (GUILD_ACCEPT_RES_S_TO_C)NewReply(MSGT.GUILD, 14);
		res.nResult = (int)(i < 0 ? NET_RESULT.RES_GUILD_ACCEPT_FAILED : NET_RESULT.RES_GUILD_ACCEPT_SUCCESS);
		if (i >= 0)
		{
			res.MemberData = guild.aAsk[i];
			guild.aMember.Add(guild.aAsk[i]);
			guild.aAsk.RemoveAt(i);
		}
		Push(MSGT.GUILD, 14, res);
		return true;
	}

	// Leaving: the user is no longer a member (a master leaves the guild behind only when alone in it).
	[Handles(MSGT.GUILD, (int)eGuildLogic.Secede)]
	bool GuildSecede(PACKET p)
	{
		StandInGuild guild = FindGuild(User.strGuild);
		GUILD_SECEDE_RES_S_TO_C res = (GUILD_SECEDE_RES_S_TO_C)NewReply(MSGT.GUILD, 18);
		res.nResult = (int)NET_RESULT.RES_GUILD_SECEDE_FAILED;
		if (guild != null)
		{
			guild.aMember.RemoveAll(m => m.szName == User.strName);
			if (guild.aMember.Count == 0)
				aGuild.Remove(guild);
			User.strGuild = string.Empty;
			res.nResult = (int)NET_RESULT.RES_GUILD_SECEDE_SUCCESS;
			res.nSecedeTime = Now();
		}
		Push(MSGT.GUILD, 18, res);
		return true;
	}

	// The guilds ranked by their war points (GUILD 48 -> 49) or raid points (GUILD 59 -> 60), the user's guild apart.
	[Fills("GUILD_RANK_RES_S_TO_C")]
	void FillGuildWarRank(object req, object res)
	{
		FillGuildRank(res, NET_RESULT.RES_GUILD_RANK_DATA_SUCCESS, g => g.data.nWarPoint);
	}

	[Fills("GUILD_RAID_RANK_RES_S_TO_C")]
	void FillGuildRaidRank(object req, object res)
	{
		FillGuildRank(res, NET_RESULT.RES_GUILD_RAID_RANK_DATA_SUCCESS, g => g.data.nRaidPoint);
	}

	// The guild raid: the user's row in its guild keeps its tries (byRaidCnt, GUILD_RAID_CNT at the join, refilled for gems),
	// its raid points and whether it took last week's reward.
	const byte GUILD_RAID_CNT = 2;

	// The user's row in that guild (-1: none) and the row changed.
	int UserRow(StandInGuild guild)
	{
		return guild == null ? -1 : guild.aMember.FindIndex(m => m.szName == User.strName);
	}

	void ChangeUserRow(StandInGuild guild, Func<GUILD_MEMBER_DATA_S, GUILD_MEMBER_DATA_S> change)
	{
		int i = UserRow(guild);
		guild.aMember[i] = change(guild.aMember[i]);
	}

	// The entry (GUILD 44 -> 45): the time now, by which the client enters the day's stage (1900 + the weekday), and one of
	// the user's tries taken; a user of no guild or with no try left fails.
	[Handles(MSGT.GUILD, (int)eGuildLogic.RaidEnterReq)]
	bool GuildRaidEnter(PACKET p)
	{
		StandInGuild guild = FindGuild(User.strGuild);
		GUILD_RAID_ENTER_RES_S_TO_C res = (GUILD_RAID_ENTER_RES_S_TO_C)NewReply(MSGT.GUILD, 45);
		res.nResult = (int)NET_RESULT.RES_FAILED;
		if (UserRow(guild) >= 0 && guild.aMember[UserRow(guild)].byRaidCnt > 0)
		{
			ChangeUserRow(guild, m => { --m.byRaidCnt; return m; });
			res.nResult = (int)NET_RESULT.RES_SUCCESS;
			res.tTime = Now();
		}
		Push(MSGT.GUILD, 45, res);
		return true;
	}

	// Every entry carries the user's guild raid tries (the client sets its member row from them) and raid tries; an entry to
	// the raid of the raid info (Area00010's) takes one of the latter.
	[Fills("ENTER_STAGE_RES_S_TO_C")]
	void FillRaidEnter(object req, object res)
	{
		CStageData stage = CurStage();
		if (stage != null && stage.StageType == eStageType.Raid && User.byRaidCnt > 0)
			User.byRaidCnt--;
		StandInGuild guild = FindGuild(User.strGuild);
		Set(res, "byGuildRaidCnt", UserRow(guild) < 0 ? (byte)0 : guild.aMember[UserRow(guild)].byRaidCnt);
		Set(res, "byRaidCnt", User.byRaidCnt);
	}

	// A guild raid's fight: the damage the client counted (nAccuDamageInStage) adds to the guild's raid points and the
	// user's (its best fight's kept), sent as GUILD 50.
	[Fills("BATTLE_REWARD_RES_S_TO_C")]
	void FillGuildRaidPoints(object req, object res)
	{
		Set(res, "byRaidCnt", User.byRaidCnt);		// the raid tries, which the client takes after a raid's fight
		CStageData stage = CurStage();
		StandInGuild guild = FindGuild(User.strGuild);
		if (stage == null || stage.StageType != eStageType.GuildRaid || UserRow(guild) < 0)
			return;
		int nDamage = Math.Max(0, ((BATTLE_REWARD_REQ_C_TO_S)req).nAccuDamageInStage);
		guild.data.nRaidPoint += nDamage;
		ChangeUserRow(guild, m => { m.nRaidPoint += nDamage; m.nTopRaidPoint = Math.Max(m.nTopRaidPoint, nDamage); return m; });
		GUILD_MEMBER_DATA_S me = guild.aMember[UserRow(guild)];
		GUILD_RAID_POINT_UPDATE_RES_S_TO_C update = (GUILD_RAID_POINT_UPDATE_RES_S_TO_C)NewReply(MSGT.GUILD, 50);
		update.nResult = (int)NET_RESULT.RES_GUILD_RAID_POINT_UPDATE_SUCCESS;
		update.nGuildRaidPoint = guild.data.nRaidPoint;
		update.nMemberRaidPoint = me.nRaidPoint;
		update.nMemberTopRaidPoint = me.nTopRaidPoint;
		Push(MSGT.GUILD, 50, update);
		Log("[server] guild raid: " + nDamage + " damage, " + guild.data.szName + " " + guild.data.nRaidPoint + " raid points");
	}

	// With no try left, the tries refilled for the gems the client's box names (GUILD 46 -> 47).
	[Handles(MSGT.GUILD, (int)eGuildLogic.InitRemainRaidCntReq)]
	bool GuildRaidRefill(PACKET p)
	{
		StandInGuild guild = FindGuild(User.strGuild);
		GUILD_INIT_REMAIN_RAID_CNT_RES_S_TO_C res = (GUILD_INIT_REMAIN_RAID_CNT_RES_S_TO_C)NewReply(MSGT.GUILD, 47);
		res.nResult = (int)NET_RESULT.RES_GUILD_INIT_REMAIN_RAID_CNT_FAILED;
		if (UserRow(guild) >= 0 && guild.aMember[UserRow(guild)].byRaidCnt == 0 && User.nGem >= GameDefine.GUILD_RAID_INIT_RAID_CNT_GEM)
		{
			User.nGem -= GameDefine.GUILD_RAID_INIT_RAID_CNT_GEM;
			ChangeUserRow(guild, m => { m.byRaidCnt = GUILD_RAID_CNT; return m; });
			res.nResult = (int)NET_RESULT.RES_SUCCESS;
			res.byRaidCnt = GUILD_RAID_CNT;
		}
		res.nGem = User.nGem;
		Push(MSGT.GUILD, 47, res);
		return true;
	}

	// Last week's guild raid reward (GUILD 69 -> 70): a member of a guild with last week's points takes it once.
	[Handles(MSGT.GUILD, (int)eGuildLogic.RaidRewardReq)]
	bool GuildRaidReward(PACKET p)
	{
		StandInGuild guild = FindGuild(User.strGuild);
		GUILD_RAID_REWARD_RES_S_TO_C res = (GUILD_RAID_REWARD_RES_S_TO_C)NewReply(MSGT.GUILD, 70);
		res.nResult = (int)NET_RESULT.RES_GUILD_RAID_REWARD_FAILED;
		if (UserRow(guild) >= 0 && guild.data.nRaidOldPoint > 0 && guild.aMember[UserRow(guild)].byRaidReward != (byte)eGuildReward.Done)
		{
			ChangeUserRow(guild, m => { m.byRaidReward = (byte)eGuildReward.Done; return m; });
			res.nResult = (int)NET_RESULT.RES_GUILD_RAID_REWARD_SUCCESS;
		}
		Push(MSGT.GUILD, 70, res);
		return true;
	}

	void FillGuildRank(object res, NET_RESULT eResult, Func<StandInGuild, int> point)
	{
		Set(res, "nResult", (int)eResult);
		List<StandInGuild> aRanked = new List<StandInGuild>(aGuild);
		aRanked.Sort((a, b) => point(b).CompareTo(point(a)));
		GUILD_RANK_DATA_S[] aData = (GUILD_RANK_DATA_S[])Get(res, "aRankData");
		for (int i = 0; i < aRanked.Count && i < aData.Length; ++i)
		{
			StandInGuild guild = FindGuild(aRanked[i].data.szName);
			aData[i].nRanking = i + 1;
			aData[i].szGuildName = guild.data.szName;
			aData[i].nLv = guild.data.nLv;
			aData[i].nPoint = point(guild);
			aData[i].nLastRank = aRanked.Count;
			if (guild.data.szName == User.strGuild)
				Set(res, "myRankData", aData[i]);
		}
	}

	// The master sets a member's grade; handing over the mastership makes the master a new member.
	[Handles(MSGT.GUILD, (int)eGuildLogic.GradeChange)]
	bool GuildGradeChange(PACKET p)
	{
		GUILD_GRADE_CHANGE_REQ_C_TO_S req = Request<GUILD_GRADE_CHANGE_REQ_C_TO_S>(p);
		StandInGuild guild = FindGuild(User.strGuild);
		int i = guild == null ? -1 : guild.aMember.FindIndex(m => m.szName == req.szTargetName);
		int me = guild == null ? -1 : guild.aMember.FindIndex(m => m.szName == User.strName);
		GUILD_GRADE_CHANGE_RES_S_TO_C res = (GUILD_GRADE_CHANGE_RES_S_TO_C)NewReply(MSGT.GUILD, 26);
		res.szTargetName = req.szTargetName;
		res.nTargetGrade = req.nTargetGrade;
		res.nResult = (int)NET_RESULT.RES_GUILD_GRADE_CHANGE_FAILED;
		if (i >= 0 && me >= 0 && i != me && guild.aMember[me].nGrade == (int)eGuildGrade.eGD_Master && req.nTargetGrade < (int)eGuildGrade.eGD_CNT)
		{
			GUILD_MEMBER_DATA_S target = guild.aMember[i];
			target.nGrade = req.nTargetGrade;
			guild.aMember[i] = target;
			if (req.nTargetGrade == (int)eGuildGrade.eGD_Master)
			{
				GUILD_MEMBER_DATA_S master = guild.aMember[me];
				master.nGrade = (int)eGuildGrade.eGD_NewMember;
				guild.aMember[me] = master;
				guild.data.szMaster = target.szName;
			}
			res.nResult = (int)NET_RESULT.RES_GUILD_GRADE_CHANGE_SUCCESS;
		}
		Push(MSGT.GUILD, 26, res);
		return true;
	}
}

public partial class StandInUser
{
	public const byte REAL_RAID_CNT = 5;		// the real-time raid's tries a day (CpUI_RealTimeRaid shows them out of 5)
	public byte byRealRaidCnt = REAL_RAID_CNT;
	public byte byRaidCnt = 2;					// the raid's tries a day: the client's daily count, 2 (CpUI_BattleInfo.UpdateUI_MyRaidInfo)
	public int nRealRaidScore;					// the points of the real-time raids won (their stages' nClearPoint)
}

public partial class StandInServer
{
	public const int RESET_RAID_GEM = 20;		// what restoring the tries costs (RealTimeRaid.ResetRealRaidCntReq)

	int m_nInDunIdx;							// the raid room last made, and its units' health by their battle index
	readonly Dictionary<byte, int> m_aRaidHp = new Dictionary<byte, int>();

	// The user's guild, raid tries and leader unit (its party's leader, or its first unit while it owns not that one) in the user info.
	[Fills("USERINFO_RES_S_TO_C")]
	void FillGuildAndRaids(object req, object res)
	{
		StandInGuild guild = FindGuild(User.strGuild);
		object u = Get(res, "u");
		Set(u, "m_dwGuildChannel", guild == null ? 0L : guild.data.nSeq);
		Set(u, "m_szGuildName", guild == null ? string.Empty : guild.data.szName);
		Set(u, "byRealRaidCnt", User.byRealRaidCnt);
		Set(u, "byRaidCnt", User.byRaidCnt);
		long leader = User.aLeader[(int)eParty.Normal, User.aCurPartyIdx[(int)eParty.Normal]];
		Set(u, "m_nLeaderUnitSerial", User.aUnit.Exists(unit => unit.Serial == leader) || User.aUnit.Count == 0 ? leader : User.aUnit[0].Serial);
		Set(res, "u", u);
	}

	// The tries restored for the gems.
	[Handles(MSGT.RAID, (int)MSG.INDUN_UPDATE_COUNT_REQ)]
	bool RaidUpdateCount(PACKET p)
	{
		INDUN_UPDATE_COUNT_RES_S_TO_C res = (INDUN_UPDATE_COUNT_RES_S_TO_C)NewReply(MSGT.RAID, 22);
		if (User.nGem < RESET_RAID_GEM)
			res.nResult = (int)NET_RESULT.RES_NEED_MORE_GEM;
		else
		{
			User.nGem -= RESET_RAID_GEM;
			User.byRealRaidCnt = StandInUser.REAL_RAID_CNT;
		}
		res.byRealRaidCnt = User.byRealRaidCnt;
		res.nGem = User.nGem;
		Push(MSGT.RAID, 22, res);
		return true;
	}

	// The waiting room of a real-time raid stage with the user in it as its master, its party's units (as in the user info's
	// aParty_0_0) in the first slots; the user alone fills it, so the room is entered at once.
	[Handles(MSGT.RAID, (int)MSG.INDUN_ENTER_WAIT_REQ)]
	bool RaidEnterWait(PACKET p)
	{
		INDUN_ENTER_WAIT_REQ_C_TO_S req = Request<INDUN_ENTER_WAIT_REQ_C_TO_S>(p);
		CStageData stage = Tables() ? StageTbl.GetData((ushort)req.nStageIdx) : null;
		INDUN_ENTER_WAIT_RES_S_TO_C res = (INDUN_ENTER_WAIT_RES_S_TO_C)NewReply(MSGT.RAID, 8);
		if (stage == null || stage.StageType != eStageType.RealTimeRaid || User.byRealRaidCnt == 0)
		{
			res.nResult = (int)INDUN_ENTER_WAIT_RES_S_TO_C.RESULT.FAIL;
			Push(MSGT.RAID, 8, res);
			return true;
		}
		res.nInDunIdx = ++m_nInDunIdx;
		List<UNIT_DATA_S> aParty = RaidParty();
		for (int i = 0; i < aParty.Count; ++i)
		{
			res.aMember[i].byMaster = (byte)(i == 0 ? 1 : 0);
			res.aMember[i].szName = User.strName;
			res.aMember[i].byLevel = User.byLevel;
			res.aMember[i].unit = aParty[i];
		}
		Push(MSGT.RAID, 8, res);
		m_aRaidHp.Clear();
		Push(MSGT.RAID, 14, NewReply(MSGT.RAID, 14));
		return true;
	}

	// Everyone ready (the user): the fight starts.
	[Handles(MSGT.RAID, (int)eColosseumMsg.READY_COMPLETE)]
	bool RaidReadyComplete(PACKET p)
	{
		Push(MSGT.RAID, 16, NewReply(MSGT.RAID, 16));
		Push(MSGT.RAID, 18, NewReply(MSGT.RAID, 18));
		return true;
	}

	// A unit's moves, actions, bullets and buffs go to the room's other members: the user is alone in it.
	[Handles(MSGT.BATTLE, 1), Handles(MSGT.BATTLE, 3), Handles(MSGT.BATTLE, 5), Handles(MSGT.BATTLE, 15), Handles(MSGT.BATTLE, 17)]
	bool RaidRelay(PACKET p)
	{
		return true;
	}

	// A hit: its damage (the actor's attack) comes off the target's health, which the reply carries (the boss's state).
	[Handles(MSGT.BATTLE, 7)]
	bool RaidAttackHit(PACKET p)
	{
		ACT_ATTACK_HIT_REQ_C_TO_S req = Request<ACT_ATTACK_HIT_REQ_C_TO_S>(p);
		ACT_ATTACK_HIT_RES_S_TO_C res = (ACT_ATTACK_HIT_RES_S_TO_C)NewReply(MSGT.BATTLE, 8);
		res.byActorIdx = req.byActorIdx;
		res.DmgInfo = Hit(req.byActorIdx, req.byTargetIdx, req.byHitCntMax, req.byCurHit);
		Push(MSGT.BATTLE, 8, res);
		return true;
	}

	[Handles(MSGT.BATTLE, 9)]
	bool RaidSkillHit(PACKET p)
	{
		ACT_SKILL_HIT_REQ_C_TO_S req = Request<ACT_SKILL_HIT_REQ_C_TO_S>(p);
		ACT_SKILL_HIT_RES_S_TO_C res = (ACT_SKILL_HIT_RES_S_TO_C)NewReply(MSGT.BATTLE, 10);
		res.byActorIdx = req.byActorIdx;
		res.bySkillIdx = req.bySkillIdx;
		res.wSkillIdx = req.wSkillIdx;
		res.DmgInfo = Hit(req.byActorIdx, req.byTargetIdx, req.byHitCntMax, req.byCurHit);
		Push(MSGT.BATTLE, 10, res);
		return true;
	}

	[Handles(MSGT.BATTLE, 11)]
	bool RaidSkillHitList(PACKET p)
	{
		ACT_SKILL_HIT_LIST_REQ_C_TO_S req = Request<ACT_SKILL_HIT_LIST_REQ_C_TO_S>(p);
		ACT_SKILL_HIT_LIST_RES_S_TO_C res = (ACT_SKILL_HIT_LIST_RES_S_TO_C)NewReply(MSGT.BATTLE, 12);
		res.nIndunIdx = req.nIndunIdx;
		res.byActorIdx = req.byActorIdx;
		res.bySkillIdx = req.bySkillIdx;
		res.wSkillIdx = req.wSkillIdx;
		for (int i = 0; i < res.aDmgInfo.Length; ++i)
			res.aDmgInfo[i] = req.aTargetIdx[i] == byte.MaxValue ? new DMG_INFO(true) : Hit(req.byActorIdx, req.aTargetIdx[i], req.byHitCntMax, req.byCurHit);
		Push(MSGT.BATTLE, 12, res);
		return true;
	}

	// The units of the user's party (the normal party in use, its five unit positions) in order: the room's members.
	List<UNIT_DATA_S> RaidParty()
	{
		List<UNIT_DATA_S> aParty = new List<UNIT_DATA_S>();
		for (int i = 0; i < (int)ePartyPos.Pet; ++i)
			if (User.PartyUnit(i) != null)
				aParty.Add(User.PartyUnit(i).Value);
		return aParty;
	}

	// The unit of a battle index in the raid: the room's members, then the stage's mobs (ePartyPos.CNT on), each its code.
	UNIT_DATA_S RaidUnit(byte byIdx)
	{
		UNIT_DATA_S unit = new UNIT_DATA_S(true);
		CStageData stage = CurStage();
		if (byIdx < (int)ePartyPos.CNT)
		{
			List<UNIT_DATA_S> aParty = RaidParty();
			return byIdx < aParty.Count ? aParty[byIdx] : unit;
		}
		CMobGenInfo mob = stage.aMobInfo[0];
		int nMob = byIdx - (int)ePartyPos.CNT;
		CUnitData data = nMob < mob.aMobCode.Length ? UnitTbl.GetData(mob.aMobCode[nMob]) : null;
		unit.wIdx = data == null ? (ushort)0 : data.wIdx;
		unit.byLevel = (byte)mob.nBaseLv;
		return unit;
	}

	DMG_INFO Hit(byte byActor, byte byTarget, byte byHitCntMax, byte byCurHit)
	{
		DMG_INFO dmg = new DMG_INFO(true);
		dmg.byTargetIdx = byTarget;
		dmg.byActionResult = (byte)eActResult.Success;
		dmg.byHitCntMax = byHitCntMax;
		dmg.byCurHit = byCurHit;
		dmg.byDmgType = (byte)eDmgType.Dmg;
		// the actor's attack a hit, less the target's defence as the game reckons it (ClientBattleSys.ApplyDamage_Server)
		UNIT_DATA_S target = RaidUnit(byTarget);
		if (!m_aRaidHp.ContainsKey(byTarget))
			m_aRaidHp[byTarget] = (int)Ability(target)[(int)eAbility.Health_Max];
		float fDmg = Ability(RaidUnit(byActor))[(int)eAbility.AD] / Math.Max(1, (int)byHitCntMax);
		float fDef = Ability(target)[(int)eAbility.ADDef];
		int nLv = Math.Min((int)target.byLevel, 70);
		if (fDef + 700f - nLv != 0f)
			fDmg -= fDmg * fDef * (100 - nLv) / (fDef + 700f - nLv) / 100f;
		dmg.nDmg = Math.Max(1, (int)fDmg);
		m_aRaidHp[byTarget] = Math.Max(0, m_aRaidHp[byTarget] - dmg.nDmg);
		dmg.nTargetHP = m_aRaidHp[byTarget];
		dmg.nActorHP = -1;
		Log("[server] raid hit " + byActor + " -> " + byTarget + ": " + dmg.nDmg + ", health left " + dmg.nTargetHP);
		return dmg;
	}

	// A won real-time raid takes one of its tries and adds its points.
	[Fills("BATTLE_REWARD_RES_S_TO_C")]
	void FillRaidReward(object req, object res)
	{
		CStageData stage = CurStage();
		if (stage == null || stage.StageType != eStageType.RealTimeRaid)
			return;
		if ((byte)Get(req, "byWin") == 1 && User.byRealRaidCnt > 0)
		{
			--User.byRealRaidCnt;
			User.nRealRaidScore += (int)stage.nClearPoint;
		}
		Set(res, "byRealRaidCnt", User.byRealRaidCnt);
	}
}

public partial class StandInUser
{
	public int nKingdomWarScore;				// the user's kingdom war points
	public byte byKingdomWarReward = 1;			// 1: the kingdom war's reward is due
	public byte byRealRaidReward = 1, byRaidReward = 1;	// 1: the raid ranking's reward is due (the real-time raid's, the other's)
}

public partial class StandInServer
{
	// The other players the stand-in holds (the guilds' masters and members, the one asking to join a new guild) with their points: name, level, kingdom,
	// party raid, real-time raid and kingdom war points.
	public class StandInPlayer
	{
		public string strName;
		public byte byLevel, byKingdom;
		public int nRaidScore, nRealRaidScore, nKingdomWarScore;
	}

	public static readonly List<StandInPlayer> aPlayer = new List<StandInPlayer>
	{
		new StandInPlayer { strName = "Arthur", byLevel = 20, byKingdom = 1, nRaidScore = 900, nRealRaidScore = 700, nKingdomWarScore = 1200 },
		new StandInPlayer { strName = "Lancelot", byLevel = 12, byKingdom = 2, nRaidScore = 400, nRealRaidScore = 300, nKingdomWarScore = 800 },
		new StandInPlayer { strName = "Sigurd", byLevel = 20, byKingdom = 2, nRaidScore = 650, nRealRaidScore = 500, nKingdomWarScore = 1000 },
		new StandInPlayer { strName = "Fafnir", byLevel = 12, byKingdom = 3, nRaidScore = 200, nRealRaidScore = 100, nKingdomWarScore = 300 },
		new StandInPlayer { strName = "Percival", byLevel = 11, byKingdom = 1, nRaidScore = 50, nRealRaidScore = 50, nKingdomWarScore = 100 },
	};

	// The level of one of those players.
	static byte LevelOf(string strName)
	{
		return aPlayer.Find(pl => pl.strName == strName).byLevel;
	}

	// The user and the others ranked by those points (the highest first, rank 1).
	List<StandInPlayer> Ranked(Func<StandInPlayer, int> score)
	{
		List<StandInPlayer> aRanked = new List<StandInPlayer>(aPlayer);
		aRanked.Add(new StandInPlayer { strName = User.strName, byLevel = User.byLevel, byKingdom = User.byKingdom,
			nRealRaidScore = User.nRealRaidScore, nKingdomWarScore = User.nKingdomWarScore });
		aRanked.Sort((a, b) => score(b).CompareTo(score(a)));
		return aRanked;
	}

	LEADER_UNIT_DATA_S Leader(StandInPlayer player)
	{
		LEADER_UNIT_DATA_S leader = new LEADER_UNIT_DATA_S();
		leader.Equip = new long[4];
		leader.wIdx = player.strName == User.strName && User.aUnit.Count > 0 ? User.aUnit[0].wIdx : (ushort)1;
		leader.byLevel = player.byLevel;
		return leader;
	}

	// The user's raid data (RAID 1) of the real-time raid (byType 0, eRaidType.RaidRaid) and the other (1): its rank among
	// the players by those points and its points, which the raid tabs' "my info" and their friends' list show.
	void PushRaidInfo()
	{
		for (byte byType = 0; byType < 2; ++byType)
		{
			Func<StandInPlayer, int> score = pl => byType == 0 ? pl.nRealRaidScore : pl.nRaidScore;
			List<StandInPlayer> aRanked = Ranked(score);
			int i = aRanked.FindIndex(pl => pl.strName == User.strName);
			RAID_INFO_RES_S_TO_C res = (RAID_INFO_RES_S_TO_C)NewReply(MSGT.RAID, 1);
			res.byType = byType;
			res.RaidData.szUserName = User.strName;
			res.RaidData.nRanking = i + 1;
			res.RaidData.nScore = score(aRanked[i]);
			res.RaidData.nJoinNum = 1;
			res.RaidData.byPercent = (byte)((i + 1) * 100 / aRanked.Count);
			res.RaidData.nOldRanking = res.RaidData.nRanking;		// the place its ranking reward goes by, and whether it is due
			res.RaidData.byOldPercent = res.RaidData.byPercent;
			res.RaidData.byRewardState = byType == 0 ? User.byRealRaidReward : User.byRaidReward;
			Push(MSGT.RAID, 1, res);
		}
	}

	// A profile visited (USER 132 -> 133): the user's or a player's the stand-in holds (the friends', the guilds' members, the
	// ranked and the arena's rival), with its level (exp at its start), leader unit and guild; an unknown name fails.
	[Handles(MSGT.USER, (int)MSG_USER.visit_user_req)]
	bool VisitUser(PACKET p)
	{
		string strName = Request<VISIT_USER_REQ_C_TO_S>(p).szUserName;
		StandInPlayer player = strName == User.strName ? new StandInPlayer { strName = strName, byLevel = User.byLevel }
			: aPlayer.Find(pl => pl.strName == strName);
		VISIT_USER_RES_S_TO_C res = (VISIT_USER_RES_S_TO_C)NewReply(MSGT.USER, 133);
		res.szUserName = strName;
		if (Array.IndexOf(PLAYERS, strName) >= 0)
		{
			FRIEND_DATA_S friend = Player(strName, FRIEND_DATA.FRIEND_FLAG.NORMAL);
			res.nLevel = friend.byLevel;
			res.UnitData[0] = friend.leaderUnitData;
		}
		else if (player != null)
		{
			res.nLevel = player.byLevel;
			res.UnitData[0].wIdx = Leader(player).wIdx;
			res.UnitData[0].byLevel = player.byLevel;
		}
		else if (strName == ARENA_RIVAL)
		{
			res.nLevel = RIVAL_LEVEL;		// the arena's rival: her level and leader as her arena info has them
			res.UnitData[0] = RIVAL_LEADER;
		}
		else
			res.nResult = (int)NET_RESULT.RES_FAILED;
		res.nExp = strName == User.strName ? User.nExp : LevelStartExp(res.nLevel);
		res.szGuildName = GuildNameOf(strName);
		Push(MSGT.USER, 133, res);
		return true;
	}

	// A player's exp where the stand-in keeps none: the start of its level (UserExpData).
	static int LevelStartExp(int nLevel)
	{
		CUserExpData exp = Tables() ? UserExpTbl.GetData(nLevel + 1) : null;
		return exp == null ? 0 : exp.nPrevNeedTotalExp;
	}

	// The name of the guild whose member the player of that name is, else empty.
	string GuildNameOf(string strName)
	{
		StandInGuild guild = aGuild.Find(g => g.aMember.Exists(m => m.szName == strName));
		return guild == null ? string.Empty : guild.data.szName;
	}

	// The kingdom war's reward (KINGDOM_WAR 6 -> 7), once: the rewards of the reward tab's first tier (KwRewData) whose range
	// (a rank percent) holds the user's place by its points, as gifts of the kingdom war in the box, which is sent anew.
	[Fills("RECEIVE_KINGDOM_WAR_REWARD_RES_S_TO_C")]
	void FillKingdomWarReward(object req, object res)
	{
		if (!Claim(ref User.byKingdomWarReward, res) || !Tables())
			return;
		List<StandInPlayer> aRanked = Ranked(pl => pl.nKingdomWarScore);
		int nPercent = (aRanked.FindIndex(pl => pl.strName == User.strName) + 1) * 100 / aRanked.Count;
		CKwRewData tier = Tier(KwRewTbl.GetData, t => t.nRange, nPercent);
		long nSerial = 5001;
		foreach (GIFT_DATA_S g in User.aGift)
			nSerial = Math.Max(nSerial, g.nSerial + 1);
		for (int i = 0; tier != null && i < tier.aReward.Length; ++i)
		{
			if (tier.aReward[i].nType < 0)
				continue;
			GIFT_DATA_S gift = StandInUser.NewGift(nSerial++, tier.aReward[i].Code, tier.aReward[i].nValue, (eRewardType)tier.aReward[i].nType);
			gift.byGiftType = (byte)eGiftType.KingdomWarReward;
			User.aGift.Add(gift);
		}
		RefreshGift(default(PACKET));
	}

	// The raid ranking's reward (RAID 5 -> 6), once a raid: the rewards of its reward tab's tier (RealRaidRewData for the
	// real-time raid, eR_Kazeaze; RaidRewData for the other) whose range (a rank percent) holds the user's place by its
	// points, paid into aGacha; a second claim is answered as received already.
	[Fills("RECEIVE_RAID_REWARD_RES_S_TO_C")]
	void FillRaidRankReward(object req, object res)
	{
		bool bReal = (byte)Get(req, "byType") == (byte)eRaid.eR_Kazeaze;
		if (!(bReal ? Claim(ref User.byRealRaidReward, res) : Claim(ref User.byRaidReward, res)) || !Tables())
			return;
		List<StandInPlayer> aRanked = Ranked(pl => bReal ? pl.nRealRaidScore : pl.nRaidScore);
		int nPercent = (aRanked.FindIndex(pl => pl.strName == User.strName) + 1) * 100 / aRanked.Count;
		sRaidRewardInfo[] aReward = bReal ? Tier(RealRaidRewTbl.GetData, t => t.nRange, nPercent)?.aReward
			: Tier(RaidRewTbl.GetData, t => t.nRange, nPercent)?.aReward;
		REWARD_S[] aGacha = (REWARD_S[])Get(res, "aGacha");
		for (int i = 0; aReward != null && i < aReward.Length && i < aGacha.Length; ++i)
			if (aReward[i].nType >= 0)
				Pay(aReward[i].nType, aReward[i].Code, aReward[i].nValue, ref aGacha[i]);
		Log("[server] raid ranking reward: " + (bReal ? "real-time raid" : "raid") + ", place " + nPercent + "%");
	}

	// A raid ranking (RAID 2): the friends' (types 0 and 2, RAID 4: the user's friends; the client adds the user) or the
	// whole (1 and 3, RAID 3), of the party raid (0, 1) or the real-time raid (2, 3).
	[Handles(MSGT.RAID, 2)]
	bool RaidRank(PACKET p)
	{
		byte byType = Request<RAID_RANK_INFO_REQ_C_TO_S>(p).byRankType;
		Func<StandInPlayer, int> score = pl => byType < 2 ? pl.nRaidScore : pl.nRealRaidScore;
		List<StandInPlayer> aRanked = Ranked(score);
		bool bFriend = byType % 2 == 0;
		int nMsg = bFriend ? 4 : 3;
		object res = NewReply(MSGT.RAID, nMsg);
		RAID_RANK_DATA_S[] aData = (RAID_RANK_DATA_S[])Get(res, "aRankData");
		int n = bFriend ? FillFriendRanks(aData, aRanked, score) : 0;
		for (int i = 0; !bFriend && i < aRanked.Count && n < aData.Length; ++i)
		{
			aData[n].szUserName = aRanked[i].strName;
			aData[n].byLevel = aRanked[i].byLevel;
			aData[n].nRanking = i + 1;
			aData[n].nScore = score(aRanked[i]);
			aData[n].nJoinNum = 1;
			aData[n].byKingdom = aRanked[i].byKingdom;
			aData[n].LeaderUnitData = Leader(aRanked[i]);
			++n;
		}
		Set(res, "wCnt", n);
		Set(res, "byRankType", byType);
		Push(MSGT.RAID, nMsg, res);
		return true;
	}

	// A friends' ranking's entries (KINGDOM_WAR_RANK_DATA_S, RAID_RANK_DATA_S): the user's friends, each at its place among
	// the user and the others ranked by those points (none held for one who is not of them); returns their count.
	int FillFriendRanks<T>(T[] aData, List<StandInPlayer> aRanked, Func<StandInPlayer, int> score)
	{
		List<FRIEND_DATA_S> aFriend = User.aFriend.FindAll(f => f.byFlag == (byte)FRIEND_DATA.FRIEND_FLAG.NORMAL);
		int n = Math.Min(aFriend.Count, aData.Length);
		for (int i = 0; i < n; ++i)
		{
			StandInPlayer player = aPlayer.Find(pl => pl.strName == aFriend[i].szFriendName);
			int nScore = player == null ? 0 : score(player);
			object data = aData[i];
			LEADER_UNIT_DATA_S leader = (LEADER_UNIT_DATA_S)Get(data, "LeaderUnitData");
			leader.wIdx = aFriend[i].leaderUnitData.wIdx;
			leader.byLevel = aFriend[i].leaderUnitData.byLevel;
			Set(data, "szUserName", aFriend[i].szFriendName);
			Set(data, "byLevel", aFriend[i].byLevel);
			Set(data, "nRanking", aRanked.FindAll(pl => score(pl) > nScore).Count + 1);
			Set(data, "nScore", nScore);
			Set(data, "nJoinNum", 1);
			Set(data, "LeaderUnitData", leader);
			aData[i] = (T)data;
		}
		return n;
	}

	// The kingdom war ranking (KINGDOM_WAR 2 -> 3): the user and the others by their points; for the friends' (type 3)
	// the user's friends (FillFriendRanks), and the client adds the user itself; it takes all the entries and sorts them
	// by rank, so the unused ones come last.
	[Fills("KINGDOM_WAR_RANK_INFO_RES_S_TO_C")]
	void FillKingdomWarRank(object req, object res)
	{
		KINGDOM_WAR_RANK_DATA_S[] aData = (KINGDOM_WAR_RANK_DATA_S[])Get(res, "aRankData");
		Func<StandInPlayer, int> score = pl => pl.nKingdomWarScore;
		List<StandInPlayer> aRanked = Ranked(score);
		if ((byte)Get(req, "byRankType") == (byte)CpUI_BattleInfo.eUIState.Guild_Raid_Member)
		{
			for (int i = FillFriendRanks(aData, aRanked, score); i < aData.Length; ++i)
				aData[i].nRanking = int.MaxValue;
			return;
		}
		for (int i = 0; i < aRanked.Count && i < aData.Length; ++i)
		{
			aData[i].szUserName = aRanked[i].strName;
			aData[i].byLevel = aRanked[i].byLevel;
			aData[i].nRanking = i + 1;
			aData[i].nScore = aRanked[i].nKingdomWarScore;
			aData[i].nJoinNum = 1;
			aData[i].LeaderUnitData = Leader(aRanked[i]);
		}
	}
}
