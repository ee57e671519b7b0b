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
}
