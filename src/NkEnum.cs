/// <summary>
/// Each enum here numbers its members from zero in declaration order unless a value is given. The
/// ordinal is the value, so inserting, removing or reordering a member shifts every later value. A
/// trailing CNT member always equals the number of real members and can size arrays or bound loops.
/// </summary>
public enum eBRState
{
    /// <summary>
    /// Battle is 0 and the three outcomes follow as 1 to 3, so CNT is 4.
    /// </summary>
    Battle,
    Win,
    Lose,
    Fail,

    CNT
}

public enum eBRSubstate
{
    /// <summary>
    /// Reward 0, JoinBattle 1, ShowRecord 2; CNT is 3.
    /// </summary>
    Reward,
    JoinBattle,
    ShowRecord,

    CNT
}


public enum eBRMsg
{
    /// <summary>
    /// The three messages take 0 to 2, so CNT is 3.
    /// </summary>
    EnterFriend,
    LeaveFriend,
    EnterOther,

    CNT,
    Name,  // a message line's own type (CpUI_BRMsg.type), set on the line, never sent
}

/**
 *  @brief<b>카메라의 위치에 대한 enum입니다.</b>
 *  <ul>
 *  <li>8 : 엔들리스 던전 - 전투씬 </li>
 *  <li>9 : 엔들리스 던전 - 탐색씬 </li>
 *  <li>10 : 엔들리스 던전 - 강조씬 </li>
 *  <li>11 : 엔들리스 던전 - 소환씬 </li>
 *  <li>12 : 엔들리스 던전 - 마무리씬 </li>
 *  <li>13 : 거상전</li>
 *  <li>18, 19, 20: 시험의 탑 </li>
 *  <li>21 : 시험의 탑 시작씬</li>
 *  </ul>
 */
public enum eBattleCameraStyle
{
	/// <summary>
	/// The header above lists cameras by position, so its numbers hold only while this order does.
	/// Side_Near is 0, Top_0 is 7 and EndlessDungeon_Battle is 8. The five battle arena styles fill
	/// 13 to 17, which puts TrialTower_0 to TrialTower_2 at 18 to 20 and TrialTower_Start at 21.
	/// Adding a member before these shifts them away from the numbers in the header.
	/// </summary>
	Side_Near,
	Side_Far,
	Quarter_0,
	Quarter_1,
	Quarter_2,
	Quarter_3,
	Quarter_4,
	Top_0,
	EndlessDungeon_Battle,
	EndlessDungeon_Explore,
	EndlessDungeon_Highlight,
	EndlessDungeon_Summon,
	EndlessDungeon_End,
	/// <summary>
	/// BattleArena_Battle1 is the 13 in the header; Battle2 to Battle5 take 14 to 17.
	/// </summary>
	BattleArena_Battle1,
	BattleArena_Battle2,
	BattleArena_Battle3,
	BattleArena_Battle4,
	BattleArena_Battle5,
	/// <summary>
	/// These three are the 18, 19 and 20 in the header.
	/// </summary>
	TrialTower_0,
	TrialTower_1,
	TrialTower_2,
	/// <summary>
	/// This is the 21 in the header.
	/// </summary>
	TrialTower_Start,
	HallOfHeros_0,
	HallOfHeros_1,
	GuildRaid,
    DefenseDungeon,
    AreaSkill,

	/// <summary>
	/// CNT here is 27, one past AreaSkill at 26.
	/// </summary>
	CNT
};

public enum eBattleSpeed
{
	/// <summary>
	/// Only Normal is pinned to 0; Fast is 1, Fastest is 2 and CNT is 3.
	/// </summary>
	Normal = 0,
	Fast,
	Fastest,

	CNT
}

public enum eBossType
{
    /// <summary>
    /// Boss is 1 and CNT is 2.
    /// </summary>
    Normal = 0,
    Boss,	

    CNT
}
public enum eBuffType
{
    /// <summary>
    /// Absolute takes 2, so CNT is 3.
    /// </summary>
    Buff,
    Debuff,
    Absolute,

    CNT
}
public enum eCharBoardLoadType
{
    /// <summary>
    /// eCL_Day is pinned to 0 and the rest follow as 1 to 3. This enum has no count member, so code
    /// that needs its size cannot take it from here.
    /// </summary>
    eCL_Day = 0,
    eCL_Recommend,
    eCL_More_Recommend,
    eCL_More_Day,
}

public enum eChatListType
{
	/// <summary>
	/// Normal 0 and Alarm 1; CNT is 2.
	/// </summary>
	Normal,
	Alarm,

	CNT
}

public enum eChatPopMenu
{
    /// <summary>
    /// Info 0, Add 1, Message 2. There is no count member.
    /// </summary>
    Info,
    Add,
    Message
}

public enum eChatTab
{
    /// <summary>
    /// Normal 0 and Guild 1; CNT is 2.
    /// </summary>
    Normal,
    Guild,

    CNT
}

public enum eChatWndMode
{
	/// <summary>
	/// One 0 and Multi 1; CNT is 2.
	/// </summary>
	One,
	Multi,

	CNT
}

public enum eChatting
{
	/// <summary>
	/// Seven kinds, 0 to 6, so CNT is 7.
	/// </summary>
	Defalut,
	Notice,
	SystemAlram,
	EventAlram,
	Item,
	Unit,
    Guild,

    CNT
}

public enum eClassType
{
    /// <summary>
    /// Five classes, 0 to 4, so CNT is 5. The AddDmgTo and ReduceDmgBy class members in eContEff
    /// come in the same order: Defencer, Attacker, Supporter, Mage.
    /// </summary>
    Defencer,
    Attacker,
    Supporter,
    Mage,
    Etc,

    CNT,

    None = -1,      // 모든 클래스 ( 아이템 착용 제한 없음 )
}
/*
 * 커맨드 리스트
 */
public enum eCmd
{ /*
    * **************************** 
    * Common
    * ****************************
    */
    Destroy,
    /// <summary>
    /// The prefix before an underscore groups commands by screen, for example BR, LI, BA, PT, GD.
    /// Each command's value is its position in this long list. Adding a member anywhere except just
    /// before CNT renumbers every command after it.
    /// </summary>
    ToLobby,
	ToWorld,
	ToArea,
	OpenArea,
    ToBattleArena,
	ToWanted,
    ToBattle,
    Return,

