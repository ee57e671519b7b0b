// Stands in for the game server's social replies: gifts and notes, friends, quests and missions, attendance, notices and chat.
using System;
using System.Collections.Generic;
using NETWORK;
using NETWORK.Protocol;

/// <summary>
/// The user's gift box, notes, friends and requests, and quest progress (by quest slot, the QuestData row's nType_Slot).
/// </summary>
public partial class StandInUser
{
	public List<GIFT_DATA_S> aGift = new List<GIFT_DATA_S> { NewGift(5001, "ApPotion0", 3, eRewardType.Item), NewGift(5002, "IGold0000", 500, eRewardType.Gold),
		NewGift(5003, "Quad0", 1, eRewardType.Item) };
	public List<NOTE_DATA_S> aNote = new List<NOTE_DATA_S> { NewNote("Bob", "Shall we explore together?"),
		NewNote("Erin", string.Empty, eNoteType.Wanted, 60 * 60) };	// Erin beat the user's wanted poster an hour ago: a counterattack's target
	public Dictionary<string, List<GIFT_DATA_S>> aFriendGift = new Dictionary<string, List<GIFT_DATA_S>>();	// the gift box of each friend sent one
	public List<FRIEND_DATA_S> aFriend = new List<FRIEND_DATA_S> {
		StandInServer.Player("Bob", FRIEND_DATA.FRIEND_FLAG.NORMAL), StandInServer.Player("Carol", FRIEND_DATA.FRIEND_FLAG.ACCEPT_WAIT) };
	public Dictionary<int, QUEST_DATA_S> aQuest = new Dictionary<int, QUEST_DATA_S>();
	public long nAttendanceDay = -1;		// the day (days since 1970) whose attendance was marked and paid
	public byte byAttendanceCnt;			// the days of attendance so far: the AttendanceData row of the last
	public string strComment = string.Empty;	// its profile's comment (none: the client's greeting)
	public ushort wChatChannel = 1;			// the chat channel it is in
	public string strNotice = "Welcome to the stand-in server";	// the notice pushed after the login's notes
	public byte[] aFriendPos = { 255, 255, 255, 255, 255 };	// the friend helper's position in each normal party (PARTY 3's byFriend), 255 none
	public int nHelperPos = -1;		// in the stage entered last: the friend helper's position (-1 none) and its unit
	public UNIT_DATA_S unitHelper;

	// A gift of the item row of that code (its index set from the row as the box is sent).
	public static GIFT_DATA_S NewGift(long nSerial, string strCode, int nCount, eRewardType eType)
	{
		GIFT_DATA_S gift = new GIFT_DATA_S();
		gift.nSerial = nSerial;
		gift.szName = strCode;
		gift.szSender = "GM";
		gift.szTitle = string.Empty;
		gift.nCount = nCount;
		gift.tDate = StandInServer.Now();
		gift.byGiftType = (byte)eGiftType.Event;
		gift.nRewardType = (int)eType;
		gift.tTimeLift = -1;		// no time limit
		return gift;
	}

	static NOTE_DATA_S NewNote(string strSender, string strMessage, eNoteType eType = eNoteType.Normal, long tAgo = 0)
	{
		NOTE_DATA_S note = new NOTE_DATA_S();
		note.strSender = strSender;
		note.strMessage = strMessage;
		note.byNoteType = (byte)eType;
		note.time = StandInServer.Now() - tAgo;
		return note;
	}

	// The user's progress in a quest slot: its first step, under way, until a battle or a reward moves it.
	public QUEST_DATA_S Quest(int nSlot)
	{
		QUEST_DATA_S q;
		if (!aQuest.TryGetValue(nSlot, out q))
			q.byType = (byte)nSlot;
		return q;
	}
}

public partial class StandInServer
{
	// The other players the stand-in holds (name, level, leader unit): what a find, an invite, the recommended and the friend list show.
	static readonly string[] PLAYERS = { "Bob", "Carol", "Dave", "Erin", "Frank" };
	static readonly byte[] PLAYER_LEVEL = { 12, 8, 5, 7, 9 };
	static readonly ushort[] PLAYER_LEADER = { 1, 2, 1, 2, 1 };

