/// <summary>
/// Grades run from GRADE_GRAND at 1 to GRADE_BRONZE_3 at 22, with each tier's 1, 2 and 3 in order.
/// CNT, at 23, is one past the last.
/// </summary>
public enum eBA_Class
{
	GRADE_GRAND = 1,
	GRADE_CHALLENGER_1 = 2,
	GRADE_CHALLENGER_2 = 3,
	GRADE_CHALLENGER_3 = 4,
	GRADE_MASTER_1 = 5,
	GRADE_MASTER_2 = 6,
	GRADE_MASTER_3 = 7,
	GRADE_DIA_1 = 8,
	GRADE_DIA_2 = 9,
	GRADE_DIA_3 = 10,
	GRADE_PLATINUM_1 = 11,
	GRADE_PLATINUM_2 = 12,
	GRADE_PLATINUM_3 = 13,
	GRADE_GOLD_1 = 14,
	GRADE_GOLD_2 = 15,
	GRADE_GOLD_3 = 16,
	GRADE_SILVER_1 = 17,
	GRADE_SILVER_2 = 18,
	GRADE_SILVER_3 = 19,
	GRADE_BRONZE_1 = 20,
	GRADE_BRONZE_2 = 21,
	GRADE_BRONZE_3 = 22,
	CNT = 23,
}
