// Stands in for the game server's store: gacha drawn by the rate rows, the refresh store, bought items granted, the VIP reward and exp items; billing unpaid.
using System;
using System.Collections.Generic;
using NETWORK;
using NETWORK.Protocol;

public partial class StandInUser
{
	public int nVipGrade = 1;			// VIPData's grade 1 (shown as VIP 0) and no VIP experience: payments and VIP exp items give them
	public float fVipExp;
	public long dVipGift;				// bit n: grade n's reward taken
	public REFRESH_STORE_S[] aRefreshStore = new REFRESH_STORE_S[5];	// the refresh store's tabs: wares (RefreshStoreData row), bought (bits), drawn when
	public byte[] aRefreshCnt = new byte[5];
	public STORE_PACKAGE_S[] aStorePackage = new STORE_PACKAGE_S[3];	// the package slots' goal and state, as the client last sent them
	public byte[] aLvUpPack = new byte[2];		// the quest screen's level-up packages (StoreData rows 139 and 661) bought
}

public partial class StandInServer
{
	// The user's money of that kind, by reference; null for a kind it does not hold.
	int? Money(eMoneyType eMoney, int nAdd = 0)
	{
		switch (eMoney)
		{
			case eMoneyType.Gold: return User.nMoney += nAdd;
			case eMoneyType.Gem: return User.nGem += nAdd;
			case eMoneyType.HeroCoin: return User.nHCoin += nAdd;
		}
		return null;
	}

	// Why the user cannot buy the row: a cash row is paid only through billing, which answers unpaid; else the money short.
	NET_RESULT CanBuy(CStoreData store)
	{
		if (store.emoney == eMoneyType.Cash)
			return NET_RESULT.RES_FAILED;
		int? nHave = Money(store.emoney);
		if (nHave == null || nHave >= store.fCost)
			return NET_RESULT.RES_SUCCESS;
		return store.emoney == eMoneyType.Gold ? NET_RESULT.RES_NEED_MORE_MONEY
			: store.emoney == eMoneyType.Gem ? NET_RESULT.RES_NEED_MORE_GEM : NET_RESULT.RES_NEED_MORE_HEROCOIN;
	}

	// USE_STORE: a row the user cannot buy is refused; a gacha row answers its draws (STORE 3, eleven: STORE 4); a refresh
	// store ware is marked bought (STORE 13); the rest is the generic answer (the price taken) and GrantWare.
	[Handles(MSGT.STORE, 1)]
	bool UseStore(PACKET p)
	{
		USE_STORE_REQ_C_TO_S req = Request<USE_STORE_REQ_C_TO_S>(p);
		CStoreData store = Tables() ? StoreTbl.GetData((int)req.wStoreIdx) : null;
		if (store == null)
			return false;
		NET_RESULT eRes = CanBuy(store);
		if (eRes == NET_RESULT.RES_SUCCESS && store.estore == eStore.Refresh && !BuyWare(req, store))
			eRes = NET_RESULT.RES_FAILED;
		int nPack = LvUpPack(store);
		if (eRes == NET_RESULT.RES_SUCCESS && nPack >= 0 && User.aLvUpPack[nPack] != 0)
			eRes = NET_RESULT.RES_FAILED;	// a level-up package is bought once
		if (eRes != NET_RESULT.RES_SUCCESS)
		{
			object res = NewReply(MSGT.STORE, 2);
			Set(res, "nResult", (int)eRes);
			Push(MSGT.STORE, 2, res);
			return true;
		}
		if (store.itemType != eRewardType.Gacha && store.itemType != eRewardType.Gacha_11)
			return false;

		bool b11 = store.itemType == eRewardType.Gacha_11;
		Money(store.emoney, -(int)store.fCost);
		object gacha = NewReply(MSGT.STORE, b11 ? 4 : 3);
		REWARD_S[] aGacha = b11 ? (REWARD_S[])Get(gacha, "aGacha") : new REWARD_S[] { (REWARD_S)Get(gacha, "Gacha") };
		for (int i = 0; i < aGacha.Length; ++i)
			aGacha[i] = Roll(GachaTbl.GetData(store.GachaCode));
		if (!b11)
			Set(gacha, "Gacha", aGacha[0]);
		Set(gacha, "byCostType", (int)store.emoney);
		Set(gacha, "nCostValue", Money(store.emoney) ?? 0);
		Push(MSGT.STORE, b11 ? 4 : 3, gacha);
		return true;
	}

	// One draw: a random box of the gacha row by their rates, then one of its rewards by theirs.
	sRewardInfo DrawGacha(CGachaData gacha)
	{
		return Draw(RandBoxTbl.GetData(Draw(gacha.aGacha, g => g.nRate).Code).aReward, r => r.nRate);
	}