    ReStart,
    ReStartPatch,
    PatchStart,
    HelpOpen,
    HelpClose,

    ToRefreshStore,

    TUI_ToggleQuickMenu,
    TUI_ToggleGoogleMenu,

	AC_CloseAttendance,
	AC_OpenAttendance,

	BR_OpenBattleRecord,
	BR_ShowRecordInfo,
	BR_RefreshBattleRecord,
	BR_JoinBattle,
	BR_Reward,
	BR_AdditionalReward,
	BR_RewardAll,
	BR_OpenSummonInfo,
	BR_SummonHero,
	BR_ClickHero,
	BR_ShowResetSummonCount,
	BR_ShowResetSummonCooldown,
	BR_ShowResetSummonLevel,
    BR_ResetSummonCount,
    BR_ResetSummonCooldown,
    BR_ResetSummonLevel,
    BR_ReceiveReward,
    BR_ShowSummonHeroReward,
    BR_RefreshSummonHeroReward,   

    StartGame,

    OpenLanguage,
    SelectLanguage,

    LI_OpenLogIn,
    LI_TermsToLogIn,
    LI_CheckTerms,
    LI_LogIn,
    LI_RegistAccount,
    LI_SelectKingdom,
    LI_GoogleLogin,
    LI_OpenChannel,
    LI_CloseChannel,
    LI_SelectMenu,
    LI_SelectChannel,

	GoogleStore,
    EnterMission,

    ED_OpenEndlessDungeonInfo,
	ED_ReceiveReward,
	ED_ShowSelectParty,
    ED_Leave,
	ED_Giveup,

    EnterRaid,

    UseRaidObject,
    OpenRaidInfo,
    ReceiveRaidReward,

    RD_SelectRaid,
    RD_OpenPartyRaid,
    RD_SelectRTimeRaid_Stage,

    RD_EnterWait,
    RD_Invite_Win,

    RD_ResetRealRaidCnt,

    EnterBattleArena,
	BA_OpenScore,
	BA_Receive,
	BA_IncreaseBattleArenaScore,
	BA_IncreaseBattleArenaScoreMacro,
    BA_VisitUser,
    BA_VisitUser2,
	BA_GradeUpReward,
	BA_Init_CoolTime,
	BA_Init_RemainCnt,
    BA_Refresh_MatchList,
    BA_Show_Ranking,
    BA_Show_Record,
    BA_Show_UserInfo,
    BA_Close_Ranking,
    BA_Close_Record,
    BA_Close_UserInfo,
    BA_Move_UserProfile,
    BA_Show_EnemyInfo,
    BA_Show_Preview,
    BA_CloseDefeceInfo,

    VisitUser,

	ToLabyrinth,
	PT_OpenLabyrinth,

	ToTrialTower,
	TrialTowerUp,
	TrialTowerDown,
	PT_OpenTrialTower,
    TrialTowerSelect,
    TrialModeSelect,

    ToEventDungeon,
    PT_OpenEventDungeon,

    AM_ClickMission,

	AM_OpenExploreReady,
	AM_StartExplore,
    AM_SelectFriend,

    AM_OpenBattleArenaUI,

    AM_ClickKingdomWarArea,
    AM_ClickKingdomWarAreaRaid,

    AM_CloseStageInfo,
	AM_NextArea,
	AM_PrevArea,
    AM_ToStageInfo,
    AM_ToggleDifficultLv,
    AM_SelectDifficultLv,
	AM_UseQuickBattle,
	AM_UseQuickBattle_5,
	AM_CloseQuickBattleReward,

	AM_MoveWorld,
	AM_Gift_Win,
	AM_Get_Gift,
	KW_ReceiveReward,

    ShowChatting,           //chapter 3, InGame, 채팅창 보기 (채팅상태)
    ShowChangeChanel,       //chapter 3, InGame, 채팅창의 채널 선택 팝업 창
    SendChangeChanel,       //chapter 3, InGame, 채팅창의 채널 선택 선택 확인
    NormalChatPress,        //chapter 3, InGame, 월드 채팅창 접기 펼치기
    GuildChatPress,         //chapter 3, InGame, 길드 채팅창 접기 펼치기
    CT_Click_Normal,       //chapter 3, InGame, 월드 채팅창 탭 클릭 
    CT_Click_Alarm,        //chapter 3, InGame, 알림 채팅창 탭 클릭
    CT_Click_PopUp,        //chapter 3, InGame, 월드 채팅 팝업
    CT_OpenNote,           //chapter 3, InGame, 쪽지 보내기 창
    CT_ChangeChatMode,     //chapter 3, InGame, 채팅창 한줄 <-> 두줄 전환
    CT_Remove,
    CT_Click_Total,         //chapter 3, InGame, 통합 채팅창 탭 클릭 

    ClickUnitSlot,
    SellUnit,
    InvenUnit_AddSlot,

    IUP_Open,
    IUP_Close,
    IUP_ClickUnitSlot,
    IUP_ToggleInfo,

    OpenInven_Item,
    ClickItemSlot,
    II_ClickCardSlot,
    II_ClickCardMixSlot,
    II_ShowSellMenu,
	II_ChangeEssence,
	II_SellItem,
	II_CancleSellItem,
	II_DismantleItem,
    InvenItem_AddSlot,
    ClickSelectUnit,
	II_ClickEssenceSlot,

    ItemResetOptionClose,
	ItemResetOp,
    ResetItemOp,
    II_ExEssenceClose,
    II_ExEssenceSelect,
    II_ExEssenceCountChange,
    II_ExEssenceChange,
    II_ExEssenceChangeCheck,

	II_SelectItem,

    II_ClickPieceSlot,
    II_ShowMakePieceMenu,
	II_ClickMedalSlot,
	II_ShowMixMenu,

    IIP_OpenInvenItemPopUp,
    IIP_CloseInvenItemPopUp,
    IIP_ClickItemSlot,

