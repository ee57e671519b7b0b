/*
 * Keeps at most one popup instance in a static field: showing loads the prefab from an asset
 * bundle once, parents it under the normal UI root and sets its background texture, and hiding
 * destroys it. Hiding also resets the tutorial lose type to CNT.
 */
using UnityEngine;

public class CpUI_Tutorial_Lose : MonoBehaviour
{
	public static CpUI_Tutorial_Lose	m_This		= null;

	public GameObject					m_goBtn;
	public UITexture					m_utBG;

	public static CpUI_Tutorial_Lose Show(bool bShow, eLoseType type = eLoseType.Lose1_10)
	{
		if (bShow)
		{
			if (m_This == null)
			{
				GameObject uiObj = ResourceMgr.Instantiate("UI", "Tutorial_Lose", eLoadType.AssetBundle);

				if (uiObj == null)
				{
					CpDebug.Log("Not - Tutorial_Lose Resources");
					return m_This;
				}

				uiObj.transform.parent				= UIMgr.UINormal.transform;
				uiObj.transform.localScale			= Vector3.one;
				uiObj.transform.localPosition		= new Vector3(0f, 0f, -150f);

				m_This								= uiObj.GetComponent<CpUI_Tutorial_Lose>();

				if (m_This == null)
				{
					CpDebug.Log("Not - Tutorial_Lose Resources");
					return m_This;
				}

				// Name is built from the lose type's integer plus a language suffix, e.g. an enum
				// value of 3 with Japanese gives Tutorial_PopUp3_JP, and unlisted languages fall
				// back to _EN.
				string tex = "Tutorial_PopUp" + ((int)type).ToString();
				
				switch (Main.m_eLanguage)
				{
					case eLanguage.KR	: tex += "_KR";		break;
					case eLanguage.EN	: tex += "_EN";		break;
					case eLanguage.JP	: tex += "_JP";		break;
					default				: tex += "_EN";		break;
				}

				CpTweenCmd.Texture(m_This.m_utBG.gameObject, "UITexture_Etc", tex, 0f, false, eShader.Alpha);
				CpTweenCmd.Active(m_This.gameObject, m_This.m_goBtn, true, 1f, false);
			}
			// When the popup already exists it is returned unchanged, so a different type passed
			// on a later call does not swap the texture.
			return m_This;
		}
		else
		{
			if (m_This != null)
			{
				Destroy(m_This.gameObject);
				m_This							= null;
			}

			Tutorial.m_eLoseType				= eLoseType.CNT;
		}
		return m_This;
	}
}
