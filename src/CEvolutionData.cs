/*
 * Loads evolution data from the "_bin_EvolutionData" binary resource and keys each record by its
 * code. A record holds two evolution entries. Each entry has an active value, a result unit and a
 * material block made of a unit, three item code and count pairs, and a gold cost. Load reads both
 * entries field by field in that exact order, and GetData logs and returns null when a code is not
 * found.
 */
using System.Collections.Generic;
using System.IO;

public class CEvolutionMaterialInfo
{
	public string unit;

	public class CMaterialItemInfo
	{
		public string code;
		public int nCnt;

		public CMaterialItemInfo()
		{
			code = string.Empty;
			nCnt = 0;
		}
	}
	public CMaterialItemInfo[] aItem;

	public int nGold;

	public CEvolutionMaterialInfo()
	{
		unit = string.Empty;
		// Three item slots are created empty with count 0; Load fills all three for each entry.
		aItem = new CMaterialItemInfo[3];
		for( int i=0; i<3; ++i )
		{
			aItem[i] = new CMaterialItemInfo();
		}
		nGold = 0;
	}
}

public class CEvolutionInfo
{
	public int nActive;

	public string resultUnit;

	public CEvolutionMaterialInfo material;

	public CEvolutionInfo()
	{
		nActive = 0;
		resultUnit = string.Empty;
		material = new CEvolutionMaterialInfo();
	}
}

public class CEvolutionData
{
	public string code;
	public int nIdx;
	public CEvolutionInfo[] aInfo;

	/// <summary>
	/// nIdx is not set here, so it stays 0 until Load assigns it.
	/// </summary>
	public CEvolutionData()
	{
		code = string.Empty;
		aInfo = new CEvolutionInfo[2];
		for (int i = 0; i < 2; ++i)
		{
			aInfo[i] = new CEvolutionInfo();
		}
	}
}
public class EvolutionDataTbl
{
	private static Dictionary<string, CEvolutionData> m_mapData = new Dictionary<string, CEvolutionData>();

	public static void Load()
	{
		string path = "_bin_EvolutionData";
		System.IO.MemoryStream ms;
		System.IO.BinaryReader binReader;
		bool bLoaded = DataTblMgr.LoadBinary(path, out ms, out binReader);
		while (ms.Position < ms.Length)
		{
			CEvolutionData data = new CEvolutionData();
			data.nIdx = binReader.ReadInt32();
			data.code = binReader.ReadString();

			// The two entry blocks below have the same layout; adding a field to the format means
			// adding its read in both blocks at the same position.
			data.aInfo[0].nActive = binReader.ReadInt32();
			data.aInfo[0].resultUnit = binReader.ReadString();
			data.aInfo[0].material.unit = binReader.ReadString();
			data.aInfo[0].material.aItem[0].code = binReader.ReadString();
			data.aInfo[0].material.aItem[0].nCnt = binReader.ReadInt32();
			data.aInfo[0].material.aItem[1].code = binReader.ReadString();
			data.aInfo[0].material.aItem[1].nCnt = binReader.ReadInt32();
			data.aInfo[0].material.aItem[2].code = binReader.ReadString();
			data.aInfo[0].material.aItem[2].nCnt = binReader.ReadInt32();
			data.aInfo[0].material.nGold = binReader.ReadInt32();

			data.aInfo[1].nActive = binReader.ReadInt32();
			data.aInfo[1].resultUnit = binReader.ReadString();
			data.aInfo[1].material.unit = binReader.ReadString();
			data.aInfo[1].material.aItem[0].code = binReader.ReadString();
			data.aInfo[1].material.aItem[0].nCnt = binReader.ReadInt32();
			data.aInfo[1].material.aItem[1].code = binReader.ReadString();
			data.aInfo[1].material.aItem[1].nCnt = binReader.ReadInt32();
			data.aInfo[1].material.aItem[2].code = binReader.ReadString();
			data.aInfo[1].material.aItem[2].nCnt = binReader.ReadInt32();
			data.aInfo[1].material.nGold = binReader.ReadInt32();
			// A repeated code makes Add throw.
			m_mapData.Add(data.code, data);
		}
	}

	public static CEvolutionData GetData( string Code)
	{
		if (null == Code)
		{
			return null;
		}

		CEvolutionData pData;
		if( !m_mapData.TryGetValue( Code, out pData))
		{
			CpDebug.Log("CEvolutionData 진화 정보 없음" + Code);
			return null;
		}

		return pData;
	}
}
