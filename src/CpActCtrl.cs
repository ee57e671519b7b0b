/*
 * Drives one unit's model: it chooses and times legacy Animation clips, moves and turns the unit's
 * root object each frame, runs a simple airborne arc, and passes animation events (hits, bullets,
 * effects, sounds, highlight steps) on to the owning CUnit and Stage. Init() runs on Awake to
 * normalise the per-skill arrays, count the attack_NN clips and give clips their speeds and
 * layers. Init(CUnit) must then bind the unit and pick the root, because Update does nothing while
 * m_Unit is null. Each frame Update runs either the tooltip drag-rotate handler or _Update, which
 * fires a due delayed move, advances state from finished clips, refreshes the move direction,
 * moves and lifts the position, writes it back once and rotates. Action switches clip and unit
 * state and records m_CurAniType, which the animation-event handlers later read to pick hit counts
 * and effect speeds.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using System;

public partial class CpActCtrl : MonoBehaviour {
	/// <summary>
	/// Update_Move slows an AttackToTarget move as it nears the target. A Normal move keeps the
	/// speed it started with all the way to the target.
	/// </summary>
	public enum eMoveStyle { Normal, AttackToTarget }

	#region Animation_Name
	/// <summary>
	/// Clip names looked up through m_Animation's indexer. A clip the model lacks comes back as
	/// null, which is why most uses check first. Only attack_00 to attack_04 have constants here,
	/// although Init counts attack_NN clips further.
	/// </summary>
	public const string IDLE = "idle";
	public const string RUN = "run";
	public const string ATTACK_00 = "attack_00";
	public const string ATTACK_01 = "attack_01";
	public const string ATTACK_02 = "attack_02";
	public const string ATTACK_03 = "attack_03";
	public const string ATTACK_04 = "attack_04";
	public const string STRUCK = "struck";
	public const string DIE = "die";
	public const string CASTING = "casting";
	public const string SKILL_00 = "skill_00";
	public const string SKILL_01 = "skill_01";
	public const string SKILL_02 = "skill_02";
	public const string SKILL_03 = "skill_03";
	public const string SKILL_04 = "skill_04";
	public const string SKILL_05 = "skill_05";
	public const string SKILL_06 = "skill_06";

	public const string WIN = "win";
	public const string PROVOKE = "provoke";

	// 날리는 동작들
	public const string FLY_DROP_START		= "fly_drop_start";
	/// <summary>
	/// Flying variants, chosen by Action when m_Unit.m_bFly is set. Init puts the pose and movement
	/// fly clips on layer 0 and the fly skill clips on layer 1.
	/// </summary>
	public const string FLY_DROP			= "fly_drop";
	public const string FLY_DROP_END		= "fly_drop_end";
	public const string STAND_UP		    = "stand_up";
	public const string FLY_IDLE			= "fly_idle";
	public const string FLY_STRUCK			= "fly_struck";
	public const string FLY_MOVE			= "fly_move";
	public const string FLY_UP_START		= "fly_up_start";
	public const string FLY_UP_END			= "fly_up_end";
	public const string FLY_CASTING			= "fly_casting";
	public const string FLY_SKILL_00		= "fly_skill_00";
	public const string FLY_SKILL_01		= "fly_skill_01";
	public const string FLY_SKILL_02		= "fly_skill_02";
	public const string FLY_SKILL_03		= "fly_skill_03";
	public const string FLY_SKILL_04		= "fly_skill_04";
	public const string FLY_SKILL_05		= "fly_skill_05";
	public const string FLY_SKILL_06		= "fly_skill_06";

	public const string PROVOKE_START		= "provoke_start";
	#endregion
	#region Dummy
	/// <summary>
	/// Attach points. Init fills a missing Center with this GameObject, and a missing Head or Fire
	/// with Center, so after Init none of the three is null.
	/// </summary>
	public GameObject Dummy_Fire;
	public GameObject Dummy_Head;
	public GameObject Dummy_Center;
	public GameObject Dummy_Hit;
	#endregion
	#region 유니티 종속성 제거를 위해 필요한 부분
	[HideInInspector]
	public GameObject Effect_Transcendence;
	#endregion

	/// <summary>
	/// Playback-speed multipliers that Init, SetAnimationSpeed and Action copy onto the matching
	/// clips. A value of 2 plays a clip in half its authored length.
	/// </summary>
	public float Speed_Idle = 1.0f;
	public float Speed_Run = 1.0f;
	public float Speed_Attack_Bullet = 8.0f;
	public float Speed_Struck = 1.0f;
	public float Speed_Die = 1.0f;
	public float Speed_Casting = 1.0f;
	public float Speed_Provoke_Start = 1.0f;
	public float Speed_Provoke = 1.0f;

	/// <summary>
	/// Crossfade durations in seconds. Action picks one by the animation type that was playing
	/// before the switch, for example CFT_Run_Idle when going from Run to Idle.
	/// </summary>
	public float CFT_Idle_Run = 0.2f;
	public float CFT_Run_Idle = 0.15f;
	public float CFT_Idle_Attack = 0.15f;
	public float CFT_Attack_Idle = 1.0f;

	/// <summary>
	/// Facing in degrees for lobby, worldmap and tooltip units. Init turns the forward vector
	/// (0,0,1) about Y by this angle to build m_LobbyDir.
	/// </summary>
	public float RotateInUI;
	/// <summary>
	/// Hit counts per normal attack motion, indexed by m_nCurAttackIdx in ActEvent_Hit. Unlike the
	/// skill arrays below, Init does not resize this array.
	/// </summary>
	public int[] aAttack_Cnt = new int[1];
	/// <summary>
	/// Each of these arrays has one slot per skill, Skill_0 to Skill_6. Init replaces an array of
	/// any other length and turns zero entries into defaults, so every index from 0 to 6 is safe
	/// after Init.
	/// </summary>
	public int[] aSkillAtkCnt = new int[7];
	public float[] aSkillSpeed = new float[7];
	public float[] aSkillBulletSpeed = new float[7];
	public float[] aSkillBulletDelayAtAOE = new float[7];
	/// <summary>
	/// Name of the clip started by the last skill Action. Update_Animation treats the skill as
	/// finished when this clip stops playing, and then clears the name.
	/// </summary>
	public string m_CurSkill;
	protected eAniType m_CurAniType;
	/// <summary>
	/// Choice between the two run branches in Action and Update_Animation. It is reset to CNT when
	/// a move reaches its target.
	/// </summary>
	protected eDashType m_DashType = eDashType.CNT;
	public Animation m_Animation;
	protected CUnit m_Unit;

	/// <summary>
	/// MoveToPos flattens every move target to this Y.
	/// </summary>
	public static float GROUND_HEIGHT = 0.0f;

	/// <summary>
	/// Parent GameObject when one exists, otherwise this one. All movement and rotation is applied
	/// here, not to the animated child.
	/// </summary>
	protected GameObject m_Root;

	/// <summary>
	/// True from an immediate MoveToPos until StopMove. Update_Move does nothing while it is false.
	/// </summary>
	bool m_bMove = false;
	public bool m_bMustMoveToPos = false;
	public Vector3 m_MoveTargetPos;
	/// <summary>
	/// Absolute Time.time at which a delayed MoveToPos should start. Zero means no move is waiting.
	/// </summary>
	public float m_fMoveDelayTime;

	Vector3 m_LobbyDir = new Vector3(0.0f,0.0f,0.0f);
	Vector3 m_MoveDir = new Vector3(0.0f,0.0f,0.0f);
	/// <summary>
	/// Speed state for Update_Move. m_fStartMoveSpeed is the reference speed for the slowdown, and
	/// m_fCurMoveSpeed is the speed actually applied.
	/// </summary>
	float m_fStartMoveSpeed = 5.0f;
	float m_fTargetMoveSpeed = 5.0f;
	float m_fCurMoveSpeed = 5.0f;
	float m_fSpeedAdjust = 0;
	/// <summary>
	/// Radius around the target inside which an AttackToTarget move scales its speed down.
	/// </summary>
	float m_fAdjustDist = 0;
	eMoveStyle m_eMoveStyle = eMoveStyle.AttackToTarget;
	public float m_fRotateSpeed = 10.0f;

	[HideInInspector]
	public int m_nCurHitCnt = 0;
	[HideInInspector]
	public int m_nCurAttackIdx = -1;
	[HideInInspector]
	public int m_nAttackMotionCnt = 1;

	/// <summary>
	/// Shared scratch buffer. Init clears it before each clip name it builds.
	/// </summary>
	public static StringBuilder sbClipName = new StringBuilder();

	[HideInInspector]
	float m_fAirborne = 0.0f;
	/// <summary>
	/// Height to land on, captured when an airborne arc starts.
	/// </summary>
	float m_fAirborneGroundY = 0.0f;
	const float AIRBORNE_GRAVITY = 30.0f;
	float m_fRotateValue = 0.0f;
	/// <summary>
	/// Drag state for Update_TooltipUnit: the press position, the yaw being built up, and whether a
	/// drag is active.
	/// </summary>
	Vector3 m_vMousePos;
	Vector3 m_vYRotate;
	bool m_bScroll;
	float m_fDist;
	Vector3 m_Forward;
	public string[] m_aEffectCode;
	public float ScaleInUI = 1.0f;

	/// <summary>
	/// Last type passed to Action. Update_Animation also sets it to Idle when an attack or struck
	/// motion ends.
	/// </summary>
	public eAniType CurAniType
	{
		get { return m_CurAniType; }
	}
	/// <summary>
	/// Reads the root's forward vector when a root is bound, otherwise returns the last cached
	/// value. The result is normalised either way.
	/// </summary>
	public Vector3 Forward
	{
		get
		{
			if (m_Root != null)
			{
				m_Forward = m_Root.transform.forward;
			}
			m_Forward.Normalize();
			return m_Forward;
		}
	}
	/// <summary>
	/// Clip name for the current attack index. It is empty for -1 and for any index above 4, even
	/// if Init counted more attack clips.
	/// </summary>
	public string ATTACK
	{
		get
		{
			switch (m_nCurAttackIdx)
			{
				case 0: return ATTACK_00;
				case 1: return ATTACK_01;
				case 2: return ATTACK_02;
				case 3: return ATTACK_03;
				case 4: return ATTACK_04;
			}
			return string.Empty;
		}
	}

    /// <summary>
    /// Unity calls Awake once before the first frame. Init is virtual, so a subclass override runs
    /// here as well.
    /// </summary>
    void Awake()
    {
		Init();
    }

    public virtual void Init()
	{
		// Inspector arrays may arrive with the wrong size or with unset zeros. For example, a
		// length-5 array becomes seven zeros, and then every zero becomes 1.
		if(aSkillAtkCnt == null || aSkillAtkCnt.Length != 7)
		{
			aSkillAtkCnt = new int[7];
		}
		for (int i = 0; i < 7; i++)
		{
			if (aSkillAtkCnt[i] == 0)
				aSkillAtkCnt[i] = 1;
		}
		if (aSkillSpeed == null || aSkillSpeed.Length != 7)
		{
			aSkillSpeed = new float[7];
		}
		for (int i = 0; i < 7; i++)
		{
			if (aSkillSpeed[i] == 0)
				aSkillSpeed[i] = 1;
		}

		if (aSkillBulletSpeed == null || aSkillBulletSpeed.Length != 7)
		{
			aSkillBulletSpeed = new float[7];
		}
		for (int i = 0; i < 7; i++)
		{
			// A zero bullet speed defaults to 8 rather than 1.
			if (aSkillBulletSpeed[i] == 0)
				aSkillBulletSpeed[i] = 8;
		}

		if (aSkillBulletDelayAtAOE == null || aSkillBulletDelayAtAOE.Length != 7)
		{
			aSkillBulletDelayAtAOE = new float[7];
		}
		for (int i = 0; i < 7; i++)
		{
			if (aSkillBulletDelayAtAOE[i] == 0)
				aSkillBulletDelayAtAOE[i] = 1;
		}

		// A missing component or idle clip is only logged, and the method goes on using
		// m_Animation.
		m_Animation = gameObject.GetComponent<Animation>();
		if (!m_Animation)
		{
			CpDebug.Log("[Animation] Component 를 찾을 수 없습니다.");
		}
		if (m_Animation[IDLE] == null)
		{
			CpDebug.Log("[Idle] 애니메이션 클립이 없습니다.");
		}
		// Starts the idle pose as soon as the model is set up.
		m_Animation.CrossFade(IDLE);

		if (Dummy_Center == null) Dummy_Center = gameObject;
		if (Dummy_Head == null) Dummy_Head = Dummy_Center;
		if (Dummy_Fire == null) Dummy_Fire = Dummy_Center;

		// Counts clips named attack_00, attack_01 and so on, stopping at the first missing number.
		// With attack_00, attack_01 and attack_03 present, the count is 2. Counted clips go on
		// layer 1 so they override the layer-0 idle and run poses.
		m_nAttackMotionCnt = 0;
		for (int i = 0; i < 100; i++)
		{
			sbClipName.Remove(0, sbClipName.Length);
			// The d2 format pads single digits, so 3 gives attack_03.
			string strName = sbClipName.Append("attack_" + i.ToString("d2")).ToString();
			if (m_Animation[strName] == null)
			{
				break;
			}
			m_Animation[strName].layer = 1;
			m_nAttackMotionCnt++;
		}

		// Applies the configured speeds to whichever of these clips exist. Skill clips take the
		// per-skill speeds normalised above.
		if (m_Animation[IDLE] != null)
			m_Animation[IDLE].speed = Speed_Idle;
		if (m_Animation[RUN] != null)
			m_Animation[RUN].speed = Speed_Run;
		if (m_Animation[STRUCK] != null)
			m_Animation[STRUCK].speed = Speed_Struck;
		if (m_Animation[DIE] != null)
			m_Animation[DIE].speed = Speed_Die;
		if (m_Animation[CASTING] != null)
			m_Animation[CASTING].speed = Speed_Casting;
		if (m_Animation[SKILL_00] != null)
			m_Animation[SKILL_00].speed = aSkillSpeed[0];
		if (m_Animation[SKILL_01] != null)
			m_Animation[SKILL_01].speed = aSkillSpeed[1];
		if (m_Animation[SKILL_02] != null)
			m_Animation[SKILL_02].speed = aSkillSpeed[2];
		if (m_Animation[SKILL_03] != null)
			m_Animation[SKILL_03].speed = aSkillSpeed[3];
		if (m_Animation[SKILL_04] != null)
			m_Animation[SKILL_04].speed = aSkillSpeed[4];
		if (m_Animation[SKILL_05] != null)
			m_Animation[SKILL_05].speed = aSkillSpeed[5];
		if (m_Animation[SKILL_06] != null)
			m_Animation[SKILL_06].speed = aSkillSpeed[6];

		// In legacy Animation a playing clip on a higher layer takes weight first. Idle, run, die
		// and the fly poses stay on layer 0, and actions that play over them go on layer 1.
		if (m_Animation[IDLE] != null)
			m_Animation[IDLE].layer = 0;
		if (m_Animation[RUN] != null)
			m_Animation[RUN].layer = 0;
		if (m_Animation[DIE] != null)
			m_Animation[DIE].layer = 0;
		if (m_Animation[CASTING] != null)
			m_Animation[CASTING].layer = 1;
		if (m_Animation[STRUCK] != null)
			m_Animation[STRUCK].layer = 1;
		if (m_Animation[WIN] != null)
			m_Animation[WIN].layer = 1;
		if (m_Animation[PROVOKE] != null)
			m_Animation[PROVOKE].layer = 1;
		if (m_Animation[SKILL_00] != null)
			m_Animation[SKILL_00].layer = 1;
		if (m_Animation[SKILL_01] != null)
			m_Animation[SKILL_01].layer = 1;
		if (m_Animation[SKILL_02] != null)
			m_Animation[SKILL_02].layer = 1;
		if (m_Animation[SKILL_03] != null)
			m_Animation[SKILL_03].layer = 1;
		if (m_Animation[SKILL_04] != null)
			m_Animation[SKILL_04].layer = 1;
		if (m_Animation[SKILL_05] != null)
			m_Animation[SKILL_05].layer = 1;
		if (m_Animation[SKILL_06] != null)
			m_Animation[SKILL_06].layer = 1;

		if (m_Animation[FLY_DROP_START] != null)
			m_Animation[FLY_DROP_START].layer = 0;
		if (m_Animation[FLY_DROP] != null)
			m_Animation[FLY_DROP].layer = 0;
		if (m_Animation[FLY_DROP_END] != null)
			m_Animation[FLY_DROP_END].layer = 0;
		if (m_Animation[STAND_UP] != null)
			m_Animation[STAND_UP].layer = 0;
		if (m_Animation[FLY_IDLE] != null)
			m_Animation[FLY_IDLE].layer = 0;
		if (m_Animation[FLY_STRUCK] != null)
			m_Animation[FLY_STRUCK].layer = 0;
		if (m_Animation[FLY_MOVE] != null)
			m_Animation[FLY_MOVE].layer = 0;
		if (m_Animation[FLY_UP_START] != null)
			m_Animation[FLY_UP_START].layer = 0;
		if (m_Animation[FLY_UP_END] != null)
			m_Animation[FLY_UP_END].layer = 0;
		if (m_Animation[FLY_CASTING] != null)
			m_Animation[FLY_CASTING].layer = 0;
		if (m_Animation[FLY_SKILL_00] != null)
			m_Animation[FLY_SKILL_00].layer = 1;
		if (m_Animation[FLY_SKILL_01] != null)
			m_Animation[FLY_SKILL_01].layer = 1;
		if (m_Animation[FLY_SKILL_02] != null)
			m_Animation[FLY_SKILL_02].layer = 1;
		if (m_Animation[FLY_SKILL_03] != null)
			m_Animation[FLY_SKILL_03].layer = 1;
		if (m_Animation[FLY_SKILL_04] != null)
			m_Animation[FLY_SKILL_04].layer = 1;
		if (m_Animation[FLY_SKILL_05] != null)
			m_Animation[FLY_SKILL_05].layer = 1;
		if (m_Animation[FLY_SKILL_06] != null)
			m_Animation[FLY_SKILL_06].layer = 1;

		// 0.017453292 is pi/180, which turns RotateInUI from degrees into the radians Rotate_Y
		// receives. For example, 90 degrees becomes about 1.5708.
		m_LobbyDir = new Vector3(0.0f, 0.0f, 1.0f);
		Utility.Rotate_Y(ref m_LobbyDir, 0.017453292f * RotateInUI);

		// Keeps clips advancing even when no renderer is visible, so the IsPlaying checks in
		// Update_Animation still see clips end.
		m_Animation.cullingType = AnimationCullingType.AlwaysAnimate;
	}

	/// <summary>
	/// Depth-first search by name. It returns t itself when t matches, checks each child's own name
	/// before searching that child's subtree, and returns null when t is null or nothing matches.
	/// </summary>
	public Transform FindTransform(Transform t, string name)
	{
		if (t == null)
		{
			return null;
		}
		if (t.name == name)
		{
			return t;
		}
		Transform childTrans = null;
		for (int i = 0; i < t.childCount; ++i)
		{
			childTrans = t.GetChild(i);
			if (childTrans.name == name)
			{
				return childTrans;
			}
			childTrans = FindTransform(childTrans, name);
			if (childTrans != null)
			{
				return childTrans;
			}
		}
		return null;
	}


	/// <summary>
	/// Binds the owning unit and sets the starting facing. Must run before _Update or any method
	/// that reads m_Unit.
	/// </summary>
	public void Init(CUnit Unit)
	{
		m_Unit = Unit;

		if(gameObject.transform.parent != null && gameObject.transform.parent.gameObject != null)
		{
			m_Root = gameObject.transform.parent.gameObject;
		}
		else
		{
			m_Root = gameObject;
		}
		// Lobby, Worldmap and ToolTip units face m_LobbyDir, allies face -X and enemies face +X.
		// Any other type keeps its current m_MoveDir.
		switch (m_Unit.UnitType)
		{
			case eUnitType.Lobby:
				m_MoveDir = m_LobbyDir;
				break;
			case eUnitType.Ally:
				m_MoveDir.Set(-1.0f, 0.0f, 0.0f);
				break;
			case eUnitType.Enemy:
				m_MoveDir.Set(1.0f, 0.0f, 0.0f);
				break;
			case eUnitType.Worldmap:
			case eUnitType.ToolTip:
				m_MoveDir.Set(m_LobbyDir.x, m_LobbyDir.y, m_LobbyDir.z);
				break;
			default:
				break;
		}
		// Rotation is left alone while the direction is zero, because LookRotation needs a
		// non-zero vector.
		if (m_MoveDir != Vector3.zero)
		{
			m_Root.transform.rotation = Quaternion.LookRotation(m_MoveDir);
		}
	}

	/// <summary>
	/// Pausing sets every clip's speed to 0. Resuming restores each clip through SetAnimationSpeed,
	/// so a clip that method has no case for comes back at speed 1.
	/// </summary>
	public void Pause(bool bPause)
	{
		if (bPause)
		{
			foreach (AnimationState clip in m_Animation)
			{
				clip.speed = 0.0f;
			}
		}
		else
		{
			foreach (AnimationState clip in m_Animation)
			{
				SetAnimationSpeed(clip.name);
			}
		}
	}

	/// <summary>
	/// Restores one clip's speed by name. Idle and fly idle use Speed_Idle, skills use their
	/// aSkillSpeed slot, and attacks are recalculated from the unit's current attack speed.
	/// </summary>
	public void SetAnimationSpeed(string strAnimationName)
	{
		switch (strAnimationName)
		{
			case IDLE:
				m_Animation[IDLE].speed = Speed_Idle;
				break;
			case FLY_IDLE:
				m_Animation[FLY_IDLE].speed = Speed_Idle;
				break;
			case CASTING:
				m_Animation[CASTING].speed = Speed_Casting;
				break;
			case RUN:
				m_Animation[RUN].speed = Speed_Run;
				break;
			case FLY_SKILL_00:
				m_Animation[FLY_SKILL_00].speed = aSkillSpeed[0];
				break;
			case SKILL_00:
				m_Animation[SKILL_00].speed = aSkillSpeed[0];
				break;
			case FLY_SKILL_01:
				m_Animation[FLY_SKILL_01].speed = aSkillSpeed[1];
				break;
			case SKILL_01:
				m_Animation[SKILL_01].speed = aSkillSpeed[1];
				break;
			case FLY_SKILL_02:
				m_Animation[FLY_SKILL_02].speed = aSkillSpeed[2];
				break;
			case SKILL_02:
				m_Animation[SKILL_02].speed = aSkillSpeed[2];
				break;
			case FLY_SKILL_03:
				m_Animation[FLY_SKILL_03].speed = aSkillSpeed[3];
				break;
			case SKILL_03:
				m_Animation[SKILL_03].speed = aSkillSpeed[3];
				break;
			case FLY_SKILL_04:
				m_Animation[FLY_SKILL_04].speed = aSkillSpeed[4];
				break;
			case SKILL_04:
				m_Animation[SKILL_04].speed = aSkillSpeed[4];
				break;
			case FLY_SKILL_05:
				m_Animation[FLY_SKILL_05].speed = aSkillSpeed[5];
				break;
			case SKILL_05:
				m_Animation[SKILL_05].speed = aSkillSpeed[5];
				break;
			case FLY_SKILL_06:
				m_Animation[FLY_SKILL_06].speed = aSkillSpeed[6];
				break;
			case SKILL_06:
				m_Animation[SKILL_06].speed = aSkillSpeed[6];
				break;
			case ATTACK_00:
			case ATTACK_01:
			case ATTACK_02:
			case ATTACK_03:
			case ATTACK_04:
				{
					// AttackSpeed is read as thousandths of a second per attack, then stretched by
					// 10%. For example, 1000 becomes 1.1 s. A 0.55 s clip then gets speed
					// 1/(1.1/0.55) = 0.5, so one swing lasts 1.1 s.
					float fAttackSpeed = m_Unit.Ability[(int)eAbility.AttackSpeed] * 0.001f;
					////////////////////////////////////////////////////////////
					//- 공격 모션이 가끔 이펙트 보다 빨라지는게 있어 이렇게 수정
					//- 공격 속도에서 10% 정도 더 늦게 적용됨
					fAttackSpeed *= 1.10f;
					////////////////////////////////////////////////////////////

					float fClipLen = m_Animation[strAnimationName].length;
					m_Animation[strAnimationName].speed = 1.0f / (fAttackSpeed / fClipLen);
				}
				break;
			default:
				// Any other clip that exists, for example struck or die, is set to speed 1 here.
				if (m_Animation[strAnimationName] != null)
				{
					m_Animation[strAnimationName].speed = 1.0f;
				}
				break;
		}
	}

	/// <summary>
	/// Recalculates the speed of all five attack clips with the same formula as Action. Call it
	/// after the unit's AttackSpeed ability changes so a clip already set up matches the new rate.
	/// </summary>
	public void UpdateAttackSpeed()
	{
		float fAttackSpeed = m_Unit.Ability[(int)eAbility.AttackSpeed] * 0.001f;
		////////////////////////////////////////////////////////////
		//- 공격 모션이 가끔 이펙트 보다 빨라지는게 있어 이렇게 수정
		//- 공격 속도에서 10% 정도 더 늦게 적용됨
		fAttackSpeed *= 1.10f;
		////////////////////////////////////////////////////////////
		if (m_Animation[ATTACK_00] != null)
		{
			float fClipLen = m_Animation[ATTACK_00].length;
			m_Animation[ATTACK_00].speed = 1.0f / (fAttackSpeed / fClipLen);
		}
		if (m_Animation[ATTACK_01] != null)
		{
			float fClipLen = m_Animation[ATTACK_01].length;
			m_Animation[ATTACK_01].speed = 1.0f / (fAttackSpeed / fClipLen);
		}
		if (m_Animation[ATTACK_02] != null)
		{
			float fClipLen = m_Animation[ATTACK_02].length;
			m_Animation[ATTACK_02].speed = 1.0f / (fAttackSpeed / fClipLen);
		}
		if (m_Animation[ATTACK_03] != null)
		{
			float fClipLen = m_Animation[ATTACK_03].length;
			m_Animation[ATTACK_03].speed = 1.0f / (fAttackSpeed / fClipLen);
		}
		if (m_Animation[ATTACK_04] != null)
		{
			float fClipLen = m_Animation[ATTACK_04].length;
			m_Animation[ATTACK_04].speed = 1.0f / (fAttackSpeed / fClipLen);
		}
	}

	/// <summary>
	/// The order matters. A delayed move that has come due starts this frame, the position is read
	/// once, changed by moving and then by the airborne lift, and written back once before
	/// rotation.
	/// </summary>
	public void _Update()
	{
		if (m_Root == null)
			return;

		Update_MoveReserve();
		Update_Animation();
		Update_MoveDir();

	    Vector3 vCurPos = m_Root.transform.position;
		Update_Move(ref vCurPos);
		Update_Airborne(ref vCurPos);
	    m_Root.transform.position = vCurPos;

		Update_Rotate();
	}

	// 공중에 뜬 유닛: 위로 띄운 속도가 중력으로 줄어 원래 높이에 닿으면 착지한다.
	void Update_Airborne(ref Vector3 vCurPos)
	{
		if (m_Unit == null || !m_Unit.m_bAirborne)
			return;

		vCurPos.y += m_fAirborne * Time.deltaTime;
		m_fAirborne -= AIRBORNE_GRAVITY * Time.deltaTime;

		if (vCurPos.y <= m_fAirborneGroundY && m_fAirborne < 0f)
		{
			vCurPos.y = m_fAirborneGroundY;
			m_fAirborne = 0f;
			m_Unit.m_bAirborne = false;
		}
	}

	/// <summary>
	/// When the delay expires, the stored target is reissued as an immediate move. MoveToPos zeroes
	/// m_fMoveDelayTime, so it fires only once. It always uses speed 5 and AttackToTarget, because
	/// the delayed call keeps only the target.
	/// </summary>
	void Update_MoveReserve()
	{
		if (0 == m_fMoveDelayTime || m_fMoveDelayTime > Time.time)
			return;

		MoveToPos(m_MoveTargetPos, 5, 0, eMoveStyle.AttackToTarget);
	}
	
	/// <summary>
	/// Turns finished clips into new states. With no unit bound, the model only falls back to idle.
	/// With a unit, the check depends on UnitState. Stage.m_bAllUnitPause holds back most of these
	/// transitions while units are paused.
	/// </summary>
	public virtual void Update_Animation()
	{
		if (m_Animation == null)
			return;

		if (m_Unit == null)
		{
			switch (m_CurAniType)
			{
				case eAniType.Attack:
					// Without a unit, an attack counts as finished once its clip stops, and the
					// type goes back to Idle without a crossfade.
					if (Stage.m_bAllUnitPause == false && !m_Animation.IsPlaying(ATTACK))
					{
						m_CurAniType = eAniType.Idle;
					}
					break;
				default:
					if (Stage.m_bAllUnitPause == false &&  !m_Animation.IsPlaying(IDLE))
					{
						Action(eAniType.Idle);
						m_CurAniType = eAniType.Idle;
					}
					break;
			}
		}
		else
		{
			switch (m_Unit.UnitState)
			{
				case eUnitState.Stand:
					break;
				case eUnitState.Run:
					// Both dash types restart the run clip whenever it is not playing, for example
					// after a struck clip interrupts it.
					switch (m_DashType)
					{
						case eDashType.Run:
							{
								if (Stage.m_bAllUnitPause == false && !m_Animation.IsPlaying(RUN))
								{
									Action(eAniType.Run);
								}
							}
							break;
						default:
							{
								if (Stage.m_bAllUnitPause == false && !m_Animation.IsPlaying(RUN))
								{
									Action(eAniType.Run);
								}
							}
							break;
					}
					break;
				case eUnitState.Attack:
					// The attack ends only after its clip stops and at least 0.1 s has passed
					// since m_fActStartTime. The unit then returns to Stand and the unit is told
					// the act is over.
					if (Stage.m_bAllUnitPause == false &&  m_Animation.IsPlaying(ATTACK) == false && m_Unit.m_fActStartTime + 0.1f < Time.time)
					{
						m_Unit.UnitState = eUnitState.Stand;
						m_Unit.ProcActEnd();
					}
					break;
				case eUnitState.Skill:
					// A skill ends when the clip named in m_CurSkill stops. Clearing the name
					// keeps the end from being handled twice.
					if (Stage.m_bAllUnitPause == false && m_CurSkill != string.Empty && false == m_Animation.IsPlaying(m_CurSkill))
					{
						Action(eAniType.Idle);
						m_CurSkill = string.Empty;
						m_Unit.ProcActEnd();
					}
					break;
				case eUnitState.Die:
					break;
				case eUnitState.Casting:
					// When the cast end time passes, the reserved skill is launched. Zeroing the
					// end time keeps it from launching again on later frames.
					if (m_Unit.m_fCastingEndTime != 0 && m_Unit.m_fCastingEndTime < Time.time)
					{
						m_Unit.ProcAct_Skill();
						m_Unit.m_fCastingEndTime = 0;
					}
					break;
				case eUnitState.Struck:
					// Struck recovery ignores the global pause flag and sets the type to Idle
					// without starting the idle clip.
					if (false == m_Animation.IsPlaying(STRUCK))
					{
						m_Unit.UnitState = eUnitState.Stand;
						m_CurAniType = eAniType.Idle;
					}
					break;
			}
		}
	}

	/// <summary>
	/// Resets the default facing every frame by side: -X for allies and +X for enemies, or the Z
	/// axis in RealTimeRaid stages. While a move is active, Update_Move then overwrites it with the
	/// direction to the target.
	/// </summary>
	void Update_MoveDir()
	{
		if (m_Unit == null)
			return;

		switch (m_Unit.UnitType)
		{
			case eUnitType.Lobby:
				m_MoveDir = m_LobbyDir;
				break;
			case eUnitType.Ally:
				if (Stage.m_Stage != null && Stage.m_Stage.tbl != null && Stage.m_Stage.tbl.StageType == eStageType.RealTimeRaid)
				{
					m_MoveDir.Set(0.0f, 0.0f, 1.0f);
				}
				else
				{
					m_MoveDir.Set(-1.0f, 0.0f, 0.0f);
				}
				break;
			case eUnitType.Enemy:
				if (Stage.m_Stage != null && Stage.m_Stage.tbl != null && Stage.m_Stage.tbl.StageType == eStageType.RealTimeRaid)
				{
					m_MoveDir.Set(0.0f, 0.0f, -1.0f);
				}
				else
				{
					m_MoveDir.Set(1.0f, 0.0f, 0.0f);
				}
				break;
		}
	}

	/// <summary>
	/// Steps the position toward m_MoveTargetPos and ends the move once the root stands on the
	/// target.
	/// </summary>
	public void Update_Move(ref Vector3 vCurPos)
	{
		if (m_bMove == false)
			return;

		m_MoveDir = m_MoveTargetPos - vCurPos;
		m_MoveDir.Normalize();

		switch (m_eMoveStyle)
		{
			case eMoveStyle.AttackToTarget:
				{
					float fDist = Vector3.Distance(vCurPos, m_MoveTargetPos);
					if (fDist < m_fAdjustDist)
					{
						// Slowdown inside m_fAdjustDist. With start speed 5 and radius 0.3, a
						// distance of 0.15 gives 2.5, while 0.09 would give 1.5 and is raised to
						// the minimum of 2. The reduced speed stays set until the next MoveToPos.
						m_fCurMoveSpeed = m_fStartMoveSpeed * (fDist / m_fAdjustDist);
						if (m_fCurMoveSpeed < 2)
						{
							m_fCurMoveSpeed = 2;
						}
					}
				}
				break;
			case eMoveStyle.Normal:
				break;
		}
		// With a zero time step the step below would be zero and the target check would snap
		// straight to the target, so the method leaves instead.
		if (Time.deltaTime == 0) return;
		Vector3 mul = m_MoveDir * m_fCurMoveSpeed * Time.deltaTime;
		Vector3 vNextPos = vCurPos + mul;

		float dist = Vector3.Distance(vCurPos, m_MoveTargetPos);
		float nextDist = Vector3.Distance(vNextPos, m_MoveTargetPos);
		float amount = Vector3.Distance(vCurPos, vNextPos);
		// The step is taken only if it brings the unit closer and is shorter than the remaining
		// distance. Otherwise the unit is placed exactly on the target, so it never overshoots.
		if (dist > nextDist && amount < dist)
		{
			vCurPos = vNextPos;
		}
		else
		{
			vCurPos = m_MoveTargetPos;
		}

		// This compares with the root's position, which _Update writes back only after this method
		// returns. A move that snaps onto the target is therefore finished on the following frame.
		// Vector3 equality here is Unity's approximate comparison.
		if (m_MoveTargetPos == m_Root.transform.position)
		{
			// Arrival returns the unit to Stand and idle, except when it is dead or being struck,
			// so those clips keep playing.
			if (m_Unit.UnitState != eUnitState.Die && m_Unit.UnitState != eUnitState.Struck)
			{
				m_Unit.UnitState = eUnitState.Stand;
				Action(eAniType.Idle);
			}
			m_bMustMoveToPos = false;
			m_DashType = eDashType.CNT;
			m_Unit.m_bKnockBack = false;
			StopMove();
		}
	}

	/// <summary>
	/// Pushes a running, living unit away from other battle-ready units within 0.5. The offsets
	/// away from each close unit are summed, normalised, and applied at 1 unit per second.
	/// </summary>
	public void Update_UnitCollision(ref Vector3 vCurPos)
	{
		if (m_Unit == null || m_Unit.m_nCurHealth <= 0)
			return;

		if (m_Unit.UnitState != eUnitState.Run)
			return;

		Vector3 vDir = new Vector3();
		{
			int nCnt = UnitMgr.GetUnitCnt();
			for (int i = 0; i < nCnt; ++i)
			{
				CUnit unit = UnitMgr.GetUnitAt(i);
				if (unit == null)
					continue;
				if (unit == m_Unit)
					continue;
				if (unit.bValid == false)
					continue;
				if (unit.CanBattle() == false)
					continue;

				float dist = Vector3.Distance(vCurPos, unit.Position);
				if (dist < 0.5f) // 0.5m 이하의 거리에 있으면
				{
					Vector3 dir = vCurPos - unit.Position;
					vDir += dir;
				}
			}

		}

		vDir.Normalize();
		// Normalising a near-zero sum gives zero, for example when two neighbours cancel out. In
		// that case there is no push.
		if (vDir == Vector3.zero)
			return;
		// A push straight against the move direction is turned 90 degrees about Y so the unit
		// steps sideways instead of stalling.
		if (m_MoveDir == vDir * -1.0f)
		{
			Utility.Rotate_Y(ref vDir, Mathf.PI / 2);
			vDir.Normalize();
		}

		Vector3 add = vDir * 1 * Time.deltaTime;
		vCurPos += add;
	}

	/// <summary>
	/// Turns the root toward a target or along the move direction. Lobby and tooltip units are
	/// never turned here, and a rotate speed of 0 turns this off.
	/// </summary>
	void Update_Rotate()
	{
		if (m_Unit == null)
			return;

		switch (m_Unit.UnitType)
		{
			case eUnitType.Lobby:
			case eUnitType.ToolTip:
				break;
			default:
				if (m_fRotateSpeed == 0) return;
				switch (m_Unit.UnitState)
				{
					case eUnitState.Stand:
					case eUnitState.Run:
					case eUnitState.Attack:
						{
							Quaternion dir;
							// A valid act target takes priority over the move direction.
							if (m_Unit.m_ActTarget != null &&
								m_Unit.m_ActTarget.bValid)
							{
								// Target 이 지정 되어있으면 그쪽을 보게 한다
								Vector3 vDir = m_Unit.m_ActTarget.gameObject.transform.position - m_Unit.gameObject.transform.position;
								vDir.Normalize();
								if (vDir != Vector3.zero)
								{
									dir = Quaternion.LookRotation(vDir);
									// Slerp moves a fraction speed*dt of the remaining angle each
									// frame. At speed 10 and 60 fps that is about 0.17 per frame,
									// an easing approach. The next line zeroes pitch and keeps yaw
									// and roll.
									m_Root.transform.rotation = Quaternion.Slerp(m_Root.transform.rotation, dir, m_fRotateSpeed * Time.deltaTime);
									m_Root.transform.eulerAngles = new Vector3(0.0f, m_Root.transform.eulerAngles.y, m_Root.transform.eulerAngles.z);
								}
							}
							else if (m_MoveDir != Vector3.zero)
							{
								// 이동하고 있으면 이동 방향을 본다
								Vector3 vDir = m_MoveDir;
								// During knockback the unit looks against its move direction, so
								// it slides backwards while still facing where it came from.
								if (m_Unit != null && m_Unit.m_bKnockBack)
								{
									vDir *= -1.0f;
								}

								dir = Quaternion.LookRotation(vDir);
								m_Root.transform.rotation = Quaternion.Slerp(m_Root.transform.rotation, dir, m_fRotateSpeed * Time.deltaTime);
								m_Root.transform.eulerAngles = new Vector3(0.0f, m_Root.transform.eulerAngles.y, m_Root.transform.eulerAngles.z);
							}
						}
						break;
					case eUnitState.Skill:
						// A skill with exactly one reserved target faces that target first, then
						// the act target, then the move direction.
						if (m_Unit.m_ActReserve.aTarget.Count == 1 &&
							m_Unit.m_ActReserve.aTarget[0] != null &&
							m_Unit.m_ActReserve.aTarget[0].bValid)
						{
							Vector3 vDir = m_Unit.m_ActReserve.aTarget[0].gameObject.transform.position - m_Unit.gameObject.transform.position;
							vDir.Normalize();
							if (vDir != Vector3.zero)
							{
								Quaternion dir = Quaternion.LookRotation(vDir);
								m_Root.transform.rotation = Quaternion.Slerp(m_Root.transform.rotation, dir, m_fRotateSpeed * Time.deltaTime);
								m_Root.transform.eulerAngles = new Vector3(0.0f, m_Root.transform.eulerAngles.y, m_Root.transform.eulerAngles.z);
							}
						}
						else if (m_Unit.m_ActTarget != null &&
							m_Unit.m_ActTarget.bValid)
						{
							// Target 이 지정 되어있으면 그쪽을 보게 한다
							Vector3 vDir = m_Unit.m_ActTarget.gameObject.transform.position - m_Unit.gameObject.transform.position;
							vDir.Normalize();
							if (vDir != Vector3.zero)
							{
								Quaternion dir = Quaternion.LookRotation(vDir);
								m_Root.transform.rotation = Quaternion.Slerp(m_Root.transform.rotation, dir, m_fRotateSpeed * Time.deltaTime);
								m_Root.transform.eulerAngles = new Vector3(0.0f, m_Root.transform.eulerAngles.y, m_Root.transform.eulerAngles.z);
							}
						}
						else if (m_MoveDir != Vector3.zero)
						{
							// 이동하고 있으면 이동 방향을 본다
							Vector3 vDir = m_MoveDir;
							if (m_Unit != null && m_Unit.m_bKnockBack)
							{
								vDir *= -1.0f;
							}

							Quaternion dir = Quaternion.LookRotation(vDir);
							m_Root.transform.rotation = Quaternion.Slerp(m_Root.transform.rotation, dir, m_fRotateSpeed * Time.deltaTime);
							m_Root.transform.eulerAngles = new Vector3(0.0f, m_Root.transform.eulerAngles.y, m_Root.transform.eulerAngles.z);
						}
						break;
					default:
						break;
				}
				break;
		}
	}

	/// <summary>
	/// Stores a normalised direction without turning the root. For Lobby, Ally and Enemy units,
	/// Update_MoveDir replaces it on the next frame.
	/// </summary>
	public void Set_MoveDir(Vector3 vDir)
	{
		vDir.Normalize();
		m_MoveDir = vDir;
	}

	/// <summary>
	/// With a delay, only the flattened target and its due time are stored, and Update_MoveReserve
	/// starts the move later. Without a delay, the unit enters Run at once, and Update_Animation
	/// starts the run clip on the next frame.
	/// </summary>
	public void MoveToPos(
		Vector3 pos, float fMoveSpeed = 5.0f,
		float fDelay = 0.0f, eMoveStyle moveStyle = eMoveStyle.AttackToTarget,	// 공격, 스킬에 자동적으로 돌진 Move
		bool bMustMoveToPos = false)												// 이 값이 true이면 Idle일 때도 강제로 움직이게 된다.
	{
		if (fDelay != 0.0f)
		{
			m_MoveTargetPos = new Vector3(pos.x, GROUND_HEIGHT, pos.z);
			m_fMoveDelayTime = fDelay + Time.time;
			return;
		}

		m_MoveTargetPos = new Vector3(pos.x, GROUND_HEIGHT, pos.z);
		m_bMove = true;
		m_bMustMoveToPos = bMustMoveToPos;

		m_Unit.UnitState = eUnitState.Run;
		m_fMoveDelayTime = 0;
		m_eMoveStyle = moveStyle;
		switch (m_eMoveStyle)
		{
			// Attack rushes slow down within 0.3 of the target, scaling from fMoveSpeed.
			case eMoveStyle.AttackToTarget:
				m_fTargetMoveSpeed = 0.2f;
				m_fSpeedAdjust = fMoveSpeed;
				m_fCurMoveSpeed = m_fSpeedAdjust;
				m_fStartMoveSpeed = m_fCurMoveSpeed;
				m_fAdjustDist = 0.3f;
				break;
			case eMoveStyle.Normal:
			default:
				m_fSpeedAdjust = fMoveSpeed;
				m_fTargetMoveSpeed = m_fSpeedAdjust;
				m_fCurMoveSpeed = m_fTargetMoveSpeed;
				m_fStartMoveSpeed = m_fCurMoveSpeed;
				// For Normal moves the radius scales with speed, for example 6.5/13 = 0.5.
				m_fAdjustDist = m_fStartMoveSpeed / 13.0f;
				break;
		}
	}

	/// <summary>
	/// Unlike Set_MoveDir, this snaps the root to the new facing immediately.
	/// </summary>
	public void SetRotateToDir(Vector3 vDir)
	{
		vDir.Normalize();
		m_MoveDir = vDir;
		m_Root.transform.rotation = Quaternion.LookRotation(m_MoveDir);
	}

	/// <summary>
	/// Ends movement and hides the dash and run effects if they are showing. It does not change
	/// UnitState or the clip, which is why Update_Move sets Stand and idle before calling it.
	/// </summary>
	public void StopMove()
	{
		m_bMove = false;
		m_bMustMoveToPos = false;
		m_Unit.m_bKnockBack = false;
		if (m_Unit.m_DashEffect != null &&
			m_Unit.m_DashEffect.activeSelf)
		{
			m_Unit.m_DashEffect.SetActive(false);
		}
		if (m_Unit.m_RunEffect != null &&
			m_Unit.m_RunEffect.activeSelf)
		{
			m_Unit.m_RunEffect.SetActive(false);
		}
	}

	/// <summary>
	/// Central switch for animation and state. The crossfade is chosen from the previous
	/// CurAniType, because m_CurAniType is updated only at the end. The early returns for a dead
	/// Idle and a blocked Struck leave it unchanged.
	/// </summary>
	public virtual void Action(eAniType eType, bool bIgnoreCheck = false)
	{
		switch (eType)
		{
			case eAniType.Idle:
				// Clearing the attack index means the next Attack starts again from attack_00.
				m_nCurAttackIdx = -1;
				if (m_Unit.UnitState == eUnitState.Die)
					return;

				m_Unit.UnitState = eUnitState.Stand;

				if (m_Unit.m_bFly)
				{
					m_Animation[FLY_IDLE].speed = Speed_Idle;
					switch (CurAniType)
					{
						case eAniType.Run:
							m_Animation.CrossFade(FLY_IDLE, CFT_Run_Idle); break;
						case eAniType.Attack:
							m_Animation.CrossFade(FLY_IDLE, CFT_Attack_Idle); break;
						default:
							m_Animation.CrossFade(FLY_IDLE, 0.14f); break;
					}
				}
				else
				{
					m_Animation[IDLE].speed = Speed_Idle;
					switch (CurAniType)
					{
						case eAniType.Run:
							m_Animation.CrossFade(IDLE, CFT_Run_Idle); break;
						case eAniType.Attack:
							m_Animation.CrossFade(IDLE, CFT_Attack_Idle); break;
						default:
							m_Animation.CrossFade(IDLE, 0.14f); break;
					}
				}
				break;
			case eAniType.Casting:
				m_Animation[CASTING].speed = Speed_Casting;
				m_Animation.Play(CASTING);
				break;
			case eAniType.Run:
				{
					m_nCurAttackIdx = -1;
					m_Unit.UnitState = eUnitState.Run;
					// A Run dash coming from anything but Idle cuts straight to run. Otherwise run
					// fades in over 0.1 s and stops every other clip.
					switch (m_DashType)
					{
						case eDashType.Run:
							m_Animation[RUN].speed = Speed_Run;
							switch (CurAniType)
							{
								case eAniType.Idle:
									m_Animation.CrossFade(RUN, CFT_Idle_Run); break;
								default:
									m_Animation.Play(RUN); break;
							}
							break;
						default:
							m_Animation[RUN].speed = Speed_Run;
							switch (CurAniType)
							{
								case eAniType.Idle:
									m_Animation.CrossFade(RUN, CFT_Idle_Run); break;
								default:
									m_Animation.CrossFade(RUN, 0.1f, PlayMode.StopAll); break;
							}
							break;
					}
				}
				break;
			case eAniType.Attack:
				{
					// Cycles through the counted motions. With 3 clips the index goes -1, 0, 1, 2,
					// 0. If no attack clips were counted, the index is held at 0.
					m_nCurAttackIdx++;
					if (m_nCurAttackIdx < 0 || m_nCurAttackIdx >= m_nAttackMotionCnt)
					{
						m_nCurAttackIdx = 0;
					}

					m_Unit.UnitState = eUnitState.Attack;

					// 공격 속도를 맞추어 주자
					float fAttackSpeed = m_Unit.Ability[(int)eAbility.AttackSpeed] * 0.001f;
					////////////////////////////////////////////////////////////
					//- 공격 모션이 가끔 이펙트 보다 빨라지는게 있어 이렇게 수정
					//- 공격 속도에서 10% 정도 더 늦게 적용됨
					fAttackSpeed *= 1.10f;
					////////////////////////////////////////////////////////////
					float fClipLen = m_Animation[ATTACK].length;
					m_Animation[ATTACK].speed = 1.0f / (fAttackSpeed / fClipLen);

					// When the attack clip is already playing, CrossFadeQueued with PlayNow fades
					// into a separate copy of its state so the swing can restart over itself. The
					// speed is therefore set on that returned state as well.
					if (CurAniType == eAniType.Attack)
					{
						if (m_Animation.IsPlaying(ATTACK))
						{
							AnimationState animState = m_Animation.CrossFadeQueued(ATTACK, 0.2f, QueueMode.PlayNow);
							animState.speed = 1.0f / (fAttackSpeed / fClipLen);
						}
						else
						{
							m_Animation.CrossFade(ATTACK, CFT_Idle_Attack);
						}
					}
					else
					{
						m_Animation.CrossFade(ATTACK, CFT_Idle_Attack);
					}
					// A new swing starts its hit count from zero, which ActEvent_Hit uses to fire
					// the highlight step only once.
					m_nCurHitCnt = 0;
				}
				break;
			case eAniType.Skill_0:
				// A flying unit uses the fly skill clip when it exists, otherwise the ground one.
				// If neither exists, nothing plays and m_CurSkill keeps its old value, but the
				// type still becomes this skill.
				if (m_Unit.m_bFly && m_Animation[FLY_SKILL_00] != null)
				{
					m_Animation[FLY_SKILL_00].speed = aSkillSpeed[0];
					m_CurSkill = FLY_SKILL_00;
					m_Animation.CrossFade(FLY_SKILL_00, 0.1f);
					m_nCurHitCnt = 0;
				}
				else if (m_Animation[SKILL_00] != null)
				{
					m_Animation[SKILL_00].speed = aSkillSpeed[0];
					m_CurSkill = SKILL_00;
					m_Animation.CrossFade(SKILL_00, 0.1f);
					m_nCurHitCnt = 0;
				}
				break;
			case eAniType.Skill_1:
				if (m_Unit.m_bFly && m_Animation[FLY_SKILL_01] != null)
				{
					m_Animation[FLY_SKILL_01].speed = aSkillSpeed[1];
					m_CurSkill = FLY_SKILL_01;
					m_Animation.CrossFade(FLY_SKILL_01, 0.1f);
					m_nCurHitCnt = 0;
				}
				else if (m_Animation[SKILL_01] != null)
				{
					m_Animation[SKILL_01].speed = aSkillSpeed[1];
					m_CurSkill = SKILL_01;
					m_Animation.CrossFade(SKILL_01, 0.1f);
					m_nCurHitCnt = 0;
				}
				break;
			case eAniType.Skill_2:
				if (m_Unit.m_bFly && m_Animation[FLY_SKILL_02] != null)
				{
					m_Animation[FLY_SKILL_02].speed = aSkillSpeed[2];
					m_CurSkill = FLY_SKILL_02;
					m_Animation.CrossFade(FLY_SKILL_02, 0.1f);
					m_nCurHitCnt = 0;
				}
				else if (m_Animation[SKILL_02] != null)
				{
					m_Animation[SKILL_02].speed = aSkillSpeed[2];
					m_CurSkill = SKILL_02;
					m_Animation.CrossFade(SKILL_02, 0.1f);
					m_nCurHitCnt = 0;
				}
				break;
			case eAniType.Skill_3:
				if (m_Unit.m_bFly && m_Animation[FLY_SKILL_03] != null)
				{
					m_Animation[FLY_SKILL_03].speed = aSkillSpeed[3];
					m_CurSkill = FLY_SKILL_03;
					m_Animation.CrossFade(FLY_SKILL_03, 0.1f);
					m_nCurHitCnt = 0;
				}
				else if (m_Animation[SKILL_03] != null)
				{
					m_Animation[SKILL_03].speed = aSkillSpeed[3];
					m_CurSkill = SKILL_03;
					m_Animation.CrossFade(SKILL_03, 0.1f);
					m_nCurHitCnt = 0;
				}
				break;
			case eAniType.Skill_4:
				if (m_Unit.m_bFly && m_Animation[FLY_SKILL_04] != null)
				{
					m_Animation[FLY_SKILL_04].speed = aSkillSpeed[4];
					m_CurSkill = FLY_SKILL_04;
					m_Animation.CrossFade(FLY_SKILL_04, 0.1f);
					m_nCurHitCnt = 0;
				}
				else if (m_Animation[SKILL_04] != null)
				{
					m_Animation[SKILL_04].speed = aSkillSpeed[4];
					m_CurSkill = SKILL_04;
					m_Animation.CrossFade(SKILL_04, 0.1f);
					m_nCurHitCnt = 0;
				}
				break;
			case eAniType.Skill_5:
				if (m_Unit.m_bFly && m_Animation[FLY_SKILL_05] != null)
				{
					m_Animation[FLY_SKILL_05].speed = aSkillSpeed[5];
					m_CurSkill = FLY_SKILL_05;
					m_Animation.CrossFade(FLY_SKILL_05, 0.1f);
					m_nCurHitCnt = 0;
				}
				else if (m_Animation[SKILL_05] != null)
				{
					m_Animation[SKILL_05].speed = aSkillSpeed[5];
					m_CurSkill = SKILL_05;
					m_Animation.CrossFade(SKILL_05, 0.1f);
					m_nCurHitCnt = 0;
				}
				break;
			case eAniType.Skill_6:
				if (m_Unit.m_bFly && m_Animation[FLY_SKILL_06] != null)
				{
					m_Animation[FLY_SKILL_06].speed = aSkillSpeed[6];
					m_CurSkill = FLY_SKILL_06;
					m_Animation.CrossFade(FLY_SKILL_06, 0.1f);
					m_nCurHitCnt = 0;
				}
				else if (m_Animation[SKILL_06] != null)
				{
					m_Animation[SKILL_06].speed = aSkillSpeed[6];
					m_CurSkill = SKILL_06;
					m_Animation.CrossFade(SKILL_06, 0.1f);
					m_nCurHitCnt = 0;
				}
				break;
			case eAniType.Struck:
				////////////////////////////////////////////////
				// 시전, 스킬, 사망, 도발의미의 FlyUp 애니메이션 중일 때 피격모션을 보여주지 않는다.
				if (!bIgnoreCheck)
				{
					// Unless bIgnoreCheck is set, these states also block the struck clip:
					// running, takedown and takeoff as well as casting, skill and death.
					if (
					  m_Unit.UnitState == eUnitState.Casting ||
					  m_Unit.UnitState == eUnitState.Skill ||
					  m_Unit.UnitState == eUnitState.Die ||
					  m_Unit.UnitState == eUnitState.Run ||
					  m_Unit.UnitState == eUnitState.Takedown ||
					  m_Unit.UnitState == eUnitState.Takeoff
					  )
					{
						return;
					}
				}

				m_Unit.UnitState = eUnitState.Struck;
				if (m_Unit.m_bFly)
				{
					// Rewinding the clip restarts it when the unit is struck again during the
					// struck motion.
					m_Animation[FLY_STRUCK].time = 0;
					m_Animation.CrossFade(FLY_STRUCK, 0.1f);
				}
				else
				{
					m_Animation[STRUCK].time = 0;
					m_Animation.CrossFade(STRUCK, 0.1f);
				}
				break;
			case eAniType.Die:
				// The die clip fades in only on the first call, with StopAll ending every other
				// clip. Each call starts another fade-out coroutine.
				if (m_Unit.UnitState != eUnitState.Die)
				{
					m_Animation.CrossFade(DIE, 0.2f, PlayMode.StopAll);
				}
				m_Unit.UnitState = eUnitState.Die;
				StartCoroutine(ApplyDieShader());
				break;
			// These only play the clip. They change neither UnitState nor the speed.
			case eAniType.Takedown_Start: m_Animation.CrossFade(FLY_DROP_START, 0.2f); break;
			case eAniType.Takedown: m_Animation.CrossFade(FLY_DROP, 0.2f); break;
			case eAniType.Takedown_End: m_Animation.CrossFade(FLY_DROP_END, 0.2f); break;
			case eAniType.StandUp: m_Animation.CrossFade(STAND_UP, 0.2f); break;
			case eAniType.Takeoff_Start: m_Animation.CrossFade(FLY_UP_START, 0.2f); break;
			case eAniType.Takeoff_End: m_Animation.CrossFade(FLY_UP_END, 0.2f); break;
			case eAniType.Win:
				m_Animation.CrossFade(WIN, 0.2f);
				break;
			case eAniType.Provoke:
				if (m_Animation[PROVOKE] != null)
				{
					m_Animation.CrossFade(PROVOKE, 0.2f);
				}
				break;
			case eAniType.ProvokeStart:
				if (m_Animation[PROVOKE_START] != null)
				{
					m_Animation[PROVOKE_START].speed = Speed_Provoke_Start;
					m_Animation.Play(PROVOKE_START);
				}
				break;
			default:
				m_Animation.CrossFade(IDLE, 0.2f);
				break;
		}
		m_CurAniType = eType;
	}

	/// <summary>
	/// Waits one die clip length in scaled seconds, then fades the corpse out. In HallOfHeroes only
	/// the boss fades, in DefenseDungeon every non-ally fades, and in other stage types every unit
	/// fades. It gives up if the unit was destroyed or left the Die state in the meantime.
	/// </summary>
	public IEnumerator ApplyDieShader()
	{
		yield return new WaitForSeconds(m_Animation[DIE].length);

		if(m_Unit == null || m_Unit.gameObject == null)
			yield break;

		if (m_Unit.UnitState != eUnitState.Die)
			yield break;

		bool bApplyShader = false;

		switch (Stage.m_Stage.tbl.StageType)
		{
		case eStageType.HallOfHeroes:
			if (Stage.Boss == m_Unit)
				bApplyShader = true;
			break;

		case eStageType.DefenseDungeon:
			if (m_Unit.UnitType != eUnitType.Ally)
				bApplyShader = true;
			break;
		default:
			bApplyShader = true;
			break;
		}

		if (bApplyShader)
		{
			m_Unit.ApplyShader(CUnit.m_TransparentShader, 1.0f);
			m_Unit.ProcAlpha(0.3f, 2.5f);
		}
	}

	/// <summary>
	/// True only once the unit is in Die and its die clip has stopped playing.
	/// </summary>
	public bool IsDieEnd()
	{
		if (m_Unit.UnitState != eUnitState.Die)
			return false;

		if (false == m_Animation.IsPlaying(DIE))
			return true;
		return false;
	}

	/// <summary>
	/// True once the win motion has been started and has finished. It is false while that clip
	/// still plays or when no win motion was started.
	/// </summary>
	public bool IsWinEnd()
	{
		if (m_Unit.ActCtrl.CurAniType != eAniType.Win)
			return false;

		if (false == m_Animation.IsPlaying(WIN))
			return true;
		return false;
	}

	public bool HaveProvokeMotion()
	{
		if (m_Animation[PROVOKE] == null)
			return false;
		return true;
	}

	/// <summary>
	/// Same pattern as IsWinEnd, for the provoke motion.
	/// </summary>
	public bool IsProvokeEnd()
	{
		if (m_Unit.ActCtrl.CurAniType != eAniType.Provoke)
			return false;

		if (false == m_Animation.IsPlaying(PROVOKE))
			return true;
		return false;
	}

	/// <summary>
	/// Spawns a dash effect and runs all its particle systems and Animation clips at Speed_Run, so
	/// it keeps pace with the run clip.
	/// </summary>
	public void ProcDashEffect(string strEffect)
	{
		if (m_Unit == null)
			return;

		if (strEffect == string.Empty)
			return;

		var effectCtrl = EffectMgr.CreateEffect(strEffect, m_Unit);
		if (effectCtrl == null)
			return;

		var ParticleList = effectCtrl.gameObject.GetComponentsInChildren<ParticleSystem>();
		for (int i = 0; i < ParticleList.Length; ++i)
		{
			ParticleList[i].playbackSpeed = this.Speed_Run;
		}

		var animationList = effectCtrl.gameObject.GetComponentsInChildren<Animation>();
		for (int i = 0; i < animationList.Length; ++i)
		{
			if (animationList[i] == null)
				continue;

			AnimationClip clip = animationList[i].clip;
			if (null == clip)
				continue;

			AnimationState state = animationList[i][clip.name];
			if (null == state)
				continue;

			state.speed = this.Speed_Run;
		}

		effectCtrl.gameObject.transform.localRotation = new Quaternion(0, 0, 0, 0);
	}

	/// <summary>
	/// Animation event that spawns an effect on the unit. It is skipped while the struck motion
	/// plays and is timed to the current motion.
	/// </summary>
	public void ActEvent_Effect(string strEffect)
	{
		if (m_Unit == null)
			return;

		if (strEffect == string.Empty)
			return;
		if (m_CurAniType == eAniType.Struck) // 이펙트 스킵
			return;

		CpEffectCtrl pCpEffectCtrl = EffectMgr.CreateEffect(strEffect, m_Unit);

		if (pCpEffectCtrl == null)
			return;

		// 파티클들 속도 조정
		float fSpeed = 1;
		switch (m_CurAniType)
		{
			case eAniType.Attack:
				{
					// Uses a 5% stretch where the attack clip uses 10%, so the effect runs
					// slightly faster. With AttackSpeed 1000 and a 0.55 s clip, that gives
					// 1/(1.05/0.55), about 0.524, against the clip's 0.5.
					float fAttackSpeed = m_Unit.Ability[(int)eAbility.AttackSpeed] * 0.001f;
					////////////////////////////////////////////////////////////
					//- 공격 모션이 가끔 이펙트 보다 빨라지는게 있어 이렇게 수정
					//- 공격 속도에서 5% 정도 더 늦게 적용됨
					fAttackSpeed *= 1.05f;
					////////////////////////////////////////////////////////////
					float fClipLen = m_Animation[ATTACK].length;
					fSpeed = 1.0f / (fAttackSpeed / fClipLen);
				}
				break;
			// Skills use their clip speed. Any other type keeps speed 1.
			case eAniType.Skill_0: fSpeed = aSkillSpeed[0]; break;
			case eAniType.Skill_1: fSpeed = aSkillSpeed[1]; break;
			case eAniType.Skill_2: fSpeed = aSkillSpeed[2]; break;
			case eAniType.Skill_3: fSpeed = aSkillSpeed[3]; break;
			case eAniType.Skill_4: fSpeed = aSkillSpeed[4]; break;
			case eAniType.Skill_5: fSpeed = aSkillSpeed[5]; break;
			case eAniType.Skill_6: fSpeed = aSkillSpeed[6]; break;
		}
		var ParticleList = pCpEffectCtrl.gameObject.GetComponentsInChildren<ParticleSystem>();
		for (int i = 0; i < ParticleList.Length; ++i)
		{
			ParticleList[i].playbackSpeed = fSpeed;
		}

		// animation 들 속도 조정
		var animationList = pCpEffectCtrl.gameObject.GetComponentsInChildren<Animation>();
		for (int i = 0; i < animationList.Length; ++i)
		{
			if (animationList[i] == null)
				continue;

			AnimationClip clip = animationList[i].clip;
			if (null == clip)
				continue;

			AnimationState state = animationList[i][clip.name];
			if (null == state)
				continue;

			state.speed = fSpeed;
		}

		// Unit 사이즈 만큼 스케일
		pCpEffectCtrl.gameObject.transform.localScale = m_Unit.gameObject.transform.localScale;

		m_Unit.m_aCpEffect.Add(pCpEffectCtrl);
	}

	/// <summary>
	/// 공격 스피드에 해당하는 전체 파티클의 재생 시간을 조절한다.
	/// </summary>
	public void UpdateParticleSpeed(GameObject go)
	{
		if (go == null)
			return;

		ParticleSystem[] _ParticleList = go.GetComponents<ParticleSystem>();
		for (int i = 0; i < _ParticleList.Length; ++i)
		{
			switch (this.m_CurAniType)
			{					
				case eAniType.Attack:
					// Scales the delay only when the clip and the attack time differ enough. With
					// an attack time of 1.0 and a 1.2 s clip, the factor is 1.2/0.9, about 1.33,
					// and delays are multiplied by 0.75. With a 0.5 s clip it is 0.5/0.6, about
					// 0.83, so delays grow 1.2 times. Clips in between leave delays as they are.
					float fAttackSpeed = m_Unit.Ability[(int)eAbility.AttackSpeed] * 0.001f;
					float fClipLen = 1.0f;
					if (m_Animation[ATTACK].length > fAttackSpeed)
					{
						fAttackSpeed *= 0.9f;
						float animLen = m_Animation[ATTACK].length;
						fClipLen = 1.0f / (fAttackSpeed / animLen);
					}
					else
					{
						if(m_Animation[ATTACK].length < fAttackSpeed * 0.6f)
						{
							fAttackSpeed *= 0.6f;
							float animLen = m_Animation[ATTACK].length;
							fClipLen = 1.0f / (fAttackSpeed / animLen);
						}
						else
						{
							fClipLen = 1.0f;
						}
					}
					_ParticleList[i].startDelay	= _ParticleList[i].startDelay * (1.0f / fClipLen);
					// Simulating zero time without children restarts this one system, so the
					// changed delay takes effect.
					_ParticleList[i].Simulate(0.0f, false);
					break;

				case eAniType.Skill_0:	
					// For skills, the delay is divided by the skill's clip speed. A speed of 2
					// halves it.
					_ParticleList[i].startDelay	= _ParticleList[i].startDelay * (1.0f / this.aSkillSpeed[0]);
					_ParticleList[i].Simulate(0.0f, false);	
					break;

				case eAniType.Skill_1:	
					_ParticleList[i].startDelay	= _ParticleList[i].startDelay * (1.0f / this.aSkillSpeed[1]);
					_ParticleList[i].Simulate(0.0f, false);	
					break;

				case eAniType.Skill_2:	
					_ParticleList[i].startDelay	= _ParticleList[i].startDelay * (1.0f / this.aSkillSpeed[2]);
					_ParticleList[i].Simulate(0.0f, false);	
					break;

				case eAniType.Skill_3:	
					_ParticleList[i].startDelay	= _ParticleList[i].startDelay * (1.0f / this.aSkillSpeed[3]);
					_ParticleList[i].Simulate(0.0f, false);	
					break;

				case eAniType.Skill_4:	
					_ParticleList[i].startDelay	= _ParticleList[i].startDelay * (1.0f / this.aSkillSpeed[4]);
					_ParticleList[i].Simulate(0.0f, false);	
					break;

				case eAniType.Skill_5:	
					_ParticleList[i].startDelay	= _ParticleList[i].startDelay * (1.0f / this.aSkillSpeed[5]);
					_ParticleList[i].Simulate(0.0f, false);	
					break;

				case eAniType.Skill_6:	
					_ParticleList[i].startDelay	= _ParticleList[i].startDelay * (1.0f / this.aSkillSpeed[6]);
					_ParticleList[i].Simulate(0.0f, false);	
					break;
			}
		}
		// Each level handles only its own particle systems and the children are visited here, so
		// every nested particle system has its delay scaled once.
		for (int i = 0; i < go.transform.childCount; ++i)
		{
			UpdateParticleSpeed(go.transform.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// Animation event that places the skill's area effect halfway between the front-left and
	/// back-mid battle positions of the targeted side. Self and ally skills use the caster's own
	/// side, where RaidObject counts as an ally, and enemy skills use the opposite side. Other
	/// combinations leave both points at zero, so the effect spawns at the origin.
	/// </summary>
	public void ActEvent_Aoe()
	{
		if (m_Unit.m_ActReserve.skillTbl == null)
			return;
		if (m_Unit.m_ActReserve.skillTbl.aoeEffect == string.Empty)
			return;

		Vector3 vFrontMid = new Vector3(0.0f, 0.0f, 0.0f);
		Vector3 vBackMid = new Vector3(0.0f, 0.0f, 0.0f);

		switch (m_Unit.m_ActReserve.skillTbl.targeting)
		{
			case eSkillTarget.Oneself:
			case eSkillTarget.Ally:
				switch (m_Unit.UnitType)
				{
					case eUnitType.Ally:
					case eUnitType.RaidObject:
						vFrontMid = Stage.GetBattlePos(eUnitType.Ally, ePartyPos.FrontLeft);
						vBackMid = Stage.GetBattlePos(eUnitType.Ally, ePartyPos.BackMid);
						break;
					case eUnitType.Enemy:
						vFrontMid = Stage.GetBattlePos(eUnitType.Enemy, ePartyPos.FrontLeft);
						vBackMid = Stage.GetBattlePos(eUnitType.Enemy, ePartyPos.BackMid);
						break;
				}
				break;
			case eSkillTarget.Enemy:
				switch (m_Unit.UnitType)
				{
					case eUnitType.Ally:
						vFrontMid = Stage.GetBattlePos(eUnitType.Enemy, ePartyPos.FrontLeft);
						vBackMid = Stage.GetBattlePos(eUnitType.Enemy, ePartyPos.BackMid);
						break;
					case eUnitType.Enemy:
						vFrontMid = Stage.GetBattlePos(eUnitType.Ally, ePartyPos.FrontLeft);
						vBackMid = Stage.GetBattlePos(eUnitType.Ally, ePartyPos.BackMid);
						break;
				}
				break;
		}
		EffectMgr.CreateEffect(m_Unit.m_ActReserve.skillTbl.aoeEffect, Vector3.Lerp(vFrontMid, vBackMid, 0.5f));
	}

	/// <summary>
	/// Animation event for one hit of the current attack or skill. It applies damage through
	/// ProcHit, may move the highlight sequence on, and always advances m_nCurHitCnt.
	/// </summary>
	public void ActEvent_Hit()
	{
		if (m_Unit == null)
			return;

		switch (m_CurAniType)
		{
			case eAniType.Skill_0:
			case eAniType.Skill_1:
			case eAniType.Skill_2:
			case eAniType.Skill_3:
			case eAniType.Skill_4:
			case eAniType.Skill_5:
			case eAniType.Skill_6:
				// Skill events are ignored while a normal attack clip is still playing, for
				// example when a skill's event fires during a blended attack.
				if (m_nCurAttackIdx >= 0 && m_Animation[ATTACK] != null && m_Animation.IsPlaying(ATTACK))
				{
					return;
				}
				break;
		}

		bool bAttackCheck = true;
		// Only normal attacks check range. A target that has moved out of AttackDist takes no hit,
		// but the hit counter and the highlight step still advance.
		if (m_CurAniType == eAniType.Attack &&
			m_Unit.m_ActTarget != null)
		{
			float attackDist = m_Unit.Ability[(int)eAbility.AttackDist];
			float dist = CUnit.Distance(m_Unit.Position, m_Unit.m_ActTarget);
			if (dist > attackDist)
			{
				bAttackCheck = false;			
			}
		}

		int nHitCnt = -1;
		switch (m_CurAniType)
		{
			// For attacks, the hit count comes from the slot of the current motion, so aAttack_Cnt
			// needs an entry for every counted attack clip.
			case eAniType.Attack: nHitCnt = aAttack_Cnt[m_nCurAttackIdx]; break;
			case eAniType.Skill_0: nHitCnt = aSkillAtkCnt[0]; break;
			case eAniType.Skill_1: nHitCnt = aSkillAtkCnt[1]; break;
			case eAniType.Skill_2: nHitCnt = aSkillAtkCnt[2]; break;
			case eAniType.Skill_3: nHitCnt = aSkillAtkCnt[3]; break;
			case eAniType.Skill_4: nHitCnt = aSkillAtkCnt[4]; break;
			case eAniType.Skill_5: nHitCnt = aSkillAtkCnt[5]; break;
			case eAniType.Skill_6: nHitCnt = aSkillAtkCnt[6]; break;
		}
		if (bAttackCheck && nHitCnt != -1)
		{
			m_Unit.ProcHit(nHitCnt, m_nCurHitCnt);
		}

		// Only the first hit event of a motion, while the highlight is at Step_1, moves it to
		// Step_2. Solo needs this unit to be the highlighted one with highlight style CNT,
		// NormalSolo needs only the unit, and any other type accepts any ally.
		if (m_nCurHitCnt == 0 &&
			Stage.m_eHighlight == eHighlight.Step_1)
		{
			switch (Stage.m_eHighlightType)
			{
				case eHighlightType.Solo:
					if (Stage.m_HighlightUnit == m_Unit &&
						CpCameraCtrl.GetHighlightUnitStyle(m_Unit) == eUnitHighlightStyle.CNT)
					{
						Stage.ProcHighlight(eHighlight.Step_2, null, eHighlightType.Solo, 255);
					}
					break;

				case eHighlightType.NormalSolo:
					if (Stage.m_HighlightUnit == m_Unit)
					{
						Stage.ProcHighlight(eHighlight.Step_2, null, eHighlightType.Solo, 255);
					}
					break;

				default:
					if (m_Unit.UnitType == eUnitType.Ally)
					{
						Stage.ProcHighlight(eHighlight.Step_2, null, eHighlightType.Solo, 255);
					}
					break;
			}
		}
		m_nCurHitCnt++;
	}

	/// <summary>
	/// Same as ActEvent_Hit without the range check. It hands the current hit index to
	/// ProcFireBullet so the unit can tell which shot this is.
	/// </summary>
	public void ActEvent_FireBullet()
	{
		if (m_Unit == null)
			return;

		switch (m_CurAniType)
		{
			case eAniType.Skill_0:
			case eAniType.Skill_1:
			case eAniType.Skill_2:
			case eAniType.Skill_3:
			case eAniType.Skill_4:
			case eAniType.Skill_5:
			case eAniType.Skill_6:
				if (m_nCurAttackIdx >= 0 && m_Animation[ATTACK] != null && m_Animation.IsPlaying(ATTACK))
				{
					return;
				}
				break;
		}

		m_Unit.ProcFireBullet(m_nCurHitCnt);

		if (m_nCurHitCnt == 0 &&
			Stage.m_eHighlight == eHighlight.Step_1)
		{
			switch (Stage.m_eHighlightType)
			{
				case eHighlightType.Solo:
					if (Stage.m_HighlightUnit == m_Unit &&
						CpCameraCtrl.GetHighlightUnitStyle(m_Unit) == eUnitHighlightStyle.CNT)
					{
						Stage.ProcHighlight(eHighlight.Step_2, null, eHighlightType.Solo, 255);
					}
					break;

				case eHighlightType.NormalSolo:
					if (Stage.m_HighlightUnit == m_Unit)
					{
						Stage.ProcHighlight(eHighlight.Step_2, null, eHighlightType.Solo, 255);
					}
					break;

				default:
					if (m_Unit.UnitType == eUnitType.Ally)
					{
						Stage.ProcHighlight(eHighlight.Step_2, null, eHighlightType.Solo, 255);
					}
					break;
			}
		}
		m_nCurHitCnt++;
	}

	public void ActEvent_Sound(string strSound)
	{
		// Plays the named sound through the asset-bundle loader. The numeric arguments are passed
		// as they stand.
		SoundMgr.PlayGameEffectSound(strSound, 0, 1.0f, -1, eLoadType.AssetBundle);
	}

	/// <summary>
	/// Changes the game speed only while this unit is the one being highlighted and is performing
	/// Skill_6.
	/// </summary>
	public void ActEvent_Speed(float fSpeed)
	{
		if (Stage.m_eHighlight != eHighlight.CNT &&
			Stage.m_HighlightUnit == m_Unit &&
			CurAniType == eAniType.Skill_6)
		{
			Stage.m_fHighlightSpeed = fSpeed;
			Stage.ApplyGameSpeed();
		}
	}

	/// <summary>
	/// Moves the highlight to Step_2 for this unit's Skill_6, or for Skill_0 or Skill_1 when the
	/// highlighted skill index matches.
	/// </summary>
	public void ActEvent_ProcHighlight_Step_2()
	{
		if (Stage.m_eHighlight != eHighlight.CNT &&
			Stage.m_HighlightUnit == m_Unit)
		{
			if (CurAniType == eAniType.Skill_6)
			{
				Stage.ProcHighlight(eHighlight.Step_2, null, eHighlightType.Solo, 255);
			}
			else if (Stage.m_byHighlightSkillIdx == 0 && CurAniType == eAniType.Skill_0)
			{
				Stage.ProcHighlight(eHighlight.Step_2, null, eHighlightType.Solo, 255);
			}
			else if (Stage.m_byHighlightSkillIdx == 1 && CurAniType == eAniType.Skill_1)
			{
				Stage.ProcHighlight(eHighlight.Step_2, null, eHighlightType.Solo, 255);
			}
		}
	}

	public void ActEvent_StartMotionBlur(float fBlurAmount)
	{
	}

	public void ActEvent_EndMotionBlur()
	{
	}

	public void SetAnimationSpeed(float fSpeed)
	{
	}

	/// <summary>
	/// Unity's per-frame hook. Tooltip units skip movement and automatic rotation and only react to
	/// dragging.
	/// </summary>
	public void Update()
	{
		if (m_Unit == null)
			return;
		if (m_Unit.UnitType == eUnitType.ToolTip)
		{
			Update_TooltipUnit();
		}
		else
		{
			_Update();
		}
	}

	/// <summary>
	/// Rotates a tooltip model by mouse drag and treats a short click as a tap that plays an
	/// attack.
	/// </summary>
	public void Update_TooltipUnit()
	{
		if (Input.GetMouseButton(0))
		{
			if (m_bScroll == false)
			{
				Ray ray = UIMgr.UICamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				// A drag starts only when a ray from the UI camera hits a collider tagged Player
				// whose parent is this root's grandparent.
				if (Physics.Raycast(ray, out hit))
				{
					if (hit.collider.tag == "Player")
					{
						if (hit.collider.transform.parent != m_Root.transform.parent.parent)
						{
							return;
						}
					}
					else
					{
						return;
					}
				}
				else
				{
					return;
				}
				m_bScroll = true;
				m_vYRotate = m_Root.transform.rotation.eulerAngles;
				m_vMousePos = Input.mousePosition;
			}
		}
		if (m_bScroll)
		{
			// The offset from the press point is limited to 70 pixels and added to the yaw every
			// frame while the button is held. Holding 70 pixels to the left therefore turns the
			// model 7 degrees per frame.
			m_fDist = m_vMousePos.x - Input.mousePosition.x;
			if (m_fDist >= 0.0f)
				m_fDist = Mathf.Min(m_fDist, 70.0f);
			else
				m_fDist = Mathf.Max(m_fDist, -70.0f);

			m_vYRotate.y += m_fDist * 0.1f;
			m_Root.transform.eulerAngles = m_vYRotate;
		}
		if (Input.GetMouseButton(0) == false)
		{
			if (m_bScroll)
			{
				m_bScroll = false;
				// A release less than 10 pixels from the press point counts as a tap and plays the
				// next attack motion.
				if (Vector3.Distance(m_vMousePos, Input.mousePosition) < 10.0f)
				{
					m_Unit.UnitState = eUnitState.Attack;
					Action(eAniType.Attack);
				}
			}
		}
	}

	/// <summary>
	/// Launches or boosts the airborne arc. The ground height is captured only when the unit is not
	/// already in the air, so repeated launches land on the first ground height. Speeds add up:
	/// rising at 5 plus a launch of 12 gives 17.
	/// </summary>
	public void ProcAirborne(float fValue = 12.0f)
	{
		if (m_Unit == null)
			return;

		if (!m_Unit.m_bAirborne)
			m_fAirborneGroundY = m_Root.transform.position.y;
		m_Unit.m_bAirborne = true;
		m_fAirborne += fValue;
	}

	/// <summary>
	/// Unlike IsDieEnd, this ignores UnitState and only checks whether the die clip has stopped.
	/// </summary>
	public bool CheckDieMotionEnd()
	{
		if (false == m_Animation.IsPlaying(DIE))
			return true;
		return false;
	}
}
