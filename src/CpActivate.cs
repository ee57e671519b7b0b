/*
 * Switches a GameObject on or off after a delay counted with UpdateRealTimeDelta. Begin finds or
 * adds the component on the object, removes any host left from an earlier request, and stores the
 * wanted state and delay. Update counts the delay down and applies the state once it reaches zero.
 * To turn on an inactive object after a delay, Begin creates a separate active GameObject with its
 * own CpActivate as host and points its m_goTarget at the object. That host switches the object
 * and then destroys itself.
 */
using UnityEngine;

public class CpActivate : IgnoreTimeScale
{
    //===============================================
    // Instance Variable
    //===============================================
    private bool m_bActive;
    /// <summary>
    /// Remaining delay in seconds. Zero or less means nothing is pending, so Update returns at
    /// once.
    /// </summary>
    private float m_fDelay = 0.0f;
    private GameObject m_goTarget;   // set only on a host that switches another object
    private CpActivate m_scrpHost;   // host currently switching this object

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
        if (m_fDelay <= 0.0f)
        {
            return;
        }

        m_fDelay -= this.UpdateRealTimeDelta();

        if (m_fDelay <= 0.0f)
        {
            // ReferenceEquals is true only for a field that was never assigned, so the component
            // switches its own GameObject. A host whose target was destroyed still takes the else
            // branch.
            if (ReferenceEquals(m_goTarget, null))
            {
                this.gameObject.SetActive(m_bActive);
            }
            else
            {
                // Unity's overloaded != is false for a target destroyed during the wait, so
                // switching is skipped, but the host is still removed.
                if (m_goTarget != null)
                {
                    m_goTarget.SetActive(m_bActive);
                }
                Destroy(this.gameObject);
            }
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

        CpActivate scrp = gameObject.GetComponent<CpActivate>();
        if (scrp == null)
        {
            scrp = gameObject.AddComponent<CpActivate>();
        }

        // A new request replaces a pending one. The old host is destroyed so it cannot later apply
        // a stale state.
        if (scrp.m_scrpHost != null)
        {
            Destroy(scrp.m_scrpHost.gameObject);
            scrp.m_scrpHost = null;
        }
        if (bActive && fDelay > 0.0f && !gameObject.activeInHierarchy)
        {
            // An inactive object gets no Update, so the delay runs on a separate active host.
            scrp.m_fDelay = 0.0f;
            // The object's own delay was zeroed so it cannot also fire if something activates it
            // first. From here scrp is the host, so the lines below set up the host.
            scrp.m_scrpHost = new GameObject("CpActivate").AddComponent<CpActivate>();
            scrp.m_scrpHost.m_goTarget = gameObject;
            scrp = scrp.m_scrpHost;
        }

        // Example: Begin(go, true, 2) on an inactive go gives the host m_bActive true and m_fDelay
        // 2. About two real seconds later the host activates go and destroys itself.
        scrp.m_bActive = bActive;
        scrp.m_fDelay = fDelay;
        scrp.OnEnable();
    }
}
