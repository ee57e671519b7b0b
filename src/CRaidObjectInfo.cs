using UnityEngine;
using System;

/// <summary>
/// Raid object that stores energy from damage and is used once full. Each use raises its level and
/// its energy cap.
/// </summary>
public class CRaidObjectInfo
{
	public int nObjectLevel;							// 오브젝트 레벨. 공격을 하면 오른다.
	public int nCurEnergy;								// 오브젝트 현재 에너지량(공격에 사용됨). 적이 공격하면 오른다
	public int nMaxEnergy;								// 현재 레벨에서 가질 수 있는 최대 에너지량
	public eRaidUnitType eType;

	public CRaidObjectInfo()
	{

	}


	public void Init( eRaidUnitType type, int nObjectLevel_ = 1, int nCurEnergy_ = 0 )
	{
		eType = type;
		// Level is clamped to at least 1 and energy to at least 0 before the cap is derived from
		// them.
		nObjectLevel = Math.Max(1, nObjectLevel_);
		nCurEnergy = Math.Max(0, nCurEnergy_);
		nMaxEnergy = GetMaxEnergy(nObjectLevel, type);
	}

	// 이 오브젝트를 사용할 수 있는지 체크
	public bool CanUse()
	{
		if ( nCurEnergy >= nMaxEnergy )
			return true;

		return false;
	}

	// 오브젝트 사용시 레벨업, 에너지 초기화
	public void Action()
	{
		nObjectLevel ++;
		nCurEnergy = 0;
		nMaxEnergy = GetMaxEnergy(nObjectLevel, eType);
	}

	// 오브젝트를 해당될때마다 에너지 채워짐
	public void ChargingRaidObject( int nDamage )
	{
		// Energy is capped at nMaxEnergy. Overflow beyond the cap is dropped.
		nCurEnergy = Math.Min(nCurEnergy + nDamage, nMaxEnergy);
	}

	// 오브젝트 레벨을 받아 맥스에너지량을 돌려준다.
	public static int GetMaxEnergy( int nAttackCount, eRaidUnitType type )
	{
		if (type == eRaidUnitType.Balista)
		{
			// Attacker gets 500 per level, at least 200 and at most 5000. Level 1 gives 500, level
			// 10 and up give 5000.
			int nTemp = Math.Max((nAttackCount * 500), 200);
			return Math.Min(5000, nTemp);
		}
		else if (type == eRaidUnitType.Blocker)
		{
			// Blocker gets 100 per level, at least 500 and at most 3000. Levels 1 to 5 give 500,
			// level 30 and up give 3000.
			int nTemp = Math.Max((nAttackCount * 100), 500);
			return Math.Min(3000, nTemp);
		}

		// Any other type gets a cap of 0, so CanUse is true at once.
		return 0;
	}
}
