// Stands in for the game server's dungeons: battle arena, wanted, endless dungeon, labyrinth, event and defense dungeons.
using System;
using System.Collections.Generic;
using NETWORK;
using NETWORK.Protocol;

public partial class StandInUser
{
	public int nDefenseClear;					// the defense dungeon open next (one past the last cleared)
	public byte[] byEventDungeon = new byte[5];	// each event dungeon's floors cleared
	public byte byWantedCnt = WANTED_MAX, byWantedResetCnt;	// the wanted tries left today, and the resets bought
	public const byte WANTED_MAX = 2;			// the tries of a day (CpUI_Wanted's byMax)
	public int nArenaRank = 20, nArenaMaxRank = 20;	// the arena: rank (and best), tries left and the resets bought
	public byte byArenaCnt = ARENA_MAX, byArenaCountInit, byArenaTimeInit;
	public byte byArenaReward = 1;				// 1: the grade's reward is due
	public int nArenaTodayCnt;
	public const byte ARENA_MAX = 5;			// the tries of a day (CpUI_BattleArena's cap)
	public int nEndlessFloor, nEndlessBestFloor;	// the endless dungeon: floors cleared today and at best, their times (ms)
	public long nEndlessTime, nEndlessBestTime;
	public byte byEndlessReward;				// 1: the reward of the record is due
	public ushort[] aLabyrinthClear = new ushort[5];	// each labyrinth dungeon's next floor open (floors cleared)
	public byte byLabyrinthArea, byLabyrinthFloor;	// the labyrinth floor entered last
	public List<BATTLE_ARENA_RECORD_LIST_DATA> aArenaRecord = new List<BATTLE_ARENA_RECORD_LIST_DATA>();	// its fights, latest first
}

public partial class StandInServer
{
	[Fills("USERINFO_RES_S_TO_C")]
	void FillDungeonUser(object req, object res)
	{
		object u = Get(res, "u");
		Set(u, "nDefenseClear", User.nDefenseClear);
		Set(u, "byEventDungeon", User.byEventDungeon.Clone());
		Set(u, "byWantedCnt", User.byWantedCnt);
		Set(u, "labyrinth_clear_data", User.aLabyrinthClear.Clone());
		Set(u, "byWantedResetCnt", User.byWantedResetCnt);
		Set(u, "byBattleArenaCnt", User.byArenaCnt);
		Set(u, "byBattleArena_CountInit_Cnt", User.byArenaCountInit);
		Set(u, "byBattleArena_TimeInit_Cnt", User.byArenaTimeInit);
		Set(u, "nBattleArena_MaxRanking", User.nArenaMaxRank);
		Set(u, "byBattleArena_Class", ArenaClass(User.nArenaRank));
		Set(res, "u", u);
	}

	// A won dungeon stage is the user's progress there (defense, labyrinth, event dungeons); the reply carries it (the client takes it from every reward).
	[Fills("BATTLE_REWARD_RES_S_TO_C")]
	void FillDungeonReward(object req, object res)
	{
		CStageData stage = CurStage();
		if ((byte)Get(req, "byWin") == 1 && stage != null && (int)Get(res, "nResult") == 0)
		{
			if (stage.StageType == eStageType.DefenseDungeon)
				User.nDefenseClear = Math.Max(User.nDefenseClear, stage.wIdx + 1);
			else if (stage.StageType == eStageType.Labyrinth && User.byLabyrinthArea < User.aLabyrinthClear.Length)
				User.aLabyrinthClear[User.byLabyrinthArea] = (ushort)Math.Max(User.aLabyrinthClear[User.byLabyrinthArea], User.byLabyrinthFloor + 1);
			else if (stage.StageType == eStageType.EventDungeon)
			{
				// EventD<dungeon 1-3><floor 01-03>
				int nDungeon = stage.Code[6] - '1', nFloor = int.Parse(stage.Code.Substring(7));
				User.byEventDungeon[nDungeon] = (byte)Math.Max(User.byEventDungeon[nDungeon], nFloor);
			}
		}
		Set(res, "nDefenseClear", User.nDefenseClear);
		for (int i = 0; i < User.byEventDungeon.Length; ++i)
			Set(res, "byEventDungeon_" + i, User.byEventDungeon[i]);
	}

