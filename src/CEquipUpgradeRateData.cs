/*
 * Loads equipment upgrade rate rows, one per level, from the "_bin_EquipUpgradeRateData" binary
 * resource into a static dictionary keyed by level. GetData returns null silently for a level that
 * is not present, and GetCount reports how many levels were loaded.
 */
using System.Collections.Generic;
using System.IO;

public class CEquipUpgradeRateData
{
	public int nLevel;			// 레벨
	public int nNeedAccumExp;	// 누적 필요 경험치
	public int nPrevAccumExp;	// 이전 노드 경험치
	public float fMin;
	public float fAverage;
	public float fMax;

	public CEquipUpgradeRateData()
	{
		nLevel = -1;
		nNeedAccumExp = 0;
		nPrevAccumExp = 0;		// #14858, 14858, 이전 누적치 정보 추가
		fMin = -1;
		fAverage = -1;
		fMax = -1;
	}

}
public class EquipUpgradeRateTbl
{
	private static Dictionary<int, CEquipUpgradeRateData> m_mapData = new Dictionary<int, CEquipUpgradeRateData>();

	public static void Load()
	{
		string path = "_bin_EquipUpgradeRateData";
		System.IO.MemoryStream ms;
		System.IO.BinaryReader binReader;
		bool bLoaded = DataTblMgr.LoadBinary(path, out ms, out binReader);
		while (ms.Position < ms.Length)
		{
			CEquipUpgradeRateData data = new CEquipUpgradeRateData();
			data.nLevel = binReader.ReadInt32();
			data.nNeedAccumExp = binReader.ReadInt32();
			data.fMin = binReader.ReadSingle();
			data.fAverage = binReader.ReadSingle();
			data.fMax = binReader.ReadSingle();
			// The previous accumulated experience comes last in each record, after the three
			// floats, even though the class declares it earlier; the read order must follow the
			// file, not the declarations.
			data.nPrevAccumExp = binReader.ReadInt32();		// #14858, 14858, 이전 누적치 정보 추가
			m_mapData.Add(data.nLevel, data);
		}
	}

	public static CEquipUpgradeRateData GetData(ushort wLevel)
	{
		CEquipUpgradeRateData data;
		if (!m_mapData.TryGetValue(wLevel, out data))
		{
		}
		return data;
	}

	public static int GetCount()
	{
		return m_mapData.Count;
	}

}
