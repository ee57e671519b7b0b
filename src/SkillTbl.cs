/*
 * Defines skill records and fills two static lookups from either a binary resource (LoadAll) or a
 * CSV file (Load): one keyed by the index cast to ushort, one keyed by the code string. Each skill
 * carries three active, three continuous and three passive effect entries, plus 13-language name,
 * line and description arrays. LoadStr is a second CSV pass that finds skills already loaded by
 * index and overwrites their localized strings, so it must follow Load or LoadAll. GetData returns
 * null when a key is missing, because TryGetValue leaves the out value at its default.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Effect applied to a target after an active skill hits. Init sets eEffect to the CNT value and
/// nKind to 2, with all amounts zero and an empty function string.
/// </summary>
public struct ACT_EFFECT
{
    public eActEff eEffect;	// 액티브 - 적에게 적용 효과
    public float fAddValue;	// 가산치
    public float fMultiValue;	// 승산
    public float fFunc;

    public string strFunction;

    public int nKind;   // 증가의 형태 ( 0 : 증가치가 절대적인 값, 1 : 거리에 비례 )
    public float fIncrease;     // 증가치 ( fAddValue 와 같이 적용 )

    public void Init()
    {
        eEffect = eActEff.CNT;
        fAddValue = 0f;
        fMultiValue = 0f;
        fFunc = 0f;
        nKind = 2;
        fIncrease = 0f;
        strFunction = string.Empty;
    }
}

/// <summary>
/// Same layout as ACT_EFFECT plus bActive; it is used for both continuous and passive effects. Init
/// clears bActive, the amounts and the function string.
/// </summary>
public struct CONT_EFFECT
{
    public bool bActive;
    public eContEff eEffect;	// 액티브 - 적에게 적용 효과
    public float fAddValue;	// 가산치
    public float fMultiValue;	// 승산
    public float fFunc;

    public string strFunction;

    public int nKind;   // 증가의 형태 ( 0 : 증가치가 절대적인 값, 1 : 거리에 비례 )
    public float fIncrease;     // 증가치 ( fAddValue 와 같이 적용 )

    public void Init()
    {
        bActive = false;
        eEffect = eContEff.CNT;
        fAddValue = 0f;
        fMultiValue = 0f;
        fFunc = 0f;
        fIncrease = 0f;
        strFunction = string.Empty;
    }

    public bool IsActive()
    {
        return bActive;
    }

    /// <summary>
    /// Copies every member field by field, including nKind and the strFunction reference.
    /// </summary>
    public void Copy( CONT_EFFECT effect )
    {
        bActive = effect.bActive;
        eEffect = effect.eEffect;
        fAddValue = effect.fAddValue;
        fMultiValue = effect.fMultiValue;
        fFunc = effect.fFunc;
        strFunction = effect.strFunction;

        nKind = effect.nKind;
        fIncrease = effect.fIncrease;
    }
}


/// <summary>
/// One skill row. Field declaration order here differs from the order the loaders read, and only
/// the stream order matters for parsing.
/// </summary>
public class CSkillData {

    public string code;
    public int nIdx;			//스킬인덱스(enum eSkillSlotIndex)
    public int nContents;
    public eSkillType type;				//스킬타입(Active, Passive)
    public eSkillTarget targeting;		//타겟팅 방식 ( target, location )
    public eSkillRange range;			//스킬 영향범위 ( single, area, round )
    public float fSkillSize;			//스킬범위 이펙트 크기
    public float fSkillDist;			//스킬 공격 거리
    public int nBulletType;				//총알 타입 ( 0 : 직선궤도, 1 : 곡선궤도, 2 : 유도탄 )
    public int nBulletFireType;         //총알 타입 ( 0 : 하나씩 발사, 1 : 동시 발사(하나 발사 후 지연시간 없이 추가 발사 )
    public float fBulletSize;			//총알 크기
    public int nBulletPenetrate;		//관통 횟수
    public float fBulletDistance;		//총알 이동 범위 ( 단위 : 미터 )
    public float fBulletDestroyTime;    //총알 삭제 시간 
    public int nBulletCnt;              //총알 총 발사 횟수 
    public float fCooltime;				//스킬 쿨타임
    /// <summary>
    /// Float field that both loaders fill from an integer read.
    /// </summary>
    public float nCooltimeReset;		//쿨타임 초기화 여부
    public eAttackType attackType;				//공격자 기준 속도증감(enum eAttackType; -1은 해당없음)
    public eBuffType buffType;					//타겟 기준 속도증감(enum eBuffType; -1은 해당없음)
    public int nBuffOverlap;			//버프 최대 중첩 카운트
    public float fBuffInc;				//이속 버프 증가치(공격속도랑 동시에 가질수없음)
    public int nAttackKind;				//공격 종류( 몬스터의 공격카운트 설정에 사용됨 )
    public float fCastingTime;			//스킬 캐스팅 시간
    public int nSkillUpLvAdjust; //스킬 강화시 소모되는 골드 관련 레벨당 오르는 수치
    public int nSkillUpGold;//스킬 강화시 스킬레벨 1당 증가되는량
    public float fSkillUpGoldAdjust;//스킬 강화시 강화되는 골드 보정치
    public ACT_EFFECT[] aActEffect;			// 액티브 - 적에게 스킬명중 후 적용 효과 ( 넉백, 어지러움.. )
    public float fContEffectTime;		// 지속 스킬 지속시간 ( Add 효과 저장 리스트를 지워주는 기준 ) : 필요 없으면 기본값인 0으로
    public float fContEffectInc;       // 지속 스킬 증가치 ( 지속시간이 되면 연기하는 값 : 단위 : 초 )
    public CONT_EFFECT[] aContEffect;	// 액티브 - 지속 스킬 효과	필요 없으면 기본값으로.. ( 0 )
    public CONT_EFFECT[] aPassiveEffect; // 패시브 - 전체 효과	 : 필요 없으면 기본값인 -1로
    public string icon;
    public string castingEffect;		//캐스팅 이펙트
    public string bullet;				//총알 리소스
    public string invokeEffect;         //발동 이펙트
    public string hitEffect;			//타격 이펙트
    public string aoeEffect;			//적용 이펙트 ( 지속시간에 따른 이펙트 )
    public string buffEffect;			//버프 이펙트
    public string castingSound;
    public string attackSound;
    public string bulletSound;
    public string LastHitSound;
    public string hitSound;
    public string[] aName = new string[13];
    public string[] aLine = new string[13];
	public string[] aDesc = new string[13];
    public string desc;

    /// <summary>
    /// Presets every string to "-1", so entries a loader never fills read as "-1" rather than null.
    /// Effect entries are not passed through Init, so they keep zeroed numbers and enum value 0,
    /// with only strFunction set.
    /// </summary>
    public CSkillData()
    {
    
        code = "-1";
        
        // not str
        aActEffect = new ACT_EFFECT[SkillTbl.ACT_EFFECT_CNT];
		aContEffect = new CONT_EFFECT[SkillTbl.CONT_EFFECT_CNT];
		aPassiveEffect = new CONT_EFFECT[SkillTbl.PASSIVE_EFFECT_CNT];
        for(int i = 0; i < SkillTbl.ACT_EFFECT_CNT; ++i)
        {
            aActEffect[i].strFunction = "-1";
        }
        for(int i = 0; i < SkillTbl.CONT_EFFECT_CNT; ++i)
        {
            aContEffect[i].strFunction = "-1";
        }
        for(int i = 0; i < SkillTbl.PASSIVE_EFFECT_CNT; ++i)
        {
            aPassiveEffect[i].strFunction = "-1";
        }

        // string
        for( int i = 0; i < 13; ++i )
        {
            aName[i] = "-1";
            aLine[i] = "-1";
			aDesc[i] = "-1";
        }
        icon = "-1";
        castingEffect = "-1";
        bullet = "-1";
        hitEffect = "-1";
        invokeEffect = "-1";
        aoeEffect = "-1";
        buffEffect = "-1";
        castingSound = "-1";
        attackSound = "-1";
        bulletSound = "-1";
        LastHitSound = "-1";
        hitSound = "-1";
        
        desc = "-1";
    }
}

public class SkillTbl
{
	/// <summary>
	/// Each count sizes the matching CSkillData effect array. The loaders' loops are written with a
	/// literal 3, so these counts must stay at 3 or the reads and the arrays disagree.
	/// </summary>
	public const int ACT_EFFECT_CNT = 3;		//액티브효과 갯수
	public const int CONT_EFFECT_CNT = 3;		//지속효과 갯수
	public const int PASSIVE_EFFECT_CNT = 3;	//패시브효과 갯수
	
	public SkillTbl(){}
	
	/// <summary>
	/// Keyed by nIdx cast to ushort. The cast wraps in the default unchecked context, so an index
	/// of 65537 would be stored under key 1.
	/// </summary>
	static Dictionary<ushort, CSkillData> m_mapData = new Dictionary<ushort, CSkillData>();
	/// <summary>
	/// Keyed by the code string, sharing the same CSkillData objects as the index map, so a change
	/// made through one lookup is visible through the other.
	/// </summary>
	static Dictionary<string, CSkillData> m_mapData_Str = new Dictionary<string, CSkillData>();
	
	/// <summary>
	/// Reads records back to back until the stream position reaches its length. Every read must
	/// match the writer's field order and type exactly: a shift of one field misaligns all later
	/// records, and a truncated record throws EndOfStreamException.
	/// </summary>
	public static void LoadAll(){
        string fileName = "_bin_SkillData";
        CSkillData pEachData;

        MemoryStream memoryStream;
        BinaryReader binaryReader;

        bool bFileCopy = DataTblMgr.LoadBinary(fileName, out memoryStream, out binaryReader);

        while (memoryStream.Position < memoryStream.Length)
        {
            pEachData = new CSkillData();

            // The binary record has no name column between code and nContents, unlike the CSV
            // layout.
            pEachData.nIdx = binaryReader.ReadInt32();
            pEachData.code = binaryReader.ReadString();
            pEachData.nContents = binaryReader.ReadInt32();
            pEachData.type = (eSkillType)binaryReader.ReadInt32();
            pEachData.targeting = (eSkillTarget)binaryReader.ReadInt32();
            pEachData.range = (eSkillRange)binaryReader.ReadInt32();
            pEachData.fSkillSize = binaryReader.ReadSingle();
            pEachData.fSkillDist = binaryReader.ReadSingle();

            pEachData.nBulletType = binaryReader.ReadInt32();
            pEachData.nBulletFireType = binaryReader.ReadInt32();
            pEachData.fBulletSize = binaryReader.ReadSingle();
            pEachData.nBulletPenetrate = binaryReader.ReadInt32();
            pEachData.fBulletDistance = binaryReader.ReadSingle();
            pEachData.fBulletDestroyTime = binaryReader.ReadSingle();
            pEachData.nBulletCnt = binaryReader.ReadInt32();

            // Cooldown and casting time are stored as read, without the 0.001 scaling the CSV
            // loader applies, so binary values must already be in scaled units.
            pEachData.fCooltime = binaryReader.ReadSingle();
            // The ReadInt32 result is widened implicitly to the float field.
            pEachData.nCooltimeReset = binaryReader.ReadInt32();
            pEachData.attackType = (eAttackType)binaryReader.ReadInt32();
            pEachData.buffType = (eBuffType)binaryReader.ReadInt32();
            pEachData.nBuffOverlap = binaryReader.ReadInt32();
            pEachData.fBuffInc = binaryReader.ReadSingle();
            pEachData.nAttackKind = binaryReader.ReadInt32();
            pEachData.fCastingTime = binaryReader.ReadSingle();

            pEachData.nSkillUpLvAdjust = binaryReader.ReadInt32();
            pEachData.nSkillUpGold = binaryReader.ReadInt32();
            pEachData.fSkillUpGoldAdjust = binaryReader.ReadSingle();

            // Each effect entry is seven values: enum as Int32, three floats, function string,
            // kind as Int32 and increase as float. The continuous and passive blocks repeat the
            // same shape.
            for (int i = 0; i < 3; ++i)
            {
                pEachData.aActEffect[i].eEffect = (eActEff)binaryReader.ReadInt32();
                pEachData.aActEffect[i].fAddValue = binaryReader.ReadSingle();
                pEachData.aActEffect[i].fMultiValue = binaryReader.ReadSingle();
                pEachData.aActEffect[i].fFunc = binaryReader.ReadSingle();
                pEachData.aActEffect[i].strFunction = binaryReader.ReadString();
                pEachData.aActEffect[i].nKind = binaryReader.ReadInt32();
                pEachData.aActEffect[i].fIncrease = binaryReader.ReadSingle();
            }

            // Duration and increment come before the continuous effects and, like cooldown, are
            // not scaled here.
            pEachData.fContEffectTime = binaryReader.ReadSingle();
            pEachData.fContEffectInc = binaryReader.ReadSingle();
            for (int i = 0; i < 3; ++i)
            {
                pEachData.aContEffect[i].eEffect = (eContEff)binaryReader.ReadInt32();
                pEachData.aContEffect[i].fAddValue = binaryReader.ReadSingle();
                pEachData.aContEffect[i].fMultiValue = binaryReader.ReadSingle();
                pEachData.aContEffect[i].fFunc = binaryReader.ReadSingle();
                pEachData.aContEffect[i].strFunction = binaryReader.ReadString();
                pEachData.aContEffect[i].nKind = binaryReader.ReadInt32();
                pEachData.aContEffect[i].fIncrease = binaryReader.ReadSingle();
            }

            for (int i = 0; i < 3; ++i)
            {
                // Passive entries are cast to eContEff, the same enum the continuous effects use.
                pEachData.aPassiveEffect[i].eEffect = (eContEff)binaryReader.ReadInt32();
                pEachData.aPassiveEffect[i].fAddValue = binaryReader.ReadSingle();
                pEachData.aPassiveEffect[i].fMultiValue = binaryReader.ReadSingle();
                pEachData.aPassiveEffect[i].fFunc = binaryReader.ReadSingle();
                pEachData.aPassiveEffect[i].strFunction = binaryReader.ReadString();
                pEachData.aPassiveEffect[i].nKind = binaryReader.ReadInt32();
                pEachData.aPassiveEffect[i].fIncrease = binaryReader.ReadSingle();
            }

            pEachData.icon = binaryReader.ReadString();
            pEachData.castingEffect = binaryReader.ReadString();
            pEachData.bullet = binaryReader.ReadString();
            pEachData.invokeEffect = binaryReader.ReadString();
            pEachData.hitEffect = binaryReader.ReadString();
            pEachData.aoeEffect = binaryReader.ReadString();
            pEachData.buffEffect = binaryReader.ReadString();
            pEachData.castingSound = binaryReader.ReadString();
            pEachData.attackSound = binaryReader.ReadString();
            pEachData.bulletSound = binaryReader.ReadString();
            // hitSound is read before LastHitSound, the reverse of the declaration order.
            pEachData.hitSound = binaryReader.ReadString();
            pEachData.LastHitSound = binaryReader.ReadString();
            // desc is read before the localized arrays, which follow as all 13 names, then all 13
            // lines, then all 13 descriptions.
            pEachData.desc = binaryReader.ReadString();

            for (int i = 0; i < 13; ++i)
            {
                pEachData.aName[i] = binaryReader.ReadString();
            }
            for (int i = 0; i < 13; ++i)
            {
                pEachData.aLine[i] = binaryReader.ReadString();
            }
            for (int i = 0; i < 13; ++i)
            {
                pEachData.aDesc[i] = binaryReader.ReadString();
            }
            
            // A duplicate key in either map throws ArgumentException. If only the code map rejects
            // the record, the index entry has already been stored.
            m_mapData.Add((ushort)pEachData.nIdx, pEachData);
            m_mapData_Str.Add( pEachData.code, pEachData);
        }
        return;


	}

	/// <summary>
	/// CSV loader: logs and returns if the file cannot be opened, discards the header row, then
	/// parses one skill per line in column order until ReadLine returns false.
	/// </summary>
	public static void Load( string strFile ) {
		CSVParser parser = new CSVParser();
		if(!parser.LoadFile( strFile ))
		{
			CpDebug.Log( "파일 읽기 실패임" + strFile );
			return;
		}
		// 헤더용 한줄 날림
		parser.ReadLine();
		while(parser.ReadLine())
		{
			CSkillData pEachData = new CSkillData();
			{
				pEachData.nIdx				= parser.GetInt();
                pEachData.code				= parser.GetString();
				// Only the first language slot of aName comes from this file; slots 1 to 12 stay
				// "-1" until LoadStr runs.
				pEachData.aName[0]			= parser.GetString();
				pEachData.nContents			= parser.GetInt();
                pEachData.type				= (eSkillType)parser.GetInt();
                pEachData.targeting         = (eSkillTarget)parser.GetInt();
                pEachData.range             = (eSkillRange)parser.GetInt();
				pEachData.fSkillSize		= parser.GetFloat();
				pEachData.fSkillDist		= parser.GetFloat();

                pEachData.nBulletType       = parser.GetInt();
                pEachData.nBulletFireType   = parser.GetInt();
                pEachData.fBulletSize       = parser.GetFloat();
                pEachData.nBulletPenetrate  = parser.GetInt();
                pEachData.fBulletDistance   = parser.GetFloat();
                pEachData.fBulletDestroyTime= parser.GetFloat();
                pEachData.nBulletCnt        = parser.GetInt();

                // Scaled by 0.001, so a column value of 1500 becomes a cooldown of 1.5.
                // fCastingTime, fContEffectTime and fContEffectInc get the same scaling.
                pEachData.fCooltime			= parser.GetFloat() * 0.001f;
                pEachData.nCooltimeReset	= parser.GetInt();
                pEachData.attackType		= (eAttackType)parser.GetInt();
                pEachData.buffType			= (eBuffType)parser.GetInt();
                pEachData.nBuffOverlap		= parser.GetInt();
                pEachData.fBuffInc			= parser.GetFloat();
				pEachData.nAttackKind		= parser.GetInt();
                pEachData.fCastingTime      = parser.GetFloat() * 0.001f;
                
                pEachData.nSkillUpLvAdjust  = parser.GetInt();
                pEachData.nSkillUpGold      = parser.GetInt();
                pEachData.fSkillUpGoldAdjust = parser.GetFloat();

                for(int i = 0; i < 3; ++i)
                {
                    pEachData.aActEffect[i].eEffect		    = (eActEff)parser.GetInt();
                    pEachData.aActEffect[i].fAddValue		= parser.GetFloat();
                    pEachData.aActEffect[i].fMultiValue	    = parser.GetFloat();
                    pEachData.aActEffect[i].fFunc			= parser.GetFloat();
					pEachData.aActEffect[i].strFunction = parser.GetString();
                    pEachData.aActEffect[i].nKind           = parser.GetInt();
                    pEachData.aActEffect[i].fIncrease       = parser.GetFloat();
                }
                pEachData.fContEffectTime = parser.GetFloat() * 0.001f;
                pEachData.fContEffectInc = parser.GetFloat() * 0.001f;
                for(int i = 0; i < 3; ++i)
                {
                    pEachData.aContEffect[i].eEffect		= (eContEff)parser.GetInt();
                    pEachData.aContEffect[i].fAddValue		= parser.GetFloat();
                    pEachData.aContEffect[i].fMultiValue	= parser.GetFloat();
                    pEachData.aContEffect[i].fFunc			= parser.GetFloat();
					pEachData.aContEffect[i].strFunction	= parser.GetString();
                    pEachData.aContEffect[i].nKind          = parser.GetInt();
                    pEachData.aContEffect[i].fIncrease      = parser.GetFloat();
                }
                for(int i = 0; i < 3; ++i)
                {
                    pEachData.aPassiveEffect[i].eEffect     = (eContEff)parser.GetInt();
                    pEachData.aPassiveEffect[i].fAddValue	= parser.GetFloat();
                    pEachData.aPassiveEffect[i].fMultiValue = parser.GetFloat();
                    pEachData.aPassiveEffect[i].fFunc		= parser.GetFloat();
					pEachData.aPassiveEffect[i].strFunction	= parser.GetString();
                    pEachData.aPassiveEffect[i].nKind       = parser.GetInt();
                    pEachData.aPassiveEffect[i].fIncrease   = parser.GetFloat();
                }
                pEachData.icon              = parser.GetString();
                pEachData.castingEffect     = parser.GetString();
                pEachData.bullet            = parser.GetString();
                pEachData.invokeEffect      = parser.GetString();
                pEachData.hitEffect         = parser.GetString();
                pEachData.aoeEffect         = parser.GetString();
                pEachData.buffEffect        = parser.GetString();
                pEachData.castingSound      = parser.GetString();
                pEachData.attackSound       = parser.GetString();
                pEachData.bulletSound       = parser.GetString();
                pEachData.hitSound          = parser.GetString();
                pEachData.LastHitSound      = parser.GetString();
                {
                    // A null from GetString is replaced by "-1", so desc matches the constructor's
                    // default.
                    string desc = parser.GetString();
                    if(desc == null)
                        desc = "-1";

                    pEachData.desc = desc;
                }

                m_mapData.Add((ushort)pEachData.nIdx, pEachData);
				m_mapData_Str.Add ( pEachData.code, pEachData );
			}
		}
		parser.ReleaseFile();
		
	}
	
	/// <summary>
	/// Overwrites the localized strings of skills already loaded, matching each row by its first
	/// column as a ushort index. Rows whose index has no skill are logged and skipped, so call this
	/// after Load or LoadAll.
	/// </summary>
	public static void LoadStr( string strFile )
	{
		CSVParser parser = new CSVParser();
		if(!parser.LoadFile( strFile ))
		{
			CpDebug.Log( "File Read Fail" + strFile );
			return;
		}
		// 헤더용 한줄 날림
		parser.ReadLine();
		while(parser.ReadLine())
		{
			int index = parser.GetInt();
			CSkillData pEachData = GetData( (ushort)index);
			if(pEachData == null)
			{
				CpDebug.Log( "error");
				continue;
			}

            // The column after the index is read and discarded.
            parser.GetString();
			// Columns are 13 names, then 13 lines, then 13 descriptions, in language order.
			for (int i = 0; i < 13; ++i) {
				pEachData.aName [i] = parser.GetString ();
            }
            for (int i = 0; i < 13; ++i) {
                pEachData.aLine[i] = parser.GetString();
			}
			for (int i = 0; i < 13; ++i) {
				pEachData.aDesc [i] = parser.GetString ();
			}
		}
		parser.ReleaseFile();
	}

    /// <summary>
    /// Returns null for a null code. For an unknown code, TryGetValue sets ret to null, and that
    /// null is returned.
    /// </summary>
    public static CSkillData GetData( string Code )
    {
        if(Code == null)
            return null;

        CSkillData ret;
        if( !m_mapData_Str.TryGetValue( Code, out ret ) )
        {
        }
		
		return ret;
    }

    /// <summary>
    /// Same null-on-miss behaviour through TryGetValue. No null check is needed because the key is
    /// a value type.
    /// </summary>
    public static CSkillData GetData(ushort wIdx)
    {
        CSkillData ret;
        if(!m_mapData.TryGetValue(wIdx, out ret))
        {
        }
		return ret;
    }
}
