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
		public int nOldRanking;		// its place in last week's war ranking (0: none)
		public Dictionary<string, byte> aWarFlag = new Dictionary<string, byte>();	// its members' flags left in the war (none held: 3)
		public List<GUILD_LOG_DATA_S> aWarLog = new List<GUILD_LOG_DATA_S>();		// the war's fights, the latest first
	}

	public readonly List<StandInGuild> aGuild = WithPast(new List<StandInGuild>
	{
		NewGuild(1, "Knights", Member("Arthur", LevelOf("Arthur"), eGuildGrade.eGD_Master), eGuildState.eGDS_Auto, 1500, 500, 300, "Lancelot"),
		NewGuild(2, "Dragons", Member("Sigurd", LevelOf("Sigurd"), eGuildGrade.eGD_Master), eGuildState.eGDS_NotAuto, 2500, 200, 450, "Fafnir"),
	});

	// Knights' past, its members' doing before the user joined: yesterday's attendance and last week's war ranking (its rewards due).
	static List<StandInGuild> WithPast(List<StandInGuild> aGuilds)
	{
		aGuilds[0].data.wBeforeAttend = 12;
		aGuilds[0].nOldRanking = 1;
		return aGuilds;
	}

	// A guild of that master (its member row), exp, raid and war points; the skills learned with them (the first two, GuildS000/1).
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
		member.byWarCnt = StandInUser.GUILD_WAR_MAX;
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
		if (guild.data.nLv == 0)		// its first level (a level up raises it), and its skill points
		{
			for (int lv = 1; GuildExpTbl.GetData(lv) != null; ++lv)
				if (guild.data.nExp >= GuildExpTbl.GetData(lv).nPrevGuildExp)
					guild.data.nLv = lv;
			guild.data.bySkillPoint = SkillPoints(guild);
		}
		guild.data.nMemberCnt = guild.aMember.Count;
		guild.data.tWarRankTime = RankCloseTime();
		return guild;
	}

	// A guild's skill points: its level's (GameDefine.GUILD_SKILL_RATE a level, what a reset gives back) less its skills' levels.
	static byte SkillPoints(StandInGuild guild)
	{
		int nPoint = guild.data.nLv * GameDefine.GUILD_SKILL_RATE;
		foreach (byte byLv in guild.data.aSkill)
			nPoint -= byLv;
		return (byte)nPoint;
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
			UserRow(guild);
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
		foreach (string strAsking in new[] { "Percival", "Gawain", "Tristan", "Galahad" })	// the guildless players ask to join a new guild
			guild.aAsk.Add(Member(strAsking, LevelOf(strAsking), eGuildGrade.eGD_NewMember));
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

	// The user's row in that guild changed (its row: UserRow).
	void ChangeUserRow(StandInGuild guild, Func<GUILD_MEMBER_DATA_S, GUILD_MEMBER_DATA_S> change)
	{
		int i = UserRow(guild);
		guild.aMember[i] = change(guild.aMember[i]);
	}

	// A guild job: given the user's guild (null: none) it fills the blank reply and gives its result.
	delegate NET_RESULT GuildJob<T>(StandInGuild guild, ref T res);

	// A guild job's reply (GUILD nMsg), for the user's guild (where bMaster, only one the user is the master of): the job's,
	// its result set, is sent; then what follows it (null: nothing), given the guild and the result.
	bool GuildReply<T>(int nMsg, bool bMaster, GuildJob<T> job, Action<StandInGuild, NET_RESULT> then = null)
	{
		StandInGuild guild = bMaster ? MasterGuild() : FindGuild(User.strGuild);
		T res = (T)NewReply(MSGT.GUILD, nMsg);
		NET_RESULT eResult = job(guild, ref res);
		object reply = res;
		Set(reply, "nResult", (int)eResult);
		Push(MSGT.GUILD, nMsg, reply);
		if (then != null)
			then(guild, eResult);
		return true;
	}

	// The rewards of a reward tab's tier (null: none; a slot of a type below 0 is empty) put in the box as gifts of that
	// kind, their serials after the box's last.
	void AddTierGifts(object tier, eGiftType eType)
	{
		long nSerial = 5001;
		foreach (GIFT_DATA_S g in User.aGift)
			nSerial = Math.Max(nSerial, g.nSerial + 1);
		foreach (object reward in tier == null ? new object[0] : (Array)Get(tier, "aReward"))
		{
			int nType = (int)Get(reward, "nType");
			if (nType < 0)
				continue;
			GIFT_DATA_S gift = StandInUser.NewGift(nSerial++, (string)Get(reward, "Code"), (int)Get(reward, "nValue"), (eRewardType)nType);
			gift.byGiftType = (byte)eType;
			User.aGift.Add(gift);
		}
	}

	// The entry (GUILD 44 -> 45): the time now, by which the client enters the day's stage (1900 + the weekday), and one of
	// the user's tries taken; a user of no guild or with no try left fails.
	[Handles(MSGT.GUILD, (int)eGuildLogic.RaidEnterReq)]
	bool GuildRaidEnter(PACKET p)
	{
		return GuildReply(45, false, (StandInGuild guild, ref GUILD_RAID_ENTER_RES_S_TO_C res) =>
		{
			int i = UserRow(guild);
			if (i < 0 || guild.aMember[i].byRaidCnt == 0)
				return NET_RESULT.RES_FAILED;
			ChangeUserRow(guild, m => { --m.byRaidCnt; return m; });
			res.tTime = Now();
			return NET_RESULT.RES_SUCCESS;
		});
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
		int i = UserRow(guild);
		Set(res, "byGuildRaidCnt", i < 0 ? (byte)0 : guild.aMember[i].byRaidCnt);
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
		int i = UserRow(guild);
		if (stage == null || stage.StageType != eStageType.GuildRaid || i < 0)
			return;
		int nDamage = Math.Max(0, ((BATTLE_REWARD_REQ_C_TO_S)req).nAccuDamageInStage);
		guild.data.nRaidPoint += nDamage;
		ChangeUserRow(guild, m => { m.nRaidPoint += nDamage; m.nTopRaidPoint = Math.Max(m.nTopRaidPoint, nDamage); return m; });
		GUILD_MEMBER_DATA_S me = guild.aMember[i];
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
		return GuildReply(47, false, (StandInGuild guild, ref GUILD_INIT_REMAIN_RAID_CNT_RES_S_TO_C res) =>
		{
			NET_RESULT eResult = NET_RESULT.RES_GUILD_INIT_REMAIN_RAID_CNT_FAILED;
			int i = UserRow(guild);
			if (i >= 0 && guild.aMember[i].byRaidCnt == 0 && User.nGem >= GameDefine.GUILD_RAID_INIT_RAID_CNT_GEM)
			{
				User.nGem -= GameDefine.GUILD_RAID_INIT_RAID_CNT_GEM;
				ChangeUserRow(guild, m => { m.byRaidCnt = GUILD_RAID_CNT; return m; });
				eResult = NET_RESULT.RES_SUCCESS;
				res.byRaidCnt = GUILD_RAID_CNT;
			}
			res.nGem = User.nGem;
			return eResult;
		});
	}

	// Last week's guild raid reward (GUILD 69 -> 70): a member of a guild with last week's points takes it once, as gifts.
	[Handles(MSGT.GUILD, (int)eGuildLogic.RaidRewardReq)]
	bool GuildRaidReward(PACKET p)
	{
		return GuildReply(70, false, (StandInGuild guild, ref GUILD_RAID_REWARD_RES_S_TO_C res) =>
		{
			int i = UserRow(guild);
			if (i < 0 || guild.data.nRaidOldPoint <= 0 || guild.aMember[i].byRaidReward == (byte)eGuildReward.Done)
				return NET_RESULT.RES_GUILD_RAID_REWARD_FAILED;
			ChangeUserRow(guild, m => { m.byRaidReward = (byte)eGuildReward.Done; return m; });
			// paid as the guild raid's gifts in the box: RaidRewData's tier of the guild's place by last week's points
			List<StandInGuild> aRanked = new List<StandInGuild>(aGuild);
			aRanked.Sort((a, b) => b.data.nRaidOldPoint.CompareTo(a.data.nRaidOldPoint));
			AddTierGifts(Tables() ? Tier(RaidRewTbl.GetData, t => t.nRange, (aRanked.IndexOf(guild) + 1) * 100 / aRanked.Count) : null,
				eGiftType.GuildRaid);
			return NET_RESULT.RES_GUILD_RAID_REWARD_SUCCESS;
		}, (guild, eResult) => RefreshGift(default(PACKET)));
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
			aData[i].nOldRanking = aRanked[i].nOldRanking;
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
	public long nGuildAttendDay = -1, nGuildContributeDay = -1;	// the stand-in days of the user's last guild attendance and donation
	public byte byGuildAttendReward = 1, byGuildWarReward = 1;		// 1: a guild's reward of yesterday's attendance, of last week's war, due
}

public partial class StandInServer
{
	// A donation's kinds (eGuildContribute, at the client's costs, Guild.SendGuild_Contribute): its gold and gems, and the guild
	// exp and points it gives (what the donate tab shows, STR_GUILD60-65).
	public static readonly int[,] GUILD_CONTRIBUTE = { { 50000, 0, 100, 100 }, { 100000, 0, 250, 250 }, { 0, 150, 1000, 1100 } };

	// The user's row in that guild (-1: none) with its day's attendance and donation (done today: 1), as the guild info sends it.
	int UserRow(StandInGuild guild)
	{
		int i = guild == null ? -1 : guild.aMember.FindIndex(m => m.szName == User.strName);
		if (i < 0)
			return i;
		GUILD_MEMBER_DATA_S row = guild.aMember[i];
		row.byAttend = (byte)(User.nGuildAttendDay == Today() ? eGuildAttend.Done : 0);
		row.byContribute = (byte)(User.nGuildContributeDay == Today() ? 1 : 0);
		row.byAttendReward = (byte)(User.byGuildAttendReward == 1 ? 0 : eGuildReward.Done);
		row.byWarReward = (byte)(User.byGuildWarReward == 1 ? 0 : eGuildReward.Done);
		guild.aMember[i] = row;
		return i;
	}

	// The user's guild where the user is its master, else null.
	StandInGuild MasterGuild()
	{
		StandInGuild guild = FindGuild(User.strGuild);
		return guild != null && guild.data.szMaster == User.strName ? guild : null;
	}

	// The master opens the guild (eGDS_Auto: the one asking joins at once) or has it take members by request.
	[Handles(MSGT.GUILD, (int)eGuildLogic.StateChangeReq)]
	bool GuildStateChange(PACKET p)
	{
		GUILD_STATE_CHANGE_REQ_C_TO_S req = Request<GUILD_STATE_CHANGE_REQ_C_TO_S>(p);
		return GuildReply(11, true, (StandInGuild guild, ref GUILD_STATE_CHANGE_RES_S_TO_C res) =>
		{
			if (guild == null || req.byType > (byte)eGuildState.eGDS_NotAuto)
				return NET_RESULT.RES_GUILD_STATE_CHANGE_FAILED;
			guild.data.byType = req.byType;
			res.byType = req.byType;
			Log("[server] guild " + guild.data.szName + " takes members " + (guild.data.byType == (byte)eGuildState.eGDS_Auto ? "by themselves" : "by request"));
			return NET_RESULT.RES_GUILD_STATE_CHANGE_SUCCESS;
		});
	}

	// The one asking is refused: off the ask list.
	[Handles(MSGT.GUILD, (int)eGuildLogic.Refusal)]
	bool GuildRefusal(PACKET p)
	{
		string strTarget = Request<GUILD_REFUSAL_REQ_C_TO_S>(p).szTargetName;
		return GuildReply(16, false, (StandInGuild guild, ref GUILD_REFUSAL_RES_S_TO_C res) =>
		{
			res.szTargetName = strTarget;
			return guild != null && guild.aAsk.RemoveAll(m => m.szName == strTarget) > 0
				? NET_RESULT.RES_GUILD_REFUSAL_SUCCESS : NET_RESULT.RES_GUILD_REFUSAL_FAILED;
		});
	}

	// The guild's intro and notice, as typed.
	[Handles(MSGT.GUILD, (int)eGuildLogic.IntroduceChange)]
	bool GuildIntroduceChange(PACKET p)
	{
		return GuildTextChange(20, "szIntroduce", Request<GUILD_INTRODUCE_CHANGE_REQ_C_TO_S>(p), NET_RESULT.RES_GUILD_INTRODUCE_CHANGE_SUCCESS);
	}

	[Handles(MSGT.GUILD, (int)eGuildLogic.NoticeChange)]
	bool GuildNoticeChange(PACKET p)
	{
		return GuildTextChange(22, "szNotice", Request<GUILD_NOTICE_CHANGE_REQ_C_TO_S>(p), NET_RESULT.RES_GUILD_NOTICE_CHANGE_SUCCESS);
	}

	// The guild's text of that field (its intro, its notice) as the request typed it, kept and sent back in the reply (GUILD
	// nMsg), its result eDone; with no guild the reply is blank (its result 0).
	bool GuildTextChange(int nMsg, string strField, object req, NET_RESULT eDone)
	{
		return GuildReply(nMsg, false, (StandInGuild guild, ref object res) =>
		{
			if (guild == null)
				return NET_RESULT.RES_SUCCESS;
			object data = guild.data;
			Set(data, strField, Get(req, strField));
			guild.data = (GUILD_DATA_S)data;
			Set(res, strField, Get(guild.data, strField));
			return eDone;
		});
	}

	// The master kicks a member (not the master): off the member list.
	[Handles(MSGT.GUILD, (int)eGuildLogic.GradeKick)]
	bool GuildMemberKick(PACKET p)
	{
		string strTarget = Request<GUILD_MEMBER_KICK_REQ_C_TO_S>(p).szTargetName;
		return GuildReply(24, true, (StandInGuild guild, ref GUILD_MEMBER_KICK_RES_S_TO_C res) =>
		{
			res.szTargetName = strTarget;
			return guild != null && strTarget != User.strName && guild.aMember.RemoveAll(m => m.szName == strTarget) > 0
				? NET_RESULT.RES_GUILD_MEMBER_KICK_SUCCESS : NET_RESULT.RES_GUILD_MEMBER_KICK_FAILED;
		});
	}

	// The day's attendance, once: the guild's count of today's attendance rises.
	[Handles(MSGT.GUILD, (int)eGuildLogic.AttendReq)]
	bool GuildAttend(PACKET p)
	{
		return GuildReply(29, false, (StandInGuild guild, ref GUILD_ATTEND_RES_S_TO_C res) =>
		{
			if (guild == null || User.nGuildAttendDay == Today())
				return NET_RESULT.RES_GUILD_ATTEND_FAILED;
			User.nGuildAttendDay = Today();
			++guild.data.wNowAttend;
			return NET_RESULT.RES_GUILD_ATTEND_SUCCESS;
		});
	}

	// The day's donation, once: its kind's gold or gems taken (the new balances sent), its guild exp and points added (GUILD 34).
	[Handles(MSGT.GUILD, (int)eGuildLogic.ContributeReq)]
	bool GuildContribute(PACKET p)
	{
		int k = Request<GUILD_CONTRIBUTE_REQ_C_TO_S>(p).byContributeGrade;
		return GuildReply(33, false, (StandInGuild guild, ref GUILD_CONTRIBUTE_RES_S_TO_C res) =>
		{
			res.byContributeGrade = (byte)k;
			if (guild == null || k >= GUILD_CONTRIBUTE.GetLength(0) || User.nGuildContributeDay == Today())
				return NET_RESULT.RES_GUILD_CONTRIBUTE_FAILED;
			if (User.nMoney < GUILD_CONTRIBUTE[k, 0] || User.nGem < GUILD_CONTRIBUTE[k, 1])
				return NET_RESULT.RES_GUILD_CONTRIBUTE_MORE_COST;
			User.nMoney -= GUILD_CONTRIBUTE[k, 0];
			User.nGem -= GUILD_CONTRIBUTE[k, 1];
			User.nGuildContributeDay = Today();
			guild.data.nExp += GUILD_CONTRIBUTE[k, 2];
			guild.data.nPoint += GUILD_CONTRIBUTE[k, 3];
			res.byContributeNum = 1;
			return NET_RESULT.RES_GUILD_CONTRIBUTE_SUCCESS;
		}, (guild, eResult) =>
		{
			if (eResult != NET_RESULT.RES_GUILD_CONTRIBUTE_SUCCESS)
				return;
			PushBalances();
			GUILD_UPDATE_EXP_POINT_RES_S_TO_C upd = (GUILD_UPDATE_EXP_POINT_RES_S_TO_C)NewReply(MSGT.GUILD, 34);
			upd.nResult = (int)NET_RESULT.RES_GUILD_UPDATE_EXP_POINT_SUCCESS;
			upd.nGExp = guild.data.nExp;
			upd.nGPoint = guild.data.nPoint;
			Push(MSGT.GUILD, 34, upd);
		});
	}

	// Yesterday's attendance's reward, once: honour by its tier (the client's, Guild.RecvGuildAttendReward: 1-4 attended 1, 5-9 2,
	// 10-19 3, 20-29 4, 30 on 5), ten a tier, the member's new honour sent (GUILD 35).
	[Handles(MSGT.GUILD, (int)eGuildLogic.AttendRewardReq)]
	bool GuildAttendReward(PACKET p)
	{
		return GuildReply(31, false, (StandInGuild guild, ref GUILD_ATTEND_REWARD_RES_S_TO_C res) =>
		{
			int i = UserRow(guild);
			if (i < 0 || guild.data.wBeforeAttend == 0 || User.byGuildAttendReward != 1)
				return NET_RESULT.RES_GUILD_ATTEND_REWARD_FAILED;
			User.byGuildAttendReward = 0;
			res.wAttendNum = guild.data.wBeforeAttend;
			int nTier = Array.FindLastIndex(new[] { 0, 1, 5, 10, 20, 30 }, n => guild.data.wBeforeAttend >= n);
			ChangeUserRow(guild, m => { m.nGuildPoint += 10 * nTier; return m; });
			return NET_RESULT.RES_GUILD_ATTEND_REWARD_SUCCESS;
		}, (guild, eResult) =>
		{
			if (eResult != NET_RESULT.RES_GUILD_ATTEND_REWARD_SUCCESS)
				return;
			GUILD_UPDATE_REPUTE_RES_S_TO_C upd = (GUILD_UPDATE_REPUTE_RES_S_TO_C)NewReply(MSGT.GUILD, 35);
			upd.nResult = (int)NET_RESULT.RES_GUILD_UPDATE_REPUTE_SUCCESS;
			upd.nGRepute = guild.aMember[UserRow(guild)].nGuildPoint;
			Push(MSGT.GUILD, 35, upd);
		});
	}

	// Last week's war ranking's reward, once: the rewards of its place's row (GWarRewData 1-3 the first three places), gems paid.
	[Handles(MSGT.GUILD, (int)eGuildLogic.WarRewardReq)]
	bool GuildWarReward(PACKET p)
	{
		return GuildReply(68, false, (StandInGuild guild, ref GUILD_WAR_REWARD_RES_S_TO_C res) =>
		{
			CGWarRewData row = guild == null || guild.nOldRanking == 0 || !Tables() ? null
				: GWarRewTbl.GetData(Math.Min(guild.nOldRanking, 4));
			if (row == null || User.byGuildWarReward != 1)
				return NET_RESULT.RES_GUILD_WAR_REWARD_FAILED;
			User.byGuildWarReward = 0;
			for (int i = 0; i < row.aReward.Length; ++i)
				if ((eRewardType)row.aReward[i].nType == eRewardType.Gem)
				{
					User.nGem += row.aReward[i].nValue;
					res.aGacha[i].byType = (byte)eRewardType.Gem;
					res.aGacha[i].wIdx = ItemTbl.GetData(row.aReward[i].Code).wIdx;
					res.aGacha[i].nValue = res.aGacha[i].nOverlapedCnt = row.aReward[i].nValue;
					res.aGacha[i].nCnt = User.nGem;		// the client takes a gem reward's count as the user's gems
				}
			return NET_RESULT.RES_GUILD_WAR_REWARD_SUCCESS;
		});
	}

	// The master levels the guild up once its exp reaches its level's end (GuildExpData's nGuildExp; the exp is kept): skill
	// points for the new level (GameDefine.GUILD_SKILL_RATE a level).
	[Handles(MSGT.GUILD, (int)eGuildLogic.LvUpReq)]
	bool GuildLvUp(PACKET p)
	{
		return GuildReply(43, true, (StandInGuild guild, ref GUILD_LV_UP_RES_S_TO_C res) =>
		{
			CGuildExpData exp = guild == null ? null : GuildExpTbl.GetData(guild.data.nLv);
			NET_RESULT eResult = NET_RESULT.RES_GUILD_LV_UP_SUCCESS;
			if (exp == null || GuildExpTbl.GetData(guild.data.nLv + 1) == null)
				eResult = NET_RESULT.RES_GUILD_LV_UP_FAILED;
			else if (guild.data.nExp < exp.nGuildExp)
				eResult = NET_RESULT.RES_GUILD_LV_UP_MORE_EXP;
			else
			{
				++guild.data.nLv;
				guild.data.bySkillPoint += GameDefine.GUILD_SKILL_RATE;
			}
			if (guild != null)
			{
				res.nLv = guild.data.nLv;
				res.nExp = guild.data.nExp;
				res.bySkillPoint = guild.data.bySkillPoint;
			}
			return eResult;
		});
	}

	// The master raises a guild skill a level, up to the guild's: a skill point and its guild points (the skill's nSkillUpGold,
	// and fSkillUpGoldAdjust a level it has) taken.
	[Handles(MSGT.GUILD, (int)eGuildLogic.SkillUPGradeReq)]
	bool GuildSkillUp(PACKET p)
	{
		GUILD_SKILL_UP_REQ_C_TO_S req = Request<GUILD_SKILL_UP_REQ_C_TO_S>(p);
		return GuildReply(41, true, (StandInGuild guild, ref GUILD_SKILL_UP_RES_S_TO_C res) =>
		{
			CSkillData skill = guild == null || req.nIndex < 0 || req.nIndex >= guild.data.aSkill.Length ? null : SkillTbl.GetData(req.szSkillCode);
			int nCost = skill == null ? 0 : skill.nSkillUpGold + (int)(skill.fSkillUpGoldAdjust * guild.data.aSkill[req.nIndex]);
			NET_RESULT eResult = NET_RESULT.RES_GUILD_SKILL_UP_SUCCESS;
			if (skill == null || guild.data.aSkill[req.nIndex] >= guild.data.nLv)
				eResult = NET_RESULT.RES_GUILD_SKILL_UP_FAILED;
			else if (guild.data.bySkillPoint < 1)
				eResult = NET_RESULT.RES_GUILD_SKILL_UP_MORE_SP;
			else if (guild.data.nPoint < nCost)
				eResult = NET_RESULT.RES_GUILD_SKILL_UP_MORE_GP;
			else
			{
				guild.data.nPoint -= nCost;
				--guild.data.bySkillPoint;
				++guild.data.aSkill[req.nIndex];
			}
			if (guild != null)
			{
				res.nPoint = (int)guild.data.nPoint;
				res.bySkillPoint = guild.data.bySkillPoint;
				Array.Copy(guild.data.aSkill, res.aSkill, res.aSkill.Length);
			}
			return eResult;
		});
	}

	// The master resets the guild skills for GameDefine.GUILD_SKILL_RESET_POINT guild points: every skill point back (its level's).
	[Handles(MSGT.GUILD, (int)eGuildLogic.SkillResetReq)]
	bool GuildSkillReset(PACKET p)
	{
		return GuildReply(39, true, (StandInGuild guild, ref GUILD_SKILL_RESET_RES_S_TO_C res) =>
		{
			if (guild == null)
				return NET_RESULT.RES_GUILD_SKILL_RESET_FAILED;
			NET_RESULT eResult = NET_RESULT.RES_GUILD_SKILL_RESET_MORE_COST;
			if (guild.data.nPoint >= GameDefine.GUILD_SKILL_RESET_POINT)
			{
				guild.data.nPoint -= GameDefine.GUILD_SKILL_RESET_POINT;
				Array.Clear(guild.data.aSkill, 0, guild.data.aSkill.Length);
				guild.data.bySkillPoint = SkillPoints(guild);
				eResult = NET_RESULT.RES_GUILD_SKILL_RESET_SUCCESS;
			}
			res.nPoint = guild.data.nPoint;
			res.bySkillPoint = guild.data.bySkillPoint;
			return eResult;
		});
	}

	public const string WAR_GUILD = "Dragons";			// the guild a war is matched with
	public const byte WAR_FLAGS = 3;					// a member's flags in the war (CpUI_Guild_War_Info shows three; none left: defeated)
	public const int WAR_WIN_POINT = 30;				// the war points a won fight takes from the defender's guild

	// The master or a vice master applies with five members or more (Def.GUILD_WAR_MINIMUM): the war is matched with Dragons
	// at once and starts (its room open seven hours from then, Guild.GetWarTime).
	[Handles(MSGT.GUILD, (int)eGuildLogic.WarMatchingReq)]
	bool GuildWarMatching(PACKET p)
	{
		StandInGuild guild = FindGuild(User.strGuild), enemy = FindGuild(WAR_GUILD);
		int i = UserRow(guild);
		GUILD_WAR_MATCHING_RES_S_TO_C res = (GUILD_WAR_MATCHING_RES_S_TO_C)NewReply(MSGT.GUILD, 37);
		if (i < 0 || guild == enemy || guild.data.byWarState != (byte)Guild.eGuildWarState.Normal
			|| guild.aMember[i].nGrade != (int)eGuildGrade.eGD_Master && guild.aMember[i].nGrade != (int)eGuildGrade.eGD_ViceMaster)
			res.nResult = (int)NET_RESULT.RES_GUILD_WAR_MATCHING_FAILED;
		else if (guild.aMember.Count < Def.GUILD_WAR_MINIMUM)
			res.nResult = (int)NET_RESULT.RES_GUILD_WAR_MATCHING_MORE_NUM;
		else
		{
			res.tWarTime = Now();
			foreach (StandInGuild side in new[] { guild, enemy })
			{
				side.data.byWarState = (byte)Guild.eGuildWarState.Fight;
				side.data.tWarAskTime = res.tWarTime;
				side.aWarFlag.Clear();
				side.aWarLog.Clear();
			}
			guild.data.szWarName = enemy.data.szName;
			enemy.data.szWarName = guild.data.szName;
			res.nResult = (int)NET_RESULT.RES_GUILD_WAR_MATCHING_SUCCESS;
		}
		Push(MSGT.GUILD, 37, res);
		return true;
	}

	// The war's room of a side: its guild and the other, the war's start, its members with their flags left.
	GUILD_BATTLE_ROOM_DATA_S WarRoom(StandInGuild guild)
	{
		GUILD_BATTLE_ROOM_DATA_S room = new GUILD_BATTLE_ROOM_DATA_S(true);
		room.szMyGuildName = guild.data.szName;
		room.szTargetGuildName = guild.data.szWarName;
		room.nWarTime = guild.data.tWarAskTime;
		for (int i = 0; i < guild.aMember.Count && i < room.aUserData.Length; ++i)
		{
			room.aUserData[i].szUser = guild.aMember[i].szName;
			room.aUserData[i].byFlag = WarFlags(guild, guild.aMember[i].szName);
		}
		return room;
	}

	// A member's flags left in the war (none taken: WAR_FLAGS).
	static byte WarFlags(StandInGuild guild, string strName)
	{
		byte byFlag;
		return guild.aWarFlag.TryGetValue(strName, out byFlag) ? byFlag : WAR_FLAGS;
	}

	// The war's two rooms (GUILD 53 -> 54), then the sides' guild info the war screen asks for: its own (52), the other's (51).
	[Handles(MSGT.GUILD, (int)eGuildLogic.WarBattleRoomReq)]
	bool GuildWarBattleRoom(PACKET p)
	{
		StandInGuild guild = FindGuild(User.strGuild);
		StandInGuild enemy = WarGuildOf(guild);
		GUILD_WAR_BATTLEROOM_RES_S_TO_C res = (GUILD_WAR_BATTLEROOM_RES_S_TO_C)NewReply(MSGT.GUILD, 54);
		res.nResult = (int)NET_RESULT.RES_GUILD_BATTLE_ROOM_DATA_FAILED;
		if (enemy != null)
		{
			res.MyBattleRoom = WarRoom(guild);
			res.WarBattleRoom = WarRoom(enemy);
			res.nResult = (int)NET_RESULT.RES_GUILD_BATTLE_ROOM_DATA_SUCCESS;
		}
		Push(MSGT.GUILD, 54, res);
		return true;
	}

	[Handles(MSGT.GUILD, (int)eGuildLogic.InfoManagerReq)]
	bool GuildWarMyGuild(PACKET p)
	{
		PushGuildInfo(NET_RESULT.RES_GUILD_WAR_MYGUILD_SUCCESS, FindGuild(User.strGuild));
		return true;
	}

	[Handles(MSGT.GUILD, (int)eGuildLogic.InfoWarReq)]
	bool GuildWarGuild(PACKET p)
	{
		PushGuildInfo(NET_RESULT.RES_GUILD_WAR_WARGUILD_SUCCESS, FindGuild(Request<GUILD_INFO_REQ_C_TO_S>(p).szGuildName));
		return true;
	}

	// The guild a guild is at war with (null: none, or no guild).
	StandInGuild WarGuildOf(StandInGuild guild)
	{
		return guild == null ? null : FindGuild(guild.data.szWarName);
	}

	// The war's member of the other side, the defender: the war guild's member of that name.
	GUILD_MEMBER_DATA_S? WarTarget(string strName)
	{
		StandInGuild enemy = WarGuildOf(FindGuild(User.strGuild));
		int i = enemy == null ? -1 : enemy.aMember.FindIndex(m => m.szName == strName);
		return i < 0 ? (GUILD_MEMBER_DATA_S?)null : enemy.aMember[i];
	}

	string m_strWarTarget;		// the defender of the fight asked for last

	// A defender's parties (GUILD 61 -> 62): its leader unit leading each of its three (Def.GUILD_WAR_PARTY), as the arena's rival.
	[Handles(MSGT.GUILD, (int)eGuildLogic.WarGuildMatchPartyReq)]
	bool GuildWarMatchParty(PACKET p)
	{
		GUILD_MEMBER_DATA_S? target = WarTarget(Request<GUILD_WAR_MATCH_PARTY_REQ_C_TO_S>(p).szName);
		GUILD_WAR_MATCH_PARTY_RES_S_TO_C res = (GUILD_WAR_MATCH_PARTY_RES_S_TO_C)NewReply(MSGT.GUILD, 62);
		res.nResult = (int)NET_RESULT.RES_FAILED;
		if (target != null)
		{
			res.szName = target.Value.szName;
			res.wUserLv = target.Value.byLv;
			UNIT_DATA_S leader = target.Value.leaderUnitData;
			leader.Serial = 9100 + LevelOf(res.szName);
			res.aParty_0_Unit[0] = res.aParty_1_Unit[0] = res.aParty_2_Unit[0] = leader;
			res.nResult = (int)NET_RESULT.RES_SUCCESS;
		}
		Push(MSGT.GUILD, 62, res);
		return true;
	}

	// The fight is started against a defender with a flag left by a user with a try left (its row's byWarCnt).
	[Handles(MSGT.GUILD, (int)eGuildLogic.EnemyCheck)]
	bool GuildWarEnemyCheck(PACKET p)
	{
		string strName = Request<GUILD_WAR_ENEMY_CHECK_REQ_C_TO_S>(p).szTargetName;
		StandInGuild guild = FindGuild(User.strGuild);
		StandInGuild enemy = WarGuildOf(guild);
		GUILD_WAR_ENEMY_CHECK_RES_S_TO_C res = (GUILD_WAR_ENEMY_CHECK_RES_S_TO_C)NewReply(MSGT.GUILD, 66);
		res.nResult = (int)NET_RESULT.RES_GUILD_WAR_ENEMY_CHECK_FAILED;
		if (WarTarget(strName) != null && WarFlags(enemy, strName) > 0 && guild.aMember[UserRow(guild)].byWarCnt > 0)
		{
			m_strWarTarget = strName;
			res.nResult = (int)NET_RESULT.RES_GUILD_WAR_ENEMY_CHECK_SUCCESS;
		}
		Push(MSGT.GUILD, 66, res);
		return true;
	}

	// The war's fight (stage GuildWar0) ended: a win takes a flag of the defender and WAR_WIN_POINT war points from its guild to
	// the user's guild and the user; either way the fight takes one of the user's tries (byWarCnt) and goes into both sides' war logs.
	[Fills("BATTLE_REWARD_RES_S_TO_C")]
	void FillGuildWarReward(object req, object res)
	{
		CStageData stage = CurStage();
		StandInGuild guild = FindGuild(User.strGuild);
		StandInGuild enemy = WarGuildOf(guild);
		if (stage == null || stage.StageType != eStageType.GuildWar || enemy == null || WarTarget(m_strWarTarget) == null)
			return;
		bool bWin = (byte)Get(req, "byWin") == 1;
		GUILD_LOG_DATA_S log = new GUILD_LOG_DATA_S(true);
		log.szAttackName = User.strName;
		log.szDeffenseName = m_strWarTarget;
		log.byWinLose = (byte)(bWin ? 1 : 0);
		ChangeUserRow(guild, m => { --m.byWarCnt; return m; });
		if (bWin)
		{
			enemy.aWarFlag[m_strWarTarget] = (byte)(WarFlags(enemy, m_strWarTarget) - 1);
			int nPoint = Math.Min(WAR_WIN_POINT, enemy.data.nWarPoint);
			enemy.data.nWarPoint -= nPoint;
			guild.data.nWarPoint += nPoint;
			ChangeUserRow(guild, m => { m.nWarPoint += nPoint; return m; });
			++guild.data.wWin;
			++enemy.data.wLose;
			log.nWarPoint = nPoint;
			log.byStealFlag = 1;		// the flag taken
		}
		log.szGuildName = enemy.data.szName;		// the defender's guild: the attacker's log shows an attack, the defender's a defence
		log.nLv = enemy.data.nLv;
		guild.aWarLog.Insert(0, log);
		enemy.aWarLog.Insert(0, log);
		Log("[server] guild war fight " + User.strName + " -> " + m_strWarTarget + ": " + (bWin ? "won" : "lost") + ", war points "
			+ guild.data.szName + " " + guild.data.nWarPoint + ", " + enemy.data.szName + " " + enemy.data.nWarPoint);
		m_strWarTarget = null;
	}

	// The war's log (GUILD 55, the guild's; 57, its members'): the fights of the user's guild, the latest first.
	[Handles(MSGT.GUILD, (int)eGuildLogic.WarGuildLogReq), Handles(MSGT.GUILD, (int)eGuildLogic.WarMemberLogReq)]
	bool GuildWarLog(PACKET p)
	{
		StandInGuild guild = FindGuild(User.strGuild);
		GUILD_LOG_WAR_RESULT_RES_S_TO_C res = (GUILD_LOG_WAR_RESULT_RES_S_TO_C)NewReply(MSGT.GUILD, 56);
		res.nResult = (int)(p.head.H.m_byMsg == (int)eGuildLogic.WarGuildLogReq ? NET_RESULT.RES_GUILD_LOG_WAR_RESULT_SUCCESS
			: NET_RESULT.RES_GUILD_LOG_WAR_MEMBER_RESULT_SUCCESS);
		for (int i = 0; guild != null && i < guild.aWarLog.Count && i < res.aLogData.Length; ++i)
			res.aLogData[i] = guild.aWarLog[i];
		Push(MSGT.GUILD, 56, res);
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
	// The other players the stand-in holds (the guilds' masters and members, the ones asking to join a new guild) with their points: name, level, kingdom,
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
		new StandInPlayer { strName = "Gawain", byLevel = 13, byKingdom = 2, nRaidScore = 40, nRealRaidScore = 40, nKingdomWarScore = 90 },
		new StandInPlayer { strName = "Tristan", byLevel = 12, byKingdom = 3, nRaidScore = 30, nRealRaidScore = 30, nKingdomWarScore = 80 },
		new StandInPlayer { strName = "Galahad", byLevel = 11, byKingdom = 1, nRaidScore = 20, nRealRaidScore = 20, nKingdomWarScore = 70 },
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
		AddTierGifts(Tier(KwRewTbl.GetData, t => t.nRange, nPercent), eGiftType.KingdomWarReward);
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
