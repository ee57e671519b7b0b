/*
 * Builds and manages a single tooltip panel that lists where an item can be obtained, with up to
 * three rows. Show(true) loads the panel from an asset bundle and places it under the normal UI
 * root. It then sets the labels, and UpdateUI fills the static m_listStage with one code per row:
 * a navigation icon name for content types, or the item's area codes for Stage items.
 * Update_StageInfo then draws the rows from that list, and UpdateUI_Book re-lays the panel when
 * the book screen is current. A row click goes to CheckToStage, which either enters a matching
 * unlocked stage or hands the item's navigation type to MoveToStage. Show(false) destroys the
 * panel and clears the list, and most other methods assume m_This is already set.
 */
using UnityEngine;
using System.Collections.Generic;

public class TooltipExplore : MonoBehaviour
{
    /// <summary>
    /// The one live panel; assigned by Show(true), nulled by Show(false), and dereferenced by every
    /// static method that touches widgets.
    /// </summary>
    public static TooltipExplore m_This;

    /// <summary>
    /// Row slots; CNT (3) sizes the row arrays below, so a tooltip can show at most three rows.
    /// </summary>
    public enum eStageNum
    {
        STAGE_0 = 0,
        STAGE_1,
        STAGE_2,
        CNT,
    }

    public UILabel m_ulTitle;
    public UISprite m_usItemType;
    public CpUI_ItemSlot m_cpItemSlot;
    public UILabel m_ulItemName;
    public UILabel m_ulItemGetType;
    public UILabel m_ulDefault;
    public UISprite m_usPanelBG;
    public UISprite m_usStageInfoBG;
    public GameObject m_goCloseBtn;

    /// <summary>
    /// Indexed in step with m_listStage: row i shows the code at m_listStage[i].
    /// </summary>
    public GameObject[] m_goStage = new GameObject[(int)eStageNum.CNT];
    public CpUI_StageInfo[] m_cpStage = new CpUI_StageInfo[(int)eStageNum.CNT];

    /// <summary>
    /// Sprite names used as the single row code for the five content navigation types, passed on to
    /// the row's UpdateUI_ExploreInfo.
    /// </summary>
    public static string NAVI_ENDLESS = "Icon_Navi_DimensionCrack";
    public static string NAVI_WANTED = "Icon_Navi_WantedList";
    public static string NAVI_RAID = "Icon_Navi_Raid";
    public static string NAVI_HERO = "Icon_Navi_HallOfHeroes";
    public static string NAVI_ARENA = "Icon_Navi_BattleArena";

    /// <summary>
    /// Row codes for the current item, rebuilt on each UpdateUI. CheckToStage reads a clicked row's
    /// code back from here, so it must stay in the same order as the rows.
    /// </summary>
    public static List<string> m_listStage = new List<string>();

    /// <summary>
    /// Hiding destroys the panel and clears the list, returning null. Showing with a null item
    /// returns null before anything is loaded, so a current panel is left as is. The order matters:
    /// labels and rows are filled first, and UpdateUI_Book runs last so that its book layout
    /// overrides the default positions.
    /// </summary>
    public static TooltipExplore Show(bool bShow, CItemData data = null)
    {
        if (bShow == false)
        {
            if (m_This != null)
            {
                Destroy(m_This.gameObject);
                m_This = null;
            }
            m_listStage.Clear();
            return null;
        }

        if (data == null)
            return null;

        GameObject pkObj = ResourceMgr.Instantiate("UI", "Tooltip_Explore", eLoadType.AssetBundle);
        m_This = pkObj.GetComponent<TooltipExplore>();

        // If the loaded prefab has no TooltipExplore component, m_This is now null and the method
        // returns null without filling anything.
        if (m_This == null)
        {
            CpDebug.Log("CpUI_ItemUpgrade 없음 Prefabs/UI/Tooltip_Explore");
            return null;
        }

        pkObj.transform.parent = UIMgr.UINormal.transform;
        // Placed at the origin of the normal UI root with z -100 and unit scale; UpdateUI_Book may
        // move it later.
        pkObj.transform.localPosition = new Vector3(0, 0, -100);
        pkObj.transform.localScale = Vector3.one;

        UpdateUI_KW();
        UpdateUI(data);

        // 도감 하기 위한것
        UpdateUI_Book();

        return m_This;
    }

