// Stands in for the in-app web view plugin: keeps whether it is shown and logs the page it opens.
using UnityEngine;

public static class Webview
{
	static bool m_bShow = false;

	public static void Show(bool bShow, string strUrl)
	{
		m_bShow = bShow;
		Debug.Log(bShow ? "Webview open: " + strUrl : "Webview closed");
	}

	public static bool IsShow()
	{
		return m_bShow;
	}
}
