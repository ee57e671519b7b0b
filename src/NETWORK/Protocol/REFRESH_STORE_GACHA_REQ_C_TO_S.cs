/*
 * Defines a packed client-to-server request that carries five integer indexes after the usual
 * header and byDID.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace NETWORK.Protocol
{
	[Serializable]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct REFRESH_STORE_GACHA_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		/// <summary>
		/// This is marshaled as exactly 5 ints, 20 bytes inline. The constructor allocates an array
		/// of that length to match.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public int[] aIdx;
		
		public REFRESH_STORE_GACHA_REQ_C_TO_S(bool b)
		{
			this.c = new CLIENT_PACKET(true);
			this.byDID = User.data.byDID;
			this.aIdx = new int[5];
		}
	}
}
