/*
 * Fades the alpha of every _Color material on a GameObject and its renderer children, frame by
 * frame. Begin finds or adds the component and sets the fade type, speed and starting alpha.
 * Update moves alpha by speed times Time.deltaTime toward that type's end value, writes it through
 * UpdateAlpha, and sets m_bEnd when the end value is reached. End puts alpha back to 1 at once and
 * stops any fade in progress.
 */
using UnityEngine;

public class CpAlphaFade : MonoBehaviour
{
    //=================================================
    // New Type
    //=================================================
    public enum eAlphaFadeType
    {
        FadeIn,
        FadeOut,
        FadeMid,
        CNT,
    };


    //=================================================
    // Instance Variable
    //=================================================
    private bool m_bEnd = false;

    /// <summary>
    /// CNT is the default and matches no case in Update, so a component added without Begin changes
    /// nothing.
    /// </summary>
    public eAlphaFadeType m_Type = eAlphaFadeType.CNT;
    //Fade In, Out의 속도
    private float m_fFadeSpeed = 1.0f;
    //현재 Fade에서의 Alpha 값
    private float m_fFadeAlpha = 1.0f;


    //=================================================
    // Function for Renderer Type
    //=================================================
    public static void Begin(GameObject go, eAlphaFadeType type, float fSpeed)
    {
        if (go == null)
        {
            return;
        }

        CpAlphaFade scrp = go.GetComponent<CpAlphaFade>();
        if (scrp == null)
        {
            scrp = go.AddComponent<CpAlphaFade>();
        }

        scrp.m_fFadeSpeed = fSpeed;
        scrp.m_Type = type;
        // A fade-in starts fully transparent. FadeOut and FadeMid both start fully opaque.
        if (scrp.m_Type == eAlphaFadeType.FadeIn)
        {
            scrp.m_fFadeAlpha = 0.0f;
        }
        else
        {
            scrp.m_fFadeAlpha = 1.0f;
        }
        // Clearing m_bEnd restarts Update on a component whose earlier fade had already finished.
        scrp.m_bEnd = false;
    }

    public static void End(GameObject go)
    {
        if (go == null)
        {
            return;
        }

        CpAlphaFade scrp = go.GetComponent<CpAlphaFade>();
        if (scrp == null)
        {
            scrp = go.AddComponent<CpAlphaFade>();
        }

        // End writes alpha 1 directly rather than waiting for Update, so the object is opaque in
        // the same frame.
        scrp.m_fFadeAlpha = 1.0f;
        scrp.UpdateAlpha(go.transform, scrp.m_fFadeAlpha);
        scrp.m_bEnd = true;
    }

    //================================================
    // Update & Render
    //================================================
    private void Update()
    {
        if (m_bEnd == true)
        {
            return;
        }

        // Speed is alpha units per second. For example, speed 2 takes a fade-in from 0 to 1 in 0.5
        // seconds.
        switch (m_Type)
        {
            case eAlphaFadeType.FadeIn:
                {
                    m_fFadeAlpha += m_fFadeSpeed * Time.deltaTime;
                    if (m_fFadeAlpha > 1.0f)
                    {
                        m_fFadeAlpha = 1.0f;
                    }

                    UpdateAlpha(this.transform, m_fFadeAlpha);

                    // The exact comparison works because the clamp above assigns exactly 1.0.
                    if (m_fFadeAlpha == 1.0f)
                    {
                        m_bEnd = true;
                    }
                }
                break;
            case eAlphaFadeType.FadeOut:
                {
                    m_fFadeAlpha -= m_fFadeSpeed * Time.deltaTime;
                    if (m_fFadeAlpha < 0.0f)
                    {
                        m_fFadeAlpha = 0.0f;
                    }

                    UpdateAlpha(this.transform, m_fFadeAlpha);

                    if (m_fFadeAlpha == 0.0f)
                    {
                        m_bEnd = true;
                    }
                }
                break;
            case eAlphaFadeType.FadeMid:
                {
                    m_fFadeAlpha -= m_fFadeSpeed * Time.deltaTime;
                    // FadeMid stops at 0.4 instead of 0. With speed 1.2 it goes from 1 to 0.4 in
                    // 0.5 seconds, then ends.
                    if (m_fFadeAlpha < 0.4f)
                    {
                        m_fFadeAlpha = 0.4f;
                    }

                    UpdateAlpha(this.transform, m_fFadeAlpha);

                    if (m_fFadeAlpha == 0.4f)
                    {
                        m_bEnd = true;
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Returns false when there is no GameObject or renderer array. Update and End ignore the
    /// result.
    /// </summary>
    private bool UpdateAlpha(Transform tf, float fAlpha)
    {
        if (tf.gameObject == null)
        {
            return false;
        }

        // Includes renderers on the object itself as well as its children. By default only active
        // ones are returned.
        Renderer[] aRenderer = tf.gameObject.GetComponentsInChildren<Renderer>();
        if (aRenderer == null)
        {
            return false;
        }

        for (int iCnt = 0; iCnt < aRenderer.Length; iCnt++)
        {
            for (int jCnt = 0; jCnt < aRenderer[iCnt].materials.Length; jCnt++)
            {
                // Materials without a _Color property are skipped, so their shaders are left
                // untouched.
                if (aRenderer[iCnt].materials[jCnt] != null &&
                    aRenderer[iCnt].materials[jCnt].HasProperty("_Color"))
                {
                    // Only alpha is replaced; the existing red, green and blue are kept.
                    aRenderer[iCnt].materials[jCnt].color = new Color(aRenderer[iCnt].materials[jCnt].color.r, aRenderer[iCnt].materials[jCnt].color.g, aRenderer[iCnt].materials[jCnt].color.b, fAlpha);
                }
            }
        }

        return true;
    }
}
