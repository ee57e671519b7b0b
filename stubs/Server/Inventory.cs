// Stands in for the game server's inventory replies: the user's bags, equip, sell, crafting and unit growth.
using System;
using System.Collections.Generic;
using NETWORK;
using NETWORK.Protocol;

public partial class StandInUser
{
	public bool bBags;		// its bags filled (once, at its first user info)
	public byte byItemSlotCnt = 50, byUnitSlotCnt = 50, byCardSlotCnt = 50;	// its bags' slots (five more a purchase)
	public long nLastItemSerial;	// the last item serial given: a gone item's is not given again (the client's lists match by serial)
	// the soul scroll's four pages of five slots: locked (1) but the first page's first (the only one that costs no gems,
	// TooltipSoulScroll.CheckUnlockGem), and the soul stone in each
	public byte[,] aSoulLock = { { 0, 1, 1, 1, 1 }, { 1, 1, 1, 1, 1 }, { 1, 1, 1, 1, 1 }, { 1, 1, 1, 1, 1 } };
	public long[,] aSoulEquip = new long[4, 5];
}

public partial class StandInServer
{
	// The bag of each item type (the ItemData row's itemType): the reply that lists it
	static readonly eItemType[] BAGS = { eItemType.Card, eItemType.Essence, eItemType.Piece, eItemType.Medal, eItemType.SoulStone };

	// The first user's things beyond its first two units and items: gear that fits each unit, two of each bag's kind,
	// the crafting materials, VIP exp items, the pet upgrade materials, and two more units (the same hero as the first).
	[Fills("USERINFO_RES_S_TO_C")]
	void FillBags(object req, object res)
	{
		if (User.bBags || User != m_FirstUser || !Tables())
			return;
		User.bBags = true;
		foreach (string code in new string[] { "Sword1", "Staff1", "Card0", "Card0", "Card1", "Essence01", "Essence06", "Piece0", "Piece1",
			"Medal0000", "Medal0001", "SoulStone0", "SoulStone0", "SoulStone0", "SoulStone1", "UpStone0", "Design0", "Iron0", "ResetTick0", "VipExp0",
			"Item00007", "Item00008", "ItemUp000" })
			Give(code, ItemTbl.GetData(code).nOverlap > 1 ? 5 : 1);
		Give("Jewel0", 1);		// a select box (its choices: its RandBoxData row); the other kind comes as a gift
		GiveUnit("Lire5", 70);
		GiveUnit("Lire5", 70);
	}

	// A unit of that CharData row at that level with the exp the level needs (CharExpData, as CUnitInfo.SetLevel), its
	// skills at level 1.
	UNIT_DATA_S GiveUnit(string code, byte byLevel)
	{
		UNIT_DATA_S unit = User.AddUnit(UnitTbl.GetData(code).wIdx);
		unit.byLevel = byLevel;
		unit.nExp = UnitExpTbl.GetData(byLevel).aNeedTotalExp[(int)UnitTbl.GetData(code).grade];
		for (int i = 0; i < unit.aSkillLevel.Length; ++i)
			unit.aSkillLevel[i] = 1;
		User.aUnit[FindUnit(unit.Serial)] = unit;
		return unit;
	}

	// nCount of the ItemData row of that code; gear carries its row's value and options drawn from its rows.
	ITEM_DATA_S Give(string code, int nCount)
	{
		CItemData tbl = ItemTbl.GetData(code);
		ITEM_DATA_S item = User.AddItem(tbl.wIdx, nCount);
		item.nValue = tbl.nValueMin;
		if (tbl.itemType < eItemType.Design)
			DrawOptions(ref item);
		User.aItem[User.aItem.FindIndex(it => it.Serial == item.Serial)] = item;
		return item;
	}

	// The gear's options drawn anew: each option slot of its row (ItemOpt) filled by the slot's rate (per mille) with an
	// option of the slot's ItemOptionData row, drawn by their rates, its value between the option's fMin and fMax.
	static void DrawOptions(ref ITEM_DATA_S item)
	{
		int n = 0;
		for (int o = 0; o < item.aOptionType.Length; ++o)
			item.aOptionType[o] = 0xff;		// no option
		foreach (sItemOpt slot in ItemTbl.GetData(item.wIdx).aItemOpt)
		{
			CItemOptionData data = ItemOptionTbl.GetData(slot.option);
			CItemOptionRateInfo opt = data == null || s_Rand.Next(1000) >= slot.nRate ? null : Draw(data.aOption, i => i.nRate);
			if (opt == null || n >= item.aOptionType.Length)
				continue;
			item.aOptionType[n] = (byte)opt.nOption;
			item.aOptionValue[n++] = opt.fMin + (float)s_Rand.NextDouble() * (opt.fMax - opt.fMin);
		}
	}

	static eItemType TypeOf(ITEM_DATA_S item)
	{
		CItemData tbl = ItemTbl.GetData(item.wIdx);
		return tbl == null ? eItemType.Etc : tbl.itemType;
	}

	// The user's things of that bag (eItemType.CNT: the item bag, every type no other bag takes): the page of the request's
	// step (byStep, where the request has one), as many as a reply holds; the last page ends the list (byEnd).
	List<ITEM_DATA_S> Bag(eItemType eBag, int nMax, object req, object res)
	{
		Tables();
		List<ITEM_DATA_S> list = User.aItem.FindAll(it => eBag == eItemType.CNT ? Array.IndexOf(BAGS, TypeOf(it)) < 0 : TypeOf(it) == eBag);
		System.Reflection.FieldInfo step = req == null ? null : req.GetType().GetField("byStep");
		int nFirst = step == null ? 0 : Math.Min((byte)step.GetValue(req) * nMax, list.Count);
		int nCnt = Math.Min(list.Count - nFirst, nMax);
		Set(res, "byEnd", step == null || nFirst + nCnt == list.Count ? 1 : 0);
		return list.GetRange(nFirst, nCnt);
	}

	void FillBag(object req, object res, eItemType eBag, string strArray, string strCount)
	{
		ITEM_DATA_S[] aItem = (ITEM_DATA_S[])Get(res, strArray);
		List<ITEM_DATA_S> list = Bag(eBag, aItem.Length, req, res);
		list.CopyTo(aItem);
		Set(res, strCount, list.Count);
	}

	[Fills("ITEMINVEN_RES_S_TO_C")]
	void FillItemInven(object req, object res) { FillBag(req, res, eItemType.CNT, "aItem", "wCount"); }

	[Fills("ESSENCEINVEN_RES_S_TO_C")]
	void FillEssenceInven(object req, object res) { FillBag(req, res, eItemType.Essence, "aEssence", "wCnt"); }

