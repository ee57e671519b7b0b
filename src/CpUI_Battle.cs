/*
 * Runs the in-battle HUD. One prefab instance is loaded from an asset bundle and kept in the
 * static m_This; Show creates it, refreshes it or removes it. On every Show, UpdateUI decides
 * which panels appear for the current UIState and stage type, and UpdateUI_Layout positions them.
 * Every frame, Update refreshes the skill cooldown masks and labels, the unit HP bars, the arena
 * team totals and the endless-dungeon and guild-raid timers. LateUpdate then refreshes the raid
 * boss, ballista, blocker and stage-boss gauges. Most data is read from static game classes such
 * as Stage, UnitMgr, User and RealTimeRaid. UpdateUI_Skill binds units to the slot widgets in
 * m_aUnit, and the other methods find a unit's slot by comparing m_Unit. Several static helpers
 * return early when m_This is null, but UpdateUI_KW, UpdateGuildWarInfo and UpdateArenaBattleInfo
 * do not, so they need Show to have created the instance first.
 */
using UnityEngine;
using System;

public class CpUI_Battle : MonoBehaviour
{
    public static bool m_bOnRelease_Tooltip;

    /// <summary>
    /// Five HUD slots for the player's ally units. UpdateUI_Skill fills them in ally order,
    /// skipping pets and units without a table, so a slot index need not equal the ally index. Each
    /// skill button's Cmd Value[0] receives the ally index. The per-frame methods index every entry
    /// without a null test, so all five must be assigned in the prefab.
    /// </summary>
    public CpUI_Battle_Unit[] m_aUnit = new CpUI_Battle_Unit[5];

    /// <summary>
    /// Marker that UpdateUI_ReserveSkill moves over the reserved skill's icon. Of its two children,
    /// Ready is shown while Stage.m_SkillReserve has no targets, and Complete is shown once at
    /// least one target is listed.
    /// </summary>
    public GameObject m_SkillReserve;
    public GameObject m_SkillReserve_Ready;
    public GameObject m_SkillReserve_Complete;

    /// <summary>
    /// Panel that ProcSkillReserveComplete fades in to alpha 1 and ProcReleaseSkillReserve fades
    /// out to 0. Its alpha is zeroed first on completion, so the fade-in always starts from
    /// transparent.
    /// </summary>
    public UIPanel m_upReserveSkill;

    /// <summary>
    /// Language variants of the reservation effect. ProcSkillReserveComplete enables the KR or JP
    /// variant for those languages and the EN variant for every other language.
    /// ProcReleaseSkillReserve turns all three off.
    /// </summary>
    public GameObject m_goReserveSkillEffect_KR;
    public GameObject m_goReserveSkillEffect_EN;
    public GameObject m_goReserveSkillEffect_JP;
    public GameObject m_goReserveSkillPos;

    /// <summary>
    /// Icon, radial mask and countdown label for the reserved skill. Update_SkillCoolTime drives
    /// the mask and label every frame from the reserved unit's cooldown, and
    /// ProcSkillReserveComplete sets the icon texture.
    /// </summary>
    public UITexture m_utReserveSkillIcon;
    public UISprite m_usReserveSkillIconMask;
    public UILabel m_ulReserveSkillCooltime;
    public GameObject m_goReserveSkill_Btn;

    /// <summary>
    /// Combo indicator. UpdateUI_ComboSkill shows it once CpUI_SkillHighlight reports a combo of
    /// two or more, except in RealTimeRaid. The Tutorial stage disables the collider on its button.
    /// </summary>
    public GameObject m_goComboSkill;
    public GameObject m_goComboSkill_Btn;

    /// <summary>
    /// UpdateUI_ComboSkill loads the combo-count icon here; the effect object is not switched
    /// anywhere in this class.
    /// </summary>
    public UITexture m_utComboIcon;
    public GameObject m_goComboEfx;

    /// <summary>
    /// Auto-battle toggle. UpdateUI_AutoSkill hides the root until User.aArea[0].aStage[3].bUnlock
    /// is set. It then picks Btn_AutoBattle_1 or Btn_AutoBattle_0 from User.bAutoSkill, turning the
    /// effect on only for the first.
    /// </summary>
    public GameObject m_goAutoRoot;
    public UISprite m_btnAuto;
    public GameObject m_goAutoEffect;

    /// <summary>
    /// Select-all toggle, used only in DefenseDungeon. UpdateUI_AllSelect hides it for every other
    /// stage type and otherwise mirrors whether Stage.m_eSelectUnit is All.
    /// </summary>
    public GameObject m_goAllSelect;
    public UISprite m_usAllSelect;
    public GameObject m_AllSelectEffect;

    /// <summary>
    /// Camera, pause and chat buttons. UpdateUI sets their visibility per stage type, and the
    /// MeetBoss state hides all three.
    /// </summary>
    public GameObject m_goBtnCamera;
    public GameObject m_goBtnPause;
    public GameObject m_goBtnChatting;

    // 레이드
    public GameObject m_Raid;
    /// <summary>
    /// Raid boss readout, refreshed in LateUpdate by RaidBossUpdate. The gauge is current health
    /// over maximum and the label prints both numbers. UpdateUI writes the name as "Lv." plus the
    /// level plus the boss name when entering a Raid stage.
    /// </summary>
    public UILabel m_Raid_Boss_Name;
    public UISprite m_Raid_Boss_Gage;
    public UILabel m_Raid_Boss_GageValue;

    /// <summary>
    /// The ballista and blocker gauges show the object's current energy divided by its maximum.
    /// RaidObjectUpdate also prints that ratio as a truncated whole percent.
    /// </summary>
    public UILabel m_Raid_Ballista_Name;
    public UISprite m_Raid_Ballista_Gage;
    public UILabel m_Raid_Ballista_GageValue;

    public UILabel m_Raid_Blocker_Name;
    public UISprite m_Raid_Blocker_Gage;
    public UILabel m_Raid_Blocker_GageValue;

    public GameObject m_goRaidEffect;
    public GameObject m_goRaidBlockerObj;
    public GameObject m_goRaidBallistaObj;

    /// <summary>
    /// Effect pairs that RaidObjectUpdate turns on while the matching gauge is at 1.0 or above, and
    /// off otherwise.
    /// </summary>
    public GameObject m_goRaidEfxBlocker;
    public GameObject m_goRaidEfxBallistar;

    public GameObject m_goRaidEfxBlockerOn;
    public GameObject m_goRaidEfxBallistarOn;

    // 스테이지
    public GameObject m_SkillSlotToolTip;

    /// <summary>
    /// Stage progress widgets. ProcUpdateStageStep scales the bar inside m_goStageGauge and, in a
    /// boss stage, swaps it for m_goBossGauge when the boss step is reached.
    /// </summary>
    public GameObject m_goStageInfo;
    public GameObject m_goStageGauge;
    public GameObject m_goBossGauge;

    // 일반 전투
    public UILabel m_ulStageName;
    public UILabel m_ulStageIndex;
    public UILabel m_ulStageMode;

    /// <summary>
    /// Level readout. Init_StageInfo writes the stage level into the value label and places value
    /// and title together with CpLabel.SetLabelPos_Auto, using RIGHT sorting and a 6.0 gap.
    /// </summary>
    public UILabel m_ulLvTitle;
    public UILabel m_ulLvValue;
    public UILabel m_ulPercent;
    public UISprite m_usStageAttr;
    /// <summary>
    /// Progress bar and the marker sprite that rides on it. The bar grows by tweening its local x
    /// scale, and the marker's x is 82.4 plus the covered part of the bar sprite's inner width.
    /// </summary>
    public UISprite m_usGauge;
    public UISprite m_usChar;

    /// <summary>
    /// Step number markers that ProcUpdateStageStep places along the bar according to the stage's
    /// step count and boss type.
    /// </summary>
    public UISprite m_usNumberOne;
    public UISprite m_usNumberTwo;
    public UISprite m_usNumberThree;
    public UISprite m_usNumberBoss;

    // 방어 던전
    public UITexture m_utDefenseMark;
    /// <summary>
    /// Tooltip that UpdateUI_SkillAreaTooltip shows for a defense-dungeon skill: title and
    /// description labels under one root.
    /// </summary>
    public GameObject m_goDefenseTooltip;
    public UILabel m_ulDefenseDesc;
    public UILabel m_ulDefenseTitle;

    /// <summary>
    /// Boss HP bar and the trailing white bar behind it. Upadate_BossHp lowers the white bar at 0.3
    /// per second toward the red value, and ProcUpdateStageStep resets it to full. In GuildRaid,
    /// UpdateUI_Layout sets both bars from the clock instead.
    /// </summary>
    public UISprite m_usBossHpGauge;
    public UISprite m_usBossWhiteGauge;
    public UITexture m_utBossIcon;
    public UILabel m_ulBossName;

    // 길드전투 / 투기장
    public GameObject m_goArenaBattle;
    // 길드전투 / 투기장
    public CpUI_UnitIcon m_UnitIcon_Ally;
    public UISprite[] m_usAllyLamp = new UISprite[3];
    public UISprite m_AllyHPGage;
    public UISprite m_AllyHPGageAfter;
    public UILabel m_ulAllyName;
    public CpUI_UnitIcon m_UnitIcon_Enemy;
    public UISprite[] m_usEnemyLamp = new UISprite[3];
    public UISprite m_EnemyHPGage;
    public UISprite m_EnemyHPGageAfter;
    public UILabel m_ulEnemyName;

    /// <summary>
    /// Round badge. Both versus-info methods load the texture named Img_VS_0 followed by a round
    /// number.
    /// </summary>
    public UITexture m_utRound;

    // 무한 던전
    public GameObject m_goEndlessDungeon_StageInfo;
    /// <summary>
    /// Endless dungeon header: floor index, stage name, elapsed-time score and the gold collected
    /// in the stage.
    /// </summary>
    public UILabel m_ulEndlessDungeon_StageIndex;
    public UILabel m_ulEndlessDungeon_StageName;
    public UISprite m_ulEndlessDungeon_StageBg;
    public UILabel m_ulEndlessDungeon_StageScore;
    public UILabel m_ulEndlessDungeon_StageGold;

    /// <summary>
    /// HUD mode passed to Show and kept in UIState. UpdateUI gives MeetBoss its own branch. Every
    /// other value, Default included, takes the branch that configures the HUD by stage type.
    /// </summary>
    public enum eUIState
    {
        Default = 0,
        Exploring,
        MeetBoss,
        Searching,
        BattleStart,
        SelectEndlessDungeonParty,

        CNT,
    };

    // 보스 등장 연출
    public GameObject m_goMeetBoss;
    /// <summary>
    /// Parts of the boss entrance banner. UpdateUI parks all three at x = Screen.width, and
    /// ProcMeetBoss slides them back to the origin.
    /// </summary>
    public GameObject m_goMeetBoss_Name;
    public GameObject m_goMeetBoss_Area;
    public GameObject m_goMeetBoss_BG;

    public UILabel m_ulMeetBoss_Name;
    public UILabel m_ulMeetBoss_Area;
    public UISprite m_usMeetBoss_BG;
    public UITexture m_utMeetBoss_BG;

    // 길드 레이드
    public GameObject m_goGuildRaid_StageInfo;
    /// <summary>
    /// Guild raid header: the remaining time and the ally damage total, both rewritten each frame
    /// while the guild raid timer runs.
    /// </summary>
    public UILabel m_ulGuildRaid_StageTime;
    public UILabel m_ulGuildRaid_StagePoint;

    // 공용
    public GameObject m_goDefenseSkill;
    /// <summary>
    /// Ten defense skill buttons. Slot i always pairs with aSkillCode[i] of the stage's defense
    /// table and with DefenseDungeon.m_aDefenseSkill[i].
    /// </summary>
    public CpUI_DefenseDungeon_Skill_Slot[] m_DefenseSkill = new CpUI_DefenseDungeon_Skill_Slot[10];

    /// <summary>
    /// The live HUD instance. Only Show sets it, and Show clears it when hiding; null means no HUD
    /// exists.
    /// </summary>
    private static CpUI_Battle m_This;
    /// <summary>
    /// Prefab cached by LoadRes so repeated Show calls reuse it. ReleaseRes drops the reference, so
    /// the next Show loads it again.
    /// </summary>
    private static GameObject m_Res;
    /// <summary>
    /// Mode chosen by the latest Show call. It is static, so it keeps its value after the HUD is
    /// destroyed.
    /// </summary>
    public static eUIState UIState;

    /// <summary>
    /// Number of unit slots filled by the last UpdateUI_Skill run, forced to 1 in RealTimeRaid.
    /// UpdateUI_Layout chooses slot positions from it.
    /// </summary>
    int m_nMemberCnt;

    /// <summary>
    /// Defense-dungeon tutorial picture that CheckTutorial shows or hides.
    /// </summary>
    public UITexture m_utDefenceInfo;

    /// <summary>
    /// Speed toggle. It is visible only where CheckVip grants the speed benefit, and
    /// UpdateUI_DoubleSpeed picks its sprite from the current mode's speed setting.
    /// </summary>
    public GameObject m_goDoubleSpeedRoot;
    public UISprite m_usDoubleSpeed;
    public GameObject m_goDoubleSpeedEffect;

    // RTR
    public GameObject m_goUnitInfo_RTR;
    /// <summary>
    /// Real-time raid party list with one entry per member. UpdateUI_Skill fills it and
    /// SetPlayerInfoPos positions it.
    /// </summary>
    public CpUI_Battle_Unit[] m_aUnit_RTR = new CpUI_Battle_Unit[5];

    // 플레이어 번호 (0~4까지)
    public int m_nPlayerNum = -1;

    /// <summary>
    /// The first UpdateUI_Skill call in the process hides all five slots before binding units, then
    /// clears this flag. Nothing in this class sets it back to true, and being static it outlives
    /// destroyed HUD instances.
    /// </summary>
    public static bool m_bFirstFight = true;
    /// <summary>
    /// Colour given to the percent label when ProcUpdateStageStep resets it to 0%.
    /// </summary>
    private Color m_colBlack = new Color(0.0f, 0.0f, 0.0f, 1.0f);

    /// <summary>
    /// Gate for cooldown refresh. While it is false, Update skips both Update_SkillCoolTime and
    /// Update_DefenseSkillCoolTime. The latter is what counts defense cooldowns down, so those
    /// freeze as well.
    /// </summary>
    public static bool m_bCanUpdateSkillCoolTime = true;

    /// <summary>
    /// Returns the live HUD, or null when Show has not built one or has hidden it.
    /// </summary>
    public static CpUI_Battle GetThis()
    {
        return m_This;
    }

    /// <summary>
    /// Loads the HUD prefab from the UI asset bundle. The as-cast leaves m_Res null when the asset
    /// is missing or is not a GameObject; Show then logs the problem and returns null.
    /// </summary>
    public static void LoadRes()
    {
        m_Res = ResourceMgr.Load("UI", "Battle_UI", eLoadType.AssetBundle) as GameObject;
    }

    /// <summary>
    /// Forgets the cached prefab; an existing HUD instance keeps running.
    /// </summary>
    public static void ReleaseRes()
    {
        m_Res = null;
    }

    /// <summary>
    /// Hides each slot's skill 0 and skill 1 buttons through CpTweenCmd.Active after fDelay
    /// seconds. Special-skill buttons are left as they are, and nothing happens when no HUD exists.
    /// </summary>
    public static void ReleaseEffectObj(float fDelay = 0.0f)
    {
        if (m_This == null)
        {
            return;
        }

        for (int i = 0; i < m_This.m_aUnit.Length; i++)
        {
            if (m_This.m_aUnit[i].m_Skill_0 != null)
            {
                CpTweenCmd.Active(m_This.gameObject, m_This.m_aUnit[i].m_Skill_0, false, fDelay);
            }

            if (m_This.m_aUnit[i].m_Skill_1 != null)
            {
                CpTweenCmd.Active(m_This.gameObject, m_This.m_aUnit[i].m_Skill_1, false, fDelay);
            }
        }
    }

