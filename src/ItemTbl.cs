/*
 * Holds item definitions in two static maps, one by wIdx and one by code, and sorts qualifying
 * items into book lists by type. LoadAll reads the binary stream from DataTblMgr.LoadBinary and
 * never writes a cache. Load parses a CSV path given by the caller after one skipped line. Both
 * use the same field order and the same book rules, and both call Init first so the soul stone
 * lists exist. GetData looks items up by index or code.
 */
using UnityEngine;
using System.Text;
using System.IO;
using System.Collections.Generic;

// 아이템 한개에 대한 정보
public class CItemData
{
	// 데이터
	public ushort wIdx;					// 아이템 인덱스
	public string code;					// 고유코드

	/// <summary>
	/// Thirteen names, read in language slot order.
	/// </summary>
	public string[] aName = new string[13];// 아이템 이름
	public string UpgradeCode;				// 강화코드

	public eItemType itemType;				// 아이템 타입

	public int nSubType;					// 해당 타입 별 서브타입
	public int nGrade;						// 아이템 등급 0 ~ 9
	public int nExp;						// 강화 및 조합을 할 때 필요 경험치 또는 정수
	public int nCost;						// 코스트 소모 정수
	public float fRare;						// 레어도(재료일때만 사용)
	public int nBook;						// 아이템 도올 번호(재료와 스톤일때만 사용)
	public int nCardSlotCnt;				// 카드 슬롯 증가 개수

	public int nFuncValue;					// 특수능력(apply Code, 오크를 잡는다 등등...)
	public int nValueMin;					// 아이템 수치 최소
	public int nValueMax;					// 아이템 수치 최대

	/// <summary>
	/// Four option slots. The constructor sizes aItemOpt at 4 and aEffect, strUpgradeOpt and
	/// strArea at 3, matching the loops in both loaders.
	/// </summary>
	public sItemOpt[] aItemOpt;			// 아이템 옵션 : 구입시 0번, 보상시 1~3
	public string[] strUpgradeOpt;	// 강화 옵션
	public int nUpgradeExp;					// 강화시 필요 경험치
	
	public string SetItemCode;				// 세트 구성 아이템의 코드(미사용)
	public eClassType eEquipType;			// 무기 종류

	public CONT_EFFECT[] aEffect;		// 장착 시 능력 상승

	public string makeCode;					// 결과물 코드
	public string dismantleCode;			// 분해기 코드
	public int nOverlap;					// 중첩 기능. 사용하지 않음. 0 이하는 모두 소모품.
	public sPriceInfo priceInfo;			// 가격정보
	public long timelift;					// 제한시간
	public string strMaterial_token;		// 토큰 개수
	public int nMaterial_pos;				// 위치정보
	public eQuestNaviType eNaviType;		// 미니맵에 쓰이는 네비게이션 index
	public string[] strArea;	// 재료 코드
	public string iconResCode;

	public CItemData()
	{
		aEffect = new CONT_EFFECT[3];
		aItemOpt = new sItemOpt[4];
		strUpgradeOpt = new string[3];
		strArea = new string[3];
	}

	public string[] desc = new string[13];	// 아이템 설명
}

// 아이템 테이블
public class ItemTbl
{
	/// <summary>
	/// Five lists indexed by an item's nSubType. Init creates them lazily.
	/// </summary>
	public static List<CItemData> [] m_aBook_SoulStone; // 소울스톤 도감 정보
	public static List<CItemData> m_aBook_Weapon = new List<CItemData>(); // 무기 도감 정보, 5성 이상의 것만 저장
	public static List<CItemData> m_aBook_Armor = new List<CItemData>();
	public static List<CItemData> m_aBook_Necklace = new List<CItemData>();
	public static List<CItemData> m_aBook_Ring = new List<CItemData>();
	public static List<CItemData> m_aBook_card_hero = new List<CItemData>();
	public static List<CItemData> m_aBook_card_monster = new List<CItemData>();


	public static void Init()
	{
		// The guard lets repeated Init calls, one per loader, keep lists that are already filled.
		if(m_aBook_SoulStone == null)
		{
			m_aBook_SoulStone = new List<CItemData>[5];
			
		 	for(int i = 0; i < 5; i++)
		 	{
				m_aBook_SoulStone[i] = new List<CItemData>();
		 	}
		}
	}
	
	private static Dictionary<ushort, CItemData> m_mapData = new Dictionary<ushort, CItemData>();
	private static Dictionary<string, CItemData> m_mapData_Str = new Dictionary<string, CItemData>();
	
