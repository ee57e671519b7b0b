using UnityEngine;

/// <summary>
/// Waiting room of the real-time raid: holds the screen while the party gathers, and starts its
/// countdown once the raid is matched.
/// </summary>
public class RaidWating
{
	private static CpUI_RaidWating m_UI = null;

	public static void Show(bool bShow, int nState = 0, bool bDestroyImmediately = false)
	{
		m_UI = CpUI_RaidWating.Show(bShow, bDestroyImmediately);
	}

	// 친구 초대 목록 열기
	public static void InviteFriend_Open()
	{
		if (m_UI == null)
			return;

		m_UI.InviteFriend_Open();
	}

	// 친구 초대 목록 닫기
	public static void InviteFriend_Close()
	{
		if (m_UI == null)
			return;

		m_UI.InviteFriend_Close();
	}

	// 입장 카운트 시작
	public static void StartCount()
	{
		if (m_UI == null)
			return;

		m_UI.UpdateUI_Count();
	}
}
