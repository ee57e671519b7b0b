/*
 * Drives the friend window: a singleton panel, loaded on first use, with four tabs (friend list,
 * accept list, request list and search results) whose eight reusable row slots are filled from the
 * matching list. Show loads the prefab through LoadRes when needed, activates it, refreshes
 * localized text and calls UpdateUI for the requested tab, fading panels in only when the window
 * was hidden. UpdateUI sets tab visuals, scrollbar, list geometry and item count, then refreshes
 * the scroll list, whose onUpdateList callback UpdateUI_Slot binds one data entry to one row slot.
 * The static m_UIState records the shown tab and is read by UpdateUI_Slot and Update, so it must
 * be set before the list is refreshed.
 */
using UnityEngine;
using System;

public class CpUI_Friend : MonoBehaviour
{
    // UI Static
    private static CpUI_Friend m_This;
    /// <summary>
    /// Tab currently shown; CNT means none. Show(false) restores CNT so that the next Show always
    /// passes UpdateUI's same-tab guard.
    /// </summary>
    public static eUIState m_UIState = eUIState.CNT;
    public static bool m_bReceivedExploreInfo = false;
    /// <summary>
    /// Cleared while the friend cooldown in Update runs and set again when that cooldown expires.
    /// </summary>
    public static bool m_bFirstUpdate = true;
    /// <summary>
    /// Passed by Show as UpdateUI's force flag; when false, showing the tab that is already current
    /// skips the refresh.
    /// </summary>
    public static bool m_bUpdate = false;
    public static bool m_bProventRefresh = false;

    // Is Panel
    public UIPanel m_Panel;

    /// <summary>
    /// Tab indices; Show and UpdateUI take them as plain ints, so 0 to 3 select a tab and CNT (4)
    /// means no tab.
    /// </summary>
    public enum eUIState : int
    {
        FriendList = 0,
        FriendAccept,       // 수락
        FriendRequest,      // 요청(나에게 보낸 것)
        FriendFind,

        CNT,
    }

    /// <summary>
    /// Buttons of one friend row, the index into CpUI_Friend_Item.m_aBtn; Max is their count.
    /// </summary>
    public enum eBtnType : int
    {
        Require,
        Request,
        Visit,
        Delete,
        Invite,
        Accept,
        Reject,

        Max,
    }

    // Inspector : 'Friend'
    public GameObject   m_FindFriend;   // FindFriend 
    public UISprite m_Tab_FriendList, m_Tab_FriendFind, m_Tab_FriendState, m_Tab_FriendWait;
    public UILabel m_Tab_FriendList_Label, m_Tab_FriendFind_Label, m_Tab_FriendState_Label, m_Tab_FriendWait_Label;
    public UIInput    m_InputFindFriend;        //  친구 검색글 입력 창
    public UIDraggablePanel m_DraggablePanel;
    public UILabel    m_FriendFindInfo;
    public CpUIList m_CpUIList;                 // 스크롤 리스트
    public UIScrollBar m_scrollDefault;
    public UIScrollBar m_scrollFind;

    public UISprite m_usBgTop;

    public UIPanel      m_upAlram;
    public GameObject   m_goAlram;
    public UISprite     m_usAlram;

    public UISprite     m_usCountIcon;

    public UILabel      m_ulCountTitle;
    public UILabel      m_ulCountValue;

    public UILabel      m_ulBtnList;
    public UILabel      m_ulBtnWait;
    public UILabel      m_ulBtnState;
    public UILabel      m_ulBtnFind;

    public UILabel      m_ulInputName;          // "이름입력"
    public UILabel      m_ulRefresh;            // "새로고침"
    public UILabel      m_ulSerch;              // "검색"

    // Slot
    public CpUI_Friend_Item[] m_aItem   = new CpUI_Friend_Item[8];

    /// <summary>
    /// Set outside this class to start a cooldown; Update clears it once m_nFriendUpdate reaches
    /// two seconds.
    /// </summary>
    public static bool m_bFriendUpdate = false;
    /// <summary>
    /// Elapsed seconds of that cooldown. Starting at 2.0 makes the first cooldown end on its first
    /// frame, since 2.0 plus the frame time already reaches 2.0; after the reset to 0, later ones
    /// last about two seconds.
    /// </summary>
    public float m_nFriendUpdate  = 2.0f;

    // Clipping
    public UIPanel      m_upClipping;

