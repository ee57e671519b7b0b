/*
 * Spins a GameObject around z for a limited time after a delay, built on TweenRotation. Begin()
 * fetches or adds the component and rearms its timers, Update() advances the spin, and the static
 * Reset() zeroes the z angle and stops it.
 */
using UnityEngine;

public class CpRotate : TweenRotation
{
    float m_fRotate = 0;
    bool m_bStop = false;

    public float m_fDelay;
    float m_fLimitTime;
    float m_fDtTime;
    float m_fRotateSpeed = 200.0f;

    void Start()
    {


    }


    void OnDisable()
    {
        m_bStop = true;
        Reset();
    }



    void Update()
    {

        if (m_bStop == true)
        {
            return;
        }

        m_fDtTime += Time.deltaTime;

        if (m_fDtTime < m_fDelay)
        {
            return;
        }

        if (m_fDtTime > m_fDelay + m_fLimitTime)
        {
            // Past delay plus duration the spin stops and the inherited parameterless Reset()
            // runs; OnDisable does the same.
            m_bStop = true;
            Reset();
            return;
        }




        // Each frame subtracts speed × time since the delay ended, so the spin speeds up: at speed
        // 200, 0.5 s in, one frame turns 100 degrees.
        m_fRotate -= m_fRotateSpeed * (m_fDtTime - m_fDelay);


        Vector3 vecRot = new Vector3(gameObject.transform.localEulerAngles.x, gameObject.transform.localEulerAngles.y, m_fRotate);
        gameObject.transform.localRotation = Quaternion.Euler(vecRot);



    }



    public static CpRotate Begin(GameObject gameObejct, float fDuration, float fDelay = 0, float fSpeed = 200.0f)
    {
        if (gameObejct == null)
        {
            return null;
        }

        CpRotate tweenR = gameObejct.GetComponent<CpRotate>();
        if (tweenR == null)
        {
            tweenR = gameObejct.AddComponent<CpRotate>();
        }

        tweenR.m_fDtTime = 0.0f;
        tweenR.m_fLimitTime = fDuration;
        tweenR.m_fDelay = fDelay;
        tweenR.m_bStop = false;
        tweenR.m_fRotate = 0;
        tweenR.m_fRotateSpeed = fSpeed;


        return tweenR;
    }

    public static CpRotate Reset(GameObject gameObject)
    {
        if (gameObject == null)
        {
            return null;
        }

        CpRotate tweenR = gameObject.GetComponent<CpRotate>();

        // Returns null without touching the rotation when the object has no CpRotate.
        if (tweenR == null)
        {
            return null;
        }

        tweenR.m_fRotate = 0;
        Vector3 vecRot = new Vector3(gameObject.transform.localEulerAngles.x, gameObject.transform.localEulerAngles.y, 0);
        gameObject.transform.localRotation = Quaternion.Euler(vecRot);

        tweenR.m_bStop = true;
        tweenR.m_fDelay = 0.0f;
        tweenR.m_fDtTime = 0.0f;


        return tweenR;
    }
}
