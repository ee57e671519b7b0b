/*
 * Holds the label and line texture for one language entry.
 */
using UnityEngine;

public class CpUI_Language_Slot : MonoBehaviour
{    
	public UILabel	 m_ullanguage;
	public UITexture m_utLine;
}
