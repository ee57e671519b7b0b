/*
 * Holds inspector references for a party panel: power and team labels plus six unit icons.
 */
using UnityEngine;
using NETWORK.Protocol;

public class CpUI_Battle_ED_Party : MonoBehaviour
{
    public UILabel m_ulPower = null;
    public UILabel m_ulTeam = null;
    public CpUI_UnitIcon[] m_aUnitIcon = new CpUI_UnitIcon[6];
}
