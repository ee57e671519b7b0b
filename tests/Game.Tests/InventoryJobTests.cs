using System;
using NETWORK;
using NETWORK.Protocol;
using UnityEngine;
using Xunit;
using static GameStart;

// The inventory, crafting and unit growth jobs from the lobby, as the Player does them: buttons pressed as CpCmd
// commands (with the component a button carries), the server stand-in answering.
[Collection("Game")]
public class InventoryJobTests
{
	// A press of a button whose handler reads its component (the Player's @Type).
	internal static void PressOn<T>(eCmd cmd, params int[] aValue) where T : MonoBehaviour
	{
		T component = null;
		foreach (T t in UnityEngine.Object.FindObjectsOfType<T>())
			if (t.gameObject.activeInHierarchy && component == null)
				component = t;
		int[] aCmd = new int[5];
		Array.Copy(aValue, aCmd, Math.Min(aValue.Length, aCmd.Length));
		CpCmd.ProcessCmd(cmd, aCmd, "Default", component, true);
		Frames(20);
	}

	// The row of a list showing these items that shows the one of that code.
	internal static int Row(CpUIList list, System.Collections.Generic.List<CItem> aItem, string code)
	{
		for (int i = 0; i < 30; ++i)
		{
			int n = list.GetDataIdx(i);
			if (n >= 0 && n < aItem.Count && aItem[n].IsValid() && aItem[n].m_Tbl.code == code)
				return i;
		}
		throw new Exception("no " + code + " in the list");
	}

	// The item inventory open, the user's item of that code clicked.
	internal static CItem ClickItem(string code)
	{
		// a test that runs the patcher again replaces the unit bundle, whose unloaded prefabs UnitResMgr still keeps
		UnitResMgr.ClearAll();
		Press(eCmd.OpenInven_Item, (int)InvenItem.eUISubState.Item);
		Frames(30);
		int nRow = Row(InvenItem.m_CpUI_InvenItem.m_CpUIList_Item, User.Item, code);
		Press(eCmd.ClickItemSlot, nRow);
		Frames(20);
		return User.Item[InvenItem.m_CpUI_InvenItem.m_CpUIList_Item.GetDataIdx(nRow)];
	}

	static UNIT_DATA_S ServerUnit(long serial)
	{
		return ServerFixture.Server.User.aUnit.Find(u => u.Serial == serial);
	}

	// The knight's sword fits Lire (class Attacker): equipped, the unit's attack rises and the stand-in's unit has it;
	// unequipped, the attack falls and the stand-in's unit is without it.
	[Fact]
	public void Equip_and_unequip_change_the_units_gear_and_attack()
	{
		InLobby(() =>
		{
			long serial = ClickItem("Sword1").m_Data.Serial;
			CUnitInfo unit = TooltipUnit.m_UnitInfo;
			Assert.Equal("Lire0", unit.tbl.Code);
			float fAD = unit.aAbility[(int)eAbility.AD];
			PressOn<TooltipItem>(eCmd.TI_EquipItem);
			RunUntil(() => ServerUnit(unit.data.Serial).Equip[(int)eEquipSlot.Weapon] == serial);
			Assert.True(unit.aAbility[(int)eAbility.AD] > fAD);
			fAD = unit.aAbility[(int)eAbility.AD];

			Press(eCmd.TU_ClickEquipSlot, (int)eEquipSlot.Weapon);
			Frames(20);
			PressOn<TooltipItem>(eCmd.TI_UnequipItem);
			RunUntil(() => ServerUnit(unit.data.Serial).Equip[(int)eEquipSlot.Weapon] == 0);
			Assert.True(unit.aAbility[(int)eAbility.AD] < fAD);
		});
	}

	// A touched icon (the Player's @Type/HOLDER: that icon the component, its object the button's) opens the info tooltip
	// of its own item: the bag's row 2; and of its own unit: the party's second member.
	[Fact]
	public void Touched_icon_shows_the_tooltip_of_its_item_or_unit()
	{
		InLobby(() =>
		{
			Press(eCmd.OpenInven_Item, (int)InvenItem.eUISubState.Item);
			Frames(30);
			CpUI_ItemSlot slot = InvenItem.m_CpUI_InvenItem.m_aItem[2];
			CpCmd.ProcessCmd(eCmd.TT_ShowToolTip, new int[5], "Default", slot, true, slot.gameObject);
			CItem item = User.Item[InvenItem.m_CpUI_InvenItem.m_CpUIList_Item.GetDataIdx(2)];
			Assert.Equal(item.m_Tbl.aName[(int)Main.m_eLanguage], TooltipInfo.m_TooltipInfo.m_ulName.text);

			Press(eCmd.ToParty, 0);
			Frames(30);
			CpUI_UnitIcon icon = Party.m_CpUI_Party.m_aSlot[1].m_UnitIcon;
			CpCmd.ProcessCmd(eCmd.TT_ShowToolTip, new int[5], "Default", icon, true, icon.gameObject);
			Assert.Equal(Party.m_TempParty.CurParty[1].unit.tbl.aName[(int)Main.m_eLanguage], TooltipInfo.m_TooltipInfo.m_ulName.text);
			Press(eCmd.ToLobby);
		});
	}