    ICP_OpenInvenCardPopUp,
	ICP_CloseInvenCardPopUp,
    ICP_ClickCardSlot,

    ToggleInvenSort,
    ClickSortMenu,
    ToggleSortHighLow,
    ToggleSortHighLowInven,
    IS_ClickSortBtn,

    TI_EquipItem,
    TI_TutoEquipItem,
    TI_UnequipItem,
    TI_CloseTooltip_Item,
    TI_EquipCard,
    TI_UnEquipCard,
    TI_UnlockCardSlot,
    TI_ItemUpgrade,
    TI_TutoItemUpgrade,
    TI_MakeItem,
    TI_UseItem,
    TI_ItemDismantle,
    TI_ItemResetOption,
    TI_SellItem_Direct,
    TI_OpenExploreInfo,
    TI_CloseExploreInfo,
    TI_MakePiece,
    TI_EquipSoulStone,
    TI_UnequipSoulStone,
    TI_UnlockSoulStoneSlot,
    TI_SendUnlockSSSlot,

    TU_ClickEquipSlot,
    TU_ClickSoulStoneEquipSlot,
    TU_CloseTooltipUnit,
    TU_ShowEvolutionTooltip,
    TU_ClickUnitSlot,
	TU_OpenHeroPromotion,
	TU_OpenHeroSuccession,
	TU_OpenHeroTranscendence,
    TU_AutoEquip,
    TU_Recommend_Close,
    TU_SortToggle,
    TU_SetSortType,
    TU_SetBestEquip,
    TU_OpenMedalUpgrade,
    TU_CloseMedalUpgrade,
    TU_SendMedalUpgrade,

    TE_ToStageInfo,
    OpenInven_Card,
    IC_ClickCardSlot,
    IC_EquipCard,
    InvenCard_AddSlot,

    UP_OpenUnitProfile,
    UP_CloseUnitProfile,
    UP_ClickUnitProfileTab,
    UP_ToggleUnitFavorite,
    UP_ClickCardSlot,
    UP_UnlockCardSlot,
    UP_SkillLevelUp,

    CE_ClickCardSlot,
    CE_UnlockCardSlot,

    PT_OpenPartyTutorial,
    PT_OpenPartyForBattleReady,
    PT_StartSellUnit,
    PT_SellUnit,
    PT_CancleSellUnit,
    PT_EditParty,
    PT_ApplyEditParty,
    PT_CancleEditParty,
    PT_StartExtractUnit,
	PT_ApplyExtractUnit,
    PT_CancleExtractUnit,
    PT_BuyGP,
    PT_ShowExtractReward,
    PT_CloseReward,

    ToParty,
    NextParty,
    PrevParty,
    SelectParty,
    ClickPartyMember,
    PT_AutoParty,
    PT_SimpleAutoParty,
	PT_ClickUnitSlot,
    PT_EnterBattle,
    PT_EnterEndlessDungeon,
    PT_SelectSlime,
    PT_SelectTab,
	
	FR_OpenFriend,
	FR_CloseFriend,
	FR_FindFriend,
	FR_InviteFriend,
	FR_AcceptFriend,
	FR_RejectFriend,
	FR_DeleteFriend,
	FR_HCoinToFriend,
	FR_OpenNote,
	FR_VisitFriend,

	GN_Open,

    GI_SendGift,
	GI_ReceiveGift,
	GI_ReceiveAllGifts,
    GI_RefreshGift,
    GI_GiftMsgBoxClose,
    GI_GiftMsgBoxOpen,

    NO_InsertNote,
    NO_DeleteNote,
    NO_ReplyNote,
    NO_CounterAttack,

	SelectGacha,
	SelectGachaClose,
	SelectGachaRequest,
	OpenStore,
	CloseStore,
	StoreHelp,
	CloseStoreReward,
	UseStore,

	Tuto_Gacha,
	OpenStoreFriendList,
	SelectFriendFromFriendList,
	OpenGiftBox,
	SendUseStore,
	SelectStore,
	CloseStoreResult,
	SkipStoreEffect, 					
	ClosePackage,                       
	ST_SkipStoreResult,                 
	CloseStorePopUp,                    						
	OpenForceItemTab_AP,                
	OpenForceItemTab_SP,                
	OpenForceGemTab,                    
	OpenForceGoldTab,                   

	IU_OpenItemUpgrade,
	IU_CloseItemUpgrade,
	IU_ClickItemSlot,
	IU_SetUpgradeItem,
	IU_SendUpgradeItem,
	IU_InitUI,
	IM_ClickMaterialItem,
	ClickResultItem,
	IM_SendItemMake,
    ProcSendItemMake,
    UpdateItemList,
    ClickItemListTree,
    RevertItemList,
	IM_CheckUnit,
   
	OpenUnitUpgrade,
    UpgradeUnit,
    UU_SelectUnit,
    UU_UnSelectUnit,
    UU_CloseResult,

	UU_ResetUnit,
	UU_SelectBox,
	UU_OpenSelectBox,

	UE_OpenUnitEvolution,
	UE_ClickMaterialItem,
	UE_ClickResultUnit,
	UE_OpenUnitList,
	UE_CheckEvol,

	US_OpenUnitSuccession,
	US_ClickSuccession,
	US_CheckEquip,
    US_CheckSuccession,
    US_CancelSuccession,
	
	UEN_OpenUnitEnchant,
	UEN_ClickUnitEnchant,

	UT_OpenUnitTranscendence,
	UT_ClickTranscendence,
	UT_CheckEquip,
    UT_CheckTranscendence,
	UT_CancelTranscendence,

	UP_OpenUserProfile,
	UP_ClickUnitIcon,
	UP_EditComment,
	UP_SendNote,
	UP_ClickLeaderUnitButton,

	SS_OpenSoulScroll,
    SS_CloseSoulScroll,
    SS_ChangeSoulScroll,
    SS_SelectStageType,
    SS_ToggleStageType,

	CM_OpenCardMix,
	CM_CloseCardMix,
	CM_ProcCardMix,
    CM_ClickCardSlot,

