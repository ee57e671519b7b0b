/// <summary>
/// Lists item sort keys from Grade 0 to Count 8. Count is a sort key in its own right, separate
/// from CNT, which is 9.
/// </summary>
public enum eSortItem
{
	Grade,
	Date,
	Type,
	Atk,
	Def,
	Item,
    PetUpgradeDate,
    PetUpgradeGrade,
    Count,
    CNT,
}
