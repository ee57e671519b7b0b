/*
 * Shows a card's name, artwork, grade frame and a new badge. The CCard overload handles null by
 * hiding widgets; otherwise it sets the badge and then passes the card's table row to the
 * CItemData overload.
 */
using UnityEngine;

public class CpUI_CardSlot : MonoBehaviour 
{
	public UILabel m_name;
	public UISprite m_grade;
	public UISprite m_new;
	public UISprite m_select;
	public UITexture m_texcard;

	public void UpdateData( CCard card )
	{
		// A null card hides the name, selection and badge but leaves the artwork and grade sprite
		// as they were.
		if( card == null )
		{
			m_name.gameObject.SetActive( false );
			m_select.gameObject.SetActive( false );

			if( m_new != null )
			{
				m_new.gameObject.SetActive( false );
			}

			return;
		}

        Update_NewAlram(card);

		UpdateData( card.m_Tbl );
	}

    public void Update_NewAlram(CCard card)
    {
        if (m_new != null)
        {
            // The badge is shown when DB.IsNew reports the card's serial, as a string, as new.
            m_new.gameObject.SetActive(DB.IsNew(card.m_Data.Serial.ToString()));

        }
    }

	public void UpdateData( CItemData tbl )
	{
		if ( tbl == null )
			return;

		// Unlike the book card slot, this overload switches nothing on, so widgets hidden by a
		// null card stay hidden.
		Utility.SetTextWithFont( m_name, tbl.aName[(int)Main.m_eLanguage], true, true );

		Texture2D tex = (Texture2D)ResourceMgr.Load( "UITexture_ItemCard", tbl.iconResCode, eLoadType.AssetBundle );
		if ( tex == null )
		{
			CpDebug.Log("UITexture_ItemCard/" + tbl.iconResCode + " :: is null" );
			return;
		}

		Material mat = new Material( Shader.Find("Unlit/Transparent Colored") );
		if ( mat == null )
		{
			CpDebug.Log( "Material is Null" );
			return;
		}

		mat.SetTexture("_MainTex", tex );
		m_texcard.material = mat;

		switch( (eGrade)tbl.nGrade )
		{
			case eGrade.Normal: 	m_grade.spriteName = "Img_CardGrade_0"; break;
			case eGrade.Magic:		m_grade.spriteName = "Img_CardGrade_1"; break;
			case eGrade.Rare:		m_grade.spriteName = "Img_CardGrade_2"; break;
			case eGrade.Master:		m_grade.spriteName = "Img_CardGrade_3"; break;
			case eGrade.Unique:		m_grade.spriteName = "Img_CardGrade_4"; break;
			case eGrade.Legend:		m_grade.spriteName = "Img_CardGrade_5"; break;
			default:				m_grade.spriteName = "Img_CardGrade_0"; break;
		}
	}
}
