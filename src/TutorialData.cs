/*
 * Tutorial steps are stored as bit flags across several ulong enums, with each member owning one
 * bit. Completed steps combine with bitwise OR and are tested with AND. Each enum has its own bit
 * space, so the same bit index means different steps in different enums. None (0) means no step is
 * set.
 */
using System;

[Flags]
public enum eTutorial_0 : ulong
{
	/// <summary>
	/// Zero is the empty set; HasFlag(None) returns true for any value, so test real bits with AND
	/// instead.
	/// </summary>
	None						= 0,
	/// <summary>
	/// Every shift here uses 1lu, so bits above 31 stay in 64-bit range; for example
	/// Enter_Stage_0_0 | Enter_Stage_0_2 is 1 + 4 = 5.
	/// </summary>
	Enter_Stage_0_0				= (1lu << 0),Enter_Stage_0_1				= (1lu << 1),Enter_Stage_0_2				= (1lu << 2),
	Enter_Stage_0_3				= (1lu << 3),Use_Battle_Skill				= (1lu << 4),Skill_Upgrade_0				= (1lu << 5),
	Skill_Upgrade_1				= (1lu << 6),Skill_Upgrade_2				= (1lu << 7),Skill_Upgrade_3				= (1lu << 8),
	Skill_Upgrade_4				= (1lu << 9),Skill_Upgrade_5				= (1lu << 10),Enter_Stage_1_0				= (1lu << 11),
	Enter_Stage_1_1				= (1lu << 12),Enter_Stage_1_2				= (1lu << 13),Equip_Item_0				= (1lu << 14),
	Equip_Item_1				= (1lu << 15),Equip_Item_2				= (1lu << 16),Equip_Item_3				= (1lu << 17),
	Equip_Item_4				= (1lu << 18),Equip_Item_5				= (1lu << 19),Equip_Item_6				= (1lu << 20),
	Equip_Item_7				= (1lu << 21),Equip_Item_8				= (1lu << 22),Equip_Item_9				= (1lu << 23),
	Equip_Item_10				= (1lu << 24),Equip_Item_11				= (1lu << 25),Use_AutoButton				= (1lu << 26),
	Gacha_Unit_0				= (1lu << 27),Gacha_Unit_1				= (1lu << 28),Gacha_Unit_2				= (1lu << 29),
	Gacha_Unit_3				= (1lu << 30),Edit_Party_0				= (1lu << 31),Edit_Party_1				= (1lu << 32),
	Edit_Party_2				= (1lu << 33),Edit_Party_3				= (1lu << 34),Edit_Party_4				= (1lu << 35),
	Edit_Party_5				= (1lu << 36),Upgrade_Unit_0				= (1lu << 37),Upgrade_Unit_1				= (1lu << 38),
	Upgrade_Unit_2				= (1lu << 39),Upgrade_Unit_3				= (1lu << 40),Upgrade_Unit_4				= (1lu << 41),
	Upgrade_Unit_5				= (1lu << 42),Upgrade_Unit_6				= (1lu << 43),Upgrade_Unit_7				= (1lu << 44),
	Upgrade_Unit_8				= (1lu << 45),Upgrade_Unit_9				= (1lu << 46),Extract_Essence_0			= (1lu << 47),
	Extract_Essence_1			= (1lu << 48),Extract_Essence_2			= (1lu << 49),Extract_Essence_3			= (1lu << 50),
	Extract_Essence_4			= (1lu << 51),Extract_Essence_5			= (1lu << 52),Extract_Essence_6			= (1lu << 53),
	Quest_Reward_0				= (1lu << 54),Quest_Reward_1				= (1lu << 55),Quest_Reward_2				= (1lu << 56),
	Quest_Reward_3				= (1lu << 57),Lose_Tutorial0				= (1lu << 58),Lose_Tutorial1				= (1lu << 59),
	/// <summary>
	/// Bit 62 is the highest used here, leaving bit 63 free for one more step.
	/// </summary>
	Beginner_Package0			= (1lu << 60),Beginner_Package1			= (1lu << 61),Beginner_Package2			= (1lu << 62),
}