	// A won wanted fight pays its poster's pieces (the poster of its stage among the day's, as the client reads the day off
	// the stand-in's time): strDesc of the ItemData row its icon shows (a piece's icon is named as its code), in the reward's items.
	[Fills("BATTLE_REWARD_RES_S_TO_C")]
	void FillWantedReward(object req, object res)
	{
		CStageData stage = CurStage();
		if (stage == null || stage.StageType != eStageType.Wanted || (byte)Get(req, "byWin") != 1 || (int)Get(res, "nResult") != 0)
			return;
		int nDay = (int)new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(Now()).DayOfWeek;
		CWantedData poster = WantedTbl.GetDataList(nDay).Find(w => w.strStage == stage.Code);
		int nCnt;
		if (poster == null || ItemTbl.GetData(poster.strIcon) == null || !int.TryParse(poster.strDesc, out nCnt))
			return;
		((REWARD_S[])Get(res, "aReward"))[0] = Reward(Give(poster.strIcon, nCnt), nCnt);
	}

	// the labyrinth's floors cleared, which the client asks for after a won floor
	[Fills("LABYRINTH_DUNGEON_DATA_S_TO_C")]
	void FillLabyrinthData(object req, object res)
	{
		Set(res, "nDungeonClearData", User.aLabyrinthClear.Clone());
	}

	// the stand-in's time: the client reads the wanted posters of its day of the week
	[Fills("WANTEDINFO_RES_S_TO_C")]
	void FillWantedInfo(object req, object res)
	{
		Set(res, "tTime", Now());
	}

	// the day's tries again, for 100 gems times the resets so far plus one (the price the client shows)
	[Fills("WANTED_COUNT_RESET_RES_S_TO_C")]
	void FillWantedReset(object req, object res)
	{
		User.nGem -= 100 * (User.byWantedResetCnt + 1);
		User.byWantedResetCnt++;
		User.byWantedCnt = StandInUser.WANTED_MAX;
		Set(res, "byWantedCnt", User.byWantedCnt);
		Set(res, "byWantedResetCnt", User.byWantedResetCnt);
		Set(res, "nGem", User.nGem);
	}

	// a wanted poster's (not a counterattack's, which names its target) or the arena's stage uses a try; every entry carries
	// the wanted tries left
	[Fills("ENTER_STAGE_RES_S_TO_C")]
	void FillDungeonEnter(object req, object res)
	{
		CStageData stage = CurStage();
		if (stage != null && stage.StageType == eStageType.Wanted && User.byWantedCnt > 0 && ((string)Get(req, "szTargetUserName")).Length == 0)
			User.byWantedCnt--;
		if (stage != null && stage.StageType == eStageType.BattleArena && User.byArenaCnt > 0)
		{
			User.byArenaCnt--;
			User.nArenaTodayCnt++;
		}
		Set(res, "byWantedCnt", User.byWantedCnt);
		User.byLabyrinthArea = (byte)Get(req, "byLabyrinthArea");
		User.byLabyrinthFloor = (byte)Get(req, "byLabyrinthFloor");
	}

	// ---- the battle arena: the user and one rival, ranked; a won fight takes the rival's rank when it is better

	const string ARENA_RIVAL = "Ruby";
	const byte RIVAL_LEVEL = 3;
	int m_nRivalRank = 19;
	static readonly UNIT_DATA_S RIVAL_LEADER = new UNIT_DATA_S(true) { wIdx = 1, Serial = 9001, byLevel = 1 };	// Lire0

	// the grade of a rank: the BArenaData row holding it, its nIdx mod 22 (0 is 22), as BattleArena.GetArenaClass reads it
	static byte ArenaClass(int nRank)
	{
		for (int i = 0; Tables() && i < BArenaTbl.GetCount(); ++i)
		{
			CBArenaData row = BArenaTbl.GetData(i);
			if (nRank >= row.nStart_Rank && nRank <= row.nEnd_Rank)
				return (byte)(row.nIdx % 22 == 0 ? 22 : row.nIdx % 22);
		}
		return 0;
	}

