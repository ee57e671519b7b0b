/// <summary>
/// Lists six grades, ordered from Normal 0 to Legend 5, with CNT equal to 6.
/// </summary>
public enum eGrade
{
    Normal,
    Magic,
    Rare,
    Master,
    Unique,
    Legend,
    CNT,
}
