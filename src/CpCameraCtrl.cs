/*
 * Drives a battle camera rig from LateUpdate. This object's transform carries the position, while
 * the child found as "camera" carries rotation and field of view. On each frame an active
 * highlight state (m_eHighlightMove) takes the frame first, then the boss orbit around a valid
 * m_TargetUnit. Only when neither runs and Stage.m_eHighlightType is CNT do the generic tweens
 * toward the targets set by MoveToPos, Rotate and Fov advance. Callers step a highlight through
 * ProcHighlightMove's Start, Step_1, Step_2 and End phases; each phase snaps the rig to a pose,
 * picks a state and seeds the three m_fHighlight fields. Those fields are shared by every state
 * and the boss orbit, and their meaning changes with the state.
 */
using System;
using UnityEngine;

/// <summary>
/// Position writes go to this object's transform and rotation or FOV writes go to the child camera.
/// So "rig = focus − child forward × distance" places the child's view on the focus point, assuming
/// the child sits at the rig's origin.
/// </summary>
public class CpCameraCtrl : MonoBehaviour
{
    /// <summary>
    /// True while Update_Move is gliding toward m_MoveTargetPos. It is set by MoveToPos or
    /// SetMoveState and cleared on arrival or by StopMove.
    /// </summary>
    private bool        m_bMove;
    private Vector3     m_MoveTargetPos;
    /// <summary>
    /// Absolute Time.time before which Update_Move does nothing. Zero means there is no pending
    /// delay.
    /// </summary>
    private float       m_fMoveDelay;
    /// <summary>
    /// Reset to 0 by MoveToPos and computed on the first moving frame as 0.5% of the remaining
    /// distance, so a 200-unit move gives 1.
    /// </summary>
    private float       m_fThreshold;

    /// <summary>
    /// Enables the Slerp toward m_TargetRotate in Update_Rotate. It is cleared once the rotation
    /// compares equal to the target.
    /// </summary>
    private bool        m_bRotate;
    private Quaternion  m_TargetRotate;

    /// <summary>
    /// Child camera resolved once in Awake. Every rotation and field-of-view write in this class
    /// goes through it.
    /// </summary>
    private Camera      m_Cam;

    /// <summary>
    /// Field of view that Update_Fov walks toward at m_fFovSpeed degrees per second. Setting it
    /// equal to the current FOV stops the walk.
    /// </summary>
    private float       m_fTargetFov;
    /// <summary>
    /// When this unit is valid, Update_BossShowMove orbits it on every frame that no highlight
    /// state claims. The highlight states also use it as their focus point.
    /// </summary>
    public CUnit        m_TargetUnit;

    /// <summary>
    /// Shared scratch values for the highlight states and the boss orbit. Depending on the state,
    /// the rotate value is a yaw or a pitch in degrees, the camera distance is how far the rig sits
    /// behind the focus along the camera's forward, and the height is a vertical offset above the
    /// unit.
    /// </summary>
    public float        m_fHighlightCamDist;
    public float        m_fHighlightRotateDist;
    public float        m_fHighlightHeight;

    /// <summary>
    /// Units per second for Update_Move's straight-line phase. The Team_Step_2 state also reuses it
    /// as its own slide speed and decays it in place.
    /// </summary>
    private float       m_fMoveSpeed   = 5f;
    public float        m_fRotateSpeed = 1f;
    private float       m_fFovSpeed    = 5f;

    /// <summary>
    /// Base rotation remembered by the Lire and Lupus Step_2 states. It keeps the accumulated angle
    /// used for placement while the visible rotation may ease elsewhere.
    /// </summary>
    public Quaternion   m_HighlightRotate;
    /// <summary>
    /// Active scripted highlight state. CNT means none, and any other value makes
    /// Update_HighlightMove consume the frame.
    /// </summary>
    public eHighlightMove   m_eHighlightMove = eHighlightMove.CNT;

    // ---------------------------------------------------------------------------------------
    private void Awake()
    {
        m_bMove = false;
        m_bRotate = false;

        // transform.Find returns null when no child has that name, and the GetComponent call would
        // then throw. The rig therefore needs a direct child named "camera" holding a Camera.
        m_Cam = this.transform.Find("camera").GetComponent<Camera>();
        // Seeding the target with the current value keeps Update_Fov idle until someone calls Fov.
        m_fTargetFov = m_Cam.fieldOfView;
    }

    /// <summary>
    /// Reports true when no glide is in progress, so a caller can avoid interrupting a move.
    /// </summary>
    public bool     CanMove() { return !m_bMove; }
    /// <summary>
    /// Starts or stops the glide without touching its target, delay or speed. Resuming therefore
    /// continues toward the last MoveToPos destination.
    /// </summary>
    public void     SetMoveState(bool bMove) { m_bMove = bMove; }

    // ---------------------------------------------------------------------------------------
    void LateUpdate()
    {
        // The order sets priority. Each updater returns true when it took control of the frame, so
        // the generic tweens below never fight a scripted highlight or the boss orbit.
        if (Update_HighlightMove() == true) return;
        if (Update_BossShowMove() == true) return;

        // While the stage reports any highlight type other than CNT, the generic move, rotate and
        // FOV tweens are paused, even if no highlight state is active here.
        if (Stage.m_eHighlightType != eHighlightType.CNT) return;
    
        // Each tween checks its own flag or target, so calling all three every frame costs little
        // when they are idle.
        Update_Move();
        Update_Rotate();
        Update_Fov();
    }

    // -------------------------------------------------------------------------------------------------------------
    private void Update_Move()
    {
        // Example: MoveToPos at Time.time 10 with fDelay 0.5 stores 10.5, so frames before 10.5
        // return here. With fDelay 0, the stored time is the call time and the next frame passes
        // at once.
        if (this.m_fMoveDelay != 0f && this.m_fMoveDelay > Time.time)    return;
        // Clearing the delay after it expires lets later frames skip the time comparison.
        this.m_fMoveDelay = 0f;

        if (!this.m_bMove)  return;

        if (this.m_fThreshold == 0f)
        {
            // Computed once per move because MoveToPos resets the value to 0. Later frames keep
            // the value measured from the starting distance.
            this.m_fThreshold = (this.m_MoveTargetPos - gameObject.transform.localPosition).magnitude * 0.005f;
        }

        Vector3 position;
        position = new Vector3();

        // More than one unit away, the rig steps at a constant m_fMoveSpeed along the direction to
        // the target. For example, speed 5 with a 0.02 s frame advances 0.1 unit.
        if ((this.m_MoveTargetPos - gameObject.transform.localPosition).magnitude > 1f)
        {
            // The direction is normalized so the step length depends only on speed and frame time,
            // not on how far away the target is.
            Vector3 normalized = this.m_MoveTargetPos - gameObject.transform.position;
            normalized.Normalize();

            Vector3 pos = normalized * this.m_fMoveSpeed * Time.deltaTime;
            position = gameObject.transform.position + pos;
        }
        else
        {
            // Inside one unit the rig eases instead. Each frame covers 2.5 × deltaTime of the
            // remaining gap, about 5% at 0.02 s, which approaches the target without ever landing
            // on it exactly.
            position = Vector3.Lerp(gameObject.transform.position, this.m_MoveTargetPos, (2.5f * Time.deltaTime));
        }

        bool flag2 = false;
        // Because the easing never lands exactly, anything within 0.01 is snapped onto the target
        // and the move is marked finished.
        if (0.01f >= Vector3.Magnitude(position - this.m_MoveTargetPos))
        {
            position = this.m_MoveTargetPos;
            flag2 = true;
        }

        // The position is written before the flag is cleared, so the final frame still lands
        // exactly on the target.
        gameObject.transform.position = position;

        if (flag2) this.m_bMove = false;
    }

    // -------------------------------------------------------------------------------------------------------------
    private void Update_Rotate()
    {
        // Tracking mode: while m_TargetUnit is valid, this branch aims the camera at the unit and
        // skips any Rotate target entirely.
        if (m_TargetUnit != null && m_TargetUnit.bValid == true && m_TargetUnit.gameObject != null)
        {
            Vector3 target = m_TargetUnit.gameObject.transform.position - m_Cam.transform.position;
            // Aiming half a unit above the unit's root raises the look point off the ground.
            target.y += 0.5f;

            // LookRotation builds the rotation that faces the offset vector, with world up kept
            // upward.
            Quaternion targetQuat     = Quaternion.LookRotation(target);
            
            // This is a coarse "already aligned" test on raw Euler angles. A pair straddling the
            // 0/360 seam only looks far apart, which just lets the Slerp continue.
            Vector3    euler          = targetQuat.eulerAngles - m_Cam.transform.rotation.eulerAngles;            
            if( euler.magnitude > 0.001f )
            {
                // Clamp01 keeps the blend factor at most 1 on long frames. With speed 1 and a 0.02
                // s frame, the camera covers 2% of the remaining angle per frame.
                Quaternion intermediate  = Quaternion.Slerp(m_Cam.transform.rotation, targetQuat, Mathf.Clamp01(m_fRotateSpeed * Time.deltaTime));
                
                Vector3    euler2        = m_Cam.transform.rotation.eulerAngles - intermediate.eulerAngles;            
                m_Cam.transform.rotation = intermediate;
            }
            // Returning here means m_bRotate and m_TargetRotate stay pending until the tracked
            // unit is gone or invalid.
            return;
        }

        if (!this.m_bRotate) return;

        // Same fractional Slerp as the tracking branch. It approaches the target geometrically,
        // with a smaller step as the remaining angle shrinks.
        m_Cam.transform.rotation = Quaternion.Slerp(m_Cam.transform.rotation, m_TargetRotate, Mathf.Clamp01(m_fRotateSpeed * Time.deltaTime));
        // The engine's quaternion equality compares through a dot product with a small tolerance,
        // so the shrinking Slerp steps eventually satisfy it and end the rotation.
        if (m_Cam.transform.rotation == m_TargetRotate)
        {
            CpDebug.Log("test");
            m_bRotate = false;
        }
    }

