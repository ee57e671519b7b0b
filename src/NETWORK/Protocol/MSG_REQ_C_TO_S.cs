/*
 * Defines a packed client-to-server chat message. The constructor stamps it with the sender's
 * current chat channel, arena rank class and ID. Its fields from byRank onward match the layout of
 * NOTICE_MSG_S_TO_C.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace NETWORK.Protocol
{
	[Serializable]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct MSG_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public long nGuildChannel;
		public ushort wChannel;
		public byte byRank;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szSendId;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
		public string szMsg;
		public byte byType;
		public ushort wIdx;
		
		public MSG_REQ_C_TO_S(bool b)
		{
			this.c = new CLIENT_PACKET(true);
			this.wChannel = User.wChatChannel;
			// The guild channel starts at zero; only wChannel is taken from the user's state.
			this.nGuildChannel = 0L;
			// The rank sent is not the raw ranking but the arena class that
			// BattleArena.GetArenaClass derives from it, narrowed to a byte.
			this.byRank = (byte)BattleArena.GetArenaClass(User.BattleArenaData.nRanking);
			this.szSendId = User.ID;
			this.szMsg = string.Empty;
			this.byType = 0;
			this.wIdx = 0;
		}
	}
}
