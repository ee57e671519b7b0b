/*
 * Static battle-stage state and per-frame input for the battle scene. It holds per-stage-type
 * camera styles kept in PlayerPrefs, six-slot ally and mob info, state and step fields, highlight
 * and timer values, and auto-focus camera positions. ProcInput ignores touches that land on
 * visible UI, selects an ally when one is tapped, and otherwise orders the selection to move to
 * the tapped ground point. Enter runs its eighteen steps in a fixed order: reset, camera and map
 * setup, resource preloads, team creation. It then puts the state machine at its default state's
 * Enter step.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using NETWORK.Protocol;

public partial class Stage
{
	public static CUnit 	RaidBoss;				// 레이드 보스
	public static CUnit		Balista;				// 발리스타
	public static CUnit		Blocker;				// 수성대상

	#region 카메라 연출 스타일
	// 스테이지 카메라 연출 스타일 설정
	const string CAM_STYLE						= "CAM_STYLE";
	/// <summary>
	/// Camera style per stage type. Save and Load persist only six of these, in a fixed order; the
	/// BattleArena and GuildRaid styles keep their in-code values, and Enter_SetCamera resets
	/// BattleArena each time an arena or guild-war stage starts.
	/// </summary>
	public static eBattleCameraStyle m_eBCamStyle_Normal 				= eBattleCameraStyle.Side_Near;
	public static eBattleCameraStyle m_eBCamStyle_EndlessDungeon 		= eBattleCameraStyle.EndlessDungeon_Battle;
	public static eBattleCameraStyle m_eBCamStyle_TrialTower 			= eBattleCameraStyle.TrialTower_0;
	public static eBattleCameraStyle m_eBCamStyle_DefenseDungeon		= eBattleCameraStyle.DefenseDungeon;
	public static eBattleCameraStyle m_eBCamStyle_HallOfHeros 			= eBattleCameraStyle.HallOfHeros_0;
	public static eBattleCameraStyle m_eBCamStyle_BattleArena 			= eBattleCameraStyle.BattleArena_Battle1;
	public static eBattleCameraStyle m_eBCamStyle_BattleArenaLoad 		= eBattleCameraStyle.BattleArena_Battle1;
	public static eBattleCameraStyle m_eBCamStyle_GuildRaid 			= eBattleCameraStyle.GuildRaid;
	/// <summary>
	/// With no stage or table this yields the Normal style, and so does any stage type not listed.
	/// GuildWar reuses the BattleArena style and RealTimeRaid reuses the DefenseDungeon style.
	/// </summary>
	public static eBattleCameraStyle CurBCamStyle {
		get {
			if (m_Stage == null || m_Stage.tbl == null)
				return m_eBCamStyle_Normal;
			switch (m_Stage.tbl.StageType) {
			case eStageType.Normal:				return m_eBCamStyle_Normal;
			case eStageType.EndlessDungeon:		return m_eBCamStyle_EndlessDungeon;
			case eStageType.TrialTower:			return m_eBCamStyle_TrialTower;
			case eStageType.HallOfHeroes:		return m_eBCamStyle_HallOfHeros;
			case eStageType.BattleArena:		return m_eBCamStyle_BattleArena;
			case eStageType.GuildRaid:			return m_eBCamStyle_GuildRaid;
			case eStageType.DefenseDungeon:		return m_eBCamStyle_DefenseDungeon;
			case eStageType.GuildWar:			return m_eBCamStyle_BattleArena;
			case eStageType.RealTimeRaid:		return m_eBCamStyle_DefenseDungeon;
			}
			return m_eBCamStyle_Normal;
		}
	}
	/// <summary>
	/// Reads the boss slot from the mob info of the last step (index nStepCnt-1). That index must
	/// be 0..3 and the boss code 0..5, and the code is then cast to a party position. Example:
	/// nStepCnt 2 with aMobInfo[1].nBossCode 3 gives GetEnemy((ePartyPos)3), while nStepCnt 0 gives
	/// index -1 and so null.
	/// </summary>
	public static CUnit Boss {
		get {
			if (m_Stage == null)
				return null;
			if (m_Stage.tbl == null)
				return null;
			if (m_Stage.tbl.nStepCnt-1 < 0 || m_Stage.tbl.nStepCnt-1 >= 4)
				return null;
			if (m_Stage.tbl.aMobInfo[m_Stage.tbl.nStepCnt-1].nBossCode < 0
				|| m_Stage.tbl.aMobInfo[m_Stage.tbl.nStepCnt-1].nBossCode >= 6)
				return null;
			return UnitMgr.GetEnemy((ePartyPos)(m_Stage.tbl.aMobInfo[m_Stage.tbl.nStepCnt-1].nBossCode));
		}
	}
	public const float			ENDLESS_DELAY_1					= 1.0f;
	public const float			ENDLESS_DELAY_2					= 1.0f;
	public const float			ENDLESS_DELAY_3					= 1.2f;

	#endregion

	/// <summary>
	/// Six entries, one per party slot; Init fills every m_aAllyInfo entry with a fresh
	/// SERVER_UNIT_INFO.
	/// </summary>
	public static NETWORK.Protocol.MOB_GEN_INFO[]		m_aAllyGenInfo 				= new NETWORK.Protocol.MOB_GEN_INFO[6];
	public static NETWORK.Protocol.SERVER_UNIT_INFO[] 	m_aAllyInfo 				= new NETWORK.Protocol.SERVER_UNIT_INFO[6];
	public static NETWORK.Protocol.MOB_GEN_INFO[]		m_aMobGenInfo				= new NETWORK.Protocol.MOB_GEN_INFO[6];
	public static string								m_strAreaCode				= string.Empty;
	public static string								m_strStageCode				= string.Empty;
	public static int									m_nMobIdx					= -1;
	public static CStage								m_Stage;
	public static CRegenPoint[] 						m_RegenPoint				= new CRegenPoint[5];
	public static float[]								m_fCoolTime					= new float[5];
	private static bool									m_bRegenStart				= false;

	public static Vector3								m_vDefenseCameraSet			= Vector3.zero;		// 카메라 구도
	
	//=====================================================================================
	//	Static
	//=====================================================================================
	public static Stage.eState  		m_eState    				= eState.CNT;
	public static Stage.eState  		m_eNextState				= eState.CNT;
	private static int 					m_nSubStep;
	public static eStep 		    	m_eStep 					= eStep.Enter;
	public static float 		    	m_fStepDelay 				= 0;
	private static float 		    	m_fStateDelayTime 			= 0;
	public static Stage.eMode   		m_eMode 					= Stage.eMode.Normal;
	public static CBattleRoomData   	m_BattleRoom;
	public static long						m_RoomSerial				= 0;
	public static CCamera					m_ActorCamera				= new CCamera();
	public static GameObject				m_CamRes					= null;
	public static Light 					m_ActorLight				= null;
	public static float						m_fZoomDelayTime			= 0;
	public static float						m_fZoomDist					= 0;
	public static float						m_fHighlightSpeed			= 1;		// 하이라이트 속도
	public static float						m_fAdjustGameSpeed			= 1;		// 게임 속도 조절
	public static EXPLORE_RESULT			m_ExploreRes;							// 작전 결과
	public static bool						m_bExplore					= false;	// 작전중인가
	public static float						m_fCamStartX				= 0;
	public static float						m_fCurExploreDist			= 0;
	public static CUnit						m_SelectUnit				= null;			// 선택 유닛
	public static bool						m_bBattleArenaEfx			= false;		//연출 진행상황
	private static bool						m_bBattle					= false;
	public  static bool						m_bFirstHit					= false;		// 첫번째 타격 들어온것.
	public  static bool						m_bMeetBoss					= false;		// 보스 등장
	public	static bool						m_bWaitRecvStartExploreRes	= false;		// 작전 시작답변 대기
	/// <summary>
	/// 255 is the reset value Enter_Init writes, as with m_byHighlightSkillIdx below.
	/// </summary>
	public static byte						m_byAttackTarget			= 255;			// 공격 대상
	public static GameObject				m_CameraHideMap;
	public static GameObject				m_HighlightMap;
	public static eSelectUnit				m_eSelectUnit				= eSelectUnit.CNT;

	public static GameObject         		m_SelectEffect				= null; 		// 선택 표시
	public static GameObject         		m_NotSelectEffect               = null; 		// 선택 표시
	/// <summary>
	/// Horizontal plane through the world origin; ProcInput casts the tap ray against it to get a
	/// ground point when no ally is hit.
	/// </summary>
	public static Plane              		m_GroundPlane               	= new Plane(Vector3.up ,Vector3.zero); // 지상 평면

	public static GameObject				m_goRaidEffect;
	private static GameObject				m_goDirectCam;
	
	//=====================================================================================
	//	Actor
	//=====================================================================================
	public static CSkillReserve     		m_SkillReserve = new CSkillReserve();
	private static float            		m_EnemyMeetDelay = 0;
	private static CUnit					m_CurAttacker = null;
	//=====================================================================================
	//	MapSector
	//=====================================================================================
	public static List< sMapSector > 	m_MapSector = new List<sMapSector >();
	public static int               	m_nCurMapSector = 0;

	//=====================================================================================
	//	Last Battle
	//=====================================================================================
	public static CBATTLE_RESULT		m_Result 		= new CBATTLE_RESULT();
	private static float				m_fStageClearDelayTime	= 0;

	//=====================================================================================
	//	Skill highlight
	//=====================================================================================
	public static CUnit				m_HighlightUnit			= null;
	public static byte				m_byHighlightSkillIdx	= 255;
	static Vector3					m_HighlightPos = new Vector3();
	static float					m_fHighlistCamRotateSpeed = 10f;
	static UnityEngine.GameObject	m_UI_StageClear			= null;
	public static eHighlight		m_eHighlight;
	public static eHighlightType	m_eHighlightType;
	private static GameObject		m_TurnEffect;

	// 조명
	public static LightmapData[]	m_aSceneLightmapData;
	public static Color				m_SceneAmbientLight;

	public static float m_fAutoTimer = 0f;
	public static float m_fReStartTimer = 0f;

	// 튜토리얼 횟수
	private static int m_nTutorialCnt = 0;

	// UI
	private static CpUI_Battle m_CpUI_Battle = null;

	// 무한던전
	public static bool m_bEndlessEnd = false;
	public static bool m_bEndlessDungeonTimer = false;
	/// <summary>
	/// Like m_fGuildRaidStartTime and m_fGuildRaidRooptime, this takes Time.time at the moment the
	/// class's static fields are initialized.
	/// </summary>
	public static float m_fEndlessDungeonStartTime = Time.time;
	public static float m_fEndlessDungeonAccumulateTime = 0;
	public static int m_nAccmulateGoldInStage = 0;
	public static bool EndlessDungeonTimerState { get { return m_bEndlessDungeonTimer; } }

	// 길드 레이드 추가
	public static bool m_bGuildRaidTimer			= false;
	public static float m_fGuildRaidStartTime 		= Time.time;
	public static float m_fGuildRaidAccumulateTime 	= 0;
	public static float m_fGuildRaidRooptime		= Time.time;
	public static bool GuildRaidTimerState { get { return m_bGuildRaidTimer; } }

	public static float m_fDefualtAutoFocursPosX = 2.0f;

	// 자동 포커스 관련
	public static float m_fFrontAllyPosX = 0f;
	public static float m_fBackAllyPosX = 0f;
	public static float m_fFrontEnemyPosX = 0f;
	public static float m_fBackEnemyPosX = 0f;
	public static float m_fFrontUnitPosX = 0f;
	public static float m_fBackUnitPosX = 0f;
	public static float m_fMoveLength = 0f;
	public static float m_fPrevBackEnemyPosX = 0f;
	public static float m_fPrevBackUnitPosX = 0f;
	public static float m_fPrevFrontUnitPosX = 0f;
	public static bool m_bAutoCamera;
	public static float m_fAutoFoucrsCanMoveBackDistance;
	public static float m_fAutoFoucrsCanMoveFrontDistance;
	public static bool m_bCanPlayMoveSound;

	// 무한던전 속도업
	public static float[,] m_aSavePrevSkillTime = new float[6, 7];

	public static int m_nAllyAccuDamage = 0;
	/// <summary>
	/// Sets the ally damage total that AccuMulateDamage adds to back to zero; Enter_Init calls it
	/// on every stage entry.
	/// </summary>
	public static void ResetAccuDamage()
	{
		m_nAllyAccuDamage = 0;
	}
	/// <summary>
	/// Adds to the total only when the actor exists, is an ally, and the hit's type is plain
	/// damage. Negative amounts are clamped to zero: nDmg 120 adds 120, nDmg -5 adds 0.
	/// </summary>
	public static void AccuMulateDamage(CUnit actor, NETWORK.Protocol.DMG_INFO dmginfo)
	{
		if (actor == null)
			return;
		if (actor.UnitType != eUnitType.Ally)
			return;
		if (dmginfo.byDmgType != (byte)eDmgType.Dmg)
			return;
		m_nAllyAccuDamage += System.Math.Max(0, dmginfo.nDmg);
	}

	// 정지 효과
	public static bool m_bAllUnitPause = false;
	public static float m_fAllUnitPauseDelay = 0f;

	#region 오프닝 연출
	// 오프닝 연출
	private static bool m_bOpening = false;
	private static float m_fOpeningStepDelay = 0f;
	public static int m_nOpeningType = -1;
	#endregion

	#region 내분니 튜토리얼
	// 내분니 튜토리얼
	private static bool m_bLoseTutorial = false;
	private static float m_fLoseTutorialDelay = -1.0f;
	private static eLoseTutorialType m_eLoseTutorialType = eLoseTutorialType.CNT;
	public static CUnit m_LoseTutorialUnit = null;
	#endregion

	private static bool m_bBattleRun = false;
	private static int m_nListNumber = 0;
	private static int m_nValue = 0;

	/// <summary>
	/// Both conditions must hold, so the Battle state still in its Enter step counts as not in
	/// battle.
	/// </summary>
	public static bool IsBattleState()
	{
		if (m_eState == Stage.eState.Battle && m_eStep == eStep.Idle)
			return true;
		return false;
	}

	#region 입력
	/// <summary>
	/// Always returns true. It acts every frame while the primary button is held, not just on the
	/// press frame.
	/// </summary>
	public static bool ProcInput()
	{
		// In a real-time raid, input is ignored outside the Battle state.
		if (m_Stage != null && m_Stage.tbl != null) {
			switch(m_Stage.tbl.StageType) {
			case eStageType.RealTimeRaid:
				if (m_eState != eState.Battle)
					return true;
				break;
			}
		}

		if (Input.GetMouseButton(0))
		{
			if (m_ActorCamera == null || m_ActorCamera.cam == null)
				return true;

			// UI 충돌
			Ray ray = UIMgr.UICamera.GetComponent<Camera>().ScreenPointToRay (Input.mousePosition);
		    RaycastHit uiHit = new RaycastHit();
		    if (Physics.Raycast(ray, out uiHit))
			{
				if (uiHit.collider != null)
				{
					UIPanel tPanel = NGUITools.FindInParents<UIPanel>(uiHit.collider.gameObject);
					if (tPanel != null && tPanel.IsVisible(uiHit.point))
					{
						return true;
					}
				}
			}

			// 유닛 선택 처리
			bool bSelectUnit = false;
			CUnit tUnit = null;
			Ray kRay = m_ActorCamera.cam.ScreenPointToRay (Input.mousePosition);
			RaycastHit kHit = new RaycastHit();
			// An ally is selected only when the hit collider is tagged "Player" and its parent
			// transform is that ally's root object.
			if (Physics.Raycast(kRay, out kHit))
			{
				if (kHit.collider.tag != "Player")
				{
					// 무시.
				}
				else
				{
					int nAllyCnt = UnitMgr.GetAllyCnt();
					for (int i = 0; i < nAllyCnt; ++i)
					{
						tUnit = UnitMgr.GetAllyAt(i);
						if (tUnit == null)
						{
							continue;
						}
						if (kHit.collider.transform.parent == tUnit.gameObject.transform)
						{
							bSelectUnit = true;
							break;
						}
					}
				}
			}

			// If no ally was hit, the tap is a move order, and only when a selection mode other
			// than CNT is active.
			if (bSelectUnit)
			{
				ProcSelectUnit(tUnit);
			}
			else if (m_eSelectUnit != eSelectUnit.CNT)
			{
				// The tap is valid unless its ground point lies farther from the world origin than
				// the limit. The limit is 17 by default and for DefenseDungeon, and 9 for
				// RealTimeRaid. Example: point (6,0,8) is 10 away, valid in a defense dungeon but
				// rejected in a real-time raid. If the plane ray misses, the position stays zero
				// and the tap counts as valid.
				bool tAttackTarget = true;

				float rayD = 100f;
				m_HighlightPos = Vector3.zero;
				if (m_GroundPlane.Raycast(kRay, out rayD))
				{
					m_HighlightPos = kRay.GetPoint(rayD);

					float fDistance = Vector3.Distance(Vector3.zero, m_HighlightPos);
					float fMaxDistance = 17f;

					switch(m_Stage.tbl.StageType)
					{
					case eStageType.DefenseDungeon:	fMaxDistance = 17f;break;
					case eStageType.RealTimeRaid:	fMaxDistance = 9f;break;
					}

					if (fDistance > fMaxDistance)
						tAttackTarget = false;					
				}

				if (tAttackTarget)
				{
					switch (m_eSelectUnit)
					{
					// The first pass counts living allies that can act. It stops with none, or
					// when the only one left is a pet, since bIsPetUnit must then belong to that
					// single unit.
					case eSelectUnit.All:
						bool bIsPetUnit = false;
						int nValidAllyCnt = 0;
						int nAllyCnt = UnitMgr.GetAllyCnt();
						for(int i=0;i<nAllyCnt;++i)
						{
							tUnit = UnitMgr.GetAllyAt(i);
							if (tUnit == null)
							{
								continue;
							}
							if(tUnit.m_nCurHealth <= 0 || !tUnit.CanAct())
							{
								continue;
							}
							++nValidAllyCnt;
							if (tUnit.Tbl.unitDataType==eUnitDataType.Pet)
							{
								bIsPetUnit = true;
							}
						}
						if (nValidAllyCnt==0)
						{
							return true;
						}
						if (nValidAllyCnt==1 && bIsPetUnit)
						{
							return true;
						}

						// The second pass rings the valid allies around the tap point. The unit
						// direction of the point from the origin is rotated about Y by angle*n for
						// the nth ally and placed 1 unit out. Example: 3 allies give 120°, so the
						// offsets turn by 120°, 240° and 360°. A point at the origin normalizes to
						// zero, so every ally goes to the same spot.
						float fAngle = 360f / (float)nValidAllyCnt;
						int nCnt = 0;

						for(int i=0;i<nAllyCnt;++i)
						{
							tUnit = UnitMgr.GetAllyAt(i);
							if (tUnit == null)
							{
								continue;
							}
							if(tUnit.m_nCurHealth <= 0 || !tUnit.CanAct())
							{
								continue;
							}
							++nCnt;
							Vector3 v3Value = m_HighlightPos;
							v3Value.Normalize();
							Utility.Rotate_Y(ref v3Value, Mathf.Deg2Rad * fAngle * nCnt);
							v3Value = m_HighlightPos + (v3Value * 1f);
							// The target is cleared and the unit set to Stand before running, so
							// the move order replaces the current attack.
							tUnit.m_ActTarget = null;
							tUnit.UnitState = eUnitState.Stand;
							tUnit.ActCtrl.Action(eAniType.Run, false);
							tUnit.ActCtrl.MoveToPos(v3Value, 3.5f, 0f, CpActCtrl.eMoveStyle.AttackToTarget, true);
						}
						break;
					case eSelectUnit.One:
						if (m_SelectUnit == null)
							return true;
						if (!m_SelectUnit.CanAct())
							return true;
						m_SelectUnit.m_ActTarget = null;
						m_SelectUnit.UnitState = eUnitState.Stand;
						m_SelectUnit.ActCtrl.Action(eAniType.Run, false);
						m_SelectUnit.ActCtrl.MoveToPos(m_HighlightPos, 3.5f, 0f, CpActCtrl.eMoveStyle.AttackToTarget, true);
						// In a real-time raid instance, the same move (x, y, z and speed 3.5) is
						// also sent to the battle server, matching the local MoveToPos call.
						if (RealTimeRaid.m_nIndunIdx != -1)
						{
							ACT_MOVE_REQ_C_TO_S send = new ACT_MOVE_REQ_C_TO_S(true);
							send.nIndunIdx = RealTimeRaid.m_nIndunIdx;
							send.byUnitIdx = RealTimeRaid.GetUnitIdx(m_SelectUnit);
							send.byStyle = (byte)CpActCtrl.eMoveStyle.AttackToTarget;
							send.aValue[0] = m_HighlightPos.x;
							send.aValue[1] = m_HighlightPos.y;
							send.aValue[2] = m_HighlightPos.z;
							send.aValue[3] = 3.5f;
							NETWORK.Net.Send(NETWORK.LINE.BATTLE, MSGT.BATTLE, (int)NETWORK.Protocol.MSGT_BATTLE._ACT_MOVE_TO_POS_REQ_C_TO_S, (object)send);
						}
						break;
					}
				}

				// Both markers are created once on first use and then reused. Both are hidden,
				// then only one is shown at the tap point: Effect_Select_Ally2 for a valid spot,
				// Effect_Select_Ally3 for one out of range.
				if (m_SelectEffect == null)
				{
					var obj = EffectMgr.GetData("Effect_Select_Ally2");
					m_SelectEffect = UnityEngine.Object.Instantiate(obj, m_HighlightPos, obj.transform.rotation) as GameObject;
					UIMgr.ApplyShader(m_SelectEffect);
				}

				if (m_NotSelectEffect == null)
				{
					var obj = EffectMgr.GetData("Effect_Select_Ally3");
					m_NotSelectEffect = UnityEngine.Object.Instantiate(obj, m_HighlightPos, obj.transform.rotation) as GameObject;
					UIMgr.ApplyShader(m_NotSelectEffect);
				}

				m_SelectEffect.SetActive(false);
				m_NotSelectEffect.SetActive(false);
				if (tAttackTarget)
				{
					m_SelectEffect.transform.position = m_HighlightPos;
					m_SelectEffect.SetActive(true);
				}
				else
				{
					m_NotSelectEffect.transform.position = m_HighlightPos;
					m_NotSelectEffect.SetActive(true);
				}
			}
		}
		return true;
	}
	#endregion
	
	//=====================================================================================
	//	BASIC
	//=====================================================================================
	public static void Init()
	{
		// Writes the default camera styles if none are stored, so the Load that follows always
		// finds a saved entry.
		m_Result.byLvUp = 0;

		if (!PlayerPrefs.HasKey(CAM_STYLE))
		{
			Stage.Save();
		}
		Stage.Load();

		for (int i=0; i<6; ++i)
		{
			m_aAllyInfo[i] = new NETWORK.Protocol.SERVER_UNIT_INFO(true);
		}
	}

	/// <summary>
	/// Also zeroes m_fDefualtAutoFocursPosX, overriding its 2.0 initial value.
	/// </summary>
	public static void InitAutoForcusCameraValue()
	{
		m_fFrontAllyPosX = 0f;
		m_fBackAllyPosX = 0f;
		m_fFrontEnemyPosX = 0f;
		m_fBackEnemyPosX = 0f;
		m_fFrontUnitPosX = 0f;
		m_fBackUnitPosX = 0f;
		m_fDefualtAutoFocursPosX = 0f;
		m_fMoveLength = 0f;
		m_fPrevBackEnemyPosX = 0f;
		m_fPrevBackUnitPosX = 0f;
		m_fPrevFrontUnitPosX = 0f;
	}

	public static void Release()
	{
		m_Stage = null;
	}
	
	/// <summary>
	/// Stores six camera styles as integers joined by commas, in this order: Normal,
	/// EndlessDungeon, BattleArenaLoad, TrialTower, HallOfHeros, DefenseDungeon. Load reads them
	/// back by position, so any change of order here must be made there too.
	/// </summary>
	public static void Save()
	{
		string strResult = string.Empty;

		strResult += ((int)m_eBCamStyle_Normal).ToString();
		strResult += ',';
		strResult += ((int)m_eBCamStyle_EndlessDungeon).ToString();
		strResult += ',';
		strResult += ((int)m_eBCamStyle_BattleArenaLoad).ToString();
		strResult += ',';
		strResult += ((int)m_eBCamStyle_TrialTower).ToString();
		strResult += ',';
		strResult += ((int)m_eBCamStyle_HallOfHeros).ToString();
		strResult += ',';
		strResult += ((int)m_eBCamStyle_DefenseDungeon).ToString();

		PlayerPrefs.SetString(CAM_STYLE, strResult);
	}
	
	/// <summary>
	/// Reads the fields back in Save's order, advancing v once per field. A stored string with
	/// fewer parts leaves the later styles at their current values.
	/// </summary>
	public static void Load()
	{
		if (!PlayerPrefs.HasKey(CAM_STYLE))
		{
			Stage.Save();
		}
		string strResult = PlayerPrefs.GetString(CAM_STYLE);

		string[] strResults = strResult.Split(',');
		int v =  0;

		if (strResults.Length > 0)
			m_eBCamStyle_Normal				= (eBattleCameraStyle)System.Convert.ToInt32(strResults[v++]);
		if (strResults.Length > 1)
			m_eBCamStyle_EndlessDungeon		= (eBattleCameraStyle)System.Convert.ToInt32(strResults[v++]);
		if (strResults.Length > 2)
			m_eBCamStyle_BattleArenaLoad	= (eBattleCameraStyle)System.Convert.ToInt32(strResults[v++]);
		if (strResults.Length > 3)
			m_eBCamStyle_TrialTower			= (eBattleCameraStyle)System.Convert.ToInt32(strResults[v++]);
		if (strResults.Length > 4)
			m_eBCamStyle_HallOfHeros		= (eBattleCameraStyle)System.Convert.ToInt32(strResults[v++]);
		if (strResults.Length > 5)
			m_eBCamStyle_DefenseDungeon		= (eBattleCameraStyle)System.Convert.ToInt32(strResults[v++]);
	}
	//=====================================================================================
	//	Enter
	//=====================================================================================
	public static void Enter()
	{
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		Enter_Step(0);
		Enter_Step(1);
		Enter_Step(2);
		Enter_Step(3);
		Enter_Step(4);
		Enter_Step(5);
		Enter_Step(6);
		Enter_Step(7);
		Enter_Step(8);
		Enter_Step(9);
		Enter_Step(10);
		Enter_Step(11);
		Enter_Step(12);
		Enter_Step(13);
		Enter_Step(14);
		Enter_Step(15);
		Enter_Step(16);
		Enter_Step(17);
	}
	/// <summary>
	/// Each case is one unit of entry work. Because the method is public, callers can run the
	/// sequence one step at a time, but only in ascending order.
	/// </summary>
	public static void Enter_Step(int nStep)
	{
		switch (nStep)
		{
		case 0:
			Enter_Init();
			Enter_SetAutoSkill();
			break;
		case 1:
			Enter_SetCamera();
			Enter_SetMapSector();
			break;
		case 2:
			Enter_SetPackageEvent();
			break;
		case 3:
			Enter_LoadTutoRes();
			break;
		case 4:
			Enter_LoadEnemyRes();
			break;
		// Cases 5–8 call GetData only to load these effects ahead of use; the result is discarded.
		case 5:
			EffectMgr.GetData("DamageFont");
			break;
		case 6:
			EffectMgr.GetData("DamageFont_Critical");
			break;
		case 7:
			// The miss font follows the game language, and any language other than KR, EN or JP
			// uses the English one.
			switch (Main.m_eLanguage)
			{
				case eLanguage.KR: EffectMgr.GetData("DamageFont_Miss_KR");break;
				case eLanguage.EN: EffectMgr.GetData("DamageFont_Miss_EN");break;
				case eLanguage.JP: EffectMgr.GetData("DamageFont_Miss_JP");break;
				default: EffectMgr.GetData("DamageFont_Miss_EN");break;
			}
			break;
		case 8:
			EffectMgr.GetData("UI_Unit_Lv_Up");
			break;
		case 9:
			CpUI_Battle.LoadRes();
			break;
		case 10:
			BattleMsg.LoadRes();
			break;
		case 11:
			CpUI_Reward.LoadRes();
			break;
		case 12:
			CpUI_QuestMent.LoadRes();
			break;
		case 13:
			CpUI_SkillHighlight.LoadRes();
			break;
		case 14:
			Enter_CreateMyTeam();
			break;
		case 15:
			ProcResetMyTeamCoolTime();
			break;
		case 16:
			LoadAllyRes();
			break;
		case 17:
			LoadBattleArenaRes();
			// The state machine restarts at the default state with no pending change and its step
			// at Enter.
			m_eState				= default(eState);
			m_eNextState			= m_eState;
			m_eStep					= eStep.Enter;
			break;
		}
	}
	/// <summary>
	/// Resets per-stage battle values. A story tutorial forces the Side_Near normal camera style
	/// before Enter_SetCamera reads it.
	/// </summary>
	public static void Enter_Init()
	{
		#region 스토리 튜토리얼
		// 어쩔수 없는 스토리 튜토리얼에서는.. 고정으로 더한다.
		if (Tutorial.m_bStoryTutorial)
		{
			m_eBCamStyle_Normal = eBattleCameraStyle.Side_Near;
		}
		#endregion
		
		HeadInfo.SetScaleAllHeadInfo(1.0f);

		// 하일라이트 초기화
		m_eHighlightType		= eHighlightType.CNT;

		// 조명
		m_aSceneLightmapData	= LightmapSettings.lightmaps;
		m_SceneAmbientLight		= RenderSettings.ambientLight;

		// Restores normal speed in case an earlier stage left a slowed or paused time scale.
		Time.timeScale			= 1;

		m_ExploreRes.Init();
		m_fCurExploreDist		= 0;
		m_bExplore				= false;
		m_byAttackTarget		= 255;
		m_eHighlight			= eHighlight.CNT;

		// 자동 사냥 관련
		m_bWaitRecvStartExploreRes = false;
		m_fAutoTimer = 0;

		m_bEndlessDungeonTimer = false;

		ResetAccuDamage();

		CpUI_Battle.m_bCanUpdateSkillCoolTime = true;

		// Clears level-up flags and experience for all six reward slots.
		for(int i = 0; i < 6; i++)
		{
			CpUI_Reward.m_aLvUp[i]	= false;
			CpUI_Reward.m_aUnitExp[i]	= 0;
		}

	}
	public static void Enter_SetAutoSkill()
	{
		Stage.SetAutoSkill(User.bAutoSkill);
	}
	/// <summary>
	/// Builds a new actor camera from the prefab, loading the prefab once and caching it in
	/// m_CamRes. If the prefab is missing, it logs and returns before touching the camera or light.
	/// </summary>
	public static void Enter_SetCamera()
	{
		InitAutoForcusCameraValue();
		
		m_bAutoCamera = true;
		
		m_goDirectCam = null;

		// 카메라 생성
		if (m_CamRes == null)
		{
			m_CamRes		= Resources.Load("Prefabs/Camera/ActorCamera") as GameObject;
		}

		if (m_CamRes == null)
		{
			CpDebug.Log(string.Format("리소스 없음 {0}", "Prefabs/Camera/ActorCamera"));
			return;
		}


		// An existing camera root is re-initialized before a new instance is assigned over it.
		if (m_ActorCamera.root != null)
		{
			m_ActorCamera.Init();
		}
		m_ActorCamera.root			= (GameObject)GameObject.Instantiate(m_CamRes);
		m_ActorCamera.cam			= m_ActorCamera.root.transform.Find("camera").GetComponent<Camera>();
		m_ActorCamera.ctrl			= m_ActorCamera.root.GetComponent<CpCameraCtrl>();

		m_ActorLight				= m_ActorCamera.root.GetComponentInChildren<Light>();

		if (m_ActorLight != null)
		{
			// The camera's child light is tuned by scene name. Stage1000 keeps the prefab's values
			// and Stage1005 changes only intensity and colour.
			switch(Application.loadedLevelName)
			{
			case "StageDimension0":
				m_ActorLight.transform.localRotation = Quaternion.Euler(new Vector3(50f, 180f, 100f));
				m_ActorLight.intensity = 4.0f;
				m_ActorLight.color = new Color(1.0f, 0.58f, 0.87f);
				break;
			case "Stage1000":
				break;
			case "Stage1005":
				m_ActorLight.intensity = 5.0f;
				m_ActorLight.color = new Color(0.83f, 0.86f, 1.0f);
				break;
			default:
				m_ActorLight.transform.localRotation = Quaternion.Euler(new Vector3(65f, 350f, 0f));
				m_ActorLight.intensity = 0.35f;
				m_ActorLight.color = new Color(1.0f, 0.88f, 0.83f);
				break;
			}
			
		}

		// Records the camera's x from the prefab's spawn position, before the stage-specific
		// placement below moves it.
		m_fCamStartX				= m_ActorCamera.root.transform.position.x;

		switch(m_Stage.tbl.StageType)
		{
		case eStageType.TrialTower:
		case eStageType.EndlessDungeon:
			ChangeToExploreCamera();
			break;
		// Arena and guild-war stages reset to the first arena style. The field of view is set
		// twice, and the final value is 1.1 times the style's value: 60 becomes 66.
		case eStageType.BattleArena:
		case eStageType.GuildWar:
			m_eBCamStyle_BattleArena = eBattleCameraStyle.BattleArena_Battle1;
			m_ActorCamera.root.transform.position = GetCamPos();
			m_ActorCamera.cam.transform.rotation = GetCamRotate();
			m_ActorCamera.cam.fieldOfView = GetCamFOV();
			m_ActorCamera.cam.fieldOfView =GetCamFOV() * 1.1f;
			GameObject tGoDirectDummy = Resources.Load("Prefabs/Camera/BattleCamera") as GameObject;
			if(tGoDirectDummy != null)
			{
				m_goDirectCam = GameObject.Instantiate(tGoDirectDummy) as GameObject;
			}		
			break;
		// Raid uses a fixed pose and a 112° field of view, adds a separate raid camera if that
		// prefab exists, and fetches the provoke-start effect.
		case eStageType.Raid:
			m_ActorCamera.cam.depth = 0;
			m_ActorCamera.root.transform.position = new Vector3(6.5f, 2.2f, 3.4f);
			m_ActorCamera.cam.transform.rotation = Quaternion.Euler(new Vector3(352.8f, 253.7f, 0.8f));
			m_ActorCamera.cam.fieldOfView =112.0f;
			GameObject tGoDirectCamDummy = Resources.Load("Prefabs/Camera/RaidCamera") as GameObject;
			if(tGoDirectCamDummy != null)
			{
				m_goDirectCam = GameObject.Instantiate(tGoDirectCamDummy) as GameObject;
			}
			m_goRaidEffect = EffectMgr.GetData("Effect_Berkas000_provoke_start_00");				
			break;
		case eStageType.RealTimeRaid:
			m_ActorCamera.root.transform.position = new Vector3(0f, 4.15f, 22.73f);
			m_ActorCamera.cam.transform.rotation = Quaternion.Euler(new Vector3(10f, 0f, 0f));
			m_ActorCamera.ctrl.Fov(70.0f, 5.0f);
			m_ActorCamera.cam.fieldOfView = 70.0f;
			break;
		default:
			m_ActorCamera.root.transform.position = GetCamPos();
			m_ActorCamera.cam.transform.rotation = GetCamRotate();
			m_ActorCamera.ctrl.Fov(GetCamFOV(), 10.0f);
			m_ActorCamera.cam.fieldOfView = GetCamFOV();
			break;
		}
	}
	/// <summary>
	/// Rebuilds the sector list from scene objects named block_0, block_1, and so on. The scan
	/// stops at the first missing index, so block_0, block_1, block_3 yields two sectors.
	/// GameObject.Find skips inactive objects, so an inactive block also ends the scan.
	/// </summary>
	public static void Enter_SetMapSector()
	{
		m_nCurMapSector			= 0;
		m_MapSector.Clear();
		m_HighlightMap = null;
		m_CameraHideMap = null;

		int i = 0;

		while(true)
		{
			sMapSector tSector;
			tSector					= new sMapSector();
			tSector.gameObject		= GameObject.Find("block_"+i.ToString());
			if (tSector.gameObject == null)
				break;

			Transform kTrm			= tSector.gameObject.transform.Find("trigger");
			if (kTrm != null)
			{
				tSector.trigger		= kTrm.gameObject;
			}
			kTrm					= tSector.gameObject.transform.Find("Tsp_Object");
			if (kTrm != null)
			{
				tSector.tspObject		= kTrm.gameObject;
			}
			m_MapSector.Add(tSector);

			++i;
		}

		// Fewer than two sectors, or a missing Skill_object, is only logged, and the stage keeps
		// loading.
		if (m_MapSector.Count < 2)
		{
			CpDebug.Log("잘못된 맵입니다.");
		}

		m_HighlightMap = GameObject.Find("Skill_object");
		if (m_HighlightMap == null)
		{
			CpDebug.Log("잘못된 맵입니다.");
		}

		// The skill highlight scenery starts hidden and the camera-hide objects start shown.
		if (m_HighlightMap != null)
		{
			m_HighlightMap.SetActive(false);
		}

		m_CameraHideMap = GameObject.Find("Hide_object");
		if (m_CameraHideMap == null)
		{
			CpDebug.Log("숨길 오브젝트가 없습니다.");
		}
		else
		{
			m_CameraHideMap.SetActive(true);
		}

		// Every collected sector is switched on, although each was active when Find located it.
		for (i = 0; i < m_MapSector.Count; ++i)
		{
			m_MapSector[i].gameObject.SetActive(true);
		}
	}
	public static void Enter_SetPackageEvent()
	{
		Package.Set_StagePackage();
	}
	/// <summary>
	/// Only Stage1009 with data state 0 builds the level-70 tutorial unit from table entry
	/// "Rin000005". It is created with its head info hidden and its object inactive. Other stages
	/// leave m_LoseTutorialUnit as it was.
	/// </summary>
	public static void Enter_LoadTutoRes()
	{
		switch (m_Stage.tbl.Code)
		{
		case "Stage1009":
			if (m_Stage.m_Data.byState == 0)
			{
				CUnitInfo tInfo = null;
				tInfo = new CUnitInfo();
				CUnitData tTbl = UnitTbl.GetData("Rin000005");
				tInfo.data.wIdx			= tTbl.wIdx;
				tInfo.data.byLevel		= 70;
				tInfo.tbl				= tTbl;
				tInfo.UpdateData(tInfo.data, false);

				m_LoseTutorialUnit = UnitMgr.CreateUnit(tInfo, eUnitType.Tutorial, ePartyPos.CNT, -1, -1, false, false);
				m_LoseTutorialUnit.m_HeadInfo.Show(false);
				m_LoseTutorialUnit.gameObject.SetActive (false);
			}
			break;
		default:
			break;
		}
	}
}