	// A description in pieces (a "\\n" in its table text) shows every piece in the info tooltip: the iron ore's (a source)
	// its first in m_ulBaseOpt and the next in m_ulDesc; the reset ticket's (a type of the default case) a line each in m_ulBaseOpt.
	[Fact]
	public void Info_tooltip_shows_every_piece_of_an_items_description()
	{
		InLobby(() =>
		{
			Press(eCmd.OpenInven_Item, (int)InvenItem.eUISubState.Item);
			Frames(30);
			CpUI_ItemSlot slot = InvenItem.m_CpUI_InvenItem.m_aItem[Row(InvenItem.m_CpUI_InvenItem.m_CpUIList_Item, User.Item, "Iron0")];
			CpCmd.ProcessCmd(eCmd.TT_ShowToolTip, new int[5], "Default", slot, true, slot.gameObject);
			string[] aPiece = slot.m_Tbl.desc[(int)Main.m_eLanguage].Split("\\n");
			Assert.Equal(2, aPiece.Length);
			Assert.Equal(aPiece[0], TooltipInfo.m_TooltipInfo.m_ulBaseOpt.text);
			Assert.Equal(aPiece[1], TooltipInfo.m_TooltipInfo.m_ulDesc.text);

			slot = InvenItem.m_CpUI_InvenItem.m_aItem[Row(InvenItem.m_CpUI_InvenItem.m_CpUIList_Item, User.Item, "ResetTick0")];
			CpCmd.ProcessCmd(eCmd.TT_ShowToolTip, new int[5], "Default", slot, true, slot.gameObject);
			aPiece = slot.m_Tbl.desc[(int)Main.m_eLanguage].Split("\\n");
			Assert.Equal(2, aPiece.Length);
			Assert.Equal(aPiece[0] + "\n" + aPiece[1], TooltipInfo.m_TooltipInfo.m_ulBaseOpt.text);
		});
	}

	// The VIP 1 reward is refused by the client at VIP 0 (nothing sent); the VIP exp items used from their tooltip are gone,
	// their count is the VIP exp gained, VIP 1 is reached and its reward (an AP potion) is then taken.
	[Fact]
	public void Vip_exp_items_raise_the_vip_grade_so_its_reward_is_taken()
	{
		StandInServer server = ServerFixture.Server;
		InLobby(() =>
		{
			Assert.Equal(1, User.data.nVipGrade);
			Press(eCmd.VIP_Info_Open);
			Frames(20);
			int nSent = server.Received(MSGT.USER, 171);
			Press(eCmd.VIP_Reward);
			Assert.True(MsgBox.bShow);
			Press(eCmd.CloseMsgBox);
			Frames(30);
			Assert.Equal(nSent, server.Received(MSGT.USER, 171));

			CItem item = ClickItem("VipExp0");
			long serial = item.m_Data.Serial;
			int nCount = item.m_Data.nCount;
			PressOn<TooltipItem>(eCmd.TI_UseItem);
			RunUntil(() => User.data.nVipGrade == 2);
			Assert.Equal(nCount, User.data.fVipExp);
			Assert.False(User.GetItem(serial) != null && User.GetItem(serial).IsValid());
			Press(eCmd.CloseMsgBox);

			int nPotion = User.GetItemCnt("ApPotion0");
			Press(eCmd.VIP_Info_Open);
			Frames(20);
			Press(eCmd.VIP_Reward);
			RunUntil(() => (User.data.dVipGift & 1L << 2) != 0 && User.GetItemCnt("ApPotion0") == nPotion + 1);
			Press(eCmd.ToLobby);
		});
		server.User.nVipGrade = 1;		// VIP 0 as the other tests find it
		server.User.fVipExp = 0;
		server.User.dVipGift = 0;
	}

	// A stack of essences sold from its tooltip's sell box: a typed part of it (2) leaves the rest; the rest sold, the
	// reply's count left empties the slot, and the balance is the stand-in's, the row's price times the count higher.
	[Fact]
	public void Sold_essences_pay_their_price_and_leave_the_bag()
	{
		InLobby(() =>
		{
			Press(eCmd.OpenInven_Item, (int)InvenItem.eUISubState.Essence);
			Frames(30);
			Press(eCmd.II_ClickEssenceSlot, (int)eEssenceSlot.Spell);
			Frames(20);
			CItem essence = User.GetEssence("Essence06");
			int nCount = essence.m_Data.nCount, nPrice = essence.m_Tbl.priceInfo.nSellPrice, nMoney = User.data.nMoney;
			Assert.True(nCount > 2);
			PressOn<TooltipItem>(eCmd.TI_SellItem_Direct);
			Type("input", "2");
			Press(eCmd.ClickSellBox, 0);
			RunUntil(() => User.data.nMoney != nMoney);
			Assert.Equal(nCount - 2, essence.m_Data.nCount);
			Assert.Equal(nMoney + 2 * nPrice, User.data.nMoney);
			Press(eCmd.II_ClickEssenceSlot, (int)eEssenceSlot.Spell);
			Frames(20);
			PressOn<TooltipItem>(eCmd.TI_SellItem_Direct);
			Press(eCmd.ClickSellBox, 0);
			RunUntil(() => User.data.nMoney != nMoney + 2 * nPrice);
			Assert.Equal(nMoney + nCount * nPrice, User.data.nMoney);
			Assert.Equal(ServerFixture.Server.User.nMoney, User.data.nMoney);
			Assert.False(essence.IsValid());
		});
	}

