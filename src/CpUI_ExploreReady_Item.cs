/*
 * Drives one list row: friend labels, a selection highlight and an exploration countdown.
 * SetExploreTime stores an end time and decides whether the row starts in the exploring state.
 * Each UpdateExploreTime call recomputes the time left from that stored value and turns the state
 * off once the end has passed. m_bActive is the shared flag that gates those updates.
 * ChangeExploreState shows or hides the description, the timer and the slot mask together.
 */
using UnityEngine;

public class CpUI_ExploreReady_Item : MonoBehaviour
{
    public CpUI_UnitSlot m_ExploreUnitSlot = null;       // 선택 되었을 때 어떤 Caract인가..
    public UILabel m_ExploreDesc = null;
    public UILabel m_ExploreTimer = null;
    public bool m_bActive = false;

    public UILabel friendname;
    public UILabel friendlv;
    public GameObject selected;
    /// <summary>
    /// Holds the end time as seconds counted from 1970-01-01 UTC. It is written by SetExploreTime
    /// and read by UpdateExploreTime.
    /// </summary>
    public long LastUpdatedTime = 0;
    public void ChangeExploreState(bool bActive)
    {
        if (bActive == true)
        {
            // If any of the three references is missing, neither branch toggles anything, even
            // though callers still set m_bActive.
            if (m_ExploreDesc != null && m_ExploreTimer != null && m_ExploreUnitSlot != null) 
            {
                m_ExploreDesc.gameObject.SetActive(true);
                m_ExploreTimer.gameObject.SetActive(true);
                m_ExploreUnitSlot.m_mask.gameObject.SetActive(true);
            }
        }
        else if (m_ExploreDesc != null && m_ExploreTimer != null && m_ExploreUnitSlot != null) 
        {
            m_ExploreDesc.gameObject.SetActive(false);
            m_ExploreTimer.gameObject.SetActive(false);
            m_ExploreUnitSlot.m_mask.gameObject.SetActive(false);
        }
    }
    public UILabel friendtype;
    public UILabel hcoin;
    public void Select(bool bSelect)
    {
        if (selected != null)
        {
            if (bSelect)
            {
                selected.gameObject.SetActive(true);
            }
            else
            {
                selected.gameObject.SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// The argument is a count of seconds added to the fixed base built here. The result is
    /// compared against the current UTC clock.
    /// </summary>
    public void SetExploreTime(long LastHCoinTime)
    {
        LastUpdatedTime = LastHCoinTime;
        System.DateTime HCoinTime_DateTime = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).AddSeconds(LastHCoinTime);

        System.TimeSpan span = HCoinTime_DateTime - System.DateTime.UtcNow;
        // Any nonzero argument takes this branch, even one in the past. For example, with an end
        // 100 s ago the state turns on, then UpdateExploreTime sees a negative span and turns it
        // off. Only 0 goes straight to the else branch.
        if ( span > new System.TimeSpan(0, 0, 0) || LastHCoinTime != 0)
        {
            ChangeExploreState(true);
            m_bActive = true;
            // Runs immediately so the timer label is filled without waiting for the next update
            // call.
            UpdateExploreTime();
            CpDebug.Log("SetExploreTime - true " );
        }
        else
        {
            ChangeExploreState(false);
            m_bActive = false;
			CpDebug.Log("SetExploreTime - false " );
		}
	}

    public void UpdateExploreTime()
    {
        // When inactive this returns at once, so the timer label keeps its last text.
        if (m_bActive == false)
        {
            return;
        }

        System.DateTime HCoinTime_DateTime = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).AddSeconds(LastUpdatedTime);

        System.TimeSpan span = HCoinTime_DateTime - System.DateTime.UtcNow;
        // A span of exactly zero is not below zero, so the row stays active at that instant and
        // the timer is refreshed.
        if (span < new System.TimeSpan(0, 0, 0))
        {
            ChangeExploreState(false);
            m_bActive = false;
            return;
        }
        else
        {
            if (m_ExploreTimer != null)
            {
                // Shows the remaining time as total hours, minutes and seconds, e.g. "1:23:45".
                Utility.SetTextWithFont(m_ExploreTimer, Utility.GetTimerText(span), true, true);
            }
        }
    }
}
