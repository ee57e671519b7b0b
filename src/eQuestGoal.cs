/// <summary>
/// Numbers quest goals from Kill_Mob 0 to SoulStone_Mix 87. Values run implicitly up to Equip_Card
/// 49. Connect_Reward is then pinned to 51, so no member has the value 50, and Connect_Reward and
/// the members after it keep their numbers when members are inserted before it. The members after
/// Connect_Reward still follow implicitly, so inserting among them shifts the rest. CNT is 88, one
/// past the highest value, while 87 members precede it, so CNT bounds the values rather than
/// counting the members.
/// </summary>
public enum eQuestGoal
{
    Kill_Mob = 0,
    Kill_Boss,
    Stage_Clear,
    Stage_Clear_Code,
    Win_Raid,
    Play_Raid,
    Win_Wanted,
    Play_Wanted,
    Win_BattleArena,
    Play_BattleArena,
    Win_EndlessDungeon,
    Play_EndlessDungeon,
    Summon_HeroStone,
    Win_HallOfHero,
    Summon_Friend,
    Gain_Weapon,
    Gain_Armor,
    Gain_Card,
    Gain_Gold,
    Gain_Unit,
    Unit_Upgrade,
    Unit_Evolution,
    Item_Make,
    Item_Upgrade,
    Card_Mix,
    Use_Potion,
    Item_Dismantle,
    Unit_Extract,
    Use_Gacha,
    Buy_Gold,
    EventClear,
    Win_Labyrinth,
    Play_Labyrinth,
    GoldTree,
    Attendance,
    Lv,
    GuildAttendance,
    GuildContribute,
    Play_GuildRaid,
    Play_GuildWar,
    DailyQuestClear,
    WeeklyQuestClear,
    MonthlyQuestClear,
    Play_Trialtower,
    Play_DefenseDungeon,
    BuyLvUpPack_0,
    BuyLvUpPack_1,

    temp,

    MakeHero_Piece,
    Equip_Card,
    Connect_Reward = 51,
    Use_CharBoard,
    Unit_Succession,
    Unit_Enchant,
    Unit_Transcendence,
    Unit_MedalUpgrade,
    Unit_ClassChange,
    Pet_Upgrade,
    Pet_Evolution,
    Pet_Enchant,
    Pet_Fusion,
    Use_RefreshStore,
    Use_Store_Potion,

    Gacha_Gold_Unit,
    Gacha_Gold_Item,
    Gacha_Gold_Card,

    Win_GuildWar,

    Guild_Contribute_Low,
    Guild_Contribute_Mid,
    Guild_Contribute_High,
    Use_GuildCoin,

    Accept_Friend,
    Unit_Transcendence_Value,
    Unit_Enchant_Value,
    Unit_MedalUpgrade_Value,
    Pet_Enchant_Value,
    HallOfHero_Lv,
    Raid_Lv,
    Friend_Count,
    BattleArena_Class,
    Join_Guild,
    Essence_Make,
    StageTopRankClear,
    Win_RealRaid_Code,
    Play_RealRaid,
    SoulStone_Equip,
    SoulStone_Mix,
    CNT
}
