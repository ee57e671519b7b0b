/*
 * Runs the battle scene's per-frame logic as a static state machine over shared Stage fields.
 * Update returns outside the battle scene, ticks the other systems, dispatches on m_eState to one
 * handler per phase (explore, prologue, meeting enemies, battle, reward, clear, end), and then
 * steers the highlight camera, turn marker and timed pauses. Each phase handler steps through
 * m_eStep as Enter, Idle and Exit. Its Exit case copies m_eNextState into m_eState and resets the
 * step to Enter, so the next phase starts its own Enter work on a later frame. Timers are either
 * absolute Time.time deadlines or counters advanced by Time.deltaTime.
 */
using System.Linq;
using UnityEngine;

public partial class Stage
{
	/// <summary>
	/// Maps a camera style to a field of view in degrees, the unit Camera.fieldOfView takes, which
	/// this file assigns from the result. Several styles share a value, for example Quarter_0 and
	/// Quarter_1 at 30.
	/// </summary>
	public static float GetCamFOV(eBattleCameraStyle camStyle)
	{
		switch (camStyle)
		{
		case eBattleCameraStyle.Side_Near:
			{
				return 10f;
			}
		case eBattleCameraStyle.Side_Far:
			{
				return 33f;
			}
		case eBattleCameraStyle.Quarter_0:
			{
				return 30f;
			}
		case eBattleCameraStyle.Quarter_1:
			{
				return 30f;
			}
		case eBattleCameraStyle.Quarter_2:
			{
				return 10f;
			}
		case eBattleCameraStyle.Quarter_3:
			{
				return 11.1f;
			}
		case eBattleCameraStyle.Quarter_4:
			{
				return 14f;
			}
		case eBattleCameraStyle.Top_0:
			{
				return 28f;
			}
		case eBattleCameraStyle.EndlessDungeon_Battle:
			{
				return 41.6f;
			}
		case eBattleCameraStyle.EndlessDungeon_Explore:
			{
				return 50f;
			}
		case eBattleCameraStyle.EndlessDungeon_Highlight:
			{
				return 50f;
			}
		case eBattleCameraStyle.EndlessDungeon_End:
			{
				return 59f;
			}
		case eBattleCameraStyle.BattleArena_Battle1:
			{
				return 12.75f;
			}
		case eBattleCameraStyle.BattleArena_Battle2:
			{
				return 17f;
			}
		case eBattleCameraStyle.BattleArena_Battle3:
			{
				return 46f;
			}
		case eBattleCameraStyle.BattleArena_Battle4:
			{
				return 30f;
			}
		case eBattleCameraStyle.BattleArena_Battle5:
			{
				return 48f;
			}
		case eBattleCameraStyle.TrialTower_Start:
			{
				return 22f;
			}
		case eBattleCameraStyle.TrialTower_0:
			{
				return 28f;
			}
		case eBattleCameraStyle.TrialTower_1:
			{
				return 12f;
			}
		case eBattleCameraStyle.TrialTower_2:
			{
				return 25f;
			}
		case eBattleCameraStyle.HallOfHeros_0:
			{
				return 14f;
			}
		case eBattleCameraStyle.HallOfHeros_1:
			{
				return 52f;
			}
		case eBattleCameraStyle.DefenseDungeon:
			{
				return 25f;
			}
		case eBattleCameraStyle.GuildRaid:
			{
				return 70f;
			}
		case eBattleCameraStyle.AreaSkill:
			return 25f;
		default:
			break;
		}
		// Any style without a case above gets 32.
		return 32f;
	}

	/// <summary>
	/// Order matters here: the phase handler runs before UnitMgr.Update, and the camera, turn
	/// marker and regen updates run after it. Whatever both calls change this frame is therefore
	/// already visible to those later steps.
	/// </summary>
	public static void Update()
	{
		if (SceneMgr.CurScene != eScene.Battle)
		{
			return;
		}
		ClientBattleSys.Update();
		SkillAreaEffect.Update();
		Stage.Update_State();
		UnitMgr.Update();
		Stage.Update_Camera();
		Stage.Update_TurnEffect();
		Stage.Update_RegenPoint();
		// m_fAllUnitPauseDelay is an absolute Time.time deadline, and zero means the pause has no
		// timed release. Example: with a deadline of 12.0, the pause is lifted on the first frame
		// where Time.time exceeds 12.0.
		if (Stage.m_bAllUnitPause && Stage.m_fAllUnitPauseDelay != 0f && Stage.m_fAllUnitPauseDelay < Time.time)
		{
			Stage.AllUnitPause(false, 0f);
		}
		// The lose-tutorial countdown only runs while no CpUI_QuestMent instance exists, so time
		// spent with that panel open does not reduce m_fLoseTutorialDelay.
		if (Stage.m_bLoseTutorial && CpUI_QuestMent.m_This == null)
		{
			Stage.m_fLoseTutorialDelay = Stage.m_fLoseTutorialDelay - Time.deltaTime;
			if (Stage.m_fLoseTutorialDelay <= 0f)
			{
				Stage.LoseTutorial(Stage.m_eLoseTutorialType);
			}
		}
	}

