/// <summary>
/// Six area kinds numbered 0 to 5, so CNT, at 6, equals their count.
/// </summary>
public enum eAreaType
{
	Normal = 0,
	Raid = 1,
	WantedAndBattleArena = 2,
	Hero = 3,
	Legend = 4,
	EndlessDungeon = 5,
	CNT = 6,
}
