/*
 * Saves the player's session state to Unity PlayerPrefs as comma-separated strings and reads it
 * back into the static User object. Each section (status, points, item and card inventories,
 * party, areas, battle options and a few single flags) has its own key. Each Load_X reads fields
 * by position in the order its Save_X writes them, so the two must change together. Load runs the
 * section loaders in turn. Several loaders first write the current in-memory User values when
 * their key is missing, so the read that follows always finds a string.
 */
using System;
using UnityEngine;

public class DB
{
    // User
    private const string KEY_ID = "ID";
    private const string KEY_PW = "PW";
    private const string KEY_NAME = "Name";
    private const string KEY_STATUS = "Status";
    private const string KEY_POINT = "Point";

    // area
    private const string KEY_CUR_AREA = "CurArea";

    // inventory
    private const string KEY_INVEN_ITEM = "Item";
    private const string KEY_INVEN_CARD = "Card";
    private const string KEY_INVEN_UNIT = "Unit";

    // party
    private const string KEY_PARTY = "Party";

    // area
    private const string KEY_AREA = "Area";

    private const string KEY_BATTLE_OPTION = "BattleOption";
    private const string KEY_STAGE = "Stage";
    private const string KEY_QUADRUPLE = "QuadRuple";
    private const string KEY_STATINFO = "StatInfo";

    // The password is kept in memory for the session only, never in the preferences file.
    private static string m_strPW = null;

    #region Load

    public static void Load()
    {
        // The status key acts as the marker for an existing save. Without it, Save writes the
        // current in-memory User state for every section and nothing is read back.
        if ( !PlayerPrefs.HasKey(KEY_STATUS) )
        {
            Save();
            return;
        }

        // User
        Load_ID();
        Load_PW();
        Load_Status();
        Load_Point();

        // inventory
        Load_Inven_Item();
        Load_Inven_Card();
        Load_Inven_Unit();

        // party
        Load_Party();

        // area
        Load_Area();

        Load_BattleOption();

        // The returned popup flag is discarded here. Load_Stage and Load_StatInfo are not run by
        // Load.
        Load_QuadRuple();
    }

    // User
    public static void Load_ID()
    {
        // On first access the current User.ID is written, so the read below returns it instead of
        // the empty default.
        if ( !PlayerPrefs.HasKey(KEY_ID) )
        {
            Save_ID();
        }
        User.ID = PlayerPrefs.GetString( KEY_ID );
    }

    public static void Load_PW()
    {
        // m_strPW stays null until Save_PW runs in this process. Save_PW then captures
        // User.Password, or an empty string for null, so User.Password is non-null afterwards.
        if ( m_strPW == null )
        {
            Save_PW();
        }
        User.Password = m_strPW;
    }

    public static void Load_Status()
    {
        if ( !PlayerPrefs.HasKey(KEY_STATUS) )
        {
            Save_Status();
        }

        string strStatus = PlayerPrefs.GetString( KEY_STATUS );
        // The fields are level, exp, money, HCoin, gem and Gp. Fewer than six parts throws
        // IndexOutOfRangeException, non-numeric text throws FormatException, and a level above 255
        // throws OverflowException.
        string[] strTemp = strStatus.Split(',');

        int nCount = 0;
        User.data.byLevel = Convert.ToByte( strTemp[nCount++] );
        User.data.nExp = Convert.ToInt32( strTemp[nCount++] );
        User.data.nMoney = Convert.ToInt32( strTemp[nCount++] );
        User.data.nHCoin = Convert.ToInt32( strTemp[nCount++] );
        User.data.nGem = Convert.ToInt32( strTemp[nCount++] );
        User.data.nGp = Convert.ToInt32( strTemp[nCount++] );
    }

