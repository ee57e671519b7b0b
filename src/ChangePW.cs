using UnityEngine;
using NETWORK;
using NETWORK.Protocol;

/// <summary>
/// Password change popup. The new password is taken into User.Password before the request is
/// built; the reply saves it on success and reloads the saved one on failure.
/// </summary>
public class ChangePW : MonoBehaviour
{
	public UIInput				m_InputPW;		// 새 비밀번호

	static ChangePW				m_This = null;

	public static void Show(bool bShow)
	{
		if (bShow == false)
		{
			if (m_This == null)
				return;

			Destroy(m_This.gameObject);
			m_This = null;
			return;
		}

		if (m_This == null)
		{
			GameObject go = ResourceMgr.Instantiate("UI", "ChangePW", eLoadType.AssetBundle);
			m_This = go.GetComponent<ChangePW>();
			if (m_This == null)
			{
				CpDebug.Log("ChangePW 없음 Prefabs/UI/ChangePW");
				return;
			}

			go.transform.parent			= UIMgr.UIClipping.transform;
			go.transform.localPosition	= new Vector3(0.0f, 0.0f, -60.0f);
			go.transform.localScale		= Vector3.one;
			UIMgr.AdjustUISize(go);
		}

		m_This.m_InputPW.text = string.Empty;
	}

	public static void SendChangePW()
	{
		if (m_This == null)
			return;

		string strPW = m_This.m_InputPW.text;
		if (string.IsNullOrEmpty(strPW))
			return;

		User.Password = strPW;

		CHANGEPW_REQ_C_TO_S send = new CHANGEPW_REQ_C_TO_S(true);
		Net.Send(LINE.GAME, MSGT.DORSATIX, 1, send);
	}
}
