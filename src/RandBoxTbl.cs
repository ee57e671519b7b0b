/*
 * Loads random box definitions from a binary resource, each with twenty reward entries of type,
 * code, count and rate, and keys them by code for GetData. GetData returns null for a null or
 * unknown code.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class CRandBoxData
{
	public int nIdx;		//0¿ì¼±¼ø¼­
	public string Code;		//1ÆÐÅ°Áö ÄÚµå
    public string Name;		//2ÆÐÅ°Áö ÀÌ¸§

	public sRewardInfo[] aReward;

	public CRandBoxData()
	{
		// Twenty entries, the count Load reads for every record.
		aReward = new sRewardInfo[20];
	}
};

public class RandBoxTbl
{
	static Dictionary<string, CRandBoxData> m_mapData = new Dictionary<string, CRandBoxData>();

    public static void Load()
	{
        string binPath = "_bin_RandBoxData";
        MemoryStream ms;
        BinaryReader br;
        bool bLoadBin = DataTblMgr.LoadBinary(binPath, out ms, out br);
        while (ms.Position < ms.Length)
        {
            //1. ÀÎµ¦½º
            CRandBoxData tNode = new CRandBoxData();
            tNode.nIdx = br.ReadInt32();

            //2. ÄÚµå
            tNode.Code = br.ReadString();

            //3. ÆÐÅ°Áö ÀÌ¸§ 
            tNode.Name = br.ReadString();

            //4~int. º¸»óÁ¤º¸(º¸»óÁ¾·ù(0:Ä³¸¯ÅÍ ¹× ¾ÆÀÌÅÛ, 1°æÇèÄ¡ µî ÀçÈ­, 2:µ¿ÀÏÇÑÀÇ»ó ¿ëº´), º¸»óÄÚµå, º¸°¹¼ö, È®·üÁöÁ¤)
            for (int j = 0; j < 20; j++)
            {
                tNode.aReward[j].rewardType = (eRewardType)br.ReadInt32();
                tNode.aReward[j].Code = br.ReadString();
                tNode.aReward[j].nCnt = br.ReadInt32();
                tNode.aReward[j].nRate = br.ReadInt32();
            }

            // A repeated code makes Add throw.
            m_mapData.Add(tNode.Code, tNode);
        }
	}

	public static CRandBoxData GetData( string Code )
	{
		if( Code == null )
		{
			return null;
		}

		CRandBoxData tNode;
		if (m_mapData.TryGetValue(Code, out tNode) == false)
		{
			return null;
		}
		return tNode;
	}
}