    SSM_OpenSoulStoneMix,
    SSM_CloseSoulStoneMix,
    SSM_ProcSoulStoneMix,
    SSM_ClickSoulStoneSlot,

    ToExplore,
    ProcBattle,
    EndBattle,

    CloseReward,

    Toggle_Battle_Fast,
    Toggle_Battle_Fastest,
    Toggle_Battle_Auto,
    UseSkill,
    UseDefenseSkill,
    BT_ReleaseSkillReserve,
    Use_SpecialCombo,

    MissionEnd,

    Toggle_AutoPlay,
    Tooltip_GlobalBuff,
    BT_ChangeCamera,
    BT_SkipRaidOpenning,
    BT_AllSelect,
    BT_SpeedUp,

    ClickHeadInfo,
    ClickMsgBox,
    CloseMsgBox,
    ClickComingSoonBox,
    CloseComingSoonBox,

    UseSpPotion,
    UseApPotion,

	Cheat,
	Test,
    
    ShowOption,
    OPT_ChangeTab,
    OPT_Init,
    OPT_BG,
    OPT_BATTERY,
    OPT_EFX,
    OPT_EVENT,
    OPT_RAID,
    OPT_BOSS,
    OPT_MESSAGE,
    OPT_BATTLEARENA,
    OPT_WANTED,

    OPT_GRAPHIC,

    OPT_LANGUAGE,
    OPT_SHOW_LANGUAGE,

    OPT_FRAME,
    OPT_SPECIAL,
    OPT_BOSS_OPENING_SKIP,

    OPT_REPLAY_OPENING,
    OPT_MOVE_CAFE,
    OPT_CREATOR,
    OPT_CUSTOMER,
    OPT_LOGOUT,
    OPT_MODIFY_INFO,
    Opt_ShowBattle,
    Opt_ToArea,

	Exp_AttrChange,

	ClickSellBox,
	ShowExpended,

    QU_OpenQuest,
    QU_CloseQuest,
    QU_ClickTab,
    QU_ProcReward,
    QU_OpenQuestInfo,
    QU_CloseQuestInfo,
    QU_OpenQuestMent,
    QU_CloseQuestMent,
    QU_RequestStoryQuest,
    QU_PopupClose,
    QU_StartQuestInfo,
    QU_QuestEnd,
    QU_QuestNavi,
    QU_BuyLvUpPackage,

    MU_OpenMission,
    MU_MissionClose,
    MU_TabBtn,
    MU_ChangePage,
    MU_OpenProc,
    MU_GetReward,
    MU_GoBtn,

    CU_OpenCollection,

	GU_OpenGuild,

	AU_Auction,

    ProcTutorial,
    BF_ToMoveUI,

    OpeningTutorial,
    Event_ProcTutorial,
    SkipOpening,

    FrostlandTutorial,

    IB_Event,

    ShowFreeOffer,  // 무료 아이템들에 대한 패키지 보여주기 (메시지 호출 Opcode 이지만 액션은 없다.)

    CI_Close,

    SC_ToLobby,
    SC_ToWorld,
    SC_BattleList,
    SC_ExploreContinue,
    SC_GoToNextStage,
    SC_GoToNextFloor,
    SC_Continue,
    SC_ButtonCombine,
    SC_StageMaxLvReward,

    SC_ToGuildRaid,

    TT_ShowToolTip, // 툴팁 새욤. 버튼 누르면 facade.sendMessage(null, eCmd.TT_ShowToolTip, eResource.ButtonToolTip); btn에서 run 부터 하면 됨.

    ED_RetryBattle,



    WT_EnterWanted,
    WT_InitRemainCnt,

    OpenStrongHold,

    GT_GoldTreeTake,
    CR_ConnectRewardTake,

    RT_CreateEffect,
    RT_CreateUnit,
    RT_UnitAni_Idle,
    RT_UnitAni_Run,
    RT_UnitAni_Attack,

    GS_OpenLeaderboard,
    GS_OpenQuest,
    GS_OpenAchievement,
    ShowPeriod,

    ST_OpenStatistics,          // chapter 2, Hamburger, Statistics, 통계창 열어 (결과창)
    ST_CloseStatistics,         // chapter 2, Hamburger, Statistics, 통계창 닫기 (결과창)

    BK_Open,                    // chapter 2, Hamburger, 부화장, 열기   
    BK_Sort,                    // chapter 2, Hamburger, 부화장, 정렬
    BK_Tap,                     // chapter 2, Hamburger, 부화장, 영웅, 펫 컨텐츠 탭 누르기
    BK_Unit,                    // chapter 2, Hamburger, 부화장, 영웅 컨텐츠 클릭
    BK_Pet,                     // chapter 2, Hamburger, 부화장, 펫 컨텐츠 클릭
    BK_Close,                   // chapter 2, Hamburger, 부화장, 닫기
    BK_SetGrade,                // chapter 2, Hamburger, 부화장, 등급 설정창 출력
    BK_SetLevel,                // chapter 2, Hamburger, 부화장, 등급 설정값 입력
    BK_SetNext,                 // chapter 2, Hamburger, 부화장, 등급 설정 체크
    BK_SetSkill,                // chapter 2, Hamburger, 부화장, 스킬 레벨 업
    BK_Item,                    // chapter 2, Hamburger, 부화장, 아이템 상세보기
    BK_Card,                    // chapter 2, Hamburger, 부화장, 카드 상세보기
    BK_SetGrade_Card,           // chapter 2, Hamburger, 부화장, 카드 등급 설정창 출력
    BK_SetNext_Card,            // chapter 2, Hamburger, 부화장, 카드 등급 설정 체크
    BK_Close_MakeInfo,          // chapter 2, Hamburger, 부화장, 훈련 결과 출력창 닫기

    BK_SendCanBuyUnit,
    BK_SendBuyUnit,

    BK_SetGrade_SoulStone,      // chapter 2, Hamburger, 부화장, 소울스톤

