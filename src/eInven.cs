/// <summary>
/// Lists six inventory kinds, eUnit 0 to eSoulStone 5, with CNT equal to 6.
/// </summary>
public enum eInven
{
    eUnit,
    eItem,
    eCard,
    eUnitUpgrade,
    ePiece,
    eSoulStone,

    CNT,
}
