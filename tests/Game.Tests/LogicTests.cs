/*
 * Drives the game's bag, upgrade, quest, guild, command and party logic with hand-built server
 * replies and user state, then checks what those calls leave behind. The helpers at the top build
 * the inputs: Stack fills one bag slot with a minimal item, and Left and SellReply build the
 * per-stack leftovers that a sell reply carries. Tests that touch bags or gold start with
 * User.Init, so counts and gold from earlier tests do not carry over. Static lists such as the
 * sell selection and the guild members outlive a single test, so the tests set or clear them
 * themselves.
 */
using System.Collections.Generic;
using NETWORK.Protocol;
using Xunit;

// The game's own rules outside battle: replies from the server taken into the user's bags, the
// costs and limits of the unit and item screens, the quest list order, the guild's rank limits and
// the button command names. Each test fills only the user state it reads.
[Collection("Game")]
public class LogicTests
{
	// A bag slot holding one stack; the table row is the least the bag code reads.
	static CItem Stack(List<CItem> bag, int nSlot, long serial, int nCount, int nCost = 0, int nSellPrice = 0, ushort wIdx = 0)
	{
		CItemData tbl = new CItemData();
		tbl.SetItemCode = "-1";
		tbl.nCost = nCost;
		tbl.priceInfo.nSellPrice = nSellPrice;

		ITEM_DATA data = new ITEM_DATA(true);
		data.Serial = serial;
		data.nCount = nCount;
		data.wIdx = wIdx;

		// Init empties the slot first, so UpdateItem starts clean even when an earlier test left a
		// stack there. The returned slot is what the tests read after a reply to see its effect.
		bag[nSlot].Init();
		bag[nSlot].UpdateItem(data, tbl);
		return bag[nSlot];
	}

	static ITEM_S_S Left(long serial, int nCnt)
	{
		ITEM_S_S s = new ITEM_S_S(true);
		s.Serial = serial;
		// The count is cast to ushort, so callers pass only small non-negative counts, such as the
		// 0 that marks a stack as sold out.
		s.wCnt = (ushort)nCnt;
		return s;
	}

	static SELL_ITEM_RES_S_TO_C SellReply(byte byType, int nMoney, params ITEM_S_S[] aLeft)
	{
		SELL_ITEM_RES_S_TO_C recv = new SELL_ITEM_RES_S_TO_C();
		recv.byType = byType;
		recv.nMoney = nMoney;
		// The array always has ten entries and wCount says how many are real, so a test can raise
		// wCount past ten to build a reply the sell code must refuse.
		recv.aItem = new ITEM_S_S[10];
		recv.wCount = (ushort)aLeft.Length;
		for (int i = 0; i < aLeft.Length; ++i)
			recv.aItem[i] = aLeft[i];
		return recv;
	}

	// ---- selling: the reply says what is left of each stack, and the user's gold

	[Fact]
	public void ItemSoldEmptiesTheSoldStackKeepsTheRestAndTakesTheServersGold()
	{
		User.Init();
		User.data.nMoney = 100;
		CItem sword = Stack(User.Item, 0, 11, 1);
		CItem potion = Stack(User.Item, 1, 12, 5);

		// Gold goes from 100 to the reply's 130, not 230, so nMoney is the new total and not an
		// amount to add. Serial 11 left at 0 empties the sword slot, and serial 12 drops from 5 to
		// 2.
		SELL_ITEM_RES_S_TO_C recv = SellReply(0, 130, Left(11, 0), Left(12, 2));
		InvenItem.RecvSellItemRes(ref recv);

		Assert.False(sword.IsValid());
		Assert.Equal(2, potion.m_Data.nCount);
		Assert.Equal(130, User.data.nMoney);
	}

	[Fact]
	public void SellPriceIsEachItemsPriceTimesTheCountChosen()
	{
		User.Init();
		Stack(User.Item, 0, 11, 1, nSellPrice: 10);
		Stack(User.Item, 1, 12, 5, nSellPrice: 2);

		// The selection list is static, so it is cleared before use and again at the end to keep
		// other tests from seeing these entries.
		InvenItem.m_SelectList_Item.Clear();
		InvenItem.ListSlot sword = new InvenItem.ListSlot();
		sword.m_nSerial = 11;
		sword.m_nCnt = 1;
		InvenItem.ListSlot potions = new InvenItem.ListSlot();
		potions.m_nSerial = 12;
		potions.m_nCnt = 3;
		InvenItem.m_SelectList_Item.Add(sword);
		InvenItem.m_SelectList_Item.Add(potions);
		// Only the chosen count is priced: 1 sword at 10 plus 3 of the 5 potions at 2 gives 16.
		InvenItem.UpdateSellPrice_Item();

		Assert.Equal(10 + 3 * 2, InvenItem.m_nSellCost);
		InvenItem.m_SelectList_Item.Clear();
	}

