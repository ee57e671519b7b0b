/*
 * Defines a packed server-to-client message. Its fields mirror the tail of MSG_REQ_C_TO_S without
 * the CLIENT_PACKET header.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace NETWORK.Protocol
{
	[Serializable]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct NOTICE_MSG_S_TO_C
	{
		public byte byRank;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szSendId;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
		public string szMsg;
		public byte byType;
		public ushort wIdx;
		
		/// <summary>
		/// Every field is zeroed or emptied so the struct is usable before any bytes are read into
		/// it.
		/// </summary>
		public NOTICE_MSG_S_TO_C(bool b)
		{
			this.byRank = 0;
			this.szSendId = string.Empty;
			this.szMsg = string.Empty;
			this.byType = 0;
			this.wIdx = 0;
		}
	}
}
