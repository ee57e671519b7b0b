public enum eAniType
{
	/// <summary>
	/// Takedown and Takeoff have start and end phases. ProvokeStart is numbered after Provoke, DashAttack after them.
	/// </summary>
	Idle = 0,
	Run = 1,
	Attack = 2,
	Casting = 3,
	Skill_0 = 4,
	Skill_1 = 5,
	Skill_2 = 6,
	Skill_3 = 7,
	Skill_4 = 8,
	Skill_5 = 9,
	Skill_6 = 10,
	Struck = 11,
	Die = 12,
	Takedown_Start = 13,
	Takedown = 14,
	Takedown_End = 15,
	StandUp = 16,
	Takeoff_Start = 17,
	Takeoff_End = 18,
	Win = 19,
	Provoke = 20,
	ProvokeStart = 21,
	DashAttack = 22,
	CNT = 23,
}