	// The player of that name with its leader unit, flagged as a friend, a request sent or a request received.
	public static FRIEND_DATA_S Player(string strName, FRIEND_DATA.FRIEND_FLAG eFlag)
	{
		int i = Array.IndexOf(PLAYERS, strName);
		FRIEND_DATA_S data = new FRIEND_DATA_S();
		data.szFriendName = strName;
		data.byLevel = PLAYER_LEVEL[i];
		data.tLastLogin = Now() - 3600;
		data.byFlag = (byte)eFlag;
		data.leaderUnitData = new UNIT_DATA_S(true);
		data.leaderUnitData.wIdx = PLAYER_LEADER[i];
		data.leaderUnitData.byLevel = PLAYER_LEVEL[i];
		data.leaderUnitData.Serial = 9001 + i;
		return data;
	}

	// Pays a reward (eRewardType, ItemData code, count) to the user and, with bTell, tells the client: an item by ADD_ITEM
	// (USER 78), money by the new balances (USER 126). The reward row shows it (type, item index, count).
	void Pay(int nType, string strCode, int nCnt, ref REWARD_S reward, bool bTell = true)
	{
		CItemData item = Tables() ? ItemTbl.GetData(strCode) : null;
		reward.byType = (byte)nType;
		reward.wIdx = item != null ? item.wIdx : (ushort)0;
		reward.nValue = nCnt;
		reward.nCnt = nCnt;
		reward.nOverlapedCnt = nCnt;		// the count a reward slot shows
		switch ((eRewardType)nType)
		{
			case eRewardType.Item:
			case eRewardType.Card:
				if (item == null)
					return;
				ITEM_DATA_S added = User.AddItem(item.wIdx, nCnt);
				reward.Serial = added.Serial;
				reward.nCnt = added.nCount;			// the item's count now, which the client's item of that serial takes (User.AddReward)
				if (!bTell)
					return;
				object add = NewReply(MSGT.USER, 78);
				Set(add, "Item", added);
				Push(MSGT.USER, 78, add);
				return;
			case eRewardType.Gold:		User.nMoney += nCnt;	break;
			case eRewardType.Gem:		User.nGem += nCnt;		break;
			case eRewardType.HeroCoin:	User.nHCoin += nCnt;	break;
			default:					return;
		}
		if (bTell)
			PushBalances();
	}

	// ---- gifts and notes

	// The gift box as the client reads it (USER 37): at login, and refreshed (RES_REFRESH_GIFT).
	object GiftInfo(object res)
	{
		GIFT_DATA_S[] aGift = (GIFT_DATA_S[])Get(res, "aGift");
		int nCnt = Math.Min(User.aGift.Count, aGift.Length);
		User.aGift.CopyTo(0, aGift, 0, nCnt);
		Tables();
		for (int i = 0; i < nCnt; ++i)
			aGift[i].wIndex = ItemTbl.GetData(aGift[i].szName).wIdx;		// the item row of its code
		Set(res, "wCount", nCnt);
		Set(res, "byEnd", 1);
		return res;
	}

	[Fills("GIFTINFO_RES_S_TO_C")]
	void FillGiftInfo(object req, object res)
	{
		GiftInfo(res);
	}

	[Handles(MSGT.GIFT, (int)MSGT_GIFT.REFRESH_REQ)]
	bool RefreshGift(PACKET p)
	{
		object res = GiftInfo(NewReply(MSGT.USER, 37));
		Set(res, "nResult", (int)NET_RESULT.RES_REFRESH_GIFT);
		Push(MSGT.USER, 37, res);
		return true;
	}

	// A gift received: paid, and out of the box; a select box (QuadRuple) pays its choice nNum, and stays for a choice of nothing.
	bool ReceiveGift(long nSerial, int nNum = 0)
	{
		int i = User.aGift.FindIndex(g => g.nSerial == nSerial);
		if (i < 0)
			return false;
		GIFT_DATA_S gift = User.aGift[i];
		REWARD_S reward = new REWARD_S();
		CItemData item = ItemTbl.GetData(gift.szName);
		if (item != null && item.itemType == eItemType.QuadRuple)
		{
			if (!PayChoice(gift.szName, nNum, ref reward, true))
				return false;
		}
		else
			Pay(gift.nRewardType, gift.szName, gift.nCount, ref reward);
		User.aGift.RemoveAt(i);
		return true;
	}

	[Fills("RECEIVE_GIFT_RES_S_TO_C")]
	void FillReceiveGift(object req, object res)
	{
		if (!Tables() || !ReceiveGift((long)Get(req, "Serial"), (int)Get(req, "nNum")))
			Failed(res);
	}