	[Fact]
	public void PotionCountAddsUpEveryStackOfTheItem()
	{
		User.Init();
		// Stacks with the same wIdx add up, 3 + 4 = 7; the 9 AP drinks have another index and stay
		// out.
		Stack(User.Item, 0, 51, 3, wIdx: (ushort)eItemCode.Sp_Drink_1);
		Stack(User.Item, 1, 52, 4, wIdx: (ushort)eItemCode.Sp_Drink_1);
		Stack(User.Item, 2, 53, 9, wIdx: (ushort)eItemCode.Ap_Drink_1);

		Assert.Equal(7, User.GetItemCount((int)eItemCode.Sp_Drink_1));
		Assert.Equal(0, User.GetItemCount((int)eItemCode.Sp_Drink_2));
		Assert.Equal(0, User.GetItemCount(0));
	}

	[Fact]
	public void SellReplyOfAnUnknownKindOrOverTenStacksChangesNothing()
	{
		User.Init();
		User.data.nMoney = 100;
		CItem potion = Stack(User.Item, 0, 12, 5);

		// Kind 9 is not one the reply code acts on, so gold stays 100 and the stack keeps 5 even
		// though the reply says it is gone.
		SELL_ITEM_RES_S_TO_C unknown = SellReply(9, 999, Left(12, 0));
		InvenItem.RecvSellItemRes(ref unknown);
		Assert.Equal(100, User.data.nMoney);
		Assert.Equal(5, potion.m_Data.nCount);

		SELL_ITEM_RES_S_TO_C tooMany = SellReply(0, 999, Left(12, 0));
		// Eleven is one more than the ten-entry array can carry, so the whole reply is dropped and
		// the stack stays valid.
		tooMany.wCount = 11;
		InvenItem.RecvSellItemRes(ref tooMany);
		Assert.Equal(100, User.data.nMoney);
		Assert.True(potion.IsValid());
	}

	[Fact]
	public void SoldPiecesAndMedalsComeOffTheirOwnBags()
	{
		User.Init();
		CItem piece = Stack(User.Piece, 0, 21, 4);
		CItem medal = Stack(User.Medal, 0, 21, 4);	// the same serial in another bag

		// Kind 2 sends the leftover count to the piece bag only: the piece stack drops from 4 to
		// 1, the medal with serial 21 keeps 4, and gold becomes the reply's 50.
		SELL_ITEM_RES_S_TO_C recv = SellReply(2, 50, Left(21, 1));
		InvenItem.RecvSellItemRes(ref recv);

		Assert.Equal(1, piece.m_Data.nCount);
		Assert.Equal(4, medal.m_Data.nCount);
		Assert.Equal(50, User.data.nMoney);
	}

	[Fact]
	public void UnitSoldLeavesTheUnitBagAndTheSameSerialInThePetBagStays()
	{
		User.Init();
		// Both bags hold serial 91, so the test shows that the unit sell reply looks only in the
		// unit bag.
		User.GetUnitAt(0).data.Serial = 91;
		User.GetPetAt(0).data.Serial = 91;

		SELL_UNIT_RES_S_TO_C recv = new SELL_UNIT_RES_S_TO_C();
		recv.byType = 0;
		recv.nMoney = 700;
		recv.wCount = 1;
		recv.aSerial = new long[10];
		recv.aSerial[0] = 91;
		Party.RecvSellUnit(ref recv);

		Assert.Null(User.GetUnit(91));
		Assert.NotNull(User.GetPet(91));
		Assert.Equal(700, User.data.nMoney);
	}

	// ---- unit enchant: the reply's gold and what is left of the material pieces

