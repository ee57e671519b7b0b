/*
 * Declares the wire structs for a character board: a fixed-layout entry, its managed copy, and
 * requests to list, write, recommend and delete entries. The list, write and recommend replies
 * each return a result code and the same 30-entry block. Requests carry byDID from User.data, a
 * 10-character szUnitBaseCode and byLoadType. Wire structs are packed with no padding and use
 * UTF-16 strings. CHARBOARD_DATA copies the values out of CHARBOARD_DATA_S into a plain struct
 * without marshalling attributes.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace NETWORK.Protocol
{
    #region CHARBOARD_DATA_S
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    [Serializable]
    public struct CHARBOARD_DATA_S
    {
        /// <summary>
        /// One entry is 28 + 62 + 1 + 4 + 8 + 1 = 104 bytes, because Unicode doubles each character
        /// count and Pack = 1 adds no padding.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
        public string szName;
        /// <summary>
        /// Thirty-one characters are reserved, so after the terminator a post keeps at most 30
        /// characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
        public string szContents;
        public byte byLv;
        public int nRecommend;
        public long tLogTime;
        public byte byLast;

        public CHARBOARD_DATA_S(bool b)
        {
            this.szName = string.Empty;
            this.szContents = string.Empty;
            this.byLv = 0;
            this.nRecommend = 0;
            this.tLogTime = 0;
            this.byLast = 0;
        }
    }
    #endregion

    /// <summary>
    /// This struct has the same fields as CHARBOARD_DATA_S but no layout or MarshalAs attributes,
    /// so its string lengths are not bounded by the wire buffers.
    /// </summary>
    public struct CHARBOARD_DATA
    {
        public string szName;
        public string szContents;
        public byte byLv;
        public int nRecommend;
        public long tLogTime;
        public byte byLast;

        public CHARBOARD_DATA(bool b)
        {
            this.szName = string.Empty;
            this.szContents = string.Empty;
            this.byLv = 0;
            this.nRecommend = 0;
            this.tLogTime = 0;
            this.byLast = 0;
        }

        /// <summary>
        /// This constructor copies the fields one by one. Because .NET strings are immutable,
        /// sharing the name and contents strings with the source is harmless.
        /// </summary>
        public CHARBOARD_DATA(CHARBOARD_DATA_S data)
        {
            this.szName = data.szName;
            this.szContents = data.szContents;
            this.byLv = data.byLv;
            this.nRecommend = data.nRecommend;
            this.tLogTime = data.tLogTime;
            this.byLast = data.byLast;
        }
    }

    #region CHARBOARD_INFO_REQ_C_TO_S
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    [Serializable]
    public struct CHARBOARD_INFO_REQ_C_TO_S
    {
        public CLIENT_PACKET c;
        public byte byDID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string szUnitBaseCode;
        /// <summary>
        /// The field order after byDID differs between these requests: here it is code, load type,
        /// recommend count and log time. The sender must fill each struct by name, not by position.
        /// </summary>
        public byte byLoadType;
        public int nRecommend;
        public long tLogTime;
        public CHARBOARD_INFO_REQ_C_TO_S(bool b)
        {
            this.c = new CLIENT_PACKET(true);
            this.byDID = User.data.byDID;
            this.szUnitBaseCode = string.Empty;
            this.byLoadType = 0;
            this.nRecommend = 0;
            this.tLogTime = 0;
        }
    }
    #endregion
    #region CHARBOARD_INFO_RES_S_TO_C
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    [Serializable]
    public struct CHARBOARD_INFO_RES_S_TO_C
    {
        public int nResult;
        /// <summary>
        /// Thirty entries of 104 bytes follow the 4-byte result, so the reply is 4 + 3120 = 3124
        /// bytes. The array must keep exactly 30 elements.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public CHARBOARD_DATA_S[] aCharBoardData;

        public CHARBOARD_INFO_RES_S_TO_C(bool b)
        {
            this.nResult = 0;
            this.aCharBoardData = new CHARBOARD_DATA_S[30];

            for (int i = 0; i < 30; i++)
            {
                this.aCharBoardData[i] = new CHARBOARD_DATA_S(true);
            }
        }
    }
    #endregion

    #region CHARBOARD_WRITE_REQ_C_TO_S
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    [Serializable]
    public struct CHARBOARD_WRITE_REQ_C_TO_S
    {
        public CLIENT_PACKET c;
        public byte byDID;
        /// <summary>
        /// The write request keeps the same 31-character contents buffer as a board entry, so text
        /// that fits an entry also fits here.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
        public string szContents;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string szUnitBaseCode;
        public byte byLoadType;

        public CHARBOARD_WRITE_REQ_C_TO_S(bool b)
        {
            this.c = new CLIENT_PACKET(true);
            this.byDID = User.data.byDID;
            this.szContents = string.Empty;
            this.szUnitBaseCode = string.Empty;
            this.byLoadType = 0;
        }
    }
    #endregion

    #region CHARBOARD_WRITE_RES_S_TO_C
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    [Serializable]
    public struct CHARBOARD_WRITE_RES_S_TO_C
    {
        public int nResult;
        /// <summary>
        /// This has the same layout as CHARBOARD_INFO_RES_S_TO_C, so a write reply also returns a
        /// full 30-entry board.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public CHARBOARD_DATA_S[] aCharBoardData;

        public CHARBOARD_WRITE_RES_S_TO_C(bool b)
        {
            this.nResult = 0;
            this.aCharBoardData = new CHARBOARD_DATA_S[30];

            for (int i = 0; i < 30; i++)
            {
                this.aCharBoardData[i] = new CHARBOARD_DATA_S(true);
            }
        }
    }
    #endregion

    #region CHARBOARD_RECOMMEND_REQ_C_TO_S
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    [Serializable]
    public struct CHARBOARD_RECOMMEND_REQ_C_TO_S
    {
        public CLIENT_PACKET c;
        public byte byDID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
        public string szWriter;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string szUnitBaseCode;
        /// <summary>
        /// tLogTime is a 64-bit field placed between szUnitBaseCode and byLoadType. No alignment
        /// gap sits before it because of Pack = 1.
        /// </summary>
        public long tLogTime;
        public byte byLoadType;
        public CHARBOARD_RECOMMEND_REQ_C_TO_S(bool b)
        {
            this.c = new CLIENT_PACKET(true);
            this.byDID = User.data.byDID;
            this.szWriter = string.Empty;
            this.szUnitBaseCode = string.Empty;
            this.tLogTime = 0;
            this.byLoadType = 0;
        }
    }
    #endregion

    #region CHARBOARD_RECOMMEND_RES_S_TO_C
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    [Serializable]
    public struct CHARBOARD_RECOMMEND_RES_S_TO_C
    {
        public int nResult;
        /// <summary>
        /// Recommend replies also carry the 30-entry block of 104-byte records.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public CHARBOARD_DATA_S[] aCharBoardData;

        public CHARBOARD_RECOMMEND_RES_S_TO_C(bool b)
        {
            this.nResult = 0;
            this.aCharBoardData = new CHARBOARD_DATA_S[30];

            for (int i = 0; i < 30; i++)
            {
                this.aCharBoardData[i] = new CHARBOARD_DATA_S(true);
            }
        }
    }
    #endregion

    #region CHARBOARD_DELETE_REQ_C_TO_S
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    [Serializable]
    public struct CHARBOARD_DELETE_REQ_C_TO_S
    {
        public CLIENT_PACKET c;
        public byte byDID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string szUnitBaseCode;
        /// <summary>
        /// Unlike the recommend request, the delete request has no szWriter. It carries only the
        /// code, tLogTime and byLoadType after byDID.
        /// </summary>
        public long tLogTime;
        public byte byLoadType;

        public CHARBOARD_DELETE_REQ_C_TO_S(bool b)
        {
            this.c = new CLIENT_PACKET(true);
            this.byDID = User.data.byDID;
            this.szUnitBaseCode = string.Empty;
            this.tLogTime = 0;
            this.byLoadType = 0;
        }
    }
    #endregion
}