    /// <summary>
    /// The numbers on the right count from GD_Open as 000, not from the start of eCmd. For example,
    /// GD_FindGuild is GD_Open plus 4, and GD_Raid_Reward is GD_Open plus 45. The two members
    /// without numbers before it, GD_FindGuildRaid and GD_War_Reward, are 043 and 044.
    /// </summary>
    GD_Open,                      // 000
    GD_Create,                    // 001
    GD_RecommendRefresh,          // 002
    GD_Find,                      // 003
    GD_FindGuild,                     // 004
    GD_Join,                      // 005
    GD_SelectJoin,                // 006
    GD_JoinCancle,                // 007
    GD_MGR_Open,                  // 008
    GD_State_Change,              // 009
    GD_Accept,                    // 010
    GD_Refusal,                   // 011
    GD_Secede,                    // 012
    GD_NoticeChange,              // 013
    GD_KickMember,                // 014
    GD_ChangeGrade,               // 015
    GD_Store_Open,                // 016
    GD_Store_SelectSlot,          // 017
    GD_Enter_Raid,                // 018
    GD_Return_Lobby,              // 019
    GD_ContributeHelp,            // 020
    GD_Contribute,                // 021
    GD_AttendHelp,                // 022
    GD_AttendReward,              // 023
    GD_Attend,                    // 024
    GD_Skill_Open,                // 025
    GD_Open_War,                  // 026
    GD_Enter_War,                 // 027
    GD_Skill_Reset,               // 028
    GD_Skill_Up,                  // 029
    GD_NoticeIntroTap,            // 030
    GD_Lv_Up,                     // 031
    GD_MemberSorting,             // 032
    GD_InitRemainRaidCnt,         // 033
    GD_FindGuildWar,              // 034
    GD_Request_War,               // 035
    GD_Open_Raid,                 // 036
    GD_Enter_War_Battle,          // 037
    GD_Raid_Tab,                  // 038
    GD_Start_Guild_War,           // 039
    GD_Request_RaidRank,          // 040
    GD_Log_Request,               // 041
    GD_Log_Close,                 // 042
    /// <summary>
    /// This is offset 043 from GD_Open.
    /// </summary>
    GD_FindGuildRaid,
    /// <summary>
    /// This is offset 044 from GD_Open.
    /// </summary>
    GD_War_Reward,
    GD_Raid_Reward,					// 045
    GD_CoinTap,
    GD_Option_Close,

 
    CB_Open,                                // chapter 2, 상점, 거인인사, 인사나누기 열기
    CB_Sort,                                // chapter 2, 상점, 거인인사, 내부 탭 클릭
    CB_Writing,                             // chapter 2, 상점, 거인인사, 인사 작성
    CB_Recommend,                           // chapter 2, 상점, 거인인사, 좋아요
    CB_Delete,                              // chapter 2, 상점, 거인인사, 삭제
    CB_ClickDelete,                         // chapter 2, 상점, 거인인사, 실제 포스팅 삭제
    CB_Close,                               // chapter 2, 상점, 거인인사, 닫기
    CB_MoreInfo,                            // chapter 2, 상점, 거인인사, 더 많은 글 보기

    DD_Open,                      
    DD_Enter,                        
    DD_Select,                      

    RE_Store_SelectSlot,

    RE_SelectTab,
    RE_Product_Renewal,

    VIP_Info_Open,
    VIP_Info_Next,
    VIP_Buff_Open,
    VIP_Reward,

    TW_GoLantetoEvent,
    TW_GoLantetoMember,
    TW_CloseWebview,
    TW_OpenChangePW,
    TW_DoChangePW,
    TW_CloseChangePW,
    TW_QuitGame,
    Vertical_Option_Send,

    /// <summary>
    /// CNT is one past Vertical_Option_Send, the last command.
    /// </summary>
    CNT
}

public enum eCmdType
{
	/// <summary>
	/// US_Default is 0 and US_Type0 to US_Type3 are 1 to 4, so CNT is 5.
	/// </summary>
	US_Default,
	US_Type0,
	US_Type1,
	US_Type2,
	US_Type3,
	

	CNT
}
/// <summary>
/// Without an access modifier this enum is internal, so it is visible only inside its own assembly.
/// </summary>
enum eConsumeItemEffect
{
    AddItemUpRate,
    ItemBreakProtect,
    UnitUpgrade,
    QuadRuple,

    CNT
}

