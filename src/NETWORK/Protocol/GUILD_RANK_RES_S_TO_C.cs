/*
 * Declares the guild ranking reply: a result code, ten ranking entries, the caller's own entry and
 * a war state byte, all packed with no padding.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace NETWORK.Protocol
{
	#region GUILD_RANK_RES_S_TO_C
	[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	[Serializable]
	public struct GUILD_RANK_RES_S_TO_C
	{
		public int nResult;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public GUILD_RANK_DATA_S[] aRankData;
		public GUILD_RANK_DATA_S myRankData;
		public byte byGuildWarState;

		public GUILD_RANK_RES_S_TO_C(bool b)
		{
			this.nResult = 0;

			// Only myRankData goes through the bool constructor. The ten array elements keep their
			// default values.
			this.aRankData = new GUILD_RANK_DATA_S[10];
			this.myRankData = new GUILD_RANK_DATA_S(true);

			this.byGuildWarState = 0;
		}
	}
	#endregion
}
