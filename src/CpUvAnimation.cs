/*
 * Scrolls a UITexture's UV rectangle every frame so its image slides in one of four directions.
 * Awake and OnEnable both take the assigned m_utTexture or one on the same object, copy its uvRect
 * with width and height forced to 1, and start animating. Update then shifts the copy's x or y by
 * m_fSpeed per second and writes it back to the texture.
 */
using UnityEngine;

public class CpUvAnimation : MonoBehaviour {

    public enum eStyle
    {
        Loop,
        Once,
    }

    public enum eType
    {
        Right,
        Left,
        Up,
        Down,
    }

    public UITexture m_utTexture;
    public float m_fDuration;
    /// <summary>
    /// UV units per second; at 0.03 one full wrap takes about 33 seconds.
    /// </summary>
    public float m_fSpeed = 0.03f;
    public float m_fLimit;
    public eStyle m_Style;
    public eType m_Type;
    private Rect m_uvRect;
    private Rect m_uvTemp;

    public bool m_bAnimation;

	// Use this for initialization
	void Awake () 
    {
        m_bAnimation = false;
        if (m_utTexture != null)
        {
            m_uvRect = m_utTexture.uvRect;
            // A width and height of 1 show exactly one copy of the texture, so an offset of 1 is
            // one whole tile.
            m_uvRect.width = 1;
            m_uvRect.height = 1;
            m_uvTemp = m_uvRect;
            m_bAnimation = true;
        }
        else
        {
            if (this.GetComponent<UITexture>() == null)
            {
                CpDebug.Log("Can't Find UITexture");
            }
            m_utTexture = this.GetComponent<UITexture>();
            
            m_uvRect = this.GetComponent<UITexture>().uvRect;
            m_uvRect.width = 1;
            m_uvRect.height = 1;
            m_uvTemp = m_uvRect;
            m_bAnimation = true;
        }
	}
	
    void OnEnable()
    {
        m_bAnimation = false;

        if (m_utTexture != null)
        {
            // Read again on every enable, so scrolling resumes from whatever offset the texture
            // held when it was disabled.
            m_uvRect = m_utTexture.uvRect;
            m_uvRect.width = 1;
            m_uvRect.height = 1;
            m_uvTemp = m_uvRect;
            m_bAnimation = true;
        }
        else
        {
            if (this.GetComponent<UITexture>() == null)
            {
                CpDebug.Log("Can't Find UITexture");
            }
            m_utTexture = this.GetComponent<UITexture>();

            m_uvRect = this.GetComponent<UITexture>().uvRect;
            m_uvRect.width = 1;
            m_uvRect.height = 1;
            m_uvTemp = m_uvRect;
            m_bAnimation = true;

            CpDebug.Log(m_uvRect);
        }
    }

	void Update () 
    {
        // Final check
        if (m_bAnimation == false || m_utTexture == null)
        {
            return;
        }

        switch (m_Type)
        {
            case eType.Right:
                // Right decreases x and Left increases it. Each snaps back to 0 after one full
                // unit, which lines up with the start when the texture repeats.
                m_uvTemp.x -= Time.deltaTime * m_fSpeed;

                if (m_uvTemp.x < -1)
                {
                    m_uvTemp.x = 0;
                }
                m_utTexture.uvRect = m_uvTemp;
                break;

            case eType.Left:
                m_uvTemp.x += Time.deltaTime * m_fSpeed;

                if (m_uvTemp.x > 1)
                {
                    m_uvTemp.x = 0;
                }
                m_utTexture.uvRect = m_uvTemp;
                break;

            case eType.Up:
                // Up and Down do the same on y.
                m_uvTemp.y -= Time.deltaTime * m_fSpeed;

                if (m_uvTemp.y < -1)
                {
                    m_uvTemp.y = 0;
                }
                m_utTexture.uvRect = m_uvTemp;
                break;

            case eType.Down:
                m_uvTemp.y += Time.deltaTime * m_fSpeed;

                if (m_uvTemp.y > 1)
                {
                    m_uvTemp.y = 0;
                }
                m_utTexture.uvRect = m_uvTemp;
                break;
        }
	}
}
