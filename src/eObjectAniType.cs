/// <summary>
/// Lists object animation types Idle 0, Attack 1 and Die 2, with CNT equal to 3.
/// </summary>
public enum eObjectAniType
{
    Idle,
    Attack,
    Die,
    CNT,
}