    /// <summary>
    /// Clip range of the list panel for the three list tabs, as NGUI's centre x, centre y, width
    /// and height.
    /// </summary>
    Vector4     m_vecCenterDefault  = new Vector4( 0, -59.69f, 1238, 538.4f);
    Vector3     m_PosPanel          = new Vector3( 0, 0, 0);
    /// <summary>
    /// The find tab moves the clip panel down to leave room for the search box shown above the
    /// list.
    /// </summary>
    Vector3     m_PosPanelFind      = new Vector3( 0, -80.08f, 0);
    /// <summary>
    /// Find-tab clip range: a shorter visible area (height 459.7 against 538.4) for the same
    /// reason.
    /// </summary>
    Vector4     m_vecCenterFindRest = new Vector4(-9.057f, -20.84583f, 1262.41f, 459.7f);

    /// <summary>
    /// List root positions for the list tabs and for the find tab, applied by UpdateUI_PanelSize.
    /// </summary>
    Vector3     m_PosListDefault    = new Vector3(-264.6017f, 158.48f, 0);
    Vector3     m_PosListFind       = new Vector3(-264.6017f, 156.47f, 0);

    /// <summary>
    /// Builds the window once: instantiates the prefab, creates the eight row slots under the
    /// scroll list, hooks the list callback, parents the window under the clipping root and leaves
    /// it inactive.
    /// </summary>
    public static void LoadRes()
    {
        GameObject     obj = ResourceMgr.Instantiate("UI", "Friend", eLoadType.AssetBundle);
        m_This = obj.GetComponent<CpUI_Friend>();
        // If the prefab lacks the component, m_This stays null and no slots are built.
        if( m_This == null )
        {
            CpDebug.Log("CpUI_Store 없음 Prefabs/UI/Friend");
            return;
        }


        // Load Slot
        GameObject oPrefab  = ResourceMgr.Load( "UI", "Friend_Item", eLoadType.AssetBundle) as GameObject;

        // Eight slots, matching the length of m_aItem; the scroll list maps data entries onto
        // these rather than creating one row per entry.
        for( int i = 0; i < 8; ++i)
        {
            GameObject oItem = GameObject.Instantiate(oPrefab) as GameObject;
            oItem.transform.parent              = m_This.m_CpUIList.transform;
            m_This.m_aItem[i]                   = oItem.GetComponent<CpUI_Friend_Item>();

            for( int b = 0; b < m_This.m_aItem[i].m_aBtn.Length; ++b)
            {
                // Each button of the row stores its slot index in its CpCmd Value[0], so a press
                // carries which of the eight rows it came from.
                m_This.m_aItem[i].m_aBtn[b].GetComponent<CpCmd>().Value[0] = i;
            }
        }

        // Init runs after the slots are parented under the list; the callback then routes each
        // slot refresh to UpdateUI_Slot.
        m_This.m_CpUIList.Init();
        m_This.m_CpUIList.onUpdateList = m_This.UpdateUI_Slot;

        // Parent the window under the shared clipping root and reset its local transform before
        // sizing.
        obj.transform.parent                = UIMgr.UIClipping.transform;
        obj.transform.localPosition         = Vector3.zero;
        obj.transform.localScale            = Vector3.one;
        UIMgr.AdjustUISize(obj);

        // Left inactive so the first Show sees it hidden and plays the fade-in.
        obj.SetActive(false);
    }


    public static CpUI_Friend Show(bool bShow, int nState=0, bool bDestroyImmediately=false)
    {
        if( bShow == false )
        {
            if( m_This == null )
            {
                return null;
            }
            m_This.gameObject.SetActive(false);
            // Resetting to CNT makes the next Show refresh even when it reopens the same tab with
            // m_bUpdate false.
            m_UIState   = eUIState.CNT;
            return null;
        }

        // The first Show loads the window, which starts inactive, so bNowShow below becomes true
        // and the fade plays.
        if( m_This == null )
            LoadRes();

        // Checked before SetActive(true), so the fade runs only on a hidden-to-shown transition,
        // not when Show switches tabs on a window that is already open.
        bool bNowShow       = false;
        if( m_This.gameObject.activeSelf == false )
        {
            bNowShow = true;
        }

        m_This.gameObject.SetActive(true);

        // The input label font follows the current language, using its enum value as the index
        // into GC_Font.m_aFont.
        m_This.m_InputFindFriend.label.font     = GC_Font.m_aFont[(int)Main.m_eLanguage];

        // Localized strings are set on every Show, so a language change takes effect the next time
        // the window opens.
        m_This.UpdateKW();
        m_This.UpdateUI(nState, m_bUpdate);

        if( bNowShow == true )
        {
            // Panels on the root, then panels in children, start fully transparent and tween to
            // alpha 1 over 0.3 seconds with ease-out.
            UIPanel[]       panel = m_This.gameObject.GetComponents<UIPanel>();
            foreach( UIPanel p in panel )
            {
                p.alpha = 0;
                CpTweenCmd.Alpha(p.gameObject, 0.3f, 1.0f, 0, UITweener.Method.EaseOut, UITweener.Style.Once, false);
            }

            UIPanel[]       child = m_This.gameObject.GetComponentsInChildren<UIPanel>();
            foreach( UIPanel p in child )
            {
                p.alpha = 0;
                CpTweenCmd.Alpha(p.gameObject, 0.3f, 1.0f, 0, UITweener.Method.EaseOut, UITweener.Style.Once, false);
            }
        }

        return m_This;
    }