	[Fact]
	public void EnchantReplyTakesTheGoldAndUsesUpTheMaterialPieces()
	{
		User.Init();
		User.data.nMoney = 100000;
		CItem material = Stack(User.Piece, 0, 31, 5);
		CItem soul = Stack(User.Piece, 1, 32, 8);

		UNIT_ENCHANT_RES_S_TO_C recv = new UNIT_ENCHANT_RES_S_TO_C();
		// Only two of the five material entries are filled. Gold becomes the reply's 95000, the
		// material with 0 left is emptied, the soul stack goes from 8 to 3, and the enchant screen
		// returns to choosing a base unit.
		recv.nMoney = 95000;
		recv.aMatItem = new ITEM_S_S[5];
		recv.aMatItem[0] = Left(31, 0);
		recv.aMatItem[1] = Left(32, 3);
		UnitEnchant.RecvUnitEnchantRes(ref recv);

		Assert.Equal(95000, User.data.nMoney);
		Assert.False(material.IsValid());
		Assert.Equal(3, soul.m_Data.nCount);
		Assert.Equal(CpUI_UnitEnchant.eState.BaseUnit, CpUI_UnitEnchant.UIState);
	}

	[Fact]
	public void EnchantCostsRiseWithTheLevelAndFallBackToTheTopLevelOutsideOneToTen()
	{
		// Level 7 costs 250000 gold and 125 materials; level 11 and level 0 fall back to the
		// level-10 values.
		Assert.Equal(5000, UnitEnchant.GetEnchantNeedGoldCost(1));
		Assert.Equal(250000, UnitEnchant.GetEnchantNeedGoldCost(7));
		Assert.Equal(UnitEnchant.GetEnchantNeedGoldCost(10), UnitEnchant.GetEnchantNeedGoldCost(11));

		Assert.Equal(5, UnitEnchant.GetEnchantNeedMaterialCount(1));
		Assert.Equal(125, UnitEnchant.GetEnchantNeedMaterialCount(7));
		Assert.Equal(200, UnitEnchant.GetEnchantNeedMaterialCount(0));
	}

	// ---- item and medal upgrade slots

	[Fact]
	public void RemovingAnUpgradeMaterialMovesTheLaterOnesUp()
	{
		// Removing slot Exp2 (index 2 in this array) moves 3, 4 and 5 up one place, keeps the
		// first slot's 100 and zeroes the last slot.
		ItemUpgrade.m_aItem = new long[] { 100, 1, 2, 3, 4, 5 };

		ItemUpgrade.ShiftItemSlot(eIUSlot.Exp2);

		Assert.Equal(new long[] { 100, 1, 3, 4, 5, 0 }, ItemUpgrade.m_aItem);
	}

	[Fact]
	public void MedalsInTheSlotsCostTheirPricePerMedalAndGoBackToTheBagOnCancel()
	{
		User.Init();
		// The fifth argument is nCost, the per-medal price the upgrade cost reads: 300 for serial
		// 41 and 1000 for serial 42.
		CItem hero = Stack(User.Medal, 0, 41, 10, 300);
		CItem time = Stack(User.Medal, 1, 42, 2, 1000);
		MedalUpgrade.Init();

		// The test writes each upgrade slot's serial and count itself, and then Upgrade_ItemEquip
		// takes the same count out of the bag: 10 - 3 = 7 and 2 - 1 = 1.
		MedalUpgrade.m_aItem[0].Serial = 41;
		MedalUpgrade.m_aItem[0].nCnt = 3;
		MedalUpgrade.Upgrade_ItemEquip(true, hero, 3);
		MedalUpgrade.m_aItem[1].Serial = 42;
		MedalUpgrade.m_aItem[1].nCnt = 1;
		MedalUpgrade.Upgrade_ItemEquip(true, time, 1);

		Assert.Equal(7, hero.m_Data.nCount);
		Assert.Equal(1, time.m_Data.nCount);
		Assert.Equal(3 * 300 + 1 * 1000, MedalUpgrade.GetUpgradeCost());

		// Cancel puts the counts back (7 + 3 and 1 + 1) and leaves a cost of zero.
		MedalUpgrade.UpgradeCancel();

		Assert.Equal(10, hero.m_Data.nCount);
		Assert.Equal(2, time.m_Data.nCount);
		Assert.Equal(0, MedalUpgrade.GetUpgradeCost());
	}

	// ---- quests: rewards waiting first, then quests in play before cleared ones, then by index