	// Receive all: every gift, ten serials a reply, the last one marked.
	[Handles(MSGT.GIFT, (int)MSGT_GIFT.RECEIVE_ALL)]
	bool ReceiveAllGifts(PACKET p)
	{
		Tables();
		do
		{
			object res = NewReply(MSGT.GIFT, 6);
			long[] aSerial = (long[])Get(res, "aGift");
			for (int i = 0; i < aSerial.Length && User.aGift.Count > 0; ++i)
			{
				aSerial[i] = User.aGift[0].nSerial;
				ReceiveGift(aSerial[i]);
			}
			Set(res, "tCurServerTime", Now());
			Set(res, "byEnd", User.aGift.Count == 0 ? 1 : 0);
			Push(MSGT.GIFT, 6, res);
		} while (User.aGift.Count > 0);
		return true;
	}

	// A store row given to a friend (SEND_GIFT, GIFT 1): its price taken from the user (a cash row, too little, or no such friend: refused),
	// the row's item (GachaCode, an ItemData row, else the row's code) at the request's count in the friend's gift box, from the user; the reply
	// carries no gift (a sender's: the client adds those it carries to its own box), the new balances go with it.
	[Fills("SEND_GIFT_RES_S_TO_C")]
	void FillSendGift(object req, object res)
	{
		Set(res, "nCount", 0);
		CStoreData store = Tables() ? StoreTbl.GetData((int)(ushort)Get(req, "wStoreIdx")) : null;
		string strFriend = (string)Get(req, "szFriendName");
		int? nHave = store == null ? null : Money(store.emoney);		// none for a cash row
		if (nHave == null || nHave < store.fCost || FriendIdx(req) < 0)
		{
			Failed(res);
			return;
		}
		Money(store.emoney, -(int)store.fCost);
		if (!User.aFriendGift.ContainsKey(strFriend))
			User.aFriendGift[strFriend] = new List<GIFT_DATA_S>();
		GIFT_DATA_S gift = StandInUser.NewGift(6001 + User.aFriendGift[strFriend].Count, ItemTbl.GetData(store.GachaCode) == null ? store.Code : store.GachaCode,
			(int)Get(req, "nCount"), store.itemType);
		gift.szSender = User.strName;
		gift.byGiftType = (byte)eGiftType.StoreGift;
		User.aFriendGift[strFriend].Add(gift);
		Log("[server] gift " + gift.szName + " x" + gift.nCount + " in " + strFriend + "'s box (" + User.aFriendGift[strFriend].Count + " there)");
		PushBalances();
	}

	// The notes at login (USER 41), then one notice (SYSTEM 2), which the client shows once the login's data is in.
	[Handles(MSGT.USER, 40)]
	bool NoteInfo(PACKET p)
	{
		object res = NewReply(MSGT.USER, 41);
		NOTE_DATA_S[] aNote = (NOTE_DATA_S[])Get(res, "aNote");
		int nCnt = Math.Min(User.aNote.Count, aNote.Length);
		User.aNote.CopyTo(0, aNote, 0, nCnt);
		for (int i = 0; i < nCnt; ++i)
			aNote[i].strName = User.strName;	// the notes are the user's, whatever its name
		Set(res, "wCount", nCnt);
		Set(res, "byEnd", 1);
		Push(MSGT.USER, 41, res);

		object notice = NewReply(MSGT.SYSTEM, 2);
		Set(notice, "szMessage", User.strNotice);
		Push(MSGT.SYSTEM, 2, notice);
		return true;
	}

	// A note sent comes back as the user's own (the client lists only others').
	[Fills("INSERT_NOTE_RES_S_TO_C")]
	void FillInsertNote(object req, object res)
	{
		NOTE_DATA_S note = new NOTE_DATA_S();
		note.strName = (string)Get(req, "szFriendName");
		note.strSender = User.strName;
		note.strMessage = (string)Get(req, "szMsg");
		note.byNoteType = (byte)Get(req, "byType");
		note.time = Now();
		Set(res, "data", note);
	}

	[Fills("DELETE_NOTE_RES_S_TO_C")]
	void FillDeleteNote(object req, object res)
	{
		long tTime = (long)Get(req, "tTime");
		int i = User.aNote.FindIndex(n => n.time == tTime);
		if (i < 0)
			Failed(res);
		else
			User.aNote.RemoveAt(i);
		Set(res, "time", tTime);
	}

	// ---- friends

	[Fills("FRIENDINFO_RES_S_TO_C")]
	void FillFriendInfo(object req, object res)
	{
		FRIEND_DATA_S[] aData = (FRIEND_DATA_S[])Get(res, "aFriendData");
		int nCnt = Math.Min(User.aFriend.Count, aData.Length);
		User.aFriend.CopyTo(0, aData, 0, nCnt);
		Set(res, "wCnt", nCnt);
	}

