/*
 * Builds and drives the lobby screen, whose one instance is held in the static m_This. Show(true)
 * instantiates the prefab only once. Every Show(true) call then replays the lobby music, reselects
 * the background by kingdom, relabels the menu, refreshes user info and alarm badges, and starts
 * the entry tutorial unless m_bAttendance is set. Show(false) destroys the screen at once or after
 * a panel fade. Show_Expended opens or closes the expanded menu with staggered tweens, and Update
 * consumes the one-shot m_bQuadRuple flag by opening a message box.
 */
using UnityEngine;
using System;

public class CpUI_Lobby : MonoBehaviour 
{
	public UISprite		m_kingdom		= null;

    public GameObject m_raidEffectRoot	= null;
    public GameObject m_raidEffect		= null;

    /// <summary>
    /// Indexes into m_utBG; CNT sizes the array to four layers.
    /// </summary>
    public enum eBG
    {
        FRONT   = 0,
        NEAR    = 1,
        MIDDLE  = 2,
        FAR		= 3,
        CNT     = 4
    };

	/// <summary>
	/// The static accessors and update methods return null or exit early while this is null.
	/// </summary>
	private static CpUI_Lobby m_This = null;

	public static UnityEngine.Camera UnitCamera
	{
		get
		{
			return (m_This == null)? null : m_This.m_UnitCam;
		}
	}

    [HideInInspector]
    public static Transform tf
    {
        get { return (m_This == null) ? null : (m_This.gameObject.transform); }
    }

	/// <summary>
	/// Captures the menu's local position raised by 100 units, once, when the object starts.
	/// </summary>
	void Start()
	{
		m_vTargetPos	= m_goMenu.transform.localPosition;
		m_vTargetPos.y += 100f;
	}

	/// <summary>
	/// Slots are switched by kingdom value in UpdateUI_BG; only the slot equal to the current
	/// kingdom value stays active.
	/// </summary>
	public GameObject[] m_goEfx = new GameObject[2];
	//
	public GameObject			m_goExpended;
	public GameObject			m_goExGift;
	public GameObject			m_goExMail;
	public GameObject			m_goExMyinfo;
	public GameObject			m_goExQuest;
	public UISprite				m_usExMenuBtn;
	//
	public GameObject			m_goMenu;
	public GameObject			m_goBattle;
	public UISprite				m_usBattleIcon;
	public UILabel				m_ulBattle;
	public UITexture[]			m_utBG = new UITexture[(int)eBG.CNT];
	public UnityEngine.Camera	m_UnitCam;
	public GameObject			m_Alarm_Gift;
	public GameObject			m_Alarm_Note;
	public GameObject			m_Alarm_Quest;
	public GameObject			m_Alarm_Friend;
	public CpUI_TopInfo			m_cpTopInfo;
	public UILabel				m_ulGift;
	public UILabel				m_ulMail;
	public UILabel				m_ulQuest;
	public UILabel				m_ulMenuUnit;
	public UILabel				m_ulMenuParty;
	public UILabel				m_ulMenuShop;
	public UILabel				m_ulMenuFriend;
	public UILabel				m_ulMenuRaid;
	public UILabel				m_ulMenuExplore;

    private Vector3				m_vDestBGPos;
	private Vector3				m_vTargetPos;
	/// <summary>
	/// When true, Show skips the lobby tutorial check.
	/// </summary>
	public static bool			m_bAttendance		= false;
	/// <summary>
	/// One-shot flag: Update clears it and shows a single message box, so setting it again shows
	/// the box again.
	/// </summary>
	public static bool			m_bQuadRuple		= false;
	public static CpUI_Lobby Show( bool bShow, bool bDestroyImmediately = false )
	{
		if( bShow == false )
		{
            if (m_This == null)
                return null;

            // The immediate path skips the fade. Otherwise the panels fade over 0.3 s and the
            // object is destroyed at 0.4 s.
            if ( bDestroyImmediately )
            {
                Destroy( m_This.gameObject );
            }
            else
            {

                UIPanel[] panels = m_This.GetComponentsInChildren<UIPanel>();

                foreach (UIPanel pan in panels)
                {
                    TweenAlpha.Begin(pan.gameObject, 0.3f, 0.0f);
                }

                CpTweenCmd.Destroy(m_This.gameObject, 0.4f, false);
            }

			// Cleared before destruction finishes, so a Show(true) during the fade creates a fresh
			// lobby.
			m_This = null;
			return null;
		}

        // Only creation is guarded; the music, background, text and badge refresh below run on
        // every Show(true), even when the lobby already exists.
        if (m_This == null)
        {
			GameObject obj	= ResourceMgr.Instantiate( "UI" , "Lobby", eLoadType.AssetBundle );
			m_This			= obj.GetComponent<CpUI_Lobby>();
			if( m_This == null )
			{
				CpDebug.Log("CpUI_ItemUpgrade 없음 Prefabs/UI/Lobby");
				return null;
			}
			obj.transform.parent		= UIMgr.UINormal.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale	= Vector3.one;
		}

		SoundMgr.PlayBGM( SoundMgr.BGM_LOBBY, 1.0f, eLoadType.AssetBundle );
		UpdateUI_BG();

		UpdateKW();
		UpdateUI();

        // The tutorial check is skipped while the attendance flag is set.
        if( m_bAttendance == false )    Check_LobbyTutorial();

		return m_This;
	}

