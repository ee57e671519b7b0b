/// <summary>
/// Lists unit sort keys from Date 0 through ExpSlime 10, with CNT equal to 11.
/// </summary>
public enum eSortUnit
{
	Date,
	Grade,
    Level,
	Atk,
    Def,
    Health,
    Attribute,
    Favorite,
    Party,
    Slime,
    ExpSlime,
    CNT,
}