	// One draw (DrawGacha) into the user's inventory.
	REWARD_S Roll(CGachaData gacha)
	{
		sRewardInfo info = DrawGacha(gacha);
		REWARD_S reward = info.rewardType == eRewardType.Unit ? UnitReward(UnitTbl.GetData(info.Code).wIdx)
			: Reward(Give(info.Code, info.nCnt), info.nCnt);
		reward.tDate = Now();
		return reward;
	}

	// A new unit of that CharData row to the user, as a reward slot shows it.
	REWARD_S UnitReward(ushort wIdx)
	{
		UNIT_DATA_S unit = User.AddUnit(wIdx);
		REWARD_S reward = Reward(new ITEM_DATA_S(true), 1);
		reward.byType = (byte)eRewardType.Unit;
		reward.wIdx = unit.wIdx;
		reward.Serial = unit.Serial;
		reward.nCnt = 1;
		return reward;
	}

	// A bought row's item comes to the user, with the item notice (ADD_ITEM) the client adds to its inventory.
	[Fills("USE_STORE_RES_S_TO_C")]
	void GrantWare(object req, object res)
	{
		CStoreData store = StoreTbl.GetData((int)(ushort)Get(req, "wStoreIdx"));
		if (store == null || store.itemType != eRewardType.Item)
			return;
		REWARD_S reward = (REWARD_S)Get(res, "reward");
		reward.byType = (byte)eRewardType.Item;
		reward.wIdx = Grant(eRewardType.Item, store.GachaCode, Math.Max((int)store.fValue, 1));
		reward.nCnt = (int)store.fValue;
		Set(res, "reward", reward);
	}

	// The quest screen's level-up packages, the StoreData rows Store.BuyLvUpPackage buys: which one a row is, else -1.
	static readonly int[] LV_UP_PACKS = { 139, 661 };

	static int LvUpPack(CStoreData store)
	{
		return Array.IndexOf(LV_UP_PACKS, store.nIdx);
	}

	// A level-up package bought: kept for the user info, and the reply's result names it (the client marks it bought).
	[Fills("USE_STORE_RES_S_TO_C")]
	void BuyLvUpPack(object req, object res)
	{
		CStoreData store = StoreTbl.GetData((int)(ushort)Get(req, "wStoreIdx"));
		int nPack = store == null ? -1 : LvUpPack(store);
		if (nPack < 0)
			return;
		User.aLvUpPack[nPack] = 1;
		Set(res, "nResult", (int)(nPack == 0 ? NET_RESULT.RES_STORE_LV_UP_PACK_0 : NET_RESULT.RES_STORE_LV_UP_PACK_1));
	}

	[Fills("USERINFO_RES_S_TO_C")]
	void FillLvUpPack(object req, object res)
	{
		object u = Get(res, "u");
		Set(u, "byLvUpPack_0", User.aLvUpPack[0]);
		Set(u, "byLvUpPack_1", User.aLvUpPack[1]);
		Set(res, "u", u);
	}

	// nCount of a unit or item (by its code) or money to the user, with the notice the client takes it in by; the row's index.
	ushort Grant(eRewardType eType, string strCode, int nCount)
	{
		switch (eType)
		{
			case eRewardType.Unit:
			{
				object add = NewReply(MSGT.USER, 53);
				UNIT_DATA_S unit = User.AddUnit(UnitTbl.GetData(strCode).wIdx);
				Set(add, "Unit", unit);
				Push(MSGT.USER, 53, add);
				return unit.wIdx;
			}
			case eRewardType.Item:
			case eRewardType.Card:
			{
				object add = NewReply(MSGT.USER, 78);
				ITEM_DATA_S item = Give(strCode, nCount);
				Set(add, "Item", item);
				Push(MSGT.USER, 78, add);
				return item.wIdx;
			}
			case eRewardType.Gold:
			case eRewardType.Gem:
			case eRewardType.HeroCoin:
				Money(eType == eRewardType.Gold ? eMoneyType.Gold : eType == eRewardType.Gem ? eMoneyType.Gem : eMoneyType.HeroCoin, nCount);
				PushBalances();
				break;
		}
		return 0;
	}

	// Billing: every payment and receipt is answered unpaid.
	[Handles(MSGT.STORE, 5)]
	[Handles(MSGT.STORE, 7)]
	bool Unpaid(PACKET p)
	{
		int nMsg = p.head.H.m_byMsg + 1;
		object res = NewReply(MSGT.STORE, nMsg);
		Failed(res);
		Push(MSGT.STORE, nMsg, res);
		return true;
	}

