/*
 * Holds the widgets of one reward entry: unit, item, name and grade.
 */
using UnityEngine;

public class CpUI_Win_Reward : MonoBehaviour {

	public CpUI_UnitIcon m_UnitSlot;
	public CpUI_ItemSlot m_ItemSlot;
	public UILabel m_ulName;
	public UISprite m_usGrade;
}
