/*
 * Holds the fixed-layout value types for wanted-list entries and arena matches, rankings, records
 * and user lookups, copied to and from raw packet bytes. Sequential layout with Pack = 1 puts the
 * fields back to back in declaration order with no padding, so the field order is the byte order
 * on the wire. Strings are fixed counts of UTF-16 characters and arrays are fixed element counts,
 * both stored inline. The bool constructors and the Init methods set the fields to zero or empty,
 * and most of them also allocate the arrays at their declared sizes, because default(T) leaves
 * strings and arrays null.
 */
using System;
using System.Runtime.InteropServices;

namespace NETWORK.Protocol {
    /// <summary>
    /// With Pack = 1, inserting, removing or reordering a field shifts the offset of every later
    /// field, so the layout must match the sender's exactly.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct WANTED_DATA {
        public long nSerial;

        /// <summary>
        /// ByValTStr with CharSet.Unicode reserves 14 UTF-16 characters (28 bytes), and the last
        /// one holds the terminating null. At most 13 characters survive marshaling, and longer
        /// names are cut off.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
        public string szUserName;

        public byte byLevel;
        public UNIT_DATA_S LeaderUnitData;
        public int Ranking;
        public int Score;
        public int Join_Num;

        public byte byClass;
        /// <summary>
        /// Six longs (48 bytes) are stored inline. The constructor allocates exactly six so the
        /// array matches SizeConst.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public long[] aPartyMember;

        public byte byArrestCount;

        /// <summary>
        /// The bool argument is never read. Calling this constructor instead of using
        /// default(WANTED_DATA) is what makes szUserName empty rather than null and allocates
        /// aPartyMember.
        /// </summary>
        public WANTED_DATA(bool b) {
            nSerial = 0;
            szUserName = String.Empty;
            byLevel = 0;
            LeaderUnitData = new UNIT_DATA_S(true);
            Ranking = 0;
            Score = 0;
            Join_Num = 0;

            byClass = 0;
            aPartyMember = new long[6];
            byArrestCount = 0;
        }

