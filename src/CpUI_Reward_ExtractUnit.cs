/*
 * Opens a popup that shows up to ten reward items. Callers fill the static m_aRewardItem entries,
 * which Init allocates, and set m_nRewardCnt before calling Show(true). Show(true) instantiates
 * the prefab under the normal UI root, stores its component in the static m_This, fades and scales
 * the box in, and calls UpdateUI. UpdateUI sets the texts and then lays out the slots with
 * hard-coded positions and background sizes for each count: one row for 1 to 5 items and two rows
 * for 6 to 10, spaced 150 units apart. Show(false) animates the popup out, schedules its
 * destruction and clears m_This at once, so any later static call returns immediately.
 */
using UnityEngine;

public class CpUI_Reward_ExtractUnit : MonoBehaviour {
    public GameObject m_goBox;

    public UILabel m_ulTitle;

    public UnityEngine.GameObject m_goBtn;
    public UILabel m_ulBtn;

    public UISprite m_usBg_0;
    public UISprite m_usBg_1;

    /// <summary>
    /// There are ten slots to match the ten static reward entries. Slots past m_nRewardCnt are
    /// neither activated nor filled here, so they keep the active state they have in the prefab.
    /// </summary>
    public CpUI_ItemSlot[] m_aItem = new CpUI_ItemSlot[10];

    /// <summary>
    /// Must be between 0 and 10. A larger value makes UpdateUI_RewardItem index past both
    /// ten-element arrays.
    /// </summary>
    public static int m_nRewardCnt;
    /// <summary>
    /// This array is static, so its entries outlive each popup instance and are shared by every
    /// call.
    /// </summary>
    public static CItem[] m_aRewardItem = new CItem[10];

    public static CpUI_Reward_ExtractUnit m_This = null;

    /// <summary>
    /// Only null entries are allocated, so existing CItem objects are kept and callers overwrite
    /// them in place.
    /// </summary>
    public static void Init() {
        for( int i = 0; i < 10; ++i ) {
            if( m_aRewardItem[i] == null ) m_aRewardItem[i] = new CItem();
        }
    }

    public static void Show( bool bShow ) {
        if( bShow == false ) {
            // Closing when no popup is open does nothing.
            if( m_This == null ) return;
            TweenAlpha.Begin( m_This.gameObject, 0.2f, 0.0f );

            TweenScale ts = TweenScale.Begin( m_This.m_goBox, 0.2f, new Vector3( 0.2f, 0.2f, 0.2f ) );
            ts.from = new Vector3( 1.0f, 1.0f, 1.0f );
            ts.method = UITweener.Method.EaseOut;

            // Destruction is scheduled at 0.4 s, after the 0.2 s tweens have finished. m_This is
            // cleared right away, so a Show(true) that follows immediately builds a new instance
            // while the old one fades out.
            CpDestroy.Begin( m_This.gameObject, 0.4f );
            m_This = null;
            return;
        }

        GameObject ui = ResourceMgr.Instantiate( "UI", "Reward_ExtractUnit", eLoadType.AssetBundle );
        ui.transform.parent = UIMgr.UINormal.transform;
        ui.transform.localScale = Vector3.one;
        // A z of -15 places the popup in front of siblings at z 0 under UINormal.
        ui.transform.localPosition = new Vector3( 0.0f, 0.0f, -15.0f );

        m_This = ui.GetComponent<CpUI_Reward_ExtractUnit>();
        if( m_This == null ) {
            CpDebug.Log( "CpUI_QuestMent 없음 Prefabs/UI/Reward_ExtractUnit" );
            return;
        }

        ui.SetActive( true );
        // Alpha is set to 0 before the tween so the panel does not appear at full opacity on its
        // first frame.
        ui.GetComponent<UIPanel>().alpha = 0.0f ;
        TweenAlpha.Begin( ui, 0.2f, 1.0f );

        TweenScale ts1 = TweenScale.Begin( m_This.m_goBox, 0.2f, new Vector3( 1.0f, 1.0f, 1.0f ) );
        ts1.from = new Vector3( 0.2f, 0.2f, 0.2f );
        ts1.method = UITweener.Method.EaseOut;
        
        UpdateUI();
    }

    public static void UpdateUI() {
        if( m_This == null ) return;

        // While the store reward popup is open, this popup is moved onto the GUI_MID layer and its
        // z is changed from -15 to -20.
        if( CpUI_Store_Reward.m_This != null ) {
            Utility.SetLayer( m_This.gameObject, LayerMask.NameToLayer( "GUI_MID" ), true );
            Vector3 p = m_This.transform.localPosition;
            m_This.transform.localPosition = new Vector3( p.x, p.y, -20.0f );
        }

        UpdateKW();
        // The labels are set first, and then the slots are filled and positioned from the current
        // static reward data.
        UpdateUI_RewardItem();
    }


