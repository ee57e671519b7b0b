/// <summary>
/// Lists two load sources, Resource 0 and AssetBundle 1, with CNT equal to 2.
/// </summary>
public enum eLoadType
{
    Resource,
    AssetBundle,
    CNT,
}