	// The player of the request's name, as the stand-in holds it; an unknown name fails.
	[Fills("FIND_FRIEND_RES_S_TO_C")]
	void FillFindFriend(object req, object res)
	{
		string strName = (string)Get(req, "szFriendName");
		if (Array.IndexOf(PLAYERS, strName) < 0)
			Failed(res);
		else
			Set(res, "data", Player(strName, FRIEND_DATA.FRIEND_FLAG.NORMAL));
	}

	// The recommended players (FRIEND 19 -> 20): those not in the user's list yet.
	[Fills("FIND_EXPLORER_RES_S_TO_C")]
	void FillFindExplorer(object req, object res)
	{
		ARENA_RANK_DATA_S[] aData = (ARENA_RANK_DATA_S[])Get(res, "aExplorerData");
		int n = 0;
		foreach (string strName in PLAYERS)
		{
			if (User.aFriend.Exists(f => f.szFriendName == strName) || n >= aData.Length)
				continue;
			FRIEND_DATA_S data = Player(strName, FRIEND_DATA.FRIEND_FLAG.NORMAL);
			aData[n].szUserName = strName;
			aData[n].byLevel = data.byLevel;
			aData[n].tLastLogin = data.tLastLogin;
			aData[n].LeaderUnitData.wIdx = data.leaderUnitData.wIdx;
			aData[n++].LeaderUnitData.byLevel = data.leaderUnitData.byLevel;
		}
	}

	// The friend of that name in the user's list, -1 when there is none.
	int FriendIdx(object req)
	{
		string strName = (string)Get(req, "szFriendName");
		return User.aFriend.FindIndex(f => f.szFriendName == strName);
	}

	// An invite waits for the other's answer (REQUEST_WAIT).
	[Fills("INVITE_FRIEND_RES_S_TO_C")]
	void FillInviteFriend(object req, object res)
	{
		string strName = (string)Get(req, "szFriendName");
		if (Array.IndexOf(PLAYERS, strName) < 0 || FriendIdx(req) >= 0)
		{
			Failed(res);
			return;
		}
		FRIEND_DATA_S data = Player(strName, FRIEND_DATA.FRIEND_FLAG.REQUEST_WAIT);
		User.aFriend.Add(data);
		Set(res, "data", data);
	}

	[Fills("ACCEPT_FRIEND_RES_S_TO_C")]
	void FillAcceptFriend(object req, object res)
	{
		int i = FriendIdx(req);
		if (i < 0)
		{
			Failed(res);
			return;
		}
		FRIEND_DATA_S data = User.aFriend[i];
		data.byFlag = (byte)FRIEND_DATA.FRIEND_FLAG.NORMAL;
		User.aFriend[i] = data;
	}

	// A request rejected and a friend deleted leave the list.
	[Fills("REJECT_FRIEND_RES_S_TO_C")]
	[Fills("DELETE_FRIEND_RES_S_TO_C")]
	void FillRemoveFriend(object req, object res)
	{
		int i = FriendIdx(req);
		if (i < 0)
			Failed(res);
		else
			User.aFriend.RemoveAt(i);
	}

	// A coin sent to a friend: answered with the time the next may be sent (an hour on), which the friend's row counts down
	// to; one before that time is refused, with that time again.
	const long HCOIN_WAIT = 60 * 60;
	[Fills("HCOIN_TO_FRIEND_RES_S_TO_C")]
	void FillHCoinToFriend(object req, object res)
	{
		int i = FriendIdx(req);
		if (i < 0)
		{
			Failed(res);
			return;
		}
		FRIEND_DATA_S data = User.aFriend[i];
		if (Now() < data.tHCoin)
			Failed(res);
		else
			data.tHCoin = Now() + HCOIN_WAIT;
		User.aFriend[i] = data;
		Set(res, "date", data.tHCoin);
	}

