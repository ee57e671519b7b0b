/*
 * Drives the single patch and login screen shown while asset bundles are checked, downloaded and
 * loaded. The first time, Show creates the screen from a Resources prefab, attaches it under the
 * UI clipping root and picks the login logo by language. It then hands the requested state to
 * UpdateUI, which switches which panels are visible for that step. The static progress setters
 * write into gauges and labels through the shared instance in m_This, so Show(true) must have run
 * before they are used. Show(false) destroys the screen and clears m_This. The Language state also
 * builds the list of languages offered, with the current one first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CpUI_Patch : MonoBehaviour
{
	/// <summary>
	/// The steps of the screen. Callers pass them to Show and UpdateUI as plain ints, and UpdateUI
	/// casts them back. CNT has no case of its own, so it falls into UpdateUI's default branch,
	/// which hides every panel.
	/// </summary>
	public enum eUIState
	{
		Begin = 0,
		DownLoadAssetBundleVersionInfo = 1,
		CompareAssetBundleVersion = 2,
		AssetBundleDownLoading = 3,
		LoadCaching = 4,
		PatchComplete = 5,
		LoadData = 6,
		LogIn = 7,
		AccountChange = 8,
		Language = 9,
		CNT = 10
	}

	/// <summary>
	/// The one live instance. Show sets it when it creates the screen, Show(false) sets it back to
	/// null, and IsShow reports whether it is set.
	/// </summary>
	public static CpUI_Patch m_This;

	public UIDraggablePanel m_DragablePanel;

	public GameObject m_goPatchProgress;

	public GameObject m_goIsDownLoad;

	public GameObject m_goDataProgress;

	public GameObject m_goPatchEffect;

	public GameObject m_goPatchOK;

	public GameObject m_goChannel;

	public GameObject m_goLogIn;

	public GameObject m_goGuest;

	public GameObject m_goBlack;

	public UILabel m_ulPercent;

	public UILabel m_ulProgress;

	public UILabel m_ulCurrentAssetBundleName;

	public UILabel m_ulCurrentState;

	public UILabel m_ulInfo;

	public UILabel m_ulDataState;

	public UILabel m_ulLogin;

	public UILabel m_ulGuest;

	public UISprite m_usGauge;

	public UISprite m_usDataGauge;

	public UISprite m_usCurrentAssetBundleGauge;

	public UIPanel m_upTouchScreen;


    /// <summary>
    /// Static, so the open or closed state of the language list outlives the screen instance. Each
    /// call to ShowLanguage flips it.
    /// </summary>
    public static bool m_bLanguage;

    public GameObject m_goLanguage;

    public GameObject m_goLanguageBG;

    public UISprite m_usNowLanguage;

    public UILabel m_ulLanguageSelect;

    public UILabel m_ulNext;

    public GameObject m_goButton;

    public CpUI_Language_Slot[] m_CpUI_Language = new CpUI_Language_Slot[13];

    public UISprite[] m_usLanguageList = new UISprite[13];

    public UILabel m_ulChannel;

    public UILabel m_ulChannelChange;

    /// <summary>
    /// The languages in the order the language list shows them. Entry i goes with sprite
    /// m_usLanguageList[i], and entry 0 is the current language.
    /// </summary>
    public List<eLanguage> m_lanList = new List<eLanguage>();

    /// <summary>
    /// Holds CNT until the first UpdateUI call stores the latest requested state.
    /// </summary>
    public static CpUI_Patch.eUIState m_UIState = eUIState.CNT;

	public static bool IsShow()
	{
		if (m_This == null)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Expects m_This to be set; only the label is checked for null.
	/// </summary>
	public static void ShowProgress(string str)
	{
		if (m_This.m_ulDataState != null)
		{
			Utility.SetTextWithFont(m_This.m_ulDataState, str, true, true);
		}
	}

	public static CpUI_Patch Show(bool bShow, int nState = 0, bool bDestroyImmediately = false)
	{
		if (!bShow)
		{
			if (m_This == null)
			{
				return null;
			}
			// Destroy takes effect later in the frame, but m_This is cleared at once. IsShow
			// therefore returns false straight away, and the next Show(true) builds a new screen.
			UnityEngine.Object.Destroy(m_This.gameObject);
			m_This = null;
			return null;
		}
		// An existing screen is reused, and only UpdateUI runs for the new state.
		if (m_This == null)
		{
			GameObject loadingPrefab = Resources.Load("Prefabs/LogIn/Patch") as GameObject;
			if (loadingPrefab == null)
			{
				CpDebug.Log("리소스 없음 Prefabs/LogIn/Patch");
				// If the prefab cannot be loaded, nothing is created and the caller gets null.
				return null;
			}
			GameObject LoadingObj = (GameObject)UnityEngine.Object.Instantiate(loadingPrefab);
			m_This = LoadingObj.GetComponent<CpUI_Patch>();
			if (m_This == null)
			{
				CpDebug.Log("CpUI_Patch 없음 Prefabs/UI/CpUI_Patch");
				return null;
			}
			LoadingObj.transform.parent = UIMgr.UIClipping.transform;
			LoadingObj.transform.localPosition = new Vector3(0f, 0f, 0f);
			LoadingObj.transform.localScale = new Vector3(1f, 1f, 1f);
			UIMgr.AdjustUISize(LoadingObj);
			// Any language other than the enum's zero value gets the English texts on the sign-in
			// and guest buttons.
			if (Main.m_eLanguage != 0)
			{
				Utility.SetTextWithFont(m_This.m_ulLogin, "Sign in", true, true);
				Utility.SetTextWithFont(m_This.m_ulGuest, "Play As Guest", true, true);
			}
			// Japanese loads its own logo, CH and TW share the TW logo, and every other language
			// uses the default logo.
			if (Main.m_eLanguage == eLanguage.JP || Main.m_eLanguage == eLanguage.CH || Main.m_eLanguage == eLanguage.TW)
			{
				Texture2D loginLogo;
				if (Main.m_eLanguage == eLanguage.JP)
				{
					loginLogo = (Texture2D)Resources.Load("UITexture_Login/Login_Logo_JP");
				}
				else
				{
					loginLogo = (Texture2D)Resources.Load("UITexture_Login/Login_Logo_TW");
				}
				Material loginLogMaterial = (Material)Resources.Load("Prefabs/LogIn/Materials/Login_Logo");
				if (loginLogo != null && loginLogMaterial != null)
				{
					// The texture is set on the loaded material asset itself, so everything drawn
					// with that material shows this logo. If either asset fails to load, the
					// material keeps its previous texture.
					loginLogMaterial.SetTexture("_MainTex", loginLogo);
				}
			}
			else
			{
				Texture2D loginLogo = (Texture2D)Resources.Load("UITexture_Login/Login_Logo");
				Material loginLogMaterial = (Material)Resources.Load("Prefabs/LogIn/Materials/Login_Logo");
				if (loginLogo != null && loginLogMaterial != null)
				{
					loginLogMaterial.SetTexture("_MainTex", loginLogo);
				}
			}
		}
		m_This.UpdateUI(nState);
		return m_This;
	}

	public void UpdateUI(int nState)
	{
        // Stored before the switch, so m_UIState always holds the last requested state, even for
        // values with no case of their own.
        m_UIState = (CpUI_Patch.eUIState)nState;

        switch (m_UIState)
        {
            // Shows the download indicator and the status text, while the touch panel and the
            // bundle progress bar stay hidden.
            case eUIState.Begin:
                m_goPatchProgress.gameObject.SetActive(false);
                m_upTouchScreen.gameObject.SetActive(false);
                m_ulCurrentState.gameObject.SetActive(true);
                Utility.SetTextWithFont(m_ulCurrentState, "패치여부 확인중..", true, true);
                m_goIsDownLoad.gameObject.SetActive(true);
                break;
            case eUIState.DownLoadAssetBundleVersionInfo:
                m_goLanguage.SetActive(false);
                m_goPatchEffect.SetActive(true);
                m_goIsDownLoad.gameObject.SetActive(false);
                m_goPatchProgress.gameObject.SetActive(false);
                Utility.SetTextWithFont(m_ulCurrentState, "버전 확인중..", true, true);
                break;
            case eUIState.CompareAssetBundleVersion:
                Utility.SetTextWithFont(m_ulCurrentState, "버전 비교중..", true, true);
                break;
            case eUIState.AssetBundleDownLoading:
                // This is the only state that turns the bundle progress bar on; most later states
                // hide it again.
                m_goPatchProgress.gameObject.SetActive(true);
                Utility.SetTextWithFont(m_ulCurrentState, "데이터 내려받기 중..", true, true);
                break;
            case eUIState.LoadCaching:
                Utility.SetTextWithFont(m_ulCurrentState, "캐싱 로드중", true, true);
                break;
            case eUIState.PatchComplete:
                m_goLanguage.SetActive(false);
                m_goBlack.SetActive(false);
                m_goGuest.SetActive(false);
                m_goLogIn.SetActive(false);
                m_ulCurrentState.gameObject.SetActive(false);
                m_goPatchProgress.gameObject.SetActive(false);
                // The touch-to-start panel is switched on and made fully transparent before the
                // two alpha tweens start working on it.
                CpTweenCmd.Active(this.gameObject, m_upTouchScreen.gameObject, true, 0.0f, false);
                m_upTouchScreen.alpha = 0.0f;
                CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1f, 1.7f, UITweener.Method.Linear, UITweener.Style.PingPong, false);
                CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1f, 0f, UITweener.Method.Linear, UITweener.Style.PingPong, false);
                m_goChannel.SetActive(true);
                // Refreshes the channel labels now that the channel panel is visible.
                UpdateUI_KW();
                break;
            // Switches from bundle progress to data-load progress, which ShowProgress and
            // SetDataProgressPercent then update.
            case eUIState.LoadData:
                m_ulCurrentState.gameObject.SetActive(false);
                m_upTouchScreen.gameObject.SetActive(false);
                m_goPatchProgress.SetActive(false);
                m_ulDataState.gameObject.SetActive(true);
                m_goDataProgress.SetActive(true);
                break;
            case eUIState.LogIn:
                m_goLanguage.SetActive(false);
                m_ulCurrentState.gameObject.SetActive(false);
                m_goPatchProgress.SetActive(false);
                m_ulDataState.gameObject.SetActive(false);
                m_goDataProgress.SetActive(false);
                break;
            // Hides the progress, login and language panels, but leaves the touch panel and the
            // patch effect as they were.
            case eUIState.AccountChange:
                m_ulCurrentState.gameObject.SetActive(false);
                m_goPatchProgress.SetActive(false);
                m_ulDataState.gameObject.SetActive(false);
                m_goDataProgress.SetActive(false);
                m_goBlack.SetActive(false);
                m_goGuest.SetActive(false);
                m_goLogIn.SetActive(false);
                m_goLanguage.SetActive(false);
                m_goChannel.SetActive(false);
                break;
            case eUIState.Language:
                // If the language panel is still hidden when this state is entered, the language
                // is forced to TW first. The title, the list order and the first slot then all
                // follow TW.
                if (!m_goLanguage.activeSelf)
                {
                    Main.m_eLanguage = eLanguage.TW;
                    CpDebug.Log("--TW");
                }
                m_ulCurrentState.gameObject.SetActive(false);
                m_upTouchScreen.gameObject.SetActive(false);
                m_goPatchProgress.SetActive(false);
                m_goPatchEffect.SetActive(false);
                m_ulDataState.gameObject.SetActive(false);
                m_goDataProgress.SetActive(false);
                m_goBlack.SetActive(false);
                m_goGuest.SetActive(false);
                m_goLogIn.SetActive(false);
                m_goChannel.SetActive(false);
                m_goLanguage.SetActive(true);
                string title = string.Empty;
                string next = string.Empty;

                switch (Main.m_eLanguage)
                {
                    case eLanguage.KR:
                        title = "언어 선택";
                        next = "다음";
                        break;
                    case eLanguage.EN:
                        title = "Language";
                        next = "Next";
                        break;
                    case eLanguage.TW:
                        title = "語言";
                        next = "Next";
                        break;
                    case eLanguage.CH:
                        title = "语言";
                        next = "Next";
                        break;
                    case eLanguage.JP:
                        title = "言語選択";
                        next = "Next";
                        break;
                    case eLanguage.TH:
                        title = "ภาษา";
                        next = "Next";
                        break;
                    case eLanguage.ID:
                        title = "Bahasa";
                        next = "Next";
                        break;
                    case eLanguage.DE:
                        title = "Sprache";
                        next = "Weiter";
                        break;
                    case eLanguage.ES:
                        title = "Idioma";
                        next = "Siguiente";
                        break;
                    case eLanguage.FR:
                        title = "Langage";
                        next = "Suivant";
                        break;
                    case eLanguage.IT:
                        title = "Lingua";
                        next = "Avanti";
                        break;
                    case eLanguage.PT:
                        title = "Idioma";
                        next = "Avançar";
                        break;
                    case eLanguage.VI:
                        title = "Ngôn ngữ";
                        next = "다음";
                        break;
                    default:
                        m_ulLanguageSelect.text = "Language";
                        next = "Next";
                        break;
                }
                Utility.SetTextWithFont(m_ulLanguageSelect, title, true, true);
                Utility.SetTextWithFont(m_ulNext, next, true, true);
                // Rebuilt from scratch each time this state is entered. The current language goes
                // first and fills slot 0 and the current-language sprite.
                m_lanList.Clear();
                m_lanList.Add(Main.m_eLanguage);
                m_usLanguageList[0].spriteName = GetLanguageSpriteName(Main.m_eLanguage);
                m_This.m_usNowLanguage.spriteName = m_usLanguageList[0].spriteName;
                // Chooses one of two orders for the other languages. 0 lists KR, JP, CH, TW, TH,
                // ID and VI before the other six, while 1 starts with EN, FR, DE, IT, ES and PT. A
                // language in neither case keeps 1.
                int nLanguage = 1;
                switch (Main.m_eLanguage)
                {
                    case eLanguage.KR:
                    case eLanguage.TW:
                    case eLanguage.CH:
                    case eLanguage.JP:
                    case eLanguage.TH:
                    case eLanguage.ID:
                    case eLanguage.VI:
                        nLanguage = 0;
                        break;
                    case eLanguage.EN:
                    case eLanguage.DE:
                    case eLanguage.ES:
                    case eLanguage.FR:
                    case eLanguage.IT:
                    case eLanguage.PT:
                        nLanguage = 1;
                        break;
                }
                eLanguage language = eLanguage.EN;
                // Each of the 13 languages appears once in either order, and the current one is
                // skipped. So when the current language is one of them, the list ends with 13
                // entries, one for each sprite. For example, forced TW gives TW, KR, JP, CH, TH,
                // ID, VI, EN, FR, DE, IT, ES, PT.
                for (int i = 0; i < 13; i++)
                {
                    if (nLanguage == 0)
                    {
                        switch (i)
                        {
                            case 0:
                                language = eLanguage.KR;
                                break;
                            case 1:
                                language = eLanguage.JP;
                                break;
                            case 2:
                                language = eLanguage.CH;
                                break;
                            case 3:
                                language = eLanguage.TW;
                                break;
                            case 4:
                                language = eLanguage.TH;
                                break;
                            case 5:
                                language = eLanguage.ID;
                                break;
                            case 6:
                                language = eLanguage.VI;
                                break;
                            case 7:
                                language = eLanguage.EN;
                                break;
                            case 8:
                                language = eLanguage.FR;
                                break;
                            case 9:
                                language = eLanguage.DE;
                                break;
                            case 10:
                                language = eLanguage.IT;
                                break;
                            case 11:
                                language = eLanguage.ES;
                                break;
                            case 12:
                                language = eLanguage.PT;
                                break;
                        }
                    }
                    else
                    {
                        switch (i)
                        {
                            case 0:
                                language = eLanguage.EN;
                                break;
                            case 1:
                                language = eLanguage.FR;
                                break;
                            case 2:
                                language = eLanguage.DE;
                                break;
                            case 3:
                                language = eLanguage.IT;
                                break;
                            case 4:
                                language = eLanguage.ES;
                                break;
                            case 5:
                                language = eLanguage.PT;
                                break;
                            case 6:
                                language = eLanguage.KR;
                                break;
                            case 7:
                                language = eLanguage.JP;
                                break;
                            case 8:
                                language = eLanguage.CH;
                                break;
                            case 9:
                                language = eLanguage.TW;
                                break;
                            case 10:
                                language = eLanguage.TH;
                                break;
                            case 11:
                                language = eLanguage.ID;
                                break;
                            case 12:
                                language = eLanguage.VI;
                                break;
                        }
                    }
                    if (language != Main.m_eLanguage)
                    {
                        m_lanList.Add(language);
                        // The sprite index follows the list count, so skipping the current
                        // language leaves no gap between slots.
                        m_usLanguageList[m_lanList.Count - 1].spriteName = GetLanguageSpriteName(language);
                    }
                }
                break;
            default:
                m_ulCurrentState.gameObject.SetActive(false);
                m_upTouchScreen.gameObject.SetActive(false);
                m_goPatchProgress.SetActive(false);
                m_goPatchEffect.SetActive(false);
                m_ulDataState.gameObject.SetActive(false);
                m_goDataProgress.SetActive(false);
                m_goBlack.SetActive(false);
                m_goGuest.SetActive(false);
                m_goLogIn.SetActive(false);
                m_goLanguage.SetActive(false);
                m_goChannel.SetActive(false);
                break;
        }
        // Every state ends by writing the same fixed info text to m_ulInfo, whichever branch ran.
        m_ulInfo.text = "리소스를 다운로드 시작합니다.\n다운로드는 처음 설치시 1회만 진행하게 됩니다.";
	}

	/// <summary>
	/// Maps a language to its sprite name in the language list; values with no case fall back to
	/// the EN sprite.
	/// </summary>
	public string GetLanguageSpriteName(eLanguage language)
	{
		string str = string.Empty;
		switch (language)
		{
			case eLanguage.KR:
				str = "Img_language_KR";
				break;
			case eLanguage.EN:
				str = "Img_language_EN";
				break;
			case eLanguage.CH:
				str = "Img_language_CH";
				break;
			case eLanguage.TW:
				str = "Img_language_CHb";
				break;
			case eLanguage.JP:
				str = "Img_language_JA";
				break;
			case eLanguage.TH:
				str = "Img_language_TH";
				break;
			case eLanguage.ID:
				str = "Img_language_IN";
				break;
			case eLanguage.DE:
				str = "Img_language_DU";
				break;
			case eLanguage.ES:
				str = "Img_language_ES";
				break;
			case eLanguage.FR:
				str = "Img_language_FR";
				break;
			case eLanguage.IT:
				str = "Img_language_IT";
				break;
			case eLanguage.PT:
				str = "Img_language_PO";
				break;
			case eLanguage.VI:
				str = "Img_language_VT";
				break;
			default:
				str = "Img_language_EN";
				break;
		}
		return str;
	}


	public void UpdateUI_KW()
	{
		// The channel label text comes from looking up the current server's string key in KW.
		Utility.SetTextWithFont(m_ulChannel, KW.Get(Channel.GetServerString()), true, true);
		Utility.SetTextWithFont(m_ulChannelChange, KW.Get("STR_SEVER_00"), true, true);
	}

	/// <summary>
	/// Takes a percentage from 0 to 100, unlike SetProgressPercent; for example, 45 becomes a fill
	/// of 0.45. Returns without doing anything when the screen or the gauge is missing.
	/// </summary>
	public static void SetDataProgressPercent(float fPercent)
	{

		if (m_This == null)
		{
			return;
		}

		if (m_This.m_usDataGauge == null)
		{
			return;
		}
		float fAmount = fPercent * 0.01f;
		m_This.m_usDataGauge.fillAmount = fAmount;


	}

	/// <summary>
	/// Takes a fraction from 0 to 1. For example, 0.372 shows "37%", because f0 drops the decimals,
	/// and fills the gauge to 0.372. Expects m_This to be set.
	/// </summary>
	public static void SetProgressPercent(float fPercent)
	{
		if (m_This.m_ulPercent == null)
		{
			return;
		}
		float fValue = fPercent * 100f;
		Utility.SetTextWithFont(m_This.m_ulPercent, fValue.ToString("f0") + "%", true, true);
		m_This.m_usGauge.fillAmount = fPercent;
	}

	public static void SetProgressStep(string AssetBundleName, int nCurStep, int nMaxStep, string strMsg)
	{
		if (m_This == null)
		{
			return;
		}
		if (m_This.m_ulProgress == null || m_This.m_ulCurrentAssetBundleName == null)
		{
			CpDebug.Log(m_This.m_ulProgress + "/////" + m_This.m_ulCurrentAssetBundleName);
			return;
		}
		// The label font is chosen by using the current language's enum value as an index into the
		// font table.
		m_This.m_ulProgress.font = GC_Font.m_aFont[(int)Main.m_eLanguage];
		// The text is the message followed by the step count, for example "msg(3 / 10)".
		Utility.SetTextWithFont(m_This.m_ulProgress, strMsg + "(" + string.Format("{0} / {1}", nCurStep.ToString(), nMaxStep.ToString()) + ")", true, true);
		Utility.SetTextWithFont(m_This.m_ulCurrentAssetBundleName, AssetBundleName, true, true);

		// The overall gauge follows the step ratio: step 3 of 10 gives 0.3, shown as "30%". If
		// nMaxStep is 0, the float division does not throw; it gives infinity, or NaN when
		// nCurStep is also 0.
		SetProgressPercent(((float)nCurStep) / ((float)nMaxStep));
	}

	/// <summary>
	/// Sets the fill for the current bundle as a fraction from 0 to 1. Expects m_This to be set.
	/// </summary>
	public static void SetCurrentAssetBundleProgress(float fPercent)
	{
		if (m_This.m_usCurrentAssetBundleGauge == null)
		{
			return;
		}
		m_This.m_usCurrentAssetBundleGauge.fillAmount = fPercent;
	}

    /// <summary>
    /// Opening the list hides m_goButton and shows the background and the draggable list; the next
    /// call reverses all three. Does nothing when no screen exists.
    /// </summary>
    public static void ShowLanguage()
    {
        if (m_This == null)
        {
            return;
        }
        if (!m_bLanguage)
        {
            m_bLanguage = true;
            m_This.m_goButton.SetActive(false);
            m_This.m_goLanguageBG.SetActive(true);
            m_This.m_DragablePanel.gameObject.SetActive(true);
        }
        else
        {
            m_bLanguage = false;
            m_This.m_goButton.SetActive(true);
            m_This.m_goLanguageBG.SetActive(false);
            m_This.m_DragablePanel.gameObject.SetActive(false);
        }
    }

    public static void SelectLanguage(int nValue)
    {
        if (m_This == null)
        {
            return;
        }
    }
}
