/// <summary>
/// The lobby screen (CpUI_LobbyEx) as the screen manager opens and closes it.
/// </summary>
public class CLobby
{
	public static void Show(bool bShow, bool bDestroyImmediately = false)
	{
		CpUI_LobbyEx.Show(bShow, bDestroyImmediately);
	}
}
