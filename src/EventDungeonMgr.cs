/*
 * Layout constants, colours and selection state for an event dungeon floor picker, plus an entry
 * routine. The current dungeon type, floor and stage table tbl are shared statics that must be set
 * before Enter_Party_Labyrinth is called. That method checks the user's progress for the current
 * type and either shows a message or builds a new stage and sends the explorer request.
 */
using UnityEngine;

public class EventDungeonMgr
{
	public const int m_nMaxDeungeonTypeCount = 5;
	public const int m_nMaxFloorCount = 3;
	public const string m_strSpriteLabyrinthEnterOn = "Btn_RN02";
	public const string m_strSpriteLabyrinthEnterOff = "Btn_RN05";

	static public float m_fFloorPosXGap = 125;
	static public Vector3 m_SelectFloorTextPosition = new Vector3(245, 127, -3);
	/// <summary>
	/// Static initializers run in text order, so these build on the centre x of 245 with a 125 gap:
	/// prev-prev -5, prev 120, next 370, next-next 495.
	/// </summary>
	static public Vector3 m_PrevFloorTextPosition = new Vector3(m_SelectFloorTextPosition.x - m_fFloorPosXGap, 127, -3);
	static public Vector3 m_PrevPrevFloorTextPosition = new Vector3(m_PrevFloorTextPosition.x - m_fFloorPosXGap, 127, -3);
	static public Vector3 m_NextFloorTextPosition = new Vector3(m_SelectFloorTextPosition.x + m_fFloorPosXGap, 127, -3);
	static public Vector3 m_NextNextFloorTextPosition = new Vector3(m_NextFloorTextPosition.x + m_fFloorPosXGap, 127, -3);

	/// <summary>
	/// Half gap is 62.5, so the show positions sit at x 57.5 and 432.5.
	/// </summary>
	static public float m_fShowPosXGap = m_fFloorPosXGap / 2;
	static public Vector3 m_ShowPrevFloorTextPosition = new Vector3(m_PrevFloorTextPosition.x - m_fShowPosXGap, 127, -3);
	static public Vector3 m_ShowNextFloorTextPosition = new Vector3(m_NextFloorTextPosition.x + m_fShowPosXGap, 127, -3);

	static public Vector3 m_NormalFloorTextSize = new Vector3(37, 38, 1);
	static public Vector3 m_SelectFloorTextSize = new Vector3(47, 49, 1);

	static public int m_nAreaIdx = 26;
	static public int m_nCurDungeonType = 0;
	static public int m_nCurFloor = 0;
	static public bool m_bFirstEnter = true;

	static public Color m_ActiveColor = new Color(1, 1, 1);
	static public Color m_InActiveColor = new Color(0.45f, 0.48f, 0.51f);
	static public Color m_SelectColor = new Color(0.98f, 0.66f, 0.086f);
	static CpUI_EventDungeon m_CpUI_EventDungeon;

	static public float m_fTouchTime = 0;
	public const float m_TouchDelayTime = 0.45f;

	static public CStageData tbl = null;

	static public void Show(bool bShow, int nState = 0, bool bDestroyImmediately = false)
	{
		m_CpUI_EventDungeon = CpUI_EventDungeon.Show(bShow);
	}

	static public void Enter_Party_Labyrinth()
	{
		// Entry is allowed only when the stored value for this type is at least the chosen floor.
		// For example, a stored 1 with floor 2 is blocked.
		if (User.data.byEventDungeon[m_nCurDungeonType] < m_nCurFloor)
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_54"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			return;
		}
		// tbl must already be non-null here, because its wIdx is read below.
		Stage.m_Stage = new CStage();
		Stage.m_Stage.tbl = tbl;
		Party.m_nCurrentStageIndex = tbl.wIdx;
		CpUI_PartyEx.UIState = CpUI_PartyEx.eState.EnterLabyrinth;


		Party.SendExplorerInfoReq(tbl.wIdx);
	}
}
