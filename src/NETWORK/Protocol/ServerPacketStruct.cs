/*
 * Declares the fixed-layout packet structs the client reads from the server (names ending in _S or
 * _S_TO_C) and the plain managed structs that game code keeps, each managed struct having a
 * constructor that copies one packet struct. The packet structs use sequential layout with Pack=1,
 * so field order and field types alone fix the byte image, and inline arrays and strings have
 * fixed sizes through MarshalAs. The constructors taking an unused bool exist to allocate those
 * arrays and set start values, because default(T) leaves array fields null and the fixed-length
 * loops here would throw on them. Copy methods overwrite an already-built instance in place and
 * never reallocate.
 */
using System;
using System.Runtime.InteropServices;

namespace NETWORK.Protocol
{
	/* ======================================================
	  [ CARD ]
	====================================================== */

	[Serializable, StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode, Pack=1)]
    public struct CARD_DATA_S
    {
        /// <summary>
        /// With Pack=1 there is no padding, so this struct is 2+8+1+8+4+16 = 39 bytes on the wire;
        /// reordering fields or changing a type changes every offset after it.
        /// </summary>
        public ushort wIdx;
        public long Serial;
        public byte byState;
        public long tDate;

        /// <summary>
        /// ByValArray stores the elements inline; writing the struct through the marshaler throws
        /// if the managed array length differs from SizeConst, so keep these arrays at exactly 4
        /// elements.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] aOptionType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=4)]
        public float[] aOptionValue;

	    /// <summary>
	    /// The bool value is ignored; calling this constructor is what gives the two arrays their
	    /// required length of 4.
	    /// </summary>
	    public CARD_DATA_S(bool b)
	    {
	        wIdx = 0;
	        Serial = 0;
	        byState = 0;
	        tDate = 0;
	        aOptionType = new byte[4];
	        aOptionValue = new float[4];
	        for (int i = 0; i < 4; ++i)
	        {
	            // Option types start at 0xff rather than 0, the same start value used for the
	            // empty bytes in the soul scroll structs below.
	            aOptionType[i] = 0xff;
                aOptionValue[i] = 0.0f;
	        }
	    }
    }

    #region CARD_DATA
    /// <summary>
    /// Managed copy of CARD_DATA_S with no layout attributes, so it is not meant to be marshaled
    /// directly.
    /// </summary>
    public struct CARD_DATA
    {
        public ushort wIdx;
        public long Serial;
        public byte byState;
        public long tDate;

        public byte[] aOptionType;
        public float[] aOptionValue;

        public CARD_DATA(bool b)
        {
            wIdx = 0;
            Serial = 0;
            byState = 0;
            tDate = 0;
            aOptionType = new byte[4];
            aOptionValue = new float[4];
            for (int i = 0; i < 4; ++i)
            {
                aOptionType[i] = 0xff;
                aOptionValue[i] = 0.0f;
            }
        }
        /// <summary>
        /// Allocates new arrays and copies them element by element, so the result shares no array
        /// with the packet struct; a source built with default() has null arrays and throws here.
        /// </summary>
        public CARD_DATA(CARD_DATA_S cardData)
        {
            wIdx = cardData.wIdx;
            Serial = cardData.Serial;
            byState = cardData.byState;
            tDate = cardData.tDate;
            aOptionType = new byte[4];
            aOptionValue = new float[4];
            for (int i = 0; i < 4; ++i)
            {
                aOptionType[i] = cardData.aOptionType[i];
                aOptionValue[i] = cardData.aOptionValue[i];
            }
        }

        /// <summary>
        /// Writes into this instance's existing arrays, so the target must come from a constructor.
        /// Because arrays are references, calling this on a struct copy (for example a list element
        /// read through its indexer) updates the shared arrays but not the scalar fields of the
        /// stored value.
        /// </summary>
        public void Copy(CARD_DATA cardData)
        {
            wIdx = cardData.wIdx;
            Serial = cardData.Serial;
            byState = cardData.byState;
            tDate = cardData.tDate;
            for (int i = 0; i < 4; ++i)
            {
                aOptionType[i] = cardData.aOptionType[i];
                aOptionValue[i] = cardData.aOptionValue[i];
            }
        }
	}
    #endregion

    [Serializable, StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct CARDINVEN_RES_S_TO_C
    {
	    /// <summary>
	    /// Header of 4+1+1+2 = 8 bytes before the card array, giving 8 + 15*39 = 593 bytes in
	    /// total.
	    /// </summary>
	    public int nResult;
        public byte byStep;
        public byte byEnd;
        public ushort wCount;

		/// <summary>
		/// Always 15 entries on the wire whatever wCount holds; wCount is the field that says how
		/// many entries are meant to be read.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=15)]
		public CARD_DATA_S[] aCard;

        public CARDINVEN_RES_S_TO_C(bool bAlloc)
        {
            nResult = 0;
            byStep = 0;
            byEnd = 0;
            wCount = 0;
            // Every slot must be a constructed CARD_DATA_S, since a default element has null
            // arrays and marshaling the response would fail on it.
            aCard = new CARD_DATA_S[15];
            for (int i = 0; i < 15; ++i)
            {
                aCard[i] = new CARD_DATA_S(true);
            }
        }
    }




	/* ======================================================
	[ ITEM (Piece) ]
	====================================================== */

	[Serializable, StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct PIECEINVEN_RES_S_TO_C
	{
		/// <summary>
		/// Same 8-byte header and 15-slot shape as the card inventory response, with ITEM_DATA_S
		/// entries.
		/// </summary>
		public int nResult;
		public byte byStep;
		public byte byEnd;
		public ushort wCount;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
		public ITEM_DATA_S[] aPiece;

		public PIECEINVEN_RES_S_TO_C(bool bAlloc)
		{
			nResult = 0;
			byStep = 0;
			byEnd = 0;
			wCount = 0;
			aPiece = new ITEM_DATA_S[15];

			for (int i = 0; i < 15; ++i)
			{
				// Each slot is built through its bool constructor for the same reason as the card
				// slots above.
				aPiece[i] = new ITEM_DATA_S(true);
			}
		}
	}

    /* ======================================================
      [ ITEM (SoulScroll) ]
    ====================================================== */

    [Serializable,	StructLayout(LayoutKind.Sequential,CharSet=CharSet.Unicode,Pack=1)]
    public struct SOUL_SCROLL_DATA_S {
        /// <summary>
        /// Packed size is 1+1+5+8*5 = 47 bytes per scroll.
        /// </summary>
        public byte byIdx;
        public byte byType;
        [MarshalAs(UnmanagedType.ByValArray,SizeConst=5)]
        public byte[] aLock;
        [MarshalAs(UnmanagedType.ByValArray,SizeConst=5)]
        public long[] aEquip;


        public SOUL_SCROLL_DATA_S(bool b) {
            // Index, type and all five lock bytes start at 0xff, and equip entries start at 0.
            byIdx = 0xff;
            byType = 0xff;
            aLock = new byte[5];
            aEquip = new long[5];
            for(int i = 0; i < 5; ++i) {
                aLock[i] = 0xff;
                aEquip[i] = 0;
            }
	    }
    }

    /* ======================================================
      [ SOUL_SCROLL ]
    ====================================================== */

    #region SOUL_SCROLL_DATA
    public struct SOUL_SCROLL_DATA {
        /// <summary>
        /// Managed mirror of SOUL_SCROLL_DATA_S, used the same way as CARD_DATA.
        /// </summary>
        public byte byIdx;
        public byte byType;
        [MarshalAs(UnmanagedType.ByValArray,SizeConst=5)]
        public byte[] aLock;
        [MarshalAs(UnmanagedType.ByValArray,SizeConst=5)]
        public long[] aEquip;

        public SOUL_SCROLL_DATA(bool b) {
            byIdx = 0xff;
            byType = 0xff;
            aLock = new byte[5];
            aEquip = new long[5];
            for(int i = 0; i < 5; ++i) {
                aLock[i] = 0xff;
                aEquip[i] = 0;
            }
        }
        /// <summary>
        /// Copies exactly five lock and equip entries into fresh arrays; a shorter source array
        /// throws IndexOutOfRangeException.
        /// </summary>
        public SOUL_SCROLL_DATA(SOUL_SCROLL_DATA_S scroll) {
            byIdx = scroll.byIdx;
            byType = scroll.byType;
            aLock = new byte[5];
            aEquip = new long[5];
            for(int i = 0; i < 5; ++i) {
                aLock[i] = scroll.aLock[i];
                aEquip[i] = scroll.aEquip[i];
            }
	    }

	    /// <summary>
	    /// Like CARD_DATA.Copy, this reuses the existing arrays, so the target must have been
	    /// constructed first.
	    /// </summary>
	    public void Copy(SOUL_SCROLL_DATA scroll)
		{
			byIdx = scroll.byIdx;
			byType = scroll.byType;
			for (int i = 0; i < 5; ++i)
			{
				aLock[i] = scroll.aLock[i];
				aEquip[i] = scroll.aEquip[i];
			}
		}
    }
    #endregion

    /* ======================================================
      [ SOULSCROLL ]
    ====================================================== */

    [Serializable,	StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode, Pack=1)]
    public struct SOULSCROLL_RES_S_TO_C {
	    /// <summary>
	    /// 4-byte result code plus four scrolls of 47 bytes, 192 bytes in all.
	    /// </summary>
	    public int nResult;
        [MarshalAs(UnmanagedType.ByValArray,SizeConst=4)]
        public SOUL_SCROLL_DATA_S[] aSoulScroll;

        public SOULSCROLL_RES_S_TO_C(bool bAlloc) {
            nResult = 0;
            aSoulScroll = new SOUL_SCROLL_DATA_S[4];
            for(int i = 0; i < 4; ++i) {
                aSoulScroll[i] = new SOUL_SCROLL_DATA_S(true);
            }
	    }
    }

    [Serializable, StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode, Pack=1)]
    public struct SOULSCORLL_UNLOCK_RES_S_TO_C
    {
        /// <summary>
        /// Field for field the same layout as SOULSCROLL_RES_S_TO_C, so both responses are 192
        /// bytes and carry four scrolls each.
        /// </summary>
        public int nResult;
        [MarshalAs(UnmanagedType.ByValArray,SizeConst=4)]
        public SOUL_SCROLL_DATA_S[] aSoulScroll;

        public SOULSCORLL_UNLOCK_RES_S_TO_C(bool bAlloc) {
            nResult = 0;
            aSoulScroll = new SOUL_SCROLL_DATA_S[4];
            for(int i = 0; i < 4; ++i) {
                aSoulScroll[i] = new SOUL_SCROLL_DATA_S(true);
            }
    	}
    }

    [Serializable, StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode, Pack=1)]
	public struct SOULSTONEINVEN_RES_S_TO_C
	{
		/// <summary>
		/// Same 8-byte header and 15-slot ITEM_DATA_S array as the piece inventory response.
		/// </summary>
		public int nResult;
		public byte byStep;
		public byte byEnd;
		public ushort wCount;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
		public ITEM_DATA_S[] aSoulStone;

		public SOULSTONEINVEN_RES_S_TO_C(bool bAlloc)
		{
			nResult = 0;
			byStep = 0;
			byEnd = 0;
			wCount = 0;
			aSoulStone = new ITEM_DATA_S[15];

			for (int i = 0; i < 15; ++i)
			{
                aSoulStone[i] = new ITEM_DATA_S(true);
			}
		}
	}

    /* ======================================================
      [ STAGE ]
    ====================================================== */

    #region STAGE_DATA
    public struct STAGE_DATA
    {
        /// <summary>
        /// Managed stage record built from STAGE_DATA_S; the Korean comments name each field.
        /// </summary>
        public ushort wIdx;			            // 스테이지 Idx
        public byte byState;		            // 스테이지 상태
        public byte byLevel;                    // 스테이지 내의 레벨
        public ushort wCurProcCnt;              // 진행 횟수
        public byte byBossClear;                // 보스를 클리어 했었는지여부
        public ushort wExp;                     // 경험치
        public byte byLvMaxReward;              // 최고레벨에서 리워드를 받았는지 여부
        public byte byRank;                     // 랭크



	    /// <summary>
	    /// byLevel starts at 1 while every other field starts at 0.
	    /// </summary>
	    public STAGE_DATA(bool b)
	    {
	        wIdx = 0;
	        byState = 0;
	        byLevel = 1;
	        wCurProcCnt = 0;
	        byBossClear = 0;
            wExp = 0;
            byLvMaxReward = 0;
            byRank = 0;
	    }

        /// <summary>
        /// Straight field copy; every field is a value type, so the result is fully independent of
        /// the source.
        /// </summary>
        public STAGE_DATA(STAGE_DATA_S d)
        {
            wIdx = d.wIdx;
            byState = d.byState;
            byLevel = d.byLevel;
            wCurProcCnt = d.wCurProcCnt;
            byBossClear = d.byBossClear;
            wExp = d.wExp;
            byLvMaxReward = d.byLvMaxReward;
            byRank = d.byRank;
        }

        // Init
        public void Init()
        {
            // Resets to the same values as the bool constructor, byLevel = 1 included; keep the
            // two in step when fields are added.
            wIdx = 0;
            byState = 0;
            byLevel = 1;
            wCurProcCnt = 0;
            byBossClear = 0;
            wExp = 0;
            byLvMaxReward = 0;
            byRank = 0;
        }
    }
    #endregion

    /* ======================================================
      [ QUEST ]
    ====================================================== */

    #region QUEST_DATA
    public struct QUEST_DATA
    {
        /// <summary>
        /// byType uses 0xff as its start value, unlike the other fields.
        /// </summary>
        public byte byType;
	    public byte byStep;
        public int nGoalCnt;
        public byte byState;
        public byte byChapter;
        public long tClearTime;
        public byte byRepeatCnt;


        public QUEST_DATA(bool b)
        {
            byType = 0xff;
            byStep = 0;
	        nGoalCnt = 0;
            byState = 0;
            byChapter = 0;
            tClearTime = 0;
            byRepeatCnt = 0;
        }

        /// <summary>
        /// Field-by-field copy from QUEST_DATA_S with no conversion or range check.
        /// </summary>
        public QUEST_DATA(QUEST_DATA_S d)
        {
            byType = d.byType;
            byStep = d.byStep;
	        nGoalCnt = d.nGoalCnt;
            byState = d.byState;
            byChapter = d.byChapter;
            tClearTime = d.tClearTime;
            byRepeatCnt = d.byRepeatCnt;
        }

        // Init
        public void Init()
        {
            // Same start values as the bool constructor, including byType = 0xff.
            byType = 0xff;
            byStep = 0;
    	    nGoalCnt = 0;
            byState = 0;
            byChapter = 0;
            tClearTime = 0;
            byRepeatCnt = 0;
        }
    }
    #endregion

	#region FRIEND_DATA
	public struct FRIEND_DATA
	{
		/// <summary>
		/// Friend record with a nested leader unit; byFlag holds a FRIEND_FLAG value as a raw byte.
		/// </summary>
		public string szFriendName;
		public byte byLevel;
        public long tLastLogin;
		public byte byFlag;
	    public long tHCoin;
	    public long tExplore;
        public UNIT_DATA leaderUnitData;

		/// <summary>
		/// byFlag is a byte, so comparisons against these members need an explicit cast, for
		/// example (FRIEND_FLAG)byFlag == FRIEND_FLAG.ACCEPT_WAIT.
		/// </summary>
		public enum FRIEND_FLAG // 친구 상태
		{
			NORMAL = 0,
			REQUEST_WAIT = 1,
			ACCEPT_WAIT = 2
		}

	    public FRIEND_DATA(bool b)
	    {
	        szFriendName = string.Empty;
	        byLevel = 0;
            tLastLogin = 0;
	        byFlag = 0;
	        tHCoin = 0;
	        tExplore = 0;
	        // The leader unit is built through its own bool constructor rather than left as
	        // default(UNIT_DATA).
	        leaderUnitData = new UNIT_DATA(true);
	    }

        public FRIEND_DATA(FRIEND_DATA_S d)
        {
            szFriendName = d.szFriendName;
            byLevel = d.byLevel;
            tLastLogin = d.tLastLogin;
            byFlag = d.byFlag;
            tHCoin = d.tHCoin;
            tExplore = d.tExplore;
            // The leader unit is converted through the UNIT_DATA constructor that takes the
            // packet's leaderUnitData.
            leaderUnitData = new UNIT_DATA(d.leaderUnitData);
        }

        public void Init()
        {
            szFriendName = string.Empty;
            byLevel = 0;
            tLastLogin = 0;
            byFlag = 0;
            tHCoin = 0;
            tExplore = 0;
            // Init assigns a new UNIT_DATA, so any other holder of the previous leader data keeps
            // its own value.
            leaderUnitData = new UNIT_DATA(true);
        }
	}
	#endregion
	/* ======================================================
   [ GIFT ]
  ====================================================== */
	#region GIFT_DATA
	public struct GIFT_DATA
	{
		public long nSerial;
        public string szName;
		public string szSender;
		public ushort wIndex;
		public int nCount;
		public long tDate;

        public byte byGiftType;
        public int nRewardType;
        public long tTimeLift;

		public string szTitle;

        public GIFT_DATA(bool b)
        {
            nSerial = 0;
	        szName = string.Empty;
	        szSender = string.Empty;
	        wIndex = 0;
	        nCount = 0;
	        tDate = 0;
            byGiftType = 0;
            // nRewardType starts at 2 and tTimeLift at -1, so a fresh GIFT_DATA is not all zero;
            // code checking for an unset gift must compare against these values.
            nRewardType = 2;
            tTimeLift = -1;
            szTitle = string.Empty;
        }

	    public GIFT_DATA(GIFT_DATA_S d)
	    {
	        // Direct copy of every field from GIFT_DATA_S, strings included.
	        nSerial = d.nSerial;
	        szName = d.szName;
	        szSender = d.szSender;
	        wIndex = d.wIndex;
	        nCount = d.nCount;
	        tDate = d.tDate;
	        byGiftType = d.byGiftType;
            nRewardType = d.nRewardType;
            tTimeLift = d.tTimeLift;
	        szTitle = d.szTitle;
	    }
	}
	#endregion
	/* ======================================================
  [ RECEIVED NOTE ]
  ====================================================== */
	#region NOTE_DATA
	public struct NOTE_DATA
	{
		public string strName;
		public string strSender;
		public string strMessage;
		public byte byNoteType;
		public long time;

	    public NOTE_DATA(bool b)
	    {
	        // Strings start empty rather than null, so callers can read their Length without a
	        // null check.
	        strName = string.Empty;
	        strSender = string.Empty;
	        strMessage = string.Empty;
	        byNoteType = 0;
	        time = 0;
	    }

	    public NOTE_DATA(NOTE_DATA_S d)
	    {
	        strName = d.strName;
	        strSender = d.strSender;
	        strMessage = d.strMessage;
	        byNoteType = d.byNoteType;
	        time = d.time;
	    }
	}
	#endregion

	/* ======================================================
[ BATTLE_RECORD ]
====================================================== */

	#region BATTLE_RECORD_INFO_S
	[Serializable, StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct BATTLE_RECORD_INFO_S
	{
		/// <summary>
		/// Packed size is 8 + 28 + 1 + 2 + 1 + 2 + 4 = 46 bytes.
		/// </summary>
		public long RoomSerial;		// 방 번호
		/// <summary>
		/// ByValTStr with the Unicode charset reserves 14 UTF-16 units (28 bytes), and one of them
		/// holds the terminator, so at most 13 characters survive marshaling and longer names are
		/// truncated.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szName;		// 계정명
		public byte byLv;			// 레벨
		public ushort wUnitIdx;		// 대표카드
		public byte byUnitLv;		// 대표카드 레벨
		public ushort wBattleCnt;	// 리더 출격 수
		public int nAccumDmg;		// 누적 대미지


		public BATTLE_RECORD_INFO_S(bool bAlloc)
		{
			RoomSerial = 0;
			szName = string.Empty;
			byLv = 0;
			wUnitIdx = 0;
			byUnitLv = 0;
			wBattleCnt = 0;
			nAccumDmg = 0;
		}

		/// <summary>
		/// Builds the packet form from the managed form; szName is not length-checked here, so any
		/// limit applies only when the struct is marshaled.
		/// </summary>
		public BATTLE_RECORD_INFO_S(BATTLE_RECORD_INFO d)
		{
			RoomSerial = d.RoomSerial;
			szName = d.szName;
			byLv = d.byLv;
			wUnitIdx = d.wUnitIdx;
			byUnitLv = d.byUnitLv;
			wBattleCnt = d.wBattleCnt;
			nAccumDmg = d.nAccumDmg;
		}
	}
	#endregion

	#region BATTLE_RECORD_INFO
	public struct BATTLE_RECORD_INFO
	{
		public long RoomSerial;		// 방 번호
		public string szName;		// 계정명
		public byte byLv;			// 레벨
		public ushort wUnitIdx;		// 대표카드
		public byte byUnitLv;		// 대표카드 레벨
		public ushort wBattleCnt;	// 리더 출격 수
		public int nAccumDmg;		// 누적 대미지

		public BATTLE_RECORD_INFO(bool bAlloc)
		{
			RoomSerial = 0;
			szName = string.Empty;
			byLv = 0;
			wUnitIdx = 0;
			byUnitLv = 0;
			wBattleCnt = 0;
			nAccumDmg = 0;
		}

		/// <summary>
		/// Inverse of the packet constructor above; the two together convert between the forms with
		/// no field changed.
		/// </summary>
		public BATTLE_RECORD_INFO(BATTLE_RECORD_INFO_S d)
		{
			RoomSerial = d.RoomSerial;
			szName = d.szName;
			byLv = d.byLv;
			wUnitIdx = d.wUnitIdx;
			byUnitLv = d.byUnitLv;
			wBattleCnt = d.wBattleCnt;
			nAccumDmg = d.nAccumDmg;
		}
	}
	#endregion

	#region BATTLE_ROOM_DATA
	/// <summary>
	/// Managed battle room record; szCreater and szMvp start empty and otherwise come directly from
	/// BATTLE_ROOM_DATA_S.
	/// </summary>
	public struct BATTLE_ROOM_DATA
	{
		public long RoomSerial;		// 방 번호
		public long tCreate;		// 생성 시간
		public string szCreater;	// 리더명
		public ushort wStageIdx;	// 스테이지
		public ushort wItemIdx;		// 유물
		public ushort wBaseLv;		// 평균 레벨
		public byte byState;		// 상태

		public byte byServerIdx;	// 서버 인덱스
		public string szMvp;		// MVP 정보

		public BATTLE_ROOM_DATA(bool bAlloc)
		{
			RoomSerial = 0;
			tCreate = 0;
			szCreater = string.Empty;
			wStageIdx = 0;
			wItemIdx = 0;
			wBaseLv = 0;
			byState = 0;
			byServerIdx = 0;
			szMvp = string.Empty;
		}

		public BATTLE_ROOM_DATA(BATTLE_ROOM_DATA_S d)
		{
			RoomSerial = d.RoomSerial;
			tCreate = d.tCreate;
			szCreater = d.szCreater;
			wStageIdx = d.wStageIdx;
			wItemIdx = d.wItemIdx;
			wBaseLv = d.wBaseLv;
			byState = d.byState;
			byServerIdx = d.byServerIdx;
			szMvp = d.szMvp;
		}
	}
	#endregion

	/* =============================================================================================================
	 [ GOOGLEPLAY]
============================================================================================================= */
	#region GooglePlay Data
	public struct GOOGLEPLAY_DATA
	{
		public byte byType;     // 퀘스트, 업적	
		public int nTotalCount; // 달성도
		public byte bySendState;	// 전송	상태
		public string szQuestPID;	// quest ID

		public GOOGLEPLAY_DATA(bool b)
		{
			// byType starts at 10 rather than 0, so a fresh record does not hold a zero type.
			byType = 10;
			nTotalCount = 0;
			bySendState = 0;
			szQuestPID = string.Empty;
		}

		public GOOGLEPLAY_DATA(GOOGLEPLAY_DATA_S d)
		{
			// Straight copy from GOOGLEPLAY_DATA_S with no validation of type or send state.
			byType = d.byType;
			nTotalCount = d.nTotalCount;
			bySendState = d.bySendState;
			szQuestPID = d.szQuestPID;
		}
	}
	#endregion


}
