/// <summary>
/// Lists store packages Start 0, FristLevelUp 1 and Special 2, with CNT equal to 3.
/// </summary>
public enum eStorePackage
{
    Start,
    FristLevelUp,
    Special,
    CNT,
}
