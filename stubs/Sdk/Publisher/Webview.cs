// Stands in for the in-app web view plugin: keeps whether it is shown and the page it shows, and logs each change.
using UnityEngine;

public static class Webview
{
	public static bool m_bShow = false;
	public static string m_strUrl = string.Empty;

	public static void Show(bool bShow, string strUrl)
	{
		m_bShow = bShow;
		m_strUrl = bShow ? strUrl : string.Empty;
		Debug.Log(bShow ? "Webview open: " + strUrl : "Webview closed");
	}
}
