/// <summary>
/// Lists reset cost kinds Money 0 and Ticket 1, with CNT equal to 2.
/// </summary>
public enum eResetCostKind
{
    Money,
    Ticket,
    CNT,
}
