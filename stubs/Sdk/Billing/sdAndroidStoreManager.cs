// Stands in for the Android store plugin's payment manager: the store answers every payment unpaid, unless a test's own call has put a paid purchase in it.
using System;
using UnityEngine;
using NETWORK;
using NETWORK.Protocol;

public class sdAndroidStoreManager : MonoBehaviour
{
	public enum ePayResult
	{
		None,
		Unpaid,		// 스토어가 결제되지 않았다고 답함
		Sent,		// 결제된 영수증을 서버에 보냄
		Verified,	// 서버가 결제를 확인함
		Failed,		// 서버가 결제를 거절함
	}

	/// <summary>
	/// A purchase the store reports as paid: its product, order, receipt and signature.
	/// </summary>
	public class Purchase
	{
		public string productId = string.Empty;
		public string orderId = string.Empty;
		public string receipt = string.Empty;
		public string signature = string.Empty;
	}

	/// <summary>
	/// Asks the store for a paid purchase not yet handed to the server, and hands it over.
	/// </summary>
	public class PurchaseChecker
	{
		public void run()
		{
			Purchase p = AskStore(null);
			if (p != null && !m_bPaying)
			{
				SendPay(p);
			}
		}
	}

	/// <summary>
	/// The paid purchase the store holds. Null (unpaid) unless a test's own call sets it.
	/// </summary>
	public static Purchase m_TestPaidPurchase = null;

	public static string m_signature = string.Empty;
	public static bool m_bPaying = false;
	public static ePayResult m_eLastResult = ePayResult.None;

	public PurchaseChecker checker = new PurchaseChecker();

	// The store's answer: the held paid purchase of that product (any product for null), else unpaid.
	static Purchase AskStore(string productId)
	{
		Purchase p = m_TestPaidPurchase;
		if (p == null) return null;
		if (productId != null && p.productId != productId) return null;
		return p;
	}

	public void startPayment(string productId)
	{
		Purchase p = AskStore(productId);
		if (p == null)
		{
			m_eLastResult = ePayResult.Unpaid;
			Debug.Log("sdAndroidStoreManager: " + productId + " is unpaid");
			return;
		}
		SendPay(p);
	}

	/// <summary>
	/// Sends the paid purchase to the game server with the first 1000 characters of its receipt; the server asks for the rest
	/// piece by piece (Net_ReceiptRes), the last piece being the signature.
	/// </summary>
	static void SendPay(Purchase p)
	{
		User.PayData.szProductId = p.productId;
		User.PayData.szOrderId = p.orderId;
		User.PayData.strReceipt = p.receipt;
		m_signature = p.signature;

		PAY_REQ_C_TO_S send = new PAY_REQ_C_TO_S(true);
		send.bySendIdx = 0;
		send.byEndIdx = (byte)(User.PayData.strReceipt.Length / 1000f + 1);
		send.szReceipt = User.PayData.strReceipt.Substring(0, Math.Min(1000, User.PayData.strReceipt.Length));

		m_bPaying = true;
		m_eLastResult = ePayResult.Sent;
		Net.Send(LINE.GAME, MSGT.STORE, 5, send);
	}

	/// <summary>
	/// The server's verdict on the payment. A verified purchase is used up in the store.
	/// </summary>
	public static void Recv_PAY_RES_S_TO_C(int nResult)
	{
		if ((NET_RESULT)nResult == NET_RESULT.RES_SUCCESS)
		{
			m_eLastResult = ePayResult.Verified;
			m_TestPaidPurchase = null;
		}
		else
		{
			m_eLastResult = ePayResult.Failed;
		}
	}

	/// <summary>
	/// The server is done with the payment, so another may start.
	/// </summary>
	public static void Recv_STORE_PAY_RELEASE_RES_S_TO_C()
	{
		m_bPaying = false;
	}
}
