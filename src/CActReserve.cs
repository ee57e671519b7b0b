/*
 * Holds one queued action's skill slot, animation type, skill row and targets; Init resets them to
 * empty markers (255, CNT, null).
 */
using UnityEngine;
using System.Collections.Generic;

public class CActReserve {

	public bool			bValid;
	public byte			bySkillIdx;
	public eAniType		actType;
	public CSkillData	skillTbl;
	public List<CUnit>	aTarget				= new List<CUnit>();

	public void Init() {
		bValid			= false;
		bySkillIdx		= 255;
		actType			= eAniType.CNT; 
		skillTbl		= null;
		aTarget.Clear();
	}
}
