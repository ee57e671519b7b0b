/*
 * Holds the inspector-assigned widgets of one arena buff row: a class sprite and label, a frame
 * and three buff labels.
 */
using UnityEngine;

public class CpUI_Area_Arena_BuffInfo_Item : MonoBehaviour 
{

	//--------------------------------------------------------------------------------------------------------------
	// UI
	//--------------------------------------------------------------------------------------------------------------
	public UISprite 		m_ArenaClass;
	public UILabel			m_ClassText;
	public UISprite 	 	m_FrameBG;
	public UILabel[] 	 	m_aBuff = new UILabel[ 3 ];

}
