/*
 * Plays a card upgrade animation as a state machine that Update advances frame by frame. It first
 * shows a start effect and hides the card's icon, grade and extra parts. It then spins back to the
 * position it had at Start, aims along the line from Target, stretches its sprite and accelerates
 * into Target. On arrival it spawns a hit effect, fades out, calls onFinished and destroys itself
 * a second later. m_fDelay serves as the wait timer for each step.
 */
using UnityEngine;

public class CpUnitUpgradeEffect : MonoBehaviour
{
    public enum eStep
    {
        eStart = 0,
        eStep_0,
        eStep_1,
        eStep_2,
        eStep_3,
        eEnd,
        CNT,
    }

    public delegate void OnFinished();

    public string strStartEffect = "UI_Card_shine";
    public string strMoveEffect = "UI_Card_Paticle_2";
    public string strHitEffect = "UI_CharCard_Hit";
    public GameObject Target;
    public GameObject Icon;
    public GameObject Grade;
    public GameObject Etc;
    private eStep m_Step;
    private Vector3 m_MoveTargetPos;
    private Vector3 m_vecPos;
    private float m_fSpeed;
    private float m_fThreshold;
    /// <summary>
    /// Public so that a start delay in seconds can be set before the first step; later steps reuse
    /// it.
    /// </summary>
    public float m_fDelay = 0.0f;
    private float m_fLife = 0.0f;
    private float m_fEffectRot = 0.0f;

    public GameObject m_effectParticle;

    public OnFinished onFinished;

    void Start()
    {
        m_Step = eStep.eStart;
        // Target's local position with z forced to -25 is the end point of the flight.
        m_MoveTargetPos = Target.transform.localPosition;
        m_MoveTargetPos.z = -25;

        // Home position that eStep_1 returns to, so the object can be moved away after Start for
        // the spin-in.
        m_vecPos = gameObject.transform.localPosition;

        // Starting flight speed in local units per second, raised every frame in eStep_3.
        m_fSpeed = 2500f;
    }