    // -------------------------------------------------------------------------------------------------------------

    private void Update_Fov()
    {
        // The clamps below land the value exactly on the target, so this exact float comparison
        // does end the walk.
        if( m_fTargetFov == m_Cam.fieldOfView ) return;
        // The FOV moves linearly in whichever direction is needed. For example, going from 60 to
        // 70 at speed 5 takes 2 seconds.
        if( m_fTargetFov  > m_Cam.fieldOfView )
        {
            m_Cam.fieldOfView += m_fFovSpeed * Time.deltaTime;
            // Overshoot on the last frame is clamped back onto the target.
            if( m_Cam.fieldOfView > m_fTargetFov )  m_Cam.fieldOfView = m_fTargetFov;
        }
        else
        {
            m_Cam.fieldOfView -= m_fFovSpeed * Time.deltaTime;
            // Mirror clamp for a narrowing FOV.
            if( m_Cam.fieldOfView < m_fTargetFov )  m_Cam.fieldOfView = m_fTargetFov;
        }
    }

    // -------------------------------------------------------------------------------------------------------------

    public void     MoveToPos( Vector3 pos, float fSpeed = 5f, float fDelay = 0f )
    {
        m_MoveTargetPos  = pos;
        m_bMove          = true;
        // The delay is stored as an absolute time so Update_Move can compare it directly with
        // Time.time.
        m_fMoveDelay     = fDelay + Time.time;
        // Resetting the threshold to 0 makes Update_Move measure it again from this new starting
        // distance.
        m_fThreshold     = 0f;
        m_fMoveSpeed     = fSpeed;

        // Starting a glide cancels any scripted highlight state, otherwise Update_HighlightMove
        // would keep consuming frames. m_TargetUnit is left alone, so a valid target can still
        // hand the frame to the boss orbit.
        m_eHighlightMove = eHighlightMove.CNT;
    }

    // -------------------------------------------------------------------------------------------------------------
    public void StopMove()
    {
        // Halts both tweens where they stand; their targets are not cleared.
        m_bMove       = false;
        m_bRotate     = false;
        // Pinning the FOV target to the current value freezes the FOV tween without snapping.
        m_fTargetFov  = m_Cam.fieldOfView;
    }

    /// <summary>
    /// Queues a Slerp toward the given rotation. It only takes effect while no unit is being
    /// tracked in Update_Rotate.
    /// </summary>
    public void Rotate( Quaternion rotate, float fSpeed = 1f )
    {
        m_bRotate       = true;
        m_TargetRotate  = rotate;
        m_fRotateSpeed  = fSpeed;
    }

    /// <summary>
    /// Sets only the target and rate. The current FOV changes gradually through Update_Fov unless a
    /// caller also writes fieldOfView directly.
    /// </summary>
    public void Fov(float fov, float fSpeed = 5f)
    {
        m_fTargetFov  = fov;
        m_fFovSpeed   = fSpeed;
    }

    /// <summary>
    /// Starts all three tweens at once with no delay. Through MoveToPos this also clears any
    /// highlight state.
    /// </summary>
    public void Animate(Vector3 pos, Quaternion rot, float fov, float moveSpeed = 5, float rotateSpeed = 1, float fovSpeed = 5)
    {
        MoveToPos( pos, moveSpeed, 0 );
        Rotate( rot, rotateSpeed );
        Fov( fov, fovSpeed );
    }
    // --------------------------------------------------------------------------
    public void     ProcHighlightMove( eHighlight highlight )
    {
        // Each phase is handled by its own method. Any other eHighlight value is ignored.
        switch( highlight )
        {
        case eHighlight.Start:      ProcHighlightMove_Start();     break;
        case eHighlight.Step_1:     ProcHighlightMove_Step_1();    break;
        case eHighlight.Step_2:     ProcHighlightMove_Step_2();    break;
        case eHighlight.End:        ProcHighlightMove_End();       break;
        }
    }

