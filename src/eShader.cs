/// <summary>
/// Lists shader choices from Alpha 0 to Mobile_Diffuse 3, with CNT equal to 4.
/// </summary>
public enum eShader
{
    Alpha,
    Mobile_Alpha,
    Normal,
    Mobile_Diffuse,
    CNT,
}
