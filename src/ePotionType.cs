/// <summary>
/// Lists seven potion types, ePotion_0 to ePotion_6, valued 0 to 6, with CNT equal to 7.
/// </summary>
public enum ePotionType
{
    ePotion_0 = 0,
    ePotion_1,
    ePotion_2,
    ePotion_3,
    ePotion_4,
    ePotion_5,
    ePotion_6,
    CNT,
}
