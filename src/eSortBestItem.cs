/// <summary>
/// Lists best-item sort keys from Standard 0 to GainExp 3, with CNT equal to 4.
/// </summary>
public enum eSortBestItem
{
    Standard,
    GainGold,
	GainItem,
    GainExp,
    CNT,
}
