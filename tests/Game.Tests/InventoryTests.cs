using System;
using System.Linq;
using NETWORK;
using NETWORK.Protocol;
using UnityEngine;
using Xunit;
using static GameStart;

// The inventory jobs from the lobby, as the Player does them: logged in, buttons pressed as CpCmd commands, frames run.
[Collection("Game")]
public class InventoryTests
{
	[Fact]
	public void Soul_scroll_opens_from_the_lobby()
	{
		InLobby(() =>
		{
			Press(eCmd.SS_OpenSoulScroll);
			Assert.Equal(eUI.SoulScroll, UIMgr.CurUIState);
			Assert.True(SoulScroll.IsShow());
		});
	}

	// In the item inventory's dismantle mode: the item picked, the button and its confirmation pressed; the server's
	// answer takes the item out of the inventory and pays and shows the dismantle reward (its row's iron ores).
	[Fact]
	public void Dismantled_item_leaves_the_inventory_and_the_reward_shows()
	{
		InLobby(() =>
		{
			long serial = 2001;		// the stand-in user's first item
			GameStart.RunUntil(() => User.GetItem(serial, eFromType.Inven) != null);
			Press(eCmd.OpenInven_Item, (int)InvenItem.eUISubState.Dismantle_Item);
			for (int i = 0; i < 30; ++i)
				Engine.Frame();
			for (int i = 0; i < 10 && InvenItem.m_SelectList_Item.Count == 0; ++i)
			{
				if (InvenItem.m_CpUI_InvenItem.m_CpUIList_Item.GetDataIdx(i) >= 0 && InvenItem.m_CpUI_InvenItem.m_CpUIList_Item.GetDataIdx(i) < User.Item.Count
					&& User.Item[InvenItem.m_CpUI_InvenItem.m_CpUIList_Item.GetDataIdx(i)].m_Data.Serial == serial)
					Press(eCmd.ClickItemSlot, i);
			}
			Assert.Single(InvenItem.m_SelectList_Item);
			int nIron = User.GetItemCnt("Iron0");
			Press(eCmd.II_DismantleItem);
			Assert.True(MsgBox.bShow);
			Press(eCmd.II_DismantleItem);
			GameStart.RunUntil(() => CpUI_Reward_ExtractUnit.m_This != null);
			Assert.Null(User.GetItem(serial, eFromType.Inven));
			Assert.Equal(nIron + 2, User.GetItemCnt("Iron0"));
			Assert.True(CpUI_Reward_ExtractUnit.m_nRewardCnt >= 1);
		});
	}

	// The stand-in user's items of that code topped up to nAtLeast (after a first login, which loads the tables and fills its
	// bags), before the login that shows them.
	static void AtLeast(string code, int nAtLeast)
	{
		if (ItemTbl.GetData(code) == null)
			ToLobby();
		StandInUser user = ServerFixture.Server.User;
		ushort wIdx = ItemTbl.GetData(code).wIdx;
		int nHave = 0;
		user.aItem.FindAll(it => it.wIdx == wIdx).ForEach(it => nHave += it.nCount);
		if (nHave < nAtLeast)
			user.AddItem(wIdx, nAtLeast - nHave);
	}

	// The pieces bag's row showing the pieces of that code, pressed.
	static void ClickPiece(string code)
	{
		Press(eCmd.II_ClickPieceSlot, InventoryJobTests.Row(InvenItem.m_CpUI_InvenItem.m_CpUIList_Piece, User.Piece, code));
		Frames(20);
	}

	// Too few of Lire's pieces (10 make her): the client refuses, nothing is sent. Five of Mari's pieces make a Mari: the
	// pieces are gone, and she is in the hero list.
	[Fact]
	public void Hero_is_made_from_its_pieces()
	{
		StandInServer server = ServerFixture.Server;
		AtLeast("Piece1", 5);
		InLobby(() =>
		{
			Press(eCmd.OpenInven_Item, (int)InvenItem.eUISubState.Piece);
			Frames(30);
			int nSent = server.Received(MSGT.USER, (int)USER.MAKE_PIECE_REQ);
			ClickPiece("Piece0");
			Press(eCmd.TI_MakePiece);
			Assert.Equal(KW.Get("STR_PIECE_04"), LoginTests.MsgBoxText());
			Press(eCmd.CloseMsgBox);

			int nPieces = User.GetPieceCnt("Piece1"), nMari = User.GetUnitCnt(UnitTbl.GetData("Mari0"));
			ClickPiece("Piece1");
			Press(eCmd.TI_MakePiece);
			RunUntil(() => User.GetUnitCnt(UnitTbl.GetData("Mari0")) == nMari + 1);
			Assert.Equal(nPieces - 5, User.GetPieceCnt("Piece1"));
			Assert.Equal(nSent + 1, server.Received(MSGT.USER, (int)USER.MAKE_PIECE_REQ));
		});
	}