public enum eContEff
{
    /// <summary>
    /// The list runs in groups of five matching the element order Tree, Fire, Water, Earth, Iron.
    /// Class order matches eClassType. CNT ends the list with no blank line, so a new effect
    /// belongs just above it.
    /// </summary>
    None = -1,
    AD,
    AP,
    ADDef,
    APReg,
    Health_Max,
    AttackSpeed,
    HitRate,
    DodgeRate,
    CriticalRate,
    AbsorbDmg,
    AddBuffTime,
    ReduceCoolTime,
    Provoke,
    GainGold,             // 보유 GOLD에 비례해 BUFF 상승
    ChangeAttribute,
    AddAttributeDmg,
    Stun,
    DotDmgBleeding,
    RecoveryRate,         // breath
    AddDmg,
    Fear,
    Slience,
    Blind,
    DotHeal,
    ImmuneContEff,
    AddHeal,
    ImmuneDmg,        
    GainAllUnitExp,    
    SizeChange,
    FixedDamage,        // 고정치 dmg
    /// <summary>
    /// These four run in eClassType order, Defencer through Mage.
    /// </summary>
    AddDmgToDefencer,
    AddDmgToAttacker,
    AddDmgToSupporter,
    AddDmgToMage,
    DodgePerRate,       // 연속회피율 증가
    ReduceCooltimeByHit,
    ActiveSkillByKill,
    ActiveSkillByHit,
    ActiveSkillPerHPRate,
    RemoveBuffWithDmgByHit,
    ActiveSkillByDie,
    AbilityByHpRate,
    LifeSteal,
    AddSpecialGage,
    AddCriDmg,         // 치명 DMG
    Tenacity,
    AddSkillLv_Active,
    AddSkillLv_Passive,
    AddSkillLv_All,
    AddDmgToTree,
    AddDmgToFire,
    AddDmgToWater,
    AddDmgToEarth,
    AddDmgToIron,
    GainItem,
    GainUnitExp,
    ReflectADDmg,
    ReflectAPDmg,
    ActiveSkillByWin,
    ChangeShape,
    AbsorbDmgAD,        // AD SHIELD
    AbsorbDmgAP,
    Daze,               // 혼미
    AddDmgByRemoveBuff,
    ActiveSkillByAllyDie,
    ActiveSkillByEnemyDie,
    AddDmgToHuman,
    AddDmgToMonster,
    DotDmgBurn,
    DotDmgPoison,
    Banish,
    Strength,
    Dexterity,
    Intelligence,
    AddAllStatus,
    ImmuneSkill,
    LabyrinthCurse,         // 인간, 몬스터, 베르카스에게 주는 DEBUFF
    ImmuneDebuff,
    AddDmgToBerkas,
    /// <summary>
    /// This block uses the same class and element order as the AddDmgTo members.
    /// </summary>
    ReduceDmgByDefencer,
    ReduceDmgByAttacker,
    ReduceDmgBySupporter,
    ReduceDmgByMage,
    ReduceDmgByTree,
    ReduceDmgByFire,
    ReduceDmgByWater,
    ReduceDmgByEarth,
    ReduceDmgByIron,
    ReduceDmgByHuman,
    ReduceDmgByMonster,
    ReduceDmgByBerkas,
    ReduceDmgByAD,
    ReduceDmgByAP,
    ReduceDmg,
    AttackDist,
    Hide,
    DodgeSkill,
    ActiveSkillByStruck,
    DotCallSkill,
    ReduceDmgByAOE,
    SkillChain,
    ImmuneStun,
    ImmuneSlience,
    ImmuneBlind,
    ImmuneChangeShape,
    ImmuneDmgPerMaxHP,
    AddDmgToBasin,
    ReduceDmgByBasin,
    MezResist,          // MEZ 저항 & 해제
    ActiveSkillByAciveSkill,
    CallSkillFromBuffByHit,
    ADDmgOnHitAfterSkill,
    APDmgOnHitAfterSkill,
    TargetRecoveryRateByHit,
    Resurrect,
    FirstTarget,
    AD_01,
    Sentinel,           // 청각우위
    PetricFaction,      // 석화
    NotAirborne,
    SlowMove,
    IronWall,
    ReflectSkill_Target_Random,
    CNT
}

/*
 * 대쉬 타입
 */
public enum eDashType
{
    /// <summary>
    /// Run is 0 and the four dash attacks follow as 1 to 4, so CNT is 5. The trailing comma after
    /// CNT adds no member.
    /// </summary>
    Run,
    Dash_Attack,
    Dash_Skill_0,
    Dash_Skill_1,
    Dash_Skill_Sp_0,

    CNT,
}

public enum eDefeat
{
    /// <summary>
    /// The count member here is spelled Cnt, not CNT. It equals 8, one past eFirstDefeat.
    /// </summary>
    eUnitUpgrade,			//영웅 등급업
    eEquipItem,				//아이템 장착
    eChageEquipItem,		//아이템 교체
    eSkillUpgrade,			//스킬 강화
    eQuestReward,			//퀘스트 보상 수령
    eReceiveGift,			//선물 수령
	eNothing,				//보상없음
    eFirstDefeat,           //초기 유닛 보급
    Cnt                     //enum索引
}

public enum eDmgKind
{
    /// <summary>
    /// AD 0 and AP 1; CNT is 2.
    /// </summary>
    AD,                     // 물리데미지
    AP,                     // 마법데미지

    CNT
}
public enum eDmgType
{
    /// <summary>
    /// The first ten kinds take 0 to 9. SpecialGage and Cooltime are 10 and 11, and CNT is 12 (a hit
    /// with no damage type). AbsoluteKill, the instant kill, is 13.
    /// </summary>
    Dmg,
    Heal,
    Resurrect,
    Takedown,
    Takeoff,
    Miss,
    Dodge,
    AbsorbDmg,
    ImmuneDmg,
    ImmuneSkill,

    SpecialGage,
    Cooltime,

    CNT,
    AbsoluteKill,
}

public enum eEffectPos
{
    /// <summary>
    /// Center 0, Bottom 1, Head 2; CNT is 3.
    /// </summary>
    eCenter,
    eBottom,
    eHead,
    
    CNT
}

public enum eEquipSlot
{
    /// <summary>
    /// Four slots, 0 to 3, so CNT is 4 and per-slot arrays need four entries.
    /// </summary>
    Weapon,
    Armor,
    Necklace,
    Ring,

    CNT
}

public enum eEventAlarmType
{
    /// <summary>
    /// Item 0 and Unit 1. There is no count member.
    /// </summary>
    Item,
    Unit,
}

public enum eEvolutionType
{
	/// <summary>
	/// Evolution 0 and ClassChange 1; CNT is 2.
	/// </summary>
	Evolution,
	ClassChange,

	CNT
}

public enum eExChageType
{
    /// <summary>
    /// The steps run SELECT 0, INPUT 1, CHECK 2, RESULT 3, and ECT_CNT is 4.
    /// </summary>
    ECT_SELECT,
    ECT_INPUT,
    ECT_CHECK,
    ECT_RESULT,

    ECT_CNT,
    ECT_NONE,  // no step yet (the screen's start value)
}
public enum eExChangeBtn
{
    /// <summary>
    /// The count member reuses the name ECT_CNT from eExChageType. Each enum has its own scope, so
    /// they do not clash; here it equals 4.
    /// </summary>
    EC_PLUS,
    EC_MINUS,
    EC_MAX,
    EC_MIN,

    ECT_CNT
}

public enum eExploreEvent
{
	/// <summary>
	/// The three failure events take 0 to 2. Mob_0 to Mob_3 take 3 to 6, and Boss is 7. CNT is 18.
	/// </summary>
	NoAp,
	NoSp,
	WrongStage,
	Mob_0,
	Mob_1,
	Mob_2,
	Mob_3,
	Boss,
	Sp,
	Ap,
	ExpGold,
	StageClear,
	MeetFriend,
	Arena,
	Wanted,
    RandomBoss,
    Raid,
    GuildWar,

