/*
 * Reads loading-character rows from a CSV file into CLoadingCharData records, each with ten code,
 * image and rate slots. It indexes every record both by its code and by its day value. Load must
 * run first; the two GetData overloads look up those maps and log a miss.
 */
using UnityEngine;
using System.Collections.Generic;

public struct sLoadingCharInfo
{
	public string Code;
	public string Image;
	public int    nRate;

	public void Init()
	{
		Code = string.Empty;
		Image = string.Empty;
		nRate = -1;
	}
}; //sLoadingCharInfo


public class CLoadingCharData
{
	public int    nIdx;               //  0
	public string Code;               //  1.ÄÚµå
	public int 	  nType;			  //  2.Å¸ÀÔ
	public int    nDay;               //  3.³¯Â¥°ª
	/// <summary>
	/// Holds ten slots; the constructor calls Init on each in place, so unread slots hold empty
	/// strings and rate -1.
	/// </summary>
	public sLoadingCharInfo[] aInfo = new sLoadingCharInfo[10];

	public CLoadingCharData()
	{
		nIdx  = -1;
		Code  = string.Empty;
		nType = -1;
		nDay  = -1;

		for (int i = 0; i < 10; i++)
		{
			aInfo[i].Init();
		}
	}
}; //CLoadingCharData

public class LoadingCharTbl
{
	static Dictionary<string, CLoadingCharData> m_mapDataStr = new Dictionary<string, CLoadingCharData>();
	static Dictionary<int, CLoadingCharData> m_mapData = new Dictionary<int, CLoadingCharData>();

	public static Dictionary<string, CLoadingCharData> StrData { get { return m_mapDataStr; } }
	public static Dictionary<int, CLoadingCharData> Data { get { return m_mapData; } }

	public static void Load(string strFile)
	{
		CSVParser cParser = new CSVParser();
		if (cParser.LoadFile(strFile) == false)
		{
			CpDebug.Log( "파일 읽기 실패임" + strFile );
			return;
		}
		// Discards the header line; each row then supplies index, code, type and day, then exactly
		// ten code/image/rate triples, thirty columns in slot order.
		cParser.ReadLine();
		while (cParser.ReadLine() == true)
		{
			//1.Idx
			CLoadingCharData tNode = new CLoadingCharData();
			tNode.nIdx = cParser.GetInt();
			tNode.Code = cParser.GetString();
			tNode.nType = cParser.GetInt();
			tNode.nDay = cParser.GetInt();

			for (int i = 0; i < 10; i++)
			{
				tNode.aInfo[i].Code = cParser.GetString();
				tNode.aInfo[i].Image = cParser.GetString();
				tNode.aInfo[i].nRate = cParser.GetInt();
			}
			m_mapDataStr.Add(tNode.Code, tNode);
			// Keyed by day, not by index: two rows with the same day make Add throw.
			m_mapData.Add(tNode.nDay, tNode);
		}		
		cParser.ReleaseFile();
	}

	public static CLoadingCharData GetData( string Code )
	{
		if( Code == null )
		{
			return null;
		}

		CLoadingCharData tNode;
		// On a miss TryGetValue leaves tNode null, so the method logs and then returns null
		// without a separate branch.
		if (m_mapDataStr.TryGetValue(Code, out tNode) == false)
		{
			CpDebug.Log( "CLoadingCharData 정보 없음" + Code );
		}
		return tNode;
	}

	public static CLoadingCharData GetData( int nDay )
	{
		// Negative days return null at once, without logging.
		if( nDay < 0 )
		{
			return null;
		}
		
		CLoadingCharData tNode;
		if (m_mapData.TryGetValue(nDay, out tNode) == false)
		{
			CpDebug.Log( "CLoadingCharData 정보 없음" + nDay );
		}
		return tNode;
	}

}