	// The refresh store's tabs that are due (aIdx[i] == i) draw one of their ware lists anew, at the stand-in's time.
	[Handles(MSGT.STORE, (int)STORE.REFRESH_STORE_GACHA_REQ)]
	bool RefreshStoreGacha(PACKET p)
	{
		REFRESH_STORE_GACHA_REQ_C_TO_S req = Request<REFRESH_STORE_GACHA_REQ_C_TO_S>(p);
		object res = NewReply(MSGT.STORE, 12);
		byte[] aRefresh = (byte[])Get(res, "aRefresh");
		for (int i = 0; i < User.aRefreshStore.Length; ++i)
			if (req.aIdx[i] == i)
			{
				DrawWares(i);
				aRefresh[i] = 1;
			}
		Set(res, "refreshStore", User.aRefreshStore.Clone());
		Push(MSGT.STORE, 12, res);
		return true;
	}

	// A renewal draws the tab's wares anew for 20 gems a renewal made (RefreshStore.ProductRenewal).
	[Handles(MSGT.STORE, (int)STORE.REFRESH_STORE_RENEWAL_REQ)]
	bool RefreshStoreRenewal(PACKET p)
	{
		int nTab = Request<REFRESH_STORE_RENEWAL_REQ_C_TO_S>(p).nStoreIdx;
		object res = NewReply(MSGT.STORE, 15);
		int nCost = 20 * (User.aRefreshCnt[nTab] + 1);
		if (User.nGem < nCost)
			Set(res, "nResult", (int)NET_RESULT.RES_NEED_MORE_GEM);
		else
		{
			User.nGem -= nCost;
			++User.aRefreshCnt[nTab];
			DrawWares(nTab);
		}
		Set(res, "nGem", User.nGem);
		Set(res, "nStoreIdx", nTab);
		Set(res, "refreshStore", User.aRefreshStore[nTab]);
		Set(res, "byRefreshCnt", User.aRefreshCnt[nTab]);
		Push(MSGT.STORE, 15, res);
		return true;
	}

	// One of the tab's RefreshStoreData rows at random, none bought, drawn now.
	void DrawWares(int nTab)
	{
		List<int> aRow = new List<int>();
		for (int w = 1; w <= ushort.MaxValue && Tables(); ++w)
		{
			CRefreshStoreData data = RefreshStoreTbl.GetData((ushort)w);
			if (data != null && (int)data.eType == nTab)
				aRow.Add(w);
		}
		User.aRefreshStore[nTab].nIdx = aRow.Count == 0 ? 0 : Draw(aRow.ToArray(), w => 1);
		User.aRefreshStore[nTab].info = 0;
		User.aRefreshStore[nTab].tTime = Now();
	}

	// The ware of the request's tab and slot (as the client lists them: the row's codes that name a store row) is this
	// row and not bought yet: it is marked bought, and the tab sent (STORE 13).
	bool BuyWare(USE_STORE_REQ_C_TO_S req, CStoreData store)
	{
		int nTab = req.nRefreshStoreTabIdx, nSlot = req.nRefreshStoreItemIdx;
		if (nTab < 0 || nTab >= User.aRefreshStore.Length || nSlot < 0 || nSlot >= 64)
			return false;
		CRefreshStoreData data = RefreshStoreTbl.GetData((ushort)User.aRefreshStore[nTab].nIdx);
		List<string> aWare = data == null ? new List<string>() : new List<string>(data.strCode).FindAll(c => StoreTbl.GetData(c) != null);
		long nBit = 1L << nSlot;
		if (nSlot >= aWare.Count || aWare[nSlot] != store.Code || (User.aRefreshStore[nTab].info & nBit) != 0)
			return false;
		User.aRefreshStore[nTab].info |= nBit;
		object res = NewReply(MSGT.STORE, 13);
		Set(res, "nStoreIdx", nTab);
		Set(res, "refreshStore", User.aRefreshStore[nTab]);
		Push(MSGT.STORE, 13, res);
		return true;
	}

	// The user's own refresh store, VIP grade and rewards taken, in the login's replies.
	[Fills("REFRESH_STORE_INFO_RES_S_TO_C")]
	void FillRefreshStore(object req, object res)
	{
		object info = Get(res, "refreshStore");
		Set(info, "refreshInfo", User.aRefreshStore.Clone());
		Set(info, "byRefreshCnt", User.aRefreshCnt.Clone());
		Set(res, "refreshStore", info);
	}

	// USER 153: the package slots' goal and state, kept for the user info (no reply)
	[Handles(MSGT.USER, 153)]
	bool UpdateStorePackage(PACKET p)
	{
		User.aStorePackage = Request<UPDATE_STORE_PACKAGE_REQ_C_TO_S>(p).aPackage;
		Log("[server] packages (goal/state): " + string.Join(" ", Array.ConvertAll(User.aStorePackage, k => k.byGoal + "/" + k.byState)));
		return true;
	}

	[Fills("USERINFO_RES_S_TO_C")]
	void FillStorePackage(object req, object res)
	{
		object u = Get(res, "u");
		Set(u, "aStorePackage", User.aStorePackage.Clone());
		Set(res, "u", u);
	}

