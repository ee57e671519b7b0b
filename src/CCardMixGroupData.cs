/*
 * Loads a card-mix group table from CSV and stores each row in two static dictionaries, one keyed
 * by integer index and one by code. A row is read as index, code, total, then ten kind-code and
 * rate pairs in that column order. Load must run before GetData, which logs and returns null for
 * any key that is not loaded.
 */
using System.Collections.Generic;
using System.Text;


public class CCardMixGroupData
{
	public int nIdx;
	public string code;

	public int nTotal;
	public class CCardMixGroupInfo
	{
		public string kindcode;
		public int nRate;

		public CCardMixGroupInfo()
		{
			kindcode = string.Empty;
			nRate = -1;
		}
	}
	public CCardMixGroupInfo[] aCard;

	public CCardMixGroupData()
	{
		nIdx = -1;
		code = string.Empty;
		nTotal = -1;
		// Ten slots always exist; until Load fills them, each has an empty kind code and rate -1.
		aCard = new CCardMixGroupInfo[10];
		for (int i = 0; i < 10; ++i)
		{
			aCard[i] = new CCardMixGroupInfo();
		}
	}
}

public class CardMixGroupTbl
{
	private static Dictionary<int, CCardMixGroupData> m_mapData = new Dictionary<int, CCardMixGroupData>();
	private static Dictionary<string, CCardMixGroupData> m_mapData_Str = new Dictionary<string, CCardMixGroupData>();

	public static void Load(string strFile)
	{
		CSVParser p = new CSVParser();
		if (!p.LoadFile(strFile))
		{
			CpDebug.Log("File Read Fail" + strFile);
			return;
		}

		// Discards the header row.
		p.ReadLine();
		while (p.ReadLine())
		{
			CCardMixGroupData pData = new CCardMixGroupData();

			pData.nIdx = p.GetInt();
			pData.code = p.GetString();
			pData.nTotal = p.GetInt();

			for( int i = 0; i < 10; ++i )
			{
				pData.aCard[i].kindcode = p.GetString();
				pData.aCard[i].nRate = p.GetInt();
			}

			// Add throws on a repeated index or code, so both must be unique in the file.
			m_mapData.Add(pData.nIdx, pData);
			m_mapData_Str.Add(pData.code, pData);
		}
		p.ReleaseFile();

		return;
	}

	public static CCardMixGroupData GetData(ushort wIdx)
	{
		CCardMixGroupData pData;
		if (!m_mapData.TryGetValue(wIdx, out pData))
		{
			CpDebug.Log("CCardMixGroupData 정보 없음" + wIdx);
		}
		return pData;
	}

	public static CCardMixGroupData GetData(string Code)
	{
		if (null == Code)
		{
			return null;
		}
		
		CCardMixGroupData pData;
		if (!m_mapData_Str.TryGetValue(Code, out pData))
		{
			CpDebug.Log("CCardMixGroupData 정보 없음" + Code);
		}

		return pData;
	}
}