    /// <summary>
    /// Is Enable
    /// </summary>
    /// <returns></returns>
    public static bool IsShow()
    {
        // False before the first load as well as when hidden.
        if( m_This != null )
            return m_This.gameObject.activeSelf;

        return false;
    }


    /// <summary>
    /// Runs only while the window is active. Cooldown example: after a reset, at 60 frames per
    /// second about 120 frames pass before the flag clears.
    /// </summary>
    void Update() 
    {
        if( m_bFriendUpdate == true )
        {
            m_bFirstUpdate = false;
            m_nFriendUpdate += Time.deltaTime;

            if(m_nFriendUpdate >= 2.0f )
            {
                m_bFriendUpdate = false;
                m_nFriendUpdate = 0.0f;
                m_bFirstUpdate  = true;
            }
        }

        // Coin display of every slot is refreshed each frame, but only on the friend list tab, the
        // one tab whose rows get coin info in UpdateUI_Slot.
        if (m_UIState == eUIState.FriendList)
        {
            for (int i = 0; i < m_aItem.Length; ++i)
                m_aItem[i].UpdateCoin();
        }
    }


    /// <summary>
    /// Switches list geometry between the list-tab layout and the find-tab layout; CNT matches no
    /// case and leaves the geometry as it was.
    /// </summary>
    public void UpdateUI_PanelSize(eUIState state)
    {
        if ( m_upClipping == null ) return;

        // The clipping panel is hidden while its range and position change and shown again
        // afterwards.
        m_upClipping.gameObject.SetActive(false);

        switch( state )
        {
            case eUIState.FriendList:
            case eUIState.FriendAccept:
            case eUIState.FriendRequest:
                m_upClipping.clipRange = m_vecCenterDefault;
                m_upClipping.transform.localPosition = m_PosPanel;
                m_CpUIList.transform.localPosition = m_PosListDefault;
                break;
            
            case eUIState.FriendFind:                          
                m_upClipping.clipRange = m_vecCenterFindRest;
                m_upClipping.transform.localPosition = m_PosPanelFind;
                m_CpUIList.transform.localPosition = m_PosListFind;
                break;
        }

        m_upClipping.gameObject.SetActive(true);

        // Fits the whole window to the screen again after the list has moved.
        UIMgr.AdjustUISize(this.gameObject);
    }


