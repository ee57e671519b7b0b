using UnityEngine;

/// <summary>
/// Skill slot; IsValid is false when no table is assigned.
/// </summary>
public struct SKILL
{
	public CSkillData		tbl;
	// Item 사용과 Passive에 의해 결정된 실제 쿨타임
	public float			fTotalCooltime;
	// 오브젝트의 실제 쿨타임
	public float			fCooltime;
	// NPC AI에 의한 턴기준 쿨타임
	public float			fAICooltime;

	public bool IsValid()
	{
		if( tbl == null ) return false;

		return true;
	}

	public void Init()
	{
		tbl = null;
		fTotalCooltime = 0f;
		fCooltime = 0f;
		fAICooltime = 0f;
	}
}