	static ITEM_DATA_S ServerItem(long serial)
	{
		return ServerFixture.Server.User.aItem.Find(it => it.Serial == serial);
	}

	// The knight's staff upgraded with an upgrade stone from the upgrade screen's item list: the stand-in's answer has
	// the staff's new exp, the stone used and the balance less the cost.
	[Fact]
	public void Item_upgrade_takes_a_stone_and_raises_the_items_exp()
	{
		InLobby(() =>
		{
			CItem staff = ClickItem("Staff1");
			int nExp = ServerItem(staff.m_Data.Serial).nExp, nStones = User.GetItemCnt("UpStone0"), nMoney = User.data.nMoney;
			PressOn<TooltipItem>(eCmd.TI_ItemUpgrade);
			CpUI_InvenItemPopUp popup = UnityEngine.Object.FindObjectOfType<CpUI_InvenItemPopUp>();
			Press(eCmd.IIP_ClickItemSlot, Row(popup.m_CpUIList_Item, CpUI_InvenItemPopUp.m_aInvenItem, "UpStone0"));
			Frames(20);
			Press(eCmd.IU_SendUpgradeItem);
			RunUntil(() => User.data.nMoney != nMoney);
			Assert.True(ServerItem(staff.m_Data.Serial).nExp > nExp);
			Assert.Equal(nStones - 1, User.GetItemCnt("UpStone0"));
			Assert.Equal(ServerFixture.Server.User.nMoney, User.data.nMoney);
		});
	}

	// The design's make: its recipe's three iron ores and gold go, a knight's sword comes.
	[Fact]
	public void Item_make_uses_the_designs_materials_and_makes_its_item()
	{
		InLobby(() =>
		{
			ClickItem("Design0");
			int nIron = User.GetItemCnt("Iron0"), nSwords = User.GetItemCnt("Sword1"), nMoney = User.data.nMoney;
			Press(eCmd.TI_MakeItem);
			RunUntil(() => User.GetItemCnt("Sword1") == nSwords + 1);
			Assert.Equal(nIron - 3, User.GetItemCnt("Iron0"));
			Assert.Equal(nMoney - ItemMakeDataTbl.GetData("Make0").aInfo.material.nGold, User.data.nMoney);
		});
	}

	// The iron ore's "where to obtain" (its tooltip's explore info) lists its two stages: the one not yet open is refused
	// with the client's box, the cleared one goes to its area on the world map. The stand-in's stages are alice's first
	// ones for it (a won Stage7000 opens Stage7001), then as they were found.
	[Fact]
	public void Where_to_obtain_goes_to_a_cleared_stages_area_and_refuses_one_not_open()
	{
		ToLoginScreen();
		System.Collections.Generic.List<STAGE_DATA_S> aStage = ServerFixture.Server.User.aStage;
		ServerFixture.Server.User.aStage = null;
		InLobby(() =>
		{
			ClickItem("Iron0");
			PressOn<TooltipItem>(eCmd.TI_OpenExploreInfo);
			Assert.Equal(new[] { "Stage6009", "Stage7001" }, TooltipExplore.m_listStage);
			Press(eCmd.TE_ToStageInfo, 1);
			Frames(20);
			Assert.Equal(KW.Get("STR_MESSAGE_54"), LoginTests.MsgBoxText());
			Press(eCmd.CloseMsgBox);
			Press(eCmd.TE_ToStageInfo, 0);
			RunUntil(() => UIMgr.CurUIState == eUI.World && User.CurArea != null);
			Assert.Contains(User.CurArea.aStage, s => s.code == "Stage6009");
		});
		ServerFixture.Server.User.aStage = aStage;
	}

	// The iron ore's "where to obtain" rows show their stages' numbers (area - stage), fitted, not scaled to nothing.
	[Fact]
	public void Where_to_obtain_shows_the_stages_numbers()
	{
		InLobby(() =>
		{
			ClickItem("Iron0");
			PressOn<TooltipItem>(eCmd.TI_OpenExploreInfo);
			UILabel number = TooltipExplore.m_This.m_cpStage[0].m_ulNumber;
			Assert.Contains(" - ", number.text);
			Assert.True(number.transform.localScale.x > 0 && number.transform.localScale.y > 0, "scale " + number.transform.localScale);
		});
	}

