/*
 * Runs one shared wanted-list panel. Show(true) builds it on first use from the Map_Area_Wanted
 * prefab in an asset bundle, places it under the UI clipping root, hooks the list's row callback
 * and fades its panels in. Show(false) fades the panels out and destroys the object, either at
 * once or after the fade. UpdateUI sizes the CpUIList to User.Wanted, and UpdateUI_Slot_Wanted
 * fills one pooled row from a User.Wanted entry and the wanted table. Update refreshes a countdown
 * label about once a second from the static WantedTimer.
 */
using UnityEngine;
using System;
using NETWORK.Protocol;

public class CpUI_Area_Wanted : MonoBehaviour {

    public GameObject m_Menu_Wanted         = null;
    public GameObject m_Menu_Wanted_List    = null;
    public GameObject m_Menu_Status         = null;
    public UIPanel    m_upWanted            = null;
    public UIPanel    m_upTray              = null;
    public UIPanel    m_upBg                = null;
    public UIPanel    m_upScale             = null;

    /// <summary>
    /// Pool of row widgets; UpdateUI_Slot_Wanted rejects any list index outside this array's
    /// length.
    /// </summary>
    public CpUI_Area_Wanted_Item[]  m_aItem_Wanted  = new CpUI_Area_Wanted_Item[8];

    public CpUIList                 m_CpUIList_Wanted   = null;
    public UILabel                  m_Timer             = null;

    /// <summary>
    /// Seconds gathered since the last timer refresh; Update resets it to 0 once it reaches 1.
    /// </summary>
    public float LastUpdateTime = 0;
    /// <summary>
    /// Target time in seconds counted from the base date used in Update; being static, it outlives
    /// any one panel instance.
    /// </summary>
    public static float WantedTimer = 0;

    /// <summary>
    /// The single live panel; Show builds one while this is null and clears it on hide, so the next
    /// Show(true) makes a fresh object.
    /// </summary>
    static CpUI_Area_Wanted m_This = null;

    public void Check() {
    }


    /// <summary>
    /// Returns the live panel when showing, and null when hiding or when the prefab lacks this
    /// component.
    /// </summary>
    public static CpUI_Area_Wanted Show( bool bShow , bool bDestroyImmediately = false )
    {
        //------------------------------------------------------------------
        if( bShow == false ) {
            if( m_This == null ) {
                return null;
            }

            // Immediate destroy skips the fade entirely.
            if( bDestroyImmediately ) {
                GameObject.Destroy( m_This.gameObject );
            }
            else {
                // Fades the root and all four panels to alpha 0 over 0.3 s; the destroy below is
                // timed at 0.4 s so it runs after the fade ends.
                CpTweenCmd.Alpha( m_This.gameObject, 0.3f, 0.0f, 0.0F, UITweener.Method.EaseOut, UITweener.Style.Once, false );
                CpTweenCmd.Alpha( m_This.m_upWanted.gameObject, 0.3f, 0.0f, 0.0F, UITweener.Method.EaseOut, UITweener.Style.Once, false );
                CpTweenCmd.Alpha( m_This.m_upTray.gameObject,   0.3f, 0.0f, 0.0F, UITweener.Method.EaseOut, UITweener.Style.Once, false );
                CpTweenCmd.Alpha( m_This.m_upBg.gameObject,     0.3f, 0.0f, 0.0F, UITweener.Method.EaseOut, UITweener.Style.Once, false );
                CpTweenCmd.Alpha( m_This.m_upScale.gameObject,  0.3f, 0.0f, 0.0F, UITweener.Method.EaseOut, UITweener.Style.Once, false );
                
                CpTweenCmd.Destroy( m_This.gameObject, 0.4f , false );
            }
            
            
            // Cleared at once although the object lives 0.4 s longer, so a Show(true) during the
            // fade builds a second object instead of reusing the fading one.
            m_This      = null;


            return null;
        }
        //------------------------------------------------------------------
        if( m_This == null )
        {
            GameObject obj = ResourceMgr.Instantiate("UI" , "Map_Area_Wanted" , eLoadType.AssetBundle ) ;
            m_This      = obj.GetComponent<CpUI_Area_Wanted>();

            if( m_This == null ) {
                CpDebug.Log("CpUI_Store 없음 Prefabs/UI/Map_Area_Wanted");
                return null;
            }

            m_This.Check();
            // The row callback is wired before the first UpdateUI so the list can fill its rows.
            m_This.m_CpUIList_Wanted.onUpdateList    = m_This.UpdateUI_Slot_Wanted;

            // Parented under the clipping root, then local position and scale reset so the prefab
            // sits at that root's origin at unit scale.
            obj.transform.parent         = UIMgr.UIClipping.transform;
            obj.transform.localPosition  = new Vector3(0, 0, 0);
            obj.transform.localScale     = new Vector3(1, 1, 1);


            UIMgr.AdjustUISize(obj);

            // Same tween call as hiding, with 1.0 and EaseIn, bringing each panel up to full
            // opacity.
            CpTweenCmd.Alpha( m_This.gameObject, 0.3f, 1.0f, 0.0F, UITweener.Method.EaseIn, UITweener.Style.Once, false );
            CpTweenCmd.Alpha( m_This.m_upWanted.gameObject, 0.3f, 1.0f, 0.0F, UITweener.Method.EaseIn, UITweener.Style.Once, false );
            CpTweenCmd.Alpha( m_This.m_upTray.gameObject,   0.3f, 1.0f, 0.0F, UITweener.Method.EaseIn, UITweener.Style.Once, false );
            CpTweenCmd.Alpha( m_This.m_upScale.gameObject,  0.3f, 1.0f, 0.0F, UITweener.Method.EaseIn, UITweener.Style.Once, false );
            CpTweenCmd.Alpha( m_This.m_upBg.gameObject,     0.3f, 1.0f, 0.0F, UITweener.Method.EaseIn, UITweener.Style.Once, false );
        }
        // Runs on every Show(true), including when the panel already existed, so a repeat call
        // refreshes the contents without rebuilding.
        m_This.UpdateKW()   ;

        // 여기다 call 함수..
        m_This.UpdateUI();


        return m_This;
    }


