/*
 * Holds the name label, gauge sprite and gauge value label for one raid display entry.
 */
using UnityEngine;

public class CUIRaidObj
{
	public UILabel name;

	public UISprite gage;

	public UILabel gage_value;
}
