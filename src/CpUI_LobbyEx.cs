/*
 * Runs the lobby screen as a single static instance (m_This) that the static methods create,
 * destroy and refresh. Show loads the prefab, restores the last saved panel position and clip
 * window, fills the localized labels, icons and alarm badges, and checks tutorial progress.
 * Check_Tutorial either starts the next tutorial step or calls Open_EnableIcon, which plays an
 * unlock animation and records a pending icon and delay in m_eOpen and m_fDelay. Each frame,
 * Update moves the parallax layers and lets Check_AfterTutorial count that delay down, then start
 * the matching tutorial and release the input blockers.
 */
using UnityEngine;

public class CpUI_LobbyEx : MonoBehaviour {
    /// <summary>
    /// Lobby targets used for unlocking, greying and scrolling to an icon; Store and Lobby are only
    /// used as scroll targets, and CNT is the "nothing pending" value held by m_eOpen.
    /// </summary>
    public enum eOpenIcon
    {
        EndlessDungeon,
        Raid,
        BattleArena,
        StrongHold_0,
        StrongHold_1,
        StrongHold_2,
        Wanted,
        Hero,
        Labyrinth,
        Store,
        Lobby,
        CNT
    };

    /// <summary>
    /// Turned on for the length of an unlock animation in Open_EnableIcon and turned off again in
    /// Check_AfterTutorial when the delay runs out.
    /// </summary>
    public GameObject m_BoxCollider = null;

    public GameObject[] m_goEfx = new GameObject[2];

    public UILabel m_ulHero = null;
    public UILabel m_ulShop = null;
    public UILabel m_ulWanted = null;
    public UILabel m_ulEndlessDungeon = null;
    public UILabel m_ulBattleArena = null;
    public UILabel m_ulRaid = null;
    public UILabel m_ulLabyrinth = null;
    public UILabel m_ulGuild = null;
    public UILabel m_ulExplore = null;
    public UILabel m_ulTrialtower = null;
    public UILabel m_ulDefense = null;
    public UILabel m_ulRefreshStore = null;
    
    public GameObject m_goDragObj = null;
    public GameObject m_goLayer_1 = null;
    public GameObject m_goLayer_Build = null;
    public GameObject m_goLayer_3 = null;
    public GameObject m_goLayer_4 = null;
    public GameObject m_goLayer_Efx = null;

    float m_fLayerScroll_0 = 0.15f;
    float m_fLayerScroll_1 = 0;
    /// <summary>
    /// Parallax factors used by UpdateUI_Scroll: a layer's x is the drag object's x times its
    /// factor, so smaller values make the layer move more slowly.
    /// </summary>
    float m_fLayerScroll_Build = 0.64f;
    float m_fLayerScroll_2 = 0.56f;
    float m_fLayerScroll_3 = 0.32f;
    float m_fLayerScroll_4 = 0.03f;
    float m_fLayerScroll_5 = 0;
    float m_fLayerScroll_Efx = 0;

    
    public UITexture m_utGray_EndlessDungeon = null;
    public UITexture m_utGray_BattleArena = null;
    public UITexture m_utGray_Wanted = null;
    public UITexture m_utGray_Hero = null;
    public UITexture m_utGray_Labyrinth = null;

    public GameObject m_goEndlessEffect = null;
    public GameObject m_goWantedEffect = null;
    public GameObject m_goLabyrinthEffect = null;
    public GameObject m_goBattleArenaEffect = null;
    public GameObject m_goHeroEffect = null;
    public GameObject m_goRaidEffect = null;

    public GameObject m_goIdle_Endless = null;
    public GameObject m_goIdle_Raid = null;
    public GameObject m_goIdle_BattleArena = null;
    public GameObject m_goIdle_Wanted = null;
    public GameObject m_goIdle_Hero = null;
    public GameObject m_goIdle_Labyrinth = null;

    public CpUI_GoldTree m_uIGoldTree = null;

    public UISprite m_usAlramBattleArena;
    public UISprite m_usAlramRaid;
    public UISprite m_usAlramEndless;
    public UISprite m_usAlramWanted;
    public UISprite m_usAlramShop;
    public UISprite m_usAlramHeroes;
    public UISprite m_usAlramTrial;
    public UISprite m_usAlramGuild;
    public UISprite m_usAlramRefreshStore;
    public UIPanel m_upClipping = null;

    /// <summary>
    /// Icon whose unlock animation is still running; CNT means none is pending, so
    /// Check_AfterTutorial skips its countdown.
    /// </summary>
    eOpenIcon m_eOpen = eOpenIcon.CNT;
    /// <summary>
    /// Seconds left before the pending icon's tutorial starts; Open_EnableIcon sets it and
    /// Check_AfterTutorial lowers it by Time.deltaTime each frame.
    /// </summary>
    float m_fDelay = 0.0f;


    #region Lobby
    /// <summary>
    /// The single live instance, or null while the lobby is closed; most static methods return
    /// early when it is null.
    /// </summary>
    public static CpUI_LobbyEx m_This = null;
    /// <summary>
    /// When true, Show skips Check_Tutorial.
    /// </summary>
    public static bool m_bAttendance = false;
    public static bool m_bQuadRuple = false;

    /// <summary>
    /// Panel position and clip range saved by UpdateUI_Scroll every frame and applied again when
    /// Show creates a new instance, so a reopened lobby keeps its scroll. The defaults match the
    /// Lobby case of UpdatePanel_Pos (x -75 for the position, 75 for the clip), and z and w of the
    /// clip are the NGUI clip size, 1140 by 720.
    /// </summary>
    public static Vector3 m_Lobby = new Vector3(-75f , 0f, -3f);
    public static Vector4 m_Clipping = new Vector4(75f, 0f, 1140f, 720f);

    public static bool IsShow()
    {
        if (m_This == null)
            return false;

        return true;
    }

