/*
 * Runs the game's asset-bundle patch flow before play starts. It fetches a version file and
 * compares it with the client. If the patch version is newer, it fetches the bundle list and sorts
 * the bundles into cached and missing, loads or downloads each one, and finally starts
 * Main.InitGame. A single MonoBehaviour, kept across scene loads, chains these steps as coroutines
 * that share m_aBundleInfo and m_aLoad. The static flags m_bPatching and m_bDownload guard against
 * re-entry and pick a check-only pass or a download pass. Network failures open a localized
 * message box whose command is eCmd.PatchStart.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;


public class PatchManager : MonoBehaviour
{
	public static string STR_BUNDLE_CONTROL_FILE_NAME = "bundleControlFile.txt";
	public static string STR_BUNDLE_CONTENTS_FILE_NAME = "bundleContents.txt";
	public static string STR_BUNDLE_VERSION_CHECK = "And/ClientVersion.txt";
	/// <summary>
	/// Built once during static initialization, which runs in textual order, so
	/// STR_BUNDLE_VERSION_CHECK is already set here; assigning that field later does not change
	/// this URL.
	/// </summary>
	public static string STR_BUNDLE_VERSION_CHECK_URL = "http://content.example/gcm_live/" + STR_BUNDLE_VERSION_CHECK;
	public static string STR_PATCH_URL = "http://content.example/gcm_live/And/";
	public static string STR_CONTROL_FILE_FULL_BUILD_URL = "http://content.example/gcm_live/iOS/";
	/// <summary>
	/// Set by the most recent Awake; Instance returns it, so it is null until some PatchManager has
	/// woken.
	/// </summary>
	private static PatchManager m_This;
	/// <summary>
	/// Static, so it blocks re-entry of StartPatch and scDownloadPatch across all instances while
	/// their awaited coroutine runs.
	/// </summary>
	private static bool m_bPatching = false;
	/// <summary>
	/// Filled by int.TryParse from the third '|' field of the version file; a failed parse writes
	/// 0.
	/// </summary>
	private static int m_nVersion = 0;

	/// <summary>
	/// Starts as every entry of the bundle list; after CompareVersionInfo it holds only entries
	/// already in the cache.
	/// </summary>
	private List<AssetBundleInfo> m_aBundleInfo = new List<AssetBundleInfo>();
	/// <summary>
	/// Entries moved out of m_aBundleInfo because their version is not cached.
	/// </summary>
	public List<AssetBundleInfo> m_aLoad = new List<AssetBundleInfo>();

	/// <summary>
	/// When false, CompareVersionInfo neither destroys loaded bundles nor prompts, and LoadCaching
	/// then flips it to true and reruns the list download as a second pass.
	/// </summary>
	public static bool m_bDownload = false;

	public static PatchManager Instance { get { return m_This; } }

	void Awake()
	{
		// A second instance is only logged; it still replaces m_This below.
		if (m_This)
		{
			CpDebug.Log("오류: PatchManager 가 두개 생성되었습니다.");
		}

		m_This = this;
		m_bDownload = true;
		DontDestroyOnLoad(gameObject);
	}

	public void ProcReStartPatch()
	{
		StartCoroutine(StartPatch());
	}

	/// <summary>
	/// Needs an awakened instance, otherwise Instance is null and this throws.
	/// </summary>
	public static void Begin() { Instance.StartCoroutine(Instance.ProcStartPatch()); }

	/// <summary>
	/// Shows the patch UI and sounds, waits two seconds in total, pauses the effect particles, then
	/// starts StartPatch without waiting for it.
	/// </summary>
	public IEnumerator ProcStartPatch()
	{
		UIMgr.Show(eUI.Patch, 10);
		SoundMgr.PlayBGM("05_Xenia");
		yield return new WaitForSeconds(1f);

		SoundMgr.PlayUIEffectSound("EndlessEvent");
		SoundMgr.PlayGameEffectSound("Lire0_Skill_Hit", 1f, 1f, 1.5f);
		SoundMgr.PlayGameEffectSound("Mari0_Skill2_Hit", 2f, 1f, 1.5f);
		CpUI_Patch.Show(true, 1);
		yield return new WaitForSeconds(1f);

			
		// Passing true also collects particle systems on inactive children.
		ParticleSystem[] Particles = CpUI_Patch.m_This.m_goPatchEffect.transform.GetComponentsInChildren<ParticleSystem>(true);
		//pause
		for (int i = 0; i < Particles.Length; ++i)
		{
			if(Particles[i]!= null)
				Particles[i].Pause();
		}

		StartCoroutine(StartPatch());
		yield return null;
	}

	public IEnumerator StartPatch()
	{
		// A second call while a patch is running ends at once and does nothing.
		if (m_bPatching)
			yield break;

		m_bPatching = true;

		CpDebug.Log("[PATCH START]");

		m_aBundleInfo.Clear();
		m_aLoad.Clear();

		// 1024 * 1024 * 1000 * 2 = 2,097,152,000 bytes; the L suffix keeps the arithmetic in long.
		Caching.maximumAvailableDiskSpace = 1024L * 1024 * 1000 * 2; // byte

		// Version Check Call
		yield return StartCoroutine(ClientVersionCheck());

		// Version Check End
		m_bPatching = false;

		CpDebug.Log("[PATCH END]");
	}


	/// <summary>
	/// Runs only the load/download stage on whatever m_aLoad and m_aBundleInfo already hold, under
	/// the same guard as StartPatch.
	/// </summary>
	public IEnumerator scDownloadPatch()
	{
		if (m_bPatching)
		{
			yield break;
		}

		m_bPatching = true;

		CpDebug.Log("[DOWNLOAD START]");

		yield return StartCoroutine(LoadFromCacheOrDownload());

		m_bPatching = false;

		CpDebug.Log("[PATCH END]");
	}

	public IEnumerator ClientVersionCheck()
	{
		// Each line has the form client|…|version. Example: "1.0.3|x|12" with client "1.0.3" and
		// Main.m_nVersion 10 gives 12 > 10, so the bundle list is fetched.
		string strPath = STR_BUNDLE_VERSION_CHECK_URL;
		WWW wc = new WWW(strPath);
		yield return wc;

		if (!wc.error.IsEmpty())
		{
			CpDebug.LogError(strPath + "\n" + wc.error);
			MsgBox.Open(eMsgBoxType.OneButton, KWNetworkCheck(), string.Empty, eCmd.PatchStart, eCmd.CloseMsgBox, KWOK());
		}
		else
		{
			StreamReader reader = new StreamReader(new MemoryStream(wc.bytes));
			string strResult = null;
			string[] strArry;

			while (true)
			{
				// The loop stops at the first line IsEmpty reports, so a blank line ends parsing
				// of everything after it.
				if (!(strResult = reader.ReadLine()).IsEmpty())
				{
					strArry = strResult.Split('|');

					// Lines with fewer than three fields or a non-numeric third field are skipped.
					if (!(strArry.Length > 2) || !int.TryParse(strArry[2], out m_nVersion))
						continue;

					// A client-version mismatch sets the update flag and shows UI state 6, but
					// reading continues with the next line.
					if (strArry[0] != Main.m_strClientVersion)
					{
						Main.m_bUpDate = true;
						CpUI_Patch.Show(true, 6);
						continue;
					}

					if (m_nVersion > Main.m_nVersion)
					{
						// Started without yield, so this coroutine returns before the bundle list
						// arrives.
						StartCoroutine(DownLoadControlFileInfo());
						// The key and value use the client's current Main.m_nVersion, e.g.
						// "Patch10" = 10.
						PlayerPrefs.SetInt("Patch" + Main.m_nVersion, Main.m_nVersion);
					}
					else
						yield return StartCoroutine(Main.InitGame());
				}
				else
					break;
			}
			reader.Dispose();

		}
		wc.Dispose();

		yield return null;
	}

	public IEnumerator DownLoadControlFileInfo()
	{
		string strPath = STR_PATCH_URL + STR_BUNDLE_CONTENTS_FILE_NAME;

		WWW wc = new WWW(strPath);
		CpDebug.Log("[FileInfo URL] :" + strPath);

		yield return wc;

		if (!wc.error.IsEmpty()) // Error Check
		{
			CpDebug.LogError(strPath + "\n" + wc.error);
			MsgBox.Open(eMsgBoxType.OneButton, KWNetworkCheck(), string.Empty, eCmd.PatchStart, eCmd.CloseMsgBox, KWOK());
		}
		else // Error Check Pass
		{
			StreamReader reader = new StreamReader(new MemoryStream(wc.bytes));
			string strResult = null;

			while (true)
			{
				if (!(strResult = reader.ReadLine()).IsEmpty())
				{
					// Tab-separated line: field 0 is the asset name, field 2 the version, field 3
					// the bundle name. Example: "ui\t…\t5\tui_b" gives name "ui", version 5,
					// bundle "ui_b".
					string[] strArry = Regex.Split(strResult, "\t");
					AssetBundleInfo info = new AssetBundleInfo();

					info.m_strAssetBundlePath = STR_PATCH_URL;

					// A non-numeric version skips the line before the entry is added.
					if (int.TryParse(strArry[2], out info.m_nVersion) == false)
						continue;

					info.m_strAssetName = strArry[0];
					info.m_strAssetBundleName = strArry[3];
					m_aBundleInfo.Add(info);

				}
				else
					break;
			}

			reader.Dispose();

			yield return StartCoroutine(CompareVersionInfo());
		}

		wc.Dispose();
	}

	IEnumerator CompareVersionInfo()
	{
		// The cache cannot be queried until Unity reports it ready.
		while (!Caching.ready)
			yield return null;

		CpUI_Patch.Show(true, 2);
		CpDebug.Log("CompareVersionInfo - Start");
		if (m_bDownload)
		{
			// On a download pass, loaded bundles are destroyed first so that freshly downloaded
			// ones can replace them.
			for (int i = 0; i < m_aBundleInfo.Count; ++i)
				ResourceMgr.DestroyAssetBundle(m_aBundleInfo[i].m_strAssetBundleName);
		}
		bool bDownLoadStart = false;

		// The index advances only for a cached entry. RemoveAt shifts the next entry into the same
		// slot. Example: [A cached, B missing, C cached] ends with m_aBundleInfo [A, C] and
		// m_aLoad [B].
		for (int nCacheIndex = 0; nCacheIndex < m_aBundleInfo.Count;)
		{
			// The cache key is STR_PATCH_URL plus the asset name, together with the listed
			// version.
			if (Caching.IsVersionCached(STR_PATCH_URL + m_aBundleInfo[nCacheIndex].m_strAssetName, m_aBundleInfo[nCacheIndex].m_nVersion))
			{
				Caching.MarkAsUsed(STR_PATCH_URL + m_aBundleInfo[nCacheIndex].m_strAssetName, m_aBundleInfo[nCacheIndex].m_nVersion);
				nCacheIndex++;
			}
			else
			{
				bDownLoadStart = true;
				m_aLoad.Add(m_aBundleInfo[nCacheIndex]);
				m_aBundleInfo.RemoveAt(nCacheIndex);
			}

		}

		// Missing bundles on a download pass trigger a confirmation box instead of loading.
		// Otherwise loading continues directly.
		if (bDownLoadStart&&m_bDownload)
			MsgBox.Open(eMsgBoxType.OneButton, KWResourceDown(), string.Empty, eCmd.PatchStart, eCmd.CloseMsgBox, KWOK());
		else
			yield return StartCoroutine(LoadFromCacheOrDownload());

		yield return null;
	}

	IEnumerator LoadFromCacheOrDownload()
	{
		CpUI_Patch.Show(true, 3);


		int i = 0;
		// i advances only once the current entry reports m_bLoadComplete, so an entry is called
		// again until it completes. The i >= Count check stops the loop after the last one
		// finishes.
		while (i < m_aLoad.Count)
		{
			if (m_aLoad[i].m_bLoadComplete)
				++i;

			if (i >= m_aLoad.Count)
				break;

			if (!m_bDownload)
			{
				// Progress shows a 1-based position, e.g. the first of 4 as 1/4. The label depends
				// on the pass.
				CpUI_Patch.SetProgressStep(m_aLoad[i].m_strAssetBundleName, i + 1, m_aLoad.Count, "Checking");
			}
			else
			{
				CpUI_Patch.SetProgressStep(m_aLoad[i].m_strAssetBundleName, i + 1, m_aLoad.Count, "DownLoad");
			}
			yield return StartCoroutine(m_aLoad[i].LoadFromCacheOrDownload(m_bDownload));
		}
		CpUI_Patch.Show(true, 4);
		yield return StartCoroutine(LoadCaching());
	}

	/// <summary>
	/// Loads every already-cached entry with downloading off, using the same retry-until-complete
	/// loop, then hides the gauges.
	/// </summary>
	IEnumerator LoadCaching()
	{
		int i = 0;
		while (i < m_aBundleInfo.Count)
		{
			if (m_aBundleInfo[i].m_bLoadComplete)
				++i;

			if (i >= m_aBundleInfo.Count)
				break;

			CpUI_Patch.SetProgressStep(m_aBundleInfo[i].m_strAssetBundleName, i + 1, m_aBundleInfo.Count, "VersionCheck");
			yield return StartCoroutine(m_aBundleInfo[i].LoadFromCacheOrDownload(false));
		}
		CpUI_Patch.m_This.m_usCurrentAssetBundleGauge.gameObject.SetActive(false);
		CpUI_Patch.m_This.m_usDataGauge.gameObject.SetActive(false);
		// After a check-only pass this switches to download mode, clears both lists and restarts
		// from the bundle list, so the second pass destroys bundles and prompts before
		// downloading.
		if (!m_bDownload)
		{
			m_bDownload = true;
			m_aBundleInfo.Clear();
			m_aLoad.Clear();

			
			CpUI_Patch.Show(true, 1);
			CpUI_Patch.m_This.m_usCurrentAssetBundleGauge.gameObject.SetActive(true);
			CpUI_Patch.m_This.m_usDataGauge.gameObject.SetActive(true);
			CpDebug.Log("[EXE] [DownLoadControlFileInfo] From [LoadCaching()]");
			StartCoroutine(DownLoadControlFileInfo());
			PlayerPrefs.SetInt("Patch" + Main.m_nVersion, Main.m_nVersion);
		}
		else
		{
			// On the download pass the game starts without being awaited.
			StartCoroutine(Main.InitGame());
			CpDebug.Log("LoadCaching - End");
		}

		yield return null;

	}
	/// <summary>
	/// Returns the mobile-data download warning for Main.m_eLanguage; unlisted languages get the
	/// English text.
	/// </summary>
	public static string KWResourceDown()
	{
		string strResult = string.Empty;
		switch (Main.m_eLanguage)
		{
			case eLanguage.KR://데이터 다운로드
				strResult = "데이터 다운로드를 시작합니다.\n데이터 다운로드시 추가 사용료가 부과될수 있습니다.";
				break;												
			case eLanguage.EN://Download the data
				strResult = "Starting mobile data download.\nAn additional charge may be incurred if you download using mobile data.";
				break;												
			case eLanguage.TW://data download
				strResult = "下載數據時依據您的電信資費方案有可能會產生數據傳輸費用。";
				break;												
			case eLanguage.CH://资料下载
				strResult = "开始下载数据\n\n下载数据时会发生附加使用费。";
				break;												
			case eLanguage.JP://データ ダウンロード
				strResult = "データーダウンロードを開始します。\nデーターダウンロードの際は、追加料金が発生することがあります。";
				break;
			case eLanguage.TH://ดาวน์โหลดข้อมูล
				strResult = "กำลังจะเริ่มดาวน์โหลดโดย 3G\nอาจต้องเสียค่าใช้จ่ายเพิ่มเติมเมื่อคุณดาวน์โหลดโดย 3G";
				break;
			case eLanguage.ID://Data Download
				strResult = "Download mit mobilen Daten wird gestartet.\nAnda mungkin akan dikenakan biaya tambahan jika mendownload menggunakan mobile data";
				break;
			case eLanguage.DE://Datenbank herunterladen
				strResult = "Download dengan mobile data akan dimulai\nDurch Nutzung mobiler Daten beim Download können Zusatzkosten entstehen.";
				break;
			case eLanguage.ES://Descarga de datos
				strResult = "La descarga con datos móviles va a comenzar.\nPueden aplicarse cargos adicionales al utilizar datos para la descarga.";
				break;
			case eLanguage.FR://Télécharger la data
				strResult = "Téléchargement via les données mobiles va commencer.\nUn surcoût peut être facturé si vous téléchargez en utilisant les données mobiles.";
				break;
			case eLanguage.IT://Scaricamento dei dati
				strResult = "Inizierà lo scaricamento con i dati mobili.\nLo scaricamento con i dati mobili potrebbe comportare costi aggiuntivi.";
				break;
			case eLanguage.PT://Download de dados
				strResult = "Download via utilização de dados móveis será iniciado.\nPode haver cobrança adicional pelo download via utilização de dados móveis.";
				break;
			case eLanguage.VI://Tải dữ liệu
				strResult = "Tải với dữ liệu thuê bao di động bắt đầu.\nLưu ý bạn có thể phải trả thêm phí khi tải về qua mạng thuê bao di động";
				break;
			default:
				strResult = "Starting mobile data download.\nAn additional charge may be incurred if you download using mobile data.";
				break;
		}
		return strResult;
	}
	/// <summary>
	/// Returns one fixed message whatever the current language is.
	/// </summary>
	public static string KWStoreUpdate()
	{
		return "版本過舊\n請至 Google Play\n更新為最新版本";
	}
	/// <summary>
	/// Returns the network-failure message used by every error box in this class; the default is
	/// English.
	/// </summary>
	public static string KWNetworkCheck()
	{
		string strResult = string.Empty;
		switch(Main.m_eLanguage)
		{
		case eLanguage.KR://"네트워크 환경이 불안정합니다.\n 확인부탁드립니다."
			strResult = "네트워크 환경이 불안정합니다.\n 확인부탁드립니다.";
			break;
		case eLanguage.EN://Please reconnect with a stable network connection.
			strResult = "Please reconnect with a stable network connection.";
			break;
		case eLanguage.TW://請重新連至穩定的網路連線。
			strResult = "請重新連至穩定的網路連線。";
			break;
		case eLanguage.CH://请使用稳定的网络连接再试一次。
			strResult = "请使用稳定的网络连接再试一次。";
			break;
		case eLanguage.JP://円滑なネットワーク環境でリトライしてください。
			strResult = "円滑なネットワーク環境でリトライしてください。";
			break;
		case eLanguage.TH://โปรดเชื่อมต่ออีกครั้งด้วยเครือข่ายที่เสถียร
			strResult = "โปรดเชื่อมต่ออีกครั้งด้วยเครือข่ายที่เสถียร";
			break;
		case eLanguage.ID://Mohon sambungkan kembali dengan koneksi jaringan yang stabil.
			strResult = "Mohon sambungkan kembali dengan koneksi jaringan yang stabil.";
			break;
		case eLanguage.DE://Bitte erneut verbinden mit einem stabilen Netzwerk.
			strResult = "Bitte erneut verbinden mit einem stabilen Netzwerk.";
			break;
		case eLanguage.ES://Vuelve a conectarte a una red estable.
			strResult = "Vuelve a conectarte a una red estable.";
			break;
		case eLanguage.FR://Veuillez vous reconnecter avec une connexion stable.
			strResult = "Veuillez vous reconnecter avec une connexion stable.";
			break;
		case eLanguage.IT://Riconnettiti con una connessione stabile alla rete.
			strResult = "Riconnettiti con una connessione stabile alla rete.";
			break;
		case eLanguage.PT://Restabeleça a conexão com uma rede estável.
			strResult = "Restabeleça a conexão com uma rede estável.";
			break;
		case eLanguage.VI://Hãy kết nối lại với kết nối mạng ổn định.
			strResult = "Hãy kết nối lại với kết nối mạng ổn định.";
			break;
		default:
			strResult = "Please reconnect with a stable network connection.";
			break;
		}
		
		return strResult;
	}

	/// <summary>
	/// Returns the button label passed to those message boxes; many languages and the default share
	/// "OK".
	/// </summary>
	public static string KWOK()
	{
		string strResult = string.Empty;
		switch (Main.m_eLanguage)
		{
			case eLanguage.KR:
				strResult = "확인";
				break;
			case eLanguage.EN:
				strResult = "OK";
				break;
			case eLanguage.TW:
				strResult = "確認";
				break;
			case eLanguage.CH:
				strResult = "确认";
				break;
			case eLanguage.JP:
				strResult = "確認";
				break;
			case eLanguage.TH:
				strResult = "ตกลง";
				break;
			case eLanguage.ID:
				strResult = "OK";
				break;
			case eLanguage.DE:
				strResult = "OK";
				break;
			case eLanguage.ES:
				strResult = "Vale";
				break;
			case eLanguage.FR:
				strResult = "OK";
				break;
			case eLanguage.IT:
				strResult = "OK";
				break;
			case eLanguage.PT:
				strResult = "OK";
				break;
			case eLanguage.VI:
				strResult = "OK";
				break;
			default:
				strResult = "OK";
				break;
		}

		return strResult;
	}
}
