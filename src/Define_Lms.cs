//--------------------------------------------------------------------
// 이름 : Define_Lms
// 용도 : 데이터 테이블 원본(csv) 경로
//--------------------------------------------------------------------
public class Define_Lms
{
	/// <summary>
	/// Paths are relative and use forward slashes. Because they are const, their values are
	/// compiled into every caller, so changing a path means rebuilding those callers.
	/// </summary>
	public const string DB_PATH_StringData		= "DataTable/StringData.csv";
	public const string DB_PATH_CharExpData		= "DataTable/CharExpData.csv";
	/// <summary>
	/// The file name differs from the constant's name, here and for DB_PATH_GachaData.
	/// </summary>
	public const string DB_PATH_GradeExpData	= "DataTable/GradeData.csv";
	public const string DB_PATH_UserExpData		= "DataTable/UserExpData.csv";
	public const string DB_PATH_GuildExpData	= "DataTable/GuildExpData.csv";
	public const string DB_PATH_GachaData		= "DataTable/GCRateData.csv";
	public const string DB_PATH_GWarRewData		= "DataTable/GWarRewData.csv";
	public const string DB_PATH_ItemOptionData	= "DataTable/ItemOptionData.csv";
	public const string DB_PATH_ItemMakeData	= "DataTable/ItemMakeData.csv";
}
