using UnityEngine;

/// <summary>
/// Server (channel) choice before log in. The chosen channel is kept under SERVER_CHANNEL and sent
/// with the log in request.
/// </summary>
public class Channel
{
	public static int m_nRecentChannel = PlayerPrefs.GetInt("SERVER_CHANNEL");

	public static void Show(bool bShow)
	{
		CpUI_Channel.Show(bShow);

		// The channel screen hides the patch screen's touch prompt and channel button; closing it
		// gives them back.
		if (bShow == false && CpUI_Patch.m_This != null)
		{
			CpUI_Patch.m_This.m_upTouchScreen.gameObject.SetActive(true);
			CpUI_Patch.m_This.m_goChannel.SetActive(true);
			CpUI_Patch.m_This.UpdateUI_KW();
		}
	}

	// 추천 서버 / 서버 목록 탭
	public static void SelectMenu(int nValue)
	{
		if (nValue < 0 || nValue >= (int)CpUI_Channel.eState.CNT)
			return;

		CpUI_Channel.m_State = (CpUI_Channel.eState)nValue;
		CpUI_Channel.Show(true);
	}

	// 서버 선택
	public static void SelectChannel(int nValue)
	{
		m_nRecentChannel = nValue;
		PlayerPrefs.SetInt("SERVER_CHANNEL", m_nRecentChannel);

		if (LogIn.m_This != null)
			LogIn.m_This.UpdateUI_KW();

		Show(false);
	}

	/// <summary>
	/// KW key of the chosen server's name.
	/// </summary>
	public static string GetServerString()
	{
		switch (m_nRecentChannel)
		{
		case 1: return "STR_SEVER_06";
		case 2: return "STR_SEVER_07";
		default: return "STR_SEVER_05";
		}
	}
}
