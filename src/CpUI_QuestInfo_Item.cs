/*
 * Holds one reward slot's widgets: name label, item and unit icons, and six grade stars.
 */
using UnityEngine;

public class CpUI_QuestInfo_Item : MonoBehaviour 
{
	public UILabel				m_RewardName;
	public CpUI_ItemSlot		m_Item;
	public CpUI_UnitIcon		m_Unit;
	public UILabel 				m_Desc;
	public UILabel 				m_Cost;
	public UISprite				m_Bg;

	public UISprite[]			m_aStar = new UISprite[6];

}
