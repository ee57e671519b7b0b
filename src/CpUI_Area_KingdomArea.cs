/*
 * Holds the inspector-linked widgets for one kingdom area panel: the area name, two area gauges, a
 * state sprite, two rate labels, a buff sprite and a group of boss widgets. Check writes a CpDebug
 * message for each of several listed references that is left unassigned, so a broken prefab link
 * shows up in the log.
 */
using UnityEngine;

public class CpUI_Area_KingdomArea : MonoBehaviour {

    public UILabel m_AreaName       = null;
    public UISprite m_AreaGauge     = null;
    public UISprite m_AreaGaugeMaking     = null;
    public UISprite m_AreaState     = null;
    public UILabel m_CarnavanRate   = null;
    public UILabel m_SerdinRate     = null;

    public UISprite m_BuffSprite    = null;

    public GameObject m_Boss        = null;
    public UISprite m_BossSprite    = null;
    public UISprite m_BossHPGauge   = null;
    public UILabel  m_BossRate      = null;

    /// <summary>
    /// Only reports missing links; it assigns and disables nothing, so code that later uses an
    /// unlinked field still meets a null reference.
    /// </summary>
    public void Check() {
        if( m_AreaName == null )
            CpDebug.Log("CpUI_Area_KingdomArea::Check() - m_AreaName " );

        if( m_AreaGauge == null )
            CpDebug.Log("CpUI_Area_KingdomArea::Check() - m_AreaGauge " );

        if ( m_AreaGaugeMaking == null )
            CpDebug.Log("CpUI_Area_KingdomArea::Check() - m_AreaGauge " );

        if( m_AreaState == null )
            CpDebug.Log("CpUI_Area_KingdomArea::Check() - m_AreaState " );

        if( m_CarnavanRate == null )
            CpDebug.Log("CpUI_Area_KingdomArea::Check() - m_CarnavanRate " );

        if( m_SerdinRate == null )
            CpDebug.Log("CpUI_Area_KingdomArea::Check() - m_SerdinRate " );

        if( m_BuffSprite == null )
            CpDebug.Log("CpUI_Area_KingdomArea::Check() - m_BuffSprite " );


        if( m_BossSprite == null )
            CpDebug.Log("CpUI_Area_KingdomArea::Check() - m_BossSprite " );

        if( m_BossHPGauge == null )
            CpDebug.Log("CpUI_Area_KingdomArea::Check() - m_BossHPGauge " );
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void UpdateUI() {
    }
	
}
