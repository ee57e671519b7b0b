/*
 * Shows queued center-screen notices one at a time in a single shared popup. Open creates the
 * popup on first use and appends each notice to a static queue. UpdateUI shows the queue head, and
 * Show slides it in, fills its content through Update_Info and schedules its exit at once with
 * Close. Update counts frame time until the exit delay passes, then drops the finished notice and
 * either shows the next one or destroys the popup and clears m_This. Show arms the exit
 * immediately, so m_bDestroy stays true while any notice is on screen, and Open only queues new
 * notices during that time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CenterBox : IgnoreTimeScale
{
	// Msg List
	private static List<CCenterInfo> m_MsgList = new List<CCenterInfo>();
	/// <summary>
	/// Notice currently displayed; it is null between removal and the next Show, and while null
	/// both Update and Close do nothing.
	/// </summary>
	private static CCenterInfo m_CurrMsg = null;

	// Handle
	public GameObject m_goInfoPanel = null;
	public GameObject m_goFramePanel = null;
	public GameObject m_goLabel = null;	
	public UILabel m_ulMsg = null;
	public GameObject m_goEtc = null;
	public UISprite m_usEtcInfo = null;
	public GameObject m_goUser = null;
	public UISprite m_usUserFrame = null;
	public UISprite m_usUserProfile = null;
	public UITexture m_utUserProfile = null;

	public GameObject m_goParent = null;

	public enum eCenterType
	{
		Help,
		Appear,
		KingdomWar,

		CNT
	};

	private string m_strTexturePath = "UITexture_Unit/";
	/// <summary>
	/// Exit timer shared by Close and Update: m_fDtTime accumulates frame time, m_fDestroy is the
	/// target delay, and m_bDestroy marks that an exit is pending.
	/// </summary>
	private static float m_fDtTime = 0.0f;
	private static float m_fDestroy = 0.0f;
	private static bool m_bDestroy = false;

	/// <summary>
	/// Single live popup; the display methods return early while it is null.
	/// </summary>
	public static CenterBox m_This = null;

	public static bool bShow
	{
		get { return m_This != null ? true : false; }
	}

	public class CCenterInfo
	{		
		public int nType;
		public string Msg;
		public string SprName;
		public string SprFrame;

		public CCenterInfo()
		{

		}

		public void SetInfo( int type = -1, string msg = "", string name = "", string frame = "" )
		{
			nType = type;
			Msg = msg;
			SprName = name;
			SprFrame = frame;
		}
	}

	/// <summary>
	/// Creates the popup under the normal UI layer at z -250 if none exists, then queues the
	/// notice. The notice is displayed now only when no exit is pending; otherwise Update shows it
	/// after the current notice leaves.
	/// </summary>
	public static void Open( int nType, string strMsg, string strSpriteName = "", string strFrameName = "" )
	{
		if( m_This == null )
		{
			GameObject goUI = ResourceMgr.Instantiate( "UI", "CenterBox_UI", eLoadType.AssetBundle );
			goUI.transform.parent = UIMgr.Instance.UI_Normal.transform;
			goUI.transform.localScale = Vector3.one;
			goUI.transform.localPosition = new Vector3( 0.0f, 0.0f, -250.0f );

			m_This = goUI.GetComponent<CenterBox>();
			UIMgr.AdjustUISize( goUI );
		}

		CCenterInfo data = new CCenterInfo();
		data.SetInfo( nType, strMsg, strSpriteName, strFrameName );
		m_MsgList.Add( data );

		if( !m_bDestroy )
		{
			UpdateUI();
		}
	}

	public static void UpdateUI()
	{
		if( m_This == null )
		{
			return;
		}

		if( m_MsgList.Count <= 0 )
		{
			return;
		}

		Show( m_MsgList[0] );
	}

	private static void Show( CCenterInfo data )
	{
		if( m_This == null )
		{
			return;
		}

		float fWaitSec = 0.0f;
		// Starts the panel 100 units above its rest position and tweens it down to zero over 0.2
		// seconds while fading alpha in.
		m_This.m_goParent.transform.localPosition = new Vector3( 0.0f, 100f,  0.0f );
		CpTweenCmd.Position( m_This.m_goParent, 0.2f, Vector3.zero, fWaitSec, UITweener.Method.EaseIn, UITweener.Style.Once, true );
		CpTweenCmd.SetAlpha( m_This.gameObject, m_This.m_goParent, 0.2f, 1.0f, 0.4f, fWaitSec, UITweener.Method.EaseIn, UITweener.Style.Once, true );

		m_CurrMsg = data;
		Update_Info();

		// With fWaitSec at 2.2, Close starts the slide-out after 2.2 seconds and sets the total
		// removal delay to 2.5 seconds.
		fWaitSec += 2.2f;
		Close( fWaitSec );
	}

	/// <summary>
	/// Arms the exit timer and starts the slide-up and fade-out tweens after fDelay; does nothing
	/// when there is no popup or no current notice.
	/// </summary>
	public static void Close( float fDelay = 0.0f )
	{
		if( m_This == null || m_CurrMsg == null )
		{
			return;
		}

		m_fDestroy = fDelay;
		m_fDtTime = 0.0f;
		m_bDestroy = true;

		CpTweenCmd.Position( m_This.m_goParent, 0.2f, new Vector3( 0.0f, 100.0f,  0.0f ), m_fDestroy, UITweener.Method.EaseOut, UITweener.Style.Once, true );
		CpTweenCmd.Alpha( m_This.m_goParent, 0.2f, 0.0f, m_fDestroy, UITweener.Method.EaseOut, UITweener.Style.Once, true );

		// Destroy를 Alpha사라지는 시간만큼 뒤로 밀어준다.
		m_fDestroy += 0.3f;
	}

	void Update()
	{
		if( m_This == null || m_CurrMsg == null )
		{
			return;
		}

		if( !m_bDestroy )
		{
			return;
		}

		// Example: after Show, m_fDestroy is 2.5, so at 60 frames per second the notice is removed
		// after roughly 150 frames.
		m_fDtTime += Time.deltaTime;

		if( m_fDtTime >= m_fDestroy )
		{
			// The timer is reset before the next notice is shown, because UpdateUI leads to Show,
			// which re-arms it through Close.
			m_bDestroy = false;
			m_fDestroy = 0.0f;
			m_fDtTime = 0.0f;

			// The finished notice is removed by reference, so the next queued notice becomes the
			// head.
			m_MsgList.Remove( m_CurrMsg );
			m_CurrMsg = null;

			// 남은 메시지가 없으면.
			if( m_MsgList.Count <= 0 )
			{
				CpTweenCmd.Destroy( m_This.gameObject, 0.0f, true );
				// Cleared so the next Open builds a fresh popup.
				m_This = null;
			}

			// 남은 메시지가 있으면
			else
			{
				UpdateUI();
			}
		}
	}

	/// <summary>
	/// Writes the current notice's text to the label without changing the layout.
	/// </summary>
	public static void Set_Message()
	{
		if( m_This == null )
		{
			return;
		}

		Utility.SetTextWithFont( m_This.m_ulMsg, m_CurrMsg.Msg );
	}

	public static void Update_Info()
	{
		if( m_This == null || m_CurrMsg == null )
		{
			return;
		}

		// Layout depends on the notice type: Help shows the user profile group, Appear and
		// KingdomWar show the extra-info sprite, and any other value hides both and shows only
		// text.
		switch( (eCenterType)m_CurrMsg.nType )
		{
		case eCenterType.Help:

			// 부가 정보 숨김
			CpTweenCmd.Active( m_This.gameObject, m_This.m_goEtc, false );
			CpTweenCmd.Active( m_This.gameObject, m_This.m_goUser, true );

			CpTweenCmd.Texture( m_This.m_utUserProfile.gameObject, "UITexture_Unit", m_CurrMsg.SprName );
			m_This.m_usUserFrame.spriteName = m_CurrMsg.SprFrame;
			m_This.m_usUserFrame.MakePixelPerfect();

			Utility.SetTextWithFont( m_This.m_ulMsg, m_CurrMsg.Msg );

			// 추가 정보  ( 유저 프로필, Frame 위치 )
			m_This.m_usUserProfile.transform.localPosition = Get_SpritePos_Horizontal( m_This.m_ulMsg, m_This.m_usUserProfile.gameObject );
			m_This.m_usUserFrame.transform.localPosition = Get_SpritePos_Horizontal( m_This.m_ulMsg, m_This.m_usUserFrame.gameObject );
			// The user group is drawn at 35 percent size.
			m_This.m_goUser.transform.localScale = new Vector3( 0.35f, 0.35f, 1f );
			
			break;

		case eCenterType.Appear:
			CpTweenCmd.Active( m_This.gameObject, m_This.m_goEtc, true );
			CpTweenCmd.Active( m_This.gameObject, m_This.m_goUser, false );

			Utility.SetTextWithFont( m_This.m_ulMsg, m_CurrMsg.Msg );

			// Without a sprite name (Open's default), the extra-info sprite is hidden. With a
			// name, the sprite is set, resized to its pixel size and placed left of the text.
			if( m_CurrMsg.SprName == string.Empty )
			{
				m_This.m_usEtcInfo.gameObject.SetActive( false );
			}
			else
			{
				m_This.m_usEtcInfo.spriteName = m_CurrMsg.SprName;
				m_This.m_usEtcInfo.MakePixelPerfect();
				m_This.m_usEtcInfo.transform.localPosition = Get_SpritePos_Horizontal( m_This.m_ulMsg, m_This.m_usEtcInfo.gameObject );
			}

			break;

		case eCenterType.KingdomWar:
			CpTweenCmd.Active( m_This.gameObject, m_This.m_goEtc, true );
			CpTweenCmd.Active( m_This.gameObject, m_This.m_goUser, false );

			// KingdomWar falls back to the Img_Flag_Battle sprite when no name was given.
			if( m_CurrMsg.SprName == string.Empty )
			{				
				m_This.m_usEtcInfo.spriteName = "Img_Flag_Battle";
			}
			else
			{
				m_This.m_usEtcInfo.spriteName = m_CurrMsg.SprName;
			}
			m_This.m_usEtcInfo.MakePixelPerfect();

			// Text is set before positioning because the sprite's x comes from the label's size.
			Utility.SetTextWithFont( m_This.m_ulMsg, m_CurrMsg.Msg );
			m_This.m_usEtcInfo.transform.localPosition = Get_SpritePos_Horizontal( m_This.m_ulMsg, m_This.m_usEtcInfo.gameObject );
			break;

		default:
			CpTweenCmd.Active( m_This.gameObject, m_This.m_goEtc, false );
			CpTweenCmd.Active( m_This.gameObject, m_This.m_goUser, false );

			Utility.SetTextWithFont( m_This.m_ulMsg, m_CurrMsg.Msg );
			break;
		}
	}

	/// <summary>
	/// Places an object to the left of a label by taking the label's position, subtracting 70
	/// percent of the label's scaled width and keeping the object's own y and z. Example: a label
	/// at x 0 with scale x 20 and relativeSize x 10 has a width of 200, so x becomes -140.
	/// </summary>
	public static Vector3 Get_SpritePos_Horizontal( UILabel ulLabel, GameObject goDest )
	{
		Vector3 vPos = ulLabel.transform.localPosition;

		float fWidth = ulLabel.transform.localScale.x * ulLabel.relativeSize.x * 0.7f;
		vPos.x -= fWidth;

		vPos.y = goDest.transform.localPosition.y;
		vPos.z = goDest.transform.localPosition.z;

		return vPos;
	}
}
