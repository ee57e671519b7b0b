/// <summary>
/// Lists stage clear conditions, None 0 followed by eight more up to 8, with CNT equal to 9.
/// </summary>
public enum eStageClearType
{
	None = 0,
	All_Survive,
	Keep_Party_Hp,
	Not_All_Mem,
	None_Active,
	None_Special,
	Kill_Boss_Skill,
	Kill_Boss_Special,
    Party_Make_Mon,
    CNT,
}
