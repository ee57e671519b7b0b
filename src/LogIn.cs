/*
 * Runs the login screen as one shared instance, m_This, which the static Show creates from a
 * prefab under the UI clipping root and destroys again on hide. While it exists, its input fields
 * are prefilled with the stored ID and password, and the eUISubState passed in picks which of
 * three panels is active. SendLogIn and ProcRegistAccount read those inputs through m_This and
 * send requests on the LOGIN line, so Show(true) must have succeeded before either is called.
 * ProcLogOut drops the game, chat and battle lines, resets user state, returns to the lobby scene
 * with this UI and reconnects the LOGIN line.
 */
using UnityEngine;
using System.Collections;
using NETWORK;
using NETWORK.Protocol;

public class LogIn : MonoBehaviour
{
	/// <summary>
	/// Show activates a panel only for the first four values; passing CNT, the default, matches no
	/// case, so panel visibility stays as it was.
	/// </summary>
	public enum eUISubState
	{
		LogIn = 0,
		CreateAccount,
		LogInFenvirio,
		CreateAccountFenvirio,
		
		CNT,
	};

	public static bool m_bRegistID = false;
	/// <summary>
	/// Last sub-state passed to Show, including CNT when none was given.
	/// </summary>
	public static eUISubState m_eState = eUISubState.LogIn;

	/// <summary>
	/// Set when Show creates the prefab and cleared whenever Show hides it; every static method
	/// except GameVersionCheck and ProcLogOut dereferences it without a null check.
	/// </summary>
	public static LogIn m_This = null;

	public GameObject m_goLogIn = null;
	public UIInput m_LogInID = null;
	public UIInput m_LogInPW = null;

	public GameObject m_goCreateAccount = null;
	public UIInput m_AccountID = null;
	public UIInput m_AccountPW = null;
	public UIInput m_AccountPW_DoubleCheck = null;
	public UIInput m_FriendID = null;

	public GameObject m_goCreateAccount_Fenvirio = null;
	public UIInput m_AccountID_Fenvirio = null;

	public UILabel m_KWBtnLogIn = null;
	public UILabel m_KWBtnNewAccount = null;
	public UILabel m_KWBtnNewAccountOK = null;
	public UILabel m_KWBtnNewAccountCancle = null;
	public UILabel m_KWBtnNewAccountFenvirioOK = null;
	public UILabel m_KWNewAccountFenvirioTitle = null;
	public UILabel m_KWNewAccountFenvirioNickName = null;
	public UILabel m_KWNewAccountFenvirioDesc = null;

	public UILabel m_ulChannelBtn = null;

	public static void PatchStart()
	{
	}


	/// <summary>
	/// Fills the labels with localized text looked up by key, the channel button using the key
	/// returned by Channel.GetServerString, then writes an empty string to the UILabel on each
	/// login input's own GameObject.
	/// </summary>
	public void UpdateUI_KW()
	{
		Utility.SetTextWithFont( m_KWBtnNewAccountFenvirioOK, KW.Get("STR_OK"), true, true );
		Utility.SetTextWithFont( m_KWNewAccountFenvirioTitle, KW.Get("STR_MSG_NICKNAME_00"), true, true );
		Utility.SetTextWithFont( m_KWNewAccountFenvirioNickName, KW.Get("STR_NICKNAME_00"), true, true );
		Utility.SetTextWithFont( m_KWNewAccountFenvirioDesc, KW.Get("STR_MSG_NICKNAME_01"), true, true );

		Utility.SetTextWithFont( m_ulChannelBtn, KW.Get( Channel.GetServerString() ), true, true );

		Utility.SetTextWithFont( m_KWBtnLogIn, KW.Get("STR_OK") , true, true );

		Utility.SetTextWithFont( m_LogInID.GetComponent<UILabel>() , "" , true, true );
		Utility.SetTextWithFont( m_LogInPW.GetComponent<UILabel>() , "" , true, true );
	}
	