	// A stage entered with a friend helper (szFriendName, a friend, at its position in the normal party in use): the
	// friend's leader fights there, at full health, and is out until an hour on (tExplore, sent as EXPLORE_WITH_FRIEND,
	// FRIEND 16, and kept in the friend list), which the party screen's friend row counts down to.
	const long HELPER_WAIT = 60 * 60;
	[Fills("ENTER_STAGE_RES_S_TO_C")]
	void FillFriendHelper(object req, object res)
	{
		int i = FriendIdx(req);
		byte byPos = User.aFriendPos[User.aCurPartyIdx[(int)eParty.Normal]];
		User.nHelperPos = i < 0 || User.aFriend[i].byFlag != (byte)FRIEND_DATA.FRIEND_FLAG.NORMAL || byPos >= 6 ? -1 : byPos;
		if (User.nHelperPos < 0)
			return;
		FRIEND_DATA_S data = User.aFriend[i];
		data.tExplore = Now() + HELPER_WAIT;
		User.aFriend[i] = data;
		object explore = NewReply(MSGT.FRIEND, 16);
		Set(explore, "szFriendName", data.szFriendName);
		Set(explore, "date", data.tExplore);
		Push(MSGT.FRIEND, 16, explore);
		User.unitHelper = data.leaderUnitData;
		FillHelperInfo(req, res);
		MOB_GEN_INFO_S[] aGen = (MOB_GEN_INFO_S[])Get(res, "aAllyGenInfo");
		aGen[byPos].m_byLv = User.unitHelper.byLevel;
		aGen[byPos].m_wIdx = User.unitHelper.wIdx;
		aGen[byPos].m_nHp = aGen[byPos].m_nHp_Max = (int)Ability(User.unitHelper)[(int)eAbility.Health_Max];
	}

	// The friend helper's unit and abilities in the allies of the entry and of each explore, which the client takes anew.
	[Fills("EXPLORE_EVENT_RES_S_TO_C")]
	void FillHelperInfo(object req, object res)
	{
		if (User.nHelperPos < 0)
			return;
		SERVER_UNIT_INFO_S[] aInfo = (SERVER_UNIT_INFO_S[])Get(res, "aAllyInfo");
		aInfo[User.nHelperPos].unit = User.unitHelper;
		aInfo[User.nHelperPos].aAbility = Ability(User.unitHelper);
	}

	// ---- quests and missions

	// The user's progress in each quest slot over the generic first steps.
	[Fills("QUESTINFO_RES_S_TO_C")]
	void FillQuestInfo(object req, object res)
	{
		QUEST_DATA_S[] aQuest = (QUEST_DATA_S[])Get(res, "aQuest");
		foreach (KeyValuePair<int, QUEST_DATA_S> q in User.aQuest)
			aQuest[q.Key] = q.Value;
	}

	// A cleared stage counts toward the quests under way whose goal is a stage clear (any, or this one).
	[Fills("BATTLE_REWARD_RES_S_TO_C")]
	void FillBattleQuests(object req, object res)
	{
		CStageData stage = CurStage();
		if (stage == null || (byte)Get(req, "byWin") != 1 || (int)Get(res, "nResult") != (int)NET_RESULT.RES_SUCCESS)
			return;
		StageQuests(stage);
	}

	// A stage cleared, fought or by a quick battle: one more toward the quests of a stage clear (any, or this one).
	void StageQuests(CStageData stage)
	{
		CountQuests(tbl => tbl.ePurpose == eQuestGoal.Stage_Clear || tbl.ePurpose == eQuestGoal.Stage_Clear_Code && tbl.TargetCode == stage.Code);
	}

	// One more toward the quests under way of that goal; those it moves are sent (QUEST_UPDATE, QUEST 1), each at its goal
	// waiting for its reward.
	void CountQuests(Func<CQuestData, bool> goal)
	{
		object upd = NewReply(MSGT.QUEST, 1);
		QUEST_DATA_S[] aQuest = (QUEST_DATA_S[])Get(upd, "aQuest");
		for (int i = 0; i < aQuest.Length; ++i)
			aQuest[i].byType = QUEST.eDummy;
		int nCnt = 0;
		for (int nSlot = 0; nSlot <= byte.MaxValue && nCnt < aQuest.Length; ++nSlot)
		{
			QUEST_DATA_S q = User.Quest(nSlot);
			CQuestData tbl = QuestTbl.GetData((byte)nSlot, q.byStep);
			if (tbl == null || q.byState != (byte)eQuestState.Play || !goal(tbl))
				continue;
			if (++q.nGoalCnt >= tbl.nTargetValue)
				q.byState = (byte)eQuestState.Reward;
			User.aQuest[nSlot] = q;
			aQuest[nCnt++] = q;
		}
		if (nCnt > 0)
			Push(MSGT.QUEST, 1, upd);
	}

