/*
 * Holds the icon, mark and background references for one party member slot.
 */
using UnityEngine;

public class CpUI_PartyEx_PartyMember_Item : MonoBehaviour
{
    public CpUI_UnitIcon m_UnitIcon;

    public UISprite m_LeaderMark;

    public UISprite m_FriendMark;

    public UISprite m_FriendBg;
}