	// The knight's sword's options reset from its tooltip, for gold, then with a reset ticket: the client's sword holds the
	// reply's options, drawn anew, and one reset more (byState); the gold goes, then a ticket. With too little gold the
	// client refuses the reset with its own box (STR_EQUIPOPTION01), no confirmation asked.
	[Fact]
	public void Option_reset_draws_the_gears_options_for_gold_or_a_ticket()
	{
		InLobby(() =>
		{
			long serial = ClickItem("Sword1").m_Data.Serial;
			ITEM_DATA data = User.GetItem(serial).m_Data;
			int nMoney = User.data.nMoney, nTickets = User.GetItemCnt("ResetTick0");
			float[] aValue = (float[])data.aOptionValue.Clone();
			PressOn<TooltipItem>(eCmd.TI_ItemResetOption);
			Press(eCmd.ItemResetOp, (int)eResetCostKind.Money);
			PressOn<MsgBox>(eCmd.ClickMsgBox, 0);
			RunUntil(() => User.data.nMoney != nMoney);
			Assert.True(User.data.nMoney < nMoney);
			Assert.NotEqual(aValue, User.GetItem(serial).m_Data.aOptionValue);
			Assert.Equal(data.byState + 1, User.GetItem(serial).m_Data.byState);

			nMoney = User.data.nMoney;
			PressOn<TooltipItem>(eCmd.TI_ItemResetOption);
			Press(eCmd.ItemResetOp, (int)eResetCostKind.Ticket);
			PressOn<MsgBox>(eCmd.ClickMsgBox, 0);
			RunUntil(() => User.GetItemCnt("ResetTick0") == nTickets - 1);
			Assert.Equal(nMoney, User.data.nMoney);
			Assert.Equal(data.byState + 2, User.GetItem(serial).m_Data.byState);
			Press(eCmd.CloseStoreReward);
		});

		int nMoneyWas = ServerFixture.Server.User.nMoney;
		ServerFixture.Server.User.nMoney = 0;
		InLobby(() =>
		{
			ClickItem("Sword1");
			PressOn<TooltipItem>(eCmd.TI_ItemResetOption);
			Press(eCmd.ItemResetOp, (int)eResetCostKind.Money);
			Assert.True(MsgBox.bShow);
			Assert.Equal(string.Format(KW.Get("STR_EQUIPOPTION01"), CpResetItemOption.m_nItemResetOptionCost.ToString("n0")), CpResetItemOption.m_msg);
			Assert.DoesNotContain(MsgBox.Btn, b => b.cmd == eCmd.ResetItemOp);
			Press(eCmd.CloseMsgBox);
		});
		ServerFixture.Server.User.nMoney = nMoneyWas;
	}

	// Three cards mixed: they leave, one card drawn from the rate rows comes; three of a soul stone make the stone
	// its row names.
	[Fact]
	public void Card_and_soul_stone_mixes_turn_three_into_one()
	{
		InLobby(() =>
		{
			Press(eCmd.OpenInven_Item, (int)InvenItem.eUISubState.Card);
			Frames(30);
			Press(eCmd.II_ShowMixMenu);
			for (int i = 0; i < 3; ++i)
				Press(eCmd.ICP_ClickCardSlot, 2);
			int nCards = ServerFixture.Server.User.aItem.FindAll(it => ItemTbl.GetData(it.wIdx).itemType == eItemType.Card).Count;
			Press(eCmd.CM_ProcCardMix);
			RunUntil(() => CpUI_Store_Reward.m_This != null);
			Assert.Equal(nCards - 2, ServerFixture.Server.User.aItem.FindAll(it => ItemTbl.GetData(it.wIdx).itemType == eItemType.Card).Count);

			Press(eCmd.OpenInven_Item, (int)InvenItem.eUISubState.SoulStone);
			Frames(30);
			Press(eCmd.II_ShowMixMenu);
			for (int i = 0; i < 3; ++i)
				Press(eCmd.IIP_ClickItemSlot, 2);
			Press(eCmd.SSM_ProcSoulStoneMix);
			RunUntil(() => User.SoulStone.Exists(s => s.IsValid() && s.m_Tbl.code == "SoulStone2"));
		});
	}

	// The stand-in's user that the tests log in as (once logged in, so that a unit given to it comes with the next login).
	static StandInUser Alice()
	{
		InLobby(() => { });
		return ServerFixture.Server.User;
	}

	// The unit tooltip of the user's first unit (as the item inventory shows it for a piece of gear), then the unit of
	// that list row in it.
	internal static CUnitInfo TooltipUnitAt(int nRow)
	{
		ClickItem("Sword1");
		Press(eCmd.TU_ClickUnitSlot, nRow);
		Frames(20);
		return TooltipUnit.m_UnitInfo;
	}