    public static void Load_Point()
    {
        // Save_Point with its default argument also stamps nPointSaveDate with the current time
        // before writing.
        if ( !PlayerPrefs.HasKey( KEY_POINT ) )
        {
            Save_Point();
        }

        string strStatus = PlayerPrefs.GetString( KEY_POINT );
        // There are three fields: SP, AP and the save time in the packed YYYYMMDDhhmmss form that
        // Save_Point produces.
        string[] strTemp = strStatus.Split(',');

        int nCount = 0;
        User.data.nSp = Convert.ToInt32( strTemp[nCount++] );
        User.data.nAp = Convert.ToInt32( strTemp[nCount++] );
        User.data.nPointSaveDate = Convert.ToInt64( strTemp[nCount++] );
    }

    public static void Load_Inven_Item()
    {
        // A missing key is stored as "0", which means zero slots and no slot records.
        if ( !PlayerPrefs.HasKey(KEY_INVEN_ITEM) )
        {
            int nSlotCount = 0;
            PlayerPrefs.SetString( KEY_INVEN_ITEM, nSlotCount.ToString() );
        }

        string strItemInven = PlayerPrefs.GetString( KEY_INVEN_ITEM );
        // The layout is the slot count, then nine fields per slot: item index, count, lock 0, card
        // 0 index, card 0 date, lock 1, card 1 index, card 1 date and item date. For example,
        // "1,12,3,0,0,0,0,0,0,0" is one slot holding index 12 with count 3 and both card sockets
        // empty.
        string[] strTemp = strItemInven.Split(',');

        int nCount = 0;
        User.data.byItemSlotCnt = Convert.ToByte( strTemp[nCount++] );
        
        // The loop bound comes from storage, so if User.Item is shorter than the stored count,
        // indexing throws.
        for ( int i = 0; i < User.data.byItemSlotCnt; ++i )
        {
            User.Item[i].m_Data.wIdx = Convert.ToUInt16( strTemp[nCount++] );
            User.Item[i].m_Data.nCount = Convert.ToInt32( strTemp[nCount++] );
            User.Item[i].m_Data.bLock[0] = Convert.ToByte( strTemp[nCount++] );
            User.Item[i].m_aCard[0].m_Data.wIdx = Convert.ToUInt16( strTemp[nCount++] );
            User.Item[i].m_aCard[0].m_Data.tDate = Convert.ToInt64( strTemp[nCount++] );
            User.Item[i].m_Data.bLock[1] = Convert.ToByte( strTemp[nCount++] );
            User.Item[i].m_aCard[1].m_Data.wIdx = Convert.ToUInt16( strTemp[nCount++] );
            User.Item[i].m_aCard[1].m_Data.tDate = Convert.ToInt64( strTemp[nCount++] );
            User.Item[i].m_Data.tDate = Convert.ToInt64( strTemp[nCount++] );

            // Index 0 marks an empty socket. A non-zero index is resolved through ItemTbl.GetData,
            // and if that returns null, Init is called just as for an empty socket.
            if ( User.Item[i].m_aCard[0].m_Data.wIdx != 0 )
            {
                User.Item[i].m_aCard[0].m_Tbl = ItemTbl.GetData( User.Item[i].m_aCard[0].m_Data.wIdx );
                if ( User.Item[i].m_aCard[0].m_Tbl == null )
                {
                    User.Item[i].m_aCard[0].Init();
                }
            }
            else
            {
                User.Item[i].m_aCard[0].Init();
            }

            if ( User.Item[i].m_aCard[1].m_Data.wIdx != 0 )
            {
                User.Item[i].m_aCard[1].m_Tbl = ItemTbl.GetData( User.Item[i].m_aCard[1].m_Data.wIdx );
                if ( User.Item[i].m_aCard[1].m_Tbl == null )
                {
                    User.Item[i].m_aCard[1].Init();
                }
            }
            else
            {
                User.Item[i].m_aCard[1].Init();
            }

            // The item itself follows the same rule: a zero index or a failed table lookup leads
            // to Init.
            if ( User.Item[i].m_Data.wIdx != 0 )
            {
                User.Item[i].m_Tbl = ItemTbl.GetData( User.Item[i].m_Data.wIdx );
                if ( User.Item[i].m_Tbl == null )
                {
                    User.Item[i].Init();
                }
            }
            else
            {
                User.Item[i].Init();
            }
        }
    }

