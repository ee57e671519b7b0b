/*
 * Holds the inspector-assigned widgets of one arena reward row: a class sprite and label, a frame,
 * three reward labels and three item slots. The class has no behavior of its own.
 */
using UnityEngine;

public class CpUI_Area_Arena_Reward_Item : MonoBehaviour 
{

	//--------------------------------------------------------------------------------------------------------------
	// UI
	//--------------------------------------------------------------------------------------------------------------
	public UISprite 		m_ArenaClass;
	public UILabel			m_ClassText;
	public UISprite 	 	m_FrameBG;
	public UILabel[] 	 	m_aReward = new UILabel[ 3 ];
	public CpUI_ItemSlot[] m_aItemSlot = new CpUI_ItemSlot[ 3 ];

}
