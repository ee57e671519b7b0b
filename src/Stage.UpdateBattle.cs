/*
 * Drives the battle-phase state machine for a stage: meeting enemies, running the tutorial script,
 * entering, holding and leaving a battle, and keeping the side-scrolling camera framed on living
 * units. Each Update_* method is called once per frame for the current m_eState and branches on
 * m_eStep (Enter, Idle, Exit). The Exit step copies m_eNextState into m_eState and resets the step
 * to Enter. Camera tracking shares the static front/back X fields and m_fCurExploreDist: camera X
 * is the negated explore distance. Update_SetMeetPos seeds these fields, and
 * Update_AutoForcusOnBattle then updates them frame by frame.
 */
using UnityEngine;

public partial class Stage
{
	//=================================================================================================
	// Member methods
	//=================================================================================================
	static void Update_MeetEnemy_Default()
	{
		// Meet-enemy flow for most stage types: Enter spawns the wave and may start the boss
		// intro, Idle waits for intros to finish and then places the camera, and Exit moves on to
		// m_eNextState.
		switch (m_eStep)
		{
			case eStep.Enter:
				{
					// m_EnemyMeetDelay gates entry, so enemies are not created until that time has
					// passed.
					if (m_EnemyMeetDelay > Time.time)
					{
						return;
					}

					m_bExplore = false;

					ProcCreateEnemy();

					// The boss intro runs only on the last step of a boss stage (CurProcCnt equals
					// nStepCnt) and only when a Boss unit was actually created.
					if (m_Stage.tbl.bossType == eBossType.Boss && m_Stage.CurProcCnt == m_Stage.tbl.nStepCnt && Boss != null)
					{
						// 몬스터끼리 대사는 없다.
						ShowHeadInfo_AllUnit(false, false, false, true);
						// A 4 second delay covers the intro when the boss has no Provoke motion.
						// m_bMeetBoss tells Idle to restore head info and the camera afterwards.
						m_EnemyMeetDelay = Time.time + 4f;
						m_bMeetBoss = true;

						UIMgr.Show(eUI.Battle, 2);

						// Real-time raids skip the intro camera move and the Provoke action. Idle
						// handles this with its own RealTimeRaid check.
						if (m_Stage.tbl.StageType != eStageType.RealTimeRaid)
						{
							m_CpUI_Battle.ProcMeetBoss();
							m_ActorCamera.ctrl.ProcBossShowMove();
							Boss.ActCtrl.Action(eAniType.Provoke);
						}
					}
					else
					{
						switch (m_Stage.tbl.StageType)
						{
							// Trial towers wait one second before placing the meet camera. Idle
							// checks this delay in its TrialTower branch.
							case eStageType.TrialTower: m_EnemyMeetDelay = Time.time + 1f; break;
						}
					}

					m_eStep = eStep.Idle;
				}
				break;

			case eStep.Idle:
				{
					// While the opening sequence reports that it is still running, nothing else in
					// Idle proceeds.
					if (Update_MeetEnemy_Opening())
					{
						return;
					}
					if (m_Stage.tbl.bossType == eBossType.Boss)
					{
						if (m_Stage.CurProcCnt == m_Stage.tbl.nStepCnt)
						{
							// 보스가 존재하면서 보스의 Provoke 모션이 있을 경우는 보스가 도도도착 후 도발할때까지 기다려 준다. 아니라면 도도도착 시간만큼 기다린다.
							if (Boss == null || Boss.ActCtrl.HaveProvokeMotion())
							{
								// 실시간 레이드에서는 전진 명령 후 다음 스테이지로 가기 전까지 Provoke 를 하지 않으므로.. Boss.ActCtrl.IsProvokeEnd() 리턴값이 계속 false 라서.. Endless Loop 에 빠지게 된다.
								// 그래서 RealTimeRaid 일 경우에는 게임시작 되었을 경우에만 Provoke 를 본 것으로 하고, IsProvokeEnd 를 리턴받지 않는다.
								if ((m_Stage.tbl.StageType != eStageType.RealTimeRaid || RealTimeRaid.m_bBattleStart == false) && Boss != null && !Boss.ActCtrl.IsProvokeEnd())
								{
									return;
								}
							}
							else
							{
								// Reached only when a boss exists but has no Provoke motion, so
								// the 4 second delay from Enter is what gets waited out.
								if (m_EnemyMeetDelay > Time.time)
								{
									return;
								}
							}

							// This runs once per boss meet. In real-time raids only the allies get
							// their head info back.
							if (m_bMeetBoss)
							{
								switch (m_Stage.tbl.StageType)
								{
									case eStageType.RealTimeRaid:
										ShowHeadInfo_Ally(true, true, false, false);
										break;
									default:
										ShowHeadInfo_AllUnit(true, true, false, false);
										break;
								}
								InitActorCamera();

								CpUI_Battle.ProcUpdateStageStep(1.5f);

								m_bMeetBoss = false;

								UIMgr.Show(eUI.Battle, 4);
							}
						}
					}

					// Leaving the meet phase is held back while a quest message is on screen.
					if (!CpUI_QuestMent.IsShow())
					{
						switch (m_Stage.tbl.StageType)
						{
							case eStageType.Raid:
								// Raids switch to battle after 3.5 seconds of accumulated frame
								// time, with no meet-position placement. The timer is reset for
								// reuse.
								m_fAutoTimer += Time.deltaTime;
								if (m_fAutoTimer >= 3.5f)
								{
									UIMgr.Show(eUI.Battle, 0);
									ProcChangeState(eState.Battle);
									m_fAutoTimer = 0f;
								}
								break;

							case eStageType.TrialTower:
								if (m_EnemyMeetDelay > Time.time)
								{
									return;
								}
								// Update_SetMeetPos fails until at least one living ally and one
								// living enemy exist, so the state change waits for both sides.
								if (Update_SetMeetPos())
								{
									ProcChangeState(eState.Battle);
								}
								break;

							default:
								if (Update_SetMeetPos())
								{
									ProcChangeState(eState.Battle);
								}
								break;
						}
					}
				}
				break;

			case eStep.Exit:
				{
					m_eState = m_eNextState;
					m_eStep = eStep.Enter;
				}
				break;
		}
	}
	/// <summary>
	/// Scans living, valid allies for their lowest X (front) and highest X (back). Returns false
	/// when none qualify, in which case the front value is still float.MaxValue.
	/// </summary>
	static bool SetFrontAndBackAllyPoisitionX()
	{
		m_fFrontAllyPosX = float.MaxValue;
		m_fBackAllyPosX = float.MinValue;
		for (int i = 0, cnt = UnitMgr.GetAllyCnt(); i < cnt; ++i)
		{
			CUnit cAlly = UnitMgr.GetAllyAt(i);
			if (cAlly == null)
			{
				continue;
			}
			if (cAlly.bValid && cAlly.UnitState != eUnitState.Die)
			{
				if (m_fFrontAllyPosX > cAlly.Position.x)
				{
					m_fFrontAllyPosX = cAlly.Position.x;
				}
				if (m_fBackAllyPosX < cAlly.Position.x)
				{
					m_fBackAllyPosX = cAlly.Position.x;
				}
			}
		}
		if (m_fFrontAllyPosX == float.MaxValue)
		{
			return false;
		}
		return true;
	}
	/// <summary>
	/// Mirror of the ally scan with the directions reversed: enemy front is the highest X and enemy
	/// back is the lowest X. Returns false when no living, valid enemy exists.
	/// </summary>
	static bool SetFrontAndBackEnemyPoisitionX()
	{
		m_fFrontEnemyPosX = float.MinValue;
		m_fBackEnemyPosX = float.MaxValue;
		for (int i = 0, cnt = UnitMgr.GetEnemyCnt(); i < cnt; ++i)
		{
			CUnit cEnemy = UnitMgr.GetEnemyAt(i);
			if (cEnemy == null)
			{
				continue;
			}
			if (cEnemy.bValid && cEnemy.UnitState != eUnitState.Die)
			{
				if (m_fFrontEnemyPosX < cEnemy.Position.x)
				{
					m_fFrontEnemyPosX = cEnemy.Position.x;
				}
				if (m_fBackEnemyPosX > cEnemy.Position.x)
				{
					m_fBackEnemyPosX = cEnemy.Position.x;
				}
			}
		}
		if (m_fFrontEnemyPosX == float.MinValue)
		{
			return false;
		}
		return true;
	}
	/// <summary>
	/// Uses the front values from the two scans, so those scans must have run first. Example: ally
	/// front 8, enemy front 2 gives a gap of 6, a point of 8 - 3 = 5, and m_fCurExploreDist of -5,
	/// so the camera aims at X 5.
	/// </summary>
	public static void SetMeetPosAndCamera()
	{
		float palyerUnitBackPosXAtMeet;
		float gapUnitPosXAtMeet = m_fFrontAllyPosX - m_fFrontEnemyPosX;
		if (gapUnitPosXAtMeet < 0)
		{
			gapUnitPosXAtMeet *= -1f;
		}
		// When the fronts are 15 or more apart, neither the explore distance nor the camera
		// changes.
		if (gapUnitPosXAtMeet < 15)
		{
			palyerUnitBackPosXAtMeet = m_fFrontAllyPosX - gapUnitPosXAtMeet * 0.5f;
			m_fCurExploreDist = palyerUnitBackPosXAtMeet * -1f;

			m_ActorCamera.ctrl.MoveToPos(GetCamPos(), 5f, 0f);
		}
	}
	/// <summary>
	/// Resets the auto-focus limits and sets the previous extremes to opposite infinities. This
	/// makes the first SetFrontAndBackUnitPoisitionX call copy the current extremes into them.
	/// </summary>
	static bool Update_SetMeetPos()
	{
		if (!SetFrontAndBackAllyPoisitionX() || !SetFrontAndBackEnemyPoisitionX())
		{
			return false;
		}
		m_fAutoFoucrsCanMoveBackDistance = 0f;
		m_fAutoFoucrsCanMoveFrontDistance = 0f;
		m_fPrevBackUnitPosX = float.MaxValue;
		m_fPrevFrontUnitPosX = float.MinValue;
		SetMeetPosAndCamera();
		return true;
	}
	/// <summary>
	/// Recomputes the ally and enemy extremes, then takes front as the lowest X and back as the
	/// highest X over all living units. The seeds are the side extremes that face each other.
	/// </summary>
	static bool SetFrontAndBackUnitPoisitionX()
	{
		SetFrontAndBackAllyPoisitionX();
		SetFrontAndBackEnemyPoisitionX();

		m_fFrontUnitPosX = float.MaxValue;
		m_fBackUnitPosX = float.MinValue;

		// The seeds mean front can never exceed max(ally front, enemy back), and back can never
		// fall below min(enemy front, ally back), even if those values are stale or infinite.
		m_fBackUnitPosX = m_fFrontEnemyPosX < m_fBackAllyPosX ? m_fFrontEnemyPosX : m_fBackAllyPosX;
		m_fFrontUnitPosX = m_fFrontAllyPosX > m_fBackEnemyPosX ? m_fFrontAllyPosX : m_fBackEnemyPosX;

		for (int i = 0, cnt = UnitMgr.GetUnitCnt(); i < cnt; ++i)
		{
			CUnit cUnit = UnitMgr.GetUnitAt(i);
			if (cUnit == null)
			{
				continue;
			}
			if (cUnit.bValid && cUnit.UnitState != eUnitState.Die)
			{
				if (m_fFrontUnitPosX > cUnit.Position.x)
				{
					m_fFrontUnitPosX = cUnit.Position.x;
				}
				if (m_fBackUnitPosX < cUnit.Position.x)
				{
					m_fBackUnitPosX = cUnit.Position.x;
				}
			}
		}

		// Prev front only ratchets upward and prev back only downward. Update_AutoForcusOnBattle
		// reads how far the current extremes have moved away from them, then resets them.
		if (m_fPrevFrontUnitPosX < m_fFrontUnitPosX)
		{
			m_fPrevFrontUnitPosX = m_fFrontUnitPosX;
		}
		if (m_fPrevBackUnitPosX > m_fBackUnitPosX)
		{
			m_fPrevBackUnitPosX = m_fBackUnitPosX;
		}

		return true;
	}
	static void SetPrevFrontAndBackPoisitionX()
	{
		m_fPrevBackUnitPosX = m_fBackUnitPosX;
		m_fPrevFrontUnitPosX = m_fFrontUnitPosX;
	}
	/// <summary>
	/// Frames every active unit (dead ones too if bDieUnit) by aiming camPos's direction at the
	/// centre of their bounding box. The result is stored in m_vDefenseCameraSet.
	/// </summary>
	static void Update_AutoForcusOnUnit(Vector3 camPos, float fCamSpeed = 5f, bool bDieUnit = false)
	{
		int i = 0, cnt = UnitMgr.GetUnitCnt();
		CUnit cUnit = null;

		float posX_min = float.MaxValue;
		float posY_min = float.MaxValue;
		float posZ_min = float.MaxValue;

		float posX_max = float.MinValue;
		float posY_max = float.MinValue;
		float posZ_max = float.MinValue;

		for (i = 0; i < cnt; ++i)
		{
			cUnit = UnitMgr.GetUnitAt(i);
			if (cUnit == null || cUnit.gameObject == null || cUnit.gameObject.activeSelf == false)
			{
				continue;
			}
			if (bDieUnit == false && cUnit.UnitState == eUnitState.Die)
			{
				continue;
			}

			if (posX_min > cUnit.gameObject.transform.position.x)
			{
				posX_min = cUnit.gameObject.transform.position.x;
			}
			if (posY_min > cUnit.gameObject.transform.position.y)
			{
				posY_min = cUnit.gameObject.transform.position.y;
			}
			if (posZ_min > cUnit.gameObject.transform.position.z)
			{
				posZ_min = cUnit.gameObject.transform.position.z;
			}

			if (posX_max < cUnit.gameObject.transform.position.x)
			{
				posX_max = cUnit.gameObject.transform.position.x;
			}
			if (posY_max < cUnit.gameObject.transform.position.y)
			{
				posY_max = cUnit.gameObject.transform.position.y;
			}
			if (posZ_max < cUnit.gameObject.transform.position.z)
			{
				posZ_max = cUnit.gameObject.transform.position.z;
			}
		}

		Vector3 rootPos = m_ActorCamera.root.transform.position;
		Vector3 camStartPos = m_ActorCamera.root.transform.position;
		Vector3 fouraxsPos = new Vector3((posX_min + posX_max) / 2f, (posY_min + posY_max) / 2f, (posZ_min + posZ_max) / 2f);
		m_vDefenseCameraSet = fouraxsPos;
		// Only camPos's direction is used. The distance comes from m_fZoomDist.
		camPos.Normalize();

		float deepestZoom = 5f;
		// The frustum probe runs at most once every 1.5 real-time seconds. Between probes, only
		// the zoom accumulation below applies.
		if (m_fZoomDelayTime + 1.5f < Time.realtimeSinceStartup)
		{
			m_fZoomDelayTime = Time.realtimeSinceStartup;
			float maxZoom = 3f;

			//최대 줌 이후 충돌이 발생하면 되돌아간다.
			m_ActorCamera.root.transform.position = fouraxsPos + camPos * maxZoom;

			Vector3 directionVec = fouraxsPos - m_ActorCamera.root.transform.position;

			//Z 회전 이동값을 조정
			Quaternion rot = Quaternion.LookRotation(directionVec);
			m_ActorCamera.ctrl.Rotate(rot, 1f);

			Plane[] planes = null;
			for (int iLoopCnt = 0; iLoopCnt < 20f; iLoopCnt++)
			{
				planes = GeometryUtility.CalculateFrustumPlanes(m_ActorCamera.cam);
				if (planes == null)
				{
					break;
				}
				for (int j = 0; j < cnt; ++j)
				{
					cUnit = UnitMgr.GetUnitAt(j);
					if (cUnit == null || cUnit.gameObject == null || cUnit.gameObject.activeSelf == false ||
						cUnit.UnitState == eUnitState.Die || cUnit.ActCtrl == null || cUnit.ActCtrl.GetComponent<Collider>() == null)
					{
						continue;
					}
					// If any living unit's collider lies outside the frustum, the zoom is set to 5
					// and the inner scan stops for that pass.
					if (GeometryUtility.TestPlanesAABB(planes, cUnit.ActCtrl.GetComponent<Collider>().bounds) == false)
					{
						//충돌이 발생하면 이전값으로 되돌림
						m_fZoomDist = maxZoom + 2;
						m_ActorCamera.root.transform.position = fouraxsPos + camPos * maxZoom;
						break;
					}
				}
			}
		}
		
		// deepestZoom is always 5, so each call adds 9 and clamps the result to 10..20. Example:
		// after a failed probe, 5 + 9 gives 14. A call that starts at 14 reaches 23, which is
		// clamped to 20.
		m_fZoomDist += deepestZoom * 1.8f;
		if (m_fZoomDist < 10)
		{
			m_fZoomDist = 10;
		}
		if (m_fZoomDist > 20)
		{
			m_fZoomDist = 20;
		}

		camStartPos = fouraxsPos + (camPos * m_fZoomDist);

		// The root position is restored before MoveToPos, so the camera moves smoothly from where
		// it was rather than jumping from the probe position.
		m_ActorCamera.root.transform.position = rootPos;

		m_ActorCamera.ctrl.MoveToPos(camStartPos, fCamSpeed, 0f);
	}
	/// <summary>
	/// Pans the camera along X to follow unit movement, within a window of 3.5 units left and 3.2
	/// units right of the current camera X.
	/// </summary>
	static void Update_AutoForcusOnBattle()
	{
		SetFrontAndBackUnitPoisitionX();

		float fCurCamPosX = m_fCurExploreDist * -1;
		float fCurCanForcusRight = fCurCamPosX + 3.2f;
		float fCurCanForcusLeft = fCurCamPosX - (3.5f * 1);

		// canMoveBack is the room between the front (lowest X) and the left edge. canMoveFront is
		// the room between the back (highest X) and the right edge.
		m_fAutoFoucrsCanMoveBackDistance = m_fFrontUnitPosX - fCurCanForcusLeft;
		m_fAutoFoucrsCanMoveFrontDistance = fCurCanForcusRight - m_fBackUnitPosX;

		float curFrontMoveDistance = 0;
		float curBackMoveDistance = 0;
		float curFrontCanCamMoveDistance = 0;
		float curBackCanCamMoveDistance = 0;
		float curCanMoveCamDistance = 0;
		int nRearAdvanceFlag = 0;


		// Both values are never negative, because the prev fields hold the most extreme values
		// seen. Bit 1 marks a front that has pulled back, and bit 2 a back that has pulled back.
		curFrontMoveDistance = (m_fPrevFrontUnitPosX - m_fFrontUnitPosX);
		curBackMoveDistance = (m_fBackUnitPosX - m_fPrevBackUnitPosX);

		if (curFrontMoveDistance > 0 && m_fAutoFoucrsCanMoveFrontDistance > 0)
		{
			// Example: camera X 4 (explore -4), prev front 3, front 2, back 3. frontMove is 1 and
			// canMoveFront is 7.2 - 3 = 4.2, so the camera moves 1 and explore becomes -3.
			curFrontCanCamMoveDistance = m_fAutoFoucrsCanMoveFrontDistance > curFrontMoveDistance ? curFrontMoveDistance : m_fAutoFoucrsCanMoveFrontDistance;
			nRearAdvanceFlag |= 1;
		}
		if (curBackMoveDistance > 0 && m_fAutoFoucrsCanMoveBackDistance > 0)
		{
			curBackCanCamMoveDistance = m_fAutoFoucrsCanMoveBackDistance > curBackMoveDistance ? curBackMoveDistance : m_fAutoFoucrsCanMoveBackDistance;
			nRearAdvanceFlag |= 2;
		}

		// Each case resets only the prev extreme it consumed, so the next frame measures from
		// there.
		if (nRearAdvanceFlag != 0)
		{
			switch (nRearAdvanceFlag)
			{
				case 1:
					{
						curCanMoveCamDistance = curFrontCanCamMoveDistance;
						m_fPrevFrontUnitPosX = m_fFrontUnitPosX;
					}break;

				case 2:
					{
						curCanMoveCamDistance = curBackCanCamMoveDistance * -1;
						m_fPrevBackUnitPosX = m_fBackUnitPosX;
					}break;

				case 3:
					{
						curCanMoveCamDistance = (curFrontCanCamMoveDistance - curBackCanCamMoveDistance);
						m_fPrevFrontUnitPosX = m_fFrontUnitPosX;
						m_fPrevBackUnitPosX = m_fBackUnitPosX;
					}break;
			}

			m_fCurExploreDist += curCanMoveCamDistance;
			m_ActorCamera.ctrl.MoveToPos(GetCamPos(), 5f, 0f);
		}
		else
		{
			// With no pull-back and the units spread over 6 or less, the camera eases toward their
			// centre. It ignores offsets within 0.75.
			if (m_fBackUnitPosX <= (m_fFrontUnitPosX + 6))
			{
				// The centre is negated to be in explore units. Example: camera X 4, front 2, back
				// 3 gives -2.5, which is above -4 + 0.75. The gap of 1.5 is under canMoveFront of
				// 4.2, so explore steps 0.45 to -3.55.
				float curAutoForcusCenterPos = (m_fFrontUnitPosX + m_fBackUnitPosX) * -0.5f;
				if (curAutoForcusCenterPos < (m_fCurExploreDist - 0.75f))
				{
					float curUnautoExploreDist = m_fCurExploreDist - curAutoForcusCenterPos;
					if (curUnautoExploreDist < m_fAutoFoucrsCanMoveBackDistance)
					{
						m_fCurExploreDist -= 0.45f;
					}
					else
					{
						m_fCurExploreDist -= m_fAutoFoucrsCanMoveBackDistance;
					}
					m_ActorCamera.ctrl.MoveToPos(GetCamPos(), 5f, 0f);
				}
				else if (curAutoForcusCenterPos > (m_fCurExploreDist + 0.75f))
				{
					float curUnautoExploreDist = curAutoForcusCenterPos - m_fCurExploreDist;
					if (curUnautoExploreDist < m_fAutoFoucrsCanMoveFrontDistance)
					{
						m_fCurExploreDist += 0.45f;
					}
					else
					{
						m_fCurExploreDist += m_fAutoFoucrsCanMoveFrontDistance;
					}
					m_ActorCamera.ctrl.MoveToPos(GetCamPos(), 5f, 0f);
				}
			}
		}
	}
	
