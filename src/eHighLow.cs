/// <summary>
/// Lists a two-value choice, where High is 0 and Low is 1.
/// </summary>
public enum eHighLow
{
    High,
    Low,
}
