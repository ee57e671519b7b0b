/// <summary>
/// Stat work on a unit's info outside battle (the tooltips' before/after compare).
/// </summary>
public partial class CUnit
{
	//_____________________________________________________________________________________
	/// <summary>
	/// Adds the effects of the unit's passive skills, each at the level of its slot, to the
	/// effect array, as the battle unit does in UpdateAbility.
	/// </summary>
	public static void ApplyPassive( CUnitInfo info )
	{
		if ( info == null || info.tbl == null )
			return;

		for ( int i=0; i < info.aSkill.Length; i++ )
		{
			if ( !info.aSkill[ i ].IsValid() || info.aSkill[ i ].tbl.type != eSkillType.Passive )
				continue;

			int nSkillLv = info.GetSkillLevel( i );
			for ( int j=0; j < SkillTbl.CONT_EFFECT_CNT; j++ )
				ApplyContEffect( info, nSkillLv, info.aSkill[ i ].tbl.aContEffect[ j ] );
		}
	}
}
