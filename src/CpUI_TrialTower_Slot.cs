/*
 * Holds Inspector-assigned sprite, texture, label and effect references, plus a floor number, for
 * one slot.
 */
using UnityEngine;

public class CpUI_TrialTower_Slot : MonoBehaviour
{
    public UISprite m_usFloorClear;
    public UITexture m_utReward;
    public UILabel m_ulFloorIdx;
    public UISprite m_usSelect;
    public int m_nFloor;
    public GameObject m_goEffect;
}
