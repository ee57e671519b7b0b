/*
 * Reads store package definitions from a binary resource into CPackageData records keyed by code.
 * The map is exposed through Data, and single lookups go through GetData. Each record is a fixed
 * sequence of int and string fields that Load consumes in order.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class CPackageData
{
	public int    nIdx;			//  0
	public string szCode;		//  1.ÄÚµå
	public string szName;       //  2.ÇÈ»Ñ¸í
	public eStorePackage Type;  //  3.Å¸ÀÔ
	public int    nLvMin;		//  4.¿À´ÃÀÇ ÁõÁ¤¹°Áú;
	public int    nLvMax;		//  5.¿À´ÃÀÇ ÁõÁ¤¹°Áú;
	public int    nBuyCount;	//  6.ÇÏ·ç±¸¸Å°¡´É È½¼ö
	public int    nCoolTime;	//  7.È¸º¹½Ã°£
	public string szImage;		//  8.ÇÙ»Ñ¸í
	public int    nCount;	    //  9.Ä«¿îÆ®
	public CPackageData()
	{

	}
};

public class PackageTbl
{
	static Dictionary<string, CPackageData> m_mapData = new Dictionary<string, CPackageData>();

	/// <summary>
	/// Returns the live dictionary, so entries added or removed by callers change what GetData
	/// finds.
	/// </summary>
	public static Dictionary<string, CPackageData> Data { get { return m_mapData; } }

	public static void Load()
	{
        string binPath = "_bin_PackageData";
        MemoryStream ms;
        BinaryReader br;
        bool bLoadBin = DataTblMgr.LoadBinary(binPath, out ms, out br);
        while (ms.Position < ms.Length)
        {
            //1.Idx
            CPackageData tNode = new CPackageData();
            tNode.nIdx = br.ReadInt32();

            //3.Code
            tNode.szCode = br.ReadString();
            tNode.szName = br.ReadString();

            //4.Type
            tNode.Type = (eStorePackage)br.ReadInt32();

            //5.LimitLv
            tNode.nLvMin = br.ReadInt32();
            tNode.nLvMax = br.ReadInt32();

            //6.BuyCount
            tNode.nBuyCount = br.ReadInt32();

            //7.CoolTime
            tNode.nCoolTime = br.ReadInt32();

            //8.Image
            tNode.szImage = br.ReadString();

            //9.Count
            tNode.nCount = br.ReadInt32();

            // A repeated code makes Add throw.
            m_mapData.Add(tNode.szCode, tNode);
        }
	}

	public static CPackageData GetData( string Code )
	{
		if( Code == null )
		{
			return null;
		}

		CPackageData tNode;
		if (m_mapData.TryGetValue(Code, out tNode) == false)
		{
			return null;
		}
		return tNode;
	}
}
