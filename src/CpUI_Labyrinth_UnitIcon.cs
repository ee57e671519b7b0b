using UnityEngine;

/// <summary>
/// Holds the four texture slots that the browser fills for one enemy; m_ulLv is not set by the
/// shown code.
/// </summary>
public class CpUI_Labyrinth_UnitIcon : MonoBehaviour
{
	public UILabel m_ulLv;
	
	public UITexture m_utIcon;
	public UITexture m_utType;
	public UITexture m_utAttr;
	public UITexture m_utGrade;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
