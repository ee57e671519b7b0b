/// <summary>
/// Fail is 0 and Success is 1, then three same-period cases from 2 to 4, with CNT at 5.
/// </summary>
public enum eAttandance
{
	Fail = 0,
	Success = 1,
	SameDay = 2,
	SameWeek = 3,
	SameMonth = 4,
	CNT = 5,
}