    /// <summary>
    /// Creates, refreshes or removes the HUD. Hiding destroys the instance either at once or after
    /// a fade, and always returns null. Showing builds the instance on first use from the cached
    /// prefab and runs Init_StageInfo only at that point. Every Show call then stores uiState and
    /// re-runs the full UI refresh, the stage-name placement and the defense tutorial check. It
    /// returns the instance, or null when the prefab or its component is missing.
    /// </summary>
    public static CpUI_Battle Show(bool bShow, eUIState uiState = eUIState.Default, bool bDestroyImmediately = false)
    {
        if (false == bShow)
        {
            if (m_This == null)
            {
                return null;
            }

            if (bDestroyImmediately)
            {
                ReleaseEffectObj(0.0f);
                GameObject.Destroy(m_This.gameObject);
            }
            else
            {
                // The fade tween starts first and the destroy is queued 0.4 seconds later, so the
                // fade can play before the object is removed.
                CpTweenCmd.Alpha(m_This.gameObject, 0.3f, 0.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once);
                ReleaseEffectObj(0.0f);
                CpTweenCmd.Destroy(m_This.gameObject, 0.4f);
            }

            // Cleared at once, before any delayed destroy. A Show(true) during the fade therefore
            // builds a fresh instance instead of reusing the dying one.
            m_This = null;
            return null;
        }

        if (m_This == null)
        {
            // The prefab loads lazily here, so calling LoadRes beforehand is optional.
            if (m_Res == null)
            {
                LoadRes();
            }

            if (m_Res == null)
            {
                CpDebug.Log("리소스 없음 Prefabs/UI/Battle");
                return null;
            }

            GameObject curObj = (GameObject)GameObject.Instantiate(m_Res);
            m_This = curObj.GetComponent<CpUI_Battle>();

            if (m_This == null)
            {
                CpDebug.Log("CpUI_Store 없음 Prefabs/UI/Battle");
                return null;
            }

            // The instance is parented under the clipping root, then its local position and scale
            // are reset so the prefab lines up with that root whatever transform it was saved
            // with. UIMgr.AdjustUISize is applied afterwards.
            curObj.transform.parent = UIMgr.UIClipping.transform;
            curObj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            curObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            UIMgr.AdjustUISize(curObj);

            // 스테이지 초기화
            Init_StageInfo();
        }

        // UIState must be set before UpdateUI, which branches on it. UpdateUI_KW runs after
        // Init_StageInfo, so its stage-name position and scale replace the ones Init_StageInfo
        // chose.
        UIState = uiState;
        m_This.UpdateUI();
        UpdateUI_KW();
        m_This.CheckTutorial();

        return m_This;
    }
    /// <summary>
    /// Places and scales the stage-name label for DefenseDungeon, RealTimeRaid or any other type,
    /// then writes the name in the current language. It reads m_This without a null test, so it
    /// needs an existing HUD instance.
    /// </summary>
    public static void UpdateUI_KW()
    {
        if (Stage.m_Stage.tbl.StageType == eStageType.DefenseDungeon)
        {
            m_This.m_ulStageName.transform.localPosition = new Vector3(-43.0f, -6.0f, -10.0f);
            m_This.m_ulStageName.transform.localScale = new Vector3(21.7f, 22.1f, 1.0f);
        }
        else if(Stage.m_Stage.tbl.StageType == eStageType.RealTimeRaid)
        {
            m_This.m_ulStageName.transform.localPosition = new Vector3(-75.0f, 0.0f, -10.0f);
            m_This.m_ulStageName.transform.localScale = new Vector3(21.7f, 22.1f, 1.0f);
        }
        else
        {
            m_This.m_ulStageName.transform.localPosition = new Vector3(1.23f, 0.0f, -10.0f);
            m_This.m_ulStageName.transform.localScale = new Vector3(18.0f, 18.0f, 1.0f);
        }

        Utility.SetTextWithFont(m_This.m_ulStageName, Stage.m_Stage.tbl.Name[(int)Main.m_eLanguage], true);
    }
    /// <summary>
    /// Fills and shows the skill tooltip, or hides it. The title is the given skill's name, but the
    /// description comes from the unit's own skill table at the matching index. That index is found
    /// by comparing names in the current language across Skill[0] to Skill[6]. Story tutorials, or
    /// a missing unit or skill, suppress showing.
    /// </summary>
    public static void ShowToolTip(bool bShow, CUnit unit = null, CSkillData skill = null)
    {
        if (m_This == null)
        {
            return;
        }

        if (bShow)
        {
            if (Tutorial.m_bStoryTutorial)
            {
                return;
            }

            if (unit == null || skill == null)
            {
                return;
            }

            // Example: if the skill's name equals Skill[6]'s name, index 6 supplies both the table
            // and GetSkillLevel(6). If no name matches, slot 0's table and level describe the
            // skill instead.
            int nSkillIdx = 0;
            for (int i = 0; i < 7; ++i)
            {
                if (unit.Skill[i].tbl == null)
                {
                    continue;
                }

                if (unit.Skill[i].tbl.aName[(int)Main.m_eLanguage] == skill.aName[(int)Main.m_eLanguage])
                {
                    nSkillIdx = i;
                    break;
                }
            }

            // Children are found by name under the tooltip object: label_title, label_desc and
            // sprite_bg. The background is only checked for presence.
            UILabel ulTitle = m_This.m_SkillSlotToolTip.transform.Find("label_title").GetComponent<UILabel>();
            UILabel ulDesc = m_This.m_SkillSlotToolTip.transform.Find("label_desc").GetComponent<UILabel>();
            UISprite usBg = m_This.m_SkillSlotToolTip.transform.Find("sprite_bg").GetComponent<UISprite>();

            if (ulTitle == null || ulDesc == null || usBg == null)
            {
                return;
            }

            Utility.SetTextWithFont(ulTitle, skill.aName[(int)Main.m_eLanguage], true);
            Utility.SetTextWithFont(ulDesc, SkillSys.GetSkillDescription(unit.Info, unit.Skill[nSkillIdx].tbl, (byte)unit.Info.GetSkillLevel(nSkillIdx)), true);

            m_This.m_SkillSlotToolTip.SetActive(true);
        }
        else
        {
            m_This.m_SkillSlotToolTip.SetActive(false);
        }
    }

    /// <summary>
    /// Reports whether the tooltip is shown, treating a missing HUD or tooltip object as not shown.
    /// </summary>
    public static bool IsShowToolTip()
    {
        if (m_This == null || m_This.m_SkillSlotToolTip == null)
        {
            return false;
        }

        return NGUITools.GetActive(m_This.m_SkillSlotToolTip);
    }

    /// <summary>
    /// Per-frame refresh in a fixed order: unit cooldowns first. Defense cooldowns follow, only in
    /// DefenseDungeon and only when Stage and its table exist. Then come unit HP bars, arena
    /// totals, the two timers and the real-time raid HP list. Raid and boss gauges are left to
    /// LateUpdate.
    /// </summary>
    void Update()
    {
        if (m_bCanUpdateSkillCoolTime)
        {
            Update_SkillCoolTime();
        }

        if (m_bCanUpdateSkillCoolTime && Stage.m_Stage != null && Stage.m_Stage.tbl != null && Stage.m_Stage.tbl.StageType == eStageType.DefenseDungeon)
        {
            Update_DefenseSkillCoolTime();
        }

        Update_HpGage();

        UpdateArenaBattleHPInfo();

        UpdateEndlessDungeonTimer();
        UpdateGuildRaidTimer();
        
        UpdateRealTimeRaidHPInto();
    }

