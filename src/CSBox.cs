/*
 * Shows a single "coming soon" popup and closes it with short scale and fade animations. Open
 * creates the popup only when none exists, parents it to the normal UI root and fills its texts
 * through UpdateUI. Close fades it out and destroys it, and clears the static reference at once so
 * a later Open can build a new popup while the old one is still fading.
 */
using UnityEngine;

public class CSBox : MonoBehaviour
{
    public GameObject m_goBtn;
    public UILabel    m_ulBtn;
    public UILabel    m_ulDesc;
    public UISprite   m_usBtn;
    public UISprite   m_usBelt;
    public UISprite   m_usChar;
    public UISprite   m_usComing;
    public UISprite   m_usFrame;

    /// <summary>
    /// Current popup, or null when none is open; Open and Close both depend on this null check.
    /// </summary>
    public static CSBox m_This = null;
    public static void Open( string desc = "" )
    {
        if( m_This != null ) return;

        GameObject go = ResourceMgr.Instantiate( "UI", "Comingsoon", eLoadType.AssetBundle);
        m_This = go.GetComponent<CSBox>();
        m_This.transform.parent             = UIMgr.UINormal.transform;
        // Starts almost zero-sized and fully transparent, then grows to full size and fades in
        // over 0.2 seconds.
        m_This.transform.localScale         = new Vector3( 0.01f, 0.01f, 1f );
        m_This.transform.localPosition      = new Vector3( 0f, 0f, -25f );
        go.GetComponent<UIPanel>().alpha    = 0f;
        CpTweenCmd.Scale( m_This.gameObject , 0.20f, new Vector3( 1f, 1f, 1f )    , 0f, UITweener.Method.EaseIn, UITweener.Style.Once, false );
        CpTweenCmd.Alpha( m_This.gameObject , 0.20f, 1f                           , 0f, UITweener.Method.EaseIn, UITweener.Style.Once, false );
        UpdateUI( desc );
    }

    public static void Close()
    {
        if( m_This == null ) return;
        CpTweenCmd.Alpha( m_This.gameObject , 0.19f, 0f , 0f, UITweener.Method.EaseOut, UITweener.Style.Once, false );
        // Destruction is delayed to 0.20 seconds so the 0.19-second fade can finish first.
        CpDestroy.Begin( m_This.gameObject , 0.20f );
        m_This = null;
    }

    static void UpdateUI( string desc = "" )
    {
        Utility.SetTextWithFont( m_This.m_ulBtn, KW.Get( "STR_OK" ), true, true);
        // An empty description falls back to the default "coming soon" text.
        if (desc == string.Empty) {
            Utility.SetTextWithFont( m_This.m_ulDesc, KW.Get("STR_COMING_24_1"), true, true);
        } else {
            Utility.SetTextWithFont( m_This.m_ulDesc, desc, true, true);
        }
    }
}
