/*
 * Inspector references for a stage row; m_utSelectBox marks the selection.
 */
using UnityEngine;

public class CpUI_DefenseDungeon_Slot : MonoBehaviour
{
	public UILabel m_Title;
	public UITexture m_utDefenseIcon;
	public UISprite m_usBackBox;
	public UITexture m_utSelectBox;

}