	[Fills("PIECEINVEN_RES_S_TO_C")]
	void FillPieceInven(object req, object res) { FillBag(req, res, eItemType.Piece, "aPiece", "wCount"); }

	[Fills("MEDALINVEN_RES_S_TO_C")]
	void FillMedalInven(object req, object res) { FillBag(req, res, eItemType.Medal, "aMedal", "wCnt"); }

	[Fills("SOULSTONEINVEN_RES_S_TO_C")]
	void FillSoulStoneInven(object req, object res) { FillBag(req, res, eItemType.SoulStone, "aSoulStone", "wCount"); }

	[Fills("CARDINVEN_RES_S_TO_C")]
	void FillCardInven(object req, object res)
	{
		CARD_DATA_S[] aCard = (CARD_DATA_S[])Get(res, "aCard");
		List<ITEM_DATA_S> list = Bag(eItemType.Card, aCard.Length, req, res);
		for (int i = 0; i < list.Count; ++i)
			aCard[i] = Card(list[i]);
		Set(res, "wCount", list.Count);
	}

	static CARD_DATA_S Card(ITEM_DATA_S item)
	{
		CARD_DATA_S card = new CARD_DATA_S(true);
		card.wIdx = item.wIdx;
		card.Serial = item.Serial;
		card.byState = item.byState;
		card.tDate = item.tDate;
		Array.Copy(item.aOptionType, card.aOptionType, card.aOptionType.Length);
		return card;
	}

	int FindItem(long serial)
	{
		return serial == 0 ? -1 : User.aItem.FindIndex(it => it.Serial == serial);
	}

	// nCount of the user's item of that serial gone (all of it where nCount < 0); what is left of it.
	int TakeItem(long serial, int nCount)
	{
		int i = FindItem(serial);
		if (i < 0)
			return 0;
		ITEM_DATA_S item = User.aItem[i];
		item.nCount = nCount < 0 ? 0 : Math.Max(0, item.nCount - nCount);
		if (item.nCount == 0)
			User.aItem.RemoveAt(i);
		else
			User.aItem[i] = item;
		return item.nCount;
	}

	// Each thing asked for: its count sold, the row's sell price paid; the reply has the count left and the new balance.
	[Fills("SELL_ITEM_RES_S_TO_C")]
	void FillSellItem(object req, object res)
	{
		ITEM_S_S[] aItem = (ITEM_S_S[])Get(res, "aItem");
		int nCnt = Math.Min((ushort)Get(req, "wCount"), aItem.Length);
		for (int i = 0; i < nCnt; ++i)
		{
			int n = FindItem(aItem[i].Serial);
			if (n < 0)
				continue;
			int nSold = Math.Min(aItem[i].wCnt, User.aItem[n].nCount);
			User.nMoney += ItemTbl.GetData(User.aItem[n].wIdx).priceInfo.nSellPrice * nSold;
			aItem[i].wCnt = (ushort)TakeItem(aItem[i].Serial, nSold);
		}
		Set(res, "nMoney", User.nMoney);
	}

	[Fills("SELL_CARD_RES_S_TO_C")]
	void FillSellCard(object req, object res)
	{
		long[] aSerial = (long[])Get(res, "aSerial");
		int nCnt = Math.Min((ushort)Get(req, "wCount"), aSerial.Length);
		for (int i = 0; i < nCnt; ++i)
		{
			int n = FindItem(aSerial[i]);
			if (n < 0)
				continue;
			User.nMoney += ItemTbl.GetData(User.aItem[n].wIdx).priceInfo.nSellPrice;
			TakeItem(aSerial[i], -1);
		}
		Set(res, "nMoney", User.nMoney);
	}

	int FindUnit(long serial)
	{
		return User.aUnit.FindIndex(u => u.Serial == serial);
	}

	// The client has put the gear on the unit already and reads no reply: the unit keeps it here, and the answer is the
	// unit with its new gear.
	[Handles(MSGT.USER, (int)USER.EQUIP_ITEM_REQ)]
	bool EquipItem(PACKET p)
	{
		EQUIP_ITEM_REQ_C_TO_S req = Request<EQUIP_ITEM_REQ_C_TO_S>(p);
		int u = FindUnit(req.UnitSerial);
		if (u < 0 || !Tables())
			return false;
		UNIT_DATA_S unit = User.aUnit[u];
		foreach (long serial in req.aItemSerial)
		{
			int i = FindItem(serial);
			if (i < 0)
				continue;
			int nSlot = (int)TypeOf(User.aItem[i]) < (int)eEquipSlot.CNT ? (int)TypeOf(User.aItem[i]) : 0;	// as the client picks the slot
			unit.Equip[nSlot] = serial;
			unit.EquipIndex[nSlot] = User.aItem[i].wIdx;
		}
		User.aUnit[u] = unit;
		Push(MSGT.USER, (int)USER.EQUIP_ITEM_REQ + 1, unit);
		return true;
	}

	[Handles(MSGT.USER, (int)USER.UNEQUIP_ITEM_REQ)]
	bool UnequipItem(PACKET p)
	{
		UNEQUIP_ITEM_REQ_C_TO_S req = Request<UNEQUIP_ITEM_REQ_C_TO_S>(p);
		int u = FindUnit(req.UnitSerial);
		if (u < 0)
			return false;
		UNIT_DATA_S unit = User.aUnit[u];
		for (int s = 0; s < unit.Equip.Length; ++s)
			if (req.byUnequipSlot == 0xff || req.byUnequipSlot == s)
			{
				unit.Equip[s] = 0;
				unit.EquipIndex[s] = 0;
			}
		User.aUnit[u] = unit;
		Push(MSGT.USER, (int)USER.UNEQUIP_ITEM_REQ + 1, unit);
		return true;
	}


	// An entry drawn by its rate among the rates of all (none where they are all 0).
	static T Draw<T>(T[] a, Func<T, int> rate)
	{
		int nTotal = 0;
		foreach (T t in a)
			nTotal += Math.Max(0, rate(t));
		int r = nTotal > 0 ? s_Rand.Next(nTotal) : 0;
		foreach (T t in a)
		{
			if (nTotal > 0 && r < Math.Max(0, rate(t)))
				return t;
			r -= Math.Max(0, rate(t));
		}
		return default(T);
	}

