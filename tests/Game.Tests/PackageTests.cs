using NETWORK.Protocol;
using Xunit;

// The package offer, logged in to the server stand-in as a player does.
[Collection("Game")]
public class PackageTests
{
	static StandInServer Server { get { return ServerFixture.Server; } }

	// With Stage1005 cleared the store's opening queues the special offer, which opens over the store with its three rows;
	// a row's buy is a cash payment, answered unpaid (nothing granted), and the offer closes by its own box, its state sent.
	[Fact]
	public void Package_offer_opens_in_the_store_a_buy_is_unpaid_and_it_closes()
	{
		// the user as at a fresh start: its offer not yet shown (an earlier test's store may have shown and closed it) and
		// none queued (other tests' stage clears queue offers, a second each to show)
		GameStart.InLobby(() => Package.m_PackageQueue.Clear());
		Server.User.aStorePackage = new STORE_PACKAGE_S[3];
		GameStart.InLobby(() =>
		{
			int nGem = User.data.nGem, nSent = Server.Received(MSGT.USER, 153);
			sdAndroidStoreManager.m_eLastResult = sdAndroidStoreManager.ePayResult.None;
			GameStart.Press(eCmd.OpenStore, (int)eStore.Potion, 0);
			GameStart.RunUntil(() => CpUI_Package.IsShow());
			Assert.Equal("PaStore09", Store.m_StoreData.Code);

			GameStart.Press(eCmd.UseStore, 1);			// the second row, PaStore10
			Assert.Equal(sdAndroidStoreManager.ePayResult.Unpaid, sdAndroidStoreManager.m_eLastResult);
			Assert.Equal(StoreTbl.GetData("PaStore10").ProductID, User.PayData.szProductId);
			GameStart.Frames(30);
			Assert.Equal(nGem, User.data.nGem);
			Assert.True(CpUI_Package.IsShow());

			GameStart.Press(eCmd.ClosePackage);
			Assert.True(CpUI_Package.IsShow() && MsgBox.bShow);
			GameStart.Press(eCmd.ClosePackage);			// the close box's confirmation
			GameStart.RunUntil(() => !CpUI_Package.IsShow() && Server.Received(MSGT.USER, 153) > nSent);
			GameStart.Press(eCmd.CloseMsgBox);
			GameStart.Press(eCmd.CloseStore);
		});
	}
}
