/*
 * Shows and hides one shared loading screen, whose live instance is held in the static m_This.
 * Show(true) creates the prefab only once, places it under the normal UI root and stores the
 * loading type. UpdateUI then builds a random image name from that type, plus a localized caption
 * for the tutorial type, and Set_CharTex loads the image. Show(false) fades the root and every
 * child panel, schedules destruction and clears m_This right away.
 */
using UnityEngine;

public class CpUI_Loading : MonoBehaviour
{
	/// <summary>
	/// Texture group name that Set_CharTex passes to CpTweenCmd.Texture for both the background and
	/// the character texture.
	/// </summary>
	private const string STR_PATH = "UITexture_Loading";

	/// <summary>
	/// The live loading screen, or null when none is shown; UpdateUI and Set_CharTex read it
	/// without a parameter.
	/// </summary>
	public static CpUI_Loading m_This = null;
	//
	public UITexture m_texBG = null;
	public UITexture m_texChar = null;
	public UISprite m_usGage = null;
	public GameObject m_goGage;

	// 현재 로딩창의 종류
	public eLoadingType		m_Type;		
	// 현재 로딩중인 멘트
	public UILabel 			m_ulDiscription;

	/// <summary>
	/// Realtime of the last creation; it is unaffected by Time.timeScale, so a paused game does not
	/// stretch the hide delay.
	/// </summary>
	private static float 	m_ShowTime;

	public static CpUI_Loading Show( bool bShow, int type = 0, bool bGage = false )
	{
		if( bShow == false )
		{
			if( m_This == null ) return null;

			// Shown at 10.0 and hidden at 10.2: 10.5 > 10.2, so the delay becomes 0.3 and the fade
			// starts 0.5 s after creation. Hidden at 11.0: the delay stays 0.5.
			float tDelay = 0.5f;
			if( m_ShowTime + 0.5f > Time.realtimeSinceStartup )
				tDelay = m_ShowTime + 0.5f - Time.realtimeSinceStartup;

			TweenAlpha tTweenAlpha = TweenAlpha.Begin( m_This.gameObject, 0.2f, 0.0f );
			tTweenAlpha.delay = tDelay;	

			// Each child UIPanel gets its own tween with the same delay, so the panels fade
			// together with the root.
			UIPanel[] tPanels = m_This.GetComponentsInChildren<UIPanel>();
			for( int i=0; i<tPanels.Length; ++i )
			{
				tTweenAlpha = TweenAlpha.Begin( tPanels[i].gameObject, 0.2f, 0.0f );
				tTweenAlpha.delay = tDelay;
			}
			// Destruction comes 0.1 s after the 0.2 s fade ends.
			CpTweenCmd.Destroy( m_This.gameObject, 0.3f + tDelay, false );
			// Cleared at once, so a Show(true) during the fade builds a new screen instead of
			// returning the dying one.
			m_This = null;

			return null;
		}

		// Later Show(true) calls return the existing screen unchanged and ignore type and bGage.
		if( m_This == null )
		{
			m_ShowTime = Time.realtimeSinceStartup;

			GameObject table = ResourceMgr.Instantiate( "UI" , "Loading" , eLoadType.AssetBundle );
			UIMgr.ApplyShader( table );
			m_This = table.GetComponent< CpUI_Loading >();
			if( m_This == null )
			{
				CpDebug.Log("CpUI_ItemUpgrade 없음 Prefabs/UI/Loading");
				return null;
			}
			table.transform.parent = UIMgr.UINormal.transform;
			table.transform.localPosition = new Vector3( 0,0,-50 );
			table.transform.localScale = Vector3.one;

			if( true == bGage )
			{
				m_This.m_goGage.SetActive( true );
			}

			m_This.m_Type = (eLoadingType)type;
			UpdateUI();
		}

		return m_This;
	}

