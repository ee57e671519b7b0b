/// <summary>
/// Lists loading types Char 0 and Tutorial 1, with CNT equal to 2.
/// </summary>
public enum eLoadingType
{
    Char,
    Tutorial,
	CNT
}
