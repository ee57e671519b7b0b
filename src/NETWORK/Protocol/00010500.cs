/*
 * Declares fixed-layout packets for raising a guild skill and a guild level: two client requests
 * and the server reply to the skill request. Each struct uses sequential layout with Pack = 1 and
 * Unicode strings, so its bytes follow field declaration order with no padding. The bool
 * constructors set every field, because default(struct) would leave the strings and arrays null.
 * The requests copy byDID from User.data when they are built, so User.data must be filled first.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace NETWORK.Protocol
{
    #region GUILD_SKILL_UP_REQ_C_TO_S
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    [Serializable]
    public struct GUILD_SKILL_UP_REQ_C_TO_S
    {
        public CLIENT_PACKET c;
        public byte byDID;
        /// <summary>
        /// ByValTStr with Unicode reserves 16 UTF-16 characters (32 bytes), and the marshaller
        /// writes a terminator there, so at most 15 characters of a name are sent.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szGuildName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
		public string szSkillCode;
		public int nIndex;
        /// <summary>
        /// The array must keep exactly 15 entries to match SizeConst.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
		public byte[] aSkill;
      
        public GUILD_SKILL_UP_REQ_C_TO_S(bool b)
        {
            this.c = new CLIENT_PACKET(true);
            this.byDID = User.data.byDID;
            this.szGuildName = string.Empty;
            this.szSkillCode = string.Empty;
            this.nIndex = 0;

            aSkill = new byte[15];
            for (int i = 0; i < 15; ++i)
            {
                this.aSkill[i] = (byte)0;
            }
        }
    }
    #endregion

    #region GUILD_SKILL_UP_RES_S_TO_C
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    [Serializable]
    public struct GUILD_SKILL_UP_RES_S_TO_C
    {
        public int nResult;
        public int nPoint;
        /// <summary>
        /// With no padding the reply is 4 + 4 + 1 + 15 = 24 bytes.
        /// </summary>
        public byte bySkillPoint;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
		public byte[] aSkill;

        public GUILD_SKILL_UP_RES_S_TO_C(bool b)
        {
            this.nResult = 0;
            this.nPoint = 0;
            this.bySkillPoint = 0;

            aSkill = new byte[15];
            for (int i = 0; i < 15; ++i)
            {
                this.aSkill[i] = (byte)0;
            }
        }
    }
    #endregion

    #region GUILD_LV_UP_REQ_C_TO_S
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    [Serializable]
    public struct GUILD_LV_UP_REQ_C_TO_S
    {
        public CLIENT_PACKET c;
        public byte byDID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szGuildName;
        /// <summary>
        /// After the header the request body is 1 + 32 + 4 = 37 bytes.
        /// </summary>
        public int nLv;

        public GUILD_LV_UP_REQ_C_TO_S(bool b)
        {
            this.c = new CLIENT_PACKET(true);
            this.byDID = User.data.byDID;
            this.szGuildName = string.Empty;
            this.nLv = 0;
        }
    }
    #endregion
}
