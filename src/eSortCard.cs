/// <summary>
/// Lists card sort keys Grade 0, Date 1, Atk 2 and Def 3, with CNT equal to 4.
/// </summary>
public enum eSortCard
{
	Grade,
	Date,
	Atk,
    Def,
    CNT,
}
