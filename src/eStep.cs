/// <summary>
/// Lists steps Enter 0, Idle 1 and Exit 2, with CNT equal to 3.
/// </summary>
public enum eStep
{
	Enter,
	Idle,
	Exit,
	CNT,
}