	// The soul scroll's second slot starts locked; unlocked for its 125 gems, a guard stone (its kind's slot) equipped in it:
	// after a new login the slot is open and holds the stone.
	[Fact]
	public void Soul_stone_equipped_in_an_unlocked_slot_is_kept()
	{
		StandInServer server = ServerFixture.Server;
		server.User.nGem = Math.Max(server.User.nGem, 125);
		AtLeast("SoulStone1", 1);
		long serial = server.User.aItem.Find(it => it.wIdx == ItemTbl.GetData("SoulStone1").wIdx).Serial;
		InLobby(() =>
		{
			Press(eCmd.SS_OpenSoulScroll);
			Frames(20);
			Assert.Equal(1, User.aSoulScroll[0].m_Data.aLock[1]);
			int nGem = User.data.nGem;
			Press(eCmd.TU_ClickSoulStoneEquipSlot, 1);
			InventoryJobTests.PressOn<MsgBox>(eCmd.ClickMsgBox, 0);
			RunUntil(() => server.User.aSoulLock[0, 1] == 0);
			Assert.Equal(nGem - 125, User.data.nGem);

			Press(eCmd.TU_ClickSoulStoneEquipSlot, 1);
			Frames(20);
			Press(eCmd.IIP_ClickItemSlot, 2);
			Frames(20);
			InventoryJobTests.PressOn<TooltipItem>(eCmd.TI_EquipSoulStone);
			RunUntil(() => server.User.aSoulEquip[0, 1] == serial);
		});
		InLobby(() =>
		{
			Frames(30);
			Assert.Equal(0, User.aSoulScroll[0].m_Data.aLock[1]);
			Assert.Equal(serial, User.aSoulScroll[0].m_aEquip[1].m_Data.Serial);
		});
		server.User.aSoulLock[0, 1] = 1;		// as the other tests find it
		server.User.aSoulEquip[0, 1] = 0;
	}

	// The sword's second card slot starts locked and opens for 10 gems; the card list's first card, equipped from its
	// (right-hand) tooltip, is in the sword's slot after a new login, and out again for its cost.
	[Fact]
	public void Card_goes_into_the_gear_and_back()
	{
		StandInServer server = ServerFixture.Server;
		server.User.nGem = Math.Max(server.User.nGem, 10);
		long serial = 0, card = 0;
		InLobby(() =>
		{
			serial = InventoryJobTests.ClickItem("Sword1").m_Data.Serial;
			Assert.Equal(1, User.GetItem(serial).m_Data.bLock[1]);
			int nGem = User.data.nGem;
			InventoryJobTests.PressOn<TooltipItem>(eCmd.TI_UnlockCardSlot, 1);
			InventoryJobTests.PressOn<MsgBox>(eCmd.ClickMsgBox, 0);
			RunUntil(() => User.GetItem(serial).m_Data.bLock[1] == 0);
			Assert.Equal(nGem - 10, User.data.nGem);

			InventoryJobTests.PressOn<TooltipItem>(eCmd.TI_UnlockCardSlot, 0);
			Frames(20);
			Press(eCmd.ICP_ClickCardSlot, 2);
			Frames(20);
			TooltipItem right = Array.Find(UnityEngine.Object.FindObjectsOfType<TooltipItem>(), t => t.m_eSide == eTTSide.Right);
			card = TooltipItem.aCard[(int)eTTSide.Right].m_Data.Serial;
			CpCmd.ProcessCmd(eCmd.TI_EquipItem, new int[5], "Default", right, true);
			RunUntil(() => User.GetItem(serial).m_Data.CardSerial[0] == card);
		});
		InLobby(() =>
		{
			Assert.Equal(card, User.GetItem(serial).m_aCard[0].m_Data.Serial);
			Assert.Null(User.GetCard(card));
			InventoryJobTests.ClickItem("Sword1");
			int nMoney = User.data.nMoney;
			InventoryJobTests.PressOn<TooltipItem>(eCmd.TI_UnEquipCard, 0);
			InventoryJobTests.PressOn<MsgBox>(eCmd.ClickMsgBox, 0);
			RunUntil(() => User.GetItem(serial).m_Data.CardSerial[0] == 0);
			Assert.Equal(nMoney - CCard.CalcUnEquipCardCost(ItemTbl.GetData(User.GetCard(card).m_Data.wIdx).nGrade), User.data.nMoney);
		});
	}

