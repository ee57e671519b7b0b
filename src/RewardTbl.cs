/*
 * Parses reward rows from a CSV file into CRewardData records keyed by code. Each record holds an
 * index, a run of integer amount fields and REWARD_INFO_CNT typed reward entries. GetData logs and
 * returns null for an unknown code, and returns null without logging for a null one.
 */
using UnityEngine;
using System.Collections.Generic;

public class CRewardData
{
	public string Code;		//1.ÄÚµå
	public int nIdx;		//2.Idx
	public int nCharExp;		//3.¸Ó
	public int nExp;		//3.°æÇèÄ¡
	public int nGold;		//3.°ñµå	
	public int nGP;			//3.GP
	public int nHCoin;		//3.Èú¸®¾Æ
	public int nKwRew;		//3.±ÇÀ§º¸»ó
	public int nSP;			//3.SP
	public int nAP;			//3.AP
	public int nGExp;		//3.±æµåÁýÁßÅðÀ¸·Î ¹ÞÀ»¼ö ÀÖ´Â °æÇèÄ¡
	public int nGPoint;		//3.±æµå¿ë ¿øÄ¡Æ÷ÀÎÆ®
	public int nGCoin;		//3.±æµå¿ë ¿øÄ¡Æ÷ÀÎÆ®
	public int nGRepute;		//3.±æµå¿ë ¿øÄ¡Æ÷ÀÎÆ®

	/// <summary>
	/// Sized by REWARD_INFO_CNT, which Load also uses as its loop bound, so changing the constant
	/// changes how many columns are read per row.
	/// </summary>
	public sRewardInfo[] aReward = new sRewardInfo[RewardTbl.REWARD_INFO_CNT];

	public CRewardData()
	{
			
	}
};

public class RewardTbl
{
	static Dictionary<string, CRewardData> m_mapData = new Dictionary<string, CRewardData>();

	public const int REWARD_INFO_CNT = 10;

	public static void Load ( string strFile)
	{
		CSVParser cParser = new CSVParser();
		if (cParser.LoadFile(strFile) == false)
		{
			CpDebug.Log( "·±Å¸ÀÓ ±æµå º¸»ó Å×ÀÌºí ÆÄÀÏ ÀÐ±â ½ÇÆÐ" + strFile );
			return;
		}
		cParser.ReadLine();

		while (cParser.ReadLine() == true)
		{
			CRewardData tNode = new CRewardData();

			// The file puts the index before the code, the reverse of the field order in
			// CRewardData.
			tNode.nIdx = cParser.GetInt();
			tNode.Code = cParser.GetString();
			tNode.nCharExp = cParser.GetInt();
			tNode.nExp = cParser.GetInt();
			tNode.nGold = cParser.GetInt();
			tNode.nGP = cParser.GetInt();
			tNode.nHCoin = cParser.GetInt();
			tNode.nKwRew = cParser.GetInt();
			tNode.nSP = cParser.GetInt();
			tNode.nAP = cParser.GetInt();
			tNode.nGExp = cParser.GetInt();
			tNode.nGPoint = cParser.GetInt();
			tNode.nGCoin = cParser.GetInt();
			tNode.nGRepute = cParser.GetInt();


			// Each entry consumes four columns; with REWARD_INFO_CNT at 10, that is 40 columns
			// after the amounts.
			for (int i = 0; i < REWARD_INFO_CNT; i++)
			{
				tNode.aReward[i].rewardType = (eRewardType)(cParser.GetInt());
				tNode.aReward[i].Code = cParser.GetString();
				tNode.aReward[i].nCnt = cParser.GetInt();
				tNode.aReward[i].nRate = cParser.GetInt();
			}

			// A repeated code makes Add throw.
			m_mapData.Add(tNode.Code, tNode);
        }
		cParser.ReleaseFile();
	}

	public static CRewardData GetData( string Code )
	{
		if( Code == null )
		{
			return null;
		}

		CRewardData tNode;
		if (m_mapData.TryGetValue(Code, out tNode) == false)
		{
			CpDebug.Log( "Not Found RewardInfo" + Code );
			return null;
		}
		return tNode;
	}
}