    public void     ProcHighlightMove_Start()
    {
        // The Start phase acts only for solo highlights; team highlights keep whatever pose the
        // rig already has.
        if( Stage.m_eHighlightType != eHighlightType.Solo )  return;
        // Some stage types get a fixed treatment before any unit-based logic. EndlessDungeon snaps
        // to its own highlight pose, the listed types leave the camera untouched, and all others
        // fall through.
        switch(Stage.m_Stage.tbl.StageType) {
            case eStageType.EndlessDungeon:
                gameObject.transform.position = Stage.GetCamPos(eBattleCameraStyle.EndlessDungeon_Highlight);
                m_Cam.transform.rotation = Stage.GetCamRotate(eBattleCameraStyle.EndlessDungeon_Highlight);

                // The FOV comes from the explore style even though the position and rotation come
                // from the highlight style.
                this.m_Cam.fieldOfView = Stage.GetCamFOV(eBattleCameraStyle.EndlessDungeon_Explore);

                // Setting the target to the value just written directly keeps Update_Fov from
                // animating afterwards. Many poses below repeat this pair.
                Fov(Stage.GetCamFOV(eBattleCameraStyle.EndlessDungeon_Explore));
                return;

            case eStageType.Raid:
            case eStageType.BattleArena:
            case eStageType.GuildRaid:
            case eStageType.GuildWar:
            case eStageType.HallOfHeroes:
            case eStageType.DefenseDungeon:
            case eStageType.RealTimeRaid:
                return;
        }

        if( Stage.m_HighlightUnit != null )
        {
            // Outside the tutorial, an enemy highlight gets a plain Side_Near shot. Clearing the
            // state and target also stops both the scripted motion and the boss orbit.
            if( Stage.m_Stage.tbl.StageType != eStageType.Tutorial && Stage.m_HighlightUnit.UnitType == eUnitType.Enemy )
            {
                m_eHighlightMove = eHighlightMove.CNT;
                m_TargetUnit     = null;

                gameObject.transform.position = Stage.GetCamPos( eBattleCameraStyle.Side_Near );
                m_Cam.transform.rotation      = Stage.GetCamRotate( eBattleCameraStyle.Side_Near );
                // The target at speed 10 and the direct write on the next line carry the same
                // value, so the FOV is set at once rather than tweened.
                Fov( Stage.GetCamFOV(eBattleCameraStyle.Side_Near), (10f) );

                this.m_Cam.fieldOfView = Stage.GetCamFOV( eBattleCameraStyle.Side_Near );

                return;
            }

            // The per-unit camera choreography is selected from the unit's table index through
            // GetHighlightUnitStyle. Unmapped units fall to the default case.
            switch( GetHighlightUnitStyle( Stage.m_HighlightUnit ) )
            {
            case eUnitHighlightStyle.Elesis:
                m_TargetUnit               = Stage.m_HighlightUnit;

                // The x coordinate follows exploration progress. For example, with m_fCamStartX 10
                // and m_fCurExploreDist 4, it gives 5.1. Elesis_Start overwrites this position on
                // the next frame anyway.
                gameObject.transform.position  = new Vector3( Stage.m_fCamStartX - Stage.m_fCurExploreDist - 0.9f, 1.5f, 2.97f );
                m_Cam.transform.rotation   = Quaternion.Euler( new Vector3( 10.00f, 180.0f, 0.79f ) );
                Fov( 70f, (10f) );
                this.m_Cam.fieldOfView = 70f;

                // For Elesis the rotate value is a yaw of 180 degrees, and the camera distance of
                // 4 shrinks at 3 units per second in Elesis_Start.
                m_fHighlightRotateDist = 180f;
                m_fHighlightHeight     = 7f;
                m_fHighlightCamDist    = 4f;

                m_eHighlightMove           = eHighlightMove.Elesis_Start;
                break;

            case eUnitHighlightStyle.Lire:
                // For Lire the rotate value of 10 is a pitch. Lire_Start lowers it at 50 degrees
                // per second, so the camera passes level after 0.2 s and then tilts upward.
                m_TargetUnit               = Stage.m_HighlightUnit;
                m_eHighlightMove           = eHighlightMove.Lire_Start;

                gameObject.transform.position  = new Vector3( Stage.m_fCamStartX - Stage.m_fCurExploreDist - 0.9f, 1.95f, 2.97f );
                m_Cam.transform.rotation   = Quaternion.Euler( new Vector3( 10.00f, 125.0f, 0.79f ) );
                m_HighlightRotate          = Quaternion.Euler( new Vector3( 10.00f, 125.0f, 0.79f ) );
                Fov( 50f, (10f) );
                this.m_Cam.fieldOfView = 50f;

                m_fHighlightCamDist    = 4f;
                m_fHighlightRotateDist = 10f;
                m_fHighlightHeight     = 1.2f;
                break;

            case eUnitHighlightStyle.Arme:
                // For Arme the yaw starts at 80 and falls at 120 degrees per second. Arme_Start
                // derives the distance from the sine of that yaw, so no distance is seeded here.
                m_TargetUnit           = Stage.m_HighlightUnit;

                gameObject.transform.position  = new Vector3( Stage.m_fCamStartX - Stage.m_fCurExploreDist - 0.9f, 1.5f, 2.97f );
                m_Cam.transform.rotation   = Quaternion.Euler( new Vector3( 20f, 80.0f, 0.79f ) );
                Fov( 70f, (10f) );
                this.m_Cam.fieldOfView = 70f;

                m_fHighlightRotateDist = 80f;
                m_eHighlightMove       = eHighlightMove.Arme_Start;
                break;

            case eUnitHighlightStyle.Ronan:
                // For Ronan the rotate value of 20 is a pitch that Ronan_Start lowers at 8 degrees
                // per second. The distance starts at 1.6 and the height at 0.3.
                m_TargetUnit               = Stage.m_HighlightUnit;
                m_eHighlightMove           = eHighlightMove.Ronan_Start;

                gameObject.transform.position  = new Vector3( Stage.m_fCamStartX - Stage.m_fCurExploreDist - 0.9f, 1.95f, 2.97f );
                m_Cam.transform.rotation   = Quaternion.Euler( new Vector3( 15f, 160.0f, 0.79f ) );
                m_HighlightRotate          = Quaternion.Euler( new Vector3( 15f, 160.0f, 0.79f ) );
                Fov( 50f, (10f) );
                this.m_Cam.fieldOfView = 50f;

                m_fHighlightCamDist    = 1.6f;
                m_fHighlightRotateDist = 20f;
                m_fHighlightHeight     = 0.3f;
                break;

            case eUnitHighlightStyle.Rey:
                // For Rey the yaw starts at 125 and rises at 20 degrees per second. The height
                // falls from 1.2 and the distance from 4 in Rey_Start.
                m_TargetUnit               = Stage.m_HighlightUnit;
                m_eHighlightMove           = eHighlightMove.Rey_Start;

                gameObject.transform.position  = new Vector3( Stage.m_fCamStartX - Stage.m_fCurExploreDist - 0.9f, 1.95f, 2.97f );
                m_Cam.transform.rotation   = Quaternion.Euler( new Vector3( 10.00f, 125.0f, 0.79f ) );
                m_HighlightRotate          = Quaternion.Euler( new Vector3( 10.00f, 125.0f, 0.79f ) );
                Fov( 50f, (10f) );
                this.m_Cam.fieldOfView = 50f;

                m_fHighlightCamDist    = 4f;
                m_fHighlightRotateDist = 125f;
                m_fHighlightHeight     = 1.2f;
                break;

            case eUnitHighlightStyle.Rin:
                // Same entry pose as Arme, but Rin_Start turns the yaw the other way, increasing
                // it from 80.
                m_TargetUnit           = Stage.m_HighlightUnit;

                gameObject.transform.position  = new Vector3( Stage.m_fCamStartX - Stage.m_fCurExploreDist - 0.9f, 1.5f, 2.97f );
                m_Cam.transform.rotation   = Quaternion.Euler( new Vector3( 20f, 80.0f, 0.79f ) );
                Fov( 70f, (10f) );
                this.m_Cam.fieldOfView = 70f;

                m_fHighlightRotateDist = 80f;
                m_eHighlightMove       = eHighlightMove.Rin_Start;
                break;

            case eUnitHighlightStyle.Lupus:
                // Same seeds as the Lire case. Lupus_Start runs the identical pitch sweep.
                m_TargetUnit               = Stage.m_HighlightUnit;
                m_eHighlightMove           = eHighlightMove.Lupus_Start;

                gameObject.transform.position  = new Vector3( Stage.m_fCamStartX - Stage.m_fCurExploreDist - 0.9f, 1.95f, 2.97f );
                m_Cam.transform.rotation   = Quaternion.Euler( new Vector3( 10.00f, 125.0f, 0.79f ) );
                m_HighlightRotate          = Quaternion.Euler( new Vector3( 10.00f, 125.0f, 0.79f ) );
                Fov( 50f, (10f) );
                this.m_Cam.fieldOfView = 50f;

                m_fHighlightCamDist    = 4f;
                m_fHighlightRotateDist = 10f;
                m_fHighlightHeight     = 1.2f;
                break;

            case eUnitHighlightStyle.Asin:
                // Asin_Start never changes the angle, so the distance stays at 1 + (sin 80° + 1) /
                // 2 × 4, about 4.97, for as long as the state lasts.
                m_TargetUnit           = Stage.m_HighlightUnit;

                gameObject.transform.position  = new Vector3( Stage.m_fCamStartX - Stage.m_fCurExploreDist - 0.9f, 1.5f, 2.97f );
                m_Cam.transform.rotation   = Quaternion.Euler( new Vector3( 20f, 80.0f, 0.79f ) );
                Fov( 70f, (10f) );
                this.m_Cam.fieldOfView = 70f;

                m_fHighlightRotateDist = 80f;
                m_eHighlightMove       = eHighlightMove.Asin_Start;
                break;

            case eUnitHighlightStyle.Sieghart:
                // For Sieghart the yaw starts at 280 and Sieghart_Start spins it down at 650
                // degrees per second.
                m_TargetUnit           = Stage.m_HighlightUnit;

                gameObject.transform.position  = new Vector3( Stage.m_fCamStartX - Stage.m_fCurExploreDist - 0.9f, 1.5f, 2.97f );
                m_Cam.transform.rotation   = Quaternion.Euler( new Vector3(  0.00f, 280.0f, 0.79f ) );
                Fov( 70f, (10f) );
                this.m_Cam.fieldOfView = 70f;

                m_fHighlightRotateDist = 280f;
                m_eHighlightMove       = eHighlightMove.Sieghart_Start;
                break;

            // Units without a style get the static Side_Near shot with no scripted state.
            default:
                m_eHighlightMove           = eHighlightMove.CNT;
                m_TargetUnit               = null;

                gameObject.transform.position  = Stage.GetCamPos( eBattleCameraStyle.Side_Near );
                m_Cam.transform.rotation   = Stage.GetCamRotate( eBattleCameraStyle.Side_Near );
                Fov( Stage.GetCamFOV(eBattleCameraStyle.Side_Near), (10f) );

                this.m_Cam.fieldOfView = Stage.GetCamFOV( eBattleCameraStyle.Side_Near );
                break;
            }
        }
        else
        {
            // Without a highlight unit, the Ronan choreography is chosen with a null target.
            // Ronan_Start then returns true at once each frame, so the rig holds this snapped pose
            // and the generic tweens stay blocked.
            m_TargetUnit               = Stage.m_HighlightUnit;
            m_eHighlightMove           = eHighlightMove.Ronan_Start;

            gameObject.transform.position  = new Vector3( Stage.m_fCamStartX - Stage.m_fCurExploreDist - 0.9f, 1.95f, 2.97f );
            m_Cam.transform.rotation   = Quaternion.Euler( new Vector3( 15f, 160.0f, 0.79f ) );
            m_HighlightRotate          = Quaternion.Euler( new Vector3( 15f, 160.0f, 0.79f ) );
            Fov( 50f, (10f) );
            this.m_Cam.fieldOfView = 50f;

            m_fHighlightCamDist    = 1.6f;
            m_fHighlightRotateDist = 20f;
            m_fHighlightHeight     = 0.3f;
        }
    }

