/// <summary>
/// Holds a buff's display name, description and icon as strings.
/// </summary>
public class GlobalBuff
{
	public string BuffName;

	public string BuffDesc;

	public string BuffIcon;
}