    /// <summary>
    /// nIdx must be a valid index into m_listStage, or the list indexer throws before the null
    /// check runs.
    /// </summary>
    public static void Move_Explore(int nIdx)
    {
        if (m_This == null)
            return;

        if (m_listStage == null || m_listStage[nIdx] == null)
            return;
    }

    /// <summary>
    /// Dereferences m_This without a check, so it is only called once Show has assigned the
    /// instance.
    /// </summary>
    public static void UpdateUI_KW()
    {
        Utility.SetTextWithFont(m_This.m_ulItemGetType, KW.Get("STR_LODING_33_4"));        
    }

    /// <summary>
    /// Refills m_listStage from the item's navigation type and then redraws the rows. For example,
    /// a Raid item gives the list ["Icon_Navi_Raid"] and one row. A Stage item whose strArea holds
    /// four entries, two of them "-1", gives two rows. Any other navigation type leaves the list
    /// empty, so the default message is shown instead.
    /// </summary>
    public static void UpdateUI(CItemData data)
    {
        if (m_This == null)
            return;

        if (data == null)
            return;

        if (m_listStage == null)
            m_listStage = new List<string>();

        m_listStage.Clear();

        switch (data.eNaviType)
        {
            case eQuestNaviType.Endless:
            case eQuestNaviType.Wanted:
            case eQuestNaviType.Raid:
            case eQuestNaviType.HallOfHeroes:
            case eQuestNaviType.BattleArena:
                {
                    string strType = GetNavigationCode(data.eNaviType);

                    // Each of the five cases above maps to a non-empty sprite name, so exactly one
                    // row is added.
                    if (strType != string.Empty && strType != string.Empty)
                        m_listStage.Add(strType);
                }
                break;
            case eQuestNaviType.Stage:
                {
                    // A value of "-1" or an empty slot in strArea marks an unused area. Skipping
                    // them keeps the rows packed; CheckToStage reads a row's code from this list.
                    for (int i = 0; i < data.strArea.Length; i++)
                    {
                        if (data.strArea[i] == "-1" || data.strArea[i] == string.Empty)
                            continue;

                        m_listStage.Add(data.strArea[i]);
                    }
                }
                break;
            default:
                break;
        }

        Update_StageInfo(data);
    }

    /// <summary>
    /// Returns string.Empty for any type outside the five content types, which UpdateUI would then
    /// leave out of the list.
    /// </summary>
    public static string GetNavigationCode(eQuestNaviType type)
    {
        string strNav = string.Empty;

        switch (type)
        {
            case eQuestNaviType.Endless:
                strNav = NAVI_ENDLESS;
                break;
            case eQuestNaviType.Wanted:
                strNav = NAVI_WANTED;
                break;
            case eQuestNaviType.Raid:
                strNav = NAVI_RAID;
                break;
            case eQuestNaviType.HallOfHeroes:
                strNav = NAVI_HERO;
                break;
            case eQuestNaviType.BattleArena:
                strNav = NAVI_ARENA;
                break;
        }
        return strNav;
    }

