/// <summary>
/// Success is 0, and each other value names a reason for failure. There is no CNT member.
/// </summary>
public enum eActResult
{
	Success = 0,
	Fail = 1,
	InvalidTarget = 2,
	CantAttackFlyType = 3,
	eDead = 4,
}
