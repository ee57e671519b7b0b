/// <summary>
/// Seven values, 0 to 6: five P-prefixed entries first, then two F-prefixed ones, with CNT at 7.
/// </summary>
public enum eAreaDebuffType
{
	PTree = 0,
	PFire = 1,
	PGround = 2,
	PMetal = 3,
	PWater = 4,
	FMonter = 5,
	FVasin = 6,
	CNT = 7,
}