	/// <summary>
	/// With bShow true, builds the instance only if none exists, then reactivates it, refreshes its
	/// text and applies subState; with bShow false, both branches destroy the object and null
	/// m_This.
	/// </summary>
	public static void Show( bool bShow, eUISubState subState = eUISubState.CNT, bool bDestroyImmediately = false )
	{	
		if( bShow == true )
		{		
			if( m_This == null )
			{
				GameObject prefab = Resources.Load("Prefabs/LogIn/LogIn") as GameObject;

				// A missing prefab logs and returns with m_This still null, so a later SendLogIn
				// would throw.
				if( prefab == null )
				{
					CpDebug.Log("리소스 없음 " + "Prefabs/LogIn/LogIn" );

					return;
				}

				GameObject go = Object.Instantiate( prefab ) as GameObject;
				// Parented under the clipping root at local z -10 and unit scale before the size
				// adjustment.
				go.transform.parent = UIMgr.UIClipping.transform;
				go.transform.localPosition = new Vector3( 0, 0, -10 );
				go.transform.localScale = new Vector3( 1, 1, 1 );

				m_This = go.GetComponent<LogIn>();

				UIMgr.AdjustUISize( go );

				// Both loads run before User.ID and User.Password are copied into the inputs
				// below.
				DB.Load_ID();
				DB.Load_PW();

				m_This.m_LogInID.text = User.ID;
				m_This.m_LogInPW.text = User.Password;

				// The font is picked by using the current language enum value as an index into the
				// font array.
				m_This.m_LogInID.label.font = GC_Font.m_aFont[(int)Main.m_eLanguage];
				m_This.m_AccountID.label.font = GC_Font.m_aFont[(int)Main.m_eLanguage];
				m_This.m_AccountID_Fenvirio.label.font = GC_Font.m_aFont[(int)Main.m_eLanguage];
				m_This.m_FriendID.label.font = GC_Font.m_aFont[(int)Main.m_eLanguage];
			}

			if( m_This.gameObject.activeSelf == false )
			{
				m_This.gameObject.SetActive( true );
			}
			m_This.UpdateUI_KW();

			m_eState = subState;

			switch( m_eState )
			{
			case eUISubState.LogIn :
				m_This.m_goLogIn.gameObject.SetActive( true );
				m_This.m_goCreateAccount.gameObject.SetActive( false );
				m_This.m_goCreateAccount_Fenvirio.gameObject.SetActive( false );
			break;

			case eUISubState.CreateAccount :
				m_This.m_goLogIn.gameObject.SetActive( false );
				m_This.m_goCreateAccount.gameObject.SetActive( true );
				m_This.m_goCreateAccount_Fenvirio.gameObject.SetActive( false );
			break;

			case eUISubState.LogInFenvirio :
				m_This.m_goLogIn.gameObject.SetActive( false );
				m_This.m_goCreateAccount.gameObject.SetActive( false );
				m_This.m_goCreateAccount_Fenvirio.gameObject.SetActive( false );
				// This is the only case that touches the child "scale/sprite", and no case turns
				// it back on, so it stays hidden until the instance is destroyed.
				m_This.transform.FindChild( "scale/sprite" ).gameObject.SetActive(false);
			break;

			case eUISubState.CreateAccountFenvirio :
				m_This.m_goLogIn.gameObject.SetActive( false );
				m_This.m_goCreateAccount.gameObject.SetActive( false );
				m_This.m_goCreateAccount_Fenvirio.gameObject.SetActive( true );
			break;
			}
		}
		else
		{
			// Hiding when nothing is shown does nothing.
			if( m_This == null )
			{
				return;
			}

			if( bDestroyImmediately == true )
			{
				Object.Destroy( m_This.gameObject );
				m_This = null;
			}
			else
			{
				// Starts 0.5 second fades to alpha 0 on the root and on every child UIPanel, then
				// destroys the object in the same call.
				TweenAlpha.Begin( m_This.gameObject, 0.5f, 0.0f );
				UIPanel[] aPanels = m_This.gameObject.GetComponentsInChildren<UIPanel>();
				foreach( UIPanel readyState in aPanels )
				{
					TweenAlpha.Begin( readyState.gameObject, 0.5f, 0.0f );
				}

				Object.Destroy( m_This.gameObject );
				m_This = null;
			}
		}
	}

