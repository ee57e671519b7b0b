/*
 * Fixed-layout guild request and response structs, plus managed copies of two of them. The
 * attributes define each struct's byte image: Pack = 1 leaves no padding, strings are fixed-width
 * Unicode character arrays, and arrays have a fixed element count, so field order is byte order.
 * Every struct has a constructor whose bool argument is ignored. That constructor gives empty
 * strings and arrays of exactly the declared length, where default(T) would leave them null.
 * Request constructors read byDID, and some also read the leader serial or the asked guild name,
 * from the shared User.data when they run, so that state must be set before a request is built.
 */
using System;
using System.Runtime.InteropServices;

namespace NETWORK.Protocol
{
    /// <summary>
    /// Each ByValTStr of 16 Unicode characters takes 32 bytes, so the part before aUserData is 32 +
    /// 32 + 8 + 4 = 76 bytes.
    /// </summary>
    [Serializable]
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GUILD_BATTLE_ROOM_DATA_S
    {
        /// <summary>
        /// SizeConst counts the terminating null, so at most 15 characters of a longer name survive
        /// marshalling and the rest are cut off.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szMyGuildName;
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szTargetGuildName;

        public Int64 nWarTime;
        public Int32 nRank;

        /// <summary>
        /// The marshaller needs this array to hold exactly 30 elements when writing the struct out,
        /// and another length makes it throw; that is why the constructor allocates exactly 30.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 30)]
        public GUILD_BATTLE_ROOM_USER_DATA_S[] aUserData;

        /// <summary>
        /// The argument is unused. This constructor, rather than default, yields non-null strings
        /// and 30 initialised user entries.
        /// </summary>
        public GUILD_BATTLE_ROOM_DATA_S(bool b)
        {
            szMyGuildName = string.Empty;
            szTargetGuildName = string.Empty;
            nWarTime = 0;
            nRank = 0;
            aUserData = new GUILD_BATTLE_ROOM_USER_DATA_S[30];
            for (int i = 0; i < 30; i++)
                aUserData[i] = new GUILD_BATTLE_ROOM_USER_DATA_S(true);
        }
    }
    /// <summary>
    /// Managed mirror of GUILD_BATTLE_ROOM_DATA_S with each user entry converted to
    /// GUILD_BATTLE_ROOM_USER_DATA. It has no marshalling attributes, so nothing here limits string
    /// length.
    /// </summary>
    public class GUILD_BATTLE_ROOM_DATA
    {
        public string szMyGuildName;
        public string szTargetGuildName;

        public Int64 nWarTime;
        /// <summary>
        /// The bAlloc constructor never assigns nRank, so this initializer is what sets it to 0
        /// there.
        /// </summary>
        public Int32 nRank = 0;

        public GUILD_BATTLE_ROOM_USER_DATA[] aUserData;

        /// <summary>
        /// bAlloc is ignored; every call yields empty names, zero time and rank, and 30 fresh user
        /// entries.
        /// </summary>
        public GUILD_BATTLE_ROOM_DATA(bool bAlloc)
        {
            szMyGuildName = string.Empty;
            szTargetGuildName = string.Empty;
            nWarTime = 0;

            aUserData = new GUILD_BATTLE_ROOM_USER_DATA[30];
            for (int i = 0; i < 30; i++)
                aUserData[i] = new GUILD_BATTLE_ROOM_USER_DATA(true);
        }
        /// <summary>
        /// Reads d.aUserData[0] through [29], so d must come from the marshaller or its bool
        /// constructor. A default struct has a null array, and the loop would then throw
        /// NullReferenceException. The strings are shared references, not copies.
        /// </summary>
        public GUILD_BATTLE_ROOM_DATA(GUILD_BATTLE_ROOM_DATA_S d)
        {
            szMyGuildName = d.szMyGuildName;
            szTargetGuildName = d.szTargetGuildName;
            nWarTime = d.nWarTime;
            nRank = d.nRank;
            aUserData = new GUILD_BATTLE_ROOM_USER_DATA[30];
            for (int i = 0; i < 30; i++)
                aUserData[i] = new GUILD_BATTLE_ROOM_USER_DATA(d.aUserData[i]);
        }
    }

