/*
 * Declares the fixed-layout packets for guild war: requests for a battle room, the war result log
 * and an enemy check, plus server replies carrying log entries, a matched opponent's three parties
 * and one party's equipment. All structs are packed with no padding, and Unicode strings are
 * stored as fixed UTF-16 buffers. Each bool constructor fills every field and allocates every
 * embedded array at its SizeConst length, with elements built through their own bool constructors.
 * Requests take byDID from User.data at construction, and the war result request also reads its
 * guild names and time from Guild.m_Guild.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace NETWORK.Protocol
{
	#region GUILD_WAR_BATTLEROOM_REQ_C_TO_S
	[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	[Serializable]
	public struct GUILD_WAR_BATTLEROOM_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public byte byDID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szMyGuildName;
		/// <summary>
		/// Both guild names use the same 16-character buffer, so each keeps at most 15 characters
		/// after the terminator.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szWarGuildName;

		public GUILD_WAR_BATTLEROOM_REQ_C_TO_S(bool b)
		{
			this.c = new CLIENT_PACKET(true);
			this.byDID = User.data.byDID;
			this.szMyGuildName = string.Empty;
			this.szWarGuildName = string.Empty;
		}
	}
	#endregion

    #region GUILD_LOG_WAR_RESULT_REQ_C_TO_S
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    [Serializable]
    public struct GUILD_LOG_WAR_RESULT_REQ_C_TO_S
    {
        public CLIENT_PACKET c;
        public byte byDID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szGuildName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szWarGuildName;
        /// <summary>
        /// This is a 64-bit value taken from Guild.m_Guild.tWarAskTime.
        /// </summary>
        public long tWarTime;

        public GUILD_LOG_WAR_RESULT_REQ_C_TO_S(bool b)
        {
            this.c = new CLIENT_PACKET(true);
            this.byDID = User.data.byDID;
            // These three values are read once, when the struct is built. Later changes to
            // Guild.m_Guild do not reach a packet that already exists, so build it just before
            // sending.
            this.szGuildName = Guild.m_Guild.szName;
            this.szWarGuildName = Guild.m_Guild.szWarName;
            this.tWarTime = Guild.m_Guild.tWarAskTime;
        }
    }
    #endregion

    #region GUILD_LOG_WAR_RESULT_RES_S_TO_C
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    [Serializable]
    public struct GUILD_LOG_WAR_RESULT_RES_S_TO_C
    {
        public int nResult;
        /// <summary>
        /// Thirty GUILD_LOG_DATA_S entries are laid out back to back after nResult, and the array
        /// must keep that length.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
		public GUILD_LOG_DATA_S[] aLogData;

        public GUILD_LOG_WAR_RESULT_RES_S_TO_C(bool b)
        {
            this.nResult = 0;
            this.aLogData = new GUILD_LOG_DATA_S[30];
            for(int i = 0; i < 30; ++i)
            {
                this.aLogData[i] = new GUILD_LOG_DATA_S(true);
            }
        }
    }
    #endregion

    #region GUILD_WAR_MATCH_PARTY_RES_S_TO_C
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    [Serializable]
    public struct GUILD_WAR_MATCH_PARTY_RES_S_TO_C
    {
        public int nResult;
        /// <summary>
        /// Names in these replies use a 14-character buffer (28 bytes), not the 16 characters used
        /// for guild names.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
        public string szName;
        public ushort wUserLv;
        public byte byLeaderIdx_0;
        public byte byLeaderIdx_1;
        public byte byLeaderIdx_2;
        /// <summary>
        /// The three party arrays follow one another in declaration order, giving 18 UNIT_DATA_S
        /// records in a row, each block six long.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public UNIT_DATA_S[] aParty_0_Unit;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public UNIT_DATA_S[] aParty_1_Unit;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public UNIT_DATA_S[] aParty_2_Unit;

        public GUILD_WAR_MATCH_PARTY_RES_S_TO_C(bool b)
        {
            this.nResult = 0;
            this.aParty_0_Unit = new UNIT_DATA_S[6];
            for(int i = 0; i < 6; ++i)
            {
                this.aParty_0_Unit[i] = new UNIT_DATA_S(true);
            }

            this.aParty_1_Unit = new UNIT_DATA_S[6];
            for (int i = 0; i < 6; ++i)
            {
                this.aParty_1_Unit[i] = new UNIT_DATA_S(true);
            }

            this.aParty_2_Unit = new UNIT_DATA_S[6];
            for (int i = 0; i < 6; ++i)
            {
                this.aParty_2_Unit[i] = new UNIT_DATA_S(true);
            }

            // These fields are set after the arrays, but the wire layout follows declaration
            // order, not the order of assignment here.
            this.szName = string.Empty;
            this.byLeaderIdx_0 = 0;
            this.byLeaderIdx_1 = 0;
            this.byLeaderIdx_2 = 0;
            this.wUserLv = 0;
        }
    }
    #endregion

    #region GUILD_WAR_MATCH_ITEM_RES_S_TO_C
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    [Serializable]
    public struct GUILD_WAR_MATCH_ITEM_RES_S_TO_C
    {
        public int nResult;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
        public string szName;
        public byte byPartyIdx;
        /// <summary>
        /// Six UNIT_ITEM_DATA_S records follow byPartyIdx directly, since Pack = 1 inserts no
        /// alignment bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public UNIT_ITEM_DATA_S[] aEquip;

        public GUILD_WAR_MATCH_ITEM_RES_S_TO_C(bool b)
        {
            this.nResult = 0;
            this.szName = string.Empty;
            this.byPartyIdx = 0;
            this.aEquip = new UNIT_ITEM_DATA_S[6];
            for (int i = 0; i < 6; ++i)
            {
                this.aEquip[i] = new UNIT_ITEM_DATA_S(true);
            }
        }
    }
    #endregion

    #region GUILD_WAR_ENEMY_CHECK_REQ_C_TO_S
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    [Serializable]
    public struct GUILD_WAR_ENEMY_CHECK_REQ_C_TO_S
    {
        public CLIENT_PACKET c;
        public byte byDID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szGuildName;
        /// <summary>
        /// szTargetName has the same 14-character width as szName in the match replies, so it keeps
        /// at most 13 characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
        public string szTargetName;

        public GUILD_WAR_ENEMY_CHECK_REQ_C_TO_S(bool b)
        {
            this.c = new CLIENT_PACKET(true);
            this.byDID = User.data.byDID;
            this.szGuildName = string.Empty;
            this.szTargetName = string.Empty;
        }
    }
    #endregion


}
