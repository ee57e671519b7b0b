/// <summary>
/// Lists two lose types, Lose1_10 0 and Lose2_10 1, with CNT equal to 2.
/// </summary>
public enum eLoseType
{
    Lose1_10,
    Lose2_10,     
    CNT,
}
