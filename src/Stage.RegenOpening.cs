/*
 * Runs several stage sequences for the partial Stage class: enemy regeneration in defense
 * dungeons, the opening cutscenes for the raid and the real-time raid, the lose-tutorial sequence,
 * and the battle-result request sent to the server. The opening and lose-tutorial methods are step
 * machines. Each call runs the current step, writes the next step into a static field and sets a
 * delay value for it. Update_RegenPoint moves each regen point through its waves by calling
 * RegenPointSet, and spawns enemies between wave changes. PerfectClear keeps one static byte: Init
 * seeds it from the stage's clear rule, UpdatePerfectClear revises it, and ProcSendBattleReward
 * copies it into the reward packet.
 */
using System;
using System.Collections.Generic;

using NETWORK;
using NETWORK.Protocol;

using UnityEngine;

public partial class Stage
{
	/// <summary>
	/// CNT equals the number of real members, here two.
	/// </summary>
	public enum eMode
	{
		Normal		= 0,
		BattleOnly	= 1,
		CNT			= 2,
	}

	public enum eSelectUnit
	{
		One			= 0,
		All			= 1,
		CNT			= 2,
	}

	/// <summary>
	/// CNT is eight, one past the last real state.
	/// </summary>
	public enum eState
	{
		Explore			= 0,	// 탐험
		Prologue		= 1,	// 프롤로그 NPC 대화
		MeetEnemy		= 2,	// 적 조우
		Battle			= 3,	// 전투
		Reward			= 4,	// 보상
		StageClear		= 5,	// 스테이지 클리어
		End				= 6,	// 스테이지 종료
		MeetArenaUser	= 7,	// 조우 ( 아레나으 상대방 )
		CNT				= 8,
	}

	public struct sMapSector
	{
		public GameObject gameObject;
		public GameObject trigger;
		public GameObject tspObject;
	}

	/// <summary>
	/// Runs only in defense dungeons once m_bRegenStart is set. It walks five regen points by
	/// index, so m_fCoolTime and m_RegenPoint need at least five entries. Each point adds frame
	/// time to its own timer. When the timer passes that point's cooldown, the point either loads
	/// its next wave (if its spawn count is used up) or spawns one enemy and lowers the count.
	/// </summary>
	public static void Update_RegenPoint ()
	{
		if(m_Stage.tbl.StageType != eStageType.DefenseDungeon) return;
		if(m_bRegenStart == false) return;

		for( int i = 0; i < 5; i++ )
		{
			m_fCoolTime[i] += Time.deltaTime;
			// The wave < 4 test freezes a point after its last wave. Example: a point at wave 3
			// with count 0 moves to 4, RegenPointSet rejects 4, and later frames skip the point.
			if(m_fCoolTime[i] > m_RegenPoint[i].m_fCoolTime &&  m_RegenPoint[i].m_nWave < 4 )
			{
				// A count of zero means this wave is done at this point. The next wave's row
				// supplies a fresh count through RegenPointSet, so spawning resumes one cooldown
				// later.
				if( m_RegenPoint[i].m_nRegenCnt == 0 )
				{
					m_RegenPoint[i].m_nWave++;
					RegenPointSet(m_RegenPoint[i].m_nWave, i);//웨이브  갱신리젠포인터   갱신
				}
				else
				{
					ProcCreateDefenseEnemy(i, m_RegenPoint[i].m_nWave);
					m_RegenPoint[i].m_nRegenCnt--;
				}
				// The timer resets after either branch, so a wave change also costs one full
				// cooldown before the new wave's first spawn.
				m_fCoolTime[i] = 0f;
			}

			//몬스터 생산완료
			if( m_RegenPoint[i].m_nWave > 3 && m_RegenPoint[i].m_nRegenCnt <= 0 )
			{
				// A point is finished only once its wave is past 3 and no spawns remain. A missing
				// table row forces wave 4, so with a zero count the point ends at once.
				m_RegenPoint[i].m_bEndRegen = true;
			}
		}
	}

	/// <summary>
	/// Reads the regen row for wave nWave from the mob code in the stage table's aMobInfo. It then
	/// sets point nRegenPoint to that row's position, cooldown and spawn count. Waves outside 0 to
	/// 3 return without changes. A missing regen entry sets the point's wave to 4, which stops
	/// Update_RegenPoint from ticking it.
	/// </summary>
	public static void RegenPointSet(int nWave, int nRegenPoint )
	{
		if( nWave > 3 || nWave < 0 )return;

		CMobRegenData CurMobRegenData = MobRegenTbl.GetData(m_Stage.tbl.aMobInfo[nWave].strMobRegenCode);

		if( CurMobRegenData == null )
		{
			m_RegenPoint[nRegenPoint].m_nWave = 4;
			return;
		}
		Vector3 RegenPos = new Vector3(CurMobRegenData.aRegenInfo[nRegenPoint].fPositionX,CurMobRegenData.aRegenInfo[nRegenPoint].fPositionY,CurMobRegenData.aRegenInfo[nRegenPoint].fPositionZ );
		m_RegenPoint[nRegenPoint].RegenPointSet(RegenPos,CurMobRegenData.aRegenInfo[nRegenPoint].fCoolTime, CurMobRegenData.aRegenInfo[nRegenPoint].nRegenCnt);
	}
	
