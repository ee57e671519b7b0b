/// <summary>
/// Two attack types, Melee at 0 and Range at 1, so CNT is 2.
/// </summary>
public enum eAttackType
{
	Melee = 0,
	Range = 1,
	CNT = 2,
}
