/*
 * Manages a single log-list panel created from the Prefabs/UI/LogList prefab and exposes static
 * calls to show, hide or toggle it. Create must run first, because the visibility calls do nothing
 * while m_This is null. LogError forwards its message to Unity's Debug.LogError.
 */
using UnityEngine;

public class CpDebug : MonoBehaviour {
	public static CpDebug m_This;

	public UILabel m_ulLabel;
	public UITextList m_utlList;


	public static void Create()
	{
		GameObject kObj = Resources.Load("Prefabs/UI/LogList") as GameObject;
		if (kObj == null)
		{
			Log("리소스 없음 Prefabs/UI/LogList");
			return;
		}
		GameObject kClone = Instantiate(kObj) as GameObject;
		m_This = kClone.GetComponent<CpDebug>();
		if (m_This == null)
		{
			Log("CpUI_Store 없음 Prefabs/UI/LogList");
			return;
		}
		// The clone is placed under UIMgr.UINormal at zero local position and unit scale, resized
		// to the UI, and left inactive until Show or Toggle is called.
		kClone.transform.parent = UIMgr.UINormal.transform;
		kClone.transform.localPosition = Vector3.zero;
		kClone.transform.localScale = Vector3.one;
		UIMgr.AdjustUISize(kClone);
		kClone.gameObject.SetActive(false);
	}

	public static void Toggle()
	{
		if (m_This == null)
			return;
		m_This.gameObject.SetActive(!m_This.gameObject.activeSelf);
	}

	public static void Show()
	{
		if (m_This == null)
			return;
		m_This.gameObject.SetActive(true);
	}
	
	public static void Hide()
	{
		if (m_This == null)
			return;
		m_This.gameObject.SetActive(false);
	}

	public static void Log(object message)
	{
	}

	public static void LogError(object message)
	{
		Debug.LogError(message);
	}
}
