/*
 * Builds a lookup of area definitions from a binary table. AreaTbl.Load reads fixed-layout records
 * one after another into CAreaData objects and stores them in a shared static map keyed by Code.
 * GetData fetches one entry by code. The map starts empty and is only filled by Load, so Load must
 * run before any GetData call.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class CAreaData
{
	public const int STAGE_CNT = 15;

	public string		Code;

	public int			nIdx;
	public string[]     Name       = new string[13];
	public eAreaType	areaType;
	public string		ClearMission;
	public string		NextArea;

	public eAreaDebuffType	nAreaDebuff;
	public eRewardType		nClearGiftType;
	public string			strClearGift;
	public int				nClearGiftNum;

	public string		AreaBG;
	public string[]		StageCode;

	public string		BGM;

	/// <summary>
	/// Fills every stage slot with an empty string, so a CAreaData built outside Load has no null
	/// entries in StageCode.
	/// </summary>
	public CAreaData()
	{
        StageCode = new string[STAGE_CNT];

		for (int i = 0; i < STAGE_CNT; i++)
		{
			StageCode[i] = string.Empty;
		}
	}
}

public class AreaTbl
{
	private static Dictionary<string, CAreaData>	m_mapData = new Dictionary<string, CAreaData>();
	public static Dictionary<string, CAreaData> Data { get { return m_mapData; } }

	public static void Load()
	{
        string path = "_bin_AreaStageData";
        System.IO.MemoryStream dataStream;
        System.IO.BinaryReader dataReader;
		bool bRtn = DataTblMgr.LoadBinary(path, out dataStream, out dataReader);
		
		// Records have no count header, so reading stops when the stream position reaches its
		// length. The reads below must follow the file's field order exactly, or every later field
		// and record shifts.
		while (dataStream.Position < dataStream.Length)
		{
            CAreaData cAreaData = new CAreaData();
            cAreaData.nIdx = dataReader.ReadInt32();
            cAreaData.Code  = dataReader.ReadString();

            for (int i = 0; i < 13; i++)
            {
                cAreaData.Name[i]  = dataReader.ReadString();
            }

            cAreaData.areaType = (eAreaType)dataReader.ReadInt32();
            cAreaData.ClearMission = dataReader.ReadString();
            cAreaData.NextArea = dataReader.ReadString();
            cAreaData.nAreaDebuff = (eAreaDebuffType)dataReader.ReadInt32();
            
            cAreaData.nClearGiftType = (eRewardType)dataReader.ReadInt32();
            cAreaData.strClearGift = dataReader.ReadString();
            cAreaData.nClearGiftNum = dataReader.ReadInt32();
            cAreaData.AreaBG = dataReader.ReadString();

            for(int i = 0; i < 15; i++)
            {
                cAreaData.StageCode[i] = dataReader.ReadString();
            }

            cAreaData.BGM = dataReader.ReadString();

            // Dictionary.Add throws on a duplicate key, so each area Code must be unique in the
            // file.
            m_mapData.Add( cAreaData.Code, cAreaData );
		}
    }

	public static CAreaData GetData(string Code)
	{
        if (Code == null)
        {
            return null;
        }

		CAreaData cAreaData;
		// On a miss, TryGetValue leaves cAreaData null. The miss is logged and null is still
		// returned, so callers must check the result.
		if (!m_mapData.TryGetValue(Code, out cAreaData))
		{
            CpDebug.Log("스테이지 정보 없음" + Code.ToString());
		}
		return cAreaData;
	}
 }
