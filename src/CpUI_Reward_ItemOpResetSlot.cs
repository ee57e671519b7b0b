/*
 * Exposes two public UILabel arrays for the inspector and contains no behaviour of its own.
 */
using UnityEngine;

public class CpUI_Reward_ItemOpResetSlot : MonoBehaviour {
    public UILabel[] m_rand;
    public UILabel[] m_randValue;
}
