/*
 * Loads crafting recipes into two static maps, one keyed by nIdx and one by code, from the binary
 * stream returned by DataTblMgr.LoadBinary. Each recipe stores a result type, a result item code,
 * a material count, four material slots of type, code and count, and a gold cost. When bFirst is
 * false, the CSV file is compared with the cached recipe of the same nIdx, and mismatches are
 * logged. When bFirst is true, the nIdx map is written back as binary. Lookups go by code, by
 * index or by result item code.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

//////////////////////////////////////
// CItemMakeInfo
//////////////////////////////////////
// 조합에 사용하는 정보
public class CItemMakeInfo
{
	public class CMaterialInfo
	{
		public class CItemInfo
		{
			public int nMatType;	// if아이템, 재료, 몬스터카드, 던전 이면, 그 아이템의 nIdx, nItemType
									// if골드, 오.그.등..이면 그 CONT의 인덱스, -1
			public string code;		// 아이템 고유코드
			public int nCnt;		// 갯수;

			public CItemInfo()
			{
				nMatType = 0;
				code = string.Empty;
				nCnt = 0;
			}
		};

		public CItemInfo[] aItem;		// 재료 리스트
		public int nGold;
		
		public CMaterialInfo()
		{
			// Always ITEM_MAKE_MATERIAL_ITEM_CNT slots, each created up front so Load can assign
			// fields with no null checks.
			aItem = new CItemInfo[ITEM_MAKE_MATERIAL_ITEM_CNT];

			for(int i = 0; i < ITEM_MAKE_MATERIAL_ITEM_CNT; ++i)
			{
				aItem[i] = new CItemInfo();
			}
			
			nGold = 0;
		}
	};

	/// <summary>
	/// Used by the constructor and by every read, compare and write loop, so the binary layout
	/// changes together with it.
	/// </summary>
	public const int ITEM_MAKE_MATERIAL_ITEM_CNT = 4;			// Item Material 개수

	public int nResultType;	// 조합품 분류, 미사용
	public string resultItem;	// 조합품 분류
	public CMaterialInfo material;			// 재료
	
	public int nMatCount;

	public CItemMakeInfo()
	{
		nResultType = 0;
		resultItem = string.Empty;
		material = new CMaterialInfo();		// 재료
		
		nMatCount = 0;
	}
	
};

//////////////////////////////////////
// CItemMakeData
//////////////////////////////////////
// 조합한 결과에 대한 정보
public class CItemMakeData
{
	public string code;			// 고유코드
	public int nIdx;			// 인덱스

	public int nType;			// 분류 0. 장비, 1. 소울스톤, 2. 재료

	public CItemMakeInfo aInfo;

	public CItemMakeData()
	{
		code = string.Empty;
		// Created here so Load can fill aInfo and its nested material slots directly.
		aInfo = new CItemMakeInfo();		// 재료
	}
}

//////////////////////////////////////
// ItemMakeDataTbl
//////////////////////////////////////
// 아이템 테이블
public class ItemMakeDataTbl
{
	/// <summary>
	/// Both maps point at the same record objects.
	/// </summary>
	static Dictionary<string, CItemMakeData> m_mapData_str = new Dictionary<string, CItemMakeData>();
	static Dictionary<int, CItemMakeData> m_mapData = new Dictionary<int, CItemMakeData>();

	public static void Load()
	{
		string Name = "_bin_ItemMakeData";

		MemoryStream stream;
		BinaryReader reader;
		bool bFirst = DataTblMgr.LoadBinary(Name, out stream, out reader);

		while( stream.Position < stream.Length )
		{
			CItemMakeData data = new CItemMakeData();
			data.nIdx 		= reader.ReadInt32();
			data.code 		= reader.ReadString ();
			data.aInfo.nResultType 	= reader.ReadInt32();
			data.aInfo.resultItem = reader.ReadString ();
			data.aInfo.nMatCount 	= reader.ReadInt32();
			
			for(int i=0;i<CItemMakeInfo.ITEM_MAKE_MATERIAL_ITEM_CNT;++i)
			{
				data.aInfo.material.aItem[i].nMatType 	= reader.ReadInt32();
				data.aInfo.material.aItem[i].code 	= reader.ReadString ();
				data.aInfo.material.aItem[i].nCnt 		= reader.ReadInt32();
			}
			// 필요 골드를 넣어준다
			data.aInfo.material.nGold = reader.ReadInt32 ();
			
			// Both Add calls throw on a repeat, so nIdx and code must each be unique. If the
			// second Add throws, the record is already in m_mapData.
			m_mapData.Add(data.nIdx, data);
			m_mapData_str.Add(data.code, data);
		}

		if(bFirst == false)
		{
			CSVParser parser = new CSVParser();
			string strFileName = DataTblMgr.GetFileName(Define_Lms.DB_PATH_ItemMakeData);
			if ( false == parser.LoadFile( strFileName) )
			{
				CpDebug.Log( "파일 읽기 실패임" + strFileName);
				stream.Close();
				reader.Close();
				return ;
			}

			// 첫 라인은 무시(1,2 라인이 주석이다.)
			parser.ReadLine();
			// 첫 라인은 무시(1,2 라인이 주석이다.)
			parser.ReadLine();

			while(parser.ReadLine())
			{
				CItemMakeData data = new CItemMakeData();
				data.nIdx 	=	parser.GetInt ();
				data.code 	=	parser.GetString();
				data.aInfo.nResultType 	= parser.GetInt();
				data.aInfo.resultItem 	= parser.GetString ();
				data.aInfo.nMatCount 	= parser.GetInt();
				
				for(int i=0;i<CItemMakeInfo.ITEM_MAKE_MATERIAL_ITEM_CNT;++i)
				{
					data.aInfo.material.aItem[i].nMatType	=	parser.GetInt();
					data.aInfo.material.aItem[i].code 		=	parser.GetString ();
					data.aInfo.material.aItem[i].nCnt 		=	parser.GetInt();
				}
				// 필요 골드를 넣어준다
				data.aInfo.material.nGold     =	 parser.GetInt ();
				
				// Rows are matched by nIdx, and the indexer throws if the CSV has an index that
				// the cache lacks.
				CItemMakeData prev = m_mapData[data.nIdx];
				bool bSame = prev.code == data.code && prev.aInfo.nResultType == data.aInfo.nResultType
					&& prev.aInfo.resultItem == data.aInfo.resultItem && prev.aInfo.nMatCount == data.aInfo.nMatCount
					&& prev.aInfo.material.nGold == data.aInfo.material.nGold;
				for(int i=0;i<CItemMakeInfo.ITEM_MAKE_MATERIAL_ITEM_CNT;++i)
				{
					CItemMakeInfo.CMaterialInfo.CItemInfo prevItem = prev.aInfo.material.aItem[i];
					CItemMakeInfo.CMaterialInfo.CItemInfo item = data.aInfo.material.aItem[i];
					if(prevItem.nMatType != item.nMatType || prevItem.code != item.code || prevItem.nCnt != item.nCnt)
						bSame = false;
				}

				if(bSame == false)
				{
					LOG.Log_Error( string.Format("!=* : csvfile = {0}",strFileName));
				}
			}
			parser.ReleaseFile();
		}

		stream.Close();
		reader.Close();

		// 바이너리화 한다
		if(bFirst == true)
		{
			FileStream fileStream = new FileStream(Name, System.IO.FileMode.Create);
			BinaryWriter writer = new BinaryWriter(fileStream);
			
			// Only m_mapData is enumerated, so each recipe is written once even though it sits in
			// two maps.
			Dictionary<int, CItemMakeData>.Enumerator iter = m_mapData.GetEnumerator();
			while ( iter.MoveNext() )
			{
				CItemMakeData data = iter.Current.Value;

				writer.Write(data.nIdx);
				writer.Write(data.code);
				writer.Write(data.aInfo.nResultType);
				writer.Write(data.aInfo.resultItem);
				writer.Write(data.aInfo.nMatCount);

				for(int i=0;i<CItemMakeInfo.ITEM_MAKE_MATERIAL_ITEM_CNT;++i)
				{
					writer.Write(data.aInfo.material.aItem[i].nMatType);
					writer.Write(data.aInfo.material.aItem[i].code);
					writer.Write(data.aInfo.material.aItem[i].nCnt);
				}

				writer.Write(data.aInfo.material.nGold);
			}
			
			writer.Flush();
			fileStream.Flush();
			writer.Close();
			fileStream.Close();
		}
	}

	/// <summary>
	/// A null or unknown code returns null without logging.
	/// </summary>
	public static CItemMakeData GetData(string Code)
	{
		if(Code == null)
		{
			return null;
		}
		
		CItemMakeData temp;
		if( !m_mapData_str.TryGetValue(Code, out temp))
		{
			return null;
		}
		
		return temp;
	}

	public static CItemMakeData GetData(int nidx)
	{
		CItemMakeData temp;
		// On a miss, temp is left null, so null is returned after the log line.
		if( !m_mapData.TryGetValue(nidx, out temp))
		{
			CpDebug.Log("CItemMakeData 정보 없음" + nidx);
		}
		
		return temp;
	}

	/// <summary>
	/// Scans m_mapData linearly and returns the first recipe, in enumeration order, whose
	/// resultItem equals the argument. An empty argument returns null at once.
	/// </summary>
	public static CItemMakeData GetDataByResultItem(string strResultItem)
	{
		if(strResultItem == string.Empty)
			return null;

		Dictionary<int, CItemMakeData>.Enumerator iter = m_mapData.GetEnumerator();
		while ( iter.MoveNext() )
		{
			if(iter.Current.Value.aInfo.resultItem == strResultItem)
			{
				return iter.Current.Value;
			}
		}
		
		return null;
	}

	public static int CountData()
	{
		// Counts records in the nIdx map only.
		return m_mapData.Count;
	}

}
