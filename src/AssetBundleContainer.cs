using UnityEngine;

/// <summary>
/// necessary data for each asset bundle
/// </summary>
public class AssetBundleContainer
{
    /// <summary>
    /// bundle name
    /// </summary>
    public string m_strBundleName;

    /// <summary>
    /// asset bundle
    /// </summary>
    public AssetBundle m_AssetBundle;

    /// <summary>
    /// unload
    /// </summary>
    public void Unload()
    {
        // Passing true also destroys objects already loaded from this bundle, not only the bundle
        // data.
        m_AssetBundle.Unload(true);
        CpDebug.Log("UnloadBundle : " + m_AssetBundle.name);
        m_AssetBundle = null;
    }
}