	// A row of a unit list (its data index read by unitAt) that shows a unit of that CharData row; the list dragged on a
	// line at a time, as a player scrolls it, while its rows show others.
	static int UnitRow(CpUIList list, Func<int, CUnitInfo> unitAt, string code)
	{
		for (int nLine = 0; nLine <= 30; ++nLine)
		{
			for (int i = 0; i < 30; ++i)
			{
				CUnitInfo unit = list.GetDataIdx(i) >= 0 ? unitAt(list.GetDataIdx(i)) : null;
				if (unit != null && unit.tbl != null && unit.tbl.Code == code)
					return i;
			}
			NGUITools.FindInParents<UIDraggablePanel>(list.gameObject).transform.localPosition += new Vector3(0f, list.cellHeight, 0f);
			Frames(2);
		}
		throw new Exception("no " + code + " in the list");
	}

	// The first Lire (level 1) upgraded with a legendary Lire (one more given to the stand-in's user first): the material
	// leaves, the unit reaches its grade's top level; without a material the upgrade is refused before it is sent.
	[Fact]
	public void Unit_upgrade_feeds_a_unit_to_another()
	{
		Alice().AddUnit(UnitTbl.GetData("Lire5").wIdx);
		InLobby(() =>
		{
			CUnitInfo unit = TooltipUnitAt(2);
			int nMoney = User.data.nMoney;
			Press(eCmd.OpenUnitUpgrade, 1);
			Frames(30);
			int nSent = ServerFixture.Server.Received(MSGT.USER, (int)PROTOCOL_USER.USER_UPGRADE_UNIT_REQ);
			Press(eCmd.UpgradeUnit);		// no material: refused by the client's own check, nothing sent
			Assert.True(MsgBox.bShow);
			Press(eCmd.CloseMsgBox);
			Assert.Equal(nSent, ServerFixture.Server.Received(MSGT.USER, (int)PROTOCOL_USER.USER_UPGRADE_UNIT_REQ));
			int nRow = UnitRow(UnitUpgrade.m_CpUI_UnitUpgrade.m_CpUIList_Unit, n => n < UnitUpgrade.m_InvenUnit.Count ? UnitUpgrade.m_InvenUnit[n] : null, "Lire5");
			long mat = UnitUpgrade.m_InvenUnit[UnitUpgrade.m_CpUI_UnitUpgrade.m_CpUIList_Unit.GetDataIdx(nRow)].data.Serial;
			Press(eCmd.UU_SelectUnit, nRow);
			Press(eCmd.UpgradeUnit);
			Press(eCmd.UpgradeUnit);
			RunUntil(() => User.data.nMoney != nMoney);
			Assert.Equal(20, unit.data.byLevel);
			Assert.Null(User.GetUnit(mat));
		});
	}

	// A cat bought in the book, on the pet upgrade screen from the party's pet tab: without a material the upgrade is
	// refused; fed two stacks of pet food, it gains their exp to the level the preview showed, the gold the screen showed is
	// taken and the food leaves the bag.
	[Fact]
	public void Pet_upgrade_feeds_items_to_a_pet()
	{
		StandInUser alice = Alice();
		int nHCoinWas = alice.nHCoin, nUnit = alice.aUnit.Count;
		alice.nHCoin = 10;
		InLobby(() =>
		{
			Press(eCmd.BK_Open, 0);
			Press(eCmd.BK_Tap, 1);
			Press(eCmd.BK_Pet, 2);
			Press(eCmd.BK_SendCanBuyUnit);
			RunUntil(() => MsgBox.bShow);
			PressOn<MsgBox>(eCmd.ClickMsgBox, 0);
			RunUntil(() => alice.aUnit.Count == nUnit + 1 && User.GetPet(alice.aUnit[nUnit].Serial) != null);
			CUnitInfo pet = User.GetPet(alice.aUnit[nUnit].Serial);
			Press(eCmd.CloseStoreReward);
			Press(eCmd.BK_Close);
			Press(eCmd.ToParty, 0);
			RunUntil(() => Party.m_CpUI_Party != null);
			Press(eCmd.PT_SelectTab, 1);
			Frames(20);
			Press(eCmd.PT_ClickUnitSlot, 2);
			RunUntil(() => TooltipUnit.IsShow());
			Press(eCmd.OpenUnitUpgrade, 1);
			Frames(30);
			Assert.Equal(pet.data.Serial, UnitUpgrade.m_lBaseUnit);
			Press(eCmd.UpgradeUnit);
			Assert.Equal(KW.Get("STR_MESSAGE_5"), LoginTests.MsgBoxText());
			Press(eCmd.CloseMsgBox);
			for (int i = 0; i < 2; ++i)
			{
				Press(eCmd.UU_SelectUnit, 2);	// the first pet food left in the list, all of its stack
				Frames(20);
				Press(eCmd.UU_SelectBox, 0);
				Frames(20);
			}
			int nExp = pet.data.nExp, nMoney = User.data.nMoney;
			CItem[] aFood = UnitUpgrade.m_MaterialItemList.ConvertAll(slot => User.GetItem(slot.m_nSerial)).ToArray();
			foreach (UnitUpgrade.ListSlot slot in UnitUpgrade.m_MaterialItemList)
				nExp += User.GetItem(slot.m_nSerial).m_Tbl.nExp * slot.m_nCnt;
			string level = UnitUpgrade.m_CpUI_UnitUpgrade.m_ulCurrentUnitLevel.text, cost = UnitUpgrade.m_CpUI_UnitUpgrade.m_Cost.text;
			Assert.Equal(2, aFood.Length);
			Press(eCmd.UpgradeUnit);
			RunUntil(() => User.data.nMoney != nMoney);
			Assert.Equal(nExp, pet.data.nExp);
			Assert.Equal("[00ff00]" + pet.data.byLevel, level);
			Assert.Equal("[feb41f]" + (nMoney - User.data.nMoney).ToString("n0"), cost);
			Assert.All(aFood, food => Assert.False(food.IsValid()));
		});
		InLobby(() => Assert.NotNull(User.GetPet(alice.aUnit[nUnit].Serial)));	// a new login: the cat is still a pet
		UnitResMgr.ClearAll();	// the cat's model cached from the bundles, as in BookTests
		alice.aUnit.RemoveRange(nUnit, alice.aUnit.Count - nUnit);	// the user's units and coins as the other tests find them
		alice.nHCoin = nHCoinWas;
	}

