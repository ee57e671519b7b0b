/// <summary>
/// Lists two types, Item 0 and Card 1, with CNT equal to 2.
/// </summary>
public enum eTTType
{
    Item,
    Card,
    CNT,
}
