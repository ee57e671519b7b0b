/// <summary>
/// Lists fifteen guild skills valued 0 to 14, with eGS_CNT equal to 15.
/// </summary>
public enum eGuildSkill
{
	eGS_AD,
	eGS_AP,
	eGS_ADDF,
	eGS_APDF,
	eGS_ADAP,
	eGS_ADAPDF,
	eGS_GOLD,
	eGS_ITEM,
	eGS_EXP,
    eGS_TEST0,
    eGS_TEST1,
    eGS_TEST2,
    eGS_TEST3,
    eGS_TEST4,
    eGS_TEST5,
    eGS_CNT,
}
