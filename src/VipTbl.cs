/*
 * Loads VIP levels from a binary data file into two static dictionaries, one keyed by numeric
 * index and one by string code, both pointing at the same CVipData objects. Load must run before
 * GetData or GetCount return anything.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;

#region VIP GIFT/BENEFIT
public class CVipGift
{
	public int		nKind;
	public string	Code;
	public int		nCount;
	
	public CVipGift()
	{
		nKind = -1;
		Code  = string.Empty;
		nCount  = 0;
	}
}

public class CVipBenefit
{
	public int	nKind;
	public int	nType;		// 버프 종류
	public float fValue;		// 버프 값
	
	public CVipBenefit()
	{
		nKind = -1;
		nType  = -1;
		fValue = 0.0f;
	}
}
#endregion

public class CVipData
{	
	public UInt16	wIdx;			// 코드 인덱스
	public string	Code;			// 문자열 코드
	public string[]	aName = new string[13] ;		// 이름
	public int		nVipExp;			// VIP 요구 경험치
	public CVipGift[]	aGift = new CVipGift[3];		// VIP 소환권 보상	( Kind|Code|Count x 3 )

    public CVipBenefit[] aBenefit = new CVipBenefit[3];     // VIP 혜택 1~3		( 종류|타입|값   / 종류|타입|값   / 종류|타입|값	)
	public string[]	 aBuff = new string[3];			// VIP 버프
	public string 	DescCode;

	/// <summary>
	/// All three gift and benefit objects are created up front because Load writes straight into
	/// their fields; without them each write would hit a null element.
	/// </summary>
	public CVipData()
    {
        for( int i=0; i<13; ++i) aName[i] = "-1";
        for( int i=0; i<3; ++i) aGift[i] = new CVipGift();
        for( int i=0; i<3; ++i) aBenefit[i] = new CVipBenefit();

		DescCode = string.Empty;
    }

}

public class VipTbl
{
	private static System.Collections.Generic.Dictionary<UInt16, CVipData>		m_mapData = new Dictionary<UInt16, CVipData>();
	private static System.Collections.Generic.Dictionary<string, CVipData>		m_mapData_Str = new Dictionary<string, CVipData>();

	public static void Load()
	{
		string strFile = "_bin_VIPData";

		MemoryStream ms;
		BinaryReader reader;

		bool bResult = DataTblMgr.LoadBinary(strFile, out ms, out reader);

		while(ms.Position < ms.Length)
		{
			CVipData eachData = new CVipData();
			eachData.wIdx = (ushort)reader.ReadInt16();
			eachData.Code = reader.ReadString();

			// After the code come 13 names, the required exp, three gifts (kind, code, count),
			// three benefits (kind, type, float value), three buffs and the description code, in
			// that order.
			for( int i=0; i<13; ++i)
				eachData.aName[i] = reader.ReadString();
			
			eachData.nVipExp = reader.ReadInt32();

			for (int i = 0; i < 3; ++ i)
			{
				eachData.aGift[i].nKind = reader.ReadInt32();
				eachData.aGift[i].Code = reader.ReadString();
				eachData.aGift[i].nCount = reader.ReadInt32();
			}

			for( int i=0; i<3; ++i)
			{
				eachData.aBenefit[i].nKind = reader.ReadInt32();
				eachData.aBenefit[i].nType = reader.ReadInt32();
				eachData.aBenefit[i].fValue = reader.ReadSingle();
			}

			for( int i=0; i<3; ++i)
				eachData.aBuff[i] = reader.ReadString();

			eachData.DescCode = reader.ReadString();

			// A repeated index or code makes Dictionary.Add throw and ends the load.
			m_mapData.Add(eachData.wIdx, eachData);
			m_mapData_Str.Add(eachData.Code, eachData);	// "Code"		
		}
	}


	public static CVipData GetData(string Code)
	{
		// Null is rejected before the lookup because Dictionary.TryGetValue throws on a null key.
		if(Code == null || Code == string.Empty)
		{
			return null;
		}

		CVipData pData = null;
		
		if(m_mapData_Str.TryGetValue(Code, out pData) == false)
		{
			return null;
		}
		
		return pData;
	}

	public static CVipData GetData(UInt16 wIdx)
	{
		CVipData pData = null;
		
		if(m_mapData.TryGetValue(wIdx, out pData) == false)
		{
			return null;
		}
		
		return pData;
	}

	/// <summary>
	/// Counts entries in the index map, one per loaded record.
	/// </summary>
	public static int GetCount()
	{
		return m_mapData.Count;
	}
}