    public void Update_SkillCoolTime()
    {
        // The reserved-skill icon needs a valid reservation whose actor is still valid. Its mask
        // shows remaining over total cooldown: fCooltime 3.2 seconds ahead with fTotalCooltime 8
        // gives 0.4, and the label shows CeilToInt(3.2) = 4. Once fCooltime is behind Time.time,
        // the mask empties and the label clears.
        if (Stage.m_SkillReserve.IsValid() && Stage.m_SkillReserve.actor != null && Stage.m_SkillReserve.actor.bValid)
        {
            CUnit unit = Stage.m_SkillReserve.actor;
            int nSkillIdx = Stage.m_SkillReserve.nSkillIdx;
            if (unit.Skill[nSkillIdx].fCooltime < Time.time)
            {
                m_usReserveSkillIconMask.fillAmount = 0.0f;
                m_ulReserveSkillCooltime.text = string.Empty;
            }
            else
            {
                m_usReserveSkillIconMask.fillAmount = (unit.Skill[nSkillIdx].fCooltime - Time.time) / unit.Skill[nSkillIdx].fTotalCooltime;

                int nTime = Mathf.CeilToInt(unit.Skill[nSkillIdx].fCooltime - Time.time);
                if (nTime > 0)
                {
                    m_ulReserveSkillCooltime.text = nTime.ToString();
                }
                else
                {
                    m_ulReserveSkillCooltime.text = string.Empty;
                }
            }
        }

        // Slots with no bound unit, or with an invalid one, are skipped and keep their last
        // display.
        for (int i = 0; i < m_aUnit.Length; i++)
        {
            if (m_aUnit[i].m_Unit == null || m_aUnit[i].m_Unit.bValid == false)
            {
                continue;
            }

            // A unit that cannot act shows full masks on all three buttons, blank countdowns for
            // skills 0 and 1, and the active effect off.
            if (m_aUnit[i].m_Unit.CanUseSkill() == false)
            {
                m_aUnit[i].m_usSkill_0_BG.fillAmount = 1.0f;
                m_aUnit[i].m_usSkill_1_BG.fillAmount = 1.0f;
                m_aUnit[i].m_usSkill_Special_BG.fillAmount = 1.0f;

                m_aUnit[i].m_Skill_0_RemainCooltime.text = string.Empty;
                m_aUnit[i].m_Skill_1_RemainCooltime.text = string.Empty;

                m_aUnit[i].m_Skill_ActiveEfx.SetActive(false);
            }
            else
            {
                m_aUnit[i].m_Skill_ActiveEfx.SetActive(true);

                // The special button is timed only while skill 6 exists and the special gauge is
                // full, with nSpecial exactly 1500; otherwise UpdateUI_Skill has hidden that
                // button.
                if (m_aUnit[i].m_Unit.Skill[6].tbl != null && m_aUnit[i].m_Unit.Info.data.nSpecial == 1500)
                {
                    // Each button compares two deadlines. While fCooltime lies ahead, the mask is
                    // remaining time over fTotalCooltime. After it passes, a later fAICooltime
                    // still masks the button, this time divided by the unit table's aCoolTime for
                    // that index. For example, 2.5 seconds left of a 10-second table cooldown
                    // gives 0.25 and the label 3.
                    if (m_aUnit[i].m_Unit.Skill[6].fCooltime < Time.time)
                    {
                        // 오토 생성 쿨타임이 원래 생성된 쿨타임보다 크면 오토 생성 쿨타임 표시
                        if (m_aUnit[i].m_Unit.Skill[6].fAICooltime > Time.time)
                        {
                            m_aUnit[i].m_usSkill_Special_BG.fillAmount = (m_aUnit[i].m_Unit.Skill[6].fAICooltime - Time.time) / m_aUnit[i].m_Unit.Tbl.aCoolTime[6];

                            // 쿨타임 텍스트 갱신
                            int nTime = Mathf.CeilToInt(m_aUnit[i].m_Unit.Skill[6].fAICooltime - Time.time);
                            if (nTime > 0)
                            {
                                m_aUnit[i].m_Skill_Special_RemainCooltime.text = nTime.ToString();
                            }
                            else
                            {
                                m_aUnit[i].m_Skill_Special_RemainCooltime.text = string.Empty;
                            }
                        }
                        // 오토 생성 쿨타임이 끝났다면 원래 생성된 쿨타임 표시
                        else
                        {
                            // A nonzero mask here means the cooldown ended since the last frame,
                            // so the mask is zeroed and ProcCooltimeComplete spawns the finish
                            // effect. Later frames find the mask already at 0 and take the else
                            // branch, so the effect appears once per cooldown.
                            if (m_aUnit[i].m_usSkill_Special_BG.fillAmount != 0.0f)
                            {
                                m_aUnit[i].m_usSkill_Special_BG.fillAmount = 0.0f;
                                m_aUnit[i].m_Skill_Special_RemainCooltime.text = string.Empty;
                                
                                ProcCooltimeComplete(m_aUnit[i].m_Unit, (int) eSkillIdx.SPECIAL);
                            }
                            else
                            {
                                m_aUnit[i].m_usSkill_Special_BG.fillAmount = 0.0f;
                                m_aUnit[i].m_Skill_Special_RemainCooltime.text = string.Empty;
                            }
                        }
                    }
                    // 원래 생성 쿨타임은 남아있는 상황, 원래 생성 쿨타임 표시
                    else
                    {
                        // The main cooldown is still running: 1.1 seconds left of 5 gives a mask
                        // of 0.22 and the label 2.
                        m_aUnit[i].m_usSkill_Special_BG.fillAmount = (m_aUnit[i].m_Unit.Skill[6].fCooltime - Time.time) / m_aUnit[i].m_Unit.Skill[6].fTotalCooltime;

                        // 쿨타임 텍스트 갱신
                        int nTime = Mathf.CeilToInt(m_aUnit[i].m_Unit.Skill[6].fCooltime - Time.time);
                        if (nTime > 0)
                        {
                            m_aUnit[i].m_Skill_Special_RemainCooltime.text = nTime.ToString();
                        }
                        else
                        {
                            m_aUnit[i].m_Skill_Special_RemainCooltime.text = string.Empty;
                        }
                    }

                }

                // 오토 생성 쿨타임
                // 원래 생성 쿨타임
                if (m_aUnit[i].m_Unit.Skill[0].fCooltime < Time.time)
                {
                    // 오토 생성 쿨타임이 원래 생성된 쿨타임보다 크면 오토 생성 쿨타임 표시
                    if (m_aUnit[i].m_Unit.Skill[0].fAICooltime > Time.time)
                    {
                        // Skill 0 repeats the special button's two-deadline logic with its own
                        // mask, label and eSkillIdx.NORMAL_0 for the finish effect.
                        m_aUnit[i].m_usSkill_0_BG.fillAmount = (m_aUnit[i].m_Unit.Skill[0].fAICooltime - Time.time) / m_aUnit[i].m_Unit.Tbl.aCoolTime[0];

                        // 쿨타임 텍스트 갱신
                        int nTime = Mathf.CeilToInt(m_aUnit[i].m_Unit.Skill[0].fAICooltime - Time.time);
                        if (nTime > 0)
                        {
                            m_aUnit[i].m_Skill_0_RemainCooltime.text = nTime.ToString();
                        }
                        else
                        {
                            m_aUnit[i].m_Skill_0_RemainCooltime.text = string.Empty;
                        }
                    }
                    // 오토 생성 쿨타임이 끝났다면 원래 생성된 쿨타임 표시
                    else
                    {
                        if (m_aUnit[i].m_usSkill_0_BG.fillAmount != 0.0f)
                        {
                            m_aUnit[i].m_usSkill_0_BG.fillAmount = 0.0f;
                            m_aUnit[i].m_Skill_0_RemainCooltime.text = string.Empty;

                            // 쿨타임 완료 이펙트 처리
                            ProcCooltimeComplete(m_aUnit[i].m_Unit, (int) eSkillIdx.NORMAL_0);
                        }
                        else
                        {
                            m_aUnit[i].m_usSkill_0_BG.fillAmount = 0.0f;
                            m_aUnit[i].m_Skill_0_RemainCooltime.text = string.Empty;
                        }
                    }
                }
                // 원래 생성 쿨타임은 남아있는 상황, 원래 생성 쿨타임 표시
                else
                {
                    m_aUnit[i].m_usSkill_0_BG.fillAmount = (m_aUnit[i].m_Unit.Skill[0].fCooltime - Time.time) / m_aUnit[i].m_Unit.Skill[0].fTotalCooltime;

                    // 쿨타임 텍스트 갱신
                    int nTime = Mathf.CeilToInt(m_aUnit[i].m_Unit.Skill[0].fCooltime - Time.time);
                    if (nTime > 0)
                    {
                        m_aUnit[i].m_Skill_0_RemainCooltime.text = nTime.ToString();
                    }
                    else
                    {
                        m_aUnit[i].m_Skill_0_RemainCooltime.text = string.Empty;
                    }
                }

                // 오토 생성 쿨타임
                // 원래 생성 쿨타임
                if (m_aUnit[i].m_Unit.Skill[1].fCooltime < Time.time)
                {
                    // 오토 생성 쿨타임이 원래 생성된 쿨타임보다 크면 오토 생성 쿨타임 표시
                    if (m_aUnit[i].m_Unit.Skill[1].fAICooltime > Time.time)
                    {
                        // Skill 1 follows the same pattern with eSkillIdx.NORMAL_1. The three
                        // blocks must change together if the rule changes.
                        m_aUnit[i].m_usSkill_1_BG.fillAmount = (m_aUnit[i].m_Unit.Skill[1].fAICooltime - Time.time) / m_aUnit[i].m_Unit.Tbl.aCoolTime[1];

                        // 쿨타임 텍스트 갱신
                        int nTime = Mathf.CeilToInt(m_aUnit[i].m_Unit.Skill[1].fAICooltime - Time.time);
                        if (nTime > 0)
                        {
                            m_aUnit[i].m_Skill_1_RemainCooltime.text = nTime.ToString();
                        }
                        else
                        {
                            m_aUnit[i].m_Skill_1_RemainCooltime.text = string.Empty;
                        }
                    }
                    // 오토 생성 쿨타임이 끝났다면 원래 생성된 쿨타임 표시
                    else
                    {
                        if (m_aUnit[i].m_usSkill_1_BG.fillAmount != 0.0f)
                        {
                            m_aUnit[i].m_usSkill_1_BG.fillAmount = 0.0f;
                            m_aUnit[i].m_Skill_1_RemainCooltime.text = string.Empty;
                            // 쿨타임 완료 이펙트 처리
                            ProcCooltimeComplete(m_aUnit[i].m_Unit, (int) eSkillIdx.NORMAL_1);
                        }
                        else
                        {
                            m_aUnit[i].m_usSkill_1_BG.fillAmount = 0.0f;
                            m_aUnit[i].m_Skill_1_RemainCooltime.text = string.Empty;
                        }
                    }
                }
                // 원래 생성 쿨타임은 남아있는 상황, 원래 생성 쿨타임 표시
                else
                {
                    m_aUnit[i].m_usSkill_1_BG.fillAmount = (m_aUnit[i].m_Unit.Skill[1].fCooltime - Time.time) / m_aUnit[i].m_Unit.Skill[1].fTotalCooltime;

                    // 쿨타임 텍스트 갱신
                    int nTime = Mathf.CeilToInt(m_aUnit[i].m_Unit.Skill[1].fCooltime - Time.time);
                    if (nTime > 0)
                    {
                        m_aUnit[i].m_Skill_1_RemainCooltime.text = nTime.ToString();
                    }
                    else
                    {
                        m_aUnit[i].m_Skill_1_RemainCooltime.text = string.Empty;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Counts down and displays defense-dungeon skill cooldowns. Slots whose table code is -1, or
    /// whose DefenseDungeon skill has no table, are skipped. Unit skills compare deadlines against
    /// Time.time, but these cooldowns are remaining seconds that this method itself reduces, so
    /// they only advance while Update calls it.
    /// </summary>
    public void Update_DefenseSkillCoolTime()
    {
        CDefenseDungeonData tbl = DefenseDungeonTbl.GetData(Stage.m_Stage.code);
        if (tbl == null)
        {
            return;
        }

        for (int i = 0; i < 10; i++)
        {
            if (tbl.aSkillCode[i] == "-1")
            {
                continue;
            }

            if (DefenseDungeon.m_aDefenseSkill[i].tbl == null)
            {
                continue;
            }

            // Each processed slot starts the frame with a full mask and a blank label, and the
            // branches below then set the real values.
            m_DefenseSkill[i].m_usSkill_BG.fillAmount = 1.0f;
            m_DefenseSkill[i].m_ulCooltime.text = string.Empty;
            
            m_DefenseSkill[i].m_ulCooltime.text = string.Empty;
            
            if (DefenseDungeon.m_aDefenseSkill[i].fCooltime <= 0.0f)
            {
                if (m_DefenseSkill[i].m_usSkill_BG.fillAmount != 0.0f)
                {
                    m_DefenseSkill[i].m_usSkill_BG.fillAmount = 0.0f;
                    m_DefenseSkill[i].m_ulCooltime.text = string.Empty;
                    
                    // Defense slot indexes go up to 9, while m_aUnit has five entries; the slots
                    // past them have no unit entry.
                    if (i < m_aUnit.Length)
                    {
                        ProcCooltimeComplete(m_aUnit[i].m_Unit, (int) eSkillIdx.NORMAL_0);
                    }
                }
                else
                {
                    m_DefenseSkill[i].m_usSkill_BG.fillAmount = 0.0f;
                    m_DefenseSkill[i].m_ulCooltime.text = string.Empty;
                }
            }
            else
            {
                // The mask uses the value from before this frame's decrement: fCooltime 2.5 of 10
                // gives 0.25, then 2.5 − 0.016 = 2.484 leaves the label at 3. The slot reaches the
                // zero branch on the frame after the value drops to 0 or below.
                m_DefenseSkill[i].m_usSkill_BG.fillAmount = DefenseDungeon.m_aDefenseSkill[i].fCooltime / DefenseDungeon.m_aDefenseSkill[i].fTotalCooltime;

                DefenseDungeon.m_aDefenseSkill[i].fCooltime -= Time.deltaTime;

                // 쿨타임 텍스트 갱신
                int nTime = Mathf.CeilToInt(DefenseDungeon.m_aDefenseSkill[i].fCooltime);
                if (nTime > 0)
                {
                    m_DefenseSkill[i].m_ulCooltime.text = nTime.ToString();
                }
                else
                {
                    m_DefenseSkill[i].m_ulCooltime.text = string.Empty;
                }
            }
        }
    }

    /// <summary>
    /// Refreshes three stacked HP bars per slot. White is health plus the three absorb-shield
    /// amounts, over maximum health. Green is health over maximum. Red only moves down here, at 0.3
    /// per second, while it is above green. Example: 600 health, 150 shield and 1000 maximum give
    /// white 0.75 and green 0.6, and a red bar at 0.8 takes about two-thirds of a second to reach
    /// 0.6.
    /// </summary>
    public void Update_HpGage()
    {
        for (int i = 0; i < m_aUnit.Length; i++)
        {
            if (m_aUnit[i].m_Unit == null || m_aUnit[i].m_Unit.bValid == false)
            {
                continue;
            }

            if (m_aUnit[i].m_Unit.Ability[(int)eAbility.Health_Max] != 0.0f)
            {
                // Shield amount is the sum of the AbsorbDmg, AbsorbDmgAD and AbsorbDmgAP
                // continuous effects' fAddValue.
                float fShieldExtraHP = m_aUnit[i].m_Unit.ContEffect[(int)eContEff.AbsorbDmg].fAddValue + 
                                       m_aUnit[i].m_Unit.ContEffect[(int)eContEff.AbsorbDmgAD].fAddValue +
                                       m_aUnit[i].m_Unit.ContEffect[(int)eContEff.AbsorbDmgAP].fAddValue;



                m_aUnit[i].m_usHP_White.fillAmount = (m_aUnit[i].m_Unit.m_nCurHealth + fShieldExtraHP) / m_aUnit[i].m_Unit.Ability[(int)eAbility.Health_Max];
            }

            m_aUnit[i].m_usHp_Green.fillAmount = m_aUnit[i].m_Unit.m_nCurHealth / m_aUnit[i].m_Unit.Ability[(int)eAbility.Health_Max];

            if (m_aUnit[i].m_usHp_Red.fillAmount > m_aUnit[i].m_usHp_Green.fillAmount)
            {
                m_aUnit[i].m_usHp_Red.fillAmount -= Time.deltaTime * 0.3f;
            }
        }
    }

    /// <summary>
    /// Same three-bar refresh for the real-time raid list, skipped entirely while that list is
    /// inactive. The loop bound comes from m_aUnit; both arrays hold five entries.
    /// </summary>
    public void UpdateRealTimeRaidHPInto()
    {
        if (!m_goUnitInfo_RTR.activeSelf) return;

        for (int i = 0; i < m_aUnit.Length; i++)
        {
            if (m_aUnit_RTR[i].m_Unit == null || m_aUnit_RTR[i].m_Unit.bValid == false)
            {
                continue;
            }

            if (m_aUnit_RTR[i].m_Unit.Ability[(int)eAbility.Health_Max] != 0.0f)
            {
                float fShieldExtraHP = m_aUnit_RTR[i].m_Unit.ContEffect[(int)eContEff.AbsorbDmg].fAddValue +
                                       m_aUnit_RTR[i].m_Unit.ContEffect[(int)eContEff.AbsorbDmgAD].fAddValue +
                                       m_aUnit_RTR[i].m_Unit.ContEffect[(int)eContEff.AbsorbDmgAP].fAddValue;

                m_aUnit_RTR[i].m_usHP_White.fillAmount = (m_aUnit_RTR[i].m_Unit.m_nCurHealth + fShieldExtraHP) / m_aUnit_RTR[i].m_Unit.Ability[(int)eAbility.Health_Max];
            }

            m_aUnit_RTR[i].m_usHp_Green.fillAmount = m_aUnit_RTR[i].m_Unit.m_nCurHealth / m_aUnit_RTR[i].m_Unit.Ability[(int)eAbility.Health_Max];

            if (m_aUnit_RTR[i].m_usHp_Red.fillAmount > m_aUnit_RTR[i].m_usHp_Green.fillAmount)
            {
                m_aUnit_RTR[i].m_usHp_Red.fillAmount -= Time.deltaTime * 0.3f;
            }
        }
    }

    /// <summary>
    /// Sets panel visibility for the current UIState and stage type. MeetBoss hides the battle
    /// controls and slots and preloads the banner offscreen. Every other state switches on the
    /// stage type, then refreshes the skill, defense skill, auto, select-all and speed buttons.
    /// Layout runs last in both cases. Each case sets only the objects it names, so anything it
    /// leaves out keeps the state from an earlier call on the same instance.
    /// </summary>
    public void UpdateUI()
    {
        switch (UIState)
        {
            case eUIState.MeetBoss:
                {
                    // 보스 이름
                    Utility.SetTextWithFont(m_ulMeetBoss_Name, Stage.Boss.Info.tbl.aName[(int)Main.m_eLanguage], true);

                    // 스테이지 정보
                    Utility.SetTextWithFont(m_ulMeetBoss_Area, Stage.m_Stage.tbl.Name[(int)Main.m_eLanguage], true);

                    // Loads the banner background texture. Stage.Boss and its table must exist in
                    // this state, because the name above is read from them without a check.
                    CpTweenCmd.Texture(m_utMeetBoss_BG.gameObject, "UITexture_Etc", "Img_Boss_Title", 0.0f, false, eShader.Alpha);

                    // 위치
                    m_goMeetBoss_Name.transform.localPosition = new Vector3(Screen.width, 0.0f, 0.0f);
                    m_goMeetBoss_Area.transform.localPosition = new Vector3(Screen.width, 0.0f, 0.0f);
                    m_goMeetBoss_BG.transform.localPosition = new Vector3(Screen.width, 0.0f, 0.0f);

                    // The banner root stays hidden until ProcMeetBoss starts the slide-in and
                    // activates it.
                    m_goMeetBoss.SetActive(false);

                    m_goComboSkill.SetActive(false);

                    m_Raid.SetActive(false);

                    m_goBtnPause.SetActive(false);
                    m_goBtnChatting.SetActive(false);
                    m_goBtnCamera.SetActive(false);

                    m_goStageGauge.SetActive(false);
                    m_goStageInfo.SetActive(false);

                    UpdateUI_EndlessDungeon_StageInfo(false);

                    for (int i = 0; i < m_aUnit.Length; i++)
                    {
                        m_aUnit[i].gameObject.SetActive(false);
                    }

                    m_goAutoRoot.SetActive(false);

                    m_goDoubleSpeedRoot.SetActive(false);
                }
                break;

            default:
                {
                    m_goMeetBoss.SetActive(false);

                    m_utDefenseMark.gameObject.SetActive(false);

                    switch (Stage.m_Stage.tbl.StageType)
                    {
                        // Raid: the raid panel is on and the stage and endless headers are off.
                        // The boss name shows only when the raid boss and its info exist, and
                        // pause and chat only while Stage is in the Battle state.
                        case eStageType.Raid:
                            m_Raid.SetActive(true);
                            UpdateUI_EndlessDungeon_StageInfo(false);

                            m_goStageGauge.SetActive(false);
                            m_goStageInfo.SetActive(false);

                            if (Stage.RaidBoss != null && Stage.RaidBoss.Info != null)
                            {
                                Utility.SetTextWithFont(m_Raid_Boss_Name, "Lv." + Stage.RaidBoss.Info.data.byLevel.ToString() + " " + Stage.RaidBoss.Name, true);
                                m_Raid_Boss_Name.gameObject.SetActive(true);
                            }
                            else
                            {
                                m_Raid_Boss_Name.gameObject.SetActive(false);
                            }

                            m_goDefenseSkill.SetActive(false);
                            m_goAllSelect.SetActive(false);

                            if (Stage.m_eState == Stage.eState.Battle)
                            {
                                m_goBtnPause.SetActive(true);
                                m_goBtnChatting.SetActive(true);
                            }
                            else
                            {
                                m_goBtnPause.SetActive(false);
                                m_goBtnChatting.SetActive(false);
                            }
                            m_goBtnCamera.SetActive(false);

                            m_goUnitInfo_RTR.SetActive(false);
                            break;

                        // Tutorial: besides hiding most controls, this disables the colliders on
                        // the first three slots' skill buttons and on the combo and reserve
                        // buttons, so none of them can be tapped. Those slots' special masks are
                        // emptied.
                        case eStageType.Tutorial:
                            m_Raid.SetActive(false);

                            m_btnAuto.gameObject.SetActive(false);
                            m_goBtnPause.SetActive(false);
                            m_goBtnChatting.SetActive(false);
                            m_goBtnCamera.SetActive(false);

                            m_goUnitInfo_RTR.SetActive(false);

                            m_goStageGauge.SetActive(false);
                            m_goStageInfo.SetActive(false);

                            UpdateUI_EndlessDungeon_StageInfo(false);

                            m_goDefenseSkill.SetActive(false);
                            m_goAllSelect.SetActive(false);

                            if (m_aUnit[0] != null)
                            {
                                m_aUnit[0].m_usSkill_Special_BG.fillAmount = 0.0f;
                                m_aUnit[0].m_Skill_0.GetComponent<Collider>().enabled = false;
                                m_aUnit[0].m_Skill_1.GetComponent<Collider>().enabled = false;
                                m_aUnit[0].m_Skill_Special.GetComponent<Collider>().enabled = false;
                            }

                            if (m_aUnit[1] != null)
                            {
                                m_aUnit[1].m_usSkill_Special_BG.fillAmount = 0.0f;
                                m_aUnit[1].m_Skill_0.GetComponent<Collider>().enabled = false;
                                m_aUnit[1].m_Skill_1.GetComponent<Collider>().enabled = false;
                                m_aUnit[1].m_Skill_Special.GetComponent<Collider>().enabled = false;
                            }

                            if (m_aUnit[2] != null)
                            {
                                m_aUnit[2].m_usSkill_Special_BG.fillAmount = 0.0f;
                                m_aUnit[2].m_Skill_0.GetComponent<Collider>().enabled = false;
                                m_aUnit[2].m_Skill_1.GetComponent<Collider>().enabled = false;
                                m_aUnit[2].m_Skill_Special.GetComponent<Collider>().enabled = false;
                            }

                            if (m_goComboSkill_Btn != null)
                            {
                                m_goComboSkill_Btn.GetComponent<Collider>().enabled = false;
                            }

                            if (m_goReserveSkill_Btn != null)
                            {
                                m_goReserveSkill_Btn.GetComponent<Collider>().enabled = false;
                            }
                            break;

                        // Guild war: camera button on; the stage, endless, defense and select-all
                        // panels off.
                        case eStageType.GuildWar: // 길드전
                            m_goBtnCamera.SetActive(true);
                            m_Raid.SetActive(false);

                            m_goStageGauge.SetActive(false);
                            m_goStageInfo.SetActive(false);

                            UpdateUI_EndlessDungeon_StageInfo(false);

                            m_goDefenseSkill.SetActive(false);
                            m_goAllSelect.SetActive(false);

                            for (int i = 0; i < m_usAllyLamp.Length; i++)
                            {
                                if (i >= 3)
                                {
                                    m_usAllyLamp[i].gameObject.SetActive(false);
                                    m_usEnemyLamp[i].gameObject.SetActive(false);
                                }
                            }

                            m_goUnitInfo_RTR.SetActive(false);
                            break;

                        // Arena: lamps at index BattleArena.PartyCnt and above are hidden on both
                        // sides. For example, PartyCnt 2 hides lamp 2 for both ally and enemy.
                        case eStageType.BattleArena:// 투기장
                            m_goBtnCamera.SetActive(true);
                            m_Raid.SetActive(false);

                            m_goStageGauge.SetActive(false);
                            m_goStageInfo.SetActive(false);

                            UpdateUI_EndlessDungeon_StageInfo(false);

                            m_goDefenseSkill.SetActive(false);
                            m_goAllSelect.SetActive(false);

                            for (int i = 0; i < m_usAllyLamp.Length; i++)
                            {
                                if (i >= BattleArena.PartyCnt)
                                {
                                    m_usAllyLamp[i].gameObject.SetActive(false);
                                    m_usEnemyLamp[i].gameObject.SetActive(false);
                                }
                            }

                            m_goUnitInfo_RTR.SetActive(false);
                            break;

                        // Endless dungeon: this is the only case that passes true to
                        // UpdateUI_EndlessDungeon_StageInfo, and it turns the camera button on.
                        case eStageType.EndlessDungeon:
                            m_Raid.SetActive(false);

                            m_goStageGauge.SetActive(false);
                            m_goStageInfo.SetActive(false);

                            m_goArenaBattle.SetActive(false);

                            UpdateUI_EndlessDungeon_StageInfo(true);
                            m_goDefenseSkill.SetActive(false);
                            m_goAllSelect.SetActive(false);

                            m_goBtnCamera.SetActive(true);

                            m_goUnitInfo_RTR.SetActive(false);
                            break;

                        case eStageType.HallOfHeroes:
                            m_Raid.SetActive(false);

                            m_goStageGauge.SetActive(false);
                            m_goStageInfo.SetActive(false);

                            m_goArenaBattle.SetActive(false);

                            UpdateUI_EndlessDungeon_StageInfo(false);
                            m_goDefenseSkill.SetActive(false);
                            m_goAllSelect.SetActive(false);

                            m_goBtnCamera.SetActive(true);

                            m_goUnitInfo_RTR.SetActive(false);
                            break;

                        // Defense dungeon: shows the stage info, the defense skill row, select-all
                        // and the defense mark. It hides the attribute icon, stage index, endless
                        // header, camera button and auto root. The stage gauge is switched on and
                        // then off again, so it ends hidden.
                        case eStageType.DefenseDungeon:
                            {
                                m_goStageGauge.SetActive(true);
                                m_Raid.SetActive(false);

                                m_goStageInfo.SetActive(true);

                                m_usStageAttr.gameObject.SetActive(false);

                                m_ulStageIndex.gameObject.SetActive(false);
                            }

                            m_goEndlessDungeon_StageInfo.SetActive(false);
                            UpdateUI_EndlessDungeon_StageInfo(false);

                            m_goBtnCamera.SetActive(false);

                            m_goDefenseSkill.SetActive(true);

                            m_goAllSelect.SetActive(true);

                            // 자동, 가속 버튼 제거
                            m_goAutoRoot.SetActive(false);

                            m_goStageGauge.SetActive(false);

                            // 방어 모드 마크
                            m_utDefenseMark.gameObject.SetActive(true);

                            m_goUnitInfo_RTR.SetActive(false);
                            break;

                        // Wanted: stage gauge and info shown, without the attribute icon or stage
                        // index.
                        case eStageType.Wanted:// 현상 수배
                            {
                                m_goStageGauge.SetActive(true);
                                m_Raid.SetActive(false);

                                m_goStageInfo.SetActive(true);

                                m_usStageAttr.gameObject.SetActive(false);

                                m_ulStageIndex.gameObject.SetActive(false);
                            }

                            m_goEndlessDungeon_StageInfo.SetActive(false);
                            UpdateUI_EndlessDungeon_StageInfo(false);

                            m_goDefenseSkill.SetActive(false);
                            m_goAllSelect.SetActive(false);

                            m_goUnitInfo_RTR.SetActive(false);
                            break;

                        // Trial tower: info header without index, attribute or gauge; pause, chat
                        // and camera buttons on.
                        case eStageType.TrialTower:
                            m_Raid.SetActive(false);
                            m_ulStageIndex.gameObject.SetActive(false);

                            m_goStageGauge.SetActive(false);
                            m_goStageInfo.SetActive(true);

                            m_goArenaBattle.SetActive(false);

                            UpdateUI_EndlessDungeon_StageInfo(false);
                            m_goDefenseSkill.SetActive(false);
                            m_goAllSelect.SetActive(false);

                            m_usStageAttr.gameObject.SetActive(false);

                            m_goBtnPause.SetActive(true);
                            m_goBtnChatting.SetActive(true);
                            m_goBtnCamera.SetActive(true);

                            m_goUnitInfo_RTR.SetActive(false);
                            break;

                        // Event dungeon: the stage gauge is turned on only for non-boss stages.
                        // For boss stages it is left as it was.
                        case eStageType.EventDungeon:
                            {
                                if (Stage.m_Stage.tbl.bossType != eBossType.Boss)
                                {
                                    m_goStageGauge.SetActive(true);
                                }

                                m_Raid.SetActive(false);

                                m_goStageInfo.SetActive(true);

                                m_ulStageIndex.gameObject.SetActive(false);

                                m_goEndlessDungeon_StageInfo.SetActive(false);
                                UpdateUI_EndlessDungeon_StageInfo(false);

                                m_goDefenseSkill.SetActive(false);
                                m_goAllSelect.SetActive(false);

                                m_usStageAttr.gameObject.SetActive(false);

                                m_goBtnPause.SetActive(true);
                                m_goBtnChatting.SetActive(true);
                                m_goBtnCamera.SetActive(true);

                                m_goUnitInfo_RTR.SetActive(false);
                            }
                            break;

                        // Labyrinth: same as the event dungeon, but with the attribute icon shown.
                        case eStageType.Labyrinth:
                            {
                                if (Stage.m_Stage.tbl.bossType != eBossType.Boss)
                                {
                                    m_goStageGauge.SetActive(true);
                                }

                                m_Raid.SetActive(false);

                                m_goStageInfo.SetActive(true);

                                m_usStageAttr.gameObject.SetActive(true);
                                m_ulStageIndex.gameObject.SetActive(false);

                                m_goEndlessDungeon_StageInfo.SetActive(false);
                                UpdateUI_EndlessDungeon_StageInfo(false);

                                m_goDefenseSkill.SetActive(false);
                                m_goAllSelect.SetActive(false);

                                m_goBtnPause.SetActive(true);
                                m_goBtnChatting.SetActive(true);
                                m_goBtnCamera.SetActive(true);

                                m_goUnitInfo_RTR.SetActive(false);
                            }
                            break;

                        // Guild raid: hides the generic headers and the camera button, shows the
                        // guild raid header and fills it through UpdateUI_GuildRaid_StageInfo.
                        case eStageType.GuildRaid:
                            m_Raid.SetActive(false);

                            m_goStageGauge.SetActive(false);
                            m_goStageInfo.SetActive(false);

                            m_goArenaBattle.SetActive(false);

                            UpdateUI_EndlessDungeon_StageInfo(false);
                            m_goDefenseSkill.SetActive(false);
                            m_goAllSelect.SetActive(false);
                            m_ulStageIndex.gameObject.SetActive(false);
                            m_usStageAttr.gameObject.SetActive(false);

                            m_goBtnPause.SetActive(true);
                            m_goBtnChatting.SetActive(true);
                            m_goBtnCamera.SetActive(false);

                            m_goUnitInfo_RTR.SetActive(false);

                            m_goGuildRaid_StageInfo.SetActive(true);
                            UpdateUI_GuildRaid_StageInfo(true);
                            break;

                        // Real-time raid: party list on, combo indicator off, attribute icon on,
                        // camera button off.
                        case eStageType.RealTimeRaid:
                            m_Raid.SetActive(false);

                            m_goStageGauge.SetActive(false);
                            m_goStageInfo.SetActive(true);

                            m_goArenaBattle.SetActive(false);

                            UpdateUI_EndlessDungeon_StageInfo(false);
                            m_goDefenseSkill.SetActive(false);
                            m_goAllSelect.SetActive(false);

                            m_ulStageIndex.gameObject.SetActive(false);
                            m_usStageAttr.gameObject.SetActive(true);

                            m_goBtnPause.SetActive(true);
                            m_goBtnChatting.SetActive(true);
                            m_goBtnCamera.SetActive(false);

                            m_goUnitInfo_RTR.SetActive(true);

                            m_goComboSkill.SetActive(false);
                            break;

                        // Every other stage type gets the generic layout: attribute icon, info
                        // header, pause, chat and camera on. The progress gauge is turned on
                        // unless the stage is a boss stage.
                        default:
                            {
                                if (Stage.m_Stage.tbl.StageType == eStageType.Labyrinth && (Stage.m_RoomSerial != 0))
                                {

                                }
                                else
                                {
                                    if (Stage.m_Stage.tbl.bossType != eBossType.Boss)
                                    {
                                        m_goStageGauge.SetActive(true);
                                    }
                                }

                                m_usStageAttr.gameObject.SetActive(true);
                                m_Raid.SetActive(false);

                                m_goStageInfo.SetActive(true);

                                m_goEndlessDungeon_StageInfo.SetActive(false);
                                UpdateUI_EndlessDungeon_StageInfo(false);

                                m_goDefenseSkill.SetActive(false);
                                m_goAllSelect.SetActive(false);

                                m_goBtnPause.SetActive(true);
                                m_goBtnChatting.SetActive(true);
                                m_goBtnCamera.SetActive(true);

                                m_goUnitInfo_RTR.SetActive(false);
                            }
                            break;
                    }

                    // Content is refreshed after visibility is set. UpdateUI_Skill returns at once
                    // in DefenseDungeon, so there only the defense row is filled.
                    // UpdateUI_DefenseSkill returns when the defense table has no entry for the
                    // stage code.
                    UpdateUI_Skill();
                    UpdateUI_DefenseSkill();
                    UpdateUI_AutoSkill();
                    UpdateUI_AllSelect();
                    UpdateUI_DoubleSpeed();
                }
                break;
        }

        // Layout runs last, so slot positions use the m_nMemberCnt that UpdateUI_Skill has just
        // computed. In the MeetBoss branch, the count from an earlier call is used.
        UpdateUI_Layout();
    }

    /// <summary>
    /// Binds ally units to the slots and their skill buttons. It walks UnitMgr's allies in order,
    /// skipping nulls, units without a table and pets, and gives each accepted unit the next free
    /// slot. Example: allies A, pet P and B put A in slot 0 and B in slot 1, whose buttons get Cmd
    /// Value[0] = 2, the ally index. Unused slots are then hidden and m_nMemberCnt is set. The
    /// method returns at once in DefenseDungeon.
    /// </summary>
    public void UpdateUI_Skill()
    {
        if (Stage.m_Stage != null && Stage.m_Stage.tbl != null && Stage.m_Stage.tbl.StageType == eStageType.DefenseDungeon)
        {
            return;
        }

        if (m_bFirstFight)
        {
            for (int i = 0; i < m_aUnit.Length; i++)
            {
                m_aUnit[i].gameObject.SetActive(false);
            }

            m_bFirstFight = false;
        }

        int allyCnt = 0;
        {
            int allyUnitCnt = UnitMgr.GetAllyCnt();

            for (int i = 0; i < allyUnitCnt; i++)
            {
                // 레이드일 경우 입장 인원에 대한 데이터를 추가 해준다.
                if (RealTimeRaid.m_aMember.Count >= 0 && RealTimeRaid.m_aMember.Count > i)
                {
                    // When the real-time raid member at ally index i has the player's character
                    // name, m_nPlayerNum is set to i. UpdateUI_Layout and SetPlayerInfoPos use
                    // that value.
                    if (User.data.chName == RealTimeRaid.m_aMember[i].m_Data.szName)
                    {
                        m_nPlayerNum = i;
                    }
                }

                CUnit unit = UnitMgr.GetAllyAt(i);

                if (unit == null)
                {
                    continue;
                }

                if (unit.Tbl == null) continue; // 펫같은경우 튜토리얼에 없음

                if (unit.Tbl.unitDataType == eUnitDataType.Pet)
                {
                    continue;
                }

                // Real-time raid: every accepted unit fills the list entry at allyCnt with its
                // icon, plus the member name from RealTimeRaid.m_aMember[i], indexed by ally index
                // rather than by allyCnt. Only the unit whose serial equals the user's leader
                // serial goes on to a regular slot, using the same index as its list entry. The
                // rest just advance allyCnt.
                if (Stage.m_Stage.tbl.StageType == eStageType.RealTimeRaid)
                {
                    m_aUnit_RTR[allyCnt].m_Unit = unit;
                    CpTweenCmd.Texture(m_aUnit_RTR[allyCnt].m_UnitIcon.gameObject, "UITexture_Icon_Unit", unit.Tbl.IconCode, 0.0f, false, eShader.Alpha);
                    m_aUnit_RTR[allyCnt].m_utProfile_BG.gameObject.SetActive(false);

                    m_aUnit_RTR[allyCnt].m_ulPlayerName.gameObject.SetActive(true);
                    Utility.SetTextWithFont(m_aUnit_RTR[allyCnt].m_ulPlayerName, RealTimeRaid.m_aMember[i].m_Data.szName, true);

                    if (unit.Info.data.Serial != User.data.m_nLeaderUnitSerial)
                    {
                        allyCnt++;
                        continue;
                    }
                }
                // 위와 같은 조건이 아닌데 켜져있으므로 꺼준다.
                else
                {
                    // Outside real-time raid, the list entry's name label is switched off.
                    if (m_aUnit_RTR[allyCnt] != null)
                        m_aUnit_RTR[allyCnt].m_ulPlayerName.gameObject.SetActive(false);
                }

                if (!m_aUnit[allyCnt].gameObject.activeSelf)
                {
                    m_aUnit[allyCnt].gameObject.SetActive(true);
                }

                // The unit is bound to the slot and to all three skill icons. Icon 2 carries skill
                // 6, the special.
                m_aUnit[allyCnt].m_Unit = unit;

                // 스킬 슬롯에 유닛정보 셋팅
                for (int k = 0; k < 3; k++)
                {
                    m_aUnit[allyCnt].m_CpUI_SkillIcon[k].m_Unit = unit;
                }

                // 스킬 셋팅
                m_aUnit[allyCnt].m_CpUI_SkillIcon[0].m_SkillTbl = unit.Skill[0].tbl;
                m_aUnit[allyCnt].m_CpUI_SkillIcon[1].m_SkillTbl = unit.Skill[1].tbl;
                m_aUnit[allyCnt].m_CpUI_SkillIcon[2].m_SkillTbl = unit.Skill[6].tbl;

                CpTweenCmd.Texture(m_aUnit[allyCnt].m_UnitIcon.gameObject, "UITexture_Icon_Unit", unit.Tbl.IconCode, 0.0f, false, eShader.Alpha);
                CpTweenCmd.Texture(m_aUnit[allyCnt].m_utProfile_BG.gameObject, "UITexture_Etc", "Img_skill_profile", 0.0f, false, eShader.Alpha);
                CpTweenCmd.Texture(m_aUnit[allyCnt].m_utSkill_0_BG.gameObject, "UITexture_Etc", "Img_skill_round_fix", 0.0f, false, eShader.Alpha);

                // A skill's background is the round frame when the skill exists and the lock
                // portrait when its table is null. Skill 0's frame is set first and replaced by
                // the lock below if needed.
                if (unit.Skill[1].tbl != null)
                {
                    CpTweenCmd.Texture(m_aUnit[allyCnt].m_utSkill_1_BG.gameObject, "UITexture_Etc", "Img_skill_round_fix", 0.0f, false, eShader.Alpha);
                }
                else
                {
                    CpTweenCmd.Texture(m_aUnit[allyCnt].m_utSkill_1_BG.gameObject, "UITexture_SkillPortrait", "Por_skill_round_fix_lock", 0.0f, false, eShader.Alpha);
                }

                if (unit.Skill[0].tbl == null)
                {
                    CpTweenCmd.Texture(m_aUnit[allyCnt].m_utSkill_0_BG.gameObject, "UITexture_SkillPortrait", "Por_skill_round_fix_lock", 0.0f, false, eShader.Alpha);
                }

                // Special gauge is nSpecial over 1500: 750 fills half of it and 1500 fills it
                // completely.
                m_aUnit[allyCnt].m_Special.fillAmount = unit.Info.data.nSpecial / 1500f;

                // A full gauge with a special skill shows the special button in place of the
                // portrait. Its Cmd carries ally index i and skill index 6.
                if (unit.Skill[6].tbl != null && unit.Info.data.nSpecial == 1500)
                {
                    // 예약 스킬이 가능할 경우.
                    if (m_aUnit[allyCnt].m_Skill_Special.activeSelf == false)
                    {
                        m_aUnit[allyCnt].m_Skill_Special.SetActive(true);
                    }

                    m_aUnit[allyCnt].m_utProfile_BG.gameObject.SetActive(false);
                    m_aUnit[allyCnt].m_UnitIcon.gameObject.SetActive(false);

                    m_aUnit[allyCnt].m_Skill_Special_Cmd.Value[0] = i;
                    m_aUnit[allyCnt].m_Skill_Special_Cmd.Value[1] = 6;

                    // This method reruns from Show and from UpdateSpecialGage, so the texture is
                    // reloaded only when the current one is missing or named differently from the
                    // skill's icon.
                    if (m_aUnit[allyCnt].m_utSkill_Special_Icon.material == null || m_aUnit[allyCnt].m_utSkill_Special_Icon.material.mainTexture == null || m_aUnit[allyCnt].m_utSkill_Special_Icon.material.mainTexture.name != unit.Skill[6].tbl.icon)
                    {
                        CpTweenCmd.Texture(m_aUnit[allyCnt].m_utSkill_Special_Icon.gameObject, "UITexture_Icon_Skill", unit.Skill[6].tbl.icon, 0.0f, false, eShader.Alpha);
                    }

                    // The combo indicator is refreshed whenever a special or skill 0 button is set
                    // up.
                    UpdateUI_ComboSkill();
                }
                else
                {
                    // Gauge not full, or no special skill: the portrait returns, the special
                    // button is hidden and its icon is blanked with Por_Empty0000.
                    m_aUnit[allyCnt].m_utProfile_BG.gameObject.SetActive(true);
                    m_aUnit[allyCnt].m_UnitIcon.gameObject.SetActive(true);
                    m_aUnit[allyCnt].m_Skill_Special.SetActive(false);

                    // 비우기
                    CpTweenCmd.Texture(m_aUnit[allyCnt].m_utSkill_Special_Icon.gameObject, "UITexture_SkillPortrait", "Por_Empty0000", 0.0f, false, eShader.Alpha);
                }

                // 0 번 스킬.
                if (unit.Skill[0].tbl != null)
                {
                    if (m_aUnit[allyCnt].m_Skill_0.activeSelf == false)
                    {
                        m_aUnit[allyCnt].m_Skill_0.SetActive(true);
                    }

                    // Skill 0 button: Cmd Value[0] is the ally index and Value[1] is skill index
                    // 0.
                    m_aUnit[allyCnt].m_Skill_0_Cmd.Value[0] = i;
                    m_aUnit[allyCnt].m_Skill_0_Cmd.Value[1] = 0;

                    if ((m_aUnit[allyCnt].m_utSkill_0_Icon.material == null || m_aUnit[allyCnt].m_utSkill_0_Icon.material.mainTexture == null) || m_aUnit[allyCnt].m_utSkill_0_Icon.material.mainTexture.name != unit.Skill[0].tbl.icon)
                    {
                        CpTweenCmd.Texture(m_aUnit[allyCnt].m_utSkill_0_Icon.gameObject, "UITexture_Icon_Skill", unit.Skill[0].tbl.icon, 0.0f, false, eShader.Alpha);
                    }

                    UpdateUI_ComboSkill();
                }
                else
                {
                    // 오픈 예정이라는 뜻으로 서버는 0번에서 튜토리얼을 세팅했음. 그리고 데이터가 Null인 경우는 .tbl을 제대로 참조 못하던지, 이부분에서 스킬 테이블에 튜토리얼을 정상적으로 참조 못하는지 둘 중 하나임. 이 들을 참조하는게 null은 거의 없음. 그러므로 스킬 0번은 튜토리얼이며 온오프만 시켜줌.
                    m_aUnit[allyCnt].m_Skill_0.SetActive(true);
                    // With no skill 0 table, the button stays visible but its icon object is
                    // hidden, leaving the lock background set above.
                    m_aUnit[allyCnt].m_utSkill_0_Icon.gameObject.SetActive(false);
                }

                if (unit.Skill[1].tbl != null)
                {
                    if (m_aUnit[allyCnt].m_Skill_1.activeSelf == false)
                    {
                        m_aUnit[allyCnt].m_Skill_1.SetActive(true);
                    }

                    // Skill 1 button, with Value[1] = 1. Its icon is re-enabled here because the
                    // null-table branch below hides it.
                    m_aUnit[allyCnt].m_Skill_1_Cmd.Value[0] = i;
                    m_aUnit[allyCnt].m_Skill_1_Cmd.Value[1] = 1;

                    if (m_aUnit[allyCnt].m_utSkill_1_Icon.material == null || m_aUnit[allyCnt].m_utSkill_1_Icon.material.mainTexture == null || m_aUnit[allyCnt].m_utSkill_1_Icon.material.mainTexture.name != unit.Skill[1].tbl.icon)
                    {
                        CpTweenCmd.Texture(m_aUnit[allyCnt].m_utSkill_1_Icon.gameObject, "UITexture_Icon_Skill", unit.Skill[1].tbl.icon, 0.0f, false, eShader.Alpha);
                    }

                    m_aUnit[allyCnt].m_utSkill_1_Icon.gameObject.SetActive(true);
                }
                else
                {
                    // 오픈 예정이라는 뜻으로 서버는 1번에서 튜토리얼을 세팅했음. 그리고 데이터가 Null인 경우는 .tbl을 제대로 참조 못하던지, 이부분에서 스킬 테이블에 튜토리얼을 정상적으로 참조 못하는지 둘 중 하나임. 이 들을 참조하는게 null은 거의 없음. 그러므로 스킬 1번은 튜토리얼이며 온오프만 시켜줌.
                    m_aUnit[allyCnt].m_Skill_1.SetActive(true);
                    m_aUnit[allyCnt].m_utSkill_1_Icon.gameObject.SetActive(false);
                }

                allyCnt++;
                // Stops after five slots; any further allies get no slot.
                if (allyCnt >= m_aUnit.Length)
                {
                    break;
                }
            }
        }

        // Null 이라고 판단되는 것들 끄기
        for (int i = allyCnt; i < m_aUnit.Length; i++)
        {
            // Slots after the last filled one are hidden.
            m_aUnit[i].gameObject.SetActive(false);
        }

        // 캐릭터 유무에 따른 포지션 맞추기
        m_nMemberCnt = allyCnt;

        // 실시간 레이드 일 경우 예외 처리를 해준다. 자신 혼자 있는 포지션으로 만들어줌.
        if (Stage.m_Stage.tbl.StageType == eStageType.RealTimeRaid)
        {
            // Real-time raid always lays out as a single member, because only the unit matching
            // the user's leader serial takes a regular slot.
            m_nMemberCnt = 1;
        }
    }

    /// <summary>
    /// Shows a defense skill's name, coloured with NGUI's [FFA900] colour tag, and its description
    /// built with no unit and level 0. Hiding only deactivates the tooltip.
    /// </summary>
    public void UpdateUI_SkillAreaTooltip(bool bShow, CSkillData tbl)
    {
        if (bShow)
        {
            m_goDefenseTooltip.SetActive(true);

            Utility.SetTextWithFont(m_ulDefenseTitle, "[FFA900]" + tbl.aName[(int)Main.m_eLanguage], true);
            Utility.SetTextWithFont(m_ulDefenseDesc, SkillSys.GetSkillDescription(null, tbl, 0), true);
        }
        else
        {
            m_goDefenseTooltip.SetActive(false);
        }
    }

    /// <summary>
    /// Sets up the defense skill row. When the stage has a defense table, it hides all five unit
    /// slots. For each of the ten buttons it then records the slot index in the CpCmd Value[0] and
    /// hides buttons whose code is empty or -1. Otherwise it loads the skill's frame and icon and
    /// records the button's current local position in its CpUI_SkillIcon.
    /// </summary>
    public void UpdateUI_DefenseSkill()
    {
        // 방어
        CDefenseDungeonData tDefenseDungeonData = DefenseDungeonTbl.GetData(Stage.m_Stage.code);
        if (tDefenseDungeonData == null)
        {
            return;
        }

        for (int i = 0; i < m_aUnit.Length; i++)
        {
            m_aUnit[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < 10; i++)
        {
            if (m_DefenseSkill[i] == null)
            {
                continue;
            }

            m_DefenseSkill[i].GetComponent<CpCmd>().Value[0] = i;

            if (tDefenseDungeonData.aSkillCode[i] == string.Empty || tDefenseDungeonData.aSkillCode[i] == "-1")
            {
                m_DefenseSkill[i].gameObject.SetActive(false);
            }
            else
            {
                CSkillData tSkillData = SkillTbl.GetData(tDefenseDungeonData.aSkillCode[i]);
                // A code with no SkillTbl entry leaves the button in whatever state it already
                // had.
                if (tSkillData == null)
                {
                    continue;
                }

                m_DefenseSkill[i].m_CpUI_SkillIcon.m_SkillTbl = tSkillData;

                m_DefenseSkill[i].gameObject.SetActive(true);
                CpTweenCmd.Texture(m_DefenseSkill[i].m_utSkill_BG.gameObject, "UITexture_Etc", "Img_skill_round_fix", 0.0f, false, eShader.Alpha);
                CpTweenCmd.Texture(m_DefenseSkill[i].m_utSkill_Icon.gameObject, "UITexture_Icon_Skill", tSkillData.icon, 0.0f, false, eShader.Alpha);

                CpUI_SkillIcon skillIcon = m_DefenseSkill[i].GetComponent<CpUI_SkillIcon>();
                skillIcon.m_vPos = m_DefenseSkill[i].gameObject.transform.localPosition;

            }
        }
    }

    /// <summary>
    /// Shows the combo icon for the current combo count. Below 2 it is hidden, and counts 2 to 6
    /// load Icon_SkPro0 to Icon_SkPro4, so a count of 4 gives Icon_SkPro2. The texture is set even
    /// in RealTimeRaid, where the root stays hidden.
    /// </summary>
    public void UpdateUI_ComboSkill()
    {
        if (CpUI_SkillHighlight.Get_ComboCount() < 2)
        {
            m_goComboSkill.SetActive(false);
        }
        else
        {
            string strIconName = string.Empty;

            switch (CpUI_SkillHighlight.Get_ComboCount())
            {
                case 2: strIconName += "Icon_SkPro0"; break;
                case 3: strIconName += "Icon_SkPro1"; break;
                case 4: strIconName += "Icon_SkPro2"; break;
                case 5: strIconName += "Icon_SkPro3"; break;
                case 6: strIconName += "Icon_SkPro4"; break;
            }

            CpTweenCmd.Texture(m_utComboIcon.gameObject, "UITexture_Icon_Etc", strIconName, 0.0f, false, eShader.Alpha);

            switch (Stage.m_Stage.tbl.StageType)
            {
                case eStageType.RealTimeRaid:
                    m_goComboSkill.SetActive(false);
                    break;
                default:
                    m_goComboSkill.SetActive(true);
                    break;
            }
        }
    }

    /// <summary>
    /// Moves the reservation marker onto the matching slot's icon for skill 0, 1 or 6; other
    /// indices leave it where it was. Ready or Complete is chosen from the reservation's target
    /// count, and the marker is shown. Every child particle system is rewound with Simulate(0,
    /// withChildren, restart) and then played, so the effect starts over on each call. Only the
    /// first slot bound to the unit is used.
    /// </summary>
    public void UpdateUI_ReserveSkill(CUnit unit, int nSkillIdx)
    {
        for (int i = 0; i < m_aUnit.Length; i++)
        {
            if (m_aUnit[i] == null || m_aUnit[i].m_Unit != unit)
            {
                continue;
            }

            if (nSkillIdx == 0)
            {
                m_SkillReserve.transform.position = m_aUnit[i].m_utSkill_0_Icon.transform.position;
            }
            else if (nSkillIdx == 1)
            {
                m_SkillReserve.transform.position = m_aUnit[i].m_utSkill_1_Icon.transform.position;
            }
            else if (nSkillIdx == 6)
            {
                m_SkillReserve.transform.position = m_aUnit[i].m_utSkill_Special_Icon.transform.position;
            }

            if (Stage.m_SkillReserve.targetList.Count == 0)
            {
                m_SkillReserve_Ready.SetActive(true);
                m_SkillReserve_Complete.SetActive(false);
            }
            else
            {
                m_SkillReserve_Ready.SetActive(false);
                m_SkillReserve_Complete.SetActive(true);
            }

            m_SkillReserve.SetActive(true);

            ParticleSystem[] aPartSys = m_SkillReserve.GetComponentsInChildren<ParticleSystem>();
            for (int k = 0; k < aPartSys.Length; k++)
            {
                aPartSys[k].Simulate(0.0f, true, true);
                aPartSys[k].Play();
            }

            break;
        }
    }

    /// <summary>
    /// Auto-battle button. It stays hidden until that stage entry is unlocked, then is shown
    /// outside DefenseDungeon; in DefenseDungeon it keeps the state UpdateUI gave it. The sprite
    /// and effect then follow User.bAutoSkill.
    /// </summary>
    public void UpdateUI_AutoSkill()
    {
        // 튜토리얼 클리어 후부터 가능
        if (User.aArea[0].aStage[3].bUnlock == false)
        {
            m_goAutoRoot.SetActive(false);
            return;
        }

        // 방어던전에서는 보이지 않도록 함
        if (Stage.m_Stage != null && Stage.m_Stage.tbl != null && Stage.m_Stage.tbl.StageType != eStageType.DefenseDungeon)
        {
            m_goAutoRoot.SetActive(true);
        }

        if (User.bAutoSkill)
        {
            m_btnAuto.spriteName = "Btn_AutoBattle_1";

            m_goAutoEffect.SetActive(true);
        }
        else
        {
            m_btnAuto.spriteName = "Btn_AutoBattle_0";

            m_goAutoEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Select-all button. It is hidden for any stage whose type is not DefenseDungeon; otherwise
    /// its sprite and effect follow whether every unit is selected.
    /// </summary>
    public void UpdateUI_AllSelect()
    {
        if (Stage.m_Stage != null && Stage.m_Stage.tbl != null && Stage.m_Stage.tbl.StageType != eStageType.DefenseDungeon)
        {
            m_goAllSelect.SetActive(false);
            return;
        }

        if (Stage.m_eSelectUnit == Stage.eSelectUnit.All)
        {
            m_usAllSelect.spriteName = "Btn_AllSelect_1";

            m_AllSelectEffect.SetActive(true);
        }
        else
        {
            m_usAllSelect.spriteName = "Btn_AllSelect_0";

            m_AllSelectEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Speed button. It is shown only when CheckVip grants the benefit and the stage is
    /// EndlessDungeon, Labyrinth or Normal. Its sprite and effect then follow the speed stored for
    /// that mode: EndlessDungeon.m_EndlessSpeed, Labyrinth.m_LabyrinthSpeed or
    /// WorldMap.m_ExploreSpeed. For other stage types they are not touched.
    /// </summary>
    public void UpdateUI_DoubleSpeed()
    {
        if (Stage.m_Stage != null && Stage.m_Stage.tbl != null && CheckVip())
        {
            if (Stage.m_Stage.tbl.StageType == eStageType.EndlessDungeon || Stage.m_Stage.tbl.StageType == eStageType.Labyrinth || Stage.m_Stage.tbl.StageType == eStageType.Normal)
            {
                m_goDoubleSpeedRoot.SetActive(true);
            }
            else
            {
                m_goDoubleSpeedRoot.SetActive(false);
            }
        }
        else
        {
            m_goDoubleSpeedRoot.SetActive(false);
        }

        switch (Stage.m_Stage.tbl.StageType)
        {
            case eStageType.EndlessDungeon:
                if (EndlessDungeon.m_EndlessSpeed == eBattleSpeed.Fast)
                {
                    m_usDoubleSpeed.spriteName = "Btn_FastBattle_1";
                    m_goDoubleSpeedEffect.SetActive(true);
                }
                else
                {
                    m_usDoubleSpeed.spriteName = "Btn_FastBattle_0";
                    m_goDoubleSpeedEffect.SetActive(false);
                }
                break;

            case eStageType.Labyrinth:
                if (Labyrinth.m_LabyrinthSpeed == eBattleSpeed.Fast)
                {
                    m_usDoubleSpeed.spriteName = "Btn_FastBattle_1";
                    m_goDoubleSpeedEffect.SetActive(true);
                }
                else
                {
                    m_usDoubleSpeed.spriteName = "Btn_FastBattle_0";
                    m_goDoubleSpeedEffect.SetActive(false);
                }
                break;

            case eStageType.Normal:
                if (WorldMap.m_ExploreSpeed == eBattleSpeed.Fast)
                {
                    m_usDoubleSpeed.spriteName = "Btn_FastBattle_1";
                    m_goDoubleSpeedEffect.SetActive(true);
                }
                else
                {
                    m_usDoubleSpeed.spriteName = "Btn_FastBattle_0";
                    m_goDoubleSpeedEffect.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// Toggles the endless header, then fills it even when hiding. Every fifth stage index reads
    /// Boss; the others read ceil(wIdx / 5), a dash, then the remainder. So wIdx 7 gives 2-2, wIdx
    /// 3 gives 1-3 and wIdx 10 gives Boss. The score is the accumulated time as minutes : seconds,
    /// with hours dropped: 125 seconds and 3725 seconds both show 02 : 05.
    /// </summary>
    public void UpdateUI_EndlessDungeon_StageInfo(bool bShow)
    {
        m_goEndlessDungeon_StageInfo.gameObject.SetActive(bShow);

        if (Stage.m_Stage.tbl == null)
        {
            // When the stage table is missing, a developer message box is opened and the labels
            // keep their previous text.
            MsgBox.Open(eMsgBoxType.Dev, " (UpdateUI_EndlessDungeon_StageInfo-1)", "[BUG]",
                        eCmd.CloseMsgBox, eCmd.CloseMsgBox,
                        "default", "default",
                        "default", -1, -1,
                        "default", eGrade.CNT);
            return;
        }

        if (Stage.m_Stage.tbl == null)
        {
            MsgBox.Open(eMsgBoxType.Dev, " (UpdateUI_EndlessDungeon_StageInfo-2)", "[BUG]",
                        eCmd.CloseMsgBox, eCmd.CloseMsgBox,
                        "default", "default",
                        "default", -1, -1,
                        "default", eGrade.CNT);

            return;
        }

        if ((Stage.m_Stage.tbl.wIdx % 5) == 0)
        {
            Utility.SetTextWithFont(m_ulEndlessDungeon_StageIndex, "Boss", true);
        }
        else
        {
            Utility.SetTextWithFont(m_ulEndlessDungeon_StageIndex, string.Format("{0}-{1}", Mathf.Ceil(Stage.m_Stage.tbl.wIdx / 5f), (Stage.m_Stage.tbl.wIdx % 5).ToString()), true);
        }

        Utility.SetTextWithFont(m_ulEndlessDungeon_StageName, Stage.m_Stage.tbl.Name[(int)Main.m_eLanguage], true);

        // The name label is placed next to the index label through CpLabel.SetLabelPos_Auto, using
        // LEFT sorting and a 15.0 gap.
        CpLabel.SetLabelPos_Auto(CpLabel.eSortType.LEFT, m_ulEndlessDungeon_StageIndex, m_ulEndlessDungeon_StageName, 15.0f);

        // 스코어
        TimeSpan time = TimeSpan.FromSeconds(Stage.m_fEndlessDungeonAccumulateTime);
        Utility.SetTextWithFont(m_ulEndlessDungeon_StageScore, string.Format("{0} : {1}", time.Minutes.ToString("D2"), time.Seconds.ToString("D2")), true);

        // 골드
        Utility.SetTextWithFont(m_ulEndlessDungeon_StageGold, Stage.m_nAccmulateGoldInStage.ToString(), true);
    }

    /// <summary>
    /// Toggles the guild raid header and writes the accumulated time as minutes : seconds :
    /// milliseconds. The last field is TimeSpan's millisecond component, 0 to 999. While the guild
    /// raid timer runs, UpdateGuildRaidTimer rewrites this label every frame as a countdown.
    /// </summary>
    public void UpdateUI_GuildRaid_StageInfo(bool bShow)
    {
        m_goGuildRaid_StageInfo.gameObject.SetActive(bShow);

        TimeSpan time = TimeSpan.FromSeconds(Stage.m_fGuildRaidAccumulateTime);
        Utility.SetTextWithFont(m_ulGuildRaid_StageTime, string.Format("{0} : {1} : {2}", time.Minutes.ToString("D2"), time.Seconds.ToString("D2"), time.Milliseconds.ToString("D2")), true);
    }

    /// <summary>
    /// Updates the unit's special gauge and rebuilds the slots. The cast effect is spawned on the
    /// change to full: the slot's fill was not 1 and the new ratio is exactly 1, which means
    /// nSpecial is 1500. The effect is parented under the slot's skill 0 button at (−94, −122) in
    /// GuildRaid or (43, −23) elsewhere. In RealTimeRaid the list gauge is refreshed too, on each
    /// loop pass before the slot check.
    /// </summary>
    public void UpdateSpecialGage(CUnit unit)
    {
        if (unit == null)
        {
            return;
        }

        for (int i = 0; i < m_aUnit.Length; i++)
        {
            if (Stage.m_Stage.tbl.StageType == eStageType.RealTimeRaid)
            {
                UpdateSpecialGage_RTR(unit);
            }

            if (m_aUnit[i] == null || m_aUnit[i].m_Unit != unit)
            {
                continue;
            }

            float fSpecial = unit.Info.data.nSpecial / 1500f;
            if (m_aUnit[i].m_Special.fillAmount != 1.0f && fSpecial == 1.0f)
            {
                Vector3 vecEfxPos = Vector3.one;

                if (Stage.m_Stage.tbl.StageType == eStageType.GuildRaid)
                    vecEfxPos = new Vector3(-94.0f, -122.0f, 0.0f);
                else
                    vecEfxPos = new Vector3(43.0f, -23.0f, 0.0f);

                CpEffectCtrl efx = EffectMgr.CreateEffect("UI_SkillSlot_Special_cast", vecEfxPos);
                if (efx != null)
                {
                    efx.gameObject.transform.parent = m_aUnit[i].m_Skill_0.transform;
                    efx.gameObject.transform.localPosition = vecEfxPos;
                    efx.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                }
            }

            m_aUnit[i].m_Special.fillAmount = fSpecial;

            UpdateUI_Skill();

            break;
        }
    }

    /// <summary>
    /// Sets the gauge of the real-time raid list entry holding the unit to nSpecial / 1500, then
    /// rebuilds the slots through UpdateUI_Skill.
    /// </summary>
    public void UpdateSpecialGage_RTR(CUnit unit)
    {
        for (int i = 0; i < m_aUnit.Length; i++)
        {
            if (m_aUnit_RTR[i] == null || m_aUnit_RTR[i].m_Unit != unit)
            {
                continue;
            }

            float fSpecial = unit.Info.data.nSpecial / 1500f;
            m_aUnit_RTR[i].m_Special.fillAmount = fSpecial;

            UpdateUI_Skill();

            break;
        }
    }

    /// <summary>
    /// Gauges refreshed after Update: the raid boss, then the ballista and blocker, then the stage
    /// boss bar. Each returns early when its objects are absent.
    /// </summary>
    public void LateUpdate()
    {
        RaidBossUpdate();
        RaidObjectUpdate();
        Upadate_BossHp();
    }

    /// <summary>
    /// Needs the raid boss, its GameObject and the actor camera. With a nonzero maximum health, the
    /// gauge is current over maximum and the label prints both values; 4500 of 9000 gives 0.5.
    /// </summary>
    public void RaidBossUpdate()
    {
        if (Stage.RaidBoss == null || Stage.RaidBoss.gameObject == null || Stage.m_ActorCamera == null)
        {
            return;
        }

        if (Stage.RaidBoss.Ability[(int)eAbility.Health_Max] != 0.0f)
        {
            m_Raid_Boss_Gage.fillAmount = Stage.RaidBoss.m_nCurHealth / Stage.RaidBoss.Ability[(int)eAbility.Health_Max];
            m_Raid_Boss_GageValue.text = string.Format("{0} / {1} ", Stage.RaidBoss.m_nCurHealth, Stage.RaidBoss.Ability[(int)eAbility.Health_Max]);
        }
    }

    /// <summary>
    /// Needs the ballista, the blocker and the actor camera. Each gauge is current energy over
    /// maximum, and the label truncates that ratio to a whole percent: 0.996 prints 99 %. So 100 %
    /// appears only when the gauge is full, which is also when its pair of effects turns on.
    /// </summary>
    public void RaidObjectUpdate()
    {
        if (Stage.Balista == null || Stage.m_ActorCamera == null || Stage.Blocker == null)
        {
            return;
        }

        float fRatio = (float)Stage.Balista.RaidInfo.nCurEnergy / (float)Stage.Balista.RaidInfo.nMaxEnergy;
        m_Raid_Ballista_Gage.fillAmount = fRatio;

        int nRatio = (int)(fRatio * 100.0f);
        Utility.SetTextWithFont(m_Raid_Ballista_GageValue, nRatio.ToString() + " %", true);

        if (m_Raid_Ballista_Gage.fillAmount >= 1.0f)
        {
            m_goRaidEfxBallistar.SetActive(true);
            m_goRaidEfxBallistarOn.SetActive(true);
        }
        else
        {
            m_goRaidEfxBallistar.SetActive(false);
            m_goRaidEfxBallistarOn.SetActive(false);
        }

        {
            float blockerRatio = (float)Stage.Blocker.RaidInfo.nCurEnergy / (float)Stage.Blocker.RaidInfo.nMaxEnergy;
            m_Raid_Blocker_Gage.fillAmount = blockerRatio;

            int blockNum = (int)(blockerRatio * 100.0f);
            Utility.SetTextWithFont(m_Raid_Blocker_GageValue, blockNum.ToString() + " %", true);

            if (m_Raid_Blocker_Gage.fillAmount >= 1.0f)
            {
                m_goRaidEfxBlocker.SetActive(true);
                m_goRaidEfxBlockerOn.SetActive(true);
            }
            else
            {
                m_goRaidEfxBlocker.SetActive(false);
                m_goRaidEfxBlockerOn.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Initialises the stage header once, when Show creates the HUD. Raid stages hide the name and
    /// index. Other stages, when the current area and its table exist, show area-step text, place
    /// the name label by stage type and set the difficulty label from the area type. It then writes
    /// the level and attribute sprite and resets the progress bar to empty.
    /// </summary>
    public static void Init_StageInfo()
    {
        if (m_This == null)
        {
            return;
        }

        if (Stage.m_Stage.tbl.StageType == eStageType.Raid)
        {
            m_This.m_ulStageName.gameObject.SetActive(false);

            m_This.m_ulStageIndex.gameObject.SetActive(false);
        }
        else
        {
            m_This.m_ulStageName.gameObject.SetActive(true);

            if (User.CurArea != null && User.CurArea.tbl != null)
            {
                // Step within the area is wIdx % 10, with 0 mapped to 10, so wIdx 40 is step 10
                // and wIdx 23 is step 3.
                int StageIndex = Stage.m_Stage.tbl.wIdx % 10;

                if (StageIndex == 0)
                {
                    StageIndex = 10;
                }

                int AreaIndex = User.CurArea.tbl.nIdx;

                // The displayed area number subtracts 1 for indexes 8 to 14, 2 for 15 to 33, and
                // 16 for 34 and above. Area index 16 with wIdx 23 shows 14-3; area index 5 with
                // wIdx 40 shows 5-10.
                if (AreaIndex > 7 && AreaIndex < 15)
                {
                    AreaIndex -= 1;
                }
                else if (AreaIndex > 14 && AreaIndex < 34)
                {
                    AreaIndex -= 2;
                }
                else if (AreaIndex >= 34)
                {
                    AreaIndex -= 16;
                }

                Utility.SetTextWithFont(m_This.m_ulStageIndex, AreaIndex.ToString() + "-" + StageIndex.ToString(), true);

                // 스테이지 명칭 라벨 조정
                if (Stage.m_Stage.tbl.StageType == eStageType.Labyrinth)
                {
                    m_This.m_ulStageName.transform.localPosition = new Vector3(-65f, 0.0f, -10.0f);
                    m_This.m_ulStageName.transform.localScale = new Vector3(18.0f, 18.0f, 1.0f);
                }
                else if (Stage.m_Stage.tbl.StageType == eStageType.DefenseDungeon)
                {
                    m_This.m_ulStageName.transform.localPosition = new Vector3(-43.0f, -6.0f, -10.0f);
                    m_This.m_ulStageName.transform.localScale = new Vector3(21.7f, 22.1f, 1.0f);
                }
                else if (Stage.m_Stage.tbl.StageType == eStageType.RealTimeRaid)
                {
                    m_This.m_ulStageName.transform.localPosition = new Vector3(-75.0f, 0.0f, -10.0f);
                    m_This.m_ulStageName.transform.localScale = new Vector3(21.7f, 22.1f, 1.0f);
                }
                else
                {
                    // Generic stage types also resize the index label to 225 wide and place the
                    // name beside it with a 10-unit gap, sorted left.
                    m_This.m_ulStageName.transform.localPosition = new Vector3(-2, 0.0f, -10.0f);
                    m_This.m_ulStageName.transform.localScale = new Vector3(18.0f, 18.0f, 1.0f);
                    
                    CpLabel.ResizeLabel_X(m_This.m_ulStageIndex, 225.0f);
                    CpLabel.SetLabelPos_Auto(CpLabel.eSortType.LEFT, m_This.m_ulStageIndex, m_This.m_ulStageName, 10.0f);
                }

                // Difficulty text comes from the localisation keys STR_DIFFICULTY_03, 04 and 05
                // for Normal, Hero and Legend areas. Any other area type clears the label.
                if (User.CurArea.tbl.areaType == eAreaType.Normal)
                {
                    Utility.SetTextWithFont(m_This.m_ulStageMode, KW.Get("STR_DIFFICULTY_03"), true); // 보통
                }
                else if (User.CurArea.tbl.areaType == eAreaType.Hero)
                {
                    Utility.SetTextWithFont(m_This.m_ulStageMode, KW.Get("STR_DIFFICULTY_04"), true); // 어려움
                }
                else if (User.CurArea.tbl.areaType == eAreaType.Legend)
                {
                    Utility.SetTextWithFont(m_This.m_ulStageMode, KW.Get("STR_DIFFICULTY_05"), true); // 매우 어려움
                }
                else
                {
                    Utility.SetTextWithFont(m_This.m_ulStageMode, string.Empty, true);
                }

                m_This.m_ulStageIndex.gameObject.SetActive(true);
            }
        }

        Utility.SetTextWithFont(m_This.m_ulLvValue, Stage.m_Stage.Level.ToString(), true);
        string sIconName = string.Empty;
        // Attribute sprite is taken from the stage attribute and replaced by Img_tooltip_01 in
        // RealTimeRaid.
        sIconName = UnitProfile.Get_AttributeSpr_L(Stage.m_Stage.tbl.attribute);
        m_This.m_usStageAttr.spriteName = sIconName;

        if (Stage.m_Stage.tbl.StageType == eStageType.RealTimeRaid)
        {
            m_This.m_usStageAttr.spriteName = "Img_tooltip_01";
        }

        CpLabel.SetLabelPos_Auto(CpLabel.eSortType.RIGHT, m_This.m_ulLvValue, m_This.m_ulLvTitle, 6.0f);

        // Empty progress state: bar x scale 0.01, marker at x 82.4 keeping its y and z, and the
        // label at 0%. ProcUpdateStageStep tweens from here.
        Vector3 vecCharScale = m_This.m_usGauge.transform.localScale;
        vecCharScale.x = 0.01f;

        Vector3 vecChrPos = m_This.m_usChar.transform.localPosition;

        Utility.SetTextWithFont(m_This.m_ulPercent, 0.ToString() + "%", true);

        m_This.m_usChar.transform.localPosition = new Vector3(82.4f, vecChrPos.y, vecChrPos.z);
        m_This.m_usGauge.transform.localScale = new Vector3(0.01f, vecCharScale.y, vecCharScale.z);
    }

    /// <summary>
    /// Advances the stage progress bar to Stage.m_Stage.CurProcCnt. At the first step it snaps bar
    /// and marker to the start before anything else. The boss type and step count decide which
    /// number markers appear, where they sit, and the width per step: 480, 240, 160 or 120 for 1 to
    /// 4 steps. Bar scale and marker position are tweened over fGageUpdateDuration, 1.5 seconds by
    /// default. On the final step of a boss stage, with a valid boss in the MeetEnemy state, the
    /// boss HP bar replaces the progress bar.
    /// </summary>
    public static void ProcUpdateStageStep(float fGageUpdateDuration = 1.5f)
    {
        if (m_This == null)
        {
            return;
        }

        float fWidthSize = 0.01f;

        // 값이 없으면 초기화
        if (Stage.m_Stage.CurProcCnt <= 1)
        {
            m_This.m_usGauge.transform.localScale = new Vector3(fWidthSize, m_This.m_usGauge.transform.localScale.y, m_This.m_usGauge.transform.localScale.z);
            // Marker placed at 1% of the bar sprite's inner width past 82.4, the same origin used
            // for the target position below.
            m_This.m_usChar.transform.localPosition = new Vector3(m_This.m_usGauge.GetAtlasSprite().inner.width * 0.01f + 82.4f, m_This.m_usChar.transform.localPosition.y, m_This.m_usChar.transform.localPosition.z);

            CpTweenCmd.Label(m_This.m_ulPercent.gameObject, "0%", m_This.m_colBlack);
        }

        switch (Stage.m_Stage.tbl.bossType)
        {
            case eBossType.Normal:
                {
                    // Normal stages: 1 step uses a width of 480 per step, 2 steps use 240, and any
                    // other count uses 160 with all three numbers shown. For example, 3 steps at
                    // CurProcCnt 2 gives a width of 320.
                    if (Stage.m_Stage.tbl.nStepCnt == 1)
                    {
                        m_This.m_usNumberOne.transform.localPosition = new Vector3(485.0f, -6.0f, 0.0f);
                        m_This.m_usNumberTwo.transform.localPosition = new Vector3(485.0f, -6.0f, 0.0f);

                        m_This.m_usNumberOne.gameObject.SetActive(true);
                        m_This.m_usNumberTwo.gameObject.SetActive(false);
                        m_This.m_usNumberThree.gameObject.SetActive(false);
                        m_This.m_usNumberBoss.gameObject.SetActive(false);

                        fWidthSize = 480.0f * Stage.m_Stage.CurProcCnt;
                    }
                    else if (Stage.m_Stage.tbl.nStepCnt == 2)
                    {
                        m_This.m_usNumberOne.transform.localPosition = new Vector3(260.0f, -6.0f, 0.0f);
                        m_This.m_usNumberTwo.transform.localPosition = new Vector3(485.0f, -6.0f, 0.0f);

                        m_This.m_usNumberOne.gameObject.SetActive(true);
                        m_This.m_usNumberTwo.gameObject.SetActive(true);
                        m_This.m_usNumberThree.gameObject.SetActive(false);
                        m_This.m_usNumberBoss.gameObject.SetActive(false);

                        fWidthSize = 240.0f * Stage.m_Stage.CurProcCnt;
                    }
                    else
                    {
                        m_This.m_usNumberOne.transform.localPosition = new Vector3(170.0f, -6.0f, 0.0f);
                        m_This.m_usNumberTwo.transform.localPosition = new Vector3(330.0f, -6.0f, 0.0f);

                        m_This.m_usNumberOne.gameObject.SetActive(true);
                        m_This.m_usNumberTwo.gameObject.SetActive(true);
                        m_This.m_usNumberThree.gameObject.SetActive(true);
                        m_This.m_usNumberBoss.gameObject.SetActive(false);

                        fWidthSize = 160.0f * Stage.m_Stage.CurProcCnt;
                    }
                }
                break;

            case eBossType.Boss:
                {
                    // Boss stages cover 1, 2, 3 and 4 steps; the Boss marker is shown for 3 and 4.
                    // Any other count matches no case, which leaves the markers untouched and the
                    // width at 0.01.
                    if (Stage.m_Stage.tbl.nStepCnt == 1)
                    {
                        m_This.m_usNumberOne.transform.localPosition = new Vector3(485.0f, -6.0f, 0.0f);
                        m_This.m_usNumberTwo.transform.localPosition = new Vector3(485.0f, -6.0f, 0.0f);

                        m_This.m_usNumberOne.gameObject.SetActive(true);
                        m_This.m_usNumberTwo.gameObject.SetActive(false);
                        m_This.m_usNumberThree.gameObject.SetActive(false);
                        m_This.m_usNumberBoss.gameObject.SetActive(false);

                        fWidthSize = 480.0f * Stage.m_Stage.CurProcCnt;
                    }
                    else if (Stage.m_Stage.tbl.nStepCnt == 3)
                    {
                        m_This.m_usNumberOne.transform.localPosition = new Vector3(170.0f, -6.0f, 0.0f);
                        m_This.m_usNumberTwo.transform.localPosition = new Vector3(330.0f, -6.0f, 0.0f);

                        m_This.m_usNumberOne.gameObject.SetActive(true);
                        m_This.m_usNumberTwo.gameObject.SetActive(true);
                        m_This.m_usNumberThree.gameObject.SetActive(false);
                        m_This.m_usNumberBoss.gameObject.SetActive(true);

                        fWidthSize = 160.0f * Stage.m_Stage.CurProcCnt;
                    }
                    else if (Stage.m_Stage.tbl.nStepCnt == 4)
                    {
                        m_This.m_usNumberOne.transform.localPosition = new Vector3(130.0f, -6.0f, 0.0f);
                        m_This.m_usNumberTwo.transform.localPosition = new Vector3(250.0f, -6.0f, 0.0f);
                        m_This.m_usNumberThree.transform.localPosition = new Vector3(370.0f, -6.0f, 0.0f);

                        m_This.m_usNumberOne.gameObject.SetActive(true);
                        m_This.m_usNumberTwo.gameObject.SetActive(true);
                        m_This.m_usNumberThree.gameObject.SetActive(true);
                        m_This.m_usNumberBoss.gameObject.SetActive(true);

                        fWidthSize = 120.0f * Stage.m_Stage.CurProcCnt;
                    }
                    else if (Stage.m_Stage.tbl.nStepCnt == 2)
                    {
                        m_This.m_usNumberOne.transform.localPosition = new Vector3(260.0f, -6.0f, 0.0f);
                        m_This.m_usNumberTwo.transform.localPosition = new Vector3(485.0f, -6.0f, 0.0f);

                        m_This.m_usNumberOne.gameObject.SetActive(true);
                        m_This.m_usNumberTwo.gameObject.SetActive(true);
                        m_This.m_usNumberThree.gameObject.SetActive(false);
                        m_This.m_usNumberBoss.gameObject.SetActive(false);

                        fWidthSize = 240.0f * Stage.m_Stage.CurProcCnt;
                    }
                }
                break;

            default:
                // Other boss types hide every marker, and the width stays 0.01.
                m_This.m_usNumberOne.gameObject.SetActive(false);
                m_This.m_usNumberTwo.gameObject.SetActive(false);
                m_This.m_usNumberThree.gameObject.SetActive(false);
                m_This.m_usNumberBoss.gameObject.SetActive(false);
                break;
        }

        // Marker position uses its own ratio: the step count reached, clamped to 0 or more, over
        // the step count capped at 100. Example: 2 of 3 with a 480-wide inner sprite gives 320, so
        // the marker targets x 402.4. Values below 0.01 are raised to 0.01.
        int procCnt = (Mathf.Max(0, (int)Stage.m_Stage.CurProcCnt));
        int totalCnt = Mathf.Min(100, Stage.m_Stage.tbl.nStepCnt);
        float stageCntRatio = (float)procCnt / (float)totalCnt;

        // 흰색 그라데이션 텍스처의 최대 크기는 480 로컬컬라이즈 스케일
        float fCharPosX = m_This.m_usGauge.GetAtlasSprite().inner.width * stageCntRatio;

        // 최소 크기 보정
        if (fCharPosX < 0.01f)
        {
            fCharPosX = 0.01f;
        }

        Vector3 vecCurScale = m_This.m_usGauge.transform.localScale;
        // 최소 크기 보정
        if (vecCurScale.x < 0.01)
        {
            vecCurScale.x = 0.01f;
        }

        Vector3 vecCurChrPos = m_This.m_usChar.transform.localPosition;

        
        // Boss 스테이지인 경우 Boss HP
        if (Stage.m_Stage.tbl.bossType == eBossType.Boss && Stage.m_Stage.CurProcCnt == Stage.m_Stage.tbl.nStepCnt && Stage.Boss != null && Stage.Boss.bValid && Stage.m_eState == Stage.eState.MeetEnemy)
        {
            // Boss bar: icon and name are loaded and the progress gauge is hidden.
            CpTweenCmd.Texture(m_This.m_utBossIcon.gameObject, "UITexture_Icon_Unit", Stage.Boss.Info.tbl.IconCode, 0.0f, false, eShader.Alpha);
            Utility.SetTextWithFont(m_This.m_ulBossName, Stage.Boss.Info.tbl.aName[(int)Main.m_eLanguage], true);
            m_This.m_goStageGauge.SetActive(false);
            m_This.m_goBossGauge.SetActive(true);
        }
        else
        {
            m_This.m_goBossGauge.SetActive(false);
        }

        Vector3 vecPos = new Vector3(fCharPosX + 82.4f, vecCurChrPos.y, vecCurChrPos.z);
        // Both tweens use fGageUpdateDuration, so the marker and the bar finish together.
        CpTweenCmd.Position(m_This.m_usChar.gameObject, fGageUpdateDuration, vecPos);

        Vector3 vecScale = new Vector3(fWidthSize, vecCurScale.y, vecCurScale.z);
        CpTweenCmd.Scale(m_This.m_usGauge.gameObject, fGageUpdateDuration, vecScale);

        // The white trailing bar is reset to full, and Upadate_BossHp then lowers it toward the
        // boss's health.
        m_This.m_usBossWhiteGauge.fillAmount = 1.0f;
    }

    /// <summary>
    /// Fills the versus header for guild war. With bShow, it loads the player's arena-party leader
    /// icon and name. When the whole enemy leader chain exists, it also loads the enemy's icon,
    /// grade, attribute, level and name; otherwise the enemy side keeps what it had. The round
    /// badge, lamp sprites and fixed three-lamp positions are set either way. It needs the HUD
    /// instance, since m_This is not tested.
    /// </summary>
    public static void UpdateGuildWarInfo(bool bShow)
    {
        if (bShow)
        {
            m_This.m_UnitIcon_Ally.UpdateUI(User.GetCurPartyLeader(eParty.BattleArena), true, true, true);
            Utility.SetTextWithFont(m_This.m_ulAllyName, User.data.chName, true);

            if (Guild.m_WarEnemyParty != null && Guild.m_WarEnemyParty.CurParty != null && Guild.m_WarEnemyParty.CurParty.Leader != null && Guild.m_WarEnemyParty.CurParty.Leader.tbl != null)
            {
                m_This.m_UnitIcon_Enemy.UpdateUI(Guild.m_WarEnemyParty.CurParty.Leader.tbl.IconCode,
                                                 Guild.m_WarEnemyParty.CurParty.Leader.tbl.grade,
                                                 Guild.m_WarEnemyParty.CurParty.Leader.tbl.attribute,
                                                 Guild.m_WarEnemyParty.CurParty.Leader.data.byLevel);

                Utility.SetTextWithFont(m_This.m_ulEnemyName, Guild.m_WarEnemyParty.strName , false);
            }

            m_This.m_goArenaBattle.gameObject.SetActive(true);
        }
        else
        {
            m_This.m_goArenaBattle.gameObject.SetActive(false);
        }

        int nIndex;

        string sTextureName = "Img_VS_0";
        // Round badge number is the set number plus one, so m_byGW_CurSet 0 loads Img_VS_01.
        nIndex = Guild.m_byGW_CurSet + 1;

        sTextureName += nIndex.ToString();

        CpTweenCmd.Texture(m_This.m_utRound.gameObject, "UITexture_Icon_Etc", sTextureName, 0.0f, false, eShader.Alpha);

        // 파티순서 램프
        switch (Guild.m_byGW_AllyPartyIdx)
        {
            // Lamps by party index: 0 lights all three, 1 turns off lamp 0, and any other value
            // leaves only lamp 2 on.
            case 0:
                m_This.m_usAllyLamp[0].spriteName = "Img_Teamlamp_on";
                m_This.m_usAllyLamp[1].spriteName = "Img_Teamlamp_on";
                m_This.m_usAllyLamp[2].spriteName = "Img_Teamlamp_on";
                break;
            case 1:
                m_This.m_usAllyLamp[0].spriteName = "Img_Teamlamp_off";
                m_This.m_usAllyLamp[1].spriteName = "Img_Teamlamp_on";
                m_This.m_usAllyLamp[2].spriteName = "Img_Teamlamp_on";
                break;
            default:
                m_This.m_usAllyLamp[0].spriteName = "Img_Teamlamp_off";
                m_This.m_usAllyLamp[1].spriteName = "Img_Teamlamp_off";
                m_This.m_usAllyLamp[2].spriteName = "Img_Teamlamp_on";
                break;
        }

        switch (Guild.m_byGW_EnemyPartyIdx)
        {
            case 0:
                m_This.m_usEnemyLamp[0].spriteName = "Img_Teamlamp_on";
                m_This.m_usEnemyLamp[1].spriteName = "Img_Teamlamp_on";
                m_This.m_usEnemyLamp[2].spriteName = "Img_Teamlamp_on";
                break;
            case 1:
                m_This.m_usEnemyLamp[0].spriteName = "Img_Teamlamp_off";
                m_This.m_usEnemyLamp[1].spriteName = "Img_Teamlamp_on";
                m_This.m_usEnemyLamp[2].spriteName = "Img_Teamlamp_on";
                break;
            default:
                m_This.m_usEnemyLamp[0].spriteName = "Img_Teamlamp_off";
                m_This.m_usEnemyLamp[1].spriteName = "Img_Teamlamp_off";
                m_This.m_usEnemyLamp[2].spriteName = "Img_Teamlamp_on";
                break;
        }

        // Lamps sit 25 units apart. Lamp 0 is nearest the other side's lamps and lamp 2 is
        // farthest from them.
        m_This.m_usAllyLamp[0].transform.localPosition = new Vector3(170.0f, 590.0f, 0.0f);
        m_This.m_usEnemyLamp[0].transform.localPosition = new Vector3(727.0f, 590.0f, 0.0f);

        m_This.m_usAllyLamp[1].transform.localPosition = new Vector3(145.0f, 590.0f, 0.0f);
        m_This.m_usEnemyLamp[1].transform.localPosition = new Vector3(752.0f, 590.0f, 0.0f);

        m_This.m_usAllyLamp[2].transform.localPosition = new Vector3(120.0f, 590.0f, 0.0f);
        m_This.m_usEnemyLamp[2].transform.localPosition = new Vector3(777.0f, 590.0f, 0.0f);
    }

    /// <summary>
    /// Arena version of the versus header, reading BattleArena instead of Guild. A single-party
    /// match loads Img_VS_00; otherwise the badge shows the current set plus one. The lamps use the
    /// same on/off rule. Their positions depend on PartyCnt, so the lamps in use take the outer
    /// spots, 120 and 777, first.
    /// </summary>
    public static void UpdateArenaBattleInfo(bool bShow)
    {
        if(bShow)
        {
            m_This.m_UnitIcon_Ally.UpdateUI(User.GetCurPartyLeader(eParty.BattleArena), true, true, true);
            Utility.SetTextWithFont(m_This.m_ulAllyName, User.data.chName, true);


            // 적 파티
            if (BattleArena.m_Enemy != null && BattleArena.m_Enemy.CurParty != null && BattleArena.m_Enemy.CurParty.Leader != null && BattleArena.m_Enemy.CurParty.Leader.tbl != null)
            {
                m_This.m_UnitIcon_Enemy.UpdateUI(
                   BattleArena.m_Enemy.CurParty.Leader.tbl.IconCode,
                   BattleArena.m_Enemy.CurParty.Leader.tbl.grade,
                   BattleArena.m_Enemy.CurParty.Leader.tbl.attribute,
                   BattleArena.m_Enemy.CurParty.Leader.data.byLevel);

                // 적 이름
                Utility.SetTextWithFont(m_This.m_ulEnemyName, BattleArena.m_Enemy.strName, false);
            }

            m_This.m_goArenaBattle.gameObject.SetActive(true);
        }
        else
        {
            m_This.m_goArenaBattle.gameObject.SetActive(false);
        }

        int nIndex;

        if (BattleArena.PartyCnt == 1)
        {
            nIndex = 0;
        }
        else
        {
            nIndex = BattleArena.m_byBA_CurSet + 1;

        }

        string sTextureName = "Img_VS_0";

        sTextureName += nIndex.ToString();

        CpTweenCmd.Texture(m_This.m_utRound.gameObject, "UITexture_Icon_Etc", sTextureName, 0.0f, false, eShader.Alpha);

        // 파티순서 램프
        switch (BattleArena.m_byBA_AllyPartyIdx)
        {
            case 0:
                m_This.m_usAllyLamp[0].spriteName = "Img_Teamlamp_on";
                m_This.m_usAllyLamp[1].spriteName = "Img_Teamlamp_on";
                m_This.m_usAllyLamp[2].spriteName = "Img_Teamlamp_on";
                break;
            case 1:
                m_This.m_usAllyLamp[0].spriteName = "Img_Teamlamp_off";
                m_This.m_usAllyLamp[1].spriteName = "Img_Teamlamp_on";
                m_This.m_usAllyLamp[2].spriteName = "Img_Teamlamp_on";
                break;
            default:
                m_This.m_usAllyLamp[0].spriteName = "Img_Teamlamp_off";
                m_This.m_usAllyLamp[1].spriteName = "Img_Teamlamp_off";
                m_This.m_usAllyLamp[2].spriteName = "Img_Teamlamp_on";
                break;
        }

        switch (BattleArena.m_byBA_EnemyPartyIdx)
        {
            case 0:
                m_This.m_usEnemyLamp[0].spriteName = "Img_Teamlamp_on";
                m_This.m_usEnemyLamp[1].spriteName = "Img_Teamlamp_on";
                m_This.m_usEnemyLamp[2].spriteName = "Img_Teamlamp_on";
                break;
            case 1:
                m_This.m_usEnemyLamp[0].spriteName = "Img_Teamlamp_off";
                m_This.m_usEnemyLamp[1].spriteName = "Img_Teamlamp_on";
                m_This.m_usEnemyLamp[2].spriteName = "Img_Teamlamp_on";
                break;
            default:
                m_This.m_usEnemyLamp[0].spriteName = "Img_Teamlamp_off";
                m_This.m_usEnemyLamp[1].spriteName = "Img_Teamlamp_off";
                m_This.m_usEnemyLamp[2].spriteName = "Img_Teamlamp_on";
                break;
        }

        switch (BattleArena.PartyCnt)
        {
            // One party: lamp 0 takes the outer spot. Two parties: lamps 0 and 1 take the two
            // outer spots. Otherwise all three use the same positions as in guild war.
            case 1:
                m_This.m_usAllyLamp[0].transform.localPosition = new Vector3(120.0f, 590.0f, 0.0f);
                m_This.m_usEnemyLamp[0].transform.localPosition = new Vector3(777.0f, 590.0f, 0.0f);
                break;
            case 2:
                m_This.m_usAllyLamp[0].transform.localPosition = new Vector3(145.0f, 590.0f, 0.0f);
                m_This.m_usEnemyLamp[0].transform.localPosition = new Vector3(752.0f, 590.0f, 0.0f);

                m_This.m_usAllyLamp[1].transform.localPosition = new Vector3(120.0f, 590.0f, 0.0f);
                m_This.m_usEnemyLamp[1].transform.localPosition = new Vector3(777.0f, 590.0f, 0.0f);
                break;
            default:
                m_This.m_usAllyLamp[0].transform.localPosition = new Vector3(170.0f, 590.0f, 0.0f);
                m_This.m_usEnemyLamp[0].transform.localPosition = new Vector3(727.0f, 590.0f, 0.0f);

                m_This.m_usAllyLamp[1].transform.localPosition = new Vector3(145.0f, 590.0f, 0.0f);
                m_This.m_usEnemyLamp[1].transform.localPosition = new Vector3(752.0f, 590.0f, 0.0f);

                m_This.m_usAllyLamp[2].transform.localPosition = new Vector3(120.0f, 590.0f, 0.0f);
                m_This.m_usEnemyLamp[2].transform.localPosition = new Vector3(777.0f, 590.0f, 0.0f);
                break;
        }
    }

    /// <summary>
    /// While the versus header is active, each side's bar is set to total current HP over total
    /// maximum HP from Stage. The trailing bar falls at 0.7 per second but never below the live
    /// bar, and jumps straight up when the live bar rises. Example: trail 0.8, live 0.5 and a frame
    /// time of 0.02 give 0.786.
    /// </summary>
    public void UpdateArenaBattleHPInfo()
    {
        if (NGUITools.GetActive(m_goArenaBattle.gameObject) == false)
        {
            return;
        }

        m_AllyHPGage.fillAmount = ((float)Stage.GetTotalCurHp(eUnitType.Ally) / (float)Stage.GetTotalMaxHp(eUnitType.Ally));

        if (m_AllyHPGage.fillAmount < m_AllyHPGageAfter.fillAmount)
        {
            m_AllyHPGageAfter.fillAmount -= Time.deltaTime * 0.7f;

            if (m_AllyHPGageAfter.fillAmount < m_AllyHPGage.fillAmount)
            {
                m_AllyHPGageAfter.fillAmount = m_AllyHPGage.fillAmount;
            }
        }
        else if (m_AllyHPGage.fillAmount > m_AllyHPGageAfter.fillAmount)
        {
            m_AllyHPGageAfter.fillAmount = m_AllyHPGage.fillAmount;
        }

        m_EnemyHPGage.fillAmount = ((float)Stage.GetTotalCurHp(eUnitType.Enemy) / (float)Stage.GetTotalMaxHp(eUnitType.Enemy));

        if (m_EnemyHPGage.fillAmount < m_EnemyHPGageAfter.fillAmount)
        {
            m_EnemyHPGageAfter.fillAmount -= Time.deltaTime * 0.7f;

            if (m_EnemyHPGageAfter.fillAmount < m_EnemyHPGage.fillAmount)
            {
                m_EnemyHPGageAfter.fillAmount = m_EnemyHPGage.fillAmount;
            }
        }
        else if (m_EnemyHPGage.fillAmount > m_EnemyHPGageAfter.fillAmount)
        {
            m_EnemyHPGageAfter.fillAmount = m_EnemyHPGage.fillAmount;
        }
    }

    /// <summary>
    /// While the endless timer runs, elapsed time is the time since m_fEndlessDungeonStartTime plus
    /// the accumulated time. Start 100, now 160 and 90 accumulated show 02 : 30.
    /// </summary>
    public void UpdateEndlessDungeonTimer()
    {
        if (Stage.EndlessDungeonTimerState)
        {
            float fCurTime = Time.time - Stage.m_fEndlessDungeonStartTime + Stage.m_fEndlessDungeonAccumulateTime;

            TimeSpan time = TimeSpan.FromSeconds(fCurTime);
            Utility.SetTextWithFont(m_ulEndlessDungeon_StageScore, string.Format("{0} : {1}", time.Minutes.ToString("D2"), time.Seconds.ToString("D2")), true);
        }
    }

    /// <summary>
    /// Guild raid countdown and rules, active while the timer runs. Elapsed time is the time since
    /// the start plus the accumulated time, and the label shows 180 seconds minus that. Every 30
    /// seconds since m_fGuildRaidRooptime, the enemies are powered up and that mark is reset. After
    /// 180 elapsed seconds the stage moves to Reward. Until then, each living non-pet enemy's
    /// current health is set to Ability[9] every frame.
    /// </summary>
    public void UpdateGuildRaidTimer()
    {
        if (Stage.GuildRaidTimerState)
        {
            float fCurTime = Time.time - Stage.m_fGuildRaidStartTime + Stage.m_fGuildRaidAccumulateTime;

            TimeSpan time = TimeSpan.FromSeconds(fCurTime);

            TimeSpan toLimitTime = TimeSpan.FromSeconds(180.0);
            // Example: 62.35 seconds elapsed leaves 117.65, shown as 01 : 57 : 65.
            toLimitTime -= time;

            float fClacTime = Time.time - Stage.m_fGuildRaidRooptime;

            // Centiseconds (milliseconds / 10) keep the third field at two digits.
            int MS = (toLimitTime.Milliseconds / 10);

            Utility.SetTextWithFont(m_ulGuildRaid_StageTime, string.Format("{0} : {1} : {2}", toLimitTime.Minutes.ToString("D2"), toLimitTime.Seconds.ToString("D2"), MS.ToString("D2")), true);
            // Ally damage is printed with n0 group separators taken from the current culture.
            Utility.SetTextWithFont(m_ulGuildRaid_StagePoint, Stage.m_nAllyAccuDamage.ToString("n0"), true);

            if (fClacTime > 30.0)
            {
                Stage.GuildRaidEnemyPowerUp();
                Stage.m_fGuildRaidRooptime = Time.time;
            }

            if (time.TotalSeconds > 180.0)
            {
                Stage.ProcChangeState(Stage.eState.Reward);
            }
            else
            {
                for (int i = 0; i < UnitMgr.GetEnemyCnt(); i++)
                {
                    CUnit unit = UnitMgr.GetEnemyAt(i);

                    if (unit == null || unit.Tbl.unitDataType == eUnitDataType.Pet || unit.m_nCurHealth <= 0)
                    {
                        continue;
                    }

                    unit.m_nCurHealth = (int)unit.Ability[9];
                }
            }
        }
    }

    // 통신 성공시 콜백되어 불림
    public void ProcSkillReserveComplete()
    {
        // Alpha is zeroed so the closing 0.2-second TweenAlpha always fades the panel in from
        // transparent. With a valid reservation, the icon is loaded and its holder scales from 2
        // down to 1 over 0.2 seconds with EaseIn.
        m_upReserveSkill.alpha = 0.0f;

        switch (Main.m_eLanguage)
        {
            case eLanguage.KR:
                m_goReserveSkillEffect_KR.SetActive(true);
                break;
            case eLanguage.JP:
                m_goReserveSkillEffect_JP.SetActive(true);
                break;
            default:
                m_goReserveSkillEffect_EN.SetActive(true);
                break;
        }


        if (Stage.m_SkillReserve.IsValid())
        {
            CpTweenCmd.Texture(m_utReserveSkillIcon.gameObject, "UITexture_Icon_Skill", Stage.m_SkillReserve.skillTbl.icon, 0.0f, false, eShader.Alpha);
            
            m_goReserveSkillPos.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
            

            TweenScale scale;

            scale = TweenScale.Begin(m_goReserveSkillPos, 0.2f, new Vector3(1.0f, 1.0f, 1.0f));
            scale.method = UITweener.Method.EaseIn;
        }

        TweenAlpha.Begin(m_upReserveSkill.gameObject, 0.2f, 1.0f);
    }

    /// <summary>
    /// Turns off all three language effects and fades the panel out over 0.1 seconds; the icon is
    /// left as it was set.
    /// </summary>
    public void ProcReleaseSkillReserve()
    {
        m_goReserveSkillEffect_KR.SetActive(false);
        m_goReserveSkillEffect_EN.SetActive(false);
        m_goReserveSkillEffect_JP.SetActive(false);


        TweenAlpha.Begin(m_upReserveSkill.gameObject, 0.1f, 0.0f);
    }

    /// <summary>
    /// Spawns the cooldown-finished effect on every slot bound to the unit:
    /// UI_SkillSlot_GTime_Cmplt when bGlobal is true, UI_SkillSlot_CTime_Cmplt otherwise. It is
    /// parented to the button for NORMAL_0, NORMAL_1 or SPECIAL and placed at that button's local
    /// origin with unit scale. Nothing happens without a HUD or a unit.
    /// </summary>
    public static void ProcCooltimeComplete(CUnit unit, byte bySkillIdx, bool bGlobal = false)
    {
        if (m_This == null || unit == null)
        {
            return;
        }

        for (int i = 0; i < m_This.m_aUnit.Length; i++)
        {
            if (m_This.m_aUnit[i].m_Unit != unit)
            {
                continue;
            }

            CpEffectCtrl efx = null;
            if (bGlobal == false)
                efx = EffectMgr.CreateEffect("UI_SkillSlot_CTime_Cmplt", Vector3.zero);
            else
                efx = EffectMgr.CreateEffect("UI_SkillSlot_GTime_Cmplt", Vector3.zero);

            if (efx != null)
            {
                if (bySkillIdx == (int)eSkillIdx.NORMAL_0)
                {
                    efx.gameObject.transform.parent = m_This.m_aUnit[i].m_Skill_0.transform;
                }
                else if (bySkillIdx == (int)eSkillIdx.NORMAL_1)
                {
                    efx.gameObject.transform.parent = m_This.m_aUnit[i].m_Skill_1.transform;
                }
                else if (bySkillIdx == (int)eSkillIdx.SPECIAL)
                {
                    efx.gameObject.transform.parent = m_This.m_aUnit[i].m_Skill_Special.transform;
                }

                efx.gameObject.transform.localPosition = Vector3.zero;
                efx.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            }
        }
    }

    /// <summary>
    /// Boss HP bar for boss stages other than GuildRaid, where UpdateUI_Layout sets the bar from
    /// the clock. The fill is current health over Ability[9] when that is nonzero, and the white
    /// bar falls at 0.3 per second while it is above the fill.
    /// </summary>
    public void Upadate_BossHp()
    {
        if (Stage.Boss == null)
        {
            return;
        }

        if (Stage.m_Stage.tbl.bossType != eBossType.Boss)
        {
            return;
        }

        if (Stage.m_Stage.tbl.StageType == eStageType.GuildRaid)
        {
            return;
        }

        if (Stage.Boss.Ability[9] != 0.0f)
        {
            m_usBossHpGauge.fillAmount = Stage.Boss.m_nCurHealth / Stage.Boss.Ability[9];

            if (m_usBossWhiteGauge.fillAmount > m_usBossHpGauge.fillAmount)
            {
                m_usBossWhiteGauge.fillAmount -= Time.deltaTime * 0.3f;
            }
        }
    }

    /// <summary>
    /// Slides the banner in from x = Screen.width to the origin over 0.5 seconds with EaseOut. The
    /// name is delayed 0.2 seconds and the area 0.1 seconds, while the background gets no delay
    /// here. The root is activated last, since UpdateUI's MeetBoss branch left it hidden.
    /// </summary>
    public void ProcMeetBoss()
    {
        TweenPosition pos;

        pos = TweenPosition.Begin(m_goMeetBoss_Name, 0.5f, new Vector3(0.0f, 0.0f, 0.0f));
        pos.from = new Vector3(Screen.width, 0.0f, 0.0f);
        pos.delay = 0.2f;
        pos.method = UITweener.Method.EaseOut;

        pos = TweenPosition.Begin(m_goMeetBoss_Area, 0.5f, new Vector3(0.0f, 0.0f, 0.0f));
        pos.from = new Vector3(Screen.width, 0.0f, 0.0f);
        pos.delay = 0.1f;
        pos.method = UITweener.Method.EaseOut;

        pos = TweenPosition.Begin(m_goMeetBoss_BG, 0.5f, new Vector3(0.0f, 0.0f, 0.0f));
        pos.from = new Vector3(Screen.width, 0.0f, 0.0f);
        pos.method = UITweener.Method.EaseOut;

        m_goMeetBoss.SetActive(true);
    }

    public void UpdateUI_Layout()
    {
        switch (Stage.m_Stage.tbl.StageType)
        {
            case eStageType.GuildRaid:
                {
                    // Guild raid: slots are stacked in a column at x 520, from y 190 downward in
                    // steps of 120. Icon, profile and special button move to the slot's left side,
                    // and each slot is scaled to 0.9.
                    m_aUnit[0].transform.localPosition = new Vector3(520.0f, 190.0f, 0.0f);
                    m_aUnit[1].transform.localPosition = new Vector3(520.0f, 70.0f, 0.0f);
                    m_aUnit[2].transform.localPosition = new Vector3(520.0f, -50.0f, 0.0f);
                    m_aUnit[3].transform.localPosition = new Vector3(520.0f, -170.0f, 0.0f);
                    m_aUnit[4].transform.localPosition = new Vector3(520.0f, -290.0f, 0.0f);

                    for (int i = 0; i < m_aUnit.Length; i++)
                    {
                        m_aUnit[i].m_UnitIcon.transform.localPosition = new Vector3(-117.0f, 0.0f, -12.0f);
                        m_aUnit[i].m_utProfile_BG.transform.localPosition = new Vector3(-116.0f, -27.0f, -5.13f);
                        m_aUnit[i].m_Skill_Special.transform.localPosition = new Vector3(-144.0f, 18.0f, 0.0f);
                        m_aUnit[i].transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                    }

                    m_goAutoRoot.transform.localPosition = new Vector3(-566.0f, -168.0f);

                    m_goComboSkill.transform.localPosition = new Vector3(-1151.0f, -193.0f, 0.0f);
                    m_upReserveSkill.transform.localPosition = new Vector3(-1151.0f, -296.0f, 0.0f);
                    m_SkillSlotToolTip.transform.localPosition = new Vector3(-323.0f, -201.0f, -10.0f);

                    // 길드 레이드의 경우 24시에 리셋된다.
                    DateTime dt = DateTime.Now;
                    // The boss bar shows the hours left until midnight on the local clock, over
                    // 24: at 18:xx it is 6/24 = 0.25, and at 0:xx it is 1.
                    float fDefPercent = (float)(24 - dt.Hour) / (float)24;
                    if (fDefPercent <= 0.0f)
                    {
                        fDefPercent = 0.1f;
                    }
                    m_usBossHpGauge.fillAmount = fDefPercent;
                    m_usBossWhiteGauge.fillAmount = fDefPercent;
                }
                break;

            case eStageType.EndlessDungeon:
            case eStageType.Normal:
            case eStageType.Labyrinth:
                {
                    // Row layout: slots are 228 apart, centred on x 0 at y −300, with slot 0 on
                    // the right. Three members give 228, 0 and −228. A count of 0 or above 5
                    // leaves the positions unchanged.
                    switch (m_nMemberCnt)
                    {
                        case 1:
                            m_aUnit[0].transform.localPosition = new Vector3(0.0f, -300.0f, 0.0f);
                            break;
                        case 2:
                            m_aUnit[0].transform.localPosition = new Vector3(114.0f, -300.0f, 0.0f);
                            m_aUnit[1].transform.localPosition = new Vector3(-114.0f, -300.0f, 0.0f);
                            break;
                        case 3:
                            m_aUnit[0].transform.localPosition = new Vector3(228.0f, -300.0f, 0.0f);
                            m_aUnit[1].transform.localPosition = new Vector3(0.0f, -300.0f, 0.0f);
                            m_aUnit[2].transform.localPosition = new Vector3(-228.0f, -300.0f, 0.0f);
                            break;
                        case 4:
                            m_aUnit[0].transform.localPosition = new Vector3(342.0f, -300.0f, 0.0f);
                            m_aUnit[1].transform.localPosition = new Vector3(114.0f, -300.0f, 0.0f);
                            m_aUnit[2].transform.localPosition = new Vector3(-114.0f, -300.0f, 0.0f);
                            m_aUnit[3].transform.localPosition = new Vector3(-342.0f, -300.0f, 0.0f);
                            break;
                        case 5:
                            m_aUnit[0].transform.localPosition = new Vector3(456.0f, -300.0f, 0.0f);
                            m_aUnit[1].transform.localPosition = new Vector3(228.0f, -300.0f, 0.0f);
                            m_aUnit[2].transform.localPosition = new Vector3(0.0f, -300.0f, 0.0f);
                            m_aUnit[3].transform.localPosition = new Vector3(-228.0f, -300.0f, 0.0f);
                            m_aUnit[4].transform.localPosition = new Vector3(-456.0f, -300.0f, 0.0f);
                            break;
                    }

                    for (int i = 0; i < m_aUnit.Length; i++)
                    {
                        m_aUnit[i].m_UnitIcon.transform.localPosition = new Vector3(6.0f, 62.7f, -12.0f);
                        m_aUnit[i].m_utProfile_BG.transform.localPosition = new Vector3(7.31f, 33.4f, -5.13f);
                        m_aUnit[i].m_Skill_Special.transform.localPosition = new Vector3(3.0f, 116.18f, 0.0f);
                        m_aUnit[i].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    }

                    // Without the speed benefit, the auto button sits at y 41. With it, the speed
                    // button takes y 87, the auto button moves to y 4, the combo indicator moves
                    // up 44 and the reserve panel moves down 37.
                    if (CheckVip() == false)
                    {
                        m_goAutoRoot.transform.localPosition = new Vector3(585.0f, 41.0f);

                        m_goComboSkill.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                        m_upReserveSkill.transform.localPosition = new Vector3(0.0f, -77.10764f, 0.0f);
                        m_SkillSlotToolTip.transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);
                    }
                    else
                    {
                        m_goAutoRoot.transform.localPosition = new Vector3(585.0f, 4.0f);
                        m_goDoubleSpeedRoot.transform.localPosition = new Vector3(585.0f, 87.0f);

                        m_goComboSkill.transform.localPosition = new Vector3(0.0f, 44.0f, 0.0f);
                        m_upReserveSkill.transform.localPosition = new Vector3(0.0f, -114.10764f, 0.0f);
                        m_SkillSlotToolTip.transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);
                    }
                }
                break;

            case eStageType.RealTimeRaid:
                    // Needs the m_nPlayerNum found by UpdateUI_Skill's name match; -1 means no
                    // match, and nothing is moved. Otherwise slot m_nPlayerNum goes to the bottom
                    // centre and the party list is laid out.
                    if (m_nPlayerNum < 0)
                        return;

                    m_aUnit[m_nPlayerNum].transform.localPosition = new Vector3(0.0f, -300.0f, 0.0f);
                    
                    SetPlayerInfoPos();
                break;

            default:
                {
                    // Same row layout as the exploration modes, always using the non-speed
                    // positions for the side widgets.
                    switch (m_nMemberCnt)
                    {
                        case 1:
                            m_aUnit[0].transform.localPosition = new Vector3(0.0f, -300.0f, 0.0f);
                            break;
                        case 2:
                            m_aUnit[0].transform.localPosition = new Vector3(114.0f, -300.0f, 0.0f);
                            m_aUnit[1].transform.localPosition = new Vector3(-114.0f, -300.0f, 0.0f);
                            break;
                        case 3:
                            m_aUnit[0].transform.localPosition = new Vector3(228.0f, -300.0f, 0.0f);
                            m_aUnit[1].transform.localPosition = new Vector3(0.0f, -300.0f, 0.0f);
                            m_aUnit[2].transform.localPosition = new Vector3(-228.0f, -300.0f, 0.0f);
                            break;
                        case 4:
                            m_aUnit[0].transform.localPosition = new Vector3(342.0f, -300.0f, 0.0f);
                            m_aUnit[1].transform.localPosition = new Vector3(114.0f, -300.0f, 0.0f);
                            m_aUnit[2].transform.localPosition = new Vector3(-114.0f, -300.0f, 0.0f);
                            m_aUnit[3].transform.localPosition = new Vector3(-342.0f, -300.0f, 0.0f);
                            break;
                        case 5:
                            m_aUnit[0].transform.localPosition = new Vector3(456.0f, -300.0f, 0.0f);
                            m_aUnit[1].transform.localPosition = new Vector3(228.0f, -300.0f, 0.0f);
                            m_aUnit[2].transform.localPosition = new Vector3(0.0f, -300.0f, 0.0f);
                            m_aUnit[3].transform.localPosition = new Vector3(-228.0f, -300.0f, 0.0f);
                            m_aUnit[4].transform.localPosition = new Vector3(-456.0f, -300.0f, 0.0f);
                            break;
                    }

                    for (int i = 0; i < m_aUnit.Length; i++)
                    {
                        m_aUnit[i].m_UnitIcon.transform.localPosition = new Vector3(6.0f, 62.7f, -12.0f);
                        m_aUnit[i].m_utProfile_BG.transform.localPosition = new Vector3(7.31f, 33.4f, -5.13f);
                        m_aUnit[i].m_Skill_Special.transform.localPosition = new Vector3(3.0f, 116.18f, 0.0f);
                        m_aUnit[i].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    }

                    m_goAutoRoot.transform.localPosition = new Vector3(585.0f, 41.0f);

                    m_goComboSkill.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                    m_upReserveSkill.transform.localPosition = new Vector3(0.0f, -77.10764f, 0.0f);
                    m_SkillSlotToolTip.transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);
                }
                break;
        }
    }

    /// <summary>
    /// Defense dungeon tutorial picture, hidden outside DefenseDungeon. Inside it, when
    /// Defence_Dungeon_0 is not yet done, Tutorial.SendTutorial(1) is called and the picture is
    /// shown in KR, JP, CH, or EN for any other language. When the tutorial is done, the picture
    /// keeps its previous state.
    /// </summary>
    public void CheckTutorial()
    {
        if (Stage.m_Stage.tbl.StageType != eStageType.DefenseDungeon)
        {
            m_utDefenceInfo.gameObject.SetActive(false);
            return;
        }

        if (Tutorial.CheckTutorial(eTutorial_IgnoreQuter.Defence_Dungeon_0) == false)
        {
            Tutorial.SendTutorial(1);

            m_utDefenceInfo.gameObject.SetActive(true);

            string strTexture = string.Empty;
            switch (Main.m_eLanguage)
            {
                case eLanguage.KR:
                    strTexture = "Img_DefenseDungeon_Tuto_Kr";
                    break;
                case eLanguage.JP:
                    strTexture = "Img_DefenseDungeon_Tuto_Jp";
                    break;
                case eLanguage.CH:
                    strTexture = "Img_DefenseDungeon_Tuto_Ch";
                    break;
                default:
                    strTexture = "Img_DefenseDungeon_Tuto_En";
                    break;
            }

            CpTweenCmd.Texture(m_utDefenceInfo.gameObject, "UITexture_Etc", strTexture, 0.0f, false, eShader.Alpha);
        }
    }

    /// <summary>
    /// Only EndlessDungeon, Labyrinth and Normal ask User.IsVipBenefit for the speed benefit of
    /// their content type; every other stage type returns false.
    /// </summary>
    public bool CheckVip()
    {
        bool bService = false;
        
        switch (Stage.m_Stage.tbl.StageType)
        {
            case eStageType.EndlessDungeon:
                bService = User.IsVipBenefit(eVipBenefitType.eVBT_Speed, eVipContentsType.eVCT_EndlessDungeon);
                break;
            case eStageType.Labyrinth:
                bService = User.IsVipBenefit(eVipBenefitType.eVBT_Speed, eVipContentsType.eVCT_Labyrinth);
                break;
            case eStageType.Normal:
                bService = User.IsVipBenefit(eVipBenefitType.eVBT_Speed, eVipContentsType.eVCT_Normal);
                break;
        }

        return bService;
    }

    /// <summary>
    /// Lays out the real-time raid list. The player's entry goes to (−472, 160) with larger bars
    /// and icon. The others stack below it from y 80 in steps of 65, in member order; with player
    /// 1, members 0, 2, 3 and 4 land at y 80, 15, −50 and −115. vPos2 and vPos4 are applied as
    /// local scales, not positions.
    /// </summary>
    public void SetPlayerInfoPos()
    {
        Vector3 vPos1 = new Vector3(-79, 29, 0);
        Vector3 vPos2 = new Vector3(210, 10, 1);

        Vector3 vPos3 = new Vector3(-81, 27, 0);
        Vector3 vPos4 = new Vector3(180, 8, 0);

        int desCount = 0;

        for (int i = 0; i < 5; i++)
        {
            // 나 자신 일 경우 위치는 한장 자리에 만들어준다.
            if (i == m_nPlayerNum)
            {
                m_aUnit_RTR[m_nPlayerNum].gameObject.transform.localPosition = new Vector3(-472, 160, 0);// 공격대장 게이지 위치.
                m_aUnit_RTR[m_nPlayerNum].m_usHp_Green.transform.localPosition = vPos1;
                m_aUnit_RTR[m_nPlayerNum].m_usHp_Green.transform.localScale = vPos2;
                m_aUnit_RTR[m_nPlayerNum].m_usHp_Red.transform.localPosition = vPos1;
                m_aUnit_RTR[m_nPlayerNum].m_usHp_Red.transform.localScale = vPos2;
                m_aUnit_RTR[m_nPlayerNum].m_usHP_White.transform.localPosition = vPos1;
                m_aUnit_RTR[m_nPlayerNum].m_usHP_White.transform.localScale = vPos2;
                        
                m_aUnit_RTR[m_nPlayerNum].m_UnitIcon.transform.localPosition = new Vector3(-129, 43, -12);
                m_aUnit_RTR[m_nPlayerNum].m_UnitIcon.transform.localScale = new Vector3(75, 70, 1);
                m_aUnit_RTR[m_nPlayerNum].m_Special.transform.localPosition = new Vector3(-79, 18, 0);
                m_aUnit_RTR[m_nPlayerNum].m_Special.transform.localScale = new Vector3(210, 7, 1);
                m_aUnit_RTR[m_nPlayerNum].m_usRTR_Gague_BG.transform.localPosition = new Vector3(-84, 24.6f, 0);
                m_aUnit_RTR[m_nPlayerNum].m_usRTR_Gague_BG.transform.localScale = new Vector3(220, 27, 1);
            }
                // 나 이외의 유저
            else
            {
                // 공대원 위치.
                m_aUnit_RTR[i].gameObject.transform.localPosition = new Vector3(-478,80 - 65*desCount,0);
                m_aUnit_RTR[i].m_usHp_Green.transform.localPosition = vPos3;
                m_aUnit_RTR[i].m_usHp_Green.transform.localScale = vPos4;
                m_aUnit_RTR[i].m_usHp_Red.transform.localPosition = vPos3;
                m_aUnit_RTR[i].m_usHp_Red.transform.localScale = vPos4;
                m_aUnit_RTR[i].m_usHP_White.transform.localPosition = vPos3;
                m_aUnit_RTR[i].m_usHP_White.transform.localScale = vPos4;
                        
                        
                m_aUnit_RTR[i].m_UnitIcon.transform.localPosition = new Vector3(-129, 43, -12);
                m_aUnit_RTR[i].m_UnitIcon.transform.localScale = new Vector3(60, 55, 0);
                        
                m_aUnit_RTR[i].m_Special.transform.localPosition = new Vector3(-81, 20, 0);
                m_aUnit_RTR[i].m_Special.transform.localScale = new Vector3(180, 6, 1);

                m_aUnit_RTR[i].m_usRTR_Gague_BG.transform.localPosition = new Vector3(-84, 24, 0);
                m_aUnit_RTR[i].m_usRTR_Gague_BG.transform.localScale = new Vector3(186, 20, 1);

                // 공대원 카운팅
                desCount++;
            }
        }
    }
}