	public static void SendLogIn()
	{
		// User.ID and User.Password take the current input text even if it is empty; nothing here
		// validates it.
		User.ID = m_This.m_LogInID.text;
		User.Password = m_This.m_LogInPW.text;

		User.SessionToken = Publisher.Fenvirio_SessionToken;

		LOGIN_REQ_C_TO_S REQ = new LOGIN_REQ_C_TO_S(true);
		// The recent channel is stored in PlayerPrefs, so it persists across runs, and is then
		// read back into the request.
		PlayerPrefs.SetInt("SERVER_CHANNEL", Channel.m_nRecentChannel);
		REQ.nChannel = PlayerPrefs.GetInt("SERVER_CHANNEL");

		Net.Send( LINE.LOGIN, MSGT.LOGIN , (int)MSGT_LOGIN.ME_REQ_OLD,	REQ );
	}

	public static void ProcLogOut()
	{
		// Teardown order matters: lines are dropped and User.Init runs before Connect reads
		// User.strLogInIp, so the reconnect uses whatever address Init leaves.
		Net.Disconnect( LINE.GAME );
		Net.Disconnect( LINE.CHAT );
		Net.Disconnect( LINE.BATTLE );

		// 유저 data 정보 초기화
		User.Init();

		// 공대관련 클리어.
		Party.m_bNetworkFlag = false;	// 공대 들어가기 네트워크 상태

		MsgBox.Close(false);
		CpUI_QuestMent.Close();
			
		SceneMgr.ChangeScene( eScene.Lobby, eUI.LogIn );

		Net.Connect( LINE.LOGIN, User.strLogInIp, User.strLogInIp, 10000, Net.ConnectCallback );
	}

	public static void ProcRegistAccount()
	{
		REGIST_REQ_C_TO_S REQ = new REGIST_REQ_C_TO_S(true);
		// Checks run in order and the first failure shows a one-button message and returns before
		// Connecting is shown or anything is sent; a password mismatch reuses the same message key
		// as an empty password.
		if (m_This.m_AccountID == null || m_This.m_AccountID.text == "" || m_This.m_AccountID.text == string.Empty)
		{
			// ID 입력하라는 메시지
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("HT_LOGIN_0_1"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1);
			return;
		}

		if (m_This.m_AccountPW == null || m_This.m_AccountPW_DoubleCheck == null || m_This.m_AccountPW.text == "" || m_This.m_AccountPW.text == string.Empty)
		{
			// PW 입력하라는 메시지
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("HT_LOGIN_0_3"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1);
			return;
		}

		if (m_This.m_AccountPW.text != m_This.m_AccountPW_DoubleCheck.text)
		{
			// PW가 맞지 않다는 메시지
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("HT_LOGIN_0_3"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1);
			return;
		}

		// 서버에 접속 중을 표시
		Connecting.Show(true, 10.0f);

		// The account ID is sent as both the ID and the name.
		REQ.szId = m_This.m_AccountID.text;
		REQ.szPassword = m_This.m_AccountPW.text;
		REQ.szName = m_This.m_AccountID.text;
		REQ.szFriendName = m_This.m_FriendID.text;


		// An empty UserType sends 0; otherwise Convert.ToByte must parse it, so a value like "300"
		// or "abc" throws instead of sending.
		if (Publisher.UserType == string.Empty)
		{
			REQ.byUserType = 0;
		}
		else
		{
			REQ.byUserType = System.Convert.ToByte(Publisher.UserType);
		}




		REQ.szPhoneNum = "TEST_Modify";

		// User holds the new credentials as soon as the request is sent, before any reply arrives.
		User.ID = m_This.m_AccountID.text;
		User.Password = m_This.m_AccountPW.text;

		REQ.szRegistrationId = string.Empty;

		PlayerPrefs.SetInt("SERVER_CHANNEL", Channel.m_nRecentChannel);
		REQ.nChannel = PlayerPrefs.GetInt("SERVER_CHANNEL");

		Net.Send(LINE.LOGIN, MSGT.LOGIN, (int)MSGT_LOGIN.REGIST_REQ, REQ);
	}
	
