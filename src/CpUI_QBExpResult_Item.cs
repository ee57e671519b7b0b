/*
 * Holds one result row's references: a unit icon, an experience label and gauge, and a level-up
 * sprite.
 */
using UnityEngine;

public class CpUI_QBExpResult_Item : MonoBehaviour
{
	public CpUI_UnitIcon m_UnitIcon;

	public UILabel m_ulExp;

	public UISprite m_usExpGage;

	public UISprite m_usLevelUp;
}
