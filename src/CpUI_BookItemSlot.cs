/*
 * Fills a collection-book item slot from an item table row. Card-type items get a generic card
 * icon picked by grade, and other items use their own icon resource; both load through
 * CpTweenCmd.Texture with zero duration. The grade is shown as a star sprite, and the background
 * is switched on.
 */
using UnityEngine;

public class CpUI_BookItemSlot : MonoBehaviour 
{
	public UITexture m_Icon;
	public UISprite  m_Grade;
	public UISprite  m_Bg;

	[HideInInspector]
	public CItemData m_Tbl;

	public void UpdateData( CItemData tbl )
	{
		if ( tbl == null )
			return;

		m_Tbl = tbl;

		if ( m_Icon != null )
		{
			m_Icon.gameObject.SetActive( true );

			// Card items ignore iconResCode: the icon depends only on grade, and any grade outside
			// the six named ones falls back to Icon_Card00000.
			if ( tbl.itemType == eItemType.Card )
			{
				string spriteName = string.Empty;
				
				switch( (eGrade)tbl.nGrade )
				{
				case eGrade.Normal: 	spriteName = "Icon_Card00000"; break;
				case eGrade.Magic:		spriteName = "Icon_Card00001"; break;
				case eGrade.Rare:		spriteName = "Icon_Card00002"; break;
				case eGrade.Master:		spriteName = "Icon_Card00003"; break;
				case eGrade.Unique:		spriteName = "Icon_Card00004"; break;
				case eGrade.Legend:		spriteName = "Icon_Card00005"; break;
				default:				spriteName = "Icon_Card00000"; break;
				}
				
				CpTweenCmd.Texture( m_Icon.gameObject,
				                    "UITexture_Icon_Item",
				                    spriteName,
				                    0.0f,
				                    false,
				                    eShader.Alpha );

				m_Icon.gameObject.SetActive( true );
			}
			else
			{
				CpTweenCmd.Texture( m_Icon.gameObject,
				                    "UITexture_Icon_Item",
				                    tbl.iconResCode,
				                    0.0f,
				                    false,
				                    eShader.Alpha );
				
				m_Icon.gameObject.SetActive( true );
			}
		}

		if ( m_Grade != null )
		{
			m_Grade.gameObject.SetActive( true );
			
			// There is no default case, so a grade outside the six named values keeps whatever
			// sprite the widget already had.
			switch( (eGrade)tbl.nGrade )
			{
				case eGrade.Normal: 	m_Grade.spriteName = "Img_RN_Star_01"; break;
				case eGrade.Magic:		m_Grade.spriteName = "Img_RN_Star_02"; break;
				case eGrade.Rare:		m_Grade.spriteName = "Img_RN_Star_03"; break;
				case eGrade.Master:		m_Grade.spriteName = "Img_RN_Star_04"; break;
				case eGrade.Unique:		m_Grade.spriteName = "Img_RN_Star_05"; break;
				case eGrade.Legend:		m_Grade.spriteName = "Img_RN_Star_06"; break;
			}
		}

		m_Bg.gameObject.SetActive( true );
	}
}
