/// <summary>
/// Lists recover types Battle 0 and Tutorial 1, with CNT equal to 2.
/// </summary>
public enum eRecoverType
{
    Battle,
    Tutorial,
    CNT,
}
