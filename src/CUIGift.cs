/// <summary>
/// Holds a reference to one UILabel, text, and has no logic.
/// </summary>
public class CUIGift
{
	public UILabel text;
}
