using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The skill the player has reserved for one ally: who casts it, which slot, the targets chosen
/// and the target position. Valid while an actor and a skill are set.
/// </summary>
public class CSkillReserve
{
	public CUnit			actor;
	public int				nSkillIdx;
	public CSkillData		skillTbl;
	public List<CUnit>		targetList		= new List<CUnit>();
	public Vector3			targetPos;
	public bool				bReserveComplete;

	public CSkillReserve()
	{
		Init();
	}

	public void Init()
	{
		actor				= null;
		nSkillIdx			= -1;
		skillTbl			= null;
		targetList.Clear();
		targetPos			= Vector3.zero;
		bReserveComplete	= false;
	}

	public bool IsValid()
	{
		if (actor == null || skillTbl == null || nSkillIdx < 0)
			return false;

		return true;
	}
}
