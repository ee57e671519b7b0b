/// <summary>
/// Passive skill holder: skill data plus three continuous-effect slots, valid only while skill data
/// is set.
/// </summary>
public class CPassive
{
	public CSkillData		tbl;
	public CONT_EFFECT[]	aContEff;

	public CPassive()
	{
		aContEff = new CONT_EFFECT[ 3 ];

		Init();
	}

	public void Init()
	{
		tbl = null;
		for( int i=0; i<3; i++ )
			aContEff[ i ].Init();
	}

	public bool IsValid()
	{
		if( tbl == null ) return false;
		return true;
	}
}