	public static void LoadAll()
	{
		Init();
		string name = "_bin_ItemData";

		MemoryStream stream;
		BinaryReader reader;
		bool bFirst = DataTblMgr.LoadBinary(name, out stream, out reader);
		
		while( stream.Position < stream.Length )
		{
			CItemData data = new CItemData();
			
			// The value is read as signed 16-bit and cast to unsigned, so a stored -1 becomes
			// 65535.
			data.wIdx = (ushort)reader.ReadInt16();
			data.code = reader.ReadString();
			
			//언어별로 이름이 존재한다 
			for(int a=0; a<13; ++a )
			{
				data.aName[a] = reader.ReadString();
			}

			data.UpgradeCode = reader.ReadString ();
			data.itemType = (eItemType)reader.ReadInt32();
			
			data.nSubType = reader.ReadInt32();
			data.nGrade = reader.ReadInt32();
			data.nExp = reader.ReadInt32();
			data.nCost = reader.ReadInt32();
			
			data.fRare = reader.ReadSingle();
			data.nBook = reader.ReadInt32();
			data.nCardSlotCnt = reader.ReadInt32();
			
			data.nFuncValue = reader.ReadInt32();
			data.nValueMin = reader.ReadInt32();
			data.nValueMax = reader.ReadInt32();
			
			for(int i = 0; i <4; ++i)
			{
				data.aItemOpt[i].option = reader.ReadString();
				data.aItemOpt[i].nRate = reader.ReadInt32();
			}

			for(int i = 0; i < 3; ++i)
			{
				data.strUpgradeOpt[i] = reader.ReadString();
			}

			data.nUpgradeExp = reader.ReadInt32();

			data.SetItemCode = reader.ReadString();
			data.eEquipType = (eClassType)reader.ReadInt32();
			
			for(int i = 0; i < 3; ++i)
			{
				data.aEffect[i].eEffect = (eContEff)reader.ReadInt32();
				data.aEffect[i].fAddValue = reader.ReadSingle();
				data.aEffect[i].fMultiValue = reader.ReadSingle();
				data.aEffect[i].fFunc = reader.ReadSingle();
			}

			data.makeCode = reader.ReadString();
			data.dismantleCode = reader.ReadString();
			
			data.nOverlap = reader.ReadInt32();
			data.priceInfo.moneyType = (eMoneyType)reader.ReadInt32();
			data.priceInfo.nBuyPrice = reader.ReadInt32();
			data.priceInfo.nSellPrice = reader.ReadInt32();
			data.timelift = reader.ReadInt64();
			data.strMaterial_token = reader.ReadString();
			data.nMaterial_pos = reader.ReadInt32();
			data.eNaviType = (eQuestNaviType)reader.ReadInt32();

			for(int i = 0; i < 3; ++i)
			{
				data.strArea[i] = reader.ReadString();
			}

			data.iconResCode = reader.ReadString();
			for(int i=0; i<13; ++i)
			{
				data.desc[i] = reader.ReadString();
			}

			// A booked item of grade 5 or more that is not a soul stone reaches this branch. It is
			// listed only if it is a weapon, armor, necklace or ring. Any other type, a card
			// included, lands in no list, because the else branches are then skipped. Example: a
			// grade-6 ring goes to m_aBook_Ring, while a grade-4 ring is not listed.
			if(data.nBook != -1 && data.nGrade >= 5 && data.itemType != eItemType.SoulStone)
			{
				switch(data.itemType)
				{
				case eItemType.Weapon: m_aBook_Weapon.Add(data); break;
				case eItemType.Armor: m_aBook_Armor.Add(data); break;
				case eItemType.Necklace: m_aBook_Necklace.Add(data); break;
				case eItemType.Ring: m_aBook_Ring.Add(data); break;
				}
			}
			else if(data.nBook != -1 && data.itemType == eItemType.Card && data.nGrade == 0)
			{
				// Grade-0 cards split on book number: nBook 500 goes to the hero list and 501 to
				// the monster list.
				if(data.nBook <= 500)
				{
					m_aBook_card_hero.Add(data);
				}
				else
				{
					m_aBook_card_monster.Add(data);
				}
			}
			else if(data.nBook != -1 && data.itemType == eItemType.SoulStone)
			{
				// nSubType must be 0 to 4, the size of m_aBook_SoulStone, or the index throws.
				m_aBook_SoulStone[data.nSubType].Add(data);
			}

			// Both Add calls throw on a repeated wIdx or code.
			m_mapData.Add(data.wIdx, data);
			m_mapData_Str.Add(data.code, data);
		}
		
		stream.Close();
		reader.Close();
	}
	
