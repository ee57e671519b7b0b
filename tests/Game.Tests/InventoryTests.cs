using System;
using NETWORK;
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

	// The item bag's sort wheel shows the bag's orders; the first press on one turns the wheel to it, the second (the wheel
	// come to rest) sorts the bag by it and closes the wheel.
	[Fact]
	public void Sort_wheel_sorts_the_bag_by_the_order_pressed_twice()
	{
		eSortItem was = InvenSort.m_Sort_Item;
		try
		{
			InLobby(() =>
			{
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
			});
		}
		finally
		{
			InvenSort.m_Sort_Item = was;	// the bag's order as the other tests find it
		}
	}
}
