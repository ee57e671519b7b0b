/// <summary>
/// Lists highlight types NormalSolo 0 and Solo 1, then Team_2 to Team_5 valued 2 to 5, with CNT
/// equal to 6.
/// </summary>
public enum eHighlightType
{
    NormalSolo,
    Solo,
    Team_2,
    Team_3,
    Team_4,
    Team_5,

    CNT
}