	/// <summary>
	/// Endless-dungeon meet flow: spawn the wave, march living allies to their battle positions,
	/// then enter battle with no camera placement.
	/// </summary>
	static void Update_MeetEnemy_Endless()
	{
		switch (m_eStep)
		{
			case eStep.Enter:
				{
					if (m_fStepDelay > Time.time)
					{
						return;
					}

					m_bExplore = false;
					m_eStep = eStep.Idle;
					// The auto timer starts at 2 and the switch happens at 2.5, so battle begins
					// about 0.5 seconds of frame time after the 1 second step delay, unless a
					// quest message is showing.
					m_fAutoTimer = 2f;
					m_fStepDelay = Time.time + 1f;

					ProcCreateEnemy();

					m_bCanPlayMoveSound = true;
				}
				break;

			case eStep.Idle:
				{
					if (m_fStepDelay > Time.time)
					{
						return;
					}

					// The move sound plays once per wave, because the flag is cleared on the first
					// Idle frame after the delay.
					if (m_bCanPlayMoveSound == true)
					{
						SoundMgr.PlayUIEffectSound("move", 0.0f, 1f, -1f, eLoadType.AssetBundle);
						m_bCanPlayMoveSound = false;
					}

					for (int i = 0, cnt = UnitMgr.GetAllyCnt(); i < cnt; ++i)
					{
						CUnit cAlly = UnitMgr.GetAllyAt(i);
						if (cAlly == null || cAlly.UnitState == eUnitState.Die)
						{
							continue;
						}

						// This is issued every Idle frame, not once, so allies keep heading to
						// their slot until the state changes.
						cAlly.ActCtrl.MoveToPos(GetBattlePos(cAlly.UnitType, cAlly.m_ePartyPos), 5f, 0f, CpActCtrl.eMoveStyle.AttackToTarget);

						if (cAlly.m_RunEffect != null && Option.GetGraphicType() < 1) // 낮추라고하여 최고옵션 적용.
						{
							CpTweenCmd.Active(cAlly.gameObject, cAlly.m_RunEffect, true);
						}
					}

					if (!CpUI_QuestMent.IsShow())
					{
						m_fAutoTimer += Time.deltaTime;
						if (m_fAutoTimer >= 2.5f)
						{
							UIMgr.Show(eUI.Battle, 0);
							ProcChangeState(eState.Battle);
							m_fAutoTimer = 0f;
						}
					}
				}
				break;

			case eStep.Exit:
				{
					m_eState = m_eNextState;
					m_eStep = eStep.Enter;
				}
				break;
		}
	}

