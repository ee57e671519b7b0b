/*
 * Loads rows from a CSV file into CKwarData records and keeps each record in two static
 * dictionaries, one keyed by the row's ushort index and one by its area code, so the same object
 * is reachable either way. Load must run before either GetData overload is useful. Both lookups
 * log a message and return null for a missing key.
 */
using UnityEngine;
using System.Collections.Generic;

public class KwarTbl
{
    static Dictionary<ushort, CKwarData> m_mapData = new Dictionary<ushort, CKwarData>();
    static Dictionary<string, CKwarData> m_mapData_Str = new Dictionary<string, CKwarData>();

    public static Dictionary<string, CKwarData> Data { get { return m_mapData_Str; } }

    public static void Load( string strFile)
    {
        CSVParser cParser = new CSVParser();
        if (cParser.LoadFile(strFile) == false)
        {
            CpDebug.Log( "파일 읽기 실패임" + strFile );
            return;
        }
        // Skips the header line; every later line becomes one record whose columns are read in a
        // fixed order.
        cParser.ReadLine();
        while (cParser.ReadLine() == true)
        {
            //1.Idx
            CKwarData tNode = new CKwarData();
            tNode.nIdx = (ushort)cParser.GetInt();

            //2.Name
            tNode.AreaCode = cParser.GetString();

            //3.¿øÁ¤´ë Á¾·ù
            tNode.nDailyCode = cParser.GetInt();

            //4.½ÃÀÛ½Ã°£
            tNode.nStart_Hour = cParser.GetInt();
            tNode.nStart_Minute = cParser.GetInt();

            //5.Á¾·á½Ã°£
            tNode.nEnd_Hour = cParser.GetInt();
            tNode.nEnd_Minute = cParser.GetInt();
            // Add throws on a repeated area code or index. The maps are never cleared, so calling
            // Load twice with the same file throws on the first repeated key.
            m_mapData_Str.Add(tNode.AreaCode, tNode);
            m_mapData.Add(tNode.nIdx, tNode);
        }
        cParser.ReleaseFile();
    }

    public static CKwarData GetData( string Code )
    {
        if( Code == null )
        {
            return null;
        }

        CKwarData tNode;
        if (m_mapData_Str.TryGetValue(Code, out tNode) == false)
        {
            CpDebug.Log( "CKwarData 정보 없음" + Code );
            return null;
        }
        return tNode;
    }

    public static CKwarData GetData( ushort wIdx)
    {
        CKwarData tNode;
        if (m_mapData.TryGetValue(wIdx, out tNode) == false)
        {
            CpDebug.Log( "CKwarData 정보 없음" + wIdx );
            return null;
		}
		return tNode;
	}
}