	// Each material's upgrade exp counts between the level's fMin and fMax (its result good from fAverage up); the
	// item rises through the levels whose exp it reaches; the materials and the cost (CEquipUpgradeData's price for the
	// next level, per material, as ItemUpgrade.GetUpgradeCost) are taken.
	[Fills("ITEM_UPGRADE_RES_S_TO_C")]
	void FillItemUpgrade(object req, object res)
	{
		long serial = (long)Get(req, "UpgradeItemSerial");
		int n = FindItem(serial);
		CEquipUpgradeData up = n < 0 ? null : EquipUpgradeTbl.GetData(ItemTbl.GetData(User.aItem[n].wIdx).UpgradeCode);
		if (up == null)
		{
			Failed(res);
			return;
		}
		ITEM_DATA_S item = User.aItem[n];
		int nDest = item.byUpgrade + 1, nMat = 0;
		long[] aMat = (long[])Get(req, "aMaterialSerial");
		ITEM_S_S[] aUsed = (ITEM_S_S[])Get(res, "aMaterialItem");
		int[] aGain = (int[])Get(res, "aGainExp");
		byte[] aType = (byte[])Get(res, "aResultType");
		for (int i = 0; i < aMat.Length; ++i)
		{
			int m = FindItem(aMat[i]);
			if (m < 0)
				continue;
			CEquipUpgradeRateData rate = EquipUpgradeRateTbl.GetData((ushort)(item.byUpgrade + 1));
			float f = rate == null ? 1 : rate.fMin + (float)s_Rand.NextDouble() * (rate.fMax - rate.fMin);
			aGain[i] = (int)(ItemTbl.GetData(User.aItem[m].wIdx).nUpgradeExp * f);
			aType[i] = (byte)(rate != null && f >= rate.fAverage ? 1 : 0);
			item.nExp += aGain[i];
			for (CEquipUpgradeRateData next = rate; next != null && item.nExp >= next.nNeedAccumExp && item.byUpgrade < 15;
				next = EquipUpgradeRateTbl.GetData((ushort)(item.byUpgrade + 1)))
				++item.byUpgrade;
			aUsed[i].Serial = aMat[i];
			aUsed[i].wCnt = (ushort)TakeItem(aMat[i], 1);
			++nMat;
		}
		User.nMoney -= (up.nPriceBase + nDest * nDest * up.nPriceAdjust) * nMat;
		User.aItem[FindItem(serial)] = item;
		Set(res, "Upgrade", item);
		Set(res, "nMoney", User.nMoney);
	}

	// The design (aSerial[0]; an essence where byMakeIdx is 2) names its ItemMakeData row: the design (the essence: its
	// recipe's count of it), the row's materials and gold are taken, its result made.
	[Fills("ITEM_MAKE_RES_S_TO_C")]
	void FillItemMake(object req, object res)
	{
		long[] aSerial = (long[])Get(req, "aSerial");
		int d = FindItem(aSerial[0]);
		CItemMakeData make = d < 0 ? null : ItemMakeDataTbl.GetData(ItemTbl.GetData(User.aItem[d].wIdx).makeCode);
		if (make == null)
		{
			Failed(res);
			return;
		}
		ITEM_S_S[] aUsed = (ITEM_S_S[])Get(res, "aItem");
		aUsed[0].Serial = aSerial[0];
		aUsed[0].wCnt = (ushort)TakeItem(aSerial[0], (byte)Get(req, "byMakeIdx") == 2 ? make.aInfo.material.aItem[0].nCnt : 1);
		int nUsed = 1;
		for (int i = 0; i < CItemMakeInfo.ITEM_MAKE_MATERIAL_ITEM_CNT; ++i)
		{
			CItemMakeInfo.CMaterialInfo.CItemInfo mat = make.aInfo.material.aItem[i];
			if (mat.nMatType != (int)CpUI_ItemMake_Popup.eMatType.ITEM || FindItem(aSerial[i + 1]) < 0)
				continue;
			aUsed[nUsed].Serial = aSerial[i + 1];
			aUsed[nUsed++].wCnt = (ushort)TakeItem(aSerial[i + 1], mat.nCnt);
		}
		User.nMoney -= make.aInfo.material.nGold;
		Set(res, "Create", Give(make.aInfo.resultItem, 1));
		Set(res, "nCreateCnt", 1);
		Set(res, "nResultType", make.aInfo.nResultType);
		Set(res, "nMoney", User.nMoney);
	}

	// A piece of gear dismantled from its tooltip (ItemDismantle): it leaves the user (and the unit wearing it) and one
	// entry of its ItemDismantleData row, drawn by the entries' rates, is paid. The reply's result is the stack it went
	// onto, the gear removed; a new stack takes the gear's serial, so that the client's slot of the gear shows it.
	[Fills("ITEM_DISMANTLE_RES_S_TO_C")]
	void FillItemDismantle(object req, object res)
	{
		long serial = (long)Get(req, "SourceSerial");
		int n = Tables() ? FindItem(serial) : -1;
		CItemDismantleData dis = n < 0 ? null : ItemDismantleTbl.GetData(ItemTbl.GetData(User.aItem[n].wIdx).dismantleCode);
		sItemDismantleInfo e = dis == null ? default(sItemDismantleInfo) : Draw(dis.aDismantle, i => i.rewardType == eRewardType.Item ? i.nRate : 0);
		CItemData tbl = e.Code == null ? null : ItemTbl.GetData(e.Code);
		if (tbl == null)
		{
			Failed(res);
			return;
		}
		int u = FindUnit((long)Get(req, "UnitSerial"));
		if (u >= 0)
			ChangeUnit(User.aUnit[u].Serial, un =>
			{
				int nSlot = (byte)Get(req, "byEquipSlot") % un.Equip.Length;
				un.Equip[nSlot] = 0;
				un.EquipIndex[nSlot] = 0;
				return un;
			});
		TakeItem(serial, -1);
		bool bStack = tbl.nOverlap > 1 && User.aItem.Exists(it => it.wIdx == tbl.wIdx);
		ITEM_DATA_S result = Give(e.Code, e.nCnt);
		if (!bStack)
		{
			int r = FindItem(result.Serial);
			result.Serial = serial;
			User.aItem[r] = result;
		}
		Set(res, "ResultItem", result);
		Set(res, "RemoveItem", bStack ? serial : 0);
	}

	// Five more slots for the price the client's box shows (InvenItem.ProcAddSlot_Item, _Unit, _Card: 10 gems, 10 more for
	// each five slots above the bag's first nBase); too few gems add none. The reply has the slots and the gems now.
	byte AddSlot(byte byCnt, int nBase, object res)
	{
		int nGem = 10 + 10 * ((byCnt - nBase) / 5);
		if (User.nGem >= nGem)
		{
			User.nGem -= nGem;
			byCnt += 5;
		}
		else
			Failed(res);
		Set(res, "wCount", byCnt);
		Set(res, "nGem", User.nGem);
		return byCnt;
	}

