/*
 * Picks and applies the battle camera view for the current stage. Each stage type keeps its chosen
 * view style in its own static field, and DefenseDungeon and RealTimeRaid share one. The
 * parameterless GetCamPos, GetCamRotate and GetCamFOV choose the style field from
 * m_Stage.tbl.StageType and pass it to the overloads that take a style. The change methods either
 * snap the camera, by calling StopMove and then writing the root position, camera rotation and
 * field of view, or call ctrl.Animate for a blended move. Most positions are shifted along X by
 * m_fCamStartX - m_fCurExploreDist, so the same style keeps its place relative to how far
 * exploration has moved.
 */
using UnityEngine;

public partial class Stage
{
	public static void ProcChangeBattleCamera()
	{
		// Outside the Battle state nothing changes: no style is advanced, nothing is saved and the
		// camera is not moved.
		if( m_eState != eState.Battle ) return;

		switch( m_Stage.tbl.StageType )
		{
		// DefenseDungeon and RealTimeRaid have one fixed style, so each call sets the shared field
		// back to it instead of cycling.
		case eStageType.DefenseDungeon:
			m_eBCamStyle_DefenseDungeon = eBattleCameraStyle.DefenseDungeon;
			break;
		case eStageType.RealTimeRaid:
			m_eBCamStyle_DefenseDungeon = eBattleCameraStyle.DefenseDungeon;
			break;
		// GuildWar and BattleArena share m_eBCamStyle_BattleArena. Styles 1, 2 and 3 form a loop,
		// Battle4 leads to Battle5, and Battle5 or any unlisted value falls to the default and
		// becomes Battle1. For example, starting from Battle4, three calls give Battle5, Battle1,
		// Battle2.
		case eStageType.GuildWar:
		case eStageType.BattleArena:
			switch (m_eBCamStyle_BattleArena)
			{
			case eBattleCameraStyle.BattleArena_Battle1:
				m_eBCamStyle_BattleArena = eBattleCameraStyle.BattleArena_Battle2;
				break;
			case eBattleCameraStyle.BattleArena_Battle2:
				m_eBCamStyle_BattleArena = eBattleCameraStyle.BattleArena_Battle3;
				break;
			case eBattleCameraStyle.BattleArena_Battle3:
				m_eBCamStyle_BattleArena = eBattleCameraStyle.BattleArena_Battle1;
				break;
			case eBattleCameraStyle.BattleArena_Battle4:
				m_eBCamStyle_BattleArena = eBattleCameraStyle.BattleArena_Battle5;
				break;

			default:
				m_eBCamStyle_BattleArena = eBattleCameraStyle.BattleArena_Battle1;
				break;
			}
			// Keeps m_eBCamStyle_BattleArenaLoad equal to the arena style that was just chosen.
			m_eBCamStyle_BattleArenaLoad = m_eBCamStyle_BattleArena;
			break;

		case eStageType.EndlessDungeon:
			// EndlessDungeon cycles Battle, Explore, Quarter_1, Quarter_2, Top_0 and back to
			// Battle. Any other stored style restarts at Battle.
			switch( m_eBCamStyle_EndlessDungeon )
			{
			case eBattleCameraStyle.EndlessDungeon_Battle:
				m_eBCamStyle_EndlessDungeon = eBattleCameraStyle.EndlessDungeon_Explore;
				break;
			case eBattleCameraStyle.EndlessDungeon_Explore:
				m_eBCamStyle_EndlessDungeon = eBattleCameraStyle.Quarter_1;
				break;
			case eBattleCameraStyle.Quarter_1:
				m_eBCamStyle_EndlessDungeon = eBattleCameraStyle.Quarter_2;
				break;
			case eBattleCameraStyle.Quarter_2:
				m_eBCamStyle_EndlessDungeon = eBattleCameraStyle.Top_0;
				break;
			case eBattleCameraStyle.Top_0:
				m_eBCamStyle_EndlessDungeon = eBattleCameraStyle.EndlessDungeon_Battle;
				break;

			default:
				m_eBCamStyle_EndlessDungeon = eBattleCameraStyle.EndlessDungeon_Battle;
				break;
			}
			break;

		case eStageType.TrialTower:
			// TrialTower loops through three styles, 0 to 1 to 2 and back to 0. An unlisted value
			// restarts at 0.
			switch( m_eBCamStyle_TrialTower )
			{
			case eBattleCameraStyle.TrialTower_0:
				m_eBCamStyle_TrialTower = eBattleCameraStyle.TrialTower_1;
				break;
			case eBattleCameraStyle.TrialTower_1:
				m_eBCamStyle_TrialTower = eBattleCameraStyle.TrialTower_2;
				break;
			case eBattleCameraStyle.TrialTower_2:
				m_eBCamStyle_TrialTower = eBattleCameraStyle.TrialTower_0;
				break;

			default:
				m_eBCamStyle_TrialTower = eBattleCameraStyle.TrialTower_0;
				break;
			}
			break;

		case eStageType.HallOfHeroes:
			// HallOfHeroes toggles. Only HallOfHeros_0 moves to _1, and every other value,
			// including _1, becomes _0.
			switch( m_eBCamStyle_HallOfHeros )
			{
			case eBattleCameraStyle.HallOfHeros_0:
				m_eBCamStyle_HallOfHeros = eBattleCameraStyle.HallOfHeros_1;
				break;
			default:
				m_eBCamStyle_HallOfHeros = eBattleCameraStyle.HallOfHeros_0;
				break;
			}
			break;

		default:
			// All remaining stage types share m_eBCamStyle_Normal, which cycles Side_Near,
			// Quarter_3, Quarter_2, Top_0, Quarter_1 and back to Side_Near. An unlisted style such
			// as Quarter_0 or Side_Far jumps to Quarter_2.
			switch( m_eBCamStyle_Normal )
			{
			case eBattleCameraStyle.Side_Near:
				m_eBCamStyle_Normal = eBattleCameraStyle.Quarter_3;
				break;
			case eBattleCameraStyle.Quarter_3:
				m_eBCamStyle_Normal = eBattleCameraStyle.Quarter_2;
				break;
			case eBattleCameraStyle.Quarter_2:
				m_eBCamStyle_Normal = eBattleCameraStyle.Top_0;
				break;
			case eBattleCameraStyle.Top_0:
				m_eBCamStyle_Normal = eBattleCameraStyle.Quarter_1;
				break;
			case eBattleCameraStyle.Quarter_1:
				m_eBCamStyle_Normal = eBattleCameraStyle.Side_Near;
				break;
			default:
				m_eBCamStyle_Normal = eBattleCameraStyle.Quarter_2;
				break;
			}
			break;
		}

		// Runs after the switch, so the new style is already in its field when Save is called.
		Save();

		ProcHideObject();

		// The camera is only repositioned when m_eHighlight equals eHighlight.CNT. In any other
		// highlight state the new style is stored, but the camera is not moved here.
		if( m_eHighlight == eHighlight.CNT )
		{
			// StopMove comes before the direct transform writes, which is the order every snap in
			// this file uses.
			m_ActorCamera.ctrl.StopMove();
			m_ActorCamera.root.transform.position = GetCamPos();
			m_ActorCamera.cam.transform.rotation = GetCamRotate();
			m_ActorCamera.ctrl.Fov( GetCamFOV(), 10.0f );              // default fov
			// ctrl.Fov gets the base value, while the camera itself is set 10% wider. A base of 40
			// gives a fieldOfView of 44.
			m_ActorCamera.cam.fieldOfView = GetCamFOV() * 1.1f;        // cam.fieldOfView
		}
	}

