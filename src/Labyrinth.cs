using UnityEngine;
using LitJson;
using NETWORK.Protocol;
using NETWORK;

public class Labyrinth
{
	public const int m_nMaxDeungeonTypeCount= 5;	// 던젼의 종류의 총 갯수.(속성당 1개씩 5개)
	public const int m_nMaxFloorCount	 	= 6;	// 가장 큰 던젼의 층수
	public const string m_strSpriteLabyrinthEnterOn	 = "Btn_RN02";					   		// 입장 버튼이 active; default=front
	public const string m_strSpriteLabyrinthEnterOff = "Btn_RN05";					   		// 입장 버튼이 inactive; default=front
	public const float m_TouchDelayTime = 0.45f;										// sec, 터치 딜레이

	public static float m_fFloorPosXGap = 125;  										// 무한 스크롤시 층 텍스트간의 x축 거리	
	public static float m_fShowPosXGap =  m_fFloorPosXGap/2;							// 무한 스크롤시 좌우에 보여지는 층 텍스트 위치
	public static Vector3 m_SelectFloorTextPosition	= new Vector3(245,127,-3);			// 무한 스크롤 시 선택 텍스트위치(고정)
	public static Vector3 m_PrevFloorTextPosition	= new Vector3(m_SelectFloorTextPosition.x-m_fFloorPosXGap,127,-3);		// 무한 스크롤 시 이전 텍스트위치
	public static Vector3 m_PrevPrevFloorTextPosition  = new Vector3(m_PrevFloorTextPosition.x-m_fFloorPosXGap, 127,-3);	// 무한 스크롤 시 이전의 이전 텍스트위치
	public static Vector3 m_NextFloorTextPosition	= new Vector3(m_SelectFloorTextPosition.x+m_fFloorPosXGap,127,-3);		// 무한 스크롤 시 다음 텍스트위치
	public static Vector3 m_NextNextFloorTextPosition = new Vector3(m_NextFloorTextPosition.x+m_fFloorPosXGap, 127,-3);	// 무한 스크롤 시 다음의 다음 텍스트위치

	public static Vector3 m_ShowPrevFloorTextPosition = new Vector3(m_PrevFloorTextPosition.x-m_fShowPosXGap,127,-3);		// 무한 시 텍스트는 중간에 위치
	public static Vector3 m_ShowNextFloorTextPosition = new Vector3(m_NextFloorTextPosition.x+m_fShowPosXGap,127,-3);		// 무한 시 텍스트는 중간에 위치
	public static Vector3 m_NormalFloorTextSize = new Vector3(37,38,1);				   	// 선택되지 않은 층의 텍스트 크기
	public static Vector3 m_SelectFloorTextSize = new Vector3(47,49,1);					// 선택된 층 의 텍스트 크기

	public static int m_nAreaIdx = 26;                                           		// 던젼 서버에서 나름대로 할당.
	public static int m_nCurDungeonType= 0;												// 현재 표시하려는 던젼의 유형
	public static int m_nCurFloor=0;													// 현재 보려는 층수를 나타내는 값.
	public static bool m_bFirstEnter= true;  									 		// 미로 던젼에 들어왓는가를 조사하는 변수.


	public static Color m_ActiveColor = new Color(1,1,1);								// 완료된 층의 숫자 텍스트 색
	public static Color m_InActiveColor = new Color(0.45f,0.48f,0.51f);					// 완료되지 않은 층의 숫자 텍스트 색(회색)
	public static Color m_SelectColor = new Color(0.98f,0.66f,0.086f);					// 선택된 층 텍스트의 색

	public static float m_fTouchTime = 0; 												// 터치타임
	public static eBattleSpeed m_LabyrinthSpeed = eBattleSpeed.Normal;

	static CpUI_Labyrinth m_CpUI_Labyrinth;

	public static void Show(bool bShow, int nState = 0, bool bDestroyImmediately = false)
	{
		m_CpUI_Labyrinth = CpUI_Labyrinth.Show(bShow);

		if( bShow )
		{
			if(PlayerPrefs.HasKey("LabyrinthSpeed"))
				m_LabyrinthSpeed = (eBattleSpeed)PlayerPrefs.GetInt("LabyrinthSpeed");
			else
				PlayerPrefs.SetInt("LabyrinthSpeed", (int)m_LabyrinthSpeed);
		}
	}

	public static void Enter_Party_Labyrinth()
	{
		// The clear data holds the next floor that can be entered. Floors above it are locked.
		if( User.data.labyrinth_clear_data[m_nCurDungeonType] < m_nCurFloor)
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_54"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default");
			return;
		}

		User.CurArea = User.aArea[m_nAreaIdx];

		CStage _Stage = new CStage();
		
		_Stage.tbl = User.aArea[m_nAreaIdx].aStage[m_nCurFloor].tbl;
		// The stage built from the table is replaced by the area's own stage object, so the
		// previous two lines have no lasting effect.
		_Stage = User.aArea[m_nAreaIdx].aStage[m_nCurFloor];
		
		Stage.m_Stage = _Stage;
	
		Party.m_nCurrentStageIndex = (int)m_nCurFloor;

		CpUI_PartyEx.UIState = CpUI_PartyEx.eState.EnterLabyrinth;		
		Party.SendExplorerInfoReq((ushort)m_nCurFloor);	//던젼(무한미궁) 입장 요청
	}


	public static void CheckNeedSendClearData()
	{		
		// A report is sent only when the floor just cleared is the highest one unlocked, so
		// replaying a lower floor never moves progress forward.
		if( User.data.labyrinth_clear_data[m_nCurDungeonType]==m_nCurFloor)
			SendClearDataToServer((ushort)m_nCurFloor);		// 여기서 서버로 보냄.	
	}


	public static void SendClearDataToServer(ushort wSelectFloor)
	{		
		// Progress is updated on the client before sending. For example, clearing floor 2 sets the
		// value to 3.
		User.data.labyrinth_clear_data[m_nCurDungeonType] =(ushort) (wSelectFloor + 1);

		LABYRINTH_DUNGEON_DATA_C_TO_S body = new LABYRINTH_DUNGEON_DATA_C_TO_S(true);
		Net.Send(LINE.GAME, NETWORK.Protocol.MSGT.USER, (ushort)NETWORK.Protocol.IUSER.LABYRINTH_DUNGEON_DATA_REQ, body);
	}
}
