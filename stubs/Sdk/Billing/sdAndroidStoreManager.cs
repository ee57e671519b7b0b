// Stands in for the Android store plugin's payment manager: the store answers every payment unpaid.
using UnityEngine;
using NETWORK;
using NETWORK.Protocol;

public class sdAndroidStoreManager : MonoBehaviour
{
	public enum ePayResult
	{
		None,
		Unpaid,		// 스토어가 결제되지 않았다고 답함
		Verified,	// 서버가 결제를 확인함
		Failed,		// 서버가 결제를 거절함
	}

	/// <summary>
	/// Asks the store for a paid purchase not yet handed to the server: it holds none.
	/// </summary>
	public class PurchaseChecker
	{
		public void run()
		{
		}
	}

	public static string m_signature = string.Empty;
	public static bool m_bPaying = false;
	public static ePayResult m_eLastResult = ePayResult.None;

	public PurchaseChecker checker = new PurchaseChecker();

	public void startPayment(string productId)
	{
		m_eLastResult = ePayResult.Unpaid;
		Debug.Log("sdAndroidStoreManager: " + productId + " is unpaid");
	}

	/// <summary>
	/// The server's verdict on a payment.
	/// </summary>
	public static void Recv_PAY_RES_S_TO_C(int nResult)
	{
		m_eLastResult = (NET_RESULT)nResult == NET_RESULT.RES_SUCCESS ? ePayResult.Verified : ePayResult.Failed;
	}

	/// <summary>
	/// The server is done with the payment, so another may start.
	/// </summary>
	public static void Recv_STORE_PAY_RELEASE_RES_S_TO_C()
	{
		m_bPaying = false;
	}
}
