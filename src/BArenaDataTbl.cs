/*
 * Loads BArena records from a binary table; each has a rank range, three effects and three
 * rewards. Load puts every record into both a list, for lookup by position, and a dictionary, for
 * lookup by Code. Both GetData overloads therefore see the same objects. Load must run before any
 * lookup.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Because this is a value type, each element of aReward is stored inline in the array. An element
/// starts zeroed, and Init gives it the -1 and empty defaults.
/// </summary>
public struct sBArenaRewardInfo
{
    public int                  nType;
    public string               Code;
    public int                  nValue;

    public void Init()
    {
        nType = -1;
        Code = string.Empty;
        nValue = -1;
    }
}

public class CBArenaData
{
    public int                  nIdx;
    public string               Code;
    public string[] Name = new string[13];
    public int                  nType;

    public int                  nBase;
    public int                  nLimit;
    public int                  nStart_Rank;        // 이 등수는 포함한다.
    public int                  nEnd_Rank;          // 이 등수는 포함한다.

    public CONT_EFFECT[]        aEffect             = new CONT_EFFECT[3];
    public sBArenaRewardInfo[]  aReward             = new sBArenaRewardInfo[3];
    
    public string               Icon;

    public CBArenaData()
    {
        nIdx        = -1;
        Code        = string.Empty;
        Name[0]     = string.Empty;
        Name[1]     = string.Empty;
        Name[2]     = string.Empty;
        Name[3]     = string.Empty;
        Name[4]     = string.Empty;
        nType       = -1;

        nBase       = -1;
        nLimit      = -1;

        for (int i = 0; i < 3; ++i )
        {
            aEffect[i].Init(); 
        }

        // Calling Init on aReward[i] changes the struct stored in the array, not a copy, because
        // array elements are variables.
        for ( int i = 0; i < 3; ++i )
        {
            aReward[i].Init(); 
        }

        Icon        = string.Empty;
    }
}

public class BArenaTbl
{
    private static List<CBArenaData>                m_listData          = new List<CBArenaData>();
    private static Dictionary<string, CBArenaData>  m_mapData_str       = new Dictionary<string, CBArenaData>();

    public static void Load()
    {
        string path = "_bin_BArenaData";
        System.IO.MemoryStream dataStream;
        System.IO.BinaryReader dataReader;
        bool bRtn = DataTblMgr.LoadBinary(path, out dataStream, out dataReader);

        while (dataStream.Position < dataStream.Length)
        {
            CBArenaData cBArenaData = new CBArenaData();
            cBArenaData.nIdx = dataReader.ReadInt32();
            cBArenaData.Code = dataReader.ReadString();

            for (int i = 0; i < 13; i++)
            {
                cBArenaData.Name[i] = dataReader.ReadString();
            }

            cBArenaData.nType = dataReader.ReadInt32();
            cBArenaData.nBase = dataReader.ReadInt32();
            cBArenaData.nLimit = dataReader.ReadInt32();
            cBArenaData.nStart_Rank = dataReader.ReadInt32();
            cBArenaData.nEnd_Rank = dataReader.ReadInt32();

            // Each effect is laid out as an int enum followed by three floats, 16 bytes in all.
            // Exactly three effects are always read, then three rewards, each an int, a string and
            // an int.
            for (int i = 0; i < 3; i++)
            {
                cBArenaData.aEffect[i].eEffect = (eContEff)dataReader.ReadInt32();
                cBArenaData.aEffect[i].fAddValue = dataReader.ReadSingle();
                cBArenaData.aEffect[i].fMultiValue = dataReader.ReadSingle();
                cBArenaData.aEffect[i].fFunc = dataReader.ReadSingle();
            }

            for (int i = 0; i < 3; i++)
            {
                cBArenaData.aReward[i].nType = dataReader.ReadInt32();
                cBArenaData.aReward[i].Code = dataReader.ReadString();
                cBArenaData.aReward[i].nValue = dataReader.ReadInt32();
            }

            cBArenaData.Icon = dataReader.ReadString();

            m_listData.Add( cBArenaData );
            // The same object goes into both containers, so a change made through either lookup is
            // seen through the other. A duplicate Code makes this Add throw.
            m_mapData_str.Add( cBArenaData.Code, cBArenaData );
        }
    }

    public static CBArenaData GetData( string Code )
    {
        if ( Code == null )
        {
            return null;
        }

        CBArenaData cBArenaData;
        // A code with no entry is logged, and null is returned.
        if ( !m_mapData_str.TryGetValue( Code, out cBArenaData ) )
        {
            CpDebug.Log( "CBArenaData 정보 없음" + Code.ToString() );
        }

        return cBArenaData;
    }

    public static CBArenaData GetData( int index )
    {
        // Index lookups follow file order and return null outside 0..GetCount()-1.
        if ( index < 0 || index >= m_listData.Count )
        {
            return null;
        }
        return m_listData[index];
    }

    public static int GetCount()
    {
        return m_listData.Count;
    }
}
