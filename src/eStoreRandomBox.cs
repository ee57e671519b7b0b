/// <summary>
/// Lists twelve random box kinds valued 1 to 12 in groups of three, with CNT equal to 13. No member
/// is 0, which is the enum's default value.
/// </summary>
public enum eStoreRandomBox
{
    Hero        = 0b_0001,
    GachaHero   = 0b_0010,
    GachaHero11 = 0b_0011,

    Item        = 0b_0100,
    GachaItem   = 0b_0101,
    GachaItem11 = 0b_0110,

    Card        = 0b_0111,
    GachaCard   = 0b_1000,
    GachaCard11 = 0b_1001,

    HeroCoin    = 0b_1010,
    HeroCoin300 = 0b_1011,
    HeroCoin600 = 0b_1100,

    CNT         = 0b_1101,
}
