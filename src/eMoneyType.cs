/// <summary>
/// Lists six money types, Gold 0 to GuildCoin 5, with CNT equal to 6.
/// </summary>
public enum eMoneyType
{
    Gold,
    HeroCoin,
    Gem,
    Cash,
    GP,
    GuildCoin,
    CNT,
}