	/// <summary>
	/// Turns the camera toward the highlighted unit or, without one, toward m_HighlightPos.
	/// eHighlight.CNT, or having neither target, means nothing to follow. Only the rotation
	/// changes; the camera root stays where it is.
	/// </summary>
	private static void Update_Camera()
	{
		if (Stage.m_ActorCamera == null || Stage.m_ActorCamera.root == null)
		{
			return;
		}
		if (Stage.m_eHighlight == eHighlight.CNT)
		{
			return;
		}
		if (Stage.m_HighlightUnit == null && Stage.m_HighlightPos == Vector3.zero)
		{
			return;
		}
		float single = 0f;
		Vector3 vector3 = Vector3.zero;
		if (Stage.m_HighlightUnit != null && Stage.m_HighlightUnit.gameObject != null)
		{
			vector3 = Stage.m_HighlightUnit.gameObject.transform.position - Stage.m_ActorCamera.root.transform.position;
			// Aims half a unit above the unit's transform position rather than at it.
			vector3.y += 0.5f;
			single = vector3.magnitude;
		}
		else
		{
			vector3 = Stage.m_HighlightPos - Stage.m_ActorCamera.root.transform.position;
			single = vector3.magnitude;
		}
		// Skips near-zero directions, because Quaternion.LookRotation cannot build a rotation from
		// a zero vector.
		if (single > 0.001f)
		{
			Quaternion quaternion = Quaternion.LookRotation(vector3);
			// Each frame this slerps by a clamped fraction, so the camera closes a share of the
			// remaining angle rather than turning at a fixed rate. Example: a speed of 5 at 0.02 s
			// per frame gives t = 0.1, which covers 10% of the gap. Once speed times deltaTime
			// reaches 1, the camera snaps to the target.
			Stage.m_ActorCamera.cam.transform.rotation = Quaternion.Slerp(Stage.m_ActorCamera.cam.transform.rotation, quaternion, Mathf.Clamp01(Stage.m_fHighlistCamRotateSpeed * Time.deltaTime));
		}
	}

	/// <summary>
	/// Keeps the turn marker on the current attacker. It is hidden when nobody is attacking and, in
	/// Raid and GuildRaid stages, while an enemy attacks. The activeSelf checks limit SetActive
	/// calls to frames where visibility changes.
	/// </summary>
	private static void Update_TurnEffect()
	{
		if (Stage.m_TurnEffect == null)
		{
			return;
		}
		if (Stage.m_CurAttacker == null)
		{
			if (Stage.m_TurnEffect.activeSelf)
			{
				Stage.m_TurnEffect.SetActive(false);
			}
			return;
		}
		if (Stage.m_Stage.tbl.StageType == eStageType.Raid || Stage.m_Stage.tbl.StageType == eStageType.GuildRaid)
		{
			if (Stage.m_CurAttacker.UnitType == eUnitType.Enemy)
			{
				if (Stage.m_TurnEffect.activeSelf)
				{
					Stage.m_TurnEffect.SetActive(false);
				}
				return;
			}
		}
		if (!Stage.m_TurnEffect.activeSelf)
		{
			Stage.m_TurnEffect.SetActive(true);
		}
		Stage.m_TurnEffect.transform.position = Stage.m_CurAttacker.Position;
	}

	/// <summary>
	/// States without a case here do nothing this frame.
	/// </summary>
	private static void Update_State()
	{
		switch (Stage.m_eState)
		{
		case Stage.eState.Explore:
			{
				Stage.Update_Explore();
				return;
			}
		case Stage.eState.Prologue:
			{
				Stage.Update_Prologue();
				return;
			}
		case Stage.eState.MeetEnemy:
			{
				Stage.Update_MeetEnemy();
				return;
			}
		case Stage.eState.Battle:
			{
				Stage.Update_Battle();
				return;
			}
		case Stage.eState.Reward:
			{
				Stage.Update_Reward();
				return;
			}
		case Stage.eState.StageClear:
			{
				Stage.Update_StageClear();
				return;
			}
		case Stage.eState.End:
			{
				Stage.Update_End();
				return;
			}
		}
	}

