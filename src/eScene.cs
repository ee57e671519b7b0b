/// <summary>
/// Lists scenes, where None is -1, Lobby is 0 and Battle is 1, so CNT 2 does not count None.
/// </summary>
public enum eScene
{
	None = -1,
	Lobby,
    Battle,
	CNT
}