    public static void UpdateKW() {
        if( m_This == null ) return;
        // Both strings are looked up through KW by key each time, so calling UpdateKW again
        // refreshes them after a language change.
        Utility.SetTextWithFont( m_This.m_ulTitle, KW.Get( "STR_EXTRACTION_09" ), true, true );
        Utility.SetTextWithFont( m_This.m_ulBtn, KW.Get("STR_OK"), true, true );
    }

    public static void UpdateUI_RewardItem() {
        if( m_This == null ) return;

        // Only the first m_nRewardCnt slots are activated and given data, and each is paired with
        // the item at the same index.
        for( int i = 0; i < m_nRewardCnt; ++i ) {
            m_This.m_aItem[i].gameObject.SetActive( true );
            m_This.m_aItem[i].UpdateData( m_aRewardItem[i], -1 );
        }

        // Single-row counts (1 to 5) put the title at y 140 and the button at y -150, and two-row
        // counts (6 to 10) put them at 217 and -218. The background is 500 wide for up to 3 items
        // per row and 770 wide for 4 or 5.
        switch( m_nRewardCnt ) {
        case 1:
            m_This.m_ulTitle.transform.localPosition = new Vector3( 0.0f, 140.0f, -4.0f );
            m_This.m_goBtn.transform.localPosition = new Vector3( 0.0f, -150.0f, -4.0f );

            m_This.m_usBg_0.transform.localScale = new Vector3( 500.0f, 400.0f, 1.0f );
            m_This.m_usBg_1.transform.localScale = new Vector3( 495.0f, 200.0f, 1.0f );

            m_This.m_aItem[0].gameObject.transform.localPosition = Vector3.zero;
            break;
        case 2:
            m_This.m_ulTitle.transform.localPosition = new Vector3( 0.0f, 140.0f, -4.0f );
            m_This.m_goBtn.transform.localPosition = new Vector3( 0.0f, -150.0f, -4.0f );

            m_This.m_usBg_0.transform.localScale = new Vector3( 500.0f, 400.0f, 1.0f );
            m_This.m_usBg_1.transform.localScale = new Vector3( 495.0f, 200.0f, 1.0f );

            // A row of n items starts at -75 × (n - 1) and steps by 150, which centres it. Here 2
            // items sit at -75 and 75.
            float XPos = -75.0f;
            for( int i = 0; i < 2; ++i ) {

                m_This.m_aItem[i].gameObject.transform.localPosition = new Vector3( XPos, 0.0f, 0.0f );
                XPos += 150;
            }
            break;
        case 3:
            m_This.m_ulTitle.transform.localPosition = new Vector3( 0.0f, 140.0f, -4.0f );
            m_This.m_goBtn.transform.localPosition = new Vector3( 0.0f, -150.0f, -4.0f );

            m_This.m_usBg_0.transform.localScale = new Vector3( 500.0f, 400.0f, 1.0f );
            m_This.m_usBg_1.transform.localScale = new Vector3( 495.0f, 200.0f, 1.0f );

            // Three items sit at -150, 0 and 150.
            XPos = -150.0f;
            for( int i = 0; i < 3; ++i ) {

                m_This.m_aItem[i].gameObject.transform.localPosition = new Vector3( XPos, 0.0f, 0.0f );
                XPos += 150;
            }
            break;
        case 4:
            m_This.m_ulTitle.transform.localPosition = new Vector3( 0.0f, 140.0f, -4.0f );
            m_This.m_goBtn.transform.localPosition = new Vector3( 0.0f, -150.0f, -4.0f );

            m_This.m_usBg_0.transform.localScale = new Vector3( 770.0f, 400.0f, 1.0f );
            m_This.m_usBg_1.transform.localScale = new Vector3( 760.0f, 200.0f, 1.0f );

            // Four items sit at -225, -75, 75 and 225, which needs the wider 770 background.
            XPos = -225.0f;
            for( int i = 0; i < 4; ++i ) {

                m_This.m_aItem[i].gameObject.transform.localPosition = new Vector3( XPos, 0.0f, 0.0f );
                XPos += 150;
            }
            break;
        case 5:
            m_This.m_ulTitle.transform.localPosition = new Vector3( 0.0f, 140.0f, -4.0f );
            m_This.m_goBtn.transform.localPosition = new Vector3( 0.0f, -150.0f, -4.0f );

            m_This.m_usBg_0.transform.localScale = new Vector3( 770.0f, 400.0f, 1.0f );
            m_This.m_usBg_1.transform.localScale = new Vector3( 760.0f, 200.0f, 1.0f );

            XPos = -300.0f;
            for( int i = 0; i < 5; ++i ) {

                m_This.m_aItem[i].gameObject.transform.localPosition = new Vector3( XPos, 0.0f, 0.0f );
                XPos += 150;
            }
            break;
        case 6: 
            m_This.m_ulTitle.transform.localPosition = new Vector3( 0.0f, 217.0f, -4.0f );
            m_This.m_goBtn.transform.localPosition = new Vector3( 0.0f, -218.0f, -4.0f );

            m_This.m_usBg_0.transform.localScale = new Vector3( 500.0f, 520.0f, 1.0f );
            m_This.m_usBg_1.transform.localScale = new Vector3( 495.0f, 368.0f, 1.0f );

            // Six items form two rows of three, at y 90 and y -90, with each row centred from
            // -150.
            XPos = -150.0f;
            for( int i = 0; i < 3; ++i ) {

                m_This.m_aItem[i].gameObject.transform.localPosition = new Vector3( XPos, 90.0f, 0.0f );
                XPos += 150;
            }

            XPos = -150.0f;
            for( int i = 3; i < 6; ++i ) {

                m_This.m_aItem[i].gameObject.transform.localPosition = new Vector3( XPos, -90.0f, 0.0f );
                XPos += 150;
            }
            break;
        case 7: 
            m_This.m_ulTitle.transform.localPosition = new Vector3( 0.0f, 217.0f, -4.0f );
            m_This.m_goBtn.transform.localPosition = new Vector3( 0.0f, -218.0f, -4.0f );

            m_This.m_usBg_0.transform.localScale = new Vector3( 770.0f, 520.0f, 1.0f );
            m_This.m_usBg_1.transform.localScale = new Vector3( 760.0f, 368.0f, 1.0f );

            // Seven items put four in the top row (-225 to 225) and three in the bottom row (-150
            // to 150).
            XPos = -225.0f;
            for( int i = 0; i < 4; ++i ) {

                m_This.m_aItem[i].gameObject.transform.localPosition = new Vector3( XPos, 90.0f, 0.0f );
                XPos += 150;
            }

            XPos = -150.0f;
            for( int i = 4; i < 7; ++i ) {
                m_This.m_aItem[i].gameObject.transform.localPosition = new Vector3( XPos, -90.0f, 0.0f );
                XPos += 150;
            }
            break;
        case 8: 
            m_This.m_ulTitle.transform.localPosition = new Vector3( 0.0f, 217.0f, -4.0f );
            m_This.m_goBtn.transform.localPosition = new Vector3( 0.0f, -218.0f, -4.0f );

            m_This.m_usBg_0.transform.localScale = new Vector3( 770.0f, 520.0f, 1.0f );
            m_This.m_usBg_1.transform.localScale = new Vector3( 760.0f, 368.0f, 1.0f );

            // Eight items form two full rows of four, both starting at -225.
            XPos = -225.0f;
            for( int i = 0; i < 4; ++i ) {

                m_This.m_aItem[i].gameObject.transform.localPosition = new Vector3( XPos, 90.0f, 0.0f );
                XPos += 150;
            }

            XPos = -225.0f;
            for( int i = 4; i < 8; ++i ) {

                m_This.m_aItem[i].gameObject.transform.localPosition = new Vector3( XPos, -90.0f, 0.0f );
                XPos += 150;
            }
            break;
        case 9: 
            m_This.m_ulTitle.transform.localPosition = new Vector3( 0.0f, 217.0f, -4.0f );
            m_This.m_goBtn.transform.localPosition = new Vector3( 0.0f, -218.0f, -4.0f );

            m_This.m_usBg_0.transform.localScale = new Vector3( 770.0f, 520.0f, 1.0f );
            m_This.m_usBg_1.transform.localScale = new Vector3( 760.0f, 368.0f, 1.0f );

            // Nine items put five in the top row (-300 to 300) and four in the bottom row (-225 to
            // 225).
            XPos = -300.0f;
            for( int i = 0; i < 5; ++i ) {

                m_This.m_aItem[i].gameObject.transform.localPosition = new Vector3( XPos, 90.0f, 0.0f );
                XPos += 150;
            }

            XPos = -225.0f;
            for( int i = 5; i < 9; ++i ) {

                m_This.m_aItem[i].gameObject.transform.localPosition = new Vector3( XPos, -90.0f, 0.0f );
                XPos += 150;
            }
            break;
        case 10:
            m_This.m_ulTitle.transform.localPosition = new Vector3( 0.0f, 217.0f, -4.0f );
            m_This.m_goBtn.transform.localPosition = new Vector3( 0.0f, -218.0f, -4.0f );

            m_This.m_usBg_0.transform.localScale = new Vector3( 770.0f, 520.0f, 1.0f );
            m_This.m_usBg_1.transform.localScale = new Vector3( 760.0f, 368.0f, 1.0f );

            // Ten items form two rows of five, both starting at -300.
            XPos = -300.0f;
            for( int i = 0; i < 5; ++i ) {

                m_This.m_aItem[i].gameObject.transform.localPosition = new Vector3( XPos, 90.0f, 0.0f );
                XPos += 150;
            }

            XPos = -300.0f;
            for( int i = 5; i < 10; ++i ) {

                m_This.m_aItem[i].gameObject.transform.localPosition = new Vector3( XPos, -90.0f, 0.0f );
                XPos += 150;
            }
            break;
        // A count of 0 or above 10 changes no layout, and the title, button and background keep
        // their prefab positions and sizes.
        default: break;
        }

       
    }
}
