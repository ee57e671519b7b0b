/*
 * Loads wanted-stage entries from a binary data file, indexes them by nIdx and also groups them
 * into seven per-day lists by nDayOfWeek. GetData looks one up by index, while GetDataList hands
 * back the whole list for one day.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public class CWantedData
{
	public int		nIdx;		// 인덱스
	public string	Code;		// 고유코드
	public int		nDayOfWeek;	// 요일
	public int		nGrade;		// 원정 등급
	public int		nStartHour;	// 원정 시작시간 - 시
	public int		nStartMinute; // 원정 시작시간 - 분
	public int		nEndHour;	 //원정 종료시간 - 시
	public int		nEndMinute;	//원정 종료시간 - 분
	public int		nPower;		// 추천병력
	public string   strStage;	// 스테이지 이름
	public string	strIcon;	// 아이콘
	public string	strDesc;	// 수배 설명
	
	public string[]	aName = new String[13] ;	// 이름

	public CWantedData()
	{
	}
}

public class WantedTbl
{
	private static System.Collections.Generic.Dictionary<int, CWantedData>		m_mapData = new Dictionary<int, CWantedData>();

	/// <summary>
	/// One list per nDayOfWeek value 0 to 6; the lists are created in Load, so before Load every
	/// slot is null.
	/// </summary>
	static private List<CWantedData>[]	m_aData = new List<CWantedData>[7];
	
	public static void Load()
    {
		for( int i=0; i<7; ++i)
		{
			if(m_aData[i] == null)
			{
				m_aData[i] = new List<CWantedData>();
			}
		}

		string strFile = "_bin_WantedData";

		MemoryStream ms;
		BinaryReader reader;

		bool bResult = DataTblMgr.LoadBinary(strFile, out ms, out reader);

		while(ms.Position < ms.Length)
		{
			CWantedData eachData = new CWantedData();
			eachData.nIdx = reader.ReadInt32();
			eachData.Code = reader.ReadString();
			eachData.nDayOfWeek = reader.ReadInt32();
			eachData.nGrade = reader.ReadInt32();
			eachData.nStartHour = reader.ReadInt32();
			eachData.nStartMinute = reader.ReadInt32();
			eachData.nEndHour = reader.ReadInt32();
			eachData.nEndMinute = reader.ReadInt32();
			eachData.nPower = reader.ReadInt32();
			eachData.strStage = reader.ReadString();
			eachData.strIcon = reader.ReadString();
			eachData.strDesc = reader.ReadString();

			for( int i=0; i<13; ++i)
			{
				eachData.aName[i] = reader.ReadString();
			}
			
			// The day check comes after the whole record is read, which keeps the stream aligned
			// on the next record. An out-of-range day drops the record from both the map and the
			// lists.
			if( eachData.nDayOfWeek < 0 || eachData.nDayOfWeek >= 7 )
			{
				continue;
			}
			
			m_mapData.Add(eachData.nIdx, eachData);
			m_aData[(int)eachData.nDayOfWeek].Add(eachData);
		}
	}

	public static CWantedData GetData( int nIndex )
	{
		CWantedData pData = null;
		
		if(m_mapData.TryGetValue(nIndex, out pData) == false)
		{
			CpDebug.Log("CWantedData 정보 없음"+ nIndex);
		}

		return pData;
	}
	
	public static List<CWantedData> GetDataList( int nDayOfWeek )
	{
		if( nDayOfWeek < 0 || nDayOfWeek >= 7 )
		{
			return null;
		}
		
		// Returns the table's own list, not a copy, so a caller that changes it changes what later
		// calls see.
		return m_aData[nDayOfWeek];
	}	
}
