/*
 * Shows the server channel picker as a single instance with two tabs, recommended and full list.
 * The static m_State chooses the tab, so the choice outlives destroying the window. UpdateUI
 * toggles the tab groups and button looks and shows channel buttons by the channel count in
 * control table row 1. It then refreshes localized texts, including the most recent channel.
 */
using System.Collections.Generic;
using UnityEngine;

public class CpUI_Channel : MonoBehaviour
{
	public enum eState
	{
		Recommend,
		List,

		CNT,
	}

	public static eState		m_State;

	public GameObject			m_goRecommend;
	public GameObject			m_goList;

	public UISprite				m_usRecommendBtn;
	public UISprite				m_usListBtn;

	public UILabel				m_ulRecommendBtn;
	public UILabel				m_ulListBtn;

	public UILabel				m_ulTitle;
	public UILabel				m_ulRecommendTitle;
	public UILabel				m_ulRecentLoginTitle;
	public UILabel				m_ulListTitle;


	public UILabel              m_ulRecentLogin;

	public UISprite[]			m_usList		= new UISprite[3];

	public UILabel[]			m_ulList		= new UILabel[3];

	public GameObject[]			m_GoRecommendBtn= new GameObject[2];

	public UILabel[]			m_ulRecommend	= new UILabel[2];
	public GameObject[]			m_goListBtn		= new GameObject[2];

	// Static
	public static CpUI_Channel 	m_This = null;

	public static CpUI_Channel Show( bool bShow )
	{
		if( bShow == false )
		{
			if( m_This == null )
				return null;

			GameObject.Destroy( m_This.gameObject );
			
			m_This = null;
			
			return null;
		}

		// Loaded from Resources rather than an asset bundle, parented under the clipping UI root
		// and resized by UIMgr.AdjustUISize; this happens only on first show.
		if( m_This == null )
		{
			GameObject prefab = Resources.Load( "Prefabs/LogIn/Channel" ) as GameObject;
			if( prefab == null )
			{
                CpDebug.Log("리소스 없음 Prefabs/LogIn/Channel");
				return null;
			}
			
			GameObject go = GameObject.Instantiate( prefab ) as GameObject;
			m_This = go.GetComponent<CpUI_Channel>();
			if( m_This == null )
			{
                CpDebug.Log("CpUI_Store 없음 Prefabs/UI/Channel");
				return null;
			}
			
			go.transform.parent        = UIMgr.UIClipping.transform;
			go.transform.localPosition = new Vector3( 0.0f, 0.0f, -20.0f );
			go.transform.localScale    = new Vector3( 1.0f, 1.0f, 1.0f );

			UIMgr.AdjustUISize( go );
		}

		m_This.UpdateUI();

		// When the patch screen is up, its touch prompt and its own channel object are hidden
		// while this window is shown.
		if(CpUI_Patch.m_This != null)
		{
			CpUI_Patch.m_This.m_upTouchScreen.gameObject.SetActive(false);
			CpUI_Patch.m_This.m_goChannel.SetActive(false);
		}

		return m_This;
	}

	public void UpdateUI()
	{
		// Only Recommend and List are drawn; CNT skips straight to the text refresh.
		switch( m_State )
		{
		case eState.Recommend:
			m_goRecommend.SetActive( true );
			m_goList.SetActive( false );

			m_usRecommendBtn.spriteName = "ChkBtn_RN_01_Enable";
			m_usListBtn.spriteName      = "ChkBtn_RN_01_Disable";

			// The selected tab's label is orange, the other grey.
			m_ulRecommendBtn.color      = new Color( 1.0f, 0.6627451f, 0.0f );
			m_ulListBtn.color           = new Color( 0.6666667f, 0.6666667f, 0.6666667f );


			CControlData data = ControlTbl.GetData(1);
			// A missing row returns before UpdateUI_KW, so the labels keep their old text.
			if ( data == null )
				return;

			// The recommend button at index 1 depends on the channel count: a count of 2 hides it,
			// and 3 or more shows it.
			if ( data.nChannelCnt >= 3 )
			{
				// 3개 모두 보여주는 버튼
				m_GoRecommendBtn[1].SetActive( true );
			}
			else
			{
				// 2개만 보여주는 버튼
				m_GoRecommendBtn[1].SetActive( false );
			}
			break;

		case eState.List:
			m_goRecommend.SetActive( false );
			m_goList.SetActive( true );

			m_usRecommendBtn.spriteName = "ChkBtn_RN_01_Disable";
			m_usListBtn.spriteName      = "ChkBtn_RN_01_Enable";

			m_ulRecommendBtn.color      = new Color( 0.6666667f, 0.6666667f, 0.6666667f );
			m_ulListBtn.color           = new Color( 1.0f, 0.6627451f, 0.0f );

			CControlData data1 = ControlTbl.GetData(1);
			if ( data1 == null )
				return;

			// The first nChannelCnt list buttons are shown, e.g. a count of 1 shows index 0 only;
			// a count above the array length shows them all.
			for ( int i = 0 ; i < m_goListBtn.Length ; ++i )
			{
				if ( i < data1.nChannelCnt )
					m_goListBtn[i].SetActive( true );
				else
					m_goListBtn[i].SetActive( false );
			}
			break;
		}
		UpdateUI_KW();
	}

	public void UpdateUI_KW()
	{
		Utility.SetTextWithFont( m_ulTitle,				KW.Get("STR_SEVER_01"), true, true );
		Utility.SetTextWithFont( m_ulRecommendTitle,	KW.Get("STR_SEVER_02"), true, true );
        Utility.SetTextWithFont(m_ulRecentLoginTitle, KW.Get("STR_SEVER_04"), true, true);
		Utility.SetTextWithFont( m_ulListTitle,			KW.Get("STR_SEVER_03"), true, true );
				
		Utility.SetTextWithFont( m_ulRecommendBtn,		KW.Get("STR_SEVER_02"), true, true );
		Utility.SetTextWithFont( m_ulListBtn,			KW.Get("STR_SEVER_03"), true, true );

		Utility.SetTextWithFont( m_ulList[0],			KW.Get("STR_SEVER_05"), true, true );
		Utility.SetTextWithFont( m_ulList[1],			KW.Get("STR_SEVER_06"), true, true );
		Utility.SetTextWithFont( m_ulList[2],			KW.Get("STR_SEVER_07"), true, true );

		Utility.SetTextWithFont( m_ulRecommend[0],		KW.Get("STR_SEVER_06"), true, true );
		Utility.SetTextWithFont( m_ulRecommend[1],		KW.Get("STR_SEVER_07"), true, true );

		
		// PlayerPrefs.GetInt returns 0 when the key is unset, so the first channel name is shown
		// by default; values outside 0 to 2 leave the label unchanged.
		switch( PlayerPrefs.GetInt( "SERVER_CHANNEL" ) )
		{
		case 0: Utility.SetTextWithFont( m_ulRecentLogin,	KW.Get("STR_SEVER_05"), true, true ); break;
		case 1: Utility.SetTextWithFont( m_ulRecentLogin,	KW.Get("STR_SEVER_06"), true, true ); break;
		case 2: Utility.SetTextWithFont( m_ulRecentLogin,	KW.Get("STR_SEVER_07"), true, true ); break;
		}
	}
}
