/// <summary>
/// Lists thirteen language codes, KR 0 through VI 12, with CNT equal to 13.
/// </summary>
public enum eLanguage
{
    KR,
    EN,
    TW,
    CH,
    JP,
    TH,
    ID,
    DE,
    ES,
    FR,
    IT,
    PT,
    VI,
    CNT,
}
