/*
 * Drives one option row of number, name and value labels: Init blanks those three labels, zeroes
 * the count and hides the row, ActiveTrue shows it again, SetLocalPosition places it, and SetColor
 * tints all three labels with one stored color.
 */
using UnityEngine;

public class CpUI_Item_Option_Slot : MonoBehaviour {
	public enum eUserColor {
		Gray = 0,
		Yellow ,
		White,
	}
	
	public UILabel 	m_ulOption_Num;
	public UILabel 	m_ulOption_Name;
	public UILabel 	m_ulOption_Value;
	
	public int 		m_nOptionCount;
	
	public UILabel 	m_ulAfterOption_Value;
	public UILabel 	m_ulAfterOption_deviation;
	
	public Color	m_YellowColor = new Color(1.0f, 0.72f, 0, 1.0f);
	public Color	m_GrayColor = new Color(0.45f, 0.48f, 0.52f, 1.0f);
	/// <summary>
	/// Each channel is 255/255, so this is opaque white (1, 1, 1, 1).
	/// </summary>
	public Color	m_WhiteColor = new Color(255.0f / 255.0f, 255.0f/ 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);	
		
	public void Init () 
	{
		Utility.SetTextWithFont( m_ulOption_Num, string.Empty);
		Utility.SetTextWithFont( m_ulOption_Name , string.Empty);
		Utility.SetTextWithFont( m_ulOption_Value , string.Empty);
		
		m_nOptionCount = 0;
		gameObject.SetActive( false );
	}
	
	public void ActiveTrue()
	{
		gameObject.SetActive( true );
	}
	
	/// <summary>
	/// nWitdh is added only to the y of the given position before it is applied, e.g. Pos (0, -40,
	/// 0) with nWitdh 10 puts the row at (0, -30, 0).
	/// </summary>
	public void SetLocalPosition(Vector3 Pos, float nWitdh = 0 )
	{
		Pos.y += nWitdh;
		this.transform.localPosition = Pos;
	}
	
	/// <summary>
	/// All three labels always get the same color, and the two after-option labels are left
	/// untouched.
	/// </summary>
	public void SetColor( eUserColor nKind )
	{
		switch( nKind )
		{
		case eUserColor.Gray:
			m_ulOption_Num.color = m_GrayColor;
			m_ulOption_Name.color = m_GrayColor;
			m_ulOption_Value.color = m_GrayColor;			
			break;
		case  eUserColor.Yellow:
			m_ulOption_Num.color = m_YellowColor;
			m_ulOption_Name.color = m_YellowColor;
			m_ulOption_Value.color = m_YellowColor;			
			break;
		case  eUserColor.White:
			m_ulOption_Num.color = m_WhiteColor;
			m_ulOption_Name.color = m_WhiteColor;
			m_ulOption_Value.color = m_WhiteColor;
			break;
		}
	}
}