	[Fills("ADD_ITEMSLOT_RES_S_TO_C")]
	void FillAddItemSlot(object req, object res) { User.byItemSlotCnt = AddSlot(User.byItemSlotCnt, 30, res); }

	[Fills("ADD_UNITSLOT_RES_S_TO_C")]
	void FillAddUnitSlot(object req, object res) { User.byUnitSlotCnt = AddSlot(User.byUnitSlotCnt, 50, res); }

	[Fills("ADD_CARDSLOT_RES_S_TO_C")]
	void FillAddCardSlot(object req, object res) { User.byCardSlotCnt = AddSlot(User.byCardSlotCnt, 30, res); }

	// The potion of the request's Serial used: one taken from its stack, and the AP (SP) its row's nFuncValue restores
	// added (under 0: up to the top); the reply names it (UseItem).
	void UsePotion(object req, object res, eItemType eType, ref int nValue, int nMax)
	{
		long serial = (long)Get(req, "Serial");
		int n = Tables() ? FindItem(serial) : -1;
		if (n < 0 || TypeOf(User.aItem[n]) != eType)
		{
			Failed(res);
			return;
		}
		int nFunc = ItemTbl.GetData(User.aItem[n].wIdx).nFuncValue;
		nValue = nFunc < 0 ? Math.Max(nValue, nMax) : nValue + nFunc;
		TakeItem(serial, 1);
		Set(res, "UseItem", serial);
	}

	[Fills("USE_AP_POTION_RES_S_TO_C")]
	void FillUseApPotion(object req, object res)
	{
		UsePotion(req, res, eItemType.ApPotion, ref User.nAp, User.nApMax);
		Set(res, "nAp", User.nAp);
	}

	[Fills("USE_SP_POTION_RES_S_TO_C")]
	void FillUseSpPotion(object req, object res)
	{
		UsePotion(req, res, eItemType.SpPotion, ref User.nSp, User.nSpMax);
		Set(res, "nSp", User.nSp);
	}

	// The essence exchange (CpUI_Exchange_Essence): the count of the essence of wChangeIdx given, three for two, for the
	// essence of wChangedEssenceIdx. The client reads the answer as an essence make (ITEM_MAKE, byMakeIdx 2) of result
	// USER_ITEM_MAKE_ESSENCE: the essence got with its count now, the one given with its count left.
	[Handles(MSGT.USER, (int)CS_USER.EXCHANGE_ESSENCE_REQ)]
	bool ExchangeEssence(PACKET p)
	{
		EXCHANGE_ESSENCE_REQ_C_TO_S req = Request<EXCHANGE_ESSENCE_REQ_C_TO_S>(p);
		object res = NewReply(MSGT.USER, (int)USER.ITEM_MAKE_REQ + 1);
		int n = Tables() ? User.aItem.FindIndex(it => it.wIdx == req.wChangeIdx && TypeOf(it) == eItemType.Essence) : -1;
		CItemData to = ItemTbl.GetData(req.wChangedEssenceIdx);
		int nCnt = req.ChangeEssence.wCnt;
		if (n < 0 || to == null || to.itemType != eItemType.Essence || nCnt == 0 || nCnt > User.aItem[n].nCount
			|| nCnt * 2 != req.wChangedEssenceCount * 3)
			Failed(res);
		else
		{
			ITEM_S_S[] aUsed = (ITEM_S_S[])Get(res, "aItem");
			aUsed[0].Serial = User.aItem[n].Serial;
			aUsed[0].wCnt = (ushort)TakeItem(aUsed[0].Serial, nCnt);
			Set(res, "nResult", (int)CMD_RESULT.USER_ITEM_MAKE_ESSENCE);
			Set(res, "Create", Give(to.code, req.wChangedEssenceCount));
			Set(res, "nCreateCnt", req.wChangedEssenceCount);
			Set(res, "nResultType", (int)CpUI_ItemMake_Popup.eMatType.ITEM);
		}
		Set(res, "byMakeIdx", 2);
		Set(res, "nMoney", User.nMoney);
		Push(MSGT.USER, (int)USER.ITEM_MAKE_REQ + 1, res);
		return true;
	}

	// The items asked for leave the user; each pays its ItemDismantleData row's entries, each by its rate (percent).
	[Fills("DISMANTLE_ITEM_RES_S_TO_C")]
	void FillDismantle(object req, object res)
	{
		long[] aRemove = (long[])Get(res, "aRemoveItem");
		REWARD_S[] aReward = (REWARD_S[])Get(res, "aReward");
		int nReward = 0;
		for (int i = 0; i < (ushort)Get(res, "wRemoveCnt"); ++i)
		{
			int n = FindItem(aRemove[i]);
			if (n < 0)
				continue;
			CItemDismantleData dis = ItemDismantleTbl.GetData(ItemTbl.GetData(User.aItem[n].wIdx).dismantleCode);
			TakeItem(aRemove[i], -1);
			if (dis == null)
				continue;
			foreach (sItemDismantleInfo e in dis.aDismantle)
				if (e.rewardType == eRewardType.Item && s_Rand.Next(100) < e.nRate && nReward < aReward.Length)
					aReward[nReward++] = Reward(Give(e.Code, e.nCnt), e.nCnt);
		}
		Set(res, "wRewardCnt", nReward);
	}

	// An item reward: the stack it went onto (its count now) and the count given.
	static REWARD_S Reward(ITEM_DATA_S item, int nCnt)
	{
		REWARD_S reward = new REWARD_S();
		reward.byType = (byte)eRewardType.Item;
		reward.wIdx = item.wIdx;
		reward.Serial = item.Serial;
		reward.nCnt = item.nCount;
		reward.nOverlapedCnt = nCnt;
		reward.aOptionType = (byte[])item.aOptionType.Clone();
		reward.aOptionValue = new float[4];
		reward.byLock = new byte[2];
		return reward;
	}

	// A mix's gold by the materials' grades (eGrade Normal to Legend), as CardMix.CalcCardMixCost and
	// SoulStoneMix.CalcSoulStoneMixCost charge it.
	static readonly int[] MIX_COST = { 100, 500, 1500, 5000, 10000, 20000 };

