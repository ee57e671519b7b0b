/// <summary>
/// Patterns run 0 to 7 and match eActResultType through eSkill_5. Slot 7 differs between them, and
/// CNT is 8.
/// </summary>
public enum eAIPattern
{
	eAttack = 0,
	eSkill_0 = 1,
	eSkill_1 = 2,
	eSkill_2 = 3,
	eSkill_3 = 4,
	eSkill_4 = 5,
	eSkill_5 = 6,
	eTakeoff = 7,
	CNT = 8,
}