    /// <summary>
    /// Show(false) destroys the instance and returns null. Show(true) creates the instance only if
    /// there is none, but always restarts the lobby music, refreshes labels, icons and badges,
    /// checks tutorials and syncs the layers, so calling it again on an open lobby acts as a full
    /// refresh.
    /// </summary>
    public static CpUI_LobbyEx Show(bool bShow, bool bDestroyImmediately = false)
    {
        if (bShow == false)
        {
            if (m_This == null)
                return null;

            // m_This is cleared right away because Destroy takes effect only at the end of the
            // frame, and IsShow and the static updaters test m_This for null.
            Destroy(m_This.gameObject);
            m_This = null;
            return null;
        }

        if (m_This == null)
        {
            // The prefab comes from an asset bundle; if it has no CpUI_LobbyEx component, the
            // method returns null and the created object is left alive.
            GameObject goNewObj = ResourceMgr.Instantiate("UI", "LobbyEx", eLoadType.AssetBundle);
            UIMgr.ApplyShader(goNewObj);

            m_This = goNewObj.GetComponent<CpUI_LobbyEx>();
            if (m_This == null)
            {
                CpDebug.Log("CpUI_ItemUpgrade 없음 Prefabs/UI/LobbyEx");
                return null;
            }

            // Parent under the normal UI root and reset the local transform, then put back the
            // panel offset and clip window saved from the last lobby session.
            goNewObj.transform.parent = UIMgr.UINormal.transform;
            goNewObj.transform.localPosition = Vector3.zero;
            goNewObj.transform.localScale = Vector3.one;
            m_This.m_upClipping.transform.localPosition = m_Lobby;
            m_This.m_upClipping.clipRange = m_Clipping;
        }

        SoundMgr.PlayBGM(SoundMgr.BGM_LOBBY, 1.0f, eLoadType.AssetBundle);

        // Labels and icons are updated before Check_Tutorial so that an unlock animation started
        // there begins from freshly set gray and idle states.
        UpdateKW();
        UpdateUI();

        if (!m_bAttendance)
            Check_Tutorial();

        // Syncs the parallax layers to the restored drag position at once, instead of waiting for
        // the first Update.
        m_This.UpdateUI_Scroll();

        return m_This;
    }

