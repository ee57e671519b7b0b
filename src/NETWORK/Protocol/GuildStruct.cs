//====================================================================================================
// 파일명 : GuildStruct.cs
// 설  명 : 길드 관련 구조체
//====================================================================================================

/*
Code Convention
http://sourcemaking.com/books/C_sharp_coding_standards_and_programming_guidelines
*/

using System;
using System.Runtime.InteropServices;

namespace NETWORK.Protocol
{
	/// <summary>
	/// Request sent from client to server. With Sequential layout and Pack = 1 the fields go onto
	/// the wire in declaration order with no padding. Reordering a field or changing its type
	/// therefore changes the byte layout the other side has to read.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct UNITINVEN_REQ_C_TO_S		   // C → S - 전체 유닛 정보 요청
	{
		public CLIENT_PACKET c;
		public byte byDID; // 캐릭터 슬롯 번호
		public byte byStep;
		
		/// <summary>
		/// The bool argument is ignored. It only gives the struct a constructor that sets every
		/// field, because default(T) would skip CLIENT_PACKET's own constructor and leave c zeroed.
		/// </summary>
		public UNITINVEN_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			// The slot number is read from User.data when the struct is built, not when it is
			// sent. A request built before the slot changes still carries the old number.
			byDID = User.data.byDID; 
			byStep = 0;
		}
	}

	/// <summary>
	/// Wire form of one unit entry. The ByValArray fields are marshaled inline with fixed lengths
	/// 4, 4 and 7, and an embedded array shorter than its SizeConst makes marshaling throw. Build
	/// instances with the bool constructor; default(UNIT_DATA_S) leaves all three arrays null.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct UNIT_DATA_S
	{
		public ushort wIdx;     // 유닛 ID
		public long Serial;    // 인벤 내 인덱스

		public byte byLevel;
		public int nExp;       // 유닛 경험치
		public byte byEnchant;  // 인챈트 여부 0~3
		public byte byUpgrade;  // 등급
		public int nSpecial;   // 특수작 정보

		public byte bDeath;    // 0 - 정상, 1 - 죽은상태(리버스 시간계산 필요)
		public int nRebirthTime; // 부활 시간 남은거
		public byte bChoice;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public long[] Equip;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public int[] EquipIndex;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
		public int[] aSkillLevel; 
		
		public long tDate;
		
		public int nExSkill; 
		public byte byExSkillLevel;
		
		public ushort wMedalLevel;
		public int nMedalExp;

		/// <summary>
		/// Every aSkillLevel slot and byExSkillLevel start at 1, while every other numeric field
		/// starts at 0. A freshly built entry therefore reads as level 1 in all seven skill slots.
		/// </summary>
		public UNIT_DATA_S(bool b)
		{
			wIdx = 0;
			Serial = 0;
			byLevel = 0;
			nExp = 0;
			byEnchant = 0;
			byUpgrade = 0;
			nSpecial = 0;
			bDeath = 0;
			nRebirthTime = 0;
			bChoice = 0;

			Equip = new long[4];
			for (int i = 0; i < 4; ++i)
				Equip[i] = 0;

			EquipIndex = new int[4];
			for (int i = 0; i < 4; ++i)
				EquipIndex[i] = 0;

			aSkillLevel = new int[7];
			for (int i = 0; i < 7; ++i)
				aSkillLevel[i] = 1;

			tDate = 0;
			
			nExSkill = 0;
			byExSkillLevel = 1;

			wMedalLevel = 0;
			nMedalExp = 0;

		}
	}


	/// <summary>
	/// Managed counterpart of UNIT_DATA_S with no marshaling attributes. Its arrays are ordinary
	/// references, so assigning one UNIT_DATA to another shares Equip, EquipIndex and aSkillLevel
	/// between both values. The converting constructor and Copy move the elements one by one
	/// instead.
	/// </summary>
	public struct UNIT_DATA
	{
		public ushort wIdx;     // 유닛 ID
		public long Serial;    // 인벤 내 인덱스

		public byte byLevel;
		public int nExp;       // 유닛 경험치
		public byte byEnchant;  // 인챈트 여부 0~3
		public byte byUpgrade;  // 등급
		public int nSpecial;   // 특수작 정보

		public byte bDeath;    // 0 - 정상, 1 - 죽은상태(리버스 시간계산 필요)
		public int nRebirthTime; // 부활 시간 남은거
		public byte bChoice;

		public long[] Equip;

		public int[] EquipIndex;

		public int[] aSkillLevel;

		public long tDate;

		public int nExSkill;
		public byte byExSkillLevel;

		public ushort wMedalLevel;
		public int nMedalExp;

		/// <summary>
		/// Uses the same defaults as UNIT_DATA_S(bool) except wMedalLevel, which starts at 1 here
		/// and at 0 there.
		/// </summary>
		public UNIT_DATA( bool b )
		{
			wIdx = 0;
			Serial = 0;
			byLevel = 0;
			nExp = 0;
			byEnchant = 0;
			byUpgrade = 0;
			nSpecial = 0;
			bDeath = 0;
			nRebirthTime = 0;
			bChoice = 0;

			Equip = new long[4];
			for( int i = 0; i < 4; ++i )
				Equip[i] = 0;

			EquipIndex = new int[4];
			for( int i = 0; i < 4; ++i )
				EquipIndex[i] = 0;

			aSkillLevel = new int[7];
			for( int i = 0; i < 7; ++i )
				aSkillLevel[i] = 1;

			tDate = 0;
			nExSkill = 0;
			byExSkillLevel = 1;

			wMedalLevel = 1;
			nMedalExp = 0;
		}

		/// <summary>
		/// Scalars are copied directly, and fresh arrays are filled element by element, so later
		/// changes to data's arrays do not reach this value. data's arrays must hold at least 4, 4
		/// and 7 elements or the loops throw IndexOutOfRangeException. A default data with null
		/// arrays throws NullReferenceException.
		/// </summary>
		public UNIT_DATA(UNIT_DATA_S data)
		{
			wIdx = data.wIdx;
			Serial = data.Serial;
			byLevel = data.byLevel;
			nExp = data.nExp;
			byEnchant = data.byEnchant;
			byUpgrade = data.byUpgrade;
			nSpecial = data.nSpecial;
			bDeath = data.bDeath;
			nRebirthTime = data.nRebirthTime;
			bChoice = data.bChoice;

			Equip = new long[4];
			for (int i = 0; i < 4; ++i)
				Equip[i] = data.Equip[i];

			EquipIndex = new int[4];
			for (int i = 0; i < 4; ++i)
				EquipIndex[i] = data.EquipIndex[i];

			aSkillLevel = new int[7];
			for (int i = 0; i < 7; ++i)
				aSkillLevel[i] = data.aSkillLevel[i];

			tDate = data.tDate;
			nExSkill = data.nExSkill;
			byExSkillLevel = data.byExSkillLevel;

			wMedalLevel = data.wMedalLevel;
			nMedalExp = data.nMedalExp;
		}

		/// <summary>
		/// Overwrites this value in place and reuses its existing arrays, so both sides need arrays
		/// of at least 4, 4 and 7 elements, for example from a constructor. Calling Copy on a
		/// temporary, such as a value read from a property or a List indexer, loses the scalar
		/// changes. The array writes still land, because the temporary shares the same arrays.
		/// </summary>
		public void Copy( UNIT_DATA data )
		{
			wIdx = data.wIdx;
			Serial = data.Serial;
			byLevel = data.byLevel;
			nExp = data.nExp;
			byEnchant = data.byEnchant;
			byUpgrade = data.byUpgrade;
			nSpecial = data.nSpecial;
			bDeath = data.bDeath;
			nRebirthTime = data.nRebirthTime;
			bChoice = data.bChoice;

			for( int i = 0; i < 4; ++i )
				Equip[i] = data.Equip[i];

			for( int i = 0; i < 4; ++i )
				EquipIndex[i] = data.EquipIndex[i];

			for( int i = 0; i < 7; ++i )
				aSkillLevel[i] = data.aSkillLevel[i];

			tDate = data.tDate;
			nExSkill = data.nExSkill;
			byExSkillLevel = data.byExSkillLevel;

			wMedalLevel = data.wMedalLevel;
			nMedalExp = data.nMedalExp;
		}
	}

	/// <summary>
	/// Reduced unit record that keeps only identity, level, enchant, grade, medal level and
	/// equipment serials.
	/// </summary>
	public struct LEADER_UNIT_DATA
	{
		public ushort wIdx;     // 유닛 ID
		public long Serial;    // 인벤 내 인덱스

		public byte byLevel;
		public byte byEnchant;  // 인챈트 여부 0~3
		public byte byUpgrade;  // 등급

		public ushort wMedalLevel;

		public long[] Equip;

		public LEADER_UNIT_DATA( bool b )
		{
			wIdx = 0;
			Serial = 0;
			byLevel = 0;
			byEnchant = 0;
			byUpgrade = 0;
			wMedalLevel = 0;

			// Equip gets four slots, but only indexes 0 and 1 are set, both here and in the
			// conversion below. Slots 2 and 3 keep the zero default of a new array.
			Equip = new long[4];
			Equip[0] = 0;
			Equip[1] = 0;


		}

		/// <summary>
		/// d.Equip must hold at least two elements for the two reads below. Any further serials in
		/// d are not carried over.
		/// </summary>
		public LEADER_UNIT_DATA( LEADER_UNIT_DATA_S d )
		{
			wIdx = d.wIdx;
			Serial = d.Serial;
			byLevel = d.byLevel;
			byEnchant = d.byEnchant;
			byUpgrade = d.byUpgrade;
			wMedalLevel = d.wMedalLevel;

			Equip = new long[4];
			Equip[0] = d.Equip[0];
			Equip[1] = d.Equip[1];
		}
	}


	/// <summary>
	/// Response with a fixed block of 10 unit entries. All 10 are marshaled in every packet;
	/// nothing in the struct ties wCount to how many of them are filled.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct UNITINVEN_RES_S_TO_C		   // C ← S - 전체 유닛 정보
	{
		public int nResult;
		public byte byStep;

		public byte byEnd;
		public ushort wCount;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public UNIT_DATA_S[] aUnit;

		/// <summary>
		/// Builds every entry through UNIT_DATA_S(true), so each nested array has its declared
		/// length before the struct is marshaled.
		/// </summary>
		public UNITINVEN_RES_S_TO_C(bool bAlloc)
		{
			nResult = 0;
			byStep = 0;
			byEnd = 0;
			wCount = 0;

			aUnit = new UNIT_DATA_S[10];

			for (int i = 0; i < 10; ++i)
				aUnit[i] = new UNIT_DATA_S(true);
			
		}
	}
	
	/// <summary>
	/// Same layout and construction as the unit request. The slot number is likewise read from
	/// User.data when the struct is built.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct PETINVEN_REQ_C_TO_S		   // C → S - 펫 정보 요청
	{
		public CLIENT_PACKET c;
		public byte byDID; // 캐릭터 슬롯 번호
		public byte byStep;

		public PETINVEN_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID; 
			byStep = 0;
		}
	}
	
	/// <summary>
	/// Uses the same entry type and the same fields in the same order as UNITINVEN_RES_S_TO_C, so
	/// both responses have an identical byte layout.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct PETINVEN_RES_S_TO_C		   // C ← S - 펫 정보
	{
		public int nResult; // 결과값
		public byte byStep;
		
		public byte byEnd;
		public ushort wCount;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public UNIT_DATA_S[] aUnit; // 펫 인벤 정보

		public PETINVEN_RES_S_TO_C(bool bAlloc)
		{
			nResult = 0;
			byStep = 0;
			byEnd = 0;
			wCount = 0;
			
			aUnit = new UNIT_DATA_S[10];
			for (int i = 0; i < 10; ++i)
				aUnit[i] = new UNIT_DATA_S(true);
		}
	}
	
	[Serializable]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct ITEMINVEN_REQ_C_TO_S		   // C → S - 전체 아이템 정보 요청
	{
		public CLIENT_PACKET c;
		public byte byDID; // 캐릭터 슬롯 번호
		public byte byStep;

		public ITEMINVEN_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID;
			byStep = 0;
		}
	}
	
	/// <summary>
	/// Wire form of one item. Its six inline arrays have fixed lengths 2, 2, 4, 4, 3 and 3 in
	/// declaration order. The constructor assigns fields in a different order, which does not
	/// affect the layout.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct ITEM_DATA_S
	{
		public ushort wIdx; // 아이템 ID
		public long Serial; // 아이템 인벤 내 인덱스

		public int nExp;	// 아이템 경험치
		public int nCount; // 아이템 갯수 경험치

		public int nValue;  // 일반 - 0, 슈퍼 - 아이템에 따른 추가 수치
		public byte byUpgrade;	// 업그레이드 단계
		public byte byState; // 아이템 상태 (공식카페 참고 - 미획득/획득/보유/판매완료 - 서버에만 처리됨)
		public long tDate;  // 아이템 남기는 기한

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public byte[] bLock;  // 잠금 옵션 

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public long[] CardSerial; // 장착된 카드 시리얼

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public byte[] aOptionType; // 추가 옵션타입	(eCardOption 참고)

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public float[] aOptionValue; // 추가 옵션값	(정수, 실수 구분)
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public byte[] aUpExOptionType; // 추가 옵션타입	(eCardOption 참고)

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public float[] aUpExOptionValue; // 추가 옵션값	(정수, 실수 구분)
		
		
		/// <summary>
		/// The arrays come zero-filled from new, so lock bytes, card serials, option types and
		/// option values all start at 0. Unlike the unit entry, no element starts at 1.
		/// </summary>
		public ITEM_DATA_S(bool b)
		{
			wIdx = 0;
			Serial = 0;
			nExp = 0;
			nCount = 0;
			nValue = 0;

			aOptionType = new byte[4];
			aOptionValue = new float[4];

			aUpExOptionType = new byte[3];
			aUpExOptionValue = new float[3];

			bLock = new byte[2];
			CardSerial = new long[2];

			byUpgrade = 0;
			byState = 0;
			tDate = 0;
		}
	}

	/// <summary>
	/// Managed counterpart of ITEM_DATA_S. Its arrays are shared references when the struct is
	/// assigned, just as in UNIT_DATA.
	/// </summary>
	public struct ITEM_DATA
	{
		public ushort wIdx; // 아이템 ID
		public long Serial; // 아이템 인벤 내 인덱스

		public int nExp;	// 아이템 경험치
		public int nCount; // 아이템 갯수 경험치

		public int nValue;  // 일반 - 0, 슈퍼 - 아이템에 따른 추가 수치
		public byte byUpgrade;	// 업그레이드 단계
		public byte byState; // 아이템 상태 (공식카페 참고 - 미획득/획득/보유/판매완료 - 서버에만 처리됨)
		public long tDate;  // 아이템 남기는 기한

		public byte[] bLock;  // 잠금 옵션 

		public long[] CardSerial; // 장착된 카드 시리얼

		public byte[] aOptionType; // 추가 옵션타입	(eCardOption 참고)
		public float[] aOptionValue; // 추가 옵션값	(정수, 실수 구분)

		public byte[] aUpExOptionType; // 소울스톤으로 추가 되는 옵션
		public float[] aUpExOptionValue;

		public ITEM_DATA( bool b )
		{
			wIdx = 0;
			Serial = 0;
			nExp = 0;
			nCount = 0;
			nValue = 0;

			aOptionType = new byte[4];
			aOptionValue = new float[4];

			aUpExOptionType = new byte[3];
			aUpExOptionValue = new float[3];

			bLock = new byte[2];
			CardSerial = new long[2];

			byUpgrade = 0;
			byState = 0;
			tDate = 0;
		}

		/// <summary>
		/// Deep copy from the wire form. The loops are grouped by shared length: 2 for bLock and
		/// CardSerial, 4 for the option pair, 3 for the UpEx pair. If either array of a pair is
		/// shorter than that count, the loop throws IndexOutOfRangeException.
		/// </summary>
		public ITEM_DATA(ITEM_DATA_S itemData)
		{
			wIdx = itemData.wIdx;
			Serial = itemData.Serial;
			nExp = itemData.nExp;
			nCount = itemData.nCount;
			nValue = itemData.nValue;
			byUpgrade = itemData.byUpgrade;
			byState = itemData.byState;
			tDate = itemData.tDate;

			aOptionType = new byte[4];
			aOptionValue = new float[4];

			aUpExOptionType = new byte[3];
			aUpExOptionValue = new float[3];

			bLock = new byte[2];
			CardSerial = new long[2];

			for (int i = 0; i < 2; ++i)
			{
				bLock[i] = itemData.bLock[i];
				CardSerial[i] = itemData.CardSerial[i];
			}

			for (int i = 0; i < 4; ++i)
			{
				aOptionType[i] = itemData.aOptionType[i];
				aOptionValue[i] = itemData.aOptionValue[i];
			}

			for (int i = 0; i < 3; ++i)
			{
				aUpExOptionType[i] = itemData.aUpExOptionType[i];
				aUpExOptionValue[i] = itemData.aUpExOptionValue[i];
			}
		}

		/// <summary>
		/// Copies into the existing arrays. This value must therefore come from a constructor,
		/// because a default ITEM_DATA has null arrays.
		/// </summary>
		public void Copy(ITEM_DATA itemData)
		{
			wIdx = itemData.wIdx;
			Serial = itemData.Serial;
			nExp = itemData.nExp;
			nCount = itemData.nCount;
			nValue = itemData.nValue;
			byUpgrade = itemData.byUpgrade;
			byState = itemData.byState;
			tDate = itemData.tDate;

			for (int i = 0; i < 2; ++i)
			{
				bLock[i] = itemData.bLock[i];
				CardSerial[i] = itemData.CardSerial[i];
			}

			for (int i = 0; i < 4; ++i)
			{
				aOptionType[i] = itemData.aOptionType[i];
				aOptionValue[i] = itemData.aOptionValue[i];
			}

			for (int i = 0; i < 3; ++i)
			{
				aUpExOptionType[i] = itemData.aUpExOptionType[i];
				aUpExOptionValue[i] = itemData.aUpExOptionValue[i];
			}
		}
	};




	/// <summary>
	/// Equipment bundle for one unit: after the unit serial come four item entries and eight card
	/// entries, all inline. The bool constructor builds each nested entry through that entry's own
	/// bool constructor.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct UNIT_ITEM_DATA_S
	{
		public long EquipUnitSerial;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public ITEM_DATA_S[] ItemData;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
		public CARD_DATA_S[] CardData;

		public UNIT_ITEM_DATA_S(bool b)
		{
			EquipUnitSerial = 0;

			ItemData = new ITEM_DATA_S[4];
			for (int i = 0; i < 4; ++i)
				ItemData[i] = new ITEM_DATA_S(true);

			CardData = new CARD_DATA_S[8];
			for (int i = 0; i < 8; ++i)
				CardData[i] = new CARD_DATA_S(true);
		}
	}

	public struct UNIT_ITEM_DATA
	{
		public long EquipUnitSerial;

		public ITEM_DATA[] ItemData;

		public CARD_DATA[] CardData;

		public UNIT_ITEM_DATA( bool b )
		{
			EquipUnitSerial = 0;

			ItemData = new ITEM_DATA[4];
			for( int i = 0; i < 4; ++i )
				ItemData[i] = new ITEM_DATA( true );

			CardData = new CARD_DATA[8];
			for( int i = 0; i < 8; ++i )
				CardData[i] = new CARD_DATA( true );
		}

		/// <summary>
		/// Each item entry gets fresh arrays through ITEM_DATA(ITEM_DATA_S), and each card goes
		/// through its own converting constructor.
		/// </summary>
		public UNIT_ITEM_DATA( UNIT_ITEM_DATA_S data )
		{
			EquipUnitSerial = data.EquipUnitSerial;

			ItemData = new ITEM_DATA[4];
			for( int i = 0; i < 4; ++i )
				ItemData[i] = new ITEM_DATA( data.ItemData[i] );

			CardData = new CARD_DATA[8];
			for( int i = 0; i < 8; ++i )
				CardData[i] = new CARD_DATA( data.CardData[i] );
		}

		/// <summary>
		/// Resets to an empty bundle. The outer arrays are kept when present, but every element is
		/// replaced by a newly built entry, so each slot gets new inner arrays. An existing outer
		/// array shorter than 4 or 8 throws IndexOutOfRangeException.
		/// </summary>
		public void Init()
		{
			EquipUnitSerial = 0;
			if (ItemData == null)
				ItemData = new ITEM_DATA[4];

			for (int i = 0; i < 4; ++i)
				ItemData[i] = new ITEM_DATA(true);

			if (CardData == null)
				CardData = new CARD_DATA[8];

			for (int i = 0; i < 8; ++i)
				CardData[i] = new CARD_DATA(true);
		}

		/// <summary>
		/// ItemData[i].Copy runs on the array element itself, because an array element of struct
		/// type is a variable. The same call through a List indexer would change only a temporary.
		/// Both bundles need allocated arrays, for example after Init or a constructor.
		/// </summary>
		public void Copy( UNIT_ITEM_DATA data )
		{
			EquipUnitSerial = data.EquipUnitSerial;
			for( int i = 0; i < 4; ++i )
				ItemData[i].Copy( data.ItemData[i] );

			for( int i = 0; i < 8; ++i )
				CardData[i].Copy(data.CardData[i]);
		}
	}

	/// <summary>
	/// Response with a fixed block of 15 item entries. Each entry is marshaled with all its inline
	/// arrays, so every packet carries all 15 regardless of wCount.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct ITEMINVEN_RES_S_TO_C		   // C ← S - 전체 아이템 정보
	{
		public int nResult;
		public byte byStep;

		public byte byEnd;
		public ushort wCount;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
		public ITEM_DATA_S[] aItem;
		
		/// <summary>
		/// Every entry is built through ITEM_DATA_S(true), so each inner array exists with its
		/// declared length.
		/// </summary>
		public ITEMINVEN_RES_S_TO_C(bool bAlloc)
		{
			nResult = 0;
			wCount = 0;

			byStep = 0;
			byEnd = 0;

			aItem = new ITEM_DATA_S[15];

			for (int i = 0; i < 15; ++i)
				aItem[i] = new ITEM_DATA_S(true);
		}
	}
	
	
	
	/// <summary>
	/// Same layout and construction as the unit and pet requests. The slot number is read from
	/// User.data at construction.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct CARDINVEN_REQ_C_TO_S		   // C → S - 카드 정보 요청
	{
		public CLIENT_PACKET c;
		public byte byDID; // 캐릭터 슬롯 번호
		public byte byStep;

		public CARDINVEN_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID = User.data.byDID; 
			byStep = 0;
		}
	}
}
