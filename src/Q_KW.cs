/*
 * Loads quest text keyed by code from a binary resource, one string per language. Get returns the
 * string for the language currently held in Main.m_eLanguage.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class Q_KW
{
    /// <summary>
    /// Shared holder for the fallback text; Get writes "NONE" into its first slot and returns that
    /// string for a null or unknown key.
    /// </summary>
    static CKW m_Text = new CKW();
    static Dictionary<string, CKW> m_mapData = new Dictionary<string, CKW>();

    public static void Load()
    {
        string binPath = "_bin_QuestStrData";
        MemoryStream ms;
        BinaryReader br;
        bool bLoadBin = DataTblMgr.LoadBinary(binPath, out ms, out br);
        while (ms.Position < ms.Length)
        {
            //1.Code
            CKW tNode = new CKW();
            tNode.code = br.ReadString();

            //2.Text
            for (int Lang = 0; Lang < (int)eLanguage.CNT; Lang++)
                tNode.aText[Lang] = br.ReadString();

            m_mapData.Add(tNode.code, tNode);
        }
    }

    public static string Get(string KeyWord)
    {
        if (KeyWord == null)
        {
            m_Text.aText[0] = "NONE";
            return m_Text.aText[0];
        }

        CKW tNode;
        if (m_mapData.TryGetValue(KeyWord, out tNode) == false)
        {
            m_Text.aText[0] = "NONE";
            return m_Text.aText[0];
        }
        return tNode.aText[(int)Main.m_eLanguage];
    }
}
