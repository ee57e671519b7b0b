/*
 * Lists skill ranges from One 0 to Monster 24, many of them as High and Low pairs, with CNT equal
 * to 25.
 */
using System;

public enum eSkillRange
{
	One,
	Front,
	Random,
	All,
	Farthest,
	AdHigh,
	AdLow,
	ApHigh,
	ApLow,
	HpHigh,
	HpLow,
	AdDefHigh,
	AdDefLow,
	ApRegHigh,
	ApRegLow,
	DodgeHigh,
	DodgeLow,
	AtkSpdHigh,
	AtkSpdLow,
	Circle,
	Area,
	Others,
	Female,
	Male,
    Human,
    Monster,
	CNT,
}
