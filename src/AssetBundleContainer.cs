using UnityEngine;

public class AssetBundleContainer
{
	//--------------------------------------------------------------------------
	public AssetBundle	m_AssetBundle;
	public string		m_strBundleName;
	
	//--------------------------------------------------------------------------
	public void Unload()
	{
		m_AssetBundle.Unload( true );
	}
}
