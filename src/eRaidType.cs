/// <summary>
/// Index of a raid in User.aRaid: 0 the real-time raid, 1 the guild raid. CNT sizes the array.
/// </summary>
public enum eRaidType
{
	RaidRaid = 0,
	GuildRaid = 1,

	CNT
}

/// <summary>
/// RAID_DATA.byRewardState: On while a reward waits to be taken; taking it sets 0 again.
/// </summary>
public enum eRaid_Reward_State
{
	On = 1,
}