    /// <summary>
    /// Unlike Start, this phase has no solo check at the top, so team highlights reach the team
    /// glide below.
    /// </summary>
    public void     ProcHighlightMove_Step_1()
    {
        // Tutorial is in the early-return list here, whereas in Start it is not.
        switch(Stage.m_Stage.tbl.StageType) {
            case eStageType.EndlessDungeon:
                gameObject.transform.position = Stage.GetCamPos(eBattleCameraStyle.EndlessDungeon_Explore);
                m_Cam.transform.rotation = Stage.GetCamRotate(eBattleCameraStyle.EndlessDungeon_Explore);

                this.m_Cam.fieldOfView = Stage.GetCamFOV(eBattleCameraStyle.EndlessDungeon_Explore);

                Fov(Stage.GetCamFOV(eBattleCameraStyle.EndlessDungeon_Explore));
                return;

            case eStageType.Raid:
            case eStageType.BattleArena:
            case eStageType.GuildRaid:
            case eStageType.Tutorial:
            case eStageType.GuildWar:
            case eStageType.HallOfHeroes:
            case eStageType.DefenseDungeon:
                return;
        }

        // Example: an enemy at (2, 0, 0) gives a destination of (2.6, 6, 14.8) at 18 units per
        // second. LateUpdate only advances that glide on frames where Stage.m_eHighlightType is
        // CNT.
        if( Stage.m_HighlightUnit != null && Stage.m_Stage.tbl.StageType != eStageType.Tutorial && Stage.m_HighlightUnit.UnitType == eUnitType.Enemy )
        {
            Vector3 MoveTargetPos = new Vector3(  Stage.m_HighlightUnit.Position.x + 0.6f,
                                                  Stage.m_HighlightUnit.Position.y + 6.0f,
                                                  Stage.m_HighlightUnit.Position.z + 14.8f );
            MoveToPos( MoveTargetPos, 18f, 0f );
            return;
        }

        // Team highlights slide the rig toward a point 5.5 units behind the explore base at 2
        // units per second.
        if( Stage.m_eHighlightType != eHighlightType.Solo )
        {
            Vector3 MoveTargetPos = new Vector3(  Stage.m_fCamStartX - Stage.m_fCurExploreDist - 5.5f,
                1.0f,
                1.5f );
            MoveToPos( MoveTargetPos, 2f, 0f );
            return;
        }

        if( Stage.m_HighlightUnit != null )
        {
            // The mapped styles keep running the state chosen in Start. Only unmapped units get a
            // zoom-in glide toward Side_Near.
            switch( GetHighlightUnitStyle(Stage.m_HighlightUnit) )
            {
            case eUnitHighlightStyle.Elesis:
            case eUnitHighlightStyle.Lire:
            case eUnitHighlightStyle.Arme:
            case eUnitHighlightStyle.Ronan:
            case eUnitHighlightStyle.Rey:
            case eUnitHighlightStyle.Rin:
            case eUnitHighlightStyle.Lupus:
            case eUnitHighlightStyle.Asin:
            case eUnitHighlightStyle.Sieghart:
                break;

            default:
                Vector3 MoveTargetPos = Stage.GetCamZoomInPos( Stage.m_HighlightUnit.Position, eBattleCameraStyle.Side_Near );
                MoveToPos( MoveTargetPos, 18f, 0f );
                break;
            }
        }
    }

    public void     ProcHighlightMove_Step_2()
    {
        switch(Stage.m_Stage.tbl.StageType) {
            case eStageType.Raid:
            case eStageType.BattleArena:
            case eStageType.GuildRaid:
            case eStageType.GuildWar:
            case eStageType.HallOfHeroes:
            case eStageType.EndlessDungeon:
            case eStageType.DefenseDungeon:
                return;
        }

        // When there is no unit or the highlight is a team one, the rig switches to Team_Step_2,
        // which slides along x while looking at a fixed point.
        if(Stage.m_HighlightUnit == null || Stage.m_eHighlightType != eHighlightType.Solo)
        {
            m_TargetUnit               = Stage.m_HighlightUnit;
            m_eHighlightMove           = eHighlightMove.Team_Step_2;

            gameObject.transform.position  = new Vector3( Stage.m_fCamStartX - Stage.m_fCurExploreDist - 4.0f, 3.3f, 3f );
            m_Cam.transform.rotation   = Quaternion.Euler( new Vector3( 17.00f, 120.0f, 0.79f ) );
            m_HighlightRotate          = Quaternion.Euler( new Vector3( 17.00f, 120.0f, 0.79f ) );
            Fov( 70f, (10f) );
            this.m_Cam.fieldOfView = 70f;

            m_fHighlightCamDist    = 5f;
            m_fHighlightRotateDist = 120f;
            m_fHighlightHeight     = 2f;
            // Team_Step_2 reads m_fMoveSpeed as its slide rate, so it is seeded here at 2.5 units
            // per second.
            m_fMoveSpeed           = 2.5f;
            return;
        }

        // Reaching this point means the unit is non-null, because the null case returned above.
        if( Stage.m_Stage.tbl.StageType != eStageType.Tutorial && Stage.m_HighlightUnit.UnitType == eUnitType.Enemy )
        {
            // The rig jumps to the zoom-in spot only if a scripted state was active. An enemy shot
            // from Start already left the state at CNT, so its position is kept.
            if( m_eHighlightMove != eHighlightMove.CNT )
            {
                if( Stage.m_HighlightUnit != null )
                    gameObject.transform.position = Stage.GetCamZoomInPos( Stage.m_HighlightUnit.Position , eBattleCameraStyle.Side_Near);
                else
                    gameObject.transform.position = Stage.GetCamPos( eBattleCameraStyle.Side_Near );
            }

            m_eHighlightMove = eHighlightMove.CNT;

            m_Cam.transform.rotation = Stage.GetCamRotate( eBattleCameraStyle.Side_Near );
            Fov( Stage.GetCamFOV(eBattleCameraStyle.Side_Near), (10.0f) );

            this.m_Cam.fieldOfView = Stage.GetCamFOV(eBattleCameraStyle.Side_Near);

            // MoveToPos then glides out to the Side_Near zoom-out position at 40 units per second.
            MoveToPos( Stage.GetCamZoomOutPos( eBattleCameraStyle.Side_Near ), 40f, 0f );
            return;
        }

        switch( GetHighlightUnitStyle( Stage.m_HighlightUnit ) )
        {
        case eUnitHighlightStyle.Elesis:
            m_TargetUnit               = Stage.m_HighlightUnit;
            m_eHighlightMove           = eHighlightMove.Elesis_Step_2;

            // The absolute position written here only lasts until Elesis_Step_2 recomputes it on
            // the next frame from the unit and the current distance.
            gameObject.transform.position  = new Vector3( 3.56f, +0.88f, -0.40f );
            Fov( 70f, (10f) );
            this.m_Cam.fieldOfView = 70f;

            // The rotation is not set here, so Elesis_Step_2 keeps the pitch and roll left by
            // Elesis_Start and drives the yaw from 190.
            m_fHighlightRotateDist = 190f;
            break;

        case eUnitHighlightStyle.Lire:
            m_TargetUnit               = Stage.m_HighlightUnit;
            m_eHighlightMove           = eHighlightMove.Lire_Step_2;

            gameObject.transform.position  = new Vector3( Stage.m_fCamStartX - Stage.m_fCurExploreDist - 0.9f, 1.95f, 2.97f );
            m_Cam.transform.rotation   = Quaternion.Euler( new Vector3( 20f, 55.0f, 0.79f ) );
            m_HighlightRotate          = Quaternion.Euler( new Vector3( 20f, 55.0f, 0.79f ) );
            Fov( 70f, (10f) );
            this.m_Cam.fieldOfView = 70f;

            // Starting at 10 and falling 600 per second, the yaw reaches the −125 floor after
            // 0.225 s, while the distance grows from 0.7 to 1.8 and the height falls from 1.8 to
            // 1.2.
            m_fHighlightCamDist    = 0.7f;
            m_fHighlightRotateDist = 10f;
            m_fHighlightHeight     = 1.8f;
            break;

        case eUnitHighlightStyle.Arme:
            m_TargetUnit               = Stage.m_HighlightUnit;
            // No reseed for Arme: Arme_Step_2 continues from the yaw and sine-derived distance
            // that Arme_Start last left.
            m_eHighlightMove           = eHighlightMove.Arme_Step_2;
            break;

        case eUnitHighlightStyle.Ronan:
            m_TargetUnit               = Stage.m_HighlightUnit;
            m_eHighlightMove           = eHighlightMove.Ronan_Step_2;

            // The rig is placed 3.7 units back in x and 3.2 forward in z from the unit.
            // Ronan_Step_2 then drifts it along x while keeping the unit in view.
            gameObject.transform.position  = new Vector3( m_TargetUnit.Position.x - 3.7f, +0.40f, m_TargetUnit.Position.z + 3.2f );
            m_Cam.transform.rotation   = Quaternion.Euler( new Vector3( 7f, 120.0f, 0.79f ) );
            m_HighlightRotate          = Quaternion.Euler( new Vector3( 7f, 120.0f, 0.79f ) );
            Fov( 70f, (10f) );
            this.m_Cam.fieldOfView = 70f;

            m_fHighlightCamDist    = 4f;
            m_fHighlightRotateDist = 120f;
            m_fHighlightHeight     = 1.5f;
            break;

        case eUnitHighlightStyle.Rey:
            {
                m_TargetUnit               = Stage.m_HighlightUnit;
                m_eHighlightMove           = eHighlightMove.Rey_Step_2;

                // Rey_Step_2 moves the camera only while a matching bullet exists, so only the FOV
                // is set here.
                Fov( 70f, (10f) );
                this.m_Cam.fieldOfView = 70f;
            }
            break;

        case eUnitHighlightStyle.Rin:
            m_TargetUnit               = Stage.m_HighlightUnit;
            m_eHighlightMove           = eHighlightMove.Rin_Step_2;
            break;

        case eUnitHighlightStyle.Lupus:
            m_TargetUnit               = Stage.m_HighlightUnit;
            m_eHighlightMove           = eHighlightMove.Lupus_Step_2;

            gameObject.transform.position  = new Vector3( Stage.m_fCamStartX - Stage.m_fCurExploreDist - 0.9f, 1.95f, 2.97f );
            m_Cam.transform.rotation   = Quaternion.Euler( new Vector3( 20f, 55.0f, 0.79f ) );
            m_HighlightRotate          = Quaternion.Euler( new Vector3( 20f, 55.0f, 0.79f ) );
            Fov( 70f, (10f) );
            this.m_Cam.fieldOfView = 70f;

            m_fHighlightCamDist    = 0.7f;
            // Starting at 55 and rising 600 per second, the yaw crosses 190 after 0.225 s. From
            // then on the visible rotation eases toward a fixed pose.
            m_fHighlightRotateDist = 55f;
            m_fHighlightHeight     = 1.8f;
            break;

        case eUnitHighlightStyle.Asin:
            m_TargetUnit               = Stage.m_HighlightUnit;
            m_eHighlightMove           = eHighlightMove.Asin_Step_2;

            gameObject.transform.position  = new Vector3( m_TargetUnit.Position.x - 3.7f, +0.40f, m_TargetUnit.Position.z + 3.2f );
            m_Cam.transform.rotation   = Quaternion.Euler( new Vector3( 7f, 120.0f, 0.79f ) );
            m_HighlightRotate          = Quaternion.Euler( new Vector3( 7f, 120.0f, 0.79f ) );
            Fov( 70f, (10f) );
            this.m_Cam.fieldOfView = 70f;

            m_fHighlightCamDist    = 4f;
            m_fHighlightRotateDist = 120f;
            m_fHighlightHeight     = 1.5f;
            break;

        case eUnitHighlightStyle.Sieghart:
            m_TargetUnit               = Stage.m_HighlightUnit;
            m_eHighlightMove           = eHighlightMove.Sieghart_Step_2;

            // Sieghart_Step_2 spins the yaw from 240 down to −125 at 1500 degrees per second,
            // which takes about 0.24 s.
            gameObject.transform.position  = new Vector3( Stage.m_fCamStartX - Stage.m_fCurExploreDist - 0.9f, 1.5f, 2.97f );
            m_Cam.transform.rotation   = Quaternion.Euler( new Vector3( 10f, 240.0f, 0.79f ) );
            Fov( 70f, (10f) );
            this.m_Cam.fieldOfView = 70f;

            m_fHighlightCamDist    = 1.0f;
            m_fHighlightRotateDist = 240f;
            break;

        default:
            // Same fallback as the enemy branch above: the rig jumps only if a state was active,
            // then glides out at 40 units per second.
            if( m_eHighlightMove != eHighlightMove.CNT )
            {
                if( Stage.m_HighlightUnit != null )
                    gameObject.transform.position = Stage.GetCamZoomInPos( Stage.m_HighlightUnit.Position , eBattleCameraStyle.Side_Near );
                else
                    gameObject.transform.position = Stage.GetCamPos( eBattleCameraStyle.Side_Near );
            }

            m_eHighlightMove = eHighlightMove.CNT;

            m_Cam.transform.rotation = Stage.GetCamRotate( eBattleCameraStyle.Side_Near );
            Fov( Stage.GetCamFOV(eBattleCameraStyle.Side_Near), (10f) );

            this.m_Cam.fieldOfView = Stage.GetCamFOV(eBattleCameraStyle.Side_Near);

            MoveToPos( Stage.GetCamZoomOutPos( eBattleCameraStyle.Side_Near ), 40f, 0f );
            break;
        }
    }