	static CQuest Quest(eQuestState state, int nIdx)
	{
		CQuest q = new CQuest();
		q.m_Data = new QUEST_DATA(true);
		q.m_Data.byState = (byte)state;
		q.m_Tbl = new CQuestData();
		q.m_Tbl.nIdx = nIdx;
		return q;
	}

	[Fact]
	public void QuestListShowsRewardsFirstThenQuestsInPlayThenCleared()
	{
		CQuest clear = Quest(eQuestState.Clear, 1);
		CQuest play = Quest(eQuestState.Play, 2);
		CQuest reward = Quest(eQuestState.Reward, 3);
		CQuest play0 = Quest(eQuestState.Play, 0);

		List<CQuest> list = new List<CQuest> { clear, play, reward, play0 };
		// global:: is needed because the helper method Quest hides the Quest class inside this
		// test class. The expected order is the reward quest, then the two quests in play by index
		// (0, then 2), then the cleared one.
		list.Sort(global::Quest.Sort_Quest);

		Assert.Equal(new[] { reward, play0, play, clear }, list);
	}

	// ---- guild: at most three vice masters

	static GUILD_MEMBER_DATA Member(string strName, eGuildGrade grade)
	{
		GUILD_MEMBER_DATA m = new GUILD_MEMBER_DATA(true);
		m.szName = strName;
		m.nGrade = (int)grade;
		return m;
	}

	[Fact]
	public void AViceMasterCanBeNamedOnlyWhileFewerThanThreeAre()
	{
		// The member list is static and replaced whole, so earlier contents do not matter; with
		// two vice masters, naming a third is still allowed.
		Guild.m_MemberList = new List<GUILD_MEMBER_DATA>
		{
			Member("m", eGuildGrade.eGD_Master),
			Member("v1", eGuildGrade.eGD_ViceMaster),
			Member("v2", eGuildGrade.eGD_ViceMaster),
			Member("n", eGuildGrade.eGD_NewMember),
		};
		Assert.True(Guild.ViceMasterCheck());

		// A third vice master reaches the limit, so the check fails.
		Guild.m_MemberList.Add(Member("v3", eGuildGrade.eGD_ViceMaster));
		Assert.False(Guild.ViceMasterCheck());
	}

	// ---- button commands: the name a button carries, matched exactly

	[Fact]
	public void ButtonCommandNamesMatchExactlyElseNoCommand()
	{
		// Matching is case- and space-sensitive: a lower-case name or a trailing space gives
		// eCmd.CNT, and so does null, without throwing.
		Assert.Equal(eCmd.ToLobby, CpCmd.GetCmdFromString("ToLobby"));
		Assert.Equal(eCmd.MU_GetReward, CpCmd.GetCmdFromString("MU_GetReward"));
		Assert.Equal(eCmd.CNT, CpCmd.GetCmdFromString("tolobby"));
		Assert.Equal(eCmd.CNT, CpCmd.GetCmdFromString("ToLobby "));
		Assert.Equal(eCmd.CNT, CpCmd.GetCmdFromString(null));
	}

	// ---- party: a party kind counts as never entered until one of its parties has a member

	[Fact]
	public void PartyKindIsFirstEnteredUntilAnyPartyHasAMember()
	{
		User.Init();
		// After User.Init no raid party has a member, so the kind counts as first entered and
		// GetFirstPartyIdx answers byte.MaxValue.
		Assert.True(Party.Check_FirstEnter(eParty.Raid));
		Assert.Equal(byte.MaxValue, Party.GetFirstPartyIdx(eParty.Raid));

		// A nonzero serial in the pet slot of raid party 4 is enough to count as a member, which
		// makes 4 the first party index.
		User.aParty[(int)eParty.Raid][4][(int)ePartyMember.Pet].serial = 77;
		Assert.False(Party.Check_FirstEnter(eParty.Raid));
		Assert.Equal((byte)4, Party.GetFirstPartyIdx(eParty.Raid));

		// Filling a raid party leaves the normal kind first entered, and eParty.CNT as the kind
		// also gives byte.MaxValue.
		Assert.True(Party.Check_FirstEnter(eParty.Normal));
		Assert.Equal(byte.MaxValue, Party.GetFirstPartyIdx(eParty.CNT));
	}
}
