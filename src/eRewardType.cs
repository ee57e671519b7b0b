/// <summary>
/// Lists reward types from Unit 0 to VipExp 18, with CNT equal to 19.
/// </summary>
public enum eRewardType
{
    Unit,
    Item,
    Card,
    Gold,
    HeroCoin,
    Gem,
    GP,
    Gacha,
    Gacha_11,
    Period,
    Package,
    ItemReOption,
    Subscrible,
    SP,
    AP,
    GCoin,
    LvUpPack_0,
    LvUpPack_1,
    VipExp,
    CNT,
}