    /// <summary>
    /// Has two passes that run one after the other on each call. The first else-if chain finds the
    /// earliest tutorial step not yet done and starts it only if its condition holds (a cleared
    /// stage or all earlier sub-steps done); if that condition fails, nothing from the first pass
    /// starts, because later branches are not tried. The second chain is evaluated whatever the
    /// first one did, and starts at most one stage-gated tutorial or icon unlock.
    /// </summary>
    public static void Check_Tutorial()
    {
        if (Tutorial.CheckTutorial(eTutorial_0.Enter_Stage_0_0) == false)
        {
            // The first lobby tutorial is held back while a story tutorial is running.
            if( Tutorial.m_bStoryTutorial == false )
            {
                // Each start first scrolls the lobby to the area the tutorial points at; Lobby is
                // the centre position (-75 / 75).
                UpdatePanel_Pos(eOpenIcon.Lobby);
                Tutorial.StartTutorial(eTutorial_0.Enter_Stage_0_0);
            }
        }
        else if (Tutorial.CheckTutorial(eTutorial_0.Skill_Upgrade_0) == false)
        {
            if (Stage.CheckStageClear("Stage1000"))
            {
                UpdatePanel_Pos(eOpenIcon.Lobby);
                Tutorial.StartTutorial(eTutorial_0.Skill_Upgrade_0);
            }
        }
        else if (Tutorial.CheckTutorial(eTutorial_0.Skill_Upgrade_5) == false)
        {
            // Skill_Upgrade_5 starts only after sub-steps 0 through 4 are all recorded as done, so
            // an interrupted sequence does not jump ahead.
            if (Tutorial.CheckTutorial(eTutorial_0.Skill_Upgrade_0) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Skill_Upgrade_1) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Skill_Upgrade_2) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Skill_Upgrade_3) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Skill_Upgrade_4) == true)
            {
                UpdatePanel_Pos(eOpenIcon.Lobby);
                Tutorial.StartTutorial(eTutorial_0.Skill_Upgrade_5);
            }
        }
        else if (Tutorial.CheckTutorial(eTutorial_0.Equip_Item_0) == false)
        {
            if (Stage.CheckStageClear("Stage1002"))
            {
                UpdatePanel_Pos(eOpenIcon.Lobby);

                // Before the equip tutorial starts, the unit inventory is sorted by level, highest
                // first, so the units it refers to appear in a predictable order.
                InvenSort.m_Sort_Unit = eSortUnit.Level;
                InvenSort.m_Sort_Unit_HighLow = eHighLow.High;
                InvenSort.Sort(eInven.eUnit);

                Tutorial.StartTutorial(eTutorial_0.Equip_Item_0);
            }
        }
        else if (Tutorial.CheckTutorial(eTutorial_0.Equip_Item_11) == false)
        {
            if (
                Tutorial.CheckTutorial(eTutorial_0.Equip_Item_0) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Equip_Item_1) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Equip_Item_2) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Equip_Item_3) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Equip_Item_4) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Equip_Item_5) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Equip_Item_6) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Equip_Item_7) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Equip_Item_8) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Equip_Item_9) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Equip_Item_10) == true)
            {
                UpdatePanel_Pos(eOpenIcon.Lobby);
                Tutorial.StartTutorial(eTutorial_0.Equip_Item_11);
            }
        }
        else if (Tutorial.CheckTutorial(eTutorial_0.Gacha_Unit_0) == false)
        {
            if(Stage.CheckStageClear("Stage1004"))
            {
                // The unit gacha tutorial scrolls to the Store position (-568.5 / 568.5) instead
                // of the lobby centre.
                UpdatePanel_Pos(eOpenIcon.Store);
                Tutorial.StartTutorial(eTutorial_0.Gacha_Unit_0);
            }
        }
        else if (Tutorial.CheckTutorial(eTutorial_0.Edit_Party_0) == false)
        {
            // Party editing opens only after Gacha_Unit_3 is done, not at a stage clear.
            if (Tutorial.CheckTutorial(eTutorial_0.Gacha_Unit_3) == true)
            {
                UpdatePanel_Pos(eOpenIcon.Lobby);
                Tutorial.StartTutorial(eTutorial_0.Edit_Party_0);
            }
        }
        else if (Tutorial.CheckTutorial(eTutorial_0.Edit_Party_5) == false)
        {
            if (
                Tutorial.CheckTutorial(eTutorial_0.Edit_Party_0) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Edit_Party_1) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Edit_Party_2) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Edit_Party_3) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Edit_Party_4) == true)
            {
                UpdatePanel_Pos(eOpenIcon.Lobby);
                Tutorial.StartTutorial(eTutorial_0.Edit_Party_5);
            }
        }
        else if (Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_0) == false)
        {
            if (Stage.CheckStageClear("Stage1005"))
            {
                UpdatePanel_Pos(eOpenIcon.Lobby);
                Tutorial.StartTutorial(eTutorial_0.Upgrade_Unit_0);
            }
        }
        else if (Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_9) == false)
        {
            if (
                Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_0) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_1) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_2) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_3) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_4) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_5) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_6) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_7) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_8) == true)
            {
                UpdatePanel_Pos(eOpenIcon.Lobby);
                Tutorial.StartTutorial(eTutorial_0.Upgrade_Unit_9);
            }
        }
        else if (Tutorial.CheckTutorial(eTutorial_0.Extract_Essence_0) == false)
        {
            if (Stage.CheckStageClear("Stage1006"))
            {
                UpdatePanel_Pos(eOpenIcon.Lobby);
                Tutorial.StartTutorial(eTutorial_0.Extract_Essence_0);
            }
        }
        else if (Tutorial.CheckTutorial(eTutorial_0.Quest_Reward_0) == false)
        {
            if (Stage.CheckStageClear("Stage1007"))
            {
                UpdatePanel_Pos(eOpenIcon.Lobby);
                Tutorial.StartTutorial(eTutorial_0.Quest_Reward_0);
            }
        }
        else if (Tutorial.CheckTutorial(eTutorial_1.Endless_Dungeon_7) == false)
        {
            if (
                    Tutorial.CheckTutorial(eTutorial_1.Endless_Dungeon_0) == true &&
                    Tutorial.CheckTutorial(eTutorial_1.Endless_Dungeon_1) == true &&
                    Tutorial.CheckTutorial(eTutorial_1.Endless_Dungeon_2) == true &&
                    Tutorial.CheckTutorial(eTutorial_1.Endless_Dungeon_3) == true &&
                    Tutorial.CheckTutorial(eTutorial_1.Endless_Dungeon_4) == true &&
                    Tutorial.CheckTutorial(eTutorial_1.Endless_Dungeon_5) == true &&
                    Tutorial.CheckTutorial(eTutorial_1.Endless_Dungeon_6) == true)
            {
                UpdatePanel_Pos(eOpenIcon.Lobby);
                Tutorial.StartTutorial(eTutorial_1.Endless_Dungeon_7);
            }
        }
        else if (Tutorial.CheckTutorial(eTutorial_1.Stage_Clear_0) == false)
        {
            if (Stage.CheckStageClear("Stage2001"))
            {
                UpdatePanel_Pos(eOpenIcon.Lobby);
                Tutorial.StartTutorial(eTutorial_1.Stage_Clear_0);
            }
        }
        else if (Tutorial.CheckTutorial(eTutorial_1.Upgrade_Item_6) == false)
        {
            if ( 
                Tutorial.CheckTutorial(eTutorial_1.Upgrade_Item_0) == true &&
                Tutorial.CheckTutorial(eTutorial_1.Upgrade_Item_1) == true &&
                Tutorial.CheckTutorial(eTutorial_1.Upgrade_Item_2) == true &&
                Tutorial.CheckTutorial(eTutorial_1.Upgrade_Item_3) == true &&
                Tutorial.CheckTutorial(eTutorial_1.Upgrade_Item_4) == true &&
                Tutorial.CheckTutorial(eTutorial_1.Upgrade_Item_5) == true)
            {
                UpdatePanel_Pos(eOpenIcon.Lobby);
                Tutorial.StartTutorial(eTutorial_1.Upgrade_Item_6);
            }
        }
                
        // Gated on stage clears. Order matters: with both Stage2002 and Stage2009 cleared and
        // Upgrade_Item_0 not done, only Upgrade_Item_0 starts on this call, and the arena unlock
        // waits for a later call.
        if (Stage.CheckStageClear("Stage2002") && Tutorial.CheckTutorial(eTutorial_1.Upgrade_Item_0) == false)
        {
            UpdatePanel_Pos(eOpenIcon.Lobby);
            Tutorial.StartTutorial(eTutorial_1.Upgrade_Item_0);
        }
        else if (Stage.CheckStageClear("Stage2006") && Tutorial.CheckTutorial(eTutorial_1.Stage_Clear_1) == false)
        {
            UpdatePanel_Pos(eOpenIcon.Lobby);
            Tutorial.StartTutorial(eTutorial_1.Stage_Clear_1);
        }
        else if (Stage.CheckStageClear("Stage2009") && Tutorial.CheckTutorial(eTutorial_1.Battle_Arena_0) == false)
        {
            // Package.m_bStandby is set only on the battle arena unlock path, right before its
            // animation.
            Package.m_bStandby = true;
            // The unlock animation runs here, but the Battle_Arena_0 tutorial itself starts later
            // from Check_AfterTutorial once m_fDelay runs out.
            Open_EnableIcon(eOpenIcon.BattleArena);
        }
        else if (Stage.CheckStageClear("Stage3009") && Tutorial.CheckTutorial(eTutorial_1.Wanted_Area_0) == false)
        {
            Open_EnableIcon(eOpenIcon.Wanted);
        }
        else if (Stage.CheckStageClear("Stage4009") && Tutorial.CheckTutorial(eTutorial_1.Random_Boss_0) == false)
        {
            Open_EnableIcon(eOpenIcon.Hero);
        }
        else if (Stage.CheckStageClear("Stage5009") && Tutorial.CheckTutorial(eTutorial_1.Battle_Raid_0) == false)
        {
            Open_EnableIcon(eOpenIcon.Raid);
        }
        else if (Stage.CheckStageClear("Stage6009") && Tutorial.CheckTutorial(eTutorial_1.Labyyinth_Dungeon_0) == false)
        {
            Open_EnableIcon(eOpenIcon.Labyrinth);
        }

    }

    /// <summary>
    /// Refreshes the tray user info, then the content icons, then the alarm badges.
    /// </summary>
    public static void UpdateUI()
    {
        CpUI_TrayUserInfo.UpdateUI_UserInfo();
        UpdateUI_Icon();
        UpdateUI_Alram();
    }

    /// <summary>
    /// A content badge is shown only when its content is unlocked (Stage.CheckContentsClear) and
    /// NewAlram reports something new, so a locked content never shows a badge even if NewAlram has
    /// one.
    /// </summary>
    public static void UpdateUI_Alram()
    {
        if (m_This == null)
            return;

        // 1. 엔드리스 던전
        if (Stage.CheckContentsClear(eStageType.EndlessDungeon) == true)
            m_This.m_usAlramEndless.gameObject.SetActive(NewAlram.Get_LobbyEndless());
        else
            m_This.m_usAlramEndless.gameObject.SetActive(false);

        // 3. 영웅들의 전당
        if (Stage.CheckContentsClear(eStageType.HallOfHeroes) == true)
            m_This.m_usAlramHeroes.gameObject.SetActive(NewAlram.Get_LobbyHallOfHeroes());
        else
            m_This.m_usAlramHeroes.gameObject.SetActive(false);

        // 배틀 아레나
        if (Stage.CheckContentsClear(eStageType.BattleArena) == true)
            m_This.m_usAlramBattleArena.gameObject.SetActive(NewAlram.BattleArena);
        else
            m_This.m_usAlramBattleArena.gameObject.SetActive(false);

        // 현상금 수배령
        if (Stage.CheckContentsClear(eStageType.Wanted) == true)
            m_This.m_usAlramWanted.gameObject.SetActive(NewAlram.Get_LobbyWanted());
        else
            m_This.m_usAlramWanted.gameObject.SetActive(false);

        // 레이드
        if (Stage.CheckContentsClear(eStageType.Raid) == true)
            m_This.m_usAlramRaid.gameObject.SetActive(NewAlram.Get_LobbyRaid());
        else
            m_This.m_usAlramRaid.gameObject.SetActive(false);

        // 트라이얼타워
        m_This.m_usAlramTrial.gameObject.SetActive(NewAlram.Get_LobbyTrial());

        // 상점
        m_This.m_usAlramShop.gameObject.SetActive(NewAlram.Get_LobbyStore());
		// Like the trial and shop badges just above, the guild and refresh-store badges are not
		// gated on content unlocking and follow NewAlram alone.
		m_This.m_usAlramGuild.gameObject.SetActive(NewAlram.Get_LobbyGuild());
        m_This.m_usAlramRefreshStore.gameObject.SetActive(NewAlram.Get_RefreshStore());
    }

    /// <summary>
    /// Sets every lobby caption from KW string keys; it does nothing while the lobby is closed, so
    /// it has to run again after Show creates the instance.
    /// </summary>
    public static void UpdateKW()
    {
        if (m_This == null)
            return;

        Utility.SetTextWithFont(m_This.m_ulHero, KW.Get("STR_TITLE_26"), true, true);
        Utility.SetTextWithFont(m_This.m_ulShop, KW.Get("STR_TITLE_03"), true, true);
        Utility.SetTextWithFont(m_This.m_ulEndlessDungeon, KW.Get("STR_TITLE_04"), true, true);
        Utility.SetTextWithFont(m_This.m_ulRaid, KW.Get("STR_TITLE_05"), true, true);

		// The Wanted label's scale is set to 24 on every call before the text and the
		// CpLabel.ResizeLabel_X call with 100, so each run starts from the same scale whatever the
		// last resize left.
		m_This.m_ulWanted.transform.localScale = new Vector3(24f, 24f, 1f);
		Utility.SetTextWithFont(m_This.m_ulWanted, KW.Get("STR_TITLE_06"), true, true);
		CpLabel.ResizeLabel_X(m_This.m_ulWanted, 100f);

        Utility.SetTextWithFont(m_This.m_ulBattleArena, KW.Get("STR_TITLE_07"), true, true);
        Utility.SetTextWithFont(m_This.m_ulGuild, KW.Get("STR_GUILD00"), true, true);
        Utility.SetTextWithFont(m_This.m_ulLabyrinth, KW.Get("STR_LABYRINTH00"), true, true);
        Utility.SetTextWithFont(m_This.m_ulExplore, KW.Get("STR_MENU_EXPLORE"), true, true);
        Utility.SetTextWithFont(m_This.m_ulTrialtower, KW.Get("STR_TRIALTOWER01"), true, true);
        Utility.SetTextWithFont(m_This.m_ulDefense, KW.Get("STR_DefenseDungeon_00"), true, true);
        Utility.SetTextWithFont(m_This.m_ulRefreshStore, KW.Get("STR_RESTORE00"), true, true);
    }

    /// <summary>
    /// The only null guard for the per-icon updaters below; they use m_This directly, so they must
    /// not be called while the lobby is closed.
    /// </summary>
    public static void UpdateUI_Icon()
    {
        if (m_This == null)
            return;

        UpdateUI_Icon_Endless();
        UpdateUI_Icon_Hero();
        UpdateUI_Icon_Wanted();
        UpdateUI_Icon_BattleArena();
        UpdateUI_Icon_Raid();
        UpdateUI_Icon_Labyrinth();

    }

    /// <summary>
    /// An icon counts as open only when its content is unlocked and its first tutorial step is
    /// done. In that case the idle object is switched on through a 0.2 s CpTweenCmd.Active and the
    /// gray texture is hidden (alpha 0); otherwise the idle object is switched off and the gray
    /// alpha is left as it was.
    /// </summary>
    public static void UpdateUI_Icon_Endless()
    {
        if (Stage.CheckContentsClear(eStageType.EndlessDungeon) && Tutorial.CheckTutorial(eTutorial_1.Endless_Dungeon_0))
        {
            CpTweenCmd.Active(m_This.gameObject, m_This.m_goIdle_Endless, true, 0.2f, false);
            m_This.m_utGray_EndlessDungeon.alpha = 0.0f;
        }
        else
        {
            m_This.m_goIdle_Endless.SetActive(false);
        }
    }

    

    /// <summary>
    /// Same rule as the endless icon, keyed on Labyrinth and Labyyinth_Dungeon_0.
    /// </summary>
    public static void UpdateUI_Icon_Labyrinth()
    {
        if (Stage.CheckContentsClear(eStageType.Labyrinth) && Tutorial.CheckTutorial(eTutorial_1.Labyyinth_Dungeon_0))
        {
            m_This.m_utGray_Labyrinth.alpha = 0.0f;
            CpTweenCmd.Active(m_This.gameObject, m_This.m_goIdle_Labyrinth, true, 0.2f, false);
        }
        else
        {
            m_This.m_goIdle_Labyrinth.SetActive(false);
        }
    }

    public static void UpdateUI_Icon_Hero()
    {
        if (Stage.CheckContentsClear(eStageType.HallOfHeroes) && Tutorial.CheckTutorial(eTutorial_1.Random_Boss_0))
        {
            CpTweenCmd.Active(m_This.gameObject, m_This.m_goIdle_Hero, true, 0.2f, false);
            m_This.m_utGray_Hero.alpha = 0.0f;
        }
        else
        {
            m_This.m_goIdle_Hero.SetActive(false);
        }
    }

    public static void UpdateUI_Icon_Wanted()
    {
        if (Stage.CheckContentsClear(eStageType.Wanted) && Tutorial.CheckTutorial(eTutorial_1.Wanted_Area_0))
        {
            CpTweenCmd.Active(m_This.gameObject, m_This.m_goIdle_Wanted, true, 0.2f, false);
            m_This.m_utGray_Wanted.alpha = 0.0f;
        }
        else
        {
            m_This.m_goIdle_Wanted.SetActive(false);
        }
    }

    public static void UpdateUI_Icon_BattleArena()
    {
        if (Stage.CheckContentsClear(eStageType.BattleArena) && Tutorial.CheckTutorial(eTutorial_1.Battle_Arena_0))
        {
            CpTweenCmd.Active(m_This.gameObject, m_This.m_goIdle_BattleArena, true, 0.2f, false);
            m_This.m_utGray_BattleArena.alpha = 0.0f;
        }
        else
        {
            m_This.m_goIdle_BattleArena.SetActive(false);
        }
    }

    public static void UpdateUI_Goldtree()
    {
        if (m_This == null)
            return;

        m_This.m_uIGoldTree.UpdateUI();
    }

    /// <summary>
    /// The raid icon has no gray texture, so only the idle object is switched on or off.
    /// </summary>
    public static void UpdateUI_Icon_Raid()
    {
        if (Stage.CheckContentsClear(eStageType.Raid) && Tutorial.CheckTutorial(eTutorial_1.Battle_Raid_0))
        {
            CpTweenCmd.Active(m_This.gameObject, m_This.m_goIdle_Raid, true, 0.2f, false);
        }
        else
        {
            m_This.m_goIdle_Raid.SetActive(false);
        }
    }

    /// <summary>
    /// Brings back the gray look by setting the gray texture's alpha to 1, and for most icons also
    /// hides the idle object. BattleArena keeps its idle object; Raid and the StrongHold values do
    /// nothing.
    /// </summary>
    public static void DisableIcon(eOpenIcon type)
    {
        if (m_This == null)
            return;

        switch (type)
        {
            case eOpenIcon.EndlessDungeon:
                {
                    m_This.m_utGray_EndlessDungeon.alpha = 1.0f;
                    m_This.m_goIdle_Endless.SetActive(false);
                }
                break;
            case eOpenIcon.BattleArena:
                {
                    m_This.m_utGray_BattleArena.alpha = 1.0f;
                }
                break;
            case eOpenIcon.Raid:
                break;
            case eOpenIcon.StrongHold_0:
            case eOpenIcon.StrongHold_1:
            case eOpenIcon.StrongHold_2:
                break;
            case eOpenIcon.Labyrinth:
                {
                    m_This.m_utGray_Labyrinth.alpha = 1.0f;
                    m_This.m_goIdle_Labyrinth.SetActive(false);
                }
                break;

            case eOpenIcon.Wanted:
                {
                    m_This.m_utGray_Wanted.alpha = 1.0f;
                    m_This.m_goIdle_Wanted.SetActive(false);
                }
                break;
            case eOpenIcon.Hero:
                {
                    m_This.m_utGray_Hero.alpha = 1.0f;
                    m_This.m_goIdle_Hero.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// Shared scratch vector for UpdateUI_Scroll; it is static, so every instance writes the same
    /// one.
    /// </summary>
    private static Vector3 m_vTempScroll = Vector3.zero;

    /// <summary>
    /// Scrolls the clipped lobby panel to a fixed horizontal spot. The panel's x and the clip x are
    /// always set to opposite values (for example, Hero gives -568.5 and 568.5), so the content
    /// moves while the clip window stays in the same place on screen. Values with no case
    /// (StrongHold_* and CNT) write back the current values unchanged.
    /// </summary>
    public static void UpdatePanel_Pos(eOpenIcon type)
    {
        if (m_This == null)
            return;

        if (m_This.m_upClipping == null)
            return;

        // Only x is changed; y of the position and the clip's y, z and w are kept from the current
        // values.
        Vector4 clip = m_This.m_upClipping.clipRange;
        Vector3 vPos = m_This.m_upClipping.transform.localPosition;
        
        switch (type)
        {
            case eOpenIcon.Wanted:
                {
                    vPos.x = -75f;
                    clip.x = 75f;
                }
                break;
            case eOpenIcon.EndlessDungeon:
                {
                    vPos.x = 244.9402f;
                    clip.x = -244.9402f;
                }
                break;
            case eOpenIcon.Hero:
                {
                    vPos.x = -568.5f;
                    clip.x = 568.5f;
                }
                break;
            case eOpenIcon.BattleArena:
            case eOpenIcon.Raid:
            case eOpenIcon.Labyrinth:
                {
                    vPos.x = 568.5f;
                    clip.x = -568.5f;
                }
                break;
            case eOpenIcon.Store:
                {
                    vPos.x = -568.5f;
                    clip.x = 568.5f;
                }
                break;
            // Same values as Wanted and as the static defaults m_Lobby and m_Clipping.
            case eOpenIcon.Lobby:
                {
                    vPos.x = -75f;
                    clip.x = 75f;
                }
                break;
        }

        // Both are written even if the switch matched no case, so an unlisted type leaves the
        // panel where it is.
        m_This.m_upClipping.clipRange = clip;
        m_This.m_upClipping.transform.localPosition = vPos;
    }

    /// <summary>
    /// Starts the unlock animation for one icon, and Check_AfterTutorial later finishes it. The
    /// blockers go on first, the panel scrolls to the icon, and then the icon's effect and tweens
    /// are started. Finally m_eOpen and m_fDelay are set so Update can start the icon's tutorial
    /// once the animation ends. Types with no case still turn the blockers on and scroll, but set
    /// no pending icon.
    /// </summary>
    public static void Open_EnableIcon(eOpenIcon type)
    {
        if (m_This == null)
            return;

        // Blocking objects on this screen and on the tray (if it is open) stay on until
        // Check_AfterTutorial turns them off, which keeps input out during the animation.
        m_This.m_BoxCollider.SetActive(true);
        if( CpUI_TrayUserInfo.m_This != null)
            CpUI_TrayUserInfo.m_This.m_BoxCollider.SetActive(true);

        // The panel is scrolled before the effect is created, so the effect's fixed local offset
        // lands on an icon that is already in view.
        UpdatePanel_Pos(type);

        switch (type)
        {
            // Timeline for a typical icon: the gray texture is shown fully at once and fades from
            // 1 to 0 over 1.5 s, the idle object comes back through a 2.55 s CpTweenCmd.Active,
            // the tutorial starts after 2.8 s, and the effect is destroyed at 3 s.
            case eOpenIcon.EndlessDungeon:
                {
                    m_This.m_utGray_EndlessDungeon.alpha = 1.0f;
                    m_This.m_goIdle_Endless.SetActive(false);

                    // The effect is a child of the icon's effect anchor, with a hand-placed local
                    // offset for each icon.
                    GameObject goEfx = ResourceMgr.Instantiate("Effect", "UI_Lobby_Endless_Enable", eLoadType.AssetBundle);
                    goEfx.transform.parent = m_This.m_goEndlessEffect.transform;
                    goEfx.transform.localPosition = new Vector3(-67f, 106f, -1f);

                    SoundMgr.PlayUIEffectSound("EndlessEvent", 0f, 1f, -1, eLoadType.AssetBundle);

                    CpTweenCmd.Active(m_This.gameObject, m_This.m_goIdle_Endless, true, 2.55f, false);
                    CpTweenCmd.Alpha(m_This.m_utGray_EndlessDungeon.gameObject, 1f, 0f, 1.5f, UITweener.Method.EaseInOut, UITweener.Style.Once, false);

                    // Recording the icon and delay is what makes Check_AfterTutorial start
                    // Endless_Dungeon_0 about 2.8 s from now.
                    m_This.m_eOpen = eOpenIcon.EndlessDungeon;
                    m_This.m_fDelay = 2.8f;

                    // Destroy with a delay removes the effect 3 s later, after the fade and the
                    // idle tween are done.
                    Destroy(goEfx, 3.0f);
                }
                break;
            case eOpenIcon.BattleArena:
                {
                    m_This.m_utGray_BattleArena.alpha = 1.0f;
                    m_This.m_goIdle_BattleArena.SetActive(false);

                    GameObject goEfx = ResourceMgr.Instantiate("Effect", "UI_Lobby_Arena_Enable", eLoadType.AssetBundle);
                    goEfx.transform.parent = m_This.m_goBattleArenaEffect.transform;
                    goEfx.transform.localPosition = new Vector3(-1207f, 90f, -1f);

                    SoundMgr.PlayUIEffectSound("EndlessEvent", 0f, 1f, -1, eLoadType.AssetBundle);

                    CpTweenCmd.Active(m_This.gameObject, m_This.m_goIdle_BattleArena, true, 2.55f, false);
                    CpTweenCmd.Alpha(m_This.m_utGray_BattleArena.gameObject, 1f, 0f, 1.5f, UITweener.Method.EaseInOut, UITweener.Style.Once, false);

                    m_This.m_eOpen = eOpenIcon.BattleArena;
                    m_This.m_fDelay = 2.8f;

                    Destroy(goEfx, 3.0f);
                }
                break;
            // The raid path has no gray fade and no idle tween. It places the effect at the
            // anchor's origin, plays the sound, and uses the same 2.8 s delay; unlike the other
            // icons, no timed Destroy is set for this effect here.
            case eOpenIcon.Raid:
                {
                    m_This.m_goIdle_Raid.SetActive(false);

                    SoundMgr.PlayUIEffectSound("EndlessEvent", 0f, 1f, -1, eLoadType.AssetBundle);
                    GameObject goEfx = ResourceMgr.Instantiate("Effect", "UI_Lobby_Raid_Enable", eLoadType.AssetBundle);
                    goEfx.transform.parent = m_This.m_goRaidEffect.transform;
                    goEfx.transform.localPosition = Vector3.zero;

                    m_This.m_eOpen = eOpenIcon.Raid;
                    m_This.m_fDelay = 2.8f;
                }
                break;
            case eOpenIcon.Wanted:
                {
                    m_This.m_utGray_Wanted.alpha = 1.0f;
                    m_This.m_goIdle_Wanted.SetActive(false);

                    GameObject goEfx = ResourceMgr.Instantiate("Effect", "UI_Lobby_Wanted_Enable", eLoadType.AssetBundle);
                    goEfx.transform.parent = m_This.m_goWantedEffect.transform;
                    goEfx.transform.localPosition = new Vector3(-42f, -363f, -1f);

                    SoundMgr.PlayUIEffectSound("EndlessEvent", 0f, 1f, -1, eLoadType.AssetBundle);

                    CpTweenCmd.Active(m_This.gameObject, m_This.m_goIdle_Wanted, true, 2.55f, false);
                    CpTweenCmd.Alpha(m_This.m_utGray_Wanted.gameObject, 1f, 0f, 1.5f, UITweener.Method.EaseInOut, UITweener.Style.Once, false);

                    m_This.m_eOpen = eOpenIcon.Wanted;
                    m_This.m_fDelay = 2.8f;

                    Destroy(goEfx, 3.0f);
                }
                break;
            case eOpenIcon.Hero:
                {
                    m_This.m_utGray_Hero.alpha = 1.0f;
                    m_This.m_goIdle_Hero.SetActive(false);

                    GameObject goEfx = ResourceMgr.Instantiate("Effect", "UI_Lobby_Hero_Enable", eLoadType.AssetBundle);
                    goEfx.transform.parent = m_This.m_goHeroEffect.transform;
                    goEfx.transform.localPosition = new Vector3(1020f, 174f, -1f);

                    SoundMgr.PlayUIEffectSound("EndlessEvent", 0f, 1f, -1, eLoadType.AssetBundle);

                    CpTweenCmd.Active(m_This.gameObject, m_This.m_goIdle_Hero, true, 2.55f, false);
                    CpTweenCmd.Alpha(m_This.m_utGray_Hero.gameObject, 1f, 0f, 1.5f, UITweener.Method.EaseInOut, UITweener.Style.Once, false);

                    m_This.m_eOpen = eOpenIcon.Hero;
                    m_This.m_fDelay = 2.8f;

                    Destroy(goEfx, 3.0f);
                }
                break;
            // Unlike the others, the labyrinth idle object is turned off and then on again at once
            // before its tween, and its tutorial delay is 2.0 s instead of 2.8 s.
            case eOpenIcon.Labyrinth:
                {
                    m_This.m_goIdle_Labyrinth.gameObject.SetActive(false);
                    m_This.m_utGray_Labyrinth.alpha = 1.0f;

                    GameObject goEfx = ResourceMgr.Instantiate("Effect", "UI_Lobby_labyrinth_Enable", eLoadType.AssetBundle);
                    goEfx.transform.parent = m_This.m_goLabyrinthEffect.transform;
                    goEfx.transform.localPosition = new Vector3(-148.2f, 6.5f, -1f);
                    
                    m_This.m_goIdle_Labyrinth.gameObject.SetActive(true);

                    CpTweenCmd.Alpha(m_This.m_utGray_Labyrinth.gameObject, 1f, 0f, 1.5f, UITweener.Method.EaseInOut, UITweener.Style.Once, false); 
                    CpTweenCmd.Active(m_This.gameObject, m_This.m_goIdle_Labyrinth, true, 2.55f, false);
                    m_This.m_eOpen = eOpenIcon.Labyrinth;
                    m_This.m_fDelay = 2.0f;

                    Destroy(goEfx, 3.0f);
                }
                break;
        }
    }

    /// <summary>
    /// Runs every frame from Update. For the pending icon it subtracts the frame time from
    /// m_fDelay; when the delay reaches 0 or less, it clears the pending state, starts that icon's
    /// first tutorial step if it is not done yet, and turns both blockers off. For example, a delay
    /// of 2.8 s at 60 fps ends after about 168 frames.
    /// </summary>
    public void Check_AfterTutorial()
    {
        switch (m_eOpen)
        {
            case eOpenIcon.EndlessDungeon:
                {
                    // Every case follows the same countdown pattern and differs only in the
                    // tutorial step it starts.
                    m_fDelay -= Time.deltaTime;
                    if (m_fDelay <= 0)
                    {
                        m_fDelay = 0f;
                        // m_eOpen is reset before the tutorial starts, so the countdown fires only
                        // once for each unlock.
                        m_eOpen = eOpenIcon.CNT;

                        if (Tutorial.CheckTutorial(eTutorial_1.Endless_Dungeon_0) == false)
                            Tutorial.StartTutorial(eTutorial_1.Endless_Dungeon_0);

                        // The tray blocker is used here without the null check that
                        // Open_EnableIcon makes, so the tray instance is expected to be alive
                        // while an unlock is pending.
                        m_This.m_BoxCollider.SetActive(false);
                        CpUI_TrayUserInfo.m_This.m_BoxCollider.SetActive(false);
                    }
                }
                break;
            case eOpenIcon.Wanted:
                {
                    m_fDelay -= Time.deltaTime;
                    if (m_fDelay <= 0)
                    {
                        m_fDelay = 0f;
                        m_eOpen = eOpenIcon.CNT;

                        if (Tutorial.CheckTutorial(eTutorial_1.Wanted_Area_0) == false)
                            Tutorial.StartTutorial(eTutorial_1.Wanted_Area_0);

                        m_This.m_BoxCollider.SetActive(false);
                        CpUI_TrayUserInfo.m_This.m_BoxCollider.SetActive(false);
                    }
                }
                break;
            case eOpenIcon.Hero:
                {
                    m_fDelay -= Time.deltaTime;
                    if (m_fDelay <= 0)
                    {
                        m_fDelay = 0f;
                        m_eOpen = eOpenIcon.CNT;

                        if (Tutorial.CheckTutorial(eTutorial_1.Random_Boss_0) == false)
                            Tutorial.StartTutorial(eTutorial_1.Random_Boss_0);

                        m_This.m_BoxCollider.SetActive(false);
                        CpUI_TrayUserInfo.m_This.m_BoxCollider.SetActive(false);
                    }
                }
                break;
            case eOpenIcon.BattleArena:
                {
                    m_fDelay -= Time.deltaTime;
                    if (m_fDelay <= 0)
                    {
                        m_fDelay = 0f;
                        m_eOpen = eOpenIcon.CNT;

                        if (Tutorial.CheckTutorial(eTutorial_1.Battle_Arena_0) == false)
                            Tutorial.StartTutorial(eTutorial_1.Battle_Arena_0);

                        m_This.m_BoxCollider.SetActive(false);
                        CpUI_TrayUserInfo.m_This.m_BoxCollider.SetActive(false);
                    }
                }
                break;
            case eOpenIcon.Raid:
                {
                    m_fDelay -= Time.deltaTime;
                    if (m_fDelay <= 0)
                    {
                        m_fDelay = 0f;
                        m_eOpen = eOpenIcon.CNT;

                        if (Tutorial.CheckTutorial(eTutorial_1.Battle_Raid_0) == false)
                            Tutorial.StartTutorial(eTutorial_1.Battle_Raid_0);

                        m_This.m_BoxCollider.SetActive(false);
                        CpUI_TrayUserInfo.m_This.m_BoxCollider.SetActive(false);
                    }
                }
                break;
            case eOpenIcon.Labyrinth:
                {
                    m_fDelay -= Time.deltaTime;
                    if (m_fDelay <= 0)
                    {
                        m_fDelay = 0f;
                        m_eOpen = eOpenIcon.CNT;

                        if (Tutorial.CheckTutorial(eTutorial_1.Labyyinth_Dungeon_0) == false)
                            Tutorial.StartTutorial(eTutorial_1.Labyyinth_Dungeon_0);

                        m_This.m_BoxCollider.SetActive(false);
                        CpUI_TrayUserInfo.m_This.m_BoxCollider.SetActive(false);
                    }
                }
                break;
        }

        // Runs every frame, separate from the countdown: it brings back the endless and hero idle
        // objects if something switched them off after their tutorials were finished
        // (Endless_Dungeon_7 and Random_Boss_6).
        if (m_This != null)
        {
            // GameObject.active is Unity's older own-active flag; it is read here, and the object
            // is set again only when that flag is false.
            if (m_This.m_goIdle_Endless.active == false && Stage.CheckContentsClear(eStageType.EndlessDungeon) && Tutorial.CheckTutorial(eTutorial_1.Endless_Dungeon_7) == true)
            {
                m_This.m_goIdle_Endless.SetActive(true);
            }

            if (m_This.m_goIdle_Hero.active == false && Stage.CheckContentsClear(eStageType.HallOfHeroes) && Tutorial.CheckTutorial(eTutorial_1.Random_Boss_6) == true)
            {
                m_This.m_goIdle_Hero.SetActive(true);
            }
        }

    }
    #endregion

    
    /// <summary>
    /// Parallax scrolling: each layer's x follows the drag object's x times that layer's factor.
    /// For example, with a drag x of -500, layer 1 is at -500, the build layer at -320 (0.64),
    /// layer 3 at -160 (0.32) and layer 4 at -15 (0.03).
    /// </summary>
    private void UpdateUI_Scroll()
    {
        m_vTempScroll = Vector3.zero;

        float fPos = m_goDragObj.transform.localPosition.x;

        // Layer 1 copies the drag object's whole local position, z included, so it moves 1:1.
        m_vTempScroll = m_goDragObj.transform.localPosition;
        m_goLayer_1.transform.localPosition = m_vTempScroll;

        m_vTempScroll = m_goDragObj.transform.localPosition;
        // The build layer takes its y from the drag object and keeps its own z; layers 3 and 4
        // below keep both their own y and their own z.
        m_vTempScroll.x = fPos * m_fLayerScroll_Build;
        m_vTempScroll.z = m_goLayer_Build.transform.localPosition.z;
        m_goLayer_Build.transform.localPosition = m_vTempScroll;

        m_vTempScroll = m_goLayer_3.transform.localPosition;
        m_vTempScroll.x = fPos * m_fLayerScroll_3;
        m_vTempScroll.z = m_goLayer_3.transform.localPosition.z;
        m_goLayer_3.transform.localPosition = m_vTempScroll;

        m_vTempScroll = m_goLayer_4.transform.localPosition;
        m_vTempScroll.x = fPos * m_fLayerScroll_4;
        m_vTempScroll.z = m_goLayer_4.transform.localPosition.z;
        m_goLayer_4.transform.localPosition = m_vTempScroll;

        // Saves the current panel offset and clip window into the statics each frame, so the next
        // Show after this instance is destroyed puts the lobby back at the same scroll spot.
        m_Lobby = m_This.m_upClipping.transform.localPosition;
        m_Clipping = m_This.m_upClipping.GetComponent<UIPanel>().clipRange;
    }

    /// <summary>
    /// Per-frame driver: it syncs the parallax and the saved scroll state first, then moves any
    /// pending unlock countdown forward. It stops once m_This is cleared, for example after
    /// Show(false) but before the object is really destroyed.
    /// </summary>
    private void Update()
    {
        if (m_This == null)
            return;
        
        UpdateUI_Scroll();
        Check_AfterTutorial();
    }
}
