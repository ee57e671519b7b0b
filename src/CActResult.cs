/*
 * Records the outcome of one action: actor, target, result type, skill slot and row, damage info
 * and action serial. The copy constructor takes every field from another result.
 */
using UnityEngine;
using NETWORK.Protocol;

public class CActResult {

	public CUnit				actor;
	public CUnit				target;
	public eActResultType		type;
	public byte					bySkillIdx;
	public CSkillData			skillTbl;
	public DMG_INFO				DmgInfo;
	public int					nActSerial;


	public CActResult() {
		// DmgInfo is created before Init because Init calls DmgInfo.Init().
		DmgInfo					= new NETWORK.Protocol.DMG_INFO(true);
		Init();
	}
	public CActResult( CActResult d ) {
		actor					= d.actor;
		target					= d.target;		
		type					= d.type;
		bySkillIdx				= d.bySkillIdx;
		skillTbl				= d.skillTbl;
		DmgInfo					= d.DmgInfo;
		nActSerial              = d.nActSerial;
	}
	
	public void Init() {
		actor				= null;
		target				= null;		
		type				= eActResultType.CNT;
		bySkillIdx			= 255;		
		skillTbl			= null;
		nActSerial          = 0;
		DmgInfo.Init();
	}	
}
