/*
 * Routes each eCmd value raised by the UI or game logic to one handler of the partial class CpCmd,
 * passing on only the arguments that handler takes. ProcessCmd first applies a real-time debounce,
 * renews it, clears the timer flag, then switches on the command; the handlers themselves live
 * elsewhere in the class. Because ProcessCmd is static and touches m_fMsgDelayTime and
 * m_bTimeStarted without an instance, those fields are static too, so one debounce window covers
 * every caller, screen and command type. Integer arguments are read by direct index, so each
 * caller must know how many values its command needs.
 */
using UnityEngine;

public partial class CpCmd : IgnoreTimeScale
{
    /// <summary>
    /// Single entry point that turns a UI or game event into one handler call. Each case reads only
    /// the arguments its handler takes: aValue[0], sometimes aValue[1], strValue, component or
    /// gameObject. Callers must pass an array long enough for the chosen command, because a null or
    /// short aValue throws here, before the handler runs. Commands that ignore aValue may receive
    /// null.
    /// </summary>
    public static void ProcessCmd(eCmd command, int[] aValue, string strValue, MonoBehaviour component = null, bool bIgnoreDelay = false, GameObject gameObject = null)
    {
        // Debounce gate. Once a command is accepted, any other command arriving within 0.3 seconds
        // of real time is dropped without a trace, whatever its type, unless the caller sets
        // bIgnoreDelay. Realtime is used so the window still runs while Time.timeScale is 0 or
        // changed, for example during pause or sped-up battle.
        if (false == bIgnoreDelay && m_fMsgDelayTime > Time.realtimeSinceStartup)
            return;
        // The timer flag is cleared before the handler runs, so a handler that sets it again is
        // not undone by this dispatcher.
        m_bTimeStarted = false;
        // The window is renewed on every accepted call, including calls that skip the check with
        // bIgnoreDelay. A forced command therefore still blocks ordinary taps for the next 0.3
        // seconds. Example: a forced call at t=10.0 sets the limit to 10.3, so a tap at 10.2 is
        // dropped and a tap at 10.35 passes.
        m_fMsgDelayTime = Time.realtimeSinceStartup + 0.3f;

        // Unknown commands fall through to the default branch and do nothing, yet they still renew
        // the delay window set just above.
        switch (command)
        {
            // A handler that itself calls ProcessCmd without bIgnoreDelay is always dropped,
            // because the window was renewed just before this switch and realtimeSinceStartup
            // barely moves within one call. Chained commands issued from inside a handler must
            // therefore pass bIgnoreDelay as true. Destroy, ToLobby and ToWorld take no arguments,
            // so callers may pass null for aValue and strValue.
            case eCmd.Destroy: Cmd_Destroy(); break;
            // ToLobby and ToWorld call different handlers from SC_ToLobby and SC_ToWorld further
            // down; this switch does not treat the two pairs as aliases.
            case eCmd.ToLobby: Cmd_ToLobby(); break;
            case eCmd.ToWorld: Cmd_ToWorld(); break;
            // Needs strValue and aValue[0] together; only the string goes through unchecked when
            // it is null.
            case eCmd.ToArea: Cmd_ToArea(strValue, aValue[0]); break;
            // OpenArea reads only aValue[0]. An empty array throws IndexOutOfRangeException and a
            // null array throws NullReferenceException; both happen after the delay window and the
            // timer flag were already updated, so a failed call still blocks ordinary commands for
            // the next 0.3 seconds.
            case eCmd.OpenArea: Cmd_OpenArea(aValue[0]); break;
            // Reads only strValue, so a null aValue is fine here; whether a null or empty string
            // is accepted is up to the handler.
            case eCmd.ToBattleArena: Cmd_ToBattleArena(strValue); break;
            // ToWanted, ToLabyrinth, ToBattle and Return take no arguments.
            case eCmd.ToWanted: Cmd_ToWanted(); break;
            case eCmd.ToLabyrinth: Cmd_ToLabyrinth(); break;
            case eCmd.ToBattle: Cmd_ToBattle(); break;
            case eCmd.Return: Cmd_Return(); break;

            // The restart and patch commands take no arguments. They share the debounce with
            // ordinary taps, so one raised by code within 0.3 seconds of another accepted command
            // is dropped unless bIgnoreDelay is set.
            case eCmd.ReStart:      Cmd_ReStart(); break;
            case eCmd.ReStartPatch: Cmd_ReStartPatch(); break;
            case eCmd.PatchStart:   Cmd_PatchStart(); break;


            // HelpOpen reads aValue[0] while HelpClose reads nothing. A close arriving within 0.3
            // seconds of the open is dropped like any other command unless forced.
            case eCmd.HelpOpen: Cmd_HelpOpen(aValue[0]); break;
            case eCmd.HelpClose: Cmd_HelpClose(); break;

            // The integer is forwarded unchanged; this dispatcher never checks the range of any
            // integer argument, so any bounds checking happens inside the handlers, not here.
            case eCmd.ToRefreshStore: Cmd_ToRefreshStore(aValue[0]); break;
            // Toggle commands carry no value. Two taps inside the debounce window count as one
            // toggle, not two, because the second tap is dropped before reaching the handler.
            case eCmd.TUI_ToggleQuickMenu: Cmd_TUI_ToggleQuickMenu(); break;
            case eCmd.TUI_ToggleGoogleMenu: Cmd_TUI_ToggleGoogleMenu(); break;

            // Both attendance commands read aValue[0], so even the close action needs a
            // one-element array.
            case eCmd.AC_CloseAttendance:
                Cmd_AC_CloseAttendance(aValue[0]);
                break;
            case eCmd.AC_OpenAttendance:
                Cmd_AC_OpenAttendance(aValue[0]);
                break;

            #region Battle Record
            // In the battle record group, open, show info, join, the three reward commands, hero
            // click, receive and show reward read aValue[0]; the rest take no arguments.
            case eCmd.BR_OpenBattleRecord:
                Cmd_BR_OpenBattleRecord(aValue[0]);
                break;
            // One of the few cases that combines an integer with the string. C# evaluates
            // arguments left to right, so aValue[0] is read first and a null aValue throws before
            // strValue is passed.
            case eCmd.BR_ShowRecordInfo:
                Cmd_BR_ShowRecordInfo(aValue[0], strValue);
                break;
            case eCmd.BR_RefreshBattleRecord:
                Cmd_BR_RefreshBattleRecord();
                break;
            case eCmd.BR_JoinBattle:
                Cmd_BR_JoinBattle(aValue[0]);
                break;
            case eCmd.BR_Reward:
                Cmd_BR_Reward(aValue[0]);
                break;
            case eCmd.BR_AdditionalReward:
                Cmd_BR_AdditionalReward(aValue[0]);
                break;
            // RewardAll takes no index, unlike the single Reward and AdditionalReward commands
            // above, which each read aValue[0].
            case eCmd.BR_RewardAll:
                Cmd_BR_RewardAll();
                break;
            case eCmd.BR_OpenSummonInfo:
                Cmd_BR_OpenSummonInfo();
                break;
            case eCmd.BR_SummonHero:
                Cmd_BR_SummonHero();
                break;
            // ClickHero reads aValue[0]; the summon info and summon commands before it take
            // nothing.
            case eCmd.BR_ClickHero:
                Cmd_BR_ClickHero(aValue[0]);
                break;
            // Each Show command is paired by name with a Reset command below. The dispatcher links
            // nothing between them, so any order between showing and resetting has to be kept by
            // the callers or by the handlers.
            case eCmd.BR_ShowResetSummonCount:
                Cmd_BR_ShowResetSummonCount();
                break;
            case eCmd.BR_ShowResetSummonCooldown:
                Cmd_BR_ShowResetSummonCooldown();
                break;
            case eCmd.BR_ShowResetSummonLevel:
                Cmd_BR_ShowResetSummonLevel();
                break;
            // The three Reset commands take no arguments; each call reaches its handler once per
            // accepted tap.
            case eCmd.BR_ResetSummonCount:
                Cmd_BR_ResetSummonCount();
                break;
            case eCmd.BR_ResetSummonCooldown:
                Cmd_BR_ResetSummonCooldown();
                break;
            case eCmd.BR_ResetSummonLevel:
                Cmd_BR_ResetSummonLevel();
                break;
            // ReceiveReward and ShowSummonHeroReward read aValue[0]; RefreshSummonHeroReward takes
            // nothing.
            case eCmd.BR_ReceiveReward:
                Cmd_BR_ReceiveReward(aValue[0]);
                break;
            case eCmd.BR_ShowSummonHeroReward:
                Cmd_BR_ShowSummonHeroReward(aValue[0]);
                break;
            case eCmd.BR_RefreshSummonHeroReward:
                Cmd_BR_RefreshSummonHeroReward();
                break;
            #endregion
            #region Login
            // In the login group, StartGame, OpenLanguage, LI_TermsToLogIn, LI_LogIn,
            // LI_RegistAccount and GoogleStore take no arguments; the others read aValue[0].
            case eCmd.StartGame:
                Cmd_StartGame();
                break;

            case eCmd.OpenLanguage:
                Cmd_OpenLanguage();
                break;
            // SelectLanguage reads aValue[0], while OpenLanguage above takes nothing.
            case eCmd.SelectLanguage:
                Cmd_SelectLanguage(aValue[0]);
                break;
            case eCmd.LI_OpenLogIn:
                Cmd_LI_OpenLogIn(aValue[0]);
                break;
            case eCmd.LI_TermsToLogIn:
                Cmd_LI_TermsToLogIn();
                break;
            case eCmd.LI_CheckTerms:
                Cmd_LI_CheckTerms(aValue[0]);
                break;

            // LI_LogIn and LI_RegistAccount are debounced like any tap, so a repeated press within
            // 0.3 seconds is not passed on a second time through this path.
            case eCmd.LI_LogIn:
                Cmd_LI_LogIn();
                break;
            case eCmd.LI_RegistAccount:
                Cmd_LI_RegistAccount();
                break;
            // SelectKingdom forwards aValue[0] without checking it against any list.
            case eCmd.LI_SelectKingdom:
                Cmd_LI_SelectKingdom(aValue[0]);
                break;
            case eCmd.GoogleStore:
                Cmd_GoogleStore();
                break;
            #endregion

            #region Login Flatform change
            // Only LI_SelectMenu and LI_SelectChannel read an integer; the sign-in, open channel
            // and close channel commands take none.
            case eCmd.LI_GoogleLogin:
                Cmd_LI_GoogleLogin();
                break;
            case eCmd.LI_OpenChannel:
                Cmd_LI_OpenChannel();
                break;
            case eCmd.LI_CloseChannel:
                Cmd_LI_CloseChannel();
                break;
            case eCmd.LI_SelectMenu:
                Cmd_LI_SelectMenu(aValue[0]);
                break;
            case eCmd.LI_SelectChannel:
                Cmd_LI_SelectChannel(aValue[0]);
                break;
            #endregion Login Flatform change

            #region Endless Dungeon
            case eCmd.EnterMission:
                // Reads two integers, so aValue must hold at least two elements for this command.
                Cmd_EnterMission(aValue[0], aValue[1]);
                break;
            // ED_OpenEndlessDungeonInfo reads aValue[0]; the receive, party, leave and give-up
            // commands after it take no arguments.
            case eCmd.ED_OpenEndlessDungeonInfo:
                Cmd_ED_OpenEndlessDungeonInfo(aValue[0]);
                break;
            case eCmd.ED_ReceiveReward:
                Cmd_ED_ReceiveReward();
                break;
            case eCmd.ED_ShowSelectParty:
                Cmd_ED_ShowSelectParty();
                break;
            case eCmd.ED_Leave:
                Cmd_ED_Leave();
                break;
            // Leave and Giveup reach separate handlers; the dispatcher does nothing to tell them
            // apart beyond the command value.
            case eCmd.ED_Giveup:
                Cmd_ED_Giveup();
                break;

            #endregion

            #region Raid
            // Takes only the string argument; aValue is not read.
            case eCmd.EnterRaid: Cmd_EnterRaid(strValue); break;
            // Apart from EnterRaid, raid commands read aValue[0] or nothing; UseRaidObject,
            // OpenRaidInfo, ReceiveRaidReward, the stage select and the invite command each need a
            // one-element array.
            case eCmd.UseRaidObject: Cmd_UseRaidObject(aValue[0]); break;
            case eCmd.OpenRaidInfo: Cmd_OpenRaidInfo(aValue[0]); break;
            case eCmd.ReceiveRaidReward: Cmd_ReceiveRaidReward(aValue[0]); break;
            // The enum member RD_SelectRaid calls Cmd_RD_Select_Raid, which has an extra
            // underscore, so a search for one name does not find the other.
            case eCmd.RD_SelectRaid: Cmd_RD_Select_Raid(); break;
            case eCmd.RD_OpenPartyRaid: Cmd_RD_OpenPartyRaid(); break;
            case eCmd.RD_SelectRTimeRaid_Stage: Cmd_RD_SelectRTimeRaid_Stage(aValue[0]); break;
            case eCmd.RD_EnterWait: Cmd_RD_EnterWait(); break;
            case eCmd.RD_Invite_Win: Cmd_RD_Invite_Win(aValue[0]); break;
            // The reset of the real-time raid count takes no argument.
            case eCmd.RD_ResetRealRaidCnt: Cmd_RD_ResetRealRaidCnt(); break;
            #endregion

            #region Plot

            //라비린스 입장
            case eCmd.PT_OpenLabyrinth:
                // PT_OpenLabyrinth takes no arguments and is distinct from ToLabyrinth near the
                // top.
                Cmd_PT_OpenLabyrinth();
                break;
            //시련의 탑
            case eCmd.TrialTowerUp:
                // Up and Down carry no step size, so each accepted call is one step. Because of
                // the debounce, repeated taps move at most one step per 0.3 seconds unless forced.
                Cmd_TrialTowerUp();
                break;
            case eCmd.TrialTowerDown:
                Cmd_TrialTowerDown();
                break;
            // ToTrialTower and PT_OpenTrialTower are two commands with separate handlers, and
            // neither takes an argument.
            case eCmd.ToTrialTower:
                Cmd_ToTrialTower();
                break;
            case eCmd.PT_OpenTrialTower:
                Cmd_PT_OpenTrialTower();
                break;
            // TrialTowerSelect and TrialModeSelect each read aValue[0].
            case eCmd.TrialTowerSelect:
                Cmd_TrialTowerSelect(aValue[0]);
                break;
            case eCmd.TrialModeSelect:
                Cmd_TrialModeSelect(aValue[0]);
                break;
            //이벤트 던전
            case eCmd.ToEventDungeon:
                Cmd_ToEventDungeon();
                break;
            case eCmd.PT_OpenEventDungeon:
                Cmd_PT_OpenEventDungeon();
                break;

            #endregion

            #region Battle Aerna
            // EnterBattleArena reads aValue[0], unlike ToBattleArena near the top, which takes
            // strValue; the two are separate commands and handlers.
            case eCmd.EnterBattleArena: Cmd_EnterBattleArena(aValue[0]); break;
            case eCmd.BA_OpenScore: Cmd_BA_OpenScore(aValue[0]); break;
            // BA_Receive and the plain score increase take no arguments.
            case eCmd.BA_Receive: Cmd_BA_Receive(); break;
            case eCmd.BA_IncreaseBattleArenaScore: Cmd_BA_IncreaseBattleArenaScore(); break;
            // The macro variant takes a count or mode in aValue[0], unlike the plain increase
            // command above, which takes none.
            case eCmd.BA_IncreaseBattleArenaScoreMacro: Cmd_BA_IncreaseBattleArenaScoreMacro(aValue[0]); break;
            // Several BA_ members map to handlers named Cmd_BattleArena..., while others keep the
            // Cmd_BA_ prefix; this switch is the only place that links the two names. BA_VisitUser
            // reads aValue[0] but BA_VisitUser2 reads nothing.
            case eCmd.BA_VisitUser: Cmd_BattleArenaVisitUser(aValue[0]); break;
            case eCmd.BA_VisitUser2: Cmd_BattleArenaVisitUser2(); break;
            // GradeUpReward passes strValue only, so aValue may be null for it.
            case eCmd.BA_GradeUpReward: Cmd_BattleArenaGradeUpReward(strValue); break;
            // The two init commands, the refresh, and the ranking and record show commands take no
            // arguments.
            case eCmd.BA_Init_CoolTime: Cmd_BattleArena_Init_Cooltime(); break;
            case eCmd.BA_Init_RemainCnt: Cmd_BattleArena_Init_RemainCnt(); break;
            case eCmd.BA_Refresh_MatchList: Cmd_BattleArena_Refresh_MatchList(); break;
            case eCmd.BA_Show_Ranking: Cmd_BattleArena_Show_Ranking(); break;
            case eCmd.BA_Show_Record: Cmd_BattleArena_Show_Record(); break;
            // Show_UserInfo reads aValue[0]; the three close commands below take none.
            case eCmd.BA_Show_UserInfo: Cmd_BattleArena_Show_UserInfo(aValue[0]); break;
            case eCmd.BA_Close_Ranking: Cmd_BattleArena_Close_Ranking(); break;
            case eCmd.BA_Close_Record: Cmd_BA_Close_Record(); break;
            case eCmd.BA_Close_UserInfo: Cmd_BattleArena_Close_UserInfo(); break;
            case eCmd.BA_Move_UserProfile: Cmd_BA_Move_UserProfile(); break;
            // Show_EnemyInfo and Show_Preview each read aValue[0].
            case eCmd.BA_Show_EnemyInfo: Cmd_BA_Show_EnemyInfo(aValue[0]); break;
            case eCmd.BA_Show_Preview: Cmd_BA_Show_Preview(aValue[0]); break;
            case eCmd.BA_CloseDefeceInfo: Cmd_BA_CloseDefeceInfo(); break;
            // VisitUser sits in the arena region but calls the general Cmd_VisitUser, a different
            // handler from the arena's BA_VisitUser.
            case eCmd.VisitUser: Cmd_VisitUser(aValue[0]); break;
            #endregion

            #region Adventure Map

            // Most adventure map commands read aValue[0]; StartExplore, ToggleDifficultLv and the
            // quick battle commands take none.
            case eCmd.AM_ClickMission: Cmd_AM_ClickMission(aValue[0]); break;
            case eCmd.AM_OpenExploreReady: Cmd_AM_OpenExploreReady(aValue[0]); break;
            case eCmd.AM_StartExplore: Cmd_AM_StartExplore(); break;
            case eCmd.AM_SelectFriend: Cmd_AM_SelectFriend(aValue[0]); break;
            case eCmd.AM_OpenBattleArenaUI: Cmd_AM_OpenBattleArenaUI(aValue[0]); break;
            // The area click reads strValue while its raid variant on the next line reads
            // aValue[0], so the two need different argument shapes from their callers.
            case eCmd.AM_ClickKingdomWarArea: Cmd_AM_ClickKingdomWarArea(strValue); break;
            case eCmd.AM_ClickKingdomWarAreaRaid: Cmd_AM_ClickKingdomWarAreaRaid(aValue[0]); break;
            case eCmd.AM_CloseStageInfo: Cmd_AM_CloseStageInfo(aValue[0]); break;
            case eCmd.AM_NextArea: Cmd_AM_NextArea(aValue[0]); break;
            case eCmd.AM_ToStageInfo: Cmd_AM_ToStageInfo(aValue[0]); break;
            case eCmd.AM_PrevArea: Cmd_AM_PrevArea(aValue[0]); break;
            // Toggle takes no value, while SelectDifficultLv on the next line sets a level from
            // aValue[0].
            case eCmd.AM_ToggleDifficultLv: Cmd_AM_ToggleDifficultLv(); break;
            case eCmd.AM_SelectDifficultLv: Cmd_AM_SelectDifficultLv(aValue[0]); break;
            // The single and five-times quick battle are separate commands without a count
            // argument; the repeat count is fixed by which command is sent.
            case eCmd.AM_UseQuickBattle: Cmd_AM_UseQuickBattle(); break;
            case eCmd.AM_UseQuickBattle_5: Cmd_AM_UseQuickBattle_5(); break;
            case eCmd.AM_CloseQuickBattleReward: Cmd_AM_CloseQuickBattleReward(); break;

            // Like ToArea, reads both the string and the first integer.
            case eCmd.AM_MoveWorld: Cmd_AM_MoveWorld(strValue, aValue[0]); break;

            // AM_Gift_Win reads aValue[0]; AM_Get_Gift takes nothing.
            case eCmd.AM_Gift_Win: Cmd_AM_Gift_Win(aValue[0]); break;
            case eCmd.AM_Get_Gift: Cmd_AM_Get_Gift(); break;
            // KW_ReceiveReward calls Cmd_AM_KW_ReceiveReward, so its handler carries an AM_ prefix
            // the enum member lacks.
            case eCmd.KW_ReceiveReward: Cmd_AM_KW_ReceiveReward(aValue[0]); break;
            #endregion

            #region Chatting

            // Chat commands read aValue[0] except CT_OpenNote, CT_Remove and the two-value mode
            // change.
            case eCmd.ShowChatting: Cmd_ShowChatting(aValue[0]); break;
            case eCmd.ShowChangeChanel: Cmd_ShowChangeChanel(aValue[0]); break;
            case eCmd.SendChangeChanel: Cmd_SendChangeChanel(aValue[0]); break;
            case eCmd.CT_Click_Normal: Cmd_CT_Click_Normal(aValue[0]); break;
            case eCmd.CT_Click_Alarm: Cmd_CT_Click_Alarm(aValue[0]); break;
            case eCmd.CT_Click_PopUp: Cmd_CT_Click_PopUp(aValue[0]); break;
            // CT_OpenNote takes no arguments, unlike FR_OpenNote in the friend group, which reads
            // two integers.
            case eCmd.CT_OpenNote: Cmd_CT_OpenNote(); break;
            // Reads two integers from aValue.
            case eCmd.CT_ChangeChatMode: Cmd_CT_ChangeChatMode(aValue[0], aValue[1]); break;
            case eCmd.CT_Remove: Cmd_CT_Remove(); break;
            case eCmd.CT_Click_Total: Cmd_CT_Click_Total(aValue[0]); break;
            #endregion

            #region Option

            // ShowOption calls Cmd_Opt_ShowOption with aValue[0]; the tab change also reads
            // aValue[0], while OPT_Init takes none.
            case eCmd.ShowOption: Cmd_Opt_ShowOption(aValue[0]); break;
            case eCmd.OPT_ChangeTab: Cmd_OPT_ChangeTab(aValue[0]); break;
            case eCmd.OPT_Init: Cmd_OPT_Init(); break;

            // Each OPT_ setting command forwards aValue[0] as given to its own handler; the
            // dispatcher keeps no copy of the value.
            case eCmd.OPT_BG: Cmd_OPT_BG(aValue[0]); break;
            case eCmd.OPT_BATTERY: Cmd_OPT_BATTERY(aValue[0]); break;
            case eCmd.OPT_EFX: Cmd_OPT_EFX(aValue[0]); break;
            case eCmd.OPT_EVENT: Cmd_OPT_EVENT(aValue[0]); break;
            case eCmd.OPT_RAID: Cmd_OPT_RAID(aValue[0]); break;
            case eCmd.OPT_BOSS: Cmd_OPT_BOSS(aValue[0]); break;
            case eCmd.OPT_MESSAGE: Cmd_OPT_MESSAGE(aValue[0]); break;
            case eCmd.OPT_BATTLEARENA: Cmd_OPT_BATTLEARENA(aValue[0]); break;
            case eCmd.OPT_WANTED: Cmd_OPT_WANTED(aValue[0]); break;
            case eCmd.OPT_GRAPHIC: Cmd_OPT_GRAPHIC(aValue[0]); break;
            case eCmd.OPT_LANGUAGE: Cmd_OPT_LANGUAGE(aValue[0]); break;
            case eCmd.OPT_SHOW_LANGUAGE: Cmd_OPT_SHOW_LANGUAGE(aValue[0]); break;
            // The commands from REPLAY_OPENING to MODIFY_INFO take no arguments, including logout.
            case eCmd.OPT_REPLAY_OPENING: Cmd_OPT_REPLAY_OPENING(); break;
            case eCmd.OPT_MOVE_CAFE: Cmd_OPT_MOVE_CAFE(); break;
            case eCmd.OPT_CREATOR: Cmd_OPT_CREATOR(); break;
            case eCmd.OPT_CUSTOMER: Cmd_OPT_CUSTOMER(); break;
            case eCmd.OPT_LOGOUT: Cmd_OPT_LOGOUT(); break;
            case eCmd.OPT_MODIFY_INFO: Cmd_OPT_MODIFY_INFO(); break;
            // FRAME, SPECIAL and BOSS_OPENING_SKIP read aValue[0] like the settings above.
            case eCmd.OPT_FRAME: Cmd_OPT_FRAME(aValue[0]); break;
            case eCmd.OPT_SPECIAL: Cmd_OPT_SPECIAL(aValue[0]); break;
            case eCmd.OPT_BOSS_OPENING_SKIP: Cmd_OPT_BOSS_OPENING_SKIP(aValue[0]); break;

            //워드맵 동굴 테스트용
            case eCmd.Exp_AttrChange: Cmd_Explore_Attr(); break;

            //배틀 옵션 창
            case eCmd.Opt_ShowBattle: Cmd_Battle_Pause(aValue[0]); break;

            #endregion

            #region Inventory

            // 인벤토리 유닛
            case eCmd.ClickUnitSlot: Cmd_ClickUnitSlot(aValue[0]); break;
            // SellUnit and InvenUnit_AddSlot take no arguments, unlike ClickUnitSlot above, which
            // reads aValue[0].
            case eCmd.SellUnit: Cmd_SellUnit(); break;
            case eCmd.InvenUnit_AddSlot: Cmd_InvenUnit_AddSlot(); break;

            // 유닛 판매
            case eCmd.IUP_Open: Cmd_IUP_Open(aValue[0], aValue[1]); break;
            // IUP_Close and IUP_ToggleInfo take nothing, IUP_ClickUnitSlot reads aValue[0], and
            // IUP_Open above needs two values.
            case eCmd.IUP_Close: Cmd_IUP_Close(); break;
            case eCmd.IUP_ClickUnitSlot: Cmd_IUP_ClickUnitSlot(aValue[0]); break;
            case eCmd.IUP_ToggleInfo: Cmd_IUP_ToggleInfo(); break;
            
            // 인벤토리 아이템
            case eCmd.OpenInven_Item: Cmd_OpenInven_Item(aValue[0]); break;
            // ClickItemSlot and the card, card mix and essence slot clicks each read aValue[0].
            case eCmd.ClickItemSlot: Cmd_ClickItemSlot(aValue[0]); break;
            case eCmd.II_ClickCardSlot: Cmd_II_ClickCardSlot(aValue[0]); break;  // 보석착용 슬롯 선택
            case eCmd.II_ClickCardMixSlot: Cmd_II_ClickCardMixSlot(aValue[0]); break; // 보석조합 슬롯 선택
            case eCmd.II_ShowSellMenu: Cmd_II_ShowSellMenu(); break; // 아이템 판매메뉴 -> 실제 판매
            // II_ChangeEssence calls Cmd_II_ChangeEsence, spelled differently from the enum
            // member.
            case eCmd.II_ChangeEssence: Cmd_II_ChangeEsence(); break; // 선택한 아이템 에센스 변환
            case eCmd.II_SellItem: Cmd_II_SellItem(); break;
            // Sell and cancel are separate commands, both without arguments.
            case eCmd.II_CancleSellItem: Cmd_II_CancleSellItem(); break;
            case eCmd.II_DismantleItem: Cmd_II_DismantleItem(); break; // 분해
            // InvenItem_AddSlot takes nothing, like the unit and card AddSlot commands.
            case eCmd.InvenItem_AddSlot: Cmd_InvenItem_AddSlot(); break;
            case eCmd.II_ClickEssenceSlot: Cmd_II_ClickEssenceSlot(aValue[0]); break;

            // 특성 초기화
            case eCmd.ItemResetOptionClose: Cmd_ItemResetOptionClose(); break;
            // ItemResetOp reads aValue[0] while ResetItemOp on the next line takes nothing; the
            // two names differ only in word order.
            case eCmd.ItemResetOp: Cmd_ItemResetOp(aValue[0]); break;
            case eCmd.ResetItemOp: Cmd_ResetItemOp(); break;

            // 확장 에센스
            case eCmd.II_ExEssenceClose: Cmd_II_ExEssenceClose(); break;
            // Select and CountChange each read aValue[0]; CountChange receives the integer as
            // given and the dispatcher does not clamp it.
            case eCmd.II_ExEssenceSelect: Cmd_II_ExEssenceSelect(aValue[0]); break;
            case eCmd.II_ExEssenceCountChange: Cmd_II_ExEssenceCountChange(aValue[0]); break;
            // Change and ChangeCheck are separate commands with no arguments; the dispatcher does
            // not make one wait for the other.
            case eCmd.II_ExEssenceChange: Cmd_II_ExEssenceChange(); break;
            case eCmd.II_ExEssenceChangeCheck: Cmd_II_ExEssenceChangeCheck(); break;
            case eCmd.II_SelectItem: Cmd_II_SelectItem(); break;

            // 아이템 제작
            case eCmd.II_ClickPieceSlot: Cmd_II_ClickPieceSlot(aValue[0]); break;
            // The menu commands take nothing, while the piece and medal slot clicks read
            // aValue[0].
            case eCmd.II_ShowMakePieceMenu: Cmd_II_ShowMakePieceMenu(); break;
            case eCmd.II_ClickMedalSlot: Cmd_II_ClickMedalSlot(aValue[0]); break;
            case eCmd.II_ShowMixMenu: Cmd_II_ShowMixMenu(); break;


            // 인벤토리 아이템 착용
            case eCmd.IIP_OpenInvenItemPopUp: Cmd_IIP_OpenInvenItemPopUp(aValue[0]); break;
            // The popup opens with aValue[0] but closes with no argument.
            case eCmd.IIP_CloseInvenItemPopUp: Cmd_IIP_CloseInvenItemPopUp(); break;
            case eCmd.IIP_ClickItemSlot: Cmd_IIP_ClickItemSlot(aValue[0]); break;

            // 인벤토리 카드 착용
            case eCmd.ICP_OpenInvenCardPopUp: Cmd_ICP_OpenInvenCardPopUp(aValue[0]); break;
            // The card popup follows the same shape: open and slot click read aValue[0], close
            // takes none.
            case eCmd.ICP_CloseInvenCardPopUp: Cmd_ICP_CloseInvenCardPopUp(); break;
            case eCmd.ICP_ClickCardSlot: Cmd_ICP_ClickCardSlot(aValue[0]); break;

            // All four sort commands and IS_ClickSortBtn read aValue[0].
            case eCmd.ToggleInvenSort: Cmd_ToggleInvenSort(aValue[0]); break;
            case eCmd.ClickSortMenu: Cmd_ClickSortMenu(aValue[0]); break;
            case eCmd.ToggleSortHighLow: Cmd_ToggleSortHighLow(aValue[0]); break; // 아이템 착용 정렬 팝업
            case eCmd.ToggleSortHighLowInven: Cmd_ToggleSortHighLowInven(aValue[0]); break; // 인벤토리 정렬
            case eCmd.IS_ClickSortBtn: Cmd_IS_ClickSortBtn(aValue[0]); break;
            #endregion Inventory

            #region Tooltip

            // The tooltip commands hand the calling MonoBehaviour to the handler, so the handler
            // can act on that tooltip instance. Callers must pass the component for these
            // commands; the other sections ignore it.
            case eCmd.TI_EquipItem: Cmd_TI_EquipItem(component); break;
            // The tutorial equip variant takes no component, unlike TI_EquipItem above.
            case eCmd.TI_TutoEquipItem: Cmd_TI_TutoEquipItem(); break;
            case eCmd.TI_UnequipItem: Cmd_TI_UnequipItem(component); break;
            case eCmd.TI_CloseTooltip_Item: Cmd_TI_CloseTooltip_Item(component); break;
            case eCmd.TI_EquipCard: Cmd_TI_EquipCard(component); break;
            // Takes both the component and the slot index from aValue[0].
            case eCmd.TI_UnEquipCard: Cmd_TI_UnEquipCard(component, aValue[0]); break;
            // Slot unlock reads the component and aValue[0]; a short array throws before the
            // handler sees the component.
            case eCmd.TI_UnlockCardSlot: Cmd_TI_UnlockCardSlot(component, aValue[0]); break;
            case eCmd.TI_ItemUpgrade: Cmd_TI_ItemUpgrade(component); break;
            // TutoItemUpgrade and MakeItem take no component, unlike TI_ItemUpgrade.
            case eCmd.TI_TutoItemUpgrade: Cmd_TI_TutoItemUpgrade(); break;
            case eCmd.TI_MakeItem: Cmd_TI_MakeItem(); break;

            case eCmd.TI_UseItem: Cmd_TI_UseItem(component); break;
            case eCmd.TI_ItemDismantle: Cmd_TI_ItemDismantle(component); break; // 분해
            case eCmd.TI_ItemResetOption: Cmd_TI_ItemResetOption(component); break; // 특성초기화
            case eCmd.TI_SellItem_Direct: Cmd_TI_SellItem_Direct(component); break; // 아이템 판매
            case eCmd.TI_OpenExploreInfo: Cmd_TI_OpenExploreInfo(component); break;
            // CloseExploreInfo takes no component, although its open counterpart does.
            case eCmd.TI_CloseExploreInfo: Cmd_TI_CloseExploreInfo(); break;
            case eCmd.TI_MakePiece: Cmd_TI_MakePiece(); break;

            // EquipSoulStone passes the component, UnequipSoulStone passes nothing, and
            // UnlockSoulStoneSlot passes only aValue[0].
            case eCmd.TI_EquipSoulStone: Cmd_TI_EquipSoulStone(component); break;
            case eCmd.TI_UnequipSoulStone: Cmd_TI_UnequipSoulStone(); break;
            case eCmd.TI_UnlockSoulStoneSlot: Cmd_TI_UnlockSoulStoneSlot(aValue[0]); break;
            // SendUnlockSSSlot takes no arguments; the unlock slot index is passed only by the
            // command above.
            case eCmd.TI_SendUnlockSSSlot: Cmd_TI_SendUnlockSSSlot(); break;
            #endregion

            #region TooltipUnit

            // Most unit tooltip commands read aValue[0]; close, recommend close, sort toggle, best
            // equip and the medal commands take none.
            case eCmd.TU_ClickEquipSlot: Cmd_TU_ClickEquipSlot(aValue[0]); break;
            case eCmd.TU_ClickSoulStoneEquipSlot: Cmd_TU_ClickSoulStoneEquipSlot(aValue[0]); break;
            case eCmd.TU_CloseTooltipUnit: Cmd_TU_CloseTooltipUnit(); break;
			case eCmd.TU_ShowEvolutionTooltip : Cmd_TU_ShowEvolutionTooltip(aValue[0]); break;
            case eCmd.TU_ClickUnitSlot: Cmd_TU_ClickUnitSlot(aValue[0]); break;
            case eCmd.TU_OpenHeroPromotion: Cmd_TU_OpenHeroPromotion(aValue[0]); break;
            case eCmd.TU_OpenHeroSuccession: Cmd_TU_OpenHeroSuccession(aValue[0]); break;
            case eCmd.TU_OpenHeroTranscendence: Cmd_TU_OpenHeroTranscendence(aValue[0]); break;
            case eCmd.TU_AutoEquip: Cmd_TU_AutoEquip(aValue[0]); break;
            case eCmd.TU_Recommend_Close: Cmd_TU_Recommend_Close(); break;
            case eCmd.TU_SortToggle: Cmd_TU_SortToggle(); break;
            case eCmd.TU_SetSortType: Cmd_TU_SetSortType(aValue[0]); break;
            case eCmd.TU_SetBestEquip: Cmd_TU_SetBestEquip(); break; // 추천 장비

            // The three medal upgrade commands take no arguments.
            case eCmd.TU_OpenMedalUpgrade: Cmd_TU_OpenMedalUpgrade(); break;
            case eCmd.TU_CloseMedalUpgrade: Cmd_TU_CloseMedalUpgrade(); break;
            case eCmd.TU_SendMedalUpgrade: Cmd_TU_SendMedalUpgrade(); break;
            #endregion

            #region TooltipExplore

            // TE_ToStageInfo reads aValue[0] and reaches its own handler, separate from
            // AM_ToStageInfo.
            case eCmd.TE_ToStageInfo: Cmd_TE_ToStageInfo(aValue[0]); break;
            #endregion TooltipExplore

            #region Inventory Card

            // OpenInven_Card takes nothing, unlike OpenInven_Item, which reads aValue[0].
            case eCmd.OpenInven_Card: Cmd_OpenInven_Card(); break;
            case eCmd.IC_ClickCardSlot: Cmd_IC_ClickCardSlot(aValue[0]); break;
            case eCmd.IC_EquipCard: Cmd_IC_EquipCard(); break;
            case eCmd.InvenCard_AddSlot: Cmd_InvenCard_AddSlot(); break;
            #endregion Inventory Card

            #region Unit Profile

            // Open, tab click and skill level up read aValue[0]; close and favorite toggle take
            // nothing.
            case eCmd.UP_OpenUnitProfile: Cmd_UP_OpenUnitProfile(aValue[0]); break;
            case eCmd.UP_CloseUnitProfile: Cmd_UP_CloseUnitProfile(); break;
            case eCmd.UP_ClickUnitProfileTab: Cmd_UP_ClickUnitProfileTab(aValue[0]); break;
            case eCmd.UP_ToggleUnitFavorite: Cmd_UP_ToggleUnitFavorite(); break;
            // Reads two integers from aValue, like the unlock command that follows.
            case eCmd.UP_ClickCardSlot: Cmd_UP_ClickCardSlot(aValue[0], aValue[1]); break;
            // Unlock also reads two integers, so a one-element array throws here too.
            case eCmd.UP_UnlockCardSlot: Cmd_UP_UnlockCardSlot(aValue[0], aValue[1]); break;
            case eCmd.UP_SkillLevelUp: Cmd_UP_SkillLevelUp(aValue[0]); break;
            #endregion Unit Profile

            #region Card Enchant

            // Both card enchant commands read aValue[0].
            case eCmd.CE_ClickCardSlot: Cmd_CE_ClickCardSlot(aValue[0]); break;
            case eCmd.CE_UnlockCardSlot: Cmd_CE_UnlockCardSlot(aValue[0]); break;
            #endregion Card Enchant

            #region Party

            // The party tutorial takes no arguments, unlike the battle-ready open on the next
            // line, which reads two.
            case eCmd.PT_OpenPartyTutorial: Cmd_PT_OpenPartyTutorial(); break;
            // Reads two integers from aValue.
            case eCmd.PT_OpenPartyForBattleReady: Cmd_PT_OpenPartyForBattleReady(aValue[0], aValue[1]); break;

            // Start, confirm and cancel of unit selling are three separate commands, none with
            // arguments.
            case eCmd.PT_StartSellUnit: Cmd_PT_StartSellUnit(); break;
            case eCmd.PT_SellUnit: Cmd_PT_SellUnit(); break;
            case eCmd.PT_CancleSellUnit: Cmd_PT_CancleSellUnit(); break;
            // Party editing follows the same start, apply and cancel pattern without arguments.
            case eCmd.PT_EditParty: Cmd_PT_EditParty(); break;
            case eCmd.PT_ApplyEditParty: Cmd_PT_ApplyEditParty(); break;
            case eCmd.PT_CancleEditParty: Cmd_PT_CancleEditParty(); break;

            // Extraction uses start, apply and cancel as well; the GP purchase, extract reward and
            // reward close also take nothing.
            case eCmd.PT_StartExtractUnit: Cmd_PT_StartExtractUnit(); break;
            case eCmd.PT_ApplyExtractUnit: Cmd_PT_ApplyExtractUnit(); break;
            case eCmd.PT_CancleExtractUnit: Cmd_PT_CancleExtractUnit(); break;
            case eCmd.PT_BuyGP: Cmd_PT_BuyGP(); break;
            case eCmd.PT_ShowExtractReward: Cmd_PT_ShowExtractReward(); break;
            case eCmd.PT_CloseReward: Cmd_PT_CloseReward(); break;

            // ToParty reads aValue[0], while PrevParty and NextParty step without any value.
            case eCmd.ToParty: Cmd_ToParty(aValue[0]); break;
            case eCmd.PrevParty: Cmd_PrevParty(); break;
            case eCmd.NextParty: Cmd_NextParty(); break;
            case eCmd.SelectParty: Cmd_SelectParty(aValue[0]); break;
            case eCmd.ClickPartyMember: Cmd_ClickPartyMember(aValue[0]); break;
            // Both auto party commands take no arguments.
            case eCmd.PT_AutoParty: Cmd_PT_AutoParty(); break;
            case eCmd.PT_SimpleAutoParty: Cmd_PT_SimpleAutoParty(); break;
            case eCmd.PT_ClickUnitSlot: Cmd_PT_ClickUnitSlot(aValue[0]); break;

            // The two enter commands take no arguments.
            case eCmd.PT_EnterBattle: Cmd_PT_EnterBattle(); break;
            case eCmd.PT_EnterEndlessDungeon: Cmd_PT_EnterEndlessDungeon(); break;

            // SelectSlime takes no arguments.
            case eCmd.PT_SelectSlime: Cmd_PT_SelectSlime(); break;

            // SelectTab reads aValue[0].
            case eCmd.PT_SelectTab: Cmd_PT_SelectTab(aValue[0]); break;
            #endregion Party       

            #region Friend
            // Friend commands read aValue[0] except close, which takes nothing, and the two-value
            // note open.
            case eCmd.FR_OpenFriend: Cmd_FR_OpenFriend(aValue[0]); break;
            case eCmd.FR_CloseFriend: Cmd_FR_CloseFriend(); break;
            case eCmd.FR_FindFriend: Cmd_FR_FindFriend(aValue[0]); break;
            case eCmd.FR_InviteFriend: Cmd_FR_InviteFriend(aValue[0]); break;
            case eCmd.FR_AcceptFriend: Cmd_FR_AcceptFriend(aValue[0]); break;
            case eCmd.FR_RejectFriend: Cmd_FR_RejectFriend(aValue[0]); break;
            case eCmd.FR_DeleteFriend: Cmd_FR_DeleteFriend(aValue[0]); break;
            case eCmd.FR_HCoinToFriend: Cmd_FR_HCoinToFriend(aValue[0]); break;
            // Reads two integers from aValue.
            case eCmd.FR_OpenNote: Cmd_FR_OpenNote(aValue[0], aValue[1]); break;
            // VisitFriend reads aValue[0] and is separate from VisitUser and the arena visit
            // commands.
            case eCmd.FR_VisitFriend: Cmd_FR_VisitFriend(aValue[0]); break;
            #endregion Friend

            #region Gift
            // GN_Open and the gift send and receive commands read aValue[0].
            case eCmd.GN_Open: Cmd_GN_Open(aValue[0]); break;
            case eCmd.GI_SendGift: Cmd_GI_SendGift(aValue[0]); break;
            case eCmd.GI_ReceiveGift: Cmd_GI_ReceiveGift(aValue[0]); break;
            // Even the receive-all command reads aValue[0], and it calls Cmd_GI_ReceiveGifts,
            // whose name differs from the enum member.
            case eCmd.GI_ReceiveAllGifts: Cmd_GI_ReceiveGifts(aValue[0]); break;
            case eCmd.GI_RefreshGift: Cmd_GI_RefreshGift(); break;
            case eCmd.GI_GiftMsgBoxClose: Cmd_GI_GiftMsgBoxClose(); break;
            case eCmd.GI_GiftMsgBoxOpen:  Cmd_GI_GiftMsgBoxOpen(); break;
            #endregion Gift

            #region Note
            // All four note commands read aValue[0].
            case eCmd.NO_InsertNote: Cmd_NO_InsertNote(aValue[0]); break;
            case eCmd.NO_DeleteNote: Cmd_NO_DeleteNote(aValue[0]); break;
            case eCmd.NO_ReplyNote: Cmd_NO_ReplyNote(aValue[0]); break;
            case eCmd.NO_CounterAttack: Cmd_NO_CounterAttack(aValue[0]); break;
            #endregion Note

            #region Store

            // SelectGacha reads aValue[0]; its close and request commands take nothing.
            case eCmd.SelectGacha: Cmd_SelectGacha(aValue[0]); break;
            case eCmd.SelectGachaClose: Cmd_SelectGachaClose(); break;
            case eCmd.SelectGachaRequest: Cmd_SelectGachaRequest(); break;
            // OpenStore reads aValue[0] and CloseStore takes nothing.
            case eCmd.OpenStore: Cmd_OpenStore(aValue[0]); break;
            case eCmd.CloseStore: Cmd_CloseStore(); break;
            // Reads two integers from aValue.
            case eCmd.StoreHelp: Cmd_StoreHelp(aValue[0], aValue[1]); break;
            // CloseStoreReward takes nothing; UseStore reads aValue[0].
            case eCmd.CloseStoreReward: Cmd_CloseStoreReward(); break;
            case eCmd.UseStore: Cmd_UseStore(aValue[0]); break;
            // Tuto_Gacha calls Cmd_Tuto_Ghaca, spelled differently from the enum member.
            case eCmd.Tuto_Gacha: Cmd_Tuto_Ghaca(aValue[0]); break;

            // The friend list, friend select, gift box and send commands each read aValue[0].
            case eCmd.OpenStoreFriendList: Cmd_OpenStoreFriendList(aValue[0]); break;
            case eCmd.SelectFriendFromFriendList: Cmd_SelectFriendFromFriendList(aValue[0]); break;
            case eCmd.OpenGiftBox: Cmd_OpenGiftBox(aValue[0]); break;
            case eCmd.SendUseStore: Cmd_SendUseStore(aValue[0]); break;

            // Reads two integers from aValue.
            case eCmd.SelectStore: Cmd_SelectStore(aValue[0], aValue[1]); break;
            // CloseStoreResult and SkipStoreEffect take no arguments.
            case eCmd.CloseStoreResult: Cmd_CloseStoreResult(); break;
            case eCmd.SkipStoreEffect: Cmd_SkipStoreEffect(); break;

            // ClosePackage calls Cmd_PackageClose, with the words in the other order.
            case eCmd.ClosePackage: Cmd_PackageClose(); break;

            // ST_SkipStoreResult takes nothing.
            case eCmd.ST_SkipStoreResult: Cmd_ST_SkipStoreResult(); break;
            #endregion Store

            #region StorePopUp

            case eCmd.CloseStorePopUp: Cmd_CloseStorePopUp(); break;
            #endregion StorePopUp

            #region SellBox <Disable>
            case eCmd.ClickSellBox: Cmd_ClickSellBox(aValue[0]); break;
            #endregion

            #region ForceItem
            // The four force tab commands take no arguments.
            case eCmd.OpenForceItemTab_AP: Cmd_OpenForceItemTab_AP(); break;
            case eCmd.OpenForceItemTab_SP: Cmd_OpenForceItemTab_SP(); break;
            case eCmd.OpenForceGemTab: Cmd_OpenForceGemTab(); break;
            case eCmd.OpenForceGoldTab: Cmd_OpenForceGoldTab(); break;
            #endregion ForceItem

            #region Item Upgrade

            // Of the item upgrade commands only IU_ClickItemSlot reads an integer; each step is
            // debounced on its own.
            case eCmd.IU_OpenItemUpgrade: Cmd_IU_OpenItemUpgrade(); break;
            case eCmd.IU_CloseItemUpgrade: Cmd_IU_CloseItemUpgrade(); break;
            case eCmd.IU_ClickItemSlot: Cmd_IU_ClickItemSlot(aValue[0]); break;
            case eCmd.IU_SetUpgradeItem: Cmd_IU_SetUpgradeItem(); break;
            case eCmd.IU_SendUpgradeItem: Cmd_IU_SendUpgradeItem(); break;
            case eCmd.IU_InitUI: Cmd_IU_InitUI(); break;
            #endregion Item Upgrade


            #region Unit Upgrade
            // OpenUnitUpgrade reads aValue[0]; UpgradeUnit takes nothing.
            case eCmd.OpenUnitUpgrade: Cmd_OpenUnitUpgrade(aValue[0]); break;
            case eCmd.UpgradeUnit: Cmd_UpgradeUnit(); break;
            #endregion Unit Upgrade

            #region UU
            // All UU_ commands read aValue[0] except UU_OpenSelectBox.
            case eCmd.UU_SelectUnit: Cmd_UU_SelectUnit(aValue[0]); break;
            case eCmd.UU_UnSelectUnit: Cmd_UU_UnSelectUnit(aValue[0]); break;
            case eCmd.UU_CloseResult: Cmd_UU_CloseResult(aValue[0]); break;
            case eCmd.UU_ResetUnit: Cmd_UU_ResetUnit(aValue[0]); break;
            case eCmd.UU_SelectBox: Cmd_UU_SelectBox(aValue[0]); break;
            case eCmd.UU_OpenSelectBox: Cmd_UU_OpenSelectBox(); break;
            #endregion UU

            #region Unit Evolution

            case eCmd.IM_ClickMaterialItem:
                // Reads two integers from aValue.
                Cmd_IM_ClickMaterialItem(aValue[0], aValue[1]);
                break;
            // ClickResultItem reads aValue[0].
            case eCmd.ClickResultItem:
                Cmd_ClickResultItem(aValue[0]);
                break;
            // IM_SendItemMake calls Cmd_ClickSendItemMake with aValue[0], while ProcSendItemMake
            // below calls a different handler with no arguments.
            case eCmd.IM_SendItemMake:
                Cmd_ClickSendItemMake(aValue[0]);
                break;
            case eCmd.ProcSendItemMake:
                Cmd_ProcSendItemMake();
                break;
            // UpdateItemList and ClickItemListTree read aValue[0]; RevertItemList and IM_CheckUnit
            // take nothing.
            case eCmd.UpdateItemList:
                Cmd_UpdateItemList(aValue[0]);
                break;
            case eCmd.ClickItemListTree:
                Cmd_ClickItemListTree(aValue[0]);
                break;
            case eCmd.RevertItemList:
                Cmd_RevertItemList();
                break;
            case eCmd.IM_CheckUnit:
                Cmd_IM_CheckUnit();
                break;
            #endregion

            #region Unit Evolutiion
            // Evolution open, material click and result click read aValue[0].
            case eCmd.UE_OpenUnitEvolution: Cmd_UE_OpenUnitEvolution(aValue[0]); break;
            case eCmd.UE_ClickMaterialItem: Cmd_UE_ClickMaterialItem(aValue[0]); break;
            case eCmd.UE_ClickResultUnit: Cmd_UE_ClickResultUnit(aValue[0]); break;
            // Reads two integers from aValue.
            case eCmd.UE_OpenUnitList: Cmd_UE_OpenUnitList(aValue[0], aValue[1]); break;
            // UE_CheckEvol takes nothing.
            case eCmd.UE_CheckEvol: Cmd_UE_CheckEvol(); break;
            // Succession opens with aValue[0]; its click, equip check, succession check and cancel
            // take nothing.
            case eCmd.US_OpenUnitSuccession: Cmd_US_OpenUnitSuccession(aValue[0]); break;
            case eCmd.US_ClickSuccession: Cmd_US_ClickSuccession(); break;
            case eCmd.US_CheckEquip: Cmd_US_CheckEquip(); break;
            case eCmd.US_CheckSuccession: Cmd_US_CheckSuccession(); break;
            case eCmd.US_CancelSuccession: Cmd_US_CancelSuccession(); break;
            // Enchant opens with aValue[0]; the click takes nothing.
            case eCmd.UEN_OpenUnitEnchant: Cmd_UEN_OpenUnitEnchant(aValue[0]); break;
            case eCmd.UEN_ClickUnitEnchant: Cmd_UEN_ClickUnitEnchant(); break;
            // Transcendence follows the same shape as succession: the open reads aValue[0] and the
            // follow-up steps take none.
            case eCmd.UT_OpenUnitTranscendence: Cmd_UT_OpenUnitTranscendence(aValue[0]); break;
            case eCmd.UT_ClickTranscendence: Cmd_UT_ClickTranscendence(); break;
            case eCmd.UT_CheckEquip: Cmd_UT_CheckEquip(); break;
            case eCmd.UT_CheckTranscendence: Cmd_UT_CheckTranscendence(); break;
            case eCmd.UT_CancelTranscendence: Cmd_UT_CancelTranscendence(); break;
            #endregion 

            #region User Profile

            // Profile open and unit icon click read aValue[0].
            case eCmd.UP_OpenUserProfile: Cmd_UP_OpenUserProfile(aValue[0]); break;
            case eCmd.UP_ClickUnitIcon: Cmd_UP_ClickUnitIcon(aValue[0]); break;
            // Edit comment, send note and leader unit button take no arguments.
            case eCmd.UP_EditComment: Cmd_UP_EditComment(); break;
            case eCmd.UP_SendNote: Cmd_UP_SendNote(); break;
            case eCmd.UP_ClickLeaderUnitButton: Cmd_UP_ClickLeaderUnitButton(); break;
            #endregion User Profile

            #region SoulStone

            // SS_ChangeSoulScroll and SS_SelectStageType read aValue[0]; open, close and toggle
            // take nothing.
            case eCmd.SS_OpenSoulScroll: Cmd_SS_OpenSoulScroll(); break;
            case eCmd.SS_CloseSoulScroll: Cmd_SS_CloseSoulScroll(); break;
            case eCmd.SS_ChangeSoulScroll: Cmd_SS_ChangeSoulScroll(aValue[0]); break;
            case eCmd.SS_SelectStageType: Cmd_SS_SelectStageType(aValue[0]); break;
            case eCmd.SS_ToggleStageType: Cmd_SS_ToggleStageType(); break;
            //카드믹스, 조합
            case eCmd.CM_OpenCardMix: Cmd_CM_OpenCardMix(); break;
            // Close and process take no arguments; only the slot click reads aValue[0].
            case eCmd.CM_CloseCardMix: Cmd_CM_CloseCardMix(); break;
            case eCmd.CM_ProcCardMix: Cmd_CM_ProcCardMix(); break;
            //보석 교체
            case eCmd.CM_ClickCardSlot: Cmd_CM_ClickCardSlot(aValue[0]); break;

            //소울스톤 교체
            case eCmd.SSM_OpenSoulStoneMix: Cmd_SSM_OpenSoulStoneMix(); break;
            // Close and process take nothing; SSM_ClickSoulStoneSlot reads aValue[0].
            case eCmd.SSM_CloseSoulStoneMix: Cmd_SSM_CloseSoulStoneMix(); break;
            case eCmd.SSM_ProcSoulStoneMix: Cmd_SSM_ProcSoulStoneMix(); break;
            case eCmd.SSM_ClickSoulStoneSlot: Cmd_SSM_ClickSoulStoneSlot(aValue[0]); break;
            #endregion

            #region Battle

            // ToExplore takes no arguments.
            case eCmd.ToExplore: Cmd_ToExplore(); break;

            // ProcBattle and EndBattle take no arguments. Both go through the same debounce as
            // taps, so if code raises them within 0.3 seconds of another command they must be
            // forced.
            case eCmd.ProcBattle: Cmd_ProcBattle(); break;
            case eCmd.EndBattle: Cmd_EndBattle(); break;

            // CloseReward takes nothing.
            case eCmd.CloseReward: Cmd_CloseReward(); break;

            // Fast and Fastest are separate toggles; pressing one right after the other within 0.3
            // seconds drops the second.
            case eCmd.Toggle_Battle_Fast: Cmd_Toggle_Battle_Fast(); break;
            case eCmd.Toggle_Battle_Fastest: Cmd_Toggle_Battle_Fastest(); break;
            case eCmd.Toggle_Battle_Auto: Cmd_Toggle_Battle_Auto(); break;

            // Reads two integers from aValue. A skill tap landing within 0.3 seconds of another
            // command is dropped unless the caller forces it.
            case eCmd.UseSkill: Cmd_UseSkill(aValue[0], aValue[1]); break;
            // UseDefenseSkill reads only aValue[0], unlike UseSkill, which needs two values.
            case eCmd.UseDefenseSkill: Cmd_UseDefenseSkill(aValue[0]); break;
            // BT_ReleaseSkillReserve calls Cmd_ReleaseSkillReserve, without the BT_ prefix.
            case eCmd.BT_ReleaseSkillReserve: Cmd_ReleaseSkillReserve(); break;
            // Special combo and mission end take no arguments.
            case eCmd.Use_SpecialCombo: Cmd_Use_SpecialCombo(); break;
            case eCmd.MissionEnd: Cmd_MissionEnd(); break;
            // Reads two integers from aValue.
            case eCmd.ClickHeadInfo: Cmd_ClickHeadInfo(aValue[0], aValue[1]); break;

			// Toggle_AutoPlay calls Cmd_Toggle_Auto_Play, a different handler from
			// Toggle_Battle_Auto above.
			case eCmd.Toggle_AutoPlay: Cmd_Toggle_Auto_Play(); break;

            // The global buff tooltip reads aValue[0].
            case eCmd.Tooltip_GlobalBuff: Cmd_Tooltip_GlobalBuff(aValue[0]); break;
			// Camera change takes nothing.
			case eCmd.BT_ChangeCamera: Cmd_BT_ChangeCamera(); break;

            // BT_SkipRaidOpenning, BT_AllSelect and BT_SpeedUp take no arguments.
            case eCmd.BT_SkipRaidOpenning: Cmd_BT_SkipRaidOpenning(); break;
            case eCmd.BT_AllSelect: Cmd_BT_AllSelect(); break; // 불필요한 명령
            case eCmd.BT_SpeedUp: Cmd_BT_SpeedUp(); break;
            #endregion

            #region MsgBox

            // The message box handler receives the component as well as the button index.
            case eCmd.ClickMsgBox: Cmd_ClickMsgBox(aValue[0], component); break;
            // CloseMsgBox takes no component, unlike ClickMsgBox above.
            case eCmd.CloseMsgBox: Cmd_CloseMsgBox(); break;
            // The coming-soon box commands take no arguments.
            case eCmd.ClickComingSoonBox: Cmd_ClickComingSoonBox(); break;
            case eCmd.CloseComingSoonBox: Cmd_CloseComingSoonBox(); break;
            #endregion

            #region Window

            // The two potion commands and ShowExpended take no arguments.
            case eCmd.UseSpPotion: Cmd_UseSpPotion(); break;
            case eCmd.UseApPotion: Cmd_UseApPotion(); break;
            case eCmd.ShowExpended: Cmd_ShowExpended(); break;
            #endregion

            #region Quest
            // Quest open, tab click, reward and ment open read aValue[0]; the other quest commands
            // take nothing.
            case eCmd.QU_OpenQuest: Cmd_QU_OpenQuest(aValue[0]); break;
            case eCmd.QU_CloseQuest: Cmd_QU_CloseQuest(); break;
            case eCmd.QU_ClickTab: Cmd_QU_ClickTab(aValue[0]); break;
            case eCmd.QU_ProcReward: Cmd_QU_ProcReward(aValue[0]); break;
            case eCmd.QU_OpenQuestInfo: Cmd_QU_OpenQuestInfo(); break;
            case eCmd.QU_CloseQuestInfo: Cmd_QU_CloseQuestInfo(); break;
            case eCmd.QU_OpenQuestMent: Cmd_QU_OpenQuestMent(aValue[0]); break;
            case eCmd.QU_CloseQuestMent: Cmd_QU_CloseQuestMent(); break;
            case eCmd.QU_RequestStoryQuest: Cmd_QU_RequestStoryQuest(); break;
            case eCmd.QU_PopupClose: Cmd_QU_PopupClose(); break;

            // Start and end of quest info take no arguments; QU_QuestNavi reads aValue[0].
            case eCmd.QU_StartQuestInfo: Cmd_QU_StartQuestInfo(); break;
            case eCmd.QU_QuestEnd: Cmd_QU_QuestEnd(); break;
            case eCmd.QU_QuestNavi: Cmd_QU_QuestNavi(aValue[0]); break;
            // The level-up package purchase takes no arguments.
            case eCmd.QU_BuyLvUpPackage: Cmd_QU_BuyLvUpPackage(); break;

            #endregion Quest

            #region Mission
            // Open and close take nothing; tab, page, proc and reward read aValue[0].
            case eCmd.MU_OpenMission: Cmd_MU_OpenMission(); break;
            case eCmd.MU_MissionClose: Cmd_MU_MissionClose(); break;
            case eCmd.MU_TabBtn: Cmd_MU_TabBtn(aValue[0]); break;
            case eCmd.MU_ChangePage: Cmd_MU_ChangePage(aValue[0]); break;
            case eCmd.MU_OpenProc: Cmd_MU_OpenProc(aValue[0]); break;
			// MU_GetReward calls Cmd_Mu_GetReward, whose prefix differs in case from the other
			// mission handlers.
			case eCmd.MU_GetReward: Cmd_Mu_GetReward(aValue[0]); break;
			// MU_GoBtn takes no arguments.
			case eCmd.MU_GoBtn: Cmd_MU_GoBtn(); break;
			#endregion
            #region Collection
            // CU_OpenCollection takes nothing.
            case eCmd.CU_OpenCollection: Cmd_CU_OpenCollection(); break;
            #endregion

            #region Guild
            // GU_OpenGuild takes nothing and is separate from the GD_ commands below.
            case eCmd.GU_OpenGuild: Cmd_GU_OpenGuild(); break;

			#region Auction
            // AU_Auction calls Cmd_AU_OpenAuction.
            case eCmd.AU_Auction: Cmd_AU_OpenAuction(); break;
            #endregion
            #endregion
            #region Tutorial

            // ProcTutorial and Event_ProcTutorial reach distinct handlers. Tutorial steps raised
            // from code rather than taps are still debounced unless forced.
            case eCmd.ProcTutorial: Cmd_ProcTutorial(); break;
            case eCmd.Event_ProcTutorial: Cmd_Event_ProcTutorial(); break;

            // OpeningTutorial and SkipOpening take no arguments.
            case eCmd.OpeningTutorial: Cmd_OpeningTutorial(); break;
			case eCmd.SkipOpening: Cmd_SkipOpening(); break;
            // FrostlandTutorial calls Cmd_FrostLandTutorial, with a different capital letter, and
            // reads aValue[0].
            case eCmd.FrostlandTutorial: Cmd_FrostLandTutorial(aValue[0]); break;
			
            #endregion

            #region BattleFlow

            // BF_ToMoveUI reads aValue[0].
            case eCmd.BF_ToMoveUI: Cmd_BF_ToMoveUI(aValue[0]); break;
            #endregion

            #region Inappbilling
            // IB_Event takes nothing.
            case eCmd.IB_Event: Cmd_IB_Event(); break;

            #endregion

            #region Free Offer

            // ShowFreeOffer takes no arguments.
            case eCmd.ShowFreeOffer:
                Cmd_ShowFreeOffer();
                break;
            #endregion

            #region ComingsoonBox
            // CI_Close takes no arguments.
            case eCmd.CI_Close:
                Cmd_CI_Close();
                break;

            #endregion

            #region Scene 이동

            // SC_ToLobby and SC_ToWorld take no arguments and reach handlers separate from ToLobby
            // and ToWorld at the top.
            case eCmd.SC_ToLobby: Cmd_SC_ToLobby(); break;
            case eCmd.SC_ToWorld: Cmd_SC_ToWorld(); break;
            // Opt_ToArea calls Cmd_SC_Option_ToWorld, so the enum member and handler name point to
            // different places.
            case eCmd.Opt_ToArea: Cmd_SC_Option_ToWorld(); break;
            // SC_BattleList reads aValue[0].
            case eCmd.SC_BattleList: Cmd_SC_BattleList(aValue[0]); break;
            // Continue, next stage and next floor take no arguments.
            case eCmd.SC_ExploreContinue: Cmd_SC_ExploreContinue(); break;
            case eCmd.SC_GoToNextStage: Cmd_SC_GoToNextStage(); break;
            case eCmd.SC_GoToNextFloor: Cmd_SC_GoToNextFloor(); break;
            case eCmd.SC_Continue: Cmd_SC_Continue(); break;
            // Reads two integers from aValue.
            case eCmd.SC_ButtonCombine: Cmd_SC_ButtonCombine(aValue[0], aValue[1]); break;
            // The max level reward and guild raid commands take nothing.
            case eCmd.SC_StageMaxLvReward: Cmd_SC_StageMaxLvReward(); break;
            case eCmd.SC_ToGuildRaid: Cmd_SC_ToGuildRaid(); break;
            #endregion

            #region ToolTip
            // This is the only command that reads the gameObject argument; callers of other
            // commands can leave it null.
            case eCmd.TT_ShowToolTip: Cmd_TT_ShowToolTip(gameObject, aValue[0]); break;
            #endregion

            #region Retry

            // ED_RetryBattle takes no arguments.
            case eCmd.ED_RetryBattle: Cmd_ED_RetryBattle(); break;
            #endregion

            #region Wanted

            // WT_EnterWanted reads aValue[0]; WT_InitRemainCnt takes nothing.
            case eCmd.WT_EnterWanted: Cmd_WT_EnterWanted(aValue[0]); break;
            case eCmd.WT_InitRemainCnt: Cmd_WT_InitRemainCnt(); break;
            #endregion

            #region 거점
            // OpenStrongHold takes nothing; the gold tree and connect reward commands call
            // handlers without their GT_ and CR_ prefixes.
            case eCmd.OpenStrongHold: Cmd_OpenStrongHold(); break;
            case eCmd.GT_GoldTreeTake: Cmd_GoldTreeTake(); break;// 골드트리 수확
            case eCmd.CR_ConnectRewardTake: Cmd_ConnectRewardTake(); break; // 접속 보상 수령
            #endregion

            #region RenderTexture
            // The render texture commands take no arguments.
            case eCmd.RT_CreateEffect:
                Cmd_RT_CreateEffect();
                break;
            case eCmd.RT_CreateUnit:
                Cmd_RT_CreateUnit();
                break;
            case eCmd.RT_UnitAni_Idle:
                Cmd_RT_UnitAni_Idle();
                break;
            case eCmd.RT_UnitAni_Run:
                Cmd_RT_UnitAni_Run();
                break;
            case eCmd.RT_UnitAni_Attack:
                Cmd_RT_UnitAni_Attack();
                break;
            #endregion

            #region GOOGLE Services
            // The three service commands take no arguments.
            case eCmd.GS_OpenLeaderboard: Cmd_GS_OpenLeaderboard(); break;
            case eCmd.GS_OpenQuest: Cmd_GS_OpenQuest(); break;
            case eCmd.GS_OpenAchievement: Cmd_GS_OpenAchievement(); break;

            #endregion

            // Cheat reads aValue[0]; Test takes none.
            case eCmd.Cheat: Cmd_Cheat(aValue[0]); break;
            case eCmd.Test: Cmd_Test(); break;
            // ShowPeriod takes nothing.
            case eCmd.ShowPeriod: Cmd_ShowPeriod(); break;
			#region Statitstics
            // ST_OpenStatistics calls Cmd_OpenStatistics with aValue[0]; the close takes nothing.
            case eCmd.ST_OpenStatistics: Cmd_OpenStatistics(aValue[0]);break;
            case eCmd.ST_CloseStatistics: Cmd_CloseStatistics();break;
			#endregion
			//도감
            #region 도감
            case eCmd.BK_Open: Cmd_BK_Open(aValue[0]); break;
            // Tap and Sort read aValue[0], as does BK_Open above.
            case eCmd.BK_Tap: Cmd_BK_Tap(aValue[0]); break;
            case eCmd.BK_Sort: Cmd_BK_Sort(aValue[0]); break;

            // BK_ members map to handlers named Cmd_BK_Click...; BK_Unit and BK_Pet each read
            // aValue[0].
            case eCmd.BK_Unit: Cmd_BK_ClickUnit(aValue[0]); break;
            case eCmd.BK_Pet: Cmd_BK_ClickPet(aValue[0]); break;
            // BK_Close calls Cmd_BK_ClickClose_Unit and takes nothing.
            case eCmd.BK_Close: Cmd_BK_ClickClose_Unit(); break;
            case eCmd.BK_SetGrade: Cmd_BK_ClickGrade(aValue[0]); break;
            case eCmd.BK_SetLevel: Cmd_BK_ClickLevel(aValue[0]); break;
            case eCmd.BK_SetNext: Cmd_BK_ClickNext(aValue[0]); break;
            // Reads two integers from aValue.
            case eCmd.BK_SetSkill: Cmd_BK_ClickSkillLevel(aValue[0], aValue[1]); break;

            // BK_Item reads aValue[0].
            case eCmd.BK_Item: Cmd_BK_ClickItem(aValue[0]); break;
            
            // The card click, grade and next commands read aValue[0]; the make info close takes
            // none.
            case eCmd.BK_Card: Cmd_BK_ClickCard(aValue[0]); break;
            case eCmd.BK_SetGrade_Card: Cmd_BK_ClickGrade_Card(aValue[0]); break;
            case eCmd.BK_SetNext_Card: Cmd_BK_ClickNext_Card(aValue[0]); break;
            case eCmd.BK_Close_MakeInfo: Cmd_BK_ClickClose_MakeInfo(); break;

            // The two unit purchase commands take no arguments.
            case eCmd.BK_SendCanBuyUnit: Cmd_BK_SendCanBuyUnit(); break;
            case eCmd.BK_SendBuyUnit: Cmd_BK_SendBuyUnit(); break;

            // BK_SetGrade_SoulStone reads aValue[0].
            case eCmd.BK_SetGrade_SoulStone: Cmd_BK_ClickGrade_SoulStone(aValue[0]); break;
            #endregion
            
            // Guild commands that name a target or tab read aValue[0]; the rest take no arguments.
            case eCmd.GD_Open: Cmd_GD_Open(aValue[0]); break;
            case eCmd.GD_Create: Cmd_GD_Create(); break;
            case eCmd.GD_RecommendRefresh: Cmd_GD_RecommendRefresh(); break;
            case eCmd.GD_Find: Cmd_GD_Find(); break;
            // GD_FindGuild reads aValue[0], while GD_Find on the line above takes none.
            case eCmd.GD_FindGuild: Cmd_GD_FindGuild(aValue[0]); break;
            case eCmd.GD_Join: Cmd_GD_Join(aValue[0]); break;
            case eCmd.GD_SelectJoin: Cmd_GD_SelectJoin(); break;
            // Join cancel, manager open, accept and refusal read aValue[0].
            case eCmd.GD_JoinCancle: Cmd_GD_JoinCancle(aValue[0]); break;
            case eCmd.GD_MGR_Open: Cmd_GD_MGR_Open(aValue[0]); break;
            case eCmd.GD_State_Change: Cmd_GD_State_Change(); break;
            case eCmd.GD_Accept: Cmd_GD_Accept(aValue[0]); break;
            case eCmd.GD_Refusal: Cmd_GD_Refusal(aValue[0]); break;
            case eCmd.GD_Secede: Cmd_GD_Secede(); break;
            case eCmd.GD_NoticeChange: Cmd_GD_NoticeChange(); break;
            // Kick and grade change take no argument at this point.
            case eCmd.GD_KickMember: Cmd_GD_KickMember(); break;
            case eCmd.GD_ChangeGrade: Cmd_GD_ChangeGrade(); break;
            case eCmd.GD_Store_Open: Cmd_GD_Store_Open(); break;
            case eCmd.GD_Store_SelectSlot: Cmd_GD_Store_SelectSlot(aValue[0]); break;
            case eCmd.GD_Enter_Raid: Cmd_GD_Enter_Raid(); break;
            case eCmd.GD_Return_Lobby: Cmd_GD_Return_Lobby(); break;
            case eCmd.GD_ContributeHelp: Cmd_GD_ContributeHelp(); break;
            case eCmd.GD_Contribute: Cmd_GD_Contribute(aValue[0]); break;
            case eCmd.GD_AttendHelp: Cmd_GD_AttendHelp(); break;
            case eCmd.GD_AttendReward: Cmd_GD_AttendReward(); break;
            case eCmd.GD_Attend: Cmd_GD_Attend(); break;
            // GD_Skill_Open and GD_Skill_Reset call Cmd_GD_SkillOpen and Cmd_GD_SkillReset,
            // without the underscore; GD_Skill_Up reads aValue[0].
            case eCmd.GD_Skill_Open: Cmd_GD_SkillOpen(); break;
            // GD_Open_War reads aValue[0]; GD_Enter_War takes nothing.
            case eCmd.GD_Open_War: Cmd_GD_Open_War(aValue[0]); break;
            case eCmd.GD_Enter_War: Cmd_GD_Enter_War(); break;
            case eCmd.GD_Skill_Reset: Cmd_GD_SkillReset(); break;
            case eCmd.GD_Skill_Up: Cmd_GD_SkillUp(aValue[0]); break;
            case eCmd.GD_NoticeIntroTap: Cmd_GD_NoticeIntroTap(aValue[0]); break;
            // GD_Lv_Up calls Cmd_GD_LvUp and takes nothing.
            case eCmd.GD_Lv_Up: Cmd_GD_LvUp(); break;
            case eCmd.GD_MemberSorting: Cmd_GD_MemberSorting(aValue[0]); break;
            case eCmd.GD_InitRemainRaidCnt: Cmd_GD_InitRemainRaidCnt(); break;
            case eCmd.GD_FindGuildWar: Cmd_GD_FindGuildWar(aValue[0]); break;
            case eCmd.GD_Request_War: Cmd_GD_Request_War(); break;
            // Raid open, war battle entry and raid tab read aValue[0].
            case eCmd.GD_Open_Raid: Cmd_GD_Open_Raid(aValue[0]); break;
            case eCmd.GD_Enter_War_Battle: Cmd_GD_Enter_War_Battle(aValue[0]); break;
            case eCmd.GD_Raid_Tab: Cmd_GD_Raid_Tab(aValue[0]); break;
            // Start war, raid rank request and log commands take no arguments.
            case eCmd.GD_Start_Guild_War: Cmd_GD_Start_Guild_War(); break;
            case eCmd.GD_Request_RaidRank: Cmd_GD_Request_RaidRank(); break;
            case eCmd.GD_Log_Request: Cmd_GD_Log_Request(); break;
            case eCmd.GD_Log_Close: Cmd_GD_Log_Close(); break;
            // GD_FindGuildRaid reads aValue[0]; the two reward commands, coin tap and option close
            // take nothing.
            case eCmd.GD_FindGuildRaid: Cmd_GD_FindGuildRaid(aValue[0]); break;
            case eCmd.GD_War_Reward: Cmd_GD_War_Reward(); break;
            case eCmd.GD_Raid_Reward: Cmd_GD_Raid_Reward(); break;
            case eCmd.GD_CoinTap: Cmd_GD_CoinTap(); break;
            case eCmd.GD_Option_Close: Cmd_GD_Option_Close(); break;

            //딜 랭킹 던전
            case eCmd.DD_Open: Cmd_DD_Open(); break;
            // DD_Enter takes nothing; DD_Select reads aValue[0].
            case eCmd.DD_Enter: Cmd_DD_Enter(); break;
            case eCmd.DD_Select: Cmd_DD_Select(aValue[0]); break;

            // Vertical_Option_Send takes no arguments.
            case eCmd.Vertical_Option_Send: Cmd_Vertical_Option_Send(); break;

            //공지
            case eCmd.CB_Open: Cmd_CB_Open(); break;
            // Sort, recommend and click delete read aValue[0]; writing, delete, close and more
            // info take none.
            case eCmd.CB_Sort: Cmd_CB_Sort(aValue[0]); break;
            case eCmd.CB_Writing: Cmd_CB_Writing(); break;
            case eCmd.CB_Recommend: Cmd_CB_Recommend(aValue[0]); break;
            case eCmd.CB_Delete: Cmd_CB_Delete(); break;
            case eCmd.CB_ClickDelete: Cmd_CB_ClickDelete(aValue[0]); break;
            case eCmd.CB_Close: Cmd_CB_Close(); break;
            case eCmd.CB_MoreInfo: Cmd_CB_MoreInfo(); break;



            #region Cafe
            // Store slot select and tab select read aValue[0]; the product renewal takes nothing.
            case eCmd.RE_Store_SelectSlot: Cmd_RE_Store_SelectSlot(aValue[0]); break;
            case eCmd.RE_SelectTab: Cmd_RE_SelectTab(aValue[0]); break;
            case eCmd.RE_Product_Renewal: Cmd_RE_Product_Renewal(); break;





            // VIP_Info_Next reads aValue[0]; the other VIP commands take no arguments.
            case eCmd.VIP_Info_Open: Cmd_VIP_Info_Open(); break;
            case eCmd.VIP_Info_Next: Cmd_VIP_Info_Next(aValue[0]); break;
            case eCmd.VIP_Buff_Open: Cmd_VIP_Buff_Open(); break;
            case eCmd.VIP_Reward: Cmd_VIP_Reward(); break;
			#endregion Cafe
			#region 대만 Web view creator link
            // The TW_ commands call handlers without the TW_ prefix and take no arguments.
            case eCmd.TW_GoLantetoEvent: Cmd_GoLantetoEvent(); break;
            case eCmd.TW_GoLantetoMember: Cmd_GoLantetoMember(); break;
            case eCmd.TW_CloseWebview: Cmd_CloseWebview(); break;
            // Password change open, apply and close are three separate commands with no arguments.
            case eCmd.TW_OpenChangePW: Cmd_OpenChangePW(); break;
            case eCmd.TW_DoChangePW: Cmd_DoChangePW(); break;
            case eCmd.TW_CloseChangePW: Cmd_CloseChangePW(); break;
            
			#endregion
            // Placed after the region block, but still part of the same switch.
            case eCmd.TW_QuitGame : Cmd_QuitGame() ; break ;
            // Reached by any eCmd value without a case; nothing runs, yet the delay window set
            // above stays renewed.
            default:
                break;
        }
    }



}