	[Fills("USERINFO_RES_S_TO_C")]
	void FillVip(object req, object res)
	{
		object u = Get(res, "u");
		Set(u, "nVipGrade", User.nVipGrade);
		Set(u, "fVipExp", User.fVipExp);
		Set(u, "dVipGift", User.dVipGift);
		Set(res, "u", u);
	}

	// The reward of a VIP grade the user has reached, once: its gifts given, then the user's VIP state (VIP_UPDATE) with the
	// reward marked taken.
	[Handles(MSGT.USER, 171)]
	bool VipReward(PACKET p)
	{
		int nGrade = Request<VIP_REWARD_REQ_C_TO_S>(p).nIdx;
		CVipData vip = Tables() ? VipTbl.GetData((ushort)nGrade) : null;
		object res = NewReply(MSGT.USER, 172);
		long nBit = 1L << nGrade;
		if (vip == null || nGrade > User.nVipGrade || (User.dVipGift & nBit) != 0)
		{
			Failed(res);
			Push(MSGT.USER, 172, res);
			return true;
		}
		User.dVipGift |= nBit;
		foreach (CVipGift gift in vip.aGift)
			if (gift.nKind >= 0)
				Grant((eRewardType)gift.nKind, gift.Code, gift.nCount);
		Push(MSGT.USER, 172, res);
		PushVipUpdate();
		return true;
	}

	// The user's VIP state (VIP_UPDATE, USER 170): its grade, exp and rewards taken, its other counts as the user info has them.
	void PushVipUpdate()
	{
		object info = NewReply(MSGT.USER, 8);
		Fill(info.GetType().Name, null, info);
		object u = Get(info, "u");
		object upd = NewReply(MSGT.USER, 170);
		CopySameNamed(u, upd);
		Set(upd, "byHeroSummonCnt", Get(u, "byHeroStoneRewardCount"));
		Set(upd, "byTrialNCnt", Get(u, "byTrialtower_NCnt"));
		Set(upd, "byTrialHCnt", Get(u, "byTrialtower_HCnt"));
		Set(upd, "lLastBattleArena", Get(u, "tLastBattleArena"));
		Set(upd, "tRefreshStoreTime", Array.ConvertAll(User.aRefreshStore, r => r.tTime));
		Push(MSGT.USER, 170, upd);
	}

	// A VIP exp item used (USER 108): the whole stack taken, as the client clears it, and a VIP exp each added (the count
	// the client shows as the exp gained); the grade raised while the exp reaches the next VIPData row's; then VIP_UPDATE.
	[Handles(MSGT.USER, (int)USER.ITEM_USE_VIPEXP_REQ)]
	bool UseVipExp(PACKET p)
	{
		ITEM_USE_VIPEXP_REQ_C_TO_S req = Request<ITEM_USE_VIPEXP_REQ_C_TO_S>(p);
		int i = FindItem(req.ItemSerial);
		object res = NewReply(MSGT.USER, 109);
		Set(res, "ItemSerial", req.ItemSerial);
		if (i < 0 || !Tables() || TypeOf(User.aItem[i]) != eItemType.VipExp)
		{
			Failed(res);
			Push(MSGT.USER, 109, res);
			return true;
		}
		User.fVipExp += User.aItem[i].nCount;
		TakeItem(req.ItemSerial, -1);
		while (VipTbl.GetData((ushort)(User.nVipGrade + 1)) != null && User.fVipExp >= VipTbl.GetData((ushort)(User.nVipGrade + 1)).nVipExp)
			++User.nVipGrade;
		Push(MSGT.USER, 109, res);
		PushVipUpdate();
		return true;
	}
}

// The book's hero purchase and the units' comment boards.
public partial class StandInServer
{
	// A unit's board post: its writer, text, the writer's level, when it was written (it names the post) and who recommended it.
	class Post
	{
		public string strWriter, strText;
		public byte byLv;
		public long tTime;
		public List<string> aRecommender = new List<string>();
	}

	readonly Dictionary<string, List<Post>> m_Boards = new Dictionary<string, List<Post>>();	// by the unit's szUnitBaseCode

	// A unit of the book bought for hero coins: refused with RES_NEED_MORE_HEROCOIN while the user has fewer than its
	// price (CharData nHeroBuy); bought, the coins taken and the unit added (ADD_UNIT).
	[Handles(MSGT.USER, (int)USER.BUY_UNIT_CAN_REQ)]
	[Handles(MSGT.USER, (int)USER.BUY_UNIT_REQ)]
	bool BuyUnit(PACKET p)
	{
		int nMsg = p.head.H.m_byMsg + 1;
		CUnitData unit = Tables() ? UnitTbl.GetData(Request<BUY_UNIT_REQ_C_TO_S>(p).wIdx) : null;
		object res = NewReply(MSGT.USER, nMsg);
		NET_RESULT eRes = unit == null || unit.nHeroBuy < 0 ? NET_RESULT.RES_FAILED
			: User.nHCoin < unit.nHeroBuy ? NET_RESULT.RES_NEED_MORE_HEROCOIN : NET_RESULT.RES_SUCCESS;
		if (eRes == NET_RESULT.RES_SUCCESS && nMsg == (int)USER.BUY_UNIT_REQ + 1)
		{
			User.nHCoin -= unit.nHeroBuy;
			Grant(eRewardType.Unit, unit.Code, 1);
		}
		Set(res, "nResult", (int)eRes);
		Set(res, "nHCoin", User.nHCoin);
		Push(MSGT.USER, nMsg, res);
		return true;
	}