	public static void ProcSkipOpening_Raid()
	{
		// Returns unless an opening is running and RaidBoss exists, so the boss activation below
		// always has a boss to act on.
		if (false == m_bOpening) return;
		if (null == RaidBoss) return;

		// Puts the time scale back to 1, so play goes on at normal speed after the skip.
		Time.timeScale = 1.0f;

		m_ActorCamera.cam.depth = -1.0f;

		m_ActorCamera.ctrl.StopMove();
		// A fixed world pose. Unlike the GetCamPos styles, it has no exploration offset.
		m_ActorCamera.root.transform.position = new Vector3(3.2f, 4.2f, 8.4f);
		m_ActorCamera.cam.transform.rotation = Quaternion.Euler(new Vector3(15.4f, 216.4f, 357.4f));
		m_ActorCamera.cam.fieldOfView = 50f;
		
		if (RaidBoss != null)
		{
			// The boss is switched on and started in its idle animation, without its own call to
			// loop.
			RaidBoss.gameObject.SetActive(true);
			RaidBoss.ActCtrl.Action(eAniType.Idle, false);
		}

		if (m_goDirectCam != null)
		{
			m_goDirectCam.SetActive(false);
		}

		// Jumps the opening to step 6 with no delay. The RealRaid variant below writes the same
		// two fields.
		m_nOpeningType = 6;
		m_fOpeningStepDelay = 0.0f;
	}
	public static void ProcSkipOpening_RealRaid()
	{
		// Needs only the opening flag. It touches neither the camera nor any boss, and it only
		// resets the time scale and the opening step.
		if (false == m_bOpening) return;

		Time.timeScale = 1.0f;
		m_nOpeningType = 6;
		m_fOpeningStepDelay = 0.0f;
	}

