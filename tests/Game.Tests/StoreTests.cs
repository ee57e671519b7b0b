using System;
using System.Linq;
using NETWORK;
using NETWORK.Protocol;
using Xunit;

// The store's gacha and refresh store, logged in to the server stand-in as a player does.
[Collection("Game")]
public class StoreTests
{
	static StandInServer Server { get { return ServerFixture.Server; } }

	// A hero summon, then the eleven summon of its second button: each takes its gems and brings the heroes the stand-in
	// drew into the user's units; with the gems spent, a summon is refused by the client's own check and never sent.
	[Fact]
	public void Gacha_rolls_bring_the_drawn_heroes_and_take_the_gems()
	{
		int nGemWas = Server.User.nGem, nUnit = -1;
		Server.User.nGem = 100;
		GameStart.InLobby(() =>
		{
			nUnit = Server.User.aUnit.Count;
			GameStart.Press(eCmd.OpenStore, (int)eStore.GHero);
			GameStart.Press(eCmd.SelectStore, 2, 0);
			GameStart.Press(eCmd.UseStore, 0);
			GameStart.RunUntil(() => User.data.nGem == 90);
			Assert.Equal(nUnit + 1, Server.User.aUnit.Count);
			Assert.NotNull(User.GetUnit(Store.m_UnitData.Serial));
			GameStart.Press(eCmd.CloseStoreReward);

			GameStart.Press(eCmd.SelectStore, 2, 2);
			GameStart.Press(eCmd.UseStore, 0);
			GameStart.RunUntil(() => User.data.nGem == 0);
			Assert.Equal(nUnit + 12, Server.User.aUnit.Count);
			foreach (UNIT_DATA_S unit in Server.User.aUnit.GetRange(nUnit, 12))
				Assert.Equal(unit.wIdx, User.GetUnit(unit.Serial).tbl.wIdx);

			Store.m_nGachaIdx = -1;
			GameStart.Press(eCmd.CloseStoreReward);
			int nSent = Server.Received(MSGT.STORE, 1);
			GameStart.Press(eCmd.SelectStore, 2, 0);
			Assert.True(MsgBox.bShow);
			Assert.DoesNotContain(MsgBox.Btn, b => b.cmd == eCmd.UseStore);	// the gems' box, no buy
			GameStart.Press(eCmd.CloseMsgBox);
			GameStart.Frames(30);
			Assert.Equal(nSent, Server.Received(MSGT.STORE, 1));
			GameStart.Press(eCmd.CloseStore);
		});
		UnitResMgr.ClearAll();	// the heroes' models cached from the bundles, which a later test's patch loads anew
		if (nUnit >= 0)
			Server.User.aUnit.RemoveRange(nUnit, Server.User.aUnit.Count - nUnit);	// the user's units and gems as the other tests find them
		Server.User.nGem = nGemWas;

	}

	// The refresh store draws its wares from its rows, with the stand-in's time to count down to the next refresh; a ware
	// bought costs its price, comes into the inventory and is sold once.
	[Fact]
	public void Refresh_store_shows_its_wares_to_the_next_refresh_and_sells_one_once()
	{
		Server.User.aRefreshStore[0] = new REFRESH_STORE_S();
		int nMoneyWas = Server.User.nMoney, nGemWas = Server.User.nGem, nHCoinWas = Server.User.nHCoin;
		GameStart.InLobby(() =>
		{
			GameStart.Press(eCmd.ToRefreshStore, 0);
			GameStart.RunUntil(() => CpUI_RefreshStore.m_This != null && RefreshStore.m_aStoreData[0].Count > 0);
			REFRESH_STORE_S tab = Server.User.aRefreshStore[0];
			Assert.Equal(tab.tTime, User.m_RefeshStore.refreshInfo[0].tTime);
			Assert.Equal(RefreshStoreTbl.GetData((ushort)tab.nIdx).strCode[0], RefreshStore.m_aStoreData[0][0].Code);
			GameStart.Frames(2);
			Assert.StartsWith("02:59:", CpUI_RefreshStore.m_This.m_ulRemainTime.text);

			CStoreData ware = RefreshStore.m_aStoreData[0][0];
			ushort wIdx = ItemTbl.GetData(ware.GachaCode).wIdx;
			int nMoney = Server.User.nMoney + Server.User.nGem + Server.User.nHCoin;
			int nHad = Server.User.aItem.FindAll(it => it.wIdx == wIdx).ConvertAll(it => it.nCount).Sum();
			GameStart.Press(eCmd.RE_Store_SelectSlot, 2);
			GameStart.Press(eCmd.UseStore, 0);
			GameStart.RunUntil(() => (User.m_RefeshStore.refreshInfo[0].info & 1) != 0 && MsgBox.bShow);
			Assert.Equal(nMoney - (int)ware.fCost, Server.User.nMoney + Server.User.nGem + Server.User.nHCoin);
			ITEM_DATA_S bought = Server.User.aItem.FindLast(it => it.wIdx == wIdx);
			Assert.Equal(nHad + (int)ware.fValue, Server.User.aItem.FindAll(it => it.wIdx == wIdx).ConvertAll(it => it.nCount).Sum());
			GameStart.RunUntil(() => User.GetItem(bought.Serial) != null && User.GetItem(bought.Serial).m_Data.nCount == bought.nCount);

			GameStart.Press(eCmd.CloseMsgBox);
			GameStart.Press(eCmd.RE_Store_SelectSlot, 2);
			Assert.False(MsgBox.bShow);
			RefreshStore.Show(false);
		});
		Server.User.nMoney = nMoneyWas;		// the user's balances as the other tests find them
		Server.User.nGem = nGemWas;
		Server.User.nHCoin = nHCoinWas;
	}
	// The quest screen's first level-up package (StoreData row 139): bought for its gems, its AP potions come and the screen
	// marks it bought, also after a new login; a second press is refused by the client's own check and never sent.
	[Fact]
	public void Level_up_package_is_bought_once()
	{
		int nGemWas = Server.User.nGem;
		Server.User.nGem = 100;
		Server.User.aLvUpPack[0] = 0;
		GameStart.InLobby(() =>
		{
			CStoreData pack = StoreTbl.GetData(139);
			int nPotions = User.GetItemCnt(pack.GachaCode);
			GameStart.Press(eCmd.QU_OpenQuest, (int)CpUI_Quest.eUIState.LvUpPack_0);
			GameStart.Press(eCmd.QU_BuyLvUpPackage);
			GameStart.RunUntil(() => User.data.byLvUpPack_0 == 1 && MsgBox.bShow && User.data.nGem == 100 - (int)pack.fCost);
			GameStart.RunUntil(() => User.GetItemCnt(pack.GachaCode) == nPotions + (int)pack.fValue);
			GameStart.Press(eCmd.CloseMsgBox);
			int nSent = Server.Received(MSGT.STORE, 1);
			GameStart.Press(eCmd.QU_BuyLvUpPackage);
			GameStart.Frames(30);
			Assert.Equal(nSent, Server.Received(MSGT.STORE, 1));
			GameStart.Press(eCmd.QU_CloseQuest);
		});
		GameStart.InLobby(() => Assert.Equal(1, User.data.byLvUpPack_0));
		Server.User.nGem = nGemWas;		// the user's gems as the other tests find them
	}

