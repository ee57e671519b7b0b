/*
 * Plays a staged item-upgrade effect: a flash ring, a particle attached to the orb, the orb easing
 * back to where it stood, spinning, then flying straight onto Target and bursting. Play()
 * snapshots the start and target positions and arms the first stage. Update() then advances m_Step
 * one stage at a time, and most stages first wait out m_fDelay. After the particle is spawned the
 * machine parks in CNT until Move() is called. onFinished fires on the landing frame, and the
 * object destroys itself one second later.
 */
using UnityEngine;

/* Module        : 아이템 승급 이펙트-UI
 * Date          : 2015-10-02 
 * Update        : 2015-10-14 (Sketch Ver.)
 * */

public class CpItemUpgradeEfx : MonoBehaviour {
    public delegate void OnFinished();

    /// <summary>
    /// Stages run eStart, eStep_0, then, after Move(), eStep_1, eStep_2, eStep_3 and eEnd; CNT has
    /// no case in Update and serves as the idle state.
    /// </summary>
    public enum eStep
    {
        eStart = 0,
        eStep_0, 
        eStep_1,
        eStep_2,
        eStep_3,
        eEnd,
        CNT
    }
    
    public GameObject Target; //구슬이 이동할 타겟 

    /// <summary>
    /// Copied from Target's local position with z forced to -25 and compared directly with this
    /// object's local position, so the arithmetic treats both as one coordinate space.
    /// </summary>
    private Vector3 m_MoveTargetPos = new Vector3();  //구슬이 이동할 타겟의 좌표
    private Vector3 m_vecPos = new Vector3();  

    private string strStartEffect = "UI_Card_shine";
     private string strMoveEffect= "UI_Card_Paticle_2";
     private string strHitEffect = "UI_Item_Hit_RN";
    
    private float m_fSpeed = 0.0f;
    /// <summary>
    /// Snap distance for eStep_1; it is computed while zero and set back to zero when the stage
    /// ends, so the next run computes it again.
    /// </summary>
    private float m_fThreshold = 0.0f;
    /// <summary>
    /// Public, so the wait before the first stage can be set before Play(); later stages load their
    /// own values into it.
    /// </summary>
    public float m_fDelay = 0.0f;
    private float m_fLife = 0.0f;
    private float m_fEffectRot = 0.0f;
    
    public GameObject          m_effectParticle= null;
    public UISprite            m_usEfx         = null;
    public OnFinished          onFinished      = null;
    public GameObject          m_goEfx         = null;
    
    private eStep m_Step = eStep.CNT;

   public void Play()
    {
        m_Step = eStep.eStart;

        m_MoveTargetPos = Target.transform.localPosition;
        m_MoveTargetPos.z = -25.0f;
        m_vecPos = gameObject.transform.localPosition;

        // Starting flight speed for eStep_3, which raises it every frame; only Play() restores it.
        m_fSpeed = 2500;
    }


    public void Move()
    {
        // Jumps straight to eStep_1 from whatever stage is current, including the CNT idle that
        // eStep_0 leaves behind.
        m_fDelay = 0.25f;
        m_Step = eStep.eStep_1;

    }