	public static void Load(string strFile)
	{
		Init();

		CSVParser parser = new CSVParser();
		
		if ( false == parser.LoadFile( strFile) )
		{
			CpDebug.Log( "File Read Fail" + strFile);
			return ;
		}
		
		// Only one leading line is skipped for this CSV.
		parser.ReadLine();
		
		while( parser.ReadLine() )
		{
			CItemData data = new CItemData();
			
			data.wIdx = (ushort)parser.GetInt();
			data.code = parser.GetString();
			
			for(int a=0; a<13; ++a )
			{
				data.aName[a] = parser.GetString();
			}
			data.UpgradeCode = parser.GetString ();
			data.itemType = (eItemType)parser.GetInt();
			data.nSubType = parser.GetInt();
			data.nGrade = parser.GetInt();
			data.nExp = parser.GetInt();
			data.nCost = parser.GetInt();
			
			data.fRare = parser.GetFloat();
			data.nBook = parser.GetInt();
			data.nCardSlotCnt = parser.GetInt();
			
			data.nFuncValue = parser.GetInt();
			data.nValueMin = parser.GetInt();
			data.nValueMax = parser.GetInt();
			
			for(int i = 0; i <4; ++i)
			{
				data.aItemOpt[i].option = parser.GetString();
				data.aItemOpt[i].nRate = parser.GetInt();
			}

			for(int i = 0; i < 3; ++i)
			{
				data.strUpgradeOpt[i] = parser.GetString();
			}

			data.nUpgradeExp = parser.GetInt();
			data.SetItemCode = parser.GetString();
			data.eEquipType = (eClassType)parser.GetInt();

			for(int i = 0; i < 3; ++i)
			{
				data.aEffect[i].eEffect = (eContEff)parser.GetInt();
				data.aEffect[i].fAddValue = parser.GetFloat();
				data.aEffect[i].fMultiValue = parser.GetFloat();
				data.aEffect[i].fFunc = parser.GetFloat();
			}

			data.makeCode = parser.GetString();
			data.dismantleCode = parser.GetString();
			
			data.nOverlap = parser.GetInt();
			data.priceInfo.moneyType = (eMoneyType)parser.GetInt();
			data.priceInfo.nBuyPrice = parser.GetInt();
			data.priceInfo.nSellPrice = parser.GetInt();
			// Parsed as 64-bit to match the ReadInt64 in LoadAll.
			data.timelift = parser.GetInt64();
			data.strMaterial_token = parser.GetString();
			data.nMaterial_pos = parser.GetInt();
			data.eNaviType = (eQuestNaviType)parser.GetInt();

			for(int i = 0; i < 3; ++i)
			{
				data.strArea[i] = parser.GetString();
			}

			data.iconResCode = parser.GetString();

			for(int i=0; i<13; ++i)
			{
				data.desc[i] = parser.GetString();
			}
			
			// Uses the same book rules as LoadAll, so the two loaders sort items identically.
			if(data.nBook != -1 && data.nGrade >= 5 && data.itemType != eItemType.SoulStone)
			{
				switch(data.itemType)
				{
				case eItemType.Weapon: m_aBook_Weapon.Add(data); break;
				case eItemType.Armor: m_aBook_Armor.Add(data); break;
				case eItemType.Necklace: m_aBook_Necklace.Add(data); break;
				case eItemType.Ring: m_aBook_Ring.Add(data); break;
				}
			}
			else if(data.nBook != -1 && data.itemType == eItemType.Card && data.nGrade == 0)
			{
				if(data.nBook <= 500)
				{
					m_aBook_card_hero.Add(data);
				}
				else
				{
					m_aBook_card_monster.Add(data);
				}
			}
			else if(data.nBook != -1 && data.itemType == eItemType.SoulStone)
			{
				m_aBook_SoulStone[data.nSubType].Add(data);
			}


			m_mapData.Add(data.wIdx, data);
			m_mapData_Str.Add(data.code, data);
		}
		
		parser.ReleaseFile();
	}
	
	public static CItemData GetData(ushort wIdx)
	{
		// wIdx is unsigned, so this check rejects only 0.
		if(wIdx <= 0)
		{
			return null;
		}

		CItemData temp;	
		// On a miss, TryGetValue leaves temp null, so null is returned after the log line.
		if( !m_mapData.TryGetValue(wIdx, out temp))
		{
			CpDebug.Log("CItemData 정보 없음" + wIdx);
		}
		
		return temp;
	}
	
	public static CItemData GetData(string Code)
	{
		// Both null and empty codes return null before any lookup.
		if(Code == null || Code == string.Empty)
		{
			return null;
		}
		
		CItemData temp;
		if( !m_mapData_Str.TryGetValue(Code, out temp))
		{
			CpDebug.Log("CItemData 정보 없음" + Code);
		}
		
		return temp;
	}

	public static int CountData()
	{
		return m_mapData.Count;
	}

}
