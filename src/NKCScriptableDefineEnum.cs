/// <summary>
/// Declares unit, store and VIP enums plus small reward, option, gacha and price structs. Many
/// enums close with a CNT member after the real values. Here sides start at 1, so CNT is 4 although
/// there are only three sides.
/// </summary>
public enum eUnitSide
{
	Ally = 1,
	Enemy,
	Neutral,
	CNT
}

public enum eUnitState
{
	Stand,
	Run,
	Casting,
	Attack,
	Skill,
	Struck,
	Die,
	Takedown,
	Takeoff,
	CNT
}

public enum eUnitGenderType
{
	Male,
	Female,
	None,
	CNT
}

public enum eUnitDataType
{
	Human,
	Monster,
	Berkas,
	Pet,
	GuildRaidBoss,
	Hera,
	CNT,

	/// <summary>
	/// Alias of Human (0). It sits after CNT because a CNT declared right after it would take the
	/// value 1 instead of 6.
	/// </summary>
	Unit = Human,	// 영웅 ( 펫이 아닌 유닛 )
}

public enum eUnitGroupType
{
	Normal,
	Event,
	EvilRegion,
	CNT
}

public enum eUseStore
{
	Top,
	/// <summary>
	/// Values are not in declaration order: Free is 1, Bottom is 2, and 3 is unused.
	/// </summary>
	Bottom = 2,
	Free = 1,
	Tuto = 4,
	/// <summary>
	/// CNT follows Tuto (4), so it equals 5 even though only four members come before it.
	/// </summary>
	CNT
}

public enum eVipContentsType
{
	eVCT_Normal,
	eVCT_Labyrinth,
	eVCT_Raid,
	eVCT_Wanted,
	eVCT_BattleArena,
	eVCT_TrialTower,
	eVCT_GuildRaid,
	eVCT_Tutorial,
	eVCT_GuildWar,
	eVCT_HallOfHeroes,
	eVCT_EndlessDungeon,
	eVCT_EventDungeon,
	eVCT_DefenseDungeon,
	eVCT_RealTimeRaid,
	eVCT_RefreshStore,
	eVCT_CNT
}

public enum eVipBenefitType
{
	eVBT_Count,
	eVBT_WaitTime,
	eVBT_SaleStore,
	eVBT_Speed,
	eVBT_CNT
}

public enum eUnitHighlightStyle
{
	Elesis,
	Lire,
	Arme,
	Ronan,
	Rey,
	Rin,
	Lupus,
	Asin,
	Sieghart,
	CNT
}

public enum eUnitType
{
	Lobby,
	Ally,
	Enemy,
	RaidObject,
	Worldmap,
	ToolTip,
	ResourceTest,
	Tutorial,
	CNT
}

public struct sRewardInfo
{
	public eRewardType rewardType;

	public int nCnt;

	public string Code;

	public int nRate;
}

public struct sItemOpt
{
	public string option;

	public int nRate;
}

public struct sGachaInfo
{
	public int nRate;

	public string Code;
}

public struct sPriceInfo
{
	public int nBuyPrice;

	public int nSellPrice;

	public eMoneyType moneyType;
}
