/*
 * Fills a collection-book unit slot: a localized name placed by its height, a panel background,
 * the unit icon, and a hero-coin price. The price comes from the unit table row two indices past
 * the unit's own wIdx. A price of -1 or less swaps the price label and coin for a text label and
 * centres the cost group.
 */
using UnityEngine;

public class CpUI_BookUnitSlot : MonoBehaviour 
{
	public UILabel m_name;
	public UILabel m_ulCost;
	public UILabel m_ulNoCost;

	public UITexture m_utHCoin;
	public UITexture m_utBG;

	public GameObject m_goCost;

	public CpUI_UnitIcon m_CpUI_UnitIcon;

	/// <summary>
	/// Only logs when the name label is unassigned; nothing else is checked.
	/// </summary>
	public void Check()
	{
		if ( m_name == null )
		{
			CpDebug.Log( "name       is Null" );
		}
	}

    public void UpdateUI( CUnitData tbl )
    {
		if ( tbl == null )
			return;

		m_name.gameObject.SetActive( true );
		Utility.SetTextWithFont( m_name, tbl.aName[(int)Main.m_eLanguage], true, true );
		Vector3 vPos = m_name.transform.localPosition;
		// A name whose relative height is 2 or more sits at y -56, 10 units above the -66 used
		// otherwise.
		if ( m_name.relativeSize.y >= 2.0f )
		{
			m_name.transform.localPosition = new Vector3( vPos.x, -56.0f, vPos.z );
		}
		else
		{
			m_name.transform.localPosition = new Vector3( vPos.x, -66.0f, vPos.z );
		}

		m_utBG.gameObject.SetActive( true );

		CpTweenCmd.Texture( m_utBG.gameObject,
		                   "UITexture_Icon_etc",
		                   "Img_Unit_Panel",
		                   0.0f,
		                   false,
		                   eShader.Alpha );

		m_CpUI_UnitIcon.UpdateUI( tbl, false );

		ushort heroIdx = tbl.wIdx;
		// heroIdx is a ushort, so the addition wraps in the default unchecked context, e.g. 65535
		// becomes 1.
		heroIdx +=2;

        if (UnitTbl.GetData(heroIdx).nHeroBuy <= -1)
        {
            m_ulCost.gameObject.SetActive(false);

            m_utHCoin.gameObject.SetActive(false);

            m_goCost.transform.localPosition = new Vector3(0.0f, 0.0f, vPos.z);

            Utility.SetTextWithFont(m_ulNoCost, KW.Get("STR_MSG_GUILD74"), true, true);

            m_ulNoCost.gameObject.SetActive(true);
            
            return;
        }

		m_ulNoCost.gameObject.SetActive( false );

		m_ulCost.gameObject.SetActive( true );

        Utility.SetTextWithFont(m_ulCost, UnitTbl.GetData(heroIdx).nHeroBuy.ToString(), true, true);

		m_utHCoin.gameObject.SetActive( true );

		CpTweenCmd.Texture( m_utHCoin.gameObject,
		                   "UITexture_Icon_etc",
		                   "Icon_HeroCoin",
		                   0.0f,
		                   false,
		                   eShader.Alpha );

		if ( m_goCost == null )
			return;

		vPos = m_goCost.transform.localPosition;
		// The cost group shifts left by ten times the label's relative width, e.g. a width of 4
		// gives x -40.
		float x = m_ulCost.relativeSize.x * 10;
		m_goCost.transform.localPosition = new Vector3( -x, vPos.y, vPos.z );
	}
}