    /// <summary>
    /// UI 업데이트 시키기.. 
    /// </summary>
    /// <param name="nState"></param>
    public void UpdateUI(int nState, bool bUpdate)
    {
        // 같은 쿼리 연속적으로 보내면 세션 끊어지고 방어코드 실패
        if( m_UIState  == (eUIState)nState && bUpdate == false )
            return;

        // The state is stored before the list refresh below, because UpdateUI_Slot reads m_UIState
        // to choose which list binds to each row.
        m_UIState       = (eUIState)nState;

        // The three list tabs share one pattern: default scrollbar, highlighted tab, top
        // background collapsed to y scale 0, hidden search box and cleared info text. The item
        // count then comes from the matching list, with an empty-list message when that list has
        // no entries.
        switch( m_UIState )
        {
            case eUIState.FriendList:
                m_scrollDefault.gameObject.SetActive(true);
                m_scrollFind.gameObject.SetActive(false);
                m_DraggablePanel.verticalScrollBar = m_scrollDefault;
                UpdateUI_Tab(eUIState.FriendList);

                m_usBgTop.transform.localScale  = new Vector3(m_usBgTop.transform.localScale.x, 0, m_usBgTop.transform.localScale.z);
                m_FindFriend.SetActive(false);

                // FriendFind Info
                Utility.SetTextWithFont(this.m_FriendFindInfo, string.Empty, true, true);

                // The item count bounds the data indices the slots are bound to; with a count of
                // 0, every data index fails UpdateUI_Slot's range check and every slot it is
                // called for is hidden.
                m_CpUIList.m_nItemCnt           = User.FriendList.Count;

                if ( User.FriendList.Count <= 0 ) 
                {
                    Utility.SetTextWithFont( this.m_FriendFindInfo, KW.Get( "STR_FRIEND_31_2" ), true, true );
                }

                // Each tab switch scrolls back to the first line before the list is repositioned
                // and every slot is rebound.
                m_CpUIList.m_nStartLineIdx      = 0;
                m_CpUIList.Reposition();
                m_CpUIList.UpdateListAll();


                // Only the friend list tab pulls the draggable content back within its clip bounds
                // after the reset.
                m_DraggablePanel.RestrictWithinBounds( false );

                
                break;

            // The accept tab highlights the tab sprite m_Tab_FriendWait and lists
            // User.FriendAcceptList.
            case eUIState.FriendAccept:
                m_scrollDefault.gameObject.SetActive(true);
                m_scrollFind.gameObject.SetActive(false);
                m_DraggablePanel.verticalScrollBar = m_scrollDefault;
                UpdateUI_Tab(eUIState.FriendAccept);

                m_usBgTop.transform.localScale  = new Vector3(m_usBgTop.transform.localScale.x, 0, m_usBgTop.transform.localScale.z);
                m_FindFriend.SetActive(false);

                Utility.SetTextWithFont(m_FriendFindInfo, string.Empty, true, true);

                m_CpUIList.m_nItemCnt           = User.FriendAcceptList.Count;

                if ( User.FriendAcceptList.Count <= 0 ) 
                {
                    Utility.SetTextWithFont( this.m_FriendFindInfo, KW.Get( "STR_FRIEND_31_14" ), true, true );
                }

                m_CpUIList.m_nStartLineIdx      = 0;
                m_CpUIList.Reposition();
                m_CpUIList.UpdateListAll();

                break;

            // The request tab highlights m_Tab_FriendState and lists User.FriendInviteList.
            case eUIState.FriendRequest:
                m_scrollDefault.gameObject.SetActive(true);
                m_scrollFind.gameObject.SetActive(false);
                m_DraggablePanel.verticalScrollBar = m_scrollDefault;
                UpdateUI_Tab(eUIState.FriendRequest);

                m_usBgTop.transform.localScale  = new Vector3(m_usBgTop.transform.localScale.x, 0, m_usBgTop.transform.localScale.z);
                m_FindFriend.SetActive(false);

                Utility.SetTextWithFont(m_FriendFindInfo, string.Empty, true, true);

                m_CpUIList.m_nItemCnt           = User.FriendInviteList.Count;

                if ( User.FriendInviteList.Count <= 0 ) 
                {
                    Utility.SetTextWithFont( this.m_FriendFindInfo, KW.Get( "STR_FRIEND_31_15" ), true, true );
                }

                m_CpUIList.m_nStartLineIdx      = 0;
                m_CpUIList.Reposition();
                m_CpUIList.UpdateListAll();

                break;

            // The find tab swaps to its own scrollbar, raises the top background to y scale 82 and
            // shows the search box. It sets no empty-list message, so an empty result shows no
            // rows and no text.
            case eUIState.FriendFind:
                UpdateUI_Tab(eUIState.FriendFind);
                m_scrollDefault.gameObject.SetActive(false);
                m_scrollFind.gameObject.SetActive(true);
                m_DraggablePanel.verticalScrollBar = m_scrollFind;

                m_usBgTop.transform.localScale  = new Vector3(m_usBgTop.transform.localScale.x, 82, m_usBgTop.transform.localScale.z);
                m_FindFriend.SetActive(true);

                Utility.SetTextWithFont(m_FriendFindInfo, string.Empty, true, true);

                m_CpUIList.m_nItemCnt           = Friend.m_FindExplorer.Count;
                m_CpUIList.m_nStartLineIdx      = 0;
                m_CpUIList.Reposition();
                m_CpUIList.UpdateListAll();
                break;

            // Any other state, such as CNT: the friend list tab is drawn as selected by sprite and
            // height only, depths and label colours stay as they were, and the list is emptied.
            default:
                m_FindFriend.SetActive(false);

                Utility.SetTextWithFont(m_FriendFindInfo, string.Empty, true, true);

                m_Tab_FriendList.spriteName = "Btn_RN_Tab01_Enable";
                m_Tab_FriendFind.spriteName = "Btn_RN_Tab01_Disable";
                m_Tab_FriendState.spriteName= "Btn_RN_Tab01_Disable";
                m_Tab_FriendWait.spriteName = "Btn_RN_Tab01_Disable";

                m_Tab_FriendList.transform.localScale = new Vector3(m_Tab_FriendList.transform.localScale.x, 59, m_Tab_FriendList.transform.localScale.z);
                m_Tab_FriendFind.transform.localScale = new Vector3(m_Tab_FriendFind.transform.localScale.x, 57, m_Tab_FriendFind.transform.localScale.z);
                m_Tab_FriendState.transform.localScale= new Vector3(m_Tab_FriendState.transform.localScale.x, 57, m_Tab_FriendState.transform.localScale.z);
                m_Tab_FriendWait.transform.localScale = new Vector3(m_Tab_FriendWait.transform.localScale.x, 57, m_Tab_FriendWait.transform.localScale.z);

                m_CpUIList.m_nItemCnt           = 0;
                m_CpUIList.m_nStartLineIdx      = 0;
                m_CpUIList.Reposition();
                m_CpUIList.UpdateListAll();
                break;
        };


        // Every slot, visible or not, is told the current tab after the list refresh.
        for( int i = 0; i < m_aItem.Length; ++i )
        {
            m_aItem[i].UpdateUI(m_UIState);
        }

        // The count label shows the friend list size against the user's limit whichever tab is
        // open; for example, 12 friends with a limit of 50 gives "12 / 50".
        Utility.SetTextWithFont     (m_ulCountValue, User.FriendList.Count.ToString() + " / " + User.data.byFriendMax.ToString(), true, true);

        // Geometry and the alarm badge are updated last, after the list contents.
        UpdateUI_PanelSize((eUIState)nState);
        UpdateUI_Alram();
    }