	// The board of the request's unit: its posts, the most recommended first (eCL_Day and its "more": the newest first),
	// the first 30 as the reply's rows; a "more" load's those after its cursor (the last row's recommendations and time).
	void BoardRows(object res, string strUnit, byte byLoadType, int nRecommend = 0, long tLogTime = 0)
	{
		List<Post> aPost;
		lock (m_Boards)
			aPost = m_Boards.TryGetValue(strUnit, out aPost) ? new List<Post>(aPost) : new List<Post>();
		bool bDay = byLoadType == (byte)eCharBoardLoadType.eCL_Day || byLoadType == (byte)eCharBoardLoadType.eCL_More_Day;
		aPost.Sort((a, b) => bDay || a.aRecommender.Count == b.aRecommender.Count ? b.tTime.CompareTo(a.tTime)
			: b.aRecommender.Count.CompareTo(a.aRecommender.Count));
		if (byLoadType == (byte)eCharBoardLoadType.eCL_More_Day || byLoadType == (byte)eCharBoardLoadType.eCL_More_Recommend)
			aPost.RemoveAll(q => bDay || q.aRecommender.Count == nRecommend ? q.tTime >= tLogTime : q.aRecommender.Count > nRecommend);
		CHARBOARD_DATA_S[] aRow = (CHARBOARD_DATA_S[])Get(res, "aCharBoardData");
		for (int i = 0; i < aRow.Length && i < aPost.Count; ++i)
		{
			aRow[i].szName = aPost[i].strWriter;
			aRow[i].szContents = aPost[i].strText;
			aRow[i].byLv = aPost[i].byLv;
			aRow[i].nRecommend = aPost[i].aRecommender.Count;
			aRow[i].tLogTime = aPost[i].tTime;
		}
	}

	// The unit's post of that time (and writer), or null.
	Post FindPost(string strUnit, long tTime, string strWriter)
	{
		List<Post> aPost;
		lock (m_Boards)
			return m_Boards.TryGetValue(strUnit, out aPost) ? aPost.Find(q => q.tTime == tTime && (strWriter == null || q.strWriter == strWriter)) : null;
	}

	// A board without posts answers RES_CHARBOARD_NO_EXIST_DATA.
	[Fills("CHARBOARD_INFO_RES_S_TO_C")]
	void CharBoardInfo(object req, object res)
	{
		string strUnit = (string)Get(req, "szUnitBaseCode");
		BoardRows(res, strUnit, (byte)Get(req, "byLoadType"), (int)Get(req, "nRecommend"), (long)Get(req, "tLogTime"));
		if (((CHARBOARD_DATA_S[])Get(res, "aCharBoardData"))[0].szName == string.Empty)
			Set(res, "nResult", (int)NET_RESULT.RES_CHARBOARD_NO_EXIST_DATA);
	}

	// A post written by the user, at the stand-in's time (a second on from the board's newest, so that it names the post).
	[Fills("CHARBOARD_WRITE_RES_S_TO_C")]
	void CharBoardWrite(object req, object res)
	{
		string strUnit = (string)Get(req, "szUnitBaseCode");
		Post post = new Post { strWriter = User.strName, strText = (string)Get(req, "szContents"), byLv = User.byLevel };
		lock (m_Boards)
		{
			if (!m_Boards.ContainsKey(strUnit))
				m_Boards[strUnit] = new List<Post>();
			post.tTime = Now();
			foreach (Post q in m_Boards[strUnit])
				post.tTime = Math.Max(post.tTime, q.tTime + 1);
			m_Boards[strUnit].Add(post);
		}
		BoardRows(res, strUnit, (byte)Get(req, "byLoadType"));
	}

	// A post recommended once by each user.
	[Fills("CHARBOARD_RECOMMEND_RES_S_TO_C")]
	void CharBoardRecommend(object req, object res)
	{
		Post post = FindPost((string)Get(req, "szUnitBaseCode"), (long)Get(req, "tLogTime"), (string)Get(req, "szWriter"));
		if (post == null)
			Failed(res);
		else if (post.aRecommender.Contains(User.strName))
			Set(res, "nResult", (int)NET_RESULT.RES_CHARBOARD_SAME_RECOMMEND);
		else
			post.aRecommender.Add(User.strName);
		BoardRows(res, (string)Get(req, "szUnitBaseCode"), (byte)Get(req, "byLoadType"));
	}