	// The three materials of a mix, all the user's: their rows, their grades summed and their cost; null where one is not.
	List<CItemData> MixMaterials(long[] aSerial, out int nGrade, out int nCost)
	{
		nGrade = nCost = 0;
		List<CItemData> list = new List<CItemData>();
		foreach (long serial in aSerial)
		{
			int n = FindItem(serial);
			if (n < 0)
				return null;
			CItemData tbl = ItemTbl.GetData(User.aItem[n].wIdx);
			nGrade += tbl.nGrade;
			nCost += tbl.nGrade < MIX_COST.Length ? MIX_COST[tbl.nGrade] : 0;
			list.Add(tbl);
		}
		return list;
	}

	// The materials and gold taken; the card drawn from the rate row of their grades, its group row and reward row.
	[Fills("CARD_MIX_RES_S_TO_C")]
	void FillCardMix(object req, object res)
	{
		long[] aSerial = (long[])Get(req, "aCardSerial");
		int nGrade, nCost;
		List<CItemData> aTbl = MixMaterials(aSerial, out nGrade, out nCost);
		CCardMixRateData rate = null;
		for (ushort i = 1; aTbl != null && rate == null && CardMixRateTbl.GetData(i) != null; ++i)
			if (CardMixRateTbl.GetData(i).nMin <= nGrade && nGrade <= CardMixRateTbl.GetData(i).nMax)
				rate = CardMixRateTbl.GetData(i);
		CCardMixGroupData group = rate == null ? null : CardMixGroupTbl.GetData(Draw(rate.aCard, c => c.nRate).groupcode);
		CCardMixRewardData kind = group == null ? null : CardMixRewardTbl.GetData(Draw(group.aCard, c => c.nRate).kindcode);
		if (kind == null)
		{
			Failed(res);
			return;
		}
		foreach (long serial in aSerial)
			TakeItem(serial, -1);
		User.nMoney -= nCost;
		Set(res, "ResultCard", Card(Give(Draw(kind.aCard, c => c.nRate).cardcode, 1)));
		Set(res, "aRemoveCard", aSerial);
		Set(res, "nMoney", User.nMoney);
	}

	// Three stones of one row make the stone its makeCode names; the stones and gold are taken.
	[Fills("SOUL_STONE_MIX_RES_S_TO_C")]
	void FillSoulStoneMix(object req, object res)
	{
		long[] aSerial = (long[])Get(req, "aSoulStoneSerial");
		int nGrade, nCost;
		List<CItemData> aTbl = MixMaterials(aSerial, out nGrade, out nCost);
		if (aTbl == null || aTbl.Exists(t => t != aTbl[0]) || ItemTbl.GetData(aTbl[0].makeCode) == null)
		{
			Failed(res);
			return;
		}
		foreach (long serial in aSerial)
			TakeItem(serial, -1);
		User.nMoney -= nCost;
		Set(res, "ResultSoulStone", Give(aTbl[0].makeCode, 1));
		Set(res, "aRemoveSoulStone", aSerial);
		Set(res, "nMoney", User.nMoney);
	}

	// The top level of a unit's grade, as CUnitInfo.CheckLvMax reads it.
	static int MaxLevel(UNIT_DATA_S unit)
	{
		eGrade grade = UnitTbl.GetData(unit.wIdx).grade;
		return grade == eGrade.Legend ? 70 + unit.byUpgrade * 2 : 20 + 10 * (int)grade;
	}

	// The unit with nExp more exp, up the levels of its grade (CharExpData) to its top, whose total its exp stops at (the
	// client levels on from the level it is sent while the exp reaches the next one's).
	static UNIT_DATA_S GainExp(UNIT_DATA_S u, int nExp)
	{
		u.nExp += nExp;
		int grade = (int)UnitTbl.GetData(u.wIdx).grade;
		while (u.byLevel < MaxLevel(u) && UnitExpTbl.GetData(u.byLevel + 1) != null && UnitExpTbl.GetData(u.byLevel + 1).aNeedTotalExp[grade] <= u.nExp)
			++u.byLevel;
		if (u.byLevel >= MaxLevel(u) && UnitExpTbl.GetData(u.byLevel) != null)
			u.nExp = Math.Min(u.nExp, UnitExpTbl.GetData(u.byLevel).aNeedTotalExp[grade]);
		return u;
	}

	// A won battle's exp for each unit of the party below its top level, kept on it; aExp gets it by party position.
	void PartyExp(int[] aExp, int nExp)
	{
		for (int i = 0; i < aExp.Length; ++i)
		{
			UNIT_DATA_S? unit = User.PartyUnit(i);
			if (unit == null || unit.Value.byLevel >= MaxLevel(unit.Value))
				continue;
			aExp[i] = nExp;
			ChangeUnit(unit.Value.Serial, u => GainExp(u, nExp));
		}
	}

	// The user's unit of that serial, changed by change; the materials' serials given leave the user.
	UNIT_DATA_S ChangeUnit(long serial, Func<UNIT_DATA_S, UNIT_DATA_S> change, params long[] aMaterial)
	{
		foreach (long mat in aMaterial)
			if (mat != serial && FindUnit(mat) >= 0)
				User.aUnit.RemoveAt(FindUnit(mat));
		int u = FindUnit(serial);
		User.aUnit[u] = change(User.aUnit[u]);
		return User.aUnit[u];
	}

	// The material units' upgrade exp (a pet's: its material items' exp, each times its count) raises the unit through the
	// levels of its grade (CharExpData), at its top level no further than that level's exp (the client goes on raising the
	// level while the exp reaches the next); their cost taken (an item's times its count, as CpUI_UnitUpgrade shows it), and
	// the items used come back in aItem.
	[Fills("UPGRADE_UNIT_RES_S_TO_C")]
	void FillUpgradeUnit(object req, object res)
	{
		long serial = (long)Get(req, "UnitSerial");
		long[] aMat = (long[])Get(req, "aMaterial");
		ITEM_S_S[] aItem = (ITEM_S_S[])Get(req, "aItem"), aUsed = (ITEM_S_S[])Get(res, "aItem");
		if (FindUnit(serial) < 0)
		{
			Failed(res);
			return;
		}
		int nExp = 0;
		foreach (long mat in aMat)
		{
			int m = FindUnit(mat);
			if (m < 0 || mat == serial)
				continue;
			CUnitData tbl = UnitTbl.GetData(User.aUnit[m].wIdx);
			nExp += tbl.nUpgradeExp;
			User.nMoney -= (int)(tbl.nUpgradeCost + tbl.nUpgradeCost * User.aUnit[m].byLevel * 0.1f);
		}
		for (int i = 0; i < aItem.Length; ++i)
		{
			int n = FindItem(aItem[i].Serial);
			if (n < 0)
				continue;
			CItemData tbl = ItemTbl.GetData(User.aItem[n].wIdx);
			int nCnt = Math.Min(aItem[i].wCnt, User.aItem[n].nCount);
			nExp += tbl.nExp * nCnt;
			User.nMoney -= (int)(tbl.nCost + tbl.nCost * User.aItem[n].byUpgrade * 0.1f) * nCnt;
			aUsed[i].Serial = aItem[i].Serial;
			aUsed[i].wCnt = (ushort)nCnt;
			TakeItem(aItem[i].Serial, nCnt);
		}
		UNIT_DATA_S unit = ChangeUnit(serial, u => GainExp(u, nExp), aMat);
		Set(res, "UpSerial", serial);
		Set(res, "nUpExp", unit.nExp);
		Set(res, "byLevel", unit.byLevel);
		Set(res, "nMoney", User.nMoney);
	}

