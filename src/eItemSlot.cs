/// <summary>
/// Lists two item slots, Equip 0 and Inventory 1, with CNT equal to 2.
/// </summary>
public enum eItemSlot
{
    Equip,
    Inventory,
    CNT
}
