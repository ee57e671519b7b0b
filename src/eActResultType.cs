/// <summary>
/// Matches eAIPattern from 0 to 6. Slot 7 holds eSkill_Sp_0 instead of eTakeoff, and CNT is 8.
/// </summary>
public enum eActResultType
{
	eAttack = 0,
	eSkill_0 = 1,
	eSkill_1 = 2,
	eSkill_2 = 3,
	eSkill_3 = 4,
	eSkill_4 = 5,
	eSkill_5 = 6,
	eSkill_Sp_0 = 7,
	CNT = 8,
}