	// The unit of that serial in the unit popup's list (its data index n), else none.
	static Func<int, CUnitInfo> PopUpUnit(long serial)
	{
		return n => n < CpUI_InvenUnitPopUp.m_aInven.Count && CpUI_InvenUnitPopUp.m_aInven[n].data.Serial == serial ? CpUI_InvenUnitPopUp.m_aInven[n] : null;
	}

	// A new Lire (given to the stand-in's user with a new Lire of the next grade) chosen on the succession screen, the
	// other chosen by hand from its material list: the succession charges the cost the screen showed.
	[Fact]
	public void Succession_charges_the_cost_its_screen_shows()
	{
		StandInUser alice = Alice();
		long baseSerial = alice.AddUnit(UnitTbl.GetData("Lire0").wIdx).Serial;
		long matSerial = alice.AddUnit(UnitTbl.GetData("Lire1").wIdx).Serial;
		InLobby(() =>
		{
			TooltipUnitAt(2);
			Press(eCmd.OpenUnitUpgrade, 1);
			Press(eCmd.US_OpenUnitSuccession, 0);
			Frames(30);
			Press(eCmd.IUP_Open, (int)CpUI_InvenUnitPopUp.eUIState.SuccessionEnableUnit);
			Frames(20);
			Press(eCmd.IUP_ClickUnitSlot, UnitRow(UnitSuccession.m_CpUI_InvenUnitPopUp.m_CpUIList, PopUpUnit(baseSerial), "Lire0"));
			Frames(20);
			Press(eCmd.IUP_Open, (int)CpUI_InvenUnitPopUp.eUIState.SuccessionMaterialUnit);
			Frames(20);
			Press(eCmd.IUP_ClickUnitSlot, UnitRow(UnitSuccession.m_CpUI_InvenUnitPopUp.m_CpUIList, PopUpUnit(matSerial), "Lire1"));
			Frames(20);
			string strCost = UnitSuccession.m_CpUI_UnitSuccession.m_Cost.text;
			int nMoney = User.data.nMoney;
			Press(eCmd.US_ClickSuccession);
			Press(eCmd.US_CheckSuccession);		// the box's confirm
			RunUntil(() => User.data.nMoney != nMoney);
			Assert.Equal("[feb41f]" + (nMoney - User.data.nMoney), strCost);
		});
	}

	// The first Lire enchanted from the upgrade screen's enchant tab: its pieces and gold go, its enchant and its
	// enchant material's attack (CUnit.ApplyEnchant) rise.
	[Fact]
	public void Unit_enchant_takes_the_pieces_and_raises_the_enchant()
	{
		InLobby(() =>
		{
			CUnitInfo unit = TooltipUnitAt(2);
			int nEnchant = unit.data.byEnchant, nPieces = User.GetPieceCnt(ItemTbl.GetData(unit.tbl.strEnchantMaterial));
			Press(eCmd.OpenUnitUpgrade, 1);
			Press(eCmd.UEN_OpenUnitEnchant, 0);
			Frames(30);
			Press(eCmd.UEN_ClickUnitEnchant);
			Press(eCmd.UEN_ClickUnitEnchant);
			RunUntil(() => User.GetUnit(unit.data.Serial).data.byEnchant == nEnchant + 1);
			Assert.Equal(nPieces - UnitEnchant.GetEnchantNeedMaterialCount(nEnchant + 1), User.GetPieceCnt(ItemTbl.GetData(unit.tbl.strEnchantMaterial)));
			CUnitInfo info = new CUnitInfo();
			info.Copy(User.GetUnit(unit.data.Serial));
			CUnit.ApplyEnchant(info);
			Assert.Equal(5 * (nEnchant + 1), info.aContEffect[(int)eContEff.AD].fAddValue);
		});
	}

