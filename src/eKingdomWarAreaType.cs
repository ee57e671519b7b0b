/// <summary>
/// Lists kingdom war area types Type1 0 and Type2 1, with no count member.
/// </summary>
public enum eKingdomWarAreaType
{
    Type1,
    Type2,
}
