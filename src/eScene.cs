public enum eScene
{
	Lobby,
    Battle,
	CNT
}