    void Update()
    {
        switch (m_Step)
        {
            case eStep.eStart:

                if (m_fDelay > 0.0f)
                {
                    m_fDelay -= Time.deltaTime;
                }

                else
                {
                    m_goEfx.SetActive(true);

                    // 빛파동 
                    GameObject ring = ResourceMgr.Instantiate("Effect", strStartEffect, eLoadType.AssetBundle);
                    ring.transform.parent = gameObject.transform.parent;
                    ring.transform.localPosition = gameObject.transform.localPosition;
                    ring.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                    if( CpUI_MedalUpgrade.IsShow() ){ Utility.SetLayer(ring, LayerMask.NameToLayer( "GUI_TOP_TRAY" ),true); }

                    SoundMgr. PlayUIEffectSound("CharUpgrade_1",0.0f,1f,-1,eLoadType.AssetBundle);
                    SoundMgr. PlayUIEffectSound("CharUpgrade_2",0.85f,1f,-1,eLoadType.AssetBundle);

                    CpDestroy.Begin(ring, 1.0f);
                    
                    m_Step = eStep.CNT;


                    m_fDelay = 0.12f;
                    m_Step = eStep.eStep_0;


                }
                break;


            case eStep.eStep_0:




                if (m_fDelay > 0.0f)
                {
                    m_fDelay -= Time.deltaTime;
                }

                else
                {


                    // 파동 
                    m_effectParticle = ResourceMgr.Instantiate("Effect", strMoveEffect, eLoadType.AssetBundle);
                    // Parented to the orb so it travels with it, at z -5 in front of it; eStep_3
                    // deactivates it on arrival rather than destroying it.
                    m_effectParticle.transform.parent = gameObject.transform;
                    m_effectParticle.transform.localPosition = new Vector3(0.0f, 0.0f, -5.0f);
                    m_effectParticle.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    if (CpUI_MedalUpgrade.IsShow()) { Utility.SetLayer(m_effectParticle, LayerMask.NameToLayer("GUI_TOP_TRAY"), true); }
                    
                    m_Step = eStep.CNT;
                }
            break;


            case eStep.eStep_1:

                if (m_fDelay > 0.0f)
                {
                    m_fDelay -= Time.deltaTime;
                }

                else
                {


                    
                    


                    //최초 위치부터 최종 위치의 0.5%오차를 threshold로 

                    if (m_fThreshold == 0.0f)
                    {

                        // Snap distance is 0.5% of the gap left when easing begins, e.g. 200 units
                        // away gives 1. If the orb already sits on m_vecPos this stays zero, is
                        // recomputed each frame, and the exact-equality case still ends the stage.
                        m_fThreshold = (m_vecPos - gameObject.transform.localPosition).magnitude * 0.005f;

                    }





                    //현재 위치 구하기 
                    Vector3 vecPos = Vector3.Lerp(gameObject.transform.localPosition, m_vecPos, 5.5f * Time.deltaTime);


                    // The Lerp above closes 5.5 × deltaTime of the remaining gap per frame, about
                    // 9% at 60 fps, so the approach slows down and only the threshold snap makes
                    // it finish.
                    bool isPosEqual = false;


                    //오차가 threshold 이하이면 최종 위치로 보정하고 종료  
                    if (m_fThreshold >= Vector3.Magnitude(vecPos - m_vecPos))
                    {
                        vecPos = m_vecPos;
                        isPosEqual = true;
                    }
                    
                    gameObject.transform.localPosition = vecPos;





                    // While easing, the orb spins at 400 degrees per second around z, accumulated
                    // in m_fEffectRot.
                    m_fEffectRot -= 400.0f * Time.deltaTime;
                    Vector3 vecRot = new Vector3(gameObject.transform.localRotation.x, gameObject.transform.localRotation.y, m_fEffectRot);
                    gameObject.transform.localRotation = Quaternion.Euler(vecRot);


                    if (isPosEqual == true)
                    {
                        m_Step = eStep.eStep_2;

						m_fDelay = 0.05f;
                        
                        m_fThreshold = 0.0f;




                      // On arrival the z rotation is set to the angle of the vector from Target to
                      // the orb, e.g. Target 100 units straight to the left gives (100, 0) and 0
                      // degrees.
                      Vector3 vecTemp = gameObject.transform.localPosition - m_MoveTargetPos;
                        float ft = Mathf.Atan2(vecTemp.y, vecTemp.x);
                        ft *= Mathf.Rad2Deg;


                        vecRot = new Vector3(gameObject.transform.localRotation.x, gameObject.transform.localRotation.y,ft);
                       gameObject.transform.localRotation = Quaternion.Euler(vecRot);


                    }
                }
            break;



            case eStep.eStep_2:

                if (m_fDelay > 0.0f)
                {
                    m_fDelay -= Time.deltaTime;
                }

                else
                {
                    
                    SoundMgr.PlayUIEffectSound("CharEvolution_2",0.0f,1f,-1,eLoadType.AssetBundle);

                    // Stretches m_usEfx to three times its width and half its height over 0.1 s;
                    // the flight then starts on the next frame with no delay.
                    Vector3 vec = m_usEfx.transform.localScale;
                    vec.y *= 0.5f;
                    vec.x *= 3.0f;

                    TweenScale.Begin(m_usEfx.gameObject, 0.1f, vec);




                    m_Step = eStep.eStep_3;


                   

                    
                }
                break;


            case eStep.eStep_3:




                Vector3 vecNormal = m_MoveTargetPos - gameObject.transform.localPosition;
                vecNormal.Normalize();

                Vector3 vecMyDirVelocity = vecNormal * m_fSpeed * Time.deltaTime;

                Vector3 vecNextPos = gameObject.transform.localPosition + vecMyDirVelocity;

                // Speed grows by seven times itself per second, a factor of (1 + 7 × deltaTime)
                // per frame: 2500 becomes about 2792 after one 60 fps frame.
                m_fSpeed = m_fSpeed + (m_fSpeed * 7.0f) * Time.deltaTime;


                // 타겟 방향으로 이동량을 줌으로 오도록 하여 다음 위치가 오바되는지 체크 
                float fNextDistance = Vector3.Distance(vecNextPos, m_MoveTargetPos);
                float fCenterTargetDist = Vector3.Distance(gameObject.transform.localPosition, m_MoveTargetPos);

                bool isEqual = false;

                //다음 위치가 현재 위치보다 목적지에서 멀다면 오바 되었으니 목적지 좌표를 설정한다.
                if (fNextDistance > fCenterTargetDist)
                {
                    vecNextPos = m_MoveTargetPos;
                    isEqual = true;
                }

                gameObject.transform.localPosition = vecNextPos;





                if (isEqual == true)
                {
                    if (m_effectParticle != null)
                    {
                        m_effectParticle.SetActive(false);

                    }




                    m_Step = eStep.eEnd;

                    m_fThreshold = 0.0f;

                    // Shrinks m_usEfx to 20% of its current width, which is still the stretched
                    // width from eStep_2, while the whole object fades to zero alpha over 0.1 s.
                    Vector3 vecTemp = m_usEfx.transform.localScale;
                    vecTemp.x *= 0.2f;

                    TweenScale.Begin(m_usEfx.gameObject, 0.1f, vecTemp);

                    TweenAlpha.Begin(gameObject, 0.1f, 0.0f);
                    m_fLife = 1.0f;





                    // The hit effect is a sibling at the landing point and lives two seconds,
                    // outliving the orb's one-second eEnd wait.
                    GameObject ring = ResourceMgr.Instantiate("Effect", strHitEffect, eLoadType.AssetBundle);
                    ring.transform.parent = gameObject.transform.parent;
                    ring.transform.localPosition = gameObject.transform.localPosition;
                    ring.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);


                    CpDestroy.Begin(ring, 2.0f);
                    


                    if( CpUI_MedalUpgrade.IsShow() ){ Utility.SetLayer(ring, LayerMask.NameToLayer( "GUI_TOP_TRAY" ),true); }

                    // The callback runs inside this Update, while the orb still has its m_fLife
                    // second to go.
                    if (onFinished != null)
                    {
                        onFinished();
                    }






                }

                break;

            case eStep.eEnd:

                if (m_fLife > 0.0f)
                {
                    m_fLife -= Time.deltaTime;
                }

                else
                {
                    Destroy(gameObject);
                    
                    m_Step = eStep.CNT;
                }

                break;

              
            
               



        }


    }
}
