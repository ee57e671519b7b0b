/*
 * Spawns projectiles for attacks and skills and drives them until they finish. FireBullets reads
 * the skill table to choose the bullet count, spawn positions and directions, calls FireBullet for
 * each bullet, and in an instanced raid sends a packet per shot. FireBullet creates the effect
 * object, attaches a CpBullet, and fills it with copies of the act result, one per hit. Update
 * moves each bullet by target type, finds units to hit, applies damage through ProcBulletHit, and
 * destroys the object when hits are done, range is exceeded or its lifetime passes. A static list
 * of live bullets serves ClearAll and CheckMyBullet, and OnDestroy keeps that list current.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Groups the same arguments a FireBullets call takes: act result, effect code, speed and delay.
/// </summary>
public class CBulletReserve
{
    public CActResult actResult = null;
    public string code = null;
    public float fSpeed = 0.0f;
    public float fDelay = 0.0f;
}

// CpBullet class
public class CpBullet : MonoBehaviour
{
	// Initial Member Variable
    public float m_fFirstHitDelay = 0.0f;
    /// <summary>
    /// Absolute Time.time before which the Hit state waits. It is set from m_fFirstHitDelay on
    /// arrival, from m_fHitDelay between hits, and from m_fDestroyDelay after the last hit.
    /// </summary>
    private float m_fHitTime = 0.0f;
    public float m_fDestroyDelay = 0.0f;


    // Member Variable
    // OnFireBullet() Member Variable
    public eStyle m_Style = eStyle.Normal;

    /// <summary>
    /// Actor that fired the bullet. The Hit state overwrites it with the actor of each hit it
    /// delivers.
    /// </summary>
    [HideInInspector]
    public CUnit m_Unit = null;
    [HideInInspector]
    public CSkillData m_SkillTbl = null;

    /// <summary>
    /// One entry per pending hit, each copied from the firing act result. Index 0 is the next hit,
    /// and area checks write the found unit into its target field.
    /// </summary>
    public List<CActResult> m_ActResultList = new List<CActResult>();

    public string m_DestEffect = null;

    [HideInInspector]
    public eTargetType m_eTargetType = eTargetType.ToTarget;
    [HideInInspector]
    public eFirePattern m_eFirePattern = eFirePattern.To90;

    /// <summary>
    /// Collision radius, compared with CUnit.Distance between the bullet and each unit.
    /// </summary>
    [HideInInspector]
    public float m_fRadius = 0.0f;
    /// <summary>
    /// Total distance moved by the straight-moving types. Update compares it with m_fDisLimit.
    /// </summary>
    [HideInInspector]
    public float m_fCurMoveDist = 0.0f;

    [HideInInspector]
    public float m_fCurRotate = 0.0f;
    /// <summary>
    /// Absolute Time.time deadline from the table's destroy time. Zero means the bullet has no
    /// lifetime limit.
    /// </summary>
    [HideInInspector]
    public float m_fDestroyTime = 0.0f;
    /// <summary>
    /// Zero makes a direction bullet stop at its first hit. Any other value lets it keep flying,
    /// and m_aHitted stops it hitting the same unit twice.
    /// </summary>
    [HideInInspector]
    public int m_nPenetrate = 0;

    /// <summary>
    /// World units per second along m_vDir.
    /// </summary>
    float m_fSpeed = 1.0f;

    eMoveState m_eState = eMoveState.CNT;

    /// <summary>
    /// Number of hits delivered in the Hit state, one per m_fHitDelay. FireBullet also uses it to
    /// multiply the hit maximum, and collision stops set it to 0.
    /// </summary>
    public int m_nHitCnt = 1;
    public float m_fHitDelay = 0.1f;

    [HideInInspector]
    public Vector3 m_vDir = Vector3.zero;
    /// <summary>
    /// Maximum travel distance from the table. Zero or a negative value means there is no distance
    /// limit.
    /// </summary>
    [HideInInspector]
    public float m_fDisLimit = -1;

    /// <summary>
    /// Reused buffer for area-skill target selection, cleared before each use.
    /// </summary>
    [HideInInspector]
    public List<CUnit> m_aTempTargets = new List<CUnit>();
    /// <summary>
    /// Units already hit by this bullet, reset when FireBullet sets it up.
    /// </summary>
    [HideInInspector]
    public List<CUnit> m_aHitted = new List<CUnit>();

    // Member Variable Type
    // Type : eTargetType
    public enum eTargetType
    {
        ToTarget,
        ToTargetDirection,
        ToDirection,
        ToTargetArround,
        TimeBomb,
        Trap,
        CNT
    }

    // Type : eFirePattern
    public enum eFirePattern
    {
        To90,
        To120,
        ToCircle,
        ToTwoCircle,
        ToRandomPos,
        ToTargetPos,
        CNT
    }

    // Type : eMoveState
    public enum eMoveState
    {
        Move,
        Stop,
        Hit,
        CNT
    }

    public enum eStyle
    {
        Normal,
        OnTheLand,
        CNT
    }

    //=======================================================================================
    // Class Method
    //=======================================================================================
    private static List<CpBullet> m_aBulletList = new List<CpBullet>();
    /// <summary>
    /// m_aBulletList holds every CpBullet that FireBullet set up. Destroy takes effect at the end
    /// of the frame, so the OnDestroy removals do not disturb this loop, and the list is already
    /// cleared by then.
    /// </summary>
    public static void ClearAll()
    {
        for (int i = 0; i < m_aBulletList.Count; i++)
        {
            Destroy(m_aBulletList[i].gameObject);
        }
        m_aBulletList.Clear();
    }

    public static void FireBullets(CActResult actResult, string code, float fSpeed = 8.0f, float fDelay = 0.0f)
    {
        // A positive delay defers the whole call. The coroutine runs on Main.Instance, so it
        // outlives any bullet object.
        if (fDelay > 0.0f)
        {
            Main.Instance.StartCoroutine(FireBulletsDelay(actResult, code, fSpeed, fDelay));
        }
        else
        {
            // Only ToDirection, Trap and TimeBomb use the table's bullet count. For example,
            // nBulletCnt 5 gives five ToDirection bullets but only one ToTarget bullet.
            int nCount = 1;
            if (actResult.skillTbl != null &&
                actResult.skillTbl.nBulletCnt > 0)
            {
                if (actResult.skillTbl.nBulletType == (int)eTargetType.ToDirection ||
                    actResult.skillTbl.nBulletType == (int)eTargetType.Trap ||
                    actResult.skillTbl.nBulletType == (int)eTargetType.TimeBomb)
                {
                    nCount = actResult.skillTbl.nBulletCnt;
                }
            }

            // Without a skill table, as for a basic attack, the bullet homes on its target with no
            // fire pattern and no distance limit.
            eTargetType eType = eTargetType.ToTarget;
            eFirePattern eFireType = eFirePattern.CNT;
            float fDistance = 0.0f;
            if (actResult.skillTbl != null)
            {
                eType = (eTargetType)actResult.skillTbl.nBulletType;
                eFireType = (eFirePattern)actResult.skillTbl.nBulletFireType;
                fDistance = actResult.skillTbl.fBulletDistance;
            }

            // ToTargetPos always fires a single bullet, whatever count the type allowed.
            if (eFireType == eFirePattern.ToTargetPos)
            {
                nCount = 1;
            }

            for (int i = 0; i < nCount; i++)
            {
                Vector3 vPos = Vector3.zero;
                Vector3 vDir = Vector3.zero;

                switch (eFireType)
                {
                    // Picks a ground point at a random distance up to fDistance from the actor, in
                    // a random direction. The angle is passed in radians.
                    case eFirePattern.ToRandomPos:
                        {
                            float fDistnaceRand = UnityEngine.Random.Range(0.0f, fDistance);
                            float fAngleRand = UnityEngine.Random.Range(0.0f, 360.0f);

                            vDir = actResult.actor.Forward;
                            vDir.Normalize();

                            Utility.Rotate_Y(ref vDir, (Mathf.Deg2Rad * fAngleRand));

                            vPos = actResult.actor.gameObject.transform.position;
                            vPos.y = 0.0f;

                            vPos += (vDir * fDistnaceRand);
                        }
                        break;
                    case eFirePattern.ToTargetPos:
                        // The bullet lands at the target's ground position. With no target, vPos
                        // stays at the world origin.
                        if (actResult.target != null)
                        {
                            vPos = actResult.target.gameObject.transform.position;
                            vPos.y = 0.0f;
                        }
                        break;
                }

                float fAngleGap = 0.0f;
                switch (eType)
                {
                    case eTargetType.ToTargetDirection:
                        // Aims from the actor's fire dummy to the target's centre dummy, flattened
                        // onto the ground plane.
                        vDir = actResult.target.ActCtrl.Dummy_Center.transform.position - actResult.actor.ActCtrl.Dummy_Fire.transform.position;
                        vDir.y = 0.0f;
                        vDir.Normalize();
                        break;
                    case eTargetType.ToDirection:
                        switch (eFireType)
                        {
                            case eFirePattern.To90:
                                // Fan spread. For example, 3 bullets give a gap of 30 and angles
                                // -45, -15 and 15 from the actor's forward. The last bullet sits
                                // one gap short of +45.
                                fAngleGap = 90.0f / nCount;
                                vDir = actResult.actor.Forward;
                                Utility.Rotate_Y(ref vDir, (Mathf.Deg2Rad * ((fAngleGap * i) - 45.0f)));
                                vDir.Normalize();
                                break;
                            case eFirePattern.To120:
                                fAngleGap = 120.0f / nCount;
                                vDir = actResult.actor.Forward;
                                Utility.Rotate_Y(ref vDir, (Mathf.Deg2Rad * ((fAngleGap * i) - 60.0f)));
                                vDir.Normalize();
                                break;
                            case eFirePattern.ToCircle:
                                // Even ring. For example, 4 bullets go out at 0, 90, 180 and 270
                                // degrees.
                                fAngleGap = 360.0f / nCount;
                                vDir = actResult.actor.Forward;
                                Utility.Rotate_Y(ref vDir, (Mathf.Deg2Rad * (fAngleGap * i)));
                                vDir.Normalize();
                                break;
                            default:
                                // Any other pattern fires straight ahead, flattened onto the
                                // ground plane.
                                vDir = actResult.actor.Forward;
                                vDir.y = 0.0f;
                                vDir.Normalize();
                                break;
                        }
                        break;
                }

                FireBullet(actResult,
                    code,
                    fSpeed,
                    vPos,
                    vDir);

                // A packet is sent only inside an instanced raid (index not -1) and only for
                // actors flagged to send. It carries the same position and direction just passed
                // to FireBullet.
                if (RealTimeRaid.m_nIndunIdx != -1 && actResult.actor != null && actResult.actor.m_bSendPacket)
				{ 
					NETWORK.Protocol.ACT_FIRE_BULLET_REQ_C_TO_S act_packet 	= new NETWORK.Protocol.ACT_FIRE_BULLET_REQ_C_TO_S(true );

					act_packet.nIndunIdx										= RealTimeRaid.m_nIndunIdx;
					// Unit indices are cast to a byte for the packet.
					act_packet.byActorIdx 										= (byte)RealTimeRaid.GetUnitIdx(actResult.actor);
					act_packet.byCurHit											= actResult.DmgInfo.byCurHit;
					act_packet.byHitCntMax 										= actResult.DmgInfo.byHitCntMax;
					act_packet.byTargetIdx 										= (byte)RealTimeRaid.GetUnitIdx(actResult.target);
					act_packet.bySkillIdx 										= actResult.bySkillIdx;

					act_packet.aPos[0]											= vPos.x;
					act_packet.aPos[1]											= vPos.y;
					act_packet.aPos[2]											= vPos.z;

					act_packet.aDir[0]											= vDir.x;
					act_packet.aDir[1]											= vDir.y;
					act_packet.aDir[2]											= vDir.z;

					NETWORK.Net.Send(NETWORK.LINE.BATTLE, NETWORK.Protocol.MSGT.BATTLE, 5, act_packet );
				}
            }
        }
    }

    /// <summary>
    /// WaitForSeconds counts scaled time. FireBullets is then called again with zero delay so it
    /// takes the immediate path.
    /// </summary>
    public static IEnumerator FireBulletsDelay(CActResult actResult, string code, float fSpeed, float fDelay)
    {
        yield return new WaitForSeconds(fDelay);

        FireBullets(actResult, code, fSpeed, 0.0f);

        yield return null;
    }

    public static void FireBullet(CActResult actResult,
        string strEffect,
		float fSpeed,
        Vector3 vPos,
        Vector3 vDir)
	{
		// The table is read again here because FireBullet is also public. vPos is used only by
		// TimeBomb and Trap; other types spawn at the actor's fire dummy.
		eTargetType eType = eTargetType.ToTarget;
        eFirePattern eFireType = eFirePattern.CNT;
        float fDistance = 0.0f;
        if (actResult.skillTbl != null)
        {
            eType = (eTargetType)actResult.skillTbl.nBulletType;
            eFireType = (eFirePattern)actResult.skillTbl.nBulletFireType;
            fDistance = actResult.skillTbl.fBulletDistance;
        }

        CpEffectCtrl effect = null;
        switch (eType)
        {
            case eTargetType.TimeBomb:
            case eTargetType.Trap:
                effect = EffectMgr.CreateEffect(strEffect, vPos);
                break;
            default:
                effect = EffectMgr.CreateBulletEffect(strEffect, actResult.actor.ActCtrl.Dummy_Fire);
                break;
        }
		
		// Without an effect, nothing is fired: no sound plays and nothing is added to the bullet
		// list.
		if (effect == null)
		{
			return;
		}
		
		// The effect is kept looping. The bullet ends it through CpEffectCtrl.End when it
		// finishes.
		effect.bLoop = true;

        // A CpBullet already on the effect object is reused, so its public values such as
        // m_nHitCnt, m_fHitDelay, m_Style and m_DestEffect come from that object.
        CpBullet scrp = effect.gameObject.GetComponent<CpBullet>();
        if (scrp == null)
        {
            scrp = effect.gameObject.AddComponent<CpBullet>();
        }

        switch (eType)
        {
            case eTargetType.TimeBomb:
            case eTargetType.Trap:
                break;
            default:
                // Moving bullets take the actor's scale. TimeBomb and Trap keep the scale they
                // spawned with.
                effect.gameObject.transform.localScale = actResult.actor.gameObject.transform.localScale;
                break;
        }

        // Example: byHitCntMax 2 with m_nHitCnt 3 gives three queued copies, each carrying 6 as
        // its maximum.
        byte byOrgHitCntMax = actResult.DmgInfo.byHitCntMax;
        for (int i = 0; i < scrp.m_nHitCnt; i++)
        {
            // This writes into the caller's actResult; it is restored after the loop, so later
            // bullets in the same FireBullets loop start from the original value again.
            actResult.DmgInfo.byHitCntMax = (byte)(byOrgHitCntMax * scrp.m_nHitCnt);

            scrp.m_ActResultList.Add(new CActResult(actResult));
        }
        actResult.DmgInfo.byHitCntMax = byOrgHitCntMax;
        scrp.m_Unit = actResult.actor;

        scrp.m_fSpeed = fSpeed;
        scrp.m_eState = eMoveState.Move;
        scrp.m_fCurMoveDist = 0.0f;
        scrp.m_fCurRotate = 0.0f;
        // Per-flight state is reset because the component may come from a reused object.
        scrp.m_aHitted.Clear();

        scrp.m_eTargetType = eType;
        // A table value outside the enum's range falls back to homing on the target.
        if (scrp.m_eTargetType < eTargetType.ToTarget ||
            scrp.m_eTargetType >= eTargetType.CNT)
        {
            scrp.m_eTargetType = eTargetType.ToTarget;
        }

        scrp.m_eFirePattern = eFireType;

        scrp.m_fDisLimit = fDistance;

        if (actResult.skillTbl != null)
        {
            scrp.m_fRadius = actResult.skillTbl.fBulletSize;

            scrp.m_nPenetrate = actResult.skillTbl.nBulletPenetrate;

            if (actResult.skillTbl.fBulletDestroyTime > 0.0f)
            {
                // The lifetime is turned into an absolute deadline so Update can compare it with
                // Time.time.
                scrp.m_fDestroyTime = Time.time + actResult.skillTbl.fBulletDestroyTime;
            }
        }

        // 발사 방향
        if (scrp.m_Style == eStyle.OnTheLand)
        {
            // OnTheLand bullets are dropped to ground height at spawn.
            effect.gameObject.transform.position = new Vector3(effect.gameObject.transform.position.x,
                0.0f,
                effect.gameObject.transform.position.z);
        }
        
        // Normalizing a zero vector leaves it zero. Homing bullets recompute m_vDir every frame
        // anyway.
        scrp.m_vDir = vDir;
        scrp.m_vDir.Normalize();

        if (actResult.skillTbl != null)
        {
            // The table's bullet sound is used when there is a table; otherwise the actor's own
            // bullet fire sound plays.
            SoundMgr.PlayGameEffectSound(actResult.skillTbl.bulletSound, 0.0f, 1f, -1, eLoadType.AssetBundle);
        }
        else
        {
            SoundMgr.PlayGameEffectSound(actResult.actor.Tbl.BulletFireSound, 0.0f, 1f, -1, eLoadType.AssetBundle);
        }

        // Bullet 리스트에 추가
        m_aBulletList.Add(scrp);
	}

    /// <summary>
    /// Returns the first live bullet whose first pending act result belongs to unit. A bullet with
    /// an empty pending list, such as one that delivered all its hits, is not counted.
    /// </summary>
    public static CpBullet CheckMyBullet(CUnit unit)
    {
        for (int i = 0; i < m_aBulletList.Count; i++)
        {
            if (m_aBulletList[i].m_ActResultList.Count > 0)
            {
                if (m_aBulletList[i].m_ActResultList[0].actor != null &&
                    m_aBulletList[i].m_ActResultList[0].actor == unit)
                {
                    return m_aBulletList[i];
                }
            }
        }

        return null;
    }
    //=======================================================================================


    //=======================================================================================
    // Method
    //=======================================================================================
    void Update()
    {
        // A homing bullet whose target is missing or invalid is destroyed at once, without
        // hitting.
        if (m_eState == eMoveState.Move)
        {
            if (m_eTargetType == eTargetType.ToTarget)
            {
                if (m_ActResultList.Count == 0 ||
                    m_ActResultList[0].target == null ||
                    m_ActResultList[0].target.bValid == false)
                {
                    Destroy(this.gameObject);
                    return;
                }
            }
        }

        // Saved so the destination effect can tell the frame on which the bullet switched from
        // Move to Hit.
        eMoveState eOrgState = m_eState;
        // Move
        if (m_eState == eMoveState.Move)
        {
            Vector3 vecTemp = this.gameObject.transform.position;

            // 방향
            Vector3 vecTarget = Vector3.zero;
            Vector3 vecDir = Vector3.zero;
            Vector3 vecAdd = Vector3.zero;
            switch (m_eTargetType)
            {
                case eTargetType.ToTarget:
                    // Re-aims every frame at the target's centre dummy, so the bullet follows a
                    // moving target.
                    vecTarget = m_ActResultList[0].target.ActCtrl.Dummy_Center.transform.position;

                    if (m_Style == eStyle.OnTheLand)
                    {
                        vecTemp.y = 0.0f;
                        vecTarget.y = 0.0f;
                    }

                    m_vDir = vecTarget - vecTemp;
                    m_vDir.Normalize();
                    break;
            }

            switch (m_eTargetType)
            {
                case eTargetType.ToTarget:
                case eTargetType.ToTargetDirection:
                case eTargetType.ToDirection:
                    // The step is speed times deltaTime. For example, speed 8 at 60 frames per
                    // second moves about 0.133 units per frame.
                    vecDir = m_vDir * m_fSpeed * Time.deltaTime;
                    vecAdd = vecTemp + vecDir;
                    m_fCurMoveDist += Vector3.Distance(Vector3.zero, vecDir);
                    break;
                case eTargetType.ToTargetArround:
                    break;
                case eTargetType.TimeBomb:
                case eTargetType.Trap:
                    break;
            }

            switch (m_eTargetType)
            {
                case eTargetType.ToTarget:
                    {
                        float fAddDis = Vector3.Distance(vecAdd, vecTarget);
                        float fOrgDis = Vector3.Distance(vecTemp, vecTarget);
                        // Arrival is detected as overshoot. From 0.05 away, a 0.133 step would end
                        // 0.083 away, which is farther, so the bullet snaps onto the target and
                        // switches to Hit.
                        if (fAddDis > fOrgDis)
                        {
                            this.gameObject.transform.position = vecTarget;
                            m_eState = eMoveState.Hit;
                        }
                        else
                        {
                            this.gameObject.transform.position = vecAdd;
                        }
                        break;
                    }
                case eTargetType.ToTargetDirection:
                case eTargetType.ToDirection:
                case eTargetType.ToTargetArround:
                    {
                        // Hits the first valid unit inside m_fRadius that has not been hit before.
                        // The break limits this to one hit per frame.
                        int nUnitCount = UnitMgr.GetUnitCnt();
                        CUnit target = null;

                        for (int i = 0; i < nUnitCount; i++)
                        {
                            target = UnitMgr.GetUnitAt(i);
                            if (target == null ||
                                target.bValid == false ||
                                target.m_nCurHealth <= 0)
                            {
                                continue;
                            }

                            // Basic attacks filter with the firing unit's CanAttackTarget; skills
                            // filter with SkillSys.IsValidSkillTarget.
                            if (m_ActResultList[0].skillTbl == null)
                            {
                                if (false == m_Unit.CanAttackTarget(target))
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                if (false == SkillSys.IsValidSkillTarget(m_ActResultList[0].actor, target, m_ActResultList[0].skillTbl))
                                {
                                    continue;
                                }
                            }

                            float fTargetDis = CUnit.Distance(this.gameObject.transform.position, target.gameObject.transform.position);
                            if (m_fRadius >= fTargetDis &&
                                false == m_aHitted.Contains(target))
                            {
                                // 타겟 설정
                                m_ActResultList[0].target = target;

                                // 히트
                                ProcBulletHit(m_ActResultList[0]);

                                m_aHitted.Add(target);

                                // Without penetration the bullet stops. Zeroing the hit count and
                                // clearing the list send the Hit block straight to removal once
                                // m_fHitTime passes.
                                if (m_nPenetrate == 0)
                                {
                                    m_eState = eMoveState.Hit;
                                    m_nHitCnt = 0;
                                    m_ActResultList.Clear();
                                }

                                break;
                            }
                        }

                        // Position still advances on the frame of a hit.
                        this.gameObject.transform.position = vecAdd;
                        break;
                    }
                case eTargetType.Trap:
                    {
                        // Unlike the direction types, a trap hits every valid unit in range in the
                        // same frame, with no m_aHitted check. Any hit switches it to Hit and
                        // clears its pending list.
                        bool bFind = false;

                        int nUnitCount = UnitMgr.GetUnitCnt();
                        CUnit target = null;

                        for (int i = 0; i < nUnitCount; i++)
                        {
                            target = UnitMgr.GetUnitAt(i);
                            if (target == null ||
                                target.bValid == false ||
                                target.m_nCurHealth <= 0)
                            {
                                continue;
                            }

                            if (m_ActResultList[0].skillTbl == null)
                            {
                                if (false == m_Unit.CanAttackTarget(target))
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                if (false == SkillSys.IsValidSkillTarget(m_Unit , target, m_ActResultList[0].skillTbl))
                                {
                                    continue;
                                }
                            }

                            float fTargetDis = CUnit.Distance(this.gameObject.transform.position, target.gameObject.transform.position);
                            if (m_fRadius >= fTargetDis)
                            {
                                // 타겟 설정
                                m_ActResultList[0].target = target;

                                // 히트
                                ProcBulletHit(m_ActResultList[0]);

                                m_eState = eMoveState.Hit;
                                m_nHitCnt = 0;
                                bFind = true;
                            }
                        }

                        if (bFind == true)
                        {
                            m_ActResultList.Clear();
                        }
                        break;
                    }
            }

            // TimeBomb and Trap keep their spawned rotation; all other types turn to face their
            // travel direction.
            switch (m_eTargetType)
            {
                case eTargetType.TimeBomb:
                case eTargetType.Trap:
                    break;
                default:
                    if (m_vDir != Vector3.zero)
                    {
                        this.gameObject.transform.rotation = Quaternion.LookRotation(m_vDir);
                    }
                    break;
            }

            // Dest Effect
            if (m_DestEffect != null &&
                m_DestEffect != string.Empty)
            {
                // Runs only on the frame the bullet first enters Hit. It spawns a non-looping
                // destination effect, hides the active children, and starts the first-hit delay.
                if (eOrgState == eMoveState.Move &&
                    m_eState == eMoveState.Hit)
                {
                    CpEffectCtrl DestEffectCtrl = EffectMgr.CreateEffect(m_DestEffect, this.gameObject.transform.position);
                    if (DestEffectCtrl != null &&
                        DestEffectCtrl.bLoop == true)
                    {
                        DestEffectCtrl.bLoop = false;
                    }

                    for (int i = 0; i < this.gameObject.transform.childCount; i++)
                    {
                        if (NGUITools.GetActive(this.gameObject.transform.GetChild(i).gameObject) == true)
                        {
                            this.gameObject.transform.GetChild(i).gameObject.SetActive(false);
                        }
                    }

                    m_fHitTime = Time.time + m_fFirstHitDelay;
                }
            }
        }

        // Hit
        if (m_eState == eMoveState.Hit)
        {
            // No hit is delivered and no removal happens until m_fHitTime passes.
            if (m_fHitTime > Time.time)
            {
                return;
            }

            // Delivers one queued hit per pass. For example, m_nHitCnt 3 with m_fHitDelay 0.1 hits
            // at t, t+0.1 and t+0.2, then waits m_fDestroyDelay before removal.
            if (m_ActResultList.Count > 0)
            {
                // Refreshed from the hit being delivered; the highlight checks below use these
                // values.
                m_Unit = m_ActResultList[0].actor;
                m_SkillTbl = m_ActResultList[0].skillTbl;

                ProcBulletHit(m_ActResultList[0]);
                m_ActResultList.RemoveAt(0);

                m_fHitTime = Time.time + m_fHitDelay;
                --m_nHitCnt;

                if (m_nHitCnt <= 0)
                {
                    m_fHitTime = Time.time + m_fDestroyDelay;
                }
            }

            if (m_nHitCnt <= 0)
            {
                if (m_fHitTime > Time.time)
                {
                    return;
                }

                // While this unit is highlighted, the highlight ends when the bullet belongs to
                // the highlighted skill and the unit is no longer playing that skill's animation.
                // Solo highlights check slot 6; team highlights check skill index 0 or 1.
                if (m_Unit != null)
                {
                    // 아군 하이라이트: 'GamePage.cs > OnHighlight', 'Stage.cs > ProcHighlight'
                    if (Stage.m_eHighlight != eHighlight.CNT &&
                        Stage.m_HighlightUnit == m_Unit)
                    {
                        if (Stage.m_eHighlightType == eHighlightType.Solo &&
                            m_Unit.ActCtrl.CurAniType != eAniType.Skill_6 &&
                            m_SkillTbl != null && m_SkillTbl == m_Unit.Info.aSkill[6].tbl)
                        {
                            Stage.ProcHighlight(eHighlight.End, null, eHighlightType.Solo);
                        }
                        else if ((Stage.m_eHighlightType >= eHighlightType.Team_2 && Stage.m_eHighlightType <= eHighlightType.Team_5) &&
                            m_SkillTbl != null && Stage.m_byHighlightSkillIdx >= 0 && Stage.m_byHighlightSkillIdx < 7 &&
                            m_SkillTbl == m_Unit.Info.aSkill[Stage.m_byHighlightSkillIdx].tbl)
                        {
                            if (Stage.m_byHighlightSkillIdx == 0 &&
                                m_Unit.ActCtrl.CurAniType != eAniType.Skill_0)
                            {
                                Stage.ProcHighlight(eHighlight.End, null, eHighlightType.Solo);
                            }
                            else if (Stage.m_byHighlightSkillIdx == 1 &&
                                m_Unit.ActCtrl.CurAniType != eAniType.Skill_1)
                            {
                                Stage.ProcHighlight(eHighlight.End, null, eHighlightType.Solo);
                            }
                        }
                    }

                    // When no live bullet still holds pending hits from this unit, and the unit is
                    // not casting, attacking, using a skill or running, its battle flag is
                    // cleared.
                    if (CheckMyBullet(m_Unit) == null)
                    {
                        if (m_Unit.m_bBattle == true)
                        {
                            if (m_Unit.UnitState != eUnitState.Casting &&
                                m_Unit.UnitState != eUnitState.Attack &&
                                m_Unit.UnitState != eUnitState.Skill &&
                                m_Unit.UnitState != eUnitState.Run)
                            {
                                m_Unit.m_bBattle = false;
                            }
                        }
                    }
                }

                CpEffectCtrl ctrl = this.gameObject.GetComponent<CpEffectCtrl>();
                if (ctrl != null)
                {
                    ctrl.End();
                }

                Destroy(this.gameObject);

                return;
            }
        }

        // The range limit applies in any state and is checked after this frame's movement.
        if (m_fDisLimit > 0.0f)
        {
            if (m_fCurMoveDist > m_fDisLimit)
            {
                CpEffectCtrl ctrl = this.gameObject.GetComponent<CpEffectCtrl>();
                if (ctrl != null)
                {
                    ctrl.End();
                }

                Destroy(this.gameObject);
                return;
            }
        }

        if (m_fDestroyTime > 0.0f)
        {
            if (m_fDestroyTime < UnityEngine.Time.time)
            {
                // At the deadline, TimeBomb and Trap hit every valid unit in radius once, using
                // m_aHitted. Other types simply vanish.
                switch (m_eTargetType)
                {
                    case eTargetType.TimeBomb:
                    case eTargetType.Trap:
                        {
                            int nUnitCount = UnitMgr.GetUnitCnt();
                            CUnit target = null;

                            for (int i = 0; i < nUnitCount; i++)
                            {
                                target = UnitMgr.GetUnitAt(i);
                                if (target == null ||
                                    target.bValid == false ||
                                    target.m_nCurHealth <= 0)
                                {
                                    continue;
                                }

                                if (m_ActResultList[0].skillTbl == null)
                                {
                                    if (false == m_Unit.CanAttackTarget(target))
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    if (false == SkillSys.IsValidSkillTarget(m_Unit, target, m_ActResultList[0].skillTbl))
                                    {
                                        continue;
                                    }
                                }

                                float fTargetDis = CUnit.Distance(this.gameObject.transform.position, target.gameObject.transform.position);
                                if (m_fRadius >= fTargetDis &&
                                    false == m_aHitted.Contains(target))
                                {
                                    // 타겟 설정
                                    m_ActResultList[0].target = target;

                                    // 히트
                                    ProcBulletHit(m_ActResultList[0]);

                                    m_aHitted.Add(target);
                                }
                            }
                        }
                        break;
                }

                CpEffectCtrl ctrl = this.gameObject.GetComponent<CpEffectCtrl>();
                if (ctrl != null)
                {
                    ctrl.End();
                }

                Destroy(this.gameObject);
                return;
            }
        }
    }

    /// <summary>
    /// The branch is chosen from the first queued act result's skill table, while the actor, target
    /// and hit counters come from result.
    /// </summary>
    public void ProcBulletHit(CActResult result)
    {
        if (result == null)
        {
            return;
        }

        // 기본 공격
        if (m_ActResultList[0].skillTbl == null)
        {
            // A basic attack hits result's target only.
            CUnit.ProcSendActAttackHit(result.actor, result.target, result.DmgInfo.byHitCntMax, result.DmgInfo.byCurHit);
        }
        else
        {
            // 범위 스킬
            if (m_ActResultList[0].skillTbl.fSkillSize > 0.0f)
            {
                Vector3 vTargetPos = Vector3.zero;
                m_aTempTargets.Clear();
                CUnit.SelectSkillTargets(result.actor, result.skillTbl, m_aTempTargets, ref vTargetPos, false, true);

				CUnit.ProcSendActSkillHit( result.actor, m_aTempTargets, result.bySkillIdx, result.skillTbl, result.DmgInfo.byHitCntMax, result.DmgInfo.byCurHit);
            }
            else
            {
                // A single-target skill hits result's target only.
                CUnit.ProcSendActSkillHit(result.actor, result.target, result.bySkillIdx, result.skillTbl, result.DmgInfo.byHitCntMax, result.DmgInfo.byCurHit);
            }
        }
    }
    //=======================================================================================

    //=======================================================================================
    // Delegate
    //=======================================================================================
    private void OnDestroy()
    {
        // Keeps the static list matched to live objects, whatever destroyed this one.
        m_aBulletList.Remove(this);
    }
    //=======================================================================================
}
