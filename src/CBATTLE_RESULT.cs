/// <summary>
/// The battle's outcome as the reward reply gives it: won (1) or lost (0), and whether the
/// player levelled up (1).
/// </summary>
public class CBATTLE_RESULT
{
	public byte byWin;
	public byte byLvUp;
}
