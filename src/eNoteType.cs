public enum eNoteType
{
    Normal,
    Wanted,
    Raid,
    CNT,
}
