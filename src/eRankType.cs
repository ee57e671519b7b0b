/// <summary>
/// Lists rank scopes All 0 and Friend 1; the enum is declared without an access modifier, so it is
/// internal.
/// </summary>
enum eRankType
{
    All,
    Friend,
}
