/*
 * Defines a packed client-to-server packet that carries a receipt string and two byte indexes.
 * These three fields match the last three fields of PAY_REQ_C_TO_S.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace NETWORK.Protocol
{
	[Serializable]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct RECEIPT_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public byte bySendIdx;
		public byte byEndIdx;
		/// <summary>
		/// This is 1001 UTF-16 chars, so 2002 bytes inline and up to 1000 characters of receipt.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1001)]
		public string szReceipt;
		
		public RECEIPT_REQ_C_TO_S(bool b)
		{
			this.c = new CLIENT_PACKET(true);
			this.byDID = User.data.byDID;
			this.bySendIdx = 0;
			this.byEndIdx = 0;
			this.szReceipt = string.Empty;
		}
	}
}
