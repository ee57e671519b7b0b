/*
 * Defines stage records with their mob groups and reward slots and loads them from a binary
 * resource into two static lookups, by ushort wIdx and by Code string. Records whose wIdx lies
 * from 2000 to 2999 are also appended to m_aRealTimeRaid in file order. Load reads each record
 * field by field, with the reward block embedded inside the first mob group, so the reader's
 * sequence defines the file format. Both GetData overloads return null on a missing key.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// One of four mob groups per stage. aMobCode has six slots but Load fills only MOB_GEN_POS_CNT of
/// them, so the remaining slot keeps the empty string.
/// </summary>
public class CMobGenInfo
{
	public int	nExp;
	public int	nBaseLv;
	public string[]	aMobCode;
	public int	nBossCode;
	public string strMobRegenCode;

	public CMobGenInfo() 
	{ 
		aMobCode = new string[6];
		for(int i = 0; i < 6; ++i) 
			aMobCode[i] = string.Empty;
		
		nBossCode = -1;
		strMobRegenCode = string.Empty;
	}
}

public class CStageRewardInfo
{
	/// <summary>
	/// The value 6 matches the six aReward and aFirst_Reward slots a stage holds.
	/// </summary>
	public enum eREWARD { CNT = 6 }		// 스테이지 보상 칸 수

	public string strReward;
	public int nRate;
	
	public CStageRewardInfo() {
		strReward = string.Empty;
		nRate = 0;
	}
}

public class CStageData 
{
	/// <summary>
	/// These counts mirror the literal array sizes below: 13 names, 5 mob icons and 5 item icons.
	/// </summary>
	public enum eLANG { MAX = 13 }						// 언어 수
	public enum eICON { MOB_CNT = 5, ITEM_CNT = 5 }		// 몬스터 / 아이템 아이콘 수

	public string Code;
	public ushort wIdx;
	public string[]	Name = new string[13];
	public string strReqStage;
	public eStageType StageType;
    public eBossType bossType;
	public string areaBuffCode;
    public int nBuffApplyType;
	public int nCostType;
	public int	nCostSP;     // 스테미너 페널티
	public int nBattleTicket;  // 입장권
	public int	nStepCnt;
	public eAttribute attribute;
	public eStageClearType nClearProc;
	public float	fClearProc;
	public int[] aEventRate;
	public int	nRewardSp;
	public int	nRewardAp;
	public int	nRewardMoney;
	public int	nPower;
	public int	nDungeonExp;
	public int	nMaxlv_Kind;
	public string Maxlv_Code;
	public int	nMaxlv_Count;
	public int	nLimitLv;
    public long nClearPoint;
    public long tLimitTime;
    public string strStartEvent;
    public string strClearEvent;
	public CMobGenInfo[] aMobInfo = new CMobGenInfo[4];
	public string ResCode;
	public string[]	aMobIcon = new string[5];
	public string[]	aItemIcon = new string[5];
    public string[]	aFirst_Reward = new string[6];
	public CStageRewardInfo[] aReward = new CStageRewardInfo[6];
	public int	nLvAdjust;
	public string strFailReward;
    public string strStageIcon; // 스테이지 아이콘.

	/// <summary>
	/// Allocates the event-rate array and fills aMobInfo and aReward with fresh objects so Load can
	/// write their fields directly. Name and the icon arrays start with null entries.
	/// </summary>
	public CStageData()
	{
		aEventRate = new int[8];
		for (int i = 0; i < 4; ++i)
			aMobInfo[i] = new CMobGenInfo();
		
		for (int i = 0; i < 6; ++i)
			aReward[i] = new CStageRewardInfo();
	}
}

public class StageTbl 
{
	/// <summary>
	/// Number of mob codes read per group. Values up to 6 fit aMobCode; a larger value would index
	/// past its end.
	/// </summary>
	public static int MOB_GEN_POS_CNT = 5;
	
	public StageTbl(){}
	
	/// <summary>
	/// Keyed by wIdx; Add throws ArgumentException on a duplicate index, and the code map does the
	/// same on a duplicate code.
	/// </summary>
	static Dictionary<ushort, CStageData> m_mapData = new Dictionary<ushort, CStageData>(); 
	static Dictionary<string, CStageData> m_mapData_Str = new Dictionary<string, CStageData>();
	
	// Battle Mode (Type Real Time Raid) DB Param
	public static List< CStageData > m_aRealTimeRaid = new List<CStageData>();

    public static void Load()
    {
        string fileName = "_bin_StageData";
        CStageData pEachData;

        MemoryStream memoryStream;
        BinaryReader binaryReader;

        bool bFileCopy = DataTblMgr.LoadBinary(fileName, out memoryStream, out binaryReader);

        // Records are read back to back until the stream ends, so a shifted field misaligns
        // everything after it.
        while (memoryStream.Position < memoryStream.Length)
        {
            pEachData = new CStageData();

            pEachData.wIdx = binaryReader.ReadUInt16();
            pEachData.Code = binaryReader.ReadString();

            for (int i = 0; i < 13; ++i)
                pEachData.Name[i] = binaryReader.ReadString();

            pEachData.strReqStage = binaryReader.ReadString();
            pEachData.StageType = (eStageType)binaryReader.ReadInt32();
            pEachData.bossType = (eBossType)binaryReader.ReadInt32();
			pEachData.areaBuffCode = binaryReader.ReadString();
			pEachData.nBuffApplyType = binaryReader.ReadInt32();
            pEachData.nCostType = binaryReader.ReadInt32();
            pEachData.nCostSP = binaryReader.ReadInt32();
            pEachData.nBattleTicket = binaryReader.ReadInt32();
            pEachData.nStepCnt = binaryReader.ReadInt32();
            pEachData.attribute = (eAttribute)binaryReader.ReadInt32();
            pEachData.nClearProc = (eStageClearType)binaryReader.ReadInt32();
            pEachData.fClearProc = binaryReader.ReadSingle();
            // Eight event-rate values, matching the array size set in the constructor.
            pEachData.aEventRate[0] = binaryReader.ReadInt32();
            pEachData.aEventRate[1] = binaryReader.ReadInt32();
            pEachData.aEventRate[2] = binaryReader.ReadInt32();
            pEachData.aEventRate[3] = binaryReader.ReadInt32();
            pEachData.aEventRate[4] = binaryReader.ReadInt32();
            pEachData.aEventRate[5] = binaryReader.ReadInt32();
            pEachData.aEventRate[6] = binaryReader.ReadInt32();
            pEachData.aEventRate[7] = binaryReader.ReadInt32();
            pEachData.nRewardSp = binaryReader.ReadInt32();
            pEachData.nRewardAp = binaryReader.ReadInt32();
            pEachData.nRewardMoney = binaryReader.ReadInt32();
            pEachData.nPower = binaryReader.ReadInt32();
            pEachData.nDungeonExp = binaryReader.ReadInt32();
            pEachData.nMaxlv_Kind = binaryReader.ReadInt32();
            pEachData.Maxlv_Code = binaryReader.ReadString();
            pEachData.nMaxlv_Count = binaryReader.ReadInt32();
            pEachData.nLimitLv = binaryReader.ReadInt32();

            // Each group is base level, boss code, five mob codes and the regen code, then the
            // reward block for group 0 only, then the group's nExp.
            for (int i = 0; i < 4; ++i)
            {
                pEachData.aMobInfo[i].nBaseLv = binaryReader.ReadInt32();
                pEachData.aMobInfo[i].nBossCode = binaryReader.ReadInt32();

                for (int j = 0; j < StageTbl.MOB_GEN_POS_CNT; ++j)
                {
                    pEachData.aMobInfo[i].aMobCode[j] = binaryReader.ReadString();
                }

                pEachData.aMobInfo[i].strMobRegenCode = binaryReader.ReadString();

                // First-clear rewards, six reward and rate pairs, the level adjustment and the
                // fail reward sit inside group 0's record, between its regen code and its
                // experience.
                if (i == 0)
                {
                    for (int j = 0; j < 6; ++j)
                        pEachData.aFirst_Reward[j] = binaryReader.ReadString();

                    for (int j = 0; j < 6; ++j)
                    {
                        pEachData.aReward[j].strReward = binaryReader.ReadString();
                        pEachData.aReward[j].nRate = binaryReader.ReadInt32();
                    }

                    pEachData.nLvAdjust = binaryReader.ReadInt32();
                    pEachData.strFailReward = binaryReader.ReadString();
                }

                pEachData.aMobInfo[i].nExp = binaryReader.ReadInt32();
            }

            pEachData.ResCode = binaryReader.ReadString();

            for (int i = 0; i < 5; ++i)
                pEachData.aMobIcon[i] = binaryReader.ReadString();

            for (int i = 0; i < 5; ++i)
                pEachData.aItemIcon[i] = binaryReader.ReadString();

            // 내부 이벤트 관련 코드 저장
            pEachData.strStartEvent = binaryReader.ReadString();
            pEachData.strClearEvent = binaryReader.ReadString();

            pEachData.strStageIcon = binaryReader.ReadString();

            // Clear point and limit time are the final two Int64 fields of every record.
            pEachData.nClearPoint = binaryReader.ReadInt64();
            pEachData.tLimitTime = binaryReader.ReadInt64();	

            // For example, wIdx 2005 joins the raid list and 3000 does not. The entry is listed
            // before the map Adds, so it stays listed even if a map Add then throws.
            if (pEachData.wIdx >= 2000 && pEachData.wIdx < 3000)
            {
                // 실시간 레이드
                m_aRealTimeRaid.Add(pEachData);
            }

            m_mapData.Add( pEachData.wIdx, pEachData);
            m_mapData_Str.Add ( pEachData.Code, pEachData );
        }
        return;
	}
	
	/// <summary>
	/// A null code returns null; otherwise TryGetValue leaves ret null on a miss.
	/// </summary>
	public static CStageData GetData( string Code )
    {
		if(Code == null)
			return null;
		
		CStageData ret;
		if(!m_mapData_Str.TryGetValue( Code, out ret ))
        {
		}
		
		return ret;
	}
	
	/// <summary>
	/// Same lookup by index, returning null when the index is absent.
	/// </summary>
	public static CStageData GetData(ushort wIdx)
	{
		CStageData ret;
		if(!m_mapData.TryGetValue(wIdx, out ret))
		{
		}
		return ret;
	}
}