    /// <summary>
    /// Sum of the field sizes with Pack = 1: 4 + 4 + 32 + 4 + 4 + 2 + 2 + 4 + 4 = 60 bytes per
    /// entry.
    /// </summary>
    [Serializable]
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GUILD_RANK_DATA_S
    {
        public Int32 nRanking;
        public Int32 nOldRanking;
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szGuildName;
        public Int32 nLv;
        public Int32 nPoint;
        /// <summary>
        /// wWin and wLose are unsigned 16-bit, so each ranges from 0 to 65535.
        /// </summary>
        public UInt16 wWin;
        public UInt16 wLose;
        public Int32 nLastRank;
        public Int32 nLastOldRank;

        public GUILD_RANK_DATA_S(bool b)
        {
            nRanking = 0;
            nOldRanking = 0;
            szGuildName = string.Empty;
            nLv = 0;
            nPoint = 0;
            wWin = 0;
            wLose = 0;
            nLastRank = 0;
            nLastOldRank = 0;
        }
    }

    /// <summary>
    /// Value-type twin of GUILD_RANK_DATA_S without marshalling attributes; assigning one copies
    /// every field.
    /// </summary>
    public struct GUILD_RANK_DATA
    {
        public Int32 nRanking;
        public Int32 nOldRanking;
        public string szGuildName;
        public Int32 nLv;
        public Int32 nPoint;
        public UInt16 wWin;
        public UInt16 wLose;
        public Int32 nLastRank;
        public Int32 nLastOldRank;

        /// <summary>
        /// bAlloc is ignored; the result matches default except that szGuildName is empty instead
        /// of null.
        /// </summary>
        public GUILD_RANK_DATA(bool bAlloc)
        {
            nRanking = 0;
            nOldRanking = 0;
            szGuildName = string.Empty;
            nLv = 0;
            nPoint = 0;
            wWin = 0;
            wLose = 0;
            nLastRank = 0;
            nLastOldRank = 0;
        }

        /// <summary>
        /// One-to-one copy; szGuildName is the only reference field, and it is shared with d.
        /// </summary>
        public GUILD_RANK_DATA(GUILD_RANK_DATA_S d)
        {
            nRanking = d.nRanking;
            nOldRanking = d.nOldRanking;
            szGuildName = d.szGuildName;
            nLv = d.nLv;
            nPoint = d.nPoint;
            wWin = d.wWin;
            wLose = d.wLose;
            nLastRank = d.nLastRank;
            nLastOldRank = d.nLastOldRank;
        }
    };

    /// <summary>
    /// The CLIENT_PACKET header comes first, then byDID, then nSeq. With Pack = 1, nSeq starts
    /// right after the single byte without alignment, so reordering any field changes the packet
    /// bytes.
    /// </summary>
    [Serializable]
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GUILD_INFO_REQ_C_TO_S
    {
        public CLIENT_PACKET c;
        public Byte byDID;

        public Int64 nSeq;
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szGuildName;

        public GUILD_INFO_REQ_C_TO_S(bool b)
        {
            c = new CLIENT_PACKET(true);
            // The value is captured when the constructor runs; later changes to User.data.byDID do
            // not reach this instance.
            byDID = User.data.byDID;

            nSeq = 0;
            szGuildName = string.Empty;
        }
    }

    [Serializable]
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GUILD_INFO_RES_S_TO_C
    {
        public Int32 nResult;
        public Int32 nCnt;
        public Int32 nMoney;
        /// <summary>
        /// GuildData is embedded inline rather than referenced, so its whole layout sits between
        /// nMoney and the member array.
        /// </summary>
        public GUILD_DATA_S GuildData;
        /// <summary>
        /// There are always 30 member slots on the wire.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 30)]
        public GUILD_MEMBER_DATA_S[] aGuildMemberData;

        public GUILD_INFO_RES_S_TO_C(bool b)
        {
            nResult = 0;
            nCnt = 0;
            nMoney = 0;
            // Both GuildData and every member slot come from their own bool constructors, so no
            // nested string or array is left null.
            GuildData = new GUILD_DATA_S(true);
            aGuildMemberData = new GUILD_MEMBER_DATA_S[30];
            for (int i = 0; i < 30; ++i)
                aGuildMemberData[i] = new GUILD_MEMBER_DATA_S(true);
        }
    };

    [Serializable]
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GUILD_CREATE_REQ_C_TO_S
    {
        public CLIENT_PACKET c;
        public Byte byDID;
        /// <summary>
        /// Filled from User.data.m_nLeaderUnitSerial at construction, like byDID.
        /// </summary>
        public Int64 nLeaderUnit;
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szGuildName; // 길드이름
        /// <summary>
        /// 31 characters including the terminator allow 30 visible characters, which take 62 bytes.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 31)]
        public string szIntroduce; // 소개말

        public GUILD_CREATE_REQ_C_TO_S(bool b)
        {
            c = new CLIENT_PACKET(true);
            byDID = User.data.byDID;
            nLeaderUnit = User.data.m_nLeaderUnitSerial;
            szGuildName = string.Empty; // 길드이름
            szIntroduce = string.Empty; // 소개말
        }
    };

