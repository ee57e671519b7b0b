/*
 * Turns press and release on this object into drag callbacks for one defense skill slot. A press
 * raises onDragStart only while that slot's cooldown is zero or below, and a release raises
 * onDragFinished.
 */
using UnityEngine;

public class CpDragSkillArea : IgnoreTimeScale 
{
    public delegate void OnDragFinished(CpDragSkillArea cpDrag);
    
    public OnDragFinished onDragFinished;

    public delegate void OnDragStart(CpDragSkillArea cpDrag);

    public delegate void OnDraging( CpDragSkillArea gameObject );
    public OnDragStart onDragStart;
    public OnDraging onDraging;
    
    public int m_nSkillIdx;
    public Vector3 m_vPos = Vector3.zero;


    void OnPress(bool pressed)
    {
        // Presses on a disabled component or an inactive object are dropped, so neither the start
        // nor the finish callback fires.
        if (!this.enabled || !gameObject.activeInHierarchy || (gameObject.transform == null))
        {
            return;
        }

        if (pressed)
        {
            Vector3 vPos = Stage.m_ActorCamera.cam.ScreenToWorldPoint(m_vPos);

			
            // m_nSkillIdx must be a valid index into DefenseDungeon.m_aDefenseSkill, and a
            // positive cooldown cancels the start.
            if( DefenseDungeon.m_aDefenseSkill[m_nSkillIdx].fCooltime > 0 )
			{
                return;
			}

            if (onDragStart != null)
            {
                onDragStart(this);
            }
         
        }
        else if (onDragFinished != null)
        {
            // The release still fires this callback even when the matching press was refused for
            // cooldown.
            onDragFinished(this);
        }
    }

   

   
}
