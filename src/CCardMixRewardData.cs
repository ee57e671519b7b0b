/*
 * Builds the card-mix reward table. Each CSV data row becomes one record holding an index, a code,
 * a total and ten card-code and rate pairs, read left to right. Records go into two static
 * dictionaries so they can be found by integer index or by code string. A lookup by a null code
 * returns null without logging; any other miss logs and returns null.
 */
using System.Collections.Generic;
using System.Text;

public class CCardMixRewardData
{
	public int nIdx;
	public string code;

	public int nTotal;
	public class CCardMixRewardInfo
	{
		public string cardcode;
		public int nRate;

		public CCardMixRewardInfo()
		{
			cardcode = string.Empty;
			nRate = -1;
		}
	}
	public CCardMixRewardInfo[] aCard;

	public CCardMixRewardData()
	{
		nIdx = -1;
		code = string.Empty;
		nTotal = -1;
		// Ten reward slots match the ten pairs read per row in Load.
		aCard = new CCardMixRewardInfo[10];
		for (int i = 0; i < 10; ++i)
		{
			aCard[i] = new CCardMixRewardInfo();
		}
	}
}

public class CardMixRewardTbl
{
	private static Dictionary<int, CCardMixRewardData> m_mapData = new Dictionary<int, CCardMixRewardData>();
	private static Dictionary<string, CCardMixRewardData> m_mapData_Str = new Dictionary<string, CCardMixRewardData>();

	public static void Load(string strFile)
	{
		CSVParser p = new CSVParser();
		if (!p.LoadFile(strFile))
		{
			CpDebug.Log("File Read Fail" + strFile);
			return;
		}

		p.ReadLine();
		while (p.ReadLine())
		{
			CCardMixRewardData pData = new CCardMixRewardData();

			pData.nIdx = p.GetInt();
			pData.code = p.GetString();
			pData.nTotal = p.GetInt();

			for (int i = 0; i < 10; ++i)
			{
				pData.aCard[i].cardcode = p.GetString();
				pData.aCard[i].nRate = p.GetInt();
			}

			// The index is added first, so a repeated code throws after its index entry is already
			// stored.
			m_mapData.Add(pData.nIdx, pData);
			m_mapData_Str.Add(pData.code, pData);
		}
		p.ReleaseFile();

		return;
	}

	public static CCardMixRewardData GetData(ushort wIdx)
	{
		CCardMixRewardData pData;
		if (!m_mapData.TryGetValue(wIdx, out pData))
		{
			CpDebug.Log("CCardMixRewardData 정보 없음" + wIdx);
		}
		return pData;
	}

	public static CCardMixRewardData GetData(string Code)
	{
		if (null == Code)
		{
			return null;
		}
		
		CCardMixRewardData pData;
		if (!m_mapData_Str.TryGetValue(Code, out pData))
		{
			CpDebug.Log("CCardMixRewardData 정보 없음" + Code);
		}

		return pData;
	}
}
