/*
 * Reads the reward table straight from a CSV path given by the caller, skipping one line, with no
 * binary cache. Records go into two static maps, keyed by Code and by nIdx, that share the same
 * objects. Each record holds a range value, three rewards of type, code and value, and a
 * description. A lookup by either key logs and returns null when nothing is found.
 */
using UnityEngine;
using System.Collections.Generic;

// eRewardType 보상종류
// 재화일 경우 : 골드, 오.그..등등의 Code
// 몬스터 카드 : 몬스터의 코드
// 재료 : 재료의 코드
// 레이드 던전의 경우 : RewardType 이 D  의 형태
// 일반 던전(즉, 필드그룹)은 -2;

public struct sKwRewardInfo
{
	public int nType;	// eContGoods_Type 타입
    public string Code;
    public int nValue;
	public void Init()
	{
		nType = -1;
		Code = string.Empty;
		nValue = -1;
	}
};

public class CKwRewData
{
	public int nIdx;
	public string Code;
	public int nRange;	// 현재 순위에서 참여 인수 * 퍼센티지 만큼의 랭킹이 보상받음
	public sKwRewardInfo[] aReward;
	public string Descript;

    public CKwRewData()
	{
		nIdx = -1;
		Code = string.Empty;
		nRange = -1;

        // Three slots, each reset by Init, matching the three-iteration loop in Load.
        aReward = new sKwRewardInfo[3];

        for (int i=0; i<3; i++)
		{
			aReward[i].Init();
		}
		Descript = string.Empty;
	}
};

public class KwRewTbl
{
	static Dictionary<int, CKwRewData> m_mapData = new Dictionary<int, CKwRewData>();
	static Dictionary<string, CKwRewData> m_mapData_Str = new Dictionary<string, CKwRewData>();
	
	/// <summary>
	/// Exposes the live code map itself, so a caller that changes it changes the table.
	/// </summary>
	public static Dictionary<string, CKwRewData> Data { get { return m_mapData_Str; } }

	public static void Load(string strFile)
	{
		CSVParser parser = new CSVParser();
		if ( false == parser.LoadFile( strFile) )
		{
			CpDebug.Log( "파일 읽기 실패임" + strFile);
			return ;
		}
		
		parser.ReadLine();
		
		while( parser.ReadLine() )
		{
			CKwRewData data = new CKwRewData();

			data.nIdx	= parser.GetInt();
			data.Code	= parser.GetString();
			data.nRange = parser.GetInt();

			for(int i=0; i<3; i++)
			{
				data.aReward[i].nType	= parser.GetInt();
				data.aReward[i].Code	= parser.GetString();
				data.aReward[i].nValue	= parser.GetInt();
			}

			data.Descript = parser.GetString();

			// Both keys must be unique, or Add throws. If the second Add throws, the record is
			// left in m_mapData_Str only.
			m_mapData_Str.Add(data.Code, data);
			m_mapData.Add(data.nIdx, data);
		}
		
		parser.ReleaseFile();

	}

    public static CKwRewData GetData(string Code)
    {
        if (Code == null)
        {
            return null;
        }

        CKwRewData temp;
        // On a miss, temp is left null, so null is returned after the log line.
        if (!m_mapData_Str.TryGetValue(Code, out temp))
        {
            CpDebug.Log("CKwRewData 정보 없음" + Code);
        }

        return temp;
    }

    public static CKwRewData GetData(int nIdx)
	{
		CKwRewData temp;
		if( !m_mapData.TryGetValue(nIdx, out temp))
		{
			CpDebug.Log("Not Found CKwRewData" + nIdx.ToString());
		}
		
		return temp;
	}
}