	// The user's own post deleted; another's is refused.
	[Fills("CHARBOARD_DELETE_RES_S_TO_C")]
	void CharBoardDelete(object req, object res)
	{
		string strUnit = (string)Get(req, "szUnitBaseCode");
		Post post = FindPost(strUnit, (long)Get(req, "tLogTime"), User.strName);
		if (post == null)
			Failed(res);
		else
			lock (m_Boards)
				m_Boards[strUnit].Remove(post);
		BoardRows(res, strUnit, (byte)Get(req, "byLoadType"));
	}
}

// The hall of heroes: the user's battle rooms, its hero stones and summons.
public partial class StandInUser
{
	public ushort wHeroStoneLevel = 1, wHeroStoneExp, wHeroStoneRemaining;	// the summon level, its experience and the summons left
	public List<BATTLE_ROOM_DATA_S> aRoom = new List<BATTLE_ROOM_DATA_S>();	// its battle rooms (the hall's list)
	public bool bHeroStones;		// its hero stones and first room given (once, at its first user info)
	public long tHeroStoneCoolTime;	// the next summon's time (a summon's wait; 0 none)
	public int[] aSummonOffer;		// the three heroes its summon reward offers (CharData rows), drawn when first shown; and its redraws left
	public byte bySummonRedraw = SUMMON_REDRAW;
	public const byte SUMMON_REDRAW = 3;
}

public partial class StandInServer
{
	public const int SUMMON_MAX = 5;		// the summons a reset restores (CpUI_HallOfHeroes_Summon: 5 without a VIP bonus)
	public const int SUMMON_WAIT = 10 * 60;	// the wait after a summon (seconds)
	public const int SUMMON_REWARD_EXP = 10;	// the summoner's exp the summon reward takes (CpUI_HallOfHeroes_Summon: x/10)

	// The user's summon state; at its first user info two hero stones and a room it summoned and cleared before, in one
	// fight whose damage was its mobs' health.
	[Fills("USERINFO_RES_S_TO_C")]
	void FillHallOfHeroes(object req, object res)
	{
		if (!User.bHeroStones && Tables())
		{
			User.bHeroStones = true;
			Give("HeroStone0", 1);
			Give("HeroStone1", 1);
			BATTLE_ROOM_DATA_S room = Room(StageTbl.GetData("Hall0000"), BATTLE_ROOM_STATE.CLEARED, Now() - 4 * 60 * 60);
			User.aRoom.Add(room);
			int nDmg = 0;
			foreach (MOB_GEN_INFO_S mob in RoomMobs(room))
				nDmg += mob.m_nHp_Max;
			RecordFight(room.RoomSerial, nDmg);
			User.wHeroStoneLevel = 2;		// its summons before: the level one on, the summoner's exp one short of the summon reward
			User.wHeroStoneExp = SUMMON_REWARD_EXP - 1;
		}
		object u = Get(res, "u");
		Set(u, "wHeroStoneLevel", User.wHeroStoneLevel);
		Set(u, "wHeroStoneExp", User.wHeroStoneExp);
		Set(u, "wHeroStoneRemainingvalue", User.wHeroStoneRemaining);
		Set(u, "tHeroStoneCoolTime", User.tHeroStoneCoolTime);
		Set(res, "u", u);
	}

	// A room of the user on the stage, its boss at the stage's level.
	BATTLE_ROOM_DATA_S Room(CStageData stage, byte byState, long tCreate)
	{
		BATTLE_ROOM_DATA_S room = new BATTLE_ROOM_DATA_S();
		room.RoomSerial = 3001 + User.aRoom.Count;
		room.tCreate = tCreate;
		room.szCreater = User.strName;
		room.szMvp = byState == BATTLE_ROOM_STATE.CLEARED ? User.strName : string.Empty;
		room.wStageIdx = stage.wIdx;
		room.wBaseLv = (ushort)stage.aMobInfo[0].nBaseLv;
		room.byState = byState;
		return room;
	}

	// The hall's list: the user's rooms.
	[Fills("BATTLE_ROOM_RES_S_TO_C")]
	void FillBattleRooms(object req, object res)
	{
		BATTLE_ROOM_DATA_S[] aRoom = (BATTLE_ROOM_DATA_S[])Get(res, "aBattleRecord");
		int nRoom = Math.Min(User.aRoom.Count, aRoom.Length);
		User.aRoom.CopyTo(0, aRoom, 0, nRoom);
		Set(res, "wCount", nRoom);
	}