    /// <summary>
    /// First hides every row object so that nothing from a previously shown item lingers. It then
    /// fills the slot, the title, the name and the type icon from the item. The name is picked from
    /// aName using the current language enum value as its index, and the same text goes to both the
    /// title and the name label.
    /// </summary>
    public static void Update_StageInfo(CItemData tbl)
    {
        if (m_This == null)
            return;

        for (int i = 0; i < m_This.m_goStage.Length; ++i)
            m_This.m_goStage[i].SetActive(false);

        m_This.m_cpItemSlot.UpdateData(tbl);
        Utility.SetTextWithFont(m_This.m_ulTitle, tbl.aName[(int)Main.m_eLanguage]);
        Utility.SetTextWithFont(m_This.m_ulItemName, tbl.aName[(int)Main.m_eLanguage]);
        m_This.m_usItemType.spriteName = TooltipItem.GetItemTypeSprite(tbl.itemType);
        m_This.m_usItemType.MakePixelPerfect();

        // With no row codes, the default message label takes the place of the rows.
        if (m_listStage.Count < 1)
        {
            Utility.SetTextWithFont(m_This.m_ulDefault, KW.Get("STR_ITMAKE_24_1"));
            m_This.m_ulDefault.gameObject.SetActive(true);
        }
        else
        {
            m_This.m_ulDefault.gameObject.SetActive(false);
        }

        // Row i is drawn from m_listStage[i], so the list must hold no more than the three
        // m_cpStage slots, or the array index throws. An unassigned slot is skipped while the
        // remaining rows are still filled.
        for (int i = 0; i < m_listStage.Count; ++i)
        {
            if (m_This.m_cpStage[i] == null)
                continue;

            m_This.m_cpStage[i].UpdateUI_ExploreInfo(tbl.eNaviType, m_listStage[i]);
        }
    }