    public void     ProcHighlightMove_End()
    {
        switch(Stage.m_Stage.tbl.StageType) {
            case eStageType.EndlessDungeon:
                // Endless dungeons hand control back to the stage's battle camera, but only when
                // the stage reports battle state.
                if(Stage.IsBattleState()) {
                    Stage.ChangeToBattleCamera();
                }
                return;

            case eStageType.Raid:
            case eStageType.BattleArena:
            case eStageType.GuildRaid:
            case eStageType.GuildWar:
            case eStageType.HallOfHeroes:
            case eStageType.DefenseDungeon:
                return;
        }

        // With no unit or a team highlight, the rig snaps to the stage's default pose. The
        // MoveToPos that follows targets the same spot, so it finishes on its first update, and it
        // also clears the highlight state.
        if( Stage.m_HighlightUnit == null || Stage.m_eHighlightType != eHighlightType.Solo )
        {
            m_TargetUnit                  = null;
            gameObject.transform.position = Stage.GetCamPos();
            m_Cam.transform.rotation      = Stage.GetCamRotate();
            Fov( Stage.GetCamFOV(), (10f) );

            this.m_Cam.fieldOfView = Stage.GetCamFOV();

            MoveToPos( Stage.GetCamPos(), 15f, 0f );
            return;
        }

        // && binds tighter than ||, so this reads as (non-tutorial and enemy) or the highlight
        // type lies in the Team_2..Team_5 range, which relies on that enum's declared order.
        if( Stage.m_Stage.tbl.StageType != eStageType.Tutorial && Stage.m_HighlightUnit.UnitType == eUnitType.Enemy ||
            (Stage.m_eHighlightType >= eHighlightType.Team_2 && Stage.m_eHighlightType <= eHighlightType.Team_5) )
        {
            // From the Side_Near style the rig glides back at 15 units per second. Otherwise it snaps
            // first.
            if( Stage.m_eBCamStyle_Normal == eBattleCameraStyle.Side_Near )
            {
                MoveToPos( Stage.GetCamPos(), 15f, 0f );
            }
            else
            {
                gameObject.transform.position = Stage.GetCamPos();
                m_Cam.transform.rotation      = Stage.GetCamRotate();
                Fov( Stage.GetCamFOV(), (10f) );

                this.m_Cam.fieldOfView = Stage.GetCamFOV();

                MoveToPos( Stage.GetCamPos(), 15f, 0f );
            }
            return;
        }

        // The style is read from m_TargetUnit, not Stage.m_HighlightUnit. A null or invalid target
        // therefore yields CNT, as does an unmapped table index.
        switch( GetHighlightUnitStyle( m_TargetUnit ) )
        {
        case eUnitHighlightStyle.CNT:
            // Here the choice depends on the stage's current camera style rather than
            // m_eBCamStyle_Normal as in the branch above.
            if( Stage.CurBCamStyle == eBattleCameraStyle.Side_Near )
            {
                MoveToPos( Stage.GetCamPos(), 15f, 0f );
            }
            else
            {
                gameObject.transform.position = Stage.GetCamPos();
                m_Cam.transform.rotation      = Stage.GetCamRotate();
                Fov( Stage.GetCamFOV(), (10f) );

                this.m_Cam.fieldOfView = Stage.GetCamFOV();

                MoveToPos( Stage.GetCamPos(), 15f, 0f );
            }
            break;
        default:
            // Clearing the target stops the boss orbit from claiming later frames, and clearing
            // the state releases Update_HighlightMove.
            m_TargetUnit     = null;
            m_eHighlightMove = eHighlightMove.CNT;

            gameObject.transform.position = Stage.GetCamPos();
            m_Cam.transform.rotation      = Stage.GetCamRotate();
            Fov( Stage.GetCamFOV(), (10f) );

            this.m_Cam.fieldOfView = Stage.GetCamFOV();

            MoveToPos( Stage.GetCamPos(), 15f, 0f );
            break;
        }
    }

