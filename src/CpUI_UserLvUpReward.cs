/*
 * Holds the icon and description widgets of one level-up reward entry.
 */
using UnityEngine;

public class CpUI_UserLvUpReward : MonoBehaviour
{
    public UISprite m_usIcon;
    public UILabel m_ulDesc;
}
