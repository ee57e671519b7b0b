// Stands in for the Fenvirio publisher SDK's FenvirioCommon: the setting enums its managers keep.
public class FenvirioCommon
{
	public enum GameLanguage
	{
	}

	public enum GamePlatformId
	{
	}

	public enum GameOrientation
	{
		portrait,
	}

	public enum GameMarketId
	{
		GOOGLE_PLAY,
	}

	public enum PayMarketId
	{
		GOOGLE_PLAY,
	}
}