	// The jewel's choices listed from its tooltip's use: a row past them (none shown) is refused, the jewel kept; the
	// upgrade stones picked are paid into their stack and the jewel is gone.
	[Fact]
	public void Select_box_pays_the_chosen_reward()
	{
		StandInServer server = ServerFixture.Server;
		AtLeast("Jewel0", 1);
		InLobby(() =>
		{
			long serial = InventoryJobTests.ClickItem("Jewel0").m_Data.Serial;
			int nStones = User.GetItemCnt("UpStone0"), nSent = server.Received(MSGT.USER, USER_PROTOCOL.ITEM_USE_SELECTMBOX_REQ);
			InventoryJobTests.PressOn<TooltipItem>(eCmd.TI_UseItem);
			Assert.True(CpUI_SelectGacha.IsShow());
			Press(eCmd.SelectGacha, 5);
			Press(eCmd.SelectGachaRequest);
			RunUntil(() => server.Received(MSGT.USER, USER_PROTOCOL.ITEM_USE_SELECTMBOX_REQ) == nSent + 1);
			Frames(30);
			Assert.Equal(nStones, User.GetItemCnt("UpStone0"));
			Assert.Equal(1, User.GetItem(serial).m_Data.nCount);

			InventoryJobTests.ClickItem("Jewel0");
			InventoryJobTests.PressOn<TooltipItem>(eCmd.TI_UseItem);
			Press(eCmd.SelectGacha, 2);
			Press(eCmd.SelectGachaRequest);
			RunUntil(() => User.GetItemCnt("UpStone0") == nStones + 5);
			Assert.False(User.GetItem(serial) != null && User.GetItem(serial).IsValid());
		});
	}

	// The jewel's first reward picked and tapped again (unpicked), then the choose button: nothing is paid, the jewel is
	// kept; the list opened anew and the button pressed with no pick: again nothing.
	[Fact]
	public void Select_box_pays_nothing_unpicked()
	{
		StandInServer server = ServerFixture.Server;
		AtLeast("Jewel0", 1);
		InLobby(() =>
		{
			int nStones = User.GetItemCnt("UpStone0"), nJewels = User.GetItemCnt("Jewel0");
			for (int nPress = 2; nPress >= 0; nPress -= 2)
			{
				int nSent = server.Received(MSGT.USER, USER_PROTOCOL.ITEM_USE_SELECTMBOX_REQ);
				InventoryJobTests.ClickItem("Jewel0");
				InventoryJobTests.PressOn<TooltipItem>(eCmd.TI_UseItem);
				for (int i = 0; i < nPress; ++i)
					Press(eCmd.SelectGacha, 2);
				Press(eCmd.SelectGachaRequest);
				RunUntil(() => server.Received(MSGT.USER, USER_PROTOCOL.ITEM_USE_SELECTMBOX_REQ) == nSent + 1);
				Frames(30);
				Assert.Equal(nStones, User.GetItemCnt("UpStone0"));
				Assert.Equal(nJewels, User.GetItemCnt("Jewel0"));
			}
		});
	}

