/*
 * Loads control rows from CSV into a static dictionary keyed by index; each row is an index, seven
 * string columns and a channel count. GetData looks a row up by that index and logs and returns
 * null when it is absent.
 */
using System.Collections.Generic;
using System.Text;


public class CControlData
{
	public ushort nIdx;
	public string strIp;
	public string strBanner;
	public string strFloating;
	public string strWebview;
	public string strPartytrack;
	public string strEventIcon;
	public string strEventDungeon;
	public int nChannelCnt;
}
public class ControlTbl{
	private static Dictionary<ushort, CControlData> m_mapData = new Dictionary<ushort, CControlData>();
	private static Dictionary<string, CControlData> m_mapData_Str = new Dictionary<string, CControlData>();
	
	public static void Load(string strFile)
	{
		CSVParser p = new CSVParser();
		if (!p.LoadFile(strFile))
		{
			CpDebug.Log("파일 읽기 실패임" + strFile);
			return;
		}

		p.ReadLine();
		while (p.ReadLine())
		{
			CControlData pData = new CControlData();
			// The column is read as int and cast to ushort, so in the default unchecked context a
			// value such as 65536 wraps to 0 and can collide with another row, making Add throw.
			pData.nIdx = (ushort)p.GetInt();
			pData.strIp = p.GetString();
			pData.strBanner = p.GetString();
			pData.strFloating = p.GetString();
			pData.strWebview = p.GetString();
			pData.strPartytrack = p.GetString();
			pData.strEventIcon = p.GetString();
			pData.strEventDungeon= p.GetString();
			pData.nChannelCnt = p.GetInt();

			m_mapData.Add(pData.nIdx, pData);
		}
		p.ReleaseFile();
		
		return;
	}

	public static CControlData GetData(ushort wIdx)
	{
		CControlData pData;
		if (!m_mapData.TryGetValue(wIdx, out pData))
		{
			CpDebug.Log("CControlData 정보 없음" + wIdx);
		}
		return pData;
	}
}
