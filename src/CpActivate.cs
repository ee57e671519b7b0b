using UnityEngine;

public class CpActivate : IgnoreTimeScale
{
    //===============================================
    // Instance Variable
    //===============================================
    private bool m_bActive;
    private float m_fDelay = 0.0f;

    //===============================================
    // Constructor
    //===============================================
    public CpActivate() { }

    //===============================================
    // Init & Clear
    //===============================================
    void Start() { }

    //===============================================
    // Updater & Renderer
    //===============================================
    void Update()
    {
        // A zero or negative delay means no switch is pending, so the component stays idle until
        // Begin sets a new delay.
        if (m_fDelay <= 0.0f)
        {
            return;
        }

        // Uses real (unscaled) time, so the switch still happens while the game is paused or
        // slowed.
        m_fDelay -= this.UpdateRealTimeDelta();

        if (m_fDelay <= 0.0f)
        {
            this.gameObject.SetActive(m_bActive);
        }
    }


    //================================================
    // Static Input/Output
    //================================================
    // ON / OFF Delay
    public static void Begin(GameObject gameObject, bool bActive, float fDelay)
    {
        if (gameObject == null)
        {
            return;
        }

        // Reuses an existing component, so a second call replaces the pending switch instead of
        // stacking another one.
        CpActivate scrp = gameObject.GetComponent<CpActivate>();
        if (scrp == null)
        {
            scrp = gameObject.AddComponent<CpActivate>();
        }

        scrp.m_bActive = bActive;
        scrp.m_fDelay = fDelay;
        // Called directly so the real-time base is reset and the first delta does not include time
        // since the component was last active.
        scrp.OnEnable();
    }
}
