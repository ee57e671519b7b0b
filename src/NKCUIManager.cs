/*
 * Enumerates UI screens and UI types, and pairs a screen with an integer sub-state in sUIHistory.
 */
using UnityEngine;

public enum eUI
{
	LogIn,
	Patch,
	Lobby,
	BattleInfo,
	BattleRecord,
	World,
	Inven_Item,
	UnitUpgrade,
	UnitSuccession,
	UnitEvolution,
	UnitEnchant,
	UnitTranscendence,
	UnitProfile,
	UserProfile,
	Party,
	Battle,
	StageClear,
	Quest,
	Friend,
	GiftNote,
	Opening,
	Store,
	BattleArena,
	Wanted,
	EndlessDungeon,
	Labyrinth,
	ItemResetOption,
	Book,
	TrialTower,
	EventDungeon,
	Guild,
	GuildManager,
	GuildStore,
	GuildSkill,
	GuildWar,
	GuildRaid,
	GuildWarInfo,
	DefenseDungeon,
	CharBoard,
	RefreshStore,
	VipInfo,
	SelectRaid,
	RealTimeRaid,
	Missioin,
	SoulScroll,
	RealRaidWating,
	/// <summary>
	/// CNT equals 46, the number of screens above, because every value runs from 0 with no gaps.
	/// </summary>
	CNT
}

public struct sUIHistory
{
	public eUI state;

	public int nSubState;
}

public enum eUIType
{
	ResetOption,
	Book,
	Chatting,
	CNT
}