    /// <summary>
    /// Maps a navigation type to the command that opens the matching screen. Make, Stage, CardMix
    /// and any unlisted type do nothing here. Guild-only destinations first check membership;
    /// without it they show a one-button message and return before any command runs.
    /// </summary>
    public static void MoveToStage(eQuestNaviType type)
    {
        switch (type)
        {
            case eQuestNaviType.Make:
                break;
            case eQuestNaviType.Stage:
                break;
            case eQuestNaviType.Endless:
                CpCmd.Cmd_ED_OpenEndlessDungeonInfo(0);
                break;
            case eQuestNaviType.Wanted:
                CpCmd.Cmd_ToWanted();
                break;
            case eQuestNaviType.Raid:
                CpCmd.Cmd_OpenRaidInfo(0);
                break;
            case eQuestNaviType.HallOfHeroes:
                CpCmd.Cmd_BR_OpenBattleRecord(0);
                break;
            case eQuestNaviType.Store:
                CpCmd.Cmd_OpenStore(5);
                break;
            case eQuestNaviType.UnitManage:
                CpCmd.Cmd_PT_OpenPartyForBattleReady(0, 0);
                break;
            case eQuestNaviType.Friend:
                CpCmd.Cmd_FR_OpenFriend(0);
                break;
            case eQuestNaviType.BattleArena:
                CpCmd.Cmd_ToBattleArena("StageBa00");
                break;
            case eQuestNaviType.ToWorld:
                CpCmd.Cmd_ToWorld();
                break;
            case eQuestNaviType.CardMix:
                break;
            case eQuestNaviType.ItemInven:
                CpCmd.Cmd_OpenInven_Item(0);
                break;
            case eQuestNaviType.Lobby:
                CpCmd.Cmd_ToLobby();
                break;
            case eQuestNaviType.Labyrinth:
                CpCmd.Cmd_ToLabyrinth();
                break;
            case eQuestNaviType.Guild:
                if (!Guild.IsGuild())
                {
                    MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_QUEST_07"));
                    return;
                }

                CpCmd.Cmd_GD_MGR_Open(0);
                break;
            case eQuestNaviType.GuildRaid:
                if (!Guild.IsGuild())
                {
                    MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_QUEST_07"));
                    return;
                }

                CpCmd.Cmd_GD_Open_Raid(0);
                break;
            case eQuestNaviType.GuildWar:
                if (!Guild.IsGuild())
                {
                    MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_QUEST_07"));
                    return;
                }

                CpCmd.Cmd_GD_Request_War();
                break;
            case eQuestNaviType.TrialTower:
                CpCmd.Cmd_ToTrialTower();
                break;
            case eQuestNaviType.RefreshStore_Gold:
                CpCmd.Cmd_ToRefreshStore(0);
                break;
            case eQuestNaviType.RefreshStore_Guild:
                CpCmd.Cmd_ToRefreshStore(1);
                break;
            case eQuestNaviType.RefreshStore_HC:
                CpCmd.Cmd_ToRefreshStore(2);
                break;
            case eQuestNaviType.GuildMgr_Contribute:
                if (!Guild.IsGuild())
                {
                    MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_QUEST_07"));
                    return;
                }

                CpCmd.Cmd_GD_MGR_Open(2);
                break;
            case eQuestNaviType.GuildMgr_Attends:
                if (!Guild.IsGuild())
                {
                    MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_QUEST_07"));
                    return;
                }

                CpCmd.Cmd_GD_MGR_Open(1);
                break;
            case eQuestNaviType.GuildMgr_Ask:
                if (!Guild.IsGuild())
                {
                    MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_QUEST_07"));
                    return;
                }

                CpCmd.Cmd_GD_MGR_Open(3);
                break;
            case eQuestNaviType.GuildMgr_Manager:
                if (!Guild.IsGuild())
                {
                    MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_QUEST_07"));
                    return;
                }

                CpCmd.Cmd_GD_MGR_Open(0);
                break;
            case eQuestNaviType.DefenseDungeon:
                CpCmd.Cmd_DD_Open();
                break;
            // The trial tower is opened first and then mode 2 is selected, so the mode command
            // acts on the tower that was just opened.
            case eQuestNaviType.TrialTower_Hard:
                CpCmd.Cmd_ToTrialTower();
                CpCmd.Cmd_TrialModeSelect(2);
                break;
            case eQuestNaviType.UnitBoard:
                CpCmd.Cmd_BK_Open(0);
                CpCmd.Cmd_BK_ClickUnit(16);
                CpCmd.Cmd_CB_Open();
                break;
            // The leader unit is stored in UnitProfile's static field before the profile UI is
            // shown, so the screen opens on that unit.
            case eQuestNaviType.TooltipUnit:
                CUnitInfo unit = User.GetUnit(User.data.m_nLeaderUnitSerial);
                UnitProfile.m_UnitInfo = unit;
                UIMgr.Show(eUI.UnitProfile);
                break;
            case eQuestNaviType.UnitUpgrade:
                CpCmd.Cmd_OpenUnitUpgrade(0);
                break;
            case eQuestNaviType.UnitSuccession:
                CpCmd.Cmd_US_OpenUnitSuccession(0);
                break;
            case eQuestNaviType.UnitEvolution:
                CpCmd.Cmd_UE_OpenUnitEvolution(0);
                break;
            case eQuestNaviType.UnitEnchant:
                CpCmd.Cmd_UEN_OpenUnitEnchant(0);
                break;
            case eQuestNaviType.UnitTranscendence:
                CpCmd.Cmd_UT_OpenUnitTranscendence(0);
                break;
            // Pet variants set a static pet mode on the target screen class and then issue the
            // same open command as the unit variants; the mode must be set before the command
            // runs.
            case eQuestNaviType.PetUpgrade:
                UnitUpgrade.m_eUpGradeUnit = UnitUpgrade.eUpGradeUnit.Pet;
                CpCmd.Cmd_OpenUnitUpgrade(0);
                break;
            case eQuestNaviType.PetSuccession:
                UnitSuccession.m_eUnit = eUnitDataType.Pet;
                CpCmd.Cmd_US_OpenUnitSuccession(0);
                break;
            case eQuestNaviType.PetEvolution:
                UnitEvolution.m_eUnit = eUnitDataType.Pet;
                CpCmd.Cmd_UE_OpenUnitEvolution(0);
                break;
            case eQuestNaviType.PetEnchant:
                UnitTranscendence.m_eUnit = eUnitDataType.Pet;
                CpCmd.Cmd_UT_OpenUnitTranscendence(0);
                break;
            case eQuestNaviType.Store_Pull_Unit:
                CpCmd.Cmd_OpenStore(7);
                break;
            case eQuestNaviType.Inven_Tab_Card:
                CpCmd.Cmd_OpenInven_Item(1);
                break;
            case eQuestNaviType.Inven_Tab_Essence:
                CpCmd.Cmd_OpenInven_Item(2);
                break;
            case eQuestNaviType.Inven_Tab_Piece:
                CpCmd.Cmd_OpenInven_Item(8);
                break;
            case eQuestNaviType.InAppStore:
                CpCmd.Cmd_OpenStore(1);
                break;
            case eQuestNaviType.SetLearderMedal:
                CUnitInfo unit2 = User.GetUnit(User.data.m_nLeaderUnitSerial);
                UnitProfile.m_UnitInfo = unit2;
                UIMgr.Show(eUI.UnitProfile);
                CpCmd.Cmd_TU_OpenMedalUpgrade();
                break;
            // Opens the world, finds the last stage code by scanning every area, enters it, and
            // clicks the first mission. There is no break, so a later match overwrites an earlier
            // one. The code must be found, or both indices stay -1 and User.aArea[-1] throws.
            case eQuestNaviType.SelectFriend_Battle:
                {
                    CpCmd.Cmd_ToWorld();
                    string strLastStage = WorldMap.Get_LastStage_Code();

                    int nLastAreaIndex = -1;
                    int nLastStageIndex = -1;
                    for (int i = 0; i < User.aArea.Count; i++)
                    {
                        for (int j = 0; j < User.aArea[i].aStage.Count; j++)
                        {
                            if (User.aArea[i].aStage[j].code == strLastStage)
                            {
                                nLastAreaIndex = i;
                                nLastStageIndex = j;
                            }
                        }
                    }

                    User.CurArea = User.aArea[nLastAreaIndex];
                    Stage.ProcEnterStage(nLastStageIndex, 0);

                    CpCmd.Cmd_AM_ClickMission(0);
                }
                break;
            // The reverse of the other guild checks: the guild screen opens only for a user who is
            // not yet in a guild, and a member gets a message instead.
            case eQuestNaviType.Guild_Register:
                {
                    if (!Guild.IsGuild())
                        CpCmd.Cmd_GD_Open(0);
                    else
                        MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_Mission032"));
                }
                break;
            case eQuestNaviType.Store_Pull_Item:
                CpCmd.Cmd_OpenStore(8);
                break;
            case eQuestNaviType.Store_Pull_Card:
                CpCmd.Cmd_OpenStore(9);
                break;
            case eQuestNaviType.Store_Pull_Pet:
                CpCmd.Cmd_OpenStore(10);
                break;
            case eQuestNaviType.Inven_Tab_SoulStone:
                CpCmd.Cmd_OpenInven_Item(13);
                break;
            case eQuestNaviType.Win_SoulScroll:
                CpCmd.Cmd_SS_OpenSoulScroll();
                break;
            case eQuestNaviType.RealTimeRaid:
                CpCmd.Cmd_RD_Select_Raid();
                CpCmd.Cmd_OpenRaidInfo(11);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Called from a stage row with nValue as the row index. For Stage items the code is read
    /// from m_listStage, the list the rows were made from. Locked stages show a message and stop.
    /// A code that matches no stage falls through and does nothing.
    /// </summary>
    public static void CheckToStage(int nValue)
    {
        CpDebug.Log("Check Next Stage Type");
        // The item is read back from the slot's m_Tbl rather than from a field of this class, and
        // m_This must be set or this line throws.
        CItemData tbl = m_This.m_cpItemSlot.m_Tbl;
        
        if (tbl == null)
            return;

        switch (tbl.eNaviType)
        {
            case eQuestNaviType.Stage:
                // nValue must be within m_listStage; the list indexer throws otherwise.
                string strAreaInfo = m_listStage[nValue];

                // A "-1" code is only logged; the search below still runs and then finds no match.
                if (strAreaInfo == "-1")
                    CpDebug.Log("Stage Code wrong - code : " + strAreaInfo);
                for (int i = 0; i < User.aArea.Count; i++)
                {
                    for (int j = 0; j < User.aArea[i].aStage.Count; j++)
                    {
                        if (User.aArea[i].aStage[j].code == strAreaInfo)
                        {
                            // A locked stage stops at the message, so the tooltip stays open and
                            // the current area is left unchanged.
                            if (User.aArea[i].aStage[j].bUnlock == false)
                            {
                                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_54"));
                                return;
                            }

                            // The chosen area, stage code, area code and stage are stored in
                            // statics before the scene change. Show(false) then destroys the
                            // tooltip and clears the row list.
                            User.CurArea = User.aArea[i];
                            Stage.m_strStageCode = strAreaInfo;
                            Stage.m_strAreaCode = User.CurArea.code;
                            Stage.m_Stage = User.aArea[i].aStage[j];
                            SceneMgr.ChangeScene(eScene.Lobby, eUI.World);
                            Show(false);
                            return;
                        }
                    }
                }
                // A code that matches no stage in any area reaches this point and does nothing.
                break;
            default:
                {
                    MoveToStage(tbl.eNaviType);
                }
                break;
        }
    }

    /// <summary>
    /// Acts only when the book UI is the current state. It shifts the panel to x -307 and hides the
    /// header, item slot and backgrounds. It then swaps the close button's sprite to one from the
    /// book atlas and moves it, and repositions and rescales the icon, number and name of every
    /// row.
    /// </summary>
    public static void UpdateUI_Book()
    {
        if (UIMgr.CurUIState != eUI.Book)
            return;

        m_This.transform.localPosition = new Vector3(-307, 0, -100);
        m_This.m_ulTitle.gameObject.SetActive(false);
        m_This.m_usItemType.gameObject.SetActive(false);
        m_This.m_ulItemName.gameObject.SetActive(false);
        m_This.m_ulItemGetType.gameObject.SetActive(false);
        m_This.m_cpItemSlot.gameObject.SetActive(false);
        m_This.m_usPanelBG.gameObject.SetActive(false);
        m_This.m_usStageInfoBG.gameObject.SetActive(false);

        UIAtlas kAtlas = new UIAtlas();
        // Resources.Load returns null if the asset is missing, and the as cast gives null if it is
        // not a UIAtlas; in either case the close sprite's atlas is set to null.
        kAtlas = Resources.Load("Atlas/Book/at_Book", typeof(UIAtlas)) as UIAtlas;
        m_This.m_goCloseBtn.GetComponentInChildren<UISprite>().atlas = kAtlas;
        m_This.m_goCloseBtn.GetComponentInChildren<UISprite>().spriteName = "Img_Book_Icon_Close";

        m_This.m_goCloseBtn.transform.localPosition = new Vector3(582, 253, -3);

        // Unlike Update_StageInfo, this loop does not skip null slots, so every m_cpStage entry
        // must be assigned whenever the book layout is used.
        for (int i = 0; i < m_This.m_cpStage.Length; i++)
        {
            m_This.m_cpStage[i].m_utStageIcon.transform.localPosition = new Vector3(-12, 12, -3);
            m_This.m_cpStage[i].m_utStageIcon.transform.localScale = new Vector3(67, 76, 1);
            m_This.m_cpStage[i].m_ulNumber.transform.localPosition = new Vector3(48, 22, -5);
            m_This.m_cpStage[i].m_ulNumber.transform.localScale = new Vector3(54, 54, 1);
            m_This.m_cpStage[i].m_ulName.transform.localPosition = new Vector3(53, -17, -5);
            m_This.m_cpStage[i].m_ulName.transform.localScale = new Vector3(23, 23, 1);
        }        
    }
}
