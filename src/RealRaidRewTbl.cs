/*
 * Reads real raid reward rows from a binary resource into CRealRaidRewData records keyed by index.
 * Each record has the same layout and read order as the raid reward table: a range value, three
 * typed rewards and a description. GetData logs a miss and returns null.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class CRealRaidRewData
{
    public int nIdx;
    public string Code;
    public int nRange;
    public string Descript;

    public sRaidRewardInfo[] aReward = new sRaidRewardInfo[3];

    public CRealRaidRewData()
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

public class RealRaidRewTbl
{
    static Dictionary<int, CRealRaidRewData> m_mapData = new Dictionary<int, CRealRaidRewData>();

    public static void Load()
    {
        string binPath = "_bin_RealRaidRewData";
        MemoryStream ms;
        BinaryReader br;
        bool bLoadBin = DataTblMgr.LoadBinary(binPath, out ms, out br);
        // Reading stops when the stream position reaches its length, so the file must end exactly
        // after the last record's description.
        while (ms.Position < ms.Length)
        {
            //1. ÀÎµ¦½º
            CRealRaidRewData tNode = new CRealRaidRewData();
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

            // A repeated index makes Add throw.
            m_mapData.Add(tNode.nIdx, tNode);
        }
    }

    public static CRealRaidRewData GetData(int nIdx)
    {
        CRealRaidRewData tNode;
        // On a miss tNode is null, and that null is returned after the log.
        if (m_mapData.TryGetValue(nIdx, out tNode) == false)
        {
            CpDebug.Log("Not Found RaidRewardInfo" + nIdx.ToString());
        }
        return tNode;
    }
}
