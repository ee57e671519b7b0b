using System;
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
		Server.User.nGem = 100;
		GameStart.InLobby(() =>
		{
			int nUnit = Server.User.aUnit.Count;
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
	}
}
