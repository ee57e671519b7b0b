using NETWORK.Protocol;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace NETWORK.Protocol
{
#region REQ / RES

/// <summary>
/// 유닛 판매
/// </summary>
[Serializable][StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
public struct SELL_UNIT_REQ_C_TO_S
{
    // C->S
    public CLIENT_PACKET c;

    /// <summary>
    /// The attribute on this struct makes fields go on the wire in declaration order with no
    /// padding, so reordering or retyping any field shifts every later byte. After c, the body is 1
    /// + 1 + 2 + 10×8 = 84 bytes.
    /// </summary>
    public byte byDID;
    public byte byType;     // SELL_TYPE

    /// <summary>
    /// A count of 0 requests selling everything. Otherwise only the first wCount entries of aSerial
    /// carry meaning, so the count can be at most 10.
    /// </summary>
    public UInt16 wCount;            // REQ count. 0이면 전체 판매. 서버에서 전체 개수 부족하면 요청 클라가 잘못된 상황임.
    /// <summary>
    /// The marshaller copies exactly 10 elements, so aSerial must be allocated with 10 slots. The
    /// constructor does this; a default-initialized struct leaves it null.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
    public Int64[] aSerial;

    /// <summary>
    /// C# structs cannot declare a parameterless constructor, so the bool only selects this
    /// initializer and its value is ignored.
    /// </summary>
    public SELL_UNIT_REQ_C_TO_S(bool b)
    {
        c = new CLIENT_PACKET(true);
        // byDID is read from User.data once, when the packet is built. A packet built earlier
        // keeps the old value.
        byDID = User.data.byDID;
        byType = 0;
        wCount = 0;
        aSerial = new Int64[10];
    }
}
/// <summary>
/// 유닛 판매 응답
/// </summary>
[Serializable][StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
public struct SELL_UNIT_RES_S_TO_C
{
    public Int32 nResult;               // Error

    /// <summary>
    /// The server's byType cannot be relied on for history, so the client keeps its own copy of the
    /// requested type.
    /// </summary>
    public byte byType;                // SELL_TYPE. 결과로 받으면 좋겠지만 히스토리에서 쓸때는 이값이 없으니까 클라에서 예약하자.
    public Int32 nMoney;      // result Money. 현재 판매 가능한 타입은 돈 밖에 없다.
    public UInt16 wCount;            // result 개수
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
    public Int64[] aSerial;


    public SELL_UNIT_RES_S_TO_C(bool b)
    {
        byType = 0;
        nResult = 0;
        nMoney = 0;
        wCount = 0;
        aSerial = new Int64[10];
    }
};

/// <summary>
/// 유닛 추출 (변신 해제)
/// </summary>
[Serializable][StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
public struct EXTRACT_UNIT_REQ_C_TO_S
{
    // C->S
    public CLIENT_PACKET c;

    public byte byDID;
    public byte byType;                 // EXTRACT_TYPE

    /// <summary>
    /// When only a transformed unit is extracted, the count is 1 and aSerial goes unused.
    /// </summary>
    public UInt16 wCount;            // REQ count. 유닛에만 해당. 변신체는 1
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
    public Int64[] aSerial;               // 유닛만 해당. 변신체는 필요 없음.

    public EXTRACT_UNIT_REQ_C_TO_S(bool b)
    {
        c = new CLIENT_PACKET(true);
        byDID = User.data.byDID;
        byType = 0;
        wCount = 0;
        aSerial = new Int64[10];
    }
}
/// <summary>
/// 유닛 추출 (변신 해제) 응답
/// </summary>
[Serializable][StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
public struct EXTRACT_UNIT_RES_S_TO_C
{
    public Int32 nResult;               // Error

    public byte byType;                 // EXTRACT_TYPE. 결과로 받으면 좋겠지만 히스토리에서 쓸때는 이값이 없으니까 클라에서 예약하자.
    public Int32 nGp;                   // GP 획득값
    /// <summary>
    /// Only the first wRemoveCount serials and the first wRewardCount rewards are meaningful. The
    /// remaining slots of the fixed 10-element arrays stay zero.
    /// </summary>
    public UInt16 wRemoveCount;         // 결과 삭제 개수. 변신체는 0.
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
    public Int64[] aSerial;

    public UInt16 wRewardCount;          // 보상 개수.
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
    public REWARD_S[] aReward;


    public EXTRACT_UNIT_RES_S_TO_C(bool b)
    {
        nResult = 0;

        byType = 0;
        nGp = 0;
        wRemoveCount = 0;         // 결과 삭제 개수. 변신체는 0.
        aSerial = new Int64[10];

        wRewardCount = 0;         // 보상 개수.
        aReward = new REWARD_S[10];
    }
};


/// <summary>
/// 유닛 강화~ (Upgrade)
/// </summary>
[Serializable][StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
public struct UPGRADE_UNIT_REQ_C_TO_S
{
    // C->S
    public CLIENT_PACKET c;

    public byte byDID;

    /// <summary>
    /// Which of ItemSerial/aMaterial or aItem is read depends on byType. byType comes last, after
    /// those variable-purpose blocks.
    /// </summary>
    public Int64 UnitSerial;                    // 강화할 유닛 서버번호

    public Int64 ItemSerial;                    // (NTS_REINFORCE에서)아이템 서버번호 serial

    /// <summary>
    /// The 8 material serials take 64 bytes and are sent even when unused. Unused slots stay 0.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public Int64[] aMaterial;       // (NTS_REINFORCE에서)소모하는 아이템 서버번호 serial. 전체 선택 지원.

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public ITEM_S_S[] aItem;            // (NTS_ENCHANT에서)장비 강화 + 재료. 대용량 af_id

    public byte byType;                         // UPGRADE_TYPE

    public UPGRADE_UNIT_REQ_C_TO_S(bool b)
    {
        c = new CLIENT_PACKET(true);
        byDID = User.data.byDID;
        UnitSerial = 0;
        ItemSerial = 0;
        aMaterial = new Int64[8];
        aItem = new ITEM_S_S[8];
        // Each element is built through ITEM_S_S(true) instead of being left at default(ITEM_S_S),
        // so any setup in that constructor applies to every slot.
        for (int i = 0; i < 8; i++) { aItem[i] = new ITEM_S_S(true); }
        byType = 0;
    }
}

#endregion

/// <summary>
/// 유닛 진화
/// </summary>
[Serializable][StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
public struct EVOLUTION_UNIT_REQ_C_TO_S
{
    public CLIENT_PACKET c;

    public byte byDID;
    public byte byType;
    public byte byIdx;
    public Int64 EvoUnit;
    public Int64 MatUnit;
    public UInt16 MatType;

    public EVOLUTION_UNIT_REQ_C_TO_S(bool b)
    {
        c = new CLIENT_PACKET(true);
        byDID = User.data.byDID;
        byType = 0;
        byIdx = 0;
        EvoUnit = 0;
        MatUnit = 0;
        MatType = 0;
    }
}

#region REQ / RES

/// <summary>
/// 메달 강화 요청
/// </summary>
[Serializable][StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
public struct MEDAL_UPGRADE_REQ_C_TO_S
{
    // C->S
    public CLIENT_PACKET c;

    public byte byDID;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
    public MEDAL_S_S[] aItem;            // 대용량 af_id

    public MEDAL_UPGRADE_REQ_C_TO_S(bool b)
    {
        c = new CLIENT_PACKET(true);
        byDID = User.data.byDID;
        // The element array is built here to the length given on this line.
        aItem = new MEDAL_S_S[6];
        for (int i = 0; i < 6; i++) { aItem[i] = new MEDAL_S_S(true); }
    }
}
/// <summary>
/// 메달 강화 응답
/// </summary>
[Serializable][StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
public struct MEDAL_UPGRADE_RES_S_TO_C
{
    public Int32 nResult;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
    public MEDAL_S_S[] aItem;

    public UInt16 wLv;      // 강화 결과 레벨.
    public Int32 nExp;      // 결과 경험치
    public Int32 nMoney;    // 사용한 골드량

    public MEDAL_UPGRADE_RES_S_TO_C(bool b)
    {
        nResult = 0;
        // The response fills six MEDAL_S_S slots, matching its SizeConst of 6.
        aItem = new MEDAL_S_S[6];
        for (int i = 0; i < 6; i++) { aItem[i] = new MEDAL_S_S(true); }

        wLv = 0;
        nExp = 0;
        nMoney = 0;
    }
}
#endregion

#region REQ / RES
/// <summary>
/// 유닛 장착
/// </summary>
[Serializable][StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
public struct EQUIP_ITEM_REQ_C_TO_S
{
    // C->S
    public CLIENT_PACKET c;

    public byte byDID;
    public Int64 UnitSerial;                    // 장착할 유닛 serial

    /// <summary>
    /// The four serials are sent as 32 bytes, so the array must be allocated with exactly 4
    /// entries.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public Int64[] aItemSerial;                 // 장착할 4개의 장비 List  serial

    public EQUIP_ITEM_REQ_C_TO_S(bool b)
    {
        c = new CLIENT_PACKET(true);
        byDID = User.data.byDID;
        UnitSerial = 0;
        aItemSerial = new Int64[4];
    }
}
#endregion

#region REQ / RES
/// <summary>
/// 소울링 장착
/// </summary>
[Serializable][StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
public struct EQUIP_SOULSTONE_REQ_C_TO_S
{
	// C->S
	public CLIENT_PACKET c;

	public byte byDID;
	/// <summary>
	/// byIdx is declared int, so it takes 4 bytes on the wire despite the by prefix. The body after
	/// c is 1 + 4 + 5×8 = 45 bytes.
	/// </summary>
	public int byIdx;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public Int64[] aItemSerial;                 // 장착할 5개의 카드 List  af_id

	public EQUIP_SOULSTONE_REQ_C_TO_S(bool b)
	{
		c = new CLIENT_PACKET(true);
		byDID = User.data.byDID;
		byIdx = 0;
		aItemSerial = new Int64[5];
	}
}
#endregion

#region REQ / RES

/// <summary>
/// 아이템 판매
/// </summary>
[Serializable][StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
public struct SELL_ITEM_REQ_C_TO_S
{
    // C->S
    public CLIENT_PACKET c;

    public byte byDID;
    public byte byType;     // SELL_TYPE

    /// <summary>
    /// As with units, 0 requests selling all. The item list holds at most 10 ITEM_S_S entries.
    /// </summary>
    public UInt16 wCount;            // REQ count. 0이면 전체 판매. 서버에서 전체 개수 부족하면 요청 클라가 잘못된 상황임.
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
    public ITEM_S_S[] aItem;               // 대용량 af_id 

    public SELL_ITEM_REQ_C_TO_S(bool bAlloc)
    {
        c = new CLIENT_PACKET(true);
        byDID = User.data.byDID;
        byType = 0;
        wCount = 0;
        aItem = new ITEM_S_S[10];
        for (int i = 0; i < 10; i++)
        {
            aItem[i] = new ITEM_S_S(true);
        }
    }
}
#endregion
#region REQ / RES
/// <summary>
/// 아이템 변환
/// </summary>
[Serializable][StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
public struct EXCHANGE_ESSENCE_REQ_C_TO_S
{
    // C->S
    public CLIENT_PACKET c;

    public byte byDID;
    /// <summary>
    /// ChangeEssence is embedded inline, so its full size sits between byDID and the three UInt16
    /// fields.
    /// </summary>
    public ITEM_S_S ChangeEssence;                 // 변경할 수정석. 고성능 아이템 af_id
    public UInt16 wChangedEssenceIdx;             // 변경할 수정석 장착 슬롯 번호. 
    public UInt16 wChangedEssenceCount;           // 변경할 수정석 수량. 고성능 아이템 count.
    public UInt16 wChangeIdx;                     // 변환 group idx. no

    public EXCHANGE_ESSENCE_REQ_C_TO_S(bool bAlloc)
    {
        c = new CLIENT_PACKET(true);
        byDID = User.data.byDID;
        ChangeEssence = new ITEM_S_S(true);
        wChangedEssenceIdx = 0;
        wChangedEssenceCount = 0;
        wChangeIdx = 0;
    }
}
#endregion
#region REQ / RES
/// <summary>
/// 아이템 분해(변환.)
/// </summary>
[Serializable][StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
public struct DISMANTLE_ITEM_REQ_C_TO_S
{
    // C->S
    public CLIENT_PACKET c;

    public byte byDID;
    /// <summary>
    /// wCnt tells the server how many of the 10 aSerial slots are filled. The body after c is 1 + 2
    /// + 80 = 83 bytes.
    /// </summary>
    public UInt16 wCnt;                             // aSerial count. 
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
    public Int64[] aSerial;


    public DISMANTLE_ITEM_REQ_C_TO_S(bool b)
    {
        c = new CLIENT_PACKET(true);
        byDID = User.data.byDID;
        wCnt = 0;
        aSerial = new Int64[10];
    }
}
/// <summary>
/// 아이템 분해(변환.) 응답
/// </summary>
[Serializable][StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
public struct DISMANTLE_ITEM_RES_S_TO_C
{
    public Int32 nResult;               // Error

    /// <summary>
    /// When nResult reports an error, the listed items must not be removed on the client either.
    /// </summary>
    public UInt16 wRemoveCnt;       // 서버에서 Error 발생시 삭제되면 안됨.
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
    public Int64[] aRemoveItem;               // 서버에서 Error 발생시 삭제되면 안됨. DB에서 삭제된 아이템

    /// <summary>
    /// On error, reward entries arrive with serial 0, so a zero serial must not be treated as a
    /// real item.
    /// </summary>
    public UInt16 wRewardCnt;       // 서버에서 Error 발생시 LOGIC Serial(0 값) 넘어감.
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
    public REWARD_S[] aReward;               // 서버에서 Error 발생시 LOGIC Serial(0 값) 넘어감. Reward type, Serial, Count

    public DISMANTLE_ITEM_RES_S_TO_C(bool b)
    {
        nResult = 0;
        wRemoveCnt = 0;
        aRemoveItem = new Int64[10];
        wRewardCnt = 0;
        aReward = new REWARD_S[10];
    }
}
#endregion

/// <summary>
/// These lack the layout attributes of the packet types. They are plain copies of the ITEM_S_S and
/// MEDAL_S_S fields, used outside the wire format.
/// </summary>
public struct ITEM_S
{
	public Int64 Serial;                        // af_id. 고성능 아이템 af_id
	public UInt16 wCnt;                         // count. 고성능 아이템 count. 

	public ITEM_S(bool b)
	{
		Serial = 0;
		wCnt = 0;
	}
	/// <summary>
	/// Only Serial and the count are copied from the source.
	/// </summary>
	public ITEM_S(ITEM_S_S d)
	{
		this.Serial = d.Serial;
		this.wCnt = d.wCnt;
	}
}

public struct MEDAL_S
{
	public Int64 Serial;                        // af_id. 고성능 아이템 af_id
	/// <summary>
	/// The medal count is Int32, while ITEM_S uses a UInt16 count.
	/// </summary>
	public Int32 nCnt;                         // count. 고성능 아이템 count. 

	public MEDAL_S(bool b)
	{
		Serial = 0;
		nCnt = 0;
	}
	public MEDAL_S(MEDAL_S_S d)
	{
		this.Serial = d.Serial;
		this.nCnt = d.nCnt;
	}
};

/// <summary>
/// 아이템 제조
/// </summary>
[Serializable][StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
public struct ITEM_MAKE_REQ_C_TO_S
{
    // C->S
    public CLIENT_PACKET c;

    public byte byDID;
    public byte byMakeIdx;                                  // 제조시도 인덱스.

    /// <summary>
    /// Slot 0 holds the crafting order and slots 1 to 4 hold materials, so at most four materials
    /// fit.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public Int64[] aSerial;               // 제조주문서 0 + 재료. 고성능 아이템들 af_id

    public ITEM_MAKE_REQ_C_TO_S(bool b)
    {
        c = new CLIENT_PACKET(true);
        byDID = User.data.byDID;
        byMakeIdx = 0;
        aSerial = new Int64[5];
    }
};
/// <summary>
/// 아이템 제조 결과
/// </summary>
[Serializable][StructLayoutAttribute(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
public struct ITEM_MAKE_RES_S_TO_C
{
    public Int32 nResult;                       // Error
    public byte byMakeIdx;                                  // 제조시도 인덱스.

    public Int32 nMoney;                          // 제조하는 데 소모된 돈.
    /// <summary>
    /// On failure, Create holds NONE, so check nResult before using it or nCreateCnt.
    /// </summary>
    public ITEM_DATA_S Create;                    // 제조 완료된 아이템. 실패시 NONE
    public Int32 nCreateCnt;                          // 제조된 아이템 count. 

    /// <summary>
    /// Consumed items exclude the crafting order, so this list can be shorter than the request's
    /// aSerial.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
    public ITEM_S_S[] aItem;              // 제조하는 데 소모된 아이템들 af_id. 제조주문서 0 제외.
    /// <summary>
    /// Medals used are reported separately in 4 serial slots.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public Int64[] aSerial;             // 사용된 메달

    public Int32 nResultType;                         // 제조결과 종류
    public UInt16 wResultUnit;                        // 보너스 아이템 종류 (제조거리에서 확인가능)

    public ITEM_MAKE_RES_S_TO_C(bool b)
    {
        nResult = 0;
        byMakeIdx = 0;

        nMoney = 0;
        Create = new ITEM_DATA_S(true);
        nCreateCnt = 0;
        aItem = new ITEM_S_S[10];
        for (int i = 0; i < 10; i++) { aItem[i] = new ITEM_S_S(true); }
        aSerial = new Int64[4];
        nResultType = 0;
        wResultUnit = 0;
    }
};
}