    [Serializable]
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GUILD_RECOMMEND_REQ_C_TO_S
    {
        public CLIENT_PACKET c;
        public Byte byDID;
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szGuildName; // 길드이름

        public GUILD_RECOMMEND_REQ_C_TO_S(bool b)
        {
            c = new CLIENT_PACKET(true);
            byDID = User.data.byDID;
            // Unlike the other requests, where the name starts empty, this one is prefilled from
            // User.data.m_szAskGuildName, so that field must hold the name before construction.
            szGuildName = User.data.m_szAskGuildName; ; // 길드이름
        }
    };
    [Serializable]
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GUILD_RECOMMEND_RES_S_TO_C
    {
        public Int32 nResult;
        public Int32 nCnt;
        /// <summary>
        /// Ten GUILD_DATA_S slots are sent whatever the count; the constructor fills all ten.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 10)]
        public GUILD_DATA_S[] aGuildData;

        public GUILD_RECOMMEND_RES_S_TO_C(bool b)
        {
            nResult = 0;
            nCnt = 0;
            aGuildData = new GUILD_DATA_S[10];
            for (int i = 0; i < 10; ++i)
                aGuildData[i] = new GUILD_DATA_S(true);
        }
    };

    [Serializable]
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GUILD_JOIN_REQ_C_TO_S
    {
        public CLIENT_PACKET c;
        public Byte byDID;
        public Int64 nLeaderUnit;
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szGuildName; // 길드이름

        public GUILD_JOIN_REQ_C_TO_S(bool b)
        {
            c = new CLIENT_PACKET(true);
            byDID = User.data.byDID;
            // Taken from the same shared leader serial as the create request.
            nLeaderUnit = User.data.m_nLeaderUnitSerial;
            szGuildName = string.Empty; // 길드이름
        }
    };

    [Serializable]
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GUILD_STATE_CHANGE_REQ_C_TO_S
    {
        public CLIENT_PACKET c;
        public Byte byDID;
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szGuildName; // 길드이름
        /// <summary>
        /// A single byte, so the type code ranges from 0 to 255; the constructor's default of 0 is
        /// the first listed state.
        /// </summary>
        public Byte byType; // 0 : 자유가입 1 : 승인가입 2 : 가입불가

        public GUILD_STATE_CHANGE_REQ_C_TO_S(bool b)
        {
            c = new CLIENT_PACKET(true);
            byDID = User.data.byDID;
            szGuildName = string.Empty; // 길드이름
            byType = 0; // 0 : 자유가입 1 : 승인가입 2 : 가입불가
        }
    };

    [Serializable]
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GUILD_ACCEPT_REQ_C_TO_S
    {
        public CLIENT_PACKET c;
        public Byte byDID;
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szGuildName;
        /// <summary>
        /// 14 characters including the terminator allow at most 13 visible ones (28 bytes), fewer
        /// than the 15 a guild name allows.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 14)]
        public string szTargetName;

        /// <summary>
        /// With Pack = 1 this Int64 follows the two string buffers directly, at 1 + 32 + 28 bytes
        /// past the header.
        /// </summary>
        public Int64 Seq;

        public GUILD_ACCEPT_REQ_C_TO_S(bool b)
        {
            c = new CLIENT_PACKET(true);
            byDID = User.data.byDID;
            szGuildName = string.Empty;
            szTargetName = string.Empty;
            Seq = 0;
        }
    };

    [Serializable]
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GUILD_REFUSAL_REQ_C_TO_S
    {
        public CLIENT_PACKET c;
        public Byte byDID;
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szGuildName;
        /// <summary>
        /// Same 14-character width as the accept request's target name.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 14)]
        public string szTargetName;

        public GUILD_REFUSAL_REQ_C_TO_S(bool b)
        {
            c = new CLIENT_PACKET(true);
            byDID = User.data.byDID;
            szGuildName = string.Empty;
            szTargetName = string.Empty;
        }
    };

    [Serializable]
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GUILD_SECEDE_REQ_C_TO_S
    {
        public CLIENT_PACKET c;
        public Byte byDID;
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szGuildName;

        /// <summary>
        /// Starts at 0; the constructor takes no grade from User.data.
        /// </summary>
        public Int32 nGrade;

        public GUILD_SECEDE_REQ_C_TO_S(bool b)
        {
            c = new CLIENT_PACKET(true);
            byDID = User.data.byDID;
            szGuildName = string.Empty;
            nGrade = 0;
        }
    };