	// The unit takes the material's higher level, grade (its row) and skill levels; of one grade, unupgraded, it goes to
	// the grade's top level; its exp that level's (as CpUI_UnitSuccession shows the result). UnitSuccession.SuccessionCost.
	[Fills("SUCCESSION_UNIT_RES_S_TO_C")]
	void FillSuccessionUnit(object req, object res)
	{
		long serial = (long)Get(req, "SuccessionUnit"), mat = (long)Get(req, "MaterialUnit");
		if (FindUnit(serial) < 0 || FindUnit(mat) < 0)
		{
			Failed(res);
			return;
		}
		UNIT_DATA_S m = User.aUnit[FindUnit(mat)];
		CUnitData matTbl = UnitTbl.GetData(m.wIdx);
		CUnitData baseTbl = UnitTbl.GetData(User.aUnit[FindUnit(serial)].wIdx);
		User.nMoney -= UnitSuccession.SuccessionCost((int)baseTbl.grade + 1, (int)matTbl.grade + 1);
		Set(res, "SuccessionUnit", ChangeUnit(serial, u =>
		{
			u.byLevel = Math.Max(u.byLevel, m.byLevel);
			if (baseTbl.grade < matTbl.grade)
				u.wIdx = m.wIdx;
			else if (baseTbl.grade == matTbl.grade && u.byUpgrade == 0 && m.byUpgrade == 0)
				u.byLevel = (byte)MaxLevel(u);
			CUnitExpData exp = UnitExpTbl.GetData(u.byLevel);
			if (exp != null)
				u.nExp = exp.aNeedTotalExp[(int)UnitTbl.GetData(u.wIdx).grade];
			for (int i = 0; i < 7; ++i)
				u.aSkillLevel[i] = Math.Max(u.aSkillLevel[i], m.aSkillLevel[i]);
			return u;
		}, mat));
		Set(res, "nMoney", User.nMoney);
	}

	// The unit's transcendence one higher, for 50000 gold a level (as UnitTranscendence asks); the material goes.
	[Fills("TRANSCENDENCE_UNIT_RES_S_TO_C")]
	void FillTranscendenceUnit(object req, object res)
	{
		long serial = (long)Get(req, "TransUnit"), mat = (long)Get(req, "MaterialUnit");
		if (FindUnit(serial) < 0 || FindUnit(mat) < 0)
		{
			Failed(res);
			return;
		}
		User.nMoney -= 50000 * (User.aUnit[FindUnit(serial)].byUpgrade + 1);
		Set(res, "TransUnit", ChangeUnit(serial, u => { ++u.byUpgrade; return u; }, mat));
		Set(res, "nMoney", User.nMoney);
	}

	// The unit's enchant one higher: its row's enchant pieces and gold, as UnitEnchant counts them.
	[Fills("UNIT_ENCHANT_RES_S_TO_C")]
	void FillUnitEnchant(object req, object res)
	{
		long serial = (long)Get(req, "EnchantUnit");
		int u = FindUnit(serial);
		CItemData piece = u < 0 ? null : ItemTbl.GetData(UnitTbl.GetData(User.aUnit[u].wIdx).strEnchantMaterial);
		int p = piece == null ? -1 : User.aItem.FindIndex(it => it.wIdx == piece.wIdx);
		if (p < 0)
		{
			Failed(res);
			return;
		}
		int nEnchant = User.aUnit[u].byEnchant + 1;
		User.nMoney -= UnitEnchant.GetEnchantNeedGoldCost(nEnchant);
		ITEM_S_S[] aMat = (ITEM_S_S[])Get(res, "aMatItem");
		aMat[0].Serial = User.aItem[p].Serial;
		aMat[0].wCnt = (ushort)TakeItem(aMat[0].Serial, UnitEnchant.GetEnchantNeedMaterialCount(nEnchant));
		Set(res, "EnchantUnit", ChangeUnit(serial, un => { un.byEnchant = (byte)nEnchant; return un; }));
		Set(res, "nMoney", User.nMoney);
	}

	// The unit becomes its EvolutionData row's result: the row's items and gold taken (and a material unit).
	[Fills("EVOLUTION_UNIT_RES_S_TO_C")]
	void FillEvolutionUnit(object req, object res)
	{
		long serial = (long)Get(req, "EvoUnit"), mat = (long)Get(req, "MatUnit");
		int u = FindUnit(serial);
		CEvolutionData evo = u < 0 ? null : EvolutionDataTbl.GetData(UnitTbl.GetData(User.aUnit[u].wIdx).EvolutionCode);
		CEvolutionInfo info = evo == null ? null : evo.aInfo[Math.Min((byte)Get(req, "byIdx"), (byte)1)];
		if (info == null || UnitTbl.GetData(info.resultUnit) == null)
		{
			Failed(res);
			return;
		}
		ITEM_S_S[] aMat = (ITEM_S_S[])Get(res, "aMatItem");
		int nMat = 0;
		foreach (CEvolutionMaterialInfo.CMaterialItemInfo it in info.material.aItem)
		{
			CItemData tbl = ItemTbl.GetData(it.code);
			int n = tbl == null ? -1 : User.aItem.FindIndex(i => i.wIdx == tbl.wIdx);
			if (n < 0 || nMat >= aMat.Length)
				continue;
			aMat[nMat].Serial = User.aItem[n].Serial;
			aMat[nMat].wCnt = (ushort)TakeItem(aMat[nMat++].Serial, it.nCnt);
		}
		User.nMoney -= info.material.nGold;
		Set(res, "EvoUnit", ChangeUnit(serial, un => { un.wIdx = UnitTbl.GetData(info.resultUnit).wIdx; return un; }, mat));
		Set(res, "nMoney", User.nMoney);
	}