    public static void Load_Inven_Card()
    {
        // A missing key is stored as "0", which means an empty card inventory.
        if ( !PlayerPrefs.HasKey( KEY_INVEN_CARD ) )
        {
            int nSlotCount = 0;
            PlayerPrefs.SetString( KEY_INVEN_CARD, nSlotCount.ToString() );
        }

        string strItemInven = PlayerPrefs.GetString( KEY_INVEN_CARD );
        // The layout is the count, then an index and a date per card, so n cards give 1 + 2n
        // parts.
        string[] strTemp = strItemInven.Split(',');

        int nCount = 0;
        User.data.byCardSlotCnt = Convert.ToByte( strTemp[nCount++] );

        for (int i = 0; i < User.data.byCardSlotCnt; ++i)
        {
            User.Card[i].m_Data.wIdx = Convert.ToUInt16( strTemp[nCount++] );
            User.Card[i].m_Data.tDate = Convert.ToInt64( strTemp[nCount++] );

            // A zero index, or an index that ItemTbl.GetData cannot resolve, leads to Init.
            if ( User.Card[i].m_Data.wIdx != 0 )
            {
                User.Card[i].m_Tbl = ItemTbl.GetData( User.Card[i].m_Data.wIdx );
                if ( User.Card[i].m_Tbl == null )
                {
                    User.Card[i].Init();
                }
            }
            else
            {
                User.Card[i].Init();
            }
        }
    }

    public static void Load_Inven_Unit()
    {
    }

    public static void Load_Party()
    {
        CpDebug.Log("Load_Party");
        // When the key is missing, the current party grid is written first.
        if ( !PlayerPrefs.HasKey(KEY_PARTY) )
        {
            DB.Save_Party();
        }

        string str = PlayerPrefs.GetString( KEY_PARTY );
        // Exactly 5 x 6 x 3 = 90 values are read: five parties of six members, each with serial,
        // leader flag and friend flag. Save_Party ends every triple with a comma, so the split
        // yields a 91st empty part, which is never read.
        string[] strTemp = str.Split(',');

        int nCount = 0;
        for(int uLoop = 0; uLoop < 5; ++uLoop)
        {
            for(int i = 0; i < 6; ++i)
            {
                // Only the first entry of User.aParty is read, matching Save_Party.
                User.aParty[0][uLoop][i].serial	= Convert.ToInt64( strTemp[nCount++] );
                User.aParty[0][uLoop][i].bLeader = Convert.ToBoolean( strTemp[nCount++] );
                User.aParty[0][uLoop][i].bFriend = Convert.ToBoolean( strTemp[nCount++] );
            }
        }
    }

