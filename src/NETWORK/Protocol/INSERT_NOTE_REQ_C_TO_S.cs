/*
 * Defines a packed client-to-server request that carries a friend name, a short message and a type
 * byte.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace NETWORK.Protocol
{
	[Serializable]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct INSERT_NOTE_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		/// <summary>
		/// This is an inline buffer of 14 UTF-16 chars, so names longer than 13 characters are cut
		/// to leave room for the terminator.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szFriendName;
		/// <summary>
		/// This is 31 chars inline, so 30 characters of message text at most.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
		public string szMsg;
		public byte byType;

		public INSERT_NOTE_REQ_C_TO_S(bool bAlloc)
		{
			this.c = new CLIENT_PACKET(true);
			this.byDID = User.data.byDID;
			this.szFriendName = string.Empty;
			this.szMsg = string.Empty;
			this.byType = 0;
		}
	}
}