	// the user's rank, before the rivals' search; a paid refresh of the rivals (byRefresh 1) takes the 1000 gold its box
	// quotes (too little: refused) and sends the balance
	const int ARENA_REFRESH_COST = 1000;
	[Fills("ARENA_USER_RANK_RES_S_TO_C")]
	void FillArenaUserRank(object req, object res)
	{
		if ((byte)Get(req, "byRefresh") == 1)
		{
			if (User.nMoney < ARENA_REFRESH_COST)
			{
				Failed(res);
				return;
			}
			User.nMoney -= ARENA_REFRESH_COST;
			PushBalances();
		}
		Set(res, "nRank", User.nArenaRank);
		Set(res, "nMaxRank", User.nArenaMaxRank);
		Set(res, "byClass", ArenaClass(User.nArenaRank));
	}

	// the rivals found: the one rival first (byState 0 clears the client's list), then the end of the list (byState 2)
	[Handles(MSGT.BATTLEARENA, 14)]
	bool FindArenaRival(PACKET p)
	{
		object rival = NewReply(MSGT.BATTLEARENA, 15);
		Set(rival, "nRank", m_nRivalRank);
		Set(rival, "szName", ARENA_RIVAL);
		Set(rival, "byClass", ArenaClass(m_nRivalRank));
		Set(rival, "wUserLv", RIVAL_LEVEL);
		for (int i = 0; i < 3; ++i)
			Set(rival, "byLeaderIdx_" + i, ArenaParty(ARENA_RIVAL, i, (UNIT_DATA_S[])Get(rival, "aParty_" + i + "_Unit")));
		Push(MSGT.BATTLEARENA, 15, rival);
		object end = NewReply(MSGT.BATTLEARENA, 15);
		Set(end, "byState", 2);
		Push(MSGT.BATTLEARENA, 15, end);
		return true;
	}

	// the tries: a challenge (byType 2) is answered with the counts, which the client goes on from; a reset of the cooldown (0)
	// or of the tries (1) costs 10 gems
	[Fills("ARENA_UPDATE_COUNT_RES_S_TO_C")]
	void FillArenaCount(object req, object res)
	{
		byte byType = (byte)Get(req, "byType");
		if (byType == 2)
			Set(res, "nResult", (int)NET_RESULT.RES_UPDATE_BATTLE_ARENA_INFO);
		else
		{
			User.nGem -= 10;
			if (byType == 1)
			{
				User.byArenaCnt = StandInUser.ARENA_MAX;
				User.byArenaCountInit++;
			}
			else
				User.byArenaTimeInit++;
		}
		long tNow = Now();
		Set(res, "nRemainCnt", User.byArenaCnt);
		Set(res, "nInitRemainCnt", User.byArenaCountInit);
		Set(res, "nInitCooltimeCnt", User.byArenaTimeInit);
		Set(res, "lLastBattleArena", tNow);		// no cooldown
		Set(res, "lCurrServerTime", tNow);
		Set(res, "nGem", User.nGem);
		Set(res, "nArenaTodayCnt", User.nArenaTodayCnt);
	}

	// the arena's one set: its result, the ranks after it, and a record of it
	[Fills("BATTLE_REWARD_RES_S_TO_C")]
	void FillArenaReward(object req, object res)
	{
		CStageData stage = CurStage();
		if (stage == null || stage.StageType != eStageType.BattleArena)
			return;
		bool bWin = (byte)Get(req, "byWin") == 1;
		if (bWin && m_nRivalRank < User.nArenaRank)
		{
			int nRank = User.nArenaRank;
			User.nArenaRank = m_nRivalRank;
			m_nRivalRank = nRank;
			User.nArenaMaxRank = Math.Min(User.nArenaMaxRank, User.nArenaRank);
		}
		BATTLE_ARENA_RECORD_LIST_DATA record = new BATTLE_ARENA_RECORD_LIST_DATA();
		record.szUserName = User.strName;
		record.szTargetName = ARENA_RIVAL;
		record.wLv = RIVAL_LEVEL;
		record.nRank = User.nArenaRank;
		record.wUnitIdx = RIVAL_LEADER.wIdx;
		record.wUnitLv = RIVAL_LEADER.byLevel;
		record.tBattleTime = Now();
		record.byResut = (byte)(bWin ? 1 : 0);
		User.aArenaRecord.Insert(0, record);
		Set(res, "nBattleArenaRank", User.nArenaRank);
		Set(res, "nBattleArenaMaxRank", User.nArenaMaxRank);
		Set(res, "byBattleArenaClass", ArenaClass(User.nArenaRank));
	}