    public void UpdateUI_Alram()
    {
        // Badge visibility on the friend tab follows NewAlram's flag directly.
        bool             bAlram = NewAlram.Get_TabFriendAlram(); 

        m_goAlram.SetActive     (bAlram);
    }


    /// <summary>
    /// UI정보를 업데이트해준다.
    /// </summary>
    public void UpdateKW()
    {
        Utility.SetTextWithFont     (m_ulCountTitle,    KW.Get( "HT_FRIEND_7_7") );    // 친구수
        Utility.SetTextWithFont     (m_ulBtnList,       KW.Get( "STR_FRIEND_31_16"));
        // The wait button label gets a fixed 28 by 28 scale before its text is set, and
        // CpLabel.ResizeLabel_X is then applied to it with 200.
        m_ulBtnWait.transform.localScale                = new Vector3(28, 28, 1f);
        Utility.SetTextWithFont     (m_ulBtnWait,       KW.Get( "STR_FRIEND_31_17"));
        CpLabel.ResizeLabel_X       (m_ulBtnWait,200);

        Utility.SetTextWithFont     (m_ulBtnState,      KW.Get( "HT_FRIEND_7_4") );
        Utility.SetTextWithFont     (m_ulBtnFind,       KW.Get( "HT_FRIEND_7_8") );

        Utility.SetTextWithFont     (m_ulInputName,     KW.Get( "HT_FRIEND_7_13") );
        Utility.SetTextWithFont     (m_ulSerch,         KW.Get( "STR_FIND_00") );
        Utility.SetTextWithFont     (m_ulRefresh,       KW.Get( "STR_REFRESH_00") );

        // Copied after m_ulInputName is set just above, so the input's placeholder shows the
        // localized prompt; moving this line earlier would copy the old text.
        m_InputFindFriend.defaultText                   = m_ulInputName.text;

        // Each row slot refreshes its own localized labels.
        for( int i = 0; i < m_aItem.Length; ++i )
        {
            m_aItem[i].UpdateKW();
        }
    }

