/// <summary>
/// Lists two sides, Left 0 and Right 1, with CNT equal to 2.
/// </summary>
public enum eTTSide
{
    Left,
    Right,
    CNT,
}
