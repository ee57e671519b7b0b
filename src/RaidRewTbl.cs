/*
 * Reads raid reward rows from a binary resource into CRaidRewData records keyed by index. Each
 * record has a range value, three typed rewards and a description. GetData logs and returns null
 * when an index is absent.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public struct sRaidRewardInfo
{
	public int nType;		//1.¸®¿öµå Á¾·ù
	public string Code;		//2.¸®¿öµå ÄÚµå
	public int nValue;	//3.¸®¿öµå °ªÀÌµç ³ôÀÌµç Ä«¿îÆ®µç ÄÚµåÀÇ Å¸ÀÔ¿¡ ¸Â°Ô »ç¿ëµÇ¾î¾ßÁö..

	public void Init()
	{
		nType = -1;
		Code = string.Empty;
		nValue = -1;
	}
};

public class CRaidRewData
{
	public int nIdx;
	public string Code;
	public int nRange;
	public string Descript;

	/// <summary>
	/// Three slots, initialized by the constructor and overwritten by the three reward triples Load
	/// reads per record.
	/// </summary>
	public sRaidRewardInfo[] aReward = new sRaidRewardInfo[3];

	public CRaidRewData()
	{
		nIdx = -1;
		Code = string.Empty;
		nRange = -1;

		for (int i = 0; i < 3; ++i)
		{
			aReward[i].Init();
		}

		Descript = string.Empty;
		
	}
};

public class RaidRewTbl
{
	static Dictionary<int, CRaidRewData> m_mapData = new Dictionary<int, CRaidRewData>();

    public static void Load()
	{
        string binPath = "_bin_RaidRewData";
        MemoryStream ms;
        BinaryReader br;
        bool bLoadBin = DataTblMgr.LoadBinary(binPath, out ms, out br);
        while (ms.Position < ms.Length)
        {
            //1. ÀÎµ¦½º
            CRaidRewData tNode = new CRaidRewData();
            tNode.nIdx = br.ReadInt32();

            //2. Code
            tNode.Code = br.ReadString();

            //3.·¹ÀÌµå ÆÐ³Î¼öÄ¡¹üÀ§
            tNode.nRange = br.ReadInt32();

            //4~6.¹èÁ¤¾ÆÀÌÅÛ Á¾·ù,ÄÚµå,°¹¼ö
            for (int i = 0; i < 3; i++)
            {
                tNode.aReward[i].nType = br.ReadInt32();
                tNode.aReward[i].Code = br.ReadString();
                tNode.aReward[i].nValue = br.ReadInt32();
            }

            //7.¼³¸í
            tNode.Descript = br.ReadString();

            // Keyed by nIdx, so a repeated index makes Add throw; codes are stored but not
            // indexed.
            m_mapData.Add(tNode.nIdx, tNode);
        }
    }

	public static CRaidRewData GetData( int nIdx )
	{
		CRaidRewData tNode;
		// TryGetValue sets tNode to null on a miss, and that null is what the method returns after
		// logging.
		if (m_mapData.TryGetValue(nIdx, out tNode) == false)
		{
			CpDebug.Log( "Not Found RaidRewardInfo" + nIdx.ToString() );
		}
		return tNode;
	}
}
