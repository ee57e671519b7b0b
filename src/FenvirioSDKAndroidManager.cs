/// <summary>
/// fenvirio SDK android manager.
/// 
/// This class holds the Android settings of the FenvirioSDK, set directly in the Unity Inspector:
/// game, store, payment and cafe configurations.
/// It keeps a single instance alive across scenes and attaches the SDK event listener.
/// </summary>

using UnityEngine;

/// <summary>
/// Values come from the Inspector; this class only holds them and keeps one copy alive across
/// scenes.
/// </summary>
public class FenvirioSDKAndroidManager : MonoBehaviour {
	
	public string GAME_ID;
	public FenvirioCommon.GameLanguage fenvirioLanguage;
	public FenvirioCommon.GamePlatformId fenvirioPlatformId;
	/// <summary>
	/// Defaults to portrait unless changed in the Inspector.
	/// </summary>
	public FenvirioCommon.GameOrientation fenvirioOrientation = FenvirioCommon.GameOrientation.portrait;
	public bool IS_DEBUG;
	public bool IS_LIVE;
	public int PUBLISH_ID;
	/// <summary>
	/// Google Play is the default market, matching the default pay market below.
	/// </summary>
	public FenvirioCommon.GameMarketId MarketId = FenvirioCommon.GameMarketId.GOOGLE_PLAY;
	
	// Singleton - Management
	public static FenvirioSDKAndroidManager instance = null;
	
	/// <summary>
	/// Google play  inspector.
	/// </summary>
	public FenvirioCommon.PayMarketId payMarketId = FenvirioCommon.PayMarketId.GOOGLE_PLAY;
	public string GooglePlayAppCode;
	public string GooglePlayApiPublicKey;
	public bool GooglePlayIsTestPay;
	public bool GooglePlayIsSaveEnabled;
	public string GooglePlayProducts;
	
	/// <summary>
	/// Tstore inspector.
	/// </summary>
	public string TStoreAppCode;
	public bool TStoreIsTestPay;
	public bool TStoreIsSaveEnabled;
	public string TStoreProducts;
	
	/// <summary>
	/// Nstore inspector.
	/// </summary>	
	public string NStoreAppCode;
	public string NStoreTestIapKey;
	public string NStoreRealIapKey;
	public bool NStoreIsTestPay;
	public bool NStoreIsSaveEnabled;
	public string NStoreProducts;
	
	/// <summary>
	/// Amazon store inspector.
	/// </summary>
	public string AmazonStoreAppCode;
	public bool AmazonStoreIsTestPay;
	public bool AmazonStoreIsSaveEnabled;
	public string AmazonStoreProducts;
	
	/// <summary>
	/// Naver cafe inspector.
	/// </summary>
	public string naverCafeCafeId;
	public string naverCafeClientId;
	public string naverCafeClientSecret;
	
	/// <summary>
	/// In Awake, keep a single instance across scenes and attach the event listener
	/// </summary>
	void Awake()
	{
		// A copy from a reloaded scene finds the kept instance set and removes its own object, so
		// only the first manager ever adds the event listener.
		if(instance!=null)
		{
			Destroy(gameObject);
		}
		else
		{
			// The static is set before DontDestroyOnLoad, so the check above catches every later
			// copy; nothing clears it, so the first instance is kept for the whole run.
			instance = this;
			gameObject.AddComponent<FenvirioSDKEventListener>();
			DontDestroyOnLoad(gameObject);
		}
	}
	
	
}
