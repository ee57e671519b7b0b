/*
 * Defines a packed client-to-server purchase request. The constructor fills it mostly from
 * User.PayData, and its receipt travels inline with two byte indexes. Pack = 1 with
 * CharSet.Unicode means every string takes twice its SizeConst in bytes.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace NETWORK.Protocol
{
	[Serializable]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct PAY_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szFriendName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szUserName;
		public int nCheckManualProcess;
		public int nMarketId;
		public int nPlatformId;
		public int nGameId;
		public int nPayMarketId;
		public int nProductType;
		public byte byIsTestPay;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
		public string szProductId;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
		public string szAppCode;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
		public string szTrackingCode;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
		public string szOptionResult;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 200)]
		public string szOrderId;
		public byte bySendIdx;
		public byte byEndIdx;
		/// <summary>
		/// 1001 UTF-16 chars occupy 2002 bytes of the packet and hold up to 1000 characters of
		/// receipt text.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1001)]
		public string szReceipt;
		
		/// <summary>
		/// Every field is first set to zero or empty, and then most are overwritten. bySendIdx,
		/// byEndIdx and szReceipt are not taken from PayData and stay at their defaults. byDID
		/// comes from User.data instead.
		/// </summary>
		public PAY_REQ_C_TO_S(bool b)
		{
			this.c = new CLIENT_PACKET(true);
			this.byDID = User.data.byDID;
			this.szFriendName = string.Empty;
			this.szUserName = string.Empty;
			this.nCheckManualProcess = 0;
			this.nMarketId = 0;
			this.nPlatformId = 0;
			this.nGameId = 0;
			this.nPayMarketId = 0;
			this.nProductType = 0;
			this.byIsTestPay = 0;
			this.szProductId = string.Empty;
			this.szAppCode = string.Empty;
			this.szTrackingCode = string.Empty;
			this.szOptionResult = string.Empty;
			this.szOrderId = string.Empty;
			this.bySendIdx = 0;
			this.byEndIdx = 0;
			this.szReceipt = string.Empty;
			// Strings longer than their SizeConst minus one are cut when marshaled. For example,
			// szOrderId keeps at most 199 characters.
			this.szFriendName = User.PayData.szFriendName;
			this.szUserName = User.PayData.szUserName;
			this.nCheckManualProcess = User.PayData.nCheckManualProcess;
			// nGameId and nPlatformId are fixed constants here, not copied from PayData, unlike
			// the market and product fields around them.
			this.nGameId = 36;
			this.nMarketId = User.PayData.nMarketId;
			this.nPlatformId = 1;
			this.nPayMarketId = User.PayData.nPayMarketId;
			this.nProductType = User.PayData.nProductType;
			this.byIsTestPay = User.PayData.byIsTestPay;
			this.szProductId = User.PayData.szProductId;
			this.szAppCode = User.PayData.szAppCode;
			this.szTrackingCode = User.PayData.szTrackingCode;
			this.szOptionResult = User.PayData.szOptionResult;
			this.szOrderId = User.PayData.szOrderId;
		}
	}
}
