// Stands in for the game server's inventory replies: the user's bags, equip, sell, crafting and unit growth.
using System;
using System.Collections.Generic;
using NETWORK;
using NETWORK.Protocol;

public partial class StandInUser
{
	public bool bBags;		// its bags filled (once, at its first user info)
}

public partial class StandInServer
{
	// The bag of each item type (the ItemData row's itemType): the reply that lists it
	static readonly eItemType[] BAGS = { eItemType.Card, eItemType.Essence, eItemType.Piece, eItemType.Medal, eItemType.SoulStone };

	// The user's things beyond its first two units and items: gear that fits each unit, two of each bag's kind,
	// the crafting materials, and two more units (one of them the same hero as the first).
	[Fills("USERINFO_RES_S_TO_C")]
	void FillBags(object req, object res)
	{
		if (User.bBags || !Tables())
			return;
		User.bBags = true;
		foreach (string code in new string[] { "Sword1", "Staff1", "Card0", "Card1", "Essence01", "Essence06", "Piece0", "Piece1",
			"Medal0000", "Medal0001", "SoulStone0", "SoulStone1", "UpStone0", "Design0", "Iron0" })
			Give(code, ItemTbl.GetData(code).nOverlap > 1 ? 5 : 1);
		Give("Card0", 1);
		User.AddUnit(1);
		User.AddUnit(2);
	}

	// nCount of the ItemData row of that code; gear carries its row's value.
	ITEM_DATA_S Give(string code, int nCount)
	{
		CItemData tbl = ItemTbl.GetData(code);
		ITEM_DATA_S item = User.AddItem(tbl.wIdx, nCount);
		item.nValue = tbl.nValueMin;
		User.aItem[User.aItem.FindIndex(it => it.Serial == item.Serial)] = item;
		return item;
	}

	static eItemType TypeOf(ITEM_DATA_S item)
	{
		CItemData tbl = ItemTbl.GetData(item.wIdx);
		return tbl == null ? eItemType.Etc : tbl.itemType;
	}

	// The user's things of that bag (eItemType.CNT: the item bag, every type no other bag takes), the most a reply holds.
	List<ITEM_DATA_S> Bag(eItemType eBag, int nMax)
	{
		Tables();
		List<ITEM_DATA_S> list = User.aItem.FindAll(it => eBag == eItemType.CNT ? Array.IndexOf(BAGS, TypeOf(it)) < 0 : TypeOf(it) == eBag);
		return list.GetRange(0, Math.Min(list.Count, nMax));
	}

	void FillBag(object res, eItemType eBag, string strArray, string strCount)
	{
		ITEM_DATA_S[] aItem = (ITEM_DATA_S[])Get(res, strArray);
		List<ITEM_DATA_S> list = Bag(eBag, aItem.Length);
		list.CopyTo(aItem);
		Set(res, strCount, list.Count);
	}

	[Fills("ITEMINVEN_RES_S_TO_C")]
	void FillItemInven(object req, object res) { FillBag(res, eItemType.CNT, "aItem", "wCount"); }

	[Fills("ESSENCEINVEN_RES_S_TO_C")]
	void FillEssenceInven(object req, object res) { FillBag(res, eItemType.Essence, "aEssence", "wCnt"); }

	[Fills("PIECEINVEN_RES_S_TO_C")]
	void FillPieceInven(object req, object res) { FillBag(res, eItemType.Piece, "aPiece", "wCount"); }

	[Fills("MEDALINVEN_RES_S_TO_C")]
	void FillMedalInven(object req, object res) { FillBag(res, eItemType.Medal, "aMedal", "wCnt"); }

	[Fills("SOULSTONEINVEN_RES_S_TO_C")]
	void FillSoulStoneInven(object req, object res) { FillBag(res, eItemType.SoulStone, "aSoulStone", "wCount"); }

	[Fills("CARDINVEN_RES_S_TO_C")]
	void FillCardInven(object req, object res)
	{
		CARD_DATA_S[] aCard = (CARD_DATA_S[])Get(res, "aCard");
		List<ITEM_DATA_S> list = Bag(eItemType.Card, aCard.Length);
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
}