	public static void ChangeToExploreCamera()
	{
		// Stage types other than the three listed leave the camera as it is.
		switch( m_Stage.tbl.StageType )
		{
		case eStageType.EndlessDungeon:
			// m_bEndlessEnd is handled once and then cleared at the end of this branch, so the
			// next call takes one of the normal explore paths.
			if( m_bEndlessEnd )
			{
				m_ActorCamera.ctrl.StopMove();
				m_ActorCamera.root.transform.position = GetCamPos( eBattleCameraStyle.EndlessDungeon_Explore );
				// This pose mixes two styles: the position and the camera fieldOfView come from
				// Explore, while the rotation and the ctrl FOV come from EndlessDungeon_End.
				m_ActorCamera.cam.transform.rotation = GetCamRotate( eBattleCameraStyle.EndlessDungeon_End );
				m_ActorCamera.ctrl.Fov( GetCamFOV( eBattleCameraStyle.EndlessDungeon_End ), 10.0f );                       // default fov
				m_ActorCamera.cam.fieldOfView = GetCamFOV( eBattleCameraStyle.EndlessDungeon_Explore );     // cam.fieldOfView
				
				m_bEndlessEnd = false;
			}
			else
			if( m_eBCamStyle_EndlessDungeon == eBattleCameraStyle.EndlessDungeon_Battle )
			{
				// Leaving the Battle style blends into the explore pose instead of snapping. The
				// trailing arguments 7.5, 3 and 10 differ from the 7.5, 1.75 and 7.0 that
				// ChangeToBattleCamera uses for the opposite move.
				m_ActorCamera.ctrl.Animate( GetCamPos(eBattleCameraStyle.EndlessDungeon_Explore),
											GetCamRotate(eBattleCameraStyle.EndlessDungeon_Explore),
											GetCamFOV(eBattleCameraStyle.EndlessDungeon_Explore),
											7.5f, 3f, 10.0f );
			}
			else
			{
				// Any other endless style, for example Quarter_1 or Top_0, snaps straight to the
				// explore pose.
				m_ActorCamera.ctrl.StopMove();
				m_ActorCamera.root.transform.position = GetCamPos( eBattleCameraStyle.EndlessDungeon_Explore );
				m_ActorCamera.cam.transform.rotation = GetCamRotate( eBattleCameraStyle.EndlessDungeon_Explore );
				m_ActorCamera.ctrl.Fov( GetCamFOV( eBattleCameraStyle.EndlessDungeon_Explore ), 10.0f );                       // default fov
				m_ActorCamera.cam.fieldOfView = GetCamFOV( eBattleCameraStyle.EndlessDungeon_Explore );     // cam.fieldOfView
			}
			break;
		case eStageType.TrialTower:
			m_ActorCamera.ctrl.StopMove();
			m_ActorCamera.root.transform.position = GetCamPos( eBattleCameraStyle.TrialTower_Start );
			m_ActorCamera.cam.transform.rotation = GetCamRotate( eBattleCameraStyle.TrialTower_Start );
			m_ActorCamera.ctrl.Fov( GetCamFOV( eBattleCameraStyle.TrialTower_Start ), 10.0f );              // default fov
			m_ActorCamera.cam.fieldOfView = GetCamFOV( eBattleCameraStyle.TrialTower_Start );               // cam.fieldOfView
			break;
		case eStageType.Raid:
			// Raid reuses the EndlessDungeon explore pose, but without the StopMove call that the
			// other snaps make first.
			m_ActorCamera.root.transform.position = GetCamPos( eBattleCameraStyle.EndlessDungeon_Explore );
			m_ActorCamera.cam.transform.rotation = GetCamRotate( eBattleCameraStyle.EndlessDungeon_Explore );
			m_ActorCamera.ctrl.Fov( GetCamFOV( eBattleCameraStyle.EndlessDungeon_Explore ), 10.0f );                       // default fov
			m_ActorCamera.cam.fieldOfView = GetCamFOV( eBattleCameraStyle.EndlessDungeon_Explore );     // cam.fieldOfView
			break;
		}
	}

