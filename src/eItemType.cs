/// <summary>
/// Lists item types from Weapon 0 to VipExp 26, with CNT equal to 27. Values are implicit, so
/// inserting a member shifts every later value.
/// </summary>
public enum eItemType
{
    Weapon = 0,
    Armor,
    Necklace,
    Ring,
    Design,
    RandomBox,
    HeroStone,
    Source,
    UpgradeStone,
    SpPotion,
    ApPotion,
    Etc,
    RaidTicket,
    Card,
    Essence,
    GiftTicket,
    MagicJewel,
    QuadRuple,
    UnitUpgrade,
    ResetOptionTicket,
    EvolutionFruit,
    SP,
    AP,
    Piece,
    Medal,
    SoulStone,
    VipExp,
    CNT,
}
