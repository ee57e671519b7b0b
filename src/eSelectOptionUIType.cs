/// <summary>
/// Lists option UI types: Guild is the only member, valued 0, with CNT equal to 1.
/// </summary>
public enum eSelectOptionUIType
{
    Guild,
    CNT
}