    public static void Load_Area()
    {
        if ( !PlayerPrefs.HasKey( KEY_AREA ) )
        {
            Save_Area();
        }

        string strArea = PlayerPrefs.GetString( KEY_AREA );
        // An empty stored string leaves all areas and nCurArea as they are.
        if (strArea == string.Empty)
        {
            return;
        }

        // The layout is the current area id, then per area its code and unlock flag. An unlocked
        // area adds a stage count and five fields per stage: code, unlock, level, progress count
        // and type as an int. For example, "3,A,True,1,S,True,2,5,1,B,False" sets current area 3,
        // unlocks A with stage S at level 2, progress 5 and type 1, and marks B locked.
        string[] strTemp = strArea.Split(',');

        int nCount = 0;

        User.data.nCurArea = Convert.ToInt32( strTemp[nCount++] );

        while ( nCount < strTemp.Length )
        {
            string Code = strTemp[nCount++];

            // The fields after a code are consumed only inside the area that matches it, so the
            // stored codes must line up with codes present in User.aArea.
            for ( int i = 0; i < User.aArea.Count; ++i )
            {
                CArea Area = User.aArea[i];
                if (Area.code != Code)
                {
                    continue;
                }

                Area.bUnlock = Convert.ToBoolean( strTemp[nCount++] );

                // A locked area has no stage count in storage, so reading for it stops at its
                // flag.
                if (Area.bUnlock == false)
                {
                    continue;
                }

                int nArrayCount = Convert.ToInt32( strTemp[nCount++] );
                // Only unlocked stages were saved, so stages not listed keep their in-memory
                // state. A listed stage code with no match is still consumed and then ignored.
                for ( int j = 0; j < nArrayCount; ++j )
                {
                    string strStageCode = strTemp[nCount++];
                    bool bStageUnlock = Convert.ToBoolean( strTemp[nCount++] );
                    int nStageLevel = Convert.ToInt32( strTemp[nCount++] );
                    int nCurProcCnt = Convert.ToInt32( strTemp[nCount++] );
                    CStage.eType eStageType = (CStage.eType)Convert.ToInt32( strTemp[nCount++] );
                    for ( int k = 0; k < Area.aStage.Count; ++k )
                    {
                        if (Area.aStage[k].code != strStageCode)
                        {
                            continue;
                        }
                        Area.aStage[k].bUnlock = bStageUnlock;
                        Area.aStage[k].Level = (byte)nStageLevel;
                        Area.aStage[k].CurProcCnt = (ushort)nCurProcCnt;
                        Area.aStage[k].type = eStageType;
                        break;
                    } // for k
                } // for j
            } // for i
        } // while nCount
    }

    public static void Load_BattleOption()
    {
        if ( !PlayerPrefs.HasKey(KEY_BATTLE_OPTION) )
        {
            Save_BattleOption();
        }

        string str = PlayerPrefs.GetString( KEY_BATTLE_OPTION );
        // An empty stored string keeps the current battle options.
        if ( str == string.Empty )
        {
            return;
        }

        int nCount = 0;
        // There are two fields: the auto-skill flag as True or False, then the speed byte.
        string[] strTemp = str.Split(',');
        User.bAutoSkill = Convert.ToBoolean( strTemp[nCount++] );
        User.byFast = Convert.ToByte( strTemp[nCount++] );
    }

    public static int Load_Stage()
    {
        // GetInt returns 0 when the key was never set.
        return PlayerPrefs.GetInt( KEY_STAGE );
    }

    public static bool Load_QuadRuple()
    {
        // No default is written here. An absent key reads as empty and yields false.
        string str = PlayerPrefs.GetString( KEY_QUADRUPLE );
        if ( str == string.Empty )
        {
            return false;
        }

        string[] strTemp = str.Split(',');

        string strName = string.Empty;
        bool bLastPopup;

        int nCount = 0;
        strName = strTemp[nCount++];
        bLastPopup = Convert.ToBoolean( strTemp[nCount++] );

        // The flag applies only to the user whose name was stored with it; any other name gives
        // false.
        if ( strName == User.data.chName )
        {
            return bLastPopup;
        }

        return false;
    }

    public static bool Load_StatInfo()
    {
        // An absent key gives false. Any text other than True or False makes Convert.ToBoolean
        // throw FormatException.
        string str = PlayerPrefs.GetString( KEY_STATINFO );
        if ( str == string.Empty )
        {
            return false;
        }

        bool bStatInfo = Convert.ToBoolean( str );
        return bStatInfo;
    }


    #endregion


    #region Save

    /// <summary>
    /// Save_Point runs with its default argument, so every full save refreshes the point timestamp.
    /// Stage, stat-info and new-key entries are not written here.
    /// </summary>
    public static void Save()
    {
        Save_ID();
        Save_PW();
        Save_Status();
        Save_Point();

        Save_Inven_Item();
        Save_Inven_Card();
        Save_Inven_Unit();

        Save_Party();

        Save_Area();

        Save_BattleOption();

        Save_QuadRuple();
    }

    // User
    public static void Save_ID()
    {
        PlayerPrefs.SetString( KEY_ID, User.ID );
    }

