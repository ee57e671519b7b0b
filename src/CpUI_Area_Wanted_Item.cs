/*
 * Row widget for the wanted list: links labels for user name, level, description and reward, a
 * unit icon and an active marker, which CpUI_Area_Wanted fills directly for each row.
 */
using UnityEngine;

public class CpUI_Area_Wanted_Item : MonoBehaviour {

    public UILabel              m_UserName          = null;
    public UILabel              m_UserLevel         = null;
    public CpUI_UnitIcon        m_UnitIcon          = null;
    public UILabel              m_Desc              = null;
    
    public UILabel              m_Reward            = null;
    
    /// <summary>
    /// Its GameObject is turned on when the row's arrest count is at least 1.
    /// </summary>
    public UISprite             m_Active            = null;

    /// <summary>
    /// Logs the same message for each missing link, so the log alone does not tell which field is
    /// unset.
    /// </summary>
    public void Check()
    {
        if ( m_UserName == null )
            CpDebug.Log ( "Link Error" );
        if ( m_UserLevel == null )
            CpDebug.Log ( "Link Error" );
        if ( m_UnitIcon == null )
            CpDebug.Log ( "Link Error" );
        if ( m_Reward == null )
            CpDebug.Log ( "Link Error" );
        if ( m_Active == null )
            CpDebug.Log ( "Link Error" );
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
