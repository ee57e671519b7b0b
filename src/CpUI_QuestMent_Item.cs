/*
 * Holds a portrait sprite and line label for one dialogue entry.
 */
using UnityEngine;

public class CpUI_QuestMent_Item : MonoBehaviour {
	
	public UISprite m_Potrait;
	public UILabel 	m_Ment;
}