	/// <summary>
	/// Enter prepares a fresh exploration leg and picks the UI and follow-up for each stage type.
	/// Idle sends start-explore requests on a timer and ends the leg once every ally has stopped.
	/// </summary>
	private static void Update_Explore()
	{
		switch (Stage.m_eStep)
		{
		case eStep.Enter:
			{
				if (User.CurArea != null)
				{
					SoundMgr.PlayBGM(User.CurArea.tbl.BGM, 1f, eLoadType.AssetBundle);
				}
				Stage.ApplyGameSpeed();
				Stage.m_CurAttacker = null;
				// Every ally loses its buffs. Cooldowns in slots 0 to 6 whose skill has a nonzero
				// nCooltimeReset are set to 0, except in BattleArena and GuildWar, where cooldowns
				// carry over.
				int allyCnt = UnitMgr.GetAllyCnt();
				for (int i = 0; i < allyCnt; i++)
				{
					CUnit allyAt = UnitMgr.GetAllyAt(i);
					if (allyAt == null)
					{
						continue;
					}
					allyAt.ClearBuff(false);
					for (int j = 0; j < 7; j++)
					{
						if (Stage.m_Stage.tbl.StageType == eStageType.BattleArena || Stage.m_Stage.tbl.StageType == eStageType.GuildWar || allyAt.Skill[j].tbl == null || allyAt.Skill[j].tbl.nCooltimeReset == 0f)
						{
							continue;
						}
						allyAt.Skill[j].fCooltime = 0f;
					}
				}
				Stage.ShowTspObject(true);
				Stage.m_eStep = eStep.Idle;
				Stage.m_fAutoTimer = 0f;
				// A zero explore distance marks the start of exploration. Only then does the first
				// leader found play its entry sound and opening line, and both play only when the
				// language index is 0. An empty line or "-1" is skipped, and the break stops after
				// that first leader.
				if (Stage.m_fCurExploreDist == 0f)
				{
					allyCnt = UnitMgr.GetAllyCnt();
					for (int k = 0; k < allyCnt; k++)
					{
						CUnit unit = UnitMgr.GetAllyAt(k);
						if (unit == null || !unit.m_bLeader)
						{
							continue;
						}
						if ((int)Main.m_eLanguage == 0)
						{
							CpTweenCmd.Sound(unit.Tbl.EnterExploreSound, 1f, 1f);
						}
						if (unit.Tbl.aExploreStart[(int)Main.m_eLanguage] != string.Empty && unit.Tbl.aExploreStart[(int)Main.m_eLanguage] != "-1" && unit.m_HeadInfo != null && (int)Main.m_eLanguage == 0)
						{
							unit.m_HeadInfo.ProcMent(unit.Tbl.aExploreStart[(int)Main.m_eLanguage], 1f);
						}
						break;
					}
				}
				switch (Stage.m_Stage.tbl.StageType)
				{
				case eStageType.Normal:
				case eStageType.Labyrinth:
				case eStageType.HallOfHeroes:
				case eStageType.EventDungeon:
				{
					// A nonzero m_RoomSerial skips exploring: the stage moves straight to
					// MeetEnemy with a 3-second delay and returns. The far-clip setup and tutorial
					// checks below are skipped in this pass.
					if (Stage.m_RoomSerial != 0L)
					{
						Stage.m_EnemyMeetDelay = Time.time + 3f;
						Stage.ProcChangeState(Stage.eState.MeetEnemy);
						BattleMsg.Show(true, BattleMsg.eType.MeetRandomBoss, false);
						return;
					}
					else
					{
						UIMgr.Show(eUI.Battle, 0, true, 0);
						break;
					}
				}
				case eStageType.TrialTower:
				{
					UIMgr.Show(eUI.Battle, 0, true, 0);
					// m_fAutoTimer of 2, here and in the GuildRaid, GuildWar, BattleArena and
					// RealTimeRaid cases, already meets the Idle threshold of 2. These stage types
					// send their first explore request on the first Idle frame that no panel
					// blocks.
					Stage.m_fAutoTimer = 2f;
					Stage.m_fReStartTimer = 1.5f;
					break;
				}
				case eStageType.Raid:
				{
					UIMgr.Show(eUI.Battle, 4, true, 0);
					break;
				}
				case eStageType.GuildRaid:
				{
					Stage.m_EnemyMeetDelay = 0f;
					Stage.m_fAutoTimer = 2f;
					Stage.m_fReStartTimer = 1.5f;
					UIMgr.Show(eUI.Battle, 4, true, 0);
					BattleMsg.Show(true, BattleMsg.eType.MeetBoss, false);
					break;
				}
				case eStageType.GuildWar:
				{
					if (Stage.m_goDirectCam != null && Guild.m_byGW_CurSet == 0)
					{
						Stage.m_goDirectCam.SetActive(true);
					}
					UIMgr.Show(eUI.Battle, 4, true, 0);
					Stage.m_fAutoTimer = 2f;
					break;
				}
				case eStageType.BattleArena:
				{
					if (Stage.m_goDirectCam != null && BattleArena.m_byBA_CurSet == 0)
					{
						Stage.m_goDirectCam.SetActive(true);
					}
					UIMgr.Show(eUI.Battle, 4, true, 0);
					Stage.m_fAutoTimer = 2f;
					break;
				}
				case eStageType.DefenseDungeon:
				{
					Stage.m_EnemyMeetDelay = 0f;
					UIMgr.Show(eUI.Battle, 0, true, 0);
					BattleMsg.Show(true, BattleMsg.eType.MeetEnemy, false);
					break;
				}
				case eStageType.RealTimeRaid:
				{
					Stage.m_fAutoTimer = 2f;
					Stage.m_fReStartTimer = 1.5f;
					Stage.m_EnemyMeetDelay = 0f;
					UIMgr.Show(eUI.Battle, 0, true, 0);
					break;
				}
				default:
				{
					UIMgr.Show(eUI.Battle, 0, true, 0);
					break;
				}
				}
				// The far clip distance depends on the stage type: Raid uses 300, BattleArena and
				// GuildWar 500, EndlessDungeon 200 and all other types 100.
				switch (Stage.m_Stage.tbl.StageType)
				{
				case eStageType.Raid:
				{
					Stage.m_ActorCamera.cam.farClipPlane = 300f;
					break;
				}
				case eStageType.BattleArena:
				case eStageType.GuildWar:
				{
					Stage.m_ActorCamera.cam.farClipPlane = 500f;
					break;
				}
				case eStageType.EndlessDungeon:
				{
					Stage.m_ActorCamera.cam.farClipPlane = 200f;
					break;
				}
				default:
				{
					Stage.m_ActorCamera.cam.farClipPlane = 100f;
					break;
				}
				}
				// Endless_Dungeon_6 starts only when it has not passed CheckTutorial yet and steps
				// 0 through 5 all have.
				if (!Tutorial.CheckTutorial(eTutorial_1.Endless_Dungeon_6))
				{
					if (Tutorial.CheckTutorial(eTutorial_1.Endless_Dungeon_0))
					{
						if (Tutorial.CheckTutorial(eTutorial_1.Endless_Dungeon_1))
						{
							if (Tutorial.CheckTutorial(eTutorial_1.Endless_Dungeon_2))
							{
								if (Tutorial.CheckTutorial(eTutorial_1.Endless_Dungeon_3))
								{
									if (Tutorial.CheckTutorial(eTutorial_1.Endless_Dungeon_4))
									{
										if (Tutorial.CheckTutorial(eTutorial_1.Endless_Dungeon_5))
										{
											Tutorial.StartTutorial(eTutorial_1.Endless_Dungeon_6);
										}
									}
								}
							}
						}
					}
				}
				// The stage's start-event tutorial runs unless PlayerPrefs holds "1" under
				// strStartEvent concatenated with User.PlayerPrefsID. It also requires zero Exp
				// and zero BossClear, and it never runs in EndlessDungeon.
				if (!PlayerPrefs.HasKey(string.Concat(Stage.m_Stage.tbl.strStartEvent, User.PlayerPrefsID)) || !(PlayerPrefs.GetString(string.Concat(Stage.m_Stage.tbl.strStartEvent, User.PlayerPrefsID)) == "1"))
				{
					if (Stage.m_Stage.Exp == 0 && Stage.m_Stage.BossClear == 0 && Stage.m_Stage.tbl.StageType != eStageType.EndlessDungeon)
					{
						Tutorial.StartStageTutorial(Stage.m_Stage.tbl.strStartEvent);
					}
				}
				break;
			}
		case eStep.Idle:
			{
				// A story tutorial jumps to Prologue by writing the state and step directly,
				// without going through ProcChangeState, and turns off auto skill.
				if (Tutorial.m_bStoryTutorial)
				{
					Stage.m_eState = Stage.eState.Prologue;
					Stage.m_eStep = eStep.Enter;
					User.bAutoSkill = false;
					return;
				}
				if (!CpUI_QuestMent.IsShow() && !CpUI_Battle.GetThis().m_utDefenceInfo.gameObject.activeSelf)
				{
					// m_fAutoTimer only accumulates while neither the quest panel nor the defence
					// info is showing. When it plus m_fReStartTimer reaches 2 and no request is
					// pending or exploring, one request is sent and both timers reset. Example:
					// with both timers at 0, the request goes out after 2 seconds of unblocked
					// frames.
					Stage.m_fAutoTimer = Stage.m_fAutoTimer + Time.deltaTime;
					if (Stage.m_fAutoTimer + Stage.m_fReStartTimer >= 2f && !Stage.m_bWaitRecvStartExploreRes && !Stage.m_bExplore)
					{
						Stage.SendStartExploreReq();
						Stage.m_fAutoTimer = 0f;
						Stage.m_fReStartTimer = 0f;
					}
				}
				if (Stage.m_bExplore)
				{
					int num = UnitMgr.GetAllyCnt();
					for (int m = 0; m < num; m++)
					{
						CUnit unit1 = UnitMgr.GetAllyAt(m);
						// A living ally whose x is below the current sector trigger's x advances
						// to the next map sector, provided that trigger is active.
						if (unit1 != null && unit1.UnitState != eUnitState.Die && Stage.m_MapSector.Count > 0 && Stage.m_MapSector[Stage.m_nCurMapSector].trigger != null && Stage.m_MapSector[Stage.m_nCurMapSector].trigger.transform.position.x > unit1.Position.x && Stage.m_MapSector[Stage.m_nCurMapSector].trigger.activeSelf)
						{
							Stage.ProcNextMapSector();
						}
					}
					// The leg ends only when every ally is standing or dead with no move delay
					// left. The first ally still moving clears the flag and stops the scan, so
					// allies after it keep their run effect this frame.
					bool flag = true;
					num = UnitMgr.GetAllyCnt();
					for (int n = 0; n < num; n++)
					{
						CUnit allyAt1 = UnitMgr.GetAllyAt(n);
						if (allyAt1 == null)
						{
							continue;
						}
						if (allyAt1.UnitState != eUnitState.Run)
						{
							allyAt1.m_RunEffect.SetActive(false);
						}
						if (allyAt1.UnitState != eUnitState.Die && allyAt1.UnitState != eUnitState.Stand || allyAt1.ActCtrl.m_fMoveDelayTime != 0f)
						{
							flag = false;
							break;
						}
					}
					if (flag)
					{
						num = UnitMgr.GetAllyCnt();
						for (int o = 0; o < num; o++)
						{
							CUnit unit2 = UnitMgr.GetAllyAt(o);
							if (unit2 == null)
							{
								continue;
							}
							if (unit2.UnitState != eUnitState.Die)
							{
								continue;
							}
							// Dead allies are placed at their battle slots, using the loop index
							// as the party position.
							unit2.gameObject.transform.position = Stage.GetBattlePos(eUnitType.Ally, (ePartyPos)o);
						}
						Stage.m_bExplore = false;
					}
				}
				break;
			}
		case eStep.Exit:
			{
				// Clears exploring before handing over to the next state.
				Stage.m_bExplore = false;
				Stage.m_eState = Stage.m_eNextState;
				Stage.m_eStep = eStep.Enter;
				break;
			}
		default:
		{
			return;
		}
		}
	}

