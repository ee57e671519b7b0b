/// <summary>
/// Lists two kingdoms, Carnavan 0 and Serdin 1, with CNT equal to 2.
/// </summary>
public enum eKingdom
{
    Carnavan,
    Serdin,
    CNT,
}