	private static void UpdateUI()
	{
		if( m_This == null ) return;

		int randValue;
		string strTexName;
		string strMent;
		int index_;

		switch( m_This.m_Type )
		{
		case eLoadingType.Char:
			{
				// The integer Random.Range excludes its upper bound, so this yields 1 to 17.
				randValue = Random.Range(1,18);
				if( randValue > 17 ) randValue = 17;

				strTexName = "Load_Ch"; 
				// Zero padding: 7 becomes "Load_Ch07_EN", 12 becomes "Load_Ch12_KR".
				if( randValue < 10 ) strTexName += "0";
				strTexName += randValue.ToString();

				switch(Main.m_eLanguage)
				{
				case eLanguage.KR:
				{
					strTexName += "_KR";
				}break;


				default:
				{
					strTexName += "_EN";
				}break;
				}			
				m_This.m_ulDiscription.gameObject.SetActive( false );
				Set_CharTex( -1, strTexName );
			}
			break;

		case eLoadingType.Tutorial:
			{
				strTexName	= "Load_TL"; 
				strMent		= "STR_MSG_LOADTL";

				// Index 3 gives the image "Load_TL03" and the caption key "STR_MSG_LOADTL03".
				index_	= Random.Range(0,20);
				if( index_ > 19 ) index_ = 19;

				// 조작법 UI의 이미지 이름 세팅
				if( index_ < 10 )
				{
					strTexName	+= "0";
					strMent		+= "0";
				}
				strTexName	+= index_.ToString();
				strMent		+= index_.ToString();

				// 로딩 중 멘트 세팅
				if( KW.Get(strMent) == "NONE" || KW.Get(strMent) == string.Empty )
				{
					m_This.m_ulDiscription.gameObject.SetActive( false );
				}
				else
				{
					m_This.m_ulDiscription.gameObject.SetActive( true );
					// The font is picked by using the language enum value as an index into the
					// font array.
					m_This.m_ulDiscription.font = GC_Font.m_aFont[ (int)Main.m_eLanguage ];
					Utility.SetTextWithFont(m_This.m_ulDiscription, KW.Get(strMent));
				}

				Set_CharTex( -1, strTexName );
			}
			break;
		}
	}

	private static Rect m_rTexture	= new Rect( 0, 0, 1, 1 );
	/// <summary>
	/// Rolls 0 to 999 and walks cumulative nRate sums. With rates 200, 300, 500, a roll of 450
	/// passes 200 and stops at 500, returning 1. It returns -1 for null data or when the roll is
	/// not below the final sum.
	/// </summary>
	private static int GetRateInfo( CLoadingCharData data )
	{
		if( data == null )return -1;

		int rand		= Random.Range( 0, 1000 );
		int rateSum		= 0;
		for( int i=0; i<data.aInfo.Length; i++ ) 
		{
			rateSum += data.aInfo[i].nRate;

			if ( rand < rateSum )
			{
				return i;
			}
		}
		return -1;
	}	

	private static void Set_CharTex( int nType, string strChar )
	{	
		// Type 0 hides the background and draws the widened character texture; any other value
		// shows the background and loads the image into it.
		if( nType == 0 )
		{
			CpTweenCmd.Active( m_This.gameObject , m_This.m_texBG.gameObject, false, 0f, false );

			if( m_This.m_texChar == null ) return;

			CpTweenCmd.Texture( m_This.m_texChar.gameObject 
									, STR_PATH 
									, strChar 
									, 0.0f
									, false
									, eShader.Alpha ); 

			Rect tRect = m_rTexture;
			// The UV width becomes 1920/1080 ≈ 1.78, and the x scale is set to 1280.
			float ti = 1920f / 1080f;
			tRect.width = ti;


			m_This.m_texChar.uvRect = tRect;

			Vector3 tScale = m_This.m_texChar.transform.localScale;
			tScale.x = 1280;
			m_This.m_texChar.transform.localScale = tScale;
		}
		else
		{	
			CpTweenCmd.Active( m_This.gameObject , m_This.m_texBG.gameObject , true, 0f, false );

			CpTweenCmd.Texture( m_This.m_texBG.gameObject 
									, STR_PATH 
									, strChar 
									, 0.0f
									, false
									, eShader.Alpha ); 
		}
	}
}
