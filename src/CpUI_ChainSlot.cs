/*
 * Holds three label references for a chain slot, with no behaviour.
 */
using UnityEngine;

public class CpUI_ChainSlot : MonoBehaviour 
{
    public UILabel m_ulName;
    public UILabel m_ulEffect;
    public UILabel m_ulCondition;

}
