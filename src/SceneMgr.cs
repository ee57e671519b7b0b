using UnityEngine;

//--------------------------------------------------------------------
// 이름 : SceneMgr
// 용도 : 씬 전환 (로비 / 전투) 과 전환 후 보여줄 UI
//--------------------------------------------------------------------
public class SceneMgr
{
	// 씬 상태 이름
	public static class State
	{
		public const eScene Base = eScene.Lobby;		// 기본 씬 (로비)
	}

	static eScene m_eCurScene = eScene.None;			// 현재 씬, 아직 없으면 None

	public static eScene CurScene { get { return m_eCurScene; } }

	//--------------------------------------------------------------------
	// scene : 바꿀 씬, ui : 보여줄 UI, bReload : 같은 씬이라도 다시 들어간다, nSubState : UI 서브 상태
	// 전투 씬은 언제나 다시 들어간다 (보상 화면에서 바로 다음 전투로 들어가는 호출들이 그렇게 부른다)
	//--------------------------------------------------------------------
	public static void ChangeScene(eScene scene, eUI ui, bool bReload = false, int nSubState = 0)
	{
		if (m_eCurScene != scene || bReload || scene == eScene.Battle)
		{
			// 전투 씬을 나갈 때 정리
			if (m_eCurScene == eScene.Battle)
				Stage.Leave();

			m_eCurScene = scene;

			// 전투 씬에 들어갈 때 준비: 로비 화면이 남긴 유닛(진화 미리보기 등)은 지우고 전투 유닛만 새로 만든다
			if (m_eCurScene == eScene.Battle)
			{
				UnitMgr.ClearAll();
				Stage.Enter();
			}
		}

		UIMgr.Show(ui, nSubState);
	}
}