	// the rank list: the user and the rival, by rank
	[Fills("ARENA_RANK_LIST_RES_S_TO_C")]
	void FillArenaRankList(object req, object res)
	{
		BATTLE_ARENA_RANK_LIST_DATA[] aRank = (BATTLE_ARENA_RANK_LIST_DATA[])Get(res, "aRankData");
		BATTLE_ARENA_RANK_LIST_DATA user = aRank[0], rival = aRank[1];
		user.szUserName = User.strName;
		user.nLv = User.byLevel;
		user.nRank = User.nArenaRank;
		user.nUnitIdx = User.aUnit[0].wIdx;
		user.nUnitLv = User.aUnit[0].byLevel;
		rival.szUserName = ARENA_RIVAL;
		rival.nLv = RIVAL_LEVEL;
		rival.nRank = m_nRivalRank;
		rival.nUnitIdx = RIVAL_LEADER.wIdx;
		rival.nUnitLv = RIVAL_LEADER.byLevel;
		aRank[0] = User.nArenaRank < m_nRivalRank ? user : rival;
		aRank[1] = User.nArenaRank < m_nRivalRank ? rival : user;
	}

	[Fills("ARENA_BATTLE_RECORD_RES_S_TO_C")]
	void FillArenaRecord(object req, object res)
	{
		BATTLE_ARENA_RECORD_LIST_DATA[] aRecord = (BATTLE_ARENA_RECORD_LIST_DATA[])Get(res, "aRecordData");
		for (int i = 0; i < aRecord.Length && i < User.aArenaRecord.Count; ++i)
			aRecord[i] = User.aArenaRecord[i];
	}

	// A name's arena party nIdx (0-2) into aUnit by slot: the user's kept arena party (PARTY 1/3/5), or the party the rival
	// fights with (its leader alone, in the first); the slot of its leader. Where the name is neither the slots stay empty.
	byte ArenaParty(string strName, int nIdx, UNIT_DATA_S[] aUnit)
	{
		byte byLeaderSlot = 0;
		for (int j = 0; strName == User.strName && j < aUnit.Length; ++j)
		{
			int u = FindUnit(User.aParty[(int)eParty.BattleArena, nIdx, j]);
			if (u < 0)
				continue;
			aUnit[j] = User.aUnit[u];
			if (aUnit[j].Serial == User.aLeader[(int)eParty.BattleArena, nIdx])
				byLeaderSlot = (byte)j;
		}
		if (strName == ARENA_RIVAL && nIdx == 0)
			aUnit[0] = RIVAL_LEADER;
		return byLeaderSlot;
	}

	// A unit's gear: the user's items it has on, by slot (the rival's units have none).
	UNIT_ITEM_DATA_S Gear(UNIT_DATA_S unit)
	{
		UNIT_ITEM_DATA_S gear = new UNIT_ITEM_DATA_S(true);
		gear.EquipUnitSerial = unit.Serial;
		for (int s = 0; unit.Equip != null && s < unit.Equip.Length; ++s)
		{
			int i = FindItem(unit.Equip[s]);
			if (i >= 0)
				gear.ItemData[s] = User.aItem[i];
		}
		return gear;
	}

