/*
 * Reads the dismantle table straight from a CSV file path given by the caller, with no binary
 * cache. Records go into a static map keyed by Code. Each record has ten slots of reward type,
 * code, count and rate. GetData logs and returns null when the code is unknown.
 */
using UnityEngine;
using System.Collections.Generic;

//////////////////////////////////////
// CItemDismantleData
//////////////////////////////////////
// 아이템 한개에 대한 정보
public struct sItemDismantleInfo
{
	public eRewardType rewardType;	// "", "CNT", ""유닛"" 등등의 타입
	public string Code;	// "재료, 유닛, 카드" 등등의 코드
	public int nCnt;	// 개수
	public int nRate;	// 같은 rewardType에서 갯수가 몇개인지.

	public void Init()
	{
		rewardType = eRewardType.CNT;
		Code = string.Empty;
		nCnt = 0;
		nRate = 0;
	}
};


// 분해기 정보(랜덤박스에 여러개의 아이템을 담을 수 있다)
public class CItemDismantleData
{
	public int nIdx;				// 순번
	public string Code;				// 고유코드
	public sItemDismantleInfo[] aDismantle;		// 아이템 리스트

	public CItemDismantleData()
	{
		// Ten slots, each reset by Init, matching the ten-iteration read loop in Load.
		aDismantle = new sItemDismantleInfo[10];

		for(int i = 0; i < 10; ++i)
		{
			aDismantle[i].Init();
		}

		nIdx = 0;
		Code = string.Empty;
	}
};

//////////////////////////////////////
// ItemDismantleTbl
//////////////////////////////////////
// 분해기 테이블
public class ItemDismantleTbl
{
	static Dictionary<string, CItemDismantleData> m_mapData = new Dictionary<string , CItemDismantleData>();

	public static void Load(string strFile)
	{
		CSVParser parser = new CSVParser();
		
		if ( false == parser.LoadFile( strFile) )
		{
			CpDebug.Log( "파일 읽기 실패임" + strFile);
			return ;
		}
		
		// Only one leading line is skipped here, whereas the cached tables skip two.
		parser.ReadLine();

		while( parser.ReadLine() )
		{
			CItemDismantleData data = new CItemDismantleData();
			
			data.nIdx = parser.GetInt ();
			data.Code = parser.GetString();

			for(int i = 0; i < 10; ++i )
			{
				// The integer column is cast straight to eRewardType without any range check.
				data.aDismantle[i].rewardType = (eRewardType)parser.GetInt();
				data.aDismantle[i].Code = parser.GetString();
				data.aDismantle[i].nCnt = parser.GetInt ();
				data.aDismantle[i].nRate = parser.GetInt();
			}
			
			// Add throws if two rows share a Code.
			m_mapData.Add(data.Code, data);
		}

		parser.ReleaseFile();
	}

	public static CItemDismantleData GetData(string Code)
	{
		if(Code == null)
		{
			return null;
		}
		
		CItemDismantleData temp;
		if( !m_mapData.TryGetValue(Code, out temp))
		{
			CpDebug.Log("Not Found RewardInfo" + Code);
		}
		
		return temp;
	}
}
