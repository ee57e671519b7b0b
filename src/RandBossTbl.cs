/*
 * Builds CStageData records from a CSV file and indexes each by its ushort index and by its code,
 * exposing the code map through Data. Each row is read column by column in a fixed order: names in
 * five languages, stage and boss types, costs, eight event rates, rewards, level caps, four mob
 * groups and icon codes. Both GetData overloads return null on a miss without logging.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandBossTbl
{
    static Dictionary<ushort, CStageData> m_mapData = new Dictionary<ushort, CStageData>();
    static Dictionary<string, CStageData> m_mapData_Str = new Dictionary<string, CStageData>();

    public static Dictionary<string, CStageData> Data { get { return m_mapData_Str; } }

    public static void Load(string strFile)
    {
        CSVParser cParser = new CSVParser();
        if (cParser.LoadFile(strFile) == false)
        {
            CpDebug.Log( "파일 읽기 실패임" + strFile );
            return;
        }
        // Skips the header line before the row loop.
        cParser.ReadLine();
        while (cParser.ReadLine() == true)
        {
            CStageData tNode = new CStageData();

            //1.Idx
            tNode.wIdx = (ushort)cParser.GetInt();

            //2.Code
            tNode.Code = cParser.GetString();

            //3.Name
            tNode.Name[(int)eLanguage.KR] = cParser.GetString();
            tNode.Name[(int)eLanguage.EN] = cParser.GetString();
            tNode.Name[(int)eLanguage.JP] = cParser.GetString();
            tNode.Name[(int)eLanguage.CH] = cParser.GetString();
            tNode.Name[(int)eLanguage.TW] = cParser.GetString();

            //4.ÇÊ¿äÁ¶°Ç
            tNode.strReqStage = cParser.GetString();

            //5.½ºÅ×ÀÌÁöÁ¾·ù
             tNode.StageType = (eStageType)cParser.GetInt();
            tNode.bossType = (eBossType)cParser.GetInt();

            tNode.areaBuffCode = cParser.GetString();

            //7.¼Ò¸ðÀç·á,¼Ò¸ðÀç·á°³¼ö
            tNode.nCostType = cParser.GetInt();
            tNode.nCostSP = cParser.GetInt();

            //7.¼Ò¸ðÀç·á,¼Ò¸ðÀç·á°³¼ö
            tNode.nStepCnt = cParser.GetInt();

            //21.¼Ó¼º
            tNode.attribute = (eAttribute)cParser.GetInt();

            //5.½ºÅ×ÀÌÁö¼³¸í
            tNode.aEventRate[0] = cParser.GetInt();
            tNode.aEventRate[1] = cParser.GetInt();
            tNode.aEventRate[2] = cParser.GetInt();
            tNode.aEventRate[3] = cParser.GetInt();
            tNode.aEventRate[4] = cParser.GetInt();
            tNode.aEventRate[5] = cParser.GetInt();
            tNode.aEventRate[6] = cParser.GetInt();
            tNode.aEventRate[7] = cParser.GetInt();

            int sum = 0;
            for (int i = 0; i < (int)eStageTblEvent.CNT; i++)
            {
                sum += tNode.aEventRate[i];
            }

            //20.È¸ÀÇ½Ç ¸¶³ª ¼Ò¸ð·®
            tNode.nRewardSp = cParser.GetInt();
            tNode.nRewardAp = cParser.GetInt();

            //28.¾Æ·¹³ª°¡¸¹ÀÌÁÖ´Â ³ë»óÆ÷ÀÎÆ®
            tNode.nRewardMoney = cParser.GetInt();

            //29.±ÝÅº¹æÀÇ ÀüÅõ·Â
            tNode.nPower = cParser.GetInt();

            //30.¸øÀâÀ¸¸é ÁÖ´Â °æÇèÄ¡
            tNode.nDungeonExp = cParser.GetInt();

            //28.¾Æ·¹³ª°¡¸¹ÀÌÁÖ´Â ³ë»óÆ÷ÀÎÆ®
            tNode.nMaxlv_Kind = cParser.GetInt();
            tNode.Maxlv_Code = cParser.GetString();
            tNode.nMaxlv_Count = cParser.GetInt();

            //23,»óÇÑ
            tNode.nLimitLv = cParser.GetInt();

            // Each of the four mob groups reads base level, boss code, MOB_GEN_POS_CNT mob codes
            // and one ignored column, then its exp. Only the first group also carries six
            // reward/rate pairs, the level adjustment and the fail reward between those, so group
            // 0 spans more columns than groups 1 to 3.
            for (int j = 0; j < 4; j++)
            {
                tNode.aMobInfo[j].nBaseLv = cParser.GetInt();
                tNode.aMobInfo[j].nBossCode = cParser.GetInt();

                for (int i = 0; i < StageTbl.MOB_GEN_POS_CNT; i++)	//9.¸ðÀÏ¼öÀÖ´Â ÃÖ»ó´Ü¿¡ ³ª¿Ã¸ó½ºÅÍÄÚµå ¶Ç´Â´Ù¼öÀÇ¸ó½ºÅÍÄÚµå
                {
                    tNode.aMobInfo[j].aMobCode[i] = cParser.GetString();
                }
                // Reads and discards one column so the following reads line up with the file.
                cParser.GetString();

                // Reward columns appear only inside the first mob group; reading them at any other
                // j would shift every later column.
                if (j == 0)
                {
                    for (int i = 0; i < 6; i++)	//10.Á¤·®Á¦ºÀ»ó .Áß°£Çì:12.º¸»óÇÙ
                    {
                        tNode.aReward[i].strReward = cParser.GetString();
                        tNode.aReward[i].nRate = cParser.GetInt();
                    }

                    tNode.nLvAdjust = cParser.GetInt();

                    tNode.strFailReward = cParser.GetString();
                }

                tNode.aMobInfo[j].nExp = cParser.GetInt();
            }

            //3.ÀÌÆåÆ® ¸®¼Ò½º

            tNode.ResCode = cParser.GetString();

            //3.¸ó½ºÅÍÀÇ UI ÀÌ¹ÌÁö
            for (int i = 0; i < 5; i++)
            {
                tNode.aMobIcon[i] = cParser.GetString();	//8.ÇÊ¿äÁ¶°Ç
            }

            //3.¾ÆÀÌÅÛÀÇ UI ÀÌ¹ÌÁö
            for (int i = 0; i < 3; i++)
            {
                tNode.aItemIcon[i] = cParser.GetString();	//8.ÇÊ¿äÁ¶°Ç
            }

            // Add throws on a repeated index or code. Because the index map is filled first, a
            // duplicate code throws after the record is already in the index map.
            m_mapData.Add(tNode.wIdx, tNode);
            m_mapData_Str.Add(tNode.Code, tNode);
        }
        cParser.ReleaseFile();
    }

    public static CStageData GetData( string Code )
    {
        if( Code == null )
        {
            return null;
        }

        CStageData tNode;
        // The result of TryGetValue is ignored; tNode is null when the code is absent, and that
        // null is returned.
        m_mapData_Str.TryGetValue(Code, out tNode);
		return tNode;
	}

	public static CStageData GetData( ushort wIdx)
	{
        CStageData tNode;
        m_mapData.TryGetValue(wIdx, out tNode);
        return tNode;
    }
}
