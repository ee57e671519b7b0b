/*
 * Fixed-layout network packet structs that the interop marshaller turns into packed byte blocks.
 * Field order is wire order, Pack = 1 removes all padding, and string fields are UTF-16.
 * Client-to-server requests start with a CLIENT_PACKET header, then byDID copied from User.data.
 * Each constructor's bool argument is ignored; it only gives the struct a constructor that fills
 * every field and allocates each array at its SizeConst length. SERVER_UNIT_INFO_S is the
 * marshalled unit record, and SERVER_UNIT_INFO is a managed copy built from it.
 */
using System;
using System.Runtime.InteropServices;
using NETWORK.Protocol;

namespace NETWORK.Protocol
{
    /// <summary>
    /// Marshalled as the CLIENT_PACKET header, one byte of byDID, then five 8-byte serials (40
    /// bytes), with no gaps between them because of Pack = 1.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct MAKE_PIECE_REQ_C_TO_S
    {
        public CLIENT_PACKET c;
        public byte byDID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public long[] aSerial;
        public MAKE_PIECE_REQ_C_TO_S(bool b)
        {
            // The header is built before byDID so that every request begins with the same prefix.
            c = new CLIENT_PACKET(true);
            // User.data.byDID is read once, when the constructor runs, so the packet keeps the
            // value from that moment; User.data must be set up before any request is built.
            byDID = User.data.byDID;
            // All five serials start at zero, and the caller fills as many as it needs.
            aSerial = new long[5];
        }
    }
    /// <summary>
    /// Server-to-client record with no CLIENT_PACKET header. With Pack = 1 its size is 4+4+4+8
    /// (20), plus 7 count bytes (27), plus two 8-byte times (43), plus 5×8 store times, giving 83
    /// bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct VIP_UPDATE_RES_S_TO_C
    {
        public int nResult;
        public int nVipGrade;
        public float fVipExp;
        public long dVipGift;
        public byte byHeroSummonCnt;
        public byte byBattleArenaCnt;
        public byte byRaidCnt;
        public byte byGuildRaidCnt;
        public byte byWantedCnt;
        public byte byTrialNCnt;
        public byte byTrialHCnt;
        public long lLastBattleArena;
        public long tHeroStoneCoolTime;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public long[] tRefreshStoreTime;
        /// <summary>
        /// Every scalar is zeroed and tRefreshStoreTime is allocated at exactly its SizeConst of 5,
        /// so a value built here can be marshalled at once.
        /// </summary>
        public VIP_UPDATE_RES_S_TO_C(bool b)
        {
            nResult = 0;
            nVipGrade = 0;
            fVipExp = 0;
            dVipGift = 0;
            byHeroSummonCnt = 0;
            byBattleArenaCnt = 0;
            byRaidCnt = 0;
            byGuildRaidCnt = 0;
            byWantedCnt = 0;
            byTrialNCnt = 0;
            byTrialHCnt = 0;
            lLastBattleArena = 0;
            tHeroStoneCoolTime = 0;
            tRefreshStoreTime = new long[5];
        }
    }
    /// <summary>
    /// Request carrying five leader serials in aLeader, after the party type and current party
    /// index bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UPDATE_PARTYLEADER_REQ_C_TO_S
    {
        public CLIENT_PACKET c;
        public byte byDID;
        public byte byPartyType;
        public byte byCurPartyIdx;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public long[] aLeader;
        public UPDATE_PARTYLEADER_REQ_C_TO_S(bool b)
        {
            c = new CLIENT_PACKET(true);
            byDID = User.data.byDID;
            byPartyType = 0;
            byCurPartyIdx = 0;
            aLeader = new long[5];
        }
    }
    /// <summary>
    /// Request that edits one slot of a party. It carries the slot index, leader serial, friend
    /// byte, the full six-serial aParty array and one unit serial with its index.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UPDATE_PARTYINFO_REQ_C_TO_S
    {
        public CLIENT_PACKET c;
        public byte byDID;
        public byte byPartyType;
        public byte byCurPartyIdx;
        public byte byIdx;
        public long LeaderSerial;
        public byte byFriend;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public long[] aParty;
        public long UnitSerial;
        public byte byUnitIdx;
        public UPDATE_PARTYINFO_REQ_C_TO_S(bool b)
        {
            c = new CLIENT_PACKET(true);
            byDID = User.data.byDID;
            byPartyType = 0;
            byCurPartyIdx = 0;
            byIdx = 0;
            LeaderSerial = 0;
            // byFriend starts at 255, while the other byte fields in this constructor start at 0.
            byFriend = 255;
            aParty = new long[6];
            UnitSerial = 0;
            byUnitIdx = 0;
        }
    }
    /// <summary>
    /// Sends every party at once, as five consecutive six-serial arrays (5×6×8 = 240 bytes), then
    /// aLeader and aFriendPos.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UPDATE_PARTYINFO_ALL_REQ_C_TO_S
    {
        public CLIENT_PACKET c;
        public byte byDID;
        public byte byPartyType;
        public byte byCurPartyIdx;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public long[] aParty_0;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public long[] aParty_1;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public long[] aParty_2;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public long[] aParty_3;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public long[] aParty_4;
        /// <summary>
        /// aLeader and aFriendPos each have five slots, the same count as the aParty_0 to aParty_4
        /// fields.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public long[] aLeader;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] aFriendPos;
        /// <summary>
        /// Each array is allocated at its declared SizeConst, so a caller must write into these
        /// arrays and not swap in arrays of another length.
        /// </summary>
        public UPDATE_PARTYINFO_ALL_REQ_C_TO_S(bool b)
        {
            c = new CLIENT_PACKET(true);
            byDID = User.data.byDID;
            byPartyType = 0;
            byCurPartyIdx = 0;

            aParty_0 = new long[6];
            aParty_1 = new long[6];
            aParty_2 = new long[6];
            aParty_3 = new long[6];
            aParty_4 = new long[6];
            aLeader = new long[5];
            aFriendPos = new byte[5];
        }
    }
    /// <summary>
    /// Stage entry request. The two names are ByValTStr with SizeConst 14 under CharSet.Unicode, so
    /// each takes 28 bytes on the wire and holds at most 13 characters plus a terminator; longer
    /// names are cut.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ENTER_STAGE_REQ_C_TO_S
    {
        public CLIENT_PACKET c;
        public byte byDID;
        public ushort wStageIdx;
        public byte byStageType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
        public string szFriendName;
        public byte byFriendReward;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
        public string szTargetUserName;
        public ushort wWantedIdx;
        public long UnitSerial;
        public byte byLabyrinthArea;
        public byte byLabyrinthFloor;
        public ENTER_STAGE_REQ_C_TO_S(bool b)
        {
            c = new CLIENT_PACKET(true);
            byDID = User.data.byDID;
            wStageIdx = 0;
            byStageType = 0;
            szFriendName = string.Empty;
            byFriendReward = 0;
            szTargetUserName = string.Empty;
            wWantedIdx = 0;
            UnitSerial = 0;
            byLabyrinthArea = 0;
            byLabyrinthFloor = 0;

        }
    }
    /// <summary>
    /// Marshalled unit record made of the unit data, the item data and 14 ability floats (56
    /// bytes).
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SERVER_UNIT_INFO_S
    {
        public UNIT_DATA_S unit;
        public UNIT_ITEM_DATA_S item;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
        public float[] aAbility;
        public SERVER_UNIT_INFO_S(bool b)
        {
            unit = new UNIT_DATA_S(true);
            item = new UNIT_ITEM_DATA_S(true);
            aAbility = new float[14];
        }
        /// <summary>
        /// Replaces unit and item with fresh values and keeps any existing ability array, zeroing
        /// its 14 entries. Because this is a struct, Init changes only the variable it is called
        /// on, not copies of it.
        /// </summary>
        public void Init()
        {
            unit = new UNIT_DATA_S(true);
            item = new UNIT_ITEM_DATA_S(true);
            if (aAbility == null)
                aAbility = new float[14];
            for (int i = 0; i < 14; ++i)
                aAbility[i] = 0;
        }
    }
    /// <summary>
    /// Managed counterpart of SERVER_UNIT_INFO_S. It has no layout attributes, so its own field
    /// layout has no wire meaning.
    /// </summary>
    public struct SERVER_UNIT_INFO
    {
        public UNIT_DATA unit;
        public UNIT_ITEM_DATA item;
        public float[] aAbility;
        public SERVER_UNIT_INFO(bool b)
        {
            unit = new UNIT_DATA(true);
            item = new UNIT_ITEM_DATA(true);
            aAbility = new float[14];
        }
        /// <summary>
        /// Converts the marshalled record field by field. The abilities are copied into a new
        /// 14-element array, so later changes to data.aAbility do not reach this copy;
        /// data.aAbility must hold at least 14 entries.
        /// </summary>
        public SERVER_UNIT_INFO(SERVER_UNIT_INFO_S data)
        {
            unit = new UNIT_DATA(data.unit);
            item = new UNIT_ITEM_DATA(data.item);
            aAbility = new float[14];
            for (int i = 0; i < 14; ++i)
                aAbility[i] = data.aAbility[i];
        }
        /// <summary>
        /// Unlike SERVER_UNIT_INFO_S.Init, this resets item in place through item.Init() and does
        /// not replace it, while unit is still replaced.
        /// </summary>
        public void Init()
        {
            unit = new UNIT_DATA(true);
            item.Init();
            if (aAbility == null)
                aAbility = new float[14];
            for (int i = 0; i < 14; ++i)
                aAbility[i] = 0;
        }
    }
    //------------------------------------------------------------------------------
    // 전투 패킷 
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DMG_INFO
    {
        // 기본 패킷
        public byte byTargetIdx;		// 255( scInvalidIndunActorIdx )                    
		/// <summary>
		/// Damage and heal result for one target. With Pack = 1 it is 4 index/count bytes, 3 damage
		/// bytes, nDmg, the heal type, nHeal, 2 flag bytes and 4 HP ints, 34 bytes in all.
		/// </summary>
		public byte	byActionResult;		// eDMG_ACTION 확장 //
        public byte byHitCntMax;
        public byte byCurHit;
        // 데미지 정보
        public byte byAttribute;
        public byte byDmgKind;
        public byte byDmgType;
        public int nDmg;
        // 힐 정보
        public byte byHealType;
        public int nHeal;
        // 감소 처리
        public byte bCri;		//출력에서만 사용됨.
        public byte byBlocking;		//출력에서만 사용됨.

        // 변경 HP
        public int nTargetHP;		// -1이면 변경 없음..
        public int nLifeSteal;
        public int nReflectDmg;
        public int nActorHP;		// -1이면 변경 없음..

        /// <summary>
        /// Sets the same defaults as Init, byte for byte. byTargetIdx and byAttribute use 255, and
        /// the two HP fields use -1, so a change to any default must be made in both places.
        /// </summary>
        public DMG_INFO(bool bAlloc)
        {
            byTargetIdx = 255;
            byActionResult = 0;
            byHitCntMax = 1;
            byCurHit = 0;
            byAttribute = 255;
            byDmgType = 12;
            byDmgKind = 2;
            nDmg = 0;
            byHealType = 12;
            nHeal = 0;
            bCri = (byte)RS.FALSE;
            byBlocking = (byte)RS.FALSE;
            nTargetHP = -1;
            nLifeSteal = 0;
            nReflectDmg = 0;
            nActorHP = -1;
        }

        /// <summary>
        /// Lets a DMG_INFO value be reused for another hit without building a new one. It leaves
        /// the struct in the same state as the constructor does.
        /// </summary>
        public void Init()
        {
            byTargetIdx = 255;
            byActionResult = 0;
            byHitCntMax = 1;
            byCurHit = 0;
            byAttribute = 255;
            byDmgType = 12;
            byDmgKind = 2;
            nDmg = 0;
            byHealType = 12;
            nHeal = 0;
            bCri = (byte)RS.FALSE;
            byBlocking = (byte)RS.FALSE;
            nTargetHP = -1;
            nLifeSteal = 0;
            nReflectDmg = 0;
            nActorHP = -1;
        }
    }
    /// <summary>
    /// Move request. The dungeon index starts at -1 and the unit index at 255, the same starting
    /// values used by the response struct.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ACT_MOVE_REQ_C_TO_S
    {
        public CLIENT_PACKET c;
        public byte byDID;
        public int nIndunIdx;
        public byte byUnitIdx;
        public byte byStyle;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] aValue;
        public ACT_MOVE_REQ_C_TO_S(bool bAlloc)
        {
            c = new CLIENT_PACKET(true);
            byDID = User.data.byDID;
            nIndunIdx = -1;
            byUnitIdx = 255;
            byStyle = 0;
            // Four floats (16 bytes) follow the style byte on the wire.
            aValue = new float[ 4 ];
        }
    }
    /// <summary>
    /// Response that mirrors the request minus the header and byDID: 4 + 1 + 1 + 16 = 22 bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ACT_MOVE_RES_S_TO_C
    {
        public int nIndunIdx;
        public byte byUnitIdx;
        public byte byStyle;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] aValue;
        public ACT_MOVE_RES_S_TO_C(bool bAlloc)
        {
            nIndunIdx = -1;
            byUnitIdx = 255;
            byStyle = 0;
            aValue = new float[ 4 ];
        }
    }
    /// <summary>
    /// Action request. Every byte index starts at 255 and nIndunIdx at -1, so a field left unset is
    /// sent as those values, not as 0.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ACT_ACTION_REQ_C_TO_S
    {
        public CLIENT_PACKET c;
        public byte byDID;
        public int nIndunIdx;
        public byte byActorIdx;
        public byte byTargetIdx;
        public byte byAniType;
        public byte bySkillIdx;
        public ACT_ACTION_REQ_C_TO_S( bool bAlloc )
        {
            c = new CLIENT_PACKET( true );
            byDID = User.data.byDID;
            nIndunIdx = -1;
            byActorIdx = 255;
            byTargetIdx = 255;
            byAniType = 255;
            bySkillIdx = 255;
        }
    }
    /// <summary>
    /// Bullet request with position and direction as three floats each, 24 bytes after the skill
    /// byte.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ACT_FIRE_BULLET_REQ_C_TO_S
    {
        public CLIENT_PACKET c;
        public byte byDID;
        public int nIndunIdx;
        public byte byActorIdx;
        public byte byTargetIdx;
        public byte byHitCntMax;
        public byte byCurHit;
        public byte bySkillIdx;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] aPos;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] aDir;
        public ACT_FIRE_BULLET_REQ_C_TO_S( bool bAlloc )
        {
            c = new CLIENT_PACKET( true );
            byDID = User.data.byDID;
            nIndunIdx = -1;
            byActorIdx = 255;
            byTargetIdx = 255;
            byHitCntMax = 255;
            byCurHit = 255;
            bySkillIdx = 255;
            aPos = new float[3];
            aDir = new float[3];
        }
    }
    /// <summary>
    /// Has the same fields in the same order as the bullet request, without the header and byDID,
    /// and uses the same starting values.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ACT_FIRE_BULLET_RES_S_TO_C
    {
        public int nIndunIdx;
        public byte byActorIdx;
        public byte byTargetIdx;
        public byte byHitCntMax;
        public byte byCurHit;
        public byte bySkillIdx;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] aPos;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] aDir;
        public ACT_FIRE_BULLET_RES_S_TO_C( bool bAlloc )
        {
            nIndunIdx = -1;
            byActorIdx = 255;
            byTargetIdx = 255;
            byHitCntMax = 255;
            byCurHit = 255;
            bySkillIdx = 255;
            aPos = new float[3];
            aDir = new float[3];
        }
    }
    /// <summary>
    /// Normal-attack hit request. It has the same hit counters as the bullet request but no skill
    /// or vector fields.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ACT_ATTACK_HIT_REQ_C_TO_S
    {
        public CLIENT_PACKET c;
        public byte byDID;
        public int nIndunIdx;
        public byte byActorIdx;
        public byte byTargetIdx;
        public byte byHitCntMax;
        public byte byCurHit;
        public ACT_ATTACK_HIT_REQ_C_TO_S( bool bAlloc )
        {
            c = new CLIENT_PACKET( true );
            byDID = User.data.byDID;
            nIndunIdx = -1;
            byActorIdx = 255;
            byTargetIdx = 255;
            byHitCntMax = 255;
            byCurHit = 255;
        }
    }
    /// <summary>
    /// Skill hit request carrying both a one-byte bySkillIdx and a two-byte wSkillIdx. wSkillIdx
    /// starts at 0, while every byte field starts at 255.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ACT_SKILL_HIT_REQ_C_TO_S
    {
        public CLIENT_PACKET c;
        public byte byDID;
        public int nIndunIdx;
        public byte byActorIdx;
        public byte bySkillIdx;
        public ushort wSkillIdx;
        public byte byTargetIdx;
        public byte byHitCntMax;
        public byte byCurHit;
        public ACT_SKILL_HIT_REQ_C_TO_S( bool bAlloc )
        {
            c = new CLIENT_PACKET( true );
            byDID = User.data.byDID;
            nIndunIdx = -1;
            byActorIdx = 255;
            bySkillIdx = 255;
            wSkillIdx = 0;
            byTargetIdx = 255;
            byHitCntMax = 255;          // HitInfo 전체갯수
            byCurHit = 255;             // 현재몇개나 처리되었는지
        }
    }
}