    private bool Update_HighlightMove()
    {
        // Any state other than CNT returns true below, even when its unit has become invalid. So a
        // stale state keeps the generic tweens blocked until a phase, MoveToPos or Animate resets
        // it.
        if( m_eHighlightMove == eHighlightMove.CNT ) return false;

        switch (m_eHighlightMove)
        {
            // Team_Start has no motion but still consumes the frame.
            case eHighlightMove.Team_Start:
                break;
            case eHighlightMove.Team_Step_2:
                {
                    // The rig slides toward −x at m_fMoveSpeed. Past 10 units behind the explore
                    // base the speed decays by about deltaTime per frame, roughly 2% at 0.02 s,
                    // and x is floored at 15 units behind.
                    float x = gameObject.transform.position.x - m_fMoveSpeed * Time.deltaTime;
                    if (x < (Stage.m_fCamStartX - Stage.m_fCurExploreDist - 10f))
                    {
                        m_fMoveSpeed = Mathf.Lerp(m_fMoveSpeed, 0f, Time.deltaTime);
                    }
                    if (x < (Stage.m_fCamStartX - Stage.m_fCurExploreDist - 15f))
                    {
                        x = Stage.m_fCamStartX - Stage.m_fCurExploreDist - 15f;
                    }
                    gameObject.transform.position = new Vector3(x, gameObject.transform.position.y, gameObject.transform.position.z);

                    // The camera looks at a point on the ground 8 units behind the explore base,
                    // so it pans as the rig slides past that point.
                    Vector3 vec = new Vector3(Stage.m_fCamStartX - Stage.m_fCurExploreDist - 8f, 0f, 0f);
                    vec -= gameObject.transform.position;
                    m_Cam.transform.rotation = Quaternion.LookRotation(vec);
                }
                break;
            case eHighlightMove.Elesis_Start:
                if (m_TargetUnit != null && m_TargetUnit.bValid == true && m_TargetUnit.gameObject != null)
                {
                    // Only the yaw is forced, and pitch and roll are read back from the current
                    // rotation. Euler angles from a quaternion come back normalized to 0..360.
                    Vector3 euler = m_Cam.transform.rotation.eulerAngles;
                    m_Cam.transform.rotation = Quaternion.Euler(new Vector3(euler.x, m_fHighlightRotateDist, euler.z));

                    // The distance shrinks by 3 units per second with no lower clamp. From 4 it
                    // reaches 0 after about 1.33 s.
                    m_fHighlightCamDist -= 3.0f * Time.deltaTime;

                    Vector3 position = m_TargetUnit.gameObject.transform.position;
                    position.y += 0.5f;
                    // This is the orbit placement used throughout: the rig sits the given distance
                    // behind the focus along the camera's forward, so the camera keeps the focus
                    // centred.
                    gameObject.transform.position = position - m_Cam.transform.forward * m_fHighlightCamDist;
                }
                break;
            case eHighlightMove.Elesis_Step_2:
                if (m_TargetUnit != null && m_TargetUnit.bValid == true && m_TargetUnit.gameObject != null)
                {
                    // The distance widens by 6 per second and the yaw turns by 200 per second,
                    // capped at 220, so from 190 the turn ends after 0.15 s.
                    m_fHighlightCamDist    += 6f * Time.deltaTime;
                    m_fHighlightRotateDist += 200 * Time.deltaTime;

                    if (m_fHighlightRotateDist > 220f)
                        m_fHighlightRotateDist = 220f;

                    Vector3 euler = m_Cam.transform.rotation.eulerAngles;
                    // Adding 0.2 per frame to the pitch makes the tilt rate depend on frame rate:
                    // 10 degrees per second at 50 fps.
                    m_Cam.transform.rotation = Quaternion.Euler(new Vector3(euler.x + 0.2f, m_fHighlightRotateDist, euler.z));

                    m_fHighlightHeight += 6 * Time.deltaTime;

                    Vector3 position = m_TargetUnit.gameObject.transform.position;
                    position.y += 0.5f;
                    gameObject.transform.position = position - m_Cam.transform.forward * m_fHighlightCamDist;
                }
                break;
            case eHighlightMove.Lire_Start:
                {
                    // Returning true keeps the frame consumed even without a target, so the rig
                    // freezes rather than falling back to the generic tweens.
                    if (m_TargetUnit == null || m_TargetUnit.bValid != true || m_TargetUnit.gameObject == null)
                        return true;

                    m_fHighlightRotateDist -= 50 * Time.deltaTime;
                    Vector3 euler = m_Cam.transform.rotation.eulerAngles;
                    // Here the rotate value drives the pitch (x) while the yaw and roll are
                    // preserved. From 10 it falls 50 degrees per second and goes negative, tilting
                    // the view upward.
                    m_Cam.transform.rotation = Quaternion.Euler(new Vector3(m_fHighlightRotateDist, euler.y, euler.z));

                    Vector3 position = m_TargetUnit.gameObject.transform.position;
                    position.y += m_fHighlightHeight;
                    gameObject.transform.position = position - m_Cam.transform.forward * m_fHighlightCamDist;
                }
                break;
            case eHighlightMove.Lire_Step_2:
                if (m_TargetUnit != null && m_TargetUnit.bValid == true && m_TargetUnit.gameObject != null)
                {
                    // The yaw falls 600 per second and is floored at −125.
                    m_fHighlightRotateDist -= 600 * Time.deltaTime;
                    if (m_fHighlightRotateDist < -125f)
                        m_fHighlightRotateDist = -125f;

                    Vector3 vector4 = new Vector3(m_HighlightRotate.eulerAngles.x, m_fHighlightRotateDist, m_HighlightRotate.eulerAngles.z);
                    // At or below 190 the accumulated angle is both the visible rotation and the
                    // stored base. Above it, only the base follows and the visible rotation is
                    // eased separately below.
                    if (m_fHighlightRotateDist <= 190f)
                    {
                        Quaternion quaternion = Quaternion.Euler(vector4);
                        m_Cam.transform.rotation = quaternion;
                        this.m_HighlightRotate = quaternion;
                    }
                    else
                    {
                        this.m_HighlightRotate = Quaternion.Euler(vector4);
                    }
                    // The visible rotation is saved, the camera is temporarily set to the base
                    // rotation so its forward drives placement, and the saved rotation is restored
                    // afterwards. Placement thus tracks the sweep even while the view eases
                    // elsewhere.
                    Quaternion rotation = m_Cam.transform.rotation;
                    m_Cam.transform.rotation = this.m_HighlightRotate;

                    Vector3 position = m_TargetUnit.gameObject.transform.position;
                    position.y += this.m_fHighlightHeight;
                    gameObject.transform.position = position - m_Cam.transform.forward * this.m_fHighlightCamDist;

                    // Height and distance are updated after placement, so their effect shows on
                    // the next frame. Height falls 2 per second to 1.2; distance grows 3 per
                    // second to 1.8.
                    this.m_fHighlightHeight -= (2 * Time.deltaTime);
                    if (m_fHighlightHeight < 1.2f)
                        m_fHighlightHeight = 1.2f;

                    m_fHighlightCamDist += 3 * Time.deltaTime;
                    if (m_fHighlightCamDist > 1.8f) m_fHighlightCamDist = 1.8f;

                    m_Cam.transform.rotation = rotation;

                    if (m_fHighlightRotateDist > 190f)
                    {
                        Quaternion q = Quaternion.Euler(new Vector3(17.44f, 222.15f, 0.79f));
                        // Slerp clamps its blend factor to 1, so at frame times of 0.1 s or more
                        // the camera lands on this pose at once.
                        m_Cam.transform.rotation = Quaternion.Slerp(m_Cam.transform.rotation, q, 10 * Time.deltaTime);
                    }
                }
                break;
            case eHighlightMove.Arme_Start:
                if (m_TargetUnit != null && m_TargetUnit.bValid == true && m_TargetUnit.gameObject != null)
                {
                    // The yaw falls at 120 degrees per second from the 80 seeded in Start.
                    m_fHighlightRotateDist -= 120 * Time.deltaTime;

                    Vector3 euler = m_Cam.transform.rotation.eulerAngles;
                    m_Cam.transform.rotation = Quaternion.Euler(new Vector3(euler.x, m_fHighlightRotateDist, euler.z));

                    float rad = m_fHighlightRotateDist * Mathf.Deg2Rad;

                    float dist = Mathf.Sin(rad);
                    // A sine of −1..1 maps to a distance of 1..5. For example, yaw 80 gives about
                    // 4.97, yaw 0 gives 3 and yaw −90 gives 1, reached after about 1.42 s.
                    dist = 1f + ((dist + 1.0f) * 0.5f) * 4f;// 1.0 ~ 5.0
                    // The distance is stored so Arme_Step_2 starts from the last value used here.
                    m_fHighlightCamDist = dist;

                    Vector3 position = m_TargetUnit.gameObject.transform.position;
                    position.y += 1.0f;
                    gameObject.transform.position = position - m_Cam.transform.forward * dist;
                }
                break;
            case eHighlightMove.Arme_Step_2:
                if (m_TargetUnit != null && m_TargetUnit.bValid == true && m_TargetUnit.gameObject != null)
                {
                    // The turn slows to 60 degrees per second, while the distance grows 3 per
                    // second with no cap.
                    m_fHighlightRotateDist -= 60 * Time.deltaTime;

                    Vector3 euler = m_Cam.transform.rotation.eulerAngles;
                    m_Cam.transform.rotation = Quaternion.Euler(new Vector3(euler.x, m_fHighlightRotateDist, euler.z));

                    Vector3 position = m_TargetUnit.gameObject.transform.position;
                    position.y += 0.5f;
                    gameObject.transform.position = position - m_Cam.transform.forward * m_fHighlightCamDist;

                    m_fHighlightCamDist += 3 * Time.deltaTime;
                }
                break;
            case eHighlightMove.Ronan_Start:
                {
                    // Same early return as Lire_Start: with no valid target, the frame is consumed
                    // and the rig holds still.
                    if (m_TargetUnit == null || m_TargetUnit.bValid != true || m_TargetUnit.gameObject == null)
                        return true;

                    m_fHighlightRotateDist -= 8 * Time.deltaTime;

                    Vector3 euler = m_Cam.transform.rotation.eulerAngles;
                    // Pitch is driven again, falling from 20 at 8 degrees per second, a slow
                    // downward-to-level tilt.
                    m_Cam.transform.rotation = Quaternion.Euler(new Vector3(m_fHighlightRotateDist, euler.y, euler.z));

                    Vector3 position = m_TargetUnit.gameObject.transform.position;
                    position.y += m_fHighlightHeight;
                    gameObject.transform.position = position - m_Cam.transform.forward * m_fHighlightCamDist;

                    // The distance grows 1.5 per second; the floor of 1.2 sits below the 1.6 seed.
                    m_fHighlightCamDist += (1.5f * Time.deltaTime);
                    if (m_fHighlightCamDist < 1.2f) m_fHighlightCamDist = 1.2f;

                    // The height rises 0.3 per second to the 1.2 cap, which takes 3 s from the 0.3
                    // seed.
                    m_fHighlightHeight += (0.3f * Time.deltaTime);
                    if (m_fHighlightHeight > 1.2f) m_fHighlightHeight = 1.2f;
                }
                break;
            case eHighlightMove.Ronan_Step_2:
                if (m_TargetUnit != null && m_TargetUnit.bValid == true && m_TargetUnit.gameObject != null)
                {
                    // The rig drifts 4 units per second along +x while re-aiming at a point 2
                    // units above the unit each frame.
                    float x = gameObject.transform.position.x + 4 * Time.deltaTime;
                    gameObject.transform.position = new Vector3(x, gameObject.transform.position.y, gameObject.transform.position.z);

                    Vector3 vec = m_TargetUnit.Position;
                    vec.y += 2.0f;
                    vec -= gameObject.transform.position;
                    m_Cam.transform.rotation = Quaternion.LookRotation(vec);
                }
                break;
            case eHighlightMove.Rey_Start:
                {
                    if (m_TargetUnit == null || m_TargetUnit.bValid != true || m_TargetUnit.gameObject == null)
                        return true;

                    // The yaw rises 20 degrees per second from 125 while the focus is shifted 0.5
                    // units toward −x.
                    m_fHighlightRotateDist += 20 * Time.deltaTime;

                    Vector3 euler = m_Cam.transform.rotation.eulerAngles;
                    m_Cam.transform.rotation = Quaternion.Euler(new Vector3(euler.x, m_fHighlightRotateDist, euler.z));

                    Vector3 position = m_TargetUnit.gameObject.transform.position;
                    position.y += m_fHighlightHeight;
                    position.x -= 0.5f;
                    gameObject.transform.position = position - m_Cam.transform.forward * m_fHighlightCamDist;

                    // Height falls 1 per second from 1.2 to 0.5, taking 0.7 s. The distance falls
                    // 3 per second from 4 to 1.8, taking about 0.73 s.
                    m_fHighlightHeight -= Time.deltaTime;
                    if (m_fHighlightHeight < 0.5f) m_fHighlightHeight = 0.5f;

                    m_fHighlightCamDist -= 3 * Time.deltaTime;
                    if (m_fHighlightCamDist < 1.8f) m_fHighlightCamDist = 1.8f;
                }
                break;

            case eHighlightMove.Rey_Step_2:
                if (m_TargetUnit != null && m_TargetUnit.bValid == true && m_TargetUnit.gameObject != null)
                {
                    // The camera moves only while this unit has a bullet whose first action result
                    // uses the same skill table as the unit's skill slot 6. Otherwise the rig
                    // holds its last pose.
                    CpBullet bullet = CpBullet.CheckMyBullet(m_TargetUnit);
                    if (bullet != null && bullet.m_ActResultList.Count > 0 && bullet.m_ActResultList[0].skillTbl != null && bullet.m_ActResultList[0].skillTbl == m_TargetUnit.Info.aSkill[6].tbl)
                    {
                        Vector3 bulletPos = bullet.gameObject.transform.position;
                        bulletPos.x -= 3f;
                        bulletPos.y += 1.7f;

                        // Vector3.Slerp treats the positions as vectors from the origin, blending
                        // their direction and magnitude. It closes about 4% of the way per frame
                        // at 0.02 s toward a point 3 units behind the bullet in x and 1.7 above
                        // it.
                        gameObject.transform.position = Vector3.Slerp(gameObject.transform.position, bulletPos, (2f * Time.deltaTime));

                        Vector3 vec = m_TargetUnit.Position;
                        vec.y += 2.0f;
                        vec -= gameObject.transform.position;
                        m_Cam.transform.rotation = Quaternion.LookRotation(vec);
                    }
                }
                break;
            case eHighlightMove.Rin_Start:
                if (m_TargetUnit != null && m_TargetUnit.bValid == true && m_TargetUnit.gameObject != null)
                {
                    // Mirror of Arme_Start with the yaw rising at 120 degrees per second. The same
                    // sine map sets a distance between 1 and 5.
                    m_fHighlightRotateDist += 120 * Time.deltaTime;

                    Vector3 euler = m_Cam.transform.rotation.eulerAngles;
                    m_Cam.transform.rotation = Quaternion.Euler(new Vector3(euler.x, m_fHighlightRotateDist, euler.z));

                    float rad = m_fHighlightRotateDist * Mathf.Deg2Rad;

                    float dist = Mathf.Sin(rad);
                    dist = 1f + ((dist + 1.0f) * 0.5f) * 4f;// 1.0 ~ 5.0
                    m_fHighlightCamDist = dist;

                    Vector3 position = m_TargetUnit.gameObject.transform.position;
                    position.y += 1.0f;
                    gameObject.transform.position = position - m_Cam.transform.forward * dist;
                }
                break;
            case eHighlightMove.Rin_Step_2:
                if (m_TargetUnit != null && m_TargetUnit.bValid == true && m_TargetUnit.gameObject != null)
                {
                    // Mirror of Arme_Step_2 with the yaw rising at 60 degrees per second and the
                    // distance growing 3 per second uncapped.
                    m_fHighlightRotateDist += 60 * Time.deltaTime;

                    Vector3 euler = m_Cam.transform.rotation.eulerAngles;
                    m_Cam.transform.rotation = Quaternion.Euler(new Vector3(euler.x, m_fHighlightRotateDist, euler.z));

                    Vector3 position = m_TargetUnit.gameObject.transform.position;
                    position.y += 0.5f;
                    gameObject.transform.position = position - m_Cam.transform.forward * m_fHighlightCamDist;

                    m_fHighlightCamDist += 3 * Time.deltaTime;
                }
                break;
            case eHighlightMove.Lupus_Start:
                {
                    if (m_TargetUnit == null || m_TargetUnit.bValid != true || m_TargetUnit.gameObject == null)
                        return true;

                    // Same pitch sweep as Lire_Start, 50 degrees per second downward from the
                    // seed.
                    m_fHighlightRotateDist -= 50 * Time.deltaTime;
                    Vector3 euler = m_Cam.transform.rotation.eulerAngles;
                    m_Cam.transform.rotation = Quaternion.Euler(new Vector3(m_fHighlightRotateDist, euler.y, euler.z));

                    Vector3 position = m_TargetUnit.gameObject.transform.position;
                    position.y += m_fHighlightHeight;
                    gameObject.transform.position = position - m_Cam.transform.forward * m_fHighlightCamDist;
                }
                break;
            case eHighlightMove.Lupus_Step_2:
                if (m_TargetUnit != null && m_TargetUnit.bValid == true && m_TargetUnit.gameObject != null)
                {
                    // Unlike Lire_Step_2, the yaw rises 600 per second to a cap of 220, so it
                    // crosses 190 and the visible rotation switches to easing toward the fixed
                    // pose.
                    m_fHighlightRotateDist += 600 * Time.deltaTime;
                    if (m_fHighlightRotateDist > 220f) m_fHighlightRotateDist = 220f;

                    Vector3 vector4 = new Vector3(m_HighlightRotate.eulerAngles.x, m_fHighlightRotateDist, m_HighlightRotate.eulerAngles.z);
                    if (m_fHighlightRotateDist <= 190f)
                    {
                        Quaternion quaternion = Quaternion.Euler(vector4);
                        m_Cam.transform.rotation = quaternion;
                        m_HighlightRotate = quaternion;
                    }
                    else
                    {
                        m_HighlightRotate = Quaternion.Euler(vector4);
                    }
                    // Same save, swap and restore of the rotation as in Lire_Step_2, so placement
                    // follows the stored base rather than the eased view.
                    Quaternion rotation = m_Cam.transform.rotation;
                    m_Cam.transform.rotation = m_HighlightRotate;

                    Vector3 position = m_TargetUnit.gameObject.transform.position;
                    position.y += m_fHighlightHeight;
                    gameObject.transform.position = position - m_Cam.transform.forward * m_fHighlightCamDist;

                    m_fHighlightHeight -= (2 * Time.deltaTime);
                    if (m_fHighlightHeight < 1.2f) m_fHighlightHeight = 1.2f;

                    m_fHighlightCamDist += (3 * Time.deltaTime);
                    if (m_fHighlightCamDist > 1.8f) m_fHighlightCamDist = 1.8f;

                    m_Cam.transform.rotation = rotation;

                    if (m_fHighlightRotateDist > 190f)
                    {
                        Quaternion q = Quaternion.Euler(new Vector3(17.44f, 222.15f, 0.79f));
                        m_Cam.transform.rotation = Quaternion.Slerp(m_Cam.transform.rotation, q, 10 * Time.deltaTime);
                    }
                }
                break;
            case eHighlightMove.Asin_Start:
                {
                    // The angle is read but never changed in this state, so the distance stays
                    // constant. With the 80 seed it is about 4.97, with no height offset.
                    float z = m_fHighlightRotateDist;
                    z *= Mathf.Deg2Rad;

                    float num = Mathf.Sin(z);
                    num = 1f + ((num + 1.0f) * 0.5f) * 4f;// 1.0 ~ 5.0
                    m_fHighlightCamDist = num;

                    Vector3 position = m_TargetUnit.gameObject.transform.position;
                    gameObject.transform.position = position - (m_Cam.transform.forward * num);
                }
                break;
            case eHighlightMove.Asin_Step_2:
                if (m_TargetUnit != null && m_TargetUnit.bValid == true && m_TargetUnit.gameObject != null)
                {
                    // Like Ronan_Step_2: a +x drift of 4 units per second while looking 2 units
                    // above the unit.
                    float num = gameObject.transform.position.x;
                    num += 4 * Time.deltaTime;
                    gameObject.transform.position = new Vector3(num, gameObject.transform.position.y, gameObject.transform.position.z);

                    Vector3 vec = m_TargetUnit.Position;
                    vec.y += 2.0f;
                    vec -= gameObject.transform.position;
                    m_Cam.transform.rotation = Quaternion.LookRotation(vec);
                }
                break;
            case eHighlightMove.Sieghart_Start:
                if (m_TargetUnit != null && m_TargetUnit.bValid == true && m_TargetUnit.gameObject != null)
                {
                    // The yaw spins down at 650 degrees per second from 280.
                    m_fHighlightRotateDist -= 650 * Time.deltaTime;

                    Vector3 euler = m_Cam.transform.rotation.eulerAngles;
                    m_Cam.transform.rotation = Quaternion.Euler(new Vector3(euler.x, m_fHighlightRotateDist, euler.z));

                    float z = m_fHighlightRotateDist;
                    z *= Mathf.Deg2Rad;

                    // sin(z − π) equals −sin z, so the distance runs 0.5..4.5 with the opposite
                    // phase to the Arme map. Yaw 280 gives about 4.47, and yaw 190, reached after
                    // about 0.14 s, gives about 2.85.
                    float f = Mathf.Sin(z - Mathf.PI);
                    f = 0.5f + ((f + 1.0f) * 0.5f) * 4f;

                    Vector3 position = m_TargetUnit.gameObject.transform.position;
                    position.y += 0.5f;
                    // This distance is not stored, so Sieghart_Step_2 starts from the 1.0 seeded
                    // in Step_2.
                    gameObject.transform.position = position - m_Cam.transform.forward * f;
                }
                break;
            case eHighlightMove.Sieghart_Step_2:
                if (m_TargetUnit != null && m_TargetUnit.bValid == true && m_TargetUnit.gameObject != null)
                {
                    // The yaw falls 1500 degrees per second and is floored at −125. The distance
                    // grows 6 per second to a cap of 3, which takes about 0.33 s from 1.0.
                    m_fHighlightRotateDist -= 1500f * Time.deltaTime;
                    if (m_fHighlightRotateDist < -125f) m_fHighlightRotateDist = -125f;

                    Vector3 euler = m_Cam.transform.rotation.eulerAngles;
                    m_Cam.transform.rotation = Quaternion.Euler(new Vector3(euler.x, m_fHighlightRotateDist, euler.z));

                    Vector3 position = m_TargetUnit.gameObject.transform.position;
                    position.y += 0.8f;
                    gameObject.transform.position = position - m_Cam.transform.forward * m_fHighlightCamDist;

                    m_fHighlightCamDist += 6f * Time.deltaTime;
                    if (m_fHighlightCamDist > 3f) m_fHighlightCamDist = 3f;
                }
                break;
        }
        // Every non-CNT state reaches here, so the scripted state owns the frame whether or not it
        // moved anything.
        return true;
    }

