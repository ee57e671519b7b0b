/*
 * Opens one shared help popup and fills its title and body labels with localized text chosen by a
 * help-topic value. A few topics also add an arena reward list, two command buttons, a
 * language-specific image or a top-layer placement. Show is the entry point: on first use it
 * creates the popup from an asset bundle and stores it in the static m_This, then runs Init, which
 * hides the optional elements, followed by UpdateUI. UpdateUI does the topic-specific setup, then
 * calls SetLabel to set and reveal the text and UpdateUI_Pos to place the list and image below the
 * body text, whose height is known only once that text is set. Show(false) destroys the popup and
 * runs ProcCloseUI to undo the topic's effects on other UI.
 */
using UnityEngine;

/// <summary>
/// Only one instance is kept, in m_This. Calling Show(true) again while it is open reuses that
/// instance and rebuilds its contents for the new topic instead of creating a second popup.
/// </summary>
public class CpUI_HelpMsgBox : MonoBehaviour
{
    #region UI

    /// <summary>
    /// Every topic uses the title and body labels, while only BattleArena shows the rank and reward
    /// labels. Init hides all four, and SetLabel re-enables the ones its case sets.
    /// </summary>
    [SerializeField]
    public UILabel m_ulTitle;
    [SerializeField]
    public UILabel m_ulInfo;
    [SerializeField]
    public UILabel m_ulRank;
    [SerializeField]
    public UILabel m_ulReward;
    [SerializeField]
    public GameObject m_goInfo;
    [SerializeField]
    public GameObject m_goList;

    /// <summary>
    /// Both buttons stay hidden unless the topic is Subscribe, where UpdateUI gives them their
    /// commands and SetLabel gives them their captions.
    /// </summary>
    [SerializeField]
    public GameObject m_goBtnLeft;
    [SerializeField]
    public GameObject m_goBtnRight;
    [SerializeField]
    public UILabel m_ulBtnLeft;
    [SerializeField]
    public UILabel m_ulBtnRight;

    /// <summary>
    /// This texture is shown under the text for MedalUpgrade. Init does not touch it, so for other
    /// topics it keeps whatever visibility the prefab or an earlier call left, except BattleArena,
    /// whose SetLabel case hides it.
    /// </summary>
    [SerializeField]
    public UITexture m_utDesc;

    #endregion
    
    /// <summary>
    /// Unity replaces this initial array with the one stored in the prefab when it deserializes the
    /// component, so the number of reward rows comes from the prefab. Init and UpdateUI index every
    /// entry, so no element may be left empty.
    /// </summary>
    [SerializeField]
    public CpUI_ArenaDailyReward[] m_cpReward = new CpUI_ArenaDailyReward[22];
    /// <summary>
    /// This holds the current topic. Show writes it before UpdateUI branches on it, and ProcCloseUI
    /// reads it on close to know which effects to undo.
    /// </summary>
    public eHelpMsgState m_eHelpMsgState;
    /// <summary>
    /// Show receives the topic as a plain int and casts it to this enum, so callers pass the
    /// numeric position: BattleArena is 0, each following member is one higher, and
    /// RealTimeRaid_StageSelect is 31.
    /// </summary>
    public enum eHelpMsgState
    {
        BattleArena = 0,
        Raid,
        Endless,
        HallOfHeroes,
        Wanted,
        Labyrinth,
        Attendance,
        UnitUpgrade,
        UnitSuccession,
        UnitEvolution,
        UnitTranscendence,
        NewAttendance,
        ComeBackAttendance,
        TrialTower,
        Store,
        Subscribe,
        GuildAttend,
        GuildContribute,
        GuildRaid,
        GuildStore,
        GuildWar,
        Chain,
        RefreshStore,
        DefenseDungeon,
        MedalUpgrade,
        UnitEnchant,
        Mission,
        EventAttendance,
        RealTimeRaid_Ranking,
        SoulScroll,
        SoulStoneMix,
        RealTimeRaid_StageSelect,
        /// <summary>
        /// This is the member count, 32, and no switch has a case for it. Passing it, or any int
        /// outside 0 to 31, leaves every optional element hidden by Init and sets no text.
        /// </summary>
        CNT
    }

    // 싱글톤으로 구현 하자..
    static public CpUI_HelpMsgBox m_This = null;

