/// <summary>
/// Market values run 1 to 8 with no zero member, so CNT, at 9, is one past the last.
/// </summary>
public enum MarketID
{
	iOS_AppStore = 1,
	T_Store = 2,
	Olleh_Market = 3,
	UPlus_Market = 4,
	GooglePlay = 5,
    Samsung_Apps = 6,
    Naver_NStore = 7,
	Africa_TV_Store = 8,
	CNT = 9,
}