	// The book's Lire (row 2) opened from the lobby: the unit profile, with the unit tooltip of the user's units beside it.
	static TooltipUnit OpenBookUnitProfile()
	{
		Press(eCmd.BK_Open, 0);
		Frames(30);
		Press(eCmd.BK_Unit, 2);
		Frames(30);
		return UnityEngine.Object.FindObjectOfType<TooltipUnit>();
	}

	// The book's Lire opens the unit profile; the legendary Lire picked in it has its first skill levelled for gold.
	[Fact]
	public void Skill_level_up_from_the_book_raises_the_units_skill()
	{
		InLobby(() =>
		{
			TooltipUnit tooltip = OpenBookUnitProfile();
			Press(eCmd.TU_ClickUnitSlot, UnitRow(tooltip.m_CpUIList_Unit, User.GetUnitAt, "Lire5"));
			CUnitInfo unit = UnitProfile.m_UnitInfo;
			int nLv = unit.data.aSkillLevel[0], nMoney = User.data.nMoney;
			Press(eCmd.UP_SkillLevelUp, 0);
			RunUntil(() => unit.data.aSkillLevel[0] == nLv + 1);
			Assert.True(User.data.nMoney < nMoney);
		});
	}

	// The unit profile's stat tab (from the book, the first Lire picked) shows its chain with Mari but leaves the user's
	// unit's effects as they were; it shows the same stats after the unit tooltip beside it is closed.
	[Fact]
	public void Profile_stat_tab_leaves_the_units_effects_and_shows_its_stats_without_the_tooltip()
	{
		InLobby(() =>
		{
			TooltipUnit tooltip = OpenBookUnitProfile();
			int nRow = UnitRow(tooltip.m_CpUIList_Unit, User.GetUnitAt, "Lire0");
			CUnitInfo unit = User.GetUnitAt(tooltip.m_CpUIList_Unit.GetDataIdx(nRow));
			CONT_EFFECT ad = unit.aContEffect[(int)eContEff.AD];
			Press(eCmd.UP_ClickUnitProfileTab, (int)CpUI_UnitProfile.eUIState.Skill);
			Press(eCmd.TU_ClickUnitSlot, nRow);
			Press(eCmd.UP_ClickUnitProfileTab, (int)CpUI_UnitProfile.eUIState.Ability);
			UILabel str = UnitProfile.m_CpUI_UnitProfile.m_Ability[0].ul_value;
			string strShown = str.text;
			Assert.NotEqual("0", strShown);
			Assert.Equal(ad.fAddValue, unit.aContEffect[(int)eContEff.AD].fAddValue);

			Press(eCmd.TU_CloseTooltipUnit);
			Press(eCmd.UP_ClickUnitProfileTab, (int)CpUI_UnitProfile.eUIState.Skill);
			Press(eCmd.UP_ClickUnitProfileTab, (int)CpUI_UnitProfile.eUIState.Ability);
			Assert.Equal(strShown, str.text);
		});
	}

	// Medals put into the unit tooltip's medal upgrade raise the unit's medal level through GradeData's levels.
	[Fact]
	public void Medal_upgrade_raises_the_units_medal()
	{
		InLobby(() =>
		{
			CUnitInfo unit = TooltipUnitAt(2);
			int nExp = unit.data.nMedalExp, nMoney = User.data.nMoney;
			Press(eCmd.TU_OpenMedalUpgrade);
			Frames(20);
			Press(eCmd.IIP_ClickItemSlot, 2);
			Press(eCmd.UU_SelectBox, 0);
			Press(eCmd.TU_SendMedalUpgrade);
			RunUntil(() => User.data.nMoney != nMoney);
			Assert.True(unit.data.nMedalExp > nExp);
			Assert.Equal(ServerFixture.Server.User.aUnit.Find(u => u.Serial == unit.data.Serial).wMedalLevel, unit.data.wMedalLevel);
		});
	}

	// A tap on the medal upgrade's first slot while it is still empty leaves it empty and the window open.
	[Fact]
	public void Medal_upgrade_slot_tapped_while_empty_stays_empty()
	{
		InLobby(() =>
		{
			TooltipUnitAt(2);
			Press(eCmd.TU_OpenMedalUpgrade);
			Frames(20);
			Press(eCmd.IU_ClickItemSlot, 0);
			Assert.Equal(0L, MedalUpgrade.m_aItem[0].Serial);
			Assert.True(CpUI_MedalUpgrade.IsShow());
		});
	}

