/*
 * Defines a fixed-layout client-to-server packet that carries a type, a short code string and an
 * integer value. Fields are packed with no padding, in declaration order.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace NETWORK.Protocol
{
	[Serializable]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct CHEAT_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public int nType;
		/// <summary>
		/// Marshaled inline as 10 UTF-16 chars, including the terminator, so at most 9 characters
		/// of code go out.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
		public string code;
		public int nValue;

		/// <summary>
		/// The bool argument is not read; it only gives the struct a constructor that fills the
		/// header and takes byDID from User.data.
		/// </summary>
		public CHEAT_REQ_C_TO_S(bool bAlloc)
		{
			this.c = new CLIENT_PACKET(true);
			this.byDID = User.data.byDID;
			this.nType = 0;
			this.code = string.Empty;
			this.nValue = 0;
		}
	}
}