	/// <summary>
	/// Needs no m_This, so it can run before the login screen exists.
	/// </summary>
	public static void GameVersionCheck( int nVersion )
	{
		GAME_VERSION_CHECK_REQ_C_TO_S REQ = new GAME_VERSION_CHECK_REQ_C_TO_S(true);
		REQ.nVersionCode = nVersion;
		Net.Send( LINE.LOGIN , MSGT.LOGIN, (int)MSGT_LOGIN.GAME_VERSION_CHECK_REQ,	REQ );
	}

	public void RestartGoogleLogin()
	{
		// Runs on this instance, but the SendLogIn at the end of the coroutine reads the inputs
		// from m_This.
		StartCoroutine( GoogleLogin() );
	}
	
	public IEnumerator GoogleLogin()
	{
		// 서버에 접속 중을 표시
		Connecting.Show( true, 10.0f );

		// Waits 2 seconds after showing the connecting indicator before sending the login.
		yield return new WaitForSeconds( 2.0f );
		
		SendLogIn();
	}

	//--------------------------------------------------------------------------------------
	// 허용 글자만 입력 받을 수 있도록 체크
	//--------------------------------------------------------------------------------------
	public static bool CheckID( string str )
	{
		// Returns false if str contains any of the listed punctuation marks, otherwise true;
		// letters, digits, spaces and other characters pass. For example "ab_c" fails on "_",
		// while "ab c" and the empty string pass. A null str throws at the first IndexOf.
		bool bChk = true;

		if( str.IndexOf( "!" ) != -1 )
			bChk = false;
		else if( str.IndexOf( "@" ) != -1 )
			bChk = false;
		else if( str.IndexOf( "#" ) != -1 )
			bChk = false;
		else if( str.IndexOf( "$" ) != -1 )
			bChk = false;
		else if( str.IndexOf( "%" ) != -1 )
			bChk = false;
		else if( str.IndexOf( "^" ) != -1 )
			bChk = false;
		else if( str.IndexOf( "&" ) != -1 )
			bChk = false;
		else if( str.IndexOf( "*" ) != -1 )
			bChk = false;
		else if( str.IndexOf( "(" ) != -1 )
			bChk = false;
		else if( str.IndexOf( ")" ) != -1 )
			bChk = false;
		else if( str.IndexOf( "-" ) != -1 )
			bChk = false;
		else if( str.IndexOf( "_" ) != -1 )
			bChk = false;
		else if( str.IndexOf( "=" ) != -1 )
			bChk = false;
		else if( str.IndexOf( "+" ) != -1 )
			bChk = false;
		else if( str.IndexOf( "[" ) != -1 )
			bChk = false;
		else if( str.IndexOf( "]" ) != -1 )
			bChk = false;
		else if( str.IndexOf( "{" ) != -1 )
			bChk = false;
		else if( str.IndexOf( "}" ) != -1 )
			bChk = false;
		else if( str.IndexOf( "|" ) != -1 )
			bChk = false;
		else if( str.IndexOf( ":" ) != -1 )
			bChk = false;
		else if( str.IndexOf( ";" ) != -1 )
			bChk = false;
		else if( str.IndexOf( "'" ) != -1 )
			bChk = false;
		else if( str.IndexOf( "~" ) != -1 )
			bChk = false;
		else if( str.IndexOf( "`" ) != -1 )
			bChk = false;
		else if( str.IndexOf( "<" ) != -1 )
			bChk = false;
		else if( str.IndexOf( ">" ) != -1 )
			bChk = false;
		else if( str.IndexOf( "," ) != -1 )
			bChk = false;
		else if( str.IndexOf( "." ) != -1 )
			bChk = false;
		else if( str.IndexOf( "/" ) != -1 )
			bChk = false;
		else if( str.IndexOf( "?" ) != -1 )
			bChk = false;
		else if( str.IndexOf( @"\" ) != -1 )
			bChk = false;
		else if( str.IndexOf( @"""" ) != -1 )
			bChk = false;
		return bChk;
	}
}
