/*
 * Holds one log row's widgets: a background texture, the attack/defense label and the battle
 * message label.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// CpUI_Guild_War_Log_Slot
/// </summary>
public class CpUI_Guild_War_Log_Slot : MonoBehaviour
{
    public UITexture m_utBackPanel;

    public UILabel m_ulAttackDefense;
    public UILabel m_ulBattleMsg;
}