	// The store's friend list (rows of a [Serializable] class) stands its rows under the list: the first shows Bob, and
	// picking it opens the gift's confirm for him.
	[Fact]
	public void Store_friend_list_row_picked_opens_the_gift_confirm()
	{
		GameStart.InLobby(() =>
		{
			GameStart.Press(eCmd.OpenStore, (int)eStore.RandBox);
			GameStart.Press(eCmd.OpenStoreFriendList, 1);
			GameStart.RunUntil(() => CpUI_Store_FriendList.IsShow());
			Assert.Equal(new[] { "Bob" }, Store.m_CpUI_Store_FriendList.m_aUnit.Where(u => u.m_goParentObj.activeSelf).Select(u => u.m_ulName.text));
			GameStart.Press(eCmd.SelectFriendFromFriendList, 2);
			Assert.Equal(string.Format(KW.Get("STR_MESSAGE_27_33"), "Bob"), LoginTests.MsgBoxText());
			Assert.Equal(eCmd.GI_SendGift, MsgBox.Btn[(int)MsgBox.eButton.Left].cmd);
			GameStart.Press(eCmd.CloseMsgBox);
			GameStart.Press(eCmd.CloseStore);
		});
	}

	// A cleared hall room's reward: its stage's gold, paid once (a second claim pays nothing); the summon level's reset, from
	// its box, takes the 100 gems the box quotes and puts the level back to 1.
	[Fact]
	public void Hall_room_reward_is_paid_once_and_the_summon_level_reset_takes_its_gems()
	{
		int nGemWas = Server.User.nGem, nMoneyWas = Server.User.nMoney;
		Server.User.nGem = 100;
		Server.User.wHeroStoneLevel = 3;
		Server.User.aRoomPaid.Clear();
		GameStart.InLobby(() =>
		{
			GameStart.RunUntil(() => User.BattleRoomList.Count == Server.User.aRoom.Count);	// the login's list
			GameStart.Press(eCmd.BR_OpenBattleRecord);
			GameStart.RunUntil(() => CpUI_HallOfHeroes.IsShow() && User.BattleRoomList.Count == Server.User.aRoom.Count);
			int i = User.BattleRoomList.FindIndex(r => r.m_BattleRoomData.byState == BATTLE_ROOM_STATE.CLEARED);
			int nGold = StageTbl.GetData(User.BattleRoomList[i].m_BattleRoomData.wStageIdx).nRewardMoney, nMoney = User.data.nMoney;
			GameStart.Press(eCmd.BR_Reward, i + 2);		// its row (the list's first is row 2)
			GameStart.RunUntil(() => User.data.nMoney == nMoney + nGold);
			int nSent = Server.Received(MSGT.BATTLE, (int)TYPE.BATTLE_RECORD_REWARD_REQ_C_TO_S);
			GameStart.Press(eCmd.BR_Reward, i + 2);
			GameStart.RunUntil(() => Server.Received(MSGT.BATTLE, (int)TYPE.BATTLE_RECORD_REWARD_REQ_C_TO_S) == nSent + 1);
			GameStart.Frames(30);
			Assert.Equal(nMoney + nGold, User.data.nMoney);

			GameStart.Press(eCmd.BR_OpenSummonInfo);
			GameStart.Press(eCmd.BR_ShowResetSummonLevel);
			Assert.Equal(eCmd.BR_ResetSummonLevel, MsgBox.Btn[(int)MsgBox.eButton.Left].cmd);
			CpCmd.ProcessCmd(eCmd.ClickMsgBox, new int[5], "Default", UnityEngine.Object.FindObjectsOfType<MsgBox>().Last(), true);
			GameStart.RunUntil(() => User.data.wHeroStoneLevel == 1 && User.data.nGem == 0);
		});
		Server.User.nGem = nGemWas;
		Server.User.nMoney = nMoneyWas;
	}
}
