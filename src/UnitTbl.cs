/*
 * Holds the static unit table, filled either from a binary file (LoadAll) or from a CSV file
 * (Load) followed by a CSV of localized strings (LoadStr). Every loaded unit goes into two
 * dictionaries, one keyed by numeric index and one by string code. Units that pass the book filter
 * are also appended to one of five public book lists, chosen by group and type. LoadStr finds its
 * units by index through GetData, so Load or LoadAll must have run first. Both GetData overloads
 * return null for an unknown key instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;


/// <summary>
/// One unit's row. Its fields are filled by position in UnitTbl's loaders, so the read order there,
/// not the order declared here, defines the file layout; for example ResCode is read right before
/// Skill_Portrait.
/// </summary>
public class CUnitData
{
	public string	Code;
	public UInt16	wIdx;			// 코드 인덱스
	public eUnitDataType	unitDataType;	// 유닛타입 (휴먼/몬스터/펫)
	public eUnitGroupType   unitGroup;
	public eClassType		classType;
	public eUnitGenderType	gender;
	public string	strBaseCode;	// 기본 코드
	public string	strPartyBaseCode;	// 편성용 기본 코드
	public string[]	strChainCode = new String[3];		// 관계 코드1
	public eGrade	grade;	// 등급
	public eAttackType attackType;	// 공격 타입
	public eAttribute attribute;	// 기본 속성
	public byte		byNamed;	// 지명유저
	public float	fRare;	// 추가모집
	public int		nBook;
	public byte     byChatting;

	public float	fStr;	// 근력
	public float	fStrInc;	// 근력 성장치
	public float	fDex;	// 민첩
	public float	fDexInc;	// 민첩 성장치
	public float	fInt;	// 지력
	public float	fIntInc;	// 지력 성장치

    public float fAD; // 물리 공격력
	public float fADInc; // 물리 공격력 성장치
	public float fAP; // 마법 공격력
	public float fAPInc; // 마법 공격력 성장치
	public float fADDef; // 물리 방어력
	public float fADDefInc; // 물리 방어력 성장치
	public float fAPReg; // 마법 방어력
	public float fAPRegInc; // 마법 방어력 성장치
	public float fHealth; // 체력
	public float fHealthInc; // 체력 성장치
    public float fAtkDist; // 공격 범위
	public float fAtkDistInc; // 공격 범위 성장치
    public float fAtkSpeed; // 공격 속도
	public float fAtkSpeedInc; // 공격 속도 성장치
	
	// Each Unit Strong
	public float	fStrong;
	public float	fStrong_Lv;
	public float	fHitRate;
	public float	fDodgeRate;
	public float	fCriticalRate;

	// Additional Option
	public int		nUpgradeCost;
	public int		nUpgradeExp;
	public int		nHeroBuy;

	/// <summary>
	/// aSkill and aCoolTime run in parallel: slot i of aCoolTime is the cooldown read right after
	/// skill i.
	/// </summary>
	public string[] aSkill = new String[7];
	public float[] aCoolTime = new float[7];

	public string 	LeaderBuff;
	public string	strEnchantMaterial;
	public string	EvolutionCode;
    public string	AwakenCode;
	public string	strExtractCode;
	public string	IconCode;
	public float	fCharScale;
	public string	ResCode;
	public string	BulletCode;	// 발사체 출력
	public string	HitCode;
    public string	Skill_Portrait;
	public string 	AttackStartSound;

	public string[] aShoutSound = new String[4];

	public string 	AttackSound;
	public string 	BulletFireSound;
	public string 	HitSound;
	public string 	LastHitSound;

	public string[]	aAttackedSound = new String[4];

	public string 	LobbySound;
	public string 	EnterExploreSound;
	public string	BattleStartSound;
	public string	BattleWinSound;
	public string	BattleDefeatSound;

	public string 	EquipItemSound;

	public string EventLineCode;

	public struct S_Lines
	{
		public string	strLine;
		public float	fCooltime;
	}

	/// <summary>
	/// Each holds three line-and-cooldown pairs; the loaders read the line string first, then its
	/// float.
	/// </summary>
	public S_Lines[] aStageFirstLine = new S_Lines[3];
	public S_Lines[] aStageLine = new S_Lines[3];

	public string[]	aName = new string[13];
	public string[]	aBattleStart = new string[13];
	public string[]	aStartEvent = new string[13];
	public string[]	aStartTarget = new string[13];
	public string[]	aDescription = new String[13];
	public string[]	aGetWay = new String[13];
	public string[]	aExploreStart = new String[13];

    /// <summary>
    /// Every per-language slot starts as "-1", so a slot that no loader fills holds that marker
    /// rather than null.
    /// </summary>
    public CUnitData()
	{
		for( int i=0; i<13; ++i)	aName[i] = "-1";
		for( int i=0; i<13; ++i)	aBattleStart[i] = "-1";
		for( int i=0; i<13; ++i)	aStartEvent[i] = "-1";
		for( int i=0; i<13; ++i)	aStartTarget[i] = "-1";
		for( int i=0; i<13; ++i)	aDescription[i] = "-1";
		for( int i=0; i<13; ++i)	aGetWay[i] = "-1";
		for( int i=0; i<13; ++i)	aExploreStart[i] = "-1";
	}
}


public class UnitTbl
{
	/// <summary>
	/// Both maps hold the same CUnitData objects, so a change made through one lookup shows in the
	/// other.
	/// </summary>
	private static System.Collections.Generic.Dictionary<ushort, CUnitData>	m_mapData = new Dictionary<ushort, CUnitData>();
	private static System.Collections.Generic.Dictionary<string, CUnitData>	m_mapData_Str = new Dictionary<string, CUnitData>();

	/// <summary>
	/// Book lists: a unit lands in at most one of them, and only when nBook is not -1 and grade is
	/// Normal. Units are appended in file order and are never removed or cleared by this class.
	/// </summary>
	static public List<CUnitData>	m_aBook_Hero = new List<CUnitData>();
	static public List<CUnitData>	m_aBook_Monster = new List<CUnitData>();
	static public List<CUnitData>	m_aBook_Pet = new List<CUnitData>();
	static public List<CUnitData>	m_aBook_Event = new List<CUnitData>();
	static public List<CUnitData>	m_aBook_EvilRegion = new List<CUnitData>();
	
	/// <summary>
	/// Binary loader: reads one full unit per record, localized texts included, until the stream
	/// ends. Each read must match the file's order field by field, since one missing read shifts
	/// every field after it.
	/// </summary>
	public static void LoadAll()
	{
		string strFile = "_bin_CharData";

		MemoryStream ms;
		BinaryReader reader;

		bool bResult = DataTblMgr.LoadBinary(strFile, out ms, out reader);

		while(ms.Position < ms.Length)
		{
			CUnitData eachData = new CUnitData();
			// The index is stored as Int16 and cast to ushort, so a stored -1 comes back as 65535
			// and the whole 0 to 65535 range survives.
			eachData.wIdx = (ushort)reader.ReadInt16();
			eachData.Code = reader.ReadString();
			// Enum fields are stored as Int32 and cast directly, so a number with no matching enum
			// member is kept as is and matches no case in the book insert below.
			eachData.unitDataType = (eUnitDataType)reader.ReadInt32();
			eachData.unitGroup = (eUnitGroupType)reader.ReadInt32();
			eachData.classType = (eClassType)reader.ReadInt32();
			eachData.gender = (eUnitGenderType)reader.ReadInt32();
			eachData.strBaseCode = reader.ReadString();
			eachData.strPartyBaseCode = reader.ReadString();

			for( int i=0; i<3; ++i)
			{
				eachData.strChainCode[i] = reader.ReadString();
			}

			eachData.grade = (eGrade)reader.ReadInt32();
			eachData.attackType = (eAttackType)reader.ReadInt32();
			eachData.attribute = (eAttribute)reader.ReadInt32();
			eachData.byNamed = reader.ReadByte();
			eachData.fRare = reader.ReadSingle();
			eachData.nBook = reader.ReadInt32();
			eachData.byChatting = reader.ReadByte();
			eachData.fStr = reader.ReadSingle();
			eachData.fStrInc = reader.ReadSingle();
			eachData.fDex = reader.ReadSingle();
			eachData.fDexInc = reader.ReadSingle();
			eachData.fInt = reader.ReadSingle();
			eachData.fIntInc = reader.ReadSingle();
			eachData.fAD = reader.ReadSingle();
			eachData.fADInc = reader.ReadSingle();
			eachData.fAP = reader.ReadSingle();
			eachData.fAPInc = reader.ReadSingle();
			eachData.fADDef = reader.ReadSingle();
			eachData.fADDefInc = reader.ReadSingle();
			eachData.fAPReg = reader.ReadSingle();
			eachData.fAPRegInc = reader.ReadSingle();
			eachData.fHealth = reader.ReadSingle();
			eachData.fHealthInc = reader.ReadSingle();
			eachData.fAtkDist = reader.ReadSingle();
			eachData.fAtkDistInc = reader.ReadSingle();
			eachData.fAtkSpeed = reader.ReadSingle();
			eachData.fAtkSpeedInc = reader.ReadSingle();
			eachData.fStrong = reader.ReadSingle();
			eachData.fStrong_Lv = reader.ReadSingle();
			eachData.fHitRate = reader.ReadSingle();
			eachData.fDodgeRate = reader.ReadSingle();
			eachData.fCriticalRate = reader.ReadSingle();
			eachData.nUpgradeCost = reader.ReadInt32();
			eachData.nUpgradeExp = reader.ReadInt32();
			eachData.nHeroBuy = reader.ReadInt32();

			// Skill codes and cooldowns alternate in the file; binary cooldowns are kept as read,
			// unlike the CSV path, which scales them.
			eachData.aSkill[0] = reader.ReadString();					
			eachData.aCoolTime[0] = reader.ReadSingle();					
			eachData.aSkill[1] = reader.ReadString();					
			eachData.aCoolTime[1] = reader.ReadSingle();					
			eachData.aSkill[2] = reader.ReadString();					
			eachData.aCoolTime[2] = reader.ReadSingle();					
			eachData.aSkill[3] = reader.ReadString();					
			eachData.aCoolTime[3] = reader.ReadSingle();					
			eachData.aSkill[4] = reader.ReadString();					
			eachData.aCoolTime[4] = reader.ReadSingle();					
			eachData.aSkill[5] = reader.ReadString();					
			eachData.aCoolTime[5] = reader.ReadSingle();					
			eachData.aSkill[6] = reader.ReadString();					
			eachData.aCoolTime[6] = reader.ReadSingle();					

			eachData.LeaderBuff = reader.ReadString();
			eachData.strEnchantMaterial = reader.ReadString();
			eachData.EvolutionCode = reader.ReadString();
			eachData.AwakenCode = reader.ReadString();
			eachData.strExtractCode = reader.ReadString();
			eachData.IconCode = reader.ReadString();
			eachData.fCharScale = reader.ReadSingle();
			eachData.ResCode = reader.ReadString();
			eachData.Skill_Portrait = reader.ReadString();
			eachData.BulletCode = reader.ReadString();
			eachData.HitCode = reader.ReadString();
			eachData.AttackStartSound = reader.ReadString();

			eachData.aShoutSound[0] = reader.ReadString();
			eachData.aShoutSound[1] = reader.ReadString();
			eachData.aShoutSound[2] = reader.ReadString();
			eachData.aShoutSound[3] = reader.ReadString();

			eachData.AttackSound = reader.ReadString();
			eachData.BulletFireSound = reader.ReadString();
			eachData.HitSound = reader.ReadString();
			eachData.LastHitSound = reader.ReadString();

			eachData.aAttackedSound[0] = reader.ReadString();
			eachData.aAttackedSound[1] = reader.ReadString();
			eachData.aAttackedSound[2] = reader.ReadString();
			eachData.aAttackedSound[3] = reader.ReadString();


			eachData.LobbySound = reader.ReadString();
			eachData.EnterExploreSound = reader.ReadString();
			eachData.BattleStartSound = reader.ReadString();
			eachData.BattleWinSound = reader.ReadString();
			eachData.BattleDefeatSound = reader.ReadString();

			eachData.EquipItemSound = reader.ReadString();

			eachData.EventLineCode = reader.ReadString();

			for (int i = 0; i < 3; ++ i)
			{
				eachData.aStageFirstLine[i].strLine = reader.ReadString();
				eachData.aStageFirstLine[i].fCooltime = reader.ReadSingle();
			}

			for (int i = 0; i < 3; ++ i)
			{
				eachData.aStageLine[i].strLine = reader.ReadString();
				eachData.aStageLine[i].fCooltime = reader.ReadSingle();
			}

			// Seven blocks of 13 per-language strings end the record, in the same order LoadStr
			// reads them from CSV.
			for(int i=0; i<13; ++i) eachData.aName[i] = reader.ReadString();
			for(int i=0; i<13; ++i) eachData.aBattleStart[i] = reader.ReadString();
			for(int i=0; i<13; ++i) eachData.aStartEvent[i] = reader.ReadString();
			for(int i=0; i<13; ++i) eachData.aStartTarget[i] = reader.ReadString();
			for(int i=0; i<13; ++i) eachData.aDescription[i] = reader.ReadString();
			for(int i=0; i<13; ++i) eachData.aGetWay[i] = reader.ReadString();
			for(int i=0; i<13; ++i) eachData.aExploreStart[i] = reader.ReadString();

			#region Book Insert
			// Units with nBook -1 or any grade other than Normal go into no book list but still
			// reach both dictionaries below.
			if(eachData.nBook == -1 || eachData.grade != eGrade.Normal)	// 도감 미출력
			{
				// 별도 처리
			}
			else
			{
				// Normal-group units are split further by data type into hero, monster and pet
				// lists; groups and types not matched here are skipped silently.
				switch(eachData.unitGroup)
				{
				case eUnitGroupType.Normal:
					switch(eachData.unitDataType)
					{
					case eUnitDataType.Human:
						m_aBook_Hero.Add(eachData);
						break;
						
					case eUnitDataType.Monster:
						m_aBook_Monster.Add(eachData);
						break;
						
					case eUnitDataType.Pet:
						m_aBook_Pet.Add(eachData);
						break;
					}
					break;
				case eUnitGroupType.Event:
					m_aBook_Event.Add(eachData);
					break;
					
				case eUnitGroupType.EvilRegion:
					m_aBook_EvilRegion.Add(eachData);
					break;
				}
			}
			#endregion
			
			// Dictionary.Add throws on a repeated wIdx or Code, which stops the load partway; the
			// book insert above has already run for that unit by then.
			m_mapData.Add(eachData.wIdx, eachData);
			m_mapData_Str.Add(eachData.Code, eachData);	// "Code"		
		}
	}
		

	/// <summary>
	/// CSV loader: skips the header row, then reads one unit per row by column position. It fills
	/// only aName[0] of the localized texts; the rest keep the constructor's "-1" until LoadStr
	/// runs. If the file can't be opened, it logs and returns with nothing loaded.
	/// </summary>
	public static void Load( string strFile )
    {
		CSVParser parser = new CSVParser();

		if(parser.LoadFile(strFile) == false)
		{
			CpDebug.Log("파일 읽기 실패임" + strFile);	// language 기본 Error
			return;
		}

        parser.ReadLine();  // header

		while(parser.ReadLine())
		{
			CUnitData eachData = new CUnitData();
			// GetInt is cast to ushort without a check, so a value above 65535 wraps (70000
			// becomes 4464) and can collide with another unit's index.
			eachData.wIdx = (ushort)parser.GetInt();
			eachData.Code = parser.GetString();
			eachData.aName[0] = parser.GetString();
			eachData.unitDataType = (eUnitDataType)parser.GetInt();
			eachData.unitGroup = (eUnitGroupType)parser.GetInt();
			eachData.classType = (eClassType)parser.GetInt();
			eachData.gender = (eUnitGenderType)parser.GetInt();
			eachData.strBaseCode = parser.GetString();
			eachData.strPartyBaseCode = parser.GetString();

			for( int i=0; i<3; ++i)
			{
				eachData.strChainCode[i] = parser.GetString();
			}

			eachData.grade = (eGrade)parser.GetInt();
			eachData.attackType = (eAttackType)parser.GetInt();
			eachData.attribute = (eAttribute)parser.GetInt();
			// The byte cast keeps only the low 8 bits, so 300 becomes 44.
			eachData.byNamed = (byte)parser.GetInt();
			eachData.fRare = parser.GetFloat();
			eachData.nBook = parser.GetInt();
			eachData.byChatting = (byte)parser.GetInt();
			eachData.fStr = parser.GetFloat();
			eachData.fStrInc = parser.GetFloat();
			eachData.fDex = parser.GetFloat();
			eachData.fDexInc = parser.GetFloat();
			eachData.fInt = parser.GetFloat();
			eachData.fIntInc = parser.GetFloat();
			eachData.fAD = parser.GetFloat();
			eachData.fADInc = parser.GetFloat();
			eachData.fAP = parser.GetFloat();
			eachData.fAPInc = parser.GetFloat();
			eachData.fADDef = parser.GetFloat();
			eachData.fADDefInc = parser.GetFloat();
			eachData.fAPReg = parser.GetFloat();
			eachData.fAPRegInc = parser.GetFloat();
			eachData.fHealth = parser.GetFloat();
			eachData.fHealthInc = parser.GetFloat();
			eachData.fAtkDist = parser.GetFloat();

            // Attack range is capped at 3.7 only for monsters and humans, and only on this CSV
            // path. A Human with 5.0 ends up at 3.7, while a Pet with 5.0 keeps it; LoadAll
            // applies no cap.
            if (eachData.unitDataType == eUnitDataType.Monster || eachData.unitDataType == eUnitDataType.Human)
            {
                if (eachData.fAtkDist > 3.7f) eachData.fAtkDist = 3.7f;
            }

			// The cap runs before the growth value is read, and the growth value itself is never
			// capped.
			eachData.fAtkDistInc = parser.GetFloat();
			eachData.fAtkSpeed = parser.GetFloat();
			eachData.fAtkSpeedInc = parser.GetFloat();

			eachData.fStrong = parser.GetFloat();
			eachData.fStrong_Lv = parser.GetFloat();
			eachData.fHitRate = parser.GetFloat();
			eachData.fDodgeRate = parser.GetFloat();
			eachData.fCriticalRate = parser.GetFloat();
			eachData.nUpgradeCost = parser.GetInt();
			eachData.nUpgradeExp = parser.GetInt();
			eachData.nHeroBuy = parser.GetInt();
	
			// Each skill cooldown is multiplied by 0.001, so a CSV value of 1500 becomes 1.5; the
			// stage line cooldowns below are not scaled.
			eachData.aSkill[0] = parser.GetString();					// 스킬1
			eachData.aCoolTime[0] = parser.GetFloat() * 0.001f;						// 스킬1 개별 쿨타임
			eachData.aSkill[1] = parser.GetString();					// 스킬2
			eachData.aCoolTime[1] = parser.GetFloat() * 0.001f;						// 스킬2 개별 쿨타임
			eachData.aSkill[2] = parser.GetString();					// 스킬3
			eachData.aCoolTime[2] = parser.GetFloat() * 0.001f;						// 스킬3 개별 쿨타임
			eachData.aSkill[3] = parser.GetString();					// 스킬4
			eachData.aCoolTime[3] = parser.GetFloat() * 0.001f;						// 스킬4 개별 쿨타임
			eachData.aSkill[4] = parser.GetString();					// 스킬5
			eachData.aCoolTime[4] = parser.GetFloat() * 0.001f;						// 스킬5 개별 쿨타임
			eachData.aSkill[5] = parser.GetString();					// 스킬6
			eachData.aCoolTime[5] = parser.GetFloat() * 0.001f;						// 스킬6 개별 쿨타임
			eachData.aSkill[6] = parser.GetString();					// 스킬7
			eachData.aCoolTime[6] = parser.GetFloat() * 0.001f;						// 스킬7 개별 쿨타임

			eachData.LeaderBuff = parser.GetString();					// 지휘관 효과
			eachData.strEnchantMaterial = parser.GetString();	// 강화 추가 강도 증가 재료
			eachData.EvolutionCode = parser.GetString();			// 진화코드 등급 증가 시 승급될 종족아이디
            eachData.AwakenCode = parser.GetString();
			eachData.strExtractCode = parser.GetString();		// 추출 코드
			eachData.IconCode = parser.GetString();					// 병사 목록 보여줄 때 쓰이는 아이콘 
			eachData.fCharScale = parser.GetFloat();				// 캐릭터 크기
			eachData.ResCode = parser.GetString();					// 캐릭터 모델
            eachData.Skill_Portrait = parser.GetString();
			eachData.BulletCode = parser.GetString();				// 원거리 전용 발사체 코드
			eachData.HitCode = parser.GetString();					// 명중 이펙트
			eachData.AttackStartSound = parser.GetString();

			eachData.aShoutSound[0] = parser.GetString();						// 공격 함성 1
			eachData.aShoutSound[1] = parser.GetString();						// 공격 함성 2
			eachData.aShoutSound[2] = parser.GetString();						// 공격 함성 3
			eachData.aShoutSound[3] = parser.GetString();						// 공격 함성 4

			eachData.AttackSound = parser.GetString();						// 공격 시 사운드
			eachData.BulletFireSound = parser.GetString();		// 발사체 발사 시 사운드
			eachData.HitSound = parser.GetString();						// 명중 사운드
			eachData.LastHitSound = parser.GetString();				// 마지막 타격 

			eachData.aAttackedSound[0] = parser.GetString();			// 피격 시 사운드 1
			eachData.aAttackedSound[1] = parser.GetString();			// 피격 시 사운드 2
			eachData.aAttackedSound[2] = parser.GetString();			// 피격 시 사운드 3
			eachData.aAttackedSound[3] = parser.GetString();			// 피격 시 사운드 4

			eachData.LobbySound = parser.GetString();
			eachData.EnterExploreSound = parser.GetString();	// 탐사 시작 시 음성
			eachData.BattleStartSound = parser.GetString();	// 공격시작음성
			eachData.BattleWinSound = parser.GetString();		// 승리시
			eachData.BattleDefeatSound = parser.GetString();	// 패배시

			eachData.EquipItemSound = parser.GetString();		// 아이템 장착시 음성

			eachData.EventLineCode = parser.GetString();		// 보스 맵 이벤트

			for (int i = 0; i < 3; ++ i)
			{
				eachData.aStageFirstLine[i].strLine = parser.GetString();
				eachData.aStageFirstLine[i].fCooltime = parser.GetFloat();
			}

			for (int i = 0; i < 3; ++ i)
			{
				eachData.aStageLine[i].strLine = parser.GetString();
				eachData.aStageLine[i].fCooltime = parser.GetFloat();
			}

			#region Book Insert
			// Same book filter as LoadAll, so both loaders place a given unit in the same list.
			if(eachData.nBook == -1 || eachData.grade != eGrade.Normal)	// 도감 미출력
			{
				// 별도 처리
			}
			else
			{
				switch(eachData.unitGroup)
				{
				case eUnitGroupType.Normal:
					switch(eachData.unitDataType)
					{
					case eUnitDataType.Human:
						m_aBook_Hero.Add(eachData);
						break;
						
					case eUnitDataType.Monster:
						m_aBook_Monster.Add(eachData);
						break;
						
					case eUnitDataType.Pet:
						m_aBook_Pet.Add(eachData);
						break;
					}
					break;
				case eUnitGroupType.Event:
					m_aBook_Event.Add(eachData);
					break;
					
				case eUnitGroupType.EvilRegion:
					m_aBook_EvilRegion.Add(eachData);
					break;
				}
			}
			#endregion
			
			m_mapData.Add(eachData.wIdx, eachData);
			m_mapData_Str.Add(eachData.Code, eachData);	// "Code"		
		}
		
		// Runs only on the success path; the failed-open return above skips it.
		parser.ReleaseFile();
	}

	/// <summary>
	/// Fills the per-language text arrays of units already loaded, matching each row to a unit by
	/// the index in its first column through GetData. A row whose index is unknown is logged and
	/// skipped, so this must run after Load or LoadAll. It overwrites all 13 slots of each array,
	/// including the aName[0] that Load set.
	/// </summary>
	public static void LoadStr( string strFile )
    {
		CSVParser parser = new CSVParser();

		if(parser.LoadFile(strFile) == false)
		{
			CpDebug.Log("File Read Fail" + strFile);	// language 기본 Error
			return;
		}

       parser.ReadLine();  // header

		while(parser.ReadLine())
		{
			int idx = parser.GetInt();
			
			CUnitData eachData = GetData((ushort)idx);
			if (eachData == null)
			{
				CpDebug.Log("error");
				continue;
			}

			// The code column is read only to move the parser past it to the text columns; rows
			// are matched by index alone.
			string Code = parser.GetString();

			// Columns run as all 13 names, then all 13 battle-start texts, and so on, one array at
			// a time.
			for(int i=0; i<13; ++i) eachData.aName[i] = parser.GetString();
			for(int i=0; i<13; ++i) eachData.aBattleStart[i] = parser.GetString();
			for(int i=0; i<13; ++i) eachData.aStartEvent[i] = parser.GetString();
			for(int i=0; i<13; ++i) eachData.aStartTarget[i] = parser.GetString();
			for(int i=0; i<13; ++i) eachData.aDescription[i] = parser.GetString();
			for(int i=0; i<13; ++i) eachData.aGetWay[i] = parser.GetString();
			for(int i=0; i<13; ++i) eachData.aExploreStart[i] = parser.GetString();
		}
		
		parser.ReleaseFile();
	}

	
	public static CUnitData GetData( string Code )
	{
		// A null key is turned away here because Dictionary.TryGetValue throws on null; an empty
		// code also returns null without a lookup.
		if(Code == null || Code == string.Empty)
		{
			return null;
		}
		CUnitData pData = null;
		if( m_mapData_Str.TryGetValue( Code, out pData ) == false)
		{
			return null;
		}

		return pData;
	}

	/// <summary>
	/// An index that never loaded, including one lost to the ushort wrap in Load, returns null.
	/// </summary>
	public static CUnitData GetData( UInt16 wIdx )
	{
		CUnitData pData = null;
		if( m_mapData.TryGetValue( wIdx, out pData ) == false)
		{
			return null;
		}

		return pData;
	}
}
