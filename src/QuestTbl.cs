/*
 * Reads quest definitions from a binary resource into CQuestData records and files each one twice:
 * into a two-dimensional array addressed by slot and level, and into one of four lists chosen by
 * its quest type. GetData reads the array and returns null for out-of-range coordinates or an
 * unfilled cell. Load must finish before the lists or GetData are used. Its read order has to
 * match the layout of the binary file field for field.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public struct sQuestRewardInfo
{
    public int nType;
    public string Code;
    public int nCnt;

    public void Init()
    {
        nType = -1;
        Code = string.Empty;
        nCnt = -1;
    }
}

public struct sQuestInfo
{
    public string name;
    public string line;
    public string image;
    public int nPos;

    public void Init()
    {
        name = string.Empty;
        line = string.Empty;
        image = string.Empty;
        nPos = -1;
    }
}

/// <summary>
/// Quest row with per-language text arrays sized to eLanguage.CNT. It holds three rewards and five
/// dialogue lines for each of start, finish and lobby.
/// </summary>
public class CQuestData
{
    public int nIdx;
    public string Code;
    public string[] Name = new string[(int)eLanguage.CNT];

    public eQuestType eType;
    public int nType_Slot;
    public int nType_lv;

    public int nReplay;
    public eQuestGoal ePurpose;
    public int nTargetValue;

    public string TargetCode;

    public eQuestNaviType eNaviType;

    public string strClearCode;

    public sQuestRewardInfo[] aReward;

    public string[] Purpose = new string[(int)eLanguage.CNT];
    public string[] aTip = new string[(int)eLanguage.CNT];
    public string Substance; // ¼¼Å×½º ¹ßÇò ÆÄÀÏ ÀÌ¸§

    public int nStartPortrait; //  0.¾ç½Ä.¾Û½Ä ³ªµÅ¾î
    public sQuestInfo[] aStart;
    public sQuestInfo[] aFinish;
    public sQuestInfo[] aLobby;

    public string EventTitle;
    public string EventDesc;

    /// <summary>
    /// Allocates the fixed-size arrays and fills every array element with an empty string or -1, so
    /// a record built but never loaded has no null entries in its arrays.
    /// </summary>
    public CQuestData()
    {
        aReward = new sQuestRewardInfo[3];
        aStart = new sQuestInfo[5];
        aFinish = new sQuestInfo[5];
        aLobby = new sQuestInfo[5];

        for (int i = 0; i < 3; i++ )
        {
            aReward[i].Init();
        }

        for (int i = 0; i < 5; i++)
        {
            aStart[i].Init();
        }
        
        for (int i = 0; i < 5; i++)
        {
            aFinish[i].Init();
        }

        for (int i = 0; i < 5; i++)
        {
            aLobby[i].Init();
        }

        nIdx = -1;
        Code = string.Empty;
        for (int Lang = 0; Lang < (int)eLanguage.CNT; Lang++)
            Name[Lang] = string.Empty;

        eType = eQuestType.CNT;
        nType_Slot = -1;
        nType_lv = -1;

        nReplay = -1;
        ePurpose = eQuestGoal.CNT;
        nTargetValue = -1;

        for (int Lang = 0; Lang < (int)eLanguage.CNT; Lang++)
            Purpose[Lang] = string.Empty;

        for (int Lang = 0; Lang < (int)eLanguage.CNT; Lang++)
            aTip[Lang] = string.Empty;

        Substance = string.Empty;
        nStartPortrait = -1;

        EventTitle = string.Empty;
        EventDesc = string.Empty;

    }
};

public class QuestTbl
{
    /// <summary>
    /// The first dimension is sized by the value of eQuestType.MissionClear_1 and the second by
    /// 200. Load indexes it with nType_Slot and nType_lv, so a row whose slot reaches that value or
    /// whose level reaches 200 throws IndexOutOfRangeException.
    /// </summary>
    static CQuestData[,] m_aData = new CQuestData[(int)eQuestType.MissionClear_1, 200];

    /// <summary>
    /// Filled by Load in file order, one list per quest type; a row whose eType matches none of the
    /// four lands only in m_aData.
    /// </summary>
    public static List<CQuestData> m_aMission0 = new List<CQuestData>();
    public static List<CQuestData> m_aMissionClear_0 = new List<CQuestData>();
    public static List<CQuestData> m_aMission1 = new List<CQuestData>();
    public static List<CQuestData> m_aMissionClear_1 = new List<CQuestData>(); 
	
    public static void Load()
    {
        string binPath = "_bin_QuestData";
        MemoryStream ms;
        BinaryReader br;
        bool bLoadBin = DataTblMgr.LoadBinary(binPath, out ms, out br);
        // Reading continues while bytes remain; a file that ends in the middle of a record makes
        // the BinaryReader throw EndOfStreamException.
        while (ms.Position < ms.Length)
        {
            CQuestData tNode = new CQuestData();
            tNode.nIdx = br.ReadInt32();
            tNode.Code = br.ReadString();
            // The number of language strings read per field follows eLanguage.CNT, so adding a
            // language requires regenerating the binary file.
            for (int Lang = 0; Lang < (int)eLanguage.CNT; Lang++)
                tNode.Name[Lang] = br.ReadString();

            tNode.eType = (eQuestType)br.ReadInt32();
            tNode.nType_Slot = br.ReadInt32();
            tNode.nType_lv = br.ReadInt32();

            tNode.nReplay = br.ReadInt32();
            tNode.ePurpose = (eQuestGoal)br.ReadInt32();
            tNode.nTargetValue = br.ReadInt32();

            tNode.TargetCode = br.ReadString();

            tNode.eNaviType = (eQuestNaviType)br.ReadInt32();

            tNode.strClearCode = br.ReadString();

            // Exactly three rewards here, and later three blocks of five dialogue entries, are
            // read, matching the arrays the constructor allocated.
            for (int i = 0; i < 3; i++)
            {
                tNode.aReward[i].nType = br.ReadInt32();
                tNode.aReward[i].Code = br.ReadString();
                tNode.aReward[i].nCnt = br.ReadInt32();
            }
            for (int Lang = 0; Lang < (int)eLanguage.CNT; Lang++)
                tNode.Purpose[Lang] = br.ReadString();

            for (int Lang = 0; Lang < (int)eLanguage.CNT; Lang++)
                tNode.aTip[Lang] = br.ReadString();

            tNode.Substance = br.ReadString();
            tNode.nStartPortrait = br.ReadInt32();

            for (int i = 0; i < 5; i++)
            {
                tNode.aStart[i].name = br.ReadString();
                tNode.aStart[i].line = br.ReadString();
                tNode.aStart[i].image = br.ReadString();
                tNode.aStart[i].nPos = br.ReadInt32();
            }

            for (int i = 0; i < 5; i++)
            {
                tNode.aFinish[i].name = br.ReadString();
                tNode.aFinish[i].line = br.ReadString();
                tNode.aFinish[i].image = br.ReadString();
                tNode.aFinish[i].nPos = br.ReadInt32();
            }

            for (int i = 0; i < 5; i++)
            {
                tNode.aLobby[i].name = br.ReadString();
                tNode.aLobby[i].line = br.ReadString();
                tNode.aLobby[i].image = br.ReadString();
                tNode.aLobby[i].nPos = br.ReadInt32();
            }
            tNode.EventTitle = br.ReadString();
            tNode.EventDesc = br.ReadString();

            // Placement uses the slot and level fields, not eType, so the array position and the
            // list chosen below are independent. A later row with the same slot and level replaces
            // the earlier one without error.
            m_aData[tNode.nType_Slot, tNode.nType_lv] = tNode;

            if (tNode.eType == eQuestType.Mission_0)
                m_aMission0.Add(tNode);

            if (tNode.eType == eQuestType.MissionClear_0)
                m_aMissionClear_0.Add(tNode);

            if (tNode.eType == eQuestType.Mission_1)
                m_aMission1.Add(tNode);

            if (tNode.eType == eQuestType.MissionClear_1)
                m_aMissionClear_1.Add(tNode);
        }
    }
		
    /// <summary>
    /// Returns the cell for a slot and step. For example, GetData(1, 3) yields m_aData[1,3], which
    /// is null unless a loaded row had slot 1 and level 3. A slot at or above MissionClear_1's
    /// value, or a step of 200 or more, returns null.
    /// </summary>
    public static CQuestData GetData(byte byType_Slot , byte byStep)
	{
        if (byType_Slot < 0 || byType_Slot >= (int)eQuestType.MissionClear_1)
            return null;

		if ( byStep < 0 || byStep >= 200 )
			return null;

        return m_aData[byType_Slot,byStep];
	}


}