	/// <summary>
	/// Undoes SavePrevSkillCoolTimeForNetworkDelay by turning each stored remaining time back into
	/// an absolute end time, and re-enables the battle UI's cooldown updates. Example: a skill
	/// saved with 5 s left and restored at Time.time 103 gets fCooltime 108, so the time between
	/// save and restore does not count against the cooldown. Slots stored as 0 keep their current
	/// value. Both methods index by ally position and slot, so ally order must match between the
	/// two calls.
	/// </summary>
	private static void AdjustSkillCoolTimeForNetworkDelay()
	{
		CpUI_Battle.m_bCanUpdateSkillCoolTime = true;
		CUnit allyAt;
		int allyCnt = UnitMgr.GetAllyCnt();
		for (int num = 0; num < allyCnt; num++)
		{
			allyAt = UnitMgr.GetAllyAt(num);
			if (allyAt == null || !allyAt.bValid || allyAt.m_nCurHealth <= 0)
			{
				continue;
			}
			for (int i = 0; i < 7; i++)
			{
				if (allyAt.Skill[i].tbl != null && Stage.m_aSavePrevSkillTime[num, i] > 0f)
				{
					allyAt.Skill[i].fCooltime = Stage.m_aSavePrevSkillTime[num, i] + Time.time;
				}
			}
		}
	}

