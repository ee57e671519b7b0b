/// <summary>
/// Lists two raids, eR_Berkas 0 and eR_Kazeaze 1, with CNT equal to 2.
/// </summary>
public enum eRaid
{
	eR_Berkas,
    eR_Kazeaze,
    CNT,
}
