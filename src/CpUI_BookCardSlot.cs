/*
 * Fills a collection-book card slot from an item table row: localized name, card artwork from the
 * UITexture_ItemCard bundle applied through a fresh material, and a grade frame sprite. Each
 * widget is switched on as it is filled.
 */
using UnityEngine;

public class CpUI_BookCardSlot : MonoBehaviour 
{
	public UILabel  m_name;
	public UISprite m_grade;
	public UITexture m_texcard;

	[HideInInspector]
	public CItemData m_Tbl;
	
	public void UpdateData( CItemData tbl )
	{
		if ( tbl == null )
			return;

		// The row is stored before any loading, so m_Tbl is set even when the artwork load below
		// fails.
		m_Tbl = tbl;
		m_name.gameObject.SetActive( true );
		Utility.SetTextWithFont( m_name, tbl.aName[(int)Main.m_eLanguage], true, true );

		Texture2D tex = (Texture2D)ResourceMgr.Load( "UITexture_ItemCard", tbl.iconResCode, eLoadType.AssetBundle );
		if ( tex == null )
		{
			CpDebug.Log("UITexture_ItemCard/" + tbl.iconResCode + " :: is null" );
			// Returning here leaves the texture and grade widgets untouched.
			return;
		}

		Material mat = new Material( Shader.Find("Unlit/Transparent Colored") );
		if ( mat == null )
		{
			CpDebug.Log( "Material is Null" );
			return;
		}

        m_texcard.gameObject.SetActive(true);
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

		m_grade.gameObject.SetActive( true );
	}

}
