/*
 * Loads equipment options from CSV into two static dictionaries, one by index and one by code,
 * which the GetData overloads read. Each row is an index, a code, a name and a continuous-effect
 * value, followed by EQUIP_OPTION_CNT groups of three floats: add value, multiply value and
 * function. The constant sizes both the array built in the constructor and the number of groups
 * Load reads, so changing it changes how many columns Load consumes per row.
 */
using System.Collections.Generic;
using System.Text;

public class CEquipOptionData
{
	public int nIdx;
	public string code;
	public string name;
	public int nContEffect;
	public class CEquipOptInfo
	{
		public float fAddValue;
		public float fMultiValue;
		public float fFunc;

		public CEquipOptInfo()
		{
			fAddValue = -1;
			fMultiValue = -1;
			fFunc = -1;
		}
	}
	public CEquipOptInfo[] aEffect;

	public CEquipOptionData()
	{
		nIdx = -1;
		code = string.Empty;
		name = string.Empty;
		nContEffect = -1;
		// All ten entries are created up front with -1 in each value, so Load can assign into them
		// directly.
		aEffect = new CEquipOptInfo[EquipOptionTbl.EQUIP_OPTION_CNT];
		for (int i = 0; i < EquipOptionTbl.EQUIP_OPTION_CNT; ++i)
		{
			aEffect[i] = new CEquipOptInfo();
		}
	}
}

public class EquipOptionTbl
{
	public const int EQUIP_OPTION_CNT = 10;
	
	private static Dictionary<int, CEquipOptionData> m_mapData = new Dictionary<int, CEquipOptionData>();
	private static Dictionary<string, CEquipOptionData> m_mapData_Str = new Dictionary<string, CEquipOptionData>();

	public static void Load(string strFile)
	{
		CSVParser p = new CSVParser();
		if (!p.LoadFile(strFile))
		{
			CpDebug.Log("File Read Fail" + strFile);
			return;
		}
		// Skips the header line.
		p.ReadLine();
		while (p.ReadLine())
		{
			CEquipOptionData pData = new CEquipOptionData();

			pData.nIdx = p.GetInt();
			pData.code = p.GetString();
			pData.name = p.GetString();
			pData.nContEffect = p.GetInt();

			for (int i = 0; i < EQUIP_OPTION_CNT; ++i)
			{
				pData.aEffect[i].fAddValue = p.GetFloat();
				pData.aEffect[i].fMultiValue = p.GetFloat();
				pData.aEffect[i].fFunc = p.GetFloat();
			}

			m_mapData.Add(pData.nIdx, pData);
			m_mapData_Str.Add(pData.code, pData);
		}
		p.ReleaseFile();
		
		return;
	}

	public static CEquipOptionData GetData(ushort wIdx)
	{
		CEquipOptionData pData;
		if (!m_mapData.TryGetValue(wIdx, out pData))
		{
			CpDebug.Log("CEquipOptionData 정보 없음" + wIdx);
		}
		return pData;
	}

	public static CEquipOptionData GetData(string Code)
	{
		if (null == Code)
		{
			return null;
		}

		CEquipOptionData pData;
		if (!m_mapData_Str.TryGetValue(Code, out pData))
		{
			CpDebug.Log("CEquipOptionData 정보 없음" + Code);
		}

		return pData;
	}
}
