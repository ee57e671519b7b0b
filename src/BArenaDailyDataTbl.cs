/*
 * Loads BArenaDaily records from a binary table into a static list kept in file order; each record
 * is a rank range with one reward. Entries are reached by position through GetData and GetCount.
 * GetDataByRank finds an entry by rank and also filters on the current game server's world ID.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

using NETWORK;

public class CBArenaDailyData
{
    public int nIdx;
    public string Code;
    public string Name;
    public int nType;
    public int nStart_Rank;
    public int nEnd_Rank;

    public eRewardType          RewardType;
    public string               RewardCode;
    public int                  nValue;

    public CBArenaDailyData()
    {
        nIdx = -1;
        Code = string.Empty;
        Name = string.Empty;
        nType = -1;
        nStart_Rank = -1;
        nEnd_Rank = -1;

        RewardType = eRewardType.CNT;
        RewardCode = string.Empty;
        nValue = 0;
    }
}

public class BArenaDailyTbl
{
    private static List<CBArenaDailyData> m_listData = new List<CBArenaDailyData>();

    public static void Load()
    {
        string path = "_bin_BArenaDailyData";
        System.IO.MemoryStream dataStream;
        System.IO.BinaryReader dataReader;
        bool bRtn = DataTblMgr.LoadBinary(path, out dataStream, out dataReader);

        // The table has no record count, so reading continues until the stream is exhausted.
        while (dataStream.Position < dataStream.Length)
        {
            CBArenaDailyData cBArenaDailyData = new CBArenaDailyData();
            cBArenaDailyData.nIdx = dataReader.ReadInt32();
            cBArenaDailyData.Code = dataReader.ReadString();
            cBArenaDailyData.Name = dataReader.ReadString();
            cBArenaDailyData.nType = dataReader.ReadInt32();
            cBArenaDailyData.nStart_Rank = dataReader.ReadInt32();
            cBArenaDailyData.nEnd_Rank = dataReader.ReadInt32();

            cBArenaDailyData.RewardType = (eRewardType)dataReader.ReadInt32();
            cBArenaDailyData.RewardCode = dataReader.ReadString();
            cBArenaDailyData.nValue = dataReader.ReadInt32();

            m_listData.Add( cBArenaDailyData );
        }
    }

    public static CBArenaDailyData GetData(int index)
    {
        // Out-of-range indexes return null instead of throwing, and so does every index before
        // Load has run.
        if (index < 0 || index >= m_listData.Count)
        {
            return null;
        }
        return m_listData[index];
    }

    public static int GetCount()
    {
        return m_listData.Count;
    }

    /// <summary>
    /// Scans in file order and returns the first entry whose inclusive range nStart_Rank..nEnd_Rank
    /// holds nRank and whose nType equals the server's byWorldID. For example, with ranges 1-10 and
    /// 11-50 of the matching type, rank 11 returns the second entry. Returns null when nothing
    /// matches.
    /// </summary>
    public static CBArenaDailyData GetDataByRank( int nRank )
    {
        for ( int i = 0; i < m_listData.Count; ++i )
        {
            if ( 
                m_listData[i].nStart_Rank <= nRank
                && m_listData[i].nEnd_Rank >= nRank
                && m_listData[i].nType == Net.m_GameServer.byWorldID 
                )
            {
                return m_listData[i];
            }
        }

        return null;
    }
}