	// A ranked player's info (the rank list's or the record's row): the user's or the rival's level (the rival's exp at its
	// level's start), rank, comment, guild, its three arena parties with their leaders' slots, and the leader of its party
	// in use (the rival's: the one it fights with) with its gear; a name the stand-in does not hold fails.
	[Fills("ARENA_USER_INFO_RES_S_TO_C")]
	void FillArenaUserInfo(object req, object res)
	{
		string strName = (string)Get(req, "szUserName");
		bool bUser = strName == User.strName;
		if (!bUser && strName != ARENA_RIVAL)
		{
			Failed(res);
			return;
		}
		Set(res, "nRank", bUser ? User.nArenaRank : m_nRivalRank);
		Set(res, "byLevel", bUser ? User.byLevel : RIVAL_LEVEL);
		Set(res, "nExp", bUser ? User.nExp : LevelStartExp(RIVAL_LEVEL));
		Set(res, "szComment", bUser ? User.strComment : string.Empty);
		Set(res, "szGuildName", GuildNameOf(strName));
		for (int i = 0; i < 3; ++i)
			Set(res, "byLeaderSlot_" + i, ArenaParty(strName, i, (UNIT_DATA_S[])Get(res, "aParty_" + i + "_Unit")));
		int nLeader = bUser ? FindUnit(User.aLeader[(int)eParty.BattleArena, User.aCurPartyIdx[(int)eParty.BattleArena]]) : -1;
		UNIT_DATA_S leader = bUser ? (nLeader < 0 ? new UNIT_DATA_S(true) : User.aUnit[nLeader]) : RIVAL_LEADER;
		Set(res, "LeaderUnitData", leader);
		Set(res, "LeaderUnitItemData", Gear(leader));
	}

	// The gear of a ranked player's arena party (the request's, 0-2) by slot, asked for after its info.
	[Fills("ARENA_USER_ITEM_INFO_RES_S_TO_C")]
	void FillArenaUserItemInfo(object req, object res)
	{
		string strName = (string)Get(req, "szUserName");
		byte byIdx = (byte)Get(req, "byPartyIdx");
		if (strName != User.strName && strName != ARENA_RIVAL || byIdx >= 3)
		{
			Failed(res);
			return;
		}
		UNIT_DATA_S[] aUnit = new UNIT_DATA_S[(int)ePartyMember.CNT];
		ArenaParty(strName, byIdx, aUnit);
		UNIT_ITEM_DATA_S[] aGear = (UNIT_ITEM_DATA_S[])Get(res, "aUnitItemData");
		for (int j = 0; j < aGear.Length && j < aUnit.Length; ++j)
			aGear[j] = Gear(aUnit[j]);
	}

	// the reward of the user's grade (its BArenaData row's rewards: gold), once
	[Fills("RECEIVE_BATTLE_ARENA_REWARD_RES_S_TO_C")]
	void FillArenaGradeReward(object req, object res)
	{
		if (!Claim(ref User.byArenaReward, res))
			return;
		CBArenaData row = BArenaTbl.GetData(ArenaClass(User.nArenaRank) - 1);
		for (int i = 0; row != null && i < row.aReward.Length; ++i)
			if ((eRewardType)row.aReward[i].nType == eRewardType.Gold)
				PayGold(row.aReward[i].Code, row.aReward[i].nValue, (REWARD_S[])Get(res, "aGacha"), i);
	}

	// the first reward tier (rows 1 on) whose range (a rank percent) holds that percent; null where none does
	static T Tier<T>(Func<int, T> row, Func<T, int> range, int nPercent) where T : class
	{
		for (int i = 1; row(i) != null; ++i)
			if (range(row(i)) >= nPercent)
				return row(i);
		return null;
	}

	// a reward due (1) is claimed (0); one not due is answered as received already
	static bool Claim(ref byte byDue, object res)
	{
		if (byDue != 1)
		{
			Set(res, "nResult", (int)NET_RESULT.RES_ALREADY_RECEIVED_REWARD);
			return false;
		}
		byDue = 0;
		return true;
	}

	// a gold reward (the item row of that code) paid into the reply's slot i
	void PayGold(string strCode, int nGold, REWARD_S[] aGacha, int i)
	{
		if (strCode == null)
			return;
		User.nMoney += nGold;
		aGacha[i].byType = (byte)eRewardType.Gold;
		aGacha[i].wIdx = ItemTbl.GetData(strCode).wIdx;
		aGacha[i].nValue = aGacha[i].nOverlapedCnt = nGold;		// the count its reward slot shows
		aGacha[i].nCnt = User.nMoney;		// the client takes a gold reward's count as the user's money
	}

	// ---- the endless dungeon: the user's record, its rank (the user alone), the reward of its tier

