/*
 * Reads refreshable store lists from a binary resource, each with an index, code, type and twenty
 * item codes. Every record is stored under both its index and its code. The two GetData overloads
 * return null when the key is absent.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class CRefreshStoreData
{
    public ushort wIdx;
    public string code;
    public eRefreshStore eType;
    public string[] strCode = new string[20];
}


public class RefreshStoreTbl
{
    static Dictionary<ushort, CRefreshStoreData> m_mapData = new Dictionary<ushort, CRefreshStoreData>();
    static Dictionary<string, CRefreshStoreData> m_mapDataStr = new Dictionary<string, CRefreshStoreData>();

    public static void Load()
    {
        string binPath = "_bin_RefreshStoreData";
        MemoryStream ms;
        BinaryReader br;
        bool bLoadBin = DataTblMgr.LoadBinary(binPath, out ms, out br);
        while (ms.Position < ms.Length)
        {
            //1.Idx
            ushort _sIdx = (ushort)br.ReadInt16();
            CRefreshStoreData tNode = new CRefreshStoreData();
            tNode.wIdx = _sIdx;

            //2.Node
            string _code = br.ReadString();
            tNode.code = _code;

            //3.Name
            eRefreshStore _eType = (eRefreshStore)br.ReadInt32();
            tNode.eType = _eType;
            for (int i = 0; i < 20; i++)
            {
                string _scCode = br.ReadString();
                tNode.strCode[i] = _scCode;
            }
            // Add throws on a repeated index or code.
            m_mapData.Add(_sIdx, tNode);
            m_mapDataStr.Add(_code, tNode);
        }
    }

    public static CRefreshStoreData GetData( ushort wIdx )
    {
        CRefreshStoreData tNode;
        if (m_mapData.TryGetValue(wIdx, out tNode) == false)
        {
            return null;
        }
        return tNode;
    }

    /// <summary>
    /// The code must not be null, since Dictionary.TryGetValue throws ArgumentNullException for a
    /// null key.
    /// </summary>
    public static CRefreshStoreData GetData( string code )
    {
        CRefreshStoreData tNode;
        if (m_mapDataStr.TryGetValue(code, out tNode) == false)
        {
            return null;
        }
        return tNode;
    }
		
}