    /// <summary>
    /// Marks one tab as selected: Enable sprite, depth 3 so it draws over its neighbours at depth
    /// 1, height 59 against 57, and an orange label while the others are grey. CNT matches no case
    /// and changes nothing.
    /// </summary>
    public void UpdateUI_Tab( eUIState state)
    {
        switch( state )
        {
            case eUIState.FriendList:
                m_Tab_FriendList.spriteName     = "Btn_RN_Tab01_Enable";
                m_Tab_FriendWait.spriteName     = "Btn_RN_Tab01_Disable";
                m_Tab_FriendState.spriteName    = "Btn_RN_Tab01_Disable";
                m_Tab_FriendFind.spriteName     = "Btn_RN_Tab01_Disable";

                m_Tab_FriendList.depth          =   3;
                m_Tab_FriendWait.depth          =   1;
                m_Tab_FriendState.depth         =   1;
                m_Tab_FriendFind.depth          =   1;

                m_Tab_FriendList.transform.localScale = new Vector3(m_Tab_FriendList.transform.localScale.x, 59, m_Tab_FriendList.transform.localScale.z);
                m_Tab_FriendWait.transform.localScale = new Vector3(m_Tab_FriendWait.transform.localScale.x, 57, m_Tab_FriendWait.transform.localScale.z);
                m_Tab_FriendState.transform.localScale= new Vector3(m_Tab_FriendState.transform.localScale.x, 57, m_Tab_FriendState.transform.localScale.z);
                m_Tab_FriendFind.transform.localScale = new Vector3(m_Tab_FriendFind.transform.localScale.x, 57, m_Tab_FriendFind.transform.localScale.z);

                m_Tab_FriendList_Label.color    = new Color(1.0f, 0.72f, 0);
                m_Tab_FriendWait_Label.color    = new Color(0.45f, 0.48f, 0.52f);
                m_Tab_FriendState_Label.color   = new Color(0.45f, 0.48f, 0.52f);
                m_Tab_FriendFind_Label.color    = new Color(0.45f, 0.48f, 0.52f);
                break;

            case eUIState.FriendAccept:
                m_Tab_FriendList.spriteName     = "Btn_RN_Tab01_Disable";
                m_Tab_FriendWait.spriteName     = "Btn_RN_Tab01_Enable";
                m_Tab_FriendState.spriteName    = "Btn_RN_Tab01_Disable";
                m_Tab_FriendFind.spriteName     = "Btn_RN_Tab01_Disable";

                m_Tab_FriendList.depth          =   1;
                m_Tab_FriendWait.depth          =   3;
                m_Tab_FriendState.depth         =   1;
                m_Tab_FriendFind.depth          =   1;

                m_Tab_FriendList.transform.localScale = new Vector3(m_Tab_FriendList.transform.localScale.x, 57, m_Tab_FriendList.transform.localScale.z);
                m_Tab_FriendWait.transform.localScale = new Vector3(m_Tab_FriendWait.transform.localScale.x, 59, m_Tab_FriendWait.transform.localScale.z);
                m_Tab_FriendState.transform.localScale= new Vector3(m_Tab_FriendState.transform.localScale.x, 57, m_Tab_FriendState.transform.localScale.z);
                m_Tab_FriendFind.transform.localScale = new Vector3(m_Tab_FriendFind.transform.localScale.x, 57, m_Tab_FriendFind.transform.localScale.z);

                m_Tab_FriendList_Label.color    = new Color(0.45f, 0.48f, 0.52f);
                m_Tab_FriendWait_Label.color    = new Color(1.0f, 0.72f, 0);
                m_Tab_FriendState_Label.color   = new Color(0.45f, 0.48f, 0.52f);
                m_Tab_FriendFind_Label.color    = new Color(0.45f, 0.48f, 0.52f);
                break;

            case eUIState.FriendRequest:
                m_Tab_FriendList.spriteName     = "Btn_RN_Tab01_Disable";
                m_Tab_FriendWait.spriteName     = "Btn_RN_Tab01_Disable";
                m_Tab_FriendState.spriteName    = "Btn_RN_Tab01_Enable";
                m_Tab_FriendFind.spriteName     = "Btn_RN_Tab01_Disable";

                m_Tab_FriendList.depth          =   1;
                m_Tab_FriendWait.depth          =   1;
                m_Tab_FriendState.depth         =   3;
                m_Tab_FriendFind.depth          =   1;

                m_Tab_FriendList.transform.localScale = new Vector3(m_Tab_FriendList.transform.localScale.x, 57, m_Tab_FriendList.transform.localScale.z);
                m_Tab_FriendWait.transform.localScale = new Vector3(m_Tab_FriendWait.transform.localScale.x, 57, m_Tab_FriendWait.transform.localScale.z);
                m_Tab_FriendState.transform.localScale= new Vector3(m_Tab_FriendState.transform.localScale.x, 59, m_Tab_FriendState.transform.localScale.z);
                m_Tab_FriendFind.transform.localScale = new Vector3(m_Tab_FriendFind.transform.localScale.x, 57, m_Tab_FriendFind.transform.localScale.z);

                m_Tab_FriendList_Label.color    = new Color(0.45f, 0.48f, 0.52f);
                m_Tab_FriendWait_Label.color    = new Color(0.45f, 0.48f, 0.52f);
                m_Tab_FriendState_Label.color   = new Color(1.0f, 0.72f, 0);
                m_Tab_FriendFind_Label.color    = new Color(0.45f, 0.48f, 0.52f);
                break;

            case eUIState.FriendFind:
                m_Tab_FriendList.spriteName     = "Btn_RN_Tab01_Disable";
                m_Tab_FriendWait.spriteName     = "Btn_RN_Tab01_Disable";
                m_Tab_FriendState.spriteName    = "Btn_RN_Tab01_Disable";
                m_Tab_FriendFind.spriteName     = "Btn_RN_Tab01_Enable";

                m_Tab_FriendList.depth          =   1;
                m_Tab_FriendWait.depth          =   1;
                m_Tab_FriendState.depth         =   1;
                m_Tab_FriendFind.depth          =   3;

                m_Tab_FriendList.transform.localScale = new Vector3(m_Tab_FriendList.transform.localScale.x, 57, m_Tab_FriendList.transform.localScale.z);
                m_Tab_FriendWait.transform.localScale = new Vector3(m_Tab_FriendWait.transform.localScale.x, 57, m_Tab_FriendWait.transform.localScale.z);
                m_Tab_FriendState.transform.localScale= new Vector3(m_Tab_FriendState.transform.localScale.x, 57, m_Tab_FriendState.transform.localScale.z);
                m_Tab_FriendFind.transform.localScale = new Vector3(m_Tab_FriendFind.transform.localScale.x, 59, m_Tab_FriendFind.transform.localScale.z);

                m_Tab_FriendList_Label.color    = new Color(0.45f, 0.48f, 0.52f);
                m_Tab_FriendWait_Label.color    = new Color(0.45f, 0.48f, 0.52f);
                m_Tab_FriendState_Label.color   = new Color(0.45f, 0.48f, 0.52f);
                m_Tab_FriendFind_Label.color    = new Color(1.0f, 0.72f, 0);
                break;
        }
    }