	// The skill one level higher, for its SkillData row's gold (as UnitProfile.SendSkillLvUp reckons it).
	[Fills("UNIT_SKILL_LV_UP_RES_S_TO_C")]
	void FillUnitSkillLvUp(object req, object res)
	{
		long serial = (long)Get(req, "UnitSerial");
		int nSkill = (byte)Get(req, "bySkillIdx");
		int u = FindUnit(serial);
		CSkillData skill = u < 0 || nSkill >= 7 ? null : SkillTbl.GetData(UnitTbl.GetData(User.aUnit[u].wIdx).aSkill[nSkill]);
		if (skill == null)
		{
			Failed(res);
			return;
		}
		User.nMoney -= skill.nSkillUpGold + (int)(User.aUnit[u].aSkillLevel[nSkill] * skill.nSkillUpLvAdjust * skill.fSkillUpGoldAdjust);
		UNIT_DATA_S unit = ChangeUnit(serial, un => { ++un.aSkillLevel[nSkill]; return un; });
		Set(res, "bySkillLv", unit.aSkillLevel[nSkill]);
		Set(res, "nGold", User.nMoney);
	}

	// The medals' exp (ItemData nExp a medal) raises the unit's medal through the GradeData levels; their cost taken.
	[Fills("MEDAL_UPGRADE_RES_S_TO_C")]
	void FillMedalUpgrade(object req, object res)
	{
		MEDAL_S_S[] aItem = (MEDAL_S_S[])Get(res, "aItem");
		if (FindUnit(aItem[0].Serial) < 0)
		{
			Failed(res);
			return;
		}
		int nExp = 0;
		for (int i = 1; i < aItem.Length; ++i)
		{
			int n = FindItem(aItem[i].Serial);
			if (n < 0)
				continue;
			CItemData tbl = ItemTbl.GetData(User.aItem[n].wIdx);
			nExp += tbl.nExp * aItem[i].nCnt;
			User.nMoney -= tbl.nCost * aItem[i].nCnt;
			TakeItem(aItem[i].Serial, aItem[i].nCnt);
		}
		UNIT_DATA_S unit = ChangeUnit(aItem[0].Serial, un =>
		{
			un.nMedalExp += nExp;
			while (UnitMedalExpTbl.GetData(un.wMedalLevel + 1) != null && UnitMedalExpTbl.GetData(un.wMedalLevel + 1).aNeedTotalExp <= un.nMedalExp)
				++un.wMedalLevel;
			return un;
		});
		Set(res, "wLv", unit.wMedalLevel);
		Set(res, "nExp", unit.nMedalExp);
		Set(res, "nMoney", User.nMoney);
	}

	// The piece (aSerial[0]) names its ItemMakeData row (makeCode): refused with fewer pieces than the row's count; else
	// that many taken and the row's hero (resultItem) added.
	[Fills("MAKE_PIECE_RES_S_TO_C")]
	void FillMakePiece(object req, object res)
	{
		long serial = ((long[])Get(req, "aSerial"))[0];
		int n = Tables() ? FindItem(serial) : -1;
		CItemMakeData make = n < 0 ? null : ItemMakeDataTbl.GetData(ItemTbl.GetData(User.aItem[n].wIdx).makeCode);
		if (make == null || UnitTbl.GetData(make.aInfo.resultItem) == null)
		{
			Set(res, "nResult", (int)NET_RESULT.RES_MAKE_PIECE_MAKE_TABLE_FAILED);
			return;
		}
		if (User.aItem[n].nCount < make.aInfo.material.aItem[0].nCnt)
		{
			Set(res, "nResult", (int)NET_RESULT.RES_MAKE_PIECE_GET_PIECE_FAILED);
			return;
		}
		ITEM_S_S piece = new ITEM_S_S();
		piece.Serial = serial;
		piece.wCnt = (ushort)TakeItem(serial, make.aInfo.material.aItem[0].nCnt);
		Set(res, "Item", piece);
		Set(res, "wIdx", Grant(eRewardType.Unit, make.aInfo.resultItem, 1));
	}

	// The soul scroll's pages: each slot's lock and stone as the user has them.
	[Fills("SOULSCROLL_RES_S_TO_C")]
	void FillSoulScroll(object req, object res)
	{
		SOUL_SCROLL_DATA_S[] aPage = (SOUL_SCROLL_DATA_S[])Get(res, "aSoulScroll");
		for (int p = 0; p < aPage.Length; ++p)
			for (int s = 0; s < aPage[p].aLock.Length; ++s)
			{
				aPage[p].aLock[s] = User.aSoulLock[p, s];
				aPage[p].aEquip[s] = User.aSoulEquip[p, s];
			}
	}

	// A slot unlocked for its gems (TooltipSoulScroll.CheckUnlockGem); the client has opened it and taken them already and
	// reads no reply: the balances follow. A slot open already, or too few gems: nothing changes.
	[Handles(MSGT.USER, (int)MSG.SOULSCROLL_UNLOCK_REQ)]
	bool UnlockSoulScroll(PACKET p)
	{
		SOULSCROLL_UNLOCK_REQ_C_TO_S req = Request<SOULSCROLL_UNLOCK_REQ_C_TO_S>(p);
		if (req.byIdx < 0 || req.byIdx >= 4 || req.byUnlockSlot < 0 || req.byUnlockSlot >= 5)
			return false;
		int nGem = TooltipSoulScroll.CheckUnlockGem(req.byIdx, req.byUnlockSlot);
		if (User.aSoulLock[req.byIdx, req.byUnlockSlot] != 0 && User.nGem >= nGem)
		{
			User.aSoulLock[req.byIdx, req.byUnlockSlot] = 0;
			User.nGem -= nGem;
		}
		PushBalances();
		return true;
	}

	// The page's five slots as the client has put them (it reads no reply): each unlocked slot keeps the user's stone sent for it.
	[Handles(MSGT.USER, (int)USER.EQUIP_SOULSTONE_REQ)]
	bool EquipSoulStone(PACKET p)
	{
		return SoulPageJob<EQUIP_SOULSTONE_REQ_C_TO_S>(p, req =>
		{
			for (int s = 0; s < req.aItemSerial.Length; ++s)
			{
				int n = FindItem(req.aItemSerial[s]);
				if (User.aSoulLock[req.byIdx, s] == 0 && (n < 0 ? req.aItemSerial[s] == 0 : TypeOf(User.aItem[n]) == eItemType.SoulStone))
					User.aSoulEquip[req.byIdx, s] = req.aItemSerial[s];
			}
		});
	}

