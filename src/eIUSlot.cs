/// <summary>
/// BASE is 0, and SOURCE_0 to SOURCE_4 are 1 to 5, so source index = value - 1.
/// The item upgrade screen names the same slots Equip, Exp to Exp4 and Upgrade (the upgrade
/// stone), with Max past the last.
/// </summary>
public enum eIUSlot
{
    BASE,
    SOURCE_0,
    SOURCE_1,
    SOURCE_2,
    SOURCE_3,
    SOURCE_4,
    CNT,

    Equip       = BASE,
    Item        = BASE,
    MATERIAL_01 = SOURCE_0,
    Exp         = SOURCE_0,
    Exp2        = SOURCE_1,
    Exp3        = SOURCE_2,
    Exp4        = SOURCE_3,
    Upgrade     = SOURCE_4,
    Max         = CNT,
}
