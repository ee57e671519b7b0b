/*
 * Parses a card-mix rate table from CSV into two static dictionaries, one by index and one by
 * code, which back the two GetData overloads. Columns are read in a fixed order: index, code,
 * minimum, maximum, then six group-code and rate pairs. A failed file read only logs and adds
 * nothing, so every later lookup logs a miss and returns null.
 */
using System.Collections.Generic;
using System.Text;

public class CCardMixRateData
{
	public int nIdx;
	public string code;
	public int nMin;
	public int nMax;
	public class CCardMixRateInfo
	{
		public string groupcode;
		public int nRate;

		public CCardMixRateInfo()
		{
			groupcode = string.Empty;
			nRate = -1;
		}
	}
	public CCardMixRateInfo[] aCard;

	public CCardMixRateData()
	{
		nIdx = -1;
		code = string.Empty;
		nMin = -1;
		nMax = -1;
		// The constructor allocates six slots, the same count the Load loop reads; changing one
		// requires changing the other.
		aCard = new CCardMixRateInfo[6];
		for (int i = 0; i < 6; ++i)
		{
			aCard[i] = new CCardMixRateInfo();
		}
	}
}

public class CardMixRateTbl
{
	private static Dictionary<int, CCardMixRateData> m_mapData = new Dictionary<int, CCardMixRateData>();
	private static Dictionary<string, CCardMixRateData> m_mapData_Str = new Dictionary<string, CCardMixRateData>();

	public static void Load(string strFile)
	{
		CSVParser p = new CSVParser();
		if (!p.LoadFile(strFile))
		{
			CpDebug.Log("File Read Fail" + strFile);
			return;
		}

		// The first line is a header and is skipped.
		p.ReadLine();
		while (p.ReadLine())
		{
			CCardMixRateData pData = new CCardMixRateData();

			pData.nIdx = p.GetInt();
			pData.code = p.GetString();
			pData.nMin = p.GetInt();
			pData.nMax = p.GetInt();

			for (int i = 0; i < 6; ++i)
			{
				pData.aCard[i].groupcode = p.GetString();
				pData.aCard[i].nRate = p.GetInt();
			}

			m_mapData.Add(pData.nIdx, pData);
			m_mapData_Str.Add(pData.code, pData);
		}
		p.ReleaseFile();

		return;
	}

	public static CCardMixRateData GetData(ushort wIdx)
	{
		CCardMixRateData pData;
		if (!m_mapData.TryGetValue(wIdx, out pData))
		{
			CpDebug.Log("CCardMixRateData 정보 없음" + wIdx);
		}
		return pData;
	}

	public static CCardMixRateData GetData(string Code)
	{
		if (null == Code)
		{
			return null;
		}
		
		CCardMixRateData pData;
		if (!m_mapData_Str.TryGetValue(Code, out pData))
		{
			CpDebug.Log("정보 없음" + Code);
		}

		return pData;
	}
}
