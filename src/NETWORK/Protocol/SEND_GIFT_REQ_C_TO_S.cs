/*
 * Defines a packed client-to-server request that names a friend, a store index and a count. Only
 * the header and byDID are filled by the constructor.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace NETWORK.Protocol
{
	[Serializable]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct SEND_GIFT_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		/// <summary>
		/// This is 14 UTF-16 chars inline, so a friend name longer than 13 characters is truncated.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szFriendName;
		public ushort wStoreIdx;
		public int nCount;
		
		public SEND_GIFT_REQ_C_TO_S(bool bAlloc)
		{
			this.c = new CLIENT_PACKET(true);
			this.byDID = User.data.byDID;
			this.szFriendName = string.Empty;
			this.wStoreIdx = 0;
			this.nCount = 0;
		}
	}
}