	/// <summary>
	/// Stores each valid living ally's remaining cooldown per slot as fCooltime minus Time.time,
	/// clamped at 0 for skills already ready. Example: fCooltime 105 at time 100 stores 5. It then
	/// stops the battle UI from updating cooldowns until the restore. Null, invalid or zero-health
	/// allies are skipped and keep earlier stored values.
	/// </summary>
	private static void SavePrevSkillCoolTimeForNetworkDelay()
	{
		CUnit allyAt;
		int allyCnt = UnitMgr.GetAllyCnt();
		for (int num = 0; num < allyCnt; num++)
		{
			allyAt = UnitMgr.GetAllyAt(num);
			if (allyAt == null || !allyAt.bValid || allyAt.m_nCurHealth <= 0)
			{
				continue;
			}
			for (int i = 0; i < 7; i++)
			{
				if (allyAt.Skill[i].tbl != null)
				{
					Stage.m_aSavePrevSkillTime[num, i] = allyAt.Skill[i].fCooltime - Time.time;
					if (Stage.m_aSavePrevSkillTime[num, i] < 0f)
					{
						Stage.m_aSavePrevSkillTime[num, i] = 0f;
					}
				}
			}
		}
		CpUI_Battle.m_bCanUpdateSkillCoolTime = false;
	}

	/// <summary>
	/// Enter sets music and opening flags per stage type and places the camera for GuildWar and
	/// BattleArena, then moves to MeetEnemy. EndlessDungeon instead plays a summon and moves on
	/// from Idle, with a boss or normal sound and m_fStepDelay stamped with the current time.
	/// </summary>
	private static void Update_Prologue()
	{
		switch (Stage.m_eStep)
		{
		case eStep.Enter:
		{
			switch (Stage.m_Stage.tbl.StageType)
			{
			case eStageType.BattleArena:
			{
				SoundMgr.PlayBGM("BArena", 1f, eLoadType.AssetBundle);
				break;
			}
			case eStageType.RealTimeRaid:
			{
				SoundMgr.PlayBGM("Kaze_Riad", 1f, eLoadType.AssetBundle);
				break;
			}
			}
			switch (Stage.m_Stage.tbl.StageType)
			{
			case eStageType.Raid:
			{
				Stage.m_bOpening = true;
				Stage.m_nOpeningType = 0;
				break;
			}
			case eStageType.RealTimeRaid:
			{
				Stage.m_bOpening = true;
				Stage.m_nOpeningType = 0;
				break;
			}
			case eStageType.GuildWar:
			{
				CpUI_Battle.UpdateArenaBattleInfo(false);
				// On a later set, if the style is not yet BattleArena_Battle1, the camera snaps to
				// that style's position and rotation. Its field of view opens to 1.5 times the
				// parameterless GetCamFOV and eases toward 1.2 times Battle1's value, for example
				// 12.75 to 15.3. If the style is already Battle1, the camera animates instead. The
				// first set always gets the longer animation.
				if (Guild.m_byGW_CurSet != 0)
				{
					Stage.m_ActorCamera.ctrl.StopMove();
					if (Stage.m_eBCamStyle_BattleArena != eBattleCameraStyle.BattleArena_Battle1)
					{
						Stage.m_eBCamStyle_BattleArena = eBattleCameraStyle.BattleArena_Battle1;
						Stage.m_ActorCamera.root.transform.position = Stage.GetCamPos(eBattleCameraStyle.BattleArena_Battle1);
						Stage.m_ActorCamera.cam.transform.rotation = Stage.GetCamRotate(eBattleCameraStyle.BattleArena_Battle1);
						Stage.m_ActorCamera.ctrl.Fov(Stage.GetCamFOV(eBattleCameraStyle.BattleArena_Battle1) * 1.2f, 5f);
						Stage.m_ActorCamera.cam.fieldOfView = Stage.GetCamFOV() * 1.5f;
					}
					else
					{
						Stage.m_ActorCamera.ctrl.Animate(Stage.GetCamPos(), Stage.GetCamRotate(), Stage.GetCamFOV() * 1.2f, 5f, 3f, 5f);
					}
				}
				else
				{
					Stage.m_eBCamStyle_BattleArena = eBattleCameraStyle.BattleArena_Battle1;
					Stage.m_ActorCamera.ctrl.StopMove();
					Stage.m_ActorCamera.ctrl.Animate(Stage.GetCamPos(), Stage.GetCamRotate(), Stage.GetCamFOV(), 30f, 3f, 15f);
				}
				break;
			}
			case eStageType.BattleArena:
			{
				CpUI_Battle.UpdateArenaBattleInfo(false);
				// Same camera handling as GuildWar, keyed on BattleArena.m_byBA_CurSet.
				if (BattleArena.m_byBA_CurSet != 0)
				{
					Stage.m_ActorCamera.ctrl.StopMove();
					if (Stage.m_eBCamStyle_BattleArena != eBattleCameraStyle.BattleArena_Battle1)
					{
						Stage.m_eBCamStyle_BattleArena = eBattleCameraStyle.BattleArena_Battle1;
						Stage.m_ActorCamera.root.transform.position = Stage.GetCamPos(eBattleCameraStyle.BattleArena_Battle1);
						Stage.m_ActorCamera.cam.transform.rotation = Stage.GetCamRotate(eBattleCameraStyle.BattleArena_Battle1);
						Stage.m_ActorCamera.ctrl.Fov(Stage.GetCamFOV(eBattleCameraStyle.BattleArena_Battle1) * 1.2f, 5f);
						Stage.m_ActorCamera.cam.fieldOfView = Stage.GetCamFOV() * 1.5f;
					}
					else
					{
						Stage.m_ActorCamera.ctrl.Animate(Stage.GetCamPos(), Stage.GetCamRotate(), Stage.GetCamFOV() * 1.2f, 5f, 3f, 5f);
					}
				}
				else
				{
					Stage.m_eBCamStyle_BattleArena = eBattleCameraStyle.BattleArena_Battle1;
					Stage.m_ActorCamera.ctrl.StopMove();
					Stage.m_ActorCamera.ctrl.Animate(Stage.GetCamPos(), Stage.GetCamRotate(), Stage.GetCamFOV(), 30f, 3f, 15f);
				}
				break;
			}
			}
			if (Stage.m_Stage.tbl.StageType == eStageType.EndlessDungeon)
			{
				EndlessDungeon.ActiveObject(eObjectAniType.Attack);
				SoundMgr.PlayUIEffectSound("EndSummon_1", 0f, 1f, -1f, eLoadType.AssetBundle);
				Stage.m_eStep = eStep.Idle;
				return;
			}
			else
			{
				Stage.ProcChangeState(Stage.eState.MeetEnemy);
				break;
			}
		}
		case eStep.Idle:
		{
			Stage.ProcChangeState(Stage.eState.MeetEnemy);
			if (Stage.m_Stage.tbl.bossType == eBossType.Boss)
			{
				SoundMgr.PlayUIEffectSound("EndSummon_3", 0f, 1f, -1f, eLoadType.AssetBundle);
			}
			else
			{
				SoundMgr.PlayUIEffectSound("EndSummon_2", 0f, 1f, -1f, eLoadType.AssetBundle);
			}
			Stage.m_fStepDelay = Time.time;
			break;
		}
		case eStep.Exit:
		{
			Stage.m_eState = Stage.m_eNextState;
			Stage.m_eStep = eStep.Enter;
			break;
		}
		default:
		{
			return;
		}
		}
	}

