/*
 * Holds stage data and a floor number; a new instance starts with null and 0.
 */
using UnityEngine;

public class CCTrialTower 
{
    public CStageData m_aTrialTowerData;
    public int m_nFloor;

    public CCTrialTower()
    {

    }
}
