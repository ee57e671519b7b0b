/// <summary>
/// Whether a removed buff bursts (byExplosion on the buff reply): 1 bursts.
/// </summary>
public enum eExplosion
{
	No	= 0,
	Yes	= 1,
}

/// <summary>
/// The kind of healing a hit carries (byHealType): healed health, or health given back by a
/// resurrection. A hit's result applies it as the eDmgType of the same value (Heal, Resurrect).
/// </summary>
public enum eHealType
{
	Hp = 1,
	HpRes,
}

/// <summary>
/// The byCri value of a damage number: NORMAL is a plain (not critical) number.
/// </summary>
public enum eAtkType
{
	NORMAL = 0,
}

/// <summary>
/// Special gauge points gained per result: a basic attack, a skill use, a kill.
/// </summary>
public enum eCapaPoint
{
	ATTACK		= 10,
	USE_SKILL	= 15,
	KILL_TARGET	= 30,
}

/// <summary>
/// Skill slots as the battle UI names them: slot 0 is the active skill, slot 1 the attack skill.
/// </summary>
public enum SkillType
{
	ActiveSkill		= 0,
	AttackSkill		= 1,
}

/// <summary>
/// Skill numbers kept apart from the slots: EX is the slot a pet's extra skill goes into (4),
/// ForceSkillNum_Immune the skill table index of the immunity skill an ImmuneSkill option fires.
/// </summary>
public enum eSkill
{
	EX						= 4,
	ForceSkillNum_Immune	= 9999,
}

/// <summary>
/// The card table row's effect count (CItemData.aEffect).
/// </summary>
public enum eContEffectCard
{
	CNT = 3,
}

/// <summary>
/// An hour or minute of a wanted table row that is not set.
/// </summary>
public enum eWantedTime
{
	NONE = -1,
}

/// <summary>
/// Sub message ids sent without a typed request enum: raid reward (MSGT.RAID), kingdom war area
/// info and reward (MSGT.KINGDOM_WAR), event alarm options (MSGT.USER). Each request is one below
/// the id of the reply its handler reads.
/// </summary>
public enum Msg
{
	MSG_KINGDOM_WAR_AREA_INFO_REQ			= 4,
	MSG_RECEIVE_RAID_REWARD_REQ				= 5,
	MSG_RECEIVE_KINGDOM_WAR_REWARD_REQ		= 6,
	MSG_USER_EVENTALARM_REQ					= 145,
}

/// <summary>
/// Raid dungeon (colosseum) sub message ids on MSGT.RAID.
/// </summary>
public enum eColosseumMsg
{
	READY_COMPLETE = 15,
}
