/// <summary>
/// Lists five lose-tutorial members, Rin 0 to Battle 4, with CNT equal to 5.
/// </summary>
public enum eLoseTutorialType
{
    Rin,
    Start,
    Revival,
    Ment,
    Battle,
    CNT,
}
