/*
 * Loads BnW reward rows from a tab-separated text table through CSVParser into a static map. The
 * map is keyed by row position, not by the nIdx column.
 */
using System.Collections.Generic;

public class CBnWRewardData
{
	public int		nIdx;
	public string	Code;
	public string	Name;
	public string	Reward;

	public CBnWRewardData()
	{
		nIdx		= -1;
		Code		= string.Empty;
		Name		= string.Empty;
		Reward		= string.Empty;
	}
}

public class BnWRewardTbl
{
	private static Dictionary<int, CBnWRewardData>	m_mapData = new Dictionary<int, CBnWRewardData>();
	public static Dictionary<int, CBnWRewardData> Data { get { return m_mapData; } }

	public static void Load(string strFile)
	{
		CSVParser cParser = new CSVParser();
		if (!cParser.LoadFile(strFile))
		{
			// 파일 못 읽었다.
			CpDebug.Log("파일 읽기 실패임" + strFile);
			return;
		}

		// 첫줄(헤더) 날린다.
		cParser.ReadLine();
		// 2번째 줄부터 읽는다.
		int nIdx = 0;
		// Keys count from 0 for the first data row after the header, so the third data row gets
		// key 2 whatever its nIdx column holds. Calling Load again on the same map throws on the
		// repeated keys.
		while (cParser.ReadLine())
		{
			CBnWRewardData cBnWRewardData = new CBnWRewardData();
			cBnWRewardData.nIdx		= cParser.GetInt();
			cBnWRewardData.Code		= cParser.GetString();
			cBnWRewardData.Name		= cParser.GetString();
			cBnWRewardData.Reward	= cParser.GetString();
			m_mapData.Add(nIdx, cBnWRewardData);
			nIdx++; // 증가시킨다.
		}

		cParser.ReleaseFile();
	}
}