	/// <summary>
	/// With no table row this does nothing. Stage types without their own handler use
	/// Update_MeetEnemy_Default.
	/// </summary>
	private static void Update_MeetEnemy()
	{
		if (Stage.m_Stage.tbl == null)
		{
			return;
		}
		switch (Stage.m_Stage.tbl.StageType)
		{
		case eStageType.EndlessDungeon:
		{
			Stage.Update_MeetEnemy_Endless();
			return;
		}
		case eStageType.GuildWar:
		{
			Stage.Update_MeetEnemy_GuildWar();
			return;
		}
		case eStageType.BattleArena:
		{
			Stage.Update_MeetEnemy_BattleArena();
			return;
		}
		case eStageType.GuildRaid:
		{
			Stage.Update_MeetEnemy_GuildRaid();
			return;
		}
		case eStageType.DefenseDungeon:
		{
			Stage.Update_MeetEnemy_DefenseDungeon();
			return;
		}
		}
		Stage.Update_MeetEnemy_Default();
	}

	/// <summary>
	/// Returns whether an opening is still running. While it runs in Raid or RealTimeRaid, the skip
	/// option or a released left click skips it; clicks are ignored at m_nOpeningType 6. Otherwise
	/// m_fOpeningStepDelay counts down and the next opening step runs once it is used up.
	/// m_bOpening is read after those calls, so an opening that ended this frame already returns
	/// false.
	/// </summary>
	private static bool Update_MeetEnemy_Opening()
	{
		if (!Stage.m_bOpening)
		{
			return Stage.m_bOpening;
		}
		switch (Stage.m_Stage.tbl.StageType)
		{
		case eStageType.Raid:
		{
			if (Option.GetBossOpeningSkip() || Input.GetMouseButtonUp(0) && Stage.m_nOpeningType != 6)
			{
				Stage.ProcSkipOpening_Raid();
			}
			break;
		}
		case eStageType.RealTimeRaid:
		{
			if (Option.GetBossOpeningSkip() || Input.GetMouseButtonUp(0) && Stage.m_nOpeningType != 6)
			{
				Stage.ProcSkipOpening_RealRaid();
			}
			break;
		}
		}
		Stage.m_fOpeningStepDelay = Stage.m_fOpeningStepDelay - Time.deltaTime;
		if (Stage.m_fOpeningStepDelay > 0f)
		{
			return Stage.m_bOpening;
		}
		switch (Stage.m_Stage.tbl.StageType)
		{
		case eStageType.Raid:
		{
			Stage.ProcOpening_Raid();
			break;
		}
		case eStageType.RealTimeRaid:
		{
			Stage.ProcOpening_RealRaid();
			break;
		}
		}
		return Stage.m_bOpening;
	}

