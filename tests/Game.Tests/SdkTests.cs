using Xunit;

// The game keeps its state in statics, so these tests run in the one collection with the others.
[Collection("Game")]
public class SdkTests
{
	// A cash product bought through the store's own command goes to the Android store, which answers unpaid:
	// the purchase ends there with no receipt kept to send to the server, and the user's gems stay.
	[Fact]
	public void CashPurchase_StoreAnswersUnpaid_NothingSentNorGranted()
	{
		CStoreData data = new CStoreData();
		data.Code = "PaStore01";
		data.ProductID = "gem_pack_01";
		data.emoney = eMoneyType.Cash;
		Store.m_StoreData = data;
		User.PayData = new PAY_DATA(true);
		int nGemBefore = User.data.nGem;

		CpCmd.Cmd_UseStore(0);

		Assert.Equal(sdAndroidStoreManager.ePayResult.Unpaid, sdAndroidStoreManager.m_eLastResult);
		Assert.False(sdAndroidStoreManager.m_bPaying);
		Assert.Equal("gem_pack_01", User.PayData.szProductId);
		Assert.Equal(string.Empty, User.PayData.strReceipt);
		Assert.Equal(nGemBefore, User.data.nGem);
	}
}
