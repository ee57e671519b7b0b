/*
 * Defines a packed client-to-server request that names a store entry, a time type and two refresh
 * indexes. The constructor zeroes these and fills only the header and byDID.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace NETWORK.Protocol
{
	[Serializable]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct USE_STORE_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		public ushort wStoreIdx;
		public int nTimeType;
		public int nRefreshStoreTabIdx;
		public int nRefreshStoreItemIdx;
		
		/// <summary>
		/// The bool argument is unused; the constructor exists so that CLIENT_PACKET is initialised
		/// and byDID is read from User.data.
		/// </summary>
		public USE_STORE_REQ_C_TO_S(bool bAlloc)
		{
			this.c = new CLIENT_PACKET(true);
			this.byDID = User.data.byDID;
			this.wStoreIdx = 0;
			this.nTimeType = 0;
			this.nRefreshStoreTabIdx = 0;
			this.nRefreshStoreItemIdx = 0;
		}
	}
}
