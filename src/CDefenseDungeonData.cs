/*
 * Loads defense-dungeon records from the "_bin_DefenseDungeonData" binary resource, each a stage
 * code with ten skill codes, and indexes them by stage code. GetData returns null, without
 * logging, for a null or unknown stage code.
 */
using System.Collections.Generic;

public class CDefenseDungeonData
{
	public int nIdx;
	public string StageCode;
	public string[] aSkillCode = new string[10];

	public CDefenseDungeonData()
	{
		nIdx = 0;
		StageCode = string.Empty;

		for (int i = 0; i < 10; i++)
		{
			aSkillCode[i] = string.Empty;
		}
	}
}
public class DefenseDungeonTbl
{
	private static Dictionary<string, CDefenseDungeonData> m_mapData = new Dictionary<string, CDefenseDungeonData>();

	public static void Load()
	{
		string path = "_bin_DefenseDungeonData";
		System.IO.MemoryStream ms;
		System.IO.BinaryReader binReader;
		bool bLoaded = DataTblMgr.LoadBinary(path, out ms, out binReader);
		while (ms.Position < ms.Length)
		{
			CDefenseDungeonData pData = new CDefenseDungeonData();

			pData.nIdx = binReader.ReadInt32();
			pData.StageCode = binReader.ReadString();
			for (int i = 0; i < 10; i++)
			{
				pData.aSkillCode[i] = binReader.ReadString();
			}
			// The stage code, not the index, is the key, so two records for one stage make Add
			// throw.
			m_mapData.Add(pData.StageCode, pData);
		}

		return;
	}

	public static CDefenseDungeonData GetData(string Code)
	{
		if (null == Code)
		{
			return null;
		}
		
		CDefenseDungeonData pData;
		if (!m_mapData.TryGetValue(Code, out pData))
		{
			return null;
		}

		return pData;
	}
}
