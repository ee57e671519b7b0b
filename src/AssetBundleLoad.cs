using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class CashingLoad : MonoBehaviour
{
	/// <summary>
	/// Static, so every CashingLoad shares these, and LoadCachingLoad must set the URL and version
	/// before a component's Start runs.
	/// </summary>
	public static string BundleURL;
	/// <summary>
	/// LoadCachingLoad does not set this; an empty value makes the coroutine instantiate the
	/// bundle's main asset instead of a named one.
	/// </summary>
	public static string AssetName;
	public static int nVersion;

	public static void LoadCachingLoad(string url, int version)
	{
		BundleURL = url;
		nVersion = version;
	}

	void Start()
	{
		StartCoroutine(DownloadAndCache());
	}

	public static IEnumerator DownloadAndCache()
	{
		// LoadFromCacheOrDownload cannot be used until the cache system reports ready, so the
		// coroutine idles one frame at a time.
		while (!Caching.ready)
			yield return null;

		using(WWW www = WWW.LoadFromCacheOrDownload (BundleURL, nVersion))
		{
			yield return www;
			if (www.error != null) {
				throw new Exception("WWW download had an error:" + www.error);
			}
			AssetBundle bundle = www.assetBundle;
			if (AssetName == string.Empty)
			{
				Instantiate(bundle.mainAsset);
			}
			else
			{
				Instantiate(bundle.LoadAsset(AssetName));
			}
			// Passing false frees the bundle's data but leaves the already loaded and instantiated
			// objects alive.
			bundle.Unload(false);
		}
	}
}

public class NonCashingLoad : MonoBehaviour
{
	public string BundleURL;
	public string AssetName;

	IEnumerator Start()
	{
		using(WWW www = new WWW(BundleURL))
		{
			yield return www;
			if (www.error != null) {
				throw new Exception("WWW download had an error:" + www.error);
			}

			AssetBundle bundle = www.assetBundle;
			if (AssetName == string.Empty)
			{
				Instantiate(bundle.mainAsset);
			}
			else
			{
				Instantiate(bundle.LoadAsset(AssetName));
			}
			bundle.Unload(false);
		}
	}
}

public class AssetBundleInfo
{
	public string m_strAssetBundlePath;
	public int m_nVersion;
	public string m_strAssetName;
	public string m_strAssetBundleName;
	public bool m_bLoadComplete;

	public AssetBundleInfo()
	{
		m_bLoadComplete = false;
	}

	public AssetBundleInfo( string strAssetName , int nVersion )
	{
		m_strAssetName = strAssetName;
		// Drops the last eight characters, e.g. a 20-character asset name gives a 12-character
		// bundle name; a name shorter than eight characters throws.
		m_strAssetBundleName = strAssetName.Substring(0, strAssetName.Length - 8);
		m_nVersion = nVersion;
		m_bLoadComplete = false;
	}


	public IEnumerator LoadFromCacheOrDownload( bool bDownLoad )
	{		 
		while (!Caching.ready)
		{
			yield return null;
		}

		// Also holds the load while any message box is showing, such as the stall warning raised
		// below.
		while (MsgBox.bShow)
		{
			yield return null;
		}

		string url = string.Empty;
        if (PatchManager.m_bDownload == false)
        {
            string strPath = string.Empty;
            url = System.IO.Path.Combine(strPath, m_strAssetName);
            
        }
        else
        {
            url = PatchManager.STR_PATCH_URL + m_strAssetName;
        }

        using (WWW www = WWW.LoadFromCacheOrDownload(url, m_nVersion))
        {
            // 일정 시간을 넘길 경우 에러창을 띄운다.
            float fCountTime = 0.0f;
            float fNetCheck = 0.0f;
            bool bNetworkConnect = true;

            // The loop ends only when the request is done and the last check saw progress; with
            // bDownLoad false only isDone matters. If progress stays unchanged for more than 7
            // seconds of accumulated frame time, a network-check box opens and the loop breaks
            // before the download finishes, which falls into the logging branch below.
            while (bNetworkConnect == false || www.isDone == false)
            {
                if (bDownLoad == true)
                {
                    if (fNetCheck != www.progress ||
                        www.progress >= 1.0f)
                    {
                        bNetworkConnect = true;
                        fNetCheck = www.progress;
                        fCountTime = 0.0f;
                    }
                    else
                    {
                        bNetworkConnect = false;

                        fCountTime += Time.deltaTime;

                        if (fCountTime > 7.0f)
                        {
                            MsgBox.Open(eMsgBoxType.OneButton, PatchManager.KWNetworkCheck(), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, PatchManager.KWOK());
                            break;
                        }
                    }
                }

                CpUI_Patch.SetCurrentAssetBundleProgress(www.progress);
                yield return null;
            }
            
            

            if (www.isDone && www.error == null)
            {
                // Only a finished, error-free download is marked used, registered with ResourceMgr
                // and flagged complete, so callers can poll m_bLoadComplete.
                Caching.MarkAsUsed(url, m_nVersion);
                ResourceMgr.AddBundle(m_strAssetBundleName, www.assetBundle);
                m_bLoadComplete = true;
            }
            else
            {
                CpDebug.Log("[ERROR]" + www.error);
            }
        }
    }
}