    /// <summary>
    /// Binds data entry nDataIdx of the current tab's list to row slot nListIdx, hiding the slot
    /// when the data index falls outside that list. An out-of-range slot index only logs the data
    /// index and returns.
    /// </summary>
    public void UpdateUI_Slot( int nListIdx, int nDataIdx)
    {
        if ( nListIdx < 0 || nListIdx >= m_aItem.Length )
        {
            CpDebug.Log(nDataIdx);
            return;
        }

        if( m_aItem[nListIdx].m_FrameBG != null )
        {
            // Rows alternate backgrounds by slot index: even slots (0, 2, ...) get Frame_List01_02
            // and odd ones get Frame_List01_03.
            string  sName = nListIdx % 2 == 0 ? "Frame_List01_02" : "Frame_List01_03";
            m_aItem[nListIdx].m_FrameBG.spriteName = sName;
        }

        // Stays null in CNT, where no case matches, so the method stops after setting the
        // background.
        CFriend info = null;

        switch(m_UIState)
        {
            case eUIState.FriendList:
                if (0 > nDataIdx || nDataIdx >= User.FriendList.Count)
                {
                    m_aItem[nListIdx].gameObject.SetActive(false);
                    return;
                }
                m_aItem[nListIdx].gameObject.SetActive(true);

                m_aItem[nListIdx].UpdateUI(m_UIState);

                info = User.FriendList[nDataIdx];
                // Only friend list rows receive coin data, which Update then refreshes each frame.
                m_aItem[nListIdx].SetHCoinInfo(info.data.tHCoin);
                break;
                
            case eUIState.FriendAccept:
                if (0 > nDataIdx || nDataIdx >= User.FriendAcceptList.Count)
                {
                    m_aItem[nListIdx].gameObject.SetActive(false);
                    return;
                }
                m_aItem[nListIdx].gameObject.SetActive(true);
                m_aItem[nListIdx].UpdateUI(m_UIState);
                info = User.FriendAcceptList[nDataIdx];
                break;

            case eUIState.FriendRequest:
                if (0 > nDataIdx || nDataIdx >= User.FriendInviteList.Count)
                {
                    m_aItem[nListIdx].gameObject.SetActive(false);
                    return;
                }
                m_aItem[nListIdx].gameObject.SetActive(true);
                m_aItem[nListIdx].UpdateUI(m_UIState);
                info = User.FriendInviteList[nDataIdx];
                break;

            case eUIState.FriendFind:
                // Empty search results hide the slot before the index check.
                if (0 >= Friend.m_FindExplorer.Count)
                {
                    m_aItem[nListIdx].gameObject.SetActive(false);
                    return;
                }
                
                if (0 > nDataIdx || nDataIdx >= Friend.m_FindExplorer.Count)
                {
                    m_aItem[nListIdx].gameObject.SetActive(false);
                    return;
                }
                m_aItem[nListIdx].gameObject.SetActive(true);
                m_aItem[nListIdx].UpdateUI(m_UIState);

                info = Friend.m_FindExplorer[nDataIdx];
                break;
        }

        if( info == null )
            return;

        // Friend Name
        Utility.SetTextWithFont(m_aItem[nListIdx].m_UserName, info.data.szFriendName, false, true);
        // Friend Level
        Utility.SetTextWithFont(m_aItem[nListIdx].m_Lv, Friend.GetFriendLevel( info.data.byLevel ), true, true);
        // Friend Last Connect
        Utility.SetTextWithFont(m_aItem[nListIdx].m_LastConnect, "[919392]" + KW.Get("HT_FRIEND_7_10"), true, true);
        // Unit Icon
        CUnitData unitData = UnitTbl.GetData( info.data.leaderUnitData.wIdx );
        // If the leader unit's table index has no entry, the icon update is skipped and the slot
        // keeps whatever icon it showed before.
        if( unitData != null )
        {
            // A temporary unit built from the table row and the leader's level is what the icon is
            // drawn from.
            CUnitInfo unit = new CUnitInfo();
            unit.data.byLevel   = info.data.leaderUnitData.byLevel;
            unit.tbl = unitData;
            m_aItem[nListIdx].m_UnitIcon.UpdateUI( unit, true, true, true );
        }

        // Last Login
        DateTime dt = new DateTime(1970, 1, 1).AddSeconds(info.data.tLastLogin);
        // The fixed 9-hour shift is applied to both the login time and the current UTC time, so it
        // cancels out in the subtraction and the elapsed time does not depend on the device's
        // local offset. Example: a player who logged in 90 minutes ago shows "1 hour".
        dt = dt.AddHours(9);
        TimeSpan lastLogin = DateTime.UtcNow.AddHours(9) - dt;

        // Checked from largest to smallest on the elapsed span: more than 30 days shows a fixed
        // text, 1 to 30 whole days shows the day count, then whole hours, then whole minutes. For
        // example, 3 days 5 hours gives Days 3 and the day text with 3, and exactly 30 days still
        // shows 30. Under one minute reaches the last branch, whose condition then always holds,
        // so 30 seconds shows as 1 minute.
        if(lastLogin.Days > 30)
            Utility.SetTextWithFont(m_aItem[nListIdx].m_LastLogIn, KW.Get("STR_FRIEND_31_11") , true, true); //접속 30일 초과
        else if(lastLogin.Days >= 1)
            Utility.SetTextWithFont(m_aItem[nListIdx].m_LastLogIn, string.Format(KW.Get("STR_FRIEND_31_12"), lastLogin.Days), true, true); //접속 1일 ~ 30일 이내
        else if(lastLogin.Hours >= 1)
            Utility.SetTextWithFont(m_aItem[nListIdx].m_LastLogIn, string.Format(KW.Get("STR_FRIEND_31_10"), lastLogin.Hours), true, true); //접속 1시간 ~ 24시간 이내
        else if(lastLogin.Minutes >= 1)
            Utility.SetTextWithFont(m_aItem[nListIdx].m_LastLogIn, string.Format(KW.Get("STR_FRIEND_31_13"), lastLogin.Minutes), true, true); //접속 1분 ~ 60분 이내
        else if(lastLogin.Minutes <= 1)
            Utility.SetTextWithFont(m_aItem[nListIdx].m_LastLogIn, string.Format(KW.Get("STR_FRIEND_31_13"), 1), true, true);  //접속 1분 이내
        
    }






}