	public static void ChangeToBattleCamera()
	{
		CpDebug.Log( "ChangeToBattleCamera" );

		switch( m_Stage.tbl.StageType )
		{
		case eStageType.EndlessDungeon:
			// In the EndlessDungeon Battle style the camera animates into the battle pose. Any
			// other style snaps to the current style's pose, with the 10% wider fieldOfView also
			// used by ProcChangeBattleCamera.
			if( m_eBCamStyle_EndlessDungeon == eBattleCameraStyle.EndlessDungeon_Battle )
			{
				m_ActorCamera.ctrl.Animate( GetCamPos(eBattleCameraStyle.EndlessDungeon_Battle),
											GetCamRotate(eBattleCameraStyle.EndlessDungeon_Battle),
											GetCamFOV(eBattleCameraStyle.EndlessDungeon_Battle),
											7.5f, 1.75f, 7.0f );
			}
			else
			{
				m_ActorCamera.ctrl.StopMove();
				m_ActorCamera.root.transform.position = GetCamPos();
				m_ActorCamera.cam.transform.rotation = GetCamRotate();
				m_ActorCamera.ctrl.Fov( GetCamFOV(), 10.0f );                   // default fov
				m_ActorCamera.cam.fieldOfView = GetCamFOV() * 1.1f;     // cam.fieldOfView
			}
			break;
		case eStageType.TrialTower:
			m_ActorCamera.ctrl.StopMove();
			m_ActorCamera.root.transform.position = GetCamPos();
			m_ActorCamera.cam.transform.rotation = GetCamRotate();
			m_ActorCamera.ctrl.Fov( GetCamFOV(), 10.0f );       // default fov
			// TrialTower sets fieldOfView to the plain base value, with no 10% widening.
			m_ActorCamera.cam.fieldOfView = GetCamFOV();   // cam.fieldOfView
			break;
		default:
			// For the remaining stage types only the position, rotation and ctrl FOV are set.
			// There is no StopMove, and cam.fieldOfView is left untouched.
			m_ActorCamera.root.transform.position = GetCamPos();
			m_ActorCamera.cam.transform.rotation = GetCamRotate();
			m_ActorCamera.ctrl.Fov( GetCamFOV(), 10.0f );       // default fov
			break;
		}


		// Runs after every branch, just as ProcChangeBattleCamera calls it after a style change.
		ProcHideObject();
	}

	public static void ChangeToAreaSkillCamera()
	{
		switch( m_Stage.tbl.StageType )
		{
		case eStageType.DefenseDungeon:
			// DefenseDungeon and RealTimeRaid keep the current pose and only ask ctrl for 1.5
			// times the base FOV, with 200 as the second argument. A base of 40 becomes 60.
			m_ActorCamera.ctrl.Fov(GetCamFOV() * 1.5f, 200.0f);
			break;
		case eStageType.RealTimeRaid:
			m_ActorCamera.ctrl.Fov(GetCamFOV() * 1.5f, 200.0f);
			break;
		// Raid and GuildRaid leave the camera entirely unchanged when an area skill starts.
		case eStageType.Raid:
		case eStageType.GuildRaid:
			break;
		default:
			// Other stages first snap to the AreaSkill pose at its base FOV, so the widening
			// request that follows starts from that value.
			m_ActorCamera.ctrl.StopMove();
			m_ActorCamera.root.transform.position = GetCamPos( eBattleCameraStyle.AreaSkill );
			m_ActorCamera.cam.transform.rotation = GetCamRotate( eBattleCameraStyle.AreaSkill );
			m_ActorCamera.ctrl.Fov( GetCamFOV( eBattleCameraStyle.AreaSkill ), 10.0f );       // default fov
			m_ActorCamera.cam.fieldOfView = GetCamFOV( eBattleCameraStyle.AreaSkill );   // cam.fieldOfView

			// The AreaSkill FOV is requested at 1.5 times its base, with the same 200 used by the
			// DefenseDungeon branch.
			m_ActorCamera.ctrl.Fov( GetCamFOV( eBattleCameraStyle.AreaSkill ) * 1.5f, 200.0f );
			break;
		}
	}

