/*
 * Declares the fixed-layout message structs for login, registration, kingdom selection, server
 * entries, user info and store package updates, plus one managed-only refresh holder. Each
 * marshaled struct uses sequential layout with Pack = 1 and 2-byte Unicode characters, so field
 * order and every SizeConst fix the exact byte image that NetUtil.ObjectToByte writes and
 * ByteToObject reads back. Request structs fill themselves from User and Main inside their
 * bool-taking constructors, so those values must already be set when a request is built. Response
 * structs start from neutral defaults until received bytes are copied over them.
 */
using UnityEngine;

namespace NETWORK.Protocol
{
    #region[다이얼로그서버]

    /// <summary>
    /// Login request; with no padding and 2 bytes per character its image is 28 + 28 + 512 + 500 +
    /// 1 + 4 = 1073 bytes, laid out in declaration order.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public struct LOGIN_REQ_C_TO_S
    {
        #region Member Variables
        /// <summary>
        /// ByValTStr with SizeConst = 14 reserves 14 UTF-16 characters (28 bytes) and keeps room
        /// for a terminating null, so at most 13 characters are sent and longer values are cut.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 14)]
        private string szId;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 14)]
        private string szPassword;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 256)]
        private string szSessionToken;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 250)]
        public string szRegistrationId;  // Kept for internal
        public byte byFenvirioLogIn;
        public int nChannel;
        #endregion // Member Variables
        /// <summary>
        /// The bool argument is unused; it only gives the struct a constructor that takes the
        /// credentials and session token from User and zeroes the remaining fields.
        /// </summary>
        public LOGIN_REQ_C_TO_S(bool bAlloc)
        {
            szSessionToken = User.SessionToken;
            szRegistrationId = string.Empty;  // Kept for internal            
            szId = User.ID;
            szPassword = User.Password;
            byFenvirioLogIn = 0;
            szRegistrationId = string.Empty;
            nChannel = 0;
        }
    }
    /// <summary>
    /// Reply struct read back from bytes; its layout is 4 + 28 + 8 + 4 + 1 + 1 + 2 + 2 + 2 = 52
    /// bytes, so a shorter buffer leaves the trailing fields zero.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public struct LOGIN_RES_S_TO_C
    {
        #region Member Variables
        public int nResult;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 14)]
        public string szName;
        public ulong nSessionkey;
        public int nID_Fenvirio;
        public byte byDID;
        public byte byKingdom;
        public ushort wServerIdx;
        public ushort wChatServerIdx;
        public ushort wBattleServerIdx;
        #endregion // Member Variables
        public LOGIN_RES_S_TO_C(bool bAlloc)
        {
            // nResult starts at -1, so a reply that was never filled does not read as 0.
            nResult = -1;
            szName = string.Empty;
            nSessionkey = 0;
            nID_Fenvirio = 0;
            byDID = 0;
            byKingdom = 0;
            wServerIdx = 0;
            wChatServerIdx = 0;
            wBattleServerIdx = 0;
        }
    };
    #endregion // 다이얼로그 서버    
    #region[게임서버]
    /// <summary>
    /// Field order is the wire order: the private session token sits between byMarket and
    /// byUserType, and moving it would shift every later byte.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public struct REGIST_REQ_C_TO_S
    {
        #region Member Variables
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 14)]
        public string szId;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 14)]
        public string szPassword;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 14)]
        public string szName;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 14)]
        public string szFriendName;
        /// <summary>
        /// SizeConst = 12 leaves room for at most 11 characters after the terminating null.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 12)]
        public string szPhoneNum;
        public byte byKingdom;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 250)]
        public string szRegistrationId;  // Kept for internal
        public byte byOsType;
        public byte byMarket;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 256)]
        private string szSessionToken;
        public byte byUserType;
        public int nChannel;
        #endregion // Member Variables
        public REGIST_REQ_C_TO_S(bool bAlloc)
        {
            szId = string.Empty;
            szPassword = string.Empty;
            szName = string.Empty;
            szFriendName = string.Empty;
            szPhoneNum = string.Empty;
            szRegistrationId = string.Empty;  // Kept for internal
            // byKingdom starts at 255, the largest byte value, not 0; SELECT_KINGDOM_REQ_C_TO_S
            // uses the same default.
            byKingdom = 255;
            // OS type and market are read from Main's static fields at construction time, so they
            // must be set before this request is built.
            byOsType = Main.m_byOsType;
            byMarket = Main.m_byMarket;
            szSessionToken = User.SessionToken;
            byUserType = 0;
            nChannel = 0;
        }
    }
    /// <summary>
    /// Sends the stored ID and password together with the chosen kingdom, 28 + 28 + 1 = 57 bytes.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public struct SELECT_KINGDOM_REQ_C_TO_S
    {
        #region Member Variables
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 14)]
        private string szId;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 14)]
        private string szPassword;
        public byte byKingdom;
        #endregion // Member Variables
        public SELECT_KINGDOM_REQ_C_TO_S(bool bAlloc)
        {
            szId = User.ID;
            szPassword = User.Password;

            byKingdom = 255;
        }
    };
    /// <summary>
    /// One server entry, 2 + 1 + 1 + 32 + 2 + 2 + 2 + 2 + 100 = 144 bytes, so a list of entries can
    /// be cut from a buffer in steps of that size.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public struct SERVER_DATA
    {
        #region Member Variables
        public ushort wIndex;
        public byte byWorldID;
        public byte byType;    // 0:Closed 1:Normal 2:New.        
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szAddr;
        public ushort wPort;
        public ushort wChatPort;
        public ushort wChatBegin;
        public ushort wChatEnd;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 50)]
        public string szDomainName;
        #endregion // Member Variables

        public SERVER_DATA(bool bAlloc)
        {
            wIndex = 0;
            byWorldID = 0;
            byType = 0;
            szAddr = string.Empty;
            wPort = 1;
            wChatPort = 1;
            wChatBegin = 1;
            wChatEnd = 1;
            szDomainName = string.Empty;
        }
    }

    /// <summary>
    /// The fields after c are copied from User.data, Main and User when the struct is constructed,
    /// so User.data must already hold byDID and nID_Fenvirio.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public struct USERINFO_REQ_C_TO_S
    {
        #region Member Variables
        public CLIENT_PACKET c;
        public byte byDID;
        public int nID_Fenvirio;

        public byte byOsType;
        public byte byMarket;
        public byte byLogin;
        #endregion // Member Variables

        public USERINFO_REQ_C_TO_S(bool b)
        {
            c = new CLIENT_PACKET(true);
            byDID = User.data.byDID;
            nID_Fenvirio = User.data.nID_Fenvirio;

            // 예전과 다르게 유저정보 요청전에 패킷타입을 셋팅해줌.
            byOsType = Main.m_byOsType;
            byMarket = Main.m_byMarket;
            byLogin = User.m_byLogin;
        }
    }

    /// <summary>
    /// aPackage is marshaled inline as exactly 3 STORE_PACKAGE_S entries; the constructor allocates
    /// that length, and the array must keep it to match the declared layout.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public struct UPDATE_STORE_PACKAGE_REQ_C_TO_S
    {
        #region Member Variables
        public CLIENT_PACKET c;
        public byte byDID;

        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
        public STORE_PACKAGE_S[] aPackage;
        #endregion // Member Variables

        public UPDATE_STORE_PACKAGE_REQ_C_TO_S(bool b)
        {
            c = new CLIENT_PACKET(true);
            byDID = User.data.byDID;
            aPackage = new STORE_PACKAGE_S[3];
        }
    }

    /// <summary>
    /// Has no layout attributes and its arrays carry no MarshalAs size, so it holds refresh data in
    /// managed form rather than as a wire image.
    /// </summary>
    public struct REFRESH_STORE_INFO
    {
        #region Member Variables
        public REFRESH_STORE[] refreshInfo;
        public byte[] byRefreshCnt;
        #endregion // Member Variables

        public REFRESH_STORE_INFO(bool b)
        {
            refreshInfo = new REFRESH_STORE[5];
            byRefreshCnt = new byte[5];
        }
        /// <summary>
        /// Both source arrays need at least 5 entries or the loops throw IndexOutOfRangeException;
        /// only info, nIdx and tTime are copied for each refresh entry.
        /// </summary>
        public REFRESH_STORE_INFO(REFRESH_STORE_INFO_S d)
        {
            // New arrays are allocated, so this value never shares its arrays with d and later
            // changes to d's arrays do not show up here.
            refreshInfo = new REFRESH_STORE[5];

            for (int i = 0; i < 5; i++)
            {
                refreshInfo[i].info = d.refreshInfo[i].info;
                refreshInfo[i].nIdx = d.refreshInfo[i].nIdx;
                refreshInfo[i].tTime = d.refreshInfo[i].tTime;
            }

            // 복사해준다.
            byRefreshCnt = new byte[5];

            for (int i = 0; i < 5; i++)
            {
                byRefreshCnt[i] = d.byRefreshCnt[i];
            }

        }

    }
    #endregion // 게임서버    

}
