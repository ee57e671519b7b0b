/*
 * Reads chain records from the "_bin_ChainData" binary resource obtained through
 * DataTblMgr.LoadBinary and stores them in one static dictionary keyed by code. Each record is an
 * index, a code, thirteen names, a hero count, five hero codes and the effect fields, in that byte
 * order. GetData returns null for a null or unknown code without logging.
 */
using System.Collections.Generic;
using System.IO;

public class CChainData
{
	public int nIdx;
	public string Code;
	public string[] aName = new string[13];
	public int nHeroCount;
	public string[] HeroCode = new string[5];
	public CONT_EFFECT EffData;

	public CChainData()
	{
		nIdx = 0;
		Code = string.Empty;

		nHeroCount = 0;
		for( int i=0; i<5; ++i )
		{
			HeroCode[i] = string.Empty;
		}

		EffData.Init();
	}
}

public class ChainTbl
{
	private static Dictionary<string, CChainData> m_mapData = new Dictionary<string, CChainData>();

	public static void Load()
	{
		string path = "_bin_ChainData";
		System.IO.MemoryStream ms;
		System.IO.BinaryReader binReader;
		bool bLoaded = DataTblMgr.LoadBinary(path, out ms, out binReader);

		// Records are read until the end of the stream, so a truncated last record makes
		// BinaryReader throw.
		while (ms.Position < ms.Length)
		{
			CChainData pData = new CChainData();

			pData.nIdx = binReader.ReadInt32();
			pData.Code = binReader.ReadString();

			for (int i = 0; i < 13; i++)
			{
				pData.aName[i] = binReader.ReadString();
			}

			pData.nHeroCount = binReader.ReadInt32();

			for (int i = 0; i < 5; ++i)
			{
				pData.HeroCode[i] = binReader.ReadString();
			}

			// The effect type is stored as a 32-bit integer and cast to eContEff.
			pData.EffData.eEffect = (eContEff)binReader.ReadInt32();

			pData.EffData.fAddValue = binReader.ReadSingle();
			pData.EffData.fMultiValue = binReader.ReadSingle();

			pData.EffData.fFunc = binReader.ReadInt32();
			pData.EffData.strFunction = binReader.ReadString();

			m_mapData.Add(pData.Code, pData);
		}

		return;
	}

	public static CChainData GetData(string Code)
	{
		if (null == Code)
		{
			return null;
		}
		
		CChainData pData;
		if (!m_mapData.TryGetValue(Code, out pData))
		{
			return null;
		}

		return pData;
	}
}