	public static void ChangeFromAreaSkillToBattleCamera()
	{
		switch( m_Stage.tbl.StageType )
		{
		case eStageType.DefenseDungeon:
			// Reverses the widening from ChangeToAreaSkillCamera. ctrl is sent back to the base
			// FOV with 30 as the second argument.
			m_ActorCamera.ctrl.Fov( GetCamFOV(), 30.0f);
			break;
		case eStageType.RealTimeRaid:
			m_ActorCamera.ctrl.Fov( GetCamFOV(), 30.0f);
			break;
		// These stages were left unchanged when the area skill started, so there is nothing to
		// restore.
		case eStageType.Raid:
		case eStageType.GuildRaid:
			break;
		default:
			// Restores the pose for the stage type first, then the lines after it override the
			// FOV. For EndlessDungeon, where ChangeToBattleCamera sets fieldOfView 10% wider, this
			// resets it to the base value.
			ChangeToBattleCamera();
			m_ActorCamera.ctrl.StopMove();
			m_ActorCamera.ctrl.Fov( GetCamFOV(), 10.0f );       // default fov
			m_ActorCamera.cam.fieldOfView = GetCamFOV();   // cam.fieldOfView
			break;
		}
	}

	public static Vector3 GetCamPos()
	{
		// The initial Side_Near is overwritten on every path, because the switch has a default.
		eBattleCameraStyle camStyle = eBattleCameraStyle.Side_Near;

		switch( m_Stage.tbl.StageType )
		{
		default:
			camStyle = m_eBCamStyle_Normal;
			break;
		// DefenseDungeon and RealTimeRaid read the same field. GetCamRotate and GetCamFOV map
		// stage types to fields in the same way.
		case eStageType.DefenseDungeon:
			camStyle = m_eBCamStyle_DefenseDungeon;
			break;
		case eStageType.RealTimeRaid:
			camStyle = m_eBCamStyle_DefenseDungeon;
			break;
		case eStageType.GuildWar:
			camStyle = m_eBCamStyle_BattleArena;
			break;
		case eStageType.BattleArena:
			camStyle = m_eBCamStyle_BattleArena;
			break;
		case eStageType.EndlessDungeon:
			camStyle = m_eBCamStyle_EndlessDungeon;
			break;
		case eStageType.TrialTower:
			camStyle = m_eBCamStyle_TrialTower;
			break;
		case eStageType.HallOfHeroes:
			camStyle = m_eBCamStyle_HallOfHeros;
			break;
		case eStageType.GuildRaid:
			camStyle = m_eBCamStyle_GuildRaid;
			break;
		}

		return GetCamPos( camStyle );
	}
	
