/// <summary>
/// GUILD_MEMBER_DATA.byWarReward: NONE while the guild war reward is still to take, TAKE once taken.
/// </summary>
public enum e_REWARD_STATE
{
	NONE = 0,
	TAKE = 1,
}

/// <summary>
/// Guild war log byWinLose, sent like the battle result's byWin: 0 lost, 1 won.
/// </summary>
public enum e_GUILD_WAR_RESULT
{
	LOSE = 0,
}
