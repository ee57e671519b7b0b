/// <summary>
/// Lists highlight members Start, Step_1, Step_2 and End, valued 0 to 3, with CNT equal to 4.
/// </summary>
public enum eHighlight
{
    Start,
    Step_1,
    Step_2,
    End,
    CNT
}