    public void UpdateKW()
    {

    }

    public void UpdateUI() {

        
        UpdateUI_CpUIList();

    }

    public void UpdateUI_CpUIList() {



        // The list is shown whenever any entries are held; an empty list hides it.
        if( User.Wanted.Count > 0 )
        {
            m_This.m_upWanted.gameObject.SetActive( true );

            // The item count is set before Reposition and UpdateListAll so the layout and refresh
            // cover exactly User.Wanted.Count entries.
            m_CpUIList_Wanted.m_nItemCnt    = User.Wanted.Count ;
            m_CpUIList_Wanted.Reposition();
            m_CpUIList_Wanted.UpdateListAll();

        
        }
        else
        {
            m_This.m_upWanted.gameObject.SetActive( false );
        }

        
    }

    /// <summary>
    /// nListIdx picks the pooled row widget; nDataIdx picks the entry in User.Wanted.
    /// </summary>
    public void UpdateUI_Slot_Wanted(int nListIdx, int nDataIdx) { 

        // A slot outside the pool is logged and skipped.
        if( nListIdx < 0 || nListIdx >= m_aItem_Wanted.Length ) {
            CpDebug.Log( nDataIdx );
            return;
        }

        // A data index past the end hides the row; with 3 entries, nDataIdx 3 hides its slot.
        if( nDataIdx < 0 || nDataIdx >= User.Wanted.Count ) {
            m_aItem_Wanted[nListIdx].gameObject.SetActive( false );
            return;
        }


        m_aItem_Wanted[nListIdx].gameObject.SetActive( true );

        WANTED_DATA wanted = User.Wanted[nDataIdx];

        // An unknown leader unit is logged and the icon keeps its earlier content, while name and
        // level are still filled.
        CUnitData unit = UnitTbl.GetData( wanted.LeaderUnitData.wIdx );
        if( unit == null )
        {
            CpDebug.Log("invalid unit index : "+ wanted.LeaderUnitData.wIdx);
        }
        else
        {
            m_aItem_Wanted[nListIdx].m_UnitIcon.UpdateUI( unit.IconCode, unit.grade, unit.attribute, wanted.LeaderUnitData.byLevel, 0 );
        }
            

        Utility.SetTextWithFont( m_aItem_Wanted[nListIdx].m_UserName,  wanted.szUserName, true,   true  );
        Utility.SetTextWithFont( m_aItem_Wanted[nListIdx].m_UserLevel, wanted.byLevel.ToString(), true, true  );

        // The active marker shows once the arrest count is at least 1.
        if ( wanted.byArrestCount >= 1 )
            m_aItem_Wanted[nListIdx].m_Active.gameObject.SetActive( true );
        else
            m_aItem_Wanted[nListIdx].m_Active.gameObject.SetActive( false );


        // The table is read 1-based, so data index 0 reads entry 1; a missing entry leaves m_Desc
        // unchanged.
        CWantedData wanted_Orders = WantedTbl.GetData( nDataIdx + 1 );
        if ( wanted_Orders == null )
            return ;                   

        Utility.SetTextWithFont( m_aItem_Wanted[nListIdx].m_Desc,   wanted_Orders.strDesc,  true,   true  );

    }

    /// <summary>
    /// Throttles the countdown refresh to about once a second by summing frame deltas.
    /// </summary>
    void Update()
    {
        LastUpdateTime += Time.deltaTime;

        if ( LastUpdateTime >= 1f )
        {
            LastUpdateTime = 0;

            // WantedTimer seconds are added to a base of 1970-01-01 09:00 and compared with
            // DateTime.Now; a target 90 s ahead gives ts of 1:30, while a past target returns
            // early and the label keeps its last text.
            DateTime dt =  new DateTime( 1970, 1, 1, 9, 0, 0, 0 ).AddSeconds(WantedTimer);
            TimeSpan ts = dt - DateTime.Now;

            if ( ts < new TimeSpan(0, 0, 0) )
                return ;

            if ( m_Timer != null )
                Utility.SetTextWithFont( m_Timer,  Utility.GetTimerText( ts ), true,   true  );
        }
    }
}