    public static void Check_LobbyTutorial()
    {
        // The tutorial starts only when CheckTutorial reports that step as not yet done.
        if(Tutorial.CheckTutorial(eTutorial_0.Enter_Stage_0_0) == false)
        {
            Tutorial.StartTutorial(eTutorial_0.Enter_Stage_0_0);
        }
    }

	public static void Show_Expended()
	{
		if( m_This == null )return;

		// The container's current active state decides the direction: visible collapses the menu,
		// hidden expands it.
		bool show = m_This.m_goExpended.activeSelf;

		if ( show )
		{
			// To collapse, the items snap to full scale and opacity, then shrink to 0.01 and fade
			// out with staggered delays of 0, 0.05, 0.10 and 0.15 s. The last tween ends at 0.30
			// s, and the container is deactivated at 0.65 s.
			Vector3 vStart	= new Vector3( 0.01f, 0.01f, 1 );
			m_This.m_goExMyinfo.transform.localScale	= Vector3.one;
			m_This.m_goExGift.transform.localScale		= Vector3.one;
			m_This.m_goExMail.transform.localScale		= Vector3.one;
			m_This.m_goExQuest.transform.localScale		= Vector3.one;
			CpTweenCmd.Alpha( m_This.m_goExMyinfo	, 0.01f	, 1.0f	, 0.0f	, UITweener.Method.Linear, UITweener.Style.Once, false);
			CpTweenCmd.Alpha( m_This.m_goExGift		, 0.01f	, 1.0f	, 0.0f	, UITweener.Method.Linear, UITweener.Style.Once, false);
			CpTweenCmd.Alpha( m_This.m_goExMail		, 0.01f	, 1.0f	, 0.0f	, UITweener.Method.Linear, UITweener.Style.Once, false);
			CpTweenCmd.Alpha( m_This.m_goExQuest	, 0.01f	, 1.0f	, 0.0f	, UITweener.Method.Linear, UITweener.Style.Once, false);
			CpTweenCmd.Scale( m_This.m_goExMyinfo	, 0.15f	, vStart, 0.00f	, UITweener.Method.EaseOut	, UITweener.Style.Once, false);
			CpTweenCmd.Scale( m_This.m_goExGift		, 0.15f	, vStart, 0.05f	, UITweener.Method.EaseOut	, UITweener.Style.Once, false);
			CpTweenCmd.Scale( m_This.m_goExMail		, 0.15f	, vStart, 0.10f	, UITweener.Method.EaseOut	, UITweener.Style.Once, false);
			CpTweenCmd.Scale( m_This.m_goExQuest	, 0.15f	, vStart, 0.15f	, UITweener.Method.EaseOut	, UITweener.Style.Once, false);
			CpTweenCmd.Alpha( m_This.m_goExMyinfo	, 0.15f	, 0f	, 0.00f	, UITweener.Method.EaseOut	, UITweener.Style.Once, false);
			CpTweenCmd.Alpha( m_This.m_goExGift		, 0.15f	, 0f	, 0.05f	, UITweener.Method.EaseOut	, UITweener.Style.Once, false);
			CpTweenCmd.Alpha( m_This.m_goExMail		, 0.15f	, 0f	, 0.10f	, UITweener.Method.EaseOut	, UITweener.Style.Once, false);
			CpTweenCmd.Alpha( m_This.m_goExQuest	, 0.15f	, 0f	, 0.15f	, UITweener.Method.EaseOut	, UITweener.Style.Once, false);
			CpTweenCmd.Active( m_This.gameObject, m_This.m_goExpended, false, 0.65f, false );
			// The button sprite flips between the two states so it shows the action the next press
			// will take.
			m_This.m_usExMenuBtn.spriteName = "Btn_Menu_On";
		}
		else
		{
			// To expand, the items start tiny and transparent and the container is activated at
			// once. They then grow and fade in with delays of 0.05 to 0.20 s, and the last one
			// finishes at 0.35 s.
			Vector3 vStart	= new Vector3( 0.01f, 0.01f, 1 );
			m_This.m_goExMyinfo.transform.localScale	= vStart;
			m_This.m_goExGift.transform.localScale		= vStart;
			m_This.m_goExMail.transform.localScale		= vStart;
			m_This.m_goExQuest.transform.localScale		= vStart;
			CpTweenCmd.Alpha( m_This.m_goExMyinfo	, 0.01f	, 0f		, 0.00f, UITweener.Method.Linear, UITweener.Style.Once, false);
			CpTweenCmd.Alpha( m_This.m_goExGift		, 0.01f	, 0f		, 0.00f, UITweener.Method.Linear, UITweener.Style.Once, false);
			CpTweenCmd.Alpha( m_This.m_goExMail		, 0.01f	, 0f		, 0.00f, UITweener.Method.Linear, UITweener.Style.Once, false);
			CpTweenCmd.Alpha( m_This.m_goExQuest	, 0.01f	, 0f		, 0.00f, UITweener.Method.Linear, UITweener.Style.Once, false);
			CpTweenCmd.Scale( m_This.m_goExMyinfo	, 0.15f	, Vector3.one, 0.05f, UITweener.Method.EaseIn, UITweener.Style.Once, false);
			CpTweenCmd.Scale( m_This.m_goExGift		, 0.15f	, Vector3.one, 0.10f, UITweener.Method.EaseIn, UITweener.Style.Once, false);
			CpTweenCmd.Scale( m_This.m_goExMail		, 0.15f	, Vector3.one, 0.15f, UITweener.Method.EaseIn, UITweener.Style.Once, false);
			CpTweenCmd.Scale( m_This.m_goExQuest	, 0.15f	, Vector3.one, 0.20f, UITweener.Method.EaseIn, UITweener.Style.Once, false);
			CpTweenCmd.Alpha( m_This.m_goExMyinfo	, 0.15f	, 1f		, 0.05f, UITweener.Method.EaseIn, UITweener.Style.Once, false);
			CpTweenCmd.Alpha( m_This.m_goExGift		, 0.15f	, 1f		, 0.10f, UITweener.Method.EaseIn, UITweener.Style.Once, false);
			CpTweenCmd.Alpha( m_This.m_goExMail		, 0.15f	, 1f		, 0.15f, UITweener.Method.EaseIn, UITweener.Style.Once, false);
			CpTweenCmd.Alpha( m_This.m_goExQuest	, 0.15f	, 1f		, 0.20f, UITweener.Method.EaseIn, UITweener.Style.Once, false);
			m_This.m_goExpended.SetActive( true );
			m_This.m_usExMenuBtn.spriteName = "Btn_Menu_Off";
		}
	}