	// A summon uses one of the user's hero stones, a summon left and the level's gold (CanSummonHero), and opens a room on
	// the stone's stage (its makeCode), its experience one on.
	[Handles(MSGT.BATTLE, (int)MSGT_BATTLE._SUMMON_HERO_REQ_C_TO_S)]
	bool SummonHero(PACKET p)
	{
		long serial = Request<SUMMON_HERO_REQ_C_TO_S>(p).HeroStoneSerial;
		int i = User.aItem.FindIndex(it => it.Serial == serial);
		CItemData stone = i < 0 || !Tables() ? null : ItemTbl.GetData(User.aItem[i].wIdx);
		object res = NewReply(MSGT.BATTLE, (int)MSGT_BATTLE._SUMMON_HERO_REQ_C_TO_S + 1);
		NET_RESULT eRes = stone == null || stone.itemType != eItemType.HeroStone || StageTbl.GetData(stone.makeCode) == null ? NET_RESULT.RES_INVALID_ITEM_SERIAL
			: User.aRoom.Exists(r => r.byState == BATTLE_ROOM_STATE.ONGOING) ? NET_RESULT.RES_ALREADY_HAS_ROOM
			: User.wHeroStoneRemaining == 0 ? NET_RESULT.RES_FAILED
			: User.nMoney < User.wHeroStoneLevel * 100 ? NET_RESULT.RES_NEED_MORE_MONEY : NET_RESULT.RES_SUCCESS;
		Set(res, "nResult", (int)eRes);
		if (eRes != NET_RESULT.RES_SUCCESS)
		{
			Push(MSGT.BATTLE, (int)MSGT_BATTLE._SUMMON_HERO_REQ_C_TO_S + 1, res);
			return true;
		}
		ITEM_DATA_S item = User.aItem[i];
		--item.nCount;
		if (item.nCount > 0)
			User.aItem[i] = item;
		else
			User.aItem.RemoveAt(i);
		User.nMoney -= User.wHeroStoneLevel * 100;
		--User.wHeroStoneRemaining;
		++User.wHeroStoneExp;
		User.tHeroStoneCoolTime = Now() + SUMMON_WAIT;
		ITEM_S_S left = new ITEM_S_S();
		left.Serial = serial;
		left.wCnt = (ushort)Math.Max(item.nCount, 0);
		Set(res, "HeroStone", left);
		Push(MSGT.BATTLE, (int)MSGT_BATTLE._SUMMON_HERO_REQ_C_TO_S + 1, res);

		BATTLE_ROOM_DATA_S room = Room(StageTbl.GetData(stone.makeCode), BATTLE_ROOM_STATE.ONGOING, Now());
		User.aRoom.Add(room);
		object create = NewReply(MSGT.BATTLE, (int)MSGT_BATTLE._CREATE_BATTLE_ROOM_RES_S_TO_C);
		Set(create, "RoomData", room);
		Set(create, "byCnt", 1);		// the room's records: the user's, whose damage the client adds up in its fight
		((BATTLE_RECORD_INFO_S[])Get(create, "aBattleRecord"))[0] = RoomRecord(room.RoomSerial);
		Push(MSGT.BATTLE, (int)MSGT_BATTLE._CREATE_BATTLE_ROOM_RES_S_TO_C, create);
		PushHeroSummon();
		PushBalances();
		return true;
	}

	// A reset of the summon count: 10 gems (CanSummonHero's box) for the summons restored.
	[Handles(MSGT.BATTLE, (int)MSGT_BATTLE._RESET_SUMMON_COUNT_REQ_C_TO_S)]
	bool ResetSummonCount(PACKET p)
	{
		object res = NewReply(MSGT.BATTLE, (int)MSGT_BATTLE._RESET_SUMMON_COUNT_REQ_C_TO_S + 1);
		if (User.nGem < 10)
			Set(res, "nResult", (int)NET_RESULT.RES_NEED_MORE_GEM);
		else
		{
			User.nGem -= 10;
			User.wHeroStoneRemaining = SUMMON_MAX;
		}
		Push(MSGT.BATTLE, (int)MSGT_BATTLE._RESET_SUMMON_COUNT_REQ_C_TO_S + 1, res);
		PushHeroSummon();
		PushBalances();
		return true;
	}

