/// <summary>
/// Twenty-two effects numbered 0 to 21 without gaps, so CNT, at 22, equals their count and is one
/// past Detect.
/// </summary>
public enum eActEff
{
	AddDmg = 0,
	Heal = 1,
	Resurrect = 2,
	RemoveBuff = 3,
	RemoveDebuff = 4,
	IgnoreDefence = 5,
	DmgPerMaxHP = 6,
	Takedown = 7,
	Takeoff = 8,
	AirBorne = 9,
	Die = 10,
	KnockBack = 11,
	DashToTarget = 12,
	DmgToSpecialGage = 13,
	SpecialGageDrain = 14,
	ChangePos = 15,
	CallSkill = 16,
	AddSpecialGage = 17,
	AddCooltime = 18,
    BuffExplosion = 19,
    AbsoluteKill = 20,
    Detect = 21,	    
    CNT = 22,
}
