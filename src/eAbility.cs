/// <summary>
/// Fourteen abilities numbered 0 to 13, so CNT, at 14, equals their count.
/// </summary>
public enum eAbility
{
	Str = 0,
	Dex = 1,
	Int = 2,
	AD = 3,
	AP = 4,
	ADDef = 5,
	APReg = 6,
	AttackSpeed = 7,
	AttackDist = 8,
	Health_Max = 9,
	HitRate = 10,
	DodgeRate = 11,
	CriticalRate = 12,
	Tenacity = 13,
	CNT = 14,
}