    void Update()
    {
        switch (m_Step)
        {
            case eStep.eStart:
                if (m_fDelay > 0)
                    m_fDelay -= Time.deltaTime;
                else
                {
                    GameObject uic = ResourceMgr.Instantiate("Effect", strStartEffect);
                    uic.transform.parent = this.gameObject.transform.parent;
                    uic.transform.localPosition = this.gameObject.transform.localPosition;
                    uic.transform.localScale = new Vector3(1, 1, 1);

                    SoundMgr.PlayUIEffectSound("CharUpgrade_1", 0f, 1f, -1f, eLoadType.AssetBundle);
                    SoundMgr.PlayUIEffectSound("CharUpgrade_2", 0.85f, 1f, -1f, eLoadType.AssetBundle);

                    Icon.SetActive(false);
                    Grade.SetActive(false);
                    if (Etc != null)
                        Etc.SetActive(false);

                    // The start effect is removed after 1 second, and the next step waits 0.3
                    // seconds.
                    CpDestroy.Begin(uic, 1f);

                    m_fDelay = 0.3f;
                    m_Step = eStep.eStep_0;
                }
                break;
            case eStep.eStep_0:
                if (m_fDelay > 0)
                    m_fDelay -= Time.deltaTime;
                else
                {
                    m_effectParticle = ResourceMgr.Instantiate("Effect", strMoveEffect);
                    m_effectParticle.transform.parent = this.gameObject.transform;
                    // The move particle is parented to this object so it follows the flight; it is
                    // destroyed on arrival or in OnDestroy.
                    m_effectParticle.transform.localPosition = new Vector3( 0, 0, -5 );
                    m_effectParticle.transform.localScale = new Vector3( 1, 1, 1 );

                    m_Step = eStep.eStep_1;
                }
                break;
            case eStep.eStep_1:
                if (m_fThreshold == 0)
                {
                    // Computed once per approach as 0.5% of the distance: 400 units away gives a
                    // snap threshold of 2.
                    m_fThreshold = (m_vecPos - gameObject.transform.localPosition).magnitude * 0.005f;
                }

                // Each frame covers 5.5×deltaTime of the remaining distance, about 9% at 60 fps.
                // This ease-out never quite arrives on its own, hence the snap.
                Vector3 vecEffectMove = Vector3.Lerp(gameObject.transform.localPosition, m_vecPos, 5.5f * Time.deltaTime);
                bool bEqual = false;
                if (m_fThreshold >= Vector3.Magnitude(vecEffectMove - m_vecPos))
                {
                    vecEffectMove = m_vecPos;
                    bEqual = true;
                }
                gameObject.transform.localPosition = vecEffectMove;
                // Spins about z at 400 degrees per second while approaching.
                m_fEffectRot -= 400f * Time.deltaTime;
                Vector3 rotQ = new Vector3(gameObject.transform.localRotation.x, gameObject.transform.localRotation.y, m_fEffectRot);
                gameObject.transform.localRotation = Quaternion.Euler(rotQ);

                if (bEqual)
                {
                    m_Step = eStep.eStep_2;
                    m_fDelay = 1f;
                    m_fThreshold = 0f;

                    Vector3 vecProgress = gameObject.transform.localPosition - m_MoveTargetPos;
                    // Turns the object to the angle, in degrees, of the vector from Target to
                    // itself before the dash.
                    float nAngle = Mathf.Atan2(vecProgress.y, vecProgress.x);
                    nAngle = nAngle * Mathf.Rad2Deg;

                    rotQ = new Vector3(gameObject.transform.localRotation.x, gameObject.transform.localRotation.y, nAngle);
                    gameObject.transform.localRotation = Quaternion.Euler(rotQ);
                }
                break;
            case eStep.eStep_2:
                {
                    if (m_fDelay > 0)
                        m_fDelay -= Time.deltaTime;
                    else
                    {
                        // The first UISprite child stretches to 5× width and half height over 0.1
                        // seconds before the dash starts.
                        GameObject go = gameObject.GetComponentInChildren<UISprite>().gameObject;
                        Vector3 vecScale = go.transform.localScale;
                        vecScale.y *= 0.5f;
                        vecScale.x *= 5f;
                        TweenScale.Begin(go, 0.1f, vecScale);

                        m_Step = eStep.eStep_3;
                    }
                }
                break;
            case eStep.eStep_3:
                Vector3 vecDirc = m_MoveTargetPos - gameObject.transform.localPosition;
                vecDirc.Normalize();

                Vector3 vecForwadMove = vecDirc * m_fSpeed * Time.deltaTime;
                Vector3 vecTotaleMove = gameObject.transform.localPosition + vecForwadMove;

                // Speed grows by 7 times its value per second: at 2500 and 60 fps, the first frame
                // adds about 292.
                m_fSpeed += m_fSpeed * 7f * Time.deltaTime;

                float fAfterDist = Vector3.Distance(vecTotaleMove, m_MoveTargetPos);
                float fCurDist = Vector3.Distance(gameObject.transform.localPosition, m_MoveTargetPos);

                bEqual = false;
                // A next position farther from Target means it has been passed, so the object
                // snaps to Target instead of overshooting.
                if (fAfterDist > fCurDist)
                {
                    vecTotaleMove = m_MoveTargetPos;
                    bEqual = true;
                }
                gameObject.transform.localPosition = vecTotaleMove;

                if (bEqual)
                {
                    Destroy(m_effectParticle);
                    m_effectParticle = null;

                    m_Step = eStep.eEnd;
                    m_fThreshold = 0.0f;
                    GameObject go = gameObject.GetComponentInChildren<UISprite>().gameObject;
                    Vector3 vecScale = go.transform.localScale;
                    vecScale.x *= 0.2f;
                    TweenScale.Begin(go, 0.1f, vecScale);
                    // The sprite narrows to 20% width while the whole object fades to alpha 0 in
                    // 0.1 seconds; the object itself lives one more second.
                    TweenAlpha.Begin(this.gameObject, 0.1f, 0f);
                    m_fLife = 1f;
                    GameObject uic = ResourceMgr.Instantiate("Effect", strHitEffect);
                    uic.transform.parent = this.gameObject.transform.parent;
                    uic.transform.localPosition = this.gameObject.transform.localPosition;
                    uic.transform.localScale = new Vector3(1, 1, 1);

                    CpDestroy.Begin(uic, 2f);

                    // onFinished runs at impact, not when the object is destroyed.
                    if (onFinished != null)
                    {
                        onFinished();
                    }
                }
                break;
            case eStep.eEnd:
                if (m_fLife > 0)
                    m_fLife -= Time.deltaTime;
                else
                {
                    Destroy(gameObject);
                    // CNT matches no case, so nothing more runs while Destroy completes.
                    m_Step = eStep.CNT;
                }
                break;
        }
    }

    /// <summary>
    /// Removes the move particle if the object is destroyed mid-flight.
    /// </summary>
    void OnDestroy()
    {
        Destroy(m_effectParticle);
        m_effectParticle = null;
    }
}