	// A reset of the summon's wait (BATTLE 42) for the 10 gems its box quotes (CanSummonHero), or of its level (BATTLE 44)
	// back to 1 for the 100 gems its box quotes (BR_ShowResetSummonLevel); too few gems, or nothing to reset, refused.
	[Handles(MSGT.BATTLE, (int)MSGT_BATTLE._RESET_SUMMON_COOL_DOWN_REQ_C_TO_S)]
	[Handles(MSGT.BATTLE, (int)MSGT_BATTLE._RESET_SUMMON_LEVEL_REQ_C_TO_S)]
	bool ResetSummonWaitOrLevel(PACKET p)
	{
		bool bLevel = p.head.H.m_byMsg == (int)MSGT_BATTLE._RESET_SUMMON_LEVEL_REQ_C_TO_S;
		int nGem = bLevel ? 100 : 10;
		object res = NewReply(MSGT.BATTLE, p.head.H.m_byMsg + 1);
		if (User.nGem < nGem)
			Set(res, "nResult", (int)NET_RESULT.RES_NEED_MORE_GEM);
		else if (bLevel ? User.wHeroStoneLevel <= 1 : User.tHeroStoneCoolTime <= Now())
			Failed(res);
		else
		{
			User.nGem -= nGem;
			if (bLevel)
				User.wHeroStoneLevel = 1;
			else
				User.tHeroStoneCoolTime = 0;
		}
		Push(MSGT.BATTLE, p.head.H.m_byMsg + 1, res);
		PushHeroSummon();
		PushBalances();
		return true;
	}

	// The summon reward's offer (SHOW_SUMMON_REWARD, BATTLE 46): three heroes drawn from the hero summon's box (GcHero0) once
	// the summoner's exp reaches the reward's, kept until taken; a refresh (byRefresh 1) draws them anew, three times.
	[Handles(MSGT.BATTLE, (int)MSGT_BATTLE._SHOW_SUMMON_REWARD_REQ_C_TO_S)]
	bool ShowSummonReward(PACKET p)
	{
		bool bRefresh = Request<SHOW_SUMMON_REWARD_REQ_C_TO_S>(p).byRefresh == 1;
		object res = NewReply(MSGT.BATTLE, (int)MSGT_BATTLE._SHOW_SUMMON_REWARD_RES_S_TO_C);
		if (User.wHeroStoneExp < SUMMON_REWARD_EXP || !Tables())
			Set(res, "nResult", (int)NET_RESULT.RES_NEED_MORE_HEROSUMMON_EXP);
		else if (bRefresh && User.bySummonRedraw == 0)
			Set(res, "nResult", (int)NET_RESULT.RES_NEED_MORE_REWARD_COUNT);
		else
		{
			if (bRefresh)
				--User.bySummonRedraw;
			if (bRefresh || User.aSummonOffer == null)
				User.aSummonOffer = Array.ConvertAll(new int[3], _ => (int)UnitTbl.GetData(DrawGacha(GachaTbl.GetData("GcHero0")).Code).wIdx);
			Set(res, "nRewardUnitIndex", User.aSummonOffer.Clone());
		}
		Set(res, "byHeroStoneRewardCount", User.bySummonRedraw);
		Push(MSGT.BATTLE, (int)MSGT_BATTLE._SHOW_SUMMON_REWARD_RES_S_TO_C, res);
		return true;
	}

	// The summon reward taken (RECEIVE_SUMMON_REWARD, BATTLE 48): the offer's hero the user picked (bySelectHeroIndex) is its
	// own (Gacha), for the summoner's exp the reward takes; the offer and its redraws start anew.
	[Handles(MSGT.BATTLE, (int)MSGT_BATTLE._RECEIVE_SUMMON_REWARD_REQ_C_TO_S)]
	bool ReceiveSummonReward(PACKET p)
	{
		int i = Request<RECEIVE_SUMMON_REWARD_REQ_C_TO_S>(p).bySelectHeroIndex;
		object res = NewReply(MSGT.BATTLE, (int)MSGT_BATTLE._RECEIVE_SUMMON_REWARD_RES_S_TO_C);
		if (User.wHeroStoneExp < SUMMON_REWARD_EXP || User.aSummonOffer == null || i >= User.aSummonOffer.Length)
			Failed(res);
		else
		{
			REWARD_S gacha = UnitReward((ushort)User.aSummonOffer[i]);
			gacha.tDate = Now();
			Set(res, "Gacha", gacha);
			User.wHeroStoneExp -= SUMMON_REWARD_EXP;
			User.aSummonOffer = null;
			User.bySummonRedraw = StandInUser.SUMMON_REDRAW;
		}
		Push(MSGT.BATTLE, (int)MSGT_BATTLE._RECEIVE_SUMMON_REWARD_RES_S_TO_C, res);
		PushHeroSummon();
		return true;
	}

	// The user's summon state (USER_HERO_SUMMON_UPDATE), which the hall shows.
	void PushHeroSummon()
	{
		object upd = NewReply(MSGT.USER, 127);
		Set(upd, "wHeroStoneLevel", User.wHeroStoneLevel);
		Set(upd, "wHeroStoneExp", User.wHeroStoneExp);
		Set(upd, "wHeroStoneRemainingvalue", User.wHeroStoneRemaining);
		Set(upd, "tHeroStoneCoolTime", User.tHeroStoneCoolTime);
		Set(upd, "tCurServerTime", Now());
		Push(MSGT.USER, 127, upd);
	}
}