	// The stone taken out of its slot for its cost ((grade + 1) * 5000, as the client has taken it); the balances follow.
	[Handles(MSGT.USER, (int)MSG.UNEQUIP_SOULSTONE_REQ)]
	bool UnequipSoulStone(PACKET p)
	{
		return SoulPageJob<UNEQUIP_SOULSTONE_REQ_C_TO_S>(p, req =>
		{
			for (int s = 0; s < 5; ++s)
			{
				int n = FindItem(User.aSoulEquip[req.byIdx, s]);
				if (n < 0 || User.aSoulEquip[req.byIdx, s] != req.aItemSerial)
					continue;
				User.aSoulEquip[req.byIdx, s] = 0;
				User.nMoney -= (ItemTbl.GetData(User.aItem[n].wIdx).nGrade + 1) * 5000;
			}
			PushBalances();
		});
	}

	// A request on a soul scroll page (its byIdx one of the four pages, the tables there): the job done with it; else it is
	// not answered.
	bool SoulPageJob<T>(PACKET p, Action<T> job)
	{
		T req = Request<T>(p);
		int nPage = (int)Get(req, "byIdx");
		if (nPage < 0 || nPage >= 4 || !Tables())
			return false;
		job(req);
		return true;
	}

	// The user's card into an open, empty card slot of its gear (it stays on the card list, which the client matches to
	// the gear's CardSerial); else refused, no card in the reply.
	[Fills("EQUIP_CARD_RES_S_TO_C")]
	void FillEquipCard(object req, object res)
	{
		int i = Tables() ? FindItem((long)Get(req, "ItemSerial")) : -1, c = FindItem((long)Get(req, "CardSerial"));
		byte bySlot = (byte)Get(req, "byEquipSlot");
		if (i < 0 || c < 0 || TypeOf(User.aItem[c]) != eItemType.Card || bySlot >= User.aItem[i].CardSerial.Length
			|| User.aItem[i].bLock[bySlot] != 0 || User.aItem[i].CardSerial[bySlot] != 0
			|| User.aItem.Exists(it => Array.IndexOf(it.CardSerial, User.aItem[c].Serial) >= 0))
		{
			Failed(res);
			return;
		}
		User.aItem[i].CardSerial[bySlot] = User.aItem[c].Serial;
		Set(res, "EquipCardSerial", User.aItem[c].Serial);
	}

	// The card out of the gear's slot, back on the card list, for its cost (CCard.CalcUnEquipCardCost by the card's grade).
	[Fills("UNEQUIP_CARD_RES_S_TO_C")]
	void FillUnequipCard(object req, object res)
	{
		int i = Tables() ? FindItem((long)Get(req, "ItemSerial")) : -1;
		byte bySlot = (byte)Get(req, "byUnequipSlot");
		int c = i < 0 || bySlot >= User.aItem[i].CardSerial.Length ? -1 : FindItem(User.aItem[i].CardSerial[bySlot]);
		int nCost = c < 0 ? 0 : CCard.CalcUnEquipCardCost(ItemTbl.GetData(User.aItem[c].wIdx).nGrade);
		if (c < 0 || User.nMoney < nCost)
			Failed(res);
		else
		{
			User.aItem[i].CardSerial[bySlot] = 0;
			User.nMoney -= nCost;
		}
		Set(res, "nMoney", User.nMoney);
	}

	// The gear's locked card slot opened for its gems (Def.UNLOCK_CARDSLOT_COST); the reply carries the gems left.
	[Fills("ADD_ITEM_CARDSLOT_RES_S_TO_C")]
	void FillAddItemCardSlot(object req, object res)
	{
		int i = FindItem((long)Get(req, "ItemSerial"));
		byte bySlot = (byte)Get(req, "byEquipSlot");
		if (i < 0 || bySlot >= User.aItem[i].bLock.Length || User.aItem[i].bLock[bySlot] == 0 || User.nGem < Def.UNLOCK_CARDSLOT_COST)
			Failed(res);
		else
		{
			User.aItem[i].bLock[bySlot] = 0;
			User.nGem -= Def.UNLOCK_CARDSLOT_COST;
		}
		Set(res, "nGem", User.nGem);
	}

	// The choice nNum of the box's RandBoxData row (its makeCode): a hero or an item paid into the reward (bTell: with the
	// notice the client takes it in by; else the client adds it from the reward), or refused where the choice names nothing.
	public bool PayChoice(string strBox, int nNum, ref REWARD_S reward, bool bTell)
	{
		CRandBoxData box = Tables() ? RandBoxTbl.GetData(ItemTbl.GetData(strBox).makeCode) : null;
		if (box == null || nNum < 0 || nNum >= box.aReward.Length || box.aReward[nNum].nCnt <= 0)
			return false;
		sRewardInfo choice = box.aReward[nNum];
		if (choice.rewardType != eRewardType.Unit)
		{
			Pay((int)choice.rewardType, choice.Code, choice.nCnt, ref reward, bTell);
			return reward.wIdx != 0;
		}
		if (UnitTbl.GetData(choice.Code) == null)
			return false;
		if (bTell)
			return Grant(eRewardType.Unit, choice.Code, 1) != 0;
		reward = UnitReward(UnitTbl.GetData(choice.Code).wIdx);
		return true;
	}

	// A select box used from its tooltip: the chosen reward paid and the box taken, answered as a random box (USER 106,
	// which closes the box's list); a choice of nothing refused.
	[Handles(MSGT.USER, USER_PROTOCOL.ITEM_USE_SELECTMBOX_REQ)]
	bool UseSelectBox(PACKET p)
	{
		ITEM_USE_SELECTMBOX_REQ_C_TO_S req = Request<ITEM_USE_SELECTMBOX_REQ_C_TO_S>(p);
		object res = NewReply(MSGT.USER, (int)USER.ITEM_USE_RANDOMBOX_REQ + 1);
		int n = Tables() ? FindItem(req.ItemSerial) : -1;
		REWARD_S[] aReward = (REWARD_S[])Get(res, "aReward");
		if (n < 0 || TypeOf(User.aItem[n]) != eItemType.MagicJewel
			|| !PayChoice(ItemTbl.GetData(User.aItem[n].wIdx).code, req.nNum, ref aReward[0], false))
			Failed(res);
		else
		{
			ITEM_S_S box = new ITEM_S_S();
			box.Serial = req.ItemSerial;
			box.wCnt = (ushort)TakeItem(req.ItemSerial, 1);
			Set(res, "randomBox", box);
		}
		Push(MSGT.USER, (int)USER.ITEM_USE_RANDOMBOX_REQ + 1, res);
		return true;
	}
}