        /// <summary>
        /// byArrestCount is a byte, so in the default unchecked context it wraps from 255 to 0.
        /// Because this is a struct, calling Arrest on a copy (for example one read out of a list
        /// indexer) changes only that copy.
        /// </summary>
        public void Arrest() {
            byArrestCount++;
        }
    }

    // 원정 대전
    [Serializable, StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct BATTLE_ARENA_DATA {
        public long nSerial;
        public int nRanking;
        public byte byArenaClass;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
        public string szUserName;
        public int nOldRanking;                         //현재 나의 랭킹
        public byte byRewardState;                      //오늘 받을 수 있는 나의 보상 수량
        public int nTodayBattlecnt;                     //금일 나의 대전 횟수
        public int nMaxRanking;                         //내가 받았던 최고 랭킹

        /// <summary>
        /// This type has no arrays, so it differs from default(BATTLE_ARENA_DATA) only in
        /// szUserName being empty instead of null.
        /// </summary>
        public BATTLE_ARENA_DATA(bool b) {
            nSerial = 0;
            nRanking = 0;
            byArenaClass = 0;

            szUserName = String.Empty;
            nOldRanking = 0;
            byRewardState = 0;
            nTodayBattlecnt = 0;
            nMaxRanking = 0;
        }

        /// <summary>
        /// Copies every field from data one by one, which gives the same result as assigning the
        /// whole struct. Passing by ref avoids copying the struct for the call. The string
        /// reference is shared, which is harmless because strings are immutable. A field added to
        /// this struct must also be added here, or Copy silently skips it.
        /// </summary>
        public void Copy(ref BATTLE_ARENA_DATA data) {
            this.nSerial = data.nSerial;
            this.nRanking = data.nRanking;
            this.byArenaClass = data.byArenaClass;
            this.szUserName = data.szUserName;
            this.nOldRanking = data.nOldRanking;
            this.byRewardState = data.byRewardState;
            this.nTodayBattlecnt = data.nTodayBattlecnt;
            this.nMaxRanking = data.nMaxRanking;
        }
    }

    // 원정대전 매치된 상대 정보
    [Serializable, StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct BATTLE_ARENA_MATCH_DATA {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
        public string szName;                           // 유저 이름 

        public ushort wLv;                               // 대표캐릭 레벨
        public int nRank;                                  // 내 순위

        /// <summary>
        /// Six serials stored inline. The existing comment marks index 0 as the leader.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public long[] unit_serial;                      // [0] 가 리더

        public byte byPartyIdx;                            // 선택한 파티 번호
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public UNIT_DATA_S[] aUnitData;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public UNIT_ITEM_DATA_S[] aUnitEquip;
        public byte byLeaderSlotIdx;

        /// <summary>
        /// The three arrays get six elements each, as SizeConst requires. The elements of aUnitData
        /// and aUnitEquip are left as default values and are not built with their (true)
        /// constructors, unlike ARENA_FIND_MATCH_UNIT_RES_S_TO_C below.
        /// </summary>
        public BATTLE_ARENA_MATCH_DATA(bool b) {
            this.szName = String.Empty;
            this.unit_serial = new long[6];
            this.wLv = 0;
            this.nRank = 0;
            this.byPartyIdx = 0;
            this.aUnitData = new UNIT_DATA_S[6];
            this.aUnitEquip = new UNIT_ITEM_DATA_S[6];
            this.byLeaderSlotIdx = 0;
        }
    }
    
    //원정의뢰할 회수 정보 업데이트 정보
    [Serializable, StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct ARENA_UPDATE_COUNT_RES_S_TO_C {
        public int nResult;
        public byte byType;                     // 1 : 원징의뢰, 2 : 결투신청
        public int  nRemainCnt;                 // 남은 횟수
        public long lLastBattleArena;           // 다음 횟수 충전 시간
        public int  nInitRemainCnt;
        public int  nInitCooltimeCnt;

        public int nGem;
        public int nArenaTodayCnt;
        public long lCurrServerTime;
        
        /// <summary>
        /// The struct has no strings or arrays, so this produces the same all-zero value as
        /// default.
        /// </summary>
        public ARENA_UPDATE_COUNT_RES_S_TO_C(bool b) {
            nResult = 0;
            byType = 0;
            nRemainCnt = 0;
            lLastBattleArena = 0;
            nInitCooltimeCnt = 0;
            nInitRemainCnt = 0;
            nGem = 0;
            nArenaTodayCnt = 0;
            lCurrServerTime = 0;
        }
    }

    //원정대전, 상대찾기 응답
    [Serializable, StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct ARENA_FIND_MATCH_UNIT_RES_S_TO_C {
        public int nResult;
        public byte byState;                                     // 공격 or 방어

        public int nRank;                       // 나의 순위
        /// <summary>
        /// Fourteen UTF-16 characters including the terminator, so at most 13 name characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
        public string szName;                   // 이름
        public byte byClass;                    // 직업 enum EUNIT_CLASS_TYPE
        public ushort wUserLv;                   // 대표 유닛의 레벨


        public byte byLeaderIdx_0;                       // 1 파티의 리더 슬롯번호
        public byte byLeaderIdx_1;                       // 2 파티의 리더 슬롯번호
        public byte byLeaderIdx_2;                       // 3 파티의 리더 슬롯번호
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public UNIT_DATA_S[] aParty_0_Unit;             // 1 파티 정보
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public UNIT_DATA_S[] aParty_1_Unit;             // 2 파티 정보
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public UNIT_DATA_S[] aParty_2_Unit;             // 3 파티 정보

        /// <summary>
        /// Every element of all three party arrays is built with UNIT_DATA_S(true), so each slot
        /// starts initialized rather than as a default value.
        /// </summary>
        public ARENA_FIND_MATCH_UNIT_RES_S_TO_C(bool b) {
            nResult = 0; 

            aParty_0_Unit = new UNIT_DATA_S[6];
            for (int i = 0; i < 6; i++)
                aParty_0_Unit[i] = new UNIT_DATA_S(true);
            aParty_1_Unit = new UNIT_DATA_S[6];
            for (int i = 0; i < 6; i++)
                aParty_1_Unit[i] = new UNIT_DATA_S(true);
            aParty_2_Unit = new UNIT_DATA_S[6];
            for (int i = 0; i < 6; i++)
                aParty_2_Unit[i] = new UNIT_DATA_S(true);

            nRank = 0;
            szName = String.Empty;
            byLeaderIdx_0 = 0;
            byLeaderIdx_1 = 0;
            byLeaderIdx_2 = 0;
            // Unlike the other fields, byClass is not zeroed here; a freshly built response starts
            // with 23.
            byClass = 23;
            wUserLv = 0;
            byState = 0;
        }
    }

    //원정대전, 상대찾기 유닛 장비 정보 응답
    [Serializable, StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct ARENA_FIND_MATCH_ITEM_RES_S_TO_C {
        public int nResult;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
        public string szName;                   // 이름 

        public byte byEnemyIdx;
        public byte byPartyIdx;                          // 파티 번호 추가함
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public UNIT_ITEM_DATA_S[] aEquip;
        /// <summary>
        /// There are five soul stone slots against six equipment slots, so loops over these two
        /// arrays need separate bounds.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public ITEM_DATA_S[] aSoulStone;
        /// <summary>
        /// Unlike ARENA_USER_ITEM_INFO_RES_S_TO_C, this constructor fills each equipment and soul
        /// stone slot with its (true) constructor rather than leaving default elements.
        /// </summary>
        public ARENA_FIND_MATCH_ITEM_RES_S_TO_C(bool b) {
            nResult = 0;

            szName = String.Empty;
            byEnemyIdx = 0;
            byPartyIdx = 0;
            aEquip = new UNIT_ITEM_DATA_S[6];
            for (int i = 0; i < 6; i++)
                aEquip[i] = new UNIT_ITEM_DATA_S(true);
            aSoulStone = new ITEM_DATA_S[5];
            for (int i = 0; i < 5; i++)
                aSoulStone[i] = new ITEM_DATA_S(true);
        }
    }

    //원정대전, 원정의뢰 유닛 정보 응답
    [Serializable, StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct ARENA_USER_INFO_RES_S_TO_C {
        public int nResult;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
        public string szUserName;               // 이름 

        /// <summary>
        /// Thirty-one characters including the terminator, so at most 30 comment characters are
        /// kept.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
        public string szComment;                // 인삿말 

        public int nRank;                       // 계급 
        public byte byLevel;                    // 레벨 
        public int nExp;                        // 경험치 

        public byte byLeaderSlot_0;             // 1 파티의 리더 슬롯번호 
        public byte byLeaderSlot_1;             // 2 파티의 리더 슬롯번호 
        public byte byLeaderSlot_2;             // 3 파티의 리더 슬롯번호 
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public UNIT_DATA_S[] aParty_0_Unit;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public UNIT_DATA_S[] aParty_1_Unit;
        [MarshalAs (UnmanagedType.ByValArray, SizeConst = 6)]
        public UNIT_DATA_S[] aParty_2_Unit;

        public UNIT_DATA_S LeaderUnitData;
        public UNIT_ITEM_DATA_S LeaderUnitItemData;

        /// <summary>
        /// Sixteen characters including the terminator, so guild names are limited to 15
        /// characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szGuildName;              // 길드 이름

        /// <summary>
        /// bAlloc is passed on only to the LeaderUnitData and LeaderUnitItemData constructors. The
        /// three party arrays are always allocated with six default elements, whatever bAlloc is.
        /// </summary>
        public ARENA_USER_INFO_RES_S_TO_C(bool bAlloc) {
            nResult = 0;

            nRank = 0;
            byLevel = 0;
            szUserName = String.Empty;
            szComment = String.Empty;
            nExp = 0;

            byLeaderSlot_0 = 0;
            byLeaderSlot_1 = 0;
            byLeaderSlot_2 = 0;
            aParty_0_Unit = new UNIT_DATA_S[6];
            aParty_1_Unit = new UNIT_DATA_S[6];
            aParty_2_Unit = new UNIT_DATA_S[6];

            LeaderUnitData = new UNIT_DATA_S(bAlloc);
            LeaderUnitItemData = new UNIT_ITEM_DATA_S(bAlloc);
            szGuildName = String.Empty;
        }
    }

    // 원정대전, 원정의뢰 유례 아이템 정보 
    [Serializable, StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct ARENA_USER_ITEM_INFO_REQ_C_TO_S {
        /// <summary>
        /// The CLIENT_PACKET header is the first field, so it occupies the start of the marshaled
        /// bytes ahead of byDID.
        /// </summary>
        public CLIENT_PACKET c;
        public byte byDID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
        public string szUserName;              // 이름 

        public byte byPartyIdx;                         // 파티 번호 추가함
        public ARENA_USER_ITEM_INFO_REQ_C_TO_S(bool bAlloc) {
            c = new CLIENT_PACKET(true);
            // Reads byDID from the static User.data once, at construction. A later change to
            // User.data.byDID does not reach an instance that already exists.
            byDID = User.data.byDID;

            szUserName = String.Empty;
            byPartyIdx = 0;
        }
    }

    //원정대전, 원정의뢰 유닛 정보 응답
    [Serializable, StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct ARENA_USER_ITEM_INFO_RES_S_TO_C {
        public int nResult;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
        public string szUserName;              // 이름 
        
        public byte byPartyIdx;                         // 파티 번호 추가함
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public UNIT_ITEM_DATA_S[] aUnitItemData;        // 유닛 장비 정보
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public ITEM_DATA_S[] aSoulStone;                // 소울스톤 정보
        /// <summary>
        /// Both arrays are sized to match SizeConst (6 and 5), but their elements stay default
        /// values and are not individually constructed.
        /// </summary>
        public ARENA_USER_ITEM_INFO_RES_S_TO_C(bool bAlloc) {
            nResult = 0;

            szUserName = String.Empty;
            byPartyIdx = 0;
            aUnitItemData = new UNIT_ITEM_DATA_S[6];
            aSoulStone = new ITEM_DATA_S[5];
        }
    }

    //원정대전 랭크 : 월드서버에 리스트 요청후 수신
    //원정대전 상위 100 랭크
    [Serializable, StructLayout (LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct BATTLE_ARENA_RANK_LIST_DATA {
        /// <summary>
        /// This struct has no constructor, so szUserName is null until Init is called. Call Init on
        /// a new value before marshaling it or reading the name.
        /// </summary>
        [MarshalAs (UnmanagedType.ByValTStr, SizeConst = 14)]
        public string szUserName;           // 유저이름
        public int nLv;                           // 대표유닛 레벨
        public int nRank;                          // 나의 랭크
        public int nUnitIdx;                       // 대표 유닛 인덱스
        public int nUnitLv;                        // 대표유닛 레벨

        /// <summary>
        /// Resets the value in place. Calling it on a copy taken from an array or list leaves the
        /// stored element unchanged.
        /// </summary>
        public void Init() {
            szUserName = string.Empty;
            nLv = 0;
            nRank = 0;
            nUnitIdx = 0;
            nUnitLv = 0;
        }
    }

    [Serializable, StructLayout (LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct BATTLE_ARENA_RECORD_LIST_DATA {
        [MarshalAs (UnmanagedType.ByValTStr, SizeConst = 14)]
        public string szUserName;           // 유저이름

        [MarshalAs (UnmanagedType.ByValTStr, SizeConst = 14)]
        public string szTargetName;           // 상대 유저이름
        public ushort wLv;                               // 대표유닛 레벨
        public int nRank;                                  // 나의 랭크
        public ushort wUnitIdx;                          // 대표 유닛 인덱스
        public ushort wUnitLv;                           // 대표유닛 레벨
        /// <summary>
        /// Stored as a long and reset to 0 by Init; the shown code does not fix its time unit.
        /// </summary>
        public long tBattleTime;                        // 배틀시간
        public byte byResut;                             // 결과, 승패, 기권포기

        /// <summary>
        /// Both name fields become empty, which avoids null strings in the two ByValTStr fields.
        /// </summary>
        public void Init() {
            szUserName = string.Empty;
            szTargetName = string.Empty;
            wLv = 0;
            nRank = 0;
            wUnitIdx = 0;
            wUnitLv = 0;
            tBattleTime = 0;
            byResut = 0;
        }
    }

    /// <summary> 리더 유닛정보 미사용 임의 추가 구조체(닉네임 조회팝업에서 사용) </summary>
	public struct ARENA_RANK_DATA {
        /// <summary>
        /// szUserName has no MarshalAs, so unlike the packet structs above it has no fixed
        /// character count and is not limited to 13 characters.
        /// </summary>
        public string szUserName;               //< 유저이름
        public byte byLevel;					//< 대표유닛 레벨
        public int nRanking;					//< 계급(대표누적점수)
        public int nScore;						//< 승점
        public int nJoinNum;					//< 대전횟수
        public byte byArenaClass;               //< 원정대전 클래스( EArenaClass )
        public long tLastLogin;					//< 마지막 로그인 시간
        public LEADER_UNIT_DATA LeaderUnitData;  //< 리더 정보

        /// <summary>
        /// Only LeaderUnitData needs construction. It is always built with true, whatever bAlloc
        /// is.
        /// </summary>
        public ARENA_RANK_DATA (bool bAlloc) {
            this.szUserName = String.Empty;
            this.byLevel = 0;
            this.nRanking = 0;
            this.nScore = 0;
            this.nJoinNum = 0;
            this.byArenaClass = 0;
            this.tLastLogin = 0;
            this.LeaderUnitData = new LEADER_UNIT_DATA (true);
        }
    }
}
