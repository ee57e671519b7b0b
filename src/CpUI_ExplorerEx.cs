/// <summary>
/// Tabs of the explorer party screen. The expert tab's party is the guild war party.
/// </summary>
public class CpUI_ExplorerEx
{
	public enum eSub
	{
		eSub_Expert = 0,
	}
}
