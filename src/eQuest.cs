/// <summary>
/// Groups quest slots into contiguous value ranges: DailyEvent 0 to 9, Story 10, Hunting 11 to 15,
/// Collect 16 to 20, Consume 21 to 25, Temp 26 to 28, Event 29 to 31, WeeklyEvent 32 to 41,
/// MonthlyEvent 42 to 51, LvUpPack_0 52 to 61, the Mission and MissionClear pairs 62 to 65, and
/// LvUpPack_1 66 to 75. Each explicit start equals the next implicit value, so the ranges leave no
/// gaps and CNT is 76.
/// </summary>
public enum eQuest
{
    DailyEvent_0 = 0,
    DailyEvent_1,
    DailyEvent_2,
    DailyEvent_3,
    DailyEvent_4,
    DailyEvent_5,
    DailyEvent_6,
    DailyEvent_7,
    DailyEvent_8,
    DailyEvent_9,
    Story = 10,
    Hunting_0 = 11,
    Hunting_1,
    Hunting_2,
    Hunting_3,
    Hunting_4,
    Collect_0 = 16,
    Collect_1,
    Collect_2,
    Collect_3,
    Collect_4,
    Consume_0 = 21,
    Consume_1,
    Consume_2,
    Consume_3,
    Consume_4,
    Temp_0 = 26,
    Temp_1,
    Temp_2,
    Event_0 = 29,
    Event_1,
    Event_2,
    WeeklyEvent_0 = 32,
    WeeklyEvent_1,
    WeeklyEvent_2,
    WeeklyEvent_3,
    WeeklyEvent_4,
    WeeklyEvent_5,
    WeeklyEvent_6,
    WeeklyEvent_7,
    WeeklyEvent_8,
    WeeklyEvent_9,
    MonthlyEvent_0 = 42,
    MonthlyEvent_1,
    MonthlyEvent_2,
    MonthlyEvent_3,
    MonthlyEvent_4,
    MonthlyEvent_5,
    MonthlyEvent_6,
    MonthlyEvent_7,
    MonthlyEvent_8,
    MonthlyEvent_9,
    LvUpPack_0_0 = 52,
    LvUpPack_0_1,
    LvUpPack_0_2,
    LvUpPack_0_3,
    LvUpPack_0_4,
    LvUpPack_0_5,
    LvUpPack_0_6,
    LvUpPack_0_7,
    LvUpPack_0_8,
    LvUpPack_0_9,
    Mission_0 = 62,
    MissionClear_0 = 63,
    Mission_1 = 64,
    MissionClear_1 = 65,
    LvUpPack_1_0 = 66,
    LvUpPack_1_1,
    LvUpPack_1_2,
    LvUpPack_1_3,
    LvUpPack_1_4,
    LvUpPack_1_5,
    LvUpPack_1_6,
    LvUpPack_1_7,
    LvUpPack_1_8,
    LvUpPack_1_9,
    CNT,
}
