using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// 리소스 매니저
/// </summary>
public class ResourceMgr
{
    /// <summary>
    /// This field is never read or written by anything in this class.
    /// </summary>
    private static Dictionary<string, int> hs;
    /// <summary>
    /// Keys are the names passed to AddBundle as given; LoadResource and LoadAsync look them up
    /// lower-cased, so a bundle added with upper-case letters is never found by those two methods.
    /// </summary>
    static Dictionary<string, AssetBundleContainer> m_mapAssetBundle = new Dictionary<string, AssetBundleContainer>();							// 번들 맵
    /// <summary>
    /// Keyed by strPath + strName with no separator, so "Ab"+"c" and "A"+"bc" share one entry. Load
    /// checks this map before any other source, whatever load type is asked for.
    /// </summary>
    static Dictionary<string, UnityEngine.Object> m_mapAsyncRes = new Dictionary<string, UnityEngine.Object>();                                     //비동기로 로드된 리소스 맵.

    /// <summary>
    /// 오브젝트 생성해서 리턴
    /// </summary>
    public static GameObject Instantiate(string strPath, string strName, eLoadType type = eLoadType.AssetBundle)
    {
        // Load logs nothing when a Resources lookup fails, so this log is the only trace for that
        // path.
        UnityEngine.Object obj = Load(strPath, strName, type);
        if (obj == null)
        {
            CpDebug.Log("[RESOURCE LOAD FAIL]: " + strPath + "/" + strName);
            return null;
        }

        // The cast yields null when the loaded asset is not a GameObject, for example an
        // AudioClip.
        var t = Object.Instantiate(obj) as GameObject;

        return t;
    }

    public static string MakePath(string strPath)
    {
        // "Unit", "UI" and "Effect" live under Prefabs/; any other folder is used as given, e.g.
        // "Sound_BGM" becomes "Sound_BGM/".
        switch (strPath)
        {
            case "Unit": return "Prefabs/" + strPath + "/";
            case "UI": return "Prefabs/" + strPath + "/";
            case "Effect": return "Prefabs/" + strPath + "/";

        }
        return strPath + "/";
    }

    /// <summary>
    /// 리소스 로딩하는 함수
    /// </summary>
    public static UnityEngine.Object Load(string strPath, string strName, eLoadType type = eLoadType.AssetBundle)
    {
        UnityEngine.Object obj = null;
        // Only assets finished by LoadAsync are found here; synchronous loads are not cached by
        // this class. An asset destroyed since (its bundle unloaded or replaced) is loaded again.
        if (m_mapAsyncRes.TryGetValue(strPath + strName, out obj) && obj != null)
        {
            return obj;
        }

        switch (type)
        {
            case eLoadType.Resource: return Resources.Load(MakePath(strPath) + strName);
            // The bundle name comes from strPath and the asset name from strName, the reverse of
            // LoadResource's parameter order.
            case eLoadType.AssetBundle: return LoadResource(strName, strPath, typeof(UnityEngine.Object));
        }
        return obj;
    }

    /// <summary>
    /// 번들에서 에셋을 로드하는 함수
    /// @param strAssetName 에셋 이름
    /// @param strBundleName 번들 이름
    /// @param type 에셋 타입
    /// </summary>
    public static UnityEngine.Object LoadResource(string strAssetName, string strBundleName, System.Type type)
    {
        AssetBundleContainer cont = null;
        // The name is lower-cased for this lookup only; AddBundle stores keys unchanged.
        if (m_mapAssetBundle.TryGetValue(strBundleName.ToLower(), out cont) == false)
        {
            CpDebug.Log("Cant Find Resource >> " + strBundleName + " - " + strAssetName);
            return null;
        }

        //번들에서 에셋을 로드한다.
        UnityEngine.Object obj = cont.m_AssetBundle.LoadAsset(strAssetName, type);
        if (obj == null)
        {
            CpDebug.Log("LoadResource Fail : " + strAssetName);
            return null;
        }

        return obj;
    }

    public static IEnumerator LoadAsync(string strPath, string strName, eLoadType type = eLoadType.AssetBundle)
    {
        // Real time is used so the logged duration ignores Time.timeScale.
        float fTime = Time.realtimeSinceStartup;
        UnityEngine.Object obj = null;

        switch (type)
        {
            case eLoadType.Resource:
                {
                    ResourceRequest resReq = Resources.LoadAsync(MakePath(strPath) + strName);

                    yield return resReq;

                    if (resReq.asset == null)
                    {
                        CpDebug.Log("LoadResource Fail : " + strName);
                        yield break;
                    }

                    obj = resReq.asset;
                }
                break;
            case eLoadType.AssetBundle:
                {
                    AssetBundleContainer cont = null;
                    if (m_mapAssetBundle.TryGetValue(strPath.ToLower(), out cont) == false)
                    {
                        CpDebug.Log("Cant Find Resource >> " + strPath + " - " + strName);
                        yield break;
                    }

                    AssetBundleRequest abr = cont.m_AssetBundle.LoadAssetAsync(strName, typeof(UnityEngine.Object));

                    yield return abr;

                    if (abr.asset == null)
                    {
                        CpDebug.Log("LoadResource Fail : " + strName);
                        yield break;
                    }

                    obj = abr.asset;
                }
                break;
        }
        // A second load of the same path and name replaces the first entry. An unknown load type
        // reaches here with a null asset.
        m_mapAsyncRes[strPath + strName] = obj;
        CpDebug.Log("[TIME](LOAD ASYNC): " + strName + ((Time.realtimeSinceStartup - fTime)).ToString());
        yield return null;
    }

    /// <summary>
    /// 파일로부터 번들을 추가하는 함수
    /// @param strBundlePath 번들 경로
    /// </summary>
    public static void AddBundle(string bundleName, AssetBundle assetBundle)
    {
        // 이미 존재하는 번들이라면?
        if (m_mapAssetBundle.ContainsKey(bundleName))
        {
            //이전 것을 삭제한다.
            DestroyAssetBundle(bundleName);
        }

        AssetBundleContainer cont = new AssetBundleContainer();
        cont.m_AssetBundle = assetBundle;
        cont.m_strBundleName = bundleName;

        // Any earlier bundle under this exact key was unloaded above, so this Add cannot hit a
        // duplicate key.
        m_mapAssetBundle.Add(bundleName, cont);
    }

    /// <summary>
    /// 번들 하나 파괴하는 함수
    /// </summary>
    public static void DestroyAssetBundle(string strBundleName)
    {
        AssetBundleContainer cont = null;
        if (m_mapAssetBundle.TryGetValue(strBundleName, out cont))
        {
            // Unload(true) also destroys every asset loaded from the bundle; Load passes over the
            // ones still held in m_mapAsyncRes.
            cont.Unload();
            m_mapAssetBundle.Remove(strBundleName);
        }
    }

    /// <summary>
    /// 모든 번들 제거하는 함수
    /// </summary>
    public static void DestroyAllBundles()
    {
        foreach (KeyValuePair<string, AssetBundleContainer> pair in m_mapAssetBundle)
        {
            pair.Value.Unload();
        }
        // Entries in m_mapAsyncRes left pointing to destroyed assets are passed over by Load.
        m_mapAssetBundle.Clear();
    }
}
