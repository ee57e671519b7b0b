/*
 * Drives one spawned effect object through its lifetime. Start records the start time, hides a
 * delayed child when looping, and spawns an optional start effect. Update reveals that child after
 * m_fLoopShowDelayTime, can copy a target's position and rotation, and ends non-looping effects
 * after PlayTime seconds. Ending detaches the effect from its unit's m_aCpEffect list, spawns an
 * optional end effect and destroys the object. A click can also destroy it once m_fDestroyTime has
 * passed and run a stored command.
 */
using UnityEngine;

public class CpEffectCtrl : MonoBehaviour {

    public bool bUpdatePosition = false;
    public bool bLoop = false;
    public bool bDestroyWhenClick = false;
    [HideInInspector]
    public Transform TargetPos;
    [HideInInspector]
    public Transform TargetRotate;
    [HideInInspector]
    private float m_fStartTime = 0.0f;
    public float m_fDestroyTime = 0.0f;
    public float PlayTime = 10.0f;
    public float m_fLoopShowDelayTime = 0.0f;
    public GameObject m_goEffectByShowDelayTime;
    public eEffectPos EffectPos = eEffectPos.eBottom;
    public string m_strStartEffect = string.Empty;
    public string m_strEndEffect = string.Empty;
    public eCmd m_Cmd = eCmd.CNT;
    public int[] m_aValue = null;
    public string m_strValue = string.Empty;
    public string m_uiCmd = string.Empty;
    [HideInInspector]
    public CUnit  m_Unit = null;

    // Use this for initialization
	void Awake ()
    {
        // Any array assigned before Awake is replaced by a fresh five-element array.
        m_aValue = new int[5];
	}

    void Start()
    {
        m_fStartTime = Time.time;
        if (m_fLoopShowDelayTime > 0.0f && bLoop && m_goEffectByShowDelayTime != null)
            m_goEffectByShowDelayTime.SetActive(false);

        if (m_strStartEffect != string.Empty)
        {
            EffectMgr.CreateEffect(m_strStartEffect, this.transform.position);

        }
    }


    // Update is called once per frame
    void Update()
    {
        // The child is only hidden in Start when looping, but this reveal runs for every mode.
        // With a delay of 2 and a start at 10, it appears on the first frame after time 12.
        if (m_fStartTime + m_fLoopShowDelayTime < Time.time && m_goEffectByShowDelayTime != null)
        {
            if(!m_goEffectByShowDelayTime.activeSelf)
                m_goEffectByShowDelayTime.SetActive(true);
        }
      
        if (bUpdatePosition)
        {
			if(TargetPos != null)
             gameObject.transform.position = TargetPos.position;
			
			if(TargetRotate != null)
            gameObject.transform.rotation = TargetRotate.rotation;
        }

        if (bLoop == false)
        {
            // This uses scaled Time.time. For example, an effect started at 10 with PlayTime 10
            // ends on the first frame after 20.
            if (m_fStartTime + PlayTime < Time.time)
            {
              
                if (m_Unit != null)
                {
                    // Unlinking first means the unit's list holds no reference to the object End
                    // is about to destroy.
                    m_Unit.m_aCpEffect.Remove(this);
                    m_Unit = null;
                }
              
                End();
            }
        }
	}

    public void End()
    {
        if (m_strEndEffect != string.Empty)
        {
            EffectMgr.CreateEffect(m_strEndEffect, this.transform.position);
           
        }
        Destroy(this.gameObject);
    }

    public void OnClick()
    {
        if (bDestroyWhenClick)
        {
            // This path destroys without spawning the end effect, and it does not unlink m_Unit.
            if (m_fStartTime + m_fDestroyTime < Time.time)
            {
                Destroy(this.gameObject);

                if( m_Cmd != eCmd.CNT )
                {
                    CpCmd.ProcessCmd(m_Cmd, m_aValue, m_strValue, null, true, null);
                }
            }
        }
    }
}
