/// <summary>
/// Destinations run 1 to 8 with no zero member, so CNT, at 9, is one past the last.
/// </summary>
public enum MoveInGame
{
    Store = 1,
    Cash = 2,
    Invite = 3,
    Note = 4,
    Option = 5,
    Info = 6,
    Etc_1 = 7,
    Etc_2 = 8,
    CNT = 9,
}