    // UI 를 보여줄지 말아야 할지를 결정짓는 함수 입니다..
    static public CpUI_HelpMsgBox Show(bool bShow, int HelpState = 0, int nValue = 0)
    {
        // On close, nothing happens if no popup exists. Unity's Destroy only takes effect at the
        // end of the frame, so ProcCloseUI can still read m_eHelpMsgState afterwards. Clearing
        // m_This lets the next Show(true) build a fresh popup.
        if (bShow == false)
        {
            if (m_This == null) return null;
            Destroy(m_This.gameObject);
            m_This.ProcCloseUI();

            m_This = null;
            return null;
        }

        // 처음 만들때만...
        if (m_This == null)
        {
            // Loads the popup prefab from the "UI" asset bundle and instantiates it, which happens
            // only while no instance is stored in m_This.
            GameObject original = ResourceMgr.Instantiate(
                "UI",
                "helpMsgBox",
                eLoadType.AssetBundle
                );

            // The prefab must carry this component on its root object; otherwise the call logs and
            // returns null.
            m_This = original.GetComponent<CpUI_HelpMsgBox>();
            if (m_This == null)
            {
                CpDebug.Log("CpUI_Chatting 없음 Prefabs/UI/helpMsgBox");
                return null;
            }
            // Parenting under the clipping root places the popup in the UI hierarchy, and the z of
            // -400 sets its depth there, though the Chain topic later moves it to -170. Resetting
            // local scale to 1 undoes any scale change caused by reparenting.
            original.transform.parent = UIMgr.UIClipping.transform;
            original.transform.localPosition = new Vector3(0, 0, -400f);
            original.transform.localScale = new Vector3(1, 1, 1);

            // UIMgr resizes the new popup for the screen, and this happens only once, at creation.
            UIMgr.AdjustUISize(original);
        }
        // The topic must be stored before UpdateUI, which branches on it. Init runs first so
        // elements left visible by a previous topic start hidden.
        m_This.m_eHelpMsgState = (eHelpMsgState)HelpState;
        m_This.Init();
        m_This.UpdateUI(nValue);

        // Returns the live instance so callers can adjust it further; both the failure path above
        // and the close path return null.
        return m_This;
    }
    /// <summary>
    /// Resets visibility only, not text, so a topic that shows a label without setting its text
    /// displays whatever text was there before. m_utDesc, m_goInfo and m_goList are not touched.
    /// </summary>
    public void Init()
    {
        m_ulTitle.gameObject.SetActive(false);
        m_ulInfo.gameObject.SetActive(false);
        m_ulRank.gameObject.SetActive(false);
        m_ulReward.gameObject.SetActive(false);
        m_goBtnLeft.SetActive(false);
        m_goBtnRight.SetActive(false);

        // Every reward row starts hidden; only the BattleArena branch of UpdateUI turns rows back
        // on.
        for (int i = 0; i < m_cpReward.Length; i++)
            m_cpReward[i].gameObject.SetActive(false);
    }
    /// <summary>
    /// Chooses the title and body strings for the current topic, sets them through
    /// Utility.SetTextWithFont and makes both labels visible. Most text comes from KW.Get with a
    /// fixed key, but a few topics pick their key from the state other screens hold when the popup
    /// opens.
    /// </summary>
    public void SetLabel()
    {
        switch (m_eHelpMsgState)
        {
            // This is the only topic that uses all four labels: rule title, rule text, and the
            // rank and reward headings above the reward rows that UpdateUI fills.
            case eHelpMsgState.BattleArena:
                Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_BA_RULENAME"), true, true);
                Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_BA_RULE"), true, true);
                Utility.SetTextWithFont(m_ulRank, KW.Get("STR_BA_RANK01"), true, true);
                Utility.SetTextWithFont(m_ulReward, KW.Get("STR_MESSAGE_27_21"), true, true);

                m_ulTitle.gameObject.SetActive(true);
                m_ulInfo.gameObject.SetActive(true);
                m_ulRank.gameObject.SetActive(true);
                m_ulReward.gameObject.SetActive(true);
                m_utDesc.gameObject.SetActive(false);
                break;

            case eHelpMsgState.Endless:

                Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_MSG_HINTDIMENSION00"), true, true);
                Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_HINTDIMENSION00"), true, true);
                m_ulTitle.gameObject.SetActive(true);
                m_ulInfo.gameObject.SetActive(true);
                break;

            case eHelpMsgState.HallOfHeroes:
                Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_MSG_HINTHEROARENA00"), true, true);
                Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_HINTHEROARENA00"), true, true);
                m_ulTitle.gameObject.SetActive(true);
                m_ulInfo.gameObject.SetActive(true);
                break;

            case eHelpMsgState.Labyrinth:
                Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_MSG_HINTLABYRINTH00"), true, true);
                Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_HINTLABYRINTH00"), true, true);
                m_ulTitle.gameObject.SetActive(true);
                m_ulInfo.gameObject.SetActive(true);
              break;

            // The text depends on the current CpUI_BattleInfo screen state. The three real-time
            // raid ranking and reward states get the same text as RealTimeRaid_Ranking, and any
            // other state gets the raid hint.
            case eHelpMsgState.Raid:
                if (CpUI_BattleInfo.m_UIState == CpUI_BattleInfo.eUIState.Real_Raid_Rank_Friend
                    || CpUI_BattleInfo.m_UIState == CpUI_BattleInfo.eUIState.Real_Raid_Rank_Total
                    || CpUI_BattleInfo.m_UIState == CpUI_BattleInfo.eUIState.Real_Raid_Reward)
                {
                    Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_RAID_STRING00"), true, true);
                    Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_RAID_STRING01"), true, true);
                    m_ulTitle.gameObject.SetActive(true);
                    m_ulInfo.gameObject.SetActive(true);
                }
                else
                {
                    Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_MSG_HINTRAID00"), true, true);
                    Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_HINTRAID00"), true, true);
                    m_ulTitle.gameObject.SetActive(true);
                    m_ulInfo.gameObject.SetActive(true);
                }
                break;

            case eHelpMsgState.Wanted:
                Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_MSG_HINTWANTED00"), true, true);
                Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_HINTWANTED00"), true, true);
                m_ulTitle.gameObject.SetActive(true);
                m_ulInfo.gameObject.SetActive(true);		
                break;

		    case eHelpMsgState.Attendance:
                Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_MSG_HINTATTENDANCE00"), true, true);
                Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_MSG_HINTATTENDANCE01"), true, true);
                m_ulTitle.gameObject.SetActive(true);
                m_ulInfo.gameObject.SetActive(true);
                break;

            case eHelpMsgState.UnitUpgrade:
                // Pet upgrades get a different body text but share the title key with other units.
                if (UnitUpgrade.m_eUpGradeUnit == UnitUpgrade.eUpGradeUnit.Pet)
                {
                    Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_PET19"), true, true);
                    Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_UNITUPGRADE_Info01"), true, true);
                }
                else
                {
                    Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_UNITUPGRADE_Info00"), true, true);
                    Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_UNITUPGRADE_Info01"), true, true);
                }
                m_ulTitle.gameObject.SetActive(true);
                m_ulInfo.gameObject.SetActive(true);
                break;
            case eHelpMsgState.UnitSuccession:
                if (UnitSuccession.m_eUnit == eUnitDataType.Pet)
                {
                    Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_PET27"), true, true);
                    Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_PET26"), true, true);
                }
                else
                {
                    Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_SUCCESSION_Info00"), true, true);
                    Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_SUCCESSION_Info01"), true, true);
                }
                m_ulTitle.gameObject.SetActive(true);
                m_ulInfo.gameObject.SetActive(true);

                break;
            case eHelpMsgState.UnitEvolution:
                if (UnitEvolution.m_eUnit == eUnitDataType.Pet)
                {
                    Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_PET18"), true, true);
                    Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_PET25"), true, true);
                }
                else
                {
                    // Any of the four awakening screen states switches to the awakening text;
                    // every other evolution screen state uses the regular evolution text.
                    switch(CpUI_UnitEvolution.UIState)
                    {
                        case CpUI_UnitEvolution.eState.Awaken_BaseUnit:
                        case CpUI_UnitEvolution.eState.Awaken_Material:
                        case CpUI_UnitEvolution.eState.Awaken_Result:
                        case CpUI_UnitEvolution.eState.Awaken_Default:
                            Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_AROUSAL04"), true, true);
                            Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_AROUSAL05"), true, true);
                            break;

                        default:
                            Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_UNITEVOLUTION_Info01"), true, true);
                            Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_UNITEVOLUTION_Info00"), true, true);
                            break;
                    }
                    
                }
                m_ulTitle.gameObject.SetActive(true);
                m_ulInfo.gameObject.SetActive(true);

                break;
            case eHelpMsgState.UnitEnchant:
                // For pets no text is set here, yet the labels below are still made visible, so
                // they show whatever text they held before.
                if (UnitEnchant.m_eUnit == eUnitDataType.Pet)
                {
                    // 펫에는 마석강화가 없음..
                }
                else
                {
                    Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_ENHANCE05"), true, true);
                    Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_ENHANCE06"), true, true);
                }
                m_ulTitle.gameObject.SetActive(true);
                m_ulInfo.gameObject.SetActive(true);

                break;

            case eHelpMsgState.UnitTranscendence:
                if (UnitTranscendence.m_eUnit == eUnitDataType.Pet)
                {
                    Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_PET17"), true, true);
                    Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_PET24"), true, true);
                }
                else
                {
                    Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_TRANSCENDENCE_Info00"), true, true);
                    Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_TRANSCENDENCE_Info01"), true, true);
                }

                m_ulTitle.gameObject.SetActive(true);
                m_ulInfo.gameObject.SetActive(true);
                break;
            case eHelpMsgState.NewAttendance:
                Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_MSG_ATTENDANCENEW02"), true, true);
                Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_ATTENDANCENEW02"), true, true);
                m_ulTitle.gameObject.SetActive(true);
                m_ulInfo.gameObject.SetActive(true);
                break;
            case eHelpMsgState.ComeBackAttendance:
                Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_MSG_ATTENDANCENEW03"), true, true);
                Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_ATTENDANCENEW03"), true, true);
                m_ulTitle.gameObject.SetActive(true);
                m_ulInfo.gameObject.SetActive(true);
                break;
            case eHelpMsgState.TrialTower:
                Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_MSG_TRIALTOWER00"), true, true);
                Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_TRIALTOWER01"), true, true);
                m_ulTitle.gameObject.SetActive(true);
                m_ulInfo.gameObject.SetActive(true);
                break;
            case eHelpMsgState.GuildStore:
                Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_GUILD81"), true, true);
                Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_GUILD45"), true, true);
                m_ulTitle.gameObject.SetActive(true);
                m_ulInfo.gameObject.SetActive(true);
                break;
            case eHelpMsgState.GuildWar:
                Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_GUILD80"), true, true);
                Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_GUILD74"), true, true);
                m_ulTitle.gameObject.SetActive(true);
                m_ulInfo.gameObject.SetActive(true);
                break;
            case eHelpMsgState.Chain:
                Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_CHAIN_05"), true, true);
                Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_CHAIN_04"), true, true);
                m_ulTitle.gameObject.SetActive(true);
                m_ulInfo.gameObject.SetActive(true);
                break;

            // The body key comes from Store.m_strHelp and goes through KW.Get, but
            // Store.m_strTitle is used as the title text directly, without a lookup.
            case eHelpMsgState.Store:
                Utility.SetTextWithFont(m_ulInfo, KW.Get(Store.m_strHelp), true, true);
                Utility.SetTextWithFont(m_ulTitle, Store.m_strTitle, true, true);
                m_ulTitle.gameObject.SetActive(true);
                m_ulInfo.gameObject.SetActive(true);
                break;

            // Besides the title and body, this sets the captions of the two buttons; UpdateUI
            // wires their commands and makes them visible.
            case eHelpMsgState.Subscribe:
                Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_SUBSCRIBE_MSG01"), true, true);
                Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_SUBSCRIBE_MSG00"), true, true);
                Utility.SetTextWithFont(m_ulBtnLeft, KW.Get("STR_HEROBUYBT00"), true, true);
                Utility.SetTextWithFont(m_ulBtnRight, KW.Get("HT_MESSAGE_8_3"), true, true);

                m_ulTitle.gameObject.SetActive(true);
                m_ulInfo.gameObject.SetActive(true);
                break;
            case eHelpMsgState.GuildAttend:
                Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_MSG_GUILD46"), true, true);
                Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_GUILD48"), true, true);
                m_ulTitle.gameObject.SetActive(true);
                m_ulInfo.gameObject.SetActive(true);
                break;
            case eHelpMsgState.GuildContribute:
                Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_MSG_GUILD47"), true, true);
                Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_GUILD53"), true, true);
                m_ulTitle.gameObject.SetActive(true);
                m_ulInfo.gameObject.SetActive(true);
                break;
            case eHelpMsgState.GuildRaid:
                Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_GUILDRAID_MSG03"), true, true);
                Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_GUILD72"), true, true);
                m_ulTitle.gameObject.SetActive(true);
                m_ulInfo.gameObject.SetActive(true);
                break;
            case eHelpMsgState.RefreshStore:
                Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_REFRESHSTORE_04"), true, true);
                Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_REFRESHSTORE_03"), true, true);
                m_ulTitle.gameObject.SetActive(true);
                m_ulInfo.gameObject.SetActive(true);
                break;

            case eHelpMsgState.DefenseDungeon:
                Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_DefenseDungeon_05"), true, true);
                Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_DefenseDungeon_04"), true, true);
                m_ulTitle.gameObject.SetActive(true);
                m_ulInfo.gameObject.SetActive(true);
                break;

            case eHelpMsgState.MedalUpgrade:
                Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_GRADE0015"), true, true);
                Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_GRADE0014"), true, true);
                m_ulTitle.gameObject.SetActive(true);
                m_ulInfo.gameObject.SetActive(true);
                break;

            case eHelpMsgState.Mission:
                // Only the Knight and Guild tabs set text; for any other tab the labels are shown
                // with their previous text.
                switch(CpUI_Mission.m_tabState)
                {
                    case CpUI_Mission.eTabType.Knight:
                        Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_Mission028"), true, true);
                        Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_Mission026"), true, true);
                        break;

                    case CpUI_Mission.eTabType.Guild:
                        Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_Mission029"), true, true);
                        Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_Mission027"), true, true);
                        break;
                }

                m_ulTitle.gameObject.SetActive(true);
                m_ulInfo.gameObject.SetActive(true);
                break;

            case eHelpMsgState.RealTimeRaid_Ranking:
                Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_RAID_STRING00"), true, true);
                Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_RAID_STRING01"), true, true);
                m_ulTitle.gameObject.SetActive(true);
                m_ulInfo.gameObject.SetActive(true);
                break;

            case eHelpMsgState.EventAttendance:
                Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_EVENT_ATTENDANCE01"), true, true);
                Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_EVENT_ATTENDANCE00"), true, true);
                m_ulTitle.gameObject.SetActive(true);
                m_ulInfo.gameObject.SetActive(true);
                break;

            case eHelpMsgState.SoulScroll:
                Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_SOUL19"), true, true);
                Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_SOUL18"), true, true);
                m_ulTitle.gameObject.SetActive(true);
                m_ulInfo.gameObject.SetActive(true);
                break;
            case eHelpMsgState.SoulStoneMix:
                Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_SOUL22"), true, true);
                Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_SOUL21"), true, true);
                m_ulTitle.gameObject.SetActive(true);
                m_ulInfo.gameObject.SetActive(true);
                break;
            case eHelpMsgState.RealTimeRaid_StageSelect:
                Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_RAID_STRING05"), true, true);
                Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_RAID_STRING04"), true, true);
                m_ulTitle.gameObject.SetActive(true);
                m_ulInfo.gameObject.SetActive(true);
                break;
        }
    }
    /// <summary>
    /// Does the topic-specific setup, then calls SetLabel and UpdateUI_Pos in that order. SetLabel
    /// must come first because UpdateUI_Pos measures the body label, whose height depends on the
    /// text just set. Only the Subscribe topic reads nValue.
    /// </summary>
    public void UpdateUI(int nValue)
    {
        switch (m_eHelpMsgState)
        {
            case eHelpMsgState.BattleArena:
                // 보상을 보여 주어야 한다..
                for (int i = 0; i < m_cpReward.Length; i++)
                {
                    // The row is switched on first, so the two checks below only need to switch it
                    // off again.
                    m_cpReward[i].gameObject.SetActive(true);
                    // Only the first third of the daily arena table is used, with integer
                    // division. With 60 table rows, rows 0 to 19 are filled and any later entries
                    // of m_cpReward are hidden; with 61 rows the limit is still 20. Entry i is
                    // filled from table row i.
                    if (i >= BArenaDailyTbl.GetCount() / 3) // 3개 배틀 아레나
                    {
                        m_cpReward[i].gameObject.SetActive(false);
                        continue;
                    }

                    CBArenaDailyData tbl = BArenaDailyTbl.GetData(i);
                    // A missing table entry hides its row instead of leaving old content on
                    // screen.
                    if (tbl == null)
                    {
                        m_cpReward[i].gameObject.SetActive(false);
                        continue;
                    }

                    m_cpReward[i].UpdateUI(tbl);
                }
                break;

            case eHelpMsgState.Subscribe:
                // The left button gets the command "UseStore" with nValue in Value[0], so its
                // CpCmd must already have a Value array of at least one element. The right button
                // gets "HelpClose".
                m_goBtnLeft.GetComponent<CpCmd>().UICmd = "UseStore";
                m_goBtnLeft.GetComponent<CpCmd>().Value[0] = nValue;
                m_goBtnRight.GetComponent<CpCmd>().UICmd = "HelpClose";

                m_goBtnLeft.SetActive(true);
                m_goBtnRight.SetActive(true);
                break;

            case eHelpMsgState.Chain:
                // Moves the whole popup to the GUI_TOP_TRAY layer and pulls it to z -170,
                // overriding the -400 set in Show. It goes through m_This, which is this instance
                // when UpdateUI is reached through Show.
                Utility.SetLayer(m_This.gameObject, LayerMask.NameToLayer("GUI_TOP_TRAY"), true);
                m_This.transform.localPosition = new Vector3(0f, 0f, -170f);

                // If the unit tooltip is open, its unit camera is switched off while the popup is
                // up; ProcCloseUI switches it back on when a Chain popup closes.
                if (TooltipUnit.IsShow())
                    TooltipUnit.GetThis().m_UnitCam.gameObject.SetActive(false);
                break;

            case eHelpMsgState.MedalUpgrade:
                // The texture is shown before SetLabel runs, and SetLabel's MedalUpgrade case does
                // not touch it, so it stays visible.
                m_utDesc.gameObject.SetActive(true);

                // 국가별 이미지를 불러오자;;
                string PathName = string.Empty;
                // Korean, Japanese and Chinese each get their own texture; any other language
                // falls back to the English image.
                switch(Main.m_eLanguage)
                {
                    case eLanguage.KR: PathName = "Icon_GradeInfo_Kr"; break;
                    case eLanguage.JP: PathName = "Icon_GradeInfo_Jp"; break;
                    case eLanguage.CH: PathName = "Icon_GradeInfo_Ch"; break;
                    default: PathName = "Icon_GradeInfo_En"; break;
                }

                // The chosen texture name is applied to m_utDesc through CpTweenCmd.Texture.
                CpTweenCmd.Texture(
                    m_utDesc.gameObject,
                    "UITexture_Icon_Rank",
                    PathName,
                    0,
                    false,
                    eShader.Alpha
                    );
                break;
        }

        SetLabel();
        UpdateUI_Pos();
    }
    /// <summary>
    /// Places the list and the description texture below the body text, taking the body label's
    /// height as relativeSize.y times its local y scale.
    /// </summary>
    public void UpdateUI_Pos()
    {
        Vector3 pos = m_goInfo.transform.localPosition;
        float y = m_ulInfo.relativeSize.y * m_ulInfo.transform.localScale.y;         // 설명의 높이 값
        // Only 95% of that height is used for the list offset. For example, relativeSize.y of 10
        // at scale 22 gives 220, reduced to 209; with m_goInfo at y 100 the list lands at y -109
        // and takes its x and z from m_goInfo as well.
        y *= 95f/100f;
        pos.y -= y;         // 설명의 높이 만큼 노이

        Vector3 vec = m_goList.transform.localPosition;
        m_goList.transform.localPosition = pos;

        Vector3 desc = m_utDesc.gameObject.transform.localPosition;
        // The new y is computed from the texture's current y, so the result depends on where the
        // texture was before this call: with a label height of 220 and a current y of 0 it moves
        // to -320.
        desc.y = -(m_ulInfo.relativeSize.y * m_ulInfo.gameObject.transform.localScale.y + desc.y + 100.0f);
        m_utDesc.gameObject.transform.localPosition = desc;
    }

    /// <summary>
    /// Undoes effects a topic had on other UI, and Show(false) calls it after scheduling
    /// destruction. Only Chain needs this, to restore the tooltip unit camera that UpdateUI
    /// switched off.
    /// </summary>
    public void ProcCloseUI()
    {
        switch (m_eHelpMsgState)
        {
            case eHelpMsgState.Chain:
                if (TooltipUnit.IsShow())
                    TooltipUnit.GetThis().m_UnitCam.gameObject.SetActive(true);
	            break;
        }
    }
}
