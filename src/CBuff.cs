/*
 * Holds one buff on a unit: its skill data, timing, stack count, source and target units, visual
 * effect and three continuous-effect slots. CBuffCtrl adds, stacks and removes these, and IsValid
 * is true only while tbl is set.
 */
using UnityEngine;

public class CBuff
{
	public CSkillData				tbl;
	public float					fActTime;
	public float					fEndTime;

	public int						nOverlapCnt;

	public CUnit					attacker;
	public CUnit					target;

	public byte						bySkillLv;

	public CpEffectCtrl				effect;

	public CONT_EFFECT[]			aContEff;

	public CBuff()
	{
		aContEff = new CONT_EFFECT[ 3 ];

		Init();
	}

	public void Init()
	{
		tbl = null;
		fActTime = 0f;
		fEndTime = 0f;
		nOverlapCnt = 0;

		attacker = null;
		target = null;

		effect = null;
		bySkillLv = 0;

		for( int i=0; i<3; i++ )
			aContEff[ i ].Init();
	}

	/// <summary>
	/// Differs from Init only in first ending the attached effect, so removing a buff also stops
	/// its visual.
	/// </summary>
	public void Release()
	{
		if( effect != null )
		{
			effect.End();
			effect = null;
		}

		tbl = null;
		fActTime = 0f;
		fEndTime = 0f;
		nOverlapCnt = 0;

		attacker = null;
		target = null;

		effect = null;
		bySkillLv = 0;

		for( int i=0; i<3; i++ )
			aContEff[ i ].Init();
	}

	public bool IsValid()
	{
		if( tbl == null ) return false;
		return true;
	}
}
