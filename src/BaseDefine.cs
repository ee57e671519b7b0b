/// <summary>
/// Slot counts of the unit popup (CpUI_InvenUnitPopUp): the pooled list slots it scrolls through,
/// and how far it walks the user's unit and pet slots.
/// </summary>
public class BaseDefine
{
	/// <summary>
	/// Slot objects the popup's list recycles while scrolling, as many as the item and card popups hold.
	/// </summary>
	public const int MAX_UNIT_USE_SLOT_NUM	= 40;
	public const int MAX_UNIT_SLOT_NUM		= Def.UNIT_SLOT_MAX;
	public const int MAX_UNIT_PET_SLOT_NUM	= Def.PET_SLOT_MAX;
}