	public static void Update_TutorialCnt()
	{
		// Caps external advancing at 17. Steps 17 to 18 and beyond are advanced only by
		// Update_Tutorial itself.
		if (m_nTutorialCnt >= 17)
		{
			return;
		}

		m_nTutorialCnt++;
	}
	//=================================================================================================
	static void Update_Tutorial()
	{
		// Scripted tutorial sequence keyed on m_nTutorialCnt. Steps with empty bodies (1, 6, 11,
		// 15) hold until the counter is advanced from outside, for example by Update_TutorialCnt.
		switch (m_nTutorialCnt)
		{
			case 0:
					m_nTutorialCnt++;
				break;

			case 1:
				{
				}
				break;

			case 2:
				{
					// 우리측 공격
					m_CurAttacker = UnitMgr.GetAllyAt(0);
					m_nTutorialCnt++;
				}
				break;

			case 3:
				{
					// Ally slot 4 is chosen as attacker. Step 4 waits until that unit enters the
					// Attack state.
					m_CurAttacker = UnitMgr.GetAllyAt(4);
					m_nTutorialCnt++;
				}
				break;

			case 4:
				{
					if (m_CurAttacker.UnitState == eUnitState.Attack)
					{
						m_nTutorialCnt++;
					}
				}
				break;

			case 5:
				{
					m_nTutorialCnt++;
				}
				break;

			case 6:
				{
				}
				break;

			case 7:
				{
					m_CurAttacker = UnitMgr.GetAllyAt(0);
					m_nTutorialCnt++;
				}
				break;

			case 8:
				{
					if (m_CurAttacker.UnitState == eUnitState.Attack)
					{
						m_nTutorialCnt++;
					}
				}
				break;

			case 9:
				{
					m_nTutorialCnt++;
				}
				break;

			case 10:
				{
					CUnit leader = UnitMgr.GetAllyAt(0);
					// Readies the leader's first skill: the cooldown total is reset to its table
					// value, the remaining cooldown is zeroed and the special gauge is set to 100.
					// The UI is then refreshed.
					leader.Skill[0].fTotalCooltime = leader.Skill[0].tbl.fCooltime;
					leader.Skill[0].fCooltime = 0.0f;
					leader.Info.data.nSpecial = 100;

					ProcGlobalSkillCooltime(eUnitType.Ally, 0.0f);
					UpdateUI_Battle();

					m_nTutorialCnt++;
				}
				break;

			case 11:
				{
				}
				break;

			case 12:
				{
					m_CurAttacker = UnitMgr.GetAllyAt(0);
					m_nTutorialCnt++;
				}
				break;

			case 13:
				{
					if (m_CurAttacker.UnitState == eUnitState.Attack)
					{
						m_nTutorialCnt++;
					}
				}
				break;

			case 14:
				{
					m_nTutorialCnt++;
				}
				break;

			case 15:
				{
				}
				break;

			case 16:
				{
					// For the final check, the attacker is enemy slot 4. Step 17 waits for it to
					// attack.
					m_CurAttacker = UnitMgr.GetEnemyAt(4);
					m_nTutorialCnt++;
				}
				break;

			case 17:
				{
					if (m_CurAttacker.UnitState == eUnitState.Attack)
					{
						m_nTutorialCnt++;
					}
				}
				break;

			case 18:
				{
					CpDebug.Log("Tutorial Over");
					m_nTutorialCnt++;
					// Ending moves the counter past 18, so later frames fall into the empty
					// default case while the scene changes to the lobby.
					m_eStep = eStep.Exit;
					SceneMgr.ChangeScene(eScene.Lobby, eUI.Opening);
					return;
				}
			default:
				{
				}
				break;
		}
	}
	//=================================================================================================
	static void Update_Battle()
	{
		switch (m_eStep)
		{
			case eStep.Enter:
				{
					Update_Battle_Enter();
				}
				break;

			case eStep.Idle:
				{
					Update_Battle_Idle();
				}
				break;

			case eStep.Exit:
				{
					Update_Battle_Exit();
				}
				break;
		}
	}
	/// <summary>
	/// Runs once per battle start, then sets m_bBattle and moves to Idle. The early returns repeat
	/// it every frame while the story tutorial is pending or stopped.
	/// </summary>
	static void Update_Battle_Enter()
	{
		//튜토리얼이 끝나지 않았을 때 배틀 돌입 시 실행
		if (Tutorial.m_bStoryTutorial)
		{
			if (!Tutorial.CheckTutorial(eTutorial_2.TutorialStory_1))
			{
				SoundMgr.PlayBGM("04_Atum");

				Tutorial.StartTutorial(eTutorial_2.TutorialStory_1);
				return;
			}
			else if (Tutorial.m_bStop)
			{
				return;
			}
		}

		int i = 0, cnt = UnitMgr.GetAllyCnt();
		for (; i < cnt; ++i)
		{
			CUnit cAlly = UnitMgr.GetAllyAt(i);
			if (cAlly == null)
			{
				continue;
			}
			if (cAlly.m_RunEffect != null)
			{
				cAlly.m_RunEffect.SetActive(false);
			}
			if (cAlly.UnitState == eUnitState.Die)
			{
				// Dead allies are snapped to the battle slot for their list index, cast directly
				// to ePartyPos.
				cAlly.gameObject.transform.position = GetBattlePos(eUnitType.Ally, (ePartyPos)i);
			}
		}

		m_bExplore = false;

		EndlessDungeonTimer(true);
		if (m_Stage.tbl.StageType == eStageType.GuildRaid)
		{
			GuildRaidTimer(true);
		}

		ProcGlobalSkillCooltime(eUnitType.Ally, 0);
		ProcGlobalSkillCooltime(eUnitType.Enemy, 0);

		cnt = UnitMgr.GetUnitCnt();
		for (i = 0; i < cnt; ++i)
		{
			CUnit cUnit = UnitMgr.GetUnitAt(i);
			if (cUnit != null)
			{
				// Each unit's first seven skill slots get an AI cooldown deadline of now plus the
				// table delay. This assumes seven Skill entries and seven aCoolTime entries.
				for (int j = 0; j < 7; ++j)
				{
					cUnit.Skill[j].fAICooltime = Time.time + cUnit.Tbl.aCoolTime[j];
				}
			}
		}

		UpdateUI_Battle();

		UnselectAllUnit();
		ReleaseSkillReserve();
		m_byAttackTarget = 0xFF;
		m_CurAttacker = null;

		ShowTspObject(false);

		cnt = UnitMgr.GetEnemyCnt();
		for (i = 0; i < cnt; ++i)
		{
			CUnit cEnemy = UnitMgr.GetEnemyAt(i);
			if (cEnemy == null)
			{
				continue;
			}
			// Enemies speak their first-time lines until the stage's clear-event key for this
			// player is stored as "1". After that they speak the regular lines. "-1" and empty
			// entries are skipped.
			if (PlayerPrefs.HasKey(m_Stage.tbl.strClearEvent + User.PlayerPrefsID) == false || PlayerPrefs.GetString(m_Stage.tbl.strClearEvent + User.PlayerPrefsID) != "1")
			{
				for (int j = 0; j < 3; ++j)
				{
					if (cEnemy.Tbl.aStageFirstLine[j].strLine != "-1" && cEnemy.Tbl.aStageFirstLine[j].strLine != string.Empty)
					{
						string strTemp = S_KW.Get(cEnemy.Tbl.aStageFirstLine[j].strLine);

						// The table cooldown is divided by 1000 to give the delay passed to
						// ProcMent.
						cEnemy.m_HeadInfo.ProcMent(strTemp, cEnemy.Tbl.aStageFirstLine[j].fCooltime / 1000f);
					}
				}
			}
			else if (PlayerPrefs.HasKey(m_Stage.tbl.strClearEvent + User.PlayerPrefsID) == true && PlayerPrefs.GetString(m_Stage.tbl.strClearEvent + User.PlayerPrefsID) == "1")
			{
				for (int j = 0; j < 3; ++j)
				{
					if (cEnemy.Tbl.aStageLine[j].strLine != "-1" && cEnemy.Tbl.aStageLine[j].strLine != string.Empty)
					{
						string strTemp = S_KW.Get(cEnemy.Tbl.aStageLine[j].strLine);

						cEnemy.m_HeadInfo.ProcMent(strTemp, cEnemy.Tbl.aStageLine[j].fCooltime / 1000f);
					}
				}
			}
		}

		float fRegenWaitTime1 = 0;
		{
			CUnit cAlly;
			// Only the first leader ally found is handled, because of the break at the end of this
			// loop body. Event lines play only for the Korean language setting.
			for (i = 0, cnt = UnitMgr.GetAllyCnt(); i < cnt; ++i)
			{
				cAlly = UnitMgr.GetAllyAt(i);
				if (cAlly == null || cAlly.m_bLeader == false)
				{
					continue;
				}
				CUnit cEnemy;
				for (int j = 0, enemyCount = UnitMgr.GetEnemyCnt(); j < enemyCount; ++j)
				{
					cEnemy = UnitMgr.GetEnemyAt(j);
					if (cEnemy == null || cEnemy.m_bLeader == false)
					{
						continue;
					}

					// The ally's start-event line and its target reply play only against the enemy
					// leader whose code matches the ally's EventLineCode.
					if (cEnemy.Tbl.Code == cAlly.Tbl.EventLineCode)
					{
						if (cAlly.Tbl.aStartEvent[(int)Main.m_eLanguage] != string.Empty && cAlly.Tbl.aStartEvent[(int)Main.m_eLanguage] != "-1" &&
							cAlly.Tbl.aStartTarget[(int)Main.m_eLanguage] != string.Empty && cAlly.Tbl.aStartTarget[(int)Main.m_eLanguage] != "-1" && Main.m_eLanguage == eLanguage.KR)
						{
							cAlly.m_HeadInfo.ProcMent(cAlly.Tbl.aStartEvent[(int)Main.m_eLanguage], 0.5f);
							cEnemy.m_HeadInfo.ProcMent(cAlly.Tbl.aStartTarget[(int)Main.m_eLanguage], 0.8f);

							fRegenWaitTime1 = 0.6f;
						}
						break;
					}
				}

				// The generic battle-start line and its sound are used only on the first stage
				// step, and only when no event exchange already played.
				if (fRegenWaitTime1 == 0 && m_Stage.CurProcCnt == 1 && cAlly.Tbl.aBattleStart[(int)Main.m_eLanguage] != string.Empty && cAlly.Tbl.aBattleStart[(int)Main.m_eLanguage] != "-1" && Main.m_eLanguage == eLanguage.KR)
				{
					cAlly.m_HeadInfo.ProcMent(cAlly.Tbl.aBattleStart[(int)Main.m_eLanguage]);

					SoundMgr.PlayGameEffectSound(cAlly.Tbl.BattleStartSound, 0.5f);

					fRegenWaitTime1 = 0.6f;
				}
				break;
			}
		}

		switch (m_Stage.tbl.StageType)
		{
			case eStageType.Raid:
				{
					ProcAnimateCamera_Takedown();
					m_bAutoCamera = false;
				}
				break;
			case eStageType.EndlessDungeon:
				{
					ChangeToBattleCamera();
					if (m_Stage.tbl.wIdx == 1)
					{
						ProcResetMyTeamCoolTime();
					}
				}
				break;
			case eStageType.TrialTower:
				{
					ChangeToBattleCamera();
				}
				break;
			case eStageType.GuildRaid:
				{
					ChangeToBattleCamera();
				}
				break;
			case eStageType.GuildWar:
				{
					// Arena and guild war restore the loaded camera style and place the camera
					// instantly. The FOV is set on the controller and, separately, on the camera
					// at 1.1 times the value.
					m_eBCamStyle_BattleArena = m_eBCamStyle_BattleArenaLoad;

					m_ActorCamera.root.transform.position = GetCamPos();
					m_ActorCamera.cam.transform.rotation = GetCamRotate();
					m_ActorCamera.ctrl.Fov(GetCamFOV(), 10);
					m_ActorCamera.cam.fieldOfView = GetCamFOV() * 1.1f;
					ShowHeadInfo_AllUnit(true, true, false, false);
					CpUI_Battle.UpdateGuildWarInfo(true);
				}
				break;
			case eStageType.BattleArena:
				{
					m_eBCamStyle_BattleArena = m_eBCamStyle_BattleArenaLoad;

					m_ActorCamera.root.transform.position = GetCamPos();
					m_ActorCamera.cam.transform.rotation = GetCamRotate();
					m_ActorCamera.ctrl.Fov(GetCamFOV(), 10);
					m_ActorCamera.cam.fieldOfView = GetCamFOV() * 1.1f;
					ShowHeadInfo_AllUnit(true, true, false, false);
					CpUI_Battle.UpdateArenaBattleInfo(true);
				}
				break;

		}

		// Item buffs are applied only to valid units with positive health.
		for (i = 0, cnt = UnitMgr.GetUnitCnt(); i < cnt; ++i)
		{
			CUnit cUnit = UnitMgr.GetUnitAt(i);
			if (cUnit != null && cUnit.bValid && cUnit.m_nCurHealth > 0)
			{
				cUnit.ProcApplyItemBuff();
			}
		}
		m_bBattle = true;
		m_eStep = eStep.Idle;
	}
	static void Update_Battle_Idle()
	{
		// Nothing runs until Enter has finished and set m_bBattle.
		if (!m_bBattle)
		{
			return;
		}
		// Defense dungeons and real-time raids use bounding-box focus, arena, guild war and
		// endless dungeon use none, and every other stage type uses horizontal follow. Each
		// applies only while auto camera is on and no highlight is active.
		switch (m_Stage.tbl.StageType)
		{
			case eStageType.DefenseDungeon:
			case eStageType.RealTimeRaid:
				if (m_eHighlightType == eHighlightType.CNT && m_bAutoCamera)
				{
					Update_AutoForcusOnUnit(new Vector3(10, 10.78f, 4.45f));
				}
				break;
			case eStageType.BattleArena:
			case eStageType.GuildWar:
			case eStageType.EndlessDungeon:
				break;
			default:
				if (m_eHighlightType == eHighlightType.CNT && m_bAutoCamera)
				{
					Update_AutoForcusOnBattle();
				}
				break;
		}

		bool bAllyDie = false;
		// CheckUnitCondition returns false while the battle continues. Once it returns true, the
		// remaining steps run to settle the result, with bAllyDie passed on to the reward.
		if (!CheckUnitCondition(ref bAllyDie))
		{
			return;
		}
	
		SavePrevSkillCoolTimeForNetworkDelay();

		m_ActorCamera.ctrl.SetMoveState(false);

		m_bRegenStart = false;

		ProcSendBattleReward(bAllyDie);
	}
	//=================================================================================================
	static void Update_Battle_Exit()
	{
		// Tears the battle down and moves to m_eNextState.
		Statistics.MakeNextStatistics();

		switch (m_Stage.tbl.StageType)
		{
			// In arena and guild war the enemies are kept but have their targets and buffs
			// cleared, and the living ones return to idle. Normal stages keep their enemies, and
			// every other stage type destroys them.
			case eStageType.BattleArena:
			case eStageType.GuildWar:
				for (int i = 0, cnt = UnitMgr.GetEnemyCnt(); i < cnt; ++i)
				{
					CUnit cEnemy = UnitMgr.GetEnemyAt(i);
					if (cEnemy == null)
					{
						continue;
					}
					cEnemy.m_ActTarget = null;
					cEnemy.ClearBuff(false);

					if (cEnemy.m_nCurHealth > 0)
					{
						cEnemy.ActCtrl.Action(eAniType.Idle);
						cEnemy.ActCtrl.StopMove();
					}
				}
				break;

			case eStageType.Normal:
				break;

			default:
				ProcDestroyEnemy();
				break;
		}

		EndlessDungeonTimer(false);
		GuildRaidTimer(false);

		m_CurAttacker = null;

		for (int i = 0, cnt = UnitMgr.GetAllyCnt(); i < cnt; ++i)
		{
			CUnit cAlly = UnitMgr.GetAllyAt(i);
			if (cAlly == null)
			{
				continue;
			}
			cAlly.m_ActTarget = null;
			cAlly.ClearBuff(false);
			cAlly.Active_Select(false);

			if (cAlly.m_nCurHealth > 0)
			{
				cAlly.ActCtrl.Action(eAniType.Idle);
				cAlly.ActCtrl.StopMove();
			}
		}
		m_SelectUnit = null;
		m_eSelectUnit = eSelectUnit.CNT;
		if (m_SelectEffect != null)
		{
			GameObject.Destroy(m_SelectEffect);
			m_SelectEffect = null;
		}
		if (m_NotSelectEffect != null)
		{
			GameObject.Destroy(m_NotSelectEffect);
			m_NotSelectEffect = null;
		}

		UnselectAllUnit();
		ReleaseSkillReserve();
		m_byAttackTarget = 0xFF;
		// The time scale is restored to 1 in case it was changed during the battle.
		Time.timeScale = 1f;
		m_bBattle = false;
		m_bFirstHit = false;

		m_eState = m_eNextState;
		m_eStep = eStep.Enter;
	}
	//=================================================================================================
}