    /// <summary>
    /// Refreshes the tray user info, then the kingdom and alarm parts of the lobby.
    /// </summary>
    public static void UpdateUI()
	{
		CpUI_TrayUserInfo.UpdateUI_UserInfo();
		UpdateUI_KIngdom();
		UpdateUI_Alram();
	}

	/// <summary>
	/// Reapplies the localized text to every menu label from fixed keys; Show calls it each time.
	/// </summary>
	public static void UpdateKW()
	{
		if( m_This == null )return;

		Utility.SetTextWithFont( m_This.m_ulGift		, KW.Get("STR_MENU_PRESENT")			);
		Utility.SetTextWithFont( m_This.m_ulMail		, KW.Get("HT_FRIEND_7_2")				);
		Utility.SetTextWithFont( m_This.m_ulQuest		, KW.Get("STR_MENU_36_2")				);
		Utility.SetTextWithFont( m_This.m_ulMenuExplore	, KW.Get("STR_MENU_EXPLORE")			);
		Utility.SetTextWithFont( m_This.m_ulMenuUnit	, KW.Get("STR_MENU_UNIT")				);
		Utility.SetTextWithFont( m_This.m_ulMenuParty	, KW.Get("STR_MENU_PARTYORGANIZE")		);
		Utility.SetTextWithFont( m_This.m_ulMenuShop	, KW.Get("STR_MENU_STORE")				);
		Utility.SetTextWithFont( m_This.m_ulMenuFriend	, KW.Get("STR_MENU_FRIEND")				);
		Utility.SetTextWithFont( m_This.m_ulMenuRaid	, KW.Get("STR_MENU_BATTLE")				);
	}

