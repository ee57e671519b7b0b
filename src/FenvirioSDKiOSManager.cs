/// <summary>
/// Fenvirio SDK iOS manager.
/// This class holds the iOS settings of the FenvirioSDK, set directly in the Unity Inspector:
/// game, login, App Store, cafe and Metaps configurations.
/// </summary>
using UnityEngine;

/// <summary>
/// Holds iOS settings filled in from the Inspector; nothing here checks or reads them.
/// </summary>
public class FenvirioSDKiOSManager : MonoBehaviour {
	
	public string GAME_ID;
	public FenvirioCommon.GameLanguage fenvirioLanguage;
	/// <summary>
	/// Defaults to portrait unless changed in the Inspector.
	/// </summary>
	public FenvirioCommon.GameOrientation fenvirioOrientation = FenvirioCommon.GameOrientation.portrait;
	public FenvirioCommon.GamePlatformId fenvirioPlatformId;
	public bool IS_DEBUG;
	public bool IS_LIVE;
	
	// Singleton - Management
	public static FenvirioSDKiOSManager instance = null;
	
	/// <summary>
	/// facebook - Inspector.
	/// </summary>
	public string FaceBookAppID;
	public string FaceBookDisplayName;
	
	/// <summary>
	/// google - Inspector.
	/// </summary>
	public string GoogleClientID;
	public string GoogleBundleIdenifier;
	
	/// <summary>
	/// Apple Store - Inspector.
	/// </summary>	
	public string AppStoreAppleID;
	public bool AppStoreIsTestPay;
	public bool AppStoreIsSaveEnabled;
	public string AppStoreProducts;
	
	/// <summary>
	/// Cafe - Inspector.
	/// </summary>	
	public string cafeId;
	public string clientId;
	public string clientSecret;
	public string cafeUrlScheme;


	/// <summary>
	/// Metaps - Inspector.
	/// </summary>
	public string metapsId;
	public bool isUseMetaps;

	/// <summary>
	/// Unlike the Android manager, this sets no instance and adds no listener, so instance stays
	/// null and duplicates are not removed.
	/// </summary>
	void Awake() {
	}
}