	/// <summary>
	/// Example: Enter at Time.time 10 spawns both sides and sets the deadline to 12. On any frame
	/// after 11.5 both parties walk in once, guarded by m_bBattleRun. From 12 the opponent info
	/// panel opens once, and battle starts on the first frame after it closes while no quest panel
	/// shows.
	/// </summary>
	private static void Update_MeetEnemy_GuildWar()
	{
		switch (Stage.m_eStep)
		{
		case eStep.Enter:
		{
			if (Stage.m_EnemyMeetDelay > Time.time)
			{
				break;
			}
			Stage.ProcCreateGuildWarUnits();
			Stage.m_bExplore = false;
			Stage.m_EnemyMeetDelay = Time.time + 2f;
			Stage.m_fAutoTimer = 0f;
			Stage.m_bBattleArenaEfx = true;
			Stage.m_bBattleRun = true;
			Stage.m_eStep = eStep.Idle;
			break;
		}
		case eStep.Idle:
		{
			if (Stage.m_EnemyMeetDelay - 0.5f < Time.time && Stage.m_bBattleRun)
			{
				SoundMgr.PlayUIEffectSound("move", 0f, 1f, -1f, eLoadType.AssetBundle);
				int allyCnt = UnitMgr.GetAllyCnt();
				for (int i = 0; i < allyCnt; i++)
				{
					CUnit allyAt = UnitMgr.GetAllyAt(i);
					if (allyAt == null || allyAt.UnitState == eUnitState.Die)
					{
						continue;
					}
					allyAt.gameObject.SetActive(true);
					// Allies walk to battle positions and enemies to their creation positions.
					// Pets get no head info.
					allyAt.ActCtrl.MoveToPos(Stage.GetBattlePos(allyAt.UnitType, allyAt.m_ePartyPos), 5f, 0f, CpActCtrl.eMoveStyle.Normal, false);
					if (allyAt.m_HeadInfo != null && allyAt.Tbl.unitDataType != eUnitDataType.Pet)
					{
						allyAt.m_HeadInfo.Show(true);
					}
				}
				allyCnt = UnitMgr.GetEnemyCnt();
				for (int j = 0; j < allyCnt; j++)
				{
					CUnit enemyAt = UnitMgr.GetEnemyAt(j);
					if (enemyAt == null || enemyAt.UnitState == eUnitState.Die)
					{
						continue;
					}
					enemyAt.gameObject.SetActive(true);
					enemyAt.ActCtrl.MoveToPos(Stage.GetCreatePos(enemyAt.UnitType, enemyAt.m_ePartyPos), 5f, 0f, CpActCtrl.eMoveStyle.Normal, false);
				}
				Stage.m_bBattleRun = false;
			}
			if (Stage.m_EnemyMeetDelay > Time.time)
			{
				break;
			}
			if (Stage.m_bBattleArenaEfx)
			{
				CpUI_BattleArenaUserInfo.Show(true, Guild.m_WarEnemyParty, false);
				Stage.m_bBattleArenaEfx = false;
			}
			if (CpUI_BattleArenaUserInfo.IsShow())
			{
				return;
			}
			if (!CpUI_QuestMent.IsShow())
			{
				UIMgr.Show(eUI.Battle, 0, true, 0);
				Stage.ProcChangeState(Stage.eState.Battle);
			}
			break;
		}
		case eStep.Exit:
		{
			Stage.m_eState = Stage.m_eNextState;
			Stage.m_eStep = eStep.Enter;
			break;
		}
		default:
		{
			return;
		}
		}
	}

	/// <summary>
	/// Same flow as the guild-war handler, but it creates arena units and shows BattleArena.m_Enemy
	/// in the info panel.
	/// </summary>
	private static void Update_MeetEnemy_BattleArena()
	{
		switch (Stage.m_eStep)
		{
		case eStep.Enter:
		{
			if (Stage.m_EnemyMeetDelay > Time.time)
			{
				break;
			}
			Stage.ProcCreateBattleArenaUnits();
			Stage.m_bExplore = false;
			Stage.m_EnemyMeetDelay = Time.time + 2f;
			Stage.m_fAutoTimer = 0f;
			Stage.m_bBattleArenaEfx = true;
			Stage.m_bBattleRun = true;
			Stage.m_eStep = eStep.Idle;
			break;
		}
		case eStep.Idle:
		{
			if (Stage.m_EnemyMeetDelay - 0.5f < Time.time && Stage.m_bBattleRun)
			{
				SoundMgr.PlayUIEffectSound("move", 0f, 1f, -1f, eLoadType.AssetBundle);
				int allyCnt = UnitMgr.GetAllyCnt();
				for (int i = 0; i < allyCnt; i++)
				{
					CUnit allyAt = UnitMgr.GetAllyAt(i);
					if (allyAt == null || allyAt.UnitState == eUnitState.Die)
					{
						continue;
					}
					allyAt.gameObject.SetActive(true);
					allyAt.ActCtrl.MoveToPos(Stage.GetBattlePos(allyAt.UnitType, allyAt.m_ePartyPos), 5f, 0f, CpActCtrl.eMoveStyle.Normal, false);
					if (allyAt.m_HeadInfo != null && allyAt.Tbl.unitDataType != eUnitDataType.Pet)
					{
						allyAt.m_HeadInfo.Show(true);
					}
				}
				allyCnt = UnitMgr.GetEnemyCnt();
				for (int j = 0; j < allyCnt; j++)
				{
					CUnit enemyAt = UnitMgr.GetEnemyAt(j);
					if (enemyAt == null || enemyAt.UnitState == eUnitState.Die)
					{
						continue;
					}
					enemyAt.gameObject.SetActive(true);
					enemyAt.ActCtrl.MoveToPos(Stage.GetCreatePos(enemyAt.UnitType, enemyAt.m_ePartyPos), 5f, 0f, CpActCtrl.eMoveStyle.Normal, false);
				}
				Stage.m_bBattleRun = false;
			}
			if (Stage.m_EnemyMeetDelay > Time.time)
			{
				break;
			}
			if (Stage.m_bBattleArenaEfx)
			{
				CpUI_BattleArenaUserInfo.Show(true, BattleArena.m_Enemy, false);
				Stage.m_bBattleArenaEfx = false;
			}
			if (CpUI_BattleArenaUserInfo.IsShow())
			{
				return;
			}
			if (!CpUI_QuestMent.IsShow())
			{
				UIMgr.Show(eUI.Battle, 0, true, 0);
				Stage.ProcChangeState(Stage.eState.Battle);
			}
			break;
		}
		case eStep.Exit:
		{
			Stage.m_eState = Stage.m_eNextState;
			Stage.m_eStep = eStep.Enter;
			break;
		}
		default:
		{
			return;
		}
		}
	}

