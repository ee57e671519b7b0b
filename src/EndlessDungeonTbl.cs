/*
 * Loads endless-dungeon stages from the "_bin_EndlessDungeonData" binary resource into CStageData
 * objects and stores each one under its 16-bit index and under its code. Each record is read
 * strictly in order: identity and names, stage settings, eight event rates, reward and limit
 * values, four mob blocks, then the resource code, icons and start and clear events. Both GetData
 * overloads return null silently on a miss, and a null code returns null.
 */
using System.Collections.Generic;
using System.IO;

public class EndlessDungeonTbl
{
	private static Dictionary<ushort, CStageData> m_mapData = new Dictionary<ushort, CStageData>();
	private static Dictionary<string, CStageData> m_mapData_Str = new Dictionary<string, CStageData>();
	
	public static void Load()
	{
		string path = "_bin_EndlessDungeonData";
		System.IO.MemoryStream ms;
		System.IO.BinaryReader binReader;
		bool bLoaded = DataTblMgr.LoadBinary(path, out ms, out binReader);
		while (ms.Position < ms.Length)
		{
			CStageData pData = new CStageData();

			pData.wIdx = binReader.ReadUInt16();
			pData.Code = binReader.ReadString();
			// The number of names read follows CStageData.eLANG.MAX, so the binary must hold that
			// many names per record.
			for (int i = 0; i < (int)CStageData.eLANG.MAX; i++)
			{
				pData.Name[i] = binReader.ReadString();
			}

			pData.strReqStage = binReader.ReadString();
			pData.StageType = (eStageType)binReader.ReadInt32();
			pData.bossType = (eBossType)binReader.ReadInt32();
			pData.areaBuffCode = binReader.ReadString();
			pData.nBuffApplyType = binReader.ReadInt32();
			pData.nCostType = binReader.ReadInt32();
			pData.nCostSP = binReader.ReadInt32();
			pData.nBattleTicket = binReader.ReadInt32();
			pData.nStepCnt = binReader.ReadInt32();
			pData.attribute = (eAttribute)binReader.ReadInt32();
			pData.aEventRate[0] = binReader.ReadInt32();
			pData.aEventRate[1] = binReader.ReadInt32();
			pData.aEventRate[2] = binReader.ReadInt32();
			pData.aEventRate[3] = binReader.ReadInt32();

			pData.aEventRate[4] = binReader.ReadInt32();
			pData.aEventRate[5] = binReader.ReadInt32();
			pData.aEventRate[6] = binReader.ReadInt32();
			pData.aEventRate[7] = binReader.ReadInt32();
			pData.nRewardSp = binReader.ReadInt32();
			pData.nRewardAp = binReader.ReadInt32();
			pData.nRewardMoney = binReader.ReadInt32();
			pData.nPower = binReader.ReadInt32();
			pData.nDungeonExp = binReader.ReadInt32();
			pData.nMaxlv_Kind = binReader.ReadInt32();
			pData.Maxlv_Code = binReader.ReadString();
			pData.nMaxlv_Count = binReader.ReadInt32();
			pData.nLimitLv = binReader.ReadInt32();

			// Four mob blocks are read. Each has a base level, a boss code,
			// StageTbl.MOB_GEN_POS_CNT mob codes and a regen code before its experience value.
			for (int i = 0; i < 4; i++)
			{
				pData.aMobInfo[i].nBaseLv = binReader.ReadInt32();
				pData.aMobInfo[i].nBossCode = binReader.ReadInt32();
				for (int j = 0; j < StageTbl.MOB_GEN_POS_CNT; ++j)
				{
					pData.aMobInfo[i].aMobCode[j] = binReader.ReadString();
				}
				pData.aMobInfo[i].strMobRegenCode = binReader.ReadString();

				// The first-clear rewards, the reward and rate pairs, the level adjustment and the
				// fail reward sit inside the first mob block, between its regen code and its
				// experience. They are read only when i is 0; moving them would shift every later
				// field.
				if (0 == i)
				{
					for (int j = 0; j < (int)CStageFirstRewardInfo.eREWARD.CNT; j++)
					{
						pData.aFirst_Reward[j] = binReader.ReadString();
					}
					for (int j = 0; j < (int)CStageRewardInfo.eREWARD.CNT; j++)
					{
						pData.aReward[j].strReward = binReader.ReadString();
						pData.aReward[j].nRate = binReader.ReadInt32();
					}
					pData.nLvAdjust = binReader.ReadInt32();
					pData.strFailReward = binReader.ReadString();
				}
				pData.aMobInfo[i].nExp = binReader.ReadInt32();
			}
			pData.ResCode = binReader.ReadString();
			// Icon counts come from CStageData.eICON, so changing those enum values changes how
			// many strings each record consumes.
			for (int i = 0; i < (int)CStageData.eICON.MOB_CNT; i++)
			{
				pData.aMobIcon[i] = binReader.ReadString();
			}
			for (int i = 0; i < (int)CStageData.eICON.ITEM_CNT; i++)
			{
				pData.aItemIcon[i] = binReader.ReadString();
			}
			pData.strStartEvent = binReader.ReadString();
			pData.strClearEvent = binReader.ReadString();

			// Index and code must both be unique; a duplicate makes Add throw and ends the load.
			m_mapData.Add(pData.wIdx, pData);
			m_mapData_Str.Add(pData.Code, pData);
		}

		return;
	}

	public static CStageData GetData(string Code)
	{
		if (null == Code)
		{
			return null;
		}
		
		CStageData pData;
		if (!m_mapData_Str.TryGetValue(Code, out pData))
		{
		}

		return pData;
	}

	public static CStageData GetData(ushort wIdx)
	{
		CStageData pData;
		if (!m_mapData.TryGetValue(wIdx, out pData))
		{
		}
		return pData;
	}
}
