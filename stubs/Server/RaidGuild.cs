// Stands in for the game server's guilds, real-time raids (the battle line) and kingdom war ranks.
using System;
using System.Collections.Generic;
using NETWORK;
using NETWORK.Protocol;

public partial class StandInUser
{
	public string strGuild = string.Empty;		// the guild the user is a member of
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
		NewGuild(1, "Knights", "Arthur", eGuildState.eGDS_Auto, 1500, "Lancelot"),
		NewGuild(2, "Dragons", "Sigurd", eGuildState.eGDS_NotAuto, 2500, "Fafnir"),
	};

	static StandInGuild NewGuild(long nSeq, string strName, string strMaster, eGuildState eState, long nExp, params string[] aMember)
	{
		StandInGuild guild = new StandInGuild();
		guild.data.nSeq = nSeq;
		guild.data.szName = strName;
		guild.data.szMaster = strMaster;
		guild.data.byMasterLv = 20;
		guild.data.byType = (byte)eState;
		guild.data.nExp = nExp;
		guild.aMember.Add(Member(strMaster, 20, eGuildGrade.eGD_Master));
		foreach (string strMember in aMember)
			guild.aMember.Add(Member(strMember, 12, eGuildGrade.eGD_NewMember));
		return guild;
	}

	static GUILD_MEMBER_DATA_S Member(string strName, int nLv, eGuildGrade eGrade)
	{
		GUILD_MEMBER_DATA_S member = new GUILD_MEMBER_DATA_S(true);
		member.szName = strName;
		member.byLv = (byte)nLv;
		member.nGrade = (int)eGrade;
		member.leaderUnitData.wIdx = 1;
		member.nLastLogin = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		member.nGuildPoint = 100;
		member.byRaidCnt = 3;
		member.byWarCnt = 3;
		return member;
	}

	// The guild of that name, its level (the GuildExpData row holding its exp; the table's index is the level) and member count set.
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
		return guild;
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

	GUILD_MEMBER_DATA_S UserMember(eGuildGrade eGrade)
	{
		GUILD_MEMBER_DATA_S member = Member(User.strName, User.byLevel, eGrade);
		if (User.aUnit.Count > 0)
			member.leaderUnitData = User.aUnit[0];
		return member;
	}

	[Fills("USERINFO_RES_S_TO_C")]
	void FillGuildOfUser(object req, object res)
	{
		StandInGuild guild = FindGuild(User.strGuild);
		object u = Get(res, "u");
		Set(u, "m_dwGuildChannel", guild == null ? 0L : guild.data.nSeq);
		Set(u, "m_szGuildName", guild == null ? string.Empty : guild.data.szName);
		Set(res, "u", u);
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
		StandInGuild guild = NewGuild(aGuild.Count + 1, req.szGuildName, User.strName, eGuildState.eGDS_NotAuto, 0);
		guild.data.szIntroduce = req.szIntroduce;
		guild.data.byMasterLv = User.byLevel;
		guild.aMember[0] = UserMember(eGuildGrade.eGD_Master);
		guild.aAsk.Add(Member("Percival", 11, eGuildGrade.eGD_NewMember));	// a guildless player asks to join a new guild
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

	// A join asks the guild; a guild that takes members by itself (eGDS_Auto) accepts at once (GUILD 27).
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
			res.nSecedeTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}
		Push(MSGT.GUILD, 18, res);
		return true;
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
		if (i >= 0 && me >= 0 && guild.aMember[me].nGrade == (int)eGuildGrade.eGD_Master && req.nTargetGrade < (int)eGuildGrade.eGD_CNT)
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