	public static Vector3 GetCamPos( eBattleCameraStyle camStyle )
	{
		// X is m_fCamStartX - m_fCurExploreDist plus a per-style offset, while Y and Z are fixed.
		// With a start of 20 and a distance of 5, Side_Near gives (20 - 5 - 8.1, 9.31, 24.40) =
		// (6.9, 9.31, 24.40).
		switch( camStyle )
		{
		case eBattleCameraStyle.Side_Near:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 8.1f , 9.31f, 24.40f);
		case eBattleCameraStyle.Side_Far:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 8.1f , 3.67f, 8.50f);
		case eBattleCameraStyle.Quarter_0:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 2.5f , 4.49f, 5.16f);
		case eBattleCameraStyle.Quarter_1:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 0.90f , 3.03f, 2.97f);
		case eBattleCameraStyle.Quarter_2:
			// Quarter_2, Quarter_3 and Quarter_4 share the same position, and GetCamRotate gives
			// them the same rotation as well.
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 8.1f , 14.00f, 23.76f);
		case eBattleCameraStyle.Quarter_3:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 8.1f , 14.00f, 23.76f);
		case eBattleCameraStyle.Quarter_4:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 8.1f , 14.00f, 23.76f);
		case eBattleCameraStyle.Top_0:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 6.4f , 7.00f, 6.70f);
		case eBattleCameraStyle.EndlessDungeon_Battle:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 0.8f , 2.50f, 0.55f);
		case eBattleCameraStyle.EndlessDungeon_Explore:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 2.3f , 1.42f, 0.55f);
		case eBattleCameraStyle.EndlessDungeon_Highlight:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 2.3f , 0.90f, 0.55f);
		case eBattleCameraStyle.EndlessDungeon_Summon:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 1.48f , 2.50f, 0.55f);

		// The arena styles reuse positions from other styles. Battle1 matches Side_Near, Battle2
		// matches Quarter_2, Battle3 and Battle5 match Quarter_1, and Battle4 matches Top_0. Their
		// rotations differ.
		case eBattleCameraStyle.BattleArena_Battle1:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 8.1f , 9.31f, 24.40f);
		case eBattleCameraStyle.BattleArena_Battle2:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 8.1f , 14.00f, 23.76f);
		case eBattleCameraStyle.BattleArena_Battle3:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 0.90f , 3.03f, 2.97f);
		case eBattleCameraStyle.BattleArena_Battle4:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 6.4f , 7.00f, 6.70f);
		case eBattleCameraStyle.BattleArena_Battle5:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 0.90f , 3.03f, 2.97f);

		case eBattleCameraStyle.TrialTower_Start:
			return new Vector3(m_fCamStartX - m_fCurExploreDist + 6f, 3.8f, 0.0f);
		case eBattleCameraStyle.TrialTower_0:
			return new Vector3(m_fCamStartX - m_fCurExploreDist + 1.9f , 3.3f, 0.09f);
		case eBattleCameraStyle.TrialTower_1:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 7.8f , 9.31f, 24.40f);
		case eBattleCameraStyle.TrialTower_2:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 15.4f , 8.41f, 7.53f);

		case eBattleCameraStyle.HallOfHeros_0:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 8.1f , 9.31f, 24.40f);
		case eBattleCameraStyle.HallOfHeros_1:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 13f , 7f, 7.6f);

		case eBattleCameraStyle.DefenseDungeon:
			// This is the only style that ignores the exploration offset. It adds
			// m_vDefenseCameraSet's x and z to a fixed base and keeps y at 11, so a set of (2,
			// any, 3) gives (14, 11, 8).
			return new Vector3(12f + m_vDefenseCameraSet.x, 11f, 5f + m_vDefenseCameraSet.z);

		case eBattleCameraStyle.GuildRaid:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 2.512551f, 0.6f, 5.06f);

		case eBattleCameraStyle.AreaSkill:
			// AreaSkill uses the same position as Top_0, and the rotation table gives it Top_0's
			// angles too.
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 6.4f , 7.00f, 6.70f);
	

		default:
			// Any style without its own entry lands here. EndlessDungeon_End is one of them, which
			// is why ChangeToExploreCamera takes its position from Explore.
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 8.1f , 3.4f, 8.5f);
		}
	}
	/// <summary>
	/// Side_Near is the only style that uses actorPos. It places the camera relative to the actor,
	/// so an actor at (10, 0, 0) gives (9.4, 6, 14.8). Every other style ignores actorPos and
	/// returns a position based on exploration progress.
	/// </summary>
	public static Vector3 GetCamZoomInPos(Vector3 actorPos, eBattleCameraStyle camStyle)
	{
		switch (camStyle)
		{
		case eBattleCameraStyle.Side_Near:
			return new Vector3(actorPos.x - 0.6f, actorPos.y + 6f, actorPos.z + 14.8f);
		case eBattleCameraStyle.Side_Far:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 8.1f, 3.67f, 8.50f);
		case eBattleCameraStyle.Quarter_0:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 2.5f, 4.49f, 5.16f);
		case eBattleCameraStyle.Quarter_1:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 0.9f, 3.03f, 2.97f);
		case eBattleCameraStyle.Quarter_2:
			// The Quarter zoom-in positions sit at (7, 11.44), much closer than GetCamPos's (14,
			// 23.76) for the same styles.
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 8.1f, 7f, 11.44f);
		case eBattleCameraStyle.Quarter_3:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 8.1f, 7f, 11.44f);
		case eBattleCameraStyle.Quarter_4:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 8.1f, 7f, 11.44f);
		case eBattleCameraStyle.Top_0:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 6.4f, 7.00f, 6.70f);
		case eBattleCameraStyle.EndlessDungeon_Battle:
			// For EndlessDungeon_Battle, zooming shifts X by +2 instead of the -0.8 that GetCamPos
			// uses.
			return new Vector3(m_fCamStartX - m_fCurExploreDist + 2f, 2.50f, 0.55f);
		case eBattleCameraStyle.EndlessDungeon_Explore:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 2.3f, 1.42f, 0.55f);
		case eBattleCameraStyle.EndlessDungeon_Highlight:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 2.3f, 0.90f, 0.55f);

		default:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 8.1f, 3.4f, 8.5f);
		}
	}
	/// <summary>
	/// Apart from Side_Near, every entry, including the default, equals the non-actor value in
	/// GetCamZoomInPos.
	/// </summary>
	public static Vector3 GetCamZoomOutPos(eBattleCameraStyle camStyle)
	{
		switch(camStyle)
		{
		case eBattleCameraStyle.Side_Near:
			// Only Side_Near is pulled back, to a height of 13.53 and a depth of 34.21, compared
			// with 9.31 and 24.40 in GetCamPos.
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 8.1f , 13.53f, 34.21f);
		case eBattleCameraStyle.Side_Far:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 8.1f , 3.67f, 8.50f);
		case eBattleCameraStyle.Quarter_0:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 2.5f , 4.49f, 5.16f);
		case eBattleCameraStyle.Quarter_1:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 0.90f , 3.03f, 2.97f);
		case eBattleCameraStyle.Quarter_2:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 8.1f , 7.00f, 11.44f);
		case eBattleCameraStyle.Quarter_3:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 8.1f , 7.00f, 11.44f);
		case eBattleCameraStyle.Quarter_4:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 8.1f , 7.00f, 11.44f);
		case eBattleCameraStyle.Top_0:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 6.4f , 7.00f, 6.70f);
		case eBattleCameraStyle.EndlessDungeon_Battle:
			return new Vector3(m_fCamStartX - m_fCurExploreDist + 2f , 2.50f, 0.55f);
		case eBattleCameraStyle.EndlessDungeon_Explore:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 2.3f , 1.42f, 0.55f);
		case eBattleCameraStyle.EndlessDungeon_Highlight:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 2.3f , 0.90f, 0.55f);

		default:
			return new Vector3(m_fCamStartX - m_fCurExploreDist - 8.1f , 3.4f, 8.5f);
		}
	}

	public static Quaternion GetCamRotate()
	{
		eBattleCameraStyle camStyle = eBattleCameraStyle.Side_Near;

		// Uses the same stage-type-to-field mapping as GetCamPos, even though the cases are listed
		// in a different order.
		switch( m_Stage.tbl.StageType )
		{
		default:
			camStyle = m_eBCamStyle_Normal;
			break;
		case eStageType.GuildWar:
			camStyle = m_eBCamStyle_BattleArena;
			break;
		case eStageType.BattleArena:
			camStyle = m_eBCamStyle_BattleArena;
			break;
		case eStageType.EndlessDungeon:
			camStyle = m_eBCamStyle_EndlessDungeon;
			break;
		case eStageType.TrialTower:
			camStyle = m_eBCamStyle_TrialTower;
			break;
		case eStageType.HallOfHeroes:
			camStyle = m_eBCamStyle_HallOfHeros;
			break;
		case eStageType.GuildRaid:
			camStyle = m_eBCamStyle_GuildRaid;
			break;
		case eStageType.DefenseDungeon:
			camStyle = m_eBCamStyle_DefenseDungeon;
			break;
		case eStageType.RealTimeRaid:
			camStyle = m_eBCamStyle_DefenseDungeon;
			break;
		}

		return GetCamRotate( camStyle );
	}

	public static Quaternion GetCamRotate( eBattleCameraStyle camStyle )
	{
		// Quaternion.Euler takes angles in degrees, with x as pitch, y as yaw and z as roll.
		// Values above 180 are negative tilts, so 334.4999 acts as about -25.5 and 358.1 as about
		// -1.9.
		switch( camStyle )
		{
		case eBattleCameraStyle.Side_Near:
			return Quaternion.Euler( new Vector3(20.0f, 180.0f, -1.0f) );
		case eBattleCameraStyle.Side_Far:
			return Quaternion.Euler( new Vector3(20.0f, 180.0f, -1.0f) );
		case eBattleCameraStyle.Quarter_0:
			return Quaternion.Euler( new Vector3(32.12f, 223.16f, 0.79f) );
		case eBattleCameraStyle.Quarter_1:
			return Quaternion.Euler( new Vector3(21.5f, 242.36f, 0.79f) );
		case eBattleCameraStyle.Quarter_2:
			return Quaternion.Euler( new Vector3(30f, 180f, 0f) );
		case eBattleCameraStyle.Quarter_3:
			return Quaternion.Euler( new Vector3(30f, 180f, 0f) );
		case eBattleCameraStyle.Quarter_4:
			return Quaternion.Euler( new Vector3(30f, 180f, 0f) );
		case eBattleCameraStyle.Top_0:
			return Quaternion.Euler( new Vector3(45.24f, 193f, 0.79f) );
		case eBattleCameraStyle.EndlessDungeon_Battle:
			// The three EndlessDungeon views share a yaw of 263 and differ only in pitch: 20 for
			// Battle, 8 for Explore and 0 for Highlight.
			return Quaternion.Euler( new Vector3(20f , 263f, 0f) );
		case eBattleCameraStyle.EndlessDungeon_Explore:
			return Quaternion.Euler( new Vector3(8f , 263f, 0f) );
		case eBattleCameraStyle.EndlessDungeon_Highlight:
			return Quaternion.Euler( new Vector3(0f , 263f, 0f) );
		case eBattleCameraStyle.EndlessDungeon_End:
			return Quaternion.Euler( new Vector3(358.1f , 263f, 2f) );

		case eBattleCameraStyle.BattleArena_Battle1:
			return Quaternion.Euler( new Vector3(19.86f, 180f, 0.54f) );
		case eBattleCameraStyle.BattleArena_Battle2:
			return Quaternion.Euler( new Vector3(30f, 180f, 0f) );
		case eBattleCameraStyle.BattleArena_Battle3:
			return Quaternion.Euler( new Vector3(18.5f, 250f, 0.8f) );
		case eBattleCameraStyle.BattleArena_Battle4:
			return Quaternion.Euler( new Vector3(46f, 197f, 0.79f) );
		case eBattleCameraStyle.BattleArena_Battle5:
			return Quaternion.Euler( new Vector3(15f, 252f, 0.79f) );

		case eBattleCameraStyle.TrialTower_Start:
			return Quaternion.Euler( new Vector3(18f , 270f, 359.2f) );
		case eBattleCameraStyle.TrialTower_0:
			return Quaternion.Euler( new Vector3(17f , 270f, 359.5f) );
		case eBattleCameraStyle.TrialTower_1:
			return Quaternion.Euler( new Vector3(20f , 179.5f, 359.5f) );
		case eBattleCameraStyle.TrialTower_2:
			return Quaternion.Euler( new Vector3(37f , 134f, 0f) );

		case eBattleCameraStyle.HallOfHeros_0:
			return Quaternion.Euler( new Vector3(18f , 179.3f, 0f) );
		case eBattleCameraStyle.HallOfHeros_1:
			return Quaternion.Euler( new Vector3(35.44f , 148.2f, 0.94f) );

		case eBattleCameraStyle.DefenseDungeon:
			return Quaternion.Euler(new Vector3(43f, 245f, 0f));

		case eBattleCameraStyle.GuildRaid:
			// GuildRaid is the only style pitched about 25.5 degrees upward.
			return Quaternion.Euler( new Vector3(334.4999f , 226.5f, 0f) );

		case eBattleCameraStyle.AreaSkill:
			return Quaternion.Euler(new Vector3(45.24f, 193f, 0.79f));

		default:
			// The default equals Side_Near's rotation, matching the Side_Near initial value in the
			// parameterless getters.
			return Quaternion.Euler( new Vector3(20.0f, 180.0f, -1.0f) );
		}
	}

	public static float GetCamFOV()
	{
		eBattleCameraStyle camStyle = eBattleCameraStyle.Side_Near;

		// Picks the style field with the same mapping as GetCamPos and GetCamRotate, so the
		// position, rotation and FOV always refer to one style.
		switch( m_Stage.tbl.StageType )
		{
		default:
			camStyle = m_eBCamStyle_Normal;
			break;
		case eStageType.GuildWar:
			camStyle = m_eBCamStyle_BattleArena;
			break;
		case eStageType.BattleArena:
			camStyle = m_eBCamStyle_BattleArena;
			break;
		case eStageType.EndlessDungeon:
			camStyle = m_eBCamStyle_EndlessDungeon;
			break;
		case eStageType.TrialTower:
			camStyle = m_eBCamStyle_TrialTower;
			break;
		case eStageType.HallOfHeroes:
			camStyle = m_eBCamStyle_HallOfHeros;
			break;
		case eStageType.GuildRaid:
			camStyle = m_eBCamStyle_GuildRaid;
			break;
		case eStageType.DefenseDungeon:
			camStyle = m_eBCamStyle_DefenseDungeon;
			break;
		case eStageType.RealTimeRaid:
			camStyle = m_eBCamStyle_DefenseDungeon;
			break;
		}

		// Passes the style to the overload that takes one, whose value all the base and scaled FOV
		// calls in this file build on.
		return GetCamFOV( camStyle );
	}
}