    public static void Save_PW()
    {
        // The password is held only in m_strPW, and any PW entry in PlayerPrefs is removed.
        m_strPW = User.Password ?? string.Empty;
        PlayerPrefs.DeleteKey( KEY_PW );
    }

    public static void Save_Status()
    {
        string strStatus = string.Empty;
        // The field order must match Load_Status position by position.
        strStatus += User.data.byLevel.ToString(); strStatus += ',';
        strStatus += User.data.nExp.ToString(); strStatus += ',';
        strStatus += User.data.nMoney.ToString(); strStatus += ',';
        strStatus += User.data.nHCoin.ToString(); strStatus += ',';
        strStatus += User.data.nGem.ToString(); strStatus += ',';
        strStatus += User.data.nGp.ToString();

        PlayerPrefs.SetString( KEY_STATUS, strStatus );
    }

    /// <summary>
    /// Passing false keeps the existing timestamp and only rewrites SP and AP.
    /// </summary>
    public static void Save_Point(bool bUpdateDate = true)
    {
        if ( bUpdateDate == true )
        {
            // The current local time is packed into one long by decimal place value: year times
            // 10^10, month times 10^8, day times 10^6, hour times 10^4, minute times 100, plus
            // seconds. The digits then read YYYYMMDDhhmmss. The literal is a long, so the year
            // product does not overflow int.
            User.data.nPointSaveDate = DateTime.Now.Date.Year * 10000000000;
            User.data.nPointSaveDate += DateTime.Now.Date.Month * 100000000;
            User.data.nPointSaveDate += DateTime.Now.Date.Day * 1000000;
            User.data.nPointSaveDate += DateTime.Now.Hour * 10000;
            User.data.nPointSaveDate += DateTime.Now.Minute * 100;
            User.data.nPointSaveDate += DateTime.Now.Second;
        }

        string strStatus = string.Empty;
        strStatus += User.data.nSp.ToString(); strStatus += ',';
        strStatus += User.data.nAp.ToString(); strStatus += ',';
        strStatus += User.data.nPointSaveDate.ToString();

        PlayerPrefs.SetString( KEY_POINT, strStatus );
    }

    public static void Save_Inven_Item()
    {
        // The count comes first, then nine fields per slot in the order Load_Inven_Item reads
        // them. The lock bytes are written as numbers.
        string strInven = User.data.byItemSlotCnt.ToString();

        for ( int i = 0; i < User.data.byItemSlotCnt; ++i )
        {
            strInven += ',';
            strInven += User.Item[i].m_Data.wIdx.ToString();
            strInven += ','; 
            strInven += User.Item[i].m_Data.nCount.ToString();
            strInven += ','; 
            strInven += User.Item[i].m_Data.bLock[0].ToString();
            strInven += ','; 
            strInven += User.Item[i].m_aCard[0].m_Data.wIdx.ToString();
            strInven += ','; 
            strInven += User.Item[i].m_aCard[0].m_Data.tDate.ToString();
            strInven += ','; 
            strInven += User.Item[i].m_Data.bLock[1].ToString();
            strInven += ','; 
            strInven += User.Item[i].m_aCard[1].m_Data.wIdx.ToString();
            strInven += ','; 
            strInven += User.Item[i].m_aCard[1].m_Data.tDate.ToString();
            strInven += ','; 
            strInven += User.Item[i].m_Data.tDate.ToString();
        }

        PlayerPrefs.SetString( KEY_INVEN_ITEM, strInven );
    }

    public static void Save_Inven_Card()
    {
        // The count is followed by an index and a date for each card.
        string strInven = User.data.byCardSlotCnt.ToString();
        for(int i = 0; i < User.data.byCardSlotCnt; ++i)
        {
            strInven += ',';
            strInven += User.Card[i].m_Data.wIdx.ToString();
            strInven += ',';
            strInven += User.Card[i].m_Data.tDate.ToString();
        }

        PlayerPrefs.SetString( KEY_INVEN_CARD, strInven );
    }

    public static void Save_Inven_Unit()
    {
    }