	// Five more item slots bought from the bag, the box's confirm sending: the slots and the gems are the reply's, the
	// price the box showed taken; the next five, dearer than the gems left, are refused by the client's own box, nothing sent.
	[Fact]
	public void More_bag_slots_cost_the_gems_the_box_shows()
	{
		StandInUser alice = Alice();
		int nGemWas = alice.nGem;
		byte bySlotWas = alice.byItemSlotCnt;
		alice.nGem = 60;
		InLobby(() =>
		{
			Press(eCmd.OpenInven_Item, (int)InvenItem.eUISubState.Item);
			Frames(30);
			int nSlots = User.data.byItemSlotCnt;
			Press(eCmd.InvenItem_AddSlot);
			Assert.True(MsgBox.bShow);
			PressOn<MsgBox>(eCmd.ClickMsgBox, 0);
			RunUntil(() => User.data.nGem != 60);
			Assert.Equal(nSlots + 5, User.data.byItemSlotCnt);
			Assert.Equal(60 - (10 + 10 * ((nSlots - 30) / 5)), User.data.nGem);
			Assert.EndsWith("/ " + (nSlots + 5), InvenItem.m_CpUI_InvenItem.m_lbSlotCnt.text);

			int nSent = ServerFixture.Server.Received(MSGT.USER, (int)USER_MSG.ADD_ITEMSLOT_REQ_C_TO_S);
			Press(eCmd.InvenItem_AddSlot);
			Assert.True(MsgBox.bShow);
			Assert.DoesNotContain(MsgBox.Btn, b => b.cmd == eCmd.InvenItem_AddSlot);
			Press(eCmd.CloseMsgBox);
			Assert.Equal(nSent, ServerFixture.Server.Received(MSGT.USER, (int)USER_MSG.ADD_ITEMSLOT_REQ_C_TO_S));
		});
		alice.nGem = nGemWas;
		alice.byItemSlotCnt = bySlotWas;
	}

	// The AP potion used from its tooltip: the AP of its row (nFuncValue) is added and one potion leaves the stack.
	[Fact]
	public void Ap_potion_restores_its_ap_and_leaves_the_stack()
	{
		StandInUser alice = Alice();
		int nApWas = alice.nAp;
		alice.AddItem(ItemTbl.GetData("ApPotion0").wIdx, 1);
		InLobby(() =>
		{
			CItem potion = ClickItem("ApPotion0");
			int nAp = User.data.nAp, nCount = User.GetItemCnt("ApPotion0");
			PressOn<TooltipItem>(eCmd.TI_UseItem);
			RunUntil(() => User.data.nAp != nAp);
			Assert.Equal(nAp + ItemTbl.GetData("ApPotion0").nFuncValue, User.data.nAp);
			Assert.Equal(nCount - 1, User.GetItemCnt("ApPotion0"));
			Press(eCmd.CloseMsgBox);
		});
		alice.nAp = nApWas;
	}

	// The essence bag opened and its exchange button pressed: the essences to give shown.
	static void OpenEssenceExchange()
	{
		Press(eCmd.OpenInven_Item, (int)InvenItem.eUISubState.Essence);
		Frames(30);
		Press(eCmd.II_ChangeEssence);
		Frames(20);
	}

	// The essence exchange opened from the essence bag: three of an essence (given to the stand-in's user first) traded for
	// two of the first essence offered; the three leave, the two come, and the exchange shows its result.
	[Fact]
	public void Essence_exchange_trades_three_essences_for_two()
	{
		Alice().AddItem(ItemTbl.GetData("Essence05").wIdx, 3);
		InLobby(() =>
		{
			OpenEssenceExchange();
			Press(eCmd.II_ClickEssenceSlot, (int)eEssenceSlot.ElemSpell);
			Frames(20);
			Press(eCmd.II_ExEssenceSelect, 0);
			string strTo = CpUI_Exchange_Essence.m_ChageEssence.m_Tbl.code;
			int nFrom = User.GetEssenceCnt("Essence05"), nTo = User.GetEssenceCnt(strTo);
			Press(eCmd.II_ExEssenceChange);
			Press(eCmd.II_ExEssenceChangeCheck);
			RunUntil(() => User.GetEssenceCnt("Essence05") == nFrom - 3);
			Assert.Equal(nTo + 2, User.GetEssenceCnt(strTo));
			Assert.True(CpUI_Exchange_Essence.m_This.m_goResult.activeSelf);
			Press(eCmd.II_ExEssenceClose);
		});
	}

	// In the exchange an essence of an odd slot (the sword essence, made from the one beside it: its make code) is masked
	// and its click refused without a word: the exchange does not open.
	[Fact]
	public void Essence_exchange_refuses_an_odd_slot_essence()
	{
		Alice().AddItem(ItemTbl.GetData("Essence01").wIdx, 3);
		InLobby(() =>
		{
			OpenEssenceExchange();
			Assert.True(InvenItem.m_CpUI_InvenItem.m_aEssence[(int)eEssenceSlot.Sword].m_Mask.gameObject.activeSelf);
			Press(eCmd.II_ClickEssenceSlot, (int)eEssenceSlot.Sword);
			Frames(20);
			Assert.False(CpUI_Exchange_Essence.IsShow());
		});
	}
}