	// A stack of five medals picked for the medal upgrade, three typed in the count box: three go into the upgrade's slot,
	// two stay in the stack.
	[Fact]
	public void Typed_count_takes_that_many_of_a_stack()
	{
		InLobby(() => { });
		var aItem = ServerFixture.Server.User.aItem;
		for (int i = 0; i < aItem.Count; ++i)
		{
			var item = aItem[i];
			item.nCount = ItemTbl.GetData(item.wIdx).itemType == eItemType.Medal ? 5 : item.nCount;
			aItem[i] = item;		// each medal a stack of five at the next login
		}
		InLobby(() =>
		{
			InventoryJobTests.TooltipUnitAt(2);
			Press(eCmd.TU_OpenMedalUpgrade);
			Frames(20);
			Press(eCmd.IIP_ClickItemSlot, 2);
			Type("m_upInput", "3");
			Frames(5);
			Press(eCmd.UU_SelectBox, 0);
			Assert.Equal(3, MedalUpgrade.m_aItem[0].nCnt);
			Assert.Equal(2, User.GetMedal(MedalUpgrade.m_aItem[0].Serial).m_Data.nCount);
		});
	}

	// The medal upgrade's count box cleared and OK pressed: nothing is picked, as with a count of 0.
	[Fact]
	public void Cleared_count_picks_nothing()
	{
		InLobby(() =>
		{
			InventoryJobTests.TooltipUnitAt(2);
			Press(eCmd.TU_OpenMedalUpgrade);
			Frames(20);
			Press(eCmd.IIP_ClickItemSlot, 2);
			Type("m_upInput", "");
			Frames(5);
			int nPicked = MedalUpgrade.m_aItem.Sum(m => m.nCnt);
			Press(eCmd.UU_SelectBox, 0);
			Assert.Equal(nPicked, MedalUpgrade.m_aItem.Sum(m => m.nCnt));
		});
	}

	// The item upgrade opened on the knight's sword; the sword then leaves the bag: the screen's refresh shows no item
	// (no name, no type).
	[Fact]
	public void Upgrade_screen_refreshes_after_its_item_leaves_the_bag()
	{
		InLobby(() =>
		{
			CItem sword = InventoryJobTests.ClickItem("Sword1");
			InventoryJobTests.PressOn<TooltipItem>(eCmd.TI_ItemUpgrade);
			CpUI_ItemUpgrade ui = UnityEngine.Object.FindObjectOfType<CpUI_ItemUpgrade>();
			Assert.NotEqual(string.Empty, ui.m_ulName.text);
			User.RemoveItem(sword, 1);
			Press(eCmd.IU_InitUI);
			Assert.Equal(string.Empty, ui.m_ulName.text);
			Assert.False(ui.m_usItemType.gameObject.activeSelf);
			ItemUpgrade.Show(false);
		});
	}

	// The item bag's sort wheel shows the bag's orders; the first press on one turns the wheel to it, the second (the wheel
	// come to rest) sorts the bag by it and closes the wheel.
	[Fact]
	public void Sort_wheel_sorts_the_bag_by_the_order_pressed_twice()
	{
		eSortItem was = InvenSort.m_Sort_Item;
		eHighLow wasHighLow = InvenSort.m_Sort_Item_HighLow;
		try
		{
			InLobby(() =>
			{
				InvenSort.m_Sort_Item_HighLow = eHighLow.High;
				Press(eCmd.OpenInven_Item, 0);
				Frames(30);
				Press(eCmd.ToggleInvenSort, (int)eInven.eItem);
				UILabel label = GameObject.Find("InvenSort(Clone)").transform.Find("panel_clipping/scale").GetChild((int)eSortItem.Type).Find("label").GetComponent<UILabel>();
				Assert.Equal(KW.Get("STR_ARRAY_TYPE"), label.text);
				Press(eCmd.ClickSortMenu, (int)eSortItem.Count);
				Frames(100);
				Assert.Equal(was, InvenSort.m_Sort_Item);
				Press(eCmd.ClickSortMenu, (int)eSortItem.Count);
				Assert.False(InvenSort.bShow);
				Assert.Equal(eSortItem.Count, InvenSort.m_Sort_Item);
				System.Collections.Generic.List<CItem> bag = User.Item.FindAll(it => it.IsValid());
				for (int i = 0; i + 1 < bag.Count; ++i)
					Assert.True(InvenSort.Sort_Item_Count_High(bag[i], bag[i + 1]) < 0, "bag rows " + i + " and " + (i + 1) + " out of order");
				Assert.True(bag[0].m_Data.nCount > bag[bag.Count - 1].m_Data.nCount, "high: the biggest count first");
			});
		}
		finally
		{
			InvenSort.m_Sort_Item = was;	// the bag's order as the other tests find it
			InvenSort.m_Sort_Item_HighLow = wasHighLow;
		}
	}
}