	/// <summary>
	/// Plays one step of the raid opening per call, with m_nOpeningType read as eOpening_Raid. From
	/// Start the order is Earthquake, Appear, Fly, Land and Battle, and each step stores the next
	/// type and the delay in seconds before it. Appear without a RaidBoss returns to Earthquake and
	/// keeps the last delay, so the shake repeats until the boss exists.
	/// </summary>
	public static void ProcOpening_Raid()
	{
		switch( (eOpening_Raid)m_nOpeningType )
		{
		//---------------------------------
		//	기본 시작
		//---------------------------------
		case eOpening_Raid.Start:
			m_ActorCamera.ctrl.Animate(new Vector3(6.5f, 2.2f, 3.4f), Quaternion.Euler( new Vector3 ( 352.8f, 253.7f, 0.8f) ), 40f, 5f, 2f, 28f);
			m_nOpeningType = (int)eOpening_Raid.Earthquake;
			m_fOpeningStepDelay = 3.0f;
			break;
		//---------------------------------
		//	각색 지역 - 지진
		//---------------------------------
		case eOpening_Raid.Earthquake:
			CpBound.Play(m_ActorCamera.cam.gameObject, new Vector3(1f, 0f, 0f), 100f, 0.5f, 30);
			m_nOpeningType = (int)eOpening_Raid.Appear;
			m_fOpeningStepDelay = 1.0f;
			break;
		//---------------------------------
		//	각색 지역 - 보스 등장
		//---------------------------------
		case eOpening_Raid.Appear:
			if(RaidBoss != null)
			{
				// Game time runs at half speed from the boss's appearance until Land sets it back
				// to 1.
				Time.timeScale = 0.5f;
				RaidBoss.gameObject.SetActive(true);
				RaidBoss.ActCtrl.Action( eAniType.ProvokeStart, false );

				if(m_goRaidEffect != null)
					GameObject.Instantiate ( m_goRaidEffect );
				m_nOpeningType = (int)eOpening_Raid.Fly;
				m_fOpeningStepDelay = 0.25f;
			}
			else
				m_nOpeningType = (int)eOpening_Raid.Earthquake;
			break;

		//---------------------------------
		//	각색 지역 - 카메라 하늘로 이동
		//---------------------------------
		case eOpening_Raid.CameraUp:
			m_ActorCamera.ctrl.Animate( new Vector3(5.43f, 5.02f, 18.75f), Quaternion.Euler(new Vector3(300f, 216.4f, 357.4f)), 50f, 20f, 4f, 20f);
			m_nOpeningType = (int)eOpening_Raid.CameraUp;
			m_fOpeningStepDelay = 0.5f;
			break;
		//---------------------------------
		//	각색 지역 - 날아옴
		//---------------------------------
		case eOpening_Raid.Fly:
			// The optional direct camera is switched on for the fly-in and switched off again in
			// Land.
			if(m_goDirectCam != null)
				m_goDirectCam.SetActive(true);

			m_ActorCamera.ctrl.StopMove();
			m_ActorCamera.root.transform.position = new Vector3(3.2f, 4.2f, 8.4f);
			m_ActorCamera.ctrl.Rotate( Quaternion.Euler( new Vector3(15.4f, 216.4f, 357.4f) ), 8f);
			m_ActorCamera.cam.fieldOfView = 50f;
			m_nOpeningType = (int)eOpening_Raid.Land;
			m_fOpeningStepDelay = 4.5f;
			break;

		//---------------------------------
		//	각색 지역 - 보스 쿵!
		//---------------------------------
		case eOpening_Raid.Land:
			// Land and Battle use RaidBoss without a null check. They are reached only through
			// Appear's branch where RaidBoss was non-null. A depth of -1 lets any camera with a
			// higher depth draw over the actor camera.
			Time.timeScale = 1f;
			m_ActorCamera.cam.depth = -1f;
			RaidBoss.ActCtrl.Action( eAniType.Provoke, false );
			if(m_goDirectCam != null)
				m_goDirectCam.SetActive(false);
			m_nOpeningType = (int)eOpening_Raid.Battle;
			m_fOpeningStepDelay = 2f;
			break;

		//---------------------------------
		//	각색 지역 - 전투 시작
		//---------------------------------
		case eOpening_Raid.Battle:
			// Clearing m_bOpening and setting m_eStep to Idle ends the opening. m_fAutoTimer gets
			// two seconds before automatic play resumes.
			RaidBoss.ActCtrl.Action( eAniType.Idle, false );

			ShowBattleMsg();
			m_fAutoTimer = 2f;
			m_eStep = eStep.Idle;
			m_bOpening = false;
			break;
		}
	}