	ENDLESS_DUNGEON_DATA_S EndlessData()
	{
		ENDLESS_DUNGEON_DATA_S data = new ENDLESS_DUNGEON_DATA_S();
		data.szUserName = User.strName;
		data.nRanking = data.nJoinNum = User.nEndlessBestFloor > 0 ? 1 : 0;
		data.byPercent = data.byOldPercent = (byte)(data.nRanking * 100);
		data.byRewardState = User.byEndlessReward;
		data.nToday_Record_Floor = User.nEndlessFloor;
		data.nToday_Record_Time = User.nEndlessTime;
		data.nTotal_Record_Floor = User.nEndlessBestFloor;
		data.nTotal_Record_Time = User.nEndlessBestTime;
		return data;
	}

	// the client's data of the user's record, sent with what changes it
	void PushEndlessData()
	{
		object info = NewReply(MSGT.ENDLESS_DUNGEON, 1);
		Set(info, "EndlessDungeonData", EndlessData());
		Push(MSGT.ENDLESS_DUNGEON, 1, info);
	}

	// a won floor is the run's record (floors and time) and makes its reward due
	[Fills("BATTLE_REWARD_RES_S_TO_C")]
	void FillEndlessReward(object req, object res)
	{
		CStageData stage = CurStage();
		if (stage == null || stage.StageType != eStageType.EndlessDungeon || (byte)Get(req, "byWin") != 1)
			return;
		User.nEndlessFloor = Math.Max(User.nEndlessFloor, stage.wIdx);
		User.nEndlessTime = (long)Get(req, "nPlaytime");
		if (User.nEndlessFloor > User.nEndlessBestFloor)
		{
			User.nEndlessBestFloor = User.nEndlessFloor;
			User.nEndlessBestTime = User.nEndlessTime;
		}
		User.byEndlessReward = 1;
		PushEndlessData();
	}

	// a won floor goes on to the next (the client's next row of EndlessDungeonData)
	[Fills("ENTER_NEXT_FLOOR_RES_S_TO_C")]
	void FillEndlessNextFloor(object req, object res)
	{
		User.wStageIdx++;
		User.nProcCnt = 0;
		Set(res, "wStageIdx", User.wStageIdx);
	}

	// the rank request: the user's data, then the list of the kind asked for (0 all, 1 friends), the user in the whole's
	// (the friends' hold no record: the client adds the user to them itself)
	[Handles(MSGT.ENDLESS_DUNGEON, 2)]
	bool EndlessRank(PACKET p)
	{
		PushEndlessData();
		int nMsg = Request<ENDLESS_DUNGEON_RANK_INFO_REQ_C_TO_S>(p).byRankType == 0 ? 3 : 4;
		object res = NewReply(MSGT.ENDLESS_DUNGEON, nMsg);
		ENDLESS_DUNGEON_RANK_DATA_S[] aRank = (ENDLESS_DUNGEON_RANK_DATA_S[])Get(res, "aRankData");
		aRank[0].szUserName = User.strName;
		aRank[0].byLevel = User.byLevel;
		aRank[0].nRanking = EndlessData().nRanking;
		aRank[0].nFloor = User.nEndlessBestFloor;
		aRank[0].nTime = User.nEndlessBestTime;
		aRank[0].nJoinNum = EndlessData().nJoinNum;
		aRank[0].byKingdom = User.byKingdom;
		aRank[0].LeaderUnitData.wIdx = User.aUnit[0].wIdx;
		aRank[0].LeaderUnitData.byLevel = User.aUnit[0].byLevel;
		Set(res, "wCnt", nMsg == 3 ? 1 : 0);
		Push(MSGT.ENDLESS_DUNGEON, nMsg, res);
		return true;
	}

	// the reward due: the gold of the first EndRewData tier whose range (a rank percent) holds the user's
	[Fills("RECEIVE_ENDLESS_DUNGEON_REWARD_RES_S_TO_C")]
	void FillEndlessGradeReward(object req, object res)
	{
		if (!Claim(ref User.byEndlessReward, res))
			return;
		CEndRewData tier = Tier(EndRewTbl.GetData, t => t.nRange, EndlessData().byPercent);
		PayGold(tier == null ? null : tier.aReward[0].Code, tier == null ? 0 : tier.aReward[0].nValue, (REWARD_S[])Get(res, "aGacha"), 0);
	}
}
