/// <summary>
/// Lists seventeen quest types, Daily 0 to MissionClear_1 16, with CNT equal to 17.
/// </summary>
public enum eQuestType
{
    Daily,
    Story,
    Battle,
    Collect,
    Consume,
    EventClear,
    Event_0,
    Event_1,
    Event_2,
    Weekly,
	Monthly,
    LvUpPack_0,
    LvUpPack_1,
    Mission_0,
    MissionClear_0,
    Mission_1,
    MissionClear_1,
    CNT,
}
