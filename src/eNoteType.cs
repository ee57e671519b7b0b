/// <summary>
/// Lists note types Normal 0, Wanted 1 and Raid 2, with CNT equal to 3.
/// </summary>
public enum eNoteType
{
    Normal = 0,
    Wanted,
    Raid,
    CNT,
}