    /// <summary>
    /// Setting m_TargetUnit is what arms the orbit: Update_BossShowMove runs on any frame where the
    /// boss is valid and no highlight state is active. An active highlight state still takes
    /// priority.
    /// </summary>
    public void ProcBossShowMove() {

        m_TargetUnit = Stage.Boss;

        // A narrow 20-degree FOV is written both as target and directly, so no FOV tween follows.
        Fov( 20f, (5f) );

        this.m_Cam.fieldOfView = 20f;

        // The orbit starts at yaw 180, matching the rotation written below.
        m_fHighlightRotateDist = 180f;

        gameObject.transform.position  = new Vector3( Stage.m_fCamStartX - Stage.m_fCurExploreDist - 0.9f, 5f, 14f );
        m_Cam.transform.rotation   = Quaternion.Euler( new Vector3( 20f, 180f, 0f ) );

    }

    private bool Update_BossShowMove() {

        if( m_TargetUnit != null && m_TargetUnit.bValid == true && m_TargetUnit.gameObject != null)
        {
            // The yaw eases toward 250 by a deltaTime fraction each frame. From 180 with a 0.02 s
            // frame, the first step reaches 181.4, and the approach slows as the gap closes.
            m_fHighlightRotateDist = Mathf.Lerp( m_fHighlightRotateDist, 250f, Time.deltaTime );

            // Only the yaw is replaced; pitch and roll are kept from the current rotation.
            Vector3 vec = new Vector3( m_Cam.transform.rotation.eulerAngles.x, m_fHighlightRotateDist, m_Cam.transform.rotation.eulerAngles.z );
            m_Cam.transform.rotation = Quaternion.Euler( vec );


            float z = m_fHighlightRotateDist;
            z *= Mathf.Deg2Rad;

            Vector3 center = Vector3.zero;
            // A dedicated centre dummy on the unit's action controller is preferred as the focus.
            // Otherwise the root position half a unit up is used.
            if( m_TargetUnit.ActCtrl.Dummy_Center != null )
            {
                center = m_TargetUnit.ActCtrl.Dummy_Center.transform.position;
            }
            else
            {
                center = m_TargetUnit.gameObject.transform.position;
                center.y += 0.5f;
            }

            float num = Mathf.Sin(z);
            // The sine of the yaw maps to a distance of 5..25. Yaw 180 gives 15 and yaw 250 gives
            // about 5.6, so the camera closes in as it swings round.
            num = 5f + ((num + 1.0f) * 0.5f) * 20f;
            m_fHighlightCamDist = num;

            gameObject.transform.position = center - m_Cam.transform.forward * num;

            return true;
        }

        // Returning false lets LateUpdate fall through to the stage check and the generic tweens.
        return false;
    }
    // --------------------------------------------------------------------------
    public static eUnitHighlightStyle   GetHighlightUnitStyle( CUnit unit )
    {
        // A null or invalid unit yields CNT, which callers treat as "no special choreography".
        if( unit == null || unit.bValid == false ) return eUnitHighlightStyle.CNT;

        // Only Elesis, Lire, Arme, Ronan and Rey come back from this mapping. Any index not listed
        // falls through to CNT.
        switch( unit.Tbl.wIdx )
        {
        case 12: case 13: case 14: case 15: case 16: case 17:   case 40009:     return eUnitHighlightStyle.Elesis;
        case 6: case 7: case 8: case 9: case 10: case 11:                       return eUnitHighlightStyle.Lire;
        case 18: case 19: case 20: case 21: case 22: case 23:                   return eUnitHighlightStyle.Arme;
        case 60: case 61: case 62: case 63: case 64:    case 65:
        case 40011:                                                             return eUnitHighlightStyle.Ronan;
        case 90: case 91: case 92: case 93: case 94:    case 95:                return eUnitHighlightStyle.Rey;

        }

        return eUnitHighlightStyle.CNT;
    }

    /// <summary>
    /// Values number upward from 0 in declaration order. CNT is last and acts as the "no scripted
    /// state" value that Update_HighlightMove tests for.
    /// </summary>
    public enum eHighlightMove
    {
        Team_Start = 0,
        Team_Step_2,

        Elesis_Start,
        Elesis_Step_2,

        Lire_Start,
        Lire_Step_2,

        Arme_Start,
        Arme_Step_2,

        Ronan_Start,
        Ronan_Step_2,

        Rey_Start,
        Rey_Step_2,

        Rin_Start,
        Rin_Step_2,

        Lupus_Start,
        Lupus_Step_2,

        Asin_Start,
        Asin_Step_2,

        Sieghart_Start,
        Sieghart_Step_2,

        CNT,
    }

    public void CanmeraMotionBlur( bool bActive, float fBlurAmount )
    {
    }
}