	// A quest at its goal pays its row's rewards and moves to its next step (cleared after its last); a mission paid counts
	// toward its page (the quest of the type after it, whose goal is EventClear).
	[Fills("QUEST_REWARD_RES_S_TO_C")]
	void FillQuestReward(object req, object res)
	{
		int nSlot = (byte)Get(req, "byQuestType");
		QUEST_DATA_S q = User.Quest(nSlot);
		CQuestData tbl = Tables() ? QuestTbl.GetData((byte)nSlot, q.byStep) : null;
		if (tbl == null || q.byState != (byte)eQuestState.Reward)
		{
			Failed(res);
			return;
		}
		REWARD_S[] aGacha = (REWARD_S[])Get(res, "aGacha");
		for (int i = 0; i < tbl.aReward.Length && i < aGacha.Length; ++i)
		{
			if (tbl.aReward[i].Code.Length == REWARD.CODE_LENGTH)
				Pay(tbl.aReward[i].nType, tbl.aReward[i].Code, tbl.aReward[i].nCnt, ref aGacha[i]);
		}
		if (tbl.eType == eQuestType.Mission_0 || tbl.eType == eQuestType.Mission_1)
			CountQuests(page => page.eType == tbl.eType + 1 && page.ePurpose == eQuestGoal.EventClear);
		q.tClearTime = Now();
		if (QuestTbl.GetData((byte)nSlot, (byte)(q.byStep + 1)) != null)
		{
			q.byStep++;
			q.nGoalCnt = 0;
			q.byState = (byte)eQuestState.Play;
		}
		else
			q.byState = (byte)eQuestState.Clear;
		User.aQuest[nSlot] = q;
		Set(res, "quest", q);
	}

	// ---- the profile's comment, kept for the next login's user info

	[Fills("UPDATE_COMMENT_RES_S_TO_C")]
	void FillUpdateComment(object req, object res)
	{
		User.strComment = (string)Get(req, "szComment");
	}

	[Fills("USERINFO_RES_S_TO_C")]
	void FillComment(object req, object res)
	{
		object u = Get(res, "u");
		Set(u, "chComment", User.strComment);
		Set(res, "u", u);
	}

	// ---- attendance: the day's first user info marks the next day of attendance (byAttendanceCnt; after the last row the
	// first again) due (byAttendanceState 1) and pays its row; the day's later ones show it marked

	[Fills("USERINFO_RES_S_TO_C")]
	void FillAttendance(object req, object res)
	{
		object u = Get(res, "u");
		bool bDue = Tables() && User.nAttendanceDay != Today();
		if (bDue)
		{
			User.nAttendanceDay = Today();
			User.byAttendanceCnt = (byte)(AttendanceTbl.GetData(User.byAttendanceCnt + 1) != null ? User.byAttendanceCnt + 1 : 1);
			CAttendanceData day = AttendanceTbl.GetData(User.byAttendanceCnt);
			REWARD_S reward = new REWARD_S();
			if (day != null)
				Pay((int)day.rewardType, day.RewardCode, day.nRewardValue, ref reward, false);	// the user info and inventories carry it
			Set(u, "nMoney", User.nMoney);
			Set(u, "nGem", User.nGem);
			Set(u, "nHCoin", User.nHCoin);
		}
		Set(u, "byAttendanceCnt", User.byAttendanceCnt);
		Set(u, "byAttendanceState", bDue ? 1 : 0);
		Set(res, "u", u);
	}

	// ---- chat: the user's channel at the connect and where it changes to; a message goes back to the channel (CHATTING 7)
	// with its sender, text and type

	[Fills("CONNECT_RES_S_TO_C")]
	void FillChatConnect(object req, object res)
	{
		Set(res, "wChannel", User.wChatChannel);
	}

	[Fills("CHANGE_CHANNEL_RES_S_TO_C")]
	void FillChangeChannel(object req, object res)
	{
		User.wChatChannel = (ushort)Get(req, "wNewChannel");
	}

	[Handles(MSGT.CHATTING, 6)]
	bool ChatMessage(PACKET p)
	{
		MSG_REQ_C_TO_S msg = Request<MSG_REQ_C_TO_S>(p);
		object res = NewReply(MSGT.CHATTING, 7);
		Set(res, "byRank", msg.byRank);
		Set(res, "szSendId", msg.szSendId);
		Set(res, "szMsg", msg.szMsg);
		Set(res, "byType", msg.byType);
		Set(res, "wIdx", msg.wIdx);
		Push(MSGT.CHATTING, 7, res);
		return true;
	}
}
