/*
 * Reads equipment upgrade records from the "_bin_EquipUpgradeData" binary resource; each holds an
 * index, a code, an item level, fifteen plus values, a base price and a price adjustment. Records
 * are stored by index and by code in two static dictionaries, and either GetData overload logs and
 * returns null on a miss.
 */
using System.Collections.Generic;

public class CEquipUpgradeData
{
	public int nIdx;
	public string code;
	public int nItemLv;
	public int[] aPlus;
	public int nPriceBase;
	public int nPriceAdjust;

	public CEquipUpgradeData()
	{
		nIdx = -1;
		code = string.Empty;
		nItemLv = -1;
		// Load reads a fixed fifteen values into this array, so the two sizes must agree; a
		// shorter array would throw during Load.
		aPlus = new int[15];
		for (int i = 0; i < aPlus.Length; ++i)
			aPlus[i] = -1;
		nPriceBase = -1;
		nPriceAdjust = -1;
	}
}

public class EquipUpgradeTbl
{
	private static Dictionary<int, CEquipUpgradeData> m_mapData = new Dictionary<int, CEquipUpgradeData>();
	private static Dictionary<string, CEquipUpgradeData> m_mapData_Str = new Dictionary<string, CEquipUpgradeData>();

	public static void Load()
	{
		string path = "_bin_EquipUpgradeData";
		System.IO.MemoryStream ms;
		System.IO.BinaryReader binReader;
		bool bLoaded = DataTblMgr.LoadBinary(path, out ms, out binReader);
		while (ms.Position < ms.Length)
		{
			CEquipUpgradeData data = new CEquipUpgradeData();
			data.nIdx = binReader.ReadInt32();
			data.code = binReader.ReadString();
			data.nItemLv = binReader.ReadInt32();
			for (int i = 0; i < 15; i++)
			{
				data.aPlus[i] = binReader.ReadInt32();
			}
			data.nPriceBase = binReader.ReadInt32();
			data.nPriceAdjust = binReader.ReadInt32();
			// A repeated index or code makes Add throw and ends the load.
			m_mapData.Add(data.nIdx, data);
			m_mapData_Str.Add(data.code, data);
		}
	}

	public static CEquipUpgradeData GetData(ushort wIdx)
	{
		CEquipUpgradeData pData;
		if (!m_mapData.TryGetValue(wIdx, out pData))
		{
			CpDebug.Log("CEquipUpgradeData 정보 없음" + wIdx);
		}
		return pData;
	}

	public static CEquipUpgradeData GetData(string Code)
	{
		if (null == Code)
		{
			return null;
		}
		
		CEquipUpgradeData pData;
		if (!m_mapData_Str.TryGetValue(Code, out pData))
		{
			CpDebug.Log("CEquipUpgradeData 정보 없음" + Code);
		}

		return pData;
	}
}