[Flags]
public enum eTutorial_1 : ulong
{
	None						= 0,
	/// <summary>
	/// Shifts up to bit 30 use an int 1, which fits because 1 &lt;&lt; 30 is 1073741824 and still
	/// positive.
	/// </summary>
	Promote_Grade				= (1 << 0),
	Endless_Dungeon_0			= (1 << 1),Endless_Dungeon_1			= (1 << 2),Endless_Dungeon_2			= (1 << 3),
	Endless_Dungeon_3			= (1 << 4),Endless_Dungeon_4			= (1 << 5),Endless_Dungeon_5			= (1 << 6),
	Endless_Dungeon_6			= (1 << 7),Endless_Dungeon_7			= (1 << 8),Move_World_0					= (1 << 9),
	Move_World_1				= (1 << 10),Move_World_2					= (1 << 11),Move_World_3					= (1 << 12),
	Stage_Clear_0				= (1 << 13),Upgrade_Item_0				= (1 << 14),Upgrade_Item_1				= (1 << 15),
	Upgrade_Item_2				= (1 << 16),Upgrade_Item_3				= (1 << 17),Upgrade_Item_4				= (1 << 18),
	Upgrade_Item_5				= (1 << 19),Upgrade_Item_6				= (1 << 20),Item_Make_0					= (1 << 21),
	Item_Make_1					= (1 << 22),Item_Make_2					= (1 << 23),Item_Make_3					= (1 << 24),
	Item_Make_4					= (1 << 25),Stage_Clear_1				= (1 << 26),Random_Boss_0				= (1 << 27),
	Random_Boss_1				= (1 << 28),Random_Boss_2				= (1 << 29),Random_Boss_3				= (1 << 30),
	/// <summary>
	/// From bit 31 the literal becomes 1lu: an int 1 &lt;&lt; 31 is negative, and no negative
	/// constant converts to the ulong base type.
	/// </summary>
	Random_Boss_4				= (1lu << 31),Random_Boss_5				= (1lu << 32),Random_Boss_6				= (1lu << 33),
	Battle_Arena_0				= (1lu << 34),Battle_Arena_1				= (1lu << 35),Wanted_Area_0				= (1lu << 36),
	Wanted_Area_1				= (1lu << 37),Battle_Raid_0				= (1lu << 38),Labyyinth_Dungeon_0			= (1lu << 39),
	Endless_Dungeon_8			= (1lu << 40),Move_World_4				= (1lu << 41),Upgrade_Item_7				= (1lu << 42),
	Upgrade_Item_8				= (1lu << 43),Item_Make_5					= (1lu << 44),Item_Make_6					= (1lu << 45),
	Item_Make_7					= (1lu << 46),Item_Make_8					= (1lu << 47),Item_Make_9					= (1lu << 48),
	Item_Make_10				= (1lu << 49),Item_Make_11				= (1lu << 50),Item_Make_12				= (1lu << 51),
	/// <summary>
	/// Random_Boss_0_1 takes bit 52, a different bit from Random_Boss_0 at bit 27, so the two are
	/// set and tested separately.
	/// </summary>
	Random_Boss_0_1				= (1lu << 52),Random_Boss_7				= (1lu << 53),Random_Boss_8				= (1lu << 54),
	Random_Boss_9				= (1lu << 55),Random_Boss_10				= (1lu << 56),Random_Boss_11				= (1lu << 57),
	Random_Boss_12				= (1lu << 58),Battle_Arena_2				= (1lu << 59),Wanted_Area_2				= (1lu << 60),
	/// <summary>
	/// Bits 0 to 62 are all assigned, leaving only bit 63.
	/// </summary>
	Battle_Raid_1				= (1lu << 61),Labyyinth_Dungeon_1			= (1lu << 62),
}


[Flags]
public enum eTutorial_2 : ulong
{
	None						= 0,
	/// <summary>
	/// Fifteen story steps fill bits 0 to 14; TutorialStory_n sits at bit n - 1, so TutorialStory_3
	/// is 4.
	/// </summary>
	TutorialStory_1				= (1 << 0),TutorialStory_2				= (1 << 1),TutorialStory_3				= (1 << 2),
	TutorialStory_4				= (1 << 3),TutorialStory_5				= (1 << 4),TutorialStory_6				= (1 << 5),
	TutorialStory_7				= (1 << 6),TutorialStory_8				= (1 << 7),TutorialStory_9				= (1 << 8),
	TutorialStory_10			= (1 << 9),TutorialStory_11			= (1 << 10),TutorialStory_12			= (1 << 11),
	TutorialStory_13			= (1 << 12),TutorialStory_14			= (1 << 13),TutorialStory_15			= (1 << 14),
}

[Flags]
public enum eTutorial_3 : ulong
{
	None						= 0,
	/// <summary>
	/// Four steps use bits 0 to 3, so a value with all of them set is 15.
	/// </summary>
	Tutorial_Frosiland1			= (1 << 0),Tutorial_Frosiland2			= (1 << 1),Tutorial_Frosiland3			= (1 << 2),
	Tutorial_Frosiland4			= (1 << 3),
}


[Flags]
public enum eTutorial_IgnoreQuter : ulong
{
	None						= 0,
	/// <summary>
	/// A single flag at bit 0 (value 1); None stays as the unset state.
	/// </summary>
	Defence_Dungeon_0			= (1 << 0),
}
