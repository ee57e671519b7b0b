/*
 * Fades every renderer under a GameObject by rewriting the alpha of each material that has a
 * _Color property. Begin reuses or adds the CpFade component, sets speed and direction, and resets
 * alpha to 0 for FadeIn or 1 otherwise. Update then moves alpha by speed per scaled second, clamps
 * it, applies it down the hierarchy, and stops once it reaches its target.
 */
using UnityEngine;

public class CpFade : MonoBehaviour
{

    public enum eFadeType
    {
        FadeIn,
        FadeOut,
        CNT
    }

    /// <summary>
    /// With CNT, Update matches no case, so the component does nothing until Begin sets a real
    /// type.
    /// </summary>
    public eFadeType m_Type = eFadeType.CNT;
    private bool m_bEnd = false;
    private float m_fFadeSpeed = 1.0f;
    private float m_fFadeAlpha = 1.0f;

    public static void Begin(GameObject go, eFadeType type, float fSpeed)
    {
        if (go == null)
        {
            return;
        }

        CpFade cpFade = go.GetComponent<CpFade>();

        if (cpFade == null)
        {
            cpFade = go.AddComponent<CpFade>();
        }

        // Calling Begin on an object that is already fading restarts from the start alpha rather
        // than continuing from the current value.
        cpFade.m_fFadeSpeed = fSpeed;
        cpFade.m_Type = type;

        if (cpFade.m_Type == eFadeType.FadeIn)
        {
            cpFade.m_fFadeAlpha = 0.0f;
        }
        else
        {
            cpFade.m_fFadeAlpha = 1.0f;
        }

        cpFade.m_bEnd = false;
    }

    void Update()
    {
        if (m_bEnd)
        {
            return;
        }

        switch (m_Type)
        {
            case eFadeType.FadeIn:
                // For example, speed 2 at 60 frames per second adds about 0.033 per frame, so the
                // fade takes half a second. A speed of 0 never finishes.
                m_fFadeAlpha += (m_fFadeSpeed * Time.deltaTime);

                if (m_fFadeAlpha > 1.0f)
                {
                    m_fFadeAlpha = 1.0f;
                }

                UpdateAlpha(transform, m_fFadeAlpha);

                // The exact comparison holds because alpha was clamped to exactly 1.0 just above.
                if (m_fFadeAlpha == 1.0f)
                {
                    m_bEnd = true;
                }
                break;
            case eFadeType.FadeOut:
                m_fFadeAlpha -= (m_fFadeSpeed * Time.deltaTime);

                if (m_fFadeAlpha < 0.0f)
                {
                    m_fFadeAlpha = 0.0f;
                }

                UpdateAlpha(transform, m_fFadeAlpha);

                if (m_fFadeAlpha == 0.0f)
                {
                    m_bEnd = true;
                }
                break;
        }
    }

    bool UpdateAlpha(Transform tf, float fAlpha)
    {
        if (tf.gameObject == null)
        {
            return false;
        }

        // Children are updated first, whether or not this node has a renderer of its own.
        for (int i = 0; i < tf.childCount; ++i)
        {
            UpdateAlpha(tf.GetChild(i), fAlpha);
        }

        if (tf.gameObject.GetComponent<Renderer>() == null)
        {
            return false;
        }

        // Reading Renderer.materials gives this renderer its own material instances, so other
        // objects sharing the material keep their alpha.
        for (int i = 0; i < tf.GetComponent<Renderer>().materials.Length; ++i)
        {
            if (tf.GetComponent<Renderer>().materials[i] == null)
                continue;

            if(!tf.GetComponent<Renderer>().materials[i].HasProperty("_Color"))
            {
                continue;
            }

            // Only alpha changes, and the RGB values are read back from the same material.
            tf.GetComponent<Renderer>().materials[i].color = new Color( 
                                                            tf.GetComponent<Renderer>().materials[i].color.r, 
                                                            tf.GetComponent<Renderer>().materials[i].color.g, 
                                                            tf.GetComponent<Renderer>().materials[i].color.b, 
                                                            fAlpha);
        }

        return true;
    }
}