    CNT
}

public enum eFreeType
{
    /// <summary>
    /// NONE is 0, so a default-initialized field reads as NONE. The subscribe months run First to
    /// Fifth as 12 to 16, and CNT is 27.
    /// </summary>
    NONE,
    Unit,       //유닛
    Item,       //아이템
    Card,       //소울 카드
    Free,       //선물
    Period,
    First,      //첫 3가지 패키지중 일부
    LevelUp,    //레벨업
    PowerUp,
    Happiness,
    Substance,
    Month,      //30일 결제
    FirstSubscribe, //VIP 한달 한정 첫달
    SecendSubscribe,//VIP 한달 한정 두번째달
    ThirdSubscribe, //VIP 한달 한정 세번째달
    FourthSubscribe,//VIP 한달 한정 네번째달
    FifthSubscribe, //VIP 한달 한정 다섯번째달
    PremiumPeriod,  //VIP 무제한 달
    UpdatePack,     // 업데이트에 대응하는 패키지
    HeroFirst,      // 히어로 컬렉션 1
    HeroSecond,     // 히어로 컬렉션 2
    HeroThird,      // 히어로 컬렉션 3
    NewComer,       // 뉴비전용 할인 패키지
    Awake1,         // 각성1 특가패키지
    Event,          // 이벤트 패키지
    Awake2,         // 각성2 특가패키지
    Awake3,         // 각성3 특가패키지
    Change,         // 전환 특가패키지

    CNT,
}

public enum eFriendBtnType
{
	/// <summary>
	/// Seven buttons, 0 to 6; CNT is 7.
	/// </summary>
	HCoin,
	Note,
	Visit,
	Delete,
	Invite,
	Accept,
	Reject,

	CNT
}

public enum eFriendType
{
	/// <summary>
	/// Explore 0, Friend 1, FindResult 2; CNT is 3.
	/// </summary>
	Explore,
	Friend,
	FindResult,

	CNT
}

public enum eFromType
{
    /// <summary>
    /// Inven 0 and UnitEquip 1; CNT is 2.
    /// </summary>
    Inven,
	UnitEquip,

	CNT
}

public enum eCount
{
    Unit    = Def.UP_MATERIAL_UNIT_CNT,    // 강화 재료 슬롯
    UnitMAX = Def.UNIT_SLOT_MAX,           // 유닛 슬롯 전체
}

/// <summary>
/// Party index inside one party kind (CPartyInfo holds five).
/// </summary>
public enum eCurParty
{
    Party1,
    Party2,
    Party3,
    Party4,
    Party5,
    CNT,
}

public enum eDefeatType
{
    Normal = 0,     // 일반 보상
}

public enum eDefine
{
    DF_ITEMOPTION_COUNT     = Def.ITEM_OPTION_CNT,          // 옵션 0,1 + 카드 슬롯 2개
    DF_INVENTORY_MAX        = Def.UNIT_SLOT_MAX,            // 유닛 슬롯 전체
    DF_ADD_ITEM_CARSLOT     = Def.UNLOCK_CARDSLOT_COST,     // 카드 슬롯 열기 젬
    DF_PIECE_MAX            = Def.PIECE_SLOT_MAX,           // 조각 슬롯 전체
}

/// <summary>
/// Essence inventory slots in screen order.
/// </summary>
public enum eEssenceSlot
{
    Spell,
    Sword,
    Bow,
    Bullet,
    ElemSpell,
    Helmet,
    Leather,
    Twohand,
    Shield,
    Accessory,
    CNT,
}

/// <summary>
/// Medal inventory slots in screen order.
/// </summary>
public enum eMedalSlot
{
    AP_Recover,
    EXP_Shortage,
    SP_Recover,
    EXP_UP,
    AP_Shortage,
    Time_UP,
    SP_Shortage,
    Hero,
    Penaltyless,
    Score_UP,
    CNT,
}

/// <summary>
/// Frame rate set for each frame option (Application.targetFrameRate; -1 leaves it unlimited).
/// </summary>
public enum eFrameType
{
    LOW     = 30,
    MID     = 60,
    HIGH    = -1,
}

/// <summary>
/// Option levels from 0 (high) to 2 (low), as Option.eOption: GetFrameRate (HIGH unlimited, as Option.eOptFrame), GetSpecialSkill and GetBossOpeningSkip.
/// </summary>
public enum eOptionFrameValue
{
    LOW     = 2,
    MID     = 1,
    HIGH    = 0,
}

public enum eGuildAttend
{
    Done = 1,       // 출석 완료
}

public enum eGuildReward
{
    Done = 1,       // 보상 받음
}

/// <summary>
/// Donation tiers: gold 50000, gold 100000, gem 150.
/// </summary>
public enum eGuildContribute
{
    Low,
    Normal,
    High,
}

/// <summary>
/// Message ids of the guild line (MSGT.GUILD) that the client sends. Each reply comes under the
/// next id; the info kinds (create, find, ask list, war info) reply with the guild info message.
/// </summary>
public enum eGuildLogic
{
    CreateReq               = 1,
    RecommendReq            = 2,
    FindReq                 = 4,
    FindInfoReq             = 5,
    JoinReq                 = 6,
    JoinCancleReq           = 8,
    StateChangeReq          = 10,
    AskListReq              = 12,
    Accept                  = 13,
    Refusal                 = 15,
    Secede                  = 17,
    IntroduceChange         = 19,
    NoticeChange            = 21,
    GradeKick               = 23,
    GradeChange             = 25,
    AttendReq               = 28,
    AttendRewardReq         = 30,
    ContributeReq           = 32,
    WarMatchingReq          = 36,
    SkillResetReq           = 38,
    SkillUPGradeReq         = 40,
    LvUpReq                 = 42,
    RaidEnterReq            = 44,
    InitRemainRaidCntReq    = 46,
    RankReq                 = 48,
    InfoWarReq              = 51,
    InfoManagerReq          = 52,
    WarBattleRoomReq        = 53,
    WarGuildLogReq          = 55,
    WarMemberLogReq         = 57,
    RaidRankReq             = 59,
    WarGuildMatchPartyReq   = 61,
    WarGuildMatchPartyItem  = 63,
    EnemyCheck              = 65,
    WarRewardReq            = 67,
    RaidRewardReq           = 69,
}

