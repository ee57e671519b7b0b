/*
 * Reads mob regeneration data from a binary resource into CMobRegenData records keyed by stage
 * code. Each record carries six spawn entries with a position, a spawn count and a cool time.
 * GetData returns the record for a stage code, or null when the code is null or absent.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public struct CMobRegenInfo
{
	public float	fPositionX;		//Ä³¸¯ÅÍ À§Ä¡ xÁÂÇ¥
	public float	fPositionY;		//Ä³¸¯ÅÍ À§Ä¡ yÁÂÇ¥
	public float	fPositionZ;		//Ä³¸¯ÅÍ À§Ä¡ zÁÂÇ¥
	public int		nRegenCnt;		//À½Ä³¸¯ÅÍ¸¦ ½ÃÀÛÇÏ¸é ¸öÃÑ ¸îÄ¡ »ý¼ºÇØ¾ßÇÒ±î
	public float	fCoolTime;		//Ä³¸¯ÅÍ »ý¼º ÄðÅ¸ÀÓ

	public void Init()
	{
		fPositionX = 0;
		fPositionY = 0;
		fPositionZ = 0;
		nRegenCnt = 0;
		fCoolTime = 0;
	}
}

public class CMobRegenData
{
	public int           nIdx;              //  0ÀÎµ¦½º
	public string        StageCode;         //  1ÄÚµå
	public string        strDesc;   //  1ÄÚµå
	/// <summary>
	/// Six entries, matching the fixed count Load reads for every record.
	/// </summary>
	public CMobRegenInfo[] aRegenInfo = new CMobRegenInfo[6];

	public CMobRegenData()
	{
		nIdx = 0;
		StageCode = string.Empty;
		strDesc = string.Empty;

		for (int i = 0; i < 6; i++)
		{
			aRegenInfo[i].Init();
		}
	}
}; //CMobRegenData

public class MobRegenTbl
{
	static Dictionary<string, CMobRegenData> m_mapData = new Dictionary<string, CMobRegenData>();

    public static void Load()
	{
        string binPath = "_bin_MobRegenData";
        MemoryStream ms;
        BinaryReader br;
        bool bLoadBin = DataTblMgr.LoadBinary(binPath, out ms, out br);
        // Records are read back to back until the stream position reaches its length. The reads
        // must follow the file's field order exactly, since one misplaced read shifts every later
        // field and record.
        while (ms.Position < ms.Length)
        {
            //1.Idx
            CMobRegenData tNode = new CMobRegenData();
            tNode.nIdx = br.ReadInt32();

            //2.StageName
            tNode.StageCode = br.ReadString();
            tNode.strDesc = br.ReadString();

            //3.³ª¸ÓÁöÁ¤º¸
            for (int i = 0; i < 6; i++)
            {
                tNode.aRegenInfo[i].fPositionX = br.ReadSingle();
                tNode.aRegenInfo[i].fPositionY = br.ReadSingle();
                tNode.aRegenInfo[i].fPositionZ = br.ReadSingle();
                tNode.aRegenInfo[i].nRegenCnt = br.ReadInt32();
                tNode.aRegenInfo[i].fCoolTime = br.ReadSingle();
            }

            // A repeated stage code makes Add throw.
            m_mapData.Add(tNode.StageCode, tNode);
        }
    }

	public static CMobRegenData GetData( string Code )
	{
		if( Code == null )
		{
			return null;
		}

		CMobRegenData tNode;
		if (m_mapData.TryGetValue(Code, out tNode) == false)
		{
			return null;
		}
		return tNode;
	}
}
