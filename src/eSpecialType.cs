/// <summary>
/// Values of CUnitInfo.data.nSpecial, the special gauge. Combo is the full gauge (1500), at which
/// the unit may use its special.
/// </summary>
public enum eSpecialType
{
	Combo = 1500,
}