/// <summary>
/// Guild messages sent on the user line (MSGT.USER); the reply is the guild info (47).
/// </summary>
public enum eUserLogic
{
    GuildInfoReq = 46,
}

/// <summary>
/// Stage index of the guild raid: eStage plus the weekday (Sunday 0).
/// </summary>
public enum eGuildRand
{
    eStage = 1900,
}

/// <summary>
/// Item index of the AP/SP potions (User.GetItemCount).
/// </summary>
public enum eItemCode
{
    SP_PACK     = 26,
    AP_PACK     = 27,

    SP_01       = 238,
    SP_02       = 239,
    SP_03       = 240,
    SP_04       = 241,
    SP_05       = 242,
    SP_06       = 243,
    AP_01       = 244,
    AP_02       = 245,
    AP_03       = 246,
    AP_04       = 247,
    AP_05       = 248,
    AP_06       = 249,

    Sp_Drink_1  = SP_01,
    Sp_Drink_2  = SP_02,
    Sp_Drink_3  = SP_03,
    Sp_Drink_4  = SP_04,
    Sp_Drink_5  = SP_05,
    Sp_Drink_6  = SP_06,
    Sp_Drink_7  = SP_PACK,
    Ap_Drink_1  = AP_01,
    Ap_Drink_2  = AP_02,
    Ap_Drink_3  = AP_03,
    Ap_Drink_4  = AP_04,
    Ap_Drink_5  = AP_05,
    Ap_Drink_6  = AP_06,
    Ap_Drink_7  = AP_PACK,
}

public enum eMaxCnt
{
    MAX_PARTY           = Def.PARTY_MAX,            // 파티 수
    MAX_PARTY_MEMBER    = Def.PARTY_MEMBER_MAX,     // 파티 인원 ( 펫 포함 )
    SELLUNIT_CNT        = Def.SELL_MAX,             // 한번에 판매 가능한 유닛
}

public enum eMaxGuildRank
{
    ViceMaster = Def.GUILD_VICEMASTER_NUM,          // 부마스터 최대 인원
}

public enum eMaxGuildSkill
{
    eCNT = Def.GUILD_SKILL_MAX,
}

/// <summary>
/// Options of one item (CItem.m_aOption).
/// </summary>
public enum eOPT
{
    MAX = Def.ITEM_OPTION_CNT,
}

/// <summary>
/// Equip sockets of one soul scroll.
/// </summary>
public enum eSS_SOCKET
{
    MAX = 5,
}

/// <summary>
/// Whose action a battle room update reports.
/// </summary>
public enum eOwner
{
    Other   = 1,
}

/// <summary>
/// Store package slots of User.data.aStorePackage, as eStorePackage.
/// </summary>
public enum ePACKAGE
{
    BONUS           = (int)eStorePackage.Start,
    SPECIALOFFER_0  = (int)eStorePackage.FristLevelUp,
    SPECIALOFFER_1  = (int)eStorePackage.Special,
}

/// <summary>
/// Steps of a store package (byState); the bonus package counts up from _02 to _04.
/// </summary>
public enum ePACKAGESTATE
{
    _00 = 0,
    _01 = 1,
    _02 = 2,
    _04 = 4,
}

/// <summary>
/// Party slots: the leader first, the pet last.
/// </summary>
public enum ePartyMember
{
    Leader  = 0,
    Pet     = 5,
    CNT     = 6,
}

/// <summary>
/// Party screen states opened for a battle, as CpUI_PartyEx.eState; a co-op room (the hall of
/// heroes) opens its battle ready, a guide stage the friend selection like a normal stage.
/// </summary>
public enum eParty_UI_State
{
    EditParty           = (int)CpUI_PartyEx.eState.EditParty,
    EnterCoopStage      = (int)CpUI_PartyEx.eState.EnterHallOfHeroes,
    EnterGuide          = (int)CpUI_PartyEx.eState.SelectFriend,
    EnterWanted         = (int)CpUI_PartyEx.eState.EnterWanted,
    EnterRaid           = (int)CpUI_PartyEx.eState.EnterRaid,
    EnterTrialTower     = (int)CpUI_PartyEx.eState.EnterTrialTower,
    EnterLabyrinth      = (int)CpUI_PartyEx.eState.EnterLabyrinth,
    EnterGuildRaid      = (int)CpUI_PartyEx.eState.EnterGuildRaid,
    EnterDefenseDungeon = (int)CpUI_PartyEx.eState.EnterDefenseDungeon,
    EnterRealTimeRaid   = (int)CpUI_PartyEx.eState.EnterRealTimeRaid,
}

/// <summary>
/// Piece items used by name (item index).
/// </summary>
public enum ePieceType
{
    UnitSoul = 600,     // 영웅의 혼 ( 강화 재료 대신 사용 )
}

/// <summary>
/// Server result codes read by name.
/// </summary>
public enum eRESULT
{
    ERROR_USER_UNIT_HAVE_EQUIPITEM = 27,    // 장비를 장착한 유닛
}

/// <summary>
/// Skill slots of a unit (CUnitInfo.aSkill, aSkillLevel): 0 and 1 active, 6 the special skill.
/// </summary>
public enum eSkillSlot
{
    SKILL_AIRCRAFT_0    = 3,
    Passive1            = 4,
    Passive2            = 5,
    SKILL_SPECIAL_0     = 6,
    CNT                 = Def.UNIT_SKILL_CNT,
    MAX                 = Def.UNIT_SKILL_CNT,
}

/// <summary>
/// Tutorial quarters (User.data.nTutorialQuater).
/// </summary>
public enum eTutoQuater
{
    TQ_0,
    TQ_1,
    TQ_2,
    TQ_3,
}

public enum eUpgradeTab
{
    ADupgrade,      // 장비 강화
}

public enum eCharBoardLoad
{
    eCL_End = 1,    // 더보기 ( 목록의 마지막 )
}
