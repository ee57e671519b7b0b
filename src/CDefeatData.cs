/*
 * Reads defeat-guide records from the "_bin_DefeatGuideData" binary resource into a static
 * dictionary keyed by their 16-bit index. Each record carries a code, a name, a defeat type, a
 * rate, a gold reward, three additional rewards with probabilities, a title and a description.
 * GetData logs and returns null when the index is not loaded.
 */
using System.Collections.Generic;
using System.IO;

public class CDefeatData
{
	public ushort wIdx;				// 인덱스
	public string code;
	public string Name;
	public eDefeat eDefeatType;			// 타입
	public int nRate;				// 확률
	public int nGoldReward;			// 보상 골드
	public string[] AddReward = new string[3];	// 추가보상 텍스트
	public int[] nProbability = new int[3];		// 추가보상 확률
	public string Title;							// 제목
	public string Desc;								// 설명

	public CDefeatData()
	{

	}
}

public class DefeatGuideTbl
{
	private static Dictionary<ushort, CDefeatData> m_mapData = new Dictionary<ushort, CDefeatData>();

	public static void Load()
	{
		string path = "_bin_DefeatGuideData";
		System.IO.MemoryStream ms;
		System.IO.BinaryReader binReader;
		bool bLoaded = DataTblMgr.LoadBinary(path, out ms, out binReader);
		while (ms.Position < ms.Length)
		{
			CDefeatData pData = new CDefeatData();

			pData.wIdx = binReader.ReadUInt16();
			pData.code = binReader.ReadString();
			pData.Name = binReader.ReadString();
			pData.eDefeatType = (eDefeat)binReader.ReadInt32();
			pData.nRate = binReader.ReadInt32();
			pData.nGoldReward = binReader.ReadInt32();
			// Each reward text is followed directly by its probability, so the two arrays are
			// filled pairwise rather than one after the other.
			for (int i = 0; i < 3; i++)
			{
				pData.AddReward[i] = binReader.ReadString();
				pData.nProbability[i] = binReader.ReadInt32();
			}

			pData.Title = binReader.ReadString();
			pData.Desc = binReader.ReadString();
			
			m_mapData.Add(pData.wIdx, pData);
		}

		return;
	}

	public static CDefeatData GetData(ushort wIdx)
	{
		CDefeatData pData;
		if (!m_mapData.TryGetValue(wIdx, out pData))
		{
			CpDebug.Log("CDefeatData 정보 없음" + wIdx);
		}
		return pData;
	}
}