    [Serializable]
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GUILD_INTRODUCE_CHANGE_REQ_C_TO_S
    {
        public CLIENT_PACKET c;
        public Byte byDID;
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szGuildName; // 길드이름
        /// <summary>
        /// Same 31-character width as szIntroduce in the create request.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 31)]
        public string szIntroduce;

        public GUILD_INTRODUCE_CHANGE_REQ_C_TO_S(bool b)
        {
            c = new CLIENT_PACKET(true);
            byDID = User.data.byDID;
            szGuildName = string.Empty; // 길드이름
            szIntroduce = string.Empty;
        }
    };

    [Serializable]
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GUILD_NOTICE_CHANGE_REQ_C_TO_S
    {
        public CLIENT_PACKET c;
        public Byte byDID;
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szGuildName; // 길드이름
        /// <summary>
        /// The notice shares the 31-character limit, so at most 30 characters are kept.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 31)]
        public string szNotice;

        public GUILD_NOTICE_CHANGE_REQ_C_TO_S(bool b)
        {
            c = new CLIENT_PACKET(true);
            byDID = User.data.byDID;
            szGuildName = string.Empty; // 길드이름
            szNotice = string.Empty;
        }
    };

    [Serializable]
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GUILD_MEMBER_KICK_REQ_C_TO_S
    {
        public CLIENT_PACKET c;
        public Byte byDID;
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szGuildName; // 길드이름
        /// <summary>
        /// Member names use the 14-character width here as well.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 14)]
        public string szTargetName;

        public GUILD_MEMBER_KICK_REQ_C_TO_S(bool b)
        {
            c = new CLIENT_PACKET(true);
            byDID = User.data.byDID;
            szGuildName = string.Empty; // 길드이름
            szTargetName = string.Empty;
        }
    };

    [Serializable]
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GUILD_GRADE_CHANGE_REQ_C_TO_S
    {
        public CLIENT_PACKET c;
        public Byte byDID;
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szGuildName; // 길드이름
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 14)]
        public string szTargetName;
        public Int32 nMyGrade;
        public Int32 nTargetGrade;

        /// <summary>
        /// Starts at 0. Unlike the create and join requests, this constructor does not read
        /// User.data.m_nLeaderUnitSerial, so any leader value must be assigned afterwards.
        /// </summary>
        public Int64 LeaderUnit;

        public GUILD_GRADE_CHANGE_REQ_C_TO_S(bool b)
        {
            c = new CLIENT_PACKET(true);
            byDID = User.data.byDID;
            szGuildName = string.Empty; // 길드이름
            szTargetName = string.Empty;
            nMyGrade = 0;
            nTargetGrade = 0;

            LeaderUnit = 0;
        }
    };

    [Serializable]
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GUILD_CONTRIBUTE_REQ_C_TO_S
    {
        public CLIENT_PACKET c;
        public Byte byDID;
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szGuildName; // 길드이름
        /// <summary>
        /// Starts at 0, which is not among the codes listed beside the field.
        /// </summary>
        public Byte byContributeGrade; // 1:등업 2:공헌보상 3:길드전보상

        public GUILD_CONTRIBUTE_REQ_C_TO_S(bool b)
        {
            c = new CLIENT_PACKET(true);
            byDID = User.data.byDID;
            szGuildName = string.Empty; // 길드이름
            byContributeGrade = 0; // 1:등업 2:공헌보상 3:길드전보상
        }
    };

    [Serializable]
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GUILD_WAR_MATCHING_REQ_C_TO_S
    {
        public CLIENT_PACKET c;
        public Byte byDID;
        /// <summary>
        /// nMemberCnt is a separate field. The array below always carries 30 slots regardless of
        /// its value.
        /// </summary>
        public Int32 nMemberCnt;
        public Int32 nWarPoint;

        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szGuildName; // 길드이름

        /// <summary>
        /// Same 30-slot member layout as GUILD_INFO_RES_S_TO_C, so member entries from that
        /// response fit here slot for slot.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 30)]
        public GUILD_MEMBER_DATA_S[] aGuildMemberData;

        /// <summary>
        /// All 30 slots are initialised through GUILD_MEMBER_DATA_S's bool constructor, so the
        /// array has the length the marshaller needs even when fewer members are set.
        /// </summary>
        public GUILD_WAR_MATCHING_REQ_C_TO_S(bool b)
        {
            c = new CLIENT_PACKET(true);
            byDID = User.data.byDID;
            nMemberCnt = 0;
            nWarPoint = 0;
            szGuildName = string.Empty; // 길드이름
            aGuildMemberData = new GUILD_MEMBER_DATA_S[30];
            for (int i = 0; i < 30; ++i)
                aGuildMemberData[i] = new GUILD_MEMBER_DATA_S(true);
        }
    };

}
;
