/// <summary>
/// Five attributes numbered 0 to 4, so CNT, at 5, equals their count.
/// </summary>
public enum eAttribute
{
	Tree = 0,
	Fire = 1,
	Earth = 2,
	Iron = 3,
	Water = 4,
	CNT = 5,
}
