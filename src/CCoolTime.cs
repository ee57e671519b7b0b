/*
 * Counts a set time down by the frame delta on each Update call, and reports End once it reaches
 * zero or below, Idle while time remains.
 */
using UnityEngine;

public class CCoolTime
{
    private float m_fCooltime;
    public CCoolTime()
    {
        m_fCooltime = 0;
    }

	public void SetCoolTime(float fTime) {
		m_fCooltime = fTime;
	}

    //tại thoi diem này update
    public void Update()
    {
        if (m_fCooltime <= 0) {
            return;
        }
        // The last step can leave a negative value, which GetState still reports as End.
        m_fCooltime -= Time.deltaTime;
    }

    public CCoolTime.eCoolTime GetState()
    {
        if (m_fCooltime <= 0)
        {
            return CCoolTime.eCoolTime.End;
        }
        return CCoolTime.eCoolTime.Idle;
    }

    public enum eCoolTime
    {
        Idle = 0,
        End,
        CNT
    }
}
