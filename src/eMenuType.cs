/// <summary>
/// Lists four menu types, Gift 0 to Friend 3, with CNT equal to 4.
/// </summary>
public enum eMenuType
{
    Gift,
    Note,
    Quest,
    Friend,
    CNT
}
