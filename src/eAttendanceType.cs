/// <summary>
/// Four attendance kinds numbered 0 to 3, so eAT_CNT, at 4, equals their count.
/// </summary>
public enum eAttendanceType
{
    eAT_NORMAL = 0,
    eAT_NEW = 1,
    eAT_COMEBACK = 2,
    eAT_EVENT = 3,
    eAT_CNT = 4,
}
