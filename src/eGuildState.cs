/// <summary>
/// Lists two guild states: eGDS_Auto is 0 and eGDS_NotAuto is 1.
/// </summary>
public enum eGuildState
{
    eGDS_Auto,
    eGDS_NotAuto,
}
