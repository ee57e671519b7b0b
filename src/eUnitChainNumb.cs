/// <summary>
/// Number of hero codes in one chain row (CChainData.HeroCode).
/// </summary>
public enum eUnitChainNumb
{
	CNT = 5,
}