	public static void UpdateUI_BG()
	{
		if( m_This == null )return;

		// A negative kingdom means none is chosen yet; the integer Random.Range then picks from
		// Carnavan up to but not including CNT.
		int	nCur	= User.data.byKingdom;

		if( nCur < 0 )
		{
			nCur = UnityEngine.Random.Range( (int)eKingdom.Carnavan, (int)eKingdom.CNT );
		}

        // Only Carnavan and Serdin replace the far and near textures and tint the middle layer.
        // Any other value leaves the prefab's textures and color in place.
        switch ( nCur )
        {
			case (int)eKingdom.Carnavan: 
			{
				m_This.m_utBG[(int)eBG.FAR].mainTexture		
											= (Texture)Resources.Load("UITexture/UI/Lobby_2");
				m_This.m_utBG[(int)eBG.NEAR].mainTexture	
											= (Texture)Resources.Load("UITexture/UI/Lobby_1");
				m_This.m_utBG[(int)eBG.MIDDLE].color		= new Color( 1f, 1f, 1f, 0.5f );
			}break;

			case (int)eKingdom.Serdin: 
			{
				m_This.m_utBG[(int)eBG.FAR].mainTexture		
											= (Texture)Resources.Load("UITexture/UI/Lobby_4");
				m_This.m_utBG[(int)eBG.NEAR].mainTexture	
											= (Texture)Resources.Load("UITexture/UI/Lobby_3");
				m_This.m_utBG[(int)eBG.MIDDLE].color		= new Color( 0.976f, 0.840f, 0.652f, 0.536f );
			}break;
        }

		// If nCur is 1, slot 1 turns on and slot 0 turns off; a value outside 0 and 1 turns both
		// off.
		for( int i = 0; i < 2; ++i )
        {
            if ( i == nCur )
            { m_This.m_goEfx[i].SetActive( true );}
            else
            { m_This.m_goEfx[i].SetActive( false ); }
         }

    }

	public static void UpdateUI_KIngdom()
	{
		if( m_This == null )return;
	}
	public static void UpdateUI_Alram()
	{
		if( m_This == null ) return;

		// Only the quest and friend badges are refreshed from their static flags here; gift and
		// note badges change only through direct SetAlarm calls.
		SetAlarm( eMenuType.Quest, Quest.m_bAlarm );
		SetAlarm( eMenuType.Friend, Friend.m_bAlarm );
	}

	/// <summary>
	/// Turns one menu badge on or off. A missing badge object is skipped, and menu types without a
	/// case do nothing.
	/// </summary>
	public static void SetAlarm( eMenuType type, bool bActive )
	{
		if( m_This == null ) return;

		switch( type )
		{
		case eMenuType.Gift:
			{
				if( m_This != null && m_This.m_Alarm_Gift != null )
				m_This.m_Alarm_Gift.SetActive( bActive );
			}break;

		case eMenuType.Note:
			{
				if( m_This != null && m_This.m_Alarm_Note != null )
				m_This.m_Alarm_Note.SetActive( bActive );
			}break;

		case eMenuType.Quest:
			{
				if( m_This != null && m_This.m_Alarm_Quest != null )
				m_This.m_Alarm_Quest.SetActive( bActive );
			}break;

		case eMenuType.Friend:
			{
				if( m_This != null && m_This.m_Alarm_Friend != null )
				m_This.m_Alarm_Friend.SetActive( bActive );
			}break;
		}
	}

    // Update
	void Update () 
	{
		// Checked every frame. The flag is cleared before the box opens, so each setting produces
		// one box.
		if( m_bQuadRuple == true )
		{
			m_bQuadRuple = false;
			MsgBox.Open( eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_66"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox );			
			return;
		}
	}
}