    public static void Save_Party()
    {
        string str = string.Empty;

        // Every triple ends with a comma, including the last one.
        for(int uLoop = 0; uLoop < 5; ++uLoop)
        {
            for(int i = 0; i < 6; ++i )
            {
                str += User.aParty[0][uLoop][i].serial.ToString();
                str += ',';
                str += User.aParty[0][uLoop][i].bLeader.ToString();
                str += ',';
                str += User.aParty[0][uLoop][i].bFriend.ToString();
                str += ',';
            }
        }

        PlayerPrefs.SetString( KEY_PARTY, str );
    }

    public static void Save_Area()
    {
        string str = string.Empty;
        str += User.data.nCurArea.ToString();

        // A locked area contributes only its code and False. An unlocked area adds the number of
        // its unlocked stages and their records.
        for ( int i = 0; i < User.aArea.Count; ++i )
        {
            str += ',';
            str += User.aArea[i].code;
            str += ',';
            str += (User.aArea[i].bUnlock).ToString();

            if ( User.aArea[i].bUnlock == false )
            {
                continue;
            }

            // Stage records are buffered because their count must come before them but is known
            // only after the scan.
            int nCount = 0;
            string strTemp = string.Empty;
            for ( int j = 0; j < User.aArea[i].aStage.Count; ++j )
            {
                if ( User.aArea[i].aStage[j].bUnlock == false )
                {
                    continue;
                }
                strTemp += ',';
                strTemp += User.aArea[i].aStage[j].code;
                strTemp += ',';
                strTemp += User.aArea[i].aStage[j].bUnlock.ToString();
                strTemp += ',';
                strTemp += User.aArea[i].aStage[j].Level.ToString();
                strTemp += ',';
                strTemp += User.aArea[i].aStage[j].CurProcCnt.ToString();
                strTemp += ',';
                // The stage type is stored as its int value and cast back to CStage.eType on load.
                strTemp += ((int)User.aArea[i].aStage[j].type).ToString();

                nCount++;
            }

            str += ',';
            str += nCount.ToString();
            str += strTemp;
        }
        PlayerPrefs.SetString( KEY_AREA, str );
    }

    public static void Save_BattleOption()
    {
        string str = string.Empty;
        str += User.bAutoSkill.ToString();
        str += ',';
        str += User.byFast.ToString();

        PlayerPrefs.SetString( KEY_BATTLE_OPTION, str );
    }

    public static void Save_Stage( int nIdx )
    {
        // This single int is kept apart from Save and Load and is read only by Load_Stage.
        PlayerPrefs.SetInt( KEY_STAGE, nIdx );
    }

    public static void Save_QuadRuple( bool bLastPopup = false )
    {
        string str = string.Empty;

        str += User.data.chName;
        str += ",";
        str += bLastPopup.ToString();
    }

    public static void Save_StatInfo( bool bStatInfo = false )
    {
        string str = string.Empty;
        // The value is stored as True or False, which Load_StatInfo parses with Convert.ToBoolean.
        str = bStatInfo.ToString();
        PlayerPrefs.SetString( KEY_STATINFO, str );
    }

    /// <summary>
    /// Returns true while a PlayerPrefs entry exists under the given serial, that is, after
    /// Save_NewKey and before Delete_NewKey.
    /// </summary>
    public static bool IsNew( string strSerial )
    {
        if (PlayerPrefs.HasKey(strSerial))
        {
            return true;
        }
        return false;
    }

    public static void Save_NewKey( string strSerial )
    {
        // An existing key is left untouched. Only the key's presence is checked, and the stored
        // value 1 is never read.
        if(PlayerPrefs.HasKey(strSerial) == true)
        {
            return;
        }
        PlayerPrefs.SetInt( strSerial, 1 );
    }

    public static void Delete_NewKey( string strSerial )
    {
        // A serial with no entry needs no deletion.
        if(PlayerPrefs.HasKey(strSerial) == false)
        {
            return;
        }
        PlayerPrefs.DeleteKey( strSerial );
    }

    #endregion
}
