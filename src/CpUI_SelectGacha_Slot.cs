/*
 * Holds the widgets of one reward row: background, name label, highlight and three icon kinds.
 */
using UnityEngine;

public class CpUI_SelectGacha_Slot : MonoBehaviour {

    public UISprite m_usBg;
    public UILabel m_ulNmae;
    public UISprite m_usSelect;

    public CpUI_UnitIcon m_CpUI_UnitIcon;
    public CpUI_CardSlot m_CpUI_CardSlot;
    public CpUI_ItemSlot m_CpUI_ItemSlot;
}
