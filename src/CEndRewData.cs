/*
 * Loads end-reward records from the "_bin_EndRewData" binary resource into a static dictionary
 * keyed by integer index. Each record holds a code, a range, three reward entries of type, code
 * and value, and a description. GetData logs and returns null for an unknown index.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Because this is a struct, aReward[i].Init() and the field writes in Load change the array
/// elements in place; copying an element to a local first would change only the copy.
/// </summary>
public struct sEndRewardInfo
{
	public int nType;
	public string Code;
	public int nValue;

	public void Init()
	{
		nType = -1;
		Code = string.Empty;
		nValue = -1;
	}
}

public class CEndRewData
{
	public int nIdx;
	public string Code;
	public int nRange;
	public sEndRewardInfo[] aReward = new sEndRewardInfo[3];
	public string Descript;

	public CEndRewData()
	{
		nIdx = -1;
		Code = string.Empty;
		nRange = -1;
		for (int i = 0; i < 3; i++)
		{
			aReward[i].Init();
		}

		Descript = string.Empty;
	}
}


public class EndRewTbl
{
	private static Dictionary<int, CEndRewData> m_mapData = new Dictionary<int, CEndRewData>();

	public static void Load()
	{
		string path = "_bin_EndRewData";
		System.IO.MemoryStream ms;
		System.IO.BinaryReader binReader;
		bool bLoaded = DataTblMgr.LoadBinary(path, out ms, out binReader);
	
		while (ms.Position < ms.Length)
		{
			CEndRewData pData = new CEndRewData();
			
			pData.nIdx = binReader.ReadInt32();
			pData.Code = binReader.ReadString();
			pData.nRange = binReader.ReadInt32();
			for (int i = 0; i < 3; i++)
			{
				pData.aReward[i].nType = binReader.ReadInt32();
				pData.aReward[i].Code = binReader.ReadString();
				pData.aReward[i].nValue = binReader.ReadInt32();
			}
			pData.Descript = binReader.ReadString();
			m_mapData.Add(pData.nIdx, pData);
		}
		return;
	}


	public static CEndRewData GetData(int nIdx)
	{
		CEndRewData data;
		if (!m_mapData.TryGetValue(nIdx, out data))
		{
			CpDebug.Log("Not Found RaidRewardInfo" + nIdx.ToString());
		}
		return data;
	}
}		
