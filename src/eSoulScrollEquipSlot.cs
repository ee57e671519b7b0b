/// <summary>
/// Lists five soul scroll slots, Fire 0 to Earth 4, with CNT equal to 5.
/// </summary>
public enum eSoulScrollEquipSlot
{
    Fire,
    Water,
    Tree,
    Iron,
    Earth,
    CNT,
}