	/// <summary>
	/// Enter spawns the enemies and, on the final step of a boss stage with a boss present, hides
	/// head info and flags the boss meeting. Idle raises the boss, waits m_fStepDelay, then enters
	/// Battle once Update_SetMeetPos reports true and no quest panel shows.
	/// </summary>
	private static void Update_MeetEnemy_GuildRaid()
	{
		switch (Stage.m_eStep)
		{
		case eStep.Enter:
		{
			if (Stage.m_EnemyMeetDelay > Time.time)
			{
				break;
			}
			Stage.m_bExplore = false;
			Stage.ProcCreateEnemy();
			CpBound.Play(Stage.m_ActorCamera.cam.gameObject, new Vector3(0f, 1f, 0f), 100f, 0.2f, 80);
			if (Stage.m_Stage.tbl.bossType == eBossType.Boss && Stage.m_Stage.CurProcCnt == Stage.m_Stage.tbl.nStepCnt && Stage.Boss != null)
			{
				Stage.ShowHeadInfo_AllUnit(false, false, false, true);
				Stage.m_EnemyMeetDelay = Time.time + 1f;
				Stage.m_bMeetBoss = true;
				UIMgr.Show(eUI.Battle, 2, true, 0);
			}
			if (Stage.Boss != null && Stage.Boss.gameObject != null)
			{
				EffectMgr.CreateEffect("Effect_SummonRaidBoss", Stage.Boss.gameObject.transform.position);
				// Drops the boss to y = -12 so that Idle can raise it into place.
				Stage.Boss.gameObject.transform.position = new Vector3(Stage.Boss.gameObject.transform.position.x, -12f, Stage.Boss.gameObject.transform.position.z);
			}
			Stage.m_eStep = eStep.Idle;
			break;
		}
		case eStep.Idle:
		{
			// The boss rises 3 units per second, and Idle returns each frame until it arrives;
			// from -12 this takes about 4 seconds. Clamping to exactly 0 lets the equality test
			// below fire on the arrival frame, which starts a 1-second pause.
			if (Stage.Boss != null && Stage.Boss.gameObject != null && Stage.Boss.gameObject.transform.position.y < 0f)
			{
				float single = Stage.Boss.gameObject.transform.position.y;
				single = single + 3f * Time.deltaTime;
				if (single > 0f)
				{
					single = 0f;
				}
				Stage.Boss.gameObject.transform.position = new Vector3(Stage.Boss.gameObject.transform.position.x, single, Stage.Boss.gameObject.transform.position.z);
				if (single == 0f)
				{
					Stage.m_fStepDelay = Time.time + 1f;
				}
				return;
			}
			if (Stage.m_fStepDelay > Time.time)
			{
				break;
			}
			// The boss-step camera reset and UI switch happen once, because m_bMeetBoss is cleared
			// here.
			if (Stage.m_Stage.tbl.bossType == eBossType.Boss && Stage.m_Stage.CurProcCnt == Stage.m_Stage.tbl.nStepCnt && Stage.m_bMeetBoss)
			{
				Stage.InitActorCamera();
				CpUI_Battle.ProcUpdateStageStep(1.5f);
				Stage.m_bMeetBoss = false;
				UIMgr.Show(eUI.Battle, 4, true, 0);
			}
			if (!CpUI_QuestMent.IsShow() && Stage.Update_SetMeetPos())
			{
				Stage.ProcChangeState(Stage.eState.Battle);
			}
			break;
		}
		case eStep.Exit:
		{
			Stage.m_eState = Stage.m_eNextState;
			Stage.m_eStep = eStep.Enter;
			break;
		}
		default:
		{
			return;
		}
		}
	}

	/// <summary>
	/// Enter turns on regen and starts a 3-second delay. Idle waits while the quest panel shows,
	/// then branches on the stage type. Raid waits for 3.5 s of m_fAutoTimer, and TrialTower waits
	/// for m_EnemyMeetDelay before checking positions. Any other type, DefenseDungeon included,
	/// enters Battle as soon as Update_SetMeetPos returns true.
	/// </summary>
	private static void Update_MeetEnemy_DefenseDungeon()
	{
		switch (Stage.m_eStep)
		{
		case eStep.Enter:
		{
			if (Stage.m_EnemyMeetDelay > Time.time)
			{
				break;
			}
			Stage.m_bExplore = false;
			Stage.m_bRegenStart = true;
			Stage.m_EnemyMeetDelay = Time.time + 3f;
			Stage.m_bMeetBoss = false;
			Stage.m_bBattleRun = true;
			Stage.m_fAutoTimer = 0f;
			Stage.m_eStep = eStep.Idle;
			break;
		}
		case eStep.Idle:
		{
			if (!CpUI_QuestMent.IsShow())
			{
				switch (Stage.m_Stage.tbl.StageType)
				{
				case eStageType.Raid:
				{
					Stage.m_fAutoTimer = Stage.m_fAutoTimer + Time.deltaTime;
					if (Stage.m_fAutoTimer >= 3.5f)
					{
						UIMgr.Show(eUI.Battle, 0, true, 0);
						Stage.ProcChangeState(Stage.eState.Battle);
						Stage.m_fAutoTimer = 0f;
					}
					break;
				}
				case eStageType.TrialTower:
				{
					if (Stage.m_EnemyMeetDelay <= Time.time)
					{
						if (Stage.Update_SetMeetPos())
						{
							Stage.ProcChangeState(Stage.eState.Battle);
						}
					}
					break;
				}
				default:
				{
					if (Stage.Update_SetMeetPos())
					{
						Stage.ProcChangeState(Stage.eState.Battle);
					}
					break;
				}
				}
			}
			break;
		}
		case eStep.Exit:
		{
			Stage.m_eState = Stage.m_eNextState;
			Stage.m_eStep = eStep.Enter;
			break;
		}
		default:
		{
			return;
		}
		}
	}
}
