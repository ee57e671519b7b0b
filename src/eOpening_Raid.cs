/// <summary>
/// Lists raid opening members in order from Start 0 to Battle 6, with CNT equal to 7.
/// </summary>
public enum eOpening_Raid
{
    Start,
    Earthquake,
    Appear,
    Fly,
    CameraUp,
    Land,
    Battle,
    CNT,
}