	/// <summary>
	/// Runs the real-time raid opening one step per call. Start shows the meet-boss banner and
	/// frames the boss. Focus_0 and Focus_1 move the camera. EnterDungeon runs the living allies to
	/// their battle spots. Appear lifts RaidBoss to height 7, and Land lowers it frame by frame.
	/// Battle snaps every unit into place and reports readiness. Each step stores the next
	/// eOpening_RealRaid value in m_nOpeningType.
	/// </summary>
	public static void ProcOpening_RealRaid()
	{
		switch( (eOpening_RealRaid)m_nOpeningType )
		{
		//---------------------------------
		//	보스 등장
		//---------------------------------
		case eOpening_RealRaid.Start:
			if(Boss != null)
				Boss.ActCtrl.Action( eAniType.Provoke, false );
			m_ActorCamera.root.transform.position = new Vector3(0f, 4.571f, 21.495f);
			m_ActorCamera.cam.transform.rotation = Quaternion.Euler (new Vector3 (10f, 0f, 0f));
			m_ActorCamera.ctrl.Fov ( 70f, 5f);
			m_ActorCamera.cam.fieldOfView = 70f;
			m_ActorCamera.ctrl.Animate(new Vector3(0f, 4.15f, 23.7f), Quaternion.Euler( new Vector3 ( 10f, 0f, 0f) ), 70f, 1.5f, 1.5f, 28f);

			// The three banner parts slide in from Screen.width to the origin over half a second.
			// Their delays are 0.2, 0.1 and 0, so the background lands first, then the area, then
			// the name.
			TweenPosition tp	= TweenPosition.Begin(m_CpUI_Battle.m_goMeetBoss_Name, 0.5f, new Vector3(0f, 0f, 0f));
			tp.from				= new Vector3((float)Screen.width, 0f, 0f);
			tp.delay			= 0.2f;
			tp.method			= UITweener.Method.EaseOut;

			tp					= TweenPosition.Begin(m_CpUI_Battle.m_goMeetBoss_Area, 0.5f, new Vector3(0f, 0f, 0f));
			tp.from				= new Vector3((float)Screen.width, 0f, 0f);
			tp.delay			= 0.1f;
			tp.method			= UITweener.Method.EaseOut;

			tp					= TweenPosition.Begin(m_CpUI_Battle.m_goMeetBoss_BG, 0.5f, new Vector3(0f, 0f, 0f));
			tp.from				= new Vector3((float)Screen.width, 0f, 0f);
			tp.method			= UITweener.Method.EaseOut;

			// Queues a slide back out toward Screen.width for each banner part. A part given a
			// larger fourth argument here was given a larger slide-in delay above.
			CpTweenCmd.Position(m_CpUI_Battle.m_goMeetBoss_Name, 0.5f, new Vector3((float)Screen.width,0f,0f), 2.2f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
			CpTweenCmd.Position(m_CpUI_Battle.m_goMeetBoss_Area, 0.5f, new Vector3((float)Screen.width,0f,0f), 2.15f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
			CpTweenCmd.Position(m_CpUI_Battle.m_goMeetBoss_BG, 0.5f, new Vector3((float)Screen.width,0f,0f), 2.1f, UITweener.Method.EaseOut, UITweener.Style.Once, false);

			m_CpUI_Battle.m_goMeetBoss.SetActive(true);
			m_CpUI_Battle.ProcMeetBoss();

			m_nOpeningType = (int)eOpening_RealRaid.Focus_0;
			m_fOpeningStepDelay = 1.7f;
			break;
		//---------------------------------
		//	보스 등장 1/2
		//---------------------------------
		case eOpening_RealRaid.Focus_0:
			m_ActorCamera.ctrl.Animate(new Vector3(0f, 3.49f, 20.69f), Quaternion.Euler( new Vector3 ( 347.9f, 0f, 0f) ), 70f, 5f, 2f, 28f);
			m_nOpeningType = (int)eOpening_RealRaid.Focus_1;
			m_fOpeningStepDelay = 2.75f;
			break;
		
		//---------------------------------
		//	보스 등장 2/2
		//---------------------------------
		case eOpening_RealRaid.Focus_1:
			m_ActorCamera.ctrl.Animate(new Vector3(0f, ENDLESS_DELAY_3, -24.16f), Quaternion.Euler( new Vector3 ( 10f, 0f, 0f) ), 70f, 30f, 2f, 28f);
			m_nOpeningType = (int)eOpening_RealRaid.EnterDungeon;
			m_fOpeningStepDelay = 2.7f;
			break;

		//---------------------------------
		//	던전 입장
		//---------------------------------
		case eOpening_RealRaid.EnterDungeon:
			SoundMgr.PlayUIEffectSound("move");

			CUnit unit = null;
			// Dead or missing allies are skipped. A living ally's run effect is switched on only
			// when the graphic type is below 1.
			int nCnt = UnitMgr.GetAllyCnt();
			for(int i = 0; i < nCnt; i++)
			{
				unit = UnitMgr.GetAllyAt(i);
				if(unit == null || unit.UnitState == eUnitState.Die ) continue;
				unit.ActCtrl.MoveToPos( GetBattlePos( unit.UnitType, unit.m_ePartyPos ), 7.0f, 0f, CpActCtrl.eMoveStyle.AttackToTarget, false);
				if(unit.m_RunEffect != null)
					if(Option.GetGraphicType() < 1)
						CpTweenCmd.Active( unit.gameObject, unit.m_RunEffect, true, 0f, false);
			}

			// The camera follows the allies along the z axis while they run.
			m_ActorCamera.ctrl.MoveToPos( new Vector3(0f, ENDLESS_DELAY_3, -5f), 6f, 0f );
			m_nOpeningType = (int)eOpening_RealRaid.Appear;
			m_fOpeningStepDelay = 2f;
			break;

		//---------------------------------
		//	거대 용 등장
		//---------------------------------
		case eOpening_RealRaid.Appear:
			m_ActorCamera.ctrl.Animate(new Vector3(0f, 3.89f, -6.17f), Quaternion.Euler( new Vector3 ( 33.73f, 0f, 0f) ), 70f, 5f, 5f, 28f);
			CpBound.Play(m_ActorCamera.cam.gameObject, new Vector3(1f, 0f, 0f), 100f, 0.2f, 60);

			// The boss starts at x 0, height 7, z 2. The delay of 0 makes Land run on the very
			// next call.
			if(RaidBoss != null )
				RaidBoss.Position = new Vector3(0,7f,2f);

			m_nOpeningType = (int)eOpening_RealRaid.Land;
			m_fOpeningStepDelay = 0f;
			break;

		//---------------------------------
		//	착지 
		//---------------------------------
		case eOpening_RealRaid.Land:
			// Each pass lowers the boss by deltaTime times 2 and keeps the delay at 0, so Land
			// repeats until the boss reaches the ground. Falling from 7 takes about 3.5 seconds of
			// scaled time.
			if(RaidBoss != null)
			{
				if(RaidBoss.Position.y > 0.0f)
				{
					float fDownSpeed = Time.deltaTime * 2f;
					RaidBoss.Position = new Vector3(0,RaidBoss.Position.y - fDownSpeed ,2f);
					m_fOpeningStepDelay = 0f;
				}
				else
				{
					// The last subtraction can overshoot below zero, so the height is snapped to
					// exactly 0 before battle.
					RaidBoss.Position = new Vector3(0,0f,2f);
					m_nOpeningType = (int)eOpening_RealRaid.Battle;
					ShowBattleMsg();
					m_fOpeningStepDelay = 2.5f;
				}
			}
			else
			{
				// With no RaidBoss the descent is skipped, and the battle message and delay match
				// the landed case.
				m_nOpeningType = (int)eOpening_RealRaid.Battle;
				ShowBattleMsg();
				m_fOpeningStepDelay = 2.5f;
			}
			break;
		
		//---------------------------------
		//	전투 시작
		//---------------------------------
		case eOpening_RealRaid.Battle:
			
			{
				// Living allies stop moving and are placed exactly at GetBattlePos, so the result
				// does not depend on how far they got in EnterDungeon.
				int nAllyCnt = UnitMgr.GetAllyCnt();
				CUnit Ally = null;
				for(int i = 0; i < nAllyCnt; i++)
				{
					Ally = UnitMgr.GetAllyAt(i);
					if(Ally == null || Ally.UnitState == eUnitState.Die)continue;
					Ally.ActCtrl.StopMove();
					Ally.Position = GetBattlePos( Ally.UnitType, Ally.m_ePartyPos );
					Ally.ActCtrl.Action( eAniType.Idle, false );
				}
			}
			
			if(RaidBoss != null)
			{
				RaidBoss.Position = new Vector3(0f,0f,2f);
				RaidBoss.ActCtrl.Action( eAniType.Idle, false );
			}
			
			// While RealTimeRaid.m_bBattleStart is false, the AI is set with false, the waiting
			// message is shown, and READY_COMPLETE is sent with this client's indun index.
			// Otherwise the AI is set with true straight away.
			if( RealTimeRaid.m_bBattleStart == false ){
				RealTimeRaid.UpdateAISet(false);
				CenterMsg.Show(KW.Get("STR_RAID_STRING03"));
				RealTimeRaid.UpdateAISet(false);
				
				// 완료 패킷 보내자
				INDUN_READY_COMPLETE_REQ_C_TO_S Packet = new INDUN_READY_COMPLETE_REQ_C_TO_S(true);
				Packet.nInDunIdx = RealTimeRaid.m_nIndunIdx;
				Net.Send( LINE.BATTLE, MSGT.RAID, (int)eColosseumMsg.READY_COMPLETE, Packet );
			}
			else{
				RealTimeRaid.UpdateAISet(true);
			}
			
			m_ActorCamera.root.transform.position				= new Vector3(12.5f, 14f, 5.77f);
			m_ActorCamera.cam.transform.rotation				= Quaternion.Euler( new Vector3 (44.5f, 246f, 0f ) );
			m_ActorCamera.ctrl.Fov( 25f, 5f);
			m_ActorCamera.cam.fieldOfView						= 25f;
			
			Update_AutoForcusOnUnit(new Vector3(10f, 10.78f, 4.45f), 5f, false);
			
			// CNT has no case in this switch, so calls after the opening do nothing until
			// m_nOpeningType is set again.
			m_nOpeningType = (int)eOpening_RealRaid.CNT;
			m_bOpening = false;
			break;
		}
	}

	///<summary> 방어던전에서 사용자 직접 스킬 시전 스킬 사용 </summary>
	public static void UseDefenseSkill(CSkillData tbl)
	{
		// Casts a table skill with no casting unit. Targets are chosen around the area-effect
		// object's position, and the hit is sent with a null caster. vDir is passed by ref, so
		// SelectSkillTargets may change it. The cooldown is then written to the defense skill slot
		// that DefenseDungeon.DefenseSkillIdx returns for this skill.
		if(tbl == null) return;

		List<CUnit>	aTarget = new List<CUnit>();
		Vector3	vDir = SkillAreaEffect.m_goAreaEffect.transform.position;

		CUnit.SelectSkillTargets(null, tbl, aTarget,ref vDir, false, true );
		CUnit.ProcSendActSkillHit(null, aTarget, byte.MaxValue, tbl, 1);

		//쿨타임 적용시키기
		int SkillIdx = DefenseDungeon.DefenseSkillIdx(tbl);
		DefenseDungeon.m_aDefenseSkill[SkillIdx].fCooltime = tbl.fCooltime;
	}

	/// <summary>
	/// Ends the current battle and returns true on every path. Guild raids always report a win. In
	/// the story tutorial no packet is sent: living allies heal, the encounter index goes up and
	/// the stage returns to Explore. HallOfHeroes sends a room reward request with enemy snapshots
	/// and accumulated damage. Every other stage type first refreshes the perfect-clear flag, then
	/// sends survivor, kill, perfect-clear and damage figures.
	/// </summary>
	public static bool ProcSendBattleReward(bool bWin, bool bGiveUpEndless = false)
	{
		if(m_Stage.tbl.StageType == eStageType.GuildRaid) bWin = true;

		if(Tutorial.m_bStoryTutorial)
		{
			// 튜토리얼 전투는 승리로 간주하고, 다시 탐험으로 돌아가게 만든다.
			
			// 일단 회복
			int allyCnt = UnitMgr.GetAllyCnt();
			for(int i=0; i<allyCnt; ++i)
			{
				CUnit unit = UnitMgr.GetAllyAt(i);
				if(unit == null) continue;
				// Only allies still above 0 HP are reset and healed, so fallen allies stay down.
				if(unit.m_nCurHealth > 0)
				{
					unit.ActCtrl.Action(eAniType.Idle, false);
					unit.ActCtrl.StopMove();
					unit.BattleRecoverHP(eRecoverType.Battle);	// 체력 100%회복
				}
			}

			// 몬스터 조우 횟수 증가
			++m_nMobIdx;


			// 전투에서 탐험으로 되돌림
			m_fCurExploreDist = 5f;
			// The explore distance is reset to 5 before the state change. Both timers give two
			// seconds before automatic play and restart proceed.
			ProcChangeState(eState.Explore);
			m_fAutoTimer = 2f;
			m_fReStartTimer = 2f;

			// 전투 끝냄, 보상 요청안함.
			m_bBattle = false;
			return true;
		}

		// 인게임 튜토리얼이면 서버에 전투결과를 날리지 않는다.
		switch(m_Stage.tbl.StageType)
		{
			case eStageType.HallOfHeroes:
			{
				BATTLE_ROOM_REWARD_REQ_C_TO_S Packet = new BATTLE_ROOM_REWARD_REQ_C_TO_S(true);
				Packet.byWin = (byte)(bWin ? 1 : 0);
			
				int MobCnt = UnitMgr.GetEnemyCnt();
				for(int i = 0; i < MobCnt; i++)
				{
					CUnit CurMob = UnitMgr.GetEnemyAt(i);
					// Enemies past index 5 are not reported. A null enemy slot is still sent, as
					// zero HP, level and index.
					if(i >= 6) break;
					if(CurMob != null)
					{
						Packet.aMobGenInfo[i].m_nHp = CurMob.m_nCurHealth;
						Packet.aMobGenInfo[i].m_byLv = CurMob.Info.data.byLevel;
						Packet.aMobGenInfo[i].m_wIdx = CurMob.Info.data.wIdx;
					}
					else
					{
						Packet.aMobGenInfo[i].m_nHp = 0;
						Packet.aMobGenInfo[i].m_byLv = 0;
						Packet.aMobGenInfo[i].m_wIdx = 0;
					}
				}

				Packet.nAccumDmg = BattleRecord.m_nAccumDmg;

				Net.Send( LINE.GAME,MSGT.BATTLE,21, Packet );
			
				// 전투 끝냄, 보상 요청함.
				m_bBattle = false;
				
				if(m_eHighlight != eHighlight.CNT)
					ProcHighlight(eHighlight.End);
			}
				break;
			default:
			{
				// This call uses the default arguments (null actor, CNT type, no boss kill). So
				// only All_Survive, Party_Make_Mon, Not_All_Mem and Keep_Party_Hp are checked
				// again here. The rules tied to a skill user return early and keep their value.
				PerfectClear.UpdatePerfectClear();

				BATTLE_REWARD_REQ_C_TO_S Packet = new BATTLE_REWARD_REQ_C_TO_S(true);
				Packet.byWin = (byte)(bWin ? 1 : 0);
				
				// Counts allies above 0 HP.
				Packet.byAllySurviveCnt = 0;
				int nAllyCnt = UnitMgr.GetAllyCnt();
				CUnit Ally = null;
				for(int i = 0; i < nAllyCnt; i++)
				{
					Ally = UnitMgr.GetAllyAt(i);
					if(Ally == null || Ally.m_nCurHealth <= 0) continue;
					Packet.byAllySurviveCnt++;
				}
				
				Packet.byMobKillCnt = 0;
				// The Ally variable is reused for enemies. Enemies at 0 HP or below count as
				// kills.
				nAllyCnt = UnitMgr.GetEnemyCnt();
				Ally = null;
				for(int i = 0; i < nAllyCnt; i++)
				{
					Ally = UnitMgr.GetEnemyAt(i);
					if(Ally == null || Ally.m_nCurHealth > 0) continue;
					Packet.byMobKillCnt++;
				}
				
				Packet.byPerfectClear = PerfectClear.IsPerfectClear();
	
				// 스테이지 경험치 추가
				Packet.nAccuDamageInStage = m_nAllyAccuDamage;
				Packet.byGiveUpEndless = (byte)(bGiveUpEndless ? 1 : 0);

				if(m_Stage.tbl.StageType == eStageType.EndlessDungeon)
				{
					// Playtime is the time since the endless start plus earlier accumulated time.
					// Example: start at 100 s, now 160 s, 30 s accumulated gives 90 s, sent as
					// 90000 ms.
					TimeSpan tSpan = TimeSpan.FromSeconds( Time.time - m_fEndlessDungeonStartTime + m_fEndlessDungeonAccumulateTime);
					Packet.nPlaytime = (long)(tSpan.TotalMilliseconds);
				}
				
				NETWORK.Net.Send(NETWORK.LINE.GAME, MSGT.BATTLE, (int)MSGT_BATTLE._BATTLE_REWARD_REQ_C_TO_S, Packet);
				
				// 전투 끝냈음
				m_bBattle = false;
				
				// The highlight is ended only when one is active, since CNT marks no highlight.
				if(m_eHighlight != eHighlight.CNT)
					ProcHighlight(eHighlight.End);
			}
				break;
		}

		return true;
	}

    /// <summary>
    /// Runs one step of the lose tutorial per call, with type naming the step. Each step stores the
    /// next one in m_eLoseTutorialType with a delay in m_fLoseTutorialDelay. The order is Rin,
    /// Start, Revival, Ment and Battle. Battle sets the type to CNT and clears m_bLoseTutorial.
    /// Passing CNT does nothing.
    /// </summary>
    public static void LoseTutorial(eLoseTutorialType type)
    {
        if (type == eLoseTutorialType.CNT) return;

        switch (type)
        {
            case eLoseTutorialType.Rin:
                {
                    m_eLoseTutorialType = eLoseTutorialType.Start;
                    m_bLoseTutorial = true;
                    m_fLoseTutorialDelay = 0.5f;

                    // Finds the largest local x among enemies that can still fight, starting from
                    // -50. The tutorial unit is placed 2 units past it at z 0. Example: enemies at
                    // x 3 and 6 put it at x 8. With no such enemy it stands at -48.
                    Vector3 Pos = new Vector3(-50f, 0, 0);
                    CUnit EnemyUnit;
                    int MobCnt = UnitMgr.GetEnemyCnt();
                    for (int i = 0; i < MobCnt; ++i)
                    {
                        EnemyUnit = UnitMgr.GetEnemyAt(i);
                        if (EnemyUnit == null) continue;
                        if (EnemyUnit.CanBattle() == false) continue;

                        if (EnemyUnit.gameObject.transform.localPosition.x > Pos.x)
                        {
                            Pos = EnemyUnit.gameObject.transform.localPosition;
                        }
                    }
                    Pos.x += 2.0f;
                    Pos.z = 0;
                    if (m_LoseTutorialUnit != null)
                    {
                        m_LoseTutorialUnit.Pause(true);
                        m_LoseTutorialUnit.ActCtrl.Action(eAniType.Idle, false);
                        m_LoseTutorialUnit.gameObject.transform.localPosition = Pos;
                        m_LoseTutorialUnit.gameObject.SetActive(true);
                    }
                }
                break;

            case eLoseTutorialType.Start:
                m_eLoseTutorialType = eLoseTutorialType.Revival;
                m_fLoseTutorialDelay = 3f;
                if (m_LoseTutorialUnit != null)
                {
                    // Plays the helper unit's skill_06 animation at half speed.
                    m_LoseTutorialUnit.ActCtrl.m_Animation["skill_06"].speed = 0.5f;
                    m_LoseTutorialUnit.ActCtrl.m_Animation.Play("skill_06");
                }
                break;

            case eLoseTutorialType.Revival:
                m_eLoseTutorialType = eLoseTutorialType.Ment;
                m_fLoseTutorialDelay = 1f;
                {
                    int count = UnitMgr.GetEnemyCnt();
                    CUnit EnemyUnit;
                    for (int i = 0; i < count; ++i)
                    {
                        EnemyUnit = UnitMgr.GetEnemyAt(i);
                        if (EnemyUnit == null) continue;
                        if (EnemyUnit.CanBattle() == false) continue;

                        // Enemies that can fight are paused and hidden. Battle later shows only
                        // enemies that pass the same CanBattle test.
                        EnemyUnit.Pause(true);
                        EnemyUnit.ActCtrl.Action(eAniType.Idle, false);
                        EnemyUnit.gameObject.SetActive(false);
                    }

                    count = UnitMgr.GetAllyCnt();
                    CUnit AllyUnit;
                    for (int i = 0; i < count; ++i)
                    {
                        AllyUnit = UnitMgr.GetAllyAt(i);
                        if (AllyUnit != null)
                        {
                            // Each ally hits itself with the Tutorin01 skill, stays paused and
                            // gets nSpecial set to 1500. UpdateSpecialGage then redraws the gauge
                            // from that value.
                            CUnit.ProcSendActSkillHit(AllyUnit, AllyUnit, byte.MaxValue, SkillTbl.GetData("Tutorin01"), 1);
                            AllyUnit.Pause(true);
                            AllyUnit.Info.data.nSpecial = 1500;
                            UpdateSpecialGage(AllyUnit);
                        }
                    }
                }
                break;

            case eLoseTutorialType.Ment:
                m_eLoseTutorialType = eLoseTutorialType.Battle;
                m_fLoseTutorialDelay = 1f;
                Tutorial.StartTutorial(eTutorial_0.Lose_Tutorial1);
                break;

            case eLoseTutorialType.Battle:
                // Hands control back to normal battle: the state is Battle, the step is Idle and
                // m_bBattle is true.
                ProcHighlight(eHighlight.End);
                m_eLoseTutorialType = eLoseTutorialType.CNT;
                m_bLoseTutorial = false;
                m_fLoseTutorialDelay = 10f;
                m_eState = eState.Battle;
                m_eStep = eStep.Idle;
                m_bBattle = true;
                if (m_LoseTutorialUnit != null)
                {
                    m_LoseTutorialUnit.gameObject.SetActive(false);
                    // Release runs before the object is destroyed. The field is then cleared so no
                    // later call can use the destroyed unit.
                    m_LoseTutorialUnit.Release();
                    GameObject.Destroy(m_LoseTutorialUnit.gameObject);
                    m_LoseTutorialUnit = null;
                }

                {
                    int count = UnitMgr.GetAllyCnt();
                    CUnit AllyUnit;
                    for (int i = 0; i < count; ++i)
                    {
                        AllyUnit = UnitMgr.GetAllyAt(i);
                        if (AllyUnit != null)
                        {
                            AllyUnit.Pause(false);
                        }
                    }

                    count = UnitMgr.GetEnemyCnt();
                    CUnit EnemyUnit;
                    for (int i = 0; i < count; ++i)
                    {
                        EnemyUnit = UnitMgr.GetEnemyAt(i);
                        if (EnemyUnit == null) continue;
                        if (EnemyUnit.CanBattle() == false) continue;

                        EnemyUnit.gameObject.SetActive(true);
                        EnemyUnit.Pause(false);
                    }
                }
                break;
            default:
                break;
        }
    }

	public static void ProcHideObject()
	{
		// Acts only during battle in TrialTower stages that have a hideable map object. Camera
		// style TrialTower_1 hides the object, and any other style shows it.
		if(m_eState != eState.Battle) return;
		// 가리면 안되는 맵일 경우
		if(m_CameraHideMap == null) return;
		if(m_Stage.tbl.StageType != eStageType.TrialTower) return;

		if(m_eBCamStyle_TrialTower == eBattleCameraStyle.TrialTower_1)
		{
			// 가린다
			m_CameraHideMap.SetActive(false);
		}
		else
		{
			// 안 가린다
			m_CameraHideMap.SetActive(true);
		}
    }

	/// <summary>
	/// An nType of 1 or more turns circle shadows off; 0 or less turns them on. Units without a
	/// circle shadow are left alone. ApplyUnitShader still runs for every non-null ally and enemy.
	/// </summary>
	public static void SetShadowOption(int nType)
	{
        CUnit Unit;
		int nCnt = UnitMgr.GetAllyCnt();
        for (int i = 0; i < nCnt; i++)
        {
            Unit = UnitMgr.GetAllyAt(i);
            if (Unit == null) continue;
            if (Unit.m_CircleShadow != null)
            {
                if (nType >= 1)
                    Unit.Active_Shadow(false);
                else
                    Unit.Active_Shadow(true);
            }
            Unit.ApplyUnitShader();
        }
        nCnt = UnitMgr.GetEnemyCnt();
        for (int i = 0; i < nCnt; i++)
        {
            Unit = UnitMgr.GetEnemyAt(i);
            if (Unit == null) continue;
            if (Unit.m_CircleShadow != null)
            {
                if (nType >= 1)
                    Unit.Active_Shadow(false);
                else
                    Unit.Active_Shadow(true);
            }
            Unit.ApplyUnitShader();
        }
	}

	public static void SkillAreaTooltip( bool bShow, CSkillData tbl = null )
	{
		// Does nothing before the battle UI exists.
		if( m_CpUI_Battle == null ) return;
		
		m_CpUI_Battle.UpdateUI_SkillAreaTooltip(bShow, tbl);
	}
	
	/// <summary>
	/// Raises each non-null enemy's level by one through Info.SetLevel. Calling it twice raises
	/// levels by two.
	/// </summary>
	public static void GuildRaidEnemyPowerUp()
	{
		CUnit EnemyCrnt;
		int enemyCnt = UnitMgr.GetEnemyCnt();
		
		// 레벨을 사용하여 보공을 좀더 업해준다.
		for(int i = 0; i < enemyCnt; ++i)
		{
			EnemyCrnt = UnitMgr.GetEnemyAt(i);
			if(EnemyCrnt == null) continue;
			
			int nLevelGab = EnemyCrnt.Info.data.byLevel;
    		++nLevelGab;
			EnemyCrnt.Info.SetLevel(nLevelGab);
		}
	}
}

///<summary> 퍼펙트 클리어에 대한 정보 </summary>
public class PerfectClear
{
	/// <summary>
	/// 1 means the stage's perfect-clear condition currently holds, and 0 means it does not.
	/// </summary>
	private static byte				m_byPerfectClear; //아군 파티원 퍼펙트 클리어 판별 여부(0)미클리어,(1)클리어

	/// <summary>
	/// Resets the flag to 0 and then seeds it from the stage's clear rule. None_Active and
	/// None_Special start at 1 because they fail only when a skill is used. The other listed rules
	/// start at 0 and must be earned through UpdatePerfectClear. If no stage table is loaded, the
	/// flag stays 0.
	/// </summary>
	public static void Init()
	{
		m_byPerfectClear = 0;
		
		if(Stage.m_Stage == null || Stage.m_Stage.tbl == null) return;
		
		switch(Stage.m_Stage.tbl.nClearProc)
		{
		case eStageClearType.None://아무조건 없음
		case eStageClearType.All_Survive://아군 모두 생존
		case eStageClearType.Keep_Party_Hp://특정 체력 유지 영웅 유닛만 판별
		case eStageClearType.Not_All_Mem://파티원 모두 출전했는가 체크
		case eStageClearType.Kill_Boss_Skill://보스 액티브 스킬로 처치
		case eStageClearType.Kill_Boss_Special://보스 스페셜 스킬로 처치
		case eStageClearType.Party_Make_Mon://아군에 몬스터 타입 유닛 출전) 시 실패
			m_byPerfectClear = 0;
			break;
		case eStageClearType.None_Active://액티브 스킬을 아군 누군가가 사용하면 실패
		case eStageClearType.None_Special://스페셜 스킬을 아군 누군가가 사용하면 실패
			m_byPerfectClear = 1;
			break;
		}
	}
	
	/// <summary>
	/// Party-state rules rescan the allies and set the flag either way. Event rules react to one
	/// action by actor. None_Active and None_Special can only lower the flag. Kill_Boss_Skill and
	/// Kill_Boss_Special can only raise it. After Init, nothing but another Init reverses either of
	/// these.
	/// </summary>
	public static void UpdatePerfectClear(CUnit actor = null, eActResultType type = eActResultType.CNT, bool bKillBoss = false)
	{
		if(Stage.m_Stage == null || Stage.m_Stage.tbl == null) return;
		
		switch(Stage.m_Stage.tbl.nClearProc)
		{
		case eStageClearType.All_Survive://아군 모두 생존
		{
			int nAllyCnt = UnitMgr.GetAllyCnt();
			CUnit Ally = null;
			for(int i = 0; i < nAllyCnt; i++)
			{
				Ally = UnitMgr.GetAllyAt(i);
				// Any non-null ally at 0 HP or below fails the rule. Otherwise the flag becomes 1.
				if( Ally != null && Ally.m_nCurHealth <= 0) 
				{
					m_byPerfectClear = 0;
					return ;
				}
			}
			m_byPerfectClear = 1;
		}
			break;
		case eStageClearType.Party_Make_Mon://아군에 몬스터 타입 유닛 출전) 시 실패
		{
			int nAllyCnt = UnitMgr.GetAllyCnt();
			CUnit Ally = null;
			for(int i = 0; i < nAllyCnt; i++)
			{
				Ally = UnitMgr.GetAllyAt(i);
				// The flag becomes 1 only when every ally with a table is a Monster or Pet type.
				// Allies without a table are ignored.
				if( Ally != null && Ally.Tbl != null && Ally.Tbl.unitDataType != eUnitDataType.Monster && Ally.Tbl.unitDataType != eUnitDataType.Pet ) 
				{
					m_byPerfectClear = 0;
					return ;
				}
			}
			m_byPerfectClear = 1;
		}
			break;
		case eStageClearType.Not_All_Mem://파티원 모두 출전했는가 체크
		{
			// fClearProc is cut to an int, and the count of non-pet allies must equal it exactly.
			// Example: 4.0 with four such allies gives 1, and with three gives 0.
			int nChk =  (int)Stage.m_Stage.tbl.fClearProc;
			
			int nAllyCount = 0;
			int nAllyCnt = UnitMgr.GetAllyCnt();
			CUnit Ally = null;
			for(int i = 0; i < nAllyCnt; i++)
			{
				Ally = UnitMgr.GetAllyAt(i);
				if( Ally != null && Ally.Tbl != null && Ally.Tbl.unitDataType != eUnitDataType.Pet  ) 
				{
					nAllyCount++;
				}
			}
			if( nAllyCount == nChk )m_byPerfectClear = 1;
			else m_byPerfectClear = 0;
			
		}
			break;
		case eStageClearType.Keep_Party_Hp://특정 체력 유지 영웅 유닛만 판별
		{
			// Every non-pet ally's HP ratio must reach fClearProc. Example: with threshold 0.3,
			// allies at 0.5 and 0.25 give 0.
			float fChk =  Stage.m_Stage.tbl.fClearProc;
			float fChk1 = 0f;
			
			int nAllyCnt = UnitMgr.GetAllyCnt();
			CUnit Ally = null;
			for(int i = 0; i < nAllyCnt; i++)
			{
				Ally = UnitMgr.GetAllyAt(i);
				if( Ally != null && Ally.Tbl != null && Ally.Tbl.unitDataType != eUnitDataType.Pet  ) 
				{
					// When Health_Max is 0, fChk1 keeps the value from the previous ally, or 0f for
					// the first one. A later ally can then be judged on another unit's ratio.
					if( Ally.Ability[ (int)eAbility.Health_Max ] != 0 )
					{
						// Ability is a float array, so this is a float division: 250 of 1000 HP
						// gives 0.25, and the threshold is compared with that ratio.
						fChk1 = Ally.m_nCurHealth / Ally.Ability[ (int)eAbility.Health_Max ];
					}
					if( fChk1 < fChk ) 
					{
						m_byPerfectClear = 0;
						return ;
					}
				}
			}
			m_byPerfectClear = 1;
		}
			break;
		case eStageClearType.None_Active://액티브 스킬을 아군 누군가가 사용하면 실패
		{
			if(actor == null || actor.Tbl == null) return;
			// Only non-pet allies using eSkill_0 or eSkill_1 count. Enemies, pets and units
			// without a table leave the flag as it is.
			if(actor.UnitType != eUnitType.Ally || actor.Tbl.unitDataType == eUnitDataType.Pet) return;
			if( type == eActResultType.eSkill_0 || type == eActResultType.eSkill_1 )
			{
				m_byPerfectClear = 0;
			}
		}
			break;
		case eStageClearType.None_Special://스페셜 스킬을 아군 누군가가 사용하면 실패
		{
			if(actor == null || actor.Tbl == null) return;
			if(actor.UnitType != eUnitType.Ally || actor.Tbl.unitDataType == eUnitDataType.Pet) return;
			if( type == eActResultType.eSkill_Sp_0 )
			{
				m_byPerfectClear = 0;
			}
		}
			break;
		case eStageClearType.Kill_Boss_Skill://보스를 액티브 스킬로 처치
		{
			// The flag is raised only on the boss kill itself, when a non-pet ally lands it with
			// an active skill.
			if(bKillBoss == false)return;
			if(actor == null || actor.Tbl == null) return;
			if(actor.UnitType != eUnitType.Ally || actor.Tbl.unitDataType == eUnitDataType.Pet) return;
			if( type == eActResultType.eSkill_0 || type == eActResultType.eSkill_1 )
			{
				m_byPerfectClear = 1;
			}
		}
			break;
		case eStageClearType.Kill_Boss_Special://보스를 스페셜 스킬로 처치
		{
			// The same as the rule above, but the killing blow must be eSkill_Sp_0.
			if(bKillBoss == false)return;
			if(actor == null || actor.Tbl == null) return;
			if(actor.UnitType != eUnitType.Ally || actor.Tbl.unitDataType == eUnitDataType.Pet) return;
			if( type == eActResultType.eSkill_Sp_0 )
			{
				m_byPerfectClear = 1;
			}
		}
			break;
		}
	}

	/// <summary>
	/// Returns the stored byte, which every path shown here sets to 0 or 1.
	/// </summary>
	public static byte IsPerfectClear()
	{
		return m_byPerfectClear;
	}
}
