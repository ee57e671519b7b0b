/// <summary>
/// A unit's skill slots: two normal skills, four active skills and the special skill in slot 6
/// (Skill_6 names the same slot). Max (255) is the index an attack, which uses no skill, carries.
/// </summary>
public enum eSkillIdx
{
	NORMAL_0	= 0,
	NORMAL_1	= 1,
	ACTIVE_0	= 2,
	ACTIVE_1	= 3,
	ACTIVE_2	= 4,
	ACTIVE_3	= 5,
	SPECIAL		= 6,
	Skill_6		= 6,
	CNT			= 7,

	Max			= 255,
}
